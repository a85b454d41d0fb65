/*
 * Privilege providers share one abstract base that configures nothing itself. Each subclass sets
 * the cache strings, object type and, where needed, key columns for its own privilege kind. The
 * table, view and routine variants key rows by schema and name columns and rely on the inherited
 * tasks. The user and group variants set a cache element, model feature and folder, and override
 * getGetObjectsTask to build their list task. Most constructors swallow setup exceptions, leaving
 * any fields not yet assigned at their base values.
 */
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Task.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Provider.Package.Common;
using IBM.Data.Tools;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Sets no fields, so a subclass must supply the cache strings and object type.
    /// </summary>
    public abstract class VSPrivilege : VSProviderObjectBase<IPrivilege>
    {
        public VSPrivilege(VSConnection vsConnection)
            : base(vsConnection)
        {

        }

    }

    public class VSPrivilegeTable : VSPrivilege
    {
        public VSPrivilegeTable(VSConnection vsConnection)
            : base(vsConnection)
        {
            VSCacheElementColumnStr = ObjectType.PRIVILEGETABLE.ToString();
            ObjectTypeVal = ObjectType.PRIVILEGETABLE;
            SchemaColumnName = "TABSCHEMA";
            NameColumnName = "TABNAME";
        }
    }

    public class VSPrivilegeView : VSPrivilege
    {
        public VSPrivilegeView(VSConnection vsConnection)
            : base(vsConnection)
        {
            try
            {
                VSCacheElementColumnStr = ObjectType.PRIVILEGEVIEW.ToString();
                ObjectTypeVal = ObjectType.PRIVILEGEVIEW;
                SchemaColumnName = "TABSCHEMA";
                NameColumnName = "TABNAME";
            }
            catch { }
        }
    }

    public class VSPrivilegeRoutine : VSPrivilege
    {
        public VSPrivilegeRoutine(VSConnection vsConnection)
            : base(vsConnection)
        {
            try
            {
                ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Privilege";
                VSCacheElementColumnStr = ObjectType.PRIVILEGEVIEW.ToString();
                ObjectTypeVal = ObjectType.PRIVILEGEROUTINE;
                // Routine privileges are matched on PROCSCHEMA and SPECIFICNAME instead of the
                // table columns the other variants use.
                SchemaColumnName = "PROCSCHEMA";
                NameColumnName = "SPECIFICNAME";
            }
            catch { }

        }
    }

    public class PrivilegeUser : VSPrivilege
    {
        public PrivilegeUser(VSConnection vsConnection)
            : base(vsConnection)
        {
            try
            {
                ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Privilege";
                // The element and column strings are identical here, unlike the table-scoped
                // providers.
                VSCacheElementStr = ObjectType.PRIVILEGEUSER.ToString();
                VSCacheElementColumnStr = ObjectType.PRIVILEGEUSER.ToString();
                ObjectTypeVal = ObjectType.PRIVILEGEUSER;
                SetModelFeatureType(ModelFeature.Priviledge_User);
                FolderName = CNLS.loadString("Priviledge_user_folderName");
            }
            catch { }
        }

        /// <summary>
        /// Overrides the list-level task rather than the per-object details task the table, view
        /// and routine variants would use.
        /// </summary>
        protected override TaskGetObjects getGetObjectsTask()
        {
         return TaskServer.createTaskGetPrivUsers(VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }
    }

    public class PrivilegeGroup : VSPrivilege
    {
        public PrivilegeGroup(VSConnection vsConnection)
            : base(vsConnection)
        {
            try
            {
                ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.Privilege";
                VSCacheElementStr = ObjectType.PRIVILEGEGROUP.ToString();
                VSCacheElementColumnStr = ObjectType.PRIVILEGEGROUP.ToString();
                ObjectTypeVal = ObjectType.PRIVILEGEGROUP;
                SetModelFeatureType(ModelFeature.Priviledge_Group);
                FolderName = CNLS.loadString("Priviledge_group_folderName");
            }
            catch { }
        }
        
        /// <summary>
        /// Supplies the group list task from the same task server and connection as the user
        /// variant.
        /// </summary>
        protected override TaskGetObjects getGetObjectsTask()
        {
            return TaskServer.createTaskGetPrivGroups(VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }
    }
}
