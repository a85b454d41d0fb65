using System;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Provider.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Package.Common;
using EnvDTE;
using System.Windows.Forms;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Lists the columns of a procedure's first result set; when they cannot be derived it opens
    /// the definition dialog instead.
    /// </summary>
    public class ProcedureRSet : MExtensionBase
    {
        public ProcedureRSet()
            : base()
        {
        }

        public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
        {
            // restrictions must be schema then procedure name, both non-empty; otherwise
            // ArgumentException.
            if (vsConnection == null ||
                 restrictions == null ||
                 restrictions.Length < 2 ||
                 restrictions[0] == null ||
                 restrictions[0].ToString() == null ||
                 restrictions[0].ToString().Length == 0 ||
                 restrictions[1] == null ||
                 restrictions[1].ToString() == null ||
                 restrictions[1].ToString().Length == 0)
            {
                throw new System.ArgumentException("ProcedureRSet Enumerate");
            }

            DataReader dr = null;
            string schemaName = restrictions[0].ToString();
            string spname = restrictions[1].ToString();

            try
            {
                // check if this is for a Module Procedure
                DataConn dataconn = vsConnection.DataConn;
                if (dataconn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                {
                    // On module-capable servers this marker is appended to the schema, for example
                    // "S1" becomes "S1.IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504", and the same
                    // schema is passed to every later call.
                    string ignoreModHackApplied = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
                    schemaName = schemaName + "." + ignoreModHackApplied;
                }
                DataSet resultResultSetsDS;
                // check if this from edmx file
                Document currentDocument = VSServiceProvider.DteInst.ActiveDocument;
                Window window = VSServiceProvider.DteInst.ActiveWindow;

                // The entity model provider is used only when an .edmx document is active, the
                // Model Browser window has focus and column nodes are requested; otherwise the
                // procedures folder provider is used.
                if (vsConnection.EDMProcedureFolderProvider != null &&
                    currentDocument != null &&
                    currentDocument.Name != null &&
                    currentDocument.Name.Length > 0 &&
                    currentDocument.Name.Contains(".edmx") &&
                    typeNameFromHier.Equals("StoredProcedureColumn") &&
                    window != null &&
                    window.Caption != null &&
                    window.Caption.Length > 0 &&
                    window.Caption.Equals("Model Browser"))
                {
                    resultResultSetsDS = vsConnection.EDMProcedureFolderProvider.DeriveResultSetsDS(schemaName, spname);
                }
                else
                {
                    resultResultSetsDS = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, spname);
                }

                // Only the first result set is listed; later tables in the dataset are ignored.
                dr = new AdoDotNetDataTableReader(resultResultSetsDS.Tables[0]);
            }
            catch (Exception e)
            {
                try
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS_PACKAGE).TraceInfo, "Error discovering result set. Now trying to open UI" + e.Message);
                    // trace a diag msgs for VSA:i...
                    VsaiDB2Trace.FncData(689, 1, e.StackTrace);
                    // Set first so an empty reader is returned, not null, whatever happens below.
                    dr = new AdoDotNetDataTableReader(new DataTable());

                    // create dataset check it
                    DataTable dt = new DataTable();
                    DataColumnCollection dc = dt.Columns;
                    dc.Add(new DataColumn("Name", typeof(string)));
                    dc.Add(new DataColumn("Schema", typeof(string)));
                    dc.Add(new DataColumn("Routine", typeof(string)));

                    // checks for js_fix
                    string wellFormedConName;
                    if (VSServiceProvider.FixConnNameInVSCache(vsConnection.DataConn.ConnString, vsConnection.DataConn.InvariantName, out wellFormedConName))
                        vsConnection.DataConn.ConnectionName = wellFormedConName;


                    VSProc proc = vsConnection.ProceduresFolderProvider;
                    string xmlInputArgs = vsConnection.GetXml();
                    string xmlSpSchema = "";
                    VSCommand resultSetDefCmd = vsConnection.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, spname);

                    DataSet temp = new DataSet();
                    // A failure to read saved definitions is ignored and the dialog starts from an
                    // empty dataset.
                    try
                    {
                        temp = vsConnection.ProceduresFolderProvider.getResultSetDefDataset(vsConnection, schemaName, spname);
                        vsConnection.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref temp);
                    }
                    catch { }
                    xmlSpSchema = proc.GetXmlDbObjectDetails(schemaName, spname);
                    IBM.Data.Tools.BravoZa.StoredProcedure sp = new IBM.Data.Tools.BravoZa.StoredProcedure(vsConnection.DataConn);
                    sp.SetXML(xmlSpSchema);

                    string spName = sp.Name;
                    string connName = vsConnection.DataConn.Name;
                    DataConn dataConnection = vsConnection.DataConn;
                    ResultsetDefdlg rsDlg = null;
                    rsDlg = new ResultsetDefdlg();
                    rsDlg.Initialize(temp, resultSetDefCmd, schemaName, sp.Name, spname, vsConnection, xmlInputArgs);
                    rsDlg.StartPosition = FormStartPosition.CenterScreen;
                    rsDlg.ShowDialog();
                    DialogResult dlgResult = rsDlg.DialogResult;
                    rsDlg.Dispose();
                    // With the definition saved (OK), the result set is derived again, from it.
                    if (dlgResult != DialogResult.Cancel)
                        dr = new AdoDotNetDataTableReader(vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, spname).Tables[0]);
                }
                catch (Exception inner)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS_PACKAGE).TraceInfo, "Error showing result set definition UI" + inner.Message);
                    // trace a diag msgs for VSA:i...
                    VsaiDB2Trace.FncData(689, 2, inner.StackTrace);
                }

            }
            // Null only if the first try fails and the empty reader could not be created; errors
            // are traced, never rethrown.
            return dr;
        }

        // To be able to call the Result set Open menu action and do stuff user has expanded gets here...
        // The node is a column of the procedure's result set (PROCSCHEMA, SPECIFICNAME): the
        // procedure's definition dialog opens, as when its result sets cannot be derived.
        public void Click_OpenRSDefn(VSConnection vsConn, string nodeID,
            string nodeName, IVsUIHierarchy uiHier, string schemaName,
            DataViewHierarchyAccessor hier, int itemId)
        {
            schemaName = (string)hier.GetObjectProperty(itemId, "PROCSCHEMA");
            string spname = (string)hier.GetObjectProperty(itemId, "SPECIFICNAME");
            // A procedure whose result sets cannot be derived opens the dialog empty.
            DataSet definition = new DataSet();
            try
            {
                definition = vsConn.ProceduresFolderProvider.getResultSetDefDataset(vsConn, schemaName, spname);
                vsConn.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref definition);
            }
            catch { }
            IBM.Data.Tools.BravoZa.StoredProcedure sp = new IBM.Data.Tools.BravoZa.StoredProcedure(vsConn.DataConn);
            sp.SetXML(vsConn.ProceduresFolderProvider.GetXmlDbObjectDetails(schemaName, spname));
            ResultsetDefdlg rsDlg = new ResultsetDefdlg();
            rsDlg.Initialize(definition, vsConn.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, spname), schemaName, sp.Name, spname, vsConn, vsConn.GetXml());
            rsDlg.StartPosition = FormStartPosition.CenterScreen;
            rsDlg.ShowDialog();
        }
        /// <summary>
        /// Marks the procedure result sets feature as supported for this node.
        /// </summary>
        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMOpenRSDefn, SupportEnum.Supported);
        }
    }
}
