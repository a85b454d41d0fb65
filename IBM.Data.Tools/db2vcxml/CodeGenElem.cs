/*
 * Lists five code generation names: DB2_OBJECTS and DRAGGED_COLUMNS are plurals paired with
 * DB2_OBJECT and DRAGGED_COLUMN, and OBJECT_CLASS stands alone.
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
    public enum CodeGenElem
    {
        DB2_OBJECTS,
        DB2_OBJECT,
        OBJECT_CLASS,
        DRAGGED_COLUMNS,
        DRAGGED_COLUMN
    }
}
