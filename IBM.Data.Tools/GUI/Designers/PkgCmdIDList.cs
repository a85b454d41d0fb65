using System;
using System.CodeDom;
using System.CodeDom.Compiler;


using System.ComponentModel;


using System.Windows.Forms;

using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;


using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// PkgCmdIDList.CS - Provides the command IDs for the designers. 
    /// It supports additional commands in the main menu (common to all designers) and context menu (specific to inidividual components).
    /// </summary>
    internal class PkgCmdIDList
    {
        // Define the list of a set commands. 
        public const uint TableDesignerToolbar = 0x100;
        /// <summary>
        /// Designer toolbar IDs step by 0x100. The last three use smaller steps to fit between
        /// 0x700 and 0x800.
        /// </summary>
        public const uint ViewDesignerToolbar = 0x200;
        public const uint ProcedureDesignerToolbar = 0x300;
        public const uint DataViewDesignerToolbar = 0x400;
        public const uint ScriptViewDesignerToolbar = 0x500;
        public const uint CmdConsoleDesignerToolbar = 0x550;
        public const uint OLEDBUDFDesignerToolbar = 0x700;
        public const uint WSFunctionDesignerToolbar = 0x750;
        public const uint FunctionDesignerToolbar = 0x760;
        public const uint DataWebSvceDesignerToolbar = 0x780;

        public const uint cmdidXSRDB2 = 0x900;


        //New Database
        public const uint cmdidNewDB2Database = 0x1029;
        /// <summary>
        /// The drop command directly follows the new-database command at 0x1029.
        /// </summary>
        public const uint cmdidDropDB2Database = 0x1030;

        //DB2 Profiler Menu
        public const uint icmdEnableIBMPRofiler = 0x169;

        //DB2 Debug Menu
        public const uint icmdEnableIBMxLinq = 0x179;

        //The ID for the profile pages
        public const uint IDG_IBM_PROFILE = 0x1019;

        // Context Menu for the Table Designer
        public const uint cmdidTableColumnView = 0x201;
        /// <summary>
        /// Table context commands run from 0x201 to 0x208. The later designer groups continue the
        /// sequence without gaps.
        /// </summary>
        public const uint cmdidTableKeys = 0x202;
        public const uint cmdidTableIndexes = 0x203;
        public const uint cmdidTableXmlIndexes = 0x204;
        public const uint cmdidTableCheckConstraints = 0x205;

        public const uint cmdidTableTrigger = 0x206;
        public const uint cmdidTablePrivileges = 0x207;
        public const uint cmdidTableShowScript = 0x208;


        // Context Menu for the View Designer
        public const uint cmdidView = 0x209;
        /// <summary>
        /// This sequence jumps from 0x209 to 0x210, skipping 0x20A to 0x20F, and later groups keep
        /// that pattern. Values are written as hex, so 0x210 equals 528.
        /// </summary>
        public const uint cmdidViewTrigger = 0x210;
        public const uint cmdidViewPrivileges = 0x211;
        public const uint cmdidViewExecuteSQL = 0x212;
        public const uint cmdidViewCheckSyntax = 0x213;
        public const uint cmdidViewShowScript = 0x214;

        // Context Menu for the Procedure Designer
        public const uint cmdidProcedure = 0x215;
        public const uint cmdidProcedurePrivileges = 0x216;
        public const uint cmdidProcedureExecute = 0x217;
        public const uint cmdidProcedureStepInto = 0x218;
        public const uint cmdidProcedureCheckSyntax = 0x219;
        public const uint cmdidProcedureShowScript = 0x220;

        // Context Menu for the Data Designer
        public const uint cmdidDataView = 0x221;
        public const uint cmdidDataViewImport = 0x222;
        public const uint cmdidDataViewExport = 0x223;
        public const uint cmdidDataViweRefresh = 0x224;

        // Context Menu for the Script Designer
        public const uint cmdidScriptViewExecute = 0x225;
       
        // Context Menu for the OLEDB-UDF Designer
        public const uint cmdidOLEDBUDF = 0x226;
        public const uint cmdidOLEDBUDFFunctionData = 0x227;
        public const uint cmdidOLEDBUDFPrivileges = 0x228;
        public const uint cmdidOLEDBUDFShowScript = 0x229;

        // Context Menu for the WS-UDF Designer
        public const uint cmdidWSUDFMain = 0x230;
        public const uint cmdidWSUDFPrivileges = 0x231;
        public const uint cmdidWSUDFShowScript = 0x232;

        // Context Menu for the Function Designer 
        public const uint cmdidFunctionView = 0x233;
        public const uint cmdidFunctionPrivileges = 0x234;
        public const uint cmdidFunctionRun = 0x235;
        public const uint cmdidFunctionCheckSyntax = 0x236;
        public const uint cmdidFunctionShowScript = 0x237;

        // Context Menu for Data Web Service Widgets
        public const uint cmdidDWSInfoView = 0x238;
        public const uint cmdidWebServiceRun = 0x239;
        public const uint cmdidDWSShowScript = 0x240;

        // Context Menu for Command Console Widgets
        public const uint cmdidCmdConsoleExecute = 0x241;

        // Check Syntax for VS2005 Script Designer
        public const uint cmdidScriptCheckSyntax = 0x242;

        // Context Menu Groups
        public const uint ECMD_SHOWCONTEXTMENU = 102;

        /// <summary>
        /// These editor command IDs are small values in a separate range, so they share no value
        /// with the designer IDs above.
        /// </summary>
        public const uint CreateScheme = 0x0001;
        public const uint Reformat = 0x0002;
        public const uint ViewOutput = 0x0003;
        public const uint DataGridEditor = 0x0004;
        public const uint DebugXsl = 0x0005;
        public const uint InsertExpansion = 0x0006;
        public const uint SurroundWith = 0x0007;
        public const uint PasteSpecial = 0x0008;
        public const uint CanceViewOutput = 0x0009;
        /// <summary>
        /// Properties and AutoFormat are written in decimal, so they equal 0x0A and 0x14. Neither
        /// collides with 0x0032 to 0x0035, which are decimal 50 to 53.
        /// </summary>
        public const uint Properties = 10;
        public const uint AutoFormat = 20;
        public const uint LoadSchemas = 0x0032;
        public const uint ResetOptions = 0x0033;
        public const uint DispableAsyncCompletion = 0x0034;
        public const uint DebugOptions = 0x00035;

    }
}
