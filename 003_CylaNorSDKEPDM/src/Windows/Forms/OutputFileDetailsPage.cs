/*
 * Provides a wizard page for configuring where an EPDM task writes its output files, whether
 * duplicates are replaced or versioned, whether the output references its source, and where error
 * logs go. The constructor tells task setup from task run by the command type, builds one settings
 * object from either the task properties or a task instance, and copies its values into the
 * controls. After that, each change handler writes straight back into that shared settings object,
 * and the path text boxes also refresh their example labels from it. A context menu inserts
 * placeholders into the path text boxes at the caret, and StoreData persists the settings only
 * during setup.
 */
namespace CylaNor.SDK.EPDM.Windows.Forms
{
    #region Usings

    using System;
    using System.Windows.Forms;

    using EdmLib;

    #endregion

    /// <summary>
    /// Wizard-Page als Teil der EPDM-Aufgabenkonfiguration.
    /// </summary>
    public partial class OutputFileDetailsPage : UserControl
    {
        #region Member

        /// <summary>
        /// Localized heading read in LocalizeGui. PageName returns it, and it is written into the
        /// command when storing fails, so it identifies this page.
        /// </summary>
        private string m_pageName;
        /// <summary>
        /// True only when the page was built for an EdmCmd_TaskSetup command; in any other case
        /// StoreData writes nothing.
        /// </summary>
        private bool m_isInSetupMode;
        /// <summary>
        /// Settings object shared by the constructor, the change handlers and StoreData. It must be
        /// assigned before any control value is set, because those setters fire handlers that write
        /// into it.
        /// </summary>
        private OutputFileDetailsPageSettings m_settings;
        /// <summary>
        /// Vault root read from the command. It is passed to the settings and used by the error log
        /// folder browser, both to seed the dialog and to shorten paths that lie inside the vault.
        /// </summary>
        private string m_vaultRootPath;

        /// <summary>
        /// Handshake between InsertPlaceHolder and the menu click handlers. It is cleared before
        /// the menu opens, set by whichever item is clicked, and still empty if the menu closes
        /// without a choice.
        /// </summary>
        private string m_selectedPlaceHolder;

        #endregion

        /// <summary>
        /// Konstruktor.
        /// </summary>
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="poCmd">EPDM-Kommandodaten</param>
        public OutputFileDetailsPage(EdmCmd poCmd)
            : this(poCmd, "")
        { }

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="poCmd">EPDM-Kommandodaten</param>
        /// <param name="outputFileExtension">Standarddateierweiterung für die Ausgabe</param>
        public OutputFileDetailsPage(EdmCmd poCmd, string outputFileExtension)
        {
            // The controls must exist before LocalizeGui sets their texts and before the settings
            // are copied into them below.
            InitializeComponent();
            LocalizeGui();

            var vault = poCmd.mpoVault as IEdmVault12;
            m_vaultRootPath = vault.RootFolderPath;
            // Normalizes the extension: an empty value becomes ".pdf" and a missing leading dot is
            // added, so "dxf" becomes ".dxf" while ".step" stays as given.
            outputFileExtension = (outputFileExtension.Equals("")) ? ".pdf" : outputFileExtension;
            outputFileExtension = (!outputFileExtension.StartsWith(".")) ? "." + outputFileExtension : outputFileExtension;

            // Setup builds the settings from the task properties with empty default strings; any
            // other command type reads them from the running task instance.
            if (poCmd.meCmdType == EdmCmdType.EdmCmd_TaskSetup)
            {
                m_isInSetupMode = true;
                var opTaskProperties = poCmd.mpoExtra as IEdmTaskProperties;
                m_settings = new OutputFileDetailsPageSettings(opTaskProperties, m_vaultRootPath, outputFileExtension, "", "", "", "", "", "", "");
            }
            else
            {
                m_isInSetupMode = false;
                var opTaskInstance = poCmd.mpoExtra as IEdmTaskInstance;
                m_settings = new OutputFileDetailsPageSettings(opTaskInstance, m_vaultRootPath, outputFileExtension);
            }

            // Assigning these values fires the TextChanged and CheckedChanged handlers wherever
            // the value actually changes, and those handlers write the same value back and fill
            // the example labels. A value equal to the control's current one raises no event, so
            // an empty path leaves the example label as LocalizeGui set it.
            txtPrimaryOutputPath.Text = m_settings.PrimaryOutputPath;
            chkAllowUserToChangeOutputPath.Checked = m_settings.AllowUserToChangeOutputPath;
            txtSecondaryOutputPath.Text = m_settings.SecondaryOutputPath;
            rdbCreateNewVersion.Checked = m_settings.CreateNewVersion;
            chkCreateReference.Checked = m_settings.CreateReference;
            txtErrorLogFolder.Text = m_settings.ErrorLogFolder;
        }

