/*
 * Supplies trigger defaults and alter-mode settings on top of TriggerPropertiesDB2.
 * SetProviderDefaults fills the current trigger's text from getADefaultTrigText, and
 * EnableDisableProperties_Alter makes the SQL editor and grid name read-only, hides the columns
 * section and registers a fixed set of property commands.
 */
using System;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcmui;
using IBM.Data.Tools.db2vcutl;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class TriggerPropertiesLUW : TriggerPropertiesDB2
	{
		public TriggerPropertiesLUW() : base(){}
		public TriggerPropertiesLUW(DataConn dataConn) : base(dataConn){}

		public override void SetProviderDefaults(string designer)
		{
			// getADefaultTrigText reads the designer member, not this parameter.
			m_trigger.TriggerText = getADefaultTrigText();
		}


		private string getADefaultTrigText()
		{
			string trigText = "";
			try
			{
				// With designer "TABLE" the text becomes WHEN( x )\nBEGIN ATOMIC\ny;\nEND, where x
				// and y are loaded strings; any other value omits the WHEN line. A null designer
				// throws here, and the catch leads to an empty string being returned.
				if(designer.Equals("TABLE"))
				{
					trigText = "WHEN( ";
					trigText += CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0") + " )\n";
				}
 				trigText += "BEGIN ATOMIC";
 				trigText += "\n" + CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1") + ";";
 				trigText += "\nEND";
 			}
 			catch (Exception ex)
 			{
 				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_LUW).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData((int)LuwProviderFunc.TRIGGER_PROPERTIES_LUW_GET_DEFAULT_TRIGGER, 1, ex.StackTrace);
 			}
 			return trigText;
		}


		public override void EnableDisableProperties_Alter()
		{
			
			try
			{
				// Nine identifying properties are registered with true, true; the four row and
				// table reference entries differ only in their second argument, false.
				SQLEditorReadOnly = true;
                ColumnsSectionVisible=false;
				NameInGridReadOnly=true;
				this.PropertyCommands.Add(new PropertyCommand("Name",true, true));
				this.PropertyCommands.Add(new PropertyCommand("SchemaName"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerTime"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerEvent"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerFrequency"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerMode"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("CreationTime"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("Definer"	, true, true));
				this.PropertyCommands.Add(new PropertyCommand("Qualifier"			   , true, true));
				this.PropertyCommands.Add(new PropertyCommand("OldRowRef"	, false, true));
				this.PropertyCommands.Add(new PropertyCommand("NewRowRef"	, false, true));
				this.PropertyCommands.Add(new PropertyCommand("OldTableRef"	, false, true));
				this.PropertyCommands.Add(new PropertyCommand("NewTableRef"	, false, true));
			}
			catch (Exception ex)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DB2_LUW).TraceError, ex.StackTrace);
				VsaiDB2Trace.FncData((int)LuwProviderFunc.TRIGGER_PROPERTIES_LUW_ENABLE_DISABLE_PROPERTIES_ALTER,1, ex.StackTrace);
			}
		}
	}
}
