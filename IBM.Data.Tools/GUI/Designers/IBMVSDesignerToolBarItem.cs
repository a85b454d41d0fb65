using System;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary> Implementation of user specified objects added to the toolbar.
    /// Loaded via an Xml design surface plugin xml configuration file </summary>
    [Guid("7F10875C-B2D3-44a6-99AF-53DD730A5488")]    
    public class IBMVSDesignerToolBarItem
    {
        public delegate void ToolBarClickEventHandler(object sender, EventArgs args);
        public event ToolBarClickEventHandler OnToolBarItemClick;
        /// <summary> The image this toolbar item will display </summary>
        public System.Drawing.Image ToolBarItemImage;

        /// <summary> The Label on this toolbar item; can be used by assoc'd plugin</summary>
        public string ToolBarItemLabel;

        /// <summary> Tooltip text </summary>
        private string m_toolBarItemToolTip;  // use ToolBarItemToolTip property to access

        /// <summary> Array of children for this item/toobarbutton </summary>
        public System.Array ToolBarItemChildren;

        /// <summary> Implementation of this toolbar button </summary>
        private IBMVSDesignerToolBarImp m_toolBarImp;

        /// <summary> The designer object pareing this instance </summary>
        public IBMVSDesigner ParentDesigner;

        /// <summary>
        /// Both flags default to true and are stored even before a button exists, but a newly
        /// created button does not take them on automatically.
        /// </summary>
        private bool m_visible = true;
        private bool m_enabled = true;

        /// <summary> Default public constructor </summary>
        public IBMVSDesignerToolBarItem()
        {
            // This calls a virtual method from the constructor, so a derived override runs before
            // the derived constructor body.
            InitializeToolBarItemCosmeticProperties();
        }

        /// <summary> Constructor used by managed assemblies </summary>
        public IBMVSDesignerToolBarItem(System.Drawing.Image toolbarItemImage
            , string toolBarItemLabel, string itemToolTip, IBMVSDesigner parentDesigner)
        {
            // This overload skips InitializeToolBarItemCosmeticProperties, so the values passed in
            // are not overwritten by a subclass's defaults.
            ToolBarItemImage = toolbarItemImage;
            ToolBarItemLabel = toolBarItemLabel;
            ToolBarItemToolTip = itemToolTip;
            ParentDesigner = parentDesigner;
        }

        /// <summary> Virtual abstraction to allow derivations to override this one to set properties </summary>
        protected virtual void InitializeToolBarItemCosmeticProperties()
        {
            ToolBarItemImage = null;
            ToolBarItemLabel = null;
            ToolBarItemToolTip = null;
        }
        /// <summary> Tooltip text of the toolbar </summary>
        public string ToolBarItemToolTip
        {
            get { return m_toolBarItemToolTip; }
            set
            {                
                m_toolBarItemToolTip = value;
                // Before setup there is no button, so the value is only stored.
                if (m_toolBarImp == null)
                    return;
                // make internal caller to set caption...
                m_toolBarImp.SetToolBarToolTip(value);
            }           
        }

        /// <summary> Internal setup: creates toolbar button, sets click event handler to OnToolBarItemClick
        /// implementation: </summary>
        /// <param name="designerParent">Parent that will deal with reuests from this object</param>
        internal void initialInternalSetUp(IBMVSDesigner designerParent)
        {
            if (designerParent == null)
                return;
            ParentDesigner = designerParent;

            // Null or blank labels are replaced with a single space, so the button always has a
            // caption.
            if ((ToolBarItemLabel == null) || (ToolBarItemLabel.Trim().Length == 0))
                ToolBarItemLabel = " ";
            
            // The implementation object is created only once per item; later setups only make the
            // item visible again.
            if (m_toolBarImp == null)
            {
                // create one
                m_toolBarImp = new IBMVSDesignerToolBarImp();
                // The click handler must be attached before Initialize so that the button's clicks
                // reach toolBarItem_Click.
                m_toolBarImp.OnClick += new IBMVSDesignerToolBarImp.ClickEventHandler(toolBarItem_Click);
                m_toolBarImp.Initialize(this);
            }
            else
                Visible = true;
        }

        private CommandBar getDesignerToolBar()
        {
            CommandBar cBar = null;
            // Finds a bar only by this exact name; it returns null if no bar has that name.
            string strCommandBarName = "IBM Table Designer";
            EnvDTE._DTE dteObj =  IBM.Data.Tools.GUI.Designers.IBMVSDesignerImp.m_applicationObject;
            if (dteObj == null) dteObj = (_DTE)IBM.Data.Tools.GUI.Designers.IBMDesFMPkg.Instance.m_dteObject;
            if (dteObj == null) return null;
            
            try
            {
                object varRunTime = System.Reflection.Missing.Value;

                object cmdEx1 = dteObj.CommandBars;

                // check parameter manager command bar control
                try
                {
                    CommandBars cmdBars = (CommandBars)dteObj.CommandBars;
                    for (System.Collections.IEnumerator enm = ((_CommandBars)cmdBars).GetEnumerator(); enm.MoveNext(); )
                    {
                        CommandBar cb = (CommandBar)enm.Current;
                        if (cb != null && cb.Name == strCommandBarName)
                        {
                            // found it!
                            cBar = cb;
                            break;
                        }
                    }
                }
                catch
                {
                    return null;
                }
            }
            catch (Exception e)
            {

                System.Windows.Forms.MessageBox.Show("Error creating IBM Designer Tool Bar:" + e.Message);
            }

            return cBar;
        }

        /// <summary> Called when toolbarItem gets a "Clearning" signal" usual a part of the .dispose process... </summary>
        public void Delete()
        {
            // Throws if called before initialInternalSetUp, because m_toolBarImp is still null
            // until then.
            m_toolBarImp.Delete();
        }

      
        /// <summary> Called when a toolbar item is clicked on </summary>
        public void toolBarItem_Click()
        {
            // Subscribers are called first, then the virtual OnClick, so derived behaviour runs
            // after external handlers.
            IBMVSToolBarItemEventArgs args = new IBMVSToolBarItemEventArgs(ParentDesigner, this);
            if (OnToolBarItemClick != null)
                OnToolBarItemClick(this, args);

            // The virtual hook runs whether or not anyone has subscribed to the event.
            OnClick(args);
        }

        public bool Enabled
        {
            get { return m_enabled; }
            set 
            {
                m_enabled = value;
                if (m_toolBarImp != null)
                    m_toolBarImp.Enabled(value);
            }
        }
        public bool Visible
        {
            get { return m_visible; }
            set 
            {
                m_visible = value;
                if (m_toolBarImp != null)
                    m_toolBarImp.Visible(value);
            }
        }

        /// <summary> Can add a "child" toolbar item; not implemented </summary>
        /// <param name="childItem">The item to be added as a child</param>
        /// <returns>Toolbar item "Id" to be used for reference to this item</returns>
        public int AddToolBarItemChild (IBMVSDesignerToolBarItem childItem)
        {
            int id = 0;

            return id;
        }

        /// <summary> Removes a "child" toolbar item; not implemented </summary>
        /// <param name="id">Toolbar item "Id" to be used for reference to this item</param>
        /// <returns>The toolbar item removed as a child</returns>
        public IBMVSDesignerToolBarItem RemoveToolBarItemChild(int id)
        {
            IBMVSDesignerToolBarItem childItem = null;

            return childItem;
        }

        /// <summary> Retrieve a "child" toolbar item; not implemented </summary>
        /// <param name="id">Toolbar item "Id" to be used for reference to this item</param>
        /// <returns>The toolbar item</returns>
        public IBMVSDesignerToolBarItem GetToolBarItem(int id)
        {
            IBMVSDesignerToolBarItem childItem = null;

            return childItem;
        }

        /// <summary> Virtual abstraction to allow derivatives to override this instance's behavior </summary>
        protected virtual void OnClick(IBMVSToolBarItemEventArgs args)
        {
        }
    }
}
