using System;
using Microsoft.VisualStudio.CommandBars;

using IBM.Data.Tools.Provider.Package.Common;
using System.Windows.Forms;
namespace IBM.Data.Tools.Utilities.Common
{
	public class ToolbarUtil
	{
		/// <summary>
		/// This is used to create a button in the IDE's command bar
		/// navigation area.
		/// It will
		/// 1) Create a button and add it into the command bar's controls, in the last place.
		/// 2) Set attributes of the control, including Icon/Caption, bring into VS.
		/// 3) Add a handler of Click event of the control.
		/// </summary>
		/// <param name="commandBar">The command bar you want to update.</param>
		/// <param name="caption">The titile is used to describe for the button.</param>
		/// <param name="img">The Image, use it for Button's image.</param>
		/// <param name="clickHandler">Your custom event procedure.</param>
		/// <returns>The created CommandBarButton</returns>
		public static CommandBarButton MakeANewButton(CommandBar commandBar, string caption, System.Drawing.Image img, _CommandBarButtonEvents_ClickEventHandler clickHandler)
		{
			// used for optional parameter in "add" method below
			Object oMissing = System.Reflection.Missing.Value;
			try
			{
				// Add a new button, not reserve id.
				CommandBarButton aNewCommandBarButton;
				// The omitted arguments take the Add defaults, which places the button at the end
				// of the bar.
				aNewCommandBarButton = (CommandBarButton)commandBar.Controls.Add(MsoControlType.msoControlButton, oMissing, oMissing, oMissing, oMissing);

				aNewCommandBarButton.Caption = caption;
				//Put command button image into clipboard.
				Clipboard.SetDataObject(img, true);
				// PasteFace takes the icon from the clipboard, so the image must be put there
				// first. Whatever the clipboard held before is replaced.
				aNewCommandBarButton.PasteFace();

				// related to the Click event of this commandbutton
				aNewCommandBarButton.Click += clickHandler;
				return aNewCommandBarButton;
			}
			catch (Exception)
			{
				VSServiceProvider.OutputManagerInst.AddMessage(CNLS.loadString("ErrorCreatingDB2DevelopmentToolbar"));
				// Any failure returns null, so callers must check for it. The message is reported
				// through OutputManagerInst.
				return null;
			}
		}
	}
}
