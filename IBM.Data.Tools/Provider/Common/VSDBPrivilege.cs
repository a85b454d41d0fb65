/*
 * Holds one database privilege: its name, the values it may take and a default value. The
 * parameterless constructor leaves all three null, while the other sets them through the
 * properties. Values are stored as given, with no check that the default is among the listed
 * values.
 */
using System.Data.Common;
using System.Collections;
using  IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
    //
    // VSDBPrivilege provides information about
    // a given privilege
    //
    public class VSDBPrivilege
    {
        private string m_privilegeName;
        /// <summary>
        /// An untyped list, so its entries can be of any type and readers must cast them.
        /// </summary>
        private ArrayList m_privilegeValues;
        private string m_DefaultValue;

        public VSDBPrivilege()
        {
        }

        public VSDBPrivilege(string privilegeName,
            ArrayList privilegeValues, string defaultValue)
        {
            this.PrivilegeName = privilegeName;
            this.PrivilegeValues = privilegeValues;
            this.DefaultValue = defaultValue;
        }

        public string PrivilegeName
        {
            get { return m_privilegeName; }
            set { m_privilegeName = value; }
        }

        public ArrayList PrivilegeValues
        {
            get { return m_privilegeValues; }
            set { m_privilegeValues = value; }
        }

        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }
    }
}
