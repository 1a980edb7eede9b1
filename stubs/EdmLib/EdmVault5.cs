// Stand-in of the SOLIDWORKS PDM host, not the real thing: the in-memory vault. One EdmVault5 is the
// vault itself and also its user, variable, workflow, template, revision and BOM manager (the
// project casts the vault to those and CreateUtility hands the vault back for them). Folders and
// files are mapped onto a real folder on disk, RootFolderPath.
//
// Set up in code:
//   var vault = new EdmVault5("Vault", "/tmp/vault");
//   var alice = vault.AddUser("alice"); vault.LoggedInUser = alice; vault.AddGroup("Engineering", alice);
//   var file = vault.AddFileAt("Projects/part.sldprt");   // folders and an empty local file are created
//   file.Configurations.Add("Default"); file.SetValue("Description", "@", "Bracket");
//   var wf = vault.AddWorkflow("Release"); ...; vault.GetDictionary("Name", true).StringSetAt(k, v);
//   vault.AddBomLayout("BOM").AddColumn("Number", variable.ID);  // computed BOMs list the references
//   var task = vault.AddTask("Export"); var run = new EdmTaskInstance(task);
// MsgBox prints "caption: text" to standard output and adds that line to Messages.
// EdmVaultState.Load/Save read the vault from a JSON file and write back dictionaries and task values.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace EdmLib
{
    public class EdmVault5 : IEdmVault12, IEdmUserMgr9, IEdmVariableMgr7, IEdmWorkflowMgr6, IEdmTemplateMgr5, IEdmRevisionMgr2, IEdmBomMgr
    {
        private readonly Dictionary<int, object> m_objects = new Dictionary<int, object>();
        private int m_lastId;

        public EdmVault5(string name, string rootFolderPath)
        {
            Name = name;
            RootFolderPath = Normalize(Path.GetFullPath(rootFolderPath));
            Directory.CreateDirectory(RootFolderPath);
            Root = new EdmFolder(this, null, Path.GetFileName(RootFolderPath));
        }

        public string Name { get; set; }
        public string RootFolderPath { get; }
        public EdmFolder Root { get; }
        public Guid ViewId { get; set; } = Guid.NewGuid();
        public EdmUser LoggedInUser { get; set; }
        public List<EdmUser> Users { get; } = new List<EdmUser>();
        public List<EdmUserGroup> Groups { get; } = new List<EdmUserGroup>();
        public List<EdmVariable> Variables { get; } = new List<EdmVariable>();
        public List<EdmWorkflow> Workflows { get; } = new List<EdmWorkflow>();
        public List<EdmTemplate> Templates { get; } = new List<EdmTemplate>();
        public List<EdmCard> Cards { get; } = new List<EdmCard>();
        /// <summary>The BOM layouts by name, each with its columns.</summary>
        public Dictionary<string, EdmBomTable> BomLayoutColumns { get; } = new Dictionary<string, EdmBomTable>(StringComparer.OrdinalIgnoreCase);
        public List<EdmRevNo> RevisionNumbers { get; } = new List<EdmRevNo>();
        public List<EdmRevComponent2> RevisionComponents { get; } = new List<EdmRevComponent2>();
        public Dictionary<string, EdmDictionary> Dictionaries { get; } = new Dictionary<string, EdmDictionary>();
        public List<EdmTaskProperties> Tasks { get; } = new List<EdmTaskProperties>();
        /// <summary>Every MsgBox as the line it printed: "caption: text".</summary>
        public List<string> Messages { get; } = new List<string>();

        public IEnumerable<EdmFile> Files { get { return m_objects.Values.OfType<EdmFile>(); } }

        #region set-up

        public EdmUser AddUser(string name)
        {
            var user = Register(new EdmUser(this, name));
            Users.Add(user);
            return user;
        }

        public EdmUserGroup AddGroup(string name, params EdmUser[] members)
        {
            var group = Register(new EdmUserGroup(name));
            group.Members.AddRange(members);
            Groups.Add(group);
            return group;
        }

        public EdmVariable AddVariable(string name, EdmVariableType type = EdmVariableType.EdmVarType_Text, int flags = 0)
        {
            var variable = Register(new EdmVariable(name, type, flags));
            Variables.Add(variable);
            return variable;
        }

        public EdmWorkflow AddWorkflow(string name)
        {
            var workflow = Register(new EdmWorkflow(this, name));
            Workflows.Add(workflow);
            return workflow;
        }

        public EdmTemplate AddTemplate(string menuString)
        {
            var template = Register(new EdmTemplate(menuString));
            Templates.Add(template);
            return template;
        }

        public EdmCard AddCard(string name, EdmCardType cardType)
        {
            var card = Register(new EdmCard(name, cardType));
            Cards.Add(card);
            return card;
        }

        public EdmTaskProperties AddTask(string name, string guid = null)
        {
            var task = new EdmTaskProperties(name, guid ?? Guid.NewGuid().ToString("B").ToUpperInvariant());
            Tasks.Add(task);
            return task;
        }

        /// <summary>A BOM layout; add its columns to the table that it returns.</summary>
        public EdmBomTable AddBomLayout(string name)
        {
            return BomLayoutColumns[name] = new EdmBomTable();
        }

        /// <summary>Folder by a path relative to the root (or below it), created in the vault and on disk.</summary>
        public EdmFolder AddFolderAt(string path)
        {
            return (EdmFolder)Root.CreateFolderPath(path);
        }

        /// <summary>
        /// File by a path relative to the root (or below it), checked in at version 1. Its folders
        /// and, when missing, an empty local copy are created.
        /// </summary>
        public EdmFile AddFileAt(string path)
        {
            string fullPath = RelativeParts(path) != null ? Normalize(path) : Normalize(RootFolderPath + Path.DirectorySeparatorChar + path);
            EdmFolder folder = AddFolderAt(Path.GetDirectoryName(fullPath));
            EdmFile file = folder.FindFile(Path.GetFileName(fullPath));
            if (file != null) return file;
            if (!File.Exists(fullPath)) File.WriteAllBytes(fullPath, new byte[0]);
            file = NewFile(folder, Path.GetFileName(fullPath));
            file.CurrentVersion = 1;
            return file;
        }

        #endregion

        #region registry and paths

        internal T Register<T>(T item) where T : EdmVaultObject
        {
            item.ID = ++m_lastId;
            m_objects[item.ID] = item;
            return item;
        }

        internal void Unregister(EdmVaultObject item)
        {
            m_objects.Remove(item.ID);
        }

        internal EdmFile NewFile(EdmFolder folder, string name)
        {
            var file = Register(new EdmFile(this, name));
            file.Folders.Add(folder);
            folder.Files.Add(file);
            file.History.Add(new EdmHistoryItem());
            return file;
        }

        internal EdmFolder FindFolder(int id)
        {
            object item;
            return m_objects.TryGetValue(id, out item) ? item as EdmFolder : null;
        }

        /// <summary>Both separators count; doubled and trailing separators are dropped.</summary>
        internal static string Normalize(string path)
        {
            if (string.IsNullOrEmpty(path)) return "";
            char sep = Path.DirectorySeparatorChar;
            string p = path.Replace('\\', sep).Replace('/', sep);
            string doubled = new string(sep, 2);
            while (p.Contains(doubled)) p = p.Replace(doubled, sep.ToString());
            return p.Length > 1 ? p.TrimEnd(sep) : p;
        }

        /// <summary>The folder names below the root, or null when the path is not under the root.</summary>
        internal string[] RelativeParts(string path)
        {
            string p = Normalize(path);
            if (p.Equals(RootFolderPath, StringComparison.OrdinalIgnoreCase)) return new string[0];
            if (!p.StartsWith(RootFolderPath + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)) return null;
            return p.Substring(RootFolderPath.Length + 1).Split(Path.DirectorySeparatorChar);
        }

        internal static COMException NotFound(string what)
        {
            return new COMException(what + " not found in the vault", unchecked((int)0x80004005));
        }

        #endregion

        #region IEdmVault5 ... IEdmVault12

        public IEdmFolder5 RootFolder { get { return Root; } }

        public bool IsLoggedIn { get { return LoggedInUser != null; } }

        /// <summary>
        /// Only files, folders, BOMs, cards, variables and workflows can be fetched here; any other
        /// type, such as a user or a state, throws even when an object with that ID exists, while
        /// PDM can return those kinds of objects too.
        /// </summary>
        public object GetObject(EdmObjectType eType, int lObjectID)
        {
            object item;
            m_objects.TryGetValue(lObjectID, out item);
            bool fits = (eType == EdmObjectType.EdmObject_File && item is EdmFile)
                || (eType == EdmObjectType.EdmObject_Folder && item is EdmFolder)
                || (eType == EdmObjectType.EdmObject_BOM && item is EdmBomObject)
                || (eType == EdmObjectType.EdmObject_Card && item is EdmCard)
                || (eType == EdmObjectType.EdmObject_Variable && item is EdmVariable)
                || (eType == EdmObjectType.EdmObject_Workflow && item is EdmWorkflow);
            if (!fits) throw NotFound(eType + " " + lObjectID);
            return item;
        }

        public IEdmFile5 GetFileFromPath(string bsFilePath, out IEdmFolder5 ppoRetParentFolder)
        {
            ppoRetParentFolder = null;
            string path = Normalize(bsFilePath);
            var folder = GetFolderFromPath(Path.GetDirectoryName(path)) as EdmFolder;
            EdmFile file = folder?.FindFile(Path.GetFileName(path));
            if (file != null) ppoRetParentFolder = folder;
            return file;
        }

        public IEdmFolder5 GetFolderFromPath(string bsFolderPath)
        {
            string[] parts = RelativeParts(bsFolderPath);
            if (parts == null) return null;
            EdmFolder folder = Root;
            foreach (string part in parts)
            {
                folder = folder.SubFolders.FirstOrDefault(f => f.Name.Equals(part, StringComparison.OrdinalIgnoreCase));
                if (folder == null) return null;
            }
            return folder;
        }

        public IEdmDictionary5 GetDictionary(string bsName, bool bCreate)
        {
            EdmDictionary dictionary;
            if (!Dictionaries.TryGetValue(bsName, out dictionary) && bCreate)
            {
                dictionary = new EdmDictionary();
                Dictionaries.Add(bsName, dictionary);
            }
            return dictionary;
        }

        /// <summary>
        /// No dialog appears and hParentWnd and eType are ignored, unlike PDM, which shows a
        /// message box with the buttons that eType selects.
        /// </summary>
        public void MsgBox(int hParentWnd, string bsMsg, EdmMBoxType eType, string bsCaption)
        {
            string line = bsCaption + ": " + bsMsg;
            Console.WriteLine(line);
            Messages.Add(line);
        }

        public object CreateUtility(EdmUtility eType)
        {
            switch (eType)
            {
                case EdmUtility.EdmUtil_History: return new EdmHistory(this);
                case EdmUtility.EdmUtil_AddCustomRefs: return new EdmAddCustomRefs(this);
                case EdmUtility.EdmUtil_UserMgr:
                case EdmUtility.EdmUtil_WfMgr:
                case EdmUtility.EdmUtil_VariableMgr:
                case EdmUtility.EdmUtil_TemplateMgr:
                case EdmUtility.EdmUtil_RevisionMgr:
                case EdmUtility.EdmUtil_BomMgr:
                    return this;
                default: throw new ArgumentException("Unknown utility " + eType);
            }
        }

        /// <summary>
        /// bOnlyLocalViews is ignored and the array always holds just this vault's one view, while
        /// PDM lists the vault views found on the machine.
        /// </summary>
        public void GetVaultViews(out EdmViewInfo[] ppoViews, bool bOnlyLocalViews)
        {
            ppoViews = new[] { new EdmViewInfo { mbsVaultName = Name, mbsViewID = ViewId.ToString("B") } };
        }

        #endregion

        #region managers

        public IEdmPos5 GetFirstUserPosition() { return new EdmPos(Users); }
        public IEdmUser5 GetNextUser(IEdmPos5 poPos) { return EdmPos.Next<IEdmUser5>(poPos); }
        public IEdmPos5 GetFirstUserGroupPosition() { return new EdmPos(Groups); }
        public IEdmUserGroup5 GetNextUserGroup(IEdmPos5 poPos) { return EdmPos.Next<IEdmUserGroup5>(poPos); }
        public IEdmUser5 GetLoggedInUser() { return LoggedInUser; }

        public IEdmPos5 GetFirstVariablePosition() { return new EdmPos(Variables); }
        public IEdmVariable5 GetNextVariable(IEdmPos5 poPos) { return EdmPos.Next<IEdmVariable5>(poPos); }

        public IEdmPos5 GetFirstWorkflowPosition() { return new EdmPos(Workflows); }
        public IEdmWorkflow6 GetNextWorkflow(IEdmPos5 poPos) { return EdmPos.Next<IEdmWorkflow6>(poPos); }

        public IEdmPos5 GetFirstTemplatePosition() { return new EdmPos(Templates); }
        public IEdmTemplate53 GetNextTemplate(IEdmPos5 poPos) { return EdmPos.Next<IEdmTemplate53>(poPos); }

        public void GetBomLayouts(out EdmBomLayout[] ppoLayouts) { ppoLayouts = BomLayoutColumns.Keys.Select(n => new EdmBomLayout { mbsLayoutName = n }).ToArray(); }

        public void GetRevisionNumbers(object poIDs, out EdmRevNo[] ppoRevNos) { ppoRevNos = RevisionNumbers.ToArray(); }

        public int GetRevisionNumberIDFromFile(int lFileID, out bool pbDefaultExpired)
        {
            pbDefaultExpired = false;
            return ((EdmFile)GetObject(EdmObjectType.EdmObject_File, lFileID)).RevisionNumberID;
        }

        public void GetRevisionNumberComponents2(int lComponentID, out EdmRevComponent2[] ppoComponents)
        {
            ppoComponents = RevisionComponents.Where(c => c.mlComponentID == lComponentID).ToArray();
        }

        #endregion
    }
}
