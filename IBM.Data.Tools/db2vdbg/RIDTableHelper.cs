/*
 * Maps between database routines and the local source files the debugger steps through, and is
 * exposed to COM callers through the two helper interfaces. In one direction, a routine named by
 * connection, schema, name and specific name is resolved to a source file path and a line range.
 * The connection-name overload resolves the connection details and then hands off to the
 * connection-string overload. In the other direction, a source file is read back into an XML node
 * whose child elements fill a Routine object. The instance keeps one open connection, keyed by the
 * connection string and provider name it was opened with, and a lookup reuses it only while both
 * still match; callers prime it by calling the connection-string overload with empty schema, name
 * and specific before their lookups.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.Debugger.Client;
using IBM.Data.Tools.db2psmd;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.Debugger.Unified.Client;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Task.Common;
using RoutineType = IBM.Data.Tools.db2psmd.RoutineType;

namespace IBM.Data.Tools.db2vdbg
{
    /// <summary>
    /// The class has no generated class interface, so COM clients reach its members only through
    /// IRIDTableHelper and IRIDTableHelper2.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    [Guid("6004ae97-7033-4f7f-aadd-fd3c51be1e8a")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ProgId("IBM.db2vdbgc.RIDTableHelper.2")]
    [AutomationProxy(true)]
    public class RIDTableHelper : IRIDTableHelper, IRIDTableHelper2
    {     
        /// <summary>
        /// Integer marks passed to the trace calls so that each enter, exit, text, xml and assert
        /// point has its own id. The values run from 0x0001 to 0x001c with no repeats but are not
        /// grouped by method, so a new mark should take 0x001d.
        /// </summary>
        [ComVisible(false)]
        private struct FileMarks
        {
            public const int RIDTableHelperCtorEnter = 0x0001;
            public const int RIDTableHelperCtorExit = 0x0002;

            public const int GetFileNameAndLineRangeByRoutineEnter = 0x0003;
            public const int GetFileNameAndLineRangeByRoutineAssert0 = 0x0004;
            public const int GetFileNameAndLineRangeByRoutineExit = 0x0005;

            public const int GetFileNameAndLineRangeByRoutine0Enter = 0x0006;
            public const int GetFileNameAndLineRangeByRoutine0Text0 = 0x0007;
            public const int GetFileNameAndLineRangeByRoutine0Exit0 = 0x0008;
            public const int LookupRoutineByFileNameEnter = 0x0009;

            public const int LookupRoutineByFileNameText0 = 0x000a;
            public const int LookupRoutineByFileNameExit0 = 0x000b;           
            public const int GetInnerTextFromNodeEnter    = 0x000c;

            public const int GetInnerTextFromNodeText0    = 0x000d;
            public const int GetInnerTextFromNodeExit0    = 0x000e;            
            public const int GetFileNameAndLineRangeByRoutine0Exit1 = 0x000f;

            public const int GetFileNameAndLineRangeByRoutine0Exit2 = 0x0010;            
            public const int GetFileNameAndLineRangeByRoutine0Exit3 = 0x0011;            
            public const int GetFileNameAndLineRangeByRoutine0Text1 = 0x0012;

            public const int GetFileNameAndLineRangeByRoutine0Text2 = 0x0013;            
            public const int GetFileNameAndLineRangeByRoutine0Text3 = 0x0014;            
            public const int GetFileNameAndLineRangeByRoutine0Text4 = 0x0015;

            public const int GetFileNameAndLineRangeByRoutine0Text5 = 0x0016;
            public const int GetFileNameAndLineRangeByRoutine0Text6 = 0x0017;
            public const int LookupRoutineByFileNameExit1 = 0x0018;
            
            public const int LookupRoutineByFileNameText1 = 0x0019;
            public const int GetInnerTextFromNodeText1    = 0x001a;
            public const int GetInnerTextFromNodeXml0     = 0x001b;
            
            public const int GetInnerTextFromNodeExit1    = 0x001c;
        }

        /// <summary>
        /// Every trace call in this class reports under the debugger component.
        /// </summary>
        private const CTrace.traceComponents traceDebugger = CTrace.traceComponents.Debugger;

        /// <summary>
        /// There is one static trace object per method, shared by all instances. The
        /// connection-name overload uses GetFileNameAndLineRangeByRoutine1Trace and the
        /// connection-string overload uses GetFileNameAndLineRangeByRoutine0Trace, although both
        /// pass the same enter mark.
        /// </summary>
        private static CTrace RIDTableHelperCtorTrace = new CTrace();
        private static CTrace GetFileNameAndLineRangeByRoutineTrace = new CTrace();
        private static CTrace GetFileNameAndLineRangeByRoutine0Trace = new CTrace();
        private static CTrace GetFileNameAndLineRangeByRoutine1Trace = new CTrace();
        private static CTrace LookupRoutineByFileNameTrace = new CTrace();
        private static CTrace GetInnerTextFromNodeTrace = new CTrace();
        private static CTrace BumperThreadRunTrace = new CTrace();
        /// <summary>
        /// Source name passed to the trace enter calls; it is unrelated to the FileName parameters
        /// and out values.
        /// </summary>
        private const string fileName = "RIDTableHelper.cs";        
        /// <summary>
        /// Together with m_providerName, this forms the key that decides whether m_cachedConnection
        /// may be reused: a lookup reuses the cache only when both strings equal the ones it was
        /// opened with.
        /// </summary>
        private string m_connectionString = null;
        private string m_providerName = null;

        /// <summary>
        /// The connection owned by this instance. Only the priming path of the connection-string
        /// overload replaces and closes it, besides the finalizer; lookups never close it.
        /// </summary>
        private DbConnection m_cachedConnection = null;
        
        public RIDTableHelper()
        {              
            RIDTableHelperCtorTrace.enter("RIDTableHelper.RIDTableHelper()", traceDebugger, 4, fileName, FileMarks.RIDTableHelperCtorEnter);
            RIDTableHelperCtorTrace.exit(FileMarks.RIDTableHelperCtorExit, 0);
        }

        /// <summary>
        /// Closes the cached connection only if it is still open; a connection in any other state
        /// stays referenced as it is.
        /// </summary>
        ~RIDTableHelper()
        {
            if (m_cachedConnection != null)
            {
                if (m_cachedConnection.State == ConnectionState.Open)
                { 
                    m_cachedConnection.Close();
                    m_cachedConnection = null;
                }
            }
        }

        /// <summary>
        /// Kept only for interface compatibility. It asserts through the trace, clears the outputs
        /// and returns a fixed nonzero code without looking anything up.
        /// </summary>
        [Obsolete("Use GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Name, string Specific,\tout string FileName, out uint StartLine, out uint EndLine)")]
        public uint GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Specific, out string FileName, out uint StartLine, out uint EndLine)
        {
            GetFileNameAndLineRangeByRoutineTrace.enter("RIDTableHelper.GetFileNameAndLineRangeByRoutine(string, string, string, out string, out uint, out uint)", traceDebugger, 2, fileName, FileMarks.GetFileNameAndLineRangeByRoutineEnter);
            // this should no longer be used. Asserting it will get us to fix the compatibility layer.
            GetFileNameAndLineRangeByRoutineTrace.assert(false, FileMarks.GetFileNameAndLineRangeByRoutineAssert0, "This method is obsolete and should not be used");                                               
            
            FileName = null;
            StartLine = 0;
            EndLine = 0;
            uint hr = 0x80000001;
            GetFileNameAndLineRangeByRoutineTrace.exit(FileMarks.GetFileNameAndLineRangeByRoutineExit, (int)hr);           
            return hr;
        }

        /// <summary>
        /// Resolves a named connection into a connection string and provider, then delegates to the
        /// connection-string overload. A VSCacheException from that resolution yields 1 with empty
        /// outputs.
        /// </summary>
        public uint GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Name, string Specific,
                                                           out string FileName, out uint StartLine, out uint EndLine)
        {
            GetFileNameAndLineRangeByRoutine1Trace.enter("RIDTableHelper.GetFileNameAndLineRangeByRoutine(string, string, string, string, out string, out uint, out uint)", traceDebugger,
                        2, fileName, FileMarks.GetFileNameAndLineRangeByRoutine0Enter);
            uint ret = 0;
            FileName = "";
            StartLine = 0;
            EndLine = 0;

            try
            {
                //used vsConnection factory here to avoid prompting the user
                IBM.Data.Tools.VSCache.Model vsConnectionFactory = IBM.Data.Tools.VSCache.Model.createMaster();
                string connectionString = vsConnectionFactory.GetConnectionInfoString(ConnectionName);
                
                // The connection XML is corrected before DebuggingSettings parses it, because the
                // platform, connection string and provider name below all come from that parsed
                // XML.
                connectionString = IBM.Data.Tools.Debugger.DebuggerPackage.CorrectConnectionStringInConnectionXml(connectionString);
                DebuggingSettings settings = new DebuggingSettings();
                settings.setConnectionXml(connectionString);
                DbPlatformName platform;
                DbPlatformVersion platformVersion;
                settings.getPlatformNameAndVersion(out platform, out platformVersion);
                string cxnString = settings.getConnectionString();

                string providerName = settings.getProviderName();
                // On the AS400 platform the routine Name is passed where the specific name is
                // expected, so the lookup there keys on Name; other platforms pass Specific. If
                // Schema, Name and the chosen value are all empty, the delegate call takes its
                // connection-caching path instead of a lookup.
                string query = platform == DbPlatformName.AS400 ? Name : Specific;
                // Schema is trimmed here, so a null Schema throws a NullReferenceException. The
                // VSCacheException handler does not catch it, so it leaves this method.
                ret = GetFileNameAndLineRangeByRoutine(cxnString, providerName, Schema.Trim(), Name, query, out FileName, out StartLine, out EndLine);
            }
            catch (VSCacheException e)
            {
                GetFileNameAndLineRangeByRoutine1Trace.text(0, e.ToString());
                GetFileNameAndLineRangeByRoutine1Trace.exit(0, 1);
                ret = 1;
            }

            GetFileNameAndLineRangeByRoutine1Trace.exit(0, 0);
            return ret;
        }


        /// <summary>
        /// Either primes the cached connection or looks up a routine's source file, depending on
        /// whether schema, name and specific are all empty. It returns 0 on success, 1 when there
        /// is no source file name or the file or its directory is missing, and the exception's
        /// HRESULT for any other failure. The outputs stay empty and zero unless a file is found.
        /// </summary>
        public uint GetFileNameAndLineRangeByRoutine(string ConnectionString, string ProviderName, string Schema, string Name, string Specific,
                                                          out string FileName, out uint StartLine, out uint EndLine)
        {
            GetFileNameAndLineRangeByRoutine0Trace.enter("RIDTableHelper.GetFileNameAndLineRangeByRoutine(string, string, string, string, out string, out uint, out uint)", traceDebugger, 
                        2, fileName, FileMarks.GetFileNameAndLineRangeByRoutine0Enter);
            uint ret = 0;
            FileName = "";            
            StartLine = 0;
            EndLine   = 0;
            // Set only when a lookup has to open its own connection, so that the finally block
            // closes that connection and never the cached one.
            DbConnection freshConn = null;

            try
            {
                uint start = 1;
                uint stop = 1;
                VSConnection vsConn = null;
                VSProviderFactory pf = new VSProviderFactory();
                VSProvider provider = pf.CreateProvider(ProviderName);
                // Priming mode applies when the connection string and provider are nonempty and no
                // routine identity is given. It opens a connection and keeps it, looks up no file,
                // and returns 0 with empty outputs.
                if(ConnectionString != null && ConnectionString.Length > 0 && ProviderName != null && ProviderName.Length>0 &&
                    (Schema == null || Schema.Length == 0) && (Name == null || Name.Length == 0) &&
                    (Specific == null || Specific.Length == 0))
                {
                    GetFileNameAndLineRangeByRoutine0Trace.text(0, "Creating cached connection");
                    DbConnection cachedConn = provider.CreateDbConnection();
                    cachedConn.ConnectionString = ConnectionString;
                    // The new connection is opened before the old one is closed, so if Open
                    // throws, the previous cache and its key stay as they were.
                    cachedConn.Open();                                                               
                    // Closes any earlier cached connection before replacing it.
                    if (m_cachedConnection != null)
                    {
                        m_cachedConnection.Close();
                    }
                    m_cachedConnection = cachedConn;
                    m_connectionString = ConnectionString;
                    m_providerName = ProviderName;
                }
                else
                {
                    // The cache is reused only if it is open and was opened with exactly this
                    // connection string and provider. On a mismatch this call opens a separate
                    // connection and leaves the cache and its key untouched.
                    if (m_cachedConnection != null && m_cachedConnection.State == ConnectionState.Open &&
                        m_connectionString != null && m_connectionString == ConnectionString &&
                        m_providerName != null && m_providerName == ProviderName)
                    {
                        GetFileNameAndLineRangeByRoutine0Trace.text(0, "Using cached connection");
                        // The wrapper works on the cached connection itself, which stays open
                        // after this call returns.
                        vsConn = provider.CreateConnection(m_cachedConnection);
                    }
                    else
                    {
                        GetFileNameAndLineRangeByRoutine0Trace.text(0, "No cached connection; creating new connection.");
                        DbConnection dbConn = provider.CreateDbConnection();
                        dbConn.ConnectionString = ConnectionString;
                        dbConn.Open();
                        freshConn = dbConn;
                        vsConn = provider.CreateConnection(dbConn);                       
                    }
                    GetFileNameAndLineRangeByRoutine0Trace.text(0, "starting vsConn.ProceduresFolderProvider");
                    VSProc vsProc = vsConn.ProceduresFolderProvider;
                    GetFileNameAndLineRangeByRoutine0Trace.text(0, "Starting vsProc.GetRoutineSource");
                    // The provider returns the path of a local file holding the routine source, or
                    // null or empty when there is none.
                    FileName = vsProc.GetRoutineSource(Schema, Specific, Name);
                    GetFileNameAndLineRangeByRoutine0Trace.text(0, "Finished vsProc.GetRoutineSource");
                    if (FileName != null && FileName.Length > 0)
                    {                        
                        GetFileNameAndLineRangeByRoutine0Trace.text(FileMarks.GetFileNameAndLineRangeByRoutine0Text0, string.Format("Routine source file is {0}", FileName));
                        // Opening a stale path throws FileNotFoundException or
                        // DirectoryNotFoundException; both are caught below and turned into a
                        // return of 1.
                        System.IO.StreamReader input = System.IO.File.OpenText(FileName);                        
                        
                        // Lines are counted from stop = 1, so EndLine ends one above the number of
                        // lines read. For example, a three-line file gives the range 1-4 and an
                        // empty file gives 1-1.
                        while (input.ReadLine() != null)
                        {
                            stop++;
                        }                       

                        input.Close();
                        // StartLine is always 1, because the whole file is taken as the routine's
                        // range.
                        StartLine = start;
                        EndLine = stop;
                        GetFileNameAndLineRangeByRoutine0Trace.text(FileMarks.GetFileNameAndLineRangeByRoutine0Text1, string.Format("Routine source range is lines {0}-{1}", StartLine, EndLine));
                    }
                    else
                    {
                        // Both a null and an empty path end here, returning 1 with FileName left
                        // as the provider gave it, either null or empty.
                        GetFileNameAndLineRangeByRoutine0Trace.text(FileMarks.GetFileNameAndLineRangeByRoutine0Text2, string.Format("Empty or null filename for schema: {0}, specific: {1}, name: {2}", Schema, Specific, Name));
                        GetFileNameAndLineRangeByRoutine0Trace.exit(FileMarks.GetFileNameAndLineRangeByRoutine0Exit1, 1);
                        ret = 1;                        
                    }
                }
            }
            catch (FileNotFoundException fnfe)
            {
                GetFileNameAndLineRangeByRoutine0Trace.text(FileMarks.GetFileNameAndLineRangeByRoutine0Text3, fnfe.ToString());
                GetFileNameAndLineRangeByRoutine0Trace.exit(FileMarks.GetFileNameAndLineRangeByRoutine0Exit2, 1);
                ret = 1;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                GetFileNameAndLineRangeByRoutine0Trace.text(FileMarks.GetFileNameAndLineRangeByRoutine0Text5, dnfe.ToString());
                GetFileNameAndLineRangeByRoutine0Trace.exit(FileMarks.GetFileNameAndLineRangeByRoutine0Exit3, 1);
                ret = 1;
            }
            catch (Exception e)
            {
                // Any other failure, including an Open or provider error, returns the exception's
                // HRESULT reinterpreted as an unsigned value, not the 1 used for missing files.
                ret = (uint) Marshal.GetHRForException(e);
                GetFileNameAndLineRangeByRoutine0Trace.error(0, e.ToString(), (int)ret);
            }
            finally
            {
                // Only a connection opened for this call is closed; the cached connection, if
                // used, remains open for the next lookup.
                if (freshConn != null)
                {
                    freshConn.Close();
                }
                GetFileNameAndLineRangeByRoutine0Trace.exit(0, (int) ret);
            }

            return ret;
        }

        /// <summary>
        /// The debugger calls this method to get the routine from the file for debugging
        /// </summary>
        /// <param name="FileName">name of the source file to open</param>
        /// <param name="Routine">output parameter for the routine info</param>
        /// <returns>
        /// error code (LRESULT)
        /// </returns>
        public uint LookupRoutineByFileName(string FileName, out IRoutine Routine)
        {
            // Reads the routine description stored with the file and builds a Routine of type
            // UNKNOWN from its child elements. It returns 1 with a null Routine when no
            // description is found. If any of the six elements is missing, GetInnerTextFromNode
            // throws a COMException that this method does not catch, so Routine stays null and the
            // exit trace below is skipped.
            LookupRoutineByFileNameTrace.enter("RIDTableHelper.LookupRoutineByFileName(string)", traceDebugger, 
                        2, fileName, FileMarks.LookupRoutineByFileNameEnter);
            string RID = null;
            string specific = null;
            string name = null;
            string schema = null;
            string specificSchema = null;
            string version = null;
            Routine = null;
            uint ret = 0;
            IBM.Data.Tools.db2vmdlx.Model model = IBM.Data.Tools.db2vmdlx.Model.createMaster(null);
            System.Xml.XmlNode routineNode = model.getRoutineInfoFromFile( FileName);

            if ( routineNode == null )
            {
                LookupRoutineByFileNameTrace.text(FileMarks.LookupRoutineByFileNameText0, "routineNode == null");
                LookupRoutineByFileNameTrace.exit(FileMarks.LookupRoutineByFileNameExit0, 1);
                ret = 1;
            }
            else
            { 
                // RID and specific are both read from the SPECIFICNAME element, so those two
                // Routine fields always carry the same text.
                RID = GetRIDFromNode(routineNode);
                name = GetNameFromNode(routineNode);
                specific = GetSpecificFromNode(routineNode);                
                schema = GetSchemaFromNode(routineNode);
                specificSchema = GetSpecificSchemaFromNode(routineNode);
                version = GetVersionFromNode(routineNode);
                Routine = new Routine(RID, name, specific, schema, RoutineType.UNKNOWN, specificSchema, version);
                LookupRoutineByFileNameTrace.text(FileMarks.LookupRoutineByFileNameText1, string.Format("RID={0}, name={1}, specific={2}, schema={3}", RID,name,specific,schema)); 
            }

            LookupRoutineByFileNameTrace.exit(FileMarks.LookupRoutineByFileNameExit1, (int)ret);
            return ret;
        }

        /// <summary>
        /// Gets the RID from the XML
        /// </summary>
        /// <param name="routineNode">The XML node containing the routine info</param>
        /// <returns>The RID from the file</returns>
        private string GetRIDFromNode(XmlNode routineNode)
        {
            return GetInnerTextFromNode(routineNode, "SPECIFICNAME");
        }

        /// <summary>
        /// Gets the specific from the XML node
        /// </summary>
        /// <param name="routineNode">The XML node containing the routine info</param>
        /// <returns>The specific from the file</returns>
        private string GetSpecificFromNode(XmlNode routineNode)
        {
            return GetInnerTextFromNode(routineNode, "SPECIFICNAME"); 
        }

        /// <summary>
        /// Gets the name from the XML node
        /// </summary>
        /// <param name="routineNode">The XML node containing the routine info</param>
        /// <returns>The name from the file</returns>
        private string GetNameFromNode(XmlNode routineNode)
        {
           // The routine name is read from the PROCNAME element.
           return GetInnerTextFromNode(routineNode, "PROCNAME");
        }        

        /// <summary>
        /// Gets the schema from the XML node
        /// </summary>
        /// <param name="routineNode">The XML node containing the routine info</param>
        /// <returns>The schema from the file</returns>
        private string GetSchemaFromNode(XmlNode routineNode )
        {
            // The schema comes from PROCSCHEMA and is kept separate from the SPECIFICSCHEMA value
            // read by the next getter.
            return GetInnerTextFromNode(routineNode, "PROCSCHEMA");
        }

        /// <summary>
        /// Gets the specific schema from the XML node
        /// </summary>
        /// <param name="routineNode">The XML node containing the routine info</param>
        /// <returns>The schema from the file</returns>
        private string GetSpecificSchemaFromNode(XmlNode routineNode)
        {
            return GetInnerTextFromNode(routineNode, "SPECIFICSCHEMA");
        }

        /// <summary>
        /// Gets the version from the XML node
        /// </summary>
        /// <param name="routineNode">The XML node containing the routine info</param>
        /// <returns>The version from the file</returns>
        private string GetVersionFromNode(XmlNode routineNode)
        {
            // A missing VERSION element throws like any other missing element, so a file whose
            // description lacks it cannot be looked up.
            return GetInnerTextFromNode(routineNode, "VERSION");
        }

        /// <summary>
        /// Base private function for getting the inner text of a node
        /// </summary>
        /// <param name="routineNode">The node to search for the query</param>
        /// <param name="xpathQuery">the xpath query to execute on the node</param>
        /// <returns>the inner text of the node found with the query</returns>
        private string GetInnerTextFromNode(XmlNode routineNode, string xpathQuery)
        {
            // Evaluates the query as an XPath relative to routineNode and returns the inner text
            // of the first match, which may be empty. When nothing matches, it traces the node's
            // XML and throws instead of returning null.
            GetInnerTextFromNodeTrace.enter("RIDTableHelper.GetInnerTextFromNode(XmlNode, string)", traceDebugger, 
                            3, fileName, FileMarks.GetInnerTextFromNodeEnter);
            string ret = null;
            XmlNode innerNod = routineNode.SelectSingleNode(xpathQuery);
            if (innerNod != null)
            {
                ret = innerNod.InnerText;
                GetInnerTextFromNodeTrace.text(FileMarks.GetInnerTextFromNodeText0, "inner text value is " + ret);
            }
            else
            {
                GetInnerTextFromNodeTrace.text(FileMarks.GetInnerTextFromNodeText1, string.Format("No node found in query {0}", xpathQuery));
                GetInnerTextFromNodeTrace.xml(FileMarks.GetInnerTextFromNodeXml0, routineNode.OuterXml);
                GetInnerTextFromNodeTrace.exit(FileMarks.GetInnerTextFromNodeExit0, 1);
                // The exception carries the S_FALSE message and error code 1 to whichever caller
                // handles it. LookupRoutineByFileName has no handler, so the exception leaves that
                // method too.
                COMException e = new COMException("S_FALSE", 1);
                throw e;
            }

            GetInnerTextFromNodeTrace.exit(FileMarks.GetInnerTextFromNodeExit1, 0);
            return ret;
        }        
    }
}
