/*
 * Builds, for a Visual Basic file, a sorted list of class analyzers keyed by their ID. It covers
 * classes at the top level and inside namespaces nested to any depth.
 */
using EnvDTE;
using System.ComponentModel.Design;
using System.Collections;
using System.Data.SqlTypes;




namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSVisualBasicFileCodeAnalyzer : IBMVSFileCodeModelAnalyzer
    {
        public IBMVSVisualBasicFileCodeAnalyzer(FileCodeModel fm) : base(fm)
        {
        }

        public override string Language
        {
            // IBMVSMethodAnalyzer.FullID matches this exact string to choose the "shared" keyword.
            get { return "Visual Basic"; }
        }



        public override SortedList LoadTheClasses()
        {
            SortedList classList = new SortedList();
            // The empty list is filled in place by the recursive helper and then returned.
            return _loadTheClasses(classList, VSFileCodeModel.CodeElements);
        }


        /// <summary>
        /// Recursive Method that looks for classes in the lowest level namespaces
        /// </summary>
        /// <param name="elems">List of elements to drill down into</param>
        /// <returns></returns>
        SortedList _loadTheClasses(SortedList clsList, CodeElements elems)
        {
            CodeClass c ;




            // Top-level classes and namespaces are handled here, and a namespace's members are
            // scanned for classes and for further namespaces.
            foreach (CodeElement e in elems )
            {
                if (e.Kind == vsCMElement.vsCMElementNamespace)
                {
                    CodeNamespace cns = (CodeNamespace)e;
                    foreach (CodeElement ce in cns.Members)
                    {
                        if (ce.Kind == vsCMElement.vsCMElementNamespace)
                        {
                            CodeNamespace cns1 = (CodeNamespace)ce;
                            // The recursion shares clsList, so the returned list can be ignored
                            // here; classes among the nested namespace's members are added to the
                            // same list.
                            _loadTheClasses(clsList, cns1.Members);
                        }
                        else if (ce.Kind == vsCMElement.vsCMElementClass)
                        {
                            c = (CodeClass)ce;
                            IBMVSVisualBasicClassAnalyzer aclass = new IBMVSVisualBasicClassAnalyzer(this, c);
                            // A duplicate ID makes SortedList.Add throw, which ends the load
                            // across all levels of recursion.
                            clsList.Add(aclass.ID, aclass);
                        }
                    }
                }
                else if (e.Kind == vsCMElement.vsCMElementClass)
                {
                    c = (CodeClass)e;
                    IBMVSVisualBasicClassAnalyzer aclass = new IBMVSVisualBasicClassAnalyzer(this, c);
                    clsList.Add(aclass.ID, aclass);
                }
            }

            return clsList;

        }






    }
}
