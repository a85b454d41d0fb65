////// TableColumnProperties.cs
/////////////////////////////////////////////////////////////////////////


namespace IBM.Data.Tools.Property
{
  using System;
  using System.ComponentModel;
  using System.Collections.Generic;
  using System.Drawing.Design;
  using System.Data.SqlClient;
  using System.Windows.Forms;
  using IBM.Data.Tools.BravoZa;
  using System.Runtime.InteropServices;
  using IBM.Data.Tools.Utilities;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Utilities.Common;


  /// <summary>
  /// Wraps a table column for the property grid and keeps the connection and the list of data types
  /// it supports.
  /// </summary>
  public class TableColumnProperties : UIPropertyClass
  {
    #region Attribute Declarations

    /// <summary>
    /// Left null by the parameterless constructor; only the VSConnection constructor or the setter
    /// fills it.
    /// </summary>
    protected VSConnection vsConnInst;
    /// <summary>
    /// Filled once at construction; it is not refreshed if the connection changes later through
    /// VsConnInst.
    /// </summary>
    private List<string> dataTypes;

		#endregion

		#region Constructors
    /// <summary>
    /// Leaves both the connection and the data type list null.
    /// </summary>
    public TableColumnProperties()
    {
      ;
    }

    public TableColumnProperties(VSConnection vsConn)
    {
      // Throws because the data type list must come from a live connection.
      if (vsConn == null)
      {
        // The message is the class name, not the parameter name.
        throw new System.ArgumentException("TableColumnProperties");
      }

      VsConnInst = vsConn;
      // Taken once at construction; replacing VsConnInst afterwards does not refresh this list.
      dataTypes = vsConn.GetSupportedDataTypes();
    }
		#endregion

    #region Public Methods 

    /// <summary>
    /// VSConnection object instance.
    /// </summary>
    [Browsable(false)]
    public VSConnection VsConnInst
    {
      get {return vsConnInst;}
      // Replaces the connection without reloading ListOfDataTypes.
      set {vsConnInst = value;}
    }

    /// <summary>
    /// List of supported data types
    /// </summary>
    [Browsable(false)]
    public List<string> ListOfDataTypes {
      get {return dataTypes;}
      // Lets a caller swap the list without going through the connection.
      set {dataTypes = value;}
    }
    /// <summary>
    /// The object inside the wrappper.
    /// </summary>
    [Browsable(false)]
    public virtual IColumn ContainedObject
    {
      // Null at this level, so callers must check it before they use the column.
      get { return null; }
      set
      {
        ;
      }
    }
    
    //
    // The list of property for the category General
    //
    /// <summary>
    /// The name of the object inside the wrapper.
    /// </summary>
    [DisplayName("TABCOLS_WGT_COLUMN_NAME"),
    Description("TABCOLS_WGT_COLUMN_NAME_Desc"),
         Category ("TABCOLS_WGT_GENERAL"),
    Editor(typeof(string), typeof(string))]
    public virtual string Name
    {
      get { return null; }
      // Edits made in the grid are dropped.
      set { ;} // Cannot change the name
    }



