/*
 * Holds one XML string and one byte array as a unit. CommandManager.getReport returns one built
 * from a RecvClientReports reply.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.Debugger.Unified;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
	[ComVisible(false)]
	public class Payload
	{
		//
		// constructors
		//
		public Payload()
		{
		}

		public Payload( string xmlString, byte[] binData )
		{
			// The array reference is stored as given, not copied.
			mBinData = binData;
			mXmlString = xmlString;
		}

		//
		// properties
		//
		byte[] mBinData;
		public byte[] binData
		{
			set { mBinData = value; }
			get { return mBinData; }
		}

		string mXmlString;
		public string xmlString
		{
			set { mXmlString = value; }
			get { return mXmlString; }
		}
	}
}
