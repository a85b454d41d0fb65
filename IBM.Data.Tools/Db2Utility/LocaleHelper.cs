/*
 * Works out the current culture once and caches it in static fields, then uses its name to choose
 * input-method modes for Windows Forms controls and to report a language code. CompareXmlFiles
 * loads two string files, runs CompareXmlNodes in both directions, turns each result into text
 * with BuildErrorString and can write the joined report to a log. Every public reader calls
 * getDB2Locale first if the cached culture is still unset.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace IBM.Data.Tools.Db2Utility
{
	public class LocaleHelper
	{
		/// <summary>
		/// Suffixes BuildErrorString appends after an element name, giving report lines such as
		/// "Title :: Has Duplicate(s)!".
		/// </summary>
		private static string DUPLICATE 	= " :: Has Duplicate(s)!";
		private static string UNMATCHED 	= " :: Does NOT Exist! ";
		private static CultureInfo loc 		= null;
		private static int         luid 	= 0;
		/// <summary>
		/// A name stored here before the first read makes getDB2Locale build the culture from it
		/// instead of the thread's culture.
		/// </summary>
		public static string cultureName 	= null;
		private static string s_db2Path 	= null;
		private static string s_errorFile 	= null;

		// this is only here for backwards compatibility with old 1.x stuff.
		[Obsolete("Either use IBM.Data.Tools.db2vutlx.CSystem.getDB2Path() or IBM.Data.Tools.Extension.Common.ExtensionUtil.ToolsLocation, depending on whether you want our the db2 install location or product installation.")]
		public static string GetDb2Path() 
		{ 
			string d = Db2PathLocator.GetInstallPath();
			if ( d == null )
				d = System.Environment.GetEnvironmentVariable( "DB2PATH" );
			return d;
		}

		public static string CultureName
		{
			get
			{
				if (cultureName == null)
				{
					getDB2Locale();
				}
				return cultureName;
			}
		}

		/// <summary>
		/// With no name cached, takes the thread's current culture and caches its name; otherwise
		/// builds a CultureInfo from the cached name, which throws for an unknown name.
		/// </summary>
		private static void getDB2Locale()
		{
			if (cultureName == null)
			{
				loc = CultureInfo.CurrentCulture;
				cultureName = loc.ToString();
			}
			else
			{
				loc = new CultureInfo(cultureName);
			}
			luid = loc.LCID;
			return;
		}

		/// <summary>
		/// Compares direct children of the NLS_STRINGS root by element name. Example with
		/// bCheckDuplicates true: from holds A, B, B, C and to holds A and B with text but no C; A
		/// and the first B are remembered, the second B maps B to DUPLICATE, and C maps to
		/// UNMATCHED. Duplicates are tracked only for names that exist with text in to.
		/// </summary>
		public static SortedList CompareXmlNodes( XmlDocument from, XmlDocument to, bool bCheckDuplicates ) 
		{
			SortedList List = new SortedList();
			SortedList dupList = new SortedList();

			XmlNodeList nodeList = from.SelectNodes( "/NLS_STRINGS/*" );

			foreach( XmlNode node in nodeList ) 
			{
				string xPath = "/NLS_STRINGS/" + node.Name;
				XmlNode newNode = to.SelectSingleNode(xPath);

				// A repeated unmatched name is listed once.
				if ( newNode == null ) 
				{ // check if extra object only in this file
					List[node.Name] = UNMATCHED;
					continue;
				}

				// Whitespace-only text counts the same as a missing element.
				if ( newNode.InnerText == null || newNode.InnerText.Trim().Length == 0 ) 
				{ // check if no content in other file
					List[node.Name] = UNMATCHED;
					continue;
				}
        
				if ( bCheckDuplicates ) 
				{ 
					// remember the first occurrence
					if ( !dupList.Contains( node.Name ) ) 
					{
						dupList.Add( node.Name, null );
						continue;
					}
					// flag a further occurrence once
					if ( !List.Contains( node.Name ) )
						List.Add( node.Name, DUPLICATE );
				}
			} // End-for

			// Keys come back in SortedList order, not document order.
			return List;
		}


		/// <summary>
		/// Returns null for an empty list, otherwise a header naming fromFile followed by one line
		/// per entry, each the key joined directly to its suffix.
		/// </summary>
		private static string BuildErrorString( string file, SortedList list, string fromFile ) 
		{		
			String errorsCaught = null;
			if ( list.Count ==  0 )
				return errorsCaught;

			IEnumerator enumerator = list.Keys.GetEnumerator();		

			errorsCaught = "\r\nFollowing are error(s) found in " + fromFile + "\r\n";

			while ( enumerator.MoveNext() ) 
			{		
				String key = (String) enumerator.Current;
				String value = (String) list[key];

				errorsCaught = errorsCaught + "\r\n" + key + value;
			}


			return errorsCaught;
		}



		/// <summary>
		/// Returns false with null outputs when either path is null, and false after a message box
		/// when either file fails to load. fromTo lists names of transFile missing or empty in
		/// transFileBaseName; toFrom lists the reverse plus repeated names in transFileBaseName.
		/// </summary>
		public static bool CompareXmlFiles( String transFile, String transFileBaseName, String LogFile, 
						 out SortedList fromTo, out SortedList toFrom, out String ErrorsCaught )
		{
			fromTo = null;
			toFrom = null;
			ErrorsCaught = null;

			if ( transFile == null )
				return false;
			if ( transFileBaseName == null )
				return false;

			string strMsgTrailer = "\r\n\r\n==================================\r\n\r\n";

			XmlDocument fromDoc;
			XmlDocument toDoc;

			try 
			{
				// check english first, we want to see what's missing
				fromDoc = new XmlDocument();
				toDoc = new XmlDocument();
			} 
			catch (Exception e) 
			{
				ErrorsCaught	 = ErrorsCaught + strMsgTrailer;
				ErrorsCaught	 = ErrorsCaught + "Could not open/load " + transFileBaseName + "\r\n";
				ErrorsCaught	 = ErrorsCaught + "\r\n" + e.Message + "\r\n";
				ErrorsCaught	 = ErrorsCaught + strMsgTrailer;
                System.Windows.Forms.MessageBox.Show(e.Message);

				return false;
			}			

			try { fromDoc.Load( transFile );} catch (Exception e) {
				ErrorsCaught	 = ErrorsCaught + strMsgTrailer;
				ErrorsCaught	 = ErrorsCaught + "Could not open/load " + transFileBaseName + "\r\n";
				ErrorsCaught	 = ErrorsCaught + "\r\n" + e.Message + "\r\n";
				ErrorsCaught	 = ErrorsCaught + strMsgTrailer;
				MessageBox.Show("Unable to load the XML document " + transFile + "\r\n" + e.Message, "Error Loading XML");

				return false;
			} 
			try { toDoc.Load( transFileBaseName ); } catch (Exception e) {
				ErrorsCaught	 = ErrorsCaught + strMsgTrailer;
				ErrorsCaught	 = ErrorsCaught + "Could not open/load " + transFileBaseName + "\r\n";
				ErrorsCaught	 = ErrorsCaught + "\r\n" + e.Message + "\r\n";
				ErrorsCaught	 = ErrorsCaught + strMsgTrailer;
				MessageBox.Show("Unable to load the XML document " + transFileBaseName + "\r\n" + e.Message, "Error Loading XML");
				return false;
			} 


			fromTo			= CompareXmlNodes( fromDoc, toDoc, false );
			toFrom			= CompareXmlNodes( toDoc, fromDoc, true );
			ErrorsCaught	= BuildErrorString( LogFile, fromTo, transFile ); // compare to check is base xml file matches translated xml file
			// The separator goes between the two reports only when the first is non-null; since
			// concatenating null adds nothing, two empty lists leave just the trailer.
			if ( ErrorsCaught != null ){
				ErrorsCaught	= ErrorsCaught + strMsgTrailer;
			}
			ErrorsCaught	= ErrorsCaught + BuildErrorString( LogFile, toFrom, transFileBaseName );
			ErrorsCaught	= ErrorsCaught + strMsgTrailer;

			// FileMode.Create replaces any existing log, and StreamWriter writes it as UTF-8.
			if ( LogFile != null ) 
			{
				try 
				{
					FileStream    outputFileStream		= new FileStream(LogFile, FileMode.Create, FileAccess.Write);

					StreamWriter  sw					= new StreamWriter( outputFileStream );
					sw.Write(ErrorsCaught);
					sw.Close();
				} 
				catch (Exception e) 
				{
					throw e;
				}
			}

			return true;
		}

		/// <summary>
		/// Matching is exact and case-sensitive, so "ja-jp" gets NoControl; a null lang throws
		/// inside the try and also yields NoControl.
		/// </summary>
		static public ImeMode GetImeMode( string lang ) 
		{
			try
			{
				if ( lang.Equals("ja") || lang.Equals("zh-CN") || lang.Equals("zh-CHS")
					|| lang.Equals("zh-CHT")|| lang.Equals("ja-JP") || lang.Equals("zh-HK") || lang.Equals("zh-MO") || lang.Equals("zh-SG") )
					return ImeMode.On;
				else if ( lang.Equals("ko") || lang.Equals("ko-KR") )
					return ImeMode.Alpha;
				else
					return ImeMode.NoControl;
			}
			catch (Exception)
			{
				return ImeMode.NoControl;
			}
		}



		/// <summary>
		/// The list is exactly the names GetImeMode maps to On or Alpha, so other cultures leave
		/// controls untouched rather than forcing NoControl.
		/// </summary>
		static public void ApplyImeMode( Control ctlForm )
		{
			if ( loc == null )
				getDB2Locale();

			String Locale = cultureName.Trim();
			if ( Locale.Equals("ja") || Locale.Equals("zh-CN") || Locale.Equals("zh-CHS")
				|| Locale.Equals("zh-CHT")|| Locale.Equals("ja-JP") || Locale.Equals("zh-HK") || Locale.Equals("zh-SG")
				|| Locale.Equals("zh-MO") || Locale.Equals("ko") || Locale.Equals("ko-KR") )
				setIMEForm( ctlForm, Locale );
		}            


		/// <summary>
		/// Walks depth-first, setting each child after its own subtree; a childless control is set
		/// by its parent's loop, and the control passed in is set only if it has children.
		/// </summary>
		static private void setIMEForm( Control ctlForm, String lang ) 
		{
			if ( null != ctlForm.Controls )
			{
				if ( ctlForm.Controls.Count>0 )
				{
					foreach ( Control subForm in ctlForm.Controls )
					{
						setIMEForm( subForm, lang );
						subForm.ImeMode = GetImeMode( lang );
					}
					ctlForm.ImeMode = GetImeMode( lang );
				}
			}
		}


		static public String GetEncoding() {
			// Always returns UTF-16
			if ( loc == null )
				getDB2Locale();

			String locale = cultureName.Trim();
			return "UTF-16";
		}


		/// <summary>
		/// lang always receives the trimmed culture name, even on false; only the listed Chinese,
		/// Korean and "ja-JP" names return true, so plain "ja" does not.
		/// </summary>
		static public bool TryGetLanguageCode(out String lang) 
		{
			if (loc == null)
				getDB2Locale();

			String locale = cultureName.Trim();
			lang = locale;
			if (
				   locale.Equals("zh-CHT")
				|| locale.Equals("zh-SG")
				|| locale.Equals("zh-CN")
				|| locale.Equals("zh-HK")
				|| locale.Equals("zh-CHS")
				|| locale.Equals("ko")

				|| locale.Equals("zh-TW")
				|| locale.Equals("zh-MO")
				|| locale.Equals("ja-JP")
				|| locale.Equals("ko-KR")
			)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Yields &lt;?xml version="1.0" encoding="UTF-16" ?&gt; given GetEncoding's fixed result.
		/// </summary>
		static public String GetXmlDeclaration() 
		{
			return ("<?xml version=\"1.0\" encoding=\"" + GetEncoding() + "\" ?>");
		}


		static public void SetEncodingName(String currentPath)
		{
			s_db2Path = currentPath;
		}
		static public void SetOutputPath(String currentPath)
		{
			s_errorFile = currentPath;
		}
	}
}
