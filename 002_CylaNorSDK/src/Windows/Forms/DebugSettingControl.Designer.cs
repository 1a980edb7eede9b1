using System;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    partial class DebugSettingControl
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
            this.txtOutputFolder = new System.Windows.Forms.TextBox();
            this.chkActivateDebugLog = new System.Windows.Forms.CheckBox();
            this.rdbCurrentUser = new System.Windows.Forms.RadioButton();
            this.rdbLocalMachine = new System.Windows.Forms.RadioButton();
            this.txtOutputFile = new System.Windows.Forms.TextBox();
            this.lblOutputFolder = new System.Windows.Forms.Label();
            this.btnSelectFolder = new System.Windows.Forms.Button();
            this.lblOutputFile = new System.Windows.Forms.Label();
            this.grpDebugSetting = new System.Windows.Forms.GroupBox();
            this.grpDebugSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtOutputFolder
            // 
            this.txtOutputFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutputFolder.Location = new System.Drawing.Point(114, 88);
            this.txtOutputFolder.Name = "txtOutputFolder";
            this.txtOutputFolder.Size = new System.Drawing.Size(299, 20);
            this.txtOutputFolder.TabIndex = 3;
            this.txtOutputFolder.TextChanged += new System.EventHandler(this.txtOutputFolder_TextChanged);
            // 
            // chkActivateDebugLog
            // 
            this.chkActivateDebugLog.AutoSize = true;
            this.chkActivateDebugLog.Location = new System.Drawing.Point(6, 19);
            this.chkActivateDebugLog.Name = "chkActivateDebugLog";
            this.chkActivateDebugLog.Size = new System.Drawing.Size(115, 17);
            this.chkActivateDebugLog.TabIndex = 0;
            this.chkActivateDebugLog.Text = "Activate debug log";
            this.chkActivateDebugLog.UseVisualStyleBackColor = true;
            this.chkActivateDebugLog.CheckedChanged += new System.EventHandler(this.chkActivateDebugLog_CheckedChanged);
            // 
            // rdbCurrentUser
            // 
            this.rdbCurrentUser.AutoSize = true;
            this.rdbCurrentUser.Checked = true;
            this.rdbCurrentUser.Location = new System.Drawing.Point(17, 42);
            this.rdbCurrentUser.Name = "rdbCurrentUser";
            this.rdbCurrentUser.Size = new System.Drawing.Size(138, 17);
            this.rdbCurrentUser.TabIndex = 1;
            this.rdbCurrentUser.TabStop = true;
            this.rdbCurrentUser.Text = "Activate for current user";
            this.rdbCurrentUser.UseVisualStyleBackColor = true;
            this.rdbCurrentUser.CheckedChanged += new System.EventHandler(this.rdbCurrentUser_CheckedChanged);
            // 
            // rdbLocalMachine
            // 
            this.rdbLocalMachine.AutoSize = true;
            this.rdbLocalMachine.Location = new System.Drawing.Point(17, 65);
            this.rdbLocalMachine.Name = "rdbLocalMachine";
            this.rdbLocalMachine.Size = new System.Drawing.Size(147, 17);
            this.rdbLocalMachine.TabIndex = 2;
            this.rdbLocalMachine.Text = "Activate on local machine";
            this.rdbLocalMachine.UseVisualStyleBackColor = true;
            this.rdbLocalMachine.CheckedChanged += new System.EventHandler(this.rdbLocalMachine_CheckedChanged);
            // 
            // txtOutputFile
            // 
            this.txtOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOutputFile.Location = new System.Drawing.Point(114, 114);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.Size = new System.Drawing.Size(299, 20);
            this.txtOutputFile.TabIndex = 5;
            this.txtOutputFile.TextChanged += new System.EventHandler(this.txtOutputFile_TextChanged);
            // 
            // lblOutputFolder
            // 
            this.lblOutputFolder.AutoSize = true;
            this.lblOutputFolder.Location = new System.Drawing.Point(6, 91);
            this.lblOutputFolder.Name = "lblOutputFolder";
            this.lblOutputFolder.Size = new System.Drawing.Size(102, 13);
            this.lblOutputFolder.TabIndex = 7;
            this.lblOutputFolder.Text = "Ausgabeverzeichnis";
            // 
            // btnSelectFolder
            // 
            this.btnSelectFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectFolder.Location = new System.Drawing.Point(419, 86);
            this.btnSelectFolder.Name = "btnSelectFolder";
            this.btnSelectFolder.Size = new System.Drawing.Size(25, 23);
            this.btnSelectFolder.TabIndex = 4;
            this.btnSelectFolder.Text = "...";
            this.btnSelectFolder.UseVisualStyleBackColor = true;
            this.btnSelectFolder.Click += new System.EventHandler(this.btnSelectFolder_Click);
            // 
            // lblOutputFile
            // 
            this.lblOutputFile.AutoSize = true;
            this.lblOutputFile.Location = new System.Drawing.Point(6, 117);
            this.lblOutputFile.Name = "lblOutputFile";
            this.lblOutputFile.Size = new System.Drawing.Size(55, 13);
            this.lblOutputFile.TabIndex = 9;
            this.lblOutputFile.Text = "Output file";
            // 
            // grpDebugSetting
            // 
            this.grpDebugSetting.Controls.Add(this.chkActivateDebugLog);
            this.grpDebugSetting.Controls.Add(this.lblOutputFile);
            this.grpDebugSetting.Controls.Add(this.rdbCurrentUser);
            this.grpDebugSetting.Controls.Add(this.btnSelectFolder);
            this.grpDebugSetting.Controls.Add(this.rdbLocalMachine);
            this.grpDebugSetting.Controls.Add(this.lblOutputFolder);
            this.grpDebugSetting.Controls.Add(this.txtOutputFile);
            this.grpDebugSetting.Controls.Add(this.txtOutputFolder);
            this.grpDebugSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDebugSetting.Location = new System.Drawing.Point(0, 0);
            this.grpDebugSetting.Name = "grpDebugSetting";
            this.grpDebugSetting.Size = new System.Drawing.Size(450, 145);
            this.grpDebugSetting.TabIndex = 10;
            this.grpDebugSetting.TabStop = false;
            this.grpDebugSetting.Text = "Debug log settings";
            // 
            // DebugSettingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpDebugSetting);
            this.MinimumSize = new System.Drawing.Size(450, 145);
            this.Name = "DebugSettingControl";
            this.Size = new System.Drawing.Size(450, 145);
            this.grpDebugSetting.ResumeLayout(false);
            this.grpDebugSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        private CheckBox chkActivateDebugLog;
        private RadioButton rdbCurrentUser;
        private RadioButton rdbLocalMachine;
        private TextBox txtOutputFile;
        private Label lblOutputFolder;
        private Button btnSelectFolder;
        private Label lblOutputFile;
        private GroupBox grpDebugSetting;
        private TextBox txtOutputFolder;
    }
}
