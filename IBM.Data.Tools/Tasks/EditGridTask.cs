/*
 * Runs one grid operation against a DB2 table, view or alias and reports it through the task's
 * message stream. The constructor stores the adapter, data set, object kind and names, builds the
 * display name used in every message, and may append a row cap to the adapter's select text.
 * CollectResults and TakeMessages take the same path. On channel 2 they fill a new DataSet from
 * the adapter and hand it on with AddDataSet. On any other channel they push the stored DataSet's
 * changes through the adapter inside one transaction. Both set state to 1 on success or 2 on
 * failure, and ReportFailure adds the failure line that matches the channel and object kind.
 */
using System;
using System.Collections;
using System.Xml;
using System.Resources;
using Microsoft.Win32;
using IBM.Data.DB2;
using System.Data.Common;
using System.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using System.Xml.Serialization;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.Db2Vdbax;

using IBM.Data.Tools.Tasks;
namespace IBM.Data.Tools.Tasks
{
	/// <summary>
	/// The work done is decided by GetChannel() at run time, while the object kind only picks the
	/// message wording and, for aliases, how the display name is built.
	/// </summary>
	public class EditGridTask : DbAccessTask
	{
		private TransactionSettings ft;

		/// <summary>
		/// Adapter used by both paths; the update path needs its Insert, Update, Delete and Select
		/// commands all set, since each is given the transaction.
		/// </summary>
		private DB2DataAdapter fu;

		/// <summary>
		/// Holds the grid's edits; only the update path reads it, as the fetch path fills a fresh
		/// DataSet instead.
		/// </summary>
		private DataSet fv;

		private object fw;

		private IBM.Data.Tools.db2vcxml.ObjectType fx;

		private string fy;

		private string fz;

		/// <summary>
		/// Display name put into every message: the formatted name alone for an alias, otherwise
		/// formatted schema, a dot and formatted name.
		/// </summary>
		private string c;


		public TransactionSettings GetTransactionSettings()
		{
			return ft;
		}

		public object GetTag()
		{
			return fw;
		}

		public DataSet GetDataSet()
		{
			return fv;
		}

		public DB2DataAdapter GetDataAdapter()
		{
			return fu;
		}

		public void SetDataAdapter(DB2DataAdapter A_0)
		{
			fu = A_0;
		}

		public IBM.Data.Tools.db2vcxml.ObjectType GetObjectType()
		{
			return fx;
		}

		public void SetObjectType(IBM.Data.Tools.db2vcxml.ObjectType A_0)
		{
			fx = A_0;
		}

		public string GetTableName()
		{
			return fy;
		}

		public void SetTableName(string A_0)
		{
			fy = A_0;
		}

		public string GetSchemaName()
		{
			return fz;
		}

		public void SetSchemaName(string A_0)
		{
			fz = A_0;
		}


