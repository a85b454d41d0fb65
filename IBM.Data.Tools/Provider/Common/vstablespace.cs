/*
 * Lists the tablespaces of a connection, refreshing or recreating the filter before each list task
 * is built. Constructor setup errors are ignored.
 */
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using System.Security.Principal;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSTablespace : VSProviderObjectBase<ITablespace>
    {
        public VSTablespace(VSConnection vsConnection)
            : base(vsConnection)
        {
            // Any exception here leaves later fields at their base-class values.
            try
            {
                ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Tablespace";
                VSCacheElementStr = ObjectType.TABLESPACE.ToString();
                ObjectTypeVal = ObjectType.TABLESPACE;
                FolderName = CNLS.loadString("TablespacesFolder");
                SetModelFeatureType(ModelFeature.Tablespaces);

            }
            catch { }
        }

        protected override TaskGetObjects getGetObjectsTask()
        {
            // A new VSFilter is made when the filter, its connection, or that connection's filter
            // info is null. Otherwise SetFilterInfo refreshes the existing filter before the task
            // is created.
            if ((this.Filter == null) || (this.Filter.DbObjectBase.VsConnectionInst == null) || (this.Filter.DbObjectBase.VsConnectionInst.ConnFilterInfo == null))
                this.Filter = new VSFilter(this);
            else
                this.Filter.SetFilterInfo();
            return TaskServer.createTaskGetTablespaces(VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }
    }
}
