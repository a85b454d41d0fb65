//////////////////////////////////////////////////////////////////////////////
//
//    PrimaryKeyProperties.cs
//
// This file defines the methods to populate the Propert menu of the tree nodes
// for primary keys.
//
////////////////////////////////////////////////////////////////////////////////

namespace IBM.Data.Tools.Property
{
  using System.ComponentModel;
  using System.Collections;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using IBM.Data.Tools.BravoZa;
  using System.Data.SqlClient;
  using IBM.Data.Tools.Utilities;
  using IBM.Data.Tools.Utilities.Common;

  /// <summary>
  /// Wraps a primary key for the property grid; the members are virtual stubs that subclasses fill
  /// in.
  /// </summary>
  public class PrimaryKeyProperties : TableKeyProperties
  {
    #region Constructors 
    public PrimaryKeyProperties() { ; }
    /// <summary>
    /// The key argument is dropped, so ContainedObject stays null.
    /// </summary>
    public PrimaryKeyProperties(IPrimaryKey key) { ;}
    #endregion Constructors 

    #region Properties 
    /// <summary>
    /// The object inside the wrappper.
    /// </summary>
    [Browsable(false)]
    public virtual IPrimaryKey ContainedObject
    {
      // Null here, so callers must check it before they use the key.
      get { return null; }
      set {;}
    }

    /// <summary>
    /// The name of the object inside the wrapper.
    /// </summary>
    [DisplayName("KEYS_LIST_NAME"),
     Description("KEYS_LIST_NAME_Desc"),
     Category ("KEYS_LIST_GENERAL"),
     Editor(typeof(string), typeof(string))]
    public virtual string Name
    {
      get { return null; }
      // The name cannot be changed: input is ignored.
      set { ;} // Cannot change the name
    }
    /// <summary>
    /// Is the primary key constraint unique or not on the specified columns?
    /// </summary>
    [DisplayName("KEYS_LIST_IS_UNIQUE"),
    Description("KEYS_LIST_IS_UNIQUE_Desc"),
    Category("KEYS_LIST_PKEY_SPECS"),
    TypeConverter(typeof(bool)),
    Browsable(false)]
    public virtual bool IsUnique
    {
      get { return false; }
      set
      {
        ;
      }
    }
    /// <summary>
    /// The columns of the primary key.
    /// </summary>
    [DisplayName("KEYS_LIST_COLUMNS"),
    Description("KEYS_LIST_COLUMNS_Desc"),
    Category ("KEYS_LIST_GENERAL"),
    Editor(typeof(string), typeof(string)),
    Browsable(false),
    ReadOnly(true)]
    public virtual SortedList Columns
    {
      // Hidden and read-only; yields null at this level.
      get { return null; }
      set
      {
        ;
      }
    }
    #endregion Properties 

    #region Methods 

    /// <summary>
    /// Handle the categories of the property names.
    /// </summary>
    public virtual void AddPropertyCommands()
    {
      // Calls the subclass hook; the base adds no property commands.
      AddSubClassPropertyCommands();
    }

    protected virtual void AddSubClassPropertyCommands()
    {

    }

    #endregion Methods

  }

}
