/*****************************************************************************
 * Use IBMVSWidgetManager to manage IBM data SQL builder. The data will persist in CLR style
 * XML format for easy storage in DPF.
 * The internal structure looks something like..
 * 
 * <IBM_VS_WIDGET_MANAGER>
 *  <DATACONNECTION>
 *    <//DATACONNECTION specifics//>
 *  <//DATACONNECTION>
 *  //PWIDGET specific data//
 * </IBM_VS_WIDGET_MANAGER>
 * PWIDGET specific data formats are described in the appropriate PWIDGET classes.
 * 
 ****************************************************************************/
using System;

namespace IBM.Data.Tools.db2vcnui
{
    /// <summary>
    /// Holds the fixed XML element and attribute names that the widget manager, wizards, designers
    /// and SQL parser use to write and read their saved data, with one class per widget or wizard.
    /// Every member is a public const string, so its value is copied into each calling assembly
    /// when that assembly is compiled. Changing a value changes the stored format, requires the
    /// callers to be rebuilt, and stops data saved under the old name from matching. Several
    /// classes repeat the same literal or are defined from another class's constant, so tags
    /// written through one class are found when read through another. XML names are compared
    /// case-sensitively, so "name" and "NAME" are different tags.
    /// </summary>
    public class IBMVSWidgetManagerXML
    {
        // DPF data document root tag
        public const String XML_UI_MANAGER_ROOT = "IBM_VS_WIDGET_MANAGER";

        // Wizard UI Manager root element
        public const String XML_WIZARD_UI_MANAGER_ROOT = "IBM_VS_WIZARD_UI_MANAGER";

        // TYPE attribute
        // Use to keep track of the connection type.
        public const String XML_TYPE = "TYPE";

        /// <summary>
        /// IBMVSCreateTableWizardXML also has a member named DATACONNECTION, but its value is
        /// different. Code must qualify the member with the class that matches the document it is
        /// parsing.
        /// </summary>
        public const String DATACONNECTION = "DATACONNECTION";
    }

    /// <summary>
    /// These five values are the same literals as the XML_SCRIPT_* and XML_*_STMNT members of
    /// CreateObjectConstants. Script options stored through either class can therefore be read back
    /// through the other.
    /// </summary>
    public class IBMVSScriptOptionsWidgetXML
    {
        public const String XML_SCRIPT_DLL_USER_OPTIONS = "SCRIPT_DDL_USER_OPTIONS";
        public const String XML_SCRIPT_HEADER = "SCRIPT_DDL_HEADER_FILE";
        public const String XML_SCRIPT_TRAILER = "SCRIPT_DDL_TRAILER_FILE";
        public const String XML_DROP_STMNT = "SCRIPT_DDL_GEN_DROP_STMNT";
        public const String XML_GRANT_STMNT = "SCRIPT_DDL_GEN_GRANT_STMNT";

    }

    /// <summary>
    /// Tags for a data adapter's configuration: generation switches, the four command statements,
    /// command parameters, and the table and column mapping lists. DataMapTableObjectXML,
    /// DataMapColumnObjectXML and DB2VSTblMappingWidgetManagerXML are defined from these constants,
    /// so a change here reaches those classes when they are recompiled.
    /// </summary>
    public class IBMVSDataAdapterWizardXML
    {
        public const String DA_CONFIG_DESC = "DATA_ADAPTER";

        public const String DA_SKIP_CONN_PAGE = "DA_SKIP_CONN_PAGE";
        public const String DA_GEN_INSERT_STMNT = "DA_GEN_INSERT_STMNT";
        public const String DA_GEN_UPDATE_STMNT = "DA_GEN_UPDATE_STMNT";
        public const String DA_GEN_DELETE_STMNT = "DA_GEN_DELETE_STMNT";
        public const String DA_SELECT_STMNT = "DA_SELECT_STMNT";
        public const String DA_INSERT_STMNT = "DA_INSERT_STMNT";
        public const String DA_UPDATE_STMNT = "DA_UPDATE_STMNT";
        public const String DA_DELETE_STMNT = "DA_DELETE_STMNT";

        /// <summary>
        /// SQL_STMNT and CMD_PARAMS are also the literal values of
        /// CommandTextWidgetXML.COMMAND_TEXT and COMMAND_PARAMETERS, so both classes address the
        /// same tags.
        /// </summary>
        public const String DA_SQL_STMNT = "SQL_STMNT";
        public const String DA_NUM_RESULT_SETS = "DA_NUM_RESULT_SETS";
        /// <summary>
        /// These three values equal the constants in DB2ParamXML, so each parameter tag can be
        /// reached under two class names.
        /// </summary>
        public const String DA_PARAM_SOURCE_COLUMN = "PARAM_SOURCE_COLUMN";
        public const String DA_PARAM_SOURCE_VERSION = "PARAM_SOURCE_VERSION";
        public const String DA_PARAM_IS_NULLABLE = "PARAM_IS_NULLABLE";
        public const String DA_CMD_PARAMS = "CMD_PARAMS";

