/*
 * Two WinForms controls for PDM task configuration live here: an editable grid for picking
 * workflow state transitions, and a page for a task's Explorer menu command. Call the grid's
 * Initialize after construction. It builds five linked combo columns, then binds the rows to a
 * DataTable. Choosing a value in one column fills the next one through WorkflowData lookups, and
 * each combo's list is narrowed while it is being edited. Row validation rejects a row with no
 * transition or with a transition already used in another row. MenuCommandPage loads three task
 * settings in its constructor, and StoreData writes them back only during task setup.
 */
using EdmLib;
using CylaNor.SDK.Drawing;
using CylaNor.SDK.EPDM;
using CylaNor.SDK.EPDM.Extensions;
using CylaNor.SDK.Windows.Forms;
using CylaNor.SDK.Windows.Forms.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Windows.Forms;
namespace CylaNor.SDK.EPDM.Windows.Forms
{
	using Resources = CylaNor.SDK.Resources;
	/// <summary>
	/// Grid whose five standard columns are created in Initialize, with subclasses adding more
	/// through InitializeCustomColumn.
	/// </summary>
	public class DataGridViewSelectPdmTransition : DataGridView
	{
		/// <summary>
		/// Marks "no row" in m_rowIndexWithValidationError.
		/// </summary>
		private const int mc_NoneDataIndex = -1;

		/// <summary>
		/// Holds the source table; the grid is bound to it only after all columns exist, so the
		/// DataPropertyName mappings apply to them.
		/// </summary>
		private BindingSource m_bindingSource;

		/// <summary>
		/// Index of the row last entered, used by RowEnterEvent to clear error text on the new-row
		/// placeholder once the user leaves it.
		/// </summary>
		private int m_lastRowIndex;

		/// <summary>
		/// Row whose last RowValidating check failed, or mc_NoneDataIndex; it is reset each time
		/// RowValidatingEvent gets past its parameter check.
		/// </summary>
		private int m_rowIndexWithValidationError;

		/// <summary>
		/// Supplies the lookup tables for the combo columns and the chained lookups done in
		/// CellValueChangedEvent; Initialize replaces the default instance.
		/// </summary>
		protected WorkflowData m_workflowData;

		/// <summary>
		/// Stays true after a failed validation until RowValidatingEvent runs again for some row.
		/// </summary>
		public bool HasValidationError
		{
			get
			{
				return m_rowIndexWithValidationError != mc_NoneDataIndex;
			}
		}

		public DataGridViewSelectPdmTransition()
		{
			m_lastRowIndex = 0;
			m_rowIndexWithValidationError = mc_NoneDataIndex;
			m_workflowData = new WorkflowData();
			m_bindingSource = new BindingSource();
			InitializeEvent();
			InitializeStyle();
			// Without this, binding the table in Initialize would add generated columns beside the
			// five combo columns.
			base.AutoGenerateColumns = false;
		}

		private void InitializeEvent()
		{
			base.CellBeginEdit += CellBeginEditEvent;
			base.CellClick += CellClickEvent;
			base.CellEndEdit += CellEndEditEvent;
			base.CellValueChanged += CellValueChangedEvent;
			base.CurrentCellDirtyStateChanged += CurrentCellDirtyStateChangedEvent;
			base.DataError += DataErrorEvent;
			base.RowEnter += RowEnterEvent;
			base.RowValidated += RowValidatedEvent;
			base.RowValidating += RowValidatingEvent;
		}

		private void InitializeStyle()
		{
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			dataGridViewCellStyle.SelectionBackColor = CylaNor_Color.DarkGrey;
			base.RowsDefaultCellStyle = dataGridViewCellStyle;
			base.RowHeadersDefaultCellStyle = dataGridViewCellStyle;
			base.DefaultCellStyle = dataGridViewCellStyle;
		}

		/// <summary>
		/// Column creation must come before assigning DataSource, so the table's fields bind to the
		/// combo columns through their DataPropertyName.
		/// </summary>
		public void Initialize(WorkflowData workflowData, DataTable sourceTable)
		{
			m_workflowData = workflowData;
			m_bindingSource.DataSource = sourceTable;
			InitializeColumn();
			InitializeCustomColumn();
			base.DataSource = m_bindingSource;
		}

