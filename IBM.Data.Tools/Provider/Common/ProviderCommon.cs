namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Values handed from one provider call to a later one: the schema and procedure last split by
    /// the identifier converter, the ones a result set folder was asked for, the password kept for
    /// the next connection and the filter options of the add-connection dialog.
    /// </summary>
    public static class ProviderCommon
    {
        public static string SchemaNameHack;
        public static string SpNameHack;
        public static string SchemaForRSHack;
        public static string SpNameForRSHack;
        public static string PasswordHack;
        public static FilterInfo AddConnfilterOptions;
    }
}