        /// <summary>
        /// The list, map and name constants from here down to DATASET_COL_NAME are reused directly
        /// by DataMapTableObjectXML and DataMapColumnObjectXML. Renaming a value here renames the
        /// tag in both places.
        /// </summary>
        public const String DA_TABLE_MAPPING_LIST = "DA_TABLE_MAPPING_LIST";
        public const String DA_TABLE_MAP = "DA_TABLE_MAP";
        public const String SOURCE_TBL_NAME = "SOURCE_TBL_NAME";
        public const String DATASET_TBL_NAME = "DATASET_TBL_NAME";
        public const String DA_COLUMN_MAPPING_LIST = "DA_COLUMN_MAPPING_LIST";
        public const String DA_COLUMN_MAP = "DA_COLUMN_MAP";
        public const String SOURCE_COL_NAME = "SOURCE_COL_NAME";
        public const String DATASET_COL_NAME = "DATASET_COL_NAME";

        public const String DA_NAME = "DA_NAME";

        /// <summary>
        /// The first five of these values contain spaces, and XML names cannot contain spaces. They
        /// can appear only as text or attribute values, never as element or attribute names.
        /// </summary>
        public const String SELECT_COMMAND = "Select Statement";
        public const String INSERT_COMMAND = "Insert Statement";
        public const String UPDATE_COMMAND = "Update Statement";
        public const String DELETE_COMMAND = "Delete Statement";
        public const String SP = "Stored Procedure";
        public const String SQL = "SQL";
    }

    /// <summary>
    /// Repeats the three parameter tag values of IBMVSDataAdapterWizardXML. Parameter data written
    /// with one class's constants is matched by reads that use the other's.
    /// </summary>
    public class DB2ParamXML
    {
        public const String PARAM_SOURCE_COLUMN = "PARAM_SOURCE_COLUMN";
        public const String PARAM_IS_NULLABLE = "PARAM_IS_NULLABLE";
        public const String PARAM_SOURCE_VERSION = "PARAM_SOURCE_VERSION";
    }

    /// <summary>
    /// Both values carry the full prefix, so they cannot collide with the plain SCHEMA_NAME and
    /// TABLE_NAME tags used by other classes in the same document.
    /// </summary>
    public class DB2ZOS390LookUpOptionsXML
    {
        public const String IBM_VS_ZOS_LOOKUP_SCHEMA_NAME = "IBM_VS_ZOS_LOOKUP_SCHEMA_NAME";
        public const String IBM_VS_ZOS_LOOKUP_TABLE_NAME = "IBM_VS_ZOS_LOOKUP_TABLE_NAME";
    }

    /// <summary>
    /// Tags for the create-table wizard document. Many of its values, such as NAME, COLUMN, ORDER,
    /// TABLE_NAME and SCHEMA_NAME, are shared with other classes. The same element name can
    /// therefore mean different things depending on which part of the document contains it.
    /// </summary>
    public class IBMVSCreateTableWizardXML
    {
        public const String CREATE_TABLE_WIZARD_TOP_LEVEL_ROOT = "TABLE_WIZARD_XML_ROOT";

        // General table options data
        public const String TABLE_NAME = "TABLE_NAME";
        /// <summary>
        /// SCHEMA_NAME has the same value in DataMapTableObjectXML and
        /// DB2TableSpaceComboBoxWidgetXML, and as the schema tag of the trigger and index wizards.
        /// TABLE_NAME likewise equals DB2SQLParserAnalyzerXML.TABLE_NAME and the table tag of those
        /// wizards.
        /// </summary>
        public const String SCHEMA_NAME = "SCHEMA_NAME";
        /// <summary>
        /// Equals DB2TableSpaceComboBoxWidgetXML.TABLE_SPACE, so the table space chosen in the
        /// combo box widget uses the same tag name as the wizard's own entry.
        /// </summary>
        public const String TABLE_SPACE = "TABLE_SPACE";
        public const String COMMENT = "COMMENT";

        //Table column specifics

        public const String TABLE_COLUMNS = "COLUMNS";
        //IBMVSPrmryKeyWidget data
        public const String PRIMARY_KEY = "PRIMARY_KEY";
        /// <summary>
        /// TABLE_COLUMNS ("COLUMNS") and COLUMN are the same strings used by the index wizard, the
        /// SP wizard, the foreign key widget, the trigger wizard, the SQL parser and
        /// IBMSPDesignerXML.SP_PARAMETERS and SP_PARAMETER.
        /// </summary>
        public const String COLUMN = "COLUMN";

        //IBMVSUnqKeysWidget data
        public const String UNIQUE_KEYS = "UNIQUE_KEYS";
        public const String UNIQUE_KEY = "UNIQUE_KEY";

        //Common data columns
        public const String NAME = "NAME";
        /// <summary>
        /// NULLABLE and NAME have identical values in DataMapColumnObjectXML. ORDER equals
        /// IBMSPDesignerXML.SQL_ORDER and the index wizard's ORDER.
        /// </summary>
        public const String NULLABLE = "NULLABLE";
        public const String COLNO = "COLNO";
        public const String ORDER = "ORDER";
        public const String KEYSEQ = "KEYSEQ";

        // Connection, DPF compliant data.
        public const String DATACONNECTION = "TABLE_DATA_CONNECTION_XML";

        // Advanced identity column options
        public const String ADVANCED_VALUE_OPTIONS = "ADVANCED_VALUE_OPTIONS";
        /// <summary>
        /// TYPE has the same value as IBMVSWidgetManagerXML.XML_TYPE, DB2SQLParserXML.TYPE and
        /// IBMVSWizCreateUDFWidgetXML.TYPE.
        /// </summary>
        public const String TYPE = "TYPE";
        public const String VALUE = "VALUE";
        public const String IDENTITY_INITIAL_VALUE = "IDENTITY_INITIAL_VALUE";
        public const String IDENTITY_INCREMENT_VALUE = "IDENTITY_INCREMENT_VALUE";
        public const String IDENTITY_MAINTAIN_CACHE = "IDENTITY_MAINTAIN_CACHE";
        public const String IDENTITY_GEN_VAL_IMPORTED_ROW = "IDENTITY_GEN_VAL_IMPORTED_ROW";

