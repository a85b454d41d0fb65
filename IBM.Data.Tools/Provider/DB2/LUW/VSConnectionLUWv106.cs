/*
 * Extends the v105 connection only in its data-type feature list, marking VARBINARY and BINARY as
 * supported after the base list is built. Connection setup is delegated unchanged, so the
 * providers and data-type handler are those of v105.
 */
using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.Provider.DB2;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using System;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// Connection for DB2 LUW version 10.6, adding the BINARY and VARBINARY data types
    /// </summary>
    public class VSConnectionLUWv106 : VSConnectionLUWv105
    {
        public VSConnectionLUWv106()
            : base()
        {
        }

        public override void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV106).TraceInfo);

            // Nothing is replaced after the base call; tracing is the only added work.
            base.InitializeConnection(vsProvider, dbConnection);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV106).TraceInfo);
        }

        protected override void InitializeFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV106).TraceInfo);
            base.InitializeFeatureList();

            // The list is filled by the base call; if it is still null, the binary types are not
            // added and no error is raised.
            if (ListOfDataTypeFeatures != null)
            {
                try
                {
                    // Both adds share one try block: if the first throws, for example on an
                    // existing key, BINARY is skipped too and the error is only traced.
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_VARBINARY, SupportEnum.Support);
                    ListOfDataTypeFeatures.Add(VSDataType.SQL_TYPE_BINARY, SupportEnum.Support);
                }
                catch (Exception exc)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV8).TraceError,
                             "InitializeFeatureList -> VSConnectionLUWv106.cs\r\n" + exc.Message +
                            "\r\n" + exc.StackTrace);
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV106).TraceInfo);
        }
    }
}
