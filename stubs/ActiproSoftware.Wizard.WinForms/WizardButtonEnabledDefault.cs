// Stand-in for Actipro's WizardButtonEnabledDefault (ActiproSoftware.Wizard.WinForms), with the
// values the add-in writes: a page's own setting for one of the wizard's buttons.
namespace ActiproSoftware.Wizard
{
    public enum WizardButtonEnabledDefault
    {
        /// <summary>The page follows the wizard's setting.</summary>
        Default = 0,
        Inherit = Default,
        /// <summary>The button is enabled on this page.</summary>
        True = 1,
        Enabled = True,
        /// <summary>The button is disabled on this page.</summary>
        False = 2
    }
}
