using System.Windows;
using Microsoft.Win32;
using System;
using EdmLib;
using CylaNor.SDK.Resources;

namespace CylaNor.SDK.EPDM.License
{
    /// <summary>
    /// The CylaNor licence check of an add-in. Its licence server can't be had, so the check always
    /// refuses: a licensed product code stays at NoLicense with no expiry date, and its dialog only
    /// says that no licence is available. Product code -1 marks a free add-in, which needs none.
    /// </summary>
    public class LicenseWrapperEpdm
    {
        const int mc_NoneLicenseProductCode = -1;

        int m_productCode;
        string m_name;

        /// <summary>
        /// The vault may be null; nothing is read from it or from the dictionary.
        /// </summary>
        public LicenseWrapperEpdm(IEdmVault12 vault, int productCode, double productVersion, string name, string dictionaryName)
        {
            m_productCode = productCode;
            m_name = name;
        }

        public EpdmAddInLicenseType_e LicenseType
        {
            get { return m_productCode == mc_NoneLicenseProductCode ? EpdmAddInLicenseType_e.FreeLicense : EpdmAddInLicenseType_e.NoLicense; }
        }

        public DateTime LicenseExpire
        {
            get { return m_productCode == mc_NoneLicenseProductCode ? DateTime.MaxValue : DateTime.MinValue; }
        }

        /// <summary>
        /// Tells the user of a licensed add-in that no licence is available; a free add-in shows
        /// nothing.
        /// </summary>
        public void ShowLicenseDialog()
        {
            if (m_productCode == mc_NoneLicenseProductCode) return;
            System.Windows.Forms.MessageBox.Show(UILocalization.GetString("License.NoLicenseAvailable", m_name), m_name,
                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }
    }
}
