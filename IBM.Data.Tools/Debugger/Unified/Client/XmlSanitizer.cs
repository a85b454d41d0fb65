namespace IBM.Data.Tools.Debugger.Unified.Client
{
    using System.Text;

    /// <summary>
    /// Makes a report from the session manager loadable as XML: characters that XML 1.0 does not
    /// allow (control characters other than tab, line feed and carriage return, lone surrogates,
    /// U+FFFE and U+FFFF), which a routine's variable values can carry, are dropped.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class XmlSanitizer
    {
        public static string sanitizeXml(string xml)
        {
            if (xml == null)
                return null;
            StringBuilder sanitized = new StringBuilder(xml.Length);
            for (int i = 0; i < xml.Length; i++)
            {
                char c = xml[i];
                if (char.IsHighSurrogate(c) && i + 1 < xml.Length && char.IsLowSurrogate(xml[i + 1]))
                {
                    sanitized.Append(c).Append(xml[++i]);
                }
                else if (c == '\t' || c == '\n' || c == '\r' || (c >= 0x20 && c < 0xD800) || (c > 0xDFFF && c < 0xFFFE))
                {
                    sanitized.Append(c);
                }
            }
            return sanitized.ToString();
        }
    }
}
