using System.Linq;
using System.Collections.Generic;
using EdmLib;
using CylaNor.SDK.EPDM.Extensions;
using System.Windows.Forms;
using System.IO;
using System.Windows;
using CylaNor.SDK.EPDM.AddIn;
using Microsoft.Win32;
#pragma warning disable IDE1006, IDE0044, IDE0051, IDE0060

namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Specifies from where the <see cref="Card"/>, <see cref="CardButtonControl"/> and/or custom <see cref="CardXBaseControl"/>-based controls is called off.
    /// For more information, see <see cref="EdmLib.IEdmCard6.ShowFileCard"/>, <see cref="EdmLib.IEdmCard6.ShowFolderCard"/>, <see cref="EdmLib.IEdmCard6.ShowSearchCard"/>, 
    /// <see cref="EdmLib.IEdmCard6.ShowTemplateCard"/>, <see cref="EdmLib.IEdmCard6.ShowItemCard"/>, <see cref="EdmLib.IEdmCard6.ShowCutListFileCard"/> and <see cref="EdmLib.IEdmCard6.ShowContext"/>.
    /// </summary>
    /// <seealso cref="ICardButtonData"/>
    /// <seealso cref="CardArguments"/>
    /// <seealso cref="ComputeCardButtonAvailability"/>
    public enum CardButtonCallContext_e
    {
        /// <summary>
        /// None is zero, so a default-initialised value means no call context was given.
        /// </summary>
        None = 0,
        FileCard = 1,
        /// <summary>
        /// The folder card has two values, one for edit mode and one for view mode; group lists are
        /// only filled in edit mode.
        /// </summary>
        FolderCardEditMode = 2,
        FolderCardViewMode = 3,
        SearchCard = 4,
        TemplateCard = 5,
        CutListFileCard = 6,
        /// <summary>
        /// The numbers are explicit, so new contexts should take new numbers rather than shift the
        /// existing ones.
        /// </summary>
        ItemCard = 7,
    }

    /// <summary>
    /// Represents an abstaction layer for <see cref="CommandArguments"/> and  <see cref="CustomCommandArguments"/>.
    /// </summary>
    /// <seealso cref="CardButtonControl"/>
    public interface ICardButtonData
    {
        /// <summary>
        /// Name of the active card configuration, or <see cref="string.Empty"/> if the card does not provide its active configuration.
        /// </summary>
        string ActiveConfigurationName { get; }
        /// <summary>
        /// Underlying <see cref="EdmLib.IEdmCard6"/> instance of the <see cref="Card"/>, that calls the custom card button.
        /// </summary>
        EdmLib.IEdmCard6 Card { get; }
        /// <summary>
        /// Specifies from where the <see cref="Card"/>, <see cref="CardButtonControl"/> and/or custom <see cref="CardXBaseControl"/>-based controls is called off.
        /// For more information, see the enumeration <see cref="CardButtonCallContext_e"/>.
        /// </summary>
        CardButtonCallContext_e CardButtonCallContext { get; }
        /// <summary>
        /// Display name of the card button, added to <see cref="Card"/> via the API <see cref="EdmLib.IEdmCard6.AddCtrlCommand"/>.
        /// </summary>
        string CardButtonName { get; }
        /// <summary>
        /// For documents, the list of all predefiend configuration names.
        /// For other cards (e.g. folder card, etc.), the list is empty.
        /// </summary>
        List<string> ConfigurationNames { get; }
        /// <summary>
        /// If <see cref="CardButtonCallContext_e"/> is equal <see cref="CardButtonCallContext_e.FolderCardEditMode"/>, returns the list of all selected group names, otherwise empty.
        /// </summary>
        List<string> GroupNames { get; }
        /// <summary>
        /// If <see cref="CardButtonCallContext_e"/> is equal <see cref="CardButtonCallContext_e.FolderCardEditMode"/>, returns the list of all selected groups, otherwise empty.
        /// </summary>
        List<EdmLib.IEdmUserGroup8> Groups { get; }
        /// <summary>
        /// Underlying <see cref="EdmLib.IEdmFile8"/> instance of the <see cref="Card"/>, that calls the custom card button, 
        /// if this <see cref="Card"/> off <see cref="EdmLib.IEdmCard6.CardType"/> equals <see cref="EdmLib.EdmCardType.File"/>, 
        /// otherwise lets this property return <b>null</b>.
        /// </summary>
        EdmLib.IEdmFile8 PdmFile { get; }
        /// <summary>
        /// Underlying <see cref="EdmLib.IEdmFolder7"/> instance of the <see cref="Card"/>, that calls the custom card button, 
        /// if this <see cref="Card"/> off <see cref="EdmLib.IEdmCard6.CardType"/> equals <see cref="EdmLib.EdmCardType.Folder"/>, 
        /// otherwise lets this property return <b>null</b>.
        /// </summary>
        EdmLib.IEdmFolder7 PdmFolder { get; }
        /// <summary>
        /// Currently logged in <see cref="EdmLib.IEdmUser9"/> of <see cref="Vault"/>.
        /// </summary>
        EdmLib.IEdmUser9 User { get; }
        /// <summary>
        /// Username of <see cref="User"/>.
        /// </summary>
        string UserName { get; }
        /// <summary>
        /// Variables of the active <see cref="ActiveConfigurationName"/> of the <see cref="Card"/>.
        /// </summary>
        EdmLib.IEdmEnumeratorVariable8 VariableEnum { get; }
        /// <summary>
        /// Currently logged in <see cref="EdmLib.IEdmVault11"/>.
        /// </summary>
        EdmLib.IEdmVault11 Vault { get; }
        /// <summary>
        /// Name of <see cref="Vault"/>.
        /// </summary>
        string VaultName { get; }
    }
}
