/*
 * Forwards the three combo box notifications to the DB2ColumnGridWidget given through SetDGWidget,
 * so the widget can refill the shared drop-down choices and raise its own events. Until a widget
 * is set, each override does nothing.
 */
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Widgets
{
   /// <summary>
   /// How we catch a combobox listener...
   /// </summary>
   public class DB2WidgetDataGridComboBoxListener : DB2DataGridComboBoxListener
   {
     /// <summary>
     /// Stays null until SetDGWidget is called; the widget's _initialize sets it right after
     /// creating this listener.
     /// </summary>
     public DB2ColumnGridWidget m_dgWidget;

     public void SetDGWidget(DB2ColumnGridWidget dgWidget)
     {
       m_dgWidget = dgWidget;
     }

     public DB2WidgetDataGridComboBoxListener()
     {
     }

     public override bool BeforeComboBoxIsDisplayed(int rowNum)
     {
       if (m_dgWidget != null)
       {
         // The widget's result is not passed on; this override returns true in every case.
         m_dgWidget.BeforeComboBoxIsDisplayed(rowNum);
       }
       return (true);
     }

     public override void AfterComboBoxIsDisplayed(object selectedValue, int rowNum)
     {
       if (m_dgWidget != null)
       {
         m_dgWidget.AfterComboBoxIsDisplayed (selectedValue, rowNum);
       }
     }

     public override void OnComboBoxValueHasChanged (object selectedValue, int rowNum)
     {
       if (m_dgWidget != null)
       {
         m_dgWidget.OnComboBoxValueHasChanged(selectedValue, rowNum);
       }
     }
   }
}
