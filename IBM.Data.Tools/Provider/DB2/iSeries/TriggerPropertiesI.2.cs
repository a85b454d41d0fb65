/*
 * Adjusts the generic trigger property page for this server. SetProviderDefaults narrows the
 * trigger mode choices to ROW and STATEMENT and fills the trigger actions with a template built by
 * GetTriggerBody. EnableDisableProperties_Alter makes the SQL editor and the name read-only and
 * hides the column section when an existing trigger is altered. Failures in each method are traced
 * with their stack trace and not rethrown, so the page keeps whatever state had been reached when
 * the failure occurred.
 */
using System;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Property;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// 
	/// </summary>
	public class TriggerPropertiesI : TriggerPropertiesDB2
	{
		/// <summary>
		/// 
		/// </summary>
		public TriggerPropertiesI():base()
		{
		}
		public TriggerPropertiesI(DataConn dataConn)
			:base(dataConn)
		{
		}

		/// <summary>
		/// This method will be called when the default trigger body text must be set.
		/// </summary>
		public override void SetProviderDefaults(string designer)
		{			
			// The designer argument is not consulted, and the mode list is replaced outright,
			// dropping any list the base had set.
			try
			{
				// Reset some of the values from within the generic base
				triggerModeList = new string[2];
				triggerModeList[0] = Trigger.TRIGGER_MODE.ROW.ToString();
				triggerModeList[1] = Trigger.TRIGGER_MODE.STATEMENT.ToString();

				//Set the default SQL Text
				m_trigger.Actions = GetTriggerBody();
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(((int)VSComponent.VSC_DC_VISUAL_COMPONENT)).TraceError, e.StackTrace );
			}
		}

		/// <summary>
		/// Produces "WHEN( text )", then "BEGIN ATOMIC", one statement ending in a semicolon, and
		/// "END", with the lines joined by \n and the text taken from localized strings. If loading
		/// a string fails, the partly built text is returned.
		/// </summary>
		private string GetTriggerBody()
		{
			//Build trigger body
			String triggerBody = "";
			try
			{
				triggerBody = "WHEN( ";
				triggerBody += CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0") + " )";
				triggerBody += "\nBEGIN ATOMIC";
				triggerBody += "\n" + CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1") + ";";
				triggerBody += "\nEND";
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(((int)VSComponent.VSC_DC_VISUAL_COMPONENT)).TraceError, e.StackTrace );
			}

			return triggerBody;
		}//GetTriggerBody

		/// <summary>
		/// 
		/// </summary>
		public override void EnableDisableProperties_Alter()
		{
			try
			{

				//We are dealing with an alter, so make sure the SQL edit window is not visible
				SQLEditorReadOnly = true;

				//We are dealing with an alter, so make sure the column editor is not visible
				ColumnsSectionVisible = false;

				//Trigger name is visible, but not modifiable
				NameInGridReadOnly = true;

				// Every property listed, from Name through NewTableRef, is registered with the
				// same two flags set to true.
				PropertyCommands.Add(new PropertyCommand("Name", true, true));
				PropertyCommands.Add(new PropertyCommand("SchemaName", true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerTime", true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerEvent", true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerMode", true, true));
				PropertyCommands.Add(new PropertyCommand("CreationTime", true, true));
				PropertyCommands.Add(new PropertyCommand("Definer", true, true));
				PropertyCommands.Add(new PropertyCommand("Qualifier", true, true));
				PropertyCommands.Add(new PropertyCommand("OldRowRef", true, true));
				PropertyCommands.Add(new PropertyCommand("NewRowRef", true, true));
				PropertyCommands.Add(new PropertyCommand("OldTableRef", true, true));
				PropertyCommands.Add(new PropertyCommand("NewTableRef", true, true));
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(((int)VSComponent.VSC_DC_VISUAL_COMPONENT)).TraceError, e.StackTrace );
			}
		}//EnableDisableProperties_Alter
	}//TriggerPropertiesI

}
