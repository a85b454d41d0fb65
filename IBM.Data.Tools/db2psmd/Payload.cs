/*
 * Pairs an XML string with a byte array. The parameterless constructor leaves both null, and the
 * properties read and replace them freely.
 */
using System.Runtime.InteropServices;
using IBM.Data.Tools.Debugger;

namespace IBM.Data.Tools.db2psmd
{
	[ComVisible(false)]
	public class Payload
	{
		public Payload()
		{
		}

		public Payload( string xmlString, byte[] binData )
		{
			mBinData = binData;
			mXmlString = xmlString;
		}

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
