/*
 * Kinds of database and project objects; createUniqueFile uses the ToString name for new files,
 * giving e.g. TABLE1.
 */
using System;
using System.Text;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{

    #region ObjectType

    public enum ObjectType
    {
        NONE,
        /// <summary>
        /// getObjectTypeFromString reads back only TABLE, VIEW, UDF, SP, INDEX and TRIGGER; every
        /// other name gives NONE.
        /// </summary>
        TABLE,
        VIEW,
        TRIGGER,
        INDEX,
        SP,
        UDF,
        SCHEMA,
        TABLEUDF,
        SCALARUDF,
        TABLESPACE,
        CONNECTION,
        DATA_ADAPTER,
        WEB_SERVICE,
        CONSTRAINT,
        FOREIGNKEY,
        PRIMARYKEY,
        UNIQUEKEY,
        PRIVILEGETABLE,
        PRIVILEGEROUTINE,
        PRIVILEGEUSER,
        PRIVILEGEGROUP,
        PRIVILEGEVIEW,
        XmlSchema,
        XmlSchemaComponent,
        NA,
    }
	#endregion
}
