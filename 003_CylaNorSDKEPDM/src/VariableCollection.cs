/*
 * Loads every variable of the vault once and stores the Variable wrappers by name, ignoring case.
 * It also maps each ID to its name, so both indexers resolve through the same name-keyed store.
 * Enumeration hands out a copied list of the values.
 */
using System;
using System.Collections.Generic;
using E = EdmLib;

namespace CylaNor.SDK.EPDM
{
    public class VariableCollection : IEnumerable<Variable>
    {
        #region Fields
        private Dictionary<int, string> m_variableId;
        private Dictionary<string, Variable> m_variables;
        #endregion Fields

        #region Constructor
        public VariableCollection(E.IEdmVault11 pdmVault)
        {
            m_variables = new Dictionary<string, Variable>(StringComparer.InvariantCultureIgnoreCase);
            m_variableId = new Dictionary<int, string>();

            E.IEdmVariableMgr7 pdmVariableMgr = pdmVault as E.IEdmVariableMgr7;

            E.IEdmVariable5 pdmVariable = null;

            E.IEdmPos5 pdmPos = null;

            pdmPos = pdmVariableMgr.GetFirstVariablePosition();

            // Dictionary.Add throws ArgumentException when two variables share a name (ignoring
            // case) or an ID, and that aborts construction.
            while (!pdmPos.IsNull)
            {
                pdmVariable = pdmVariableMgr.GetNextVariable(pdmPos);

                m_variables.Add(pdmVariable.Name, new Variable(pdmVariable));

                m_variableId.Add(pdmVariable.ID, pdmVariable.Name);
            }
        }
        #endregion Constructor

        #region Public Indexer
        public Variable this[string name]
        {
            get
            {
                // An unknown name returns null instead of throwing.
                return !m_variables.ContainsKey(name) ? null : m_variables[name];
            }
        }
        public Variable this[int id]
        {
            get
            {
                // Unlike the name indexer, an unknown ID throws KeyNotFoundException from
                // m_variableId.
                return m_variables[m_variableId[id]];
            }
        }
        #endregion Public Indexer

        #region IEnumerable
        public IEnumerator<Variable> GetEnumerator()
        {
            // The values are copied into a new list, so the enumerator walks that list rather than
            // the dictionary.
            List<Variable> variables = new List<Variable>();

            foreach (Variable variable in m_variables.Values)
            {
                variables.Add(variable);
            }

            return variables.GetEnumerator();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion IEnumerable
    }
}
