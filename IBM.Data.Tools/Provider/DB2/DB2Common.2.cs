/*
 * Declares DB2Common, a public class in the provider namespace with no fields, methods or
 * constructors of its own. The using directives bring in the provider, tools and forms namespaces,
 * but nothing in the class refers to them.
 */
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
    public class DB2Common
    {



    }
}
