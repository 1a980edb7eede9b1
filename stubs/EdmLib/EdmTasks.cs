// Stand-in of the SOLIDWORKS PDM host, not the real thing: task properties (what a task's setup
// stores), task instances (one run of a task, sharing the task's values) and the command manager
// that GetAddInInfo registers with. Each records what the add-in hands it, for tests and the host.
using System;
using System.Collections.Generic;

namespace EdmLib
{
    public class EdmTaskProperties : IEdmTaskProperties
    {
        public EdmTaskProperties(string taskName, string taskGuid)
        {
            TaskName = taskName;
            TaskGUID = taskGuid;
        }

        public int TaskFlags { get; set; }
        public string TaskName { get; }
        public string TaskGUID { get; }
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        public EdmTaskSetupPage[] SetupPages { get; private set; }
        public EdmTaskMenuCmd[] MenuCmds { get; private set; }

        public object GetValEx(string bsValName)
        {
            object value;
            return Values.TryGetValue(bsValName, out value) ? value : null;
        }

        public void SetValEx(string bsValName, object oValue) { Values[bsValName] = oValue; }
        public void SetSetupPages(EdmTaskSetupPage[] ppoPages) { SetupPages = ppoPages; }
        public void SetMenuCmds(EdmTaskMenuCmd[] ppoCmds) { MenuCmds = ppoCmds; }
    }

    public class EdmTaskInstance : IEdmTaskInstance
    {
        private readonly EdmTaskProperties m_task;

        public EdmTaskInstance(EdmTaskProperties task)
        {
            m_task = task;
        }

        public string TaskName { get { return m_task.TaskName; } }
        public string TaskGUID { get { return m_task.TaskGUID; } }
        public string InstanceGUID { get; } = Guid.NewGuid().ToString("B").ToUpperInvariant();
        /// <summary>Every status set, in order.</summary>
        public List<EdmTaskStatus> Statuses { get; } = new List<EdmTaskStatus>();
        public string CustomMessage { get; private set; }
        public string ExtraInfo { get; private set; }
        public object NextTaskVariables { get; private set; }
        public int ProgressMax { get; private set; }
        public int ProgressPos { get; private set; }
        /// <summary>Every progress text reported, in order.</summary>
        public List<string> ProgressTexts { get; } = new List<string>();

        public object GetValEx(string bsValName) { return m_task.GetValEx(bsValName); }
        public void SetValEx(string bsValName, object oValue) { m_task.SetValEx(bsValName, oValue); }

        /// <summary>
        /// lHRESULT is ignored, and each call only appends the status and replaces the message,
        /// next-task variables and extra info, where PDM takes the result code with the status it
        /// reports for the task.
        /// </summary>
        public void SetStatus(EdmTaskStatus eStatus, int lHRESULT = 0, string bsCustomMsg = null, object poNextTaskVariables = null, string bsExtraInfo = null)
        {
            Statuses.Add(eStatus);
            CustomMessage = bsCustomMsg;
            NextTaskVariables = poNextTaskVariables;
            ExtraInfo = bsExtraInfo;
        }

        public void SetProgressRange(int lMax, int lPos, string bsDocStr = null)
        {
            ProgressMax = lMax;
            SetProgressPos(lPos, bsDocStr);
        }

        public void SetProgressPos(int lPos, string bsDocStr = null)
        {
            ProgressPos = lPos;
            if (bsDocStr != null) ProgressTexts.Add(bsDocStr);
        }
    }

    /// <summary>Records the hooks, menu commands and toolbar images an add-in registers.</summary>
    public class EdmCmdMgr : IEdmCmdMgr5
    {
        public class Command
        {
            public int CmdID;
            public string MenuString;
            public int MenuFlags;
            public string StatusBarHelp;
            public string ToolbarToolTip;
            public int ButtonIndex;
            public int ToolbarImageID;
        }

        public class ToolbarImage
        {
            public int ImageID;
            public int ButtonCount;
            public EdmButtonState ButtonState;
            public bool IsIcon;
            public bool IsHandle;
            public int BackgroundColorRGB;
            public int ImageResourceID;
        }

        public List<EdmCmdType> Hooks { get; } = new List<EdmCmdType>();
        public List<Command> Commands { get; } = new List<Command>();
        public List<ToolbarImage> ToolbarImages { get; } = new List<ToolbarImage>();

        public void AddHook(EdmCmdType eCmdType, object poFilter = null) { Hooks.Add(eCmdType); }

        public void AddToolbarImage(int lImageID, int lButtonCount, EdmButtonState eButtonState, bool bIsIcon, bool bIsHandle, int lBackgroundColorRGB, int lImageResourceID)
        {
            ToolbarImages.Add(new ToolbarImage
            {
                ImageID = lImageID, ButtonCount = lButtonCount, ButtonState = eButtonState, IsIcon = bIsIcon,
                IsHandle = bIsHandle, BackgroundColorRGB = lBackgroundColorRGB, ImageResourceID = lImageResourceID
            });
        }

        public void AddCmd(int lCmdID, string bsMenuString, int lEdmMenuFlags, string bsStatusBarHelp, string bsToolbarToolTip, int lButtonIndex, int lToolbarImageID)
        {
            Commands.Add(new Command
            {
                CmdID = lCmdID, MenuString = bsMenuString, MenuFlags = lEdmMenuFlags, StatusBarHelp = bsStatusBarHelp,
                ToolbarToolTip = bsToolbarToolTip, ButtonIndex = lButtonIndex, ToolbarImageID = lToolbarImageID
            });
        }
    }
}
