/*
 * Declares the XML shape of a DATACONNECTIONS root holding repeated DATACONNECTION elements, each
 * deserialized as a DataConn.
 */
using System.Xml;
using System.Xml.Serialization;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools;
using System.Windows.Forms;

namespace IBM.Data.Tools.BravoZa
{
    [XmlRootAttribute("DATACONNECTIONS", IsNullable = false)]
    public class DataConnections
    {
        [XmlElement("DATACONNECTION")]
        public DataConn[] DataConnection;
    }
}
