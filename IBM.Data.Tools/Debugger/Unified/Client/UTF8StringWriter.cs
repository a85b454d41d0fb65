/*
 * A StringWriter whose Encoding reports UTF-8 instead of UTF-16, so an XmlWriter writing into it
 * declares UTF-8.
 */
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
  [ComVisible(false)]
  public class UTF8StringWriter: StringWriter 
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
