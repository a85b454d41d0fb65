/*
 * Tree nodes for a stored-procedure wizard's page tree, each holding a model payload and the page
 * and detail controls it toggles in the right-hand pane. A StoredProcPageNode has ParamPageNode
 * children. When a parameter node's state changes with notifyParent set, it calls Activate on its
 * parent, which re-examines every child and the procedure and restyles itself. Incomplete nodes
 * get a bold font and complete ones the tree's regular font, while the image indexes are fixed per
 * subclass. Selecting a node shows its control and loads its payload into it.
 */
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vcexp;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vwiz.clrsp.nongui;

namespace IBM.Data.Tools.Db2ClrSpWizard.Gui
{
    /// <summary>
    /// Base node; its state starts as Done and its update and activate hooks do nothing, so
    /// subclasses decide completeness.
    /// </summary>
    public class PageTreeNode : TreeNode
    {
        public const int IconDefault = 0;
        public const int IconPending = 0;
        public const int IconActive = 1;
        public const int IconDone = 1;

        public enum PageState { Pending = 0, Active = 1, Done = 2 }

        protected PageState State;
        private object payload;
        private UserControl pageControl;
        private UserControl detailControl;
        private Panel contentPanel;

        /// <summary>
        /// The payload is stored untyped; subclasses pass their typed model object here and also
        /// keep it in their own typed field.
        /// </summary>
        public PageTreeNode(object payload, string text, UserControl pageControl, UserControl detailControl)
            : base(text)
        {
            State = PageState.Done;
            this.payload = payload;
            this.pageControl = pageControl;
            this.detailControl = detailControl;
            contentPanel = null;
        }

        public virtual string NodeHelpURLName
        {
            get { return "CLR_WIZ_SPID_PAGE_DESC"; }
        }

        public virtual int CompleteImageIndex
        {
            get { return 0; }
        }

        public virtual void UpdateState(bool hasErrors, bool notifyParent)
        {
        }

        public Panel ContentPanel
        {
            get { return contentPanel; }
            set { contentPanel = value; }
        }

        public UserControl PageControl
        {
            get { return pageControl; }
            set { pageControl = value; }
        }

        public UserControl DetailControl
        {
            get { return detailControl; }
            set { detailControl = value; }
        }

        public object Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        public virtual PageState NodeState
        {
            get { return State; }
            set { State = value; }
        }

        public virtual void Activate(bool hasErrors)
        {
        }

        /// <summary>
        /// Requires PageControl and DetailControl to be set, since both are hidden unconditionally;
        /// the content panel is shown only when one was assigned.
        /// </summary>
        public void ShowContent()
        {
            PageControl.Visible = false;
            DetailControl.Visible = false;
            if (ContentPanel != null)
            {
                ContentPanel.Visible = true;
                ContentPanel.Refresh();
            }
        }

        // this node has been selected, set the appropriate controls on the right
        // hand side.
        public virtual void SelectParentControl()
        {
            ShowContent();
        }

        /// <summary>
        /// Despite the name, regular true restores the tree's font in regular style and false makes
        /// the current node font bold. Nothing changes while NodeFont is null, so a node with no
        /// font of its own keeps inheriting the tree's font.
        /// </summary>
        public virtual void ApplyBoldFont(bool regular)
        {
            if (NodeFont == null)
            {
                return;
            }
            Font font;
            if (regular)
            {
                font = new System.Drawing.Font(TreeView.Font, FontStyle.Regular);
            }
            else
            {
                font = new System.Drawing.Font(NodeFont, FontStyle.Bold);
            }
            NodeFont = font;
        }
    }
    
    /// <summary>
    /// Node for the procedure itself, shown as incomplete while any parameter child is incomplete.
    /// </summary>
    public class StoredProcPageNode : PageTreeNode
    {
        private ClrProcedureDefinition procedure;

        public StoredProcPageNode(ClrProcedureDefinition procedure, string text, UserControl pageControl, UserControl detailControl)
            : base(procedure, text, pageControl, detailControl)
        {
            this.procedure = procedure;

            ImageIndex = 0;
            SelectedImageIndex = 0;

            // Replaces the Done state set by the base constructor.
            NodeState = PageState.Pending;
        }

        public override int CompleteImageIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// A hasErrors of true from the caller is kept; only when it is false are the children
        /// consulted, so a parameter reporting errors is enough to mark this node incomplete.
        /// </summary>
        public override void UpdateState(bool hasErrors, bool notifyParent)
        {
            // Note: This function already checks if the children need checking

            if (!hasErrors)
            {
                hasErrors = HasIncompleteChild();
            }
            if (hasErrors)
            {
                // at least one child node is incomplete
                ApplyBoldFont(false);
                ImageIndex = 0;
                SelectedImageIndex = 0;
            }
            else
            {
                // all child nodes are complete
                SelectedImageIndex = 0;
                ImageIndex = 0;
                ApplyBoldFont(true);
            }
        }

