/*
 * Private state of card command arguments: the command data, the card, its configuration names and
 * variables, and the ids, names and paths involved.
 */
using EdmLib;

namespace CylaNor.SDK.EPDM.AddIn
{
    public partial class CardArguments
    {
        #region private members

        private EdmCmdData[] m_ppoDataArray;
        /// <summary>
        /// A reference into the first array entry, so writes go to the array itself; a null or
        /// empty array throws.
        /// </summary>
        private ref EdmCmdData m_ppoData => ref m_ppoDataArray[0];
        private IEdmCard6 m_epdmCard;
        private IEdmStrLst5 m_epdmConfigurationNames;
        private IEdmEnumeratorVariable8 m_epdmVariables;
        private string m_buttomCommandName;
        private string m_cardName;
        private int m_controlId;
        private int m_variableId;
        private string m_variableName;
        private int m_fileId;
        private string m_filePath;
        private int m_folderId;
        private string m_folderPath;
        private int m_parentFolderId;

        #endregion
    }
}
