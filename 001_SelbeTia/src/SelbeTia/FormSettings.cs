/*
 * A settings dialog with two check boxes mirroring flags on the configuration passed in. The load
 * handler copies the flags into the boxes. OK copies them back and closes with DialogResult.OK.
 * Cancel closes without writing anything.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using EdmLib;

namespace SelbeTia
{
	public class FormSettings : Form
	{
		private EdmCmd command;

		private EdmCmdData[] commandData;

		/// <summary>
		/// Read when the form loads and written only by the OK handler.
		/// </summary>
		private SelbeTia_Configuration configuration;

		private IContainer components;

		internal Panel BomPanel;

		private Button cancelButton;

		private Button okButton;

		internal Panel BottomPanel;

		internal Panel BottomTopPanel;

		internal Panel HeaderPanel;

		internal Label TitleLabel;

		internal Label CaptionLabel;

		internal Panel HeaderBottomPanel;

		private CheckBox hideBomExportMenuCheckBox;

		private CheckBox hideDialogsCheckBox;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormSettings(ref EdmCmd poCmd, ref EdmCmdData[] ppoData, ref SelbeTia_Configuration m_Configuration)
		{
			InitializeComponent();
			command = poCmd;
			commandData = ppoData;
			configuration = m_Configuration;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OkButton_Click(object sender, EventArgs e)
		{
			// The flags are written only here, so Cancel or closing the window leaves the
			// configuration unchanged.
			base.DialogResult = DialogResult.OK;
			configuration.bHideBomExportMenu = hideBomExportMenuCheckBox.Checked;
			configuration.bHideDialogs = hideDialogsCheckBox.Checked;
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FormSettings_Load(object sender, EventArgs e)
		{
			// Runs before the form is shown, so the boxes start at the stored values.
			hideBomExportMenuCheckBox.Checked = configuration.bHideBomExportMenu;
			hideDialogsCheckBox.Checked = configuration.bHideDialogs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// Owned components are disposed only on an explicit dispose, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Docks the header at the top and the thin strip at the bottom, and fills the rest with
		/// the options panel holding both boxes and both buttons. The BOM export box starts hidden.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSettings));
			this.BomPanel = new System.Windows.Forms.Panel();
			this.hideDialogsCheckBox = new System.Windows.Forms.CheckBox();
			this.hideBomExportMenuCheckBox = new System.Windows.Forms.CheckBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.BottomPanel = new System.Windows.Forms.Panel();
			this.BottomTopPanel = new System.Windows.Forms.Panel();
			this.HeaderPanel = new System.Windows.Forms.Panel();
			this.TitleLabel = new System.Windows.Forms.Label();
			this.CaptionLabel = new System.Windows.Forms.Label();
			this.HeaderBottomPanel = new System.Windows.Forms.Panel();
			this.BomPanel.SuspendLayout();
			this.BottomPanel.SuspendLayout();
			this.HeaderPanel.SuspendLayout();
			base.SuspendLayout();
			this.BomPanel.BackColor = System.Drawing.Color.WhiteSmoke;
			this.BomPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(Helpers.StringLookup.Get(144));
			this.BomPanel.Controls.Add(this.hideDialogsCheckBox);
			this.BomPanel.Controls.Add(this.hideBomExportMenuCheckBox);
			this.BomPanel.Controls.Add(this.cancelButton);
			this.BomPanel.Controls.Add(this.okButton);
			this.BomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BomPanel.Font = new System.Drawing.Font(Helpers.StringLookup.Get(206), 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.BomPanel.Location = new System.Drawing.Point(0, 62);
			this.BomPanel.Margin = new System.Windows.Forms.Padding(4);
			this.BomPanel.Name = Helpers.StringLookup.Get(226);
			this.BomPanel.Padding = new System.Windows.Forms.Padding(0, 12, 0, 12);
			this.BomPanel.Size = new System.Drawing.Size(448, 127);
			this.BomPanel.TabIndex = 72;
			this.hideBomExportMenuCheckBox.AutoSize = true;
			this.hideBomExportMenuCheckBox.Location = new System.Drawing.Point(13, 47);
			this.hideBomExportMenuCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.hideBomExportMenuCheckBox.Name = Helpers.StringLookup.Get(256);
			this.hideBomExportMenuCheckBox.Size = new System.Drawing.Size(334, 23);
			this.hideBomExportMenuCheckBox.TabIndex = 5;
			this.hideBomExportMenuCheckBox.Text = Helpers.StringLookup.Get(278);
			this.hideBomExportMenuCheckBox.UseVisualStyleBackColor = true;
			this.hideBomExportMenuCheckBox.Visible = false;
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(339, 82);
			this.cancelButton.Margin = new System.Windows.Forms.Padding(4);
			this.cancelButton.Name = Helpers.StringLookup.Get(378);
			this.cancelButton.Size = new System.Drawing.Size(100, 28);
			this.cancelButton.TabIndex = 4;
			this.cancelButton.Text = Helpers.StringLookup.Get(400);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(CancelButton_Click);
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(231, 82);
			this.okButton.Margin = new System.Windows.Forms.Padding(4);
			this.okButton.Name = Helpers.StringLookup.Get(422);
			this.okButton.Size = new System.Drawing.Size(100, 28);
			this.okButton.TabIndex = 3;
			this.okButton.Text = Helpers.StringLookup.Get(440);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(OkButton_Click);
			this.BottomPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(Helpers.StringLookup.Get(462));
			this.BottomPanel.Controls.Add(this.BottomTopPanel);
			this.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.BottomPanel.Location = new System.Drawing.Point(0, 189);
			this.BottomPanel.Margin = new System.Windows.Forms.Padding(4);
			this.BottomPanel.Name = Helpers.StringLookup.Get(518);
			this.BottomPanel.Size = new System.Drawing.Size(448, 18);
			this.BottomPanel.TabIndex = 71;
			this.BottomTopPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(Helpers.StringLookup.Get(542));
			this.BottomTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.BottomTopPanel.Location = new System.Drawing.Point(0, 0);
			this.BottomTopPanel.Margin = new System.Windows.Forms.Padding(4);
			this.BottomTopPanel.Name = Helpers.StringLookup.Get(610);
			this.BottomTopPanel.Size = new System.Drawing.Size(448, 4);
			this.BottomTopPanel.TabIndex = 0;
			this.HeaderPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(Helpers.StringLookup.Get(646));
			this.HeaderPanel.Controls.Add(this.TitleLabel);
			this.HeaderPanel.Controls.Add(this.CaptionLabel);
			this.HeaderPanel.Controls.Add(this.HeaderBottomPanel);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Margin = new System.Windows.Forms.Padding(4);
			this.HeaderPanel.Name = Helpers.StringLookup.Get(702);
			this.HeaderPanel.Size = new System.Drawing.Size(448, 62);
			this.HeaderPanel.TabIndex = 70;
			this.TitleLabel.AutoSize = true;
			this.TitleLabel.BackColor = System.Drawing.Color.Transparent;
			this.TitleLabel.Font = new System.Drawing.Font(Helpers.StringLookup.Get(206), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TitleLabel.ForeColor = System.Drawing.Color.FromArgb(140, 140, 140);
			this.TitleLabel.Location = new System.Drawing.Point(16, 30);
			this.TitleLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.TitleLabel.Name = Helpers.StringLookup.Get(726);
			this.TitleLabel.Size = new System.Drawing.Size(97, 20);
			this.TitleLabel.TabIndex = 4;
			this.TitleLabel.Text = Helpers.StringLookup.Get(754);
			this.CaptionLabel.AutoSize = true;
			this.CaptionLabel.BackColor = System.Drawing.Color.Transparent;
			this.CaptionLabel.Font = new System.Drawing.Font(Helpers.StringLookup.Get(206), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.CaptionLabel.ForeColor = System.Drawing.Color.FromArgb(140, 140, 140);
			this.CaptionLabel.Location = new System.Drawing.Point(16, 11);
			this.CaptionLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.CaptionLabel.Name = Helpers.StringLookup.Get(784);
			this.CaptionLabel.Size = new System.Drawing.Size(168, 20);
			this.CaptionLabel.TabIndex = 3;
			this.CaptionLabel.Text = Helpers.StringLookup.Get(810);
			this.HeaderBottomPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(Helpers.StringLookup.Get(850));
			this.HeaderBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.HeaderBottomPanel.Location = new System.Drawing.Point(0, 58);
			this.HeaderBottomPanel.Margin = new System.Windows.Forms.Padding(4);
			this.HeaderBottomPanel.Name = Helpers.StringLookup.Get(912);
			this.HeaderBottomPanel.Size = new System.Drawing.Size(448, 4);
			this.HeaderBottomPanel.TabIndex = 0;
			this.hideDialogsCheckBox.AutoSize = true;
			this.hideDialogsCheckBox.Location = new System.Drawing.Point(13, 16);
			this.hideDialogsCheckBox.Margin = new System.Windows.Forms.Padding(4);
			this.hideDialogsCheckBox.Name = Helpers.StringLookup.Get(942);
			this.hideDialogsCheckBox.Size = new System.Drawing.Size(312, 23);
			this.hideDialogsCheckBox.TabIndex = 6;
			this.hideDialogsCheckBox.Text = Helpers.StringLookup.Get(964);
			this.hideDialogsCheckBox.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(448, 207);
			base.Controls.Add(this.BomPanel);
			base.Controls.Add(this.BottomPanel);
			base.Controls.Add(this.HeaderPanel);
			base.Icon = (System.Drawing.Icon)resources.GetObject(Helpers.StringLookup.Get(1050));
			base.Margin = new System.Windows.Forms.Padding(4);
			base.Name = Helpers.StringLookup.Get(1074);
			this.Text = Helpers.StringLookup.Get(1102);
			base.Load += new System.EventHandler(FormSettings_Load);
			this.BomPanel.ResumeLayout(false);
			this.BomPanel.PerformLayout();
			this.BottomPanel.ResumeLayout(false);
			this.HeaderPanel.ResumeLayout(false);
			this.HeaderPanel.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
