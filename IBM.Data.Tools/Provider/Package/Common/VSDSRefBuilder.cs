using System;

using Microsoft.VisualStudio.Data;


namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// VSDSRefBuilder class
    /// This class is used to Build the dataReference object which is used to search and find the object in the treenode.
    /// So mapping is also necessary between the provider planform object and the VS platform object For Example SCHEMA_SE is
    /// equivalent  with the system object ,So the Tree Node repesenting the DataReference named Schema is renamed as SYSTEM when 
    /// get index() function is executed. So we need to build SYSTEM
    /// </summary>
    public sealed class VSDSRefBuilder : DSRefBuilder 
    {
        public VSDSRefBuilder ()
        {
        }
        /// <summary>
        /// This function Append to DBNAme to the specified identifier
        /// </summary>
        /// <param name="dsRef"></param>
        /// <param name="typeName"></param>
        /// <param name="identifier"></param>
        /// <param name="parameters"></param>
        public override void AppendToDSRef(object dsRef, string typeName, object[] identifier, object[] parameters)
        {
            #region 135236:Exception in VS when connecting to V9 LUW using IIS
            // Schema references of type SCHEMA__SE, compared upper-cased, are never appended, so
            // the data reference does not get that level of the path.
            if (typeName.ToUpperInvariant() != "SCHEMA__SE")
            {
            #endregion
                base.AppendToDSRef(dsRef, typeName, identifier, parameters);
            #region 135236:Exception in VS when connecting to V9 LUW using IIS
            }
            #endregion
        }
        /// <summary>
        /// Builds a DataReference reference object.
        /// </summary>
        /// <param name="typeName">Name of the type of object described by the X DSRef.</param>
        /// <param name="identifier">The identifying components of a data source object reference.</param>
        /// <param name="parameters">The parameter components of a data source object reference.</param>
        /// <returns>A data reference object.</returns>
        public object BuildDSRef(string typeName, object[] identifier, object[] parameters)
        {
            return base.BuildDSRef(typeName, identifier, parameters);
        }
    }
}
