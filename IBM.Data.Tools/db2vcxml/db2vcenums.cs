/*
 * Declares plain enums of names for user settings, UI elements, routine kinds, database object
 * kinds and Options390 keys. No member has an explicit value, so each one's number is its
 * zero-based position. The types hold no state and no methods, so only the member names and their
 * order matter.
 */
using System;

namespace IBM.Data.Tools.db2vcxml
{
    [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum UserSettings
    {
        #region perl2cs: StatementSeparator
        /// <summary>
        /// STATEMENTSEP and StatementSeparator are two distinct members, 0 and 1, so a check for
        /// one never matches the other.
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
        /// <summary>
        /// name and type also appear in UserUIElem, but with other numbers (here 11 and 12, there 4
        /// and 9), so only their names line up across the two enums.
        /// </summary>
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
        // Names the callers use as keys beside the ones above.
        objectpiperpname,
        objectspiperpname,
        objecttitlepiperpname,
        optionrpname,
        OPTIONS,
        PROFILEDETAILS,
        valuetitlepiperpname
    }

	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public enum UserUIElem
	{
		/// <summary>
		/// UserUI is 0, so it is the default of an unassigned UserUIElem field.
		/// </summary>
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
		/// <summary>
		/// NA is 25 and stays distinct from NONE, which is 0.
		/// </summary>
		NA,
		// Names the callers use beside the ones above.
		UDT
	};

	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
	public enum Options390
	{
		/// <summary>
		/// OS390OPTIONS is 0, so an unset Options390 is OS390OPTIONS rather than NONE, which sits
		/// at 38 because it follows the members declared above it.
		/// </summary>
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
		SELECTED_BUILT_UTILITY,
		// Names the callers use as keys beside the ones above.
		BIND,
		BOPTS,
		BUILD_UTILITY,
		BUILDOWNER,
		BUILDUTILITY,
		COL_OBJECT_OWNER,
		COLLID,
		COLUMNS_ALWAYS_ADDED,
		COLUMNS_TB_CREATED,
		COLUMNS_TS_CREATED,
		COLUMNS_USED_IN_PK,
		COLUMNS_USED_IN_UIX,
		COMPILE,
		COMPILEOPTOPTS,
		COMPILEROPTS,
		CONTAINER,
		COPTS,
		CREATOR,
		EXTERNAL_OPTIONS,
		EXTSEC,
		FAILED_SQL,
		FORMALIZER,
		LINK,
		LINKAGEOPTS,
		LOPTS,
		NONE,
		OBJECT_OWNER,
		OMIT_AUXILIARY_OBJECTS,
		OPTION_SET,
		OPTIONS390,
		OPTIONS_FILE,
		OptionsOs390,
		PARTITION_QUALIFIER,
		PRECOMPILE,
		PRECOMPILEOPTS,
		PRELINK,
		PREOPTS,
		PropBIND_OPTIONS,
		PropCOMPILE_OPTIONS,
		PropLINK_OPTIONS,
		PropOPT390,
		PropPATH_LANG_RTS_LIB,
		PropRES401_OPTIONS,
		PropREUSABLE_DSNTPSMP,
		RUN_OPTIONS,
		RUNOPTS,
		RUNTIMEROPTS,
		SCHEMA,
		SCHEMA_QUALIFIER,
		SEARCH_QUAL,
		SECONDARY_FORMALIZER,
		SP_Specific_Description,
		SQLX_SQLFORMAT,
		STAYRESIDENT,
		SYSPROC,
		WLMENV
	};
}
