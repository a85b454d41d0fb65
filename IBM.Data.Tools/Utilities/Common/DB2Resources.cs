using System;
using System.Collections;
using System.Globalization;

namespace IBM.Data.Tools.Utilities.Common
{
	/// <summary>This is a .NET resource manager designed to retrieve
	/// localized resources for DB2.
	/// The IBM db2 resource manager is similar to the .NET resource
	/// manager in that both use xml to contain localized resource data. 
	/// The 2 primary differences between the db2 resource manager and 
	/// the .net resource manager are:
	///		1. DB2 allows you to enumerate the keys of the xml file.
	///		2. DB2 contains some 'magic' (complex logic) with regards
	///		   to culture sensitive behavior.
	///	Sample usage is to not specify a culture and just rely on the
	///	Current culture. This is analogous to:
	///		<code>
	///			string stringID = "just_doit";
	///			string resource = ResourceManager.GetString(stringID);
	///		</code>
	///	If you need to find the resource for a specific culture you 
	///	would use the overloaded GetString() that takes a Culture:
	///		<code>
	///			CultureInfo cultureInfo = new CultureInfo("fr","FR");
	///			string stringID = "just_doit";
	///			string resource = ResourceManager.GetString(cultureInfo, stringID);
	///		</code>
	///</summary>

	public class DB2Resources : IEnumerator
	{
		private const string DB2NMP_RESOURCE_FILE = "db2nmp.xml";
		private string m_resFileName = DB2NMP_RESOURCE_FILE;
		/// <summary>
		/// Holds one DB2Resource per culture, loaded on first request and kept for the life of this
		/// object.
		/// </summary>
		private Hashtable m_resourceTable = new Hashtable();
		/// <summary>
		/// Captured at construction, so later changes to CurrentCulture do not affect the overloads
		/// without a culture.
		/// </summary>
		private CultureInfo m_defaultCulture = CultureInfo.CurrentCulture;

		/// <summary>
		/// Constructs an enumerator for the messages of the user's
		/// current culture.
		/// </summary>
		public DB2Resources() { }

		/// <summary>
		/// Constructs an enumerator for the messages of the
		/// specified culture.
		/// </summary>
		/// <param name="cultureInfo">
		/// The culture for which to load the resources.
		/// </param>
		public DB2Resources(CultureInfo cultureInfo) { m_defaultCulture = cultureInfo; }

		///<summary>
		///Constructs an enumerator for the messages of the current culture.
		///</summary>
		///<param name="resFileName">Resource file.</param>
		public DB2Resources(string resFileName) { m_resFileName = resFileName; }

		///<summary>Gets the string identified by the specified ID relative to
		///the default culture. This is basically an overload that calls the real worker bee.
		///</summary>
		/// <param name="stringID">The id of the string to get.</param>
		/// <returns>A string representing the resource text.</returns>
		public string GetString(string stringID)
		{
			return GetResource(m_defaultCulture).GetString(stringID, null);
		}

		///<summary>Gets a culture sensitive string.
		/// <param name="stringID">Key identifier for the string.</param>
		/// <param name="tokens">An array of ordered values to substitute for place-holders
		///  in the resource string</param>
		/// <returns>A string representing the resource text.</returns>
		///</summary>
		public string GetString(string stringID, string[] tokens)
		{
			return GetResource(m_defaultCulture).GetString(stringID, tokens);
		}

		///<summary>Gets a culture sensitive string.
		/// <param name="cultureInfo">Culture info class.</param>
		/// <param name="stringID">Key identifier for the string.</param>
		/// <returns>>A string representing the resource text.</returns>
		///</summary>
		public string GetString(CultureInfo cultureInfo, string stringID)
		{
			return GetResource(cultureInfo).GetString(stringID, null);
		}


		///<summary>Gets a culture sensitive string.
		/// <param name="cultureInfo">Culture info class.</param>
		/// <param name="stringID">Key identifier for the string.</param>
		/// <param name="tokens">An array of ordered values to substitute for place-holders
		///  in the resource string</param>
		/// <returns>A string representing the resource text.</returns>
		///</summary>
		public string GetString(CultureInfo cultureInfo, string stringID, string[] tokens)
		{
			return GetResource(cultureInfo).GetString(stringID, tokens);
		}

		/// <summary>
		/// Double-checked lookup: the first check skips the lock on a hit. The second check, under
		/// the lock, stops two threads from both loading a culture, which would make Hashtable.Add
		/// throw on the duplicate key. Hashtable allows reads alongside a single writer.
		/// </summary>
		DB2Resource GetResource(CultureInfo cultureInfo)
		{
			DB2Resource resource;
			if (m_resourceTable.Contains(cultureInfo))
			{
				resource = (DB2Resource)m_resourceTable[cultureInfo];
			}
			else
			{
				lock (this)
				{
					if (m_resourceTable.Contains(cultureInfo))
					{
						resource = (DB2Resource)m_resourceTable[cultureInfo];
					}
					else
					{
						// Uses the default message root, and the same file name for every culture.
						resource = new DB2Resource(cultureInfo, m_resFileName);
						m_resourceTable.Add(cultureInfo, resource);
					}
				}
			}
			return resource;
		}


		#region IEnumerator implementation
		/// <summary>
		/// Enumeration state lives in the cached default-culture DB2Resource, so it is shared with
		/// any other use of that instance.
		/// </summary>
		public object Current
		{
			get
			{
				// Delegates to the resource of the default culture
				return GetResource(this.m_defaultCulture).Current;
			}
		}

		public bool MoveNext()
		{
			// Delegates to the resource of the default culture
			return GetResource(this.m_defaultCulture).MoveNext();
		}


		public void Reset()
		{
			// Delegates to the resource of the default culture
			GetResource(this.m_defaultCulture).Reset();
		}

		/// <summary>
		/// Returns this instance, so separate foreach loops share one position.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return this;
		}
		#endregion
	}

}
