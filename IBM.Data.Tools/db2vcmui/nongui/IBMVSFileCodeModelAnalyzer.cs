using System;

using EnvDTE;
using System.ComponentModel.Design;
using System.Collections;
using System.Data.SqlTypes;


namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// Base analyzer, used for languages without specific support. LoadTheClasses returns null
    /// here, so callers must test for it.
    /// </summary>
    public class IBMVSFileCodeModelAnalyzer
    {
        FileCodeModel m_fileCodeModel;

        public IBMVSFileCodeModelAnalyzer(FileCodeModel fm)
        {
            m_fileCodeModel = fm;
        }

        /// <summary>
        /// Gets the underlying file code model's Language
        /// </summary>
        public virtual string Language { get { return IBMVSCodeBridge.UNKNOWN_LANGUAGE_STRING; } }

        public FileCodeModel VSFileCodeModel { get { return m_fileCodeModel; } }


        /// <summary>
        /// Loads all the classes in the underlying file code model.
        /// </summary>
        /// <returns>List of non-generic classes.</returns>
        public virtual SortedList LoadTheClasses()
        {
            return null;
        }

        /// <summary>
        /// Factory class creator
        /// This method creates an object of type IBMVSFileCodeModelAnalyzer based on the language of the underlying project.
        /// </summary>
        /// <param name="fm">Underlying FileCodeModel</param>
        public static IBMVSFileCodeModelAnalyzer GetFileCodeModelAnalyzerClassInstance(FileCodeModel fm)
        {
            if (fm == null) return null;

            // fm.Parent.ContainingProject must be reachable, or this throws.
            Enum l = IBMVSCodeBridge.DetermineTheUnderlyingProjLanguage(fm.Parent.ContainingProject);

            if (l.Equals(IBMVSCodeBridge.LanguageID.CSHARP))
            {
                return new IBMVSCSharpFileCodeAnalyzer(fm);
            }
            else if (l.Equals(IBMVSCodeBridge.LanguageID.VB))
            {
                return new IBMVSVisualBasicFileCodeAnalyzer(fm);
            }
            else if (l.Equals(IBMVSCodeBridge.LanguageID.JSHARP))
            {
                return new IBMVSJSharpFileCodeAnalyzer(fm);
            }
            else 
            {
                return new IBMVSFileCodeModelAnalyzer(fm);
            }

        }
    }
}
