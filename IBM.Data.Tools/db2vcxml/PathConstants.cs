/*
 * Collects fixed names for per-user files and folders, server platform strings, add-in display
 * names, and a few numeric and encoding values. The file names cover the user cache, passwords and
 * user options files, with paired backup names for the first two. Nothing is computed here; every
 * member is a compile-time constant.
 */
using System;

using System.Security.Principal;

namespace IBM.Data.Tools.db2vcxml
{
	/// <summary>
	/// Constants
	/// </summary>
	public class PathConstants
	{
		public const string DocumentsAndSettingsFolder      ="Documents and Settings";
		public const string IbmFolder                  = "IBM";
		public const string UserCacheFile            ="userCache.xml";
		public const string PasswordsFile            ="passwords.txt";
		public const string UserCacheBackupFile      ="userCacheBackup.xml";
		public const string PasswordsBackupFile      ="passwordsBackup.txt";
		public const string ServerFilesFolder		 = "server_files";
		public const string Vsnet2005Folder            ="vsnet2005";	
        public const string VsnetFolder                ="vsnet";
        public const string Vs2005Folder               ="vs2005";
		public const string Db2Folder                  ="Db2";		
		public const string ApplicationDataFolder                  = "Application Data";		
		public const string Db2NtPlatform             = "DB2/NT";
		public const string Db2Platform           = "DB2";
		public const string Db2AixPlatform            = "DB2/6000";
		public const string Db2LinuxPlatform           = "DB2/LINUX";
		public const string Db2SunPlatform         = "DB2/SUN";
		public const string Db2HpuxPlatform              = "DB2/HPUX";
		public const string Db2As400Platform           = "DB2AS400";		
		public const string VersionTwoSuffix               = "2";
		public const string UserOptionsFile          = "userOptions.xml";
		public const string DevelopmentAddInName             ="IBM DB2 Development Add-In";
		public const string ToolBarName              ="IBM DB2 ToolBar";
		public const string ToolsSettingsName        ="IBM DB2 Tools Settings";
		public const string UserCacheName                ="IBM DB2 User Cache";
		/// <summary>
		/// UserCacheBase and UserOptionsBase are the stems of UserCacheFile and UserOptionsFile
		/// without the .xml extension.
		/// </summary>
		public const string UserCacheBase     ="userCache";
		public const string UserOptionsBase   ="userOptions";
		public const string EnglishLocale      = "EN";
		/// <summary>
		/// DefaultLimit and NoValue are the only integer members. NoValue is negative, so it lies
		/// outside any count or zero-based index.
		/// </summary>
		public const int    DefaultLimit   = 30;
		public const int    NoValue   = -1;
		public const string AddinsRegFile         = "AddinsReg.xml";
		public const string SystemCacheFile          = "systemcache.xml";
		public const string ToolsFolder	         = "tools";
		public const string NlsPrefix = "NLS:";
		/// <summary>
		/// Several schema names are held in one string, separated by single spaces. A reader must
		/// split it, for example on Delimiters.SpaceSeparator, before comparing a single schema
		/// name.
		/// </summary>
		public const string SystemSchemas = "SYSIBM SYSCAT SYSSTAT SYSPROC SYSFUN SYSROUTINE XUDFS SQLJ";
		/// <summary>
		/// ISO-8859-1 is the standard Latin-1 encoding name, as accepted by Encoding.GetEncoding.
		/// </summary>
		public const string Latin1Encoding        = "ISO-8859-1";
        public const string DataConnectionsName      = "DB2 Data Connections";
        public const string Db2VersionName       = "DB2 Version 8.2";	
	}
}
