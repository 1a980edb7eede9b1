/*
 * Shows a checked list of configuration names for a BOM export and keeps the choice as a
 * comma-joined string under the task value SelectedConfigItems. LoadData reads the saved choice
 * from whichever task object was given and fills the list, StoreData writes the checked names
 * back, and the Options button fetches new names from the add-in and reloads. Constructors and
 * public methods show errors in a message box instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EdmLib;

namespace SelbeTia
{
	public partial class SelectConfigExportItem : UserControl
	{
		/// <summary>
		/// Only this constructor sets taskProperties and addIn, which StoreData and the Options
		/// button rely on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectConfigExportItem(IEdmVault7 Vault, IEdmTaskProperties Props, SelbeTia addIn)
		{
			try
			{
				this.InitializeComponent();
				this.vault = Vault;
				this.taskProperties = Props;
				this.taskInstance = null;
				this.addIn = addIn;
			}
			catch (COMException ex)
			{
				MessageBox.Show("PDM: " + ex.ErrorCode.ToString("X") + ex.Message);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message);
			}
		}

		/// <summary>
		/// Leaves taskProperties and addIn null, so LoadData reads from the task instance and the
		/// Options button does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectConfigExportItem(IEdmVault7 Vault, IEdmTaskInstance TaskInstance)
		{
			try
			{
				this.InitializeComponent();
				this.vault = Vault;
				this.taskProperties = null;
				this.taskInstance = TaskInstance;
			}
			catch (COMException ex)
			{
				MessageBox.Show("PDM: " + ex.ErrorCode.ToString("X") + ex.Message);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message);
			}
		}

		/// <summary>
		/// Reads the saved names, drops any not in availableConfigItems, then refills the list;
		/// Items.Clear also removes old check marks. A missing, unreadable or non-string value
		/// counts as no saved names.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LoadData(string[] availableConfigItems)
		{
			try
			{
				string[] savedItems = new string[0];
				if (this.taskProperties != null)
				{
					try
					{
						savedItems = ((string)this.taskProperties.GetValEx("SelectedConfigItems")).Split(new char[]
						{
							','
						});
					}
					catch
					{
						savedItems = new string[0];
					}
				}
				else if (this.taskInstance != null)
				{
					try
					{
						savedItems = ((string)this.taskInstance.GetValEx("SelectedConfigItems")).Split(new char[]
						{
							','
						});
					}
					catch
					{
						savedItems = new string[0];
					}
				}
				// Example: available {A,B,C} and saved "B,X" give {B}. An empty stored string
				// splits into one empty name, which is dropped here, leaving no saved names.
				if (savedItems.Any((string item) => !availableConfigItems.Contains(item)))
				{
					savedItems = (from item in savedItems
					where availableConfigItems.Contains(item)
					select item).ToArray<string>();
				}
				this.clbConfigItems.Items.Clear();
				this.clbConfigItems.Items.AddRange(availableConfigItems);
				for (int i = 0; i < this.clbConfigItems.Items.Count; i++)
				{
					// With no saved names every item is checked, matching the label's rule that
					// none selected means all.
					if (savedItems.Length == 0 || savedItems.Contains(this.clbConfigItems.Items[i].ToString()))
					{
						this.clbConfigItems.SetItemChecked(i, true);
					}
				}
			}
			catch (COMException ex)
			{
				MessageBox.Show("PDM: " + ex.ErrorCode.ToString("X") + ex.Message);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StoreData()
		{
			try
			{
				// Writes checked names in list order; with the task instance constructor
				// taskProperties is null, and the failure ends in the message box.
				this.taskProperties.SetValEx("SelectedConfigItems", string.Join(",", this.clbConfigItems.CheckedItems.Cast<string>().ToArray<string>()));
			}
			catch (COMException ex)
			{
				MessageBox.Show("PDM: " + ex.ErrorCode.ToString("X") + ex.Message);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message);
			}
		}

		/// <summary>
		/// Only greys out the list and button; LoadData and StoreData still work afterwards.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DisableControls()
		{
			try
			{
				this.clbConfigItems.Enabled = false;
				this.btConfigOptions.Enabled = false;
			}
			catch (COMException ex)
			{
				MessageBox.Show("PDM: " + ex.ErrorCode.ToString("X") + ex.Message);
			}
			catch (Exception ex2)
			{
				MessageBox.Show(ex2.Message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btConfigOptions_Click(object sender, EventArgs e)
		{
			if (this.addIn == null)
			{
				return;
			}
			string[] availableConfigItems;
			// The add-in returns the current names through the out parameter. LoadData then
			// rechecks from the stored value, so check marks not yet saved with StoreData are
			// lost.
			this.addIn.ShowPWBomOptions(out availableConfigItems);
			this.LoadData(availableConfigItems);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.clbConfigItems = new CheckedListBox();
			this.label1 = new Label();
			this.label2 = new Label();
			this.btConfigOptions = new Button();
			base.SuspendLayout();
			this.clbConfigItems.CheckOnClick = true;
			this.clbConfigItems.FormattingEnabled = true;
			this.clbConfigItems.Location = new Point(6, 70);
			this.clbConfigItems.Name = "clbConfigItems";
			this.clbConfigItems.Size = new Size(253, 123);
			this.clbConfigItems.TabIndex = 1;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(3, 26);
			this.label1.Name = "label1";
			this.label1.Size = new Size(440, 26);
			this.label1.TabIndex = 2;
			this.label1.Text = "Select the configurations from which to export the Bill of Materials.\r\nIf none are selected, all configurations will be used.";
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label2.Location = new Point(3, 10);
			this.label2.Name = "label2";
			this.label2.Size = new Size(212, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "On what Configurations shall the Export Apply?";
			this.btConfigOptions.Location = new Point(265, 70);
			this.btConfigOptions.Name = "btConfigOptions";
			this.btConfigOptions.Size = new Size(116, 23);
			this.btConfigOptions.TabIndex = 4;
			this.btConfigOptions.Text = "Options...";
			this.btConfigOptions.UseVisualStyleBackColor = true;
			this.btConfigOptions.Click += new EventHandler(this.btConfigOptions_Click);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.btConfigOptions);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.clbConfigItems);
			base.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			base.Name = "SelectConfigExportItem";
			base.Size = new Size(447, 202);
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private readonly IEdmVault7 vault;

		private readonly IEdmTaskProperties taskProperties;

		private readonly IEdmTaskInstance taskInstance;

		private SelbeTia addIn;

		private IContainer components;

		public CheckedListBox clbConfigItems;

		private Label label1;

		private Label label2;

		private Button btConfigOptions;
	}
}
