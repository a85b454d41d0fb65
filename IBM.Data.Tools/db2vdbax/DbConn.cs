/*
 * Wraps one DB2 connection for a database tools layer: it runs catalog queries, ad hoc SQL, stored
 * procedure calls, a z/OS build utility call and assembly installs, and returns each result as a
 * DataSet. The public methods build SQL or parameter lists and hand them to the private
 * processSql, processSqlParam and processSqlRowsAffected runners. All of them reuse one shared
 * DB2Command, setting its text, type, connection, timeout, transaction and parameters on every
 * call, so calls on one instance must not overlap. Callers open the connection first, may begin a
 * transaction that later commands join, and end it with commit or rollback. Subclasses override
 * the virtual SQL builders at the end of the class to supply the catalog SQL.
 */
using System;
using System.Xml;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vdbax
{


  /// <summary>
  /// Holds the connection, the optional transaction and one reusable command, plus the owner and
  /// schema names used to qualify procedure names in executeSQL390.
  /// </summary>
  public class DbConn
  {
    /// <summary>
    /// Read in installAssembly, which picks the assembly install procedure from the platform name
    /// and version.
    /// </summary>
    protected DbPlatformName     platformName    ;
    protected DbPlatformVersion  platformVersion ;

    /// <summary>
    /// Null only when the public constructor is given a null model; open and close then throw.
    /// </summary>
    protected DB2Connection     adoConn          ;
    /// <summary>
    /// Set by beginTransaction or the AdoTrans setter and attached to the shared command by each
    /// SQL runner; commit and rollback clear it.
    /// </summary>
    protected DB2Transaction    adoTrans         ;

    /// <summary>
    /// One command shared by every method, so each call overwrites the settings the previous call
    /// left on it.
    /// </summary>
    protected DB2Command        command ;

    /// <summary>
    /// When non-empty it is prepended to the SQL text in processSql, processSqlRowsAffected and the
    /// non-procedure path of processSqlParam.
    /// </summary>
    private string              defaultOwnerSql ;
    /// <summary>
    /// First choice for qualifying an unqualified procedure name and for the CURRENTSQLID value in
    /// executeSQL390.
    /// </summary>
    private string              buildOwner      ;
    /// <summary>
    /// Third choice, after buildOwner and defaultSchema, when executeSQL390 qualifies names and
    /// fills CURRENTSQLID.
    /// </summary>
    private string              currentUser     ;
    internal string              defaultSchema   ;

    /// <summary>
    /// Static, so all instances write through the same trace objects; trace390 is only used by
    /// executeSQL390.
    /// </summary>
    private static CTrace       traceDBConn     = new CTrace();
    private static CTrace       trace390        = new CTrace();

    /// <summary>
    /// Builds the connection string from the model: a full ConnString wins; otherwise it is
    /// assembled from the alias, user, password and server.
    /// </summary>
    public DbConn(ModelConn modelConn)
    {
      // A null model leaves adoConn and command null, so open and close throw and the query
      // methods cannot run.
      if (modelConn == null)
        return;

      adoConn = new DB2Connection() ;

      string connString = "" ;

      if (modelConn.DefaultSchema != null &&
                    modelConn.DefaultSchema.Length > 0)
      {
        defaultSchema = modelConn.DefaultSchema ;
      }
      if (modelConn.UserName != null &&
                    modelConn.UserName.Length > 0)
      {
        currentUser = modelConn.UserName ;
      }
      
      // With no valid ConnString and no alias, connString stays empty and the connection gets a
      // null string below.
      if (StringUtil.bIsStringValid(modelConn.ConnString))
      {
        connString = modelConn.ConnString ;
      }
      else if (modelConn.DatabaseAliasName != null &&
                    modelConn.DatabaseAliasName.Length > 0)
      {
        // Example: alias SAMPLE, user u, no password, server srv gives "database=SAMPLE;user
        // id=u;server=srv;".
        connString = "database=" + modelConn.DatabaseAliasName + ";";
  
        if (modelConn.UserName != null &&
                    modelConn.UserName.Length > 0)
        {
          currentUser = modelConn.UserName ;
          // User id and password go into the string only on the alias path; a full ConnString is
          // used unchanged.
          connString += "user id=" + modelConn.UserName + ";";
          if (modelConn.Password != null &&
                    modelConn.Password.Length > 0)
            connString += "password=" + modelConn.Password + ";";
        } // end of if
  
        if (StringUtil.bIsStringValid(modelConn.ServerName))
          connString += "server=" + modelConn.ServerName + ";";
      } // end of if
       if (modelConn.DefaultBuildOwner != null &&
                    modelConn.DefaultBuildOwner.Length > 0)
      {
        buildOwner = modelConn.DefaultBuildOwner ;
      }

      // An empty string is never assigned; the connection string is set to null instead.
      if (connString.Length == 0)
        adoConn.ConnectionString = null ;
      else
        adoConn.ConnectionString = connString ;

      platformName    = modelConn.PlatformName ;
      platformVersion = modelConn.PlatformVersion ;

      command = new DB2Command() ;

    } // end of constructor


    /// <summary>
    /// Builds a connection for a fixed UW platform at version 7 from alias, user and password;
    /// unlike the public constructor it creates no command.
    /// </summary>
    private DbConn(string usrDatabaseAlias,
                       string usrUserName,
                         string usrPassword, string defaultSchema)
    {
       adoConn = new DB2Connection();
       // All three values are concatenated as given, with no check for empty or null parts.
       adoConn.ConnectionString = "database=" + usrDatabaseAlias +
                                  ";user id=" + usrUserName +
                                  ";password=" + usrPassword ;

      platformName    = DbPlatformName.UW ;
      platformVersion = DbPlatformVersion.DB_VERSION_7 ;

      this.currentUser   = usrUserName ;
      this.defaultSchema = defaultSchema ;
    } // end of constructor


    /// <summary>
    /// Throws when the public constructor was given a null model.
    /// </summary>
    public void open()
    {
      if (adoConn == null)
        throw new Exception("IBM.Data.Tools.db2vdbax: adoConn obj is NULL");

      adoConn.Open();

    } // end of function

 
    public void close()
    {
      if (adoConn == null)
        throw new Exception("IBM.Data.Tools.db2vdbax: adoConn obj is NULL");

      adoConn.Close();

    } // end of function


    public void commit()
    {
      // Commit and rollback silently do nothing without a transaction or open connection. adoTrans
      // is cleared afterwards.
      if ((adoTrans != null) &&
          (adoConn != null) &&
          (adoConn.State == ConnectionState.Open))
      {
          adoTrans.Commit();
          // The command keeps a reference to the transaction, so it is cleared too; later commands
          // then run outside any transaction.
          adoTrans = null;
          if (command != null)
            command.Transaction = null;
      }
    } // end of commit

    public void rollback()
    {
      if ((adoTrans != null) &&
          (adoConn != null) &&
          (adoConn.State == ConnectionState.Open))
      {
          adoTrans.Rollback();
          adoTrans = null;
          if (command != null)
            command.Transaction = null;
      }
    } // end of rollback

    /// <summary>
    /// The returned transaction is only stored; each SQL runner attaches it to the command on its
    /// next call.
    /// </summary>
    public void beginTransaction()
    {
       adoTrans = adoConn.BeginTransaction();

    } // end of beginTransaction

    public void beginTransaction(IsolationLevel level)
    {
       adoTrans = adoConn.BeginTransaction(level);

    } // end of beginTransaction


    public DB2Connection AdoConn
    {
      get
      {  
        return adoConn; 
      }
    } // end of AdoConn

    public DbPlatformName PlatformName
    {
      get
      {  
        return platformName; 
      }
      set
      {
        platformName = value;
      }
    } // end of DbPlatformName


    public DbPlatformVersion PlatformVersion
    {
      get
      {  
        return platformVersion; 
      }
      set
      {
        platformVersion = value;
      }
    } // end of PlatformVersion


    /// <summary>
    /// A transaction installed through this setter is treated exactly like one begun here: runners
    /// attach it and commit or rollback end it.
    /// </summary>
    public DB2Transaction AdoTrans
    {
      get
      {  
        return adoTrans; 
      }
      set
      {
        adoTrans = value;
      }
    } // end of AdoTrans

    
    /// <summary>
    /// Runs catalog queries with no parameters. Returns null for invalid SQL. The CommandType and
    /// Parameters of the shared command are both reset here.
    /// </summary>
    private DataSet processSql(string dataSetName, string sql)
    {
      traceDBConn.enter("processSql",
                        CTrace.traceComponents.DataAccess, 1,
                        "DbConn.cs", 10);
         if (!StringUtil.bIsStringValid(sql))
           return null;

       // Example: with defaultOwnerSql "SET SCHEMA X;" and sql "SELECT 1", the text sent is the
       // two joined directly, with nothing inserted between them.
       string sqlToBeProccessed = null ;
       if (defaultOwnerSql != null && defaultOwnerSql.Length > 0)
       {
         sqlToBeProccessed = defaultOwnerSql ;
         sqlToBeProccessed += sql ;
       }
       else
         sqlToBeProccessed = sql ;
       
       command.CommandText = sqlToBeProccessed ;
       traceDBConn.sql(15, sqlToBeProccessed);
       command.CommandType = CommandType.Text ;
       // Clearing here drops any parameters a previous call left on the shared command, since
       // catalog SQL takes none.
       command.Parameters.Clear();
         
       //
       // Set connection
       //
       command.Connection = adoConn;

       int qerrto = 30 ;
       // The timeout in seconds comes from user settings; because getTimeout writes an out
       // parameter, the value it returns is what the command gets.
       UserSettingsUtil.getTimeout(out qerrto) ;
       command.CommandTimeout = qerrto ;


       //
       // Set transaction ?
       //
       if (adoTrans != null)
         command.Transaction = adoTrans;


       //
       // Fill
       //
       DB2DataAdapter da = new DB2DataAdapter() ;
       da.SelectCommand = command ;


       //
       // Fill
       //
       DataSet ds = new DataSet();
       // The filled table is named after dataSetName, which callers set to the object type or
       // COLUMN format name.
       da.Fill(ds, dataSetName);

       traceDBConn.exit(17, 0);

       return ds ;

    } // end of function


    /// <summary>
    /// Reads the query timeout from user settings and forwards to the overload that takes an
    /// explicit timeout.
    /// </summary>
    private DataSet processSqlParam(string datasetName, 
                                    string sql,
                                    ArrayList routineParams,
                                    bool isSP) 
    {

      int qerrto = 30 ;
      UserSettingsUtil.getTimeout(out qerrto) ;
       
      return processSqlParam(datasetName, sql, routineParams, isSP, qerrto) ;
    }

    /// <summary>
    /// Runs SQL or a stored procedure with caller-built parameters, then adds tables that copy out
    /// the output, return and input parameter values. Returns null when either the SQL or the
    /// dataset name is not valid.
    /// </summary>
    private DataSet processSqlParam(string datasetName, 
                                    string sql,
                                    ArrayList routineParams,
                                    bool isSP, 
                                    int timeout)
    {
      traceDBConn.enter("processSqlParam",
                        CTrace.traceComponents.DataAccess, 1,
                        "DbConn.cs", 20);

       if ((!StringUtil.bIsStringValid(sql)) ||
           (!StringUtil.bIsStringValid(datasetName)))
         return null;

       //
       // Set connection
       //
       command.Connection = adoConn;

       //
       // Set qery timeout
       //

       command.CommandTimeout = timeout ;

       //
       // Prepend the owner to the SQL, only if its not an
       // SP and not explicitly specified
       //
       string sqlToBeProccessed = null ;
       // Procedure calls skip the owner prefix, because with CommandType.StoredProcedure the text
       // must be only the routine name.
       if (defaultOwnerSql != null && defaultOwnerSql.Length > 0 &&
                                                  isSP == false)
       {
         sqlToBeProccessed = defaultOwnerSql ;
         sqlToBeProccessed += sql ;
       }
       else
         sqlToBeProccessed = sql ;
       
       command.CommandText = sqlToBeProccessed ;
       traceDBConn.sql(25, sqlToBeProccessed);
         
       // executeSP passes true here; executeSQL and executeSQL390 pass false, so a CALL statement
       // built as text takes the Text path.
       if (isSP)
       {
          command.CommandType = CommandType.StoredProcedure ;
       }
      else
        command.CommandType = CommandType.Text ;

       //
       // Set transaction ?
       //
       if (adoTrans != null)
       {
         command.Transaction = adoTrans;
       }

       //
       // Fill
       //
       DB2DataAdapter da = new DB2DataAdapter() ;
       da.SelectCommand = command ;
       
       /////////////////////////////////////////////////////////////////////////////////
       //
       // Parameters
       //
       /////////////////////////////////////////////////////////////////////////////////
       command.Parameters.Clear();

       // The parameter objects themselves are added to the command, so their Value fields receive
       // output and return values once Fill completes.
       if (routineParams != null)
       {
         foreach (DB2Parameter param in routineParams)
         {
           da.SelectCommand.Parameters.Add (param);
         }
       }

       //
       // Fill
       //
       DataSet ds = new DataSet();

       // A maximum of zero or more limits the rows read from record 0; with DbDataAdapter a
       // maxRecords of 0 returns all rows, and a negative setting takes the unlimited Fill.
       int qmaxrows = -1  ;
       UserSettingsUtil.getMaxRows(out qmaxrows) ;
       if (qmaxrows >= 0)
         da.Fill(ds, 0, qmaxrows,  datasetName);
       else
         da.Fill(ds, datasetName);

       /////////////////////////////////////////////////////////////////////////////////
       //
       // Create 3 new DataTables to contain routines parameter information
       //
       /////////////////////////////////////////////////////////////////////////////////
       if ((routineParams != null) && (routineParams.Count >= 1))
       {
         DataTable dtOutput = new DataTable(RoutineConstant.OUTPUT.ToString()) ;
         dtOutput.Columns.Add (RoutineConstant.OUTPUT.ToString()) ;
       
         DataTable dtReturn = new DataTable(RoutineConstant.RETURN.ToString()) ;
         dtReturn.Columns.Add (RoutineConstant.RETURN.ToString()) ;
      
         DataRow row = null ;
      
         DataTable dtInput = new DataTable(RoutineConstant.INPUT.ToString()) ;
         dtInput.Columns.Add (CacheElem.NAME.ToString()) ;
         dtInput.Columns.Add (CacheElem.VALUE.ToString()) ;
      
         // Example: an input a=5, an output whose value is DBNull and a return value 0 give an
         // INPUT table with one row (a, 5), a RETURN table with 0, and no OUTPUT table.
         foreach (DB2Parameter param in routineParams)
         {
           switch (param.Direction)
           {
             case ParameterDirection.Output:
             case ParameterDirection.InputOutput:
               row = dtOutput.NewRow () ;
               if (param.Value != System.DBNull.Value)
               {
                 row[RoutineConstant.OUTPUT.ToString()] = param.Value ;
                 dtOutput.Rows.Add(row) ;
               }
               break ;
             case ParameterDirection.ReturnValue:
               row = dtReturn.NewRow () ;
               if (param.Value != System.DBNull.Value)
               {
                 row[RoutineConstant.RETURN.ToString()] = param.Value ;
                 dtReturn.Rows.Add(row) ;
               }
               break ;
             // Unlike outputs, an input row is added even when its value is DBNull, leaving an
             // empty row that still counts toward the table being added.
             case ParameterDirection.Input:
               row = dtInput.NewRow () ;
               if (param.Value != System.DBNull.Value)
               {
                 row[CacheElem.NAME.ToString()] = param.ParameterName;
                 row[CacheElem.VALUE.ToString()] = param.Value  ;
               }
               dtInput.Rows.Add(row) ;
               break ;
           }
         }
            
         //
         // Add the 3 new DataTables to existing dataset
         //
         if (dtOutput.Rows.Count >0)
           ds.Tables.Add(dtOutput) ;
         if (dtReturn.Rows.Count >0)        
           ds.Tables.Add(dtReturn) ;
         if (dtInput.Rows.Count >0)
           ds.Tables.Add(dtInput) ;
       }
       traceDBConn.exit(27, 0);
       return ds ;
    } // end of function


    /// <summary>
    /// Uploads an assembly file's bytes to a server install procedure and reports the outcome
    /// through the out parameters instead of throwing. resultCode is -2 for a missing file, -4 for
    /// an empty file, -5 for a short read, -1 for any exception, and otherwise the code the
    /// procedure returns.
    /// </summary>
    public void installAssembly(string sourceFile,
                                    string targetDir,
                                    string assemblyName,
                                    string assemblyGuid,
                                    out string assemblyExternalName,
                                    out string resultToken,
                                    out int resultCode)
    {
      // The out values are set first so every early return and catch path leaves them defined.
      assemblyExternalName = "" ;
      resultToken          = "";
      resultCode           = 0 ;
      System.IO.FileStream fileAssemblyBin = null ;

      try
      {
        if (System.IO.File.Exists(sourceFile) == false)
        {
          resultCode  = -2 ;
          string[] args = {sourceFile};
          resultToken = CNLS.loadString("AssemblyNotFound", args);
          return;
        }
        // The stream is closed in the finally block, also on the early returns below and on
        // exceptions.
        fileAssemblyBin = new System.IO.FileStream(sourceFile,
                                                   System.IO.FileMode.Open,
                                                   System.IO.FileAccess.Read);
        if (fileAssemblyBin == null)
        {
          resultCode  = -3 ;
          string[] args = {sourceFile};
          resultToken = CNLS.loadString("AssemblyCantRead", args);
          return;
        }

        // The file length is cast to int, so the whole file is read into a single array in one
        // Read call.
        int assemblyBinLen  = (int)fileAssemblyBin.Length;

        if (assemblyBinLen == 0)
        {
          resultCode  = -4 ;
          string[] args = {sourceFile};
          resultToken = CNLS.loadString("AssemblyNoLength", args);
          return;
        }


        byte[] arrAssemblyBin = new Byte[assemblyBinLen];
        int bytesRead = fileAssemblyBin.Read(arrAssemblyBin, 0, assemblyBinLen);
        // A Read that returns fewer bytes than the length is reported as -5 and nothing is sent.
        if (bytesRead != assemblyBinLen)
        {
          resultCode  = -5 ;
          string[] args = {sourceFile};
          resultToken = CNLS.loadString("AssemblyCantReadAll", args);
          return;
        }
    
        fileAssemblyBin.Close();

        //
        // Set Command CommandText member
        //
	//
	// DB2 V8 won't have SYSPROC.DNET_INSTALLASSEMBLY
	//
	if (platformName == DbPlatformName.UW &&
	    PlatformVersion == DbPlatformVersion.DB_VERSION_8)
	{
	// On UW version 8 the routine name used differs; every other platform or version calls
	// SYSPROC.DNET_INSTALLASSEMBLY.
	command.CommandText = "db2psmdr!InstallAssembly";
	}
	else
	{
        command.CommandText = "SYSPROC.DNET_INSTALLASSEMBLY";
	}

        // No transaction is set on the command here; Parameters is cleared so only the parameters
        // below are sent.
        command.CommandType = CommandType.StoredProcedure ;
        command.Parameters.Clear();

        //
        // Set connection
        //
        command.Connection = adoConn;


        //
        // Set parameter collection
        //

        //
        // Input parameters
        //
        command.Parameters.Add( new DB2Parameter(
              "INDIRNAME", 
              DB2Type.VarChar, 
              1024,
              ParameterDirection.Input,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "INDIRNAME",
              System.Data.DataRowVersion.Current,
              null ) ) ;

        command.Parameters.Add( new DB2Parameter(
              "INASSEMBLYNAME", 
              DB2Type.VarChar, 
              1024,
              ParameterDirection.Input,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "INASSEMBLYNAME",
              System.Data.DataRowVersion.Current,
              null ) ) ;

        command.Parameters.Add( new DB2Parameter(
              "INASSEMBLYGUID", 
              DB2Type.VarChar, 
              1024,
              ParameterDirection.Input,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "INASSEMBLYGUID",
              System.Data.DataRowVersion.Current,
              null ) ) ;

        // The BLOB parameter is declared as 4096 * 1024 = 4,194,304 bytes.
        command.Parameters.Add( new DB2Parameter(
              "INASSEMBLYBIN", 
              DB2Type.Blob, 
              4096 * 1024,
              ParameterDirection.Input,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "INASSEMBLYBIN",
              System.Data.DataRowVersion.Current,
              null ) ) ;

        //
        // Output parameters
        //
        command.Parameters.Add( new DB2Parameter(
              "OUTASSEMBLYEXTERNAL", 
              DB2Type.VarChar, 
              1024,
              ParameterDirection.Output,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "OUTASSEMBLYEXTERNAL",
              System.Data.DataRowVersion.Current,
             null ) ) ;

        command.Parameters.Add( new DB2Parameter(
              "OUTRESULTCODE", 
              DB2Type.Integer, 
              4 ,
              ParameterDirection.Output,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "OUTRESULTCODE",
              System.Data.DataRowVersion.Current,
              null ) ) ;

        command.Parameters.Add( new DB2Parameter(
              "OUTRESULTTOKEN", 
              DB2Type.VarChar, 
              1024 ,
              ParameterDirection.Output,
              true,  // is nullable
              ((Byte)(0)),
              ((Byte)(0)), 
              "OUTRESULTTOKEN",
              System.Data.DataRowVersion.Current,
              null ) ) ;


        //
        // Set values
        //
        command.Parameters["INDIRNAME"].Value = targetDir;
        // Parameters are looked up by the names declared above, so a renamed declaration must be
        // renamed here too.
        command.Parameters["INASSEMBLYNAME"].Value = assemblyName;
        command.Parameters["INASSEMBLYGUID"].Value = assemblyGuid;
        command.Parameters["OUTASSEMBLYEXTERNAL"].Size =1024;
        command.Parameters["OUTASSEMBLYEXTERNAL"].Value = null;
        command.Parameters["OUTRESULTCODE"].Value = 0;
        command.Parameters["OUTRESULTTOKEN"].Size =1024;
        command.Parameters["OUTRESULTTOKEN"].Value = null;
        command.Parameters["INASSEMBLYBIN"].Value = arrAssemblyBin;

        //
        // Exec SP
        //
        command.ExecuteNonQuery();

        //
        // OUT parms are available after the SP has returned
        //
        assemblyExternalName = command.Parameters["OUTASSEMBLYEXTERNAL"].Value.ToString() ;

        string resultCodeStr = command.Parameters["OUTRESULTCODE"].Value.ToString();
        resultCode = Convert.ToInt32(resultCodeStr);
        resultToken = command.Parameters["OUTRESULTTOKEN"].Value.ToString();
      
      }
      catch(DB2Exception myDB2Exception)
      {
        resultCode = -1;
        // Each DB2 error is appended as "index: general error text: message: native error: source:
        // SQLSTATE", with no separator between entries, so two errors appear as "0: ..." followed
        // directly by "1: ...".
        for (int i=0;  i < myDB2Exception.Errors.Count; i++)
        {
          resultToken = resultToken + String.Format ( "{0}: {1}: {2}: {3}: {4}: {5}",
                                                      i,
                                                      CNLS.loadString("GeneralError"),
                                                      myDB2Exception.Errors[i].Message,
                                                      myDB2Exception.Errors[i].NativeError,
                                                      myDB2Exception.Errors[i].Source,
                                                      myDB2Exception.Errors[i].SQLState);
        }
      }
      catch(Exception exception)
      {
        resultCode = -1;
        resultToken = exception.Message ;
      }
      finally
      {
        // Closing again after the Close above is harmless, and this also covers the early returns
        // and thrown exceptions.
        if (fileAssemblyBin != null)
          fileAssemblyBin.Close();
      }
    } // end of function

    /// <summary>
    /// Runs a data-changing statement with ExecuteNonQuery and wraps the affected-row count in a
    /// one-row DataSet. It leaves command.Parameters as they are, which is how executeSQL passes
    /// its parameters in, so callers must set or clear them first.
    /// </summary>
    private DataSet processSqlRowsAffected(string dataSetName, string sql)
    {
      traceDBConn.enter("processSqlRowsAffected",
                        CTrace.traceComponents.DataAccess, 1,
                        "DbConn.cs", 30);
     if ((! StringUtil.bIsStringValid(sql)) ||
         (! StringUtil.bIsStringValid(dataSetName)))
       return null;

     //
     // Prepend the owner to the SQL
     //
     string sqlToBeProccessed = null ;
     if (defaultOwnerSql != null && defaultOwnerSql.Length > 0)
     {
       sqlToBeProccessed = defaultOwnerSql ;
       sqlToBeProccessed += sql ;
     }
     else
       sqlToBeProccessed = sql ;
       
     command.CommandText = sqlToBeProccessed ;
     traceDBConn.sql(35, sqlToBeProccessed);
     command.CommandType = CommandType.Text ;
         
     //
     // Set connection
     //
     command.Connection = adoConn;

     int qerrto = 30;
     UserSettingsUtil.getTimeout(out qerrto);
     command.CommandTimeout = qerrto;

     //
     // Set transaction ?
     //
     if (adoTrans != null)
       command.Transaction = adoTrans;

     //
     // Execute non-query
     //
     int rowsAffected = command.ExecuteNonQuery();

      //
      // create dataset and datatble for result of row count
      //
      DataSet myDS = new DataSet(dataSetName);
      // The table and its only column share the SQLROWSAFFECTED name; Columns.Add with a name only
      // creates a string column, so updating 3 rows stores "3".
      DataTable myDT = new DataTable(SqlStatement.SQLROWSAFFECTED.ToString());

      //
      // Add column definition 
      //
      myDT.Columns.Add(SqlStatement.SQLROWSAFFECTED.ToString());
  
      //
      // Add a row, set the column
      //
      DataRow myDR = myDT.NewRow();
      myDR[SqlStatement.SQLROWSAFFECTED.ToString()] = rowsAffected;
      myDT.Rows.Add(myDR);

      //
      // Build output dataset
      //
      myDS.Tables.Add(myDT);

     traceDBConn.exit(37, 0);

     return myDS;

    } // end of function

  
  /// <summary>
  /// Gets Server objects.
  /// </summary>
  /// <returns>DataSet</returns>
    public DataSet getServerObjects(ObjectType objectType, Filter filterObj)
    {
      //
      // Get the right SQL statement based on object type 
      //
      string sql = getObjectsSQL(objectType, filterObj) ;

      // Base getObjectsSQL returns null, so results depend on a subclass supplying the catalog
      // SQL.
      return processSql(objectType.ToString(), sql);

   } // end of function


    /// <summary>
  /// Gets Server objects.
  /// </summary>
  /// <returns>DataSet</returns>
    public DataSet refreshServerObject(ObjectType     objectType,
                                       string           owner, 
                                       string           uniqueName)
    {
      //
      // Get the right SQL statement based on object type 
      //
      string sql = getObjectsSQL(objectType, owner, uniqueName);

      // Refreshes a single object by owner and unique name; the table is named after the object
      // type as in getServerObjects.
      return processSql(objectType.ToString(), sql);

    } // end of function


  /// <summary>
  /// Gets Server objects.
  /// </summary>
  /// <returns>DataSet</returns>
    public DataSet getServerObjectDetails(ObjectType     objectType,
                                      string           schemaName, 
                                      string           uniqueName)
   {
      //
      // Get the right SQL statement based on object type 
      //
      string sql = getObjectDetailsSQL(objectType, schemaName, uniqueName);

      // Detail results always use the COLUMN table name regardless of the object type.
      return processSql(DbDataSetFormat.COLUMN.ToString(), sql);
   } // end of function



  /// <summary>
  /// Gets Server object details.
  /// </summary>
  /// <returns>DataSet</returns>
    public DataSet getServerObjectDetails(ObjectType objectType, Filter filterObj)
    {
      //
      // Get the right SQL statement based on object type 
      //
      string sql = getObjectDetailsSQL(objectType, filterObj);

      return processSql(DbDataSetFormat.COLUMN.ToString(), sql);
    } // end of function

  /// <summary>
  /// Executes a SQL.
  /// </summary>
  /// <returns>DataSet</returns>
  public DataSet executeSQL(string sql)
  {
    // Forwards with no parameters, so a query goes through processSqlParam with an empty parameter
    // list.
    return executeSQL(sql, null);
  }

/// <summary>
  /// Executes a SQL.
  /// </summary>
  /// <returns>DataSet</returns>
  public DataSet executeSQL(string sql, ArrayList routineParams)
  {
    //
    // Determine the need of processSql vs. processSqlRowsAffected
    //
    DataSet ds = null ;

    //
    // Handle INSERT, DELETE
    //
    string[] strarr = sql.Trim().Split(new char[] {' ', '\t', '\r', '\n'});
    // Split always returns at least one element, so this test is always true and the else branch
    // never runs. Only the first whitespace-separated token of the trimmed statement is checked.
    if (strarr.Length >= 1)
    {
      // Only INSERT, UPDATE and DELETE are matched, case-insensitively; "  update t set c=1"
      // matches, while MERGE or a statement starting with a comment goes down the query path.
      if ((String.Compare (strarr[0], SqlStatement.INSERT.ToString(), true) == 0) ||
          (String.Compare (strarr[0],SqlStatement.UPDATE.ToString(), true) == 0) ||
          (String.Compare (strarr[0],SqlStatement.DELETE.ToString(), true) == 0)) 
      {
        // Data-changing statements go through ExecuteNonQuery so the caller gets the affected-row
        // count; routineParams are bound on this path too.
        command.Parameters.Clear();
        if (routineParams != null)
          foreach (DB2Parameter param in routineParams)
            command.Parameters.Add (param);
        // Parameters are bound directly above because processSqlRowsAffected does not clear or add
        // parameters itself.
        ds = processSqlRowsAffected (RoutineConstant.RESULTSET.ToString(), sql);
      }
      else
      {
        // Queries return the filled result set plus any OUTPUT, RETURN or INPUT tables built from
        // routineParams.
        ds = processSqlParam(RoutineConstant.RESULTSET.ToString(), sql,
                             routineParams, false);
      }
    }
    else
    {
      ds = processSqlParam(RoutineConstant.RESULTSET.ToString(), sql,
                           routineParams, false);
    }
    return ds;
  } // end of function


  /// <summary>
  /// Executes a SQL.
  /// </summary>
  /// <returns>DataSet</returns>
  public DataSet executeSQL390(string sql, string procName,
                               XmlDocument doc, SPBuildOptions buildOptions)
  {
    trace390.enter("executeSQL390",
                   CTrace.traceComponents.DataAccess, 1,
                   "DbConn.cs", 50);

    DataSet ds = null ;


    // NONE returns null at once; any other option except QUERYLEVEL needs a procedure name; BUILD,
    // REBUILD and BUILD_DEBUG also need the options document.
    if (buildOptions == SPBuildOptions.NONE)
    {
      return ds ;
    }

    if (buildOptions != SPBuildOptions.QUERYLEVEL)
    {
      if (procName == null || procName.Length == 0)
        return ds ;
    }

    if (buildOptions == SPBuildOptions.BUILD ||
        buildOptions == SPBuildOptions.REBUILD ||
        buildOptions == SPBuildOptions.BUILD_DEBUG)
    {
      if (doc == null)
         return ds ;
    }

    //
    // Get option/values srting
    //
    string optionValue = CacheElem.OPTIONS_390.ToString() +
                         "/" +
                         Options390.OPTION_SET.ToString() +
                         "/" ;
    trace390.text(51, optionValue);
    if (doc != null)
    {
      trace390.xml(51, doc.OuterXml);
    }

    //
    // Get build utility
    //
    string build390Utility = null ;
    if (doc != null)
    {
      build390Utility =  XmlUtil.getXmlForTag(doc,
                optionValue + Options390.BUILD_UTILITY.ToString()) ;
    }
    
    //
    // Build sql
    //
    string procSql = "CALL " ;
    bool bRetVal ;

    // The CALL target is chosen in order: the document's BUILD_UTILITY tag, then the user setting,
    // then SYSPROC.DSNTPSMP.
    if (build390Utility != null && build390Utility.Length > 0)
    {
      trace390.xml(52, build390Utility);
      procSql += build390Utility ;
    }
    else
    {
      bRetVal =  UserSettingsUtil.get390BuildUtility(out build390Utility);
      if (bRetVal == false || build390Utility == null || build390Utility.Length == 0)
        build390Utility = "SYSPROC.DSNTPSMP" ;

      procSql += build390Utility ;
    }

    // The markers bind by position, so the parameters below must be added in exactly this order,
    // one per marker.
    procSql +=  " (?,?,?,?,?,?,?,?,?,?,?,?,?)" ;
    trace390.sql(52, procSql);
    
    //
    // prepare param collection for executeSQlParam
    //
    ArrayList alParams = new ArrayList();

    //
    // Param 1: FUNCTION
    //
    DB2Parameter param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 20 ;
    param.Direction = ParameterDirection.Input;
    // The option's enum name, such as BUILD or QUERYLEVEL, is passed as the function text.
    param.Value = buildOptions.ToString();
    alParams.Add(param);
    trace390.text(54, (string)param.Value);

    //
    // Param 2: SP_NAME 
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 18+2+7 ;
    param.Direction = ParameterDirection.Input;
    if (procName != null && procName.Length > 0)
    {
      int dotIndex = 0 ;
      dotIndex = procName.IndexOf(".") ;
      // A name with a dot after its first character is used unchanged; otherwise it is qualified
      // with buildOwner, then defaultSchema, then currentUser. Example: MYPROC with no build owner
      // and schema ADMIN gives ADMIN.MYPROC.
      if (dotIndex > 0)
      {
        param.Value = procName ;
      }
      else if (buildOwner != null && buildOwner.Length >0)
      {
        param.Value = buildOwner + "." + procName ;
      }
      else if (defaultSchema != null && defaultSchema.Length > 0)
      {
        param.Value = defaultSchema + "." + procName ;
      }
      else if (currentUser != null && currentUser.Length >0)
      {
        param.Value = currentUser + "." + procName ;
      }
    }
    else
      param.Value =  "";
    trace390.text(56, (string)param.Value);
    alParams.Add(param);

    //
    // Param 3: SOURCE
    //
    param = new DB2Parameter();
    param.DB2Type = DB2Type.VarChar ;
    param.Size = 32672 ;
    param.Direction = ParameterDirection.Input;
    // The procedure source is sent only for the build actions; other options send an empty string.
    if (buildOptions == SPBuildOptions.BUILD ||
        buildOptions == SPBuildOptions.REBUILD ||
        buildOptions == SPBuildOptions.BUILD_DEBUG)
    {
       param.Value = sql ;
    }
    else
      param.Value =  "";
    alParams.Add(param);
    trace390.text(58, (string)param.Value);

    //
    // Param 4: SYSPROC
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 1024 ;
    param.Direction = ParameterDirection.Input;
    // build390Utility is reused as scratch for each option tag. The utility name picked above is
    // kept aside and build390Utility is reset, so with no document the option values are empty.
    string build390UtilityName = build390Utility ;
    build390Utility = null ;
    if (doc != null)
      build390Utility =  XmlUtil.getXmlForTag(doc,
               optionValue + Options390.SYSPROC.ToString()) ;
    if (build390Utility != null && build390Utility.Length > 0)
      param.Value = build390Utility ;
    else
      param.Value =  "";
    alParams.Add(param);
    trace390.text(60, (string)param.Value);
 
    //
    // Param 5: COMPILERXML
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 225 ;
    param.Direction = ParameterDirection.Input;
    if (doc != null)
      build390Utility =  XmlUtil.getXmlForTag(doc,
               optionValue + Options390.COMPILEROPTS.ToString()) ;
    if (build390Utility != null && build390Utility.Length > 0)
      param.Value = build390Utility ;
    else
      param.Value =  "";
    alParams.Add(param);
    trace390.text(62, (string)param.Value);
 
    //
    // Param 6: RUNTIMEXML
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 225 ;
    param.Direction = ParameterDirection.Input;
    if (doc != null)
      build390Utility =  XmlUtil.getXmlForTag(doc,
               optionValue + Options390.RUNTIMEROPTS.ToString()) ;
    if (build390Utility != null && build390Utility.Length > 0)
      param.Value = build390Utility ;
    else
      param.Value =  "";
    alParams.Add(param);
    trace390.text(64, (string)param.Value);

    //
    // Param 7: LINKAGEXML
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 225 ;
    param.Direction = ParameterDirection.Input;
    if (doc != null)
      build390Utility =  XmlUtil.getXmlForTag(doc,
                     optionValue + Options390.LINKAGEOPTS.ToString()) ;
    if (build390Utility != null && build390Utility.Length > 0)
      param.Value = build390Utility ;
    else
      param.Value =  "";
    alParams.Add(param);
    trace390.text(66, (string)param.Value);

    //
    // Param 8: COMPILEOPTXML
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 225 ;
    param.Direction = ParameterDirection.Input;
    if (doc != null)
      build390Utility =  XmlUtil.getXmlForTag(doc,
                   optionValue + Options390.COMPILEOPTOPTS.ToString()) ;
    if (build390Utility != null && build390Utility.Length > 0)
      param.Value = build390Utility ;
    else
      param.Value =  "";
    alParams.Add(param);
    trace390.text(68, (string)param.Value);
    
    //
    // Param 9: SKIPDB2CALLABLECHECK
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 32672;
    param.Direction = ParameterDirection.Input;
    // This parameter and the next are always sent as empty strings.
    param.Value = "";
    alParams.Add(param);
    trace390.text(70, (string)param.Value);

    //
    // Param 10: PRELINKEROPTSXML
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 80 ;
    param.Direction = ParameterDirection.Input;
    param.Value =  "";
    alParams.Add(param);
    trace390.text(72, (string)param.Value);
    
    //
    // Param 11: CURRENTSQLID
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 8;
    param.Direction = ParameterDirection.Input;
    // Same precedence as the name qualifier: buildOwner, then defaultSchema, then currentUser,
    // else an empty string.
    if (buildOwner != null && buildOwner.Length > 0)
      param.Value = buildOwner ;
    else if (defaultSchema != null && defaultSchema.Length > 0)
      param.Value = defaultSchema ;
    else if (currentUser != null && currentUser.Length > 0)
      param.Value = currentUser ;
    else
      param.Value =  "";
    alParams.Add(param);   
    trace390.text(74, (string)param.Value);

    //
    // Param 12: UTILITYINVOCATION
    //

    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 18 ;
    param.Direction = ParameterDirection.Input;
    // This reads the same BUILD_UTILITY tag used for the CALL target; with no document the
    // utility name kept aside above is passed.
    if (doc != null)
      build390Utility =  XmlUtil.getXmlForTag(doc,
        CacheElem.OPTIONS_390.ToString() + "/" + Options390.OPTION_SET.ToString()
                          + "/" + Options390.BUILD_UTILITY.ToString()) ;
    else
      build390Utility = build390UtilityName ;
    if (build390Utility != null && build390Utility.Length > 0)
      param.Value = build390Utility ;
    else
      param.Value =  "SYSPROC.DSNTPSMP";
    alParams.Add(param);

    trace390.text(76, (string)param.Value);

    //
    // Param 13: RESULTDOC 
    //
    param = new DB2Parameter();

    param.DB2Type = DB2Type.VarChar ;
    param.Size = 225 ;
    // Sent without a value; after the call it surfaces in the OUTPUT table that processSqlParam
    // builds when the value is not DBNull.
    param.Direction = ParameterDirection.Output;
    alParams.Add(param);
    
    // Execute the SP
    //
    ds = processSqlParam(RoutineConstant.RESULTSET.ToString(),
                         procSql, alParams, false);
    if (ds != null)
    {
      trace390.xml(80, ds.GetXml());
    }
    trace390.exit(82, 0);

    return ds ;
  } // end of function


    /// <summary>
  /// Executes a SQL.
  /// </summary>
  /// <returns>DataSet</returns>
  public string executeSQLXml(string sql)
  {
    // Returns the DataSet rendered as XML through DataSet.GetXml.
    return executeSQL(sql).GetXml() ;
  }

/// <summary>
  /// Executes a SQL.
  /// </summary>
  /// <returns>DataSet</returns>
  public string executeSQLXml(string sql, ArrayList routineParams)
  {
    return executeSQL(sql, routineParams).GetXml() ;
  }

  public DataSet executeSP(string name, ArrayList routineParams)
  {
     // Runs name as a stored procedure with no owner prefix; the timeout comes from user settings.
     return processSqlParam(RoutineConstant.RESULTSET.ToString(),
                             name, routineParams, true);
  } // end of function

  public DataSet executeSP(string name, ArrayList routineParams,
                           int timeout)
  {
     // Same as the overload above but with the timeout given in seconds by the caller.
     return processSqlParam(RoutineConstant.RESULTSET.ToString(),
                             name, routineParams, true, timeout);
  } // end of function

  /// <summary>
  /// Gets routinem source
  /// </summary>
  /// <returns>DataSet</returns>
  public DataSet getRoutineSource(ObjectType objectType,
                                  string owner, string uniqueName)
  {
    // Uses the subclass's routine-source SQL; the table is named after the object type.
    string sql = getRoutineSourceSQL(objectType, owner, uniqueName) ;

    return processSql(objectType.ToString(), sql);
  } // end of function


  /// <summary>
  /// Gets debug catalog.
  /// </summary>
  /// <returns>DataSet</returns>
  public DataSet getServerObjectDebugCatalog(string objectID)
  {
    // Always returns null here.
    return null ;
  } // end of function


  /// <summary>
  /// Subclasses override these builders to supply platform catalog SQL; the base versions return
  /// null, which callers pass straight to processSql.
  /// </summary>
  public virtual string getObjectsSQL(ObjectType objectType, Filter filterObj)
  {
    return null;
  } // end of function

  public virtual string getObjectsSQL(ObjectType objectType, string owner,
                                    string uniqueName)
  {
    return null ;
  } // end of function

  public virtual string getObjectDetailsSQL(ObjectType objectType,  Filter filterObj)
  {
    return null;
  } // end of function

  public virtual string getObjectDetailsSQL(ObjectType  objectType,
                                            string schemaName,   string uniqueName)
  {
    return null ;
  } // end of function


  public virtual string getRoutineSourceSQL(ObjectType  objectType,
                                            string owner,   string uniqueName)
  {
    return null ;
  } // end of function

  /// <summary>
  /// Base versions return null; subclasses supply the SQL for setting and reading the current
  /// schema.
  /// </summary>
  public virtual string getSetCurrentSchemaSQL(string defaultCurrentSchema)
  {
    return null;
  }

  public virtual string getGetCurrentSchemaSQL()
  {
    return null;
  }
} // end of class
} // end of IBM.Data.Tools.db2vdbax namespace
