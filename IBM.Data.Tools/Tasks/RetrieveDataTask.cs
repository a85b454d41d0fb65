/*
 * Reads the data of one database object through the shared Access object and publishes it to
 * attached listeners, adding a localized "no data" line when the result holds no rows.
 * TakeMessages returns the DataSet in a list and passes errors back through its out message.
 * CollectResults sends everything, errors included, as command text and reports the final code.
 * Both set state to 1 on success and 2 on failure and close Access afterwards, so each call does
 * one fresh retrieval.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.DebugTasks;
using CNLS = IBM.Data.Tools.Utilities.Common.CNLS;

namespace IBM.Data.Tools.Tasks
{
  public class RetrieveDataTask: DbAccessTask
  {
    private ObjectType objectType;
    private string schemaName;
    private string objectName;
    /// <summary>
    /// Only the constructor that takes a qualifier sets this; with the other constructors
    /// GetQualifier returns null.
    /// </summary>
    private string qualifier;

    /// <summary>
    /// Runs the retrieval once. Returns a list holding the DataSet, or an empty list when retrieval
    /// returned null or threw; message stays null on success.
    /// </summary>
    public override System.Collections.ArrayList TakeMessages(out string message)
      {
        ArrayList results = new ArrayList ();
        message = (string) null;
        try {
          DataSet dataSet = this.Access.RetrieveData (this.objectType, this.schemaName, this.objectName);
          if (dataSet != null)
          {
            results.Add ((object) dataSet);
            this.AddDataSet (dataSet);
          }
          // The empty check covers every level: a null DataSet, null or empty Tables, or a first
          // table with null or zero Rows. Only the first table is checked, so a DataSet whose
          // first table is empty gets the notice even if later tables hold rows.
          if (dataSet == null || dataSet.Tables == null || (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows == null || dataSet.Tables[0].Rows.Count == 0))
            this.AddCommandText (CNLS.loadString ("NoDataRetrieved"));
          this.state = 1;
        }
        catch (DB2Exception ex)
        {
          // Each DB2 error becomes one segment "index: GeneralError text: message: native code:
          // source: SQLSTATE", appended with no separator; with two errors the text starts "0: "
          // and the second segment starts "1: ".
          message = "";
          for (int index = 0; index < ex.Errors.Count; ++index)
            message = message + index.ToString () + ": " + CNLS.loadString ("GeneralError") + ": " + ex.Errors[index].Message + ": " + ex.Errors[index].NativeError.ToString () + ": " + ex.Errors[index].Source + ": " + ex.Errors[index].SQLState;
          this.state = 2;
          this.ReportCode (2);
        }
        catch (Exception ex)
        {
          message = ex.Message;
          this.state = 2;
          this.ReportCode (2);
        }
        finally
        {
          // Runs on success and failure alike, so Access is closed after every retrieval.
          if (this.Access != null)
            this.Access.Close ();
        }
        return results;
      }

    /// <summary>
    /// Unlike TakeMessages, this passes even a null DataSet to AddDataSet, reports code 1 on
    /// success, and turns errors into command text instead of an out message.
    /// </summary>
    public override void CollectResults ()
      {
        try {
          DataSet ds = this.Access.RetrieveData (this.objectType, this.schemaName, this.objectName);
          this.AddDataSet (ds);
          if (ds == null || ds.Tables == null || (ds.Tables.Count == 0 || ds.Tables[0].Rows == null || ds.Tables[0].Rows.Count == 0))
            this.AddCommandText (CNLS.loadString ("NoDataRetrieved"));
          this.state = 1;
          this.ReportCode (1);
        }
        catch (DB2Exception ex)
        {
          for (int index = 0; index < ex.Errors.Count; ++index)
            this.AddCommandText (index.ToString () + ": " + CNLS.loadString ("GeneralError") + ": " + ex.Errors[index].Message + ": " + ex.Errors[index].NativeError.ToString () + ": " + ex.Errors[index].Source + ": " + ex.Errors[index].SQLState);
          this.state = 2;
          this.ReportCode (2);
        }
        catch (Exception ex)
        {
          this.AddCommandText (CNLS.loadString ("GeneralErrorWindow", new string[] { ex.Message }));
          this.state = 2;
          this.ReportCode (2);
        }
        finally
        {
          if (this.Access != null)
            this.Access.Close ();
        }
      }

    public ObjectType GetObjectType()
      {
        return this.objectType;
      }

    public string GetObjectName()
      {
        return this.objectName;
      }

    /// <summary>
    /// Hides any inherited GetState with new and returns the schema name given at construction.
    /// </summary>
    public new string GetState()
      {
        return this.schemaName;
      }

    public string GetQualifier()
      {
        return this.qualifier;
      }

    public RetrieveDataTask(ObjectType objectType, string schemaName, string objectName, SessionFactory factory, NullListener listener, EventBroker broker, int sessionId)
      : base(factory, listener, broker, sessionId)
      {
        this.objectType = objectType;
        this.schemaName = schemaName;
        this.objectName = objectName;
        this.OnAttached((DebugListener) listener);
      }

    public RetrieveDataTask(ObjectType objectType, string schemaName, string objectName, string qualifier, SessionFactory factory, NullListener listener, EventBroker broker, int sessionId)
      : base(factory, listener, broker, sessionId)
      {
        this.objectType = objectType;
        this.schemaName = schemaName;
        this.objectName = objectName;
        this.qualifier = qualifier;
        this.OnAttached((DebugListener) listener);
      }

    /// <summary>
    /// Builds a task with no listener: the base receives null and OnAttached is not called, so no
    /// callbacks are wired here.
    /// </summary>
    public RetrieveDataTask(ObjectType objectType, string schemaName, string objectName, SessionFactory factory, EventBroker broker, int sessionId)
      : base(factory, (NullListener) null, broker, sessionId)
      {
        this.objectType = objectType;
        this.schemaName = schemaName;
        this.objectName = objectName;
      }

    /// <summary>
    /// Chooses handlers by the listener's direct base type name. A listener whose base is
    /// TaskRequestor gets int and DataSet handlers; any other gets int and string handlers.
    /// Handlers are combined with the existing delegates, so attaching the same listener twice
    /// calls it twice.
    /// </summary>
    public override void OnAttached(DebugListener listener)
      {
        if (listener == null)
          return;
        // Only the immediate base type is compared, case-sensitively, so a class two levels below
        // TaskRequestor takes the first branch.
        string str = listener.GetType().BaseType.ToString();
        if (string.Compare(str, "IBM.Data.Tools.db2vtask.TaskRequestor", false) != 0)
        {
          this.SetIntCallback(this.GetIntCallback() + new DebugSession.IntHandler(listener.OnIntEvent));
          this.SetStringCallback(this.GetStringCallback() + new DebugSession.StringHandler(listener.OnStringEvent));
        }
        else
        {
          this.SetIntCallback(this.GetIntCallback() + new DebugSession.IntHandler(listener.OnIntEvent));
          this.SetDataSetCallback(this.GetDataSetCallback() + new DebugSession.DataSetHandler(listener.OnDataSetEvent));
        }
      }
  }
}
