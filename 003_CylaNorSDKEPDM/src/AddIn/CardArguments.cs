using System;
using System.Linq;
using System.Text;
using EdmLib;
using CylaNor.SDK.EPDM.Extensions;

namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Arguments of a card command passed to the add-in.
    /// </summary>
    /// <seealso cref="EpdmAddIn.CardButtons"/>
    /// <seealso cref="EdmLib.EdmCardType"/>
	public partial class CardArguments : CommandArguments
    {
        /// <summary>
        /// Only the first entry of the data array is read, so the array must hold at least one
        /// item.
        /// </summary>
        public CardArguments(
            ref EdmCmd poCmd,
            ref EdmCmdData[] ppoData)
            : base(ref poCmd)
        {
            // EdmCmdData is a struct, so the array is kept and the setters below change the
            // caller's array entry.
            m_ppoDataArray = ppoData;
            // The same extra object is tried both as a card and as a variable enumerator; a cast
            // that does not fit yields null instead of throwing.
            m_epdmCard = poCmd.mpoExtra as IEdmCard6;
            m_epdmConfigurationNames = m_ppoData.mpoExtra as IEdmStrLst5;
            m_epdmVariables = poCmd.mpoExtra as IEdmEnumeratorVariable8;

            int fileId;
            int folderId;
            // The event fields are laid out differently for a plain card command than for the
            // other card commands, so the ids come from other slots.
            if (CommandType == EdmCmdType.EdmCmd_Card)
            {
                m_buttomCommandName = poCmd.mbsComment;
                fileId = m_ppoData.mlObjectID1;
                folderId = m_ppoData.mlObjectID2;
            }
            else
            {
                m_buttomCommandName = "";
                fileId = m_ppoData.mlObjectID2;
                folderId = m_ppoData.mlObjectID3;
            }
			// If the extra object was not a card, the cast above gave null and this line throws.
			m_cardId = m_epdmCard.ID;
            m_cardName = m_epdmCard.Name;
            m_cardType = m_epdmCard.CardType;

            // The variable name is in the comment for a value change but in the third string for a
            // double click.
            switch (CommandType) 
			{
                case EdmCmdType.EdmCmd_CardVariableChange:
                    m_controlId = m_ppoData.mlObjectID1;
                    m_variableId = m_ppoData.mlLongData1;
                    m_variableName = poCmd.mbsComment;
                    break;
                case EdmCmdType.EdmCmd_CardVariableDblClick:
                    m_controlId = m_ppoData.mlObjectID1;
                    m_variableId = m_ppoData.mlLongData1;
                    m_variableName = m_ppoData.mbsStrData3;
                    break;
                default:
                    m_controlId = 0;
                    m_variableId = 0;
                    m_variableName = "";
                    break;
            }
			// A nonzero file id means this is a file card; the second id is then the file's parent
			// folder and the folder id stays zero.
			if (fileId != 0)
            {
                m_fileId = fileId;
                m_filePath = m_ppoData.mbsStrData2;
                m_folderId = 0;
                m_folderPath = "";
				m_parentFolderId = folderId;
            }
            else
            {
                m_fileId = 0;
                m_filePath = "";
                m_folderId = folderId;
				m_parentFolderId = 0;
				m_folderPath = "";
            }
            // This runs last because it reads the button name, the card type and all three ids set
            // above.
            m_isDataCardUsedInSearchContext = CheckIfCardUsedInSearchContext();
		}
        /// <summary>
        /// A card counts as a search result only for an OK or empty button on a file or folder card
        /// with a card id but no file, folder or parent id.
        /// </summary>
        private bool CheckIfCardUsedInSearchContext()
        {
            // Data card call from the search context?
            if (m_buttomCommandName.Equals("OK", StringComparison.InvariantCultureIgnoreCase) || m_buttomCommandName.Equals(""))
            {
                if(m_cardType == EdmCardType.FileCard || m_cardType == EdmCardType.FolderCard)
                {
                    if (m_fileId == 0 && m_folderId == 0 && m_parentFolderId == 0 && m_cardId != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Checks whether the current user may write the values of the data card.
        /// </summary>
        /// <param name="userMessage">Message for the user if the access is denied; otherwise empty.</param>
        /// <returns><b>true</b> if the user has write access; otherwise <b>false</b>.</returns>
        public bool HasUserWriteAccessOnDataCard(out string userMessage)
        {
            // The message starts empty so that callers get an empty string on every path that
            // grants access.
            userMessage = "";
            try
            {
                // Search-result cards always allow writing; for any card type other than file or
                // folder, the method falls through to true.
                if (IsDataCardUsedInSearchContext)
                {
                    return true;
                }
                else if (CardType == EdmCardType.FileCard)
                {
                    // A file card allows writing only when the configuration named Local is
                    // active; otherwise a localised message is thrown and caught below.
                    if (!ActiveConfigurationName.Equals("Local", StringComparison.InvariantCultureIgnoreCase))
                        throw new Exception(CylaNor.SDK.Resources.UILocalization.GetString("CylaNor_SDK_Message_PleaseSwitchToEditValuesTabToUseThisFeature"));
                    else
                        return true;
                }
                else if (CardType == EdmCardType.FolderCard)
                {
                    // The file is looked up by the file id, which the constructor sets to zero for
                    // folder cards, so this lookup depends on how the vault handles id zero.
                    var epdmFile = ((IEdmVault11)EpdmVault).GetFileObject(FileId);
                    if (!epdmFile.HasCurrentUserWriteAccess(FolderId, out userMessage))
                        return false;
                }
            }
            catch (Exception epdmException)
            {
                // Any failure, including the thrown configuration message, is passed back as the
                // user message and leads to false.
                userMessage = epdmException.Message;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the active data card configuration if the card refers to a file; otherwise <see cref="System.String.Empty"/>.
        /// The value can only be set if the command type is <see cref="EdmLib.EdmCmdType.EdmCmd_Card"/>.
        /// </summary>
        /// <seealso cref="CylaNor.SDK.EPDM.AddIn.IEpdmCommandArguments.CommandType"/>
        public string ActiveConfigurationName
        {
            get 
            {
                // The configuration is returned only for file cards; folder and other cards give
                // an empty string.
                if (m_fileId != 0)
                    return m_ppoData.mbsStrData1;
                else
                    return "";
            }
            set
            {
                // A write is ignored unless this is a plain card command on a file.
                if (m_fileId != 0 && CommandType == EdmCmdType.EdmCmd_Card)
                    m_ppoData.mbsStrData1 = value;
            }
        }
        /// <summary>
        /// If the user clicks on a custom card button, a command id reference is 
        /// fored to your add-in and stored in a <see cref="CardArguments"/>
        /// arguements object passed into the method signature.
        /// </summary>
        public string ButtomCommandName { get { return m_buttomCommandName; } }
        /// <summary>
        /// Gets or sets the card flag if the command type is <see cref="EdmLib.EdmCmdType.EdmCmd_Card"/>; otherwise zero.
        /// </summary>
        public int CardFlag
        {
            get 
            {
                // The card flag uses the first long slot only for a plain card command; other
                // commands read zero and writes are ignored.
                if (CommandType == EdmCmdType.EdmCmd_Card)
                     return m_ppoData.mlLongData1;
                else
                    return 0;
            }
            set
            {
                if (CommandType == EdmCmdType.EdmCmd_Card)
                    m_ppoData.mlLongData1 = value;
            }
        }

		/// <summary>The card id</summary>
		public int CardId { get { return m_cardId; } }

        /// <summary>The card type</summary>
        public EdmLib.EdmCardType CardType { get { return m_cardType; } }

        /// <summary>
        /// Gets the control id of the control, that initialize the card event.
        /// </summary>
        public int ControlId
        {
            get
            {
                // A plain card command carries the control id in the second long slot, while the
                // variable events use the id found in the constructor.
                if (CommandType == EdmCmdType.EdmCmd_Card)
                    return m_ppoData.mlLongData2;
                else
                    return m_controlId;
            }
            set
            {
                if (CommandType == EdmCmdType.EdmCmd_Card)
                    m_ppoData.mlLongData2 = value;
            }
        }
        /// <summary>
        /// The card that raised the command.
        /// </summary>
        public IEdmCard6 EpdmCard { get { return m_epdmCard; } }
        /// <summary>
        /// The configuration names passed with the command.
        /// </summary>
        public IEdmStrLst5 EpdmConfigurationNames { get { return m_epdmConfigurationNames; } }
        /// <summary>
        /// The card variables passed with the command.
        /// </summary>
        public IEdmEnumeratorVariable8 EpdmVariables { get { return m_epdmVariables; } }
        /// <summary>
        /// Specifies the file, the <see cref="CylaNor.SDK.EPDM.AddIn.CardArguments"/> draw
        /// upon when <see cref="IEpdmCommandArguments.CommandType"/> equals
        /// <see cref="EdmLib.EdmCmdType.EdmCmd_Card"/> or <see cref="EdmLib.EdmCmdType.EdmCmd_CardButton"/>,
        /// if the file given. Otherwise zero.
        /// </summary>
        public int FileId { get { return m_fileId; } }
        /// <summary>
        /// If <see cref="FileId"/> is nonzero, the file it refers to; otherwise <see cref="System.String.Empty"/>.
        /// </summary>
        public string FilePath { get { return m_filePath; } }
        /// <summary>
        /// Specifies the folder, the <see cref="CylaNor.SDK.EPDM.AddIn.CardArguments"/> draw
        /// upon when <see cref="IEpdmCommandArguments.CommandType"/> equals
        /// <see cref="EdmLib.EdmCmdType.EdmCmd_Card"/> or <see cref="EdmLib.EdmCmdType.EdmCmd_CardButton"/>.
        /// Otherwise zero.
        /// </summary>
        public int FolderId { get { return m_folderId; } }
        /// <summary>
        /// The folder path of the card; <see cref="System.String.Empty"/> if none is given.
        /// </summary>
        public string FolderPath { get { return m_folderPath; } }
        /// <summary>
        /// Gets true, if the card is part of the result lis in a search card; otherwise false.
        /// </summary>
        public bool IsDataCardUsedInSearchContext { get { return m_isDataCardUsedInSearchContext; } }
        /// <summary>
        /// If <see cref="FileId"/> is nonzero, the id of the folder containing the file; otherwise zero.
        /// </summary>
        public int ParentFolderId { get { return m_parentFolderId; } }
        #region private members

        private bool m_isDataCardUsedInSearchContext;
		/// <summary>The card id</summary>
		private int m_cardId;
		/// <summary>The card type</summary>
		private EdmLib.EdmCardType m_cardType;

		#endregion
    }
}
