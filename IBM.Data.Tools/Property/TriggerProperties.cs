////////////////////////////////////////////////////////////////////////////
////// TriggerProperties.cs
/////////////////////////////////////////////////////////////////////////


namespace IBM.Data.Tools.Property
{
  using System;
  using System.ComponentModel;
  using System.Data.Odbc;
  using System.Drawing.Design;
  using System.Data.SqlTypes;
  using System.Windows.Forms;
  using IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Utilities.Common;

  /// <summary>
  /// Exposes a trigger's attributes to a property grid. Each property's DisplayName, Description
  /// and Category strings are resource keys, which UIPropertyBase turns into text through
  /// CNLS.loadString, keeping the key itself when no translation is found. Here every getter
  /// returns a fixed default (null, false, 0 or DateTime.MinValue) and every setter discards its
  /// value, so any real value must come from an override of these virtual members.
  /// </summary>
  public class TriggerProperties : UIPropertyClass
  {
    #region Constructors
    /// <summary>
    /// Keeps no state; every property still answers with its default.
    /// </summary>
    public TriggerProperties()
    {
    }

    /// <summary>
    /// The trigger argument is not stored, so ContainedObject keeps returning null unless a
    /// subclass overrides it.
    /// </summary>
    public TriggerProperties(ITrigger trigger)
    {
    }
    #endregion Constructors

    #region Properties

    /// <summary>
    /// The object contained within the wrapper.
    /// </summary>
    [Browsable(false)]
    public virtual ITrigger ContainedObject
    {
      // Browsable(false) keeps the wrapped trigger out of the grid even when an override returns
      // one.
      get { return null; }
      set
      {
        ;
      }
    }

    // 
    // Properties for category - General
    //

    [DisplayName("TRIG_VIEW_TRIGGER_NAME"),
     Description("TRIG_VIEW_TRIGGER_NAME_DESC"),
     Category("TRIG_VIEW_GENERAL"),
     Editor(typeof(string), typeof(string))]
    public virtual string Name
    {
      // An assigned name is dropped, so reading Name straight back still gives null.
      get { return null; }
      set
      {
      }
    }

