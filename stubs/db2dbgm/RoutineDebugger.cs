// Stand-in for the DB2 server's routine debugger, on PostgreSQL's PL/pgSQL debugger (pldbgapi): it
// debugs the routines one connection of the client's application calls. A routine that connection
// calls stops on entry and reports itself (AddRoutine, CallStack, AtLine); the client's run
// requests then move it on, and each stop is reported with the call stack, the line, the
// breakpoint reached and the variables (VarDefine, VarValue). When the routine returns, the
// CallStack report without routines (event exit) ends the client's session.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Npgsql;

namespace Db2Dbgm
{
    class RoutineDebugger
    {
        // Reason code of a failure the client is told of (its Debugger.Unified.ErrorCode): the
        // session manager lost the routine.
        private const int ManagerCommunication = 7;

        private readonly string server;
        private readonly int connection;
        private readonly Client client;
        private readonly BlockingCollection<Action> commands = new BlockingCollection<Action>();
        private readonly Dictionary<string, HashSet<int>> applied = new Dictionary<string, HashSet<int>>();
        // The routines of the call stack, with their AddRoutine report's attributes.
        private readonly Dictionary<string, string> routines = new Dictionary<string, string>();
        private NpgsqlConnection db;
        // Watches the debugged connection's call while the routine runs (Move).
        private NpgsqlConnection watcher;
        private object calledAt;
        private NpgsqlCommand waiting;
        private int session;
        private volatile bool stopping;
        private bool attached;
        private Tuple<string, int> stoppedAt;
        private readonly ManualResetEvent watching = new ManualResetEvent(false);

        public RoutineDebugger(string server, int connection, Client client)
        {
            this.server = server;
            this.connection = connection;
            this.client = client;
        }

        /// <summary>
        /// Returns once the connection's routines are watched, so that the client's next call of
        /// one stops.
        /// </summary>
        public void Start()
        {
            new Thread(Run) { IsBackground = true, Name = "routine debugger " + connection }.Start();
            watching.WaitOne(TimeSpan.FromSeconds(30));
        }

        /// <summary>
        /// Ends the debugging: a routine stopped in the debugger runs on to its end.
        /// </summary>
        public void Stop()
        {
            stopping = true;
            commands.Add(() => { });
            NpgsqlCommand command = waiting;
            if (command != null)
                command.Cancel();
        }

        /// <summary>
        /// A run request of the client (Run, StepInto, StepOver, StepReturn, RunToLine; Pause has
        /// nothing to do: a routine runs only between two of them).
        /// </summary>
        public void Command(string request, string rid, string line)
        {
            switch (request)
            {
                case "Run":
                    commands.Add(() => Resume("pldbg_continue"));
                    break;
                case "StepInto":
                    commands.Add(() => Resume("pldbg_step_into"));
                    break;
                case "StepOver":
                    commands.Add(() => Resume("pldbg_step_over"));
                    break;
                case "StepReturn":
                    commands.Add(StepReturn);
                    break;
                case "RunToLine":
                    commands.Add(() => RunToLine(rid, int.Parse(line)));
                    break;
            }
        }

        public void SetVariable(string name, string value)
        {
            commands.Add(() =>
            {
                if (!attached)
                    return;
                Scalar("SELECT pldbg_deposit_value(@s, @n, -1, @v)", "n", name, "v", value ?? "NULL");
                Stopped(null, false, false);
            });
        }

