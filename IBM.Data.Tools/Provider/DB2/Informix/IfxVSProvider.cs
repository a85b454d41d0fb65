/*
 * Configures the provider for the database server: the constructor sets tracing and the name of
 * the user-ID connection property, SignUpFeatureList adjusts inherited feature support, and
 * InitializeFeatureList registers data types. The data types come from the client library's enum,
 * loaded by reflection, followed by the base registrations and a BYTE mapping.
 */
using System;
using System.Data;
using IBM.Data.DB2;
using System.Xml.Serialization;
using System.Diagnostics;

using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.DataType;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public class IfxVSProvider : VSProvider
    {
        public IfxVSProvider()
        {
            VSTrace.SetTraceLevel(VSComponent.PROVIDER_DB2UDBINFORMIX, TraceLevel.Info);

            //The connection properties
            this.UserIDProperty = "User ID";
        }

        public override string GetValidateKey()
        {
            return "Informix";
        }

        /// <summary>
        /// Overrides the VSProvider base version to determine what the proper values are
        /// for this feature.
        /// </summary>
        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2UDBINFORMIX).TraceInfo);

            // Runs before the changes below, so those are applied on top of the base feature
            // settings.
            base.SignUpFeatureList();

            // Informix is different from DB2 since it does not have a REMARKS column in any of the catalogs.
            // These features need to be adjusted between the the two providers.

            this.ListOfFeatures.SetFeature(ProviderFeature.Table_Get_Comments, SupportEnum.NotSupported);
            this.ListOfFeatures.SetFeature(ProviderFeature.View_Get_Comments, SupportEnum.NotSupported);
            this.ListOfFeatures.SetFeature(ProviderFeature.UDF_Get_Comments, SupportEnum.NotSupported);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.PROVIDER_DB2UDBINFORMIX).TraceInfo);
        }

        protected override void InitializeFeatureList()
        {
            String[] datatypeList = null;
            // Type.GetType with this overload returns null instead of throwing when the assembly
            // cannot be loaded, and then no enum-based types are registered.
            Type ifxTypeEnum = System.Type.GetType("IBM.Data.Informix.IfxType, IBM.Data.Informix, Version=3.50.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208");
            if (ifxTypeEnum != null)
                datatypeList = Enum.GetNames(ifxTypeEnum);

            if (datatypeList != null)
            {
                for (int tmp = 0; tmp < datatypeList.Length; tmp++)
                {
                    string dbType = datatypeList[tmp];
                    this.ListOfDataTypeFeatures.Add(
                       dbType,
                       SupportEnum.Supported
                    );
                    // Each enum member name serves as the key and as the input to ConvertToDbType;
                    // the second argument is the length of the name string itself.
                    this.ListOfDataTypeInfoInst.Add(
                            dbType,
                            new VSDataTypeInfo(ConvertToDbType(dbType), dbType.Length)
                    );
                }
            }

            // The base registrations run after the enum entries, and BYTE is added last to both
            // the DbType map and the framework type-name map.
            base.InitializeFeatureList();
            this.ListOfDatabaseTypeToDbTypeInst.Add("BYTE", DbType.Binary);
            this.ListOfDatabaseTypeToFWTypeInst.Add("BYTE", "System.Byte[]");
        }


    }
}
