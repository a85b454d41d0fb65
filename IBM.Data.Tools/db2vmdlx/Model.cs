using System;
using System.Collections;
using IBM.Data.Tools.db2vtask;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using System.Xml;

namespace IBM.Data.Tools.db2vmdlx
{
	/// <summary>
	/// Central data-access object: answers from the shared XML cache where it can and otherwise
	/// creates server tasks on the current connection; task results come back through
	/// TaskResultSetAdded and are passed to listeners via modelResultEvent.
	/// </summary>
	public class Model : TaskRequestor
	{
		#region member variables

		/// <summary>
		/// Name of the connection last set with setDefaultConnection; overloads given an empty
		/// connection name fall back to it.
		/// </summary>
		internal string defaultConnectionName = null;
		internal TaskManager taskManager = null;
		internal TaskServerDataAccess dataAccessServer;
		/// <summary>
		/// Connection every task is created against; it stays unchanged when a lookup for a new
		/// name fails, so tasks then run on the previous connection.
		/// </summary>
		internal ModelConn modelConn = null;

		private CacheUtil cacheUtil;
		
		#endregion

		/// <summary>
		/// Created once by createMaster; the static is not locked, so the first call has to finish
		/// before any concurrent call.
		/// </summary>
		private static Model masterInstance = null;
		private static CTrace traceMethodX = new CTrace();

		/// Event fired when results become available
		public event ModelResultEventHandler modelResultEvent;
		/// Delegate for ModelResults
		public delegate void ModelResultEventHandler(object sender, ModelResultEventArgs eventData);

		/// <summary>
		/// Builds the master Model on the first call only; a listener passed on later calls is
		/// ignored and the existing instance is returned.
		/// </summary>
		public static Model createMaster(ModelListenerBase listener)
		{
			if (null == masterInstance)
			{
				masterInstance = new Model(listener);
				VSCache.Model vsCacheModel = VSCache.Model.createMaster();
				// The user options are loaded first, as the provider does at its start: the save
				// keeps the connections' users and passwords only when they say so (SaveUserInfo).
				// The cache model is saved before Initialize loads the DOM, so the order of these
				// steps should be kept.
				VSCache.Model.InitializeUserOptions();
				vsCacheModel.SaveToFileSystemSync();
				masterInstance.Initialize();
			}
			return masterInstance;
		}

		public System.Xml.XmlDocument DomInstance
		{
			// Every Model shares the one static DOM in CacheUtil, so changes through any instance
			// are visible to all.
			get { return CacheUtil.domInstance; }
		}

		/// <summary>
		/// default constructor.
		/// </summary>

		public Model()
		{
			cacheUtil = new CacheUtil();
			taskManager = TaskManager.createTaskManager();
			dataAccessServer = new TaskServerDataAccess();
		}


		/// <summary>
		/// explicit constructor.
		/// </summary>

		public Model(ModelListenerBase listener)
		{
			cacheUtil = new CacheUtil();
			taskManager = TaskManager.createTaskManager();
			dataAccessServer = new TaskServerDataAccess();

			///Subscribe results availalable event with given listener
			
			if (null != listener)
				modelResultEvent += new Model.ModelResultEventHandler(listener.ModelResultsAvailable);
		}


		/// <summary>
		/// returns the xml of the whole cache.
		/// </summary>

		public string getAllXML()
		{
			string allXML = "";
			if (null != cacheUtil)
				allXML = CacheUtil.domInstance.InnerXml;
			return allXML;
		}

		/// <summary>
		/// returns the xml corresponding to only the given connection
		/// </summary>
		
		public string getXMLForConn(string connName)
		{
			string connXML = "";
			if (null != cacheUtil)
			{
				// The name is put into the XPath without escaping, so a double quote in connName
				// breaks the query.
				string xPath = "DATACONNECTIONS/DATACONNECTION[@DBCONNNAME=\"" + connName + "\"]";
				System.Xml.XmlNode node = CacheUtil.domInstance.SelectSingleNode(xPath);
				if (null != node)
				{
					// The result is a standalone document made of the prolog and one
					// DATACONNECTIONS wrapper; an empty string means no such connection.
					connXML = _CNLS.GetXMLProLogEncoding();
					connXML = connXML + "<DATACONNECTIONS>";
					connXML = connXML + node.OuterXml;
					connXML = connXML + "</DATACONNECTIONS>";
				}

			}
			return connXML;
		}

		private void setInstanceConn(System.Xml.XmlDocument dom, string connName)
		{
			// defaultConnectionName changes only when a connection was found.
			cacheUtil.setInstanceConn(dom, connName, out modelConn);
			if (null == modelConn)
				return;
			defaultConnectionName = connName;
		}

		private void setAllConnections(System.Xml.XmlDocument dom)
		{
			cacheUtil.setAllConnections(dom);
		}

		public void setDefaultConnection(string connName)
		{
			// Null or empty names are ignored, so the previous default connection stays in force.
			if (null == connName || connName.Length == 0)
				return;
			cacheUtil.setConn(connName, out modelConn);
			if (null == modelConn)
				return;
			defaultConnectionName = connName;
		}

		public void setPlatformInfo(string connName, DbPlatformName platformName, DbPlatformVersion platformVersion)
		{
			string xPath = cacheUtil.buildXPathForConn(connName);
			cacheUtil.setPlatformInfo(xPath, platformName, platformVersion);
		}

		public bool Initialize()
		{	
			return cacheUtil.InitializeDom();
		}

		public bool SaveToFileSystem()
		{
			return cacheUtil.saveToFileSystem();
		}
		/// <summary>
		/// returns an object of this class
		/// with object model cache set from its state on file system associated with
		/// given connection.
		/// </summary>
		/// 
		
		public Model getInstance(db2vmdlx.ModelListenerBase listener, string connName)
		{
			if (null == connName || connName.Length == 0)
				return null;
			if (null == CacheUtil.domInstance)
				return null;
			Model model = new Model(listener);
			model.setInstanceConn(CacheUtil.domInstance, connName);
			return model;
		}


		/// <summary>
		/// returns an object of this class
		/// with object model cache set from its state on file system associated with
		/// given connection.
		/// </summary>

