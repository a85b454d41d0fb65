using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vc2cs
{
	// The COM interfaces by which the native DB2 add-in calls the helpers of this assembly, and by
	// which the helpers call back into it. They came from the native add-in's type libraries, which
	// are not in this tree; each is taken from the class that implements it (or, for the callback
	// interfaces, from the calls the helpers make), with the members the native side calls.

	/// <summary>
	/// Launches the DB2 tools and answers the shared requests of the native add-in (CommandHelper).
	/// </summary>
	public interface ICommandHelper2
	{
		void ShowDevCenter();
		void ShowControlCenter();
		void ShowReplicationCenter();
		void ShowCommandCenter();
		void ShowTaskCenter();
		void ShowHealthCenter();
		void ShowJournalCenter();
		void ShowInfoCenter();
		void ShowLicenseCenter();
		void ShowODS();
		void ShowODA();
		void ShowIDA();
		void ShowQueryTuner();
		void SelectConnection(string initialConnectionName, out string selectedConnectionName);
		void CollectGarbage();
		void GetOptionsFileName(out string fileNameOut);
		void GetOptionsFileXML(out string xmlOut);
		void SetOptionsFileXML(string xmlIn);
		void IsAddinAvailable(out bool val);
		void GetXMLEncoding(out string valOut);
		void MyChooseFont(string fontNameIn, float fontSizeIn, out string fontNameOut, out float fontSizeOut);
		void ConvertConnectionXML(string versionOld, string versionNew, string xmlIn, out string xmlOut);
		void GetModelXML(string connName, out string xmlOut);
		void RunParameterValueDialog(string connName, string xmlIn, out string xmlOut, out int iOutRC);
		void FormatModelIdentifier(string valIn, out string valOut);
		void ParseUserIdentifier(string valIn, out string valOut);
		void GetQuotedNameForObject(string valIn, out string valOut);
		bool IsProviderInstalled(string invariantName);
		void ForceCacheSave();
		void ConnectionIsOpenAndSupportsThisScriptType(IBM.Data.Tools.db2vstrt.IServiceProvider ssp, string connectionName,
			string scriptType, out bool isOpen, out bool isSupported);
	}

	/// <summary>
	/// Runs scripts and installs assemblies on a server for the native DB2 project (TaskHelper).
	/// </summary>
	public interface ITaskHelper3
	{
		bool GetCompletionCode(out int completionCode);
		bool GetOutputMessages(out string outputMessages);
		bool setTaskExecutionListener([In][MarshalAs(UnmanagedType.Interface)] ITaskExecutionListener listener);
		[return: MarshalAs(UnmanagedType.Interface)]
		ITaskExecutionListener getTaskExecutionListener();
		bool GetConnXML(string connName, out string connXML);
		bool ExecuteTask(string connInfoXML, string scriptText, string configText, string xmlInfo, string taskTitle,
			out int completionCode, out string outputMessages);
		bool ExecuteTaskAsync(string connInfoXML, string scriptText, string configText, string xmlInfo, string taskTitle,
			out string taskGuidString);
		bool InstallCLRAssembly(string bConnInfoXML, string bSourceFile, string bTargetDir, string bAssemblyName,
			out string pbOutputGuidString, out string pbOutputExternalName, out int piOutputResultCode, out string pbOutputResultToken);
		bool HasTaskCompleted();
	}

	/// <summary>
	/// Told of a running task's messages and of its end, by the guid of the task.
	/// </summary>
	public interface ITaskExecutionListener
	{
		void taskMessageAdded(string taskGuid, string message);
		void taskCompleted(string taskGuid, int completionCode);
	}

	/// <summary>
	/// Runs the table, view, trigger and index wizards in script mode (GeneralWizHelper).
	/// </summary>
	public interface IGeneralWizHelper
	{
		void RunNewTableScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC);
		void RunNewViewScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC);
		void RunNewTriggerScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC);
		void RunNewIndexScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC);
	}

	/// <summary>
	/// Runs the SQL procedure wizard (SPWizHelper).
	/// </summary>
	public interface ISPWizHelper
	{
		void RunWizard(string connName, string xmlFileName, string sourceFileName, out int outRC);
		void RunWizard2(string connName, out string xml, out string code, out int outRC);
	}

	/// <summary>
	/// Runs the user-defined function wizard (UDFWizHelper).
	/// </summary>
	public interface IUDFWizHelper
	{
		void RunWizard(string connName, string xmlFileName, string sourceFileName, out int outRC);
		void RunWizard2(string connName, out string xml, out string code, out int outRC);
	}

	/// <summary>
	/// Runs the CLR procedure wizard, to create or modify a procedure script (SPClassWizHelper).
	/// </summary>
	public interface ISPClassWizHelper
	{
		void RunWizard(string connName, string xmlFileName, string sourceFileName, out int outRC);
		void RunCSProcClassWizard(string inXMLInfo, out string outXMLSettings, out int outRC);
		void RunProcedureScriptWizard(string solFullPath, string clrProjDir, string clrProjFile, string clrProjExt,
			string db2ProjDir, string db2ProjectName, string db2ProjExt, string db2ConnInfo,
			out string outXMLSettings, out string outDB2Script, out int outRC);
		void RunProcedureScriptWizardAdv(string solFullPath, string clrProjDir, string clrProjFile, string clrProjExt,
			string db2ProjDir, string db2ProjectName, string db2ProjExt, string db2ConnInfo,
			out string outXMLSettings, out string outDB2Script, out int outRC);
		void ModifyProcedureScriptWizard(string oldXML, out string newXML, out string newSource, out int outRC);
		void ModifyProcedureScriptWizardAdv(string oldXML, out string newXML, out string newSource, out int outRC);
	}

	/// <summary>
	/// Hands out the process-wide catalog (ServerCatalogAccessor).
	/// </summary>
	public interface IServerCatalogAccessor
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		ICatalog getCatalogInstance();
	}

	/// <summary>
	/// The catalog of the connections and their objects, and the listeners told when it changes
	/// (ServerCatalogHelper).
	/// </summary>
	public interface ICatalog
	{
		void addCatalogListener(ICatalogListener listener);
		void removeCatalogListener(ICatalogListener listener);
		string getCatalog();
		void catalogChanged(string newCatalog);
	}

	/// <summary>
	/// Told of the new catalog when it changes.
	/// </summary>
	public interface ICatalogListener
	{
		void catalogChanged(string newCatalog);
	}

	/// <summary>
	/// Loads a string of the add-in's message file by its key (LoadStringHelper).
	/// </summary>
	public interface ILoadStringHelper
	{
		bool DoLoadString(string stringRef, out string outInfo);
	}
}