		private void InitializeColumn()
		{
			Font font = DefaultCellStyle.Font;
			// The source-workflow list offers only workflows whose HasTransition field is 1.
			DataGridViewComboBoxColumnFromTable sourceWorkflowColumn = new DataGridViewComboBoxColumnFromTable(new DataView(m_workflowData.Workflow, $"{PdmColumn.HasTransition} = 1", "", DataViewRowState.CurrentRows), PdmColumn.WorkflowId, PdmColumn.WorkflowName);
			sourceWorkflowColumn.HeaderText = Resources.UILocalization.GetString("CylaNor_SDK_ColumnTitle_SourceWorkflow");
			sourceWorkflowColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			sourceWorkflowColumn.SetMaxColumnWidth(font);
			sourceWorkflowColumn.Name = PdmColumn.SourceWorkflowId;
			sourceWorkflowColumn.DataPropertyName = PdmColumn.SourceWorkflowId;
			base.Columns.Add(sourceWorkflowColumn);
			DataGridViewComboBoxColumnFromTable sourceStatusColumn = new DataGridViewComboBoxColumnFromTable(m_workflowData.Status, PdmColumn.StatusId, PdmColumn.StatusName);
			sourceStatusColumn.HeaderText = Resources.UILocalization.GetString("CylaNor_SDK_ColumnTitle_SourceStatus");
			sourceStatusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			sourceStatusColumn.SetMaxColumnWidth(font);
			sourceStatusColumn.Name = PdmColumn.SourceStatusId;
			sourceStatusColumn.DataPropertyName = PdmColumn.SourceStatusId;
			base.Columns.Add(sourceStatusColumn);
			DataGridViewComboBoxColumnFromTable transitionColumn = new DataGridViewComboBoxColumnFromTable(m_workflowData.Transition, PdmColumn.TransitionId, PdmColumn.TransitionDisplayName);
			transitionColumn.HeaderText = Resources.UILocalization.GetString("CylaNor_SDK_ColumnTitle_Transition");
			transitionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			transitionColumn.SetMaxColumnWidth(font);
			transitionColumn.Name = PdmColumn.TransitionId;
			transitionColumn.DataPropertyName = PdmColumn.TransitionId;
			base.Columns.Add(transitionColumn);
			DataGridViewComboBoxColumnFromTable destinationStatusColumn = new DataGridViewComboBoxColumnFromTable(m_workflowData.Status, PdmColumn.StatusId, PdmColumn.StatusName);
			destinationStatusColumn.HeaderText = Resources.UILocalization.GetString("CylaNor_SDK_ColumnTitle_DestinationStatus");
			destinationStatusColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			destinationStatusColumn.SetMaxColumnWidth(font);
			destinationStatusColumn.Name = PdmColumn.DestinationStatusId;
			destinationStatusColumn.DataPropertyName = PdmColumn.DestinationStatusId;
			base.Columns.Add(destinationStatusColumn);
			DataGridViewComboBoxColumnFromTable destinationWorkflowColumn = new DataGridViewComboBoxColumnFromTable(m_workflowData.Workflow, PdmColumn.WorkflowId, PdmColumn.WorkflowName);
			destinationWorkflowColumn.HeaderText = Resources.UILocalization.GetString("CylaNor_SDK_ColumnTitle_DestinationWorkflow");
			destinationWorkflowColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			destinationWorkflowColumn.SetMaxColumnWidth(font);
			destinationWorkflowColumn.Name = PdmColumn.DestinationWorkflowId;
			destinationWorkflowColumn.DataPropertyName = PdmColumn.DestinationWorkflowId;
			base.Columns.Add(destinationWorkflowColumn);
		}

		/// <summary>
		/// Runs after the five standard columns are added and before the grid is bound, so added
		/// columns can bind to table fields too.
		/// </summary>
		protected virtual void InitializeCustomColumn()
		{
		}

