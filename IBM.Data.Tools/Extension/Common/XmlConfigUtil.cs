#define TRACE
using System.Xml;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;
using System.Configuration;

namespace IBM.Data.Tools.Extension.Common
{
	/// <summary>
	/// Class that impements IConfigurationSectionHandler for reading config file and creating an object
	/// </summary>
	public sealed class XmlConfigUtil : IConfigurationSectionHandler
	{
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public XmlConfigUtil()
		{
		}
		#endregion Constructors

		/// <summary>
		/// Registered as a section handler, this passes the whole section node on; the section's
		/// type attribute picks the class it is deserialized into.
		/// </summary>
		public object Create(object parent, object configContext, XmlNode configSection)
		{
			return XmlObjectUtil.CreateObject(configSection);
		}
	}
}
