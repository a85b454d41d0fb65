/*
 * Keeps one process-wide XML cache of database connections and object definitions, and passes
 * requests between that cache and tasks that run on the server. GetInstance creates a single
 * shared manager, writes a master model to disk and loads the cache; the Create helpers build
 * further managers over the same static document. Most public methods first select a connection,
 * using the current one when the name is empty. They then read the cache and, on a miss, have
 * DatabaseSessionTask build a DbTask that runs through the shared TaskCmdCollection. Calls that
 * wait process the first returned DataSet themselves; the other calls report back through
 * processTaskOutput, which updates the cache and raises ResultSetAdded.
 */
using System;

using System.Xml;
using System.Collections;

using System.Data;


using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Extension.Common;

using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vtask;

using IBM.Data.Tools.db2vdbtk;

namespace IBM.Data.Tools.CacheExport
{	
	/// <summary>
	/// Acts as the TaskHandler for every task it creates, because it passes itself to the task
	/// factories, so task output comes back into processTaskOutput on the same manager that started
	/// the task.
	/// </summary>
	public class DataConnectionManager : TaskHandler {

		/// <summary>
		/// Singleton built by GetInstance; it stays null until the first call and is never replaced
		/// afterwards.
		/// </summary>
		private static DataConnectionManager vsHandle = null;
		/// <summary>
		/// One trace log for all instances; processTaskOutput writes each incoming result set to
		/// it.
		/// </summary>
		private static TraceLog svrLog = new TraceLog();

		public delegate void ResultSetAddedHandler(Object sender, DbObjectInfo _result);

		/// <summary>
		/// name of the connection currently selected
		/// </summary>
		internal string CurrentConnectionName;

		/// <summary>
		/// TaskCmdCollection 
		/// </summary>
		internal TaskCmdCollection TaskRunner;

		/// <summary>
		/// Factory for every DbTask this class runs: object, DDL, drop, command, query, script,
		/// export, host and batch tasks.
		/// </summary>
		internal DatabaseSessionTask DdlBuilder;

		/// <summary>
		/// Set by SelectConnection and initCacheHandle, and passed to almost every task factory.
		/// After a failed lookup it can be null while CurrentConnectionName still holds the
		/// previous name.
		/// </summary>
		internal ConnectionSettings CurrentConnection;

		/// <summary>
		/// Each instance has its own handle, but the document it works on,
		/// CacheManager.cacheDocument, is static, so changes made through any manager are visible
		/// to all of them.
		/// </summary>
		private CacheManager _xmlHandle;

		/// <summary>
		/// raised when a task has added a result set
		/// </summary>
		public event ResultSetAddedHandler ResultSetAdded;

		/// <summary>
		/// Only the first call builds the instance, writes the master model synchronously and then
		/// loads the cache. Later calls return that same instance and ignore their client argument,
		/// so only the first client is subscribed to ResultSetAdded.
		/// </summary>
		public static DataConnectionManager GetInstance(ClientBase client) 
		{
			if( vsHandle == null ) {
				vsHandle = new DataConnectionManager(client);
				VSCache.Model xmlmdl = VSCache.Model.createMaster();
				xmlmdl.SaveToFileSystemSync();

				vsHandle.TryLoad();
			}
			return vsHandle;
		}

		/// <summary>
		/// XmlDocument
		/// </summary>
		public XmlDocument Document
		{
			// Returns the static shared document, not a copy, so edits to it change the cache for
			// every instance.
			get	{	return CacheManager.cacheDocument;	}
		}	// get

		/// <summary>
		/// Leaves ResultSetAdded without subscribers, so results delivered to processTaskOutput
		/// still update the cache but notify no one.
		/// </summary>
		public DataConnectionManager() 
		{
			this._xmlHandle = new CacheManager();
			this.TaskRunner = TaskCmdCollection.getInstance();
			this.DdlBuilder = new DatabaseSessionTask();
		}	//	DataConnectionManager

		/// <summary>
		/// Hooks the client's OnMessage to ResultSetAdded when a client is given; with null it
		/// behaves like the parameterless constructor.
		/// </summary>
		public DataConnectionManager( ClientBase client )
		{
			this._xmlHandle = new CacheManager();
			this.TaskRunner = TaskCmdCollection.getInstance();
			this.DdlBuilder = new DatabaseSessionTask();

			if ( client != null ) {
				this.ResultSetAdded += new ResultSetAddedHandler(client.OnMessage);
			}
		}	// ctor

		/// <summary>
		/// GetDocumentXml
		/// </summary>
		/// <returns></returns>
		public string GetDocumentXml()
		{
			// Both constructors always assign _xmlHandle, so in practice this returns the full
			// inner XML of the shared document.
			string _xmlStr = "";
			if ( this._xmlHandle != null ) {
				_xmlStr = CacheManager.cacheDocument.InnerXml;
			}
			return _xmlStr;	
		}	//	GetDocumentXml

		/// <summary>
		/// Returns an empty string, not null, when the connection is unknown. On a match, the
		/// returned fragment is the cache header followed by that one DATACONNECTION element
		/// wrapped in a DATACONNECTIONS root.
		/// </summary>
		public string GetConnectionXml( string strDBConnName )
		{
			string strReturn = "";
			if ( this._xmlHandle != null ) {
				XmlNode _node;
				// Matches the DBCONNNAME attribute exactly, so the lookup is case-sensitive.
				string _Path =  "DATACONNECTIONS/DATACONNECTION[@DBCONNNAME=\"" + strDBConnName + "\"]";	
				_node = CacheManager.cacheDocument.SelectSingleNode(_Path);
				if ( _node != null  ) {
					strReturn = CacheLocator.GetXmlHeader();

					strReturn += "<DATACONNECTIONS>";

					strReturn += _node.OuterXml;

					strReturn += "</DATACONNECTIONS>";
				} //if
			}
			
			return strReturn;
		}	//	GetConnectionXml

		/// <summary>
		/// Imports the named connection from the given document. CurrentConnectionName is updated
		/// only when the import produced settings; otherwise it keeps its previous value.
		/// </summary>
		private void initCacheHandle( XmlDocument _newXmlHandle, string connName )
		{
			this._xmlHandle.ImportConnection( _newXmlHandle, connName, out this.CurrentConnection );
			if ( this.CurrentConnection == null ) {
				return;
			}
			this.CurrentConnectionName = connName;
		}	//	initCacheHandle

		/// <summary>
		/// Copies the whole cache from the given document and selects no connection.
		/// </summary>
		private void initCacheHandle( XmlDocument _newXmlHandle )
		{
			this._xmlHandle.CopyCacheFrom( _newXmlHandle );
		}	//	initCacheHandle

