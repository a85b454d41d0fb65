namespace IBM.Data.Tools.ddl
{
    /// <summary>
    /// An on/off value of the script options (e.g. &lt;ScriptOptions errors="on"/&gt;) and the
    /// text the script gives it.
    /// </summary>
    public static class BoolSwitch
    {
        public const bool ON = true;

        public static string decode(bool value)
        {
            return value ? "on" : "off";
        }
    }
}
