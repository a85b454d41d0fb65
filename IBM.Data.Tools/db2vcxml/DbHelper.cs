/*
 * Static DB2 helpers that quote identifiers and literals, read a statement's result columns, and
 * connect to read the server's platform and version. GetServerInfo opens the connection and lets
 * failures throw. TryGetPlatform, TryGetServerInfo and HandleConnectionError wrap it and turn
 * exceptions into a false result, the last two with error text. TestConnection builds on
 * TryGetServerInfo and reports the outcome in a message box.
 */
using System;
using System.Collections;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using System.Windows.Forms;


namespace IBM.Data.Tools.db2vcxml
{
    public class DbHelper
    {
        public DbHelper()
        {
        }

        #region Static Methods

        /// <summary>
        /// Trims the name and quotes it in place. Null and empty strings are left unchanged and
        /// unquoted. A name made only of spaces passes both checks, trims to empty, and becomes a
        /// pair of double quotes.
        /// </summary>
        public static void TrimAndQuoteIdentifier(ref String name)
        {
            if ( name == null )
                return;
            if ( name.Length == 0 )
                return;

            name = name.Trim();
            QuoteIdentifier(ref name);
        }

        /// <summary>
        /// Doubles every embedded double quote and wraps the whole input in double quotes. For ab"c
        /// the split gives ab and c, which rejoin as ab""c and are wrapped to "ab""c". Input with
        /// no quote takes the single-piece branch and is only wrapped. A null input throws at
        /// Split; TrimAndQuoteIdentifier is the variant that checks for null.
        /// </summary>
        public static void QuoteIdentifier(ref String input)
        {
            String[] strArray = input.Split('\"');
            String result = null;
            if ( strArray.Length <= 1 ) {
                result = input;
            } else {
                bool first = true;
                foreach ( String item in strArray ) {
                    if ( first ) {
                        result = item;
                        first = false;
                    } else {
                        result += '\"';
                        result += '\"';
                        result += item;
                    }
                }
            }
            String outs = '\"'.ToString();
            outs += result;
            outs += '\"';
            input = outs;
        }
        
        /// <summary>
        /// Doubles every single quote in place, so O'Brien becomes O''Brien. It does not add
        /// surrounding quotes, so the caller must place the result between single quotes. A null
        /// input throws at Split.
        /// </summary>
        public static void QuoteLiteral(ref String input)
        {
            String[] strArray = input.Split('\'');
            String result = null;
            if ( strArray.Length <= 1 ) {
                result = input;
            } else {
                bool first = true;
                foreach ( String item in strArray ) {
                    if ( first ) {
                        result = item;
                        first = false;
                    } else {
                        result += '\'';
                        result += '\'';
                        result += item;
                    }
                }
            }
            input = result;
        }

        /// <summary>
        /// Reads connection values from the settings, using ServerVersion as the user id as
        /// GetServerInfo also does, and drops the error text. A null keys leaves both lists null,
        /// whereas the other overload always returns non-null lists.
        /// </summary>
        public static bool ReadColumnInfo(ConnectionSettings keys, string outfile, 
            out ArrayList colNames, out ArrayList colTypes)
        {
            colNames = null;
            colTypes = null;

            if ( keys == null )
                return false;

            string testSql;
            return ReadColumnInfo(keys.Server,keys.ServerVersion,keys.dbUser,outfile,
                out colNames,out colTypes,out testSql);
        }
        
        /// <summary>
        /// Runs outfile as SQL command text inside a transaction and records each result column's
        /// DB2 type name and column name. It then rolls back, so changes the statement made within
        /// the transaction are undone. colNames and colTypes stay parallel, in result order. A null
        /// or empty command returns false with empty lists and no message. Any exception returns
        /// false with its text in nlsMsg, and the lists may keep entries read before the failure.
        /// </summary>
        public static bool ReadColumnInfo(string ServerName, string UserId, string Password, 
            string outfile, out ArrayList colNames, out ArrayList colTypes, 
            out string nlsMsg)
        {
            colTypes = new ArrayList();
            colNames = new ArrayList();
            nlsMsg = null;

            if ( outfile == null )
                return false;
            if ( outfile.Length == 0 )
                return false;


            DB2Connection conn = new DB2Connection();
            try {
                DB2Command cmd = new DB2Command(outfile,conn);
                DB2DataReader reader = null;

                conn.ConnectionString = "database=" + ServerName +
                    ";user Id=" + UserId + ";password=" + Password;

                conn.Open();

                DB2Transaction trans = conn.BeginTransaction();

                if ( trans != null )
                    cmd.Transaction = trans;

                reader = cmd.ExecuteReader();

                for ( int index = 0; index < reader.FieldCount; index++ ) {
                    colTypes.Add(reader.GetDataTypeName(index));
                    colNames.Add(reader.GetName(index));
                }

                reader.Close();
                if ( trans != null )
                    trans.Rollback();
                conn.Close();
                return true;
            } catch ( Exception er ) {
                nlsMsg = er.Message;
                conn.Close();
                return false;
            }
        }

