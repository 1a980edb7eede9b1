/*
 * Drives the add-in's BOM export against the fake vault and checks the Excel workbooks it writes.
 * Each test writes its export items with WriteItems, then Export puts the given configuration into
 * the add-in's private field and calls the non-public PWBom_Export through reflection. The
 * constructor adds an assembly beside the host's part and gives both a derived 'Parts list' table
 * with a Number column and one row; Written lists the workbooks that result. Dispose restores the
 * items file's earlier bytes, or deletes the file if there were none.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using CylaNor.SDK.EPDM;
using EdmLib;
using PowerWorks.PWBom.Interface;
using PowerWorksLibrary;
using PowerWorksLibrary.Interface;
using Xunit;

namespace SelbeTia.Tests
{
    /// <summary>
    /// The BOM export behind the licence checks (A7-A9, A11), started where PWBom_CallRun hands on
    /// once they have passed, and the rules it rests on. The export library's items file is set per
    /// test and put back after.
    /// </summary>
    public class ExportTests : System.IDisposable
    {
        /// <summary>
        /// One static path for all tests; each test rewrites the same file.
        /// </summary>
        static readonly string ItemsFile = Path.Combine(CONSTANTS.DataFolder, "ExportItems.xml");
        /// <summary>
        /// Read once per instance, before the test writes, so Dispose can put it back.
        /// </summary>
        readonly byte[] savedItems = File.Exists(ItemsFile) ? File.ReadAllBytes(ItemsFile) : null;
        readonly Host host = new Host();
        readonly EdmFile frame;

        public ExportTests()
        {
            // The frame lies in the part's folder, so their workbooks land side by side.
            frame = host.Vault.AddFileAt("Projects/frame.sldasm");
            frame.Configurations.Add("Default");
            foreach (var file in new[] { host.Part, frame })
            {
                // The first test expects this Description to be copied onto the exported workbook.
                file.SetValue("Description", "@", "Model " + file.Name);
                var bom = file.AddDerivedBom("Parts list").Table;
                // Variables[1] is Number, the second variable the host adds.
                bom.AddColumn("Number", host.Vault.Variables[1].ID);
                // The first test reads this value as row 2 under the 'Number' header of the
                // exported sheet.
                bom.AddRow(file.GetLocalPath(file.Folders[0].ID) + ".screw").Values[host.Vault.Variables[1].ID] = "900-010";
            }
        }

        public void Dispose()
        {
            host.Dispose();
            if (savedItems != null) File.WriteAllBytes(ItemsFile, savedItems); else File.Delete(ItemsFile);
        }

        /// <summary>Export items: name, export folder, transitions, table filter pattern; each overwrites, references and checks in.</summary>
        static void WriteItems(params string[][] items)
        {
            // WriteXml writes each row as an ExportItem element, with every column as text.
            var table = new DataTable("ExportItem");
            foreach (string column in new[] { "Name", "Extension", "ExportFolder", "PdmTransitions", "PdmBomFilterPattern", "Overwrite", "PDM_SetReference", "PDM_FileCheckIn" }) table.Columns.Add(column);
            // item[1] to item[3] fill ExportFolder, PdmTransitions and PdmBomFilterPattern; an
            // empty string leaves that setting blank.
            foreach (var item in items) table.Rows.Add(item[0], ".xlsx", item[1], item[2], item[3], "true", "true", "true");
            table.WriteXml(ItemsFile);
        }

        bool Export(EdmCmdType type, List<string> filter, SelbeTia_Configuration configuration, params EdmCmdData[] data)
        {
            // Setting obj on the private configuration field lets a test supply a variable mapping
            // without saving it to the vault.
            var stored = (AddInConfiguration<SelbeTia_Configuration>)typeof(SelbeTia).GetField("configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.AddIn);
            // null gives a default configuration.
            stored.obj = configuration ?? new SelbeTia_Configuration();
            var cmd = new EdmCmd { meCmdType = type, mpoVault = host.Vault };
            IPowerWorksLibrary library = new cPowerWorksLibrary(null, false, "", "", "", "", "");
            var args = new object[] { cmd, data, filter, host.Vault, new icPWBom(null, false), library, new List<string>(), "" };
            // Invoke wraps any exception from the export in TargetInvocationException; the bool is
            // the export's result.
            return (bool)typeof(SelbeTia).GetMethod("PWBom_Export", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(host.AddIn, args);
        }

        /// <summary>A file as a state change or task run hands it: file, folder, transition, path.</summary>
        EdmCmdData FileData(EdmFile file, int transition = 0)
        {
            var folder = file.Folders[0];
            // Unlike the menu data in the first test, the folder goes in mlObjectID2 and the
            // transition in mlObjectID3.
            return new EdmCmdData { mlObjectID1 = file.ID, mlObjectID2 = folder.ID, mlObjectID3 = transition, mbsStrData1 = file.GetLocalPath(folder.ID) };
        }

        /// <summary>The workbooks written, relative to the vault's root.</summary>
        string[] Written()
        {
            // Cutting the root and its separator leaves paths such as 'Projects/part_Parts
            // list_Parts list.xlsx'; sorting removes file system order.
            return Directory.GetFiles(host.Vault.RootFolderPath, "*.xlsx", SearchOption.AllDirectories)
                .Select(f => f.Substring(host.Vault.RootFolderPath.Length + 1)).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void Export_OfTwoSelectedFilesWritesAWorkbookPerItemAndTableAndChecksItIn()
        {
            // The second item exports into a 'BOM' sub folder of the model's folder.
            WriteItems(new[] { "Parts list", "", "", "" }, new[] { "Purchase list", "BOM", "", "" });
            var configuration = new SelbeTia_Configuration();
            // The assertions below show this mapping copies the source file's Description onto the
            // workbook.
            configuration.variableMapping["Description"] = new FormVariableMapping.MappingVariable { Source = "Description", Target = "Description", SourceType = FormVariableMapping.MappingVariable.eSourceType.LiteralStr };
            // This mapping writes the fixed text 'BOM export' into Number.
            configuration.variableMapping["Number"] = new FormVariableMapping.MappingVariable { Source = "BOM export", Target = "Number", SourceType = FormVariableMapping.MappingVariable.eSourceType.Text };
            frame.SetValue("Number", "Default", "100-200");
            // Menu data carries the folder in mlObjectID3 and only the file name in mbsStrData1.
            var data = new[] { host.Part, frame }.Select(f => new EdmCmdData { mlObjectID1 = f.ID, mlObjectID3 = f.Folders[0].ID, mbsStrData1 = f.Name }).ToArray();

            Assert.True(Export(EdmCmdType.EdmCmd_Menu, null, configuration, data));

            // Two files times two items give four workbooks, each named model_item_table in the
            // model's folder or its ExportFolder.
            Assert.Equal(new[] { "Projects/BOM/frame_Purchase list_Parts list.xlsx", "Projects/BOM/part_Purchase list_Parts list.xlsx",
                "Projects/frame_Parts list_Parts list.xlsx", "Projects/part_Parts list_Parts list.xlsx" }, Written());
            IEdmFolder5 folder;
            var exported = (EdmFile)host.Vault.GetFileFromPath(Path.Combine(host.Vault.RootFolderPath, "Projects/BOM/part_Purchase list_Parts list.xlsx"), out folder);
            Assert.Equal("Model part.sldprt", exported.GetValue("Description", "@"));
            Assert.Equal("BOM export", exported.GetValue("Number", "@"));
            // The workbook references the part, is checked in and so unlocked, and is at version
            // 1.
            Assert.Equal(new[] { host.Part }, exported.CustomReferences);
            Assert.False(exported.IsLocked);
            Assert.Equal(1, exported.CurrentVersion);
            using (var workbook = new XLWorkbook(exported.GetLocalPath(folder.ID)))
            {
                var sheet = workbook.Worksheet("Parts list");
                Assert.Equal(new[] { "Number", "900-010" }, new[] { sheet.Cell(1, 1).GetString(), sheet.Cell(2, 1).GetString() });
            }
            // No message was posted to the vault.
            Assert.Empty(host.Vault.Messages);
        }

        [Fact]
        public void StateChange_ExportsOnlyThroughTheItemsThatListItsTransition()
        {
            WriteItems(new[] { "Parts list", "", "7", "" }, new[] { "Purchase list", "", "", "" }, new[] { "Drawing list", "", "8,9", "" });
            // Transition 7 matches only Parts list; the Purchase list item, listing no
            // transitions, exports nothing on a state change.
            Assert.True(Export(EdmCmdType.EdmCmd_PostState, null, null, FileData(host.Part, 7)));
            // Transition 6 matches no item, so the frame writes nothing.
            Assert.True(Export(EdmCmdType.EdmCmd_PostState, null, null, FileData(frame, 6)));
            Assert.Equal(new[] { "Projects/part_Parts list_Parts list.xlsx" }, Written());
        }

        [Fact]
        public void TaskRun_ExportsThroughTheItemsOfItsSelectionIgnoringCase()
        {
            WriteItems(new[] { "Parts list", "", "", "" }, new[] { "Purchase list", "", "", "" });
            // 'parts LIST' selects Parts list regardless of case; Purchase list is not selected.
            Assert.True(Export(EdmCmdType.EdmCmd_TaskRun, "parts LIST".Split(',').ToList(), null, FileData(host.Part)));
            Assert.Equal(new[] { "Projects/part_Parts list_Parts list.xlsx" }, Written());
        }

        [Fact]
        public void FilterPattern_LeavesOutTheTablesThatItDoesNotMatch()
        {
            // '^BOM' keeps only tables whose names start with BOM, so the derived 'Parts list'
            // table is left out.
            WriteItems(new[] { "Parts list", "", "", "^BOM" });
            host.Vault.AddBomLayout("BOM").AddColumn("Number", host.Vault.Variables[1].ID);
            // The frame as the part's reference gives the BOM layout a row, with 100-200 as its
            // Number.
            host.Part.References.Add(frame);
            frame.SetValue("Number", "Default", "100-200");
            Assert.True(Export(EdmCmdType.EdmCmd_TaskRun, null, null, FileData(host.Part)));
            // A layout table's name carries the configuration in brackets.
            Assert.Equal(new[] { "Projects/part_Parts list_BOM [SWConfig: Default].xlsx" }, Written());
            using (var workbook = new XLWorkbook(Path.Combine(host.Vault.RootFolderPath, Written()[0])))
            {
                Assert.Equal("100-200", workbook.Worksheet(1).Cell(2, 1).GetString());
            }
        }

        [Fact]
        public void Drawing_ExportsBesideTheModelThatItReferences()
        {
            WriteItems(new[] { "Parts list", "", "", "" });
            // The drawing lies in another folder; its workbook goes beside the referenced frame
            // and takes the frame's name.
            var drawing = host.Vault.AddFileAt("Drawings/frame.slddrw");
            drawing.Configurations.Add("Sheet1");
            drawing.References.Add(frame);
            drawing.AddDerivedBom("Parts list").Table.AddColumn("Number", host.Vault.Variables[1].ID);
            Assert.True(Export(EdmCmdType.EdmCmd_TaskRun, null, null, FileData(drawing)));
            Assert.Equal(new[] { "Projects/frame_Parts list_Parts list.xlsx" }, Written());
        }

        [Fact]
        public void AnExistingExportFileLockedAheadIsUnlockedWhenNothingIsWritten()
        {
            WriteItems(new[] { "Parts list", "", "", "^BOM" });
            var existing = host.Vault.AddFileAt("Projects/part_Parts list_Parts list.xlsx");
            // Nothing matches '^BOM' here, so nothing is written, yet the existing target file
            // must end unlocked.
            Export(EdmCmdType.EdmCmd_TaskRun, null, null, FileData(host.Part));
            Assert.False(existing.IsLocked);
        }

        [Fact]
        public void APwbomFileIsNotExported()
        {
            WriteItems(new[] { "Parts list", "", "", "" });
            var list = host.Vault.AddFileAt("Projects/list.pwbom");
            list.AddDerivedBom("Parts list").Table.AddColumn("Number", host.Vault.Variables[1].ID);
            // A .pwbom file writes no workbook even though it has a table.
            Export(EdmCmdType.EdmCmd_TaskRun, null, null, FileData(list));
            Assert.Empty(Written());
        }
    }
}
