using System;
using System.Runtime.InteropServices;
using IBM.Data.DB2;
using System.Windows.Forms;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vwiz;
using IBM.Data.Tools.db2vwiz.sp.gui;
using IBM.Data.Tools.db2vwiz.sp.model;
namespace IBM.Data.Tools.db2vc2cs
{
   [Guid("925e1758-34dc-4363-bbbf-c2ad7cde150b")]
   [ClassInterface(ClassInterfaceType.None)]
   [ProgId("IBM.db2vc2cs.SPWizHelper.2")] // Be sure to update this value if it ever changes!!
   public partial class SPWizHelper : ISPWizHelper
   {
      private static string sourceFileName = "SPWizHelper.cs";
      private static db2vutlx.bIAsm.bAsm assemblyKind = db2vutlx.bIAsm.bAsm.Native;
      public             SPWizHelper()
         {
         db2vutlx.aClass trace = new db2vutlx.aClass(
            MethodName( /* method */ 10, 0 ),
            assemblyKind,
            1, 
            sourceFileName,
            10 );

         trace.iMethod(10,0);
         }

      /// <summary>
      /// Runs the stored procedure wizard for the given class and procedure.
      /// </summary>
      public void RunWizard( string holderClass, string procName,
                             string connString,
                             out int retval )
         {
         db2vutlx.aClass trace = new db2vutlx.aClass(
            MethodName( /* method */ 14, 0 ),
            assemblyKind,
            1, 
            sourceFileName,
            20 );

         // create the dialog

         SPWizardForm wizard = new SPWizardForm( holderClass, 
                                               procName, 
                                               connString,
                                               true );

         DialogResult dlgResult = wizard.DialogResult();

         if( dlgResult == DialogResult.Cancel )
            {
            retval = 1;
            }
         else {

            retval = 0;

            // get the output from the dialog
            wizard.PrintCode();
            wizard.iClose_Dialog();

            }
            trace.iMethod(20,0);
         }

      /// <summary>
      /// Runs a point and click wizard to create a file with a stored procedure template
      /// </summary>
      public void RunWizard2( string connString, 
                              out string fileContents,
                              out string procName, 
                              out int retval)
         {

         db2vutlx.aClass trace = new db2vutlx.aClass(
            MethodName( /* method */ 8, 0 ),
            assemblyKind,
            1, 
            sourceFileName,
            30 );

         fileContents = "";
         procName = "";

         // create the dialog
         SPWizardForm wizard = new SPWizardForm( connString, null, null, true );
         DialogResult dlgResult = wizard.DialogResult();

         if( dlgResult == DialogResult.Cancel )
            {

            retval = 1;

            }
         else
            {

            retval = 0;

            // get the output from the dialog
            fileContents = wizard.PrintCode();
            procName = wizard.iClose_Dialog();

            }
            trace.iMethod(30,0);
         }
      }
   }