        // Check constraints options
        public const String CHECK_CONSTRAINTS_OPTIONS = "CHECK_CONSTRAINTS_OPTIONS";

    }

    /// <summary>
    /// Tags for the foreign key list. Its NAME and COLUMN values match the create-table wizard's
    /// tags, so a foreign key's name and its columns use the same element names as table columns.
    /// </summary>
    public class IBMVSDB2ForeignKeyWidgetXML
    {
        //Fore key XML root
        public const String LIST_OF_FOREIGN_KEYS = "LIST_OF_FOREIGN_KEYS";

        //Foreign key properties
        public const String FOREIGN_KEY = "FOREIGN_KEY";
        /// <summary>
        /// The member name differs from its value: the tag actually written is plain NAME, not
        /// FOREIGN_KEY_NAME.
        /// </summary>
        public const String FOREIGN_KEY_NAME = "NAME";
        // This is hack inorder to support import table wizard
        public const String FOREIGN_KEY_SCHEMA_NAME = "FOREIGN_KEY_SCHEMA_NAME";
        /// <summary>
        /// Together with the schema constant above, this uses a prefixed value, unlike the plain
        /// SCHEMA_NAME and TABLE_NAME tags. Foreign key target names can therefore sit beside the
        /// table's own names without clashing.
        /// </summary>
        public const String FOREIGN_KEY_TABLE_NAME = "FOREIGN_KEY_TABLE_NAME";

        //mapping table
        public const String FKEY_MAPPING = "FKEY_MAPPING";
        public const String EXTERNAL_PKEY = "EXTERNAL_TABLE_PRIMARY_KEY";
        public const String COLUMN = "COLUMN";
    }

    /// <summary>
    /// Tags describing a DB2 column data type. NAME here stores the value TYPENAME, so a type's
    /// name does not collide with the NAME tag used for column names. LENGTH and SCALE equal the
    /// DB2SQLParserXML tags of the same names.
    /// </summary>
    public class IBMDB2DataTypeXML
    {
        public const string DB2_DATA_TYPE_SPECIFICS = "DB2_DATA_TYPE_SPECIFICS";
        public const string NAME = "TYPENAME";
        public const string LENGTH = "LENGTH";
        public const string SCALE = "SCALE";
        public const string PRECISION = "PRECISION";
        public const string FOR_BIT_DATA = "FOR_BIT_DATA";
        public const string FOR_SBCS_DATA = "FOR_SBCS_DATA";
        public const string FOR_MIXED_DATA = "FOR_MIXED_DATA";
        public const string EBCDIC_SCHEMA = "EBCDIC_SCHEMA";
        public const string ASCII_SCHEMA = "ASCII_SCHEMA";
        public const string CCSID_LENGTH = "CCSID_LENGTH";
        public const string CCSID = "CCSID";
        public const string UNIT = "UNIT";
        public const string DATA_TYPE_SCHEMA = "DATA_TYPE_SCHEMA";

    }

    /// <summary>
    /// Many values here repeat literals found in IBMVSDB2SelectProjWidgetXML,
    /// IBMVSDB2GenerateDDLXML and IBMVSScriptOptionsWidgetXML, so project, script and DDL settings
    /// match across those classes.
    /// </summary>
    public class CreateObjectConstants
    {
        public const String GENERATE_DDL = "GENERATE_DDL";
        public const String PROJECT_SELECTION_OPTIONS = "PROJECT_SELECTION_OPTIONS";
        public const String USERSELECTION = "USERSELECTION";
        public const String USERSELECTION_FILE = "USERSELECTION_FILE";
        public const String EXECUTE_SCRIPT_CHECKBOX = "EXECUTE_SCRIPT_CHECKBOX";
        public const String XML_SCRIPT_DDL_USER_OPTIONS = "SCRIPT_DDL_USER_OPTIONS";

        public const String XML_SCRIPT_HEADER = "SCRIPT_DDL_HEADER_FILE";
        public const String XML_SCRIPT_TRAILER = "SCRIPT_DDL_TRAILER_FILE";
        public const String XML_DROP_STMNT = "SCRIPT_DDL_GEN_DROP_STMNT";
        public const String XML_GRANT_STMNT = "SCRIPT_DDL_GEN_GRANT_STMNT";
        public const String SCRIPT_HEADER_CONTENTS = "SCRIPT_HEADER_CONTENTS";
        public const String SCRIPT_TRAILER_CONTENTS = "SCRIPT_TRAILER_CONTENTS";

        public const String EXISTING_PROJECT = "EXISTING_PROJECT";
        public const String NEW_PROJECT = "NEW_PROJECT";
        public const String NO_PROJECT = "NO_PROJECT";
        /// <summary>
        /// TRUE, FALSE, YES and NO are all upper case, but Boolean.ToString returns "True" and
        /// "False". A case-sensitive comparison against a converted bool will not match these
        /// strings.
        /// </summary>
        public const String TRUE = "TRUE";
        public const String FALSE = "FALSE";

