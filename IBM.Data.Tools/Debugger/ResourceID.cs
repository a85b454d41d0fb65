/*
 * Holds a resource id and loads its text through CNLS only when first needed, keeping the result
 * for later calls. ToString and the implicit string conversion return this text, and FormatString
 * uses it as a String.Format pattern.
 */
using System;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Debugger
{
  [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class ResourceID
  {
    public ResourceID(string id)
    {
      this.m_loaded = false;
      this.m_id = id;
      this.m_string = null;
    } //  ctor

    public string LoadString()
    {
      // The flag, not a null check, marks the load as done, so a null string is kept and CNLS is
      // called once.
      if (m_loaded == false)
      {
        m_string = CNLS.loadString(m_id);
        m_loaded = true;
      }
      return m_string;    
    } //  LoadString()

    public override string ToString()
    {
      return this.LoadString();
    } //  ToString()

   public static implicit operator String(ResourceID resourceId)
    {
      // The conversion calls ToString, so converting a null ResourceID throws
      // NullReferenceException.
      return resourceId.ToString();
    } //  operator String()

    internal System.String FormatString(object[] args)
    {
      System.String formatString = this.LoadString();

      // Placeholders such as "{0}" are filled from args; a pattern naming more arguments than
      // given throws FormatException.
      return System.String.Format(formatString, args);
    } //  FormatString()

    private bool m_loaded;
    private string m_id;
    private string m_string;
  }
}
