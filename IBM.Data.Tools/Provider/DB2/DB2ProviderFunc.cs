namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Trace function ids of the DB2 key providers, after the numbers the other functions use.
    /// </summary>
    public enum DB2ProviderFunc
    {
        GET_UNIQUE_KEY_CREATE_DDL = 930
    }
}