        public const String DB2PROJECT_XML_TO_PROCESS = "DB2PROJECT_XML_TO_PROCESS";
        public const String DB2PROJECT_COMMAND = "DB2PROJECT_COMMAND";
        public const String DB2COMMAND_ID = "DB2COMMAND_ID";
        public const String DB2PROJECT_NAME = "DB2PROJECT_NAME";
        public const String DB2PROJECT_ACTION = "DB2PROJECT_ACTION";


        public const String DB2FILE_COMMAND = "DB2FILE_COMMAND";
        public const String DB2FILE_ACTION = "DB2FILE_ACTION";
        public const String DB2FILE_TYPE = "DB2FILE_TYPE";
        public const String DB2FILE_NAME = "DB2FILE_NAME";
        public const String DB2FILE_ISDIRTY = "DB2FILE_ISDIRTY";
        public const String DB2FILE_TARGETFOLDERNAME = "DB2FILE_TARGETFOLDERNAME";
        public const String DB2FILE_POSTACTION = "DB2FILE_POSTACTION";
        public const String DB2FILE_CONTENTS = "DB2FILE_CONTENTS";

        public const String CREATE_NEW = "CREATE_NEW";
        public const String LOAD_EXISTING = "LOAD_EXISTING";
        /// <summary>
        /// CREATE_ONLY stores the shorter string CREATE. Code that compares stored values must use
        /// this constant, not the text of the member name.
        /// </summary>
        public const String CREATE_ONLY = "CREATE";
        public const String CREATE_AND_ADD_TO_PROJECT = "CREATE_AND_ADD_TO_PROJECT";
        public const String YES = "YES";
        public const String NO = "NO";
        /// <summary>
        /// TABLE, FUNCTION and WEBSERVICE equal the DB2SQLParserXML constants of the same names,
        /// and PROCEDURE equals IBMSPDesignerXML.SP_ID.
        /// </summary>
        public const String TABLE = "TABLE";
        public const String VIEW = "VIEW";
        public const String INDEX = "INDEX";
        public const String PROCEDURE = "PROCEDURE";
        public const String FUNCTION = "FUNCTION";
        public const String SCRIPT = "SCRIPT";
        public const String TRIGGER = "TRIGGER";
        public const String EDIT = "EDIT";
        public const String WEBSERVICE = "WEBSERVICE";

        public const String DDLFILENAME = "DDLFILENAME";
        public const String DDLCONTENTS = "DDLCONTENTS";
        public const String DDLFILESTUB = "DDLFILESTUB";
        public const String DDL_OBJECTTYPE = "DDL_OBJECTTYPE";
        public const String DDLOUTPUT = "DDLOUTPUT";

        public const String CONFIG = "CONFIG";


        public const String CREATEINFO = "CREATEINFO";
        public const String INV_OBJTYPE = "INV_OBJTYPE";
        public const String INV_OBJSCHEMA = "INV_OBJSCHEMA";
        public const String INV_OBJNAME = "INV_OBJNAME";

        public const String DBCONNNAME = "DBCONNNAME";
        public const String DBPLATFORMNAME = "DBPLATFORMNAME";

        /// <summary>
        /// The lower-case name and schema are different XML names from NAME and SCHEMA elsewhere,
        /// because XML names are case-sensitive. IBMVSTriggerWizardXML.NAME shares this lower-case
        /// name value.
        /// </summary>
        public const String name = "name";
        public const String schema = "schema";
    }
    /// <summary>
    /// Each value here equals the same-named constant in CreateObjectConstants.
    /// </summary>
    public class IBMVSDB2SelectProjWidgetXML
    {
        public const String USERSELECTION = "USERSELECTION";
        public const String USERSELECTION_FILE = "USERSELECTION_FILE";
        public const String PROJECT_SELECTION_OPTIONS = "PROJECT_SELECTION_OPTIONS";
        public const String EXECUTE_SCRIPT_CHECKBOX = "EXECUTE_SCRIPT_CHECKBOX";
        public const String SCRIPT_HEADER_CONTENTS = "SCRIPT_HEADER_CONTENTS";
        public const String SCRIPT_TRAILER_CONTENTS = "SCRIPT_TRAILER_CONTENTS";
    }
    public class IBMVSGenerateDatasetWidgetXML
    {
        public const String DATASETSELECTION = "DATASETSELECTION";
        public const String DATASETSELECTION_FILE = "DATASETSELECTION_FILE";
        public const String DATASET_SELECTION_OPTIONS = "DATASET_SELECTION_OPTIONS";
    }
    /// <summary>
    /// Equals CreateObjectConstants.GENERATE_DDL, so either class can be used to look up this tag.
    /// </summary>
    public class IBMVSDB2GenerateDDLXML
    {
        public const String GENERATE_DDL = "GENERATE_DDL";
    }

    public class IBMVSViewWizardXML
    {
        public const String VIEW_WIZ_DESC = "VIEW_WIZ_DESC";
        /// <summary>
        /// The stored value drops the VIEW_ prefix of the member name, while the trigger wizard's
        /// page constant keeps its TRIGGER_ prefix in the value.
        /// </summary>
        public const String VIEW_PROJECTSELECTION_PAGE = "PROJECTSELECTION_PAGE";
        public const String VIEW_SCHEMA = "VIEW_SCHEMA";
        public const String VIEW_NAME = "VIEW_NAME";
        public const String VIEW_SQLST = "VIEW_SQLST";
        public const String VIEW_COMMENT = "VIEW_COMMENT";
        public const String VIEW_CHECKOPTIONS = "VIEW_CHECKOPTIONS";
    }

