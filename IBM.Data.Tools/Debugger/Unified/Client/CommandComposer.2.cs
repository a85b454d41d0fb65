/*
 * Composes debugger requests in batches and places each finished batch on a queue of DebugSession
 * objects. A caller opens a batch with startCommandBatch, which builds two XML documents (one with
 * a Command root, one with a Requests root) if they are missing and creates a fresh byte buffer.
 * The request methods then append elements to the Requests document; the variable-value methods
 * instead append elements to the Command document and write the raw value bytes to the buffer.
 * endCommandBatch serializes whichever document has content, snapshots the buffer, packs them with
 * the last recorded routine, frame and connection identifiers into a DebugSession, enqueues it and
 * drops the documents and buffer, so the composition methods only work inside an open batch.
 * Consumers take sessions with dequeue or check isEmpty, and every queue access in this class
 * locks on the queue object itself.
 */
namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;
    using System.IO;

    using db2vutlx;
    using Trace = db2vutlx.TraceWriter.TraceCategory;

    using Thread = IBM.Data.Tools.Debugger.Unified.Client.DebuggerClient;
    using System.Collections.Generic;

    [ComVisible(false)]
    public partial class CommandComposer : System.IDisposable { 
        private const Trace traceDebugger = Trace.Debugger;
        private const string fileName = "CommandComposerUD.cs";

        /// <summary>
        /// Holds Variable-Value and Large-Variable-Value elements under a Command root; null
        /// outside a batch.
        /// </summary>
        private XmlDocument commandXmlDoc = null;
        /// <summary>
        /// Holds client, routine and connection request elements under a Requests root; null
        /// outside a batch.
        /// </summary>
        private XmlDocument requestsXmlDoc = null;
        /// <summary>
        /// Concatenated raw bytes of every variable value in the batch; each value element points
        /// into it by offset or bufferPosition and length.
        /// </summary>
        private MemoryStream binStream = null;
        private Queue<DebugSession> mRequestQueue = null;
        private Encoding encoding = new UTF8Encoding();
        /// <summary>
        /// Frame, routine and connection identifiers copied into the DebugSession; each setter
        /// overwrites them, so the last call in a batch wins, and startCommandBatch resets them to
        /// -1 and null.
        /// </summary>
        private long mFID = -1;
        private string mRID = null;
        private string mConnectionID = null;

        /// <summary>
        /// Creates a private queue (16 is only its starting capacity, it grows as needed) and keeps
        /// the client so shutdown and Dispose can act on it.
        /// </summary>
        public CommandComposer(Thread thread)
        {
            mRequestQueue = new Queue<DebugSession>(16);
            mThread = thread;
        }
        /// <summary>
        /// Shares the caller's queue, so sessions enqueued here are visible to whoever holds that
        /// queue; this constructor does not set mThread.
        /// </summary>
        public CommandComposer(Queue<DebugSession> commandQueue)
        {
            mRequestQueue = commandQueue;
        }

        public Queue<DebugSession> commandQueue 
        {
            // The lock only guards reading the reference; callers that iterate or modify the
            // returned queue should lock on the same object, as enqueue and dequeue do.
            get 
            {
                    Queue<DebugSession> queue = null;

                    lock (this.mRequestQueue)
                    {
                        queue = mRequestQueue;
                    }

                    return queue;
            }
        }

        /// <summary>
        /// Turns the current batch into one DebugSession; a document with nothing under its root
        /// yields a null string rather than an empty envelope.
        /// </summary>
        private void enqueue()
        {
                string xmlString = null; 
                string coreString = null; 
                byte[] binData = null; 
                DebugSession request = null; 

                // FirstChild is null on a fresh document because the VERSION attribute is not a
                // child node, so this tests whether any request was added.
                if (requestsXmlDoc != null && requestsXmlDoc.DocumentElement != null && requestsXmlDoc.DocumentElement.FirstChild != null)
                {
                    Utf8StringWriter req = new Utf8StringWriter();
                    requestsXmlDoc.Save(req);
                    xmlString = req.ToString();
                }
                if (commandXmlDoc != null && commandXmlDoc.DocumentElement != null && commandXmlDoc.DocumentElement.FirstChild != null)
                {
                    Utf8StringWriter cmd = new Utf8StringWriter();
                    // With PreserveWhitespace set, Save writes no indentation, so the command XML
                    // is not reformatted before it is sent.
                    commandXmlDoc.PreserveWhitespace = true;
                    commandXmlDoc.Save(cmd);
                    coreString = cmd.ToString();
                }
                if (binStream != null)
                {
                    // Closing first stops further writes; MemoryStream.ToArray still returns the
                    // contents after Close.
                    binStream.Close();
                    binData = binStream.ToArray();
                }
                // If endCommandBatch runs twice in a row, the second session has null XML and
                // binary data but still carries the identifiers left from the previous batch.
                request = new DebugSession(xmlString, coreString, binData, mRID, mFID, mConnectionID);
                lock (this.mRequestQueue)
                {
                    mRequestQueue.Enqueue(request);
                }
        }

        /// <summary>
        /// Returns null instead of throwing when the queue is empty, so callers should test the
        /// result.
        /// </summary>
        public DebugSession dequeue()
        {
            DebugSession request = null;
                lock (this.mRequestQueue)
                {
                    if (mRequestQueue.Count > 0)
                        request = mRequestQueue.Dequeue();
                }
                return request;
        }

        /// <summary>
        /// Must precede any composition call, because those methods use requestsXmlDoc and
        /// binStream directly. Calling it again without endCommandBatch keeps the elements already
        /// in the documents but replaces the byte buffer.
        /// </summary>
        public void startCommandBatch()
        {
                // New XML doc instances.
            getCommandXmlDoc();
            getRequestsXmlDoc();

            binStream = new MemoryStream();
            mFID = -1;
            mRID = null;
            mConnectionID = null;
        }

        public XmlDocument getCommandXmlDoc()
        {
                // Builds the document only when none exists, so repeated calls within a batch
                // return the same instance.
                if (commandXmlDoc == null)
                {
                    commandXmlDoc = new XmlDocument();
                    commandXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    commandXmlDoc.CreateDocumentType("", null, null, null);
                    XmlElement root = commandXmlDoc.CreateElement("Command");
                    commandXmlDoc.AppendChild(root);
                    XmlAttribute attr = commandXmlDoc.CreateAttribute("VERSION");
                    attr.Value = "1.0";
                    root.SetAttributeNode(attr);
                }
                return this.commandXmlDoc;
        }

        public XmlDocument getRequestsXmlDoc()
        {
                // Same lazy construction as getCommandXmlDoc, but with a Requests root; the
                // request element lookups below assume this document exists.
                if (requestsXmlDoc == null)
                {
                    this.requestsXmlDoc = new XmlDocument();
                    this.requestsXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                    this.requestsXmlDoc.CreateDocumentType("", null, null, null);
                    XmlElement root = this.requestsXmlDoc.CreateElement("Requests");
                    this.requestsXmlDoc.AppendChild(root);
                    XmlAttribute attr = this.requestsXmlDoc.CreateAttribute("VERSION");
                    attr.Value = "1.0";
                    root.SetAttributeNode(attr);
                }
                return this.requestsXmlDoc;
        }

        /// <summary>
        /// Clearing the fields after enqueue makes the next startCommandBatch build new documents
        /// and a new buffer, so the session just queued never shares nodes with later batches.
        /// </summary>
        public void endCommandBatch()
        {
                enqueue();
                requestsXmlDoc = null;
                commandXmlDoc = null;
                binStream = null;
        }

        /// <summary>
        /// mode goes on the single Set-Trace child, but keyWord is set on the client element
        /// itself; calling this again in the same batch overwrites both values instead of adding
        /// elements.
        /// </summary>
        public void SetTrace(string clientID, string mode, string key)
        {
                XmlElement clientRequestElement = getClientRequestElement(clientID);
                XmlElement element = getOrCreateElement(clientRequestElement, "Set-Trace");
                getOrCreateAttribute(element, "mode", mode);
                getOrCreateAttribute(clientRequestElement, "keyWord", key);
        }

        public void Terminate(string clientID)
        {
                XmlElement clientRequestElement = getClientRequestElement(clientID);
                // getOrCreateElement keeps at most one Terminate child under the client element,
                // however often this is called.
                getOrCreateElement(clientRequestElement, "Terminate");
        }

        public void SetSessionTimeout(string clientID, long timeout)
        {
                XmlElement clientRequestElement = getClientRequestElement(clientID);
                // As with Set-Trace, the Session-Timeout element is reused and its seconds
                // attribute overwritten by later calls.
                XmlElement element = getOrCreateElement(clientRequestElement, "Session-Timeout");
                getOrCreateAttribute(element, "seconds", timeout.ToString());
        }
        public void SetMaxVarReportSize(string clientID, long size)
        {
                XmlElement clientRequestElement = getClientRequestElement(clientID);
                XmlElement element = getOrCreateElement(clientRequestElement, "Variable-Report-Size");
                getOrCreateAttribute(element, "size", size.ToString());
        }

        /// <summary>
        /// Pause and the step and run methods below use createElement, so each call adds another
        /// element under the connection's request element; each also records the connection ID for
        /// the DebugSession.
        /// </summary>
        public void Pause(string clientID, string connectionID)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                createElement(connectionRequestElement, "Pause");
                mConnectionID = connectionID;
        }

        public void StepInto(string clientID, string connectionID)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                createElement(connectionRequestElement, "Step-Into");
                mConnectionID = connectionID;
        }

        public void StepOut(string clientID, string connectionID)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                createElement(connectionRequestElement, "Step-Out");
                mConnectionID = connectionID;
        }

        public void StepOver(string clientID, string connectionID)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                createElement(connectionRequestElement, "Step-Over");
                mConnectionID = connectionID;
        }

        public void StepReturn(string clientID, string connectionID)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                createElement(connectionRequestElement, "Step-Return");
                mConnectionID = connectionID;
        }

        public void Run(string clientID, string connectionID)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                createElement(connectionRequestElement, "Run");
                mConnectionID = connectionID;
        }

        /// <summary>
        /// Only Run-To-Line carries a target: the routine ID and the line number as attributes.
        /// </summary>
        public void RunToLine(string clientID, string connectionID, string rid, int line)
        {
                XmlElement connectionRequestElement = getConnectionRequestElement(clientID, connectionID);
                XmlElement element = createElement(connectionRequestElement, "Run-To-Line");
                createAttribute(element, "rid", rid);
                createAttribute(element, "line", line.ToString());
                mConnectionID = connectionID;
        }

        public void RemoveAllBreakpoints(string clientID, string rid)
        {
                XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
                createElement(routineRequestsElement, "Remove-All-Breakpoints");
        }

        /// <summary>
        /// The hit count and mode are written only when the mode is not Always; for example,
        /// EqualOrGreater with hitCount 3 gives hitCount="3" hitMode="GE", while Always writes
        /// neither. Equality is by the code string, so default(HitMode), whose code is null, does
        /// not count as Always.
        /// </summary>
        public void AddLineBreakpoint(string clientID, string rid, long bid, int line, bool state, int hitCount, HitMode hitMode)
        {
                XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
                XmlElement element = createElement(routineRequestsElement, "Line-Breakpoint");
                createAttribute(element, "bid", bid.ToString());
                createAttribute(element, "line", line.ToString());
                createAttribute(element, "state", state ? "on" : "off");
                if (!hitMode.Equals(HitMode.Always))
                {
                    createAttribute(element, "hitCount", hitCount.ToString());
                    createAttribute(element, "hitMode", hitMode.ToString());
                }
        }

        /// <summary>
        /// Unlike line breakpoints, hitCount and hitMode are always written here, so Always
        /// produces hitMode="". vid, varName and scope are omitted when null or empty.
        /// </summary>
        public void AddVariableBreakpoint(string clientID, string rid, long bid, string vid, string varName, string scope, bool state, int hitCount, HitMode hitMode)
        {
                XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
                XmlElement element = createElement(routineRequestsElement, "Variable-Breakpoint");
                createAttribute(element, "bid", bid.ToString());

                if (vid != null && vid.Length > 0)
                    createAttribute(element, "vid", vid);
                if (varName != null && varName.Length > 0)
                    createAttribute(element, "varName", varName);
                if (scope != null && scope.Length > 0)
                    createAttribute(element, "scope", scope);
                createAttribute(element, "state", state ? "on" : "off");
                createAttribute(element, "hitCount", hitCount.ToString());
                createAttribute(element, "hitMode", hitMode.ToString());
        }

        public void RemoveBreakpoint(string clientID, string rid, long bid)
        {
                XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
                XmlElement element = createElement(routineRequestsElement, "Remove-Breakpoint");
                createAttribute(element, "bid", bid.ToString());
        }

        public void EnableBreakpoint(string clientID, string rid, string bid)
        {
                XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
                XmlElement element = createElement(routineRequestsElement, "Enable-Breakpoint");
                createAttribute(element, "bid", bid);
        }

        public void DisableBreakpoint(string clientID, string rid, string bid)
        {
                XmlElement routineRequestsElement = getRoutineRequestsElement(clientID, rid);
                XmlElement element = createElement(routineRequestsElement, "Disable-Breakpoint");
                createAttribute(element, "bid", bid);
        }

        /// <summary>
        /// offset is the buffer position before writing and length the UTF-8 byte count. For
        /// example, "abc" then "é" in one batch give offset 0 length 3, then offset 3 length 2. A
        /// null value writes nothing and records length 0 at the current position.
        /// </summary>
        public void SetTextVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long size, bool isNull, string value)
        {
                long offset = binStream.Position;
                int length = 0;
                if (!isNull)
                {
                    byte[] data = encoding.GetBytes(value);
                    length = data.Length;
                    binStream.Write(data, 0, length);
                }
                XmlElement element = createElement(getCommandXmlDoc().DocumentElement, "Variable-Value");
                createAttribute(element, "vid", vid);
                createAttribute(element, "null", isNull ? "yes" : "no");
                createAttribute(element, "size", size.ToString());
                createAttribute(element, "offset", offset.ToString());
                createAttribute(element, "length", length.ToString());
                mRID = rid;
                mFID = fid;
                mConnectionID = connectionID;
        }

        /// <summary>
        /// Here offset is caller-supplied and sent as given; the position in this batch's buffer
        /// goes in bufferPosition instead.
        /// </summary>
        public void SetLargeTextVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long offset, long size, bool isNull, string value)
        {
                long bufferPosition = binStream.Position;
                int length = 0;
                if (!isNull)
                {
                    byte[] data = encoding.GetBytes(value);
                    length = data.Length;
                    binStream.Write(data, 0, length);
                }
                XmlElement element = createElement(getCommandXmlDoc().DocumentElement, "Large-Variable-Value");
                createAttribute(element, "vid", vid);
                createAttribute(element, "null", isNull ? "yes" : "no");
                createAttribute(element, "size", size.ToString());
                createAttribute(element, "offset", offset.ToString());
                createAttribute(element, "bufferPosition", bufferPosition.ToString());
                createAttribute(element, "length", length.ToString());
                mRID = rid;
                mFID = fid;
                mConnectionID = connectionID;
        }

        /// <summary>
        /// Same layout as SetTextVariableValue but the bytes are written as given; value is read
        /// only when isNull is false.
        /// </summary>
        public void SetBitVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long size, bool isNull, byte[] value)
        {
                long offset = binStream.Position;
                int length = 0;
                if (!isNull)
                {
                    length = value.Length;
                    binStream.Write(value, 0, length);
                }
                XmlElement element = createElement(getCommandXmlDoc().DocumentElement, "Variable-Value");
                createAttribute(element, "vid", vid);
                createAttribute(element, "null", isNull ? "yes" : "no");
                createAttribute(element, "size", size.ToString());
                createAttribute(element, "offset", offset.ToString());
                createAttribute(element, "length", length.ToString());
                mRID = rid;
                mFID = fid;
                mConnectionID = connectionID;
        }

        /// <summary>
        /// Byte counterpart of SetLargeTextVariableValue: offset comes from the caller,
        /// bufferPosition from the buffer.
        /// </summary>
        public void SetLargeBitVariableValue(string clientID, string connectionID, long fid, string rid, string vid, long offset, long size, bool isNull, byte[] value)
        {
                long bufferPosition = binStream.Position;
                int length = 0;
                if (!isNull)
                {
                    length = value.Length;
                    binStream.Write(value, 0, length);
                }
                XmlElement element = createElement(getCommandXmlDoc().DocumentElement, "Large-Variable-Value");
                createAttribute(element, "vid", vid);
                createAttribute(element, "null", isNull ? "yes" : "no");
                createAttribute(element, "size", size.ToString());
                createAttribute(element, "offset", offset.ToString());
                createAttribute(element, "bufferPosition", bufferPosition.ToString());
                createAttribute(element, "length", length.ToString());
                mRID = rid;
                mFID = fid;
                mConnectionID = connectionID;
        }

        /// <summary>
        /// Always appends a new child, so repeated calls produce repeated elements.
        /// </summary>
        private XmlElement createElement(XmlElement parentElement, string p)
        {
                XmlElement element = parentElement.OwnerDocument.CreateElement(p);
                parentElement.AppendChild(element);
                return element;
        }

        /// <summary>
        /// SetAttributeNode replaces any existing attribute of the same name, so the last value set
        /// wins.
        /// </summary>
        private XmlAttribute createAttribute(XmlElement parentElement, String name, String value)
        {
                XmlAttribute attribute = parentElement.OwnerDocument.CreateAttribute(name);
                attribute.Value = value;
                parentElement.SetAttributeNode(attribute);
                return attribute;
        }

        /// <summary>
        /// Evaluates the XPath from the document node; when nothing matches, a new Routine-Requests
        /// element carrying clientID and rid is appended to the Requests root. The IDs are inserted
        /// into single-quoted literals in the path text.
        /// </summary>
        private XmlElement getRoutineRequestsElement(string clientID, string rid)
        {
                XmlElement result = null;
                String path = string.Format("Requests[@clientID='{0}']/Routine-Requests[@rid='{1}']", clientID, rid);
                XmlNode node = requestsXmlDoc.SelectSingleNode(path);
                if (node == null)
                {
                    result = requestsXmlDoc.CreateElement("Routine-Requests");
                    requestsXmlDoc.DocumentElement.AppendChild(result);
                    createAttribute(result, "clientID", clientID);
                    createAttribute(result, "rid", rid);
                }
                else
                    result = (XmlElement)node;
                return result;
        }

        /// <summary>
        /// Same lookup-or-append pattern as getRoutineRequestsElement, keyed by client and
        /// connection ID.
        /// </summary>
        private XmlElement getConnectionRequestElement(String clientID, String connectionID)
        {
                XmlElement result = null;
                String path = string.Format("Requests[@clientID='{0}']/Connection-Requests[@connectionID='{1}']", clientID, connectionID);
                XmlNode node = requestsXmlDoc.SelectSingleNode(path);
                if (node == null)
                {
                    result = requestsXmlDoc.CreateElement("Connection-Requests");
                    requestsXmlDoc.DocumentElement.AppendChild(result);
                    createAttribute(result, "clientID", clientID);
                    createAttribute(result, "connectionID", connectionID);
                }
                else
                    result = (XmlElement)node;
                return result;
        }

        /// <summary>
        /// Same pattern keyed by client ID only; the new element is a Requests element appended
        /// under the Requests root.
        /// </summary>
        private XmlElement getClientRequestElement(String clientID)
        {
                XmlElement result = null;
                String path = string.Format("Requests[@clientID='{0}']", clientID);
                XmlNode node = requestsXmlDoc.SelectSingleNode(path);
                if (node == null)
                {
                    result = requestsXmlDoc.CreateElement("Requests");
                    requestsXmlDoc.DocumentElement.AppendChild(result);
                    createAttribute(result, "clientID", clientID);
                }
                else
                {
                    result = (XmlElement)node;
                }
                return result;
        }

        private XmlElement getInitializeClientElement(String clientID)
        {
                XmlElement result = null;
                String path = string.Format("Requests[@clientID='{0}']", clientID);
                XmlNode node = requestsXmlDoc.SelectSingleNode(path);
                if (node == null)
                {
                    result = requestsXmlDoc.CreateElement("Requests");
                    requestsXmlDoc.DocumentElement.AppendChild(result);
                    createAttribute(result, "clientID", clientID);
                }
                else
                {
                    result = (XmlElement)node;
                }
                return result;
        }

        /// <summary>
        /// Either way the attribute ends with the given value, so an existing one is overwritten.
        /// </summary>
        private XmlAttribute getOrCreateAttribute(XmlElement parentElement, String name, string value)
        {
                XmlAttribute result = null;
                result = parentElement.GetAttributeNode(name);
                if (result == null)
                {
                    result = parentElement.OwnerDocument.CreateAttribute(name);
                    parentElement.SetAttributeNode(result);
                    result.Value = value;
                }
                result.Value = value;
                return result;
        }

        /// <summary>
        /// SelectSingleNode with a bare name matches the first child element of that name, which is
        /// what keeps Set-Trace, Terminate and similar elements to one per parent.
        /// </summary>
        private XmlElement getOrCreateElement(XmlElement parentElement, String name)
        {
                XmlNode node = null;
                node = parentElement.SelectSingleNode(name);
                if (node == null)
                {
                    node = parentElement.OwnerDocument.CreateElement(name);
                    parentElement.AppendChild(node);
                }
                return (XmlElement)node;
        }

        /// <summary>
        /// Does nothing when no client was supplied, as with the queue constructor.
        /// </summary>
        public void shutdown()
        {
            if (mThread != null)
                mThread.RequestStop();
        }

        private void setConnectionID(string connectionID)
        {
                mConnectionID = connectionID;
        }

        internal bool isEmpty()
        {
            // A null queue counts as empty.
            bool result = false;
            if (mRequestQueue != null)
            {
                lock (this.mRequestQueue)
                {
                    result = (mRequestQueue.Count == 0);
                }
            }
            else result = true;
            return result;
        }

        /// <summary>
        /// Wraps the code string written to the hitMode attribute; only the static instances can be
        /// created, since the constructor is private.
        /// </summary>
        [ComVisible(false)]
        public struct HitMode
        {
            private string code;
            public static HitMode Equal = new HitMode("=");
            public static HitMode EqualOrGreater = new HitMode("GE");
            public static HitMode EqualOrLess = new HitMode("LE");
            public static HitMode Multiple = new HitMode("MO");
            /// <summary>
            /// The empty code marks the mode for which AddLineBreakpoint omits hit attributes.
            /// </summary>
            public static HitMode Always = new HitMode("");

            private HitMode(string code)
            {
                this.code = code;
            }

            public override string ToString()
            {
                return code;
            }
        }
         
        /// <summary>
        /// Clearing mThread after disposing it makes a second Dispose, or a later shutdown, do
        /// nothing.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (mThread != null)
            {
                ((IDisposable)mThread).Dispose();
                mThread = null;
            }
        }
    }
}
