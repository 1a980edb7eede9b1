// Stand-in of the SOLIDWORKS PDM interop assembly (EdmLib), not the real thing: the enums that the
// project uses. Values agree with the callers: EdmCmdData_Helper switches on command numbers
// (by name Menu = 1, PreState = 9, PostState = 10, CardButton = 37; the others raw), flags tested
// with & are distinct bits, and where two names stand for one thing they share a value.
namespace EdmLib
{
    public enum EdmCmdType
    {
        EdmCmd_Menu = 1,
        EdmCmd_PreAdd = 3,
        EdmCmd_PostAdd = 4,
        EdmCmd_PreLock = 5,
        EdmCmd_PostLock = 6,
        EdmCmd_PreUnlock = 7,
        EdmCmd_PostUnlock = 8,
        EdmCmd_PreState = 9,
        EdmCmd_PostState = 10,
        EdmCmd_PreDelete = 11,
        EdmCmd_PostDelete = 12,
        EdmCmd_PreUndoLock = 13,
        EdmCmd_PostUndoLock = 14,
        EdmCmd_PreGet = 15,
        EdmCmd_PostGet = 16,
        EdmCmd_PreAddFolder = 17,
        EdmCmd_PostAddFolder = 18,
        EdmCmd_PreRenameFolder = 19,
        EdmCmd_PostRenameFolder = 20,
        EdmCmd_PreDeleteFolder = 21,
        EdmCmd_PostDeleteFolder = 22,
        EdmCmd_PreCopy = 23,
        EdmCmd_PostCopy = 24,
        EdmCmd_PreShare = 25,
        EdmCmd_PostShare = 26,
        EdmCmd_PreMove = 27,
        EdmCmd_PostMove = 28,
        EdmCmd_PreRename = 29,
        EdmCmd_PostRename = 30,
        EdmCmd_PreCopyFolder = 31,
        EdmCmd_PostCopyFolder = 32,
        EdmCmd_PreMoveFolder = 33,
        EdmCmd_PostMoveFolder = 34,
        EdmCmd_PreLabel = 35,
        EdmCmd_PostLabel = 36,
        EdmCmd_CardButton = 37,
        EdmCmd_CardInput = 38,
        EdmCmd_CardListSrc = 39,
        EdmCmd_Card = 40,
        EdmCmd_CardVariableChange = 41,
        EdmCmd_CardVariableDblClick = 42,
        EdmCmd_InstallAddIn = 43,
        EdmCmd_UninstallAddIn = 44,
        EdmCmd_SerialNo = 45,
        EdmCmd_TaskSetup = 46,
        EdmCmd_TaskSetupButton = 47,
        EdmCmd_TaskRun = 48,
        EdmCmd_TaskLaunch = 49,
        EdmCmd_TaskLaunchButton = 50,
        EdmCmd_TaskDetails = 51,
        EdmCmd_PreLabelAddItem = 52,
        EdmCmd_PostLabelAddItem = 53,
        EdmCmd_PreLabelDelete = 54,
        EdmCmd_PostLabelDelete = 55,
        EdmCmd_PreLabelModify = 56,
        EdmCmd_PostLabelModify = 57,
    }

    public enum EdmMBoxType
    {
        EdmMbt_OK = 0,
        EdmMbt_OKOnly = 0,
    }

    public enum EdmObjectType
    {
        EdmObject_File = 1,
        EdmObject_Folder = 2,
        EdmObject_BOM = 3,
        EdmObject_Card = 4,
        EdmObject_Variable = 5,
        EdmObject_Workflow = 6,
    }

    public enum EdmUtility
    {
        EdmUtil_UserMgr = 1,
        EdmUtil_WfMgr = 2,
        EdmUtil_Workflow = 2,
        EdmUtil_VariableMgr = 3,
        EdmUtil_Variable = 3,
        EdmUtil_TemplateMgr = 4,
        EdmUtil_RevisionMgr = 5,
        EdmUtil_RevisionNumber = 5,
        EdmUtil_BomMgr = 6,
        EdmUtil_History = 7,
        EdmUtil_AddCustomRefs = 8,
    }

    /// <summary>
    /// Only two of the interop menu flags are named; AddCmd takes the flags as an int, so any other
    /// flag would go in as raw bits.
    /// </summary>
    public enum EdmMenuFlags
    {
        EdmMenu_Nothing = 0,
        EdmMenu_Administrative = 1,
    }

    public enum EdmTaskStatus
    {
        EdmTaskStat_Running = 1,
        EdmTaskStat_SuspensionRequested = 2,
        EdmTaskStat_DoneOK = 3,
        EdmTaskStat_DoneFailed = 4,
    }

    public enum EdmPageButton
    {
        EdmPbut_OK = 1,
        EdmPbut_Cancel = 2,
    }

    public enum EdmCardType
    {
        FileCard = 1,
        FolderCard = 2,
    }

    public enum EdmVariableType
    {
        EdmVarType_Text = 1,
        EdmVarType_Int = 2,
        EdmVarType_Float = 3,
        EdmVarType_Date = 4,
        EdmVarType_Bool = 5,
    }

    public enum EdmVariableFlags
    {
        EdmVarFlags_Mandatory = 1,
        EdmVarFlags_Unique = 2,
        EdmVarFlags_AlwaysFilesNameVersionLess = 4,
        EdmVarFlags_VersionLessUseNewestVersion = 8,
    }

    public enum EdmRevComponentFlag
    {
        EdmRevComponentFlag_StringList = 1,
        EdmRevComponentFlag_FormatString = 2,
    }

    /// <summary>
    /// Only the simple flag is named here; the interop enum has more lock flags, which would have
    /// to be passed as raw ints.
    /// </summary>
    public enum EdmLockFlag
    {
        EdmLock_Simple = 0,
    }

    public enum EdmUnlockFlag
    {
        EdmUnlock_Simple = 0,
    }

    public enum EdmRightFlags
    {
        EdmRight_Lock = 1,
    }

    /// <summary>
    /// Declares no members, unlike the interop enum, which names the button states; a value can
    /// only be made by casting an int, as in (EdmButtonState)0.
    /// </summary>
    public enum EdmButtonState
    {
    }

    /// <summary>
    /// Empty here, while the interop enum names the kinds of BOM column; a caller of
    /// EdmBomCell.GetVar can only pass a cast int.
    /// </summary>
    public enum EdmBomColumnType
    {
    }
}
