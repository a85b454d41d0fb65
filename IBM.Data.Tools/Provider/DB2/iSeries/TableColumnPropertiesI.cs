using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.DataType.Common;
using Microsoft.VisualStudio.Data;
using IBM.Data.DB2;
using System;
using System.Data.SqlClient;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Widgets;
using IBM.Data.Tools.db2vcmui.nongui;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    /// <summary>
    /// Cotainer class
    /// </summary>
    public class TableColumnPropertiesI : TableColumnPropertiesDB2
    {
        /// <summary>
        /// Variant of the column properties for midrange servers. Here Formula is hidden from the
        /// grid.
        /// </summary>
        public string[] dtypes = IBMDB2DataType.DBTYPE_LIST;

        public TableColumnPropertiesI(VSConnection vsConn)
            : base(vsConn)
        {
        }

        /// <summary>
        /// Overrides the base defaults with the same values. It is called from the base
        /// constructor, before this class's constructor body runs.
        /// </summary>
        protected override void setDefaults()
        {
            this.DataType = VSDataType.SQL_TYPE_VARCHAR;
            Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
            AllowNulls = true; //All columns are nullable by default except Identity Col
        }

        /// <summary>
        /// Browsable(false) keeps the formula out of the property grid on this server type. Value
        /// storage stays the same as in the base class.
        /// </summary>
        [Editor(typeof(PropertyCombo), typeof(System.Drawing.Design.UITypeEditor)),
                    DisplayName("TABCOLS_WGT_FORMULA"),
                    Category("TABCOLS_WGT_COMPUTED_COL_SPEC"),
                    Description("TABCOLS_WGT_FORMULA_Desc"),
                    Browsable(false)]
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

        public override Object QueryListBox(String whichProp)
        {
            ListBox LB = new ListBox();
            if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
            {
                if (string.Compare(m_col.ActionFlag, ServerCore.ACTION_FLAG.ALTER.ToString(), true) == 0)
                {
                    System.String[] eTypes = null;
                    bool ret = false;
                    // Unlike the base class, equivalent types are asked for without checking for
                    // feature support first.
                    if (VsConnInst != null)
                    {
                        eTypes = VsConnInst.GetEquivalentTypes(DataType);
                        if (eTypes != null && eTypes.Length > 0)
                        {
                            ret = true;
                            LB.Items.AddRange(eTypes);
                            return LB;
                        }
                    }//VsConnInst!=null

                    if (!ret)
                    {
                        LB.Items.AddRange(new object[] { DataType });
                        return LB;
                    }
                }
                //For Insert check if the list box contains all the datatype supported by this column
                if (string.Compare(m_col.ActionFlag, ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
                {
                    List<string> returning = vsConnInst.GetSupportedDataTypes();
                    returning.Sort();
                    LB.Items.AddRange(returning.ToArray());
                    return LB;

                }
            } // if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))
            else
            {
                if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS")))
                {
                    string[] sizing = {CNLS.loadString("BYTES"),
                                CNLS.loadString("MEGA_BYTES"),
                                CNLS.loadString("GIGA_BYTES")};

                    return sizing;
                }
                else
                {
                    if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
                    {
                        TextEditorWidget editor = new TextEditorWidget();
                        editor.ContainedProperties = this;
                        return editor;
                    }//if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_FORMULA")))
                }//if(whichProp.Equals(CNLS.loadString("TABCOLS_WGT_UNITS"))

            }//if (whichProp.Equals(CNLS.loadString("TABCOLS_WGT_DATA_TYPE")))

            return CheckWithTheSubClass(whichProp);
        }//public System.Object QueryListBox(System.String whichProp)
        /// <summary>
        /// Add additional properties to the QueryListBox, if necessary
        /// </summary>
        /// <param name="whichProp"></param>
        /// <returns></returns>
        protected override Object CheckWithTheSubClass(string whichProp)
        {
            return null;
        }

    }

}