		/// <summary>
		/// Null or empty names leave both current fields untouched. For a name not found in the
		/// cache, CurrentConnection is set to whatever the lookup returns through its out
		/// parameter, but CurrentConnectionName keeps the old name.
		/// </summary>
		public void SelectConnection( string _DbConnName )
		{
			if ( _DbConnName == null || _DbConnName.Length == 0 ) {
				return;
			}
			this._xmlHandle.FindConnectionSettings( _DbConnName, out this.CurrentConnection );
			if ( this.CurrentConnection == null ) {
				return;
			}
			this.CurrentConnectionName = _DbConnName;
		} // SelectConnection

		/// <summary>
		/// Setup the platform of a xml cache database.
		/// </summary>
		/// <param name="_dbName"></param>
		/// <param name="platformName"></param>
		/// <param name="platformVers"></param>
		public void ConfigurePlatform(string _dbName, DbPlatformName platformName, DbPlatformVersion platformVers )
		{
			// Resolves the cache path of the named connection first, because SetPlatformVersion
			// works on a path rather than a name.
			string _strPath = this._xmlHandle.BuildConnectionXPath( _dbName );
			this._xmlHandle.SetPlatformVersion( _strPath, platformName, platformVers );
		}	//	ConfigurePlatform

		/// <summary>
		/// TryLoad.
		/// </summary>
		/// <returns></returns>
		public bool TryLoad()
		{
			return this._xmlHandle.TryLoadCache();
		}	//	TryLoad

		public bool TrySave()
		{
			return this._xmlHandle.SaveCacheDocument();
		}	//	TrySave

		/// <summary>
		/// Returns null for an empty name or when no cache has been loaded yet; otherwise it
		/// returns a new manager, with this client subscribed, whose current connection is imported
		/// from the shared document.
		/// </summary>
		public DataConnectionManager CreateForConnectionName( ClientBase client, string connName )
		{
			if ( connName == null || connName.Length == 0 ) {
				return null;
			}
			if ( CacheManager.cacheDocument == null ) {
				return null;
			}
			DataConnectionManager _newhdl = new DataConnectionManager(client);
			_newhdl.initCacheHandle( CacheManager.cacheDocument, connName );
			return _newhdl;
		}	//	CreateForConnectionName

		/// <summary>
		/// Same as CreateForConnectionName, but the new manager has no ResultSetAdded subscriber.
		/// </summary>
		public DataConnectionManager CreateForConnection( string connName )
		{
			if ( connName == null || connName.Length == 0 ) {
				return null;
			}
			if ( CacheManager.cacheDocument == null ) {
				return null;
			}
			DataConnectionManager _newhdl = new DataConnectionManager();
			_newhdl.initCacheHandle( CacheManager.cacheDocument, connName );
			return _newhdl;
		}	//	CreateForConnection

		/// <summary>
		/// Builds a new manager over a copy of the whole shared cache without selecting any
		/// connection.
		/// </summary>
		public DataConnectionManager CreateWithDocument( ClientBase client )
		{
			if ( CacheManager.cacheDocument == null ) {
				return null;
			}
			DataConnectionManager _newhdl = new DataConnectionManager(client);
			_newhdl.initCacheHandle( CacheManager.cacheDocument );
			return _newhdl;
		}	//	CreateWithDocument

		public string ResolveObjectText( ObjectType _dbo, ObjectSettings _settings, string connName, bool _callingServer )
		{
			// The empty-name fallback re-selects the current connection, which refreshes
			// CurrentConnection from the cache before the object text is read. Every wrapper below
			// uses the same pattern.
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.TryGetObjectText( _dbo, _settings, _callingServer );
		}	//	ResolveObjectText

		public string ResolveObjectTextChecked( ObjectType _dbo, ObjectSettings _settings, string connName, bool _cacheOnly, bool _waitResult )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.LoadObjectText( _dbo, _settings, _cacheOnly, _waitResult );
		}	//	ResolveObjectTextChecked

		/// <summary>
		/// LoadObjectText.
		/// reads the object text from the xml cache; if it is not there
		/// and _cacheOnly is false, the server is asked for it.
		/// </summary>
		public string LoadObjectText( ObjectType _dbo, ObjectSettings _settings, bool _cacheOnly, bool _waitResult )
		{
			// Empty or missing settings are replaced by the stored settings of the object type for
			// the current connection, which also re-selects that connection.
			if ( _settings == null || _settings.GetItems().Count == 0 ) {
				_settings = this.LoadCurrentObject( _dbo );
			}

			string _retStr = this._xmlHandle.GetObjectsXml( _dbo, _settings );
			// A cache hit is returned at once. With _cacheOnly, a miss returns null and nothing is
			// sent to the server.
			if ( _retStr != null || _cacheOnly ) {
				return _retStr;
			}

			DbTask _task = this.DdlBuilder.CreateObjectTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
			// Without waiting, the task is started and null is returned; whatever it produces
			// reaches the cache later through processTaskOutput.
			if ( !_waitResult ) {
				_task.doWork();
				return _retStr;
			}

			string _err = null;
			ArrayList _results = _task.doWork( out _err );
			// The return value is either the server's error text or the processed object's name,
			// and callers cannot tell the two apart by type.
			if ( _err != null && _err.Length != 0 ) {
				_retStr = _err;
			}
			else if ( _results != null && _results.Count != 0 ) {
				// Only the first DataSet is used; any further result sets in the list are ignored.
				DataSet _ds = (DataSet)_results[0];
				if ( _ds != null && _ds.Tables.Count != 0 ) {
					DbObjectInfo _info = this._xmlHandle.ProcessResult( _task, _ds );
					if ( _info != null && _info.Name != null && _info.Name.Length != 0 ) {
						_retStr = _info.Name;
					}
				}
			}
			return _retStr;
		}	//	LoadObjectText

		/// <summary>
		/// Any exception is swallowed and whatever was found so far, usually null, is returned.
		/// When _callingServer is false, a cache miss builds the task but never runs it.
		/// </summary>
		public string TryGetObjectText( ObjectType _dbo, ObjectSettings _settings, bool _callingServer )
		{
			string _retStr = null;
			try {
				_retStr = this._xmlHandle.GetObjectsXml( _dbo, _settings );
				if ( _retStr == null ) {
					DbTask _task = this.DdlBuilder.CreateObjectTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
					if ( _callingServer ) {
						string _err = null;
						// The results of this call are not processed, so after a successful server
						// call the method still returns null and only error text comes back.
						_task.doWork( out _err );
						if ( _err != null && _err.Length != 0 ) {
							_retStr = _err;
						}
					}
				}
			}
			catch ( Exception ) {
			}
			return _retStr;
		}	//	TryGetObjectText