		public Model getInstance(string connName)
		{
			if (null == connName || connName.Length == 0)
				return null;
			if (null == CacheUtil.domInstance)
				return null;
			Model model = new Model();
			model.setInstanceConn(CacheUtil.domInstance, connName);
			
			return model;
		}


		/// <summary>
		/// returns an object of this class
		/// with object model cache set from its state on file system
		/// </summary>

		public Model getInstance(ModelListenerBase listener)
		{
			if (null == CacheUtil.domInstance)
				return null;
			Model model = new Model(listener);
			model.setAllConnections(CacheUtil.domInstance);
			return model;
		}


		/// <summary>
		/// Used to get xml for the given server objects from the model 
		/// This method would fetch the results from the server when the cache holds none.
		/// </summary>
		
		public string getServerObjects(ObjectType objectType, Filter filter, string connName, bool bRunSync)
		{
			// The same pattern appears in every overload that takes a connection name: an empty
			// name keeps the current default.
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}
			return getServerObjects(objectType, filter, bRunSync);
		}
		
		/// <summary>
		/// Used to get xml for the given server objects from the model 
		/// This method would fetch the results from the server when the cache holds none.
		/// </summary>
		
		public string getServerObjects(ObjectType objectType, Filter filter, string connName, bool bCacheOnly, bool bRunSync)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}

			return getServerObjects(objectType, filter, bCacheOnly, bRunSync);
		}


		/// <summary>
		/// Used to get xml for the given server objects from the model 
		/// This method would fetch the results from the server when the cache holds none.
		/// </summary>
		
		public string getServerObjects(ObjectType objectType, Filter filter, bool bCacheOnly, bool bRunSync)
		{
			// An empty filter is replaced by the stored filter of the default connection.
			if (null == filter || filter.FilterElements.Count == 0)
				filter = getFilter(objectType);
			string retXml = cacheUtil.getServerObjects(objectType, filter);
			// A null return from the cache means a miss; an empty string counts as a hit and is
			// returned without going to the server.
			if (null == retXml && false == bCacheOnly)
			{
				TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(objectType, filter, this, taskManager, modelConn);
				if (true == bRunSync)
				{
					String outError = null;
					// Only the first DataSet in the results is processed; an error text is
					// returned in place of XML, so callers cannot tell the two apart by type.
					System.Collections.ArrayList retResultsList = task.RunSync(out outError);
					if (null != outError && outError.Length != 0)
						retXml = outError;
					else if (null != retResultsList && retResultsList.Count != 0)
					{
						System.Data.DataSet retDataSet = (System.Data.DataSet)(retResultsList[0]);
						if (null != retDataSet && retDataSet.Tables.Count != 0)
						{
							ModelResultEventArgs args = cacheUtil.ProcessResult(task, retDataSet);
							if (null != args && null != args.XmlResult && args.XmlResult.Length != 0)
								retXml = args.XmlResult;
						}
					}
				}
				else
					task.RunAsync();

			}
			return retXml;
		}


		/// <summary>
		/// Used to get xml for the given server objects from the model 
		/// This method would run the server task only if the brunsync boolean is true.
		/// </summary>
		
		public string getServerObjects(ObjectType objectType, Filter filter, bool bRunSync)
		{
			String retValue = null;
			try
			{
				retValue = cacheUtil.getServerObjects(objectType, filter);
				if (null == retValue)
				{
					TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(objectType, filter, this, taskManager, modelConn);
					if (true == bRunSync)
					{
						String outError = null;
						// The sync results are not processed here, so on success this returns
						// null; exceptions are swallowed and also give null.
						task.RunSync(out outError);
						if (null != outError && outError.Length != 0)
							retValue = outError;
					}
				}
			}
			catch (Exception e)
			{
			}
			return retValue;
		}


		/// <summary>
		/// Used to get xml for the given server objects from the model with the given conn name 
		/// This method would fetch the results from the server when the cache holds none.
		/// </summary>
		
		public string getServerObjects(ObjectType objectType, string connName)
		{			
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			return getServerObjects(objectType);
		}


		/// <summary>
		/// Used to get xml for the given server objects from the model 
		/// This method would fetch the results from the cache if it present
		/// Else will get the objects from the server
		/// </summary>
		
		public string getServerObjects(ObjectType objectType)
		{
			// The filter is taken from the cache, and a miss always starts an async fetch and
			// returns null.
			Filter filter = cacheUtil.getFilter(objectType);
			string retXml = cacheUtil.getServerObjects(objectType, filter);
			if (null == retXml)
			{
				TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(objectType, filter, this, taskManager, modelConn);
				task.RunAsync();
			}
			return retXml;
		}


		/// <summary>
		/// Will bypass the Cache Get for Server objects.
		/// And fires off a task to get the Server objects.
		/// </summary>
		
		public void refreshServerObjects(ObjectType objectType, Filter filter, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			refreshServerObjects(objectType, filter);

		}			


		/// <summary>
		/// Will bypass the Cache Get for Server objects.
		/// And fires off a task to get the Server objects.
		/// </summary>
		
		public void refreshServerObjects(ObjectType objectType, Filter filter)
		{			
			TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(objectType, filter, this, taskManager, modelConn);
			task.RunAsync();

		}			


		/// <summary>
		/// Used to refresh the server object in the cache mode,
		/// by reading it from the data base.
		/// </summary>
		
		public string refreshServerObjectDetailsSync(ObjectType objectType, string owner, string uniqueName, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			return refreshServerObjectDetailsSync(objectType, owner, uniqueName);
		}


		/// <summary>
		/// Used to refresh the server object in the cache mode,
		/// by reading it from the data base.
		/// </summary>
		
		public string refreshServerObjectDetailsSync(ObjectType objectType, string owner, string uniqueName)
		{
			String retValue = null;
			String outError = null;
			try
			{
				TaskGetServerObjectDetails task = dataAccessServer.createTaskGetServerObjectDetails(objectType, owner, uniqueName, this, taskManager, modelConn);
				ArrayList retResults = task.RunSync(out outError);
				// Every DataSet is processed into the cache, and the XML from the last non-empty
				// one wins.
				if (StringUtil.bIsStringValid(outError) == false && null != retResults && retResults.Count != 0)
				{
					foreach (System.Data.DataSet retDataSet in retResults)
					{
						if (null != retDataSet && retDataSet.Tables.Count != 0)
						{
							ModelResultEventArgs args = cacheUtil.ProcessResult(task, retDataSet);
							if (null != args && null != args.XmlResult && args.XmlResult.Length != 0)
								retValue = args.XmlResult;
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return retValue;
		}

		/// <summary>
		/// Will bypass the Cache Get for Server objects.
		/// And fires off a task to get the Server objects.
		/// </summary>
		
		public void prefetch(ObjectType objectType, Filter filter, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			prefetch(objectType, filter);
		}			


		/// <summary>
		/// Fires 2 tasks: 
		/// 1. to Get all the Server objects for the tool.
		/// 2. to Run all the quries to fetch the complete data for that object
		/// </summary>

		public void prefetch(ObjectType objectType, Filter filter)
		{			
			// Both tasks run in one batch so that the object list is fetched before the details.
			TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(objectType, filter, this, taskManager, modelConn);
			TaskGetServerObjectsDetails taskDetails = dataAccessServer.createTaskGetServerObjectsDetails(objectType, filter, this, taskManager, modelConn);
			ArrayList list = new ArrayList();
			if (null != task)
				list.Add(task);
			if (null != taskDetails)
				list.Add(taskDetails);
			if (list.Count != 0)
			{
				TaskBatchExec batchTask = dataAccessServer.createTaskBatchExec(list, this, taskManager);
				batchTask.RunAsync();
			}
		}


		/// <summary>
		/// Will bypass the Cache Get for Server objects.
		/// And fires off a task to get the Server objects.
		/// Used to refresh the server objects in the cache by doing prefetch
		/// </summary>
		
		public void refreshServerObjectsPrefetch(ObjectType objectType, Filter filter, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			refreshServerObjectsPrefetch(objectType, filter);
		}			


		/// <summary>
		/// Will bypass the Cache Get for Server objects.
		/// And fires off a task to get the Server objects.
		/// Used to refresh the server objects in the cache by doing prefetch
		/// </summary>
		
		public void refreshServerObjectsPrefetch(ObjectType objectType, Filter filter)
		{			
			prefetch(objectType, filter);

		}			
		
		
		/// <summary>
		/// Will bypass the Cache Get.
		/// And fires off a task to get the object details from the server.
		/// </summary>
		
		public void refreshServerObjectDetails(string owner, string uniqueName, ObjectType objectType, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			refreshServerObjectDetails(owner, uniqueName, objectType);

		}			


		/// <summary>
		/// Will bypass the Cache Get.
		/// And fires off a task to get the object details from the server.
		/// </summary>
		
		public void refreshServerObjectDetails(string owner, string uniqueName, ObjectType objectType)
		{			
			TaskRefreshServerObject taskRefresh = dataAccessServer.createTaskRefreshServerObject(objectType, owner, uniqueName, this, taskManager, modelConn);
			TaskGetServerObjectDetails task = dataAccessServer.createTaskGetServerObjectDetails(objectType, owner, uniqueName, this, taskManager, modelConn);
			
			// Adding the tasks to the arraylisy and passing them to TaskBatchExec as 
			// all the quries for fetching the object details have to executed in the given order
			ArrayList list = new ArrayList();
			if (null != taskRefresh)
				list.Add(taskRefresh);
			if (null != task)
				list.Add(task);
			if (list.Count != 0)
			{
				TaskBatchExec batchTask = dataAccessServer.createTaskBatchExec(list, this, taskManager);
				batchTask.RunAsync();
			}

		}			


		/// <summary>
		/// Will bypass the Cache Get.
		/// And fires off a task to refresh the tool cache for the specific server object with the given config file.
		/// </summary>
		public void refreshServerObjectDetails(string owner, string uniqueName, ObjectType objectType, string connName, string config)
		{
			try
			{
				if (null != connName && connName.Length != 0)
				{
					setDefaultConnection(connName);							
				}
				else
				{
					setDefaultConnection(this.defaultConnectionName);		
				}		

				// Adding the task to TaskRefreshServerObject with the config file parameter
				TaskRefreshServerObject taskRefresh = dataAccessServer.createTaskRefreshServerObject(objectType, owner, uniqueName, config, this, taskManager, modelConn);
				if (null == taskRefresh)
					return;
				taskRefresh.RunAsync();
			}
			catch (Exception e)
			{
			}

		}

		public bool removeObjectSync(string owner, string uniqueName, ObjectType objectType, string connName, DbPlatformName platformName)
		{
			bool retVal = false;
			string deleteScript = null;
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			

			switch (objectType)
			{
				case ObjectType.TABLE:
					deleteScript = "drop table ";
					break;
				case ObjectType.VIEW:
					deleteScript = "drop view ";
					break;	
				
				case ObjectType.SP:
					// On OS390 the routine is dropped by name; elsewhere by specific name, so
					// uniqueName is expected to hold the specific name.
					if (DbPlatformName.OS390 == platformName)
					{
						deleteScript = "drop procedure ";
					}
					else
					{
						deleteScript = "drop specific procedure ";
					}
					
					break;

				case ObjectType.UDF:
					if (DbPlatformName.OS390 == platformName)
					{
						deleteScript = "drop function ";
					}
					else
					{
						deleteScript = "drop specific function ";
					}
					break;

				case ObjectType.CONNECTION:
					// CONNECTION drops only the cache entry; with no script it returns false.
					cacheUtil.removeObject(null, null, objectType, connName);
					break;

				default:
					break;					
			}

			string outError = null;
			if (null != deleteScript && deleteScript.Length != 0)
			{
				string tempOwner = owner;
				string tempUniqueName = uniqueName;
				
				DbUtil.getQuotedNameForObject(ref tempOwner);
				DbUtil.getQuotedNameForObject(ref tempUniqueName);				
				
				if (DbPlatformName.OS390 == platformName)
				{
					// Only for Z are the quoted parts trimmed before they are joined.
					deleteScript = deleteScript + tempOwner.Trim() + "." + tempUniqueName.Trim();
				}
				else
				{
					deleteScript = deleteScript + tempOwner + "." + tempUniqueName;
				}

				TaskExecuteScript taskExecuteScript = dataAccessServer.createTaskExecuteScript(deleteScript, "", null, taskManager, modelConn);
				taskExecuteScript.RunSync(out outError);
				// The cache entry is removed only after the server drop succeeded, so a failed
				// drop leaves the cache unchanged.
				if (null == outError || outError.Length == 0)
					cacheUtil.removeObject(owner, uniqueName, objectType, connName);
				else
					retVal = true;
			}
			return retVal;
		}

		public void removeCachedConnection(string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}	
			
			cacheUtil.removeObject(null, null, ObjectType.CONNECTION, connName);
		}

		public void removeObject(string owner, string uniqueName, ObjectType objectType, string connName, DbPlatformName platformName, IntPtr handle, bool bCacheOnly)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			
			if (true == bCacheOnly)
			{
				cacheUtil.removeObject(owner, uniqueName, objectType, connName);
				return;
			}
			// A null requestor is passed, so this model gets no result event from the delete.
			TaskDeleteObject task = dataAccessServer.createTaskDeleteObject(owner, uniqueName, objectType, connName, platformName,handle, "",(TaskRequestorBase)null, taskManager, modelConn);
			task.RunAsync();
		}

		public void refreshServerObjectsEx(string objectType)
		{
		}


		/// <summary>
		/// Used to get xml for the given server object details from the model
		/// With the given conn name 
		/// This method would fetch the results from the server when the cache holds none.
		/// </summary>
		
		public string getServerObjectDetails(ObjectType objectType, string owner, string uniqueName, string connName, bool bCacheOnly, bool bRunSync)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			return getServerObjectDetails(objectType, owner,uniqueName,  bCacheOnly, bRunSync);
		}


		/// <summary>
		/// Used to get xml for the given server object details from the model 
		/// This method would fetch the results from the server when the cache holds none.
		/// </summary>
		
		public string getServerObjectDetails(ObjectType objectType, string owner, string uniqueName, bool bCacheOnly, bool bRunSync)
		{
			string retXml = cacheUtil.getServerObjectDetails(objectType, owner, uniqueName, modelConn);
			if (null == retXml && false == bCacheOnly)
			{	
				TaskGetServerObjectDetails task = dataAccessServer.createTaskGetServerObjectDetails(objectType, owner, uniqueName, this, taskManager, modelConn);
				if (true == bRunSync)
				{
					String outError = null;
					System.Collections.ArrayList retResultsList = task.RunSync(out outError);
					if (null != outError && outError.Length != 0)
						retXml = outError;
					else if (null != retResultsList && retResultsList.Count != 0)
					{
						System.Data.DataSet retDataSet = (System.Data.DataSet)(retResultsList[0]);
						if (null != retDataSet && retDataSet.Tables.Count != 0)
						{
							ModelResultEventArgs args = cacheUtil.ProcessResult(task, retDataSet);
							if (null != args && null != args.XmlResult && args.XmlResult.Length != 0)
								retXml = args.XmlResult;
						}
					}
				}
				else
					task.RunAsync();
			}
			return retXml;
		}


		/// <summary>
		/// Used to get xml for the given server object details from the model 
		/// This method would fetch the results from the server unless bCacheOnly is true.
		/// </summary>
		
		public string getServerObjectsDetails(ObjectType objectType, Filter filter, string connName, bool bCacheOnly, bool bRunSync)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			return getServerObjectsDetails(objectType, filter,  bCacheOnly, bRunSync);
		}

		public System.Collections.ArrayList getAndFixAllModelConnections(out string errorString)
		{
			errorString = null;
			return this.cacheUtil.getAndFixAllModelConnections(out errorString);
		}

		/// <summary>
		/// Used to get xml for the given server object details from the model 
		/// This method would fetch the results from the server unless bCacheOnly is true.
		/// </summary>
		
		public string getServerObjectsDetails(ObjectType objectType, Filter filter, bool bCacheOnly, bool bRunSync)
		{
			string retXml = null;
			// retXml is always null here, so no cache lookup is made; a call with bCacheOnly true
			// always returns null.
			if (null == retXml && false == bCacheOnly)
			{
				TaskGetServerObjectsDetails task = dataAccessServer.createTaskGetServerObjectsDetails(objectType, filter, this, taskManager, modelConn);
				if (true == bRunSync)
				{
					String outError = null;
					System.Collections.ArrayList retResultsList = task.RunSync(out outError);
					if (null != outError && outError.Length != 0)
						retXml = outError;
					else if (null != retResultsList && retResultsList.Count != 0)
					{
						System.Data.DataSet retDataSet = (System.Data.DataSet)(retResultsList[0]);
						if (null != retDataSet && retDataSet.Tables.Count != 0)
						{
							ModelResultEventArgs args = cacheUtil.ProcessResult(task, retDataSet);
							if (null != args && null != args.XmlResult && args.XmlResult.Length != 0)
								retXml = args.XmlResult;
						}
					}
				}
				else
					task.RunAsync();
			}
			return retXml;
		}


		/// <summary>
		/// Used to get routine source for the given routine 
		/// </summary>

		public string getRoutineSource(ObjectType objectType, string owner, string uniqueName, string friendlyName, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			return getRoutineSource(objectType, owner,uniqueName, friendlyName);
		}

		/// <summary>
		/// Used to get routine source for the given routine 
		/// </summary>

		public string getRoutineSource(ObjectType objectType, string owner, string uniqueName, string friendlyName)
		{
			string retValue = cacheUtil.getRoutineSource(objectType, owner,uniqueName, modelConn);
			if (null == retValue || false == (retValue.Length > 0))
			{
				TaskGetRoutineSource task = dataAccessServer.createTaskGetRoutineSource(objectType, owner,uniqueName, friendlyName, this, taskManager, modelConn);
				task.RunAsync();
			}				
			return retValue;
		}

		/// <summary>
		/// used to get routine text synchronously
		/// </summary>

		public string getRoutineSourceSync(ObjectType objectType, string owner, string uniqueName, string friendlyName, string connName, out string errorMessage)
		{
			errorMessage = null;
			// First, Get the ModelConn for the given connection, or the default one when none is given
			ModelConn modelConn = getConnectionInfo((null == connName || connName.Length == 0) ? this.defaultConnectionName : connName);
			// check in cache
			string filename = cacheUtil.getRoutineSource(objectType, owner, uniqueName, modelConn);
			if (null == filename || false == (filename.Length > 0))
			{
				TaskGetRoutineSource task = dataAccessServer.createTaskGetRoutineSource(objectType, owner,uniqueName, this, taskManager, this.modelConn);
				ArrayList retResults = task.RunSync(out errorMessage);
				// Get the routine source only from the first dataset of the results
				if (StringUtil.bIsStringValid(errorMessage) == false && null != retResults && retResults.Count != 0)
				{
					// On a cache miss the returned value is the path of the file the source was
					// written to.
					filename = cacheUtil.writeSourceToFile((System.Data.DataSet) retResults[0], objectType, modelConn.PlatformName, owner, uniqueName, friendlyName);
				}
			}
			return filename;
		}
		
		/// <summary>
		/// used to get sp or udf text synchronously
		/// </summary>

		public string getRoutineSource(ObjectType objectType, string owner, string friendlyName, string uniqueName, string connName, out string errorMessage)
		{
			string sourceSQLFileName = null;
			errorMessage = null;

			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			

			// First we need to check the existance of the object in question.This is useful from performance perspective.For ex.
			// Say user writes source.If the object is deleted from the other db2 object browser window,we need to pop up the confim msg.
			// considering that the object has beendeleted.
			// we need to call this method to get the status of the object.

			string serverObjects = getServerObjectDetails(objectType, owner, uniqueName, connName, true, false);
			if (false == StringUtil.bIsStringValid(serverObjects))
			{
				serverObjects = getServerObjectDetails(objectType, owner, uniqueName, connName, false, true);
			}

			if (true == StringUtil.bIsStringValid(serverObjects))
			{
				sourceSQLFileName = getRoutineSourceSync(objectType, owner,  uniqueName, friendlyName, connName, out errorMessage);
			}
			return sourceSQLFileName;
		}

		public XmlNode getRoutineInfoFromFile(string fileName)
		{
            return cacheUtil.getRoutineInfoFromFile(fileName);
		}

		/// <summary>
		/// Used to get ddl for the given table
		/// This method would fetch the results from the cache.
		/// </summary>
		public string getDDL(ObjectType objectType, string owner, string uniqueName, bool bRunSync, string connName, string xmlFromWizard)
		{
			string retValue = null;
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			retValue = getDDL(objectType, owner, uniqueName, bRunSync, xmlFromWizard);
			return retValue;
		}

		/// <summary>
		/// Used to get ddl for the given table
		/// This method would fetch the results from the cache.
		/// </summary>
		public string getDDL(ObjectType objectType, string owner, string uniqueName, bool bRunSync, string xmlFromWizard)
		{
			string retValue = cacheUtil.getDDL(objectType, owner, uniqueName, modelConn, xmlFromWizard);
			if (null == retValue || false == (retValue.Length > 0))
			{
				// The command name is the text of an enum value, not a literal path.
				string command = DB2Utils.DB2Z.ToString();
				string options= "";
				string tempName = uniqueName;
				// escape the backslash in the uniquename uptill 3 levels of recursion i.e quotes are in triple level encyption.
				// check for any combination	, we have if the anyone of the backslash is being followed by quote or backslash.
				int fromIndex =-1;
				int offSet =0;
				// The loop condition is "> 0", so a backslash at index 0 is never found and stops
				// the scan; each insert shifts the string, so the offset skips past both the added
				// and the original backslash. Example: "a\" (length 2) finds index 1 at the end,
				// becomes "a\\" and resumes at offset 3.
				while( (fromIndex = tempName.IndexOf('\\', offSet)) > 0)
				{
					// if the backslash is last char,then escape backslash with backslash
					// else , if the adjacent char is either quote or backslash,then escape the backslash with backslash
					String str = null;
					// A trailing backslash is always doubled, since it would otherwise escape the
					// closing quote that wraps the name in the options string.
					if( (fromIndex+1) == tempName.Length)
					{
						tempName = tempName.Insert(fromIndex, @"\");
						offSet = (fromIndex + 2);
					}
					else
					{
						str = tempName.Substring( (fromIndex+1), 1 );
						if ( null != str && str.Length != 0)
						{
							// Only a backslash followed by a double quote or another backslash is
							// doubled; any other backslash is left as is and the scan moves one
							// character on.
							if ( string.Compare( str , "\"", true) == 0 || string.Compare( str , @"\", true) == 0 )
							{	
								tempName = tempName.Insert(fromIndex, @"\");
									offSet = (fromIndex + 2);
							}
							else
								offSet = (fromIndex+1);
						}
						else
							offSet = (fromIndex+1);
					}
				}

				// escape the single quote
				fromIndex =-1;
				offSet =0;
				// Single quotes are doubled; as with the backslash scan, "> 0" means a quote at
				// index 0 is not found and ends the loop.
				while( (fromIndex = tempName.IndexOf('\'', offSet)) > 0)
				{
					tempName = tempName.Insert( fromIndex, "'");
					offSet = (fromIndex+2);
				}

				// escape the double quote
				fromIndex =-1;
				offSet =0;
				// Double quotes get a backslash in front, and this runs after the backslash pass
				// so the added backslashes are not doubled again.
				while( (fromIndex = tempName.IndexOf('\"', offSet)) > 0)
				{
					tempName = tempName.Insert(fromIndex, @"\");
					offSet = (fromIndex+2);
				}

				// Only tables and views get options; for any other object type the options string
				// stays empty apart from a statement separator.
				if (ObjectType.TABLE == objectType)
				{
					// The name is wrapped in backslash-escaped double quotes so it reaches the
					// command as a quoted, case-preserved identifier; the owner is passed without
					// that quoting.
					options = " -d " + modelConn.DatabaseAliasName + " -t \\\"" + tempName + "\\\" -z " + owner + " -a -e -l -x -c ";
				}
				else if (ObjectType.VIEW == objectType)
				{
					options = " -d " + modelConn.DatabaseAliasName + " -v \\\"" + tempName  + "\\\" -a -e -l -x -c ";
				}
				
				// add the statement separator
				string statementSeparator = null;
				// The separator is appended only when a user setting exists and is a valid string.
				if (UserSettingsUtil.getStatementSeparator(out statementSeparator))
				{
					if (StringUtil.bIsStringValid(statementSeparator))
					{
						options = options + " -td " + statementSeparator;
					}
				}
				
				// The output should be written to a file named DDLOUTPUT
				string outputFilename = "DDLOUTPUT";

				TaskGetDDL task = dataAccessServer.createTaskGetDDL(objectType, owner, uniqueName, this, taskManager, modelConn, command, options, outputFilename, xmlFromWizard);
				if (true == bRunSync)
				{
					String outError = null;
					System.Collections.ArrayList retResultsList = task.RunSync(out outError);
					if (null != outError && outError.Length != 0)
						retValue = outError;
					else if (null != retResultsList && retResultsList.Count != 0)
					{
						System.Data.DataSet retDataSet = (System.Data.DataSet)(retResultsList[0]);
						if (null != retDataSet && retDataSet.Tables.Count != 0)
						{
							ModelResultEventArgs args = cacheUtil.ProcessResult(task, retDataSet);
							if (null != args && null != args.XmlResult && args.XmlResult.Length != 0)
								retValue = args.XmlResult;
						}
					}
				}
				else
					task.RunAsync();
			}
			return retValue;
		}

		public string getDB2Instances(TaskRequestor tkListener, int retObjectType/*0 - Connection Substrings, 1 - Instances*/ , string serverName, bool checkCache, out bool refreshStarted)
		{	
			string xmlResult = null;
			refreshStarted = false;

			// Type 0 either reads the cache or refreshes, never both; type 1 falls through to a
			// refresh whenever the cache is empty or was skipped.
			if (retObjectType == 0)			 
			{
				//Get the connections

				if (checkCache)
				{
					xmlResult = cacheUtil.getDB2Instances(retObjectType, serverName);
				}
				else
				{
					TaskGetInstances task = dataAccessServer.createTaskGetInstances(retObjectType, serverName, this, taskManager);
					task.AddListener(tkListener);
					task.RunAsync();
					refreshStarted = true;
				}
			}
			else if (retObjectType == 1)
			{				// Get the instances

				if (checkCache)
				{
					xmlResult = cacheUtil.getDB2Instances(retObjectType, serverName);
				}
						
				if (null == xmlResult || false == (xmlResult.Length > 0))
				{
					TaskGetInstances task = dataAccessServer.createTaskGetInstances(retObjectType, serverName, this, taskManager);
					task.AddListener(tkListener);
					task.RunAsync();
					refreshStarted = true;
				}
				
			}

			return xmlResult;
		}

		public string getzOSConnectionInfoString(string connName)
		{
			return cacheUtil.getzOSConnectionInfoString(connName);
		}

		public bool setzOSConnectionInfoString(string connName, string zOSConnInfo)
		{
			return cacheUtil.setzOSConnectionInfoString(connName, zOSConnInfo);
		}

		public ModelConn getConnectionInfo()
		{
			return getConnectionInfo(defaultConnectionName);
		}

		public ModelConn getConnectionInfo(string connName)
		{
			if (null == connName || connName.Length == 0)
				return null;
			ModelConn retModelConn;
			cacheUtil.getConnectionInfo(connName, out retModelConn);
			return retModelConn;
		}

		public string getConnectionInfoString(string connName, bool bDeep)
		{
			if (null == connName || connName.Length == 0)
				return null;
			return cacheUtil.getConnectionInfoString(connName, bDeep);
		}

		public string getConnStringFromConnName(string connName)
		{
			string connString = null;
			if (null == connName || connName.Length == 0)
				return null;
			ModelConn m = getConnectionInfo(connName);
			if (null == m)
				return null;
			// The password is put into the connection string as plain text.
			connString = "database=" + m.DatabaseAliasName + ";user id=" + m.UserName + ";password=" + m.Password;
			return connString;
		}

		public void setConnectionInfo(ModelConn modelConn)
		{
			if (null == modelConn)
				return;
			cacheUtil.setConnectionInfo(modelConn);
		}
	
		public string modifyConnection(string org_connName, ModelConn modelConn)
		{
			string connName = null;
			if (null != modelConn && null != org_connName && org_connName.Length > 0)
				connName = cacheUtil.modifyConnectionInfo(org_connName, modelConn);
			return connName;
		}

		/// <summary>
		/// Gets the Filter xml for the given Object type
		/// </summary>
		
		public Filter getFilter(ObjectType objectType)
		{
			return getFilter(objectType, this.defaultConnectionName);
		}

		/// <summary>
		/// Returns Filter type for input ObjectType
		/// </summary>
		
		public Filter getFilter(ObjectType objectType, string connName)
		{
			if (null == connName || connName.Length == 0)
				return null;
			// Reading a filter also switches the default connection as a side effect.
			setDefaultConnection(connName);
			return cacheUtil.getFilter(objectType);
		}


		public void setFilter(ObjectType objectType, Filter filter)
		{
			setFilter(objectType, filter, defaultConnectionName);
		}


		public void setFilter(ObjectType objectType, Filter filter, string connName)
		{
			if (null == connName || connName.Length == 0 || null == filter)
				return;
			setDefaultConnection(connName);	
			cacheUtil.setFilter(objectType, filter);
		}

		public string addConnection(ModelConn modelConn, Filter filter)
		{
			return cacheUtil.addConnection(modelConn, filter);
		}

		public void removeConnection(string connName)
		{
			if (null != connName && connName.Length > 0)
			{
				setDefaultConnection(connName);
				cacheUtil.removeConnection(connName);
			}
		}

		public void renameConnection(string oldConnName, string newConnName)
		{
			cacheUtil.renameConnection(oldConnName, newConnName);
		}
	
		public string getAllConnections()
		{
			return cacheUtil.getAllConnections();
		}

		public ArrayList getAllModelConns()
		{
			return cacheUtil.getAllModelConns();
		}
		public ArrayList getAllConnectionNames()
		{
			return cacheUtil.getAllConnectionNames();
		}

		public bool getDotMatchList(string contextStr, string connName, DbObjectType[] objectTypes, out ArrayList dbObjectList)
		{
			return cacheUtil.getDotMatchList(contextStr, connName, objectTypes, out dbObjectList);
		}


		public bool getMatchList(string contextStr, string connName, DbObjectType[] objectTypes, out ArrayList dbObjectList)
		{
			return cacheUtil.getMatchList(contextStr, connName, objectTypes, out dbObjectList);
		}

		public bool getMatchList(string schemaName, string objectName, string connName, DbObjectType[] objectTypes, out ArrayList dbObjectList)
		{
			return cacheUtil.getMatchList(schemaName, objectName, connName, objectTypes, out dbObjectList);
		}

		public bool getBracketMatchList(string contextStr, string connName, RoutineType[] objectTypes, out ArrayList dbObjectList)
		{
			return cacheUtil.getBracketMatchList(contextStr, connName, objectTypes, out dbObjectList);
		}

		public static bool getToolsSetting(string settingTag, string connName, out string settingVal)
		{
			settingVal = null;
			return XmlUtil.getToolsSetting(settingTag, connName, CacheUtil.domInstance, out settingVal);
		}

		public static bool getToolsSetting(string settingTag, out string settingVal)
		{
			settingVal = null;
			return XmlUtil.getToolsSetting( settingTag, CacheUtil.domInstance, out settingVal);
		}

		public static bool setToolsSetting(string settingTag, string connName, string settingVal)
		{
			return XmlUtil.setToolsSetting( settingTag, connName, settingVal, ref CacheUtil.domInstance);
		}

		public static bool setToolsSetting(string settingTag, string settingVal)
		{
			return XmlUtil.setToolsSetting( settingTag, settingVal, ref CacheUtil.domInstance);
		}

		public override bool TaskResultSetAdded(object sender, ResultsetEventArgs eventArgs)
		{
			// Processes result sets from async tasks into the cache; listeners are notified even
			// when the result is null, with null args.
			traceMethodX.enter("TaskResultSetAdded", CTrace.traceComponents.DataModel, 1, "Model.cs", 10);

			//Process the cache and send event to listeners
			ModelResultEventArgs args = null;
			if (null != eventArgs.Result)
			{
				traceMethodX.xml(15, eventArgs.Result.GetXml());
				args  = cacheUtil.ProcessResult((db2vtask.Task)sender, eventArgs.Result);
			}
			OnModelResult(args);
			traceMethodX.exit(20, 0);
			return true;
		}

		/// <summary>
		///  Called when model has results.
		/// </summary>
		///
		public virtual void	OnModelResult(ModelResultEventArgs eventData)
		{
			/// Invokes model result event			
			if( null != modelResultEvent )
			{
				modelResultEvent( this, eventData );
			}
		}

		public string createNewObject(string sql, string config, TaskRequestor tkListener)
		{
			string retXml = "";
			try
			{
				TaskExecuteScript task = dataAccessServer.createTaskExecuteScript(sql, config,tkListener, taskManager, modelConn);  
				task.RunAsync();
			}
			catch (Exception e)
			{
			}
			return retXml;	
		}

		public void createNewObjectSync(string sql, string config, TaskRequestor tkListener, out string errorStr)
		{
            errorStr = "";
			try
			{
				TaskExecuteScript task = dataAccessServer.createTaskExecuteScript(sql, config,tkListener, taskManager, modelConn);  
                if (null != task)
                    task.RunSync(out errorStr);
			}
			catch (Exception e)
			{
				errorStr = e.Message;
			}
		}

		/// <summary>
		/// used to delete indexes/triggers 
		/// </summary>
		///
		public bool removeIndexesTriggersSync(string owner, string uniqueName, ObjectType objectType, ObjectType invocationObjType, string connName, string tableSchema, string tableName)
		{
			bool retVal = false;
            try
            {
                string deleteScript = null;
                if (null != connName && connName.Length != 0)
                {
                    setDefaultConnection(connName);
                }
                else
                {
                    setDefaultConnection(this.defaultConnectionName);
                }

                switch (objectType)
                {
                    case ObjectType.INDEX:
                        // Only indexes and triggers have a script; any other type returns false
                        // without doing anything.
                        deleteScript = "drop index ";
                        break;
                    case ObjectType.TRIGGER:
                        deleteScript = "drop trigger ";
                        break;
                }

                string outError = null;
                if (null != deleteScript && deleteScript.Length != 0)
		        {
			        string tempOwner = owner;
			        string tempUniqueName = uniqueName;
                    DbUtil.getQuotedNameForObject(ref tempOwner);
                    DbUtil.getQuotedNameForObject(ref tempUniqueName);
				    deleteScript = deleteScript + tempOwner + "." + tempUniqueName;

                    TaskExecuteScript taskExecuteScript = dataAccessServer.createTaskExecuteScript(deleteScript, "", null, taskManager, modelConn);
                    if (null == taskExecuteScript)
                    {
                        // Returns true for failure, as in removeObjectSync; an exception also
                        // counts as failure.
                        retVal = true;
                        return retVal;
                    }
                    taskExecuteScript.RunSync(out outError);
                    if (null == outError || outError.Length == 0)
                        cacheUtil.removeIndexesTriggers(owner, uniqueName, objectType, invocationObjType, modelConn, tableName, tableSchema);
                    else
                        retVal = true;
		        }
			}
            catch (Exception e)
            {
                retVal = true;
            }
            return retVal;
			
		}

		public string getIndexesAndTriggers(ObjectType objectType, ObjectType invocationObjType, string invocationObjName, string invocationObjSchema, Filter filter, string xPath, string connName)
		{
			if (null != connName && connName.Length != 0)
			{
				setDefaultConnection(connName);							
			}
			else
			{
				setDefaultConnection(this.defaultConnectionName);		
			}			
			return getIndexesAndTriggers(objectType, invocationObjType, invocationObjName, invocationObjSchema, filter, xPath);
		}
		/// <summary>
		/// Used to get obj details for the given table
		/// This method would fetch the results from the cache.
		/// </summary>
		public string getIndexesAndTriggers(ObjectType objectType, ObjectType invocationObjType, string invocationObjName, string invocationObjSchema, Filter filter, string xPath)
		{
			string retValue = cacheUtil.getIndexesAndTriggers(objectType, filter, xPath);
			if (null == retValue || false == (retValue.Length > 0))
			{
				// A cache miss triggers a synchronous server refresh on the default connection.
				retValue = refreshIndexesAndTriggers(objectType, invocationObjType, invocationObjName, invocationObjSchema, filter, this.defaultConnectionName);
			}
			return retValue;
		}

		/// <summary>
		/// Used to get obj details for the given table
		/// This method would fetch the results from the server.
		/// </summary>
		public string refreshIndexesAndTriggers(ObjectType objectType, ObjectType invocationObjType, string invocationObjName, string invocationObjSchema, Filter filter, string connName)
		{
			string retValue = null;
			try
			{
				TaskGetServerObjects task = dataAccessServer.createTaskGetServerObjects(objectType, invocationObjType, invocationObjName, invocationObjSchema, filter, this, taskManager, modelConn);
				if (null == task)
					return retValue;
				
				String outError = null;
				System.Collections.ArrayList retResultsList = task.RunSync(out outError);

				if (null != outError && outError.Length != 0)
					retValue = outError;
				else if (null != retResultsList && retResultsList.Count != 0)
				{
					System.Data.DataSet retDataSet = (System.Data.DataSet)(retResultsList[0]);
					if (null != retDataSet && retDataSet.Tables.Count != 0)
					{
						ModelResultEventArgs args = cacheUtil.ProcessResult(task, retDataSet);
						if (null != args && null != args.XmlResult && args.XmlResult.Length != 0)
							retValue = args.XmlResult;
					}
				}
			}
			catch (Exception e)
			{
			}
			return retValue;
		}
		
		public void print(string xml)
		{
			// The given text becomes part of the file name of the saved cache dump.
			string name = "xml" + xml + ".xml";
			CacheUtil.domInstance.Save(name);
		}
		

		public Boolean getConnectionMatch( String serverName, String dbName, String userName, out ModelConn conn, out String xmlConnection )
		{
			conn = null;
			xmlConnection = null;
						
			Boolean  bRetVal = false;
			try
			{
				//Get all the Model connections
				ArrayList retValues = getAllModelConns();
				foreach( ModelConn myConn in retValues)
				{
					// The database alias must match, without regard to case; server and user match
					// when both are equal without regard to case or both are empty. The first
					// match that serializes to XML wins.
					if( StringUtil.bIsStringValid( dbName ) 
						&& StringUtil.bIsStringValid( myConn.DatabaseAliasName )
						&& string.Compare( dbName, myConn.DatabaseAliasName, true ) == 0 )
					{
						
						if( ( StringUtil.bIsStringValid( serverName ) 
							&& StringUtil.bIsStringValid( myConn.ServerName )
							&& String.Compare( serverName, myConn.ServerName, true ) == 0 ) 
							|| ( !StringUtil.bIsStringValid( serverName ) && !StringUtil.bIsStringValid( myConn.ServerName ) ))
						{						
							if( StringUtil.bIsStringValid( userName ) 
								&& StringUtil.bIsStringValid( myConn.UserName ) 
								&& String.Compare( userName, myConn.UserName, true ) == 0 )
							{
								System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
								System.Xml.XmlNode node = dom.CreateElement(CacheElem.DATACONNECTION.ToString());
								XmlObjectUtil.setNodeFromModelConn(dom, myConn, ref node); 
								if( null == node )
									continue;
								if( null == node.OuterXml || !StringUtil.bIsStringValid( node.OuterXml))
									continue;
								xmlConnection= node.OuterXml;	
								bRetVal = true;
								conn = myConn;
								break;
							}
							else if( !StringUtil.bIsStringValid( userName ) && !StringUtil.bIsStringValid( myConn.UserName ))
							{								
								System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
								System.Xml.XmlNode node = dom.CreateElement(CacheElem.DATACONNECTION.ToString());
								XmlObjectUtil.setNodeFromModelConn(dom, myConn, ref node); 
								if( null == node )
									continue;
								if( null == node.OuterXml || !StringUtil.bIsStringValid( node.OuterXml))
									continue;								
								xmlConnection= node.OuterXml;
								bRetVal = true;
								conn = myConn;
								break;
							}
						}
						else if( !StringUtil.bIsStringValid( serverName ) 
							&& !StringUtil.bIsStringValid( myConn.ServerName ) )
						{
							if( StringUtil.bIsStringValid( userName ) 
								&& StringUtil.bIsStringValid( myConn.UserName ) 
								&& String.Compare( userName, myConn.UserName, true ) == 0 )
							{
								System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
								System.Xml.XmlNode node = dom.CreateElement(CacheElem.DATACONNECTION.ToString());
								XmlObjectUtil.setNodeFromModelConn(dom, myConn, ref node); 
								if( null == node )
									continue;
								if( null == node.OuterXml || !StringUtil.bIsStringValid( node.OuterXml))
									continue;								
								xmlConnection= node.OuterXml;
								bRetVal = true;
								conn = myConn;
								break;
							}
							else if( !StringUtil.bIsStringValid( userName ) && !StringUtil.bIsStringValid( myConn.UserName ))
							{
								System.Xml.XmlDocument dom = new System.Xml.XmlDocument();
								System.Xml.XmlNode node = dom.CreateElement(CacheElem.DATACONNECTION.ToString());
								XmlObjectUtil.setNodeFromModelConn(dom, myConn, ref node); 
								if( null == node )
									continue;
								if( null == node.OuterXml || !StringUtil.bIsStringValid( node.OuterXml))
									continue;								
								xmlConnection= node.OuterXml;
								bRetVal = true;
								conn = myConn;
								break;
							}
						}
					}
				}
			}
			catch
			{
				bRetVal = false;
			}
			return bRetVal;
		}
	}
}