		public EditGridTask(DB2DataAdapter A_0, DataSet A_1, IBM.Data.Tools.db2vcxml.ObjectType A_2, string A_3, string A_4, object A_5, TransactionSettings A_6, SessionFactory A_7, NullListener A_8, EventBroker A_9, int A_10)
            : base(A_7, A_8, A_9, A_10)
		{
			fu = A_0;
			fv = A_1;
			fx = A_2;
			fz = A_3;
			fy = A_4;
			fw = A_5;
			ft = A_6;
			// Both names go through IdentifierFormatter.b before being joined into c.
			string text = global::IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierFormatter.b(A_3);
			string text2 = global::IBM.Data.Tools.db2vcmui.nongui.utilities.IdentifierFormatter.b(A_4);
			if (A_2 == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
			{
				c = text2;
			}
			else
			{
				c = text + "." + text2;
			}
			// A positive value from GetTransactionSettings().a() is appended as a row cap, e.g.
			// 100 turns "select * from S.T" into "select * from S.T fetch first 100 rows only";
			// zero or less leaves the text as it is. The change is made on the caller's adapter
			// itself.
			if (GetTransactionSettings().a() > 0)
			{
				DB2Command selectCommand = fu.SelectCommand;
				selectCommand.CommandText = selectCommand.CommandText + " fetch first " + GetTransactionSettings().a() + " rows only";
			}
			// Attaches the listener at once so its handlers get events from the start; the cast
			// throws if A_8 is not a DebugListener, and a null listener is ignored by OnAttached.
			OnAttached((DebugListener)A_8);
		}

		/// <summary>
		/// Adds the listener's int, DataSet and string handlers onto the existing callback chains
		/// with Delegate.Combine, so earlier subscribers keep receiving events; attaching the same
		/// listener twice subscribes it twice.
		/// </summary>
		public override void OnAttached(DebugListener A_0)
		{
			if (A_0 == null)
			{
				return;
			}
			string text = A_0.GetType().BaseType.ToString();
			if (string.Compare(text, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
			{
				SetIntCallback((DebugSession.IntHandler)Delegate.Combine(GetIntCallback(), new DebugSession.IntHandler(A_0.OnIntEvent)));
				SetDataSetCallback((DebugSession.DataSetHandler)Delegate.Combine(GetDataSetCallback(), new DebugSession.DataSetHandler(A_0.OnDataSetEvent)));
				SetStringCallback((DebugSession.StringHandler)Delegate.Combine(GetStringCallback(), new DebugSession.StringHandler(A_0.OnStringEvent)));
			}
			else
			{
				SetIntCallback((DebugSession.IntHandler)Delegate.Combine(GetIntCallback(), new DebugSession.IntHandler(A_0.OnIntEvent)));
				SetDataSetCallback((DebugSession.DataSetHandler)Delegate.Combine(GetDataSetCallback(), new DebugSession.DataSetHandler(A_0.OnDataSetEvent)));
				SetStringCallback((DebugSession.StringHandler)Delegate.Combine(GetStringCallback(), new DebugSession.StringHandler(A_0.OnStringEvent)));
			}
		}

		/// <summary>
		/// Runs the task and records the outcome in state; errors are caught and logged rather than
		/// thrown, so callers learn of failure only through state and the message text.
		/// </summary>
		public override void CollectResults()
		{
			DB2Transaction dB2Transaction = null;
			try
			{
				// Single-argument list substituted into every localized message that names the
				// object.
				string[] array = new string[]
				{
					c
				};
				// Channel 2 logs the exact SQL about to run; other channels log an "updating" line
				// chosen by object kind, and an object kind outside the three listed logs nothing.
				if (GetChannel() == 2)
				{
					string commandText = fu.SelectCommand.CommandText;
					AddCommandText(CNLS.loadString("ExecutingSQL") + commandText);
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdatingDA", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdatingTable", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdatingView", array));
				}
				// Fresh container for fetched rows, so the fetch path never mixes new rows into
				// the stored grid DataSet.
				DataSet dataSet = new DataSet();
				if (GetChannel() == 2)
				{
					// When the select shape reports more than one result set, Fill lets each
					// result create its own table; otherwise rows go into one table named
					// NewDataSet, the same name the update path writes from.
					if (GetResultSetCount(fu.SelectShape) > 1)
					{
						fu.Fill(dataSet);
					}
					else
					{
						fu.Fill(dataSet, "NewDataSet");
					}
					AddDataSet(dataSet);
					XmlDocument xmlDocument = new XmlDocument();
					// Rows are judged present when the filled DataSet's XML passes
					// XmlOptionReader.a and its root has any child; an empty fill or a failed
					// check logs the no-rows message. AddDataSet has already run in both cases.
					if (dataSet != null && IBM.Data.Tools.db2vcxml.XmlOptionReader.a(dataSet.GetXml(), out xmlDocument) && xmlDocument.DocumentElement.ChildNodes.Count != 0)
					{
						if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
						{
							AddCommandText(CNLS.loadString("EditGrid_RetrieveDASucceeded", array));
						}
						else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
						{
							AddCommandText(CNLS.loadString("EditGrid_RetrieveTableSucceeded", array));
						}
						else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
						{
							AddCommandText(CNLS.loadString("EditGrid_RetrieveViewSucceeded", array));
						}
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
					{
						AddCommandText(CNLS.loadString("EditGrid_NoRowsRetrievedForDA", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
					{
						AddCommandText(CNLS.loadString("EditGrid_NoRowsRetrievedForTable", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
					{
						AddCommandText(CNLS.loadString("EditGrid_NoRowsRetrievedForView", array));
					}
				}
				else
				{
					// The connection is opened only when Closed or Broken, so one already open is
					// reused as it is.
					if (fu.SelectCommand.Connection.State == ConnectionState.Closed || fu.SelectCommand.Connection.State == ConnectionState.Broken)
					{
						fu.SelectCommand.Connection.Open();
					}
					// All four commands are bound to this one transaction so every insert, update
					// and delete from the grid runs inside it and commits or rolls back together.
					dB2Transaction = fu.SelectCommand.Connection.BeginTransaction();
					fu.InsertCommand.Transaction = dB2Transaction;
					fu.UpdateCommand.Transaction = dB2Transaction;
					fu.DeleteCommand.Transaction = dB2Transaction;
					fu.SelectCommand.Transaction = dB2Transaction;
					// With several tables the whole DataSet is written; with one, only the table
					// named NewDataSet is, and Update throws if no table has that name, which
					// leads to the rollback below.
					if (fv.Tables.Count > 1)
					{
						fu.Update(GetDataSet());
					}
					else
					{
						fu.Update(GetDataSet(), "NewDataSet");
					}
					if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
					{
						AddCommandText(CNLS.loadString("EditGrid_UpdateDASucceeded", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
					{
						AddCommandText(CNLS.loadString("EditGrid_UpdateTableSucceeded", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
					{
						AddCommandText(CNLS.loadString("EditGrid_UpdateViewSucceeded", array));
					}
					// Committing last means any exception from Update leaves the changes
					// uncommitted for the catch blocks to roll back.
					if (dB2Transaction != null)
					{
						dB2Transaction.Commit();
					}
				}
				state = 1;
			}
			catch (DB2Exception ex)
			{
				ReportFailure();
				// Each provider error becomes its own line: index, localized general error,
				// message, native code, source and SQLSTATE, joined with ": ".
				for (int i = 0; i < ex.Errors.Count; i++)
				{
					AddCommandText(string.Concat(new string[]
					{
						i.ToString(),
						": ",
						CNLS.loadString("GeneralError"),
						": ",
						ex.Errors[i].Message,
						": ",
						ex.Errors[i].NativeError.ToString(),
						": ",
						ex.Errors[i].Source,
						": ",
						ex.Errors[i].SQLState
					}));
				}
				state = 2;
				// Rollback happens only when a transaction was begun and the connection is still
				// open; on the fetch path no transaction exists, so nothing is rolled back.
				if (fu.SelectCommand.Connection.State == ConnectionState.Open && dB2Transaction != null)
				{
					dB2Transaction.Rollback();
				}
			}
			catch (Exception ex2)
			{
				string[] array2 = new string[]
				{
					ex2.Message
				};
				ReportFailure();
				AddCommandText(CNLS.loadString("GeneralErrorWindow", array2));
				state = 2;
				if (fu.SelectCommand.Connection.State == ConnectionState.Open && dB2Transaction != null)
				{
					dB2Transaction.Rollback();
				}
			}
			finally
			{
				// The connection is closed only on the update path, where a transaction was
				// started; on the fetch path Fill handles the connection itself.
				if (dB2Transaction != null)
				{
					fu.SelectCommand.Connection.Close();
				}
			}
		}

		/// <summary>
		/// Returns the integer in the DA_NUM_RESULT_SETS child of the root of the given XML, e.g.
		/// "&lt;r&gt;&lt;DA_NUM_RESULT_SETS&gt;3&lt;/DA_NUM_RESULT_SETS&gt;&lt;/r&gt;" gives 3.
		/// Gives 0 when XmlOptionReader.a returns false or the element is absent; non-numeric text
		/// makes Convert.ToInt32 throw.
		/// </summary>
		public int GetResultSetCount(string A_0)
		{
			int num = 0;
			XmlDocument xmlDocument = null;
			if (IBM.Data.Tools.db2vcxml.XmlOptionReader.a(A_0, out xmlDocument))
			{
				XmlNode xmlNode = xmlDocument.DocumentElement.SelectSingleNode("DA_NUM_RESULT_SETS");
				if (xmlNode != null)
				{
					num = Convert.ToInt32(xmlNode.InnerText);
				}
			}
			return num;
		}

		/// <summary>
		/// Does the same work as CollectResults, but also returns the error text through A_0, which
		/// stays null on success, and ends with ReportCode(state). The returned list holds the data
		/// set read on the retrieve channel.
		/// </summary>
		public override ArrayList TakeMessages(out string A_0)
		{
			ArrayList arrayList = new ArrayList();
			A_0 = null;
            DB2Transaction dB2Transaction = null;
			try
			{
				string[] array = new string[]
				{
					c
				};
				if (GetChannel() == 2)
				{
					string commandText = fu.SelectCommand.CommandText;
					AddCommandText(CNLS.loadString("ExecutingSQL") + commandText);
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdatingDA", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdatingTable", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdatingView", array));
				}
				DataSet dataSet = new DataSet();
				if (GetChannel() == 2)
				{
					if (GetResultSetCount(fu.SelectShape) > 1)
					{
						fu.Fill(dataSet);
					}
					else
					{
						fu.Fill(dataSet, "NewDataSet");
					}
					AddDataSet(dataSet);
					arrayList.Add(dataSet);
					XmlDocument xmlDocument = new XmlDocument();
					if (dataSet != null && IBM.Data.Tools.db2vcxml.XmlOptionReader.a(dataSet.GetXml(), out xmlDocument) && xmlDocument.DocumentElement.ChildNodes.Count != 0)
					{
						if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
						{
							AddCommandText(CNLS.loadString("EditGrid_RetrieveDASucceeded", array));
						}
						else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
						{
							AddCommandText(CNLS.loadString("EditGrid_RetrieveTableSucceeded", array));
						}
						else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
						{
							AddCommandText(CNLS.loadString("EditGrid_RetrieveViewSucceeded", array));
						}
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
					{
						AddCommandText(CNLS.loadString("EditGrid_NoRowsRetrievedForDA", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
					{
						AddCommandText(CNLS.loadString("EditGrid_NoRowsRetrievedForTable", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
					{
						AddCommandText(CNLS.loadString("EditGrid_NoRowsRetrievedForView", array));
					}
				}
				else
				{
					if (fu.SelectCommand.Connection.State == ConnectionState.Closed || fu.SelectCommand.Connection.State == ConnectionState.Broken)
					{
						fu.SelectCommand.Connection.Open();
					}
					dB2Transaction = fu.SelectCommand.Connection.BeginTransaction();
					fu.InsertCommand.Transaction = dB2Transaction;
					fu.UpdateCommand.Transaction = dB2Transaction;
					fu.DeleteCommand.Transaction = dB2Transaction;
					fu.SelectCommand.Transaction = dB2Transaction;
					if (fv.Tables.Count > 1)
					{
						fu.Update(GetDataSet());
					}
					else
					{
						fu.Update(GetDataSet(), "NewDataSet");
					}
					if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
					{
						AddCommandText(CNLS.loadString("EditGrid_UpdateDASucceeded", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
					{
						AddCommandText(CNLS.loadString("EditGrid_UpdateTableSucceeded", array));
					}
					else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
					{
						AddCommandText(CNLS.loadString("EditGrid_UpdateViewSucceeded", array));
					}
					if (dB2Transaction != null)
					{
						dB2Transaction.Commit();
					}
				}
				state = 1;
			}
			catch (DB2Exception ex)
			{
				ReportFailure();
				// Errors build up into one string, e.g. two errors give "0: ...1: ..." with the
				// second entry following straight after the first, and the whole string is logged
				// once.
				A_0 = "";
				for (int i = 0; i < ex.Errors.Count; i++)
				{
					A_0 = string.Concat(new string[]
					{
						A_0,
						i.ToString(),
						": ",
						CNLS.loadString("GeneralError"),
						": ",
						ex.Errors[i].Message,
						": ",
						ex.Errors[i].NativeError.ToString(),
						": ",
						ex.Errors[i].Source,
						": ",
						ex.Errors[i].SQLState
					});
				}
				AddCommandText(A_0);
				state = 2;
				if (fu.SelectCommand.Connection.State == ConnectionState.Open && dB2Transaction != null)
				{
					dB2Transaction.Rollback();
				}
			}
			catch (Exception searchCondition)
			{
				string[] array2 = new string[]
				{
					searchCondition.Message
				};
				// For other exceptions A_0 gets the bare message while the log gets it wrapped in
				// the GeneralErrorWindow text.
				A_0 = searchCondition.Message;
				ReportFailure();
				AddCommandText(CNLS.loadString("GeneralErrorWindow", array2));
				state = 2;
				if (fu.SelectCommand.Connection.State == ConnectionState.Open && dB2Transaction != null)
				{
					dB2Transaction.Rollback();
				}
			}
			finally
			{
				if (dB2Transaction != null)
				{
					fu.SelectCommand.Connection.Close();
				}
			}
			// Runs after the finally block, so ReportCode receives the final state from whichever
			// path ran.
			ReportCode(state);
			return arrayList;
		}

		/// <summary>
		/// Logs the failure line for the current channel and object kind: retrieve wording on
		/// channel 2, update wording on channel 14. Any other channel logs nothing here, though the
		/// callers still log the error details afterwards.
		/// </summary>
		private void ReportFailure()
		{
			string[] array = new string[]
			{
				c
			};
			if (GetChannel() == 2)
			{
				if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
				{
					AddCommandText(CNLS.loadString("EditGrid_RetrieveDAFailed", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
				{
					AddCommandText(CNLS.loadString("EditGrid_RetrieveTableFailed", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
				{
					AddCommandText(CNLS.loadString("EditGrid_RetrieveViewFailed", array));
				}
			}
			else if (GetChannel() == 14)
			{
				if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.TableAlias)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdateDAFailed", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.Table)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdateTableFailed", array));
				}
				else if (GetObjectType() == IBM.Data.Tools.db2vcxml.ObjectType.View)
				{
					AddCommandText(CNLS.loadString("EditGrid_UpdateViewFailed", array));
				}
			}
		}
	}
}
