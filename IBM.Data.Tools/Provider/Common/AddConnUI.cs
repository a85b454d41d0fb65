using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Shell.Interop;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// This class consists of blueprint/shell for AddConnUI object of a DataProvider
    /// </summary>
    public class AddConnUI : DataConnectionUIControl
    {
        /// <summary>
        /// Server discovery object
        /// </summary>
        private VSDiscoveryServers discoveryServers = null;

        /// <summary>
        /// Database discovery object
        /// </summary>
        private VSDiscoveryDatabases discoveryDatabases = null;

        /// <summary>
        /// A VSProvider object for this connection
        /// </summary>
        private VSProvider vsProvider = null;

        /// <summary>
        /// VSConnection object for this connection
        /// </summary>
        private VSConnection vsConn = null;

        #region Props
        /// <summary>
        /// DiscoveryServers
        /// </summary>
        public VSDiscoveryServers DiscoveryServers
        {
            set { discoveryServers = value; }
            get { return discoveryServers; }
        }

        /// <summary>
        /// DiscoveryDatabases
        /// </summary>
        public VSDiscoveryDatabases DiscoveryDatabases
        {
            set { discoveryDatabases = value; }
            get { return discoveryDatabases; }
        }

        /// <summary>
        /// VSProviderInst
        /// </summary>
        public VSProvider VsProviderInst
        {
            set { vsProvider = value; }
            get { return vsProvider; }
        }

        /// <summary>
        /// VSConn
        /// </summary>
        public VSConnection VsConn
        {
            set { vsConn = value; }
            get { return vsConn; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public AddConnUI()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vsProvider"></param>
        /// <param name="vsConn"></param>
        public AddConnUI(VSProvider vsProvider, VSConnection vsConn)
            : base()
        {
            // Due to the semantic needs, throw new ArgumentException() if
            // null is passed
            if (vsProvider == null)
            {
                // Only the provider is required; the connection may be null, for example when a
                // new connection is being added.
                throw new System.ArgumentException("AddConnUI");
            }
            VsProviderInst = vsProvider;
            VsConn = vsConn;
        }
        #endregion

        #region Property overriding
        /// <summary>
        /// ConnectionProperties
        /// </summary>
        protected DataConnectionProperties ConnectionProperties
        { get { return base.ConnectionProperties; } }
        #endregion
          
        #region Private Functions
        /// <summary>
        /// Clears the selection of the first text box found below the given control
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private bool ShowProviderName(Control parent)
        {
            // Searches depth first. In each container it visits, it stops at the first direct
            // TextBox child, so any later siblings of that child, and their children, are skipped.
            foreach (Control tb in parent.Controls)
            {
                if (tb is TextBox)
                {
                    ((TextBox)tb).SelectionStart = 0;
                    ((TextBox)tb).SelectionLength = 0;
                    // Clearing the selection leaves the caret at the start with no text
                    // highlighted.
                    return true;
                }
                else
                    if (!ShowProviderName(tb))
                        return false;
            }

            // Every path returns true, so the false branch above is never taken and the search at
            // each level continues past containers without a TextBox.
            return true;
        }
        #endregion

        #region Key Board Movements

        /// <summary>
        /// OnEnter
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Acts on the whole top-level window, not only this control, each time this control
            // receives focus.
            ShowProviderName(this.TopLevelControl);
        }

        #endregion
    } // End of class
} // End of namespace
