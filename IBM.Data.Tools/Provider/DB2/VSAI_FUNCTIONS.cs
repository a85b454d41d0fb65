namespace IBM.Data.Tools.Provider.DB2
{
    /// <summary>
    /// Trace function ids of VSConnectionDB2, after the numbers the other functions use.
    /// </summary>
    public enum VSAI_FUNCTIONS
    {
        VS_CONNDB2_INITIALIZECONN = 910,
        VS_CONNDB2_INIT_FEATURE,
        VS_CONNDB2_SETPARAMTYPE,
        VS_CONNDB2_GETCASTASSTRINGFORTYPE
    }
}
