/*
 * Shows and edits the build settings for stored procedures: the compiler environment path, the
 * compiler command options, the precompile options and a keep-files flag, plus an integer value
 * that is carried along but not shown. Values are read from the database through a get procedure
 * called by a metadata parser, and written back through a matching set procedure. The constructors
 * and the ModelConnObject and ConnectionXML setters each build a new parser. When that parser
 * yields a model connection, the current values are fetched and copied to a snapshot that
 * ResetTheValues restores. Change events on the fields and the checkbox keep the private fields in
 * step with the UI, so StoreTheWidgetValues sends what the user typed.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.SqlClient;
using System.Data.Common;
using IBM.Data.DB2;
using IBM.Data.Tools.db2vcxml;
using EnvDTE;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui.utilities;

namespace IBM.Data.Tools.db2vwiz.cutomdialogues
{
	/// <summary>
	/// User control that holds the options as private fields, mirrors them into three text fields
	/// and a checkbox, and syncs them with the server.
	/// </summary>
	public class BldStoredProcOptionsWidget : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
	    /// <summary>
	    /// Replaced each time the connection changes; when it or its ModelConnInstance is null,
	    /// SetTheWidgetValues only repaints the controls and StoreTheWidgetValues does nothing.
	    /// </summary>
	    private IBM.Data.Tools.GUI.Designers.SP.VSSPMetaDataParser m_metaDataparser;

		private IBM.Data.Tools.db2vcxml.ModelConn m_modelConn;
		private string		m_connXML;
		private string	m_preCompileOptions;
		private string	m_CompilerPath;
		private string	m_CompilerCommand;
		/// <summary>
		/// Fifth value of the get/set procedure pair; it is read and written back but never
		/// displayed.
		/// </summary>
		private int	    m_intColumn;
		/// <summary>
		/// Raw flag text, read by KeepFilesOnServer; the checkbox handler writes "TRUE" or "FALSE"
		/// here.
		/// </summary>
		private string  m_KeepFiles;

		/// <summary>
		/// Snapshot fields filled only by SaveForLaterResetting; until a connection exists they
		/// stay null or 0.
		/// </summary>
		private string	m_ResetpreCompileOptions;
		private string	m_ResetCompilerPath;
		private string	m_ResetCompilerCommand;
		private int	    m_ResetintColumn;
		private string  m_ResetKeepFiles;

		private System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.Label CompEnvLabel;
		private System.Windows.Forms.Label CompOptions;
		private System.Windows.Forms.Label PreCompOptionsLabel;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl CompEnvField;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl CompOptField;
		private IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl PreCompOptField;
		private System.Windows.Forms.Button RefreshButton;
		private System.Windows.Forms.CheckBox KeepFilesCheckBox;

		public BldStoredProcOptionsWidget()
		{
			InitializeComponent();
			internalInitialization(null, null);
		}

		public BldStoredProcOptionsWidget(String connXML)
		{
			InitializeComponent();
			internalInitialization(connXML, null);
		}

		public BldStoredProcOptionsWidget(IBM.Data.Tools.db2vcxml.ModelConn mConn)
		{
			InitializeComponent();
			internalInitialization(null, mConn);
		}

		/// <summary>
		/// Turns on and off the refresh button
		/// </summary>
		public Boolean ShowRefresh
		{
			get{return RefreshButton.Visible;}
			set{RefreshButton.Visible = value;}
		}

		/// <summary>
		/// sets the Model Conn
		/// </summary>
		public IBM.Data.Tools.db2vcxml.ModelConn ModelConnObject
		{
			get {return m_modelConn;} 
			set 
			{
				// Only the parser and connection change here; m_connXML keeps whatever string it
				// held before.
				m_metaDataparser = new IBM.Data.Tools.GUI.Designers.SP.VSSPMetaDataParser(null, value);
				m_modelConn = m_metaDataparser.ModelConnInstance;
				if(m_modelConn != null)
				{
					SaveForLaterResetting();

				}
			}
		}

		/// <summary>
		/// takes in a Connection String
		/// </summary>
		public string ConnectionXML
		{
			get{return m_connXML;}
			set
			{
				m_metaDataparser = new IBM.Data.Tools.GUI.Designers.SP.VSSPMetaDataParser(value, null);
				m_modelConn = m_metaDataparser.ModelConnInstance;
				m_connXML = value;
				if(m_modelConn != null)
				{
					SaveForLaterResetting();

				}
			}
		}

		/// <summary>
		/// Saves the Widget values for Reseeting later on
		/// </summary>
		public void SaveForLaterResetting()
		{
				// The current values are fetched first, so the snapshot holds the server's values
				// and not any pending edits.
				SetTheWidgetValues();
				m_ResetpreCompileOptions = m_preCompileOptions;
				m_ResetCompilerPath = m_CompilerPath;
				m_ResetCompilerCommand = m_CompilerCommand;
				m_ResetintColumn = m_intColumn;
				m_ResetKeepFiles = m_KeepFiles;
		}

		private void internalInitialization(String connXML, ModelConn conn)
		{
			// Font is applied before the labels get their localized text.
			UserSettingsUtil.setFontForControl(this as System.Windows.Forms.Control);

			putUpAllTheLabels();

			m_metaDataparser = new IBM.Data.Tools.GUI.Designers.SP.VSSPMetaDataParser(connXML, conn);
			m_modelConn = m_metaDataparser.ModelConnInstance;
			m_connXML = connXML;
			if(m_modelConn != null)
			{
				SaveForLaterResetting();
			}
		}

		private void putUpAllTheLabels()
		{
			DescriptionLabel.Text = CNLS.loadString("SP_BLD_OPT_DESC");
			CompEnvLabel.Text	  = CNLS.loadString("SP_BLD_COMP_ENV_LBL");
			CompOptions.Text	  = CNLS.loadString("SP_BLD_COMP_OPTIONS_LBL");
			PreCompOptionsLabel.Text	  = CNLS.loadString("SP_BLD_PRE_COMP_OPTIONS_LBL");
			KeepFilesCheckBox.Text	  = CNLS.loadString("SP_BLD_KEEP_FILE_LBL");			
			RefreshButton.Text		  = CNLS.loadString("Refresh");
			
		}

		/// <summary>
		/// Builds five input parameters for the set procedure: four VarChar(1024) and one integer.
		/// StoreTheWidgetValues fills them by index 0 to 4, so this order must match the order it
		/// uses.
		/// </summary>
		private ArrayList setUpTheInParameters()
		{
			ArrayList storedParameters = new ArrayList();
        
			DB2Parameter param1 = new DB2Parameter("MyParam1", DB2Type.VarChar, 1024);
			param1.Direction = System.Data.ParameterDirection.Input;

			DB2Parameter param2 = new DB2Parameter("MyParam2", DB2Type.VarChar, 1024);
			param2.Direction = System.Data.ParameterDirection.Input;

			DB2Parameter param3 = new DB2Parameter("MyParam3", DB2Type.VarChar, 1024);
			param3.Direction = System.Data.ParameterDirection.Input;

			DB2Parameter param4 = new DB2Parameter("MyParam4", DB2Type.VarChar, 1024);
			param4.Direction = System.Data.ParameterDirection.Input;

			DB2Parameter param5 = new DB2Parameter("MyParam5", DB2Type.Integer);
			param5.Direction = System.Data.ParameterDirection.Input;

			storedParameters.Add(param1);
			storedParameters.Add(param2);
			storedParameters.Add(param3);
			storedParameters.Add(param4);
			storedParameters.Add(param5);
			
			return storedParameters;
		}
		
		/// <summary>
		/// Same five parameters as setUpTheInParameters, but with Output direction, for the get
		/// procedure.
		/// </summary>
		private ArrayList setUpTheParameters()
		{
			ArrayList storedParameters = new ArrayList();
        
			DB2Parameter param1 = new DB2Parameter("MyParam1", DB2Type.VarChar, 1024);
			param1.Direction = System.Data.ParameterDirection.Output;

			DB2Parameter param2 = new DB2Parameter("MyParam2", DB2Type.VarChar, 1024);
			param2.Direction = System.Data.ParameterDirection.Output;

			DB2Parameter param3 = new DB2Parameter("MyParam3", DB2Type.VarChar, 1024);
			param3.Direction = System.Data.ParameterDirection.Output;

			DB2Parameter param4 = new DB2Parameter("MyParam4", DB2Type.VarChar, 1024);
			param4.Direction = System.Data.ParameterDirection.Output;

			DB2Parameter param5 = new DB2Parameter("MyParam5", DB2Type.Integer);
			param5.Direction = System.Data.ParameterDirection.Output;

			storedParameters.Add(param1);
			storedParameters.Add(param2);
			storedParameters.Add(param3);
			storedParameters.Add(param4);
			storedParameters.Add(param5);
			
			return storedParameters;
		}
		public void SetTheWidgetValues()
		{
			if(m_metaDataparser                        == null ||
				m_metaDataparser.ModelConnInstance     == null)
			{
				_setTheWidgetValues();
				return;
			}

			System.Collections.ArrayList storedParameters = setUpTheParameters();
			// The returned list is read by position: 0 is the precompile options, 1 the path, 2
			// the command, 3 the keep flag and 4 the integer. When it is null, the fields keep
			// their earlier values.
			ArrayList theRows = m_metaDataparser.ExecuteSP(
														"db2psmdr!psmd_GetCompilerVariables",
														storedParameters);
			if(theRows != null)
			{
				m_CompilerPath		= (string)	theRows[1];
				m_CompilerCommand	= (string)	theRows[2];
				m_preCompileOptions = (string)	theRows[0];
				m_KeepFiles			= (string)	theRows[3];
				// Convert.ToInt32 turns a null element into 0.
				m_intColumn			= Convert.ToInt32(theRows[4]);
			}
			// Runs whether or not a fetch happened, so the controls always show the current
			// fields.
			_setTheWidgetValues();
		}
		/// <summary>
		/// Copies the fields into the controls. A change in the checkbox state fires its
		/// CheckedChanged handler, which rewrites m_KeepFiles in canonical form. For example, "yes"
		/// reads as true and checks the box, and the field becomes "TRUE" if the box was unchecked
		/// before.
		/// </summary>
		private void _setTheWidgetValues()
		{
			
			if(KeepFilesOnServer)
			{
				this.KeepFilesCheckBox.CheckState	= System.Windows.Forms.CheckState.Checked;
			}
			else
			{
				this.KeepFilesCheckBox.CheckState	= System.Windows.Forms.CheckState.Unchecked;
			}
			
			this.CompEnvField.Text				= m_CompilerPath;
			this.CompOptField.Text				= m_CompilerCommand;
			this.PreCompOptField.Text			= m_preCompileOptions;
		}

		/// <summary>
		/// Sends the five fields in the order 0 to 4 that matches the get procedure's row layout.
		/// </summary>
		public void StoreTheWidgetValues()
		{
			if(m_metaDataparser                        == null ||
				m_metaDataparser.ModelConnInstance     == null)
			{
				return;
			}

			ArrayList storedParameters = setUpTheInParameters();

			DB2Parameter param1 = (DB2Parameter) storedParameters[0];
			param1.Value = m_preCompileOptions;

			param1 = (DB2Parameter) storedParameters[1];
			param1.Value = m_CompilerPath;

			param1 = (DB2Parameter) storedParameters[2];
			param1.Value = m_CompilerCommand;

			param1 = (DB2Parameter) storedParameters[3];
			param1.Value = m_KeepFiles;

			param1 = (DB2Parameter) storedParameters[4];
			param1.Value = m_intColumn;

			m_metaDataparser.ExecuteSP(
										"db2psmdr!psmd_SetCompilerVariables",
										storedParameters);
		}

		/// <summary>
		/// Restores the snapshot, writes it to the server, and then re-reads it so the controls
		/// show what the server now holds.
		/// </summary>
		public void ResetTheValues()
		{
			m_preCompileOptions		= m_ResetpreCompileOptions;
			this.m_KeepFiles		= m_ResetKeepFiles;
			m_CompilerPath			= m_ResetCompilerPath;
			m_CompilerCommand		= m_ResetCompilerCommand;
			m_intColumn				= m_ResetintColumn;

			StoreTheWidgetValues();
			SetTheWidgetValues();
		}

		/// <summary>
		/// Sets the Compile Options
		/// </summary>
		public string CompileOptions
		{
			get 
			{
				return m_CompilerCommand;
			} 
			set 
			{
				m_CompilerCommand = value;
				CompOptField.Text = m_CompilerCommand;
			}
		}
		
		/// <summary>
		/// Sets the Pre-Compile Options
		/// </summary>		
		public string PreCompileOptions
		{
			get
			{
				return m_preCompileOptions;
			}
			set
			{
				m_preCompileOptions = value;
				PreCompOptField.Text = value;
			}
		}			
		
		/// <summary>
		/// Sets the Compile Envirnoment
		/// </summary>
		public string CompileEnvirnoment
		{
			get
			{
				return m_CompilerPath;
			}
			set
			{
				m_CompilerPath = value;
				CompEnvField.Text  = m_CompilerPath;
			}
		}

		/// <summary>
		/// Sets the Keep Files on Server
		/// </summary>
		public Boolean KeepFilesOnServer
		{
			// Reading this property also normalizes m_KeepFiles: it trims and uppercases the text.
			// For example, " on " becomes "ON" and gives true. Null, blank, "0", "N" and any other
			// text give false.
			get 
			{
				if(m_KeepFiles == null || m_KeepFiles.Trim().Length == 0)
				{
					return false;
				}
				m_KeepFiles = m_KeepFiles.Trim().ToUpperInvariant();
				if(m_KeepFiles.Equals("1")      ||
					m_KeepFiles.Equals("Y")     ||
					m_KeepFiles.Equals("YES")   ||
					m_KeepFiles.Equals("ON")    ||
					m_KeepFiles.Equals("T")     ||
					m_KeepFiles.Equals("TRUE"))
				{
					return true;
				}
				else
				{
					return false;
				}
			} 
			set 
			{
				// Boolean.ToString uppercased gives "TRUE" or "FALSE". Setting CheckState can fire
				// the checkbox handler, which writes the same value.
				m_KeepFiles = value.ToString().ToUpperInvariant();
				if(m_KeepFiles.Trim().ToString().Equals("TRUE"))
				{
					this.KeepFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
				}
				else
				{
					this.KeepFilesCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
				}
			}
		}

		/// <summary>
		/// Releases the components container, when one exists, before the base control is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Labels sit at x=8 and fields at x=208, with the rows 32 pixels apart from y=64. Each
		/// field and the checkbox is wired to a handler that updates its backing field.
		/// </summary>
		private void InitializeComponent()
		{
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.CompEnvLabel = new System.Windows.Forms.Label();
			this.CompOptions = new System.Windows.Forms.Label();
			this.PreCompOptionsLabel = new System.Windows.Forms.Label();
			this.CompEnvField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.CompOptField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.PreCompOptField = new IBM.Data.Tools.db2vcmui.gui.SQLISenseCtrl();
			this.RefreshButton = new System.Windows.Forms.Button();
			this.KeepFilesCheckBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();

			// DescriptionLabel
			this.DescriptionLabel.Location = new System.Drawing.Point(8, 8);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(624, 48);
			this.DescriptionLabel.TabIndex = 0;

			// CompEnvLabel
			this.CompEnvLabel.AutoSize = true;
			this.CompEnvLabel.Location = new System.Drawing.Point(8, 64);
			this.CompEnvLabel.Name = "CompEnvLabel";
			this.CompEnvLabel.Size = new System.Drawing.Size(0, 15);
			this.CompEnvLabel.TabIndex = 1;

			// CompOptions
			this.CompOptions.AutoSize = true;
			this.CompOptions.Location = new System.Drawing.Point(8, 96);
			this.CompOptions.Name = "CompOptions";
			this.CompOptions.Size = new System.Drawing.Size(0, 15);
			this.CompOptions.TabIndex = 2;

			// PreCompOptionsLabel
			this.PreCompOptionsLabel.AutoSize = true;
			this.PreCompOptionsLabel.Location = new System.Drawing.Point(8, 128);
			this.PreCompOptionsLabel.Name = "PreCompOptionsLabel";
			this.PreCompOptionsLabel.Size = new System.Drawing.Size(0, 15);
			this.PreCompOptionsLabel.TabIndex = 3;
			// 
			// CompEnvField
			// 
			this.CompEnvField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CompEnvField.GrayedOutCode = null;
			this.CompEnvField.Location = new System.Drawing.Point(208, 64);
			this.CompEnvField.MakeITColorfull = true;
			this.CompEnvField.Multiline = false;
			this.CompEnvField.Name = "CompEnvField";
			this.CompEnvField.Size = new System.Drawing.Size(392, 24);
			this.CompEnvField.TabIndex = 0;
			this.CompEnvField.Text = "";
			this.CompEnvField.UserDefinedKeyWords = null;
			this.CompEnvField.WordWrap = false;
			this.CompEnvField.TextChanged += new System.EventHandler(this.CompEnvField_TextChanged);
			// 
			// CompOptField
			// 
			this.CompOptField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.CompOptField.GrayedOutCode = null;
			this.CompOptField.Location = new System.Drawing.Point(208, 96);
			this.CompOptField.MakeITColorfull = true;
			this.CompOptField.Multiline = false;
			this.CompOptField.Name = "CompOptField";
			this.CompOptField.Size = new System.Drawing.Size(392, 24);
			this.CompOptField.TabIndex = 1;
			this.CompOptField.Text = "";
			this.CompOptField.UserDefinedKeyWords = null;
			this.CompOptField.WordWrap = false;
			this.CompOptField.TextChanged += new System.EventHandler(this.CompOptField_TextChanged);
			// 
			// PreCompOptField
			// 
			this.PreCompOptField.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.PreCompOptField.GrayedOutCode = null;
			this.PreCompOptField.Location = new System.Drawing.Point(208, 128);
			this.PreCompOptField.MakeITColorfull = true;
			this.PreCompOptField.Multiline = false;
			this.PreCompOptField.Name = "PreCompOptField";
			this.PreCompOptField.Size = new System.Drawing.Size(392, 24);
			this.PreCompOptField.TabIndex = 3;
			this.PreCompOptField.Text = "";
			this.PreCompOptField.UserDefinedKeyWords = null;
			this.PreCompOptField.WordWrap = false;
			this.PreCompOptField.TextChanged += new System.EventHandler(this.PreCompOptField_TextChanged);
			// 
			// RefreshButton
			//
			this.RefreshButton.Location = new System.Drawing.Point(8, 192);
			this.RefreshButton.Name = "RefreshButton";
			this.RefreshButton.TabIndex = 6;
			this.RefreshButton.Click += new System.EventHandler(this.RefreshButton_Click);
			// 
			// KeepFilesCheckBox
			// 
			this.KeepFilesCheckBox.Location = new System.Drawing.Point(8, 160);
			this.KeepFilesCheckBox.Name = "KeepFilesCheckBox";
			this.KeepFilesCheckBox.Size = new System.Drawing.Size(544, 24);
			this.KeepFilesCheckBox.TabIndex = 5;
			this.KeepFilesCheckBox.CheckedChanged += new System.EventHandler(this.KeepFilesCheckBox_CheckedChanged);

			// BldStoredProcOptionsWidget
			this.Controls.AddRange(new System.Windows.Forms.Control[]{KeepFilesCheckBox, RefreshButton, PreCompOptField, CompOptField,CompEnvField, PreCompOptionsLabel, CompOptions, CompEnvLabel, DescriptionLabel});
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			
			this.Name = "BldStoredProcOptionsWidget";
			this.Size = new System.Drawing.Size(640, 216);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Re-reads from the server. Edits not yet stored are overwritten only if the fetch returns
		/// rows.
		/// </summary>
		private void RefreshButton_Click(object sender, System.EventArgs e)
		{
			SetTheWidgetValues();
		}

		/// <summary>
		/// Keeps m_CompilerPath equal to the typed text, so StoreTheWidgetValues sends the latest
		/// value.
		/// </summary>
		private void CompEnvField_TextChanged(object sender, System.EventArgs e)
		{
			m_CompilerPath = CompEnvField.Text;
		}

		private void CompOptField_TextChanged(object sender, System.EventArgs e)
		{
			m_CompilerCommand = CompOptField.Text;
		}

		private void PreCompOptField_TextChanged(object sender, System.EventArgs e)
		{
			m_preCompileOptions = PreCompOptField.Text;
		}

		/// <summary>
		/// Stores a canonical string that KeepFilesOnServer reads back as true or false.
		/// </summary>
		private void KeepFilesCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(KeepFilesCheckBox.Checked)
			{
				m_KeepFiles = "TRUE";
			}
			else
			{
				m_KeepFiles = "FALSE";
			}
		}

		/// <summary>
		/// Lets the user pick a .db2, .sql, .txt or any file, and loads its contents into the
		/// compile options field and m_CompilerCommand.
		/// </summary>
		private void CompOptButton_Click(object sender, System.EventArgs e)
		{
			String Filter = CNLS.loadString("DB2FILES")+ " (*.db2;*.sql)|*.db2;*.sql|" +
				CNLS.loadString("TEXTFILES")+ " (*.txt)|*.txt|" +
				CNLS.loadString("ALLFILES")+ " (*.*)|*.*";
			String FileName;
			
			FileName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.SelectAFileDlg
				(Filter, CNLS.loadString("SP_COMP_OPT_FL_DLG_TITLE"),this);
			
			CompOptField.Focus();
			
			CompOptField.Text =  IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ReadFromTheFile(FileName);
			m_CompilerCommand = CompOptField.Text;
		}
		/// <summary>
		/// Same as CompOptButton_Click, but it fills the precompile options field and
		/// m_preCompileOptions.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			String Filter = CNLS.loadString("DB2FILES")+ " (*.db2;*.sql)|*.db2;*.sql|" +
				CNLS.loadString("TEXTFILES")+ " (*.txt)|*.txt|" +
				CNLS.loadString("ALLFILES")+ " (*.*)|*.*";
			String FileName;
			
			FileName = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.SelectAFileDlg
				(Filter, CNLS.loadString("SP_PRE_COMP_OPT_FL_DLG_TITLE"), this);
			PreCompOptField.Focus();
			
			PreCompOptField.Text =  IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.ReadFromTheFile(FileName);
			m_preCompileOptions = PreCompOptField.Text;
		}
	}
}
