/*
 * Calls the server routine db2eas.removedadxwebservice as a stored procedure and reports whether
 * the removal succeeded. The constructors rebuild the command's parameter list: optional wuid and
 * wpwd inputs, then outmsg and outrc outputs. TakeMessages opens Access and may run a pre-exec
 * script. It executes through GetChannel, runs the Alias text as a post-exec script, ends the
 * transaction, then reads the outputs into OutMessage and ReturnCode. A nonzero code or any
 * exception sets state 2 with a DeleteError line; zero sets state 1 with DeleteSuccess.
 */
using System;
using System.Collections;
using System.Data;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vutlx;
using CNLS = IBM.Data.Tools.Utilities.Common.CNLS;

namespace IBM.Data.Tools.Tasks
{
  public class RemoveWebServiceTask: ExecuteRoutineTask
  {
    /// <summary>
    /// This is the same RoutineDefinition the base receives. The constructors refill its
    /// parameters, so the order in which they add them fixes the indexes that TakeMessages reads.
    /// </summary>
    public readonly RoutineDefinition Command;
    /// <summary>
    /// Filled from the outmsg output after a run and null until then.
    /// </summary>
    public string OutMessage;
    public int ReturnCode;
    private static TraceLog traceLog = new TraceLog();
    public string Url;

    /// <summary>
    /// Returns what GetChannel produced, or an empty list if an exception is thrown before it.
    /// </summary>
    public override ArrayList TakeMessages(out string message)
      {
        ArrayList results = new ArrayList ();
        message = (string) null;
        try {
          this.Access.Open();
          // GetState and EndTransaction share this condition, so with CommitMode None neither
          // runs.
          if (this.Command.CommitMode != DbCommitRollback.None)
            this.GetState();
          if (this.Command.PreExecScript != null && this.Command.PreExecScript.Length != 0)
          {
            this.AddCommandText("Executing Pre Exec Script");
            this.RunScript(this.Command.PreExecScript);
            this.AddCommandText("Pre Exec Script completed");
          }
          // GetChannel executes the routine. The post-exec script and the transaction end run only
          // if it returns without throwing.
          results = this.GetChannel();
          if (this.Command.Alias != null && this.Command.Alias.Length != 0)
          {
            this.AddCommandText("Executing Post Exec Script");
            this.RunScript(this.Command.Alias);
            this.AddCommandText("Post Exec Script completed");
          }
          if (this.Command.CommitMode != DbCommitRollback.None)
            this.EndTransaction(this.Command.CommitMode);
          if (!StringHelper.HasValue(message))
          {
            // Indexes 3 and 2 are outrc and outmsg in the list built by the credentials
            // constructor, where wuid and wpwd take indexes 0 and 1; otherwise they are 1 and 0.
            int outputIndex = ((DB2Parameter) this.Command.Parameters[0]).ParameterName == "outmsg" ? 0 : 2;
            DB2Parameter returnCodeParameter = (DB2Parameter) this.Command.Parameters[outputIndex + 1];
            if (returnCodeParameter != null)
              this.ReturnCode = (int) returnCodeParameter.Value;
            DB2Parameter messageParameter = (DB2Parameter) this.Command.Parameters[outputIndex];
            if (messageParameter != null)
              this.OutMessage = (string) messageParameter.Value;
            if (this.ReturnCode != 0)
            {
              // For example, ReturnCode 5 with OutMessage "x" gives the message "5:x".
              message = "" + (object) this.ReturnCode + ":" + this.OutMessage;
              this.state = 2;
              this.ReportCode(2);
              this.AddCommandText(CNLS.loadString("DeleteError") + ":" + message);
            }
            else
            {
              this.state = 1;
              this.ReportCode(1);
              this.AddCommandText(CNLS.loadString("DeleteSuccess"));
            }
          }
        }
        catch (DB2Exception ex)
        {
          // message is still null here, and string concatenation treats null as empty, so the text
          // begins with the first segment; segments are appended without separators.
          for (int index = 0; index < ex.Errors.Count; ++index)
            message = message + index.ToString () + ": " + CNLS.loadString ("GeneralError") + ": " + ex.Errors[index].Message + ": " + ex.Errors[index].NativeError.ToString () + ": " + ex.Errors[index].Source + ": " + ex.Errors[index].SQLState;
          this.EndTransaction (DbCommitRollback.Rollback);
          this.state = 2;
          this.ReportCode (2);
          this.AddCommandText (CNLS.loadString ("DeleteError") + ":" + message);
        }
        catch (Exception ex)
        {
          message = ex.Message;
          this.EndTransaction (DbCommitRollback.Rollback);
          this.state = 2;
          this.ReportCode (2);
          this.AddCommandText (CNLS.loadString ("DeleteError") + ":" + message);
        }
        finally
        {
          if (this.Access != null)
            this.Access.Close ();
        }
        return results;
      }

