/*
 * Tests the vault extension helpers against a TestVault fixture. They cover add-in settings kept
 * in a vault dictionary or a JSON file, and lookups of files, folders, users, workflows and
 * templates. They also cover task-scoped variables, conversions of selections and command data,
 * and registry readers for database and vault GUID. Each test builds its own TestVault in a using
 * block. Registry tests create HKCU keys under a random vault name and remove them in finally.
 * DialogAnswer gives preset answers to the dialogs raised inside its scope and records what they
 * showed. Several tests change fixture state partway through (folder rights, logged-in user,
 * Desktop.ini), so the order of their asserts matters.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using EdmLib;
using Microsoft.Win32;
using Newtonsoft.Json;
using CylaNor.SDK.Extensions;
using CylaNor.SDK.EPDM.Extensions;
using Xunit;

namespace CylaNor.SDK.EPDM.Tests
{
    public class TestSettings
    {
        public bool HideDialogs;
        public List<string> Items = new List<string>();
    }

    public class VaultTests
    {
        /// <summary>
        /// Registry prefix for per-vault database keys (DbServer, DbName, ShellRoot). The trailing
        /// backslash lets a vault name be appended directly, and tests create and delete subkeys
        /// under HKCU with it.
        /// </summary>
        const string mc_Databases = @"SOFTWARE\SolidWorks\Applications\PDMWorks Enterprise\Databases\";

        [Fact]
        public void E3_SettingsAreSavedLoadedAndDeletedInTheVaultDictionary()
        {
            using (var tv = new TestVault())
            {
                var config = new AddInConfiguration<TestSettings>();
                config.obj.HideDialogs = true;
                config.obj.Items.Add("Export");
                AddInConfiguration.Save(ref config, tv.Vault, "TestAddIn", "|part");
                Dictionary<string, string> stored = tv.Vault.Dictionaries["TestAddIn"].Values;
                string key = typeof(TestSettings).FullName + "|part";
                Assert.Equal(config.guid.ToString(), stored[key + ".Guid"]);
                Assert.Equal(JsonConvert.SerializeObject(config.obj), stored[key].Decompress());

                AddInConfiguration<TestSettings> loaded = null;
                // Passing a null reference lets Load create the instance it fills.
                AddInConfiguration.Load(ref loaded, tv.Vault, "TestAddIn", "part");
                Assert.True(loaded.obj.HideDialogs);
                Assert.Equal(new[] { "Export" }, loaded.obj.Items);
                // A copy with the stored guid is current: Load leaves it alone until Save writes a new guid.
                loaded.obj.Items.Clear();
                // The guid still matches, so the locally cleared list survives the reload.
                AddInConfiguration.Load(ref loaded, tv.Vault, "TestAddIn", "part");
                Assert.Empty(loaded.obj.Items);
                AddInConfiguration.Save(ref config, tv.Vault, "TestAddIn", "part");
                // After the Save the stored guid differs, so this Load replaces the cleared list
                // with the stored "Export".
                AddInConfiguration.Load(ref loaded, tv.Vault, "TestAddIn", "part");
                Assert.Equal(new[] { "Export" }, loaded.obj.Items);

                // Delete removes both the JSON entry and its ".Guid" entry, leaving the dictionary
                // empty.
                AddInConfiguration.Delete<TestSettings>(tv.Vault, "TestAddIn", "part");
                Assert.Empty(stored);
                var fresh = new AddInConfiguration<TestSettings>();
                // Loading a deleted key or a missing dictionary leaves fresh at its defaults
                // rather than throwing.
                AddInConfiguration.Load(ref fresh, tv.Vault, "TestAddIn", "part");
                AddInConfiguration.Load(ref fresh, tv.Vault, "Missing", "");
                Assert.False(fresh.obj.HideDialogs);
            }
        }

        [Fact]
        public void E3_SettingsAreExportedAndImportedAsAJsonFile()
        {
            using (var tv = new TestVault())
            {
                string path = Path.Combine(tv.Dir, "settings.json");
                var config = new AddInConfiguration<TestSettings>();
                config.obj.Items.Add("Export");
                // The "Save" answer returns this FileName from the save dialog, so Export writes
                // there.
                using (new DialogAnswer("Save") { FileName = path })
                {
                    AddInConfiguration.Export(config, "json", "Settings", "Export settings");
                }
                // Export writes indented JSON, unlike the compact JSON that Save compresses into
                // the dictionary.
                Assert.Equal(JsonConvert.SerializeObject(config.obj, Formatting.Indented), File.ReadAllText(path));
                AddInConfiguration<TestSettings> imported;
                using (new DialogAnswer("Open") { FileName = path })
                {
                    imported = AddInConfiguration.Import<TestSettings>("json", "Settings", "Import settings");
                }
                Assert.Equal(new[] { "Export" }, imported.obj.Items);
                // Cancelling the open dialog makes Import return null instead of a configuration.
                using (new DialogAnswer("Cancel"))
                {
                    Assert.Null(AddInConfiguration.Import<TestSettings>("json", "Settings", "Import settings"));
                }
            }
        }

        [Fact]
        public void E4_VaultHelpersFindAndListTheVaultsObjects()
        {
            using (var tv = new TestVault())
            {
                IEdmVault11 vault = tv.Vault;
                Assert.Same(tv.Part, vault.GetFileObject(tv.Part.ID));
                Assert.Same(tv.Part, vault.GetFileObject(@"Projects\part.sldprt"));
                Assert.Same(tv.Part, vault.GetFileObject(tv.PdmPath("Projects/part.sldprt")));
                Assert.Null(vault.GetFileObject(@"Projects\none.sldprt"));
                Assert.Same(tv.Projects, vault.GetFolderObject("Projects"));
                Assert.Same(tv.Projects, vault.GetFolderObject(tv.Projects.ID));

                // AddFile adds a local file, creating its folders in the vault; a file already there is returned.
                Directory.CreateDirectory(Path.Combine(tv.Vault.RootFolderPath, "Output", "PDF"));
                File.WriteAllText(Path.Combine(tv.Vault.RootFolderPath, "Output", "PDF", "part.pdf"), "pdf");
                IEdmFile8 added = vault.AddFile(tv.PdmPath("Output/PDF/part.pdf"));
                Assert.Equal("part.pdf", added.Name);
                // A newly added file comes back locked.
                Assert.True(added.IsLocked);
                Assert.Same(added, vault.GetFolderObject(@"Output\PDF").GetFile("part.pdf"));
                // Adding the same path again returns the existing file object instead of a second
                // one.
                Assert.Same(added, vault.AddFile(tv.PdmPath("Output/PDF/part.pdf")));
                Assert.NotNull(vault.CreateFolder(tv.PdmPath("Empty/New")));
                Assert.True(Directory.Exists(Path.Combine(tv.Vault.RootFolderPath, "Empty", "New")));

                // GetFolders starts at the root ("vault") and lists each folder followed by its
                // subfolders: Drawings sits under Projects and PDF under Output.
                Assert.Equal(new[] { "vault", "Projects", "Drawings", "Output", "PDF", "Empty", "New" }, vault.GetFolders().Select(f => f.Name));
                // With a folder ID the list starts at that folder itself, then its subfolders.
                Assert.Equal(new[] { "Projects", "Drawings" }, vault.GetFolders(tv.Projects.ID).Select(f => f.Name));
                Assert.Equal(new[] { "alice", "bob" }, vault.GetUsers().Select(u => u.Name));
                Assert.Equal("Engineering", vault.GetGroups().Single().Name);
                Assert.Same(tv.Alice, vault.GetLoggedInUser());
                Assert.Equal(new[] { "Description", "Number" }, vault.GetVariables().Select(v => v.Name));
                // The variables dictionary is looked up by lowercase name, so "number" finds the
                // variable named Number.
                Assert.Same(tv.Number, vault.GetVariablesDictionary()["number"]);
                Assert.Same(tv.Release, vault.GetWorkflows().Single());
                Assert.Equal(new[] { "WIP", "Released" }, vault.GetWorkflowStates().Select(s => s.Name));
                Assert.Equal(new[] { "WIP", "Released" }, vault.GetWorkflowStates(tv.Release.ID).Select(s => s.Name));
                // Keys pair workflow and state as "Workflow: State".
                Assert.Equal("Release: WIP", vault.GetKVPWorkflowStates().First().Key);
                Assert.Same(tv.Approve, vault.GetWorkflowTransitions().Single());
                Assert.Same(tv.Approve, vault.GetWorkflowTransitions(tv.Release).Single());
                EdmTemplate template = tv.Vault.AddTemplate("New project");
                Assert.Same(template, vault.GetTemplates()["NEW PROJECT"]);
                Assert.Same(template, vault.GetTemplate("New project"));
                Assert.Null(vault.GetTemplate("new project"));
                EdmBomObject bom = tv.Assembly.AddDerivedBom("Parts list");
                Assert.Equal("Parts list", vault.GetBomObject(bom.ID).Name);

                // The vault GUID is read from the root's Desktop.ini.
                Assert.Throws<Exception>(() => vault.GetDesktopIniContent());
                Guid guid = Guid.NewGuid();
                File.WriteAllText(Path.Combine(tv.Vault.RootFolderPath, "Desktop.ini"), "[.ShellClassInfo]\r\nVaultID=" + guid.ToString("B") + "\r\n");
                Assert.Contains("VaultID=", vault.GetDesktopIniContent());
                Assert.Equal(guid, vault.GetVaultGuid());
                Assert.Equal(tv.Vault.ViewId, vault.GetLocalViewId());
                Assert.True(vault.IsVaultPath(tv.PdmPath("Projects/part.sldprt")));
                Assert.False(vault.IsVaultPath(tv.Vault.RootFolderPath + "X\\part.sldprt"));
            }
        }

        [Fact]
        public void E4_VaultHelpersErrorPaths()
        {
            using (var tv = new TestVault())
            {
                IEdmVault11 vault = tv.Vault;
                // A null receiver raises ArgumentNullException rather than a
                // NullReferenceException.
                Assert.Throws<ArgumentNullException>(() => ((IEdmVault11)null).GetUsers());
                Assert.Throws<Exception>(() => vault.GetFileObject(99999));
                IEdmFile8 file;
                // TryToGetFileObject reports the unknown ID with false where GetFileObject throws.
                Assert.False(vault.TryToGetFileObject(99999, out file));
                // A file with no local copy can't be added; the error names it.
                Exception e = Assert.Throws<Exception>(() => vault.AddFile(tv.PdmPath("Projects/none.pdf")));
                Assert.Contains("none.pdf", e.Message);
                // The existence check ignores case: "description" matches the Description
                // variable.
                vault.CheckVariableExistence(new List<string> { "description" });
                e = Assert.Throws<Exception>(() => vault.CheckVariableExistence(new List<string> { "Description", "A", "B", "C" }));
                // Only missing names are listed, each quoted, with "and" before the last and the
                // vault name in single quotes. Description, which exists, is left out.
                Assert.Equal("The variables \"A\", \"B\" and \"C\" do not exist in the vault '" + vault.Name + "'.", e.Message);
                // Without Desktop.ini and registry entry there is no vault GUID.
                Assert.Throws<Exception>(() => vault.GetVaultGuid());
                // With no logged-in user, GetLoggedInUser throws instead of returning null.
                tv.Vault.LoggedInUser = null;
                Assert.Throws<Exception>(() => vault.GetLoggedInUser());
            }
        }

        [Fact]
        public void E5_SqlConnectionFromTheRegistryAsksForALoginUntilCancelled()
        {
            // A random vault name keeps these HKCU keys apart from real vaults and from other
            // runs.
            string vaultName = "EpdmTests" + Guid.NewGuid().ToString("N");
            string user = "", password = "";
            // Without a registry entry for the vault, GetSQLConnection throws before any login
            // prompt.
            Assert.Throws<InvalidOperationException>(() => EPDMSQLConnection.GetSQLConnection(vaultName, ref user, ref password));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(mc_Databases + vaultName))
            {
                // Nothing listens on port 1, so every attempt fails.
                key.SetValue("DbServer", "127.0.0.1,1");
                key.SetValue("DbName", "TestVault");
            }
            try
            {
                // The first prompt is answered OK and the retry is answered Cancel. The cancel
                // ends the loop with InvalidOperationException, and the first message names the
                // database "TestVault".
                using (var dialogs = new DialogAnswer("OK", "Cancel"))
                {
                    Assert.Throws<InvalidOperationException>(() => EPDMSQLConnection.GetSQLConnection(vaultName, ref user, ref password));
                    Assert.Equal(2, dialogs.Seen.Count);
                    Assert.Contains("TestVault", dialogs.Seen[0]);
                }
                // Answering the prompts leaves the ref user name unchanged.
                Assert.Equal("", user);
                // Connect Timeout=2 keeps the failing attempt against port 1 short.
                var connection = new SqlConnection("Data Source=127.0.0.1,1;Initial Catalog=TestVault;Connect Timeout=2");
                // ValidateSQLConnection reports the failure as false instead of throwing.
                Assert.False(EPDMSQLConnection.ValidateSQLConnection(connection));
                // The lists need an open connection; the file type lookup logs the failure and finds none.
                using (var tv = new TestVault())
                {
                    Assert.ThrowsAny<InvalidOperationException>(() => ((IEdmVault11)tv.Vault).GetFileExtensions(connection));
                    Assert.ThrowsAny<InvalidOperationException>(() => ((IEdmVault11)tv.Vault).GetCards(connection));
                    // The zero value of the enum is what a failed lookup returns.
                    Assert.Equal((IEdmFile8Type_e)0, IEdmFile8_Ext.GetSubparentsFileTypes("SLDPRT", connection));
                }
            }
            finally
            {
                // The key is removed even when an assert above fails.
                Registry.CurrentUser.DeleteSubKeyTree(mc_Databases + vaultName);
            }
        }

        [Fact]
        public void E6_FileHelpers()
        {
            using (var tv = new TestVault())
            {
                IEdmFile8 part = tv.Part, assembly = tv.Assembly, drawing = tv.Drawing;
                int folderId = tv.Projects.ID;
                string message;
                // Lock rights
                Assert.True(part.CanBeLockedByCurrentUser(folderId, out message));
                // With folder rights 0 the file can't be locked, and the message names the file.
                tv.Projects.Rights = 0;
                Assert.False(part.CanBeLockedByCurrentUser(folderId, out message));
                Assert.Contains("part.sldprt", message);
                tv.Projects.Rights = -1;
                Assert.False(part.HasCurrentUserWriteAccess(folderId, out message));
                part.LockFile(folderId, 0);
                Assert.True(part.IsLockedByCurrentUser() && part.IsLockedOnCurrentComputer() && part.IsLockedInFolder(folderId));
                Assert.True(part.CanBeLockedByCurrentUser(folderId, out message));
                Assert.True(part.HasCurrentUserWriteAccess(folderId, out message));
                // IsLockedInFolder is folder-specific, and the drawing's folder is not the one the
                // part was locked in.
                Assert.False(part.IsLockedInFolder(tv.Drawing.Folders[0].ID));
                // Switched to Bob, the lock held by alice blocks him, and the message names the
                // holder.
                tv.Vault.LoggedInUser = tv.Bob;
                Assert.False(part.CanBeLockedByCurrentUser(folderId, out message));
                Assert.Contains("alice", message);
                Assert.False(part.HasCurrentUserWriteAccess(folderId, out message));
                // Restoring Alice and unlocking leaves the part unlocked for the checks that
                // follow.
                tv.Vault.LoggedInUser = tv.Alice;
                part.UnlockFile(0, "");

                // Revisions and history
                tv.Part.AddRevision("A", 1);
                tv.Part.AddRevision("B", 2);
                tv.Part.RevisionNumberID = 7;
                // Revision B was added at version 2; an unknown revision name gives 0.
                Assert.Equal(2, part.GetLastRevisionVersionId("B"));
                Assert.Equal(0, part.GetLastRevisionVersionId("C"));
                Assert.True(part.HasCurrentVersionRevisionFlag());
                // The assembly has no revisions, so its flag is false.
                Assert.False(assembly.HasCurrentVersionRevisionFlag());
                Assert.Equal(7, part.GetActiveRevisionNumber());
                Assert.Equal(tv.Part.History.Count, part.GetHistory().Count);

                // References: children (recursively, filtered by type) and parents
                Assert.Equal(new[] { tv.Part.ID }, assembly.GetChilds(folderId, IEdmFile8Type_e.Any).Select(c => c.File.ID));
                Assert.Equal(new[] { tv.Assembly.ID, tv.Part.ID }, drawing.GetChilds(0, IEdmFile8Type_e.Any, true).Select(c => c.File.ID));
                Assert.Equal(new[] { tv.Part.ID }, drawing.GetChilds(0, IEdmFile8Type_e.SWxPart, true).Select(c => c.File.ID));
                List<EdmSelItem> children;
                // SWxModel matches both parts and assemblies, so the count is 2 and children is
                // filled in the same order.
                Assert.Equal(2, drawing.GetChildsCount_EdmSelItem(0, IEdmFile8Type_e.SWxModel, out children, true));
                Assert.Equal(folderId, children[1].mlProjID);
                Assert.Equal(new[] { tv.Assembly.ID }, part.GetParents(folderId, IEdmFile8Type_e.SWxFile).Select(p => p.File.ID));
                // The drawing, though it reaches the part in the recursive child list, is not
                // among the part's parents.
                Assert.Empty(part.GetParents(folderId, IEdmFile8Type_e.SWxDrawing));

                // Configurations and variable values
                tv.Part.Configurations.AddRange(new[] { "Default", "Long" });
                tv.Part.SetValue("Description", "Default", "Bracket");
                tv.Part.SetValue("Number", "@", 42);
                Assert.Equal(new[] { "Default", "Long" }, part.GetConfigurationNames());
                Assert.Equal("Bracket", part.GetVariableValue("Description", "Default"));
                Assert.Equal("42", part.GetVariableValue("Number", "Long"));
                // A missing variable returns the supplied default instead of throwing.
                Assert.Equal("none", part.GetVariableValue("Weight", "Default", "none"));
                Dictionary<string, Dictionary<string, object>> values = part.GetVariableValues();
                // GetVariableValues keys both configuration and variable names in lowercase.
                Assert.Equal("Bracket", values["default"]["description"]);
                // Asking for a version past the current one still returns the value.
                Assert.Equal("Bracket", part.GetVariableValue("Description", "Default", part.CurrentVersion + 1, folderId));

                // File type and name
                Assert.Equal(IEdmFile8Type_e.SWxPart, part.GetFileType());
                // A part counts as SWxModel while a drawing does not.
                Assert.True(part.IsFileType(IEdmFile8Type_e.SWxModel));
                Assert.False(drawing.IsFileType(IEdmFile8Type_e.SWxModel));
                Assert.Equal(IEdmFile8Type_e.MSWordDocument, IEdmFile8_Ext.GetFileTypeFromExtension("docx"));
                // An extension with no known type maps to Other.
                Assert.Equal(IEdmFile8Type_e.Other, IEdmFile8_Ext.GetFileTypeFromExtension("txt"));
                Assert.Equal("part", part.GetNameWOExtension());
                // A name without a dot comes back whole.
                Assert.Equal("README", ((IEdmFile8)tv.Vault.AddFileAt("Projects/README")).GetNameWOExtension());
                // The extension comes back without its dot.
                Assert.Equal("sldprt", part.GetExtension());
                Assert.Equal(folderId, part.GetFirstFolderId());
                Assert.Throws<ArgumentNullException>(() => ((IEdmFile8)null).GetExtension());
            }
        }

        [Fact]
        public void E7_FolderUserStateAndTransitionHelpers()
        {
            using (var tv = new TestVault())
            {
                IEdmFolder6 projects = tv.Projects;
                // Without recursion only files directly in Projects are listed, in the folder's
                // order.
                Assert.Equal(new[] { "part.sldprt", "asm.sldasm" }, projects.GetFiles(false).Select(i => i.File.Name));
                List<ExtSelItem_Obj> all = projects.GetFiles(true);
                // With recursion, files from subfolders follow: the third item lives in Drawings.
                Assert.Equal("Drawings", all[2].Folder.Name);
                // The EdmSelItem variant yields the same file IDs in the same order.
                Assert.Equal(all.Select(i => i.File.ID), projects.GetFiles_EdmSelItem(true).Select(i => i.mlDocID));
                Assert.Equal(new[] { "Drawings" }, projects.GetSubFolders(true).Select(f => f.Name));
                EdmCard partCard = tv.Vault.AddCard("Part", EdmCardType.FileCard), folderCard = tv.Vault.AddCard("Folder", EdmCardType.FolderCard);
                // Root card keys are upper-case extensions without a dot, and "." holds the folder
                // card.
                tv.Vault.Root.Cards["SLDPRT"] = partCard;
                tv.Vault.Root.Cards["."] = folderCard;
                // The extension is matched after trimming spaces and the dot and ignoring case.
                // The lookup from Projects reaches the cards stored on the root.
                Assert.Same(partCard, projects.GetCardObject(" .sldprt"));
                // With no extension the folder card is returned.
                Assert.Same(folderCard, projects.GetCardObject());
                Assert.Null(projects.GetCardObject("pdf"));
                Assert.Throws<ArgumentNullException>(() => ((IEdmFolder6)null).GetSubFolders());

                Assert.Equal(new[] { "Engineering" }, ((IEdmUser9)tv.Alice).GetUserGroupNames());
                // A user in no group yields an empty list.
                Assert.Empty(((IEdmUser9)tv.Bob).GetUserGroups());
                Assert.Equal("Release: Released", ((IEdmState6)tv.Released).GetWorkflowStateName());
                // Transition names render as "Workflow.Transition (From -> To)".
                Assert.Equal("Release.Approve (WIP -> Released)", ((IEdmTransition9)tv.Approve).GetDisplayName());
            }
        }

        [Fact]
        public void E8_TaskVariablesAreScopedPerTask()
        {
            using (var tv = new TestVault())
            {
                // Values are stored under "name@task", with the task's GUID as a fallback suffix.
                EdmTaskProperties task = tv.Vault.AddTask("Export", "{00000000-0000-0000-0000-000000000001}");
                IEdmTaskProperties setup = task;
                IEdmTaskInstance run = new EdmTaskInstance(task);
                setup.SetUniqueStringValue("Path", "");
                setup.SetUniqueValue("Enabled", true);
                setup.SetUniqueSerializedValue("Items", new List<string> { "A", "B" });
                Assert.Equal(" ", task.Values["Path@Export"]);
                Assert.Equal("", run.GetUniqueStringValue("Path", "default"));
                Assert.True(run.GetUniqueBooleanValue("Enabled", false));
                Assert.Equal(new[] { "A", "B" }, run.GetUniqueSerializedValue<List<string>>("Items"));
                // The task instance and the setup properties wrap the same task, so a value
                // written by one is read by the other.
                run.SetUniqueStringValue("Result", "done");
                Assert.Equal("done", setup.GetUniqueStringValue("Result"));

                // Lookups fall back to the task GUID, then to the plain name; misses give the default.
                task.Values["Old@{00000000-0000-0000-0000-000000000001}"] = "by guid";
                task.Values["Plain"] = "plain";
                Assert.Equal("by guid", setup.GetUniqueStringValue("Old"));
                Assert.Equal("plain", run.GetUniqueValue("Plain"));
                Assert.Equal("default", run.GetUniqueStringValue("Missing", "default"));
                // A missing key returns the supplied default, here 7.
                Assert.Equal(7, setup.GetUniqueValue("Missing", 7));
                IEdmTaskProperties other = tv.Vault.AddTask("Other");
                // Values are per task: "Other" doesn't see Export's Path and falls back to an
                // empty default.
                Assert.Equal("", other.GetUniqueStringValue("Path"));
                // A value that doesn't parse gives false or a new object.
                task.Values["Broken@Export"] = "yes";
                // "yes" isn't a parsable boolean, so the result is false despite the default of
                // true.
                Assert.False(run.GetUniqueBooleanValue("Broken", true));
                Assert.Empty(setup.GetUniqueSerializedValue<List<string>>("Broken"));
                // The default applies only when the key is missing, not when its value fails to
                // parse.
                Assert.True(setup.GetUniqueBooleanValue("Missing", true));
            }
        }

        [Fact]
        public void E9_SelectionsAndCommandData()
        {
            using (var tv = new TestVault())
            {
                int folderId = tv.Projects.ID;
                var selection = new List<EdmSelItem> { new EdmSelItem { mlDocID = tv.Part.ID, mlProjID = folderId }, new EdmSelItem { mlDocID = tv.Assembly.ID, mlProjID = folderId } };
                // Conversion keeps order and copies document and project IDs into File and Folder.
                List<ExtSelItem_Int> ids = selection.ToExtSelItem_IntList();
                Assert.Equal(tv.Assembly.ID, ids[1].File);
                Assert.Equal(folderId, ids[1].Folder);
                // The object list resolves each ID to the vault's file and folder objects.
                List<ExtSelItem_Obj> objects = selection.ToExtSelItem_ObjList(tv.Vault);
                Assert.Same(tv.Part, objects[0].File);
                Assert.Same(tv.Projects, objects[0].Folder);
                // Equality compares the resolved objects, so converting the int form gives an
                // equal item.
                Assert.True(objects[0].Equals(ids[0].ToExtSelItem_Obj(tv.Vault)));
                Assert.False(objects[0].Equals(objects[1]));
                // Implicit conversions turn an object item back into an EdmSelItem or an int item.
                EdmSelItem back = objects[1];
                Assert.Equal(tv.Assembly.ID, back.mlDocID);
                ExtSelItem_Int fromObj = objects[1];
                Assert.Equal(folderId, fromObj.Folder);

                // The ids sit in other fields for each command type.
                EdmCmdData[] data = { new EdmCmdData { mlObjectID1 = 11, mlObjectID2 = 22, mlObjectID3 = 33 } };
                // For PostState, mlObjectID1 is the file and mlObjectID2 the folder.
                EdmSelItem item = EdmCmdData_Helper.GetEdmSelItemsFromCmdData(EdmCmdType.EdmCmd_PostState, data).Single();
                Assert.Equal(11, item.mlDocID);
                Assert.Equal(22, item.mlProjID);
                // PreState carries the transition in mlObjectID3, while a Menu command has none
                // and gives 0.
                Assert.Equal(33, EdmCmdData_Helper.GetTransitionIDFromCmdData(EdmCmdType.EdmCmd_PreState, data[0]));
                Assert.Equal(0, EdmCmdData_Helper.GetTransitionIDFromCmdData(EdmCmdType.EdmCmd_Menu, data[0]));
                // For Menu, mlObjectID3 is the parent folder; for CardInput the file is
                // mlObjectID2.
                Assert.Equal(33, EdmCmdData_Helper.GetParentFolderIDFromCmdData(EdmCmdType.EdmCmd_Menu, data[0]));
                Assert.Equal(22, EdmCmdData_Helper.GetFileIDFromCmdData(EdmCmdType.EdmCmd_CardInput, data[0]));
                // PreDelete data yields no parent folder, so 0.
                Assert.Equal(0, EdmCmdData_Helper.GetParentFolderIDFromCmdData(EdmCmdType.EdmCmd_PreDelete, data[0]));

                data = new[] { new EdmCmdData(), new EdmCmdData { mlLongData1 = 5 } };
                // Every element gets mlLongData1 set to 2, overwriting the existing 5.
                IEdmCard_Helper.RefreshDataCard(ref data);
                Assert.All(data, d => Assert.Equal(2, d.mlLongData1));
            }
        }

        [Fact]
        public void E16_PdmRegistryReadsTheDatabaseLocalViewsAndVaultGuid()
        {
            string vaultName = "EpdmTests" + Guid.NewGuid().ToString("N");
            string server = @"SOFTWARE\Solidworks\Applications\PDMWorks Enterprise\ConisioAdmin\Servers\PDMSERVER";
            Guid guid = Guid.NewGuid();
            // Before any key exists the readers return empty strings rather than throwing.
            Assert.Equal("", PdmRegistry.GetDatabaseServer(vaultName));
            Assert.Equal("", PdmRegistry.GetVaultGuid(vaultName));
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(mc_Databases + vaultName))
            {
                key.SetValue("DbServer", "SQLSERVER");
                key.SetValue("DbName", "TestVaultDb");
                key.SetValue("ShellRoot", @"C:\Vaults\" + vaultName);
            }
            // The vault GUID lives under the server's FileVaults key, separate from the database
            // key.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(server + @"\FileVaults\" + vaultName))
            {
                key.SetValue("VaultID", guid.ToString("B"));
            }
            try
            {
                Assert.Equal("SQLSERVER", PdmRegistry.GetDatabaseServer(vaultName));
                // The vault name lookup ignores case: the upper-cased name still finds the key.
                Assert.Equal("TestVaultDb", PdmRegistry.GetDatabaseName(vaultName.ToUpperInvariant()));
                // Local views map each vault name to its ShellRoot folder.
                Assert.Equal(@"C:\Vaults\" + vaultName, PdmRegistry.GetLocalVaultViews()[vaultName]);
                Assert.Equal(guid.ToString("B"), PdmRegistry.GetVaultGuid(vaultName));
                // A vault whose Desktop.ini has no VaultID takes its GUID from the registry.
                using (var tv = new TestVault())
                {
                    // Renaming the fixture vault points its GUID lookup at the registry entry made
                    // above.
                    tv.Vault.Name = vaultName;
                    File.WriteAllText(Path.Combine(tv.Vault.RootFolderPath, "Desktop.ini"), "[.ShellClassInfo]\r\n");
                    Assert.Equal(guid, ((IEdmVault11)tv.Vault).GetVaultGuid());
                    // So does a vault without Desktop.ini.
                    File.Delete(Path.Combine(tv.Vault.RootFolderPath, "Desktop.ini"));
                    Assert.Equal(guid, ((IEdmVault11)tv.Vault).GetVaultGuid());
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(mc_Databases + vaultName);
                // The whole PDMSERVER tree is removed, including the FileVaults entry.
                Registry.CurrentUser.DeleteSubKeyTree(server);
            }
        }
    }
}
