using System;
using System.Data.Common;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// This class implements the object identifier converter for DB2.
    /// </summary>
    public sealed class DB2ObjectIdentifierConverter : AdoDotNetObjectIdentifierConverter
    {
        /// <summary>
        /// This is static and holds the last string built by any instance, so concurrent converters
        /// overwrite each other.
        /// </summary>
        private static string finalstr = "";
        private bool isIfmx=false;
        /// <summary>
        /// Initialize the isIfmx from the connectionSupport invariant name IBM.Data.Informix
        /// </summary>
        /// <param name="connection"></param>
        public DB2ObjectIdentifierConverter(DataConnection connection) : base(connection)
        {
            try
            {
                VSConnectionSupport vsConSupport = connection.ConnectionSupport as VSConnectionSupport;
                
                // A missing or non-VSConnectionSupport connection support throws, and is caught as
                // not Informix.
                isIfmx = (vsConSupport.InvariantName.Equals("IBM.Data.Informix") ) ? true : false;

            }
            catch
            {
                isIfmx = false;
            }

        }

        /// <summary>
        /// Gets the last identifier string built by this converter.
        /// </summary>
        public static string getfinalStr()
        {
            return finalstr;
        }

        /// <summary>
        /// Builds the string representation of the object identifier from the given parts.
        /// </summary>
        /// <param name="typeName"> The name of the object type that the object identifier identifies</param>
        /// <param name="identifierParts">An array of object identifier parts to build the string representation from.</param>
        /// <param name="forDisplay">true to build an identifier intended for display; otherwise, false</param>
        protected override string BuildString(string typeName, string[] identifierParts, bool forDisplay)
        {
            // Procedures use their own naming. The other types use the base rules.
            string finalString = null;
            if (String.Compare(typeName, "Procedure") == 0)
            {
                if (forDisplay && identifierParts.Length >= 2)
                {
                    // The display form is only the name part, and it needs at least two parts.
                    finalString = identifierParts[1];
                }
                else if (identifierParts.Length == 3)
                {
                    // A three-part procedure identifier records its schema and name in shared
                    // static state. Later two-part calls use that state to rebuild "schema.name".
                    ProviderCommon.SchemaNameHack = (identifierParts[0]);
                    ProviderCommon.SpNameHack = (identifierParts[1]);
                    finalString = identifierParts[0] + "." + identifierParts[1];
                }
                else if (identifierParts.Length == 2 && String.Compare(identifierParts[0], identifierParts[1],true) == 0)
                {
                    // When both parts are equal ignoring case and match the last recorded schema
                    // or name, the last recorded "schema.name" is returned. Example: after
                    // ("S","P",x), ("P","p") gives "S.P".
                    if (identifierParts[0].Equals(ProviderCommon.SchemaNameHack))
                    {
                        finalString = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    }
                    else if (identifierParts[0].Equals(ProviderCommon.SpNameHack))
                    {
                        finalString = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    }
                    else
                    {
                        finalString = identifierParts[0];
                    }
                }
                else if (identifierParts.Length == 2 && String.Compare(identifierParts[0], identifierParts[1], true) != 0)
                {
                    if (String.Compare(identifierParts[0], ProviderCommon.SpNameHack, false) == 0)
                    {
                        finalString = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                    }
                    else
                    {
                        finalString = identifierParts[0] + "." + identifierParts[1];
                    }
                }
                
                else
                {
                    // This covers one part, or more than three parts, and uses only the first.
                    finalString = identifierParts[0];
                }

            }
            else
            {
                finalString = base.BuildString(typeName, identifierParts, forDisplay);
            }

            // This is recorded for every type, not just procedures.
            finalstr = finalString;

            return finalString;
        }

        /// <summary>
        /// Formats the identifier part as an identifier.To be used when construction the string representation of an object identifier from its parts.
        /// </summary>
        /// <param name="typeName">typeName The name of the object type that the identifier part belongs to.</param>
        /// <param name="identifierPart">identifierPart The identifier part to format.</param>
        /// <param name="withQuotes">
        /// true to surround the identifier with quotes if it is not already quoted;
        /// otherwise, false.
        /// </param>
        protected override string FormatPart(string typeName, object identifierPart, bool withQuotes)
        {
            // A null part gives an empty string rather than an exception.
            string finalString = string.Empty;
            try
            {
                if (identifierPart == null)
                {

                    return finalString;
                }
                // Quoting uses the Informix rules when the provider is Informix, and the DB2 rules
                // otherwise; unquoted parts go to the base class.
                if (withQuotes)
                {
                    if (isIfmx)
                    {
                        finalString = SQLIdentifierFormatter.FormatModelIdentifierIDS(identifierPart.ToString());
                    }
                    else
                    {
                        finalString = SQLIdentifierFormatter.FormatModelIdentifier(identifierPart.ToString());
                    }
                }
                else
                {
                    finalString = base.FormatPart(typeName, identifierPart, withQuotes);
                }

            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the exception's stack trace.
                throw e;

            }
            return finalString;
        }

        /// <summary>
        /// Splits the string representation of an object identifier rendered from this DB2ObjectIdentifierConverter
        /// into its individual parts.
        /// </summary>
        /// <param name="typeName">typeName The name of the object type whose string represenation is to be split.</param>
        /// <param name="identifier">identifier The string representation of the object identifier to be split into parts.</param>
        protected override string[] SplitIntoParts(string typeName, string identifier)
        {
            string[] finalString = base.SplitIntoParts(typeName, identifier);
            

            return finalString;
        }

        /// <summary>
        /// Converts the specified object identifier to its string representation in the specified format.
        /// </summary>
        /// <param name="typeName">typeName The name of the object type that the object identifier identifies.</param>
        /// <param name="identifier">identifier The object identifier to convert to a string.</param>
        /// <param name="format">format The format of the string representation of the object identifier -- the BasicDisplay, FullDisplay or CommandText format.</param>
        public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
        {
            // This is not an override, so callers holding the base type get the base method
            // directly.
            string finalString = null;

          try
            {
                finalString = base.ConvertToString(typeName, identifier, format);
          }
            catch (Exception e)
            {
                throw e;

            }
            return finalString;
        }

        /// <summary>
        /// Unformats the identifier part if necessary to be used when converting the string representation of an object identifier into its corresponding identifier parts.
        /// </summary>
        /// <param name="typeName">typeName The name of the object type that the identifier part belongs to.</param>
        /// <param name="identifierPart">identifierPart The identifier part to format.</param>
        protected override object UnformatPart(string typeName, string identifierPart)
        {
            object finalString = null;



            finalString = base.UnformatPart(typeName, identifierPart);

            return finalString;
        }
    }
}
