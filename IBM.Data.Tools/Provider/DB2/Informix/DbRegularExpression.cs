/*
 * Builds, as static strings, a .NET regular expression that reads the header of an Informix CREATE
 * [DBA] PROCEDURE or FUNCTION statement: the routine name, the parameter list and an optional
 * RETURNS/RETURNING column list. Small fragments for whitespace, keywords, identifiers, types and
 * precision/scale are joined into larger ones, ending in RoutineHeader. Named groups let a caller
 * read the parts out of a match. Static initializers run in textual order, so a field may only use
 * fields declared above it; one declared later is still null and concatenates as nothing.
 */
namespace IBM.Data.Tools.Provider.DB2.Informix
{
    class DbRegularExpression
    {
        internal static string OptionalWhiteSpace = "[\\s]*";
        internal static string WhiteSpace = "[\\s]+";
        internal static string ParenOpen = OptionalWhiteSpace + "\\(";
        internal static string ParenClose = OptionalWhiteSpace + "\\)";
        internal static string Gobble = "(?<Gobble>)[\\s\\S]*";

        internal static string CREATE = "(?i)create" + WhiteSpace;
        internal static string DBA = "((?i)dba" + WhiteSpace + "){0,1}";
        internal static string PROCEDURE = "(?i)procedure" + WhiteSpace;
        internal static string FUNCTION = "(?i)function" + WhiteSpace;
        internal static string ProcedureOrFunction = "(?:" + PROCEDURE + "|" + FUNCTION + ")";
        internal static string DatabaseObjectName = "(?<DBOName>[\\S]+)";

        internal static string OUT = "((?i)out)";
        internal static string INOUT = "((?i)inout)";
        /// <summary>
        /// OUT needs whitespace after it and INOUT exactly one whitespace character; with neither,
        /// the group matches empty. A leading OUT is taken as the direction because a type must
        /// follow the name.
        /// </summary>
        internal static string ParamDirection = OptionalWhiteSpace + "(?<ParamDirection>" + OUT + WhiteSpace + "|" + INOUT + "[\\s]){0,1}";

        internal static string Identifier = "[_a-zA-Z][_a-zA-Z0-9\\$]*";
        internal static string NonWhiteSpace = "[\\S]+";

        internal static string DEFAULT = "((?i)default)";
        internal static string DefaultValue = WhiteSpace + DEFAULT + WhiteSpace + NonWhiteSpace + OptionalWhiteSpace;
        internal static string DefaultValueVarchar = WhiteSpace + DEFAULT + WhiteSpace + NonWhiteSpace + WhiteSpace + NonWhiteSpace + OptionalWhiteSpace;
        /// <summary>
        /// The empty last alternative makes the default clause optional.
        /// </summary>
        internal static string OptionalDefaultValue = "(?<OptionalDefaultValue>" + DefaultValue + "|" + DefaultValueVarchar + "|)";

        // Data Types
        internal static string DateType = "DATE";
        internal static string CharType = "CHAR|CHARACTER(" + WhiteSpace + "VARYING)?|LVARCHAR|NCHAR|NVARCHAR|VARCHAR";
        /// <summary>
        /// The alternatives are ungrouped, so DOUBLE\s+PRECISION forms a single alternative.
        /// INTEGER and INT8 come before INT, so the longer names are tried first.
        /// </summary>
        internal static string NumericType = "DECIMAL|DEC|NUMERIC|MONEY|SMALLINT|INTEGER|INT8|INT|BIGINT|SERIAL8|SERIAL|BIGSERIAL|FLOAT|DOUBLE" + WhiteSpace + "PRECISION|SMALLFLOAT|REAL";
        internal static string SimpleLargeObjectType = "(?i)REFERENCES" + WhiteSpace + "BYTE|REFERENCES" + WhiteSpace + Data.Tools.DataType.Common.VSDataType.SQL_TYPE_TEXT;
        internal static string SmartLargeObjectType = "BLOB|CLOB";
        internal static string LargeObjectType = SmartLargeObjectType + "|" + SimpleLargeObjectType;
        
        /// <summary>
        /// These three fields and DatabaseObjectName share the group name DBOName, so .NET merges
        /// them into one group whose Captures keep every match in order. In RoutineHeader the
        /// routine name is the first capture.
        /// </summary>
        internal static string TblOwnerName = "(?<DBOName>[\\S]+)";
        internal static string TableName = "(?<DBOName>[\\S]+)";
        internal static string ColName = "(?<DBOName>[\\S]+)";
        internal static string LikeType = "(?i)LIKE" + WhiteSpace + TableName + "." + ColName;
        internal static string LikeOwnerType = "(?i)LIKE" + WhiteSpace + TblOwnerName + "." + TableName + "." + ColName;