        /// <summary>
        /// Lokalisierung der Benutzerführungselemente.
        /// </summary>
        private void LocalizeGui()
        {
            // Registers the English and German resources before any lookup; this runs again for
            // each page that is constructed.
            SDK.Resources.UILocalization.Add(new System.Resources.ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_en", typeof(OutputFileDetailsPage).Assembly), "en");
            SDK.Resources.UILocalization.Add(new System.Resources.ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_de", typeof(OutputFileDetailsPage).Assembly), "de");

            m_pageName = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Heading");

            grpPrimaryOutputPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.PrimaryHeading");
            lblPrimaryOutputPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.PrimaryLabel");
            // The example gets an empty value here; txtPrimaryOutputPath_TextChanged replaces it
            // with an example built from the current path.
            lblPrimaryOutputPathExample.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.PrimaryExample", "");
            chkAllowUserToChangeOutputPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.AllowUserToChangeOutputPath");

            grpSecondaryOutputPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.SecondaryHeading");
            lblSecondaryOutputPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.SecondaryLabel");
            lblSecondaryOutputPathExample.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.SecondaryExample", "");

            chkCreateReference.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.CreateReference");

            grpDuplicateFileNameHandling.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.DuplicateFileNameHeading");
            rdbCreateNewFile.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.CreateNewFile");
            rdbCreateNewVersion.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.CreateNewVersion");

            lblErrorLogFolder.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.ErrorLogFolderLabel");
            lblErrorLogFolderInfo.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.ErrorLogFolderInfo");
            btnBrowseErrorLogFolder.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.ErrorLogFolderBrowse");

            mnuSourceFileName.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.SourceFileName");
            mnuSourceFileExtension.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.SourceFileExtension");
            mnuConfigurationName.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.ConfigurationName");
            mnuSourceFolderPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.SourceFolderPath");
            mnuVaultRootFolderPath.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.VaultRootFolderPath");
            mnuSourceFileRevision.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.SourceFileRevision");
            mnuSourceFileVersion.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.SourceFileVersion");
            mnuSourceFileWorkflowState.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.SourceFileWorkflowState");
            mnuTodaysDate.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.TodaysDate");
            mnuVariableValue.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.Option.VariableValue");
        }

        /// <summary>
        /// Methode zum Speichern der Konfigurationsdaten.
        /// </summary>
        /// <param name="poCmd">EPDM-Kommandodaten</param>
        /// <returns>Gibt true zurück, wenn die Konfigurationsdaten gespeichert werden konnten.</returns>
        public bool StoreData(ref EdmCmd poCmd)
        {
            // Outside setup there is nothing to persist, so the page reports success.
            if (!m_isInSetupMode)
            {
                return true;
            }

            // Only a command whose comment is "OK" stores data; any other comment is passed
            // through as success without writing anything.
            if (!poCmd.mbsComment.Equals("OK"))
            {
                return true;
            }

            var errMsg = "";
            var opTaskProperties = (IEdmTaskProperties)poCmd.mpoExtra;
            if (!m_settings.StoreData(out errMsg, opTaskProperties))
            {
                // On failure the user sees the settings' message, mbCancel is set to -1 and the
                // page name goes into mbsComment, so the command carries which page refused.
                MessageBox.Show(errMsg, "Task Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                poCmd.mbCancel = -1;
                poCmd.mbsComment = m_pageName;
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Name der Konfigurationsseite über das Property PageName.
        /// </summary>
        #region Property PageName, read-only

        /// <summary>
        /// Gets den Namen der Konfigurationsseite.
        /// </summary>
        public string PageName
        {
            // Set once by LocalizeGui during construction.
            get { return m_pageName; }
        }

        #endregion

        #region Eventhandler

        private void btnSelectPrimaryOutputPathOptions_Click(object sender, EventArgs e)
        {
            // Passes the button's position within its group box as the menu offset relative to the
            // text box.
            InsertPlaceHolder(ref txtPrimaryOutputPath, btnSelectPrimaryOutputPathOptions.Location.X, btnSelectPrimaryOutputPathOptions.Location.Y);
        }

        private void btnSelectSecondaryOutputPathOptions_Click(object sender, EventArgs e)
        {
            InsertPlaceHolder(ref txtSecondaryOutputPath, btnSelectSecondaryOutputPathOptions.Location.X, btnSelectSecondaryOutputPathOptions.Location.Y);
        }

        /// <summary>
        /// Shows the placeholder menu, blocks until it closes, then splices the chosen placeholder
        /// into the given text box.
        /// </summary>
        private void InsertPlaceHolder(ref TextBox txtDefinition, int x, int y)
        {
            m_selectedPlaceHolder = "";
            cmsSelectPathOption.Show(txtDefinition, x, y);
            cmsSelectPathOption.Focus();
            this.Refresh();

            // Pumps messages until the menu closes, so the menu click handlers can run and set
            // m_selectedPlaceHolder while this method waits.
            while (cmsSelectPathOption.Visible)
            {
                Application.DoEvents();
            }

            // If the menu was dismissed without a choice, the text stays unchanged.
            if (m_selectedPlaceHolder.Equals(""))
                return;

            // Replaces the current selection, or inserts at the caret when nothing is selected.
            // Example: text "C:\Out\x" with SelectionStart 7 and SelectionLength 1 gives "C:\Out\"
            // followed by the placeholder. Setting Text then fires TextChanged, which updates the
            // settings and the example.
            var definitionText = txtDefinition.Text.Substring(0, txtDefinition.SelectionStart) + m_selectedPlaceHolder + txtDefinition.Text.Substring(txtDefinition.SelectionStart + txtDefinition.SelectionLength);
            txtDefinition.Text = definitionText;
        }

        private void btnBrowseErrorLogFolder_Click(object sender, EventArgs e)
        {
            // The first use opens at the vault root; after that the dialog keeps the last chosen
            // folder.
            if (dlgFolderBrowser.SelectedPath.Equals(""))
            {
                dlgFolderBrowser.SelectedPath = m_vaultRootPath;
            }

            if (dlgFolderBrowser.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            var errorLogFolder = dlgFolderBrowser.SelectedPath;
            // The comparison ignores case because Windows paths are case-insensitive. Both sides end
            // with a backslash, so a sibling folder such as "C:\VaultOld" does not match.
            if ((errorLogFolder + "\\").StartsWith(m_vaultRootPath.TrimEnd('\\') + "\\", StringComparison.InvariantCultureIgnoreCase))
            {
                // Strips the root and ensures a leading backslash. With root "C:\Vault" and
                // "C:\Vault\Logs" chosen, Substring(8) gives "\Logs"; choosing the root itself
                // gives "", which becomes "\".
                errorLogFolder = errorLogFolder.Substring(m_vaultRootPath.Length);
                errorLogFolder = (!errorLogFolder.StartsWith("\\")) ? "\\" + errorLogFolder : errorLogFolder;
            }

            // Ends each result with a backslash: "\Logs" becomes "\Logs\", and a folder outside
            // the vault such as "D:\Logs" stays absolute as "D:\Logs\".
            errorLogFolder = (!errorLogFolder.EndsWith("\\")) ? errorLogFolder + "\\" : errorLogFolder;

            // Setting Text fires txtErrorLogFolder_TextChanged, which stores the value in the
            // settings.
            txtErrorLogFolder.Text = errorLogFolder;
        }

        private void chkAllowUserToChangeOutputPath_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.AllowUserToChangeOutputPath = chkAllowUserToChangeOutputPath.Checked;
        }

        private void chkCreateReference_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.CreateReference = chkCreateReference.Checked;
        }

        /// <summary>
        /// Radio buttons in one group uncheck each other, so this handler fires for either choice,
        /// and rdbCreateNewFile needs no handler of its own.
        /// </summary>
        private void rdbCreateNewVersion_CheckedChanged(object sender, EventArgs e)
        {
            m_settings.CreateNewVersion = rdbCreateNewVersion.Checked;
        }

        private void txtPrimaryOutputPath_TextChanged(object sender, EventArgs e)
        {
            m_settings.PrimaryOutputPath = txtPrimaryOutputPath.Text;
            // Rebuilds the example each time the path changes, so the label reflects the current
            // text.
            lblPrimaryOutputPathExample.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.PrimaryExample", m_settings.GetPrimaryOutputPathExample());
        }

        private void txtSecondaryOutputPath_TextChanged(object sender, EventArgs e)
        {
            m_settings.SecondaryOutputPath = txtSecondaryOutputPath.Text;
            lblSecondaryOutputPathExample.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.OutputFileDetails.SecondaryExample", m_settings.GetSecondaryOutputPathExample());
        }

        private void txtErrorLogFolder_TextChanged(object sender, EventArgs e)
        {
            // Typed text is stored as typed; only the browse button applies the vault-relative
            // form and the trailing backslash.
            m_settings.ErrorLogFolder = txtErrorLogFolder.Text;
        }

        private void mnuSourceFileName_Click(object sender, EventArgs e)
        {
            // Each menu handler only records its placeholder; InsertPlaceHolder does the insertion
            // after the menu closes.
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.SourceFileName;
        }

        private void mnuSourceFileExtension_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.SourceFileExtension;
        }

        private void mnuConfigurationName_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.ConfigurationName;
        }

        private void mnuSourceFolderPath_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.SourceFolderPath;
        }

        private void mnuVaultRootFolderPath_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.VaultRootFolderPath;
        }

        private void mnuSourceFileRevision_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.SourceFileRevision;
        }

        private void mnuSourceFileVersion_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.SourceFileVersion;
        }

        private void mnuSourceFileWorkflowState_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.SourceWorkflowState;
        }

        private void mnuTodaysDate_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.TodaysDate;
        }

        private void mnuVariableValue_Click(object sender, EventArgs e)
        {
            m_selectedPlaceHolder = OutputFileDetailsPagePlaceHolder.VariableValue;
        }

        #endregion
    }
}
