using System.Windows.Forms;

using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// This is the our code model of a J# class. It inherits IBMVSClassAnalyser 
    /// which declares things common to all types of class model. Java is very similar
    /// to C#, so we directly inherit IBMVSCSharpClassAnalyser in it.
    /// </summary>
    public class IBMVSJSharpClassAnalyzer : IBMVSCSharpClassAnalyzer
    {
        /// <summary>
        /// Adds nothing beyond the C# analyzer, so J# classes are modelled exactly like C# classes.
        /// </summary>
        public IBMVSJSharpClassAnalyzer(IBMVSFileCodeModelAnalyzer fcma, EnvDTE.CodeClass cls ) 
            : base( fcma, cls )
        {
        }

    } //class
}
