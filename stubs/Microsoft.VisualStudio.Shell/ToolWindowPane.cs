// Stand-in for the package framework's ToolWindowPane (Microsoft.VisualStudio.Shell): a window
// pane that a package shows in a tool window frame of the shell (Package.CreateToolWindow).
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Shell
{
    public class ToolWindowPane : WindowPane
    {
        private string caption;
        private object frame;

        public ToolWindowPane(System.IServiceProvider provider)
            : base(provider)
        {
        }

        /// <summary>
        /// The title; set on the frame as well once there is one.
        /// </summary>
        public string Caption
        {
            get { return this.caption; }
            set
            {
                this.caption = value;
                IVsWindowFrame windowFrame = this.frame as IVsWindowFrame;
                if (windowFrame != null)
                {
                    ErrorHandler.ThrowOnFailure(windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_Caption, value));
                }
            }
        }

        /// <summary>
        /// The shell's frame around the pane (an IVsWindowFrame).
        /// </summary>
        public object Frame
        {
            get { return this.frame; }
            set { this.frame = value; }
        }

        /// <summary>
        /// The bitmap of the frame's tab: a resource of the package and the index in it.
        /// </summary>
        public int BitmapResourceID { get; set; }

        public int BitmapIndex { get; set; }

        /// <summary>
        /// Called by Package.CreateToolWindow once the frame is there.
        /// </summary>
        public virtual void OnToolWindowCreated()
        {
        }
    }
}