        /// <summary>
        /// Every child must be a PageTreeNode whose Payload is a ClassInfo, or the casts throw.
        /// Returns true at the first child whose a() is true, and false when there are no children.
        /// </summary>
        private bool HasIncompleteChild()
        {
            foreach (TreeNode tn in Nodes)
            {
                PageTreeNode dpn = (PageTreeNode)tn;
                ClassInfo info = (ClassInfo)dpn.Payload;
                if (info.a())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The incoming flag is discarded and recomputed from the children. The node counts as
        /// complete only when no child is incomplete and MatchesDefinition() returns false; for
        /// example, a procedure with one incomplete parameter is styled as incomplete even when
        /// called with false.
        /// </summary>
        public override void Activate(bool hasErrors)
        {
            hasErrors = HasIncompleteChild();
            if (!procedure.MatchesDefinition() && !hasErrors)
            {
                // This node is complete
                // All child pages are complete
                UpdateState(false, true);
            }
            else
            {
                // This node is InComplete
                UpdateState(true, true);
            }
        }

        public override string NodeHelpURLName
        {
          get { return "CLR_WIZ_SPID_SP_PAGE_DESC"; }
        }

        // this node has been selected, set the appropriate controls on the right
        // hand side.
        public override void SelectParentControl()
        {
            // Hides the shared content panel and detail control, then shows the identification
            // page, which must be a ClrSpIdentificationControl so it can be pointed at this
            // procedure and reload its fields.
            if (ContentPanel != null)
            {
                ContentPanel.Visible = false;
            }
            DetailControl.Visible = false;                // hide the parent control
            PageControl.Visible = true;                   // Show this control
            PageControl.Refresh();                        // refresh the pane
            ClrSpIdentificationControl identification = (ClrSpIdentificationControl)PageControl;
            identification.Payload = procedure;           // set the newly selected node
            identification.RefreshFromModel();
        }
    }

    /// <summary>
    /// Node for one parameter; its state changes propagate upward to the procedure node.
    /// </summary>
    public class ParamPageNode : PageTreeNode
    {
        private ClassInfo parameter;

        public ParamPageNode(ClassInfo parameter, string text, UserControl pageControl, UserControl detailControl)
            : base(parameter, text, pageControl, detailControl)
        {
            this.parameter = parameter;

            ImageIndex = 1;
            SelectedImageIndex = 1;

            NodeState = PageState.Active;

            ClrDbTypeWidget typeWidget = (ClrDbTypeWidget)PageControl;
        }

        public override string NodeHelpURLName
        {
          get { return "CLR_WIZ_SPID_PAGE_PARAM_DESC"; }
        }

        /// <summary>
        /// The parameter's own errors set its style. With notifyParent, the node must sit under a
        /// PageTreeNode, whose Activate then re-evaluates the procedure from all siblings.
        /// </summary>
        public override void UpdateState(bool hasErrors, bool notifyParent)
        {
            if (hasErrors)
            {
                ApplyBoldFont(false);
                ImageIndex = CompleteImageIndex;
                SelectedImageIndex = CompleteImageIndex;
            }
            else
            {
                SelectedImageIndex = 1;
                ImageIndex = 1;
                ApplyBoldFont(true);
            }

            if (!notifyParent)
            {
                return;
            }

            // now check the status of the parent
            PageTreeNode parentNode = (PageTreeNode)Parent;
            parentNode.Activate(hasErrors);
        }

        public override int CompleteImageIndex
        {
            get { return 1; }
        }

        // this node has been selected, set the appropriate controls on the right
        // hand side.
        public override void SelectParentControl()
        {
            // Requires a PageTreeNode parent carrying a ClrProcedureDefinition payload and a
            // PageControl that is a ClrDbTypeWidget; the widget is given this parameter and the
            // procedure's PlatformName.
            if (ContentPanel != null)
            {
                ContentPanel.Visible = false;
            }
            PageTreeNode parentNode = (PageTreeNode)Parent;
            ClrProcedureDefinition procedure = (ClrProcedureDefinition)parentNode.Payload;
            DetailControl.Visible = false;                // hide the parent control
            PageControl.Visible = true;                   // Show this control
            PageControl.Refresh();                        // refresh the pane
            ClrDbTypeWidget typeWidget = (ClrDbTypeWidget)PageControl;
            typeWidget.Payload = parameter;               // set the newly selected node
            typeWidget.LoadParameter(parameter);
            typeWidget.SetParameterName(procedure.PlatformName);
        }
    }
}
