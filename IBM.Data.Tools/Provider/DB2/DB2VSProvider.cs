using Microsoft.VisualStudio.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Threading.Tasks;
using IBM.Data.DB2;
using Microsoft.VisualStudio.CommandBars;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2
{
    public partial class DB2VSProvider : VSProvider
    {
        private static IBM.Data.DB2.DB2ConnPool vsDb2ConnPool;
        private CommandBarButton devctr;
        private CommandBarButton ctlctr;
        private CommandBarButton replctr;
        private CommandBarButton cmdctr;
        private CommandBarButton taskctr;
        private CommandBarButton hlthctr;
        private CommandBarButton jrnlctr;
        private CommandBarButton infoctr;
        private CommandBarButton ods;
        private CommandBarButton oda;
        private CommandBarButton ida;
        private CommandBarButton querytuner;
        private string odsPath = "";
        private string odaPath = "";
        private string idaPath = "";
        private string querytunerPath = "";


        #region Generate wizard parameters for internal stored procedures call
        /// <summary>
        /// Builds the parameter list for the web-service deploy procedure: the inputs from
        /// setParams_Deploy, then url, outmsg and outrc as outputs, in that order. Nothing clears
        /// the collection first, so the command passed in should not already hold parameters.
        /// </summary>
        public override void SetupParams_IBMWSDeploy(string dadxFileName,
                                       string dadxContent,
                                       VSConnection vsConn,
                                       ref VSCommand vsCmd)
        {
            setParams_Deploy(dadxFileName, dadxContent, vsConn, ref vsCmd);

            //output parameters
            DB2Parameter parm = new DB2Parameter("url", DB2Type.VarChar, 512);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        /// <summary>
        /// Fills in only the command text and the input parameters of the deploy call; the public
        /// wrapper appends the output parameters afterwards, so the inputs always come first in the
        /// parameter collection.
        /// </summary>
        internal void setParams_Deploy(string dadxFileName,
                                       string dadxContent,
                                       VSConnection vsConn,
                                       ref VSCommand vsCmd)
        {
            vsCmd.DbCommandInst.CommandText = "db2eas.createdadxwebservice";

            //input
            DB2Parameter parm = new DB2Parameter("filename", DB2Type.VarChar, 100);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxFileName + ".dadx";
            vsCmd.DbCommandInst.Parameters.Add(parm);

            // The content parameter is a CLOB capped at 1048576 characters (1024 * 1024), so a
            // DADX document longer than that will not fit in this parameter.
            parm = new DB2Parameter("content", DB2Type.Clob, 1048576);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxContent;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            // The database name parameter is declared as VARCHAR(8), so the alias must be eight
            // characters or fewer to fit.
            parm = new DB2Parameter("dbname", DB2Type.VarChar, 8);
            parm.Direction = ParameterDirection.Input;
            // Only the "LUW" and "UW" platform names keep the alias exactly as typed; every other
            // platform gets the alias upper-cased with the invariant culture, so "sample" is sent
            // as "SAMPLE".
            if (vsConn.DataConn.DbPlatformName != "LUW"
                    && vsConn.DataConn.DbPlatformName != "UW")
                parm.Value = vsConn.DataConn.DatabaseAliasName.ToUpperInvariant();
            else
                parm.Value = vsConn.DataConn.DatabaseAliasName;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("uid", DB2Type.VarChar, 128);
            parm.Direction = ParameterDirection.Input;
            parm.Value = vsConn.DataConn.UserName;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            // The password is never sent as plain text here; it goes through the encryption
            // utility and is bound as VARBINARY of at most 128 bytes.
            parm = new DB2Parameter("pwd", DB2Type.VarBinary, 128);
            parm.Direction = ParameterDirection.Input;
            // Starts as null and is filled by the out argument; if the conversion produces
            // nothing, the parameter value stays null.
            byte[] pwdBytes = null;
            // The open connection's string holds no password: Server Explorer keeps the one the
            // user saved with the connection.
            string password = vsConn.DataConn.Password, connectionString = vsConn.DbConnectionInst.ConnectionString;
            if (password == null && IBM.Data.Tools.db2vcnui.MVSDataHelpers.ConnectionStringWithPasswordFromConnectionStringWithoutPassword(
                    (DataExplorerConnectionManager)Package.Common.VSServiceProvider.GetService(typeof(DataExplorerConnectionManager).GUID),
                    (DataProviderManager)Package.Common.VSServiceProvider.GetService(typeof(DataProviderManager).GUID),
                    (DataConnectionFactory)Package.Common.VSServiceProvider.GetService(typeof(DataConnectionFactory).GUID),
                    vsConn.DataConn.InvariantName, ref connectionString))
            {
                password = new DB2ConnectionStringBuilder(connectionString).Password;
            }
            IBM.Data.Tools.db2vcxml.CryptoHelper.TryEncryptText(password, out pwdBytes);
            parm.Value = pwdBytes;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            //input nullables
            if (vsConn.DataConn.ServerName.IndexOf(":") >= 0)
            {
                string[] arr = vsConn.DataConn.ServerName.Split(':');
                // The name must split into exactly two non-empty pieces. Anything else, such as
                // "host:" or an IPv6 address with several colons, throws ArgumentException, so no
                // call with fewer parameters is made.
                if (arr != null
                    && arr.Length == 2
                    && IBM.Data.Tools.db2vcxml.StringUtil.bIsStringValid(arr[0])
                    && IBM.Data.Tools.db2vcxml.StringUtil.bIsStringValid(arr[1]))
                {
                    parm = new DB2Parameter("server", DB2Type.VarChar, 50);
                    parm.Direction = ParameterDirection.Input;
                    parm.Value = arr[0];
                    vsCmd.DbCommandInst.Parameters.Add(parm);

                    parm = new DB2Parameter("port", DB2Type.Integer);
                    parm.Direction = ParameterDirection.Input;
                    // The port text is assigned as it stands to an INTEGER parameter, so
                    // "host:5000x" passes the check above and can only fail later, when the value
                    // is converted for the INTEGER parameter.
                    parm.Value = arr[1];
                    vsCmd.DbCommandInst.Parameters.Add(parm);
                }
                else
                    throw new ArgumentException("SetupParams_IBMWSDeploy");
            }
            else
            {
                //set default
                parm = new DB2Parameter("server", DB2Type.VarChar, 50);
                parm.Direction = ParameterDirection.Input;
                parm.Value = vsConn.DataConn.ServerName;
                vsCmd.DbCommandInst.Parameters.Add(parm);

                parm = new DB2Parameter("port", DB2Type.Integer);
                parm.Direction = ParameterDirection.Input;
                // Used only when the server name has no colon at all.
                parm.Value = 50000;
                vsCmd.DbCommandInst.Parameters.Add(parm);
            }
        }

        /// <summary>
        /// Same pattern as deploy, but the remove procedure returns only outmsg and outrc, with no
        /// url.
        /// </summary>
        public override void SetupParams_IBMWSDelete(string dadxFileName,
                                    string group,
                                    VSConnection vsConn,
                                    ref VSCommand vsCmd)
        {
            setParams_Delete(dadxFileName, group, vsConn, ref vsCmd);

            //output parameters
            DB2Parameter parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        /// <summary>
        /// Group comes before filename here, which is the reverse of the deploy call's order, and
        /// the filename is used without the ".dadx" suffix that deploy appends.
        /// </summary>
        internal void setParams_Delete(string dadxFileName,
                                    string group,
                                    VSConnection vsConn,
                                    ref VSCommand vsCmd)
        {
            vsCmd.DbCommandInst.CommandText = "db2eas.removedadxwebservice";

            //input
            DB2Parameter parm = new DB2Parameter("group", DB2Type.VarChar, 50);
            parm.Direction = ParameterDirection.Input;
            parm.Value = group;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("filename", DB2Type.VarChar, 100);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxFileName;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        /// <summary>
        /// The replace call returns url, outmsg and outrc, like deploy, and they are appended after
        /// the group, filename and content inputs.
        /// </summary>
        public override void SetupParams_IBMWSRedeploy(string dadxFileName,
                                   string dadxContent,
                                   string group,
                                   VSConnection vsConn,
                                   ref VSCommand vsCmd)
        {
            setParams_Redeploy(dadxFileName, dadxContent, group, vsConn, ref vsCmd);

            //output parameters
            DB2Parameter parm = new DB2Parameter("url", DB2Type.VarChar, 512);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        internal void setParams_Redeploy(string dadxFileName,
                                   string dadxContent,
                                   string group,
                                   VSConnection vsConn,
                                   ref VSCommand vsCmd)
        {
            vsCmd.DbCommandInst.CommandText = "db2eas.replacedadxwebservice";

            //input
            DB2Parameter parm = new DB2Parameter("group", DB2Type.VarChar, 50);
            parm.Direction = ParameterDirection.Input;
            parm.Value = group;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            // Unlike deploy, the filename is not given a ".dadx" suffix here.
            parm = new DB2Parameter("filename", DB2Type.VarChar, 100);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxFileName;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("content", DB2Type.Clob, 1048576);
            parm.Direction = ParameterDirection.Input;
            parm.Value = dadxContent;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }


        /// <summary>
        /// Appends outmsg and outrc after the group and password inputs. No command text is set on
        /// this path, so the caller must supply it.
        /// </summary>
        public override void SetupParams_IBMWSUpdatePwd(string group,
                                        string pwd,
                                        VSConnection vsConn,
                                        ref VSCommand vsCmd)
        {
            setParams_UpdatePwd(group, pwd, vsConn, ref vsCmd);

            //output parameters
            DB2Parameter parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        internal void setParams_UpdatePwd(string group, string password, VSConnection vsConn, ref VSCommand vsCmd)
        {
            //input
            DB2Parameter parm = new DB2Parameter("group", DB2Type.VarChar, 50);
            parm.Direction = ParameterDirection.Input;
            parm.Value = group;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            // The new password is bound as plain VARCHAR(18); a longer password will not fit in
            // this parameter.
            parm = new DB2Parameter("password", DB2Type.VarChar, 18);
            parm.Direction = ParameterDirection.Input;
            parm.Value = password;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        /// <summary>
        /// Clears any existing parameters first, so this can be reused on a command that already
        /// holds parameters from another call; the start variant below differs only in the
        /// operation value.
        /// </summary>
        public override void SetupParams_IBMWSStopApp(ref VSCommand vsCmd)
        {
            vsCmd.DbCommandInst.CommandText = "db2eas.app";
            vsCmd.DbCommandInst.Parameters.Clear();
            //input
            DB2Parameter parm = new DB2Parameter("appname", DB2Type.VarChar, 128);
            parm.Direction = ParameterDirection.Input;
            parm.Value = "DB2WebServices";
            vsCmd.DbCommandInst.Parameters.Add(parm);

            // VARCHAR(5) holds exactly "start", the longer of the two operations.
            parm = new DB2Parameter("operation", DB2Type.VarChar, 5);
            parm.Direction = ParameterDirection.Input;
            parm.Value = "stop";
            vsCmd.DbCommandInst.Parameters.Add(parm);

            //output parameters
            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }

        public override void SetupParams_IBMWSStartApp(ref VSCommand vsCmd)
        {
            vsCmd.DbCommandInst.CommandText = "db2eas.app";
            vsCmd.DbCommandInst.Parameters.Clear();
            //input
            DB2Parameter parm = new DB2Parameter("appname", DB2Type.VarChar, 128);
            parm.Direction = ParameterDirection.Input;
            parm.Value = "DB2WebServices";
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("operation", DB2Type.VarChar, 5);
            parm.Direction = ParameterDirection.Input;
            parm.Value = "start";
            vsCmd.DbCommandInst.Parameters.Add(parm);

            //output parameters
            parm = new DB2Parameter("outmsg", DB2Type.VarChar, 250);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);

            parm = new DB2Parameter("outrc", DB2Type.Integer);
            parm.Direction = ParameterDirection.Output;
            vsCmd.DbCommandInst.Parameters.Add(parm);
        }
        #endregion

        public DB2VSProvider()
            : base()
        {
        }

        // Setup the ValidateConnectionVersion key here so the Extension Loader can validate the right provider and connection
        public override string GetValidateKey()
        {
            return "DB2";
        }

        /// <summary>
        /// Server discovery is switched on only when the provider function flags report it, while
        /// package discovery and DDL generation are always enabled.
        /// </summary>
        public override void SignUpFeatureList()
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceInfo);

            base.SignUpFeatureList();

            if (this.DbDiscoverySupport())
            {
                ListOfFeatures.SetFeature(ProviderFeature.DatabaseQuery_ServerDiscovery, SupportEnum.Enabled);
            }
            ListOfFeatures.SetFeature(ProviderFeature.DatabaseQuery_PackageDiscovery, SupportEnum.Enabled);
            ListOfFeatures.SetFeature(ProviderFeature.Database_GenerateDDL, SupportEnum.Enabled);

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceInfo);
        }

        /// <summary>
        /// The provider function value is a bit mask: 1 means enumeration, 2 discovery, 4
        /// create/drop database and 8 direct connect. For example, a value of 10 (8 + 2) reports
        /// direct connect and discovery but neither enumeration nor create/drop.
        /// </summary>
        public override bool DbEnumerationSupport()
        {
            // Any failure while reading the flags is treated as "not supported".
            try
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                VsaiDB2Trace.FncData(13, 1, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                if (((int)DB2ConnPool.GetProvFunc() & 1) == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch { /* Ignore any exception */}

            return false;
        }

        public override bool DbDirectConnectSupport()
        {
            bool isDirectConnect = false;
            try
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                VsaiDB2Trace.FncData(14, 1, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                if (((int)DB2ConnPool.GetProvFunc() & 8) == 8)
                    isDirectConnect = true;
                else isDirectConnect = false;
            }
            catch { /* Ignore any exception */}

            return isDirectConnect;
        }

        public override bool DbDiscoverySupport()
        {
            bool isDiscover = false;
            try
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                VsaiDB2Trace.FncData(15, 1, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                if (((int)DB2ConnPool.GetProvFunc() & 2) == 2)
                    isDiscover = true;
                else isDiscover = false;
            }
            catch { /* Ignore any exception */}

            return isDiscover;
        }

        public override bool DbCreateDropDbSupport()
        {
            bool isCreateDrop = false;
            try
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                VsaiDB2Trace.FncData(16, 1, "DB2ConnPool.GetProvFunc().ToString():" + DB2ConnPool.GetProvFunc().ToString());
                if (((int)DB2ConnPool.GetProvFunc() & 4) == 4)
                    isCreateDrop = true;
                else isCreateDrop = false;
            }
            catch { /* Ignore any exception */}

            return isCreateDrop;
        }

        /// <summary>
        /// Wraps a DB2Connection in a VSConnection chosen by server type and version. The
        /// connection is returned in the same open or closed state it came in: it is opened here
        /// only if it was closed, and then closed again in the finally block.
        /// </summary>
        public override VSConnection CreateConnection(DbConnection dbConnection)
        {
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceInfo);
            VsaiDB2Trace.FncEntry(17);
            if (dbConnection == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2Provider).TraceError, "CreateConnection: DbConnection is null");
                VsaiDB2Trace.FncData(17, 1, "CreateConnection: DbConnection is null");
                throw new ArgumentException("CreateConnection: DbConnection is null"); // No loc required
            }
            DB2Connection conn = dbConnection as DB2Connection;
            if (conn == null)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "CreateConnection: Could not cast DbConnection to DB2Connection");
                VsaiDB2Trace.FncData(17, 2, "CreateConnection: Could not cast DbConnection to DB2Connection");
                throw new ArgumentException("CreateConnection: Could not cast DbConnection to DB2Connection"); // No loc required
            }
            VSConnection vsConnection = null;
            bool openConn = false;
            try
            {
                // open connection first
                if (conn != null)
                {
                    // because the IBM.Data.DB2.DB2Connection.ServerType won't be set 
                    // until conneciton is open, so we'll have to open connection first
                    if (conn.State == System.Data.ConnectionState.Closed)
                    {
                        conn.Open();
                        openConn = true;
                    }
                    // ServerType and ServerVersion are read only after the connection is open,
                    // because they are not set before that.
                    String type = conn.ServerType; // e.g. "DB2/NT"
                    String version = conn.ServerVersion;

                    if (type == null || type.Length == 0)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "Could not get ServerType from DB2Connection");
                        VsaiDB2Trace.FncData(17, 3, "Could not get ServerType from DB2Connection");
                        throw new CreateConnectionException("Could not get ServerType from DB2Connection"); // No loc required
                    }

                    if (version == null || version.Length == 0)
                    {
                        VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "Could not get ServerVersion from DB2Connection");
                        VsaiDB2Trace.FncData(17, 4, "Could not get ServerVersion from DB2Connection");
                        throw new CreateConnectionException("Could not get ServerVersion from DB2Connection"); // No loc required
                    }
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, version);
                    VsaiDB2Trace.FncData(17, 5, version);
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "server type:" + type);
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "server version:" + version);
                    VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "server type_version:" + type + "_" + version);
                    VsaiDB2Trace.FncData(17, 7, "server type:" + type);
                    VsaiDB2Trace.FncData(17, 8, "server version:" + version);
                    VsaiDB2Trace.FncData(17, 9, "server type_version:" + type + "_" + version);
                    VSConnectionManager connManager = VSConnectionManager.GetManager();
                    vsConnection = connManager.GetConnection(type, version, this, dbConnection);
                }
            }
            catch (Exception ex)
            {
                String msg = ex.Message;
                if (ex.InnerException != null)
                {
                    msg = ex.InnerException.Message;
                    VSTrace.WriteExceptionIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, ex.InnerException);
                    VsaiDB2Trace.FncData(17, 10, ex.InnerException.ToString());
                    VsaiDB2Trace.FncData(17, 11, ex.Message);
                }
                else
                {
                    VSTrace.WriteExceptionIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, ex);
                    VsaiDB2Trace.FncData(17, 12, ex.ToString());
                }
                throw new CreateConnectionException("Could not create VSConnection:" + ExtensionName + dbConnection.ToString(), ex); // No loc required
            }
            finally
            {
                // Closes only a connection this method opened itself, so a connection the caller
                // had already opened is left open.
                if (openConn)
                {
                    conn.Close();
                }
            }

            // The connection manager may return null instead of throwing, so this is checked
            // separately after the try block.
            if (vsConnection == null)
            {
                String info = "vsConnection = null"; // No loc required
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceError, "Could not create VSConnection:" + ExtensionName + dbConnection.ToString() + info);
                VsaiDB2Trace.FncData(17, 13, "Could not create VSConnection:" + ExtensionName + dbConnection.ToString() + info);
                throw new CreateConnectionException("Could not create VSConnection:" + ExtensionName + dbConnection.ToString()); // No loc required
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.IBMDB2LUW).TraceInfo);
            VsaiDB2Trace.FncRetcode(17, 0);
            return vsConnection;
        }

        /// <summary>
        /// This overload never throws; any failure is traced and the caller receives null. The
        /// filter argument is not used.
        /// </summary>
        public override VSConnection CreateConnection(DbConnection dbConnection, FilterInfo filterInfo)
        {
            VSConnection conn = null;
            VsaiDB2Trace.FncEntry(17);
            try
            {
                conn = CreateConnection(dbConnection);
            }
            catch (Exception ex)
            {
                VsaiDB2Trace.FncData(17, 14, ex.Message);
            }
            return conn;
        }

        /// <summary>
        /// The connection pool is created once and stored in a static field, so it is shared by all
        /// provider instances.
        /// </summary>
        protected override void InitializeFeatureList()
        {
            if (vsDb2ConnPool == null)
                vsDb2ConnPool = new DB2ConnPool();
            // The DB2Type enum is looked up by its full assembly-qualified name. If that exact
            // assembly cannot be loaded, GetType returns null and the enum calls throw.
            foreach (string dt in Enum.GetNames(System.Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208")))
            {
                // The "INVALID" member is skipped. Every other name is stored upper-cased and
                // marked as supported.
                if (string.Compare(dt.ToUpperInvariant(), "INVALID") != 0)
                {
                    // "SUPPORTED" - means we have special handing for that data type
                    ListOfDataTypeFeatures.Add(dt.ToUpperInvariant(), SupportEnum.Enabled);
                    // The length stored here is the length of the type's name, for example 7 for
                    // "VARCHAR", and not a column length.
                    ListOfDataTypeInfoInst.Add(dt.ToUpperInvariant(), new VSDataTypeInfo(ConvertToDbType(dt), dt.Length));
                }
            }

            Array data = Enum.GetValues(System.Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"));

            int i = 0;
            // The mapping is built only when it is empty, so repeated initialization does not add
            // duplicate keys. Names and values are paired by position, which relies on GetNames
            // and GetValues returning them in the same order.
            if (ListOfDatabaseTypeToDbTypeAsObjectInst.Count == 0)
            {
                // Create the mappings for the datatype to your database enum type e.g. IBM.Data.DB2.DB2Type. For example a database type
                // of INT will map to an internal/your database enum type, i.e. DB2Type.Int. This would be useful for things like setting parameters in a command building scenario
                foreach (Object enumValue in data)
                {
                    ListOfDatabaseTypeToDbTypeAsObjectInst.Add(Enum.GetNames(System.Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"))[i].ToUpperInvariant(), enumValue);
                    i++;
                }

                // subType might not be in the DB2Type enum
                ListOfDatabaseTypeToDbTypeAsObjectInst.Add("CHARACTER", DB2Type.Char);
                ListOfDatabaseTypeToDbTypeAsObjectInst.Add("CHARACTER VARYING", DB2Type.VarChar);
                ListOfDatabaseTypeToDbTypeAsObjectInst.Add("GRAPHIC VARYING", DB2Type.VarGraphic);
                ListOfDatabaseTypeToDbTypeAsObjectInst.Add("DOUBLE PRECISION", DB2Type.Double);
                ListOfDatabaseTypeToDbTypeAsObjectInst.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, DB2Type.TimeStampWithTimeZone);
                // BOOLEAN is added as CHAR only when the enum did not already supply a BOOLEAN
                // entry.
                if (!ListOfDatabaseTypeToDbTypeAsObjectInst.ContainsKey(VSDataType.SQL_TYPE_BOOLEAN))
                {
                    // BOOLEAN data type depends on the database version; treat BOOLEAN as CHAR for DB version < 9.7
                    ListOfDatabaseTypeToDbTypeAsObjectInst.Add(VSDataType.SQL_TYPE_BOOLEAN, DB2Type.Char);
                }
            }
            base.InitializeFeatureList();
        }

        /// <summary>
        /// The name must match a DB2Type member exactly, because Enum.Parse is case-sensitive here.
        /// An unknown name becomes VSDataTypeException, and an empty or null name becomes
        /// ArgumentException.
        /// </summary>
        public override DbType ConvertToDbType(string dbType)
        {
            VsaiDB2Trace.FncEntry(18);
            if (dbType == null || dbType.Length == 0)
            {
                throw new ArgumentException("ConvertToDbType");
            }
            DB2Type toRetType = DB2Type.Invalid;
            try
            {
                //we only record name of DB2Type at afore, so we have to use its name to find its DB2Type and get DbType from it

                Object convertObj = Enum.Parse(System.Type.GetType("IBM.Data.DB2.DB2Type, IBM.Data.DB2, Version=9.0.0.2, Culture=neutral, PublicKeyToken=7c307b91aa13d208"), dbType);
                if (convertObj != null)
                {
                    toRetType = (DB2Type)convertObj;
                }
            }
            catch (Exception ex)
            {
                throw new VSDataTypeException("Could not ConvertToDb2Type", ex); // No loc required

            }
            VsaiDB2Trace.FncRetcode(18, 0);
            // Return the DbType the provider maps the parsed type to.
            DB2Parameter db2Param = new DB2Parameter();
            db2Param.DB2Type = toRetType;
            return db2Param.DbType;
        }

        //DataObject will call this
        public override VSDataAdapter CreateDataAdapter(VSCommand vsSelectCommand)
        {
            // The select command must be a DB2Command, otherwise the cast throws
            // InvalidCastException.
            DbDataAdapter da = new DB2DataAdapter((DB2Command)vsSelectCommand.DbCommandInst);
            return new VSDataAdapter(da, this);
        }

        /// <summary>
        /// Generates the update, insert and delete commands from the select command using
        /// DB2CommandBuilder, so the select must be one the builder can derive commands from.
        /// </summary>
        public override VSDataAdapter CreateDASetAllCommands(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
                throw new ArgumentException("CreateDASetAllCommands");
            VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
            DB2CommandBuilder cb = new DB2CommandBuilder((DB2DataAdapter)vsDataAdapter.DbDataAdapterInst);
            vsDataAdapter.DbDataAdapterInst.UpdateCommand = cb.GetUpdateCommand();
            vsDataAdapter.DbDataAdapterInst.InsertCommand = cb.GetInsertCommand();
            vsDataAdapter.DbDataAdapterInst.DeleteCommand = cb.GetDeleteCommand();
            return vsDataAdapter;
        }

        public virtual VSDataAdapter CreateDASetInsertCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
                throw new ArgumentException("CreateDASetInsertCommand");
            VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
            DB2CommandBuilder cb = new DB2CommandBuilder((DB2DataAdapter)vsDataAdapter.DbDataAdapterInst);
            vsDataAdapter.DbDataAdapterInst.InsertCommand = cb.GetInsertCommand();
            return vsDataAdapter;
        }

        public override VSDataAdapter CreateDASetDeleteCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
                throw new ArgumentException("CreateDASetDeleteCommand");
            VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
            DB2CommandBuilder cb = new DB2CommandBuilder((DB2DataAdapter)vsDataAdapter.DbDataAdapterInst);
            vsDataAdapter.DbDataAdapterInst.DeleteCommand = cb.GetDeleteCommand();
            return vsDataAdapter;
        }

        public virtual VSDataAdapter CreateDASetUpdateCommand(VSCommand vsSelectCommand)
        {
            if (vsSelectCommand == null)
                throw new ArgumentException("CreateDASetUpdateCommand");
            VSDataAdapter vsDataAdapter = CreateDataAdapter(vsSelectCommand);
            DB2CommandBuilder cb = new DB2CommandBuilder((DB2DataAdapter)vsDataAdapter.DbDataAdapterInst);
            vsDataAdapter.DbDataAdapterInst.UpdateCommand = cb.GetUpdateCommand();
            return vsDataAdapter;
        }

        //called after create command builder
        //Get query parameters from underlying drivers
        public override void DeriveParameters(ref VSCommand vsCmd)
        {
            if (vsCmd == null || vsCmd.DbCommandInst == null)
            {
                throw new ArgumentException("DeriveResultSets");
            }
            // Commands that are not DB2Command are left unchanged, with no error raised.
            DB2Command db2Cmd = vsCmd.DbCommandInst as DB2Command;
            if (db2Cmd != null)
            {
                DB2CommandBuilder.DeriveParameters(db2Cmd);
            }
        }

        /// <summary>
        /// Validates the name only; no database is created here.
        /// </summary>
        public override void CreateDatabase(String dbName)
        {
            if (dbName == null || dbName.Length == 0)
            {
                throw new ArgumentException("CreateDatabase");
            }

        }

        /// <summary>
        /// Validates the name only; no database is dropped here.
        /// </summary>
        public override void DropDatabase(String dbName)
        {
            if (dbName == null || dbName.Length == 0)
            {
                throw new ArgumentException("DropDatabase");
            }
        }

        /// <summary>
        /// A DB2 error counts as a password failure only when its SQLSTATE is 08001 together with
        /// native error -30082.
        /// </summary>
        public override bool IsPasswordError(Exception exp)
        {
            bool isPasswordError = false;

            try
            {
                DB2Exception db2Exception = exp as DB2Exception;
                if (db2Exception == null)
                {
                    return isPasswordError;
                }

                for (int i = 0; i < db2Exception.Errors.Count; i++)
                {
                    if (0 == string.Compare(db2Exception.Errors[i].SQLState.Trim(), "08001"))
                    {
                        if (db2Exception.Errors[i].NativeError == -30082)
                        {
                            isPasswordError = true;
                            break;
                        }
                    }
                }
            }
            catch { /* Ignore any exception */}

            return isPasswordError;
        }

        public override bool IsDbException(Exception exp, out string dbMessage)
        {
            bool isDbException = false;
            dbMessage = null;

            try
            {
                DB2Exception db2Exception = exp as DB2Exception;
                if (db2Exception == null)
                {
                    return isDbException;
                }

                // Errors are concatenated with no separator between them, each one prefixed with
                // its index. dbMessage stays null only when the exception is not a DB2Exception.
                for (int i = 0; i < db2Exception.Errors.Count; i++)
                {
                    dbMessage += i + ": " + CNLS.loadString("GeneralError") + ": " + db2Exception.Errors[i].Message + ": " + db2Exception.Errors[i].NativeError + ": " + db2Exception.Errors[i].Source + ": " + db2Exception.Errors[i].SQLState; // No loc required
                }
                isDbException = true;
            }
            catch { /* Ignore any exception */}

            return isDbException;
        }

        public override void SetQuoteIgnore()
        {
            // 1 switches quote ignoring on; 0 turns it off, as in SetQuoteInclude.
            DB2ConnPool.SetQuoteIgnore(1);
        }

        public override void SetQuoteInclude()
        {
            DB2ConnPool.SetQuoteIgnore(0);
        }

        /// <summary>
        /// Always returns an empty dictionary.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, string> GetListOfLocalDbs()
        {
            return new System.Collections.Generic.Dictionary<string, string>();
        }

        /// <summary>
        /// Opens and closes a fresh connection only to test it. The connection is not disposed if
        /// Open throws, and the error text is returned through errorString.
        /// </summary>
        public override bool TestConn(string connStr, out string errorString)
        {
            errorString = null;
            bool success = false;

            try
            {
                DB2Connection newConnection = new DB2Connection(connStr);
                newConnection.Open();

                success = true;

                newConnection.Close();
            }
            catch (DB2Exception ex)
            {
                errorString = ex.Message;
                success = false;
            }
            catch (Exception exc)
            {
                errorString = exc.Message;
                success = false;
            }

            return success;
        }

        public override void CreateProviderToolbars()
        {
            setupToolBar();
        }

        /// <summary>
        /// Adds the DB2 development command bar to the IDE, one button per tool, each wired to its
        /// Click handler below. A bar of that name that already exists is reused.
        /// </summary>
        private void setupToolBar()
        {
            CommandBars cmdBars = (CommandBars)IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst.CommandBars;
            string barName = CNLS.loadString("DB2Toolbar");
            CommandBar bar = null;
            foreach (CommandBar cb in cmdBars)
            {
                if (cb.Name == barName)
                {
                    bar = cb;
                }
            }
            if (bar == null)
            {
                bar = cmdBars.Add(barName, MsoBarPosition.msoBarTop, System.Reflection.Missing.Value, true);
            }
            System.Drawing.Image img = new System.Drawing.Bitmap(16, 16);
            devctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_devctr"), img, devctr_Click);
            ctlctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_ctlctr"), img, ctlctr_Click);
            replctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_replctr"), img, replctr_Click);
            cmdctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_cmdctr"), img, cmdctr_Click);
            taskctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_taskctr"), img, taskctr_Click);
            hlthctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_hlthctr"), img, hlthctr_Click);
            jrnlctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_jrnlctr"), img, jrnlctr_Click);
            infoctr = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_infoctr"), img, infoctr_Click);
            ods = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_ods"), img, ods_Click);
            oda = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_oda"), img, oda_Click);
            ida = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_ida"), img, ida_Click);
            querytuner = ToolbarUtil.MakeANewButton(bar, CNLS.loadString("DB2Toolbar_querytuner"), img, querytuner_Click);
            bar.Visible = true;
        }

        #region Button Click Handlers

        /// <summary>
        /// Starts the batch file without waiting for it to exit. Any failure, including a batch file
        /// that cannot be found, shows only a generic message box.
        /// </summary>
        public void devctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                //executes Command Center in Development Perspective
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2dc.bat";
                //Provide the developerCC argument
                procInfo.Arguments = "dc";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }
            
        public void ctlctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                //executes Control Center
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2cc.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        public void replctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                //executes Replication Center
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2rc.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        public void cmdctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                            
                procInfo.FileName = "db2ce.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;
                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }

        public void taskctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                //executes Task Center
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2tc.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }// End of catch
        }

        public void hlthctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                //executes Health Center
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2hc.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();

            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }// End of catch
        }

        public void jrnlctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2journal.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }// End of catch
        }

        public void infoctr_Click(CommandBarButton barButton, ref bool someBool)
        {
            try
            {
                //executes Information Center
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                //Make a call to the back-end batch file
                procInfo.FileName = "db2ic.bat";
                procInfo.Arguments = "";
                procInfo.CreateNoWindow = true;

                System.Diagnostics.Process fcrProcess = System.Diagnostics.Process.Start(procInfo);
                fcrProcess.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            } // End of catch
        }

        /// <summary>
        /// An empty path means the tool was not located, and then the click does nothing. The path
        /// is never assigned in this file.
        /// </summary>
        public void ods_Click(CommandBarButton barButton, ref bool someBool)
        {
            if (!string.IsNullOrEmpty(odsPath))
            {
                RunOptimTool(odsPath, " -product com.ibm.datastudio.developer.product.ide");
            }
        }

        /// <summary>
        /// Called by the Optim administration tool command button
        /// </summary>
        public void oda_Click(CommandBarButton barButton, ref bool someBool)
        {
            if (!string.IsNullOrEmpty(odaPath))
            {
                RunOptimTool(odaPath, " -product com.ibm.datastudio.administrator.product.ide");
            }
        }

        public void ida_Click(CommandBarButton barButton, ref bool someBool)
        {
            if (!string.IsNullOrEmpty(idaPath))
            {
                RunOptimTool(idaPath, " -product com.ibm.rational.data.architect.product.ide");
            }
        }

        public void querytuner_Click(CommandBarButton barButton, ref bool someBool)
        {
            if (!string.IsNullOrEmpty(querytunerPath))
            {
                RunOptimTool(querytunerPath, " -product com.ibm.datatools.dsoe.product.ide");
            }
        }

        /// <summary>
        /// Like the batch launchers above, this does not wait for the process to exit. The
        /// argument begins with a space, and that space is passed on as part of the argument text.
        /// </summary>
        public void RunOptimTool(string execPath, string argument)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo procInfo = new System.Diagnostics.ProcessStartInfo();
                procInfo.UseShellExecute = false;
                procInfo.ErrorDialog = false;
                procInfo.FileName = execPath;
                procInfo.Arguments = argument;
                procInfo.CreateNoWindow = true;
                System.Diagnostics.Process.Start(procInfo);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(CNLS.loadString("GeneralError"), CNLS.loadString("DB2_GENERAL_ERROR"));
            }
        }
        
        #endregion
    }//end of class DB2VSProvider
}//end of namespace
