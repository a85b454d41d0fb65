/*
 * Fetches unique-key details for one table as XML. It returns the cached string when present;
 * otherwise it runs the task from getGetObjectDetailsTask via the base class. The table is wrapped
 * in a UNIQUEKEYS DataSet, serialised, and cached. Any failure is wrapped in a
 * VSProviderException, and an empty result is traced but returned.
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
    public class VSUniqueKey : VSProviderObjectBase<IUniqueKey>
    {
        public VSUniqueKey(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.UniqueKey";
            VSCacheElementColumnStr = ObjectType.UNIQUEKEY.ToString();
            ObjectTypeVal = ObjectType.UNIQUEKEY;
            // Unique keys are cached under the owning table, matched on TABSCHEMA and TABNAME.
            VSCacheElementStr = ObjectType.TABLE.ToString();
            SchemaColumnName = "TABSCHEMA";
            NameColumnName = "TABNAME";
             FolderName = CNLS.loadString("UniqueKeysFolder");
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            return TaskServer.createTaskGetUniqueKeys(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        public override string GetXmlDbObjectDetails(string schemaName, string uniqueName)
        {
            string xmlstring = null;
            try
            {
                xmlstring = GetStringDetailsFromVSCache(schemaName, uniqueName);

                // Only null is a miss; an empty cached string is returned without a query.
                if (xmlstring == null)
                {
                    string[] param1 = { FolderName, schemaName + "." + uniqueName, this.VsConnectionInst.DataConn.ConnectionName };
                    // A failing progress message is ignored so the fetch continues.
                    try { VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("GettingDetailsFromDatabase", param1)); }
                    catch { }

                    VSCommand command = GetDbObjectDetails(schemaName, uniqueName);

                    if (command == null)
                    {
                        // This early return skips the empty-result trace below.
                        return null;
                    }

                    DataTable MyTable = command.GetDataTable();
                    // The table name becomes the XML row element, giving UNIQUEKEY rows in a
                    // UNIQUEKEYS root.
                    MyTable.TableName = VSCacheElementColumnStr;

                    string[] param = { FolderName };
                    try { VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("TaskRetrievedFromDatabase", param)); }
                    catch { }

                    // Because a DataTable can have only one DataSet, an existing owner is renamed
                    // instead of adding the table to a new set.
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
                VsaiDB2Trace.FncData(786, 1, e.Message);
                // The message names the object as schema:name and keeps the cause as the inner
                // exception.
                throw new VSProviderException("GetDataReaderDbObjectDetails failed: " + schemaName + ":" + uniqueName, e);
            }

            // An empty result is logged but still handed back.
            if (xmlstring == null || xmlstring.Length == 0)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "GetXmlDbObjectDetails returned null");
                VsaiDB2Trace.FncData(786, 2, "GetXmlDbObjectDetails returned null");
            }
            // The second argument marks this as the final-result record, distinct from the error
            // and empty-result records.
            VsaiDB2Trace.FncData(786, 3, xmlstring);
            return xmlstring;
        }

    }
}
