/*
 * Wraps DB2Trace calls for the component SQLT_VSAI identifies. Each pd method packs a function
 * number into a 32-bit trace id. When the cached IsVsaiDb2TraceOn flag is set, it passes that id
 * and up to seven type, size and data triples to the matching DB2Trace entry, exit or data call.
 * pdApi methods tag ids as external API calls and pdFnc methods as internal functions; the
 * int-based FncEntry, FncData and FncRetcode forward to the pdFnc ones. The flag stays false until
 * initVsai_CheckDB2Trace runs, so earlier trace calls do nothing.
 */
using System;
using System.Resources;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Utilities.Common
{
    public partial class VsaiDB2Trace
    {

        /// <summary>
        /// Values for ECF_ID_PACK's three-bit category field. VSAI_API_ID uses the external value
        /// and VSAI_FNC_ID the internal one, which is what keeps API and function traces with the
        /// same number apart.
        /// </summary>
        private static uint ECF_ID_CAT_INTERNAL_API = 2;
        private static uint ECF_ID_CAT_EXTERNAL_API = 3;

        /// <summary>
        /// Product and component values packed into the top bits of every id. SQLT_VSAI is also the
        /// component whose trace state initVsai_CheckDB2Trace asks for.
        /// </summary>
        private static uint PROD_DB2 = 3;
        private static uint SQLT_VSAI = 192;

        /// <summary>
        /// Type tags passed with each data object as its t argument; the FncData overloads below
        /// use PD_TYPE_UINT, PD_TYPE_BOOL and PD_TYPE_STRING. These are writable public statics, so
        /// an assignment anywhere changes the tag that every later call sends.
        /// </summary>
        public static uint PD_TYPE_PTR = 1;
        public static uint PD_TYPE_UINT = 3;
        public static uint PD_TYPE_HEXDUMP = 4;
        public static uint PD_TYPE_STRING = 6;
        public static uint PD_TYPE_SINT = 13;
        public static uint PD_TYPE_BOOL = 34;
        public static uint PD_TYPE_DECIMAL = 35;

        /// <summary>
        /// The probe number a record of that severity is traced under.
        /// </summary>
        public enum Severity
        {
            ERROR = 1
        }
        /// <summary>
        /// Trace function ids of the DB2 provider's constraint and connection classes, after the
        /// numbers the other functions use.
        /// </summary>
        public enum Function
        {
            /// <summary>
            /// The members after this one count up from it: Constraint_GetConstraintCode is 971,
            /// ConstraintI_GetConstraintCode is 972 and DataConnDB2_ServerTypeVersionStr is 973.
            /// </summary>
            Constraint_GetDbObjectDetails = 970,
            Constraint_GetConstraintCode,
            ConstraintI_GetConstraintCode,
            DataConnDB2_ServerTypeVersionStr
        }
        /// <summary>
        /// Public and writable, so code can also set it directly. Every pd method reads it on each
        /// call, so a change takes effect at the next call.
        /// </summary>
        public static Boolean IsVsaiDb2TraceOn = false;
        public static void initVsai_CheckDB2Trace()
        {
            // DB2Trace.VSAI_CheckDB2Trace runs before the IsTraceOn query. The answer is cached
            // here and used by every later trace call until this method runs again.
            DB2Trace.VSAI_CheckDB2Trace();
            IsVsaiDb2TraceOn = DB2Trace.IsTraceOn(SQLT_VSAI);
        }
        /// <summary>
        /// Returns the cached flag without asking DB2Trace again.
        /// </summary>
        public static Boolean IsVsaiTraceOn()
        {
            return IsVsaiDb2TraceOn;
        }

        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            // Fields from low bits to high: func in bits 0 to 15, cat from bit 16, comp from bit
            // 19 and prod from bit 27. They are OR-ed without masking, so a func above 65535, a
            // cat above 7 or a comp above 255 spills into the next field. Example for
            // VSAI_API_ID(970): 970 | (3<<16 = 196608) | (192<<19 = 100663296) | (3<<27 =
            // 402653184) = 503514058.
            return func | (cat << 16) | (comp << 19) | (prod << 27);
        }
        // Useful macros to help the convienence and conversion from C/C++ interface
        internal static uint VSAI_API_ID(uint fnc)
        {
            // The same fnc yields a different id here than in VSAI_FNC_ID, because only the
            // category differs. VSAI_FNC_ID(970) packs category 2 (131072) and gives 503448522.
            return ECF_ID_PACK(PROD_DB2, SQLT_VSAI, ECF_ID_CAT_EXTERNAL_API, fnc);
        }
       
        internal static uint VSAI_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_VSAI, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /*************************************************************************
        ** PD_API macros
        **************************************************************************/

        internal static void pdApiEntry(uint fnc)
        {
            if (IsVsaiDb2TraceOn)
            {
                // Each pd method checks the flag itself, so callers can trace unconditionally.
                // When tracing is off, no id is packed and DB2Trace is not called, though the
                // caller's arguments, such as boxed data objects, are still built.
                DB2Trace.PDEntry(VSAI_API_ID(fnc));
            }
        }

        public static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            if (IsVsaiDb2TraceOn)
            {
                // Each triple is a PD_TYPE_ tag, a size and the data object, in the order DB2Trace
                // takes them. The numbered variants differ only in how many triples they forward.
                DB2Trace.PDEntry1(VSAI_API_ID(fnc), t1, s1, d1);
            }
        }
        public static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry2(VSAI_API_ID(fnc), t1, s1, d1, t2, s2, d2);
            }

        }
        public static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry3(VSAI_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
            }

        }
        public static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry4(VSAI_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
            }
        }
        public static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry5(VSAI_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
            }
        }
        public static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry7(VSAI_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);

            }
        }
        public static void pdApiExit(uint fnc)
        {
            if (IsVsaiDb2TraceOn)
            {
                // The time passed to DB2Trace is always 0, and pdApiExit reports a return code of
                // 0. pdApiExitRC is the form that passes the caller's rc.
                ulong ulTime = 0;
                DB2Trace.PDExit(VSAI_API_ID(fnc), 0, ulTime);
            }
        }

        public static void pdApiExitRC(uint fnc, int rc)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit(VSAI_API_ID(fnc), rc, ulTime);
            }
        }

        public static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit1(VSAI_API_ID(fnc), rc, ulTime, t1, s1, d1);
            }
        }

        public static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit2(VSAI_API_ID(fnc), rc, ulTime, t1, s1, d1, t2, s2, d2);
            }
        }

        public static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {

            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit3(VSAI_API_ID(fnc), rc, ulTime, t1, s1, d1, t2, s2, d2, t3, s3, d3);
            }

        }

        public static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            if (IsVsaiDb2TraceOn)
            {
                // The probe value is passed through unchanged, which lets two data records from
                // the same function be told apart.
                DB2Trace.PDData1(VSAI_API_ID(fnc), probe, t1, s1, d1);
            }
        }

        public static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData2(VSAI_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
            }

        }

        public static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {

            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData3(VSAI_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
            }

        }


        public static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData4(VSAI_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
            }

            return;
        }

        /*******************************************************/
        // FUNCTIONS used for internal trace
        /*******************************************************/


        public static void pdFncEntry(uint fnc)
        {
            if (IsVsaiDb2TraceOn)
            {
                // The internal-function counterpart of pdApiEntry: the same flag check and
                // DB2Trace call, but the id is packed by VSAI_FNC_ID.
                DB2Trace.PDEntry(VSAI_FNC_ID(fnc));
            }
        }

        public static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry1(VSAI_FNC_ID(fnc), t1, s1, oData1);
            }
        }
        public static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry2(VSAI_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
            }
        }
        public static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry3(VSAI_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
            }
        }
        public static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry4(VSAI_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
            }
        }
        public static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDEntry5(VSAI_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
            }
        }

        /********************************************************************
        ** Exit Macros
        ********************************************************************/

        public static void pdFncExit(uint fnc)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                // As with the API exits, the time is 0 and pdFncExit reports rc 0.
                DB2Trace.PDExit(VSAI_FNC_ID(fnc), 0, ulTime);
            }
        }

        public static void pdFncExitRC(uint fnc, int rc)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit(VSAI_FNC_ID(fnc), rc, ulTime);
            }
        }

        public static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit1(VSAI_FNC_ID(fnc), rc, ulTime, t1, s1, d1);
            }
        }

        public static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (IsVsaiDb2TraceOn)
            {
                ulong ulTime = 0;
                DB2Trace.PDExit2(VSAI_FNC_ID(fnc), rc, ulTime, t1, s1, d1, t2, s2, d2);
            }
        }

        /********************************************************************
        ** Data Macros
        ********************************************************************/

        public static void pdFncData(uint fnc, uint probe)
        {
            if (IsVsaiDb2TraceOn)
            {
                // A data record with no payload of its own. A fixed string tagged PD_TYPE_STRING
                // with size 0 records only that this probe was reached.
                DB2Trace.PDData1(VSAI_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
            }
        }

        public static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData1(VSAI_FNC_ID(fnc), probe, t1, s1, d1);
            }
        }

        public static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData2(VSAI_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
            }
        }

        public static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData3(VSAI_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
            }
        }

        public static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData4(VSAI_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
            }
        }

        public static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
        {
            if (IsVsaiDb2TraceOn)
            {
                DB2Trace.PDData5(VSAI_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
            }
        }

        // The following code calls the static variable IsVsaiDb2TraceOn which is initialize in initVsai_CheckDB2Trace()
        // The application need to call initVsai_CheckDB2Trace() to initialize the IsVsaiDb2TraceOn variable correctly.  
        // The DB2 debugger will call the initVsai_CheckDB2Trace() to initialize the IsVsaiDb2TraceOn within DB2 Debugger.

        public static void FncEntry(int uiTraceFunction)
        {
                // Convert.ToUInt32 runs before the flag check inside pdFncEntry, so a negative
                // function number throws OverflowException even when tracing is off. The same
                // holds for uiProbe in every FncData overload and for both FncRetcode overloads.
                pdFncEntry(Convert.ToUInt32(uiTraceFunction));
        }

        public static void FncData(int uiTraceFunction, int uiProbe)
        {          
                // No caller data goes into this record; pdFncData traces the probe with its fixed
                // string.
                pdFncData(Convert.ToUInt32(uiTraceFunction), Convert.ToUInt32(uiProbe));
        }

        public static void FncData(int uiTraceFunction, int uiProbe, int uiData)
        {
                // The data value is reinterpreted bit for bit, so a negative uiData is traced
                // without throwing.
                pdFncData1(Convert.ToUInt32(uiTraceFunction), Convert.ToUInt32(uiProbe), VsaiDB2Trace.PD_TYPE_UINT, 0, unchecked((uint)uiData));
        }

        public static void FncData(int uiTraceFunction, int uiProbe, bool bData)
        {
                // Convert.ToBoolean on a bool returns it unchanged; the value is boxed as the data
                // object with size 0.
                pdFncData1(Convert.ToUInt32(uiTraceFunction), Convert.ToUInt32(uiProbe), VsaiDB2Trace.PD_TYPE_BOOL, 0, Convert.ToBoolean(bData));
        }

        public static void FncData(int uiTraceFunction, int uiProbe, String szData)
        {
                // Convert.ToString returns a string argument as it is, so a null szData is passed
                // on as a null data object.
                pdFncData1(Convert.ToUInt32(uiTraceFunction), Convert.ToUInt32(uiProbe), VsaiDB2Trace.PD_TYPE_STRING, 0, Convert.ToString(szData));

        }

        public static void FncRetcode(int uiTraceFunction)
        {
                pdFncExit(Convert.ToUInt32(uiTraceFunction));
        }

        public static void FncRetcode(int uiTraceFunction, int uiRc)
        {
                // Convert.ToInt32 on an int returns it unchanged, so any rc, negative ones
                // included, is traced as given. ReturnCode.SQLOK is 0, the same code the
                // one-argument FncRetcode reports through pdFncExit.
                pdFncExitRC(Convert.ToUInt32(uiTraceFunction), Convert.ToInt32(uiRc));
        }

        // The unified debugger's trace points (UnifiedDebugger): its function numbers, probe labels and
        // return code, passed to FncEntry, FncData and FncRetcode as ints.
        public enum TraceFuncNames
        {
            /// <summary>
            /// Numbered from 1, so DebuggerRecvClientReports is 2 and DebuggerTerminateClient is 5.
            /// Cast to int, these are the uiTraceFunction values.
            /// </summary>
            DebuggerInitializeClient = 1,
            DebuggerRecvClientReports,
            DebuggerSendClientCommands,
            DebuggerSendClientRequests,
            DebuggerTerminateClient
        }

        public enum TraceFuncDataLabels
        {
            /// <summary>
            /// Used as uiProbe values: RequestXML is probe 1 and Error is probe 2.
            /// </summary>
            RequestXML = 1,
            Error
        }

        public enum ReturnCode
        {
            SQLOK = 0
        }

        
    }
}
