#region Using directives

using System;
using System.Text;
using System.Xml;
using System.IO;

using System.Runtime.InteropServices;
using IBM.Data.Tools.db2vutlx;

using IBM.Data.Tools.db2vmdlx;

using System.Collections.Generic;
using System.Threading;


#endregion Using directives

namespace IBM.Data.Tools.Debugger.Unified.Client
{
	/// <summary>
	/// Assists with composing commands intended for the PSM Debugger
	/// </summary>
	[ComVisible(false), global::System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public class CommandComposer : IDisposable
	{

		private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
		private const String fileName = "CommandComposerUD.cs";


		/// <summary>
		/// Different Hit Modes for breakpoints - the values must exactly match the 
		/// ones in the HitMode enum defined in the DM
		/// </summary>
		[ComVisible(false)]
		public struct HitMode
		{
			string code;

			/// <summary>
			/// The code string is what goes into the hitMode attribute. Always maps to an empty
			/// string.
			/// </summary>
			public override string ToString()
			{
				return code;
			}
			private HitMode(string code)
			{
				this.code = code;
			}

			/// <summary>
			/// The field values must stay in step with the debugger manager's HitMode codes, since
			/// they are sent as-is.
			/// </summary>
			public static HitMode Equal = new HitMode("e");
			public static HitMode EqualOrGreater = new HitMode("g");
			public static HitMode EqualOrLess = new HitMode("l");
			public static HitMode Multiple = new HitMode("m");
			public static HitMode Always = new HitMode("");
		}

		/// <summary>
		/// A XmlDocument to compose a command(for a single client)
		/// </summary>
		private XmlDocument commandXmlDoc;

		/// <summary>
		/// A XmlDocument to compose request(s) for a single or many clients
		/// </summary>
		private XmlDocument requestsXmlDoc;

		/// <summary>
		/// Accumulates raw (unencoded) binary data.  This stream can contain 
		/// a mix of binary data from different set variable commands.  
		/// When the command is sent, this data is encoded into a Base64Binary format 
		/// suitable for transmission
		/// </summary>
		private MemoryStream binStream;

        /// <summary>
        /// Underlying storage for commandQueue property
        /// </summary>
        private Queue<Request> mRequestQueue;

        /// <summary>
        /// Thread (if any) used to set breakpoints and variables
        /// </summary>
        private RouterThread mThread;

        /// <summary>
        /// Text encoding used for all data transmitted
        /// </summary>
        private Encoding encoding = new UTF8Encoding();

		/// <summary>
		/// Request ID to use for the next command - set to null if all commands 
		/// are not  part of a larger request.
		/// </summary>
		private string mRID;

		/// <summary>
		/// FID of the frame to use for the next command - set to -1 if all commands 
		/// are not to be run in the context of a specific stack frame
		/// </summary>
		private long mFID = -1;

		/// <summary>
		/// This is the ID for the debugged stored procedure routine that the next command 
		/// should affect - it is useful to record this because a single client connection 
		/// could spawn many routines, sequentially or all at once(via async routines).
		/// </summary>
		private string mConnectionID;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="thread">used for background processing (i.e. add/remove breakpoint or set/get variable)</param>
		public CommandComposer(RouterThread thread)
		{
			Trace debugTrace = new Trace("CommandComposer.CommandComposer(RouterThread)", traceDebugger, 4, fileName);
            // The initial capacity of 16 is only a starting size; the queue grows as needed.
            mRequestQueue = new Queue<Request>(16);
			// Only this constructor sets a thread. Instances built from a queue have a null
			// mThread, so shutdown and Dispose do nothing for them.
			mThread = thread;
			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="commandQueue">used for foreground processing (i.e. step debugger command such as stepOver)</param>
        public CommandComposer(Queue<Request> commandQueue)
		{
			Trace debugTrace = new Trace("CommandComposer.CommandComposer(Queue)", traceDebugger, 4, fileName, 0);
            // The caller's queue is used directly, so requests enqueued here show up in the
            // caller's queue immediately.
            mRequestQueue = commandQueue;
			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Provides access to the commands that have been composed
		/// This is a "copy only" property, BEWARE!, since it returns a refernce back (not a deep copy)
		/// this allows a client object to pass off this queue, and initiate a new queue for the next command batch
		/// </summary>
        public Queue<Request> commandQueue
		{
			get
			{
				Trace debugTrace = new Trace("CommandComposer.commandQueue", traceDebugger, 2, fileName);
                Queue<Request> q = null;
				debugTrace.text(0, "locking mCommandQueue");
				// The lock guards only the read of the reference. The caller gets the live queue,
				// not a copy, and must lock on it as well when it touches it concurrently with
				// enqueue or dequeue.
				lock (mRequestQueue)
				{
					debugTrace.text(0, "locked mCommandQueue");
					q = mRequestQueue;
				}
				debugTrace.text(0, "unlocked mCommandQueue");
				debugTrace.exit(0, q == null ? 0 : 1);
				return q;
			}
		}

		/// <summary>
		/// Private method to enqueue a compsed request for later transmission
		/// </summary>
		private void enqueue()
		{
			Trace debugTrace = new Trace("CommandComposer.enqueue()", traceDebugger, 4, fileName);

			string requestsDocStr = null;
			string commandsDocStr = null;
			byte[] binData = null;

			// A document is serialized only if its root has at least one child. A batch with no
			// requests or no commands leaves that string null rather than sending an empty root.
			if (requestsXmlDoc != null &&
				requestsXmlDoc.DocumentElement != null &&
				requestsXmlDoc.DocumentElement.FirstChild != null)
			{
                UTF8StringWriter stringWriter = new UTF8StringWriter();
				requestsXmlDoc.Save(stringWriter);
				requestsDocStr = stringWriter.ToString();
			}

			if (commandXmlDoc != null &&
				commandXmlDoc.DocumentElement != null &&
				commandXmlDoc.DocumentElement.FirstChild != null)
			{
                UTF8StringWriter stringWriter = new UTF8StringWriter();
				// With PreserveWhitespace set, Save adds no indentation, so the command XML is
				// written without extra formatting text.
				commandXmlDoc.PreserveWhitespace = true;
				commandXmlDoc.Save(stringWriter);
				commandsDocStr = stringWriter.ToString();
			}

			if (binStream != null)
			{
				// MemoryStream.ToArray still works after Close. Closing here makes sure no further
				// variable data can be appended once the batch has been turned into a Request.
				binStream.Close();
				binData = binStream.ToArray();
			}

            // The Request captures the batch's routine, frame and connection IDs as they stand at
            // this moment. startCommandBatch resets them for the next batch.
            Request r = new Request(requestsDocStr, commandsDocStr, binData, mRID, mFID, mConnectionID);

			debugTrace.xml(0, requestsDocStr);
			debugTrace.xml(0, commandsDocStr);
			// Binary data is traced only when there is some; a batch without SetVar calls still
			// gives a zero-length array from the stream.
			if (binData != null && binData.Length > 0)
				debugTrace.data(0, "Binary stream in command:", binData);

			debugTrace.text(0, "locking mCommandQueue");
			// The queue is shared with the worker thread that dequeues, and may be shared with the
			// caller who passed it in. Every access locks on the queue object itself.
			lock (mRequestQueue)
			{
				debugTrace.text(0, "locked mCommandQueue");

		        mRequestQueue.Enqueue(r);
			}
			debugTrace.text(0, "unlocked mCommandQueue");


			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Dequeues a command as a thread worker
		/// </summary>
		/// <returns></returns>
		public Request dequeue()
		{
			Trace debugTrace = new Trace("CommandComposer.dequeue()", traceDebugger, 8, fileName);

            Request request = null;

			debugTrace.text(0, "locking mCommandQueue");
			lock (mRequestQueue)
			{
				debugTrace.text(0, "locked mCommandQueue");

		        // An empty queue yields null instead of throwing, so the worker can poll.
		        if (mRequestQueue.Count > 0)
		        {
                    request = mRequestQueue.Dequeue();
		        }

			}
			debugTrace.text(0, "unlocked mCommandQueue");


			debugTrace.exit(0, request == null ? 0 : 1);
			return request;

		}

		/// <summary>
		/// Prepares for the set of a commands.
		/// These commands will combined into an atomic command batch.
		/// </summary>
		public void startCommandBatch()
		{
			Trace debugTrace = new Trace("CommandComposer.startCommandBatch()", traceDebugger, 2, fileName);
			// Both documents are created up front, because the request helpers query
			// requestsXmlDoc directly and would fail on null.
			getCommandXmlDoc();
			getRequestsXmlDoc();

			// Allocate a stream to accumulate raw (unencoded) binary data
			binStream = new MemoryStream();

			// Per-batch routing state is reset here so that IDs from the previous batch never leak
			// into this one.
			mFID = -1;
			mRID = null;		   // A null RID implies that no commands will affect the whole routine, but will instead
									// take effect for a specific client(and possible a specified rid within that client).
			mConnectionID = null;

			debugTrace.exit(0, 0);

		}

		/// <summary>
		/// Retrieves the commandXmlDoc used to compose the debugger commands to be sent via breakpoint or variable API
		/// </summary>
		/// <returns></returns>
		public XmlDocument getCommandXmlDoc()
		{
			Trace debugTrace = new Trace("CommandComposer.getCommandXMLDoc()", traceDebugger, 5, fileName);

			// Created lazily and reused until endCommandBatch clears it, so all SetVar and GetVar
			// elements of one batch share a single PSMDCommands root.
			if (commandXmlDoc == null)
			{
				commandXmlDoc = new XmlDocument();
				commandXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
				commandXmlDoc.CreateDocumentType("PSMDCommands", null, null, null);
				XmlElement commandsElement = commandXmlDoc.CreateElement("PSMDCommands");
				commandXmlDoc.AppendChild(commandsElement);
				XmlAttribute attr = commandXmlDoc.CreateAttribute("version");
				attr.Value = "1.0";
				commandsElement.SetAttributeNode(attr);
			}
			debugTrace.exit(0, commandXmlDoc == null ? 0 : 1);
			return commandXmlDoc;
		}
		/// <summary>
		/// Retrieves the requestsXmlDoc used to compose the debugger commands via the core set of debugger request APIs
		/// </summary>
		/// <returns></returns>
		public XmlDocument getRequestsXmlDoc()
		{
			Trace debugTrace = new Trace("CommandComposer.getRequestsXmlDoc()", traceDebugger, 5, fileName);

			// Created lazily and reused until endCommandBatch clears it, so all requests of one
			// batch share a single PSMDRequest root.
			if (requestsXmlDoc == null)
			{
				requestsXmlDoc = new XmlDocument();
				requestsXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
				requestsXmlDoc.CreateDocumentType("PSMDRequest", null, null, null);
				XmlElement requestsElement = requestsXmlDoc.CreateElement("PSMDRequest");
				requestsXmlDoc.AppendChild(requestsElement);
				XmlAttribute attr = requestsXmlDoc.CreateAttribute("version");
				attr.Value = "1.0";
				requestsElement.SetAttributeNode(attr);
			}
			debugTrace.exit(0, requestsXmlDoc == null ? 0 : 1);
			return requestsXmlDoc;
		}

		/// <summary>
		/// Prepares for the next command to be composed, after the batch of commands are sent to their destination
		/// </summary>
		public void endCommandBatch()
		{
			Trace debugTrace = new Trace("CommandComposer.endCommandBatch()", traceDebugger, 2, fileName);
			// The batch is enqueued before the fields are cleared. The next getCommandXmlDoc,
			// getRequestsXmlDoc or startCommandBatch call then builds fresh documents. SetVar
			// methods need startCommandBatch again, because binStream stays null.
			enqueue();
			requestsXmlDoc = null;
			commandXmlDoc = null;
			binStream = null;
			debugTrace.exit(0, 0);
		}



		#region core request APIs

		/// <summary>
		/// Composes a command to set trace across all clients
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="mode">
		/// the acceptable values are:
		///	"0"  turns off all debugger tracing
		/// "1"  turns on debugger tracing only in the debugger client gateway
		///	"2"  turns on debugger tracing in debugger client and server
		/// </param>
		/// <param name="key">
		///	"0" all modules
		///	or a specific subset:
		///	"s" serializer and deserializer files
		///	"n" network reader and writer files
		///	"h" request handler files
		///	"t" request handler threads
		///	"d" miscellaneous debugger files
		/// "i" incoming or outgoing network messages
		///	if all letters turned on equals "0" (all modules)
		/// </param>
		public void SetTrace(string clientID, string mode, string key)
		{
			Trace debugTrace = new Trace("CommandComposer.SetTrace(string, string, string)", traceDebugger, 2, fileName);

			// The mode goes on the Trace child element, while the key is set on the ClientRequest
			// element itself.
			XmlElement clientRequestElement = getClientRequestElement(clientID);
			XmlElement traceElement = getOrCreateElement(clientRequestElement, "Trace");
			getOrCreateAttribute(traceElement, "mode", mode);
			getOrCreateAttribute(clientRequestElement, "key", key);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to terminate the session
		/// </summary>
		/// <param name="clientID"></param>
		public void Terminate(string clientID)
		{
			Trace debugTrace = new Trace("CommandComposer.Terminate(string)", traceDebugger, 2, fileName);

			XmlElement clientRequestElement = getClientRequestElement(clientID);
			getOrCreateElement(clientRequestElement, "Terminate");

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the session timeout on the Debugger Manager
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="timeout">length of time until Debugger Manager 'goes away' if the client does not request"</param>
		public void SetSessionTimeout(string clientID, long timeout)
		{
			Trace debugTrace = new Trace("CommandComposer.SetSessionTimeout(string, long)", traceDebugger, 2, fileName);

			XmlElement clientRequestElement = getClientRequestElement(clientID);
			XmlElement optionsElement = getOrCreateElement(clientRequestElement, "Options");
			// The timeout is sent as the decimal text of the long value.
			getOrCreateAttribute(optionsElement, "sessionTimeout", timeout.ToString());

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the maximum total data that is allowed to be returned from the Debugger manager on the OpenClient response
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="size"></param>
		public void SetMaxVarReportSize(string clientID, long size)
		{
			Trace debugTrace = new Trace("CommandComposer.SetMaxVarReportSize(string, long)", traceDebugger, 2, fileName);

			XmlElement clientRequestElement = getClientRequestElement(clientID);
			XmlElement optionsElement = getOrCreateElement(clientRequestElement, "Options");
			getOrCreateAttribute(optionsElement, "maxVarReportSize", size.ToString());

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the Pause mode for the given connection
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		public void Pause(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.Pause(string, string)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			createElement(connectionRequestElement, "Pause");
			// Connection-level commands record their connection for routing, but they leave mRID
			// and mFID as they are.
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the StepInto mode 
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		public void StepInto(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.StepInto(string, string)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			createElement(connectionRequestElement, "StepInto");
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the StepOut mode 
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		public void StepOut(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.StepOut(string, string)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			createElement(connectionRequestElement, "StepReturn");
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the StepOver mode 
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		public void StepOver(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.StepOver(string, string)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			createElement(connectionRequestElement, "StepOver");
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the StepReturn mode 
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		public void StepReturn(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.StepReturn(string, string)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			createElement(connectionRequestElement, "StepReturn");
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the Run mode 
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		public void Run(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.Run(string, string)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			createElement(connectionRequestElement, "Run");
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to set the Debugger Manager in the RunToLine mode 
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		/// <param name="rid"></param>
		/// <param name="line"></param>
		public void RunToLine(string clientID, string connectionID, string rid, int line)
		{
			Trace debugTrace = new Trace("CommandComposer.RunToLine(string, string, string, int)", traceDebugger, 2, fileName);

			XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
			XmlElement runToLineElement = createElement(connectionRequestElement, "RunToLine");
			createAttribute(runToLineElement, "rid", rid);
			createAttribute(runToLineElement, "line", line.ToString());
			setConnectionID(connectionID);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to remove (clear) all breakpoints previously set on the target routine
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		public void RemoveAllBreakpoints(string clientID, string rid)
		{
			Trace debugTrace = new Trace("CommandComposer.RemoveAllBreakpoints(string, string)", traceDebugger, 2, fileName);

			XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
			createElement(routineRequestsElement, "RemoveAllBreakPts");

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to add a new line breakpoint for the target routine.
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		/// <param name="bid"></param>
		/// <param name="line"></param>
		/// <param name="state"></param>
		/// <param name="hitCount"></param>
		/// <param name="hitMode"></param>
		public void AddLineBreakpoint(string clientID, string rid, long bid, int line, bool state, int hitCount, HitMode hitMode)
		{
			Trace debugTrace = new Trace("CommandComposer.AddLineBreakpoint(string, string, string, int, bool, int, HitMode)", traceDebugger, 2, fileName);

			XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
			XmlElement addLineBreakPtElement = createElement(routineRequestsElement, "AddLineBreakPt");
			createAttribute(addLineBreakPtElement, "bid", bid.ToString());
			createAttribute(addLineBreakPtElement, "line", line.ToString());
			// Booleans are sent as "1" or "0".
			createAttribute(addLineBreakPtElement, "state", state ? "1" : "0");
			// The struct's Equals compares its code field by value, so this check works for any
			// HitMode holding the empty code. For Always, neither hitCount nor hitMode is sent.
			if (!hitMode.Equals(HitMode.Always))
			{
				createAttribute(addLineBreakPtElement, "hitCount", hitCount.ToString());
				createAttribute(addLineBreakPtElement, "hitMode", hitMode.ToString());
			}

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to add a new variable breakpoint for the target routine.
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		/// <param name="bid"></param>
		/// <param name="vid"></param>
		/// <param name="varName"></param>
		/// <param name="scope"></param>
		/// <param name="state"></param>
		/// <param name="hitCount"></param>
		/// <param name="hitMode"></param>
		public void AddVariableBreakpoint(string clientID, string rid, long bid, string vid, string varName,
                                          string scope, bool state, int hitCount, HitMode hitMode)
		{
			Trace debugTrace = new Trace("CommandComposer.AddVariableBreakpoint(string, string, string, string, string, string, bool, int, HitMode)", traceDebugger, 2, fileName);

            XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
            XmlElement addVarBreakPtElement = createElement(routineRequestsElement, "AddVarBreakPt");
            createAttribute(addVarBreakPtElement, "bid", bid.ToString());
            // Each optional identifier is left out entirely when it is null or empty, instead of
            // being sent as an empty attribute.
            if (vid != null && vid.Length > 0)
            {
                createAttribute(addVarBreakPtElement, "vid", vid);
            }
            if (varName != null && varName.Length > 0)
            {
                createAttribute(addVarBreakPtElement, "name", varName);
            }
            if (scope != null && scope.Length > 0)
            {
                createAttribute(addVarBreakPtElement, "scope", scope);
            }
            createAttribute(addVarBreakPtElement, "state", (state ? "1" : "0"));
            // Unlike line breakpoints, variable breakpoints always send hitCount and hitMode. With
            // Always, hitMode goes out as an empty string.
            createAttribute(addVarBreakPtElement, "hitCount", hitCount.ToString());
            createAttribute(addVarBreakPtElement, "hitMode", hitMode.ToString());

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to remove(clear) one (or all) breakpoints previously set on the target routine
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		/// <param name="bid"></param>
		public void RemoveBreakpoint(string clientID, string rid, long bid)
		{
			Trace debugTrace = new Trace("CommandComposer.RemoveBreakpoint(string, string, string)", traceDebugger, 2, fileName);

			XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
			XmlElement removeBreakPtElement = createElement(routineRequestsElement, "RemoveBreakPt");
			createAttribute(removeBreakPtElement, "bid", bid.ToString());

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to enable a breakpoint previously set on the target routine
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		/// <param name="bid"></param>
		public void EnableBreakpoint(string clientID, string rid, string bid)
		{
			Trace debugTrace = new Trace("CommandComposer.EnableBreakpoint(string, string, string)", traceDebugger, 2, fileName);

			XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
			XmlElement enableBreakPtElement = createElement(routineRequestsElement, "EnableBreakPt");
			createAttribute(enableBreakPtElement, "bid", bid);

			debugTrace.exit(0, 0);
		}

		/// <summary>
		/// Composes a command to disable a breakpoint previously set on the target routine
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		/// <param name="bid"></param>
		public void DisableBreakpoint(string clientID, string rid, string bid)
		{
			Trace debugTrace = new Trace("CommandComposer.DisableBreakpoint(string, string, string)", traceDebugger, 2, fileName);

			XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
			XmlElement disableBreakPtElement = createElement(routineRequestsElement, "DisableBreakPt");
			createAttribute(disableBreakPtElement, "bid", bid);

			debugTrace.exit(0, 0);
		}

        /// <summary>
        /// Composes a command to set the value of a VARCHAR, CHAR, or BIT type variable
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="connectionID"></param>
        /// <param name="rid"></param>
        /// <param name="vid"></param>
        /// <param name="size"></param>
        /// <param name="isNull"></param>
        /// <param name="value"></param>
        public void SetTextVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long size, bool isNull, String value)
        {

            Trace debugTrace = new Trace("CommandComposer.SetTextVariableValue(string, string, long, string, string, long, bool, string)", traceDebugger, 2, fileName);

            // The offset is taken before anything is written, so it marks where this variable's
            // bytes start in the batch's shared binary stream. For example, if an earlier SetVar
            // in the same batch wrote 5 bytes, this one gets boffset 5. The receiver uses boffset
            // and bsize to cut this value back out. binStream exists only after startCommandBatch,
            // so calling this method outside a batch throws a NullReferenceException.
            long oldBinaryStreamLength = binStream.Position;
            int bsize = 0;

            // For a null value nothing is appended. bsize stays 0, but boffset still records the
            // current stream position, so later variables keep correct offsets.
            if (!isNull)
            {
                // bsize counts UTF-8 bytes, not characters; a single "é" gives bsize 2. The size
                // attribute is whatever the caller passed and is not derived from these bytes.
                byte[] bytes = encoding.GetBytes(value);
                bsize = bytes.Length;

                binStream.Write(bytes, 0, bsize);
            }
            XmlElement setVariableElement = createElement(getCommandXmlDoc().DocumentElement, "SetVar");
            createAttribute(setVariableElement, "vid", vid);
            createAttribute(setVariableElement, "null", isNull ? "1" : "0");
            createAttribute(setVariableElement, "size", size.ToString());
            createAttribute(setVariableElement, "boffset", oldBinaryStreamLength.ToString());
            createAttribute(setVariableElement, "bsize", bsize.ToString());

            // The request ID, frame ID and connection ID are single fields per batch. The last
            // SetVar or GetVar call before endCommandBatch decides which routine, frame and
            // connection the whole batch is sent for.
            mRID = rid;
            mFID = fid;
            setConnectionID(connectionID);

            debugTrace.exit(0, 0);

        }

        /// <summary>
        /// Set variable command
        /// </summary>
        /// <param name="clientID">The clientID to which this command is intended to be sent to</param>
        /// <param name="connectionID">The connectionId to whic this command is intended to be sent to</param>
        /// <param name="rid">The function id or 0 that indicates the function to which this binary data corrosponds to</param>
        /// <param name="vid">The variable id or the name of the variable</param>
        /// <param name="fid">The frame id for the variable</param>
        /// <param name="value">The value for the variable that should be used to replace the current value.</param>
        public void SetLargeTextVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long offset, long size, bool isNull, String value)
        {

            Trace debugTrace = new Trace("CommandComposer.SetLargeTextVariableValue(string, string, long, string, string, long, long, bool, string)", traceDebugger, 2, fileName);

            // Same layout as SetTextVariableValue. The offset attribute is the caller's position
            // within the variable's value, while boffset is the position within this batch's
            // binary stream; the two are unrelated.
            long oldBinaryStreamLength = binStream.Position;
            int bsize = 0;

            if (!isNull)
            {
                byte[] bytes = encoding.GetBytes(value);
                bsize = bytes.Length;

                binStream.Write(bytes, 0, bsize);
            }
            XmlElement setVariableElement = createElement(getCommandXmlDoc().DocumentElement, "SetVar");
            createAttribute(setVariableElement, "vid", vid);
            createAttribute(setVariableElement, "null", isNull ? "1" : "0");
            createAttribute(setVariableElement, "size", size.ToString());
            // offset is the caller's position within the large value. boffset and bsize, written
            // next, locate the bytes inside the batch stream.
            createAttribute(setVariableElement, "offset", offset.ToString());
            createAttribute(setVariableElement, "boffset", oldBinaryStreamLength.ToString());
            createAttribute(setVariableElement, "bsize", bsize.ToString());

            mRID = rid;
            mFID = fid;
            setConnectionID(connectionID);

            debugTrace.exit(0, 0);

        }

        /// <summary>
        /// Get variable command
        /// </summary>
        /// <param name="clientID">The clientID to which this command is intended to be sent to</param>
        /// <param name="connectionID">The connectionId to whic this command is intended to be sent to</param>
        /// <param name="rid">The function id or 0 that indicates the function to which this binary data corrosponds to</param>
        /// <param name="vid">The variable id or the name of the variable</param>
        /// <param name="fid">The frame id for the variable</param>
        /// <param name="value">The value for the variable that should be used to replace the current value.</param>
        public void GetLargeTextVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long offset, long size, bool isNull, String value)
        {

            Trace debugTrace = new Trace("CommandComposer.SetLargeTextVariableValue(string, string, long, string, string, long, long, bool, string)", traceDebugger, 2, fileName);

            // Same bookkeeping as the set methods. The GetVar element carries only vid and frame,
            // so no boffset or bsize is written for these bytes.
            long oldBinaryStreamLength = binStream.Position;
            int bsize = 0;

            if (!isNull)
            {
                byte[] bytes = encoding.GetBytes(value);
                bsize = bytes.Length;

                binStream.Write(bytes, 0, bsize);
            }
            XmlElement getVariableElement = createElement(getCommandXmlDoc().DocumentElement, "GetVar");
            createAttribute(getVariableElement, "vid", vid);
            // A fixed frame value is sent regardless of fid; fid reaches the request only through
            // mFID.
            createAttribute(getVariableElement, "frame", "999999");

            mRID = rid;
            mFID = fid;
            setConnectionID(connectionID);

            debugTrace.exit(0, 0);

        }

        /// <summary>
        /// Composes a command to set the value of a VARCHAR, CHAR, or BIT type variable
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="connectionID"></param>
        /// <param name="rid"></param>
        /// <param name="vid"></param>
        /// <param name="size"></param>
        /// <param name="isNull"></param>
        /// <param name="value"></param>
        public void SetBitVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long size, bool isNull, byte[] value)
        {
            Trace debugTrace = new Trace("CommandComposer.SetBitVariableValue(string, string, long, string, string, long, bool, byte[])", traceDebugger, 2, fileName);

            // value is used as raw bytes without any text encoding. It must be non-null unless
            // isNull is true, since its Length is read.
            long oldBinaryStreamLength = binStream.Position;
            int bsize = 0;

            if (!isNull)
            {
                bsize = value.Length;

                binStream.Write(value, 0, bsize);
            }
            XmlElement setVariableElement = createElement(getCommandXmlDoc().DocumentElement, "SetVar");
            createAttribute(setVariableElement, "vid", vid);
            createAttribute(setVariableElement, "null", isNull ? "1" : "0");
            createAttribute(setVariableElement, "size", size.ToString());
            createAttribute(setVariableElement, "boffset", oldBinaryStreamLength.ToString());
            createAttribute(setVariableElement, "bsize", bsize.ToString());

            mRID = rid;
            mFID = fid;
            setConnectionID(connectionID);

            debugTrace.exit(0, 0);
        }

        /// <summary>
        /// Composes a command to set the value of a VARCHAR, CHAR, or BIT type variable
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="connectionID"></param>
        /// <param name="rid"></param>
        /// <param name="vid"></param>
        /// <param name="size"></param>
        /// <param name="isNull"></param>
        /// <param name="value"></param>
        public void SetLargeBitVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long offset, long size, bool isNull, byte[] value)
        {
            Trace debugTrace = new Trace("CommandComposer.SetLargeBitVariableValue(string, string, long, string, long, long, long, bool, byte[])", traceDebugger, 2, fileName);

            // Same as SetBitVariableValue, plus the caller's offset within the large value.
            long oldBinaryStreamLength = binStream.Position;
            int bsize = 0;

            if (!isNull)
            {
                bsize = value.Length;

                binStream.Write(value, 0, bsize);
            }
            XmlElement setVariableElement = createElement(getCommandXmlDoc().DocumentElement, "SetVar");
            createAttribute(setVariableElement, "vid", vid);
            createAttribute(setVariableElement, "null", isNull ? "1" : "0");
            createAttribute(setVariableElement, "size", size.ToString());
            createAttribute(setVariableElement, "offset", offset.ToString());
            createAttribute(setVariableElement, "boffset", oldBinaryStreamLength.ToString());
            createAttribute(setVariableElement, "bsize", bsize.ToString());

            mRID = rid;
            mFID = fid;
            setConnectionID(connectionID);

            debugTrace.exit(0, 0);
        }

        /// <summary>
        /// Composes a command to get the value of a large BIT type variable
        /// </summary>
        /// <param name="clientID"></param>
        /// <param name="connectionID"></param>
        /// <param name="rid"></param>
        /// <param name="vid"></param>
        /// <param name="size"></param>
        /// <param name="isNull"></param>
        /// <param name="value"></param>
        public void GetLargeBitVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long offset, long size, bool isNull, byte[] value)
        {
            Trace debugTrace = new Trace("CommandComposer.SetLargeBitVariableValue(string, string, long, string, long, long, long, bool, byte[])", traceDebugger, 2, fileName);

            // As with GetLargeTextVariableValue, the bytes are appended to the stream but the
            // GetVar element has no boffset or bsize.
            long oldBinaryStreamLength = binStream.Position;
            int bsize = 0;

            if (!isNull)
            {
                bsize = value.Length;

                binStream.Write(value, 0, bsize);
            }
            XmlElement setVariableElement = createElement(getCommandXmlDoc().DocumentElement, "GetVar");
            createAttribute(setVariableElement, "vid", vid);
            createAttribute(setVariableElement, "frame", "999999");

            mRID = rid;
            mFID = fid;
            setConnectionID(connectionID);

            debugTrace.exit(0, 0);
        }
		#endregion core request APIs

		#region helper methods

		/// <summary>
		/// Creates an element
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="p"></param>
		/// <returns></returns>
		private XmlElement createElement(XmlElement parentElement, string p)
		{
			Trace debugTrace = new Trace("CommandComposer.createElement(XmlElement, string)", traceDebugger, 5, fileName);

			// This always appends a new element, even if one with the same name already exists, in
			// contrast to getOrCreateElement.
			XmlElement newElement = parentElement.OwnerDocument.CreateElement(p);
			parentElement.AppendChild(newElement);

			debugTrace.exit(0, newElement == null ? 0 : 1);
			return newElement;
		}

		/// <summary>
		/// Creates an attribute for an element
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="name"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private XmlAttribute createAttribute(XmlElement parentElement, string name, string value)
		{
			Trace debugTrace = new Trace("CommandComposer.createAttribute(XmlElement, string, string)", traceDebugger, 5, fileName);

			// SetAttributeNode replaces any attribute with the same name, so calling this twice
			// keeps only the second value.
			XmlAttribute attribute = parentElement.OwnerDocument.CreateAttribute(name);
			attribute.Value = value;
			parentElement.SetAttributeNode(attribute);


			debugTrace.exit(0, attribute == null ? 0 : 1);
			return attribute;
		}

		/// <summary>
		/// Retrieves the element within the set of requests for a specific routine - creates it 
		/// if it does not exist.
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="rid"></param>
		/// <returns></returns>
		private XmlElement getRoutineRequestsElement(string clientID, string rid)
		{
			Trace debugTrace = new Trace("CommandComposer.getRoutineRequestsElement(string, string)", traceDebugger, 5, fileName);
			XmlElement element = null;
			// The IDs are placed inside double quotes in the XPath expression, so they must not
			// contain a double quote themselves. One RoutineRequests element is kept per client
			// and rid pair, so several breakpoint commands for the same routine end up under the
			// same element.
			string xpath = string.Format("/PSMDRequest/RoutineRequests[@clientID=\"{0}\" and @rid=\"{1}\"]", clientID, rid);
			XmlNode existingElement = requestsXmlDoc.SelectSingleNode(xpath);
			if (existingElement == null)
			{
				element = requestsXmlDoc.CreateElement("RoutineRequests");
				requestsXmlDoc.DocumentElement.AppendChild(element);
				createAttribute(element, "clientID", clientID);
				createAttribute(element, "rid", rid);
			}
			else
			{
				element = (XmlElement)existingElement;
			}
			debugTrace.exit(0, element == null ? 0 : 1);

			return element;
		}

		/// <summary>
		/// Retrieves the element within the set of requests for a specific client+connection - creates it 
		/// if it does not exist.
		/// </summary>
		/// <param name="clientID"></param>
		/// <param name="connectionID"></param>
		/// <returns></returns>
		private XmlElement getConnectionRequestElement(string clientID, string connectionID)
		{
			Trace debugTrace = new Trace("CommandComposer.getConnectionRequestElement(string, string)", traceDebugger, 5, fileName);
			XmlElement element = null;
			// One ConnectionRequest element is kept per client and connection pair. The step
			// commands append to it with createElement, so two Pause calls in a batch produce two
			// Pause children.
			string xpath = string.Format("/PSMDRequest/ConnectionRequest[@clientID=\"{0}\" and @connectionID=\"{1}\"]", clientID, connectionID);
			XmlNode existingElement = requestsXmlDoc.SelectSingleNode(xpath);
			if (existingElement == null)
			{
				element = requestsXmlDoc.CreateElement("ConnectionRequest");
				requestsXmlDoc.DocumentElement.AppendChild(element);
				createAttribute(element, "clientID", clientID);
				createAttribute(element, "connectionID", connectionID);
			}
			else
			{
				element = (XmlElement)existingElement;
			}
			debugTrace.exit(0, element == null ? 0 : 1);

			return element;
		}

		/// <summary>
		/// Retrieves the element within the set of requests for a specific client - creates it 
		/// if it does not exist.
		/// </summary>
		/// <param name="clientID"></param>
		/// <returns></returns>
		private XmlElement getClientRequestElement(string clientID)
		{
			Trace debugTrace = new Trace("CommandComposer.getClientRequestElement(string)", traceDebugger, 5, fileName);

			XmlElement element = null;
			// One ClientRequest element per client. SetTrace, Terminate and the option setters all
			// add their children here.
			string xpath = string.Format("/PSMDRequest/ClientRequest[@clientID=\"{0}\"]", clientID);
			XmlNode existingElement = requestsXmlDoc.SelectSingleNode(xpath);
			if (existingElement == null)
			{
				element = requestsXmlDoc.CreateElement("ClientRequest");
				requestsXmlDoc.DocumentElement.AppendChild(element);
				createAttribute(element, "clientID", clientID);
			}
			else
			{
				element = (XmlElement)existingElement;
			}

			debugTrace.exit(0, element == null ? 0 : 1);

			return element;
		}

		/// <summary>
		/// Retrieves the element within the set of requests for a specific InitializeClient command element - creates it 
		/// if it does not exist.
		/// </summary>
		/// <param name="clientID"></param>
		/// <returns></returns>
		private XmlElement getInitializeClientElement(string clientID)
		{
			Trace debugTrace = new Trace("CommandComposer.getInitializeClientElement(string)", traceDebugger, 5, fileName);
			XmlElement element = null;
			string xpath = string.Format("/PSMDRequest/InitializeClient[@clientID=\"{0}\"]", clientID);
			XmlNode existingElement = requestsXmlDoc.SelectSingleNode(xpath);
			if (existingElement == null)
			{
				element = requestsXmlDoc.CreateElement("InitializeClient");
				requestsXmlDoc.DocumentElement.AppendChild(element);
				createAttribute(element, "clientID", clientID);
			}
			else
			{
				element = (XmlElement)existingElement;
			}
			debugTrace.exit(0, element == null ? 0 : 1);

			return element;
		}

		/// <summary>
		/// Retrieves the "attribute" - if it does not exist, it is created
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="p"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private XmlAttribute getOrCreateAttribute(XmlElement parentElement, string p, string value)
		{
			Trace debugTrace = new Trace("CommandComposer.getOrCreateAttribute(XmlElement, string, string)", traceDebugger, 5, fileName);

			XmlAttribute attribute = null;
			// An existing attribute is reused and its value replaced, so the last call's value is
			// the one sent.
			attribute = parentElement.GetAttributeNode(p);
			if (attribute == null)
			{
				attribute = parentElement.OwnerDocument.CreateAttribute(p);
				parentElement.SetAttributeNode(attribute);
				attribute.Value = value;
			}
			attribute.Value = value;

			debugTrace.exit(0, attribute == null ? 0 : 1);

			return attribute;
		}

		/// <summary>
		/// Retrieves the element - if it does not exist, it is created
		/// </summary>
		/// <param name="parentElement"></param>
		/// <param name="p"></param>
		/// <returns></returns>
		private XmlElement getOrCreateElement(XmlElement parentElement, string p)
		{
			Trace debugTrace = new Trace("CommandComposer.getOrCreateElement(XmlElement, string)", traceDebugger, 5, fileName);

			XmlNode element = null;
			// The lookup takes the first child element with this name. Repeated calls therefore
			// return the same element, so SetSessionTimeout and SetMaxVarReportSize share one
			// Options element, and Terminate added twice still yields one Terminate.
			element = parentElement.SelectSingleNode(p);
			if (element == null)
			{
				element = parentElement.OwnerDocument.CreateElement(p);
				parentElement.AppendChild(element);
			}

			debugTrace.exit(0, element == null ? 0 : 1);

			return (XmlElement)element;
		}

		#endregion helper methods

        /// <summary>
        /// Shuts down the client 'command composer' and allows for orderly termination of the gateway
        /// </summary>
        public void shutdown()
        {
            Trace debugTrace = new Trace("CommandComposer.shutdown()", traceDebugger, 2, fileName);
            // Only meaningful for instances created with a RouterThread.
            if (mThread != null)
            {
                mThread.shutdown();
            }
            debugTrace.exit(0, 0);
        }
		/// <summary>
		/// Sets the connectionID that the next command applies to
		/// </summary>
		/// <param name="connectionID"></param>
		private void setConnectionID(string connectionID)
		{
 			 Trace debugTrace = new Trace("CommandComposer.setConnectionID(string)", traceDebugger, 4, fileName);
			 // The connection ID is logged here because it decides where the batch is routed.
			 debugTrace.text(0, "Connection ID: " + connectionID);

			 mConnectionID = connectionID;
			debugTrace.exit(0, 0);
		}

        /// <summary>
        /// Reports on the state of the request queue
        /// </summary>
        /// <returns></returns>
        internal bool isEmpty()
        {
            bool result = false;
            if (mRequestQueue != null)
            {
                lock (mRequestQueue)
                {
                    result = mRequestQueue.Count == 0;
                }
            }
            else
            {
                result = true;
            }

            return result;
        }
        #region IDisposable Members

        /// <summary>
        /// Cleans up the Thread object if it hasn't already been done when this object is destructed.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (mThread != null)
            {
                if (mThread != null)
                {
                    ((IDisposable)mThread).Dispose();
                    // Clearing the reference makes a second Dispose call do nothing.
                    mThread = null;
                }
            }
        }

        #endregion
    }
}
