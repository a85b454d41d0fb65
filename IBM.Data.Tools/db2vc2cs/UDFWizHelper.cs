/*
 * Offers the same IUDFWizHelper contract by launching an IBMVSDB2CreateUDFWizard and mapping its
 * dialog result to outRC. Cancel yields 1 and any other result yields 0. RunWizard passes a
 * connection name and XML and source file names, and calls GetXML and GetCode but keeps neither
 * result. RunWizard2 passes only the connection name and returns the XML and code through out
 * parameters. Each Trace is built from the shared component and file name, with an id that its
 * exit call repeats.
 */
using System;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vwiz.udf.gui;
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vc2cs
{

	/// <summary>
	/// COM helper that launches the UDF wizard.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	[System.Runtime.InteropServices.ClassInterface(
	System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.Guid("3e510179-e562-4490-b65f-92ee5a7f5ae9")]
	[System.Runtime.InteropServices.ProgId("IBM.db2vc2cs.UDFWizHelper.2")]
	
	public class UDFWizHelper : IUDFWizHelper
	{
		/// <summary>
		/// Trace component and file name shared by every Trace created in this class.
		/// </summary>
		private static CTrace.traceComponents m_traceComp = CTrace.traceComponents.Wizards;
		private static string m_thisFile = "UDFWizHelper.cs";


		public UDFWizHelper() {
			Trace thisExc = new Trace("UDFWizHelper", m_traceComp, 1, m_thisFile, 10);
			thisExc.exit(10, 0);
		}

		public void RunWizard(string connName, string xmlFileName, string sourceFileName, out int outRC)
		{
			Trace thisExc = new Trace("RunWizard", m_traceComp, 1, m_thisFile, 20);
			IBMVSDB2CreateUDFWizard wizard;
			System.Windows.Forms.DialogResult dlgRet;

			wizard = new IBMVSDB2CreateUDFWizard(connName, xmlFileName, sourceFileName, true);
			dlgRet = wizard.Launch();

			if (dlgRet == System.Windows.Forms.DialogResult.Cancel) {
				outRC = 1;
			}
			else {
				// These return values are discarded, and outRC is 0 either way.
				wizard.GetXML();
				wizard.GetCode();
				outRC = 0;
			}
			thisExc.exit(20, 0);
		}

		public void RunWizard2(string connName, out string xml, out string code, out int outRC)
		{
			// Id 30 tells this method's trace apart from RunWizard, which uses the same label.
			Trace thisExc = new Trace("RunWizard", m_traceComp, 1, m_thisFile, 30);
			IBMVSDB2CreateUDFWizard wizard;
			System.Windows.Forms.DialogResult dlgRet;

			// Set first so that a Cancel leaves the caller with empty strings.
			xml = "";
			code = "";

			wizard = new IBMVSDB2CreateUDFWizard(connName, null, null, true);
			dlgRet = wizard.Launch();

			if (dlgRet == System.Windows.Forms.DialogResult.Cancel) {
				outRC = 1;
			}
			else {
				outRC = 0;
				xml = wizard.GetXML();
				code = wizard.GetCode();
			}
			thisExc.exit(30, 0);
		}
	}
}
