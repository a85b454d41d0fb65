using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Xml.Serialization;
using System.Xml;

using System.Diagnostics;

using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

/// <summary>
/// IBM.Data.Tools.BravoZa:
/// Broad classification of IBM graphical objects 
/// that represent underline DBMS Objects
///  |--- ForeignKey
/// </summary>
///

namespace IBM.Data.Tools.BravoZa
{
    using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

    /// <summary>
    /// Implementation of Foreign Keys
    /// </summary>
    public class ForeignKey : ColumnsCore, IForeignKey
    {

        // Possible Constants used in Update and Delete actions.
        // May -but not need to- match the XML ones, e.g. FOREIGN_KEY_ON_UPDATE_XMLTAG,
        //     FOREIGN_KEY_ACTION_ON_UPDATE, etc....

        public const string NO_ACTION = "NO ACTION";
        /// <summary>
        /// These are the values expected by ActionOnUpdate and ActionOnDelete, though the setters
        /// do not check against them.
        /// </summary>
        public const string RESTRICT = "RESTRICT";
        public const string CASCADE = "CASCADE";
        public const string SET_NULL = "SET NULL";
        public const string SET_DEFAULT = "SET DEFAULT";


        // The Foreign Key - Table information
        protected string m_FKTableName;
        protected string m_FKTableSchema;

        // The Foreign Key - Update/Delete behavior information
        protected string m_actionOnUpdate;  // Allowed values: NO ACTION, RESTRICT, CASCADE, SET NULL, SET DEFAULT
        protected string m_actionOnDelete;  //    has defaults in constructor

        /// <summary>
        /// Keyed list whose values are strings; Clone copies only the entries whose value is not
        /// null.
        /// </summary>
        private SortedList m_externalPrimaryKeys;

        /// <summary> This member and corresponding property is only used "temporarily" when
        /// opening a model. Of Course there is no support to serialize this.
        /// </summary>
        protected string m_originalName;

        /// <summary>  Get or Set the "internal" name of this object: used for write operations. </summary>
        public string OriginalName
        {
            get { return m_originalName; }
            set { m_originalName = value; }
        }



        public ForeignKey()
        {
            m_externalPrimaryKeys = new SortedList();
            // A new key defaults to NO ACTION for both delete and update until set.
            m_actionOnDelete = NO_ACTION;
            m_actionOnUpdate = NO_ACTION;
        }

        [XmlElement(DataType = "string")]
        public string ForeignKeyTableName
        {
            get { return m_FKTableName; }
            set
            {
                // Blank or whitespace names are stored as null so "not set" has a single form;
                // other values are normalized as user identifiers.
                if (value == null || value.Trim().Length == 0)
                    m_FKTableName = null;
                else
                    m_FKTableName = Utilities.FormatUserIdentifier(value);
            }
        }

        [XmlElement(DataType = "string")]
        public string ForeignKeyTableSchema
        {
            get { return m_FKTableSchema; }
            set
            {
                if (value == null || value.Trim().Length == 0)
                    m_FKTableSchema = null;
                else
                    m_FKTableSchema = Utilities.FormatUserIdentifier(value);
            }
        }

        [XmlElement(DataType = "string")]
        public string ActionOnUpdate
        {
            get { return m_actionOnUpdate; }
            set
            {
                // Blank assigns null rather than the NO ACTION default the constructor gives.
                if (value == null || value.Trim().Length == 0)
                    m_actionOnUpdate = null;
                else
                    m_actionOnUpdate = Utilities.FormatUserIdentifier(value);
            }
        }

        [XmlElement(DataType = "string")]
        public string ActionOnDelete
        {
            get { return m_actionOnDelete; }
            set
            {
                if (value == null || value.Trim().Length == 0)
                    m_actionOnDelete = null;
                else
                    m_actionOnDelete = Utilities.FormatUserIdentifier(value);
            }
        }



        public virtual SortedList ExternalPrimaryKeys
        {
            get { return m_externalPrimaryKeys; }
            set
            {
                m_externalPrimaryKeys = value;
            }

        }

        public override int ExecuteCreateObject(string sql)
        {
            // Parent is cast directly; a parent that is not a DataConn throws InvalidCastException
            // here.
            DataConn Conn = (DataConn)Parent;  // Parent of Column is always a DataConn (object)
            return (Conn.VsConnInst.ForeignKeysObjectProvider).ExecuteCreateObject(this, sql);
        }

