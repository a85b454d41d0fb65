/*
 * Extends the DB2 parameter property wrapper with array elements, array type and a default value
 * that the grid can show. Both constructors record the ProcedureIv71 that QueryDialog later uses
 * to fetch array type details. When the grid asks for the array type dialog, the array objects
 * come back as a DataTable. An empty result shows a warning and no dialog; otherwise frmArrayTypes
 * opens with that table and the wrapped parameter.
 */
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using System;
using System.ComponentModel;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.Provider.Common;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.gui;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
    public class SPParamPropIv71 : SPParamPropertiesDB2
    {
        private VSConnection vsConnection;
        private Parameter param;
        private ProcedureIv71 procI71;
        #region constructors
        /// <summary>
        /// QueryDialog dereferences procI71, which both constructors set.
        /// </summary>
        public SPParamPropIv71(ProcedureIv71 procI71)
            : base(procI71.VsConnectionInst)
        {
            this.vsConnection = procI71.VsConnectionInst;
            this.procI71 = procI71;
        }
        /// <summary>
        /// Takes procI71 from the parameter's connection, whose procedures provider it is.
        /// </summary>
        public SPParamPropIv71(Parameter param)
            : base(param)
        {
            this.param = param;
            // The "as" cast yields null when the connection's procedures provider is some other
            // type.
            this.procI71 = param.VsConnInst.ProceduresFolderProvider as ProcedureIv71;
        }
        #endregion

        #region PropertyDescriptors (Browsable)

        /// <summary>
        /// ReadOnly(true) only blocks editing in the grid; code can still set m_sp.ArraySize
        /// through the setter.
        /// </summary>
        [Description("SPPARAM_WGT_ARRAY_ELEMENTS_Desc")]
        [DisplayName("SPPARAM_WGT_ARRAY_ELEMENTS")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(int), typeof(int))]
        [ReadOnly(true)]
        public int ArrayElements
        {
            get
            {
                return m_sp.ArraySize;
            }
            set
            {
                m_sp.ArraySize = value;
            }
        }

        [Description("SPPARAM_WGT_ARRAY_TYPE_Desc")]
        [DisplayName("SPPARAM_WGT_ARRAY_TYPE")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(IBM.Data.Tools.Property.PropertyButton), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(IBM.Data.Tools.Property.PropertyButton))]
        [ReadOnly(true)]
        public String ArrayType
        {
            // The getter returns the formatted identifier while the setter stores the raw text, as
            // with Name.
            get
            {
                return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.ArrayType);
            }
            set
            {
                m_sp.ArrayType = value;
            }
        }

        /// <summary>
        /// Unlike the hidden base property, which returns null and ignores writes, this one is
        /// shown and reads and writes m_sp.DefaultValue.
        /// </summary>
        [Browsable(true)]
        [Description("SP_IDS_DEFAULT_VALUE_DESC")]
        [DisplayName("SP_IDS_DEFAULT_VALUE")]
        [Category("SPPARAM_WGT_GENERAL")]
        [Editor(typeof(string), typeof(string))]
        public override String DefaultValue { get{ return m_sp.DefaultValue; } set{ m_sp.DefaultValue = value; } }
        #endregion

        /// <summary>
        /// this is an overriden method that will add sub class specific property commands
        /// </summary>
        protected override void AddSubClassPropertyCommands()
        {
            // The base AddPropertyCommands calls this inside its try block after its ten commands,
            // so these three come last and any exception here is swallowed.
            PropertyCommands.Add(new PropertyCommand("ArrayElements", true, false));
            PropertyCommands.Add(new PropertyCommand("ArrayType", true, false));
            PropertyCommands.Add(new PropertyCommand("DefaultValue", true, false));
        }

        public override Form QueryDialog(string whichProp)
        {
            Form qdialogBox = null;
            // The match is on the localized label, as in QueryListBox; any other label returns
            // null.
            if (whichProp.Equals(CNLS.loadString("SPPARAM_WGT_ARRAY_TYPE")))
            {
                VSCommand command = procI71.GetDbArrayObjectDetails();

                System.Data.DataTable dt = command.GetDataTable();
                if (dt != null)
                {
                    dt.TableName = "ArrayType";
                }
               
                // A null or empty table shows a warning and returns null, so the caller gets no
                // dialog.
                if (dt == null || dt.Rows.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(CNLS.loadString("SPPARAM_UDT_ARRAY_WARNING"));
                    //This means procedures eihter doesn't have udts or array type defined by user
                    return qdialogBox;
                }
                // The cast throws InvalidCastException unless the wrapped parameter is a
                // Parameter.
                qdialogBox = new frmArrayTypes(dt, (Parameter)this.ContainedObject);
                qdialogBox.StartPosition = FormStartPosition.CenterParent;
            }
            return qdialogBox;
        }

    }
}
