/*
 * A StringWriter whose Encoding reports UTF-8 rather than the base UTF-16, so XmlWriter output
 * declares UTF-8.
 */
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
    [ComVisible(false)]
    public class UTF8StringWriter : StringWriter
    {
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }
    }
}
