/*
 * Lets a property grid edit a stored-procedure parameter by wrapping a DB2SPParam. The overridden
 * properties read from and write to that wrapped object, and names are shown through
 * SQLIdentifierFormatter. The connection constructor builds a new parameter and seeds it with
 * VARCHAR, the default length and IN mode. QueryListBox fills the dropdowns, matching on the
 * localized label: data types come from the connection, sorted, then pruned by StringArray to what
 * the server supports, while units and mode get fixed localized lists. A group of hidden
 * properties return fixed empty values and ignore writes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Windows.Forms;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI;
using IBM.Data.Tools.GUI.Widgets;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.db2vcmui;


namespace IBM.Data.Tools.Provider.DB2
{
	public class SPParamPropertiesDB2 : SPParamProperties
	{
		protected DB2SPParam m_sp;
		public String[] dtypes = nongui.DataTypeList.Names;
		/// <summary>
		/// Static, so the counter is shared by every instance in the process; GetUniqueParamName
		/// increments it before appending, so the first name it builds ends in 1, the next in 2,
		/// whichever instance asks.
		/// </summary>
		private static int dl = 0;
		/// <summary>
		/// Adopts an existing parameter as is, without running setDefaults, so its type, length and
		/// mode are kept.
		/// </summary>
		public SPParamPropertiesDB2(DB2SPParam param)
		{
			m_sp = param;
		}

		public SPParamPropertiesDB2(VSConnection vsConn) : base(vsConn)
		{        
			m_sp = new DB2SPParam(vsConn);
			// Must come after m_sp is assigned, because every setter used in setDefaults writes
			// straight into m_sp.
			setDefaults();
		}

		private void setDefaults()
		{
			// The DataType setter writes m_sp.DataTypeObj.Name, so this needs the new parameter's
			// DataTypeObj to exist already.
			DataType = VSDataType.SQL_TYPE_VARCHAR;
			this.Length= VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			this.Mode = DB2SPParam.ParamMode.IN.ToString();
		}

		[Browsable(false)]
		public override IParameter ContainedObject
		{
			get { return this.m_sp; }
			// The cast throws InvalidCastException if the value is not a DB2SPParam.
			set { this.m_sp = (DB2SPParam)value; }
		}


		[DisplayName("SPPARAM_WGT_COLUMN_NAME")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_COLUMN_NAME_Desc")]
		[Editor(typeof(string), typeof(string))]
		public override string Name
		{
			get
			{
				// Reads return the formatted identifier but writes store the raw value, so a value
				// read back may differ from the text that was written.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.Name);
			}
			set
			{
				m_sp.Name = value;
			}
		}

		[DisplayName("SPPARAM_WGT_DATA_TYPE")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_DATA_TYPE_Desc")]
		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		public override string DataType
		{
			get
			{
				// A parameter with no type object shows an empty string instead of throwing.
				if (m_sp.DataTypeObj == null)
					return "";
				else
					return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeObj.Name);
			}
			set
			{
				m_sp.DataTypeObj.Name = value;
			}  
		}

		[DisplayName("SPPARAM_WGT_DATA_TYPE_SCHEMA")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_DATA_TYPE_SCHEMA_Desc")]
		[Editor(typeof(String), typeof(String))]
		public override string DataTypeSchema
		{
			get
			{
				return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.DataTypeSchema);
			}
			set
			{
				m_sp.DataTypeSchema = value;
			}
		}

		[DisplayName("SPPARAM_WGT_LENGTH")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_LENGTH_Desc")]
		[Editor(typeof(int), typeof(int))]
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

		[DisplayName("SPPARAM_WGT_PRECISION")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_PRECISION_Desc")]
		[Editor(typeof(int),typeof(int))]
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

		[DisplayName("SPPARAM_WGT_SCALE")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_SCALE_Desc")]
		[Editor(typeof(int), typeof(int))]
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

		[DisplayName("SPPARAM_WGT_BINARY_DATA")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_BINARY_DATA_Desc")]
		[TypeConverter(typeof(bool))]
		public override bool IsBinaryData
		{
			get
			{
				return m_sp.IsBinaryData;
			}
			set
			{
				m_sp.IsBinaryData = value;
			}
		}

		[DisplayName("SPPARAM_WGT_UNITS")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_UNITS_Desc")]
		[TypeConverter(typeof(PropertyList))]
		[Browsable(true)]
		public override string Units
		{
			get
			{
				// Units live on the parameter itself and are read and written through GetUnits and
				// SetUnits.
				return m_sp.GetUnits();
			}
			set
			{
				m_sp.SetUnits(value);
			}
		}

		[DisplayName("SPPARAM_WGT_COMMENT")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Editor(typeof(String), typeof(String))]
		[Description("SPPARAM_WGT_COMMENT_Desc")]
		[Browsable(false)]
		public override string Comment
		{
			get
			{
				return m_sp.Comment;
			}
			set
			{
				m_sp.Comment = value;
			}
		}

		[DisplayName("SPPARAM_WGT_MODE")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_MODE_Desc")]
		[TypeConverter(typeof(PropertyList))]
		public override string Mode
		{
			get
			{
				// Returns the enum name, for example "INOUT", which the setter below accepts
				// again.
				return m_sp.ParamType.ToString();
			}
			set
			{
				// A null value falls back to IN, the same mode setDefaults chooses.
				if (value == null)
					value = DB2SPParam.ParamMode.IN.ToString();

				// Normalizing first makes " inout " match the INOUT branch.
				value = value.Trim().ToUpper();

				if (value.Equals("IN"))
				{    
					m_sp.ParamType = DB2SPParam.ParamMode.IN;
				}
				else if (value.Equals("INOUT"))
				{     
					m_sp.ParamType = DB2SPParam.ParamMode.INOUT;
				}
				else
				{
					// Every other text becomes OUT, including "OUT" itself, an empty string or
					// "xyz".
					m_sp.ParamType = DB2SPParam.ParamMode.OUT;
				}
			}
		}

		[Browsable (false)]      
		private string GetUniqueParamName()
		{
			dl++;
			return CNLS.loadString("SP_DEFAULT_PARAM_NAME") + dl;
		}
 
		public override object QueryListBox(string whichProp)
		{
			ListBox lb = new ListBox();

			// whichProp is matched against the localized display label, not the property name. The
			// data-type case returns a ListBox, but units and mode return plain string arrays, so
			// callers must handle both shapes.
			if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_DATA_TYPE")))
			{
				List<string> types_V82 = vsConnInst.GetSupportedDataTypes();
				// Sorting happens before pruning, so the remaining entries stay in alphabetical
				// order.
				types_V82.Sort();
				StringArray(ref types_V82);
				lb.Items.AddRange (types_V82.ToArray());
				return lb;
			}
			else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_UNITS")))
				return new String[]{CNLS.loadString("BYTES"), 
										CNLS.loadString("MEGA_BYTES"), 
										CNLS.loadString("GIGA_BYTES")};
			else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
				return new String[]{CNLS.loadString("PARAM_TYPE_IN"), 
										CNLS.loadString("PARAM_TYPE_OUT"), 
										CNLS.loadString("PARAM_TYPE_IN_OUT")};
			
			// Labels that match nothing go to the subclass hook, which returns null in this class.
			object result = CheckWithTheSubClass(whichProp);
			return result;
		}

        /// <summary>
        /// Removes, in place, the data types the connected server does not support. With no
        /// connection, the list is left unchanged.
        /// </summary>
        private void StringArray(ref List<string> donttouch)
        {
            if (VsConnInst == null)
            {
                return;
            }

            if (!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_DATA_TYPE_LONG_VARCHAR))
            {
                // The two spellings are tried in order and at most one is removed. If both were
                // present, only "LONGVARCHAR" would go, and List.Remove drops only its first
                // occurrence.
                if (donttouch.Contains("LONGVARCHAR"))
                    donttouch.Remove("LONGVARCHAR");
                else if (donttouch.Contains("LONG VARCHAR"))
                    donttouch.Remove("LONG VARCHAR");
            }

            if (!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_DATA_TYPE_LONG_VARGRAPHIC))
            {
                if (donttouch.Contains("LONGVARGRAPHIC"))
                    donttouch.Remove("LONGVARGRAPHIC");
                else if (donttouch.Contains("LONG VARGRAPHIC"))
                    donttouch.Remove("LONG VARGRAPHIC");
            }

            if (!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_DATA_TYPE_DATALINK) && donttouch.Contains("DATALINK"))
            {
                donttouch.Remove("DATALINK");
            }

            if (!VsConnInst.IsFeatureSupported(ProviderFeature.SUPPORTS_DATA_TYPE_ROWID) && donttouch.Contains("ROWID"))
            {
                donttouch.Remove("ROWID");
            }

            // The checks below run only for servers that report RESTRICTS_SP_PARAM_DATA_TYPES; all
            // other servers stop here.
            if (!VsConnInst.IsFeatureSupported(ProviderFeature.RESTRICTS_SP_PARAM_DATA_TYPES))
            {
                return;
            }

            // Each of SERIAL, SERIAL8, TEXT, BYTE, CLOB and BLOB that is present is removed. For
            // example, a list holding both CLOB and BLOB loses both.
            if (donttouch.Contains(VSDataType.SQL_TYPE_SERIAL))
                donttouch.Remove(VSDataType.SQL_TYPE_SERIAL);
            if (donttouch.Contains(VSDataType.SQL_TYPE_SERIAL8))
                donttouch.Remove(VSDataType.SQL_TYPE_SERIAL8);
            if (donttouch.Contains(VSDataType.SQL_TYPE_TEXT))
                donttouch.Remove(VSDataType.SQL_TYPE_TEXT);
            if (donttouch.Contains(VSDataType.SQL_TYPE_BYTE))
                donttouch.Remove(VSDataType.SQL_TYPE_BYTE);
            if (donttouch.Contains(VSDataType.SQL_TYPE_CLOB))
                donttouch.Remove(VSDataType.SQL_TYPE_CLOB);
            if (donttouch.Contains(VSDataType.SQL_TYPE_BLOB))
                donttouch.Remove(VSDataType.SQL_TYPE_BLOB);
        }

		/// <summary>
		/// Subclasses override this to answer labels that QueryListBox does not handle; here it
		/// answers none.
		/// </summary>
		protected override object CheckWithTheSubClass(string whichProp)
		{
			return null;		
		}

		#region HelperMethods

		public override void AddPropertyCommands()
		{		
			// Any exception is swallowed. A failure partway keeps the commands added so far and
			// skips AddSubClassPropertyCommands.
			try
			{				
				PropertyCommands.Add(new PropertyCommand("Name",true, false));
				PropertyCommands.Add(  new PropertyCommand("Length", true, false));   
				PropertyCommands.Add(  new PropertyCommand("Precision", true, false));   
				PropertyCommands.Add(  new PropertyCommand("Scale", true, false));   
				PropertyCommands.Add(  new PropertyCommand("DataType", true, false));  
				PropertyCommands.Add(  new PropertyCommand("Comment", true, false));  
				PropertyCommands.Add(  new PropertyCommand("AllowNulls", true, false));   
				PropertyCommands.Add(  new PropertyCommand("IsBinaryData", true, false));  
				PropertyCommands.Add(  new PropertyCommand("Units", true, false));   
				PropertyCommands.Add(  new PropertyCommand("Mode", true, false));   
				// Runs last, so subclass commands follow the ten shared ones.
				AddSubClassPropertyCommands();
			}
			catch(Exception)
			{
			}

		}

		#endregion

		#region PropertyBrowser
		/// <summary>
		/// This and the properties below are hidden from the grid. Their getters return null, false
		/// or 0, and their setters discard the value.
		/// </summary>
		[Description("IDS_PARAM_SPECIFY_DTYPE_DESC")]
		[DisplayName("IDS_PARAM_SPECIFY_DTYPE")]
		[TypeConverter(typeof(PropertyList))]
		[Category("SPPARAM_WGT_GENERAL")]
		[Browsable(false)]
		public string DataTypeStyle
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[Category("IDS_PARAM_LIKE")]
		[DisplayName("IDS_PARAM_LIKE_OWNER")]
		[Description("IDS_PARAM_LIKE_OWNER_DESC")]
		[Browsable(false)]
		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		public string Like_OwnerName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("IDS_PARAM_LIKE_TABLE")]
		[Category("IDS_PARAM_LIKE")]
		[Description("IDS_PARAM_LIKE_TABLE_DESC")]
		[Browsable(false)]
		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		public string Like_TableName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("IDS_PARAM_LIKE_COL")]
		[Category("IDS_PARAM_LIKE")]
		[Description("IDS_PARAM_LIKE_COL_DESC")]
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		[Browsable(false)]
		public string Like_ColumnName
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("IDS_PARAM_REF_TYPE")]
		[Category("IDS_PARAM_REF")]
		[Description("IDS_PARAM_REF_TYPE_DESC")]
		[TypeConverter(typeof(PropertyList))]
		[Browsable(false)]
		public string References_Type
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("IDS_PARAM_REF_DEFAULT_TO_NULL")]
		[Category("IDS_PARAM_REF")]
		[Description("IDS_PARAM_REF_DEFAULT_TO_NULL_DESC")]
		[Browsable(false)]
		[TypeConverter(typeof(bool))]
		public bool References_DefaultNull
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		[DisplayName("SP_IDS_DEFAULT_VALUE")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SP_IDS_DEFAULT_VALUE_DESC")]
		[Browsable(false)]
		[Editor(typeof(String), typeof(String))]
		public string DefaultValue
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("TABCOLS_WGT_START_INDEX")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("TABCOLS_WGT_START_INDEX_Desc")]
		[Editor(typeof(int), typeof(int))]
		[Browsable(false)]
		public int StartIndex
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		[DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
		[Editor(typeof(string), typeof(string))]
		[Browsable(false)]
		public string TimeQualifier
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("TABCOLS_WGT_Storage")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("TABCOLS_WGT_Storage_Desc")]
		[Editor(typeof(string), typeof(string))]
		[Browsable(false)]
		public string Storage
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		[DisplayName("TABCOLS_WGT_Reserve")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("TABCOLS_WGT_Reserve_Desc")]
		[Browsable(false)]
		[Editor(typeof(int), typeof(int))]
		public int Reserve
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}		
		#endregion
	}
}
