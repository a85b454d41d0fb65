// Stand-in for Actipro's WizardCancelButtonDefault (ActiproSoftware.Wizard.WinForms), with the
// values the add-in writes: whether the hosting form presses the wizard's Cancel button on Esc.
namespace ActiproSoftware.Wizard
{
    public enum WizardCancelButtonDefault
    {
        /// <summary>The wizard gives its form no cancel button.</summary>
        None = 0,
        /// <summary>The Cancel button; Button1, First and Enabled mean the same.</summary>
        Cancel = 1,
        CancelButton = Cancel,
        Button1 = 2,
        First = 3,
        Enabled = 4
    }
}
