/*
 * Keeps one process-wide AddinHelper and forwards add-in requests to it. The base class is a
 * do-nothing default whose virtual methods return empty strings, zero codes or null. A caller
 * installs a subclass through SetGlobalAddinHelper; until then GetAddinObject returns null.
 */
using System;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui
{
	public class AddinHelper
	{
		/// <summary>
		/// Shared by every caller. It stays null until SetGlobalAddinHelper runs, and each later
		/// call replaces the earlier helper.
		/// </summary>
		public static AddinHelper g_AddinHelper;
		
		[Obsolete("Depends on IBM Explorer")]
		public static void SetGlobalAddinHelper(AddinHelper helper)
		{
			g_AddinHelper = helper;
		}
		
		[Obsolete("Depends on IBM Explorer")]
		public static AddinHelper GetGlobalAddinHelper()
		{
			return g_AddinHelper;
		}

		[Obsolete("Depends on IBM Explorer")]
		public static Object GetAddinObject()
		{
			// With no helper installed, callers get null instead of a NullReferenceException.
			if( g_AddinHelper == null )
			{
				return null;
			}
			return g_AddinHelper.GetAddinObjectInstance();
		}
		
		[Obsolete("Depends on IBM Explorer")]
		public AddinHelper()
		{
		}

		[Obsolete("Depends on IBM Explorer")]
		public virtual Object GetAddinObjectInstance()
		{
			return null;
		}

		[Obsolete("Depends on IBM Explorer")]
		public virtual void SelectConnection( string xmlIn, bool requireSelection, out string xmlOut)
		{
			xmlOut = "";
		}
        
		[Obsolete("Depends on IBM Explorer")]
		public virtual void InstallCLRAssembly(
            string assemblyFile,
            string targetDir,
            string connName,
            out int outRC, out string outMsg)
		{
			// Zero and an empty message are the default result; a subclass supplies real codes.
			outRC = 0;
			outMsg = "";
		}

		[Obsolete("Depends on IBM Explorer")]
		public virtual void InstallCLRAssemblyXML(string assemblyFile, string targetDir,
			string connXML, out int outRC, out string outMsg)
		{
			outRC = 0;
			outMsg = "";
		}

		[Obsolete("Depends on IBM Explorer")]
		public virtual void GetModelXML(string connName, out string xmlOut)
		{
			xmlOut = "";
		}

		[Obsolete("Depends on IBM Explorer")]
		public virtual void RunParameterValueDialog(string connName, string xmlIn, out string xmlOut, out int iOutRC)
		{
			xmlOut = "";
			iOutRC = 0;
		}
		
	
		[Obsolete("Depends on IBM Explorer")]
		public virtual void ForceCacheSave()
		{
		}
		
		[Obsolete("Depends on IBM Explorer")]
		public virtual void OpenItemViaDTE(string projectName, string fileName)
		{
		}
	}
}
