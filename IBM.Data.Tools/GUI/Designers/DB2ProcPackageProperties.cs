/*
 * Holds a procedure package's editable and read-only values for a property grid, and supplies the
 * list boxes and the dialog its editors ask for. The target settings (collection, location and
 * bind options) can be edited. Bind time, server bind options, creator, version, source collection
 * and package id are shown read-only. QueryListBox returns the CollectionList or ConnectionList
 * the caller assigned, or an empty list box when that list is unset or the key is unknown.
 * QueryDialog returns the bind options form.
 */
namespace IBM.Data.Tools.GUI.Designers
{
    using System;
    using System.ComponentModel;
    using System.Data.SqlClient;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.db2vcmui.components;
    using System.Windows.Forms;
    using IBM.Data.Tools.db2vcmui.gui;
    using static IBM.Data.Tools.BravoZa.ServerCore;
    using System.Drawing.Design;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.db2vcmui.nongui.utilities;

    /// <summary>
    /// This is the property definition class for a procedure package. It defines the 
    /// properties that are displayed in the property summary view.
    /// </summary>	
    public class DB2ProcPackageProperties : UIPropertyClass
    {
        /// <summary>
        /// Supplies the choices QueryListBox returns for the collection key; it is assigned from
        /// outside through CollectionList, never filled here.
        /// </summary>
        private System.Windows.Forms.ListBox m_listCollection;
        private System.Windows.Forms.ListBox m_listConnection;
        private ACTION_FLAG m_actionFlag;

        protected string m_CollectionID2 = "";
        /// <summary>
        /// Default bind option string that BindOptions returns for a new package until it is
        /// assigned.
        /// </summary>
        protected string m_BindOptions = "ACTION(REPLACE) ISOLATION(CS)";
        private string m_bndTime = "";
        protected string m_actionOnUpdate;
        protected string m_actionOnDelete;

        protected string m_Connection = "";
        protected string m_bndOptions = "";
        protected string m_CreatedBy = "";
        protected string m_VersionID = "";
        private string m_Package = "";
        /// <summary>
        /// Starts null, unlike the other string fields, and the CollectionID1 setter also stores
        /// null for blank input, so readers must handle null.
        /// </summary>
        private string m_CollectionID1;

        // Listbox to hold the list of collections
        [Browsable(false)]
        public System.Windows.Forms.ListBox CollectionList
        {
            get { return m_listCollection; }
            set { m_listCollection = value; }
        }

        // Listbox to hold the list of Connections
        [Browsable(false)]
        public System.Windows.Forms.ListBox ConnectionList
        {
            get { return m_listConnection; }
            set { m_listConnection = value; }
        }

        /// <summary>
        /// Browsable(false) keeps this and the two list box properties out of the property grid;
        /// they carry data for code, not for the user.
        /// </summary>
        [Browsable(false)]
        public ACTION_FLAG ActionFlag
        {
            get { return m_actionFlag; }
            set { m_actionFlag = value; }
        }

        [
        Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
        Description("PACKAGE_COLLID_NEW_DESC"),
        Category("TARGTE"),
        DisplayName("PACKAGE_COLLID")
        ]
        public string CollectionID2
        {
            get { return m_CollectionID2; }
            set
            {
                m_CollectionID2 = value;
            }
        }

        [
        Editor(typeof(PropertyButton), typeof(UITypeEditor)),
        Category("TARGTE"),
        Description("PACKAGE_BIND_OPTIONS_DESC"),		
        DisplayName("PACKAGE_BIND_OPTIONS")
        ]
        public string BindOptions
        {
            get { return m_BindOptions; }
            set
            {
                m_BindOptions = value;
            }
        }


        /// <summary>
        /// ReadOnly(true) still shows the value in the grid but blocks editing there; code can
        /// still assign it through the setter.
        /// </summary>
        [
        ReadOnly(true),
        DisplayName("PACKAGE_BIND_TIME"),
        Description("PACKAGE_BIND_TIME_DESC"),
        Category("CHK_CONST_GENERAL"),
        ]
        public string BindTime
        {
            get { return m_bndTime; }
            set { m_bndTime = value; }
        }


