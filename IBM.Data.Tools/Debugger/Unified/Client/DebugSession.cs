/*
 * Copies the constructor's arguments into public fields that stay writable afterwards, wrapping
 * the operation code and byte array together in a ClientReport.
 */
using System.Runtime.InteropServices;
namespace IBM.Data.Tools.Debugger.Unified.Client
{
	[ComVisible(false)]
	public class DebugSession
	{
		public ClientReport Credentials;
		public string Name; // routineName
		public string Location; // bodyText
		public long Timestamp; // timeStamp
		public string Label; // workingSchema
		
		public DebugSession(
			string routineName,
			string operationCode,
			byte[] binaryParamater,
			string bodyText,
			long timeStamp,
			string workingSchema)
		{
			// No argument is checked for null or empty, so strings and the timestamp are stored
			// exactly as passed.
			this.Name = routineName;
			this.Credentials = new ClientReport(operationCode, binaryParamater);
			this.Location = bodyText;
			this.Timestamp = timeStamp;
			this.Label = workingSchema;
		}
	}
}
