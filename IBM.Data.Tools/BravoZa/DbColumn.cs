/*
 * Holds one column's settings in two places. The action flag, nullability and data type schema
 * live in fields on the object, while length, precision, scale, default value, unit and
 * for-bit-data are read and written straight through to the ColumnDefinition held in cd. The
 * constructor stores the connection first and then builds cd from it. GetColumnDeclaration copies
 * the schema into cd's data type, asks cd for the formal type text and can append NOT NULL. Copy
 * clones the object and then gives the clone its own clone of cd.
 */
using System;

using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.BravoZa
{
	/// <summary>
	/// This class represents a column definition.
	/// </summary>
	public partial class DbColumn : Core, IColumn
	{	
		#region Constructors
		
		/// <summary>
		/// New columns start with the ADD action flag; cd is created here, so every data type
		/// accessor below depends on this constructor having run.
		/// </summary>
		public DbColumn(VSConnection connection)
		{
			SetConnection(connection);
			cd = new ColumnDefinition(connection);
				
			_InitializeDefaultValues();
		}
		
		#endregion
		#region Connection

		public VSConnection GetConnection()
		{
			return m_connection;
		}

		public void SetConnection(VSConnection connection)
		{
			m_connection = connection;
		}

		#endregion
		#region Default values
		
		private void _InitializeDefaultValues()
		{
			// The flag is kept as the enum member's name text, so readers of ActionFlag compare
			// strings rather than enum values.
			m_strActionFlag = ActionFlags.ACTION_FLAG.ADD.ToString();
		}
		#endregion
		
		#region IColumn
        /// <summary>
        /// Explicit implementation, reachable only through an IColumn reference.
        /// </summary>
        string IColumn.ActionFlag
        {
            get { return m_strActionFlag; }
            set { m_strActionFlag = value; }
        }
        /// <summary>
        /// Whether the column accepts null values
        /// </summary>
        public bool IsNullable()
        {
            return m_bIsNullable;
        }

        /// <summary>
        /// Inverse of IsNullable: SetNotNull(true) stores nullable as false.
        /// </summary>
        public void SetNotNull(bool value)
        {
            m_bIsNullable = !value;
        }
        /// <summary>
        /// Column DataTypeSchema
        /// </summary>
        public string DataTypeSchema
        {
            get
            {
                return m_strDataTypeSchema;
            }
            set
            {
                // Blank or whitespace-only input is stored as null, and GetColumnDeclaration then
                // leaves cd's schema as it was.
                if (value == null || value.Trim().Length == 0)
                    m_strDataTypeSchema = null;
                else
                    m_strDataTypeSchema = NguiUtilities.DoubleUpChars(value);
            }
        }
        /// <summary>
        /// Returns a String representation of this column
        /// in the form of a string column definition
        /// </summary>
        /// <returns></returns>
        public string GetColumnDeclaration(VSConnection connection, bool bIncludeNotNull)
        {
            string strCol = "";
            // Without a complete type name in cd or without a connection, the result is the empty
            // string.
            if (cd != null && cd.GetCompleteName() != null && connection != null)
            {
                if (this.DataTypeSchema != null)
                {
                    // don't include data type schema if it's a built-in data type
                    string strBuiltInDataTypeSchema = connection.GetBuiltInDataTypeSchema();
                    // Equals is case-sensitive, so a schema that differs from the built-in one
                    // only in letter case is kept; the value is written into cd.DataType and stays
                    // there after this call.
                    if (this.DataTypeSchema.Equals(strBuiltInDataTypeSchema))
                    {
                        cd.DataType.DataTypeSchema = "";
                    }
                    else
                    {
                        cd.DataType.DataTypeSchema = this.DataTypeSchema;
                    }
                }

                strCol = cd.DataType.GetFormalDecl(false, false);

                // Callers pass false to leave out the constraint whatever the column's
                // nullability.
                if (bIncludeNotNull == true)
                {
                    if (!IsNullable())
                        strCol = strCol + " NOT NULL";
                }
            }
            return strCol;
        }

        #region IDataType
        /// <summary>
        /// These accessors go to cd.DataType directly, so they throw NullReferenceException if cd
        /// is null.
        /// </summary>
        public int GetLength()
        {
            return cd.DataType.Length;
        }

        public void SetLength(int value)
        {
            cd.DataType.Length = value;
        }

        public int GetPrecision()
        {
            return cd.DataType.Precision;
        }

        public void SetPrecision(int value)
        {
            cd.DataType.Precision = value;
        }

        public int GetScale()
        {
            return cd.DataType.Scale;
        }

        public void SetScale(int value)
        {
            cd.DataType.Scale = value;
        }

        /// <summary>
        /// Virtual so a subclass can keep the default elsewhere; TableColumn overrides both methods
        /// to use its own field.
        /// </summary>
        public virtual string GetDefaultValue()
        {
            return cd.DataType.DefaultValue;
        }

        public virtual void SetDefaultValue(string value)
        {
            cd.DataType.DefaultValue = value;
        }

        public string GetUnit()
        {
            return cd.DataType.Unit;
        }

        public void SetUnit(string value)
        {
            cd.DataType.Unit = value;
        }

        /// <summary>
        /// For-Bit-Data Attribute of Char/Varchar Data Type.
        /// </summary>
        public bool GetForBitData()
        {
            return cd.DataType.ForBitData;
        }

        public void SetForBitData(bool value)
        {
            cd.DataType.ForBitData = value;
        }
        #endregion
        #endregion
        #region ICloneable Members

        public override Core Copy()
        {
            // base.Clone's result is cast with as, and cd is then replaced on the clone so it does
            // not refer to this column's definition.
            DbColumn colClone = (base.Clone() as DbColumn);
            
            // make a deep copy of the data object
            colClone.cd = (ColumnDefinition) this.cd.Clone();
            
            return colClone;
        }

        #endregion
    }
}
