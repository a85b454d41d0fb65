/*
 * Default handlers that a designer attaches to its activate, deactivate and close events through
 * AddDesignerListeners. The activation handlers accept every change and close does nothing, so a
 * subclass overrides only the events it handles.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.GUI.Designers
{
    [Guid("BE5DE6A9-6EE7-4ee1-A915-818744C4318C")]
    public class IBMVSDesignerListener
    {
        public IBMVSDesignerListener()
        {
        }

        /// <summary>
        /// Returning false vetoes the change: the designer reports failure if any attached
        /// activation or deactivation handler returns false.
        /// </summary>
        public virtual bool ActivateDesigner(Object sender, IBMVSDesignerActivateEventArgs args)
        { return true; }
        public virtual bool DeActivateDesigner(Object sender, IBMVSDesignerActivateEventArgs args)
        { return true; }
        public virtual void CloseDesigner(Object sender, IBMVSDesignerCloseEventArgs args)
        { }
    }


    [Guid("E1E1AFC8-540A-4a95-A6EA-AF8ECD8BDEE4")]
    public class IBMVSScriptDesignerListener : IBMVSDesignerListener
    {
        public IBMVSScriptDesignerListener()
        {
        }
        /// <summary>
        /// The script hooks have empty defaults for a subclass to override.
        /// </summary>
        public virtual void OnExecuteBeforeScript(Object sender, IBMVSScriptEventArgs args)
        { }
        public virtual void OnExecuteAfterScript(Object sender, IBMVSScriptEventArgs args)
        { }
        public virtual void OnShowScript(Object sender, IBMVSScriptEventArgs args)
        { }
        public virtual void OnBeforeAddToProject(Object sender, IBMVSScriptEventArgs args)
        { }
        public virtual void OnAfterAddToProject(Object sender, IBMVSScriptEventArgs args)
        { }
    }

}
