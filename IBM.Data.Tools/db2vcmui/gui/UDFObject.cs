using IBM.Data.Tools.db2vcxml;
using System.Xml;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.DB2;
using IBM.Data.Tools.Utilities.Common;



namespace IBM.Data.Tools.db2vcmui.gui
{
    //=========================================================
    // Represents a UDF Object and it's schema.  The UDF's
    // will be kept in an array list always at the class that
    // uses this class
    //=========================================================
    public class UDFObject : StoredProcObject
    {
	    //=========================================================
	    // Constructor
	    //=========================================================
	    public UDFObject()
		    : base()
	    {
		    // Set after the base constructor so the UDF type overrides whatever the base assigned.
		    type = ObjectType.UDF;
	    } // End constructor

	    //=========================================================
	    // Copy constructor using object model definition
	    //=========================================================
	    public UDFObject(
		    XmlNode node, 
		    ModelConn mc, 
		    FormatFlags formatFlags)
		    : base(node, mc, formatFlags)
	    {
			// Same override for objects read from XML; the base constructor parses the node first.
			type = ObjectType.UDF;
	    } // End copy constructor using object model definition

    } // End class definition
} // End namespace
