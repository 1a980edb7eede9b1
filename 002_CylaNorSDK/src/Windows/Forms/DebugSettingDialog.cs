/*
 * Shows DebugSettingControl in a fixed-size dialog over a caller's parameter. The control is given
 * the same parameter object, so edits change it directly. Save persists it and closes with OK,
 * while a failed save shows the error and keeps the dialog open.
 */
using System;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    public partial class DebugSettingDialog : Form
    {
        private CylaNor.SDK.Diagnostics.DebugSettingParameter m_parameter;

        public DebugSettingDialog(CylaNor.SDK.Diagnostics.DebugSettingParameter parameter, string applicationName)
        {
            InitializeComponent();

            Icon = Resources.Icons.CylaNorLogo;
            this.Text = Resources.UILocalization.GetString("CylaNor_SDK_Label_DebugLogSettingDialogTitle", applicationName);
            btnCancel.Text = Resources.UILocalization.GetString("CylaNor_SDK_Button_Cancel");
            btnSave.Text = Resources.UILocalization.GetString("CylaNor_SDK_Button_Save");
            m_parameter = parameter;
            ctrDebugSetting.Parameter = m_parameter;
        }
        
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                m_parameter.Save();
                // Setting DialogResult closes a modal dialog, and this line is reached only if
                // Save returned without throwing.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel does not undo edits the control has already written into the shared
            // parameter.
            this.DialogResult = DialogResult.Cancel;
        }

        public bool IsDebugLogActive
        {
            get
            {
                return m_parameter.IsDebugLogActive;
            }
            set
            {
                m_parameter.IsDebugLogActive = value;
            }
        }
    }
}
