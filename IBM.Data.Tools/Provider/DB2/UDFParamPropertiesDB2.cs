using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools;
using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;

namespace IBM.Data.Tools.Provider.DB2
{
  /// <summary>
  /// Property-grid adapter that maps the wrapped Parameter's fields to localized grid entries.
  /// Display names, categories and descriptions are resource keys, not literal text.
  /// </summary>
  public class UDFParamPropertiesDB2 : UDFParamProperties
  {
 
    /// <summary>
    /// Static, so the counter is shared by every instance for the life of the process. It is never
    /// reset, so generated names keep growing.
    /// </summary>
    private static int m_Num = 0;  

    protected Parameter m_sp;

    public string[] dtypes = IBMDB2DataType.DBTYPE_LIST;     


    public UDFParamPropertiesDB2(Parameter param)
    {      
      this.m_sp = param;
    }

    /// <summary>
    /// Builds a fresh parameter on the connection and gives it VARCHAR defaults. The other
    /// constructor wraps an existing parameter and leaves its values as they are.
    /// </summary>
    public UDFParamPropertiesDB2(VSConnection vsConn) : base(vsConn)
    {
      m_sp = new Parameter(vsConn, false);
      // Runs after m_sp is assigned, because the DataType and Length setters write straight into
      // m_sp.
      setDefaults();
    }


    private void setDefaults()
    {
      DataType = VSDataType.SQL_TYPE_VARCHAR;
      Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
    }    


    /// <summary>
    /// Hidden from the grid. The setter casts, so assigning any IParameter that is not a Parameter
    /// throws InvalidCastException.
    /// </summary>
    [Browsable(false)]
    public override IParameter ContainedObject
    {
      get
      {
        return m_sp;
      }
      set
      {
        m_sp = (Parameter) value;
      }
    }


    #region implemented virtual properties of the UDFParamProperties class

