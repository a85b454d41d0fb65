namespace IBM.Data.Tools.Provider.DB2.zSeries
{
  using System.Data.Common;
  using IBM.Data.Tools.Extension.Common;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.DB2;

  /// <summary>
  /// Connection for version 6 servers, with its own procedure, function and key handling.
  /// </summary>
  public class VSConnectionZv6 : VSConnectionZ
  {
    public VSConnectionZv6()
      : base()
    {
    }

    /// <summary>
    /// Creates the DataConn object
    /// </summary>
    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PLUG_PROVIDER_VSCONNECTION).TraceInfo);
      // Must run first: the assignments below replace providers and DataConn that the base sets
      // up.
      base.InitializeConnection(vsProvider, dbConnection);
      
      //override the procedure folder and function folder providers
      this.procFolderProvider = new ProcedureZv6(this);
      this.funcFolderProvider = new FunctionZv6(this);

      //override primary and unique keys as we do not allow deletes of a PK or UK in v6
      this.primaryKeysObjectProvider = new PrimaryKeyZv6(this);
      this.uniqueKeysObjectProvider = new UniqueKeyZv6(this);

      // The version string passed here identifies the server level to DataConnZ.
      this.DataConn = new DataConnZ(this, "DB2", "06.00");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PLUG_PROVIDER_VSCONNECTION).TraceInfo);
    }
  } //VSConnectionZv6

  public class VSConnectionZv7 : VSConnectionZ
  {
    public VSConnectionZv7()
      : base()
    {
    }

    /// <summary>
    /// Creates the DataConn object
    /// </summary>
    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2PLUG_PROVIDER_VSCONNECTION).TraceInfo);
      base.InitializeConnection(vsProvider, dbConnection);

      this.DataConn = new DataConnZ(this, "DB2", "07.00");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2PLUG_PROVIDER_VSCONNECTION).TraceInfo);
    }

    /// <summary>
    /// SignUpFeatureList - Signs up the features that are not already signed up
    /// </summary>
    public override void SignUpFeatureList()
    {
      // Base features are signed up first so these two settings take effect after them.
      base.SignUpFeatureList();
      this.ListOfFeatures.SetFeature(ProviderFeature.PKEY_CHANGEABLE_CONSTRAINTS, SupportEnum.ALWAYS);
      this.ListOfFeatures.SetFeature(ProviderFeature.VALUES_FUNCTION, SupportEnum.ALWAYS);

    }
  } //VSConnectionZv7

}
