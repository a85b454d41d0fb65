// Stand-in for the unified debugger's session manager (db2dbgm). The DB2 stand-in server starts it
// (SYSPROC.DBG_RunSessionManager; SYSPROC.PSMD_INIT_SESSION for DB2 v8's debugger, PsmdFrontEnd.cs)
// and hands it each request of a debug client (the other SYSPROC.DBG_* or SYSPROC.PSMD_* routines):
// one TCP connection per request, carrying the operation and the routine's XML request, XML data
// and binary data, each base64 on a line of its own; the answer comes back the same way (XML reply,
// XML data, binary data). It quits when it has had no client for its idle time.
//
//   mono db2dbgm.exe PORT IDLESECONDS SERVERSOCKETFOLDER SERVERPORT DATABASE
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Db2Dbgm
{
    static class Program
    {
        private static Timer idle;

        static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: db2dbgm PORT IDLESECONDS SERVERSOCKETFOLDER SERVERPORT DATABASE");
                return 2;
            }
            int port = int.Parse(args[0]);
            int idleSeconds = int.Parse(args[1]);
            string server = "Host=" + args[2] + ";Port=" + args[3] + ";Database=" + args[4] + ";Username=postgres;Pooling=false;Timeout=30;Command Timeout=0";
            SessionManager manager = new SessionManager(server);
            TcpListener listener = new TcpListener(IPAddress.Any, port);
            listener.Start();
            Console.WriteLine("db2dbgm: session manager listening on port " + port);
            idle = new Timer(state =>
            {
                if (manager.IdleSince(TimeSpan.FromSeconds(idleSeconds)))
                {
                    Console.WriteLine("db2dbgm: idle, stopping");
                    Environment.Exit(0);
                }
            }, null, 1000, 1000);
            while (true)
            {
                TcpClient connection = listener.AcceptTcpClient();
                new Thread(() => Serve(manager, connection)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Reads one request (operation, request, data, binary data) and writes its answer.
        /// </summary>
        private static void Serve(SessionManager manager, TcpClient connection)
        {
            using (connection)
            {
                try
                {
                    NetworkStream stream = connection.GetStream();
                    StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                    string operation = reader.ReadLine();
                    byte[] request = Decode(reader.ReadLine());
                    byte[] data = Decode(reader.ReadLine());
                    byte[] binary = Decode(reader.ReadLine());
                    Console.WriteLine("db2dbgm: " + operation + " " + Encoding.UTF8.GetString(request));
                    Answer answer = manager.Handle(operation, Encoding.UTF8.GetString(request), Encoding.UTF8.GetString(data), binary);
                    string text = Convert.ToBase64String(Encoding.UTF8.GetBytes(answer.Reply ?? "")) + "\n"
                        + Convert.ToBase64String(Encoding.UTF8.GetBytes(answer.Data ?? "")) + "\n"
                        + Convert.ToBase64String(answer.Binary ?? new byte[0]) + "\n";
                    byte[] bytes = Encoding.ASCII.GetBytes(text);
                    stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("db2dbgm: " + e);
                }
            }
        }

        private static byte[] Decode(string line)
        {
            return string.IsNullOrEmpty(line) ? new byte[0] : Convert.FromBase64String(line);
        }
    }

    /// <summary>
    /// What a request gives back to the server routine: its reply (PSMDReply), and for
    /// RecvClientReports the report (PSMDReport) with its binary data.
    /// </summary>
    class Answer
    {
        public string Reply;
        public string Data;
        public byte[] Binary;
    }
}
