/*
 * Turns debug-engine reports, made of XML text plus a side buffer of raw bytes, into calls on an
 * IController. ProcessMessage normalizes and parses the text. ProcessDocument then walks each
 * top-level report element and dispatches it by element name to a private handler. Each handler
 * reads its values through the stringValue, intValue and enumValue helpers and forwards them to
 * the controller. The controller reference is the only shared state: every handler skips its call
 * when it is null, and EndSession clears it, so reports that arrive after EndSession are parsed
 * and traced but reach no one.
 */
using System;
using System.Xml;
using IBM.Data.Tools.CommandManagement;
using IBM.Data.Tools.db2vutlx;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    /// <summary>
    /// This class handles the unmarshalling of reports from the debug engine.
    /// </summary>
    [ComVisible(false)]
    public class ReportHandler : IDisposable
    {
        /// <summary>
        /// Trace category passed to every TraceScope this class opens.
        /// </summary>
        private const TraceWriter.TraceCategory FEATURE = TraceWriter.TraceCategory.Debugger;
        private const string   srcFile    = "ReportHandlerUD.cs";

        /// <summary>
        /// Receiver of every decoded report. It becomes null after EndSession, and from then on
        /// each handler silently drops its controller call.
        /// </summary>
        IController            m_controller;
        System.Text.Encoding    encoder = new System.Text.UTF8Encoding();


        /// <summary>
        /// Only stores the controller; nothing is sent to it until StartSession or a report
        /// arrives.
        /// </summary>
        public ReportHandler( IController controller )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "ReportHandler", 0 );
            m_controller = controller;
            trace.exit( 0, 0 );
        }

        /// <summary>
        /// Initiate the start of the debugging session
        /// </summary>
        public void StartSession()
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "SessionBegan", 0 );
            // With no controller this does nothing beyond tracing entry and exit.
            if ( null != m_controller )
            {
                m_controller.atSessionStart();
            }
            trace.exit( 0, 0 );
        }

        /// <summary>
        /// Terminate the debugging session.
        /// </summary>
        public void EndSession()
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "SessionEnded", 0 );
            try
            {
                // If atSessionEnd throws, the next line is skipped and the controller stays set;
                // the finally block only closes the trace.
                if ( null != m_controller )
                {
                    m_controller.atSessionEnd();
                }
                // Once this is null, every later handler call becomes a no-op, and a second
                // EndSession only traces.
                m_controller = null;
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }

        /// <summary>
        /// Main entry point for unmarshalling
        /// </summary>
        /// <param name="report"></param>
        public void ProcessMessage( string report, byte[] bytes )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "ProcessReport", 0 );
            try
            {
                // Null or empty text is ignored without error, and in that case the byte buffer is
                // not examined.
                if ( null != report && report.Length > 0 )
                {
                    // Normalization runs before tracing and parsing, so the trace shows exactly
                    // the text that gets loaded.
                    string normalized = TextNormalizer.Normalize( report );
                    trace.data( 0, normalized );
                    // The raw buffer is traced only when it holds at least one byte.
                    if ( bytes.Length > 0 )
                    {
                        trace.data( 0, "bytes", bytes );
                    }
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities that the
                    // report text refers to.
                    doc.XmlResolver = null;
                    doc.LoadXml( normalized );

                    // The same byte buffer is shared by every variable report in the document;
                    // each report's offset indexes into it.
                    this.ProcessDocument( doc, bytes );
                }
            }
            catch ( Exception e )
            {
                // Parse and handler errors are traced with their HRESULT and rethrown unchanged,
                // so the caller decides how to recover.
                trace.error( 0, e.ToString(), Marshal.GetHRForException( e ) );
                throw;
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }

        /// <summary>
        /// Process each top-level report in the specified XML document.
        /// </summary>
        /// <param name="report"></param>
        public void ProcessDocument( XmlDocument report, byte[] bytes )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "process", 0 );
            try
            {
                // Reports are handled in document order, which matters because handlers change
                // controller state step by step, e.g. a stack report clears the call stack and
                // then refills it.
                XmlNodeList reportsList = report.SelectNodes( IMarshalling.REPORTS_TAG );

                // These flags are gathered across the whole document so the decision to signal a
                // plain break is made only after every report has been seen.
                bool gotLine          = false;
                bool gotBreakpoint    = false;
                bool gotException     = false;

                // Each case ends with continue, which moves to the next report node. An unknown
                // name is only traced, so one unrecognized report does not stop the ones after it.
                foreach ( XmlNode reportNode in reportsList )
                {
                    switch ( reportNode.Name )
                    {
                        case IMarshalling.ATTACH_TAG:
                            this.attach( reportNode );
                            continue;
                        case IMarshalling.DISABLEBREAKPOINT_TAG:
                            this.disableBreakpoint( reportNode );
                            continue;
                        case IMarshalling.FAILURE_TAG:
                            this.failure( reportNode );
                            continue;
                        case IMarshalling.STACK_TAG:
                            this.stack( reportNode );
                            continue;
                        case IMarshalling.VARIABLE_TAG:
                            // Only variable reports receive the byte buffer; no other handler
                            // reads binary data.
                            this.variable( reportNode, bytes );
                            continue;
                        case IMarshalling.SUSPEND_TAG:
                            gotLine = true;
                            this.suspend( reportNode );
                            continue;
                        case IMarshalling.EXCEPTION_TAG:
                            gotException = true;
                            this.exception( reportNode );
                            continue;
                        case IMarshalling.BREAKPOINT_TAG:
                            gotBreakpoint = true;
                            this.breakpoint( reportNode );
                            continue;
                        case IMarshalling.VARIABLESCOPE_TAG:
                            this.variableScope( reportNode );
                            continue;
                        case IMarshalling.TIMEOUT_TAG:
                            this.timeout( reportNode );
                            continue;
                        case IMarshalling.DISCONNECT_TAG:
                            this.disconnect( reportNode );
                            continue;
                        default:
                            this.unrecognized( reportNode );
                            continue;
                    }
                }

                // For example, a document holding a suspend and a variable report ends with
                // atBreak. One holding a suspend and a breakpoint report, or a suspend and an
                // exception report, does not, because those handlers have already told the
                // controller why execution stopped.
                if ( gotLine && !gotBreakpoint && !gotException )
                {
                    this.atBreak();
                }
            }
            catch ( Exception e )
            {
                trace.error( 0, e.ToString(), Marshal.GetHRForException( e ) );
                throw;
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Trace a report that is not recognized.
        /// </summary>
        /// <param name="reportNode"></param>
        private void unrecognized( XmlNode reportNode )
        {
            // Unrecognized reports are logged with their name and full XML; the controller is not
            // called.
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "unrecognized" );
            trace.error( 0, string.Format( "Unrecognized report element {0}", reportNode.Name ), 0 );
            trace.data( 0, reportNode.OuterXml );
            trace.exit( 0, 0 );
        }


        /// <summary>
        /// Process a variable
        /// </summary>
        /// <param name="reportNode"></param>
        private void variable( XmlNode reportNode, byte[] byteBuffer )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "variable" );
            try
            {
                string  name        = stringValue( reportNode, IMarshalling.NAME_ATTR );
                // Only the value 1 counts as true. A missing or unparsable attribute yields 0, so
                // the report is treated as one that carries a value.
                bool    isVariable  = intValue( reportNode, IMarshalling.ISVARIABLE_ATTR, 0 ) == 1;

                int     level       = 0,
                        cb          = -1;
                byte[]  buffer      = null;

                trace.debug( 0, "name: " + name );
                // When the flag is set, level stays 0, cb stays -1 and buffer stays null, and no
                // attribute describing bytes is read.
                if ( !isVariable )
                {
                    level = intValue( reportNode, IMarshalling.LEVEL_ATTR, 0 );
                    cb = intValue( reportNode, IMarshalling.CB_ATTR, -1 );

                    // An offset of -1, the default, means the value has no bytes in the received
                    // buffer.
                    int
                        cbValue = intValue( reportNode, IMarshalling.CBVALUE_ATTR, 0 ),
                        offset  = intValue( reportNode, IMarshalling.OFFSET_ATTR, -1 );
                    
                    // Rejects a negative length, and also rejects a positive length at a real
                    // offset that runs past the buffer or has no buffer at all. With a 100-byte
                    // buffer, offset 80 and length 20 pass, since 80 > 80 is false, and copy bytes
                    // 80 to 99; offset 90 and length 20 fail, since 90 > 80. Comparing against
                    // Length - cbValue keeps offset + cbValue from wrapping past int.MaxValue.
                    if ( cbValue < 0 ||
                         ( offset >= 0 && cbValue > 0 &&
                           ( null == byteBuffer || offset > byteBuffer.Length - cbValue ) ) )
                    {
                        throw new FormatException( string.Format( "Variable {0} value range (offset {1}, length {2}) is outside the received data", name, offset, cbValue ) );
                    }

                    // The buffer is always cbValue bytes long. With offset -1 or cbValue 0 it
                    // stays zero-filled; e.g. cbValue 4 with no offset gives four zero bytes.
                    buffer = new byte[cbValue];
                    if ( offset >= 0 && cbValue > 0 )
                    {
                        Array.Copy( byteBuffer, offset, buffer, 0, cbValue );
                    }
                }
                // Arguments go in the order name, flag, cb, level, bytes, which differs from the
                // order they were read.
                if ( null != m_controller ) m_controller.updateVariable( name, isVariable, cb, level, buffer );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report a new variable scope.
        /// </summary>
        /// <param name="reportNode"></param>
        private void variableScope( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "variableScope" );
            try
            {
                string name             = stringValue( reportNode, IMarshalling.NAME_ATTR );
                // Visibility defaults to true when the attribute is absent or unparsable, and any
                // nonzero number counts as visible.
                bool visible            = ( 0 != intValue( reportNode, IMarshalling.ISVISIBLE_ATTR, 1 ) );
                string reference        = stringValue( reportNode, IMarshalling.REFERENCE_ATTR );
                string type             = stringValue( reportNode, IMarshalling.TYPE_ATTR );
                int extra               = intValue( reportNode, IMarshalling.EXTRATYPE_ATTR, -1 );
                // A missing attribute yields default(VariableType), but a present value that
                // Enum.Parse cannot match makes this handler throw, and ProcessDocument then
                // traces and rethrows.
                VariableType scopeType  = enumValue<VariableType>( reportNode, IMarshalling.SCOPETYPE_ATTR );
                int offset              = intValue( reportNode, IMarshalling.OFFSET_ATTR, -1 );
                int cb                  = intValue( reportNode, IMarshalling.CB_ATTR, -1 );

                trace.debug( 0, "reference: " + reference + ", name: " + name );
                if ( null != m_controller )
                    m_controller.defineVariable( name, reference, type, extra, scopeType, offset, cb, visible );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report an exception, e.g. RAISE_APPLICATION_ERROR().
        /// </summary>
        /// <param name="reportNode"></param>
        private void exception( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "exception" );
            try
            {
                // A missing attribute yields default(HandlerType).
                HandlerType      what   = enumValue<HandlerType>( reportNode, IMarshalling.WHAT_ATTR );
                if ( null != m_controller ) m_controller.atException( what );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report arrival at a breakpoint.
        /// </summary>
        /// <param name="reportNode"></param>
        private void breakpoint( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "breakpoint" );
            try
            {
                // The line number is -1 when the attribute is missing or not an integer.
                int
                    linenum     = intValue( reportNode, IMarshalling.LINENUM_ATTR, -1 );
                if ( null != m_controller ) m_controller.atBreakpoint( linenum );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }



        /// <summary>
        /// Report progress at a line break.
        /// </summary>
        /// <param name="reportNode"></param>
        private void suspend( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "suspend" );
            try
            {
                // Defaults to 0 here, unlike the -1 default used for breakpoint reports.
                int linenum = intValue( reportNode, IMarshalling.LINENUM_ATTR, 0 );
                // atLine is sent before the diagnostic values, so the controller knows the new
                // position before it receives them.
                if ( null != m_controller ) m_controller.atLine( linenum );

                // Each matching child contributes one name/value pair; a missing attribute is
                // passed on as null.
                XmlNodeList list = reportNode.SelectNodes( IMarshalling.DIAG_TAG );
                foreach ( XmlNode diagNode in list )
                {
                    string name     = stringValue( diagNode, IMarshalling.NAME_ATTR );
                    string value     = stringValue( diagNode, IMarshalling.VALUE_ATTR );
                    if ( null != m_controller )
                        m_controller.addDiagnosticVariable( name, value );
                }
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report a session timeout.
        /// </summary>
        /// <param name="reportNode"></param>
        private void timeout( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "timeout" );
            try
            {
                // The report's own content is not read; only the fact that it arrived matters.
                if ( null != m_controller ) m_controller.SessionTimeout();
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }

        /// <summary>
        /// Report we've been called.
        /// </summary>
        /// <param name="reportNode"></param>
        private void attach( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "attach" );
            try
            {
                // Every value except whose stays a string; missing ones are passed as null.
                // addRoutine receives them in a different order from the one they are read in.
                RoutineType whose              = enumValue<RoutineType>( reportNode, IMarshalling.WHO_ATTR );
                string     callstack          = stringValue( reportNode, IMarshalling.CALLSTACK_ATTR );
                string     requestingEngine   = stringValue( reportNode, IMarshalling.REQUESTING_ENGINE_ATTR );
                string     engineFMID         = stringValue( reportNode, IMarshalling.ENGINEFMID_ATTR );
                string     port               = stringValue( reportNode, IMarshalling.PORT_ATTR );
                string     linenum            = stringValue( reportNode, IMarshalling.LINENUM_ATTR );
                string     url                = stringValue( reportNode, IMarshalling.URL_ATTR );

                if ( null != m_controller )
                    m_controller.addRoutine( callstack, engineFMID, requestingEngine, linenum, port, whose, url );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report the failure of some request.
        /// </summary>
        /// <param name="reportNode"></param>
        private void failure( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "failure" );
            try
            {
                // Walks failure elements nested inside the report; a failure report with no nested
                // elements produces no controller call.
                foreach ( XmlNode failureNode in reportNode.SelectNodes( IMarshalling.FAILURE_TAG ) )
                {
                    string id           = stringValue( failureNode, IMarshalling.ID_ATTR );
                    string msg          = stringValue( failureNode, IMarshalling.MSG_ATTR );
                    string requestName  = stringValue( failureNode, IMarshalling.REQUEST_ATTR );
                    string prime        = stringValue( failureNode, IMarshalling.PRIME_ATTR );
                    string rc           = stringValue( failureNode, IMarshalling.RC_ATTR );
                    // A missing attribute yields default(RoutineType).
                    RoutineType what    = enumValue<RoutineType>( failureNode, IMarshalling.WHAT_ATTR );
                    string details      = stringValue( failureNode, IMarshalling.DETAILS_ATTR );

                    if ( null != m_controller )
                        m_controller.failure( id, msg, requestName, prime, rc, what, details );
                }
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report a variable's visibility.
        /// </summary>
        /// <param name="reportNode"></param>
        private void disableBreakpoint( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "disableBreakpoint", 0 );
            try
            {
                string name     = stringValue( reportNode, IMarshalling.NAME_ATTR );
                // Here a missing attribute means hidden (default 0), unlike variableScope, where
                // the default is visible.
                bool visible    = ( 0 != intValue( reportNode, IMarshalling.ISVISIBLE_ATTR, 0 ) );
                if ( null != m_controller )
                    m_controller.updateVariableVisibility( name, visible );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Stub consumer of 'atBreak'
        /// </summary>
        private void atBreak()
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "atBreak" );
            try
            {
                // Called only from ProcessDocument, after the whole document has been handled.
                if ( null != m_controller ) m_controller.atBreak();
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Stub.
        /// </summary>
        /// <param name="reportNode"></param>
        private void disconnect( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "disconnect" );
            // Disconnect reports are only traced; the controller is not told.
            try
            {
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Report the current state of the call stack.
        /// </summary>
        /// <param name="reportNode"></param>
        private void stack( XmlNode reportNode )
        {
            TraceScope trace = new TraceScope( GetType().ToString(), FEATURE, 4, "stack" );
            try
            {
                string eng   = stringValue( reportNode, IMarshalling.ENGINE_ATTR );

                string id    = stringValue( reportNode, IMarshalling.ID_ATTR );
                // When the report carries no id, "1" is used so that clearCallStack and
                // addCallStackFrame always receive a value.
                if ( null == id )
                {
                    id = 1.ToString();
                }

                // The stack is cleared before frames are added, so the frames below replace the
                // previous stack for this engine and id.
                if ( null != m_controller ) m_controller.clearCallStack( eng, id );
                XmlNodeList frames = reportNode.SelectNodes( IMarshalling.FRAME_TAG );
                foreach ( XmlNode frameNode in frames )
                {
                    string  routine     = stringValue( frameNode, IMarshalling.ROUTINE_ATTR );
                    // Port and cursor are -1 when missing or not an integer.
                    int     port        = intValue( frameNode, IMarshalling.PORT_ATTR, -1 ),
                            cursor      = intValue( frameNode, IMarshalling.CURSOR_ATTR, -1 );

                    if ( null != m_controller )
                        m_controller.addCallStackFrame( eng, id, port, routine, cursor );
                }
                // An empty frame list ends the session only when the report's request attribute
                // equals GETCALLSTACK_TAG; any other empty stack just leaves the cleared stack.
                // Unlike EndSession, this keeps the controller reference.
                if ( 0 == frames.Count )
                {
                    string req = stringValue( reportNode, IMarshalling.REQUEST_ATTR );
                    if ( IMarshalling.GETCALLSTACK_TAG.Equals( req ) )
                    {
                        trace.debug( 0, "Empty call stack" );
                        if ( null != m_controller ) m_controller.atSessionEnd();
                    }
                }
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }


        /// <summary>
        /// Helper method for turning a string value into an enumeration value. Note that no error trapping is used
        /// here anymore.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        private A enumValue<A>( XmlNode node, string xPath ) where A : struct
        {
            TraceScope trace = new TraceScope( typeof( ReportHandler ).ToString(), FEATURE, 5, "enumValue<A>" );
            // Returned unchanged when no node matches the path.
            A retVal = default( A );
            try
            {
                string sType = stringValue( node, xPath );
                // Enum.Parse is case-sensitive and also accepts numeric text; a name the enum
                // lacks throws out of this method.
                if ( null != sType ) retVal = (A) Enum.Parse( typeof( A ), sType );
            }
            finally
            {
                trace.exit( 0, 0 );
            }
            return retVal;
        }


        /// <summary>
        /// Unmarshalling helper
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <returns></returns>
        private static string stringValue( XmlNode node, string xPath )
        {
            TraceScope trace = new TraceScope( typeof( ReportHandler ).ToString(), FEATURE, 5, "stringValue" );
            string retVal           = null;
            try
            {
                // Delegates with a null default, so callers see null for a missing node.
                retVal = stringValue( node, xPath, null );
            }
            finally
            {
                // The trace exit code is 1 when a value was found and 0 otherwise.
                trace.exit( 0, null == retVal ? 0 : 1 );
            }
            return retVal;
        }


        /// <summary>
        /// Unmarshalling helper
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <param name="dflt"></param>
        /// <returns></returns>
        private static string stringValue( XmlNode node, string xPath, string dflt )
        {
            TraceScope trace = new TraceScope( typeof( ReportHandler ).ToString(), FEATURE, 5, "stringValue" );
            string retVal           = null;
            try
            {
                // The default is returned only when nothing matches. A matching node whose Value
                // is null, such as an element, yields null instead.
                retVal              = dflt;
                XmlNode attrNode    = node.SelectSingleNode( xPath );
                if ( null != attrNode )
                    retVal = attrNode.Value;
            }
            finally
            {
                trace.exit( 0, null == retVal ? 0 : 1 );
            }
            return retVal;
        }


        /// <summary>
        /// Unmarshalling helper
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <param name="dflt"></param>
        /// <returns></returns>
        private static int intValue( XmlNode node, string xPath, int dflt )
        {
            TraceScope trace = new TraceScope( typeof( ReportHandler ).ToString(), FEATURE, 5, "intValue", 0 );
            int retVal      = dflt;
            try
            {
                XmlNode attrNode    = node.SelectSingleNode( xPath );
                if ( null != attrNode )
                    if ( !int.TryParse( attrNode.Value, out retVal ) )
                        retVal = dflt;
            }
            finally
            {
                // The exit trace records the value returned, so parsed integers appear in the log.
                trace.exit( 0, retVal );
            }
            return retVal;
        }


        /// <summary>
        /// Releases nothing; the controller stays set until EndSession clears it.
        /// </summary>
        void IDisposable.Dispose()
        {
            TraceScope trace = new TraceScope( this.GetType().Name, FEATURE, 5, "Dispose" );
            try
            {
            }
            finally
            {
                trace.exit( 0, 0 );
            }
        }
    }
}
