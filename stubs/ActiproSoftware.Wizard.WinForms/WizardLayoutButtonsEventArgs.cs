// Stand-in for Actipro's WizardLayoutButtonsEventArgs (ActiproSoftware.Wizard.WinForms), written
// from the add-in's calls: the argument of WizardDialogForm.OnLayoutButtons, which the dialog
// calls each time its wizard has placed the navigation buttons.
using System;

namespace ActiproSoftware.Wizard
{
    public class WizardLayoutButtonsEventArgs : EventArgs
    {
        internal WizardLayoutButtonsEventArgs()
        {
        }
    }
}
