// Stand-in of the SOLIDWORKS PDM host, not the real thing: the in-memory vault's positions, string
// lists, users and groups, variables and attributes, workflows with states and transitions,
// templates, data cards, dictionaries and BOMs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EdmLib
{
    /// <summary>
    /// A position in a list that GetFirst…Position starts: each GetNext…(pos) returns the item at
    /// the position and advances it; IsNull is true after the last item.
    /// </summary>
    public class EdmPos : IEdmPos5
    {
        private readonly IList m_items;
        private int m_index;

        public EdmPos(IEnumerable items)
        {
            m_items = items.Cast<object>().ToList();
        }

        public bool IsNull { get { return m_index >= m_items.Count; } }

        public static T Next<T>(IEdmPos5 pos)
        {
            var p = (EdmPos)pos;
            if (p.IsNull) throw new InvalidOperationException("The position is past the last item");
            return (T)p.m_items[p.m_index++];
        }
    }

    public class EdmStringList : EdmStrLst5
    {
        private readonly List<string> m_items;

        public EdmStringList(IEnumerable<string> items)
        {
            m_items = items.ToList();
        }

        public IEdmPos5 GetHeadPosition() { return new EdmPos(m_items); }
        public string GetNext(IEdmPos5 poPos) { return EdmPos.Next<string>(poPos); }
    }

    public class EdmUser : EdmVaultObject, IEdmUser9
    {
        private readonly EdmVault5 m_vault;

        internal EdmUser(EdmVault5 vault, string name)
        {
            m_vault = vault;
            Name = name;
        }

        public string Name { get; }

        public void GetGroupMemberships(out object[] ppoGroups)
        {
            ppoGroups = m_vault.Groups.Where(g => g.Members.Contains(this)).Cast<object>().ToArray();
        }
    }

    public class EdmUserGroup : EdmVaultObject, IEdmUserGroup8
    {
        internal EdmUserGroup(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public List<EdmUser> Members { get; } = new List<EdmUser>();

        public IEdmPos5 GetFirstUserPosition() { return new EdmPos(Members); }
        public IEdmUser5 GetNextUser(IEdmPos5 poPos) { return EdmPos.Next<IEdmUser5>(poPos); }
    }

    public class EdmVariable : EdmVaultObject, IEdmVariable5
    {
        internal EdmVariable(string name, EdmVariableType type, int flags)
        {
            Name = name;
            VariableType = type;
            Flags = flags;
        }

        public string Name { get; }
        public EdmVariableType VariableType { get; set; }
        public int Flags { get; set; }
        public List<EdmAttribute> Attributes { get; } = new List<EdmAttribute>();

        public EdmAttribute AddAttribute(string name, string blockName, string extensions)
        {
            var attribute = new EdmAttribute(name, blockName, extensions);
            Attributes.Add(attribute);
            return attribute;
        }

        public IEdmPos5 GetFirstAttributePosition(string bsCardName) { return new EdmPos(Attributes); }
        public IEdmAttribute5 GetNextAttribute(IEdmPos5 poPos) { return EdmPos.Next<IEdmAttribute5>(poPos); }
    }

    public class EdmAttribute : IEdmAttribute5
    {
        public EdmAttribute(string name, string blockName, string extensions)
        {
            Name = name;
            BlockName = blockName;
            Extensions = extensions;
        }

        public string Name { get; }
        public string BlockName { get; }
        /// <summary>Comma-separated file extensions the attribute maps, or null.</summary>
        public string Extensions { get; }
    }

    public class EdmWorkflow : EdmVaultObject, IEdmWorkflow6
    {
        private readonly EdmVault5 m_vault;

        internal EdmWorkflow(EdmVault5 vault, string name)
        {
            m_vault = vault;
            Name = name;
        }

        public string Name { get; }
        public List<EdmState> States { get; } = new List<EdmState>();
        public List<EdmTransition> Transitions { get; } = new List<EdmTransition>();

        public EdmState AddState(string name)
        {
            var state = m_vault.Register(new EdmState(m_vault, this, name));
            States.Add(state);
            return state;
        }

        public EdmTransition AddTransition(string name, EdmState fromState, EdmState toState)
        {
            var transition = m_vault.Register(new EdmTransition(m_vault, this, name, fromState, toState));
            Transitions.Add(transition);
            return transition;
        }

        public IEdmPos5 GetFirstStatePosition() { return new EdmPos(States); }
        public IEdmState6 GetNextState(IEdmPos5 poPos) { return EdmPos.Next<IEdmState6>(poPos); }
        public IEdmPos5 GetFirstTransitionPosition() { return new EdmPos(Transitions); }
        public IEdmTransition6 GetNextTransition(IEdmPos5 poPos) { return EdmPos.Next<IEdmTransition6>(poPos); }
    }

    public class EdmState : EdmVaultObject, IEdmState6
    {
        private readonly EdmVault5 m_vault;

        internal EdmState(EdmVault5 vault, EdmWorkflow workflow, string name)
        {
            m_vault = vault;
            Workflow = workflow;
            Name = name;
        }

        public string Name { get; }
        public EdmWorkflow Workflow { get; }
        public int WorkflowID { get { return Workflow.ID; } }
        public IEdmVault5 Vault { get { return m_vault; } }
    }

    public class EdmTransition : EdmVaultObject, IEdmTransition9
    {
        private readonly EdmVault5 m_vault;

        internal EdmTransition(EdmVault5 vault, EdmWorkflow workflow, string name, EdmState fromState, EdmState toState)
        {
            m_vault = vault;
            Workflow = workflow;
            Name = name;
            From = fromState;
            To = toState;
        }

        public string Name { get; }
        public EdmWorkflow Workflow { get; }
        public EdmState From { get; }
        public EdmState To { get; }
        public int WorkflowID { get { return Workflow.ID; } }
        public int FromStateID { get { return From.ID; } }
        public int ToStateID { get { return To.ID; } }
        public IEdmState6 FromState { get { return From; } }
        public IEdmState6 ToState { get { return To; } }
        public IEdmVault5 Vault { get { return m_vault; } }
    }

    public class EdmTemplate : EdmVaultObject, IEdmTemplate53
    {
        internal EdmTemplate(string menuString)
        {
            MenuString = menuString;
        }

        public string MenuString { get; }

        public string GetMenuString() { return MenuString; }
    }

    public class EdmCard : EdmVaultObject, IEdmCard6
    {
        internal EdmCard(string name, EdmCardType cardType)
        {
            Name = name;
            CardType = cardType;
        }

        public string Name { get; }
        public EdmCardType CardType { get; }
    }

    public class EdmDictionary : IEdmDictionary5
    {
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>();

        public bool StringGetAt(string bsKey, out string pbsValue)
        {
            return Values.TryGetValue(bsKey, out pbsValue);
        }

        public void StringSetAt(string bsKey, string bsValue) { Values[bsKey] = bsValue; }

        public void StringRemoveAt(string bsKey) { Values.Remove(bsKey); }
    }

    /// <summary>A derived BOM saved in the vault.</summary>
    public class EdmBomObject : EdmVaultObject, EdmBom
    {
        internal EdmBomObject(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public EdmBomTable Table { get; } = new EdmBomTable();

        /// <summary>
        /// lVersionNo is ignored, so every version gets the same table, while PDM returns the BOM
        /// as it was saved in the given version.
        /// </summary>
        public EdmBomView GetView(int lVersionNo) { return Table; }
    }

    /// <summary>The columns and rows of a BOM.</summary>
    public class EdmBomTable : EdmBomView
    {
        public List<EdmBomColumn> Columns { get; } = new List<EdmBomColumn>();
        public List<EdmBomRow> Rows { get; } = new List<EdmBomRow>();

        public void AddColumn(string caption, int variableId)
        {
            Columns.Add(new EdmBomColumn { mbsCaption = caption, mlVariableID = variableId });
        }

        public EdmBomRow AddRow(string pathName)
        {
            var row = new EdmBomRow(pathName);
            Rows.Add(row);
            return row;
        }

        public void GetColumns(out EdmBomColumn[] ppoColumns) { ppoColumns = Columns.ToArray(); }
        public void GetRows(out object[] ppoRows) { ppoRows = Rows.Cast<object>().ToArray(); }
    }

    public class EdmBomRow : EdmBomCell
    {
        public EdmBomRow(string pathName)
        {
            PathName = pathName;
        }

        public string PathName { get; }
        /// <summary>Cell values by the column's variable ID.</summary>
        public Dictionary<int, object> Values { get; } = new Dictionary<int, object>();

        public string GetPathName() { return PathName; }

        /// <summary>
        /// eColumnType is ignored and nothing is computed here: the computed value and text only
        /// echo the stored value and pbIsComputed is always false, whereas PDM can report a
        /// computed value that differs from the entered one.
        /// </summary>
        public void GetVar(int lVariableID, EdmBomColumnType eColumnType, out object poValue, out object poComputedValue, out string pbsComputedText, out bool pbIsComputed)
        {
            Values.TryGetValue(lVariableID, out poValue);
            poComputedValue = poValue;
            pbsComputedText = Convert.ToString(poValue);
            pbIsComputed = false;
        }
    }
}
