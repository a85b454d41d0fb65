// Stand-in for Actipro's WizardDialogForm (ActiproSoftware.Wizard.WinForms), written from the
// add-in's calls: a dialog form filled by a Wizard. The wizard's button clicks and selection
// changes reach the protected On... methods, which a derived form overrides; by default Finish
// closes the dialog with OK and Cancel with Cancel. With TitleStyle TitleBar the form's caption
// is the selected page's PageTitleBarText, or TitleBarText when the page has none.
using System;
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
    /// <summary>
    /// Hosts its own Wizard, docked to fill the form, and routes its button, selection and layout
    /// events to virtual handlers that a derived form overrides. CloseWith sets DialogResult and
    /// calls Close only for a modeless form, since setting DialogResult already ends a modal one.
    /// </summary>
    public class WizardDialogForm : Form
    {
        private readonly Wizard wizard;
        private string titleBarText = string.Empty;
        private WizardDialogTitleStyle titleStyle = WizardDialogTitleStyle.TitleBar;

        public WizardDialogForm()
        {
            wizard = new Wizard();
            wizard.Dock = DockStyle.Fill;
            wizard.BackButtonClick += delegate(object sender, WizardPageCancelEventArgs e) { OnBackButtonClick(e); };
            wizard.NextButtonClick += delegate(object sender, WizardPageCancelEventArgs e) { OnNextButtonClick(e); };
            wizard.FinishButtonClick += delegate(object sender, EventArgs e) { OnFinishButtonClick(e); };
            wizard.CancelButtonClick += delegate(object sender, EventArgs e) { OnCancelButtonClick(e); };
            wizard.HelpButtonClick += delegate(object sender, EventArgs e) { OnHelpButtonClick(e); };
            wizard.SelectionChanging += delegate(object sender, WizardPageCancelEventArgs e) { OnSelectionChanging(e); };
            wizard.SelectionChanged += delegate(object sender, EventArgs e) { UpdateTitle(); OnSelectionChanged(e); };
            wizard.SelectedPageChanged += delegate(object sender, EventArgs e) { UpdateTitle(); };
            wizard.LayoutButtons += delegate(object sender, WizardLayoutButtonsEventArgs e) { OnLayoutButtons(e); };
            Controls.Add(wizard);
        }

        public Wizard Wizard
        {
            get { return wizard; }
        }

        public string TitleBarText
        {
            get { return titleBarText; }
            set { titleBarText = value ?? string.Empty; UpdateTitle(); }
        }

        public WizardDialogTitleStyle TitleStyle
        {
            get { return titleStyle; }
            set { titleStyle = value; UpdateTitle(); }
        }

        private void UpdateTitle()
        {
            if (titleStyle != WizardDialogTitleStyle.TitleBar)
                return;
            WizardPage page = wizard.SelectedPage;
            Text = page != null && page.PageTitleBarText.Length != 0 ? page.PageTitleBarText : titleBarText;
        }

        protected virtual void OnBackButtonClick(WizardPageCancelEventArgs e)
        {
        }

        protected virtual void OnNextButtonClick(WizardPageCancelEventArgs e)
        {
        }

        protected virtual void OnFinishButtonClick(EventArgs e)
        {
            CloseWith(DialogResult.OK);
        }

        protected virtual void OnCancelButtonClick(EventArgs e)
        {
            CloseWith(DialogResult.Cancel);
        }

        protected virtual void OnHelpButtonClick(EventArgs e)
        {
        }

        protected virtual void OnSelectionChanging(WizardPageCancelEventArgs e)
        {
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
        }

        protected virtual void OnLayoutButtons(WizardLayoutButtonsEventArgs e)
        {
        }

        private void CloseWith(DialogResult result)
        {
            DialogResult = result;
            if (!Modal)
                Close();
        }
    }
}
