using System;

using IBM.Data.Tools.db2vutlx;

using IBM.Data.Tools.db2vdbax;

using IBM.Data.Tools.db2vcxml;

using IBM.Data.Tools.db2vtask;

namespace IBM.Data.Tools.db2vdbtk
{
	/// <summary>
	/// This class provides POST methods of TaskServer related to 
	/// all accesses to data (retrieving data as well as manipulating data).  
	/// </summary>
	public class TaskServerDataAccess : TaskServer
	{
		/// <summary>
		/// Shared by every instance for enter and exit tracing. The number passed to exit pairs
		/// with the one passed to enter in the same method (10 and 11, 20 and 21, and so on), which
		/// lets the trace output tell the overloads apart.
		/// </summary>
		static CTrace traceMethodX = new CTrace () ;

		/// <summary>
		/// This is the constructor. 
		/// </summary>
		public TaskServerDataAccess()
			: base( 0 )
		{

		}

		/// <summary>
		/// This method sets up the execute routine task. 
		/// </summary>
		/// <param name="routineName">Fully qualified name of the routine.</param>
		/// <param name="routineType">Type of the routine.</param>
		/// <param name="settings">Settings used to control the operations.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskExecuteRoutine.</returns>
		public TaskExecuteRoutine createTaskExecuteRoutine (
			string					routineName,
			ObjectType				routineType,
			RuntimeSettingsRoutine	settings,
			TaskRequestorBase		taskRequestorBase,
			TaskManager				taskManager,
			ModelConn				modelConn )
		{
			TaskExecuteRoutine	myRoutine		= null ;
			
			if ( modelConn != null )
			{
				myRoutine = new TaskExecuteRoutine( routineName, 
													routineType, 
													settings, 
													this,
													taskRequestorBase, 
													taskManager,
													(int) TaskType.EXECUTE_ROUTINE ) ;
				myRoutine.initializeConn( modelConn ) ;
			}
			
			return myRoutine ;
		}


		/// <summary>
		/// This method sets up the execute routine task. 
		/// </summary>
		/// <param name="routineName">Fully qualified name of the routine.</param>
		/// <param name="routineType">Type of the routine.</param>
		/// <param name="settings">Settings used to control the operations.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="connXml">Xml string of connection information.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskExecuteRoutine</returns>
		public TaskExecuteRoutine createTaskExecuteRoutine (
			string					routineName,
			ObjectType				routineType,
			RuntimeSettingsRoutine	settings,
			TaskRequestorBase		taskRequestorBase,
			TaskManager				taskManager,
			string					connXml )
		{
			TaskExecuteRoutine routine = null ;
			
			if ( connXml != null && connXml.Length > 0 )
			{
				// The XML string is parsed into a ModelConn first. If the text is null, empty, or
				// parses to null, no task is built and the caller gets null.
				ModelConn modelConn = XmlObjectUtil.setModelConnFromNode( connXml ) ;
				if ( modelConn != null )
				{
					routine = new TaskExecuteRoutine (	routineName, 
														routineType, 
														settings,
														this,
														taskRequestorBase, 
														taskManager,
														(int) TaskType.EXECUTE_ROUTINE ) ;
					routine.initializeConn( modelConn ) ;
				}
			}
			
			return routine ;
		}

		/// <summary>
		/// This method sets up the execute routine task when the connection information needed to query the server is a db connection.
		/// This method is currently used for compare code tasks.
		/// </summary>
		/// <param name="routineName">Fully qualified name of the routine.</param>
		/// <param name="routineType">Type of the routine.</param>
		/// <param name="settings">Settings used to control the operations.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="dbConn">DbConn.</param>
		/// <returns>TaskExecuteRoutine</returns>
		internal TaskExecuteRoutine createTaskExecuteRoutine (
			string					routineName,
			ObjectType				routineType,
			RuntimeSettingsRoutine  settings,
			TaskRequestorBase		taskRequestorBase, 
			TaskManager				taskManager,
			DbConn					dbConn )
		{
			TaskExecuteRoutine routine = null ;
			
			if ( dbConn != null )
			{
				routine = new TaskExecuteRoutine (	routineName, 
													routineType, 
													settings,
													this,
													taskRequestorBase, 
													taskManager,
													(int) TaskType.EXECUTE_ROUTINE ) ;
				// This overload hands over an existing DbConn directly instead of building one
				// from ModelConn, so initializeConn is not called. The task uses the caller's
				// connection as it stands.
				routine.DbConnection = dbConn ;					
			}
			
			return routine ;
		}	// end of createTaskExecuteRoutine


		public TaskExecuteRoutineDbg createTaskExecuteRoutineDbg (
			string						routineName,
			RuntimeSettingsRoutineDbg	settings,
			TaskRequestorBase			taskRequestorBase,
			TaskManager					taskManager,
			DebuggingSettings			debuggingSettings )
		{
			TaskExecuteRoutineDbg dbg = null ;
			
			// Both the settings and the debugging settings must be present. The connection comes
			// from the debugging settings' XML node, not from a separate parameter, so a missing
			// node also yields null.
			if ( settings != null && debuggingSettings != null )
			{		
				System.Xml.XmlNode conn = debuggingSettings.getConnectionXml () ;
				if ( conn != null )
				{
					ModelConn modelConn = XmlObjectUtil.setModelConnFromNode( conn ) ;
					if ( modelConn != null )
					{
						dbg = new TaskExecuteRoutineDbg (	routineName, 
															settings, 
															this,
															taskRequestorBase, 
															taskManager,
															(int) TaskType.EXECUTE_ROUTINE,
															debuggingSettings ) ;
						// The connection is attached only after construction, so the task never
						// exists here without a connection. A caller receives either a fully
						// connected task or null.
						dbg.initializeConn( modelConn ) ;
					}
				}
			}
			
			return dbg ;
		}
			

