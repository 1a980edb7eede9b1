using EdmLib;
using System;
using System.Collections.Generic;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// This class provides methods and properties to get access to all revision number and revision number related information in the vault.
    /// It is a single location for accessing information about revision numbers and related revision components.
    /// </summary>
    public class RevisionNumbers
    {
        private IEdmRevisionMgr2 m_revisionManager;
        private Dictionary<int, RevisionNumber> m_revisionNumbers;

        public RevisionNumbers(IEdmVault12 pdmVault) : this((IEdmVault11)pdmVault) { }

        public RevisionNumbers(IEdmVault11 pdmVault)
        {
            // The 'as' cast gives null if the utility does not implement IEdmRevisionMgr2, and
            // InitializeRevisionNumbers then throws.
            m_revisionManager = pdmVault.CreateUtility(EdmUtility.EdmUtil_RevisionNumber) as IEdmRevisionMgr2;
            m_revisionNumbers = new Dictionary<int, RevisionNumber>();
            InitializeRevisionNumbers();
        }

        private void InitializeRevisionNumbers()
        {
            EdmRevNo[] revisionNumbers;
            // Every revision number is expanded as soon as this is constructed, so a vault with
            // many components can take a long time to load.
            m_revisionManager.GetRevisionNumbers(null, out revisionNumbers);
            RevisionNumber number;

            foreach (EdmRevNo revisionNumber in revisionNumbers)
            {
                number = new RevisionNumber(m_revisionManager, revisionNumber);
                m_revisionNumbers.Add(revisionNumber.mlRevNoID, number);
            }

        }

        /// <summary>
        /// Gets a <see cref="RevisionNumber"/> object.
        /// </summary>
        /// <param name="name">The revision number name.</param>
        /// <returns></returns>
        public RevisionNumber this[string name]
        {
            get
            {
                foreach (KeyValuePair<int, RevisionNumber> number in m_revisionNumbers)
                {
                    if (number.Value.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return number.Value;
                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Gets a <see cref="RevisionNumber"/> object.
        /// </summary>
        /// <param name="revisionId">The revision number serial id.</param>
        /// <returns></returns>
        public RevisionNumber this[int revisionId] => m_revisionNumbers[revisionId];


        /// <summary>
        /// Gets the number of revision number entities in the vault.
        /// </summary>
        public int Count => m_revisionNumbers.Count;
    }
}
