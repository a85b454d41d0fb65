/*
 * Property-grid wrappers for DB2 schema objects: a table-function column parameter, and unique,
 * foreign and primary keys. Each wrapper holds one model object and forwards most property reads
 * and writes straight to it, so edits in the grid change that object in place. The key wrappers
 * tidy names on write: non-blank text is formatted as a user identifier, and blank text becomes
 * null. The column wrapper supplies dropdown choices through QueryListBox. It matches the
 * requested property against localized strings and removes data types that the connection's
 * feature list marks unsupported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.DB2
{
  using Utilities = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities;

  /// <summary>
  /// Description for OLEDBTblFnColumnPropertiesDB2.
  /// </summary>
  public class OLEDBTblFnColumnPropertiesDB2 : OLEDBTblFnColumnProperties
  {
    /// <summary>
    /// The parameter model that every column property below reads and writes. ContainedObject can
    /// replace it.
    /// </summary>
    protected Parameter m_sp;

    // List of Data Types.

    public string[] dtypes = IBMDB2DataType.DBTYPE_LIST;
    /// <summary>
    /// Constructor for OLEDBTblFnColumnProperties
    /// </summary> 
    /// <param name="param"> IParameter parameter </param>
    public OLEDBTblFnColumnPropertiesDB2(Parameter param)
    {
      // Wraps an existing parameter as is. Unlike the connection constructor, it does not apply
      // the VARCHAR defaults.
      this.m_sp = param;
    }

    /// <summary>
    /// Constructor for OLEDBTblFnColumnProperties
    /// </summary> 
    /// <param name="vsConn"> connection </param>
    public OLEDBTblFnColumnPropertiesDB2(VSConnection vsConn) : base(vsConn)
    {
      m_sp = new Parameter(vsConn);
      // Defaults are applied after m_sp exists, because both setters write into it.
      this.setDefaults();
    }
    private void setDefaults()
    {
      // Goes through the DataType setter, so the value is written into m_sp.Dtype.Type, and the
      // length goes to m_sp.Length.
      this.DataType = VSDataType.SQL_TYPE_VARCHAR;
      this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
    }
    /// <summary>
    /// get/ set column
    /// </summary>
    [Browsable(false)]
    public override IParameter ContainedObject
    {
      get { return m_sp; }
      // The cast throws InvalidCastException if the value implements IParameter but is not a
      // Parameter.
      set { m_sp = (Parameter)value; }
    }

    /// <summary>
    /// Data type of the column
    /// </summary>
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    [DisplayName("SPPARAM_WGT_DATA_TYPE")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("OLEDBCOL_WGT_COL_TYPE_DESC")]
    public override string DataType
    {
      get
      {
        // A parameter with no Dtype reads as an empty string. Otherwise the type name is formatted
        // as a user identifier.
        if (m_sp.Dtype == null)
          return "";
        else
          return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type);
      }
      // Writes into the existing Dtype object rather than replacing it.
      set
      {
        (m_sp.Dtype).Type = value;
      }
    }

    ///<summary>Length of the column</summary>
    [Editor(typeof(int), typeof(int))]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("OLEDBCOL_WGT_COL_LENGTH_DESC")]
    [DisplayName("SPPARAM_WGT_LENGTH")]
    public override int Length
    {
      get
      {
        return m_sp.Length;
      }
      set
      {
        m_sp.Length = value;
      }
    }

    ///<summary>Precision of the column</summary>
    [Editor(typeof(int), typeof(int))]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("OLEDBCOL_WGT_COL_PRECISION_DESC")]
    [DisplayName("SPPARAM_WGT_PRECISION")]
    public override int Precision
    {
      get
      {
        return m_sp.Precision;
      }
      set
      {
        m_sp.Precision = value;
      }
    }

    ///<summary>Scale of the column</summary>
    [Editor(typeof(int), typeof(int))]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("OLEDBCOL_WGT_COL_SCALE_DESC")]
    [DisplayName("SPPARAM_WGT_SCALE")]
    public override int Scale
    {
      get
      {
        return m_sp.Scale;
      }
      set
      {
        m_sp.Scale = value;
      }
    }

    /// <summary>
    /// The size units (bytes, MB, or GB) for the column length
    /// </summary>
    [TypeConverter(typeof(PropertyList))]
    [DisplayName("SPPARAM_WGT_UNITS")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("OLEDBCOL_WGT_COL_UNIT_DESC")]
    public override string Units
    {
      get
      {
        return m_sp.Units;
      }
      // The value is stored as given, with no check against the three unit strings offered by
      // QueryListBox.
      set
      {
        m_sp.Units = value;
      }
    }

    /// <summary>
    /// Query the param for list box.
    /// </summary>
    /// <param name="whichProp"></param>
    /// <returns></returns>
    public override object QueryListBox(string whichProp)
    {
      // A new ListBox is built on each call, but only the data type branch returns it.
      ListBox lb = new ListBox();
      // whichProp is compared with localized text, the same resource keys used in the DisplayName
      // attributes. Callers must therefore pass the displayed name, not the property's code name.
      if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_DATA_TYPE")))
      {
        //modify the list of SP parameter data type .
        List<string> supportedDataTypes = this.vsConnInst.GetSupportedDataTypes();
        // Sorting before the removals keeps the list alphabetical, because removing entries leaves
        // the remaining order unchanged.
        supportedDataTypes.Sort();
        updateListOfParameterDataTypes(ref supportedDataTypes);
        // The data type branch returns a ListBox, while the mode and units branches return string
        // arrays, so callers must handle both result types.
        lb.Items.AddRange(supportedDataTypes.ToArray());
        return lb;
      }
      else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
      {

        // Three parameter modes: in, out, and in-out.
        string[] DT_combobox = new string[3]{
                CNLS.loadString("PARAM_TYPE_IN"),
                CNLS.loadString("PARAM_TYPE_OUT"),
                CNLS.loadString("PARAM_TYPE_IN_OUT")};
        return DT_combobox;
      }
      else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_UNITS")))
      {
        // Three size units: bytes, megabytes and gigabytes.
        string[] DT_combobox = new string[3]{
                CNLS.loadString("BYTES"),
                CNLS.loadString("MEGA_BYTES"),
                CNLS.loadString("GIGA_BYTES")};
        return DT_combobox;
      }
      else
        return this.CheckWithTheSubClass(whichProp);
    }

    /// <summary>
    /// This method is used to update the list os supported parameter data types .
    /// </summary>
    /// <param name="supportedDataTypes"></param>
    private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
    {
      // With no connection, no feature can be checked, so the list is left unchanged.
      if (this.VsConnInst != null)
      {
        if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.ProceduresLongVarChar))
        {
          // Either spelling of the type is removed, but List.Remove drops only the first match,
          // and the else-if means at most one of the two spellings goes. If both are present,
          // "LONG VARCHAR" stays.
          if (supportedDataTypes.Contains("LONGVARCHAR"))
            supportedDataTypes.Remove("LONGVARCHAR");
          else if (supportedDataTypes.Contains("LONG VARCHAR"))
            supportedDataTypes.Remove("LONG VARCHAR");
        }
        if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.ProceduresLongVarGraphic))
        {
          if (supportedDataTypes.Contains("LONGVARGRAPHIC"))
            supportedDataTypes.Remove("LONGVARGRAPHIC");
          else if (supportedDataTypes.Contains("LONG VARGRAPHIC"))
            supportedDataTypes.Remove("LONG VARGRAPHIC");
        }
        // DATALINK and ROWID are each removed only when their procedure feature is unsupported and
        // the name is actually in the list.
        if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.ProceduresDATALINK) && supportedDataTypes.Contains("DATALINK"))
          supportedDataTypes.Remove("DATALINK");
        if (!this.VsConnInst.IsFeatureSupported(ProviderFeature.ProceduresROWID) && supportedDataTypes.Contains("ROWID"))
          supportedDataTypes.Remove("ROWID");
      }
    }

    protected override object CheckWithTheSubClass(string whichProp)
    {

      // In this class no other property has a dropdown.
      return null;
    }

    /// <summary>
    /// Add Commands
    /// </summary>
    public override void AddPropertyCommands()
    {
      try
      {
        // One command is registered per editable property, named exactly as the property, in a
        // fixed order.
        base.PropertyCommands.Add(new PropertyCommand("Length", true, false));
        base.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
        base.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
        base.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
        base.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
        base.PropertyCommands.Add(new PropertyCommand("Units", true, false));
        // Subclass commands are added last. Any exception is swallowed, so a failure partway
        // leaves the earlier commands registered and skips the rest, including the subclass ones.
        this.AddSubClassPropertyCommands();
      }
      catch (Exception)
      {
      }
    }
  }

  /// <summary>
  /// Description for UniqueKeyPropertiesDB2.
  /// </summary>
  public class UniqueKeyPropertiesDB2 : UniqueKeyProperties
  {
    private UniqueKey m_key;

    /// <summary>
    /// Constructor for UniqueKeyPropertiesDB2.
    /// </summary>        
    public UniqueKeyPropertiesDB2()
    {
      UniqueKey key = new UniqueKey();
      m_key = key;

      // A fresh key gets a generated default name. GetANewName is virtual, so an override runs
      // here before a derived constructor's body.
      m_key.Name = this.GetANewName();
    }
    /// <summary>
    /// Constructor for UniqueKeyPropertiesDB2.
    /// </summary>        
    public UniqueKeyPropertiesDB2(UniqueKey key)
    {
      // Wrapping an existing key links to the same object; it does not copy it.
      m_key = key;
      // Wrapping an existing key keeps its name; a key without one gets an empty string.
      if (m_key.Name == null)
        m_key.Name = "";
    }

    /// <summary>
    /// Generates a name for a new unique key .    
    /// </summary>
    /// <returns></returns>
    public virtual string GetANewName()
    {
      // The localized default unique-key name is the base text that UIUtilities uses to generate a
      // new name.
      return UIUtilities.GetANewName(CNLS.loadString("DEFAULT_UKEY_NAME"));
    }

    /// <summary>
    /// ContainedObject
    /// </summary>     
    [Browsable(false)]
    public override IUniqueKey ContainedObject
    {
      get
      {
        return m_key;
      }
      set
      {
        // The cast throws InvalidCastException for any IUniqueKey that is not a UniqueKey.
        m_key = (UniqueKey)value;
      }
    }

    /// <summary>
    /// Name of the unique key
    /// </summary>    
    [Editor(typeof(string), typeof(string))]
    [DisplayName("KEYS_LIST_NAME")]
    [Description("KEYS_LIST_NAME_Desc")]    
    [Category("KEYS_LIST_GENERAL")]
    public override string Name
    {
      get
      {
        return m_key.Name;
      }
      set
      {
        // Null, empty or whitespace-only input clears the name to null. For example, "   " is
        // stored as null, and anything else is stored in formatted form.
        if ((value != null) && (value.Trim().Length != 0))
          m_key.Name = Utilities.FormatUserIdentifier(value);
        else
          m_key.Name = null;
        
      }
    }

    /// <summary>
    /// property will always be set to true sinc assoc is unique key is always unique.
    /// </summary>    
    [DisplayName("KEYS_LIST_IS_UNIQUE")]
    [Description("KEYS_LIST_IS_UNIQUE_Desc")]
    [TypeConverter(typeof(bool))]    
    [Browsable(false)]
    [Category("KEYS_LIST_UKEY_SPECS")]
    public override bool IsUnique
    {
      get
      {
        // Reads and writes the key's own flag directly.
        return m_key.IsUnique;
      }
      set
      {
        m_key.IsUnique = value;
      }
    }

    /// <summary>
    /// List of columns
    /// </summary>    
    [DisplayName("KEYS_LIST_COLUMNS")]
    [Description("KEYS_LIST_COLUMNS_Desc")]
    [ReadOnly(true)]
    [Browsable(false)]
    [Editor(typeof(string), typeof(string))]
    [Category("KEYS_LIST_GENERAL")]
    public override SortedList Columns
    {
      get
      {
        return m_key.ListOfColumns;
      }
      set
      {
        // Both branches store the value as given, so assigning null clears the column list.
        if (value == null)        
          m_key.ListOfColumns = null;        
        else
          m_key.ListOfColumns = value;        
      }
    }
  }

  /// <summary>
  /// Description for ForeignKeyPropertiesDB2.
  /// </summary>  
  public class ForeignKeyPropertiesDB2 : ForeignKeyProperties
  {
    private ForeignKey m_key;

    /// <summary>
    /// Constructor for ForeignKeyPropertiesDB2.
    /// </summary>        
    public ForeignKeyPropertiesDB2()
    {
      ForeignKey key = new ForeignKey();
      m_key = key;
      // A new foreign key gets a generated default name through the virtual GetANewName.
      m_key.Name = GetANewName();
    }
    /// <summary>
    /// Constructor for ForeignKeyPropertiesDB2.
    /// </summary>        
    public ForeignKeyPropertiesDB2(ForeignKey key)
    {
      m_key = key;
      // Wrapping an existing key keeps its name; a key without one gets an empty string.
      if (m_key.Name == null)
        m_key.Name = "";
    }




    /// <summary>
    /// Generates a name for a new f key .    
    /// </summary>
    /// <returns></returns>
    public virtual string GetANewName()
    {
      // The localized default foreign-key name is the base text that UIUtilities uses to generate
      // a new name.
      return UIUtilities.GetANewName(CNLS.loadString("DEFAULT_FKEY_NAME"));
    }

    /// <summary>
    /// ContainedObject
    /// </summary>     
    [Browsable(false)]
    public override IForeignKey ContainedObject
    {
      get
      {
        return m_key;
      }
      set
      {
        // The cast throws InvalidCastException for any IForeignKey that is not a ForeignKey.
        m_key = (ForeignKey)value;
      }
    }

    /// <summary>
    /// List of columns
    /// </summary>    
    [DisplayName("KEYS_LIST_FKEY_COLUMNS")]
    [Description("KEYS_LIST_FKEY_COLUMNS_Desc")]
    [ReadOnly(true)]
    [Browsable(false)]
    [Editor(typeof(string), typeof(string))]
    [Category("KEYS_LIST_GENERAL")]
    public override SortedList Columns
    {
      get
      {
        return m_key.ListOfColumns;

      }
      set
      {
        // Both branches assign the value unchanged, so null clears the columns.
        if (value == null)
          m_key.ListOfColumns = null;
        else
          m_key.ListOfColumns = value;
      }
    }

    /// <summary>
    /// List of external primary keys
    /// </summary>    
    [DisplayName("KEYS_LIST_FKEY_EXTERNAL_PKEYS")]
    [Description("KEYS_LIST_FKEY_EXTERNAL_PKEYS_Desc")]
    [ReadOnly(true)]
    [Browsable(false)]
    [Editor(typeof(string), typeof(string))]
    [Category("KEYS_LIST_GENERAL")]
    public override SortedList ExternalPrimaryKeys
    {
      get
      {
        return m_key.ExternalPrimaryKeys;

      }
      set
      {
        // Both branches assign the value unchanged, so null clears the external primary keys.
        if (value == null)
          m_key.ExternalPrimaryKeys = null;
        else
          m_key.ExternalPrimaryKeys = value;
      }
    }

    /// <summary>
    /// Name of the f key
    /// </summary>
    [Editor(typeof(string), typeof(string))]
    [DisplayName("KEYS_LIST_NAME")]
    [Description("KEYS_LIST_NAME_Desc")]    
    [Category("KEYS_LIST_GENERAL")]
    public override string Name
    {
      get
      {
        return m_key.Name;
      }
      set
      {
        // Same rule as the other name setters: blank input is stored as null, anything else is
        // formatted.
        if ((value != null) && (value.Trim().Length != 0))
          m_key.Name = Utilities.FormatUserIdentifier(value);
        else
          m_key.Name = null;
        
      }
    }

    /// <summary>
    /// Name of the base table.
    /// </summary>
    [Editor(typeof(string), typeof(string))]
    [DisplayName("KEYS_LIST_FKEY_BASE_TABLE")]
    [Description("KEYS_LIST_FKEY_BASE_TABLE_Desc")]
    [ReadOnly(true)]
    [Category("KEYS_LIST_FKEY_SPECS")]
    public override string ForeignKeyTableName
    {
      get
      {
        return m_key.ForeignKeyTableName;
      }
      set
      {
        // The table name follows the same rule: blank becomes null, anything else is formatted as
        // a user identifier.
        if ((value != null) && (value.Trim().Length != 0))
          m_key.ForeignKeyTableName = Utilities.FormatUserIdentifier(value);
        else
          m_key.ForeignKeyTableName = null;
      }
    }

    /// <summary>
    /// Schema of the base table.
    /// </summary>
    [Editor(typeof(string), typeof(string))]
    [DisplayName("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA")]
    [Description("KEYS_LIST_FKEY_BASE_TABLE_SCHEMA_Desc")]
    [ReadOnly(true)]
    [Category("KEYS_LIST_FKEY_SPECS")]
    public override string ForeignKeyTableSchema
    {
      get
      {
        return m_key.ForeignKeyTableSchema;
      }
      set
      {
        // The schema is normalized the same way as the table name.
        if ((value != null) && (value.Trim().Length != 0))
          m_key.ForeignKeyTableSchema = Utilities.FormatUserIdentifier(value);
        else
          m_key.ForeignKeyTableSchema = null;
      }
    }

    /// <summary>
    /// Action on update
    /// </summary>
    [ReadOnly(true)]
    [DisplayName("KEYS_LIST_ACTION_ON_UPDATE")]
    [Description("KEYS_LIST_ACTION_ON_UPDATE_Desc")]
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    [Category("KEYS_LIST_FKEY_SPECS")]
    public override string ActionOnUpdate
    {
      get
      {
        return m_key.ActionOnUpdate;
      }
      set
      {
        // Action text is also passed through the identifier formatter, and blank becomes null.
        if ((value != null) && (value.Trim().Length != 0))
          m_key.ActionOnUpdate = Utilities.FormatUserIdentifier(value);
        else
          m_key.ActionOnUpdate = null;
      }
    }

    /// <summary>
    /// Action on delete
    /// </summary>    
    [DisplayName("KEYS_LIST_ACTION_ON_DELETE")]
    [Description("KEYS_LIST_ACTION_ON_DELETE_Desc")]
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    [ReadOnly(true)]
    [Category("KEYS_LIST_FKEY_SPECS")]
    public override string ActionOnDelete
    {
      get
      {
        return m_key.ActionOnDelete;
      }
      set
      {
        // Delete actions are normalized exactly as update actions are.
        if ((value != null) && (value.Trim().Length != 0))
          m_key.ActionOnDelete = Utilities.FormatUserIdentifier(value);
        else
          m_key.ActionOnDelete = null;
      }
    }

    /// <summary>
    /// Queries the Query Dialog
    /// </summary>
    /// <param name="whichProp"></param>
    /// <returns></returns>
    public override Form QueryDialog(string whichProp)
    {
      // No property of a foreign key opens a dialog.
      return null;
    }
    /// <summary>
    /// Queries the list box
    /// </summary>
    /// <param name="whichProp"></param>
    /// <returns></returns>
    public override object QueryListBox(string whichProp)
    {
      object[] keyType_combobox = null;

      // Only the key-type property gets choices, namely primary, unique and foreign. Every other
      // property yields null.
      if (whichProp.Equals(CNLS.loadString("KEYS_LIST_TYPE")))
      {
        keyType_combobox = new object[3]{
                CNLS.loadString("KEYS_LIST_PKEY"),
                CNLS.loadString("KEYS_LIST_UKEY"),
                CNLS.loadString("KEYS_LIST_FKEY")
            };
      }
      return keyType_combobox;
    }
  }

  /// <summary>
  /// Description for PrimaryKeyPropertiesDB2.
  /// </summary>
  public class PrimaryKeyPropertiesDB2 : PrimaryKeyProperties
  {
    private PrimaryKey m_key;

    /// <summary>
    /// Constructor for PrimaryKeyPropertiesDB2.
    /// </summary>        
    public PrimaryKeyPropertiesDB2()
    {

      PrimaryKey key = new PrimaryKey();
      m_key = key;

      // The name is generated inline from the localized default primary-key name, not through an
      // overridable method.
      m_key.Name = UIUtilities.GetANewName(CNLS.loadString("DEFAULT_PKEY_NAME"));
    }
    /// <summary>
    /// Constructor for PrimaryKeyPropertiesDB2.
    /// </summary>        
    public PrimaryKeyPropertiesDB2(PrimaryKey key)
    {

      m_key = key;
      // Unlike the unique and foreign wrappers, this constructor always sets the name to an empty
      // string, even when the wrapped key already had one.
      m_key.Name = "";
    }

    /// <summary>
    /// ContainedObject
    /// </summary>     
    [Browsable(false)]
    public override IPrimaryKey ContainedObject
    {
      get
      {
        return m_key;
      }
      set
      {
        // The cast throws InvalidCastException for any IPrimaryKey that is not a PrimaryKey.
        m_key = (PrimaryKey)value;
      }
    }

    /// <summary>
    /// Name of the primary key
    /// </summary>
    [Editor(typeof(string), typeof(string))]
    [DisplayName("KEYS_LIST_NAME")]
    [Description("KEYS_LIST_NAME_Desc")]    
    [Category("KEYS_LIST_GENERAL")]
    public override string Name
    {
      get
      {
        return m_key.Name;
      }
      set
      {
        // Blank input is stored as null; otherwise the name is formatted as a user identifier.
        if ((value != null) && (value.Trim().Length != 0))        
          m_key.Name = Utilities.FormatUserIdentifier(value);        
        else        
          m_key.Name = null;        
      }
    }

    /// <summary>
    /// property will always be set to true sinc assoc is unique key is always unique.
    /// </summary>    
    [DisplayName("KEYS_LIST_IS_UNIQUE")]
    [Description("KEYS_LIST_IS_UNIQUE_Desc")]
    [TypeConverter(typeof(bool))]    
    [Browsable(false)]
    [Category("KEYS_LIST_PKEY_SPECS")]
    public override bool IsUnique
    {
      get
      {
        return m_key.IsUnique;
      }
      set
      {
        // Sets the key's flag exactly as passed; nothing here forces it to true.
        m_key.IsUnique = value;
      }
    }

    /// <summary>
    /// List of columns
    /// </summary>    
    [DisplayName("KEYS_LIST_COLUMNS")]
    [Description("KEYS_LIST_COLUMNS_Desc")]
    [ReadOnly(true)]
    [Browsable(false)]
    [Editor(typeof(string), typeof(string))]
    [Category("KEYS_LIST_GENERAL")]
    public override SortedList Columns
    {
      get
      {
        return m_key.ListOfColumns;
      }
      set
      {
        // Both branches store the value unchanged, so null clears the primary key's column list.
        if (value == null)        
          m_key.ListOfColumns = null;        
        else
          m_key.ListOfColumns = value;        
      }
    }
  }
}
