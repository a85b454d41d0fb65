/*
 * Builds one regular expression that reads a CREATE PROCEDURE or CREATE FUNCTION statement out of
 * small fragments. Each static string is built from fragments declared above it, so field order
 * matters: static initializers run in textual order, and a reference to a later field would see
 * null, which concatenates as empty text. Named groups such as DBOName, ParameterName,
 * ParameterType, OptionalDefaultValue, ColumnType and ColumnName mark the parts a caller reads
 * from a match. RoutineDefinition joins the fragments in statement order.
 */
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Regular expression fragments used to parse Informix procedure and function definitions.
    /// </summary>
    
    internal class InformixRoutinePatterns
    {
        internal static string OptionalWhitespace = @"[\s]*";

        internal static string RequiredWhitespace = @"[\s]+";

        internal static string OpenParen = OptionalWhitespace  + @"\(";

        internal static string CloseParen = OptionalWhitespace + @"\)";

        internal static string Gobble = @"(?<Gobble>)[\s\S]*";   // Allows us to say we will skip over characters

        /// <summary>
        /// The inline (?i) makes matching case-insensitive from here to the end of the enclosing
        /// group, so "CREATE" and "Create" both match.
        /// </summary>
        internal static string CreateKeyword = "(?i)create" + RequiredWhitespace;

        /// <summary>
        /// {0,1} makes the dba keyword optional, so both "create dba procedure" and "create
        /// procedure" match.
        /// </summary>
        internal static string OptionalDba = @"((?i)dba" + RequiredWhitespace + @"){0,1}";

        internal static string ProcedureKeyword = "(?i)procedure" + RequiredWhitespace;

        internal static string FunctionKeyword = "(?i)function" + RequiredWhitespace;

        internal static string RoutineKeyword = "(?:" + ProcedureKeyword + "|" + FunctionKeyword + ")" ;

        /// <summary>
        /// The LIKE fragments reuse the group name DBOName, so a single match can hold several
        /// captures under that name.
        /// </summary>
        internal static string RoutineName = @"(?<DBOName>[\S]+)";

        internal static string OutKeyword = @"((?i)out)";

        internal static string InOutKeyword = @"((?i)inout)";

        /// <summary>
        /// Matches either nothing, "out" followed by whitespace, or "inout" followed by one
        /// whitespace character. The empty case lets a parameter leave out its direction.
        /// </summary>
        internal static string ParamDirection = OptionalWhitespace + @"(?<ParamDirection>" + OutKeyword + RequiredWhitespace +"|"+ InOutKeyword + @"[\s]){0,1}";

        /// <summary>
        /// A letter or underscore followed by letters, digits, underscores or $; for example
        /// "p_count$1" matches and "1abc" does not.
        /// </summary>
        internal static string Identifier = @"[_a-zA-Z][_a-zA-Z0-9\$]*"; 

        internal static string NonWhitespaceToken = @"[\S]+";
    
        internal static string DefaultKeyword = @"((?i)default)";

        internal static string DefaultSingleValue = RequiredWhitespace + DefaultKeyword + RequiredWhitespace + NonWhitespaceToken + OptionalWhitespace;

        internal static string DefaultDoubleValue = RequiredWhitespace + DefaultKeyword + RequiredWhitespace + NonWhitespaceToken + RequiredWhitespace + NonWhitespaceToken + OptionalWhitespace;

        /// <summary>
        /// The empty third alternative makes a default optional. A default is either one token, as
        /// in "default 0", or two tokens separated by whitespace.
        /// </summary>
        internal static string OptionalDefaultValue = @"(?<OptionalDefaultValue>" + DefaultSingleValue + "|" + DefaultDoubleValue + "|)";

        internal static string DateType = @"DATE";

        internal static string CharacterTypes = @"CHAR|CHARACTER" + RequiredWhitespace + "VARYING|CHAR|LVARCHAR|NCHAR|NVARCHAR|VARCHAR";

        internal static string NumericTypes = @"DECIMAL|DEC|NUMERIC|MONEY|SMALLINT|INTEGER|INT8|INT|SERIAL|SERIAL8|FLOAT|DOUBLE" 
                                  + RequiredWhitespace + "PRECISION|SMALLFLOAT|REAL";

        internal static string ReferencesTypes = @"(?i)REFERENCES" + RequiredWhitespace + "BYTE|REFERENCES" + RequiredWhitespace + "TEXT";

        internal static string LargeObjectTypes = @"BLOB|CLOB";

        internal static string BinaryTypes = LargeObjectTypes + @"|" + ReferencesTypes;
    
        internal static string LikeDatabaseName = @"(?<DBOName>[\S]+)";

        internal static string LikeTableName = @"(?<DBOName>[^\s.]+)";

        internal static string LikeColumnName = @"(?<DBOName>[^\s.]+)";

        /// <summary>
        /// A LIKE type names a table and a column, as in "like orders.amount", or a database, a
        /// table and a column.
        /// </summary>
        internal static string LikeTableColumn = @"(?i)LIKE" + RequiredWhitespace + LikeTableName + @"\." + LikeColumnName;

        internal static string LikeDatabaseTableColumn = @"(?i)LIKE" + RequiredWhitespace + LikeDatabaseName + @"\." + LikeTableName + @"\." + LikeColumnName;

        internal static string Precision = @"(?<Precision>\d+)";

        internal static string Scale = @"(?<Scale>\d+)";

        internal static string PrecisionClause = OpenParen + OptionalWhitespace + Precision + OptionalWhitespace + CloseParen;

        internal static string ScaleClause = OpenParen + OptionalWhitespace + Scale + OptionalWhitespace + CloseParen;

        /// <summary>
        /// For example, "(10, 2)" captures 10 as Precision and 2 as Scale.
        /// </summary>
        internal static string PrecisionScaleClause = OpenParen + OptionalWhitespace + Precision + OptionalWhitespace + @"," + OptionalWhitespace + Scale + CloseParen;
    
        internal static string OptionalPrecisionClause = "(" + PrecisionClause + "){0,1}";

        internal static string OptionalScaleClause = "(?:" + ScaleClause + "){0,1}";

        internal static string OptionalSizeClause = "(?:" + OptionalWhitespace + PrecisionClause + "|" + PrecisionScaleClause + "){0,1}";
        
        internal static string TimeUnit = "(?:YEAR|MONTH|DAY|HOUR|MINUTE|SECOND|FRACTION)";

        /// <summary>
        /// For example, "datetime year to fraction(3)" matches, with 3 captured as Scale.
        /// </summary>
        internal static string DateTimeType = @"(?i)(datetime" + RequiredWhitespace + TimeUnit + RequiredWhitespace + "TO" + RequiredWhitespace + TimeUnit + OptionalWhitespace + OptionalScaleClause + ")";

        /// <summary>
        /// For example, "interval day(3) to second" matches, with 3 captured as Precision and no
        /// Scale.
        /// </summary>
        internal static string IntervalType = @"(?i)(interval" + RequiredWhitespace + TimeUnit + OptionalWhitespace + OptionalPrecisionClause + OptionalWhitespace + "TO" + RequiredWhitespace + TimeUnit + OptionalWhitespace + OptionalScaleClause + ")";

        internal static string TimeSpanType = "(?:" + DateTimeType + "|" + IntervalType + ")";

        internal static string SingleUnitType = @"(?<SingleUnitType>(?i)(:" + CharacterTypes + "|" + NumericTypes + "|" + BinaryTypes + "|" + LikeTableColumn + "|" + LikeDatabaseTableColumn + "|" + DateType + "|BOOLEAN))";

        internal static string TypeDefinition = @"(?<Type>" + SingleUnitType + OptionalSizeClause + ")";

        internal static string ParameterName = OptionalWhitespace + @"(?<ParameterName>" + Identifier + ")";

        /// <summary>
        /// The type must be separated from the parameter name by whitespace, and the time-span
        /// types are tried before the single-word types.
        /// </summary>
        internal static string ParameterType = RequiredWhitespace + @"(?i)(?<ParameterType>" + TimeSpanType + "|" + SingleUnitType + ")" + OptionalSizeClause;

        internal static string Parameter = @"(?<Parameter>" + ParamDirection + ParameterName + ParameterType + OptionalDefaultValue + ")";

        /// <summary>
        /// Parameters are separated by commas with optional spacing, and the outer * also allows an
        /// empty list, as in "create procedure p()".
        /// </summary>
        internal static string RoutineParameterList = @"(?<RoutineParameterList>" + Parameter + @"(" + OptionalWhitespace + "," + OptionalWhitespace + Parameter + @")*)*";

        internal static string ReturnsKeyword = @"(?i)returns";

        internal static string ReturningKeyword = @"(?i)returning";

        /// <summary>
        /// Accepts both RETURNS and RETURNING, followed by whitespace.
        /// </summary>
        internal static string ReturnKeyword = OptionalWhitespace + @"(?:" + ReturnsKeyword + "|" + ReturningKeyword + ")" + RequiredWhitespace;

        internal static string ColumnName = @"(?<ColumnName>" + Identifier + ")";

        internal static string ColumnType = @"(?i)(?<ColumnType>" +TimeSpanType +"|" + SingleUnitType + ")" + OptionalSizeClause;

        /// <summary>
        /// An optional "as name" alias is captured in ColumnName; for example "integer as total"
        /// yields "total".
        /// </summary>
        internal static string OptionalColumnAlias = "(" + RequiredWhitespace + "(?i)as" + RequiredWhitespace + ColumnName + "){0,1}";

        internal static string ReturnColumn = @"(?<ReturnColumn>" + ColumnType + OptionalColumnAlias + ")";

        internal static string ReturnColumnList = @"(?<ReturnColumnList>" + ReturnColumn + OptionalWhitespace + "(," + OptionalWhitespace + ReturnColumn + OptionalWhitespace + ")*)*";

        /// <summary>
        /// {0,1} makes the whole return clause optional, so routines with no return clause also
        /// match.
        /// </summary>
        internal static string ReturnClause = @"(?<ReturnClause>" + ReturnKeyword + ReturnColumnList + "){0,1}";

        /// <summary>
        /// Create keyword, optional dba, procedure or function, name, parenthesized parameters and
        /// optional return clause. The pattern has no ^ or $ anchors, so a match may begin anywhere
        /// in the text.
        /// </summary>
        internal static string RoutineDefinition = CreateKeyword + OptionalDba + RoutineKeyword + RoutineName + OpenParen + RoutineParameterList + CloseParen + ReturnClause;   
    }
}
