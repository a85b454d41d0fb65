/*
 * Converts between object identifier parts and their string forms for a data connection, building
 * on AdoDotNetObjectIdentifierConverter. BuildString treats procedures specially. A three-part
 * name stores its first two parts in ProviderCommon.SchemaNameHack and SpNameHack, and later
 * two-part calls read those values back, so results depend on the order of calls. Other object
 * types have each part double-quoted and joined with dots. SQLIdentifierFormatter quotes and
 * unquotes single parts, while splitting and whole-identifier conversion are left to the base
 * class.
 */
using System;
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    public sealed class IfxObjectIdentifierConverter : AdoDotNetObjectIdentifierConverter
    {
        public IfxObjectIdentifierConverter(DataConnection connection)
            : base(connection)
        {
        }

        protected override string BuildString(string typeName, string[] identifierParts, bool forDisplay)
        {
               // procedure names can have one of the 3 formats, if there are multiple parts,
               // they need to go in the order of schema.specific_name.routine_name exactly.
               string returnValue = null;
               
               // String.Compare without an ignore-case flag is case-sensitive, so only the exact
               // type name "Procedure" takes this path.
               if (String.Compare(typeName, "Procedure") == 0)
               {

                    // For display only the second part is returned, or the first part when
                    // there is only one.
                    if (forDisplay)
                        returnValue = identifierParts.Length > 1 ? identifierParts[1] : identifierParts[0];
                        
                    else if (identifierParts.Length == 3)
                    {                    
                    // These two values are shared through ProviderCommon and read back by later
                    // two-part calls, and the third part is neither kept nor returned. Example:
                    // {"s","spec","r"} gives "s.spec".
                    ProviderCommon.SchemaNameHack = identifierParts[0];
                    ProviderCommon.SpNameHack = identifierParts[1];
                           returnValue = identifierParts[0] + "." + identifierParts[1];
                    }

                    else if (identifierParts.Length == 2)
                    {
                        // When the parts are equal ignoring case, a first part that exactly
                        // matches the stored schema or name rebuilds the stored pair. After the
                        // call above, {"spec","SPEC"} gives "s.spec"; otherwise only the first
                        // part is returned.
                        if (String.Compare(identifierParts[0], identifierParts[1], true) == 0)
                        {
                            if(identifierParts[0].Equals(ProviderCommon.SchemaNameHack))
                                returnValue = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                            else if(identifierParts[0].Equals(ProviderCommon.SpNameHack))
                                returnValue = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                            else
                                returnValue = identifierParts[0];
                        }
                        
                        else
                        {  if (String.Compare(identifierParts[0], identifierParts[1] , true) != 0)
                           {
                               // When the parts differ, a first part that exactly matches the
                               // stored name still maps to the stored pair. So {"spec","x"} gives
                               // "s.spec", while {"a","b"} gives "a.b".
                               if(String.Compare(identifierParts[0],ProviderCommon.SpNameHack, false) == 0)
                                   returnValue = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                               
                               else
                               returnValue = identifierParts[0] + "." + identifierParts[1];
                           }
                        }
                    }

                       else
                    {    returnValue = identifierParts[0];
                    }
               }
               else
               {
                   // A null or empty array leaves the result null.
                   if ((identifierParts != null) && (identifierParts.Length > 0))
                   {
                    // Each part is quoted and joined with dots; for display with more than one
                    // part the base display string is returned instead.
                    returnValue = "\"" + identifierParts[0] + "\"";
                    for (int i = 1; i < identifierParts.Length; i++)
                    {
                        // A single part skips this loop, so for display it is still returned
                        // quoted, e.g. "\"t\"". Without display, {"a","b"} gives "\"a\".\"b\"".
                        if (forDisplay)
                            returnValue = returnValue = base.BuildString(typeName, identifierParts, forDisplay);
                        else
                            returnValue = returnValue + ".\"" + identifierParts[i] + "\"";
                    }


                   }
               }
               return returnValue;
        }

        protected override string FormatPart(string typeName, object identifierPart, bool withQuotes)
        {
            string formattedPart = string.Empty;
            try
            {
                // Only quoted formatting goes through SQLIdentifierFormatter; unquoted formatting
                // is left to the base class.
                if (withQuotes)
                    formattedPart = SQLIdentifierFormatter.FormatModelIdentifierIDS(identifierPart.ToString());
                else
                    formattedPart = base.FormatPart(typeName, identifierPart, withQuotes);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return formattedPart;
        }

        protected override string[] SplitIntoParts(string typeName, string identifier)
        {
            return base.SplitIntoParts(typeName, identifier);
        }

        /// <summary>
        /// Delegates to the base conversion, and any exception is rethrown to the caller.
        /// </summary>
        public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
        {
            string formattedPart=null;
            try
            {
                formattedPart = base.ConvertToString(typeName, identifier, format);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return formattedPart;

        }

        /// <summary>
        /// A user-written part is parsed by SQLIdentifierFormatter.ParseUserIdentifier rather than
        /// by the base class.
        /// </summary>
        protected override object UnformatPart(string typeName, string identifierPart)
        {
            object returnValue = null;
            returnValue = SQLIdentifierFormatter.ParseUserIdentifier(identifierPart);
            return returnValue;
        }
    }
}