    public class DB2VSTblMappingWidgetManagerXML
    {
        /// <summary>
        /// Defined from IBMVSDataAdapterWizardXML.DA_TABLE_MAPPING_LIST, so the mapping widget and
        /// the data adapter wizard use one tag, DA_TABLE_MAPPING_LIST. The import spec below has
        /// its own literal.
        /// </summary>
        public const String DATA_TBL_MAPPING_SPEC = IBMVSDataAdapterWizardXML.DA_TABLE_MAPPING_LIST;
        public const String DATA_TBL_IMPORT_MAPPING_SPEC = "DATA_TBL_IMPORT_MAPPING_SPEC";
    }

    /// <summary>
    /// COMMAND_TEXT and COMMAND_PARAMETERS hold the literal values SQL_STMNT and CMD_PARAMS, the
    /// same values as the data adapter wizard's DA_SQL_STMNT and DA_CMD_PARAMS.
    /// </summary>
    public class CommandTextWidgetXML
    {
        public const String COMMAND_TYPE = "COMMAND_TYPE";
        public const String COMMAND_TEXT = "SQL_STMNT";
        public const String COMMAND_PARAMETERS = "CMD_PARAMS";
        // new constants with SPCommandDesigner
        public const String SP_NAME = "SP_NAME";
        public const String SP_SCHEMA_NAME = "SP_SCHEMA_NAME";
        /// <summary>
        /// These mixed-case values are spelled the same as the StoredProcedure and Text members of
        /// System.Data.CommandType. The output of that enum's ToString therefore compares equal to
        /// them.
        /// </summary>
        public const String STORED_PROCEDURE = "StoredProcedure";
        public const String TEXT = "Text";
    }

    /// <summary>
    /// Its NAME, ITEM and TABLE_NAME values equal tags in DB2SQLParserXML and the create-table
    /// wizard.
    /// </summary>
    public class DB2SQLParserAnalyzerXML
    {
        public const String SELECT_RESULT_SET = "SELECT_RESULT_SET";
        public const String ITEM = "ITEM";
        public const String ITEM_TYPE = "ITEM_TYPE";
        public const String ITEM_DETAIL_SPECIFICS = "ITEM_DETAIL_SPECIFICS";
        public const String NAME = "NAME";
        public const String TABLE_NAME = "TABLE_NAME";
        public const String ALIAS_NAME = "ALIAS_NAME";
    }

    /// <summary>
    /// Every member except SCHEMA_NAME is defined from an IBMVSDataAdapterWizardXML constant. Table
    /// mappings written through this class use the data adapter wizard's tags, for example
    /// TABLE_MAP is DA_TABLE_MAP.
    /// </summary>
    public class DataMapTableObjectXML
    {
        public const String TABLE_MAP = IBMVSDataAdapterWizardXML.DA_TABLE_MAP;
        public const String DATA_SET_TABLE_NAME = IBMVSDataAdapterWizardXML.DATASET_TBL_NAME;
        public const String SOURCE_TABLE_NAME = IBMVSDataAdapterWizardXML.SOURCE_TBL_NAME;
        public const String SCHEMA_NAME = "SCHEMA_NAME";
        public const String COLUMN_MAPPINGS = IBMVSDataAdapterWizardXML.DA_COLUMN_MAPPING_LIST;
    }
    /// <summary>
    /// COLUMN_MAP and the source and target name constants come from the data adapter wizard.
    /// TARGET_COLUMN_NAME resolves to DATASET_COL_NAME, not to a separate target tag.
    /// </summary>
    public class DataMapColumnObjectXML
    {
        public const String COLUMN_MAP = IBMVSDataAdapterWizardXML.DA_COLUMN_MAP;
        public const String NAME = "NAME";
        public const String SOURCE_COLUMN_NAME = IBMVSDataAdapterWizardXML.SOURCE_COL_NAME;
        public const String TARGET_COLUMN_NAME = IBMVSDataAdapterWizardXML.DATASET_COL_NAME;

        /// <summary>
        /// NULLABLE matches the create-table wizard's NULLABLE. The remaining column property tags
        /// are literals found only in this class.
        /// </summary>
        public const String NULLABLE = "NULLABLE";
        public const String ISREADONLY = "ISREADONLY";
        public const String ISPRIMARYKEY = "ISPRIMARYKEY";
        public const String ISUNIQUEKEY = "ISUNIQUEKEY";
        public const String ISAUTOINCREMENT = "ISAUTOINCREMENT";
        public const String AUTOINCREMENTSEED = "AUTOINCREMENTSEED";
        public const String AUTOINCREMENTSTEP = "AUTOINCREMENTSTEP";
        public const String MAX_LENGTH = "MAX_LENGTH";
    }

