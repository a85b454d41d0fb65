/*
 * Lists the database platform versions a connection can carry; each member's value equals its
 * version number.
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
    public enum DbPlatformVersion
    {
        /// <summary>
        /// The default value, which getPlatformNameAndVersion returns when the connection has no
        /// version attribute.
        /// </summary>
        NONE = 0,
        DB_VERSION_5 = 5,
        DB_VERSION_6 = 6,
        DB_VERSION_7 = 7,
        DB_VERSION_8 = 8,
        DB_VERSION_9 = 9
    }
}
