// Stand-in for Actipro's Wizard control (ActiproSoftware.Wizard.WinForms), written from the
// add-in's calls. It shows one of its pages at a time, under a header with the page's caption and
// description (interior pages only), above a bar of Help, Back, Next, Finish and Cancel buttons.
// Back and Next move to the previous and next page of Pages; a click is first raised as the
// page's (or, when the page does not handle it, the wizard's) button event, and setting Cancel
// in its arguments stops the move. Every change of the selected page raises SelectionChanging
// (cancellable, Page = the page to show) and SelectionChanged; BeforePageSelect and
// AfterPageSelect are the same two events under their other names.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Layout;

namespace ActiproSoftware.Wizard
{
    /// <summary>
    /// Every page stays a child control, and all but the selected one are hidden; the selection
    /// setters, the Back and Next handlers and the collection's add and remove callbacks all go
    /// through SelectPage or ShowPage, which switch visibility, move focus and show or hide the
    /// header. A Back or Next click moves only if no handler cancels it and no handler has already
    /// selected another page. After each such change, UpdateButtons works out which buttons are
    /// enabled and shown from the selected index and the Finish settings. It then places them
    /// leftward from the bar's right edge and hands the accept and cancel buttons to the containing
    /// form. Layout runs through a private LayoutEngine that calls Arrange. Arrange does nothing
    /// while the BeginInit count is above zero, and EndInit redoes the layout and the buttons once
    /// that count falls back to zero.
    /// </summary>
    public class Wizard : ScrollableControl, ISupportInitialize
    {
        private const int HeaderHeight = 58;
        private const int ButtonBarHeight = 46;
        private const int ButtonHeight = 23;

        private readonly WizardPageCollection pages;
        private readonly HeaderArea header;
        private readonly Panel buttonBar;
        private readonly Button backButton;
        private readonly Button nextButton;
        private readonly Button finishButton;
        private readonly Button cancelButton;
        private readonly Button helpButton;
        private readonly LayoutEngine layoutEngine = new WizardLayoutEngine();
        private WindowsClassicWizardRenderer renderer;
        private WizardPage selectedPage;
        private bool nextButtonEnabled = true;
        private bool finishButtonEnabled;
        private bool finishButtonDistinct;
        private bool showNext = true;
        private bool showFinish;
        private WizardAcceptButtonDefault formAcceptButton = WizardAcceptButtonDefault.Button1;
        private WizardCancelButtonDefault formCancelButton = WizardCancelButtonDefault.Cancel;
        private int initializing;

        public Wizard()
        {
            renderer = new WindowsClassicWizardRenderer();
            renderer.Changed += OnRendererChanged;
            header = new HeaderArea(this);
            buttonBar = new ButtonBar();
            helpButton = CreateButton("Help", OnHelpButtonClicked);
            backButton = CreateButton("< Back", OnBackButtonClicked);
            nextButton = CreateButton("Next >", OnNextButtonClicked);
            finishButton = CreateButton("Finish", OnFinishButtonClicked);
            cancelButton = CreateButton("Cancel", OnCancelButtonClicked);
            Controls.Add(header);
            Controls.Add(buttonBar);
            pages = new WizardPageCollection(this);
            Size = new Size(500, 360);
            UpdateButtons();
        }

        #region Events

        public event WizardPageCancelEventHandler BackButtonClick;
        public event WizardPageCancelEventHandler NextButtonClick;
        public event EventHandler FinishButtonClick;
        public event EventHandler CancelButtonClick;
        public event EventHandler HelpButtonClick;

        /// <summary>Raised before another page is shown; Page is that page.</summary>
        public event WizardPageCancelEventHandler SelectionChanging;

        /// <summary>Raised after another page is shown.</summary>
        public event EventHandler SelectionChanged;

        /// <summary>The SelectionChanging event under its other name.</summary>
        public event WizardPageCancelEventHandler BeforePageSelect
        {
            add { SelectionChanging += value; }
            remove { SelectionChanging -= value; }
        }

        /// <summary>The SelectionChanged event under its other name.</summary>
        public event EventHandler AfterPageSelect
        {
            add { SelectionChanged += value; }
            remove { SelectionChanged -= value; }
        }

