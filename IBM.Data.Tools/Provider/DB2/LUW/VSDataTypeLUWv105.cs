/*
 * Maps type names, driver enums and .NET types for DB2 LUW 10.5, handling BINARY and VARBINARY
 * itself and passing every other name to the base class. Most lookups trim and upper-case the name
 * with the invariant culture before comparing it with the type constants. _ClassFactory also maps
 * several character and large object names to their classes, and
 * _GetAllInstancesOfTheDataTypesAsArray adds binary entries to the base catalogue.
 */
using IBM.Data.DB2;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using System;
using System.Collections;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
    /// <summary>
    /// Data type handling for DB2 LUW version 10.5 and later, adding BINARY and VARBINARY
    /// </summary>
    public class VSDataTypeLUWv105 : VSDataTypeDB2
    {
        public VSDataTypeLUWv105()
            : base()
        {
        }

        public VSDataTypeLUWv105(VSConnection vsConn)
            : base(vsConn)
        {
        }

        public VSDataTypeLUWv105(String type)
            : base(type)
        {
        }

        /// <summary>
        /// Creates the data type instance for the given type name
        /// </summary>
        override public VSDataType _ClassFactory(String type)
        {
            if (type == null)
            {
                // A null name defaults to a VARCHAR instance instead of reaching the base factory.
                return new IBMDB2VarChar();
            }
            type = type.Trim().ToUpperInvariant();
            if (type.Equals(VSDataType.SQL_TYPE_BINARY))
            {
                // Only BINARY is matched here; VARBINARY, like any unmatched name, falls through
                // to the base factory.
                return new IBMDB2Binary();
            }
            if (type.Equals(VSDataType.SQL_TYPE_CLOB))
            {
                return new IBMDB2Clob();
            }
            if (type.Equals(VSDataType.SQL_TYPE_BLOB))
            {
                return new IBMDB2Blob();
            }
            if (type.Equals(VSDataType.SQL_TYPE_DBCLOB))
            {
                return new IBMDB2DBClob();
            }
            if (type.Equals(VSDataType.SQL_TYPE_CHARACTER))
            {
                return new IBMDB2Character();
            }
            // Both the CHAR and CHARACTER names produce the same character class.
            if (type.Equals(VSDataType.SQL_TYPE_CHAR))
            {
                return new IBMDB2Character();
            }
            if (type.Equals(VSDataType.SQL_TYPE_VARCHAR))
            {
                return new IBMDB2VarChar();
            }
            if (type.Equals(VSDataType.SQL_TYPE_GRAPHIC))
            {
                return new IBMDB2Graphic();
            }
            if (type.Equals(VSDataType.SQL_TYPE_VARGRAPHIC))
            {
                return new IBMDB2VarGraphic();
            }
            // The name passed on is already trimmed and upper-cased.
            return base._ClassFactory(type);
        }

        override public String _GetDB2TypeFromIBMDataDB2DtypeEnum(Enum type)
        {
            // type must not be null. Equals on a boxed enum matches only the same enum type and
            // value, so only DB2Type members can reach these branches.
            if (type.Equals(DB2Type.VarBinary))
            {
                return VSDataType.SQL_TYPE_VARBINARY;
            }
            if (type.Equals(DB2Type.Binary))
            {
                return VSDataType.SQL_TYPE_BINARY;
            }
            return base._GetDB2TypeFromIBMDataDB2DtypeEnum(type);
        }

        override public Object _GetIBMDataDB2EquivalentDtypeEnum(String type)
        {
            // A null name is passed to the base unchanged; the comparisons call Equals on the
            // constants, so null cannot throw here.
            if (type != null)
            {
                type = type.Trim().ToUpperInvariant();
            }
            if (VSDataType.SQL_TYPE_BINARY.Equals(type))
            {
                return DB2Type.Binary;
            }
            if (VSDataType.SQL_TYPE_VARBINARY.Equals(type))
            {
                return DB2Type.VarBinary;
            }
            return base._GetIBMDataDB2EquivalentDtypeEnum(type);
        }

        override public Type _GetVSSystemEquivDataType(String type)
        {
            if (type == null)
            {
                return typeof(string);
            }
            type = type.Trim().ToUpperInvariant();
            if (type.Equals(VSDataType.SQL_TYPE_BINARY) ||
                type.Equals(VSDataType.SQL_TYPE_VARBINARY))
            {
                // Both binary types map to byte arrays, matching the UTF-8 byte output of the
                // varbinary ConvertValue.
                return typeof(byte[]);
            }
            return base._GetVSSystemEquivDataType(type);
        }

        override public SortedList _GetAllInstancesOfTheDataTypesAsArray()
        {
            SortedList list = base._GetAllInstancesOfTheDataTypesAsArray();
            // Entries are added only to a non-null base list; SortedList.Add throws if the base
            // list already holds either key.
            if (list != null)
            {
                list.Add(VSDataType.SQL_TYPE_BINARY
                         , VSDataType.ClassFactory(VSDataType.SQL_TYPE_BINARY));
                list.Add(VSDataType.SQL_TYPE_VARBINARY
                         , VSDataType.ClassFactory(VSDataType.SQL_TYPE_VARBINARY));
            }
            return list;
        }

        override public String _GetVSSystemEquivDataTypeToString(String type)
        {
            if (type == null)
            {
                return "string";
            }
            type = type.Trim().ToUpperInvariant();
            if (type.Equals(VSDataType.SQL_TYPE_BINARY) ||
                type.Equals(VSDataType.SQL_TYPE_VARBINARY))
            {
                // Returns the CLR name "Byte[]", unlike the lowercase "string" returned for a null
                // name.
                return "Byte[]";
            }
            return base._GetVSSystemEquivDataTypeToString(type);
        }
    }
}
