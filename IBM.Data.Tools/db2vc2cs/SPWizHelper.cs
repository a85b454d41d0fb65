using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vc2cs
{
	/// <summary>
	/// Summary description for SPWizHelper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    [Guid("5403ce66-17ec-44a1-a88d-e748aaba733b")]
	[ProgId("IBM.db2vc2cs.SPWizHelper.2")]
	public class SPWizHelper : ISPWizHelper
	{		
		/// <summary>
		/// Traces from this class are reported under the catalog helper's file name.
		/// </summary>
		private static string m_thisFile = "ServerCatalogHelper.cs";

		// trace component
		private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Misc;

		///--------------------------------------------------------------------
		/// <summary>
		/// Trace the constructor
		/// </summary>
		///--------------------------------------------------------------------
		public SPWizHelper()
		{
			Trace l_trace = new Trace("SPWizHelper", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 10);
			
			l_trace.exit(10, 0);			
		} // end of SPWizHelper
		

		//------------- VS COM Interface (syncronous calls) ---------------
		
		///--------------------------------------------------------------------
		/// <summary>
		/// Do the csharper call to create the wizard for sws new files
		/// </summary>
		///--------------------------------------------------------------------
		public void RunWizard(string connName, string xmlFileName, string sourceFileName, 
							out int outRC)
		{                         
			Trace l_trace = new Trace("RunWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 20);

			// The wizard receives the XML and source file names and is expected to use them
			// itself; its returned XML and code are read but discarded here.
			db2vwiz.sp.gui.IBMVSDB2CreateSPWizard wizHost = 
				new db2vwiz.sp.gui.IBMVSDB2CreateSPWizard(connName, xmlFileName,
					sourceFileName, true);

            DialogResult l_dialogResult = wizHost.Launch();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;				
			}
			else
			{
				outRC = 0;
				wizHost.GetXML();				
				wizHost.GetCode();
			}
			
			l_trace.exit(20, 0);			
		} // end of RunWizard


		///--------------------------------------------------------------------
		/// <summary>
		/// Run the create SP wizard for a connection and return its XML and code.
		/// </summary>
		///--------------------------------------------------------------------
		public void RunWizard2(string connName, out string xml, out string code, 
			out int outRC)
		{         
            // Traced under the name "RunWizard" but with id 30, which tells it apart from
            // RunWizard.
            Trace l_trace = new Trace("RunWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 30);
            xml = "";
			code = "";

			db2vwiz.sp.gui.IBMVSDB2CreateSPWizard wizHost = 
				new db2vwiz.sp.gui.IBMVSDB2CreateSPWizard(connName, null, null, true);

            DialogResult l_dialogResult = wizHost.Launch();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;
			}
			else
			{
				outRC = 0;
				xml =  wizHost.GetXML();				
				code = wizHost.GetCode();
			}
			
			l_trace.exit(30, 0);			
		} // end of RunWizard2		
    } // end of SPWizHelper
}
