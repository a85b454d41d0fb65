/*
 * Builds batches of debugger commands as XML, each batch paired with a side buffer of raw bytes,
 * and places the finished batches on a locked queue for a consumer to take. A caller first calls
 * startCommandBatch, which creates an empty document and byte buffer. It then calls any number of
 * command methods. Each one copies a named element from a template document loaded at
 * construction, fills in its values and appends it under the batch root. endCommandBatch then
 * serializes the document, takes the bytes and enqueues both as one Payload, which dequeue later
 * hands out in first-in, first-out order.
 */
using System;
using System.Text;
using System.Xml;          // for XmlDocument, etc.
using System.IO;           // for File
using System.Reflection;
using System.Runtime.InteropServices;           // for ComVisible attribute
using System.Collections;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.db2psmd
{
    /// <summary>
    /// Exposed to COM with no generated class interface, so clients reach it through the interfaces
    /// it implements. An instance holds one open batch at a time in commandXmlDoc, rootNode and
    /// binStream, so batches from concurrent callers must not interleave on the same instance.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    [ProgId("IBM.db2psmd.CommandComposer.2")]
    [ComVisible ( true ) ]
    [ClassInterface ( ClassInterfaceType.None ) ]
    [AutomationProxy ( true ) ]
    [Guid ( "AFF2F196-5E49-4e42-83DF-DC7C2621BE17" )]
    public class CommandComposer : IRouter
    {
        /// <summary>
        /// Numeric trace marks passed to every CTrace call so each log entry can be tied to a spot
        /// in this class. Only the first member has an explicit value and the rest count up from
        /// it: CommandComposerCtorEnter is 1, CommandComposerCtorExit is 2 and EnqueueEnter is 3.
        /// Inserting a member anywhere except at the end renumbers every member after it.
        /// </summary>
        [ComVisible(false)]
        private enum FileMarks
        {
            CommandComposerCtorEnter = 1,
            CommandComposerCtorExit,

            EnqueueEnter,
            EnqueueEnqueueing,
            EnqueueLocking,
            EnqueueLocked,
            EnqueueUnlocked,
            EnqueueExit,

            DequeueEnter,
            DequeueLocking,
            DequeueLocked,
            DequeueUnlocked,

            ReadCommandXmlTemplateEnter,
            ReadCommandXmlTemplateXml,
            ReadCommandXmlTemplateExit,

            EnqueueXML,

            DequeueExit,

            StartCommandBatchEnter,
            StartCommandBatchExit,

            EndCommandBatchEnter,
            EndCommandBatchExit,

            AddToRootEnter,
            AddToRootExit,

            GetSessionTimeoutEnter,
            GetSessionTimeoutExit,

            SetSessionTimeoutEnter,
            SetSessionTimeoutExit,

            GetMaxVarReportSizeEnter,
            GetMaxVarReportSizeExit,

            SetMaxVarReportSizeEnter,
            SetMaxVarReportSizeExit,

            GetLogXMLEnter,
            GetLogXMLExit,

            RegisterRoutineEnter,
            RegisterRoutineExit,

            UnregisterRoutineEnter,
            UnregisterRoutineExit,

            GetRoutineIDEnter,
            GetRoutineIDExit,

            StartRunEnter,
            StartRunExit,

            EndRunEnter,
            EndRunExit,

            SetLargeBitVariableRangeEnter,
            SetLargeBitVariableRangeExit,

            SetLargeBitVariableValueEnter,
            SetLargeBitVariableValueExit,

            SetBitVariableValueEnter,
            SetBitVariableValueExit,

            SetLargeTextVariableValueEnter,
            SetLargeTextVariableValueExit,

            SetTextVariableValueEnter,
            SetTextVariableValueExit,

            RemoveBreakpointEnter,
            RemoveBreakpointExit,

            UpdateBreakpointEnter,
            UpdateBreakpointExit,

            AddVariableBreakpointEnter,
            AddVariableBreakpointExit,

            AddLineBreakpointEnter,
            AddLineBreakpointExit,

            StepBreakEnter,
            StepBreakExit,

            StepRunToLineEnter,
            StepRunToLineExit,

            StepRunEnter,
            StepRunExit,

            StepReturnEnter,
            StepReturnExit,

            StepOverEnter,
            StepOverExit,

            StepOutEnter,
            StepOutExit,

            StepIntoEnter,
            StepIntoExit,

            SetLogXMLEnter,
            SetLogXMLExit,

            CommandComposerCtor0Enter,
            CommandComposerCtor0Exit,

            GetCommandQueueEnter,
            GetCommandQueueLocking,
            GetCommandQueueLocked,
            GetCommandQueueUnlocked,
            GetCommandQueueExit,

            ShutdownEnter,
            ShutdownExit,

            SetLargeTextVariableRangeEnter,
            SetLargeTextVariableRangeExit,

            TerminateEnter,
            TerminateExit,

            EnqueueData0
        };

        /// <summary>
        /// Component tag passed to every enter call in this class.
        /// </summary>
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;
        /// <summary>
        /// One static tracer per traced member, shared by all instances. The Queue constructor uses
        /// CommandComposerCtor0Trace and the single-argument thread constructor uses
        /// CommandComposerCtor1Trace, although that constructor reuses the CommandComposerCtorEnter
        /// and CommandComposerCtorExit marks.
        /// </summary>
        private static CTrace CommandComposerCtorTrace = new CTrace();
        private static CTrace CommandComposerCtor0Trace = new CTrace();
        private static CTrace CommandComposerCtor1Trace = new CTrace();
        private static CTrace EnqueueTrace = new CTrace();
        private static CTrace DequeueTrace = new CTrace();
        private static CTrace ReadCommandXmlTemplateTrace = new CTrace();
        private static CTrace ReadCommandXmlTemplate1Trace = new CTrace();
        private static CTrace StartCommandBatchTrace = new CTrace();
        private static CTrace EndCommandBatchTrace = new CTrace();
        private static CTrace AddToRootTrace = new CTrace();
        private static CTrace GetSessionTimeoutTrace = new CTrace();
        private static CTrace SetSessionTimeoutTrace = new CTrace();
        private static CTrace GetMaxVarReportSizeTrace = new CTrace();
        private static CTrace SetMaxVarReportSizeTrace = new CTrace();
        private static CTrace GetLogXMLTrace = new CTrace();
        private static CTrace SetLogXMLTrace = new CTrace();
        private static CTrace RegisterRoutineTrace = new CTrace();
        private static CTrace UnregisterRoutineTrace = new CTrace();
        private static CTrace StartRunTrace = new CTrace();
        private static CTrace EndRunTrace = new CTrace();
        private static CTrace StepIntoTrace = new CTrace();
        private static CTrace StepOutTrace = new CTrace();
        private static CTrace StepOverTrace = new CTrace();
        private static CTrace StepReturnTrace = new CTrace();
        private static CTrace StepRunTrace = new CTrace();
        private static CTrace StepRunToLineTrace = new CTrace();
        private static CTrace StepBreakTrace = new CTrace();
        private static CTrace AddLineBreakpointTrace = new CTrace();
        private static CTrace AddVariableBreakpointTrace = new CTrace();
        private static CTrace UpdateBreakpointTrace = new CTrace();
        private static CTrace RemoveBreakpointTrace = new CTrace();
        private static CTrace SetTextVariableValueTrace = new CTrace();
        private static CTrace SetLargeTextVariableValueTrace = new CTrace();
        private static CTrace SetBitVariableValueTrace = new CTrace();
        private static CTrace SetLargeBitVariableValueTrace = new CTrace();
        private static CTrace SetLargeBitVariableRangeTrace = new CTrace();
        private static CTrace GetCommandQueueTrace = new CTrace();
        private static CTrace ShutdownTrace = new CTrace();
        private static CTrace TerminateTrace = new CTrace();
        private static CTrace SetLargeTextVariableRangeTrace = new CTrace();
        /// <summary>
        /// Passed to each enter call as the source name for trace records.
        /// </summary>
        private const string fileName = "CommandComposer.cs";

        /// <summary>
        /// Creates its own queue and loads the command template at once. A null commandXMLFileName
        /// falls back to the default template path. Any read or parse error propagates out of the
        /// constructor after being traced.
        /// </summary>
        public CommandComposer(RouterThread thread, string commandXMLFileName)
        {
            CommandComposerCtorTrace.enter("CommandComposer.CommandComposer(RouterThread, String)", traceDebugger, 4, fileName, (int)FileMarks.CommandComposerCtorEnter);

            // Starts at capacity 16. System.Collections.Queue grows past that as needed.
            mCommandQueue = new Queue(16);
            mThread = thread;

            if(commandXMLFileName != null)
            {
                commandXMLTemplate = readCommandXmlTemplate(commandXMLFileName);
            }
            else
            {
                commandXMLTemplate = readCommandXmlTemplate();
            }

            CommandComposerCtorTrace.exit((int)FileMarks.CommandComposerCtorExit, 0);
        }

        /// <summary>
        /// Same as the two-argument constructor with a null file name: a private queue, the given
        /// thread, and the template from the default location.
        /// </summary>
        public CommandComposer(RouterThread thread)
        {
            CommandComposerCtor1Trace.enter("CommandComposer.CommandComposer(RouterThread)", traceDebugger, 4, fileName, (int)FileMarks.CommandComposerCtorEnter);

            mCommandQueue = new Queue(16);
            mThread = thread;
            commandXMLTemplate = readCommandXmlTemplate();

            CommandComposerCtor1Trace.exit((int)FileMarks.CommandComposerCtorExit, 0);
        }

        /// <summary>
        /// Shares a queue supplied by the caller, so payloads enqueued elsewhere can be read here
        /// through dequeue. This constructor loads no template and sets no thread. addToRoot
        /// therefore has no template to copy from, and shutdown does nothing on this instance.
        /// </summary>
        public CommandComposer(Queue commandQueue)
        {
            CommandComposerCtor0Trace.enter("CommandComposer.CommandComposer(Queue)", traceDebugger, 2, fileName, (int)FileMarks.CommandComposerCtor0Enter);

            mCommandQueue = commandQueue;

            CommandComposerCtor0Trace.exit((int)FileMarks.CommandComposerCtor0Exit, 0);
        }

        /// <summary>
        /// Returns the queue instance itself, not a copy. The lock is held only while the field is
        /// read, so anything a caller does with the returned queue afterwards happens outside this
        /// class's lock.
        /// </summary>
        public Queue commandQueue
        {
            get
            {
                GetCommandQueueTrace.enter("CommandComposer.commandQueue", traceDebugger, 2, fileName, (int)FileMarks.GetCommandQueueEnter);

                Queue result = null;

                GetCommandQueueTrace.text((int)FileMarks.GetCommandQueueLocking, "locking mCommandQueue" );

                lock (mCommandQueue)
                {
                    GetCommandQueueTrace.text((int)FileMarks.GetCommandQueueLocked, "locked mCommandQueue" );

                    result = mCommandQueue;
                }

                GetCommandQueueTrace.text((int)FileMarks.GetCommandQueueUnlocked, "unlocked mCommandQueue" );

                GetCommandQueueTrace.exit((int)FileMarks.GetCommandQueueExit, result == null ? 0 : 1);

                return result;
            }
        }

        /// <summary>
        /// Seals the current batch: it serializes commandXmlDoc to a string and takes all bytes
        /// written to binStream. It then pushes both as one Payload under the queue lock, so
        /// dequeue on another thread never sees a partly added item.
        /// </summary>
        private void enqueue()
        {
            EnqueueTrace.enter("CommandComposer.enqueue()", traceDebugger, 4, fileName, (int)FileMarks.EnqueueEnter);

            UTF8StringWriter strWriter = new UTF8StringWriter();

            // Serializes the whole batch document, including every element added by the command
            // methods since startCommandBatch.
            commandXmlDoc.Save(strWriter);
            string xml = strWriter.ToString();

            // Closing comes first. MemoryStream.ToArray still returns the contents after Close,
            // but the closed stream rejects further writes, so the next batch needs a new
            // startCommandBatch.
            binStream.Close();

            // The byte offsets recorded in the XML as boffset attributes index into this array.
            // For example, a first text value of 3 bytes occupies 0 to 2, and the next value
            // starts at offset 3.
            byte[] binArr = binStream.ToArray();

            Payload payload = new Payload(xml, binArr);

            EnqueueTrace.xml((int)FileMarks.EnqueueXML, xml);

            // Raw bytes are traced only when some command wrote data, so batches holding only
            // commands like StepInto log just the XML.
            if (binArr.Length > 0)
            {
                EnqueueTrace.data((int)FileMarks.EnqueueData0, "Binary stream in command:", binArr);
            }

            EnqueueTrace.text((int)FileMarks.EnqueueLocking, "locking mCommandQueue" );

            // The same lock object guards enqueue, dequeue and the commandQueue getter.
            lock (mCommandQueue)
            {
                EnqueueTrace.text((int)FileMarks.EnqueueLocked, "locked mCommandQueue" );

                mCommandQueue.Enqueue(payload);
            }

            EnqueueTrace.text((int)FileMarks.EnqueueUnlocked, "unlocked mCommandQueue" );

            EnqueueTrace.exit((int)FileMarks.EnqueueExit, 0);
        }

        /// <summary>
        /// Removes and returns the oldest payload, or null when the queue is empty, so callers can
        /// poll without catching the exception Queue.Dequeue throws on an empty queue.
        /// </summary>
        public Payload dequeue()
        {
            DequeueTrace.enter("CommandComposer.dequeue()", traceDebugger, 8, fileName, (int)FileMarks.DequeueEnter);
            Payload payload = null;

            DequeueTrace.text((int)FileMarks.DequeueLocking, "locking mCommandQueue" );

            lock (mCommandQueue)
            {
                DequeueTrace.text((int)FileMarks.DequeueLocked, "locked mCommandQueue" );

                // Count is checked inside the lock, so no other thread can empty the queue between
                // the check and the Dequeue.
                if (mCommandQueue.Count > 0)
                {
                    payload = (Payload)mCommandQueue.Dequeue();
                }
            }

            DequeueTrace.text((int)FileMarks.DequeueUnlocked, "unlocked mCommandQueue" );

            DequeueTrace.exit((int)FileMarks.DequeueExit, payload == null ? 0 : 1);

            return payload;
        }

        /// <summary>
        /// Works out the default template path from ExtensionUtil.ToolsLocation and loads it
        /// through the string overload. If building the path throws, the error is traced and the
        /// path last assigned, possibly null, is still passed on. A null path makes File.OpenText
        /// throw, and that overload traces and rethrows it.
        /// </summary>
        private XmlDocument readCommandXmlTemplate()
        {
            ReadCommandXmlTemplateTrace.enter("CommandComposer.readCommandXmlTemplate()", traceDebugger, 4, fileName, (int)FileMarks.ReadCommandXmlTemplateEnter);
            XmlDocument result = null;

            try
            {
                string file = null;

                // The path that is finally used is the one built from the directory part of
                // ToolsLocation on the second assignment, followed by the relative template path.
                try
                {
                    string vsteLocation = ExtensionUtil.ToolsLocation;
                    file = vsteLocation + @"\..\tools\vsnet\vs2005\debugCommandsTemplate.xml";
                    vsteLocation = Path.GetDirectoryName( vsteLocation );
                    file = vsteLocation + @"\..\tools\vsnet\vs2010\debugCommandsTemplate.xml";
                }
                catch (Exception ex)
                {
                    ReadCommandXmlTemplateTrace.error(0, ex.ToString(), 0);
                }

                result = readCommandXmlTemplate(file);
            }
            finally
            {
                ReadCommandXmlTemplateTrace.exit((int)FileMarks.ReadCommandXmlTemplateExit, result == null ? 0 : 1);
            }
            return result;
        }

        /// <summary>
        /// Reads the whole file as text and parses it into a new XmlDocument that becomes the
        /// source of every command element. On any failure it traces the exception and rethrows it,
        /// so a missing or malformed template stops the constructor instead of yielding a null
        /// template.
        /// </summary>
        private XmlDocument readCommandXmlTemplate(string commandsTemplateFile)
        {
            ReadCommandXmlTemplate1Trace.enter("CommandComposer.readCommandXmlTemplate(string)", traceDebugger, 4, fileName, (int)FileMarks.ReadCommandXmlTemplateEnter);
            XmlDocument result = null;

            try
            {
                string xmlCommands;
                // The reader is disposed before parsing, so the file handle is released even if
                // LoadXml later fails.
                using (StreamReader reader = File.OpenText(commandsTemplateFile))
                {
                    xmlCommands = reader.ReadToEnd();
                }

                result = new XmlDocument();
                // Whitespace text in the template is kept, so cloned command elements carry it
                // into the batch XML unchanged.
                result.PreserveWhitespace = true;
                // With no resolver, the parser does not fetch external resources such as a DTD or
                // external entities that the template refers to.
                result.XmlResolver = null;

                ReadCommandXmlTemplate1Trace.xml((int)FileMarks.ReadCommandXmlTemplateXml, xmlCommands);
                result.LoadXml(xmlCommands);
            }
            catch (Exception ex)
            {
                ReadCommandXmlTemplate1Trace.error(0, ex.ToString(), 0);
                // A bare throw keeps the original stack trace.
                throw;
            }
            finally
            {
                ReadCommandXmlTemplate1Trace.exit((int)FileMarks.ReadCommandXmlTemplateExit, result == null ? 0 : 1);
            }
            return result;

        }

        /// <summary>
        /// Starts a new batch and must come before any command method or endCommandBatch, because
        /// those use commandXmlDoc, rootNode and binStream. Calling it again discards any batch not
        /// yet ended.
        /// </summary>
        public void startCommandBatch()
        {
            StartCommandBatchTrace.enter("CommandComposer.startCommandBatch()", traceDebugger, 4, fileName, (int)FileMarks.StartCommandBatchEnter);

            // The declaration and document type created on the next two lines are not appended to
            // the document, so the batch consists of just the PSMDCommands root and its children.
            commandXmlDoc = new XmlDocument();
            commandXmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            commandXmlDoc.CreateDocumentType("PSMDCommands", null, null, null);

            // A fresh buffer per batch, so boffset values in each batch start again at 0.
            binStream = new MemoryStream();

            XmlElement commandXmlRootElement = commandXmlDoc.CreateElement("PSMDCommands");
            // rootNode is the parent for every command element that addToRoot adds to this batch.
            rootNode = commandXmlDoc.AppendChild(commandXmlRootElement);

            StartCommandBatchTrace.exit((int)FileMarks.StartCommandBatchExit, 0);
        }

        /// <summary>
        /// Hands the batch over to the queue. The batch must have been started, and a second call
        /// without a new startCommandBatch fails because binStream is already closed.
        /// </summary>
        public void endCommandBatch()
        {
            EndCommandBatchTrace.enter("CommandComposer.endCommandBatch()", traceDebugger, 4, fileName, (int)FileMarks.EndCommandBatchEnter);

            enqueue();

            EndCommandBatchTrace.exit((int)FileMarks.EndCommandBatchExit, 0);
        }

        /// <summary>
        /// Copies the template element /PSMDCommands/&lt;commandElement&gt; into the current batch
        /// and returns the copy, so callers can fill in its text and attributes. The template is
        /// never changed, so repeated calls with the same name each append a separate, unfilled
        /// copy. The template must contain the element and the batch must be started.
        /// </summary>
        private XmlNode addToRoot(string commandElement)
        {
            AddToRootTrace.enter("CommandComposer.addToRoot(string)", traceDebugger, 4, fileName, (int)FileMarks.AddToRootEnter);

            // SelectSingleNode returns null when the template has no such element, and the next
            // line then throws NullReferenceException.
            XmlNode status = commandXMLTemplate.SelectSingleNode("/PSMDCommands/" + commandElement);

            status = status.CloneNode(true);

            AddToRootTrace.exit((int)FileMarks.AddToRootExit, 0);

            // ImportNode is needed because a node from the template document cannot be appended to
            // a different document directly. The deep import brings along its child elements and
            // attributes.
            return rootNode.AppendChild(commandXmlDoc.ImportNode(status, true));
        }

        /// <summary>
        /// The getter returns the value last assigned through this instance, 0 if never set. The
        /// setter records it and also appends a SessionTimeOut command to the open batch, so it
        /// needs a started batch.
        /// </summary>
        public int SessionTimeout
        {
            get
            {
                GetSessionTimeoutTrace.enter("CommandComposer.SessionTimeout", traceDebugger, 4, fileName, (int)FileMarks.GetSessionTimeoutEnter);

                GetSessionTimeoutTrace.exit((int)FileMarks.GetSessionTimeoutExit, mSessionTimeout);

                return mSessionTimeout;
            }

            set
            {
                SetSessionTimeoutTrace.enter("CommandComposer.SessionTimeout", traceDebugger, 4, fileName, (int)FileMarks.SetSessionTimeoutEnter);

                mSessionTimeout = value;

                // Each assignment adds another element. Setting it twice in one batch sends two
                // SessionTimeOut commands.
                XmlNode node = addToRoot("SessionTimeOut");
                node.InnerText = value.ToString();

                SetSessionTimeoutTrace.exit((int)FileMarks.SetSessionTimeoutExit, value);
            }
        }

        /// <summary>
        /// Works like SessionTimeout: the getter reads the cached value, and the setter caches it
        /// and queues a MaxVarReportSize element carrying the number as text.
        /// </summary>
        public int MaxVarReportSize
        {
            get
            {
                GetMaxVarReportSizeTrace.enter("CommandComposer.MaxVarReportSize", traceDebugger, 4, fileName, (int)FileMarks.GetMaxVarReportSizeEnter);

                GetMaxVarReportSizeTrace.exit((int)FileMarks.GetMaxVarReportSizeExit, mMaxVarReportSize);

                return mMaxVarReportSize;
            }

            set
            {
                SetMaxVarReportSizeTrace.enter("CommandComposer.MaxVarReportSize", traceDebugger, 4, fileName, (int)FileMarks.SetMaxVarReportSizeEnter);

                mMaxVarReportSize = value;

                XmlNode node = addToRoot("MaxVarReportSize");
                node.InnerText = value.ToString();

                SetMaxVarReportSizeTrace.exit((int)FileMarks.SetMaxVarReportSizeExit, value);
            }
        }

        /// <summary>
        /// The getter returns the cached flag, false by default. The setter caches it and appends a
        /// LogXML command to the open batch.
        /// </summary>
        public bool LogXML
        {
            get
            {
                GetLogXMLTrace.enter("CommandComposer.LogXML", traceDebugger, 4, fileName, (int)FileMarks.GetLogXMLEnter);

                GetLogXMLTrace.exit((int)FileMarks.GetLogXMLExit, mLogXML ? 1 : 0);

                return mLogXML;
            }

            set
            {
                SetLogXMLTrace.enter("CommandComposer.LogXML", traceDebugger, 4, fileName, (int)FileMarks.SetLogXMLEnter);

                mLogXML = value;

                XmlNode node = addToRoot("LogXML");
                // Written as 1 or 0 rather than the True or False that bool.ToString would give.
                node.InnerText = value ? "1" : "0";

                SetLogXMLTrace.exit((int)FileMarks.SetLogXMLExit, value ? 1 : 0);
            }
        }

        /// <summary>
        /// Appends a RoutineIDs command whose Routine child gets RID as its text and the schema,
        /// name, specific and type attributes. The template's Routine element must already have
        /// those attributes, because SelectSingleNode on a missing attribute returns null and the
        /// assignment then throws.
        /// </summary>
        public void registerRoutine(string RID, string Schema, string Name, string Specific, RoutineType Type)
        {
            RegisterRoutineTrace.enter("CommandComposer.registerRoutine(string, string, string, string, RoutineType)", traceDebugger, 4, fileName, (int)FileMarks.RegisterRoutineEnter);

            XmlNode node = addToRoot("RoutineIDs");

            node.SelectSingleNode("./Routine").InnerText = RID;
            node.SelectSingleNode("./Routine/@schema").Value = Schema;
            node.SelectSingleNode("./Routine/@name").Value = Name;
            node.SelectSingleNode("./Routine/@specific").Value = Specific;
            // Enum ToString writes the member name of RoutineType, not its numeric value.
            node.SelectSingleNode("./Routine/@type").Value = Type.ToString();

            RegisterRoutineTrace.exit((int)FileMarks.RegisterRoutineExit, 0);
        }

        /// <summary>
        /// Appends a VarIDs command mapping VID to a variable name at a line of routine RID. Unlike
        /// its neighbours, it writes no trace entries.
        /// </summary>
        public void registerVariable(string RID, int Line, string Name, int VID)
        {
            XmlNode node = addToRoot("VarIDs");

            node.SelectSingleNode("./Var").InnerText = VID.ToString();
            node.SelectSingleNode("./Var/@rid").Value = RID;
            node.SelectSingleNode("./Var/@line").Value = Line.ToString();
            node.SelectSingleNode("./Var/@name").Value = Name;
        }

        /// <summary>
        /// Appends an UnregisterRoutine element whose rid attribute names the routine. It uses the
        /// element's own attribute rather than a child element.
        /// </summary>
        public void unregisterRoutine(string RID)
        {
            UnregisterRoutineTrace.enter("CommandComposer.unregisterRoutine(string)", traceDebugger, 4, fileName, (int)FileMarks.UnregisterRoutineEnter);

            XmlNode node = addToRoot("UnregisterRoutine");
            node.SelectSingleNode("./@rid").Value = RID;

            UnregisterRoutineTrace.exit((int)FileMarks.UnregisterRoutineExit, 0);
        }

        public void unused()
        {
        }

        /// <summary>
        /// Appends a Run element with no values, the same element stepRun adds.
        /// </summary>
        public void startRun()
        {
            StartRunTrace.enter("CommandComposer.startRun()", traceDebugger, 4, fileName, (int)FileMarks.StartRunEnter);

            addToRoot("Run");

            StartRunTrace.exit((int)FileMarks.StartRunExit, 0);
        }

        /// <summary>
        /// Appends an End element with no values.
        /// </summary>
        public void endRun()
        {
            EndRunTrace.enter("CommandComposer.endRun()", traceDebugger, 4, fileName, (int)FileMarks.EndRunEnter);

            addToRoot("End");

            EndRunTrace.exit((int)FileMarks.EndRunExit, 0);
        }

        /// <summary>
        /// Appends a StepInto element. Like the other step commands, it only queues the request in
        /// the open batch, and nothing is sent until endCommandBatch.
        /// </summary>
        public void stepInto()
        {
            StepIntoTrace.enter("CommandComposer.stepInto()", traceDebugger, 4, fileName, (int)FileMarks.StepIntoEnter);

            addToRoot("StepInto");

            StepIntoTrace.exit((int)FileMarks.StepIntoExit, 0);
        }

        public void stepOut()
        {
            StepOutTrace.enter("CommandComposer.stepOut()", traceDebugger, 4, fileName, (int)FileMarks.StepOutEnter);

            addToRoot("StepOut");

            StepOutTrace.exit((int)FileMarks.StepOutExit, 0);
        }

        public void stepOver()
        {
            StepOverTrace.enter("CommandComposer.stepOver()", traceDebugger, 4, fileName, (int)FileMarks.StepOverEnter);

            addToRoot("StepOver");

            StepOverTrace.exit((int)FileMarks.StepOverExit, 0);
        }

        public void stepReturn()
        {
            StepReturnTrace.enter("CommandComposer.stepReturn()", traceDebugger, 4, fileName, (int)FileMarks.StepReturnEnter);

            addToRoot("StepReturn");

            StepReturnTrace.exit((int)FileMarks.StepReturnExit, 0);
        }

        /// <summary>
        /// Produces the same Run element as startRun.
        /// </summary>
        public void stepRun()
        {
            StepRunTrace.enter("CommandComposer.stepRun()", traceDebugger, 4, fileName, (int)FileMarks.StepRunEnter);

            addToRoot("Run");

            StepRunTrace.exit((int)FileMarks.StepRunExit, 0);
        }

        /// <summary>
        /// Appends a RunToLine element whose text is the line number. Only the line is written to
        /// the element, not the routine.
        /// </summary>
        public void stepRunToLine(string RID, int line)
        {
            StepRunToLineTrace.enter("CommandComposer.stepRunToLine(string, int)", traceDebugger, 4, fileName, (int)FileMarks.StepRunToLineEnter);

            XmlNode node = addToRoot("RunToLine");
            node.InnerText = line.ToString();

            StepRunToLineTrace.exit((int)FileMarks.StepRunToLineExit, 0);
        }

        /// <summary>
        /// Appends a Break element with no values.
        /// </summary>
        public void stepBreak()
        {
            StepBreakTrace.enter("CommandComposer.stepBreak()", traceDebugger, 4, fileName, (int)FileMarks.StepBreakEnter);

            addToRoot("Break");

            StepBreakTrace.exit((int)FileMarks.StepBreakExit, 0);
        }

        /// <summary>
        /// Appends an AddLineBreakPts command: the BreakPt child gets the routine and line as
        /// attributes, an enabled flag, and the breakpoint id as its text.
        /// </summary>
        public void addLineBreakPoint(string RID, int BID, bool IsEnabled, int Line, int Nth, PassCountMode Mode)
        {
            AddLineBreakpointTrace.enter("CommandComposer.addLineBreakPoint(string, int, bool, int, int, PassCountMode)", traceDebugger, 4, fileName, (int)FileMarks.AddLineBreakpointEnter);

            XmlNode node = addToRoot("AddLineBreakPts");
            node.SelectSingleNode("./BreakPt/@rid").Value = RID;
            node.SelectSingleNode("./BreakPt/@line").Value = Line.ToString();
            // Enabled state is encoded as 1 or 0.
            node.SelectSingleNode("./BreakPt/@state").Value = IsEnabled ? "1" : "0";
            node.SelectSingleNode("./BreakPt").InnerText = BID.ToString();

            AddLineBreakpointTrace.exit((int)FileMarks.AddLineBreakpointExit, 0);
        }

        /// <summary>
        /// Same layout as addLineBreakPoint, but the breakpoint is tied to variable VID through a
        /// vid attribute instead of a line.
        /// </summary>
        public void addVariableBreakPoint(string RID, int BID, bool IsEnabled, int VID, int Nth, PassCountMode Mode)
        {
            AddVariableBreakpointTrace.enter("CommandComposer.addVariableBreakPoint(string, int, bool, int, int, PassCountMode)", traceDebugger, 4, fileName, (int)FileMarks.AddVariableBreakpointEnter);

            XmlNode node = addToRoot("AddVarBreakPts");
            node.SelectSingleNode("./BreakPt/@rid").Value = RID;
            node.SelectSingleNode("./BreakPt/@vid").Value = VID.ToString();
            node.SelectSingleNode("./BreakPt/@state").Value = IsEnabled ? "1" : "0";
            node.SelectSingleNode("./BreakPt").InnerText = BID.ToString();

            AddVariableBreakpointTrace.exit((int)FileMarks.AddVariableBreakpointExit, 0);
        }

        /// <summary>
        /// Chooses the command element from the new state, so there is no separate state attribute.
        /// For example, IsEnabled true appends EnableBreakPts and false appends DisableBreakPts,
        /// each naming the breakpoint by RID and BID.
        /// </summary>
        public void updateBreakpoint(string RID, int BID, bool IsEnabled, int Nth, PassCountMode Mode)
        {
            UpdateBreakpointTrace.enter("CommandComposer.updateBreakpoint(string, int, bool, int, PassCountMode)", traceDebugger, 4, fileName, (int)FileMarks.UpdateBreakpointEnter);

            XmlNode node = null;

            if (IsEnabled)
            {
                node = addToRoot("EnableBreakPts");
            }
            else
            {
                node = addToRoot("DisableBreakPts");
            }

            node.SelectSingleNode("./BreakPt/@rid").Value = RID;
            node.SelectSingleNode("./BreakPt").InnerText = BID.ToString();

            UpdateBreakpointTrace.exit((int)FileMarks.UpdateBreakpointExit, 0);
        }

        /// <summary>
        /// Appends a RemoveBreakPts command naming breakpoint BID in routine RID.
        /// </summary>
        public void removeBreakpoint(string RID, int BID)
        {
            RemoveBreakpointTrace.enter("CommandComposer.RemoveBreakpoint(string, int)", traceDebugger, 4, fileName, (int)FileMarks.RemoveBreakpointEnter);

            XmlNode node = addToRoot("RemoveBreakPts");

            node.SelectSingleNode("./BreakPt/@rid").Value = RID;
            node.SelectSingleNode("./BreakPt").InnerText = BID.ToString();

            RemoveBreakpointTrace.exit((int)FileMarks.RemoveBreakpointExit, 0);
        }

        /// <summary>
        /// Sends a text value either as a null marker or as UTF-8 bytes in the batch buffer,
        /// located by offset and length in the XML. When IsNull is true, Value is not read and no
        /// bytes are written.
        /// </summary>
        public void setTextVariableValue(int FID, string RID, int VID, string Value, bool IsNull)
        {
            SetTextVariableValueTrace.enter("CommandComposer.setTextVariableValue(int, string, int, string, bool)", traceDebugger, 4, fileName, (int)FileMarks.SetTextVariableValueEnter);

            // A null value goes in a SetNullVars element that carries only rid and vid, so it adds
            // nothing to binStream.
            if (IsNull)
            {
                XmlNode node = addToRoot("SetNullVars");
                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
            }
            else
            {
                // UTF-8 encoding means the byte count can exceed the character count. For "é",
                // size is 1 but bsize is 2.
                byte[] byteArr = this.encoding.GetBytes(Value);
                int byteLen = byteArr.Length;

                XmlNode node = addToRoot("SetTextVars");

                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
                // The position is recorded before the write, so it is where this value's bytes
                // will begin.
                node.SelectSingleNode("./Var/@boffset").Value = binStream.Position.ToString();
                node.SelectSingleNode("./Var/@bsize").Value = byteLen.ToString();
                // Value.Length counts UTF-16 code units, which is not the byte length stored in
                // bsize.
                node.SelectSingleNode("./Var/@size").Value = Value.Length.ToString();

                // The write moves Position forward by byteLen, which becomes the boffset of the
                // next value written in this batch.
                binStream.Write(byteArr, 0, byteLen);
            }

            SetTextVariableValueTrace.exit((int)FileMarks.SetTextVariableValueExit, 0);
        }

        /// <summary>
        /// Like setTextVariableValue, but it appends a SetLargeTextVars element and also records
        /// Offset, so a value can be sent as one slice of a longer text.
        /// </summary>
        public void setLargeTextVariableValue(int FID, string RID, int VID, string Value, int Offset, bool IsNull)
        {
            SetLargeTextVariableValueTrace.enter("CommandComposer.setLargeTextVariableValue(int, string, int, string, int, bool)", traceDebugger, 4, fileName, (int)FileMarks.SetLargeTextVariableValueEnter);

            if (IsNull)
            {
                XmlNode node = addToRoot("SetNullVars");
                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
            }
            else
            {
                byte[] byteArr = this.encoding.GetBytes(Value);
                int byteLen = byteArr.Length;

                XmlNode node = addToRoot("SetLargeTextVars");

                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
                // Offset is copied as given. Nothing here checks it against the text's length.
                node.SelectSingleNode("./Var/@offset").Value = Offset.ToString();
                node.SelectSingleNode("./Var/@size").Value = Value.Length.ToString();
                node.SelectSingleNode("./Var/@boffset").Value = binStream.Position.ToString();
                node.SelectSingleNode("./Var/@bsize").Value = byteLen.ToString();

                binStream.Write(byteArr, 0, byteLen);
            }

            SetLargeTextVariableValueTrace.exit((int)FileMarks.SetLargeTextVariableValueExit, 0);
        }

        /// <summary>
        /// Binary counterpart of setTextVariableValue: the bytes in Value are copied unchanged into
        /// binStream. Value must be non-null unless IsNull is true.
        /// </summary>
        public void setBitVariableValue(int FID, string RID, int VID, byte[] Value, bool IsNull)
        {
            SetBitVariableValueTrace.enter("CommandComposer.setBitVariableValue(int, string, int, byte[], bool)", traceDebugger, 4, fileName, (int)FileMarks.SetBitVariableValueEnter);

            if (IsNull)
            {
                XmlNode node = addToRoot("SetNullVars");
                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
            }
            else
            {
                // Only bsize is written, since for bytes the data length and the value length are
                // the same.
                XmlNode node = addToRoot("SetBitVars");

                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
                // The size comes from the array itself.
                node.SelectSingleNode("./Var/@bsize").Value = Value.Length.ToString();
                node.SelectSingleNode("./Var/@boffset").Value = binStream.Position.ToString();

                binStream.Write(Value, 0, Value.Length);
            }

            SetBitVariableValueTrace.exit((int)FileMarks.SetBitVariableValueExit, 0);
        }

        /// <summary>
        /// Appends a SetLargeBitVars element carrying an offset into the binary value, its byte
        /// count, and where its bytes begin in the batch buffer. The bytes are then written to
        /// binStream. The recorded byte count comes from Value.Length, not from the Size argument.
        /// </summary>
        public void setLargeBitVariableValue(int FID, string RID, int VID, byte[] Value, int Offset, int Size, bool IsNull)
        {
            SetLargeBitVariableValueTrace.enter("CommandComposer.setLargeBitVariableValue(int, string, int, byte[], int, int, bool)", traceDebugger, 4, fileName, (int)FileMarks.SetLargeBitVariableValueEnter);

            if (IsNull)
            {
                XmlNode node = addToRoot("SetNullVars");
                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
            }
            else
            {
                XmlNode node = addToRoot("SetLargeBitVars");

                node.SelectSingleNode("./Var/@rid").Value = RID;
                node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
                node.SelectSingleNode("./Var/@offset").Value = Offset.ToString();
                // bsize and boffset are taken before the write, so they describe exactly the bytes
                // written next.
                node.SelectSingleNode("./Var/@bsize").Value = Value.Length.ToString();
                node.SelectSingleNode("./Var/@boffset").Value = binStream.Position.ToString();

                binStream.Write(Value, 0, Value.Length);
            }

            SetLargeBitVariableValueTrace.exit((int)FileMarks.SetLargeBitVariableValueExit, 0);
        }

        /// <summary>
        /// Appends a GetLargeBitVars element asking for Size bytes starting at Offset of variable
        /// VID. No data goes into binStream.
        /// </summary>
        public void setLargeBitVariableRange(int FID, string RID, int VID, int Offset, int Size)
        {
            SetLargeBitVariableRangeTrace.enter("CommandComposer.setLargeBitVariableRange(int, string, int, int, int)", traceDebugger, 4, fileName, (int)FileMarks.SetLargeBitVariableRangeEnter);

            XmlNode node = addToRoot("GetLargeBitVars");

            node.SelectSingleNode("./Var/@rid").Value = RID;
            node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
            node.SelectSingleNode("./Var/@offset").Value = Offset.ToString();
            node.SelectSingleNode("./Var/@size").Value = Size.ToString();

            SetLargeBitVariableRangeTrace.exit((int)FileMarks.SetLargeBitVariableRangeExit, 0);
        }

        /// <summary>
        /// Acts on the router thread directly, without queuing anything. When forced, it calls
        /// abort; otherwise it calls shutdown. Instances built from a bare Queue have no thread, so
        /// nothing happens.
        /// </summary>
        public void shutdown(bool force)
        {
            ShutdownTrace.enter("CommandComposer.shutdown()", traceDebugger, 2, fileName, (int)FileMarks.ShutdownEnter);

            if (mThread != null)
            {
                if (force)
                {
                    mThread.abort();
                }
                else
                {
                    mThread.shutdown();
                }
            }

            ShutdownTrace.exit((int)FileMarks.ShutdownExit, 0);
        }

        /// <summary>
        /// Appends a Terminate command to the open batch. Unlike shutdown, this takes effect only
        /// when the batch is ended and the consumer reads it.
        /// </summary>
        public void terminate()
        {
            TerminateTrace.enter("CommandComposer.terminate()", traceDebugger, 2, fileName, (int)FileMarks.TerminateEnter);

            addToRoot("Terminate");

            TerminateTrace.exit((int)FileMarks.TerminateExit, 0);
        }

        /// <summary>
        /// Text counterpart of setLargeBitVariableRange: it appends a GetLargeTextVars element with
        /// the requested offset and size and writes no binary data.
        /// </summary>
        public void setLargeTextVariableRange(int FID, string RID, int VID, int Offset, int Size)
        {
            SetLargeTextVariableRangeTrace.enter("CommandComposer.setLargeTextVariableRange(int, string, int, int, int)", traceDebugger, 2, fileName, (int)FileMarks.SetLargeTextVariableRangeEnter);

            XmlNode node = addToRoot("GetLargeTextVars");

            node.SelectSingleNode("./Var/@rid").Value = RID;
            node.SelectSingleNode("./Var/@vid").Value = VID.ToString();
            node.SelectSingleNode("./Var/@offset").Value = Offset.ToString();
            node.SelectSingleNode("./Var/@size").Value = Size.ToString();

            SetLargeTextVariableRangeTrace.exit((int)FileMarks.SetLargeTextVariableRangeExit, 0);
        }

        /// <summary>
        /// Source document for every command element. It is loaded once in the thread constructors,
        /// stays null for the Queue constructor, and is only read after loading.
        /// </summary>
        private XmlDocument  commandXMLTemplate;
        /// <summary>
        /// The batch being built. It is replaced by each startCommandBatch and serialized by
        /// enqueue.
        /// </summary>
        private XmlDocument  commandXmlDoc;
        /// <summary>
        /// PSMDCommands root of commandXmlDoc. addToRoot appends every command element here.
        /// </summary>
        private XmlNode      rootNode;
        /// <summary>
        /// Holds the binary values of the current batch. Each boffset and bsize attribute in the
        /// XML points into it, and enqueue closes it.
        /// </summary>
        private MemoryStream binStream;
        /// <summary>
        /// Shared with consumers through dequeue and the commandQueue getter, and used as its own
        /// lock object.
        /// </summary>
        private Queue        mCommandQueue;
        /// <summary>
        /// Cached copy of the last value assigned to MaxVarReportSize.
        /// </summary>
        private int          mMaxVarReportSize;
        /// <summary>
        /// Cached copy of the last value assigned to SessionTimeout.
        /// </summary>
        private int          mSessionTimeout;
        /// <summary>
        /// Cached copy of the last value assigned to LogXML.
        /// </summary>
        private bool         mLogXML;
        /// <summary>
        /// Turns text values into the bytes written to binStream and measured for bsize.
        /// </summary>
        private Encoding     encoding  = new System.Text.UTF8Encoding();
        /// <summary>
        /// Set only by the thread constructors and used only by shutdown.
        /// </summary>
        private RouterThread mThread;
    }
}
