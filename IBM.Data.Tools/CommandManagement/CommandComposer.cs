/*
 * Builds XML command batches for a remote debugger and hands them, each paired with a byte array
 * of variable values, to a locked queue that another thread drains. At construction an XML master
 * template is read from disk. Each command method finds a TEMPLATE element by name, deep-copies it
 * under the BATCH root of the current batch and fills in its child elements. Callers must call
 * startCommandBatch, then any number of command methods, then endCommandBatch, which serializes
 * the batch and enqueues it as a NamedBlob; DequeueCommand takes batches out in first-in,
 * first-out order. Value setters append raw bytes to a per-batch MemoryStream and record where
 * each value lies in it, while shutdown requests go straight to the router thread rather than
 * through the queue.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;
using System.Diagnostics;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.db2vutlx;


namespace IBM.Data.Tools.CommandManagement
{
	// Summary:
	//    This class implements the IRouter interface on the client side. Every
	//    debugger request (run control, breakpoints, variable values, session
	//    settings) is written as a command into an XML command batch. The
	//    commands are copied from the skeletons of an XML master template.
	//    Each finished batch is put, together with its variable data, into a
	//    command queue that the router thread reads.
	//
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("IBM.db2psmd.CommandComposer.2")]
	[Guid("8c082528-3371-49b4-8caf-93bc96030f77")]
	[AutomationProxy(true)]
	[ComVisible(true)]
	public class CommandComposer : IRouter
	{
		/// <summary>
		/// Passed to every trace Enter call so all records from this class fall under one trace
		/// category.
		/// </summary>
		private const TraceWriter.TraceCategory TraceComponent = TraceWriter.TraceCategory.Debugger;
		/// <summary>
		/// Source name passed to every trace Enter call.
		/// </summary>
		private const string SourceFile = "CommandComposer.cs";

		/// <summary>
		/// Read-only source of command skeletons; addCommand queries it by TEMPLATE name and never
		/// changes it.
		/// </summary>
		private XmlDocument masterTemplate;
		/// <summary>
		/// The batch being built; startCommandBatch replaces it, so commands added before that call
		/// belong to the previous batch.
		/// </summary>
		private XmlDocument sendZone;
		/// <summary>
		/// The BATCH root of sendZone; every imported command is appended here, in call order.
		/// </summary>
		private XmlNode _cmdScopeNode;
		/// <summary>
		/// Holds the binary values of the current batch; setters record Position as an offset
		/// before writing, so offsets grow in write order. composeCommand closes it.
		/// </summary>
		private MemoryStream _xmlVarData;
		/// <summary>
		/// Shared with the thread that calls DequeueCommand; every access in this class locks on
		/// this object.
		/// </summary>
		private Queue _commandQueue;
		/// <summary>
		/// Cached copy of the last value set; the getter returns it without asking the remote side.
		/// </summary>
		private int _maxVarReport;
		/// <summary>
		/// Cached copy of the last value set; the getter returns it without asking the remote side.
		/// </summary>
		private int _sessionTimeout;
		/// <summary>
		/// Cached copy of the last value set; the getter returns it without asking the remote side.
		/// </summary>
		private bool _LogXML;
		/// <summary>
		/// Null when built with the queue-only constructor, in which case shutdown does nothing.
		/// </summary>
		private RouterThread _routerThread;

		/// <summary>
		/// A null templatePath falls back to the default template location. Load failures are
		/// rethrown, so an instance built this way either has a template or is not created. The
		/// queue starts with capacity 16 and grows as needed.
		/// </summary>
		public CommandComposer(RouterThread routerThread, string templatePath)
		{
			s_ctorTrace.Enter("CommandComposer.CommandComposer", TraceComponent, 4, SourceFile, TraceCodes.CtorEnter);

			_commandQueue = new Queue(16);
			_routerThread = routerThread;
			if (templatePath == null)
				masterTemplate = loadMasterTemplate();
			else
				masterTemplate = loadMasterTemplate(templatePath);

			s_ctorTrace.Exit(TraceCodes.CtorExit, 0);
		}

		/// <summary>
		/// Behaves like the other router constructor with a null path: the template is read from
		/// the default location.
		/// </summary>
		public CommandComposer(RouterThread routerThread)
		{
			s_routerCtorTrace.Enter("CommandComposer.CommandComposer", TraceComponent, 4, SourceFile, TraceCodes.CtorEnter);

			_commandQueue = new Queue(16);
			_routerThread = routerThread;
			masterTemplate = loadMasterTemplate();

			s_routerCtorTrace.Exit(TraceCodes.CtorExit, 0);
		}

		/// <summary>
		/// Adopts a caller's queue but loads no template and has no router thread, so
		/// masterTemplate stays null and any command method would fail in addCommand; only the
		/// queue members are usable.
		/// </summary>
		public CommandComposer(Queue commandQueue)
		{
			s_queueCtorTrace.Enter("CommandComposer.CommandComposer", TraceComponent, 2, SourceFile, TraceCodes.CtorQueueEnter);

			_commandQueue = commandQueue;

			s_queueCtorTrace.Exit(TraceCodes.CtorQueueExit, 0);
		}

		/// <summary>
		/// Returns the live queue, not a copy. The lock only covers reading the field, so code that
		/// works with the queue's contents should lock the same object, as DequeueCommand and
		/// composeCommand do.
		/// </summary>
		public Queue commandQueue
		{
			get
			{
				Queue retval = null;
				s_commandQueueTrace.Enter("CommandComposer.get_commandQueue", TraceComponent, 2, SourceFile, TraceCodes.GetQueueEnter);

				s_commandQueueTrace.Checkpoint(TraceCodes.GetQueueLock, "CommandComposer.get_commandQueue");
				lock (_commandQueue)
				{
					s_commandQueueTrace.Checkpoint(TraceCodes.GetQueueInside, "CommandComposer.get_commandQueue");
					retval = _commandQueue;
				}
				s_commandQueueTrace.Checkpoint(TraceCodes.GetQueueExit, "CommandComposer.get_commandQueue");

				// Trace exit value 1 means a queue was returned, 0 means the field was null.
				s_commandQueueTrace.Exit(TraceCodes.GetQueueReturn, (retval == null) ? 0 : 1);
				return retval;
			}
		}

		/// <summary>
		/// This method enqueues the finished command batch, together with the
		/// variable data written for it. It is important to note that batching
		/// thus allows any number of commands to be performed on the SP-side in
		/// a single trip (instead of just one command per trip).
		/// </summary>
		private void composeCommand()
		{
			s_composeTrace.Enter("CommandComposer.composeCommand", TraceComponent, 4, SourceFile, TraceCodes.FlushBatchEnter);

			// Serializes the whole batch, every command appended since startCommandBatch, into one
			// string.
			Utf8StringWriter writer = new Utf8StringWriter();
			sendZone.Save(writer);
			string xmlBatchString = writer.ToString();

			// Close the MemoryStream since its not needed anymore.
			_xmlVarData.Close();

			// MemoryStream.ToArray still works after Close, so the bytes written by the value
			// setters are kept. The closed stream rejects further writes, so setting a value after
			// endCommandBatch fails until startCommandBatch creates a new stream.
			byte[] varData = _xmlVarData.ToArray();
			NamedBlob input = new NamedBlob(xmlBatchString, varData);

			s_composeTrace.Write(TraceCodes.FlushSave, xmlBatchString);

            // Only batches that set values have bytes to trace; batches of plain control commands
            // carry an empty array.
            if (varData.Length > 0)
            {
                s_composeTrace.Write(TraceCodes.FlushWriteBytes, "CommandComposer.composeCommand", varData);
            }

            s_composeTrace.Checkpoint(TraceCodes.FlushEmpty, "CommandComposer.composeCommand");
            // The lock keeps Enqueue from running at the same time as a Dequeue on the reading
            // thread, since Queue itself is not synchronized.
            lock (_commandQueue)
            {
                s_composeTrace.Checkpoint(TraceCodes.FlushEnqueue, "CommandComposer.composeCommand");
                _commandQueue.Enqueue(input);
            }
            s_composeTrace.Checkpoint(TraceCodes.FlushAfterEnqueue, "CommandComposer.composeCommand");

            s_composeTrace.Exit(TraceCodes.FlushEnd, 0);
        }


        /// <summary>returns the next queued command batch, which pairs the xml batch
        /// as string with a separate byte array holding the variable data,
        /// or null when the queue is empty.</summary>
        public NamedBlob DequeueCommand()
        {
            NamedBlob retval = null;
            s_dequeueTrace.Enter("CommandComposer.DequeueCommand", TraceComponent, 8, SourceFile, TraceCodes.DequeueEnter);

            s_dequeueTrace.Checkpoint(TraceCodes.DequeueLock, "CommandComposer.DequeueCommand");
            // Locks the same queue object that composeCommand locks, so a batch is never read
            // while it is being added.
            lock (_commandQueue)
            {
                s_dequeueTrace.Checkpoint(TraceCodes.DequeueInside, "CommandComposer.DequeueCommand");
                // Checking Count first avoids the exception Dequeue throws on an empty queue; an
                // empty queue yields null instead.
                if (_commandQueue.Count > 0)
                    retval = (NamedBlob)_commandQueue.Dequeue();
            }
            s_dequeueTrace.Checkpoint(TraceCodes.DequeueExit, "CommandComposer.DequeueCommand");

            s_dequeueTrace.Exit(TraceCodes.DequeueReturn, (retval == null) ? 0 : 1);

            return retval;

        }

		/// <summary>
		/// A UTF-8 encoder, so a string's byte count can exceed its character count; for example
		/// "é" is 1 char but 2 bytes.
		/// </summary>
		private System.Text.Encoding _ascii = new System.Text.UTF8Encoding();


        /// <summary>
        /// loads the xml "master" document that contains the skeletons to construct
        /// the push and pulls for the backend debugger
        /// </summary>
        private XmlDocument loadMasterTemplate()
        {
            // Builds the default template path and delegates the load; any failure from the
            // path-taking overload propagates to the caller.
            XmlDocument retval = null;
            s_loadDefaultTrace.Enter("CommandComposer.loadMasterTemplate", TraceComponent, 4, SourceFile, TraceCodes.LoadDocumentEnter);
            try
            {
                string pathToXML = null;

                try
                {
                    const string strTemplateName = @"Data\Debugger\SPDebugger_Comm_Template.xml";
                    // Plain string concatenation, so the tools location must already end with a
                    // path separator for the result to be a valid path.
                    pathToXML = IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation + strTemplateName;
                }
                catch (Exception e)
                {
                    // If the tools location cannot be read, the error is only traced and pathToXML
                    // stays null; the load below then fails when File.OpenText rejects the null
                    // path, so construction still ends in an exception.
                    s_loadDefaultTrace.Write(0, e.ToString(), 0);
                }

                retval = loadMasterTemplate(pathToXML);
            }
            finally
            {
                // Runs even when the load throws; the exit value is 0 whenever no document was
                // obtained.
                s_loadDefaultTrace.Exit(TraceCodes.LoadDocumentExit, (retval == null) ? 0 : 1);
            }
            return retval;
        }

        /// <summary>
        /// load xml "master" template from path provided
        /// </summary>
        /// <param name="relativePath">the path to the XML master template</param>
        /// <returns>the loaded XML master doc</returns>
		private XmlDocument loadMasterTemplate(string relativePath)
		{
            // Either returns a fully loaded document or throws; it never returns null.
            XmlDocument retval = null;
   			s_loadTrace.Enter("CommandComposer.loadMasterTemplate", TraceComponent, 4, SourceFile, TraceCodes.LoadDocumentEnter);
			
			try
			{
				try
				{
					// Throws if the path is null, empty or points to a missing file; the exception
					// is traced and rethrown below.
					StreamReader file = File.OpenText(relativePath);
					retval = new XmlDocument();
					// With no resolver, external DTDs and entities named in the template are not
					// fetched during LoadXml.
					retval.XmlResolver = null;
					// Keeps whitespace nodes so the skeletons are copied into batches exactly as
					// written in the template file.
					retval.PreserveWhitespace = true;
					string xml = file.ReadToEnd();
					// Traces the raw template text before parsing, so a malformed file can still
					// be seen in the trace.
					s_loadTrace.Write(TraceCodes.LoadDocumentRead, xml);
					retval.LoadXml(xml);
				}
				catch( Exception e )
				{
					s_loadTrace.Write(0, e.ToString(), 0);
					// Rethrows after tracing so the constructor fails rather than leaving
					// masterTemplate null.
					throw;
				}
			}
			finally
			{
				// Exit reports 1 whenever the XmlDocument object was created, even if LoadXml then
				// threw.
				s_loadTrace.Exit(TraceCodes.LoadDocumentExit, (retval == null) ? 0 : 1);
			}
            return retval;
		}


		/// <summary>
		/// Must be called before any command method and before endCommandBatch, since those use
		/// sendZone, _cmdScopeNode and _xmlVarData, which are first set here. Calling it again
		/// discards an unfinished batch.
		/// </summary>
		public void startCommandBatch()
		{
			s_startBatchTrace.Enter("CommandComposer.startCommandBatch", TraceComponent, 4, SourceFile, TraceCodes.StartBatchEnter);
			
			sendZone = new XmlDocument();
			sendZone.CreateXmlDeclaration( "1.0", "UTF-8", null );
			sendZone.CreateDocumentType( "BATCH", null, null, null );

			// A fresh stream per batch, so offsets recorded by the value setters start at 0 for
			// every batch.
			_xmlVarData = new MemoryStream();

			XmlElement newBATCH = sendZone.CreateElement("BATCH");
			// The BATCH element is the document root, and all commands of this batch become its
			// children.
			_cmdScopeNode = sendZone.AppendChild(newBATCH);

			s_startBatchTrace.Exit(TraceCodes.StartBatchExit, 0);
		}

		/// <summary>
		/// Serializes and enqueues the current batch; the batch's byte stream is closed afterwards,
		/// so startCommandBatch must be called before composing another batch.
		/// </summary>
		public void endCommandBatch()
		{
			s_endBatchTrace.Enter("CommandComposer.endCommandBatch", TraceComponent, 4, SourceFile, TraceCodes.EndBatchEnter);
			
			composeCommand();

			s_endBatchTrace.Exit(TraceCodes.EndBatchExit, 0);

		}

		/// <summary>
		/// selects a "skeleton" from the master template and imports it into the
		/// existing document as a child of the _cmdScopeNode
		/// </summary>
		private XmlNode addCommand(string commandName)
		{
			s_addCommandTrace.Enter("CommandComposer.addCommand", TraceComponent, 4, SourceFile, TraceCodes.CloneTemplateEnter);
			// The command name is placed inside an XPath attribute test; if no TEMPLATE element
			// carries that name, SelectSingleNode returns null and CloneNode throws a
			// NullReferenceException.
			XmlNode commandTemplate = masterTemplate.SelectSingleNode("//TEMPLATE[@name='" + commandName + "']");
			commandTemplate = commandTemplate.CloneNode(true);

            s_addCommandTrace.Exit(TraceCodes.CloneTemplateExit, 0);

            // ImportNode copies the skeleton into sendZone, since a node owned by masterTemplate
            // cannot be appended to another document. The returned node is the appended command,
            // which callers fill in.
            return _cmdScopeNode.AppendChild(sendZone.ImportNode(commandTemplate, true));
		}

        #region IRouter Interface members
        /// <summary>
        /// The getter returns the cached value; the setter also appends a SESSION_TIMEOUT command,
        /// so it needs an open batch.
        /// </summary>
        int IRouter.SessionTimeout
        {
            get
            {
                s_getSessionTimeoutTrace.Enter("CommandComposer.get_SessionTimeout", TraceComponent, 4, SourceFile, TraceCodes.GetTimeoutEnter);
                
                s_getSessionTimeoutTrace.Exit(TraceCodes.GetTimeoutExit, _sessionTimeout);

                return _sessionTimeout;

            }
            set
            {
                s_setSessionTimeoutTrace.Enter("CommandComposer.set_SessionTimeout", TraceComponent, 4, SourceFile, TraceCodes.SetTimeoutEnter);

                _sessionTimeout = value;

                XmlNode node = addCommand("SESSION_TIMEOUT");
                // InnerText replaces the whole content of the command element with the number in
                // decimal form.
                node.InnerText = value.ToString();

                s_setSessionTimeoutTrace.Exit(TraceCodes.SetTimeoutExit, value);
            }
        }

        /// <summary>
        /// The getter returns the cached value; the setter also appends a MAX_VAR_REPORT command,
        /// so it needs an open batch.
        /// </summary>
        int IRouter.MaxVarReportSize
        {
            get
            {
                s_getMaxVarReportTrace.Enter("CommandComposer.get_MaxVarReportSize", TraceComponent, 4, SourceFile, TraceCodes.GetReportSizeEnter);

                s_getMaxVarReportTrace.Exit(TraceCodes.GetReportSizeExit, _maxVarReport);

                return _maxVarReport;
            }
            set
            {
                s_setMaxVarReportTrace.Enter("CommandComposer.set_MaxVarReportSize", TraceComponent, 4, SourceFile, TraceCodes.SetReportSizeEnter);

                _maxVarReport = value;

                XmlNode node = addCommand("MAX_VAR_REPORT");
                node.InnerText = value.ToString();

                s_setMaxVarReportTrace.Exit(TraceCodes.SetReportSizeExit, value);
            }
        }


        /// <summary>
        /// The getter returns the cached flag; the setter also appends an XML_LOGGING command, so
        /// it needs an open batch.
        /// </summary>
        bool IRouter.LogXML
        {
            get
            {
                s_getLogXmlTrace.Enter("CommandComposer.get_LogXML", TraceComponent, 4, SourceFile, TraceCodes.GetLogXmlEnter);

                s_getLogXmlTrace.Exit(TraceCodes.GetLogXmlExit, (_LogXML == true) ? 1 : 0);
                return _LogXML;
            }
            set
            {
                s_setLogXmlTrace.Enter("CommandComposer.set_LogXML", TraceComponent, 4, SourceFile, TraceCodes.SetLogXmlEnter);

                _LogXML = value;
                XmlNode node = addCommand("XML_LOGGING");
                // The flag travels as the text "ON" or "OFF", not as a boolean literal.
                node.InnerText = (value == true) ? "ON" : "OFF";

                s_setLogXmlTrace.Exit(TraceCodes.SetLogXmlExit, (value == true) ? 1 : 0);
            }
        }

        /// <summary>
        /// Appends one LIK_REGISTER command and fills five child elements by name; each named child
        /// must exist in the skeleton, otherwise SelectSingleNode returns null and the assignment
        /// throws.
        /// </summary>
        public void registerRoutine(string strSchema, string strName, string strSpecName, string strPath, RoutineType eType)
		{
			s_registerRoutineTrace.Enter("CommandComposer.registerRoutine", TraceComponent, 4, SourceFile, TraceCodes.RegisterRoutineEnter);

			XmlNode node = addCommand("LIK_REGISTER");

            node.SelectSingleNode("SCHEMA").InnerText = strSchema;
            node.SelectSingleNode("NAME").InnerText      = strName;
			node.SelectSingleNode("SPEC_NAME").InnerText = strSpecName;
			node.SelectSingleNode("PATH").InnerText      = strPath;
			// The enum travels by its member name, as produced by ToString.
			node.SelectSingleNode("TYPE").InnerText      = eType.ToString();

			s_registerRoutineTrace.Exit(TraceCodes.RegisterRoutineExit, 0);
        }

        /// <summary>
        /// Fills the skeleton's DEBUG_ID with the debug id and sets NAME, TYPE and CHILD_NAME
        /// through the Value property of the selected nodes.
        /// </summary>
        public void registerVariable(string strName, int nType, string strChildName, int nSpDebugID)
        {
            XmlNode node = addCommand("LIK_VAR_REGISTER");
            node.SelectSingleNode("DEBUG_ID").InnerText = nSpDebugID.ToString();
            node.SelectSingleNode("NAME").Value = strName;
            node.SelectSingleNode("TYPE").Value = nType.ToString();
            node.SelectSingleNode("CHILD_NAME").Value = strChildName;
        }

        /// <summary>
        /// Appends one LIK_UNREGISTER command and writes the given value into its SPEC_NAME node.
        /// </summary>
        public void unregisterRoutine(string stringValue)
		{
			s_unregisterRoutineTrace.Enter("CommandComposer.unregisterRoutine", TraceComponent, 4, SourceFile, TraceCodes.UnregisterEnter);

			XmlNode node = addCommand("LIK_UNREGISTER");
            node.SelectSingleNode("SPEC_NAME").Value = stringValue;
			
			s_unregisterRoutineTrace.Exit(TraceCodes.UnregisterExit, 0);
		}

		public void unused()
		{
			// DO NOTHING. Dummy Method
		}

		/// <summary>
		/// Commands like this one carry no data: the skeleton is copied as it stands from the
		/// template.
		/// </summary>
		public void startRun()
		{
			s_startRunTrace.Enter("CommandComposer.startRun", TraceComponent, 4, SourceFile, TraceCodes.StartRunEnter);

			addCommand("RUN_START");
			
			s_startRunTrace.Exit(TraceCodes.StartRunExit, 0);
		}

		public void endRun()
		{
			s_endRunTrace.Enter("CommandComposer.endRun", TraceComponent, 4, SourceFile, TraceCodes.EndRunEnter);

			addCommand("RUN_FINISH");
			
			s_endRunTrace.Exit(TraceCodes.EndRunExit, 0);
		}

		public void stepInto()
		{
			s_stepIntoTrace.Enter("CommandComposer.stepInto", TraceComponent, 4, SourceFile, TraceCodes.StepIntoEnter);

			addCommand("STEP_INTO");

			s_stepIntoTrace.Exit(TraceCodes.StepIntoExit, 0);
		}

		public void stepOut()
		{
			s_stepOutTrace.Enter("CommandComposer.stepOut", TraceComponent, 4, SourceFile, TraceCodes.StepOutEnter);

			addCommand("STEP_OUT");
			
			s_stepOutTrace.Exit(TraceCodes.StepOutExit, 0);
		}

		public void stepOver()
		{
			s_stepOverTrace.Enter("CommandComposer.stepOver", TraceComponent, 4, SourceFile, TraceCodes.StepOverEnter);

			addCommand("STEP_OVER");
			
			s_stepOverTrace.Exit(TraceCodes.StepOverExit, 0);
		}

		public void stepReturn()
		{
			s_stepReturnTrace.Enter("CommandComposer.stepReturn", TraceComponent, 4, SourceFile, TraceCodes.StepReturnEnter);

			addCommand("STEP_RETURN");
			
			s_stepReturnTrace.Exit(TraceCodes.StepReturnExit, 0);
		}

		public void stepRun()
		{
			s_stepRunTrace.Enter("CommandComposer.stepRun", TraceComponent, 4, SourceFile, TraceCodes.StepRunEnter);

			addCommand("STEP_RUN");

			s_stepRunTrace.Exit(TraceCodes.StepRunExit, 0);
		}

		/// <summary>
		/// Only the line number is sent; InnerText replaces the whole content of the command
		/// element, so any child elements in the skeleton are dropped.
		/// </summary>
		public void stepRunToLine(string strPath, int nLine)
		{
			s_stepRunToLineTrace.Enter("CommandComposer.stepRunToLine", TraceComponent, 4, SourceFile, TraceCodes.StepRunToLineEnter);

			XmlNode node = addCommand("STEP_RUN_TO_LINE");
			node.InnerText = nLine.ToString();
			
			s_stepRunToLineTrace.Exit(TraceCodes.StepRunToLineExit, 0);
		}

		public void stepBreak()
		{
			s_stepBreakTrace.Enter("CommandComposer.stepBreak", TraceComponent, 4, SourceFile, TraceCodes.StepBreakEnter);

			addCommand("STEP_BREAK");

			s_stepBreakTrace.Exit(TraceCodes.StepBreakExit, 0);
		}

        /// <summary>
        /// Appends a LINE_BREAKPOINT_ADD command whose ENABLED node gets "ON" or "OFF" and whose
        /// LINE element gets the line number as text.
        /// </summary>
        public void addLineBreakPoint(string strPath, int nLine, bool bEnabled, int nID, int nPassCount, PassCountMode nPassCountMode)

		{
			s_addLineBreakTrace.Enter("CommandComposer.addLineBreakPoint", TraceComponent, 4, SourceFile, TraceCodes.AddLineBreakEnter);

			XmlNode node = addCommand("LINE_BREAKPOINT_ADD");
			node.SelectSingleNode("SPEC_NAME").Value = strPath;
			node.SelectSingleNode("DEBUG_ID").Value  = nID.ToString();
			node.SelectSingleNode("ENABLED").Value   = (bEnabled) ? "ON" : "OFF";
			node.SelectSingleNode("LINE").InnerText  = nLine.ToString();
			
			s_addLineBreakTrace.Exit(TraceCodes.AddLineBreakExit, 0);
		}        

		/// <summary>
		/// Uses the same node layout as the line variant: the variable name goes into SPEC_NAME and
		/// nType into the LINE element.
		/// </summary>
		public void addVariableBreakPoint(string strName, int nType, bool bEnabled, int nID, int nPassCount, PassCountMode nPassCountMode)
		{
			s_addVariableBreakTrace.Enter("CommandComposer.addVariableBreakPoint", TraceComponent, 4, SourceFile, TraceCodes.AddVariableBreakEnter);

			XmlNode node = addCommand("VARIABLE_BREAKPOINT_ADD");
			node.SelectSingleNode("SPEC_NAME").Value = strName;
			node.SelectSingleNode("DEBUG_ID").Value  = nID.ToString();
			node.SelectSingleNode("ENABLED").Value   = (bEnabled) ? "ON" : "OFF";
			node.SelectSingleNode("LINE").InnerText  = nType.ToString();
			
			s_addVariableBreakTrace.Exit(TraceCodes.AddVariableBreakExit, 0);
		}   

        /// <summary>
        /// bvalue2 chooses the skeleton: true appends VARIABLE_BREAKPOINT_UPDATE, false appends
        /// LINE_BREAKPOINT_UPDATE; both are filled the same way.
        /// </summary>
        public void updateBreakpoint(string stringValue, int nID, bool bvalue2, int pass_count, PassCountMode pass_count_mode)
        {
            s_updateBreakTrace.Enter("CommandComposer.updateBreakpoint", TraceComponent, 4, SourceFile, TraceCodes.UpdateBreakEnter);

            XmlNode node = null;

            if (bvalue2 == true)
            {
                node = addCommand("VARIABLE_BREAKPOINT_UPDATE");
            }
            else
            {
                node = addCommand("LINE_BREAKPOINT_UPDATE");
            }

            node.SelectSingleNode("SPEC_NAME").Value = stringValue;
            node.SelectSingleNode("DEBUG_ID").InnerText = nID.ToString();

            s_updateBreakTrace.Exit(TraceCodes.UpdateBreakExit, 0);
        }

		/// <summary>
		/// Appends LINE_BREAKPOINT_REMOVE, writing the path into SPEC_NAME and nLine as text into
		/// DEBUG_ID.
		/// </summary>
		public void removeBreakpoint(string strPath, int nLine)
		{
			s_removeBreakTrace.Enter("CommandComposer.removeBreakpoint", TraceComponent, 4, SourceFile, TraceCodes.RemoveBreakEnter);

			XmlNode node = addCommand("LINE_BREAKPOINT_REMOVE");
			node.SelectSingleNode("SPEC_NAME").Value   = strPath;
			node.SelectSingleNode("DEBUG_ID").InnerText = nLine.ToString();
			
			s_removeBreakTrace.Exit(TraceCodes.RemoveBreakExit, 0);
		}

		/// <summary>
		/// A null value sends only name and type through the VARIABLE_VALUE_SET_TEXT skeleton and
		/// writes no bytes; otherwise the UTF-8 bytes go into the batch's byte stream and the
		/// command records where.
		/// </summary>
		public void setTextVariableValue(int nDebugID, string strName, int nType, string strValue, bool bNull)
		{
            s_setTextTrace.Enter("CommandComposer.setTextVariableValue", TraceComponent, 4, SourceFile, TraceCodes.SetTextEnter);

			if( bNull )
			{
				XmlNode node = addCommand("VARIABLE_VALUE_SET_TEXT");
				node.SelectSingleNode("NAME").Value     = strName;
				node.SelectSingleNode("DEBUG_ID").Value = nType.ToString();
			}
			else
			{
				// Encodes before the command is built so the byte length is known when the nodes
				// are filled.
				byte[] bytes = _ascii.GetBytes( strValue );
				int len = bytes.Length;

                XmlNode node = addCommand("VAR_VALUE_SET_TEXT");
                node.SelectSingleNode("NAME").Value = strName;
                node.SelectSingleNode("DEBUG_ID").Value = nType.ToString();
                // The offset is the stream position before this value is written. Example: with
                // "abc" written first (OFFSET 0, LENGTH 3), a following "é" gets OFFSET 3, LENGTH
                // 2 and VALUE_LENGTH 1, since LENGTH counts bytes and VALUE_LENGTH counts
                // characters.
                node.SelectSingleNode("OFFSET").Value = _xmlVarData.Position.ToString();
                node.SelectSingleNode("LENGTH").Value = len.ToString();
                node.SelectSingleNode("VALUE_LENGTH").Value = strValue.Length.ToString();

                // Writing after the nodes are filled keeps the recorded OFFSET equal to where
                // these bytes land.
                _xmlVarData.Write( bytes, 0, len );
			}
			
			s_setTextTrace.Exit(TraceCodes.SetTextExit, 0);
		}        

		/// <summary>
		/// Same null versus value split as setTextVariableValue, using the LARGE_ skeletons; here
		/// OFFSET gets nLength, LENGTH the character count, VALUE_LENGTH the stream position and
		/// DATA_LENGTH the byte count.
		/// </summary>
		public void setLargeTextVariableValue(int nDebugID, string strName, int nType, string strValue, int nLength, bool bNull)
		{
			s_setLargeTextTrace.Enter("CommandComposer.setLargeTextVariableValue", TraceComponent, 4, SourceFile, TraceCodes.SetLargeTextEnter);

			if( bNull )
			{
				XmlNode node = addCommand("LARGE_VARIABLE_VALUE_SET_TEXT");
				node.SelectSingleNode("NAME").Value     = strName;
				node.SelectSingleNode("DEBUG_ID").Value = nType.ToString();
			}
			else
			{
				byte[] bytes = _ascii.GetBytes( strValue );
				int len = bytes.Length;

				XmlNode node = addCommand("LARGE_VAR_VALUE_SET_TEXT");

				node.SelectSingleNode("NAME").Value         = strName;
				node.SelectSingleNode("DEBUG_ID").Value     = nType.ToString();
				node.SelectSingleNode("OFFSET").Value       = nLength.ToString();
				node.SelectSingleNode("LENGTH").Value       = strValue.Length.ToString();
				node.SelectSingleNode("VALUE_LENGTH").Value = _xmlVarData.Position.ToString();
				node.SelectSingleNode("DATA_LENGTH").Value  = len.ToString();

				_xmlVarData.Write( bytes, 0, len );
			}
			
			s_setLargeTextTrace.Exit(TraceCodes.SetLargeTextExit, 0);
		}        

		/// <summary>
		/// A null value sends only name and type; otherwise the bytes are appended as given, with
		/// LENGTH their count and OFFSET the stream position before the write.
		/// </summary>
		public void setBitVariableValue(int nDebugID, string strName, int nType, byte[] abValue, bool bNull)
		{
			s_setBitTrace.Enter("CommandComposer.setBitVariableValue", TraceComponent, 4, SourceFile, TraceCodes.SetBitEnter);

			if( bNull )
			{
				XmlNode node = addCommand("VARIABLE_VALUE_SET_BIT");
				node.SelectSingleNode("NAME").Value     = strName;
				node.SelectSingleNode("DEBUG_ID").Value = nType.ToString();
			}
			else
			{
				XmlNode node = addCommand("VAR_VALUE_SET_BIT");

                node.SelectSingleNode("NAME").Value = strName;
                node.SelectSingleNode("DEBUG_ID").Value = nType.ToString();
                node.SelectSingleNode("LENGTH").Value = abValue.Length.ToString();
                node.SelectSingleNode("OFFSET").Value = _xmlVarData.Position.ToString();

				// Writes the whole array, matching the LENGTH recorded above; a null abValue with
				// bNull false throws earlier, at abValue.Length.
				_xmlVarData.Write( abValue, 0, abValue.Length );
			}
			
			s_setBitTrace.Exit(TraceCodes.SetBitExit, 0);
		}        

		/// <summary>
		/// Here OFFSET carries the caller's nOffset and VALUE_LENGTH carries the stream position
		/// where this chunk's bytes start; nLength is not written into the command.
		/// </summary>
		public void setLargeBitVariableValue(int nDebugID, string strName, int nType, byte[] abValue, int nOffset, int nLength, bool bNull)
		{
			s_setLargeBitTrace.Enter("CommandComposer.setLargeBitVariableValue", TraceComponent, 4, SourceFile, TraceCodes.SetLargeBitEnter);

			if( bNull )
			{
				XmlNode node = addCommand("VARIABLE_VALUE_SET_LARGE_BIT");
				node.SelectSingleNode("NAME").Value     = strName;
				node.SelectSingleNode("DEBUG_ID").Value = nType.ToString();
			}
			else
			{
				XmlNode node = addCommand("LARGE_VAR_VALUE_SET_BIT");

                node.SelectSingleNode("NAME").Value         = strName;
                node.SelectSingleNode("DEBUG_ID").Value     = nType.ToString();
                node.SelectSingleNode("OFFSET").Value       = nOffset.ToString();
                node.SelectSingleNode("LENGTH").Value       = abValue.Length.ToString();
                node.SelectSingleNode("VALUE_LENGTH").Value = _xmlVarData.Position.ToString();

				_xmlVarData.Write( abValue, 0, abValue.Length );
			}
			
			s_setLargeBitTrace.Exit(TraceCodes.SetLargeBitExit, 0);
		}        

		/// <summary>
		/// apparently there is a limit (of 64k) on the amount of data that we can dynamically grow in an xml zone of memory
		/// on the agent side. This either means we can alllocate a bigger chunk of memory for this message, or we can
		/// chop this command up into chunks that satisfies our current memory restrictions. It is assumed that the latter is the
		/// desired fix.
		/// </summary>
		public void setLargeBitVariableRange(int nDebugID, string strName, int nType, int nDesiredLength, int nOffset)
		{
			s_setLargeBitRangeTrace.Enter("CommandComposer.setLargeBitVariableRange", TraceComponent, 4, SourceFile, TraceCodes.SetLargeBitRangeEnter);

			// Only describes a range by DESIRED_LENGTH and OFFSET; no bytes are added to the
			// batch's byte stream.
			XmlNode node = addCommand("LARGE_VAR_VALUE_SET_BIT_RANGE");

			node.SelectSingleNode("NAME").Value           = strName;
			node.SelectSingleNode("DEBUG_ID").Value       = nType.ToString();
			node.SelectSingleNode("DESIRED_LENGTH").Value = nDesiredLength.ToString();
			node.SelectSingleNode("OFFSET").Value         = nOffset.ToString();

			s_setLargeBitRangeTrace.Exit(TraceCodes.SetLargeBitRangeExit, 0);
		}        

		/// <summary>
		/// Acts at once on the router thread instead of queuing a command: true calls
		/// shutdownSocket, false calls terminateSession. With no router thread it does nothing.
		/// </summary>
		public void shutdown(bool fRemoteShutdown)
		{
			s_shutdownTrace.Enter("CommandComposer.shutdown", TraceComponent, 2, SourceFile, TraceCodes.ShutdownEnter);

            if (_routerThread != null)
            {
                if (fRemoteShutdown)
                    _routerThread.shutdownSocket();
                else
                    _routerThread.terminateSession();
            }
        
			s_shutdownTrace.Exit(TraceCodes.ShutdownExit, 0);
		}

		/// <summary>
		/// Unlike shutdown, this only appends a TERMINATE command to the open batch; nothing is
		/// sent until endCommandBatch and the reader dequeue it.
		/// </summary>
		public void terminate()
		{
			s_terminateTrace.Enter("CommandComposer.terminate", TraceComponent, 2, SourceFile, TraceCodes.TerminateEnter);

			addCommand("TERMINATE");

			s_terminateTrace.Exit(TraceCodes.TerminateExit, 0);
		}

        /// <summary>
        /// Text counterpart of setLargeBitVariableRange: describes a range by DESIRED_LENGTH and
        /// OFFSET and writes no bytes.
        /// </summary>
        public void setLargeTextVariableRange(int nDebugID, string strName, int nType, int nDesiredLength, int nOffset)
		{
			s_setLargeTextRangeTrace.Enter("CommandComposer.setLargeTextVariableRange", TraceComponent, 2, SourceFile, TraceCodes.SetLargeTextRangeEnter);

			XmlNode node = addCommand("LARGE_VAR_VALUE_SET_TEXT_RANGE");

			node.SelectSingleNode("NAME").Value           = strName;
			node.SelectSingleNode("DEBUG_ID").Value       = nType.ToString();
			node.SelectSingleNode("DESIRED_LENGTH").Value = nDesiredLength.ToString();
			node.SelectSingleNode("OFFSET").Value         = nOffset.ToString();

			s_setLargeTextRangeTrace.Exit(TraceCodes.SetLargeTextRangeExit, 0);
		}
		#endregion

		/// <summary>
		/// One static writer per traced member, shared by all instances; each member's Enter and
		/// Exit calls go through its own writer.
		/// </summary>
		private static TraceWriter s_ctorTrace = new TraceWriter();
		private static TraceWriter s_queueCtorTrace = new TraceWriter();
		private static TraceWriter s_routerCtorTrace = new TraceWriter();
		private static TraceWriter s_commandQueueTrace = new TraceWriter();
		private static TraceWriter s_composeTrace = new TraceWriter();
		private static TraceWriter s_dequeueTrace = new TraceWriter();
		private static TraceWriter s_loadDefaultTrace = new TraceWriter();
		private static TraceWriter s_loadTrace = new TraceWriter();
		private static TraceWriter s_startBatchTrace = new TraceWriter();
		private static TraceWriter s_endBatchTrace = new TraceWriter();
		private static TraceWriter s_addCommandTrace = new TraceWriter();
		private static TraceWriter s_getSessionTimeoutTrace = new TraceWriter();
		private static TraceWriter s_setSessionTimeoutTrace = new TraceWriter();
		private static TraceWriter s_getMaxVarReportTrace = new TraceWriter();
		private static TraceWriter s_setMaxVarReportTrace = new TraceWriter();
		private static TraceWriter s_getLogXmlTrace = new TraceWriter();
		private static TraceWriter s_setLogXmlTrace = new TraceWriter();
		private static TraceWriter s_registerRoutineTrace = new TraceWriter();
		private static TraceWriter s_unregisterRoutineTrace = new TraceWriter();
		private static TraceWriter s_startRunTrace = new TraceWriter();
		private static TraceWriter s_endRunTrace = new TraceWriter();
		private static TraceWriter s_stepIntoTrace = new TraceWriter();
		private static TraceWriter s_stepOutTrace = new TraceWriter();
		private static TraceWriter s_stepOverTrace = new TraceWriter();
		private static TraceWriter s_stepReturnTrace = new TraceWriter();
		private static TraceWriter s_stepRunTrace = new TraceWriter();
		private static TraceWriter s_stepRunToLineTrace = new TraceWriter();
		private static TraceWriter s_stepBreakTrace = new TraceWriter();
		private static TraceWriter s_addLineBreakTrace = new TraceWriter();
		private static TraceWriter s_addVariableBreakTrace = new TraceWriter();
		private static TraceWriter s_updateBreakTrace = new TraceWriter();
		private static TraceWriter s_removeBreakTrace = new TraceWriter();
		private static TraceWriter s_setTextTrace = new TraceWriter();
		private static TraceWriter s_setLargeTextTrace = new TraceWriter();
		private static TraceWriter s_setBitTrace = new TraceWriter();
		private static TraceWriter s_setLargeBitTrace = new TraceWriter();
		private static TraceWriter s_setLargeBitRangeTrace = new TraceWriter();
		private static TraceWriter s_shutdownTrace = new TraceWriter();
		private static TraceWriter s_terminateTrace = new TraceWriter();
		private static TraceWriter s_setLargeTextRangeTrace = new TraceWriter();

		/// <summary>
		/// Distinct integer ids, 1 through 91 with none repeated, that mark each trace point passed
		/// to Enter, Exit, Checkpoint and Write.
		/// </summary>
		[ComVisible(false)]
		private struct TraceCodes
		{
			public const int CtorEnter = 1;
			public const int CtorExit = 2;
			public const int FlushBatchEnter = 3;
			public const int TraceMode = 4;
			public const int FlushEmpty = 5;
			public const int FlushEnqueue = 6;
			public const int FlushAfterEnqueue = 7;
			public const int FlushEnd = 8;
			public const int DequeueEnter = 9;
			public const int DequeueLock = 10;
			public const int DequeueInside = 11;
			public const int DequeueExit = 12;
			public const int LoadDocumentEnter = 13;
			public const int LoadDocumentRead = 14;
			public const int LoadDocumentExit = 15;
			public const int FlushSave = 16;
			public const int DequeueReturn = 17;
			public const int StartBatchEnter = 18;
			public const int StartBatchExit = 19;
			public const int EndBatchEnter = 20;
			public const int EndBatchExit = 21;
			public const int CloneTemplateEnter = 22;
			public const int CloneTemplateExit = 23;
			public const int GetTimeoutEnter = 24;
			public const int GetTimeoutExit = 25;
			public const int SetTimeoutEnter = 26;
			public const int SetTimeoutExit = 27;
			public const int GetReportSizeEnter = 28;
			public const int GetReportSizeExit = 29;
			public const int SetReportSizeEnter = 30;
			public const int SetReportSizeExit = 31;
			public const int GetLogXmlEnter = 32;
			public const int GetLogXmlExit = 33;
			public const int RegisterRoutineEnter = 34;
			public const int RegisterRoutineExit = 35;
			public const int UnregisterEnter = 36;
			public const int UnregisterExit = 37;
			public const int Reserved38 = 38;
			public const int Reserved39 = 39;
			public const int StartRunEnter = 40;
			public const int StartRunExit = 41;
			public const int EndRunEnter = 42;
			public const int EndRunExit = 43;
			public const int SetLargeBitRangeEnter = 44;
			public const int SetLargeBitRangeExit = 45;
			public const int SetLargeBitEnter = 46;
			public const int SetLargeBitExit = 47;
			public const int SetBitEnter = 48;
			public const int SetBitExit = 49;
			public const int SetLargeTextEnter = 50;
			public const int SetLargeTextExit = 51;
			public const int SetTextEnter = 52;
			public const int SetTextExit = 53;
			public const int RemoveBreakEnter = 54;
			public const int RemoveBreakExit = 55;
			public const int UpdateBreakEnter = 56;
			public const int UpdateBreakExit = 57;
			public const int AddVariableBreakEnter = 58;
			public const int AddVariableBreakExit = 59;
			public const int AddLineBreakEnter = 60;
			public const int AddLineBreakExit = 61;
			public const int StepBreakEnter = 62;
			public const int StepBreakExit = 63;
			public const int StepRunToLineEnter = 64;
			public const int StepRunToLineExit = 65;
			public const int StepRunEnter = 66;
			public const int StepRunExit = 67;
			public const int StepReturnEnter = 68;
			public const int StepReturnExit = 69;
			public const int StepOverEnter = 70;
			public const int StepOverExit = 71;
			public const int StepOutEnter = 72;
			public const int StepOutExit = 73;
			public const int StepIntoEnter = 74;
			public const int StepIntoExit = 75;
			public const int SetLogXmlEnter = 76;
			public const int SetLogXmlExit = 77;
			public const int CtorQueueEnter = 78;
			public const int CtorQueueExit = 79;
			public const int GetQueueEnter = 80;
			public const int GetQueueLock = 81;
			public const int GetQueueInside = 82;
			public const int GetQueueExit = 83;
			public const int GetQueueReturn = 84;
			public const int ShutdownEnter = 85;
			public const int ShutdownExit = 86;
			public const int SetLargeTextRangeEnter = 87;
			public const int SetLargeTextRangeExit = 88;
			public const int TerminateEnter = 89;
			public const int TerminateExit = 90;
			public const int FlushWriteBytes = 91;
		}
	}
}
