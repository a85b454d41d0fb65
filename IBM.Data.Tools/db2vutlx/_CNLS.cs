using System;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using System.Resources;
using System.IO;

namespace IBM.Data.Tools.db2vutlx 
{	
	/**
	*  This class provides methods for handling NLS related information.
	* 
	*/
	public class _CNLS
	{
		// Holds the string to be appended for the keys of a
		// Duplicate entries
		private static string DUPLICATE_ID = " :: Has Duplicate(s)!";

		// Holds the string to be appended for the keys of a
		// file comparison if the keys are missing
		private static string MISSING_ID = " :: Does NOT Exist! ";

		// holds the CultureInfo object type. This is used for
		// getting the current locale information
		private static CultureInfo m_cultureInfo = null;

		// String to hold the current locale information
		public static String m_language;

		// Holds the LCID information
		private static int m_LCID;

		// Variable to hold help namespace
		private static string m_helpNamespace = null;
		// Variable to hold help parent namespace
		private static string m_helpParentNamespace = null;

		/// <summary>
		/// Returns the path where DB2 UDB software is installed .
		/// </summary>
        /// <returns>DB2 UDB software installation path. Null if the install location cant be found.</returns>
        [Obsolete("Either use IBM.Data.Tools.db2vutlx.CSystem.getDB2Path() or IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation, depending on whether you want our the db2 install location or product installation.")]
        public static string GetTheDB2Path() 
		{
			// The native lookup comes first, and the DB2PATH environment variable is read only
			// when that lookup returns null.
			string sb = CSystem.getDB2Path();
			if (sb == null)
            {
                sb = System.Environment.GetEnvironmentVariable("DB2PATH");
            }
			return sb;
		}
       

		/// <summary>
		///	This function checks that the value of the variable m_language and if
		///	null calls the function to set the Culture and LCID information.  
		/// </summary>
		public static String LocaleLanguage
		{
			get 
			{
				// The culture is set up lazily on the first read. A value already assigned to the
				// public m_language field is kept and used as the culture name.
				if (m_language == null)
					initializeTheCulture();
				return m_language;
			}
		}

		/// <summary>
		///	This function gets the locale info. If null then it follows the order: 
		///	1) CultureInfo of the m_language object variable 
		///	2) CultureInfo of the CurrentCulture 
		///	Then it calls the function to set the Culture and LCID information.
		/// </summary>
		private static void initializeTheCulture()
		{
            // If m_language was set from outside before this point, it must be a valid culture
            // name, because the CultureInfo constructor throws for an unknown name.
            if (m_language != null)
                m_cultureInfo = new CultureInfo(m_language);
            else
            {
                m_cultureInfo = CultureInfo.CurrentCulture;
                // The culture name, for example "ja-JP", is the text that the locale checks below
                // compare against exactly, with case and region included.
                m_language = m_cultureInfo.ToString();
            }
            m_LCID = m_cultureInfo.LCID;
        }


		/// <summary>
		/// This function provides a NLS lists difference algorithm.	
		/// </summary>
		public static SortedList NLSFileDiffs(XmlDocument doc1,  XmlDocument doc2, bool checkForDup) 
		{
			SortedList diffList = new SortedList();
			SortedList dupList = new SortedList();

			// Only the direct children of the NLS_STRINGS root element are compared. Each element
			// name is used as a string key.
			XmlNodeList nodeList = doc1.SelectNodes("/NLS_STRINGS/*");

			foreach(XmlNode node1 in nodeList) 
			{
				string str = "/NLS_STRINGS/" + node1.Name;
				XmlNode node2 = doc2.SelectSingleNode(str);
				// A key counts as missing both when the element is absent and when its text is
				// empty or only whitespace. A repeated missing key is listed once.
				if (node2 == null || node2.InnerText==null || node2.InnerText.Trim().Length==0 ) 
				{
					diffList[node1.Name] = MISSING_ID;
				}
                else
                {                  
                    // Duplicate checking only covers keys that also have a non-empty match in the
                    // other document. A repeated key that is missing elsewhere is already in
                    // diffList as missing, and adding it again would throw.
                    if (checkForDup == true)
                    {
                        // The first time a name appears, it is recorded in dupList. The second
                        // time, the name is flagged in diffList, and any later repeats leave
                        // diffList unchanged.
                        if ( dupList.Contains(node1.Name) ) 
                        {
                            // If the key not already there
                            if ( diffList.Contains(node1.Name) != true)
                                diffList.Add(node1.Name, DUPLICATE_ID);
                        }
                        else
                        {
                            dupList.Add(node1.Name, null);
                        }
                    }
				}
			}
			return diffList;
		}

