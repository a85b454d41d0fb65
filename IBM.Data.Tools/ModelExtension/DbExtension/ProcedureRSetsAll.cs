/*
 * Builds the result-set child rows for one stored procedure and returns them as a data reader, one
 * row per result set carrying its name, schema and routine. The schema and procedure come from the
 * first two restrictions, or else from the shared ProviderCommon.SchemaForRSHack and
 * SpNameForRSHack values. When the connection's filter info allows discovery, DeriveResultSetsDS
 * supplies the result sets directly. When discovery is off or throws, a ResultsetDefdlg dialog
 * lets the user define them, and unless it is cancelled they are derived again. Either path fills
 * the same three-column table, which stays empty if nothing is found.
 */
using System;
using System.Data;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;


using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;
using System.Windows.Forms;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public  class ProcedureRSetsAll : MExtension
    {
        public ProcedureRSetsAll()
            : base()
        {
        }

        public override DataReader Enumerate
        (
            string typeNameFromHier,
            VSConnection vsConnection,
            string typeName,
            object[] restrictions,
            string sort
        )
        {
            string schemaName = null;
            string procName = null;
            DataReader dr = null;
            // Both restrictions must be non-empty strings. Otherwise the fallback names held in
            // ProviderCommon are used, and if those are empty too the call fails with
            // ArgumentException.
            if (vsConnection != null && restrictions != null && restrictions.Length > 1 && restrictions[0] != null && restrictions[0].ToString().Length > 0 
                && restrictions[1] != null && restrictions[1].ToString().Length > 0)
            {
                schemaName = restrictions[0].ToString();
                procName = restrictions[1].ToString();

            }
            else if (ProviderCommon.SchemaForRSHack != null && ProviderCommon.SchemaForRSHack.Length > 0 &&
                ProviderCommon.SpNameForRSHack != null && ProviderCommon.SpNameForRSHack.Length > 0)
            {
                schemaName = ProviderCommon.SchemaForRSHack;
                procName = ProviderCommon.SpNameForRSHack;
                
            }
            else
                throw new ArgumentException("ProcedureRSets Enumerate");

           
            // Each row names one result set. Schema and Routine repeat the procedure's identity so
            // that a child node can find its procedure again.
            DataTable marker = new DataTable();
            DataColumnCollection columns = marker.Columns;
            columns.Add(new DataColumn("Name", typeof(string)));
            columns.Add(new DataColumn("Schema", typeof(string)));
            columns.Add(new DataColumn("Routine", typeof(string)));


            // When filter info is missing or discovery is turned off, the bare Exception is thrown
            // on purpose so that control lands in the catch block. The dialog path then runs, just
            // as when DeriveResultSetsDS itself fails.
            try
            {
                DataSet rs = null;
                if (vsConnection.ConnFilterInfo != null)
                {
                    if (vsConnection.ConnFilterInfo.DiscoverResultSets)
                    {
                        rs = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, procName);
                        if (rs != null)
                        {
                            for (int i = 0; i < rs.Tables.Count; i++)
                            {
                                DataRow row = marker.NewRow();
                                // A single table is named RESULTSET. With three tables the rows
                                // are named RESULTSET0, RESULTSET1 and RESULTSET2.
                                if (i == 0 && rs.Tables.Count == 1)
                                {
                                    row["Name"] = "RESULTSET";
                                }
                                else
                                {
                                    if (i == 0)
                                        row["Name"] = "RESULTSET" + i.ToString();
                                    else if (i > 0)
                                        row["Name"] = "RESULTSET" + i.ToString();

                                }
                                row["Schema"] = schemaName;
                                row["Routine"] = procName;
                                marker.Rows.Add(row);
                                // AcceptChanges marks the row Unchanged instead of Added before
                                // the table is read through the reader.
                                row.AcceptChanges();
                            }
                        }

                    }
                    else
                        throw new Exception();
                }
                else
                    throw new Exception();
            }
            catch (Exception)
            {
                string savedConnection = vsConnection.DataConn.ConnectionName;
                string name;
                // When FixConnNameInVSCache finds a cached name for this connection string and
                // provider, that name replaces the connection's name before the dialog uses the
                // connection.
                if (VSServiceProvider.FixConnNameInVSCache(vsConnection.DataConn.ConnString, vsConnection.DataConn.InvariantName, out name))
                {
                    vsConnection.DataConn.ConnectionName = name;
                   
                }

                VSProc vsp = vsConnection.ProceduresFolderProvider;
                string m_XmLConnection = vsConnection.GetXml();
                string proc_xml = "";
                VSCommand cmd = vsConnection.ProceduresFolderProvider.GetDeriveResultSetRoutineCmd(schemaName, procName);
                DataSet rs = new DataSet();
                // Previously defined result sets prefill the dialog. Any failure here is
                // swallowed, so the dialog then opens with the empty DataSet created above.
                try
                {
                    rs = vsConnection.ProceduresFolderProvider.getResultSetDefDataset(vsConnection, schemaName, procName);
                    vsConnection.ProceduresFolderProvider.cleanUpDatasetForMsBug(ref rs);

                }
                catch { }

                // The procedure's XML details load a Procedure object, and its Name is passed to
                // the dialog alongside the raw procName.
                proc_xml = ((VSDbProviderObjectBase)vsp).GetXmlDbObjectDetails(schemaName, procName);
                IBM.Data.Tools.BravoZa.Procedure procObj = new Procedure((Core)(vsConnection.DataConn));
                procObj.SetXML(proc_xml);
                string inv = procObj.Name;
                string fName = vsConnection.DataConn.Name;
                Connection vsConn = vsConnection.DataConn;
                ResultsetDefdlg rsDlg = null;
                rsDlg = new ResultsetDefdlg();
                rsDlg.Initialize(rs, cmd, schemaName, procObj.Name, procName, vsConnection, m_XmLConnection);
                rsDlg.StartPosition = FormStartPosition.CenterScreen;
                rsDlg.ShowDialog();
                DialogResult dlgResult = rsDlg.DialogResult;
                rsDlg.Dispose();
                // Any dialog result other than Cancel runs DeriveResultSetsDS again and adds rows
                // with the same naming as the discovery path. On Cancel the table stays empty.
                if (dlgResult != DialogResult.Cancel)
                {
                    rs = vsConnection.ProceduresFolderProvider.DeriveResultSetsDS(schemaName, procName);
                    if (rs != null)
                    {
                        for (int i = 0; i < rs.Tables.Count; i++)
                        {
                            DataRow row = marker.NewRow();
                            if (i == 0 && rs.Tables.Count == 1)
                            {
                                row["Name"] = "RESULTSET";
                            }
                            else
                            {
                                if (i == 0)
                                    row["Name"] = "RESULTSET" + i.ToString();
                                else if (i > 0)
                                    row["Name"] = "RESULTSET" + i.ToString();

                            }
                            row["Schema"] = schemaName;
                            row["Routine"] = procName;
                            marker.Rows.Add(row);
                            row.AcceptChanges();
                        }
                    }
                }

            }
           
            dr = new AdoDotNetDataTableReader(marker);
            return dr;
        }
    }
}
