using System;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// This calss implements the custom object item comparer provided by VS database components
    /// </summary>
    public sealed class DB2ObjectItemComparer : AdoDotNetObjectItemComparer
    {
        /// <summary>
        /// Initializes an instance of a new DB2ObjectItemComparer using the specified connection.
        /// </summary>
        /// <param name="connection"></param>
        public DB2ObjectItemComparer(DataConnection connection) : base(connection)
        {
        }

        /// <summary>Compares an identifier part with a value, ignoring surrounding blanks of the first part.</summary>
        public override int Compare(string typeName, object[] identifier, int identifierPart, object value)
        {
            int result = -99;
            
            // The caller's identifier array is changed in place: part 0 is trimmed. value must be
            // non-null here, or ToString throws.
            if (identifierPart == 0 && identifier[0] != null)
            {
                identifier[0] = identifier[0].ToString().Trim();
                value = value.ToString().Trim();
            }

            result = base.Compare(typeName, identifier, identifierPart, value);
            

            return result;
        }

        /// <summary>Compares two property values of the given object type.</summary>
        public override int Compare(string typeName, string propertyName, object value1, object value2)
        {
            int result = -99;

            // All Table and View property values compare as equal, so no property change is ever
            // seen on these types.
            if (String.Compare(typeName, "Table") == 0 || String.Compare(typeName, "View") == 0)
            {
                return 0;
            }

            // Ordinal may arrive as text; both sides are made integers so "10" sorts after "9". A
            // non-numeric string throws.
            if (String.Compare(typeName, "TableColumn") == 0 && String.Compare(propertyName, "Ordinal") == 0)
            {
                if(value1.GetType().Name.Equals("String"))
                    value1 = Convert.ToInt32(value1); 

                if(value2.GetType().Name.Equals("String"))
                    value2 = Convert.ToInt32(value2); 
            }

            result = base.Compare(typeName, propertyName, value1, value2);
            

            return result;
        }
    }
}
