/*
 * Supplies zSeries defaults and alter-mode property states for the trigger designer.
 * SetProviderDefaults fills the trigger body with a template built from two localized resource
 * strings. EnableDisableProperties_Alter locks the SQL editor and the identity fields while
 * leaving the transition references editable. Failures in either method are traced and swallowed.
 */
using System;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.BravoZa;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class TriggerPropertiesZ:IBM.Data.Tools.Provider.DB2.TriggerPropertiesDB2
	{
		public TriggerPropertiesZ() : base(){}
		public TriggerPropertiesZ(DataConn dataConn): base(dataConn){}

		/// <summary>
		/// The designer argument is not used, so every designer gets the same template text.
		/// </summary>
		public override void SetProviderDefaults(string designer)
		{
			m_trigger.TriggerText = getADefaultTrigText();
		}

		private string getADefaultTrigText()
		{
			// If a resource load throws, the partial text built so far, such as "WHEN( ", is
			// traced and returned.
			string retVal = "";
			try { 
				retVal = "WHEN( " ;
				retVal += CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0") + " )";
				// Lines are joined with a bare \n. The result is four lines: WHEN( ... ), BEGIN
				// ATOMIC, one statement ended by a semicolon, and END.
				retVal += "\nBEGIN ATOMIC";
				retVal += "\n" + CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1") + ";";
				retVal += "\nEND";
			} 
			catch ( Exception e) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRIGGER_P2).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(648, 1, e.StackTrace);
			}
			VsaiDB2Trace.FncData(648, 2, retVal);
			return retVal;
		}

		public override void EnableDisableProperties_Alter()
		{
			try {
				// In alter mode the SQL text and the grid name become read-only and the columns
				// section is hidden, before the per-property commands below are queued.
				SQLEditorReadOnly = true;
				ColumnsSectionVisible = false;
				NameInGridReadOnly = true;

				// Enables readonly - DB2 provider specific property
				base.PropertyCommands.Add(new PropertyCommand("Name", true, true));
				base.PropertyCommands.Add(new PropertyCommand("SchemaName", true, true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerTime", true, true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerEvent", true, true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true, true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerMode", true, true));
				base.PropertyCommands.Add(new PropertyCommand("CreationTime", true, true));
				base.PropertyCommands.Add(new PropertyCommand("Definer", true, true));
				base.PropertyCommands.Add(new PropertyCommand("Qualifier", true, true));

				// Disables readonly - DB2 provider specific property
				base.PropertyCommands.Add(new PropertyCommand("OldRowRef", false, true));
				base.PropertyCommands.Add(new PropertyCommand("NewRowRef", false, true));
				base.PropertyCommands.Add(new PropertyCommand("OldTableRef", false, true));
				base.PropertyCommands.Add(new PropertyCommand("NewTableRef", false, true));
			} catch (Exception e) {
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.TRIGGER_P2).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(647, 1, e.StackTrace);
			}
		}
	}
}