        [
        Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
        DisplayName("(PACKAGE_LOCATION)"),
        Description("PACKAGE_LOCATION_DESC"),
        Category("TARGTE")
        ]
        public string Location
        {
            get { return m_Connection; }
            set
            {
                m_Connection = value;
            }
        }

        [
        Description("PACKAGE_SERVER_BIND_OPTIONS_DESC"),
        Category("CHK_CONST_GENERAL"),
        DisplayName("PACKAGE_SERVER_BIND_OPTIONS"),
        ReadOnly(true)
        ]
        public string ServerBindOptions
        {
            get { return m_bndOptions; }
            set { m_bndOptions = value; }
        }


        [
        ReadOnly(true),
        Description("PACKAGE_CREATED_BY_DESC"),
        Category("CHK_CONST_GENERAL"),
        DisplayName("PACKAGE_CREATED_BY"),
        ]
        public string CreatedBy
        {
            get { return m_CreatedBy; }
            set { m_CreatedBy = value; }
        }


        [
        ReadOnly(true),
        Category("DF_SRC"),
        DisplayName("PACKAGE_VERSION_ID"),
        Description("PACKAGE_VERSION_ID_DESC")
        ]
        public string VersionID
        {
            get { return m_VersionID; }
            set { m_VersionID = value; }
        }


        [
        ReadOnly(true),
        Editor(typeof(string), typeof(string)),
        DisplayName("PACKAGE_COLLID"),
        Description("PACKAGE_COLLID_DESC"),
        Category("DF_SRC")
        ]
        public string CollectionID1
        {
            get { return m_CollectionID1; }
            set
            {
                // Null, empty or whitespace-only input is stored as null instead of being
                // formatted, so "  " gives null; any other value goes through
                // Utilities.FormatUserIdentifier.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_CollectionID1 = null;
                }
                else
                {
                    m_CollectionID1 = Utilities.FormatUserIdentifier(value);
                }
            }
        }

        /// <summary>
        /// Name
        /// </summary>
        [
        ReadOnly(true),
        Category("DF_SRC"),
        DisplayName("PACKAGE_ID"),
        Description("PACKAGE_ID_DESC")
        ]
        public string PackageID
        {
            get { return m_Package; }
            set
            {
                // Same rule as CollectionID1: blank input becomes null, so PackageID returns ""
                // only before its first assignment and null after a blank one.
                if ((value == null) || (value.Trim().Length == 0))
                {
                    m_Package = null;
                }
                else
                {
                    m_Package = Utilities.FormatUserIdentifier(value);
                }
            }
        }

        /// <summary>
        /// Used for pacage binding options dialog window
        /// </summary>
        public System.Windows.Forms.Form QueryDialog(string whichProp)
        {
            System.Windows.Forms.Form f = null;

            // whichProp is not consulted: every call builds a new frmBindOptions instance, which
            // is centred on its parent form when shown.
            f = new frmBindOptions();
            f.StartPosition = FormStartPosition.CenterParent;
            return f;
        }

        /// <summary>
        /// Query for the Listbox...
        /// </summary>
        public System.Windows.Forms.ListBox QueryListBox(string whichProp)
        {
            // Starting from a fresh empty list box means callers never receive null, even for an
            // unknown key or an unset list. whichProp must not be null, since Equals is called on
            // it.
            System.Windows.Forms.ListBox l = new ListBox();
            // The key is compared against the text CNLS.loadString returns, so whichProp must
            // match that loaded string, not the raw key.
            if (whichProp.Equals(CNLS.loadString("PACKAGE_COLLID")))
            {
                // When set, the stored list box itself is returned, not a copy, so changes the
                // caller makes to it persist in CollectionList.
                if (CollectionList != null)
                    l = CollectionList;
            }
            else if (whichProp.Equals(CNLS.loadString("PACKAGE_LOCATION")))
            {
                if (ConnectionList != null)
                    l = ConnectionList;
            }
            return l;
        }
    }
}
