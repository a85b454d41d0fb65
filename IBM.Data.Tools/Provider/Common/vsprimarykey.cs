/*
 * Fetches primary-key details for one table as XML. A cache hit returns the stored string
 * directly; otherwise the task from getGetObjectDetailsTask is run via the base class. The
 * resulting DataTable is wrapped in a PRIMARYKEYS DataSet, serialised, and written back to the
 * cache. Failures surface as VSProviderException, and an empty result is traced and still
 * returned.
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
    public class VSPrimaryKey : VSProviderObjectBase<IPrimaryKey>
    {
        public VSPrimaryKey(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.PrimaryKey";
            VSCacheElementColumnStr = ObjectType.PRIMARYKEY.ToString();
            ObjectTypeVal = ObjectType.PRIMARYKEY;
            // Primary keys are cached under the owning table, so the schema and name passed in are
            // matched on TABSCHEMA and TABNAME.
            VSCacheElementStr = ObjectType.TABLE.ToString();
            SchemaColumnName = "TABSCHEMA";
            NameColumnName = "TABNAME";
            // This label fills the first placeholder in both progress messages below.
            FolderName = CNLS.loadString("PrimaryKeysFolder");
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            return TaskServer.createTaskGetPrimaryKeys(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
        {
            string xmlstring = null;
            try
            {
                xmlstring = GetStringDetailsFromVSCache(schemaName, uniqueName);

                // A null from the cache is the only miss; an empty string skips the database
                // query.
                if (xmlstring == null)
                {
                    string[] param1 = { FolderName, schemaName + "." + uniqueName, this.VsConnectionInst.DataConn.ConnectionName };
                    // Progress messages are best effort and their exceptions are dropped.
                    try { VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", param1)); }
                    catch { }

                    VSCommand command = GetDbObjectDetails(schemaName, uniqueName);

                    if (command == null)
                    {
                        // Returning here also skips the empty-result trace at the end.
                        return null;
                    }

                    DataTable MyTable = command.GetDataTable();
                    // The table name becomes the XML row element, giving PRIMARYKEY rows inside a
                    // PRIMARYKEYS root.
                    MyTable.TableName = VSCacheElementColumnStr;
                    string[] param = { FolderName };
                    try { VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", param)); }
                    catch { }
                    // A table already inside a DataSet cannot be added to a second one, so the
                    // existing DataSet is renamed instead.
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
                    SetDataTableDetailsToVSCache(schemaName, uniqueName, MyTable);
                }

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, e.Message);
                VsaiDB2Trace.FncData(785, 1, e.Message);
                // The wrapped exception keeps the cause and names the object as schema:name.
                throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
            }

            // A null or empty XML string is logged, not rejected.
            if (xmlstring == null || xmlstring.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetXmlDbObjectDetails returned null");
                VsaiDB2Trace.FncData(785, 2, "GetXmlDbObjectDetails returned null");
            }
            // The second argument tells this final-result record apart from the error and
            // empty-result records above.
            VsaiDB2Trace.FncData(785, 3, xmlstring);
            return xmlstring;
        }

    }
}