    [Editor(typeof(string), typeof(string))]
    [DisplayName("UDFPARAM_WGT_COLUMN_NAME")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [Description("UDFPARAM_WGT_COLUMN_NAME_Desc")]
    public override string Name
    {
      get
      {
        // The raw stored name is formatted for display. The setter stores the value as given,
        // without reformatting.
        return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
      }
      set { m_sp.Name = value; }
    }


    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    [Description("UDFPARAM_WGT_DATA_TYPE_Desc")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [DisplayName("UDFPARAM_WGT_DATA_TYPE")]
    public override string DataType
    {
      get 
      {
        // A parameter with no data type object shows as an empty string, not an error.
        if (m_sp.Dtype == null)
        {
          return "";
        }
        return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type); 
      }
      // The setter does not guard against a null Dtype, unlike the getter, so a value must exist
      // before assigning.
      set { m_sp.Dtype.Type = value; }
    }


    [Description("UDFPARAM_WGT_DATA_TYPE_SCHEMA_Desc")]
    [DisplayName("UDFPARAM_WGT_DATA_TYPE_SCHEMA")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [Editor(typeof(string), typeof(string))]
    public override string DataTypeSchema
    {
      get 
      { 
        return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema); 
      }
      set { m_sp.DataTypeSchema = value; }
    }

    
    [Category("UDFPARAM_WGT_GENERAL")]
    [DisplayName("UDFPARAM_WGT_LENGTH")]
    [Editor(typeof(int), typeof(int))]
    [Description("UDFPARAM_WGT_LENGTH_Desc")]
    public override int Length 
    {
      get { return m_sp.Length; }
      set { m_sp.Length = value; }
    }


    [Description("UDFPARAM_WGT_PRECISION_Desc")]
    [DisplayName("UDFPARAM_WGT_PRECISION")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [Editor(typeof(int), typeof(int))]
    public override int Precision
    {
      get { return m_sp.Precision; }
      set { m_sp.Precision = value; }
    }

    
    [Description("UDFPARAM_WGT_SCALE_Desc")]
    [DisplayName("UDFPARAM_WGT_SCALE")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [Editor(typeof(int), typeof(int))]
    public override int Scale
    {
      get { return m_sp.Scale; }
      set { m_sp.Scale = value; }     
    }


    [DisplayName("UDFPARAM_WGT_BINARY_DATA")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [Description("UDFPARAM_WGT_BINARY_DATA_Desc")]
    [TypeConverter(typeof(bool))]
    public override bool IsBinaryData
    {
      get { return m_sp.IsBinaryData; }
      set { m_sp.IsBinaryData = value; }
    }


    [DisplayName("UDFPARAM_WGT_UNITS")]
    [Category("UDFPARAM_WGT_GENERAL")]
    [TypeConverter(typeof(PropertyList))]
    [Description("UDFPARAM_WGT_UNITS_Desc")]
    [Browsable(true)]
    public override string Units
    {
      get { return m_sp.Units; }
      set { m_sp.Units = value; }
    }


    /// <summary>
    /// Backed by the parameter but hidden from the grid, although an edit command is still
    /// registered for it.
    /// </summary>
    [Category("UDFPARAM_WGT_GENERAL")]
    [Editor(typeof(string), typeof(string))]
    [Browsable(false)]
    [Description("UDFPARAM_WGT_COMMENT_Desc")]
    [DisplayName("UDFPARAM_WGT_COMMENT")]
    public override string Comment
    {
      get { return m_sp.Comment; }
      set { m_sp.Comment = value; }
    }
   
    #endregion

    [Browsable(false)]
    private string getANewName()
    {
      // Increments before use, so the first generated name ends in 1, for example the loaded
      // prefix followed by "1", then "2".
      m_Num++;
      return CNLS.loadString("SP_DEFAULT_PARAM_NAME") + m_Num;
    }


    public override object QueryListBox(string whichProp)
    { 
      ListBox lb = new ListBox();

      // Property names are compared against localized display strings. The keys here must match
      // the DisplayName keys on Units and DataType, or the branch never matches.
      if (whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_DATA_TYPE")))
      {
        List<string> allSupportedDataTypes = vsConnInst.GetSupportedDataTypes();
        allSupportedDataTypes.Sort();
        // Runs after the sort, so removing entries keeps the list in alphabetical order for the
        // drop-down.
        updateListOfParameterDataTypes(ref allSupportedDataTypes);

        lb.Items.AddRange(allSupportedDataTypes.ToArray());
        return lb;
      }
      else if (whichProp.Equals(CNLS.loadString("UDFPARAM_WGT_UNITS")))
      { 
        // Unlike the data-type branch, this returns a string array, not a ListBox. Callers must
        // handle both result shapes.
        string[] units = {CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };
        return units;
      }

      // Any other property falls through to the subclass hook, which returns null here.
      return CheckWithTheSubClass(whichProp);
    }

    private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
    {
      // With no connection instance, nothing is filtered and every type the connection reported
      // stays in the list.
      if (base.VsConnInst != null)
      {
        // Catalogs may spell these long types with or without a space, so both spellings are
        // checked. Only the first one found is removed. If a list held both spellings, the other
        // would stay.
        if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARCHAR_TOPLEVEL))
        {
          if (supportedDataTypes.Contains("LONGVARCHAR"))
          {
            supportedDataTypes.Remove("LONGVARCHAR");
          }
          else if (supportedDataTypes.Contains("LONG VARCHAR"))
          {
            supportedDataTypes.Remove("LONG VARCHAR");
          }
        }
        if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARGRAPHIC_TOPLEVEL))
        {
          if (supportedDataTypes.Contains("LONGVARGRAPHIC"))
          {
            supportedDataTypes.Remove("LONGVARGRAPHIC");
          }
          else if (supportedDataTypes.Contains("LONG VARGRAPHIC"))
          {
            supportedDataTypes.Remove("LONG VARGRAPHIC");
          }
        }
        if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK) && supportedDataTypes.Contains("DATALINK"))
        {
          supportedDataTypes.Remove("DATALINK");
        }

        if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.ROWID) && supportedDataTypes.Contains("ROWID"))
        {
          supportedDataTypes.Remove("ROWID");
        }

