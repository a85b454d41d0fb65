using System;
using System.IO;
using System.Xml;
using System.Collections;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;

using EnvDTE;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// Base of the language bridges that write generated code into the class behind a designer
    /// document. Statements are described as XML parameter and method-call nodes, turned into
    /// CodeDom statements, and CodeGenerator writes them, in the bridge's language, at the end of
    /// the class's insertion routine (created by CreateAFunction when it is missing). The static
    /// members look at the projects and files of a solution.
    /// </summary>
    public abstract class IBMVSCodeBridge
    {
        public enum LanguageID { UNKNOWN, CSHARP, VB, JSHARP }

        /// <summary>
        /// How a value is written: STRING, SIMPLE and IVSASSIGNTYPE_STRINGLITERAL as a quoted string,
        /// VALUE, COMPLEX and IVSASSIGNTYPE_LOCAL as code; METHOD assigns a method call's result and
        /// SETTER calls a setter method.
        /// </summary>
        public enum IBMVSAssignType { VALUE, STRING, METHOD, SETTER, SIMPLE, COMPLEX, IVSASSIGNTYPE_LOCAL, IVSASSIGNTYPE_STRINGLITERAL }

        public const string UNKNOWN_LANGUAGE_STRING = "Unknown";

        // Types of a simple parameter node beside the IBMVSAssignType names.
        public const string EXP_STR_CODE_TYPE = "EXP_STR";
        public const string EXP_INT_CODE_TYPE = "EXP_INT";
        public const string EXP_BOOL_CODE_TYPE = "EXP_BOOL";
        public const string EXP_VAR_REF_CODE_TYPE = "EXP_VAR_REF";
        public const string EXP_TYPE_REF_CODE_TYPE = "EXP_TYPE_REF";
        public const string EXP_USER_CODE = "EXP_USER_CODE";

        private const string PARAM_NODE = "PARAM";
        private const string METHOD_CALL_NODE = "METHODCALL";

        private static readonly XmlDocument s_nodeFactory = new XmlDocument();

        protected _DTE m_dteObject;
        protected Document m_document;
        protected IDesignerHost m_designerHost;
        protected EnvDTE.Window m_window;
        protected CodeDomProvider m_codeDomProvider;
        protected FileCodeModel m_fileCodeModel;
        protected CodeClass m_classContext;
        protected CodeFunction m_insertionFunction;
        protected CodeFunction m_classConstructor;
        private string m_insertionRoutineName;
        private CodeStatementCollection m_statements = new CodeStatementCollection();

        public IBMVSCodeBridge(_DTE dteObject, Document doc, IDesignerHost id, EnvDTE.Window currWin)
        {
            m_dteObject = dteObject;
            m_document = doc;
            m_designerHost = id;
            m_window = currWin;
            if (doc != null && doc.ProjectItem != null)
                m_fileCodeModel = doc.ProjectItem.FileCodeModel;
        }

        /// <summary>
        /// The bridge for the language of the active document, or null when there is no document or
        /// its language is not C#, Visual Basic or J#.
        /// </summary>
        public static IBMVSCodeBridge GetInstance(_DTE dte)
        {
            if (dte == null || dte.ActiveDocument == null)
                return null;
            Document doc = dte.ActiveDocument;
            EnvDTE.Window win = dte.ActiveWindow;
            IDesignerHost host = (win == null) ? null : win.Object as IDesignerHost;
            Enum lang;
            GetFileCodeModel(doc.ProjectItem, out lang);
            if (lang.Equals(LanguageID.CSHARP))
                return new IBMVSCSharpBridge(dte, doc, host, win);
            if (lang.Equals(LanguageID.VB))
                return new IBMVSBasicBridge(dte, doc, host, win);
            if (lang.Equals(LanguageID.JSHARP))
                return new IBMVSJSharpBridge(dte, doc, host, win);
            return null;
        }

        public abstract Enum Language { get; }

        /// <summary>
        /// Prefix of a member reference in generated code.
        /// </summary>
        public virtual string LocalVarPrefix { get { return "this."; } }

        public virtual string GetNullLiteral()
        {
            return "null";
        }

        /// <summary>
        /// Name of the routine the generated statements go into.
        /// </summary>
        public string InsertionRoutineName
        {
            get { return m_insertionRoutineName; }
            set { m_insertionRoutineName = value; }
        }

        /// <summary>
        /// Simple name of the class being designed (the root component's class).
        /// </summary>
        public string ClassContextName
        {
            get
            {
                if (m_designerHost == null || m_designerHost.RootComponentClassName == null)
                    return null;
                string name = m_designerHost.RootComponentClassName;
                return name.Substring(name.LastIndexOf('.') + 1);
            }
        }

        /// <summary>
        /// The statements added since the last Initialize.
        /// </summary>
        public CodeStatementCollection StatementCollections
        {
            get { return m_statements; }
        }

        /// <summary>
        /// Finds the class being designed and its insertion routine, creating the routine when it
        /// is missing, and starts a new statement list.
        /// </summary>
        public virtual void Initialize()
        {
            m_statements = new CodeStatementCollection();
            if (m_fileCodeModel == null)
                return;
            m_classContext = GetTheFormsCodeInsertionContext(out m_insertionFunction, out m_classConstructor);
            if (m_classContext != null && m_insertionFunction == null && InsertionRoutineName != null)
                m_insertionFunction = CreateAFunction();
        }

        /// <summary>
        /// Writes the statements in the bridge's language and, when the insertion routine is known,
        /// inserts them at the end of its body. Returns the generated text.
        /// </summary>
        public virtual string CodeGenerator()
        {
            StringWriter sw = new StringWriter();
            CodeGeneratorOptions cgo = new CodeGeneratorOptions();
            foreach (CodeStatement stmnt in m_statements)
                m_codeDomProvider.GenerateCodeFromStatement(stmnt, sw, cgo);
            string code = sw.ToString();

            if (m_insertionFunction != null && code.Length != 0)
            {
                EditPoint ep = m_insertionFunction.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint();
                ep.Insert(code);
            }
            return code;
        }

        /// <summary>
        /// Finds the class named ClassContextName in the file and its insertion routine and
        /// constructor (null when absent).
        /// </summary>
        protected abstract CodeClass GetTheFormsCodeInsertionContext(out CodeFunction funcContext, out CodeFunction classConstructor);

        /// <summary>
        /// Adds an empty private insertion routine to the class and a call to it at the end of the
        /// constructor.
        /// </summary>
        protected virtual CodeFunction CreateAFunction()
        {
            CodeFunction cf = m_classContext.AddFunction(InsertionRoutineName, vsCMFunction.vsCMFunctionFunction,
                vsCMTypeRef.vsCMTypeRefVoid, -1, vsCMAccess.vsCMAccessPrivate, null);
            if (m_classConstructor != null)
            {
                EditPoint ep = m_classConstructor.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint();
                ep.Insert(InsertionRoutineName + "();\r\n");
            }
            return cf;
        }

        protected virtual void AddCommentsToTheVariableDecl(CodeVariable var, string varComment)
        {
            var.Comment = varComment;
        }

        protected CodeCommentStatement GenerateCommentStmnt(string comment)
        {
            return new CodeCommentStatement(comment);
        }

        /// <summary>
        /// Looks for a class named typeName in the namespaces of cmels; fullName is its full name.
        /// </summary>
        public virtual bool LookForASpecificClass(CodeElements cmels, string typeName, out string fullName)
        {
            return FindClass(cmels, typeName, false, out fullName);
        }

        /// <summary>
        /// The Visual Basic form of LookForASpecificClass: classes may also stand at file level.
        /// </summary>
        protected bool VBClassLookUp(CodeElements cmels, string typeName, out string fullName)
        {
            return FindClass(cmels, typeName, true, out fullName);
        }

        private static bool FindClass(CodeElements cmels, string typeName, bool topLevelClasses, out string fullName)
        {
            fullName = null;
            foreach (CodeElement e in cmels)
            {
                if (e.Kind == vsCMElement.vsCMElementNamespace)
                {
                    if (FindClass(((EnvDTE.CodeNamespace)e).Members, typeName, true, out fullName))
                        return true;
                }
                else if (topLevelClasses && e.Kind == vsCMElement.vsCMElementClass && e.Name == typeName)
                {
                    fullName = e.FullName;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds "rhs.member = value"; exp holds the value and its IBMVSAssignType.
        /// </summary>
        public virtual void AddSetterStatement(string rhs, string member, string comment, string[] exp, string rhsType)
        {
            AddAssignmentStmnt(rhs + "." + member, rhsType, comment, exp, null);
        }

        public virtual string GetterName(string name)
        {
            return name;
        }

        public virtual string SetterName(string name)
        {
            return name;
        }

        /// <summary>
        /// A parameter node: the value, how it is written (an IBMVSAssignType or EXP_* name) and an
        /// optional type it is cast to.
        /// </summary>
        public XmlNode CreateASimpleParameterNode(string value, string type, string castType)
        {
            XmlElement node = s_nodeFactory.CreateElement(PARAM_NODE);
            node.SetAttribute("TYPE", type);
            if (castType != null)
                node.SetAttribute("CAST", castType);
            node.InnerText = value;
            return node;
        }

        /// <summary>
        /// A method-call node: obj.method(parameters).
        /// </summary>
        public XmlNode CreateAMethodCallXMLNode(string obj, string method, string comment, XmlNode[] parameters)
        {
            XmlElement node = s_nodeFactory.CreateElement(METHOD_CALL_NODE);
            node.SetAttribute("OBJECT", obj);
            node.SetAttribute("NAME", method);
            if (comment != null)
                node.SetAttribute("COMMENT", comment);
            if (parameters != null)
                foreach (XmlNode p in parameters)
                    node.AppendChild(p);
            return node;
        }

        /// <summary>
        /// Adds the comment, then "lhs = value": the value is the method call of rhsNode when it is
        /// given, else exp's value written as exp's type. With SETTER, rhsNode is the statement.
        /// </summary>
        public void AddAssignmentStmnt(string lhs, string assignType, string comment, string[] exp, XmlNode rhsNode)
        {
            if (comment != null)
                m_statements.Add(GenerateCommentStmnt(comment));

            if (assignType == IBMVSAssignType.SETTER.ToString())
            {
                m_statements.Add(new CodeExpressionStatement(ExpressionFromNode(rhsNode)));
                return;
            }
            CodeExpression rhs = (rhsNode != null) ? ExpressionFromNode(rhsNode) : ExpressionFromValue(exp[0], exp[1], null);
            m_statements.Add(new CodeAssignStatement(new CodeSnippetExpression(lhs), rhs));
        }

        private CodeExpression ExpressionFromNode(XmlNode node)
        {
            if (node.Name == PARAM_NODE)
            {
                XmlAttribute cast = node.Attributes["CAST"];
                return ExpressionFromValue(node.InnerText, node.Attributes["TYPE"].Value, (cast == null) ? null : cast.Value);
            }

            CodeMethodInvokeExpression call = new CodeMethodInvokeExpression(
                new CodeSnippetExpression(node.Attributes["OBJECT"].Value), node.Attributes["NAME"].Value);
            foreach (XmlNode p in node.ChildNodes)
                call.Parameters.Add(ExpressionFromNode(p));
            return call;
        }

        private static CodeExpression ExpressionFromValue(string value, string type, string castType)
        {
            CodeExpression e;
            if (type == IBMVSAssignType.STRING.ToString() || type == IBMVSAssignType.SIMPLE.ToString()
                || type == IBMVSAssignType.IVSASSIGNTYPE_STRINGLITERAL.ToString() || type == EXP_STR_CODE_TYPE)
                e = new CodePrimitiveExpression(value);
            else if (type == EXP_INT_CODE_TYPE)
                e = new CodePrimitiveExpression(int.Parse(value));
            else if (type == EXP_BOOL_CODE_TYPE)
                e = new CodePrimitiveExpression(bool.Parse(value));
            else
                e = new CodeSnippetExpression(value);

            if (castType != null)
                e = new CodeCastExpression(castType, e);
            return e;
        }

        /// <summary>
        /// The projects of the solution, those inside solution folders included.
        /// </summary>
        public static ArrayList GetTheListOfAllProjects(_DTE dte)
        {
            ArrayList list = new ArrayList();
            foreach (Project p in dte.Solution.Projects)
                AddProject(p, list);
            return list;
        }

        private static void AddProject(Project p, ArrayList list)
        {
            if (p == null)
                return;
            if (string.Equals(p.Kind, EnvDTE80.ProjectKinds.vsProjectKindSolutionFolder, StringComparison.OrdinalIgnoreCase))
            {
                foreach (ProjectItem pi in p.ProjectItems)
                    AddProject(pi.SubProject, list);
                return;
            }
            list.Add(p);
        }

        /// <summary>
        /// The language of a project, from its project file's extension; LanguageID.UNKNOWN for
        /// other projects.
        /// </summary>
        public static Enum DetermineTheUnderlyingProjLanguage(Project p)
        {
            string ext = (p == null || p.FileName == null) ? "" : Path.GetExtension(p.FileName).ToLowerInvariant();
            if (ext == ".csproj")
                return LanguageID.CSHARP;
            if (ext == ".vbproj")
                return LanguageID.VB;
            if (ext == ".vjsproj")
                return LanguageID.JSHARP;
            return LanguageID.UNKNOWN;
        }

        /// <summary>
        /// True for a C#, Visual Basic or J# project; language is its name as the file analyzers
        /// give it ("CSharp", "Visual Basic", "JSharp"), else UNKNOWN_LANGUAGE_STRING.
        /// </summary>
        public static bool DetermineTheUnderlyingProjLanguage(Project p, out string language)
        {
            language = LanguageName(DetermineTheUnderlyingProjLanguage(p));
            return language != UNKNOWN_LANGUAGE_STRING;
        }

        private static string LanguageName(Enum lang)
        {
            if (lang.Equals(LanguageID.CSHARP))
                return "CSharp";
            if (lang.Equals(LanguageID.VB))
                return "Visual Basic";
            if (lang.Equals(LanguageID.JSHARP))
                return "JSharp";
            return UNKNOWN_LANGUAGE_STRING;
        }

        /// <summary>
        /// The code model of a C#, Visual Basic or J# source file (by its extension) and its
        /// language; null and LanguageID.UNKNOWN for any other item.
        /// </summary>
        public static FileCodeModel GetFileCodeModel(ProjectItem pi, out Enum lang)
        {
            lang = LanguageID.UNKNOWN;
            if (pi == null || pi.Name == null)
                return null;
            string ext = Path.GetExtension(pi.Name).ToLowerInvariant();
            if (ext == ".cs")
                lang = LanguageID.CSHARP;
            else if (ext == ".vb")
                lang = LanguageID.VB;
            else if (ext == ".jsl")
                lang = LanguageID.JSHARP;
            else
                return null;
            return pi.FileCodeModel;
        }

        public static _DTE GetTheDTEInstanceObject()
        {
            return utilities.Utilities.GetTheDTEInstanceObject();
        }
    }
}
