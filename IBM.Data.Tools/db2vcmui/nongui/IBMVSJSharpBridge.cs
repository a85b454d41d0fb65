/*
 * Reuses the C# bridge for J#, including its code provider and class lookup. It changes only the
 * language ID and writes property access as calls to get_ and set_ methods.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Xml;

using EnvDTE;
using System.ComponentModel.Design;
using System.Data.SqlTypes;

using Helper = IBM.Data.Tools.db2vcmui.nongui.IBMVSCodeBridge;



using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vcmui.nongui
{
    public class IBMVSJSharpBridge : IBMVSCSharpBridge
    {
        public IBMVSJSharpBridge(_DTE dteObject, Document doc, IDesignerHost id, EnvDTE.Window currWin)
            : base(dteObject, doc, id, currWin)
        {
        }

        public override Enum Language { get { return LanguageID.JSHARP; } }

        public override void AddSetterStatement(string rhs, string member, string comment, string[] exp, string rhsType)
        {
            // exp holds flat id/value pairs and must have an even length; e.g. {"a","1","b","2"}
            // gives two parameter nodes, a=1 and b=2, passed to the set_ call.
            int i = 0, c = 0;
            int l = exp.Length;
            XmlNode[] pnodes = new XmlNode[l / 2];
            while (i < l)
            {
                string id = exp[i++];
                string v = exp[i++];
                pnodes[c++] = CreateASimpleParameterNode(id, v, null);
            }

            XmlNode methodNode = CreateAMethodCallXMLNode(rhs, SetterName(member), null, pnodes);

            AddAssignmentStmnt(rhs, IBMVSCodeBridge.IBMVSAssignType.SETTER.ToString(), comment, null, methodNode);

        }



        public override string GetterName(string name)
        {
            // The getter name includes the empty argument list, e.g. "Size" becomes "get_Size()",
            // while SetterName leaves the arguments to the method-call node.
            return "get_" + name + "()";

        }

        public override string SetterName(string name)
        {
            return "set_" + name;

        }
        
    }
}
