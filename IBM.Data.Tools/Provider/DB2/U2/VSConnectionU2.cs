using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using IBM.Data.DB2;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2.U2
{
  [AssociatedFile("DB2U2Connection", "ConnectionList", ".dlg", "")]
  [AssociatedFile("DB2U2Settings", "Settings", ".dlg", "")]
#if V91_Offering
  [ExportConnection("9.1.0")]
  [ExportConnectionProperties(typeof(U2ConnectionPropertyProvider), "ConnectionPropertyProviderExtension")]
#else
  [ExportConnection("9.0.0")]
  [ExportConnectionProperties(typeof(Package.Common.VSConnectionProperties), "DB2ConnectionPropertyProviderExtension")]
#endif
  [ExportDataSourceInformation(typeof(Package.Common.DB2DataSourceInformation))]
  public sealed class VSConnectionU2 : VSConnectionDB2
  {
    bool iFile = false;

    public bool IsU2File
    {
        get { return iFile; }
        set { iFile = value; }
    }

    public override string CurrentSchema
    {
        get
        {
            return  DataConn.UserName;
        }
        set
        {
            try
            {
                VSConnectionStringBuilder cbs = CreateVSConnectionStringBuilder();
                cbs.DbConnectionStringBuilderInst.ConnectionString = DataConn.ConnString;
                base.CurrentSchema = (string)cbs.DbConnectionStringBuilderInst["CurrentSchema"];
            }
            catch
            {
                base.CurrentSchema = DataConn.UserName;
            }
        }
    }
    
    public VSConnectionU2()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo,"VSConnectionU2::VSConnectionU2()");
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo,"VSConnectionU2::VSConnectionU2()");
    }

    public override void InitializeConnection(VSProvider vsProvider, DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo,"VSConnectionU2::InitializeConnection()");
      base.InitializeConnection(vsProvider, dbConnection);

      tablesFolderProvider = new TableU2(this);
      viewsFolderProvider = new ViewU2(this);
      procFolderProvider = new ProcedureU2(this);
      funcFolderProvider = new FunctionU2(this);
      indexObjectProvider = new IndexU2(this);
      triggerObjectProvider = new TriggerU2(this);
      schemaObjectProvider = new SchemaU2(this);
      tablespaceObjectProvider = new TablespaceU2(this);
      primaryKeysObjectProvider = new PrimaryKeyU2(this);
      uniqueKeysObjectProvider = new UniqueKeyU2(this);
      foreignKeysObjectProvider = new ForeignKeyU2(this);
      constraintsObjectProvider = new ConstraintU2(this);
      privilegeUserObjectProvider = new PrivilegeUserU2(this);
      privilegeGroupObjectProvider = new PrivilegeGroupU2(this);
      privilegeTableObjectProvider = new PrivilegeTableU2(this);
      privilegeViewObjectProvider = new PrivilegeViewU2(this);
      privilegeRoutineObjectProvider = new PrivilegeRoutineU2(this);

      bool openedHere = false;
      if (DbConnectionInst.State != ConnectionState.Open)
      {
          DbConnectionInst.Open();
          openedHere = true;
      }

      // Once the connection is open, the server type can be set.
      DataConn = new DataConnU2(this,
          ((DB2Connection)DbConnectionInst).ServerType,
          ((DB2Connection)DbConnectionInst).ServerVersion);

      if (openedHere)
      {
          DbConnectionInst.Close();
      }

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::InitializeConnection()");
    }

    public override void SignUpFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::SignUpFeatureList()");
      base.SignUpFeatureList();
      ListOfFeatures.SetFeature(ProviderFeature.ServerNameNeeded, SupportEnum.No);
      ListOfFeatures.SetFeature(ProviderFeature.DataSnapShotKeysetDriven, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.GetFolderNamesInvisible, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.InvisibleFolders, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.ExtendedInvisibleFolders, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.DataSnapShotKeysetDriven, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.SetCurrentSchema, SupportEnum.No);
      ListOfFeatures.SetFeature(ProviderFeature.CustomizeObjectUsingDDL, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.AlterObjectUsingDDL, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.Dynamic, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.CreateObjectUsingDDL, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.DataTypeFromMetaData, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.DataInserterRequired, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.DataChangePlanScanOptimal, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.DataChangeExecution, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.ParserRequired, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.FastDelete, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.DatabaseRunnerRequired, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.SupportBinaryData, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.SupportBLOB, SupportEnum.Yes);
      ListOfFeatures.SetFeature(ProviderFeature.GetFolderNamesInvisible, SupportEnum.Yes);

      ListOfModelFeatures.SetFeature(ModelFeature.PrimaryKey, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.Index, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.PKColumn, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.PKReference, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.UniqueKeyColumn, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.UniqueKeyReference, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.DataType, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.UniqueKey, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.Constraint, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.View, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.Trigger, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.Function, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.StoredProcedure, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.ForeignKey, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.ForeignKeyColumn, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.ForeignKeyReference, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.TableColumn, SupportEnum.Yes);
      ListOfModelFeatures.SetFeature(ModelFeature.Schema, SupportEnum.Yes);


      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::SignUpFeatureList()");
    }
    protected override void InitializeFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::InitializeFeatureList()");
      base.InitializeFeatureList();

      if (ListOfDataTypeFeatures != null && ListOfDataTypeFeatures.Count > 0)
      {
          try
          {
            ListOfDataTypeFeatures.Remove("ROWID");
            ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_BINARY);
            ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_LONGVARBINARY);
            ListOfDataTypeFeatures.Remove(VSDataType.SQL_TYPE_VARBINARY);
            ListOfDataTypeFeatures.Remove("DATALINK");
            ListOfDataTypeFeatures.Remove("XML");
            ListOfDataTypeFeatures.Remove("BIGINT");
            ListOfDataTypeFeatures.Remove("CLOB");
            ListOfDataTypeFeatures.Remove("BLOB");
            ListOfDataTypeFeatures.Remove("DBCLOB");
            ListOfDataTypeFeatures.Remove("GRAPHIC");
            ListOfDataTypeFeatures.Remove("VARGRAPHIC");
          }
          catch
          { }
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::InitializeFeatureList()");
    }

    public override string AddConnection(FilterInfo filterInfo)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::AddConnection()");

      if(filterInfo == null)
          throw new System.ArgumentException("AddConnection");

        string connString;
        try
        {
          connString = base.AddConnection(filterInfo);
          SchemaObjectProvider.GetDataReaderDbObject();
        }
        catch (Exception e)
        {
            throw new VSConnectionException("Could not add connection to VSCache", e);
        }
        if (connString == null || connString.Length == 0)
            throw new VSConnectionException("Could not add connection to VSCache");

       VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.ProviderDB2).TraceInfo, "VSConnectionU2::AddConnection()");
       return connString;
    }

  }
}
