using System;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.CommandManagement;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vpxml;
using IBM.Data.Tools.db2vpdll;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vdbg
{
	[GuidAttribute("e0d25059-42fc-4bcc-95c9-490bb050444d")]
	[ProgId("IBM.db2vdbgc.RIDTableHelper.2")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	[AutomationProxy(true)]
	public class RIDTableHelper : IRIDTableHelper, IRIDTableHelper2
	{
		const TraceWriter.TraceCategory CLS_TRACE = TraceWriter.TraceCategory.Debugger ;
		static TraceWriter ls = new TraceWriter( ) ;
		static TraceWriter srid = new TraceWriter( ) ;
		static TraceWriter GetRoutineSourceTrace        = new TraceWriter( );
		static TraceWriter GetFileNameAndLineRangeTrace = new TraceWriter( );
		static TraceWriter LookupRoutineByFileNameTrace = new TraceWriter( );
		static TraceWriter LookupSPByFileTrace          = new TraceWriter( );
		static TraceWriter LookupSPByCollectionTrace    = new TraceWriter( );
		const string CLS_FILENAME = "RIDTableHelper.cs" ;

		// cached connection used to optimize DB connections
		string connectionString;
		string providerName;
		private DbConnection connection;

		/// <summary>
		/// Creates an instance of RIDTableHelper.
		/// </summary>
		public RIDTableHelper()
		{
			ls.a(CLS_FILENAME, CLS_TRACE, 4, "RIDTableHelper.RIDTableHelper(...)", 1);
			ls.a(2, 0);
		}
		~RIDTableHelper()
		{
			if ( connection != null )
			{
				if ( connection.State == ConnectionState.Open )
				{
					connection.Close();
					connection = null;
				}
			}
		}

		#region IRIDTableHelper Members

		/// <summary>
		/// deprecated method, not supported any longer
		/// </summary>
		/// <returns>E_NOT_IMPLEMENTED</returns>
		[Obsolete("Use GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Name, string Specific,\tout string FileName, out uint StartLine, out uint EndLine)")]
		public uint GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Name, out string FileName, out uint StartLine, out uint EndLine)
		{			 
			srid.a(CLS_FILENAME, CLS_TRACE, 2, "RIDTableHelper.GetFileNameAndLineRangeByRoutine(...)", 3);
			srid.a(false, 4, "deprecated method, not supported any longer");
			FileName  = null;
			StartLine = 0;
			EndLine   = 0;
			uint retValue = 0x80000001;
			srid.a(5, (int)retValue);
			return retValue;
		}


		/// <summary>
		/// retrieve the file name and the set of line numbers that contain the source code of
		/// an already defined routine (only the declaration and the body must not be included).
		/// use IRIDReload to create it with these line numbers.
		/// </summary>
		/// <param name="ConnectionName">valid database connection name</param>
		/// <param name="Schema">valid schema</param>
		/// <param name="Name">valid name</param>
		/// <param name="Specific">specific name of the routine</param>
		/// <param name="FileName">delivered with the filename containing the source code of the routine</param>
		/// <param name="StartLine">start line in the supplied file name</param>
		/// <param name="EndLine">end line in the supplied file name</param>
		/// <returns>uint error code</returns>
		public uint GetFileNameAndLineRangeByRoutine(string ConnectionName, string Schema, string Name, string Specific,
			out string FileName, out uint StartLine, out uint EndLine)
		{			 
			GetFileNameAndLineRangeTrace.a(CLS_FILENAME, CLS_TRACE, 2, "RIDTableHelper.GetFileNameAndLineRangeByRoutine(...)", 6);

			uint retValue = 0;

			FileName  = "";
			StartLine = 0;
			EndLine   = 0;

			try
			{
				// resolve the connection string
				Model vscache = Model.createMaster();
				string connectionString = vscache.GetConnectionInfoString(ConnectionName);

				// need to correct the connection to support SSL connections for DB2 for i
				connectionString = DebuggerPackage.CorrectConnectionStringInConnectionXml(connectionString);

				DebuggingSettings ds = new DebuggingSettings();
				ds.setConnectionXml(connectionString);
				DbPlatformName platform;
				DbPlatformVersion version;
				ds.getPlatformNameAndVersion(out platform, out version);

				string connstr = ds.getConnectionString();
				string provider = ds.getProviderName();
				string source = (platform == DbPlatformName.DB2i) ? Name : Specific;
				retValue = ResolveRoutineSource(connstr, provider, Schema.Trim(), Name, source, out FileName, out StartLine, out EndLine);
			}
			catch (VSCacheException vse)
			{
				GetFileNameAndLineRangeTrace.c(0, vse.ToString());
				GetFileNameAndLineRangeTrace.a(0, 1);
				// couldn't resolve and open connection
				retValue = 1;
			}
			GetFileNameAndLineRangeTrace.a(0, 0);
			return retValue;
		}
		
		/// <summary>
		/// retrieve the file name and the set of line numbers that contain the source code of
		/// an already defined routine.
		/// 
		/// if only a connection string and a provider name are supplied, the internal connection
		/// is opened and cached for later calls.
		/// 
		/// use IRIDReload to create it with these line numbers.
		/// </summary>
		/// <param name="connectString">connection string</param>
		/// <param name="provider">provider name</param>
		/// <param name="schema">valid schema name</param>
		/// <param name="routineName">valid object name</param>
		/// <param name="routineId">routine identifier/sp name</param>
		/// <param name="sourceFileName">file containing the routine source</param>
		/// <param name="sourceStartLine">start line</param>
		/// <param name="sourceEndLine">end line</param>
		/// <returns>uint error code</returns>
		public uint ResolveRoutineSource(string connectString, string provider, string schema, string routineName, string routineId,
			out string sourceFileName, out uint sourceStartLine, out uint sourceEndLine)
		{			 
			uint retValue = 0;
			uint startLine = 1;
			uint endLine = 1;
			DbConnection ownConnection = null;

			GetRoutineSourceTrace.a(CLS_FILENAME, CLS_TRACE, 2, "RIDTableHelper.GetFileNameAndLineRangeByRoutine(...)", 6);
			sourceFileName = "";
			sourceStartLine = 0;
			sourceEndLine = 0;

			try
			{
				startLine = 1;
				endLine   = 1;

				// create object
				VSConnection cn = null;
				VSProviderFactory f = new VSProviderFactory( );
				VSProvider p = f.CreateProvider(provider);

				// check whether only the internal connection should be opened
				if ( connectString != null && connectString.Length > 0
					&& provider != null && provider.Length > 0
					&& (schema == null || schema.Length == 0)
					&& (routineName == null || routineName.Length == 0)
					&& (routineId == null || routineId.Length == 0) )
				{
					// create new connection
					GetRoutineSourceTrace.c(0, "RIDTableHelper: Creating new internal connection" );
					DbConnection newConnection = p.CreateDbConnection();
					newConnection.ConnectionString = connectString;
					newConnection.Open() ;

					// save connection
					this.connection = newConnection;
					connectionString = connectString;
					providerName = provider;
				}
				else
				{
					// check whether internal connection can be used
					if ( connection != null && connection.State == ConnectionState.Open 
						&& connectionString != null && connectionString == connectString 
						&& providerName != null && providerName == provider ) 
					{
						GetRoutineSourceTrace.c(0, "RIDTableHelper: Using cached internal connection" );
						cn = p.CreateConnection(connection) ;
					}
					else
					{
						// use own ADO .NET connection
						GetRoutineSourceTrace.c(0, "RIDTableHelper: Creating own internal connection" );
						ownConnection = p.CreateDbConnection();
						ownConnection.ConnectionString = connectString;
						ownConnection.Open() ;
						cn = p.CreateConnection(ownConnection) ;
					}

					// now retrieve source
					GetRoutineSourceTrace.c(0, "RIDTableHelper: Catalogs folder" );
					VSProc procsFolder = cn.ProceduresFolderProvider;
					GetRoutineSourceTrace.c(0, "RIDTableHelper: retrieving source" );
					sourceFileName = procsFolder.GetRoutineSource(schema, routineId, routineName);
					GetRoutineSourceTrace.c(0, "RIDTableHelper: source retrieved" );

					if (sourceFileName == null || sourceFileName.Length <= 0)
					{ // no source
						GetRoutineSourceTrace.c(19, string.Format("RIDTableHelper: routine {1} not found (schema={0}, name={2})", schema, routineId, routineName));
						GetRoutineSourceTrace.a(15, 1);
						retValue = 1;
					}
					else
					{ // source available
						GetRoutineSourceTrace.c(7, string.Format("RIDTableHelper: opening file {0}", sourceFileName));
						StreamReader file = File.OpenText(sourceFileName);

						// count the lines of the source file
						while(file.ReadLine() != null)
							endLine++;

						file.Close();

						sourceStartLine = startLine;
						sourceEndLine = endLine ;

						GetRoutineSourceTrace.c(18, string.Format("start line:{0}, end line:{1}", sourceStartLine, sourceEndLine));
					}
				}
			}
			catch(System.IO.FileNotFoundException fe)
			{
				GetRoutineSourceTrace.c(20, fe.ToString() );
				GetRoutineSourceTrace.a(16, 1);
				retValue = 1;
			}
			catch(System.IO.DirectoryNotFoundException dfe)
			{
				GetRoutineSourceTrace.c(22, dfe.ToString());
				GetRoutineSourceTrace.a(17, 1);
				retValue = 1;
			}
			catch(System.Exception e)
			{ // internal DB failures
				retValue = (uint) Marshal.GetHRForException(e);
				// retrieve exception details
				GetRoutineSourceTrace.a(0, e.ToString(), (int)retValue );
			}
			finally
			{
				if ( ownConnection != null )
					ownConnection.Close();
				GetRoutineSourceTrace.a(0, (int) retValue );
			}
			return retValue;
		}

		public uint LookupRoutineByFileName(string A_0, out IRoutine A_1)
		{
			LookupRoutineByFileNameTrace.a(CLS_FILENAME, CLS_TRACE, 2, "RIDTableHelper.LookupRoutineByFileName(...)", 9);
			// initialize return value
			string _name = null;
			string _schema = null;
			string _specific_name = null;
			string _connection_name = null;
			string _debugMode = null;
			string _SPInvokedSave = null;
			A_1 = null ;
			uint uiResult = 0 ;

			MetadataReader props = MetadataReader.a((MetadataSource)null);
			XmlNode prop = props.a(A_0);
			if (prop == null)
			{
				LookupRoutineByFileNameTrace.c(10, "RIDTableHelper: no routine properties found for the file");
				LookupRoutineByFileNameTrace.a(11, 1);
				uiResult = 1 ;
			}
			else 
			{
				// get attributes
				_name = getPropertyName(prop);
				_schema = getPropertySchema(prop);
				_specific_name = getPropertySpecificName(prop);
				_connection_name = getPropertyConnectionName(prop);
				_debugMode = getPropertyDebugMode(prop);
				_SPInvokedSave = getPropertySPInvokedSave(prop);
				A_1 = new IBM.Data.Tools.Debugger.Client.Routine(_name, _schema, _specific_name, _connection_name, RoutineType.Sp, _debugMode, _SPInvokedSave);
				LookupRoutineByFileNameTrace.c(25, string.Format("server managed routine found: Name={0}, Schema={1}, Specific={2}, Connection-name={3}", _name, _schema, _specific_name, _connection_name));
			}
			LookupRoutineByFileNameTrace.a(24, (int)uiResult);
			return uiResult;
		}

		#endregion

		private string getPropertyName(XmlNode prop)
		{
			return getNodePropertyValue(prop, "/root/CALLSTACK/ENTRYDEF/NAME");
		}
		private string getPropertySpecificName(XmlNode prop)
		{
			return getNodePropertyValue(prop, "/root/CALLSTACK/ENTRYDEF/SPECIFIC-NAME");
		}
		private string getPropertySchema(XmlNode prop)
		{
			return getNodePropertyValue(prop, "/root/CALLSTACK/ENTRYDEF/SCHEMA");
		}
		private string getPropertyConnectionName(XmlNode prop)
		{
			return getNodePropertyValue(prop, "/root/CALLSTACK/ENTRYDEF/DATABASE/CONNECTION-NAME");
		}
		private string getPropertyDebugMode(XmlNode prop)
		{
			return getNodePropertyValue(prop, "/root/CALLSTACK/ENTRYDEF/DEBUG-MODE");
		}
		private string getPropertySPInvokedSave(XmlNode prop)
		{
			return getNodePropertyValue(prop, "/root/CALLSTACK/ENTRYDEF/SP-INVOKED-SAVE");
		}
		/**********************************************************************
		* Begin comment
		********************************************
		*
		* Description:
		*	this method will return the value of the node within the Procedure
		*	Element that was defined with the arguement "sProperyXPath".
		*
		*	if the node does NOT exist a COMException is thrown.
		*
		*
		* End comment
		***************************************************/
		private string getNodePropertyValue(XmlNode prop, string sProperyXPath)
		{
			string function_return = null;
			LookupSPByFileTrace.a(CLS_FILENAME, CLS_TRACE, 3, "Entering getNodePropertyValue(...)", 12);
			XmlNode node = prop.SelectSingleNode(sProperyXPath);
			if ( node == null)
			{
				LookupSPByFileTrace.c(26, string.Format("Could not detect the {0} element", sProperyXPath));
				LookupSPByFileTrace.a(27, prop.OuterXml);
				LookupSPByFileTrace.a(14, 1);
				throw new System.Runtime.InteropServices.COMException("InternalError", 1);
			}
			function_return = node.InnerText;
			LookupSPByFileTrace.c(13, "getNodePropertyValue returning " + function_return);
			LookupSPByFileTrace.a(28, 0);
			return function_return;
		}

		[ComVisible(false)]
		private struct TraceCodes
		{
			public const int TraceCode1 = 1;
			public const int TraceCode2 = 2;
			public const int TraceCode3 = 3;
			public const int TraceCode4 = 4;
			public const int TraceCode5 = 5;
			public const int TraceCode6 = 6;
			public const int TraceCode7 = 7;
			public const int TraceCode8 = 8;
			public const int TraceCode9 = 9;
			public const int TraceCode10 = 10;
			public const int TraceCode11 = 11;
			public const int TraceCode12 = 12;
			public const int TraceCode13 = 13;
			public const int TraceCode14 = 14;
			public const int TraceCode15 = 15;
			public const int TraceCode16 = 16;
			public const int TraceCode17 = 17;
			public const int TraceCode18 = 18;
			public const int TraceCode19 = 19;
			public const int TraceCode20 = 20;
			public const int TraceCode21 = 21;
			public const int TraceCode22 = 22;
			public const int TraceCode23 = 23;
			public const int TraceCode24 = 24;
			public const int TraceCode25 = 25;
			public const int TraceCode26 = 26;
			public const int TraceCode27 = 27;
			public const int TraceCode28 = 28;
		}
	}
}
