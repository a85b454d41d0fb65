using System;
using System.Collections;
using System.Reflection;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.GUI.Designers.XMLSchema
{
    /// <summary>
    /// The XML schema registration designer (named by XSRDesignerFactory). Its one view is
    /// XSRMainView; saving registers the schema through the view instead of running a script.
    /// </summary>
    [Obfuscation(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
    public class XSRDesigner : IBMVSScriptDesigner
    {
        public XSRDesigner() : base()
        {
            XMLManagerRootTagName = "XSR";
            this.ManagerID = "XSR";
        }

        protected override void DesignerInitializer(object[] args)
        {
            DB2DesignerGraphics.InitializeTheBuiltInToolBarItemImageList();
        }

        /// <summary>
        /// The view is loaded by assembly path and full type name.
        /// </summary>
        protected override ArrayList GetDesignerViews()
        {
            ArrayList viewTypes = new ArrayList();
            viewTypes.Add(System.IO.Path.Combine(ExtensionUtil.ToolsLocation, "LandaNex.dll"));
            viewTypes.Add("IBM.Data.Tools.GUI.Designers.XMLSchema.XSRMainView");
            return viewTypes;
        }

        /// <summary>
        /// Registers the schema (or, once registered, updates its comment) through the view; the
        /// base script run is cancelled.
        /// </summary>
        public override IBMVSScriptEventArgs ExecuteScript(bool confirmToExecute)
        {
            IBMVSScriptEventArgs retVal = new IBMVSScriptEventArgs(this);
            retVal.Cancel = true;
            XSRMainView mainView = (XSRMainView)this.ListOfDesignerViews[0];
            mainView.RegisterXSR();
            return retVal;
        }

        public override IBMVSScriptEventArgs ExecuteScript()
        {
            return ExecuteScript(true);
        }

        /// <summary>
        /// An unregistered schema is dirty; a registered one only while its comment differs from
        /// the one last saved (XSRMainView.Comment).
        /// </summary>
        public override int IsDesignerDirty()
        {
            if (this.ListOfDesignerViews.Count == 0)
                return 1;
            XSRMainView mainView = (XSRMainView)this.ListOfDesignerViews[0];
            if (this.Mode != IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
                return 1;
            return mainView.ObjectHeader.ObjectCommentControl.Text == mainView.Comment ? 0 : 1;
        }
    }
}
