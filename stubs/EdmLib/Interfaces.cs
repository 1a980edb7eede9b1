// Stand-in of the SOLIDWORKS PDM interop assembly (EdmLib), not the real thing: the interfaces
// that the project calls, with the members it calls, written from its callers. They are COM
// interfaces so that callers may leave out `ref` on `ref object` parameters; the in-memory vault
// classes beside this file implement them.
using System;
using System.Runtime.InteropServices;

namespace EdmLib
{
    /// <summary>
    /// These GUIDs are not the interface IDs of the real interop assembly, so an object handed out
    /// by a real PDM host cannot be cast to these types. Only the in-memory vault classes implement
    /// them.
    /// </summary>
    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000001"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmPos5
    {
        bool IsNull { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000002"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmStrLst5
    {
        IEdmPos5 GetHeadPosition();
        string GetNext(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000003"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface EdmStrLst5 : IEdmStrLst5
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000004"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmAddIn5
    {
        void GetAddInInfo(ref EdmAddInInfo poInfo, IEdmVault5 poVault, IEdmCmdMgr5 poCmdMgr);
        void OnCmd(ref EdmCmd poCmd, ref EdmCmdData[] ppoData);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000005"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmCmdMgr5
    {
        void AddHook(EdmCmdType eCmdType, object poFilter = null);
        void AddToolbarImage(int lImageID, int lButtonCount, EdmButtonState eButtonState, bool bIsIcon, bool bIsHandle, int lBackgroundColorRGB, int lImageResourceID);
        void AddCmd(int lCmdID, string bsMenuString, int lEdmMenuFlags, string bsStatusBarHelp, string bsToolbarToolTip, int lButtonIndex, int lToolbarImageID);
    }

    /// <summary>
    /// Declares only the members the project calls; login methods of the real interface, such as
    /// LoginAuto, are absent, so nothing here can log in.
    /// </summary>
    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000006"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVault5
    {
        string Name { get; }
        string RootFolderPath { get; }
        IEdmFolder5 RootFolder { get; }
        bool IsLoggedIn { get; }
        object GetObject(EdmObjectType eType, int lObjectID);
        IEdmFile5 GetFileFromPath(string bsFilePath, out IEdmFolder5 ppoRetParentFolder);
        IEdmFolder5 GetFolderFromPath(string bsFolderPath);
        IEdmDictionary5 GetDictionary(string bsName, bool bCreate);
        /// <summary>
        /// Returns nothing here, while the interop MsgBox returns the button the user pressed, so a
        /// caller of this stub cannot branch on the answer.
        /// </summary>
        void MsgBox(int hParentWnd, string bsMsg, EdmMBoxType eType, string bsCaption);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000007"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVault7 : IEdmVault5
    {
        object CreateUtility(EdmUtility eType);
        void GetVaultViews(out EdmViewInfo[] ppoViews, bool bOnlyLocalViews);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000008"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVault11 : IEdmVault7
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000009"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVault12 : IEdmVault11
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000000A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmDictionary5
    {
        bool StringGetAt(string bsKey, out string pbsValue);
        void StringSetAt(string bsKey, string bsValue);
        void StringRemoveAt(string bsKey);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000000B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUser5
    {
        int ID { get; }
        string Name { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000000C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUser7 : IEdmUser5
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000000D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUser9 : IEdmUser7
    {
        void GetGroupMemberships(out object[] ppoGroups);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000000E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserGroup5
    {
        int ID { get; }
        string Name { get; }
        IEdmPos5 GetFirstUserPosition();
        IEdmUser5 GetNextUser(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000000F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserGroup7 : IEdmUserGroup5
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000010"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserGroup8 : IEdmUserGroup7
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000011"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserMgr5
    {
        IEdmPos5 GetFirstUserPosition();
        IEdmUser5 GetNextUser(IEdmPos5 poPos);
        IEdmPos5 GetFirstUserGroupPosition();
        IEdmUserGroup5 GetNextUserGroup(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000012"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserMgr7 : IEdmUserMgr5
    {
        IEdmUser5 GetLoggedInUser();
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000013"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserMgr8 : IEdmUserMgr7
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000014"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmUserMgr9 : IEdmUserMgr8
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000015"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmFolder5
    {
        int ID { get; }
        string Name { get; }
        string LocalPath { get; }
        IEdmPos5 GetFirstFilePosition();
        IEdmFile5 GetNextFile(IEdmPos5 poPos);
        IEdmPos5 GetFirstSubFolderPosition();
        IEdmFolder5 GetNextSubFolder(IEdmPos5 poPos);
        IEdmFile5 GetFile(string bsFileName);
        int AddFile(int hParentWnd, string bsSrcPath, string bsNewFileName = "", int lEdmAddFlags = 0);
        void DeleteFile(int hParentWnd, int lFileID, bool bDeleteLocalCopy = false);
        IEdmFolder5 CreateFolderPath(string bsFolderPath, int hParentWnd = 0);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000016"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmFolder6 : IEdmFolder5
    {
        object GetCard(string bsExtension);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000017"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmFolder7 : IEdmFolder6
    {
        bool HasRightsEx(int lEdmRightFlags, int lFileID);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000018"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmFile5
    {
        int ID { get; }
        string Name { get; }
        int CurrentVersion { get; }
        bool IsLocked { get; }
        IEdmUser5 LockedByUser { get; }
        int LockedByUserID { get; }
        IEdmFolder5 LockedInFolder { get; }
        int LockedInFolderID { get; }
        string LockedOnComputer { get; }
        IEdmVault5 Vault { get; }
        string GetLocalPath(int lFolderID);
        int GetLocalVersionNo(ref object poPathOrFolderID);
        IEdmStrLst5 GetConfigurations(ref object poVersion);
        /// <summary>
        /// Declared here to return IEdmEnumeratorVariable8, where the interop method returns
        /// IEdmEnumeratorVariable5; against this stub, a caller gets the derived interface without
        /// a cast.
        /// </summary>
        IEdmEnumeratorVariable8 GetEnumeratorVariable(string bsCfgName = "");
        IEdmReference5 GetReferenceTree(int lFolderID, int lVersion = 0);
        void LockFile(int lFolderID, int hParentWnd, int lEdmLockFlags = 0);
        void UnlockFile(int hParentWnd, string bsComment, int lEdmUnlockFlags = 0, object poIEdmRefCallback = null);
        void UndoLockFile(int hParentWnd, bool bRemoveLocalCopy = false);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000019"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmFile7 : IEdmFile5
    {
        void GetDerivedBOMs(out EdmBomInfo[] ppoBoms);
        EdmBomView GetComputedBOM(object oBomLayoutName, int lVersionNo, string bsConfiguration, int lEdmBomFlags);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000001A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmFile8 : IEdmFile7
    {
        IEdmPos5 GetFirstFolderPosition();
        IEdmFolder5 GetNextFolder(IEdmPos5 poPos);
        void GetFileCopy(int hParentWnd, ref object poVersionNo, ref object poPathOrFolderID, int lEdmGetFlags = 0, string bsSelectConfig = "");
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000001B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmEnumeratorVersion5
    {
        IEdmPos5 GetFirstRevisionPosition();
        IEdmRevision5 GetNextRevision(IEdmPos5 poPos);
        IEdmVersion5 GetVersion(int lVersionNo);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000001C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVersion5
    {
        IEdmPos5 GetFirstRevisionPosition();
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000001D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmRevision5
    {
        string Name { get; }
        int VersionNo { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000001E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmEnumeratorCustomReference6
    {
        void AddReference2(int lFileID, int lFolderID, int lCount);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000001F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmAddCustomRefs
    {
        void AddReferencesPath(int lParentFileID, ref string[] ppoPaths);
        void CreateTree(int lEdmCreateReferenceFlags);
        void CreateReferences();
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000020"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmReference5
    {
        IEdmFile5 File { get; }
        IEdmFolder5 Folder { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000021"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmReference7 : IEdmReference5
    {
        IEdmPos5 GetFirstChildPosition2(ref string pbsProjectName, bool bTop, bool bRecursive, int lEdmRefFlags, int lVersion);
        IEdmReference5 GetNextChild(IEdmPos5 poPos);
        IEdmPos5 GetFirstParentPosition2(int lVersion, bool bRecursive, int lEdmRefFlags);
        IEdmReference5 GetNextParent(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000022"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmReference10 : IEdmReference7
    {
        string FoundPath { get; }
        IEdmPos5 GetFirstChildPosition3(ref string pbsProjectName, bool bTop, bool bRecursive, int lEdmRefFlags, string bsSearchPath, int lVersion);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000023"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmEnumeratorVariable8
    {
        bool GetVar(string bsVarName, string bsCfgName, out object poRetValue);
        void SetVar(string bsVarName, string bsCfgName, ref object poValue, bool bOnlyIfPartOfCard = false);
        void Flush();
        void CloseFile(bool bFlush);
        void GetVersionVars(object oVersion, int lFolderID, out object[] ppoVariables, out string[] ppoConfigurations, ref EdmGetVarData poData);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000024"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmEnumeratorVariable9 : IEdmEnumeratorVariable8
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000025"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVariableValue6
    {
        string VariableName { get; }
        object GetValue(string bsCfgName);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000026"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVariable5
    {
        int ID { get; }
        string Name { get; }
        EdmVariableType VariableType { get; }
        int Flags { get; }
        IEdmPos5 GetFirstAttributePosition(string bsCardName);
        IEdmAttribute5 GetNextAttribute(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000027"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmAttribute5
    {
        string Name { get; }
        string BlockName { get; }
        string Extensions { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000028"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVariableMgr6
    {
        IEdmPos5 GetFirstVariablePosition();
        IEdmVariable5 GetNextVariable(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000029"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmVariableMgr7 : IEdmVariableMgr6
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000002A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmWorkflowMgr6
    {
        IEdmPos5 GetFirstWorkflowPosition();
        IEdmWorkflow6 GetNextWorkflow(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000002B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmWorkflow6
    {
        int ID { get; }
        string Name { get; }
        IEdmPos5 GetFirstStatePosition();
        IEdmState6 GetNextState(IEdmPos5 poPos);
        IEdmPos5 GetFirstTransitionPosition();
        IEdmTransition6 GetNextTransition(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000002C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmState6
    {
        int ID { get; }
        string Name { get; }
        int WorkflowID { get; }
        IEdmVault5 Vault { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000002D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmTransition6
    {
        int ID { get; }
        string Name { get; }
        int WorkflowID { get; }
        int FromStateID { get; }
        int ToStateID { get; }
        IEdmState6 FromState { get; }
        IEdmState6 ToState { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000002E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmTransition9 : IEdmTransition6
    {
        IEdmVault5 Vault { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000002F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmTaskProperties
    {
        int TaskFlags { get; set; }
        string TaskName { get; }
        string TaskGUID { get; }
        object GetValEx(string bsValName);
        void SetValEx(string bsValName, object oValue);
        void SetSetupPages(EdmTaskSetupPage[] ppoPages);
        void SetMenuCmds(EdmTaskMenuCmd[] ppoCmds);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000030"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmTaskInstance
    {
        string TaskName { get; }
        string TaskGUID { get; }
        string InstanceGUID { get; }
        object GetValEx(string bsValName);
        void SetValEx(string bsValName, object oValue);
        void SetStatus(EdmTaskStatus eStatus, int lHRESULT = 0, string bsCustomMsg = null, object poNextTaskVariables = null, string bsExtraInfo = null);
        void SetProgressRange(int lMax, int lPos, string bsDocStr = null);
        void SetProgressPos(int lPos, string bsDocStr = null);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000031"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmCard6
    {
        int ID { get; }
        string Name { get; }
        EdmCardType CardType { get; }
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000032"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmTemplateMgr5
    {
        IEdmPos5 GetFirstTemplatePosition();
        IEdmTemplate53 GetNextTemplate(IEdmPos5 poPos);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000033"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmTemplate53
    {
        string GetMenuString();
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000034"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmHistory
    {
        void AddFile(int lFileID);
        void GetHistory(ref EdmHistoryItem[] ppoRetHistory, int lEdmHistoryTypes);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000035"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmRevisionMgr2
    {
        void GetRevisionNumbers(object poIDs, out EdmRevNo[] ppoRevNos);
        int GetRevisionNumberIDFromFile(int lFileID, out bool pbDefaultExpired);
        void GetRevisionNumberComponents2(int lComponentID, out EdmRevComponent2[] ppoComponents);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000036"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmBomMgr
    {
        void GetBomLayouts(out EdmBomLayout[] ppoLayouts);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000037"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEdmBom
    {
        string Name { get; }
        EdmBomView GetView(int lVersionNo);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000038"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface EdmBom : IEdmBom
    {
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-000000000039"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface EdmBomView
    {
        void GetColumns(out EdmBomColumn[] ppoColumns);
        void GetRows(out object[] ppoRows);
    }

    [ComImport, Guid("5E1B7A00-0000-4000-8000-00000000003A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface EdmBomCell
    {
        string GetPathName();
        void GetVar(int lVariableID, EdmBomColumnType eColumnType, out object poValue, out object poComputedValue, out string pbsComputedText, out bool pbIsComputed);
    }
}