        /// <summary>Raised after the buttons are placed (for WizardDialogForm.OnLayoutButtons).</summary>
        internal event EventHandler<WizardLayoutButtonsEventArgs> LayoutButtons;

        /// <summary>Raised when a text of the selected page changes (for the dialog's caption).</summary>
        internal event EventHandler SelectedPageChanged;

        #endregion

        #region Pages and selection

        public WizardPageCollection Pages
        {
            get { return pages; }
        }

        public WizardPage SelectedPage
        {
            get { return selectedPage; }
            set { SelectPage(value); }
        }

        public int SelectedIndex
        {
            get { return selectedPage == null ? -1 : pages.IndexOf(selectedPage); }
            set
            {
                if (value < 0 || value >= pages.Count)
                    throw new ArgumentOutOfRangeException("value");
                SelectPage(pages[value]);
            }
        }

        private void SelectPage(WizardPage page)
        {
            if (page == selectedPage)
                return;
            if (page == null || pages.IndexOf(page) < 0)
                throw new ArgumentException("The page is not a page of this wizard.");
            WizardPageCancelEventArgs e = new WizardPageCancelEventArgs(page);
            WizardPageCancelEventHandler changing = SelectionChanging;
            if (changing != null)
                changing(this, e);
            if (e.Cancel)
                return;
            ShowPage(page);
            EventHandler changed = SelectionChanged;
            if (changed != null)
                changed(this, EventArgs.Empty);
        }

        /// <summary>Makes the page the one shown; focus that was inside the wizard moves into it, so
        /// that its Enter event is raised.</summary>
        private void ShowPage(WizardPage page)
        {
            WizardPage old = selectedPage;
            bool hadFocus = ContainsFocus;
            selectedPage = page;
            if (page != null)
            {
                page.Visible = true;
                PerformLayout();
                if (hadFocus && !page.ContainsFocus)
                {
                    if (!page.SelectNextControl(null, true, true, true, false))
                        page.Focus();
                }
            }
            if (old != null && old != page)
                old.Visible = false;
            header.Visible = page == null || page.IsInterior;
            header.Invalidate();
            PerformLayout();
            UpdateButtons();
            RaiseSelectedPageChanged();
        }

        internal void OnPageAdded(WizardPage page)
        {
            if (page.Parent != this)
                Controls.Add(page);
            if (selectedPage == null)
                ShowPage(page);
            else
                page.Visible = false;
            PerformLayout();
            UpdateButtons();
        }

        internal void OnPageRemoved(WizardPage page, int index)
        {
            if (page.Parent == this)
                Controls.Remove(page);
            if (page == selectedPage)
            {
                selectedPage = null;
                ShowPage(pages.Count == 0 ? null : pages[Math.Min(index, pages.Count - 1)]);
            }
            else
                UpdateButtons();
        }

        internal void OnPageChanged(WizardPage page)
        {
            if (page != selectedPage)
                return;
            header.Visible = page.IsInterior;
            header.Invalidate();
            PerformLayout();
            UpdateButtons();
            RaiseSelectedPageChanged();
        }

        private void RaiseSelectedPageChanged()
        {
            EventHandler handler = SelectedPageChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // A page added as a plain child stays hidden until it is selected.
            if (e.Control is WizardPage && e.Control != selectedPage)
                e.Control.Visible = false;
        }

        #endregion

        #region Buttons

        private Button CreateButton(string text, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Size = new Size(75, ButtonHeight);
            button.UseVisualStyleBackColor = true;
            button.Click += click;
            buttonBar.Controls.Add(button);
            return button;
        }

        private void OnBackButtonClicked(object sender, EventArgs args)
        {
            WizardPage page = selectedPage;
            if (page == null || !backButton.Enabled)
                return;
            WizardPageCancelEventArgs e = new WizardPageCancelEventArgs(page);
            if (!page.RaiseBackButtonClick(e) && BackButtonClick != null)
                BackButtonClick(this, e);
            int index = pages.IndexOf(page);
            if (!e.Cancel && selectedPage == page && index > 0)
                SelectPage(pages[index - 1]);
        }

