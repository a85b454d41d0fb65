/*
 * Implements the Visual Studio IDTWizard entry point that creates a new database script file in a
 * project. Execute reads the target directory, item name and connection XML from ContextParams,
 * picks the script type from a SCRIPTTYPE=value entry in CustomParams, and extracts the connection
 * name from the XML. CreateScript then asks an open connection to generate the script. It falls
 * back to a default script when that yields nothing or fails, and writes the text to the
 * destination file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using EnvDTE;

using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.db2vcutl;
using IBM.Data.DB2;

namespace IBM.Data.Tools.db2vc2cs
{
    [Obfuscation(Exclude = true, ApplyToMembers = true, Feature = "renaming")]
    [ComVisible(true)]
    [Guid("50b52fd7-d1ac-4d3a-835e-d73779cbbc72")]
    [ClassInterface(ClassInterfaceType.None)]
    public class NewScriptWizard : IDTWizard
	{
        void IDTWizard.Execute(
              object Application,            // DTE object for Microsoft Visual Studio
              IntPtr hwndOwner,              // Parent window
              ref object[] ContextParams,    // Wizard context information
              ref object[] CustomParams,     // Wizard action parameters
              ref wizardResult retval)       // DTWizardResult object
        {
            // The as cast yields null rather than throwing when Application is not a DTE.
            DTE _applicationObject = Application as DTE;

            string projectDirectory = null;
            string projectItemName = null; 
            string connectionName = null;
            string connectionInfoXml = null;
            string scriptType = "";
            // Index 3 holds the directory, 4 the item name and 6 the connection XML; as string
            // turns any non-string entry into null.
            if ((ContextParams != null) && (ContextParams.Length >= 6))
            {

                object itemContextKind = ContextParams[0];          // Guid (this is context kind ItemContextKind.VS_Item).
                object projectContextKind = ContextParams[1];       // Guid (this is context kind ProjectContextKind.VS_Project).
                object itemContext = ContextParams[2];              // VSITEMSELECTION (or null if no item selected or out of context data).
                projectDirectory = ContextParams[3] as string;	    // Source directory of selected item("C:\Projects\ClassLibrary1\").
                projectItemName = ContextParams[4] as string;       // Name of the selected item("Class1.cs").
                object target = ContextParams[5];      // IDispatch to the target object(in this case a Project object).
                connectionInfoXml = ContextParams[6] as string;     // XML defining the blob of data from the connection manager.
               
            }
            else
            {

                throw new System.ArgumentException("ContextParams");
            }

            if (CustomParams != null)
            {
              // Pick the script type out of the custom params.
              foreach (object o in CustomParams)
              {
                  // Each custom parameter must be a string; the direct cast throws
                  // InvalidCastException for any other object.
                  string s = (string)o;
                  // Splitting at most once keeps any later '=' in the value: "SCRIPTTYPE=A=B"
                  // gives key "SCRIPTTYPE" and value "A=B", while an entry with no '=' gives that
                  // whole entry as key and an empty value.
                  string[] split = s.Split(new char[] { '=' }, 2);
                  string key = 0 < split.Length ? split[0] : "";
                  string val = 1 < split.Length ? split[1] : "";
                  // The key match is case-sensitive, and the first matching entry wins; without
                  // one, scriptType stays empty.
                  if ("SCRIPTTYPE".Equals(key))
                  {
                    scriptType = val;
                    break; // Break out of loop
                  }

                }
            }
            else
            {

            throw new System.ArgumentException("CustomParams");
            }

            // Path.Combine throws if the directory or item name is null, so both context entries
            // must be strings.
            string sourceFilePath = Path.Combine(projectDirectory,
            projectItemName);

            // A null or empty connection XML leaves connectionName null, which makes CreateScript
            // skip the live connection and write the default script.
            if (connectionInfoXml != null && connectionInfoXml.Length > 0)
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(connectionInfoXml);
                // The name comes from the DBCONNNAME attribute of a root DATACONNECTION element;
                // XML without it is rejected, and malformed XML makes LoadXml throw.
                XmlNode namenode = xmldoc.SelectSingleNode("/DATACONNECTION/@DBCONNNAME");
                if (namenode == null)
                {
                    throw new System.ArgumentException(
                    "ConnectionInfoXml");
                }
                connectionName = namenode.Value;
            }
                        
                CreateScript((object)_applicationObject as Microsoft.VisualStudio.OLE.Interop.IServiceProvider, connectionName, scriptType, sourceFilePath);
                // Success is reported only after the file has been written; any exception from
                // CreateScript propagates out of Execute instead.
                retval = wizardResult.wizardResultSuccess;
       
        }

        private void CreateScript(Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp, string connectionName, string scriptType, string destinationFilePath)
        {
            Microsoft.VisualStudio.Shell.Interop.IVsUIShell uiShell = ServiceProviderHelper.GetService<Microsoft.VisualStudio.Shell.Interop.IVsUIShell>(sp);


            // The wait cursor covers script generation and file writing, which may reach the
            // database.
            uiShell.SetWaitCursor();

            string scriptText = "";
            
            // Create contents          
            try
            {
                string connectionString;
                string providerName;

                // The && chain stops at the first failing test, so the connection string is looked
                // up only for a named, open connection, and providerName is used only when that
                // lookup returned true.
                if (connectionName != null && MVSDataHelpers.ConnectionIsOpen(sp, connectionName) &&
                    MVSDataHelpers.ConnectionStringAndInvariantNameFromConnectionName(sp, connectionName, out connectionString, out providerName))
                {
                    VSProviderFactory factory = new VSProviderFactory();
                    IBM.Data.Tools.Provider.Common.VSConnection conn = factory.CreateConnection(providerName, connectionString);

                    // Any exception from the lookup, factory or generation is swallowed so a file
                    // is still created.
                    scriptText = conn.GenerateScript(scriptType);
                }
            }
            catch
            {
                // eat all errors; a default script is generated below
            }

            // Both a null and an empty result from the connection trigger the fallback, using the
            // same scriptType.
            if (scriptText == null || scriptText.Length == 0)
            {
                // generate a default script
                scriptText = ScriptUtil.GetDefaultScript(scriptType);
            }

            // Create file
            StreamWriter m_file = File.CreateText(destinationFilePath);
            // File.CreateText overwrites an existing file at the path and writes UTF-8 text.
            m_file.Write(scriptText);
            m_file.Close();
        }
	}

}
