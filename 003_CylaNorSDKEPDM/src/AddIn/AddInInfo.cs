using System;
using CylaNor.SDK.EPDM.License;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Common information of an add-in: what GetAddInInfo reports to the PDM host, what the About
    /// box shows, and the caption (Title) of the add-in's message boxes.
    /// </summary>
    public class AddInInfo
    {
        const string mc_CompanyName = "CylaNor";

        string m_name;
        string m_description;
        string m_dictionaryName;
        Version m_assemblyVersion;
        Version m_edmLibVersion;
        EpdmAddInLicenseType_e m_licenseType;
        DateTime m_licenseExpire;
        string m_title;

        /// <summary>
        /// The required PDM version is taken from the version of the EdmLib assembly the add-in
        /// is built against.
        /// </summary>
        public AddInInfo(string name, string description, string dictionaryName, Version assemblyVersion, EpdmAddInLicenseType_e licenseType, Version edmLibVersion)
        {
            m_name = name;
            m_description = description;
            m_dictionaryName = dictionaryName;
            m_assemblyVersion = assemblyVersion;
            m_edmLibVersion = edmLibVersion;
            UpdateLicenseTypeAndTitle(licenseType, licenseType == EpdmAddInLicenseType_e.FreeLicense ? DateTime.MaxValue : DateTime.MinValue);
        }

        public string Name { get { return m_name; } }
        public string Description { get { return m_description; } }
        public string DictionaryName { get { return m_dictionaryName; } }
        public string CompanyName { get { return mc_CompanyName; } }
        public string AssemblyVersion { get { return m_assemblyVersion.ToString(); } }

        /// <summary>
        /// Major and minor version of the add-in's assembly as one number, e.g. 25.1 gives 2501.
        /// </summary>
        public int Version { get { return m_assemblyVersion.Major * 100 + m_assemblyVersion.Minor; } }
        public int RequiredMajorVersion { get { return m_edmLibVersion.Major; } }
        public int RequiredMinorVersion { get { return m_edmLibVersion.Minor; } }
        public EpdmAddInLicenseType_e LicenseType { get { return m_licenseType; } }
        public DateTime LicenseExpire { get { return m_licenseExpire; } }

        /// <summary>
        /// The name, marked as not licensed unless the add-in is free or has a valid licence.
        /// </summary>
        public string Title { get { return m_title; } }

        public void UpdateLicenseTypeAndTitle(EpdmAddInLicenseType_e licenseType, DateTime licenseExpire)
        {
            m_licenseType = licenseType;
            m_licenseExpire = licenseExpire;
            bool isLicensed = licenseType == EpdmAddInLicenseType_e.FreeLicense || licenseType == EpdmAddInLicenseType_e.ValidLicense;
            m_title = isLicensed ? m_name : m_name + " - " + UILocalization.GetString("License.Unlicensed");
        }
    }
}
