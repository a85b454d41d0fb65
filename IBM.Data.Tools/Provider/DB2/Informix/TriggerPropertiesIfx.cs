using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Designer.Interfaces;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;
using System.Windows.Forms;

namespace IBM.Data.Tools.Provider.DB2.Informix
{
	/// <summary>
	/// Property-grid wrapper around one Trigger object. It supplies default names and text, the
	/// choice lists for the grid, and the editable or read-only state of each property for the
	/// create and alter cases.
	/// </summary>
	public class TriggerPropertiesIfx : TriggerProperties
	{

		// fields
		private static int m_trigNum = 0;
		private int m_trigSeq = 0;
		private ListBox m_schemaList = null;
		private DataConn m_dataConn = null;
		private bool m_columnsSectionVisible = false;
		private bool m_sqlEditorReadOnly = false;
		private bool m_nameInGridReadOnly = false;
        /// <summary>
        /// Static, so the last SetDefaults call on any instance decides this value for all
        /// instances. Per-instance logic reads the designer field instead.
        /// </summary>
        public static string typeOfDesigner = "TABLE";
        public string designer;

		// trigger info lists
		public string[] triggerEventList = null;
		public string[] triggerTimeList = null;
		public string[] triggerModeList = null;
		public string[] triggerFrequencyList = null;

		// actual trigger object
		public IBM.Data.Tools.BravoZa.Trigger m_trigger = null;

		#region Trigger Manipulation

		public TriggerPropertiesIfx()
		{
			IBM.Data.Tools.BravoZa.Trigger m__trigger = new IBM.Data.Tools.BravoZa.Trigger();
			m_trigger = m__trigger;

		}		
			
		/// <summary>
		/// Only this constructor stores a connection. After the parameterless one, setSchemaList
		/// receives null, and any failure there is caught and traced.
		/// </summary>
		public TriggerPropertiesIfx(DataConn dataConn)
		{	
			m_trigger = new IBM.Data.Tools.BravoZa.Trigger();
			this.m_dataConn = dataConn;
		}

