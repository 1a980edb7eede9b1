namespace CylaNor.SDK.Resources
{
    /// <summary>
    /// These constants are resource keys, not display text, so each value must match an entry in
    /// the resource file exactly; renaming one breaks the lookup while the compiler stays silent.
    /// </summary>
    public static class UIRadioButton
    {
        /// <summary>
        /// Le panel du service doit remonter le radio bouton : activer le logeur de débug pour l'utilisateur courant seulement.
        /// </summary>
        public const string ActivateDebugLogForCurrentUser = "CylaNor_SDK_RadioButton_ActivateDebugLogForCurrentUser";

        /// <summary>
        /// Le panel du service doit remonter le radio bouton : activer le logeur de débug pour la machine courante.
        /// </summary>
        public const string ActivateDebugLogOnLocalMachine = "CylaNor_SDK_RadioButton_ActivateDebugLogOnLocalMachine";
    }
}
