/*
 * Builds, by string concatenation, one regular expression that matches a CREATE [DBA] PROCEDURE or
 * FUNCTION statement and captures the routine name, each parameter's direction, name, type,
 * precision and scale, and each return column's type and alias. RoutineIfx runs the full pattern
 * over a routine's source text, then reuses smaller pieces to re-match a single parameter, a
 * single return column, a datetime or interval type, or a REFERENCES BYTE/TEXT type. Static fields
 * are initialized in textual order, so each piece must be declared after the pieces it
 * concatenates; an earlier reference would still be null and would concatenate as empty text.
 */
using System;

namespace IBM.Data.Tools.Provider.Informix
{
	internal class RegexPatterns
	{
		// Accessible parts of the pattern
		internal static String OptionalWhitespace = "[\\s]*";
		internal static String RequiredWhitespace = "[\\s]+";
		internal static String OpenParenPattern = OptionalWhitespace+"\\(";
		internal static String CloseParenPattern = OptionalWhitespace+"\\)";

		// Common building blocks:
		internal static String GobblePattern = "(?<Gobble>)[.\\n]*";
		/// <summary>
		/// (?i) turns on case-insensitive matching for the rest of its enclosing group, so "CREATE"
		/// and "create" both match; the same holds wherever (?i) appears below.
		/// </summary>
		internal static String CreatePattern = "(?i)create"+RequiredWhitespace;
		/// <summary>
		/// The DBA keyword may appear at most once.
		/// </summary>
		internal static String DbaPrefixPattern = "((?i)dba"+RequiredWhitespace+"){0,1}";

		internal static String ProcedurePattern = "(?i)procedure"+RequiredWhitespace;
		internal static String FunctionPattern = "(?i)function"+RequiredWhitespace;
		internal static String RoutineKeywordPattern = "(?:"+ProcedurePattern+"|"+FunctionPattern+")";

		/// <summary>
		/// Any run of non-whitespace characters, so an owner-qualified name such as owner.fn stays
		/// in one capture.
		/// </summary>
		internal static String DboNamePattern = "(?<DBOName>[\\S]+)";

		internal static String OutPattern = "((?i)out)";
		internal static String InOutPattern = "((?i)inout)";
		/// <summary>
		/// OUT needs whitespace after it and INOUT exactly one whitespace character; that
		/// whitespace is part of the ParamDirection capture. With no keyword, the group captures
		/// nothing.
		/// </summary>
		internal static String ParamDirectionPattern = OptionalWhitespace+"(?<ParamDirection>"+OutPattern+RequiredWhitespace+"|"+InOutPattern+"[\\s]){0,1}";

		/// <summary>
		/// Starts with a letter or underscore; later characters may also be digits or $.
		/// </summary>
		internal static String IdentifierPattern = "[_a-zA-Z][_a-zA-Z0-9\\$]*";

		internal static String DatePattern = "DATE";

		internal static String CharTypePattern = "CHAR|CHARACTER"+RequiredWhitespace+"VARYING|CHAR|LVARCHAR|NCHAR|NVARCHAR|VARCHAR";
		/// <summary>
		/// Alternatives are tried left to right, and on backtracking a shorter one that leaves text
		/// the rest cannot match gives way to a longer one, e.g. "SERIAL8" ends up as SERIAL8
		/// rather than SERIAL followed by 8.
		/// </summary>
		internal static String NumericTypePattern = "DECIMAL|DEC|NUMERIC|MONEY|SMALLINT|INTEGER|INT8|INT|SERIAL8|SERIAL|FLOAT|DOUBLE"+RequiredWhitespace+"PRECISION|SMALLFLOAT|REAL";
		internal static String ByteTextTypePattern = "(?i)REFERENCES"+RequiredWhitespace+"BYTE|REFERENCES"+RequiredWhitespace+"TEXT";
		internal static String BlobClobPattern = "BLOB|CLOB";

		internal static String LargeObjectTypePattern = BlobClobPattern+"|"+ByteTextTypePattern;

		internal static String PrecisionPattern = "(?<Precision>\\d+)";
		internal static String ScalePattern = "(?<Scale>\\d+)";

		internal static String PrecisionSpecPattern = OpenParenPattern+OptionalWhitespace+PrecisionPattern+OptionalWhitespace+CloseParenPattern;
		internal static String ScaleSpecPattern = OpenParenPattern+OptionalWhitespace+ScalePattern+OptionalWhitespace+CloseParenPattern;
		/// <summary>
		/// "(10, 2)" gives Precision 10 and Scale 2; "(10)" alone goes through PrecisionSpecPattern
		/// and gives only Precision.
		/// </summary>
		internal static String PrecisionScaleSpecPattern = OpenParenPattern+OptionalWhitespace+PrecisionPattern+OptionalWhitespace+","+OptionalWhitespace+ScalePattern+CloseParenPattern;
		internal static String OptionalPrecisionSpecPattern = "("+PrecisionSpecPattern+"){0,1}";
		internal static String OptionalScaleSpecPattern = "(?:"+ScaleSpecPattern+"){0,1}";
		internal static String OptionalLengthSpecPattern = "(?:"+OptionalWhitespace+PrecisionSpecPattern+"|"+PrecisionScaleSpecPattern+"){0,1}";


