using System;
using System.Data.Common;
using System.Data;
using Microsoft.VisualStudio.Data;

using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// VSDataObjectConceptMapper
    /// </summary>
    public sealed class VSDataObjectConceptMapper : DataObjectConceptMapper
    {
        public VSDataObjectConceptMapper ()
        {
        }
        
        /// <summary>
        /// 142688 DTP: Arrays (non-predefined) not supported. This method overrides Visual Studio DataObjectConceptMapper class's MapValuesToConcept method
        /// inorder to provide array type's source type information to editors ( DTP editors  ) through GetObjectDefinition method
        /// </summary>
        /// <param name="typeName">Name of the type of object</param>
        /// <param name="conceptName">Name of the concept</param>
        /// <param name="values">Object</param>
        /// <returns></returns>
        public override object MapValuesToConcept(string typeName, string conceptName, object[] values)
        {
            // Stays null when the concept name is none of the three handled ones, when values is
            // null or empty, or when any lookup below throws, so callers must accept a null
            // result.
            object ret = null;

            VSConnectionSupport connectionSupport = null;
            bool isIDS = false;
            // Any failure reading the site or its connection support, including a site that is not
            // a DataConnection, is swallowed and treated as a non-Informix connection.
            try
            {
                DataConnection dNC = this.Site as DataConnection;
                connectionSupport = dNC.ConnectionSupport as VSConnectionSupport;
                if (connectionSupport.InvariantName.Equals("IBM.Data.Informix"))
                //174347 - Bugfix: DTP mapping for IDS is incorrect
                {
                    isIDS = true;
                }
            }
            catch
            {
                isIDS = false;
            }
            // Concept names are compared upper-cased, so "ProviderDbType" and "PROVIDERDBTYPE"
            // take the same branch.
            if (conceptName.ToUpperInvariant().Equals("PROVIDERDBTYPE") == true)
            {
                if (values != null && values.Length > 0)
                {
                    // values[0] must be a string; a non-string throws InvalidCastException here,
                    // outside any try block. Example: " varchar " becomes "VARCHAR" before the
                    // switch.
                    string sqlType = ((string)values[0]).ToUpperInvariant().Trim();
                    // For Informix connections the provider connection itself decides the type,
                    // and the switch below is never reached, even when that lookup fails and null
                    // is returned.
                    if (isIDS)
                    {
                        DataConnection dataConn = this.Site as DataConnection;
                        if (dataConn != null)
                        {
                            System.Data.Common.DbConnection dbConn = null;
                            try
                            {
                                // 145253 - Bug Fix: IDS - Cannot open DTP editors in VS Shell
                                dbConn = dataConn.GetLockedProviderObject(-1) as System.Data.Common.DbConnection;
                                VSConnection conn = GetVSConnectionReference(dataConn, dbConn);
                                // ret is still null here, so GetProviderDBType receives null as
                                // its first argument.
                                ret = conn.GetProviderDBType(ret, sqlType);
                            }
                            catch
                            {
                            }
                            finally
                            {
                                if (dbConn != null)
                                    dataConn.UnlockProviderObject();
                            }
                        }
                        // Returns null if the site is not a DataConnection or the lookup threw,
                        // because the catch block is empty.
                        return ret;
                    }
                    // The case labels must stay upper-case and trimmed to match the normalised
                    // sqlType; any name not listed falls to the default and maps to DbType.String.
                    switch (sqlType)
                    {
                        //149394	DB2i - VS: DTP editors: column type out of range
                        //assign the sqlType to a non sql empty char type to avoid 
                        //using sqltype as a param to set proper size for a param or column
                        case "CHAR":
                        case "NCHAR":
                        case "CHARACTER":
                        case "VARCHAR":
                        case "LONGVAR":
                        case "GRAPHIC":
                        case "VARGRAPHIC":
                        case "LONG VARGRAPHIC":
                        case "LONG VARCHAR":
                        //177304 - [AIX][ALL][NUMPACK]:"IN TABLESPACE NOT ALLOWED" error opening Add Column window
                        case "LVARCHAR":
                        case "CLOB":
                        case "DBCLOB":
                        case "TEXT": //163024 - DPM: DDL: CLOB length unit should not be null when select unit 
                        case "INTERVAL": //168618 - LUW BLU: Interval type shows in Json as unsupported
                            // LUW Serialized String OR Serialized set to 1071 - Datacare bug
                            ret = DbType.String; break;
                        case "DATE":
                            ret = DbType.Date; break;
                        #region SERIAL fix: 10/12/2012
                        //162126 - IDS: Mapping is incorrect
                        case "SERIAL":
                            ret = DbType.Int32; break;
                        case "SERIAL8":
                        case "BIGSERIAL": //163884 - LUW: IDS: Mapping is incorrect 
                            ret = DbType.Int64; break;
                        #endregion SERIAL fix: 10/12/2012
                        #region TIMESTAMP TZ fix: 10/12/2012
                        //163884 - LUW: IDS: Mapping is incorrect
                        case "TIME":
                            ret = DbType.Time; break;
                        // DATETIME and TIMESTAMP variants hold a date as well as a time, so
                        // they map to DbType.DateTime, and the framework branch to
                        // System.DateTime.
                        case "DATETIME":
                        case "TIMESTAMP":
                        case "TIMESTMP":
                            ret = DbType.DateTime; break;
                        case "TIMESTAMP WITH TIME ZONE":
                        case "TIMESTAMPWITHTIMEZONE":
                        case "TIMESTZ":
                            ret = DbType.DateTimeOffset; break;
                        #endregion TIMESTAMP TZ fix: 10/12/2012
                        #region INT fix: 10/12/2012
                        // INT8 shares DbType.Int32 with INTEGER, while SERIAL8 and BIGSERIAL map
                        // to Int64.
                        case "INTEGER":
                        case "INT8":
                            ret = DbType.Int32; break;
                        case "SMALLINT":
                            ret = DbType.Int16; break;
                        case "BIGINT":
                            ret = DbType.Int64; break;
                        //162166 -IDS: Error with mapping
                        case "BINARY":
                            ret = DbType.Binary; break;
                        #endregion INT fix: 10/12/2012
                        #region FLOAT fix: 10/12/2012
                        case "DECIMAL":
                            ret = DbType.Decimal; break;
                        case "DOUBLE":
                        case "FLOAT":
                        case "DOUBLE PRECISION":
                            ret = DbType.Double; break;
                        //173606 - LUW BLU NUMBER: Money: Money to decimal
                        case "MONEY":
                            ret = DbType.Decimal; break;
                        case "REAL":
                        case "SMALLFLOAT":
                            ret = DbType.Single; break;
                        //170670 - LUW DECFLOAT XML and OTHERS: .NET data type missing
                        //169643, 171967 - System.NotSupportedException - LUW 102 ( DECFLOAT )
                        case "DECFLOAT":
                            ret = DbType.Decimal; break;
                        case "NUMERIC":
                            ret = DbType.Decimal; break;
                        #endregion FLOAT fix: 10/12/2012
                        #region VARBINARY fix: 10/12/2012
                        case "VARBIN":
                        case "VARG":
                        case "ROWID":
                        case "LONG VARCHAR FOR BIT DATA":
                        case "CHAR FOR BIT DATA":
                        case "LONGVARG":
                        //162185 - IDS: Column Alteration: Incorrect Mapping
                        //VARBINARY was not allowed to verify the DDL generated to create a column in DTP editors
                        //to resolve this, the verification of all the 5C* calls is done for both VARBIN and VARBINARY  in ShellManager.cs
                        case "VARBINARY":
                        case "BYTE":
                            ret = DbType.Binary; break;
                        #endregion VARBINARY fix: 10/12/2012
                        #region 175649 - Cloud Alias ( ID )
                        case "BOOLEAN":
                            ret = DbType.Boolean; break;
                        case "BLOB":
                            ret = DbType.Binary; break;
                        #endregion
                        #region 
                        //170670 - LUW DECFLOAT XML and OTHERS: .NET data type missing                   
                        case "XML":
                            ret = DbType.Xml; break;
                        #endregion
                        default:
                            ret = DbType.String; break;
                    }
                }
            }
            else if (conceptName.ToUpperInvariant().Equals("FRAMEWORKDATATYPE") == true)
            {
                if (values != null && values.Length > 0)
                {
                    // Same normalisation and Informix hand-off as the provider DbType branch; the
                    // switch below returns a type name string.
                    string sqlType = ((string)values[0]).ToUpperInvariant().Trim();
                    if (isIDS)
                    {
                        DataConnection dataConn = this.Site as DataConnection;
                        if (dataConn != null)
                        {
                            System.Data.Common.DbConnection dbConn = null;
                            try
                            {
                                // 145253 - Bug Fix: IDS - Cannot open DTP editors in VS Shell
                                dbConn = dataConn.GetLockedProviderObject(-1) as System.Data.Common.DbConnection;
                                VSConnection conn = GetVSConnectionReference(dataConn, dbConn);
                                ret = conn.GetFrameworkType(ret, sqlType);
                            }
                            catch
                            {
                            }
                            finally
                            {
                                if (dbConn != null)
                                    dataConn.UnlockProviderObject();
                            }
                        }
                        return ret;
                    }
                    switch (sqlType)
                    {
                        //149394	DB2i - VS: DTP editors: column type out of range
                        //assign the sqlType to a non sql empty char type to avoid 
                        //using sqltype as a param to set proper size for a param or column
                        case "CHAR":
                        case "NCHAR":
                        case "CHARACTER":
                        case "VARCHAR":
                        case "LONGVAR":
                        case "GRAPHIC":
                        case "VARGRAPHIC":
                        case "LONG VARGRAPHIC":
                        case "LONG VARCHAR":
                        //177304 - [AIX][ALL][NUMPACK]:"IN TABLESPACE NOT ALLOWED" error opening Add Column window
                        case "LVARCHAR":
                        case "CLOB":
                        case "DBCLOB":
                        case "TEXT":
                        // LUW Serialized String OR Serialized set to 1071 - Datacare bug
                        case "INTERVAL": //168618 - LUw BLU: Interval type shows in Json as unsupported
                            ret = "System.String"; break;
                        case "DATE":
                            ret = "System.DateTime"; break;
                        #region SERIAL fix: 10/12/2012
                        //162126 - IDS: Mapping is incorrect
                        case "SERIAL":
                            ret = "System.Int32";
                            break;
                        case "SERIAL8":
                        case "BIGSERIAL": //163884 - LUW: IDS: Mapping is incorrect 
                            ret = "System.Int64"; break;
                        #endregion SERIAL fix: 10/12/2012
                        #region TIMESTAMP TZ fix: 10/12/2012
                        //163884 - LUW: IDS: Mapping is incorrect
                        case "TIME":
                            ret = "System.TimeSpan"; 
                            break;
                        case "DATETIME":
                        case "TIMESTAMP":
                        case "TIMESTMP":
                            ret = "System.DateTime"; break;
                        case "TIMESTAMP WITH TIME ZONE":
                        case "TIMESTAMPWITHTIMEZONE":
                        case "TIMESTZ":
                            ret = "System.DateTimeOffset"; break;
                        #endregion TIMESTAMP TZ fix: 10/12/2012
                        #region INT fix: 10/12/2012
                        case "INTEGER":
                        case "INT8":
                            ret = "System.Int32"; break;
                        case "BIGINT":
                            ret = "System.Int64"; break;
                        //162166 -IDS: Error with mapping
                        case "BINARY":
                            ret = "System.Byte[]"; break;
                        #endregion INT fix: 10/12/2012
                        #region FLOAT fix: 10/12/2012
                        case "DECIMAL":
                            ret = "System.Decimal"; break;
                        case "FLOAT":
                        case "DOUBLE":
                        case "DOUBLE PRECISION":
                            ret = "System.Double"; break;
                        //173606 - LUW BLU NUMBER: Money: Money to decimal
                        case "MONEY":
                            ret = "System.Decimal"; break;
                        case "REAL":
                        case "SMALLFLOAT":
                            ret = "System.Single"; break;
                        //170670 - LUW DECFLOAT XML and OTHERS: .NET data type missing
                        //169643, 171967 - System.NotSupportedException - LUW 102 ( DECFLOAT )
                        //177499 - [AIX][LUW][DATACARE][RAPTOR][BLU - Number]:not properly delimited data set in DB2 for 32-bit Raptor Restored instance
                        case "DECFLOAT":
                        case "DECIMALFLOAT":
                            ret = "System.Decimal"; break;
                        case "NUMERIC":
                            ret = "System.Decimal"; break;
                        #endregion FLOAT fix: 10/12/2012                        
                        #region VARBINARY fix: 10/12/2012
                        case "VARBIN":
                        case "VARG":
                        case "ROWID":
                        case "LONG VARCHAR FOR BIT DATA":
                        case "CHAR FOR BIT DATA":
                        case "LONGVARG":
                        //162185 - IDS: Column Alteration: Incorrect Mapping
                        //VARBINARY was not allowed to verify the DDL generated to create a column in DTP editors
                        //to resolve this, the verification of all the 5C* calls is done for both VARBIN and VARBINARY  in ShellManager.cs
                        case "VARBINARY":
                        case "BYTE":
                            ret = "System.Byte[]"; break;
                        #endregion VARBINARY fix: 10/12/2012
                        #region 175649 - Cloud Alias ( ID )
                        // BOOLEAN and SMALLINT both report System.Int16 here, while the provider
                        // DbType branch maps BOOLEAN to DbType.Boolean.
                        case "BOOLEAN":
                        case "SMALLINT":
                            ret = "System.Int16"; break;
                        case "BLOB":
                            ret = "System.Byte[]"; break;
                        #endregion
                        #region 
                        //170670 - LUW DECFLOAT XML and OTHERS: .NET data type missing                   
                        case "XML":
                            ret = "System.String"; break;
                        #endregion                        
                        default:
                            ret = "System.String"; break;
                    }
                }
            }
            else if (conceptName.ToUpperInvariant().Equals("PROVIDERDATATYPE") == true)
            {
                if (values != null && values.Length > 0)
                {
                    // values[0] as string yields null for a non-string, and the next line would
                    // then throw NullReferenceException outside the try block.
                    string sourceName = values[0] as System.String;
                    sourceName = sourceName.ToUpperInvariant().Trim();
                    // The short name VARBIN is widened to VARBINARY before the lookup, so both
                    // spellings resolve to the same database type.
                    if (sourceName.ToUpperInvariant().Equals("VARBIN") == true)
                    {
                        sourceName = "VARBINARY";
                    }
                    DataConnection dataConn = this.Site as DataConnection;
                    if (dataConn != null)
                    {
                        System.Data.Common.DbConnection dbConn = null;
                        try
                        {
                            // This branch runs for every provider, including Informix; the lock is
                            // always released in finally once a connection is obtained.
                            dbConn = dataConn.GetLockedProviderObject(-1) as System.Data.Common.DbConnection;                            
                            if (dbConn != null)
                            {
                                connectionSupport = dataConn.ConnectionSupport as VSConnectionSupport;
                                string strInvariantName = connectionSupport.InvariantName;
                                //176035 - VAULTR[DTP SOURCE]Simple update work fail on Column Binary
                                IBM.Data.Tools.Provider.Common.VSProvider provider = IBM.Data.Tools.Provider.Common.ProviderManager.GetManager().GetProvider(strInvariantName);
                                IBM.Data.Tools.Provider.Common.VSConnection vsConn = provider.CreateConnection(dbConn);
                                // A user-defined array type name is replaced by its element source
                                // type, so the lookup below sees a built-in type name.
                                sourceName = GetSourceType(connectionSupport, vsConn, sourceName);     // array type -> source type of the type name
                                ret = vsConn.GetDbTypeAsObjectFromDatabaseType(sourceName);
                                // An unknown type name throws, but the empty catch swallows it and
                                // the method returns null.
                                if (ret == null)
                                {
                                    throw new Exception("Unknown typename" + sourceName);
                                }
                                // The boxed type value is unboxed to int and re-boxed, so callers
                                // get an int rather than the provider's own enum value.
                                ret = (int)ret;
                            }
                        }
                        catch
                        { 
                        }
                        finally
                        {
                            if (dbConn != null)
                                dataConn.UnlockProviderObject();
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns strTypeName unchanged when arrays are not supported, when no array types exist,
        /// or when no entry matches the name.
        /// </summary>
        private string GetSourceType(VSConnectionSupport connSup, VSConnection vsConn, string strTypeName)
        {           
            if (UIUtilities.isArrayDTSupported(vsConn.DataConn) == true)
            {
        //142688 DTP: Arrays (non-predefined) not supported
                VSCommand dbCom = GetDbArrayObjectDetails(connSup.Connection as DB2Connection);
                // TableName is assigned before the null check, so a null table throws here instead
                // of being skipped.
                DataTable dt = dbCom.GetDataTable();
                // The table name must be "ArrayType" because the XPath below selects rows by that
                // element name under the default DataSet root "NewDataSet".
                dt.TableName = "ArrayType";
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataSet ds = new DataSet();
                    ds.Tables.Add(dt);
                    string xml = ds.GetXml();
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    xmlDoc.LoadXml(xml);
                    System.Xml.XmlNode node = xmlDoc.SelectSingleNode("NewDataSet");
                    System.Xml.XmlNodeList nodeList = node.SelectNodes("ArrayType");
                    string strName;
                    foreach (System.Xml.XmlNode treeNode in nodeList)
                    {
                        // AS400 catalogs name the type column USER_DEFINED_TYPE_NAME; the other
                        // catalogs use NAME. The match is case-sensitive and exact, and the first
                        // match wins.
                        strName = (vsConn.DataConn.DbPlatformName.Equals("AS400") == true) ? treeNode.SelectSingleNode("USER_DEFINED_TYPE_NAME").InnerXml :
                            treeNode.SelectSingleNode("NAME").InnerXml;
                        if (strName.Equals(strTypeName) == true)
                        {
                            // The DB2_400 query returns SOURCE_TYPE rather than SOURCETYPE, so
                            // the source type is read from the column of that platform's name.
                            strTypeName = treeNode.SelectSingleNode((vsConn.DataConn.DbPlatformName.Equals("AS400") == true) ? "SOURCE_TYPE" : "SOURCETYPE").InnerXml;
                            break;
                        }
                    }
                }
            }
            return strTypeName;
        }

        /// <summary>
        /// commandType is ignored; the command is always created as CommandType.Text.
        /// </summary>
        VSCommand GetCommand(DB2Connection dbConnection, string commandText, CommandType commandType)
        {
            VSCommand ret = null;
            try
            {
                DbCommand dbCommand = dbConnection.CreateCommand();
                dbCommand.CommandText = commandText;
                dbCommand.CommandType = CommandType.Text;
                dbCommand.Connection = dbConnection;


                ret = new VSCommand(dbCommand);

            }
            catch (Exception e)
            {

                throw new VSProviderException("GetCommand failed:", e);
            }
            if (ret == null)
            {
                throw new VSProviderException("GetCommand returned null");
            }
            return ret;
        }
        /// <summary>
        /// Only array types whose element type is in the listed built-in set are returned; each
        /// server type reads its own catalog and column names.
        /// </summary>
        VSCommand GetDbArrayObjectDetails(DB2Connection dbConnection)
        {
            string builderText = "";
            if (dbConnection.eServerType.ToString().Equals("DB2_390") == true)
            {
                builderText = "SELECT NAME, SCHEMA, SOURCETYPE, LENGTH, SCALE, ARRAYLENGTH "
                    + "FROM SYSIBM.SYSDATATYPES "
                    + "WHERE (ARRAYLENGTH > 0) "
                    //++ 142688 DTP: Arrays (non-predefined) not supported
                    + "AND ((SOURCETYPE = 'VARCHAR') OR (SOURCETYPE = 'INTEGER') OR (SOURCETYPE = 'DECIMAL') OR "
                    + "(SOURCETYPE = 'BIGINT') OR (SOURCETYPE = 'CHARACTER') OR (SOURCETYPE = 'DATE') OR (SOURCETYPE = 'DECFLOAT') OR "
                    + "(SOURCETYPE = 'DOUBLE') OR (SOURCETYPE = 'DECIMAL') OR (SOURCETYPE = 'FLOAT') OR "
                    + "(SOURCETYPE = 'DYNARRAY') OR (SOURCETYPE = 'GRAPHIC') OR (SOURCETYPE = 'NUMERIC') OR (SOURCETYPE = 'REAL') OR "
                    + "(SOURCETYPE = 'SMALLINT') OR (SOURCETYPE = 'TIME') OR (SOURCETYPE = 'TIMESTAMP') OR "
                  //-- 142688 DTP: Arrays (non-predefined) not supported
                    + "(SOURCETYPE = 'VARGRAPHIC'))";
            }
            else if (dbConnection.eServerType.ToString().Equals("DB2_UW") == true)
            {
                builderText = "SELECT NAME, SCHEMA, SOURCETYPE, LENGTH, SCALE, DEFINERTYPE, ARRAY_LENGTH "
                    + "FROM SYSIBM.SYSDATATYPES "
                    + "WHERE (ARRAY_LENGTH > 0) "
                    //++ 142688 DTP: Arrays (non-predefined) not supported
                    + "AND ((SOURCETYPE = 'VARCHAR') OR (SOURCETYPE = 'INTEGER') OR (SOURCETYPE = 'DECIMAL') OR " 
                    + "(SOURCETYPE = 'BIGINT') OR (SOURCETYPE = 'CHARACTER') OR (SOURCETYPE = 'DATE') OR (SOURCETYPE = 'DECFLOAT') OR "
                    + "(SOURCETYPE = 'DOUBLE') OR (SOURCETYPE = 'DECIMAL') OR (SOURCETYPE = 'FLOAT') OR " 
                    + "(SOURCETYPE = 'DYNARRAY') OR (SOURCETYPE = 'GRAPHIC') OR (SOURCETYPE = 'NUMERIC') OR (SOURCETYPE = 'REAL') OR "
                    + "(SOURCETYPE = 'SMALLINT') OR (SOURCETYPE = 'TIME') OR (SOURCETYPE = 'TIMESTAMP') OR " 
                  //-- 142688 DTP: Arrays (non-predefined) not supported
                    + "(SOURCETYPE = 'VARGRAPHIC'))";
            }
            else if (dbConnection.eServerType.ToString().Equals("DB2_400") == true)
            {
                builderText = " SELECT "
                + "USER_DEFINED_TYPE_NAME, "
                + "USER_DEFINED_TYPE_SCHEMA, "
                + "SOURCE_TYPE, "
                + "LENGTH, "
                + "NUMERIC_SCALE, "
                + "MAXIMUM_CARDINALITY FROM QSYS2.SYSTYPES WHERE  ( MAXIMUM_CARDINALITY IS NOT NULL ) "
                + "AND ((SOURCE_TYPE = 'VARCHAR')  OR (SOURCE_TYPE = 'INTEGER') OR (SOURCE_TYPE = 'INT') OR (SOURCE_TYPE = 'DECIMAL')  "
                + "OR (SOURCE_TYPE = 'BIGINT') OR (SOURCE_TYPE = 'CHARACTER') OR (SOURCE_TYPE = 'DATE')  OR (SOURCE_TYPE = 'DECFLOAT') "
                + "OR (SOURCE_TYPE = 'DEC') OR (SOURCE_TYPE = 'DECIMAL')  "
                + "OR (SOURCE_TYPE = 'FLOAT') OR (SOURCE_TYPE = 'DYNARRAY') OR (SOURCE_TYPE = 'GRAPHIC')  "
                + "OR (SOURCE_TYPE = 'NUMERIC') OR (SOURCE_TYPE = 'NUM') OR (SOURCE_TYPE = 'SMALLINT')  "
                + "OR (SOURCE_TYPE = 'TIME') OR (SOURCE_TYPE = 'TIMESTAMP') OR (SOURCE_TYPE = 'VARGRAPHIC')  "
                + "OR (SOURCE_TYPE = 'REAL') OR (SOURCE_TYPE = 'DOUBLE') ) "
                + "ORDER BY USER_DEFINED_TYPE_NAME ";
            }

            // For a server type other than the three listed, builderText stays empty and an empty
            // command text is passed on.
            return GetCommand(dbConnection, builderText, CommandType.Text);
        }

        #region Utility Methods
        /// <summary>
        /// Returns null when either connection is null; callers above then dereference the result,
        /// and the resulting exception is caught by their empty catch blocks.
        /// </summary>
        public static VSConnection GetVSConnectionReference(DataConnection dataConn, DbConnection dbConn)
        {
            VSConnection connRef = null;
            if (dbConn != null && dataConn != null)
            {               
                VSConnectionSupport connectionSupport = dataConn.ConnectionSupport as VSConnectionSupport;
                string strInvariantName = connectionSupport.InvariantName;
                IBM.Data.Tools.Provider.Common.VSProvider provider = IBM.Data.Tools.Provider.Common.ProviderManager.GetManager().GetProvider(strInvariantName);
                connRef = provider.CreateConnection(dbConn);                  
            }
            return connRef;
        }
        #endregion Utility Methods
    }
}
