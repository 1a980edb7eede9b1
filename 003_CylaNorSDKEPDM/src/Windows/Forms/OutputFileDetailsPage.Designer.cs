namespace CylaNor.SDK.EPDM.Windows.Forms
{
    partial class OutputFileDetailsPage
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpPrimaryOutputPath = new System.Windows.Forms.GroupBox();
            this.txtPrimaryOutputPath = new System.Windows.Forms.TextBox();
            this.btnSelectPrimaryOutputPathOptions = new System.Windows.Forms.Button();
            this.chkAllowUserToChangeOutputPath = new System.Windows.Forms.CheckBox();
            this.lblPrimaryOutputPathExample = new System.Windows.Forms.Label();
            this.lblPrimaryOutputPath = new System.Windows.Forms.Label();
            this.grpSecondaryOutputPath = new System.Windows.Forms.GroupBox();
            this.txtSecondaryOutputPath = new System.Windows.Forms.TextBox();
            this.btnSelectSecondaryOutputPathOptions = new System.Windows.Forms.Button();
            this.lblSecondaryOutputPathExample = new System.Windows.Forms.Label();
            this.lblSecondaryOutputPath = new System.Windows.Forms.Label();
            this.chkCreateReference = new System.Windows.Forms.CheckBox();
            this.grpDuplicateFileNameHandling = new System.Windows.Forms.GroupBox();
            this.rdbCreateNewVersion = new System.Windows.Forms.RadioButton();
            this.rdbCreateNewFile = new System.Windows.Forms.RadioButton();
            this.txtErrorLogFolder = new System.Windows.Forms.TextBox();
            this.btnBrowseErrorLogFolder = new System.Windows.Forms.Button();
            this.lblErrorLogFolderInfo = new System.Windows.Forms.Label();
            this.lblErrorLogFolder = new System.Windows.Forms.Label();
            this.cmsSelectPathOption = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuSourceFileName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFileExtension = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConfigurationName = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFolderPath = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVaultRootFolderPath = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFileRevision = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFileVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSourceFileWorkflowState = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuTodaysDate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuVariableValue = new System.Windows.Forms.ToolStripMenuItem();
            this.dlgFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.grpPrimaryOutputPath.SuspendLayout();
            this.grpSecondaryOutputPath.SuspendLayout();
            this.grpDuplicateFileNameHandling.SuspendLayout();
            this.cmsSelectPathOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpPrimaryOutputPath
            // 
            this.grpPrimaryOutputPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpPrimaryOutputPath.Controls.Add(this.txtPrimaryOutputPath);
            this.grpPrimaryOutputPath.Controls.Add(this.btnSelectPrimaryOutputPathOptions);
            this.grpPrimaryOutputPath.Controls.Add(this.chkAllowUserToChangeOutputPath);
            this.grpPrimaryOutputPath.Controls.Add(this.lblPrimaryOutputPathExample);
            this.grpPrimaryOutputPath.Controls.Add(this.lblPrimaryOutputPath);
            this.grpPrimaryOutputPath.Location = new System.Drawing.Point(3, 3);
            this.grpPrimaryOutputPath.Name = "grpPrimaryOutputPath";
            this.grpPrimaryOutputPath.Size = new System.Drawing.Size(544, 104);
            this.grpPrimaryOutputPath.TabIndex = 0;
            this.grpPrimaryOutputPath.TabStop = false;
            this.grpPrimaryOutputPath.Text = "Primary output path";
            // 
            // txtPrimaryOutputPath
            // 
            this.txtPrimaryOutputPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPrimaryOutputPath.Location = new System.Drawing.Point(9, 32);
            this.txtPrimaryOutputPath.Name = "txtPrimaryOutputPath";
            this.txtPrimaryOutputPath.Size = new System.Drawing.Size(496, 20);
            this.txtPrimaryOutputPath.TabIndex = 0;
            this.txtPrimaryOutputPath.TextChanged += new System.EventHandler(this.txtPrimaryOutputPath_TextChanged);
            // 
            // btnSelectPrimaryOutputPathOptions
            // 
            this.btnSelectPrimaryOutputPathOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectPrimaryOutputPathOptions.Location = new System.Drawing.Point(511, 30);
            this.btnSelectPrimaryOutputPathOptions.Name = "btnSelectPrimaryOutputPathOptions";
            this.btnSelectPrimaryOutputPathOptions.Size = new System.Drawing.Size(27, 23);
            this.btnSelectPrimaryOutputPathOptions.TabIndex = 1;
            this.btnSelectPrimaryOutputPathOptions.Text = ">";
            this.btnSelectPrimaryOutputPathOptions.UseVisualStyleBackColor = true;
            this.btnSelectPrimaryOutputPathOptions.Click += new System.EventHandler(this.btnSelectPrimaryOutputPathOptions_Click);
            // 
            // chkAllowUserToChangeOutputPath
            // 
            this.chkAllowUserToChangeOutputPath.AutoSize = true;
            this.chkAllowUserToChangeOutputPath.Location = new System.Drawing.Point(9, 80);
            this.chkAllowUserToChangeOutputPath.Name = "chkAllowUserToChangeOutputPath";
            this.chkAllowUserToChangeOutputPath.Size = new System.Drawing.Size(218, 17);
            this.chkAllowUserToChangeOutputPath.TabIndex = 2;
            this.chkAllowUserToChangeOutputPath.Text = "Allow the user to change the output path";
            this.chkAllowUserToChangeOutputPath.UseVisualStyleBackColor = true;
            this.chkAllowUserToChangeOutputPath.CheckedChanged += new System.EventHandler(this.chkAllowUserToChangeOutputPath_CheckedChanged);
            // 
            // lblPrimaryOutputPathExample
            // 
            this.lblPrimaryOutputPathExample.AutoSize = true;
            this.lblPrimaryOutputPathExample.Location = new System.Drawing.Point(6, 55);
            this.lblPrimaryOutputPathExample.Name = "lblPrimaryOutputPathExample";
            this.lblPrimaryOutputPathExample.Size = new System.Drawing.Size(50, 13);
            this.lblPrimaryOutputPathExample.TabIndex = 1;
            this.lblPrimaryOutputPathExample.Text = "Example:";
            // 
            // lblPrimaryOutputPath
            // 
            this.lblPrimaryOutputPath.AutoSize = true;
            this.lblPrimaryOutputPath.Location = new System.Drawing.Point(6, 16);
            this.lblPrimaryOutputPath.Name = "lblPrimaryOutputPath";
            this.lblPrimaryOutputPath.Size = new System.Drawing.Size(68, 13);
            this.lblPrimaryOutputPath.TabIndex = 0;
            this.lblPrimaryOutputPath.Text = "Default path:";
            // 
            // grpSecondaryOutputPath
            // 
            this.grpSecondaryOutputPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSecondaryOutputPath.Controls.Add(this.txtSecondaryOutputPath);
            this.grpSecondaryOutputPath.Controls.Add(this.btnSelectSecondaryOutputPathOptions);
            this.grpSecondaryOutputPath.Controls.Add(this.lblSecondaryOutputPathExample);
            this.grpSecondaryOutputPath.Controls.Add(this.lblSecondaryOutputPath);
            this.grpSecondaryOutputPath.Location = new System.Drawing.Point(3, 113);
            this.grpSecondaryOutputPath.Name = "grpSecondaryOutputPath";
            this.grpSecondaryOutputPath.Size = new System.Drawing.Size(544, 75);
            this.grpSecondaryOutputPath.TabIndex = 5;
            this.grpSecondaryOutputPath.TabStop = false;
            this.grpSecondaryOutputPath.Text = "Secondary output path";
            // 
            // txtSecondaryOutputPath
            // 
            this.txtSecondaryOutputPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSecondaryOutputPath.Location = new System.Drawing.Point(9, 32);
            this.txtSecondaryOutputPath.Name = "txtSecondaryOutputPath";
            this.txtSecondaryOutputPath.Size = new System.Drawing.Size(496, 20);
            this.txtSecondaryOutputPath.TabIndex = 0;
            this.txtSecondaryOutputPath.TextChanged += new System.EventHandler(this.txtSecondaryOutputPath_TextChanged);
            // 
            // btnSelectSecondaryOutputPathOptions
            // 
            this.btnSelectSecondaryOutputPathOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectSecondaryOutputPathOptions.Location = new System.Drawing.Point(511, 30);
            this.btnSelectSecondaryOutputPathOptions.Name = "btnSelectSecondaryOutputPathOptions";
            this.btnSelectSecondaryOutputPathOptions.Size = new System.Drawing.Size(27, 23);
            this.btnSelectSecondaryOutputPathOptions.TabIndex = 1;
            this.btnSelectSecondaryOutputPathOptions.Text = ">";
            this.btnSelectSecondaryOutputPathOptions.UseVisualStyleBackColor = true;
            this.btnSelectSecondaryOutputPathOptions.Click += new System.EventHandler(this.btnSelectSecondaryOutputPathOptions_Click);
            // 
            // lblSecondaryOutputPathExample
            // 
            this.lblSecondaryOutputPathExample.AutoSize = true;
            this.lblSecondaryOutputPathExample.Location = new System.Drawing.Point(6, 55);
            this.lblSecondaryOutputPathExample.Name = "lblSecondaryOutputPathExample";
            this.lblSecondaryOutputPathExample.Size = new System.Drawing.Size(50, 13);
            this.lblSecondaryOutputPathExample.TabIndex = 1;
            this.lblSecondaryOutputPathExample.Text = "Example:";
            // 
            // lblSecondaryOutputPath
            // 
            this.lblSecondaryOutputPath.AutoSize = true;
            this.lblSecondaryOutputPath.Location = new System.Drawing.Point(6, 16);
            this.lblSecondaryOutputPath.Name = "lblSecondaryOutputPath";
            this.lblSecondaryOutputPath.Size = new System.Drawing.Size(287, 13);
            this.lblSecondaryOutputPath.TabIndex = 0;
            this.lblSecondaryOutputPath.Text = "(Leave this field empty if you only want one copy of the file.)";
            // 
            // chkCreateReference
            // 
            this.chkCreateReference.AutoSize = true;
            this.chkCreateReference.Location = new System.Drawing.Point(12, 194);
            this.chkCreateReference.Name = "chkCreateReference";
            this.chkCreateReference.Size = new System.Drawing.Size(306, 17);
            this.chkCreateReference.TabIndex = 0;
            this.chkCreateReference.Text = "Create a reference from the destination file to the source file";
            this.chkCreateReference.UseVisualStyleBackColor = true;
            this.chkCreateReference.CheckedChanged += new System.EventHandler(this.chkCreateReference_CheckedChanged);
            // 
            // grpDuplicateFileNameHandling
            // 
            this.grpDuplicateFileNameHandling.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDuplicateFileNameHandling.Controls.Add(this.rdbCreateNewVersion);
            this.grpDuplicateFileNameHandling.Controls.Add(this.rdbCreateNewFile);
            this.grpDuplicateFileNameHandling.Location = new System.Drawing.Point(3, 217);
            this.grpDuplicateFileNameHandling.Name = "grpDuplicateFileNameHandling";
            this.grpDuplicateFileNameHandling.Size = new System.Drawing.Size(544, 67);
            this.grpDuplicateFileNameHandling.TabIndex = 6;
            this.grpDuplicateFileNameHandling.TabStop = false;
            this.grpDuplicateFileNameHandling.Text = "Duplicate file name handling";
            // 
            // rdbCreateNewVersion
            // 
            this.rdbCreateNewVersion.AutoSize = true;
            this.rdbCreateNewVersion.Location = new System.Drawing.Point(12, 42);
            this.rdbCreateNewVersion.Name = "rdbCreateNewVersion";
            this.rdbCreateNewVersion.Size = new System.Drawing.Size(187, 17);
            this.rdbCreateNewVersion.TabIndex = 1;
            this.rdbCreateNewVersion.Text = "Create new version of existing files";
            this.rdbCreateNewVersion.UseVisualStyleBackColor = true;
            this.rdbCreateNewVersion.CheckedChanged += new System.EventHandler(this.rdbCreateNewVersion_CheckedChanged);
            // 
            // rdbCreateNewFile
            // 
            this.rdbCreateNewFile.AutoSize = true;
            this.rdbCreateNewFile.Checked = true;
            this.rdbCreateNewFile.Location = new System.Drawing.Point(12, 19);
            this.rdbCreateNewFile.Name = "rdbCreateNewFile";
            this.rdbCreateNewFile.Size = new System.Drawing.Size(124, 17);
            this.rdbCreateNewFile.TabIndex = 0;
            this.rdbCreateNewFile.TabStop = true;
            this.rdbCreateNewFile.Text = "Replace existing files";
            this.rdbCreateNewFile.UseVisualStyleBackColor = true;
            // 
            // txtErrorLogFolder
            // 
            this.txtErrorLogFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtErrorLogFolder.Location = new System.Drawing.Point(3, 312);
            this.txtErrorLogFolder.Name = "txtErrorLogFolder";
            this.txtErrorLogFolder.Size = new System.Drawing.Size(437, 20);
            this.txtErrorLogFolder.TabIndex = 1;
            this.txtErrorLogFolder.TextChanged += new System.EventHandler(this.txtErrorLogFolder_TextChanged);
            // 
            // btnBrowseErrorLogFolder
            // 
            this.btnBrowseErrorLogFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseErrorLogFolder.Location = new System.Drawing.Point(446, 310);
            this.btnBrowseErrorLogFolder.Name = "btnBrowseErrorLogFolder";
            this.btnBrowseErrorLogFolder.Size = new System.Drawing.Size(95, 23);
            this.btnBrowseErrorLogFolder.TabIndex = 2;
            this.btnBrowseErrorLogFolder.Text = "Browse...";
            this.btnBrowseErrorLogFolder.UseVisualStyleBackColor = true;
            this.btnBrowseErrorLogFolder.Click += new System.EventHandler(this.btnBrowseErrorLogFolder_Click);
            // 
            // lblErrorLogFolderInfo
            // 
            this.lblErrorLogFolderInfo.AutoSize = true;
            this.lblErrorLogFolderInfo.Location = new System.Drawing.Point(0, 335);
            this.lblErrorLogFolderInfo.Name = "lblErrorLogFolderInfo";
            this.lblErrorLogFolderInfo.Size = new System.Drawing.Size(216, 13);
            this.lblErrorLogFolderInfo.TabIndex = 8;
            this.lblErrorLogFolderInfo.Text = "(Log files are named with a unique identifier.)";
            // 
            // lblErrorLogFolder
            // 
            this.lblErrorLogFolder.AutoSize = true;
            this.lblErrorLogFolder.Location = new System.Drawing.Point(3, 296);
            this.lblErrorLogFolder.Name = "lblErrorLogFolder";
            this.lblErrorLogFolder.Size = new System.Drawing.Size(78, 13);
            this.lblErrorLogFolder.TabIndex = 7;
            this.lblErrorLogFolder.Text = "Error log folder:";
            // 
            // cmsSelectPathOption
            // 
            this.cmsSelectPathOption.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSourceFileName,
            this.mnuSourceFileExtension,
            this.mnuConfigurationName,
            this.mnuSourceFolderPath,
            this.mnuVaultRootFolderPath,
            this.mnuSourceFileRevision,
            this.mnuSourceFileVersion,
            this.mnuSourceFileWorkflowState,
            this.mnuTodaysDate,
            this.mnuVariableValue});
            this.cmsSelectPathOption.Name = "cmsSelectPathOption";
            this.cmsSelectPathOption.Size = new System.Drawing.Size(215, 224);
            // 
            // mnuSourceFileName
            // 
            this.mnuSourceFileName.Name = "mnuSourceFileName";
            this.mnuSourceFileName.Size = new System.Drawing.Size(214, 22);
            this.mnuSourceFileName.Text = "Source File Name";
            this.mnuSourceFileName.Click += new System.EventHandler(this.mnuSourceFileName_Click);
            // 
            // mnuSourceFileExtension
            // 
            this.mnuSourceFileExtension.Name = "mnuSourceFileExtension";
            this.mnuSourceFileExtension.Size = new System.Drawing.Size(214, 22);
            this.mnuSourceFileExtension.Text = "Source File Extension";
            this.mnuSourceFileExtension.Click += new System.EventHandler(this.mnuSourceFileExtension_Click);
            // 
            // mnuConfigurationName
            // 
            this.mnuConfigurationName.Name = "mnuConfigurationName";
            this.mnuConfigurationName.Size = new System.Drawing.Size(214, 22);
            this.mnuConfigurationName.Text = "Configuration Name";
            this.mnuConfigurationName.Click += new System.EventHandler(this.mnuConfigurationName_Click);
            // 
            // mnuSourceFolderPath
            // 
            this.mnuSourceFolderPath.Name = "mnuSourceFolderPath";
            this.mnuSourceFolderPath.Size = new System.Drawing.Size(214, 22);
            this.mnuSourceFolderPath.Text = "Source Folder Path";
            this.mnuSourceFolderPath.Click += new System.EventHandler(this.mnuSourceFolderPath_Click);
            // 
            // mnuVaultRootFolderPath
            // 
            this.mnuVaultRootFolderPath.Name = "mnuVaultRootFolderPath";
            this.mnuVaultRootFolderPath.Size = new System.Drawing.Size(214, 22);
            this.mnuVaultRootFolderPath.Text = "Vault Root Folder Path";
            this.mnuVaultRootFolderPath.Click += new System.EventHandler(this.mnuVaultRootFolderPath_Click);
            // 
            // mnuSourceFileRevision
            // 
            this.mnuSourceFileRevision.Name = "mnuSourceFileRevision";
            this.mnuSourceFileRevision.Size = new System.Drawing.Size(214, 22);
            this.mnuSourceFileRevision.Text = "Source File Revision";
            this.mnuSourceFileRevision.Click += new System.EventHandler(this.mnuSourceFileRevision_Click);
            // 
            // mnuSourceFileVersion
            // 
            this.mnuSourceFileVersion.Name = "mnuSourceFileVersion";
            this.mnuSourceFileVersion.Size = new System.Drawing.Size(214, 22);
            this.mnuSourceFileVersion.Text = "Source File Version";
            this.mnuSourceFileVersion.Click += new System.EventHandler(this.mnuSourceFileVersion_Click);
            // 
            // mnuSourceFileWorkflowState
            // 
            this.mnuSourceFileWorkflowState.Name = "mnuSourceFileWorkflowState";
            this.mnuSourceFileWorkflowState.Size = new System.Drawing.Size(214, 22);
            this.mnuSourceFileWorkflowState.Text = "Source File Workflow State";
            this.mnuSourceFileWorkflowState.Click += new System.EventHandler(this.mnuSourceFileWorkflowState_Click);
            // 
            // mnuTodaysDate
            // 
            this.mnuTodaysDate.Name = "mnuTodaysDate";
            this.mnuTodaysDate.Size = new System.Drawing.Size(214, 22);
            this.mnuTodaysDate.Text = "Todays Date";
            this.mnuTodaysDate.Click += new System.EventHandler(this.mnuTodaysDate_Click);
            // 
            // mnuVariableValue
            // 
            this.mnuVariableValue.Name = "mnuVariableValue";
            this.mnuVariableValue.Size = new System.Drawing.Size(214, 22);
            this.mnuVariableValue.Text = "Variable Value";
            this.mnuVariableValue.Click += new System.EventHandler(this.mnuVariableValue_Click);
            // 
            // OutputFileDetailsPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtErrorLogFolder);
            this.Controls.Add(this.btnBrowseErrorLogFolder);
            this.Controls.Add(this.lblErrorLogFolderInfo);
            this.Controls.Add(this.lblErrorLogFolder);
            this.Controls.Add(this.grpDuplicateFileNameHandling);
            this.Controls.Add(this.chkCreateReference);
            this.Controls.Add(this.grpSecondaryOutputPath);
            this.Controls.Add(this.grpPrimaryOutputPath);
            this.Name = "OutputFileDetailsPage";
            this.Size = new System.Drawing.Size(550, 362);
            this.grpPrimaryOutputPath.ResumeLayout(false);
            this.grpPrimaryOutputPath.PerformLayout();
            this.grpSecondaryOutputPath.ResumeLayout(false);
            this.grpSecondaryOutputPath.PerformLayout();
            this.grpDuplicateFileNameHandling.ResumeLayout(false);
            this.grpDuplicateFileNameHandling.PerformLayout();
            this.cmsSelectPathOption.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox grpPrimaryOutputPath;
        private System.Windows.Forms.TextBox txtPrimaryOutputPath;
        private System.Windows.Forms.Button btnSelectPrimaryOutputPathOptions;
        private System.Windows.Forms.CheckBox chkAllowUserToChangeOutputPath;
        private System.Windows.Forms.Label lblPrimaryOutputPathExample;
        private System.Windows.Forms.Label lblPrimaryOutputPath;
        private System.Windows.Forms.GroupBox grpSecondaryOutputPath;
        private System.Windows.Forms.TextBox txtSecondaryOutputPath;
        private System.Windows.Forms.Button btnSelectSecondaryOutputPathOptions;
        private System.Windows.Forms.Label lblSecondaryOutputPathExample;
        private System.Windows.Forms.Label lblSecondaryOutputPath;
        private System.Windows.Forms.CheckBox chkCreateReference;
        private System.Windows.Forms.GroupBox grpDuplicateFileNameHandling;
        private System.Windows.Forms.RadioButton rdbCreateNewVersion;
        private System.Windows.Forms.RadioButton rdbCreateNewFile;
        private System.Windows.Forms.TextBox txtErrorLogFolder;
        private System.Windows.Forms.Button btnBrowseErrorLogFolder;
        private System.Windows.Forms.Label lblErrorLogFolderInfo;
        private System.Windows.Forms.Label lblErrorLogFolder;
        private System.Windows.Forms.ContextMenuStrip cmsSelectPathOption;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFileName;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFileExtension;
        private System.Windows.Forms.ToolStripMenuItem mnuConfigurationName;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFolderPath;
        private System.Windows.Forms.ToolStripMenuItem mnuVaultRootFolderPath;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFileRevision;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFileVersion;
        private System.Windows.Forms.ToolStripMenuItem mnuSourceFileWorkflowState;
        private System.Windows.Forms.ToolStripMenuItem mnuTodaysDate;
        private System.Windows.Forms.ToolStripMenuItem mnuVariableValue;
        private System.Windows.Forms.FolderBrowserDialog dlgFolderBrowser;
    }
}
