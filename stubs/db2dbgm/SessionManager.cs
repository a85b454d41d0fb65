// Stand-in for the unified debugger's session manager: keeps the debug clients, takes their
// requests (the PSMDRequest documents the client's command composer writes), and queues the
// reports (PSMDReport documents its report handler reads) that the routines they debug give.
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace Db2Dbgm
{
    /// <summary>
    /// Routes debug-session operations and keeps each debug client's state between calls. Handle
    /// hands any operation named "Psmd…" to the PSMD front end without that prefix; the others are
    /// read as XML and answered with a PSMDReply whose rc is 0, 5 (client not found), 6 (client
    /// already exists) or -121 (no report). Clients are kept by ID under a lock, and each
    /// registration or removal resets the idle clock, so IdleSince holds only when no client is
    /// left, that clock is older than the span and the front end is idle too. InitializeClient
    /// starts a RoutineDebugger only when the ID's part before ':' is an integer, for example
    /// "12:a" gives connection 12; Terminate requests and TerminateClient stop it. Each Client
    /// queues reports wrapped in PSMDReport, and Take waits up to the timeout before giving null,
    /// so a caller can poll again. It also keeps breakpoints by routine and bid, and Lines lists
    /// the enabled ones by line.
    /// </summary>
    class SessionManager
    {
        // Reason codes of a failed reply (the client's Debugger.Unified.ErrorCode); -121: no report.
        private const int ClientNotFound = 5;
        private const int ClientAlreadyExists = 6;
        private const int NoReport = -121;

        private readonly string server;
        private readonly Dictionary<string, Client> clients = new Dictionary<string, Client>();
        private readonly PsmdFrontEnd psmd;
        private DateTime lastClient = DateTime.UtcNow;

        public SessionManager(string server)
        {
            this.server = server;
            psmd = new PsmdFrontEnd(server);
        }

        public bool IdleSince(TimeSpan time)
        {
            lock (clients)
            {
                return clients.Count == 0 && DateTime.UtcNow - lastClient > time && psmd.IdleSince(time);
            }
        }

        public Answer Handle(string operation, string request, string data, byte[] binary)
        {
            // DB2 v8's debugger routines (SYSPROC.PSMD_*) speak their own protocol.
            if (operation.StartsWith("Psmd"))
                return psmd.Handle(operation.Substring(4), request, data, binary);
            XmlElement element = request.Length == 0 ? null : Parse(request).DocumentElement.FirstChild as XmlElement;
            switch (operation)
            {
                case "PingSessionManager":
                    return Reply(0);
                case "InitializeClient":
                    return InitializeClient(element.GetAttribute("clientID"));
                case "TerminateClient":
                    return TerminateClient(element.GetAttribute("clientID"));
                case "SendClientRequests":
                    return SendClientRequests(Parse(request).DocumentElement);
                case "SendClientCommands":
                    return SendClientCommands(element, data, binary);
                case "RecvClientReports":
                    return RecvClientReports(element.GetAttribute("clientID"), element.GetAttribute("timeout"));
                default:
                    throw new InvalidOperationException("unknown operation " + operation);
            }
        }

        private static XmlDocument Parse(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }

        private static Answer Reply(int rc)
        {
            return new Answer { Reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><PSMDReply version=\"1.0\"><Reply rc=\"" + rc + "\"/></PSMDReply>" };
        }

        private Client Find(string clientID)
        {
            lock (clients)
            {
                Client client;
                clients.TryGetValue(clientID, out client);
                return client;
            }
        }

        /// <summary>
        /// A client debugs the routines its application's connection calls: the client ID starts
        /// with the ID the server gave that connection (its server process, see the stand-in
        /// provider's debug information), before the ':'.
        /// </summary>
        private Answer InitializeClient(string clientID)
        {
            Client client;
            lock (clients)
            {
                if (clients.ContainsKey(clientID))
                    return Reply(ClientAlreadyExists);
                client = new Client(clientID);
                clients[clientID] = client;
                lastClient = DateTime.UtcNow;
            }
            int connection;
            if (int.TryParse(clientID.Split(':')[0], out connection))
            {
                client.Debugger = new RoutineDebugger(server, connection, client);
                client.Debugger.Start();
            }
            return Reply(0);
        }

        private Answer TerminateClient(string clientID)
        {
            Client client;
            lock (clients)
            {
                if (!clients.TryGetValue(clientID, out client))
                    return Reply(ClientNotFound);
                clients.Remove(clientID);
                lastClient = DateTime.UtcNow;
            }
            if (client.Debugger != null)
                client.Debugger.Stop();
            return Reply(0);
        }

        /// <summary>
        /// Breakpoint requests of a routine (RoutineRequests), run control of a connection
        /// (ConnectionRequest), and the client's own requests (ClientRequest).
        /// </summary>
        private Answer SendClientRequests(XmlElement requests)
        {
            foreach (XmlNode node in requests.ChildNodes)
            {
                XmlElement group = node as XmlElement;
                if (group == null)
                    continue;
                Client client = Find(group.GetAttribute("clientID"));
                if (client == null)
                    return Reply(ClientNotFound);
                foreach (XmlNode child in group.ChildNodes)
                {
                    XmlElement request = child as XmlElement;
                    if (request == null)
                        continue;
                    switch (group.Name)
                    {
                        case "RoutineRequests":
                            client.Breakpoints(group.GetAttribute("rid"), request);
                            break;
                        case "ConnectionRequest":
                            if (client.Debugger != null)
                                client.Debugger.Command(request.Name, request.GetAttribute("rid"), request.GetAttribute("line"));
                            break;
                        case "ClientRequest":
                            if (request.Name == "Terminate" && client.Debugger != null)
                                client.Debugger.Stop();
                            break;
                    }
                }
            }
            return Reply(0);
        }

        /// <summary>
        /// Variable values the client sets (SetVar), each with its bytes in the binary data.
        /// </summary>
        private Answer SendClientCommands(XmlElement request, string data, byte[] binary)
        {
            Client client = Find(request.GetAttribute("clientID"));
            if (client == null)
                return Reply(ClientNotFound);
            foreach (XmlNode node in Parse(data).DocumentElement.ChildNodes)
            {
                XmlElement command = node as XmlElement;
                if (command == null || command.Name != "SetVar" || client.Debugger == null)
                    continue;
                string value = null;
                if (command.GetAttribute("null") != "1")
                    value = Encoding.UTF8.GetString(binary, int.Parse(command.GetAttribute("boffset")), int.Parse(command.GetAttribute("bsize")));
                client.Debugger.SetVariable(command.GetAttribute("vid"), value);
            }
            return Reply(0);
        }

        private Answer RecvClientReports(string clientID, string timeout)
        {
            Client client = Find(clientID);
            if (client == null)
                return Reply(ClientNotFound);
            int wait;
            int.TryParse(timeout, out wait);
            bool more;
            Report report = client.Take(wait, out more);
            if (report == null)
                return Reply(NoReport);
            return new Answer
            {
                Reply = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><PSMDReply version=\"1.0\"><Reply rc=\"0\" more=\"" + (more ? 1 : 0) + "\"/></PSMDReply>",
                Data = report.Xml,
                Binary = report.Binary
            };
        }
    }

    class Report
    {
        public string Xml;
        public byte[] Binary;
    }

    /// <summary>
    /// A debug client: the reports waiting for it and the breakpoints it set, by routine.
    /// </summary>
    class Client
    {
        public readonly string ID;
        public RoutineDebugger Debugger;
        private readonly Queue<Report> reports = new Queue<Report>();
        private readonly Dictionary<string, Dictionary<string, Breakpoint>> breakpoints = new Dictionary<string, Dictionary<string, Breakpoint>>();

        public Client(string id)
        {
            ID = id;
        }

        public virtual void Add(string xml, byte[] binary)
        {
            lock (reports)
            {
                reports.Enqueue(new Report { Xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><PSMDReport version=\"1.0\">" + xml + "</PSMDReport>", Binary = binary ?? new byte[0] });
                Monitor.PulseAll(reports);
            }
        }

        public Report Take(int waitMilliseconds, out bool more)
        {
            lock (reports)
            {
                if (reports.Count == 0)
                    Monitor.Wait(reports, Math.Max(0, waitMilliseconds));
                Report report = reports.Count > 0 ? reports.Dequeue() : null;
                more = reports.Count > 0;
                return report;
            }
        }

        /// <summary>
        /// AddLineBreakPt, RemoveBreakPt, EnableBreakPt, DisableBreakPt and RemoveAllBreakPts of a
        /// routine (rid).
        /// </summary>
        public void Breakpoints(string rid, XmlElement request)
        {
            Breakpoints(rid, request.Name, request.GetAttribute("bid"), request.GetAttribute("line"), request.GetAttribute("state"));
        }

        public void Breakpoints(string rid, string request, string bid, string line, string state)
        {
            lock (breakpoints)
            {
                Dictionary<string, Breakpoint> routine;
                if (!breakpoints.TryGetValue(rid, out routine))
                    breakpoints[rid] = routine = new Dictionary<string, Breakpoint>();
                switch (request)
                {
                    case "AddLineBreakPt":
                        routine[bid] = new Breakpoint { ID = bid, Line = int.Parse(line), Enabled = state != "0" };
                        break;
                    case "RemoveBreakPt":
                        routine.Remove(bid);
                        break;
                    case "EnableBreakPt":
                    case "DisableBreakPt":
                        Breakpoint breakpoint;
                        if (routine.TryGetValue(bid, out breakpoint))
                            breakpoint.Enabled = request == "EnableBreakPt";
                        break;
                    case "RemoveAllBreakPts":
                        routine.Clear();
                        break;
                }
            }
        }

        /// <summary>
        /// The enabled breakpoints' lines of a routine, with their IDs.
        /// </summary>
        public Dictionary<int, string> Lines(string rid)
        {
            Dictionary<int, string> lines = new Dictionary<int, string>();
            lock (breakpoints)
            {
                Dictionary<string, Breakpoint> routine;
                if (breakpoints.TryGetValue(rid, out routine))
                    foreach (Breakpoint breakpoint in routine.Values)
                        if (breakpoint.Enabled)
                            lines[breakpoint.Line] = breakpoint.ID;
            }
            return lines;
        }

        public static string Attribute(string name, object value)
        {
            return " " + name + "=\"" + SecurityElement.Escape(Convert.ToString(value)) + "\"";
        }
    }

    class Breakpoint
    {
        public string ID;
        public int Line;
        public bool Enabled;
    }
}
