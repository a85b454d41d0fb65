/*
 * Registers XML schema components as a detail object type, keyed by OBJSCHEMA and OBJNAME rather
 * than table columns. It supplies a details task built by TaskServer from the schema, name, task
 * manager and connection. Unlike the other providers shown, it derives from VSProviderObject.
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
    public class VSXmlSchemaCompoent : VSProviderObject<IXmlSchemaComponent>
    {
        public VSXmlSchemaCompoent(VSConnection vsConnection)
            : base(vsConnection)
        {
            ObjectModelTypeNameStr = "IBM.Data.Tools.BravoZa.XmlSchemaComponent";
            VSCacheElementColumnStr = ObjectType.XmlSchemaComponent.ToString();
            ObjectTypeVal = ObjectType.XmlSchemaComponent;
            // These column names, not TABSCHEMA and TABNAME, locate the object's schema and name
            // in result rows.
            SchemaColumnName = "OBJSCHEMA";
            NameColumnName = "OBJNAME";
            FolderName = CNLS.loadString("XMLSCHEMACOMPONENT");
        }

        protected override TaskGetObjectDetails getGetObjectDetailsTask(string schemaName, string uniqueName)
        {
            return TaskServer.createTaskGetTriggers(schemaName, uniqueName, VSServiceProvider.TaskManagerInst, VsConnectionInst);
        }

    }
}