        private void OnNextButtonClicked(object sender, EventArgs args)
        {
            WizardPage page = selectedPage;
            if (page == null || !nextButton.Enabled)
                return;
            WizardPageCancelEventArgs e = new WizardPageCancelEventArgs(page);
            if (!page.RaiseNextButtonClick(e) && NextButtonClick != null)
                NextButtonClick(this, e);
            int index = pages.IndexOf(page);
            if (!e.Cancel && selectedPage == page && index >= 0 && index + 1 < pages.Count)
                SelectPage(pages[index + 1]);
        }

        private void OnFinishButtonClicked(object sender, EventArgs e)
        {
            WizardPage page = selectedPage;
            if (!finishButton.Enabled)
                return;
            if ((page == null || !page.RaiseFinishButtonClick(EventArgs.Empty)) && FinishButtonClick != null)
                FinishButtonClick(this, EventArgs.Empty);
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            WizardPage page = selectedPage;
            if ((page == null || !page.RaiseCancelButtonClick(EventArgs.Empty)) && CancelButtonClick != null)
                CancelButtonClick(this, EventArgs.Empty);
        }

        private void OnHelpButtonClicked(object sender, EventArgs e)
        {
            WizardPage page = selectedPage;
            if (!helpButton.Enabled)
                return;
            if ((page == null || !page.RaiseHelpButtonClick(EventArgs.Empty)) && HelpButtonClick != null)
                HelpButtonClick(this, EventArgs.Empty);
        }

        private static bool Resolve(WizardButtonEnabledDefault value, bool byDefault)
        {
            if (value == WizardButtonEnabledDefault.True)
                return true;
            if (value == WizardButtonEnabledDefault.False)
                return false;
            return byDefault;
        }

        /// <summary>Back works past the first page, Next before the last one while NextButtonEnabled
        /// is set; Finish follows the page's FinishButtonEnabled, by default enabled on the last page
        /// or anywhere while the wizard's FinishButtonEnabled is set.</summary>
        private void UpdateButtons()
        {
            int index = SelectedIndex;
            bool last = index >= 0 && index == pages.Count - 1;
            backButton.Enabled = index > 0;
            nextButton.Enabled = nextButtonEnabled && index >= 0 && !last;
            finishButton.Enabled = selectedPage != null
                && Resolve(selectedPage.FinishButtonEnabled, finishButtonEnabled || last);
            WizardWelcomePage welcome = selectedPage as WizardWelcomePage;
            helpButton.Enabled = welcome == null || Resolve(welcome.HelpButtonEnabled, true);
            showNext = finishButtonDistinct || !last;
            showFinish = finishButtonDistinct || last;
            nextButton.Visible = showNext;
            finishButton.Visible = showFinish;
            ArrangeButtons();
            ApplyFormButtons();
        }

        /// <summary>Help at the left of the bar; Back, Next, Finish and Cancel at its right.</summary>
        private void ArrangeButtons()
        {
            int y = (ButtonBarHeight - ButtonHeight) / 2 + 1;
            helpButton.Location = new Point(10, y);
            int x = buttonBar.Width - 10 - cancelButton.Width;
            cancelButton.Location = new Point(x, y);
            if (showFinish)
            {
                x -= 8 + finishButton.Width;
                finishButton.Location = new Point(x, y);
            }
            if (showNext)
            {
                x -= (showFinish ? 8 : 0) + nextButton.Width;
                nextButton.Location = new Point(x, y);
            }
            x -= backButton.Width;
            backButton.Location = new Point(x, y);
            EventHandler<WizardLayoutButtonsEventArgs> handler = LayoutButtons;
            if (handler != null)
                handler(this, new WizardLayoutButtonsEventArgs());
        }

