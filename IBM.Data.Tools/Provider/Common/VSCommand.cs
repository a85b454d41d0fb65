/*
 * Wraps an ADO.NET DbCommand so tool code can run SQL and get back a row count, a DataTable, a
 * DataSet of results or result shapes, a reader, or a text validation report. Each call is traced
 * through both VSTrace and VsaiDB2Trace. ExecuteCommand and the table and data-set methods open
 * the command's connection only when it is not already open, and close it in finally only if they
 * opened it, so a caller that holds an open connection keeps it open. Most failures are traced and
 * rethrown as VSCommandException with the original as inner exception. The transaction-aware
 * variants begin or reuse a transaction, commit or roll back by option, and then attempt a
 * rollback during cleanup. Result sets with an XML column are copied by hand into string columns
 * instead of going through DataTable.Load.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using System.Collections.Generic;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>Defines a command that wraps a DbCommand and adds tracing, timeouts and transaction handling.</summary>
    public class VSCommand
    {
        /// <summary>
        /// The single wrapped command that every member reads its connection, text, type,
        /// parameters and transaction from; derived classes can reach it directly.
        /// </summary>
        protected DbCommand dbCommand = null;

        /// <summary>
        /// Returns the wrapped command itself, so changes made through it affect every later call
        /// on this wrapper.
        /// </summary>
        public DbCommand DbCommandInst
        {
            get { return this.dbCommand; }
        }

        /// <summary>
        /// Wraps an existing command as is; a null argument is not checked here and is stored
        /// unchanged.
        /// </summary>
        public VSCommand(DbCommand dbCommand)
        {
            this.dbCommand = dbCommand;
        }

        /// <summary>Construct an VS command</summary>
        /// <param name="commandText"></param>
        /// <param name="commandType"></param>
        /// <param name="conn"></param>
        public VSCommand(string commandText, System.Data.CommandType commandType, VSConnection conn)
        {
            // A null connection, a null text or an empty text is rejected; text made only of
            // spaces passes this check.
            if (conn == null || null == commandText || commandText.Length == 0)
            {
                throw new ArgumentException("VSCommand");
            }
            // The command is created by the wrapped connection, so its provider type matches that
            // connection.
            dbCommand = conn.DbConnectionInst.CreateCommand();
            dbCommand.CommandText = commandText;
            dbCommand.CommandType = commandType;
            dbCommand.Connection = conn.DbConnectionInst;
        }

        /// <summary>Create a parameter for a parameter.  To complete the creation call VSCommand.Parameters.Add( param )</summary>
        public virtual VSParameter CreateParameter()
        {
            // The provider creates the parameter, which is then wrapped; it is not added to the
            // command's parameter collection.
            return new VSParameter(DbCommandInst.CreateParameter());
        }

        /// <summary>execute the command that was created. only inserts/updates/deletes</summary>
        public int ExecuteCommand()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(775);

            // Records whether this method opened the connection, so that finally closes only a
            // connection it opened itself.
            bool wasClosed = false;
            int ret = 0;
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }
                // ExecuteNonQuery returns the provider's count of affected rows, which becomes the
                // result.
                ret = this.dbCommand.ExecuteNonQuery();
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VsaiDB2Trace.FncData(775, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
            }
            catch (Exception e)
            {
                if (e != null)
                {
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                                            "Could not  execute command:  " + this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                    VsaiDB2Trace.FncData(775, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                    // Any failure is wrapped with the command text in the message and the original
                    // as inner exception.
                    throw new VSCommandException("Could not  execute command:" + this.DbCommandInst.CommandText, e);
                }
            }
            finally
            {
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
            }
            // Returns the affected-row count as the provider reported it.
            return ret;
        }

        /// <summary>get the data table that is the result of this command</summary>
        public DataTable GetDataTable()
        {
            return GetDataTable(CommandBehavior.Default);
        }

        /// <summary>
        /// Scans every column without stopping early and returns true if any column's type name,
        /// upper-cased with the invariant culture, is XML. For type names INTEGER, xml, VARCHAR it
        /// returns true; a reader with zero fields returns false.
        /// </summary>
        private bool doesContainXml(IDataReader dr)
        {
            bool bRes = false;
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetDataTypeName(i).ToUpperInvariant() == "XML")
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Same test for a DbDataReader. C# picks the overload by the static type, so GetDataTable,
        /// which holds a DbDataReader, uses this one, and GetDataSet(bool), which holds an
        /// IDataReader, uses the other.
        /// </summary>
        private bool doesContainXml(DbDataReader dr)
        {
            bool bRes = false;
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetDataTypeName(i).ToUpperInvariant() == "XML")
                {
                    bRes = true;
                }
            }
            return bRes;
        }

        /// <summary>
        /// Builds a table from the reader row by row. XML columns become string columns marked with
        /// the extended property "xmldatatype" = "true". A cell that cannot be read is stored as
        /// DBNull instead of failing the whole table. As DataTable.Load does, the rows read are left
        /// unchanged, so a save of the table's data updates only the rows edited. This overload
        /// leaves the reader open for the caller to close.
        /// </summary>
        private DataTable createXmlDataTable(DbDataReader dr)
        {
            DataTable dt = new DataTable();

            // One column is added per reader field, in field order, so column index i matches
            // field i; the fill loop below depends on that alignment.
            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetDataTypeName(i).ToUpperInvariant() != "XML")
                {
                    dt.Columns.Add(dr.GetName(i), dr.GetFieldType(i));
                }
                else
                {
                    DataColumn col = dt.Columns.Add(dr.GetName(i), typeof(String));
                    col.ExtendedProperties.Add("xmldatatype", "true");
                }
            }
            // Only the current result set is read; NextResult is never called here, so any later
            // results stay on the reader.
            while (dr.Read())
            {
                // Rows.Add with no values appends a row of defaults, which the loop then fills
                // cell by cell.
                DataRow nRow = dt.Rows.Add();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    try
                    {
                        // The type name is checked again for each cell, so an XML field is read
                        // with GetString to match its string column.
                        if (dr.GetDataTypeName(i).ToUpperInvariant() == "XML")
                        {
                            nRow[i] = dr.GetString(i);
                        }
                        else
                        {
                            nRow[i] = dr.GetValue(i);
                        }
                    }
                    catch
                    {
                        nRow[i] = System.DBNull.Value;
                    }
                }
            }
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// Builds a table from an IDataReader with the same column mapping and the same DBNull
        /// fallback per cell. Unlike the DbDataReader overload it never calls AcceptChanges, so
        /// every row stays in the Added state, and it closes the reader itself.
        /// </summary>
        private DataTable createXmlDataTable(IDataReader dr)
        {
            DataTable dt = new DataTable();

            for (int i = 0; i < dr.FieldCount; i++)
            {
                if (dr.GetDataTypeName(i).ToUpperInvariant() != "XML")
                {
                    dt.Columns.Add(dr.GetName(i), dr.GetFieldType(i));
                }
                else
                {
                    DataColumn col = dt.Columns.Add(dr.GetName(i), typeof(String));
                    col.ExtendedProperties.Add("xmldatatype", "true");
                }
            }
            while (dr.Read())
            {
                DataRow nRow = dt.Rows.Add();
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    try
                    {
                        if (dr.GetDataTypeName(i).ToUpperInvariant() == "XML")
                        {
                            nRow[i] = dr.GetString(i);
                        }
                        else
                        {
                            nRow[i] = dr.GetValue(i);
                        }
                    }
                    catch
                    {
                        nRow[i] = System.DBNull.Value;
                    }
                }
            }
            // Closing here also discards any result sets that come after the one just read.
            dr.Close();
            return dt;
        }

        /// <summary>get the data table that is the result of this command</summary>
        /// <param name="behavior"></param>
        public DataTable GetDataTable(CommandBehavior behavior)
        {
            // Runs the command and returns its first result set as a table, opening and closing
            // the connection as needed.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(774);
            // True only when this method opened the connection, which finally uses to decide
            // whether to close it.
            bool wasClosed = false;
            DbDataReader dr = null;
            DataTable dt = new DataTable();
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }

                // The command timeout changes only when user settings supply one; otherwise the
                // command keeps its current timeout.
                int iTimeout = 0;
                if (UserSettingsUtil.getTimeout(out iTimeout))
                {
                    this.dbCommand.CommandTimeout = iTimeout;
                }

                dr = this.dbCommand.ExecuteReader(behavior);
                if (dr == null)
                {
                    throw new VSCommandException("GetDataTable returned null DbReader");
                }
                // A result with any XML column is built by createXmlDataTable; others use
                // DataTable.Load.
                if (this.doesContainXml(dr))
                {
                    dt = this.createXmlDataTable(dr);
                }
                else
                {
                    dt.Load(dr);
                }
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + behavior);
                VsaiDB2Trace.FncData(774, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + behavior);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(774, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                throw new VSCommandException("Could not GetDataTable", e);
            }
            finally
            {
                // On the XML path the reader is still open at this point, so this close is what
                // releases it.
                if (dr != null)
                {
                    dr.Close();
                }
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return dt;
        }

        /// <summary>get the data table that is the result of this command, execute with the transaction option provided</summary>
        /// <param name="transactionOption"></param>
        public DataTable GetDataTable(VSTransactionOption transactionOption)
        {
            return GetDataTable(CommandBehavior.Default, transactionOption);
        }

        /// <summary>get the data table that is the result of this command, execute with the transaction option provided</summary>
        /// <param name="behavior"></param>
        /// <param name="transactionOption"></param>
        public DataTable GetDataTable(CommandBehavior behavior, VSTransactionOption transactionOption)
        {
            // Runs the command inside a transaction and then commits or rolls back according to
            // the option; NoCommit skips the transaction and delegates.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(774);
            bool wasClosed = false;
            DataTable dt = new DataTable();
            DbDataReader dr = null;
            try
            {
                // this transaction option implies autocommit					
                if (VSTransactionOption.NoCommit == transactionOption)
                {
                    // Delegates to the overload without a transaction, which handles the
                    // connection and XML columns itself.
                    dt = GetDataTable(behavior);
                }
                else
                {
                    if (this.dbCommand.Connection.State != ConnectionState.Open)
                    {
                        this.dbCommand.Connection.Open();
                        wasClosed = true;
                    }
                    DbTransaction transaction = null;
                    // A transaction already attached to the command is reused; only when none is
                    // attached is a new one begun on the connection and attached.
                    if (this.dbCommand.Transaction == null)
                    {
                        transaction = this.dbCommand.Connection.BeginTransaction();
                        this.dbCommand.Transaction = transaction;
                    }
                    else
                    {
                        transaction = this.dbCommand.Transaction;
                    }

                    int iTimeout = 0;
                    if (UserSettingsUtil.getTimeout(out iTimeout))
                    {
                        this.dbCommand.CommandTimeout = iTimeout;
                    }

                    dr = this.dbCommand.ExecuteReader(behavior);
                    // This path always uses DataTable.Load, without the XML column handling of the
                    // other overload.
                    dt.Load(dr);
                    // Only Commit and Rollback act here; with any other option the work stays
                    // pending until the rollback in finally.
                    if (VSTransactionOption.Commit == transactionOption)
                    {
                        transaction.Commit();
                    }
                    else if (VSTransactionOption.Rollback == transactionOption)
                    {
                        transaction.Rollback();
                    }
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                            this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + transactionOption + " " + behavior);
                    VsaiDB2Trace.FncData(774, 3, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + transactionOption + " " + behavior);

                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(774, 4, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                throw new VSCommandException("Could not GetDataTable", e);
            }
            finally
            {
                try
                {
                    // Rolls back whatever transaction is attached to the command at this point,
                    // including one the caller attached before the call and one already committed
                    // above. An exception from this rollback is swallowed so the cleanup below
                    // still runs.
                    if (this.dbCommand.Transaction != null)
                    {
                        this.dbCommand.Transaction.Rollback();
                    }
                }
                catch
                {
                }

                if (dr != null)
                {
                    dr.Close();
                }
                // The transaction is detached, so later executions through this command run
                // without it.
                this.dbCommand.Transaction = null;
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return dt;
        }

        /// <summary>Get a DataSet that contains the shape information of each result set returned by the command.</summary>
        /// <param name="behavior"></param>
        public DataSet GetSchemaDataSet(CommandBehavior behavior)
        {
            // Returns a DataSet holding one schema table per result set, so the shapes of the
            // results can be read without their rows.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(773);
            bool wasClosed = false;
            DataSet ds = null;
            DbDataReader dr = null;
            DbTransaction tran = null;
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }
                // read in shapes
                tran = this.dbCommand.Connection.BeginTransaction();
                // Each execution here runs in a new transaction that finally rolls back, which
                // undoes whatever the command did to the data.
                this.dbCommand.Transaction = tran;
                DataTable schemaTbl = new DataTable(); //stores schema info for 1 resultset
                ds = new DataSet(); //stores all resultsets and its shapes

                int iTimeout = 0;
                if (UserSettingsUtil.getTimeout(out iTimeout))
                {
                    this.dbCommand.CommandTimeout = iTimeout;
                }

                dr = this.dbCommand.ExecuteReader(behavior);
                if (dr == null)
                {
                    throw new VSCommandException("GetDataSet");
                }
                // Tables are named RESULTSET, then RESULTSET1, RESULTSET2 and so on. rsNum
                // advances even when a result has no schema table, so each name follows the
                // position of its result; for example, if the second result has none, the third
                // result's table is RESULTSET2.
                int rsNum = 0; //to keep track of table for the resultsets
                do
                {
                    schemaTbl = dr.GetSchemaTable();
                    if (schemaTbl != null)
                    {
                        if (rsNum == 0)
                        {
                            schemaTbl.TableName = "RESULTSET";
                        }
                        else
                        {
                            schemaTbl.TableName = "RESULTSET" + rsNum;
                        }
                        ds.Tables.Add(schemaTbl);
                    }
                    rsNum++;
                } while (dr.NextResult());
                // The reader is closed once every result has been visited; finally closes it again
                // harmlessly if this line is not reached.
                dr.Close();

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + behavior);
                VsaiDB2Trace.FncData(773, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + behavior);

            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        "Could not GetDataSet:  " + this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(773, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                throw new VSCommandException("Could not GetDataSet", e);
            }
            finally
            {
                try
                {
                    // tran is still null if opening the connection or beginning the transaction
                    // failed; the empty catch absorbs the resulting exception as well as any
                    // rollback error.
                    tran.Rollback();
                }
                catch
                {
                }

                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
                if (dr != null)
                {
                    dr.Close();
                }
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return ds;
        }

        /// <summary>Get a DataSet with one table per result set, named SchemaTable followed by its number, whose columns describe the shape of that result set.</summary>
        /// <param name="behavior"></param>
        public DataSet GetSchemaDataSetDataSource(CommandBehavior behavior)
        {
            // Returns a DataSet of empty tables whose columns mirror each result set's columns,
            // one table per result.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(772);
            bool wasClosed = false;
            DataSet ds = null;
            DbDataReader dr = null;
            DbTransaction tran = null;
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }
                // read in shapes
                tran = this.dbCommand.Connection.BeginTransaction();
                this.dbCommand.Transaction = tran;

                int iTimeout = 0;
                if (UserSettingsUtil.getTimeout(out iTimeout))
                {
                    this.dbCommand.CommandTimeout = iTimeout;
                }

                dr = this.dbCommand.ExecuteReader(behavior);
                if (dr == null)
                {
                    throw new VSCommandException("GetDataSet");
                }

                // Tables are named SchemaTable0, SchemaTable1 and so on, one per result, and a
                // result without a schema table still adds an empty table.
                ds = new DataSet();
                int j = 0;
                do //Exectes for the Number of tables in the result : Call = 1  
                {
                    DataTable schemaTbl = new DataTable("SchemaTable" + j); //stores schema info for 1 resultset

                    DataTable dt = dr.GetSchemaTable();
                    if (dt != null)
                    {
                        foreach (DataRow dtRow in dt.Rows)
                        {
                            // Each row of the provider's schema table becomes one column: field 0
                            // supplies the name and the text of field 5 is resolved with
                            // Type.GetType to give the column type.
                            schemaTbl.Columns.Add(dtRow[0].ToString(), Type.GetType(dtRow[5].ToString()));
                        }
                    }
                    ds.Tables.Add(schemaTbl);
                    j++;
                } while (dr.NextResult());
                dr.Close();
                // Traces the cells of the first table; these tables get columns but no rows, so
                // this loop writes nothing for them.
                foreach (DataRow dsRow in ds.Tables[0].Rows)
                {
                    foreach (DataColumn myCol in ds.Tables[0].Columns)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                                dsRow[myCol].ToString());
                    }
                }
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + behavior);
                VsaiDB2Trace.FncData(772, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + behavior);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        "Could not GetSchemaDataSet:  " + this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(772, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + "  " + e.Message);
                throw new VSCommandException("Could not GetDataSet", e);
            }
            finally
            {
                // The rollback runs only when a transaction was begun, undoing any effect the
                // execution had on the data.
                if (tran != null)
                {
                    tran.Rollback();
                }
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
                if (dr != null)
                {
                    dr.Close();
                }
            }
            // The caller gets either a set with at least one table or a VSCommandException.
            if (null == ds || null == ds.Tables || 0 == ds.Tables.Count)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError, "Could not GetDataSet");
                VsaiDB2Trace.FncData(772, 3, "Could not GetDataSet");
                throw new VSCommandException("Could not GetDataSet");
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return ds;
        }

        /// <summary>get the data set that is the result of this command, execute with the transaction option provided</summary>
        /// <param name="behavior"></param>
        /// <param name="transactionOption"></param>
        public DataSet GetDataSet(CommandBehavior behavior, VSTransactionOption transactionOption)
        {
            // Loads every result set into its own table, running the command in a transaction
            // unless the option is NoCommit.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(771);
            bool wasClosed = false;
            DataSet ds = null;
            DbDataReader dr = null;
            DbTransaction transaction = null;
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }
                // With NoCommit, transaction stays null, and the assignment in the loop attaches
                // null to the command.
                if (VSTransactionOption.NoCommit != transactionOption)
                {
                    transaction = this.dbCommand.Connection.BeginTransaction();
                }

                DataTable dt = new DataTable();
                ds = new DataSet();
                // The command runs only on the first pass. DataTable.Load reads one result and
                // moves to the next, and it closes the reader after the last result, which ends
                // the loop. Three result sets give three tables. The timeout is re-read on each
                // pass but only takes effect before the first execution.
                do
                {
                    dt = new DataTable();
                    int iTimeout = 0;
                    if (UserSettingsUtil.getTimeout(out iTimeout))
                    {
                        this.dbCommand.CommandTimeout = iTimeout;
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo,
                                "VSCommand.GetDataSet(commandbehavior:VSTransactionOption)..CommandTimeout property set");
                        VsaiDB2Trace.FncData(771, 2, "XmlServerExplorerCLP.Exec() ..Timeout of process set to " + iTimeout);
                    }

                    dbCommand.Transaction = transaction;
                    if (dr == null)
                    {
                        dr = this.dbCommand.ExecuteReader(behavior);
                    }
                    if (dr == null)
                    {
                        throw new VSCommandException("GetDataSet: Returned null DBReader");
                    }
                    dt.Load(dr);
                    ds.Tables.Add(dt);
                } while (!dr.IsClosed);

                // Commit or Rollback is applied here; after a commit, the rollback attempted in
                // finally fails and its exception is swallowed.
                if (VSTransactionOption.Commit == transactionOption)
                {
                    transaction.Commit();
                }
                else if (VSTransactionOption.Rollback == transactionOption)
                {
                    transaction.Rollback();
                }
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + transactionOption + " " + behavior);
                VsaiDB2Trace.FncData(771, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + transactionOption + " " + behavior);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(771, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                throw new VSCommandException("Could not GetDataSet", e);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                // The transaction is rolled back if still possible and then disposed, even when an
                // exception is propagating.
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch
                    {
                    }
                    transaction.Dispose();
                }
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
            }

            // The caller gets either a set with at least one table or a VSCommandException.
            if (null == ds || null == ds.Tables || 0 == ds.Tables.Count)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VsaiDB2Trace.FncData(771, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                throw new VSCommandException("Could not GetDataSet");
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return ds;
        }

        /// <summary>get the data set that is the result of this command</summary>
        public DataSet GetDataSet()
        {
            // Runs the command with the timeout from user settings applied when one is configured.
            return GetDataSet(false);
        }

        /// <summary>
        /// Runs the command and builds a DataSet for a data view: for a CALL statement, a table of
        /// the first result's values; one table per non-cursor output value; then one table per
        /// result set, with names taken from the cursor output parameters.
        /// </summary>
        public DataSet GetDataSet(bool bIgnoreTimeout)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(771);
            bool wasClosed = false;
            DataSet ds = null;
            IDataReader dr = null;
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }

                DataTable dt = new DataTable();
                ds = new DataSet();

                // When bIgnoreTimeout is true the command keeps its current timeout.
                if (!bIgnoreTimeout)
                {
                    int iTimeout = 0;
                    if (UserSettingsUtil.getTimeout(out iTimeout))
                    {
                        this.dbCommand.CommandTimeout = iTimeout;
                    }
                }

                // Every parameter name gets a leading @ only for the execution below; P1 becomes
                // @P1.
                for (int i = 0; i < dbCommand.Parameters.Count; i++)
                {
                    string str = "@";
                    str += dbCommand.Parameters[i].ParameterName;
                    dbCommand.Parameters[i].ParameterName = str;
                }

                try
                {
                    dr = this.dbCommand.ExecuteReader();
                }
                finally
                {
                    // Runs even if execution throws and strips one leading @ from each name,
                    // restoring P1. A name that was already @X becomes @@X during execution and @X
                    // again afterwards.
                    for (int i = 0; i < dbCommand.Parameters.Count; i++)
                    {
                        if (dbCommand.Parameters[i].ParameterName.StartsWith("@"))
                        {
                            dbCommand.Parameters[i].ParameterName = dbCommand.Parameters[i].ParameterName.Remove(0, 1);
                        }
                    }
                }
                // StartsWith here is case-sensitive, so text beginning with call in lower case or
                // with a leading space skips this block.
                if (dbCommand.CommandText.StartsWith("CALL"))
                {
                    DataTable dtSpace = new DataTable();
                    string colName = "";
                    // The localized return-value label names both this table and its single
                    // column.
                    colName = CNLS.loadString("DATA_VIEW_RET_VAL");
                    dtSpace.TableName = colName;
                    dtSpace.Columns.Add(colName);

                    // Reads the first result to its end and stores each field of each row as a
                    // separate row; two rows of three fields give six rows.
                    while (dr.Read())
                    {
                        for (int j = 0; j < dr.FieldCount; j++)
                        {
                            object[] rows = new object[1];
                            rows[0] = dr.GetValue(j);
                            dtSpace.Rows.Add(rows);
                        }
                    }
                    ds.Tables.Add(dtSpace);
                }
                // Holds the names of cursor-typed output parameters in parameter order, for
                // renaming result tables below.
                String[] tableNames = new String[10];
                int parameterNum = 0;

                foreach (DbParameter param in dbCommand.Parameters)
                {
                    // Only Output, InputOutput and ReturnValue parameters are considered; Input
                    // parameters are skipped.
                    if (param.Direction == ParameterDirection.Output || param.Direction == ParameterDirection.InputOutput || param.Direction == ParameterDirection.ReturnValue)
                    {
                        // DB2 or Informix parameters whose provider type is not the cursor type
                        // become one-row tables. Cursor parameters, and parameters of any other
                        // class, fall to the else branch below.
                        if (((param is IBM.Data.DB2.DB2Parameter) && !(((IBM.Data.DB2.DB2Parameter)param).DB2Type.ToString().ToLower().Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_CURSOR.ToLower()))) ||
                            ((param is IBM.Data.Informix.IfxParameter) && !(((IBM.Data.Informix.IfxParameter)param).IfxType.ToString().ToLower().Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_CURSOR.ToLower()))))
                        {
                            // An output value of null or DBNull produces no table.
                            if (param.Value != System.DBNull.Value && param.Value != null)
                            {
                                DataTable dtSpace = new DataTable();
                                String colName = "";
                                colName = param.ParameterName;
                                // A return-value parameter may have a blank name. In that case the
                                // localized return-value label names its column, and also the
                                // table unless a table of that name already exists.
                                if (colName.Trim().Length == 0) // if it is return value script then parameter name does not exist
                                {
                                    colName = CNLS.loadString("DATA_VIEW_RET_VAL");
                                }
                                if (!ds.Tables.Contains(colName))
                                {
                                    dtSpace.TableName = colName;
                                }
                                DataColumn col = dtSpace.Columns.Add(colName);
                                // The raw output value is kept on the column's extended properties
                                // under OutParam, as well as in the single cell.
                                col.ExtendedProperties.Add("OutParam", param.Value);

                                object[] rows = new object[1];
                                rows[0] = param.Value;
                                dtSpace.Rows.Add(rows);
                                ds.Tables.Add(dtSpace);
                            }
                        }
                        else
                        {
                            // put to table
                            if (param is IBM.Data.DB2.DB2Parameter)
                            {
                                tableNames[parameterNum] = ((IBM.Data.DB2.DB2Parameter)param).ParameterName;
                            }
                            else if (param is IBM.Data.Informix.IfxParameter)
                            {
                                // A parameter of any other class still takes a slot in tableNames,
                                // left null.
                                tableNames[parameterNum] = ((IBM.Data.Informix.IfxParameter)param).ParameterName;
                            }
                            parameterNum++;

                        }
                    }
                }

                // parameterCounter is the index of the first result-set table, since the CALL
                // table and output-value tables are already added. With one CALL table and one
                // output-value table it is 2.
                int parameterCounter = ds.Tables.Count;
                int resultsCounter = 0;
                do
                {
                    if (dr == null)
                    {
                        throw new VSCommandException("GetDataSet: Returned null DBReader");
                    }
                    dt = new DataTable();
                    // The name is the localized result label plus the counter; the XML path below
                    // replaces dt with a new table that lacks this name.
                    dt.TableName = CNLS.loadString("DATA_VIEW_RESULT") + resultsCounter;
                    if (this.doesContainXml(dr))
                    {
                        // The DbDataReader overload leaves the reader open, so the next result is
                        // selected here and the reader is closed after the last one, ending this loop.
                        dt = this.createXmlDataTable((DbDataReader)dr);
                        if (!dr.NextResult())
                        {
                            dr.Close();
                        }
                    }
                    else
                    {
                        // DataTable.Load closes the reader after the last result, which ends this
                        // loop on the non-XML path.
                        dt.Load(dr);
                    }
                    ds.Tables.Add(dt);
                    resultsCounter++;
                } while (!dr.IsClosed);

                // Renames result tables in order with the collected names. With parameterCounter 2
                // and cursor parameters C1 and C2, tables 2 and 3 become C1 and C2.
                for (int i = 0; i < parameterNum; i++)
                {
                    // Renaming stops at the end of the table collection, so extra names are
                    // ignored when fewer result sets came back.
                    if (parameterCounter < ds.Tables.Count && ds.Tables[parameterCounter] != null)
                    {
                        ds.Tables[parameterCounter].TableName = tableNames[i];
                    }
                    parameterCounter++;
                }

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VsaiDB2Trace.FncData(771, 3, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
                return ds;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(771, 4, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                throw new VSCommandException("Could not GetDataSet", e);
            }
            finally
            {
                // Closes the reader and, if this method opened it, the connection, whether the
                // method returned or threw.
                if (dr != null)
                {
                    dr.Close();
                }
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
            }
        }

        /// <summary>
        /// Runs the command through GetDataTable and returns its rows as a single table named
        /// VERSION in a new DataSet.
        /// </summary>
        public DataSet GetDataSetBasic(bool bIgnoreTimeout)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(770);
            bool wasClosed = false;
            IDataReader dr = null;
            try
            {
                if (this.dbCommand.Connection.State != ConnectionState.Open)
                {
                    this.dbCommand.Connection.Open();
                    wasClosed = true;
                }
                DataSet ds = new DataSet();

                if (!bIgnoreTimeout)
                {
                    int iTimeout = 0;
                    if (UserSettingsUtil.getTimeout(out iTimeout))
                    {
                        this.dbCommand.CommandTimeout = iTimeout;
                    }
                }
                // The connection is already open at this point, so GetDataTable leaves it open.
                // GetDataTable also applies the user timeout itself, whatever bIgnoreTimeout is.
                DataTable dt = GetDataTable();

                dt.TableName = "VERSION";
                if (dt == null || 0 == dt.Rows.Count)
                {
                    // An empty result raises VSGetObjectDetailsException, which the catch below
                    // wraps in VSCommandException.
                    throw new VSGetObjectDetailsException("GetDbObject returned no info: schemaName:");
                }

                //add table
                ds.Tables.Add(dt);

                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VsaiDB2Trace.FncData(770, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
                return ds;
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(770, 2, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                throw new VSCommandException("Could not GetDataSet", e);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
                if (wasClosed)
                {
                    this.dbCommand.Connection.Close();
                }
            }
        }

        /// <summary>execute the command, and returns a VSDataReader</summary>
        public VSDataReader ExecuteReader()
        {
            // The connection is neither opened nor closed here, so the caller must open it first
            // and owns the returned reader and its connection.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            DbDataReader dr = this.DbCommandInst.ExecuteReader();
            VSDataReader vrdr = new VSDataReader(dr);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return vrdr;
        }

        /// <summary>execute the command with the behavior, and returns a VSDataReader</summary>
        /// <param name="behavior"></param>
        public VSDataReader ExecuteReader(CommandBehavior behavior)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(769);
            // The reader is created with the caller's behavior and returned wrapped; closing it
            // remains the caller's job.
            DbDataReader dr = this.DbCommandInst.ExecuteReader(behavior);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                    this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + behavior);
            VsaiDB2Trace.FncData(769, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
            VSDataReader vrdr = new VSDataReader(dr);
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return vrdr;
        }

        /// <summary>get the DataReader that is the result of this command</summary>
        public DataReader GetDataReader()
        {
            // The whole result is read into a table by GetDataTable first, so the returned reader
            // works from memory after the connection is released.
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(768);
            AdoDotNetDataTableReader dr = null;
            try
            {
                dr = new AdoDotNetDataTableReader(GetDataTable());
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
                VsaiDB2Trace.FncData(768, 1, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        "GetDataReader failed:  " + this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(768, 2, e.StackTrace);
                // The new exception carries the original only as text in its message, not as an
                // inner exception.
                throw new VSCommandException("GetDataReader failed:" + e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return dr;
        }

        /// <summary>get a DataReader for the provided DataTable</summary>
        /// <param name="dt"></param>
        public DataReader GetDataReader(DataTable dt)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            VsaiDB2Trace.FncEntry(768);

            // A null table is rejected before any reader is created.
            if (null == dt)
            {
                throw new ArgumentException("GetDataReader");
            }
            AdoDotNetDataTableReader dr = null;
            try
            {
                dr = new AdoDotNetDataTableReader(dt);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);

                VsaiDB2Trace.FncData(768, 3, this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType);
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                        "GetDataReader failed:  " + this.DbCommandInst.CommandText + " " + this.DbCommandInst.CommandType + " " + e.Message);
                VsaiDB2Trace.FncData(768, 4, e.StackTrace);
                throw new VSCommandException("GetDataReader failed:" + e);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo);
            return dr;
        }

        /// <summary>
        /// Finds out parameter direction, type, max, size
        /// Returns a list of DbParameters
        /// </summary>
        public virtual List<DbParameter> DeriveParameters()
        {
            // Callers get NotSupportedException unless a derived class overrides this method.
            throw new NotSupportedException();
        }

        /// <summary>
        /// If the data source supports returning multiple resultsets DeriveResultSets() returns a dataset containing the DerivedResultSets.
        /// </summary>
        public virtual DataSet DeriveResultSets()
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                this.DbCommandInst.CommandText + this.DbCommandInst.CommandType + this.DbCommandInst.Connection.DataSource);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo,
                "Calling and returning results of DeriveResultSets");
            VsaiDB2Trace.FncData(767, 1, this.DbCommandInst.CommandText + this.DbCommandInst.CommandType + this.DbCommandInst.Connection.DataSource);
            VsaiDB2Trace.FncData(767, 2, "Calling and returning results of DeriveResultSets");
            // The result-set shapes come from GetSchemaDataSet with default behavior, so each
            // result's schema is in a RESULTSET table.
            return GetSchemaDataSet(CommandBehavior.Default);

        }

        /// <summary>
        /// If the data source supports returning .NET version info, derive the versions of the presenting data source.
        /// </summary>
        public virtual DataSet DeriveVersions()
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                this.DbCommandInst.CommandText + this.DbCommandInst.CommandType + this.DbCommandInst.Connection.DataSource);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo,
                "Calling and returning results of DeriveVersions");
            VsaiDB2Trace.FncData(766, 1, this.DbCommandInst.CommandText + this.DbCommandInst.CommandType + this.DbCommandInst.Connection.DataSource);
            VsaiDB2Trace.FncData(766, 2, "Calling and returning results of DeriveVersions");

            DataSet ds = null;
            try
            {
                // Any failure, including an empty result, is swallowed and the method returns
                // null.
                ds = GetDataSetBasic(false);
            }
            catch { }

            return ds;

        }

        /// <summary>
        /// If the data source supports returning multiple resultsets DeriveResultSets() returns a dataset containing the DerivedResultSets.
        /// </summary>
        public virtual DataSet DeriveResultSetsDataSource()
        {
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceError,
                this.DbCommandInst.CommandText + this.DbCommandInst.CommandType + this.DbCommandInst.Connection.DataSource);
            VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.VSProviderCommon).TraceInfo,
                    "Calling and returning results of DeriveResultSetsDataSource");
            VsaiDB2Trace.FncData(765, 1, this.DbCommandInst.CommandText + this.DbCommandInst.CommandType + this.DbCommandInst.Connection.DataSource);
            VsaiDB2Trace.FncData(765, 2, "Calling and returning results of DeriveResultSetsDataSource");
            // Delegates to GetSchemaDataSetDataSource, whose tables carry typed columns rather
            // than schema rows.
            return GetSchemaDataSetDataSource(CommandBehavior.Default);

        }

        /// <summary> not implemented.  set the result set shape</summary>
        /// <param name="ds"></param>
        public virtual bool SetResultSetShape(DataSet ds)
        {
            // Always returns false; the set passed in is ignored.
            return false;
        }

        /// <summary>
        /// Returns a report on the command text: Prepare is called and any exception becomes a
        /// failure message, so this method does not pass on exceptions thrown by Prepare.
        /// </summary>
        public string ValidateSQL()
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                sb.Append("\r\n");
                // The header and the command text are appended before Prepare, so they appear in
                // the report whether validation succeeds or fails.
                sb.Append(CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE") + ":\r\n" + this.DbCommandInst.CommandText + "\r\n");
                // Validation depends on the provider's Prepare; whatever it reports as an
                // exception becomes the failure message.
                this.DbCommandInst.Prepare();
                sb.Append("\r\n");
                sb.Append(CNLS.loadString("SQL_VALIDATION_SUCCESS"));
                sb.Append("\r\n");
            }
            catch (VSCommandException ce)
            {
                // Writes the same failure text as the general branch below, except that the
                // general branch ends with an extra blank line.
                sb.Append(CNLS.loadString("SQL_VAILDATION_FAILED"));
                sb.Append("\r\n");
                sb.Append(ce.Message);
                sb.Append("\r\n");
            }
            catch (Exception ex)
            {
                sb.Append(CNLS.loadString("SQL_VAILDATION_FAILED"));
                sb.Append("\r\n");
                sb.Append(ex.Message);
                sb.Append("\r\n\r\n");
            }
            // The separator line ends every report, after success or failure.
            sb.Append("______________________________________________________________________________\r\n");
            return sb.ToString();
        }

    }
}
