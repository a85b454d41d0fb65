/*
 * Supplies trigger designer behaviour for create and alter. On create it seeds the trigger body
 * with a localized template. On alter it registers property commands for the trigger's identity,
 * timing, metadata and transition-reference fields, and it makes the SQL editor and name cell
 * read-only and hides the columns section.
 */
using System;
using System.Diagnostics;

using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;

using IBM.Data.Tools.BravoZa;
namespace IBM.Data.Tools.Provider.DB2.LUW
{
	public class TriggerPropertiesLUW : TriggerPropertiesDB2
	{		
		#region Constructors
		public TriggerPropertiesLUW() : base() {}
		public TriggerPropertiesLUW(DataConn dataConn) : base(dataConn) {}
		#endregion

		#region Create Utilities
		/// <summary>
		/// Overwrites m_trigger.triggerEvent with a fresh template each time it runs, so any body
		/// already held there is replaced.
		/// </summary>
		public override void SetProviderDefaults(string designer)
		{
			m_trigger.TriggerEvent = getDefaultTriggerEvent();
		}

		/// <summary>
		/// When designer is "TABLE" this builds "WHEN( &lt;text0&gt; )\nBEGIN
		/// ATOMIC\n&lt;text1&gt;;\nEND"; for any other value the WHEN line is left out and the text
		/// starts at BEGIN ATOMIC. If a resource lookup throws, the error is traced and whatever
		/// was built so far, possibly an empty string, is returned.
		/// </summary>
		private string getDefaultTriggerEvent()
		{
			string defaultTriggerEvent="";
			try
			{
				if (designer.Equals("TABLE"))
				{
					defaultTriggerEvent="WHEN( ";
					defaultTriggerEvent+=CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0")+ " )\n";
				}
				defaultTriggerEvent+="BEGIN ATOMIC";
				defaultTriggerEvent+="\n"+ CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1")+";";
				defaultTriggerEvent+="\nEND";
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError,e.StackTrace);;
			}
			return defaultTriggerEvent;
		}
		#endregion

		#region Alter Utilities

		public override void EnableDisableProperties_Alter()
		{
			try
			{
				SQLEditorReadOnly=true;
				ColumnsSectionVisible = false;
				NameInGridReadOnly = true;			

				//readonly
				base.PropertyCommands.Add(new PropertyCommand("Name",true,true));
				base.PropertyCommands.Add(new PropertyCommand("SchemaName",true,true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerTime",true,true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerEvent",true,true));	
				base.PropertyCommands.Add(new PropertyCommand("TriggerFrequency",true,true));
				base.PropertyCommands.Add(new PropertyCommand("TriggerMode",true,true));				
				base.PropertyCommands.Add(new PropertyCommand("CreationTime",true,true));
				base.PropertyCommands.Add(new PropertyCommand("Definer",true,true));								
				base.PropertyCommands.Add(new PropertyCommand("Qualifier",true,true));					
			
				// The transition references pass false as the second argument, unlike the fields
				// above, which pass true for both.
				PropertyCommands.Add(new PropertyCommand("OldRowRef",false,true));
				PropertyCommands.Add(new PropertyCommand("NewRowRef",false,true));
				PropertyCommands.Add(new PropertyCommand("OldTableRef",false,true));
				PropertyCommands.Add(new PropertyCommand("NewTableRef",false,true));
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Provider).TraceError,e.StackTrace);;
			}
		}

		#endregion
	
	}//end of classs
}//end of namespace