		internal static String DateTimeFieldPattern = "(?:YEAR|MONTH|DAY|HOUR|MINUTE|SECOND|FRACTION)";
		/// <summary>
		/// "DATETIME YEAR TO FRACTION(3)" matches with Scale 3; the scale is optional.
		/// </summary>
		internal static String DatetimePattern = "(?i)(datetime"+RequiredWhitespace+DateTimeFieldPattern+RequiredWhitespace+"TO"+RequiredWhitespace+DateTimeFieldPattern+OptionalWhitespace+OptionalScaleSpecPattern+")";
		/// <summary>
		/// "INTERVAL DAY(3) TO HOUR" matches with Precision 3, taken from the first field.
		/// </summary>
		internal static String IntervalPattern = "(?i)(interval"+RequiredWhitespace+DateTimeFieldPattern+OptionalWhitespace+OptionalPrecisionSpecPattern+OptionalWhitespace+"TO"+RequiredWhitespace+DateTimeFieldPattern+OptionalWhitespace+OptionalScaleSpecPattern+")";
		internal static String DateTimeOrIntervalPattern = "(?:"+DatetimePattern+"|"+IntervalPattern+")";


		internal static String SingleUnitTypePattern = "(?<SingleUnitType>(?i)(:"+CharTypePattern+"|"+NumericTypePattern+"|"+LargeObjectTypePattern+"|"+DatePattern+"|BOOLEAN))";

		internal static String TypeGroupPattern = "(?<Type>"+SingleUnitTypePattern+OptionalLengthSpecPattern+")";

		internal static String ParameterNamePattern = OptionalWhitespace+"(?<ParameterName>"+IdentifierPattern+")";
		/// <summary>
		/// The length spec lies outside the ParameterType group, so "DECIMAL(10,2)" captures
		/// ParameterType "DECIMAL", while a datetime or interval capture keeps its whole qualifier,
		/// which RoutineIfx later re-matches for scale.
		/// </summary>
		internal static String ParameterTypePattern = RequiredWhitespace+"(?i)(?<ParameterType>"+DateTimeOrIntervalPattern+"|"+SingleUnitTypePattern+")"+OptionalLengthSpecPattern;
		/// <summary>
		/// One Parameter capture spans direction, name, type and length spec, so matching a single
		/// capture again with this pattern yields groups for that parameter alone.
		/// </summary>
		internal static String ParameterPattern = "(?<Parameter>"+ParamDirectionPattern+ParameterNamePattern+ParameterTypePattern+")";

		/// <summary>
		/// The first parameter, then any number of comma-separated ones; the outer * also accepts
		/// an empty list "()", which yields no Parameter captures.
		/// </summary>
		internal static String RoutineParameterListPattern = "(?<RoutineParameterList>"+ParameterPattern+"("+OptionalWhitespace+","+OptionalWhitespace+ParameterPattern+")*)*";


		internal static String ReturnsKeywordPattern = "(?i)returns";
		internal static String ReturningKeywordPattern = "(?i)returning";
		internal static String ReturnsClausePrefixPattern = OptionalWhitespace+"(?:"+ReturnsKeywordPattern+"|"+ReturningKeywordPattern+")"+RequiredWhitespace;

		internal static String ColumnNamePattern = "(?<ColumnName>"+IdentifierPattern+")";
		internal static String ColumnTypePattern = "(?i)(?<ColumnType>"+DateTimeOrIntervalPattern+"|"+SingleUnitTypePattern+")"+OptionalLengthSpecPattern;
		internal static String AliasClausePattern = "("+RequiredWhitespace+"(?i)as"+RequiredWhitespace+ColumnNamePattern+"){0,1}";


		internal static String ReturnColumnPattern = "(?<ReturnColumn>"+ColumnTypePattern+AliasClausePattern+")";

		internal static String ReturnColumnListPattern = "(?<ReturnColumnList>"+ReturnColumnPattern+OptionalWhitespace+"(,"+OptionalWhitespace+ReturnColumnPattern+OptionalWhitespace+")*)*";
		/// <summary>
		/// The return clause is optional and begins with RETURNS or RETURNING. The full routine
		/// pattern has no anchors, so a match may start anywhere in the text, and anything after
		/// the return clause is ignored.
		/// </summary>
		internal static String ReturnClausePattern = "(?<ReturnClause>"+ReturnsClausePrefixPattern+ReturnColumnListPattern+"){0,1}";

		// Informix Routine
		internal static String CreateRoutinePattern = CreatePattern+DbaPrefixPattern+RoutineKeywordPattern+DboNamePattern+OpenParenPattern+RoutineParameterListPattern+CloseParenPattern+ReturnClausePattern;
	}
}
