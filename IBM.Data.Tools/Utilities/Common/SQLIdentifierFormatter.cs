using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Web;

namespace IBM.Data.Tools.Utilities.Common
{
	#region SQLIdentifierFormatter

    /// <summary>
    /// Quoted Identifier management.
    /// </summary>
    public class SQLIdentifierFormatter
    {
        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public SQLIdentifierFormatter() { }

        #endregion

        #region Public methods

        /// <summary>
        /// Formats the three tokens and joins the non-empty ones with a period.
        /// </summary>
        /// <param name="token1"></param>
        /// <param name="token2"></param>
        /// <param name="token3"></param>
        /// <returns></returns>
        public static string CombineTheNames(string token1, string token2, string token3)
        {
            // Each token goes through FormatUserIdentifier first, so a plain name comes back
            // upper-cased. A name with special characters comes back as passed in, because
            // isValidUserIdentifier reports false for it.
            token1 = FormatUserIdentifier(token1);
            token2 = FormatUserIdentifier(token2);
            token3 = FormatUserIdentifier(token3);

            // A token gets a period only when a non-blank token follows it. A null token
            // concatenates as nothing, so ("abc", null, "t") gives "ABC.T".
            if (((token1 != null) && (token1.Trim().Length != 0)) &&
                (((token2 != null) && (token2.Trim().Length != 0)) ||
                 ((token3 != null) && (token3.Trim().Length != 0))))
            {
                // The period is appended to the formatted token, and the result must not be
                // trimmed afterwards.
                token1 += "."; // do not trim
            }

            if (((token2 != null) && (token2.Trim().Length != 0)) &&
                ((token3 != null) && (token3.Trim().Length != 0)))
            {
                token2 += "."; // do not trim
            }
            

            // Example: ("sch", "tab", "col") gives "SCH.TAB.COL".
            return token1 + token2 + token3; 
        } // string CombineTheNames(string token1, string token2, string token3)

        /// <summary>
        /// Format Object Name with single quotation
        /// </summary>
        /// <param name="objectName"></param>
        public static void FormatSingleQuotedNameForObject(ref string objectName)
        {
            // Each single quote is doubled for use inside an SQL string literal. Example:
            // "O'Brien" splits into "O" and "Brien", builds "O''Brien''", and the last two
            // characters are cut to give "O''Brien".
            string[] substrings = objectName.Split('\'');
            string returnFormat = null;
            // A name without single quotes is returned unchanged. A null objectName throws on
            // Split.
            if (substrings.Length > 1)
            {
                bool firstTime = true;
                foreach (string str in substrings)
                {
                    if (firstTime == true)
                    {
                        returnFormat = str;
                        firstTime = false;
                    }
                    else
                        returnFormat = returnFormat + str;
                    returnFormat = returnFormat + "'";
                    returnFormat = returnFormat + "'";
                }
                // The loop appends a quote pair after every piece, including the last one, so the
                // final two characters are removed here.
                returnFormat = returnFormat.Substring(0, returnFormat.Length - 2);
            }
            else
            {
                returnFormat = objectName;
            }
            objectName = returnFormat;
        }

