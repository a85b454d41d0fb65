/*
 * Supplies the column property page's defaults and the choices shown for its editable fields. A
 * new column starts as a nullable VARCHAR of the default length. QueryListBox chooses what to
 * return from the localized property name: a ListBox of data types, an array of size units, or a
 * text editor bound to this object for the formula. Anything else goes to CheckWithTheSubClass,
 * which here returns null.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Widgets;
using System.Collections.Generic;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// summary description for TableColumnPropertiesI.
	/// </summary>
	public class TableColumnPropertiesI : TableColumnPropertiesDB2
	{
		public String[] dtypes = db2vcmui.nongui.DataTypes.TypeNames;
		/// <summary>
		/// 
		/// </summary>
		/// <param name="vsConn"></param>
		public TableColumnPropertiesI(VSConnection vsConn):base(vsConn)
		{	
		}

		protected override void setDefaults()
		{
			this.DataType = VSDataType.SQL_TYPE_VARCHAR;
			this.Length	  = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			this.AllowNulls = true;
		}

		/// <summary>
		/// Formula 
		/// </summary>
		[DisplayName("TABCOLS_WGT_FORMULA")]
		[Browsable(false)]
		[Description("TABCOLS_WGT_FORMULA_Desc")]
		[Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
		[System.ComponentModel.Editor(typeof(IBM.Data.Tools.Property.PropertyCombo), typeof(UITypeEditor))]
		public override string Formula
		{
			get
			{
				// The formula is stored directly as the column's Expression, with no conversion
				// either way.
				return m_col.Expression;
			}
			set
			{
				m_col.Expression = value;
			}
		}
		
		/// <summary>
		/// QueryListBox 
		/// </summary>
		/// <param name="whichProp"></param>
		/// <returns></returns>
		public override Object QueryListBox(string whichProp)
		{
			ListBox listBox = new ListBox();

			//Param "DataType" has to be a combobox
			if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE"))) 
			{
				// For Alter, the action is matched without regard to case, and the choices are
				// limited to types equivalent to the current one. If none are known, or there is
				// no connection, only the current type is offered.
				if (string.Compare(m_col.Action, DBObject.ACTION_FLAG.Alter.ToString(), true) == 0)
				{
					string[] eq = null;

					if (VsConnInst != null)
					{
						eq = VsConnInst.GetEquivalentTypes(DataType);

						if (eq != null && eq.Length > 0)
						{
							listBox.Items.AddRange(eq);
							return listBox;
						}
					}

					listBox.Items.AddRange(new object [] {DataType});
					return listBox;
				}
				else if (string.Compare(m_col.Action, DBObject.ACTION_FLAG.Create.ToString(), false) == 0)
				{
					// For Create, matched case-sensitively, every supported type is offered in
					// sorted order. An action that is neither Alter nor Create falls through to
					// CheckWithTheSubClass.
					List<string> types = vsConnInst.GetSupportedDataTypes();
					types.Sort();
					listBox.Items.AddRange(types.ToArray());
					return listBox;
				}
			}
			else if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")))
			{
				// Returned as a plain string array rather than a ListBox.
				return new[] { CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") };
			}
			else if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
			{
				TextEditorWidget server = new TextEditorWidget();
				server.ContainedProperties = this;
				return server;
			}
			return CheckWithTheSubClass(whichProp);
		}
		
		protected override object CheckWithTheSubClass(string whichProp)
		{
			return null;
		}

	}
}
