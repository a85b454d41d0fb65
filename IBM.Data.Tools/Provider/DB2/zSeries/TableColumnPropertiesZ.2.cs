/*
 * Adapts the DB2 table-column property sheet for zSeries. New columns default to a nullable
 * VARCHAR of the default length, and the column's generation expression is exposed as Formula. For
 * the data-type dropdown, only the current type is offered unless the column's generation code is
 * CREATE or MODIFY. In those cases the connection's equivalent types are offered, or the full
 * sorted list when it returns none. Units get a fixed localized list, Formula gets a text editor
 * widget, and any other label goes to the base class hook.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Widgets;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.db2vcmui;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class TableColumnPropertiesZ : TableColumnPropertiesDB2 
	{

		public String[] dtypes = nongui.DataTypeList.Names;

		public TableColumnPropertiesZ(VSConnection vsConn) : base(vsConn)
		{
		}


		protected override void setDefaults()
		{
             this.DataType = VSDataType.SQL_TYPE_VARCHAR;
			this.Length= VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
			// Unlike the parameter defaults, a new column starts out nullable.
			this.AllowNulls=true;
		}


		#region PropertyBrowser

		[DisplayName("TABCOLS_WGT_FORMULA")]
		[Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
		[Description("TABCOLS_WGT_FORMULA_Desc")]
		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		[Browsable(false)]
		public override string Formula
		{
			get
			{
				return m_col.GENERATIONEXPR;
			}
			set
			{
				m_col.SetGenerationExpr(value);
			}
		}

		public override object QueryListBox(string whichProp)
		{
			ListBox lb = new ListBox();

			if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
			{

				// The comparison ignores case, so a code of "create" counts as CREATE. Any other
				// code, including null, offers only the current type.
				if ((String.Compare(m_col.GENERATIONCODE, DBObject.ACTION_FLAG.MODIFY.ToString(),true )!=0) 
					&& (String.Compare(m_col.GENERATIONCODE, DBObject.ACTION_FLAG.CREATE.ToString(),true)!=0))
				{
					lb.Items.Add(DataType);
					return lb;
				}

				string[] equiv = this.VsConnInst.GetEquivalentTypes(DataType);
                // A null or empty result means no equivalence information, so every supported type is
                // offered, sorted.
                if (equiv == null || equiv.Length == 0)
				{
					System.Collections.Generic.List<string> types_V82 = this.vsConnInst.GetSupportedDataTypes();
					types_V82.Sort();
					lb.Items.AddRange(types_V82.ToArray());
					return lb;				
				}


                // A non-empty array offers exactly the equivalent types.
                if (equiv != null && equiv.Length > 0)
                {
                    lb.Items.AddRange(equiv);
                    return lb;
                }
            }
            else if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")))
			{
				// Here units come back inside a ListBox, not as a bare array.
				lb.Items.AddRange(new Object[]{CNLS.loadString("BYTES"), 
											CNLS.loadString("MEGA_BYTES"), 
											CNLS.loadString("GIGA_BYTES")});
				return lb;
			}
			else if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
			{
				TextEditorWidget ted = new TextEditorWidget();
				// The widget is given this object as its ContainedProperties.
				ted.ContainedProperties = this;

				return ted;

			}		

			// Calls the base class's hook directly, not the override below, which always returns
			// null.
			object result = base.CheckWithTheSubClass(whichProp);
			return result;
		}

		protected override object CheckWithTheSubClass(string whichProp)
		{
			return null;
		}
		#endregion

	}
}
