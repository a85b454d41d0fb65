/*
 * Holds the design state of an SQL user-defined function and builds its metadata and DDL on top of
 * the stored-procedure manager base. It records whether the function returns a scalar or a table,
 * and keeps a list of returned columns. GetTheSQLStatementsResultSetDataTypes analyzes
 * m_currentSQL, which the CreateASQLStatement overloads set, into typed parameters and reuses that
 * result until the statement text is marked dirty again. WriteOutManagerXMLMetaData writes the
 * function metadata as XML elements, and GetCode drives a VSUDFCodeGenManager through a fixed
 * sequence of steps to produce the code. When one platform flag is set to true, its setter clears
 * some of the other flags and resets the default UDF statement for that platform.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcmui.nongui;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.GUI.Designers.SP;

namespace IBM.Data.Tools.GUI.Designers.SP
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;
    #region "VSUDFManager"
    /// <summary>
    /// The GUID gives this type a fixed identity for COM interop.
    /// </summary>
    [GuidAttribute("E6725B84-D23B-47d4-8183-0DE088F3ECD6")]
    public class VSUDFManager : VSSPManager
    {
        /// <summary>
        /// GetAName appends a running number to this prefix, or to AS400_DEFAULT_UDF_SPEC_NAME when
        /// AS400 is set.
        /// </summary>
        public static String DEFAULT_UDF_NAME = "FUNC";
        public static String AS400_DEFAULT_UDF_SPEC_NAME = "FUNC_";


        /// <summary>
        /// Static, so every manager in the process shares one name counter. GetAName increments it
        /// and RestoreNameIDNumbers decrements it.
        /// </summary>
        private static int m_udfNumber = 0;

        private SortedList m_UDFReturnedColumnsList;
        private SortedList m_SQLReturnedResultSetList;
        /// <summary>
        /// The NumColumns setter forces this to 1 while the output type is scalar.
        /// </summary>
        private int m_numberOfColumns;

        /// <summary>
        /// Replaced by each CreateASQLStatement call. ResultSetTypeValidator and
        /// GetTheSQLStatementsResultSetDataTypes read it without a null check, so a statement must
        /// be created first.
        /// </summary>
        public IBMUDFSQLStmntObject m_currentSQL;

        //by default output type is scalar
        private Enum m_outPutType = UDFOutPutType.SCALAR;

        public VSUDFManager(string connXML, string xmlFileName, string codeFileName)
            : base(connXML, xmlFileName, codeFileName)
        {
            setupInitialization();
        }


        public VSUDFManager(string connXML, string platform,string xmlFileName, string codeFileName)
            : base(connXML,platform, xmlFileName, codeFileName)
        {
            setupInitialization();
        }

        public VSUDFManager(string connXML, string platform, string xmlFileName, string codeFileName, string dbVendor)
            : base(connXML, platform, xmlFileName, codeFileName, dbVendor)
        {
            setupInitialization();
        }

        /// <summary>
        /// Undoes one GetAName increment, so the next generated name reuses the same number.
        /// </summary>
        public override void RestoreNameIDNumbers()
        {
            m_udfNumber--;
        }
        
        private void setupInitialization()
        {
            // Runs while m_outPutType still holds its SCALAR default, so the setter stores 1
            // whatever value is passed here.
            NumColumns = 1; //default to 1
            // The OutPutType setter matches the localized scalar text, so this keeps SCALAR.
            OutPutType = CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
            UDFReturnedColumsList = new SortedList();
            m_SQLReturnedResultSetList = new SortedList();
        }

        #region "VSSPManager abstract methods"

        public override IBMSPParamObject CreateAParameter(String name, String origin)
        {
            return new IBMUDFParamObject(name,origin);
        }

        public override IBMSPParamObject CreateAParameter(XmlNode XMLParam)
        {
            return new IBMUDFParamObject(XMLParam);
        }

        public override IBMSPSQLStmntObject CreateASQLStatement(String name)
        {
            IBMUDFSQLStmntObject aSQLObject = new IBMUDFSQLStmntObject();

            if (name != null)
                aSQLObject.Name = name;

            // The most recently created statement becomes the one that result-set analysis works
            // on.
            m_currentSQL = aSQLObject;

            // Copies the platform flags as they are at creation time; changing them later does not
            // update this object.
            aSQLObject.AS400 = AS400;

            aSQLObject.OS390 = OS390;

            return aSQLObject;

        }

        public override IBMSPSQLStmntObject CreateASQLStatement(XmlNode XMLSql)
        {
            m_currentSQL = new IBMUDFSQLStmntObject(XMLSql);

            m_currentSQL.AS400 = AS400;

            m_currentSQL.OS390 = OS390;

            return m_currentSQL;
        }
        #endregion

        //this contains the scalar build in list
        //scalar with 2+ columns and table type udfs
        public override SortedList UDFReturnedColumsList
        {
            get
            {
                return m_UDFReturnedColumnsList;
            }
            set
            {
                m_UDFReturnedColumnsList = value;
            }
        }

        //this contains the num columns.
        //this is relevant when the type is scalar, as its 1 forever.
        //when table it can be whatever the dev wants.
        public override int NumColumns
        {
            get
            {
                return m_numberOfColumns;
            }
            set
            {
                // For example, assigning 3 to a scalar UDF stores 1. Only a table UDF keeps the
                // value it is given.
                if (m_outPutType.Equals(UDFOutPutType.SCALAR))
                {
                    value = 1;
                }
                m_numberOfColumns = value;
            }
        }

        #region "out put type transformation methods"
        //returns the out put type to xml manager
        public override Enum OutPutTypeXML
        {
            get
            {
                return m_outPutType;
            }
        }

        //gets the current out put type
        public override String OutPutType
        {
            get
            {
                // Returns localized display text rather than the enum value. OutPutTypeXML returns
                // the enum itself.
                if (m_outPutType.Equals(UDFOutPutType.SCALAR))
                {
                    return CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE");
                }
                else
                {
                    return CNLS.loadString("WIS_UDF_OUT_TABLE_TYPE");
                }
            }
            set
            {
                // Any text other than the localized scalar string, including unknown text,
                // switches the type to TABLE.
                if (value.Equals(CNLS.loadString("WIS_UDF_OUT_SCALAR_TYPE")))
                {
                    m_outPutType = UDFOutPutType.SCALAR;
                }
                else
                {
                    m_outPutType = UDFOutPutType.TABLE;
                }
            }
        }       

        #endregion       

        //requires current sql must be set
        protected override IBMDB2DataType ResultSetTypeValidator(Object sender, IBMVSNetEventArgs arg)
        {
            //SCALAR - select only
            if (OutPutTypeXML.Equals(UDFOutPutType.SCALAR) && 
                m_currentSQL.SQLCommandType.Equals(IBMUDFSQLStmntObject.SQLCommandTypes.SELECT))
            {
                // Only a scalar UDF whose current statement is a SELECT gets a type. Every other
                // combination raises the error event and returns null.
                return IBMDB2DataType.ClassFactory(IBMDB2DataType.SQL_TYPE_SPECIAL_USER_DEFINED);
            }

            HandleOnErrorEvent(sender, arg);

            return null;
            
        }

        public override SortedList GetTheSQLStatementsResultSetDataTypes()
        {
            #region "check dirty flag"
            // Returns the cached list unless the statement text changed since the last analysis;
            // SetTheSQLStmntDirtyFlag controls this flag.
            if (!m_currentSQL.SQLTextDirty)
            {
                return m_SQLReturnedResultSetList;
            }

            bool errorsExist = false;
            #endregion
            SortedList retArray = null;

            //clear out the return SortedList
            m_SQLReturnedResultSetList.Clear();

            IBMSPSQLStmntObject sqlObj = m_currentSQL;

            // The first argument is true for scalar UDFs, so the analyzer knows which output shape
            // to check.
            retArray = sqlObj.AnalyzeTheResultSetDataType(
                OutPutTypeXML.Equals(VSSPManager.UDFOutPutType.SCALAR),
                m_dbParser, out errorsExist,OS390,AS400);

            // Cleared even when errorsExist is true, so a failed analysis is not retried until the
            // text becomes dirty again.
            sqlObj.SQLTextDirty = false;

            //nothing to prep
            if (retArray == null)
            {
                return m_SQLReturnedResultSetList;
            }

            for (int i = 0; i < retArray.Count; i++)
            {
                //this is an arraylst containing a type object and a name
                SortedList tmp = (SortedList)retArray[i];
                // Each entry is itself a SortedList, with key 0 holding the column name and key 1
                // holding its data type.
                IBMSPParamObject aParam = CreateAParameter((String)tmp[0],null);
                aParam.m_db2Type = (IBMDB2DataType)tmp[1];
                
                if (!errorsExist)
                {
                    // Promotable only when the analysis reported no errors. Otherwise the flag
                    // keeps the value the parameter object set.
                    aParam.IsDtypePromotableToAll = true;
                }

                //this is needed in the case of table udfs where the proper
                //ordering of the dadx parms(output params really) need to be kept
                //db2 keeps the order by default.
                aParam.paramOrderPosition = i + 1;
                // The key is zero-based while paramOrderPosition is one-based. For example, the
                // third column gets key 2 and position 3.
                m_SQLReturnedResultSetList.Add(i, aParam);
                
            }
            return m_SQLReturnedResultSetList;
        }
        //this provides a generic naming scheme for udfs.
        public override String GetAName()
        {
            
            // Incremented before the name is built, so on a fresh process the first name is FUNC1,
            // or FUNC_1 on AS400.
            m_udfNumber++;
            String tmpStr;
            String prefix = DEFAULT_UDF_NAME;
            if(AS400)
            {
                prefix = AS400_DEFAULT_UDF_SPEC_NAME;
            }
            tmpStr = prefix + m_udfNumber;
            
            //since identifiers are uppercase...
            return tmpStr.ToUpperInvariant();
        }

        

        //xmlize all the metadata
        protected override void WriteOutManagerXMLMetaData(XmlTextWriter writer)
        {
            // Elements are written in a fixed order inside whatever element the base class opened.
            writer.WriteElementString("FUNCSCHEMA", Utilities.ParseUserIdentifier( SchemaName));
            writer.WriteElementString("FUNCNAME", Utilities.ParseUserIdentifier(SPName));
            writer.WriteElementString("RESULT_COLS", NumColumns.ToString());
            writer.WriteElementString("COMMENT", Comment);
            writer.WriteElementString("SPECIFICNAME", Utilities.ParseUserIdentifier( SpecificName));
            // DEFINER and ORIGIN are always written with the same constant value, whatever the
            // connection user is.
            writer.WriteElementString("DEFINER", "DB2ADMIN");
            writer.WriteElementString("ORIGIN", "DB2ADMIN");
            //UDFs option
            //this tag means out put, the datatype is just kept here as type
            writer.WriteElementString("TYPE", OutPutTypeXML.ToString());
            // The RETURN_DATATYPES element goes right after TYPE and holds one child per returned
            // column.
            XMLizeTheReturnDataTypes(writer);
            writer.WriteElementString("FENCED", "");
            writer.WriteElementString("NULLCALL", "");
            writer.WriteElementString("CONTAINS_SQL", "R");
            writer.WriteElementString("LANGUAGE", "SQL");
            writer.WriteElementString("PARM_STYLE", "");
            writer.WriteElementString("SOURCE", OutPutFileName);
            // PARM_COUNT counts input parameters only, not returned columns.
            writer.WriteElementString("PARM_COUNT", XmlConvert.ToString(m_parameters.Count));
            writer.WriteElementString("HEADER_FRAG_FILE", HeaderFragFile);
            writer.WriteElementString("VAR_DEL_FRAG_FILE", VariableDeclFragFile);
            writer.WriteElementString("EXCEPTION_FRAG_FILE", ExceptionHandlerFile);
            writer.WriteElementString("PRE_RETURN_FRAG_FILE", PreReturnFragFile);
            writer.WriteElementString("SQL_DDL_SCRIPT_HEADER", DDLSCriptHeader);
            writer.WriteElementString("SQL_DDL_SCRIPT_TRAILER", DDLSCriptTrailer);
            writer.WriteElementString("GENERATE_GRANT", XmlConvert.ToString(GenerateGrantPermissionStmnt));
            writer.WriteElementString("GENERATE_DROP", XmlConvert.ToString(GenerateDropStmnt));
            
        }

        //orders the returned columns by their param position
        public override SortedList ReorganizeTheColumnListBasedOnParamOrder()
        {
            SortedList retList = new SortedList();

            IEnumerator myEnum = UDFReturnedColumsList.Keys.GetEnumerator();

            while (myEnum.MoveNext())
            {
                // Keys of UDFReturnedColumsList must be strings, or this cast throws.
                String mykey = (String)myEnum.Current;
                IBMSPParamObject param = (IBMSPParamObject)UDFReturnedColumsList[mykey];

                // Converts the one-based position to a zero-based key, so positions 1..n become
                // keys 0..n-1. Two columns with the same position make SortedList.Add throw
                // ArgumentException.
                retList.Add((param.paramOrderPosition - 1), param);
            }

            return retList;
        }

        //XMLize the data return types
        private void XMLizeTheReturnDataTypes(XmlTextWriter writer)
        {
            writer.WriteStartElement("RETURN_DATATYPES");
            //iterate through each IBMSPParamObject and call its ToXML method
            //since its a virtual table, all columns need to be preserved in order.
            SortedList sorted = ReorganizeTheColumnListBasedOnParamOrder();
            // sorted[i] looks up by key i, so this relies on the positions running from 1 to n
            // with no gaps. A missing key yields null.
            for (int i = 0; i < sorted.Count; i++)
            {
                IBMSPParamObject p = (IBMSPParamObject)sorted[i];
                p.ToXML(writer);
            }
            writer.WriteEndElement();

        }

        //gets the entire udf code
        //write this to the respective files based on where this is
        public override String GetCode(Boolean writeToTheFile)
        {
            //do a prep up of all the SQL Stmnts
            preProcessData();

            VSUDFCodeGenManager codeGenMgr = new VSUDFCodeGenManager();

            // The generator creates its parameter objects through this manager, so they come out
            // as IBMUDFParamObject instances.
            codeGenMgr.ParameterInstanceFactory += new VSSPCodeGenManager.ParamClassFactory(CreateAParameter);
            codeGenMgr.Init(SPName,
                SpecificName,
                SchemaName,
                m_parametersByOrder,
                m_SQLStatementsByOrder,
                Comment,
                ErrorsType,
                VariableDeclFragFile,
                ExceptionHandlerFile,
                HeaderFragFile,
                PreReturnFragFile,
                NumResultSets,
                OS390SetUpObject,
                DDLSCriptHeader,
                DDLSCriptTrailer,
                AS400);
            // The calls below emit sections in DDL order: separator and header, optional drop,
            // signature and returns, specific name, comments, body, and then grant and trailer.
            codeGenMgr.GenerateSeparatorStatement();
            codeGenMgr.GenerateSQLDDLHeader();
            //DROP
            if (GenerateDropStmnt)
            {
                codeGenMgr.GenerateDropProcStatement(true);
            }
            //an AS400 has an awkward return section which we have to deal with.
            if (!AS400)
            {
                //this writes out the output portion of the statement                
                codeGenMgr.GenerateProcHeader();
                // The RETURNS clause lists columns by parameter position and is shaped by the
                // scalar or table type.
                codeGenMgr.GenerateUDFReturnStatement(ReorganizeTheColumnListBasedOnParamOrder(),m_outPutType);
            }
            else
            {
                //as400 code path. this needs the GenerateProcHeader totally bypassed!                
                codeGenMgr.GenerateAS400ProcHeader(ReorganizeTheColumnListBasedOnParamOrder(),m_outPutType);
            }            
            codeGenMgr.GenerateTheSpecificNameSection();
            codeGenMgr.GenerateTheCommentSections();
            codeGenMgr.GenerateTheBeginLabel();
            codeGenMgr.GenerateTheVariableDecl();
            codeGenMgr.GenerateTheProcBodyStatements();
            codeGenMgr.GenerateTheEndBeginLabel();
            codeGenMgr.GenerateTheCommentStatement();

            // A grant is emitted only for OS390 or database version 8, and then only when
            // GenerateGrantPermissionStmnt is set.
            if (OS390 || DBVersionNumber == 8)
            {
                if (GenerateGrantPermissionStmnt)
                {
                    codeGenMgr.GenGrantPermissionStatement(true);
                }
            }
            codeGenMgr.GenerateSQLDDLTrailer();
            String tmpCode = codeGenMgr.SPGeneratedCode;

            if (writeToTheFile)
            {
                // Returns what WriteToTheOutputFile reports instead of the generated text.
                return WriteToTheOutputFile(tmpCode);
            }
            return tmpCode;

        }

        protected override String FileIOErrorMessage
        {
            get
            {
                return CNLS.loadString("ERR_UDF_CODE_WRITE_FILE");
            }
        }

        #region "DB version setters"
        public override Boolean OS390
        {
            get
            {
                return m_os390;
            }
            set
            {
                m_os390 = value;

                // Setting false only clears this flag and leaves the other platform flags as they
                // are.
                if (value)
                {
                    m_as400 = false;
                    //re-set the SQL Stmnt
                    IBMUDFSQLStmntObject.SetTheDefaultUDFSQLStatement(DbPlatformName.OS390);
                }

            }
        }

        public override Boolean LUW
        {
            get
            {
                return m_luw;
            }
            set
            {
                m_luw = value;

                // Unlike OS390 and AS400, setting LUW does not clear any other platform flag.
                if (value)
                {
                    //re-set the SQL Stmnt
                    IBMUDFSQLStmntObject.SetTheDefaultUDFSQLStatement(DbPlatformName.LUW);
                }
            }
        }

        public override Boolean AS400
        {
            get
            {
                return m_as400;
            }

            set
            {
                m_as400 = value;

                // Setting AS400 to true clears OS390. OS390 does the reverse, so the two flags are
                // never both set through these setters.
                if (value)
                {
                    m_os390 = false;
                    //re-set the SQL Stmnt
                    IBMUDFSQLStmntObject.SetTheDefaultUDFSQLStatement(DbPlatformName.AS400);
                }

            }
        }

        public override Boolean IDS
        {
            get
            {
                return m_IDS;
            }

            set
            {
                m_IDS = value;

                // Setting IDS clears all three DB2 platform flags but does not reset the default
                // UDF statement.
                if (value)
                {
                    m_as400 = false;
                    m_os390 = false;
                    m_luw = false;

                }

            }
        }
        #endregion

        #region "abstract methods"
        protected override void SetTheSQLStmntDirtyFlag(String error,IBMSPSQLStmntObject sqlStmnt)
        {
            // A null statement is ignored and its flag is left unchanged.
            if (sqlStmnt == null)
                return;

            // A non-blank error marks the text dirty, which forces the next
            // GetTheSQLStatementsResultSetDataTypes call to re-analyze. A null or all-whitespace
            // error clears the flag.
            if (error != null && error.Trim().Length != 0)
            {
                sqlStmnt.SQLTextDirty = true;
            }
            else
            {
                sqlStmnt.SQLTextDirty = false;
            }
        }

        #endregion


    }
    #endregion
}
