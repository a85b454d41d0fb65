// VsHost: the Windows SDK that Visual Studio 2008 installs beside itself (Program Files\Microsoft
// SDKs\Windows\v6.0A), as far as the add-in runs its tools: the XML schema tool (xsd.exe), VsHost's
// own (Xsd/Program.cs). The add-in finds Program Files through the environment, as on Windows.
using System;
using System.IO;

namespace VsHost
{
    static class Sdk
    {
        public static void Install()
        {
            string programFiles = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Program Files");
            string bin = Path.Combine(programFiles, "Microsoft SDKs", "Windows", "v6.0A", "bin");
            Directory.CreateDirectory(bin);
            string xsd = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xsd.exe");
            if (File.Exists(xsd))
            {
                File.Copy(xsd, Path.Combine(bin, "xsd.exe"), true);
            }
            foreach (string variable in new[] { "ProgramFiles", "ProgramFiles(x86)" })
            {
                if (Environment.GetEnvironmentVariable(variable) == null)
                {
                    Environment.SetEnvironmentVariable(variable, programFiles);
                }
            }
        }
    }
}
