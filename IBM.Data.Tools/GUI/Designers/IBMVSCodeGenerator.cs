using System;
using System.IO;
using System.Xml;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Base of the script generators of the widget managers: Initialize takes the manager's model,
    /// GenerateCode writes the header, the drop, the body, the grant and the trailer into Code.
    /// The derived generators supply the statements (GetDropStatement, GetBodyStatement,
    /// GetGrantStatement) and read their values from the model with GetValueRelativePath.
    /// </summary>
    public class IBMVSCodeGenerator
    {
        /// <summary>
        /// The modes of the generated script: the SQL displayer offers them as "Automatic",
        /// "Always Create", "Create", "Alter" and "Drop".
        /// </summary>
        public enum CodeGeneratorMode
        {
            AUTOMATIC,
            ALWAYS_CREATE,
            CREATE,
            ALTER,
            DROP,
            Unified
        }

        protected XmlDocument m_masterDOM;
        protected string m_topLevelNodeTagName;
        public IBMVSWidgetManager Manager;
        public string Code;
        public bool GenerateDropStatement = false;
        public bool GenerateGrantStatement = false;
        public string ScriptHeaderFileName;
        public string ScriptTrailerFileName;
        private CodeGeneratorMode m_mode = CodeGeneratorMode.CREATE;

        public IBMVSCodeGenerator()
        {
        }

        public virtual CodeGeneratorMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        /// <summary>
        /// Takes the manager's model and its node; the script starts empty.
        /// </summary>
        public virtual void Initialize(IBMVSWidgetManager mngr)
        {
            Manager = mngr;
            m_masterDOM = mngr == null ? null : mngr.MasterModelDOM;
            m_topLevelNodeTagName = mngr == null ? null : mngr.ModelDOMXpath;
            Code = null;
        }

        /// <summary>
        /// Header, drop (when asked for), the body, grant (when asked for) and trailer, each
        /// statement after a separator.
        /// </summary>
        public virtual string GenerateCode()
        {
            Code = null;
            GenerateHeader();
            GenerateDrop();
            // The separator comes first: a generator may write part of its body itself (the
            // index wizard's CREATE before the COMMENT it returns).
            WriteCode(StatementSeparator);
            string body = GetBodyStatement();
            if (body != null && body.Trim().Length != 0)
            {
                WriteCode(body);
            }
            GenerateGrant();
            GenerateTrailer();
            return Code;
        }

        /// <summary>
        /// The separator option line, then the contents of the header file when one is named.
        /// </summary>
        public virtual void GenerateHeader()
        {
            GenerateSeparatorStatement();
            string text = readFile(ScriptHeaderFileName);
            if (text == null || text.Trim().Length == 0)
                return;
            WriteCode(StatementSeparator);
            WriteCode(text);
        }

        /// <summary>
        /// The drop runs with the script option errors="off", as the designers' generateDrop and
        /// the procedure's code generator write it, so that the script of a new object goes on to
        /// its CREATE; errors are turned back on after it.
        /// </summary>
        public virtual void GenerateDrop()
        {
            if (!GenerateDropStatement)
                return;
            string stmt = GetDropStatement();
            if (stmt == null || stmt.Trim().Length == 0)
                return;
            WriteCode(StatementSeparator);
            WriteCode("-- <ScriptOptions errors=\"off\"/>");
            WriteCode(StatementSeparator);
            WriteCode(stmt);
            WriteCode(StatementSeparator);
            WriteCode("-- <ScriptOptions errors=\"on\"/>");
        }

        public virtual void GenerateGrant()
        {
            if (!GenerateGrantStatement)
                return;
            string stmt = GetGrantStatement();
            if (stmt == null || stmt.Trim().Length == 0)
                return;
            WriteCode(StatementSeparator);
            WriteCode(stmt);
        }

        /// <summary>
        /// The contents of the trailer file when one is named.
        /// </summary>
        public virtual void GenerateTrailer()
        {
            string text = readFile(ScriptTrailerFileName);
            if (text == null || text.Trim().Length == 0)
                return;
            WriteCode("\r\n", false);
            WriteCode(text);
        }

        public virtual string GetDropStatement()
        {
            return null;
        }

        public virtual string GetBodyStatement()
        {
            return null;
        }

        public virtual string GetGrantStatement()
        {
            return null;
        }

        public void GenerateSeparatorStatement()
        {
            WriteCode("-- <ScriptOptions statementSeparator=\"" + StatementSeparator + "\"/>");
        }

        /// <summary>
        /// The user's statement separator; "@" when none is set.
        /// </summary>
        public string StatementSeparator
        {
            get
            {
                string sep;
                if (UserSettingsUtil.getStatementSeparator(out sep) && sep != null && sep.Length != 0)
                    return sep;
                return "@";
            }
        }

        public void WriteCode(string str)
        {
            WriteCode(str, true);
        }

        public void WriteCode(string str, bool appendCarriageReturnAndLineFeed)
        {
            if (appendCarriageReturnAndLineFeed)
                Code = Code + str + "\r\n";
            else
                Code = Code + str;
        }

        /// <summary>
        /// The text of the node at the path under the manager's node; null when there is none.
        /// </summary>
        public string GetValueRelativePath(string relativePath)
        {
            if (m_topLevelNodeTagName == null || m_topLevelNodeTagName.Trim().Length == 0)
                return GetValueAbsoultePath(relativePath);
            return GetValueAbsoultePath(m_topLevelNodeTagName + "/" + relativePath);
        }

        /// <summary>
        /// The text of the node at the path in the model; null when there is none.
        /// </summary>
        public string GetValueAbsoultePath(string absolutePath)
        {
            if (m_masterDOM == null || absolutePath == null)
                return null;
            XmlNode node = m_masterDOM.SelectSingleNode(absolutePath);
            if (node == null)
                return null;
            return node.InnerText;
        }

        private static string readFile(string fileName)
        {
            if (fileName == null || fileName.Trim().Length == 0 || !File.Exists(fileName))
                return null;
            return File.ReadAllText(fileName);
        }
    }
}
