/*
 * Wraps a DB2 model connection for stored procedure and query tooling. It works out which platform
 * the connection targets, runs a procedure synchronously and returns its RETURN values, and asks
 * an SQL analyzer for the columns a SELECT yields. Every constructor goes through
 * internalInitialization, which builds the analyzer and defaults the vendor to IBM_DB2 and the
 * version to DB_VERSION_9. When connection XML is supplied, it also replaces the model connection
 * with one parsed from that XML and derives the schema and platform flags. ExecuteSP and
 * GetResultSetColumns both use the model connection left by this setup or by ModelConnInstance.
 */
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbax;
using IBM.Data.Tools.db2vdbtk;
using IBM.Data.Tools.db2vtask;
using System;
using System.Collections;
using System.Data;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.BravoZa
{
    [Guid("BD13F22B-9FF9-426a-BA76-262335DEB3AD")]
    public class IBMSPMetaDataParser
    {
        public enum DBVENDOR
        {
            NONE = 0,
            IBM_DB2 = 1,
            MS_SQL_SERVER = 2,
            OTHERS = 3
        }

        /// <summary>
        /// Set by internalInitialization or ModelConnInstance; it becomes null when parsing the
        /// connection XML throws.
        /// </summary>
        ModelConn m_modelConn = null;
        /// <summary>
        /// Platform flags, filled together by GetThePlatformDBInfo when connection XML is parsed.
        /// The OS390 and AS400 setters keep those two from both being true.
        /// </summary>
        bool m_os390 = false;
        bool m_as400 = false;
        bool m_luw = false;
        bool m_ids = false;

        public delegate db2vcmui.nongui.IBMDB2DataType ResultSetTypeHandler(object sender, IBM.Data.Tools.db2vcmui.eventargs.IBMVSNetEventArgs arg);

        protected LandaNexQLAnalyzer m_sqlParserAnalyzer;

        DbPlatformVersion m_DbPlatformVersion = DbPlatformVersion.NONE;

        string m_modelSchema = null;
        System.Enum m_dbVendor;


        /// <summary>
        /// This methods determines the type of database collecting all the required information
        /// </summary>
        public static DbPlatformVersion GetThePlatformDBInfo(ModelConn mc, out bool os390,
            out bool as400, out bool luw, out bool ids)
        {
            // Every flag starts false and the branches below set exactly one of them, so any
            // platform name other than OS390, AS400 or LUW is reported as ids.
            os390 = false;
            as400 = false;
            luw = false;
            ids = false;

            // With no connection, no task is created and the result is fixed at LUW with
            // DB_VERSION_9.
            if (mc == null)
            {
                luw = true;
                return DbPlatformVersion.DB_VERSION_9;
            }


            TaskManager tm = TaskManager.createTaskManager();

            TaskServerDataAccess tsda = new TaskServerDataAccess();


            // The script task is created with empty script text; only its PlatformName and
            // PlatformVersion are read.
            TaskExecuteScript task = tsda.createTaskExecuteScript("", "", tm, mc);

            DbPlatformName name = task.PlatformName;

            if (name.Equals(DbPlatformName.OS390))
            {
                os390 = true;
            }
            else
            {
                if (name.Equals(DbPlatformName.AS400))
                {
                    as400 = true;
                }
                else
                {
                    if (name.Equals(DbPlatformName.LUW))
                    {
                        luw = true;
                    }
                    else
                    {
                        ids = true;
                    }
                }
            }

            return task.PlatformVersion;
        }

        public IBMSPMetaDataParser(string dbConnectionXML, ModelConn conn)
        {
            internalInitialization(dbConnectionXML, conn);
        }

        public IBMSPMetaDataParser(ModelConn conn)
        {
            internalInitialization(null, conn);
        }
        public IBMSPMetaDataParser(string dbConnectionXML)
        {
            internalInitialization(dbConnectionXML, null);
        }
        /// <summary>
        /// When both connXML and conn are given, conn is stored first and then replaced by the
        /// connection parsed from connXML, or by null if that parse throws. With conn alone, the
        /// schema stays null, the platform flags stay false and the version keeps its DB_VERSION_9
        /// default.
        /// </summary>
        private void internalInitialization(string connXML, ModelConn conn)
        {
            m_sqlParserAnalyzer = new LandaNexQLAnalyzer(connXML);
            m_DbPlatformVersion = DbPlatformVersion.DB_VERSION_9;

            DBVendor = IBMSPMetaDataParser.DBVENDOR.IBM_DB2;

            m_modelConn = conn;
            if (connXML == null)
            {
                return;
            }
            try
            {
                m_modelConn = XmlObjectUtil.setModelConnFromNode(connXML);

                if (m_modelConn == null)
                    return;

                // The schema falls back to the user name when DefaultOwner is null or blank.
                m_modelSchema = m_modelConn.DefaultOwner;

                if ((m_modelSchema == null) || (m_modelSchema.Trim().Length == 0))
                {
                    m_modelSchema = m_modelConn.UserName;
                }

                m_DbPlatformVersion = GetThePlatformDBInfo(m_modelConn, out m_os390, out m_as400, out m_luw, out m_ids);
            }
            catch (Exception)
            {
                m_modelConn = null;
            }
        }
        /// <summary>
        /// Set/Get the database type
        /// </summary>
        public System.Enum DBVendor
        {
            get { return m_dbVendor; }
            set { m_dbVendor = value; }
        }

        private String stripOutTheExtraStuffAfterFromTable(String sql)
        {
            return db2vcmui.nongui.utilities.Utilities.StripOutTheExtraStuffAfterSQLFromTable(sql);
        }

        /// <summary>
        /// add specifics to front and end of the string depending on the db vendor
        /// </summary>
        private String buildTheSelectStringBasedOnDB(String sql)
        {
            // DB2 gets a row limit appended. SQL Server gets its first six characters replaced,
            // whatever they are: "select a from t" becomes "SELECT TOP 1  a from t" with two
            // spaces, and text shorter than six characters throws. Any other vendor gets the text
            // unchanged.
            if (DBVendor.Equals(DBVENDOR.IBM_DB2))
            {
                sql = sql + " fetch first 1 row only optimize for 1 row ";
            }
            else
            {
                if (DBVendor.Equals(DBVENDOR.MS_SQL_SERVER))
                {
                    sql = "SELECT TOP 1 " + sql.Substring(6);
                }
            }
            return sql;
        }

        /// <summary>
        /// Fallback shaped like one name and type pair from GetResultSetColumns: a null name
        /// followed by the special user-defined type.
        /// </summary>
        private ArrayList genericDatatypeList()
        {
            System.Collections.ArrayList tableData = new System.Collections.ArrayList();

            tableData.Add(null);

            tableData.Add(IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_SPECIAL_USER_DEFINED));
            return tableData;
        }
        /// <summary>
        /// Model connection instance method
        /// </summary>
        public ModelConn ModelConnInstance
        {
            get { return m_modelConn; }
            set { m_modelConn = value; }
        }
        /// <summary>
        /// This method executes the SP with these input parameters and gives back the OUTPUT of the SP
        /// </summary>
        public ArrayList ExecuteSP(string procName, ArrayList dbParamList)
        {
            // Parameters go in through the routine settings with no commit or rollback requested.
            // The routine is run as an SP against m_modelConn with the grid display off, and the
            // diagnostic text is discarded.
            RuntimeSettingsRoutine dssPacket = new RuntimeSettingsRoutine(null, null, dbParamList, DbCommitRollback.NONE);

            TaskManager tm = TaskManager.createTaskManager();

            TaskServerDataAccess tsda = new TaskServerDataAccess();

            TaskExecuteRoutine task = null;
            task = tsda.createTaskExecuteRoutine(procName, ObjectType.SP, dssPacket, null, tm, m_modelConn);
            if (task == null)
            {
                return null;
            }

            task.DisplayGrid = false;

            string diagText;

            System.Collections.ArrayList results = task.RunSync(out diagText);

            // Null comes back both when the task cannot be created and when no results are
            // returned. An empty list comes back when the first DataSet has no RETURN table.
            if (results.Count == 0)
            {
                return null;
            }
            ArrayList retList = new ArrayList();

            // Only the first result is read. Both the table and the column are looked up by the
            // name RoutineConstant.RETURN, and the values keep the table's row order.
            DataTable returnTable = ((DataSet)results[0]).Tables[RoutineConstant.RETURN.ToString()];

            if (returnTable != null)
            {
                foreach (DataRow dr in returnTable.Rows)
                {
                    object colVal = dr[RoutineConstant.RETURN.ToString()];

                    retList.Add(colVal);
                }
            }
            return retList;
        }

        /// <summary>
        /// Gets the result set columns of the query from the SQL analyzer,
        /// as a list of alternating column names and types.
        /// </summary>
        public ArrayList GetResultSetColumns(String sql, out bool status)
        {
            // status is false whenever the generic fallback list is returned and true otherwise,
            // even when the analyzer yields an empty column list.
            status = true;

            if (sql != null)
            {
                sql = sql.Trim();
            }

            if ((sql == null) || (sql == "") || (m_modelConn == null))
            {
                status = false;
                return genericDatatypeList();
            }

            ArrayList resultSetColumns = m_sqlParserAnalyzer.GetTheSelectResultSetColumns(sql, false);

            if (resultSetColumns == null)
            {
                status = false;
                return genericDatatypeList();
            }

            ArrayList datatypeList = new ArrayList();

            // Each column adds two entries, its name and then its type. A CASE item is instead
            // expanded into one pair per THEN clause, plus one for ELSE when present, so a CASE
            // with two THEN clauses and an ELSE adds six entries.
            foreach (DB2SQLParserItemObject dslio in resultSetColumns)
            {
                if (dslio.Type.Equals(DB2SQLParserItemObject.ItemType.CASE))
                {
                    DB2SQLParserCaseObjectClass dscoc = (DB2SQLParserCaseObjectClass)dslio;
                    foreach (DB2SQLParserItemObject subcase in dscoc.ThenClauses)
                    {
                        datatypeList.Add(subcase.Name);
                        datatypeList.Add(subcase.DB2DataType);
                    }
                    if (dscoc.ElseItem != null)
                    {
                        datatypeList.Add(dscoc.ElseItem.Name);
                        datatypeList.Add(dscoc.ElseItem.DB2DataType);
                    }
                }
                else
                {
                    datatypeList.Add(dslio.Name);
                    datatypeList.Add(dslio.DB2DataType);
                }
            }
            return datatypeList;
        }

        /// <summary>
        /// DB_VERSION_9 maps to 8 and DB_VERSION_8 to 7; every other version, including NONE, also
        /// gives 8.
        /// </summary>
        public int DBVersionNumber
        {
            get
            {
                if (m_DbPlatformVersion.Equals(DbPlatformVersion.DB_VERSION_9))
                {
                    return 8;
                }
                else
                {
                    if (m_DbPlatformVersion.Equals(DbPlatformVersion.DB_VERSION_8))
                    {
                        return 7;
                    }
                }

                return 8;
            }
        }

        public string ModelSchemaName
        {
            get { return m_modelSchema; }
        }

        /// <summary>
        /// Setting OS390 true clears AS400, and setting AS400 true clears OS390. Setting either one
        /// false leaves the other as it was, and the LUW setter changes no other flag.
        /// </summary>
        public bool OS390
        {
            set
            {
                m_os390 = value;
                if (value)
                {
                    m_as400 = false;
                }
            }
            get { return m_os390; }
        }

        public bool LUW
        {
            set { m_luw = value; }
            get { return m_luw; }
        }

        public bool AS400
        {
            set
            {
                m_as400 = value;
                if (value)
                {
                    m_os390 = false;
                }
            }
            get { return m_as400; }
        }
    }
}
