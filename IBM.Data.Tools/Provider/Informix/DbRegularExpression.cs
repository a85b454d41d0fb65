/*
 * Assembles, from small string fragments, the regular expression RoutineHeader that reads the
 * header of a CREATE [DBA] PROCEDURE or FUNCTION statement: its name, each parameter's direction,
 * name and type, and an optional RETURNS or RETURNING list of column types with AS aliases.
 * Callers read named groups such as DBOName, Parameter, ParameterType, Precision, Scale,
 * ReturnColumn and ColumnName. Static fields are initialized in textual order, so each fragment
 * must stay below every fragment it concatenates; one moved above its parts would see null and
 * silently drop them.
 */
using System;

namespace IBM.Data.Tools.Provider.Informix
{
	/// <summary>
    /// Class used to store all Regular Expressions used within the DB package
    /// </summary>
    internal class DbRegularExpression
    {
        // Basic Database RegularExpressions
        internal static string OptionalWhiteSpace = @"[\s]*";
        /// <summary>
        /// One or more whitespace characters, used where a keyword must be separated from the next
        /// word; OptionalWhiteSpace allows none.
        /// </summary>
        internal static string WhiteSpace = @"[\s]+";
        internal static string ParenOpen = OptionalWhiteSpace + @"\(";
        internal static string ParenClose = OptionalWhiteSpace + @"\)";

        // Creating output groups that will gobble all surrounding text
		internal static string Gobble = @"(?<Gobble>)[.\n]*";

        // -- Begin SP/UDF RegularExpressions -- //

        internal static string CREATE = @"(?i)create" + WhiteSpace;
        /// <summary>
        /// The dba keyword and its trailing space are optional, so both CREATE PROCEDURE and CREATE
        /// DBA PROCEDURE match.
        /// </summary>
        internal static string DBA = @"((?i)dba" + WhiteSpace + "){0,1}";
        internal static string PROCEDURE = @"(?i)procedure" + WhiteSpace;
        internal static string FUNCTION = @"(?i)function" + WhiteSpace;
        internal static string ProcedureOrFunction = @"(?:" + PROCEDURE + "|" + FUNCTION + ")";
        /// <summary>
        /// Captures any run of non-whitespace characters, so an owner-qualified name such as
        /// owner.proc is taken whole.
        /// </summary>
        internal static string DatabaseObjectName = @"(?<DBOName>[\S]+)";

        internal static string OUT = @"((?i)out)";
        internal static string INOUT = @"((?i)inout)";
        /// <summary>
        /// Optional; OUT needs whitespace after it, INOUT exactly one whitespace character, and
        /// there is no IN alternative, so for "OUT total INT" the group holds "OUT ".
        /// </summary>
        internal static string ParamDirection = OptionalWhiteSpace +
                                                @"(?<ParamDirection>" + OUT + WhiteSpace + "|" + INOUT + @"[\s]){0,1}"; // Allow white space delimiter

        internal static string Identifier = @"[_a-zA-Z][_a-zA-Z0-9\$]*";
        
        // Unit Types
        internal static string DateType = "DATE";
        
        internal static string CharType = "CHAR|CHARACTER" + WhiteSpace + "VARYING|CHAR|LVARCHAR|NCHAR|NVARCHAR|VARCHAR";

        /// <summary>
        /// INT8 comes before INT and SERIAL8 before SERIAL, so neither is cut short.
        /// </summary>
        internal static string NumericType = "DECIMAL|DEC|NUMERIC|MONEY|SMALLINT|INTEGER|INT8|INT|SERIAL8|SERIAL|FLOAT|DOUBLE" + WhiteSpace + "PRECISION|SMALLFLOAT|REAL";
        internal static string SimpleLargeObjectType = @"(?i)REFERENCES" + WhiteSpace + "BYTE|REFERENCES" + WhiteSpace + "TEXT"; 
        internal static string SmartLargeObjectType = @"BLOB|CLOB";
        internal static string LargeObjectType = SmartLargeObjectType + "|" + SimpleLargeObjectType;

        // Parentheseszed set types
        internal static string Precision = @"(?<Precision>\d+)";
        internal static string Scale = @"(?<Scale>\d+)";
        internal static string PrecisionField = ParenOpen + OptionalWhiteSpace + Precision + OptionalWhiteSpace + ParenClose;
        internal static string ScaleField = ParenOpen + OptionalWhiteSpace + Scale + OptionalWhiteSpace + ParenClose;
        internal static string PrecisionScaleField = ParenOpen + OptionalWhiteSpace + Precision + OptionalWhiteSpace + "," + OptionalWhiteSpace + Scale + ParenClose;
        internal static string OptionalPrecisionField = "(" + PrecisionField + "){0,1}";
        internal static string OptionalScaleField = @"(?:" + ScaleField + "){0,1}";
        /// <summary>
        /// For "(10,2)" PrecisionField fails at the comma, so PrecisionScaleField matches and gives
        /// Precision 10 and Scale 2; for "(10)" only Precision is set.
        /// </summary>
        internal static string OptionalPrecisionOrPrecisionScale = @"(?:" + OptionalWhiteSpace + PrecisionField + "|" + PrecisionScaleField + "){0,1}";