		public TaskExecuteRoutineDbg createTaskExecuteRoutineDbg (
			string						routineName,
			RuntimeSettingsRoutineDbg	settings,
			int							timeout,
			TaskRequestorBase			taskRequestorBase,
			TaskManager					taskManager,
			DebuggingSettings			debuggingSettings )
		{
			TaskExecuteRoutineDbg dbg = null ;
			
			// Unlike the overload without a timeout, this one does not check settings for null.
			// Only the debugging settings and their connection node must be present. The timeout
			// is passed straight through to the task.
			if ( debuggingSettings != null )
			{
				System.Xml.XmlNode conn = debuggingSettings.getConnectionXml () ;
				if ( conn != null )
				{
					ModelConn modelConn = XmlObjectUtil.setModelConnFromNode( conn ) ;
					if ( modelConn != null )
					{
						dbg = new TaskExecuteRoutineDbg (	routineName, 
															settings, 
															timeout,
															this,
															taskRequestorBase, 
															taskManager,
															(int) TaskType.EXECUTE_ROUTINE,
															debuggingSettings ) ;
						dbg.initializeConn( modelConn ) ;
					}
				}
			}
			
			return dbg ;
		}	// end of createTaskExecuteRoutineDbg
	

		/// <summary>
		/// This method sets up the install assembly task. 
		/// </summary>
		/// <param name="bConnInfoXML">Connection info used to make a connection to the server database in XML format.</param>
		/// <param name="bSourceFile">Source assembly file to be installed.</param>
		/// <param name="bTargetDir">Server directory where to load the assembly file to.</param>
		/// <param name="bAssemblyName">Name of assembly to use for installation.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskInstallAssembly</returns>
		public TaskInstallAssembly createTaskInstallAssembly (
			string				bConnInfoXML,
			string				bSourceFile,
			string				bTargetDir,
			string				bAssemblyName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager )
		{
			TaskInstallAssembly taskinstallassembly = null ;
			
			if ( bConnInfoXML != null && bConnInfoXML.Length > 0 )
			{
				// The connection arrives as XML text. Parsing happens before the task is built, so
				// a bad connection never produces an install task with no connection.
				ModelConn modelConn = XmlObjectUtil.setModelConnFromNode( bConnInfoXML ) ;
				if ( modelConn != null )
				{
					taskinstallassembly = new TaskInstallAssembly (	bSourceFile, 
																	bTargetDir, 
																	bAssemblyName,
																	this,
																	taskRequestorBase,
																	taskManager,
																	(int) TaskType.INSTALL_ASSEMBLY ) ;
					taskinstallassembly.initializeConn( modelConn ) ;
				}
			}
			
			return taskinstallassembly ;
		}

		
		/// <summary>
		/// This method sets up the delete object task.
		/// </summary>
		/// <param name="owner">Owner of database object.</param>
		/// <param name="uniqueName">Unique name of database object.</param>
		/// <param name="objectType">Type of database object (e.g., ObjectType.OT_PROCEDURE, ObjectType.OT_TABLE, etc.).</param>
		/// <param name="connName">Connection name.</param>
		/// <param name="platformName">Platform name (e.g., DbPlatformName.PN_DB2_ZSERIES).</param>
		/// <param name="handle">Active connection handle.</param>
		/// <param name="config">Configuration string.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Incoming object holding connection info</param>
		/// <returns>TaskDeleteObject</returns>
		public TaskDeleteObject createTaskDeleteObject (
			string				owner,
			string				uniqueName,
			ObjectType			objectType,
			string				connName,
			DbPlatformName		platformName,
			IntPtr				handle,
			string				config,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			traceMethodX.enter ("createTaskDeleteObject", CTrace.traceComponents.DataAccess, 1, "TaskDbAccess.cs", 10) ;
			TaskDeleteObject deleteObjectTask = null ;
			
			if ( modelConn != null )
			{
				// The handle, connection name and platform are passed to the task as well as the
				// ModelConn, so the task holds both a raw handle and connection info. Only
				// modelConn is checked for null.
				deleteObjectTask = new TaskDeleteObject ( 
                        owner, 
                        uniqueName, 
                        objectType,
						connName,
						platformName,
						handle,
						config,
						this,
						taskRequestorBase, 
						taskManager,
						(int) TaskType.DELETE_OBJECT ) ;
				// This attaches the connection after the task has been built. It is skipped along
				// with construction when modelConn is null.
				deleteObjectTask.initializeConn( modelConn ) ;
			}		
			traceMethodX.exit (11, 0) ;				
			return deleteObjectTask ;
		}
		
        		
		/// <summary>
		/// This method creates a task to execute a DDL statement.
		/// </summary>
		/// <param name="script">The DDL script.</param>
		/// <param name="config">The configuration string used to create the script.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Incoming object holding connection info</param>
		/// <returns>TaskExecuteScript</returns>
		public TaskExecuteScript createTaskExecuteScript (
			string				script,
			string				config,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			traceMethodX.enter ("createTaskExecuteScript", CTrace.traceComponents.DataAccess, 1, "TaskDbAccess.cs", 10) ;
			TaskExecuteScript excuteScriptTask = null ;

			if ( modelConn != null )
			{
				// The task's type is fixed to EXECUTE_SCRIPT whichever overload builds it. Callers
				// tell the overloads apart only by their parameters.
				excuteScriptTask = new TaskExecuteScript ( script, config, this, taskRequestorBase, taskManager, (int) TaskType.EXECUTE_SCRIPT ) ;
				excuteScriptTask.initializeConn( modelConn ) ;
			}		
			traceMethodX.exit (11, 0) ;				
			return excuteScriptTask ;
		}

		
		/// <summary>
		/// This method creates a task to execute a DDL statement from the console.
		/// </summary>
		/// <param name="script">The DDL script.</param>
		/// <param name="config">The configuration string used to create the script.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Incoming object holding connection info</param>
		/// <returns>TaskExecuteScript</returns>
		public TaskExecuteScript createTaskExecuteScript (
			string				script,
			string				config,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			traceMethodX.enter ("createTaskExecuteScript", CTrace.traceComponents.DataAccess, 1, "TaskDbAccess.cs", 20) ;
			TaskExecuteScript excuteScriptTask = null ;

			if ( modelConn != null )
			{
				// This overload has no requestor, matching its use from the console. As in the
				// other script overloads, a null connection yields null.
				excuteScriptTask = new TaskExecuteScript ( script, config, this, taskManager, (int) TaskType.EXECUTE_SCRIPT ) ;
				excuteScriptTask.initializeConn( modelConn ) ;
			}		
			traceMethodX.exit (21, 0) ;				
			return excuteScriptTask ;
		}

