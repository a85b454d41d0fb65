namespace IBM.Data.Tools.Provider.DB2.Informix
{
  using System;
  using System.ComponentModel;
  using System.Collections;
  using System.Collections.Generic;
  using IBM.Data.Tools.DataType.Common;
  using IBM.Data.Tools.BravoZa;
  using IBM.Data.Tools.Provider.DB2;
  using IBM.Data.Tools.Property;
  using IBM.Data.Tools.Utilities;
  using IBM.Data.Tools.Provider.Common;
  using IBM.Data.Tools.Utilities.Common;
  using IBM.Data.Tools.db2vcmui.nongui;
  using System.Windows.Forms;

  public class RoutineReturnTypePropertiesIfx : UDFReturnTypeProperties
  {
    protected Parameter m_sp;
    public string[] dtypes = IBMDB2DataType.DBTYPE_LIST;
    /// <summary>
    /// Wraps an existing parameter and does not apply defaults, so the shown values are the
    /// parameter's own.
    /// </summary>
    public RoutineReturnTypePropertiesIfx(Parameter param)
    {
      m_sp = param;
    }
    /// <summary>
    /// A new return value starts as a VARCHAR of the default length, through setDefaults.
    /// </summary>
    public RoutineReturnTypePropertiesIfx(VSConnection vsConn) : base (vsConn)
    {
      // create a default db2 parameter
      m_sp = new Parameter(vsConn, false);
      setDefaults();
    }
    public void initializeProperties( SortedList lst)
    {
      // Reads values by the integer keys 1 through 5, not by position. The order is data type,
      // length, precision, scale, units. A missing key or non-numeric text for length, precision
      // or scale makes the call throw. DataType is assigned before Length, Precision and Scale.
      DataType = lst[1].ToString();
      Length = System.Convert.ToInt32(lst[2].ToString());
      Precision = System.Convert.ToInt32(lst[3].ToString());
      Scale = System.Convert.ToInt32(lst[4].ToString());
      Units = lst[5].ToString();
    }
    private void setDefaults()
    {
      //default data type is sqldb2.VarChar
      DataType = VSDataType.SQL_TYPE_VARCHAR;
      Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
    }

    /// <summary>
    /// This is hidden from the grid because it exposes the wrapped parameter object, not an
    /// editable value. The setter casts, so any other IParameter implementation throws
    /// InvalidCastException.
    /// </summary>
    [Browsable(false)]
    public override IBM.Data.Tools.BravoZa.IParameter ContainedObject { get { return m_sp; } set { m_sp = (Parameter)value; } }

    #region Overrides

    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [DisplayName("UDFRTNTYPE_WGT_DATA_TYPE")]
    [Description("UDFRTNTYPE_WGT_DATA_TYPE_Desc")]
    [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
    public override string DataType
    {
      get
      {
        // A missing Dtype shows as an empty string, so the grid does not fail while the type is
        // unset. The returned name is passed through the user identifier formatter, so it can
        // differ from the raw stored text.
        return (m_sp.Dtype == null) ? "" : SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type);
      }
      set
      {
        m_sp.Dtype.Type = value;
      }
    }


    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
    [Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
    [Editor(typeof(string), typeof(string))]
    [Browsable(false)]
    public override string DataTypeSchema
    {
      get
      {
        // The schema is formatted for display the same way as the type and name, but it is stored
        // exactly as entered.
        return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema);
      }
      set
      {
        m_sp.DataTypeSchema = value;
      }
    }
    [DisplayName("UDFRTNTYPE_WGT_LENGTH")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_LENGTH_Desc")]
    [Editor(typeof(int), typeof(int))]
    public override int Length
    {
      get
      {
        return (m_sp.Length);
      }
      set
      {
        m_sp.Length = value;
      }
    }
    [DisplayName("UDFRTNTYPE_WGT_PRECISION")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_PRECISION_Desc")]
    [Editor(typeof(int), typeof(int))]
    public override int Precision
    {
      get
      {
        return (m_sp.Precision);
      }
      set
      {
        m_sp.Precision = value;
      }
    }
    [DisplayName("UDFRTNTYPE_WGT_SCALE")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_SCALE_Desc")]
    [Editor(typeof(int), typeof(int))]
    public override int Scale
    {
      get
      {
        return (m_sp.Scale);
      }
      set
      {
        m_sp.Scale = value;
      }
    }

    [DisplayName("UDFRTNTYPE_WGT_BINARY_DATA")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_BINARY_DATA_Desc")]
    [TypeConverter(typeof(bool))]
    [Browsable(false)]
    public override bool IsBinaryData
    {
      get
      {
        return (m_sp.IsBinaryData);
      }
      set
      {
        m_sp.IsBinaryData = value;
      }
    }
    [DisplayName("UDFRTNTYPE_WGT_UNITS")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_UNITS_Desc")]
    [TypeConverter(typeof(PropertyList))]
    [Browsable(false)]
    public override string Units
    {
      get
      {
        return (m_sp.Units);
      }
      set
      {
        m_sp.Units = value;
      }
    }
    [DisplayName("UDFRTNTYPE_WGT_COMMENT")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_COMMENT_Desc")]
    [Editor(typeof(string), typeof(string))]
    [Browsable(false)]
    public override string Comment
    {
      get
      {
        return (m_sp.Comment);
      }
      set
      {
        m_sp.Comment = value;
      }
    }

    [DisplayName("UDFRTNTYPE_WGT_COLUMN_NAME")]
    [Category("UDFRTNTYPE_WGT_GENERAL")]
    [Description("UDFRTNTYPE_WGT_COLUMN_NAME_Desc")]
    [Editor(typeof(string), typeof(string))]
    [Browsable(true)]
    public override string Name
    {
      get
      {
        // The name shown is the formatted identifier, while the setter stores the text unchanged.
        // Reading and writing back may therefore change the stored form.
        return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name));
      }
      set
      {
        m_sp.Name = value;
      }
    }

    [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
    [TypeConverter(typeof(PropertyList))]
    public override string DataTypeStyle
    {
      get { return m_sp.DataTypeStyle; }
      set { m_sp.DataTypeStyle = value; }
    }

    [DisplayName("IDS_PARAM_REF_TYPE")]
    [Category("IDS_PARAM_REF")]
    [Description("IDS_PARAM_REF_TYPE_DESC")]
    [TypeConverter(typeof(PropertyList))]
    public override string References_Type
    {
      get { return m_sp.References_Type; }
      set { m_sp.References_Type = value; }
    }

    [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
    [Category("IDS_PARAM_REF")]
    [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
    [TypeConverter(typeof(bool))]
    public override bool References_DefaultNull
    {
      get { return m_sp.References_DefaultNull; }
      set { m_sp.References_DefaultNull = value; }
    }

    [DisplayName("TABCOLS_WGT_START_INDEX")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("TABCOLS_WGT_START_INDEX_Desc")]
    [Editor(typeof(int), typeof(int))]
    public override int StartIndex
    {
      get { return m_sp.StartIndex; }
      set { m_sp.StartIndex = value; }
    }

    [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
    [Editor(typeof(string), typeof(string))]
    public override string TimeQualifier
    {
      get { return m_sp.TimeQualifier; }
      set { m_sp.TimeQualifier = value; }
    }

    [DisplayName("TABCOLS_WGT_Storage")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("TABCOLS_WGT_Storage_Desc")]
    [Editor(typeof(string), typeof(string))]
    public override string Storage
    {
      get { return m_sp.Storage; }
      set { m_sp.Storage = value; }
    }

    [DisplayName("TABCOLS_WGT_Reserve")]
    [Category("SPPARAM_WGT_GENERAL")]
    [Description("TABCOLS_WGT_Reserve_Desc")]
    [Editor(typeof(int), typeof(int))]
    public override int Reserve
    {
      get { return m_sp.Reserve; }
      set { m_sp.Reserve = value; }
    }

    public override object QueryListBox(string whichProp)
    {
      ListBox lb = new ListBox();
      // The property is matched by its localized display name, not by its code name. Each branch
      // only works while CNLS.loadString returns the same text that the grid shows for that
      // DisplayName key.
      if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_DATA_TYPE")))
      {
        // The list is sorted before filtering so the drop-down shows the types in alphabetical
        // order.
        List<String> supportedDataTypes = this.vsConnInst.GetSupportedDataTypes();
        supportedDataTypes.Sort();
        updateListOfParameterDataTypes(ref supportedDataTypes);

        lb.Items.AddRange(supportedDataTypes.ToArray());
        return lb;
      }
      else if (whichProp.Equals(CNLS.loadString("UDFRTNTYPE_WGT_UNITS")))
      {
        // The three unit choices are in ascending size order, matching the multipliers in the
        // comment below.
        string[] ss = new string[3];
        // on MCS, they are BYTES, MEGABYTES and GIGABYTES, respectively, here we use the abbrevation
        // they mean 1, 2^20, 2^30
        ss[0] = CNLS.loadString("BYTES");
        ss[1] = CNLS.loadString("MEGA_BYTES");
        ss[2] = CNLS.loadString("GIGA_BYTES");
        return ss;
      }
      else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_REF_TYPE")))
      {
        // These are the two reference kinds offered for the references type property.
        string[] ss = new string[2];
        ss[0] = CNLS.loadString("IDS_PARAM_REF_TEXT");
        ss[1] = CNLS.loadString("IDS_PARAM_REF_BYTE");
        return ss;
      }
      else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE")))
      {
        string[] ss = new string[2];
        ss[0] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL");
        ss[1] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF");
        return ss;
      }
      // Any property that is not handled above falls through to the subclass hook, which may
      // supply its own choices.
      return CheckWithTheSubClass(whichProp);
    }
    /// <summary>
    /// Removes from the caller's list, in place, the data types that the connected server cannot
    /// use for a routine return value. Remove keeps the order of the remaining items, so a list
    /// sorted before this call is still sorted after it. When there is no connection, the list is
    /// left as it is.
    /// </summary>
    private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
    {
      if (this.VsConnInst != null)
      {

        // Only one spelling is removed for each feature. If the list holds the joined form, the
        // spaced form is not checked.
        if (false == this.VsConnInst.IsFeatureSupported(ProviderFeature.LongVarcharParameters))
        {
          if (supportedDataTypes.Contains("LONGVARCHAR"))
            supportedDataTypes.Remove("LONGVARCHAR");
          //MVS
          else if (supportedDataTypes.Contains("LONG VARCHAR"))
            supportedDataTypes.Remove("LONG VARCHAR");
        }
        if (false == this.VsConnInst.IsFeatureSupported(ProviderFeature.LongVargraphicParameters))
        {
          if (supportedDataTypes.Contains("LONGVARGRAPHIC"))
            supportedDataTypes.Remove("LONGVARGRAPHIC");
          //MVS
          else if (supportedDataTypes.Contains("LONG VARGRAPHIC"))
            supportedDataTypes.Remove("LONG VARGRAPHIC");
        }
        if (false == this.VsConnInst.IsFeatureSupported(ProviderFeature.SupportDataLink) &&
           supportedDataTypes.Contains("DATALINK"))
          supportedDataTypes.Remove("DATALINK");
        if (false == this.VsConnInst.IsFeatureSupported(ProviderFeature.ROWIDParameters) &&
           supportedDataTypes.Contains("ROWID"))
          supportedDataTypes.Remove("ROWID");

        // For an Informix server, the serial, TEXT/BYTE and CLOB/BLOB types are taken out of the
        // return type choices. This happens whatever the earlier feature checks decided.
        if (this.VsConnInst.IsFeatureSupported(ProviderFeature.Informix))
        {
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
            supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8))
            supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_TEXT))
            supportedDataTypes.Remove(VSDataType.SQL_TYPE_TEXT);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BYTE))
            supportedDataTypes.Remove(VSDataType.SQL_TYPE_BYTE);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_CLOB))
            supportedDataTypes.Remove(VSDataType.SQL_TYPE_CLOB);
          if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BLOB))
            supportedDataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
        }

      }
    }
    /// <summary>
    /// Returning null means no drop-down list is offered for that property.
    /// </summary>
    protected override object CheckWithTheSubClass(string whichProp)
    {
      return null;
    }
    /// <summary>
    /// Each command names a property by its code name. These strings must match the property names
    /// exactly, or the command refers to nothing.
    /// </summary>
    public override void AddPropertyCommands()
    {
      try
      {
        // Any exception thrown while registering is swallowed. The commands added before it
        // remain, and the later ones are skipped.
        this.PropertyCommands.Add(new PropertyCommand("Length", true, false));
        this.PropertyCommands.Add(new PropertyCommand("Precision", true, false));
        this.PropertyCommands.Add(new PropertyCommand("Scale", true, false));
        this.PropertyCommands.Add(new PropertyCommand("DataType", true, false));
        this.PropertyCommands.Add(new PropertyCommand("Comment", true, false));
        this.PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
        this.PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
        this.PropertyCommands.Add(new PropertyCommand("Units", true, false));
        this.PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
        this.PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
        this.PropertyCommands.Add(new PropertyCommand("Storage", true, false));
        this.PropertyCommands.Add(new PropertyCommand("Reserve", true, false));
        this.PropertyCommands.Add(new PropertyCommand("References_Type", true, false));
        this.PropertyCommands.Add(new PropertyCommand("References_DefaultNull", true, false));
        this.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
        // Subclass commands are added after the base set, so they come last in the collection.
        AddSubClassPropertyCommands();
      }
      catch (Exception )
      {
      }
    }

    #endregion
  }
}
