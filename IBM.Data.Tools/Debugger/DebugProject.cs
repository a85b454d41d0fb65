/*
 * Keeps a flat list of debug document monikers for Visual Studio and opens them in a stored
 * procedure designer set up for Unified debugging. IsDocumentInProject claims any moniker that
 * starts with the debug protocol prefix, gives it a new itemid from m_nextItemID and stores it in
 * m_documents. GetMkDocument, GetCanonicalName and ParseCanonicalName then convert between itemids
 * and monikers. OpenItem turns a moniker into a connection and a procedure object and launches the
 * designer. GetProperty answers hierarchy walks with every document as a direct child of the root,
 * moving the shared m_documents_position enumerator with SeekToItem. Most other interface members
 * only trace and return fixed codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Xml;

using VSERROR = Microsoft.VisualStudio.ErrorHandler;
using VSCONST = Microsoft.VisualStudio.VSConstants;
using VSADD = Microsoft.VisualStudio.Shell.Interop.VSADDITEMOPERATION;
using VSADDR = Microsoft.VisualStudio.Shell.Interop.VSADDRESULT;
using VSHPROPID = Microsoft.VisualStudio.Shell.Interop.__VSHPROPID;
using VSHPROPID2 = Microsoft.VisualStudio.Shell.Interop.__VSHPROPID2;
using VSDOCPRI = Microsoft.VisualStudio.Shell.Interop.VSDOCUMENTPRIORITY;

using VsXmlMoniker = IBM.Data.Tools.db2vcxml.Moniker;
using VsXmlMonikerFormatException = IBM.Data.Tools.db2vcxml.MonikerFormatException;

using OLECMD = Microsoft.VisualStudio.OLE.Interop.OLECMD;
using OLECMDF = Microsoft.VisualStudio.OLE.Interop.OLECMDF;

using VsWindowFrame = Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
using VsUIShell = Microsoft.VisualStudio.Shell.Interop.IVsUIShell;
using VsUIHierarchy = Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy;
using VsHierarchy = Microsoft.VisualStudio.Shell.Interop.IVsHierarchy;
using VsHierarchyEvents = Microsoft.VisualStudio.Shell.Interop.IVsHierarchyEvents;
using VsProject = Microsoft.VisualStudio.Shell.Interop.IVsProject;

using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Debugger.Unified;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Debugger
{
    /// <summary>
    /// Item ids are the keys of m_documents. VSITEMID_ROOT is the only node that is not a document,
    /// so the hierarchy is one level deep.
    /// </summary>
    [ComVisible(false)]
    [Guid("1539622c-51bc-4d12-9273-695bc738fefa")]
    class DebugProject : VsUIHierarchy, VsHierarchy, VsProject, IDebugProject
    {
        /// <summary>
        /// Each traced method has its own static CTrace, which is shared by all instances of the
        /// class.
        /// </summary>
        private static CTrace CtorTrace = new CTrace();

        /// <summary>
        /// Field initializers run before this body, so level and fileName already hold their values
        /// for the trace call; the constructor sets up nothing else.
        /// </summary>
        public DebugProject()
        {
            CtorTrace.enter("DebugProject.DebugProject", CTrace.traceComponents.Debugger, level, fileName, 0);
            CtorTrace.exit(0, 0);
        }

        /// <summary>
        /// Handles document creation in the debug project.
        /// </summary>
        /// <param name="itemidLoc">Not used for this process.</param>
        /// <param name="dwAddItemOperation">Not used for this process.</param>
        /// <param name="pszItemName">Not used for this process.</param>
        /// <param name="cFilesToOpen">Not used for this process.</param>
        /// <param name="rgpszFilesToOpen">Not used for this process.</param>
        /// <param name="hwndDlgOwner">Not used for this process.</param>
        /// <param name="pResult">Not used for this process.</param>
        /// <returns>VSConstants.E_NOTIMPL.</returns>
        public int AddItem(uint itemidLoc, VSADD dwAddItemOperation, string pszItemName, uint cFilesToOpen, string[] rgpszFilesToOpen, IntPtr hwndDlgOwner, VSADDR[] pResult)
        {
            // The Add Item path is refused. Documents get into m_documents only through
            // IsDocumentInProject.
            Trace trc = new Trace("DebugProject.AddItem(uint, VSADDITEMOPERATION, string, uint, string[], IntPtr, VSADDRESULT[]", CTrace.traceComponents.Debugger, 10, fileName, 0);
            trc.exit(0, VSCONST.E_NOTIMPL);
            return VSCONST.E_NOTIMPL;
        }

        private static CTrace GenerateUniqueItemNameTrace = new CTrace();

        /// <summary>
        /// Generate a unique name for a document based on its passed-in suggested extension and root.
        /// </summary>
        /// <param name="itemidLoc">Not used for this process.</param>
        /// <param name="pszExt">Not used for this process.</param>
        /// <param name="pszSuggestedRoot">Not used for this process.</param>
        /// <param name="pbstrItemName">Not used for this process.</param>
        /// <returns>VSConstants.E_NOTIMPL.</returns>
        public int GenerateUniqueItemName(uint itemidLoc, string pszExt, string pszSuggestedRoot, out string pbstrItemName)
        {
            // Uses the shared level and fileName fields. The out name is set to null so it is
            // assigned on the E_NOTIMPL path.
            GenerateUniqueItemNameTrace.enter("DebugProject.GenerateUniqueItemName", CTrace.traceComponents.Debugger, level, fileName, 0);
            int hr = VSCONST.E_NOTIMPL;
            pbstrItemName = null;
            GenerateUniqueItemNameTrace.exit(0, hr);
            return hr;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="itemid">Not used for this implementation.</param>
        /// <param name="ppSP">Not used for this implementation.</param>
        /// <returns>VSConstants.S_OK.</returns>
        public int GetItemContext(uint itemid, out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP)
        {
            // Returns success with a null service provider, so a caller gets S_OK but no
            // item-specific context.
            Trace trc = new Trace("DebugProject.GetItemContext(uint, out IServiceProvider)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            ppSP = null;
            trc.exit(0, VSCONST.S_OK);
            return VSCONST.S_OK;
        }

        private static CTrace GetMkDocumentTrace = new CTrace();

        public int GetMkDocument(uint itemid, out string pbstrMkDocument)
        {
            // Checks the current launch values against each stored moniker, so documents from an
            // earlier session are hidden once a new procedure has been launched.
            GetMkDocumentTrace.enter("DebugProject.GetMkDocument", CTrace.traceComponents.Debugger, level, fileName, 0);

            // There is no telling when this would be called by a VS plugin,
            // so here we can only guess whether the program being debugged is newly launched.
            string NewProcName = null;
            string NewSchema = null;
            string NewMonikConstr = null;
            // Any exception while reading the launch values is swallowed. NewProcName then stays
            // null and no filtering is done below.
            try
            {
                // A null procedure name or the placeholder literal compared here means no new
                // session; every stored document is then returned unfiltered.
                if (UnifiedDebugLaunch.ProcedureName != null && UnifiedDebugLaunch.ProcedureName != "%APP%~Unified~")
                {
                    // this debug session is launched so set the new values
                    NewProcName = UnifiedDebugLaunch.ProcedureName;
                    NewSchema = UnifiedDebugLaunch.ProcedureSchema;
                    NewMonikConstr = UnifiedDebugLaunch.monikConstr;
                }
            }
#pragma warning disable 0168 // ignoring exception
            catch (Exception)
#pragma warning restore 0168
            {
                // we don't need the launch values for this, so just ignore.
            }

            int hr = VSCONST.S_OK;
            try
            {
                // Assigned first so the out value is definitely set on every path out of the try.
                pbstrMkDocument = null;
                // The root gets a fixed moniker built from the protocol prefix, so callers asking
                // for the root never see E_FAIL.
                if (itemid == VSCONST.VSITEMID_ROOT)
                {
                    // The project root has no document of its own.
                    pbstrMkDocument = DebuggerPackage.s_debugProtocolPrefix + ":foo:bar";
                }
                else if (m_documents.TryGetValue(itemid, out pbstrMkDocument))
                {
                    if (NewProcName != null && pbstrMkDocument != null)
                    {
                        // we only want to load documents for this exact NEW sp debug session
                        // the required pbstrMkDocument will be db2RoutineDbg://ProcName:Schema language (sqlp or cs):ProcName:Schema - so search the string
                        if (pbstrMkDocument.IndexOf(NewProcName + ":" + NewSchema + ":" + NewProcName + ":" + NewSchema) < 0)
                        {
                            pbstrMkDocument = null;
                            // The early return still runs the finally block, so the exit trace
                            // records S_OK even though no moniker is given.
                            return VSCONST.S_OK; // need to have been launched so that process name/schema have the right values, no sp being debugged
                        }
                    }

                    GetMkDocumentTrace.text(0, String.Format("For itemid {0}, moniker is {1}", itemid, pbstrMkDocument));
                }
                else
                {
                    // An itemid that is neither the root nor a stored key fails. TryGetValue has
                    // already set the out value to null.
                    hr = VSCONST.E_FAIL;
                    GetMkDocumentTrace.error(0, "!m_documents.TryGetValue", hr);
                }
            }
            finally
            {
                GetMkDocumentTrace.exit(0, hr);
            }
            return hr;
        }

        private static CTrace IsDocumentInProjectTrace = new CTrace();

        /// <summary>
        /// Called when the IDE looks for a project that will own a moniker. Claiming prefixed
        /// monikers here is how debug documents get their itemids.
        /// </summary>
        public int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCPRI[] pdwPriority, out uint pitemid)
        {
            IsDocumentInProjectTrace.enter("DebugProject.IsDocumentInProject", CTrace.traceComponents.Debugger, level, fileName, 0);
            int hr = VSCONST.S_OK;
            try
            {
                IsDocumentInProjectTrace.text(0, String.Format("Checking for {0}", pszMkDocument));
                // Uses the default culture-sensitive StartsWith. A null moniker throws here; the
                // exception is traced and rethrown.
                if (pszMkDocument.StartsWith(DebuggerPackage.s_debugProtocolPrefix + ":"))
                {
                    uint itemid = 0;
                    // Reuses an existing itemid when the exact moniker is already stored, so
                    // asking twice never adds a duplicate entry.
                    int parseHr = ParseCanonicalName(pszMkDocument, out itemid);
                    if (VSERROR.Succeeded(parseHr))
                    {
                        pitemid = itemid;
                        pfFound = 1;

                        IsDocumentInProjectTrace.text(0, String.Format("Document already exists in project with itemid {0}", pitemid));
                    }
                    else
                    {
                        // Post-increment hands out 1, 2, 3 and so on. No member of this class
                        // removes entries, so ids are never reused.
                        pitemid = m_nextItemID++;
                        m_documents[pitemid] = pszMkDocument;
                        // A default enumerator reports key 0 as Current. Since no item uses 0, the
                        // next SeekToItem always rescans from the start.
                        m_documents_position = default(Dictionary<uint, String>.Enumerator);
                        // Found is reported in both branches, because a moniker just added counts
                        // as being in the project.
                        pfFound = 1;
                        IsDocumentInProjectTrace.text(0, String.Format("Document can be added to project, assigned itemid {0}", pitemid));
                    }
                    // for the cases we created, claim we can take the document as a non-member.
                    pdwPriority[0] = VSDOCPRI.DP_CanAddAsNonMember;
                }
                else
                {
                    // we don't recognize this document, so claim no support.
                    pfFound = 0;
                    // uint.MaxValue is the same value as VSITEMID_NIL and the not-found value used
                    // by ParseCanonicalName.
                    pitemid = uint.MaxValue;
                    pdwPriority[0] = VSDOCPRI.DP_Unsupported;
                    IsDocumentInProjectTrace.text(0, "We do not recognize this document");
                }
            }
            catch (System.Exception e)
            {
                // The exception propagates after being logged, so the S_OK in hr is only what the
                // exit trace records.
                IsDocumentInProjectTrace.error(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                IsDocumentInProjectTrace.exit(0, hr);
            }
            return hr;
        }

        private static CTrace OpenItemTrace = new CTrace();

        /// <summary>
        /// Handling the document open
        /// </summary>
        /// <param name="itemid"></param>
        /// <param name="rguidLogicalView"></param>
        /// <param name="punkDocDataExisting"></param>
        /// <param name="ppWindowFrame"></param>
        /// <returns></returns>
        public int OpenItem(uint itemid, ref Guid rguidLogicalView, IntPtr punkDocDataExisting, out VsWindowFrame ppWindowFrame)
        {
            // Opening runs in this order: moniker, connection, procedure object, designer. The
            // designer mode is set last.
            OpenItemTrace.enter("DebugProject.OpenItem", CTrace.traceComponents.Debugger, level, fileName, 0);
            int hr = VSCONST.S_OK;
            try
            {
                OpenItemTrace.text(0, String.Format("Opening itemid {0}", itemid));
                OpenItemTrace.text(0, String.Format("Opening logical view {0}", rguidLogicalView.ToString("B")));

                // Retrieve the document we're supposed to open based on itemid.
                string mkDocument = null;
                // A failing HRESULT becomes an exception here. The catch below logs and rethrows
                // it, so callers see an exception rather than a returned E_FAIL.
                hr = GetMkDocument(itemid, out mkDocument);
                if (VSERROR.Failed(hr))
                {
                    OpenItemTrace.error(0, "GetMkDocument failed", hr);
                    throw Marshal.GetExceptionForHR(hr);
                }
                OpenItemTrace.text(0, String.Format("Opening moniker {0}", mkDocument));

                // pull out information from the moniker
                VsXmlMoniker monik = new VsXmlMoniker(mkDocument);
                String connString = monik.ConnectionString;
                String connProvName = monik.ProviderName;
                String connSchema = monik.Schema;
                String connSpecificName = monik.SpecificName;
                String connName = monik.Name;
                String connVersion = monik.Version;

                // re-populate the connection string with its password (if the backend is not asking the client to connect; when not server launch)
                DebuggerPackage.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(connProvName, ref connString);

                // The provider name from the moniker chooses which VSProviderFactory connection is
                // built.
                VSProviderFactory vsProviderFactory = new VSProviderFactory();
                VSConnection conn = vsProviderFactory.CreateConnection(connString, connProvName);

                // we need to check if the connection exists in DSE first.
                string saveSysConnName = conn.DataConn.ConnectionName; // save DSE connname
                // saveSysConnName is overwritten by the out parameter whether or not the call
                // succeeds; it is copied back only when the call returns true.
                if (VSServiceProvider.FixConnNameInVSCache(conn.DataConn.ConnString, conn.DataConn.InvariantName, out saveSysConnName))
                    conn.DataConn.ConnectionName = saveSysConnName; // overwrite the connection to the one from DSE

                VSProc proc = conn.ProceduresFolderProvider;
                // Providers that support specific names look up the procedure by its specific
                // name; others use the plain name.
                string spName = proc.SupportsSpecificName() ? connSpecificName : connName;
                String connPassword = null;
                String connUID = null;
                // Both values are null. They are passed to the designer as its connection
                // parameters.
                object[] connParms = { connPassword, connUID };
                // The moniker itself is used as the designer's file name, so the designer and the
                // project refer to one document by the same string.
                String debugSqlFileName = mkDocument;
                String designerCreateInfo = "";

                // designerCreateInfo stays empty when no XML document can be built from the
                // connection.
                XmlDocument xDocDataConnectionObjInfo = XmlObjectUtil.CreateXmlDocument(conn.DataConn);
                if (xDocDataConnectionObjInfo != null)
                    designerCreateInfo = xDocDataConnectionObjInfo.InnerXml;

                //
                // Start making the sp object. We already know the exact name of the procedure and version at this point.
                // All we need is name, schema and version.
                //
                IBM.Data.Tools.BravoZa.StoredProcedure sp = null;
                // When versions are supported, the procedure is built only from the VERSION
                // element that matches the moniker's version. If nothing matches, sp stays null
                // and the fallback below builds it.
                if (conn.IsFeatureSupported(ProviderFeature.SP_Versions))
                {
                    string versions = null;
                    versions = proc.DeriveVersions(connSchema, spName);
                    if (versions != null)
                        versions = getVersionsXML(versions, connVersion);
                    if (versions != null)
                    {
                        sp = new IBM.Data.Tools.BravoZa.StoredProcedure(conn.DataConn);
                        sp.SetXML(versions);
                    }
                } // end of making the sp object

                string spXmlString;
                // For the "IDS" platform, sp is always rebuilt here, which replaces any versioned
                // object built above. The designer also gets the connection's own XML.
                if (conn.DataConn.DbPlatformName.Equals("IDS"))
                {
                    spXmlString = null;
                    // A version that is empty or only whitespace counts as no version, and the
                    // non-versioned deep query is used.
                    if (connVersion != null && connVersion.Trim().Length > 0)
                        spXmlString = conn.ProceduresFolderProvider.GetXmlIdsDbObjectDetailsDeep(connSchema, connName, connVersion);
                    else
                        spXmlString = conn.ProceduresFolderProvider.GetXmlDbObjectDetailsDeep(connSchema, connName);
                    sp = new IBM.Data.Tools.BravoZa.StoredProcedure(conn.DataConn);
                    sp.SetXML(spXmlString);
                    // The signature is computed from the parameter list loaded by SetXML just
                    // above, so it must come after that call.
                    String signature = getSignatureIDS(sp.ParamList, sp.Name);
                    sp.SignatureForIDS = signature;

                    // the designer gets the current connection xml
                    designerCreateInfo = conn.GetXml();
                }

                // if the sp is null for any other reason, we do this as default behavior
                if (null == sp)
                {
                    // Fallback when neither branch built an object: a non-deep details query by
                    // schema and the name chosen earlier.
                    spXmlString = conn.ProceduresFolderProvider.GetXmlDbObjectDetails(connSchema, spName);
                    sp = new IBM.Data.Tools.BravoZa.StoredProcedure(conn.DataConn);
                    sp.SetXML(spXmlString);
                }

                // create designer and initialize it
                OpenItemTrace.text(0, "Starting IBMVSDesignerManager.LaunchDesigner");
                // The as cast gives null when the launched designer is not a script designer; that
                // case is handled as a failure below.
                IBMVSScriptDesigner des = IBMVSDesignerManager.LaunchDesigner(SPDesignerFactory.SPDesignerFactoryID,
                    debugSqlFileName, sp, designerCreateInfo, connParms, connName, mkDocument) as IBMVSScriptDesigner;
                OpenItemTrace.text(0, "Completed IBMVSDesignerManager.LaunchDesigner");
                if (null != des)
                {
                    ppWindowFrame = des.WindowFrame;

                    // Only show the SQL body & Parameters section if we're really debugging
                    if (rguidLogicalView == VSCONST.LOGVIEWID_Debugging)
                    {
                        SPDesigner spdes = des as SPDesigner;
                        if (null != spdes)
                        {
                            spdes.OpenSQLBodySection(true);
                            spdes.OpenParameterSection(false);
                        }
                    }

                    // Finally, put the code gen mode into Unified debug mode. We do this after all of the initializations have
                    // been done, because some of the initializations invoke the Apply buttons which turns the Unified debug mode off.
                    des.Mode = IBMVSCodeGenerator.CodeGeneratorMode.Unified;
                }
                else
                {
                    // A missing designer returns E_FAIL with a null frame and does not throw.
                    ppWindowFrame = null;
                    hr = VSCONST.E_FAIL;
                    OpenItemTrace.error(0, "null == des", hr);
                }
            }
            catch (System.Exception e)
            {
                OpenItemTrace.error(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                OpenItemTrace.exit(0, hr);
            }
            return hr;
        }

        /// <summary>
        /// Builds a signature such as "name(type,type)". For example, name P with an in parameter
        /// of type Integer and an out parameter of type Char gives "P(integer,out char)".
        /// </summary>
        public string getSignatureIDS(SortedList paramList, string spName)
        {
            string signature = spName;
            signature = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(signature);
            if (paramList.Count == 0)
                return signature;

            signature = signature + "(";
            IBM.Data.Tools.BravoZa.Parameter p;
            // SortedList is indexed by key, so the parameters must be keyed by 1-based position. A
            // missing key gives null, and reading it throws.
            for (int i = 1; i <= paramList.Count; i++)
            {
                p = (IBM.Data.Tools.BravoZa.Parameter)paramList[i];
                if (p.VsConnInst.DataConn.DbPlatformName.Equals("IDS"))
                {
                    // The out or inout prefix is added only when the parameter's connection is on
                    // the "IDS" platform. In-mode parameters never get a prefix.
                    if (p.Mode.ToString().ToLowerInvariant().Equals("out") || p.Mode.ToString().ToLowerInvariant().Equals("inout"))
                        signature = signature + p.Mode.ToString().ToLowerInvariant() + " ";
                }
                signature = signature + p.DataType.ToString().ToLowerInvariant() + ",";
            }
            // Drops the trailing comma. The earlier Count check guarantees at least one parameter,
            // so there is always a comma to remove.
            signature = signature.Remove(signature.Length - 1);
            signature = signature + ")";
            return signature;
        }

        /// <summary>
        /// Returns the outer XML of the first VERSION element whose VERSION child equals version,
        /// or null when there is none. That null sends OpenItem to its fallback.
        /// </summary>
        private String getVersionsXML(String xml, String version)
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver keeps LoadXml from fetching any external resource named in the XML.
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // The version is put straight into the XPath string literal. For version "V2" the
            // query is NewDataSet/VERSION[VERSION='V2'].
            String xpath = "NewDataSet/VERSION[VERSION='" + version + "']";
            XmlNode node = doc.SelectSingleNode(xpath);
            if (node == null)
                return null;
            return node.OuterXml;
        }

        public int AdviseHierarchyEvents(VsHierarchyEvents pEventSink, out uint pdwCookie)
        {
            // No sink is kept and the cookie is 0, so no hierarchy change events are ever raised
            // to listeners.
            Trace trc = new Trace("DebugProject.AdviseHierarchyEvents(IVsHierarchyEvents, out uint)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            pdwCookie = 0;
            trc.exit(0, VSCONST.S_OK);
            return VSCONST.S_OK;
        }

        private static CTrace CloseTrace = new CTrace();

        public int Close()
        {
            // Nothing is released here; m_documents and the enumerator keep their contents after
            // Close.
            CloseTrace.enter("DebugProject.Close", CTrace.traceComponents.Debugger, level, fileName, 0);
            CloseTrace.exit(0, 0);
            return VSCONST.S_OK;
        }

        private static CTrace GetCanonicalNameTrace = new CTrace();

        public int GetCanonicalName(uint itemid, out string pbstrName)
        {
            GetCanonicalNameTrace.enter("DebugProject.GetCanonicalName", CTrace.traceComponents.Debugger, level, fileName, 0);
            int hr = VSCONST.S_OK;
            // The root answers with the caption resource, and documents answer with their stored
            // moniker.
            if (itemid == VSCONST.VSITEMID_ROOT)
            {
                // Return our caption if asked for the project's canonical name.
                pbstrName = m_caption;
                GetCanonicalNameTrace.text(0, pbstrName);
            }
            else if (m_documents.TryGetValue(itemid, out pbstrName))
            {
                // See if we have such a document
                GetCanonicalNameTrace.text(0, pbstrName);
            }
            else
            {
                // Unknown itemids fail. TryGetValue has already left the out name null.
                hr = VSCONST.E_FAIL;
                GetCanonicalNameTrace.error(0, String.Format("Canonical name not found for item {0}", itemid), hr);
            }
            GetCanonicalNameTrace.exit(0, hr);
            return hr;
        }

        private static CTrace GetGuidPropertyTrace = new CTrace();

        public int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            GetGuidPropertyTrace.enter("DebugProject.GetGuidProperty", CTrace.traceComponents.Debugger, level, fileName, 0);
            int hr = VSCONST.S_OK;
            // Only the preferred language property is answered, and with the same fixed GUID for
            // every itemid.
            switch ((VSHPROPID)propid)
            {
                case VSHPROPID.VSHPROPID_PreferredLanguageSID:
                    pguid = new Guid("364eadf5-ae8a-428d-bce6-9e99bcde00e1");
                    hr = VSCONST.S_OK;
                    break;
                default:
                    pguid = Guid.Empty;
                    // Any other GUID property is reported as unsupported, with Guid.Empty as the
                    // out value.
                    hr = VSCONST.DISP_E_MEMBERNOTFOUND;
                    break;
            }
            GetGuidPropertyTrace.exit(0, hr);
            return hr;
        }

        public int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
        {
            // The hierarchy has no nested hierarchies, so every request fails with zeroed out
            // values.
            Trace trc = new Trace("DebugProject.GetNestedHierarchy(uint, ref Guid, out IntPtr, out uint)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            ppHierarchyNested = IntPtr.Zero;
            pitemidNested = 0;
            trc.exit(0, VSCONST.E_FAIL);
            return VSCONST.E_FAIL;
        }

        private static CTrace GetPropertyTrace = new CTrace();

        public int GetProperty(uint itemId, int propId, out object propVal)
        {
            // Traces at level 5 rather than the shared level field.
            GetPropertyTrace.enter("DebugProject.GetProperty", CTrace.traceComponents.Debugger, 5, fileName, 0);
            int hr = VSCONST.S_OK;
            try
            {
                String propertyString = propId.ToString();
                // These ranges only choose an enum name for the trace text. For example, -2000 is
                // named through VSHPROPID and -2070 through VSHPROPID2; values outside both ranges
                // are printed as plain numbers.
                if (propId <= -1000 && propId >= -2064)
                    propertyString = ((VSHPROPID)propId).ToString();
                else if (propId < -2064 && propId >= -2092)
                    propertyString = ((VSHPROPID2)propId).ToString();

                GetPropertyTrace.text(0, "Property " + propertyString);

                String moniker;
                VsXmlMoniker monik;
                // The switch uses VSHPROPID only, so every VSHPROPID2 id goes to the default case.
                switch ((VSHPROPID)propId)
                {
                    case VSHPROPID.VSHPROPID_Expandable:  // If true, then is item expandable (typically depicted with +).
                        // This property is not supported.
                        propVal = false;
                        hr = VSCONST.S_OK;
                        break;
                    case VSHPROPID.VSHPROPID_ShowOnlyItemCaption:
                        propVal = true;
                        hr = VSCONST.S_OK;
                        break;
                    case VSHPROPID.VSHPROPID_ParentHierarchy:
                        // Documents name this object as their parent hierarchy; the root and
                        // unknown ids get null.
                        if (m_documents.ContainsKey(itemId))
                            propVal = this;
                        else
                            propVal = null;
                        hr = VSCONST.S_OK;
                        break;
                    case VSHPROPID.VSHPROPID_BrowseObject:
                        // This property is not supported.
                        propVal = null;
                        hr = VSCONST.E_NOINTERFACE;
                        break;
                    case VSHPROPID.VSHPROPID_IconImgList:
                    case VSHPROPID.VSHPROPID_IconIndex:
                        propVal = null;
                        hr = VSCONST.DISP_E_MEMBERNOTFOUND;
                        break;
                    case VSHPROPID.VSHPROPID_HasEnumerationSideEffects:
                        propVal = false;
                        hr = VSCONST.S_OK;
                        break;
                    // Asking the root for its first child restarts the shared enumerator, which
                    // NextSibling then continues from.
                    case VSHPROPID.VSHPROPID_FirstChild:  // First child of an item, used to walk project hierarchy
                        if (itemId == VSCONST.VSITEMID_ROOT)
                        {
                            m_documents_position = m_documents.GetEnumerator();
                            if (m_documents_position.MoveNext())
                                propVal = m_documents_position.Current.Key;
                            else
                                propVal = VSCONST.VSITEMID_NIL;
                        }
                        else
                            propVal = VSCONST.VSITEMID_NIL;
                        hr = VSCONST.S_OK;
                        break;
                    // SeekToItem puts the enumerator on itemId, and MoveNext then gives the next
                    // key in dictionary order. With items 1, 2, 3, NextSibling(1) gives 2 and
                    // NextSibling(3) gives VSITEMID_NIL.
                    case VSHPROPID.VSHPROPID_NextSibling:  // Next sibling hierarchy node
                        if (m_documents.ContainsKey(itemId) && SeekToItem(itemId))
                        {
                            if (m_documents_position.MoveNext())
                                propVal = m_documents_position.Current.Key;
                            else
                                propVal = VSCONST.VSITEMID_NIL;
                        }
                        else
                            propVal = VSCONST.VSITEMID_NIL;
                        hr = VSCONST.S_OK;
                        break;
                    // Every document reports the root as its parent, which keeps the hierarchy
                    // flat.
                    case VSHPROPID.VSHPROPID_Parent:
                    case VSHPROPID.VSHPROPID_ParentHierarchyItemid:
                        if (m_documents.ContainsKey(itemId))
                            propVal = VSCONST.VSITEMID_ROOT;
                        else
                            propVal = VSCONST.VSITEMID_NIL;
                        hr = VSCONST.S_OK;
                        break;
                    // Uses the procedure name from the moniker when it parses. A moniker that
                    // cannot be parsed is shown in full, so the caption is always a string.
                    case VSHPROPID.VSHPROPID_Caption: // Caption of the item as shown in GUI; right-clicking on openuments stops working if this retuns anything other than a String
                        if (m_documents.ContainsKey(itemId))
                        {
                            moniker = m_documents[itemId];
                            try
                            {
                                monik = new VsXmlMoniker(moniker);
                                propVal = monik.Name;
                            }
                            catch (VsXmlMonikerFormatException)
                            {
                                propVal = moniker;
                            }
                            hr = VSCONST.S_OK;
                        }
                        else if (itemId == VSCONST.VSITEMID_ROOT) // reported to happen when we leave the designer for the source code but before we switch check in/not checkout
                        {
                            // The root's caption comes from the caption resource's ToString.
                            propVal = m_caption.ToString();
                            hr = VSCONST.S_OK;
                        }
                        else
                        {
                            propVal = null;
                            hr = VSCONST.E_FAIL;
                        }
                        break;
                    default:
                        // Unhandled properties return 0 with DISP_E_MEMBERNOTFOUND.
                        propVal = 0;
                        hr = VSCONST.DISP_E_MEMBERNOTFOUND;
                        break;
                }
            }
            catch (System.Exception e)
            {
                GetPropertyTrace.error(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                GetPropertyTrace.exit(0, hr);
            }
            return hr;
        }

        public int GetSite(out Microsoft.VisualStudio.OLE.Interop.IServiceProvider ppSP)
        {
            // No site is stored, so GetSite has nothing to return.
            Trace trc = new Trace("DebugProject.GetSite(IServiceProvider)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            ppSP = null;
            trc.exit(0, VSCONST.E_NOTIMPL);
            return VSCONST.E_NOTIMPL;
        }

        private static CTrace ParseCanonicalNameTrace = new CTrace();

        /// <summary>
        /// Does a linear search with the ordinal, case-sensitive string.Equals. The first match
        /// wins; IsDocumentInProject prevents duplicates, so there is at most one match. A null
        /// name matches nothing and fails.
        /// </summary>
        public int ParseCanonicalName(string pszName, out uint pitemid)
        {
            ParseCanonicalNameTrace.enter("DebugProject.ParseCanonicalName", CTrace.traceComponents.Debugger, level, fileName, 0);
            int hr = VSCONST.S_OK;
            pitemid = uint.MaxValue;
            try
            {
                // Here we walk through our dictionary of items to find one with the value we want.
                foreach (uint itemid in m_documents.Keys)
                {
                    String document = m_documents[itemid];
                    if (document.Equals(pszName))
                    {
                        pitemid = itemid;
                        break;
                    }
                }
                // uint.MaxValue is left in place when nothing matches, and that is how failure is
                // detected.
                if (pitemid == uint.MaxValue)
                {
                    hr = VSCONST.E_FAIL;
                    ParseCanonicalNameTrace.text(0, String.Format("Document name {0} not found", pszName));
                }
            }
            catch (System.Exception e)
            {
                ParseCanonicalNameTrace.error(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                ParseCanonicalNameTrace.exit(0, hr);
            }
            return hr;
        }

        private static CTrace QueryCloseTrace = new CTrace();

        public int QueryClose(out int pfCanClose)
        {
            QueryCloseTrace.enter("DebugProject.QueryClose", CTrace.traceComponents.Debugger, level, fileName, 0);
            // Closing is never vetoed.
            pfCanClose = 1; // unconditionally allow us to go try to close
            QueryCloseTrace.exit(0, 0);
            return VSCONST.S_OK;
        }

        public int SetGuidProperty(uint itemid, int propid, ref Guid rguid)
        {
            // Setting GUID properties is not supported; the call has no effect.
            Trace trc = new Trace("DebugProject.SetGuidProperty(uint, int, ref Guid)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            trc.exit(0, VSCONST.E_NOTIMPL);
            return VSCONST.E_NOTIMPL;
        }

        public int SetProperty(uint itemid, int propid, object var)
        {
            // Properties cannot be set; the call has no effect.
            Trace trc = new Trace("DebugProject.SetProperty(uint, int, object)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            trc.exit(0, VSCONST.E_NOTIMPL);
            return VSCONST.E_NOTIMPL;
        }

        public int SetSite(Microsoft.VisualStudio.OLE.Interop.IServiceProvider psp)
        {
            // The site passed in is not kept.
            Trace trc = new Trace("DebugProject.SetSite(IServiceProvider)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            trc.exit(0, VSCONST.E_NOTIMPL);
            return VSCONST.E_NOTIMPL;
        }

        public int UnadviseHierarchyEvents(uint dwCookie)
        {
            // AdviseHierarchyEvents keeps no sinks, so there is nothing to remove for any cookie.
            Trace trc = new Trace("DebugProject.UnadviseHierarchyEvents(uint)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            trc.exit(0, VSCONST.S_OK);
            return VSCONST.S_OK;
        }

        /// <summary>
        /// Item ids start at 1 and are never reused.
        /// </summary>
        private uint m_nextItemID = 1; // Project items are numbered consecutively from 1.
        /// <summary>
        /// Maps each itemid to the exact moniker string the IDE gave to IsDocumentInProject.
        /// </summary>
        private Dictionary<uint, string> m_documents = new Dictionary<uint, string>();
        /// <summary>
        /// Shared by FirstChild, NextSibling and SeekToItem; any change to m_documents invalidates
        /// it, so IsDocumentInProject resets it after adding a document.
        /// </summary>
        private Dictionary<uint, String>.Enumerator m_documents_position;
        /// <summary>
        /// Caption resource returned for the root by GetCanonicalName and by GetProperty Caption.
        /// </summary>
        private ResourceID m_caption = ResourceIDs.DebugProjectCaption;
        /// <summary>
        /// fileName and level are passed to most trace enter calls in this class.
        /// </summary>
        private string fileName = "DebugProject.cs";
        private int level = 3;

        /// <summary>
        /// Unused0 through Unused4 fill the reserved slots of the hierarchy interface, and each
        /// returns E_NOTIMPL.
        /// </summary>
        public int Unused0()
        {
            return VSCONST.E_NOTIMPL;
        }

        public int Unused1()
        {
            return VSCONST.E_NOTIMPL;
        }

        public int Unused2()
        {
            return VSCONST.E_NOTIMPL;
        }

        public int Unused3()
        {
            return VSCONST.E_NOTIMPL;
        }

        public int Unused4()
        {
            return VSCONST.E_NOTIMPL;
        }

        public int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            // Every command, whatever its group or id, is reported as not supported.
            Trace trc = new Trace("DebugProject.ExecCommand(uint, ref Guid, uint, uint, IntPtr, IntPtr)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            trc.exit(0, (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED);
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        public int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            Trace trc = new Trace("DebugProject.QueryStatusCommand(uint, ref Guid, uint, OLECMD[], IntPtr)", CTrace.traceComponents.Debugger, 10, fileName, 0);
            // Reads prgCmds[0] for the trace, so the array must not be empty; only the first
            // command is logged.
            trc.text(0, String.Format("{0}:{1}", pguidCmdGroup.ToString("B"), prgCmds[0].cmdID));
            trc.exit(0, VSCONST.E_NOTIMPL);
            return VSCONST.E_NOTIMPL;
        }

        private static CTrace SeekToItemTrace = new CTrace();

        /// <summary>
        /// Advance the document enumerator to the given itemid.
        /// </summary>
        /// <param name="itemid"></param>
        /// <returns></returns>
        private bool SeekToItem(uint itemid)
        {
            // If the enumerator already stands on itemid, it is left where it is, so a run of
            // NextSibling calls costs one step each. Otherwise the dictionary is rescanned from
            // the start. The result is false when itemid is absent, because an exhausted
            // enumerator reports key 0.
            SeekToItemTrace.enter("DebugProject.SeekToItem", CTrace.traceComponents.Debugger, level, fileName, 0);
            bool found = false;
            try
            {
                bool next;
                if (m_documents_position.Current.Key != itemid)
                {
                    m_documents_position = m_documents.GetEnumerator();
                    next = m_documents_position.MoveNext();
                    while (next)
                    {
                        KeyValuePair<uint, string> kvp = m_documents_position.Current;
                        if (kvp.Key == itemid)
                            break;
                        next = m_documents_position.MoveNext();
                    }
                }
                found = (m_documents_position.Current.Key == itemid);
            }
            catch (System.Exception e)
            {
                SeekToItemTrace.error(0, e.ToString(), 0);
                throw;
            }
            finally
            {
                SeekToItemTrace.exit(0, found ? 1 : 0);
            }
            return found;
        }
    }
}
