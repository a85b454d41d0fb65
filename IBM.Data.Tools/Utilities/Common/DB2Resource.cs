using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Text;
using System.IO;

using Microsoft.Win32;

using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Utilities.Common
{
	/// <summary>
	/// A basic implementation of an enumerator to enumerate through
	/// a resource file for the DB2 .NET Development Tools.
	/// </summary>
	public class DB2Resource : IEnumerator
	{
		private const String DEFAULT_RESOURCE_FILE_NAME = "db2vsnls.xml";
		private XmlNode m_topNode;
		private XmlNode m_currNode;

		/// <summary>
		/// Default constructor.
		/// Constructs an enumerator for the messages of the user's current culture.
		/// </summary>
		public DB2Resource()
			: this(CultureInfo.CurrentCulture, null, null)
		{
		}

		public DB2Resource(string szResFileName)
			: this(CultureInfo.CurrentCulture, szResFileName, null)
		{
		}

		public DB2Resource(string szResFileName, string szMsgPath)
			: this(CultureInfo.CurrentCulture, szResFileName, szMsgPath)
		{
		}

		/// <summary>
		/// Constructs an enumerator for the messages of the 
		/// specified culture.
		/// </summary>
		/// <param name="cultureInfo">
		/// The culture for which to load the resources.
		/// </param>
		public DB2Resource(CultureInfo cultureInfo, string szResFileName)
			: this(cultureInfo, szResFileName, null)
		{ }
		public DB2Resource(CultureInfo cultureInfo, string szResFileName, string szMsgPathRoot)
		{
			// Any overload that passes a null file name uses db2vsnls.xml. Any overload that
			// passes a null message root uses a root derived from the install path.
			if (szResFileName == null)
				szResFileName = DEFAULT_RESOURCE_FILE_NAME;

			if (szMsgPathRoot == null)
			{
				// The root is two directory levels above the install path, e.g. X\a\b becomes X. A
				// null install path stays null because GetDirectoryName returns null for null, and
				// the file name is then resolved against the current directory.
				szMsgPathRoot = VSHelperFncs.GetToolsInstallPath();
				if (szMsgPathRoot != null)
					szMsgPathRoot = Path.GetDirectoryName(szMsgPathRoot);
				szMsgPathRoot = Path.GetDirectoryName(szMsgPathRoot);
			}

			String szLocation = GetMsgPath(szMsgPathRoot, cultureInfo, szResFileName);

			String szFullResFileName = Path.Combine(szLocation, szResFileName);

			// Open a FileStream
			FileStream fs = null;
			try
			{
				// FileNotFoundException and DirectoryNotFoundException are IOExceptions, so a
				// missing file or folder surfaces as SQL0035N with the full path. Other exception
				// types propagate unchanged.
				fs = new FileStream(szFullResFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch (IOException)
			{
				throw new System.IO.IOException("SQL0035N  The file \"" + szFullResFileName + "\" cannot be opened.");
			}

			// open XML doc
			XmlDocument doc = new XmlDocument();
			// Without a resolver, DTDs and external entities named in the file are not fetched.
			doc.XmlResolver = null;
			try
			{
				doc.Load(fs);
			}
			finally
			{
				fs.Close();
			}

			// get to /NLS_STRINGS
			String strXPath = "/NLS_STRINGS";
			// This is null when the root element is not NLS_STRINGS. Every GetString then fails
			// with SQL10007N, and MoveNext returns false.
			m_topNode = doc.SelectSingleNode(strXPath);
			m_currNode = m_topNode; // m_topNode is the "NLS_STRINGS" node, the top-level node
		}

		private string GetRegistryValue(string subKey, string keyName)
		{
			RegistryKey baseKey = Registry.LocalMachine;
			RegistryKey key = null;
			string val = null;
			key = baseKey.OpenSubKey(subKey);
			if (key != null)
			{
				val = (string)key.GetValue(keyName);
				key.Close();
			}
			return val;
		}
		/// <summary>
		/// Returns the folder holding the message file, or an empty string when no root is known.
		/// Example: culture fr-FR is looked for first in root\msg\fr_FR.
		/// </summary>
		private string GetMsgPath(string szMsgPathRoot, CultureInfo cultureInfo, string szResFileName)
		{
			String szLocation;

			if (szMsgPathRoot != null)
			{
				// replace the hyphens with underscore in the foldernames
				String szTheCulture = cultureInfo.ToString().Replace("-", "_");
				szLocation = Path.Combine(Path.Combine(szMsgPathRoot, "msg"), szTheCulture);
				if (!File.Exists(Path.Combine(szLocation, szResFileName)))
				{
					// See if we have two-letter language + _?? where ?? could be
					// anything
					string szTwoLetterCulture = cultureInfo.TwoLetterISOLanguageName;
					// Throws DirectoryNotFoundException out of the constructor when root\msg does
					// not exist. When several folders match the language, their order is not
					// defined and the first one returned wins.
					string[] sTheNewDirs = Directory.GetDirectories(Path.Combine(szMsgPathRoot, "msg"),
						szTwoLetterCulture + "_??", System.IO.SearchOption.TopDirectoryOnly);
					if (sTheNewDirs != null && sTheNewDirs.Length > 0)
					{
						// GetDirectories returns full paths, and Path.Combine returns its second
						// argument when that is rooted, so this is the matched folder itself.
						szLocation = Path.Combine(Path.Combine(szMsgPathRoot, "msg"), sTheNewDirs[0]);
					}
					else	// If we can't find the right language, go with en_US
					{
						// Neither fallback folder is checked for the file. A miss shows up as the
						// SQL0035N open failure.
						szLocation = Path.Combine(Path.Combine(szMsgPathRoot, "msg"), "en_US");
					}
				}
			}
			else  // this is bad
			{
				szLocation = "";
			}
			return szLocation;
		}


		#region "GetString"
		/// <summary>
		/// Gets the string identified by the specified ID.
		/// </summary>
		/// <param name="stringID">The id of the string to get.</param>
		/// <returns>A string representing the resource text.</returns>
		public string GetString(string stringID)
		{
			return GetString(stringID, null);
		}

		/// <summary>
		/// Gets the string identified by the specified ID.
		/// </summary>
		/// <param name="stringID">The id of the string to get.</param>
		/// <param name="subStrings">An array of substrings, used to 'fill in' the resource 
		/// string.</param>
		/// <returns>A string representing the resource text.</returns>
		public string GetString(string stringID, string[] subStrings)
		{
			try
			{
				// The ID is an XPath evaluated relative to NLS_STRINGS, normally a child element
				// name. Any failure here, including an unknown ID or a null top node, becomes
				// SQL10007N.
				string sMessage = m_topNode.SelectSingleNode(stringID).InnerText.Trim();
				if (subStrings == null)
					return sMessage;
				// Placeholder %n takes subStrings[n-1], so "Open %1 in %2" with {"a", "b"} gives
				// "Open a in b". Placeholders without an entry stay as written, and a null entry
				// removes its placeholder.
				for (int i = 0; i < subStrings.Length; i++)
				{
					string sReplaceString = subStrings[i];
					int iStringNumber = i + 1;
					sMessage = sMessage.Replace("%" + iStringNumber.ToString(), sReplaceString);
				}
				return sMessage;
			}
			catch (Exception)
			{
				throw new Exception("SQL10007N Message \"" + stringID + "\" could not be retrieved.  Reason code: \"4\".");
			}
		}
		#endregion

		#region "IEnumerator" Implementation

		/// <summary>
		/// Gets the current element in the enumeration.
		/// </summary>
		public Object Current
		{
			get
			{
				// Throws before the first MoveNext and after MoveNext has returned false.
				if (m_currNode == m_topNode || m_currNode == null)
				{
					throw new InvalidOperationException();
				}
				return m_currNode.Name + ": " + m_currNode.InnerText.Trim();
			}
		}

		/// <summary>
		/// Moves to the next element in the enumeration.
		/// </summary>
		/// <returns>true if there are more elements, false otherwise.</returns>
		public bool MoveNext()
		{
			// Once past the last node, m_currNode stays null and MoveNext keeps returning false
			// until Reset.
			if (m_currNode != null)
			{
				// transverse the element as a list
				if (m_currNode == m_topNode)
				{
					m_currNode = m_topNode.FirstChild;
				}
				else
				{
					m_currNode = m_currNode.NextSibling;
				}

				// Loop to get past any Comment elements
				while ((m_currNode != null) && (m_currNode.Name == "#comment"))
					m_currNode = m_currNode.NextSibling;

				if (m_currNode != null)
				{
					return true;
				}
				else
				{
					return false;
				}

			}
			return false;
		}

		/// <summary>
		/// Resets the enumerator to the start of the list.
		/// </summary>
		public void Reset()
		{
			m_currNode = m_topNode;
		}

		/// <summary>
		/// Gets the enumerator for this enumerable object.
		/// </summary>
		/// <returns>This enumerator.</returns>
		public IEnumerator GetEnumerator()
		{
			// Returns the same instance, so every enumeration shares one position.
			return this;
		}
		#endregion
	}

	/// <summary>
	/// Static access to one shared DB2Resource, created on first use.
	/// </summary>
	public class CNLS
	{
		public static DB2Resource m_resource = null;

		private static string m_locale = null;
		private static string m_localeFileName = null;
		private static string m_location = null;

		/// <summary>
		/// The setters only matter before the first Initialize or loadString call, because an
		/// existing resource is not rebuilt here.
		/// </summary>
		public static void SetLocale(String locale)
		{
			m_locale = locale;
		}

		public static void SetLocaleFileName(String fileName)
		{
			m_localeFileName = fileName;
		}

		public static void SetLocaleFileLocation(String location)
		{
			m_location = location;
		}

		public static void Initialize()
		{
			if (m_resource == null)
			{
				// A null locale means the current culture.
				if (m_locale == null)
				{
					m_resource = new DB2Resource(m_localeFileName, m_location);
				}
				else
				{
					m_resource = new DB2Resource(new CultureInfo(m_locale), m_localeFileName, m_location);
				}
			}
		}
		
		public static String loadString(String stringID)
		{
			// Initialize runs outside the try, so a file that cannot be opened throws from here.
			// Only lookup failures yield the literal UnknownID.
			if (m_resource == null)
				Initialize();

			try
			{
				return m_resource.GetString(stringID);
			}
			catch
			{
				return "UnknownID";
			}
		}

		public static String loadString(String stringID, String[] subStrings)
		{
			if (m_resource == null)
				Initialize();

			try
			{
				return m_resource.GetString(stringID, subStrings);
			}
			catch
			{
				return "UnknownID";
			}
		}

		public static String loadStringControlText(String stringID, System.Windows.Forms.Control control)
		{
			if (m_resource == null)
				Initialize();
			try
			{
				control.Text = m_resource.GetString(stringID);
			}
			catch
			{
				control.Text = "UnknownID";
			}
			return control.Text;
		}

	}
}
