/*
 * Builds the tool's background task objects and hands each one back ready to run, or null when its
 * input fails a check. Most methods follow one path: test the connection argument, parse an XML
 * string or node with XmlLoader.Load where needed, construct the task with this factory as owner
 * plus the caller's listener, event broker and a fixed integer code, then pass the connection to
 * Initialize. A live Db2Session is attached through OnAttached instead, and some tasks get no
 * connection step. The script and delete-object methods log entry and exit to one static TraceLog.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.Common;
using System.Diagnostics;
using System.Xml;
using IBM.Data.DB2;
using IBM.Data.Tools.Db2Vdbax;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Tasks;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.Tasks
{
    /// <summary>
    /// Every task built here is handed this instance as its owner. Overloads of one method differ
    /// only in where the connection comes from (a ConnectionInfo, an XML string, an XML node or a
    /// live session) or in which extra names reach the task's constructor.
    /// </summary>
    public class DbTaskFactory : SessionFactory
    {
        //--------------- Constructor(s) ---------------//

        public DbTaskFactory() : base(0) { }

        /// <summary>
        /// Takes an already parsed ConnectionInfo, so the only check is for null. A null connection
        /// returns null and no task is constructed.
        /// </summary>
        public ExecuteRoutineTask CreateExecuteRoutineTask(String connectionName, ObjectType connectionType, RoutineDefinition dbmsType, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            // Null stays the result unless every check passes, so callers test the return value;
            // no method here throws on failed input of its own accord.
            ExecuteRoutineTask deleteTask = null; // Assume failure

            if (connectionXml != null)
            {
                // Create the task
                deleteTask = new ExecuteRoutineTask(
                    connectionName,  connectionType, dbmsType, 
                    this, callback, username, 0);

                // Set the connection xml
                deleteTask.Initialize(connectionXml);
            }

            return deleteTask;
        }

        /// <summary>
        /// String variant of the overload above. A null or empty document returns null without
        /// calling the loader, and so does a document that XmlLoader.Load turns into null. Only
        /// when both checks pass is the task built and initialized, exactly as in the
        /// ConnectionInfo overload.
        /// </summary>
        public ExecuteRoutineTask CreateExecuteRoutineTask(String connectionName, ObjectType connectionType, RoutineDefinition dbmsType, NullListener callback, EventBroker username, String connectionXmlDocument)
        {
            ExecuteRoutineTask deleteTask = null; // Assume failure

            if (connectionXmlDocument != null && connectionXmlDocument.Length > 0)
            {
                // Now convert the connection xml doc back to a connection xml
                ConnectionInfo connectionXml = XmlLoader.Load(connectionXmlDocument);
                
                // This check keeps Initialize from ever being reached with a null connection on
                // this path.
                if(connectionXml != null) 
                {
                    // Create the task
                    deleteTask = new ExecuteRoutineTask(
                        connectionName,  connectionType, dbmsType, 
                        this, callback, username, 0);
 
                    // Set the connection xml
                    deleteTask.Initialize(connectionXml);
                }
            }
            
            return deleteTask;
        }

        /// <summary>
        /// Internal overload for callers that already hold a Db2Session. The new task receives the
        /// session through OnAttached rather than receiving connection details through Initialize.
        /// A null session returns null.
        /// </summary>
        internal ExecuteRoutineTask CreateExecuteRoutineTask(String connectionName, ObjectType connectionType, RoutineDefinition dbmsType, NullListener callback, EventBroker username, Db2Session connection)
        {
            ExecuteRoutineTask deleteTask = null; // Assume failure

            if(connection != null)
            {
                // Create the task
                deleteTask = new ExecuteRoutineTask(
                    connectionName,  connectionType, dbmsType, 
                    this, callback, username, 0);
                
                // Set the connection
                deleteTask.OnAttached(connection);
            }

            return deleteTask;
        }

        /// <summary>
        /// Returns null when debuggingAxsMethod is null, when getConnectionXml() yields no node, or
        /// when that node fails to load. Otherwise debuggingSettings reaches the task twice: once
        /// through the constructor, and once, after parsing, as its connection.
        /// </summary>
        public TaskExecuteRoutine CreateTaskExecuteRoutine(String defaultTaskCntrName, BatchDefinition debuggingAxsMethod, NullListener callback, EventBroker username, DebuggingSettings debuggingSettings)
        {
            TaskExecuteRoutine remoteUtility = null; // Assume failure

            if (debuggingAxsMethod != null && debuggingSettings != null)
            {
                // Get connection xml
                System.Xml.XmlNode connectionXmlData = debuggingSettings.getConnectionXml();
                if(connectionXmlData != null) {
                    // Convert the connection xml
                    ConnectionInfo connectionXml = XmlLoader.Load(connectionXmlData);
                    if(connectionXml != null) {
                        remoteUtility = new TaskExecuteRoutine(
                            defaultTaskCntrName, debuggingAxsMethod, this, callback, username, 0, debuggingSettings);

                        // Set the connection xml
                        remoteUtility.Initialize(connectionXml);
                    }
                }
            }

            return remoteUtility;
        }

        /// <summary>
        /// Same flow as the overload above, but the first check is on debuggingSettings. The extra
        /// int listener is forwarded to the TaskExecuteRoutine constructor right after
        /// debuggingAxsMethod.
        /// </summary>
        public TaskExecuteRoutine CreateTaskExecuteRoutine(String defaultTaskCntrName, BatchDefinition debuggingAxsMethod, int listener, NullListener callback, EventBroker username, DebuggingSettings debuggingSettings)
        {
            TaskExecuteRoutine remoteUtility = null; // Assume failure

            if (debuggingSettings != null)
            {
                // Get connection xml
                System.Xml.XmlNode connectionXmlData = debuggingSettings.getConnectionXml();
                if(connectionXmlData != null) {
                    // Convert the connection xml
                    ConnectionInfo connectionXml = XmlLoader.Load(connectionXmlData);
                    if(connectionXml != null) {
                        remoteUtility = new TaskExecuteRoutine(
                            defaultTaskCntrName, debuggingAxsMethod, listener, this, callback, username, 0, debuggingSettings);

                        // Set the connection xml
                        remoteUtility.Initialize(connectionXml);
                    }
                }
            }

            return remoteUtility;
        }

        /// <summary>
        /// The query document itself is parsed as the connection. queryDoc must be a non-empty
        /// string that XmlLoader.Load turns into a ConnectionInfo, otherwise null is returned.
        /// queryName, dbName and serverName go to the constructor unchanged, along with code 11.
        /// </summary>
        public ProcedureCallTask CreateProcedureCallTask(String queryDoc, String queryName, String dbName, String serverName, NullListener callback, EventBroker username)
        {
            ProcedureCallTask queryDocTask = null; // Assume failure
            
            if (queryDoc != null && queryDoc.Length > 0)
            {
                // Convert the queryDoc into connection info
                ConnectionInfo connectionXml = XmlLoader.Load(queryDoc);
                
                if(connectionXml != null) 
                {
                    queryDocTask = new ProcedureCallTask(queryName, dbName, serverName, this, callback, username, 11);

                    // Set the connection xml
                    queryDocTask.Initialize(connectionXml);
                }
            }
            
            return queryDocTask;
        }

        //--------------- Execute Script Task ---------------//

        public ScriptExecuteTask CreateTaskExecuteScript(String scriptSource, String defaultTaskCenter, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            // Each script overload brackets its work with TraceEntry and TraceExit on the shared
            // trace. The ids differ per overload: 10/11 here, then 20/21, 30/31 and 40/41 in the
            // others.
            trace.TraceEntry("createTaskExecuteScript",TraceLog.TraceLevel.COMMON,1,"TaskDbAccess.cs",10);
            ScriptExecuteTask task=null;
            // A null connection skips construction, but TraceExit still runs, so every entry
            // record gets a matching exit.
            if (connectionXml != null)
            {
                task=new ScriptExecuteTask(scriptSource, defaultTaskCenter, this, callback, username, 1);
                task.Initialize(connectionXml);
            }
            trace.TraceExit(11,0);
            return task;
        }
        
        /// <summary>
        /// Same as the overload above but without a NullListener, so the task is built through the
        /// constructor that takes only the event broker.
        /// </summary>
        public ScriptExecuteTask CreateTaskExecuteScript(String scriptSource, String defaultTaskCenter, EventBroker username, ConnectionInfo connectionXml)
        {
            trace.TraceEntry("createTaskExecuteScript",TraceLog.TraceLevel.COMMON,1,"TaskDbAccess.cs",20);
            ScriptExecuteTask task=null;
            if (connectionXml != null)
            {
                task=new ScriptExecuteTask(scriptSource, defaultTaskCenter, this, username, 1);
                task.Initialize(connectionXml);
            }
            trace.TraceExit(21,0);
            return task;
        }
        
        public ScriptExecuteTask CreateTaskExecuteScript(String scriptSource, String defaultTaskCenter, NullListener callback, EventBroker username, String connectionXmlDoc, String connectionName)
        {
            // Before parsing, the task center and connection names are each written as trace data
            // only when non-empty, both under id 31. The document must then be non-empty and
            // loadable; otherwise the method still traces its exit and returns null.
            trace.TraceEntry("createTaskExecuteScript",TraceLog.TraceLevel.COMMON,1,"TaskDbAccess.cs",30);
            if ((defaultTaskCenter != null) && (defaultTaskCenter.Length!=0))
            {
                trace.TraceData(31,defaultTaskCenter);
            }
            if ((connectionName != null) && (connectionName.Length!=0))
            {
                trace.TraceData(31,connectionName);
            }
            ScriptExecuteTask task=null;
            if ((connectionXmlDoc != null) && (connectionXmlDoc.Length!=0))
            {
                ConnectionInfo connectionXml = XmlLoader.Load(connectionXmlDoc);
                if (connectionXml != null)
                {
                    task=new ScriptExecuteTask(scriptSource, defaultTaskCenter, this, callback, username, 1);
                    task.Initialize(connectionXml);
                }
            }
            trace.TraceExit(31,0);
            return task;
        }

        /// <summary>
        /// Two connections are involved. paramConnectionXml is the one checked and is handed to the
        /// task's constructor, while connectionXml is what Initialize receives. A null
        /// paramConnectionXml returns null; code 15.
        /// </summary>
        public DeployWebServiceTask CreateDeployWebServiceTask(String scriptName, String scriptXmlDoc, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            DeployWebServiceTask goTask = null;
            
            if (paramConnectionXml != null)
            {
                goTask = new DeployWebServiceTask(scriptName, scriptXmlDoc, paramConnectionXml, db2Tooling, this, callback, username, 15);
                goTask.Initialize(connectionXml);
            }
            
            return goTask;
        }

        /// <summary>
        /// Same shape as the deploy method. paramConnectionXml gates construction and goes into the
        /// constructor with calledName and the script document, connectionXml is passed to
        /// Initialize, and the code is 17.
        /// </summary>
        public ReplaceWebServiceTask CreateReplaceWebServiceTask(String scriptName, String calledName, String scriptXmlDoc, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            ReplaceWebServiceTask replaceTask = null;
            
            if (paramConnectionXml != null)
            {
                replaceTask = new ReplaceWebServiceTask(scriptName, calledName, scriptXmlDoc, paramConnectionXml, db2Tooling, this, callback, username, 17);
                replaceTask.Initialize(connectionXml);
            }
            
            return replaceTask;
        }

        public DeleteObjectTask CreateTaskDeleteObject(String objectName, String objSchema, ObjectType objectType,
								  String databaseFullName, DbPlatformName db2ServerType,
								  IntPtr windowHandle, String rdbName, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            // The window handle is passed through unchanged along with the object, schema,
            // database and server-type details; only connectionXml is checked. The trace ids 10
            // and 11 match those of the first script overload.
            trace.TraceEntry("createTaskDeleteObject",TraceLog.TraceLevel.COMMON,1,"TaskDbAccess.cs",10);
            DeleteObjectTask deleteTask = null;

            if (connectionXml != null)
            {
                deleteTask = new DeleteObjectTask(objectName, objSchema, objectType, 
												  databaseFullName, db2ServerType, windowHandle,
                                                  rdbName, this, callback, username, 20);
                deleteTask.Initialize(connectionXml);
            }
            trace.TraceExit(11,0);
            return deleteTask;
        }

        /// <summary>
        /// Follows the web-service pattern with code 16: paramConnectionXml must be non-null and
        /// goes to the constructor, and connectionXml goes to Initialize.
        /// </summary>
        public RemoveWebServiceTask CreateRemoveWebServiceTask(String objectName, String schemaName, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            RemoveWebServiceTask cacheColTask = null;
            if (paramConnectionXml != null)
            {
                cacheColTask = new RemoveWebServiceTask(objectName, schemaName, paramConnectionXml, db2Tooling, this, callback, username, 16);
                cacheColTask.Initialize(connectionXml);
            }
            return cacheColTask;
        }

        /// <summary>
        /// Same pattern as the remove method, but it builds a PasswordUpdateTask with code 18.
        /// </summary>
        public PasswordUpdateTask CreatePasswordUpdateTask(String objectName, String schemaName, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            PasswordUpdateTask cacheIdxTask = null;
            if (paramConnectionXml != null)
            {
                cacheIdxTask = new PasswordUpdateTask(objectName, schemaName, paramConnectionXml, db2Tooling, this, callback, username, 18);
                cacheIdxTask.Initialize(connectionXml);
            }
            return cacheIdxTask;
        }
        
        /// <summary>
        /// Overload of the deploy method that also forwards calledName and scriptSchema. The check
        /// on paramConnectionXml, the Initialize call and code 15 are unchanged.
        /// </summary>
        public DeployWebServiceTask CreateDeployWebServiceTask(String scriptName, String calledName, String scriptSchema, String scriptXmlDoc, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            DeployWebServiceTask goTask = null;
            
            if (paramConnectionXml != null)
            {
                goTask = new DeployWebServiceTask(scriptName, calledName, scriptSchema, scriptXmlDoc, paramConnectionXml, db2Tooling, this, callback, username, 15);
                goTask.Initialize(connectionXml);
            }
            
            return goTask;
        }

        /// <summary>
        /// Adds scriptSchema and serviceName to the replace overload above; otherwise identical,
        /// including code 17.
        /// </summary>
        public ReplaceWebServiceTask CreateReplaceWebServiceTask(String scriptName, String calledName, String scriptSchema, String serviceName, String scriptXmlDoc, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            ReplaceWebServiceTask replaceTask = null;
            
            if (paramConnectionXml != null)
            {
                replaceTask = new ReplaceWebServiceTask(scriptName, calledName, scriptSchema, serviceName, scriptXmlDoc, paramConnectionXml, db2Tooling, this, callback, username, 17);
                replaceTask.Initialize(connectionXml);
            }
            
            return replaceTask;
        }

        /// <summary>
        /// Forwards the extra idSchemaName and idColumnName after the object and schema names, with
        /// code 16 as before.
        /// </summary>
        public RemoveWebServiceTask CreateRemoveWebServiceTask(String objectName, String schemaName, String idSchemaName, String idColumnName, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            RemoveWebServiceTask cacheColTask = null;
            if (paramConnectionXml != null)
            {
                cacheColTask = new RemoveWebServiceTask(objectName, schemaName, idSchemaName, idColumnName, paramConnectionXml, db2Tooling, this, callback, username, 16);
                cacheColTask.Initialize(connectionXml);
            }
            return cacheColTask;
        }

        /// <summary>
        /// Password-update counterpart of the overload above, with the same two id names and code
        /// 18.
        /// </summary>
        public PasswordUpdateTask CreatePasswordUpdateTask(String objectName, String schemaName, String idSchemaName, String idColumnName, RoutineDefinition db2Tooling, NullListener callback, EventBroker username, ConnectionInfo connectionXml, ConnectionInfo paramConnectionXml)
        {
            PasswordUpdateTask cacheIdxTask = null;
            if (paramConnectionXml != null)
            {
                cacheIdxTask = new PasswordUpdateTask(objectName, schemaName, idSchemaName, idColumnName, paramConnectionXml, db2Tooling, this, callback, username, 18);
                cacheIdxTask.Initialize(connectionXml);
            }
            return cacheIdxTask;
        }
        
        /// <summary>
        /// No connection is involved. The only check is that StringHelper.HasText accepts
        /// objectName, and the task is never initialized here.
        /// </summary>
        public ProcessLaunchTask CreateProcessLaunchTask(String objectName, String defaultTaskCntrName, NullListener callback, EventBroker username)
        {
            ProcessLaunchTask createRspFileTask = null;
            
            if (StringHelper.HasText(objectName))
            {
                createRspFileTask = new ProcessLaunchTask(objectName, defaultTaskCntrName, this, callback, username, 19);
            }
            
            return createRspFileTask;
        }
        
        //--------------- Execute Script Task ---------------//

        public ScriptExecuteTask CreateTaskExecuteScript(String scriptSource, String defaultTaskCenter, EventBroker username, String connectionXmlDoc)
        {
            // String-document overload without a listener. The document must be non-empty and must
            // load to a ConnectionInfo; trace ids 40 and 41 frame the call whether or not a task
            // is returned.
            trace.TraceEntry("createTaskExecuteScript",TraceLog.TraceLevel.COMMON,1,"TaskDbAccess.cs",40);
            ScriptExecuteTask task=null;
            if (connectionXmlDoc != null && connectionXmlDoc.Length > 0)
            {
                ConnectionInfo connectionXml = XmlLoader.Load(connectionXmlDoc);
                if (connectionXml != null)
                {
                    task=new ScriptExecuteTask(scriptSource, defaultTaskCenter, this, username, 1);
                    task.Initialize(connectionXml);
                }
            }
            trace.TraceExit(41,0);
            return task;
        }

        /// <summary>
        /// Always returns a new task: there is no null check and no connection step. The integer
        /// code is the caller's Stage cast to int rather than a fixed constant, so it varies with
        /// the stage passed in.
        /// </summary>
        public EditGridTask CreateEditGridTask(DB2DataAdapter dataAdapter, DataSet dataSet, ObjectType objectType, String objName, String objSchema, object editState, Stage stage, TransactionSettings transactionSettings, NullListener callback, EventBroker username)
        {
            EditGridTask editTask = null;
            editTask = new EditGridTask(dataAdapter, dataSet, objectType, objName, objSchema, editState, transactionSettings, this, callback, username, (int)stage);
            return editTask;
        }

        /// <summary>
        /// Variant with explicit query text; the overload below omits it and uses the shorter
        /// QueryTask constructor. Both use code 3 and require a non-null connectionXml.
        /// </summary>
        public QueryTask CreateQueryTask(ObjectType objectType, String objName, String objSchema, String queryText, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            QueryTask createTask = null;

            if (connectionXml != null)
            {
                createTask = new QueryTask(objectType, objName, objSchema, queryText, this, callback, username, 3);
                createTask.Initialize(connectionXml);
            }
            
            return createTask;
        }

        public QueryTask CreateQueryTask(ObjectType objectType, String objName, String objSchema, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            QueryTask createTask = null;

            if (connectionXml != null)
            {
                createTask = new QueryTask(objectType, objName, objSchema, this, callback, username, 3);
                createTask.Initialize(connectionXml);
            }
            
            return createTask;
        }

        /// <summary>
        /// Creating and dropping share the DatabaseCreateDropTask class with identical arguments
        /// except the code: 12 here and 13 in CreateDatabaseDropTask. No connection is checked, so
        /// a task is always returned.
        /// </summary>
        public DatabaseCreateDropTask CreateDatabaseCreateTask(String connName, NullListener callback, EventBroker username)
        {
            DatabaseCreateDropTask cacheDbNamesTask = null;
            
            cacheDbNamesTask = new DatabaseCreateDropTask(connName, this, callback, username, 12);
            
            return cacheDbNamesTask;
        }
        
        /// <summary>
        /// Does not call Initialize. Instead, the database and server names are read from
        /// connectionXml through GetDatabaseName and GetServerName and passed to the constructor;
        /// the null check guards those two calls.
        /// </summary>
        public CreateScriptTask CreateCreateScriptTask(ObjectType objectType, String objName, String objSchema, NullListener callback, EventBroker username, ConnectionInfo connectionXml, String storedProcFunctionAlias, String codePage, String createSpFunctionString)
        {
            CreateScriptTask createTask = null;
            
            if (connectionXml != null)
                createTask = new CreateScriptTask(objectType, objName, objSchema, this, callback, username, 4, connectionXml.GetDatabaseName(), connectionXml.GetServerName(), storedProcFunctionAlias, codePage, createSpFunctionString);
            
            return createTask;
        }

        /// <summary>
        /// Same as above, with an extra storedProcConnXml string forwarded just before the alias.
        /// It is passed on as text and not parsed here.
        /// </summary>
        public CreateScriptTask CreateCreateScriptTask(ObjectType objectType, String objName, String objSchema, NullListener callback, EventBroker username, ConnectionInfo connectionXml, String storedProcConnXml, String storedProcFunctionAlias, String codePage, String createSpFunctionString)
        {
            CreateScriptTask createTask = null;
            
            if (connectionXml != null)
                createTask = new CreateScriptTask(objectType, objName, objSchema, this, callback, username, 4, connectionXml.GetDatabaseName(), connectionXml.GetServerName(), storedProcConnXml, storedProcFunctionAlias, codePage, createSpFunctionString);
            
            return createTask;
        }

        /// <summary>
        /// No check at all: enumerationType and objName go straight to the constructor with code 5,
        /// so a task is always returned.
        /// </summary>
        public DB2EnumerationTask CreateEnumerationTask(int enumerationType, String objName, NullListener callback, EventBroker username)
        {
            DB2EnumerationTask enumerationTask = null;
            enumerationTask = new DB2EnumerationTask(enumerationType, objName, this, callback, username, 5);
            return enumerationTask;
        }
        
        /// <summary>
        /// Both ObjectDataTask overloads use code 6 and need a non-null connection; this one passes
        /// the listener and the next omits it.
        /// </summary>
        public ObjectDataTask CreateObjectDataTask(ObjectType objectType, String objName, String objSchema, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            ObjectDataTask createTask = null;

            if (connectionXml != null)
            {
                createTask = new ObjectDataTask(objectType, objName, objSchema, this, callback, username, 6);
                createTask.Initialize(connectionXml);
			}
            
            return createTask;
        }
        
        public ObjectDataTask CreateObjectDataTask(ObjectType objectType, String objName, String objSchema, EventBroker username, ConnectionInfo connectionXml)
        {
            ObjectDataTask createTask = null;

            if (connectionXml != null)
            {
                createTask = new ObjectDataTask(objectType, objName, objSchema, this, username, 6);
                createTask.Initialize(connectionXml);
			}
            
            return createTask;
        }
        
        /// <summary>
        /// Builds an ObjectRetrievalTask from a type and a filter collection. The overload below
        /// also names a parent object by type, name and schema; both use code 7 and call Initialize
        /// with connXml.
        /// </summary>
        public ObjectRetrievalTask CreateObjectRetrievalTask(ObjectType type, FilterCollection routineParms, NullListener callback, EventBroker username, ConnectionInfo connXml)
        {
            ObjectRetrievalTask updateNativeTask = null;
            if (connXml != null)
            {
                updateNativeTask = new ObjectRetrievalTask(type, routineParms, this, callback, username, 7);
                updateNativeTask.Initialize(connXml);
            }
            return updateNativeTask;
        }

        public ObjectRetrievalTask CreateObjectRetrievalTask(ObjectType type, ObjectType parentType, String parentName, String parentSchema, FilterCollection filters, NullListener callback, EventBroker username, ConnectionInfo connXml)
        {
            ObjectRetrievalTask retrievalTask = null;
            if (connXml != null)
            {
                retrievalTask = new ObjectRetrievalTask(type, parentType, parentName, parentSchema, filters, this, callback, username, 7);
                retrievalTask.Initialize(connXml);
            }
            return retrievalTask;
        }

        /// <summary>
        /// Uses code 10. Only connXml is checked, so a null filters collection is passed through to
        /// the task.
        /// </summary>
        public ObjectDetailsTask CreateObjectDetailsTask(ObjectType type, FilterCollection filters, NullListener callback, EventBroker username, ConnectionInfo connXml)
        {
            ObjectDetailsTask detailsTask = null;
            if (connXml != null)
            {
                detailsTask = new ObjectDetailsTask(type, filters, this, callback, username, 10);
                detailsTask.Initialize(connXml);
            }
            return detailsTask;
        }

        /// <summary>
        /// The overload below adds a filterText string; both use code 8 and need a non-null
        /// connection.
        /// </summary>
        public RetrieveDataTask CreateRetrieveDataTask(ObjectType objectType, String objName, String objSchema, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            RetrieveDataTask retrieveTask = null;

            if (connectionXml != null)
            {
                retrieveTask = new RetrieveDataTask(objectType, objName, objSchema, this, callback, username, 8);
                retrieveTask.Initialize(connectionXml);
            }
            
            return retrieveTask;
        }

        public RetrieveDataTask CreateRetrieveDataTask(ObjectType objectType, String objName, String objSchema, String filterText, NullListener callback, EventBroker username, ConnectionInfo connectionXml)
        {
            RetrieveDataTask retrieveTask = null;

            if (connectionXml != null)
            {
                retrieveTask = new RetrieveDataTask(objectType, objName, objSchema, filterText, this, callback, username, 8);
                retrieveTask.Initialize(connectionXml);
            }
            
            return retrieveTask;
        }

        /// <summary>
        /// Needs only a non-null scripts list; an empty list still produces a task. No connection
        /// is set here.
        /// </summary>
        public BatchScriptTask CreateBatchScriptTask(ArrayList scripts, NullListener callback, EventBroker username)
        {
            BatchScriptTask batchTask = null;
            if (scripts != null)
                batchTask = new BatchScriptTask(scripts, this, callback, username, 9);
            return batchTask;
        }

        /// <summary>
        /// Same class and arguments as CreateDatabaseCreateTask but with code 13, and it always
        /// returns a new task.
        /// </summary>
        public DatabaseCreateDropTask CreateDatabaseDropTask(String connName, NullListener callback, EventBroker username)
        {
            DatabaseCreateDropTask task=null;
            task=new DatabaseCreateDropTask(connName, this, callback, username, 13);
            return task;
        }

        public void GetPort()
        {
        }
        
        /// <summary>
        /// Static, so every factory instance writes to one TraceLog. The field initializer runs
        /// before any instance method can reach the trace calls above.
        /// </summary>
        private static TraceLog trace = new TraceLog();
    }
}
