using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Extension.Common;
using System.Xml.Serialization;

namespace IBM.Data.Tools.ModelExtension.Common
{
    /// <summary>
    /// This class is meant to represent the xpath definition that we will use to determine 
    /// what steps need to be taken to obtain dependetn information for the designer.
    /// </summary>
    public class MExtensionDesignMetaData
    {
        public MExtensionDesignMetaData()
	    {
	    }
    }

     
    #region classes representing the Xml
    /// <summary>
    /// Class representing the ModelExtensionInformation element
    /// </summary>
    [XmlRoot("ModelExtensionInformation", IsNullable = false)]
    public class ExtensionInformation
    {
        [XmlElement("IBMExtensionDefinition", IsNullable = true)]
        public ExtensionDefinition[] IBMExtensionDefinition;


        [XmlElement("TypeExtensions", IsNullable = true)]
        public TypeExtensions typeExtensionRoot;
    }

    public class TypeExtensions
    {
        [XmlElement("TypeExtension")]
        public TypeExtension[] typeExtensions;
    }

    public class TypeExtension
    {
        [XmlElement("CommandBindings")]
        public CommandBindings commandBindings;
    }

    public class CommandBindings
    {
        [XmlElement("CommandBinding")]
        public CommandBinding[] CommandBinding;
    }

    public class CommandBinding
    {
        /// <summary>
        /// Serialized as the "name" attribute of CommandBinding.
        /// </summary>
        [XmlAttribute()]
        public string name;
    }
    #endregion
}
