using System.Windows.Forms;

using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// This is the our CSharp code model of a C# class. It inherits IBMVSClassAnalyser 
    /// which declares attributes common to most classes.
    /// </summary>
    public class IBMVSCSharpClassAnalyzer : IBMVSClassAnalyzer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public IBMVSCSharpClassAnalyzer(IBMVSFileCodeModelAnalyzer fcma, EnvDTE.CodeClass cls )
            : base( fcma, cls )
        {

        }

    } //class
}
