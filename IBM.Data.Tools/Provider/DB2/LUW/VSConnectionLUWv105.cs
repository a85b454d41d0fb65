/*
 * Sets up a connection for a later LUW server level by running the full v97 initialization and
 * then installing its own procedure, function, table and view folder providers and a
 * VSDataTypeLUWv105 data-type handler.
 */
using IBM.Data.Tools.Provider.Common;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;
using EnvDTE;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using System.Windows.Forms;
using System.Resources;
using IBM.Data.Tools.Provider.DB2;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    public class VSConnectionLUWv105 : VSConnectionLUWv97
    {

        public VSConnectionLUWv105() : base()
        {

        }

        public override void InitializeConnection(VSProvider vsProvider, System.Data.Common.DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV105).TraceInfo);
            // Base setup must come first; the assignments after it replace the providers the base
            // chain installed.
            base.InitializeConnection(vsProvider, dbConnection);
            procFolderProvider = new ProcedureLUWv105(this);
            funcFolderProvider = new FunctionLUWv105(this);
            tablesFolderProvider = new TableLUWv105(this);
            viewsFolderProvider = new ViewLUWv105(this);
            VsDataTypeInst = new VSDataTypeLUWv105(this);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSCONNECTIONLUWV105).TraceInfo);
        }

        

    }
}
