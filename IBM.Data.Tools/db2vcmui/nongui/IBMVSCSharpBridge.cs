/*
 * Binds the shared code bridge to C#. The constructor sets m_codeDomProvider to a
 * CSharpCodeProvider, and Language reports CSHARP. GetTheFormsCodeInsertionContext finds the
 * target class in the file's code model and returns the class named ClassContextName. Through out
 * parameters it also returns that class's constructor and the member named InsertionRoutineName,
 * with null standing for any that is absent.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;

using EnvDTE;
using System.ComponentModel.Design;
using System.Data.SqlTypes;

using Microsoft.CSharp;

using Microsoft.VisualStudio.OLE.Interop;


using Marshal = System.Runtime.InteropServices.Marshal;

using Helper = IBM.Data.Tools.db2vcmui.nongui.IBMVSCodeBridge;

using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;



namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSCSharpBridge : IBMVSCodeBridge
    {
        public IBMVSCSharpBridge(_DTE dteObject, Document doc, IDesignerHost id, EnvDTE.Window currWin)
            : base(dteObject, doc, id, currWin)
        {
            m_codeDomProvider = new CSharpCodeProvider();
        }

        public override Enum Language { get { return LanguageID.CSHARP; } }

        /// <summary>
        /// This method walks the element list to file the ClassContextName code class and the InsertionRoutineName there in.
        /// </summary>
        /// <param name="funcContext">The code class context that was passed in</param>
        /// <returns></returns>
        protected override CodeClass GetTheFormsCodeInsertionContext(out CodeFunction funcContext, out CodeFunction classConstructor)
        {
            funcContext = null;
            classConstructor = null;

            CodeClass c;

            // Only namespaces at the top of the file are searched, and only classes declared
            // directly in them; a class outside any namespace or inside a nested namespace is not
            // found.
            foreach (CodeElement e in m_fileCodeModel.CodeElements)
            {
                if (e.Kind == vsCMElement.vsCMElementNamespace)
                {
                    EnvDTE.CodeNamespace cns = (EnvDTE.CodeNamespace)e;

                    foreach (CodeElement ce in cns.Members)
                    {
                        if (ce.Kind == vsCMElement.vsCMElementClass)
                        {
                            c = (CodeClass)ce;
                            // The first class whose name equals ClassContextName exactly is used,
                            // and its constructor is fetched as the member carrying the class's
                            // own name.
                            if (c.Name == ClassContextName)
                            {
                                try
                                {
                                    // If the constructor lookup throws, classConstructor stays
                                    // null; a missing insertion routine alone still leaves the
                                    // constructor set.
                                    classConstructor = (CodeFunction)c.Members.Item(ClassContextName);
                                }
                                catch (Exception)
                                {
                                    classConstructor = null;
                                }
                                try
                                {
                                    // Members.Item throws when no member has this name, and the
                                    // cast throws when the member is not a function; both cases
                                    // end as null, so a null funcContext means the class holds no
                                    // usable routine of that name.
                                    funcContext = (CodeFunction)c.Members.Item(InsertionRoutineName);
                                }
                                catch (Exception)
                                {
                                    funcContext = null;
                                }
                                return c;
                            }
                        }
                    }
                }
            }
            // No matching class was found, so both out parameters stay null as set at the top.
            return null;
        }


    }
}
