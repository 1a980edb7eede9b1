/*
 * Hosts the editor for the list of mappings that choose which values are written into the output
 * file's card variables. The constructor loads that list from the task's serialized setting, from
 * the task properties in setup mode and from the task instance otherwise, and binds it to the
 * grid. Only setup mode allows adding and removing rows, and only StoreData writes the list back.
 * It does so only when the command comment is "OK". Row validation rejects any mapping that lacks
 * a source or a destination.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using CylaNor.SDK.Collections;
using CylaNor.SDK.EPDM.Extensions;
using CylaNor.SDK.Windows.Forms.Extensions;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
  /// <summary>
  /// A class that represents a task page to update variables in the output file's card.
  /// </summary>
  public partial class FileCardPage : UserControl
  {
    private String m_pageName;
    private Boolean m_isInSetupMode;
    /// <summary>
    /// The grid's data source. The add, remove and validation handlers read or change this list
    /// directly, and StoreData serializes it back.
    /// </summary>
    private SortedBindingList<FileCardPageVariableMapping> m_variableMapping;

    /// <summary>
    /// Creates an instance of <see cref="FileCardPage"/>.
    /// </summary>
    /// <param name="poCmd">The <see cref="EdmLib.EdmCmd"/> object.</param>
    public FileCardPage(EdmLib.EdmCmd poCmd)
    {
      InitializeComponent();
      // Both language resource managers are registered before the GetString calls below, which
      // read the captions from them.
      SDK.Resources.UILocalization.Add(new System.Resources.ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_en", typeof(FileCardPage).Assembly), "en");
      SDK.Resources.UILocalization.Add(new System.Resources.ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_de", typeof(FileCardPage).Assembly), "de");
      m_pageName = SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.Heading");
      lblVariablesToUpdate.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.MappingHeading");
      btnAddVariable.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.AddVariable");
      btnRemoveVariable.Text = SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.RemoveVariable");

      // The task setup command makes the page editable and reads from IEdmTaskProperties. Any
      // other command type reads from IEdmTaskInstance and hides the buttons.
      if(poCmd.meCmdType == EdmLib.EdmCmdType.EdmCmd_TaskSetup)
      {
        m_isInSetupMode = true;

        EdmLib.IEdmTaskProperties taskProperty = poCmd.mpoExtra as EdmLib.IEdmTaskProperties;
        m_variableMapping = taskProperty.GetUniqueSerializedValue<SortedBindingList<FileCardPageVariableMapping>>(FileCardPageSettingNames.VariableMapping);
        // AllowNew must be true, or the AddNew call in btnAddVariableMapping_Click cannot append a
        // mapping.
        m_variableMapping.AllowNew = true;
      }
      else
      {
        m_isInSetupMode = false;

        EdmLib.IEdmTaskInstance taskProperty = poCmd.mpoExtra as EdmLib.IEdmTaskInstance;
        m_variableMapping = taskProperty.GetUniqueSerializedValue<SortedBindingList<FileCardPageVariableMapping>>(FileCardPageSettingNames.VariableMapping);
        // Outside setup the list refuses new items, so the mappings are read-only apart from grid
        // cell edits.
        m_variableMapping.AllowNew = false;

        btnAddVariable.Visible = false;
        btnAddVariable.Enabled = false;
        btnRemoveVariable.Visible = false;
        btnRemoveVariable.Visible = false;
      }
      EdmLib.IEdmVault12 vault = poCmd.mpoVault as EdmLib.IEdmVault12;
      InitDgvVariableMapping(vault);
    }

    #region "Private"
    private void InitDgvVariableMapping(EdmLib.IEdmVault12 vault)
    {
      // The rows list the built-in sources by their negative IDs from FileCardPageVariableMapping,
      // for example SourceFileName is -1 and FreeText is -7. Each ID is paired with a localized
      // display name and handed to the source column. The destination column gets null in their
      // place.
      DataTable valueSource = new DataTable("Additionals");
      valueSource.Columns.Add("ID", typeof(Int32));
      valueSource.Columns.Add("DisplayName", typeof(String));
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.SourceFileName, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueSourceFileName") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.SourceFilePath, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueSourceFilePath") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.SourceConfiguration, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueSourceConfiguration") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.SourceFileVersion, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueSourceFileVersion") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.SourceFileRevision, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueSourceFileRevision") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.SourceFileWorkflowState, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueSourceFileWorkflowState") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.ConversionDateTime, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueConversionDateTime") });
      valueSource.Rows.Add(new Object[] { FileCardPageVariableMapping.FreeText, SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.ValueFreeText") });

      DataGridViewVariableColumn sourceColumn = new DataGridViewVariableColumn(vault, false, valueSource.Rows);
      sourceColumn.HeaderText = SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.SourceHeading");
      sourceColumn.DataPropertyName = "SourceVariableID";
      sourceColumn.MinimumWidth = 152;

      DataGridViewVariableColumn destinationColumn = new DataGridViewVariableColumn(vault, false, null);
      destinationColumn.HeaderText = SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.DestinationHeading");
      destinationColumn.DataPropertyName = "DestinationVariableID";
      destinationColumn.MinimumWidth = 152;

      // Columns come from the mapping type's attributes first. The source column is then inserted
      // at index 0 and the destination column appended at the end of the Columns collection.
      dgvVariableMappings.GenerateColumnsFromAttribute(typeof(FileCardPageVariableMapping));
      dgvVariableMappings.Columns.Insert(0, sourceColumn);
      dgvVariableMappings.Columns.Add(destinationColumn);

      // The data source is bound only after every column exists, so the bound properties map onto
      // the columns already built.
      dgvVariableMappings.DataSource = m_variableMapping;
    }
    #endregion


    #region "Public"
    /// <summary>
    /// Gets the name of this page.
    /// </summary>
    public String PageName
    {
      get { return m_pageName; }
    }

    /// <summary>
    /// Stores the data from this <see cref="FileCardPage"/>.
    /// </summary>
    /// <param name="poCmd">The <see cref="EdmLib.EdmCmd"/> object.</param>
    /// <returns>True, if the data was successfully saved, otherwise false.</returns>
    public Boolean StoreData(ref EdmLib.EdmCmd poCmd)
    {
      // Outside setup mode there is nothing to persist, so the method reports success without
      // touching the command.
      if(m_isInSetupMode == false)
        return true;
      // Only the "OK" comment saves. Any other comment returns true and leaves the stored mappings
      // unchanged.
      if(poCmd.mbsComment.Equals("OK") == false)
        return true;

      // Committing the current cell edit first makes sure a value still being typed is part of the
      // serialized list.
      dgvVariableMappings.EndEdit();
      EdmLib.IEdmTaskProperties taskProperty = (EdmLib.IEdmTaskProperties)poCmd.mpoExtra;
      taskProperty.SetUniqueSerializedValue(FileCardPageSettingNames.VariableMapping, m_variableMapping);
      return true;
    }
    #endregion


    #region "Event"
    private void btnAddVariableMapping_Click(Object sender, EventArgs e)
    {
      m_variableMapping.AddNew();
      // Clearing and then reassigning DataSource forces the grid to rebind, so the row created by
      // AddNew appears.
      dgvVariableMappings.DataSource = null;
      dgvVariableMappings.DataSource = m_variableMapping;
    }
    private void btnRemoveVariableMapping_Click(Object sender, EventArgs e)
    {
      // Only an exact single selection is removed, which matches MultiSelect being off. Removing
      // the grid row takes the mapping out of the bound list.
      if(dgvVariableMappings.SelectedRows.Count == 1)
        dgvVariableMappings.Rows.Remove(dgvVariableMappings.SelectedRows[0]);
    }
    private void dgvVariableMappings_RowValidating(Object sender, DataGridViewCellCancelEventArgs e)
    {
      // The grid's row index is used directly as an index into m_variableMapping, so grid order
      // and list order must stay the same.
      FileCardPageVariableMapping mapping = m_variableMapping[e.RowIndex];
      // A row missing either ID shows the localized error. Setting Cancel then keeps the user on
      // that row until both source and destination are chosen.
      if(mapping.SourceVariableId.HasValue == false || mapping.DestinationVariableId.HasValue == false)
      {
        MessageBox.Show(SDK.Resources.UILocalization.GetString("TaskSetupPage.FileCard.MappingInputError"));
        e.Cancel = true;
      }
    }
    #endregion
  }
}
