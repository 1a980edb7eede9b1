/*
 * Shows a dialog for editing the lists of allowed user names and group names in the shared
 * configuration object. On load, the right-hand lists are bound to the configuration's lists. The
 * left-hand lists are filled with every user and group that the vault's user manager returns. The
 * add buttons copy the selected left-hand names into the configuration, skipping names that are
 * already there, and the remove buttons or the Delete key drop the selected right-hand names. Each
 * change is written straight into the configuration lists and then rebound for display, so the
 * edits stay in place whichever button closes the form.
 */
using EdmLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PowerWorksLibrary;

namespace SelbeTia
{
    public class FormPermissions : Form
    {
        /// <summary>
        /// Supplies the vault from which the user manager is created for both enumerations.
        /// </summary>
        EdmCmd cmd;
        EdmCmdData[] data;
        /// <summary>
        /// The same configuration object the caller passed in; its lists are edited in place, not
        /// copied.
        /// </summary>
        SelbeTia_Configuration m_Configuration;

        public List<string> allowedUsers;
        public List<string> allowedGroups;

        private IContainer components;
        private ListBox lstAllUsers;
        private ListBox lstAllGroups;
        private TabControl tabControl;
        private TabPage tabUsers;
        private Label lblAllowedUsers;
        private ListBox lstAllowedUsers;
        private Label lblAllUsers;
        private TabPage tabGroups;
        private Label lblAllowedGroups;
        private ListBox lstAllowedGroups;
        private Label lblAllGroups;
        internal Panel headerPanel;
        internal Label subtitleLabel;
        internal Label titleLabel;
        internal Panel headerLinePanel;
        internal Panel footerPanel;
        internal Panel footerLinePanel;
        internal Panel contentPanel;
        private Button btnOk;
        private Button btnAddUser;
        private Button btnAddUserGroup;
        private Button btnRemoveGroup;
        private ToolTip toolTip;
        private Button btnRemoveUser;
        private Button btnCancel;

        public FormPermissions(ref EdmCmd poCmd, ref EdmCmdData[] ppoData,ref SelbeTia_Configuration m_Configuration)
        {
            InitializeComponent();
            allowedUsers = new List<string>();
            allowedGroups = new List<string>();
            this.cmd = poCmd;
            this.data = ppoData;
            this.m_Configuration = m_Configuration;
        }

        /// <summary>
        /// Binding comes before the enumeration, so the allowed lists appear even if reading users
        /// or groups from the vault throws.
        /// </summary>
        private void FormPermissions_Load(object sender, EventArgs e)
        {
            this.lstAllowedUsers.DataSource = m_Configuration.allowedUsers;
            this.lstAllowedGroups.DataSource = m_Configuration.allowedGroups;

            ListAllUsers();
            ListAllGroups();
        }



        /// <summary>
        /// List the users
        /// </summary>
        private void ListAllUsers()
        {
            // A fresh user manager is created from the command's vault for each listing; the vault
            // must be castable to IEdmVault11.
            IEdmUserMgr9 mgr = (IEdmUserMgr9)((IEdmVault11)cmd.mpoVault).CreateUtility(EdmUtility.EdmUtil_UserMgr);

            IEdmPos5 pos = mgr.GetFirstUserPosition();
            // GetNextUser advances the position each time, and the loop ends once the position
            // becomes null; a vault with no users leaves the list empty.
            while (pos.IsNull == false)
            {
                IEdmUser5 user = mgr.GetNextUser(pos);


                this.lstAllUsers.Items.Add(user.Name);

            }
        }

        private void ListAllGroups()
        {
            // Groups are walked with the same position pattern as users, with items appended to
            // whatever the list already holds.
            IEdmUserMgr9 mgr = (IEdmUserMgr9)((IEdmVault11)cmd.mpoVault).CreateUtility(EdmUtility.EdmUtil_UserMgr);

            IEdmPos5 pos = mgr.GetFirstUserGroupPosition();
            while (pos.IsNull == false)
            {
                IEdmUserGroup5 group = mgr.GetNextUserGroup(pos);


                this.lstAllGroups.Items.Add(group.Name);
              
            }
        }

