/*
 * Turns XML debug reports, with a buffer of binary data alongside them, into calls on an
 * IController. The string overload sanitizes and parses the text, then hands the XmlDocument to
 * the second overload. That overload walks each child of the PSMDReport root in document order and
 * dispatches on the element name. A RoutineUpdates element is passed to four helpers in a fixed
 * order (definitions, values, nulls, visibility), and value updates read their bytes from the
 * binary buffer at offsets given in the XML. endSession drops the controller, after which every
 * handler still parses but forwards nothing.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;

using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Debugger;
using XmlSanitizer = IBM.Data.Tools.Debugger.Unified.Client.XmlSanitizer;
using VariableType = IBM.Data.Tools.Debugger.Unified.VariableType;

namespace IBM.Data.Tools.db2psmd
{
    /// <summary>
    /// One controller reference is shared by all handlers. Every controller call is guarded by a
    /// null check, so an instance built with null, or used after endSession, parses reports but
    /// forwards no events.
    /// </summary>
    [ComVisible(false)]
    public class ReportHandler
    {
        /// <summary>
        /// Stores the controller that receives every report event. Null is accepted and turns all
        /// later handling into parse-and-trace only.
        /// </summary>
        public ReportHandler( IController controller)
        {
            // The enter and exit calls bracket the body with mark numbers from FileMarks, so trace
            // records can be matched to this method; every method here follows the same pattern.
            ReportHandlerCtorTrace.enter("ReportHandler.ReportHandler(IController)", traceDebugger, 4, fileName, FileMarks.ReportHandlerCtorEnter);
            this.controller = controller;
            ReportHandlerCtorTrace.exit(FileMarks.ReportHandlerCtorExit, 0);
        }

        /// <summary>
        /// Forwards the start of a session to the controller. It changes no state in this class and
        /// is skipped when the controller is null.
        /// </summary>
        public void initSession()
        {
            InitSessionTrace.enter("ReportHandler.initSession()", traceDebugger, 4, fileName, FileMarks.InitSessionEnter);
            if (controller != null)
            {
                controller.atSessionStart();
            }
           InitSessionTrace.exit(FileMarks.InitSessionExit, 0);
        }

        /// <summary>
        /// Reached both from callers and from an EndSession element inside a report.
        /// </summary>
        public void endSession()
        {
            EndSessionTrace.enter("ReportHandler.endSession()", traceDebugger, 4, fileName, FileMarks.EndSessionEnter);
            if (controller != null)
            {
                controller.atSessionEnd();
            }
            // The reference is cleared after the callback, so the controller gets atSessionEnd
            // once. Any later report element, even one after EndSession in the same document, is
            // parsed without being forwarded. A second call only traces.
            controller = null;
            EndSessionTrace.exit(FileMarks.EndSessionExit, 0);
        }
        /// <summary>
        /// Entry point for raw report text. A null or empty string skips all work. When the text is
        /// non-empty, binData is dereferenced for its Length, so it must not be null.
        /// </summary>
        public void invoke(string xmlString, byte[] binData)
        {
            InvokeTrace.enter("ReportHandler.invoke(string, byte[])", traceDebugger, 4, fileName, FileMarks.InvokeEnter);

            try
            {
                if (xmlString != null && xmlString.Length > 0)
                {
                    // The sanitized text is what gets both traced and parsed, so the trace shows
                    // exactly what was loaded. Malformed XML makes LoadXml throw, and the
                    // exception is logged by the catch below.
                    string XmlSanitized = XmlSanitizer.sanitizeXml(xmlString);
                    InvokeTrace.xml(FileMarks.InvokeXml, XmlSanitized);

                    // The binary dump is written only for a non-empty buffer; an empty array still
                    // goes on to the parse.
                    if (binData.Length > 0)
                    {
                        InvokeTrace.data(FileMarks.InvokeData0, "Binary stream from report:", binData);
                    }
                    XmlDocument reportXmlDoc = new XmlDocument();
                    reportXmlDoc.LoadXml(XmlSanitized);
                    invoke(reportXmlDoc, binData);
                }
            }
            catch (Exception e)
            {
                // Message and stack trace are logged and the exception is rethrown, so callers
                // still see the failure. The exit trace is not written on this path.
                InvokeTrace.text(FileMarks.InvokeText0, e.Message);
                InvokeTrace.text(FileMarks.InvokeText1, e.StackTrace);
                throw e;
            }
            InvokeTrace.exit(FileMarks.InvokeExit, 0);
        }

        /**
         * Parses the provided Xml report and calls controller functions based on the
         * contents of the report.
         */
        public void invoke(XmlDocument reportXmlDoc, byte[] binData)
        {
            // Every recognised element is read through required attributes. A missing one makes
            // SelectSingleNode return null, and reading Value then throws, which aborts all
            // remaining elements of the report.
            Invoke0Trace.enter("ReportHandler.invoke(XmlDocument, byte[])", traceDebugger, 4, fileName, FileMarks.Invoke0Enter);

            try
            {
                // Only direct children of a root named PSMDReport are selected. Under any other
                // root the list is empty and nothing is forwarded. Order matters: for example, a
                // CallStack written after an AtLine reaches the controller after the stop event.
                XmlNodeList xnlActions = reportXmlDoc.SelectNodes("/PSMDReport/*");
                XmlNodeList xnlRoutines = null;
                RoutineType rType;
                // The session id is fixed at "1", so every controller call below passes session 1
                // through int.Parse.
                string sessionId = "1";
                // These locals are shared across loop iterations; each case reassigns the ones it
                // uses before passing them on.
                string rid = null;
                string name = null;
                string schema = null;
                string specific = null;
                string line = null;
                string state = null;
                string code = null;
                string strRoutineType = null;
                foreach (XmlNode xn in xnlActions)
                {
                    switch (xn.Name)
                    {
                        // Each Routine child needs the type, trid, name, schema and specific
                        // attributes; this element names the id trid, while the others use rid.
                        // Enum.Parse is case-sensitive, throws ArgumentException for a name that
                        // is not a RoutineType member, and also accepts a numeric string.
                        case "AddRoutines":
                            xnlRoutines = xn.SelectNodes("./Routine");
                            foreach (XmlNode route in xnlRoutines)
                            {
                                strRoutineType = route.SelectSingleNode("./@type").Value;
                                rType = (RoutineType)Enum.Parse(typeof(RoutineType), strRoutineType);
                                rid = route.SelectSingleNode("./@trid").Value;
                                name = route.SelectSingleNode("./@name").Value;
                                schema = route.SelectSingleNode("./@schema").Value;
                                specific = route.SelectSingleNode("./@specific").Value;

                                if (controller != null)
                                {
                                    controller.addRoutine(rid, schema, name, specific, rType);
                                }
                            }
                            break;
                        // The controller's stack is cleared first and then rebuilt frame by frame
                        // in document order. An empty CallStack element therefore leaves the stack
                        // empty.
                        case "CallStack":
                            if (controller != null)
                            {
                                controller.clearCallStack();
                            }
                            xnlRoutines = xn.SelectNodes("./Routine");
                            foreach (XmlNode routine in xnlRoutines)
                            {
                                line = routine.SelectSingleNode("./@line").Value;
                                // The routine id of a frame is the element text, while its line
                                // number comes from the line attribute. A non-numeric line makes
                                // int.Parse throw FormatException.
                                rid = routine.InnerText;
                                if (controller != null)
                                {
                                    controller.addCallStackFrame(int.Parse(sessionId), rid, int.Parse(line));
                                }
                            }
                            break;
                        // Definitions are forwarded before values, nulls and visibility. A
                        // variable that is defined and given a value in the same element therefore
                        // reaches the controller defined first.
                        case "RoutineUpdates":
                            rid = xn.SelectSingleNode("./@rid").Value;
                            handleDefine(xn, rid);
                            handleUpdate(xn, rid, binData);
                            handleNull(xn, rid);
                            handleVisibility(xn, rid);
                            break;
                        // The line number is the element text. The rid, state and code attributes
                        // are required, and code is parsed to an int while state is passed through
                        // as text.
                        case "AtLine":
                            line   = xn.InnerText;
                            rid    = xn.SelectSingleNode("./@rid").Value;
                            state  = xn.SelectSingleNode("./@state").Value;
                            code   = xn.SelectSingleNode("./@code").Value;
                            if (controller != null)
                            {
                                controller.atLine(int.Parse(sessionId), rid, int.Parse(line), int.Parse(code),state);
                            }
                            break;
                        // Same shape as AtLine, forwarded to atBreak.
                        case "AtBreak":
                            line  = xn.InnerText;
                            rid   = xn.SelectSingleNode("./@rid").Value;
                            state = xn.SelectSingleNode("./@state").Value;
                            code  = xn.SelectSingleNode("./@code").Value;
                            if (controller != null)
                            {
                                controller.atBreak(int.Parse(sessionId), rid, int.Parse(line), int.Parse(code), state);
                            }
                            break;
                        // Adds a required bid attribute, which is parsed as an int and passed
                        // before the line number.
                        case "AtBreakPt":
                            line  = xn.InnerText;
                            rid   = xn.SelectSingleNode("./@rid").Value;
                            string bid = xn.SelectSingleNode("./@bid").Value;
                            state = xn.SelectSingleNode("./@state").Value;
                            code  = xn.SelectSingleNode("./@code").Value;
                            if (controller != null)
                            {
                                controller.atBreakpoint(int.Parse(sessionId), rid, int.Parse(bid), int.Parse(line), int.Parse(code), state);
                            }
                            break;
                        // Adds a required exception attribute, which is passed through unparsed as
                        // the last argument.
                        case "AtException":
                            line = xn.InnerText;
                            rid = xn.SelectSingleNode("./@rid").Value;
                            string exception = xn.SelectSingleNode("./@exception").Value;
                            state = xn.SelectSingleNode("./@state").Value;
                            code = xn.SelectSingleNode("./@code").Value;
                            if (controller != null)
                            {
                                controller.atException(int.Parse(sessionId), rid, int.Parse(line), int.Parse(code), state, exception);
                            }
                            break;
                        // After this, the controller is null, so later elements in the same report
                        // are still parsed but not forwarded.
                        case "EndSession":
                            endSession();
                            break;
                        // Only notifies the controller; unlike EndSession, it keeps the controller
                        // reference.
                        case "TimedOut":
                            if (controller != null)
                            {
                                controller.SessionTimeout();
                            }
                            break;
                        // Unknown element names are ignored without tracing.
                        default:
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Same log-and-rethrow handling as the string overload, so any parse or controller
                // failure leaves the report partly applied.
                Invoke0Trace.text(FileMarks.Invoke0Text0, e.Message);
                Invoke0Trace.text(FileMarks.Invoke0Text1, e.StackTrace);
                throw e;
            }
            Invoke0Trace.exit(FileMarks.Invoke0Exit, 0);
        }

        /**
         * Update from TextVarDefine, LargeTextDefine, BitVarDefine, LargeBitVarDefine
         */
        private void handleDefine(XmlNode xn, string rid)
        {
            HandleDefineTrace.enter("ReportHandler.handleDefine(XmlNode, string)", traceDebugger, 4, fileName, FileMarks.HandleDefineEnter);
            XmlNodeList xnlDefines = null;

            // The union path returns matches in document order, so the four kinds are forwarded
            // interleaved as written.
            xnlDefines = xn.SelectNodes("./TextVarDefine|./LargeTextDefine|./BitVarDefine|./LargeBitVarDefine");
            VariableType vType;
            foreach (XmlNode xnDefine in xnlDefines)
            {
                // These are declared inside the loop, so an optional scope or scale from one
                // element never carries over to the next.
                int line = -1;
                int scale = -1;
                int size = -1;
                int id = -1;
                string sessionId = "1";
                string scope = null;
                string varId = null;
                string varName = null;

                // varId is scratch text reused for each numeric attribute before it is parsed.
                varId = xnDefine.SelectSingleNode("./@line").Value;
                line = int.Parse(varId);

                // The tvid attribute becomes the variable id used by later value, null and
                // visibility updates.
                varId = xnDefine.SelectSingleNode("./@tvid").Value;
                id = int.Parse(varId);

                varName = xnDefine.SelectSingleNode("./@name").Value;

                XmlNode scopeXn = xnDefine.SelectSingleNode("./@scope");
                if (scopeXn != null)
                {
                    scope = scopeXn.Value;
                }

                varId = xnDefine.SelectSingleNode("./@size").Value;
                size = int.Parse(varId);

                XmlNode scaleXn = xnDefine.SelectSingleNode("./@scale");
                if (scaleXn != null)
                {
                    varId = scaleXn.Value;
                    scale = int.Parse(varId);
                }

                varId = xnDefine.SelectSingleNode("./@type").Value;
                // The type attribute must name a VariableType member, or Enum.Parse throws and the
                // whole report stops.
                vType = (VariableType)Enum.Parse(typeof(VariableType), varId);

                // Only TextVarDefine forwards scale; the other three kinds drop it even when
                // present.
                switch (xnDefine.Name)
                {
                    case "TextVarDefine":
                        if (controller != null)
                        {
                            controller.defineTextVariable(int.Parse(sessionId), rid, id, varName, scope, line, vType, size, scale);
                        }
                        break;
                    case "LargeTextDefine":
                        if (controller != null)
                        {
                            controller.defineLargeTextVariable(int.Parse(sessionId), rid, id, varName, scope, line, vType, size);
                        }
                        break;
                    case "BitVarDefine":
                        if (controller != null)
                        {
                            controller.defineBitVariable(int.Parse(sessionId), rid, id, varName, scope, line, vType, size);
                        }
                        break;
                    case "LargeBitVarDefine":
                        if (controller != null)
                        {
                            controller.defineLargeBitVariable(int.Parse(sessionId), rid, id, varName, scope, line, vType, size);
                        }
                        break;
                    default:
                        break;
                }
            }
            HandleDefineTrace.exit(FileMarks.HandleDefineExit, 0);
        }

        /**
         * Helper.
         * @param query XPATH to node that has the value.
         */

        private static int getIntNodeValue(XmlNode node, string query, int defaultValue)
        {
            // Returns defaultValue instead of throwing when the node is missing or its text is not
            // an int. Example: "abc" gives a FormatException, "99999999999" gives an
            // OverflowException, and a query that hits an element (whose Value is null) gives an
            // ArgumentNullException. Each is traced as an error before the default is returned. A
            // null node argument is not caught.
            GetIntNodeValueTrace.enter("ReportHandler.getIntNodeValue(XmlNode, string, int)", traceDebugger, 4, fileName, FileMarks.GetIntNodeValueEnter);

            int value = defaultValue;
            try
            {
                XmlNode xnb = node.SelectSingleNode(query);
                if (xnb != null)
                {
                    value = int.Parse(xnb.Value);
                }
            }
            catch (FormatException fe)
            {
                GetIntNodeValueTrace.error(FileMarks.GetIntNodeValueFormat, fe.Message, 0);
            }
            catch (ArgumentNullException ane)
            {
                GetIntNodeValueTrace.error(FileMarks.GetIntNodeValueNull, ane.Message, 0);
            }
            catch (OverflowException ofe)
            {
                GetIntNodeValueTrace.error(FileMarks.GetIntNodeValueOverflow, ofe.Message, 0);
            }
            GetIntNodeValueTrace.exit(FileMarks.GetIntNodeValueExit, value );

            return value;
        }

        /**
         * Update from  TextVarValue, LargeTextVarValue, BitVarValue, LargeBitVarValue
         */

        private void handleUpdate(XmlNode xn, string rid, byte[] binData)
        {
            // The ignoreService value 1 is passed to every update call. A missing or unparseable
            // vid becomes -1 and is forwarded as is.
            HandleUpdateTrace.enter("ReportHandler.handleUpdate(XmlNode, string, byte[])", traceDebugger, 4, fileName, FileMarks.HandleUpdateEnter);

            int vid = -1;
            int ignoreService = 1;
            XmlNodeList xnlUpdates = xn.SelectNodes("./TextVarValue|./LargeTextVarValue|./BitVarValue|./LargeBitVarValue");
            foreach (XmlNode xntv in xnlUpdates)
            {
                vid = getIntNodeValue(xntv, "./@vid", -1);
                switch (xntv.Name)
                {
                    case "TextVarValue":
                        {
                            // The value occupies bsize bytes of binData starting at boffset. For
                            // example, boffset=4 and bsize=3 decode bytes 4, 5 and 6 as UTF-8.
                            // size is only checked here and is not forwarded.
                            int boffset = getIntNodeValue(xntv, "./@boffset", -1);
                            int bsize   = getIntNodeValue(xntv, "./@bsize", -1);
                            int size    = getIntNodeValue(xntv, "./@size", -1);
                            string sb = null;  // the new TextVar value

                            // Here -1 marks an attribute that was missing or unparseable, and a
                            // real -1 is treated the same way. The assert records it and this
                            // value is skipped, while the other elements continue. A range beyond
                            // binData makes GetString throw, which ends the report.
                            if (boffset == -1 || bsize == -1 || size == -1)
                            { //We received an invalid value for boffset, bsize, or size
                                String assertString = String.Format("boffset, bsize, or size is invalid for SetTextVars: boffset={0}, bsize={1}, size={2}", boffset, bsize, size);
                                HandleUpdateTrace.assert(false, FileMarks.HandleUpdateWarn0, assertString);
                            }
                            else
                            {
                                sb = encoding.GetString( binData, boffset, bsize);
                                if (controller != null)
                                {
                                    controller.updateTextVariable(ignoreService, rid, vid, sb);
                                }
                            }
                            break;
                        }
                    case "LargeTextVarValue":
                        {
                            int boffset = getIntNodeValue(xntv, "./@boffset", -1);
                            int bsize   = getIntNodeValue(xntv, "./@bsize", -1);
                            int size    = getIntNodeValue(xntv, "./@size", -1);
                            // Only boffset, bsize and size are checked; offset is forwarded as
                            // read, or as -1 when absent. Unlike TextVarValue, size is passed to
                            // the controller.
                            int newOffset = getIntNodeValue(xntv, "./@offset", -1);
                            string newValue = null;

                            if (boffset == -1 || bsize == -1 || size == -1)
                            { //We received an invalid value for boffset, bsize, or size
                                String assertString = String.Format("boffset, bsize, or size is invalid for SetLargeTextVars: boffset={0}, bsize={1}, size={2}", boffset, bsize, size);
                                HandleUpdateTrace.assert(false, FileMarks.HandleUpdateWarn2, assertString);
                            }
                            else
                            {
                                newValue = encoding.GetString( binData, boffset, bsize);
                                if (controller != null)
                                {
                                    controller.updateLargeTextVariable(ignoreService, rid, vid, newOffset, size, newValue);
                                }
                            }
                            break;
                        }
                    case "BitVarValue":
                        {
                            int boffset = getIntNodeValue(xntv, "./@boffset", -1);
                            int bsize = getIntNodeValue(xntv, "./@bsize", -1);
                            // Nothing is checked here. A missing bsize gives -1 and the array
                            // allocation throws, and an out-of-range boffset makes Array.Copy
                            // throw.
                            byte[] newValue = new byte[bsize];

                            // The bytes are copied into a fresh array, so the controller receives
                            // a buffer separate from binData.
                            Array.Copy(binData, boffset, newValue, 0, bsize);
                            if (controller != null)
                            {
                                controller.updateBitVariable(ignoreService, rid, vid, newValue, bsize);
                            }

                            break;
                        }
                    case "LargeBitVarValue":
                        {
                            int boffset = getIntNodeValue(xntv, "./@boffset", -1);
                            int bsize   = getIntNodeValue(xntv, "./@bsize", -1);
                            int offset  = getIntNodeValue(xntv, "./@offset", -1);
                            String text = String.Format("LargeBitVarValue: boffset={0}, bsize={1}, binData.Length={2}, offset={3}", boffset, bsize, binData.Length, offset);
                            // The trace is written before the copy, so the offsets and buffer
                            // length are in the log even when Array.Copy throws.
                            HandleUpdateTrace.text(FileMarks.HandleUpdateLargeBitVarValueMessage0, text);
                            byte[] newValue = new byte[bsize];

                            Array.Copy(binData, boffset, newValue, 0, bsize);
                            if (controller != null)
                            {
                                controller.updateLargeBitVariable(ignoreService, rid, vid, offset, bsize, newValue);
                            }
                            break;
                        }
                }
            }
            HandleUpdateTrace.exit(FileMarks.HandleUpdateExit, 0);
        }

        private void handleNull(XmlNode xn, string rid)
        {
            // Each VarNull child forwards its vid, or -1 when the vid is missing or unparseable,
            // to updateVariableToNull.
            HandleNullTrace.enter("ReportHandler.handleNull(XmlNode, string)", traceDebugger, 4, fileName, FileMarks.HandleNullEnter);

            XmlNodeList xnlNulls = xn.SelectNodes("./VarNull");

            foreach (XmlNode xnn in xnlNulls)
            {
                int vid = getIntNodeValue(xnn, "./@vid", -1);
                int ignoreService = 1;
                if (controller != null)
                {
                    controller.updateVariableToNull(ignoreService, rid, vid);
                }
            }
            HandleNullTrace.exit(FileMarks.HandleNullExit, 0);
        }

        //
        // handle the possibility of a VarVisibility element being in the xml
        //
        private void handleVisibility(XmlNode xn, string rid)
        {
            HandleVisibilityTrace.enter("ReportHandler.handleVisibility(XmlNode, string)", traceDebugger, 4, fileName, FileMarks.HandleVisibilityEnter);

            // The relative name selects the same direct children as ./VarVisibility.
            XmlNodeList xnlVisibilities = xn.SelectNodes( "VarVisibility");

            foreach (XmlNode xnu in xnlVisibilities)
            {
                XmlNode nodevis = xnu;
                if (nodevis != null)
                {
                    // Unlike the other helpers, this parses vid strictly, so a missing or
                    // non-numeric vid throws and ends the report.
                    int vid = int.Parse(nodevis.SelectSingleNode("./@vid").Value);
                    // The element text 0 hides the variable and any other integer shows it; for
                    // example, "2" counts as visible. Non-numeric text throws FormatException.
                    bool visible = (int.Parse(nodevis.InnerText) == 0) ? false : true;
                    int ignoreService = 1;
                    if (controller != null)
                    {
                        controller.updateVariableVisibility(ignoreService, rid, vid, visible);
                    }
                }
            }
            HandleVisibilityTrace.exit(FileMarks.HandleVisibilityExit, 0);
        }

        private IController controller;           // interface to call update functions, first set in constructor
        /// <summary>
        /// Used to decode text variable bytes from binData. With the parameterless constructor,
        /// invalid byte sequences are replaced with U+FFFD instead of throwing.
        /// </summary>
        private Encoding encoding = new UTF8Encoding();

        /// <summary>
        /// Each constant is passed with a trace call to tag which point in this class wrote the
        /// record.
        /// </summary>
        [ComVisible(false)]
        private struct FileMarks
        {
            public const int ReportHandlerCtorEnter = 1;
            public const int ReportHandlerCtorExit = 2;
            public const int InitSessionEnter = 3;
            public const int InitSessionExit = 4;
            public const int InvokeEnter = 5;
            public const int InvokeXml = 6;
            public const int InvokeExit = 7;
            public const int Invoke0Enter = 8;
            public const int Invoke0Exit = 9;
            public const int GetSessionIsActiveEnter = 10;
            public const int GetSessionIsActiveExit = 11;
            public const int HandleDefineEnter = 12;
            public const int HandleDefineExit = 13;
            public const int GetIntNodeValueEnter = 14;
            public const int GetIntNodeValueFormat = 15;
            public const int GetIntNodeValueNull = 16;
            public const int GetIntNodeValueOverflow = 17;
            public const int GetIntNodeValueExit = 18;
            public const int HandleUpdateEnter = 19;
            public const int HandleUpdateExit = 20;
            public const int HandleVisibilityEnter = 21;
            public const int HandleVisibilityExit = 22;
            public const int HandleUpdateLargeBitVarValueMessage0 = 23;
            public const int HandleNullEnter = 24;
            public const int HandleNullExit = 25;
            public const int HandleUpdateWarn0 = 26;
            public const int HandleUpdateWarn1 = 27;
            public const int HandleUpdateWarn2 = 28;
            public const int HandleUpdateWarn3 = 29;
            public const int EndSessionEnter = 30;
            public const int EndSessionExit = 31;
            public const int InvokeData0 = 32;
            public const int InvokeText0 = 33;
            public const int InvokeText1 = 34;
            public const int SanitizeXmlEnter = 35;
            public const int SanitizeXmlExit = 36;
            public const int SanitizeXmlText0 = 37;
            public const int Invoke0Text0 = 38;
            public const int Invoke0Text1 = 39;
        }

        /// <summary>
        /// The component and file name are passed on every enter call so records can be filtered by
        /// source.
        /// </summary>
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
        private const String fileName = "ReportHandler.cs";

        /// <summary>
        /// There is one CTrace per method, created once for the class and shared by all instances.
        /// </summary>
        private static CTrace ReportHandlerCtorTrace = new CTrace();
        private static CTrace InitSessionTrace = new CTrace();
        public static CTrace EndSessionTrace = new CTrace();
        private static CTrace InvokeTrace = new CTrace();
        private static CTrace Invoke0Trace = new CTrace();
        private static CTrace HandleDefineTrace = new CTrace();
        private static CTrace GetIntNodeValueTrace = new CTrace();
        private static CTrace HandleUpdateTrace = new CTrace();
        private static CTrace HandleNullTrace = new CTrace();
        private static CTrace HandleVisibilityTrace = new CTrace();
    }
}
