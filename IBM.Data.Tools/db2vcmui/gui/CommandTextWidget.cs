/*
 * A user control that edits one DB2 command either as SQL text in an editor or as a stored
 * procedure picked in a procedure widget, keeping one of two managers active to match. Init builds
 * both managers over the same command object, gives both the optional parameter widget, then picks
 * the active one from the command's type. The type combo box later switches managers through
 * ActiveateSpProcCommandPage. Most public members forward to whichever manager Manager holds, so
 * they need Init (or a Manager assignment) first. Editor, clear, procedure and type changes reach
 * listeners through the four events.
 */
namespace IBM.Data.Tools.db2vcmui.gui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	
	using IBM.Data.Tools.db2vcmui.gui;
	using IBM.Data.Tools.db2vcmui.eventargs;
	using IBM.Data.Tools.db2vcmui.nongui;
	using System.Windows.Forms;
	using IBM.Data.DB2;
	using IBM.Data.Tools.GUI.Designers;
	using System.Xml;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.db2vutlx;
	using IBM.Data.Tools.db2vcxml;

	public class CommandTextWIdget : System.Windows.Forms.UserControl
	{
		public const int EXTRA_BTM_MARGIN = 6;

		/// <summary>
		/// text is the editor text, or null after a clear; cmdType is the active manager's CMDType.
		/// </summary>
		public delegate void IBMCMDTextChangedEventHandler(object sender, string text, CommandType cmdType);

		public delegate void IBMCMDTypeChangeEventHandler(object sender, CommandType cmdType);

		public delegate void IBMSPCMDChangedEventHandler(object sender, StoredProcObject spObject);

        public event IBMCMDTextChangedEventHandler OnDB2CommandTextChanged;
        /// <summary>
        /// Raised after the editor text has been copied into the active manager's command.
        /// </summary>
        public event IBMCMDTextChangedEventHandler OnDB2CommandLostFocus;
        /// <summary>
        /// Raised only after a procedure selection has regenerated and committed the parameters
        /// without an exception.
        /// </summary>
        public event IBMSPCMDChangedEventHandler OnDB2SPChanged;
        /// <summary>
        /// Raised only when the active manager really switches, not when the same page is
        /// reactivated.
        /// </summary>
        public event IBMCMDTypeChangeEventHandler OnCMDTypeChanged;

        private System.Windows.Forms.Button ClearBtn;

		/// Required designer variable.
		private System.ComponentModel.Container components = null;

		public CMDProcTypeWidget cmdProcTypeWidget1;

		public System.Windows.Forms.ComboBox CommandTypeComboBox;

		/// <summary>
		/// The active manager, normally one of the two managers below.
		/// </summary>
		private CommandTextWidgetManager m_cmdManager;

		private CommandTextWidgetManager m_cmdCMDTextManager;

		public Label CMDTypeLbl;
		
		private CommandSPProcWidgetManager m_cmdSPProcManager;

		private Button m_clearButton = null;

		/// <summary>
		/// Never null after any constructor, because SetValidateButton(null) falls back to
		/// DefaultSQLValidateButton; page switches set its Visible.
		/// </summary>
		private Button m_sqlValidateBtn = null;

		public IBMVSSQLEditor ibmvssqlEditor1;
		private Button DefaultSQLValidateButton;

        /// <summary>
        /// Read by the validate handler and passed to parameter generation; the validate handler
        /// needs it to have a Connection, and any failure there is shown in its error message box.
        /// </summary>
        public DB2Command SelectCmd;

        /// <summary>
        /// If this is still null when Init runs, Init fills it from a localized caption.
        /// </summary>
        public string SQLEditorAccessIbilityName = null;

		/// <summary>
		/// Combo item order matters: index 0 is "SQL" and index 1 is "Procedure" everywhere below.
		/// </summary>
		public CommandTextWIdget()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_clearButton = ClearBtn;

			this.SetValidateButton(null);

			// Add any constructor code after InitializeComponent call
            CommandTypeComboBox.Items.Add("SQL");
            CommandTypeComboBox.Items.Add("Procedure");
			ClearBtn.Text = "Clear";            
		}

        /// <summary>
        /// Adds no combo items; Init clears and adds them.
        /// </summary>
        public CommandTextWIdget(Button clrBtn)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            if (clrBtn == null)
            {
                m_clearButton = ClearBtn;
            }
            else
            {
                m_clearButton = clrBtn;
            }
            this.SetValidateButton(null);
        }

        public CommandTextWIdget(Button clrBtn, Button validateBtn)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            if (clrBtn == null)
            {
                m_clearButton = ClearBtn;
            }
            else
            {
                m_clearButton = clrBtn;
            }

            SetValidateButton(validateBtn);
        }

		/// <summary>
		/// Null means the built-in button. A different button hides the built-in one, and the
		/// editor is given the same button.
		/// </summary>
		public void SetValidateButton(Button btn) 
		{
			_CNLS.SetControlsImeModeProperty(this);

			UserSettingsUtil.setFontForControl(this);

			if (btn == null)
				btn = DefaultSQLValidateButton;

			if (btn!=DefaultSQLValidateButton)
				DefaultSQLValidateButton.Visible = false;

			m_sqlValidateBtn = btn;

			if (ibmvssqlEditor1 != null)
				ibmvssqlEditor1.SQLValidateButton = btn;
			
		}
			
		/// <summary>
		/// Reads return null, and writes are ignored, while no manager is set.
		/// </summary>
		public ArrayList ResultSetObjects
		{
			get
			{
				if(this.Manager == null) return null;
				return Manager.ResultSetObjects;			
			}

			set
			{
				if(this.Manager!=null) Manager.ResultSetObjects = value;
			}
		}

		/// <summary>
		/// gets/sets Clearbutton associated with the combo box 
		/// </summary>
		public System.Windows.Forms.Button ClearButtonWidget
		{
			// A non-null button is wired to ClearBtn_Click, and the built-in button is hidden. The
			// editor and procedure widget are then stretched from the editor's top to the bottom
			// of the control: Height 300 with editor Y 40 gives both 260. Null reverts to the
			// built-in button without changing visibility.
			set
			{
				m_clearButton = value;
                if (value != null)
                {
                    m_clearButton.Click += new System.EventHandler(this.ClearBtn_Click);
                    this.ClearBtn.Visible = false;
                    ibmvssqlEditor1.Height = this.Height - ibmvssqlEditor1.Location.Y;
                    cmdProcTypeWidget1.Height = this.Height - ibmvssqlEditor1.Location.Y;
                }
                else
                    m_clearButton = this.ClearBtn;
			}
			get
			{
				return m_clearButton;
			}
		}

		public ArrayList GetTheSelectResultSetObjects()
		{
			return Manager.GetTheSelectResultSetObjects();
		}

		public ArrayList GetTheSelectResultSetObjects(bool displayError)
		{ 
			return Manager.GetTheSelectResultSetObjects(displayError);
		}


		public CommandTextWidgetManager Manager
		{
			set
			{
				m_cmdManager = value;
			}
			get
			{
				return m_cmdManager;
			}
		}

		/// <summary>
		/// Stored only on the procedure widget, which reads it when reinitialized.
		/// </summary>
		public string ConnectionXML
		{
			set
			{
				cmdProcTypeWidget1.CurrentConnXML = value;
			}

			get
			{
				return cmdProcTypeWidget1.CurrentConnXML;
			}
		}



		public void Init(DB2Command cmd,string connXML, DB2SQLParserAnalyzer sqlAnalyzer)
		{
			Init(cmd, connXML,null, sqlAnalyzer);
		}
			
		/// <summary>
		/// Both managers are built before anything else, because the parameter widget setup writes
		/// to both and the manager choice assigns one of them. Both managers wrap the same cmd
		/// object.
		/// </summary>
		public void Init(DB2Command cmd,string connXML,DB2ParameterWidget w, DB2SQLParserAnalyzer sqlAnalyzer)
		{
			if (cmd==null)
				cmd = new DB2Command();
			
			m_cmdCMDTextManager = new CommandTextSQLWidgetManager(ibmvssqlEditor1,cmd,connXML, sqlAnalyzer);
			m_cmdSPProcManager = new CommandSPProcWidgetManager(cmdProcTypeWidget1, cmd,connXML, sqlAnalyzer);
			
			this.ClearBtn.Text= CNLS.loadString("NMP_DB2CMD_CLEAR_BTN_PAGE_LBL");
			this.CMDTypeLbl.Text = CNLS.loadString("COMMAND_TYPE");
			CommandTypeComboBox.AccessibleDescription = this.CMDTypeLbl.Text;
			CommandTypeComboBox.AccessibleName = this.CMDTypeLbl.Text;

			if (this.SQLEditorAccessIbilityName==null)
				SQLEditorAccessIbilityName = CNLS.loadString("WIZ_UDF_PAGE2_CAPTION");

			ibmvssqlEditor1.SetAccessiblity(SQLEditorAccessIbilityName);

			this.CommandTypeComboBox.AccessibleName = CNLS.loadString("COMMAND_TYPE");
			this.CommandTypeComboBox.AccessibleDescription = CNLS.loadString("COMMAND_TYPE");
			this.ClearBtn.AccessibleName = CNLS.loadString("NMP_DB2CMD_CLEAR_BTN_PAGE_LBL");
			this.ClearBtn.AccessibleDescription = CNLS.loadString("NMP_DB2CMD_CLEAR_BTN_PAGE_LBL");
			// Clearing first keeps exactly two items, even after the default constructor or an
			// earlier Init added them.
			this.CommandTypeComboBox.Items.Clear();
			CommandTypeComboBox.Items.Add("SQL");
			CommandTypeComboBox.Items.Add("Procedure");
			
			// The setter forwards to Manager only if one is already set, for example from an
			// earlier Init. The analyzer is then passed to the parameter widget on the next line.
			this.DB2SQLPAnalyzer = sqlAnalyzer;
			SetTheDB2ParamWidgetHandler(w);
			decideWhoShouldBeTheManager(cmd);
			// Runs on whichever manager the command's type selected.
			Manager.InitialParamGeneration();			
		}

		/// <summary>
		/// Needs Init to have built both managers; the widget is also pointed at the active
		/// manager.
		/// </summary>
		public void LinkWithTheParamWidget(DB2ParameterWidget w)
		{
			SetTheDB2ParamWidgetHandler(w);
			if (w != null)
			{
				w.Manager = Manager;
			}
		}

		public void CommitTheParameters()
		{
			Manager.CommitTheParameters();
		}
		
		private DB2SQLParserAnalyzer m_db2SqlPAnalyzer;

		public DB2SQLParserAnalyzer DB2SQLPAnalyzer
		{
			get
			{
				return m_db2SqlPAnalyzer;
			}
			set
			{
				// Only the active manager and its parameter widget are updated here; the other
				// manager keeps its analyzer.
				m_db2SqlPAnalyzer = value;
				if(Manager != null)
				{
					Manager.SQLParserAnalyzer = value;
					if(Manager.ParamWidgetHandler != null) Manager.ParamWidgetHandler.DB2SQLPAnalyzer = value;
				}
			}
		}

		/// <summary>
		/// Rewrites each :name reference to one of the manager's parameters as ?,
		/// case-insensitively. With parameter id and text "WHERE ID=:ID AND X=:IDX", ":ID" becomes
		/// "?", while ":IDX" stays because X follows the match.
		/// </summary>
		public void ReplaceTheColonParamsWithQMark()
		{
			string script = Manager.DB2Command.CommandText;
			// Empty or whitespace-only command text is left unchanged.
			if(script == null || script.Trim().Length == 0) return;
			
			ArrayList paramList = Manager.ListOfParameters;

			if(paramList == null || paramList.Count ==0) return;

			foreach(IBMDB2Param param in paramList)
			{
				string paramNameWithColon = ":" + param.paramName;
				string scriptWord;
				// Upper-cased copies are used only for searching; slices and replacements come
				// from the original-case script.
				int index = script.ToUpperInvariant().IndexOf(paramNameWithColon.ToUpperInvariant());
				while(index != -1)
				{
					try
					{
						scriptWord = script.Substring(index,param.paramName.Length+1);
					}
					catch(Exception)
					{
						// A slice out of range ends the search for this parameter only.
						break;
					}
					// The trimmed slice is compared again before replacing. Only the occurrence at
					// index is replaced, and only when no name character follows it.
					int end = index + scriptWord.Length;
					if(scriptWord.Trim().ToUpperInvariant().Equals(paramNameWithColon.ToUpperInvariant()) &&
						(end >= script.Length || !(char.IsLetterOrDigit(script[end]) || script[end] == '_')))
						script = script.Substring(0, index) + "?" + script.Substring(end);
					// The next search starts just after index and returns a position from the
					// start of the script.
					index = script.ToUpperInvariant().IndexOf(paramNameWithColon.ToUpperInvariant(), index + 1);
				}
				
			}
			// Written back once, after every parameter has been processed.
			Manager.DB2Command.CommandText = script;
		}

		public void decideWhoShouldBeTheManager(DB2Command cmd)
		{
			
			// Text (or null) selects the SQL manager and index 0; any other command type selects
			// the procedure manager and index 1.
			if((cmd==null) || (cmd.CommandType.Equals(CommandType.Text)))
			{
				// Manager is assigned before SelectedIndex, so when the combo's change handler
				// reaches ActiveateSpProcCommandPage it finds this manager already active and
				// raises no OnCMDTypeChanged.
				Manager = m_cmdCMDTextManager;
				CommandTypeComboBox.SelectedIndex = 0;
				ClearButtonWidget.Visible = true;
				m_sqlValidateBtn.Visible = true;				
			}
			else
			{
				Manager = m_cmdSPProcManager;
				CommandTypeComboBox.SelectedIndex = 1;
				ClearButtonWidget.Visible = false;
				m_sqlValidateBtn.Visible = false;
			}

			// Repoints the shared parameter widget at the newly chosen manager.
			if(Manager.ParamWidgetHandler!=null)
				Manager.ParamWidgetHandler.Manager = Manager;
		}

		public DB2Command GetTheDB2Command()
		{
			return Manager.DB2Command;
		}

		public void SetTheDB2ParamWidgetHandler(DB2ParameterWidget w)
		{
			// Both managers share one widget, so they must already exist; call after Init has
			// created them.
			m_cmdCMDTextManager.ParamWidgetHandler = w;
			m_cmdSPProcManager.ParamWidgetHandler = w;
			if(w!=null) w.DB2SQLPAnalyzer = this.DB2SQLPAnalyzer;
		}

		private void DB2ParameterWidget_ParamReGenerateEvent(object sender, IBMVSNetEventArgs arg)
		{
			// on parameter generation , generate the signature needed by the Signature prompt dialog.
			GenerateTheParameters(true, this.SelectCmd);
		}

		/// <summary>
		/// overriding dispose to close the analyzer's connection when this
		/// widget is closed down.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The analyzer connection is closed on every Dispose call, and any error from it is
			// ignored, before the designer components are released.
			try
			{
				if(this.DB2SQLPAnalyzer != null)
					this.DB2SQLPAnalyzer.CloseTheConnection();
			}
			catch(Exception)
			{
			}
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandTextWIdget));
			this.ClearBtn = new System.Windows.Forms.Button();
			this.cmdProcTypeWidget1 = new IBM.Data.Tools.db2vcmui.gui.CMDProcTypeWidget();
			this.CommandTypeComboBox = new System.Windows.Forms.ComboBox();
			this.CMDTypeLbl = new System.Windows.Forms.Label();
			this.ibmvssqlEditor1 = new IBM.Data.Tools.db2vcmui.gui.IBMVSSQLEditor();
			this.DefaultSQLValidateButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ClearBtn
			// 
			resources.ApplyResources(this.ClearBtn, "ClearBtn");
			this.ClearBtn.BackColor = System.Drawing.SystemColors.Control;
			this.ClearBtn.Name = "ClearBtn";
			this.ClearBtn.UseVisualStyleBackColor = false;
			this.ClearBtn.Click += new System.EventHandler(this.ClearBtn_Click);
			// 
			// cmdProcTypeWidget1
			// 
			resources.ApplyResources(this.cmdProcTypeWidget1, "cmdProcTypeWidget1");
			this.cmdProcTypeWidget1.CurrentConnXML = null;
			this.cmdProcTypeWidget1.CurrentDB2Command = null;
			this.cmdProcTypeWidget1.CurrentSchema = null;
			this.cmdProcTypeWidget1.CurrentSPObject = null;
			this.cmdProcTypeWidget1.Name = "cmdProcTypeWidget1";
			this.cmdProcTypeWidget1.OnSPSelectionChanged += new IBM.Data.Tools.db2vcmui.gui.CMDProcTypeWidget.IBMDSPChangedEventHandler(this.cmdProcTypeWidget1_OnSPSelectionChanged);
			// 
			// CommandTypeComboBox
			// 
			resources.ApplyResources(this.CommandTypeComboBox, "CommandTypeComboBox");
			this.CommandTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CommandTypeComboBox.Name = "CommandTypeComboBox";
			this.CommandTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.CommandTypeComboBox_SelectedIndexChanged);
			// 
			// CMDTypeLbl
			// 
			resources.ApplyResources(this.CMDTypeLbl, "CMDTypeLbl");
			this.CMDTypeLbl.Name = "CMDTypeLbl";
			// 
			// ibmvssqlEditor1
			// 
			this.ibmvssqlEditor1.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
			resources.ApplyResources(this.ibmvssqlEditor1, "ibmvssqlEditor1");
			this.ibmvssqlEditor1.CodeGenerator = null;
			this.ibmvssqlEditor1.CollapseExpandButton = null;
			this.ibmvssqlEditor1.DataConnectionXML = null;
			this.ibmvssqlEditor1.DB2SQLAnalyzer = null;
			this.ibmvssqlEditor1.DontDisplaySQLError = false;
			this.ibmvssqlEditor1.ExpandInitially = false;
			this.ibmvssqlEditor1.IncludeConnectionXML = true;
			this.ibmvssqlEditor1.MasterModelDOM = null;
			this.ibmvssqlEditor1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
			this.ibmvssqlEditor1.ModelDOMXpath = null;
			this.ibmvssqlEditor1.Name = "ibmvssqlEditor1";
			this.ibmvssqlEditor1.OriginalMasterModelDOM = null;
			this.ibmvssqlEditor1.ReadOnly = false;
			this.ibmvssqlEditor1.Sectionlize = true;
			this.ibmvssqlEditor1.SQLValidateButton = null;
			this.ibmvssqlEditor1.UIManager = null;
			this.ibmvssqlEditor1.Value = null;
			this.ibmvssqlEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			this.ibmvssqlEditor1.OnDB2EditorTextChanged += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(this.ibmvssqlEditor1_OnDB2EditorTextChanged);
			this.ibmvssqlEditor1.OnDB2EditorLostFocus += new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor.IBMEditorGeneral1EventHandler(this.ibmvssqlEditor1_LostFocus);
			// 
			// DefaultSQLValidateButton
			// 
			resources.ApplyResources(this.DefaultSQLValidateButton, "DefaultSQLValidateButton");
			this.DefaultSQLValidateButton.BackColor = System.Drawing.SystemColors.Control;
			this.DefaultSQLValidateButton.Name = "DefaultSQLValidateButton";
			this.DefaultSQLValidateButton.UseVisualStyleBackColor = false;
			this.DefaultSQLValidateButton.Click += new System.EventHandler(this.DefaultSQLValidateButton_Click);
			// 
			// CommandTextWIdget
			// 
			this.Controls.Add(this.DefaultSQLValidateButton);
			this.Controls.Add(this.ibmvssqlEditor1);
			this.Controls.Add(this.CMDTypeLbl);
			this.Controls.Add(this.CommandTypeComboBox);
			this.Controls.Add(this.cmdProcTypeWidget1);
			this.Controls.Add(this.ClearBtn);
			this.Name = "CommandTextWIdget";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void ibmvssqlEditor1_LostFocus(object sender, EventArgs e)
		{
			Manager.DB2Command.CommandText = ibmvssqlEditor1.Text;
			if(OnDB2CommandLostFocus != null) OnDB2CommandLostFocus(ibmvssqlEditor1, ibmvssqlEditor1.Text, Manager.CMDType);
		}
		
		/// <summary>
		/// Clear button handler for CMD combo box.
		/// </summary>
		private void ClearBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Listeners later receive null as the text, not the empty string.
				ibmvssqlEditor1.Text = string.Empty;
				// Clears the text, the command's parameters and the manager's list, then
				// refreshes. Any exception is reported in a message box.
				Manager.DB2Command.CommandText = null;
				Manager.DB2Command.Parameters.Clear();
				Manager.ListOfParameters.Clear();
				Manager.RefreshTheDB2CommanDB2Parameters();
				
				if(OnDB2CommandTextChanged!=null)
					OnDB2CommandTextChanged(ibmvssqlEditor1, null, Manager.CMDType);
			}

			catch(Exception ex)
			{		
				MessageBox.Show(ex.Message, "Error");
			}
		}

		/// <summary>
		/// Activate the command text page if user selects "SQL" in the CommandTypeComboBox.
		/// </summary>
		public void ActiveateSpProcCommandPage(bool activate)
		{
			// true shows the SQL editor, clear and validate buttons and hides the procedure
			// widget; false does the reverse.
			ibmvssqlEditor1.Visible = activate;
			ClearButtonWidget.Visible = activate;
			m_sqlValidateBtn.Visible = activate;
			cmdProcTypeWidget1.Visible = !activate;			
			if (activate)
			{
				// The flag is computed before Manager is replaced, so that OnCMDTypeChanged fires
				// only on a real switch.
				bool changed = false;
				if (Manager != m_cmdCMDTextManager)
				{
					changed = true;
				}				
				Manager = m_cmdCMDTextManager;
				this.Manager.SetTheGuiWidget();
				if (changed && OnCMDTypeChanged != null)
				{
					OnCMDTypeChanged(this, CommandType.Text);
				}
			}
			else
			{
				bool changed = false;
				if (Manager != m_cmdSPProcManager)
				{
					changed = true;
				}
				Manager = m_cmdSPProcManager;
				Manager.SetTheGuiWidget();
				// The widget's current procedure is copied into the manager, and its command
				// string replaces the command text only when one is selected. The parameters are
				// then regenerated against SelectCmd and committed.
				Manager.CurrentSPObject = cmdProcTypeWidget1.CurrentSPObject;
				if (this.Manager.CurrentSPObject != null)
					Manager.DB2Command.CommandText = 
						Manager.CurrentSPObject.DB2CommandString;
				this.GenerateTheParameters(true, this.SelectCmd);
				CommitTheParameters();
				if (changed && OnCMDTypeChanged != null)
				{
					OnCMDTypeChanged(this, CommandType.StoredProcedure);
				}
			}
		}

		/// <summary>
		/// Activate the command text page if user selects "SQL" in the CommandTypeComboBox.
		/// </summary>
		private void CommandTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// Any index other than 0, including -1 with no selection, activates the procedure
				// page.
				ActiveateSpProcCommandPage(CommandTypeComboBox.SelectedIndex == 0);
				if(Manager.ParamWidgetHandler!=null)
					Manager.ParamWidgetHandler.Manager = Manager;
				// When mustInitialize is true, every switch to Procedure reinitializes the widget
				// with a new empty command. Exceptions from the whole switch are swallowed.
				if (CommandTypeComboBox.SelectedIndex == 1 && this.mustInitialize)
				{
					cmdProcTypeWidget1.Init(new DB2Command(), this.ConnectionXML,
						this.DB2SQLPAnalyzer);
				}
			}
			catch
			{
			}
		}

		public bool mustInitialize = false;

		/// <summary>
		/// Activate the commandmanager with following columns from the SP.
		/// </summary>
		private void cmdProcTypeWidget1_OnSPSelectionChanged(object sender, StoredProcObject spObject)
		{
			try
			{
				// Ignored with no manager, or while the SQL text manager is active.
				if(Manager == null) return;
				//if current Manager is CMD type
				if(Manager.CMDType.Equals(CommandType.Text)) return;
				Manager.CurrentSPObject = spObject;
				if(spObject != null)
				{
					Manager.DB2Command.CommandText = spObject.DB2CommandString;
					Manager.ListOfParameters.Clear();
					// Both lists are cleared, refilled from the procedure's ParamList, and then
					// WorkingParameters is made to refer to the same ArrayList as
					// ListOfParameters.
					Manager.WorkingParameters.Clear();
					for(int i=0;i<spObject.ParamList.Count;i++)
					{
						Manager.ListOfParameters.Add(spObject.ParamList[i]);
					}
					Manager.WorkingParameters = Manager.ListOfParameters;
				}
				
				//now generate the params.
				this.GenerateTheParameters(true);
				CommitTheParameters();
				if(this.OnDB2SPChanged!=null)
					this.OnDB2SPChanged(this,spObject);
			}
			catch { }
		}


		public void GenerateTheParameters(bool reCompute)
		{
			try
			{
				// Exceptions from the manager are swallowed, so callers get no signal of failure.
				Manager.GenerateTheParameters(reCompute);
			}
			catch (System.Exception)
			{
				
			}
		}

		public void GenerateTheParameters(bool reCompute, DB2Command selCmd)
		{
			try
			{
				Manager.GenerateTheParameters(reCompute, selCmd);
			}
			catch (System.Exception)
			{
				
			}
		}
	
		/// <summary>
		/// If the current manager uses a Data Grid form SQL to populate / construct the Grid.
		/// </summary>
		/// <param name="columns">columns are taken from SQL statement.</param>
		public void SetupParamWidget(SortedList columns)
		{
			Manager.SetupParamWidget(columns);
		}

		public DB2Command FinalizeTheDB2Command(out bool status)
		{
			// status comes straight from the active manager.
			return Manager.FinalizeTheDB2Command(out status);
		}

		/// <summary>
		/// returns the list of collumns from Management data grid.
		/// </summary>
		/// <returns>list of columns</returns>
		public SortedList GetTheListOfSourceColumns()
		{
			return Manager.GetTheListOfSourceColumns();
		}

		/// <summary>
		/// GetXML gets XML from the Command tab. Usually used to store the state at the
		/// end of each wizard page.
		/// </summary>
		public void GetXML(XmlTextWriter writer)
		{
			bool status;
			// Finalizing first makes the written type and text reflect the finalized command;
			// status is ignored. Elements follow in this order: type, statement, manager state,
			// parameters.
			FinalizeTheDB2Command(out status);
			writer.WriteElementString("COMMAND_TYPE",
				Manager.DB2Command.CommandType.ToString());
			writer.WriteElementString("SQL_STMNT", Manager.DB2Command.CommandText);
			//store the state of the Manager.
			Manager.ToSpecialXML(writer);
			writer.WriteStartElement("CMD_PARAMS");
				DB2ParameterWidget.WriteOutTheXML(writer, Manager.DB2Command);
			writer.WriteEndElement();
		}

		private void ibmvssqlEditor1_OnDB2EditorTextChanged(object sender, string text)
		{
			// With no manager set, edits are not copied and no event is raised.
			if (this.Manager != null)
			{
				this.Manager.CommandText = ibmvssqlEditor1.Text;
				if (this.OnDB2CommandTextChanged != null)
				{
					this.OnDB2CommandTextChanged(ibmvssqlEditor1, ibmvssqlEditor1.Text, this.Manager.CMDType);
				}
			}
		}

		private void DefaultSQLValidateButton_Click(object sender, System.EventArgs e)
		{
			try
			{
                // The type comes from the combo's displayed text, which matches the two literal
                // items added by the constructor and Init.
                SelectCmd.CommandText = ibmvssqlEditor1.Text; 
                if (CommandTypeComboBox.Text == "SQL")
                    SelectCmd.CommandType = CommandType.Text;
                if (CommandTypeComboBox.Text == "Procedure")
                    SelectCmd.CommandType = CommandType.StoredProcedure;

                try
                {
                    // Open failures are ignored here, so that Prepare raises the error and its
                    // message reaches the box below.
                    if (!SelectCmd.Connection.IsOpen)
                        SelectCmd.Connection.Open();
                }
                catch
                {
                }

                // Prepare checks the statement through the connection; success shows the localized
                // confirmation, and any exception shows its message.
                SelectCmd.Prepare();

                System.Windows.Forms.MessageBox.Show(this, CNLS.loadString("SQL_VALIDATION_SUCCESS"),
                    CNLS.loadString("SQL_VALIDATION_SUCCESS_TITLE"), System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }
 
		}
    }
}
