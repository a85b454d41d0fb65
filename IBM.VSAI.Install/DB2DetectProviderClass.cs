namespace IBM.VSAI.Install
{
    using System.Runtime.InteropServices;
    using DbProvidersEnum.Name;// for DB2

    /// <summary>
    /// The fixed GUID is the COM identity setup uses to find this detector, so changing it breaks
    /// existing registrations.
    /// </summary>
    [Guid("49921198-B717-4ea7-8D45-80CCC1867264")]
    public class DB2DetectProviderClass : IBM.VSAI.Install.DetectProviderClass
    {
        public bool isProviderInstalled()
        {
            string piInvariantName = null;
            DbProvidersEnum db2Provider = new DbProvidersEnum();
            // First of all, we will check the DB2 .Net Provider
            piInvariantName = "IBM.Data.DB2";
            // The main provider is accepted at any version; the alternative is tried only when it
            // is absent.
            if (!db2Provider.CheckProvider(piInvariantName))
            {
                // Second Way, we will check the Informix Provider
                piInvariantName = "IBM.Data.Informix";
                // The alternative provider counts only at this exact version string.
                if (!db2Provider.CheckProvider(piInvariantName, "3.0.0.2"))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
