using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Data;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.DB2;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Designer;

namespace IBM.Data.Tools.Provider.DB2.iSeries
{
	/// <summary>
	/// This is the Data Provider for iSeries(AS400).
	/// This class is responsible for creating triggers for tables on iSeries platforms.
	/// </summary>
	
	public class TriggerPropertiesI:TriggerPropertiesDB2
	{
		/// <summary>
		/// This function is the default constructor of this class.
		/// </summary>
		public		TriggerPropertiesI()
		{
			return;
		}

		/// <summary>
		/// This function intializes the DataConn member for iSeries data base.
		/// </summary>
		/// <param name="dataConn">DataConn object initalizer.</param>
		public		TriggerPropertiesI(DataConn dataConn):base(dataConn)
		{
			return;
		}

		/// <summary>
		/// This function is responsible for setting up the default values to the self defined variables.
		/// </summary>
		override public void	SetProviderDefaults(string designer)
		{
		try
		{
			triggerModeList	=	new string[2];
			// Each mode is stored at the index equal to its enum value, so the array of two
			// assumes DB2SQL and DB2ROW are the values 0 and 1; a new mode or
			// renumbered enum needs a larger array.
			triggerModeList[(int)Trigger.TRIGGER_MODE.DB2SQL]	=	Trigger.TRIGGER_MODE.DB2SQL.ToString();
			triggerModeList[(int)Trigger.TRIGGER_MODE.DB2ROW]	=	Trigger.TRIGGER_MODE.DB2ROW.ToString();
			// The default trigger body is built after the mode list, and if building it fails the
			// error is only logged and the trigger keeps whatever text it had.
			m_trigger.TriggerText					= getADefaultTrigText();
		}
		catch(Exception exc)
		{
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CommonWidgets).TraceError, exc.StackTrace);
			// MyChange // Added for Logging Error
			VsaiDB2Trace.FncData(538,(int)VsaiDB2Trace.Severity.ERROR,exc.StackTrace);
		}
		}

		/// <summary>
		/// Builds the placeholder body shown for a new trigger: a WHEN clause and a BEGIN ATOMIC
		/// block, each filled from a localized resource string.
		/// </summary>
		private string getADefaultTrigText()
		{
			string localTrigDef ="" ;
			try
			{
				// If loading a resource string throws, the partly built text is still returned, so
				// the caller can receive an incomplete body such as only "WHEN( ".
				localTrigDef="WHEN( ";
				localTrigDef+= CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0") + " )";
				localTrigDef += "\nBEGIN ATOMIC";
				localTrigDef += "\n"+CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1")+";";
				localTrigDef += "\nEND";
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CommonWidgets).TraceError, exc.StackTrace);
				//for logging error
				VsaiDB2Trace.FncData(537,(int)VsaiDB2Trace.Severity.ERROR,exc.StackTrace);
			}

			return localTrigDef;

		}

		/// <summary>
		/// This function overrides the base class method for enabling controls when alter is performed.
		/// This controls if possible are altered during alter operations.
		/// </summary>
		public		override void	EnableDisableProperties_Alter()
		{
		try
		{
			// On alter the SQL editor, column section and name cell become read-only, and every
			// listed property is marked with the same two flags.
			SQLEditorReadOnly					=	true;
			ColumnsSectionVisible				=	false;
			NameInGridReadOnly					=	true;

			// Each call appends to PropertyCommands, so running this method twice leaves duplicate
			// entries for the same property names.
			base.PropertyCommands.Add(new PropertyCommand("Name",true,true));
			base.PropertyCommands.Add(new PropertyCommand("SchemaName",true,true));
			base.PropertyCommands.Add(new PropertyCommand("TriggerTime",true,true));
			base.PropertyCommands.Add(new PropertyCommand("TriggerEvent",true,true));
			base.PropertyCommands.Add(new PropertyCommand("TriggerFrequency",true,true));
			base.PropertyCommands.Add(new PropertyCommand("TriggerMode",true,true));
			base.PropertyCommands.Add(new PropertyCommand("CreationTime",true,true));
			base.PropertyCommands.Add(new PropertyCommand("Definer",true,true));
			base.PropertyCommands.Add(new PropertyCommand("Qualifier",true,true));
			base.PropertyCommands.Add(new PropertyCommand("OldRowRef",true,true));
			base.PropertyCommands.Add(new PropertyCommand("NewRowRef",true,true));
			base.PropertyCommands.Add(new PropertyCommand("OldTableRef",true,true));
			base.PropertyCommands.Add(new PropertyCommand("NewTableRef",true,true));
		}
		catch(Exception exc)
		{
			VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.CommonWidgets).TraceError, exc.StackTrace);
			// MyChange // Added for Logging Error
			VsaiDB2Trace.FncData(516,(int)VsaiDB2Trace.Severity.ERROR,exc.StackTrace);
		}
		}

	}
}
