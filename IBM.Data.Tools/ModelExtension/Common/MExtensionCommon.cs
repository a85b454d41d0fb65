using System;
using System.Xml.XPath;
using EnvDTE;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.ModelExtension.Common;
using IBM.Data.Tools.Utilities.Common;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace IBM.Data.Tools.ModelExtension.Common
{
	/// <summary>
	/// This provides information about the model extensions.
	/// </summary>
	public class MExtensionCommon
	{
		public MExtensionCommon()
		{
		}
		#region Constants
		/// <summary>
		/// Constant used for cleaning up command ids.
		/// </summary>
		public const string CmdIBM = "cmdIBM";
		#endregion Constants


		/// <summary>
		/// Converts a command id to a generic string that is used to store commandids in the ModelDesignerInfo.
		/// </summary>
		/// <param name="cmdID">Command Id.</param>
		/// <returns>String form of id.</returns>
		public static string CommandIDToString(int cmdID)
		{
			// Undefined ids give a null name, which is returned as is.
			string cmd = Enum.GetName(Type.GetType(typeof(ModelFeature).ToString()), (ModelFeature)cmdID);
			if (cmd != null && cmd.Length > 0 && cmd.StartsWith(CmdIBM))
			{
				//remove the cmdID but retain the unique id at the end.
				cmd = cmd.Substring(6, cmd.Length - 6);
			}
			return cmd;
		}

		/// <summary>
		/// Converts a command id to a generic string that is used to store commandids in the ModelDesignerInfo.
		/// </summary>
		/// <param name="cmdIDStr">Command Id.</param>
		/// <returns>String form of id.</returns>
		public static string CommandIDToString(string cmdIDStr)
		{
			string cmd = null;
			// Keys missing from the manager's list leave cmd null and return null.
			MExtensionDesignManager.GetManager().MenuStringIDList.TryGetValue(cmdIDStr, out cmd);
			if (cmd != null && cmd.Length > 0 && cmd.StartsWith(CmdIBM))
			{
				//remove the cmdID but retain the unique id at the end.
				cmd = cmd.Substring(6, cmd.Length - 6);
			}
			return cmd;
		}


		/// <summary>
		/// Converts a command id to a generic string that is used to store commandids in the ModelDesignerInfo.
		/// </summary>
		/// <param name="cmdID">Command Id.</param>
		/// <returns>String form of id.</returns>
		public static string CommandIDToString(int cmdID, Type enumType)
		{
			string cmd = Enum.GetName(enumType, cmdID);
			// Enum.GetName returns null for an undefined value, which is returned as is.
			if (cmd != null && cmd.StartsWith(CmdIBM))
			{
				//remove the cmdID but retain the unique id at the end.
				cmd = cmd.Substring(6, cmd.Length - 6);
			}
			return cmd;
		}

		/// <summary>
		/// Converts the string form of a command id to its integer value.
		/// </summary>
		/// <param name="commandID">Command Id.</param>
		/// <returns>Integer form of id.</returns>
		public static int StringToCommandIDInt(string commandID, Type enumType)
		{
			int intid = -1;
			#region Args check
			//args check
			if (enumType != null)
			{
				// Enum.Parse is case-sensitive here and throws for unknown names or a null string;
				// -1 is returned only when enumType is null.
				object commandid = Enum.Parse(enumType, commandID);
				intid = Convert.ToInt32(commandid);
			}
			#endregion Args check
			return intid;
		}

		/// <summary>
		/// Converts the string form of a command id to its integer value.
		/// </summary>
		/// <param name="commandID">Command Id.</param>
		/// <returns>Integer form of id.</returns>
		public static int StringToCommandIDInt(string commandID)
		{
			int intid = -1;
			#region Args check
			//args check
			Type commandEnumType = Type.GetType("IBM.Data.Tools.ModelExtension.Common.ModelFeature");
			if (commandEnumType != null)
			{
				object commandid = Enum.Parse(commandEnumType, commandID);
				intid = Convert.ToInt32(commandid);
			}
			#endregion Args check
			return intid;
		}

		/// <summary>
		/// Converts the string form of a model feature to its ModelFeature value.
		/// </summary>
		/// <param name="modelFeatureStr">Model feature name.</param>
		/// <returns>Model feature.</returns>
		public static ModelFeature StringToModelFeature(string modelFeatureStr)
		{
			int intid = -1;
			#region Args check
			//args check
			Type commandEnumType = Type.GetType("IBM.Data.Tools.ModelExtension.Common.ModelFeature");
			if (commandEnumType != null)
			{
				object commandid = Enum.Parse(commandEnumType, modelFeatureStr);
				intid = Convert.ToInt32(commandid);
			}
			#endregion Args check
			// When the type does not resolve, the result is -1 cast to ModelFeature, which may not
			// be a defined member.
			return (ModelFeature)intid;
		}
	}
}
