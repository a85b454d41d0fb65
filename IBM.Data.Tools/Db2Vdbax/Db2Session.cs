/*
 * Wraps one DB2 connection and one reused DB2Command so callers can run SQL text, parameterized
 * statements and stored routines, and get the results back as DataSets or their XML. Every
 * execution path goes through ProcessSql, ProcessSqlParam or ProcessSqlRowsAffected. Each of these
 * overwrites the shared command's text, connection, timeout and transaction before running it, so
 * calls on one session must not overlap. A transaction started with BeginTransaction stays in a
 * field and is attached to every later command until it is replaced. Object and column lookups
 * take their SQL from virtual builder methods that return null here, so they only produce results
 * through an override.
 */
using System;
using System.Collections;
using System.IO;
using IBM.Data.DB2;
using System.Data.Common;
using System.Data;
using System.Xml;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Db2Vdbax
{
	/// <summary>
	/// Holds the connection, the active transaction and the single command that all execution
	/// methods share; this state persists across calls, so calls on one instance must not run
	/// concurrently.
	/// </summary>
	public class Db2Session
	{
      /// <summary>
      /// Platform kind and release are compared in InstallAssembly to choose the install routine
      /// name: DB2UDB at V8 selects a different routine from every other combination.
      /// </summary>
      protected  DbPlatformName PlatformKind;
      protected DbPlatformVersion PlatformRelease;
      /// <summary>
      /// Created by both constructors; it is null only when the first constructor receives a null
      /// profile.
      /// </summary>
      protected DB2Connection AdoConnection;
      /// <summary>
      /// Set by BeginTransaction or the Transaction property; the Process methods attach it to
      /// every command while it is non-null.
      /// </summary>
      protected DB2Transaction ActiveTransaction;
      /// <summary>
      /// One command object is reused by every execution method; each call overwrites its text,
      /// connection and timeout, and ProcessSqlParam also clears its parameters.
      /// </summary>
      protected DB2Command Command;

      /// <summary>
      /// Static, so trace output from all sessions goes to the same two logs; buildTraceLog is
      /// written only by RunSql390Build.
      /// </summary>
      private static TraceLog traceLog = new TraceLog();
      private static TraceLog buildTraceLog = new TraceLog();
      /// <summary>
      /// Prepended to SQL text when non-empty, except by ProcessSqlParam when it runs a stored
      /// routine by name.
      /// </summary>
      private string commandPrefix;
      /// <summary>
      /// First choice when RunSql390Build qualifies an unqualified routine name and fills its
      /// schema parameter, ahead of Qualifier and then userId.
      /// </summary>
      private string defaultSchema;
      private string userId;
      /// <summary>
      /// Second choice after defaultSchema for qualifying routine names; internal so other types in
      /// the assembly can read or set it.
      /// </summary>
      internal string Qualifier;

      // constructor 1
      public Db2Session(ConnectionInfo lcp)
      {

         // A null profile leaves the connection and command null, so Open2 and Close2 throw their
         // "adoConn obj is NULL" exception and the execution methods fail with
         // NullReferenceException.
         if (lcp == null) return;
         // define the database connection
         AdoConnection = new DB2Connection();
         string connString = "";

         // Qualifier and userId are taken only from non-empty values; otherwise they stay null and
         // drop out of the name fallback in RunSql390Build.
         if (lcp.g() != null)
            if (lcp.g().Length != 0)
               Qualifier = lcp.g();

         if (lcp.h() != null)
            if (lcp.h().Length != 0)
               userId = lcp.h();

         // When this check on lcp.c() passes, that value becomes the whole connection string and
         // no keyword pairs are added; otherwise a string is assembled from lcp.d(), lcp.h(),
         // lcp.a() and lcp.f().
         if (StringHelper.b(lcp.c()))
            connString = lcp.c();
         else if (lcp.d() != null)
         {
            if (lcp.d().Length != 0)
            {
               // Each pair ends with its own semicolon, so for lcp.d() = "SAMPLE" and lcp.h() =
               // "dbuser" the string so far is "database=SAMPLE;user id=dbuser;".
               connString = "database=" + lcp.d() + ";";

               if (lcp.h() != null)
               {
                  if (lcp.h().Length != 0)
                  {
                     userId = lcp.h();
                     connString += "user id=" + lcp.h() + ";";
                     // The password pair is appended only inside the user-id branch, so a password
                     // without a user id is dropped.
                     if (lcp.a() != null)
                        if (lcp.a().Length != 0)
                           connString += "password=" + lcp.a() + ";";
                  }
               }

               if (StringHelper.b(lcp.f()))
                  connString += "server=" + lcp.f() + ";";
            }
         }

         if (lcp.DefaultBuildOwner != null)
            if (lcp.DefaultBuildOwner.Length != 0)
               defaultSchema = lcp.DefaultBuildOwner;

         // An empty assembled string is stored as null rather than "", so the connection has no
         // connection string until a caller sets one through the Connection property.
         if (connString.Length != 0)
            AdoConnection.ConnectionString = connString;
         else
            AdoConnection.ConnectionString = null;

         PlatformKind = lcp.a();
         PlatformRelease = lcp.a();

         // The command is created without a connection; each execution method binds it to
         // AdoConnection just before running it.
         Command = new DB2Command();
      }


      // constructor 2
      private Db2Session(string sDatabase, string sUserId, string sPassword, string sSchema)
      {
         AdoConnection = new DB2Connection();
         // All three key pairs are always present, so an empty password still produces a trailing
         // "password=".
         AdoConnection.ConnectionString = "database=" + sDatabase
            + ";user id=" + sUserId + ";password=" + sPassword;
         // Platform and release are fixed to DB2UDB and V9_1 here rather than read from a profile.
         PlatformKind = DbPlatformName.DB2UDB;
         PlatformRelease = DbPlatformVersion.V9_1;

         // The schema argument goes into Qualifier while defaultSchema stays null, so
         // RunSql390Build qualifies routine names with Qualifier first.
         userId = sUserId;
         Qualifier = sSchema;
      }


      public void Open2()
      {
         if (AdoConnection == null)
            throw new Exception("IBM.Data.Tools.db2vdbax: adoConn obj is NULL");
         // Opening first is required for ProcessSqlRowsAffected and InstallAssembly, whose
         // ExecuteNonQuery calls need an open connection; the Fill paths open a closed connection
         // themselves.
         AdoConnection.Open();
      }

      public void Close2()
      {
         if (AdoConnection == null)
            throw new Exception("IBM.Data.Tools.db2vdbax: adoConn obj is NULL");
         AdoConnection.Close();
      }

      public void Commit2()
      {
         // Does nothing, without error, when there is no transaction or the connection is not
         // open; the finished transaction is cleared afterwards, so a new one must be begun for
         // the next unit of work.
         if (ActiveTransaction != null && AdoConnection != null && AdoConnection.State == System.Data.ConnectionState.Open)
         {
            ActiveTransaction.Commit();
            ActiveTransaction = null;
            if (Command != null)
               Command.Transaction = null;
         }
      }

      public void Rollback2()
      {
         // Follows the same silent no-op conditions as Commit2.
         if (ActiveTransaction != null && AdoConnection != null && AdoConnection.State == System.Data.ConnectionState.Open)
         {
            ActiveTransaction.Rollback();
            ActiveTransaction = null;
            if (Command != null)
               Command.Transaction = null;
         }
      }


      public void BeginTransaction()
      { 
         // ADO.NET requires an open connection here; the new transaction replaces the field's
         // previous value.
         ActiveTransaction = AdoConnection.BeginTransaction();
      }

      public void BeginTransaction(IsolationLevel isolationLevel)
      { 
         // Same as the overload above, with the isolation level passed through to the provider.
         ActiveTransaction = AdoConnection.BeginTransaction(isolationLevel);
      }

      #region properties
      /// <summary>
      /// Exposes the live connection, so a caller can set its ConnectionString or open it directly.
      /// </summary>
      public DB2Connection Connection
      {
         get { return AdoConnection; }
      }

      public DbPlatformName Platform
		{
			get
			{
				return PlatformKind;
			}
			set
			{
				PlatformKind = value;
			}
		}

      public DbPlatformVersion Version
		{
			get
			{
				return PlatformRelease;
			}
			set
			{
				PlatformRelease = value;
			}
		}

      /// <summary>
      /// Setting a non-null value makes the Process methods attach it to every later command.
      /// </summary>
      public DB2Transaction Transaction
		{
			get
			{
				return ActiveTransaction;
			}
			set
			{
				ActiveTransaction = value;
			}
		}
		#endregion

		/// <summary>
		/// Runs sql as a query and returns a new DataSet whose first table is named sDataSetName;
		/// returns null when the check on sql fails.
		/// </summary>
		private DataSet ProcessSql(string sDataSetName, string sql)
		{
			traceLog.a("processSql", 
				TraceLog.TraceLevel.FUNCTIONBEGIN, 
				1, "DbConn.cs", 10); 

            string sText;
            if ( StringHelper.b(sql) )
            {
                // No separator is inserted: with prefix "P " and sql "SELECT 1" the text becomes
                // "P SELECT 1", so the prefix must carry its own trailing delimiter.
                if (commandPrefix != null)
                    if ( commandPrefix.Length != 0 )
                        sText = commandPrefix + sql;
                    else
                        sText = sql;
                else
                    sText = sql;

                Command.CommandText = sText;
                Command.CommandType = System.Data.CommandType.Text;
                Command.Parameters.Clear();
                traceLog.b(15, sText);
				Command.Connection = AdoConnection;
				// 30 is the starting timeout, passed by reference to ArgumentHelper.f before it is
				// applied; CommandTimeout is measured in seconds.
				int timeout = 30;
				ArgumentHelper.f(ref timeout);
				Command.CommandTimeout = timeout; 
				if (ActiveTransaction != null) 
					Command.Transaction = ActiveTransaction; 

                DB2DataAdapter adapter = new DB2DataAdapter();
                adapter.SelectCommand = Command;
				DataSet ds = new DataSet();
                // Fill opens a closed connection and closes it again afterwards; the first result
                // table is named sDataSetName and any further ones sDataSetName1, sDataSetName2
                // and so on.
                adapter.Fill(ds, sDataSetName);

				traceLog.a(17, 0);
                return ds;
            }
            else return null;
		}

		/// <summary>
		/// Starts from the same 30-second default as ProcessSql, then delegates to the overload
		/// that takes an explicit timeout.
		/// </summary>
		private DataSet ProcessSqlParam(string mDataSetName, string mSqlStmt, ArrayList mParamList, bool blnSpecial) 
		{
			int timeout = 30;
			ArgumentHelper.f(ref timeout); 
         return ProcessSqlParam(mDataSetName, mSqlStmt, mParamList, blnSpecial, timeout);
		}

      /// <summary>
      /// Runs a statement or routine with bound parameters, then appends tables of parameter
      /// values, so one DataSet carries both the result rows and the outputs; returns null when
      /// either check on the text or the data set name fails.
      /// </summary>
      private DataSet ProcessSqlParam(string mDataSetName, string mSqlStmt, ArrayList mParamList, bool blnSpecial, int intTimeout)
		{
			traceLog.a("processSqlParam", TraceLog.TraceLevel.FUNCTIONBEGIN, 1, "DbConn.cs", 20);

			if (StringHelper.b(mSqlStmt) && StringHelper.b(mDataSetName))
			{
				string sText;
				// blnSpecial means the text is a routine name run as CommandType.StoredProcedure,
				// so the prefix is left off in that case.
				if (commandPrefix != null)
					if (commandPrefix.Length != 0 && !blnSpecial)
						sText = commandPrefix + mSqlStmt;
					else
						sText = mSqlStmt;
				else
					sText = mSqlStmt;
				Command.CommandText = sText;		 
				traceLog.b(25, sText);
				if (blnSpecial)
               Command.CommandType = System.Data.CommandType.StoredProcedure;
				else
					Command.CommandType = System.Data.CommandType.Text;
				Command.Connection = AdoConnection;
				Command.CommandTimeout = intTimeout;
				if (ActiveTransaction != null)
					Command.Transaction = ActiveTransaction;

				DB2DataAdapter myDataAdapter = new DB2DataAdapter();
				myDataAdapter.SelectCommand = Command;
				// Clearing first stops parameters from an earlier call on the shared command from
				// being sent again; the list is then added in order, which matters for positional
				// markers such as the thirteen in RunSql390Build.
				Command.Parameters.Clear();

				if (mParamList != null)
				{
					foreach (DB2Parameter mParameter in mParamList)
					{
						myDataAdapter.SelectCommand.Parameters.Add(mParameter);
					}
				}

				DataSet myData = new DataSet();
				// -1 is the starting value passed by reference; any negative result fills all
				// rows, while a value such as 100 uses Fill's start-record and max-records
				// overload to keep only the first 100 rows from record 0.
				int maxRows = -1;
				ArgumentHelper.d(ref maxRows);
				if (maxRows < 0)
					myDataAdapter.Fill(myData, mDataSetName); 
				else
					myDataAdapter.Fill(myData, 0, maxRows, mDataSetName);

				// Fill has already run the command at this point, so output and return values can
				// now be read from the parameter objects.
				if (mParamList != null && mParamList.Count != 0)
				{
					//Add output parameters into a result set to 
					//be returned back to the used
					DataTable prmOutput = new DataTable(RoutineConstant.OUTPUT.ToString());
					prmOutput.Columns.Add(RoutineConstant.OUTPUT.ToString());

					DataTable prmReturn = new DataTable(RoutineConstant.RETURN.ToString());
					prmReturn.Columns.Add(RoutineConstant.RETURN.ToString());

					DataRow outputParamRow = null;

					//Add input parameters into a result set to 
					//be returned back to the used
					DataTable prmInput = new DataTable(RoutineConstant.INPUT.ToString());
					prmInput.Columns.Add(CacheElem.PARAMETER.ToString());
					prmInput.Columns.Add(CacheElem.VALUE.ToString());

					foreach (DB2Parameter myParam in mParamList)
					{
						switch (myParam.Direction)
						{
							// Output and InputOutput values share the single OUTPUT column, one
							// row per non-null value in list order; if there are three output
							// parameters and the second comes back DBNull, the table gets two
							// rows, so a row's index is not the parameter's position.
							case ParameterDirection.InputOutput:
							case ParameterDirection.Output:
								outputParamRow = prmOutput.NewRow();
								if (myParam.Value != System.DBNull.Value )
								{
									outputParamRow[RoutineConstant.OUTPUT.ToString()] = myParam.Value;
									prmOutput.Rows.Add(outputParamRow);
								}
								break;
							// Return values go into their own RETURN table under the same non-null
							// rule.
							case ParameterDirection.ReturnValue:
								outputParamRow = prmReturn.NewRow();
								if (myParam.Value != System.DBNull.Value)
								{
									outputParamRow[RoutineConstant.RETURN.ToString()] = myParam.Value;
									prmReturn.Rows.Add(outputParamRow);
								}
								break;
							// Unlike outputs, an input row is added even when its value is DBNull,
							// with its cells left empty, so INPUT has exactly one row per input
							// parameter.
							case ParameterDirection.Input:
								outputParamRow = prmInput.NewRow();
								if (myParam.Value != System.DBNull.Value)
								{
									outputParamRow[CacheElem.PARAMETER.ToString()] = myParam.ParameterName;
									outputParamRow[CacheElem.VALUE.ToString()] = myParam.Value;
								}
								prmInput.Rows.Add(outputParamRow);
								break;
						}
					}

					// Each table is attached only when it has rows, so callers must look up
					// OUTPUT, RETURN and INPUT by name rather than assume they exist.
					if (prmOutput.Rows.Count != 0)
						myData.Tables.Add(prmOutput);

					if (prmReturn.Rows.Count != 0)
						myData.Tables.Add(prmReturn);

					if (prmInput.Rows.Count != 0)
						myData.Tables.Add(prmInput);
				}

				traceLog.a(27, 0);
				return myData;
			}
			else return null;
		}

		/// <summary>
		/// Reads an assembly file fully into memory and sends it, with its directory, name and
		/// GUID, to a server install routine. iResultCode reports local failures as -2 for file not
		/// found, -3 for no stream, -4 for an empty file and -5 for a short read. It is -1 for any
		/// exception, and otherwise holds the routine's own result code.
		/// </summary>
		public void InstallAssembly(string sAssemblyFile, string sInDirectory, string sAssemblyName, string sAssemblyGuid, out string sAssemblyExternal, 
			out string sResultToken, out int iResultCode)
		{
			sAssemblyExternal = "";
			sResultToken = "";
			iResultCode = 0;

			String[] apartApartment;
			String[] apartLength;
			String[] apartNoLength;
			System.IO.FileStream filestream = null;

			try
			{
				if (System.IO.File.Exists(sAssemblyFile))
				{
					filestream = new System.IO.FileStream(sAssemblyFile,System.IO.FileMode.Open,System.IO.FileAccess.Read);
					if (filestream != null)
					{
						// The long file length is cast to int, and that int sizes the buffer
						// allocated below.
						int length = (int)filestream.Length;
						if (length != 0)
						{
							byte[] array = new byte[length];
							int read = filestream.Read(array,0,length);
							// A single Read call is expected to fill the buffer; if it returns
							// fewer bytes, the install stops with -5 and the AssemblyCantReadAll
							// message and does not retry.
							if (read == length)
							{
								// The file is closed before the server call, so it is not held
								// open while the routine runs.
								filestream.Close();
								// DB2UDB at V8 calls the routine named "db2psmdr!InstallAssembly";
								// every other platform and release calls
								// SYSPROC.DNET_INSTALLASSEMBLY.
								if (PlatformKind == DbPlatformName.DB2UDB && this.Version == DbPlatformVersion.V8)
                            Command.CommandText = "db2psmdr!InstallAssembly";
								else
									Command.CommandText = "SYSPROC.DNET_INSTALLASSEMBLY";

								Command.CommandType = System.Data.CommandType.StoredProcedure;
								Command.Connection = AdoConnection;
								Command.Parameters.Clear();

								// Parameters are bound by name: three VARCHAR inputs of size 1024,
								// the file bytes as a BLOB declared with size 4194304, two VARCHAR
								// outputs and an integer result code.
								Command.Parameters.Add(new DB2Parameter("INDIRNAME", DB2Type.VarChar, 1024,
									System.Data.ParameterDirection.Input, true, 0,
									0, "INDIRNAME", System.Data.DataRowVersion.Current, null));
								Command.Parameters.Add(new DB2Parameter("INASSEMBLYNAME", DB2Type.VarChar, 1024,
									System.Data.ParameterDirection.Input, true, 0,
									0, "INASSEMBLYNAME", System.Data.DataRowVersion.Current, null));
								Command.Parameters.Add(new DB2Parameter("INASSEMBLYGUID", DB2Type.VarChar, 1024,
									System.Data.ParameterDirection.Input, true, 0,
									0, "INASSEMBLYGUID", System.Data.DataRowVersion.Current, null));
								Command.Parameters.Add(new DB2Parameter("INASSEMBLYBIN", DB2Type.Blob, 4194304,
									System.Data.ParameterDirection.Input, true, 0,
									0, "INASSEMBLYBIN", System.Data.DataRowVersion.Current, null));
								Command.Parameters.Add(new DB2Parameter("OUTASSEMBLYEXTERNAL", DB2Type.VarChar, 1024,
									System.Data.ParameterDirection.Output, true, 0,
									0, "OUTASSEMBLYEXTERNAL", System.Data.DataRowVersion.Current, null));
								Command.Parameters.Add(new DB2Parameter("OUTRESULTCODE", DB2Type.Integer, 4,
									System.Data.ParameterDirection.Output, true, 0,
									0, "OUTRESULTCODE", System.Data.DataRowVersion.Current, null));
								Command.Parameters.Add(new DB2Parameter("OUTRESULTTOKEN", DB2Type.VarChar, 1024,
									System.Data.ParameterDirection.Output, true, 0, 0,
									"OUTRESULTTOKEN", System.Data.DataRowVersion.Current, null));

								Command.Parameters["INDIRNAME"].Value = sInDirectory;
								Command.Parameters["INASSEMBLYNAME"].Value = sAssemblyName;
								Command.Parameters["INASSEMBLYGUID"].Value = sAssemblyGuid;
								// Output sizes are set to 1024 so the provider has room for the
								// returned strings; the output values start as null or 0 before
								// execution.
								Command.Parameters["OUTASSEMBLYEXTERNAL"].Size = 1024;
								Command.Parameters["OUTASSEMBLYEXTERNAL"].Value = null;
								Command.Parameters["OUTRESULTCODE"].Value = 0;
								Command.Parameters["OUTRESULTTOKEN"].Size = 1024;
								Command.Parameters["OUTRESULTTOKEN"].Value = null;
								Command.Parameters["INASSEMBLYBIN"].Value = array;

								Command.ExecuteNonQuery();

								// Outputs are read only after execution; a DBNull result code
								// becomes "" through ToString, Convert.ToInt32 then throws
								// FormatException, and the general handler reports that as -1.
								sAssemblyExternal = Command.Parameters["OUTASSEMBLYEXTERNAL"].Value.ToString();
								string sRC = Command.Parameters["OUTRESULTCODE"].Value.ToString();
								iResultCode = System.Convert.ToInt32(sRC);
								sResultToken = Command.Parameters["OUTRESULTTOKEN"].Value.ToString();
							}
							else // we only read in part of the DLL  
							{
								iResultCode = -5;
								apartLength= new String[1];
								apartLength[0] = sAssemblyFile;
								sResultToken = CNLS.loadString("AssemblyCantReadAll",apartLength);
								return;
							}

						}
						else
						{
							iResultCode = -4;
							apartNoLength= new String[1];
							apartNoLength[0] = sAssemblyFile;
							sResultToken =
								CNLS.loadString("AssemblyNoLength",apartNoLength);

							return;
						}
					}
					else
					{
						iResultCode = -3;
						apartApartment= new String[1];
						apartApartment[0] = sAssemblyFile;
						sResultToken = 
							CNLS.loadString("AssemblyCantRead",apartApartment);
						return;
					}

				}
				else
				{
					iResultCode = -2;
					apartApartment= new String[1];
					apartApartment[0] = sAssemblyFile;
					sResultToken =
						CNLS.loadString("AssemblyNotFound",apartApartment);
					return;
				}
			}
			catch (IBM.Data.DB2.DB2Exception ex)
			{
				// Each provider error is appended as "index: general message: text: native code:
				// source: SQLSTATE" with no separator between entries, so two errors run together
				// in one string.
				iResultCode = -1;
				for (int i=0;i<ex.Errors.Count;i++)
				{
					sResultToken += i.ToString()+": "+
						CNLS.loadString("GeneralError")+
						": "+ex.Errors[i].Message+
						": "+ex.Errors[i].NativeError.ToString()+
						": "+ex.Errors[i].Source+
						": "+ex.Errors[i].SQLState;
				}
			}
			catch (Exception e)
			{
				// Any other exception, such as an IO error while opening the file, sets -1 and
				// keeps only its message.
				iResultCode = -1;
				sResultToken = e.Message;
			}
			finally
			{
				if (filestream != null)
					filestream.Close();
			}
		}


      #region processSqlRowsAffected

      /// <summary>
      /// Executes a row-changing statement and wraps the count in a DataSet named mDataSetName that
      /// holds one SQLROWSAFFECTED table with one row; ADO.NET reports -1 for statements that are
      /// not INSERT, UPDATE or DELETE.
      /// </summary>
      private DataSet ProcessSqlRowsAffected(string mDataSetName, string mSqlStmt)
		{
			traceLog.a("processSqlRowsAffected", 
				TraceLog.TraceLevel.FUNCTIONBEGIN, 
				1, "DbConn.cs", 30); 

			if (StringHelper.b(mSqlStmt) && StringHelper.b(mDataSetName))
			{
				string sText;
				if (commandPrefix != null)
					if ( commandPrefix.Length != 0 )
						sText = commandPrefix + mSqlStmt;
					else
						sText = mSqlStmt;
				else
					sText = mSqlStmt;

				Command.CommandText = sText;
				Command.CommandType = System.Data.CommandType.Text;
				traceLog.b(35, sText);
				Command.Connection = AdoConnection;
				int timeout = 30;
				ArgumentHelper.f(ref timeout);
				Command.CommandTimeout = timeout;
				if (ActiveTransaction != null)
					Command.Transaction = ActiveTransaction;

				// Unlike the Fill paths, ExecuteNonQuery does not open the connection, so Open2
				// must have been called first.
				int iRC = Command.ExecuteNonQuery();
				DataSet myData = new DataSet(mDataSetName);
				DataTable tblResults = new DataTable(SqlStatement.SQLROWSAFFECTED.ToString());
				tblResults.Columns.Add(SqlStatement.SQLROWSAFFECTED.ToString());
				DataRow newRow = tblResults.NewRow();
				newRow[SqlStatement.SQLROWSAFFECTED.ToString()] = iRC ;
				tblResults.Rows.Add(newRow);
				myData.Tables.Add(tblResults);


				traceLog.a(37, 0);
				return myData;
			}
			else return null;

		}

      #endregion

      # region Retrieve system objects

        #region T_TABLE

        /// <summary>
        /// Sends a sql stmt to retrieve objects, based upon a template object and connection profile,
        /// and returns the results in a dataset
        /// </summary>
        public DataSet GetObjects(ObjectType mObjectType, FilterCollection mTemplate)
        {
            // BuildObjectSql returns null in this class, so any result depends on a subclass
            // override; the result table is named after the object type.
            string sql = this.BuildObjectSql(mObjectType, mTemplate);
            return ProcessSql(mObjectType.ToString(), sql);
        }

        /// <summary>
        /// Sends a sql stmt to retrieve objects, based upon a database and object name and connection profile,
        /// and returns the results in a dataset
        /// </summary>
        public DataSet GetObjectsByName(ObjectType mObjectType, string sMetaDatabase, string sMetaObject)
        {
            string sql = this.BuildObjectSqlByName(mObjectType, sMetaDatabase, sMetaObject);
            return ProcessSql(mObjectType.ToString(), sql);
        }

        #endregion

        #region T_TABLECOLUMN
        /// <summary>
        /// Sends a sql stmt to retrieve objects, based upon meta object qualifier and connection profile,
        /// and returns the results in a dataset
        /// </summary>
        public DataSet GetColumns(ObjectType mObjectType, string sMetaDatabase, string sMetaObject)
        {
            // The result table is named COLUMN whichever object type is requested.
            string sql = this.BuildColumnSqlByName(mObjectType, sMetaDatabase, sMetaObject);
            return ProcessSql(DbDataSetFormat.COLUMN.ToString(), sql);
        }

        /// <summary>
        /// Sends a sql stmt to retrieve objects, based upon meta object qualifier and connection profile,
        /// and returns the results in a dataset
        /// </summary>
        public DataSet GetColumnsFor(ObjectType mObjectType, FilterCollection mTemplate)
        {
            string sql = this.BuildColumnSql(mObjectType, mTemplate);
            return ProcessSql(DbDataSetFormat.COLUMN.ToString(), sql);
        }
        #endregion 

        #region T Function/Procedure

        public DataSet ExecuteStatementDataSet(string mSqlStmt)
        {
            return ExecuteStatement(mSqlStmt, null);
        }

        /// <summary>
        /// Dispatches on the first word: DELETE, INSERT or UPDATE in any letter
        /// case returns a rows-affected count, and anything else is run as a query; both paths
        /// bind myParamList.
        /// </summary>
        public DataSet ExecuteStatement(string mSqlStmt, ArrayList myParamList)
        {
            DataSet myResult = null;
            char[] delimiters = { ' ', '\t', '\r', '\n' }; 

            // The trimmed text is split at whitespace, so "UPDATE\tT SET ..." or text with leading
            // spaces still takes the rows-affected path; a null statement throws
            // NullReferenceException here.
            string[] sqlNoun = mSqlStmt.Trim().Split(delimiters);

            if (sqlNoun.Length != 0)
            {
                if (String.Compare(sqlNoun[0], SqlStatement.DELETE.ToString(), true) == 0 ||
                   String.Compare(sqlNoun[0], SqlStatement.INSERT.ToString(), true) == 0 ||
                   String.Compare(sqlNoun[0], SqlStatement.UPDATE.ToString(), true) == 0 )
                {
                    Command.Parameters.Clear();
                    if (myParamList != null)
                        foreach (DB2Parameter mParameter in myParamList)
                            Command.Parameters.Add(mParameter);
                    myResult = ProcessSqlRowsAffected(RoutineConstant.RESULTSET.ToString(), mSqlStmt);
                }
                else
                {
                    myResult = ProcessSqlParam(RoutineConstant.RESULTSET.ToString(), mSqlStmt, myParamList, false);
                }
            }
            else
            {
                myResult = ProcessSqlParam(RoutineConstant.RESULTSET.ToString(), mSqlStmt, myParamList, false);
            }
            return myResult;
        }
        #endregion

        # endregion

        #region Execute Routines
        /// <summary>
        /// Calls a build routine for a SQL procedure through a CALL with thirteen positional
        /// parameters, and returns the routine's result rows plus an OUTPUT table. Returns null
        /// when mCode is NONE, when a non-QUERYLEVEL request has no procedure name, or when BUILD,
        /// REBUILD or BUILD_DEBUG comes without options XML.
        /// </summary>
        public DataSet RunSql390Build(string mSqlText, string mProcName, XmlDocument doc, SPBuildOptions mCode)
        {
            buildTraceLog.a("executeSQL390", TraceLog.TraceLevel.FUNCTIONBEGIN, 1, "DbConn.cs", 50);

            DataSet myResult = null;
            if (mCode == SPBuildOptions.NONE)
            {
                return myResult;
            }
            if (mCode != SPBuildOptions.QUERYLEVEL)
            {
                if (mProcName == null || mProcName.Length == 0)
                    return myResult;
                if (mCode == SPBuildOptions.BUILD || mCode == SPBuildOptions.REBUILD || mCode == SPBuildOptions.BUILD_DEBUG)
                    if (doc == null)
                        return myResult;
            }
            // Enum names form the option path "SQLROUTINE/NONE/"; each option below is read from
            // that path plus its own name, such as "SQLROUTINE/NONE/BUILDUTILITY".
            string sPathOptions = CacheElem.SQLROUTINE.ToString() + "/" + Options390.NONE.ToString() + "/";
            buildTraceLog.c(51, sPathOptions);
            if (doc != null)
                buildTraceLog.a(51, doc.OuterXml);

            string sValue = null;
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.BUILDUTILITY.ToString());
            string sText = "CALL ";
            // A routine named in the BUILDUTILITY option takes precedence; otherwise
            // ArgumentHelper.q is consulted, and SYSPROC.DSNTPSMP is the final fallback.
            if (sValue != null && sValue.Length != 0)
            {
                buildTraceLog.a(52, sValue);
                sText += sValue;
            }
            else
            {
                if (!ArgumentHelper.q(ref sValue) || sValue == null || sValue.Length == 0)
                    sValue = "SYSPROC.DSNTPSMP";
                sText += sValue;
            }
            // The thirteen markers bind by position, so they must match the thirteen parameters
            // added below in exactly this order.
            sText += " (?,?,?,?,?,?,?,?,?,?,?,?,?)";
            buildTraceLog.b(52, sText);
            ArrayList myParamList = new ArrayList();
            DB2Parameter myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 20;
            myParam.Direction = ParameterDirection.Input;
            // The function code is the enum member's name, such as "BUILD" or "QUERYLEVEL".
            myParam.Value = mCode.ToString();
            myParamList.Add(myParam);
            buildTraceLog.c(54, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 27;
            myParam.Direction = ParameterDirection.Input;
            // A name with a dot after its first character is sent as given; otherwise the first
            // non-empty value of defaultSchema, Qualifier and userId is prepended, so "MYPROC"
            // with only Qualifier "ADMIN" set becomes "ADMIN.MYPROC".
            if (mProcName != null && mProcName.Length != 0)
            {
                int sDot = 0;
                sDot = mProcName.IndexOf(".");
                if (sDot > 0)
                    myParam.Value = mProcName;
                else if (defaultSchema != null && defaultSchema.Length != 0)
                    myParam.Value = defaultSchema + "." + mProcName;
                else if (Qualifier != null && Qualifier.Length != 0)
                    myParam.Value = Qualifier + "." + mProcName;
                else if (userId != null && userId.Length != 0)
                    myParam.Value = userId + "." + mProcName;
            }
            else
            {
                myParam.Value = "";
            }
            buildTraceLog.c(56, (String)myParam.Value);
            myParamList.Add(myParam);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 32672;
            myParam.Direction = ParameterDirection.Input;
            // Procedure source is sent only for the three build codes; other codes send an empty
            // string.
            if (mCode == SPBuildOptions.BUILD || mCode == SPBuildOptions.REBUILD || mCode == SPBuildOptions.BUILD_DEBUG)
                myParam.Value = mSqlText;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(58, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 1024;
            myParam.Direction = ParameterDirection.Input;
            // BIND, COMPILE, PRECOMPILE, PRELINK and LINK options follow in turn, each sent as an
            // empty string when no value is found.
            string sUtility = sValue;
            sValue = null;
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.BIND.ToString());
            if (sValue != null && sValue.Length != 0)
                myParam.Value = sValue;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(60, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 225;
            myParam.Direction = ParameterDirection.Input;
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.COMPILE.ToString());
            if (sValue != null && sValue.Length != 0)
                myParam.Value = sValue;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(62, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 225;
            myParam.Direction = ParameterDirection.Input;
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.PRECOMPILE.ToString());
            if (sValue != null && sValue.Length != 0)
                myParam.Value = sValue;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(64, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 225;
            myParam.Direction = ParameterDirection.Input;
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.PRELINK.ToString());
            if (sValue != null && sValue.Length != 0)
                myParam.Value = sValue;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(66, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 225;
            myParam.Direction = ParameterDirection.Input;
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.LINK.ToString());
            if (sValue != null && sValue.Length != 0)
                myParam.Value = sValue;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(68, (String)myParam.Value);
            // Two more input slots are always sent empty.
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 32672;
            myParam.Direction = ParameterDirection.Input;
            myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(70, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 80;
            myParam.Direction = ParameterDirection.Input;
            myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(72, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 8;
            myParam.Direction = ParameterDirection.Input;
            // The schema slot uses the same precedence as name qualification, without the dot
            // check.
            if (defaultSchema != null && defaultSchema.Length != 0)
                myParam.Value = defaultSchema;
            else if (Qualifier != null && Qualifier.Length != 0)
                myParam.Value = Qualifier;
            else if (userId != null && userId.Length != 0)
                myParam.Value = userId;
            else
                myParam.Value = "";
            myParamList.Add(myParam);
            buildTraceLog.c(74, (String)myParam.Value);
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 18;
            myParam.Direction = ParameterDirection.Input;
            // The build utility name is also sent as a parameter, defaulting to the same
            // SYSPROC.DSNTPSMP.
            if (doc != null)
                sValue = XmlOptionReader.a(doc, sPathOptions + Options390.BUILDUTILITY.ToString());
            else
                sValue = sUtility;
            if (sValue != null && sValue.Length != 0)
                myParam.Value = sValue;
            else
                myParam.Value = "SYSPROC.DSNTPSMP";
            myParamList.Add(myParam);
            buildTraceLog.c(76, (String)myParam.Value);
            // This is the only output slot; ProcessSqlParam copies its value into the OUTPUT table
            // when it is not DBNull.
            myParam = new DB2Parameter();
            myParam.DB2Type = DB2Type.VarChar;
            myParam.Size = 225;
            myParam.Direction = ParameterDirection.Output;
            myParamList.Add(myParam);
            // blnSpecial is false because the text is a full CALL statement run as
            // CommandType.Text, so commandPrefix is applied; the result tables are named
            // PROCEDURE.
            myResult = ProcessSqlParam(ObjectType.PROCEDURE.ToString(), sText, myParamList, false);
            if (myResult != null)
                buildTraceLog.a(80, myResult.GetXml());
            buildTraceLog.a(82, 0);
            return myResult;

        }
        #endregion Execute Routines

        #region XML
        /// <summary>
        /// GetXml is called on the result directly, so a null DataSet from the Process methods
        /// throws NullReferenceException.
        /// </summary>
        public string ExecuteStatementXml(string mSqlStmt)
        {
            return ExecuteStatementDataSet(mSqlStmt).GetXml();
        }

        public string ExecuteStatementXmlWithParams(string mSqlStmt, ArrayList myParamList)
        {
            return ExecuteStatement(mSqlStmt, myParamList).GetXml();
        }

        /// <summary>
        /// mSqlStmt is the routine name, run as CommandType.StoredProcedure without the prefix.
        /// </summary>
        public DataSet ExecuteStoredRoutine(string mSqlStmt, ArrayList myParamList)
        {
            return ProcessSqlParam(RoutineConstant.RESULTSET.ToString(), mSqlStmt, myParamList, true);
        }

        /// <summary>
        /// The caller's timeout is used as given, skipping the 30-second default lookup.
        /// </summary>
        public DataSet ExecuteStoredRoutineWithTimeout(string mSqlStmt, ArrayList myParamList, int intTimeout)
        {
            return ProcessSqlParam(RoutineConstant.RESULTSET.ToString(), mSqlStmt, myParamList, true, intTimeout);
        }
        #endregion

        public DataSet GetObjectsFiltered(ObjectType mObjectType, string mMetaDatabase, string mMetaObject)
        {
            // Get the mDatabaseTypeConn sql object string
            string sql = BuildFilteredSql(mObjectType, mMetaDatabase, mMetaObject);

            return ProcessSql(mObjectType.ToString(), sql);
        }

        /// <summary>
        /// Always returns null; the statement argument is ignored.
        /// </summary>
        public DataSet GetEmptyDataSet(string mSqlStmt)
        {
            return null;
        }

        #region get sys meta object scripts 
        /// <summary>
        /// These are hooks for subclasses: each base version returns null, and GetObjects,
        /// GetColumns, GetObjectsFiltered and the other lookups pass that result straight to
        /// ProcessSql.
        /// </summary>
        public virtual string BuildObjectSql(ObjectType mObjectType, FilterCollection mTemplate)
        {
            return null;
        }
        public virtual string BuildObjectSqlByName(ObjectType mObjectType, string metaQualifier, string metaObject)
        {
            return null;
        }
        public virtual string BuildColumnSql(ObjectType mObjectType, FilterCollection mTemplate)
        {
            return null;
        }
        public virtual string BuildColumnSqlByName(ObjectType mObjectType, string metaQualifier, string metaObject)
        {
            return null;
        }
        public virtual string BuildFilteredSql(ObjectType mObjectType, string myDatabaseName, string myObjectName)
        {
            return null;
        }
        public virtual string BuildSql(string sVersion)
        {
            return null;
        }
        public virtual string GetCurrentSchemaSql()
        {
            return null;
        }
        #endregion
    }
}
