/*
 * Builds, for a C# file, a sorted list of class analyzers keyed by each analyzer's ID, with one
 * analyzer per class found at the top level or directly inside a top-level namespace.
 */
using EnvDTE;
using System.ComponentModel.Design;
using System.Collections;
using System.Data.SqlTypes;




namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSCSharpFileCodeAnalyzer : IBMVSFileCodeModelAnalyzer
    {
        public IBMVSCSharpFileCodeAnalyzer(FileCodeModel fm)
            :
            base(fm)
        {}

        public override string Language
        {
            // IBMVSMethodAnalyzer.FullID compares against this exact string to decide on the
            // "static" keyword.
            get { return "CSharp"; }
        }


        public override SortedList LoadTheClasses()
        {
            SortedList classList = new SortedList();
            CodeClass c;
            // Unlike the Visual Basic analyzer, this loop does not descend into nested namespaces.
            foreach (CodeElement e in VSFileCodeModel.CodeElements)
            {
                if (e.Kind == vsCMElement.vsCMElementNamespace)
                {
                    CodeNamespace cns = (CodeNamespace)e;

                    foreach (CodeElement ce in cns.Members)
                    {
                        if (ce.Kind == vsCMElement.vsCMElementClass)
                        {
                            c = (CodeClass)ce;
                            IBMVSCSharpClassAnalyzer aclass = new IBMVSCSharpClassAnalyzer(this, c);
                            // SortedList.Add throws on a duplicate key, so two classes producing
                            // the same ID abort the whole load.
                            classList.Add(aclass.ID, aclass);
                        }
                    }
                }
                else if (e.Kind == vsCMElement.vsCMElementClass)
                {
                    c = (CodeClass)e;
                    IBMVSCSharpClassAnalyzer aclass = new IBMVSCSharpClassAnalyzer(this, c);
                    classList.Add(aclass.ID, aclass);
                }
            }

            return classList;
        }








    }
}
