/*
 * Sets up the V5R4 IBM i connection on top of VSConnectionI. Initialization runs the base setup
 * first, then installs a DataConnI for "AS" at "05.04.0000" and a ProcedureIv54 procedure
 * provider. The feature sign-up and the data type feature list also start from the base results
 * and then adjust a few entries, so each base call must stay ahead of the changes that follow it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class VSConnectionIv54 : VSConnectionI
    {
        
        public VSConnectionIv54()
        {
        }
       
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch((int)VSComponent.VSProviderDb2iSQL).TraceInfo);
            // The two assignments below come after the base call, so these are the values left in
            // place once initialization returns.
            base.InitializeConnection(vsProvider, dbConnection);
            // keep here the dataConn instance specific to this bugger of Iseries
            // due to iseries strings
            DataConn = new DataConnI(this, "AS", "05.04.0000");

            procFolderProvider = new ProcedureIv54(this);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch((int)VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        /// <summary>
        /// signup all features supported by database and the grade of Support
        /// </summary>
        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch((int)VSComponent.VSProviderDb2iSQL).TraceInfo);

            // The SetFeature calls after this override whatever the base recorded for the same
            // features.
            base.SignUpFeatureList();
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_NEXTVALUE_FOR, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_PREVVALUE_FOR, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_GENERATED_COLUMNS, SupportEnum.NOT_SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_TABLE_TEMPORARY, SupportEnum.SUPPORTED);
            ListOfFeatures.SetFeature(ProviderFeature.SUPPORTS_DROP_VIEW_RESTRICTIVE, SupportEnum.SUPPORTED);
                
            VSTrace.ExitIf(VSTrace.GetTraceSwitch((int)VSComponent.VSProviderDb2iSQL).TraceInfo);
        }


        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch((int)VSComponent.VSProviderDb2iSQL).TraceInfo);
            base.InitializeFeatureList();

            // Adjustments are made only when the base produced a non-empty list; a null or empty
            // list is left as it is.
            if (ListOfDataTypeFeatures != null && ListOfDataTypeFeatures.Count != 0)
            {
                // Any exception from Add or Remove is swallowed. If Add throws, Remove is skipped
                // and the list keeps its base contents.
                try
                {
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_VARBINARY, SupportEnum.SUPPORTED);
                    ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BIGSERIAL);
                }
                catch
                {
                }
            
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch((int)VSComponent.VSProviderDb2iSQL).TraceInfo);
        }
    }
}
