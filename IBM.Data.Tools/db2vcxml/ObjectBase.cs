using System;
using System.Xml;

namespace IBM.Data.Tools.db2vcxml
{
    /// <summary>
    /// Class <c>ObjectBase</c> specifies the Object Base structure for storing information
    /// regarding the folders (same applies to menus)
    /// </summary>
    public class ObjectBase
    {
        /// <summary>
        /// <c>node</c> stores an xml node object
        /// </summary>
        public readonly XmlNode node;
        /// <summary>
        /// <c>weight</c> stores the weight of the Object. This value is used for
        /// sortting
        /// </summary>
        public readonly int weight;
        /// <summary>
        /// <c>ID</c> stores the ID of this factory
        /// </summary>
        public readonly string ID;

        /// <summary>
        /// Constructor <c>ObjectBase</c> instantiates the <c>ObjectBase</c> parent object
        /// </summary>
        /// <param name="node">
        /// an xml node repesenting UserUI.(Folders/Menus).(Folder/Menu)
        /// </param>
        /// <param name="ID">
        /// ID of the factory (similiar to COM)
        /// </param>
        /// <param name="weight">
        /// the weight of the Object
        /// </param>
        public ObjectBase(XmlNode node, string ID, int weight)
        {
            // Fields are readonly, so ID and weight are fixed once the object is built.
            this.node = node;
            this.weight = weight;
            this.ID = ID;
        }

        /// <summary>
        /// Method <c>getWeight</c> returns the weight the ObjectBase object
        /// </summary>
        public int getWeight()
        {
            return weight;
        }
    }

    /// <summary>
    /// Class <c>ObjectBaseWeightComparer</c> impliments the IComparer to sort
    /// ObjectBase types by weight
    /// </summary>
    public class ObjectBaseWeightComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Compare method creates a <c>ObjectBase</c> types and compares the weight
        /// to sort.
        /// </summary>
        public int Compare(Object x, System.Object y)
        {
            // Casts throw InvalidCastException for non-ObjectBase items, and a null item throws
            // too; ascending by weight unless wrapped to reverse.
            return ((ObjectBase)x).getWeight().CompareTo(((ObjectBase)y).getWeight());
        }
    }
}
