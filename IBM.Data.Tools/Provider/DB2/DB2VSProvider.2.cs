/*
 * Adapts the IBM DB2 data provider to the shared VSProvider base. It fills stored-procedure
 * commands that deploy, redeploy or remove a DADX web service, update a group password, or start
 * and stop the hosting application; each public SetupParams method calls an internal Inputs helper
 * first and then appends its output parameters. Feature checks read one bit set from the static
 * DB2ConnPool. CreateConnection derives a platform and version key from an open DB2Connection and
 * asks VSConnectionManager for the matching shell connection. It also builds DB2 data adapters and
 * command builders, inspects DB2Exception error lists, and starts the DB2 administration batch
 * tools from toolbar button handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using IBM.Data.Tools;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Common;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.DB2Wizard;
using IBM.Data.Tools.Provider.DB2.DB2DataExpress.Common;
using IBM.Data.Tools.NTExtra;
using IBM.Data.DB2;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Data;

using EnvDTE;

namespace IBM.Data.Tools.Provider.DB2
{
  /// <summary>
  /// DB2 specific implementation of the VSProvider.
  /// These classes take care of the differences between the various DBMS types and provide the common interface that VS understands. You
  /// only need to fill the required functionality that is unique to the DBMS: list of datatypes, quoted identifiers, support CLI functionality.
  /// </summary>
  public partial class DB2VSProvider : VSProvider
  {
    /// <summary>
    /// Static, so one instance is shared by every provider object; InitializeFeatureList creates it
    /// only while it is still null. The feature checks below call static DB2ConnPool members rather
    /// than this instance.
    /// </summary>
    private static DB2ConnPool db2ConnPool;

    #region DB2 Provider specific implementation

    #region DB2 Provider IBM Web Service
    /// <summary>
    /// Setup DB2 Provider Create Web Service request parameters.
    /// </summary>
    /// <param name="dadxFileName">DADX File Name.</param>
    /// <param name="dadxContent">DADX File content.</param>
    /// <param name="vsConn">VS Connection.</param>
    /// <param name="vsCmd">VS Command.</param>
    public override void SetupParams_IBMWSDeploy(string dadxFileName, string dadxContent, VSConnection vsConn, ref VSCommand vsCmd)
    {

      // The helper sets CommandText and adds the inputs; the url, outmsg and outrc outputs are
      // appended after them, so the helper must run first. If the helper cannot parse the server
      // name it throws, and no outputs are added.
      this.SetupParams_IBMWSDeployInputs(dadxFileName, dadxContent, vsConn, ref vsCmd); 
      // @url      varchar(512) 	Output 	URL of the web service 
      DB2Parameter url = new DB2Parameter("url", DB2Type.VarChar, 512);
      url.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(url);
      // @outmsg   varchar(250) 	Output 	Error message 
      DB2Parameter outmsg = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
      outmsg.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outmsg);
      // @outRC    integer 	Output 	Return code 
      DB2Parameter outRC = new DB2Parameter("outrc", DB2Type.Integer);
      outRC.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outRC);
    }
    /// <summary>
    /// Parameters is never cleared here, so the command should arrive with an empty collection;
    /// otherwise earlier parameters stay ahead of these.
    /// </summary>
    internal void SetupParams_IBMWSDeployInputs(string dadxFileName, string dadxContent, VSConnection vsConn, ref VSCommand vsCmd)
    {
      vsCmd.DbCommandInst.CommandText = "db2eas.createdadxwebservice";
      // @filename 	  char(100) 	Input	  The name of the file 
      DB2Parameter filename = new DB2Parameter("filename", DB2Type.VarChar, 100);
      filename.Direction = ParameterDirection.Input;
      // The extension is appended here, so callers pass the bare name: "orders" is sent as
      // "orders.dadx". The delete and redeploy helpers send the name unchanged.
      filename.Value = dadxFileName + ".dadx";
      vsCmd.DbCommandInst.Parameters.Add(filename);
      // @content  clob(1M) 	Input  
      DB2Parameter content = new DB2Parameter("content", DB2Type.Clob, 1048576);
      content.Direction = ParameterDirection.Input;
      content.Value = dadxContent;
      vsCmd.DbCommandInst.Parameters.Add(content);
      // @dbname   char(8) 	Input 	(LUW) The db name     (ZOS) location name  
      DB2Parameter dbname = new DB2Parameter("dbname", DB2Type.VarChar, 8);
      dbname.Direction = ParameterDirection.Input;
      // On the "LUW" or "UW" platforms the alias is sent as typed; on any other platform it is
      // uppercased, so "sample" goes out as "SAMPLE".
      if (vsConn.DataConn.DbPlatformName == "LUW" || vsConn.DataConn.DbPlatformName == "UW")
        dbname.Value = vsConn.DataConn.DatabaseAliasName;
      else
        dbname.Value = vsConn.DataConn.DatabaseAliasName.ToUpper();

      vsCmd.DbCommandInst.Parameters.Add(dbname);
      // @uid      userid 	Input 	The authorization ID. 
      DB2Parameter uid = new DB2Parameter("uid", DB2Type.VarChar, 128);
      uid.Direction = ParameterDirection.Input;
      uid.Value = vsConn.DataConn.UserName;
      vsCmd.DbCommandInst.Parameters.Add(uid);
      // @pwd      varbinary 	Input 	The encrypted password 
      DB2Parameter pwd = new DB2Parameter("pwd", DB2Type.VarBinary, 128);
      pwd.Direction = ParameterDirection.Input;
      byte[] sessionkey = null;
      // The connection password is not added as a parameter itself; only the byte array that
      // DB2Crypto.EncryptPassword returns through its out argument is bound to pwd.
      DB2Crypto.EncryptPassword(vsConn.DataConn.Password, out sessionkey);
      pwd.Value = sessionkey;
      vsCmd.DbCommandInst.Parameters.Add(pwd);
      // @server   char(50) 	Input 	the host name, WLM DSN Enterprise Application - default: current host name 
      if (vsConn.DataConn.ServerName.IndexOf(":") >= 0) 
      { 
        // A "host:port" server name is split on the colon, e.g. "dbhost:50001" gives server
        // "dbhost" and port "50001".
        string[] tmp = vsConn.DataConn.ServerName.Split(new char[] { ':' });
        // If the split does not yield exactly two parts, or either part fails
        // DB2StringHelper.IsValidToken, the method throws ArgumentException;
        // "a:b:c" has three parts and takes this exit.
        if (tmp == null) 
          throw new ArgumentException("SetupParams_IBMWSDeploy");
        if (tmp.Length != 2) 
          throw new ArgumentException("SetupParams_IBMWSDeploy");
        if (!DB2StringHelper.IsValidToken(tmp[0])) 
          throw new ArgumentException("SetupParams_IBMWSDeploy");
        if (!DB2StringHelper.IsValidToken(tmp[1])) 
          throw new ArgumentException("SetupParams_IBMWSDeploy");
        DB2Parameter server = new DB2Parameter("server", DB2Type.VarChar, 50);
        server.Direction = ParameterDirection.Input;
        server.Value = tmp[0];
        vsCmd.DbCommandInst.Parameters.Add(server);
        // @port     integer 	Input 	(Linux/Windows) the port number. (zOS) the name of the DSN Enterprise Application 
        DB2Parameter port = new DB2Parameter("port", DB2Type.Integer);
        port.Direction = ParameterDirection.Input;
        // The port text from the split is assigned as a string to an Integer parameter, so it is
        // the provider that turns it into a number when the command runs.
        port.Value = tmp[1];
        vsCmd.DbCommandInst.Parameters.Add(port);
      }
      else
      {
        // Without a colon the whole ServerName becomes the server value.
        DB2Parameter server = new DB2Parameter("server", DB2Type.VarChar, 50);
        server.Direction = ParameterDirection.Input;
        server.Value = vsConn.DataConn.ServerName;
        vsCmd.DbCommandInst.Parameters.Add(server);
        // @port     integer 	Input 	(Linux/Windows) the port number. (zOS) the name of the DSN Enterprise Application 
        DB2Parameter port = new DB2Parameter("port", DB2Type.Integer);
        port.Direction = ParameterDirection.Input;
        // With no port in the server name, the fixed value 50000 is always sent.
        port.Value = 50000;
        vsCmd.DbCommandInst.Parameters.Add(port);
      }
    }

    /// <summary>
    /// Setup DB2 Provider Update Password request parameters.
    /// </summary>
    /// <param name="group">group</param>
    /// <param name="pwd">Pwd.</param>
    /// <param name="vsConn">VS Connection.</param>
    /// <param name="vsCmd">VS Command.</param>
    public override void SetupParams_IBMWSUpdatePwd(string group, string pwd, VSConnection vsConn, ref VSCommand vsCmd)
    {
      // Inputs come from the helper; outmsg and outrc follow them in the collection.
      SetupParams_IBMWSUpdatePwdInputs(group, pwd, vsConn, ref vsCmd);
      // @outmsg   varchar(250) 	Output 	Error message 
      DB2Parameter outmsg = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
      outmsg.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outmsg);
      // @outRC    integer 	Output 	Return code 
      DB2Parameter outRC = new DB2Parameter("outrc", DB2Type.Integer);
      outRC.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outRC);
    }
    /// <summary>
    /// Adds only the group and password inputs; CommandText is not touched here, so it must already
    /// name the intended procedure when this runs.
    /// </summary>
    internal void SetupParams_IBMWSUpdatePwdInputs(string group, string pwd, VSConnection vsConn, ref VSCommand vsCmd)
    {
      // @group    char(50) 	Input 	group name. 
      DB2Parameter grp = new DB2Parameter("group", DB2Type.VarChar, 50);
      grp.Direction = ParameterDirection.Input;
      grp.Value = group;
      vsCmd.DbCommandInst.Parameters.Add(grp);
      // @password char(18) 	Input 	The password 
      DB2Parameter p = new DB2Parameter("password", DB2Type.VarChar, 18);
      p.Direction = ParameterDirection.Input;
      p.Value = pwd;
      vsCmd.DbCommandInst.Parameters.Add(p);
    }

    /// <summary>
    /// Setup DB2 Provider STOP DB2 DWC App request.
    /// </summary>
    /// <param name="vsCmd">VS Command.</param>
    public override void SetupParams_IBMWSStopApp(ref VSCommand vsCmd)
    {
      // Unlike the deploy helpers, the stop and start setups clear the parameter collection first,
      // so a command can be reused for either call. The application name is always
      // "DB2WebServices".
      vsCmd.DbCommandInst.CommandText = "db2eas.app";
      //@appname          128             input     name of the application
      //@operation        5               input     value of "start" or "stop"
      // @outmsg   varchar(250) 	Output 	Error message 
      // @outRC    integer 	Output 	Return code 
      vsCmd.DbCommandInst.Parameters.Clear();
      DB2Parameter appname = new DB2Parameter("appname", DB2Type.VarChar, 128);
      appname.Direction = ParameterDirection.Input;
      appname.Value = "DB2WebServices";
      vsCmd.DbCommandInst.Parameters.Add(appname);
      // A size of 5 holds both "start" and "stop"; this value is the only difference from
      // SetupParams_IBMWSStartApp.
      DB2Parameter action = new DB2Parameter("operation", DB2Type.VarChar, 5);
      action.Direction = ParameterDirection.Input;
      action.Value = "stop";
      vsCmd.DbCommandInst.Parameters.Add(action);
      // @outmsg   varchar(250) 	Output 	Error message 
      DB2Parameter outmsg = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
      outmsg.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outmsg);
      // @outRC    integer 	Output 	Return code 
      DB2Parameter outRC = new DB2Parameter("outrc", DB2Type.Integer);
      outRC.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outRC);
    }

    /// <summary>
    /// Setup DB2 Provider START DB2 DWC App request.
    /// </summary>
    /// <param name="vsCmd">VS Command.</param>
    public override void SetupParams_IBMWSStartApp(ref VSCommand vsCmd)
    {
      // Same procedure and parameter layout as the stop request; only the operation value differs.
      vsCmd.DbCommandInst.CommandText = "db2eas.app";
      //@appname          128             input     name of the application
      //@operation        5               input     value of "start" or "stop"
      // @outmsg   varchar(250) 	Output 	Error message 
      // @outRC    integer 	Output 	Return code 
      vsCmd.DbCommandInst.Parameters.Clear();
      DB2Parameter appname = new DB2Parameter("appname", DB2Type.VarChar, 128);
      appname.Direction = ParameterDirection.Input;
      appname.Value = "DB2WebServices";
      vsCmd.DbCommandInst.Parameters.Add(appname);
      // "start" fits the 5-character operation parameter exactly.
      DB2Parameter action = new DB2Parameter("operation", DB2Type.VarChar, 5);
      action.Direction = ParameterDirection.Input;
      action.Value = "start";
      vsCmd.DbCommandInst.Parameters.Add(action);
      // @outmsg   varchar(250) 	Output 	Error message 
      DB2Parameter outmsg = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
      outmsg.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outmsg);
      // @outRC    integer 	Output 	Return code 
      DB2Parameter outRC = new DB2Parameter("outrc", DB2Type.Integer);
      outRC.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outRC);
    }

    #endregion
    #region DB2 Provider Redeploy IBM Web Service
    /// <summary>
    /// Setup DB2 Provider Remove Web Service request parameters.
    /// </summary>
    /// <param name="dadxFileName">DADX File Name.</param>
    /// <param name="group">Group name.</param>
    /// <param name="vsConn">VS Connection.</param>
    /// <param name="vsCmd">VS Command.</param>
    public override void SetupParams_IBMWSDelete(string dadxFileName, string group, VSConnection vsConn, ref VSCommand vsCmd)
    {
      // The helper sets CommandText and adds group and filename; the two outputs follow. There is
      // no url output here, unlike deploy and redeploy.
      this.SetupParams_IBMWSDeleteInputs(dadxFileName, group, vsConn, ref vsCmd); 
      // @outmsg   varchar(250) 	Output 	Error message 
      DB2Parameter outmsg = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
      outmsg.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outmsg);
      // @outRC    integer 	Output 	Return code 
      DB2Parameter outRC = new DB2Parameter("outrc", DB2Type.Integer);
      outRC.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outRC);
    }
    /// <summary>
    /// Like the deploy helper, it does not clear Parameters, so it expects a command without
    /// earlier parameters.
    /// </summary>
    internal void SetupParams_IBMWSDeleteInputs(string dadxFileName, string group, VSConnection vsConn, ref VSCommand vsCmd)
    {
      vsCmd.DbCommandInst.CommandText = "db2eas.removedadxwebservice";
      // @group    char(50) 	Input 	group name. 
      DB2Parameter grp = new DB2Parameter("group", DB2Type.VarChar, 50);
      grp.Direction = ParameterDirection.Input;
      grp.Value = group;
      vsCmd.DbCommandInst.Parameters.Add(grp);
      // @filename  char(100) 	Input 	The name of the file 
      DB2Parameter filename = new DB2Parameter("filename", DB2Type.VarChar, 100);
      filename.Direction = ParameterDirection.Input;
      // The file name is sent exactly as given, so the caller must include any ".dadx" extension,
      // whereas the deploy helper adds one.
      filename.Value = dadxFileName;
      vsCmd.DbCommandInst.Parameters.Add(filename);
    }
    /// <summary>
    /// Setup DB2 Provider Redeploy Web Service request parameters.
    /// </summary>
    /// <param name="dadxFileName">DADX File Name.</param>
    /// <param name="dadxContent">DADX File content.</param>
    /// <param name="group">Group name.</param>
    /// <param name="vsConn">VS Connection.</param>
    /// <param name="vsCmd">VS Command.</param>
    public override void SetupParams_IBMWSRedeploy(string dadxFileName, string dadxContent, string group, VSConnection vsConn, ref VSCommand vsCmd)
    {
      // Inputs are group, filename and content. The url, outmsg and outrc outputs come after them,
      // in the same order as for deploy.
      SetupParams_IBMWSRedeployInputs(dadxFileName, dadxContent, group, vsConn, ref vsCmd);
      // @url varchar(512) output
      DB2Parameter url = new DB2Parameter("url", DB2Type.VarChar, 512);
      url.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(url);
      // @outmsg   varchar(250) 	Output 	Error message 
      DB2Parameter outmsg = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
      outmsg.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outmsg);
      // @outRC    integer 	Output 	Return code 
      DB2Parameter outRC = new DB2Parameter("outrc", DB2Type.Integer);
      outRC.Direction = ParameterDirection.Output;
      vsCmd.DbCommandInst.Parameters.Add(outRC);
    }
    internal void SetupParams_IBMWSRedeployInputs(string dadxFileName, string dadxContent, string group, VSConnection vsConn, ref VSCommand vsCmd)
    {
      // No database, user, password, server or port parameters are added here, unlike the deploy
      // request.
      vsCmd.DbCommandInst.CommandText = "db2eas.replacedadxwebservice";
      // @group    char(50) 	Input 	group name. 
      DB2Parameter grp = new DB2Parameter("group", DB2Type.VarChar, 50);
      grp.Direction = ParameterDirection.Input;
      grp.Value = group;
      vsCmd.DbCommandInst.Parameters.Add(grp);
      // @filename 	  char(100) 	Input	  The name of the file 
      DB2Parameter filename = new DB2Parameter("filename", DB2Type.VarChar, 100);
      filename.Direction = ParameterDirection.Input;
      filename.Value = dadxFileName;
      vsCmd.DbCommandInst.Parameters.Add(filename);
      // @content  clob(1M) 	Input  
      DB2Parameter content = new DB2Parameter("content", DB2Type.Clob, 1048576);
      content.Direction = ParameterDirection.Input;
      content.Value = dadxContent;
      vsCmd.DbCommandInst.Parameters.Add(content);
    }


    #endregion
    #region DBMS vendor feature information

    /// <summary>
    /// Returns the key used to validate this provider.
    /// </summary>
    public override string GetValidateKey()
    {
      // Always returns the same constant key.
      return "DB2";
    }

		/// <summary>
		/// Signs all the Provider specific features that we support into the ListOfFeatures.
		/// </summary>
    public override void SignUpFeatureList()
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceInfo);
      // Base features are registered first, so the settings below are added on top of, or replace,
      // whatever the base class set.
      base.SignUpFeatureList();

      // EnumerateDatabases is signed up only when the pool flags include PROV_IS_DBDISCOVERY; the
      // routine-signature and parameter-mode features are always supported.
      if (this.DbDiscoverySupport())
        ListOfFeatures.SetFeature(ProviderFeature.EnumerateDatabases, SupportEnum.Supported);

      //Routines
      ListOfFeatures.SetFeature(ProviderFeature.RoutineSignatureCommands, SupportEnum.Supported);

      // Parameters
      ListOfFeatures.SetFeature(ProviderFeature.SPParameter_ParameterMode, SupportEnum.Supported);

      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceInfo);
    }
    
    /// <summary>
    /// Checks if Provider supports enumeration functionality
    /// </summary>
    /// <returns>true if the Provider supports enumeration of DBMS objects</returns>
    public override bool DbEnumerationSupport()
    {
      // The flags are fetched once for the trace line below and again for the test.
      try
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
        // Masks the flags with PROV_IS_DBMAN; e.g. flags holding PROV_IS_DBMAN and PROV_IS_FAST
        // make this return true, and so does DbDirectConnectSupport.
        if ((DB2ConnPool.GetProvFunc() & ProvFunc.PROV_IS_DBMAN) == ProvFunc.PROV_IS_DBMAN) {
		  return true;
        }
		

        return false;
      }
      catch
      {
        // An exception while reading or testing the flags inside the try yields false.
        return false;
      }
    }
    /// <summary>
    /// Checks if Provider supports direct connections functionality
    /// </summary>
    /// <returns>true if the Provider supports direct connections to DBMS objects</returns>
    public override bool DbDirectConnectSupport()
    {
      bool ret = false;
      try
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
        // Only the PROV_IS_FAST bit decides the result; an exception inside the try leaves ret at
        // its initial false.
        if ((DB2ConnPool.GetProvFunc() & ProvFunc.PROV_IS_FAST) == ProvFunc.PROV_IS_FAST)
          ret = true;
        else
          ret = false;
      }
      catch
      {
      }
      return ret;
    }


    /// <summary>
    /// Checks if Provider supports discovering database objects and enumerating connections on the backend server.
    /// </summary>
    /// <returns><b>true</b> if the Provider supports enumerating the connections.</returns>
    public override bool DbDiscoverySupport()
    {
      bool ret = false;
      try
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
        // Tests PROV_IS_DBDISCOVERY, the same bit SignUpFeatureList relies on for
        // EnumerateDatabases.
        if ((DB2ConnPool.GetProvFunc() & ProvFunc.PROV_IS_DBDISCOVERY) == ProvFunc.PROV_IS_DBDISCOVERY)
          ret = true;
        else
          ret = false;
      }
      catch
      {
      }
      return ret;
    }

    /// <summary>
    /// Checks if Provider supports create/drop database functionality.
    /// </summary>
    /// <returns><b>true</b> if the Provider supports create and drop database.</returns>
    public override bool DbCreateDropDbSupport()
    {
      bool ret = false;
      try
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
        // Tests PROV_IS_CATALOG; a failure inside the try leaves the result false.
        if ((DB2ConnPool.GetProvFunc() & ProvFunc.PROV_IS_CATALOG) == ProvFunc.PROV_IS_CATALOG)
          ret = true;
        else
          ret = false;
      }
      catch
      {
      }
      return ret;
    }
    #endregion

    #region DB2 Provider Core functionality

		/// <summary>
		/// Creates the connection and returns a VSConnection object created via VSProvider.GetConnection.
		/// </summary>
		/// <param name="dbConnection">DBMS specific connection (DB2Connection, SQLConnection, etc.)</param>
		/// <returns>Returns shell connection object through VSProvider.GetConnection.</returns>
		/// <remarks>
		/// <p>
		/// The key is a concatenation of server type and the version, with the FixPack info stripped off the version.
		/// This class then uses VSConnectionManager to obtain the connection for this DBMS and version.
		/// </p>
		/// </remarks>
    public override VSConnection CreateConnection(DbConnection dbConnection)
    {
      VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceInfo);

      // Null and non-DB2 connections are rejected with ArgumentException before anything is
      // opened.
      if (dbConnection == null)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProvider).TraceError,
          "CreateConnection: DbConnection is null");
        throw new ArgumentException("CreateConnection: DbConnection is null");
      }

      DB2Connection conn = dbConnection as DB2Connection;
      if (conn == null)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
         "CreateConnection: Could not cast DbConnection to DB2Connection");
        throw new ArgumentException("CreateConnection: Could not cast DbConnection to DB2Connection");
      }

      VSConnection vsCon = null;
      bool openedHere = false;
      try
      {
        // The connection is opened only when it is closed, and openedHere records that, so the
        // finally block closes only what this method opened and a caller's open connection stays
        // open.
        if (conn.State == ConnectionState.Closed)
        {
          conn.Open();
          openedHere = true;
        }
          
        // pick up FixPack info for DB2/zOS
        string dbPlatformName = conn.ServerType;
        string dbServerVersion = conn.ServerVersion;

        // A null or empty ServerType or ServerVersion raises CreateConnectionException; being
        // inside the try, it is caught below and wrapped in a second CreateConnectionException.
        if (dbPlatformName == null)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
            "Could not get ServerType from DB2Connection");
          throw new CreateConnectionException("Could not get ServerType from DB2Connection");

        }
        if (dbPlatformName.Length == 0)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
            "Could not get ServerType from DB2Connection");
          throw new CreateConnectionException("Could not get ServerType from DB2Connection");
        }

        if (dbServerVersion == null)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
            "Could not get ServerVersion from DB2Connection");
          throw new CreateConnectionException("Could not get ServerVersion from DB2Connection");
        }
        if (dbServerVersion.Length == 0)
        {
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
            "Could not get ServerVersion from DB2Connection");
          throw new CreateConnectionException("Could not get ServerVersion from DB2Connection");
        }

        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          dbServerVersion);

        // Everything from the last dot on is removed, e.g. version "09.07.0002" becomes "09.07". A
        // version with no dot is used unchanged.
        if (dbServerVersion.LastIndexOf(".") != -1)
        {
          dbServerVersion = dbServerVersion.Substring(0, dbServerVersion.LastIndexOf("."));
          // strip off FixPack info
          VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
            "FixPack info on version stripped:" + dbServerVersion);
        }

        // The key is the platform name, an underscore and the trimmed version, e.g. ServerType
        // "PLAT" with version "09.07.0002" gives "PLAT_09.07".
        vsCon = VSConnectionManager.GetManager().GetConnection(dbPlatformName + "_" + dbServerVersion,
         this, conn);
      }
      catch (Exception exc)
      {
        // Every failure in the try, including the checks above and errors from Open or the
        // manager, is rethrown as CreateConnectionException with the original as its inner
        // exception.
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          "Could not create VSConnection:" + base.ExtensionName + dbConnection.ToString());
        throw new CreateConnectionException("Could not create VSConnection:" +
          base.ExtensionName + dbConnection.ToString(), exc);
      }
      finally
      {
        // Runs on both success and failure, so a connection opened here never stays open after
        // this method.
        if (openedHere)
          conn.Close();
      }

      // A manager that returns null without throwing is also reported as
      // CreateConnectionException.
      if (vsCon == null)
      {
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceError,
          "Could not create VSConnection:" + base.ExtensionName + dbConnection.ToString());
        throw new CreateConnectionException("Could not create VSConnection:" +
          base.ExtensionName + dbConnection.ToString());
      }
      VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceInfo);

      return vsCon;
    }

		/// <summary>
		/// Creates the connection and returns a VSConnection object created via VSProvider.GetConnection.
		/// </summary>
		/// <param name="dbConnection">DBMS specific connection (DB2Connection, SQLConnection, etc.)</param>
		/// <param name="filterInfo">Filter information.</param>
		/// <returns>Returns shell connection object, or null if the connection could not be created.</returns>
    public override VSConnection CreateConnection(DbConnection dbConnection, FilterInfo filterInfo)
    {
      VSConnection vsCon = null;
      try
      {
        // filterInfo is not passed on, and every exception from the single-argument overload is
        // swallowed, so callers must treat a null result as failure.
        vsCon = CreateConnection(dbConnection); 
      }
      catch (Exception) {};
      
      return vsCon;
    }

    #endregion

    #region DB2 Provider-specific DBMS commands

		/// <summary>
		/// Initialize Feature Lists
		/// </summary>
    protected override void InitializeFeatureList() 
    {
      string[] names;
      Array values;

      // Creates the shared static pool on first use; later calls and other instances reuse it.
      if (db2ConnPool == null)
        db2ConnPool = new DB2ConnPool();

      // Type.GetType loads the enum by its full assembly-qualified name, so this needs that exact
      // assembly identity to resolve.
      names = DB2Type.GetNames(Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"));
              
      if (names != null) 
      {
        foreach (String name in names)
        {
          // The comparison is on the uppercased name, so "Invalid" in any case is skipped in this
          // loop only.
          if (String.Compare(name.ToUpper(), "INVALID") == 0)
            continue;
          ListOfDataTypeFeatures.Add(name.ToUpper(), SupportEnum.Supported);
          // Keys are stored uppercased. The type info pairs the converted DbType with the length
          // of the enum name itself, e.g. "VarChar" gives length 7.
          ListOfDataTypeInfoInst.Add(name.ToUpper(),
            new VSDataTypeInfo(ConvertToDbType(name), name.Length));
        }

        values = DB2Type.GetValues(Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"));
    
        // i walks names in step with values, which relies on both arrays coming back in the same
        // member order; here "Invalid" is not skipped, so its name and value are added too.
        int i = 0;
        // The guard keeps a second initialization from adding the same keys again.
        if (ListOfDatabaseTypeToDbTypeAsObjectInst.Count == 0)
        {
          foreach (Object value in values)
            ListOfDatabaseTypeToDbTypeAsObjectInst.Add(names[i++].ToUpper(), value);

          // Adds SQL spellings that are not enum member names, mapping each to an existing
          // DB2Type, e.g. "DOUBLE PRECISION" to DB2Type.Double.
          ListOfDatabaseTypeToDbTypeAsObjectInst.Add("CHARACTER", DB2Type.Char);
          ListOfDatabaseTypeToDbTypeAsObjectInst.Add("CHARACTER VARYING", DB2Type.VarChar);
          ListOfDatabaseTypeToDbTypeAsObjectInst.Add("GRAPHIC VARYING", DB2Type.VarGraphic);
          ListOfDatabaseTypeToDbTypeAsObjectInst.Add("DOUBLE PRECISION", DB2Type.Double);
        }
      }
      // The base initialization runs only after the DB2 lists have been filled.
      base.InitializeFeatureList();
    }
		/// <summary>
		/// Converts DB2 native type description to the System.Data.Common.DbType
		/// </summary>
		/// <param name="dbType">Native DB2 Type description, like VARCHAR, CHAR, DATE</param>
		/// <returns>A DB2Type TypeCode</returns>
    public override DbType ConvertToDbType(string dbType)
    {
      VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2Provider).TraceInfo,
        "DB2VSProvider.ConvertToDbType():" + dbType);
      DB2Type odbtype;
      
      // Null and empty names throw ArgumentException before any parsing.
      if (dbType == null)
        throw new ArgumentException("ConvertToDbType");
      if (dbType.Length == 0)
        throw new ArgumentException("ConvertToDbType");

      odbtype = DB2Type.Invalid;
              
      try
      {
        // The last argument makes Enum.Parse ignore case, so "varchar" and "VARCHAR" both give
        // DB2Type.VarChar.
        object o =
          DB2Type.Parse(Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"), dbType, true);
        if (o != null)
          odbtype = (DB2Type)o;
      }
      catch (Exception exc) 
      {
        // Names that are not DB2Type members, such as "CHARACTER VARYING", make Parse throw, and
        // that exception is wrapped in VSDataTypeException.
        throw new VSDataTypeException("Could not ConvertToDb2Type", exc);
      }

      // Return the DbType the provider maps the parsed type to.
      DB2Parameter db2Param = new DB2Parameter();
      db2Param.DB2Type = odbtype;
      return db2Param.DbType;
    }

		/// <summary>
		/// Creates the DBMS specific DataAdapter that hooks up with appropriate DBMS provider. DbDataAdapter usually is created
		/// off a DbCommand which is the SelectCommand.
		/// </summary>
		/// <param name="vsSelectCommand">Opened connection to the DBMS.</param>
		/// <returns>Returns shell data adapter from VSConnection.CreateDataAdapter.</returns>
    public override VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
    {
      // The cast requires the command to be a DB2Command; any other DbCommand throws
      // InvalidCastException.
      DbDataAdapter da = new DB2DataAdapter((DB2Command)vsSelectCommand.DbCommandInst);

      return new VSDataAdapter(da, this); 
    }

		/// <summary>
		/// Creates the DBMS specific DataAdapter that hooks up with appropriate DBMS provider. DbDataAdapter usually is created
		/// off a DbCommand which is the SelectCommand. This functionality also sets all the command objects (Insert, Update, Delete)
		/// from a command builder.
		/// </summary>
		/// <param name="vsSelectCommand">Opened connection to the DBMS.</param>
		/// <returns>Returns shell data adapter from VSConnection.CreateDataAdapter.</returns>
    public override VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
    {
      if (vsSelectCommand == null)
        throw new ArgumentException("CreateDASetAllCommands");

      VSDataAdapter vsDA = CreateDataAdapter(vsSelectCommand);
      // The builder is attached to the new adapter and produces its statements from that adapter's
      // select command.
      DB2CommandBuilder cmdBuilder = new DB2CommandBuilder((DB2DataAdapter)vsDA.DbDataAdapterInst); 
		
			// Update, insert and delete commands are all requested from the builder here; the
			// single-command variants below request only one of them.
			vsDA.DbDataAdapterInst.UpdateCommand = cmdBuilder.GetUpdateCommand();
			vsDA.DbDataAdapterInst.InsertCommand = cmdBuilder.GetInsertCommand();
			vsDA.DbDataAdapterInst.DeleteCommand = cmdBuilder.GetDeleteCommand();

      return vsDA;
    }
    public virtual  VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
    {
      if (vsSelectCommand == null)
        throw new ArgumentException("CreateDASetInsertCommand");

      VSDataAdapter vsDA = CreateDataAdapter(vsSelectCommand);
      DB2CommandBuilder cmdBuilder = new DB2CommandBuilder((DB2DataAdapter)vsDA.DbDataAdapterInst); 

			// Only InsertCommand is set; the update and delete commands are left unset.
			vsDA.DbDataAdapterInst.InsertCommand = cmdBuilder.GetInsertCommand();

      return vsDA;
    }
    public override VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
    {
      if (vsSelectCommand == null)
        throw new ArgumentException("CreateDASetDeleteCommand");

      VSDataAdapter vsDA = CreateDataAdapter(vsSelectCommand);
      DB2CommandBuilder cmdBuilder = new DB2CommandBuilder((DB2DataAdapter)vsDA.DbDataAdapterInst); 

			// Only DeleteCommand is set on the new adapter.
			vsDA.DbDataAdapterInst.DeleteCommand = cmdBuilder.GetDeleteCommand();

      return vsDA;
    }
    public virtual  VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
    {
      if (vsSelectCommand == null)
        throw new ArgumentException("CreateDASetUpdateCommand");

      VSDataAdapter vsDA = CreateDataAdapter(vsSelectCommand);
      DB2CommandBuilder cmdBuilder = new DB2CommandBuilder((DB2DataAdapter)vsDA.DbDataAdapterInst); 
			
			// Only UpdateCommand is set on the new adapter.
			vsDA.DbDataAdapterInst.UpdateCommand = cmdBuilder.GetUpdateCommand();

      return vsDA;
    }

		/// <summary>
		/// Derives parameter info into the DbCommand.Parameters collection in the input.
		/// </summary>
		/// <param name="vsCmd">DB2Command, SQLCommand, etc. with stored procedure name as DbCommand.CommandName or DbCommand.CommandText.</param>
    public override void DeriveParameters(ref VSCommand vsCmd)
    {
      // A null command or a null inner command throws ArgumentException.
      if (vsCmd == null)
        throw new ArgumentException("DeriveResultSets");
      if (vsCmd.DbCommandInst == null)
        throw new ArgumentException("DeriveResultSets");

      DB2Command cmd = vsCmd.DbCommandInst as DB2Command;
      // A command that is not a DB2Command is left unchanged, without an error.
      if (cmd == null)
        return;

      // Fills cmd.Parameters in place, which changes the same command object the caller holds.
      DB2CommandBuilder.DeriveParameters(cmd);
    }

    /// <summary>
    /// Creates a Database of the Provider specific DBMS server.
    /// </summary>
    /// <param name="dbName">Database name as a string</param>
    public override void CreateDatabase(string dbName)
    {
      if (dbName == null)
        throw new  ArgumentException("CreateDatabase");
      if (dbName.Length == 0)
        throw new  ArgumentException("CreateDatabase");



    }

    /// <summary>
    /// Drops a Database of the Provider specific DBMS server.
    /// </summary>
    /// <param name="dbName">Database name as a string</param>
    public override void DropDatabase(string dbName)
    {
      if (dbName == null)
        throw new  ArgumentException("DropDatabase");
      if (dbName.Length == 0)
        throw new  ArgumentException("DropDatabase");

    
    }

    /// <summary>
    /// Checks whether the exception is a DB2 authentication failure.
    /// </summary>
    /// <param name="exp">The exception to check.</param>
    public override bool IsPasswordError(Exception exp)
    {
      bool retFlag = false;

      try
      {
        // A non-DB2 or null exception is rethrown inside the try and caught by the empty catch, so
        // the method returns false for it.
        DB2Exception db2Exc = exp as DB2Exception;
        if (db2Exc == null)
          throw exp;

        for (int i = 0; i < db2Exc.Errors.Count; i++)
        {
          // Each entry's SQLState is trimmed before it is compared with "08001"; entries that do
          // not match are skipped.
          if ((String.Compare(db2Exc.Errors[i].SQLState.Trim(), "08001") != 0))
            continue;
          // An entry counts only when its native error is also -30082; the first such entry sets
          // the result and ends the loop.
          if (db2Exc.Errors[i].NativeError != -30082)
			      continue;
          retFlag = true;
          break;
        }
      }
      catch{}
      // Any exception inside the try, such as a null SQLState, leaves the result false.
      return retFlag;  
    }

		/// <summary>
		/// Determine the DbException type
		/// </summary>
		/// <param name="exp">The exception the check.</param>
		/// <param name="dbMessage">The database exception information if any.</param>
		/// <returns>true is the exception is a DbException(db2), false otherwise.</returns>
		public override bool IsDbException(Exception exp, out string dbMessage)
    {
			bool retFlag = false;
			dbMessage = null;

      try
      {
        // As in IsPasswordError, anything that is not a DB2Exception makes the method return false
        // with dbMessage still null.
        DB2Exception db2Exc = exp as DB2Exception;
        if (db2Exc == null)
          throw exp;

        for (int i = 0; i < db2Exc.Errors.Count; i++)
				{
					 // Each error is appended as "index: general-error text: message: native
					 // error: source: SQLState" with no separator between entries, e.g. two errors
					 // give "0: ...: 42601" directly followed by "1: ...".
					 dbMessage += i.ToString() + ": " + CNLS.loadString("GeneralError") + ": " 
						 + db2Exc.Errors[i].Message + ": "
						 + db2Exc.Errors[i].NativeError.ToString() + ": "
						 + db2Exc.Errors[i].Source + ": "
						 + db2Exc.Errors[i].SQLState;
				}
				// Any DB2Exception returns true, including one with no errors, in which case
				// dbMessage stays null.
				retFlag = true;
			}
      catch{}

      return retFlag;  

    }
    public override void SetQuoteIgnore()
    {
			// Passes 1 to the pool's static flag; SetQuoteInclude passes 0, so the pair switches
			// the same setting.
			DB2ConnPool.SetQuoteIgnore(1);
    }
    public override void SetQuoteInclude()
    {
			// Resets the flag that SetQuoteIgnore sets to 1.
			DB2ConnPool.SetQuoteIgnore(0);
    }

    #endregion

    #region DB2 Provider Utilities

		/// <summary>
		/// Returns the list of local databases. Key = DbName, value = Alias.
		/// </summary>
		/// <returns>List of all the database with key = DbName and value = Alias.</returns>
    public override Dictionary<string, string> GetListOfLocalDbs()
    {
      Dictionary<string, string> localDbs = new Dictionary<string, string>();

      return localDbs;
    }
    /// <summary>
    /// Test a connection.
    /// </summary>
    /// <param name="connStr">Connection string</param>
    /// <param name="errorString">Error message if the connection failed.</param>
    public override bool TestConn(string connStr, out string errorString)
    {   
      errorString = null;
      bool status = false;
      try
      {
        // A new connection is opened and closed just to test the string; its state is never kept.
        DB2Connection conn = new DB2Connection(connStr);
        conn.Open();
        status = true;
        conn.Close();
      }
      catch (DB2Exception exc)
      {
        // DB2 and other failures are handled the same way: the exception message goes to
        // errorString and the result is false.
        errorString = exc.Message;
        status = false;
      }
      catch (Exception exc)
      {
        errorString = exc.Message;
        status = false;
      }
      return status;
    }


    #endregion

    #region DB2 Provider Menu support

    /// <summary>
    /// One button field per administration tool, named like the matching _Click handler below.
    /// </summary>
    private CommandBarButton devctr;
    private CommandBarButton ctlctr;
    private CommandBarButton replctr;
    private CommandBarButton cmdctr;
    private CommandBarButton taskctr;
    private CommandBarButton hlthctr;
    private CommandBarButton jrnlctr;
    private CommandBarButton infoctr;

    /// <summary>
    /// Create the provider specific toolbars
    /// </summary>
    /// <remarks>
    /// The method is called from the VSProvider after VS shell is Initialized
    /// </remarks>
    public override void CreateProviderToolbars()
    {
       // All toolbar work is handed to CreateDB2ProviderToolbars.
       CreateDB2ProviderToolbars(); 
    }

    public void devctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        // Each _Click handler follows the same pattern: start a DB2 batch tool with no shell and
        // no window, then release the process object without waiting for it to exit.
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // db2dc.bat is the only tool started with an argument, "dc"; the others get an empty
        // argument string.
        psi.FileName = "db2dc.bat";
        psi.Arguments = "dc";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        // The handler returns while the started script keeps running. The handler leaves
        // the ref flag unchanged.
        proc.Dispose();
      }
      catch
      {
        // Any failure, such as a script that cannot be started, shows a generic error box instead
        // of raising an exception.
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void ctlctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2cc.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2cc.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        proc.Dispose();
      }
      catch 
      {
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void replctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2rc.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2rc.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        proc.Dispose();
      }
      catch
      {
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void cmdctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2ce.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2ce.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        proc.Dispose();
      }
      catch
      {
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void taskctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2tc.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2tc.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        proc.Dispose();
      }
      catch 
      {
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void hlthctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2hc.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2hc.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        proc.Dispose();
      }
      catch
      {
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void jrnlctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2journal.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2journal.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);
        proc.Dispose();
      }
      catch
      {
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }
    public void infoctr_Click(CommandBarButton barButton, ref bool someBool)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
        psi.UseShellExecute = false;
        psi.ErrorDialog = false;
        // Starts db2ic.bat with no arguments, without waiting for it to exit.
        psi.FileName = "db2ic.bat";
        psi.Arguments = "";
        psi.CreateNoWindow = true;
        System.Diagnostics.Process proc = System.Diagnostics.Process.Start(psi);

        proc.Dispose();
      }
      catch
      {
        // Start failures end here and show the same generic error message as the
        // other handlers.
        MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
      }
    }

    #endregion
    #endregion
  }
}
