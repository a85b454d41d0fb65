/*
 * Fills a summary page with the user's project choice taken from the inherited radio buttons, and
 * lets callers that are not widgets run the inherited child initialization. UpdateSummary adds a
 * selection row first, then a project-name row unless the no-project option is checked.
 */
using System.Windows.Forms;

namespace IBM.Data.Tools.db2vcmui.gui
{
    public class IBMVSDB2SelectProjWidget : IBM.Data.Tools.GUI.Designers.IBMVSSelectProjWidget
    {
        public IBMVSDB2SelectProjWidget() : base ()
        {
        }

        public override void UpdateSummary(IBM.Data.Tools.GUI.Designers.IBMVSWidgetCore summaryWidget)
        {
            IBMVSSummaryPageWidget summaryWidgetClone = summaryWidget as IBMVSSummaryPageWidget;

            // Any other widget type, or null, gets no rows.
            if (summaryWidgetClone == null)
            {
                return;
            }
            
            if (base.existingProjRadioBtn.Checked)
            {
                summaryWidgetClone.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTION"),
                                                       IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTION_EXISTINGPROJECT"));
            }
            else if (base.newProjRadioBtn.Checked)
            {
                summaryWidgetClone.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTION"),
                                                       IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTION_NEWPROJECT"));
            }
            else
            {
                // Reached whenever neither the existing nor the new project button is checked, so
                // it does not test noProjRadioBtn itself.
                summaryWidgetClone.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTION"),
                                                       IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTION_NOPROJECT"));
            }
            
           // Tested apart from the chain above, so if no button is checked at all, both the
           // no-project row and the name row are added.
           if (!base.noProjRadioBtn.Checked)
           {
               summaryWidgetClone.PopulateTheListView(IBM.Data.Tools.Utilities.Common.CNLS.loadString("USER_SELECTED_FILE"),
                                                      base.GetDB2ProjectName());
           }
        }
        

        public void NonWidgetCallerInitializer(Control parent)
        {
            // Delegates straight to the inherited initializer, and parent is not passed on.
            base._childInitializer();
            return;
        }
    }
}
