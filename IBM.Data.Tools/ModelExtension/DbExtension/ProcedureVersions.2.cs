/*
 * Lists the stored versions of one routine as a data reader. Enumerate first builds an empty
 * thirteen-column string table, plus one Int32 column, so callers always get the same column
 * layout. When a connection is given and the first two restrictions name a schema and a routine,
 * it asks the connection's procedures folder provider for a versions dataset. It then copies each
 * row of that dataset's first table into the local table. The table is wrapped in an
 * AdoDotNetDataTableReader, and any failure along the way comes back as an EnumerateException.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Shell.Design.Serialization;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using DTE2=EnvDTE80.DTE2;
using IBM.Data.Tools.ModelExtension.Common;


using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.ModelExtension.DbExtension
{
    /// <summary>
    /// Get a list of All procedure versions for this schema.routine name.
    /// </summary>
    public class ProcedureVersions : MExtension
    {
        public ProcedureVersions() : base()
        {
        }

        /// <summary>
        /// Only vsConnection and the first two restrictions affect the result; typeNameFromHier,
        /// typeName and sort are not read here.
        /// </summary>
        public override DataReader Enumerate(string typeNameFromHier, VSConnection vsConnection, string typeName, object[] restrictions, string sort)
        {
            DataReader retDataReader = null;
            try
            {
                // The columns are added before the restriction check so that an unfilled result
                // still carries the full column layout.
                DataTable dtable = new DataTable("");
                DataColumnCollection dtableColumns = dtable.Columns;

                dtableColumns.Add(new DataColumn("VERSION", typeof(System.String)));
                dtableColumns.Add(new DataColumn("Schema", typeof(System.String)));
                dtableColumns.Add(new DataColumn("Routine", typeof(System.String)));
                dtableColumns.Add(new DataColumn("ACTIVE", typeof(System.String)));
                dtableColumns.Add(new DataColumn("Createdts", typeof(System.String)));
                dtableColumns.Add(new DataColumn("CreatedBy", typeof(System.String)));
                dtableColumns.Add(new DataColumn("SPECIFICNAME", typeof(System.String)));
                dtableColumns.Add(new DataColumn("LANGUAGE", typeof(System.String)));
                dtableColumns.Add(new DataColumn("PARM_STYLE", typeof(System.String)));
                dtableColumns.Add(new DataColumn("FENCED", typeof(System.String)));
                dtableColumns.Add(new DataColumn("PARM_COUNT", typeof(System.Int32)));
                dtableColumns.Add(new DataColumn("ORIGIN", typeof(System.String)));
                dtableColumns.Add(new DataColumn("DEBUG_MODE", typeof(System.String)));
                // Both the schema and the routine restriction must be non-empty after ToString;
                // for example {"SCH", ""} skips the query and returns an empty table.
                if ((null != vsConnection) &&
                    (null != restrictions) &&
                    (restrictions.Length > 1) &&
                    (restrictions[0] != null) &&
                    (restrictions[0].ToString() != null) &&
                    (restrictions[0].ToString().Length > 0) &&
                      (restrictions[1] != null) &&
                    (restrictions[1].ToString() != null) &&
                    (restrictions[1].ToString().Length > 0))
                {
                    // Restrictions are Schema Name and Routine Name
                    string multiMethodSchema = restrictions[0].ToString();
                    string multiMethodRoutName = restrictions[1].ToString();
                    // Only Tables[0] of the returned dataset is read below, using the upper-case
                    // column names VERSION, ACTIVE, CREATEDTS and so on.
                    DataSet ds = vsConnection.ProceduresFolderProvider.DeriveVersionsDS(multiMethodSchema, multiMethodRoutName);

                    // A null dataset leaves the table with columns but no rows.
                    if (ds != null)
                    {
                        int i = 0;
                        for (i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            DataRow dtableRow = dtable.NewRow();
                            dtableRow["VERSION"] = ds.Tables[0].Rows[i]["VERSION"].ToString();
                            // Schema and Routine are taken from the restrictions rather than the
                            // query rows, so every row repeats the requested names.
                            dtableRow["Schema"] = multiMethodSchema;
                            dtableRow["Routine"] = multiMethodRoutName;
                            dtableRow["ACTIVE"] = ds.Tables[0].Rows[i]["ACTIVE"].ToString();
                            dtableRow["Createdts"] = ds.Tables[0].Rows[i]["CREATEDTS"].ToString();
                            dtableRow["CreatedBy"] = ds.Tables[0].Rows[i]["CREATEDBY"].ToString();
                            dtableRow["SPECIFICNAME"] = ds.Tables[0].Rows[i]["SPECIFICNAME"].ToString();
                            dtableRow["Language"] = ds.Tables[0].Rows[i]["LANGUAGE"].ToString();
                            dtableRow["PARM_STYLE"] = ds.Tables[0].Rows[i]["PARM_STYLE"].ToString();
                            dtableRow["Fenced"] = ds.Tables[0].Rows[i]["FENCED"].ToString();
                            // The string is converted to the Int32 type of the column when it is
                            // assigned; a value that does not convert throws, and the catch below
                            // wraps it.
                            dtableRow["PARM_COUNT"] = ds.Tables[0].Rows[i]["PARM_COUNT"].ToString();
                            dtableRow["ORIGIN"] = ds.Tables[0].Rows[i]["ORIGIN"].ToString();
                            dtableRow["DEBUG_MODE"] = ds.Tables[0].Rows[i]["DEBUG_MODE"].ToString();
                            dtable.Rows.Add(dtableRow);
                            // AcceptChanges leaves each copied row in the Unchanged state instead
                            // of Added.
                            dtableRow.AcceptChanges();
                        }
                    }
                }

                retDataReader = (DataReader)(new AdoDotNetDataTableReader(dtable));
            }
            catch (System.Exception ex)
            {
                // The original exception, including any from the provider call, is kept as the
                // inner exception.
                throw new EnumerateException(
                    "Could not enumerate ProcedureRSets", ex);
            }
            return retDataReader;
        }

    }
}
