/*
 * Wraps a VSDataType made by a connection's data type factory and keeps that connection, so the
 * type can be re-created by name and cloned with all of its attributes.
 */
using System;
using System.Runtime.InteropServices;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.BravoZa
{
    /////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Holds a data type instance created through a connection.
    /// </summary>
    [Guid("288532CB-497D-436b-8D29-A3FF54410319")]
    public class DataTypeObject : Core
    {
        #region Constructor Member

        /// <summary>
        /// Used by the one-argument constructor. Because it is a public static field, changing it
        /// affects every later default instance.
        /// </summary>
        public static string DefaultTypeName = VSDataType.SQL_TYPE_VARCHAR;

        public VSDataType DataType;

        private VSConnection m_Connection;
        public VSConnection GetConnection()
        {
            return m_Connection;
        }
        public void SetConnection(VSConnection connection)
        {
            m_Connection = connection;
        }
        
        /// <summary>
        /// Creates the instance with the default data type.
        /// </summary>
        public DataTypeObject(VSConnection connection) : base()
        {
            SetConnection(connection);
            // The connection is used at once, so a null connection throws here, even though
            // SetTypeName tolerates one.
            DataType = m_Connection.VsDataTypeInst._ClassFactory(DataTypeObject.DefaultTypeName);
        }
        public DataTypeObject(VSConnection connection, string val) : base()
        {
            SetConnection(connection);
            DataType = m_Connection.VsDataTypeInst._ClassFactory(val);
        }

        public string GetTypeName()
        {
            return DataType.Type;
        }

        public void SetTypeName(string value)
        {
            // Without a connection the call is ignored, and the current DataType stays.
            if(m_Connection != null)
                DataType = m_Connection.VsDataTypeInst._ClassFactory(value);
        }

        /// <summary>
        /// Does a deep clone of current instance.
        /// </summary>
        /// <returns>Reference to newly created data type instance.</returns>
        public override Core Clone()
        {
            // Rebuilds the type by name through the same connection, then copies every attribute
            // from this DataType onto the new one, so the clone holds its own DataType instance.
            DataTypeObject newClone = new DataTypeObject(GetConnection(), GetTypeName());
            DataType.CopyAllAttributes(newClone.DataType);

            return newClone;
        }
        #endregion
    }
}
