// Stand-in of the SOLIDWORKS PDM interop assembly (EdmLib), not the real thing: the structs that the
// project uses, with the fields it reads and writes.
namespace EdmLib
{
    public struct EdmCmd
    {
        public EdmCmdType meCmdType;
        public int mlCmdID;
        public int mlParentWnd;
        public object mpoVault;
        public object mpoExtra;
        public string mbsComment;
        public int mbCancel;
    }

    public struct EdmCmdData
    {
        public int mlObjectID1;
        public int mlObjectID2;
        public int mlObjectID3;
        public int mlLongData1;
        public int mlLongData2;
        public string mbsStrData1;
        public string mbsStrData2;
        public string mbsStrData3;
        public object mpoExtra;
    }

    public struct EdmAddInInfo
    {
        public string mbsAddInName;
        public string mbsCompany;
        public string mbsDescription;
        public int mlAddInVersion;
        public int mlRequiredVersionMajor;
        public int mlRequiredVersionMinor;
    }

    public struct EdmSelItem
    {
        public int mlDocID;
        public int mlProjID;
    }

    public struct EdmSelItem2
    {
        public EdmObjectType meType;
        public int mlID;
        public int mlProjectID;
    }

    public struct EdmTaskSetupPage
    {
        public string mbsPageName;
        public int mlPageHwnd;
        public object mpoPageImpl;
    }

    public struct EdmTaskMenuCmd
    {
        public string mbsMenuString;
        public string mbsStatusBarHelp;
        public int mlCmdID;
        public int mlEdmMenuFlags;
    }

    public struct EdmBomInfo
    {
        public int mlBomID;
        public string mbsBomName;
    }

    public struct EdmBomColumn
    {
        public string mbsCaption;
        public int mlVariableID;
        public EdmBomColumnType meType;
    }

    public struct EdmBomLayout
    {
        public string mbsLayoutName;
    }

    public struct EdmGetVarData
    {
        public int mlVersion;
        public string mbsRevision;
        public string mbsState;
    }

    public struct EdmViewInfo
    {
        public string mbsVaultName;
        public string mbsViewID;
    }

    /// <summary>
    /// This stub leaves it empty, unlike EdmLib's EdmHistoryItem, which carries fields for each
    /// history entry.
    /// </summary>
    public struct EdmHistoryItem
    {
    }

    public struct EdmRevNo
    {
        public int mlRevNoID;
        public string mbsRevNoName;
        public string mbsData;
    }

    public struct EdmRevCounter
    {
        public string mbsComponentName;
        public int mlCounter;
    }

    public struct EdmRevComponent2
    {
        public int mlComponentID;
        public string mbsComponentName;
        public int mlInitialCounter;
        public int mlEdmRevComponentFlags;
        public string mbsData;
    }
}
