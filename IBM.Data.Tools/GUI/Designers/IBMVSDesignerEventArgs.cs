using System;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// A designer or one of its views is activated or deactivated: the view that gets the focus
    /// and the one that loses it.
    /// </summary>
    public class IBMVSDesignerActivateEventArgs : EventArgs
    {
        public IBMVSDesigner DesignerInstance;
        public IBMVSDesignerView ActivatedDesignerView;
        public IBMVSDesignerView DeActivatedDesignerView;

        public IBMVSDesignerActivateEventArgs(IBMVSDesigner designer)
        {
            DesignerInstance = designer;
        }
    }

    /// <summary>
    /// A designer is closed.
    /// </summary>
    public class IBMVSDesignerCloseEventArgs : EventArgs
    {
        public IBMVSDesigner DesignerInstance;

        public IBMVSDesignerCloseEventArgs(IBMVSDesigner designer)
        {
            DesignerInstance = designer;
        }
    }

    /// <summary>
    /// A script designer's script is shown, executed or added to a project: a handler can cancel
    /// it, and gets the script, its errors and the data of the step.
    /// </summary>
    public class IBMVSScriptEventArgs : EventArgs
    {
        public IBMVSDesigner DesignerInstance;
        public bool Cancel = false;
        public string script;
        public string errors;
        public object Data;

        public IBMVSScriptEventArgs(IBMVSDesigner designer)
        {
            DesignerInstance = designer;
        }
    }

    /// <summary>
    /// A designer's toolbar item is clicked.
    /// </summary>
    public class IBMVSToolBarItemEventArgs : EventArgs
    {
        public IBMVSDesigner Designer;
        public IBMVSDesignerToolBarItem ToolBarItem;

        public IBMVSToolBarItemEventArgs(IBMVSDesigner designer, IBMVSDesignerToolBarItem toolBarItem)
        {
            Designer = designer;
            ToolBarItem = toolBarItem;
        }
    }
}
