/*
 * Connects a DB2-family ADO.NET provider to the Visual Studio data designer framework. The object
 * factory builds four objects on request: the connection support, the connection properties, the
 * add-connection UI and the prompt dialog. For DB2-specific services, the connection support
 * returns its own view support, object support, identifier handling and source information; it
 * leaves every other request to the AdoDotNet base classes. Open may rewrite the connection string
 * to apply a new password, and it stores the password used in ProviderCommon.PasswordHack. The
 * data view support uses that stored password once, when it registers the connection in the tools
 * cache and builds the localized hierarchy XML. The hierarchy and type XML come from assembly
 * metadata and are cached in static fields on ExtensionManagerBase.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Microsoft.VisualStudio;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.VSHelp;
using Microsoft.VisualStudio.Shell;
using Microsoft.Data.ConnectionUI;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Designer.Common;
using Microsoft.VisualStudio.Data.AdoDotNet;
using System.Data.Common;
using EnvDTE80;
using IBM.Data.Tools.Extension.Common;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.CommandBars;
using System.Data;
using IBM.Data.Tools.VSCache;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;


namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// The Management Studio object factory is a custom factory 
    /// class for Management Studio.  The auto-generated object factory only
    /// instantiate the classes DB2ConnectionSupport and DB2ConnectionProperties.
    /// This factory gets called all the time when instantiate other object.   
    /// </summary>
    [GuidAttribute("F26C8B24-DEFF-4599-82FD-EC6E9FC455E5")]
    public sealed class VSProviderObjectFactory : AdoDotNetProviderObjectFactory
    {
        /// <summary>
        /// Only the UI-control branch of CreateObject assigns this field. Each later
        /// VSConnectionSupport receives it, and before that request it is null.
        /// </summary>
        private VSProvider _toolsProvider;
        /// <summary>
        /// Default constructor of the ManagementStudio object factory. 
        /// This constructor is called from the ManageSite method in the
        /// AdoDotNetConnectionUIControl class.
        /// </summary>
        public VSProviderObjectFactory()
            : base()
        {
        }

        /// <summary>
        /// This constructor is called while adding a new DBMS provider. 
        /// Management Studio Object Factory
        /// </summary>
        /// <param name="toolsProvider">a <code>VSProvider</code> object </param>
        public VSProviderObjectFactory(VSProvider toolsProvider)
            : base()
        {
        }


        /// <summary>
        /// Read from the data provider's InvariantName property on every access. It is null when
        /// the factory has no DataProvider, and that null then reaches every object CreateObject
        /// builds.
        /// </summary>
        public string InvariantName
        {
            get
            {
                if (this.DataProvider != null)
                {                    
                    return this.DataProvider.GetProperty("InvariantName") as string;
                    
                }
                return null;
            }
        }
        /// <summary>
        /// This method creates an object for the corresponding interface
        /// passed as a parameter. 
        /// </summary>
        /// <param name="interfaceType">
        ///     the object type of interface being passed in.
        /// </param>
        /// <returns>
        ///     the object that implements the interface <code>interfaceType</code>.
        /// </returns>
        public override Object CreateObject(Type interfaceType)
        {
            // The checks below are separate ifs, not else-ifs, but the requested types are
            // distinct, so at most one branch assigns. Any other interface type returns null.
            Object obj = null;             

            if (interfaceType == typeof(DataConnectionSupport))
            {
                obj = new VSConnectionSupport(this.InvariantName,this._toolsProvider) ;
            }

            if ((interfaceType == typeof(DataConnectionProperties))
                || (interfaceType == typeof(IDataConnectionProperties)))
            {
                // A ConfigurationErrorsException is shown to the user with its bare message, and
                // the method returns null instead of throwing.
                try
                {
                    obj = new VSConnectionProperties(this.InvariantName);
                }
                catch (System.Configuration.ConfigurationErrorsException ex)
                {
                    MessageBox.Show(ex.BareMessage, CNLS.loadString("ProviderError"));
                    return obj;
                }
            }

            if ((interfaceType == typeof(DataConnectionUIControl))
                || (interfaceType == typeof(IDataConnectionUIControl)))
            {
                DataConnectionUIControl dc = null ;
                // Each UI-control request creates a fresh tools provider for the invariant name
                // and replaces the stored one. When no provider exists for that name, the control
                // stays null.
                this._toolsProvider = new VSProviderFactory().CreateProvider(this.InvariantName);
                if(this._toolsProvider != null)
                {
                    // GetAddConnectionUI is called with a null VSConnection, so the UI is built
                    // without an existing connection.
                    VSConnection conn = null ;
                   dc =  this._toolsProvider.GetAddConnectionUI(conn);
                }
                
                obj = dc; 
            }

            if (interfaceType == typeof(DataConnectionPromptDialog))
            {
                obj = new ConnPromptDlg();
            }
            return obj;
        }
    }

    /// <summary>
    /// Management Studio connection support instantiated from 
    /// <code>VSProviderObjectFactory</code>
    /// </summary>
    public sealed class VSConnectionSupport : AdoDotNetConnectionSupport
    {

        /// <summary>
        /// The platform name, version and server type stay empty until Open succeeds with a
        /// DB2Connection provider object, which copies them from that connection.
        /// </summary>
        string dbplatformname = string.Empty;
        string dbplatformversion = string.Empty;
        string m_ServerType = string.Empty;
        string m_AssemblyName = string.Empty;
        internal string _toolsOptions;
        private string invariantName;

        public string AssemblyName
        {
            get
            {
                // The provider is looked up through the ProviderManager on every read, falling
                // back to VSProviderDefault when none is registered for the invariant name.
                // m_AssemblyName is therefore refreshed before each return.
                ProviderManager mgr = ProviderManager.GetManager();
                VSProvider provider =  mgr.GetProvider(this.invariantName);
                if(provider == null)
                {
                    provider = new VSProviderDefault();
                    
                }
                this.m_AssemblyName = provider.AssemblyName;
                return m_AssemblyName;

            }
        }

        public string  ServerType
        {
            get
            {
                return m_ServerType;
            }
        }

        public string DbPlatformName
        {
            get
            {                
                return this.dbplatformname;
            }
        }

        public string DbPlatformVersion
        {
            get
            {                
                return this.dbplatformversion;
            }
        }

        public string InvariantName
        {
            set
            {
                this.invariantName = value;
            }
            get
            {
                return this.invariantName;
            }
        }

        /// <summary>
        /// Returns the tools options in string representation
        /// </summary>
        public string ToolsOptions
        {
            get
            {
                return this._toolsOptions;
            }
            set
            {
                this._toolsOptions = value;
            }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="providerName">
        /// Name of the provider.
        /// </param>
        /// <param name="toolsProvider">
        /// Instance of <code>VSProvider</code>
        /// </param>
        public VSConnectionSupport(string providerName, VSProvider toolsProvider)
            : base(providerName)
        {
            // The Informix checks, Initialize, Open's error handling and the data view support's
            // provider lookup all key on invariantName.
            invariantName = providerName;
        }

        public IDbCommand BaseCommand
        {
            get
            {
                return base.BaseCommand;
            }
        }

        public IDbConnection Connection
        {
            get
            {
                return base.Connection;
            }
        }

        public override string ConnectionString
        {
            get
            {
                return base.ConnectionString;
            }
            set
            {
                base.ConnectionString = value;
            }
        }

        public override int CurrentTransactionLevel
        {
            get
            {
                return base.CurrentTransactionLevel;
            }
        }

        /// <summary>
        /// Returns or sets the current command executed.
        /// </summary>
        public IDbCommand ExecutingCommand
        {
            get
            {
                return base.ExecutingCommand;
            }
            set
            {
                base.ExecutingCommand = value;
            }
        }

        /// <summary>
        /// Gets the prepared commands.
        /// </summary>
        public IList PreparedCommands
        {
            get
            {
                return base.PreparedCommands;
            }
        }


        /// <summary>
        /// This implementation just returns the underlying object that was initialized
        /// using the Initialize method.
        /// </summary>
        public override object ProviderObject
        {
            get
            {
                return base.ProviderObject;
            }
        }

        /// <summary>
        /// Returns the State of the connection
        /// </summary>
        public override DataConnectionState State
        {
            get
            {
                return base.State;
            }
        }

        /// <summary>
        /// Returns the current transaction
        /// </summary>
        public IDbTransaction Transaction
        {
            get
            {
                return base.Transaction;
            }
        }


        /// <summary>
        /// BeginTransaction Method
        /// </summary>
        public override int BeginTransaction()
        {
            return base.BeginTransaction();
        }


        public override void Close()
        {
            base.Close();
        }


        public override int CommitTransaction()
        {
            return base.CommitTransaction();
        }

        /// <summary>
        /// Compares two version strings and returns one of 4 values that indicate the comparison result between the two.
        /// </summary>
        /// <param name="versionA"></param>
        /// <param name="versionB"></param>
        /// <returns></returns>
        public override int CompareVersions(string versionA, string versionB)
        {
            int version = -99;
            version = base.CompareVersions(versionA, versionB);
            return version;
        }


        /// <summary>
        /// Creates the DataSourceInformation object defining the 
        /// DataSourceInformation for this data connection.
        /// </summary>
        /// <returns></returns>
        protected override DataSourceInformation CreateDataSourceInformation()
        {
            // The source information wraps the owning DataConnection taken from Site. If Site is
            // not a DataConnection, the cast passes null.
            return new DB2DataSourceInformation(base.Site as DataConnection);
        }

        /// <summary>
        /// Creates the DataObjectIdentifierConvertor. Informix connections get the
        /// converter of their tools connection, all others a DB2ObjectIdentifierConverter.
        /// </summary>
        /// <returns></returns>
        protected override DataObjectIdentifierConverter CreateObjectIdentifierConverter()
        {
            DataObjectIdentifierConverter doic = null;
            // Any failure while reaching the invariant name falls into the catch and counts as not
            // Informix. Examples are a null Site, connection support that is not a
            // VSConnectionSupport, or a null name. The match itself is exact and case-sensitive.
            bool isInformix = false;
            try
            {
                DataConnection conn = Site as DataConnection;
                VSConnectionSupport supp = conn.ConnectionSupport as VSConnectionSupport;
                if(supp.InvariantName.Equals("IBM.Data.Informix"))
                {
                    isInformix = true;
                }
            }
            catch
            {
                isInformix = false;
            }

            if(isInformix)
            {
                DataConnection obj = Site as DataConnection;
		        if (obj != null)
		        {
                    DbConnection conn = null;
			        try
			        {
			    	    // The provider object stays locked while the VSConnection is looked up and
			    	    // asked for its converter. The finally releases the lock even when either
			    	    // step throws, and such a failure leaves doic null.
			    	    conn = obj.GetLockedProviderObject(-1) as DbConnection;
                        VSConnection vsconn = VSDataObjectConceptMapper.GetVSConnectionReference(obj, conn);

			    	    doic = vsconn.GetObjectIdentifierConvertor(obj);
			        }
			        catch
			        {
			        }
			        finally
			        {
			    	    if (conn != null)
			    		    obj.UnlockProviderObject();
			        }
		        }
            }
            else
            {
                // Every non-Informix connection gets a DB2ObjectIdentifierConverter over the same
                // DataConnection.
                doic = new DB2ObjectIdentifierConverter(Site as DataConnection );
            }
            return doic;
        }

        protected override DataObjectItemComparer CreateObjectItemComparer()
        {
            return new DB2ObjectItemComparer(Site as DataConnection);
        }

        /// <summary>
        /// Returns the service object for the requested service type.
        /// </summary>
        /// <param name="serviceType">
        /// Type of the service being requested.
        /// </param>
        /// <returns>
        /// The object implementing the requested service.
        /// </returns>
        protected override object GetServiceImpl(Type serviceType)
        {
            object obj = null;

            // The requested service type picks one branch. Each DB2-specific object is built new
            // on every request, and unlisted types fall through to the base implementation.
            if (serviceType == typeof(IDesignerManagerLoader))
            {
                obj = base.GetServiceImpl(serviceType);
            }
            // DataViewSupport is part of the else-if chain below, so a request for
            // IDesignerManagerLoader keeps the base result above.
            else if (serviceType == typeof(DataViewSupport))
            {
                {
                    // The view support is built over db2vsdvs.xml in the directory VSHelperFncs
                    // supplies. Its GetDataViews override generates the hierarchy itself whenever
                    // a tools provider exists.
                    string XMLPath = VSHelperFncs.GetXMLPath();
                    string XMLName = "db2vsdvs.xml";
                    DataViewSupport DataViewSupportObj = new DB2DataViewSupport(this, XMLName, XMLPath);
                    obj = DataViewSupportObj;
                }
            }
            else if (serviceType == typeof(DataObjectIdentifierResolver))
            {
                // vsconn stays null if Site is not a DataConnection or the lookup throws, and the
                // resolver is then built over that null.
                DataConnection dataConn = Site as DataConnection;
                VSConnection vsconn = null;
		        if (dataConn != null)
		        {
			        DbConnection conn = null;
			        try
			        {
			    	    // The lock is held only for the lookup and released in the finally,
			    	    // whether or not the lookup succeeds.
			    	    conn = dataConn.GetLockedProviderObject(-1) as DbConnection;
                        vsconn = VSDataObjectConceptMapper.GetVSConnectionReference(dataConn, conn);

			    	    obj = vsconn.GetObjectIdentifierConvertor(dataConn);
			        }
			        catch
			        {
			        }
			        finally
			        {
			    	    if (conn != null)
			    		    dataConn.UnlockProviderObject();
			        }
		        }

                DataObjectIdentifierResolver doir = new IBMDataObjectIdentifierResolver(vsconn);
                obj = doir;
            }
            else if (serviceType == typeof(DataObjectSupport))
            {
                // The object support is built over db2vsdos.xml in the same directory. Its
                // GetDataObjectTypes override serves the type XML from assembly metadata.
                string XMLPath = VSHelperFncs.GetXMLPath();
                string XMLName = "db2vsdos.xml";
                DataObjectSupport servicesObjectSupport_c = new DB2DataObjectSupport(this, XMLName, XMLPath);
                obj = servicesObjectSupport_c; 
            }
            else if (serviceType == typeof(DataSourceInformation))
            {
                {
                    DataSourceInformation soDataSource =new DB2DataSourceInformation(base.Site as DataConnection);
                    obj = soDataSource;
                }
            }
            else if (serviceType == typeof(DataSourceVersionComparer))
            {
                // Version comparison is left to the base, as is the CompareVersions override.
                obj = base.GetServiceImpl(serviceType);
            }
            else if (serviceType == typeof(DataObjectItemComparer))
            {
                // Built the same way as in CreateObjectItemComparer, over the owning
                // DataConnection.
                obj = new DB2ObjectItemComparer(base.Site as DataConnection);
            }
            else if (serviceType == typeof(DataObjectIdentifierConverter))
            {
                // Uses the same Informix test and lock pattern as CreateObjectIdentifierConverter.
                // If the Informix lookup fails, obj stays null and the service request returns
                // null.
                bool isInformix = false;
                try
                {
                    DataConnection conn = Site as DataConnection;
                    VSConnectionSupport supp = conn.ConnectionSupport as VSConnectionSupport;
                    if(supp.InvariantName.Equals("IBM.Data.Informix"))
                    {
                        isInformix = true;
                    }
                }
                catch
                {
                    isInformix = false;
                }

                if(isInformix)
                {
                    DataConnection oobj = Site as DataConnection;
		            if (oobj != null)
		            {
			            DbConnection conn = null;
			            try
			            {
			        	    conn = oobj.GetLockedProviderObject(-1) as DbConnection;
                            VSConnection vsconn = VSDataObjectConceptMapper.GetVSConnectionReference(oobj, conn);


			        	    obj = vsconn.GetObjectIdentifierConvertor ( oobj);
			            }
			            catch
			            {
			            }
			            finally
			            {
			        	    if (conn != null)
			        		    oobj.UnlockProviderObject();
			            }
                    }
                }
                else
                {
                    DataObjectIdentifierConverter doic = new DB2ObjectIdentifierConverter(base.Site as DataConnection);
                    obj = doic;
                }
            }
            else
            {
                obj = base.GetServiceImpl(serviceType);
            }
            return obj;
        }


        /// <summary>
        /// Creates a db2Parameter for this data connection .
        /// </summary>
        /// <returns></returns>
        public override DataParameter CreateParameter()
        {
	        // Every parameter this connection creates is a DB2VSParameter, whatever the command.
	        return new DB2VSParameter();
        }
        
        /// <summary>
        /// Returns DataParameter array for the command passed by the command type 
        /// and command timeout .
        /// </summary>
        /// <param name="command"></param>
        /// <param name="commandType"></param>
        /// <param name="commandTimeout"></param>
        /// <returns></returns>
        public override DataParameter[] DeriveParameters(string command, int commandType, int commandTimeout)
        {
            return base.DeriveParameters(command, commandType, commandTimeout);
        }

        /// <summary>
        /// Derives the schema from the supplied command , commandType , 
        /// parameters and commandTimeout .
        /// </summary>
        /// <param name="command"></param>
        /// <param name="commandType"></param>
        /// <param name="parameters"></param>
        /// <param name="commandTimeout"></param>
        /// <returns></returns>
        public override DataReader DeriveSchema(string command, int commandType, DataParameter[] parameters, int commandTimeout)
        {
            return base.DeriveSchema(command, commandType, parameters, commandTimeout);
        }


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }


        /// <summary>
        /// Executes the supplied query with the    parameters , CommandType and commandtimeout passed 
        /// and returns the records in a DataReader.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="commandType"></param>
        /// <param name="parameters"></param>
        /// <param name="commandTimeout"></param>
        /// <returns></returns>
        public override DataReader Execute(string command, int commandType, DataParameter[] parameters, int commandTimeout)
        {
            return base.Execute(command, commandType, parameters, commandTimeout);
        }

        /// <summary>
        /// Executes the supplied query with the parameters , CommandType and commandtimeout passed and does 
        /// not return any records.
        /// </summary>
        /// <param name="command"></param>
        /// <param name="commandType"></param>
        /// <param name="parameters"></param>
        /// <param name="commandTimeout"></param>
        /// <returns></returns>
        public override int ExecuteWithoutResults(string command, int commandType, DataParameter[] parameters, int commandTimeout)
        {
            return base.ExecuteWithoutResults(command, commandType, parameters, commandTimeout);
        }

        /// <param name="providerObject"></param>
        public override void Initialize(Object providerObject)
        {
            if(invariantName.Equals("IBM.Data.Informix")
                && ExtensionManager<VSProvider>.GetAssemblyVersionForExtension("IBM.Data.Informix").Equals("3.0.0.2"))
            {
                System.Reflection.Assembly localAssembly = System.Reflection.Assembly.Load("IBM.Data.Informix, Version=9.7.4.4, Culture=neutral, PublicKeyToken=7c307b91aa13d208");                
                object thistest = localAssembly.CreateInstance("IBM.Data.Informix.IfxConnection");
                base.Initialize(thistest);
                return;
                
            }
            // Every other case initializes the base with the object passed in.
            base.Initialize(providerObject);
        }


        /// <param name="doPromptCheck"></param>
        /// <returns></returns>
        public override bool Open(bool doPromptCheck)
        {
            bool retVal = false;
            // A true doPromptCheck takes the path that merges a kept password and applies a NewPWD
            // key. A false value opens with the string as it stands.
            if (doPromptCheck)
            {
                try
                {
                    // The kept password is appended when the string has no ";Password" key (an
                    // exact, case-sensitive match) and CodegenPromptDlg.PreservePWD holds a value.
                    // For example, "Database=D" becomes "Database=D;Password=p".
                    if ((this.ConnectionString != null) && (!this.ConnectionString.Contains(";Password")) && IBM.Data.Tools.Provider.Common.CodegenPromptDlg.PreservePWD != null)
                    {
                        this.ConnectionString = this.ConnectionString + ";Password=" + IBM.Data.Tools.Provider.Common.CodegenPromptDlg.PreservePWD;
                    }
                    string DBConnectionString;
                    DBConnectionString = this.ConnectionString.ToString();
                    // The password the connection opens with, for the data views to keep with the
                    // connection they add to the cache (PasswordHack serves that one connection).
                    DbConnectionStringBuilder passwordBuilder = new DbConnectionStringBuilder();
                    passwordBuilder.ConnectionString = DBConnectionString;
                    object password;
                    // DbConnectionStringBuilder matches keys case-insensitively, so Password, PWD
                    // or pwd all set PasswordHack. A string with neither key leaves the previous
                    // value in place.
                    if (passwordBuilder.TryGetValue("Password", out password) || passwordBuilder.TryGetValue("PWD", out password))
                    {
                        ProviderCommon.PasswordHack = password.ToString();
                    }
                    DBConnectionString.Trim();
                    // Only strings with a ;NewPWD key enter the rewrite. It removes that key, puts
                    // its value in place of the old password and keeps every other key.
                    if ((DBConnectionString != null) && (DBConnectionString.Contains(";NewPWD")))
                    {


                        //Get the Substring Before the NewPWD in the Connection String
                        string connectionStringCls = null;
                        // The new password is taken as everything after the first '=' following
                        // ";NewPWD" up to the next ';' or the end of the string. For
                        // "Database=D;Password=a;NewPWD=b" this gives newPWD "b".
                        int start = DBConnectionString.IndexOf(";NewPWD");
                        int OperatorIndex = DBConnectionString.IndexOf('=', start);
                        int endNewPWD = DBConnectionString.IndexOf(";", OperatorIndex + 1);
                        string newPWD = endNewPWD > 0 ? DBConnectionString.Substring(OperatorIndex + 1, endNewPWD - OperatorIndex - 1) : DBConnectionString.Substring(OperatorIndex + 1);
                        // end is the ';' that closes the NewPWD key. Remove cuts from the ';'
                        // before NewPWD up to that one, so "A=1;NewPWD=b;B=2" becomes "A=1;B=2". A
                        // trailing NewPWD key is cut off with Substring instead.
                        int end = DBConnectionString.IndexOf(";", start + 1);
                        if (end > 0)
                        {
                            connectionStringCls = DBConnectionString.Remove(start, end - start).ToString();
                        }
                        else
                        {
                            connectionStringCls = DBConnectionString.Substring(0, start);
                        }
                        connectionStringCls.Trim();
                        //get the direction strings from the ConnectionString
                        int startPassword = connectionStringCls.IndexOf(";Password", StringComparison.OrdinalIgnoreCase);
                        if (startPassword < 0)
                        {
                            startPassword = connectionStringCls.IndexOf(";PWD", StringComparison.OrdinalIgnoreCase);
                        }
                        // A string with no password key at all, not even as its first key, gets an
                        // empty ";Password=" key to hold the new value.
                        if (startPassword < 0 && !connectionStringCls.StartsWith("Password", StringComparison.OrdinalIgnoreCase) && !connectionStringCls.StartsWith("PWD", StringComparison.OrdinalIgnoreCase))
                        {
                            startPassword = connectionStringCls.Length;
                            connectionStringCls = connectionStringCls + ";Password=";
                        }
                        // OperatorIndex1 is the '=' of the password key. When startPassword is -1
                        // (password as the first key), the search starts at index 0. For
                        // "Password=a;UID=u" this gives the prefix "Password=" and the tail
                        // "UID=u".
                        int OperatorIndex1 = connectionStringCls.IndexOf('=', startPassword + 1);

                        string startPwdToOp = connectionStringCls.Substring(0, OperatorIndex1 + 1);
                        // When the old password is the last key, EndIndex is -1 and the tail is
                        // empty.
                        int EndIndex = connectionStringCls.IndexOf(';', OperatorIndex1 + 1);
                        string FromEndStr = EndIndex >= 0 ? connectionStringCls.Substring(EndIndex + 1) : string.Empty;
                        // The password value is always followed by ';'. With new password "b",
                        // "Database=D;Password=a;UID=u" becomes "Database=D;Password=b;UID=u", and
                        // a final password key gives "Database=D;Password=b;".
                        string newConnectionString = startPwdToOp + newPWD + ";" + FromEndStr;

                        //test for the Connection.
                        if (testConnectionForNewPWD(newConnectionString))
                        {
                            if (ConnectionState.Open.ToString() == "Open")
                                Close();
                            this.ConnectionString = newConnectionString.ToString();
                        }
                        else
                        {
                            // If the new string is rejected, the base still opens once with the
                            // current string, NewPWD key included, and closes again. The rewritten
                            // string is then set, and an exception from that open goes to the
                            // catch below.
                            if (ConnectionState.Open.ToString() == "Open")
                                Close();
                            base.Open(doPromptCheck);
                            if (ConnectionState.Open.ToString() == "Open")
                                Close();
                            this.ConnectionString = newConnectionString.ToString();

                        }
                    }




                    // The final open goes through the base. When the provider object is a
                    // DB2Connection, its server type and version are copied for ServerType,
                    // DbPlatformName and DbPlatformVersion.
                    retVal = base.Open(doPromptCheck);
                    if (ProviderObject is DB2Connection)
                    {
                        DB2Connection conn = ProviderObject as DB2Connection;
                        dbplatformname = conn.ServerType;
                        dbplatformversion = conn.ServerVersion;
                        m_ServerType = conn.ServerType;
                        return retVal;
                    }
                    return retVal;
                }
                catch (Exception ex)
                {
                    // On failure, a tools provider for the invariant name decides whether the
                    // exception is a password error. If it is, Open returns false instead of
                    // throwing; any other exception propagates.
                    VSProvider toolsProvider = new VSProviderFactory().CreateProvider(this.invariantName);
                    if (toolsProvider != null && toolsProvider.IsPasswordError(ex))
                    {
                        return false;
                    }
                    // otherwise, just throw the exception
                    throw ex;
                }
            }
            else
            {
                // Without the prompt check, the connection string is used unchanged, and the same
                // server details are recorded after the open.
                retVal = base.Open(doPromptCheck);
                if (ProviderObject is DB2Connection)
                {
                    DB2Connection conn = ProviderObject as DB2Connection;
                    dbplatformname = conn.ServerType;
                    dbplatformversion = conn.ServerVersion;
                    m_ServerType = conn.ServerType;
                    return retVal;
                }
                return retVal;

            }



        }

        /// <summary>
        /// Opens a throwaway DB2Connection only to see whether the string is accepted. The
        /// connection is closed and disposed here, and every failure, not just a bad password,
        /// reports false.
        /// </summary>
        private bool testConnectionForNewPWD(string connectionString)
        {
            try
            {
                using (DB2Connection con = new DB2Connection(connectionString.ToString()))
                {
                    con.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// <code>Prepare</code> method to P.Passthrough mechanism
        /// </summary>
        public override string Prepare(string command, int commandType, int commandTimeout)
        {
	        return base.Prepare(command, commandType, commandTimeout);
        }


        public override int RollbackTransaction()
        {
            return base.RollbackTransaction();
        }
    }

    public sealed class  DB2DataViewSupport : DataViewSupport
    {
	    /// <summary>
	    /// These fields keep the constructor arguments. GetDataViews reads the invariant name and
	    /// the open connection from the connection support.
	    /// </summary>
	    private VSConnectionSupport _connSupport;
	    private string _xmlFile;
	    private string _xmlPath;

        public DB2DataViewSupport(VSConnectionSupport connSupp, string xmlFile, string dir)
            : base(xmlFile, dir)
		{
		    _xmlFile = xmlFile;
		    _xmlPath = dir;
		    _connSupport = connSupp;
	    }
        
        /// <summary>
        /// DataViewSupport
        /// </summary>
        public override System.IO.Stream GetDataViews()
        {
            System.IO.Stream stream = null;
            try
            {
                // Without a tools provider for the invariant name, the base builds the views from
                // the XML file; otherwise the hierarchy is generated here.
                VSProvider toolsProvider = new VSProviderFactory().CreateProvider(_connSupport.InvariantName);
                if (toolsProvider != null)
                {
                    // The VSConnection wraps the support's live DbConnection. Its connection
                    // string keys the filter lookup in the tools cache below.
                    VSConnection conn = toolsProvider.CreateConnection((DbConnection)_connSupport.Connection);
                    string connString = conn.DbConnectionInst.ConnectionString;
                    
                    Boolean flag = true;
                    // The preload user setting decides whether pre-refresh runs; it reads false
                    // when no setting is stored.
                    UserSettingsUtil.getPreloadSetting(out flag);

                    // Pending ProviderCommon.AddConnfilterOptions take priority. The connection is
                    // registered with them and its model dirty list is initialized. It is
                    // pre-refreshed when the feature is supported and the preload setting allows.
                    // Finally the pending options are cleared, so later calls take the
                    // cached-filter path.
                    FilterInfo fi = ProviderCommon.AddConnfilterOptions;
                    if (fi != null)
                    {
                        conn.AddConnection(fi);
                        Model.createMaster().initializeMEDirtyList(conn.GetConnGuid());
                        if (conn.IsFeatureSupported(ProviderFeature.PreRefresh))
                        {
                            if (flag)
                            {
                                conn.PreRefresh();
                            }
                        }
                        ProviderCommon.AddConnfilterOptions = null ;
                    }
                    else
                    {
                        // Otherwise the filters come from the tools cache. The key is the
                        // connection string with the password from PasswordHack put back in. A
                        // missing entry gets a default FilterInfo.
                        string connectString = conn.DbConnectionInst.ConnectionString;
                        if ((ProviderCommon.PasswordHack != null) && (ProviderCommon.PasswordHack.Length != 0))
                        {
                            conn.FixConnectionStringHack(ProviderCommon.PasswordHack, ref connectString);
                        }
                        conn.SetFilterInfoFromVSCache(connectString);
                        if (conn.ConnFilterInfo == null)
                        {
                            conn.ConnFilterInfo = new FilterInfo();
                        }
                        if ((ProviderCommon.PasswordHack != null) && (ProviderCommon.PasswordHack.Length != 0))
                        {
                            conn.ConnFilterInfo.PasswordHack = ProviderCommon.PasswordHack;
                        }
                        conn.AddConnection(conn.ConnFilterInfo);
                        // PasswordHack is cleared once the filter holds it, so only the first view
                        // build after an Open uses it.
                        if ((ProviderCommon.PasswordHack != null) && (ProviderCommon.PasswordHack.Length != 0))
                        {
                            ProviderCommon.PasswordHack = null;
                        }
                        fi = conn.ConnFilterInfo;
                        // On this path, pre-refresh also needs the filter's RefreshOnIDELoad flag,
                        // which the pending-options path does not check.
                        if (conn.ConnFilterInfo.RefreshOnIDELoad)
                        {
                            if (conn.IsFeatureSupported(ProviderFeature.PreRefresh) && flag)
                            {
                                conn.PreRefresh();
                            }
                        }
                    }
                    var hierarchyXml = string.Empty ;
                    // The default hierarchy is read from assembly metadata once and cached in a
                    // static. Strings are immutable, so the Replace calls below change only the
                    // local copy, and the cached text stays the same for the next connection.
                    if (ExtensionManagerBase.DefaultHierarchyXml == null || ExtensionManagerBase.DefaultHierarchyXml.Length == 0)
                    {
                        hierarchyXml = ExtensionUtil.GetMetaDataAsStr(System.Reflection.Assembly.GetExecutingAssembly(), "IBM.Data.Tools.Provider.Common.Extension", "DefaultHierarchy");
                        ExtensionManagerBase.DefaultHierarchyXml = hierarchyXml;
                    }
                    else
                    {
                        hierarchyXml = ExtensionManagerBase.DefaultHierarchyXml;
                    }
                    if(fi != null && fi.FolderOptions != null)
                    {
                        // Each folder-option row whose first column is false hides its folder. The
                        // node id is the second column with spaces removed, so "Stored Procedures"
                        // gives "StoredProcedures", and "XML Schema Repository" maps to
                        // XmlSchemas. Only the first table of FolderOptions is read.
                        foreach (DataRow dr in fi.FolderOptions.Tables[0].Rows)
                        {
                            if (!(Convert.ToBoolean(dr[0])))
                            {
                                string realName = null;
                                string[] nodetype = dr[1].ToString().Split(' ');
                                foreach (string s in nodetype)
                                {
                                    realName = realName + s;
                                }
                                if (string.Compare(realName, "XMLSchemaRepository") == 0)
                                {
                                    realName = "XmlSchemas";
                                }
                                // Replace matches the exact text, so a node whose attributes
                                // differ in order or spacing from this pattern stays visible.
                                string toRepl = "StaticNode nid=\"" + realName + "\" hideWhen=\"false\"";
                                string toRepTo = "StaticNode nid=\"" + realName + "\" hideWhen=\"true\"";
                                hierarchyXml = hierarchyXml.Replace(toRepl, toRepTo);
                            }
                        }
                    }
                    //disable the xml node
                    if (!conn.IsXMLFeatureSupported())
                    {
                        hierarchyXml = hierarchyXml.Replace("StaticNode nid=\"XmlSchemas\" hideWhen=\"false\"", "StaticNode nid=\"XmlSchemas\" hideWhen=\"true\"");
                    }

                    // Each known DisplayName resource is swapped for its localized CNLS string,
                    // using one exact-text Replace per folder.
                    string toReplace1 = "DisplayName resource=\"Tables\"";
                    string toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("TABLES") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);
                    toReplace1 = "DisplayName resource=\"Views\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("VIEWS") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);
                    toReplace1 = "DisplayName resource=\"Procedures\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("PROCEDURES") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);
                    toReplace1 = "DisplayName resource=\"Functions\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("FUNCTIONS") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);
                    toReplace1 = "DisplayName resource=\"WebServices\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("WEBSERVICES") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);
                    // The WebServices node is hidden when the connection reports no web service
                    // support; its label above is localized either way.
                    if (!conn.IsWSSupported())
                    {
                        hierarchyXml = hierarchyXml.Replace("StaticNode nid=\"WebServices\" hideWhen=\"false\"", "StaticNode nid=\"WebServices\" hideWhen=\"true\"");
                    }
                    toReplace1 = "DisplayName resource=\"XmlSchemas\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("XMLSCHEMAS") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);

                    toReplace1 = "DisplayName resource=\"Result Sets\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("ResultsetsStr") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);

                    toReplace1 = "DisplayName resource=\"Versions\"";
                    toReplaceTo1 = "DisplayName resource=\"" + CNLS.loadString("Versions") + "\"";
                    hierarchyXml = hierarchyXml.Replace(toReplace1, toReplaceTo1);

                    // LoadXml checks that the edited text is still well-formed XML. A failure goes
                    // to the catch, and the method returns null.
                    XmlDocument xdoc = new XmlDocument();

                    xdoc.LoadXml(hierarchyXml);
                    
                    MemoryStream memStream = new MemoryStream();
                    xdoc.Save(memStream);
                    // Save leaves the position at the end, so the stream is rewound for the caller
                    // to read from the start.
                    memStream.Position = 0;
                    stream = memStream;
                    
                }
                else
                {
                    stream = base.GetDataViews();
                    
                }
            }
            catch (Exception E)
            {
                // Errors are not rethrown. A CreateConnectionException gets its own message and
                // any other exception the general add-connection message. The stack trace is then
                // traced, and the null stream is returned.
                CreateConnectionException ce = E as CreateConnectionException;
                if (ce != null)
                {
                    MessageBox.Show(CNLS.loadString("AddConnErrorDbStop"),CNLS.loadString("GeneralError"));
                }
                else
                {
                    MessageBox.Show(CNLS.loadString("AddConnError"), CNLS.loadString("GeneralError"));
                }
                VsaiDB2Trace.FncData(764, 1, E.StackTrace);
               
            }

            return stream;
        }
    }

    /// <summary>
    /// DataObject Types
    /// </summary>
    public sealed class DB2DataObjectSupport : DataObjectSupport
    {
	    private VSConnectionSupport _connSupport;
	    private string _xmlFile;
	    private string _xmlPath;

        public DB2DataObjectSupport()
        {
        }

        public DB2DataObjectSupport(VSConnectionSupport connSupp, string xmlFile, string dir)
            : base(xmlFile, dir)
		{
		    _xmlFile = xmlFile;
		    _xmlPath = dir;
		    _connSupport = connSupp;
	    }

        /// <summary>
        /// DataObject Types
        /// </summary>
        public override System.IO.Stream GetDataObjectTypes()
        {
            System.IO.Stream stream = null;
            try
            {
                string hiXML = null;
                var doc = new XmlDocument();
                // The default types document is parsed from assembly metadata only while the
                // static is null, and then shared. Every later call saves that same XmlDocument
                // instance into a fresh stream.
                if (ExtensionManagerBase.DefaultTypesXml == null)
                {
                    hiXML = ExtensionUtil.GetMetaDataAsStr(System.Reflection.Assembly.GetExecutingAssembly(), "IBM.Data.Tools.Provider.Common.Extension", "DefaultTypes");
                    doc.LoadXml(hiXML);
                    ExtensionManagerBase.DefaultTypesXml = doc;
                }
                else
                {
                    doc = ExtensionManagerBase.DefaultTypesXml;
                }
                ExtensionManagerBase.DefaultTypesXml = doc;
                MemoryStream memStream = new MemoryStream();

                doc.Save(memStream);
                // The stream is rewound after Save, so readers start at the first byte of the
                // document.
                memStream.Position = 0;
                stream = memStream;
            }
            catch (Exception e)
            {
                // Any failure, including malformed metadata XML, reaches the caller as an
                // exception instead of a null stream.
                throw e ;
            }
            return stream;
        }
		
    }

}