        /// <summary>
        /// With nothing selected, no names are added, but the rebind below still runs.
        /// </summary>
        private void btnAddUser_Click(object sender, EventArgs e)
        {   
            if(lstAllUsers.SelectedItems.Count > 0)
            {
                foreach( string item in lstAllUsers.SelectedItems)
                {
                    // The Contains check keeps each name at most once, so adding the same user
                    // twice leaves one entry.
                    if(!m_Configuration.allowedUsers.Contains(item))
                        m_Configuration.allowedUsers.Add(item);
                }
               
            }

            // A List raises no change events, and assigning the same reference again would be
            // ignored, so clearing to null first makes the list box re-read the contents.
            this.lstAllowedUsers.DataSource = null;
            this.lstAllowedUsers.DataSource = m_Configuration.allowedUsers;
            this.lstAllowedUsers.Refresh();
        }

        private void btnAddUserGroup_Click(object sender, EventArgs e)
        {
            if (lstAllGroups.SelectedItems.Count > 0)
            {
                foreach (string item in lstAllGroups.SelectedItems)
                {
                    if (!m_Configuration.allowedGroups.Contains(item))
                        m_Configuration.allowedGroups.Add(item);
                }

            }
            this.lstAllowedGroups.DataSource = null;
            this.lstAllowedGroups.DataSource = m_Configuration.allowedGroups;
            this.lstAllowedGroups.Refresh();
        }