		public string ResolveObjectByName( ObjectType _dbo, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.FetchObjectText( _dbo );
		}	//	ResolveObjectByName

		/// <summary>
		/// Takes the settings for the object type from the cache instead of from the caller. On a
		/// miss it starts a task without waiting and returns null.
		/// </summary>
		public string FetchObjectText( ObjectType _dbo )
		{
			ObjectSettings _settings = this._xmlHandle.GetObjectSettings( _dbo );
			string _retStr = this._xmlHandle.GetObjectsXml( _dbo, _settings );
			if ( _retStr == null ) {
				DbTask _task = this.DdlBuilder.CreateObjectTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
				_task.doWork();
			}
			return _retStr;
		}	//	FetchObjectText

		public void ExecuteDdlByName( ObjectType _dbo, ObjectSettings _settings, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			this.ExecuteDdlStatement( _dbo, _settings );
		}	//	ExecuteDdlByName

		/// <summary>
		/// Runs the object task without waiting and returns nothing; any output arrives through
		/// processTaskOutput.
		/// </summary>
		public void ExecuteDdlStatement( ObjectType _dbo, ObjectSettings _settings )
		{
			DbTask _task = this.DdlBuilder.CreateObjectTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
			_task.doWork();
		}	//	ExecuteDdlStatement

		public string ResolveObjectByNames( ObjectType _dbo, string _objSchema, string _objName, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.GetObjectTextByName( _dbo, _objSchema, _objName );
		}	//	ResolveObjectByNames

		/// <summary>
		/// Asks the server by schema and name, without checking the cache. Every non-empty DataSet
		/// is processed into the cache, and the name from the last useful one wins. Exceptions or
		/// server errors give null.
		/// </summary>
		public string GetObjectTextByName( ObjectType _dbo, string _objSchema, string _objName )
		{
			string _retStr = null;
			string _err = null;
			try {
				DbTask _task = this.DdlBuilder.CreateNamedObjectTask( _dbo, _objSchema, _objName, this, this.TaskRunner, this.CurrentConnection );
				ArrayList _results = _task.doWork( out _err );
				if ( !StringHelper.IsNotEmpty( _err ) ) {
					if ( _results != null && _results.Count != 0 ) {
						foreach ( DataSet _ds in _results ) {
							if ( _ds == null || _ds.Tables.Count == 0 ) {
								continue;
							}
							DbObjectInfo _info = this._xmlHandle.ProcessResult( _task, _ds );
							if ( _info != null && _info.Name != null && _info.Name.Length != 0 ) {
								_retStr = _info.Name;
							}
						}	// foreach
					}
				}
			}
			catch ( Exception ) {
			}
			return _retStr;
		}	//	GetObjectTextByName

		public void ApplyObject( ObjectType _dbo, ObjectSettings _settings, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			this.ApplyObjectStatements( _dbo, _settings );
		}	//	ApplyObject

		/// <summary>
		/// Batches the object task before the DDL task, leaving out either one the factory did not
		/// build. Nothing runs when neither was built.
		/// </summary>
		public void ApplyObjectStatements( ObjectType _dbo, ObjectSettings _settings )
		{
			DbTask _objTask = this.DdlBuilder.CreateObjectTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
			DbTask _ddlTask = this.DdlBuilder.CreateDdlTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
			ArrayList _tasks = new ArrayList();
			if ( _objTask != null ) {
				_tasks.Add( _objTask );
			}
			if ( _ddlTask != null ) {
				_tasks.Add( _ddlTask );
			}
			if ( _tasks.Count == 0 ) {
				return;
			}
			DbTask _batch = this.DdlBuilder.CreateBatchTask( _tasks, this, this.TaskRunner );
			_batch.doWork();
		}	//	ApplyObjectStatements

		public void PublishObject( ObjectType _dbo, ObjectSettings _settings, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			this.PublishObjectStatements( _dbo, _settings );
		}	//	PublishObject

		/// <summary>
		/// Does exactly what ApplyObjectStatements does.
		/// </summary>
		public void PublishObjectStatements( ObjectType _dbo, ObjectSettings _settings )
		{
			this.ApplyObjectStatements( _dbo, _settings );
		}	//	PublishObjectStatements

		public void DropObjectByName( string _objSchema, string _objName, ObjectType _objType, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			this.DropObjectInstances( _objSchema, _objName, _objType );
		}	//	DropObjectByName

		/// <summary>
		/// Batches the drop before the named-object task so that both run as one unit. Nothing runs
		/// when the factory built neither.
		/// </summary>
		public void DropObjectInstances( string _objSchema, string _objName, ObjectType _objType )
		{
			DbTask _dropTask = this.DdlBuilder.CreateDropTask( _objType, _objSchema, _objName, this, this.TaskRunner, this.CurrentConnection );
			DbTask _objTask = this.DdlBuilder.CreateNamedObjectTask( _objType, _objSchema, _objName, this, this.TaskRunner, this.CurrentConnection );
			ArrayList _tasks = new ArrayList();
			if ( _dropTask != null ) {
				_tasks.Add( _dropTask );
			}
			if ( _objTask != null ) {
				_tasks.Add( _objTask );
			}
			if ( _tasks.Count == 0 ) {
				return;
			}
			DbTask _batch = this.DdlBuilder.CreateBatchTask( _tasks, this, this.TaskRunner );
			_batch.doWork();
		}	//	DropObjectInstances

		/// <summary>
		/// Uses the drop-task overload that also takes a specific name. A missing task or any
		/// exception ends the call silently.
		/// </summary>
		public void DropObjectInstance( string _objSchema, string _objName, ObjectType _objType, string connName, string _specificName )
		{
			try {
				this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
				DbTask _dropTask = this.DdlBuilder.CreateDropTask( _objType, _objSchema, _objName, _specificName, this, this.TaskRunner, this.CurrentConnection );
				if ( _dropTask == null ) {
					return;
				}
				_dropTask.doWork();
			}
			catch ( Exception ) {
			}
		}	//	DropObjectInstance

		/// <summary>
		/// TryDropObject.
		/// drops the object at the server and, if that went well,
		/// updates the xml cache. returns true if the server reported an error.
		/// </summary>
		public bool TryDropObject( string _objSchema, string _objName, ObjectType _objType, string connName, DbPlatformName platform )
		{
			// Stays false unless the server reports an error, so false also covers object types
			// that are never sent to the server.
			bool _failed = false;
			string _sqlText = null;
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );

