/*
 * Tracks DB2DataAdapter instances in a static list so that the commands bound to each adapter are
 * disposed together with the adapter. Manage and CommandManager both look up the adapter's record.
 * The first call for an adapter creates a DataAdapterResourceManager and hooks the adapter's
 * Disposed event. Later calls refresh the recorded Select, Delete, Insert and Update commands.
 * When the adapter is disposed, the handler disposes each recorded command that is not null and
 * removes the record from the list.
 */
using System;
using IBM.Data.DB2;
using System.Collections;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMDB2DataAdapterManager
    {
        #region Facilities to manage DB2DataAdapter Instances

        /// <summary>
        /// Holds one record per managed adapter. Lookups scan the list in order, so their cost
        /// grows with the number of tracked adapters.
        /// </summary>
        public static ArrayList m_daAdapterList = new ArrayList();

        /// <summary>
        /// Does the same as CommandManager; only the order of the branches is reversed.
        /// </summary>
        public static void Manage(DB2DataAdapter da)
        {
            DataAdapterResourceManager dars = GetTheDAResourceManager(da);
            if (dars != null)
            {
                _KeepTrackOfTheCommands(dars, da); // Keep track of commands bound to the individual DataAdapter instance
            }
            else
            {
                _Manage(da);  // In this case you "really" want to manage the Instance
            }

        }
        /// <summary>
        /// Hooks Disposed so the recorded commands are released with the adapter, then stores a
        /// record holding the adapter's four current commands.
        /// </summary>
        private static void _Manage(DB2DataAdapter da)
        {
            // Handle the dispose based on the DAAdapter passed in
            da.Disposed += new EventHandler(DB2DataAdapterDisposer);
			DataAdapterResourceManager dars = new DataAdapterResourceManager(da);
			m_daAdapterList.Add(dars);
        }

        public static void CommandManager(DB2DataAdapter da)
        {
            DataAdapterResourceManager dars = GetTheDAResourceManager(da);
            if (dars == null)
            {
                _Manage(da);  // In this case you "really" want to manage the Instance
            }
            else
            {
                _KeepTrackOfTheCommands(dars, da);
            }

        }
        /// <summary>
        /// Overwrites all four recorded commands, nulls included. A command that was replaced on
        /// the adapter since the last call drops out of the record, and the Disposed handler will
        /// not dispose it.
        /// </summary>
        private static void _KeepTrackOfTheCommands(DataAdapterResourceManager dars, DB2DataAdapter da)
        {
            dars.SelectCommand = da.SelectCommand;
            dars.DeleteCommand = da.DeleteCommand;
            dars.InsertCommand = da.InsertCommand;
            dars.UpdateCommand = da.UpdateCommand;
        }

        public static DataAdapterResourceManager GetTheDAResourceManager(DB2DataAdapter da)
        {
            if (da == null)
            {
                return null;
            }
            // Returns the first matching record. _Manage runs only when no record is found, so
            // these methods create at most one record per adapter.
            foreach (DataAdapterResourceManager dars in m_daAdapterList)
            {
                if (dars.DB2DataAdapterInstance.Equals(da))
                {
                    return dars;
                }
            }
            return null;
        }

        private static void DB2DataAdapterDisposer(object sender, EventArgs args)
        {
            // The sender is the adapter that raised Disposed, because only _Manage subscribes this
            // handler, and it does so only on DB2DataAdapter instances.
            DB2DataAdapter da = (DB2DataAdapter)sender;
            DataAdapterResourceManager dars = GetTheDAResourceManager(da);
            // A second Disposed event finds no record, because the first one removed it, and
            // returns without disposing anything again.
            if (dars == null)
            {
                return;
            }
            if (dars.InsertCommand != null)
                dars.InsertCommand.Dispose();
            if (dars.SelectCommand != null)
                dars.SelectCommand.Dispose();
            if (dars.DeleteCommand != null)
                dars.DeleteCommand.Dispose();
            if (dars.UpdateCommand != null)
                dars.UpdateCommand.Dispose();
            m_daAdapterList.Remove(dars);
        }

        #endregion
    }


    /// <summary>
    /// Pairs one adapter with the commands recorded for it. The constructor copies the adapter's
    /// four command references as they are at creation time, and the manager refreshes them later
    /// through the setters.
    /// </summary>
    public class DataAdapterResourceManager
    {
        #region Data members

        private DB2Command m_selectCommand;
        private DB2Command m_deleteCommand;
        private DB2Command m_insertCommand;
        private DB2Command m_updateCommand;
        private DB2DataAdapter m_db2DataAdapter;

        #endregion
        #region Constructors

        public DataAdapterResourceManager(DB2DataAdapter da)
        {
            m_db2DataAdapter = da;
            m_selectCommand = da.SelectCommand;
            m_deleteCommand = da.DeleteCommand;
            m_insertCommand = da.InsertCommand;
            m_updateCommand = da.UpdateCommand;
        }

        #endregion

        #region Properties

        public DB2DataAdapter DB2DataAdapterInstance
        {
            get
            {
                return m_db2DataAdapter;
            }
            set
            {
                m_db2DataAdapter = value;
            }
        }

        public DB2Command SelectCommand
        {
            get
            {
                return m_selectCommand;
            }
            set
            {
                m_selectCommand = value;
            }
        }

        public DB2Command DeleteCommand
        {
            get
            {
                return m_deleteCommand;
            }
            set
            {
                m_deleteCommand = value;
            }
        }

        public DB2Command InsertCommand
        {
            get
            {
                return m_insertCommand;
            }
            set
            {
                m_insertCommand = value;
            }
        }

        public DB2Command UpdateCommand
        {
            get { return m_updateCommand; }
            set { m_updateCommand = value; }
        }

        #endregion
    }
}