    /// <summary>
    /// Unlike the four trigger settings below, which attach PropertyList through TypeConverter, the
    /// schema attaches it as its UITypeEditor.
    /// </summary>
    [DisplayName("TRIG_VIEW_SCHEMA_NAME"),
     Description("TRIG_VIEW_SCHEMA_NAME_DESC"),
     Category ("TRIG_VIEW_GENERAL"),
     Editor(typeof(PropertyList), typeof(UITypeEditor))]
    public virtual string SchemaName
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// The time at which the trigger fires.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_TIME"),
    Description("TRIG_VIEW_TRIGGER_TIME_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    TypeConverter(typeof(PropertyList))]
    public virtual string TriggerTime
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// The event that fires the trigger.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_EVENT"),
    Description("TRIG_VIEW_TRIGGER_EVENT_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    TypeConverter(typeof(PropertyList))]
    public virtual string TriggerEvent
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// How often the trigger fires.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_FREQUENCY"),
    Description("TRIG_VIEW_TRIGGER_FREQUENCY_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    TypeConverter(typeof(PropertyList))]
    public virtual string TriggerFrequency
    {
      // Same pattern as TriggerTime and TriggerEvent: a PropertyList converter supplies the grid's
      // text handling, while the value itself stays null here.
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// The mode of the trigger.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_MODE"),
    Description("TRIG_VIEW_TRIGGER_MODE_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    TypeConverter(typeof(PropertyList))]
    public virtual string TriggerMode
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Grouped under TRIG_VIEW_GENERAL with the name and timing settings; the four row and table
    /// references below use TRIG_VIEW_REFERENCE instead.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_COMMENT"),
    Description("TRIG_VIEW_TRIGGER_COMMENT_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    Editor(typeof(string), typeof(string))]
    public virtual string Comment
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Old and new row references and old and new table references form their own grid category,
    /// each edited as plain text.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_OLD_ROW"),
    Description("TRIG_VIEW_TRIGGER_OLD_ROW_DESC"),
    Category("TRIG_VIEW_REFERENCE"),
    Editor(typeof(string), typeof(string))]
    public virtual string OldRowRef
    {
      get { return null; }
      set
      {
        ;
      }
    }

    [DisplayName("TRIG_VIEW_TRIGGER_NEW_ROW"),
    Description("TRIG_VIEW_TRIGGER_NEW_ROW_DESC"),
    Category("TRIG_VIEW_REFERENCE"),
    Editor(typeof(string), typeof(string))]
    public virtual string NewRowRef
    {
      get { return null; }
      set
      {
        ;
      }
    }

    [DisplayName("TRIG_VIEW_TRIGGER_OLD_TABLE"),
    Description("TRIG_VIEW_TRIGGER_OLD_TABLE_DESC"),
    Category("TRIG_VIEW_REFERENCE"),
    Editor(typeof(string), typeof(string))]
    public virtual string OldTableRef
    {
      get { return null; }
      set
      {
        ;
      }
    }

    [DisplayName("TRIG_VIEW_TRIGGER_NEW_TABLE"),
    Description("TRIG_VIEW_TRIGGER_NEW_TABLE_DESC"),
    Category("TRIG_VIEW_REFERENCE"),
    Editor(typeof(string), typeof(string))]
    public virtual string NewTableRef
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// The time the trigger was created.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_CREATE_TIME"),
    Description("TRIG_VIEW_TRIGGER_CREATE_TIME_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    ReadOnly(true),
    Editor(typeof(DateTime), typeof(DateTime))]
    public virtual DateTime CreationTime
    {
      // Convert.ToDateTime on a null string returns DateTime.MinValue instead of throwing, so the
      // grid shows that minimum date. ReadOnly(true) blocks editing unless a PropertyCommand with
      // the same name sets ReadOnly to false, since UIPropertyBase.IsReadOnly checks commands
      // first.
      get { return Convert.ToDateTime((string)null); }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Read-only by attribute like CreationTime, under the same PropertyCommand rule.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_DEFINER"),
    Description("TRIG_VIEW_TRIGGER_DEFINER_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    ReadOnly(true),
    Editor(typeof(string), typeof(string))]
    public virtual string Definer
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Also read-only by attribute; the attribute order differs but has no effect.
    /// </summary>
    [DisplayName("TRIG_VIEW_TRIGGER_QUALIFIER"),
    Description("TRIG_VIEW_TRIGGER_QUALIFIER_DESC"),
    Category("TRIG_VIEW_GENERAL"),
    Editor(typeof(string), typeof(string)),
    ReadOnly(true)]
    public virtual string Qualifier
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// The Browsable(false) members from here on never appear in the grid and reach only code that
    /// reads them directly; each still returns its type's default.
    /// </summary>
    [Browsable(false)]
    public virtual bool ColumnsSectionVisible
    {
      get { return false; }
      set
      {
        ;
      }
    }

    [Browsable(false)]
    public virtual bool SQLEditorReadOnly
    {
      get { return false; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Returns null, so callers must check before using the ListBox.
    /// </summary>
    [Browsable(false)]
    public virtual ListBox SchemaList
    {
      get { return null; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Returns 0 for every trigger until overridden.
    /// </summary>
    [Browsable(false)]
    public virtual int TriggerSeq
    {
      get { return 0; }
      set
      {
        ;
      }
    }

    [Browsable(false)]
    public virtual bool NameInGridReadOnly
    {
      get { return false; }
      set
      {
        ;
      }
    }

    #endregion Properties

    #region Method Routines


    #region QueryListBox
    /// <summary>
    /// This method is needed in cases if the Use drops down from a list happens
    /// to be a hook to cascade another button. In fact this is the only required
    /// API that a sub-class of this must support.
    /// </summary>
    /// <param name="whichProp">The name of the property whose DownArrow button 
    /// event was seen.
    /// </param>
    /// <returns>null unless overridden.</returns>
    public virtual Object QueryListBox(String whichProp)
    {
      // Unlike the column and key property classes, there is no CheckWithTheSubClass hook here, so
      // a subclass has to override this method itself to supply a list.
      return null;
    }
    #endregion QueryListBox

    #region SetDefaults
    /// <summary>
    /// The designer argument is ignored and the method returns at once.
    /// </summary>
    public virtual void SetDefaults(String designer)
    {
      return;
    }
    #endregion SetDefaults

    #region GetDataForGridRow
    /// <summary>
    /// Returns null, not an empty array, so a caller building a grid row has to handle null.
    /// </summary>
    public virtual object[] GetDataForGridRow()
    {
      return null;
    }
    #endregion GetDataForGridRow
    #endregion Method Routines
  } // End of class
}
