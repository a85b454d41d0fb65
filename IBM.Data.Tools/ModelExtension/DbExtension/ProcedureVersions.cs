/*
 * Lists the versions of one stored procedure as a data reader, one row per version. The schema and
 * procedure names come from the first two restrictions. DeriveVersionsDS supplies the rows, and
 * their fields are copied by name into a fixed thirteen-column table together with the schema and
 * routine. Without usable restrictions, or when no data set comes back, the reader still has the
 * columns but no rows. Any failure is rethrown as EnumerateException with the original as the
 * inner exception.
 */
using System;
using System.Data;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;


using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.ModelExtension.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    public class ProcedureVersions : MExtension
    {
        public ProcedureVersions()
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
          
            DataReader dr = null;

            try
            {
                // The column set is fixed, so the reader has the same shape whether or not any
                // versions are found.
                DataTable marker = new DataTable("");
                DataColumnCollection columns = marker.Columns;
                columns.Add(new DataColumn("VERSION", typeof(string)));
                columns.Add(new DataColumn("Schema", typeof(string)));
                columns.Add(new DataColumn("Routine", typeof(string)));
                columns.Add(new DataColumn("Active", typeof(string)));
                columns.Add(new DataColumn("Createdts", typeof(string)));
                columns.Add(new DataColumn("CreatedBy", typeof(string)));
                columns.Add(new DataColumn("SPECIFICNAME", typeof(string)));
                columns.Add(new DataColumn("LANGUAGE", typeof(string)));
                columns.Add(new DataColumn("PARM_STYLE", typeof(string)));
                columns.Add(new DataColumn("FENCED", typeof(string)));
                columns.Add(new DataColumn("PARM_COUNT", typeof(int)));
                columns.Add(new DataColumn("ORIGIN", typeof(string)));
                columns.Add(new DataColumn("DEBUG_MODE", typeof(string)));

                // Both the schema and the procedure name must be non-empty. Otherwise the copy is
                // skipped and an empty table is returned.
                if (vsConnection != null && restrictions != null && restrictions.Length > 1 && restrictions[0] != null && restrictions[0].ToString().Length > 0
                && restrictions[1] != null && restrictions[1].ToString().Length > 0)
                {
                    string schemaName = restrictions[0].ToString();
                    string procName = restrictions[1].ToString();
                    DataSet ds = vsConnection.ProceduresFolderProvider.DeriveVersionsDS(schemaName, procName);
                    if (ds != null)
                    {
                        // Only the first table of the returned set is read. Its rows must contain
                        // every source column named below, because a missing one throws and
                        // surfaces as EnumerateException.
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow row = marker.NewRow();
                            row["VERSION"] = ds.Tables[0].Rows[i]["VERSION"].ToString();
                            row["Schema"] = schemaName;
                            row["Routine"] = procName;
                            row["Active"] = ds.Tables[0].Rows[i]["Active"].ToString();
                            row["Createdts"] = ds.Tables[0].Rows[i]["CREATEDTS"].ToString();
                            row["CreatedBy"] = ds.Tables[0].Rows[i]["CREATEDBY"].ToString();
                            // Keys such as SpecificName, Language, Fenced and Origin differ in
                            // case from the declared columns. DataColumnCollection falls back to a
                            // case-insensitive match, so they resolve to SPECIFICNAME, LANGUAGE,
                            // FENCED and ORIGIN.
                            row["SpecificName"] = ds.Tables[0].Rows[i]["SPECIFICNAME"].ToString();
                            row["Language"] = ds.Tables[0].Rows[i]["LANGUAGE"].ToString();
                            row["PARM_STYLE"] = ds.Tables[0].Rows[i]["PARM_STYLE"].ToString();
                            row["Fenced"] = ds.Tables[0].Rows[i]["FENCED"].ToString();
                            // PARM_COUNT is an int column, so the string is converted back on
                            // assignment: "3" becomes 3, while text that is not a number throws.
                            row["PARM_COUNT"] = ds.Tables[0].Rows[i]["PARM_COUNT"].ToString();
                            row["Origin"] = ds.Tables[0].Rows[i]["ORIGIN"].ToString();
                            row["DEBUG_MODE"] = ds.Tables[0].Rows[i]["DEBUG_MODE"].ToString();
                            marker.Rows.Add(row);
                            row.AcceptChanges();

                        }
                    }

                }
                dr = new AdoDotNetDataTableReader(marker);
            }
            catch (Exception e)
            {
                // Catching every exception here means bad data, a failed query or a missing column
                // all reach the caller as the one EnumerateException type.
                throw new EnumerateException("Could not enumerate ProcedureRSets" , e);
            }
            return dr;
        }


    }
}
