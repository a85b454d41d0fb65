using System;
using System.Drawing;
using Microsoft.VisualStudio.CommandBars;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    /// <summary> Toolbar item that shows the script of the active script designer </summary>
    [Guid("7362FF68-6DC7-4667-8022-5F046541FB0E")]    
    public class IBMVSShowScriptToolBarItem : IBMVSDesignerToolBarItem
    {
        /// <summary> Default constructor </summary>
        public IBMVSShowScriptToolBarItem()
            : base()
        { 
        }

        /// <summary> Special constructor to allow managed implementation (via plugin) to change graphic icons </summary>
        public IBMVSShowScriptToolBarItem(System.Drawing.Image toolbarItemImage
            , string toolBarItemLabel, string itemToolTip, IBMVSDesigner parentDesigner)
            : base(toolbarItemImage, toolBarItemLabel, itemToolTip, parentDesigner)
        { 
        }

        /// <summary> Implement the base-class virtual abstraction by stating that this toolbar item
        /// really does use that approach</summary>
        protected override void InitializeToolBarItemCosmeticProperties()
        {
            ToolBarItemImage = IBMVSDesignerGraphics.GetShowScripttImage();
            ToolBarItemLabel = CNLS.loadString("TOOLBAR_SHOW_SCRIPT_CMD");
            ToolBarItemToolTip = CNLS.loadString("TOOLBAR_SHOW_TOOL_TIP");
        }

        /// <summary> Push the click onto the "parting designer" object and let it handle the opening 
        /// of a source viewer </summary>
        protected override void OnClick(IBMVSToolBarItemEventArgs args)
        {
            // Acts on the active designer at click time, not on ParentDesigner; a non-script
            // designer ignores the click.
            IBMVSScriptDesigner des = (IBMVSDesignerManager.CurrentActiveDesigner as IBMVSScriptDesigner);
            if (des != null)
                des.ShowScript();
        }
    }
}