        // DateTime and Interval Units
        internal static string TimeUnit = "(?:YEAR|MONTH|DAY|HOUR|MINUTE|SECOND|FRACTION)";
        /// <summary>
        /// For "DATETIME YEAR TO FRACTION(3)" the trailing Scale group captures 3.
        /// </summary>
        internal static string DateTimeType = @"(?i)(datetime" + WhiteSpace + TimeUnit + WhiteSpace + "TO" + WhiteSpace + TimeUnit + OptionalWhiteSpace + OptionalScaleField + ")";
        /// <summary>
        /// For "INTERVAL DAY(3) TO HOUR" the leading precision 3 lands in the Precision group.
        /// </summary>
        internal static string IntervalType = @"(?i)(interval" + WhiteSpace + TimeUnit + OptionalWhiteSpace + OptionalPrecisionField + OptionalWhiteSpace + "TO" + WhiteSpace + TimeUnit + OptionalWhiteSpace + OptionalScaleField + ")";
        internal static string DateTimeIntervalType = @"(?:" + DateTimeType + "|" + IntervalType + @")";
        internal static string SingleUnitType = @"(?<SingleUnitType>(?i)(:" + CharType + "|" + NumericType + "|" + LargeObjectType + "|" + DateType + "|BOOLEAN))";

        // Groups types together and adding output groups for variables
        internal static string Type = @"(?<Type>" + SingleUnitType + OptionalPrecisionOrPrecisionScale + ")";
        internal static string ParameterName = OptionalWhiteSpace + @"(?<ParameterName>" + Identifier + ")";
        /// <summary>
        /// Requires whitespace before the type and tries datetime and interval types before
        /// single-unit types; the length specification sits outside the ParameterType group, so for
        /// "DECIMAL(10,2)" the group holds only DECIMAL.
        /// </summary>
        internal static string ParameterType = WhiteSpace + @"(?i)(?<ParameterType>" + DateTimeIntervalType + "|" + SingleUnitType + ")" + OptionalPrecisionOrPrecisionScale;
        internal static string Parameter = @"(?<Parameter>" + ParamDirection + ParameterName + ParameterType + ")";
        /// <summary>
        /// Parameters are separated by commas with optional spaces, and the outer * lets an empty
        /// list such as () match.
        /// </summary>
        internal static string RoutineParameterList = @"(?<RoutineParameterList>" + Parameter + "(" + OptionalWhiteSpace + "," + OptionalWhiteSpace + Parameter + ")*)*";

        // -- UDF RegularExpresssions -- //
        
        internal static string RETURNS = @"(?i)returns";
        internal static string RETURNING = @"(?i)returning";

        // Groups types together and adding output groups for variables
        internal static string ReturnsOrReturning = OptionalWhiteSpace + "(?:" + RETURNS + "|" + RETURNING + ")" + WhiteSpace;
        internal static string ColumnName = @"(?<ColumnName>" + Identifier + ")";
        internal static string ColumnType = @"(?i)(?<ColumnType>" + DateTimeIntervalType + "|" + SingleUnitType + ")" + OptionalPrecisionOrPrecisionScale;
        /// <summary>
        /// Optional alias after the type, e.g. "INTEGER AS total" captures total as ColumnName.
        /// </summary>
        internal static string OptionalColumnName = "(" + WhiteSpace + "(?i)as" + WhiteSpace + ColumnName + "){0,1}";
        internal static string ReturnColumn = @"(?<ReturnColumn>" + ColumnType + OptionalColumnName + ")";
        internal static string ReturnColumnList = "(?<ReturnColumnList>" + ReturnColumn + OptionalWhiteSpace + "(," + OptionalWhiteSpace + ReturnColumn + OptionalWhiteSpace + ")*)*";
        /// <summary>
        /// The whole clause is optional, so a routine with no RETURNS or RETURNING still matches.
        /// </summary>
        internal static string ReturnClause = "(?<ReturnClause>" + ReturnsOrReturning + ReturnColumnList + "){0,1}";
        
        // Creating the entire UDF header
        internal static string RoutineHeader = CREATE + DBA + ProcedureOrFunction + DatabaseObjectName +
                                      ParenOpen +
                                      RoutineParameterList +
                                      ParenClose +
                                      ReturnClause;

        // -- End SP/UDF RegularExpressions -- //
    }
}
