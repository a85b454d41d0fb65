/*
 * Wraps one Trigger object and exposes its fields as property-grid properties for a trigger
 * designer, with every property reading and writing through m_trigger. SetDefaults prepares a new
 * trigger: it loads the schema list, writes the default body text, builds the event and mode
 * choice lists, and assigns enabled mode, the insert event and a numbered name. QueryListBox hands
 * those lists to the grid by localized property name. EnableDisableProperties_Initialize registers
 * PropertyCommands for create or alter mode. EnableDisableProperties then uses those commands to
 * unlock or clear the row-reference fields for the chosen event, so it depends on that
 * registration having run first.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	public class TriggerPropertiesIfx : TriggerProperties
	{
		/// <summary>
		/// Shared by every instance. TriggerName increments it before use, so the first default
		/// name in the process ends in 1 and the second in 2, whichever designer asks.
		/// </summary>
		private static int m_uniqueTriggerNameIfx = 0; //To create a unique default trigger name
		/// <summary>
		/// Backing store for every property below. Replacing it through ContainedObject redirects
		/// all of them at once.
		/// </summary>
		public Trigger m_trigger;
		private int m_triggerSeq = 0;
		private ListBox m_schemalist = null;
		private DataConn m_IBMO = null;
		private bool m_ColumnsSectionVisible=false;
		private bool m_SQLEditorReadOnly=false;
		private bool m_NameInGridReadOnly=false;
		/// <summary>
		/// Assigned only by SetDefaults. TriggerText and EnableDisableProperties compare it with
		/// "TABLE", so SetDefaults must run before either of them.
		/// </summary>
		public string designer;
		
		/// <summary>
		/// Static, so the most recent SetDefaults call from any instance decides its value. After
		/// such a call it holds only "TABLE" or "VIEW".
		/// </summary>
		public static string typeOfDesigner="TABLE";

		/// <summary>
		/// Filled by SetDefaults and returned by QueryListBox. The time and frequency lists are not
		/// filled here.
		/// </summary>
		public string [] triggerEventList = null;
		public string [] triggerTimeList = null;
		public string [] triggerModeList = null;	
		public string[] triggerFrequencyList = null;
		
		#region Public Interface
		public TriggerPropertiesIfx()
		{
			m_trigger = new Trigger();
		}
		/// <summary>
		/// The connection kept here is the one LoadSchemaList queries when SetDefaults runs. The
		/// parameterless constructor leaves it null.
		/// </summary>
		public TriggerPropertiesIfx(DataConn dataConn)
		{
			m_trigger = new Trigger();
			m_IBMO = dataConn;
		}
		/// <summary>
		/// Builds a fresh ListBox on each call and replaces any earlier one. If fetching the
		/// schemas throws, m_schemalist keeps its previous value, which is null on the first call.
		/// </summary>
		private void LoadSchemaList (DataConn p_iconnection)
		{
			try 
			{
				ArrayList schemas = new ArrayList();
				IBM.Data.Tools.Utilities.Common.UIUtilities.GetListOfSchemas (p_iconnection, out schemas);
				m_schemalist = new ListBox();
				// A null result leaves an empty list rather than no list.
				if (schemas != null)
				  for (int counter = 0; counter < schemas.Count; counter++)
					m_schemalist.Items.Add (schemas[counter]);
			} 
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
		}
		/// <summary>
		/// Runs its steps in a fixed order: schemas, body text, designer type, choice lists, then
		/// default values. An exception is logged and skips every later step, which can leave the
		/// choice lists null.
		/// </summary>
		public override void SetDefaults(string m_designer)
		{
			try 
			{
				designer = m_designer;
				//Getting the Schema list going
				this.LoadSchemaList(this.m_IBMO);
				SetProviderDefaults(this.designer);
				// The comparison is exact and case-sensitive, so any other value, such as "table",
				// is treated as a view.
				if(this.designer.Equals("TABLE"))
					typeOfDesigner = "TABLE";
				else
					typeOfDesigner = "VIEW";
				if(typeOfDesigner.Equals("TABLE"))
				{
					// Table triggers offer four events including select. The view branch offers
					// only insert, update and delete.
					this.triggerEventList = new string [4];
					this.triggerEventList[0] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
					this.triggerEventList[1] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE");
					this.triggerEventList[2] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE");
					this.triggerEventList[3] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT");
				}
				else
				{
					this.triggerEventList = new string [3];
					this.triggerEventList[0] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
					this.triggerEventList[1] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE");
					this.triggerEventList[2] =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE");
				}
				
				this.triggerModeList = new string [2];
				this.triggerModeList[0] =CNLS.loadString("TRIG_VIEW_TRIGGER_MODE_ENABLED");
				this.triggerModeList[1] =CNLS.loadString("TRIG_VIEW_TRIGGER_MODE_DISABLED");

				// The defaults use the same localized strings as the lists, so each default
				// appears among the grid's choices.
				TriggerMode     =CNLS.loadString("TRIG_VIEW_TRIGGER_MODE_ENABLED");
				TriggerEvent    =CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
				Name            =TriggerName();
			}
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
		}
		/// <summary>
		/// TriggerText reads the designer field, which SetDefaults assigns just before calling
		/// this, rather than the parameter.
		/// </summary>
		public  void SetProviderDefaults(string designer)
		{
			m_trigger.Text = TriggerText();
		}
		/// <summary>
		/// For a table the text is "WHEN( " plus the first localized default, then " )" and a
		/// newline, then the second default and a semicolon. A view gets only the second default
		/// and the semicolon. On an exception, whatever text was built so far is returned.
		/// </summary>
		string TriggerText()
		{
			string m_TriggerText="";

			try 
			{

				if (designer.Equals("TABLE"))
				{
					m_TriggerText="WHEN( ";
					m_TriggerText +=CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0")+" )\n";
				}
				m_TriggerText +=CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1")+";";
			}
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
			return m_TriggerText;
		}
		string TriggerName()
		{
			const string KEY_STRING = "TRIG_VIEW_TRIGGER_DEFAULT_NAME";

			// For example, the third default name in the process is the localized base text with 3
			// appended, then passed through FormatUserIdentifier.
			return SQLIdentifierFormatter.FormatUserIdentifier(CNLS.loadString(KEY_STRING)+(++m_uniqueTriggerNameIfx));
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public override ITrigger ContainedObject
		{
			get
			{
				return m_trigger;
			}
			set
			{
				// The cast throws InvalidCastException for any ITrigger that is not a Trigger.
				m_trigger = (Trigger)value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_NAME")]
		[Description("TRIG_VIEW_TRIGGER_NAME_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		public override string Name
		{
			get
			{
				// The getter formats the stored name but the setter stores the value raw, so the
				// value read back can differ from the value written.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_trigger.Name);
			}
			set
			{
				this.m_trigger.Name = value;
			}
		}

		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
		[DisplayName("TRIG_VIEW_OWNER_NAME")]
		[Description("TRIG_VIEW_OWNER_NAME_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		public override string SchemaName
		{
			get
			{
				return m_trigger.SchemaName;
			}
			set
			{
				m_trigger.SchemaName = value;
			}
		}
		

		[DisplayName("TRIG_VIEW_TRIGGER_TIME")]
		[Description("TRIG_VIEW_TRIGGER_TIME_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[TypeConverterAttribute(typeof(PropertyList))]
		[Browsable(false)]
		public override string TriggerTime
		{
			get
			{
				return m_trigger.TriggerTime;
			}
			set
			{
				m_trigger.TriggerTime = value;
				
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_EVENT")]
		[Description("TRIG_VIEW_TRIGGER_EVENT_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[TypeConverterAttribute(typeof(PropertyList))]
		public override string TriggerEvent
		{
			get
			{
				return m_trigger.TriggerEvent;
			}
			set
			{
				m_trigger.TriggerEvent = value;
				
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_FREQUENCY")]
		[Description("TRIG_VIEW_TRIGGER_FREQUENCY_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[TypeConverterAttribute(typeof(PropertyList))]
		[Browsable(false)]
		public override string TriggerFrequency
		{
			get
			{
				return m_trigger.Frequency;
			}
			set
			{
				m_trigger.Frequency = value;
				
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_MODE")]
		[Description("TRIG_VIEW_TRIGGER_MODE_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[TypeConverterAttribute(typeof(PropertyList))]
		public override string TriggerMode
		{
			get
			{
				return m_trigger.TriggerMode;
			}
			set
			{
				m_trigger.TriggerMode = value;
				
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_COMMENT")]
		[Description("TRIG_VIEW_TRIGGER_COMMENT_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[Browsable(false)]
		public override string Comment
		{
			get
			{
				return m_trigger.Comment;
			}
			set
			{
				m_trigger.Comment = value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_OLD_ROW")]
		[Description("TRIG_VIEW_TRIGGER_OLD_ROW_DESC")]
		[Category("TRIG_VIEW_REFERENCE")]
		public override string OldRowRef
		{
			get
			{
				return m_trigger.OldRowReference;
			}
			set
			{
				m_trigger.OldRowReference = value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_NEW_ROW")]
		[Description("TRIG_VIEW_TRIGGER_NEW_ROW_DESC")]
		[Category("TRIG_VIEW_REFERENCE")]
		public override string NewRowRef
		{
			get
			{
				return m_trigger.NewRowReference;
			}
			set
			{
				m_trigger.NewRowReference = value;
			}
		}

		[Browsable(false)]
		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_OLD_TABLE")]
		[Description("TRIG_VIEW_TRIGGER_OLD_TABLE_DESC")]
		[Category("TRIG_VIEW_REFERENCE")]
		public override string OldTableRef
		{
			get
			{
				return m_trigger.OldTableReference;
			}
			set
			{
				m_trigger.OldTableReference = value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_NEW_TABLE")]
		[Description("TRIG_VIEW_TRIGGER_NEW_TABLE_DESC")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Browsable(false)]
		public override string NewTableRef
		{
			get
			{
				return m_trigger.NewTableReference;
			}
			set
			{
				m_trigger.NewTableReference = value;
			}
		}


		[Browsable(false)]
		[ReadOnly(true)]
		[Editor(typeof(DateTime), typeof(DateTime))]
		[DisplayName("TRIG_VIEW_TRIGGER_CREATE_TIME")]
		[Description("TRIG_VIEW_TRIGGER_CREATE_TIME_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		public override DateTime CreationTime
		{
			get
			{
				return m_trigger.CreateTime;
			}
			set
			{
				m_trigger.CreateTime = value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_DEFINER")]
		[Description("TRIG_VIEW_TRIGGER_DEFINER_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[Browsable(false)]
		[ReadOnly(true)]
		public override string Definer
		{
			get
			{
				return m_trigger.CreateBy;
			}
			set
			{
				m_trigger.CreateBy = value;
			}
		}

		[Editor(typeof(string), typeof(string))]
		[DisplayName("TRIG_VIEW_TRIGGER_QUALIFIER")]
		[Description("TRIG_VIEW_TRIGGER_QUALIFIER_DESC")]
		[Category("TRIG_VIEW_GENERAL")]
		[Browsable(false)]
		[ReadOnly(true)]
		public override string Qualifier
		{
			get
			{
				return m_trigger.Qualifier;
			}
			set
			{
				m_trigger.Qualifier = value;
			}
		}


		[Browsable(false)]
		public override bool ColumnsSectionVisible 
		{
			get {return m_ColumnsSectionVisible;}
			set {m_ColumnsSectionVisible = value;}
		}

		[Browsable(false)]
		public override bool SQLEditorReadOnly
		{
			get {return m_SQLEditorReadOnly;}
			set {m_SQLEditorReadOnly = value;}
		}

		[Browsable(false)]
		public override ListBox SchemaList
		{
			get {return m_schemalist;}
			set {m_schemalist = value;}
		}

		[Browsable(false)]
		public override int TriggerSeq
		{
			get {return m_triggerSeq;}
			set {m_triggerSeq = value;}
		}

		[Browsable(false)]
		public override bool NameInGridReadOnly
		{
			get {return m_NameInGridReadOnly;}
			set {m_NameInGridReadOnly = value;}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns [Name, TriggerEvent] for the trigger's row in the grid. If a getter throws, the
		/// remaining slots stay null.
		/// </summary>
		public override object[] GetDataForGridRow()
		{
			object[] m = new object[2];
			try 
			{
				m[0]=Name;
				string m_events="";
				m_events      = TriggerEvent;
				m[1]=m_events;
				
			}
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
			return m;
		}

		/// <summary>
		/// Matches whichProp against localized display names and returns null when nothing matches.
		/// The schema entry is a ListBox while the others are string arrays, so callers must handle
		/// both types.
		/// </summary>
		public override object QueryListBox(string whichProp)
		{
			try 
			{
				if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_OWNER_NAME")))
					return this.SchemaList;

				if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_MODE")))
					return this.triggerModeList;

				if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT")))
					return this.triggerEventList;
			} 
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
			return null;

		}

		/// <summary>
		/// ActionFlags holds the action as text, so it is compared with the enum member names. If
		/// it matches neither ALTER nor CREATE, no commands are registered.
		/// </summary>
		public override void EnableDisableProperties_Initialize()
		{
			try 
			{
				if (m_trigger.ActionFlags.Equals(IBM.Data.Tools.BravoZa.DatabaseObject.ACTION_FLAG.ALTER.ToString()))
					EnableDisableProperties_Alter();

				else if (m_trigger.ActionFlags.Equals(IBM.Data.Tools.BravoZa.DatabaseObject.ACTION_FLAG.CREATE.ToString()))
					EnableDisableProperties_Create();
			}
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
		}

		/// <summary>
		/// In alter mode it returns at once, so the reference fields keep the settings from
		/// EnableDisableProperties_Alter. Otherwise it looks up commands that
		/// EnableDisableProperties_Create added.
		/// </summary>
		public override void EnableDisableProperties()
		{
			try 
			{
				if (this.m_trigger.ActionFlags.Equals(IBM.Data.Tools.BravoZa.DatabaseObject.ACTION_FLAG.ALTER.ToString()))
					return;

				// Locks all four references and unlocks frequency first; the event checks below
				// then re-open only the references that apply.
				this.PropertyCommands["OldRowRef"].ReadOnly=true;
				this.PropertyCommands["NewRowRef"].ReadOnly=true;
				this.PropertyCommands["OldTableRef"].ReadOnly=true;
				this.PropertyCommands["NewTableRef"].ReadOnly=true;
				this.PropertyCommands["TriggerFrequency"].ReadOnly=false;

				// Both sides are trimmed so padding in the localized strings cannot break the
				// match.
				if (TriggerEvent != null &&
					(TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()) ||
					TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim())) &&
					this.designer.Equals("TABLE"))
					this.ColumnsSectionVisible=true;
				else
					this.ColumnsSectionVisible=false;

				// Example: with DELETE, only OldRowRef is unlocked. NewRowRef stays read-only and
				// is then cleared below.
				if (TriggerEvent != null)
				{
					if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
					{
						this.PropertyCommands["NewRowRef"].ReadOnly=false;
					}
					else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim()))
					{
						this.PropertyCommands["OldRowRef"].ReadOnly=false;
					}
					else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
					{
						this.PropertyCommands["OldRowRef"].ReadOnly=false;
					}
					else if (TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
					{
						this.PropertyCommands["OldRowRef"].ReadOnly=false;
						this.PropertyCommands["NewRowRef"].ReadOnly=false;
					}
				}

				// Clearing drops a reference that no longer fits the event. For example, switching
				// from UPDATE to INSERT empties OldRowRef.
				if (this.PropertyCommands["NewRowRef"].ReadOnly)
				{
					this.NewRowRef="";
				}
				if (this.PropertyCommands["OldRowRef"].ReadOnly)
				{
					this.OldRowRef="";
				}
			}
			catch(Exception exc) 
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
		}

		/// <summary>
		/// Create mode leaves the SQL editor and the grid name editable and hides the columns
		/// section until an event calls for it.
		/// </summary>
		public override void EnableDisableProperties_Create()
		{
			try 
			{
				this.SQLEditorReadOnly=false;
				this.ColumnsSectionVisible=false;
				this.NameInGridReadOnly = false;
				
				// Registers every property that EnableDisableProperties later looks up by name, so
				// leaving one out would make those lookups fail.
				this.PropertyCommands.Add(new PropertyCommand("Name", true,  false));
				this.PropertyCommands.Add(new PropertyCommand("SchemaName", true, false));
				this.PropertyCommands.Add(new PropertyCommand("TriggerTime", false,  true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerEvent",   true, false));
				this.PropertyCommands.Add(new PropertyCommand("TriggerFrequency",   false,   true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerMode",   true, false));
				this.PropertyCommands.Add(new PropertyCommand("OldRowRef",   true, false));
				this.PropertyCommands.Add(new PropertyCommand("NewRowRef",   true, false));
				this.PropertyCommands.Add(new PropertyCommand("OldTableRef",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("NewTableRef",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("CreationTime",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("Definer",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("Qualifier",   false, true));
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
		}
		/// <summary>
		/// Alter mode makes the SQL editor and the grid name read-only. EnableDisableProperties
		/// leaves these settings untouched.
		/// </summary>
		public override void EnableDisableProperties_Alter()
		{
			try 
			{
				this.SQLEditorReadOnly=true;
				this.ColumnsSectionVisible=false;
				this.NameInGridReadOnly = true;
				
				this.PropertyCommands.Add(new PropertyCommand("Name", true,  true));
				
				this.PropertyCommands.Add(new PropertyCommand("SchemaName", true, true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerTime", true, true)); 
				this.PropertyCommands.Add(new PropertyCommand("TriggerEvent",   true, true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerFrequency",   true,   true));
				this.PropertyCommands.Add(new PropertyCommand("TriggerMode",   true, true));
				this.PropertyCommands.Add(new PropertyCommand("CreationTime",   true, true));
				this.PropertyCommands.Add(new PropertyCommand("Definer",   true, true));
				this.PropertyCommands.Add(new PropertyCommand("Qualifier",   true, true));

				// The reference fields get a different first flag from the general properties
				// above, which all share the same pair of flags.
				this.PropertyCommands.Add(new PropertyCommand("OldRowRef",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("NewRowRef",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("OldTableRef",   false, true));
				this.PropertyCommands.Add(new PropertyCommand("NewTableRef",   false, true));
			}
			catch(Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, exc.StackTrace); 
			}
		}
		#endregion
	}
}
