using System;
using System.Text;
using System.Text.RegularExpressions;
namespace IBM.Data.Tools.db2vcxml
{
    public class StringUtil
    {
       
        public StringUtil()
        {
        }

        /// <summary>
        /// Returns true only for a non-null, non-empty string. Whitespace counts as valid.
        /// </summary>
        public static bool bIsStringValid(string str)
        {
            bool bResult = false;

            if (str != null && str.Length > 0)
            {
                bResult = true;
            }

            return bResult;
        }

        //Function to check that the string holds nothing but alphabets, numbers and underscores
        public static bool IsAlphaNumericIncludingUnderscore(string strToCheck)
        {
            Regex objNotAlphaNumericIncludingUnder = new Regex("[^a-zA-Z0-9_]");
            return (!objNotAlphaNumericIncludingUnder.IsMatch(strToCheck));
        }

        /// <summary>
        /// Doubles every '"' in place, so a"b becomes a""b. Null or empty text is left unchanged
        /// and still returns true.
        /// </summary>
        public static bool fixCommandText(ref string commandText)
        {
            bool bResult = false;

            try
            {
                if (bIsStringValid(commandText))
                {
                    StringBuilder sbCommandText = new StringBuilder(commandText);
                 
                    // If user has popped the Macro editor with " characters in there (probably
                    // unmatched), we will error out.  Account for this by doing a simple
                    // replacement of each " in the commandText string with "".
                    sbCommandText.Replace("\"", "\"\"");

                    commandText = sbCommandText.ToString();
                }
                bResult = true;
            }

            catch
            {
                bResult = false;
            }

            return bResult;
        
        }
    }


}
