//////////////////////////////////////////////////////////////////////////////
//
//    UIPropertyBase.cs
//
////////////////////////////////////////////////////////////////////////////////


namespace IBM.Data.Tools.Property
{
  using System;
  using System.ComponentModel;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing.Design;
  using System.Data;
  using IBM.Data.Tools.BravoZa;
  using System.Windows.Forms;
  using IBM.Data.Tools.Utilities.Common;

  /// <summary>
  /// Property descriptor that localizes category, name and description.
  /// </summary>
  public class UIPropertyBase : PropertyDescriptor
  {
    #region Attribute Declarations

    /// <summary>
    /// Descriptor being wrapped; values, type, name, reset and the fallback read-only state all
    /// come from it unchanged.
    /// </summary>
    private PropertyDescriptor basePropertyDescriptor;
    /// <summary>
    /// Owner whose PropertyCommands collection IsReadOnly consults by property name.
    /// </summary>
    private UIPropertyClass instance;

    /// <summary>
    /// Holds the last result of Category or DisplayName. Both getters write here, so the
    /// DisplayName short-cut compares against whichever of the two ran last.
    /// </summary>
    private String localizedName         = "";
    /// <summary>
    /// Last Description result; it starts empty, so the first call always tries a lookup.
    /// </summary>
    private String localizedDescription  = "";

    #endregion

    #region Constructors

    /// <summary>
    /// base(basePropertyDescriptor) copies the wrapped descriptor's name and attributes. A null
    /// instance or descriptor throws an ArgumentException whose message is just the class name.
    /// </summary>
    public UIPropertyBase(UIPropertyClass instance, 
      PropertyDescriptor basePropertyDescriptor) : 
                                         base(basePropertyDescriptor)
    {
      if ( instance == null || basePropertyDescriptor == null ) 
        throw new ArgumentException("UIPropertyBase");

      this.instance = instance;
      this.basePropertyDescriptor = basePropertyDescriptor;
    }

    #endregion

    #region Overrides of PropertyDescriptor

    public override bool CanResetValue(object component)
    {
      return basePropertyDescriptor.CanResetValue(component);
    }

    /// <summary>
    /// Empty virtual hook taking an ICore object; nothing happens here.
    /// </summary>
    public virtual void EnableDisableProperties(ICore obj)
    {
    }

    public override Type ComponentType 
	{
      get 
	  {
        return basePropertyDescriptor.ComponentType;
      }
    }

    /// <summary>
    /// Looks up the category on every call, with no short-cut. For example, if
    /// loadString("TRIG_VIEW_GENERAL") yields "UnknownID" or "", the grid shows the raw key
    /// TRIG_VIEW_GENERAL.
    /// </summary>
    public override string Category 
    {
      get 
      { 
        string resxKey = "";
        String translatedCategory 
          = null;

          // resxKey is still empty here, so the key used is always the wrapped descriptor's
          // Category.
          if ( resxKey.Length == 0 )
          {
            resxKey = basePropertyDescriptor.Category;
          }
          try
          {
            translatedCategory
              = IBM.Data.Tools.Utilities.Common.CNLS.loadString(resxKey);
            // If loadString returns null, this Equals call throws, the empty catch swallows it,
            // and translatedCategory stays null, giving the same fallback.
            if ( translatedCategory.Equals("UnknownID"))
            {
              translatedCategory = null;
            }

            if ( translatedCategory == "" )
            {
              // CNLS.LoadString returns 0 length string when can't find resource
              translatedCategory = null;
            }
          }
          catch ( Exception ) 
          {
          }

          localizedName    = translatedCategory != null ? 
                          translatedCategory : basePropertyDescriptor.Category;
        return localizedName;

      }
    }

