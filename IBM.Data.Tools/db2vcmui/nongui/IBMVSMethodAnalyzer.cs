/*
 * Wraps one code-model function together with the analyzer of its class and builds signature
 * strings from it. The parameter analyzer is created last because its constructor reads
 * Parent.VSMethod and the file analyzer's Language through this object.
 */
using System;


using EnvDTE;
using System.ComponentModel.Design;
using System.Data.SqlTypes;
using IBM.Data.Tools.db2vcmui.nongui;



namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSMethodAnalyzer
    {
        private IBMVSClassAnalyzer m_cls;
        private CodeFunction m_cf;

        private IBMVSParamAnalyzer m_parameters;

        public IBMVSMethodAnalyzer(IBMVSClassAnalyzer cls, CodeFunction cf)
        {
            Parent = cls;
            VSMethod = cf;

            Parameters = new IBMVSParamAnalyzer(this);
        }

        public IBMVSParamAnalyzer Parameters
        {
            get { return m_parameters; }
            set { m_parameters = value; }
        }

        public CodeFunction VSMethod
        {
            get { return m_cf; }
            set { m_cf = value; }
        }

        public string Name
        {
            get { return VSMethod.Name; }
        }

        public string ID
        {
            get
            {
                // E.g. a function returning int named Load gives "int Load ( " + Parameters.ID + "
                // ) ", with the spaced parentheses kept.
                return VSMethod.Type.AsString + " " + Name + " ( " + Parameters.ID + " ) ";
            }
        }
        public string FullID
        {
            get
            {
                // Only public access adds a keyword, and other access levels add nothing. A shared
                // method gets "static" or "shared" only when the file analyzer's Language is
                // "CSharp" or "Visual Basic".
                string m = "";
                if (VSMethod.Access == vsCMAccess.vsCMAccessPublic)
                {
                    m += "public ";
                }
                if (VSMethod.IsShared)
                {
                    if (Parent.Parent.Language.Equals("CSharp"))
                    {
                        m += "static ";
                    }
                    else if (Parent.Parent.Language.Equals("Visual Basic"))
                    {
                        m += "shared ";
                    }
                }
                return m + VSMethod.Type.AsString + " " + Name + " ( " + Parameters.ID + " ) ";
            }
        }

        public IBMVSClassAnalyzer Parent
        {
            get { return m_cls; }
            set { m_cls = value; }
        }




    }
}