    /// <summary>
    /// The data type of the object inside the wrapper.
    /// </summary>
    [Category("TABCOLS_WGT_GENERAL"),
     DisplayName("TABCOLS_WGT_DATA_TYPE"),
     Description("TABCOLS_WGT_DATA_TYPE_Desc"),
     Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    public virtual string DataType
    {
      get { return null; }
      set { ;} // Cannot change the data type
    }
    /// <summary>
    /// The comment of the object inside the wrapper.
    /// </summary>
    [DisplayName("TABCOLS_WGT_COMMENT"),
     Description("TABCOLS_WGT_COMMENT_Desc"),
     Category ("TABCOLS_WGT_GENERAL"),
     Editor(typeof(string), typeof(string))]
    public virtual string Comment
    {
      get { return null; }
      // Input is ignored, so a comment edited in the grid is not kept.
      set { ;} // Cannot change the comment
    }
    /// <summary>
    /// Is this column nullable.
    /// </summary>
    [DisplayName("TABCOLS_WGT_ALLOW_NULLS"),
    Description("TABCOLS_WGT_ALLOW_NULLS_Desc"),
         Category ("TABCOLS_WGT_GENERAL"),
    TypeConverter(typeof(bool))]
    public virtual bool AllowNulls
    {
      // Reports false, meaning not nullable, until a subclass overrides it.
      get { return false; }
      set
      {
        ;
      } // Cannot change the nulls
    }

    /// <summary>
    /// Is this column the primary key.
    /// </summary>
    [DisplayName("TABCOLS_WGT_PKEY"),
    Description("TABCOLS_WGT_PKEY_Desc"),
    Category("TABCOLS_WGT_GENERAL"),
    TypeConverter(typeof(bool))]
    public virtual bool IsPrimaryKey
    {
      // Always false here, so every column reads as not part of the primary key.
      get { return false; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Is this column storing binary data
    /// </summary>
    [DisplayName("TABCOLS_WGT_BINARY_DATA"),
    Description("TABCOLS_WGT_BINARY_DATA_Desc"),
    Category("TABCOLS_WGT_GENERAL"),
    TypeConverter(typeof(bool))]
    public virtual bool IsBinaryData
    {
      // Always false at this level.
      get { return false; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Is this column stored in the table. Or is it computed on the fly.
    /// </summary>
    [DisplayName("TABCOLS_WGT_IS_PERSISTED"),
    Description("TABCOLS_WGT_IS_PERSISTED_Desc"),
    Category("TABCOLS_WGT_IDENTITY_SPEC"),
    TypeConverter(typeof(bool))]
    public virtual bool IsPersisted
    {
      // Listed under the identity category; always false here.
      get { return false; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// Is this column an identity column
    /// </summary>
    [DisplayName("TABCOLS_WGT_IS_IDENTITY"),
    Description("TABCOLS_WGT_IS_IDENTITY_Desc"),
    Category("TABCOLS_WGT_IDENTITY_SPEC"),
    TypeConverter(typeof(bool))]
    public virtual bool IsIdentity
    {
      // Always false here, so the identity fields that follow have no meaning until it is
      // overridden.
      get { return false; }
      set
      {
        ;
      }
    }

    /// <summary>
    /// The schema to which the data type belongs to.
    /// </summary>
    [DisplayName("TABCOLS_WGT_DATATYPE_SCHEMA"),
    Description("TABCOLS_WGT_DATATYPE_SCHEMA_Desc"),
    Category("TABCOLS_WGT_GENERAL"),
    Editor(typeof(string), typeof(string))]
    public virtual string DataTypeSchema
    {
      get { return null; }
      set { ;}
    }

    /// <summary>
    /// The length of the column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_LENGTH"),
    Description("TABCOLS_WGT_LENGTH_Desc"),
    Category("TABCOLS_WGT_GENERAL"),
    Editor(typeof(int), typeof(int))]
    public virtual int Length
    {
      // Zero means no length is known; the setter ignores input.
      get {return 0;}
      set { ;}
    }
    /// <summary>
    /// The precision of the column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_PRECISION"),
    Description("TABCOLS_WGT_PRECISION_Desc"),
    Category("TABCOLS_WGT_GENERAL"),
    Editor(typeof(int), typeof(int))]
    public virtual int Precision
    {
      // Precision and Scale are both zero at this level.
      get { return 0; }
      set { ;}
    }
    /// <summary>
    /// The scale of the column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_SCALE"),
    Description("TABCOLS_WGT_SCALE_Desc"),
    Category("TABCOLS_WGT_GENERAL"),
    Editor(typeof(int), typeof(int))]
    public virtual int Scale
    {
      get { return 0; }
      set { ;}
    }


    /// <summary>
    /// Grouped with the identity settings; zero here and input is ignored.
    /// </summary>
    [DisplayName("TABCOLS_WGT_NUM_TO_PERSIST"),
    Description("TABCOLS_WGT_NUM_TO_PERSIST_Desc"),
    Category("TABCOLS_WGT_IDENTITY_SPEC"),
    Editor(typeof(int), typeof(int))]
    public virtual int NumRowsToPersist
    {
      get { return 0; }
      set { ;}
    }


    /// <summary>
    /// The formula of the computed column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_FORMULA"),
    Description("TABCOLS_WGT_FORMULA_Desc"),
    Category ("TABCOLS_WGT_COMPUTED_COL_SPEC"),
    Editor(typeof(PropertyButton), typeof(UITypeEditor))]
    public virtual string Formula
    {
      get { return null; }
      set
      {
        ;
      } // Cannot change the formula
    }

    /// <summary>
    /// The default value of the column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_DEFAULT_VALUE"),
    Description("TABCOLS_WGT_DEFAULT_VALUE_Desc"),
    Category ("TABCOLS_WGT_COMPUTED_COL_SPEC"),
    Editor(typeof(string), typeof(string))]
    public virtual string DefaultValue
    {
      // Null means no default is shown.
      get { return null; }
      set
      {
        ;
      } // Cannot change the default
    }

    /// <summary>
    /// The identity increment value on the this column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_IDENTITY_INCREMENT"),
    Description("TABCOLS_WGT_IDENTITY_INCREMENT_Desc"),
    Category("TABCOLS_WGT_IDENTITY_SPEC"),
    Editor(typeof(int), typeof(int))]
    public virtual int IdentityIncrement
    {
      // Zero here, a value that would step no identity, so only an override makes it meaningful.
      get { return 0; }
      set
      {
        ;
      } // Cannot change the increment
    }

    /// <summary>
    /// The identity seed value on the this column.
    /// </summary>
    [DisplayName("TABCOLS_WGT_IDENTITY_SEED"),
    Description("TABCOLS_WGT_IDENTITY_SEED_Desc"),
    Category ("TABCOLS_WGT_IDENTITY_SPEC"),
    Editor(typeof(int), typeof(int))]
    public virtual int IdentitySeed
    {
      // Seed and increment are both zero until overridden.
      get { return 0; }
      set
      {
        ;
      } // Cannot change the seed
    }

    // Some columns may have units
    [DisplayName("TABCOLS_WGT_UNITS"),
    Description("TABCOLS_WGT_UNITS_Desc"),
    TypeConverter(typeof(PropertyList)),
    Category("TABCOLS_WGT_GENERAL")]
    public virtual string Units
    {
      get { return null; }
      set
      {
        ;
      }
    }
		#endregion

    #region Method routines
    #region QueryListBox
    /// <summary>
    /// This method is needed in cases if the Use drops down from a list happens
    /// to be a hook to cascade another button. In fact this is the only required
    /// API that a sub-class of this must support.
    /// </summary>
    /// <param name="whichProp">The name of the property whose DownArrow button 
    /// event was seen.
    /// </param>
    /// <returns>The object supplied by CheckWithTheSubClass.</returns>
    public virtual Object QueryListBox(String whichProp)
    {
      // All drop-down handling is sent to CheckWithTheSubClass.
      return (CheckWithTheSubClass(whichProp));
    }

    /// <summary>This method can be overriden, if something else needs done
    /// before the PickerBox is bought up.
    /// </summary>
    /// 
    /// <returns>null unless overridden.</returns>
    protected virtual Object CheckWithTheSubClass(string whichProp)
    {
      // Null means no pick list is offered.
      return null;
    }
    #endregion QueryListBox

    #region QueryDialog
    public virtual Form QueryDialog(string whichProp)
    {
      // Null means no dialog opens for this property.
      return null;
    }
    #endregion QueryDialog

    #region AddPropertyCommands
    /// <summary>
    /// Handle the categories of the property names.
    /// </summary>
    public virtual void AddPropertyCommands()
    {
      // The base registers no commands, so read-only state falls back to the attributes.
      AddSubClassPropertyCommands();
    }
    #endregion AddPropertyCommands

    #region AddSubClassPropertyCommands
    protected virtual void AddSubClassPropertyCommands()
    {
    }
    #endregion AddSubClassPropertyCommands
    #endregion Method routines
  }

} // end of namespace
