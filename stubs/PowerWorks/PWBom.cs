// Stand-in for the PWBom part of the PowerWorks export library, which can't be had here. It is not
// the real library: it holds only the members that SelbeTia calls. The export items live in
// data/ExportItems.xml beside this assembly; ShowSettings edits them and the constructor and
// ReadConfig read them. The licence is always refused; behind that check, InitExcel writes each
// exported table as an .xlsx workbook with ClosedXML, and the table selection is kept plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using PowerWorksLibrary;
using PowerWorksLibrary.Interface;
using PowerWorks.PWBom.Kernel;

namespace PowerWorks.PWBom.Interface
{
    public class icPWBom
    {
        public icPWBom(IWin32Window parent, bool useGermanText)
        {
            PWBom = new CPWBom(new cPowerWorksLibrary(parent, useGermanText, "", "", "", "", ""));
        }

        public CPWBom PWBom { get; }

        public bool SelectTablesAndConfigs(ref Dictionary<string, CPWBom.CTable> tables, bool showDialog, ref bool isNotInBatchCommand, string modelPath)
        {
            return tables.Count > 0;
        }

        /// <summary>
        /// Writes one workbook for each active table of each exporting item, beside the table's
        /// model or in the item's export folder. serializedData gives their paths in that order,
        /// joined by "\r\r\n"; an existing file that its item may not overwrite is left as it is
        /// and gives an empty part. True when a workbook was written.
        /// </summary>
        public bool InitExcel(out string serializedData, out bool isInBatch, ref List<string> loggedData, out string template)
        {
            isInBatch = false;
            template = string.Empty;
            var paths = new List<string>();
            foreach (var item in PWBom.config.Where(x => x.Export))
            {
                foreach (var table in item.BomTables.Values.Where(x => x.Active))
                {
                    string path = string.Empty;
                    if (PWBom.GenerateExcelFileName(table, item, out string fileName))
                    {
                        string folder = Path.GetDirectoryName(table.TableData.RefModelPath);
                        if (item.ExportFolder.Length > 0) folder = item.GetExportFolder(folder);
                        path = Path.Combine(folder, fileName + item.Extension);
                        if (File.Exists(path) && !item.Overwrite)
                        {
                            path = string.Empty;
                        }
                        else
                        {
                            Directory.CreateDirectory(folder);
                            WriteWorkbook(table, path);
                        }
                    }
                    paths.Add(path);
                }
            }
            serializedData = string.Join("\r\r\n", paths);
            return paths.Any(x => x != string.Empty);
        }

        /// <summary>
        /// One sheet named after the table (without the characters that Excel refuses), with the
        /// column names in the first row and the table's rows below.
        /// </summary>
        static void WriteWorkbook(CPWBom.CTable table, string path)
        {
            using (var workbook = new XLWorkbook())
            {
                string sheetName = new string(table.TableName.Select(c => "[]:*?/\\".IndexOf(c) >= 0 ? '_' : c).ToArray());
                var sheet = workbook.Worksheets.Add(sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName);
                for (int c = 0; c < table.Data.Columns.Count; c++)
                {
                    sheet.Cell(1, c + 1).SetValue(table.Data.Columns[c].ColumnName);
                    for (int r = 0; r < table.Data.Rows.Count; r++)
                    {
                        sheet.Cell(r + 2, c + 1).SetValue(Convert.ToString(table.Data.Rows[r][c]));
                    }
                }
                workbook.SaveAs(path);
            }
        }
    }
}

namespace PowerWorks.PWBom.Kernel
{
    public class CPWBom
    {
        public const string ExportItemsFileName = "ExportItems.xml";

        /// <summary>
        /// The export items; null when there is no export items file.
        /// </summary>
        public CConfig config;

        public CPWBom(IPowerWorksLibrary powerWorksLib)
        {
            PowerWorksLib = powerWorksLib;
            ReadConfig(out string errormsg, "");
        }

        public IPowerWorksLibrary PowerWorksLib { get; }

        /// <summary>
        /// The licence server can't be reached: never licensed.
        /// </summary>
        public bool IsLicensed => false;

        static string ExportItemsFile => Path.Combine(CONSTANTS.DataFolder, ExportItemsFileName);

