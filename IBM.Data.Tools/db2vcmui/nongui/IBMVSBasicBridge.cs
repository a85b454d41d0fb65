using System;

using System.CodeDom;
using System.IO;
using System.CodeDom.Compiler;

using EnvDTE;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Data.SqlTypes;

using Microsoft.VisualBasic;

using Helper = IBM.Data.Tools.db2vcmui.nongui.IBMVSCodeBridge;


using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.eventargs;


namespace IBM.Data.Tools.db2vcmui.nongui
{
    /// <summary>
    /// Visual Basic bridge: the form class is looked for only at file level, and the insertion
    /// routine is created by editing the source text.
    /// </summary>
    public class IBMVSBasicBridge : IBMVSCodeBridge
    {

        public IBMVSBasicBridge(_DTE dteObject, Document doc, IDesignerHost id, EnvDTE.Window currWin) : base(dteObject, doc, id, currWin)
        {
            m_codeDomProvider = new VBCodeProvider();
        }

        public override Enum Language { get { return LanguageID.VB; } }

        /// <summary>
        /// Member references are written as "Me.x" in Visual Basic.
        /// </summary>
        public override string LocalVarPrefix { get { return "Me."; } }


        

        /// <summary>
        /// Does nothing here, so Visual Basic variable declarations get no comments.
        /// </summary>
        protected override void AddCommentsToTheVariableDecl(CodeVariable var, string varComment)
        {
            //no-op
        }

        public override string GetNullLiteral()
        {
            return "Nothing";
        }

        private string InsertionFunctionDefinition
        {
            get
            {
                // A bare Sub skeleton with no parameters, placed into the class text by
                // CreateAFunction.
                return " Private Sub " + InsertionRoutineName + "()\r\n End Sub \r\n";
            }
        }


        /// <summary>
        /// Inserts a call to the insertion routine after "MyBase.New()" and the routine's body
        /// after the components field, then reformats the class and fetches the new member.
        /// </summary>
        protected override CodeFunction CreateAFunction()
        {
            // The returned string is not used.
            CNLS.loadString("CODEGEN_IBM_ADO_GENCODE");

            MemoryStream ms = new MemoryStream();
            StreamWriter sw = new StreamWriter(ms);
            ICodeGenerator cgen = m_codeDomProvider.CreateGenerator(sw);
            CodeGeneratorOptions cgo = new CodeGeneratorOptions();

            string commentStr;
            CodeCommentStatement stmnt;

            commentStr = CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_1") + "\r\n" + CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_2") +
                            "\r\n" + CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_3");

            stmnt = GenerateCommentStmnt(commentStr);
            cgen.GenerateCodeFromStatement(stmnt, sw, cgo);

            sw.Flush();
            ms.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(ms);
            // The three-line header comment, generated as Visual Basic comment text, goes above
            // the new Sub.
            string methodDecl = sr.ReadToEnd();

            // A fresh stream and writer are needed so the second comment is not appended to the
            // first.
            ms.Close();
            ms = new MemoryStream();
            sw = new StreamWriter(ms);

            commentStr = CNLS.loadString("CODEGEN_IBM_GEN_COMMENT_0");

            stmnt = GenerateCommentStmnt(commentStr);
            cgen.GenerateCodeFromStatement(stmnt, sw, cgo);

            sw.Flush();
            ms.Seek(0, SeekOrigin.Begin);
            sr = new StreamReader(ms);
            // The single-line comment goes above the call statement.
            string insertionFunctionDocFrag = sr.ReadToEnd();

            // Now insert the two function decls in one...
            // First the call to it....
            TextPoint prevPlace = m_classContext.GetStartPoint(vsCMPart.vsCMPartBody);

            EditPoint results = prevPlace.CreateEditPoint();

            // The search starts at the top of the document, not at the class body, so the first
            // match in the file is used.
            results.StartOfDocument();

            TextRanges tr = null;
            int findOpts = (int)vsFindOptions.vsFindOptionsWildcards;
            // With wildcard options, the literal "()" is matched as text here. If nothing matches,
            // the insert falls at the document start.
            results.FindPattern("MyBase.New()", findOpts, ref results, ref tr);
            results.Insert("\r\n\r\n\r\n" + insertionFunctionDocFrag + InsertionRoutineName + "()\r\n");

            // Now implementation of it!!
            prevPlace = m_classContext.GetStartPoint(vsCMPart.vsCMPartBody);

            EditPoint fndp = prevPlace.CreateEditPoint();

            fndp.StartOfDocument();

            tr = null;
            // FindPattern is called on fndp, which is also the ref argument that receives the
            // match position. The wildcard pattern tolerates any spacing between the keywords.
            fndp.FindPattern("Private*components*As*System.ComponentModel.IContainer", findOpts, ref fndp, ref tr);
            fndp.Insert("\r\n\r\n" + methodDecl + InsertionFunctionDefinition + "\r\n");

            EditPoint fndp1 = m_classContext.GetEndPoint(vsCMPart.vsCMPartBody).CreateEditPoint();
            // fndp moves back to the class body start so SmartFormat covers the whole body up to
            // fndp1.
            fndp.MoveToPoint(prevPlace);

            fndp.SmartFormat(fndp1);

            // Item throws if the Sub did not end up inside the class.
            return (CodeFunction)m_classContext.Members.Item(InsertionRoutineName);
        }

        /// <summary>
        /// This method walks the element list to file the ClassContextName code
        /// class and the InsertionRoutineName there in.
        /// </summary>
        /// <param name="funcContext">The code class context that was passed in</param>
        /// <returns></returns>
        protected override CodeClass GetTheFormsCodeInsertionContext(out CodeFunction funcContext, out CodeFunction classConstructor)
        {
            funcContext = null;
            classConstructor = null;

            CodeClass c;

            // Only top-level classes are scanned, since Visual Basic forms usually have no
            // namespace block in the file.
            foreach (CodeElement e in m_fileCodeModel.CodeElements)
            {
                if (e.Kind == vsCMElement.vsCMElementClass)
                {
                    c = (CodeClass)e;
                    if (c.Name == ClassContextName)
                    {
                        // On a missing routine funcContext stays null, and classConstructor is
                        // never set in this override.
                        try
                        {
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
            return null;
        }



        /// <summary>
        /// This method extracts the name space prefix and determines if we have a match between the
        /// lhs and rhs
        /// </summary>
        /// <param name="cmels">Top level namespace container</param>
        /// <param name="typeName">thing we're looking for</param>
        /// <param name="fullName">full name that needs to be returned</param>
        /// <returns>True if found. False otherwise.</returns>
        public override bool LookForASpecificClass(CodeElements cmels, string typeName, out string fullName)
        {
            // Delegates to the shared Visual Basic lookup in the base class.
            return VBClassLookUp(cmels, typeName, out fullName);
        }
    }
}
