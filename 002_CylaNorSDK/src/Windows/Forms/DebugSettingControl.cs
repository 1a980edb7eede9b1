/*
 * Edits a DebugSettingParameter in place: each control's change handler writes its value straight
 * into the held parameter, and UpdateDataBinding copies the parameter's values back into the
 * controls. The activation checkbox enables or disables every other input. Programmatic changes to
 * Checked and Text raise the same handlers, so loading a parameter also writes the shown values
 * back into it.
 */
using System;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    public partial class DebugSettingControl : UserControl
    {
        private Diagnostics.DebugSettingParameter m_parameter;
        
        public DebugSettingControl()
        {
            InitializeComponent();
            LocalizeGui();

            m_parameter = new CylaNor.SDK.Diagnostics.DebugSettingParameter(null);
            // The inputs are disabled before binding because setting Checked to an unchanged false
            // raises no event. Without this, the enabling handler would never run and the inputs
            // would stay enabled for an inactive log.
            SetControlEnableProperty(false);
            SetParameter(m_parameter);
        }

        public CylaNor.SDK.Diagnostics.DebugSettingParameter Parameter
        {
            get
            {
                return m_parameter;
            }
            set
            {
                SetParameter(value);
            }
        }
        
        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog folderDlg = new FolderBrowserDialog())
            {
                folderDlg.SelectedPath = txtOutputFolder.Text;

                if (folderDlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // An empty selection is ignored so the existing folder text is kept.
                if (folderDlg.SelectedPath == "")
                {
                    return;
                }

                // Assigning the text raises txtOutputFolder_TextChanged, which stores the path in
                // the parameter.
                txtOutputFolder.Text = folderDlg.SelectedPath;
            }
        }

        private void chkActivateDebugLog_CheckedChanged(object sender, EventArgs e)
        {
            m_parameter.IsDebugLogActive = chkActivateDebugLog.Checked;
            SetControlEnableProperty(chkActivateDebugLog.Checked);
        }

        /// <summary>
        /// Both radio buttons sit in the same group box, so checking one unchecks the other and
        /// both handlers run, keeping the two parameter flags opposite.
        /// </summary>
        private void rdbCurrentUser_CheckedChanged(object sender, EventArgs e)
        {
            m_parameter.IsDebugLogActiveForCurrentUser = rdbCurrentUser.Checked;
        }

        private void rdbLocalMachine_CheckedChanged(object sender, EventArgs e)
        {
            m_parameter.IsDebugLogActiveOnLocalMachine = rdbLocalMachine.Checked;
        }

        private void txtOutputFile_TextChanged(object sender, EventArgs e)
        {
            m_parameter.LogFileName = txtOutputFile.Text;
        }

        private void txtOutputFolder_TextChanged(object sender, EventArgs e)
        {
            m_parameter.LogFolderPath = txtOutputFolder.Text;
        }

        private void LocalizeGui()
        {
            this.grpDebugSetting.Text = Resources.UILocalization.GetString("CylaNor_SDK_Label_DebugLogSetting");
            this.chkActivateDebugLog.Text = Resources.UILocalization.GetString("CylaNor_SDK_CheckBox_ActivateDebugLog");
            this.rdbCurrentUser.Text = Resources.UILocalization.GetString("CylaNor_SDK_RadioButton_ActivateDebugLogForCurrentUser");
            this.rdbLocalMachine.Text = Resources.UILocalization.GetString("CylaNor_SDK_RadioButton_ActivateDebugLogOnLocalMachine");
            this.lblOutputFolder.Text = Resources.UILocalization.GetString("CylaNor_SDK_Label_OutputFolderPath");
            this.lblOutputFile.Text = Resources.UILocalization.GetString("CylaNor_SDK_Label_OutputFileName");
        }

        private void SetControlEnableProperty(bool enable)
        {
            rdbCurrentUser.Enabled = enable;
            rdbLocalMachine.Enabled = enable;
            lblOutputFolder.Enabled = enable;
            txtOutputFolder.Enabled = enable;
            lblOutputFile.Enabled = enable;
            txtOutputFile.Enabled = enable;
            btnSelectFolder.Enabled = enable;
        }

        private void SetParameter(Diagnostics.DebugSettingParameter parameter)
        {
            m_parameter = parameter;

            // A parameter with neither scope set gets the current-user scope, so one radio button
            // always matches a flag. The parameter must not be null, since its flags are read at
            // once.
            if (!m_parameter.IsDebugLogActiveForCurrentUser && !m_parameter.IsDebugLogActiveOnLocalMachine)
            {
                m_parameter.IsDebugLogActiveForCurrentUser = true;
            }

            UpdateDataBinding();
        }

        public void UpdateDataBinding()
        {
            chkActivateDebugLog.Checked = m_parameter.IsDebugLogActive;
            // Order matters here: if both flags are true, checking rdbLocalMachine unchecks
            // rdbCurrentUser, whose handler then clears IsDebugLogActiveForCurrentUser and leaves
            // only the local-machine flag set.
            rdbCurrentUser.Checked = m_parameter.IsDebugLogActiveForCurrentUser;
            rdbLocalMachine.Checked = m_parameter.IsDebugLogActiveOnLocalMachine;
            txtOutputFolder.Text = m_parameter.LogFolderPath;
            txtOutputFile.Text = m_parameter.LogFileName;
        }
    }
}
