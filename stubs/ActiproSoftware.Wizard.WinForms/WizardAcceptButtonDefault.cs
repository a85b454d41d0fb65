// Stand-in for Actipro's WizardAcceptButtonDefault (ActiproSoftware.Wizard.WinForms), with the
// values the add-in writes: which wizard button the hosting form presses on Enter.
namespace ActiproSoftware.Wizard
{
    public enum WizardAcceptButtonDefault
    {
        /// <summary>The wizard gives its form no accept button.</summary>
        None = 0,
        No = None,
        /// <summary>The Next button.</summary>
        Next = 1,
        NextButton = Next,
        /// <summary>The Finish button.</summary>
        Finish = 2,
        FinishButton = Finish,
        /// <summary>The forward button: Next while it can be pressed, otherwise Finish; the same
        /// holds for CustomAccept, Shell and AcceptsCancel.</summary>
        Button1 = 3,
        CustomAccept = 4,
        Shell = 5,
        AcceptsCancel = 6
    }
}
