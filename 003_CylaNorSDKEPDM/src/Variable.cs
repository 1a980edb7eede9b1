/*
 * Wraps one vault variable and reads its attributes once, when the object is built, into a list of
 * VariableAttribute values. Flag, type, ID and name queries go back to the wrapped object each
 * time they are read. Attribute lookups search only that early list, in the order the vault
 * returned it. HasPrpSheetAttribute is a GetAttributeName lookup with a fixed block name.
 */
using System;
using System.Collections.Generic;
using EdmLib;

namespace CylaNor.SDK.EPDM
{
    public class Variable
    {
        #region Fields
        /// <summary>
        /// Live vault object. Every property except the attribute queries reads through it on each
        /// call.
        /// </summary>
        private IEdmVariable5 m_variableObj = null;
        /// <summary>
        /// List of attributes.
        /// </summary>
        private List<VariableAttribute> m_attributes = null;
        #endregion Fields

        #region Constructor
        public Variable(IEdmVariable5 pdmVariable)
        {
            m_variableObj = pdmVariable;
            InitializeAttributes(pdmVariable);
        }
        #endregion Constructor

        #region Private Method
        private void InitializeAttributes(IEdmVariable5 pdmVariable)
        {
            m_attributes = new List<VariableAttribute>();

            IEdmAttribute5 pdmAttribute = null;

            // GetNextAttribute returns the attribute at the current position and moves pdmPosition
            // on, so the loop ends once the position becomes null. A variable with no attributes
            // leaves the list empty rather than null.
            IEdmPos5 pdmPosition = pdmVariable.GetFirstAttributePosition("");

            while (!pdmPosition.IsNull)
            {
                pdmAttribute = pdmVariable.GetNextAttribute(pdmPosition);

                m_attributes.Add(new VariableAttribute(pdmAttribute));
            }
        }
        #endregion Private Method

        #region Public Properties
        public bool HasPrpSheetAttribute
        {
            get
            {
                // The extension filter is empty, so any attribute whose block name equals
                // "$PRPSHEET", ignoring case, counts. An empty returned name means nothing
                // matched.
                string attributeName = GetAttributeName("$PRPSHEET", "");

                return !attributeName.Equals("");
            }
        }
        /// <param name="blockName">Block name filter.</param>
        /// <param name="extension">Extension filter.</param>
        public string GetAttributeName(string blockName = "", string extension = "")
        {
            // Returns the Name of the first attribute, in vault order, that passes both filters.
            // An empty filter lets everything through. Block names compare ignoring case. The
            // extension goes to IsExtensionAssigned, which lowercases it but adds no dot, so
            // ".TXT" matches an attribute listing "txt" while "TXT" finds nothing.
            foreach (VariableAttribute variableAttribute in m_attributes)
            {
                if (blockName.Equals("") || blockName.Equals(variableAttribute.BlockName, StringComparison.InvariantCultureIgnoreCase))
                {
                    if (extension.Equals("") || variableAttribute.IsExtensionAssigned(extension))
                    {
                        return variableAttribute.Name;
                    }
                }
            }

            return "";
        }
        public bool HasMandatoryFlag
        {
            get { return HasFlag(EdmVariableFlags.EdmVarFlags_Mandatory); }
        }
        public bool HasUniqueFlag
        {
            get { return HasFlag(EdmVariableFlags.EdmVarFlags_Unique); }
        }
        public bool IsVersionFree
        {
            get { return HasFlag(EdmVariableFlags.EdmVarFlags_AlwaysFilesNameVersionLess) || HasFlag(EdmVariableFlags.EdmVarFlags_VersionLessUseNewestVersion); }
        }
        public bool HasFlag(EdmVariableFlags flag)
        {
            // True only when every bit of flag is set. Example: with Flags 5, flag 4 gives 5 & 4 =
            // 4, true; flag 6 gives 4, not 6, false. A combined flag therefore needs all of its
            // bits.
            return (m_variableObj.Flags & (int)flag) == (int)flag;
        }
        public bool IsBooleanVariable
        {
            get { return m_variableObj.VariableType == EdmVariableType.EdmVarType_Bool; }
        }
        public bool IsDateVariable
        {
            get { return m_variableObj.VariableType == EdmVariableType.EdmVarType_Date; }
        }
        public bool IsFloatVariable
        {
            get { return m_variableObj.VariableType == EdmVariableType.EdmVarType_Float; }
        }
        public bool IsInt32Variable
        {
            get { return m_variableObj.VariableType == EdmVariableType.EdmVarType_Int; }
        }
        public bool IsStringVariable
        {
            get { return m_variableObj.VariableType == EdmVariableType.EdmVarType_Text; }
        }
        public int Flags
        {
            get { return m_variableObj.Flags; }
        }
        public int ID
        {
            get { return m_variableObj.ID; }
        }
        public string Name
        {
            get { return m_variableObj.Name; }
        }
        public EdmVariableType Type
        {
            get { return m_variableObj.VariableType; }
        }
        #endregion Public Properties
    }
}
