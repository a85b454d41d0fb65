/*
 * Supplies result-set nodes for stored procedures. ProcedureRSetSE reads the details of one named
 * result set through the procedures provider. If that throws and the routine has no recorded
 * result sets, it opens the result-set definition dialog and rereads the details after the user
 * confirms. ProcedureRSets returns one row named ResultSet that carries the schema, routine and
 * module name from its restrictions. It also stores the schema and routine in static
 * ProviderCommon fields, which ProcedureRSetsAll falls back on when its own restrictions are
 * incomplete. Errors in the ProcedureRSetSE fallback are traced and shown in a message box, while
 * ProcedureRSets wraps any error in an EnumerateException.
 */
using System;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Utilities.Common;
using System.Data;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;
using IBM.Data.Tools.Provider.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.BravoZa;
using EnvDTE;
using System.Windows.Forms;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class ProcedureRSetSE : MExtensionBase
    {
        public ProcedureRSetSE()
            : base()
        {
        }

        public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
        {
            // Needs schema, procedure and result set name, all non-empty; otherwise
            // ArgumentException.
            if (vsConnection == null || restrictions == null ||
                restrictions.Length < 3 ||
                restrictions[0] == null ||
                restrictions[0].ToString() == null ||
              restrictions[0].ToString().Length == 0 ||
              restrictions[1] == null ||
              restrictions[1].ToString() == null ||
              restrictions[1].ToString().Length == 0||
              restrictions[2] == null ||
              restrictions[2].ToString() == null ||
              restrictions[2].ToString().Length == 0)
            {
                throw new System.ArgumentException("ProcedureRSet Enumerate");
            }

            // dr stays null on the direct path, because that path returns the provider's reader
            // itself; only the fallback assigns dr.
            DataReader dr = null;
            // The order here is schema, then procedure, then result set name, unlike
            // ProcedureRSet, where the procedure name comes first.
            string schemaName = restrictions[0].ToString();
            string spname = restrictions[1].ToString();
            string resultsetname = restrictions[2].ToString();

            try
            {
                // Nothing below runs unless this call throws.
                return vsConnection.ProceduresFolderProvider.GetDataReaderRSDetails(schemaName, spname, resultsetname); 
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS_PACKAGE).TraceInfo, "Error discovering result set. Now trying to open UI" + e.Message);
                // trace a diag msgs for VSA:i...
                VsaiDB2Trace.FncData(688, 1, e.StackTrace);
               
                try
                {
                    // The empty reader is set before any other fallback step, so a Cancel, an
                    // already recorded result set list or a caught error still returns a reader
                    // with no rows.
                    dr = new AdoDotNetDataTableReader(new DataTable());

                    // The dialog opens only when this list is null or empty; a non-empty list
                    // skips it, and the empty reader is returned.
                    string sortedList = vsConnection.ProceduresFolderProvider.GetRoutineResultSets(schemaName, spname); 
                    
                    // checks for js_fix
                    if (sortedList == null  || sortedList.Length == 0)
                    {

                        VSCommand resultSetDefCmd = vsConnection.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, spname);

                        // temp stays an empty DataSet if loading or cleaning the saved definitions
                        // throws, so the dialog opens with nothing filled in.
                        DataSet temp = new DataSet();
                        try
                        {
                            temp = vsConnection.ProceduresFolderProvider.getResultSetDefDataset(vsConnection, schemaName, spname);
                            vsConnection.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref temp); 
                        }
                        catch { }

                        string spName = null;
                        // get the proc object's row from the procedures provider
                        DataTable spData = vsConnection.ProceduresFolderProvider.GetDbObject(schemaName, spname).GetDataTable();
                        // The display name comes from the PROCNAME column of the first row; with
                        // no rows, spName stays null and the dialog receives null for it.
                        if (spData != null && spData.Rows != null && spData.Rows.Count > 0)
                        {
                            spName = spData.Rows[0]["PROCNAME"].ToString(); 
                        }

                        string connName = vsConnection.DataConn.Name;
                        DataConn dataConnection = vsConnection.DataConn;
                        ResultsetDefdlg rsDlg = null;
                        rsDlg = new ResultsetDefdlg();
                        // The dialog receives the schema, then the display name, then the raw
                        // procedure name, whereas ProcedureRSet passes the procedure name first.
                        rsDlg.Initialize(temp, resultSetDefCmd, schemaName, spName, spname, vsConnection, vsConnection.GetXml());
                        rsDlg.StartPosition = FormStartPosition.CenterScreen;

                        rsDlg.ShowDialog();
                        // Anything but Cancel is treated as saved, so definitions are derived
                        // again and the result set named in restrictions[2] is reread.
                        if (rsDlg.DialogResult != DialogResult.Cancel)
                        {
                            // If this derivation returns null, dr keeps the empty reader and the
                            // details are not reread.
                            temp = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, spname);
                            if (temp != null)
                            {
                                dr = vsConnection.ProceduresFolderProvider.GetDataReaderRSDetails(schemaName, spname, resultsetname);
                            }
                        }
                        rsDlg.Dispose();
                    }
                }
                catch (Exception inner)
                {
                    // The second failure is traced with the same 688 marker, using 2 where the
                    // first failure used 1, and the user sees the localized Error_Rs text; dr is
                    // returned as it stood.
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VS_PACKAGE).TraceInfo, "Error showing result set definition UI" + inner.Message);
                    VsaiDB2Trace.FncData(688, 2, inner.StackTrace);
                    MessageBox.Show(CNLS.loadString("Error_Rs"));
                }
            }
            return dr;
        }

        // To be able to call the Result set Open menu action and do stuff user has expanded gets here...
        public void Click_OpenRSDefn(VSConnection vsConn, string nodeID,
            string nodeName, IVsUIHierarchy uiHier, string schemaName,
            DataViewHierarchyAccessor hier, int itemId)
        {
            MessageBox.Show("inside");
        }

        public override void SignUpFeatureList()
        {
            base.SignUpFeatureList();
            // Registers cmdIBMOpenRSDefn as supported on top of the base features, where
            // ProcedureRSet registers OpenRSDefn instead.
            base.ListOfFeatures.SetFeature(ModelFeature.cmdIBMOpenRSDefn, SupportEnum.Supported);
        }
    }

    /// <summary>
    /// Whenever it returns, the reader holds exactly one row, whether or not the restrictions are
    /// usable.
    /// </summary>
    public class ProcedureRSets : MExtension
    {
        public ProcedureRSets()
            : base()
        {
        }

        public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
        {
            DataReader dr = null;

            try
            {
                DataTable dt = new DataTable();
                DataColumnCollection dc = dt.Columns;
                dc.Add(new DataColumn("Name", typeof(string)));
                dc.Add(new DataColumn("Schema", typeof(string)));
                dc.Add(new DataColumn("Routine", typeof(string)));
                dc.Add(new DataColumn("MODULENAME", typeof(string)));
                DataRow row = dt.NewRow();
                row["Name"] = "ResultSet";
                // When the restrictions are missing or incomplete, only Name is set and the other
                // three columns stay DBNull.
                if (vsConnection != null &&
                restrictions != null &&
                restrictions.Length > 1 &&
                restrictions[0] != null &&
                restrictions[0].ToString() != null &&
                restrictions[0].ToString().Length > 0 &&
                restrictions[1] != null &&
                restrictions[1].ToString() != null &&
                restrictions[1].ToString().Length > 0)
                {
                    row["Schema"] = restrictions[0].ToString();
                    row["Routine"] = restrictions[1].ToString();
                    // MODULENAME comes from restrictions[2] only when exactly three restrictions
                    // are given; for example, {"S1","P1"} yields S1, P1 and an empty module name.
                    if (restrictions.Length == 3 && restrictions[2] != null)
                        row["MODULENAME"] = restrictions[2].ToString();
                    else
                        row["MODULENAME"] = "";
                    // Store this temporarily in program memory. There will be a better way to 
                    // do this if we could use some cookie mechanism to store connection dependent
                    // state. Look into this.
                    ProviderCommon.SchemaForRSHack = restrictions[0].ToString();
                    // These static values outlive this call and are read by
                    // ProcedureRSetsAll.Enumerate when its restrictions are incomplete, so the
                    // routine enumerated last here is the one used.
                    ProviderCommon.SpNameForRSHack = restrictions[1].ToString();
                }

                dt.Rows.Add(row);
                // AcceptChanges marks the row unchanged, so the table reads as loaded data rather
                // than pending inserts.
                row.AcceptChanges();
                dr = new AdoDotNetDataTableReader(dt);
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData(690, 1, e.StackTrace);
                // The failure is traced with marker 690 and rethrown with the original exception
                // kept as the inner exception.
                throw new EnumerateException("Could not enumerate ProcedureRSets", e);
            }
            return dr;
        }

    }
}
