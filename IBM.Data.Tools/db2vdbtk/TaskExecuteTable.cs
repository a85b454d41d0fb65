/*
 * Runs a DB2 data adapter against a table, view or stored procedure. Depending on the task type,
 * it either retrieves rows into a new DataSet or writes the changes held in a caller's DataSet
 * back under a transaction. Progress is reported through messages and result-set events. The
 * constructor stores the adapter and object identity, builds the display name used in every
 * message, may cap the select with a row limit, and subscribes the requesting task as listener.
 * Run and RunSync follow the same steps: announce, fill or update, report the outcome, and on
 * failure add messages and roll back. RunSync also returns what it filled.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.Common;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;

namespace IBM.Data.Tools.db2vdbtk
{
   /// <summary>
   /// The task type passed to the base chooses the work: EXECUTE_TABLE retrieves rows, and every
   /// other type applies DataSetToUpdate through the adapter's insert, update and delete commands.
   /// </summary>
   public class TaskExecuteTable : TaskDbAccess
	{
      /// <summary>
      /// The adapter's commands must already be built, since the constructor reads SelectCommand
      /// directly and the update path later assigns a transaction to all four commands.
      /// </summary>
      public TaskExecuteTable(DB2DataAdapter dataAdapter, DataSet dataset, 
                         ObjectType objType, 
                         string objOwner, string objName, 
                         object toolwindow,
                         RuntimeSettingsTable runtimeSettings,
                         TaskServer taskServer,
                         TaskRequestorBase taskRequestorBase, 
                         TaskManager taskManager,
                         int taskType) : base (taskServer, taskRequestorBase, taskManager, taskType)
      {
         this.dataAdapter = dataAdapter;
         this.dataSetToUpdate = dataset;
         this.objType = objType;
         this.objOwner = objOwner;
         this.objName = objName;
         this.toolWindow = toolwindow;
         this.runtimeSettings = runtimeSettings;

         // Owner and name are each passed through FormatModelIdentifier before they are joined, so
         // messages show them in model form.
         string fixedOwner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(objOwner);
         string fixedObjName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatModelIdentifier(objName);
         // A stored procedure is shown by its name alone; tables and views are shown as
         // owner.name, for example owner ORG and name EMP give "ORG.EMP" once each part is
         // formatted.
         if (objType == ObjectType.SP)
            this.fixedObjName = fixedObjName;
         else
         this.fixedObjName = fixedOwner + "." + fixedObjName;


         // The row cap is written into the shared SelectCommand itself, so it applies to every
         // later fill through this adapter. For example, "select * from T" with MaxRows 100
         // becomes "select * from T fetch first 100 rows only". A value of zero or less leaves the
         // text unchanged.
         if (RuntimeSettings.MaxRows > 0)
         {
            DbCommand command = (DbCommand)this.dataAdapter.SelectCommand;
            String cmdText = command.CommandText;
            command.CommandText = cmdText + " fetch first " + RuntimeSettings.MaxRows + " rows only";
         }
         // The requestor that created the task is subscribed here, so callers do not need to
         // register it again.
         AddListener((TaskRequestorBase) taskRequestorBase);
      }

      /// <summary>
      /// A null listener subscribes nothing. Otherwise the listener's TaskCompleted,
      /// TaskResultSetAdded and TaskMessageAdded handlers are attached to the three task events;
      /// both branches of the base-type name check attach the same three handlers.
      /// </summary>
      public override void AddListener(TaskListener listener)
      {
         if (listener != null)
         {
            string requestorString = listener.GetType().BaseType.ToString();
            if (String.Compare(requestorString, "IBM.Data.Tools.db2vtask.TaskRequestor", false) == 0)
            {
               this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
               this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
               this.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);
            }
            else 
            {
               this.TaskCompletedEvent += new TaskCompletedHandler(listener.TaskCompleted);
               this.ResultSetEvent += new ResultsetEventHandler(listener.TaskResultSetAdded);
               this.MessageEvent += new MessageEventHandler(listener.TaskMessageAdded);           	
            }
         }
      }

		/// <summary>
		/// Records SUCCESS or FAIL in completionCode and reports everything else only through
		/// messages and the result-set event; unlike RunSync, it does not raise completion itself.
		/// </summary>
		public override void Run ()
		{
         DB2Transaction transaction = null;

         try
         {
        	 // Every localized message below takes this one-element array to fill in the object's
        	 // display name.
        	 string[] tokenArray = new string[1] {this.fixedObjName};
             if (Type == (int)TaskType.EXECUTE_TABLE ||
                 Type == (int)TaskType.EXECUTE_SCRIPT)
             {
                 //for generic queries not update of view objects.
                 String sqlStmt = ((DbCommand)dataAdapter.SelectCommand).CommandText;
                 AddMessage(CNLS.loadString("ExecutingSQL") + sqlStmt);
             }                
             else if (ObjType == ObjectType.TABLE)
             {
                AddMessage(CNLS.loadString("EditGrid_UpdatingTable", tokenArray));	
             }
             else if (ObjType == ObjectType.VIEW)
             {
                AddMessage(CNLS.loadString("EditGrid_UpdatingView", tokenArray));	
             }
             else if (ObjType == ObjectType.SP)
             {
                AddMessage(CNLS.loadString("EditGrid_UpdatingDA", tokenArray));	
             }
            /// here is where we do the Fill of the dataset
            DataSet dataset = new DataSet();
            // Only EXECUTE_TABLE fills; for any other type the DataSet handed to AddResultSet
            // below stays empty.
            if (Type == (int)TaskType.EXECUTE_TABLE)
            {
               // Check the number of result sets returned by the dataadapter
               int totalResultsetCount = findNumberOfResultsetsReturned(dataAdapter.SelectShape);                  
               // Zero or one result set goes into a table named "NewDataSet", the same name the
               // update path uses when it writes back. With more than one, Fill uses the adapter's
               // default table names, for example Table and Table1.
               if (totalResultsetCount <= 1)
               {                    
                   dataAdapter.Fill(dataset, "NewDataSet");
               } else if (totalResultsetCount > 1) {
                   dataAdapter.Fill(dataset);                  
               }
            }
            // The result set is raised before the row check, so listeners receive the DataSet even
            // when it holds no rows.
            AddResultSet(dataset);

            if (Type == (int)TaskType.EXECUTE_TABLE)
            {
               XmlDocument doc = new XmlDocument();        	
               // An empty DataSet serializes to a root element with no children, which selects the
               // no-rows message. A DataSet with at least one row produces child elements and
               // selects the success message.
               if (dataset == null || 
                   ! XmlUtil.bIsValidXml(dataset.GetXml(), out doc) ||  
                   doc.DocumentElement.ChildNodes.Count == 0)
               {
                   if (ObjType == ObjectType.TABLE)
                   {
                      AddMessage(CNLS.loadString("EditGrid_NoRowsRetrievedForTable", tokenArray));
                   }
                   else if (ObjType == ObjectType.VIEW)
                   {
                      AddMessage(CNLS.loadString("EditGrid_NoRowsRetrievedForView", tokenArray));
                   }
                   else if (ObjType == ObjectType.SP)
                   {
                      AddMessage(CNLS.loadString("EditGrid_NoRowsRetrievedForDA", tokenArray));
                   }
               }
               else
               {
                if (ObjType == ObjectType.TABLE)
                {
                	AddMessage(CNLS.loadString("EditGrid_RetrieveTableSucceeded", tokenArray));
                }
                else if (ObjType == ObjectType.VIEW)
                {
                	AddMessage(CNLS.loadString("EditGrid_RetrieveViewSucceeded", tokenArray));
                }
                else if (ObjType == ObjectType.SP)
                {
                	  AddMessage(CNLS.loadString("EditGrid_RetrieveDASucceeded", tokenArray));
                }
               }
            }
            else
            {   // for nonquery tasks create a transaction and set the commands transaction property, and bind
                // the transaction to the connection
                if ((dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Closed) ||
                    (dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Broken)){
                    dataAdapter.SelectCommand.Connection.Open();
                }
                // The connection is opened first when it is Closed or Broken, because
                // BeginTransaction needs an open connection. Because of this call, the finally
                // block below knows it must close the connection.
                transaction = dataAdapter.SelectCommand.Connection.BeginTransaction();
                // All four adapter commands are enlisted so that every statement Update issues
                // runs in the same transaction; a null Insert, Update or Delete command throws
                // here and ends in the general catch.
                dataAdapter.InsertCommand.Transaction = transaction;
                dataAdapter.UpdateCommand.Transaction = transaction;
                dataAdapter.DeleteCommand.Transaction = transaction;
                dataAdapter.SelectCommand.Transaction = transaction;
                // Zero or one table is written back from "NewDataSet", matching the name used when
                // it was filled. With more than one table, Update uses the adapter's default table
                // mapping.
                if (DataSetToUpdate.Tables.Count <= 1)
                {
                   dataAdapter.Update(DataSetToUpdate, "NewDataSet");
                }else if (DataSetToUpdate.Tables.Count > 1) 
                {
                   dataAdapter.Update(DataSetToUpdate);
                }

		if (ObjType == ObjectType.TABLE)
		{
			AddMessage(CNLS.loadString("EditGrid_UpdateTableSucceeded", tokenArray));
		}
		else if (ObjType == ObjectType.VIEW)
		{
			AddMessage(CNLS.loadString("EditGrid_UpdateViewSucceeded", tokenArray));
		}
		else if (ObjType == ObjectType.SP)
		{
		AddMessage(CNLS.loadString("EditGrid_UpdateDASucceeded", tokenArray));
		}
                // check to see if to commit now
                /// must be after the message, since message close connection
                if (transaction != null)
                {
                    transaction.Commit();
                }
            }

          // Reached only when the fill or the update and its commit completed without throwing.
          completionCode = (int)TaskCompletionCode.SUCCESS;
            }
         catch (DB2Exception ex)
         {
             // The task-level failure message comes first, followed by one message per DB2 error
             // carrying its index, text, native error code, source and SQLSTATE.
             displayTaskFailedMessage();
         	for (int i = 0; i < ex.Errors.Count ; i++)
         	{
         	 AddMessage(i + ": " + CNLS.loadString("GeneralError") + ": "+
                      ex.Errors[i].Message + ": " 
         	             + ex.Errors[i].NativeError + ": " 
                      + ex.Errors[i].Source + ": " 
                      + ex.Errors[i].SQLState);
         	}
            completionCode = (int)TaskCompletionCode.FAIL;
            // Rollback is tried only while the connection is still open and a transaction was
            // begun, so a failure during a fill never rolls anything back.
            if (dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Open)
            {
               // check to see if to rollback now
               /// must be after the message, since message close connection
               if (transaction != null)
               {
                   transaction.Rollback();
               }
            }
         }
         catch (Exception ex)
         {
             String[] exceptionMessage = new String[1] {ex.Message};
        	 displayTaskFailedMessage();
         	AddMessage(CNLS.loadString("GeneralErrorWindow",exceptionMessage));
            completionCode = (int)TaskCompletionCode.FAIL;
            if (dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Open)
            {
               // check to see if to rollback now
               /// must be after the message, since message close connection
               if (transaction != null)
               {
                   transaction.Rollback();
               }
            }

         }
			finally
			{
            // A transaction exists only on the update path, so the connection this task opened is
            // closed here; on the fill path the adapter manages the connection itself.
            if (transaction != null)
            {
               dataAdapter.SelectCommand.Connection.Close();
            }
         }
      }

        /// <summary>
        /// Adds the retrieve-failed or update-failed message that matches the task type and object
        /// type. Task types other than EXECUTE_TABLE and 14 add nothing here.
        /// </summary>
        private void displayTaskFailedMessage()
        {
            // fixedObjName was set in the constructor and is used here as the display name.
            String[] tokenArray = new String[1] { fixedObjName};
            if (Type == (int)TaskType.EXECUTE_TABLE)
            {
                if (ObjType == ObjectType.TABLE)
                {
                    AddMessage(CNLS.loadString("EditGrid_RetrieveTableFailed", tokenArray));
                }
                else if (ObjType == ObjectType.VIEW)
                {
                    AddMessage(CNLS.loadString("EditGrid_RetrieveViewFailed", tokenArray));
                }
                else if (ObjType == ObjectType.SP)
                {
                    AddMessage(CNLS.loadString("EditGrid_RetrieveDAFailed", tokenArray));
                }
            }
            else if (Type == 14)
            {
                if (ObjType == ObjectType.TABLE)
                {
                    AddMessage(CNLS.loadString("EditGrid_UpdateTableFailed", tokenArray));
                }
                else if (ObjType == ObjectType.VIEW)
                {
                    AddMessage(CNLS.loadString("EditGrid_UpdateViewFailed", tokenArray));
                }
                else if (ObjType == ObjectType.SP)
                {
                    AddMessage(CNLS.loadString("EditGrid_UpdateDAFailed", tokenArray));
                }
            }
        }

        /// <summary>
        /// Overriding this without doing the Task listener.
        /// </summary>
        /// <returns>ArrayList of ResultSets</returns>
        public override ArrayList RunSync(out string errorMessage)
        {
            // On failure before the fill finishes, the returned list is empty; once the DataSet
            // has been added, it stays in the list even if a later step fails.
            ArrayList resultSet = new ArrayList();
            // Stays null on success; either catch block replaces it with error text.
            errorMessage = null;
            DB2Transaction transaction = null;

            try
            {
                string[] objNameTokenArray = new string[1] { this.fixedObjName };
                if (Type == (int)TaskType.EXECUTE_TABLE ||
                    Type == (int)TaskType.EXECUTE_SCRIPT)
                {
                    //for generic queries not update of view objects.
                    String sqlStmt = ((DbCommand)dataAdapter.SelectCommand).CommandText;
                    AddMessage(CNLS.loadString("ExecutingSQL") + sqlStmt);
                }
                else if (ObjType == ObjectType.TABLE)
                {
                    AddMessage(CNLS.loadString("EditGrid_UpdatingTable", objNameTokenArray));
                }
                else if (ObjType == ObjectType.VIEW)
                {
                    AddMessage(CNLS.loadString("EditGrid_UpdatingView", objNameTokenArray));
                }
                else if (ObjType == ObjectType.SP)
                {
                    AddMessage(CNLS.loadString("EditGrid_UpdatingDA", objNameTokenArray));
                }

                // The same DataSet object is both raised to listeners and returned to the caller,
                // so changes made by one side are visible to the other.
                DataSet dataset = new DataSet();
                if (Type == (int)TaskType.EXECUTE_TABLE)
                {
                    // Check the number of result sets returned by the dataadapter
                    int totalResultsetCount = findNumberOfResultsetsReturned(dataAdapter.SelectShape);
                    if (totalResultsetCount <= 1)
                    {
                        dataAdapter.Fill(dataset, "NewDataSet");
                    }
                    else if (totalResultsetCount > 1)
                    {
                        dataAdapter.Fill(dataset);
                    }
                }
                AddResultSet(dataset);
                resultSet.Add(dataset);

                if (Type == (int)TaskType.EXECUTE_TABLE)
                {
                    XmlDocument doc = new XmlDocument();
                    if (dataset == null ||
                        !XmlUtil.bIsValidXml(dataset.GetXml(), out doc) ||
                        doc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (ObjType == ObjectType.TABLE)
                        {
                            AddMessage(CNLS.loadString("EditGrid_NoRowsRetrievedForTable", objNameTokenArray));
                        }
                        else if (ObjType == ObjectType.VIEW)
                        {
                            AddMessage(CNLS.loadString("EditGrid_NoRowsRetrievedForView", objNameTokenArray));
                        }
                        else if (ObjType == ObjectType.SP)
                        {
                            AddMessage(CNLS.loadString("EditGrid_NoRowsRetrievedForDA", objNameTokenArray));
                        }
                    }
                    else
                    {
                        if (ObjType == ObjectType.TABLE)
                        {
                            AddMessage(CNLS.loadString("EditGrid_RetrieveTableSucceeded", objNameTokenArray));
                        }
                        else if (ObjType == ObjectType.VIEW)
                        {
                            AddMessage(CNLS.loadString("EditGrid_RetrieveViewSucceeded", objNameTokenArray));
                        }
                        else if (ObjType == ObjectType.SP)
                        {
                            AddMessage(CNLS.loadString("EditGrid_RetrieveDASucceeded", objNameTokenArray));
                        }
                    }
                }
                else
                {   // for nonquery tasks create a transaction and set the commands transaction property, and bind
                    // the transaction to the connection
                    if ((dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Closed) ||
                        (dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Broken))
                    {
                        dataAdapter.SelectCommand.Connection.Open();
                    }
                    transaction = dataAdapter.SelectCommand.Connection.BeginTransaction();
                    dataAdapter.InsertCommand.Transaction = transaction;
                    dataAdapter.UpdateCommand.Transaction = transaction;
                    dataAdapter.DeleteCommand.Transaction = transaction;
                    dataAdapter.SelectCommand.Transaction = transaction;
                    if (DataSetToUpdate.Tables.Count <= 1)
                    {
                        dataAdapter.Update(DataSetToUpdate, "NewDataSet");
                    }
                    else if (DataSetToUpdate.Tables.Count > 1)
                    {
                        dataAdapter.Update(DataSetToUpdate);
                    }

                    if (ObjType == ObjectType.TABLE)
                    {
                        AddMessage(CNLS.loadString("EditGrid_UpdateTableSucceeded", objNameTokenArray));
                    }
                    else if (ObjType == ObjectType.VIEW)
                    {
                        AddMessage(CNLS.loadString("EditGrid_UpdateViewSucceeded", objNameTokenArray));
                    }
                    else if (ObjType == ObjectType.SP)
                    {
                        AddMessage(CNLS.loadString("EditGrid_UpdateDASucceeded", objNameTokenArray));
                    }
                    if (transaction != null)
                    {
                        transaction.Commit();
                    }
                }

                this.completionCode = (int)TaskCompletionCode.SUCCESS;
            }
            catch (DB2Exception ex)
            {
                this.displayTaskFailedMessage();
                // The DB2 errors are joined into one string in order, each prefixed with its
                // index. The same string is both returned and added as a single message.
                errorMessage = "";
                for (int i = 0; i < ex.Errors.Count; i++)
                {
                    errorMessage += i + ": " + CNLS.loadString("GeneralError") + ": " +
                        ex.Errors[i].Message + ": "
                                   + ex.Errors[i].NativeError + ": "
                        + ex.Errors[i].Source + ": "
                        + ex.Errors[i].SQLState;
                }
                AddMessage(errorMessage);
                completionCode = (int)TaskCompletionCode.FAIL;
                if (dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Open)
                {
                    // check to see if to rollback now
                    /// must be after the message, since message close connection
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                String[] exceptionMessage = new String[1] { ex.Message };
                // For non-DB2 failures, the caller receives the raw exception text, while the
                // message added below wraps it in the localized GeneralErrorWindow text.
                errorMessage = ex.Message;
                this.displayTaskFailedMessage();
                AddMessage(CNLS.loadString("GeneralErrorWindow", exceptionMessage));
                completionCode = (int)TaskCompletionCode.FAIL;
                if (dataAdapter.SelectCommand.Connection.State == System.Data.ConnectionState.Open)
                {
                    // check to see if to rollback now
                    /// must be after the message, since message close connection
                    if (transaction != null)
                    {
                        transaction.Rollback();
                    }
                }

            }
            finally
            {
                if (transaction != null)
                {
                    dataAdapter.SelectCommand.Connection.Close();
                }
            }

            // Completion is raised after the finally block on both success and failure, so
            // listeners see the final code only once the connection has been closed.
            this.NotifyCompleted(this.completionCode);
            return resultSet;
        }

      /// <summary>
      /// The constructor reads this table once, to apply MaxRows to the select text.
      /// </summary>
      public RuntimeSettingsTable RuntimeSettings
      {
         get
         {
            return runtimeSettings;
         }
      }
      /// <summary>
      /// Accessor for the DataAdapter
      /// </summary>
      public DB2DataAdapter DataAdapter
      {
          // Replacing the adapter does not reapply the MaxRows clause, which the constructor added
          // only to the original adapter's SelectCommand.
          set
          {
              dataAdapter = value;
          }
          get 
          {
              return dataAdapter;
          }
      }
      /// <summary>
      /// Accessor for the object type
      /// </summary>
      public ObjectType ObjType
      {
          // Changing the type here changes which messages are chosen and how Run branches, but not
          // the display name, which was fixed in the constructor.
          set
          {
              this.objType = value;
          }
          get
          {
              return objType;
          }
      }
      /// <summary>
      /// Accessor for the object name
      /// </summary>
      public String ObjName
      {
          // fixedObjName is computed only in the constructor, so names set here and in ObjOwner do
          // not reach the messages.
          set
          {
              this.objName = value;
          }
          get
          {
              return objName;
          }
      }
      /// <summary>
      /// Accessor for the object owner
      /// </summary>
      public String ObjOwner
      {
          set
          {
              this.objOwner = value;
          }
          get
          {
              return objOwner;
          }
      }


      public object ToolWindow
      {
         get
         {
            return toolWindow;
         }
      }
      

      /// <summary>
      /// Read only on the update path; the fill path always creates its own DataSet.
      /// </summary>
      public DataSet DataSetToUpdate
      {
         get
         {
            return dataSetToUpdate;
         }

     }

      // ****************************************************************
      // Private data members
      // ****************************************************************
      private RuntimeSettingsTable runtimeSettings;
      /// <summary>
      /// Its SelectCommand connection also carries the transaction on the update path.
      /// </summary>
      DB2DataAdapter dataAdapter;  // the adapter this task fills or updates
      DataSet dataSetToUpdate;   //  updates need a dataset
      object toolWindow;
      ObjectType objType;   // to tell us what object we are operating on a table or a view
      String objName;
      String objOwner;
      /// <summary>
      /// The display name built once in the constructor and placed in every localized message.
      /// </summary>
      private string fixedObjName;

      /// <summary>
      /// Reads the number of result sets from the DA_NUM_RESULT_SETS element of the select shape xml.
      /// </summary>
      /// <param name="selectShapeXml">
      /// Select shape xml of the data adapter
      /// </param>
      /// <returns>
      /// Number of result sets found
      /// </returns>
      public int findNumberOfResultsetsReturned(string selectShapeXml)
      {
          // Stays 0 when the shape text is not valid XML or has no DA_NUM_RESULT_SETS child, and
          // Run treats 0 the same as 1.
          int numberOfResults = 0;
          XmlDocument xmlDoc = null;
          if (XmlUtil.bIsValidXml(selectShapeXml, out xmlDoc))
          {
              // The path is relative, so only a DA_NUM_RESULT_SETS element that is a direct child
              // of the root element is found.
              XmlNode numberOfResultsNodeList = xmlDoc.DocumentElement.SelectSingleNode(
                  "DA_NUM_RESULT_SETS");
              if (numberOfResultsNodeList != null)
              {
                  // For example, a text of "2" gives 2, which makes Run fill several tables. Text
                  // that is not an integer throws, and Run reports that through its general catch.
                  numberOfResults =
                      Convert.ToInt32(numberOfResultsNodeList.InnerText);
              }

          }
          return numberOfResults;
      }

   }
}
