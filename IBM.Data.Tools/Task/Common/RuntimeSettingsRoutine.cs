/*
 * Holds the settings for running a routine: a script to run before it, a script to run after it,
 * the command that runs the routine, and a transaction option. Each value is set through the
 * constructor and can be replaced later through its property. The class does no checks and runs
 * nothing itself.
 */
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Task.Common
{
    public class RuntimeSettingsRoutine
    {
        private string preExecScript;
        private string postExecScript;
        private VSTransactionOption transactionOption;

        private VSCommand runRtnCommand;

        public VSTransactionOption TransactionOption
        {
            get { return transactionOption; }
            set { transactionOption = value; }
        }

        /// <summary>
        /// Arguments are stored as given, null included; runRtnCmd is the value later exposed as
        /// RunRtnCommand.
        /// </summary>
        public RuntimeSettingsRoutine(string preExecScript, 
            string postExecScript, 
            VSCommand runRtnCmd,
            VSTransactionOption transactionOption)
        {
            this.preExecScript = preExecScript;
            this.postExecScript = postExecScript;
            this.transactionOption = transactionOption;
            this.runRtnCommand = runRtnCmd;
        }

        public string PreExecScript
        {
            get{return preExecScript;}
            set{preExecScript = value;}
        }
        
        public string PostExecScript
        {
            get{return postExecScript;}
            set{postExecScript = value;}
        }

        public VSCommand RunRtnCommand
        {
            get { return runRtnCommand; }
            set { runRtnCommand = value; }
        }

    }
}
