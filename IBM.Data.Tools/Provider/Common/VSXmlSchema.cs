/*
 * Provider object for the XML schema repository folder of a connection. The constructor sets type
 * and cache names, the model feature and the schema and name columns used for filtering, then
 * loads the folder's filter. Listing and detail retrieval run tasks obtained from TaskServer
 * through the shared task manager. The customize hooks add any missing REMARKS and KEYSEQ columns
 * so the returned tables share a common shape. GetXmlSchemaComponent reuses the connection's
 * trigger provider and temporarily points its cache element at this object's.
 */
using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

namespace IBM.Data.Tools.Provider.Common
{
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Provider.Package.Common;
    using IBM.Data.Tools.ModelExtension.Common;
    using IBM.Data.Tools.Task.Common;

    public class VSXmlSchema : VSProviderObject<IBM.Data.Tools.BravoZa.IXmlSchema>
    {
        public VSXmlSchema(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.XmlSchema";
            VSCacheElementStr = db2vcxml.ObjectType.XmlSchema.ToString();
            SetModelFeatureType(ModelFeature.XmlSchemas);
            ObjectTypeVal = db2vcxml.ObjectType.XmlSchema;

            // These column names are what the filter uses when it builds the schema and name
            // conditions for this folder.
            SchemaColumnName = "OBJECTSCHEMA";
            NameColumnName = "OBJECTNAME";
            FolderName = CNLS.loadString("Xml Schema Repositrory");

            // Must follow the FolderName assignment, because SetFilterInfo skips its work when the
            // folder name is empty.
            Filter.SetFilterInfo();
        }

        /// <summary>
        /// Looks up the item id of the "/Connection/XmlSchemas" node in the hierarchy, runs the
        /// Refresh command on it, and returns that id. Returns 0 when no hierarchy instance is
        /// available.
        /// </summary>
        public override int AddNodeToTree()
        {
            if (MExtensionFactory.hierInst != null)
            {
                int retval;

                retval = MExtensionFactory.hierInst.GetItemIdFromNodePath("/Connection/XmlSchemas");
                MExtensionFactory.hierInst.ExecuteCommand(retval, new OleCommand(
                        new Guid("5EFC7975-14BC-11cf-9B2B-00AA00573819")
                        , (int)VSConstants.VSStd97CmdID.Refresh
                    ));

                return retval;
            }
            return 0;
        }

        #region Methods

        /// <summary>
        /// Executes given Xml Schema and returns its Result
        /// </summary>
        /// <param name="schemaName"></param>
        /// <param name="uniqueName"></param>
        /// <returns></returns>
        public virtual DataTable ExecuteView(String schemaName, String uniqueName)
        {
            // Both names must be non-empty. The ArgumentException is thrown before the try, so it
            // is not wrapped.
            if ((schemaName == null) || (schemaName.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0))
            {
                throw new System.ArgumentException("ExecuteTable");
            }

            DataTable dt = null;
            try
            {
                TaskServerDataAccess tsda = new TaskServerDataAccess();
                TaskExecuteView detView = tsda.createTaskExecuteView(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
                if (detView != null)
                {
                    string strE;
                    // RunSync returns an array whose first element is cast to a DataSet. Only its
                    // first table is returned. The result is null when no task was created.
                    DataSet dsRS = (DataSet)detView.RunSync(out strE)[0];
                    dt = dsRS.Tables[0];
                }
            }
            catch (Exception e)
            {
                // Any failure while creating or running the task, including a failed cast, is
                // rethrown as VSProviderException carrying the original as its inner exception.
                throw new VSProviderException("Error executing XmlSchema", e);
            }
            return dt;
        }

        /// <summary>
        /// Runs the update task synchronously and returns nothing. Failures surface only as a
        /// VSProviderException.
        /// </summary>
        public virtual void UpdateView(String schemaName, String uniqueName, DataSet dsToUpdate)
        {
            if ((schemaName == null) || (schemaName.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0) ||
                (dsToUpdate == null))
            {
                throw new System.ArgumentException("UpdateTable");
            }
            try
            {
                TaskServerDataAccess tsda = new TaskServerDataAccess();
                TaskUpdateView updView = tsda.createTaskUpdateView(schemaName, uniqueName, dsToUpdate, VSServiceProvider.TaskManagerInst, VsConnectionInst);
                if (updView != null)
                {
                    string strE;
                    updView.RunSync(out strE);
                }
            }
            catch (Exception e)
            {
                throw new VSProviderException("Error updating XmlSchema", e);
            }
        }

        #endregion

        #region GetVS

        protected override TaskGetObjects getGetObjectsTask()
        {
            // Builds a fresh filter bound to this object when none exists or its connection filter
            // info is missing. Otherwise it reloads the existing filter so it reflects current
            // connection settings before the listing task is created.
            if ((Filter == null) ||
                (Filter.DbObjectBase.VsConnectionInst == null) ||
                (Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null))
            {
                Filter = new VSFilter(this);
            }
            else
            {
                Filter.SetFilterInfo();
            }
            return TaskServer.createTaskGetViews(VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(String schemaName, String uniqueName)
        {
            return TaskServer.createTaskGetViewDetails(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

        protected internal override void customizeVSDataTable(ref DataTable dt)
        {
            if (dt == null) throw new System.ArgumentException("customizeVSDataTable");

            // Adds REMARKS only when missing, filling every existing row with a single space. An
            // existing REMARKS column is left untouched.
            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        r["REMARKS"] = " ";
                    }
                }

            }
        }

        protected internal override void customizeVSDataTableDetails(ref DataTable dt)
        {
            if (dt == null) throw new System.ArgumentException("customizeVSDataTable");

            if (dt.Columns["KEYSEQ"] == null)
            {
                // Columns added by name are string-typed, so the -1 written to each row is stored
                // as "-1".
                dt.Columns.Add("KEYSEQ");
                if (dt.Columns["KEYSEQ"] != null)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        r["KEYSEQ"] = -1;
                    }
                }
            }

            if (dt.Columns["REMARKS"] == null)
            {
                dt.Columns.Add("REMARKS");
                if (dt.Columns["REMARKS"] != null)
                {
                    foreach (DataRow r in dt.Rows)
                    {
                        // The details table gets an empty string here, whereas the list table gets
                        // a single space.
                        r["REMARKS"] = "";
                    }
                }
            }
        }
        public override String GetXmlSchemaComponent(String schemaName, String uniqueName)
        {
            if ((schemaName == null) || (schemaName.Length == 0) ||
                (uniqueName == null) || (uniqueName.Length == 0))
            {
                throw new System.ArgumentException("GetTriggers");
            }

            // Borrows the trigger provider. Setting its cache element to this object's value makes
            // its detail lookup work under the XML schema cache element.
            VSTrigger trigObjProvider = VsConnectionInst.TriggerObjectProvider;

            String prevCacheElementStr = trigObjProvider.VSCacheElementStr;
            trigObjProvider.VSCacheElementStr = VSCacheElementStr;
            try
            {
                return trigObjProvider.GetXmlDbObjectDetails(schemaName, uniqueName);
            }
            finally
            {
                // Restores the trigger provider's own cache element even when the lookup throws,
                // so later trigger calls are not affected.
                trigObjProvider.VSCacheElementStr = prevCacheElementStr;
            }
        }

        #endregion
    }
}
