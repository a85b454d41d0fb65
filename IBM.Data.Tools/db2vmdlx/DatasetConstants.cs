/*
 * Declares a single public string constant whose value is its own name, so other code can refer to
 * that key through this class.
 */
using System;
using System.Data.OleDb;
using System.Data.Common;

using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcutl;

using IBM.Data.Tools.db2vcnui;
using System.Windows.Forms;


namespace IBM.Data.Tools.db2vmdlx
{
    public class DatasetConstants
    {
        public const String DDLOUTPUT = "DDLOUTPUT";
    }
}
