using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;

using System;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Provider for the Informix engine; the validate key and the feature lists tell the extension
    /// which objects and types it may offer.
    /// </summary>
    public class IfxVSProvider : VSProvider
    {
        public IfxVSProvider() : base()
        {
            VSTrace.SetTraceLevel(VSComponent.VSA_IFX_PROVIDER, TraceLevel.Info);
            UserIDProperty = "User ID";
        }

        public override String GetValidateKey()
        {
            return "Informix";
        }

        #region Overwrite methods

        /// <summary>
        /// Sign up all Informix provider supported features
        /// </summary>
        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER).TraceInfo);
            //Inherit provider features from super class
            base.SignUpFeatureList();

            //base feature list
            ListOfFeatures.SetFeature(ProviderFeature.Function, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Trigger, SupportEnum.Supported);
            ListOfFeatures.SetFeature(ProviderFeature.Procedure, SupportEnum.Supported);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSA_IFX_PROVIDER).TraceInfo);
        }


        /// <summary>
        /// Every enum name from the Informix driver type is first added as not applicable, so types
        /// not yet mapped stay unsupported until the base class marks them.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            // The type is loaded by its full assembly name; if that exact assembly cannot be
            // found, Type.GetType returns null and no names are added.
            Type ifxType = Type.GetType("IBM.Data.Informix.IfxType, IBM.Data.Informix, Version=3.50.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208");
            String[] types = ifxType != null ? Enum.GetNames(ifxType) : null;
            if (types != null)
            {
                foreach (String type in types)
                {
                    //if dbtype not mapped to vsdatatype yet, set the initial value of support to NA
                    ListOfDataTypeFeatures.Add(type, SupportEnum.NA);
                    // The second argument is the length of the type's name, not a column length.
                    ListOfDataTypeInfoInst.Add(type, new VSDataTypeInfo(ConvertToDbType(type), type.Length));
                }
            }

            // This must run after the names are added, since the base initialization works on the
            // lists filled above.
            base.InitializeFeatureList();

            //add the omitted Informix data database/fw type supported
            ListOfDatabaseTypeToDbTypeInst.Add("BYTE", DbType.Binary);
            ListOfDatabaseTypeToFWTypeInst.Add("BYTE", "System.Byte[]");
        }


        #endregion


    }
}
