// Stand-in for Visual Studio's DDEX 1.0 identifier services (Microsoft.VisualStudio.Data:
// DataObjectIdentifierConverter, DataObjectIdentifierFormat, DataObjectIdentifierResolver,
// DataObjectItemComparer), written from the add-in's calls and overrides.
using System;

namespace Microsoft.VisualStudio.Data
{
	/// <summary>The forms of an object identifier's string (names from the add-in's comments).</summary>
	public enum DataObjectIdentifierFormat
	{
		/// <summary>For display: the parts unquoted.</summary>
		BasicDisplay = 0,
		/// <summary>For display: the parts quoted where needed.</summary>
		FullDisplay = 1,
		/// <summary>For a command's text: the parts quoted.</summary>
		CommandText = 2
	}

	/// <summary>Turns object identifiers (arrays of parts) into strings and back.</summary>
	public abstract class DataObjectIdentifierConverter
	{
		protected DataObjectIdentifierConverter()
		{
		}

		/// <summary>The identifier as a string of the given form: its parts formatted, then built into one.</summary>
		public string ConvertToString(string typeName, object[] identifier, DataObjectIdentifierFormat format)
		{
			if (identifier == null)
			{
				return null;
			}
			bool withQuotes = format != DataObjectIdentifierFormat.BasicDisplay;
			string[] parts = new string[identifier.Length];
			for (int i = 0; i < identifier.Length; i++)
			{
				parts[i] = FormatPart(typeName, identifier[i], withQuotes);
			}
			return BuildString(typeName, parts, format != DataObjectIdentifierFormat.CommandText);
		}

		/// <summary>Joins the formatted parts into the identifier's string.</summary>
		protected abstract string BuildString(string typeName, string[] identifierParts, bool forDisplay);

		/// <summary>One part as it stands in the string, quoted when asked.</summary>
		protected abstract string FormatPart(string typeName, object identifierPart, bool withQuotes);

		/// <summary>Splits an identifier's string into its (still formatted) parts.</summary>
		protected abstract string[] SplitIntoParts(string typeName, string identifier);

		/// <summary>One split part as the identifier holds it (quotes taken off).</summary>
		protected abstract object UnformatPart(string typeName, string identifierPart);
	}

	/// <summary>Completes partial object identifiers and shortens full ones.</summary>
	public abstract class DataObjectIdentifierResolver
	{
		protected DataObjectIdentifierResolver()
		{
		}

		/// <summary>The full identifier of a partial one; refresh asks to look again at the data source.</summary>
		public virtual object[] ExpandIdentifier(string typeName, object[] partialIdentifier, bool refresh)
		{
			return QuickExpandIdentifier(typeName, partialIdentifier);
		}

		/// <summary>The full identifier, found without asking the data source: here the identifier as given.</summary>
		protected virtual object[] QuickExpandIdentifier(string typeName, object[] partialIdentifier)
		{
			return partialIdentifier;
		}

		/// <summary>The shortest identifier that still names the object: here the identifier as given.</summary>
		protected virtual object[] QuickContractIdentifier(string typeName, object[] fullIdentifier)
		{
			return fullIdentifier;
		}
	}

	/// <summary>Compares identifier parts and property values of data objects.</summary>
	public abstract class DataObjectItemComparer
	{
		protected DataObjectItemComparer()
		{
		}

		/// <summary>Compares the identifier's part at identifierPart with a value.</summary>
		public abstract int Compare(string typeName, object[] identifier, int identifierPart, object value);

		/// <summary>Compares two values of an object's property.</summary>
		public abstract int Compare(string typeName, string propertyName, object value1, object value2);
	}
}