        /// <summary>Gives the form holding the wizard the accept and cancel buttons FormAcceptButton and
        /// FormCancelButton name.</summary>
        private void ApplyFormButtons()
        {
            Form form = FindForm();
            if (form == null)
                return;
            Button accept;
            switch (formAcceptButton)
            {
                case WizardAcceptButtonDefault.None:
                    accept = null;
                    break;
                case WizardAcceptButtonDefault.Next:
                    accept = nextButton;
                    break;
                case WizardAcceptButtonDefault.Finish:
                    accept = finishButton;
                    break;
                default:
                    accept = nextButton.Enabled && showNext ? nextButton : finishButton;
                    break;
            }
            if (accept != null || IsOwnButton(form.AcceptButton))
                form.AcceptButton = accept;
            Button cancel = formCancelButton == WizardCancelButtonDefault.None ? null : cancelButton;
            if (cancel != null || IsOwnButton(form.CancelButton))
                form.CancelButton = cancel;
            // The form must not close by itself when one of these is pressed: the click events decide.
            foreach (Button button in new Button[] { backButton, nextButton, finishButton, cancelButton, helpButton })
                button.DialogResult = DialogResult.None;
        }

        private bool IsOwnButton(IButtonControl button)
        {
            return button != null && (button == backButton || button == nextButton || button == finishButton
                || button == cancelButton || button == helpButton);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            ApplyFormButtons();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
                ApplyFormButtons();
        }

        public WizardAcceptButtonDefault FormAcceptButton
        {
            get { return formAcceptButton; }
            set { formAcceptButton = value; ApplyFormButtons(); }
        }

        public WizardCancelButtonDefault FormCancelButton
        {
            get { return formCancelButton; }
            set { formCancelButton = value; ApplyFormButtons(); }
        }

        public bool NextButtonEnabled
        {
            get { return nextButtonEnabled; }
            set { nextButtonEnabled = value; UpdateButtons(); }
        }

        public bool FinishButtonEnabled
        {
            get { return finishButtonEnabled; }
            set { finishButtonEnabled = value; UpdateButtons(); }
        }

        /// <summary>With a distinct Finish button Next and Finish both show on every page; otherwise
        /// Finish takes the place of Next on the last page and is hidden elsewhere.</summary>
        public bool FinishButtonDistinct
        {
            get { return finishButtonDistinct; }
            set { finishButtonDistinct = value; UpdateButtons(); }
        }

        public FlatStyle ButtonFlatStyle
        {
            get { return nextButton.FlatStyle; }
            set
            {
                foreach (Button button in new Button[] { backButton, nextButton, finishButton, cancelButton, helpButton })
                    button.FlatStyle = value;
            }
        }

        public string BackButtonText { get { return backButton.Text; } set { backButton.Text = value; } }
        public string NextButtonText { get { return nextButton.Text; } set { nextButton.Text = value; } }
        public string FinishButtonText { get { return finishButton.Text; } set { finishButton.Text = value; } }
        public string CancelButtonText { get { return cancelButton.Text; } set { cancelButton.Text = value; } }
        public string HelpButtonText { get { return helpButton.Text; } set { helpButton.Text = value; } }

        public int BackButtonWidth { get { return backButton.Width; } set { backButton.Width = value; ArrangeButtons(); } }
        public int NextButtonWidth { get { return nextButton.Width; } set { nextButton.Width = value; ArrangeButtons(); } }
        public int FinishButtonWidth { get { return finishButton.Width; } set { finishButton.Width = value; ArrangeButtons(); } }
        public int CancelButtonWidth { get { return cancelButton.Width; } set { cancelButton.Width = value; ArrangeButtons(); } }
        public int HelpButtonWidth { get { return helpButton.Width; } set { helpButton.Width = value; ArrangeButtons(); } }

        public int BackButtonTabIndex { get { return backButton.TabIndex; } set { backButton.TabIndex = value; } }
        public int NextButtonTabIndex { get { return nextButton.TabIndex; } set { nextButton.TabIndex = value; } }
        public int FinishButtonTabIndex { get { return finishButton.TabIndex; } set { finishButton.TabIndex = value; } }
        public int CancelButtonTabIndex { get { return cancelButton.TabIndex; } set { cancelButton.TabIndex = value; } }
        public int HelpButtonTabIndex { get { return helpButton.TabIndex; } set { helpButton.TabIndex = value; } }

