/*
 * Subclasses StringWriter only to change the reported encoding, while text still accumulates in
 * the base writer's in-memory buffer.
 */
using System.Text;
using System.Runtime.InteropServices;
namespace IBM.Data.Tools.CommandManagement
{
    [ComVisible(false)]
    public class Utf8StringWriter : System.IO.StringWriter
    {
        /// <summary>
        /// The encoding is only reported; no bytes are produced.
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                return System.Text.Encoding.UTF8;
            }
        }
    }
}
