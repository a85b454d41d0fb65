/*
 * Lists a stored procedure's result sets as rows named RESULTSET, or RESULTSET0, RESULTSET1 and so
 * on. ProcedureRSetsAll takes the schema and routine from its restrictions, or else from the
 * static ProviderCommon values left by ProcedureRSets. It derives result sets through the
 * procedures provider only when the connection filter enables discovery. If discovery is off or
 * derivation throws, it opens the result-set definition dialog seeded with saved definitions, and
 * it derives again after any close other than Cancel. ProcedureColumn passes every validation.
 */
using System;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities.Common;
using System.Data;
using System.Data.Common;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Package.Common;
using EnvDTE;
using System.Windows.Forms;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class ProcedureRSetsAll : MExtension
    {
        /// <summary>
        /// Appended after a dot to the schema name when the connection supports modules, and
        /// removed again before the dialog opens.
        /// </summary>
        private const string MODULE_IGNORE = "IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504";
        public ProcedureRSetsAll()
            : base()
        {
        }

        public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
        {
            string schemaName = null;
            string spname = null;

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

                // With incomplete restrictions, the schema and routine come from the values last
                // stored by ProcedureRSets.Enumerate; if either is empty, an ArgumentException is
                // thrown.
                if (ProviderCommon.SchemaForRSHack == null || ProviderCommon.SchemaForRSHack.Length == 0
                    || ProviderCommon.SpNameForRSHack == null || ProviderCommon.SpNameForRSHack.Length == 0)
                    throw new System.ArgumentException("ProcedureRSets Enumerate");

                schemaName = ProviderCommon.SchemaForRSHack;
                spname = ProviderCommon.SpNameForRSHack;
            }
            else
            {
                schemaName = restrictions[0].ToString();
                spname = restrictions[1].ToString();
                // check for module procedure
                DataConn dataconn = vsConnection.DataConn;
                if (dataconn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                {
                    // Example: schema MYSCHEMA becomes
                    // MYSCHEMA.IGNOR_MODULE_IMPLEMENTATION_4NOW_LID014504, and DeriveResultSetsDS
                    // and the Schema column receive that combined string.
                    schemaName = schemaName + "." + MODULE_IGNORE;
                }
            }

            DataTable dt = new DataTable();
            DataColumnCollection dc = dt.Columns;
            dc.Add(new DataColumn("Name", typeof(string)));
            dc.Add(new DataColumn("Schema", typeof(string)));
            dc.Add(new DataColumn("Routine", typeof(string)));
            dc.Add(new DataColumn("MODULENAME", typeof(string)));

            try
            {
                // Discovery runs only when the filter info exists and enables DiscoverResultSets;
                // otherwise the bare exception in the else branch sends control to the dialog
                // path.
                if (vsConnection.ConnFilterInfo != null && vsConnection.ConnFilterInfo.DiscoverResultSets) // need for filters
                {
                    DataSet resultResultSetsDS = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, spname);
                    // A null DataSet leaves the table empty and does not open the dialog.
                    if (resultResultSetsDS != null)
                    {
                        for (int i = 0; i < resultResultSetsDS.Tables.Count; i++)
                        {
                            DataRow row = dt.NewRow();

                            // One table yields RESULTSET; three tables yield RESULTSET0,
                            // RESULTSET1 and RESULTSET2, since the second and third branches build
                            // the same name.
                            if (i == 0 && resultResultSetsDS.Tables.Count == 1)
                                row["Name"] = "RESULTSET";
                            else if (i == 0 && resultResultSetsDS.Tables.Count > 1)
                                row["Name"] = "RESULTSET" + i.ToString();
                            else
                                row["Name"] = "RESULTSET" + i.ToString();

                            row["Schema"] = schemaName;
                            row["Routine"] = spname;
                            // MODULENAME is written only when exactly three restrictions are
                            // given, with a blank or null value becoming an empty string; with two
                            // restrictions it stays DBNull.
                            if (restrictions.Length == 3)
                            {
                                if (restrictions[2] != null && restrictions[2].ToString().Trim().Length > 0)
                                    row["MODULENAME"] = restrictions[2].ToString();
                                else
                                    row["MODULENAME"] = "";
                            }

                            dt.Rows.Add(row);
                            row.AcceptChanges();
                        }
                    }
                }
                else
                {
                    throw new Exception(); 
                }
            }
            catch {
                // checks for js_fix
                string wellFormedConName;
                // The cached connection name is corrected before the connection and its XML reach
                // the dialog.
                if (VSServiceProvider.FixConnNameInVSCache(vsConnection.DataConn.ConnString, vsConnection.DataConn.InvariantName, out wellFormedConName))
                    vsConnection.DataConn.ConnectionName = wellFormedConName;


                VSProc proc = vsConnection.ProceduresFolderProvider;
                string xmlInputArgs = vsConnection.GetXml();
                string xmlSpSchema = "";
                VSCommand resultSetDefCmd = vsConnection.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, spname);

                // temp stays an empty DataSet when loading or cleaning the saved definitions
                // throws, so the dialog opens unfilled.
                DataSet temp = new DataSet();
                try
                {
                    temp = vsConnection.ProceduresFolderProvider.getResultSetDefDataset(vsConnection, schemaName, spname);
                    vsConnection.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref temp); 
                }
                catch { }
                // The procedure's XML details fill a StoredProcedure object that is used only for
                // its Name, which the dialog receives as the display name.
                xmlSpSchema = proc.GetXmlDbObjectDetails(schemaName, spname);
                IBM.Data.Tools.BravoZa.StoredProcedure sp = new IBM.Data.Tools.BravoZa.StoredProcedure(vsConnection.DataConn);
                sp.SetXML(xmlSpSchema);


                DataConn dataConn = vsConnection.DataConn;
                if (dataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.ModuleSupported))
                {
                    // Removes the module marker: for MYSCHEMA.IGNOR_..., parts[1] equals the
                    // marker, so schemaName reverts to restrictions[0], while the command and
                    // saved definitions above were fetched with the marked name.
                    string[] parts = schemaName.Split(".".ToCharArray());
                    if (parts.Length > 1 && parts[1].Equals(MODULE_IGNORE))
                        schemaName = restrictions[0].ToString();
                }

                string spName = sp.Name;
                string connName = vsConnection.DataConn.Name;
                DataConn dataConnection = vsConnection.DataConn;
                ResultsetDefdlg rsDlg = null;
                rsDlg = new ResultsetDefdlg();
                rsDlg.Initialize(temp, resultSetDefCmd, schemaName, sp.Name, spname, vsConnection, xmlInputArgs);
                rsDlg.StartPosition = FormStartPosition.CenterScreen;

                rsDlg.ShowDialog();
                // The result is copied before Dispose so that the branch below can still test it.
                DialogResult dlgResult = rsDlg.DialogResult;
                rsDlg.Dispose();
                if (dlgResult != DialogResult.Cancel)
                {
                    // Re-derivation uses the schema name after the marker has been removed.
                    temp = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, spname);
                    if (temp != null)
                    {
                        for (int i = 0; i < temp.Tables.Count; i++)
                        {
                            DataRow row = dt.NewRow();

                            if (i == 0 && temp.Tables.Count == 1)
                                row["Name"] = "RESULTSET";
                            else if (i == 0 && temp.Tables.Count > 1)
                                row["Name"] = "RESULTSET" + i.ToString();
                            else
                                row["Name"] = "RESULTSET" + i.ToString();
                            // On this path, Schema and Routine come straight from the restrictions
                            // and stay DBNull when those are absent; MODULENAME is never set here.
                            if (restrictions != null && restrictions.Length > 1 && restrictions[0] != null && restrictions[1] != null) 
                            {
                                row["Schema"] = restrictions[0].ToString();
                                row["Routine"] = restrictions[1].ToString();
                            }

                            dt.Rows.Add(row);
                            row.AcceptChanges();
                        }

                    }
                }
            }

            // If no exception escapes, a reader over dt is returned on every path; it may have no
            // rows.
            return new AdoDotNetDataTableReader(dt);
        }
    }

    public class ProcedureColumn : MExtensionBase
    {
        public ProcedureColumn()
            : base()
        {
        }

        /// <summary>
        /// Reports the column as valid without performing any check.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }
    }
}
