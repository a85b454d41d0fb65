using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Data.Common;
using System.Data.OleDb;

using IBM.Data.Tools;
using IBM.Data.Tools.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2.Informix;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
    /// <summary>
    /// Property-grid wrapper around one stored procedure parameter for an Informix server. Every
    /// browsable property reads and writes straight through to the wrapped Parameter.
    /// </summary>
    public class SPParamPropertiesIfx : SPParamProperties
    {
        protected IBM.Data.Tools.BravoZa.Parameter m_sp;
        /// <summary>
        /// Shared by all instances, so generated parameter names keep counting across every
        /// parameter created in the process.
        /// </summary>
        static int m_Num = 0;
        public string[] dtypes = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.DBTYPE_LIST;

        /// <summary>
        /// Wraps an existing parameter as it is; no defaults are applied, unlike the connection
        /// constructor.
        /// </summary>
        public SPParamPropertiesIfx(IBM.Data.Tools.BravoZa.Parameter param) : base()
        {
            m_sp = param;
        }

        public SPParamPropertiesIfx(VSConnection vsConn)
            : base(vsConn)
        {

            m_sp = new IBM.Data.Tools.BravoZa.Parameter(vsConn);
            // A new parameter starts as an IN VARCHAR of the default length.
            setDefaults();
        }

        private void setDefaults()
        {
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
            this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            this.Mode = IBM.Data.Tools.BravoZa.Parameter.ParamMode.IN.ToString();
        }

        [Browsable(false)]
        public override IParameter ContainedObject { get { return m_sp; } set { m_sp = (IBM.Data.Tools.BravoZa.Parameter)value; } }

        [Editor(typeof(System.String), typeof(System.String))]
        [DisplayName("SPPARAM_WGT_COLUMN_NAME")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("SPPARAM_WGT_COLUMN_NAME_Desc")]
        public override string Name
        { get { return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name)); } set { m_sp.Name = value; } }



        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("SPPARAM_WGT_DATA_TYPE_Desc")]
        [DisplayName("SPPARAM_WGT_DATA_TYPE")]
        public override string DataType
        {
            get
            {
                // A parameter with no data type object shows an empty type. The setter does not
                // make this check, so it needs Dtype to be set.
                if (m_sp.Dtype == null)
                {
                    return "";
                }
                return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Dtype.Type));
            }
            set { m_sp.Dtype.Type = value; }
        }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
        [Editor(typeof(System.String), typeof(System.String))]
        [Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
        public override string DataTypeSchema
        {
            get
            {
                return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema));
            }
            set { m_sp.DataTypeSchema = value; }
        }

        [Editor(typeof(System.Int32), typeof(System.Int32))]
        [DisplayName("SPPARAM_WGT_LENGTH")]
        [Description("SPPARAM_WGT_LENGTH_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override int Length
        { get { return (m_sp.Length); } set { m_sp.Length = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("SPPARAM_WGT_PRECISION")]
        [Editor(typeof(System.Int32), typeof(System.Int32))]
        [Description("SPPARAM_WGT_PRECISION_Desc")]
        public override int Precision
        { get { return (m_sp.Precision); } set { m_sp.Precision = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(System.Int32), typeof(System.Int32))]
        [Description("SPPARAM_WGT_SCALE_Desc")]
        [DisplayName("SPPARAM_WGT_SCALE")]
        public override int Scale
        { get { return (m_sp.Scale); } set { m_sp.Scale = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        [TypeConverter(typeof(System.Boolean))]
        [Description("SPPARAM_WGT_BINARY_DATA_Desc")]
        [DisplayName("SPPARAM_WGT_BINARY_DATA")]
        public override bool IsBinaryData        { get { return (m_sp.IsBinaryData); }  set { m_sp.IsBinaryData = value; } }

        [Description("SPPARAM_WGT_UNITS_Desc")]
        [DisplayName("SPPARAM_WGT_UNITS")]
        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyList))] // this only works if we define the class PropertyList
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        public override string Units  { get { return (m_sp.Units); } set { m_sp.Units = value; } }

        [Editor(typeof(System.String), typeof(System.String))]
        [DisplayName("SPPARAM_WGT_COMMENT")]
        [Description("SPPARAM_WGT_COMMENT_Desc")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Browsable(false)]
        public override string Comment  { get { return (m_sp.Comment); }  set { m_sp.Comment = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("SPPARAM_WGT_MODE")]
        [Description("SPPARAM_WGT_MODE_Desc")]
        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyList))] // this only works if we define the class PropertyList
        public override string Mode
        {
            // Mode is stored as the parameter's enum and returned as its enum name, so the getter
            // yields IN, OUT or INOUT whatever text was typed into the setter.
            get { return (m_sp.Mode).ToString(); }
            set
            {
                // A null mode is treated as IN, the same default the connection constructor sets.
                if (value == null)
                {
                    value = IBM.Data.Tools.BravoZa.Parameter.ParamMode.IN.ToString();
                }

                // Matching ignores surrounding spaces and letter case, so " inout " selects INOUT.
                value = value.Trim().ToUpperInvariant();

                // Only IN and INOUT are matched by text; any other string, including an empty one
                // or a misspelling, falls through to OUT.
                if (value.Equals("IN"))
                {
                    m_sp.Mode = IBM.Data.Tools.BravoZa.Parameter.ParamMode.IN;
                }
                else if (value.Equals("INOUT"))
                {
                    m_sp.Mode = IBM.Data.Tools.BravoZa.Parameter.ParamMode.INOUT;
                }
                else
                {
                    m_sp.Mode = IBM.Data.Tools.BravoZa.Parameter.ParamMode.OUT;
                }
            }
        }

        [Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
        [DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
        [Category("SPPARAM_WGT_GENERAL")]
        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyList))] // this only works if we define the class PropertyList
        public override string DataTypeStyle { get { return m_sp.DataTypeStyle; } set { m_sp.DataTypeStyle = value; } }

        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Category("IDS_PARAM_LIKE")]
        [Description("IDS_PARAM_LIKE_OWNER_DESC")]
        [DisplayName("IDS_PARAM_LIKE_OWNER")]
        public override string Like_OwnerName
        {
            get { return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Like_OwnerName)); }
            set { m_sp.Like_OwnerName = value; }
        }

        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_TABLE")]
        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("IDS_PARAM_LIKE_TABLE_DESC")]
        public override string Like_TableName
        {
            get { return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Like_TableName)); }
            set { m_sp.Like_TableName = value; }
        }

        [Description("IDS_PARAM_LIKE_COL_DESC")]
        [Category("IDS_PARAM_LIKE")]
        [DisplayName("IDS_PARAM_LIKE_COL")]
        [Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        public override string Like_ColumnName
        {
            get { return (SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Like_ColumnName)); }
            set { m_sp.Like_ColumnName = value; }
        }

        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyList))]
        [Category("IDS_PARAM_REF")]
        [Description("IDS_PARAM_REF_TYPE_DESC")]
        [DisplayName("IDS_PARAM_REF_TYPE")]
        public override string References_Type
        { get { return (m_sp.References_Type); } set { m_sp.References_Type = value; } }

        [Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
        [Category("IDS_PARAM_REF")]
        [DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
        [TypeConverter(typeof(Boolean))]
        public override bool References_DefaultNull
        { get { return (m_sp.References_DefaultNull); } set { m_sp.References_DefaultNull = value; } }

        [Editor(typeof(System.String), typeof(System.String))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        public override string DefaultValue
        { get { return (m_sp.DefaultValue); } set { m_sp.DefaultValue = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_START_INDEX")]
        [Editor(typeof(System.Int32), typeof(System.Int32))]
        [Description("TABCOLS_WGT_START_INDEX_Desc")]
        public override int StartIndex
        { get { return (m_sp.StartIndex); } set { m_sp.StartIndex = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
        [Editor(typeof(System.String), typeof(System.String))]
        [Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
        public override string TimeQualifier
        { get { return (m_sp.TimeQualifier); } set { m_sp.TimeQualifier = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_Storage")]
        [Editor(typeof(System.String), typeof(System.String))]
        [Description("TABCOLS_WGT_Storage_Desc")]
        public override string Storage
        { get { return (m_sp.Storage); } set { m_sp.Storage = value; } }

        [Category("SPPARAM_WGT_GENERAL")]
        [DisplayName("TABCOLS_WGT_Reserve")]
        [Editor(typeof(System.Int32), typeof(System.Int32))]
        [Description("TABCOLS_WGT_Reserve_Desc")]
        public override int Reserve
        { get { return (m_sp.Reserve); } set { m_sp.Reserve = value; } }

        [Browsable(false)]
        private string getANewName()
        {
            m_Num++;


            // The localized base name has the counter appended; for example, a base of "PARAM" on
            // the third call gives "PARAM3".
            string retVal = CNLS.loadString("SP_DEFAULT_PARAM_NAME") + m_Num;

            return retVal;
        }

        /// <summary>
        /// whichProp is compared with the localized display names, not the property names, so each
        /// branch must use the same resource key as the matching DisplayName attribute. Data type
        /// and the like-by-example properties get ListBox objects, while the other lists are
        /// returned as plain string arrays.
        /// </summary>
        public override object QueryListBox(string whichProp)
        {
            ListBox lb = new ListBox();

            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_DATA_TYPE")))
            {
                List<string> supportedDataTypes =  vsConnInst.GetSupportedDataTypes();
                // The list is sorted before the unsupported types are filtered out, so the pick
                // list shows the remaining types in sorted order.
                supportedDataTypes.Sort();
                updateListOfParameterDataTypes(ref supportedDataTypes);

                lb.Items.AddRange(supportedDataTypes.ToArray());

                return lb;
            }
            else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
            {
               string[] modeList =  new string[]
                    {
                        CNLS.loadString("PARAM_TYPE_IN"),
                    CNLS.loadString("PARAM_TYPE_OUT"), 
                        CNLS.loadString("PARAM_TYPE_IN_OUT") 

                    };
                return modeList;
            }
            else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_UNITS")))
            {
                string[] unitsList = new string[] {

                    CNLS.loadString("BYTES"),
                    CNLS.loadString("MEGA_BYTES"),
                    CNLS.loadString("GIGA_BYTES")

                };

                return unitsList;
            }            
            else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_REF_TYPE")))
            {
                string[] refLCodes = new string[] {

                    CNLS.loadString("IDS_PARAM_REF_TEXT"),
                    CNLS.loadString("IDS_PARAM_REF_BYTE")

                };

                return refLCodes;
            }            
            else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE")))
            {
                string[] dataTypeStyle = new string[] {

                    CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"),
                    CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"),
                    CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF")

                };

                return dataTypeStyle;
            }            
            else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_OWNER")))
            {
                ListBox comboBox = new ListBox();

                comboBox.Items.AddRange(populateTblOwner());

                return comboBox;
            }
           else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_TABLE")))
            {

                ListBox comboBox = new ListBox();

                // Tables are listed for the owner already chosen, so the table list stays empty
                // until an owner is picked.
                comboBox.Items.AddRange(populateTblName(m_sp.Like_OwnerName));

                return comboBox;
            }

            else if (whichProp.Equals(CNLS.loadString("IDS_PARAM_LIKE_COL")))
            {

                ListBox comboBox = new ListBox();

                // Columns need both owner and table to be set first; otherwise the list comes back
                // empty.
                comboBox.Items.AddRange(populateTblColName(m_sp.Like_OwnerName, m_sp.Like_TableName));

                return comboBox;
            }
            else
            {
                // A property that matches none of the names above is passed to the subclass hook,
                // which returns null here.
                return CheckWithTheSubClass(whichProp);
            }

        }

        /// <summary>
        /// Removes from the parameter data type list the types that the connected server does not support.
        /// </summary>
        /// <param name="supportedDataTypes"></param>
        private void updateListOfParameterDataTypes(ref List<string> supportedDataTypes)
        {
            // Without a connection instance nothing is removed and the full list is returned
            // unchanged.
            if (null != base.VsConnInst)
            {
                //LONG VARCHAR
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.IfxLongVarchar))
                {
                    // The server's type list may spell this type with or without the inner space;
                    // only the first spelling found is removed.
                    if (supportedDataTypes.Contains("LONGVARCHAR"))
                    {
                        supportedDataTypes.Remove("LONGVARCHAR");
                    }
                    else if (supportedDataTypes.Contains("LONG VARCHAR"))
                    {
                        supportedDataTypes.Remove("LONG VARCHAR");
                    }
                }
                //LONG VARGRAPHIC
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.IfxLongVargraphic))
                {
                    // The name is checked both with and without the inner space; only the first
                    // spelling found is removed.
                    if (supportedDataTypes.Contains("LONGVARGRAPHIC"))
                    {
                        supportedDataTypes.Remove("LONGVARGRAPHIC");
                    }
                    else if (supportedDataTypes.Contains("LONG VARGRAPHIC"))
                    {
                        supportedDataTypes.Remove("LONG VARGRAPHIC");
                    }
                }
                //DATA LINK
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.IfxDatalinkSupport))
                {
                    if (supportedDataTypes.Contains("DATALINK"))
                    {
                        supportedDataTypes.Remove("DATALINK");
                    }
                }

                // ROWID
                if (!base.VsConnInst.IsFeatureSupported(ProviderFeature.IfxRowIDSupport))
                {
                    if (supportedDataTypes.Contains("ROWID"))
                    {
                        supportedDataTypes.Remove("ROWID");
                    }
                }

                // Unlike the checks above, this one removes types when the feature is supported,
                // not when it is missing.
                if (base.VsConnInst.IsFeatureSupported(ProviderFeature.IfxSupportsNewDatatypes11_10))
                {
                    // List.Remove drops only the first matching entry, so a duplicate name in the
                    // list would survive.
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_SERIAL8))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_SERIAL8);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_TEXT))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_TEXT);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BYTE))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_BYTE);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_CLOB))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_CLOB);
                    }
                    if (supportedDataTypes.Contains(VSDataType.SQL_TYPE_BLOB))
                    {
                        supportedDataTypes.Remove(VSDataType.SQL_TYPE_BLOB);
                    }
                }
            }
        }

        protected override object CheckWithTheSubClass(string whichProp)
        {
           
            return null;
        }

        /// <summary>
        /// Registers a command for each editable property and then the subclass ones. Any exception
        /// is swallowed, so registration stops at the first failure with no sign that it happened.
        /// </summary>
        public override void AddPropertyCommands()
        {
            //create property commands with all the metadata you want
            try
            {
                PropertyCommands.Add(new PropertyCommand("Name", true, false));
                PropertyCommands.Add(new PropertyCommand("Length", true, false));
                    PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                    PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
                PropertyCommands.Add(new PropertyCommand("IsBinaryData", true, false));
                PropertyCommands.Add(new PropertyCommand("Units", true, false));
                PropertyCommands.Add(new PropertyCommand("Mode", true, false));
                PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
                PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
                PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
                PropertyCommands.Add(new PropertyCommand("Storage", true, false));
                PropertyCommands.Add(new PropertyCommand("Reserve", true, false));
                PropertyCommands.Add(new PropertyCommand("Like_OwnerName", true, false));
                PropertyCommands.Add(new PropertyCommand("Like_TableName", true, false));
                PropertyCommands.Add(new PropertyCommand("Like_ColumnName", true, false));
                PropertyCommands.Add(new PropertyCommand("References_Type", true, false));
                PropertyCommands.Add(new PropertyCommand("References_DefaultNull", true, false));
                PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));

                AddSubClassPropertyCommands();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Gives an empty array, never null, when there is no connection or no schemas are found.
        /// </summary>
        public string[] populateTblOwner()
        {
            int count = 0;
            if (null != vsConnInst)
            {   
                 ArrayList arrSchemas;

                IBM.Data.Tools.Utilities.Common.UIUtilities.GetListOfSchemas(vsConnInst.DataConn, out arrSchemas);
                
                if ((null != arrSchemas) && (arrSchemas.Count != 0))
                {
                    string[] qualifiers = new string[arrSchemas.Count];

                    foreach (string s in arrSchemas)
                    {
                        // The cast assumes every schema entry is a string; any other element type
                        // makes the foreach throw.
                        qualifiers[count++] = s;
                    }

                    return qualifiers;
                }
            }

            return new string[0];
        }

        public string[] populateTblName(string owner)
        {
             // A null or blank owner yields an empty list with no database call. Otherwise the
             // trimmed owner is formatted as an identifier before lookup.
             if ((owner != null) && (owner.Trim().Length > 0))
             {
                 owner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(owner.Trim());
               
             }
             else
             {

                 return new string[0];
             }


             SchemaObject sObj = new SchemaObject(owner);


            // Tables are loaded from the connection only when the schema object has none, so an
            // owner with no tables is queried again on each call.
            if (sObj.ListOfTables == null || sObj.ListOfTables.Count == 0)
            {
                sObj.VSLoadTheTables(vsConnInst);
            }


                    if ((null != sObj.ListOfTables) && (sObj.ListOfTables.Count != 0))
                    {
                        TableObject tObj;
                         string[] qualifiers = new string[sObj.ListOfTables.Count];



                         for (int i = 0; i < sObj.ListOfTables.Count; ++i)
                         {
                             tObj = (TableObject)sObj.ListOfTables.GetByIndex(i);

                             // Names come in the schema list's index order.
                             qualifiers[i] = tObj.Name;
                         }

                         return qualifiers;
                }
                else
                {
                     return new string[0];
                     
                }
         
        }

        public string[] populateTblColName(string owner, string table)
        {
            // Both owner and table must be non-blank. Each is trimmed and formatted the same way
            // as in populateTblName, so the comparison below is made in formatted form.
            if ((owner != null) && (owner.Trim().Length > 0) && (table != null) && (table.Trim().Length > 0))
            {
                owner = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(owner.Trim());
                table = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(table.Trim());


            }
            else
            {

                return new string[0];
            }

            SchemaObject sObj = new SchemaObject(owner);

            if (sObj.ListOfTables == null || sObj.ListOfTables.Count == 0)
            {
                sObj.VSLoadTheTables(vsConnInst);

            }


            TableObject tObj;

            bool bFound = false;

            if ((null != sObj.ListOfTables) && (sObj.ListOfTables.Count != 0))
            {
                for (int i = 0; (i < sObj.ListOfTables.Count) && (!bFound); ++i)
                {
                    tObj = (TableObject)sObj.ListOfTables.GetByIndex(i);

                    // Table names are compared with exact, case-sensitive string equality against
                    // the formatted name.
                    if ((tObj.Name).Equals(table))
                    {
                        string[] qualifiers = new string[tObj.Columns.Count];



                        for (int j = 0; j < tObj.Columns.Count; ++j)
                        {


                            // Each column entry in the table is cast straight to a string.
                            qualifiers[j] = (string)tObj.Columns.GetByIndex(j);
                        }

                        bFound = true;
                        // Returns on the first table that matches, so bFound never gets to end the
                        // loop itself.
                        return qualifiers;
                    }
                }
            }

            // If no table matches, the result is an empty array, not null.
            return new string[0];
        }
    }
}