		/// <summary>
		/// This method creates a task to execute a DDL statement.
		/// </summary>
		/// <param name="script">The DDL script.</param>
		/// <param name="config">The configuration string used to create the script.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="connXml">Xml string of connection information.</param>
		/// <param name="sourceXmlInfo">The xml representation of the objects being dropped. Needed by some platforms.</param>
		/// <returns>TaskExecuteScript</returns>
		public TaskExecuteScript createTaskExecuteScript (
			string				script,
			string				config,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			string				connXml,
			string				sourceXmlInfo)
		{
			traceMethodX.enter ("createTaskExecuteScript", CTrace.traceComponents.DataAccess, 1, "TaskDbAccess.cs", 30) ;

			if ( config != null && config.Length > 0 )
			{
				// The configuration string and the source XML are written to the SQL trace before
				// any connection is parsed. They are skipped when null or empty, so an empty value
				// leaves no trace entry.
				traceMethodX.sql  ( 31, config ) ;
			}
			
			if ( sourceXmlInfo != null && sourceXmlInfo.Length > 0 )
			{
				traceMethodX.sql  ( 31, sourceXmlInfo ) ;
			}

			
			TaskExecuteScript excuteScriptTask = null ;

			if ( connXml != null && connXml.Length > 0 )
			{
				// This parses the connection after the trace calls, so config and sourceXmlInfo
				// are traced even when no task is returned. sourceXmlInfo is traced but not passed
				// to the task.
				ModelConn modelConn = XmlObjectUtil.setModelConnFromNode ( connXml ) ;
				if ( modelConn != null )
				{
					excuteScriptTask = new TaskExecuteScript ( script, config, this, taskRequestorBase, taskManager, (int) TaskType.EXECUTE_SCRIPT ) ;
					excuteScriptTask.initializeConn( modelConn ) ;
				}
			}		
			traceMethodX.exit (31, 0) ;				
			return excuteScriptTask ;
		}	// end of createTaskExecuteScript
		
		
		// start: Web Service portion ---------------------
        /// <summary>
        /// This method sets up the deploy Web Service task. 
        /// </summary>
        /// <param name="dadxFileName">File name information for this deployment. The uniqueName for the dadx file.</param>
        /// <param name="dadxContent">Content of the dadx XML text.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskDeployWebService</returns>
		public TaskDeployWebService createTaskDeployWebService (
					string					dadxFileName, 
					string					dadxContent,
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{
			TaskDeployWebService taskDeployWebService = null ;
			
			if ( modelConn != null )
			{
				// modelConn is passed into the task as data for the service, and the web service
				// overloads below all follow this same split between the two connections.
				taskDeployWebService = new TaskDeployWebService (	dadxFileName, 
																	dadxContent, 
																	modelConn, 
																	settings,
																	this,
																	taskRequestorBase, 
																	taskManager,
																	(int) TaskType.DEPLOY_WS ) ;
				// The server connection goes to the constructor and the deployment connection to
				// initializeConn, so the two are never interchangeable. Only modelConn is checked
				// for null. enabledConn reaches initializeConn as given, and a null there is
				// handled by the task, not here.
				taskDeployWebService.initializeConn( enabledConn ) ;
			}
			
			return taskDeployWebService ;
		}


        /// <summary>
        /// This method sets up the Web Service replacement task. 
        /// </summary>
        /// <param name="dadxFileName">File name information for this deployment. The uniqueName for the dadx file.</param>
        /// <param name="dadxContent">Content of the dadx XML text.</param>
        /// <param name="group">Group value used for the group="[group value]" in the SQL statement.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskReplaceWebService</returns>
		public TaskReplaceWebService createTaskReplaceWebService (
					string					dadxFileName, 
					string					dadxContent,
					string					group,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{			
			TaskReplaceWebService taskReplaceWebService = null ;
			
			if ( modelConn != null )
			{
				// The group value and both connections follow the same rule as deployment:
				// modelConn goes to the constructor and enabledConn goes to initializeConn.
				taskReplaceWebService = new TaskReplaceWebService (	dadxFileName, 
																	dadxContent, 
																	group,
																	modelConn, 
																	settings,
																	this,
																	taskRequestorBase, 
																	taskManager,
																	(int) TaskType.REPLACE_WS ) ;
				taskReplaceWebService.initializeConn( enabledConn ) ;
			}
			
			return taskReplaceWebService ;
		}


        /// <summary>
        /// This method sets up the Web Service removal task. 
        /// </summary>
        /// <param name="dadxFileName">File name information for this deployment. The uniqueName for the dadx file.</param>
        /// <param name="group">Group value for this routing group name. The "-g" value of the db2datm command.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskRemoveWebService</returns>
		public TaskRemoveWebService createTaskRemoveWebService (
					string					dadxFileName,
					string					group,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{			
			TaskRemoveWebService taskRemoveWebService = null ;
			
			if ( modelConn != null )
			{
				// Removal does not need the dadx content, only the file name and group, and it
				// still requires modelConn to be non-null.
				taskRemoveWebService = new TaskRemoveWebService (	dadxFileName, 
																	group,
																	modelConn, 
																	settings,
																	this,
																	taskRequestorBase, 
																	taskManager,
																	(int) TaskType.REMOVE_WS ) ;
				taskRemoveWebService.initializeConn( enabledConn ) ;
			}
			
			return taskRemoveWebService ;
		}


        /// <summary>
        /// This method sets up the update password task. 
        /// </summary>
        /// <param name="group">Group value for this routing group name. The "-g" value of the db2datm command.</param>
        /// <param name="password">The new password to use for this Web Service.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskUpdatePwdWebService</returns>
		public TaskUpdatePwdWebService createTaskUpdatePwdWebService (
					string					group,			
					string					password,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{			
			TaskUpdatePwdWebService taskUpdatePwdWebService = null ;
			
			if ( modelConn != null )
			{
				// The new password is given to the task together with the group. As in the other
				// web service tasks, only modelConn guards construction.
				taskUpdatePwdWebService = new TaskUpdatePwdWebService (	group,
																		password,
																		modelConn, 
																		settings,
																		this,
																		taskRequestorBase, 
																		taskManager,
																		(int) TaskType.UPDATE_PWD_WS ) ;
				taskUpdatePwdWebService.initializeConn( enabledConn ) ;
			}
			
			return taskUpdatePwdWebService ;
		}
		
		
        /// <summary>
        /// This method sets up the deploy Web Service task. 
        /// </summary>
        /// <param name="dadxFileName">File name information for this deployment. The uniqueName for the dadx file.</param>
        /// <param name="dadxContent">Content of the dadx XML text.</param>
        /// <param name="wuid">Web Service clients user ID used to access the Web Service.</param>
        /// <param name="wpwd">Web Service clients password for userid user ID.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskDeployWebService</returns>
		public TaskDeployWebService createTaskDeployWebService (
					string					dadxFileName, 
					string					dadxContent,
					string					wuid,			
					string					wpwd,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{
			TaskDeployWebService taskDeployWebService = null ;
			
			if ( modelConn != null )
			{
				// This overload adds the client user ID and password for the service. Apart from
				// that it matches the simpler deploy overload.
				taskDeployWebService = new TaskDeployWebService (	dadxFileName, 
																	dadxContent, 
																	wuid,			
																	wpwd,			
																	modelConn, 
																	settings,
																	this,
																	taskRequestorBase, 
																	taskManager,
																	(int) TaskType.DEPLOY_WS ) ;
				taskDeployWebService.initializeConn( enabledConn ) ;
			}
			
			return taskDeployWebService ;
		}


        /// <summary>
        /// This method sets up the Web Service replacement task. 
        /// </summary>
        /// <param name="dadxFileName">File name information for this deployment. The uniqueName for the dadx file.</param>
        /// <param name="dadxContent">Content of the dadx XML text.</param>
        /// <param name="group">Group value used for the group="[group value]" in the SQL statement.</param>
        /// <param name="wuid">Web Service clients user ID used to access the Web Service.</param>
        /// <param name="wpwd">Web Service clients password for userid user ID.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskReplaceWebService</returns>
		public TaskReplaceWebService createTaskReplaceWebService (
					string					dadxFileName, 
					string					dadxContent,
					string					group,			
					string					wuid,			
					string					wpwd,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{			
			TaskReplaceWebService taskReplaceWebService = null ;
			
			if ( modelConn != null )
			{
				// This is the credentialed form of replacement. The connection handling matches
				// the other web service tasks.
				taskReplaceWebService = new TaskReplaceWebService (	dadxFileName, 
																	dadxContent, 
																	group,
																	wuid,			
																	wpwd,			
																	modelConn, 
																	settings,
																	this,
																	taskRequestorBase, 
																	taskManager,
																	(int) TaskType.REPLACE_WS ) ;
				taskReplaceWebService.initializeConn( enabledConn ) ;
			}
			
			return taskReplaceWebService ;
		}


        /// <summary>
        /// This method sets up the Web Service removal task. 
        /// </summary>
        /// <param name="dadxFileName">File name information for this deployment. The uniqueName for the dadx file.</param>
        /// <param name="group">Group value for this routing group name. The "-g" value of the db2datm command.</param>
        /// <param name="wuid">Web Service clients user ID used to access the Web Service.</param>
        /// <param name="wpwd">Web Service clients password for userid user ID.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskRemoveWebService</returns>
		public TaskRemoveWebService createTaskRemoveWebService (
					string					dadxFileName,
					string					group,			
					string					wuid,			
					string					wpwd,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{			
			TaskRemoveWebService taskRemoveWebService = null ;
			
			if ( modelConn != null )
			{
				// This is the credentialed form of removal, with the same null rule on modelConn.
				taskRemoveWebService = new TaskRemoveWebService (	dadxFileName, 
																	group,
																	wuid,			
																	wpwd,			
																	modelConn, 
																	settings,
																	this,
																	taskRequestorBase, 
																	taskManager,
																	(int) TaskType.REMOVE_WS ) ;
				taskRemoveWebService.initializeConn( enabledConn ) ;
			}
			
			return taskRemoveWebService ;
		}


        /// <summary>
        /// This method sets up the update password task. 
        /// </summary>
        /// <param name="group">Group value for this routing group name. The "-g" value of the db2datm command.</param>
        /// <param name="password">The new password to use for this Web Service.</param>
        /// <param name="wuid">Web Service clients user ID used to access the Web Service.</param>
        /// <param name="wpwd">Web Service clients password for userid user ID.</param>
        /// <param name="settings">RuntimeSettingsRoutine.</param>
        /// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
        /// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
        /// <param name="enabledConn">Connection info used to make the deployment connection to enabled the Web Service</param>
        /// <param name="modelConn">Connection info used to make a connection to the server database.</param>
        /// <returns>TaskUpdatePwdWebService</returns>
		public TaskUpdatePwdWebService createTaskUpdatePwdWebService (
					string					group,			
					string					password,			
					string					wuid,			
					string					wpwd,			
					RuntimeSettingsRoutine	settings,
					TaskRequestorBase		taskRequestorBase,
					TaskManager				taskManager,
					ModelConn				enabledConn,
					ModelConn				modelConn )
		{			
			TaskUpdatePwdWebService taskUpdatePwdWebService = null ;
			
			if ( modelConn != null )
			{
				// This is the credentialed password update, passing both the new password and the
				// client credentials.
				taskUpdatePwdWebService = new TaskUpdatePwdWebService (	group,
																		password, 
																		wuid,			
																		wpwd,			
																		modelConn, 
																		settings,
																		this,
																		taskRequestorBase, 
																		taskManager,
																		(int) TaskType.UPDATE_PWD_WS ) ;
				taskUpdatePwdWebService.initializeConn( enabledConn ) ;
			}
			
			return taskUpdatePwdWebService ;
		}


		// end: Web Service portion ---------------------


		/// <summary>
		/// This method creates a task to execute a command.
		/// </summary>
		/// <param name="cmdName">The name of the command to be executed.</param>
		/// <param name="cmdArgs">The arguments to be applied to the command.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskExecuteCommand</returns>
		public TaskExecuteCommand createTaskExecuteCommand (
			string				cmdName,
			string				cmdArgs,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager )
		{
			TaskExecuteCommand executeCommandTask = null ;

			// StringUtil.bIsStringValid decides whether the command name may be used. No
			// connection is attached, so this task carries only the command name and its
			// arguments.
			if ( StringUtil.bIsStringValid ( cmdName ) )
			{
				executeCommandTask = new TaskExecuteCommand ( cmdName, cmdArgs, this, taskRequestorBase, taskManager,
															  (int) TaskType.EXEC_CMD ) ;
			}
			return executeCommandTask ;
		}	// end of createTaskExecuteCommand

		
		// start: Do not pass ModelConn-----------------
		
		/// <summary>
		/// This method creates a task to execute a DDL statement from the console.
		/// </summary>
		/// <param name="script">The DDL script.</param>
		/// <param name="config">The configuration string used to create the script.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="connXml">Xml string of connection information.</param>
		/// <returns>TaskExecuteScript</returns>
		public TaskExecuteScript createTaskExecuteScript (
			string				script,
			string				config,
			TaskManager			taskManager,
			string				connXml )
		{
			traceMethodX.enter ("createTaskExecuteScript", CTrace.traceComponents.DataAccess, 1, "TaskDbAccess.cs", 40) ;
			TaskExecuteScript excuteScriptTask = null ;

			if ( connXml != null && connXml.Length > 0 )
			{
				ModelConn modelConn = XmlObjectUtil.setModelConnFromNode ( connXml ) ;
				if ( modelConn != null )
				{
					// This overload accepts the connection as an XML string. An empty or
					// unparsable string yields null instead of a task.
					excuteScriptTask = new TaskExecuteScript ( script, config, this, taskManager, (int) TaskType.EXECUTE_SCRIPT ) ;
					excuteScriptTask.initializeConn( modelConn ) ;
				}
			}		
			traceMethodX.exit (41, 0) ;		
			return excuteScriptTask ;
		}	// end of createTaskExecuteScript

		// end: Do not pass ModelConn-----------------		


		// start: ADO.NET portion ---------------------
		/// <summary>
		/// This method creates a TaskExecuteTable.
		/// </summary>
		/// <param name="dataAdapter">Instance of a DB2DataAdapter class. It will already contain the select statement.</param>
		/// <param name="ds">Instance of the DataSet class.</param>
		/// <param name="objType">Type of the database object (e.g. table or view) associated with queried data.</param>
		/// <param name="objOwner">Owner of the database object (e.g. table or view) associated with queried data.</param>
		/// <param name="objName">Name of the database object (e.g. table or view) associated with queried data.</param>
		/// <param name="toolwindow">Handle to the main thread (DataSetViewDataAccess) that is rendering the query results.</param>
		/// <param name="taskType">ADO.NET dataset task type.</param>
		/// <param name="runtimeSettings">ADO.NET dataset runtime settings.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>A TaskExecuteTable task.</returns>
		public TaskExecuteTable createTaskExecuteTable (
				IBM.Data.DB2.DB2DataAdapter				dataAdapter, 
				System.Data.DataSet						ds, 
				ObjectType								objType,
				string									objOwner, 
				string									objName, 
				object									toolwindow,
				TaskType								taskType,
				RuntimeSettingsTable					runtimeSettings,
				TaskRequestorBase						taskRequestorBase,
				TaskManager								taskManager )
		{
			TaskExecuteTable executeTable = null ;
			
			// No argument is checked here, so this method never returns null. The task type is
			// taken from the caller rather than fixed, and its enum value is cast to int like the
			// fixed codes elsewhere.
			executeTable = new TaskExecuteTable (	dataAdapter, ds, objType, objOwner, objName, toolwindow,
													runtimeSettings, this, taskRequestorBase, taskManager,
													(int) taskType ) ;
			return executeTable ;
		}	// end of createTaskExecuteTable
		

		/// <summary>
		/// This method sets up the get routine source task. 
		/// </summary>
		/// <param name="objectType">Type of routine whose source is to be extracted.</param>
		/// <param name="owner">Owner of routine.</param>
		/// <param name="uniqueName">Unique name of routine.</param>
		/// <param name="friendlyName">Friendly name of routine.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskGetRoutineSource</returns>
		public TaskGetRoutineSource createTaskGetRoutineSource (
			ObjectType			objectType, 
			string				owner,
			string				uniqueName, 
			string				friendlyName, 
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskGetRoutineSource taskgetroutinesource = null ;			
			if ( modelConn != null )
			{
				// The friendly name is passed through only in this overload. Without a connection,
				// null is returned.
				taskgetroutinesource = new TaskGetRoutineSource ( objectType, owner, uniqueName, friendlyName, this,
					 															taskRequestorBase, taskManager, (int) TaskType.GET_ROUTINESOURCE ) ;
                taskgetroutinesource.initializeConn( modelConn ) ;
			}			
			return taskgetroutinesource ;
		}	// end of createTaskGetRoutineSource 


		/// <summary>
		/// This method sets up the get routine source task. 
		/// </summary>
		/// <param name="objectType">Type of routine whose source is to be extracted.</param>
		/// <param name="owner">Owner of routine.</param>
		/// <param name="uniqueName">Unique name of routine.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskGetRoutineSource</returns>
		public TaskGetRoutineSource createTaskGetRoutineSource (
			ObjectType			objectType, 
			string				owner,
			string				uniqueName, 
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskGetRoutineSource taskgetroutinesource = null ;			
			if ( modelConn != null )
			{
				taskgetroutinesource = new TaskGetRoutineSource ( objectType, owner, uniqueName, this, taskRequestorBase,
																  taskManager, (int) TaskType.GET_ROUTINESOURCE ) ;
                taskgetroutinesource.initializeConn( modelConn ) ;
			}			
			return taskgetroutinesource ;
		}	// end of createTaskGetRoutineSource 
		
		// end: ADO.NET portion -----------------------

  
		/// <summary>
		/// This method creates a TaskCreateDb.
		/// </summary>
		/// <param name="dbName">Database name.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskCreateDb</returns>
		public TaskCreateDb createTaskCreateDb (
			string				dbName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager )
		{
			TaskCreateDb taskDatabase = null ;
			// No connection is attached and no argument is checked, so this always returns a new
			// task. Database creation works from the name alone.
			taskDatabase = new TaskCreateDb ( dbName, this,  taskRequestorBase, taskManager, 
						(int) TaskType.CREATE_DB ) ;
			return taskDatabase ;
		}
  
  
		/// <summary>
		/// This method creates a TaskDropDb.
		/// </summary>
		/// <param name="dbName">Database name.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskCreateDb</returns>
		public TaskCreateDb createTaskDropDb (
			string				dbName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager )
		{
			TaskCreateDb taskDatabase = null ;
			// A drop is built from TaskCreateDb as well. Only the TaskType.DROP_DB code tells the
			// task to drop the database instead of creating it, so changing that constant changes
			// the operation.
			taskDatabase = new TaskCreateDb ( dbName, this,  taskRequestorBase, taskManager, 
						(int) TaskType.DROP_DB ) ;
			return taskDatabase ;
		}


		/// <summary>
		/// This method creates a TaskGetDDL.
		/// </summary>
		/// <param name="objectType">Type of the database object to be retrieved.</param>
		/// <param name="owner">Owner of the the database object to be retrieved.</param>
		/// <param name="uniqueName">Unique name of the the database object to be retrieved.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <param name="cmdName">The name of the z/OS command or z/OS stored procedure that is used to retrieve the DDL.</param>
		/// <param name="cmdArgs">The arguments to be applied to the command.</param>
		/// <param name="datasetName">The z/OS dataset that holds the RUNSTATS utility control statements.</param>
		/// <returns>TaskGetDDL</returns>
		public TaskGetDDL createTaskGetDDL (
			ObjectType			objectType, 
			string				owner, 
			string				uniqueName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn,
			string				cmdName,
			string				cmdArgs,
			string				datasetName )
		{
			TaskGetDDL taskgetddl = null ;
			if ( modelConn != null )
			{
				// TaskGetDDL takes the connection name and alias read from modelConn instead of
				// the connection object, and initializeConn is never called. modelConn must still
				// be non-null, because both properties are read from it.
				taskgetddl = new TaskGetDDL ( objectType, owner, uniqueName, this, taskRequestorBase, taskManager,
											 (int) TaskType.GET_DDL, modelConn.ConnName, 
											 modelConn.DatabaseAliasName, cmdName, cmdArgs, datasetName ) ;
			}
			return taskgetddl ;
		}	// end of createTaskGetDDL


		/// <summary>
		/// This method creates a TaskGetDDL, but is able to accept a CreatePackageDialog through the xmlFromWizard parameter.
		/// </summary>
		/// <param name="objectType">Type of the database object to be retrieved.</param>
		/// <param name="owner">Owner of the the database object to be retrieved.</param>
		/// <param name="uniqueName">Unique name of the the database object to be retrieved.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <param name="cmdName">The name of the z/OS command or z/OS stored procedure that is used to retrieve the DDL.</param>
		/// <param name="cmdArgs">The arguments to be applied to the command.</param>
		/// <param name="datasetName">The z/OS dataset that holds the RUNSTATS utility control statements.</param>
		/// <param name="xmlFromWizard">XML transformed from CreatePackageDialog.</param>
		/// <returns>TaskGetDDL</returns>
		public TaskGetDDL createTaskGetDDL (
			ObjectType			objectType, 
			string				owner, 
			string				uniqueName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn,
			string				cmdName,
			string				cmdArgs,
			string				datasetName,
			string				xmlFromWizard )
		{
			TaskGetDDL taskgetddl = null ;
			if ( modelConn != null )
			{
				// This is the same as the other GetDDL overload, plus the XML from the wizard,
				// which is passed through unchanged.
				taskgetddl = new TaskGetDDL ( objectType, owner, uniqueName, this, taskRequestorBase, taskManager,
											 (int) TaskType.GET_DDL, modelConn.ConnName, 
											 modelConn.DatabaseAliasName, cmdName, cmdArgs, datasetName, xmlFromWizard ) ;
			}
			return taskgetddl ;
		}	// end of createTaskGetDDL

		
		/// <summary>
		/// This method creates a TaskGetInstances.
		/// </summary>
		/// <param name="retObjectType">Type of object whose instances are to be retrieved (i.e., retrieve names, not details, of all objects of this object type under the specified server).</param>
		/// <param name="serverName">Name of the server.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskGetInstances</returns>
		public TaskGetInstances createTaskGetInstances (
			int					retObjectType, 
			string				serverName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager )
		{
			TaskGetInstances taskgetinstances = null ;
			// Always builds a task, with no connection and no checks. The object type arrives here
			// as a plain int rather than an ObjectType.
			taskgetinstances = new TaskGetInstances ( retObjectType, serverName, this, taskRequestorBase, taskManager, (int) TaskType.GET_INSTANCES ) ;
			return taskgetinstances ;
		}


		/// <summary>
		/// This method creates a TaskGetServerObjectDetails.
		/// </summary>
		/// <param name="objectType">Type of database object to be retrieved.</param>
		/// <param name="owner">Owner of the database object to be retrieved.</param>
		/// <param name="uniqueName">Unique name of the database object to be retrieved.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskGetSeverObjectDetails</returns>
		public TaskGetServerObjectDetails createTaskGetServerObjectDetails (
			ObjectType			objectType, 
			string				owner, 
			string				uniqueName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskGetServerObjectDetails taskgetsrvobjectdetails = null ;
			if ( modelConn != null )
			{
				// The requestor is given to the task so results can be reported back, and the
				// connection is attached right after construction.
				taskgetsrvobjectdetails = new TaskGetServerObjectDetails ( objectType, owner, uniqueName, this,
                											   taskRequestorBase, taskManager, (int) TaskType.GET_SERVEROBJECTDETAILS ) ;
				taskgetsrvobjectdetails.initializeConn ( modelConn ) ;
			}
			return taskgetsrvobjectdetails ;
		}	// end of createTaskGetServerObjectDetails


		/// <summary>
		/// This method creates a TaskGetServerObjectDetails.
		/// </summary>
		/// <param name="objectType">Type of database object to be retrieved.</param>
		/// <param name="owner">Owner of the database object to be retrieved.</param>
		/// <param name="uniqueName">Unique name of the database object to be retrieved.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskGetSeverObjectDetails</returns>
		public TaskGetServerObjectDetails createTaskGetServerObjectDetails (
			ObjectType			objectType, 
			string				owner, 
			string				uniqueName,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskGetServerObjectDetails taskgetsrvobjectdetails = null ;
			if ( modelConn != null )
			{
				// This overload takes no requestor, so nobody is notified back through one. The
				// connection is still required and attached right after construction.
				taskgetsrvobjectdetails = new TaskGetServerObjectDetails ( objectType, owner, uniqueName, this,
                											   taskManager, (int) TaskType.GET_SERVEROBJECTDETAILS ) ;
				taskgetsrvobjectdetails.initializeConn ( modelConn ) ;
			}
			return taskgetsrvobjectdetails ;
		}	// end of createTaskGetServerObjectDetails
		
  
		/// <summary>
		/// This method creates a TaskGetServerObjects.
		/// </summary>
		/// <param name="objectType">Type of database object whose children are to be retrieved.</param>
		/// <param name="filter">Filter to be applied to retrieval results.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskGetServerObjects</returns>
		public TaskGetServerObjects createTaskGetServerObjects (
			ObjectType			objectType, 
			Filter				filter,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskGetServerObjects taskgetsrvobjects = null ;
			if ( modelConn != null )
			{
				// The filter is passed through unchecked. Only a null connection prevents the task
				// from being built.
				taskgetsrvobjects = new TaskGetServerObjects ( objectType, filter, this, taskRequestorBase,
																	taskManager, (int) TaskType.GET_SERVEROBJECTS ) ;
                taskgetsrvobjects.initializeConn( modelConn ) ;
			}
			return taskgetsrvobjects ;
		}	// end of createTaskGetServerObjects  
		
		
		/// <summary> 
		/// This method creates a TaskGetServerObjects. 
		/// </summary> 
		/// <param name="objectType">Type of database object whose children are to be retrieved.</param> 
		/// <param name="invocationObjType">Type of associated invocation object.</param> 
		/// <param name="invocationObjName">Name of associated invocation object.</param> 
		/// <param name="invocationObjSchema">Schema name of associated invocation object.</param> 
		/// <param name="filter">Filter to be applied to retrieval results.</param> 
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param> 
 		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param> 
          /// <returns>TaskGetServerObjects</returns>
		public TaskGetServerObjects createTaskGetServerObjects (
			ObjectType     objectType,
			ObjectType	    invocationObjType,
			string             invocationObjName,
			string			invocationObjSchema,
			Filter             filter,
			TaskRequestorBase  taskRequestorBase,
			TaskManager        taskManager,
			ModelConn          modelConn )
		{
			TaskGetServerObjects taskgetsrvobjects = null ;
			if ( modelConn != null )
			{
				// This overload scopes the retrieval by an invocation object's type, name and
				// schema, passed in that order.
				taskgetsrvobjects = new TaskGetServerObjects ( objectType, invocationObjType, invocationObjName, invocationObjSchema, filter, this, taskRequestorBase,
					taskManager, (int) TaskType.GET_SERVEROBJECTS ) ;
				taskgetsrvobjects.initializeConn( modelConn ) ;
			}
			return taskgetsrvobjects ;
		}	// end of createTaskGetServerObjects  
		
  
		/// <summary>
		/// This method creates a TaskGetServerObjectsDetails.
		/// </summary>
		/// <param name="objectType">Type of database object whose details are to be retrieved.</param>
		/// <param name="filter">Filter to be applied to retrieval results.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskGetServerObjectsDetails</returns>
		public TaskGetServerObjectsDetails createTaskGetServerObjectsDetails (
			ObjectType			objectType, 
			Filter				filter,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskGetServerObjectsDetails taskgetsrvobjectsdetails = null ;
			if ( modelConn != null )
			{
				// Details for all objects matching the filter are fetched under their own task
				// type, GET_SRV_OBJS_DTL, which is separate from GET_SRV_OBJ_DTL for a single
				// object.
				taskgetsrvobjectsdetails = new TaskGetServerObjectsDetails ( objectType, filter, this, taskRequestorBase, 
					 														taskManager, (int) TaskType.GET_SERVEROBJECTSDETAILS ) ;
				taskgetsrvobjectsdetails.initializeConn( modelConn ) ;
			}
			return taskgetsrvobjectsdetails ;
		}	// end of createTaskGetServerObjectsDetails  

  
		/// <summary>
		/// This method creates a TaskRefreshServerObject.
		/// </summary>
		/// <param name="objectType">Type of database object to be refreshed.</param>
		/// <param name="owner">Owner of database object to be refreshed.</param>
		/// <param name="uniqueName">Unique name of the database object.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
 		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskRefreshServerObject</returns>
		public TaskRefreshServerObject createTaskRefreshServerObject (
			ObjectType			objectType, 
			string				owner, 
			string				uniqueName,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskRefreshServerObject taskrefreshsrvobject = null ;
			if ( modelConn != null )
			{
				// Refreshing a single object requires a connection, with the same null rule as the
				// other tasks.
				taskrefreshsrvobject = new TaskRefreshServerObject ( objectType, owner, uniqueName, this, taskRequestorBase, taskManager, 
																			(int) TaskType.REFRESH_SERVEROBJECT ) ;
				taskrefreshsrvobject.initializeConn( modelConn ) ;
			}
			return taskrefreshsrvobject ;
		}	// end of createTaskRefreshServerObject  


		/// <summary>
		/// This method creates a TaskRefreshServerObject.
		/// </summary>
		/// <param name="objectType">Type of database object to be refreshed.</param>
		/// <param name="owner">Owner of database object to be refreshed.</param>
		/// <param name="uniqueName">Unique name of the database object.</param>
		/// <param name="config">Configuration string used to build the routine</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
 		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <param name="modelConn">Connection info used to make a connection to the server database.</param>
		/// <returns>TaskRefreshServerObject</returns>
		public TaskRefreshServerObject createTaskRefreshServerObject (
			ObjectType			objectType, 
			string				owner, 
			string				uniqueName,
			string              config,
			TaskRequestorBase	taskRequestorBase,
			TaskManager			taskManager,
			ModelConn			modelConn )
		{
			TaskRefreshServerObject taskrefreshsrvobject = null ;
			if ( modelConn != null )
			{
				// This overload also carries the configuration string to the refresh task.
				taskrefreshsrvobject = new TaskRefreshServerObject ( objectType, owner, uniqueName, config, this, taskRequestorBase, taskManager, 
					(int) TaskType.REFRESH_SERVEROBJECT ) ;
				taskrefreshsrvobject.initializeConn( modelConn ) ;
			}
			return taskrefreshsrvobject ;
		}	// end of createTaskRefreshServerObject  


		/// <summary>
		/// This method creates a TaskBatchExec.
		/// </summary>
		/// <param name="tasks">ArrayList of Task objects.</param>
		/// <param name="taskRequestorBase">The Interface that is used by anyone who needs to be notified back of the results of the a Task.</param>
		/// <param name="taskManager">TaskManager that manages a queue of Tasks to be executed asynchronously.</param>
		/// <returns>TaskBatchExec</returns>
		public TaskBatchExec createTaskBatchExec (
			System.Collections.ArrayList	tasks, 
			TaskRequestorBase				taskRequestorBase,
			TaskManager						taskManager )
		{
			TaskBatchExec taskbatchexec = null ;
			// A null list yields a null task. An empty list is still accepted and wrapped, so what
			// an empty batch does is up to TaskBatchExec.
			if ( tasks != null )
			{
				taskbatchexec = new TaskBatchExec ( tasks,
													this,
													taskRequestorBase,
													taskManager,
													(int) TaskType.BATCH_EXEC ) ;
			}
			return taskbatchexec ;
		}	// end of createTaskBatchExec 


		/// <summary>
		/// Notify this TaskServer that the Task Manager is about to shut down.
		/// </summary>
		public void notifyTaskManagerShutdown ()
		{
		}	// end of notifyTaskManagerShutdown		
	}	// end of class TaskServerDataAccess
}	// end of package IBM.Data.Tools.db2vdbtk
