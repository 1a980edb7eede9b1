// Stand-in of the SOLIDWORKS PDM host, not the real thing: the in-memory vault's state in a small
// JSON file.
//   EdmVault5 vault = EdmVaultState.Load(path);   // builds the vault the file describes
//   EdmVaultState.Save(vault, path);               // writes back the dictionaries and task values
// Shape (every part optional; paths are relative to the vault root, "root" to the JSON file):
// {
//   "name": "Vault", "root": "vault", "loggedInUser": "alice",
//   "users": ["alice", "bob"], "groups": { "Engineering": ["alice"] },
//   "variables": [{ "name": "Description", "type": "Text", "flags": 0 }],
//   "workflows": [{ "name": "Release", "states": ["WIP", "Released"],
//                   "transitions": [{ "name": "Release", "from": "WIP", "to": "Released" }] }],
//   "bomLayouts": [{ "name": "BOM", "columns": [{ "caption": "Part", "variable": "Description" }] }],
//   "folders": ["Projects/Empty"],
//   "files": [{ "path": "Projects/part.sldprt", "configurations": ["Default"], "state": "WIP",
//               "variables": { "@": { "Description": "Bracket" }, "Default": { "Weight": "1.2 kg" } },
//               "references": ["Projects/screw.sldprt"], "revisions": [{ "name": "A", "version": 1 }],
//               "derivedBoms": [{ "name": "Parts list", "columns": [{ "caption": "Part", "variable": "Description" }],
//                                 "rows": [{ "path": "Projects/screw.sldprt", "values": { "Description": "Screw" } }] }] }],
//   "dictionaries": { "SelbeTia": { "key": "value" } },
//   "tasks": [{ "name": "PWBom", "guid": "{...}", "values": { "SelectedConfigItems": "Export" } }]
// }
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EdmLib
{
    public static class EdmVaultState
    {
        private class VaultDto
        {
            public string Name = "Vault";
            public string Root = "vault";
            public string LoggedInUser;
            public List<string> Users = new List<string>();
            public Dictionary<string, List<string>> Groups = new Dictionary<string, List<string>>();
            public List<VariableDto> Variables = new List<VariableDto>();
            public List<WorkflowDto> Workflows = new List<WorkflowDto>();
            public List<BomDto> BomLayouts = new List<BomDto>();
            public List<string> Folders = new List<string>();
            public List<FileDto> Files = new List<FileDto>();
            public Dictionary<string, Dictionary<string, string>> Dictionaries = new Dictionary<string, Dictionary<string, string>>();
            public List<TaskDto> Tasks = new List<TaskDto>();
        }

        private class VariableDto { public string Name; public string Type = "Text"; public int Flags; }
        private class WorkflowDto { public string Name; public List<string> States = new List<string>(); public List<TransitionDto> Transitions = new List<TransitionDto>(); }
        private class TransitionDto { public string Name; public string From; public string To; }
        private class RevisionDto { public string Name; public int Version; }
        private class ColumnDto { public string Caption; public string Variable; }
        private class RowDto { public string Path; public Dictionary<string, object> Values = new Dictionary<string, object>(); }
        private class BomDto { public string Name; public List<ColumnDto> Columns = new List<ColumnDto>(); public List<RowDto> Rows = new List<RowDto>(); }
        private class TaskDto { public string Name; public string Guid; public Dictionary<string, object> Values = new Dictionary<string, object>(); }

        private class FileDto
        {
            public string Path;
            public List<string> Configurations = new List<string>();
            public string State;
            public Dictionary<string, Dictionary<string, object>> Variables = new Dictionary<string, Dictionary<string, object>>();
            public List<string> References = new List<string>();
            public List<RevisionDto> Revisions = new List<RevisionDto>();
            public List<BomDto> DerivedBoms = new List<BomDto>();
        }

        public static EdmVault5 Load(string path)
        {
            var dto = JsonConvert.DeserializeObject<VaultDto>(File.ReadAllText(path));
            string root = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), dto.Root);
            var vault = new EdmVault5(dto.Name, root);

            foreach (string name in dto.Users) vault.AddUser(name);
            foreach (var group in dto.Groups) vault.AddGroup(group.Key, group.Value.Select(u => FindUser(vault, u)).ToArray());
            if (dto.LoggedInUser != null) vault.LoggedInUser = FindUser(vault, dto.LoggedInUser);
            foreach (var v in dto.Variables)
            {
                vault.AddVariable(v.Name, (EdmVariableType)Enum.Parse(typeof(EdmVariableType), "EdmVarType_" + v.Type, true), v.Flags);
            }
            foreach (var w in dto.Workflows)
            {
                EdmWorkflow workflow = vault.AddWorkflow(w.Name);
                foreach (string state in w.States) workflow.AddState(state);
                foreach (var t in w.Transitions)
                {
                    workflow.AddTransition(t.Name, workflow.States.First(s => s.Name == t.From), workflow.States.First(s => s.Name == t.To));
                }
            }
            foreach (var b in dto.BomLayouts) FillBom(vault, vault.AddBomLayout(b.Name), b);
            foreach (string folder in dto.Folders) vault.AddFolderAt(folder);

            foreach (var f in dto.Files) vault.AddFileAt(f.Path);
            foreach (var f in dto.Files)
            {
                EdmFile file = vault.AddFileAt(f.Path);
                file.Configurations.AddRange(f.Configurations);
                if (f.State != null) file.State = vault.Workflows.SelectMany(w => w.States).First(s => s.Name == f.State);
                foreach (var cfg in f.Variables)
                {
                    foreach (var value in cfg.Value) file.SetValue(value.Key, cfg.Key, value.Value);
                }
                foreach (string reference in f.References) file.References.Add(vault.AddFileAt(reference));
                foreach (var r in f.Revisions) file.AddRevision(r.Name, r.Version);
                foreach (var b in f.DerivedBoms) FillBom(vault, file.AddDerivedBom(b.Name).Table, b);
            }

            foreach (var d in dto.Dictionaries)
            {
                var dictionary = (EdmDictionary)vault.GetDictionary(d.Key, true);
                foreach (var value in d.Value) dictionary.Values[value.Key] = value.Value;
            }
            foreach (var t in dto.Tasks)
            {
                EdmTaskProperties task = vault.AddTask(t.Name, t.Guid);
                foreach (var value in t.Values) task.Values[value.Key] = value.Value;
            }
            return vault;
        }

        /// <summary>Writes the vault's dictionaries and tasks into the JSON file, keeping the rest of it.</summary>
        public static void Save(EdmVault5 vault, string path)
        {
            JObject state = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
            var dictionaries = JObject.FromObject(vault.Dictionaries.ToDictionary(d => d.Key, d => d.Value.Values));
            var tasks = JArray.FromObject(vault.Tasks.Select(t => new TaskDto { Name = t.TaskName, Guid = t.TaskGUID, Values = t.Values }));
            Replace(state, "dictionaries", dictionaries);
            Replace(state, "tasks", tasks);
            File.WriteAllText(path, state.ToString(Formatting.Indented));
        }

        private static void Replace(JObject state, string name, JToken value)
        {
            JProperty property = state.Property(name, StringComparison.OrdinalIgnoreCase);
            if (property != null) property.Value = value;
            else state.Add(name, value);
        }

        private static EdmUser FindUser(EdmVault5 vault, string name)
        {
            return vault.Users.FirstOrDefault(u => u.Name == name) ?? vault.AddUser(name);
        }

        private static void FillBom(EdmVault5 vault, EdmBomTable table, BomDto bom)
        {
            var ids = new Dictionary<string, int>();
            foreach (var c in bom.Columns)
            {
                EdmVariable variable = vault.Variables.FirstOrDefault(v => v.Name == c.Variable) ?? vault.AddVariable(c.Variable);
                ids[c.Variable] = variable.ID;
                table.AddColumn(c.Caption, variable.ID);
            }
            foreach (var r in bom.Rows)
            {
                EdmBomRow row = table.AddRow(EdmVault5.Normalize(vault.RootFolderPath + Path.DirectorySeparatorChar + r.Path));
                foreach (var value in r.Values) row.Values[ids[value.Key]] = value.Value;
            }
        }
    }
}
