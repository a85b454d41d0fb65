/*
 * Converts Informix object identifiers between part arrays and strings for the Visual Studio data
 * tools. BuildString gives procedures special handling: a three-part identifier stores its schema
 * and name in the shared ProviderCommon.SchemaNameHack and ProviderCommon.SpNameHack members.
 * Later two-part calls that match those stored values rebuild "schema.name" from them, so a
 * three-part call must come first for that recall to work. Other types and all splitting go to the
 * base converter. Quoting uses SQLIdentifierFormatter's IDS formatting, and unformatting uses its
 * user-identifier parsing.
 */
namespace IBM.Data.Tools.Provider.Informix
{
	using System;
	using Microsoft.VisualStudio.Data;
	using Microsoft.VisualStudio.Data.AdoDotNet;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.Provider.Common;

	public sealed class IfxObjectIdentifierConverter : AdoDotNetObjectIdentifierConverter
	{
		public IfxObjectIdentifierConverter(DataConnection connection) : base(connection) { } 

        protected override string BuildString(string typeName, string[] identifierParts, bool forDisplay)
        {
            string retVal = null;

            if (String.Compare(typeName, "Procedure") == 0)
            {
                // For display, a procedure shows only part 1, so at least two parts must be
                // present.
                if (forDisplay)
                {
                    retVal = identifierParts[1];
                }
                else
                {
                    // Example: parts {"inf", "proc1", x} store "inf" and "proc1" and return
                    // "inf.proc1".
                    if (identifierParts.Length == 3)
                    {
                        ProviderCommon.SchemaNameHack = identifierParts[0];
                        ProviderCommon.SpNameHack = identifierParts[1];
                        retVal = identifierParts[0] + "." + identifierParts[1];
                    }
                    else if (identifierParts.Length == 2 &&
						     String.Compare(identifierParts[0], identifierParts[1], true) == 0)
                    {
                        // Both parts are equal when case is ignored, e.g. {"proc1", "PROC1"}. An
                        // exact match of part 0 with either stored value returns the stored
                        // "schema.name"; otherwise part 0 alone is returned.
                        if (identifierParts[0].Equals(ProviderCommon.SchemaNameHack))
                        {
                            retVal = ProviderCommon.SchemaNameHack + "." +
                                     ProviderCommon.SpNameHack;
                        }
                        else if (identifierParts[0].Equals(ProviderCommon.SpNameHack))
                        {
                            retVal = ProviderCommon.SchemaNameHack + "." +
                                     ProviderCommon.SpNameHack;
                        }
                        else
                        {
                            retVal = identifierParts[0];
                        }

                    }
                    else if (identifierParts.Length == 2 &&
                             String.Compare(identifierParts[0], identifierParts[1], true) != 0)
                    {
                        // The parts differ, e.g. {"proc1", "other"}. If part 0 exactly equals the
                        // stored name, the result is still the stored "inf.proc1"; otherwise the
                        // two parts are joined with a dot.
                        if (String.Compare(identifierParts[0], ProviderCommon.SpNameHack, false) == 0)
                        {
                            retVal = ProviderCommon.SchemaNameHack + "." + ProviderCommon.SpNameHack;
                        }
                        else
                        {
                            retVal = identifierParts[0] + "." + identifierParts[1];
                        }
                    }
                    else
                    {
                        // Any other part count, such as a single part, returns part 0 alone.
                        retVal = identifierParts[0];
                    }
                }
            }
            else
            {
                if (identifierParts != null && identifierParts.Length > 0)
                {
                    retVal = identifierParts[0];

                    for (int i = 1; i < identifierParts.Length; i++)
                    {
                        if (forDisplay)
                        {
                            retVal = retVal = base.BuildString(typeName, identifierParts, forDisplay);
                        }
                        else
                        {
                            retVal = identifierParts[i];
                        }
                    }

                }

                // For every non-procedure type, the returned string is the base converter's result
                // for the whole part array.
                retVal = base.BuildString(typeName, identifierParts, forDisplay);
            }


            return retVal;
        }

        protected override string FormatPart(string typeName, object identifierPart, bool withQuotes)
        {
            // A null part gives an empty string, as DB2ObjectIdentifierConverter's does.
            string retVal = string.Empty;

            try
            {
                // A null part returns the empty string before the quoting choice is made.
                if (identifierPart == null)
                {
                    return retVal;
                }
                // With quotes, the part's text is formatted by the IDS formatter; without quotes,
                // the base converter formats it.
                if (withQuotes)
                {
                    retVal = SQLIdentifierFormatter.FormatModelIdentifierIDS(identifierPart.ToString());
                }
                else
                {
                    retVal = base.FormatPart(typeName, identifierPart, withQuotes);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return retVal;
        }

        /// <summary>
        /// Splitting is done unchanged by the base converter.
        /// </summary>
        protected override string[] SplitIntoParts(string typeName, string identifier)
        {
            return base.SplitIntoParts(typeName, identifier);
        }

        /// <summary>
        /// This public method passes its arguments straight to the base ConvertToString, and any
        /// exception from it goes on to the caller.
        /// </summary>
        public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
        {
            string retVal = null;
            try
            {
                retVal = base.ConvertToString(typeName, identifier, format);
            }
            catch (Exception e)
            {
                throw e;
            }

            return retVal;
        }

        protected override object UnformatPart(string typeName, string identifierPart)
        {
            // Each part is parsed with FormatFlags.Default and returned as an object.
            return SQLIdentifierFormatter.ParseUserIdentifier(identifierPart, FormatFlags.Default);
        }
	}
}
