/*
 * Exposes four COM-callable methods that each open one modal wizard (table, view, trigger or
 * index) built from the caller's connection info. Each method hands back the generated script and
 * the wizard's XML settings. Every method follows the same sequence: construct a Trace, preset the
 * out values to empty strings and a return code of 1, launch the wizard, then copy out the code
 * and XML only when the dialog did not end in Cancel. No state is shared between calls apart from
 * the static trace settings.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using IBM.Data.Tools.Utilities.Common;
using System.Reflection;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vc2cs
{
	/// <summary>
	/// Summary description for GeneralWizHelper.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("59fc8cec-441a-4d2c-b72c-de020feddf7c")]
	[ProgId("IBM.db2vc2cs.GeneralWizHelper.2")]
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
	public class GeneralWizHelper : IGeneralWizHelper
	{		
		/// <summary>
		/// Source file name handed to every Trace call in this class.
		/// </summary>
		private static string m_thisFile = "GeneralWizHelper.cs";

		// trace component
		private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Misc;

		///--------------------------------------------------------------------
		/// <summary>
		/// Trace the constructor
		/// </summary>
		///--------------------------------------------------------------------
		public GeneralWizHelper()
		{
			// The constructor does no work besides tracing; the id 10 is repeated in the exit call
			// below.
			Trace l_trace = new Trace("GeneralWizHelper", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 10);
			
			l_trace.exit(10, 0);			
		} // end of GeneralWizHelper
		

		//------------- VS COM Interface (syncronous calls) ---------------

		///--------------------------------------------------------------------
		/// <summary>
		/// Run the Create New Table Script Wizard
		/// </summary>
		///--------------------------------------------------------------------
		public void RunNewTableScriptWizard(string connInfoIn, out string scriptContents, 
			out string wizXMLSettings, out int outRC)
		{			
			// Each wizard method uses its own trace id (20 here, then 30, 40 and 50 below), passed
			// again to exit at the end.
			Trace l_trace = new Trace("RunNewTableScriptWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 20);			

			scriptContents = "";			    						                        
			wizXMLSettings = "";            
			// Preset to 1 so the caller sees the not-completed code unless the wizard finishes;
			// the out strings start empty for the same reason.
			outRC = 1;
						
			// The raw connection info string goes straight to the wizard, which is left to
			// interpret it.
			db2vwiz.ctable.gui.IBMVSDB2CreateTableWizard wizHost = new db2vwiz.ctable.gui.IBMVSDB2CreateTableWizard(connInfoIn);            

			DialogResult l_dialogResult = wizHost.Launch();

			// Only Cancel is treated as abandonment; any other DialogResult, such as OK or None,
			// falls through to reading the wizard output.
			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;
				
			}
			else
			{
				// GetCode and GetXML are read only after Launch has returned, so they reflect the
				// state the user left the wizard in.
				scriptContents = wizHost.GetCode();                
				wizXMLSettings = wizHost.GetXML();                
				// 0 signals success to the COM caller.
				outRC = 0;												
			}

			l_trace.exit(20, 0);			
		} // end of RunNewTableScriptWizard



		///--------------------------------------------------------------------
		/// <summary>
		/// Run the Create New View Script Wizard
		/// </summary>
		///--------------------------------------------------------------------
		public void RunNewViewScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC)
		{
			Trace l_trace = new Trace("RunNewViewScriptWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 30);			

			scriptContents = "";
			wizXMLSettings = "";            
			outRC = 1;
						
			// Same preset, launch and Cancel check as the table wizard, with the view wizard type.
			db2vwiz.view.gui.IBMVSDB2ViewWizard wizHost = new  db2vwiz.view.gui.IBMVSDB2ViewWizard(connInfoIn);

			DialogResult l_dialogResult = wizHost.Launch();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;
				
			}
			else
			{
				scriptContents = wizHost.GetCode();				
				wizXMLSettings = wizHost.GetXML();				
				outRC = 0;												
			}

			l_trace.exit(30, 0);			
		} // end of RunNewViewScriptWizard


		///--------------------------------------------------------------------
		/// <summary>
		/// Run the Create New Trigger Script Wizard
		/// </summary>
		///--------------------------------------------------------------------
		public void RunNewTriggerScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC)
		{
			Trace l_trace = new Trace("RunNewTriggerScriptWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 40);			

			scriptContents = "";
			wizXMLSettings = "";            
			outRC = 1;
						
			// Same flow again, with the trigger wizard type.
			db2vwiz.trigger.gui.IBMVSDB2TriggerWizard wizHost = new  db2vwiz.trigger.gui.IBMVSDB2TriggerWizard(connInfoIn);

			DialogResult l_dialogResult = wizHost.Launch();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;
				
			}
			else
			{
				scriptContents = wizHost.GetCode();				
				wizXMLSettings = wizHost.GetXML();				
				outRC = 0;												
			}

			l_trace.exit(40, 0);			
		} // end of RunNewTriggerScriptWizard


		///--------------------------------------------------------------------
		/// <summary>
		/// Run the Create New Index Script Wizard
		/// </summary>
		///--------------------------------------------------------------------
		public void RunNewIndexScriptWizard(string connInfoIn, out string scriptContents, out string wizXMLSettings, out int outRC)
		{			
			Trace l_trace = new Trace("RunNewIndexScriptWizard", m_traceComp, (int)Trace.vrb.REQUIRED, m_thisFile, 50);			

			scriptContents = "";
			wizXMLSettings = "";            
			outRC = 1;

			// Same preset, launch and Cancel check as the other three methods, here for the index
			// wizard.
			db2vwiz.cindx.gui.IBMVSDB2CreateIndexWizard wizHost = new  db2vwiz.cindx.gui.IBMVSDB2CreateIndexWizard(connInfoIn);

			DialogResult l_dialogResult = wizHost.Launch();

			if (l_dialogResult == System.Windows.Forms.DialogResult.Cancel)
			{
				outRC = 1;				
			}
			else
			{
				scriptContents = wizHost.GetCode();								
				wizXMLSettings = wizHost.GetXML();				
				outRC = 0;												
			}

			// Trace exit is reached on both the Cancel and success paths, but not if the wizard
			// throws.
			l_trace.exit(50, 0);			
		} // end of RunNewIndexScriptWizard
	} // end of GeneralWizHelper
}
