/*
 * Creates the DB2 connection-string builder for a VSConnection. The base class receives the
 * connection, then the builder instance is replaced with a DB2ConnectionStringBuilder and the
 * connection is stored again in VsConnectionInst.
 */
using System;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools;
using System.Data.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Parser.Common;
using IBM.Data.Tools.DevTool.Common;
using IBM.Data.Tools.DevTool.Database;
using IBM.Data.Tools.DevTool.Table;
using IBM.Data.Tools.Appmgr.Common;
using IBM.Data.Tools.Property;
using System.Data.OleDb;
using IBM.Data.Tools.Connection.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DevTool;
using IBM.Data.Tools.DevTool.ExportPane.Common;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using IBM.Data.Tools.Utilities;
using System.Drawing.Design;


namespace IBM.Data.Tools.Provider.DB2
{
    public class VSConnectionStringBuilderDB2 : VSConnectionStringBuilder
    {
        public VSConnectionStringBuilderDB2(VSConnection vsConn)
            : base(vsConn)
        {
            // The trace message is written on every construction whenever error tracing is enabled
            // for GUI_DIALOGS; it does not depend on the value of vsConn.
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.GUI_DIALOGS).TraceError, "ArgumentException: vsConn");     
            DbConnectionStringBuilderInst = new DB2ConnectionStringBuilder();
            VsConnectionInst = vsConn;
        }
    }
}
