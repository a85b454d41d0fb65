/*
 * Dictionary-based lookup tables keyed by a string, with one subclass per value kind:
 * VSDataTypeInfo descriptors, DbType values, strings or plain objects.
 */
using System.Data;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// No comparer is passed to the base Dictionary, so keys match case-sensitively and adding a
	/// duplicate key with Add throws ArgumentException.
	/// </summary>
	public class TypeMappingList<T> : System.Collections.Generic.Dictionary<string, T>
	{
	    public TypeMappingList()
		{
		} 
	}

    public class ListOfDataTypeInfo: TypeMappingList<VSDataTypeInfo>
	{
	    public ListOfDataTypeInfo()
	    {
	    }
	}

    public class ListOfDatabaseTypeToDbType: TypeMappingList<DbType>
    {
        public ListOfDatabaseTypeToDbType()
        {
        }
    }

    public class ListOfDatabaseTypeToFrameworkType: TypeMappingList<string>
    {
        public ListOfDatabaseTypeToFrameworkType()
        {
        }
    }

    public class ListOfDatabaseTypeToDbTypeAsObject: TypeMappingList<object>
    {
        public ListOfDatabaseTypeToDbTypeAsObject()
        {
        }
    }
}
