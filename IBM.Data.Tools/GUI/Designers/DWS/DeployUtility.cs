using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Data;

namespace IBM.Data.Tools.GUI.Designers.DWS
{

	/// <summary>
	/// Static helpers that start a local application server, deploy a web archive to it and copy
	/// folders, reading paths and credentials from a DataSet.
	/// </summary>
	public class DeployUtility
	{
		private const int SW_HIDE = 0;
		private const int SW_SHOWNORMAL = 1;
		private const int SW_SHOWMINIMIZED = 2;
		private const int SW_SHOWMAXIMIZED = 3;
		private const int SW_SHOWNOACTIVATE = 4;
		private const int SW_RESTORE = 9;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
		

		/// <summary>
		/// Waits at most delay milliseconds, then returns whether or not the process has exited; it
		/// is never killed here, and the Process object is disposed on return.
		/// </summary>
		public static void RunProcess(string FileName, string command, int delay)
		{
			using (System.Diagnostics.Process p = new System.Diagnostics.Process())
			{
				System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
				startInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
				startInfo.UseShellExecute = true;
				startInfo.FileName = FileName;
				startInfo.Arguments = command;
				p.StartInfo=startInfo;
				p.Start();
				p.WaitForExit(delay);
			}
		}

		/// <summary>
		/// Expects the server home folder in column 2 of the first row of table 0; any failure is
		/// swallowed, and warfile is not used.
		/// </summary>
		public static void STartTomcat(DataSet ds, string warfile)
		{
			
			string cmd ="";
			string parms="";
			//start tomcat
			try
			{
				cmd=ds.Tables[0].Rows[0].ItemArray[2].ToString();
				cmd=cmd+"\\bin\\tomcat5.exe";
				parms = "";
				RunProcess(cmd,parms, 90000);
			}
			catch{}
		}


		/// <summary>
		/// Table 0 row 0 column 2 gives the server home, table 2 row 0 gives user (column 0) and
		/// password (column 1).
		/// </summary>
		public static void StartWAS(DataSet ds, string warfile)
		{
			
			string cmd ="";
			string parms="";


			//must shutdown WAS to prevent errors with exsitting jsp files
			try
			{
				cmd=ds.Tables[0].Rows[0].ItemArray[2].ToString();
				cmd=cmd+"\\bin\\shutdown.bat";
				parms=" --user "+ds.Tables[2].Rows[0].ItemArray[0].ToString()+ " --password "+ds.Tables[2].Rows[0].ItemArray[1].ToString();
				RunProcess(cmd,parms, 40000);
			}
			catch{}

			//start WAS
			cmd=ds.Tables[0].Rows[0].ItemArray[2].ToString();
			cmd=cmd+"\\bin\\geronimo.bat";
			// Unlike the shutdown step, a failure here or in deploy is not caught and reaches the
			// caller.
			RunProcess(cmd," run ", 90000);

			//deploy webservice
			cmd=ds.Tables[0].Rows[0].ItemArray[2].ToString();
			cmd=cmd+"\\bin\\deploy.bat";
			// Credentials go on the command line as plain arguments; the path in warfile is
			// quoted so that a space in it stays within one argument.
			parms=" --user "+ds.Tables[2].Rows[0].ItemArray[0].ToString()+ " --password "+ds.Tables[2].Rows[0].ItemArray[1].ToString()+" deploy \""+warfile+"\"";
			RunProcess(cmd,parms, 40000);

		}

		/// <summary>
		/// Recursively copies Src into Dst, overwriting existing files; an empty Dst throws on the
		/// index below.
		/// </summary>
		public static void copyDirectory( String Src, String Dst ) 
		{  
			if( Dst[Dst.Length-1]!= System.IO.Path.DirectorySeparatorChar ) 
				Dst += System.IO.Path.DirectorySeparatorChar;  
			if( !System.IO.Directory.Exists(Dst) ) System.IO.Directory.CreateDirectory(Dst); 
			String[] Files = System.IO.Directory.GetFileSystemEntries( Src ); 
			foreach( String Element in Files ) 
			{   
				// Sub directories   
				if( System.IO.Directory.Exists(Element) ) 
					copyDirectory( Element, Dst+System.IO.Path.GetFileName(Element));   
				else  // Files in directory   
					System.IO.File.Copy( Element, Dst+System.IO.Path.GetFileName(Element), true); } 
		} 

	}

}