        static DataTable NewExportItemsTable()
        {
            var table = new DataTable("ExportItem");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Extension", typeof(string)).DefaultValue = ".xlsx";
            table.Columns.Add("ExportFolder", typeof(string)).DefaultValue = "";
            table.Columns.Add("PdmTransitions", typeof(string)).DefaultValue = "";
            table.Columns.Add("PdmBomFilterPattern", typeof(string)).DefaultValue = "";
            table.Columns.Add("Overwrite", typeof(bool)).DefaultValue = true;
            table.Columns.Add("PDM_SetReference", typeof(bool)).DefaultValue = true;
            table.Columns.Add("PDM_FileCheckIn", typeof(bool)).DefaultValue = true;
            return table;
        }

        /// <summary>
        /// Reads the export items from configFile, or from the data folder's file when it is empty.
        /// </summary>
        public void ReadConfig(out string errormsg, string configFile)
        {
            errormsg = string.Empty;
            config = null;
            if (configFile == string.Empty) configFile = ExportItemsFile;
            if (!File.Exists(configFile)) return;
            try
            {
                var table = NewExportItemsTable();
                table.ReadXml(configFile);
                var items = new CConfig();
                foreach (DataRow row in table.Rows)
                {
                    string text(string column) => row[column] == DBNull.Value ? "" : (string)row[column];
                    bool isSet(string column) => row[column] != DBNull.Value && (bool)row[column];
                    var item = new CConfigExportItem
                    {
                        Name = text("Name"), Extension = text("Extension"), ExportFolder = text("ExportFolder"),
                        PdmTransitions = text("PdmTransitions"), PdmBomFilterPattern = text("PdmBomFilterPattern"),
                        Overwrite = isSet("Overwrite"), PDM_SetReference = isSet("PDM_SetReference"), PDM_FileCheckIn = isSet("PDM_FileCheckIn")
                    };
                    if (item.Name != string.Empty && !items.listConfigExportItems.ContainsKey(item.Name)) items.listConfigExportItems.Add(item.Name, item);
                }
                config = items;
            }
            catch (Exception ex)
            {
                errormsg = ex.Message;
            }
        }

        /// <summary>
        /// Lets the user edit the export items in a grid; OK saves them to the data folder.
        /// </summary>
        public void ShowSettings()
        {
            var table = NewExportItemsTable();
            if (File.Exists(ExportItemsFile)) table.ReadXml(ExportItemsFile);

            using (var form = new Form { Text = "PWBom options", Size = new Size(760, 320), StartPosition = FormStartPosition.CenterScreen })
            {
                // Unbound: Mono's grid bound to a DataTable cancels the row that a user types into its
                // new row and then fails on the row it removed, so the rows are copied in and out.
                var grid = new DataGridView { Name = "exportItemsGrid", Dock = DockStyle.Fill };
                foreach (DataColumn column in table.Columns)
                {
                    var cell = column.DataType == typeof(bool) ? new DataGridViewCheckBoxCell() : (DataGridViewCell)new DataGridViewTextBoxCell();
                    grid.Columns.Add(new DataGridViewColumn(cell) { Name = column.ColumnName, HeaderText = column.ColumnName });
                }
                foreach (DataRow row in table.Rows) grid.Rows.Add(row.ItemArray);
                var okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                var cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
                buttons.Controls.Add(okButton);
                buttons.Controls.Add(cancelButton);
                form.Controls.Add(grid);
                form.Controls.Add(buttons);
                form.AcceptButton = okButton;
                form.CancelButton = cancelButton;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    grid.EndEdit();
                    table.Clear();
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        if (!row.IsNewRow) table.Rows.Add(row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
                    }
                    Directory.CreateDirectory(CONSTANTS.DataFolder);
                    table.WriteXml(ExportItemsFile);
                }
            }
        }

        public void WriteLog(string message, bool append, bool withTime)
        {
            Directory.CreateDirectory(CONSTANTS.DataFolder);
            string line = (withTime ? DateTime.Now.ToString("s") + " " : "") + message + Environment.NewLine;
            string logFile = Path.Combine(CONSTANTS.DataFolder, "PWBom.log");
            if (append) File.AppendAllText(logFile, line); else File.WriteAllText(logFile, line);
        }

