using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// This is the our code model of a Visual Basic module. It
    /// inherits IBMVSClassAnalyser giving some attributes common to most classes.
    /// </summary>
    public class IBMVSVisualBasicClassAnalyzer : IBMVSClassAnalyzer
    {
        /// <summary>
        /// To create a new IBMVSVisualBasicClassAnalyzer you need to pass the code model of 
        /// its parent and the code model of the code class.
        /// </summary>
        public IBMVSVisualBasicClassAnalyzer(IBMVSFileCodeModelAnalyzer fcma, EnvDTE.CodeClass cls ) 
            : base( fcma, cls )
        {
        }

        /// <summary>
        /// Visual basic root namespace = project name, cannot use all of the namespace because "~." is invalid 
        /// character when trying to map to DB2Connection or other drivers.
        /// </summary>
        public override string RootNameSpace
        {
            get
            {
                if (VSCdClass == null) return null;
                ProjectItem projItem = VSCdClass.ProjectItem;
                if (projItem == null) return null;
                Project theProj = projItem.ContainingProject;
                if (theProj == null) return null;
                EnvDTE.Property projProp = null;

                string rootName = null;
				try
				{
                    // Properties.Item throws when the project has no RootNamespace property, which
                    // is treated the same as having none.
                    projProp = theProj.Properties.Item("RootNamespace");

					if (projProp == null) return null;
                    // The property value is converted with ToString, so a null value also falls
                    // into the catch and returns null.
                    rootName = projProp.Value.ToString();
				}
                catch (System.Exception)
			    {
                    rootName = null;
                }

                return rootName;
            }
        }

    } //class
}
