/*
 * Exposes two groups of settings to a property grid through attributed properties.
 * Db2DebuggingSettingsProperties keeps no state of its own: each getter and setter calls a static
 * UserSettingsUtil accessor, and QueryListBox offers the machine's own IP addresses as choices.
 * OS390SPOptionProperties wraps one OS390Settings object that every property reads and writes
 * directly, so grid edits land in that object and are seen by any other holder of it. The
 * OS390SetupObject setter swaps in a new object and pushes each of its values back through the
 * property setters. OS390SPOptionPropertiesV7 changes only BuildOwner, which it shows read-only
 * and refills from an XML attribute whenever it is set.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Schema;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.GUI.Designers
{
    public class Db2DebuggingSettingsProperties : IBM.Data.Tools.Property.UIPropertyClass
    {
        public Db2DebuggingSettingsProperties()
        { }
      
        [Description("MAX_VAR_DISPLAYED_DESC")]
        [DisplayName("MAX_VAR_DISPLAYED")]
        public Int64 Max_Var_Displayed
        {
            get
            {
                // The accessor reports success through its bool result, and only then is the out
                // value used; otherwise the DefaultMaxVariableLength constant is returned, so a
                // missing setting still shows a number.
                int debugSetting = 0;
                bool result = IBM.Data.Tools.db2vcxml.UserSettingsUtil.getDebugMaxVariableLength(out debugSetting);
                // The int result widens to Int64 implicitly to match the property type.
                return (result) ? debugSetting :  IBM.Data.Tools.db2vcxml.DebuggingSettings.DefaultMaxVariableLength;
            }
            set
            {
                try
                {
                    IBM.Data.Tools.db2vcxml.UserSettingsUtil.setDebugMaxVariableLength(value.ToString());
                }
                catch (Exception _)            // Exception is thrown when install user has no write access to file
                {                              // Swallowing the exception since config file should not be modified 
                                               // when user undos in debugging connection page
                }
            }
        }

        [DisplayName("SESSION_INACTIVE_TIMEOUT")]
        [Description("SESSION_INACTIVE_TIMEOUT_DESC")]
        public String SessionInactivityTimeOut
        {
            get
            {
                // The accessor's return value is ignored here, so whatever it wrote to the out
                // parameter is shown, even on failure; an out argument must be assigned by the
                // callee, so the 0 initializer is not what the caller sees.
                int val = 0;
                IBM.Data.Tools.db2vcxml.UserSettingsUtil.getDebugSessionTimeout(out val);
                return val.ToString();
            }
            set
            {
                // A null value throws NullReferenceException at ToString before the accessor is
                // reached.
                IBM.Data.Tools.db2vcxml.UserSettingsUtil.setDebugSessionTimeout(value.ToString());
            }
        }

        /// <summary>
        /// The Editor attribute attaches PropertyCombo as the grid's drop-down editor for this
        /// field.
        /// </summary>
        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("DEBUG_DAEMON_HOST_DESC")]
        [DisplayName("DEBUG_DAEMON_HOST")]
        public String Debug_Daemon_Host
        {
            get
            {
                string val = "";
                IBM.Data.Tools.db2vcxml.UserSettingsUtil.getDebugDaemonHost(out val);
                return val;
            }
            set
            {
                IBM.Data.Tools.db2vcxml.UserSettingsUtil.setDebugDaemonHost(value.ToString());
            }
        }

        [Description("DEBUG_DAEMON_PORT_DESC")]
        [DisplayName("DEBUG_DAEMON_PORT")]
        public String Debug_Daemon_Port
        {
            get
            {
                // The out type is UInt16, so the port shown is always in 0 to 65535 and never
                // negative.
                UInt16 val = 0;
                IBM.Data.Tools.db2vcxml.UserSettingsUtil.getDebugDaemonPort(out val);
                return val.ToString();
            }
            set
            {
                IBM.Data.Tools.db2vcxml.UserSettingsUtil.setDebugDaemonPort(value.ToString());
            }
        }

        /// <summary>
        /// whichProp is not consulted; every property gets the same local address list, and the
        /// null guard ensures the caller always gets a ListBox, possibly empty.
        /// </summary>
        public ListBox QueryListBox(string whichProp)
        {
            ListBox returnList = null;            
            returnList = GetAllLocalIPs();
            if(returnList == null) 
            {
                returnList = new ListBox();
            }
            return returnList;
        }

        /// <summary>
        /// Resolves the local host name through DNS and adds one item per returned address, IPv4
        /// and IPv6 alike, in the order DNS returns them; exceptions raised by Dns propagate to the
        /// caller.
        /// </summary>
        public ListBox GetAllLocalIPs()
        {
            ListBox ipAddressList = new ListBox();

            System.Net.IPAddress[] addresslist = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());

            foreach (System.Net.IPAddress theaddress in addresslist)
            {
                ipAddressList.Items.Add(theaddress.ToString());

            }
            return ipAddressList;


        }
    }

    public class OS390SPOptionProperties : IBM.Data.Tools.Property.UIPropertyClass
    {
        /// <summary>
        /// Every browsable property below dereferences this field without a null check, so an
        /// instance built with a null settings object throws NullReferenceException on the first
        /// property read or write.
        /// </summary>
        protected OS390Settings m_os390Setting;
        public SortedList BuildUtilityList;

        /// <summary>
        /// Filled by setDefaults in each constructor, in the order DB2, USER, DEFINER.
        /// </summary>
        public ArrayList ExternalUtilityList = new ArrayList();

        /// <summary>
        /// Creates a private settings object, so edits made through this instance are not shared
        /// with any other object.
        /// </summary>
        public OS390SPOptionProperties()
        {
            m_os390Setting = new OS390Settings();
            setDefaults();
        }
        /// <summary>
        /// Keeps the caller's object by reference rather than copying it, so property edits write
        /// straight into it.
        /// </summary>
        public OS390SPOptionProperties(OS390Settings os390Setting)
        {
            m_os390Setting = os390Setting;
            setDefaults();
        }
        private void setDefaults()
        {
            ExternalUtilityList.Add(OS390Settings.CTL_UTIL_DB2);
            ExternalUtilityList.Add(OS390Settings.CTL_UTIL_USER);
            ExternalUtilityList.Add(OS390Settings.CTL_UTIL_DEFINER);
            if (m_os390Setting != null)
            {
                // BuildUtilityList shares the settings object's list rather than copying it.
                BuildUtilityList = m_os390Setting.OS390BuildUtilityList;
                // RuntimeOptions writes into the same settings object it reads from, so this
                // stores the existing value back unchanged.
                RuntimeOptions = m_os390Setting.OS390RunTimeOptions;
            }
        }
        /// <summary>
        /// The XML node argument is unused; the call only re-applies the current settings object.
        /// </summary>
        public void InitializeTheProperties(System.Xml.XmlNode XMLNode)
        {
            RefreshControls();
        }
        /// <summary>
        /// Passes the current object to the OS390SetupObject setter, which re-runs the write-back
        /// of every value; it throws if the object is null.
        /// </summary>
        public void RefreshControls()
        {
            OS390SetupObject = m_os390Setting;
        }
        [Browsable(false)]
        public OS390Settings OS390SetupObject
        {
            get
            {
                return m_os390Setting;
            }

            // m_os390Setting is replaced first, so each following property assignment writes
            // value's own field back into value. A null value throws NullReferenceException on the
            // next line, after the field has already become null.
            set
            {
                m_os390Setting = value;

                this.RuntimeOptions = value.OS390RunTimeOptions;
                this.ExternalUtility = value.OS390ExternalUtility;
                this.StayResident = value.OS390StayResident;

                // BuildOwner is virtual, so on a V7 instance this assignment ignores the value and
                // reloads the owner from XML.
                this.BuildOwner = value.OS390BuildOwner;

                this.PreCompileOptions = value.OS390PreCompileOptions;
                this.CompileOptions = value.OS390CompileOptions;

                this.PreLinkOptions = value.OS390PreLinkOptions;
                this.LinkOptions = value.OS390LinkOptions;

                this.BindOptions = value.OS390BindOptions;
                // The list is taken by reference, like in setDefaults.
                this.BuildUtilityList = value.OS390BuildUtilityList;
                this.BuildUtility = value.OS390BuildUtility;

                // Collid and ExternalName receive the raw stored strings here, not the formatted
                // text their getters return.
                this.Collid = value.OS390ColID;
                this.ExternalName = value.OS390ExternalName;
            }
        }
        public void SetDefaultOS390Options(XmlNode os390OptionsNode)
        {
            // Without a settings object the call does nothing.
            if (m_os390Setting != null)
            {
                m_os390Setting.SetDefaultOS390Options(os390OptionsNode);
            }
        }
        [Browsable(false)]
        public OS390Settings ContainedObject
        {
            get
            {
                return m_os390Setting;

            }
            // Unlike OS390SetupObject, this swaps the object without pushing its values through
            // the property setters.
            set
            {
                m_os390Setting = value;

            }
        }

        #region Properties

        /// <summary>
        /// The grid attributes below (Category, Description, DisplayName) carry resource keys
        /// rather than display text.
        /// </summary>
        [TypeConverter(typeof(bool))]
        [Category("OS390_RUNTIME_OPTIONS")]
        [Description("OS390_STAY_RESIDENT_DESC")]
        [DisplayName("OS390_STAY_RESIDENT_OPTION")]
        public bool StayResident
        {
            get
            {
                return m_os390Setting.OS390StayResident;
            }
            set
            {
                m_os390Setting.OS390StayResident = value;

            }
        }

        [DisplayName("OS390_EXTERNAL_UTILITY_OPTION")]
        [Description("OS390_EXTERNAL_UTILITY_DESC")]
        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyList))]
        [Category("OS390_RUNTIME_OPTIONS")]
        public string ExternalUtility
        {
            get
            {
                return m_os390Setting.OS390ExternalUtility;
            }
            set
            {
                m_os390Setting.OS390ExternalUtility = value;
            }
        }

        [DisplayName("OS390_RUNTIME_OPTIONS_OPTION")]
        [Category("OS390_RUNTIME_OPTIONS")]
        [Description("OS390_RUNTIME_OPTIONS_DESC")]
        [TypeConverter(typeof(String))]
        public string RuntimeOptions
        {
            get
            {

                return m_os390Setting.OS390RunTimeOptions;
            }
            set
            {
                m_os390Setting.OS390RunTimeOptions = value;
            }
        }

        [TypeConverter(typeof(String))]
        [Category("OS390_BUILD_OPTIONS")]
        [Description("OS390_BUILDOWNER_OPTIONS_DESC")]
        [DisplayName("OS390_BUILDOWNER_OPTIONS_OPTION")]
        public virtual string BuildOwner
        {
            get
            {
               return m_os390Setting.OS390BuildOwner;
            }
            set
            {
                m_os390Setting.OS390BuildOwner = value;

            }
        }

        [Category("OS390_BUILD_OPTIONS")]
        [Description("OS390_BUILUTILITY_OPTIONS_DESC")]
        [DisplayName("OS390_BUILUTILITY_OPTIONS_OPTION")]
        [TypeConverter(typeof(String))]
        public string BuildUtility
        {
            get
            {
                return m_os390Setting.OS390BuildUtility;
            }
            set
            {
                m_os390Setting.OS390BuildUtility = value;
            }
        }

        [Category("OS390_BUILD_OPTIONS")]
        [TypeConverter(typeof(String))]
        [Description("OS390_PRE_COMPILE_OPTIONS_DESC")]
        [DisplayName("OS390_PRE_COMPILE_OPTIONS_OPTION")]
        public string PreCompileOptions
        {
            get
            {
                return m_os390Setting.OS390PreCompileOptions;
            }
            set
            {
                m_os390Setting.OS390PreCompileOptions = value;

            }
        }

        [TypeConverter(typeof(String))]
        [Description("OS390_COMPILE_OPTIONS_DESC")]
        [DisplayName("OS390_COMPILE_OPTIONS_OPTION")]
        [Category("OS390_BUILD_OPTIONS")]
        public string CompileOptions
        {
            get
            {
                return m_os390Setting.OS390CompileOptions;
            }
            set
            {
                m_os390Setting.OS390CompileOptions = value;

            }
        }

        [Category("OS390_BUILD_OPTIONS")]
        [DisplayName("OS390_PRELINK_OPTIONS_OPTION")]
        [TypeConverter(typeof(String))]
        [Description("OS390_PRELINK_OPTIONS_DESC")]
        public string PreLinkOptions
        {
            get
            {
                return m_os390Setting.OS390PreLinkOptions;
            }
            set
            {

                m_os390Setting.OS390PreLinkOptions = value;
            }
        }

        [TypeConverter(typeof(String))]
        [Category("OS390_BUILD_OPTIONS")]
        [Description("OS390_LINK_OPTIONS_DESC")]
        [DisplayName("OS390_LINK_OPTIONS_OPTION")]
        public string LinkOptions
        {
            get
            {
                return m_os390Setting.OS390LinkOptions;
            }
            set
            {
                m_os390Setting.OS390LinkOptions = value;
            }
        }

        [Category("OS390_BUILD_OPTIONS")]
        [Description("OS390_BIND_OPTIONS_DESC")]
        [DisplayName("OS390_BIND_OPTIONS_OPTION")]
        [TypeConverter(typeof(String))]
        public string BindOptions
        {
            get
            {
                return m_os390Setting.OS390BindOptions;
            }
            set
            {

                m_os390Setting.OS390BindOptions = value;
            }
        }

        [Description("OS390_COLLID_DESC")]
        [DisplayName("OS390_COLLID")]
        [Category("OS390_GENERAL")]
        [TypeConverter(typeof(String))]
        public string Collid
        {
            get
            {               
                // Reads pass the stored collection ID through FormatUserIdentifier while writes
                // store the text as given, so the value read back can differ from the value just
                // written.
                return Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(m_os390Setting.OS390ColID);
            }
            set
            {
                m_os390Setting.OS390ColID = value;
            }
        }

        [Description("OS390_EXTERNAL_NAME_DESC")]
        [Category("OS390_GENERAL")]
        [TypeConverter(typeof(String))]
        [DisplayName("OS390_EXTERNAL_NAME")]
        public string ExternalName
        {
            get
            {
                // Formatted on read, stored raw on write, exactly as Collid is.
                return Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(m_os390Setting.OS390ExternalName);                
            }
            set
            {
                m_os390Setting.OS390ExternalName = value;
            }
        }

        #endregion


        #region Interface implementations

        /// <summary>
        /// whichProp is matched, case-sensitively, against the localized display name loaded for
        /// OS390_EXTERNAL_UTILITY_OPTION rather than against the property name, so a caller must
        /// pass the text shown in the grid. A null whichProp throws.
        /// </summary>
        public object QueryListBox(string whichProp)
        {
            if (whichProp.Equals(Utilities.Common.CNLS.loadString("OS390_EXTERNAL_UTILITY_OPTION")))
            {
                // The three choices are listed in the order USER, DEFINER, DB2, which differs from
                // the order kept in ExternalUtilityList.
                string[] returnValues = new string[3];
                returnValues[0] = OS390Settings.CTL_UTIL_USER;
                returnValues[1] = OS390Settings.CTL_UTIL_DEFINER;
                returnValues[2] = OS390Settings.CTL_UTIL_DB2;
                return returnValues;
            }
            // Any other property has no drop-down list.
            return null;
        }
     
        #endregion
       
        #region Protected methods

        /// <summary>
        /// Registers a command for each browsable property by its name as a string, so renaming a
        /// property also needs its string changed here.
        /// </summary>
        public void AddPropertyCommands()
        {
            // An exception stops registration at that point and is swallowed, so the commands
            // added before it stay registered.
            try
            {
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("ExternalUtility", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("RuntimeOptions", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("StayResident", true, false));

                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("BuildOwner", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("BuildUtility", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("CompileOptions", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("PreCompileOptions", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("PreLinkOptions", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("LinkOptions", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("BindOptions", true, false));

                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("Collid", true, false));
                PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("ExternalName", true, false));
            }
            catch (Exception)
            {
            }
        }
        #endregion Protected methods

    }

    /// <summary>
    /// Adds no state; both constructors run the base setDefaults, and the parameterless one gets a
    /// fresh settings object from the base.
    /// </summary>
    public class OS390SPOptionPropertiesV7 : OS390SPOptionProperties
    {
        public OS390SPOptionPropertiesV7()
        {
        }
        public OS390SPOptionPropertiesV7(OS390Settings os390Setting)
            : base(os390Setting)
        {
        }

        /// <summary>
        /// ReadOnly(true) makes the grid show BuildOwner without letting the user edit it.
        /// </summary>
        [ReadOnly(true)]
        [Category("OS390_BUILD_OPTIONS")]
        [TypeConverter(typeof(String))]
        [Description("OS390_BUILDOWNER_OPTIONS_DESC")]
        [DisplayName("OS390_BUILDOWNER_OPTIONS_OPTION")]
        public override string BuildOwner
        {
            get
            {
                return m_os390Setting.OS390BuildOwner;
            }

            // Whatever value is assigned is discarded; the owner becomes the DBUSER attribute of
            // the parent of m_defaultOS390Options, so that field must be non-null whenever this
            // setter runs, including during the OS390SetupObject setter.
            set
            {
                //- no setting of BuildOwner for V7
                m_os390Setting.OS390BuildOwner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.GetXmlAttribute(m_os390Setting.m_defaultOS390Options.ParentNode, ".", "DBUSER");
            }
        }
    }
}
