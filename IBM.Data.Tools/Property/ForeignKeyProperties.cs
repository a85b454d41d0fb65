//////////////////////////////////////////////////////////////////////////////
//
//    ForeignKeyProperties.cs
//
// This file defines the methods to populate the Propert menu of the tree nodes
// for foreign keys.
//
////////////////////////////////////////////////////////////////////////////////

namespace IBM.Data.Tools.Property
{
  using System;
  using System.ComponentModel;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing.Design;
  using System.Data.SqlClient;
  using System.Windows.Forms;
  using IBM.Data.Tools.Utilities;
  using IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Utilities.Common;

  /// <summary>
  /// Wraps a foreign key for the property grid; every member here is virtual so the grid sees
  /// whatever an override supplies.
  /// </summary>
  public class ForeignKeyProperties : TableKeyProperties
  {

    #region Constructors 
    /// <summary>
    /// Parameterless form lets the grid or a designer create the wrapper before any key is known.
    /// </summary>
    public ForeignKeyProperties() { ; }

    /// <summary>
    /// The key argument is not stored, so ContainedObject still returns null after this constructor
    /// runs.
    /// </summary>
    public ForeignKeyProperties( IForeignKey key)
    {

    }
    #endregion

    #region Public Methods 


    /// <summary>
    /// The object inside the wrappper.
    /// </summary>
    [Browsable(false)]
    public virtual IForeignKey ContainedObject
    {
      // Returns null here, so callers must handle a missing key unless a subclass overrides this.
      get { return null; }
      set
      {
        // Assignments are dropped; a subclass that holds the key must override both accessors.
        ;
      }
    }

    /// <summary>
    /// The name of the object inside the wrapper.
    /// </summary>
    [Description("KEYS_LIST_NAME_Desc"),
         Category("KEYS_LIST_GENERAL"),
    DisplayName("KEYS_LIST_NAME"),
    Editor(typeof(string), typeof(string))]
    public virtual string Name
    {
      // Null is shown as an empty cell in the grid.
      get { return null; }
      set
      {
        // The setter ignores input, so edits made in the grid are lost even though the property is
        // not marked read-only.
        ;
      } // Cannot change the name
    }

    /// <summary>
    /// The columns of the foreign key.
    /// </summary>
    [Description("KEYS_LIST_FKEY_COLUMNS_Desc"),
    Category("KEYS_LIST_GENERAL"),
    DisplayName("KEYS_LIST_FKEY_COLUMNS"),
    ReadOnly(true),
    Editor(typeof(string), typeof(string)),
    Browsable(false)]
    public virtual SortedList Columns
    {
      // Hidden from the grid by Browsable(false), but still readable in code, where it yields
      // null.
      get { return null; }
      set
      {  ;}
    }

#pragma warning disable 0618
    /// <summary>
    /// The name of the primary key that this foreign key references.
    /// </summary>
    [ReadOnly(true),
     Category("KEYS_LIST_GENERAL"),
     Editor(typeof(string), typeof(string)),
     DisplayName("KEYS_LIST_FKEY_EXTERNAL_PKEYS"),
     Description("KEYS_LIST_FKEY_EXTERNAL_PKEYS_Desc"),
     Browsable(false)]
    public virtual SortedList ExternalPrimaryKeys
    {
      // Null here, so callers that walk the referenced keys must test for it.
      get { return null; }
      set
      {
        ;
      }
    }
#pragma warning restore 0618
    /// <summary>
    /// The name of the table where the Foreign Key is created.
    /// </summary>
    [Description("KEYS_LIST_FKEY_BASE_TABLE_Desc"),
     DisplayName("KEYS_LIST_FKEY_BASE_TABLE"),
     Category("KEYS_LIST_FKEY_SPECS"),
     ReadOnly(true),
     Editor(typeof(string), typeof(string))]
    public virtual string ForeignKeyTableName
    {
      // Read-only in the grid, and the value is null at this level.
      get { return null; }
      set
      {
        ;
      }

    }
    /// <summary>
    /// The schema of the table where the Foreign Key is created.
    /// </summary>
    [Description("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA_Desc"),
     DisplayName("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA"),
     Category("KEYS_LIST_FKEY_SPECS"),
     ReadOnly(true),
     Editor(typeof(string), typeof(string))]
    public virtual string ForeignKeyTableSchema
    {
      // The schema goes with ForeignKeyTableName; both are null at this level.
      get { return null; }
      set
      {
        ;
      }

    }


    /// <summary>
    /// The action taken on update of the referenced key.
    /// </summary>
    [Description("KEYS_LIST_ACTION_ON_UPDATE_Desc"),
     DisplayName("KEYS_LIST_ACTION_ON_UPDATE"),
     Category("KEYS_LIST_FKEY_SPECS"),
     ReadOnly(true),
     Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    public virtual string ActionOnUpdate
    {
      // Assignments are dropped, so a value picked from the combo does not stick.
      get { return null; }
      set
      {;} // Cannot change the action on update
    }

    /// <summary>
    /// The action taken on delete of the referenced key.
    /// </summary>
    [DisplayName("KEYS_LIST_ACTION_ON_DELETE"),
     Description("KEYS_LIST_ACTION_ON_DELETE_Desc"),
     Category("KEYS_LIST_FKEY_SPECS"),
     Editor(typeof(PropertyCombo), typeof(UITypeEditor)),
     ReadOnly(true)]
    public virtual string ActionOnDelete
    {
      // Same rules as ActionOnUpdate: shown read-only and null at this level.
      get { return null; }
      set
      {;} // Cannot change the action on delete
    }

    /// <summary>
    /// Sends the drop-down request to the subclass hook, so overriding CheckWithTheSubClass is
    /// enough.
    /// </summary>
    public virtual Object QueryListBox(String whichProp)
    {
      return (CheckWithTheSubClass(whichProp));
    }

    protected virtual Object CheckWithTheSubClass(string whichProp)
    {
      // Null means the subclass supplies no list for this property.
      return null;
    }

    public virtual Form QueryDialog(string whichProp)
    {
      // Null means no dialog opens for this property.
      return null;
    }

    /// <summary>
    /// Handle the categories of the property names.
    /// </summary>
    public virtual void AddPropertyCommands()
    {
      // The base adds no commands, so every property keeps its attribute read-only state until a
      // subclass registers some.
      AddSubClassPropertyCommands();
    }

    protected virtual void AddSubClassPropertyCommands()
    {
    }

    #endregion

  }

} // end of namespace
