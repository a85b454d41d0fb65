/*
 * Fetches index details for one table as XML, cache first. On a miss it runs the base details
 * query, then runs a second bts index query. Each bts row is appended to the main table as an
 * extra index row, marked in the added bts and OpClass columns. The combined table goes through a
 * customisation hook, is serialised as an INDEXS DataSet, and is cached. A failed bts query or
 * customisation is ignored; a failed merge or serialisation is wrapped in a VSProviderException.
 */
using System;
using System.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSIndex : VSProviderObjectBase<IIndex>
    {
        public VSIndex(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Index";
            VSCacheElementColumnStr = ObjectType.INDEX.ToString();
            ObjectTypeVal = ObjectType.INDEX;
            // Like the other key types, indexes are cached under the owning table, located by
            // TABSCHEMA and TABNAME.
            VSCacheElementStr = ObjectType.TABLE.ToString();
            SchemaColumnName = "TABSCHEMA";
            NameColumnName = "TABNAME";
            FolderName = CNLS.loadString("INDEXS");
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            return TaskServer.createTaskGetIndexes(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
        {
            string xmlstring = null;
            try
            {
                xmlstring = GetStringDetailsFromVSCache(schemaName, uniqueName);

                // Only null counts as a miss, so an empty cached string is returned without
                // querying.
                if (xmlstring == null)
                {
                    string[] param1 = { FolderName, schemaName + "." + uniqueName, this.VsConnectionInst.DataConn.ConnectionName };
                    try
                    {
                        VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", param1));
                    }
                    catch
                    {
                    }
                    VSCommand command = GetDbObjectDetails(schemaName, uniqueName);

                    if (command == null)
                    {
                        // Returning here skips both the bts query and the empty-result trace.
                        return null;
                    }

                    /////////////////////////////////////////////////////
                    // Query bts index details.
                    /////////////////////////////////////////////////////
                    DataTable MyTable = null;
                    DataTable bts = null;
                    // A failure here leaves bts null. The later loop is then skipped, so the index
                    // rows are still cached without the bts rows.
                    try
                    {
                        // The bts query runs only after the main details command exists.
                        bts = this.GetDbObjectbtsIndex(schemaName, uniqueName);
                    }
                    catch
                    {
                    }

                    /////////////////////////////////////////////////////
                    // Add column of bts to MyTable
                    /////////////////////////////////////////////////////
                    try
                    {
                        MyTable = command.GetDataTable();
                        // Both added columns are created with only a name, and the main query's
                        // own rows are left with no value in them. Only the appended bts rows fill
                        // them.
                        MyTable.Columns.Add("bts");
                        MyTable.Columns.Add("OpClass");

                        MyTable.TableName = VSCacheElementColumnStr;

                        // This if has no braces and guards the whole foreach, so a null bts table
                        // adds no rows.
                        if (bts != null)
                        foreach (DataRow myrow in bts.Rows)
                        {
                            DataRow newRow = MyTable.NewRow();
                            // Index schema and name are read by position (columns 1 and 2), while
                            // column, colorder and OpClass are read by name.
                            newRow["indschema"] = myrow[1];
                            newRow["indname"] = myrow[2];
                            // The table's schema and name come from the method arguments, not from
                            // the bts row.
                            newRow["tabschema"] = schemaName;
                            newRow["tabname"] = uniqueName;
                            // These fixed codes are set identically on every appended row.
                            newRow["uniquerule"] = "R";
                            newRow["indextype"] = "b";
                            newRow["colname"] = myrow["column"];
                            // Both colseq and colorder take the bts row's colorder value.
                            newRow["colseq"] = myrow["colorder"];
                            newRow["colorder"] = myrow["colorder"];
                            newRow["bts"] = "bts";
                            newRow["OpClass"] = myrow["OpClass"];

                            //////////////////////////////
                            // Add row
                            //////////////////////////////
                            MyTable.Rows.Add(newRow);
                            // This runs once per appended row, committing it immediately; with no
                            // bts rows it is never called.
                            MyTable.AcceptChanges();
                        }

                    }
                    catch
                    {
                        // The rethrow keeps the original stack, and the outer catch then wraps the
                        // exception with schema and name.
                        throw;
                    }

                    string[] param = { FolderName };
                    try
                    {
                        // The table is passed by ref, so the hook may replace it. Any exception is
                        // swallowed and the XML is built from the table's state at that point.
                        this.customizeVSDataTableDetails(ref MyTable);
                    }
                    catch
                    {
                    }

                    try { VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", param)); }
                    catch { }

                    try
                    {
                        // A DataTable can belong to one DataSet only, so an existing owner is
                        // renamed rather than the table being added to a new DataSet.
                        if (MyTable.DataSet == null)
                        {
                            DataSet dataset = new DataSet(this.VSCacheElementColumnStr + "S");
                            dataset.Tables.Add(MyTable);
                            xmlstring = dataset.GetXml();
                        }
                        else
                        {
                            MyTable.DataSet.DataSetName = this.VSCacheElementColumnStr + "S";
                            xmlstring = MyTable.DataSet.GetXml();
                        }
                        // Cached once its DataSet is named, so a later cache hit gives the same XML.
                        this.SetDataTableDetailsToVSCache(schemaName, uniqueName, MyTable);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }

            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, e.Message);
                VsaiDB2Trace.FncData(787, 1, e.Message);
                // Every failure above reaches the caller as a VSProviderException with the
                // original as its inner exception.
                throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
            }

            // An empty result is traced but still returned.
            if (xmlstring == null || xmlstring.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetXmlDbObjectDetails returned null");
                VsaiDB2Trace.FncData(787, 2, "GetXmlDbObjectDetails returned null");
            }
            VsaiDB2Trace.FncData(787, 1, xmlstring);
            return xmlstring;
        }
    }
}
