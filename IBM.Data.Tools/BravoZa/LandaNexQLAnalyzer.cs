/*
 * Holds static helpers that classify SQL text and turn named colon parameters into ? markers. It
 * also provides an analyzer object whose virtual members return fixed defaults of false or null,
 * which subclasses may override. Named parameters go through two steps in order.
 * NormalizeSQLBforeParamProcessing rewrites the SQL and returns a list from marker ordinal to
 * name. Once the parameters of the rewritten SQL have been found, NormalizeSQLAfterParamProcessing
 * copies those names onto them by ordinal. Both constructors leave the object without state, and
 * the connection XML argument is not kept.
 */
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace IBM.Data.Tools.BravoZa
{
    [Guid("2526394B-9471-4450-B0A9-24FAB5667B39")]
    public class LandaNexQLAnalyzer
    {
        //The last error that occured parsing a SQL statement

        protected string m_lastError;
        public object Parent;

        ////////////////////////////////////////////////////////
        // static methods
        ////////////////////////////////////////////////////////
        /// <summary>
        /// Figre out The Type Of SQL Statement;
        /// </summary>
        public static string GetTheTypeOfSQLStatement(string sql)
        {
            // Returns null for null or blank input and for any statement kind not listed. The
            // match is on a lowercased prefix, so "select" and "update" need a trailing space, tab
            // or newline while "values", "delete" and "insert" need none.
            if ((sql == null) || (sql.Trim().Length == 0))
            {
                return null;
            }
            sql = sql.Trim().ToLowerInvariant();

            // "values(1)" and "valuesx" both count as SELECT, while a bare "select" with nothing
            // after it returns null.
            if ((sql.StartsWith("select") && sql.Length > 6 && char.IsWhiteSpace(sql[6])) ||
                sql.StartsWith("values"))
            {
                return "SELECT";
            }

            if (sql.StartsWith("update") && sql.Length > 6 && char.IsWhiteSpace(sql[6]))
            {
                return "UPDATE";
            }
            else
                if (sql.StartsWith("delete"))
                {
                    return "DELETE";
                }
                else
                    if (sql.StartsWith("insert"))
                    {
                        return "INSERT";
                    }
                    else
                        return null;
        }
        /// <summary>
        /// Returns the token after the marker at index, which ends at white space, a comma or a
        /// parenthesis, or null when it is empty. For "a=:p1 and" with index 2, the result is "p1".
        /// </summary>
        public static string GetTheParamName(string str, int index)
        {
            // f is the first character after the marker; the character at index itself is never
            // tested as a delimiter.
            int f = index + 1;
            int i = 0;

            char c = str[index++];

            // i counts the characters consumed after the marker, including the one that stops the
            // loop. The checks below take that stopper back off when it is a delimiter, and Trim
            // removes a trailing space left at the end of the string.
            while ((!Char.IsWhiteSpace(c))
                && (c != ',')
                && (c != ')')
                && (c != '(')
                && (index < str.Length))
            {
                c = str[index++];
                i++;
            }

            if (index < str.Length)
            {
                i--;
            }
            else
            {
                if ((c == ',') || (c == ')') || (c == '('))
                {
                    i--;
                }
            }

            if (i <= 0)
            {
                return null;
            }

            return str.Substring(f, i).Trim();
        }

        /// <summary>
        /// Rewrites each named marker as " ? " and leaves ? markers as they are. Markers are keyed
        /// by text position in a SortedList, so they are visited left to right, and every marker, ?
        /// included, takes the next ordinal, while only named ones are recorded. Example: for
        /// "select * from t where a=? and b=:p1", the ? at 24 is ordinal 0 and :p1 at 32 is ordinal
        /// 1. This gives "select * from t where a=? and b= ? " and the list {1: p1}. With no named
        /// markers, the input comes back unchanged and paramNameList is null.
        /// </summary>
        public static string NormalizeSQLBforeParamProcessing(string sqll, out SortedList paramNameList)
        {
            string sql = sqll;

            SortedList finalList = new SortedList();

            ArrayList locations = new ArrayList();

            int s_index = sql.IndexOf("?");

            while (s_index != -1)
            {
                finalList.Add(s_index, "?");
                s_index = sql.IndexOf("?", s_index + 1);
            }

            s_index = sql.IndexOf(":");

            while (s_index != -1)
            {
                string pn = GetTheParamName(sql, s_index);

                // A name starting with a digit, such as the one after :1, is not treated as a
                // parameter.
                if ((pn != null) && (!Char.IsNumber(pn.Trim()[0])))
                {
                    finalList.Add(s_index, pn);
                }
                s_index = sql.IndexOf(":", s_index + 1);
            }

            paramNameList = null;

            string normalizedSQL = null;

            int nbrParams = 0;

            int paramList = 0;

            IEnumerator enums = finalList.Keys.GetEnumerator();

            int lastIndex = 0;

            SortedList myList = new SortedList();

            while (enums.MoveNext())
            {
                s_index = (int)enums.Current;

                string paramName = (string)finalList[s_index];

                if (!paramName.Equals("?"))
                {
                    string subsql = sqll.Substring(s_index);

                    // eoindex ends as the count of characters from the marker up to the first
                    // white space, comma or closing parenthesis. For :p1 it is 3, so copying
                    // resumes at the delimiter.
                    int eoindex = 1;

                    foreach (char c in subsql)
                    {
                        if (Char.IsWhiteSpace(c) || (c == ',') || (c == ')'))
                        {
                            break;
                        }
                        eoindex++;
                    }

                    eoindex--;

                    // Text between the previous replacement and this marker is copied verbatim.
                    // normalizedSQL starts null, which string concatenation treats as empty.
                    normalizedSQL += sqll.Substring(lastIndex, s_index - lastIndex) + " ? ";

                    lastIndex = s_index + eoindex;

                    nbrParams++;

                    myList.Add(paramList, paramName);
                }
                paramList++;
            }
            if (nbrParams == 0)
            {
                return sqll;
            }
            else
            {
                paramNameList = myList;
                if (lastIndex < sqll.Length)
                {
                    normalizedSQL += sqll.Substring(lastIndex);
                }
                return normalizedSQL;
            }
        }

        /// <summary>
        /// Does nothing when no named markers were found. Otherwise discoveredParams must be in
        /// marker order and hold a DB2Param at every recorded ordinal. In the example above, entry
        /// 1 gets the name p1 and has NoNameChangedAllowed set.
        /// </summary>
        public static void NormalizeSQLAfterParamProcessing(SortedList paramNameList, ArrayList discoveredParams)
        {
            if (paramNameList == null)
            {
                return;
            }

            IEnumerator enums = paramNameList.Keys.GetEnumerator();

            while (enums.MoveNext())
            {
                int index = (int)enums.Current;
                string paramName = (string)paramNameList[index];
                DB2Param param = discoveredParams[index] as DB2Param;
                param.paramName = paramName;
                param.NoNameChangedAllowed = true;
            }
        }

        //////////////////////////////////////////////////////
        // constructors
        /////////////////////////////////////////////////////
        /// <summary>
        /// initialize the sql analyzer without a connection xml
        /// </summary>
        public LandaNexQLAnalyzer()
        {
        }

        /// <summary>
        /// Constructor with database connection info
        /// </summary>
        public LandaNexQLAnalyzer(string connXML)
        {
        }

        /// <summary>
        /// These defaults do no analysis: the setter discards its value, ValidateSQL reports false,
        /// and the finders and the parameter and column queries return null with no error text.
        /// </summary>
        public virtual bool DontDisplaySQLError
        {
            set { }
            get { return false; }
        }

        public virtual bool ValidateSQL(string sql, bool displayError, IWin32Window parentUI)
        {
            return false;
        }

        public virtual ArrayList ObjectFinder(string token)
        {
            return null;
        }

        public virtual ArrayList FunctionFinder(string token)
        {
            return null;
        }

        public virtual ArrayList GetTheParametersInTheSQLStmnt(string sql, out string error)
        {
            error = null;
            return null;
        }

        public virtual ArrayList GetTheParametersInTheSQLStmnt(string sql, out string error, bool displayError)
        {
            error = null;

            return null;
        }
        public virtual ArrayList GetTheSelectResultSetColumns(string sql, bool displayError)
        {
            return null;
        }

        /// <summary>
        /// Plain storage; no member of this class writes m_lastError apart from this setter.
        /// </summary>
        public string LastError
        {
            set { m_lastError = value; }
            get { return m_lastError; }
        }
    }
}
