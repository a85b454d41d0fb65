/*
 * Holds one debugger request: the raw request XML, its command payload, a request ID, a stack
 * frame ID and a connection ID.
 */
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.Debugger.Unified.Client
{
    [ComVisible(false)]
    public class Request
    {
        public string requestXml;
        public Payload command;
        public string RID;
        public long stackFrameID;
        public string connectionID;

        public Request(string requestXml, string commandXml, byte[] commandData, string RID, long FID, string connectionID)
        {
            this.requestXml = requestXml;
            // The command XML and its byte data go into one new Payload, and FID is stored as
            // stackFrameID.
            this.command = new Payload(commandXml, commandData);
            this.RID = RID;
            this.stackFrameID = FID;
            this.connectionID = connectionID;
        }
    }
}