        public override int ExecuteAlterObject(IServerCore newDbObject, string sql)
        {
            DataConn Conn = (DataConn)Parent;  // Parent of Column is always a DataConn (object)
            return (Conn.VsConnInst.ForeignKeysObjectProvider).ExecuteAlterObject(this, (IForeignKey)newDbObject, sql);
        }

        public override int ExecuteDropObject(string sql)
        {
            DataConn Conn = (DataConn)Parent;  // Parent of Column is always a DataConn (object)
            return (Conn.VsConnInst.ForeignKeysObjectProvider).ExecuteDropObject(this, sql);
        }

        public override UIPropertyClass GetUIColumnPropertyInst()
        {
            DataConn Conn = (DataConn)Parent;  // Parent of Column is always a DataConn (object)
            return (Conn.VsConnInst.ForeignKeysObjectProvider).UIParamPropertiesInst;
        }

        /// <summary>
        /// The provider's shared property instance is rebuilt and then returned, so every caller
        /// gets that same provider-owned object.
        /// </summary>
        public override UIPropertyClass CreateUIParamPropertyInst()
        {
            DataConn Conn = (DataConn)Parent;
            (Conn.VsConnInst.ForeignKeysObjectProvider).CreateUIParamPropertyInst();
            return (Conn.VsConnInst.ForeignKeysObjectProvider).UIParamPropertiesInst;
        }

        public override UIPropertyClass InitializeUIParamPropertyInst()
        {
            DataConn Conn = (DataConn)Parent;
            (Conn.VsConnInst.ForeignKeysObjectProvider).InitializeUIParamPropertyInst(this);
            return (Conn.VsConnInst.ForeignKeysObjectProvider).UIParamPropertiesInst;
        }

        /// <summary>
        /// Returns the list of columns in a string format
        /// </summary>
        /// 
        public string GetColumnsString()
        {
            string temp = null;
            try
            {
                // Null when there are no columns, and also when the list is empty because temp
                // stays null.
                if (m_listOfColumns == null) return null;

                IEnumerator enumerator = m_listOfColumns.Keys.GetEnumerator();

                String colString;

                while (enumerator.MoveNext())
                {
                    colString = "";
                    colString = (string)m_listOfColumns[enumerator.Current];
                    // Values are joined in key order, each followed by ", "; the last two
                    // characters are then trimmed, e.g. A and B give "A, B, " then "( A, B )".
                    temp = (temp == null) ? colString + ", " : temp + colString + ", ";
                }

                if (temp != null)
                {
                    temp = temp.Substring(0, temp.Length - 2);
                    temp = "( " + temp + " )";
                }

                return temp;
            }
            
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaComponent).TraceError,ex.Message);
                VsaiDB2Trace.FncData(380, 1, ex.StackTrace);
            }
            // On failure, whatever was built so far, possibly null or unwrapped, is returned.
            return temp;
        }

        /// <summary>
        /// Clones ALL the member variables of a ForeignKey object to a new one
        /// </summary>
        public override Core Clone()
        {
            // The base clone makes the object; the primary key list is rebuilt here so the copy
            // does not share the original's SortedList.
            ForeignKey newObj = base.Clone() as ForeignKey;

            if (newObj == null) return null; //clone failed

            // Here clone the MORE specific object members
            try
            {
              // Null-valued entries are dropped, so the clone may hold fewer keys; a non-string
              // value throws and leaves a partial list.
              newObj.m_externalPrimaryKeys = new SortedList();
              IEnumerator enumerator = m_externalPrimaryKeys.Keys.GetEnumerator();

              while (enumerator.MoveNext())
              {
                  string pKey = (string)m_externalPrimaryKeys[enumerator.Current];

                  if (pKey != null)
                      newObj.m_externalPrimaryKeys.Add(enumerator.Current,
                                  pKey);
              }
            }
            catch (Exception ex)
            {
              VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaComponent).TraceError,
                    "Error occurred during clone of ForeignKey object");
              VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.BravoZaComponent).TraceError,ex.Message);
              VsaiDB2Trace.FncData(379, 1, "Error occurred during clone of ForeignKey object");
              VsaiDB2Trace.FncData(379, 2, ex.StackTrace);
            }
            return newObj;
        }

    } // end public class Foreignkey

}
