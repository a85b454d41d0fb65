/*
 * Extends the stored-procedure parameter property sheet with array elements, array type and
 * default value, each read from and written to m_sp. AddSubClassPropertyCommands registers those
 * three properties by name. When QueryDialog is asked for the array type property, it fetches
 * array types through procZ11 and opens frmArrayTypes on the contained parameter. If no array
 * types exist, it shows a warning and returns null.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
    using IBM.Data.DB2;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.Utilities.Common;
    using IBM.Data.Tools.Widgets;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing.Design;
    using System.Windows.Forms;

    public class SPParamPropZv11 : SPParamPropertiesDB2
    {
        private VSConnection vsConnection;
        private Parameter param;
        /// <summary>
        /// Supplies GetDbArrayObjectDetails to QueryDialog and is set by both constructors.
        /// </summary>
        private ProcedureZv11 procZ11;

        /// <summary>
        /// Sets procZ11, which QueryDialog needs to look up array types.
        /// </summary>
        public SPParamPropZv11(ProcedureZv11 procZ11)
            : base(procZ11.VsConnectionInst)
        {
            this.vsConnection = procZ11.VsConnectionInst;
            this.procZ11 = procZ11;
        }

        /// <summary>
        /// Takes procZ11 from the parameter's connection, whose procedures provider it is.
        /// </summary>
        public SPParamPropZv11(Parameter param)
            : base(param)
        {
            this.param = param;
            // The as cast leaves procZ11 null when the connection's procedures provider is some
            // other type.
            this.procZ11 = param.VsConnInst.ProceduresFolderProvider as ProcedureZv11;
        }

        [ReadOnly(true), DisplayName("SPPARAM_WGT_ARRAY_ELEMENTS"), Category("SPPARAM_WGT_GENERAL"), Description("SPPARAM_WGT_ARRAY_ELEMENTS_Desc"), Editor(typeof(int), typeof(int))]
        public int ArrayElements
        {
            get => m_sp.ArraySize;
            set => m_sp.ArraySize = value;
        }

        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyButton)), Editor(typeof(IBM.Data.Tools.Property.PropertyButton), typeof(UITypeEditor)), Category("SPPARAM_WGT_GENERAL"), DisplayName("SPPARAM_WGT_ARRAY_TYPE"), ReadOnly(true), Description("SPPARAM_WGT_ARRAY_TYPE_Desc")]
        public string ArrayType
        {
            // Reads go through FormatUserIdentifier, while writes store the value as given.
            get => SQLIdentifierFormatter.FormatUserIdentifier(m_sp.ArrayType);
            set => m_sp.ArrayType = value;
        }

        [DisplayName("SP_IDS_DEFAULT_VALUE"), Description("SP_IDS_DEFAULT_VALUE_DESC"), Category("SPPARAM_WGT_GENERAL"), Editor(typeof(string), typeof(string)), Browsable(true)]
        public override string DefaultValue
        {
            get => m_sp.DefaultValue;
            set => m_sp.DefaultValue = value;
        }

        protected override void AddSubClassPropertyCommands()
        {
            // The names passed here match the property names declared above.
            base.PropertyCommands.Add(new PropertyCommand("ArrayElements", true, false));
            base.PropertyCommands.Add(new PropertyCommand("ArrayType", true, false));
            base.PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
        }

        public override Form QueryDialog(string whichProp)
        {
            Form vsugf = null;
            // whichProp is compared with the localized text of SPPARAM_WGT_ARRAY_TYPE, the same
            // key that the ArrayType DisplayName names; any other property yields null.
            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_ARRAY_TYPE")))
            {
                // The array type list comes from the procedure provider's catalog query and is
                // read into a DataTable.
                VSCommand myvscmd = procZ11.GetDbArrayObjectDetails();

                DataTable dtArrayTypes = myvscmd.GetDataTable();
                // TableName is set only when a table was returned, so a null table reaches the
                // warning below.
                if (dtArrayTypes != null) dtArrayTypes.TableName = "ArrayType";

                if (dtArrayTypes == null || dtArrayTypes.Rows.Count == 0)
                {
                    MessageBox.Show(CNLS.loadString("SPPARAM_UDT_ARRAY_WARNING"));
                    // No form is returned, and this line is reached only after the modal warning
                    // box has closed.
                    return vsugf; // null
                }
                // The dialog gets the array type rows and the parameter being edited, and it opens
                // centred over its parent.
                vsugf = new frmArrayTypes(dtArrayTypes, (Parameter)ContainedObject);
                vsugf.StartPosition = FormStartPosition.CenterParent;
            }

            return vsugf;
        }//QueryDialog(string whichProp)
    }//class
}//namespace
