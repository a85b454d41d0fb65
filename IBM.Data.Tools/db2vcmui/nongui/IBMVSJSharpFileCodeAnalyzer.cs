/*
 * Marks J# files with the language string "JSharp"; class loading is inherited unchanged, so
 * LoadTheClasses returns null.
 */
using EnvDTE;
using System.ComponentModel.Design;
using System.Data.SqlTypes;


namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSJSharpFileCodeAnalyzer : IBMVSFileCodeModelAnalyzer
    {
        public IBMVSJSharpFileCodeAnalyzer(FileCodeModel fm)
            :
            base(fm) { }

        public override string Language
        {
            get { return "JSharp"; }
        }

    }
}
