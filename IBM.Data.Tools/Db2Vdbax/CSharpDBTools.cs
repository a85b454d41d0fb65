/*
 * Plain data holders describe database routines, batches and transaction settings, each keeping a
 * name or count, an ArrayList of parameters or items and a commit mode. Every value sits in a
 * private field behind a getter and setter method pair that checks nothing. Lists are stored and
 * handed back by reference, so a caller that changes a returned list changes the holder too. Enums
 * list the commit modes, stored-procedure build options, SQL statement and script keywords, and
 * the data set format.
 */
using System.Resources;
using IBM.Data.DB2;
using IBM.Data.Tools.DebugTasks;
using IBM.Data.Tools.db2vcxml;
using System.Collections;
using System.ComponentModel.Design;
namespace IBM.Data.Tools.Db2Vdbax
{
    public class DefaultSettings
    {
    }

    public enum RoutineConstant
    {

        RESULTSET,

        OUTPUT,

        RETURN,

        INPUT
    }

    public class RoutineDefinition
    {

        private string name;

        private string type;

        private ArrayList Parms;

        private DbCommitRollback commit_rollback;
        /// <summary>
        /// Arguments are stored as given, including null, and the ArrayList is kept by reference
        /// rather than copied.
        /// </summary>
        public RoutineDefinition(string A_0, string A_1, ArrayList A_2, DbCommitRollback A_3)
        {

            this.name = A_0;
            this.type = A_1;
            this.Parms = A_2;
            this.commit_rollback = A_3;
        }
        public string Name()
        {
            return this.name;
        }

        public void SetName(string A_0)
        {
            this.name = A_0;
        }

        /// <summary>
        /// Returns the value held in type, which the constructor's second argument or SetAlias
        /// sets.
        /// </summary>
        public string Alias()
        {
            return this.type;
        }

        public void SetAlias(string A_0)
        {

            this.type = A_0;
        }
        public ArrayList Parameters()
        {

            return this.Parms;
        }

        public void SetParameters(ArrayList A_0)
        {

            this.Parms = A_0;
        }
        public DbCommitRollback CommitMode()
        {
            return this.commit_rollback;
        }
        public void SetCommitMode(DbCommitRollback A_0)
        {
            this.commit_rollback = A_0;
        }
    }

    public class BatchDefinition
    {

        private ArrayList Parms;

        private string name;

        private DbCommitRollback dbCR;
        public BatchDefinition(string A_0, ArrayList A_1, DbCommitRollback A_2)
        {
            this.name = A_0;
            this.Parms = A_1;
            this.dbCR = A_2;
        }
        public DbCommitRollback CommitMode()
        {
            return this.dbCR;
        }

        public void SetCommitMode(DbCommitRollback A_0)
        {
            this.dbCR = A_0;
        }
        public string Name()
        {

            return this.name;
        }

        public void SetName(string A_0)
        {

            this.name = A_0;
        }
        public ArrayList Parameters()
        {
            return this.Parms;
        }

        public void SetParameters(ArrayList A_0)
        {
            this.Parms = A_0;
        }
    }

    public class TransactionSettings
    {

        private int count;

        private DbCommitRollback commitMode;

        private ArrayList items = new ArrayList();
        /// <summary>
        /// The count and mode are stored as given, and items keeps the empty list made by its field
        /// initializer.
        /// </summary>
        public TransactionSettings(int A_0, DbCommitRollback A_1)
        {
            this.count = A_0;
            this.commitMode = A_1;
        }

        /// <summary>
        /// count is passed by reference to ArgumentHelper.d, so after construction it holds
        /// whatever that call leaves in it, starting from 0.
        /// </summary>
        public TransactionSettings(DbCommitRollback A_0)
        {
            this.items = new ArrayList();
            ArgumentHelper.d(ref this.count);
            this.commitMode = A_0;
        }
        public DbCommitRollback CommitMode()
        {
            return this.commitMode;
        }

        public void SetCommitMode(DbCommitRollback A_0)
        {
            this.commitMode = A_0;
        }
        public int Count()
        {
            return this.count;
        }

        public void SetCount(int A_0)
        {
            this.count = A_0;
        }
        /// <summary>
        /// Returns the live list with no setter to replace it, so callers fill the settings by
        /// adding to this list.
        /// </summary>
        public ArrayList Items()
        {
            return this.items;
        }
    }

    /// <summary>
    /// Values run from 0 in order, so NONE is 0, Commit 1 and Rollback 2, and an unset field of
    /// this type reads as NONE.
    /// </summary>
    public enum DbCommitRollback
    {

        NONE,

        Commit,

        Rollback
    }

    /// <summary>
    /// Members take implicit values from 0 in order, so BUILD is 1 and BUILD_DEBUG is 5.
    /// </summary>
    public enum SPBuildOptions
    {
        NONE,

        BUILD,

        REBUILD,
        DESTROY,

        QUERYLEVEL,
        BUILD_DEBUG
    }

    /// <summary>
    /// Statement kinds and script option keywords share one enum with implicit values from 0, so
    /// inserting a member shifts every later value, which matters wherever these are kept as
    /// integers.
    /// </summary>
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

    /// <summary>
    /// COLUMN is the only member, with value 0, so it is also the default.
    /// </summary>
    public enum DbDataSetFormat
    {

        COLUMN
    }
}
