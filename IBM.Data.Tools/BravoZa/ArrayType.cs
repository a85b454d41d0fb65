/*
 * Holds an array type's description as seven strings, each exposed through a property that
 * XmlSerializer writes as an XML element named after the property. Nothing is validated or
 * converted, so values such as Length and Scale stay as whatever text the caller set.
 */
using System.Xml.Serialization;

using IBM.Data.Tools.Utilities.Common;



namespace IBM.Data.Tools.BravoZa
{
    public class ArrayType
    {
        /// <summary>
        /// Every field starts null, and by XmlSerializer's default a null string property is left
        /// out of the output instead of being written as an empty element.
        /// </summary>
        private string name = null;
        private string schema = null;
        private string source_type = null;
        private string length = null;
        private string scale = null;
        private string array_elements = null;
        private string owner_type = null;

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string ArrayName
        {
            get{ return name; }
            set{ name = value;}
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string ArraySchema
        {
            get { return schema; }
            set { schema = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string SourceType
        {
            get { return source_type; }
            set { source_type = value; }
        }

        /// <summary>
        /// Length is a string here, unlike Column's int Length, so no range or format check
        /// applies.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string Length
        {
            get { return length; }
            set { length = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string ArrayElements
        {
            get { return array_elements; }
            set { array_elements = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string OwnerType
        {
            get { return owner_type; }
            set { owner_type = value; }
        }
    }


}
