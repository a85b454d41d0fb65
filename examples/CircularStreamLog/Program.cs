// Example for IBM.Selnetec.IO.CircularStream (GuardVersion): one handle writes log lines into a ring
// file, a second handle opened on the same file follows the writer and reads them back.
//   mono CircularStreamLog.exe [file] [line ...]
using System;
using System.IO;
using System.Text;
using IBM.Selnetec.IO;

class Program
{
    static void Main(string[] args)
    {
        string path = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "circular.log");
        using (CircularStream writer = new CircularStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, 1, FileOptions.None))
        using (CircularStream reader = new CircularStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1, FileOptions.None))
        {
            for (int i = 1; i < Math.Max(args.Length, 2); i++)
            {
                byte[] line = Encoding.UTF8.GetBytes((args.Length > 1 ? args[i] : "first line") + "\n");
                writer.Write(line, 0, line.Length);
                Console.WriteLine("wrote {0} bytes, {1} available to the reader", line.Length, reader.DataAvailable);
            }
            byte[] buffer = new byte[4096];
            int read;
            while ((read = reader.Read(buffer, 0, buffer.Length)) > 0)
                Console.Write("read: " + Encoding.UTF8.GetString(buffer, 0, read));
            Console.WriteLine("{0}: {1} bytes of log", path, writer.Length);
        }
    }
}