        internal static string Precision = "(?<Precision>\\d+)";
        internal static string Scale = "(?<Scale>\\d+)";
        internal static string PrecisionField = ParenOpen + OptionalWhiteSpace + Precision + OptionalWhiteSpace + ParenClose;
        internal static string ScaleField = ParenOpen + OptionalWhiteSpace + Scale + OptionalWhiteSpace + ParenClose;
        /// <summary>
        /// "(10, 2)" gives Precision 10 and Scale 2, while PrecisionField alone gives only
        /// Precision.
        /// </summary>
        internal static string PrecisionScaleField = ParenOpen + OptionalWhiteSpace + Precision + OptionalWhiteSpace + "," + OptionalWhiteSpace + Scale + ParenClose;
        internal static string OptionalPrecisionField = "(" + PrecisionField + "){0,1}";
        internal static string OptionalScaleField = "(?:" + ScaleField + "){0,1}";
        internal static string OptionalPrecisionOrPrecisionScale = "(?<PrecisionOrPrecisionScale>" + OptionalWhiteSpace + PrecisionField + "|" + PrecisionScaleField + "){0,1}";

        internal static string TimeUnit = "(?:YEAR|MONTH|DAY|HOUR|MINUTE|SECOND|FRACTION)";
        internal static string DateTimeType = "(?i)(datetime" + WhiteSpace + TimeUnit + WhiteSpace + "TO" + WhiteSpace + TimeUnit + OptionalWhiteSpace + OptionalScaleField + ")";
        /// <summary>
        /// In INTERVAL DAY(3) TO SECOND, the first unit gets Precision 3.
        /// </summary>
        internal static string IntervalType = "(?i)(interval" + WhiteSpace + TimeUnit + OptionalWhiteSpace + OptionalPrecisionField + OptionalWhiteSpace + "TO" + WhiteSpace + TimeUnit + OptionalWhiteSpace + OptionalScaleField + ")";
        internal static string DateTimeIntervalType = "(?:"+ DateTimeType +"|"+ IntervalType + ")";
        /// <summary>
        /// The leading (?i) lasts to the end of this group, so the upper-case type names match any
        /// case only inside it.
        /// </summary>
        internal static string SingleUnitType = "(?<SingleUnitType>(?i)(?:" + CharType + "|" + NumericType + "|" + LargeObjectType + "|" + LikeType + "|" + LikeOwnerType + "|" + DateType + "|BOOLEAN))";
        internal static string Type = "(?<Type>" + SingleUnitType + OptionalPrecisionOrPrecisionScale + ")";
        
        internal static string ParameterName = OptionalWhiteSpace + "(\")?(?<ParameterName>" + Identifier + ")(\")?";
        /// <summary>
        /// The precision suffix sits outside the ParameterType group, so DECIMAL(10,2) leaves
        /// ParameterType as DECIMAL.
        /// </summary>
        internal static string ParameterType = WhiteSpace + "(?i)(?<ParameterType>" + DateTimeIntervalType + "|" + SingleUnitType + ")" + OptionalPrecisionOrPrecisionScale;
        internal static string Parameter = "(?<Parameter>" + ParamDirection + ParameterName + ParameterType + OptionalDefaultValue + ")";
        /// <summary>
        /// Because of the outer *, the list may be empty, so p() matches.
        /// </summary>
        internal static string RoutineParameterList = "(?<RoutineParameterList>" + Parameter + "(" + OptionalWhiteSpace + "," + OptionalWhiteSpace + Parameter + ")*)*";

        internal static string RETURNS = "(?i)returns";
        internal static string RETURNING = "(?i)returning";

        internal static string ReturnsOrReturning = OptionalWhiteSpace + "(?:" + RETURNS + "|" + RETURNING + ")" + WhiteSpace;
        internal static string ColumnName = "(?<ColumnName>" + Identifier + ")";
        internal static string ColumnType = "(?i)(?<ColumnType>" + DateTimeIntervalType + "|" + SingleUnitType + ")" + OptionalPrecisionOrPrecisionScale;
        internal static string OptionalColumnName = "(" + WhiteSpace + "(?i)as" + WhiteSpace + ColumnName + "){0,1}";
        internal static string ReturnColumn = "(?<ReturnColumn>" + ColumnType + OptionalColumnName + ")";

        internal static string ReturnColumnList = "(?<ReturnColumnList>" + ReturnColumn + OptionalWhiteSpace + "(," + OptionalWhiteSpace + ReturnColumn + OptionalWhiteSpace + ")*)*";
        internal static string ReturnClause = "(?<ReturnClause>" + ReturnsOrReturning + ReturnColumnList + "){0,1}";

        /// <summary>
        /// The pattern has no anchors, so Match finds the header anywhere. Example: for CREATE DBA
        /// FUNCTION f(a INT, OUT b DECIMAL(10,2)) RETURNING INT AS n, DBOName backtracks from f(a
        /// to f so ParenOpen can match. The parameters are a and b, with b having direction OUT,
        /// Precision 10 and Scale 2. The return column is INT with ColumnName n.
        /// </summary>
        internal static string RoutineHeader = CREATE + DBA + ProcedureOrFunction + DatabaseObjectName + ParenOpen + RoutineParameterList + ParenClose + ReturnClause;
    }
}
