/*
 * Holds a resource id and loads its string through CNLS on first use, caching it; ToString, the
 * string conversion and FormatString all go through that cached load.
 */
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Debugger
{
  [ComVisible(false)]
  public class ResourceID
  {
    public ResourceID(string id)
    {
      m_loaded = false;
      m_id=id;
      m_string=null;
    }

    public string LoadString()
    {
      // A flag is tested rather than null, so a null result is cached too and not reloaded.
      if(!m_loaded)
      {
        m_string = IBM.Data.Tools.Utilities.Common.CNLS.loadString(m_id);
        m_loaded = true;

      }
      return m_string;
    }

    public override string ToString()
    {
      return LoadString();
    }

    public static implicit operator string(ResourceID conv_type_in)
    {
      return conv_type_in.ToString();
    }

    internal string FormatString(object [] p)
    {
      string text = LoadString();
      return string.Format(text,p);
    }
    
    bool   m_loaded;
    string m_id;
    string m_string;
  }
}
