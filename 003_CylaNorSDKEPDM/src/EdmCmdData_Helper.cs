/*
 * Reads file, parent folder and transition IDs from vault command data, whose fields hold
 * different IDs depending on the command type. GetEdmSelItemsFromCmdData builds selection items by
 * combining the file and folder lookups for each entry. Each lookup is a fixed switch table, and
 * any command type it does not list yields 0.
 */
using System.Collections.Generic;

using EdmLib;

namespace CylaNor.SDK.EPDM
{
    public static class EdmCmdData_Helper
    {
        /// <summary>
        /// Yields one item per entry, in input order; entries with an unmapped command type give an
        /// item with zero IDs rather than being skipped, and empty input gives an empty array.
        /// </summary>
        public static EdmSelItem[] GetEdmSelItemsFromCmdData(EdmCmdType CmdType, EdmCmdData[] CmdData)
        {
            List<EdmSelItem> oReturn = new List<EdmSelItem>();

            foreach (EdmCmdData oData in CmdData)
            {
                EdmSelItem oItem;

                oItem.mlDocID = GetFileIDFromCmdData(CmdType, oData);
                oItem.mlProjID = GetParentFolderIDFromCmdData(CmdType, oData);
                oReturn.Add(oItem);
            }
            return (oReturn.ToArray());
        }

        /// <summary>
        /// Returns mlObjectID1 for most listed types and mlObjectID2 for the rest. Example:
        /// EdmCmd_CardButton reads mlObjectID1, while (EdmCmdType)38 reads mlObjectID2.
        /// </summary>
        public static int GetFileIDFromCmdData(EdmCmdType CmdType, EdmCmdData CmdData)
        {
            int returnValue = 0;

            switch (CmdType)
            {
                case EdmCmdType.EdmCmd_CardButton: returnValue = CmdData.mlObjectID1; break;
                // Numeric cases match the command type by its integer value only.
                case (EdmCmdType)38: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)39: returnValue = CmdData.mlObjectID2; break;
                case EdmCmdType.EdmCmd_Menu: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)11: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)12: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)19: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)20: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)13: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)14: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)25: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)26: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)3: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)4: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)21: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)22: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)15: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)16: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)17: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)18: returnValue = CmdData.mlObjectID1; break;
                case EdmCmdType.EdmCmd_PreState: returnValue = CmdData.mlObjectID1; break;
                case EdmCmdType.EdmCmd_PostState: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)7: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)8: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)5: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)6: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)2: returnValue = CmdData.mlObjectID1; break;
            }
            return (returnValue);
        }

        /// <summary>
        /// Follows the same pattern as the file lookup, but types 11, 17, 18, 19, 20, 21 and 22
        /// give 0 here. Example: type 12 takes the file from mlObjectID2 and the folder from
        /// mlObjectID1, the reverse of EdmCmd_CardButton.
        /// </summary>
        public static int GetParentFolderIDFromCmdData(EdmCmdType CmdType, EdmCmdData CmdData)
        {
            int returnValue = 0;

            switch (CmdType)
            {
                case EdmCmdType.EdmCmd_CardButton: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)38: returnValue = CmdData.mlObjectID3; break;
                case (EdmCmdType)39: returnValue = CmdData.mlObjectID3; break;
                // Menu commands take the folder from mlObjectID3, whereas card buttons take it
                // from mlObjectID2.
                case EdmCmdType.EdmCmd_Menu: returnValue = CmdData.mlObjectID3; break;
                case (EdmCmdType)12: returnValue = CmdData.mlObjectID1; break;
                case (EdmCmdType)13: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)14: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)25: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)26: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)3: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)4: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)15: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)16: returnValue = CmdData.mlObjectID2; break;
                case EdmCmdType.EdmCmd_PreState: returnValue = CmdData.mlObjectID2; break;
                case EdmCmdType.EdmCmd_PostState: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)7: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)8: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)5: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)6: returnValue = CmdData.mlObjectID2; break;
                case (EdmCmdType)2: returnValue = CmdData.mlObjectID2; break;
            }
            return (returnValue);
        }

        /// <summary>
        /// Only PreState and PostState carry a transition ID, read from mlObjectID3; every other
        /// type gives 0.
        /// </summary>
        public static int GetTransitionIDFromCmdData(EdmCmdType CmdType, EdmCmdData CmdData)
        {
            int returnValue = 0;

            switch (CmdType)
            {
                case EdmCmdType.EdmCmd_PreState: returnValue = CmdData.mlObjectID3; break;
                case EdmCmdType.EdmCmd_PostState: returnValue = CmdData.mlObjectID3; break;
            }
            return (returnValue);
        }
    }
}
