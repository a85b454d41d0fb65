// Stand-in for Actipro's WizardPage (ActiproSoftware.Wizard.WinForms), written from the add-in's
// calls: one page of a Wizard, a panel holding the page's controls. Its caption and description
// show in the wizard's header, its title bar text in a WizardDialogForm's caption. A click on a
// wizard button is raised on the selected page when the page handles that button, otherwise on
// the wizard itself, so a handler hooked on both hears each click once. Its Enter is raised when
// the focus comes into the page, not as it moves between the page's own controls.
using System;
using System.Windows.Forms;

namespace ActiproSoftware.Wizard
{
    public class WizardPage : Panel
    {
        private string pageCaption = string.Empty;
        private string pageDescription = string.Empty;
        private string pageTitleBarText = string.Empty;
        private WizardButtonEnabledDefault finishButtonEnabled = WizardButtonEnabledDefault.Default;

        public WizardPage()
        {
        }

        public event WizardPageCancelEventHandler BackButtonClick;
        public event WizardPageCancelEventHandler NextButtonClick;
        public event EventHandler FinishButtonClick;
        public event EventHandler CancelButtonClick;
        public event EventHandler HelpButtonClick;

        public string PageCaption
        {
            get { return pageCaption; }
            set { pageCaption = value ?? string.Empty; OnPageChanged(); }
        }

        public string PageDescription
        {
            get { return pageDescription; }
            set { pageDescription = value ?? string.Empty; OnPageChanged(); }
        }

        public string PageTitleBarText
        {
            get { return pageTitleBarText; }
            set { pageTitleBarText = value ?? string.Empty; OnPageChanged(); }
        }

        /// <summary>Whether Finish is enabled while this page shows; Default follows the wizard (see
        /// Wizard.FinishButtonEnabled).</summary>
        public WizardButtonEnabledDefault FinishButtonEnabled
        {
            get { return finishButtonEnabled; }
            set { finishButtonEnabled = value; OnPageChanged(); }
        }

        /// <summary>True when the page shows under the wizard's header.</summary>
        internal virtual bool IsInterior
        {
            get { return true; }
        }

        private Wizard OwnerWizard
        {
            get { return Parent as Wizard; }
        }

        /// <summary>A page inside a wizard is visible only while it is the selected page.</summary>
        protected override void SetVisibleCore(bool value)
        {
            Wizard wizard = OwnerWizard;
            if (wizard != null && wizard.SelectedPage != this)
                value = false;
            base.SetVisibleCore(value);
        }

        /// <summary>Windows raises Enter of the page when the focus comes into it; Mono's Windows
        /// Forms raises it on every move between the page's own controls too (the focus is still
        /// inside the page then), so that one is not raised.</summary>
        protected override void OnEnter(EventArgs e)
        {
            if (!ContainsFocus)
                base.OnEnter(e);
        }

        internal void OnPageChanged()
        {
            Wizard wizard = OwnerWizard;
            if (wizard != null)
                wizard.OnPageChanged(this);
        }

        internal bool RaiseBackButtonClick(WizardPageCancelEventArgs e)
        {
            WizardPageCancelEventHandler handler = BackButtonClick;
            if (handler == null)
                return false;
            handler(this, e);
            return true;
        }

        internal bool RaiseNextButtonClick(WizardPageCancelEventArgs e)
        {
            WizardPageCancelEventHandler handler = NextButtonClick;
            if (handler == null)
                return false;
            handler(this, e);
            return true;
        }

        internal bool RaiseFinishButtonClick(EventArgs e)
        {
            return Raise(FinishButtonClick, e);
        }

        internal bool RaiseCancelButtonClick(EventArgs e)
        {
            return Raise(CancelButtonClick, e);
        }

        internal bool RaiseHelpButtonClick(EventArgs e)
        {
            return Raise(HelpButtonClick, e);
        }

        private bool Raise(EventHandler handler, EventArgs e)
        {
            if (handler == null)
                return false;
            handler(this, e);
            return true;
        }
    }
}
