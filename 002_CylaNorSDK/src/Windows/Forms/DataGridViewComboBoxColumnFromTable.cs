/*
 * Builds a combo-box grid column whose items come from a DataTable or DataView. The table
 * constructor wraps the table in a new DataView and passes it to the view constructor. That
 * constructor rejects a null view or empty member names and checks that both names are columns of
 * the view's table. It then binds the column to a BindingSource over that view, sorted by the
 * display column.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace CylaNor.SDK.Windows.Forms
{
    public class DataGridViewComboBoxColumnFromTable : DataGridViewComboBoxColumn
    {
        DataView m_dvData;
        BindingSource m_bsData;

        public DataGridViewComboBoxColumnFromTable(DataTable sourceTable, string valueMember, string displayMember)
            : this(new DataView(sourceTable), valueMember, displayMember)
        {
        }

        public DataGridViewComboBoxColumnFromTable(DataView sourceView, string valueMember, string displayMember)
        {
            if (sourceView == null)
            {
                throw new ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ContstructorParameterNotInitialized", "sourceView", "DataGridViewComboBoxColumnFromTable"));
            }
            
            if (string.IsNullOrEmpty(valueMember))
            {
                throw new ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ContstructorParameterNotInitialized", "valueMember", "DataGridViewComboBoxColumnFromTable"));
            }
            
            if (string.IsNullOrEmpty(displayMember))
            {
                throw new ArgumentNullException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ContstructorParameterNotInitialized", "displayMember", "DataGridViewComboBoxColumnFromTable"));
            }
            
            // Both member names are checked against the view's underlying table, so a missing
            // column fails here with an ArgumentException naming the table, not later when the
            // grid binds.
            if (!sourceView.Table.Columns.Contains(valueMember))
            {
                throw new ArgumentException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ColumnDoesNotExistInTable", valueMember, sourceView.Table.TableName));
            }
            
            if (!sourceView.Table.Columns.Contains(displayMember))
            {
                throw new ArgumentException(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ColumnDoesNotExistInTable", displayMember, sourceView.Table.TableName));
            }

            m_dvData = sourceView;
            m_bsData = new BindingSource();
            m_bsData.DataSource = m_dvData;
            // Sorting by the display column lists the items in ascending order of their shown
            // text, e.g. rows shown as "Oslo", "Bergen" appear as "Bergen", "Oslo".
            m_bsData.Sort = displayMember;

            this.DataSource = m_bsData;
            this.ValueMember = valueMember;
            this.DisplayMember = displayMember;
        }
    }
}
