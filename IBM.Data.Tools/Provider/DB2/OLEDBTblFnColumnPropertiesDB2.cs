/*
 * Exposes a table-function column in the property grid by forwarding each editable property to a
 * wrapped parameter object held in m_sp. The VSConnection constructor builds m_sp from the
 * connection and then seeds VARCHAR with its default length; the other constructor only stores the
 * object it is given. QueryListBox supplies the drop-down choices the grid asks for by localized
 * property name, and passes the connection's data types through FilterDataTypes.
 * AddPropertyCommands registers the editable properties by their member names.
 */
using System;
using System.Collections.Generic;
using IBM.Data.DB2;
using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;
using IBM.Data.Tools;
using System.Data.Common;
using System.ComponentModel;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.Parser.Common;
using IBM.Data.Tools.DevTool.Common;
using IBM.Data.Tools.DevTool.Database;
using IBM.Data.Tools.DevTool.Table;
using IBM.Data.Tools.Appmgr.Common;
using IBM.Data.Tools.Property;
using System.Data.OleDb;
using IBM.Data.Tools.Connection.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.DevTool;
using IBM.Data.Tools.DevTool.ExportPane.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using IBM.Data.Tools.Utilities;
using System.Drawing.Design;

using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2

{
    public class OLEDBTblFnColumnPropertiesDB2 : OLEDBTblFnColumnProperties
    {
        /// <summary>
        /// Every overridden property reads and writes through this object, so it must be set before
        /// any property is touched.
        /// </summary>
        protected IBM.Data.Tools.BravoZa.w m_sp;
        public string[] dtypes = IBM.Data.Tools.db2vcmui.nongui.an.a;
        public OLEDBTblFnColumnPropertiesDB2(BravoZa.w param)
        {
            // Stores the given object as is; unlike the VSConnection constructor, no default data
            // type or length is applied.
            this.m_sp = param;
        }
        public OLEDBTblFnColumnPropertiesDB2(VSConnection vsConn)
            : base(vsConn)
        {
            // m_sp must exist before init runs, because the DataType and Length setters it calls
            // write through m_sp.
            this.m_sp = new IBM.Data.Tools.BravoZa.w(vsConn);
            init();
        }
        /// <summary>
        /// Gives a new column a usable starting definition: VARCHAR with the default VARCHAR
        /// length, both written through the overridden setters below.
        /// </summary>
        private void init()
        {
            this.DataType = VSDataType.SQL_TYPE_VARCHAR; // set it to the most basic type
            this.Length = VSDataType.SQL_DEFAULT_VARCHAR_LENGTH;
        }

        #region OverriddenProperties
        [Browsable(false)]
        public override IBM.Data.Tools.BravoZa.IParameter ContainedObject
        {
            get
            {
                return m_sp;
            }
            set
            {
                // The cast throws InvalidCastException for any IParameter implementation that is
                // not a w.
                this.m_sp = (w)value;

            }
        }
        [Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("OLEDBCOL_WGT_COL_TYPE_DESC")]
        [DisplayName("SPPARAM_WGT_DATA_TYPE")]
        public override string DataType
        {
            get
            {
                // A missing _pi yields an empty string instead of a null dereference.
                if (m_sp._pi == null)
                    return "";
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp._pi.getFirstDataTypePart());
            }
            set
            {
                m_sp._pi.setFirstDataTypePart(value);
            }
        }
        [DisplayName("SPPARAM_WGT_LENGTH")]
        [Editor(typeof(int), typeof(int))]
        [Category("SPPARAM_WGT_GENERAL")]
        [Description("OLEDBCOL_WGT_COL_LENGTH_DESC")]
        public override int Length
        {
            get
            {
                return m_sp.getLength();
            }
            set
            {
                m_sp.setLength(value);
            }
        }
        [DisplayName("SPPARAM_WGT_PRECISION")]
        [Description("OLEDBCOL_WGT_COL_PRECISION_DESC")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        public override int Precision
        {
            get
            {
                return m_sp.getPrecision();
            }
            set
            {
                m_sp.setPrecision(value);
            }
        }
        [DisplayName("SPPARAM_WGT_SCALE")]
        [Description("OLEDBCOL_WGT_COL_SCALE_DESC")]
        [Editor(typeof(int), typeof(int))]
        [Category("SPPARAM_WGT_GENERAL")]
        public override int Scale
        {
            get
            {
                return m_sp.getScale();
            }
            set
            {
                m_sp.setScale(value);
            }
        }
        [TypeConverter(typeof(PropertyList))]
        [Description("OLEDBCOL_WGT_COL_UNIT_DESC")]
        [DisplayName("SPPARAM_WGT_UNITS")]
        [Category("SPPARAM_WGT_GENERAL")]
        public override string Units
        {
            get
            {
                return m_sp.getLengthUnits();
            }
            set
            {
                m_sp.setLengthUnits(value);
            }
        }
        public override Object QueryListBox(string whichProp)
        {
            ListBox _lbox = new ListBox();

            // whichProp is compared with the localized text CNLS.loadString returns for each key,
            // not with member names. Only the data type branch returns a ListBox; the units and
            // mode branches return string arrays, so callers must handle both result types.
            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_DATA_TYPE")))
            {
                // The list comes from vsConnInst and is sorted before filtering; FilterDataTypes
                // removes by value, so the sorted order survives the removals.
                List<string> cItems = vsConnInst.GetSupportedDataTypes();
                cItems.Sort();
                FilterDataTypes(ref cItems);
                _lbox.Items.AddRange(cItems.ToArray());
                return _lbox;
            }
            
            else if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_UNITS")))
            {
                string[] sa = new string[] 
                            { 
                                CNLS.loadString("BYTES"), CNLS.loadString("MEGA_BYTES"), CNLS.loadString("GIGA_BYTES") 
                            };
                return sa;
            }
            else if(whichProp.Equals(CNLS.loadString("SPPARAM_WGT_MODE")))
            {
                                
                string[] ss = new string[]
                            {
                               
                                CNLS.loadString("PARAM_TYPE_IN"), 
                                CNLS.loadString("PARAM_TYPE_OUT"),
                                CNLS.loadString("PARAM_TYPE_IN_OUT")
                            };
                return ss;
            }
            // Unmatched names go to the subclass hook, which returns null in this class.
            return CheckWithTheSubClass(whichProp);
        }
        /// <summary>
        /// Removes type names the connected provider does not support, based on feature checks
        /// against VsConnInst; with a null VsConnInst the list is left untouched. List.Remove has
        /// no effect when a name is absent, so each removal is harmless if the type was never
        /// listed.
        /// </summary>
        private void FilterDataTypes(ref List<string> dataTypes)
        {
            if (VsConnInst != null)
            {
                if (!VsConnInst.IsFeatureSupported(ProviderFeature.ROWID_DATATYPE))
                {
                    dataTypes.Remove("ROWID");
                }

                if (!VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK))
                {
                    dataTypes.Remove("DATALINK");
                }

                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARCHAR))
                {
                    // The name may be listed with or without a space. If the unspaced LONGVARCHAR
                    // is present only it is removed, otherwise the spaced form is tried. For
                    // example, a list holding LONG VARCHAR loses that entry, because
                    // Contains("LONGVARCHAR") is false.
                    if (dataTypes.Contains("LONGVARCHAR"))
                        dataTypes.Remove("LONGVARCHAR");
                    else
                        dataTypes.Remove("LONG VARCHAR");
                }

                if (!VsConnInst.IsFeatureSupported(ProviderFeature.LONG_VARGRAPHIC))
                {
                    if (dataTypes.Contains("LONGVARGRAPHIC"))
                        dataTypes.Remove("LONGVARGRAPHIC");
                    else
                        dataTypes.Remove("LONG VARGRAPHIC");
                }
            }
        }

        #endregion
        /// <summary>
        /// Extension point for derived classes; returning null here means QueryListBox offers no
        /// choices for any property it does not handle itself.
        /// </summary>
        protected override object CheckWithTheSubClass(string whichProp)
        {
            //This is a place holder method for checking properties with in the derived class
            return null;
        }
        public override void AddPropertyCommands()
        {
            // Any exception is swallowed: registrations already added stay in PropertyCommands,
            // the remaining ones and the subclass hook are skipped, and the caller gets no signal.
            try
            {
                // Command names are the property member names as strings, so renaming Length,
                // Precision, Scale, DataType, Comment or Units requires changing these literals.
                PropertyCommands.Add(new PropertyCommand("Length", true, false));
                PropertyCommands.Add(new PropertyCommand("Precision", true, false));
                PropertyCommands.Add(new PropertyCommand("Scale", true, false));
                PropertyCommands.Add(new PropertyCommand("DataType", true, false));
                PropertyCommands.Add(new PropertyCommand("Comment", true, false));
                PropertyCommands.Add(new PropertyCommand("Units", true, false));
                AddSubClassPropertyCommands();
            }
            catch (Exception)
            {
            }
        }
    }
}
