/*
 * Supplies the zSeries column property sheet: new columns default to a nullable VARCHAR of the
 * default length, Formula reads and writes the column model's Formula, and QueryListBox answers
 * dropdown requests keyed by localized property label. The data type list depends on the column's
 * action flag: ALTER offers the connection's equivalent types or only the current type, CREATE
 * offers every supported type sorted, and any other flag gives null. Units come back as a bare
 * string array rather than a ListBox, and Formula gets a text editor widget.
 */
using System;
using System.Collections.Generic;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using System.ComponentModel;
using IBM.Data.Tools.Property;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using static IBM.Data.Tools.BravoZa.ServerCore;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    public class TableColumnPropertiesZ : TableColumnPropertiesDB2
    {
        public string[] dtypes = IBM.Data.Tools.db2vcmui.nongui.IBMDB2DataType.DBTYPE_LIST;
        
        public TableColumnPropertiesZ(VSConnection vsConn)
            : 
            base(vsConn)
        {            
        }
        /// <summary>
        /// New columns start as nullable VARCHAR with the default length.
        /// </summary>
        protected override void setDefaults()
        {
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
            this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            this.AllowNulls = true;
        }

        #region Computed Columns

        /// <summary>
        /// Browsable(false) keeps Formula out of the standard property grid; its DisplayName key is
        /// the same one QueryListBox loads to recognize the Formula label.
        /// </summary>
        [Category("TABCOLS_WGT_COMPUTED_COL_SPEC")]
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("TABCOLS_WGT_FORMULA")]
        [Browsable(false)]		
        [Description("TABCOLS_WGT_FORMULA_Desc")]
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
        #endregion Computed Columns

        public override Object QueryListBox(string whichProp)
        {
            ListBox whichLstBox = new ListBox();
            // Labels arrive as localized text, so each branch compares against the loaded string
            // for its key; an unmatched label falls through to the hook at the end.
            if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
            {
                // A column being modified may change only to one of the equivalent types. With no
                // connection or no equivalents, it keeps its current type.
                if (string.Compare(m_col.ActionFlag, ACTION_FLAG.ALTER.ToString(), true) == 0)
                {
                    string[] equivtypes = null;
                    bool temp = false;
                    if (this.VsConnInst != null)
                    {
                        equivtypes = this.VsConnInst.GetEquivalentTypes(this.DataType);
                        if (equivtypes != null && equivtypes.Length > 0)
                        {
                            temp = true;
                            whichLstBox.Items.AddRange(equivtypes);
                            return whichLstBox;
                        }
                    }
                    // Reaching this point means no equivalent types were added, so temp is always
                    // false here and the current type becomes the only choice.
                    if (temp == false)
                    {
                        whichLstBox.Items.AddRange(new Object[] { this.DataType });
                        return whichLstBox;
                    }
                }
                else if (string.Compare(m_col.ActionFlag, ACTION_FLAG.CREATE.ToString(), false) == 0)
                {
                    // New columns can take any supported type, sorted for display.
                    List<string> dtypeList = vsConnInst.GetSupportedDataTypes();
                    // The CREATE test matches case-sensitively, unlike ALTER, so a flag such as
                    // "create", or any flag other than these two, skips both branches and the
                    // method returns null.
                    dtypeList.Sort();
                    whichLstBox.Items.AddRange(dtypeList.ToArray());
                    return whichLstBox;
                }
            }
            else if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")))
            {
                // Unlike the other branches, this one returns a plain string array, so a caller
                // may receive a ListBox, a string array, a widget or null.
                string[] strUnits = new string[3];
                strUnits[0] = CNLS.loadString("BYTES");
                strUnits[1] = CNLS.loadString("MEGA_BYTES");
                strUnits[2] = CNLS.loadString("GIGA_BYTES");
                return strUnits;
            }

            else if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
            {
            
                // Launch text editor for formula
                GUI.Widgets.TextEditorWidget widget = new GUI.Widgets.TextEditorWidget();                 
                // The widget receives this whole property object, not just the formula string.
                widget.ContainedProperties = this;
                return widget;
            }
            // Properties not handled above go to the subclass hook, which returns null here.
            return CheckWithTheSubClass(whichProp);
        }

        protected override object CheckWithTheSubClass(string whichProp)
        {
            return null;
        }
    }
}