		/// <summary>
		/// The ListBox is created only after the schema query returns. If that query throws,
		/// m_schemaList keeps its earlier value, which may be null. A null result gives an empty
		/// list.
		/// </summary>
		private void setSchemaList(DataConn dataConn)
		{
			try
			{
				ArrayList schemaList = new ArrayList() ;
				UIUtilities.GetListOfSchemas(dataConn, out schemaList);
				m_schemaList = new ListBox();
				if (schemaList != null)
				{
					for (int i = 0 ; i < schemaList.Count ; i++)
					{
						m_schemaList.Items.Add(schemaList[i]);
					}
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(491 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

        /// <summary>
        /// The field designer must be set before SetProviderDefaults, because getADefaultTrigText
        /// reads the field and not the parameter. The order is: schema list, then text, then event
        /// list, then the defaults for mode, event and name.
        /// </summary>
        public override void SetDefaults(string m_designer)
		{
			try
			{
                designer = m_designer;
				setSchemaList(m_dataConn);
				SetProviderDefaults(designer);
				// Any designer value other than "TABLE" is treated as a view.
				if (designer.Equals("TABLE"))
				{
					typeOfDesigner = "TABLE";

				}
				else
				{
					typeOfDesigner = "VIEW";
				}
				if (typeOfDesigner.Equals("TABLE"))
				{
					// Only table triggers offer SELECT as an event; views get just INSERT, UPDATE
					// and DELETE.
					this.triggerEventList = new string[4];
					this.triggerEventList[0] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
					this.triggerEventList[1] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE");
					this.triggerEventList[2] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE");
					this.triggerEventList[3] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT");
				}
				else
				{
					this.triggerEventList = new string[3];
					this.triggerEventList[0] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
					this.triggerEventList[1] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE");
					this.triggerEventList[2] = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE");
				}
				this.triggerModeList = new string[2];
				this.triggerModeList[0] = CNLS.loadString("TRIG_VIEW_TRIGGER_MODE_ENABLED");
				this.triggerModeList[1] = CNLS.loadString("TRIG_VIEW_TRIGGER_MODE_DISABLED");
				TriggerMode = CNLS.loadString("TRIG_VIEW_TRIGGER_MODE_ENABLED");
				TriggerEvent = CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT");
				// Each call takes a new number from the shared counter, even when the name is
				// later overwritten.
				Name = getATrigName();
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(490 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// The parameter is not read; the text depends on the designer field set by SetDefaults.
		/// </summary>
		public void SetProviderDefaults(string designer)
		{
			m_trigger.TriggerText = getADefaultTrigText();
		}

		/// <summary>
		/// Table triggers get a WHEN(...) condition line ahead of the body, view triggers only the
		/// body. Both end with ";". If a resource lookup throws, the text built so far is returned,
		/// possibly "".
		/// </summary>
		private string getADefaultTrigText()
		{
			string trigText = "";
			try
			{
				if (designer.Equals("TABLE"))
				{
					trigText = "WHEN( ";
					trigText = trigText + CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT0") + " )\n";
				}

				trigText = trigText + CNLS.loadString("TRIG_VIEW_TRIGGER_TEXT_DEFAULT1") + ";";
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(489 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
			return trigText;
		}
		private string getATrigName()
		{
			// The number is pre-incremented, so the first default name ends in 1. The result goes
			// through the same formatter the Name getter uses.
			return SQLIdentifierFormatter.FormatUserIdentifier(CNLS.loadString("TRIG_VIEW_TRIGGER_DEFAULT_NAME")+ (++m_trigNum));
		}

		#endregion

		#region Properties
		// object model

		[Browsable(false)]
		public override IBM.Data.Tools.BravoZa.ITrigger ContainedObject
		{
			get { return m_trigger; }
			// A value that is not a Trigger throws InvalidCastException here.
			set { m_trigger = (Trigger)value; }
		}

		[DisplayName("TRIG_VIEW_TRIGGER_NAME")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_NAME_DESC")]
		[Editor(typeof(System.String), typeof(string))]
		public override string Name
		{
			get
			{
				// The stored name is raw; formatting is applied on every read, so the getter and
				// setter values can differ.
				return SQLIdentifierFormatter.FormatUserIdentifier(m_trigger.Name);
			}
			set
			{
				m_trigger.Name = value;
			}
		}
		[DisplayName("TRIG_VIEW_OWNER_NAME")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_OWNER_NAME_DESC")]
		[Editor(typeof(PropertyCombo), typeof(UITypeEditor))]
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
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_TIME_DESC")]
		[TypeConverter(typeof(PropertyList))]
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
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_EVENT_DESC")]
		[TypeConverter(typeof(PropertyList))]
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
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_FREQUENCY_DESC")]
		[TypeConverter(typeof(PropertyList))]
		[Browsable(false)]
		public override string TriggerFrequency
		{
			get
			{
				return m_trigger.TriggerFrequency;
			}
			set
			{
				m_trigger.TriggerFrequency = value;
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_MODE")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_MODE_DESC")]
		[TypeConverter(typeof(PropertyList))]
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

		[DisplayName("TRIG_VIEW_TRIGGER_COMMENT")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_COMMENT_DESC")]
		[Editor(typeof(System.String), typeof(string))]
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

		[DisplayName("TRIG_VIEW_TRIGGER_OLD_ROW")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Description("TRIG_VIEW_TRIGGER_OLD_ROW_DESC")]
		[Editor(typeof(string), typeof(string))]
		public override string OldRowRef
		{
			get
			{
				return m_trigger.OldRowRef;
			}
			set
			{
				m_trigger.OldRowRef = value;
			}
		}
		

		[DisplayName("TRIG_VIEW_TRIGGER_NEW_ROW")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Description("TRIG_VIEW_TRIGGER_NEW_ROW_DESC")]
		[Editor(typeof(string), typeof(string))]
		public override string NewRowRef
		{
			get
			{
				return m_trigger.NewRowRef;
			}
			set
			{
				m_trigger.NewRowRef = value;
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_OLD_TABLE")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Description("TRIG_VIEW_TRIGGER_OLD_TABLE_DESC")]
		[Editor(typeof(string), typeof(string))]
		[Browsable(false)]
		public override string OldTableRef
		{
			get
			{
				return m_trigger.OldTableRef;
			}
			set
			{
				m_trigger.OldTableRef = value;
			}
		}
		

		[DisplayName("TRIG_VIEW_TRIGGER_NEW_TABLE")]
		[Category("TRIG_VIEW_REFERENCE")]
		[Description("TRIG_VIEW_TRIGGER_NEW_TABLE_DESC")]
		[Editor(typeof(string), typeof(string))]
		[Browsable(false)]
		public override string NewTableRef
		{
			get
			{
				return m_trigger.NewTableRef;
			}
			set
			{
				m_trigger.NewTableRef = value;
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_CREATE_TIME")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_CREATE_TIME_DESC")]
		[Editor(typeof(System.DateTime), typeof(System.DateTime))]
		[ReadOnly(true)]
		[Browsable(false)]
		public override DateTime CreationTime
		{
			get
			{
				return m_trigger.CreationTime;
			}
			set
			{
				m_trigger.CreationTime = value;
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_DEFINER")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_DEFINER_DESC")]
		[Editor(typeof(System.String), typeof(string))]
		[ReadOnly(true)]
		[Browsable(false)]
		public override string Definer
		{
			get
			{
				return m_trigger.Definer;
			}
			set
			{
				m_trigger.Definer = value;
			}
		}

		[DisplayName("TRIG_VIEW_TRIGGER_QUALIFIER")]
		[Category("TRIG_VIEW_GENERAL")]
		[Description("TRIG_VIEW_TRIGGER_QUALIFIER_DESC")]
		[Editor(typeof(System.String), typeof(string))]
		[ReadOnly(true)]
		[Browsable(false)]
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
		#region non-Dispaly Member for PropertyPages

		[Browsable(false)]
		public override bool ColumnsSectionVisible
		{
			get{return m_columnsSectionVisible;}
			set{m_columnsSectionVisible = value;}
		}

		[Browsable(false)]
		public override bool SQLEditorReadOnly
		{
			get{return m_sqlEditorReadOnly;}
			set{m_sqlEditorReadOnly = value;}
		}

		[Browsable(false)]
		public override ListBox SchemaList
		{
			get{return m_schemaList;}
			set{m_schemaList = value;}
		}

		[Browsable(false)]
		public override int TriggerSeq
		{
			get{return m_trigSeq;}
			set{m_trigSeq = value;}
		}

		[Browsable(false)]
		public override bool NameInGridReadOnly
		{
			get{return m_nameInGridReadOnly;}
			set{m_nameInGridReadOnly = value;}
		}
		#endregion

		#endregion

		#region Public methods

		/// <summary>
		/// Returns a row of two cells, name and event. If reading either throws, the remaining
		/// cells stay null.
		/// </summary>
		public override object[] GetDataForGridRow()
		{
			object[] row = new object[2];
			try
			{
				row[0] = Name;
				string strType = "";
				strType = TriggerEvent;
				row[1] = strType;
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(488 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
			return row;
		}

		/// <summary>
		/// whichProp is compared with localized display names, so it must be the loaded resource
		/// text and not the property identifier. Modes and events come back as string arrays,
		/// schemas as the ListBox itself. A missing match or an exception gives null.
		/// </summary>
		public override object QueryListBox(string whichProp)
		{
			try
			{
				if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_MODE")))
				{
					return this.triggerModeList;
				}
				else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT")))
				{
					return this.triggerEventList;

				}
				else if (whichProp.Equals(CNLS.loadString("TRIG_VIEW_OWNER_NAME")))
				{
					return this.m_schemaList;
				}
			}
			catch (Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(487 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
			return null;
		}

		/// <summary>
		/// Only the create and alter flags are handled; any other ActionFlag leaves
		/// PropertyCommands untouched.
		/// </summary>
		public override void EnableDisableProperties_Initialize()
		{
			try
			{
				if (m_trigger.ActionFlag.Equals(IBM.Data.Tools.BravoZa.Trigger.ACTION_FLAG.CREATE.ToString()))
				{
					EnableDisableProperties_Create();
				}
				else if (m_trigger.ActionFlag.Equals(IBM.Data.Tools.BravoZa.Trigger.ACTION_FLAG.ALTER.ToString()))
				{
					EnableDisableProperties_Alter();
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(486 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// Needs PropertyCommands filled by EnableDisableProperties_Create first. A missing key
		/// throws and is caught here, and the remaining steps are skipped. On ALTER it returns at
		/// once, so the alter read-only state stays intact.
		/// </summary>
		public override void EnableDisableProperties()
		{
			// disable the Reference properties
			try
			{
				if (m_trigger.ActionFlag.Equals(IBM.Data.Tools.BravoZa.Trigger.ACTION_FLAG.ALTER.ToString()))
				{
					return;
				}

				// All reference fields are locked first, and only those that fit the current event
				// are unlocked below. Changing this order would leave fields editable from an
				// earlier event.
				PropertyCommands["OldRowRef"].ReadOnly = true; 
				PropertyCommands["NewRowRef"].ReadOnly = true; 
				PropertyCommands["OldTableRef"].ReadOnly = true; 
				PropertyCommands["NewTableRef"].ReadOnly = true; 
				PropertyCommands["TriggerFrequency"].ReadOnly = false; 
				if ( TriggerEvent != null )
				{
					// Both sides are trimmed before comparing, so extra whitespace in the stored
					// event or in the resource text does not block a match.
					if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim())
						|| TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim()))
					{
						// The column section is shown only for UPDATE or SELECT events on a table.
						// In every other case it is hidden.
						if ( designer.Equals("TABLE") )
							ColumnsSectionVisible = true;
						else
							ColumnsSectionVisible = false;
					}
					else
					{
						ColumnsSectionVisible = false;
					}
				}
				else
				{
					ColumnsSectionVisible = false;
				}

				if ( TriggerEvent != null )
				{
					// INSERT unlocks only the new row, DELETE and SELECT only the old row, UPDATE
					// both. Table references stay locked in every case.
					if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
					{
						PropertyCommands["NewRowRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim())
						|| TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim()))
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
						PropertyCommands["NewRowRef"].ReadOnly = false;
					}
				}
				// A reference left read-only is cleared, so a name typed under a previous event is
				// not kept with a trigger that cannot use it.
				if (PropertyCommands["NewRowRef"].ReadOnly)
				{
					NewRowRef = "";
				}
				if (PropertyCommands["OldRowRef"].ReadOnly)
				{
					OldRowRef = "";
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(485 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// Forces the frequency to the each-row value and locks it. It only unlocks references, so
		/// the caller must lock them first. SELECT unlocks nothing here.
		/// </summary>
		private void enableDisableProperties_BeforeTrigger()
		{
			try
			{
				TriggerFrequency = CNLS.loadString("TRIG_VIEW_TRIGGER_FREQUENCY_EACHROW").Trim();
				PropertyCommands["TriggerFrequency"].ReadOnly = true; 
				if ( TriggerEvent != null )
				{
					if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()) )
					{
						PropertyCommands["NewRowRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
						PropertyCommands["NewRowRef"].ReadOnly = false;
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(484 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// Like the each-row case, but it also unlocks the matching table reference (new, old, or
		/// both for UPDATE). Frequency is left unchanged.
		/// </summary>
		private void enableDisableProperties_After_EachRow_Trigger()
		{
			try
			{
				if ( TriggerEvent != null )
				{
					if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()) )
					{
						PropertyCommands["NewRowRef"].ReadOnly = false;
						PropertyCommands["NewTableRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim()))
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
						PropertyCommands["OldTableRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
					{
						PropertyCommands["NewRowRef"].ReadOnly = false;
						PropertyCommands["NewTableRef"].ReadOnly = false;
						PropertyCommands["OldRowRef"].ReadOnly = false;
						PropertyCommands["OldTableRef"].ReadOnly = false;
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(483 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// Same unlock rules as EnableDisableProperties: INSERT gives the new row, DELETE or SELECT
		/// the old row, UPDATE both. Only unlocks.
		/// </summary>
		private void enableDisableProperties_After_EachSt_Trigger()
		{
			try
			{
				if ( TriggerEvent != null )
				{
					if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_INSERT").Trim()))
					{
						PropertyCommands["NewRowRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_DELETE").Trim())
						|| TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_SELECT").Trim()) )
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
					}
					else if ( TriggerEvent.Trim().Equals(CNLS.loadString("TRIG_VIEW_TRIGGER_EVENT_UPDATE").Trim()))
					{
						PropertyCommands["OldRowRef"].ReadOnly = false;
						PropertyCommands["NewRowRef"].ReadOnly = false;
					}
				}
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(482 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// Registers a command for every property the later toggling code looks up by name. A key
		/// missing here makes EnableDisableProperties fail at that key.
		/// </summary>
		public override void EnableDisableProperties_Create()
		{
			// Create Case
			//           Enabled           ReadOnly  
			//-------------------------------------
			// Name				true				false
			// SchemaName		true				false
			// TriggerEvent		true				false
			// TriggerMode		true				false
			// TriggerTime		false				true
			// TriggerFrequency false				true
			// CreationTime		false				true
			// Definer			false				true
			// Default Schema	false				true
			// OldRowRef		true				false
			// NewRowRef		true				false
			// OldTableRef		false				true
			// NewTableRef		false				true
			try
			{
				SQLEditorReadOnly = false;
				ColumnsSectionVisible = false;
				NameInGridReadOnly = false;
				PropertyCommands.Add(new PropertyCommand("Name",				true, false));
				PropertyCommands.Add(new PropertyCommand("SchemaName",		true, false));
				PropertyCommands.Add(new PropertyCommand("TriggerTime",		false, true));
				PropertyCommands.Add(new PropertyCommand("TriggerEvent",		true, false));
				PropertyCommands.Add(new PropertyCommand("TriggerFrequency", false,true));
				PropertyCommands.Add(new PropertyCommand("TriggerMode",		true, false));
				PropertyCommands.Add(new PropertyCommand("OldRowRef",			true, false));
				PropertyCommands.Add(new PropertyCommand("NewRowRef",			true, false));
				PropertyCommands.Add(new PropertyCommand("OldTableRef",		false,true));
				PropertyCommands.Add(new PropertyCommand("NewTableRef",		false,true));
				PropertyCommands.Add(new PropertyCommand("CreationTime",		false,true));
				PropertyCommands.Add(new PropertyCommand("Definer",			false,true));
				PropertyCommands.Add(new PropertyCommand("Qualifier",			false,true));
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(481 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		/// <summary>
		/// Every property is registered read-only, and the SQL editor and grid name are locked.
		/// EnableDisableProperties returns early for ALTER, so nothing unlocks them afterwards.
		/// </summary>
		public override void EnableDisableProperties_Alter()
		{
			// Alter Case: everything defaul to read-only
			//           Enabled           ReadOnly  
			//-------------------------------------
			// Name				true				true
			// SchemaName		true				true
			// TriggerEvent		true				true
			// TriggerMode		true				true
			// TriggerTime		true				true
			// TriggerFrequency true				true
			// CreationTime		true				true
			// Definer			true				true
			// Default Schema	true				true
			// OldRowRef		false				true
			// NewRowRef		false				true
			// OldTableRef		false				true
			// NewTableRef		false				true
			// SQLEditor		true				true
			try
			{
				SQLEditorReadOnly = true;
				ColumnsSectionVisible = false;
				NameInGridReadOnly = true;

				PropertyCommands.Add(new PropertyCommand("Name",				true, true));
				PropertyCommands.Add(new PropertyCommand("SchemaName",		true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerTime",		true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerEvent",		true, true));
				PropertyCommands.Add(new PropertyCommand("TriggerFrequency", true,true));
				PropertyCommands.Add(new PropertyCommand("TriggerMode",		true, true));
				PropertyCommands.Add(new PropertyCommand("CreationTime",		true, true));
				PropertyCommands.Add(new PropertyCommand("Definer",			true, true));
				PropertyCommands.Add(new PropertyCommand("Qualifier",			true, true));
				PropertyCommands.Add(new PropertyCommand("OldRowRef",			false, true));
				PropertyCommands.Add(new PropertyCommand("NewRowRef",			false, true));
				PropertyCommands.Add(new PropertyCommand("OldTableRef",		false, true));
				PropertyCommands.Add(new PropertyCommand("NewTableRef",		false, true));
			}
			catch(Exception e)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.PROP).TraceError, e.StackTrace);
				VsaiDB2Trace.FncData(480 , VsaiDB2Trace.Start , e.StackTrace) ;
			}
		}

		#endregion
	}
}
