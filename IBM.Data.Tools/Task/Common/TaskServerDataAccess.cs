/*
 * Builds the data-access tasks that a TaskManager runs against a database: script and command
 * execution, routine calls, routine source lookups, catalog lists and object details, table and
 * view browsing and updates, database creation and removal, saving XML to a file, server and
 * database discovery, and web service deployment. Almost every factory follows one pattern. It
 * checks the required arguments and throws ArgumentException carrying the method name. It then
 * builds the task with this server, the caller's TaskManager, a connection and an integer task
 * type, wraps any construction exception in TaskException and checks the result for null. The
 * catalog list and detail methods are thin public wrappers that take a provider object from the
 * VSConnection and pass it to shared private factories. Schema and object names usually go through
 * fixIdentifiers first, which rewrites both in place with SQLIdentifierFormatter before the task
 * receives them.
 */
namespace IBM.Data.Tools.Task.Common
{
    using System;
    using System.Data.Common;
    using System.Data;
    using System.Collections.Generic;
    using System.Xml;
    using System.Web.Services.Protocols;


    using IBM.Data.Tools.db2vcxml;
    using IBM.Data.Tools.db2vcutl;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Provider.DB2;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Utilities.Common;

    /// <summary>
    /// A TaskServer whose public methods are factories. Each factory passes this instance to the
    /// task it builds as that task's server, together with the TaskManager the caller supplies, so
    /// one server object can produce any number of tasks for different managers and connections.
    /// </summary>
    public class TaskServerDataAccess : TaskServer
    {
        /// <summary>
        /// Calls the TaskServer base constructor with 0 and sets nothing else. The class declares
        /// no fields, so each factory works only from its arguments, this instance and static
        /// helpers such as ProviderManager.
        /// </summary>
        public TaskServerDataAccess()
            : base(0)
        {
        }


        /// <summary>
        /// Builds a script task from a DataConn. It reuses the VSConnection already held in
        /// VsConnInst when there is one; otherwise it asks the provider registered under the
        /// DataConn's InvariantName to create a connection. A null dataConn throws
        /// ArgumentException before the try, so that exception reaches the caller as is, while
        /// every failure after that point arrives as TaskException.
        /// </summary>
        public TaskExecuteScript createTaskExecuteScript(String script, string config,
                                                         TaskManager taskManager, DataConn dataConn)
        {
            TaskExecuteScript task = null;

            if (dataConn == null)
                throw new ArgumentException("createTaskExecuteScript");


            try
            {
                // Preferring the connection already attached to the DataConn avoids a provider
                // lookup and a new connection whenever the caller has one.
                VSConnection vsConn = dataConn.VsConnInst;
                if (vsConn == null)
                {
                    // The provider is looked up by the DataConn's InvariantName, and the new
                    // connection is created from that same DataConn, so both steps depend on the
                    // DataConn alone.
                    VSProvider vsProvider = ProviderManager.GetManager().GetProvider(dataConn.InvariantName);
                    vsConn = vsProvider.CreateConnection(dataConn);
                    // This TaskException is thrown inside the try, so the catch below wraps it.
                    // The caller sees "Task creation failed" with "VSConnection is null" as its
                    // InnerException.
                    if (vsConn == null)
                        throw new TaskException("VSConnection is null");
                }
                // The task type is cast to int because the task constructors take it as a plain
                // integer. The same cast appears in each factory that names a TaskType member.
                task = new TaskExecuteScript(script, config,
                this, taskManager, vsConn, (int)TaskType.ExecuteScript);
            }
            catch (Exception e)
            {
                // Provider lookup, connection creation and the TaskExecuteScript constructor all
                // share this catch. Whichever step fails, the caller receives a TaskException
                // whose InnerException holds the original error.
                throw new TaskException("Task creation failed", e);

            }
        if (task == null)
        {
            throw new TaskException("Task is null");

        }
        return task;

    }

    /// <summary>
    /// Same script task for a caller that already holds a VSConnection, so no provider lookup
    /// happens. Only the connection is checked; script and config are passed to the task without
    /// any test for null or empty text.
    /// </summary>
    public TaskExecuteScript createTaskExecuteScript(String script, string config,
                                                     TaskManager taskManager, VSConnection vsConn)
    {

        TaskExecuteScript task = null;

        if (vsConn == null)
            throw new ArgumentException("createTaskExecuteScript");

        try
        {
            task = new TaskExecuteScript(script, config,
            this,
            taskManager, vsConn,
            (int)TaskType.ExecuteScript);
        }
        catch (Exception e)
        {
            // Keeps the error contract of the DataConn overload: ArgumentException for a missing
            // connection, and TaskException wrapping anything thrown while the task is built.
            throw new TaskException("Task creation failed", e);
        }

        if (task == null)
        {
            throw new TaskException("Task is null");

        }
        return task;

    }

    /// <summary>
    /// Unlike the other factories, this one does not throw for a bad command name. When
    /// StringUtil.bIsStringValid rejects cmdName, the method returns null, so callers must test the
    /// result. There is no try block, so an exception from the TaskExecuteCommand constructor
    /// reaches the caller unwrapped. No connection is involved, and the fourth constructor argument
    /// is passed as null.
    /// </summary>
    public TaskExecuteCommand createTaskExecuteCommand(string cmdName, string cmdArgs,
                                                      TaskManager taskManager)
    {
        TaskExecuteCommand task = null;

        if (db2vcxml.StringUtil.bIsStringValid(cmdName))
        {

            task = new TaskExecuteCommand(cmdName, cmdArgs, this, null,
                                                   taskManager, (int)TaskType.ExecuteCommand);

        }
        return task;

    }