    /// <summary>
    /// Tags for the XML form of parsed SQL. Several values, such as TYPE, NAME, COLUMN, ITEM and
    /// SQL, are also used by other classes in this file.
    /// </summary>
    public class DB2SQLParserXML
    {
        public const String TYPE = "TYPE";
        public const String SQL = "SQL";
        public const String SCHEMA = "SCHEMA";
        public const String CORRELATION_NAME = "CORRELATION_NAME";
        public const String SELECT_CLAUSE = "SELECT_CLAUSE";
        public const String FROM_CLAUSE = "FROM_CLAUSE";
        public const String SELECT = "SELECT";
        public const String ITEM = "ITEM";
        public const String FROM_ITEM = "FROM_ITEM";
        public const String FUNCTION = "FUNCTION";
        public const String WEBSERVICE = "WEBSERVICE";
        public const String CALL = "CALL";
        public const String TABLE = "TABLE";
        public const String PARAMS = "PARAMS";
        public const String LITERAL = "LITERAL";
        public const String VALUE_TYPE = "VALUE_TYPE";
        public const String SPECIAL_REGISTER = "SPECIAL_REGISTER";
        public const String COMPLEX_EXPRESSION = "COMPLEX_EXPRESSION";
        public const String CASE = "CASE";
        public const String SEARCHED_WHEN_CLAUSE = "SEARCHED_WHEN_CLAUSE";
        public const String ELSE = "ELSE";
        public const String LEFT_SIDE_OPERAND = "LEFT_SIDE_OPERAND";
        public const String RIGHT_SIDE_OPERAND = "RIGHT_SIDE_OPERAND";
        public const String PARAMETER = "PARAMETER";
        public const String INSERT = "INSERT";
        public const String UPDATE = "UPDATE";
        public const String DELETE = "DELETE";
        public const String COLUMN_LIST = "COLUMN_LIST";
        public const String VALUES_LIST = "VALUES_LIST";
        public const String NAME = "NAME";
        public const String OPERATOR = "OPERATOR";
        public const String MULTIPLICATION = "MULTIPLICATION";
        public const String PLUS = "PLUS";
        public const String MINUS = "MINUS";
        public const String DIV = "DIV";
        /// <summary>
        /// The comparison operators are stored as spelled-out words rather than symbols such as
        /// &lt; or &gt;. Those symbols cannot appear in XML names, and &lt; must be escaped in XML
        /// text.
        /// </summary>
        public const String GT = "GREATER_THAN";
        public const String LT = "LESS_THAN";
        public const String GE = "GREATER_OR_EQUAL";
        public const String LE = "LESS_OR_EQUAL";
        public const String EQ = "EQUAL";
        public const String NE = "NOT_EQUAL";
        public const String WHERE_CLAUSE = "WHERE_CLAUSE";
        public const String CONDITION = "CONDITION";
        public const String WHEN = "WHEN";
        public const String LENGTH = "LENGTH";
        public const String SCALE = "SCALE";
        public const String ROW = "ROW";
        /// <summary>
        /// VALUE_CLAUSE and VALUES_CLAUSE below hold the identical string VALUES_CLAUSE, so either
        /// member can be compared against that tag.
        /// </summary>
        public const String VALUE_CLAUSE = "VALUES_CLAUSE";
        public const String COLUMN = "COLUMN";
        public const String SET_CLAUSE = "SET_CLAUSE";
        public const String ASSIGNMENT = "ASSIGNMENT";
        public const String LIKE = "LIKE";
        public const String ARG = "ARG";
        public const String EMPTY = "EMPTY";
        public const String VALUES_CLAUSE = "VALUES_CLAUSE";
    }

    /// <summary>
    /// All three values also appear in the create-table wizard constants, so a table space
    /// definition shares its TABLE_SPACE and SCHEMA_NAME tags with the table document.
    /// </summary>
    public class DB2TableSpaceComboBoxWidgetXML
    {
        public const String TABLE_SPACE_DEF = "TABLE_SPACE_DEF";
        public const String TABLE_SPACE = "TABLE_SPACE";
        public const String SCHEMA_NAME = "SCHEMA_NAME";
    }

    public class IBMVSTriggerWizardXML
    {
        public const String TRIGGER_WIZ_DESC = "TRIGGER_WIZ_DESC";
        public const String TRIGGER_SCHEMA = "TRIGGER_SCHEMA";
        public const String TRIGGER_NAME = "TRIGGER_NAME";
        public const String TRIGGER_COMMENT = "TRIGGER_COMMENT";

        /// <summary>
        /// The source schema and table constants store the plain SCHEMA_NAME and TABLE_NAME values,
        /// the same tags the create-table and index wizards use.
        /// </summary>
        public const String SOURCE_SCHEMA = "SCHEMA_NAME";
        public const String SOURCE_TABLEORVIEWNAME = "TABLE_NAME";
        public const String TIME_TO_TRIGGER_ACTION = "TIME_TO_TRIGGER_ACTION";
        public const String EVENT_TO_TRIGGER_ACTION = "EVENT_TO_TRIGGER_ACTION";
        public const String FREQUENCY_TO_TRIGGER_ACTION = "FREQUENCY_TO_TRIGGER_ACTION";
        public const String UPDATE_COLUMNS = "UPDATE_COLUMNS";
        public const String COLUMN = "COLUMN";
        /// <summary>
        /// This value is lower-case name, unlike the upper-case NAME in most other classes. It
        /// matches only CreateObjectConstants.name.
        /// </summary>
        public const String NAME = "name";
        public const String OLD_REFERENCE = "OLD_REFERENCE";
        public const String NEW_REFERENCE = "NEW_REFERENCE";
        public const String TABLEORVIEW_CONDITION_STMT = "TABLEORVIEW_CONDITION_STMT";
        public const String TRIGGER_ACTION_STMT = "TRIGGER_ACTION_STMT";
        public const String TRIGGER_PROJECTSELECTION_PAGE = "TRIGGER_PROJECTSELECTION_PAGE";
        public const String TRIGGER_MODE = "TRIGGER_MODE";
    }

