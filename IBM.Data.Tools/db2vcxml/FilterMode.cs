/*
 * Lists the ways a filter's elements can be joined, which Filter.Mode and
 * FilterCollection.GetConjunction return.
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
    public enum FilterMode
    {
        /// <summary>
        /// NONE has value 0, so it is the default of any FilterMode that has not been set.
        /// </summary>
        NONE,
        AND,
        OR
    }
}
