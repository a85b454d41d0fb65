/*
 * Describes a table column: nullability, the schema of its data type, an action flag and an
 * ordinal, with all type details handed to a DataType built from the connection given to the
 * constructor. GetDatatypeCode turns this into the column's type declaration text for DDL. It
 * picks the timestamp form from the server's platform and version and adds NOT NULL on request.
 * Clone gives the copy the result of Dtype.Clone() in place of the DataType reference it would
 * otherwise share with the original.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.BravoZa
{
    /// <summary>
    /// A class for holding a column
    /// </summary>
    public class Column : Core, IColumn
    {
        /// <summary>
        /// Defaults to false, so a new column yields NOT NULL whenever GetDatatypeCode is asked to
        /// include nullability.
        /// </summary>
        protected Boolean m_allowNulls;

        /// <summary>
        /// The convenience properties below read Dtype.DataTypeObject with no null check, so they
        /// throw if either is null, while GetDatatypeCode returns an empty string for a null Dtype.
        /// </summary>
        public DataType Dtype;

        protected String m_dataTypeSchema;

        /// <summary>
        /// Holds an ACTION_FLAG member name as text, not its number.
        /// </summary>
        protected String m_actionFlag;

        #region PROPERTY getter/setters

        VSConnection vsConnInst;
        public VSConnection VsConnInst
        {
            get { return vsConnInst; }
            set { vsConnInst = value; }
        }

        #endregion PROPERTY getter/setters

        #region Constructor/Destructor

        public Column(
            VSConnection vsConn)
        {
            //init column specific attributes
            this.VsConnInst = vsConn;
            // The DataType gets the same connection the column keeps in VsConnInst.
            this.Dtype = new DataType(vsConn);
            setDefaults();
        }

        #region Member Variables

        private void setDefaults()
        {
            // Stores the text CREATE, so any comparison against this flag must use the enum name
            // exactly.
            m_actionFlag = IBM.Data.Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString();
        }

        #endregion

        #endregion


        #region ICore

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public virtual string ActionFlag
		{
			get{return m_actionFlag;}
			set{m_actionFlag=value;}
		}

        #endregion

        #region SERIALIZED member variables

        [System.Xml.Serialization.XmlElement(DataType = "bool")]
        public Boolean AllowNulls
		{
			get{return m_allowNulls;}
			set{m_allowNulls=value;}
		}

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public String DataTypeSchema
        {
			get{return m_dataTypeSchema;}
            // Null, empty or whitespace-only input clears the schema to null, which
            // GetDatatypeCode reads as no schema chosen; anything else goes through
            // FormatUserIdentifier before being stored.
            set
            {
                if (value == null || value.Trim().Length == 0)
                {
                    m_dataTypeSchema = null;
                }
                else
                {
                    m_dataTypeSchema = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(value);
                }
            }
		}
        #endregion



        /// <summary>
        /// Returns an empty string if Dtype, its Type or the connection is null.
        /// </summary>
        public String GetDatatypeCode(VSConnection vsConn, Boolean includeAllowNullCodeGen)
        {
            if (this.Dtype == null || this.Dtype.Type == null || vsConn == null)
            {
                return "";
            }
            
            //should write datatypeschema only when user has explicitely selected
            if (this.DataTypeSchema != null)
            {
                String strCurSchema = vsConn.GetBuiltInDataTypeSchema();
                if (this.DataTypeSchema.Equals(strCurSchema) == false)
                {
                    // This write to the DataTypeObject stays after the call returns, so later
                    // declarations use it too.
                    Dtype.DataTypeObject.DataTypeSchema = this.DataTypeSchema;
                }
                else
                {
                    // A schema equal to the connection's built-in data type schema is stored as an
                    // empty string instead of its name.
                    Dtype.DataTypeObject.DataTypeSchema = "";
                }
            }

            Boolean isTimestamp = false;
            // Both spellings are handled alike, and the comparison is case-sensitive.
            if (this.Dtype.Type == "TIMESTAMP" || this.Dtype.Type == "TIMESTMP")
            {
                int major;
                int minor;
                
                UIUtilities.getDBMajorMinorVersion(vsConn.DataConn.ServerVersion, out major, out minor);
                
                // For example UW 9.5 sets the flag and UW 9.7 doesn't; OS390 9 sets it and 10
                // doesn't; AS400 7.1 sets it and 7.2 doesn't. Any other platform name leaves it
                // false.
                if (vsConn.DataConn.DbPlatformName.Equals("UW"))
                {
                    if (major == 8 || (major == 9 && minor < 7))
                    {
                        isTimestamp = true;
                    }
                }
                else if (vsConn.DataConn.DbPlatformName.Equals("OS390"))
                {
                    if (major < 10)
                    {
                        isTimestamp = true;
                    }
                }
                else if (vsConn.DataConn.DbPlatformName.Equals("AS400"))
                {
                    if (major < 7 || (major == 7 && minor < 2))
                    {
                        isTimestamp = true;
                    }
                }
            }

            String strCode = Dtype.DataTypeObject.GetFormalDecl(isTimestamp, false /* isDescribe */);
            
            // Only both conditions together add the suffix: a declaration D becomes D NOT NULL.
            if (includeAllowNullCodeGen && !this.AllowNulls)
            {
                strCode = strCode + " NOT NULL";
            }

            return strCode;
        }
        #region convenience getter/setters

        /// <summary>
        /// These properties have no storage of their own; reading or serializing them reads the
        /// DataTypeObject, and setting them writes it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "int")]
        public int Length
        {
			get{return Dtype.DataTypeObject.Length;}
			set{Dtype.DataTypeObject.Length=value;}
		}
        public String TypeStringUnits
        {
            get { return Dtype.DataTypeObject.TypeStringUnits; }
            set { Dtype.DataTypeObject.TypeStringUnits = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "int")]
        public int Precision
		{
			get{return Dtype.DataTypeObject.Precision;}
			set{Dtype.DataTypeObject.Precision=value;}
		}

        [System.Xml.Serialization.XmlElement(DataType = "int")]
        public int Scale
		{
			get{return Dtype.DataTypeObject.Scale;}
			set{Dtype.DataTypeObject.Scale=value;}
		}

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public virtual string DefaultValue
        {
			get{return Dtype.DataTypeObject.DefaultValue;}
			set{Dtype.DataTypeObject.DefaultValue=value;}
		}

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public String Units
		{
			get{return Dtype.DataTypeObject.Unit;}
			set{Dtype.DataTypeObject.Unit=value;}
		}

        [System.Xml.Serialization.XmlElement(DataType = "bool")]
        public Boolean IsBinaryData
        {
            get { return Dtype.DataTypeObject.ForBitData; }
            set { Dtype.DataTypeObject.ForBitData = value; }
        }

        public int StartIndex
        {
            get { return Dtype.DataTypeObject.StartIndexForSerial; }
            set { Dtype.DataTypeObject.StartIndexForSerial = value; }
        }

        public String TimeQualifier
        {
            get { return Dtype.DataTypeObject.TimeQualifierForDateTime; }
            set { Dtype.DataTypeObject.TimeQualifierForDateTime = value; }
        }

        public String Storage
        {
            get { return Dtype.DataTypeObject.StorageForTextByte; }
            set { Dtype.DataTypeObject.StorageForTextByte = value; }
        }

        public int Reserve
        {
            get { return Dtype.DataTypeObject.ReserveForNVarchar; }
            set { Dtype.DataTypeObject.ReserveForNVarchar = value; }
        }
        #endregion convenience getter/setters

        /// <summary>
        /// Public field serialized as an int element; nothing in this class sets it.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "int")]
        public Int32 ColNo;

        public override Core Clone()
        {
            Column c = base.Clone() as Column;
            // Replaces the DataType reference the base copy holds, so setting Length or Scale on
            // the copy writes to the cloned DataType instead of the original's.
            c.Dtype = (DataType)this.Dtype.Clone();
            return c;
        }        
    }
}
