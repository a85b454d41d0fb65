/*
 * Creates a stored-procedure metadata parser that, on top of what the base class sets up, builds a
 * DB2 SQL parser analyzer from connection XML. There are three constructors: one takes the XML and
 * a model connection, one takes only the XML, and one takes only a model connection and serializes
 * it to XML first.
 */
using System;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools;
using System.Data.Common;
using IBM.Data.Tools.Utilities.Common;


namespace IBM.Data.Tools.GUI.Designers.SP
{
    [System.Runtime.InteropServices.GuidAttribute("ECDB7E21-8334-4286-A4C3-0331534C4DB1")]
    public class VSSPMetaDataParser : IBMSPMetaDataParser
    {
        public VSSPMetaDataParser(System.String dbConnectionXML,
            IBM.Data.Tools.db2vcxml.ModelConn conn)
            : base(dbConnectionXML, conn) {
           m_sqlParserAnalyzer = new
               db2vcmui.nongui.DB2SQLParserAnalyzer(dbConnectionXML);
        }

        public VSSPMetaDataParser(IBM.Data.Tools.db2vcxml.ModelConn conn)
            : base(conn) {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlNode node = null;
            // Fills node with an XML element that describes conn, built inside doc.
            IBM.Data.Tools.db2vcxml.XmlObjectUtil.setNodeFromModelConn(doc, conn, ref node);

            // With no connection node, this constructor returns and leaves m_sqlParserAnalyzer
            // unset.
            if (node == null) {
               //no connection
               return;
            }

            System.String connectionXML;

            System.Text.StringBuilder result = new System.Text.StringBuilder();
            System.IO.StringWriter strw = new System.IO.StringWriter(result);
            System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(strw);
            // Writes the node's markup through the writer chain into result, so connectionXML
            // holds the connection as XML text.
            node.WriteTo(xw);
            connectionXML = result.ToString();
            xw.Close();

            m_sqlParserAnalyzer = new db2vcmui.nongui.DB2SQLParserAnalyzer(connectionXML);
        }

        public VSSPMetaDataParser(System.String dbConnectionXML)
            : base(dbConnectionXML) {
                m_sqlParserAnalyzer = new db2vcmui.nongui.DB2SQLParserAnalyzer(dbConnectionXML);
        }
    }
}
