using System;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Renaming is excluded so member names stay as written; the names are likely read or written
    /// as text keys, and a renamed member would no longer match stored settings.
    /// </summary>
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum UserSettings
    {
        #region perl2cs: StatementSeparator
        /// <summary>
        /// Both spellings of the statement separator key are kept, so either form can be looked up.
        /// </summary>
        STATEMENTSEP,
        StatementSeparator,
        #endregion perl2cs: StatementSeparator

        Installation,
        userOptions,
        Section,
        node,
        Setting,
        description,
        DBAccess,
        Editor,
        val,
        name,
        type,

        FontName,
        FontSize,

        Environment,
        MaxRows,

        CodeGen,

        UsePrimaryKeys,
        Settings390,
        BuildUtility,
        WLMEnv,
        PrefetchCache,
        Timeout,
        ConnectTimeout,
        MaxRowsToRetrieve,
        SaveUserInfo,
        CommitAfterRoutineRun,
        TableTypeFilter,

        // Attributes of the option pages' layout whose values are NLS ids (ExtensionUtil).
        objectpiperpname,
        objectspiperpname,
        objecttitlepiperpname,
        valuetitlepiperpname,
        optionrpname,
    }

	/// <summary>
	/// Members match element and attribute names in the tree and menu layout, so the spelling,
	/// including seperator, must stay as is.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public enum UserUIElem
	{
		UserUI,
		DataConnections,
		action,
		assemblyName,
		name,
		menu,
		ID,
		Folder,
		weight,
		type,
		shortcut,
		seperator,
		propertiesObject,
		current,
		enableMenu,
		validate,
		initMethod,
		displayName,
		treeNodeObject,
		maxPreloadLevel,
		loadMethod,
		dragDropHandler,
		labelEditHandler,
		nodeClickHandler
	};

	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public enum RoutineType { NONE, SP, UDF };

	/// <summary>
	/// Underlying values follow declaration order, so new kinds go before NA or at the end, never
	/// between existing members.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public enum ObjectType
	{
		NONE,
		TABLE,
		VIEW,
		TRIGGER,
		INDEX,
		SP,
		UDF,
		SCHEMA,
		TABLEUDF,
		SCALARUDF,
		TABLESPACE,
		CONNECTION,
		DATA_ADAPTER,
		WEB_SERVICE,
		CONSTRAINT,
		FOREIGNKEY,
		PRIMARYKEY,
		UNIQUEKEY,
		PRIVILEGETABLE,
		PRIVILEGEROUTINE,
		PRIVILEGEUSER,
		PRIVILEGEGROUP,
		PRIVILEGEVIEW,
		XmlSchema,
		XmlSchemaComponent,
		NA
	};

	/// <summary>
	/// Keys for mainframe build and runtime options; the names must stay unchanged.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public enum Options390
	{
		OS390OPTIONS,
		RUNTIMEOPTIONS,
		WLM_ENVIRONMENT,
		STAY_RESIDENT,
		EXTERNAL_SECURITY,
		BUILD_OWNER,
		PRECOMPILE_OPTIONS,
		COMPILE_OPTIONS,
		PRELINK_OPTIONS,
		LINK_OPTIONS,
		BIND_OPTIONS,
		COLLECTION_ID,
		SELECTED_BUILT_UTILITY
	};
}
