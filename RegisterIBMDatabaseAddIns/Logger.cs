using System;
using System.IO;

namespace RegisterIBMDatabaseAddIns
{
    /// <summary>
    /// The program's log, kept as CommonToolReg keeps its own: one file per run under
    /// %APPDATA%\IBM\vsnet2010 (USERPROFILE when APPDATA is unset), named after the caller, for
    /// example RegisterIBMDatabaseAddIns_240105093012.log. Logging never throws, and nothing is
    /// written while no log is open.
    /// </summary>
    static class Logger
    {
        private static StreamWriter log = null;

        internal static void openLog(String name)
        {
            try
            {
                if (log == null)
                {
                    String path = Environment.GetEnvironmentVariable("APPDATA");
                    if (path == null || path.Length == 0)
                        path = Environment.GetEnvironmentVariable("USERPROFILE");
                    if (path != null && path.Length != 0)
                    {
                        path = Path.Combine(Path.Combine(path, "IBM"), "vsnet2010");
                        Directory.CreateDirectory(path);
                        log = File.AppendText(Path.Combine(path, name + "_" + DateTime.Now.ToString("yyMMddhhmmss") + ".log"));
                        writeLineLog(name + " starting at " + DateTime.Now.ToString());
                    }
                }
            }
            catch
            {
            }
        }

        internal static void writeLineLog(String content)
        {
            try
            {
                if (log != null)
                {
                    log.WriteLine(content);
                    log.Flush();
                }
            }
            catch
            {
            }
        }

        internal static void closeLog(String name)
        {
            try
            {
                if (log != null)
                {
                    writeLineLog(name + " finished at " + DateTime.Now.ToString());
                    log.Close();
                    log = null;
                }
            }
            catch
            {
            }
        }
    }
}