    /// <summary>
    /// Adds a DbTransaction and a VSTransactionOption, both passed straight to the
    /// TaskExecuteScript constructor. Only vsConn is validated, so this method accepts a null
    /// dbTrans and leaves any rule about it to the task.
    /// </summary>
    public TaskExecuteScript createTaskExecuteScript(String script, string config,
                                                     DbTransaction dbTrans, VSTransactionOption transOption,
                                                     TaskManager taskManager, VSConnection vsConn)
    {

        TaskExecuteScript task = null;

        if (vsConn == null)
            throw new ArgumentException("createTaskExecuteScript");

        try
        {
            // The transaction pair sits between config and this server in the argument list, which
            // is the order the transaction-aware TaskExecuteScript constructors expect.
            task = new TaskExecuteScript(script, config,
            dbTrans, transOption,
            this,
            taskManager, vsConn,
            (int)TaskType.ExecuteScript);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);

        }

        if (task == null)
        {
            throw new TaskException("Task is null");

        }
        return task;

    }

    /// <summary>
    /// The fullest script overload: transaction, option and a TaskRequestorBase together. Each
    /// constructor in this class that takes a requestor receives it immediately after this server,
    /// in the order server, requestor, manager, connection, type.
    /// </summary>
    public TaskExecuteScript createTaskExecuteScript
        (String script, string config,
         DbTransaction dbTrans, VSTransactionOption transOption,
         TaskRequestorBase taskRequestorBase,
         TaskManager taskManager, VSConnection vsConn)
    {
        TaskExecuteScript task = null;

        if (vsConn == null)
            throw new ArgumentException("createTaskExecuteScript");

        try
        {
            // The requestor is not checked for null here; whatever the caller passes goes to the
            // task unchanged.
            task = new TaskExecuteScript(script, config,
            dbTrans, transOption,
            this,
            taskRequestorBase,
            taskManager, vsConn,
            (int)TaskType.ExecuteScript);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);

        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Requestor variant without a transaction. Its validation, null check and error wrapping are
    /// the same as those of the plain VSConnection overload.
    /// </summary>
    public TaskExecuteScript createTaskExecuteScript(String script, string config,
                                                     TaskRequestorBase taskRequestorBase,
                                                     TaskManager taskManager, VSConnection vsConn)
    {
        TaskExecuteScript task = null;

        if (vsConn == null)
            throw new ArgumentException("createTaskExecuteScript");

        try
        {
            task = new TaskExecuteScript(script, config,
            this,
            taskRequestorBase,
            taskManager, vsConn,
            (int)TaskType.ExecuteScript);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);

        }
        if (task == null)
        {
            throw new TaskException("Task is null");

        }
        return task;

    }

