/*
 * Base for database objects in the designers: adds a schema name, an action flag kept as enum-name
 * text, a privilege list and a role list to Core. Both constructors set the flag to CREATE and
 * allocate empty lists, so a new object starts marked for creation. The execute, property-sheet
 * and privilege methods are virtual and throw NotImplementedException unless a subclass overrides
 * them. IsDirty extends Core's comparison with the schema name.
 * CleanPrivilegesListAfterSuccessfulSave resets CREATE privileges to NONE and removes deleted
 * ones.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Xml;
using System.Collections;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
    //serializable multilevel inheritance of classes derived from Core
    [Guid("82389006-35BA-427a-8236-90A885467FE4")]
    public class ServerCore : Core, IServerCore
    {
        /// <summary>
        /// Static but neither const nor readonly, so these fields can be assigned at runtime and
        /// every reader sees the current value.
        /// </summary>
        public static string TABLE_DESIGNER_ID = "660CCF19-FB6B-41ab-8EE3-65F76B3F31BF";
        public static string SP_DESIGNER_ID = "D7C2005F-5BD7-4d2d-9186-225EB75A5132";
        public static string VIEW_DESIGNER_ID = "B7420DCC-8CB7-4364-8187-47840CB8E8EC";
        public static string SCRIPTVIEW_DESIGNER_ID = "5046E7F5-3C2E-4a2c-AB1A-ACB2B2B77D70";
        public static string DATAVIEW_DESIGNER_ID = "68E2DA2F-D1D4-48f3-9DA5-A4660DBD9B9D";
        public static string OLEDBTBLFN_DESIGNER_ID = "B1ED73B1-6094-4355-9071-4E175046CA11";
        public static string CMDCONSOLE_DESIGNER_ID = "F25FF209-14E3-468A-98FB-C1F4DC64AB5C";

        [System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = true)]
        public enum ACTION_FLAG
        {
            ALTER   = 0,
            CREATE  = 1,
            DROP    = 2,
            REORDER = 3,
            NONE    = 4
        }
        protected string m_schemaName;
        protected string m_actionFlag;
        /// <summary>
        /// CleanPrivilegesListAfterSuccessfulSave casts each entry to Privilege, so entries are
        /// expected to be of that type.
        /// </summary>
        private List<IPrivilege> m_listOfPrivileges;
        private ArrayList m_privilegeRoles;

        public ServerCore()
        {
            setDefaults();
            m_listOfPrivileges = new List<IPrivilege>();
            m_privilegeRoles = new ArrayList();
        }

        public ServerCore(Core parent)
            : base (parent)
        {
            setDefaults();
            m_listOfPrivileges = new List<IPrivilege>();
            m_privilegeRoles = new ArrayList();
        }

        private void setDefaults()
        {
            m_actionFlag = ACTION_FLAG.CREATE.ToString();
        }

        /// <summary>
        /// The setter accepts null; the cleanup method skips a null list.
        /// </summary>
        public List<IPrivilege> ListOfPrivileges
        {
            get { return m_listOfPrivileges; }
            set { m_listOfPrivileges = value; }
        }


        public ArrayList ListOfRoles
        {
            get { return m_privilegeRoles; }
            set { m_privilegeRoles = value; }
        }

        /// <summary>
        /// The roles the object's privileges name, as the designer last wrote them.
        /// </summary>
        public ArrayList RefreshRolesList()
        {
            // Returns the stored list itself, so a caller's changes show up in ListOfRoles.
            return m_privilegeRoles;
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public virtual string SchemaName
        {
            get { return m_schemaName; }
            set { m_schemaName = value; }
        }

        /// <summary>
        /// A null original counts as unchanged. A non-ServerCore original that passes the base check
        /// counts as changed; two schema names that were never set count as equal.
        /// </summary>
        public override bool IsDirty(Core orig)
        {
            if (orig == null)
                return false;

            ServerCore origDbObject = orig as ServerCore;

            if (base.IsDirty(orig) == true)
                return true;

            // String.Equals compares ordinally, so schemas differing only in case count as
            // changed.
            if (origDbObject == null || String.Equals(origDbObject.SchemaName, SchemaName) == false)
                return true;

            return false;
        }

        #region ICore Members

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public virtual string ActionFlag
		{
			get{return m_actionFlag;}
			set{m_actionFlag=value;}
		}

        #endregion


        #region IDBObjectDesigner Members


        /// <summary>
        /// These three throw NotImplementedException unless a subclass overrides them.
        /// </summary>
        public virtual int ExecuteCreateObject(String sql)
        {
            throw new System.NotImplementedException();	
        }


        public virtual int ExecuteAlterObject(
            IServerCore newDbObject,
             String sql)
        {
            throw new System.NotImplementedException();
        }


        public virtual int ExecuteDropObject(
            String sql)
        {
            throw new System.NotImplementedException();
        }

        #endregion

        #region IDBObjectParamDlg Members

        public virtual IBM.Data.Tools.Property.UIPropertyClass GetUIPropertyInst()
        {
            throw new System.NotImplementedException();
        }

        public virtual IBM.Data.Tools.Property.UIPropertyClass GetUIColumnPropertyInst()
        {
            throw new System.NotImplementedException();
        }

        //specific parameter layout view
        public virtual IBM.Data.Tools.Property.UIPropertyClass CreateUIParamPropertyInst()
        {
            throw new System.NotImplementedException();
        }

        public virtual IBM.Data.Tools.Property.UIPropertyClass InitializeUIParamPropertyInst()
        {
            throw new System.NotImplementedException();
        }

        #endregion

        /// <summary>
        /// The privilege members throw NotImplementedException here, so a caller must hold an
        /// object whose type overrides them.
        /// </summary>
        public virtual ArrayList GetPrivileges()
        {
            throw new NotImplementedException();
        }

        public virtual void SetPrivilegesSetXML(
            String xml)
        {
            throw new NotImplementedException();
        }

        public virtual void SetPrivilegesSetXML(
            string xml,
            Core.DesignerOpenMode mode)
        {
            throw new NotImplementedException();
        }

        public void CleanPrivilegesListAfterSuccessfulSave()
        {
            //DMDDesignerModel tracing
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.DMDDesignerModel).TraceInfo);
            VsaiDB2Trace.FncEntry(395);

            try
            {
                List<IPrivilege> privilegeList = ListOfPrivileges;
                if (privilegeList != null)
                {
                    // Walks backward so removing an entry doesn't shift the entries still to be
                    // visited.
                    for (int i = privilegeList.Count - 1; i >= 0; i--)
                    {
                        Privilege privilege = (Privilege)privilegeList[i];

                        //Do not list the creators object level privilege in the dropped
                        //object xml
                        if (privilege.ActionFlag.Equals(ServerCore.ACTION_FLAG.CREATE.ToString()))
                        {
                            // The continue skips the deleted check, so a CREATE privilege marked
                            // deleted is kept and set to NONE. For a list of CREATE, a deleted
                            // ALTER and an ALTER, the result is NONE followed by ALTER.
                            privilege.ActionFlag = ACTION_FLAG.NONE.ToString();
                            continue;
                        }

                        if (privilege.IsDeleted == true)
                            privilegeList.Remove(privilege);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a failed cast, is traced and swallowed, leaving the
                // list possibly only partly cleaned.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DMDDesignerModel).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(395, 1, e.StackTrace);
            }

            //DMDDesignerModel tracing
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.DMDDesignerModel).TraceInfo);
        }
    }
}