    public class IBMVSWizCreateIndexWidgetXML
    {
        // New Index XML doc format constants
        public const String INDX_WIZ_DESC = "INDX_WIZ_DESC";
        public const String INDX_NAME = "INDX_NAME";
        public const String INDX_SCHEMA = "INDX_SCHEMA";
        /// <summary>
        /// TABLE_SCHEMA stores SCHEMA_NAME rather than its own member name, so the index's target
        /// table is written with the shared schema tag.
        /// </summary>
        public const String TABLE_SCHEMA = "SCHEMA_NAME";
        public const String TABLE_NAME = "TABLE_NAME";
        public const String COMMENT = "COMMENT";
        public const String UNIQUE = "UNIQUE";
        public const String CLUSTER = "CLUSTER";
        public const String REVERSE_SCANS = "REVERSE_SCANS";
        public const String FREE_SPACE = "FREE_SPACE";
        public const String USED_SPACE = "USED_SPACE";
        public const String COLUMNS = "COLUMNS";
        public const String COLUMN = "COLUMN";
        public const String NAME = "NAME";
        public const String ORDER = "ORDER";
        public const String SEQ = "SEQ";
        public const String SPECIFICATION_ONLY = "SPECIFICATION_ONLY";
    }

    public class IBMVSAssemblies
    {
        /// <summary>
        /// Unlike the other classes, this value is an assembly file name with its extension, not an
        /// XML tag.
        /// </summary>
        public const String WIZARD_ASSEMBLY = "db2vwiz91.dll";
    }

    /// <summary>
    /// Tags for the stored procedure wizard. IBMVSWizCreateUDFWidgetXML derives from this class, so
    /// every constant here can also be reached through that derived class name.
    /// </summary>
    public class IBMVSWizCreateSPWidgetXML
    {
        //Wizard Specifics
        public const String SP_TOP_LEVEL_ROOT = "SP";
        public const String SP_SPECIFIC_DESCRIPTION = "SP_SPECIFIC_DESCRIPTION";
        public const String PROCNAME = "PROCNAME";
        public const String PROCSCHEMA = "PROCSCHEMA";
        public const String COMMENT = "COMMENT";
        public const String RESULT_SETS = "RESULT_SETS";
        public const String SPECIFICNAME = "SPECIFICNAME";
        public const String PARM_COUNT = "PARM_COUNT";
        public const String LANGUAGE = "LANGUAGE";
        public const String PARM_STYLE = "PARM_STYLE";

        // new nested xml node used by Fragmeted Options
        public const String HEADER_FRAG_FILE = "HEADER_FRAG_FILE";
        /// <summary>
        /// The four fragment file tags share the _FRAG_FILE suffix. ERROR_TYPE, SOURCE and COLUMNS
        /// follow them, and COLUMNS equals the column list tag used by the table, index and SP
        /// designer classes.
        /// </summary>
        public const String VAR_DEL_FRAG_FILE = "VAR_DEL_FRAG_FILE";
        public const String EXCEPTION_FRAG_FILE = "EXCEPTION_FRAG_FILE";
        public const String PRE_RETURN_FRAG_FILE = "PRE_RETURN_FRAG_FILE";
        public const String ERROR_TYPE = "ERROR_TYPE";
        public const String SOURCE = "SOURCE";
        public const String COLUMNS = "COLUMNS";

        public const String XML_SCRIPT_DDL_CODE_FRAG_OPTIONS = "XML_SCRIPT_DDL_CODE_FRAG_OPTIONS";
    }
    /// <summary>
    /// Inherits the SP wizard constants, so members such as PROCNAME and COMMENT resolve through
    /// this class to the same values. It adds the UDF tags and a TYPE member that the base class
    /// does not define.
    /// </summary>
    public class IBMVSWizCreateUDFWidgetXML : IBMVSWizCreateSPWidgetXML
    {
        //Additional UDF Wizard Specifics
        public const String UDF_TOP_LEVEL_ROOT = "UDF";
        public const String UDF_SPECIFIC_DESCRIPTION = "UDF_SPECIFIC_DESCRIPTION";
        public const String FUNCNAME = "FUNCNAME";
        public const String FUNCSCHEMA = "FUNCSCHEMA";
        public const String TYPE = "TYPE";
    }

    /// <summary>
    /// A flat set of tags for a CLR procedure description. In this class each value is spelled
    /// exactly like its member name.
    /// </summary>
    public class IBMVSWizCreateCLRWidgetXML
    {

