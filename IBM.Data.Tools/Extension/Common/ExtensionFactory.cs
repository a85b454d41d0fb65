using System;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

namespace IBM.Data.Tools.Extension.Common
{
    /// <summary>
    /// The metadata steps of the extension factory that the provider, model and designer factories
    /// override: InitializeMetaData reads IBMExtensions.xml and hands it to LoadMetaData.
    /// </summary>
    public partial class ExtensionFactory
    {
        /// <summary>
        /// Takes what the factory needs from the extensions document; the base takes nothing.
        /// </summary>
        public virtual void LoadMetaData(XmlDocument xPathDoc)
        {
        }

        /// <summary>
        /// Takes what the factory needs from a metadata document; the base takes nothing.
        /// </summary>
        public virtual void LoadMetaData(XPathDocument xPathDoc)
        {
        }

        /// <summary>
        /// Loads the metadata of a document the caller has read.
        /// </summary>
        public virtual void InitializeMetaData(XPathDocument xPathDoc)
        {
            LoadMetaData(xPathDoc);
        }

        /// <summary>
        /// Loads the metadata that an assembly holds as a resource.
        /// </summary>
        public virtual void InitializeMetaData(Assembly assembly, string resourceName)
        {
            LoadMetaData(ExtensionUtil.GetMetaData(assembly, resourceName));
        }
    }
}