		/// <summary>
		/// This function creates the Error log.	
		/// </summary>
		private static String WriteToTheErrorLog(string errorFileName, SortedList diffList1, string xmlFileName)
		{
			String result = null;
			// An empty list gives null instead of a header, so the caller can tell that there were
			// no differences.
			if(diffList1.Count != 0)
            {
                result = "\r\n" + "Following are error(s) found in " + xmlFileName + "\r\n";
				
				IEnumerator myEnumerator = diffList1.Keys.GetEnumerator();

				// SortedList returns its keys in sorted order, so the log entries are alphabetical
				// by element name.
				while (myEnumerator.MoveNext()) 
				{
					string key = (string) myEnumerator.Current;
					string value = (string) diffList1[key];
					result = result + "\r\n" + key + value;
				}
			}
			return result;
		}

		/// <summary>
		/// This function compares the 2 NLS files and creates the Error log.	
		/// </summary>
		public static bool CompareThe2NLSFiles(string masterXMLFileName, string xmlFile2, 
			string logFileName, out SortedList diffList1, out SortedList diffList2, out string logResult)
		{	
			diffList1 = null;
			diffList2 = null;
			logResult = null;

			// Both file names are required. A null log file name is allowed and only means the log
			// is not written.
			if(masterXMLFileName == null || xmlFile2 == null)  return false;

			XmlDocument doc1;
			XmlDocument doc2;

			try
			{
				doc1 = new XmlDocument(); 
				doc2 = new XmlDocument();
			}
			catch(Exception exc)
			{
                logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
                logResult = logResult + "Could not open/load " + xmlFile2 + "\r\n";
                logResult = logResult + "\r\n" + exc.Message + "\r\n";
                logResult = logResult + "\r\n\r\n==================================\r\n\r\n";

				MessageBox.Show(exc.Message);
				return false;
			}

			try
			{
				doc1.Load(masterXMLFileName);  
			}			
			catch(Exception exc1)
			{
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				logResult = logResult + "Could not open/load " + masterXMLFileName + "\r\n";
				logResult = logResult + "\r\n" + exc1.Message + "\r\n";
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";

				MessageBox.Show("Unable to load the XML document " + masterXMLFileName 
								+ "\r\n" + exc1.Message,"Error Loading XML");
				return false;
			}

			try
			{
                doc2.Load(xmlFile2);  
			}			
			catch(Exception exc2)
			{
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";
				logResult = logResult + "Could not open/load " + xmlFile2 + "\r\n";
				logResult = logResult + "\r\n" + exc2.Message + "\r\n";				
				logResult = logResult + "\r\n\r\n==================================\r\n\r\n";

				MessageBox.Show("Unable to load the XML document " + xmlFile2 
					+ "\r\n" + exc2.Message,"Error Loading XML");
				return false;
			}						
  
            // Call the NLS Difference function for the docs passing the doc1
            // not required to take care of duplicate entries in the XML
            diffList1 = NLSFileDiffs(doc1, doc2, false);
            // call the NLS Difference function for doc2 and doc1 and check for 
            // duplicate also into account in doc2 
            diffList2 = NLSFileDiffs(doc2, doc1, true);

			logResult = WriteToTheErrorLog(logFileName, diffList1, masterXMLFileName);
			// The separator is added only when the first pass found differences. Concatenating
			// null gives an empty string, so the second section can follow either way.
			if (	logResult != null)
					logResult = logResult + "\r\n\r\n==================================\r\n\r\n";

			logResult = logResult + WriteToTheErrorLog(logFileName, diffList2, 
										xmlFile2);
			logResult = logResult + "\r\n\r\n==================================\r\n\r\n";

			if ( logFileName != null)
			{
				try 
				{
					// FileMode.Create overwrites any existing log.
					FileStream stream = new FileStream(logFileName, FileMode.Create, 
						FileAccess.Write);
					StreamWriter writer = new StreamWriter(stream);

					writer.Write(logResult);
					writer.Close();
				}
				catch(Exception ex)
				{
					throw ex;
				}
			}
			// Successfully compared the 2 files.
			return true;
		}

