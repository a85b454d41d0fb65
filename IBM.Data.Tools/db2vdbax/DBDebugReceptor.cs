/*
 * Holds the settings for one run of a routine, a routine debug session, or a table fetch, plus
 * enums for parameter kinds, commit or rollback choices, build options and script keywords. The
 * three settings classes only store values: constructors copy their arguments into fields, and the
 * properties read and write them with no checks, so nulls and out-of-range numbers pass through
 * unchanged. Parms lists are held by reference, so changes the caller makes to its list afterwards
 * show up here. RuntimeSettingsTable either takes its row limit from the caller or reads it from
 * UserSettingsUtil.getMaxRows.
 */
using System.Collections;
using System.Reflection;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.DB2;
 
namespace IBM.Data.Tools.db2vdbax
{
   #region Classes
   public class RuntimeSettingsRoutine
    {
        #region Members
        private string preExecScript;
        private string postExecScript;
        /// <summary>
        /// Untyped list of parameters, stored as the same instance the caller passed in.
        /// </summary>
        private System.Collections.ArrayList parms;
        private DbCommitRollback commitRollback;
        #endregion
        #region Construction
        public RuntimeSettingsRoutine(string preExecScript, string postExecScript, ArrayList parms, DbCommitRollback commitRollback)
        {
            this.preExecScript = preExecScript;
            this.postExecScript = postExecScript;
            this.parms = parms;
            this.commitRollback = commitRollback;
        }

        #endregion

        #region Properties

        public string PreExecScript
        {
            get { return preExecScript; }
            set { preExecScript = value; }
        }

        public string PostExecScript
        {
            get { return postExecScript; }
            set { postExecScript = value; }
        }

        public System.Collections.ArrayList Parms
        {
            get { return parms; }
            set { parms = value; }
        }

		public DbCommitRollback CommitRollback 
		{
			get { return commitRollback; }
			set { commitRollback = value; }
		}

        #endregion
    }
 
   /// <summary>
   /// Unlike RuntimeSettingsRoutine, this class has no pre- or post-execution scripts and carries a
   /// session ID instead.
   /// </summary>
   public class RuntimeSettingsRoutineDbg
    {
        #region Members
        private System.Collections.ArrayList parms;
        private DbCommitRollback commitRollback;
        /// <summary>
        /// Stored as given; the constructor accepts null or an empty string.
        /// </summary>
        private string sessionID;
        #endregion
        #region Construction
        public RuntimeSettingsRoutineDbg(string sessionID, ArrayList parms, DbCommitRollback commitRollback)
        {
            this.sessionID = sessionID;
            this.parms = parms;
            this.commitRollback = commitRollback;
        }

        #endregion

        #region Properties

		public DbCommitRollback CommitRollback 
		{
			get { return commitRollback; }
			set { commitRollback = value; }
		}

        public string SessionID
        {
            get { return sessionID; }
            set { sessionID = value; }
        }

        public System.Collections.ArrayList Parms
        {
            get { return parms; }
            set { parms = value; }
        }

        #endregion
    }

    public class RuntimeSettingsTable
    {
        #region Members
        private int maxRows;
        private DbCommitRollback commitRollback;
        /// <summary>
        /// Both constructors end with this field holding an empty list, and Columns has no setter,
        /// so callers add columns through the returned reference.
        /// </summary>
        private System.Collections.ArrayList columnsList = new System.Collections.ArrayList();
        #endregion

        #region Construction

        /// <summary>
        /// The row limit is stored without a range check, so zero or a negative value is kept as
        /// passed.
        /// </summary>
        public RuntimeSettingsTable(int maxRows, DbCommitRollback commitRollback)
        {
            this.maxRows = maxRows;
            this.commitRollback = commitRollback;
        }

        public RuntimeSettingsTable(DbCommitRollback commitRollback)
        {
            columnsList = new System.Collections.ArrayList();
            // The row limit is written through the out parameter of getMaxRows instead of being
            // passed in by the caller.
            UserSettingsUtil.getMaxRows(out maxRows);
            this.commitRollback = commitRollback;
        }

        #endregion

        #region Properties

        public DbCommitRollback CommitRollback
        {
            get { return commitRollback; }
            set { commitRollback = value; }
        }


        public int MaxRows
        {
            get { return maxRows; }
            set { maxRows = value; }
        }

        public System.Collections.ArrayList Columns
        {
            get { return columnsList; }
        }
        #endregion
    }
   #endregion   

   #region Enums

    /// <summary>
    /// The default value of this enum is RESULTSET, because it is the first member and so equals 0.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum RoutineConstant
    {
        RESULTSET,
        OUTPUT,
        RETURN,
        INPUT
    };

    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum DbDataSetFormat
    {
        COLUMN
    };

    /// <summary>
    /// NONE is the zero value, so a default or uninitialised DbCommitRollback means neither commit
    /// nor rollback.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum DbCommitRollback
    {
        NONE,
        Commit,
        Rollback
    };

    /// <summary>
    /// NONE is the zero value and is the default. The other five members are build actions.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum SPBuildOptions
    {
        NONE,
        BUILD,
        REBUILD,
        DESTROY,
        QUERYLEVEL,
        BUILD_DEBUG
    };

    /// <summary>
    /// The members mix SQL verbs, routine object kinds and script option names, and they keep their
    /// declared spelling and case.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
    public enum SqlStatement
    {
        INSERT,
        UPDATE,
        DELETE,
        CREATE,
        DROP,
        SPECIFIC,
        PROCEDURE,
        FUNCTION,
        SQL,
        SQLROWSAFFECTED,
        ScriptOptions,
        errors,
        displayGrid,
        platform390,
        platformLUW,
        on,
        off,
        statementSeparator,
        installAssembly,
        sourceFile,
        targetFile,
        clrID,
        targetDirectory,
        regionStart,
        regionEnd,
        type,
        guid,
        WLMRefresh
    }
   #endregion
 
}
