using System;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    partial class DebugSettingDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlpDebugSetting = new System.Windows.Forms.TableLayoutPanel();
            this.ctrDebugSetting = new CylaNor.SDK.Windows.Forms.DebugSettingControl();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tlpDebugSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpDebugSetting
            // 
            this.tlpDebugSetting.ColumnCount = 3;
            this.tlpDebugSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDebugSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDebugSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDebugSetting.Controls.Add(this.ctrDebugSetting, 0, 0);
            this.tlpDebugSetting.Controls.Add(this.btnCancel, 2, 1);
            this.tlpDebugSetting.Controls.Add(this.btnSave, 1, 1);
            this.tlpDebugSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDebugSetting.Location = new System.Drawing.Point(0, 0);
            this.tlpDebugSetting.Name = "tlpDebugSetting";
            this.tlpDebugSetting.RowCount = 2;
            this.tlpDebugSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDebugSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpDebugSetting.Size = new System.Drawing.Size(459, 182);
            this.tlpDebugSetting.TabIndex = 1;
            // 
            // ctrDebugSetting
            // 
            this.tlpDebugSetting.SetColumnSpan(this.ctrDebugSetting, 3);
            this.ctrDebugSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrDebugSetting.Location = new System.Drawing.Point(3, 3);
            this.ctrDebugSetting.MinimumSize = new System.Drawing.Size(450, 145);
            this.ctrDebugSetting.Name = "ctrDebugSetting";
            this.ctrDebugSetting.Size = new System.Drawing.Size(453, 146);
            this.ctrDebugSetting.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(381, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(300, 155);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // DebugSettingDialog
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(459, 182);
            this.Controls.Add(this.tlpDebugSetting);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(475, 220);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(475, 220);
            this.Name = "DebugSettingDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DebugSettingDialog";
            this.tlpDebugSetting.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private TableLayoutPanel tlpDebugSetting;
        private DebugSettingControl ctrDebugSetting;
        private Button btnCancel;
        private Button btnSave;
    }
}