        public bool GenerateExcelFileName(CTable table, CConfigExportItem item, out string fileName)
        {
            fileName = Path.GetFileNameWithoutExtension(table.TableData.ModelPath) + "_" + item.Name + "_" + table.TableName;
            foreach (char c in Path.GetInvalidFileNameChars()) fileName = fileName.Replace(c, '_');
            return table.TableData.ModelPath != string.Empty;
        }

        /// <summary>
        /// The export items, by name.
        /// </summary>
        public class CConfig : IEnumerable<CConfigExportItem>
        {
            public Dictionary<string, CConfigExportItem> listConfigExportItems = new Dictionary<string, CConfigExportItem>();

            /// <summary>
            /// Whether the table selection is shown before the export.
            /// </summary>
            public bool ShowDialog = true;

            public IEnumerator<CConfigExportItem> GetEnumerator() => listConfigExportItems.Values.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }

        public class CConfigExportItem
        {
            public string Name = "";
            public string Extension = ".xlsx";
            public string ExportFolder = "";
            public string PdmTransitions = "";
            public string PdmBomFilterPattern = "";
            public bool Overwrite;
            public bool PDM_SetReference;
            public bool PDM_FileCheckIn;
            public bool Export = true;
            public Dictionary<string, CTable> BomTables = new Dictionary<string, CTable>();

            /// <summary>
            /// The export folder; a relative one is taken below modelFolder.
            /// </summary>
            public string GetExportFolder(string modelFolder)
            {
                return Path.Combine(modelFolder, ExportFolder);
            }
        }

        public class CTable
        {
            public CTableData TableData = new CTableData();
            public string TableName = "";
            public bool Active = true;
            public DataTable Data;

            public CTable(CPWBom pwBom)
            {
            }

            public void LoadIntoDataTable(DataTable data, string tableName, ref List<string> loggedData)
            {
                Data = data;
                TableName = tableName;
            }

            public static CTable Copy(CTable table)
            {
                return new CTable(null) { TableData = CTableData.Copy(table.TableData), TableName = table.TableName, Active = table.Active, Data = table.Data?.Copy() };
            }
        }

        public class CTableData
        {
            public string ModelPath = "";
            public string ModelActiveConfig = "";
            public string RefModelPath = "";
            public string RefModelActiveConfigName = "";
            public string sModelWeight = "";
            public string sRefModelWeight = "";
            public string SheetFormat = "";
            public cProperties CustomProperties = new cProperties();
            public cProperties RefDocCustomProperties = new cProperties();
            public Dictionary<string, cProperties> ConfigProperties = new Dictionary<string, cProperties>();
            public Dictionary<string, cProperties> RefDocConfigProperties = new Dictionary<string, cProperties>();
            public Dictionary<int, string> SummaryInfos = new Dictionary<int, string>();
            public Dictionary<int, string> RefDocSummaryInfos = new Dictionary<int, string>();
            public List<string> Sheets = new List<string>();
            public List<string> Components = new List<string>();

            public static CTableData Copy(CTableData data)
            {
                var copy = (CTableData)data.MemberwiseClone();
                copy.CustomProperties = cProperties.Copy(data.CustomProperties);
                copy.RefDocCustomProperties = cProperties.Copy(data.RefDocCustomProperties);
                copy.ConfigProperties = data.ConfigProperties.ToDictionary(x => x.Key, x => cProperties.Copy(x.Value));
                copy.RefDocConfigProperties = data.RefDocConfigProperties.ToDictionary(x => x.Key, x => cProperties.Copy(x.Value));
                copy.SummaryInfos = new Dictionary<int, string>(data.SummaryInfos);
                copy.RefDocSummaryInfos = new Dictionary<int, string>(data.RefDocSummaryInfos);
                copy.Sheets = new List<string>(data.Sheets);
                copy.Components = new List<string>(data.Components);
                return copy;
            }

            public class cProperties
            {
                public Dictionary<string, string> Properties = new Dictionary<string, string>();

                public static cProperties Copy(cProperties properties)
                {
                    return new cProperties { Properties = new Dictionary<string, string>(properties.Properties) };
                }
            }
        }
    }
}
