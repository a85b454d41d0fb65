using System.Collections;
using System.Windows.Forms;


using EnvDTE;

using Microsoft.VisualStudio.Shell.Interop;


namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// This class wraps CodeClass. 
    /// Like IBMVSFileCodeModelAnalyzer and IBMVSMethodAnalyzer, this class is not
    /// realized as a COM class. It is our code model of a class.
    /// </summary>
    public class IBMVSClassAnalyzer
    {
        /// <summary>Holds the analyzer object for the file holding this class.
        /// </summary> 
        protected IBMVSFileCodeModelAnalyzer m_fileCodeAnalyzer;
        
        /// <summary>Holds the class.
        /// </summary>
        protected EnvDTE.CodeClass m_codeClass;


        /// <summary>
        /// Holds the list of all methods for this class.
        /// </summary>
        protected SortedList m_listOfMethods;

        /// <summary>
        /// Represents a class module. This constructor will do a full exam of methods, etc.
        /// to build the model.
        /// </summary>
        public IBMVSClassAnalyzer(IBMVSFileCodeModelAnalyzer fcma, EnvDTE.CodeClass cls)
        {
            Parent = fcma;
            VSCdClass = cls;
            // Methods are gathered once at construction; later edits to the class are not
            // reflected unless LookUpAllTheMethods is called again.
            ListOfAllMethods = LookUpAllTheMethods();            
        }
       
        /// <summary>
        /// Find all the methods in a given class.
        /// </summary>
        public virtual SortedList LookUpAllTheMethods()
        {
            SortedList methodsOfVBClass = new SortedList();
            // Only function members are kept; properties, fields and nested types are skipped.
            foreach (EnvDTE.CodeElement cm in VSCdClass.Members)
            {
                if (cm.Kind == EnvDTE.vsCMElement.vsCMElementFunction)
                {
                    EnvDTE.CodeFunction cdFunction = (EnvDTE.CodeFunction)cm;
                    IBMVSMethodAnalyzer method = new IBMVSMethodAnalyzer(this, cdFunction);
                    // Keyed by method ID, so two methods with the same ID make Add throw and the
                    // construction of the analyzer fails.
                    methodsOfVBClass.Add(method.ID, method);
                }
            }
            return methodsOfVBClass;
        }

        /// <summary>
        /// Return the functions.
        /// </summary>
        public SortedList ListOfAllMethods
        {
            get { return m_listOfMethods; }
            set { m_listOfMethods = value; }
        }
        
 
        /// <summary>
        /// Get the VS code class.
        /// </summary>
        public EnvDTE.CodeClass VSCdClass
        {
            get { return m_codeClass; }
            set { m_codeClass = value; }
        }

        /// <summary>
        /// The ID of this class.
        /// The format is: projpath.filename.classname
        /// </summary>
        public string ID
        {
            get {
                // Joins the project path, the file name and the class full name with dots, so the
                // project part itself may contain dots.
                return Parent.VSFileCodeModel.Parent.ContainingProject.FullName + "." +
                    Parent.VSFileCodeModel.Parent.Name + "." + Name; }
        }
        
        /// <summary>
        /// Get the name of the class.
        /// </summary>
        public string Name
        {
            get 
            {                
                if(VSCdClass==null)
                    return null;
                else
                    return VSCdClass.FullName; 
            }
        }

        /// <summary>
        /// Get the name alone, without the namespace.
        /// </summary>
        public string ClassNameAlone
        {
            get
            {
                if (VSCdClass == null)
                    return null;
                else
                    return VSCdClass.Name;
            }
        }
        
        public IBMVSFileCodeModelAnalyzer Parent
        {
            get 
            {
                return m_fileCodeAnalyzer;
            }
            set { m_fileCodeAnalyzer = value; }
        }

        public string ClassNameSpace
        {
            get 
            {
                if (VSCdClass == null)
                    return null;
                // Only a class directly inside a namespace reports one; nested classes return
                // null.
                if(VSCdClass.Parent is EnvDTE.CodeNamespace)
                    return ((EnvDTE.CodeNamespace)(VSCdClass.Parent)).FullName; 
                else
                    return null;
            }
        }

        public virtual string RootNameSpace
        {
            // Returns null here; the Visual Basic analyzer overrides it to read the project
            // setting.
            get { return null; }
        }

    } //class
}
