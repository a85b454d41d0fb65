// Stand-in for the package framework's OleMenuCommand (Microsoft.VisualStudio.Shell): a menu
// command whose state its BeforeQueryStatus handler sets each time the shell asks for it.
using System;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Shell
{
    public class OleMenuCommand : MenuCommand
    {
        private string text;
        private string parametersDescription;

        public OleMenuCommand(EventHandler invokeHandler, CommandID id)
            : base(invokeHandler, id)
        {
        }

        public OleMenuCommand(EventHandler invokeHandler, EventHandler changeHandler, EventHandler beforeQueryStatus, CommandID id)
            : base(invokeHandler, id)
        {
            CommandChanged += changeHandler;
            BeforeQueryStatus += beforeQueryStatus;
        }

        public event EventHandler BeforeQueryStatus;

        /// <summary>
        /// The menu text the shell shows.
        /// </summary>
        public virtual string Text
        {
            get { return this.text; }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    OnCommandChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The description of the command's parameters.
        /// </summary>
        public virtual string ParametersDescription
        {
            get { return this.parametersDescription; }
            set { this.parametersDescription = value; }
        }

        /// <summary>
        /// The OLECMDF flags of the command, after BeforeQueryStatus has set its state.
        /// </summary>
        public override int OleStatus
        {
            get
            {
                EventHandler handler = BeforeQueryStatus;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
                OLECMDF flags = 0;
                if (Supported)
                {
                    flags |= OLECMDF.OLECMDF_SUPPORTED;
                }
                if (Enabled)
                {
                    flags |= OLECMDF.OLECMDF_ENABLED;
                }
                if (Checked)
                {
                    flags |= OLECMDF.OLECMDF_LATCHED;
                }
                if (!Visible)
                {
                    flags |= OLECMDF.OLECMDF_INVISIBLE;
                }
                return (int)flags;
            }
        }
    }
}