        private void Run()
        {
            try
            {
                db = new NpgsqlConnection(server);
                db.Open();
                watcher = new NpgsqlConnection(server);
                watcher.Open();
                session = Convert.ToInt32(Scalar("SELECT pldbg_create_listener()"));
                // Every PL/pgSQL routine outside the catalog schemas stops on entry when this
                // connection calls it.
                List<uint> functions = new List<uint>();
                using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT p.oid FROM pg_proc p JOIN pg_language l ON l.oid = p.prolang JOIN pg_namespace n ON n.oid = p.pronamespace "
                    + "WHERE l.lanname = 'plpgsql' AND n.nspname NOT IN ('pg_catalog', 'information_schema', 'sysibm', 'syscat', 'sysproc')", db))
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        functions.Add((uint)r.GetValue(0));
                foreach (uint function in functions)
                    Scalar("SELECT pldbg_set_global_breakpoint(@s, @f, -1, @t)", "f", function, "t", connection);
                watching.Set();
                while (!stopping)
                {
                    Scalar(Hold(false));
                    waiting = new NpgsqlCommand("SELECT pldbg_wait_for_target(@s)", db);
                    waiting.Parameters.AddWithValue("s", session);
                    waiting.ExecuteScalar();
                    waiting = null;
                    attached = true;
                    Scalar(Hold(true));
                    calledAt = Scalar("SELECT CAST(query_start AS text) FROM pg_stat_activity WHERE pid = @p", "p", connection);
                    Stopped(Frame("SELECT * FROM pldbg_wait_for_breakpoint(@s)"), true, true);
                    while (attached)
                    {
                        Action command = commands.Take();
                        if (stopping)
                            break;
                        command();
                    }
                    while (attached)
                        Resume("pldbg_continue");
                }
            }
            catch (Exception e)
            {
                if (!stopping)
                    Console.Error.WriteLine("db2dbgm: routine debugger of connection " + connection + ": " + e.Message);
                // The session can't go on: its routine, which would stay stopped, is ended, and
                // the client is told.
                if (attached)
                {
                    try
                    {
                        Scalar("SELECT pldbg_abort_target(@s)");
                    }
                    catch (Exception)
                    {
                    }
                    string routine = null;
                    if (stoppedAt != null)
                        routines.TryGetValue(stoppedAt.Item1, out routine);
                    client.Add("<Failure><Routine" + Client.Attribute("reasonCode", ManagerCommunication) + routine + "/></Failure>"
                        + "<CallStack" + Client.Attribute("connectionID", connection) + Client.Attribute("event", "exit") + "/>", null);
                }
            }
            finally
            {
                watching.Set();
                if (db != null)
                    db.Dispose();
                if (watcher != null)
                    watcher.Dispose();
            }
        }

        /// <summary>
        /// Holds (or lets through) the signals the server sends its backends on its own (its
        /// timers' SIGALRM, SIGUSR1, SIGHUP) on this connection's backend: one that comes while the
        /// PL/pgSQL debugger waits for the routine's answer fails the wait ("select() failed waiting
        /// for target"), which it doesn't retry, and leaves the answer unread. They are held while
        /// a routine is debugged (an error lets them through again).
        /// </summary>
        private static string Hold(bool hold)
        {
            return "DO LANGUAGE plpython3u $$\nimport signal\nsignal.pthread_sigmask(signal." + (hold ? "SIG_BLOCK" : "SIG_UNBLOCK") + ", {signal.SIGALRM, signal.SIGUSR1, signal.SIGHUP})\n$$";
        }

        private object Scalar(string sql, params object[] parameters)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, db))
            {
                cmd.Parameters.AddWithValue("s", session);
                for (int i = 0; i < parameters.Length; i += 2)
                {
                    // A routine is named by its OID.
                    if (parameters[i + 1] is uint)
                        cmd.Parameters.AddWithValue((string)parameters[i], NpgsqlTypes.NpgsqlDbType.Oid, parameters[i + 1]);
                    else
                        cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                }
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The routine (function OID, used as the routine's ID) and line a debugger call stopped
        /// at; null when the routine has returned.
        /// </summary>
        private Tuple<string, int> Frame(string sql)
        {
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, db))
            {
                cmd.Parameters.AddWithValue("s", session);
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    if (!r.Read() || r.IsDBNull(0))
                        return null;
                    return Tuple.Create(Convert.ToString(r.GetValue(0)), Convert.ToInt32(r.GetValue(1)));
                }
            }
        }

        /// <summary>
        /// Sets the client's breakpoints on the debugger (and drops those it removed), then moves
        /// the routine on with the debugger call given and reports where it stops. A step or a run
        /// goes on past what the server's form adds to a source line (an OPEN's hand-over of its
        /// result set, a FETCH's NOT FOUND test) as long as no FETCH has run again (Pass).
        /// </summary>
        private void Resume(string call)
        {
            ApplyBreakpoints();
            Tuple<string, int> frame;
            try
            {
                object pass = Pass();
                do
                    frame = Move(call);
                while (frame != null && frame.Equals(stoppedAt) && Added(frame) && Pass().Equals(pass));
            }
            catch (PostgresException e)
            {
                // The routine returned.
                if (e.MessageText != "debugger connection terminated")
                    throw;
                frame = null;
            }
            Stopped(frame, true, call == "pldbg_continue");
        }

        /// <summary>
        /// The stop a debugger call that moves the routine on gives. The PL/pgSQL debugger tells
        /// nothing of the routine's return: once the debugged connection's call has ended, the
        /// call's wait is cancelled (as the routine's return, below).
        /// </summary>
        private Tuple<string, int> Move(string call)
        {
            System.Threading.Tasks.Task<Tuple<string, int>> moved = System.Threading.Tasks.Task.Run(() => Frame("SELECT * FROM " + call + "(@s)"));
            bool returned = false;
            try
            {
                using (NpgsqlCommand running = new NpgsqlCommand("SELECT count(*) FROM pg_stat_activity WHERE pid = @p AND state = 'active' AND CAST(query_start AS text) = @t", watcher))
                using (NpgsqlCommand cancel = new NpgsqlCommand("SELECT pg_cancel_backend(@p)", watcher))
                {
                    running.Parameters.AddWithValue("p", connection);
                    running.Parameters.AddWithValue("t", calledAt);
                    cancel.Parameters.AddWithValue("p", db.ProcessID);
                    while (!moved.Wait(200))
                    {
                        if (Convert.ToInt64(running.ExecuteScalar()) > 0)
                            continue;
                        returned = true;
                        cancel.ExecuteScalar();
                    }
                }
                return moved.Result;
            }
            catch (AggregateException e)
            {
                if (returned)
                    return null;
                throw e.InnerException;
            }
        }

        /// <summary>The values of the FETCHes' db2$pass variables, one of which changes each time its FETCH runs.</summary>
        private object Pass()
        {
            return Scalar("SELECT string_agg(value, ',') FROM pldbg_get_variables(@s) WHERE name = 'db2$pass'");
        }

        /// <summary>
        /// Whether the line of a frame holds a statement the server's form of the routine adds (the
        /// line a debugger call gives back counts one more).
        /// </summary>
        private bool Added(Tuple<string, int> frame)
        {
            return (bool)Scalar("SELECT split_part(prosrc, E'\\n', @l) ~ '\"db2\\$|IF NOT FOUND THEN' FROM pg_proc WHERE oid = @f", "f", uint.Parse(frame.Item1), "l", frame.Item2 - 1);
        }

        private void StepReturn()
        {
            int depth = Depth();
            do
            {
                Resume("pldbg_step_over");
            }
            while (attached && Depth() >= depth);
        }

        private void RunToLine(string rid, int line)
        {
            Scalar("SELECT pldbg_set_breakpoint(@s, @f, @l)", "f", uint.Parse(rid), "l", line);
            Resume("pldbg_continue");
            if (attached && !client.Lines(rid).ContainsKey(line))
                Scalar("SELECT pldbg_drop_breakpoint(@s, @f, @l)", "f", uint.Parse(rid), "l", line);
        }

        private int Depth()
        {
            return attached ? Convert.ToInt32(Scalar("SELECT count(*) FROM pldbg_get_stack(@s)")) : 0;
        }

        private void ApplyBreakpoints()
        {
            foreach (string rid in routines.Keys)
            {
                HashSet<int> set;
                if (!applied.TryGetValue(rid, out set))
                    applied[rid] = set = new HashSet<int>();
                Dictionary<int, string> wanted = client.Lines(rid);
                foreach (int line in wanted.Keys)
                    if (set.Add(line))
                        Scalar("SELECT pldbg_set_breakpoint(@s, @f, @l)", "f", uint.Parse(rid), "l", line);
                set.RemoveWhere(line =>
                {
                    if (wanted.ContainsKey(line))
                        return false;
                    Scalar("SELECT pldbg_drop_breakpoint(@s, @f, @l)", "f", uint.Parse(rid), "l", line);
                    return true;
                });
            }
        }

        /// <summary>
        /// Reports a stop: new routines of the call stack, the call stack, the line, the
        /// breakpoint there when running on stopped at one (not when a step ends on its line), and
        /// the variables. A move that gives no frame: the routine returned.
        /// </summary>
        private void Stopped(Tuple<string, int> frame, bool moved, bool run)
        {
            stoppedAt = frame ?? stoppedAt;
            if (moved && frame == null)
            {
                attached = false;
                applied.Clear();
                client.Add("<CallStack" + Client.Attribute("connectionID", connection) + Client.Attribute("event", "exit") + "/>", null);
                return;
            }
            StringBuilder report = new StringBuilder();
            StringBuilder stack = new StringBuilder();
            // The line of the stop is the top frame's, numbered as breakpoints are (the line a
            // debugger call gives back counts one more).
            int line = -1;
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT f.level, f.func, f.linenumber, sysibm.db2name(p.proname), sysibm.db2name(n.nspname), CASE p.prokind WHEN 'p' THEN 'SP' ELSE 'UDF' END "
                + "FROM pldbg_get_stack(@s) f JOIN pg_proc p ON p.oid = f.func JOIN pg_namespace n ON n.oid = p.pronamespace ORDER BY f.level", db))
            {
                cmd.Parameters.AddWithValue("s", session);
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string rid = Convert.ToString(r.GetValue(1));
                        if (!routines.ContainsKey(rid))
                        {
                            routines[rid] = Client.Attribute("rid", rid) + Client.Attribute("name", r.GetString(3)) + Client.Attribute("schema", r.GetString(4))
                                + Client.Attribute("specificName", r.GetString(3)) + Client.Attribute("specificSchema", r.GetString(4)) + Client.Attribute("type", r.GetString(5)) + Client.Attribute("version", "");
                            report.Append("<AddRoutine" + routines[rid] + "/>");
                        }
                        stack.Append("<Routine" + Client.Attribute("rid", rid) + Client.Attribute("stackFrame", r.GetValue(0)) + Client.Attribute("line", r.GetValue(2)) + "/>");
                        if (line < 0)
                            line = Convert.ToInt32(r.GetValue(2));
                    }
                }
            }
            report.Append("<CallStack" + Client.Attribute("connectionID", connection) + Client.Attribute("threadID", 1) + ">" + stack + "</CallStack>");
            if (frame != null)
            {
                report.Append("<AtLine" + Client.Attribute("line", line) + "/>");
                string bid;
                if (run && client.Lines(frame.Item1).TryGetValue(line, out bid))
                    report.Append("<AtBreakPt" + Client.Attribute("bid", bid) + "/>");
            }
            List<byte> binary = new List<byte>();
            // The routine's own variables, with DB2's type names: not the cursors' variables and
            // result sets' parameters (refcursor) the server's form of the routine adds, nor its
            // FETCHes' db2$ variables. Their length and scale are those the routine declares (a
            // parameter's in its statement before the body, a variable's on its line of the
            // server's form), else the type's.
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT v.name, v.varclass, v.linenumber, v.isconst, sysibm.db2typename(v.dtype), v.value, "
                + "coalesce(CAST(d.m[1] AS int), sysibm.db2length(v.dtype, -1)), coalesce(CAST(d.m[2] AS int), sysibm.db2scale(v.dtype, -1)) "
                + "FROM pldbg_get_variables(@s) v JOIN pg_proc p ON p.oid = @f LEFT JOIN sysibm.sysroutinesource s ON s.routineid = p.oid "
                + "CROSS JOIN LATERAL regexp_match(CASE WHEN v.varclass = 'A' OR v.linenumber = 0 THEN left(s.text, s.text_body_offset) ELSE split_part(p.prosrc, E'\\n', v.linenumber) END, "
                + "'(?:^|[\\s(,])\"?' || regexp_replace(v.name, '(\\W)', '\\\\\\1', 'g') || '\"?\\s+\\w+(?:\\s+VARYING)?\\s*\\(\\s*(\\d+)\\s*(?:,\\s*(\\d+)\\s*)?\\)', 'i') AS d(m) "
                + "WHERE v.dtype <> CAST('refcursor' AS regtype) AND v.name NOT LIKE 'db2$%'", db))
            {
                cmd.Parameters.AddWithValue("s", session);
                cmd.Parameters.AddWithValue("f", NpgsqlTypes.NpgsqlDbType.Oid, uint.Parse(stoppedAt.Item1));
                using (NpgsqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string name = r.GetString(0);
                        bool isNull = r.IsDBNull(5);
                        byte[] value = isNull ? new byte[0] : Encoding.UTF8.GetBytes(r.GetString(5));
                        report.Append("<VarDefine" + Client.Attribute("vid", name) + Client.Attribute("name", name)
                            + Client.Attribute("scope", r.GetString(1) == "A" ? "parameter" : "local") + Client.Attribute("line", r.GetValue(2))
                            + Client.Attribute("type", r.GetValue(4)) + Client.Attribute("size", r.GetValue(6)) + Client.Attribute("scale", r.GetValue(7)) + Client.Attribute("updatable", r.GetBoolean(3) ? 0 : 1) + "/>");
                        if (isNull)
                            report.Append("<VarValue" + Client.Attribute("vid", name) + Client.Attribute("null", 1) + "/>");
                        else
                            report.Append("<VarValue" + Client.Attribute("vid", name) + Client.Attribute("null", 0) + Client.Attribute("size", value.Length)
                                + Client.Attribute("offset", 0) + Client.Attribute("bsize", value.Length) + Client.Attribute("boffset", binary.Count) + "/>");
                        binary.AddRange(value);
                    }
                }
            }
            client.Add(report.ToString(), binary.ToArray());
        }
    }
}
