/*
 * Expands a revision number scheme into a table of every revision string it can produce, each
 * paired with the counters that produce it, so revision text can be turned back into counters. The
 * constructor finds each "%<id>n" placeholder in the format in order, builds a RevisionComponent
 * for it, and folds that component's values into m_revisionValues by a cross product. Each step of
 * the cross product substitutes one placeholder. GetRevisionCounterFromString looks up a string in
 * the table and splits its counter list. Indexers return components by ID or by case-insensitive
 * name.
 */
using EdmLib;
using CylaNor.SDK.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// This class provides all relevant information for a single revision number and its components.
    /// </summary>
    public class RevisionNumber
    {
        /// <summary>
        /// These column names are shared by the combined table, the per-component tables and the
        /// Select filter expression.
        /// </summary>
        private const string mc_RevisionString = "RevisionString";
        private const string mc_CounterValues = "CounterValues";

        private string m_format;
        private int m_id;
        private string m_name;
        private Dictionary<int, RevisionComponent> m_revisionComponents;
        /// <summary>
        /// Holds one row per counter combination: the finished revision text, and the counters
        /// joined with "|" in placeholder order.
        /// </summary>
        private DataTable m_revisionValues;

        internal RevisionNumber(IEdmRevisionMgr2 revisionManager, EdmRevNo revisionNumber)
        {
            m_format = revisionNumber.mbsData;
            m_id = revisionNumber.mlRevNoID;
            m_name = revisionNumber.mbsRevNoName;
            m_revisionComponents = new Dictionary<int, RevisionComponent>();
            m_revisionValues = GetRevisionValuesTable();
            InitializeRevisionComponents(revisionManager);
        }

        private DataTable GetRevisionValuesTable()
        {

            DataTable emptyTable = new DataTable("RevisionValues")
            {
                Columns =
                {
                    { mc_RevisionString, typeof(string) },
                    { mc_CounterValues, typeof(string) }
                }
            };

            return emptyTable;
        }

        private void InitializeRevisionComponents(IEdmRevisionMgr2 revisionManager)
        {
            // Example: format "%1n.%2n" yields component IDs 1 and 2 in that order. The lazy \d+?
            // still captures the whole number because "n" must follow it. A repeated placeholder
            // makes Add throw on the duplicate ID.
            Regex checkForComponent = new Regex("[%](?<ComponentId>\\d+?)n");
            for (Match check = checkForComponent.Match(m_format); check.Success; check = check.NextMatch())
            {
                int componentId = Convert.ToInt32(check.Groups["ComponentId"].Value);
                RevisionComponent component = new RevisionComponent(revisionManager, componentId);
                m_revisionComponents.Add(componentId, component);
                // This must run before the cross product, because GetComponentValuesTable checks
                // whether m_revisionValues is still empty to decide whether to substitute its
                // values into the full format.
                DataTable componentValues = GetComponentValuesTable(m_revisionComponents[componentId].ComponentValues, componentId);

                m_revisionValues = GetCrossTableProduct(m_revisionValues, componentValues, componentId);
            }
        }

        private DataTable GetCrossTableProduct(DataTable masterTable, DataTable outerTable, int componentId)
        {
            // For the first component the component table already holds the full format with its
            // placeholder replaced, so that table becomes the master table unchanged.
            if (masterTable.Rows.Count == 0)
            {
                return outerTable;
            }

            DataTable newTable = masterTable.Clone();
            DataRow newRow;
            foreach (DataRow leftRow in masterTable.Rows)
            {
                foreach (DataRow rightRow in outerTable.Rows)
                {
                    newRow = newTable.NewRow();
                    // Example: with format "%1n-%2n", master row "A-%2n" (counters "1") combined
                    // with value "03" (counter "3") gives "A-03" and "1|3". Row counts multiply,
                    // so a letter component and a number component give 500 × 501 = 250,500 rows.
                    newRow[mc_RevisionString] = leftRow.Field<string>(mc_RevisionString).Replace(string.Format("%{0}n", componentId), rightRow.Field<string>(mc_RevisionString));
                    newRow[mc_CounterValues] = string.Format("{0}|{1}", leftRow[mc_CounterValues], rightRow[mc_CounterValues]);
                    newTable.Rows.Add(newRow);
                }
            }

            return newTable;
        }

        private DataTable GetComponentValuesTable(Dictionary<int, string> componentValues, int componentId)
        {
            DataTable newTable = GetRevisionValuesTable();
            DataRow newRow;

            foreach (var item in componentValues)
            {
                newRow = newTable.NewRow();
                // The first component's values are substituted into the whole format. Later
                // components supply only their bare value, and GetCrossTableProduct substitutes
                // that into each master row.
                if (m_revisionValues.Rows.Count == 0)
                {
                    newRow[mc_RevisionString] = m_format.Replace(string.Format("%{0}n", componentId), item.Value);
                }
                else
                {
                    newRow[mc_RevisionString] = item.Value;
                }
                newRow[mc_CounterValues] = string.Format("{0}", item.Key);
                newTable.Rows.Add(newRow);
            }

            return newTable;
        }


        public EdmRevCounter[] GetRevisionCounterFromString(string revisionString)
        {
            // Each entry starts with its component's name and initial counter, so a string that is
            // not found in the table returns the initial counters.
            EdmRevCounter[] counter = new EdmRevCounter[ComponentsCount];
            int componentCount = 0;
            foreach (var component in m_revisionComponents)
            {
                counter[componentCount].mbsComponentName = component.Value.Name;
                counter[componentCount++].mlCounter = component.Value.InitialCounterId;
            }

            // Single quotes are doubled to escape them in the filter expression. Select follows
            // the table's case setting, so a search for "b" can also return row "B"; the exact
            // Equals check below rejects such rows.
            DataRow[] matchingRows = m_revisionValues.Select(string.Format("{0} = '{1}'", mc_RevisionString, revisionString.Replace("'", "''")));
            foreach (DataRow row in matchingRows)
            {
                if (revisionString.Equals(row.Field<string>(mc_RevisionString)))
                {
                    // Counters are assigned in the order they were joined; for example "1|3" sets
                    // the first entry's counter to 1 and the second entry's to 3.
                    string[] revisionCounters = row.Field<string>(mc_CounterValues).Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < revisionCounters.Length; i++)
                    {
                        counter[i].mlCounter = Convert.ToInt32(revisionCounters[i]);
                    }
                    return counter;
                }
            }
            return counter;
        }


        /// <summary>
        /// Gets a <see cref="RevisionComponent"/> instance.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public RevisionComponent this[string name]
        {
            get
            {
                foreach (KeyValuePair<int, RevisionComponent> component in m_revisionComponents)
                {
                    // Returns the first component whose name matches while ignoring case, or null
                    // when none matches.
                    if (component.Value.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                    {
                        return component.Value;
                    }
                }

                return null;
            }
        }
        /// <summary>
        /// Gets a <see cref="RevisionComponent"/> instance.
        /// </summary>
        /// <param name="componentId">Indexing starts with 0.</param>
        /// <returns></returns>
        public RevisionComponent this[int componentId] { get => m_revisionComponents[componentId]; }

        /// <summary>
        /// Gets the number of components.
        /// </summary>
        public int ComponentsCount { get => m_revisionComponents.Count; }

        /// <summary>
        /// Gets the revision number format.
        /// </summary>
        public string Format { get => m_format; }

        /// <summary>
        /// Gets the unique id of the revision number.
        /// </summary>
        public int ID { get => m_id; }

        /// <summary>
        /// Gets the revision number name.
        /// </summary>
        public string Name { get => m_name; }
    }
}
