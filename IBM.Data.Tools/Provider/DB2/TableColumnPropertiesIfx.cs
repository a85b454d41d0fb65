using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.GUI.Widgets;
using IBM.Data.DB2; 
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.DB2
{
	/// <summary>
	/// Property-grid wrapper around one TableColumn. Every browsable property reads and writes
	/// straight through to m_col, so the grid and the column object never hold separate copies of a
	/// value.
	/// </summary>
	public class TableColumnPropertiesIfx : TableColumnProperties
	{



		protected TableColumn m_col;

		/// <summary>
		/// This counter is static, so it is shared by every instance. Default names keep counting
		/// up across all columns made in the process, not per table.
		/// </summary>
		private static int m_Num;
		public ArrayList compatibleDTypes_Int = null;
		public ArrayList compatibleDTypes_Decimal = null;
		public ArrayList compatibleDTypes_Float = null;
		public ArrayList compatibleDTypes_Char = null;
		public ArrayList compatibleDTypes_Graphic = null;
		public ArrayList compatibleDTypes_Binary = null;
		public ArrayList compatibleDTypes_Date = null;

		public TableColumnPropertiesIfx(VSConnection vsConn)
			: base(vsConn)
		{
			// m_col must exist before setDefaults runs, because the DataType, Length and
			// AllowNulls setters write into it.
			m_col = new TableColumn(vsConn);
			setDefaults();
			// The name is cleared after the defaults are applied, so a new column starts with no
			// name rather than a generated one.
			m_col.Name = "";
		}

		protected virtual void setDefaults()
		{
			DataType = VSDataType.SQL_TYPE_VARCHAR;
			Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			AllowNulls = true;
		}

		//WGT_NAME
		#region NAME

		[Browsable(false)]
		private string getANewName()
		{
			// The counter is bumped before use, so the first name ends in 1. For example, if the
			// loaded string were "Column", successive calls would give "Column1", "Column2" and so
			// on.
			m_Num++;
			return CNLS.loadString("DEFAULT_COL_NAME") + m_Num;
		}

		
		/// <summary>
		/// Hidden from the grid. The setter casts, so assigning an IColumn that is not a
		/// TableColumn throws InvalidCastException.
		/// </summary>
		[Browsable(false)]
		public override IColumn ContainedObject
		{
			get
			{
				return m_col;
			}
			set
			{
				this.m_col = (TableColumn)value;
			}
		}

		
		[DisplayName("TABCOLS_WGT_COLUMN_NAME")]
		[Description("TABCOLS_WGT_COLUMN_NAME_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		public override string Name
		{
			get
			{
				// The getter returns the formatted identifier while the setter stores the value
				// unchanged, so the value read back can differ from the value written.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_col.Name);
			}
			set
			{
				m_col.Name = value;
			}
		}
		#endregion

		//WGT_DATATYPE
		#region DATATYPE


		[DisplayName("TABCOLS_WGT_DATA_TYPE")]
		[Description("TABCOLS_WGT_DATA_TYPE_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
		public override string DataType
		{
			get
			{
				// A column with no data type object shows as an empty string rather than throwing.
				if (m_col.Dtype == null)
				{
					return "";
				}
				// Formatted the same way as Name, so comparisons against DataType see the
				// formatted form.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_col.Dtype.Type);
			}
			set
			{
				m_col.Dtype.Type = value;
			}
		}
		#endregion

		//WGT_COMMENT
		#region COMMENT
		[DisplayName("TABCOLS_WGT_COMMENT")]
		[Description("TABCOLS_WGT_COMMENT_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		[Browsable(false)]
		public override string Comment
		{
			get
			{
				return m_col.Comment;
			}
			set
			{
				m_col.Comment = value;
			}
		}
		#endregion

		//WGT_ALLOW_NULLS
		#region ALLOW NULLS

		[DisplayName("TABCOLS_WGT_ALLOW_NULLS")]
		[Description("TABCOLS_WGT_ALLOW_NULLS_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[TypeConverter(typeof(bool))]
		public override bool AllowNulls
		{
			get
			{
				return m_col.AllowNulls;
			}
			set
			{
				m_col.AllowNulls = value;
			}
		}

		#endregion

		//WGT_PRIKEY
		#region IS_PRIKEY

		[DisplayName("TABCOLS_WGT_PKEY")]
		[Description("TABCOLS_WGT_PKEY_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[TypeConverter(typeof(bool))]
		public override bool IsPrimaryKey
		{
			get
			{
				return m_col.IsPrimaryKey;
			}
			set
			{
				m_col.IsPrimaryKey = value;
			}
		}
		#endregion  

		//WGT_BINARY_DATA
		#region BINARY
		
		[DisplayName("TABCOLS_WGT_BINARY_DATA")]
		
		[Description("TABCOLS_WGT_BINARY_DATA_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[TypeConverter(typeof(bool))]
		[Browsable(false)]
		public override bool IsBinaryData
		{
			get
			{
				return m_col.IsBinaryData;
			}
			set
			{
				m_col.IsBinaryData = value;
			}
		}
		#endregion

		//WGT_PERSIST
		#region ISPERSISTENT

		[DisplayName("TABCOLS_WGT_IS_PERSISTED")]
		[Description("TABCOLS_WGT_IS_PERSISTED_Desc")]
		[Category("TABCOLS_WGT_IDENTITY_SPEC")]
		[TypeConverter(typeof(bool))]
		[Browsable(false)]
		public override bool IsPersisted
		{
			get
			{
				return m_col.IsPersisted;
			}
			set
			{
				m_col.IsPersisted = value;
			}
		}
		#endregion

		//IS IDENTITY
		#region ISIDENTITY

		/// <summary>
		/// IS IDENTITY
		/// </summary>
		
		[DisplayName("TABCOLS_WGT_IS_IDENTITY")]
		[Description("TABCOLS_WGT_IS_IDENTITY_Desc")]
		[Category("TABCOLS_WGT_IDENTITY_SPEC")]
		[TypeConverter(typeof(bool))]
		[Browsable(false)]
		public override bool IsIdentity
		{
			get
			{
				return m_col.IsIdentity;
			}
			set
			{
				m_col.IsIdentity = value;
			}
		}
		#endregion  

		#region SCHEMA

		/// <summary>
		/// DATATYPE SCHEMA NAME
		/// </summary>
		
		[DisplayName("TABCOLS_WGT_IDS_DATATYPE_SCHEMA")]
		[Description("TABCOLS_WGT_IDS_DATATYPE_SCHEMA_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		public override string DataTypeSchema
		{
			get
			{
				return SQLIdentifierFormatter.FormatUserIdentifier(m_col.DataTypeSchema);
			}
			set
			{
				m_col.DataTypeSchema = value;
			}
		}
		#endregion        
		#region LENGTH

		[DisplayName("TABCOLS_WGT_LENGTH")]
		[Description("TABCOLS_WGT_LENGTH_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(int), typeof(int))]
		public override int Length
		{
			get
			{
				return m_col.Length;
			}
			set
			{
				m_col.Length = value;
			}
		}
		#endregion          

		#region PRESICION

		[DisplayName("TABCOLS_WGT_PRECISION")]
		[Description("TABCOLS_WGT_PRECISION_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(int), typeof(int))]
		public override int Precision
		{
			get
			{
				return m_col.Precision;
			}
			set
			{
				m_col.Precision = value;
			}
		}
		#endregion

		#region SCALE

		[DisplayName("TABCOLS_WGT_SCALE")]
		[Description("TABCOLS_WGT_SCALE_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(int), typeof(int))]
		public override int Scale
		{
			get
			{
				return m_col.Scale;
			}
			set
			{
				m_col.Scale = value;
			}
		}
		#endregion

		//NUM ROWS TO PERSIST
		#region NUMROWS

		[DisplayName("TABCOLS_WGT_NUM_TO_PERSIST")]
		[Description("TABCOLS_WGT_NUM_TO_PERSIST_Desc")]
		[Category("TABCOLS_WGT_IDENTITY_SPEC")]
		[Editor(typeof(int), typeof(int))]
		[Browsable(false)]
		public override int NumRowsToPersist
		{
			get
			{
				return m_col.NumRowsToPersist;
			}
			set
			{
				m_col.NumRowsToPersist = value;
			}
		}
		#endregion

		//FORMULA
		#region FORMULA

		[Description("TABCOLS_WGT_FORMULA_Desc")]
		[Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
		[Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
		[Browsable(false)]
		[DisplayName("TABCOLS_WGT_FORMULA")]
		public override string Formula
		{
			get
			{
				return m_col.Formula;
			}
			set
			{
				m_col.Formula = value;
			}
		}
		#endregion

		//DEFAULT VALUE
		#region DEFAULTVALUE

		/// <summary>
		/// DEFAULT VALUE
		/// </summary>

		[DisplayName("TABCOLS_WGT_DEFAULT_VALUE")]
		[Description("TABCOLS_WGT_DEFAULT_VALUE_Desc")]
		[Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
		[Editor(typeof(string), typeof(string))]
		public override string DefaultValue
		{
			get
			{
				return m_col.DefaultValue;
			}
			set
			{
				m_col.DefaultValue = value;
			}
		}
		#endregion

		#region IDENTITY_INCREMENT

		[DisplayName("TABCOLS_WGT_IDENTITY_INCREMENT")]
		[Description("TABCOLS_WGT_IDENTITY_INCREMENT_Desc")]
		[Category("TABCOLS_WGT_IDENTITY_SPEC")]
		[Editor(typeof(int), typeof(int))]
		[Browsable(false)]
		public override int IdentityIncrement
		{
			get
			{
				return m_col.IdentityIncrement;
			}
			set
			{
				m_col.IdentityIncrement = value;
			}
		}
		#endregion

		//WGT_IDENT_SEED
		#region IDENTITY_SEED

		[DisplayName("TABCOLS_WGT_IDENTITY_SEED")]
		[Description("TABCOLS_WGT_IDENTITY_SEED_Desc")]
		[Category("TABCOLS_WGT_IDENTITY_SPEC")]
		[Editor(typeof(int), typeof(int))]
		[Browsable(false)]
		public override int IdentitySeed
		{
			get
			{
				return m_col.IdentitySeed;
			}
			set
			{
				m_col.IdentitySeed = value;
			}
		}
		#endregion

		#region UNITS
		[DisplayName("TABCOLS_WGT_UNITS")]
		[Description("TABCOLS_WGT_UNITS_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[TypeConverter(typeof(PropertyList))]
		[Browsable(false)]
		public override string Units
		{
			get
			{
				return m_col.Units;
			}
			set
			{
				m_col.Units = value;
			}
		}
		#endregion

		#region STARTINDEX

		[DisplayName("TABCOLS_WGT_START_INDEX")]
		[Description("TABCOLS_WGT_START_INDEX_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(int), typeof(int))]
		public int StartIndex
		{
			get
			{
				return m_col.StartIndex;
			}
			set
			{
				m_col.StartIndex = value;
			}
		}
		#endregion

		#region  TIMEQUALIFIER

		[DisplayName("TABCOLS_WGT_TIME_QUALIFIER")]
		[Description("TABCOLS_WGT_TIME_QUALIFIER_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		public string TimeQualifier
		{
			get
			{
				return m_col.TimeQualifier;
			}
			set
			{
				m_col.TimeQualifier = value;
			}
		}

		#endregion


		#region Storage
		[DisplayName("TABCOLS_WGT_Storage")]
		[Description("TABCOLS_WGT_Storage_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(string), typeof(string))]
		[Browsable(false)]
		public string Storage
		{
			get
			{
				return m_col.Storage;
			}
			set
			{
				m_col.Storage = value;
			}
		}
		#endregion

		#region Reserve
		[DisplayName("TABCOLS_WGT_Reserve")]
		[Description("TABCOLS_WGT_Reserve_Desc")]
		[Category("TABCOLS_WGT_GENERAL")]
		[Editor(typeof(int), typeof(int))]
		public int Reserve
		{
			get
			{
				return m_col.Reserve;
			}
			set
			{
				m_col.Reserve = value;
			}
		}
		#endregion

		/// <summary>
		/// The property is matched by its localized display string, not by its code name. The key
		/// strings here must therefore stay in step with the DisplayName attributes. Depending on
		/// the property, this returns a ListBox, a string array or an editor widget.
		/// </summary>
		public override object QueryListBox(string whichProp)
		{
			ListBox lb = new ListBox();
			if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
			{
				//add type and any compatible types.
				if (String.Compare(m_col.ActionFlag, ((int)ServerCore.ACTION_FLAG.ALTER).ToString(), true) == 0)
				{
					// When an existing column is altered, only types equivalent to the current one
					// are offered, so the column cannot be switched to an unrelated type.
					string[] compatibleTypes = null;
					bool bTypesAreSet = false;
					if (VsConnInst.IsFeatureSupported(ProviderFeature.EquivalentDataTypeNamesSupport) && VsConnInst != null)
					{
						compatibleTypes = VsConnInst.GetEquivalentTypes(DataType);
						if (compatibleTypes != null && compatibleTypes.Length != 0)
						{
							bTypesAreSet = true;
							// This returns straight away, so the current type is not added a
							// second time on top of the equivalents.
							lb.Items.AddRange(compatibleTypes);
							return lb;
						}
					}
					// If the connection gives no equivalents, or an empty list, the current type
					// is offered as the only choice. In that case the data type effectively cannot
					// be changed.
					if (!bTypesAreSet)
					{
						lb.Items.AddRange(new object[] { DataType });
						return lb;
					}
				}
				else if (String.Compare(m_col.ActionFlag, ((int)ServerCore.ACTION_FLAG.CREATE).ToString(), false) == 0)
				{
					// A new column may take any type the connection supports. The list is sorted
					// before display, so the order shown does not depend on the order the provider
					// returns.
					List<string> typesSet = vsConnInst.GetSupportedDataTypes();
					typesSet.Sort();
					lb.Items.AddRange(typesSet.ToArray());
					return lb;
				}
			}
			else if (whichProp.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("TABCOLS_WGT_UNITS")))
			{
				// These are fixed choices for Units, returned as localized strings rather than a
				// ListBox.
				return new string[] { IBM.Data.Tools.Utilities.Common.CNLS.loadString("BYTES"), IBM.Data.Tools.Utilities.Common.CNLS.loadString("MEGA_BYTES"), IBM.Data.Tools.Utilities.Common.CNLS.loadString("GIGA_BYTES") };
			}
			else if (whichProp.Equals(IBM.Data.Tools.Utilities.Common.CNLS.loadString("TABCOLS_WGT_FORMULA")))
			{
				// The editor is given this object as its ContainedProperties, so text entered for
				// Formula is written back through the Formula property.
				TextEditorWidget te = new TextEditorWidget();
				te.ContainedProperties = this;
				return te;
			}
			// Anything not matched above falls through to here. This includes the data type when
			// the action flag is neither alter nor create.
			return this.CheckWithTheSubClass(whichProp);
		}

		/// <summary>
		/// This class adds no extra editors, so unmatched properties get null.
		/// </summary>
		protected override object CheckWithTheSubClass(string whichProp)
		{
			return null;
		}

		/// <summary>
		/// Add list of parameters which are need to be enabled or disabled 
		/// mainly based on the action flag,
		/// and connection
		/// </summary>
		public override void AddPropertyCommands()
		{
			// Each command refers to a property by its code name as a string. Renaming a property
			// without updating the string here breaks the link silently.
			try
			{

				// Name, the size fields and DataType are listed first and share the same flags as
				// the other general properties.
				PropertyCommands.Add(new PropertyCommand("Name", true, false));

				PropertyCommands.Add(new PropertyCommand("Length", true, false));
				PropertyCommands.Add(new PropertyCommand("Precision", true, false));
				PropertyCommands.Add(new PropertyCommand("Scale", true, false));
				PropertyCommands.Add(new PropertyCommand("DataType", true, false));

				// Comment, Formula, the identity settings, IsBinaryData, IsPersisted,
				// NumRowsToPersist and Units take false for the first flag. These match the
				// properties marked Browsable(false) above, apart from Storage.
				PropertyCommands.Add(new PropertyCommand("Comment", false, false));
				PropertyCommands.Add(new PropertyCommand("AllowNulls", true, false));
				PropertyCommands.Add(new PropertyCommand("DataTypeSchema", true, false));
				PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
				PropertyCommands.Add(new PropertyCommand("Formula", false, false));
				PropertyCommands.Add(new PropertyCommand("IdentityIncrement", false, false));
				PropertyCommands.Add(new PropertyCommand("IdentitySeed", false, false));
				PropertyCommands.Add(new PropertyCommand("IsBinaryData", false, false));
				PropertyCommands.Add(new PropertyCommand("IsIdentity", false, false));
				PropertyCommands.Add(new PropertyCommand("IsPersisted", false, false));
				PropertyCommands.Add(new PropertyCommand("IsPrimaryKey", true, false));
				PropertyCommands.Add(new PropertyCommand("NumRowsToPersist", false, false));
				PropertyCommands.Add(new PropertyCommand("Units", false, false));
				// StartIndex, TimeQualifier, Storage and Reserve are declared only in this class,
				// not as overrides, yet they are listed the same way as the inherited properties.
				PropertyCommands.Add(new PropertyCommand("StartIndex", true, false));
				PropertyCommands.Add(new PropertyCommand("TimeQualifier", true, false));
				PropertyCommands.Add(new PropertyCommand("Storage", true, false));
				PropertyCommands.Add(new PropertyCommand("Reserve", true, false));

			}
			catch (Exception)
			{
				
			}
		}

	}
}