		/// <summary>
		/// Narrows the list of the combo about to open to values that fit the row's earlier
		/// choices. The two destination columns refuse editing because CellValueChangedEvent fills
		/// them.
		/// </summary>
		private void CellBeginEditEvent(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (!this.AreCellParametersValid(e.RowIndex, e.ColumnIndex) || !this.IsComboBoxCell(e.RowIndex, e.ColumnIndex))
			{
				return;
			}
			DataGridViewComboBoxCell comboBoxCell = this.GetComboBoxCell(e.RowIndex, e.ColumnIndex);
			BindingSource bindingSource = comboBoxCell.DataSource as BindingSource;
			string name = Columns[e.ColumnIndex].Name;
			if (name == PdmColumn.SourceWorkflowId)
			{
				bindingSource.Filter = $"{PdmColumn.HasTransition} = 1";
				return;
			}
			if (name == PdmColumn.SourceStatusId)
			{
				// Example: with source workflow 3 in this row, the filter reads "HasTransition = 1
				// AND WorkflowId = 3".
				bindingSource.Filter = $"{PdmColumn.HasTransition} = 1 AND {PdmColumn.WorkflowId} = {this.GetCellInt32Value(e.RowIndex, PdmColumn.SourceWorkflowId)}";
				return;
			}
			if (name == PdmColumn.TransitionId)
			{
				// The transition cell gets its own BindingSource over a new view of the same
				// table, so filtering by this row's source status leaves other rows' lists
				// untouched.
				DataView dataView = (DataView)bindingSource.DataSource;
				BindingSource rowBindingSource = new BindingSource();
				rowBindingSource.DataSource = new DataView(dataView.Table);
				rowBindingSource.Sort = bindingSource.Sort;
				rowBindingSource.Filter = $"{PdmColumn.SourceStatusId} = {this.GetCellInt32Value(e.RowIndex, PdmColumn.SourceStatusId)}";
				comboBoxCell.DataSource = rowBindingSource;
				return;
			}
			if (name == PdmColumn.DestinationStatusId)
			{
				e.Cancel = true;
				return;
			}
			if (name == PdmColumn.DestinationWorkflowId)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// One click makes the cell current, starts editing and drops the list down, so the choices
		/// show without a second click.
		/// </summary>
		private void CellClickEvent(object sender, DataGridViewCellEventArgs e)
		{
			if (!this.AreCellParametersValid(e.RowIndex, e.ColumnIndex) || !this.IsComboBoxCell(e.RowIndex, e.ColumnIndex))
			{
				return;
			}
			CurrentCell = Rows[e.RowIndex].Cells[e.ColumnIndex];
			BeginEdit(false);
			ComboBox comboBox = EditingControl as ComboBox;
			if (comboBox != null)
			{
				comboBox.DroppedDown = true;
			}
		}

		/// <summary>
		/// Undoes the edit-time filter. Source columns go back to the HasTransition filter, and
		/// other columns show their whole list again. For a transition cell, that list is the
		/// per-row source set in CellBeginEditEvent.
		/// </summary>
		private void CellEndEditEvent(object sender, DataGridViewCellEventArgs e)
		{
			if (!this.AreCellParametersValid(e.RowIndex, e.ColumnIndex) || !this.IsComboBoxCell(e.RowIndex, e.ColumnIndex))
			{
				return;
			}
			BindingSource bindingSource = this.GetComboBoxCell(e.RowIndex, e.ColumnIndex).DataSource as BindingSource;
			string name = Columns[e.ColumnIndex].Name;
			if (name == PdmColumn.SourceStatusId || name == PdmColumn.SourceWorkflowId)
			{
				bindingSource.Filter = $"{PdmColumn.HasTransition} = 1";
			}
			else
			{
				bindingSource.RemoveFilter();
			}
		}

		/// <summary>
		/// Drives the cascade. Writing the next column's value raises this event again for that
		/// column, so a new source workflow fills, in order, source status, transition, destination
		/// status and destination workflow. An unreadable selection is treated as 0 and passed on.
		/// </summary>
		private void CellValueChangedEvent(object sender, DataGridViewCellEventArgs e)
		{
			if (!this.AreCellParametersValid(e.RowIndex, e.ColumnIndex) || !this.IsComboBoxCell(e.RowIndex, e.ColumnIndex))
			{
				return;
			}
			this.GetComboBoxCell(e.RowIndex, e.ColumnIndex);
			int selectedId;
			if (!this.TryToGetCellInt32Value(e.RowIndex, e.ColumnIndex, out selectedId))
			{
				selectedId = 0;
			}
			string name = Columns[e.ColumnIndex].Name;
			if (name == PdmColumn.SourceWorkflowId)
			{
				base[PdmColumn.SourceStatusId, e.RowIndex].Value = m_workflowData.GetFirstStatusIdOfWorkflow(selectedId);
				return;
			}
			if (name == PdmColumn.SourceStatusId)
			{
				base[PdmColumn.TransitionId, e.RowIndex].Value = m_workflowData.GetFirstTransitionIdBasedOnSourceStatus(selectedId);
				return;
			}
			if (name == PdmColumn.TransitionId)
			{
				// A real transition clears the error text RowValidatingEvent put on the row.
				if (selectedId != 0)
				{
					Rows[e.RowIndex].ErrorText = "";
				}
				base[PdmColumn.DestinationStatusId, e.RowIndex].Value = m_workflowData.GetDestinationStatusId(selectedId);
				return;
			}
			if (name == PdmColumn.DestinationStatusId)
			{
				base[PdmColumn.DestinationWorkflowId, e.RowIndex].Value = m_workflowData.GetWorkflowIdBasedOnStatus(selectedId);
			}
		}

		/// <summary>
		/// Committing as soon as a combo turns dirty raises CellValueChanged on selection rather
		/// than on leaving the cell, so the cascade runs at once.
		/// </summary>
		private void CurrentCellDirtyStateChangedEvent(object sender, EventArgs e)
		{
			if (CurrentCell is DataGridViewComboBoxCell)
			{
				CommitEdit(DataGridViewDataErrorContexts.Commit);
				EndEdit();
			}
		}

		/// <summary>
		/// Handling DataError keeps DataGridView from showing its default error dialog when a cell
		/// value is missing from its combo list.
		/// </summary>
		private void DataErrorEvent(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		/// <summary>
		/// Rows can be removed, so the stored index may be out of range; in that case it is only
		/// replaced.
		/// </summary>
		private void RowEnterEvent(object sender, DataGridViewCellEventArgs e)
		{
			if (m_lastRowIndex >= this.Rows.Count)
			{
				m_lastRowIndex = e.RowIndex;
				return;
			}
			if (m_lastRowIndex != e.RowIndex && Rows[m_lastRowIndex].IsNewRow)
			{
				Rows[m_lastRowIndex].ErrorText = "";
			}
			m_lastRowIndex = e.RowIndex;
		}

		/// <summary>
		/// Runs only after validation was not cancelled, so the row's error text can be cleared.
		/// </summary>
		private void RowValidatedEvent(object sender, DataGridViewCellEventArgs e)
		{
			Rows[e.RowIndex].ErrorText = "";
		}

		/// <summary>
		/// Cancelling keeps focus on the row until it has a transition that no other row uses.
		/// Example: rows 0 and 2 both hold transition 7, so validating row 2 finds row 0, shows the
		/// transition's display text in the error and cancels.
		/// </summary>
		private void RowValidatingEvent(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (!this.AreCellParametersValid(e.RowIndex, e.ColumnIndex))
			{
				return;
			}
			m_rowIndexWithValidationError = mc_NoneDataIndex;
			int transitionId;
			if (!this.TryToGetCellInt32Value(e.RowIndex, PdmColumn.TransitionId, out transitionId))
			{
				transitionId = 0;
			}
			try
			{
				if (transitionId == 0)
				{
					Rows[e.RowIndex].ErrorText = Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_StatusTransitionMustBeSelected");
					m_rowIndexWithValidationError = e.RowIndex;
					e.Cancel = true;
				}
				else if (TransitionExists(e.RowIndex, transitionId))
				{
					string comboBoxTextValue = GetComboBoxTextValue(e.RowIndex, PdmColumn.TransitionId);
					Rows[e.RowIndex].ErrorText = Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_StatusTransitionAlreadySelected", new object[] { comboBoxTextValue });
					m_rowIndexWithValidationError = e.RowIndex;
					e.Cancel = true;
				}
			}
			catch (IndexOutOfRangeException)
			{
			}
		}

		/// <summary>
		/// Returns the text shown in the combo, or "" when the cell is not a combo cell.
		/// </summary>
		private string GetComboBoxTextValue(int rowIndex, string columnName)
		{
			DataGridViewComboBoxCell comboBoxCell = this.GetComboBoxCell(rowIndex, columnName);
			if (comboBoxCell == null)
			{
				return "";
			}
			return Convert.ToString(comboBoxCell.FormattedValue);
		}

		/// <summary>
		/// Scans every row, including the new-row placeholder, except rowIndex itself. Unreadable
		/// rows give 0, so they match only when transitionId is 0, which RowValidatingEvent has
		/// already rejected.
		/// </summary>
		private bool TransitionExists(int rowIndex, int transitionId)
		{
			foreach (DataGridViewRow row in this.Rows)
			{
				if (row.Index != rowIndex && GetTransitionIdFromRow(row) == transitionId)
				{
					return true;
				}
			}
			return false;
		}

		private int GetTransitionIdFromRow(DataGridViewRow row)
		{
			int transitionId = 0;
			if (!row.TryToGetCellInt32Value(PdmColumn.TransitionId, out transitionId))
			{
				return 0;
			}
			return transitionId;
		}
	}
	/// <summary>
	/// Task setup page holding the show-menu flag, the menu text and the status bar text.
	/// </summary>
	public class MenuCommandPage : UserControl
	{
		/// <summary>
		/// Keys under which the three settings are stored on the task.
		/// </summary>
		private const string mc_ShowMenuCommand = "MenuCommand.ShowMenuCommand";

		private const string mc_MenuCommandText = "MenuCommand.MenuCommandText";

		private const string mc_StatusBarText = "MenuCommand.StatusBarText";

		private string m_pageName;

		/// <summary>
		/// True only for an EdmCmd_TaskSetup command; StoreData writes nothing otherwise.
		/// </summary>
		private bool m_isInSetupMode;

		private IContainer components;

		private CheckBox chkShowMenuCommand;

		private Label lblMenuCommandText;

		private Label lblStatusBarText;

		private TextBox txtMenuCommandText;

		private TextBox txtStatusBarText;

		public string PageName
		{
			get
			{
				return m_pageName;
			}
		}

		public MenuCommandPage(EdmCmd poCmd)
		{
			InitializeComponent();
			// Both language resource managers are registered before any localized string below is
			// looked up.
			Resources.UILocalization.Add(new ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_en", typeof(MenuCommandPage).Assembly), "en");
			Resources.UILocalization.Add(new ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_de", typeof(MenuCommandPage).Assembly), "de");
			m_pageName = Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.Heading");
			chkShowMenuCommand.Text = Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.EnableMenu");
			lblMenuCommandText.Text = Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.CommandName");
			lblStatusBarText.Text = Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.StatusBarText");
			// Outside setup, values come from the task instance with empty defaults, and every
			// control is disabled so the page is read-only.
			if (poCmd.meCmdType != EdmCmdType.EdmCmd_TaskSetup)
			{
				m_isInSetupMode = false;
				IEdmTaskInstance edmTaskInstance = poCmd.mpoExtra as IEdmTaskInstance;
				chkShowMenuCommand.Checked = edmTaskInstance.GetUniqueBooleanValue(mc_ShowMenuCommand, false);
				txtMenuCommandText.Text = edmTaskInstance.GetUniqueStringValue(mc_MenuCommandText, "");
				txtStatusBarText.Text = edmTaskInstance.GetUniqueStringValue(mc_StatusBarText, "");
				chkShowMenuCommand.Enabled = false;
				txtMenuCommandText.Enabled = false;
				txtStatusBarText.Enabled = false;
			}
			else
			{
				m_isInSetupMode = true;
				IEdmTaskProperties edmTaskProperties = poCmd.mpoExtra as IEdmTaskProperties;
				// The text boxes start disabled. Setting Checked to true fires CheckedChanged,
				// which enables them; a stored false leaves Checked unchanged and the boxes
				// disabled.
				chkShowMenuCommand.Checked = edmTaskProperties.GetUniqueBooleanValue(mc_ShowMenuCommand, false);
				txtMenuCommandText.Text = edmTaskProperties.GetUniqueStringValue(mc_MenuCommandText, Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.CommandDefault"));
				txtStatusBarText.Text = edmTaskProperties.GetUniqueStringValue(mc_StatusBarText, Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.StatusBarDefault"));
			}
		}

		/// <summary>
		/// Returns false only when the menu is enabled with blank text. Then it shows a message,
		/// sets mbCancel to -1 and puts the page name in mbsComment. Otherwise it stores the
		/// trimmed values and registers one menu command or none.
		/// </summary>
		public bool StoreData(ref EdmCmd poCmd)
		{
			if (!m_isInSetupMode)
			{
				return true;
			}
			// Data is stored only when the command's comment is exactly "OK"; any other value
			// returns true without writing.
			if (!poCmd.mbsComment.Equals("OK"))
			{
				return true;
			}
			bool showMenuCommand = chkShowMenuCommand.Checked;
			string menuCommandText = txtMenuCommandText.Text.Trim();
			if (showMenuCommand && menuCommandText.Equals(""))
			{
				MessageBox.Show(Resources.UILocalization.GetString("TaskSetupPage.MenuCommand.PleaseEnterMenuCommand"), "Task Setup", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				poCmd.mbCancel = -1;
				poCmd.mbsComment = m_pageName;
				return false;
			}
			// The menu command list is rewritten on each store, so unchecking the box removes a
			// command registered earlier.
			IEdmTaskProperties edmTaskProperties = poCmd.mpoExtra as IEdmTaskProperties;
			edmTaskProperties.SetUniqueValue(mc_ShowMenuCommand, showMenuCommand);
			edmTaskProperties.SetUniqueStringValue(mc_MenuCommandText, menuCommandText);
			edmTaskProperties.SetUniqueStringValue(mc_StatusBarText, txtStatusBarText.Text.Trim());
			if (showMenuCommand)
			{
				EdmTaskMenuCmd menuCmd = default(EdmTaskMenuCmd);
				menuCmd.mbsMenuString = menuCommandText;
				menuCmd.mbsStatusBarHelp = txtStatusBarText.Text;
				menuCmd.mlCmdID = 1;
				menuCmd.mlEdmMenuFlags = 2;
				edmTaskProperties.SetMenuCmds(new EdmTaskMenuCmd[1]
				{
					menuCmd
				});
			}
			else
			{
				edmTaskProperties.SetMenuCmds(new EdmTaskMenuCmd[0]);
			}
			return true;
		}

		/// <summary>
		/// The two text boxes are editable only while the menu command is enabled.
		/// </summary>
		private void chkShowMenuCommand_CheckedChanged(object sender, EventArgs e)
		{
			if (chkShowMenuCommand.Checked)
			{
				txtMenuCommandText.Enabled = true;
				txtStatusBarText.Enabled = true;
			}
			else
			{
				txtMenuCommandText.Enabled = false;
				txtStatusBarText.Enabled = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The texts set here are replaced by localized strings in the constructor; both text boxes
		/// start disabled until the checkbox is checked.
		/// </summary>
		private void InitializeComponent()
		{
			chkShowMenuCommand = new CheckBox();
			lblMenuCommandText = new Label();
			lblStatusBarText = new Label();
			txtMenuCommandText = new TextBox();
			txtStatusBarText = new TextBox();
			SuspendLayout();
			chkShowMenuCommand.AutoSize = true;
			chkShowMenuCommand.Location = new Point(8, 8);
			chkShowMenuCommand.Name = "chkShowMenuCommand";
			chkShowMenuCommand.Size = new Size(249, 17);
			chkShowMenuCommand.TabIndex = 0;
			chkShowMenuCommand.Text = "Show a menu command in Explorer for this task";
			chkShowMenuCommand.UseVisualStyleBackColor = true;
			chkShowMenuCommand.CheckedChanged += chkShowMenuCommand_CheckedChanged;
			lblMenuCommandText.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			lblMenuCommandText.Location = new Point(3, 41);
			lblMenuCommandText.Name = "lblMenuCommandText";
			lblMenuCommandText.Size = new Size(130, 17);
			lblMenuCommandText.TabIndex = 1;
			lblMenuCommandText.Text = "Menu command text:";
			lblMenuCommandText.TextAlign = ContentAlignment.TopRight;
			lblStatusBarText.Location = new Point(8, 67);
			lblStatusBarText.Name = "lblStatusBarText";
			lblStatusBarText.Size = new Size(125, 17);
			lblStatusBarText.TabIndex = 3;
			lblStatusBarText.Text = "Status bar text:";
			lblStatusBarText.TextAlign = ContentAlignment.TopRight;
			txtMenuCommandText.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			txtMenuCommandText.Enabled = false;
			txtMenuCommandText.Location = new Point(139, 38);
			txtMenuCommandText.Name = "txtMenuCommandText";
			txtMenuCommandText.Size = new Size(408, 20);
			txtMenuCommandText.TabIndex = 1;
			txtStatusBarText.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			txtStatusBarText.Enabled = false;
			txtStatusBarText.Location = new Point(139, 64);
			txtStatusBarText.Name = "txtStatusBarText";
			txtStatusBarText.Size = new Size(408, 20);
			txtStatusBarText.TabIndex = 2;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(txtStatusBarText);
			base.Controls.Add(txtMenuCommandText);
			base.Controls.Add(lblStatusBarText);
			base.Controls.Add(lblMenuCommandText);
			base.Controls.Add(chkShowMenuCommand);
			base.Name = "MenuCommandPage";
			base.Size = new Size(550, 97);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