        /// <summary>
        /// This function is used to check if the string contains any of special chars
        /// The char that most probable will be used in a identifier
        /// Any one that does not match one of these chars forces use of double quote.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static bool isDB2SpecialChar(char c)
        {
            // Any of these characters makes a user identifier count as delimited. Letters, digits,
            // underscore and period are not in the set, so they never force quoting.
            switch (c)
            {
                case ',':   // comma
                case '-':   // minus sign 
                case '/':   // delimiter 
                case '!':   // exclamation mark   
                case '"':   // double quote 
                case '#':   // number or pound sign 
                case '$':   // dollar sign 
                case '%':   // percent sign 
                case '&':   // ampersand 
                case '\'':   // single quote 
                case '(':   // left parenthesis 
                case ')':   // right parenthesis 
                case '*':   // asterisk 
                case '+':   // plus sign 
                case ':':   // colon 
                case ';':   // semicolon 
                case '<':   // less than sign
                case '=':   // equal sign 
                case '>':   // greater than sign 
                case '?':   // question mark 
                case '@':   // at sign 
                case '^':   // caret (circumflex) 
                case '|':   // vertical bar
                case ' ':   // space 
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// This is the main formatter used to format all identifiers.
        /// Can be used for formatting identifiers like column etc. 
        /// Implements the quote logic.
        /// Quotes in String are Quote-ed always. No intelligence is used.
        /// FromModel is used to indicate whether the user identifier from vsa i/f to db2vcutl dll
        /// or is it privided from user in properties pane. This is used to detect if quote flag
        /// should be set if a double quote is displayed.
        /// </summary>
        /// <param name="fromModel"></param>
        /// <param name="identifier"></param>
        /// <param name="quotedIdentifier"></param>
        /// <returns></returns>
        public static bool QuoteIdentifier(bool fromModel, string identifier, out string quotedIdentifier)
        {
            // The return value is true only when a lone double quote was found in user input
            // (fromModel false). A null identifier throws at the Length read.
            bool quoteFlag = false;
            int i, length;
            char c;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            length = identifier.Length;
            stringBuilder.Append('\"');

            // DB2 Uses doubling up another " when they have to put a quote char in the string.
            // This confuses the user sometimes. Now user can copy paste and modify and still
            // thing the double quote rule is right. THis will be modified to this originally after paste.
            for (i = 0; i < length; i++)
            {
                c = identifier[i];
                if (c == '\"')
                {
                    if (!fromModel)
                    {
                        // In user input, a pair "" is read as one escaped quote and written back
                        // out as a pair. Example: a""b and a"b both give "a""b", but only the
                        // second sets the flag.
                        if ((i < length - 1) &&
                            (identifier[i + 1] == '\"'))
                        {
                            i++;
                        }
                        else
                        {
                            quoteFlag = true;
                        }
                    }
                    // Model text is never treated as pre-escaped, so every double quote is
                    // doubled. Example: a"b gives "a""b".
                    stringBuilder.Append('\"', 2);
                }
                else
                {
                    stringBuilder.Append(c);
                }
            }

            stringBuilder.Append('\"');
            quotedIdentifier = stringBuilder.ToString();

            return quoteFlag;
        }

        /// <summary>
        /// This is the main formatter used to format all identifiers with single quote.
        /// Can be used for formatting identifiers like column etc.
        /// </summary>
        /// <param name="fromModel"></param>
        /// <param name="identifier"></param>
        /// <param name="quotedIdentifier"></param>
        /// <returns></returns>
        private static bool SingleQuoteIdentifier(bool fromModel, string identifier, out string quotedIdentifier)
        {
            // The delimiter here is the single quote, but the inner handling is the same as
            // QuoteIdentifier: double quotes are doubled and single quotes are copied as they are.
            bool quoteFlag = false;
            int i, length;
            char c;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

            length = identifier.Length;
            stringBuilder.Append('\'');

            // DB2 Uses doubling up another " when they have to put a quote char in the string.
            // This confuses the user sometimes. Now user can copy paste and modify and still
            // thing the double quote rule is right. THis will be modified to this originally after paste.
            for (i = 0; i < length; i++)
            {
                c = identifier[i];
                if (c == '\"')
                {
                    if (!fromModel)
                    {
                        if ((i < length - 1) &&
                            (identifier[i + 1] == '\"'))
                        {
                            i++;
                        }
                        else
                        {
                            quoteFlag = true;
                        }
                    }
                    stringBuilder.Append('\"', 2);
                }
                else
                {
                    stringBuilder.Append(c);
                }
            }

            stringBuilder.Append('\'');
            quotedIdentifier = stringBuilder.ToString();

            return quoteFlag;
        }

        /// <summary>
        /// This is the main fromatter used to format inputs from any fields in property pane.      
        /// If any special chars are present quoted identifier string will have quotes.        
        /// Else it gets converted to Upper Case.		
        /// </summary>
        /// <param name="userString"></param>
        /// <param name="fixedString"></param>
        /// <returns></returns>
        public static bool isValidUserIdentifier(string userString, out string fixedString)
        {
            int i, length;
            bool returnFlag;

            /* DB2 treats null equal to a blank string. So no difference in identifier*/
            if ((userString == null) || (userString.Length == 0))
            {
                // Null and empty input count as valid and are passed back unchanged. DB2 does not
                // tell a null identifier from a blank one.
                fixedString = userString;
                return true;
            }

            userString = userString.Trim();
            length = userString.Length;
            if (length == 0)
            {
                // All-blank input gives this fixed literal and is reported as valid.
                fixedString = "\" \"";
                return true;
            }

            /* check if string is starting and ending with quotes, then it is assumed to 
                be coming already quoted as user might have typed the quoted identifier.*/
            if ((length >= 2) && (userString[0] == '\"') && (userString[length - 1] == '\"'))
            {
                // For input already wrapped in double quotes, the inside is re-quoted. It is valid
                // only if every inner quote is part of a "" pair.
                returnFlag = !QuoteIdentifier(false, userString.Substring(1, length - 2), out fixedString);
                return returnFlag;
            }

            returnFlag = true;
            // The scan stops at the first special character, leaving returnFlag false.
            for (i = 0; returnFlag && (i < length); i++)
            {
                /* case sensitive identifier of no special chars present.*/
                returnFlag = !isDB2SpecialChar(userString[i]);
            }

            /* If there are no special chars identifer is returned in upper case (Assumed case-insensitive)
             * If special chars are present user is assumed to be wanting them in form of a delimted id 
             * and so string is QuotedIdentifier-ed.
             */
            if (!returnFlag)
            {
                // With special characters present, the quoted form goes to fixedString but the
                // method reports false. Callers such as FormatUserIdentifier then keep the
                // original text.
                QuoteIdentifier(false, userString, out fixedString);
            }
            else
            {
                // Example: "myTab" gives "MYTAB" and true.
                fixedString = userString.ToUpperInvariant();
            }

            return returnFlag;
        }

        /// <summary>
        /// Format User String.		
        /// </summary>
        /// <param name="userString"></param>
        public static string FormatUserIdentifier(string userString)
        {
            string fixedString;
            // Only a valid result is used. Otherwise the caller's text is returned as it was
            // passed in.
            if (SQLIdentifierFormatter.isValidUserIdentifier(userString, out fixedString))
            {
                return fixedString;
            }

            return userString;
        }

        /// <summary>
        /// This is the fromatter used to format the string in model.
        /// If the DefaultLowerCase flag is passed, the IDS formatter is used,
        /// else the default model formatter is used.
        /// </summary>
        /// <param name="modelString"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static string FormatModelIdentifier(string modelString, FormatFlags flags)
        {
            // The DefaultLowerCase bit selects the IDS rules. Any other flag combination uses the
            // always-quote formatter.
            if ((flags & FormatFlags.DefaultLowerCase) == FormatFlags.DefaultLowerCase)
            {
                return FormatModelIdentifierIDS(modelString);
            }
            else
            {
                return FormatModelIdentifier(modelString);
            }
        }

        /// <summary>
        /// This is the main fromatter used to format the string in model.
        /// Can be used for formatting identifiers like column etc.        
        /// Trailing spaces are removed and the identifier is always returned as a quoted identifier.
        /// </summary>
        /// <param name="modelString"></param>
        /// <returns></returns>
        public static string FormatModelIdentifier(string modelString)
        {
            bool quoteFlag;
            int length;
            string quotedIdentifier;

            /* DB2 treats null equal to a blank string. So no difference in identifier*/
            if ((modelString == null) || (modelString.Length == 0))
            {
                return modelString;
            }

            // Only trailing blanks are removed, because leading blanks are part of a delimited
            // name.
            modelString = modelString.TrimEnd();
            length = modelString.Length;
            if (length == 0)
            {
                // A name made only of blanks collapses to one quoted space.
                return ("\" \"");
            }

            quoteFlag = true;

            if (quoteFlag)
            {
                // Model names are always delimited, and every inner double quote is doubled.
                // Example: "My Tab " gives "\"My Tab\"".
                QuoteIdentifier(true, modelString, out quotedIdentifier);
            }
            else
            {
                quotedIdentifier = modelString;
            }

            // Entity decoding runs after quoting, so "&amp;" in the name ends up as "&" inside the
            // quotes.
            UIUtilities.CleanupSpecialChars(ref quotedIdentifier);

            return quotedIdentifier;
        }

        /// <summary>
        /// This is the main fromatter used to format the string in model for IDS.
        /// Basicaly invoked from FormatModelIdentifier when dbm=IDS.
        /// Can be used for formatting identifiers like column etc when configured for IDS.     
        /// If any special chars or upper case chars are present, Quoted identifier string will be returned.
        /// Else it is returned unchanged.
        /// </summary>
        /// <param name="modelString"></param>
        /// <returns></returns>
        public static string FormatModelIdentifierIDS(string modelString)
        {
            bool quoteFlag;
            int i, length;
            string quotedIdentifier;
            char c;

            /* DB2 treats null equal to a blank string. So no difference in identifier*/
            if ((modelString == null) || (modelString.Length == 0))
            {
                return modelString;
            }

            modelString = modelString.TrimEnd();
            length = modelString.Length;
            if (length == 0)
            {
                return ("\" \"");
            }

            quoteFlag = false;
            for (i = 0; !quoteFlag && (i < length); i++)
            {
                c = modelString[i];

                /* case sensitive identifier if special chars are present.
                 * Upper case or upper case in quoted string do not fall in these ctegories
                 */
                quoteFlag = isDB2SpecialChar(c) || ((c >= 'A') && (c <= 'Z'));
            }

            /* If there are no special chars identifer is returned as is (Assumed case-insensitive)
             * If special chars are present user is assumed to be wanting them in form of a delimted id 
             * and so string is QuotedIdentifier-ed.
             */
            if (quoteFlag)
            {
                QuoteIdentifier(true, modelString, out quotedIdentifier);
            }
            else
            {
                quotedIdentifier = modelString;
            }

            UIUtilities.CleanupSpecialChars(ref quotedIdentifier);

            return quotedIdentifier;
        }

        /// <summary>
        /// This is the formatter to be used to format the string in model without trailing space.
        /// This is called in files that do not want to trail the string if present. proc bodys
        /// where it could be required to remove the last space from body.
        /// Can be used for formatting identifiers like column etc.        
        /// If any special chars or lower case chars are present, Quoted identifier string will be returned.
        /// Else it is returned unchanged.
        /// </summary>
        /// <param name="modelString"></param>
        public static string FormatModelIdentifierNoTrim(string modelString)
        {
            bool quoteFlag;
            int i, length;
            string quotedIdentifier;
            char c;

            /* DB2 treats null equal to a blank string. So no difference in identifier*/
            if ((modelString == null) || (modelString.Length == 0))
            {
                return modelString;
            }

            // Unlike the other model formatters, trailing blanks are kept. A trailing blank is a
            // special character, so it forces quoting.
            length = modelString.Length;
            if (length == 0)
            {
                return ("\" \"");
            }

            quoteFlag = false;
            for (i = 0; !quoteFlag && (i < length); i++)
            {
                c = modelString[i];

                /* case sensitive identifier if special chars are present.
                 * Lower case or lower case in quoted string do not fall in these ctegories
                 */
                quoteFlag = isDB2SpecialChar(c) || ((c >= 'a') && (c <= 'z'));
            }

            /* If there are no special chars identifer is returned as is (Assumed case-insensitive)
             * If special chars are present user is assumed to be wanting them in form of a delimted id 
             * and so string is QuotedIdentifier-ed.
             */
            if (quoteFlag)
            {
                QuoteIdentifier(true, modelString, out quotedIdentifier);
            }
            else
            {
                quotedIdentifier = modelString;
            }

            UIUtilities.CleanupSpecialChars(ref quotedIdentifier);

            return quotedIdentifier;
        }

        /// <summary>
        /// This is the fromatter used to format the string in model.
        /// Can be used for formatting identifiers like column etc.        
        /// If any special chars or lower case chars are present, Single Quoted string will be returned.
        /// Else it is returned unchanged.
        /// </summary>
        /// <param name="modelString"></param>
        /// <returns></returns>
        public static string FormatModelIdentifierWithSingleQuote(string modelString)
        {
            bool quoteFlag;
            int i, length;
            string quotedIdentifier;
            char c;

            /* DB2 treats null equal to a blank string. So no difference in identifier*/
            if ((modelString == null) || (modelString.Length == 0))
            {
                return modelString;
            }

            modelString = modelString.TrimEnd();
            length = modelString.Length;
            if (length == 0)
            {
                return ("\" \"");
            }

            quoteFlag = false;
            for (i = 0; !quoteFlag && (i < length); i++)
            {
                c = modelString[i];

                /* case sensitive identifier if special chars are present.
                 * Lower case or lower case in quoted string do not fall in these ctegories
                 */
                quoteFlag = isDB2SpecialChar(c) || ((c >= 'a') && (c <= 'z'));
            }

            /* If there are no special chars identifer is returned as is (Assumed case-insensitive)
             * If special chars are present user is assumed to be wanting them in form of a delimted id 
             * and so string is SingleQuotedIdentifier-ed.
             */
            if (quoteFlag)
            {
                SingleQuoteIdentifier(true, modelString, out quotedIdentifier);
            }
            else
            {
                quotedIdentifier = modelString;
            }

            UIUtilities.CleanupSpecialChars(ref quotedIdentifier);

            return quotedIdentifier;
        }

        /// <summary>
        /// This is the parse method to be used in every place the model is to 
        /// be written to the dialog. No Flags indicates that identifer is to be
        /// converroted to Upper Case.
        /// Can be used for formatting identifiers like column etc.        
        /// Quoted identifiers are stripped of qouts and quotes within are adjusted if required.
        /// Otherwise, the string is converted into as per the flags setting.       
        /// </summary>
        /// <param name="userString"></param>
        public static string ParseUserIdentifier(string userString)
        {
            // The default flags make unquoted names upper case.
            return SQLIdentifierFormatter.ParseUserIdentifier(
                                                              userString,
                                                              FormatFlags.Default
                                                             );
        }

        /// <summary>
        /// This is the parse method to be used in every place the model is to 
        /// be written to the dialog.
        /// Can be used for formatting identifiers like column etc.        
        /// Quoted identifiers are stripped of qouts and quotes within are adjusted if required.
        /// Otherwise, the string is converted into as per the flags setting.       
        /// </summary>
        /// <param name="userString"></param>
        /// <param name="flags"></param>
        public static string ParseUserIdentifier(string userString, FormatFlags flags)
        {
            int i, length;
            char c;

            if ((userString == null) || (userString.Length == 0))
            {
                return userString;
            }

            // Surrounding blanks are removed before the quote check, so ' "a" ' is treated as
            // quoted.
            userString = userString.Trim();
            length = userString.Length;
            if (length == 0)
            {
                // All-blank input gives a single space, which matches the schema placeholder used
                // by ParseUserIdentifiers.
                return (" ");
            }

            if ((length >= 2) && (userString[0] == '\"') && (userString[length - 1] == '\"'))
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                // Only the text between the outer quotes is copied, and each "" inside collapses
                // to one quote. Example: "a""b" gives a"b.
                for (i = 1; i < length - 1; i++)
                {
                    c = userString[i];
                    // i < length - 2 keeps the closing quote from being taken as the second half
                    // of a pair.
                    if ((c == '\"') && (i < length - 2) && (userString[i + 1] == '\"'))
                    {
                        i++;
                    }
                    stringBuilder.Append(c);
                }
                return stringBuilder.ToString();
            }

            // Unquoted input is case-folded by the flags: lower case for DefaultLowerCase, upper
            // case otherwise.
            if ((flags & FormatFlags.DefaultLowerCase) != 0)
            {
                return userString.ToLowerInvariant();
            }
            else
            {
                return userString.ToUpperInvariant();
            }

        }

        /// <summary>
        /// This is the Parser method used to format user input to SQL specification.
        /// Basicaly invoked from property pane controls where the object schema matching feature is
        /// required.
        /// Any input from user is put thru this method before  being stored into model.
        /// This method will not change the capitalization of the string unless the string is not a quoted
        /// identifier or is not in the form of a full object name (schema.name).
        /// </summary>
        /// <param name="userStrings"></param>
        /// <returns></returns>
        public static ArrayList ParseUserIdentifiers(string userStrings)
        {
            return ParseUserIdentifiers(userStrings, FormatFlags.Default);
        }

        /// <summary>
        /// This is the Parser method used to format user input to SQL specification.
        /// Basicaly invoked from property pane controls where the object schema matching feature is
        /// required.
        /// Any input from user is put thru this method before  being stored into model.
        /// </summary>
        /// <param name="userStrings"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static ArrayList ParseUserIdentifiers(string userStrings, FormatFlags flags)
        {
            bool goodFormat = true;

            // Null or empty input gives null, not an empty list.
            if ((userStrings == null) || (userStrings.Length == 0))
            {
                return null;
            }

            userStrings = userStrings.Trim();
            int i;
            int length = userStrings.Length;
            char c;
            // This is a three-state scanner. white means before a name, expectPeriod means inside
            // a name, and expectWhiteOrPeriod means after a name that ended at a blank or at a
            // closing quote.
            bool white = true;
            bool expectPeriod = false;
            bool expectWhiteOrPeriod = false;
            bool useQuote = false;

            ArrayList identifiers = new ArrayList();
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (i = 0; i < length; i++)
            {
                c = userStrings[i];
                if (white)
                {
                    // start of new name
                    if (c == '\"')
                    {
                        // start of a quoted name
                        useQuote = true;
                        white = false;
                        expectPeriod = true;
                    }
                    else if (c == '.')
                    {
                        // In DB2 schema is optional. 
                        // DB2 treats ".table1" as equivalent to "CURRENTSCHEMA.table1".
                        identifiers.Add(" ");
                    }
                    else if (!char.IsWhiteSpace(userStrings, i))
                    {
                        stringBuilder.Append(c);
                        white = false;
                        expectPeriod = true;
                    }
                    // else still white space
                }
                else if (expectPeriod)
                {
                    // in a string, expecting a period or end of string
                    if (c == '\"')
                    {
                        if (useQuote)
                        {
                            // Inside a quoted name, "" is an escaped quote. Any other quote closes
                            // the name, and the name is stored without case folding.
                            if ((i < length - 1) && (userStrings[i + 1] == '\"'))
                            {
                                stringBuilder.Append('\"');
                                i++;
                            }
                            else
                            { // should be end
                                identifiers.Add(stringBuilder.ToString());
                                stringBuilder.Length = 0;
                                useQuote = false;
                                expectPeriod = false;
                                expectWhiteOrPeriod = true;
                            }
                        }
                        else
                        {
                            // A quote inside an unquoted name marks the whole input as badly
                            // formed, so the method returns null.
                            goodFormat = false;
                            stringBuilder.Append('\"');
                        }
                    }
                    else if (char.IsWhiteSpace(userStrings, i))
                    {
                        // A blank ends an unquoted name but stays part of a quoted one.
                        if (useQuote)
                        {
                            stringBuilder.Append(c);
                        }
                        else
                        {
                            if ((flags & FormatFlags.DefaultLowerCase) == FormatFlags.DefaultLowerCase)
                            {
                                identifiers.Add(stringBuilder.ToString().ToLowerInvariant());
                            }
                            else
                            {
                                identifiers.Add(stringBuilder.ToString().ToUpperInvariant());
                            }
                            stringBuilder.Length = 0;
                            expectPeriod = false;
                            expectWhiteOrPeriod = true;
                        }
                    }
                    else if (c == '.')
                    {
                        // A period inside quotes is part of the name. Outside quotes it ends the
                        // name and starts the next one.
                        if (useQuote)
                        {
                            stringBuilder.Append('.');
                        }
                        else
                        {
                            if ((flags & FormatFlags.DefaultLowerCase) == FormatFlags.DefaultLowerCase)
                            {
                                identifiers.Add(stringBuilder.ToString().ToLowerInvariant());
                            }
                            else
                            {
                                identifiers.Add(stringBuilder.ToString().ToUpperInvariant());
                            }
                            stringBuilder.Length = 0;
                            expectPeriod = false;
                            white = true;
                        }
                    }
                    else
                    {
                        stringBuilder.Append(c);
                    }
                }
                else if (expectWhiteOrPeriod)
                {
                    // not in a string, expecting white space
                    if (c == '.')
                    {
                        expectWhiteOrPeriod = false;
                        white = true;
                    }
                    else
                    {
                        // After a name, only spaces or a period are accepted. Any other character,
                        // including tab, makes the result null.
                        if (c != ' ')
                        {
                            goodFormat = false;
                        }
                    }
                }
            }

            // A name still open at the end is added case-folded. This includes an unterminated
            // quoted name.
            if (expectPeriod)
            {
                if ((flags & FormatFlags.DefaultLowerCase) != 0)
                {
                    identifiers.Add(stringBuilder.ToString().ToLowerInvariant());
                }
                else
                {
                    identifiers.Add(stringBuilder.ToString().ToUpperInvariant());
                }
            }

            // Example: 'myschema."My Tab"' gives ["MYSCHEMA", "My Tab"]. A trailing period adds
            // nothing, so "a." gives ["A"].
            if (goodFormat && (identifiers.Count > 0))
            {
                return identifiers;
            }

            return null;
        }

        /// <summary>
        /// This is the Parser method used to format user input to SQL specification.
        /// * Used in Language WB in all controls *
        /// Basicaly invoked from property pane controls where the object schema matching feature is
        /// required.
        /// Any input from user is put thru this method before  being stored into model.
        /// This method does not change the capitalization of the names.
        /// </summary>
        /// <param name="userStrings"></param>
        /// <returns></returns>
        public static ArrayList ParseUserIdentifiersWB(string userStrings)
        {
            bool goodFormat = true;

            // This is the same scanner as ParseUserIdentifiers, except that unquoted names keep
            // their case.
            if ((userStrings == null) || (userStrings.Length == 0))
            {
                return null;
            }

            userStrings = userStrings.Trim();
            int i;
            int length = userStrings.Length;
            char c;
            bool white = true;
            bool expectPeriod = false;
            bool expectWhiteOrPeriod = false;
            bool useQuote = false;

            ArrayList identifiers = new ArrayList();
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (i = 0; i < length; i++)
            {
                c = userStrings[i];
                if (white)
                {
                    // start of new name
                    if (c == '\"')
                    {
                        // start of a quoted name
                        useQuote = true;
                        white = false;
                        expectPeriod = true;
                    }
                    else if (c == '.')
                    {
                        // In DB2 schema is optional. 
                        // DB2 treats ".table1" as equivalent to "CURRENTSCHEMA.table1".
                        identifiers.Add(" ");
                    }
                    else if (!char.IsWhiteSpace(userStrings, i))
                    {
                        stringBuilder.Append(c);
                        white = false;
                        expectPeriod = true;
                    }
                    // else still white space
                }
                else if (expectPeriod)
                {
                    // in a string, expecting a period or end of string
                    if (c == '\"')
                    {
                        if (useQuote)
                        {
                            if ((i < length - 1) && (userStrings[i + 1] == '\"'))
                            {
                                stringBuilder.Append('\"');
                                i++;
                            }
                            else
                            { // should be end
                                identifiers.Add(stringBuilder.ToString());
                                stringBuilder.Length = 0;
                                useQuote = false;
                                expectPeriod = false;
                                expectWhiteOrPeriod = true;
                            }
                        }
                        else
                        {
                            goodFormat = false;
                            stringBuilder.Append('\"');
                        }
                    }
                    else if (char.IsWhiteSpace(userStrings, i))
                    {
                        if (useQuote)
                        {
                            stringBuilder.Append(c);
                        }
                        else
                        {
                            // The unquoted name ends at a blank and is stored with its case
                            // unchanged.
                            identifiers.Add(stringBuilder.ToString());
                            stringBuilder.Length = 0;
                            expectPeriod = false;
                            expectWhiteOrPeriod = true;
                        }
                    }
                    else if (c == '.')
                    {
                        if (useQuote)
                        {
                            stringBuilder.Append('.');
                        }
                        else
                        {
                            identifiers.Add(stringBuilder.ToString());
                            stringBuilder.Length = 0;
                            expectPeriod = false;
                            white = true;
                        }
                    }
                    else
                    {
                        stringBuilder.Append(c);
                    }
                }
                else if (expectWhiteOrPeriod)
                {
                    // not in a string, expecting white space
                    if (c == '.')
                    {
                        expectWhiteOrPeriod = false;
                        white = true;
                    }
                    else
                    {
                        // After a name, only spaces or a period are allowed. Anything else makes
                        // the method return null.
                        if (c != ' ')
                        {
                            goodFormat = false;
                        }
                    }
                }
            }

            if (expectPeriod)
            {
                // A name still open at the end of input is added as it stands.
                identifiers.Add(stringBuilder.ToString());
            }

            if (goodFormat && (identifiers.Count > 0))
            {
                return identifiers;
            }

            return null;
        }

        /// <summary>
        /// Trims the comment and doubles the single quotes in it.
        /// </summary>
        /// <param name="comment"></param>
        /// <returns></returns>
        public static string FormatUserComment(string comment)
        {
            // Null or all-blank comments are returned untouched, and blank ones are not trimmed.
            // Otherwise each single quote is doubled for an SQL string literal. Example: " it's "
            // gives "it''s".
            if ((comment != null) && (comment.Trim().Length != 0))
            {
                comment = comment.Trim().Replace("'", "''");
            }

            return comment;
        }
        #endregion
    }
	
	#endregion
} // namespace IBM.Data.Tools.Utilities.Common