		/// <summary>
		///	This function will the ImeMode value for a locale.	
		/// </summary>
		public static ImeMode GetNLSImeMode(string locale) 
		{
			try
			{
				// Chinese and Japanese locales turn IME input on, and Korean starts in alphabetic
				// mode. A null locale throws inside the try block and results in NoControl.
				if ( locale.Equals("ja") || locale.Equals("ja-JP") ||
					locale.Equals("zh-HK") || locale.Equals("zh-MO") ||
					locale.Equals("zh-CN") || locale.Equals("zh-CHS")||
					locale.Equals("zh-SG") || locale.Equals("zh-CHT"))
					return ImeMode.On;

				if ( locale.Equals("ko") || locale.Equals("ko-KR"))
					return ImeMode.Alpha;

				return ImeMode.NoControl;
			}
			catch(Exception )
			{
				return ImeMode.NoControl;
			}
		}

		/// <summary>
		///	This function will
		///	a. Set a control (calls recursive function), if current locale is
		///	set to DBCS.
		/// </summary>
		public static void SetControlsImeModeProperty(Control control) 
		{
            if (m_cultureInfo == null)
                initializeTheCulture();

			// The list of locales here has to stay in step with GetNLSImeMode. Any other locale
			// leaves the controls' ImeMode unchanged.
			string locale = m_language.Trim();

			if (!locale.Equals("ja") && !locale.Equals("ja-JP") &&
				!locale.Equals("zh-HK") && !locale.Equals("zh-MO") &&
				!locale.Equals("zh-CN") && !locale.Equals("zh-CHS") &&
				!locale.Equals("zh-SG") && !locale.Equals("zh-CHT") && 
                !locale.Equals("ko") && !locale.Equals("ko-KR"))
			{
				return;
			}

			_setCtlImModeProperty(control, locale);
		}

		/// <summary>
		///	This is a recursive function that will
		///	a. Set the ImeMode property on the control for locale that
		///	needs DBCS.
		/// </summary>
		private static void _setCtlImModeProperty(Control control, string locale) 
		{
			// Leaf controls return before their own ImeMode is set. Because of this, the parent
			// loop sets each child's mode after recursing into it.
			if (control.Controls == null || control.Controls.Count == 0)
				return;

			foreach (Control ctlCurrent in control.Controls)
			{
				_setCtlImModeProperty(ctlCurrent, locale);
				ctlCurrent.ImeMode = GetNLSImeMode(locale);
			}

			control.ImeMode = GetNLSImeMode(locale);
		}

		/// <summary>
		/// The function will return the encoding type for the 
		/// current locale.
		/// </summary>
		public static string getXmlEncoding()
		{
            if (m_cultureInfo == null)
                initializeTheCulture();

			string locale = m_language.Trim();
            // always return UTF-16
            return "UTF-16";
		}

		/// <summary>
		///	Check to see if the current locale's code page is Unicode.
		///	Returns true even for Simplified chinese (GB18030) which is 
		///	not actually Unicode.
		/// </summary>
		public static bool IsLocaleUnicode(out string lang)
		{
            // The culture name is returned through lang even when the result is false.
            if (m_cultureInfo == null)
                initializeTheCulture();

			string locale = m_language.Trim();
            lang = locale;
            if ( locale.Equals("ja-JP") || locale.Equals("ko-KR") || locale.Equals("zh-CHS")
                || locale.Equals("zh-CN") || locale.Equals("zh-HK") || locale.Equals("zh-MO") 
                || locale.Equals("zh-SG") || locale.Equals("zh-CHT") || locale.Equals("ko") 
                || locale.Equals("zh-TW"))
                return true;
            else
                return false;			
		}

		/// <summary>
		/// The function returns the XML Encoding statement <?xml version ... ?> for the current
		/// locale - The encoding will be UTF-16.
		/// </summary>
		public static string GetXMLProLogEncoding()
		{

			return "<?xml version=\"1.0\" encoding=\"" + getXmlEncoding() + "\" ?>";
		}
		
		/// <summary>
		/// This function acts as a mutator to set the help namespace value.
		/// </summary>
		public static void SetHelpNamespace(string helpNamespace)
		{
			m_helpNamespace = helpNamespace;
		}

		/// <summary>
		/// This function acts as a mutator to set the help parent namespace value.
		/// </summary>
		public static void SetHelpParentNamespace(string helpNamespace)
		{
			m_helpParentNamespace = helpNamespace;
		}
	}
}
