/*
 * Lists the schemas of a connection. Before each list task is built, the provider's filter is
 * either recreated or refreshed. Constructor setup errors are swallowed.
 */
using System.Security.Principal;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSSchema : VSProviderObjectBase<ISchema>
    {
        public VSSchema(VSConnection vsConnection)
            : base(vsConnection)
        {
            // If any assignment throws, the remaining fields keep their base values.
            try
            {
                ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Schema";
                VSCacheElementStr = ObjectType.SCHEMA.ToString();
                ObjectTypeVal = ObjectType.SCHEMA;
                FolderName = CNLS.loadString("SchemasFolder");
                SetModelFeatureType(ModelFeature.Schema);
            }
            catch { }
        }

        protected override TaskGetObjects getGetObjectsTask()
        {
            // A missing filter, a filter without a connection, or a connection without filter info
            // gets a new VSFilter. Otherwise the existing filter reloads its settings with
            // SetFilterInfo.
            if ((this.Filter == null) || (this.Filter.DbObjectBase.VsConnectionInst == null) || (this.Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null))
                this.Filter = new VSFilter(this);
            else
                this.Filter.SetFilterInfo();
            return TaskServer.createTaskGetSchemas(VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }
    }
}