			switch ( _objType ) {
				case ObjectType.PROCEDURE:
					// Procedures and functions are dropped by specific name on every platform
					// except DB2_ZOS, which gets the plain form.
					_sqlText = ( platform != DbPlatformName.DB2_ZOS ) ? "drop specific procedure " : "drop procedure ";
					break;
				case ObjectType.TABLE:
					_sqlText = "drop table ";
					break;
				case ObjectType.VIEW:
					_sqlText = "drop view ";
					break;
				case ObjectType.TRIGGER:
				// Indexes and triggers build no statement here, so the method returns false
				// without contacting the server; DropIndexOrTrigger handles them.
				case ObjectType.INDEX:
					break;
				case ObjectType.FUNCTION:
					_sqlText = ( platform != DbPlatformName.DB2_ZOS ) ? "drop specific function " : "drop function ";
					break;
				default:
					// A DATABASE entry only updates the cache node, with null schema and name, and
					// then also returns false without any SQL.
					if ( _objType == ObjectType.DATABASE ) {
						this._xmlHandle.UpdateObjectNode( null, null, _objType, connName );
					}
					break;
			}

			if ( _sqlText == null || _sqlText.Length == 0 ) {
				return _failed;
			}

			string _schema = _objSchema;
			string _name = _objName;
			// The resolved names go into the SQL, but the cache update below uses the names
			// exactly as the caller passed them.
			ConnectionNameResolver.Resolve( ref _schema );
			ConnectionNameResolver.Resolve( ref _name );
			if ( platform != DbPlatformName.DB2_ZOS ) {
				_sqlText = _sqlText + _schema + "." + _name;
			}
			else {
				// On DB2_ZOS both parts are trimmed, so padded catalog names produce no spaces
				// inside the qualified name.
				_sqlText = _sqlText + _schema.Trim() + "." + _name.Trim();
			}

