using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using Microsoft.VisualStudio.Shell;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary> Implementation of IBM VSDesigner's toolbar related stuff </summary>
    [Guid("2B593E55-8D84-454d-AA3D-983EAEA53198")]
    public partial class IBMVSDesignerToolBarImp
    {
        internal delegate void ClickEventHandler();
        internal event ClickEventHandler OnClick;

        // VS toolbarbutton used to represent this toolbar item
        private CommandBarButton m_cmdBarButton;

        // Designer this toolbar is associated with
        private IBMVSDesignerCore m_parentDesigner;

        // Toolbar item this iplementation is associated with
        private IBMVSDesignerToolBarItem m_designerToolBarItem;

        // If we need more than one toolbar, we will need to make the following an array and ...
        // ... change various "createXXXXToolBarButton" to reference specified element                        
        // Note: public for demo purpose only, should be made internal/private when false // C127672
        /// <summary> Particular instance of the SHOW_SQL toolbar item; Additional built-in 
        /// toolbar items to follow (as we determine which we want to have built-ins for) </summary>
        public static IBMVSDesignerToolBarItem m_showScript;        
        /// <summary> All Package-ish toolbar items will be represented by this CommandBar </summary>
        internal static CommandBar m_designerToolBar;

        internal static CommandBarControl newTestProgramPopup = null;
        internal static CommandBarButton newTestProgramPopupSub = null;
        /// <summary> Creates the IBM Designer toolbar if necessary and populates with 
        /// available (designer-specific) items </summary>
        private static void createTheDesignerToolBar()
        {
        }

        /// <summary> Call to disable all built in toolbar items, no matter what user preference is </summary>
        public static void DisableAllBuiltInToolBarItems()
        {
            enableTooBarItem(false, false, m_showScript, null);
        }
        /// <summary>
        /// Nothing happens here, so the Save As menu state never changes through this call.
        /// </summary>
        public static void EnableSaveAsMenu(bool enable)
        {
        }
        /// <summary>
        /// Returns the Enabled state of the first Save or Save As item found under the top-level
        /// menus; returns true when there is no DTE object, no such item, or any failure along the
        /// way.
        /// </summary>
        public static bool SaveMenuState()
        {
            // Starts at true, so the result stays true when no matching item is found or the
            // search throws.
            bool enable = true;
            int count = 0;
            // JAZZ 71685
            _DTE dteObj = IBMVSDesignerImp.m_applicationObject;
            if (dteObj == null) dteObj = (_DTE)IBM.Data.Tools.GUI.Designers.IBMDesFMPkg.Instance.m_dteObject;
            if (dteObj == null) return true;
            
            try
            {
                object varRunTime = System.Reflection.Missing.Value;

                object cmdEx1 = dteObj.CommandBars;
                object cmdEx2 = dteObj.Globals;

                // check parameter manager command bar control
                try
                {
                    CommandBars cmdBars = (CommandBars)dteObj.CommandBars;
                    // The outer loop only acts as a guard: each pass reads the same named bars,
                    // and the count check ends the inner loops after the first match.
                    for (System.Collections.IEnumerator enm = ((_CommandBars)cmdBars).GetEnumerator(); enm.MoveNext(); )
                    {
                        // JAZZ 70414
                        CommandBar cb = (CommandBar)enm.Current;
                        if (cb != null)
                        {
                            // These lookups use the "Menubar" and "Standard" bar names; if either
                            // is missing, the indexer throws and the empty catch below keeps the
                            // default result.
                            CommandBar cb3 = ((_CommandBars)cmdBars)["Menubar"];
                            CommandBar cb4 = ((_CommandBars)cmdBars)["Standard"];
                            cb4.Controls.GetEnumerator();
                            // Walks each top-level menu and reads its child bar through late
                            // binding, because the child bar is not exposed on the
                            // CommandBarControl type.
                            for (System.Collections.IEnumerator enm3 = cb3.Controls.GetEnumerator(); enm3.MoveNext(); )
                            {
                                // End for each item of menu or context bar of vs
                                if (count == 1)
                                    break;
                                CommandBarControl cbarCtl3 = (CommandBarControl)enm3.Current;
                                // Get child menu 
                                CommandBar childMenu3 = (CommandBar)cbarCtl3.GetType().InvokeMember("CommandBar"
                                    , System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty, null, cbarCtl3, null);
                                for (System.Collections.IEnumerator childMenuEnum3 = childMenu3.Controls.GetEnumerator(); childMenuEnum3.MoveNext(); )
                                {
                                    object childMenuItem3 = (CommandBarControl)childMenuEnum3.Current;
                                    // Getting caption of sub menu command
                                    string captionSubCmd3 = (string)childMenuItem3.GetType().InvokeMember("Caption"
                                        , System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty, null, childMenuItem3, null);
                                    // count reaches 1 after the first match, so only one Save or
                                    // Save As item is ever read.
                                    if (count == 1)
                                        break;
                                    // Matches on localized captions loaded from resources, so a
                                    // change to the IDE_SAVE or IDE_SAVEAS2 string stops the
                                    // match.
                                    if (captionSubCmd3.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("IDE_SAVE"))
                                        || captionSubCmd3.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("IDE_SAVEAS2")))
                                    {
                                        count++;
                                        // If the matched control is not a button, cbutton is null
                                        // and the access throws; the empty catch then returns the
                                        // value that enable held at that point.
                                        CommandBarButton cbutton = (childMenuItem3 as CommandBarButton);
                                        enable = cbutton.Enabled;
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
            catch (Exception)
            { return enable; }
            return enable;
        }
        /// <summary>
        /// Despite the name, this sets both the Save menu item and the Standard toolbar's Save
        /// button to the given state; passing true enables them.
        /// </summary>
        public static void DisableSave(bool enable)
        {
            int count = 0;
            // JAZZ 71685
            _DTE dteObj = IBMVSDesignerImp.m_applicationObject;
            if (dteObj == null) dteObj = (_DTE)IBM.Data.Tools.GUI.Designers.IBMDesFMPkg.Instance.m_dteObject;
            if (dteObj == null) return;

            try
            {
                object varRunTime = System.Reflection.Missing.Value;

                object cmdEx1 = dteObj.CommandBars;
                object cmdEx2 = dteObj.Globals;

                // check parameter manager command bar control
                try
                {
                    CommandBars cmdBars = (CommandBars)dteObj.CommandBars;
                    for (System.Collections.IEnumerator enm = ((_CommandBars)cmdBars).GetEnumerator(); enm.MoveNext(); )
                    {
                        // JAZZ 70414
                        CommandBar cb = (CommandBar)enm.Current;
                        if (cb != null)
                        {
                            CommandBar cb3 = ((_CommandBars)cmdBars)["Menubar"];
                            CommandBar cb4 = ((_CommandBars)cmdBars)["Standard"];
                            cb4.Controls.GetEnumerator();
                            for (System.Collections.IEnumerator enm3 = cb3.Controls.GetEnumerator(); enm3.MoveNext(); )
                            {
                                // End for each item of menu or context bar of vs
                                if (count == 1)
                                    break;
                                CommandBarControl cbarCtl3 = (CommandBarControl)enm3.Current;
                                // Get child menu 
                                CommandBar childMenu3 = (CommandBar)cbarCtl3.GetType().InvokeMember("CommandBar"
                                    , System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty, null, cbarCtl3, null);
                                for (System.Collections.IEnumerator childMenuEnum3 = childMenu3.Controls.GetEnumerator(); childMenuEnum3.MoveNext(); )
                                {
                                    object childMenuItem3 = (CommandBarControl)childMenuEnum3.Current;
                                    // Getting caption of sub menu command
                                    string captionSubCmd3 = (string)childMenuItem3.GetType().InvokeMember("Caption"
                                        , System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty, null, childMenuItem3, null);
                                    // Only the first Save or Save As menu item found is changed,
                                    // in the same order that SaveMenuState reads it.
                                    if (count == 1)
                                        break;
                                    if (captionSubCmd3.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("IDE_SAVE"))
                                        || captionSubCmd3.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("IDE_SAVEAS2")))
                                    {
                                        count++;
                                        CommandBarButton cbutton = (childMenuItem3 as CommandBarButton);
                                        cbutton.Enabled = enable;
                                    }
                                }
                            }
                            // Starts at index 1 because Office command bar control collections are
                            // 1-based, and the upper bound is inclusive, so the last control is
                            // checked too.
                            for (int i = 1; i <= cmdBars["Standard"].Controls.Count; i++)
                            {
                                if (cmdBars["Standard"].Controls[i].Caption.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("IDE_SAVE_BAR")))
                                {
                                    cmdBars["Standard"].Controls[i].Enabled = enable;
                                    // Stops after the first Save button matches, so the outer loop
                                    // over bars never runs a second pass in that case.
                                    return;
                                }
                            }                            
                        }
                    }
                }
                catch { }
            }
            catch (Exception)
            {
            }
        }
        /// <summary> Call to enable all built in toolbar items, no matter what user preference is </summary>
        public static void EnableAllBuiltInToolBarItems(bool useThisValue)
        {
            // Sets enabled and visible to the same value; there is no way to show a disabled
            // button through this call.
            enableTooBarItem(useThisValue, useThisValue, m_showScript, null);
        }
      
        /// <summary> Helper function to turn toolbar items on/off depending on state </summary>
        /// <param name="enable">Enabled (true)/Disabled (false) state of the item</param>
        /// <param name="item">Toolbar item to be modified</param>
        public static void enableTooBarItem(bool enable, bool visible, IBMVSDesignerToolBarItem item
            , IBMVSDesigner designer)
        {            
            if (item == null)
                return;
            if (designer != null)
                // sets parent designer
                item.initialInternalSetUp(designer);                
            item.Enabled = enable;
            item.Visible = visible;

        }

        /// <summary> Enables/disables toolbar item according to whether user has specified that commands
        /// should be enabled/disabled; enabled by default </summary>
        internal static void HandleBuiltInCommands(IBMVSDesigner designer)
        {
            if (designer == null) return;
            // The SHOW_SQL command's enabled flag drives Enabled, and its validity drives Visible,
            // so an invalid command is hidden instead of only greyed out.
            enableTooBarItem(designer.IsCommandEnabled(
                IBMVSDesignerManager.IBMVSDesignerCommonEnum.SHOW_SQL), 
                designer.IsCommandValid(IBMVSDesignerManager.IBMVSDesignerCommonEnum.SHOW_SQL), 
                m_showScript, designer);
           
        }
      

        /// <summary> Creates the IBM Designer VS Toolbar </summary>
        /// <returns>The toolbar created</returns>
        internal static CommandBar SetUpTheDesignerToolBar()
        {
            try
            {
                // createTheDesignerToolBar has no body, so m_designerToolBar stays as it was and
                // this method can return null.
                if (m_designerToolBar == null)
                    createTheDesignerToolBar();
               
                // Each call replaces the shared show-script item, and the previous item's button
                // is not deleted here.
                m_showScript = new IBMVSShowScriptToolBarItem();
          
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                // On failure the shared toolbar reference is cleared, so later button creation
                // returns null.
                m_designerToolBar = null;
            }

            return m_designerToolBar;
        }
      
       
        /// <summary> Simply a convenient way to create all toolbar buttons </summary>
        private static CommandBarButton createAToolBarButton(string caption, Image img, 
            _CommandBarButtonEvents_ClickEventHandler clickHandler, MsoControlType btnType)
        {
            // If not in VS world, or toolbar doesn't exist, return null and nothing happens
            if (IBMVSDesignerImp.m_applicationObject == null)
                return null;

            if (m_designerToolBar == null)
                return null;

            // Use default image if one was not provided
            if (img == null)
                img = IBMVSDesignerGraphics.GetDefaultAllPurposeImage();

            CommandBar cb = m_designerToolBar;
            object targetParam = System.Reflection.Missing.Value;
            try
            {
                //note: keeping this as local variable not sure why...
                CommandBarButton cbb = (CommandBarButton)cb.Controls.Add(btnType, targetParam, targetParam, targetParam, targetParam);
                cbb.Caption = caption;
                if (img != null)
                {
                    // The face image is passed through the system clipboard because PasteFace
                    // reads from it, so this replaces whatever the user had copied.
                    Clipboard.SetDataObject(img, true);
                }
                cbb.PasteFace();
                cbb.Visible = true;
                cbb.Enabled = true;
                // Click is the only link from the VS button back to the handler; a handler that is
                // not attached here never fires.
                cbb.Click += clickHandler;

                return cbb;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary> Makes the item's button on the IBM Designer toolbar; the button's clicks go to
        /// the item </summary>
        internal void Initialize(IBMVSDesignerToolBarItem toolBarItem)
        {
            m_designerToolBarItem = toolBarItem;
            m_parentDesigner = toolBarItem.ParentDesigner == null ? null : toolBarItem.ParentDesigner.m_designer;
            m_cmdBarButton = createAToolBarButton(toolBarItem.ToolBarItemLabel, toolBarItem.ToolBarItemImage,
                new _CommandBarButtonEvents_ClickEventHandler(toolBarItem_Click), MsoControlType.msoControlButton);
            SetToolBarToolTip(toolBarItem.ToolBarItemToolTip);
        }

        private void OnMenuItem_Click(CommandBarButton barButton, ref bool someBool)
        {
            MessageBox.Show("Test");
        }

        /// <summary>
        /// Forwards the VS button click to the managed OnClick event; nothing happens when there
        /// are no subscribers.
        /// </summary>
        private void toolBarItem_Click(CommandBarButton barButton, ref bool someBool)
        {
            if (OnClick != null) 
                OnClick();
        }
        
        internal void SetToolBarToolTip(string toolTip)
        {
            try
            {
                if (m_cmdBarButton == null)
                    return;
                m_cmdBarButton.TooltipText = toolTip;
            }
            catch (Exception)
            {
            }
        }

        internal void Delete()
        {
            try
            {
                if (m_cmdBarButton != null)
                {
                    m_cmdBarButton.Delete(null);
                }

            }
            catch (Exception)
            {
            }
        }

        // JAZZ 70410
        ///<Summary> Moved temporary toolbars here </Summary>
        public static void TempToolbarEnabled(IBMVSDesigner des,string caption, bool enabled)
        {
            caption = caption.Replace("&", "");
            foreach (System.Windows.Forms.ToolBar toolbar in des.ListOfTemporaryToolBars)
            {
                for (int counter = 0; counter < toolbar.Buttons.Count; counter++)
                {
                    // The Tag of each managed button is expected to hold the two paired
                    // CommandBarButtons at positions 0 and 1; buttons without an object[] tag are
                    // skipped.
                    object[] specObject = (toolbar.Buttons[counter].Tag as object[]);
                    if (specObject != null)
                    {
                        CommandBarButton cCommandbutton1 = specObject[0] as CommandBarButton;
                        CommandBarButton cCommandButton2 = specObject[1] as CommandBarButton;
                        System.Windows.Forms.ToolBarButton mTempTB = toolbar.Buttons[counter];
                        if (cCommandbutton1.Caption.Replace("&", "").Equals(caption))
                        {
                            mTempTB.Enabled = enabled;
                            cCommandbutton1.Enabled = enabled;
                            cCommandButton2.Enabled = enabled;
                            // Only the first match across all temporary toolbars is changed.
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// COM failures while setting the state are swallowed, so a button that has already been
        /// removed does not raise an error.
        /// </summary>
        internal void Enabled(bool enable)
        {
            try
            {
                if (m_cmdBarButton != null)
                    m_cmdBarButton.Enabled = enable;

            }
            catch (Exception)
            {
            }
        }

        internal void Visible(bool visible)
        {
            try
            {
                if (m_cmdBarButton != null)
                    m_cmdBarButton.Visible = visible;
            }
            catch (Exception)
            {
            }
        }
    }
}
