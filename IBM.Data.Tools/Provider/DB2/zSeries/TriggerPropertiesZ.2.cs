/*
 * Specializes the DB2 trigger properties with a default trigger body and with the settings used
 * for altering a trigger. SetProviderDefaults stores the text built by genText into
 * m_trigger.TRIGTEXT. EnableDisableProperties_Alter makes the SQL editor and the name read-only,
 * hides the columns section, and registers the trigger's property commands.
 */
namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	#region Class TriggerProperties 

	using System.Windows.Forms;
    using Microsoft.VisualStudio.Data;

	using IBM.Data.Tools.BravoZa;
    using IBM.Data.Tools.Property;
    using IBM.Data.Tools.Provider.Common;
    using IBM.Data.Tools.Provider.DB2;
	using IBM.Data.Tools.Utilities.Common;
	


	public class TriggerPropertiesZ : TriggerPropertiesDB2 
	{
		#region Constructors
		public TriggerPropertiesZ() : base()
		{
		}
		public TriggerPropertiesZ(DataConn dataConn) : base(dataConn)
		{
		}
		#endregion


		/// <summary>
		/// sets the default trigger text
		/// </summary>
		/// <param name="designer"> the current designer for sql, xml, etc. </param>
		/// <returns>nothing</returns>
		public override void SetProviderDefaults(System.String designer)
		{
			// The designer argument is not used; TRIGTEXT is always replaced with the generated
			// text.
			this.m_trigger.TRIGTEXT = genText();
		}

		private string genText()
		{
			string text = "";
			try
			{	
				// The text is built up step by step: a WHEN condition, then a BEGIN ATOMIC block
				// holding one statement, then END, with lines separated by \n. If a loadString
				// call throws, the partial text is still returned. For example, a failure at the
				// first load returns just "WHEN( ".
				text = "WHEN( ";
				text += CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0") + " )";
				text += "\nBEGIN ATOMIC";
				text += "\n" + CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1") + ";";
				text += "\nEND";
			}
			catch(System.Exception e) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Wizard).TraceError, e.StackTrace);
			}
			return text;
		}

		/// <summary>
		/// Sets which properties are enabled and visible when altering a trigger
		/// </summary>
		public override void EnableDisableProperties_Alter()
		{
			try
			{
			    // These flags are set before any command is added, so they still apply if adding a
			    // command throws.
			    this.SQLEditorReadOnly = true;
			    this.ColumnsSectionVisible = false;
			    this.NameInGridReadOnly = true;

				PropertyCommands.Add( new PropertyCommand("Name", true, true ));
				PropertyCommands.Add( new PropertyCommand("SchemaName", true, true) );
				PropertyCommands.Add( new PropertyCommand("TriggerTime", true, true) );
				PropertyCommands.Add( new PropertyCommand("TriggerEvent", true, true) );
				PropertyCommands.Add( new PropertyCommand("TriggerFrequency", true, true) );
				PropertyCommands.Add( new PropertyCommand("TriggerMode", true, true) );
				PropertyCommands.Add( new PropertyCommand("CreationTime", true, true) );
				PropertyCommands.Add( new PropertyCommand("Definer", true, true) );
				PropertyCommands.Add( new PropertyCommand("Qualifier", true, true) );
				// The four old and new row and table reference entries are the only ones here
				// whose first argument is false; all entries pass true as the second argument.
				PropertyCommands.Add( new PropertyCommand("OldRowRef", false, true) );
				PropertyCommands.Add( new PropertyCommand("NewRowRef", false, true) );
				PropertyCommands.Add( new PropertyCommand("OldTableRef", false, true) );
				PropertyCommands.Add( new PropertyCommand("NewTableRef", false, true) );
			}
			catch( System.Exception e ) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.Wizard).TraceError, e.StackTrace);
			}
		}


	}
	#endregion
}
