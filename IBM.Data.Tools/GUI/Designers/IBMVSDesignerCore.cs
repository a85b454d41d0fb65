using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary>
    /// Base of a designer's inner manager (DesignerIBMInternal) and of its views
    /// (IBMVSDesignerView): the activation and close events, the designer's toolbars, and the
    /// sections a view shows its sectioned widgets in (a title with a button that collapses and
    /// expands the widget).
    /// </summary>
    public class IBMVSDesignerCore : IBMVSWidgetManager
    {
        public delegate bool ActivateDesignerEventHandler(object sender, IBMVSDesignerActivateEventArgs args);
        public delegate void CloseDesignerEventHandler(object sender, IBMVSDesignerCloseEventArgs args);

        public event ActivateDesignerEventHandler OnActivateHandler;
        public event ActivateDesignerEventHandler OnDeActivateHandler;
        public event CloseDesignerEventHandler OnCloseHandler;

        /// <summary>
        /// The designers' menus and toolbars of Visual Studio, by designer factory id, as the
        /// package finds them.
        /// </summary>
        internal static Hashtable m_listOfDesignerMenus = null;
        internal static Hashtable m_listOfDesignerToolbars = null;

        /// <summary>
        /// The view (or designer) that has the focus last.
        /// </summary>
        private static IBMVSDesignerCore s_focusedCore = null;

        private const int SectionHeaderHeight = 22;

        public IBMVSDesigner ParentDesigner;
        internal MultiViewEditor m_multiViewEditorOwner;
        internal Image m_toolbarActivateImage;
        internal LandaNexQLAnalyzer m_sqlAnalyzer;
        private string m_toolbarActivateToolTip;
        private string m_designerTitle;
        private bool m_focusHandled = false;

        /// <summary>
        /// Views keep this true; a designer set to false has its views shown without sections.
        /// </summary>
        public bool UseSections = true;

        /// <summary>
        /// The sections of the view, by the widget each one shows.
        /// </summary>
        public Hashtable ListOfSections = new Hashtable();
        private Hashtable m_collapsedSections = new Hashtable();

        public IBMVSDesignerCore()
        {
        }

        #region Properties

        /// <summary>
        /// The image of the toolbar button that activates the view.
        /// </summary>
        public Image ToolbarActivateImage
        {
            get { return m_toolbarActivateImage; }
            set { m_toolbarActivateImage = value; }
        }

        /// <summary>
        /// The tooltip of the toolbar button that activates the view; the view's title when unset.
        /// </summary>
        public string ToolbarActivateToolTip
        {
            get { return m_toolbarActivateToolTip == null ? DesignerTitle : m_toolbarActivateToolTip; }
            set { m_toolbarActivateToolTip = value; }
        }

        /// <summary>
        /// The title of the view, shown in the caption of the designer's window.
        /// </summary>
        public string DesignerTitle
        {
            get { return m_designerTitle == null ? TitleCaption : m_designerTitle; }
            set
            {
                m_designerTitle = value;
                if (m_multiViewEditorOwner != null && m_multiViewEditorOwner.CurrentView == this && value != null)
                    m_multiViewEditorOwner.SetDesingerTitle(value);
            }
        }

        public virtual LandaNexQLAnalyzer SQLAnalyzer
        {
            get { return m_sqlAnalyzer; }
            set { m_sqlAnalyzer = value; }
        }

        #endregion Properties

        #region Activation and close

        /// <summary>
        /// Resets the sections and hooks the focus, so that the view's designer becomes the active
        /// one when the view gets the focus.
        /// </summary>
        internal void internalInitialization()
        {
            ListOfSections = new Hashtable();
            if (m_focusHandled)
                return;
            m_focusHandled = true;
            this.Enter += new EventHandler(this.designerCore_Enter);
        }

        private void designerCore_Enter(object sender, EventArgs e)
        {
            IBMVSDesignerCore previous = s_focusedCore;
            s_focusedCore = this;
            if (previous != null && previous != this && !previous.IsDisposed)
                previous.HandleDeActivateDesignerViewAndMenue(this);
            HandleActiveDesignerViewAndMenue();
        }

        /// <summary>
        /// Raises OnActivateHandler; false when one of its handlers refuses the activation.
        /// </summary>
        protected virtual bool OnActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return raise(OnActivateHandler, sender, args);
        }

        protected virtual bool OnDeActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return raise(OnDeActivateHandler, sender, args);
        }

        protected virtual void OnClose(object sender, IBMVSDesignerCloseEventArgs args)
        {
            if (OnCloseHandler != null)
                OnCloseHandler(sender, args);
        }

        internal bool FireActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return OnActivate(sender, args);
        }

        internal bool FireDeActivate(object sender, IBMVSDesignerActivateEventArgs args)
        {
            return OnDeActivate(sender, args);
        }

        internal void FireClose(object sender, IBMVSDesignerCloseEventArgs args)
        {
            OnClose(sender, args);
        }

        private static bool raise(ActivateDesignerEventHandler handlers, object sender, IBMVSDesignerActivateEventArgs args)
        {
            if (handlers == null)
                return true;
            bool ok = true;
            foreach (ActivateDesignerEventHandler handler in handlers.GetInvocationList())
            {
                if (!handler(sender, args))
                    ok = false;
            }
            return ok;
        }

        /// <summary>
        /// The window shows a view of this designer in place of a view of another one (or hides
        /// its view, when the new view is null): the old view is deactivated, then the new one
        /// activated. False when a view refuses.
        /// </summary>
        internal bool OnWindowActivateCallBack(IBMVSDesignerView newView, IBMVSDesignerView oldView)
        {
            IBMVSDesignerActivateEventArgs args = new IBMVSDesignerActivateEventArgs(ParentDesigner);
            args.ActivatedDesignerView = newView;
            args.DeActivatedDesignerView = oldView;
            if (oldView != null && oldView != newView)
            {
                if (!oldView.FireDeActivate(oldView, args))
                    return false;
                if (newView != null)
                    oldView.HandleDeActivateDesignerViewAndMenue(newView);
            }
            if (newView != null)
            {
                if (!newView.FireActivate(newView, args))
                    return false;
                newView.HandleActiveDesignerViewAndMenue();
            }
            return true;
        }

        /// <summary>
        /// The window switches between two views of this designer.
        /// </summary>
        internal bool onDesViewChangeActivateCallBack(IBMVSDesignerView newView, IBMVSDesignerView oldView)
        {
            return OnWindowActivateCallBack(newView, oldView);
        }

        /// <summary>
        /// The view (or designer) gets the focus: its designer's menus and toolbar items are set.
        /// </summary>
        internal virtual void HandleActiveDesignerViewAndMenue()
        {
        }

        internal virtual void HandleDeActivateDesignerViewAndMenue(IBMVSDesignerCore gotFocusWidget)
        {
        }

        /// <summary>
        /// The window is being closed: the close handlers are told.
        /// </summary>
        internal virtual void OnWindowBeingClosed()
        {
            OnClose(this, new IBMVSDesignerCloseEventArgs(ParentDesigner));
        }

        public virtual void Activate()
        {
            this.Focus();
        }

        /// <summary>
        /// The view (or designer) is closed: its close handlers are told.
        /// </summary>
        public virtual void Close()
        {
            OnWindowBeingClosed();
        }

        #endregion Activation and close

        #region Toolbars

        /// <summary>
        /// The toolbar item that activates the view: its image, title and tooltip.
        /// </summary>
        internal IBMVSDesignerToolBarItem launchToolBarItem(IBMVSDesignerView view)
        {
            Image image = view.ToolbarActivateImage;
            if (image == null)
                image = m_toolbarActivateImage;
            IBMVSDesignerToolBarItem item = new IBMVSDesignerToolBarItem(image, view.DesignerTitle, view.ToolbarActivateToolTip, ParentDesigner);
            item.OnToolBarItemClick += delegate(object sender, EventArgs args) { view.Activate(); };
            return item;
        }

        /// <summary>
        /// Puts the designer's toolbar items on a toolbar at the top of each of its views (the
        /// built-in show-script command last, when the designer offers it). Each button's tag
        /// holds the designer's Visual Studio toolbar and menu buttons of the same name, and the
        /// item.
        /// </summary>
        internal void HandleTheSections(ArrayList toolBarItems)
        {
            IBMVSDesigner designer = ParentDesigner;
            if (designer == null)
                return;
            ArrayList items = new ArrayList();
            if (toolBarItems != null)
                items.AddRange(toolBarItems);
            if (IBMVSDesignerToolBarImp.m_showScript != null &&
                designer.IsCommandValid(IBMVSDesignerManager.IBMVSDesignerCommonEnum.SHOW_SQL))
                items.Add(IBMVSDesignerToolBarImp.m_showScript);
            designer.m_designer.m_listOfTemporaryToolBars = new ArrayList();
            if (items.Count == 0)
                return;

            ArrayList views = new ArrayList(designer.m_designer.m_listOfDesignerViews);
            views.AddRange(designer.m_designer.m_listOfInternalDesignerViews);
            foreach (IBMVSDesignerView view in views)
            {
                ToolBar toolBar = createToolBar(items);
                toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolbar_ButtonClick);
                view.Controls.Add(toolBar);
                // The toolbar is docked first, so it stays above the view's contents.
                view.Controls.SetChildIndex(toolBar, view.Controls.Count - 1);
                designer.m_designer.m_listOfTemporaryToolBars.Add(toolBar);
            }
        }

        private ToolBar createToolBar(ArrayList items)
        {
            ToolBar toolBar = new ToolBar();
            toolBar.Appearance = ToolBarAppearance.Flat;
            toolBar.Dock = DockStyle.Top;
            toolBar.ShowToolTips = true;
            toolBar.Divider = true;
            toolBar.ImageList = new ImageList();
            toolBar.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            toolBar.ImageList.ImageSize = new Size(16, 16);
            CommandBar vsToolBar = findCommandBar(m_listOfDesignerToolbars);
            CommandBar vsMenu = findCommandBar(m_listOfDesignerMenus);
            foreach (IBMVSDesignerToolBarItem item in items)
            {
                Image image = item.ToolBarItemImage;
                if (image == null)
                    image = IBMVSDesignerGraphics.GetDefaultAllPurposeImage();
                toolBar.ImageList.Images.Add(image);
                ToolBarButton button = new ToolBarButton();
                button.ImageIndex = toolBar.ImageList.Images.Count - 1;
                button.ToolTipText = item.ToolBarItemToolTip == null ? item.ToolBarItemLabel : item.ToolBarItemToolTip;
                button.Enabled = item.Enabled;
                button.Visible = item.Visible;
                button.Tag = new object[] { findButton(vsToolBar, item), findButton(vsMenu, item), item };
                toolBar.Buttons.Add(button);
            }
            return toolBar;
        }

        private CommandBar findCommandBar(Hashtable bars)
        {
            if (bars == null || ParentDesigner == null || ParentDesigner.FactoryID == null)
                return null;
            try
            {
                return bars[new Guid(ParentDesigner.FactoryID).ToString()] as CommandBar;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static CommandBarButton findButton(CommandBar bar, IBMVSDesignerToolBarItem item)
        {
            if (bar == null)
                return null;
            string tip = item.ToolBarItemToolTip == null ? null : item.ToolBarItemToolTip.Replace("&", "");
            string label = item.ToolBarItemLabel == null ? null : item.ToolBarItemLabel.Replace("&", "");
            try
            {
                foreach (CommandBarControl control in bar.Controls)
                {
                    CommandBarButton button = control as CommandBarButton;
                    if (button == null)
                        continue;
                    string caption = button.Caption == null ? "" : button.Caption.Replace("&", "");
                    if (caption == tip || caption == label)
                        return button;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// A button of a designer's toolbar (or the context menu item made from it) is clicked:
        /// its toolbar item runs.
        /// </summary>
        internal void toolbar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e == null || e.Button == null)
                return;
            object[] tag = e.Button.Tag as object[];
            if (tag == null || tag.Length < 3)
                return;
            IBMVSDesignerToolBarItem item = tag[2] as IBMVSDesignerToolBarItem;
            if (item != null && item.Enabled)
                item.toolBarItem_Click();
        }

        #endregion Toolbars

        #region Sections

        /// <summary>
        /// Lays the view's controls out one under the other in their order, each widget marked
        /// Sectionlize in a section of its own: a title bar with the widget's caption and a button
        /// that collapses and expands it. A view with no such widget is left as it is.
        /// </summary>
        internal void HandleTheSections()
        {
            if (!UseSections)
                return;
            ArrayList children = new ArrayList();
            bool anySection = false;
            foreach (Control child in this.Controls)
            {
                if (child is ToolBar)
                    continue;
                children.Add(child);
                IBMVSWidgetCore widget = child as IBMVSWidgetCore;
                if (widget != null && widget.Sectionlize)
                    anySection = true;
            }
            if (!anySection)
                return;
            children.Sort(new TopLeftComparer());

            Panel outer = new Panel();
            outer.Dock = DockStyle.Fill;
            outer.AutoScroll = true;
            TableLayoutPanel inner = new TableLayoutPanel();
            inner.Dock = DockStyle.Top;
            inner.AutoSize = true;
            inner.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            inner.ColumnCount = 1;
            inner.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            inner.RowCount = 0;

            this.SuspendLayout();
            foreach (Control child in children)
            {
                this.Controls.Remove(child);
                Control row = child;
                IBMVSWidgetCore widget = child as IBMVSWidgetCore;
                if (widget != null && widget.Sectionlize)
                    row = createSection(widget);
                else
                    child.Dock = DockStyle.Fill;
                inner.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                inner.Controls.Add(row, 0, inner.RowCount);
                inner.RowCount = inner.RowCount + 1;
            }
            outer.Controls.Add(inner);
            this.Controls.Add(outer);
            this.Controls.SetChildIndex(outer, 0);
            this.ResumeLayout(true);
        }

        private Panel createSection(IBMVSWidgetCore widget)
        {
            Panel section = new Panel();
            section.Dock = DockStyle.Fill;
            section.Margin = new Padding(0, 0, 0, 2);
            section.Tag = widget.Height;

            Panel header = new Panel();
            header.Dock = DockStyle.Top;
            header.Height = SectionHeaderHeight;
            header.BackColor = SystemColors.ControlLight;

            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.Size = new Size(SectionHeaderHeight - 4, SectionHeaderHeight - 4);
            button.Location = new Point(2, 2);
            button.TabStop = true;
            button.AccessibleName = widget.TitleCaption;
            // Mono draws a button's text only where a whole line fits 4 pixels inside its edges
            // (10 of the 18 pixels): the sign's font is small enough to be drawn.
            button.Font = new Font(this.Font.FontFamily, 8F, FontStyle.Bold, GraphicsUnit.Pixel);

            SectionTitle title = new SectionTitle();
            title.Button = button;
            title.AutoSize = false;
            title.Dock = DockStyle.Fill;
            title.Padding = new Padding(SectionHeaderHeight, 0, 0, 0);
            title.TextAlign = ContentAlignment.MiddleLeft;
            title.Font = new Font(this.Font, FontStyle.Bold);
            title.Text = widget.TitleCaption == null ? "" : widget.TitleCaption;
            widget.TitleCaptionChanged += delegate(object sender, EventArgs args)
            {
                title.Text = widget.TitleCaption == null ? "" : widget.TitleCaption;
                button.AccessibleName = title.Text;
            };

            header.Controls.Add(button);
            header.Controls.Add(title);

            widget.Dock = DockStyle.Fill;
            section.Controls.Add(widget);
            section.Controls.Add(header);
            widget.CollapseExpandButton = button;
            button.Click += delegate(object sender, EventArgs args)
            {
                Collapse(widget, !isCollapsed(widget));
            };
            ListOfSections[widget] = section;
            // A section starts collapsed unless its widget asks to be expanded.
            setSectionState(section, widget, !widget.ExpandInitially);
            return section;
        }

        private bool isCollapsed(Control ctl)
        {
            return m_collapsedSections.Contains(ctl);
        }

        private void setSectionState(Panel section, IBMVSWidgetCore widget, bool collapsed)
        {
            int height = (int)section.Tag;
            section.Height = collapsed ? SectionHeaderHeight : SectionHeaderHeight + height;
            if (collapsed)
                m_collapsedSections[widget] = true;
            else
                m_collapsedSections.Remove(widget);
            if (widget.CollapseExpandButton != null)
                widget.CollapseExpandButton.Text = collapsed ? "+" : "-";
        }

        /// <summary>
        /// Collapses (or expands) the section of the widget.
        /// </summary>
        public void Collapse(Control ctl, bool collapse)
        {
            Panel section = ListOfSections[ctl] as Panel;
            IBMVSWidgetCore widget = ctl as IBMVSWidgetCore;
            if (section == null || widget == null)
                return;
            setSectionState(section, widget, collapse);
        }

        /// <summary>
        /// A widget of a section is hidden or shown by the code: its section follows. Changes
        /// that come from the view itself being hidden or shown are left alone.
        /// </summary>
        internal void HideSection(bool hide, IBMVSWidgetCore widget)
        {
            Panel section = ListOfSections[widget] as Panel;
            if (section == null || !this.Visible)
                return;
            if (hide)
                section.Height = 0;
            else if (section.Height == 0)
                setSectionState(section, widget, isCollapsed(widget));
        }

        /// <summary>
        /// Takes the widget, with its section if it has one, out of the view.
        /// </summary>
        public void RemoveSection(Control widget)
        {
            Control shown = ListOfSections[widget] as Control;
            if (shown == null)
                shown = widget;
            if (shown.Parent != null)
                shown.Parent.Controls.Remove(shown);
            ListOfSections.Remove(widget);
            m_collapsedSections.Remove(widget);
        }

        /// <summary>
        /// Puts the control in the place of the widget (in its section, if it has one). The widget
        /// keeps its section too, as its section's button collapses and expands it.
        /// </summary>
        public void ReplaceSection(IBMVSWidgetCore oldWidget, Control newControl)
        {
            Control parent = oldWidget.Parent;
            if (parent == null)
                return;
            newControl.Bounds = oldWidget.Bounds;
            newControl.Dock = oldWidget.Dock;
            newControl.Anchor = oldWidget.Anchor;
            newControl.TabIndex = oldWidget.TabIndex;
            int index = parent.Controls.GetChildIndex(oldWidget);
            TableLayoutPanel table = parent as TableLayoutPanel;
            if (table != null)
            {
                TableLayoutPanelCellPosition cell = table.GetCellPosition(oldWidget);
                parent.Controls.Remove(oldWidget);
                table.Controls.Add(newControl, cell.Column, cell.Row);
            }
            else
            {
                parent.Controls.Remove(oldWidget);
                parent.Controls.Add(newControl);
            }
            parent.Controls.SetChildIndex(newControl, index);
            object section = ListOfSections[oldWidget];
            if (section != null)
            {
                ListOfSections[newControl] = section;
            }
        }

        /// <summary>
        /// A section's title: its mnemonic (the letter after its caption's ampersand) presses the
        /// section's button, one that can be pressed (its view shown).
        /// </summary>
        private class SectionTitle : Label
        {
            internal Button Button;

            protected override bool ProcessMnemonic(char charCode)
            {
                if (!IsMnemonic(charCode, Text) || !Button.CanSelect)
                    return false;
                Button.PerformClick();
                return true;
            }
        }

        private class TopLeftComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                Control a = (Control)x;
                Control b = (Control)y;
                if (a.Top != b.Top)
                    return a.Top.CompareTo(b.Top);
                return a.Left.CompareTo(b.Left);
            }
        }

        #endregion Sections
    }
}
