// Stand-in of the SOLIDWORKS PDM host, not the real thing: the in-memory vault's folders and files,
// mapped onto the real folder under EdmVault5.RootFolderPath, with their versions, locks,
// configurations, variables per configuration, references, BOMs, history and revisions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace EdmLib
{
    /// <summary>Anything the vault hands out by ID.</summary>
    public abstract class EdmVaultObject
    {
        public int ID { get; internal set; }
    }

    public class EdmFolder : EdmVaultObject, IEdmFolder7
    {
        private readonly EdmVault5 m_vault;

        internal EdmFolder(EdmVault5 vault, EdmFolder parent, string name)
        {
            m_vault = vault;
            Parent = parent;
            Name = name;
            vault.Register(this);
            Directory.CreateDirectory(LocalPath);
        }

        public string Name { get; }
        public EdmFolder Parent { get; }
        public List<EdmFolder> SubFolders { get; } = new List<EdmFolder>();
        public List<EdmFile> Files { get; } = new List<EdmFile>();
        /// <summary>Data cards by file extension without the dot; "." is the folder card. Sub-folders inherit them.</summary>
        public Dictionary<string, EdmCard> Cards { get; } = new Dictionary<string, EdmCard>(StringComparer.OrdinalIgnoreCase);
        /// <summary>EdmRightFlags the logged-in user has in this folder; all by default.</summary>
        public int Rights { get; set; } = -1;

        public string LocalPath { get { return Parent == null ? m_vault.RootFolderPath : Path.Combine(Parent.LocalPath, Name); } }

        public EdmFile FindFile(string name)
        {
            return Files.FirstOrDefault(f => f.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public IEdmPos5 GetFirstFilePosition() { return new EdmPos(Files); }
        public IEdmFile5 GetNextFile(IEdmPos5 poPos) { return EdmPos.Next<IEdmFile5>(poPos); }
        public IEdmPos5 GetFirstSubFolderPosition() { return new EdmPos(SubFolders); }
        public IEdmFolder5 GetNextSubFolder(IEdmPos5 poPos) { return EdmPos.Next<IEdmFolder5>(poPos); }
        public IEdmFile5 GetFile(string bsFileName) { return FindFile(bsFileName); }

        /// <summary>
        /// Adds the local file (copied from bsSrcPath when given) to this folder; the new file is
        /// checked out to the logged-in user at version 0.
        /// </summary>
        public int AddFile(int hParentWnd, string bsSrcPath, string bsNewFileName = "", int lEdmAddFlags = 0)
        {
            string name = string.IsNullOrEmpty(bsNewFileName) ? Path.GetFileName(EdmVault5.Normalize(bsSrcPath)) : bsNewFileName;
            string target = Path.Combine(LocalPath, name);
            if (FindFile(name) != null) throw new COMException("'" + target + "' is already in the vault", unchecked((int)0x80004005));
            if (!string.IsNullOrEmpty(bsSrcPath) && !EdmVault5.Normalize(bsSrcPath).Equals(target, StringComparison.OrdinalIgnoreCase))
            {
                File.Copy(EdmVault5.Normalize(bsSrcPath), target, true);
            }
            if (!File.Exists(target)) throw new FileNotFoundException("No local file to add", target);
            EdmFile file = m_vault.NewFile(this, name);
            file.Lock(this);
            return file.ID;
        }

        public void DeleteFile(int hParentWnd, int lFileID, bool bDeleteLocalCopy = false)
        {
            EdmFile file = Files.FirstOrDefault(f => f.ID == lFileID);
            if (file == null) throw EdmVault5.NotFound("File " + lFileID);
            if (bDeleteLocalCopy) File.Delete(file.GetLocalPath(ID));
            Files.Remove(file);
            file.Folders.Remove(this);
            if (file.Folders.Count == 0) m_vault.Unregister(file);
        }

        /// <summary>Creates the missing folders of a path below this folder (relative, or absolute under it).</summary>
        public IEdmFolder5 CreateFolderPath(string bsFolderPath, int hParentWnd = 0)
        {
            string path = EdmVault5.Normalize(bsFolderPath);
            if (path.Equals(LocalPath, StringComparison.OrdinalIgnoreCase)
                || path.StartsWith(LocalPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(LocalPath.Length);
            }
            EdmFolder folder = this;
            foreach (string part in path.Split(Path.DirectorySeparatorChar).Where(p => p.Length > 0))
            {
                EdmFolder sub = folder.SubFolders.FirstOrDefault(f => f.Name.Equals(part, StringComparison.OrdinalIgnoreCase));
                if (sub == null)
                {
                    sub = new EdmFolder(m_vault, folder, part);
                    folder.SubFolders.Add(sub);
                }
                folder = sub;
            }
            return folder;
        }

        public object GetCard(string bsExtension)
        {
            EdmCard card;
            if (Cards.TryGetValue(bsExtension ?? "", out card)) return card;
            return Parent?.GetCard(bsExtension);
        }

        /// <summary>
        /// lFileID is ignored here and only this folder's Rights mask is tested, whereas PDM checks
        /// the user's rights for the given file in that folder.
        /// </summary>
        public bool HasRightsEx(int lEdmRightFlags, int lFileID)
        {
            return (Rights & lEdmRightFlags) == lEdmRightFlags;
        }
    }

    public class EdmFile : EdmVaultObject, IEdmFile8, IEdmEnumeratorVersion5, IEdmEnumeratorCustomReference6
    {
        private readonly EdmVault5 m_vault;
        private readonly Dictionary<string, Dictionary<string, object>> m_values =
            new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);

        internal EdmFile(EdmVault5 vault, string name)
        {
            m_vault = vault;
            Name = name;
        }

        public string Name { get; }
        /// <summary>The folders the file is in; the first is where it was added.</summary>
        public List<EdmFolder> Folders { get; } = new List<EdmFolder>();
        public int CurrentVersion { get; set; }
        public List<string> Configurations { get; } = new List<string>();
        /// <summary>Files this file references (its children in the reference tree).</summary>
        public List<EdmFile> References { get; } = new List<EdmFile>();
        public List<EdmFile> CustomReferences { get; } = new List<EdmFile>();
        public List<EdmRevision> Revisions { get; } = new List<EdmRevision>();
        public List<EdmHistoryItem> History { get; } = new List<EdmHistoryItem>();
        public List<EdmBomObject> DerivedBoms { get; } = new List<EdmBomObject>();
        public EdmState State { get; set; }
        public int RevisionNumberID { get; set; }

        public bool IsLocked { get { return LockedInFolder != null; } }
        public IEdmUser5 LockedByUser { get; private set; }
        public int LockedByUserID { get { return LockedByUser?.ID ?? 0; } }
        public IEdmFolder5 LockedInFolder { get; private set; }
        public int LockedInFolderID { get { return LockedInFolder?.ID ?? 0; } }
        public string LockedOnComputer { get; private set; }
        public IEdmVault5 Vault { get { return m_vault; } }

        #region set-up

        /// <summary>Value of a variable in a configuration; "@" (or "") holds the file's own values.</summary>
        public void SetValue(string variableName, string configuration, object value)
        {
            string cfg = string.IsNullOrEmpty(configuration) ? "@" : configuration;
            Dictionary<string, object> values;
            if (!m_values.TryGetValue(cfg, out values))
            {
                values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                m_values.Add(cfg, values);
            }
            values[variableName] = value;
        }

        /// <summary>The value in the configuration, else the file's own ("@") value; null when there is none.</summary>
        public object GetValue(string variableName, string configuration)
        {
            string cfg = string.IsNullOrEmpty(configuration) ? "@" : configuration;
            Dictionary<string, object> values;
            object value;
            if (m_values.TryGetValue(cfg, out values) && values.TryGetValue(variableName, out value)) return value;
            if (m_values.TryGetValue("@", out values) && values.TryGetValue(variableName, out value)) return value;
            return null;
        }

        /// <summary>Names of the variables that have a value in any configuration.</summary>
        public IEnumerable<string> VariableNames
        {
            get { return m_values.Values.SelectMany(v => v.Keys).Distinct(StringComparer.OrdinalIgnoreCase); }
        }

        public EdmBomObject AddDerivedBom(string name)
        {
            var bom = m_vault.Register(new EdmBomObject(name));
            DerivedBoms.Add(bom);
            return bom;
        }

        public EdmRevision AddRevision(string name, int versionNo)
        {
            var revision = new EdmRevision(name, versionNo);
            Revisions.Add(revision);
            return revision;
        }

        internal void Lock(EdmFolder folder)
        {
            LockedInFolder = folder;
            LockedByUser = m_vault.LoggedInUser;
            LockedOnComputer = Environment.MachineName;
            History.Add(new EdmHistoryItem());
        }

        private void ClearLock()
        {
            LockedInFolder = null;
            LockedByUser = null;
            LockedOnComputer = null;
            History.Add(new EdmHistoryItem());
        }

        #endregion

        public string GetLocalPath(int lFolderID)
        {
            EdmFolder folder = Folders.FirstOrDefault(f => f.ID == lFolderID) ?? Folders.FirstOrDefault();
            return Path.Combine(folder.LocalPath, Name);
        }

        /// <summary>
        /// In this stub it returns the vault's current version whatever path or folder is given;
        /// PDM returns the version of the local copy, which can be older than the latest.
        /// </summary>
        public int GetLocalVersionNo(ref object poPathOrFolderID) { return CurrentVersion; }

        /// <summary>
        /// poVersion is ignored in this stub, so the current configuration list comes back for any
        /// version, unlike PDM, which gives the configurations of the requested version.
        /// </summary>
        public IEdmStrLst5 GetConfigurations(ref object poVersion) { return new EdmStringList(Configurations); }

        public IEdmEnumeratorVariable8 GetEnumeratorVariable(string bsCfgName = "") { return new EdmVariableEnumerator(this); }

        /// <summary>
        /// lVersion is ignored in this stub; the tree always shows the file's current References,
        /// unlike PDM, which can build it for an older version.
        /// </summary>
        public IEdmReference5 GetReferenceTree(int lFolderID, int lVersion = 0)
        {
            EdmFolder folder = Folders.FirstOrDefault(f => f.ID == lFolderID) ?? Folders.FirstOrDefault();
            return new EdmReference(this, folder);
        }

        public void LockFile(int lFolderID, int hParentWnd, int lEdmLockFlags = 0)
        {
            if (IsLocked) throw new COMException("'" + Name + "' is already checked out", unchecked((int)0x80004005));
            Lock(m_vault.FindFolder(lFolderID) ?? Folders.First());
        }

        /// <summary>Checks the file in as a new version.</summary>
        public void UnlockFile(int hParentWnd, string bsComment, int lEdmUnlockFlags = 0, object poIEdmRefCallback = null)
        {
            if (!IsLocked) throw new COMException("'" + Name + "' is not checked out", unchecked((int)0x80004005));
            CurrentVersion++;
            ClearLock();
        }

        public void UndoLockFile(int hParentWnd, bool bRemoveLocalCopy = false)
        {
            if (!IsLocked) throw new COMException("'" + Name + "' is not checked out", unchecked((int)0x80004005));
            ClearLock();
        }

        public void GetDerivedBOMs(out EdmBomInfo[] ppoBoms)
        {
            ppoBoms = DerivedBoms.Select(b => new EdmBomInfo { mlBomID = b.ID, mbsBomName = b.Name }).ToArray();
        }

        /// <summary>
        /// The computed BOM of the layout: its columns, and a row for each file that this one
        /// references with that file's values in the configuration; empty for an unknown layout.
        /// </summary>
        public EdmBomView GetComputedBOM(object oBomLayoutName, int lVersionNo, string bsConfiguration, int lEdmBomFlags)
        {
            var table = new EdmBomTable();
            EdmBomTable layout;
            if (!m_vault.BomLayoutColumns.TryGetValue(Convert.ToString(oBomLayoutName), out layout)) return table;
            table.Columns.AddRange(layout.Columns);
            foreach (EdmFile child in References)
            {
                EdmBomRow row = table.AddRow(child.GetLocalPath(child.Folders[0].ID));
                foreach (var column in layout.Columns)
                {
                    var variable = (EdmVariable)m_vault.GetObject(EdmObjectType.EdmObject_Variable, column.mlVariableID);
                    row.Values[column.mlVariableID] = child.GetValue(variable.Name, bsConfiguration);
                }
            }
            return table;
        }

        public IEdmPos5 GetFirstFolderPosition() { return new EdmPos(Folders); }
        public IEdmFolder5 GetNextFolder(IEdmPos5 poPos) { return EdmPos.Next<IEdmFolder5>(poPos); }

        /// <summary>The local copy is the vault's own file, so there is nothing to fetch.</summary>
        public void GetFileCopy(int hParentWnd, ref object poVersionNo, ref object poPathOrFolderID, int lEdmGetFlags = 0, string bsSelectConfig = "")
        {
        }

        public IEdmPos5 GetFirstRevisionPosition() { return new EdmPos(Revisions); }
        public IEdmRevision5 GetNextRevision(IEdmPos5 poPos) { return EdmPos.Next<IEdmRevision5>(poPos); }
        public IEdmVersion5 GetVersion(int lVersionNo) { return new EdmVersion(this, lVersionNo); }

        public void AddReference2(int lFileID, int lFolderID, int lCount)
        {
            CustomReferences.Add((EdmFile)m_vault.GetObject(EdmObjectType.EdmObject_File, lFileID));
        }

        internal string RevisionAt(int version)
        {
            return Revisions.Where(r => r.VersionNo <= version).OrderBy(r => r.VersionNo).LastOrDefault()?.Name ?? "";
        }
    }

    public class EdmVersion : IEdmVersion5
    {
        private readonly EdmFile m_file;

        public EdmVersion(EdmFile file, int versionNo)
        {
            m_file = file;
            VersionNo = versionNo;
        }

        public int VersionNo { get; }

        public IEdmPos5 GetFirstRevisionPosition() { return new EdmPos(m_file.Revisions.Where(r => r.VersionNo == VersionNo)); }
    }

    public class EdmRevision : IEdmRevision5
    {
        public EdmRevision(string name, int versionNo)
        {
            Name = name;
            VersionNo = versionNo;
        }

        public string Name { get; }
        public int VersionNo { get; }
    }

    /// <summary>A node of a file's reference tree: its children are the files it references.</summary>
    public class EdmReference : IEdmReference10
    {
        private readonly EdmFile m_file;
        private readonly EdmFolder m_folder;

        public EdmReference(EdmFile file, EdmFolder folder)
        {
            m_file = file;
            m_folder = folder;
        }

        public IEdmFile5 File { get { return m_file; } }
        public IEdmFolder5 Folder { get { return m_folder; } }
        public string FoundPath { get { return m_file.GetLocalPath(m_folder.ID); } }

        private IEdmPos5 Children() { return new EdmPos(m_file.References.Select(f => new EdmReference(f, f.Folders.First()))); }

        /// <summary>
        /// bRecursive, the reference flags and the version are ignored in this stub and only direct
        /// references are listed, whereas in PDM a recursive call also walks the references of the
        /// references.
        /// </summary>
        public IEdmPos5 GetFirstChildPosition2(ref string pbsProjectName, bool bTop, bool bRecursive, int lEdmRefFlags, int lVersion) { return Children(); }

        public IEdmPos5 GetFirstChildPosition3(ref string pbsProjectName, bool bTop, bool bRecursive, int lEdmRefFlags, string bsSearchPath, int lVersion) { return Children(); }

        public IEdmReference5 GetNextChild(IEdmPos5 poPos) { return EdmPos.Next<IEdmReference5>(poPos); }

        public IEdmPos5 GetFirstParentPosition2(int lVersion, bool bRecursive, int lEdmRefFlags)
        {
            var vault = (EdmVault5)m_file.Vault;
            return new EdmPos(vault.Files.Where(f => f.References.Contains(m_file)).Select(f => new EdmReference(f, f.Folders.First())));
        }

        public IEdmReference5 GetNextParent(IEdmPos5 poPos) { return EdmPos.Next<IEdmReference5>(poPos); }
    }

    /// <summary>Reads and writes a file's variables; writes take effect at once.</summary>
    public class EdmVariableEnumerator : IEdmEnumeratorVariable9
    {
        private readonly EdmFile m_file;

        public EdmVariableEnumerator(EdmFile file)
        {
            m_file = file;
        }

        public bool GetVar(string bsVarName, string bsCfgName, out object poRetValue)
        {
            poRetValue = m_file.GetValue(bsVarName, bsCfgName);
            return poRetValue != null;
        }

        /// <summary>
        /// In this stub the value is stored even when the variable is not on the file's card,
        /// because bOnlyIfPartOfCard is ignored; PDM skips such a variable when that flag is true.
        /// </summary>
        public void SetVar(string bsVarName, string bsCfgName, ref object poValue, bool bOnlyIfPartOfCard = false)
        {
            m_file.SetValue(bsVarName, bsCfgName, poValue);
        }

        /// <summary>
        /// Flush and CloseFile do nothing in this stub because SetVar has already stored each
        /// value; in PDM, values set with SetVar are saved only by Flush or CloseFile(true).
        /// </summary>
        public void Flush() { }

        public void CloseFile(bool bFlush) { }

        public void GetVersionVars(object oVersion, int lFolderID, out object[] ppoVariables, out string[] ppoConfigurations, ref EdmGetVarData poData)
        {
            int version = Convert.ToInt32(oVersion);
            if (version == 0) version = m_file.CurrentVersion;
            ppoVariables = m_file.VariableNames.Select(n => (object)new EdmVariableValue(m_file, n)).ToArray();
            ppoConfigurations = m_file.Configurations.ToArray();
            poData.mlVersion = version;
            poData.mbsRevision = m_file.RevisionAt(version);
            poData.mbsState = m_file.State?.Name ?? "";
        }
    }

    public class EdmVariableValue : IEdmVariableValue6
    {
        private readonly EdmFile m_file;

        public EdmVariableValue(EdmFile file, string variableName)
        {
            m_file = file;
            VariableName = variableName;
        }

        public string VariableName { get; }

        /// <summary>Null for a configuration without the value, "@" too.</summary>
        public object GetValue(string bsCfgName)
        {
            return m_file.GetValue(VariableName, bsCfgName);
        }
    }

    public class EdmHistory : IEdmHistory
    {
        private readonly EdmVault5 m_vault;
        private readonly List<EdmFile> m_files = new List<EdmFile>();

        public EdmHistory(EdmVault5 vault)
        {
            m_vault = vault;
        }

        public void AddFile(int lFileID) { m_files.Add((EdmFile)m_vault.GetObject(EdmObjectType.EdmObject_File, lFileID)); }

        /// <summary>
        /// lEdmHistoryTypes is ignored in this stub and every entry of every added file is
        /// returned, unlike PDM, which returns only the requested history types.
        /// </summary>
        public void GetHistory(ref EdmHistoryItem[] ppoRetHistory, int lEdmHistoryTypes)
        {
            ppoRetHistory = m_files.SelectMany(f => f.History).ToArray();
        }
    }

    /// <summary>Collects custom references by path and adds them to the parent files on CreateReferences.</summary>
    public class EdmAddCustomRefs : IEdmAddCustomRefs
    {
        private readonly EdmVault5 m_vault;
        private readonly List<KeyValuePair<int, string>> m_pending = new List<KeyValuePair<int, string>>();

        public EdmAddCustomRefs(EdmVault5 vault)
        {
            m_vault = vault;
        }

        public void AddReferencesPath(int lParentFileID, ref string[] ppoPaths)
        {
            foreach (string path in ppoPaths) m_pending.Add(new KeyValuePair<int, string>(lParentFileID, path));
        }

        public void CreateTree(int lEdmCreateReferenceFlags) { }

        public void CreateReferences()
        {
            foreach (var item in m_pending)
            {
                IEdmFolder5 folder;
                var child = m_vault.GetFileFromPath(item.Value, out folder) as EdmFile;
                if (child == null) throw EdmVault5.NotFound("'" + item.Value + "'");
                ((EdmFile)m_vault.GetObject(EdmObjectType.EdmObject_File, item.Key)).CustomReferences.Add(child);
            }
            m_pending.Clear();
        }
    }
}
