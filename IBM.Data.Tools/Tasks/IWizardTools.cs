/*
 * Declares a provider that is opened on a DB2 connection and then hands out DB2 commands for each
 * kind of work, plus a Stage enum whose members are numbered from 0 to 20.
 */
using IBM.Data.DB2;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Tasks
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICommandProvider
    {

        void Open(DB2Connection CN);

        /// <summary>
        /// The first five commands are get-only properties, while the rest are parameterless
        /// methods, so callers read the first group and call the second.
        /// </summary>
        DB2Command InsertCommand
        {
            get;
        }

        DB2Command UpdateCommand
        {
            get;
        }

        DB2Command DeleteCommand
        {
            get;
        }

        DB2Command SelectCommand
        {
            get;
        }

        DB2Command CreateCommand
        {
            get;
        }

        DB2Command DropCommand();

        DB2Command ExecuteCommand();

        DB2Command ProcedureCommand();

        DB2Command ScriptCommand();

        DB2Command ConnectionCommand();

        DB2Command TransactionCommand();
    }

    /// <summary>
    /// Each member's value equals its step number, so Step7 is 7 and Step20 is 20.
    /// </summary>
    public enum Stage
    {
        Step0,

        Step1,

        Step2,

        Step3,

        Step4,

        Step5,

        Step6,

        Step7,

        Step8,

        Step9,

        Step10,

        Step11,

        Step12,

        Step13,

        Step14,

        Step15,

        Step16,

        Step17,

        Step18,

        Step19,

        Step20
    }
}
