namespace IBM.Data.Tools.Debugger
{
    using System.Globalization;
    using Microsoft.Win32;

    /// <summary>
    /// The font Visual Studio's environment uses, as its font and colour settings keep it in the
    /// user's registry (the Environment Font category of the Visual Studio version the package
    /// registers under). A missing setting throws, and callers keep their own font.
    /// </summary>
    internal static class SettingsUtilities
    {
        private const string EnvironmentFontKey = @"Software\Microsoft\VisualStudio\9.0\FontAndColors\{1F987C00-E7C4-4869-8A17-23FD602268B0}";

        internal static void GetBoldedFontFamilyNameFromRegistry(out string fontFamilyName)
        {
            fontFamilyName = (string)ReadEnvironmentFont("FontName");
        }

        internal static void GetFontSizeFromRegistry(out float fontSize)
        {
            fontSize = System.Convert.ToSingle(ReadEnvironmentFont("FontPointSize"), CultureInfo.InvariantCulture);
        }

        private static object ReadEnvironmentFont(string valueName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(EnvironmentFontKey))
            {
                object value = key == null ? null : key.GetValue(valueName);
                if (value == null)
                    throw new System.InvalidOperationException(EnvironmentFontKey + "\\" + valueName);
                return value;
            }
        }
    }
}
