/*
 * Builds on the inherited connection setup. Each override runs the base version first and then
 * changes only a few things: it replaces the data connection, the procedure handler and the schema
 * handler, and it adds XML to the data-type features.
 */
using System.Collections.Generic;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;


namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /// <summary>
    /// Connection for iSeries version 7.2
    /// </summary>
    public class VSConnectionIv72 : VSConnectionIv61
    {
        /// <summary>
        /// constructor
        /// </summary>
        public VSConnectionIv72()
        {
        }

        /// <summary>
        /// InitializeConnection
        /// </summary>
        /// <param name="vsProvider">vsProvider</param>
        /// <param name="dbConnection">dbConnection</param>
        public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            // The base call comes first, so the three assignments below replace whatever the
            // inherited setup stored in these fields.
            base.InitializeConnection(vsProvider, dbConnection);
            DataConn = new DataConnI(this, "AS", "07.02.0000");
            procFolderProvider = new ProcedureIv71(this);
            schemaObjectProvider = new SchemaI61(this);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        /// <summary>
        /// Sign Up Feature List
        /// </summary>
        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            // No feature is changed here, so the feature list stays exactly as the base class
            // built it.
            base.SignUpFeatureList();
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }

        /// <summary>
        /// Initialize Feature List
        /// </summary>
        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
            // The base list is built first, so the XML entry added below comes after anything the
            // base set up or removed.
            base.InitializeFeatureList();

            // xml available

            try
            {
                // If Add throws, the empty catch swallows the exception, and the trace exit below
                // still runs.
                ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_XML, SupportEnum.SUPPORTED);
            }
            catch
            {
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderDb2iSQL).TraceInfo);
        }



    }

 }
