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
	/// Summary description for SPClassWizHelper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("0c33ac51-ab48-4dc8-bf1e-98b07703da1c")]
	[ProgId("IBM.db2vc2cs.SPClassWizHelper.2")]
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    public class SPClassWizHelper : ISPClassWizHelper
	{		
		private static string m_thisFile = "SPClassWizHelper.cs";

		// trace component
		private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Misc;

		///--------------------------------------------------------------------
		/// <summary>
		/// Trace the constructor
		/// </summary>
		///--------------------------------------------------------------------
		public SPClassWizHelper()
		{
			Trace l_trace = new Trace("SPClassWizHelper", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 10);
			
			l_trace.exit(10, 0);			
		} // end of SPClassWizHelper
		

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
            // Does not run a wizard; it always reports success with no output.
            outRC = 0;
            l_trace.exit(20, 0);            
		} // end of edit version of RunWizard

        ///--------------------------------------------------------------------
		/// <summary>
		/// Do the csharper call to create a new csharp proc class from an XML snippet
		/// </summary>
		///--------------------------------------------------------------------
		public void RunCSProcClassWizard(string inXMLInfo,
											out string  outXMLSettings, 
											out int outRC)
		{                   
            Trace l_trace = new Trace("RunCSProcClassWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 30);
            outRC = 0;
            outXMLSettings ="";

            l_trace.exit(30, 0);            
		}

		///--------------------------------------------------------------------
		/// <summary>
		/// Do the csharper call to create the SP Wizard to create a new SP Script <PROG/SQL>
        /// with all paths
		/// </summary>
		///--------------------------------------------------------------------
		public void RunProcedureScriptWizard(string solFullPath, 
            string clrProjDir, 
            string clrProjFile,
            string clrProjExt,
            string db2ProjDir,
            string db2ProjectName, 
            string db2ProjExt, 
            string db2ConnInfo, 
            out string outXMLSettings, 
            out string outDB2Script,
            out int outRC)
		{                      
            Trace l_trace = new Trace("RunProcedureScriptWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 40);

            outRC = 0;
            outDB2Script = "";                        
            outXMLSettings = "";

            // The description XML is built here but not passed on; the wizard receives the raw
            // arguments instead.
            string xmlDescStr = "<DB2_CLR_DESC>";
                if (solFullPath != null && solFullPath.Length > 0)
                {
                    xmlDescStr += "<VS_SOLUTION_NAME>";
                    xmlDescStr += solFullPath;
                    xmlDescStr += "</VS_SOLUTION_NAME>";
                }

                if (clrProjDir != null && clrProjDir.Length > 0 && clrProjFile != null && clrProjFile.Length > 0)
                {
                    xmlDescStr += "<VS_PROJECT_NAME>";
                    xmlDescStr += clrProjDir;
                    // The CLR project path gets a backslash between directory and file, whereas
                    // the DB2 project path below is concatenated directly, so db2ProjDir must
                    // already end with a separator.
                    xmlDescStr += "\\";
                    xmlDescStr += clrProjFile;
                    xmlDescStr += clrProjExt;
                    xmlDescStr += "</VS_PROJECT_NAME>";

                }
                if (db2ProjDir != null && db2ProjDir.Length > 0 && db2ProjectName != null && db2ProjectName.Length > 0)
                {
                    xmlDescStr += "<DB2_PROJECT_NAME>";
                    xmlDescStr += db2ProjDir;
                    xmlDescStr += db2ProjectName;
                    xmlDescStr += db2ProjExt;
                    xmlDescStr += "</DB2_PROJECT_NAME>";
                }

                // Connection info is inserted verbatim, so it must already be well-formed XML.
                if (db2ConnInfo != null && db2ConnInfo.Length > 0)
                {
                    xmlDescStr += db2ConnInfo;
                }

                xmlDescStr += "</DB2_CLR_DESC>";

            db2vwiz.clrsp.gui.IBMVSDB2CLRSPWizard wizHost = new db2vwiz.clrsp.gui.IBMVSDB2CLRSPWizard(solFullPath, clrProjDir, clrProjFile, clrProjExt, db2ProjDir, db2ProjectName, db2ProjExt, db2ConnInfo);

            // This uses ShowDialog directly rather than Launch as the other wizards do.
            DialogResult l_dialogResult = wizHost.ShowDialog();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;				
			}
			else
			{
				outDB2Script = wizHost.GetCode();                
                outXMLSettings = wizHost.GetXML();                

				outRC = 0;												
			}

			wizHost.Dispose();

			l_trace.exit(40, 0);			
		} // end of RunProcedureScriptWizard	
     
        ///--------------------------------------------------------------------
		/// <summary>
		/// Do the csharper call to create the SP Wizard to create a new SP Script <PROG/SQL>
        /// with all paths
		/// </summary>
		///--------------------------------------------------------------------
		public void RunProcedureScriptWizardAdv(string solFullPath, 
            string clrProjDir, 
            string clrProjFile,
            string clrProjExt,
            string db2ProjDir,
            string db2ProjectName, 
            string db2ProjExt,                             
            string db2ConnInfo, 
            out string outXMLSettings, 
            out string outDB2Script,
            out int outRC)
		{                      
            Trace l_trace = new Trace("RunProcedureScriptWizardAdv", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 50);            

            // Unlike the other methods, the outputs here are null rather than empty strings, and
            // the return code is always 0.
            outXMLSettings = null;
            outDB2Script = null;

            outRC = 0;

			l_trace.exit(50, 0);			
		} // end of RunProcedureScriptWizardAdv	
		
		///--------------------------------------------------------------------
		/// <summary>
		/// Do the csharper call to modify the wizard for changing an existing 
		/// C++ Script in a project. The SP property pages will have to be 
		/// smart enough to handle an isUDF flag and to treat the two different 
		/// database routines appropriately.
		/// </summary>
		///--------------------------------------------------------------------
		public void ModifyProcedureScriptWizard(string oldXML, out string newXML, 
												out string newSource, out int outRC)
		{	
			Trace l_trace = new Trace("ModifyProcedureScriptWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 60);
            
			outRC = 0;
			newXML            = "";
			newSource         = "";
			
			// The true argument selects modify mode, with the wizard loaded from the existing XML.
			db2vwiz.clrsp.gui.IBMVSDB2CLRSPWizard wizHost = new db2vwiz.clrsp.gui.IBMVSDB2CLRSPWizard(oldXML, true);
            
            DialogResult l_dialogResult = wizHost.ShowDialog();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;				
			}
			else
			{
				newSource = wizHost.GetCode();                
                newXML = wizHost.GetXML();                
				outRC = 0;												
			}

			wizHost.Dispose();

			l_trace.exit(60, 0);
		} // end of ModifyProcedureScriptWizard	

		///--------------------------------------------------------------------
		/// <summary>
		/// Do the csharper call to modifiy the new SP Script <PROG/SQL>
		/// </summary>
		///--------------------------------------------------------------------
		public void ModifyProcedureScriptWizardAdv(string oldXML, out string newXML, 
												out string newSource, out int outRC)
		{	
			// Does not run a wizard; it always returns empty outputs and code 0.
			Trace l_trace = new Trace("ModifyProcedureScriptWizardAdv", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 70);
            
			outRC = 0;
			newXML            = "";
			newSource         = "";

			l_trace.exit(70, 0);			
		} // end of ModifyProcedureScriptWizardAdv		
    } // end of SPClassWizHelper
}
