/*
 * Defines an object that builds the DB2Command objects for one session: initialise, set, send, get
 * report, clean up and kill. There are two build overloads, one of which takes a DB2Connection.
 * Each build method returns one command, and the get-only properties expose commands under
 * matching names.
 */
using IBM.Data.DB2;
using System.Runtime.InteropServices;


namespace IBM.Data.Tools.db2vdbtk
{
    [ComVisible(false)]
    public interface IDBCommandBuilder
    {
    
        #region Methods
        void build();
        void build(DB2Connection connection);
        #endregion

        #region Properties
        DB2Command GetReportCommand { get;}
        DB2Command InitSessionCommand { get;}
        DB2Command SendCommand { get;}
        DB2Command SetSessionCommand { get;}
        DB2Command CleanupCommand { get;}
        DB2Command KillSessionCommand { get;}

        #endregion

        #region Build

        DB2Command buildInitSession();
        DB2Command buildSetSession();
        DB2Command buildSendCommand();
        DB2Command buildGetReport();
        DB2Command buildCleanupSession();
        DB2Command buildKillSession();


        #endregion
    }
}