    /// <summary>
    /// Builds its own connection from an XML description through a new VSProviderFactory. Its error
    /// handling differs from the VSConnection overloads: nothing is wrapped in TaskException, and
    /// when the factory returns no connection the method returns null instead of throwing, so
    /// callers must check the result.
    /// </summary>
    public TaskExecuteScript createTaskExecuteScript(String script, string config,
                                                     TaskRequestorBase taskRequestorBase,
                                                     TaskManager taskManager, String connXml, string sourceXmlInfo)
    {

        // The trace calls run before any argument check, so the config string is recorded even for
        // calls that then fail validation. Config is written through VSTrace at the TaskCommon
        // error switch and again through VsaiDB2Trace.FncData.
        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceInfo);
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, config);
        // The two connection-XML overloads make the same FncData call and differ only in its
        // second argument, 1 here and 2 in the overload below.
        VsaiDB2Trace.FncData(856, 1, config);


        // Null or empty connection XML is the only input this method rejects. Script, config and
        // requestor are passed on unchecked.
        if (connXml == null || connXml.Length == 0)
            throw new ArgumentException("createTaskExecuteScript");

        TaskExecuteScript task = null;
        if (connXml != null && connXml.Length != 0)
        {
            VSProviderFactory vsconnFactory = new VSProviderFactory();
            // A new factory is created on each call. Any exception thrown while the connection is
            // built from connXml propagates unchanged, because this method has no try block.
            VSConnection vsConn = vsconnFactory.CreateConnection(connXml);
            // When the factory returns null, task stays null and that null is returned rather than
            // turned into an exception.
            if (vsConn != null)
                task = new TaskExecuteScript(script, config,
                this, taskRequestorBase,
                taskManager, vsConn,
                (int)TaskType.ExecuteScript);
        }
        return task;
    }

    /// <summary>
    /// Same as the overload above but without a requestor. The trace and validation steps match, a
    /// failed connection again yields null, and there is no TaskException wrapping.
    /// </summary>
    public TaskExecuteScript createTaskExecuteScript(string script, string config,
                                                     TaskManager taskManager, String connXml, string sourceXmlInfo)
    {

        VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceInfo);
        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TaskCommon).TraceError, config);
        VsaiDB2Trace.FncData(856, 2, config);

        if (connXml == null || connXml.Length == 0)
            throw new ArgumentException("createTaskExecuteScript");

        TaskExecuteScript task = null;
        if (connXml != null && connXml.Length != 0)
        {
            // The connection built here exists only for the new task; this method keeps no
            // reference to it after returning.
            VSProviderFactory vsconnFactory = new VSProviderFactory();
            VSConnection vsConn = vsconnFactory.CreateConnection(connXml);

            if (vsConn != null)
                task = new TaskExecuteScript(script, config,
                this,
                taskManager, vsConn,
                (int)TaskType.ExecuteScript);
        }
        return task;

    }
    /// <summary>
    /// Builds a stored-procedure task (ObjectType.SP) that reports to a requestor. The connection,
    /// settings and settings.RunRtnCommand are all required, and a null in any of them throws
    /// ArgumentException before the try.
    /// </summary>
    public TaskExecuteRoutine createTaskExecuteProcedure(RuntimeSettingsRoutine settings,
        TaskRequestorBase taskRequestorBase,
        TaskManager taskManager, VSConnection vsConn)
    {
        TaskExecuteRoutine task = null;

        // The || chain stops at the first true test, and settings is tested before
        // settings.RunRtnCommand is read. A null settings therefore gives ArgumentException, not
        // NullReferenceException. The same order protects the UDF factories below.
        if (vsConn == null || settings == null || settings.RunRtnCommand == null)
            throw new ArgumentException("createTaskExecuteProcedure");

        try
        {
            task = new TaskExecuteRoutine(ObjectType.SP, settings,
            this,
            taskRequestorBase,
            taskManager, vsConn,
            (int)TaskType.ExecuteRoutine);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }
    /// <summary>
    /// Delegates to the overload below with bIgnoreTimeout set to false, so the only difference
    /// between the two calls is that flag.
    /// </summary>
    public TaskExecuteRoutine createTaskExecuteProcedure(RuntimeSettingsRoutine settings,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskExecuteProcedure(settings, taskManager, vsConn, false);
    }
    /// <summary>
    /// This is the only routine factory that exposes bIgnoreTimeout, passing it as the last
    /// constructor argument. The requestor variant and the scalar and table UDF factories call
    /// constructors that take no such flag.
    /// </summary>
    public TaskExecuteRoutine createTaskExecuteProcedure(RuntimeSettingsRoutine settings,
                                                         TaskManager taskManager, VSConnection vsConn, bool bIgnoreTimeout)
    {
        TaskExecuteRoutine task = null;

        if (vsConn == null || settings == null || settings.RunRtnCommand == null)
            throw new ArgumentException("createTaskExecuteProcedure");

        try
        {
            // The routine kind is fixed to ObjectType.SP, and the type code is
            // TaskType.ExecuteRoutine, the same code the UDF factories use.
            task = new TaskExecuteRoutine(ObjectType.SP, settings, this,
                                                  taskManager, vsConn, (int)TaskType.ExecuteRoutine, bIgnoreTimeout);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Same checks as the procedure path, but the routine is marked as a scalar function
    /// (ObjectType.SCALARUDF).
    /// </summary>
    public TaskExecuteRoutine createTaskExecuteScalarUDF(RuntimeSettingsRoutine settings,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        TaskExecuteRoutine task = null;

        // The exception message names this method, which is how a caller can tell which factory
        // rejected the arguments, since all three routine factories check the same three values.
        if (vsConn == null || settings == null || settings.RunRtnCommand == null)
            throw new ArgumentException("createTaskExecuteScalarUDF");

        try
        {
            task = new TaskExecuteRoutine(ObjectType.SCALARUDF, settings,
                                                  this,
                                                  taskManager, vsConn, (int)TaskType.ExecuteRoutine);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Same checks again, with ObjectType.TABLEUDF, for functions that return result sets.
    /// </summary>
    public TaskExecuteRoutine createTaskExecuteTableUDF(RuntimeSettingsRoutine settings,
                                                        TaskManager taskManager, VSConnection vsConn)
    {
        TaskExecuteRoutine task = null;

        if (vsConn == null || settings == null || settings.RunRtnCommand == null)
            throw new ArgumentException("createTaskExecuteTableUDF");

        try
        {
            task = new TaskExecuteRoutine(ObjectType.TABLEUDF, settings,
                                                  this,
                                                  taskManager, vsConn, (int)TaskType.ExecuteRoutine);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }


    /// <summary>
    /// Formats both names through SQLIdentifierFormatter.FormatSingleQuotedNameForObject. Because
    /// the parameters are ref, the caller's own variables are replaced, and every later use in that
    /// caller, including the task constructor, sees the formatted names.
    /// </summary>
    private void fixIdentifiers(ref string schemaName, ref string uniqueName)
    {
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref schemaName);
        SQLIdentifierFormatter.FormatSingleQuotedNameForObject(ref uniqueName);

    }
    /// <summary>
    /// Source lookup for a procedure by schema and name. Both names must be non-null and non-empty,
    /// and they are checked before formatting. Formatting runs inside the try, so an exception from
    /// the formatter comes back wrapped as TaskException.
    /// </summary>
    public TaskGetProcedureSource createTaskGetProcedureSource(
      String schemaName, String uniqueName,
      TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetProcedureSource task = null;
        if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
            uniqueName == null || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetProcedureSource");

        try
        {
            // The names are formatted only after validation has passed, so the formatter never
            // receives a null or empty name from this method.
            fixIdentifiers(ref schemaName, ref uniqueName);
            task = new TaskGetProcedureSource(schemaName, uniqueName,
                                                      this,
                                                      taskManager, vsConn, (int)TaskType.GetProcedureSource);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Adds a version string, passed to the constructor together with a true argument after it. The
    /// version itself is not validated and may be null or empty.
    /// </summary>
    public TaskGetProcedureSource createTaskGetProcedureSource(
      String schemaName, String uniqueName, string version,
      TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetProcedureSource task = null;
        if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
            uniqueName == null || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetProcedureSource");

        try
        {
            fixIdentifiers(ref schemaName, ref uniqueName);
            task = new TaskGetProcedureSource(schemaName, uniqueName, version, true,
                                                      this,
                                                      taskManager, vsConn, (int)TaskType.GetProcedureSource);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Source lookup for a function. Both names and the connection are validated the same way as in
    /// the procedure source factories, and construction failures are wrapped in TaskException.
    /// </summary>
    public TaskGetFuncSource createTaskGetFuncSource(String schemaName, String uniqueName,
                                                     TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetFuncSource task = null;

        if (vsConn == null || schemaName == null || uniqueName == null ||
            schemaName.Length == 0 || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetFuncSource");

        try
        {
            task = new TaskGetFuncSource(schemaName, uniqueName,
                                                 this,
                                                 taskManager, vsConn, 16);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Requestor variant of the procedure source factory. Names are validated before formatting,
    /// and formatting happens inside the try, as in the plain overload.
    /// </summary>
    public TaskGetProcedureSource createTaskGetProcedureSource(
      String schemaName, String uniqueName,
      TaskRequestorBase taskRequestorBase,
      TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetProcedureSource task = null;
        if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
            uniqueName == null || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetProcedureSource");

        try
        {
            fixIdentifiers(ref schemaName, ref uniqueName);
            task =
            new TaskGetProcedureSource(schemaName, uniqueName,
                                               this,
                                               taskRequestorBase,
                                               taskManager, vsConn, (int)TaskType.ExecuteRoutine);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Requestor variant that also carries a version. Unlike the non-requestor versioned overload,
    /// it passes no boolean after the version.
    /// </summary>
    public TaskGetProcedureSource createTaskGetProcedureSource(
      String schemaName, String uniqueName,
      string version,
      TaskRequestorBase taskRequestorBase,
      TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetProcedureSource task = null;
        if (vsConn == null || schemaName == null || schemaName.Length == 0 ||
            uniqueName == null || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetProcedureSource");

        try
        {
            fixIdentifiers(ref schemaName, ref uniqueName);
            task =
            new TaskGetProcedureSource(schemaName, uniqueName, version,
                                               this,
                                               taskRequestorBase,
                                               taskManager, vsConn, (int)TaskType.ExecuteRoutine);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;
    }

    /// <summary>
    /// Requestor variant of the function source factory. Validation and wrapping match the plain
    /// overload, and the requestor follows this server in the constructor call.
    /// </summary>
    public TaskGetFuncSource createTaskGetFuncSource(String schemaName, String uniqueName,
                                                     TaskRequestorBase taskRequestorBase,
                                                     TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetFuncSource task = null;


        if (vsConn == null || schemaName == null || uniqueName == null ||
            schemaName.Length == 0 || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetFuncSource");

        try
        {
            task = new TaskGetFuncSource(schemaName, uniqueName,
                                                 this,
                                                 taskRequestorBase,
                                                 taskManager, vsConn, (int)TaskType.ExecuteRoutine);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Shared back end for the catalog list wrappers. The provider object is the only thing that
    /// changes between the public list methods for tables, schemas, views and the rest, and this
    /// method wraps it in a TaskGetObjects.
    /// </summary>
    private TaskGetObjects createTaskGetObjects(VSDbProviderObjectBase vsDbObject,
                                                TaskRequestorBase taskRequestorBase,
                                                TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetObjects task = null;

        // A wrapper whose provider property is null on the given connection ends up here and gets
        // ArgumentException, so a connection type that lacks a given provider fails at task
        // creation.
        if (vsConn == null || vsDbObject == null)
            throw new ArgumentException("createTaskGetObjects");

        try
        {
            task = new TaskGetObjects(vsDbObject, this,
                                              taskRequestorBase,
                                              taskManager, vsConn, (int)TaskType.GetObjects);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Same as above without a requestor. Most of the public list wrappers call this overload; only
    /// one tables overload uses the requestor form.
    /// </summary>
    private TaskGetObjects createTaskGetObjects(VSDbProviderObjectBase vsDbObject,
                                                TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetObjects task = null;

        if (vsConn == null || vsDbObject == null)
            throw new ArgumentException("createTaskGetObjects");

        try
        {
            task = new TaskGetObjects(vsDbObject, this,
                                              taskManager, vsConn, (int)TaskType.GetObjects);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Shared back end for the single-object detail wrappers. It takes a schema, an object name and
    /// the provider for that kind of object, and all five must be present and non-empty before a
    /// TaskGetObjectDetails is built.
    /// </summary>
    private TaskGetObjectDetails createTaskGetObjectDetails(
      String schemaName, String uniqueName,
      VSDbProviderObjectBase vsDbObject, TaskRequestorBase taskRequestorBase,
      TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetObjectDetails task = null;

        if (vsConn == null || vsDbObject == null ||
            schemaName == null || uniqueName == null ||
            schemaName.Length == 0 || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetObjects");

        try
        {
            task =
            new TaskGetObjectDetails(schemaName, uniqueName, vsDbObject,
                                             this,
                                             taskRequestorBase,
                                             taskManager, vsConn, (int)TaskType.GetObjectDetails);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");

        return task;
    }

    /// <summary>
    /// Non-requestor form of the detail factory. Each public detail wrapper below reaches the task
    /// through this method, after formatting the names itself where it does so.
    /// </summary>
    private TaskGetObjectDetails createTaskGetObjectDetails(
      String schemaName, String uniqueName,
      VSDbProviderObjectBase vsDbObject,
      TaskManager taskManager, VSConnection vsConn)
    {

        TaskGetObjectDetails task = null;

        if (vsConn == null || vsDbObject == null ||
            schemaName == null || uniqueName == null ||
            schemaName.Length == 0 || uniqueName.Length == 0)
            throw new ArgumentException("createTaskGetObjectDetails");

        try
        {
            task =
            new TaskGetObjectDetails(schemaName, uniqueName, vsDbObject,
                                             this,
                                             taskManager, vsConn, (int)TaskType.GetObjectDetails);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");

        return task;
    }

    /// <summary>
    /// Internal, so it can be called from elsewhere in the same assembly but not from outside it.
    /// Unlike the single-object factory, it takes no names and builds a TaskGetObjectsDetails for a
    /// whole provider, using the same GetObjectDetails type code.
    /// </summary>
    internal TaskGetObjectsDetails createTaskGetObjectsDetails(VSDbProviderObjectBase vsDbObject,
        TaskManager taskManager,
        VSConnection vsConn)
    {
        TaskGetObjectsDetails task = null;

        if (vsConn == null || vsDbObject == null)
            throw new ArgumentException("createTaskGetObjectsDetails");


        try
        {
            task = new TaskGetObjectsDetails(vsDbObject, this,
                                                     taskManager, vsConn,
                                                     (int)TaskType.GetObjectDetails);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }

        if (task == null)
            throw new TaskException("Task is null");

        return task;
    }

    /// <summary>
    /// Same table list as the overload below, plus a requestor that the task reports to.
    /// </summary>
    public TaskGetObjects createTaskGetTables(TaskRequestorBase taskRequestorBase,
                                              TaskManager taskManager, VSConnection vsConn)
    {
        // A null vsConn fails here with NullReferenceException when TablesFolderProvider is read,
        // before the private factory's ArgumentException check can run. The same holds for every
        // wrapper below that reads a provider from vsConn.
        return createTaskGetObjects(vsConn.TablesFolderProvider,
                                    taskRequestorBase, taskManager, vsConn);
    }

    /// <summary>
    /// Table list without a requestor; the provider is the same TablesFolderProvider as in the
    /// requestor overload.
    /// </summary>
    public TaskGetObjects createTaskGetTables(TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjects(vsConn.TablesFolderProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// Lists schemas by passing the connection's SchemaObjectProvider to the shared list factory.
    /// </summary>
    public TaskGetObjects createTaskGetSchemas(TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjects(vsConn.SchemaObjectProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// Lists tablespaces through TablespaceObjectProvider, with the same validation and wrapping as
    /// the other list wrappers.
    /// </summary>
    public TaskGetObjects createTaskGetTablespaces(TaskManager taskManager, VSConnection vsConn)
    {

        return createTaskGetObjects(vsConn.TablespaceObjectProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// Lists privilege users through PrivilegeUserObjectProvider.
    /// </summary>
    public TaskGetObjects createTaskGetPrivUsers(TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjects(vsConn.PrivilegeUserObjectProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// Lists privilege groups through PrivilegeGroupObjectProvider.
    /// </summary>
    public TaskGetObjects createTaskGetPrivGroups(TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjects(vsConn.PrivilegeGroupObjectProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// Lists views through ViewsFolderProvider.
    /// </summary>
    public TaskGetObjects createTaskGetViews(TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjects(vsConn.ViewsFolderProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// Uses EDMProcedureFolderProvider only when it exists and its ISEDM flag is true; otherwise it
    /// falls back to ProceduresFolderProvider. The null test comes first, so ISEDM is never read on
    /// a missing provider.
    /// </summary>
    public TaskGetObjects createTaskGetProcs(TaskManager taskManager, VSConnection vsConn)
    {
        if (vsConn.EDMProcedureFolderProvider != null &&
            vsConn.EDMProcedureFolderProvider.ISEDM)
            return createTaskGetObjects(vsConn.EDMProcedureFolderProvider,
                                        taskManager, vsConn);
        else
            return createTaskGetObjects(vsConn.ProceduresFolderProvider,
                                        taskManager, vsConn);
    }

    /// <summary>
    /// Lists functions through FuncFolderProvider.
    /// </summary>
    public TaskGetObjects createTaskGetFuncs(TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjects(vsConn.FuncFolderProvider,
                                    taskManager, vsConn);
    }

    /// <summary>
    /// The names are formatted before the private factory validates them, so null or empty names
    /// reach SQLIdentifierFormatter before the ArgumentException check. A formatter exception here
    /// is not wrapped, because the call sits outside any try.
    /// </summary>
    public TaskGetObjectDetails createTaskGetTableDetails(string schemaName, string uniqueName,
                                                          TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.TablesFolderProvider,
                                          taskManager, vsConn);
    }
    /// <summary>
    /// View details follow the same order as table details: format the names, then validate them
    /// and build the task with ViewsFolderProvider.
    /// </summary>
    public TaskGetObjectDetails createTaskGetViewDetails(string schemaName, string uniqueName,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.ViewsFolderProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Procedure details use ProceduresFolderProvider directly, with no check of the EDM provider
    /// that the procedure list method applies.
    /// </summary>
    public TaskGetObjectDetails createTaskGetProcDetails(string schemaName, string uniqueName,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.ProceduresFolderProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Function details use FuncFolderProvider after the names are formatted.
    /// </summary>
    public TaskGetObjectDetails createTaskGetFuncDetails(string schemaName, string uniqueName,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.FuncFolderProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Groups existing tasks into one TaskBatchExec on the given connection. A null or empty list
    /// is rejected, but the entries themselves are not checked, so null items or tasks bound to
    /// other connections go through as given.
    /// </summary>
    public TaskBatchExec createTaskBatchExec(List<Task> tasks,
                                             TaskManager taskManager, VSConnection vsConn)
    {

        TaskBatchExec task = null;

        if (vsConn == null || tasks == null || tasks.Count == 0)
            throw new ArgumentException("createTaskBatchExec");

        try
        {
            task = new TaskBatchExec(tasks,
                                             this,
                                             taskManager, vsConn, (int)TaskType.BatchExec);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");

        return task;
    }

    /// <summary>
    /// Triggers for a named object come from TriggerObjectProvider. The shared detail factory is
    /// reused, so the result is a TaskGetObjectDetails like the other detail lookups.
    /// </summary>
    public TaskGetObjectDetails createTaskGetTriggers(string schemaName, string uniqueName,
                                                      TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.TriggerObjectProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Indexes for a named object, read through IndexObjectProvider after the names are formatted.
    /// </summary>
    public TaskGetObjectDetails createTaskGetIndexes(string schemaName, string uniqueName,
                                                     TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.IndexObjectProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Primary keys for a named object, read through PrimaryKeysObjectProvider.
    /// </summary>
    public TaskGetObjectDetails createTaskGetPrimaryKeys(string schemaName, string uniqueName,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.PrimaryKeysObjectProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Foreign keys for a named object, read through ForeignKeysObjectProvider after the names are
    /// formatted.
    /// </summary>
    public TaskGetObjectDetails createTaskGetForeignKeys(string schemaName, string uniqueName,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.ForeignKeysObjectProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Constraints for a named object, read through ConstraintsObjectProvider.
    /// </summary>
    public TaskGetObjectDetails createTaskGetConstraints(string schemaName, string uniqueName,
                                                         TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.ConstraintsObjectProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Unique keys for a named object, read through UniqueKeysObjectProvider.
    /// </summary>
    public TaskGetObjectDetails createTaskGetUniqueKeys(string schemaName, string uniqueName,
                                                        TaskManager taskManager, VSConnection vsConn)
    {
        fixIdentifiers(ref schemaName, ref uniqueName);
        return createTaskGetObjectDetails(schemaName, uniqueName,
                                          vsConn.UniqueKeysObjectProvider,
                                          taskManager, vsConn);
    }

    /// <summary>
    /// Table browsing task. No argument is validated here, and fixIdentifiers runs before the try,
    /// so a formatter failure reaches the caller unwrapped. Only exceptions from the
    /// TaskExecuteTable constructor become TaskException.
    /// </summary>
    public TaskExecuteTable createTaskExecuteTable
      (String schemaName, String uniqueName,
       TaskManager taskManager, VSConnection vsConn)
    {

        TaskExecuteTable task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskExecuteTable(schemaName, uniqueName,
                                                this,
                                                taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Variant that passes an explicit sql string to the table task along with the formatted names.
    /// The sql text itself is not formatted or checked.
    /// </summary>
    public TaskExecuteTable createTaskExecuteTable
      (String schemaName, String uniqueName, String sql,
       TaskManager taskManager, VSConnection vsConn)
    {

        TaskExecuteTable task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskExecuteTable(schemaName, uniqueName, sql,
                                                this,
                                                taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Requestor variant. Its parameter list puts taskManager before taskRequestorBase, the reverse
    /// of the script and routine factories, while the constructor call still receives the requestor
    /// right after this server.
    /// </summary>
    public TaskExecuteTable createTaskExecuteTable
     (String schemaName, String uniqueName,
      TaskManager taskManager, TaskRequestorBase taskRequestorBase, VSConnection vsConn)
    {

        TaskExecuteTable task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskExecuteTable(schemaName, uniqueName,
                                                this,
                                                taskRequestorBase,
                                                taskManager, vsConn,
                                                2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// View counterpart of createTaskExecuteTable, with the same steps in the same order: format
    /// the names outside the try, then construct the task inside it.
    /// </summary>
    public TaskExecuteView createTaskExecuteView
      (String schemaName, String uniqueName,
       TaskManager taskManager, VSConnection vsConn)
    {

        TaskExecuteView task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskExecuteView(schemaName, uniqueName,
                                               this,
                                               taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// View browsing with an explicit sql string, handled like the table overload that takes sql.
    /// </summary>
    public TaskExecuteView createTaskExecuteView
      (String schemaName, String uniqueName, String sql,
       TaskManager taskManager, VSConnection vsConn)
    {

        TaskExecuteView task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskExecuteView(schemaName, uniqueName, sql,
                                               this,
                                               taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Requestor variant for views, with the same taskManager-before-requestor parameter order as
    /// the table requestor overload.
    /// </summary>
    public TaskExecuteView createTaskExecuteView
      (String schemaName, String uniqueName,
       TaskManager taskManager, TaskRequestorBase taskRequestorBase, VSConnection vsConn)
    {

        TaskExecuteView task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskExecuteView(schemaName, uniqueName,
                                               this,
                                               taskRequestorBase,
                                               taskManager, vsConn,
                                               2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Hands the DataSet dsToUpdate to a TaskUpdateTable for the formatted table name. The DataSet
    /// is passed without any check, and the names are formatted before the try, as in the browse
    /// factories.
    /// </summary>
    public TaskUpdateTable createTaskUpdateTable
   (String schemaName, String uniqueName, DataSet dsToUpdate,
    TaskManager taskManager, VSConnection vsConn)
    {

        TaskUpdateTable task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskUpdateTable(schemaName, uniqueName, dsToUpdate,
                                               this,
                                               taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Adds an explicit sql string to the update task, placed after the DataSet in the constructor
    /// call.
    /// </summary>
    public TaskUpdateTable createTaskUpdateTable
   (String schemaName, String uniqueName, DataSet dsToUpdate,
    String sql, TaskManager taskManager, VSConnection vsConn)
    {

        TaskUpdateTable task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskUpdateTable(schemaName, uniqueName, dsToUpdate, sql,
                                               this,
                                               taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Requestor variant of the table update factory, again taking taskManager before the
    /// requestor.
    /// </summary>
    public TaskUpdateTable createTaskUpdateTable
     (String schemaName, String uniqueName, DataSet dsToUpdate,
      TaskManager taskManager, TaskRequestorBase taskRequestorBase, VSConnection vsConn)
    {

        TaskUpdateTable task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskUpdateTable(schemaName, uniqueName, dsToUpdate,
                                               this,
                                               taskRequestorBase,
                                               taskManager, vsConn,
                                               2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// View counterpart of createTaskUpdateTable: it formats the names, then builds a
    /// TaskUpdateView with the DataSet.
    /// </summary>
    public TaskUpdateView createTaskUpdateView
   (String schemaName, String uniqueName, DataSet dsToUpdate,
    TaskManager taskManager, VSConnection vsConn)
    {

        TaskUpdateView task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskUpdateView(schemaName, uniqueName, dsToUpdate,
                                              this,
                                              taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// View update with an explicit sql string after the DataSet.
    /// </summary>
    public TaskUpdateView createTaskUpdateView
   (String schemaName, String uniqueName, DataSet dsToUpdate,
    String sql, TaskManager taskManager, VSConnection vsConn)
    {

        TaskUpdateView task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskUpdateView(schemaName, uniqueName, dsToUpdate, sql,
                                              this,
                                              taskManager, vsConn, 2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Returns a TaskUpdateView. The compiler tells it apart from the requestor overload of
    /// createTaskExecuteView, which returns TaskExecuteView, by its DataSet parameter, so passing a
    /// DataSet selects this one.
    /// </summary>
    public TaskUpdateView createTaskExecuteView
     (String schemaName, String uniqueName, DataSet dsToUpdate,
      TaskManager taskManager, TaskRequestorBase taskRequestorBase, VSConnection vsConn)
    {

        TaskUpdateView task = null;

        fixIdentifiers(ref schemaName, ref uniqueName);
        try
        {
            task = new TaskUpdateView(schemaName, uniqueName, dsToUpdate,
                                              this,
                                              taskRequestorBase,
                                              taskManager, vsConn,
                                              2);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Takes a VSProvider instead of a VSConnection. Nothing is validated, so a null dbName or
    /// provider causes trouble, if at all, only inside the task constructor, and any exception
    /// thrown there arrives as TaskException.
    /// </summary>
    public TaskCreateDb createTaskCreateDb(string dbName,
                                           VSProvider vsProvider,
                                           TaskManager taskManager)
    {

        TaskCreateDb task = null;

        try
        {
            task = new TaskCreateDb(dbName, vsProvider, this,
                                            taskManager, (int)TaskType.CreateDb);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Drop counterpart of the simple create factory, with the same arguments and the same lack of
    /// validation.
    /// </summary>
    public TaskDropDb createTaskDropDb(string dbName,
                                       VSProvider vsProvider,
                                       TaskManager taskManager)
    {

        TaskDropDb task = null;

        try
        {
            task = new TaskDropDb(dbName, vsProvider, this,
                                          taskManager, (int)TaskType.DropDb);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Create overload that also passes server name, user name, password and a logging option to
    /// the task unchanged. None of them is checked here.
    /// </summary>
    public TaskCreateDb createTaskCreateDb(string dbName, String serverName,
                                           String userName, String password, String loggingoption,
                                           VSProvider vsProvider,
                                           TaskManager taskManager)
    {

        TaskCreateDb task = null;

        try
        {
            task = new TaskCreateDb(dbName, serverName, userName, password, loggingoption,
                                            vsProvider, this,
                                            taskManager, (int)TaskType.CreateDb);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Drop overload with server name and credentials passed to the task as given.
    /// </summary>
    public TaskDropDb createTaskDropDb(string dbName, String serverName,
                                       String userName, String password,
                                       VSProvider vsProvider,
                                       TaskManager taskManager)
    {

        TaskDropDb task = null;

        try
        {
            task = new TaskDropDb(dbName, serverName, userName, password,
                                          vsProvider, this,
                                          taskManager, (int)TaskType.DropDb);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Builds a task that writes an XmlDocument to fileName. No connection is involved, and neither
    /// the document nor the file name is checked before construction.
    /// </summary>
    public TaskSaveToFile createTaskSaveToFile(XmlDocument domToSave,
                                               String fileName,
                                               TaskManager taskManager)
    {

        TaskSaveToFile task = null;

        try
        {
            task = new TaskSaveToFile(domToSave, fileName,
                                              this,
                                              taskManager, (int)TaskType.SaveToFile);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Server discovery needs no connection; the VSDiscoveryServers object and the requestor are
    /// handed to the task together with this server.
    /// </summary>
    public TaskDiscoverServers createTaskDiscoverServers(VSDiscoveryServers vsDiscovery,
                                                         TaskRequestorBase taskRequestorBase,
                                                         TaskManager taskManager)
    {
        TaskDiscoverServers task = null;
        try
        {
            task = new TaskDiscoverServers(vsDiscovery,
                                                   this,
                                                   taskRequestorBase, taskManager,
                                                   (int)TaskType.DiscoverServer);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Database discovery on a named server, using the requestor and the VSDiscoveryDatabases
    /// object.
    /// </summary>
    public TaskDiscoverDatabases createTaskDiscoverDatabases
        (VSDiscoveryDatabases vsDiscovery, String serverName,
         TaskRequestorBase taskRequestorBase,
         TaskManager taskManager)
    {

        TaskDiscoverDatabases task = null;

        try
        {
            task = new TaskDiscoverDatabases(vsDiscovery, serverName,
                                                     this,
                                                     taskRequestorBase, taskManager,
                                                     (int)TaskType.DiscoverDataBase);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;

    }

    /// <summary>
    /// Discovery overload that also passes a port, user name and password to the task. All are
    /// strings and none is checked here.
    /// </summary>
    public TaskDiscoverDatabases createTaskDiscoverDatabases
        (VSDiscoveryDatabases vsDiscovery, String serverName, string port, string username, string password,
         TaskRequestorBase taskRequestorBase,
         TaskManager taskManager)
    {

        TaskDiscoverDatabases task = null;
        
        try
        {
            task = new TaskDiscoverDatabases(vsDiscovery, serverName, port, username, password,
                                                     this,
                                                     taskRequestorBase, taskManager,
                                                     (int)TaskType.DiscoverDataBase);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
        {
            throw new TaskException("Task is null");
        }
        return task;

    }

    /// <summary>
    /// Builds a TaskDeployWebService from a dadx file name, its content and a connection. The task
    /// is bound to this instance as its server.
    /// </summary>
    public TaskDeployWebService createTaskDeployWS(string dadxFileName,
                                                   string dadxContent,
                                                   VSConnection vsConn,
                                                   TaskServer taskServer,
                                                   TaskManager taskManager)
    {
        TaskDeployWebService task = null;

        try
        {
            task = new TaskDeployWebService(dadxFileName, dadxContent, vsConn,
                                                    this,
                                                    taskManager,
                                                    (int)TaskType.DeploytWS);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Removes a web service identified by dadx file name and group, using the given connection.
    /// </summary>
    public TaskRemoveWebService createTaskRemoveWS(string dadxFileName,
                                                   string group,
                                                   VSConnection vsConn,
                                                   TaskServer taskServer,
                                                   TaskManager taskManager)
    {

        TaskRemoveWebService task = null;

        try
        {
            task = new TaskRemoveWebService(dadxFileName, group, vsConn,
                                                    this,
                                                    taskManager,
                                                    (int)TaskType.RemoveWS);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Replaces a web service: it passes file name, new content and group in one task, so a single
    /// task covers both parts of the change.
    /// </summary>
    public TaskReplaceWebService createTaskReplaceWS(string dadxFileName,
                                                      string dadxContent,
                                                      string group,
                                                      VSConnection vsConn,
                                                      TaskServer taskServer,
                                                      TaskManager taskManager)
    {

        TaskReplaceWebService task = null;
        try
        {
            task = new TaskReplaceWebService(dadxFileName, dadxContent,
                                                     group, vsConn,
                                                     this,
                                                     taskManager,
                                                     (int)TaskType.ReplaceWS);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

    /// <summary>
    /// Builds a task that updates the password for a web service group, passing group and password
    /// to the task unchanged.
    /// </summary>
    public TaskUpdatePwdWebService createUpdatePwdWS(string group, string password,
                                                     VSConnection vsConn,
                                                     TaskServer taskServer,
                                                     TaskManager taskManager)
    {
        TaskUpdatePwdWebService task = null;
        try
        {
            task = new TaskUpdatePwdWebService(group, password, vsConn,
                                                       this,
                                                       taskManager,
                                                       (int)TaskType.UpdatePasswordWS);
        }
        catch (Exception e)
        {
            throw new TaskException("Task creation failed", e);
        }
        if (task == null)
            throw new TaskException("Task is null");
        return task;
    }

}


}
