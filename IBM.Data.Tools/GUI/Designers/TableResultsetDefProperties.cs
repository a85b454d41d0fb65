/*
 * Holds the name of a result-set definition for a property grid. ReadOnly(true) stops the grid
 * from editing the name, but code can still change it through the setter.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Resources;


namespace IBM.Data.Tools.GUI.Designers
{
   public class TableResultsetDefProperties:IBM.Data.Tools.Property.UIPropertyClass
   {    
      /// <summary>
      /// Null until Name is set.
      /// </summary>
      protected string    m_Result_Name;

      [System.ComponentModel.DisplayName("RESULTSET_DEF_NAME"), System.ComponentModel.Description("RESULTSET_DEF_NAME_DESC")]
      [ReadOnly(true)]
      public string Name
      {
         get 
         { 
            return m_Result_Name;
         }
         set
         {
            m_Result_Name = value;
         }
      }
   }
}
