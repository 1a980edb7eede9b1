namespace CylaNor.SDK.ServiceDebuggerHelper
{
    /// <summary>
    /// Start, Pause, Continue and StopService follow the Windows service lifecycle, so a debug host
    /// can drive the same calls by hand; StopService must close the debug logger or buffered logs
    /// are lost.
    /// </summary>
    public interface IDebuggableService
    {
        /// <summary>
        /// Cette méthode est appelée à la reprise du service après une pause.
        /// Appelée par Windows.
        /// </summary>
        void Continue();
        /// <summary>
        /// Cette méthode est appelée à la mise en pause du service.
        /// Appelée par Windows.
        /// </summary>
        void Pause();
        /// <summary>
        /// Cette méthode est appelée au démarrage du service.
        /// Initialisation des clases du programme, lecture du fichier de configuration etc... .
        /// Appelée par Windows.
        /// </summary>
        /// <param name="args"></param>
        void Start(string[] args);
        /// <summary>
        /// Cette méthode est appelée à l'arrêt du service.
        /// Attention ici à ne pas oublier de clore correctement le logeur de débuggages pour ne pas perdre des logs.
        /// Appelée par Windows.
        /// </summary>
        void StopService();
    }
}
