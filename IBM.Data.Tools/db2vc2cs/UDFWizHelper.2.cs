/*
 * Exposes a UDF wizard to COM callers through IUDFWizHelper by building a UDFGui, showing it and
 * turning the dialog outcome into an integer result. In both methods Cancel yields 1 and any other
 * outcome yields 0. RunWizard passes a server and schema, and on acceptance runs Execute and then
 * shows the dialog again. RunWizard2 passes no server or schema and returns the bean class name
 * and function name instead. Every Tracer here shares the static tag and detail level, and each
 * method's entry id matches the id it passes to Exit.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using EnvDTE;
using IBM.Data.Tools.db2vwiz.udf.gui;
using IBM.Data.Tools.db2vutlx;
namespace IBM.Data.Tools.db2vc2cs
{

  [ClassInterface(ClassInterfaceType.None)]
  [ProgId("IBM.db2vc2cs.UDFWizHelper.2")]
  [Guid("ee580a6d-c855-438c-9e0f-db87f74cd8d1")]
  public class UDFWizHelper:IUDFWizHelper
    {

    /// <summary>
    /// Tag passed to every Tracer in this class.
    /// </summary>
    static string  S_TAG = "UDFWizHelper";
		/// <summary>
		/// Detail level SEVERE, shared by all Tracer instances created here.
		/// </summary>
		static Utilities.LogDetailLevel detailLevel = Utilities.LogDetailLevel.SEVERE;

    public UDFWizHelper()
        {
            Tracer trace = new Tracer("constructor of the UDF UDFWizHelper helper", detailLevel, 1, S_TAG, 10);
            trace.Exit(10, 0);
        }
       
        public void RunWizard(string lang, string server, string schema, out int result)
        {
            Tracer trace = new Tracer("in RunWizard", detailLevel, 1, S_TAG, 20);
      
            UDFGui gui = new UDFGui((string)lang, 
                                    (string)server, 
                                    (string)schema, 
                                    true);

            DialogResult guiRC = gui.Show();
                
            if (guiRC == DialogResult.Cancel)
              {
              result = 1;
              }  
            else
              {
              gui.Execute();
              // The result of this second Show is not checked, so result is 0 whatever the user
              // does in it.
              gui.Show();
              result = 0;
              }
            trace.Exit(20, 0);
       }

    public void RunWizard2(string lang, 
                                       out string beanClassName,
                                       out string udfName,
                                       out int result)
      {		
      Tracer trace = new Tracer("entered RunWizard2", detailLevel, 1, S_TAG, 30);

      // Out parameters must be set on every path, so a Cancel returns empty strings rather than
      // unassigned values.
      beanClassName = "";
      udfName = "";

      // Server and schema are null here, unlike in RunWizard.
      UDFGui gui = new UDFGui((string)lang, 
                              (string) null, 
                              (string) null, 
                              true);

             
      DialogResult guiRC = gui.Show();
                
      if (guiRC == DialogResult.Cancel)
        {
        result = 1;
        }  
      else
        {
			  result = 0;
        beanClassName = gui.GetBeanName();
        udfName = gui.GetFunctionName();
        }
      trace.Exit(30, 0);

		}
 
  }
}
