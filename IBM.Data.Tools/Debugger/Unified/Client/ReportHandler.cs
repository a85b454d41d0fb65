/*
 * Decodes PSMDReport XML from the debug engine, together with an accompanying binary buffer, and
 * forwards each child element to an IController. The string overload of invoke may rewrite an
 * AtLine line number when the connection's ServerType is "AS", then sanitizes and parses the text
 * and passes the document to the XmlDocument overload. That overload dispatches each child by
 * element name to a handle method, which reads attributes through getStringNodeValue,
 * getIntNodeValue and getEnumNodeValue. VarValue reports with five attributes also go through
 * handleVisualizer, which gathers their bytes across calls and writes them to a file, with the
 * variable id saved alongside.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using System;
    using System.Xml;
    using System.Runtime.InteropServices;
    using System.IO;
    using IBM.Data.Tools.db2vutlx;
    using System.Collections.Generic;
    using IBM.Data.DB2;
    using IBM.Data.Tools.Debugger;
    using Microsoft.VisualStudio.Shell.Interop;
    using IBM.Data.Tools.Debugger.Visualizers;


	[ComVisible(false)]
	public class ReportHandler : IDisposable
	{
		// Class level trace obj & file name.
		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		private const string fileName = "ReportHandlerUD.cs";
		
		/// <summary>
		/// Becomes null after endSession, after which every handler skips its controller call.
		/// </summary>
		private IController controller;
		/// <summary>
		/// Open only from openLOBFile until the finally block of handleVisualizer, which closes it
		/// and sets it back to null.
		/// </summary>
		private FileStream fs;
	    /// <summary>
	    /// Bytes gathered from successive frames of five-attribute VarValue reports. It is replaced
	    /// at frame "0" and cleared after the "999999" frame is written, so it carries state
	    /// between invoke calls.
	    /// </summary>
	    private byte[] bLob;
	    /// <summary>
	    /// Variable id of the value being gathered. It is set by the first such report while null
	    /// and cleared after the final frame, so the later frames of one value do not rewrite the
	    /// name file.
	    /// </summary>
	    private string sParamName = null;
	    
	    /// <summary>
	    /// Only stores the controller; initSession must be called to signal the start of a session.
	    /// </summary>
	    public ReportHandler(IController controller)
		{
            Trace t = new Trace("ReportHandler.ReportHandler(IController)", traceDebugger, 4, fileName);

            this.controller = controller;

            t.exit(0, 0);
		}

		public void initSession()
		{
            Trace t = new Trace("ReportHandler.initSession()", traceDebugger, 4, fileName);

            // With no controller this does nothing beyond tracing.
            if(controller != null)
                controller.atSessionStart();

            t.exit(0, 0);
		}

		public void endSession()
		{
            Trace t = new Trace("ReportHandler.endSession()", traceDebugger, 4, fileName);

            try
            {
                if (controller != null)
                    controller.atSessionEnd();
                // Skipped if atSessionEnd throws. Once null, handlers stop reaching the
                // controller, and a repeat call only traces.
                controller = null;
            }
            finally
            {
                t.exit(0, 0);
            }
        }

        public void invoke(string xmlString, byte[] binData,DB2Connection mConnection)
        {
            Trace t = new Trace("ReportHandler.invoke(string, byte[])", traceDebugger, 4, fileName);

            try
            {

                // Null or empty text is ignored, and the binary buffer is not examined in that
                // case.
                if (!String.IsNullOrEmpty(xmlString))
                {

                    //DOTNET-5280 
                    try
                    {
                        // Adds one to an AtLine line number above 1. The number's first digit sits
                        // 13 characters after the match, just past the opening quote; e.g.
                        // line="7" becomes line="8" and line="12" becomes line="13", while
                        // line="1" is left alone. Any failure while doing this, such as a
                        // non-numeric value, is swallowed by the catch below and the text stays
                        // unchanged.
                        if (mConnection != null && mConnection.ServerType.Equals("AS") && xmlString.IndexOf("AtLine line=") > -1)
                        {
                            int startIndex = xmlString.IndexOf("AtLine line=");
                            int count = 1;
                            // Starts one character after the first digit with count 1 and counts
                            // characters up to the closing quote, so count ends as the number of
                            // digits: 1 for "7", 2 for "12".
                            for (int endQuotaIndex = startIndex + 14; ; count++)
                            {
                                char ch = xmlString[endQuotaIndex++];
                                if (ch == '"')
                                    break;
                            }

                            string lineStr = xmlString.Substring((startIndex + 13), count);
                            int lineInt = Convert.ToInt32(lineStr);
                            if (lineInt > 1)
                            {
                                xmlString = xmlString.Remove((startIndex + 13), count);
                                xmlString = xmlString.Insert((startIndex + 13), Convert.ToString(++lineInt));
                            }


                        }
                    }
                    catch
                    {
                        // Leave the report unchanged if the line number cannot be adjusted.
                    }

                    // The sanitized text is both what gets traced and what gets parsed.
                    String sanitizedXml = XmlSanitizer.sanitizeXml(xmlString);
                    t.xml(0, sanitizedXml);
                        // The binary buffer is traced only when it holds at least one byte.
                        if(binData.Length > 0)
                            t.data(0, "Binary stream from report:", binData);

                    XmlDocument reportXmlDoc = new XmlDocument();
                    reportXmlDoc.LoadXml(sanitizedXml);
                    // The same binary buffer is shared by every VarValue report in the document.
                    invoke(reportXmlDoc, binData);

                }

            }
            catch (Exception e)
            {
                // Errors are traced with their HRESULT and rethrown unchanged.
                t.error(0, e.ToString(), Marshal.GetHRForException(e));

                throw;
            }
            finally
            {
                t.exit(0, 0);
            }

        }


		public void invoke(XmlDocument reportXmlDoc, byte[] binData)
		{
            Trace t = new Trace("ReportHandler.invoke(XmlDocument, byte[])", traceDebugger, 4, fileName);

            try
            {

                // Only direct children of the PSMDReport root are handled, in document order.
                XmlNodeList nodeList = reportXmlDoc.SelectNodes("/PSMDReport/*");
                // These flags are gathered across all children so that the plain-break decision is
                // made after the whole report has been seen.
                bool atLine = false; bool atBreakPt = false; bool atException = false;
                foreach (XmlNode xmlNode in nodeList)
                {
                    // break leaves only the switch; the loop goes on to the next child, and
                    // unknown names are only traced.
                    switch (xmlNode.Name)
                    {
                        case "Failure":
                            handleFailure(xmlNode);
                            break;

                        case "AddRoutine":
                            handleAddRoutine(xmlNode);
                            break;

                        case "CallStack":
                            handleCallStack(xmlNode);
                            break;

                        case "TimedOut":
                            handleTimedOut(xmlNode);
                            break;

                        case "AtLine":
                            atLine = true;
                            handleAtLine(xmlNode);
                            break;

                        case "AtBreakPt":
                            atBreakPt = true;
                            handleAtBreakPt(xmlNode);
                            break;

                        case "AtException":
                            atException = true;
                            handleAtException(xmlNode);
                            break;

                        case "VarDefine":
                            handleVarDefine(xmlNode);
                            break;

                        case "VarValue":
                            // Five-attribute VarValue reports feed the visualizer first;
                            // handleVarValue still runs for every VarValue report, using the same
                            // buffer.
                            if(xmlNode.Attributes.Count == 5)
                                handleVisualizer(binData, xmlNode);
                            handleVarValue(xmlNode, binData);
                           
                            break;

                        case "VarVisibility":
                            handleVarVisibility(xmlNode);
                            break;

                        case "Options":
                            handleOptions(xmlNode);
                            break;

                        default:
                            handleUnknown(xmlNode);
                            break;
                    }
                }

                // For example, AtLine with VarValue ends in handleAtBreak, while AtLine with
                // AtBreakPt, or AtLine with AtException, does not, because those handlers already
                // reported the stop.
                if (atLine && !atBreakPt && !atException) handleAtBreak();

            }
            catch (Exception e)
            {
                t.error(0, e.ToString(), Marshal.GetHRForException(e));

                throw;
            }
            finally
            {
                t.exit(0, 0);
            }

        }



        /// <summary>
        /// Reads attributes by position: the first is taken as the id only if it is named "vid",
        /// and the fifth as the frame only if it is named "frame".
        /// </summary>
        private void handleVisualizer(byte[] binData, XmlNode n)
        {
            try
            {
                XmlAttributeCollection n_attrs = n.Attributes;

                XmlNode attrType;
             
                // The id is captured and written out only for the first report of a sequence,
                // while sParamName is still null.
                if ((sParamName == null))
                {
                    attrType = n_attrs.Item(0);
                    if ((attrType.Name.Equals("vid")))
                    {
                        sParamName = attrType.Value;
                    }

                    if (sParamName != null)
                        saveParamName(sParamName);
                }

                string sFrame = null;
                XmlNode attFrame = n_attrs.Item(4);
                if (attFrame.Name.Equals("frame"))
                {
                    sFrame = attFrame.Value;
                }

                // Suppose frames "0", "1" and "999999" arrive with 10, 10 and 5 bytes. After frame
                // "0" bLob holds 10 bytes, after "1" it holds 20, and after "999999" it holds 25,
                // which are then written and cleared. Frame "0" always starts over, even if an
                // earlier sequence was never finished.
                if (sFrame.Equals("0"))
                {
                    bLob = binData;

                }
                else if (bLob == null)
                {
                    bLob = binData;
                }
                else
                {
                    int dataLen = bLob.Length + binData.Length;
                    // Backed by a new array of exactly dataLen bytes and made publicly visible, so
                    // GetBuffer returns that array holding the old bytes followed by the new ones,
                    // with no spare capacity.
                    MemoryStream ms = new MemoryStream(new byte[dataLen], 0, dataLen, true, true);
                    ms.Write(bLob, 0, bLob.Length);
                    ms.Write(binData, 0, binData.Length);

                    bLob = ms.GetBuffer();

                }

                if (sFrame.Equals("999999"))
                {
                    // Only the "999999" frame writes the gathered bytes; earlier frames just
                    // accumulate them.
                    openLOBFile();

                    if (fs != null)
                        fs.Write(bLob, 0, bLob.Length);

                    // Reset so that the next sequence starts empty and saves its own id.
                    sParamName = null;
                    bLob = null;

                }



            }
            finally
            {
                // Runs on every exit, including exceptions, so the file is never left open between
                // reports.
                if (fs != null)
                {
                    fs.Close(); fs.Dispose(); fs = null;
                }

            }
        }

        /// <summary>
        /// Writes only the id text to the parameter-name file, creating its directory first if
        /// needed.
        /// </summary>
        private void saveParamName(string sParamName)
        {

            FileStream fs1 = null;
            string sLocation = DB2DebugCustomViewer.getImageSourceLocation();
            string outputfile1 = DB2DebugCustomViewer.getParamNameSource();

            if (!Directory.Exists(sLocation))
                Directory.CreateDirectory(sLocation);

            // Both branches leave an empty file open for writing, because FileMode.Create
            // truncates an existing file.
            if (File.Exists(outputfile1))
            {
                fs1 = File.Open(outputfile1, FileMode.Create, FileAccess.Write);
            }
            else
            {
                fs1 = File.Create(outputfile1);
            }

            if (fs1 != null)
            {
                StreamWriter sw = new StreamWriter(fs1);
                sw.Write(sParamName);
                // The writer is closed first so that its buffered text is flushed into the file
                // before the stream closes.
                sw.Close(); sw.Dispose(); sw = null;
                fs1.Close(); fs1.Dispose(); fs1 = null;
               
            }

            return;
           
        }

        /// <summary>
        /// Leaves fs open for the caller to write; handleVisualizer closes it. Any existing file is
        /// truncated.
        /// </summary>
        private void openLOBFile()
        {
            String sLocation = DB2DebugCustomViewer.getImageSourceLocation();
            string outputfile = DB2DebugCustomViewer.getVarValueSource();
            if (!Directory.Exists(sLocation))
                Directory.CreateDirectory(sLocation);

            if (File.Exists(outputfile))
            {
                fs = File.Open(outputfile, FileMode.Create, FileAccess.Write);
            }
            else
            {
                fs = File.Create(outputfile);
            }


            return;
        }
      
		/// <summary>
		/// The unknown element is traced with its name and full XML; the controller is not called.
		/// </summary>
		private void handleUnknown(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleUnknown(XmlNode)", traceDebugger, 4, fileName);

            t.error(0, "Unrecognized element " + n.Name + " in report", 0);
            t.xml(0, n.OuterXml);

            t.exit(0, 0);
		}

		/// <summary>
		/// Options reports are accepted and traced but otherwise ignored.
		/// </summary>
		private void handleOptions(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleOptions(XmlNode)", traceDebugger, 4, fileName);

            t.exit(0, 0);
        }

		private void handleVarValue(XmlNode n, byte[] binData)
        {
            Trace t = new Trace("ReportHandler.handleVarValue(XmlNode, byte[])", traceDebugger, 4, fileName);

            try
            {
                String id = getStringNodeValue(n, "./@vid");
                // Only the value 1 marks the value as null; a missing or unparsable attribute
                // counts as not null.
                bool isNull = (1 == getIntNodeValue(n, "./@null", 0));

                int size = 0, offset = -1;
                byte[] rawData = null;

                t.text(0, "Updating variable: " + id);

                // size and offset are passed through as metadata, while bsize and boffset select
                // which bytes to copy from the binary buffer.
                if (!isNull)
                {
                    size = getIntNodeValue(n, "./@size", 0);
                    offset = getIntNodeValue(n, "./@offset", -1);

                    int bsize = getIntNodeValue(n, "./@bsize", 0);
                    int boffset = getIntNodeValue(n, "./@boffset", -1);
                    //reset bsize to 516 if column info is returned.
                    if (n.Attributes.Count == 5 && bsize > 516)
                        bsize = 516;
                    // rawData is bsize bytes long and stays zero-filled unless boffset is
                    // non-negative and bsize is positive; e.g. bsize 8 with boffset 40 copies
                    // binData[40] to binData[47].
                    rawData = new byte[bsize];
                    if (boffset >= 0 && bsize > 0)
                        Array.Copy(binData, boffset, rawData, 0, bsize);
                }

                try
                {
                    // Arguments go in the order id, null flag, offset, size, bytes. Any exception
                    // from the controller is discarded so that the remaining reports still get
                    // handled.
                    if (controller != null) controller.updateVariable(id, isNull, offset, size, rawData);
                }
                catch
                {
                    //tooltip variable can't find the correct vid may cause an exception here.
                }
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleVarDefine(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleVarDefine(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                IBM.Data.Tools.Debugger.Unified.VariableType varType;

                String id = getStringNodeValue(n, "./@vid");
                // Updatable defaults to true when the attribute is absent, and any nonzero number
                // counts as true.
                bool updatable = (0 != getIntNodeValue(n, "./@updatable", 1));
                String name = getStringNodeValue(n, "./@name");
                String scope = getStringNodeValue(n, "./@scope");

                int line = getIntNodeValue(n, "./@line", -1);
                // A missing type yields default(VariableType); text that Enum.Parse cannot match
                // throws out of the handler.
                varType = getEnumNodeValue<IBM.Data.Tools.Debugger.Unified.VariableType>(n, "./@type");
                int size = getIntNodeValue(n, "./@size", -1);
                int scale = getIntNodeValue(n, "./@scale", -1);

                t.text(0, "Defining variable name: " + name + ", vid: " + id);
                // defineVariable receives id before name, and line, size and scale are -1 when
                // absent.
                if (controller != null) controller.defineVariable(id, name, scope, line, varType, size, scale, updatable);
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleAtException(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleAtException(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                // A missing type attribute yields default(HandlerType).
                IBM.Data.Tools.db2psmd.HandlerType type = getEnumNodeValue<IBM.Data.Tools.db2psmd.HandlerType>(n, "./@type");

                if(controller != null)
                    controller.atException(type);
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleAtBreakPt(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleAtBreakPt(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                // The breakpoint id is -1 when missing or not an integer.
                int bid = getIntNodeValue(n, "./@bid", -1);

                if (controller != null)
                    controller.atBreakpoint(bid);
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleAtLine(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleAtLine(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                // The line defaults to 0, unlike the -1 default for breakpoint ids.
                int line = getIntNodeValue(n, "./@line", 0);

                if (controller != null)
                    controller.atLine(line);

                // Each matching node adds one diagnostic name/value pair, sent after atLine; a
                // missing attribute is passed as null.
                XmlNodeList diagVars = n.SelectNodes("./Diagnotics/DiagVar");

				foreach (XmlNode dvNode in diagVars)
				{
                    String name = getStringNodeValue(dvNode, "./@name");
                    String value = getStringNodeValue(dvNode, "./@value");

                    if(controller != null)
                        controller.addDiagnosticVariable(name, value);
                }
            }
            finally
            {
                t.exit(0, 0);
            }
        }

        private void handleTimedOut(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleTimedOut(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                // The report's content is not read; its arrival alone triggers SessionTimeout.
                if (controller != null)
                    controller.SessionTimeout();

            }
            finally
            {
                t.exit(0, 0);
            }
        }

        private void handleCallStack(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleCallStack(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                String connectionId = getStringNodeValue(n, "./@connectionID");
                // fix for 32054: DB2 v91: Match up the xml tags with ithreadid passed from the code.
                String threadId = getStringNodeValue(n, "./@threadID");
                // "1" is used when the report carries no threadID, so the controller always
                // receives a thread key.
                if (threadId == null)
                    threadId = 1.ToString();

                // The stack is cleared before frames are added, so each CallStack report fully
                // replaces the stack for this connection and thread.
                if (controller != null)
                    controller.clearCallStack(connectionId, threadId);

                XmlNodeList routineNodes = n.SelectNodes("./Routine");

                foreach (XmlNode rNode in routineNodes)
                {
                    String rid = getStringNodeValue(rNode, "./@rid");
                    int stackFrame = getIntNodeValue(rNode, "./@stackFrame", -1);
                    int line = getIntNodeValue(rNode, "./@line", -1);

                    if (controller != null)
                        controller.addCallStackFrame(connectionId, threadId, stackFrame, rid, line);
                }
                // An empty stack ends the session only when the event attribute is "exit"; unlike
                // endSession, the controller reference is kept.
                if (routineNodes.Count == 0)
				{
					String eventType = getStringNodeValue(n, "./@event");
					if ("exit".Equals(eventType))
					{
						t.text(0, "Empty callstack with exit event: we are done");
						if (controller != null)
							controller.atSessionEnd();
					}
				}
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleAddRoutine(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleAddRoutine(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                // addRoutine receives schema before name, which differs from the order in which
                // the values are read; missing values are null.
                IBM.Data.Tools.db2psmd.RoutineType type = getEnumNodeValue<IBM.Data.Tools.db2psmd.RoutineType>(n, "./@type");
                String rid = getStringNodeValue(n, "./@rid");
                String name = getStringNodeValue(n, "./@name");
                String schema = getStringNodeValue(n, "./@schema");
                String specificName = getStringNodeValue(n, "./@specificName");
                String specificSchema = getStringNodeValue(n, "./@specificSchema");
                String version = getStringNodeValue(n, "./@version");

                if (controller != null)
                    controller.addRoutine(rid, schema, name, specificSchema, specificName, type, version);
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleFailure(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleFailure(XmlNode)", traceDebugger, 4, fileName);

            try
            {
                // One failure call is made per nested Routine element, so a Failure with no
                // Routine children reaches the controller not at all.
                XmlNodeList rNodes = n.SelectNodes("./Routine");

				foreach (XmlNode rNode in rNodes)
				{
                    String reasonCode = getStringNodeValue(rNode, "./@reasonCode");
                    String schema = getStringNodeValue(rNode, "./@schema");
                    String name = getStringNodeValue(rNode, "./@name");
                    String specificSchema = getStringNodeValue(rNode, "./@specificSchema");
                    String specificName = getStringNodeValue(rNode, "./@specificName");
                    IBM.Data.Tools.db2psmd.RoutineType type = getEnumNodeValue<IBM.Data.Tools.db2psmd.RoutineType>(rNode, "./@type");
                    String language = getStringNodeValue(rNode, "./@language");

                    if(controller != null)
                        controller.failure(reasonCode, schema, name, specificSchema, specificName, type, language);                    
                }
            }
            finally
            {
                t.exit(0, 0);
            }
        }

		private void handleVarVisibility(XmlNode n)
        {
            Trace t = new Trace("ReportHandler.handleVarVisibility(XmlNode)", traceDebugger, 4, fileName);

            try
            {

                String id = getStringNodeValue(n, "./@vid");
                // A missing or unparsable attribute means hidden.
                bool visible = (0 != getIntNodeValue(n, "./@visible", 0));

                if (controller != null) controller.updateVariableVisibility(id, visible);
            }
            finally
            {
                t.exit(0, 0);
            }
        }

        private void handleAtBreak()
        {
            Trace t = new Trace("ReportHandler.handleAtBreak()", traceDebugger, 4, fileName);

            try
            {
                // Reached only from the XmlDocument invoke, after all children of a report have
                // been handled.
                if (controller != null)
                    controller.atBreak();
            }
            finally
            {
                t.exit(0, 0);
            }
        }

        private T getEnumNodeValue<T>(XmlNode n, string nodePath) 
            where T : struct
        {
            Trace t = new Trace("ReportHandler.getEnumNodeValue<T>(XmlNode, string)", traceDebugger, 5, fileName);
            // Returned unchanged when the attribute is absent.
            T result = default(T);

            try
            {

                string str = getStringNodeValue(n, nodePath);
                    // Enum.Parse is case-sensitive and accepts numeric text; an unknown name
                    // throws to the caller.
                    if (str != null) result = (T)Enum.Parse(typeof(T), str);
            }
            finally
            {
                t.exit(0, 0);
            }

            return result;
        }

        private static string getStringNodeValue(XmlNode node, string query)
        {
            Trace t = new Trace("ReportHandler.getStringNodeValue(XmlNode, string)", traceDebugger, 5, fileName);
            string retVal = null;

            try
            {
                // Delegates with a null default, so a missing node yields null.
                retVal = getStringNodeValue(node, query, null);
            }
            finally
            {
                t.exit(0, retVal != null ? 1 : 0);
            }

            return retVal;
        }


        private static string getStringNodeValue(XmlNode node, string query, string defaultValue)
        {
            Trace t = new Trace("ReportHandler.getStringNodeValue(XmlNode,string,string)", traceDebugger, 5, fileName);
            string retVal = null;

            try
            {
                // The default is returned only when nothing matches the query; a matching node
                // with a null Value yields null.
                retVal = defaultValue;

                XmlNode n = node.SelectSingleNode(query);

                if (n != null)
                    retVal = n.Value;
            }
            finally
            {
                t.exit(0, retVal != null ? 1 : 0);
            }

            return retVal;
        }

        private static int getIntNodeValue(XmlNode node, string query, int defaultValue)
        {
            Trace t = new Trace("ReportHandler.getIntNodeValue(XmlNode, string, int)", traceDebugger, 5, fileName);

            int retVal = defaultValue;

            try
            {
                XmlNode n = node.SelectSingleNode(query);

                if (n != null)
                {
                    // TryParse sets retVal to 0 on failure, so the default is restored below; e.g.
                    // "5" gives 5, while "" gives defaultValue.
                    bool b = Int32.TryParse(n.Value, out retVal);

                    if (!b)
                    {
                        retVal = defaultValue;
                    }
                }
            }
            finally
            {
                t.exit(0, retVal);
            }

            return retVal;
        }

        /// <summary>
        /// Releases nothing; fs is already closed at the end of every handleVisualizer call.
        /// </summary>
        void IDisposable.Dispose()
        {
            Trace t = new Trace("ReportHandler.Dispose()", traceDebugger, 5, fileName);

            t.exit(0, 0);
        }

        
    }//end class



}
