// Stand-in for Actipro's WizardPageCancelEventArgs and WizardPageCancelEventHandler
// (ActiproSoftware.Wizard.WinForms), written from the add-in's calls. A wizard raises them before
// a move: for a button click, Page is the page whose button was clicked; before a selection
// change, Page is the page about to be shown. Setting Cancel stops the move.
using System.ComponentModel;

namespace ActiproSoftware.Wizard
{
    public class WizardPageCancelEventArgs : CancelEventArgs
    {
        internal WizardPageCancelEventArgs(WizardPage page)
        {
            Page = page;
        }

        public WizardPage Page { get; private set; }
    }

    public delegate void WizardPageCancelEventHandler(object sender, WizardPageCancelEventArgs e);
}
