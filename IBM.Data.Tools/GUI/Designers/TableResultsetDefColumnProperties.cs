/*
 * Holds the editable settings of one result-set column for a property grid: name, data type,
 * length, nullability, precision and scale. Each setting is a plain field behind a get/set
 * property, and the setters store values without any checks. DataType names PropertyCombo as its
 * editor. QueryListBox builds its list from the shared static dTypes, so whatever is in dTypes at
 * call time is what it offers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;

using Microsoft.VisualStudio.Shell.Interop;


using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.GUI.Designers
{
   public class TableResultsetDefColumnProperties:IBM.Data.Tools.Property.UIPropertyClass
   { 
      /// <summary>
      /// A new column starts as VARCHAR of length 256, not nullable, with precision and scale "0".
      /// The DefaultValue of "VARCHAR" on DataType matches this starting value.
      /// </summary>
      protected string    m_DataType = "VARCHAR";
      protected int       m_Length = 256;
      protected bool         m_IsNullable = false;
      protected string m_Name = "";
      /// <summary>
      /// Precision and scale are kept as strings, so any text is accepted and no numeric range is
      /// enforced.
      /// </summary>
      protected string m_Percision = "0";
      protected string m_Scale = "0";
      protected bool m_BitData = false;
      /// <summary>
      /// Static, so every instance shares one list. It starts empty, and QueryListBox returns an
      /// empty ListBox until something adds entries.
      /// </summary>
      public static List<string> dTypes = new List<string>();

      [System.ComponentModel.DisplayName("RESULTSET_DEF_COL_LENGTH")]
      [System.ComponentModel.Description("RESULTSET_DEF_COL_LENGTH_DESC")]
      public int Length
      {
         get 
         { 
            return m_Length;
         }
         set
         {
            // Any int is stored, including zero or negative values.
            m_Length = value;
         }
      }

      [System.ComponentModel.DisplayName("RESULTSET_DEF_COL_ISNULL"), System.ComponentModel.Description("RESULTSET_DEF_COL_ISNULL_DESC")]
      [DefaultValue(false)]
      public bool IsNullable
      {
         get 
         { 
            return m_IsNullable;
         }
         set
         {
            m_IsNullable = value;
         }
      }

      [System.ComponentModel.DisplayName("RESULTSET_DEF_COL_DATATYPE"), System.ComponentModel.Description("RESULTSET_DEF_COL_DATATYPE_DESC")]
      [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
      [DefaultValueAttribute("VARCHAR")]
      public string DataType
      {
         get 
         { 
            return m_DataType;
         }
         set
         {
            m_DataType = value;
         }
      }

      [System.ComponentModel.DisplayName("RESULTSET_DEF_COLNAME"), System.ComponentModel.Description("RESULTSET_DEF_COLNAME_DESC")]
      public string Name
      {
         get
         {
            return m_Name;
         }
         set
         {
            m_Name = value;
         }
      }

      [System.ComponentModel.DisplayName("RESULTSET_DEF_COLPERC"), System.ComponentModel.Description("RESULTSET_DEF_COLPERC_DESC")]
      public string Percision
      {
         get
         {
            return m_Percision;
         }
         set
         {
            m_Percision = value;
         }
      }

      [System.ComponentModel.DisplayName("RESULTSET_DEF_COLSCALE"), System.ComponentModel.Description("RESULTSET_DEF_COLSCALE_DESC")]
      public string Scale
      {
         get
         {
            return m_Scale;
         }
         set
         {
            m_Scale = value;
         }
      }


      /// <summary>
      /// Creates a new ListBox on every call and copies dTypes into it in list order, keeping any
      /// duplicates.
      /// </summary>
      public ListBox QueryListBox(string whichProp)
      {
         ListBox l = new ListBox();

         for (int i = 0; i < dTypes.Count; ++i)
         {
            l.Items.Add(dTypes[i]);
         }
         return l;
      }
   }
}