    /// <summary>
    /// Left empty; this task delivers its results only through TakeMessages.
    /// </summary>
    public override void CollectResults ()
      {
      }

    /// <summary>
    /// Builds a list with only the outmsg (VarChar 250) and outrc (Integer) outputs, at indexes 0
    /// and 1.
    /// </summary>
    public RemoveWebServiceTask(string fileName, string groupName, ConnectionInfo connection, RoutineDefinition command, SessionFactory factory, NullListener listener, EventBroker broker, int sessionId)
      : base("db2eas.removedadxwebservice", ObjectType.Procedure, command, factory, listener, broker, sessionId)
      {
        this.Command = command;
        // A new empty list is passed before any Add, so the indexes of the parameters below count
        // from zero.
        this.Command.SetParameters(new ArrayList());
        DB2Parameter db2Parameter1 = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
        db2Parameter1.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter1);
        DB2Parameter db2Parameter2 = new DB2Parameter("outrc", DB2Type.Integer);
        db2Parameter2.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter2);
        this.OnAttached((DebugListener) listener);
      }

    public RemoveWebServiceTask(string fileName, string groupName, string userId, string password, ConnectionInfo connection, RoutineDefinition command, SessionFactory factory, NullListener listener, EventBroker broker, int sessionId)
      : base("db2eas.removedadxwebservice", ObjectType.Procedure, command, factory, listener, broker, sessionId)
      {
        this.Command = command;
        this.Command.SetParameters(new ArrayList());
        // Credential inputs are added only when both userId and password are non-empty. Their
        // values are taken from those two arguments.
        if (StringHelper.HasValue(userId) && StringHelper.HasValue(password))
        {
          DB2Parameter userParameter = new DB2Parameter("wuid", DB2Type.VarChar, 50);
          userParameter.Direction = ParameterDirection.Input;
          userParameter.Value = (object) userId;
          this.Command.Parameters.Add((object) userParameter);
          DB2Parameter passwordParameter = new DB2Parameter("wpwd", DB2Type.VarChar, 50);
          passwordParameter.Direction = ParameterDirection.Input;
          passwordParameter.Value = (object) password;
          this.Command.Parameters.Add((object) passwordParameter);
        }
        DB2Parameter db2Parameter1 = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
        db2Parameter1.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter1);
        DB2Parameter db2Parameter2 = new DB2Parameter("outrc", DB2Type.Integer);
        db2Parameter2.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter2);
        this.OnAttached((DebugListener) listener);
      }

    /// <summary>
    /// Appends the group (VarChar 50) and filename (VarChar 100) inputs after whatever parameters
    /// are already in the command's list.
    /// </summary>
    internal void AddFileParameters(string fileName, string groupName, ConnectionInfo connection)
      {
        DB2Parameter db2Parameter1 = new DB2Parameter("group", DB2Type.VarChar, 50);
        db2Parameter1.Direction = ParameterDirection.Input;
        db2Parameter1.Value = (object) groupName;
        this.Command.Parameters.Add((object) db2Parameter1);
        DB2Parameter db2Parameter2 = new DB2Parameter("filename", DB2Type.VarChar, 100);
        db2Parameter2.Direction = ParameterDirection.Input;
        db2Parameter2.Value = (object) fileName;
        this.Command.Parameters.Add((object) db2Parameter2);
      }

    /// <summary>
    /// Both branches add the int and DataSet handlers. A listener whose direct base type is not
    /// TaskRequestor also gets the string handler.
    /// </summary>
    public override void OnAttached(DebugListener listener)
      {
        if (listener == null)
          return;
        string str = listener.GetType().BaseType.ToString();
        if (string.Compare(str, "IBM.Data.Tools.db2vtask.TaskRequestor", false) != 0)
        {
          this.SetIntCallback(this.GetIntCallback() + new DebugSession.IntHandler(listener.OnIntEvent));
          this.SetDataSetCallback(this.GetDataSetCallback() + new DebugSession.DataSetHandler(listener.OnDataSetEvent));
          this.SetStringCallback(this.GetStringCallback() + new DebugSession.StringHandler(listener.OnStringEvent));
        }
        else
        {
          this.SetIntCallback(this.GetIntCallback() + new DebugSession.IntHandler(listener.OnIntEvent));
          this.SetDataSetCallback(this.GetDataSetCallback() + new DebugSession.DataSetHandler(listener.OnDataSetEvent));
        }
      }

    /// <summary>
    /// Has a setter only, which forwards to base.IsEnabled.
    /// </summary>
    public new bool IsEnabled
      {
        set { base.IsEnabled = value; }
      }

    public string GetUrl()
      {
        return this.Url;
      }
  }
}
