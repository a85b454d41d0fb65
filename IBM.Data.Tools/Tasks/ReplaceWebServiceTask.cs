/*
 * Calls the server routine db2eas.replacedadxwebservice as a stored procedure to redeploy a web
 * service from supplied file content. The constructors build the parameter list: group, filename
 * and content inputs, optional wuid and wpwd, then url, outmsg and outrc outputs. TakeMessages
 * follows the same open, pre-script, execute, post-script and end-transaction sequence as the
 * removal task. It then reads ReturnCode and ReturnMessage, and it stores Url only on success.
 * Success adds RedeploySuccess with state 1; a nonzero code or an exception adds RedeployError
 * with state 2, and Access is closed on every path.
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
  public class ReplaceWebServiceTask: ExecuteRoutineTask
  {
    /// <summary>
    /// The constructors refill this command's parameters, so the indexes read in TakeMessages
    /// depend on the order in which they add them.
    /// </summary>
    public readonly RoutineDefinition Command;
    public string ReturnMessage;
    public int ReturnCode;
    private static TraceLog traceLog = new TraceLog();
    /// <summary>
    /// Set from the url output only when ReturnCode is 0; otherwise it keeps its earlier value,
    /// which is null for a new task.
    /// </summary>
    public string Url;

    /// <summary>
    /// Returns the GetChannel results, or an empty list when an exception comes before execution
    /// finishes.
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
          // Executes the routine. The post-exec script held in Alias runs only after this returns
          // without throwing.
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
            // The outputs url, outmsg and outrc are always the last three parameters, whether or
            // not wuid and wpwd were added, so the last index is outrc and the one before is outmsg.
            int last = this.Command.Parameters.Count - 1;
            DB2Parameter parameter = (DB2Parameter) this.Command.Parameters[last];
            if (parameter != null)
              this.ReturnCode = (int) parameter.Value;
            parameter = (DB2Parameter) this.Command.Parameters[last - 1];
            if (parameter != null)
              this.ReturnMessage = (string) parameter.Value;
            // The url output is read only when the routine returned 0, so a failed redeploy leaves
            // Url unchanged.
            if (this.ReturnCode == 0)
            {
              parameter = (DB2Parameter) this.Command.Parameters[last - 2];
              if (parameter != null)
                this.Url = (string) parameter.Value;
              this.state = 1;
              this.ReportCode(1);
              this.AddCommandText(CNLS.loadString("RedeploySuccess"));
            }
            else
            {
              // For example, ReturnCode 12 with ReturnMessage "bad" gives the message "12:bad",
              // which is also added after the RedeployError text.
              message = "" + (object) this.ReturnCode + ":" + this.ReturnMessage;
              this.state = 2;
              this.ReportCode(2);
              this.AddCommandText(CNLS.loadString("RedeployError") + ":" + message);
            }
          }
        }
        catch (DB2Exception ex)
        {
          // message is null before the loop and concatenation treats null as empty; each error's
          // segment is appended with no separator.
          for (int index = 0; index < ex.Errors.Count; ++index)
            message = message + index.ToString () + ": " + CNLS.loadString ("GeneralError") + ": " + ex.Errors[index].Message + ": " + ex.Errors[index].NativeError.ToString () + ": " + ex.Errors[index].Source + ": " + ex.Errors[index].SQLState;
          this.EndTransaction (DbCommitRollback.Rollback);
          this.state = 2;
          this.ReportCode (2);
          this.AddCommandText (CNLS.loadString ("RedeployError") + ":" + message);
        }
        catch (Exception ex)
        {
          message = ex.Message;
          this.EndTransaction (DbCommitRollback.Rollback);
          this.state = 2;
          this.ReportCode (2);
          this.AddCommandText (CNLS.loadString ("RedeployError") + ":" + message);
        }
        finally
        {
          if (this.Access != null)
            this.Access.Close ();
        }
        return results;
      }

    /// <summary>
    /// Left empty; results are delivered only through TakeMessages.
    /// </summary>
    public override void CollectResults ()
      {
      }

    /// <summary>
    /// Builds the inputs first through AddFileParameters, then the url (VarChar 512), outmsg
    /// (VarChar 250) and outrc (Integer) outputs at indexes 3 to 5.
    /// </summary>
    public ReplaceWebServiceTask(
      string fileName,
      string content,
      string groupName,
      ConnectionInfo connection,
      RoutineDefinition command,
      SessionFactory factory,
      NullListener listener,
      EventBroker broker,
      int sessionId)
      : base("db2eas.replacedadxwebservice", ObjectType.Procedure, command, factory, listener, broker, sessionId)
      {
        this.Command = command;
        // A new empty list is passed before any Add, so AddFileParameters starts counting its
        // parameters from index zero.
        this.Command.SetParameters(new ArrayList());
        this.AddFileParameters(fileName, content, groupName);
        DB2Parameter db2Parameter1 = new DB2Parameter("url", DB2Type.VarChar, 512);
        db2Parameter1.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter1);
        DB2Parameter db2Parameter2 = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
        db2Parameter2.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter2);
        DB2Parameter db2Parameter3 = new DB2Parameter("outrc", DB2Type.Integer);
        db2Parameter3.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter3);
        this.OnAttached((DebugListener) listener);
      }

    public ReplaceWebServiceTask(
      string fileName,
      string content,
      string groupName,
      string userId,
      string password,
      ConnectionInfo connection,
      RoutineDefinition command,
      SessionFactory factory,
      NullListener listener,
      EventBroker broker,
      int sessionId)
      : base("db2eas.replacedadxwebservice", ObjectType.Procedure, command, factory, listener, broker, sessionId)
      {
        this.Command = command;
        this.Command.SetParameters(new ArrayList());
        this.AddFileParameters(fileName, content, groupName);
        // wuid and wpwd are inserted only when both userId and password are non-empty, and they
        // take their values from those two arguments. When they are present they sit at indexes
        // 3 and 4, ahead of the outputs.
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
        DB2Parameter db2Parameter1 = new DB2Parameter("url", DB2Type.VarChar, 512);
        db2Parameter1.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter1);
        DB2Parameter db2Parameter2 = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
        db2Parameter2.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter2);
        DB2Parameter db2Parameter3 = new DB2Parameter("outrc", DB2Type.Integer);
        db2Parameter3.Direction = ParameterDirection.Output;
        this.Command.Parameters.Add((object) db2Parameter3);
        this.OnAttached((DebugListener) listener);
      }

    /// <summary>
    /// Appends the three inputs in a fixed order: group (VarChar 50), filename (VarChar 100) and
    /// content as a Clob parameter of size 1048576.
    /// </summary>
    internal void AddFileParameters(string fileName, string content, string groupName)
      {
        DB2Parameter db2Parameter1 = new DB2Parameter("group", DB2Type.VarChar, 50);
        db2Parameter1.Direction = ParameterDirection.Input;
        db2Parameter1.Value = (object) groupName;
        this.Command.Parameters.Add((object) db2Parameter1);
        DB2Parameter db2Parameter2 = new DB2Parameter("filename", DB2Type.VarChar, 100);
        db2Parameter2.Direction = ParameterDirection.Input;
        db2Parameter2.Value = (object) fileName;
        this.Command.Parameters.Add((object) db2Parameter2);
        DB2Parameter db2Parameter3 = new DB2Parameter("content", DB2Type.Clob, 1048576);
        db2Parameter3.Direction = ParameterDirection.Input;
        db2Parameter3.Value = (object) content;
        this.Command.Parameters.Add((object) db2Parameter3);
      }

    /// <summary>
    /// Both branches add the int and DataSet handlers. A listener whose direct base type is not
    /// TaskRequestor also gets the string handler, and attaching the same listener twice calls it
    /// twice.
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
    /// Has a setter only, which forwards the value to base.IsEnabled.
    /// </summary>
    public new bool IsEnabled
      {
        set { base.IsEnabled = value; }
      }

    /// <summary>
    /// Returns the URL stored by the last run whose return code was 0.
    /// </summary>
    public string GetUrl()
      {
        return this.Url;
      }
  }
}
