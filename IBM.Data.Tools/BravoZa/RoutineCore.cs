using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;
using System.Runtime.InteropServices;

using System.Diagnostics;

using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcxml;

/// <summary>
/// IBM.Data.Tools.BravoZa:
/// Broad classification of IBM graphical objects 
/// that represent underline DBMS Objects
///  |--- RoutineCore
/// </summary>
/// 

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// Implementation of the Routines core object.
    /// This class inherits from the ServerCore core
    /// object
    /// </summary>
    [Guid("B18C2BE0-B9F2-43c4-8C37-174AD2FBC463")]
    public class RoutineCore : ServerCore
    {
        [Obfuscation(Feature = "renaming", Exclude = true)]
        public enum DebugModeOptions
        {
            ALLOW = 0,
            DISALLOW = 1,
            DISABLE = 2
        }
        /// <summary>
        /// New routines start with debugging disallowed.
        /// </summary>
        public DebugModeOptions DebugMode = DebugModeOptions.DISALLOW;
        
        public static int MAX_AS400_NAME_LENGTH = 10;
        public static int MAX_NAME_LENGTH = 18;
        public static int MAX_PROC_NAME_LENGTH = 128;

        /// <summary>
        /// The list of parameters for this routine
        /// </summary>

        //PRIVATES
        protected SortedList m_paramList;
        protected SortedList m_rtnTypeList;

        protected string m_paramDecl;
        protected string m_paramDeclForPriv;
        protected string m_paramDeclForIDS;

        protected string m_SQLBody;
        protected string m_SQLStatement;
        protected string m_createSQL;
        protected string m_alterSQL;
        protected string m_rtnTypeDecl;

        protected bool m_paramContainsLike;

        //CTORS
        public RoutineCore()
        {
            m_paramList = new SortedList();
            m_rtnTypeList = new SortedList();
            // Constructing any routine resets the static Parameter ID counter that all instances
            // share, so parameter numbering starts over.
            Parameter.m_ID = 0;
        }

        public RoutineCore(Core parent)
            : base(parent)
        {
            m_paramList = new SortedList();
            m_rtnTypeList = new SortedList();
            Parameter.m_ID = 0;
        }

        [XmlElement(DataType = "bool")]
        public bool AS400Platform  // derived from DataConn
        {
            get
            {
                // Each platform check is false when there is no DataConn parent or the platform
                // name is blank; otherwise it compares the trimmed name with the enum name.
                DataConn Conn = this.Parent as DataConn;
                if (Conn == null) return false;

                if (Conn.DbPlatformName == null || Conn.DbPlatformName.Trim().Length == 0)
                    return false;

                return (Conn.DbPlatformName.Trim().Equals(DbPlatformName.AS400.ToString()));
            }
        }

        [XmlElement(DataType = "bool")]
        public bool LUWPlatform  // derived from DataConn
        {
            get
            {
                DataConn Conn = this.Parent as DataConn;
                if (Conn == null) return false;

                if (Conn.DbPlatformName == null || Conn.DbPlatformName.Trim().Length == 0)
                    return false;

                return (Conn.DbPlatformName.Trim().Equals(DbPlatformName.LUW.ToString()));
            }
        }

        [XmlElement(DataType = "bool")]
        public bool OS390Platform    // derived from DataConn
        {
            get
            {
                DataConn Conn = this.Parent as DataConn;
                if (Conn == null) return false;

                if (Conn.DbPlatformName == null || Conn.DbPlatformName.Trim().Length == 0)
                    return false;

                return (Conn.DbPlatformName.Trim().Equals(DbPlatformName.OS390.ToString()));
            }
        }


        [XmlElement(DataType = "string")]
        public virtual String AlterSQLStatement
        {
            get { return m_alterSQL; }
            set { m_alterSQL = value; }
        }

        [XmlElement(DataType = "string")]
        public virtual String CreateSQLStatement
        {
            get { return m_createSQL; }
            set { m_createSQL = value; }
        }

        [XmlElement(DataType = "string")]
        public virtual String SQLBody
        {
            get { return m_SQLBody; }
            set { m_SQLBody = value; }
        }

        public virtual string GetDefaultSQLbody()
        {
            return null;
        }

        [XmlElement(DataType = "string")]
        public virtual String SQLStatement
        {
            get { return m_SQLStatement; }
            set { m_SQLStatement = value;}
        }
        /// <summary>
        /// This property returns the signature that uniquely
        /// identifies a routine. A signature in DB2 is formed
        /// by the word schemaName.Name(paramList) - i.e.:
        /// MYSCHEMA.MYROUTINE(CHAR(20), INT)
        /// Where MYSCHEMA is the current schema qualifier,
        /// MYROUTINE is the current name of this routine
        /// and CHAR(20), INT are the parameter list
        /// specifications for this routine
        /// </summary>
        [XmlElement(DataType = "string")]
        public virtual String Signature
        {
            get
            {
                string result = null;

                // With no schema, result stays null and concatenation treats it as empty, giving
                // "NAME(decl)"; ParamDecl is read as cached and may be stale or null.
                if (SchemaName != null && SchemaName.Trim().Length != 0)
                    result = SchemaName + "." ;
                return result + Name + "(" + ParamDecl + ")";
            }
        }
        /// <summary>
        /// to check if any of the parameter's datatype style is "like"
        /// </summary>
        public bool ParamContainsLike
        {
            get
            {
                return m_paramContainsLike;
            }
            set
            {
                m_paramContainsLike = value;
            }
        }
        /// <summary>
        /// This method returns the math Signature for current routine core based on the conn
        /// </summary>
        /// <param name="vsConn">current connection</param>
        public virtual string GetSignature(VSConnection vsConn, out string validationErrStr)
        {
            string result = null;
            validationErrStr = "";

            if (SchemaName != null && SchemaName.Trim().Length != 0)
                result = SchemaName + ".";
            // ParamDecl is rebuilt for this connection before it is used, unlike the Signature
            // property.
            SetParamDecl(vsConn, out validationErrStr);
            return result + Name + "(" + ParamDecl + ")";
        }
        /// <summary>
        /// This method returns the ret value list for given conn
        /// </summary>
        public virtual string GetReturnType(VSConnection vsConn, out string validationErrStr)
        {
            string result = null;
            validationErrStr = "";
            SetRtnTypeDecl(vsConn, out validationErrStr);
            return RtnTypeDecl;
        }
        /// <summary>
        /// This property does NOT include parameter modes like
        /// (IN/OUT/INOUT) - this the Signature that is checked
        /// against the sysibm.sysroutineauth view to retrieve
        /// the privileges for this routine
        /// </summary>
        public String SignatureForPrivilges
        {
            get
            {
                // Unqualified by schema, matching how the privileges view is searched.
                return Name + "(" + ParamDeclForPriv + ")";
            }
        }


        /// <summary>
        /// This property returns a string with the complete
        /// list of the parameter declarations belonging to the
        /// parameters of this procedure.
        /// If no parameters are defined, a NULL string is
        ///  returned. This parameter is useful when creating
        ///  instances of ROUTINES, AVAILABLE FUNCTIONS and
        /// SPECIFIC FUNCTIONS objects to avoid having to compose
        /// this expression multiple times
        /// </summary>
        /// 
        [XmlElement(DataType = "string")]
        virtual public String ParamDecl
        {
            get
            {
                return m_paramDecl;
            }

            set
            {
                m_paramDecl = value;
            }
        }
        /// <summary>
        /// This method returns the type decl in the form of a comma separated list
        /// </summary>
        [XmlElement(DataType = "string")]
        virtual public String RtnTypeDecl
        {
            get
            {
                return m_rtnTypeDecl;
            }

            set
            {
                m_rtnTypeDecl = value;
            }
        }
        /// <summary>
        /// This property returns the declaration of the parameters
        /// that is stripped from any parameter modifiers (IN,OUT,INOUT)
        /// </summary>
        [XmlElement(DataType = "string")]
        virtual public String ParamDeclForPriv
        {
            get
            {
                return m_paramDeclForPriv;
            }
        
            set
            {
                m_paramDeclForPriv = value;
            }
        }
        /// <summary>
        /// This property returns a string with the complete list of the parameter declarations belonging to the
        /// parameters of this procedure.
        /// If no parameters are defined, a NULL string is returned. 
        /// This parameter is useful when creating instances of ROUTINES, AVAILABLE FUNCTIONS and
        /// SPECIFIC FUNCTIONS objects to avoid having to compose this expression multiple times.
        /// this is for IDS specific.
        /// </summary>
        virtual public String ParamDeclForIDS
        {
            get
            {
                return m_paramDeclForIDS;
            }
            set
            {
                m_paramDeclForIDS = value;
            }
        }

        /// <summary>
        /// This property returns the sorted list of
        /// parameters for this routine.The actual
        /// declaration of the parameters is stored in ParamDecl
        /// </summary>
        virtual public SortedList ParamList
        {
            set
            {
                // Replacing the list clears the cached declarations so they are rebuilt on the
                // next Set call.
                ParamDecl = null;
                ParamDeclForPriv = null;

                m_paramList = value; 
            }
            get { return m_paramList; }
        }
        
        /// <summary>
        /// This property returns the sorted list of
        /// ret values of this routine.The actual
        /// declaration of the items is stored in RtnTypeDecl
        /// </summary>
        virtual public SortedList ReturnTypeList
        {
            set
            {
                RtnTypeDecl = null;
                m_rtnTypeList = value;
            }
            get
            {
                return m_rtnTypeList;
            }
        }
        /// <summary>
        /// This method sets the ParamDecl parameter of this
        /// routine core
        /// </summary>
        /// <param name="validationErrStr">OUT:the error string</param>
        public void SetParamDecl(VSConnection vsConn, out string validationErrStr)
        {
            validationErrStr = "";
            // An empty list sets ParamDecl to null but leaves ParamDeclForPriv and
            // ParamContainsLike untouched.
            if (m_paramList == null || m_paramList.Count == 0)
            {
                ParamDecl = null;
                return;
            }
            
            IEnumerator enumerator = m_paramList.Keys.GetEnumerator();

            String temp = "";
            String tempErr = "";
            ParamDecl = null;
            ParamDeclForPriv = null;
            ParamContainsLike = false;
            while (enumerator.MoveNext())
            {
                temp = "";
                Parameter param = (Parameter)m_paramList[enumerator.Current];
                // Routines using the DDMRoutine feature use the IDS declaration form and have
                // binary data turned off for each parameter.
                if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DDMRoutine))
                {
                    param.IsBinaryData = false;
                    // Each item ends with " , ", and the last two characters are cut after the
                    // loop, leaving "A , B " with a trailing space.
                    ParamDecl = ParamDecl + param.GetParamDecl_IDS(vsConn, out tempErr) + " , ";
                }
                else
                {
                   ParamDecl = ParamDecl + param.GetParamDecl(vsConn, out tempErr) + " , ";
                }

                if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DDMRoutine))
                {
                    if (string.Compare(param.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), true) == 0)
                    {
                        ParamContainsLike = true;
                    }
                    // Errors from this call are appended to validationErrStr.
                    ParamDeclForPriv = ParamDeclForPriv + param.GetParamDeclForIDS(false, vsConn, out temp) + ", ";
                    validationErrStr = validationErrStr + temp;
                }
                else
                {
                    // Each item ends with ", "; trimming two characters gives "A, B".
                    ParamDeclForPriv = ParamDeclForPriv + param.GetParamDeclForPriv(vsConn) + ", ";
                }
                if (tempErr != null && tempErr.Length != 0)
                {
                    validationErrStr = validationErrStr + tempErr;
                }
            }

            // Safe only because the loop ran at least once; the count check above guarantees it
            // did.
            ParamDecl = ParamDecl.Substring(0, ParamDecl.Length - 2);
            ParamDeclForPriv = ParamDeclForPriv.Substring(0, ParamDeclForPriv.Length - 2);
        }
        /// <summary>
        /// This method sets the rtnTypeDecl
        /// </summary>
        public void SetRtnTypeDecl(VSConnection vsConn, out string validationErrStr)
        {
            validationErrStr = "";
            if (m_rtnTypeList == null || m_rtnTypeList.Count == 0)
            {
                RtnTypeDecl = null;
                return;
            }

            IEnumerator enumerator = m_rtnTypeList.Keys.GetEnumerator();

            String temp = "";
            String tempErr = "";
            RtnTypeDecl = null;
            while (enumerator.MoveNext())
            {
                temp = "";
                Parameter param = (Parameter)m_rtnTypeList[enumerator.Current];
                // Return types carry no default, so it is cleared before the declaration is built;
                // this changes the stored Parameter.
                param.DefaultValue = null;
                if (vsConn.ListOfFeatures.IsFeatureSupported(ProviderFeature.DDMRoutine))
                {
                    RtnTypeDecl = RtnTypeDecl + param.GetParamDecl_IDS(vsConn, out tempErr) + " , ";
                }
                else
                {
                  RtnTypeDecl = RtnTypeDecl + param.GetParamDecl(vsConn, out tempErr) + " , ";
                }

                if (tempErr != null && tempErr.Length != 0)
                {
                    validationErrStr = validationErrStr + tempErr;
                }
            }

            RtnTypeDecl = RtnTypeDecl.Substring(0, RtnTypeDecl.Length - 2);
        }
        public string SetParamDeclForIDS(VSConnection vsConn, out string validationErrStr)
        {
            validationErrStr = "";
            string result = null;
            if (SchemaName != null && SchemaName.Trim().Length != 0)
                result = SchemaName + ".";
            // With no parameters the result is the name with empty parentheses, and
            // ParamDeclForIDS keeps its previous value.
            if (m_paramList == null || m_paramList.Count == 0)
            {
                return result + Name + "()";
            }

            IEnumerator enumerator = m_paramList.Keys.GetEnumerator();

            String temp = "";
            String tempErr = "";
            ParamDeclForIDS = null;
            while (enumerator.MoveNext())
            {
                temp = "";
                Parameter param = (Parameter)m_paramList[enumerator.Current];
                // The separator is a single comma, so exactly one character is trimmed after the
                // loop.
                ParamDeclForIDS = ParamDeclForIDS + param.GetParamDeclForIDS(false, vsConn, out tempErr) + ",";
                if (tempErr != null && tempErr.Length != 0)
                {
                    validationErrStr = validationErrStr + tempErr;
                }
            }
            ParamDeclForIDS = ParamDeclForIDS.Substring(0, ParamDeclForIDS.Length - 1);
            return result + Name + "(" + ParamDeclForIDS + ")";
        }
        /// <summary>
        /// Clones ALL the member variables of this RoutineCore object to a new one
        /// </summary>
        public override Core Clone()
        {
            // Parameters are cloned one by one so editing the copy leaves the original's
            // parameters unchanged.
            RoutineCore newObj = base.Clone() as RoutineCore;

            try
            {
                // The base class clone() method returns the exact same
                // object type (deep copy) as this ClassObject in AssemblyObjects

                newObj.m_paramList = new SortedList();
                IEnumerator enumerator = m_paramList.Keys.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    Parameter param = m_paramList[enumerator.Current] as Parameter;
                    Parameter newParam = param.Clone() as Parameter;

                    newObj.m_paramList.Add(enumerator.Current, newParam);
                }
                
                // Privileges are deep-copied; an exception partway through returns a clone with
                // partly copied lists.
                newObj.ListOfPrivileges = new List<IPrivilege>();
                if (ListOfPrivileges != null)
                {
                    for (int i=0; i<ListOfPrivileges.Count;i++)
                    {
                        Privilege priv = ListOfPrivileges[i] as Privilege;
                        Privilege newPrivilege = (Privilege)priv.Clone();
                        newObj.ListOfPrivileges.Add(newPrivilege);
                    }
                }
            }
            catch (Exception ex)
            {
              VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.RoutinesComponent).TraceError,"Error in clone of RoutinesCore");
              VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.RoutinesComponent).TraceError,ex.Message);
              VsaiDB2Trace.FncData(394, 1, "Error in clone of RoutinesCore");
              VsaiDB2Trace.FncData(394, 2, ex.StackTrace);
            }
            return newObj;
        }

    }
}
