// Stand-in for the PowerWorks export library and its licensing, which can't be had here. It is not
// the real library: it holds only the members that SelbeTia calls. Its licensing stands for a
// licence server that can't be reached, so every licence check refuses.
using System.IO;
using System.Windows.Forms;

namespace PowerWorksLibrary
{
    public static class CONSTANTS
    {
        public const string sTranslationTempSuffix = "_translation.tmp";
        public const string sHelpSuffix = "_help.chm";

        /// <summary>
        /// What every licence check of this stand-in answers.
        /// </summary>
        public const string sNoLicense = "No licence is available: the PowerWorks licence server cannot be reached.";

        /// <summary>
        /// The library's data folder: "data" beside this assembly.
        /// </summary>
        public static string DataFolder => Path.Combine(Path.GetDirectoryName(typeof(CONSTANTS).Assembly.Location), "data");
    }
}

namespace PowerWorksLibrary.Interface
{
    public interface IPowerWorksLibrary
    {
        bool IsBetaVersion(out bool isBetaVersion);
        bool CheckForLicenseSilent(ref string message);
        bool UseFlexNet(ref string message);
        void ReturnFloatingLicense();
        void ShowLicenseForm(ref string message);
        bool GetDataPath(string name, out string path);
    }

    public class cPowerWorksLibrary : IPowerWorksLibrary
    {
        public cPowerWorksLibrary(IWin32Window parent, bool useGermanText, string runtimeLicenseKey, string assemblyVersion,
            string companyProductInstance, string helpFileLocation, string extra)
        {
        }

        public bool IsBetaVersion(out bool isBetaVersion)
        {
            isBetaVersion = false;
            return true;
        }

        public bool CheckForLicenseSilent(ref string message)
        {
            message = CONSTANTS.sNoLicense;
            return false;
        }

        public bool UseFlexNet(ref string message)
        {
            message = CONSTANTS.sNoLicense;
            return false;
        }

        /// <summary>
        /// No floating licence is ever taken, so there is none to give back.
        /// </summary>
        public void ReturnFloatingLicense()
        {
        }

        public void ShowLicenseForm(ref string message)
        {
            message = CONSTANTS.sNoLicense;
        }

        public bool GetDataPath(string name, out string path)
        {
            path = Path.Combine(CONSTANTS.DataFolder, name);
            Directory.CreateDirectory(path);
            return true;
        }
    }
}