        // get the platform version info
        public static void GetServerInfo( ConnectionSettings keys, out DbPlatformName eDbName, out DbPlatformVersion version, out string targetErr)
        {
            // Outputs default to NONE and null, and a null keys returns with those defaults. After
            // opening, it maps the server version string through DbConfigXml.ParseVersionNumber
            // and the server type through UserSettingsUtil.GetPlatformName. Exceptions are not
            // caught here; the wrapper methods catch them.
            DB2Connection conn = new DB2Connection();
            version= DbPlatformVersion.NONE;

			eDbName= DbPlatformName.NONE;
			targetErr=null;

            if ( keys == null )
                return;

            // With Database H, Server S, timeout 30, user U and password P, this yields
            // server=H;database=S;Connect Timeout=30;user Id=U;password=P. When Database is null
            // or empty, the server= part is left out.
            if ( keys.Database != null && keys.Database.Length > 0 )
                conn.ConnectionString = "server=" + keys.Database + 
                    ";database=" + keys.Server + ";Connect Timeout=" + keys.dbUID + ";user Id=" +
                    keys.ServerVersion + ";password=" + keys.dbUser;
            else
                conn.ConnectionString = "database=" + keys.Server + 
                    ";Connect Timeout=" + keys.dbUID + ";user Id=" +
                    keys.ServerVersion + ";password=" + keys.dbUser;


			targetErr=conn.ConnectionString;

			conn.Open();
			version= DbConfigXml.ParseVersionNumber(conn.ServerVersion);

			UserSettingsUtil.GetPlatformName(conn.ServerType,out eDbName);

            conn.Close();
        }

        /// <summary>
        /// Connects only when StringUtils.HasText accepts both ServerVersion and dbUser;
        /// otherwise it skips the connection and still returns true. A DB2Exception gives false and
        /// an errmsg made of the user name and one line per DB2 error. Other exception types reach
        /// the caller, and errmsg is untouched on success.
        /// </summary>
        public static bool HandleConnectionError(ref ConnectionSettings keys, 
            ref string errmsg )
        {
			bool retVal= false;

			DbPlatformName DbName= DbPlatformName.NONE;
			DbPlatformVersion version= DbPlatformVersion.NONE;
			string targetErr= null;

			if ( keys == null )
				return false;

			try {
				if ( StringUtils.HasText(keys.ServerVersion) && StringUtils.HasText(keys.dbUser) )
					GetServerInfo(keys,out DbName,out version,out targetErr);
				retVal = true;
			} catch ( DB2Exception error ) {				
				int loop = 0;
				bool bAuthFailed = false;
				string tmpMsg;
				int pos;
				
				// Prep Message
				errmsg= keys.UserName+":";

				// append to my message
				for ( loop=0;loop < error.Errors.Count;loop++ ) {
					// If any listed error carries this exact SQLState and native error pair, the
					// failure is marked for the handling below.
					if ( string.Compare(error.Errors[loop].SQLState.Trim(),"08001") == 0 &&
						error.Errors[loop].NativeError == -30082 )
						bAuthFailed = true;

					errmsg += loop.ToString() + ": " + CNLS.loadString("GeneralError")  
						+ ": " + error.Errors[loop].Message  
						+ ": " + error.Errors[loop].NativeError  
						+ ": " + error.Errors[loop].Source  
						+ ": " + error.Errors[loop].SQLState;
					errmsg += "\n";
				}
				
				if ( bAuthFailed ) 
				{
					// In that case the settings' user (ServerVersion) and password (dbUser) are
					// cleared, and the connection string (ClientName) loses both.
					keys.dbUser = "";
					keys.ServerVersion = "";
					tmpMsg = keys.ClientName;
					if ( StringUtils.HasText(tmpMsg) )
					{
						// cut the password from the connection string
						pos = tmpMsg.IndexOf(";Password");
						if ( pos < 0 )
							pos = tmpMsg.IndexOf(";password");
						if ( pos > 0 )
							tmpMsg = tmpMsg.Substring(0, pos);
						// cut the user from the connection string
						pos = tmpMsg.IndexOf(";user");
						if ( pos > 0 )
							tmpMsg = tmpMsg.Substring(0, pos);
					}
					keys.ClientName = tmpMsg;
				}

				retVal= false;
			}
            return retVal;
        }

        /// <summary>
        /// Returns true only when GetServerInfo finds a platform other than NONE. Every exception
        /// is swallowed and gives false with no error text.
        /// </summary>
        public static bool TryGetPlatform( ConnectionSettings keys, 
            out DbPlatformName eDbName, out DbPlatformVersion version, out string targetErr )
        {
			targetErr = null;
			eDbName = DbPlatformName.NONE;
			version = DbPlatformVersion.NONE;

			if ( keys == null )
				return false;

			bool retVal;
			try {
				GetServerInfo(keys,out eDbName,out version,out targetErr);
				retVal = (eDbName == DbPlatformName.NONE) ? false : true;
			} catch {
				retVal = false;
			}
			return retVal;
		}

