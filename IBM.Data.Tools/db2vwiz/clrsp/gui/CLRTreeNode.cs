using System;
using System.Drawing;
using System.Windows.Forms;

using IBM.Data.Tools.db2vwiz.clrsp.nongui;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.db2vwiz.clrsp.gui
{
    /// <summary>
    /// A Class that is the parent class for the other classes that can become the tree nodes in a CLR Wizard.
    /// </summary>
    public class CLRTreeNode : TreeNode
    {

        /// <summary>
        /// Indices into the tree view's image list: 0 for method nodes, 1 for parameter nodes. Each
        /// *_CHANGED value equals its plain counterpart, so switching between them leaves the icon
        /// as it is; the font change in ChangeTheImage is what marks a changed node.
        /// </summary>
        public const int METHOD_NODE = 0;
        public const int METHOD_NODE_CHANGED = 0;
        public const int PARAM_NODE = 1;
        public const int PARAM_NODE_CHANGED = 1;
        /// <summary>
        /// The type of the node - compared when creating the code.
        /// </summary>
        protected CLRTreeNodeType m_nodeType;

        /// <summary>
        /// Kinds a node can have. The base constructor starts every node at UNKNOWN and each
        /// subclass sets its own kind.
        /// </summary>
        public enum CLRTreeNodeType {
            CLR_METHOD,
            CLR_PARAMETER,
            UNKNOWN
        } ;

        /// <summary>
        /// The Object that is attached to the node.
        /// </summary>
        private Object m_object;
        /// <summary>
        /// The Control (widget) that is attached to the node that is to be displayed on the left side of the splitter panel.
        /// </summary>
        private UserControl m_masterWidget;
        /// <summary>
        /// The control (widget) that is attached to the node that is to be displayed on the right side of the splitter panel.
        /// </summary>
        private UserControl m_slaveWidget;
        /// <summary>
        /// The control that is displayed on the right side of the splitter panel if neither the master nor the slave widgets were selected.
        /// </summary>
        private Panel m_imagePanel;

        /// <summary>
        /// The Constructor for the class - sets up all of the instance variables.
        /// </summary>
        /// <param name="obj">The Object that the node is associated with.</param>
        /// <param name="nodeText">The string name that is going to be displayed for the node.</param>
        /// <param name="masterWidget">The Control (widget) that is attached to the node that is to be displayed on the left side of the splitter panel when that node is selected.</param>
        /// <param name="slaveWidget">The Control (widget) that is attached to the node that is to be displayed on the right side of the splitter panel when that node is selected.</param>
        public CLRTreeNode(Object obj, String nodeText, UserControl masterWidget, UserControl slaveWidget) : base (nodeText)
        {
            // Subclass constructors overwrite this with their own kind after this constructor
            // runs.
            m_nodeType = CLRTreeNodeType.UNKNOWN;
            m_object = obj;
            m_masterWidget = masterWidget;
            m_slaveWidget = slaveWidget;
            // There is no image panel until one is assigned through ImagePanel, and the display
            // code checks for null before using it.
            m_imagePanel = null;
        }

        /// <summary>
        /// Key string for this node's page description. Each subclass returns its own key.
        /// </summary>
        public virtual string PageDescription
        {
            get { return "CLR_WIZ_SPID_PAGE_DESC"; }
        }

        public virtual int ChangedImageIndex
        {
            get { return METHOD_NODE_CHANGED; }
        }

        
        /// <summary>
        /// Hook called when a node's changed state flips. The base does nothing, so a plain node
        /// never updates its image or font and never notifies its parent.
        /// </summary>
        public virtual void ChangeTheImage(Boolean changed, Boolean notifyTheParent)
        {
            // Don't do much - the children can take care of themselves for the most part.
        }

        
        /// <summary>
        /// Gets/Sets the image panel.
        /// </summary>
        public Panel ImagePanel
        {
            get { return this.m_imagePanel; }
            set { this.m_imagePanel = value; }
        }


        /// <summary>
        /// Gets/Sets the Control (widget)that is attached to the node that is to be displayed on the left side of the splitter panel.
        /// </summary>
        public UserControl MasterWidget
        {
            get { return this.m_masterWidget; }
            set { this.m_masterWidget = value; }
        }

        /// <summary>
        /// Gets/Sets the Control (widget)that is attached to the node that is to be displayed on the right side of the splitter panel.
        /// </summary>
        public UserControl SlaveWidget
        {
            get { return this.m_slaveWidget; }
            set { this.m_slaveWidget = value; }
        }

        /// <summary>
        /// Gets/Sets The Object that is attached to the node.
        /// </summary>
        public Object Object
        {
            get { return this.m_object; }
            set { this.m_object = value; }
        }

        public virtual CLRTreeNodeType CLRNodeType
        {
            get { return this.m_nodeType; }
            set { this.m_nodeType = value; }
        }



        /// <summary>
        /// Called by a child parameter node after it changes. The base ignores it; only method
        /// nodes re-evaluate their state.
        /// </summary>
        public virtual void NotifyOfChildChange(Boolean changed)
        {
            // Don't do anything.
        }


        ///<summary>
        /// Displays the visual representation in the right side splitter panel.
        ///</summary>
        public void DisplayTheImagePanel()
        {
            // Both widgets must be non-null here. The image panel is optional and is shown only
            // when one has been set.
            this.MasterWidget.Visible = false;
            this.SlaveWidget.Visible = false;
            if (this.ImagePanel != null)
            {
                this.ImagePanel.Visible = true;
                this.ImagePanel.Refresh();
            }
        }


        ///<summary>
        /// Displays the visual representation in the left side and the right side splitter panels.
        ///</summary>
        public virtual void DisplayData()
        {
            DisplayTheImagePanel();
        }

        ///<summary>
        /// Sets the font of the node to bold or regular.
        ///</summary>
        ///<param name="original">Whether the font is set to regular (true) or bold (false).</param>
        public virtual void SetTheNodeFont(Boolean original)
        {

            // A node without a font of its own takes the tree view's font. In that case the tree
            // view's font is used as the starting point.
            if (this.NodeFont == null)
            {
                if (this.TreeView == null)
                    return;
                this.NodeFont = this.TreeView.Font;
            }

            Font newFont;
            if (!original)
            {
                newFont = new System.Drawing.Font(this.NodeFont, FontStyle.Bold);
            }
            else
            {
                // The regular font comes from the tree view, not the node, so the node returns to
                // the tree's default face. This needs the node to be attached to a tree.
                newFont = new System.Drawing.Font(this.TreeView.Font, FontStyle.Regular);
            }
            this.NodeFont = newFont;
        }


    } // end of class CLRTreeNode

    ///<summary>
    /// Class to represent the data to go in the tree nodes which represent the methods.
    ///</summary>
    public class CLRMethodTreeNode : CLRTreeNode
    {
        /// <summary>
        /// Kept as a CLRMethodHandler so the node can compare the method's DB2 and CLR forms
        /// without casting Object.
        /// </summary>
        private CLRMethodHandler m_method;
        /// <summary>
        /// The Constructor for the class - sets up all of the instance variables.
        /// </summary>
        /// <param name="method">The method object that the node is associated with.</param>
        /// <param name="nodeText">The string name that is going to be displayed for the node.</param>
        /// <param name="masterWidget">The Control (widget) that is attached to the node that is to be displayed on the left side of the splitter panel when that node is selected.</param>
        /// <param name="slaveWidget">The Control (widget) that is attached to the node that is to be displayed on the right side of the splitter panel when that node is selected.</param>
        public CLRMethodTreeNode(CLRMethodHandler method, String nodeText, UserControl masterWidget, UserControl slaveWidget)
            : base(method, nodeText, masterWidget, slaveWidget)
        {
            this.m_method = method;
            this.ImageIndex = CLRTreeNode.METHOD_NODE;
            this.SelectedImageIndex = CLRTreeNode.METHOD_NODE;
            this.CLRNodeType = CLRTreeNodeType.CLR_METHOD;
        }

        public override int ChangedImageIndex
        {
            get { return METHOD_NODE_CHANGED; }
        }

        /// <summary>
        /// notifyTheParent is not used here, so a method node never passes a change upward.
        /// </summary>
        public override void ChangeTheImage(Boolean changed, Boolean notifyTheParent)
        {
            // A false from the caller is not final. The node still counts as changed if any
            // parameter child differs.
            if (!changed)
            {
                // Check the children before saying there is no change.
                changed = changed = checkForChildrenChanges();
            }
            if (!changed)
            {
                this.SelectedImageIndex = METHOD_NODE;
                this.ImageIndex = METHOD_NODE;
                this.SetTheNodeFont(true);
            }
            else
            {
                SetTheNodeFont(false);
                this.ImageIndex = METHOD_NODE_CHANGED;
                this.SelectedImageIndex = METHOD_NODE_CHANGED;
            }
        }
        /// <summary>
        /// Checks to see if any of the children have changed, by going through the children, checking the objects - if their db2 type
        /// is different from their clr type - return true.
        /// </summary>
        private Boolean checkForChildrenChanges()
        {
            // Every child must be a CLRTreeNode whose Object is an IBMVSParamObject, or the casts
            // throw. A node with no children yields false.
            TreeNodeCollection children = Nodes;
            foreach (CLRTreeNode node in children)
            {
                IBMVSParamObject param = (IBMVSParamObject)node.Object;
                
                if (param.IsDB2ParamDifferentThanCLRParam())
                    return true;
            }
            return false;
        }

        public override void NotifyOfChildChange(Boolean changed)
        {
            // The incoming flag is replaced by a fresh check of all children. One reverted
            // parameter therefore cannot clear the mark while a sibling still differs.
            changed = checkForChildrenChanges();
            // The font is regular only when the method itself and every parameter match; either
            // kind of difference makes it bold.
            if (!m_method.isDB2MethodDifferentThanCLRMethod() && !changed)
                this.ChangeTheImage(false, true);
            else
                this.ChangeTheImage(true, true);
        }

        public override string PageDescription
        {
            get { return "CLR_WIZ_SPID_SP_PAGE_DESC"; }
        }

        ///<summary>
        /// Sets up the image on the left side and the condition of the visibility of the sides for this tree node being selected.
        ///</summary>
        public override void DisplayData()
        {
            if (this.ImagePanel != null)
                this.ImagePanel.Visible = false;
            this.SlaveWidget.Visible = false;
            this.MasterWidget.Visible = true;
            this.MasterWidget.Refresh();
            // The master widget of a method node must be a CLRSPIdentificationControl, or this
            // cast throws.
            CLRSPIdentificationControl sp = (CLRSPIdentificationControl)MasterWidget;
           
            // Object is set before FillInTheFields so that the fields are read from this node's
            // method.
            sp.Object = this.m_method;
            sp.FillInTheFields();
        }
    } // end of class CLRMethodTreeNode

    ///<summary>
    /// Class to represent the data to go in the tree nodes which represent the Parameters.
    ///</summary>
    public class CLRParameterTreeNode : CLRTreeNode
    {
        private IBMVSParamObject m_param;
        /// <summary>
        /// The Constructor for the class - sets up all of the instance variables.
        /// </summary>
        /// <param name="paramObject">The method object that the node is associated with.</param>
        /// <param name="nodeText">The string name that is going to be displayed for the node.</param>
        /// <param name="masterWidget">The Control (widget) that is attached to the node that is to be displayed on the left side of the splitter panel when that node is selected.</param>
        /// <param name="slaveWidget">The Control (widget) that is attached to the node that is to be displayed on the right side of the splitter panel when that node is selected.</param>
        public CLRParameterTreeNode(IBMVSParamObject paramObject, String nodeText, UserControl masterWidget, UserControl slaveWidget)
            : base(paramObject, nodeText, masterWidget, slaveWidget)
        {
            this.m_param = paramObject;
            this.ImageIndex = PARAM_NODE;
            this.SelectedImageIndex = PARAM_NODE; ;
            this.CLRNodeType = CLRTreeNodeType.CLR_PARAMETER;
            CLRDBTypeWidget db2Widget = (CLRDBTypeWidget)MasterWidget;
        } // end of constructor

        public override string PageDescription
        {
            get { return "CLR_WIZ_SPID_PAGE_PARAM_DESC"; }
        }

        public override void ChangeTheImage(Boolean changed, Boolean notifyTheParent)
        {
            if (!changed)
            {
                this.SelectedImageIndex = PARAM_NODE;
                this.ImageIndex = PARAM_NODE;
                this.SetTheNodeFont(true);
            }
            else
            {
                SetTheNodeFont(false);
                // Uses the virtual ChangedImageIndex so a subclass can supply its own changed
                // icon.
                this.ImageIndex = this.ChangedImageIndex;
                this.SelectedImageIndex = this.ChangedImageIndex;
            }
            // Parent must be a CLRTreeNode. A parameter node that is not under a parent throws
            // here when it is asked to notify.
            if (notifyTheParent)
            {
                CLRTreeNode parent = (CLRTreeNode)Parent;
                // The method node ignores this value and rechecks all of its children.
                parent.NotifyOfChildChange(changed);
            }
        }

        public override int ChangedImageIndex
        {
            get { return PARAM_NODE_CHANGED; }
        }

        ///<summary>
        /// Sets up the image on the left side and the condition of the visibility of the sides for this tree node being selected.
        ///</summary>
        public override void DisplayData()
        {
            if (this.ImagePanel != null)
                this.ImagePanel.Visible = false;
            TreeNode parentNode = Parent;
            // The parent's Object must be a CLRMethodHandler, because its OSPlatformID is passed
            // to FillInTheFields below.
            CLRTreeNode cParent = (CLRTreeNode)parentNode;
            CLRMethodHandler spObject = (CLRMethodHandler)cParent.Object;
            
            this.SlaveWidget.Visible = false;
            this.MasterWidget.Visible = true; 
            this.MasterWidget.Refresh();
            CLRDBTypeWidget db2Widget = (CLRDBTypeWidget)MasterWidget;
            db2Widget.Object = m_param;
            // The data type list is rebuilt for this parameter first. The fields are filled
            // afterwards, using the parent method's platform ID.
            db2Widget.PopulateTheDataTypeComboBoxAccordingly(m_param);
            db2Widget.FillInTheFields(spObject.OSPlatformID);
        }
    } // end of class CLRParameterTreeNode
} // end of namespace
