/*
 * Finds and creates the per-user files of the tools. Everything lives under the user's
 * application data folder (APPDATA, else USERPROFILE\Application Data, else
 * SystemDrive\Documents and Settings\USERNAME\Application Data) in IBM\vsnet2005: the user cache
 * userCache.xml, the user options userOptions.xml and, per connection, server_files\<name> with
 * one folder per object type for the scripts and routine sources written there. The registration
 * template AddinsReg.xml sits in tools\vsnet two levels above the installed assemblies.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
	public class FileUtil
	{
		/// <summary>
		/// The user's application data folder, or null when none of the variables is set.
		/// </summary>
		public static string getAppDataLocation()
		{
			string location = Environment.GetEnvironmentVariable(CacheLocation.APPDATA.ToString());
			if (location == null || location.Length == 0)
			{
				location = Environment.GetEnvironmentVariable(CacheLocation.USERPROFILE.ToString());
				if (location != null && location.Length != 0)
				{
					location = location + "\\" + PathConstants.ApplicationDataFolder;
				}
				else
				{
					location = Environment.GetEnvironmentVariable(CacheLocation.SystemDrive.ToString());
					if (location != null && location.Length != 0)
					{
						location = location + "\\" + PathConstants.DocumentsAndSettingsFolder + "\\" +
							Environment.GetEnvironmentVariable(CacheLocation.USERNAME.ToString()) + "\\" +
							PathConstants.ApplicationDataFolder;
					}
				}
			}
			if (location == null || location.Length == 0)
				return null;
			return location;
		}

		/// <summary>
		/// The user cache file (cacheFile true) or the folder that holds it and the user options.
		/// </summary>
		public static string getDefaultCacheLocation(bool cacheFile)
		{
			string location = getAppDataLocation();
			if (location == null)
				return null;
			location = location + "\\" + PathConstants.IbmFolder + "\\" + PathConstants.Vsnet2005Folder;
			if (cacheFile)
				location = location + "\\" + PathConstants.UserCacheFile;
			return location;
		}

		public static string getDefaultUserSettingsFile()
		{
			string location = getDefaultCacheLocation(false);
			if (location == null)
				return null;
			return location + "\\" + PathConstants.UserOptionsFile;
		}

		/// <summary>
		/// The registration template (regFile true) or its folder: tools\vsnet two levels above the
		/// folder of the installed assemblies, where ExtensionUtil.ToolsRegFileLocation finds it.
		/// </summary>
		public static string getDefaultRegFileLocation(bool regFile)
		{
			string location = Path.GetDirectoryName(Path.GetDirectoryName(typeof(FileUtil).Assembly.Location));
			if (location == null || location.Length == 0)
				return null;
			location = location + "\\..\\" + PathConstants.ToolsFolder + "\\" + PathConstants.VsnetFolder;
			if (regFile)
				location = location + "\\" + PathConstants.AddinsRegFile;
			return location;
		}

		/// <summary>
		/// Creates the cache folder and, for routine sources, server_files and the connection's
		/// folder below it. False when there is no application data folder.
		/// </summary>
		public static bool createCacheLocation(bool isRoutineSourceLocation, string connName)
		{
			string location = getDefaultCacheLocation(false);
			if (location == null)
				return false;
			if (!Directory.Exists(location))
				Directory.CreateDirectory(location);
			if (isRoutineSourceLocation)
			{
				location = location + "\\" + PathConstants.ServerFilesFolder;
				if (!Directory.Exists(location))
					Directory.CreateDirectory(location);
				if (connName != null && connName.Length != 0)
				{
					string folder = connName;
					fixNameToFileFriendly(ref folder);
					location = location + "\\" + folder;
					if (!Directory.Exists(location))
						Directory.CreateDirectory(location);
				}
			}
			return true;
		}

		/// <summary>
		/// Replaces each character a file name cannot hold with an underscore.
		/// </summary>
		public static void fixNameToFileFriendly(ref string name)
		{
			if (name == null)
				return;
			StringBuilder sb = new StringBuilder(name);
			for (int i = 0; i < sb.Length; i++)
			{
				if ("\\/:*?\"<>|".IndexOf(sb[i]) >= 0 || Char.IsControl(sb[i]))
					sb[i] = '_';
			}
			name = sb.ToString();
		}

		/// <summary>
		/// Replaces each character that is no letter, digit or underscore with an underscore, so
		/// the name serves for generated files and code alike.
		/// </summary>
		public static void fixNameToFileFriendlyCodeGen(ref string name)
		{
			if (name == null)
				return;
			StringBuilder sb = new StringBuilder(name);
			for (int i = 0; i < sb.Length; i++)
			{
				if (!Char.IsLetterOrDigit(sb[i]) && sb[i] != '_')
					sb[i] = '_';
			}
			name = sb.ToString();
		}

		public static void createUniqueFile(string folder, ObjectType objectType, string extension, out FileStream fileStream)
		{
			createUniqueFile(folder, objectType, extension, "", out fileStream);
		}

		/// <summary>
		/// Creates a new file in folder named after the object type with the first free number
		/// and the suffix, e.g. TABLE1_tmp.ibmdbtbl; an empty extension leaves the name without
		/// one. fileStream is the open file, or null when none could be created.
		/// </summary>
		public static void createUniqueFile(string folder, ObjectType objectType, string extension, string suffix, out FileStream fileStream)
		{
			fileStream = null;
			string ext = (extension != null && extension.Length != 0) ? "." + extension : "";
			int i = 1;
			while (File.Exists(folder + "\\" + objectType.ToString() + i + suffix + ext))
				i++;
			fileStream = createNewFile(folder + "\\" + objectType.ToString() + i + suffix + ext);
		}

		/// <summary>
		/// Creates a new routine source file in folder: name.extension, else name_uniqueName.extension,
		/// else name_uniqueName followed by the first free number. Both names are made file
		/// friendly first. fileStream is null when no file could be created.
		/// </summary>
		public static void createUniqueFileRoutine(string folder, string name, string uniqueName, string extension, out FileStream fileStream)
		{
			fileStream = null;
			string ext = (extension != null && extension.Length != 0) ? "." + extension : "";
			fixNameToFileFriendly(ref name);
			fixNameToFileFriendly(ref uniqueName);
			string file = folder + "\\" + name + ext;
			string baseName = folder + "\\" + name + "_" + uniqueName;
			if (File.Exists(file))
				file = baseName + ext;
			for (int i = 1; File.Exists(file); i++)
				file = baseName + i + ext;
			fileStream = createNewFile(file);
		}

		/// <summary>
		/// Tells whether fileName exists and whether it is in an older layout: one that cannot be
		/// read or holds no rootName element.
		/// </summary>
		public static bool olderFileExists(string fileName, string rootName, out bool isOlder)
		{
			isOlder = false;
			if (fileName == null || !File.Exists(fileName))
				return false;
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.Load(fileName);
				isOlder = doc.GetElementsByTagName(rootName).Count == 0;
			}
			catch (XmlException)
			{
				isOlder = true;
			}
			return true;
		}

		private static FileStream createNewFile(string file)
		{
			try
			{
				return new FileStream(file, FileMode.CreateNew, FileAccess.Write);
			}
			catch (IOException)
			{
				return null;
			}
		}
	}
}