    public override string DisplayName 
    {
      get 
      {
        // If the previous result stored in localizedName equals the raw key, that is, an earlier
        // lookup fell back, the key is returned without another lookup.
        if ( localizedName.Equals(basePropertyDescriptor.DisplayName) )
        {
          return basePropertyDescriptor.DisplayName;
        }

        string resxKey = "";
        String translatedPropName 
          = null;

        if ( resxKey.Length == 0 )
        {
          resxKey = basePropertyDescriptor.DisplayName;
        }
        try
        {
          translatedPropName
            = IBM.Data.Tools.Utilities.Common.CNLS.loadString(resxKey);
          if ( translatedPropName.Equals("UnknownID") )
          {
            translatedPropName = null;
          }

          if ( translatedPropName == "" )
          {
            // CNLS.LoadString returns 0 length string when can't find resource
            translatedPropName = null;
          }
        }
        catch ( Exception ) 
        {
        }

        // A successful translation is not equal to the key, so the next call repeats the lookup.
        localizedName    = translatedPropName != null ? 
                          translatedPropName : basePropertyDescriptor.DisplayName;
        return localizedName;
      }
    }

    public override string Description 
    {
      get 
      { 
        // Skips the lookup once a previous call has fallen back to the raw description; successful
        // translations are looked up again on each call.
        if ( localizedDescription.Equals(basePropertyDescriptor.Description) )
        {
          return basePropertyDescriptor.Description;
        }

        string resxKey = "";
        String translatedPropDesc 
          = null;

        if ( resxKey.Length == 0 )
        {
          resxKey = basePropertyDescriptor.Description;
        }
        try
        {
          translatedPropDesc
            = IBM.Data.Tools.Utilities.Common.CNLS.loadString(resxKey);
          if (translatedPropDesc.Equals("UnknownID"))
          {
            translatedPropDesc = null;
          }

          if ( translatedPropDesc == "" )
          {
            // CNLS.LoadString returns 0 length string when can't find resource
            translatedPropDesc = null;
          }
        }
        catch ( Exception ) 
        {
        }

        localizedDescription 
          = translatedPropDesc != null ? 
                          translatedPropDesc : basePropertyDescriptor.Description;
        return localizedDescription;

      }
    }

    public override object GetValue(object component)
    {
      return basePropertyDescriptor.GetValue(component);
    }

    public override bool IsReadOnly 
    {
      get 
      { 
        // A PropertyCommand registered under this property's Name overrides the ReadOnly attribute
        // either way. For example, a command built as ("Definer", true, false) makes Definer
        // editable despite ReadOnly(true). Without a command, the wrapped descriptor decides.
        PropertyCommand pc = instance.PropertyCommands[this.Name];
        if (pc != null)
        {
          return pc.ReadOnly;
        }
        return basePropertyDescriptor.IsReadOnly;
      }
    }

    public override string Name 
    {
      get { return basePropertyDescriptor.Name; }
    }

    public override Type PropertyType 
    {
      get
      {
       return basePropertyDescriptor.PropertyType; 
      }
    }

    public override void ResetValue(object component)
    {
      basePropertyDescriptor.ResetValue(component);
    }

    /// <summary>
    /// Returns true for every property and component, regardless of the current value.
    /// </summary>
    public override bool ShouldSerializeValue(object component)
    {
      return true;
    }

    public override void SetValue(object component, object value)
    {
      basePropertyDescriptor.SetValue(component, value);
    }

    #endregion
  }

  /// <summary>
  /// Per-property visibility and read-only switch, looked up by Name; with no arguments a command
  /// is named "Property Command", is visible and is not read-only.
  /// </summary>
  [TypeConverter(typeof(PropertyCommandConverter))]
  public class PropertyCommand
  {

    [Category("Visibility")]
    public bool ReadOnly
    {
      get
      {
        return _ReadOnly;
      }
      set
      {
        this._ReadOnly = value;
      }
    }

    [Category("Visibility")]
    public bool Visible
    {
      get
      {
        return _Visible;
      }
      set
      {
        this._Visible = value;
      }
    }

    /// <summary>
    /// Has no setter, so a command's name is fixed by its constructor.
    /// </summary>
    [Category("Property Name")]
    public string Name
    {
      get
      {
        return _Name;
      }
    }

    private bool _Visible = true;