        /// <summary>
        /// Works like TryGetPlatform but also returns error text. A DB2Exception yields one entry
        /// per DB2 error, with no separator between entries. Any other exception yields its
        /// message, and errmsg stays empty on success and on null keys.
        /// </summary>
        public static bool TryGetServerInfo(ConnectionSettings keys, 
            out DbPlatformName eDbName, 
            out DbPlatformVersion version,
            out string targetErr, out string errmsg)
        {
            errmsg = "";
            targetErr=null;
            bool retVal = false;
            eDbName = DbPlatformName.NONE;
            version = DbPlatformVersion.NONE;

            if ( keys == null )
                return false;

		    try {
                GetServerInfo(keys,out eDbName,out version,out targetErr);
                retVal = (eDbName == DbPlatformName.NONE) ? false : true;

    		} catch ( DB2Exception er ) {		
                // stuff it all in one string and send it back
                errmsg = "";
                for(int e=0;e<er.Errors.Count;e++)
                {
                    errmsg += e.ToString() + ": " + CNLS.loadString("GeneralError")  
                        + ": " + er.Errors[e].Message  
                        + ": " + er.Errors[e].NativeError  
                        + ": " + er.Errors[e].Source  
                        + ": " + er.Errors[e].SQLState;
                }                              
                retVal = false;
            } catch ( Exception er ) {
                errmsg = er.Message;
                retVal = false;
            }
            return retVal;
        }

        // Test the connection - display a MB if info is not valid
        public static void TestConnection(ConnectionSettings keys)
        {
            // Shows a wait cursor while TryGetServerInfo runs and restores it before any dialog
            // appears. Failure, including a null keys, shows the failure text with errmsg; success
            // shows the success text. An exception from these calls shows the failure text with
            // the exception message.
            try {
                DbPlatformName DbName;
                DbPlatformVersion version;
                string errmsg=null;
                string outerr;
                Cursor cur = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                bool bConnected = TryGetServerInfo(keys, out DbName, out version, out outerr, out errmsg);
                Cursor.Current = cur;
                if ( bConnected == false ) {
                    MessageBox.Show(CNLS.loadString("TestConnectionFailed") + " : "+
                        errmsg, CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
                    return;
                }

                MessageBox.Show(CNLS.loadString("TestConnectionSucceeded"),CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
            } catch ( Exception er ) {
                MessageBox.Show(CNLS.loadString("TestConnectionFailed") + er.Message,
                    CNLS.loadString("NMP_DAWIZARD_CONPAGE_CAPTION"));
            }
        }

        /// <summary>
        /// Tables and views use TABSCHEMA and TABNAME on every platform, and functions use
        /// FUNCSCHEMA and SPECIFICNAME. Procedures use PROCSCHEMA with SPECIFICNAME, except on
        /// OS390, where the name column is PROCNAME. An unlisted platform or object type leaves
        /// both outputs null.
        /// </summary>
        public static void GetSchemaAndNameColumns(ObjectType objType, DbPlatformName dbName,out string schema, out string table)
        {
            schema = null;
            table = null;

            switch ( dbName ) {
                case DbPlatformName.UW:
                case DbPlatformName.AIX:
                case DbPlatformName.LINUX:
                case DbPlatformName.SOLARIS:
                    if ( objType == ObjectType.TABLE ) {
                        schema = "TABSCHEMA";
                        table = "TABNAME";
                    } else if ( objType == ObjectType.VIEW ) {
                        schema = "TABSCHEMA";
                        table = "TABNAME";
                    } else if ( objType == ObjectType.SP ) {
                        schema = "PROCSCHEMA";
                        table = "SPECIFICNAME";
                    } else if ( objType == ObjectType.UDF ) {
                        schema = "FUNCSCHEMA";
                        table = "SPECIFICNAME";
                    }
                    break;
                case DbPlatformName.AS400:
                    if ( objType == ObjectType.TABLE ||
                        objType == ObjectType.VIEW 
                        ) {
                        schema = "TABSCHEMA";
                        table = "TABNAME";
                    } else if ( objType == ObjectType.SP ) {
                        schema = "PROCSCHEMA";
                        table = "SPECIFICNAME";
                    } else if ( objType == ObjectType.UDF ) {
                        schema = "FUNCSCHEMA";
                        table = "SPECIFICNAME";
                    } 
                    break;
                case DbPlatformName.OS390:
                    if ( objType == ObjectType.TABLE ||
                        objType == ObjectType.VIEW 
                        ) {
                        schema = "TABSCHEMA";
                        table = "TABNAME";
                    } else if ( objType == ObjectType.SP ) {
                        schema = "PROCSCHEMA";
                        table = "PROCNAME";
                    } else if ( objType == ObjectType.UDF ) {
                        schema = "FUNCSCHEMA";
                        table = "SPECIFICNAME";
                    }
                    break;
            }
        }

        #endregion Static Methods
    }
}
