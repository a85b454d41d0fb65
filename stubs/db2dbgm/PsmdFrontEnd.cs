// Stand-in for DB2 v8's stored procedure debugger on the server (the SYSPROC.PSMD_* routines'
// sessions): the PSMD front end of the session manager. A session is named by the SESSIONID its
// client picks (PSMD_INIT_SESSION); the connection that calls PSMD_SET_SESSION with that ID is
// debugged (through the same routine debugger as the unified debugger's clients); the client's
// command batches (PSMDCommands, PSMD_PUT_COMMAND) become the routine debugger's requests, and
// each stop is queued as a v8 report (PSMDReport: AddRoutines, CallStack, RoutineUpdates, AtLine
// or AtBreakPt; EndSession when the routine has returned) for PSMD_GET_REPORT. Each answer's reply
// is the routine's RESULT and MOREDATA.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Db2Dbgm
{
    class PsmdFrontEnd
    {
        // The RESULT values of the PSMD routines (the client's db2psmd.ResultCodes).
        private const int OK = 0;
        private const int NotFound = 3;
        private const int Duplicate = 4;
        private const int Timeout = 6;

        private readonly string server;
        private readonly Dictionary<string, PsmdSession> sessions = new Dictionary<string, PsmdSession>();
        private DateTime lastSession = DateTime.UtcNow;

        public PsmdFrontEnd(string server)
        {
            this.server = server;
        }

        public bool IdleSince(TimeSpan time)
        {
            lock (sessions)
            {
                return sessions.Count == 0 && DateTime.UtcNow - lastSession > time;
            }
        }

        /// <summary>
        /// An operation of a PSMD routine; the request is the SESSIONID, the calling connection (its
        /// server process) and the WAITTIME in milliseconds.
        /// </summary>
        public Answer Handle(string operation, string request, string data, byte[] binary)
        {
            string[] words = request.Split(' ');
            string id = words[0];
            PsmdSession session;
            lock (sessions)
            {
                sessions.TryGetValue(id, out session);
                if (operation == "InitSession" || operation == "TermSession")
                    lastSession = DateTime.UtcNow;
                if (operation == "InitSession")
                {
                    if (session != null)
                        return Reply(Duplicate);
                    sessions[id] = new PsmdSession(id);
                    return Reply(OK);
                }
                if (operation == "TermSession")
                    sessions.Remove(id);
            }
            if (session == null)
                return Reply(NotFound);
            switch (operation)
            {
                case "SetSession":
                    if (session.Debugger == null)
                    {
                        session.Debugger = new RoutineDebugger(server, int.Parse(words[1]), session);
                        session.Debugger.Start();
                    }
                    return Reply(OK);
                case "PutCommand":
                    session.Commands(data, binary);
                    return Reply(OK);
                case "GetReport":
                    bool more;
                    Report report = session.Take(int.Parse(words[2]), out more);
                    if (report == null)
                        return Reply(Timeout);
                    return new Answer { Reply = OK + " " + (more ? 1 : 0), Data = report.Xml, Binary = report.Binary };
                case "ClearSession":
                case "TermSession":
                    if (session.Debugger != null)
                        session.Debugger.Stop();
                    session.Debugger = null;
                    return Reply(OK);
                default:
                    throw new InvalidOperationException("unknown operation Psmd" + operation);
            }
        }

        private static Answer Reply(int result)
        {
            return new Answer { Reply = result + " 0" };
        }
    }

    /// <summary>
    /// A PSMD session: the client's breakpoints and the reports waiting for it (as a unified
    /// client's), its variables' numeric IDs, and the routine it is stopped in.
    /// </summary>
    class PsmdSession : Client
    {
        private readonly Dictionary<string, Dictionary<string, int>> variables = new Dictionary<string, Dictionary<string, int>>();
        private string stoppedIn;

        public PsmdSession(string id) : base(id)
        {
        }

        /// <summary>
        /// A batch of the client's commands: run control, breakpoints (the BreakPt's text is its
        /// ID), variable IDs and values (each value's bytes in the binary data).
        /// </summary>
        public void Commands(string xml, byte[] binary)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement command = node as XmlElement;
                if (command == null)
                    continue;
                switch (command.Name)
                {
                    case "Run":
                    case "StepInto":
                    case "StepOver":
                    case "StepReturn":
                        if (Debugger != null)
                            Debugger.Command(command.Name, null, null);
                        break;
                    case "StepOut":
                        if (Debugger != null)
                            Debugger.Command("StepReturn", null, null);
                        break;
                    case "RunToLine":
                        if (Debugger != null && stoppedIn != null)
                            Debugger.Command("RunToLine", stoppedIn, command.InnerText);
                        break;
                    case "End":
                    case "Terminate":
                        if (Debugger != null)
                            Debugger.Stop();
                        Debugger = null;
                        base.Add("<EndSession/>", null);
                        break;
                    case "AddLineBreakPts":
                    case "EnableBreakPts":
                    case "DisableBreakPts":
                    case "RemoveBreakPts":
                        foreach (XmlElement breakpoint in command.GetElementsByTagName("BreakPt"))
                            Breakpoints(breakpoint.GetAttribute("rid"), command.Name.TrimEnd('s'), breakpoint.InnerText, breakpoint.GetAttribute("line"), breakpoint.GetAttribute("state"));
                        break;
                    case "VarIDs":
                        foreach (XmlElement variable in command.GetElementsByTagName("Var"))
                            lock (variables)
                                Variables(variable.GetAttribute("rid"))[variable.GetAttribute("name")] = int.Parse(variable.InnerText);
                        break;
                    case "SetTextVars":
                    case "SetNullVars":
                        foreach (XmlElement variable in command.GetElementsByTagName("Var"))
                        {
                            string name = Name(variable.GetAttribute("rid"), int.Parse(variable.GetAttribute("vid")));
                            if (name == null || Debugger == null)
                                continue;
                            Debugger.SetVariable(name, command.Name == "SetNullVars" ? null
                                : Encoding.UTF8.GetString(binary, int.Parse(variable.GetAttribute("boffset")), int.Parse(variable.GetAttribute("bsize"))));
                        }
                        break;
                }
            }
        }

        private Dictionary<string, int> Variables(string rid)
        {
            Dictionary<string, int> ids;
            if (!variables.TryGetValue(rid, out ids))
                variables[rid] = ids = new Dictionary<string, int>();
            return ids;
        }

        private int VariableID(string rid, string name)
        {
            lock (variables)
            {
                Dictionary<string, int> ids = Variables(rid);
                int id;
                if (!ids.TryGetValue(name, out id))
                {
                    id = 1;
                    foreach (int used in ids.Values)
                        id = Math.Max(id, used + 1);
                    ids[name] = id;
                }
                return id;
            }
        }

        private string Name(string rid, int id)
        {
            lock (variables)
            {
                foreach (KeyValuePair<string, int> variable in Variables(rid))
                    if (variable.Value == id)
                        return variable.Key;
                return null;
            }
        }

        /// <summary>
        /// A stop of the routine debugger (its unified report: AddRoutine, CallStack, AtLine,
        /// AtBreakPt, VarDefine, VarValue; a CallStack of event exit when the routine returned),
        /// written as the v8 report. The variables are the top routine's; their values stay in the
        /// binary data where the routine debugger put them.
        /// </summary>
        public override void Add(string xml, byte[] binary)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml("<Stop>" + xml + "</Stop>");
            XmlElement stop = doc.DocumentElement;
            XmlElement stack = (XmlElement)stop.SelectSingleNode("CallStack");
            if (stack.GetAttribute("event") == "exit")
            {
                base.Add("<EndSession/>", null);
                return;
            }
            StringBuilder report = new StringBuilder();
            XmlNodeList added = stop.SelectNodes("AddRoutine");
            if (added.Count > 0)
            {
                report.Append("<AddRoutines>");
                foreach (XmlElement routine in added)
                    report.Append("<Routine" + Attribute("trid", routine.GetAttribute("rid")) + Attribute("type", routine.GetAttribute("type")) + Attribute("name", routine.GetAttribute("name"))
                        + Attribute("schema", routine.GetAttribute("schema")) + Attribute("specific", routine.GetAttribute("specificName")) + "/>");
                report.Append("</AddRoutines>");
            }
            report.Append("<CallStack>");
            foreach (XmlElement frame in stack.SelectNodes("Routine"))
                report.Append("<Routine" + Attribute("line", frame.GetAttribute("line")) + ">" + frame.GetAttribute("rid") + "</Routine>");
            report.Append("</CallStack>");
            string rid = ((XmlElement)stack.SelectSingleNode("Routine")).GetAttribute("rid");
            stoppedIn = rid;
            report.Append("<RoutineUpdates" + Attribute("rid", rid) + ">");
            foreach (XmlElement variable in stop.SelectNodes("VarDefine"))
                report.Append("<TextVarDefine" + Attribute("tvid", VariableID(rid, variable.GetAttribute("vid"))) + Attribute("name", variable.GetAttribute("name")) + Attribute("scope", variable.GetAttribute("scope"))
                    + Attribute("line", variable.GetAttribute("line")) + Attribute("type", variable.GetAttribute("type")) + Attribute("size", variable.GetAttribute("size")) + Attribute("scale", variable.GetAttribute("scale")) + "/>");
            foreach (XmlElement value in stop.SelectNodes("VarValue"))
            {
                int id = VariableID(rid, value.GetAttribute("vid"));
                if (value.GetAttribute("null") == "1")
                    report.Append("<VarNull" + Attribute("vid", id) + "/>");
                else
                    report.Append("<TextVarValue" + Attribute("vid", id) + Attribute("boffset", value.GetAttribute("boffset")) + Attribute("bsize", value.GetAttribute("bsize"))
                        + Attribute("size", value.GetAttribute("size")) + "/>");
            }
            report.Append("</RoutineUpdates>");
            // A variable set reports the variables again, without a stop (no AtLine).
            XmlElement at = (XmlElement)stop.SelectSingleNode("AtLine");
            XmlElement breakpoint = (XmlElement)stop.SelectSingleNode("AtBreakPt");
            if (breakpoint != null)
                report.Append("<AtBreakPt" + Attribute("rid", rid) + Attribute("bid", breakpoint.GetAttribute("bid")) + Attribute("state", "00000") + Attribute("code", 0) + ">" + at.GetAttribute("line") + "</AtBreakPt>");
            else if (at != null)
                report.Append("<AtLine" + Attribute("rid", rid) + Attribute("state", "00000") + Attribute("code", 0) + ">" + at.GetAttribute("line") + "</AtLine>");
            base.Add(report.ToString(), binary);
        }
    }
}
