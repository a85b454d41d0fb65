/*
 * Holds one member, db2look, in lower case, so its ToString text is exactly db2look.
 */
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;
using System.Drawing.Design;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vcxml
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true)]
    public enum DB2Utils
    {
        db2look
    }
}
