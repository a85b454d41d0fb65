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
            m_variableDecls = new CodeTypeMemberCollection();
            m_stmntsInsertionPoint = IBMVStmntsInsertionPoint.INSERTION_ROUTINE;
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

            InsertTheVariableDecls();
            if (DoInsertCode && m_insertionFunction != null && code.Length != 0)
            {
                EditPoint ep = (StatementsInsertionPoint == IBMVStmntsInsertionPoint.VARIABLE_DECLARATION)
                    ? m_insertionFunction.GetStartPoint(vsCMPart.vsCMPartBody).CreateEditPoint()
                    : m_insertionFunction.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint();
                ep.Insert(code);
            }
            if (CodeWriteOut && CodeXmlWriter != null)
                CodeXmlWriter.WriteCData(GeneratedText());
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
            if (node.Name == INITIALIZER_NODE)
                return InitializerExpression(node);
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

        #region Generated code: declarations, initializers, calls, write-out and insertion

        /// <summary>
        /// Where the statements of the next CodeGenerator call go in the insertion routine: after
        /// the statements already there (INSERTION_ROUTINE), or ahead of them, beside the variables
        /// they initialize (VARIABLE_DECLARATION), as a connection that later statements use.
        /// </summary>
        public enum IBMVStmntsInsertionPoint { INSERTION_ROUTINE, VARIABLE_DECLARATION }

        private const string INITIALIZER_NODE = "INITIALIZER";

        private CodeTypeMemberCollection m_variableDecls = new CodeTypeMemberCollection();
        private bool m_doInsertCode = true;
        private bool m_doInsertVariableCode = true;
        private bool m_codeWriteOut;
        private System.Xml.XmlTextWriter m_codeXmlWriter;
        private object m_varDeclPosition = 0;
        private IBMVStmntsInsertionPoint m_stmntsInsertionPoint = IBMVStmntsInsertionPoint.INSERTION_ROUTINE;

        /// <summary>
        /// Whether CodeGenerator inserts the statements into the insertion routine.
        /// </summary>
        public bool DoInsertCode
        {
            get { return m_doInsertCode; }
            set { m_doInsertCode = value; }
        }

        /// <summary>
        /// Whether CodeGenerator adds the declared variables to the class.
        /// </summary>
        public bool DoInsertVariableCode
        {
            get { return m_doInsertVariableCode; }
            set { m_doInsertVariableCode = value; }
        }

        /// <summary>
        /// Whether CodeGenerator also writes the generated text into CodeXmlWriter.
        /// </summary>
        public bool CodeWriteOut
        {
            get { return m_codeWriteOut; }
            set { m_codeWriteOut = value; }
        }

        /// <summary>
        /// The writer of the generator's code description; CodeGenerator writes its text there as
        /// CDATA inside the element the generator has open.
        /// </summary>
        public System.Xml.XmlTextWriter CodeXmlWriter
        {
            get { return m_codeXmlWriter; }
            set { m_codeXmlWriter = value; }
        }

        /// <summary>
        /// The statements collected since the last Initialize; null starts a new list.
        /// </summary>
        public CodeStatementCollection CodeTreeModel
        {
            get { return m_statements; }
            set
            {
                m_statements = (value == null) ? new CodeStatementCollection() : value;
                m_variableDecls = new CodeTypeMemberCollection();
            }
        }

        public IBMVStmntsInsertionPoint StatementsInsertionPoint
        {
            get { return m_stmntsInsertionPoint; }
            set { m_stmntsInsertionPoint = value; }
        }

        /// <summary>
        /// Where declared variables are added in the class, as CodeClass.AddVariable takes it (a
        /// code element to follow, or 0 for the start of the class, -1 for its end); null is the
        /// start of the class.
        /// </summary>
        public void SetTheVarDeclStartingPoint(object position)
        {
            m_varDeclPosition = (position == null) ? (object)0 : position;
        }

        /// <summary>
        /// True when the class being designed already has a member of that name.
        /// </summary>
        public bool ContainsVariableDecl(string name)
        {
            if (m_classContext == null || name == null)
                return false;
            foreach (CodeElement e in m_classContext.Members)
            {
                if (e.Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Declares a field of the class: name, type, comment and access (a vsCMAccess name).
        /// </summary>
        public void AddVariableDeclStmnt(string name, string type, string comment, string access)
        {
            CodeMemberField field = new CodeMemberField(type, name);
            field.Attributes = AccessAttributes(access);
            if (comment != null)
                field.Comments.Add(new CodeCommentStatement(comment));
            field.UserData["ACCESS"] = access;
            field.UserData["COMMENT"] = comment;
            m_variableDecls.Add(field);
        }

        private static MemberAttributes AccessAttributes(string access)
        {
            if (access == vsCMAccess.vsCMAccessPublic.ToString())
                return MemberAttributes.Public;
            if (access == vsCMAccess.vsCMAccessProtected.ToString())
                return MemberAttributes.Family;
            if (access == vsCMAccess.vsCMAccessProject.ToString())
                return MemberAttributes.Assembly;
            return MemberAttributes.Private;
        }

        /// <summary>
        /// Adds the comment, then "lhs = new type(parameters)".
        /// </summary>
        public void AddInitializerStatement(string lhs, string type, string comment, XmlNode[] parameters)
        {
            if (comment != null)
                m_statements.Add(GenerateCommentStmnt(comment));
            CodeObjectCreateExpression create = new CodeObjectCreateExpression(type);
            if (parameters != null)
                foreach (XmlNode p in parameters)
                    create.Parameters.Add(ExpressionFromNode(p));
            m_statements.Add(new CodeAssignStatement(new CodeSnippetExpression(lhs), create));
        }

        /// <summary>
        /// Adds the comment, then "obj.method(parameters)".
        /// </summary>
        public void AddFuncCallStmnt(string obj, string method, string comment, XmlNode[] parameters)
        {
            if (comment != null)
                m_statements.Add(GenerateCommentStmnt(comment));
            XmlNode call = CreateAMethodCallXMLNode(obj, method, null, CloneNodes(parameters));
            m_statements.Add(new CodeExpressionStatement(ExpressionFromNode(call)));
        }

        /// <summary>
        /// A parameter node that creates an object, "new type(parameters)", or with isArray an
        /// array, "new type[] { parameters }"; prevParams come ahead of parameters, and castType
        /// is the type the value is cast to.
        /// </summary>
        public XmlNode CreateAnInitilizerParamNode(string type, XmlNode[] prevParams, XmlNode[] parameters, string castType, bool isArray)
        {
            XmlElement node = s_nodeFactory.CreateElement(INITIALIZER_NODE);
            node.SetAttribute("TYPE", type);
            node.SetAttribute("ARRAY", isArray.ToString());
            if (castType != null)
                node.SetAttribute("CAST", castType);
            foreach (XmlNode p in CloneNodes(prevParams))
                node.AppendChild(p);
            foreach (XmlNode p in CloneNodes(parameters))
                node.AppendChild(p);
            return node;
        }

        public XmlNode CreateAnInitilizerParamNode(string type, XmlNode[] prevParams, XmlNode[] parameters, string castType)
        {
            return CreateAnInitilizerParamNode(type, prevParams, parameters, castType, false);
        }

        private static XmlNode[] CloneNodes(XmlNode[] nodes)
        {
            if (nodes == null)
                return new XmlNode[0];
            ArrayList list = new ArrayList();
            foreach (XmlNode n in nodes)
                if (n != null)
                    list.Add(n.CloneNode(true));
            return (XmlNode[])list.ToArray(typeof(XmlNode));
        }

        private CodeExpression InitializerExpression(XmlNode node)
        {
            string type = node.Attributes["TYPE"].Value;
            CodeExpression e;
            if (bool.Parse(node.Attributes["ARRAY"].Value))
            {
                CodeArrayCreateExpression array = new CodeArrayCreateExpression(type);
                foreach (XmlNode p in node.ChildNodes)
                    array.Initializers.Add(ExpressionFromNode(p));
                e = array;
            }
            else
            {
                CodeObjectCreateExpression create = new CodeObjectCreateExpression(type);
                foreach (XmlNode p in node.ChildNodes)
                    create.Parameters.Add(ExpressionFromNode(p));
                e = create;
            }
            XmlAttribute cast = node.Attributes["CAST"];
            return (cast == null) ? e : new CodeCastExpression(cast.Value, e);
        }

        /// <summary>
        /// The declarations and statements collected since the last Initialize, as text in the
        /// bridge's language.
        /// </summary>
        private string GeneratedText()
        {
            StringWriter sw = new StringWriter();
            CodeGeneratorOptions cgo = new CodeGeneratorOptions();
            foreach (CodeTypeMember m in m_variableDecls)
                m_codeDomProvider.GenerateCodeFromMember(m, sw, cgo);
            foreach (CodeStatement stmnt in m_statements)
                m_codeDomProvider.GenerateCodeFromStatement(stmnt, sw, cgo);
            return sw.ToString();
        }

        /// <summary>
        /// Adds the declared variables the class does not have yet, at the starting point set by
        /// SetTheVarDeclStartingPoint.
        /// </summary>
        private void InsertTheVariableDecls()
        {
            if (!DoInsertVariableCode || m_classContext == null)
                return;
            foreach (CodeMemberField field in m_variableDecls)
            {
                if (ContainsVariableDecl(field.Name))
                    continue;
                string access = (string)field.UserData["ACCESS"];
                vsCMAccess vsAccess = (access == null) ? vsCMAccess.vsCMAccessPrivate : (vsCMAccess)Enum.Parse(typeof(vsCMAccess), access);
                CodeVariable var = m_classContext.AddVariable(field.Name, field.Type.BaseType, m_varDeclPosition, vsAccess, null);
                string comment = (string)field.UserData["COMMENT"];
                if (comment != null)
                    AddCommentsToTheVariableDecl(var, comment);
            }
        }

        /// <summary>
        /// A name for a new component or variable: baseName (made to start with prefix) followed by
        /// the first number after num that neither a component of the designer nor a member of the
        /// class uses; num is left at that number.
        /// </summary>
        public string CreateAUniqueID(string prefix, string baseName, ref int num)
        {
            string root = (baseName == null) ? prefix : baseName;
            if (prefix != null && !root.StartsWith(prefix, StringComparison.Ordinal))
                root = prefix + root;
            int n = num + 1;
            while (NameIsTaken(root + n.ToString()))
                n++;
            num = n;
            return root + n.ToString();
        }

        private bool NameIsTaken(string name)
        {
            if (ContainsVariableDecl(name))
                return true;
            if (m_designerHost != null && m_designerHost.Container != null && m_designerHost.Container.Components[name] != null)
                return true;
            foreach (CodeMemberField field in m_variableDecls)
                if (field.Name == name)
                    return true;
            return false;
        }

        #endregion

        #region The component tray of the active designer

        /// <summary>
        /// Tells whether a component of the tray is the one looked for.
        /// </summary>
        public delegate bool ComponentComparer(System.ComponentModel.IComponent component);

        public IDesignerHost ActiveDesignerHost
        {
            get { return m_designerHost; }
        }

        /// <summary>
        /// The first component of the tray of that type that the comparer accepts, else null.
        /// </summary>
        public System.ComponentModel.IComponent ComponentExistsOnTheComponentTray(Type type, ComponentComparer comparer)
        {
            if (m_designerHost == null || m_designerHost.Container == null)
                return null;
            foreach (System.ComponentModel.IComponent c in m_designerHost.Container.Components)
            {
                if (type.IsInstanceOfType(c) && (comparer == null || comparer(c)))
                    return c;
            }
            return null;
        }

        /// <summary>
        /// True when this very component, of that type, is on the tray.
        /// </summary>
        public bool SpecificCompExistsOnTheComponentTray(Type type, object component)
        {
            return ComponentExistsOnTheComponentTray(type, delegate(System.ComponentModel.IComponent c) { return c.Equals(component); }) != null;
        }

        /// <summary>
        /// Sites the component on the tray under a name the container makes.
        /// </summary>
        public void AddToTheComponentTray(System.ComponentModel.IComponent component)
        {
            if (m_designerHost == null)
                return;
            m_designerHost.Container.Add(component);
        }

        /// <summary>
        /// Sites the component on the tray under the name followed by the first free number.
        /// </summary>
        public void AddToTheComponentTray(System.ComponentModel.IComponent component, string name)
        {
            AddToTheComponentTray(component, name, false);
        }

        /// <summary>
        /// Sites the component on the tray; with designTime the name is the one the designer gave it
        /// before and is used as it is while no other component has it.
        /// </summary>
        public void AddToTheComponentTray(System.ComponentModel.IComponent component, string name, bool designTime)
        {
            if (m_designerHost == null)
                return;
            System.ComponentModel.IContainer container = m_designerHost.Container;
            if (component.Site != null && component.Site.Container == container)
                return;
            if (name == null)
            {
                container.Add(component);
                return;
            }
            if (!designTime || container.Components[name] != null)
            {
                int n = 0;
                name = CreateAUniqueID(null, name, ref n);
            }
            container.Add(component, name);
        }

        public void RemoveFromTheComponentTray(System.ComponentModel.IComponent component)
        {
            if (m_designerHost == null || component.Site == null)
                return;
            m_designerHost.Container.Remove(component);
        }

        /// <summary>
        /// Takes off the tray the component named name and sites component under that name;
        /// returns the component taken off, or null (and changes nothing) when none has the name.
        /// </summary>
        public System.ComponentModel.IComponent RemoveAndReplaceFromTheComponentTray(System.ComponentModel.IComponent component, string name)
        {
            if (m_designerHost == null || name == null)
                return null;
            System.ComponentModel.IContainer container = m_designerHost.Container;
            System.ComponentModel.IComponent old = container.Components[name];
            if (old == null)
                return null;
            container.Remove(old);
            if (component.Site != null)
                container.Remove(component);
            container.Add(component, name);
            return old;
        }

        /// <summary>
        /// Takes off the tray oldComponent (or, when it is null, the component named name) and sites
        /// component under name; false when it could not be sited.
        /// </summary>
        public bool ReplaceCompInComponentTray(System.ComponentModel.IComponent component, string name, System.ComponentModel.IComponent oldComponent)
        {
            if (m_designerHost == null)
                return false;
            System.ComponentModel.IContainer container = m_designerHost.Container;
            if (oldComponent == null && name != null)
                oldComponent = container.Components[name];
            if (oldComponent != null)
                container.Remove(oldComponent);
            try
            {
                container.Add(component, name);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public bool ReplaceCompInComponentTray(System.ComponentModel.IComponent component, string name)
        {
            return ReplaceCompInComponentTray(component, name, null);
        }

        /// <summary>
        /// Offers a service to the designer's components (the designer host is their service
        /// container) until RemoveService.
        /// </summary>
        public void AddService(Type serviceType, object service)
        {
            IServiceContainer sc = m_designerHost as IServiceContainer;
            if (sc == null)
                return;
            sc.RemoveService(serviceType);
            sc.AddService(serviceType, service);
        }

        public void RemoveService(Type serviceType)
        {
            IServiceContainer sc = m_designerHost as IServiceContainer;
            if (sc != null)
                sc.RemoveService(serviceType);
        }

        #endregion

        #region The project of the active document

        public Project GetTheCurrentActiveProject()
        {
            if (m_document == null || m_document.ProjectItem == null)
                return null;
            return m_document.ProjectItem.ContainingProject;
        }

        /// <summary>
        /// Adds a reference to the assembly (a name or a path) to the active document's project,
        /// unless it has one.
        /// </summary>
        public void AddToTheProjectsReference(string assembly)
        {
            Project p = GetTheCurrentActiveProject();
            if (p == null)
                return;
            dynamic vsProject = p.Object;
            if (vsProject == null)
                return;
            dynamic references = vsProject.References;
            if (references.Find(Path.GetFileNameWithoutExtension(assembly)) == null)
                references.Add(assembly);
        }

        /// <summary>
        /// The full names of the classes named className deriving from baseType in the project's
        /// files; projectItems receives the file of each.
        /// </summary>
        public ArrayList GetClassOfType(Project proj, string baseType, string className, ArrayList projectItems)
        {
            ArrayList names = new ArrayList();
            if (proj != null && proj.ProjectItems != null)
                FindClassesOfType(proj.ProjectItems, baseType, className, names, projectItems);
            return names;
        }

        private static void FindClassesOfType(ProjectItems items, string baseType, string className, ArrayList names, ArrayList projectItems)
        {
            foreach (ProjectItem pi in items)
            {
                if (pi.FileCodeModel != null)
                    FindClassesOfType(pi.FileCodeModel.CodeElements, pi, baseType, className, names, projectItems);
                if (pi.ProjectItems != null && pi.ProjectItems.Count != 0)
                    FindClassesOfType(pi.ProjectItems, baseType, className, names, projectItems);
            }
        }

        private static void FindClassesOfType(CodeElements elements, ProjectItem pi, string baseType, string className, ArrayList names, ArrayList projectItems)
        {
            foreach (CodeElement e in elements)
            {
                if (e.Kind == vsCMElement.vsCMElementNamespace)
                {
                    FindClassesOfType(((EnvDTE.CodeNamespace)e).Members, pi, baseType, className, names, projectItems);
                }
                else if (e.Kind == vsCMElement.vsCMElementClass && e.Name == className
                    && ((CodeClass)e).get_IsDerivedFrom(baseType))
                {
                    names.Add(e.FullName);
                    if (projectItems != null)
                        projectItems.Add(pi);
                }
            }
        }

        /// <summary>
        /// The class name of a typed DataSet of that name: letters, digits and underscores, not
        /// starting with a digit.
        /// </summary>
        public static string GetTheDataSetNameClass(string dataSetName)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in dataSetName)
                sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            if (sb.Length == 0 || char.IsDigit(sb[0]))
                sb.Insert(0, '_');
            return sb.ToString();
        }

        /// <summary>
        /// Adds the schema file to the project with the typed DataSet generator as its custom tool,
        /// so the project gets the DataSet class.
        /// </summary>
        public static void AddTheXSDToTheProject(Project proj, string xsdFileName)
        {
            ProjectItem pi = proj.ProjectItems.AddFromFile(xsdFileName);
            pi.Properties.Item("CustomTool").Value = "MSDataSetGenerator";
        }

        /// <summary>
        /// Has the typed DataSet generator remake the class of a schema file already in the
        /// project (the DataSet's name is in the file).
        /// </summary>
        public static void AddToTheExistingXSDClass(Project proj, string xsdFileName, string dataSetName)
        {
            ProjectItem pi = FindProjectItem(proj.ProjectItems, Path.GetFileName(xsdFileName));
            if (pi == null)
            {
                AddTheXSDToTheProject(proj, xsdFileName);
                return;
            }
            dynamic vsItem = pi.Object;
            vsItem.RunCustomTool();
        }

        private static ProjectItem FindProjectItem(ProjectItems items, string fileName)
        {
            foreach (ProjectItem pi in items)
            {
                if (string.Equals(pi.Name, fileName, StringComparison.OrdinalIgnoreCase))
                    return pi;
                if (pi.ProjectItems != null && pi.ProjectItems.Count != 0)
                {
                    ProjectItem found = FindProjectItem(pi.ProjectItems, fileName);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        #endregion

        #region Text editors: DB2 scripts and web services

        private const string DB2_SCRIPT_EXTENSION = ".db2";
        private const string WEB_SERVICE_EXTENSION = ".asmx";

        private static Document FindOpenDocument(_DTE dte, string extension)
        {
            if (dte == null || dte.Documents == null)
                return null;
            foreach (Document d in dte.Documents)
            {
                if (d.Name != null && d.Name.IndexOf(extension, StringComparison.OrdinalIgnoreCase) != -1)
                    return d;
            }
            return null;
        }

        private static bool InsertAtTheSelection(Document doc, string text)
        {
            if (doc == null || text == null)
                return false;
            doc.Activate();
            TextSelection sel = doc.Selection as TextSelection;
            if (sel == null)
                return false;
            sel.Insert(text, (int)vsInsertFlags.vsInsertFlagsContainNewText);
            return true;
        }

        /// <summary>
        /// True when a DB2 script (.db2) is open in an editor.
        /// </summary>
        public static bool IsDB2EditorOpen(_DTE dte)
        {
            return FindOpenDocument(dte, DB2_SCRIPT_EXTENSION) != null;
        }

        /// <summary>
        /// True when the active document is a DB2 script.
        /// </summary>
        public static bool IsDB2EditorCurrentlyActive(_DTE dte)
        {
            return dte != null && dte.ActiveDocument != null && dte.ActiveDocument.Name != null
                && dte.ActiveDocument.Name.EndsWith(DB2_SCRIPT_EXTENSION, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Inserts the text at the selection of the active DB2 script, else of the first open one.
        /// </summary>
        public static bool DoInsertCodeIntoDB2EditorForm(_DTE dte, string text)
        {
            Document doc = IsDB2EditorCurrentlyActive(dte) ? dte.ActiveDocument : FindOpenDocument(dte, DB2_SCRIPT_EXTENSION);
            return InsertAtTheSelection(doc, text);
        }

        /// <summary>
        /// True when a web service (.asmx) or its code is open in an editor.
        /// </summary>
        public static bool IsWebServiceEditorOpen(_DTE dte)
        {
            return FindOpenDocument(dte, WEB_SERVICE_EXTENSION) != null;
        }

        public static bool DoInsertCodeIntoWebServiceEditorForm(_DTE dte, string text)
        {
            return InsertAtTheSelection(FindOpenDocument(dte, WEB_SERVICE_EXTENSION), text);
        }

        #endregion
    }
}