        /// <summary>
        /// The Delete key gives the same result as the remove button for the selected allowed
        /// users.
        /// </summary>
        private void lstAllowedUsers_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Delete)
            {

                if(lstAllowedUsers.SelectedItems.Count > 0)
                {
                    foreach(string item in lstAllowedUsers.SelectedItems)
                    {
                        m_Configuration.allowedUsers.Remove(item);
                    }
                    
                }



                // Rebinds to show the current list contents; other keys leave the list and its
                // selection as they are.
                this.lstAllowedUsers.DataSource = null;
                this.lstAllowedUsers.DataSource = m_Configuration.allowedUsers;
                this.lstAllowedUsers.Refresh();
            }
        }

        /// <summary>
        /// Mirrors the user handler for groups: Delete removes the selected names from the
        /// configuration's group list.
        /// </summary>
        private void lstAllowedGroups_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {

                if (lstAllowedGroups.SelectedItems.Count > 0)
                {
                    foreach (string item in lstAllowedGroups.SelectedItems)
                    {
                        m_Configuration.allowedGroups.Remove(item);
                    }

                }



                this.lstAllowedGroups.DataSource = null;
                this.lstAllowedGroups.DataSource = m_Configuration.allowedGroups;
                this.lstAllowedGroups.Refresh();
            }
        }

        /// <summary>
        /// Removes each selected name by value, so an entry is taken out wherever it sits in the
        /// list.
        /// </summary>
        private void btnRemoveUser_Click(object sender, EventArgs e)
        {
            if (lstAllowedUsers.SelectedItems.Count > 0)
            {
                foreach (string item in lstAllowedUsers.SelectedItems)
                {
                    m_Configuration.allowedUsers.Remove(item);
                }

            }

            this.lstAllowedUsers.DataSource = null;
            this.lstAllowedUsers.DataSource = m_Configuration.allowedUsers;
            this.lstAllowedUsers.Refresh();
        }

        private void btnRemoveGroup_Click(object sender, EventArgs e)
        {
            if (lstAllowedGroups.SelectedItems.Count > 0)
            {
                foreach (string item in lstAllowedGroups.SelectedItems)
                {
                    m_Configuration.allowedGroups.Remove(item);
                }

            }
            this.lstAllowedGroups.DataSource = null;
            this.lstAllowedGroups.DataSource = m_Configuration.allowedGroups;
            this.lstAllowedGroups.Refresh();
        }

        /// <summary>
        /// Because the button's DialogResult is OK, ShowDialog returns OK; the edits were already
        /// applied while the dialog was open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns Cancel through the button's DialogResult, but this handler does not restore the
        /// configuration lists to their earlier contents.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header, content and footer panels and the two tabs, each with an all-items
        /// list, an allowed list and add and remove buttons, then wires the click, key and load
        /// handlers; equal minimum and maximum sizes fix the form at 423 by 450.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormPermissions));
            this.lstAllUsers = new ListBox();
            this.lstAllGroups = new ListBox();
            this.tabControl = new TabControl();
            this.tabUsers = new TabPage();
            this.btnRemoveUser = new Button();
            this.btnAddUser = new Button();
            this.lblAllowedUsers = new Label();
            this.lstAllowedUsers = new ListBox();
            this.lblAllUsers = new Label();
            this.tabGroups = new TabPage();
            this.btnRemoveGroup = new Button();
            this.btnAddUserGroup = new Button();
            this.lblAllowedGroups = new Label();
            this.lstAllowedGroups = new ListBox();
            this.lblAllGroups = new Label();
            this.headerPanel = new Panel();
            this.subtitleLabel = new Label();
            this.titleLabel = new Label();
            this.headerLinePanel = new Panel();
            this.footerPanel = new Panel();
            this.footerLinePanel = new Panel();
            this.contentPanel = new Panel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.toolTip = new ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabUsers.SuspendLayout();
            this.tabGroups.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.footerPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstAllUsers
            // 
            this.lstAllUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAllUsers.FormattingEnabled = true;
            this.lstAllUsers.Location = new Point(8, 39);
            this.lstAllUsers.Name = "lstAllUsers";
            this.lstAllUsers.ScrollAlwaysVisible = true;
            this.lstAllUsers.SelectionMode = SelectionMode.MultiExtended;
            this.lstAllUsers.Size = new Size(170, 199);
            this.lstAllUsers.TabIndex = 0;
            // 
            // lstAllGroups
            // 
            this.lstAllGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAllGroups.FormattingEnabled = true;
            this.lstAllGroups.Location = new Point(8, 39);
            this.lstAllGroups.Name = "lstAllGroups";
            this.lstAllGroups.ScrollAlwaysVisible = true;
            this.lstAllGroups.SelectionMode = SelectionMode.MultiExtended;
            this.lstAllGroups.Size = new Size(170, 199);
            this.lstAllGroups.TabIndex = 1;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl.Controls.Add(this.tabUsers);
            this.tabControl.Controls.Add(this.tabGroups);
            this.tabControl.Location = new Point(3, 6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(401, 298);
            this.tabControl.TabIndex = 2;
            // 
            // tabUsers
            // 
            this.tabUsers.BackgroundImage = (Image)resources.GetObject("tabUsers.BackgroundImage");
            this.tabUsers.Controls.Add(this.btnRemoveUser);
            this.tabUsers.Controls.Add(this.btnAddUser);
            this.tabUsers.Controls.Add(this.lblAllowedUsers);
            this.tabUsers.Controls.Add(this.lstAllowedUsers);
            this.tabUsers.Controls.Add(this.lblAllUsers);
            this.tabUsers.Controls.Add(this.lstAllUsers);
            this.tabUsers.Location = new Point(4, 22);
            this.tabUsers.Name = "tabUsers";
            this.tabUsers.Padding = new Padding(3);
            this.tabUsers.Size = new Size(393, 272);
            this.tabUsers.TabIndex = 0;
            this.tabUsers.Text = "";
            this.tabUsers.UseVisualStyleBackColor = true;
            // 
            // btnRemoveUser
            // 
            this.btnRemoveUser.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemoveUser.Location = new Point(367, 244);
            this.btnRemoveUser.Name = "btnRemoveUser";
            this.btnRemoveUser.Size = new Size(20, 20);
            this.btnRemoveUser.TabIndex = 8;
            this.btnRemoveUser.Text = "";
            this.btnRemoveUser.TextAlign = ContentAlignment.TopCenter;
            this.toolTip.SetToolTip(this.btnRemoveUser, "");
            this.btnRemoveUser.UseVisualStyleBackColor = true;
            this.btnRemoveUser.Click += new EventHandler(this.btnRemoveUser_Click);
            // 
            // btnAddUser
            // 
            this.btnAddUser.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddUser.Location = new Point(184, 115);
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Size = new Size(27, 23);
            this.btnAddUser.TabIndex = 4;
            this.btnAddUser.Text = "";
            this.btnAddUser.UseVisualStyleBackColor = true;
            this.btnAddUser.Click += new EventHandler(this.btnAddUser_Click);
            // 
            // lblAllowedUsers
            // 
            this.lblAllowedUsers.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblAllowedUsers.AutoSize = true;
            this.lblAllowedUsers.Location = new Point(214, 18);
            this.lblAllowedUsers.Name = "lblAllowedUsers";
            this.lblAllowedUsers.Size = new Size(113, 13);
            this.lblAllowedUsers.TabIndex = 3;
            this.lblAllowedUsers.Text = "";
            // 
            // lstAllowedUsers
            // 
            this.lstAllowedUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAllowedUsers.FormattingEnabled = true;
            this.lstAllowedUsers.Location = new Point(217, 39);
            this.lstAllowedUsers.Name = "lstAllowedUsers";
            this.lstAllowedUsers.ScrollAlwaysVisible = true;
            this.lstAllowedUsers.SelectionMode = SelectionMode.MultiExtended;
            this.lstAllowedUsers.Size = new Size(170, 199);
            this.lstAllowedUsers.TabIndex = 2;
            this.lstAllowedUsers.KeyDown += new KeyEventHandler(this.lstAllowedUsers_KeyDown);
            // 
            // lblAllUsers
            // 
            this.lblAllUsers.AutoSize = true;
            this.lblAllUsers.Location = new Point(6, 18);
            this.lblAllUsers.Name = "lblAllUsers";
            this.lblAllUsers.Size = new Size(145, 13);
            this.lblAllUsers.TabIndex = 1;
            this.lblAllUsers.Text = "";
            // 
            // tabGroups
            // 
            this.tabGroups.BackgroundImage = (Image)resources.GetObject("tabGroups.BackgroundImage");
            this.tabGroups.Controls.Add(this.btnRemoveGroup);
            this.tabGroups.Controls.Add(this.btnAddUserGroup);
            this.tabGroups.Controls.Add(this.lblAllowedGroups);
            this.tabGroups.Controls.Add(this.lstAllowedGroups);
            this.tabGroups.Controls.Add(this.lblAllGroups);
            this.tabGroups.Controls.Add(this.lstAllGroups);
            this.tabGroups.Location = new Point(4, 22);
            this.tabGroups.Name = "tabGroups";
            this.tabGroups.Padding = new Padding(3);
            this.tabGroups.Size = new Size(393, 272);
            this.tabGroups.TabIndex = 1;
            this.tabGroups.Text = "";
            this.tabGroups.UseVisualStyleBackColor = true;
            // 
            // btnRemoveGroup
            // 
            this.btnRemoveGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemoveGroup.Location = new Point(367, 244);
            this.btnRemoveGroup.Name = "btnRemoveGroup";
            this.btnRemoveGroup.Size = new Size(20, 20);
            this.btnRemoveGroup.TabIndex = 7;
            this.btnRemoveGroup.Text = "";
            this.btnRemoveGroup.TextAlign = ContentAlignment.TopCenter;
            this.toolTip.SetToolTip(this.btnRemoveGroup, "");
            this.btnRemoveGroup.UseVisualStyleBackColor = true;
            this.btnRemoveGroup.Click += new EventHandler(this.btnRemoveGroup_Click);
            // 
            // btnAddUserGroup
            // 
            this.btnAddUserGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAddUserGroup.Location = new Point(184, 115);
            this.btnAddUserGroup.Name = "btnAddUserGroup";
            this.btnAddUserGroup.Size = new Size(27, 23);
            this.btnAddUserGroup.TabIndex = 6;
            this.btnAddUserGroup.Text = "";
            this.btnAddUserGroup.UseVisualStyleBackColor = true;
            this.btnAddUserGroup.Click += new EventHandler(this.btnAddUserGroup_Click);
            // 
            // lblAllowedGroups
            // 
            this.lblAllowedGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblAllowedGroups.AutoSize = true;
            this.lblAllowedGroups.Location = new Point(214, 18);
            this.lblAllowedGroups.Name = "lblAllowedGroups";
            this.lblAllowedGroups.Size = new Size(114, 13);
            this.lblAllowedGroups.TabIndex = 5;
            this.lblAllowedGroups.Text = "";
            // 
            // lstAllowedGroups
            // 
            this.lstAllowedGroups.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAllowedGroups.FormattingEnabled = true;
            this.lstAllowedGroups.Location = new Point(217, 39);
            this.lstAllowedGroups.Name = "lstAllowedGroups";
            this.lstAllowedGroups.ScrollAlwaysVisible = true;
            this.lstAllowedGroups.SelectionMode = SelectionMode.MultiExtended;
            this.lstAllowedGroups.Size = new Size(170, 199);
            this.lstAllowedGroups.TabIndex = 4;
            this.lstAllowedGroups.KeyDown += new KeyEventHandler(this.lstAllowedGroups_KeyDown);
            // 
            // lblAllGroups
            // 
            this.lblAllGroups.AutoSize = true;
            this.lblAllGroups.Location = new Point(6, 18);
            this.lblAllGroups.Name = "lblAllGroups";
            this.lblAllGroups.Size = new Size(146, 13);
            this.lblAllGroups.TabIndex = 2;
            this.lblAllGroups.Text = "";
            // 
            // headerPanel
            // 
            this.headerPanel.BackgroundImage = (Image)resources.GetObject("headerPanel.BackgroundImage");
            this.headerPanel.Controls.Add(this.subtitleLabel);
            this.headerPanel.Controls.Add(this.titleLabel);
            this.headerPanel.Controls.Add(this.headerLinePanel);
            this.headerPanel.Dock = DockStyle.Top;
            this.headerPanel.Location = new Point(0, 0);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new Size(407, 50);
            this.headerPanel.TabIndex = 67;
            // 
            // subtitleLabel
            // 
            this.subtitleLabel.AutoSize = true;
            this.subtitleLabel.BackColor = Color.Transparent;
            this.subtitleLabel.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.subtitleLabel.ForeColor = Color.FromArgb(140, 140, 140);
            this.subtitleLabel.Location = new Point(12, 24);
            this.subtitleLabel.Name = "subtitleLabel";
            this.subtitleLabel.Size = new Size(341, 15);
            this.subtitleLabel.TabIndex = 4;
            this.subtitleLabel.Text = "";
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.BackColor = Color.Transparent;
            this.titleLabel.Font = new Font("", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = Color.FromArgb(140, 140, 140);
            this.titleLabel.Location = new Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new Size(137, 15);
            this.titleLabel.TabIndex = 3;
            this.titleLabel.Text = "";
            // 
            // headerLinePanel
            // 
            this.headerLinePanel.BackgroundImage = (Image)resources.GetObject("headerLinePanel.BackgroundImage");
            this.headerLinePanel.Dock = DockStyle.Bottom;
            this.headerLinePanel.Location = new Point(0, 47);
            this.headerLinePanel.Name = "headerLinePanel";
            this.headerLinePanel.Size = new Size(407, 3);
            this.headerLinePanel.TabIndex = 0;
            // 
            // footerPanel
            // 
            this.footerPanel.BackgroundImage = (Image)resources.GetObject("footerPanel.BackgroundImage");
            this.footerPanel.Controls.Add(this.footerLinePanel);
            this.footerPanel.Dock = DockStyle.Bottom;
            this.footerPanel.Location = new Point(0, 396);
            this.footerPanel.Name = "footerPanel";
            this.footerPanel.Size = new Size(407, 15);
            this.footerPanel.TabIndex = 68;
            // 
            // footerLinePanel
            // 
            this.footerLinePanel.BackgroundImage = (Image)resources.GetObject("footerLinePanel.BackgroundImage");
            this.footerLinePanel.Dock = DockStyle.Top;
            this.footerLinePanel.Location = new Point(0, 0);
            this.footerLinePanel.Name = "footerLinePanel";
            this.footerLinePanel.Size = new Size(407, 3);
            this.footerLinePanel.TabIndex = 0;
            // 
            // contentPanel
            // 
            this.contentPanel.BackgroundImage = (Image)resources.GetObject("contentPanel.BackgroundImage");
            this.contentPanel.Controls.Add(this.btnCancel);
            this.contentPanel.Controls.Add(this.btnOk);
            this.contentPanel.Controls.Add(this.tabControl);
            this.contentPanel.Dock = DockStyle.Fill;
            this.contentPanel.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.Location = new Point(0, 50);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Padding = new Padding(0, 10, 0, 10);
            this.contentPanel.Size = new Size(407, 346);
            this.contentPanel.TabIndex = 69;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(325, 310);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(244, 310);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // FormPermissions
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(407, 411);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.footerPanel);
            this.Controls.Add(this.headerPanel);
            this.Font = new Font("", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new Size(423, 450);
            this.MinimumSize = new Size(423, 450);
            this.Name = "FormPermissions";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "";
            this.Load += new EventHandler(this.FormPermissions_Load);
            this.tabControl.ResumeLayout(false);
            this.tabUsers.ResumeLayout(false);
            this.tabUsers.PerformLayout();
            this.tabGroups.ResumeLayout(false);
            this.tabGroups.PerformLayout();
            this.headerPanel.ResumeLayout(false);
            this.headerPanel.PerformLayout();
            this.footerPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