        public const  string CLR = "CLR"; 
        public const  string DB2_CLR_DESC = "DB2_CLR_DESC"; 
        public const  string DB2_CLR_SPECIFICS = "DB2_CLR_SPECIFICS"; 
        public const  string VS_SOLUTION_NAME = "VS_SOLUTION_NAME"; 
        public const  string VS_PROJECT_NAME = "VS_PROJECT_NAME"; 
        public const  string CLR_PROCS = "CLR_PROCS"; 
        public const  string CLR_PROC = "CLR_PROC"; 
        public const  string CLR_NAME = "CLR_NAME"; 
        public const  string CLR_CLASS_NAME = "CLR_CLASS_NAME";
        public const  string CLR_MODULE = "CLR_MODULE"; 
        public const  string CLR_LANGUAGE = "CLR_LANGUAGE"; 
        public const  string DB2_PROCNAME = "DB2_PROCNAME"; 
        public const  string DB2_SPECIFICIC_NAME = "DB2_SPECIFICIC_NAME"; 
        public const  string DB2_SCHEMA_NAME = "DB2_SCHEMA_NAME"; 
        public const  string DB2_PROC_COMMENTS = "DB2_PROC_COMMENTS"; 
        public const  string VS_PROJECT_LANGUAGE = "VS_PROJECT_LANGUAGE"; 
        public const  string DB2_PROJECT = "DB2_PROJECT"; 
        public const  string DB2_EXISTING_PROC = "DB2_EXISTING_PROC"; 
        public const  string DB2_PROJECT_NAME = "DB2_PROJECT_NAME"; 
        public const  string DB2_PROJECT_FOLDER = "DB2_PROJECT_FOLDER"; 
        public const  string CLR_DOTNET_PROC_SIGNATURE = "CLR_DOTNET_PROC_SIGNATURE"; 
        public const  string CLR_PARAMETERS = "CLR_PARAMETERS"; 
        public const  string DB2_OS_PLATFORM = "DB2_OS_PLATFORM"; 
        public const  string DB2_DBVERSION = "DB2_DBVERSION"; 
        public const  string CLR_DB2_PROC_SIGNATURE = "CLR_DB2_PROC_SIGNATURE"; 
        public const  string CLR_PROC_GUID = "CLR_PROC_GUID";
        public const  string ASSEMBLY_FILE_NAME = "ASSEMBLY_FILE_NAME"; 
        public const  string SQL_USAGE = "SQL_USAGE"; 
        public const  string NUM_RESULT_SETS = "NUM_RESULT_SETS"; 
        public const  string SCRIPT_FILE_EXTENSION = "SCRIPT_FILE_EXTENSION"; 
        public const  string STANDALONE_SCRIPT_FILE = "STANDALONE_SCRIPT_FILE"; 
        public const  string NEW_DB2_PROJECT = "NEW_DB2_PROJECT"; 
    }

    /// <summary>
    /// Tags for a list of designer factories, each described by a class name and an assembly name.
    /// </summary>
    public class IBMVSDesignerFactoryXML
    {
        public const String DESIGNER_FACTORIES = "DESIGNER_FACTORIES";
        public const String DESIGNER_FACTORY = "DESIGNER_FACTORY";
        public const String FACTORY_CLASS_NAME = "FACTORY_CLASS_NAME";
        public const String FACTORY_ASSEMBLY_NAME = "FACTORY_ASSEMBLY_NAME";
    }

    public class IBMVSDesignerXML
    {
        public const String DEFAULT_DESIGNER_ROOT_XML = "IBM_VS_DESIGNER_ROOT";
    }

    /// <summary>
    /// Several member names here differ from their values. SP_ID writes PROCEDURE, SQL_ORDER writes
    /// ORDER, SQL_STMNT_TEXT writes SQL, and SP_PARAMETERS and SP_PARAMETER write COLUMNS and
    /// COLUMN.
    /// </summary>
    public class IBMSPDesignerXML
    {
        public const String SP_CODE_OPTIONS_VIEW_ROOT = "SP_CODE_OPTIONS";
        // SP_ID
        public const String SP_ID = "PROCEDURE";
        public const String SP_IDENTIFICATION = "SP_IDENTIFICATION";

        // SQL Statements
        public const String SQL_STATEMENTS = "SQL_STATEMENTS";
        public const String SQL_STATEMENT = "SQL_STATEMENT";

        public const String SQLNAME = "SQLNAME";
        public const String SQL_ORDER = "ORDER";
        public const String SQL_RETURNTYPE = "RETURNTYPE";
        public const String SQL_STMNT_TEXT = "SQL";

        // SP_Parameters
        public const String SP_PARAMETERS = "COLUMNS";
        public const String SP_PARAMETER = "COLUMN";

        // Fragmented Code Options
        public const String SP_FRAGMENTED_CODE_OPTIONS = "FRAGMENTED_CODE_OPTIONS";
        /// <summary>
        /// Same literal as IBMOS390OptionsXML.OS390OPTIONS, so z/OS options nested in the SP
        /// designer document are found through either class.
        /// </summary>
        public const String OS390OPTIONS = "OS390OPTIONS";
    }

    /// <summary>
    /// Tags for z/OS procedure build and runtime settings. Each value is spelled exactly like its
    /// member name.
    /// </summary>
    public class IBMOS390OptionsXML
    {
        public const String OS390OPTIONS = "OS390OPTIONS";
        //added new nested xml for runtime and advanced options for zOS Proc
        public const String RUNTIMEOPTIONS = "RUNTIMEOPTIONS";
        public const String ADVANCED_OPTIONS_SPECIFIED = "ADVANCED_OPTIONS_SPECIFIED";
        public const String SELECTED_BUILT_UTILITY = "SELECTED_BUILT_UTILITY";
        public const String COLLECTION_ID = "COLLECTION_ID";
        public const String BIND_OPTIONS = "BIND_OPTIONS";
        public const String LINK_OPTIONS = "LINK_OPTIONS";
        public const String PRELINK_OPTIONS = "PRELINK_OPTIONS";
        public const String WLM_ENVIRONMENT = "WLM_ENVIRONMENT";
        public const String STAY_RESIDENT = "STAY_RESIDENT";
        public const String COMPILE_OPTIONS = "COMPILE_OPTIONS";
        public const String PRECOMPILE_OPTIONS = "PRECOMPILE_OPTIONS";
        public const String BUILD_OWNER = "BUILD_OWNER";

        public const String EXTERNAL_NAME = "EXTERNAL_NAME";
        public const String EXTERNAL_SECURITY = "EXTERNAL_SECURITY";
        public const String NATIVE = "NATIVE";
        public const String EXTERNAL = "EXTERNAL";

    }
}