			string _err = null;
			DbTask _task = this.DdlBuilder.CreateCommandTask( _sqlText, "", null, this.TaskRunner, this.CurrentConnection );
			// The cache node is updated only when the server returns no error text; on failure the
			// cache is left as it was and true is returned.
			_task.doWork( out _err );
			if ( _err == null || _err.Length == 0 ) {
				this._xmlHandle.UpdateObjectNode( _objSchema, _objName, _objType, connName );
				return _failed;
			}
			_failed = true;
			return _failed;
		}	//	TryDropObject

		public void DropNamedObject( string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			// Passes null schema and name with the DATABASE type, the same cache update
			// TryDropObject makes for that type.
			this._xmlHandle.UpdateObjectNode( null, null, ObjectType.DATABASE, connName );
		}	//	DropNamedObject

		public void GenerateObjectScript( string _objSchema, string _objName, ObjectType _objType, string connName, DbPlatformName platform, IntPtr _parent, bool _cacheOnly )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			// With _cacheOnly, only the cache node is updated and no script task is created.
			if ( _cacheOnly ) {
				this._xmlHandle.UpdateObjectNode( _objSchema, _objName, _objType, connName );
				return;
			}
			DbTask _task = this.DdlBuilder.CreateScriptTask( _objSchema, _objName, _objType, connName, platform, _parent, "", null, this.TaskRunner, this.CurrentConnection );
			_task.doWork();
		}	//	GenerateObjectScript

		public void Reset( string connName )
		{
		}	//	Reset

		public string ResolveObjectWithFlags( ObjectType _dbo, string _objSchema, string _objName, string connName, bool _cacheOnly, bool _waitResult )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.ResolveObjectSql( _dbo, _objSchema, _objName, _cacheOnly, _waitResult );
		}	//	ResolveObjectWithFlags

		public string ResolveObjectSql( ObjectType _dbo, string _objSchema, string _objName, bool _cacheOnly, bool _waitResult )
		{
			// Reads the column XML of the object for the current connection; the rest follows
			// LoadObjectText, but builds a named-object task instead.
			string _retStr = this._xmlHandle.GetColumnsXml( _dbo, _objSchema, _objName, this.CurrentConnection );
			if ( _retStr != null || _cacheOnly ) {
				return _retStr;
			}

			DbTask _task = this.DdlBuilder.CreateNamedObjectTask( _dbo, _objSchema, _objName, this, this.TaskRunner, this.CurrentConnection );
			if ( !_waitResult ) {
				_task.doWork();
				return _retStr;
			}

			string _err = null;
			ArrayList _results = _task.doWork( out _err );
			if ( _err != null && _err.Length != 0 ) {
				_retStr = _err;
			}
			else if ( _results != null && _results.Count != 0 ) {
				DataSet _ds = (DataSet)_results[0];
				if ( _ds != null && _ds.Tables.Count != 0 ) {
					DbObjectInfo _info = this._xmlHandle.ProcessResult( _task, _ds );
					if ( _info != null && _info.Name != null && _info.Name.Length != 0 ) {
						_retStr = _info.Name;
					}
				}
			}
			return _retStr;
		}	//	ResolveObjectSql

		public string ResolveNamedObject( ObjectType _dbo, ObjectSettings _settings, string connName, bool _cacheOnly, bool _waitResult )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.ResolveObjectByBinding( _dbo, _settings, _cacheOnly, _waitResult );
		}	//	ResolveNamedObject

		public ArrayList GetConnections( out string connectionNames )
		{
			// Cleared first so the out parameter is always assigned, even though the cache call
			// assigns it again.
			connectionNames = null;
			return this._xmlHandle.GetConnectionsAndNames( out connectionNames );
		}	//	GetConnections

		public string ResolveObjectByBinding( ObjectType _dbo, ObjectSettings _settings, bool _cacheOnly, bool _waitResult )
		{
			string _retStr = null;
			// Never reads the cache, so _cacheOnly always yields null. Otherwise it builds a DDL
			// task and handles waiting exactly as LoadObjectText does.
			if ( _cacheOnly ) {
				return _retStr;
			}

			DbTask _task = this.DdlBuilder.CreateDdlTask( _dbo, _settings, this, this.TaskRunner, this.CurrentConnection );
			if ( !_waitResult ) {
				_task.doWork();
				return _retStr;
			}

			string _err = null;
			ArrayList _results = _task.doWork( out _err );
			if ( _err != null && _err.Length != 0 ) {
				_retStr = _err;
			}
			else if ( _results != null && _results.Count != 0 ) {
				DataSet _ds = (DataSet)_results[0];
				if ( _ds != null && _ds.Tables.Count != 0 ) {
					DbObjectInfo _info = this._xmlHandle.ProcessResult( _task, _ds );
					if ( _info != null && _info.Name != null && _info.Name.Length != 0 ) {
						_retStr = _info.Name;
					}
				}
			}
			return _retStr;
		}	//	ResolveObjectByBinding

		public string RunObjectQuery( ObjectType _dbo, string _objSchema, string _objName, string _alasName, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.RunObjectQueryChecked( _dbo, _objSchema, _objName, _alasName );
		}	//	RunObjectQuery

		public string RunObjectQueryChecked( ObjectType _dbo, string _objSchema, string _objName, string _alasName )
		{
			// An empty string from the cache counts as a miss. On a miss the query task starts
			// without waiting and the empty or null cache value is returned.
			string _retStr = this._xmlHandle.GetObjectXmlByName( _dbo, _objSchema, _objName, this.CurrentConnection );
			if ( _retStr == null || _retStr.Length == 0 ) {
				DbTask _task = this.DdlBuilder.CreateQueryTask( _dbo, _objSchema, _objName, _alasName, this, this.TaskRunner, this.CurrentConnection );
				_task.doWork();
			}
			return _retStr;
		}	//	RunObjectQueryChecked

		public string ResolveAndSave( ObjectType _dbo, string _objSchema, string _objName, string _alasName, string connName, out string _strErr )
		{
			_strErr = null;
			// Cache lookup and platform come from the connection parsed from connName, or from the
			// current name when it is empty, but the query task runs on CurrentConnection, which
			// this method does not change.
			ConnectionSettings _conn = this.ParseConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			string _retStr = this._xmlHandle.GetObjectXmlByName( _dbo, _objSchema, _objName, _conn );
			if ( _retStr == null || _retStr.Length == 0 ) {
				DbTask _task = this.DdlBuilder.CreateQueryTask( _dbo, _objSchema, _objName, this, this.TaskRunner, this.CurrentConnection );
				ArrayList _results = _task.doWork( out _strErr );
				if ( !StringHelper.IsNotEmpty( _strErr ) ) {
					if ( _results != null && _results.Count != 0 ) {
						// Only the first result set is saved, tagged with the object type,
						// platform, schema, name and alias; its return value becomes the result.
						_retStr = this._xmlHandle.SaveObjectResult( (DataSet)_results[0], _dbo, _conn.GetPlatformName(), _objSchema, _objName, _alasName );
					}
				}
			}
			return _retStr;
		}	//	ResolveAndSave

		public string ResolveObjectOutput( ObjectType _dbo, string _objSchema, string _alasName, string _objName, string connName, out string _strErr )
		{
			string _retStr = null;
			_strErr = null;
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );

			// Tries the cache first. If that gives nothing, it waits for the server; error text
			// from that call is non-empty too, so it also leads on to ResolveAndSave.
			string _xmlString = this.ResolveObjectWithFlags( _dbo, _objSchema, _objName, connName, true, false );
			if ( !StringHelper.IsNotEmpty( _xmlString ) ) {
				_xmlString = this.ResolveObjectWithFlags( _dbo, _objSchema, _objName, connName, false, true );
			}
			if ( StringHelper.IsNotEmpty( _xmlString ) ) {
				_retStr = this.ResolveAndSave( _dbo, _objSchema, _objName, _alasName, connName, out _strErr );
			}
			return _retStr;
		}	//	ResolveObjectOutput

		public XmlNode FindNode( string _path )
		{
			return this._xmlHandle.FindCacheNode( _path );
		}	//	FindNode

		public string ResolveObjectPath( ObjectType _dbo, string _objSchema, string _objName, bool _waitResult, string connName, string _options )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.ResolveObjectFromStore( _dbo, _objSchema, _objName, _waitResult, _options );
		}	//	ResolveObjectPath

		/// <summary>
		/// ResolveObjectFromStore.
		/// reads the DDL of a table or view from the xml cache; if it is not
		/// there, the DDL is extracted from the server.
		/// </summary>
		public string ResolveObjectFromStore( ObjectType _dbo, string _objSchema, string _objName, bool _waitResult, string _options )
		{
			// Returns the cached DDL when present; only a cache miss reaches the command building
			// below.
			string _retStr = this._xmlHandle.GetObjectDdl( _dbo, _objSchema, _objName, this.CurrentConnection, _options );
			if ( _retStr != null && _retStr.Length != 0 ) {
				return _retStr;
			}

			// Name of the DB2 export utility that the export task will run.
			string _utility = DB2Utils.db2look.ToString();
			string _args = "";
			string _name = _objName;

			// escape backslashes that are followed by a quote or another backslash
			int _pos = -1;
			int _start = 0;
			// Escapes a backslash that ends the name or is followed by a quote or another
			// backslash. Example: x\"y becomes x\\"y, and the quote step below makes it x\\\"y.
			while ( ( _pos = _name.IndexOf( '\\', _start ) ) >= 0 ) {
				// A trailing backslash is doubled; the new start then points past the end of the
				// string, so the next search ends the loop.
				if ( _pos + 1 == _name.Length ) {
					_name = _name.Insert( _pos, "\\" );
					_start = _pos + 2;
					continue;
				}
				string _next = _name.Substring( _pos + 1, 1 );
				if ( _next == null || _next.Length == 0 ) {
					_start = _pos + 1;
				}
				else if ( string.Compare( _next, "\"", true ) == 0 || string.Compare( _next, "\\", true ) == 0 ) {
					_name = _name.Insert( _pos, "\\" );
					// Moves past the inserted backslash so the search resumes on the character
					// after the original one.
					_start = _pos + 2;
				}
				else {
					_start = _pos + 1;
				}
			}	// while

			// double single quotes
			_start = 0;
			// Doubles each single quote and skips the pair, so O'Neil becomes O''Neil.
			while ( ( _pos = _name.IndexOf( '\'', _start ) ) >= 0 ) {
				_name = _name.Insert( _pos, "'" );
				_start = _pos + 2;
			}	// while

			// escape double quotes
			_start = 0;
			// Puts a backslash before every double quote, including ones the first loop already
			// escaped.
			while ( ( _pos = _name.IndexOf( '"', _start ) ) >= 0 ) {
				_name = _name.Insert( _pos, "\\" );
				_start = _pos + 2;
			}	// while

			if ( _dbo == ObjectType.TABLE ) {
				// The table name is wrapped in escaped double quotes and its schema is passed
				// separately. A view gets no schema argument, and any other object type leaves the
				// arguments empty.
				_args = " -d " + this.CurrentConnection.GetDatabase() + " -t \\\"" + _name + "\\\" -z " + _objSchema + " -a -e -l -x -c ";
			}
			else if ( _dbo == ObjectType.VIEW ) {
				_args = " -d " + this.CurrentConnection.GetDatabase() + " -v \\\"" + _name + "\\\" -a -e -l -x -c ";
			}

			string _terminator = null;
			// Adds the user's statement terminator only when one is stored and it is not empty.
			if ( UserOptionsStore.GetStatementTerminator( ref _terminator ) && StringHelper.IsNotEmpty( _terminator ) ) {
				_args = _args + " -td " + _terminator;
			}

			// Output label handed to the export task; the waiting branch below then matches the
			// other resolve methods.
			string _output = "DDLOUTPUT";
			DbTask _task = this.DdlBuilder.CreateDdlExportTask( _dbo, _objSchema, _objName, this, this.TaskRunner, this.CurrentConnection, _utility, _args, _output, _options );
			if ( !_waitResult ) {
				_task.doWork();
				return _retStr;
			}

			string _err = null;
			ArrayList _results = _task.doWork( out _err );
			if ( _err != null && _err.Length != 0 ) {
				_retStr = _err;
			}
			else if ( _results != null && _results.Count != 0 ) {
				DataSet _ds = (DataSet)_results[0];
				if ( _ds != null && _ds.Tables.Count != 0 ) {
					DbObjectInfo _info = this._xmlHandle.ProcessResult( _task, _ds );
					if ( _info != null && _info.Name != null && _info.Name.Length != 0 ) {
						_retStr = _info.Name;
					}
				}
			}
			return _retStr;
		}	//	ResolveObjectFromStore

		/// <summary>
		/// Mode 0 with _useCache returns the cached output and never runs anything, and without
		/// _useCache it always submits. Mode 1 submits only when the cache gives nothing. Any other
		/// mode does nothing and returns null.
		/// </summary>
		public string RunCommandOnHost( TaskHandler _listener, int _mode, string _command, bool _useCache, out bool _submitted )
		{
			string _retStr = null;
			_submitted = false;
			if ( _mode == 0 ) {
				if ( _useCache ) {
					_retStr = this._xmlHandle.GetCommandOutput( _mode, _command );
					return _retStr;
				}
				DbTask _task = this.DdlBuilder.CreateHostTask( _mode, _command, this, this.TaskRunner );
				// The caller's listener is attached to the task in addition to this manager.
				_task.setListener( _listener );
				_task.doWork();
				_submitted = true;
			}
			else if ( _mode == 1 ) {
				if ( _useCache ) {
					_retStr = this._xmlHandle.GetCommandOutput( _mode, _command );
				}
				if ( _retStr == null || _retStr.Length == 0 ) {
					DbTask _task = this.DdlBuilder.CreateHostTask( _mode, _command, this, this.TaskRunner );
					_task.setListener( _listener );
					_task.doWork();
					_submitted = true;
				}
			}
			return _retStr;
		}	//	RunCommandOnHost

		public string ReadConfig( string connName )
		{
			// Returns the stored connection options as XML.
			return this._xmlHandle.GetConnectionOptionsXml( connName );
		}	//	ReadConfig

		public bool HasEntry( string connName, string _options )
		{
			// Returns the result of writing the options to the named connection's entry.
			return this._xmlHandle.UpdateConnectionOptions( connName, _options );
		}	//	HasEntry

		public ConnectionSettings GetCurrentConnection()
		{
			// Returns a fresh parse of the current connection from the cache rather than the
			// CurrentConnection field.
			return this.ParseConnection( this.CurrentConnectionName );
		}	//	GetCurrentConnection

		/// <summary>
		/// Null for an empty name; otherwise whatever the cache lookup returns through its out
		/// parameter, which may also be null.
		/// </summary>
		public ConnectionSettings ParseConnection( string connName )
		{
			if ( connName == null || connName.Length == 0 ) {
				return null;
			}
			ConnectionSettings _conn;
			this._xmlHandle.LoadConnection( connName, out _conn );
			return _conn;
		}	//	ParseConnection

		public string QueryStore( string connName, bool _withObjects )
		{
			if ( connName == null || connName.Length == 0 ) {
				return null;
			}
			// Exports the named connection's XML, with or without its object definitions depending
			// on _withObjects.
			return this._xmlHandle.ExportConnectionXml( connName, _withObjects );
		}	//	QueryStore

		public string BuildConnectionString( string connName )
		{
			if ( connName == null || connName.Length == 0 ) {
				return null;
			}
			ConnectionSettings _conn = this.ParseConnection( connName );
			if ( _conn == null ) {
				return null;
			}
			// The values are joined as they are, with no quoting; a name that is empty or not in
			// the cache gives null.
			return "database=" + _conn.GetDatabase() + ";user id=" + _conn.GetUserId() + ";password=" + _conn.GetPassword();
		}	//	BuildConnectionString

		public void DeleteConnection( ConnectionSettings _conn )
		{
			if ( _conn == null ) {
				return;
			}
			// Null settings are ignored; otherwise they are passed to UpdateConnectionXml.
			this._xmlHandle.UpdateConnectionXml( _conn );
		}	//	DeleteConnection

		public string FindInDocument( string connName, ConnectionSettings _conn )
		{
			string _retStr = null;
			if ( _conn != null && connName != null && connName.Length != 0 ) {
				// Returns null unless both the name and the settings are given; otherwise it
				// returns what SaveConnectionXml gives back.
				_retStr = this._xmlHandle.SaveConnectionXml( connName, _conn );
			}
			return _retStr;
		}	//	FindInDocument

		public ObjectSettings LoadCurrentObject( ObjectType _dbo )
		{
			return this.LoadObject( _dbo, this.CurrentConnectionName );
		}	//	LoadCurrentObject

		public ObjectSettings LoadObject( ObjectType _dbo, string connName )
		{
			if ( connName == null || connName.Length == 0 ) {
				return null;
			}
			// Selecting the connection here is a side effect: it also changes the current
			// connection for later calls on this manager.
			this.SelectConnection( connName );
			ObjectSettings _settings = null;
			_settings = this._xmlHandle.GetObjectSettings( _dbo );
			return _settings;
		}	//	LoadObject

		public void SaveObject( ObjectType _dbo, ObjectSettings _settings )
		{
			this.SaveObjectTo( _dbo, _settings, this.CurrentConnectionName );
		}	//	SaveObject

		public void SaveObjectTo( ObjectType _dbo, ObjectSettings _settings, string connName )
		{
			if ( connName == null || connName.Length == 0 || _settings == null ) {
				return;
			}
			// Also switches the current connection before the object node for this type is
			// replaced with the given settings.
			this.SelectConnection( connName );
			this._xmlHandle.ReplaceObjectNode( _dbo, _settings );
		}	//	SaveObjectTo

		public string GetObjectSql( ConnectionSettings _conn, ObjectSettings _settings )
		{
			return this._xmlHandle.GetObjectXml( _conn, _settings );
		}	//	GetObjectSql

		public void ForgetConnection( string connName )
		{
			if ( connName != null && connName.Length != 0 ) {
				// Selects the connection before removing it, so afterwards the current fields
				// still refer to the removed connection.
				this.SelectConnection( connName );
				this._xmlHandle.RemoveConnection( connName );
			}
		}	//	ForgetConnection

		public void SetConnectionValue( string connName, string _newName )
		{
			// Renames the connection entry in the cache from connName to _newName.
			this._xmlHandle.SetConnectionName( connName, _newName );
		}	//	SetConnectionValue

		public string GetStoreName()
		{
			return this._xmlHandle.GetCacheXml();
		}	//	GetStoreName

		public ArrayList ListConnections()
		{
			return this._xmlHandle.GetConnectionList();
		}	//	ListConnections

		public ArrayList ListRoutines()
		{
			return this._xmlHandle.GetRoutineList();
		}	//	ListRoutines

		public bool FindObjects( string connName, string _objSchema, DbObjectType[] _types, out ArrayList _found )
		{
			// These four searches pass straight through to the cache, which fills _found and
			// reports success.
			return this._xmlHandle.FindObjects( connName, _objSchema, _types, out _found );
		}	//	FindObjects

		public bool FindObjectsByType( string connName, string _objSchema, DbObjectType[] _types, out ArrayList _found )
		{
			return this._xmlHandle.FindObjectsByType( connName, _objSchema, _types, out _found );
		}	//	FindObjectsByType

		public bool FindObjectsInSchema( string connName, string _objSchema, string _objName, DbObjectType[] _types, out ArrayList _found )
		{
			return this._xmlHandle.FindObjectsInSchema( connName, _objSchema, _objName, _types, out _found );
		}	//	FindObjectsInSchema

		public bool FindRoutines( string connName, string _objSchema, RoutineType[] _types, out ArrayList _found )
		{
			return this._xmlHandle.FindRoutines( connName, _objSchema, _types, out _found );
		}	//	FindRoutines

		/// <summary>
		/// Static helpers that read and write the shared document directly, with no connection
		/// selected.
		/// </summary>
		public static bool TryGetName( string _path, string _attribute, out string _value )
		{
			_value = null;
			return XmlHelper.ReadValue( _path, _attribute, CacheManager.cacheDocument, ref _value );
		}	//	TryGetName

		public static bool TryGetValue( string _path, out string _value )
		{
			_value = null;
			return XmlHelper.ReadValue( _path, CacheManager.cacheDocument, out _value );
		}	//	TryGetValue

		public static bool UpdateEntry( string _path, string _attribute, string _value )
		{
			// The document is passed by reference, so the helper is able to replace the shared
			// document itself.
			return XmlHelper.WriteValue( _path, _attribute, _value, ref CacheManager.cacheDocument );
		}	//	UpdateEntry

		public static bool TryUpdate( string _path, string _value )
		{
			return XmlHelper.WriteValue( _path, _value, ref CacheManager.cacheDocument );
		}	//	TryUpdate

		/// <summary>
		/// callback function,
		/// a task calls this when it has added a result set.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="_newRS"></param>
		/// <returns></returns>
		public override bool processTaskOutput (object sender, TaskResult _newRS)
		{			
			// Every call is bracketed by Begin and End in the trace log, with the raw result set
			// XML logged in between.
			svrLog.Begin("TaskResultSetAdded", TraceLog.EnumMessages.L_DEBUG, 1, "Model.cs", 10);
			DbObjectInfo _rs = null;
			if ( _newRS.rs != null ) {
				svrLog.Add(15, _newRS.rs.GetXml());
				// The sender is cast to DbTask, so this callback expects to be invoked only by
				// tasks.
				_rs = this._xmlHandle.ProcessResult( (DbTask)sender, _newRS.rs);	
			}

			// Listeners are notified even when no result set arrived, in which case they receive
			// null.
			this.RaiseResultSetAdded( _rs );

			svrLog.End(20, 0);

			// Always reports the output as handled.
			return true;
		}	//	processTaskOutput


		/// <summary>
		/// RaiseResultSetAdded
		/// </summary>
		/// <param name="_rs"></param>
		public virtual void RaiseResultSetAdded( DbObjectInfo _rs ) {
			// Does nothing when no listener is subscribed; an override can change how listeners
			// are notified.
			if ( ResultSetAdded != null ) {
				ResultSetAdded( this, _rs );
			}
		}	//	RaiseResultSetAdded


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_cmds"></param>
		/// <param name="_dbname"></param>
		/// <returns></returns>
		public string RunCommand( string _cmds, string _dbname, TaskHandler sessionTask ) 
		{
			// Stays empty, so this method always returns an empty string and any task output goes
			// to sessionTask.
			string strCollectRs = "";
			try {
				DbTask _task;
				_task = this.DdlBuilder.CreateCommandTask( _cmds, _dbname, sessionTask, this.TaskRunner, this.CurrentConnection );
				_task.doWork();
			}
			catch ( Exception ) {
			}
			return strCollectRs;
		}	//	RunCommand


		/// <summary>
		/// 
		/// </summary>
		/// <param name="_cmds"></param>
		/// <param name="_dbname"></param>
		/// <param name="_strErr"></param>
		public void RunCommandOutputOnly( string _cmds, string _dbname, TaskHandler sessionTask, out string _strErr ) 
		{
			// Starts as empty so callers get no error text when the task is missing; an exception
			// puts its message here.
			_strErr = "";
			try {
				DbTask _task;
				_task = this.DdlBuilder.CreateCommandTask( _cmds, _dbname, sessionTask, this.TaskRunner, this.CurrentConnection );
				if ( _task != null ) {
					_task.doWork( out _strErr );
				}
			}
			catch ( Exception e ) {
				_strErr = e.Message;
			}
		}	//	RunCommandOutputOnly

		/// <summary>
		/// DropIndexOrTrigger.
		/// drops an index or a trigger at the server and moves its node
		/// in the xml cache. returns true if it failed.
		/// </summary>
		public bool DropIndexOrTrigger( string _objSchema, string _objName, ObjectType _objType, ObjectType _parentType, string connName, string _tableName, string _tableSchema )
		{
			// True for a missing task, a server error or any exception. Other object types build
			// no SQL and return false.
			bool _failed = false;
			string _sqlText = null;
			try {
				this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );

				switch ( _objType ) {
					case ObjectType.INDEX:
						_sqlText = "drop index ";
						break;
					case ObjectType.TRIGGER:
						_sqlText = "drop trigger ";
						break;
				}

				if ( _sqlText != null && _sqlText.Length != 0 ) {
					string _schema = _objSchema;
					string _name = _objName;
					ConnectionNameResolver.Resolve( ref _schema );
					ConnectionNameResolver.Resolve( ref _name );
					// Built from the resolved names, with no z/OS trimming; the cache move below
					// uses the original names.
					_sqlText = _sqlText + _schema + "." + _name;

					DbTask _task = this.DdlBuilder.CreateCommandTask( _sqlText, "", null, this.TaskRunner, this.CurrentConnection );
					if ( _task == null ) {
						_failed = true;
						return _failed;
					}

					string _err = null;
					_task.doWork( out _err );
					if ( _err == null || _err.Length == 0 ) {
						// On success, the node is moved in the cache using the parent type and the
						// owning table's schema and name.
						this._xmlHandle.MoveObjectNode( _objSchema, _objName, _objType, _parentType, this.CurrentConnection, _tableSchema, _tableName );
					}
					else {
						_failed = true;
					}
				}
			}
			catch ( Exception ) {
				_failed = true;
			}
			return _failed;
		}	//	DropIndexOrTrigger

		public string ResolveDependentObject( ObjectType _dbo, ObjectType _assembleType, string _objSchema, string _objName, ObjectSettings _settings, string _nodeName, string connName )
		{
			this.SelectConnection( ( connName == null || connName.Length == 0 ) ? this.CurrentConnectionName : connName );
			return this.ResolveDependentObjectNamed( _dbo, _assembleType, _objSchema, _objName, _settings, _nodeName );
		}	//	ResolveDependentObject

		public string ResolveDependentObjectNamed( ObjectType _dbo, ObjectType _assembleType, string _objSchema, string _objName, ObjectSettings _settings, string _nodeName )
		{
			// Looks for the named child node in the cache first and goes to the server only when
			// it is missing or empty.
			string _xmlString = this._xmlHandle.GetNodeXml( _dbo, _settings, _nodeName );
			if ( _xmlString == null || _xmlString.Length == 0 ) {
				_xmlString = this.ApplyDependentObject( _dbo, _assembleType, _objSchema, _objName, _settings, this.CurrentConnectionName );
			}
			return _xmlString;
		}	//	ResolveDependentObjectNamed

		public string ApplyDependentObject( ObjectType _dbo, ObjectType _assembleType, string _objSchema, string _objName, ObjectSettings _settings, string connName )
		{
			string _retStr = null;
			try {
				// Uses the factory overload that also takes the assemble type, schema and name.
				// Exceptions are swallowed and give null.
				DbTask _task = this.DdlBuilder.CreateObjectTask( _dbo, _assembleType, _objSchema, _objName, _settings, this, this.TaskRunner, this.CurrentConnection );
				string _err = null;
				if ( _task == null ) {
					return _retStr;
				}

				ArrayList _results = _task.doWork( out _err );
				if ( _err != null && _err.Length != 0 ) {
					_retStr = _err;
				}
				else if ( _results != null && _results.Count != 0 ) {
					DataSet _ds = (DataSet)_results[0];
					if ( _ds != null && _ds.Tables.Count != 0 ) {
						DbObjectInfo _info = this._xmlHandle.ProcessResult( _task, _ds );
						if ( _info != null && _info.Name != null && _info.Name.Length != 0 ) {
							_retStr = _info.Name;
						}
					}
				}
			}
			catch ( Exception ) {
			}
			return _retStr;
		}	//	ApplyDependentObject

		public void SaveDocumentToFile( string _suffix )
		{
			// Writes to a relative file name, so the file lands in the current working directory;
			// for example, the suffix _bak gives xml_bak.xml.
			CacheManager.cacheDocument.Save( "xml" + _suffix + ".xml" );
		}	//	SaveDocumentToFile

		/// <summary>
		/// FindConnectionNode.
		/// looks for the connection of a database; alias and user id
		/// must match, or be empty on both sides.
		/// </summary>
		public bool FindConnectionNode( string _alias, string _dbName, string _userId, out ConnectionSettings _conn, out string _xmlText )
		{
			_conn = null;
			_xmlText = null;
			bool _found = false;
			try {
				ArrayList _connections = this.ListConnections();
				foreach ( ConnectionSettings _curConn in _connections ) {
					// A connection is skipped when either side lacks a database name. Database
					// names match case-insensitively.
					if ( !StringHelper.IsNotEmpty( _dbName ) || !StringHelper.IsNotEmpty( _curConn.GetDatabase() ) ) {
						continue;
					}
					if ( string.Compare( _dbName, _curConn.GetDatabase(), true ) != 0 ) {
						continue;
					}

					bool _aliasMatch;
					// Alias and user id each match when both sides are empty or both are equal
					// ignoring case. For example, an empty alias never matches a stored alias of
					// SAMPLE.
					if ( StringHelper.IsNotEmpty( _alias ) ) {
						_aliasMatch = StringHelper.IsNotEmpty( _curConn.GetAlias() ) && string.Compare( _alias, _curConn.GetAlias(), true ) == 0;
					}
					else {
						_aliasMatch = !StringHelper.IsNotEmpty( _curConn.GetAlias() );
					}

					bool _userMatch;
					if ( StringHelper.IsNotEmpty( _userId ) ) {
						_userMatch = StringHelper.IsNotEmpty( _curConn.GetUserId() ) && string.Compare( _userId, _curConn.GetUserId(), true ) == 0;
					}
					else {
						_userMatch = !StringHelper.IsNotEmpty( _curConn.GetUserId() );
					}

					if ( !_aliasMatch || !_userMatch ) {
						continue;
					}

					// Serializes the first matching connection into a fresh document, so the
					// shared cache is not changed. A match whose element comes out empty is
					// skipped and the search goes on.
					XmlDocument _doc = new XmlDocument();
					XmlNode _node = _doc.CreateElement( CacheElem.DATACONNECTION.ToString() );
					CatalogNodeReader.FillConnectionNode( _doc, _curConn, ref _node );
					if ( _node != null && StringHelper.IsNotEmpty( _node.OuterXml ) ) {
						_xmlText = _node.OuterXml;
						_found = true;
						_conn = _curConn;
						break;
					}
				}	// foreach
			}
			catch {
				// Any exception reports not found; _conn is assigned only right before the loop
				// ends, so it is null in this case.
				_found = false;
			}
			return _found;
		}	//	FindConnectionNode

	}	//	DataConnectionManager
}