        public Color BackButtonBackColor { get { return backButton.BackColor; } set { backButton.BackColor = value; } }
        public Color NextButtonBackColor { get { return nextButton.BackColor; } set { nextButton.BackColor = value; } }
        public Color FinishButtonBackColor { get { return finishButton.BackColor; } set { finishButton.BackColor = value; } }
        public Color CancelButtonBackColor { get { return cancelButton.BackColor; } set { cancelButton.BackColor = value; } }
        public Color HelpButtonBackColor { get { return helpButton.BackColor; } set { helpButton.BackColor = value; } }

        #endregion

        #region Header

        public WindowsClassicWizardRenderer Renderer
        {
            get { return renderer; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                renderer.Changed -= OnRendererChanged;
                renderer = value;
                renderer.Changed += OnRendererChanged;
                header.Invalidate();
            }
        }

        public Image HeaderImage
        {
            get { return renderer.WizardInteriorPageHeaderDefaultImage; }
            set { renderer.WizardInteriorPageHeaderDefaultImage = value; }
        }

        public Font PageCaptionFont
        {
            get { return renderer.WizardPageCaptionFont; }
            set { renderer.WizardPageCaptionFont = value; }
        }

        public int PageCaptionOffset
        {
            get { return renderer.WizardPageCaptionOffset; }
            set { renderer.WizardPageCaptionOffset = value; }
        }

        public Font PageDescriptionFont
        {
            get { return renderer.WizardPageDescriptionFont; }
            set { renderer.WizardPageDescriptionFont = value; }
        }

        public int PageDescriptionOffset
        {
            get { return renderer.WizardPageDescriptionOffset; }
            set { renderer.WizardPageDescriptionOffset = value; }
        }

        private void OnRendererChanged(object sender, EventArgs e)
        {
            header.Invalidate();
        }

        #endregion

        #region Layout

        public override LayoutEngine LayoutEngine
        {
            get { return layoutEngine; }
        }

        void ISupportInitialize.BeginInit()
        {
            initializing++;
        }

        void ISupportInitialize.EndInit()
        {
            if (initializing > 0)
                initializing--;
            if (initializing == 0)
            {
                PerformLayout();
                UpdateButtons();
            }
        }

        /// <summary>Header across the top (interior pages only), button bar across the bottom, and
        /// every page in the space between, whatever their own Dock or position.</summary>
        private void Arrange()
        {
            if (initializing > 0)
                return;
            Rectangle client = ClientRectangle;
            int top = selectedPage == null || selectedPage.IsInterior ? HeaderHeight : 0;
            header.SetBounds(client.Left, client.Top, client.Width, HeaderHeight);
            buttonBar.SetBounds(client.Left, client.Bottom - ButtonBarHeight, client.Width, ButtonBarHeight);
            Rectangle pageArea = new Rectangle(client.Left, client.Top + top, client.Width,
                Math.Max(0, client.Height - top - ButtonBarHeight));
            foreach (Control control in Controls)
            {
                if (control is WizardPage && control.Bounds != pageArea)
                    control.Bounds = pageArea;
            }
            ArrangeButtons();
        }

        private sealed class WizardLayoutEngine : LayoutEngine
        {
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                ((Wizard)container).Arrange();
                return false;
            }
        }

        /// <summary>The band above interior pages, drawn by the renderer.</summary>
        private sealed class HeaderArea : Control
        {
            private readonly Wizard wizard;

            public HeaderArea(Wizard wizard)
            {
                this.wizard = wizard;
                SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                    | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.Selectable, false);
                TabStop = false;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                wizard.renderer.DrawHeader(e.Graphics, ClientRectangle, wizard.selectedPage);
            }
        }

        /// <summary>The bar holding the buttons, with an etched line along its top.</summary>
        private sealed class ButtonBar : Panel
        {
            public ButtonBar()
            {
                SetStyle(ControlStyles.ResizeRedraw, true);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                e.Graphics.DrawLine(SystemPens.ControlDark, 0, 0, Width, 0);
                e.Graphics.DrawLine(SystemPens.ControlLightLight, 0, 1, Width, 1);
            }
        }

        #endregion
    }
}
