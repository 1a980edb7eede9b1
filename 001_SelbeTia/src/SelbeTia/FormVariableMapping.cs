using EdmLib;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CylaNor.SDK.EPDM.Extensions;

namespace SelbeTia
{
    /// <summary>
    /// Dialog that edits the configuration's variable mappings in place, keyed by target
    /// variable: each mapping writes a value to a variable of the exported file's card. The
    /// caller's configuration sees every edit as soon as it happens; the caller reloads the stored
    /// configuration on Cancel.
    /// </summary>
    public class FormVariableMapping : Form
    {
        /// <summary>
        /// One mapping: the export writes Source to the Target variable.
        /// </summary>
        public class MappingVariable
        {
            public enum eSourceType
            {
                /// <summary>
                /// Source names a variable of the exported model, whose value is written.
                /// </summary>
                LiteralStr,
                /// <summary>
                /// Source is written itself as text.
                /// </summary>
                Text
            }

            public string Source;
            public string Target;
            public eSourceType SourceType;
        }

        EdmCmd cmd;
        EdmCmdData[] data;
        SelbeTia_Configuration m_Configuration;
        // The grid raises change events while it is built; rows are stored only once it is filled.
        bool loading = true;

        private DataGridView grid;
        private DataGridViewTextBoxColumn sourceColumn;
        private DataGridViewComboBoxColumn sourceTypeColumn;
        private DataGridViewComboBoxColumn targetColumn;
        private Panel footerPanel;
        private Button btnOk;
        private Button btnCancel;

        public FormVariableMapping(ref EdmCmd poCmd, ref EdmCmdData[] ppoData, ref SelbeTia_Configuration m_Configuration)
        {
            InitializeComponent();
            this.cmd = poCmd;
            this.data = ppoData;
            this.m_Configuration = m_Configuration;
        }

        private void FormVariableMapping_Load(object sender, EventArgs e)
        {
            // The vault's variables are offered as targets; stored targets that the vault no
            // longer has stay selectable, so their rows still show.
            var targets = IEdmVault11_Ext.GetVariables((IEdmVault11)cmd.mpoVault).Select(v => v.Name)
                .Concat(m_Configuration.variableMapping.Values.Select(m => m.Target)).Distinct().ToArray();
            targetColumn.Items.AddRange(targets);
            sourceTypeColumn.Items.AddRange(Enum.GetNames(typeof(MappingVariable.eSourceType)));
            foreach (var m in m_Configuration.variableMapping.Values)
            {
                grid.Rows.Add(m.Source, m.SourceType.ToString(), m.Target);
            }
            loading = false;
        }

        /// <summary>
        /// Writes the rows back into the configuration's dictionary; rows without a target are
        /// left out.
        /// </summary>
        private void StoreRows(object sender, EventArgs e)
        {
            if (loading) return;
            m_Configuration.variableMapping.Clear();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string target = row.Cells[targetColumn.Index].Value as string;
                if (row.IsNewRow || string.IsNullOrEmpty(target)) continue;
                MappingVariable.eSourceType sourceType;
                Enum.TryParse(row.Cells[sourceTypeColumn.Index].Value as string, out sourceType);
                m_Configuration.variableMapping[target] = new MappingVariable
                {
                    Source = row.Cells[sourceColumn.Index].Value as string ?? "",
                    SourceType = sourceType,
                    Target = target
                };
            }
        }

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.sourceColumn = new DataGridViewTextBoxColumn();
            this.sourceTypeColumn = new DataGridViewComboBoxColumn();
            this.targetColumn = new DataGridViewComboBoxColumn();
            this.footerPanel = new Panel();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.sourceColumn.Name = "Source";
            this.sourceColumn.HeaderText = "Source";
            this.sourceColumn.Width = 160;
            this.sourceTypeColumn.Name = "SourceType";
            this.sourceTypeColumn.HeaderText = "Source type";
            this.targetColumn.Name = "Target";
            this.targetColumn.HeaderText = "Target variable";
            this.targetColumn.Width = 160;
            this.grid.Columns.AddRange(new DataGridViewColumn[] { this.sourceColumn, this.sourceTypeColumn, this.targetColumn });
            this.grid.Dock = DockStyle.Fill;
            this.grid.Name = "grid";
            this.grid.CellValueChanged += new DataGridViewCellEventHandler(this.StoreRows);
            this.grid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.StoreRows);
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new Point(332, 6);
            this.btnOk.Name = "btnOk";
            this.btnOk.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(413, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "Cancel";
            this.footerPanel.Controls.Add(this.btnOk);
            this.footerPanel.Controls.Add(this.btnCancel);
            this.footerPanel.Dock = DockStyle.Bottom;
            this.footerPanel.Height = 35;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(500, 300);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.footerPanel);
            this.Name = "FormVariableMapping";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Variable mapping";
            this.Load += new EventHandler(this.FormVariableMapping_Load);
        }
    }
}