    private string _Name = "Property Command";

    private bool _ReadOnly;

    public PropertyCommand()
    {
    }

    public PropertyCommand(string Name)
    {
      this._Name = Name;
    }

    public PropertyCommand(string Name, bool Visible, bool ReadOnly)
    {
      this._Name = Name;
      this._Visible = Visible;
      this._ReadOnly = ReadOnly;
    }

    /// <summary>
    /// The name is the text shown for the command.
    /// </summary>
    public override string ToString()
    {
      return this.Name;
    }

  }

  /// <summary>
  /// Per-category visibility switch; it defaults to the name "Category Command" and is visible.
  /// </summary>
  [TypeConverter(typeof(CategoryCommandConverter))]
  public class CategoryCommand
  {

    [Category("Visibility")]
    public bool Visible
    {
      get
      {
        return this._Visible;
      }
      set
      {
        this._Visible = value;
      }
    }

    [Category("Category Name")]
    public string Name
    {
      get
      {
        return this._Name;
      }
    }

    private string _Name = "Category Command";

    private bool _Visible = true;

    public CategoryCommand()
    {
    }

    public CategoryCommand(string Name)
    {
      this._Name = Name;
    }

    public CategoryCommand(string Name, bool Visible)
    {
      this._Name = Name;
      this._Visible = Visible;
    }

    public override string ToString()
    {
      return this.Name;
    }
  }

  /// <summary>
  /// Ordered list of PropertyCommand objects. Any name lookup re-sorts the list with
  /// CommandComparer, so positions shift.
  /// </summary>
  public class PropertyCommands : CollectionBase
  {

    private CommandComparer _ComComp;

    /// <summary>
    /// Created on first use and then reused for every sort and search.
    /// </summary>
    public CommandComparer ComComp
    {
      get
      {
        if ((this._ComComp == null))
        {
          this._ComComp = new CommandComparer();
        }
        return this._ComComp;
      }
    }

    /// <summary>
    /// The returned index is the position before any later sort, so it can go stale after the next
    /// name lookup.
    /// </summary>
    public int Add(PropertyCommand pc)
    {
      return InnerList.Add(pc);
    }

    public void AddRange(PropertyCommand[] pcs)
    {
      InnerList.AddRange(pcs);
    }

    /// <summary>
    /// PropertyCommand does not override Equals, so Remove and Contains(PropertyCommand) match by
    /// reference, not by name.
    /// </summary>
    public void Remove(PropertyCommand pc)
    {
      InnerList.Remove(pc);
    }

    public void RemoveAt(int index)
    {
      InnerList.RemoveAt(index);
    }

    public void Sort()
    {
      InnerList.Sort(ComComp);
    }

    public bool Contains(PropertyCommand pc)
    {
      return InnerList.Contains(pc);
    }

    /// <summary>
    /// Goes through the string indexer, so it also re-sorts the list.
    /// </summary>
    public bool Contains(string Name)
    {
      return !((this[Name] == null));
    }

    public PropertyCommand this[string Name]
    {
      get
      {
        // Sorts before every search, because BinarySearch needs sorted order. The comparer is
        // given the string name to compare against stored commands.
        InnerList.Sort(ComComp);
        int i = InnerList.BinarySearch(Name, ComComp);
        // BinarySearch returns a negative value when there is no match, including on an empty
        // list, which yields null. With duplicate names, any one of the matches may be returned.
        if ((i > -1))
        {
          return ((PropertyCommand)(InnerList[i]));
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Also sorts first, so the returned index refers to the newly sorted order.
    /// </summary>
    public int BinarySearch(PropertyCommand value)
    {
      InnerList.Sort(ComComp);
      return InnerList.BinarySearch(value, ComComp);
    }

    /// <summary>
    /// Indexes the current order, which the last sort may have changed since the item was added.
    /// </summary>
    public PropertyCommand this[int index]
    {
      get
      {
        return ((PropertyCommand)(InnerList[index]));
      }
      set
      {
        InnerList[index] = value;
      }
    }

  }
}
