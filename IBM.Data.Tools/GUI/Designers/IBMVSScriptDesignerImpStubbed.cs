/*
 * Holds the script buffer that writeCode appends to and the statement hooks that the generation
 * steps call. Each hook returns null here: the drop, grant and comment steps skip null, while a
 * null create or alter statement is written as an empty line.
 */
using System;

namespace IBM.Data.Tools.GUI.Designers
{
    public partial class IBMVSScriptDesigner : IBMVSDesigner
    {
        public virtual string Code
        {
            get
            {
                return m_scriptCode;
            }
            set
            {
                m_scriptCode = value;
            }
        }

        public void writeCode(string str)
        {
            this.writeCode(str, true);
        }

        /// <summary>
        /// Concatenation treats a null buffer as empty, so writing after Code is set to null starts
        /// a fresh script. For example, null, then "A", then "B" without a line break give
        /// "A\r\nB".
        /// </summary>
        public void writeCode(string str, bool appendCarriageReturnAndLineFeed)
        {
            if (appendCarriageReturnAndLineFeed)
                m_scriptCode = m_scriptCode + str + "\r\n";
            else
                m_scriptCode = m_scriptCode + str;
        }
        protected virtual String GenerateDropStatement()
        {
            return null;
        }

        protected virtual String GenerateCreateStatement()
        {
            return null;
        }

        protected virtual String GenerateAlterStatement()
        {
            return null;
        }
        protected virtual String GenerateGrantStatement()
        {
            return null;
        }

        protected virtual String GenerateComments()
        {
            return null;
        }

        
        public string CurrentScript;
        public string CurrentScriptName;
        internal SQLDisplayerView m_sqlDisplayerView;
        private string m_scriptCode;
        public string ScriptHeaderText;
        public string ScriptTrailerText;
        public bool onlyShowScript;
    }
}
