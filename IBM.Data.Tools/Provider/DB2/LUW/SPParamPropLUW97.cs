/*
 * Presents one procedure parameter in a property grid. It adds three properties (array element
 * count, array type and default value), and each reads and writes the underlying m_sp object.
 * AddSubClassPropertyCommands registers those three properties as commands. When the array-type
 * property is chosen, QueryDialog runs the provider's array-type query and opens a picker over the
 * result. The Parameter-based constructor finds the provider through the parameter's connection,
 * cast to ProcedureLUWv97.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using IBM.Data.Tools.db2vcnui;
using EnvDTE;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.BravoZa;
using System.Data.OleDb;
using Microsoft.Win32;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class SPParamPropLUW97:SPParamPropertiesDB2
	{
		private VSConnection vsConnection;
		private IBM.Data.Tools.BravoZa.Parameter param;
        private ProcedureLUWv97 procLuw97;
		
        /// <summary>
        /// Sets procLuw97, which QueryDialog needs when the array type is picked; an instance built
        /// from a Parameter takes it from the parameter's connection.
        /// </summary>
        public SPParamPropLUW97(ProcedureLUWv97 procLuw97):base(procLuw97.VsConnectionInst)
		{
			vsConnection = procLuw97.VsConnectionInst;
            this.procLuw97 = procLuw97;	
		}
		
		public SPParamPropLUW97(IBM.Data.Tools.BravoZa.Parameter param):base(param)
		{
			this.param = param;
			// The "as" cast yields null when the connection's procedures provider is not a
			// ProcedureLUWv97.
			this.procLuw97 = param.VsConnInst.ProceduresFolderProvider as ProcedureLUWv97;
		}
		
		[DisplayName("SPPARAM_WGT_ARRAY_ELEMENTS")]
		[Category("SPPARAM_WGT_GENERAL")]
		[Description("SPPARAM_WGT_ARRAY_ELEMENTS_Desc")]
		[ReadOnly(true)]
		[Editor(typeof(System.Int32),typeof(System.Int32))]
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


		[Category("SPPARAM_WGT_GENERAL")]
		[TypeConverter(typeof(IBM.Data.Tools.Property.PropertyButton))]
		[Editor(typeof(IBM.Data.Tools.Property.PropertyButton), typeof(UITypeEditor))]
		[Description("SPPARAM_WGT_ARRAY_TYPE_Desc")]
		[ReadOnly(true)]
		[DisplayName("SPPARAM_WGT_ARRAY_TYPE")]
		public string ArrayType
		{
			get
			{
				// Only the getter formats the identifier for display; the setter stores the value
				// unchanged.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_sp.ArrayType);
			}
			set
			{
				m_sp.ArrayType = value;
			}
		}
		
		[Description("SP_IDS_DEFAULT_VALUE_DESC")]
		[Browsable(true)]
		[DisplayName("SP_IDS_DEFAULT_VALUE")]
		[Editor(typeof(System.String),typeof(System.String))]
		[Category("SPPARAM_WGT_GENERAL")]
		public override string DefaultValue
		{			
			get
			{
				return m_sp.DefaultValue;
			}
			set
			{
				m_sp.DefaultValue = value;
			}
		}
		protected override void AddSubClassPropertyCommands()
		{
			PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("ArrayElements",true,false));	
			PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("ArrayType",true,false));
			PropertyCommands.Add(new IBM.Data.Tools.Property.PropertyCommand("DefaultValue",true,false));
		}

		public override Form QueryDialog(string whichProp)
		{
			Form form = null;
			// whichProp is compared with the localized text of the same resource key that
			// ArrayType uses for its DisplayName.
			if(whichProp.Equals(CNLS.loadString("SPPARAM_WGT_ARRAY_TYPE")))
			{
				VSCommand vsCommand = procLuw97.GetDbArrayObjectDetails();
				DataTable dt = vsCommand.GetDataTable();
        	 	// With no array types to choose from, a warning is shown and null is returned, so
        	 	// no dialog opens.
        	 	if (dt == null ||dt.Rows.Count == 0)
        	 	{
       				MessageBox.Show(CNLS.loadString("SPPARAM_UDT_ARRAY_WARNING"));
       		 		return form;
        	 	}
           	    dt.TableName = "ArrayType";

				// The picker receives the array-type table along with the Parameter this property
				// object wraps.
				form =  new frmArrayTypes(dt,(IBM.Data.Tools.BravoZa.Parameter)ContainedObject);
				form.StartPosition = FormStartPosition.CenterParent;
			}
			return form;
		}
	}
}