        // This check has the opposite sense from the ones above. These types are dropped when the
        // feature IS supported, not when it is missing.
        if (base.VsConnInst.IsFeatureSupported(ProviderFeature.SQL_COMPAT_NZ))
        {
          // The Contains guards are not needed, since List.Remove returns false when the item is
          // absent. Each call removes at most one copy of a type.
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL)) supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8)) supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_TEXT)) supportedDataTypes.Remove(VSDataType.SQL_TYPE_TEXT);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BYTE)) supportedDataTypes.Remove(VSDataType.SQL_TYPE_BYTE);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_CLOB)) supportedDataTypes.Remove(VSDataType.SQL_TYPE_CLOB);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BLOB)) supportedDataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
        }
      }
    }
    
    /// <summary>
    /// Extension point for subclasses. Returning null means the property offers no choice list.
    /// </summary>
    protected override  Object CheckWithTheSubClass(string whichProp)
    {
      return null;
    }

    #region Implement Commands for udf params

    /// <summary>
    /// Registers one command per editable property, then any subclass commands. Any exception is
    /// swallowed, so a failure partway leaves only the commands added before it.
    /// </summary>
    public override void AddPropertyCommands()
    {
      try
      {
        PropertyCommands.Add(
                                new PropertyCommand("Name", true, false));
        PropertyCommands.Add(
                            new PropertyCommand("Length", true, false));
        PropertyCommands.Add(
                          new PropertyCommand("Precision", true, false));
        PropertyCommands.Add(
                          new PropertyCommand("Scale", true, false));
        PropertyCommands.Add(
                          new PropertyCommand("DataType", true, false));
        PropertyCommands.Add(
                          new PropertyCommand("Comment", true, false));
        // AllowNulls has no property in this class, so this command depends on a member defined
        // elsewhere.
        PropertyCommands.Add(
                          new PropertyCommand("AllowNulls", true, false));
        PropertyCommands.Add(
                          new PropertyCommand("IsBinaryData", true, false));
        PropertyCommands.Add(
                          new PropertyCommand("Units", true, false));

        AddSubClassPropertyCommands();
      }
      catch (Exception) 
      {                
      }
    }

    #endregion


    #region Unused Properties

    [Category("SPPARAM_WGT_GENERAL")]
    [Browsable(false)]
    [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
    [TypeConverter(typeof(PropertyList))]
    [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
    public override string DataTypeStyle
    {
      get { return null; }
      set { } 
    }

    [Category("IDS_PARAM_LIKE")]
    [DisplayName("IDS_PARAM_LIKE_OWNER")]
    [Browsable(false)]
    [Description("IDS_PARAM_LIKE_OWNER_DESC")]
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    public override string Like_OwnerName
    {
      get { return null; }
      set { }
    }
    
    [Category("IDS_PARAM_LIKE")]
    [Description("IDS_PARAM_LIKE_TABLE_DESC")]
    [DisplayName("IDS_PARAM_LIKE_TABLE")]
    [Browsable(false)]
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    public override string Like_TableName
    {
      get { return null; }
      set { }
    }

    [DisplayName("IDS_PARAM_LIKE_COL")]
    [Description("IDS_PARAM_LIKE_COL_DESC")]
    [Category("IDS_PARAM_LIKE")]
    [Browsable(false)]    
    [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
    public override string Like_ColumnName
    {
      get { return null; }
      set {  }
    }


    [DisplayName("IDS_PARAM_REF_TYPE")]
    [Category("IDS_PARAM_REF")]
    [TypeConverter(typeof(PropertyList))]
    [Description("IDS_PARAM_REF_TYPE_DESC")]
    [Browsable(false)]
    public override string References_Type
    {
      get { return null; }
      set { }
    }

    [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
    [Browsable(false)]
    [Category("IDS_PARAM_REF")]
    [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
    [TypeConverter(typeof(bool))]
    public override bool References_DefaultNull
    {
      get { return false; }
      set { }
    }

    [Category("SPPARAM_WGT_GENERAL")]
    [Editor(typeof(string), typeof(string))]
    [DisplayName("SP_IDS_DEFAULT_VALUE")]
    [Description("SP_IDS_DEFAULT_VALUE_DESC")]    
    [Browsable(false)]
    public override string DefaultValue
    {
      get { return null; }
      set { }
    }

    [DisplayName("TABCOLS_WGT_START_INDEX")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Browsable(false)]
    [Editor(typeof(int), typeof(int))]
    [Description("TABCOLS_WGT_START_INDEX_Desc")]
    public override int StartIndex
    {
      get { return 0; }
      set {  }
    }

    [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
    [Editor(typeof(string), typeof(string))]    
    [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Browsable(false)]
    public override string TimeQualifier
    {
      get { return null; }
      set {  }
    }

    [Category("SPPARAM_WGT_GENERAL")]
    [DisplayName("TABCOLS_WGT_Storage")]
    [Browsable(false)]
    [Description("TABCOLS_WGT_Storage_Desc")]
    [Editor(typeof(string), typeof(string))]
    public override string Storage
    {
      get { return null; }
      set { }
    }

    [DisplayName("TABCOLS_WGT_Reserve")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Editor(typeof(int), typeof(int))]
    [Description("TABCOLS_WGT_Reserve_Desc")]    
    [Browsable(false)]
    public override int Reserve
    {
      get { return 0; }
      set { }
    }
    #endregion
  }
}
