/*
 * Gives a do-nothing base for combo box notifications: subclasses override the three virtual
 * methods, and unless overridden BeforeComboBoxIsDisplayed returns false while the other two
 * ignore their arguments.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
   /// <summary>
   /// Receives the notifications of a DB2DataGridComboBox.
   /// </summary>
   public class DB2DataGridComboBoxListener
   {
     public DB2DataGridComboBoxListener()
     {
     }

     public virtual bool BeforeComboBoxIsDisplayed(int rowNum)
     {
       return (false);
     }

     public virtual void AfterComboBoxIsDisplayed(object selectedValue, int rowNum)
     {
     }

     public virtual void OnComboBoxValueHasChanged(object selectedValue, int rowNum)
     {
     }
   }
}
