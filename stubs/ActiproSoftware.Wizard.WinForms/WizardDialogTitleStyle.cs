// Stand-in for Actipro's WizardDialogTitleStyle (ActiproSoftware.Wizard.WinForms), with the value
// the add-in writes: where a WizardDialogForm shows its title.
namespace ActiproSoftware.Wizard
{
    public enum WizardDialogTitleStyle
    {
        /// <summary>The title is the form's caption: the selected page's PageTitleBarText, or the
        /// form's TitleBarText when the page has none.</summary>
        TitleBar = 0
    }
}
