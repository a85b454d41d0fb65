// Stand-in for the package framework's VSConstants (Microsoft.VisualStudio): the HRESULTs, GUIDs,
// item ids and command ids that the add-in names, with the values the shell uses.
using System;

namespace Microsoft.VisualStudio
{
    public static class VSConstants
    {
        // HRESULTs
        public const int S_OK = 0;
        public const int S_FALSE = 1;
        public const int E_NOTIMPL = unchecked((int)0x80004001);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int E_POINTER = unchecked((int)0x80004003);
        public const int E_ABORT = unchecked((int)0x80004004);
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int DISP_E_MEMBERNOTFOUND = unchecked((int)0x80020003);
        public const int OLE_E_PROMPTSAVECANCELLED = unchecked((int)0x8004000C);
        public const int VS_E_PROJECTALREADYEXISTS = unchecked((int)0x80041FE0);
        public const int VS_E_INCOMPATIBLEDOCDATA = unchecked((int)0x80041FEA);

        // Hierarchy item ids
        public const uint VSITEMID_NIL = 0xFFFFFFFF;
        public const uint VSITEMID_ROOT = 0xFFFFFFFE;
        public const uint VSITEMID_SELECTION = 0xFFFFFFFD;

        public enum VSITEMID : uint
        {
            Nil = VSITEMID_NIL,
            Root = VSITEMID_ROOT,
            Selection = VSITEMID_SELECTION
        }

        // Editor factory creation flags (IVsEditorFactory.CreateEditorInstance)
        public const uint CEF_OPENFILE = 0x00000002;
        public const uint CEF_SILENT = 0x00000004;

        public static readonly Guid IID_IUnknown = new Guid("{00000000-0000-0000-C000-000000000046}");

        // Command sets and the command ids the add-in handles
        public static readonly Guid GUID_VSStandardCommandSet97 = new Guid("{5EFC7975-14BC-11CF-9B2B-00AA00573819}");
        public static readonly Guid VSStd2K = new Guid("{1496A755-94DE-11D0-8C3F-00C04FC2AAE2}");

        public enum VSStd97CmdID
        {
            Copy = 15,
            Cut = 16,
            Paste = 26,
            Refresh = 189,
            F1Help = 377
        }

        public enum VSStd2KCmdID
        {
            SHOWCONTEXTMENU = 102
        }

        // Selection element ids (IVsTrackSelectionEx / IVsMonitorSelection)
        public enum VSSELELEMID
        {
            SEID_UserContext = 5
        }

        // Logical views of an editor
        public static readonly Guid LOGVIEWID_Primary = Guid.Empty;
        public static readonly Guid LOGVIEWID_Debugging = new Guid("{7651A700-06E5-11D1-8EBD-00A0C90F26EA}");

        // Debug engine of managed code only
        public static readonly Guid CLSID_ComPlusOnlyDebugEngine = new Guid("449EC4CC-30D2-4032-9256-EE18EB41B62B");
    }
}
