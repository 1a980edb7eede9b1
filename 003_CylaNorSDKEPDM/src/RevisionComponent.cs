/*
 * Converts one revision number component from the vault's revision manager into a dictionary that
 * maps counter numbers to component text. The constructor reads the component's ID, initial
 * counter, name, flags and data. It then fills the dictionary either from a newline-separated
 * string list or from a printf-style format prefix, and throws for any other kind. Counter 0 maps
 * to an empty string in list and letter modes, but to a formatted zero in number modes.
 * RevisionNumber reads ComponentValues to combine several components into full revision strings.
 */
using EdmLib;
using Microsoft.SqlServer.Server;
using CylaNor.SDK.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// This class provides access to all relevant data for a revision component.
    /// </summary>
    public class RevisionComponent
    {
        /// <summary>
        /// Cap on generated values. Letter mode stops at exactly this many entries, counting the
        /// empty one. Number modes include both 0 and this value, so they produce 501 entries.
        /// </summary>
        private const int mc_MaxNumberOfValues = 500;

        /// <summary>
        /// Keys are consecutive counters starting at 0, and each value is the text that the counter
        /// produces.
        /// </summary>
        private Dictionary<int, string> m_componentValues;
        private int m_id;
        private int m_initialCounterId;
        private string m_name;

        /// <summary>
        /// Creates a new instance of <see cref="RevisionComponent"/>.
        /// </summary>
        /// <param name="revisionManager">The revision manager instance (needed as helper). </param>
        /// <param name="componentId">The component id.</param>
        internal RevisionComponent(IEdmRevisionMgr2 revisionManager, int componentId)
        {
            // Only the first element of the returned array is read for the ID, counter, name,
            // flags and data.
            EdmRevComponent2[] revisionComponents;
            revisionManager.GetRevisionNumberComponents2(componentId, out revisionComponents);
            m_componentValues = new Dictionary<int, string>();
            m_id = revisionComponents[0].mlComponentID;
            m_initialCounterId = revisionComponents[0].mlInitialCounter;
            m_name = revisionComponents[0].mbsComponentName;

            int componentFlags = revisionComponents[0].mlEdmRevComponentFlags;
            // The list flag is tested first, so a component that has both flags set is treated as
            // a string list.
            if (IsStringListType(componentFlags))
            {
                InitializeStringListValues(revisionComponents[0].mbsData);
            }
            else if (IsFormatStringType(componentFlags))
            {
                InitializeFormatStringValues(revisionComponents[0].mbsData);
            }
            else
            {
                throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_UnknownRevisionComponent"));
            }
        }

        private bool IsStringListType(int componentFlags)
        {
            return (componentFlags & (int)EdmRevComponentFlag.EdmRevComponentFlag_StringList) == (int)EdmRevComponentFlag.EdmRevComponentFlag_StringList;
        }

        private void InitializeStringListValues(string listData)
        {
            // Example: data "A\nB\nC" gives {0:"", 1:"A", 2:"B", 3:"C"}. A trailing newline adds
            // one more empty value because empty entries are kept.
            string[] listValues = listData.Split(new string[] { "\n" }, StringSplitOptions.None);
            m_componentValues.Add(0, "");

            foreach (string singleValue in listValues)
            {
                // Count is used as the next key. Key 0 is already taken, so the list values land
                // on keys 1, 2, 3 and so on.
                m_componentValues.Add(m_componentValues.Count, singleValue);
            }
        }

        private bool IsFormatStringType(int componentFlags)
        {
            return (componentFlags & (int)EdmRevComponentFlag.EdmRevComponentFlag_FormatString) == (int)EdmRevComponentFlag.EdmRevComponentFlag_FormatString;
        }

        private void InitializeFormatStringValues(string formatString)
        {
            // Only the start of the format text is examined. For example "%02d" selects two-digit
            // decimal values, and any text that matches none of these prefixes throws.
            if (formatString.StartsWith("%C"))
            {
                InitializeAbcValues(true);
            }
            else if (formatString.StartsWith("%c"))
            {
                InitializeAbcValues(false);
            }
            else if (formatString.StartsWith("%01d"))
            {
                // D1 to D5 pad decimals with zeros to that width. x and X give lower- or
                // upper-case hexadecimal padded the same way; for example "%03x" turns counter 26
                // into "01a".
                InitializeNumberValues("D1", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%02d"))
            {
                InitializeNumberValues("D2", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%03d"))
            {
                InitializeNumberValues("D3", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%04d"))
            {
                InitializeNumberValues("D4", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%05d"))
            {
                InitializeNumberValues("D5", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%01x"))
            {
                InitializeNumberValues("x1", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%02x"))
            {
                InitializeNumberValues("x2", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%03x"))
            {
                InitializeNumberValues("x3", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%04x"))
            {
                InitializeNumberValues("x4", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%05x"))
            {
                InitializeNumberValues("x5", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%01X"))
            {
                InitializeNumberValues("X1", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%02X"))
            {
                InitializeNumberValues("X2", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%03X"))
            {
                InitializeNumberValues("X3", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%04X"))
            {
                InitializeNumberValues("X4", 0, mc_MaxNumberOfValues);
            }
            else if (formatString.StartsWith("%05X"))
            {
                InitializeNumberValues("X5", 0, mc_MaxNumberOfValues);
            }
            else
            {
                throw new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_NotSupportedRevisionComponentType", formatString));
            }
        }

        private void InitializeAbcValues(bool uppercase)
        {
            char firstLetter = uppercase ? 'A' : 'a';
            m_componentValues.Add(0, "");

            // The outer loop repeats the alphabet: counter 1 is "A", 26 is "Z", and 27 is "A"
            // again.
            while (m_componentValues.Count < mc_MaxNumberOfValues)
            {
                for (int i = 0; i < 26; i++)
                {
                    // This stops partway through the last alphabet pass. After 19 full passes the
                    // dictionary holds 495 entries, so the 20th pass adds only A to E, and key 499
                    // is "E".
                    if (m_componentValues.Count == mc_MaxNumberOfValues) break;
                    m_componentValues.Add(m_componentValues.Count, string.Format("{0}", Convert.ToChar(firstLetter + i)));
                }
            }
        }

        /// <summary>
        /// Keys equal the numeric value itself, so counter 0 becomes "000" with D3 rather than an
        /// empty string.
        /// </summary>
        private void InitializeNumberValues(string formatString, int firstValue = 0, int lastValue = mc_MaxNumberOfValues)
        {
            for (int valueAsInt = firstValue; valueAsInt <= lastValue; valueAsInt++)
            {
                m_componentValues.Add(valueAsInt, valueAsInt.ToString(formatString));
            }
        }

        /// <summary>
        /// Gets the revision number component value.
        /// </summary>
        /// <param name="counterId">The zero-based counter numer to the component.</param>
        /// <returns>The component value which can be part of the overall revision string.</returns>
        public string GetComponentValue(int counterId)
        {
            // An unknown counter, such as a negative one or one beyond the generated range,
            // returns an empty string instead of throwing.
            string counterValue = "";
            if (m_componentValues.TryGetValue(counterId, out counterValue))
            {
                return counterValue;
            }
            return "";
        }
        /// <summary>
        /// Gets all component values belonging to this revision component.
        /// </summary>
        public Dictionary<int, string> ComponentValues { get => m_componentValues; }

        /// <summary>
        /// Gets the id of the revision component.
        /// </summary>
        public int ID { get => m_id; }

        /// <summary>
        /// Gets the initial counter (start value) of this component.
        /// </summary>
        public int InitialCounterId { get => m_initialCounterId; }

        /// <summary>
        /// Gets the name of the revision component.
        /// </summary>
        public string Name { get => m_name; }
    }
}
