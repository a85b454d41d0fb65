/*
 * A Windows Forms user control for picking a DB2 SQL data type and editing its attributes: length,
 * unit, precision, scale, FOR BIT DATA, CCSID, encoding scheme and character subtype. The values
 * live in the IBMDB2TypeWrapper held in m_currentType. Selecting or typing a type runs
 * ParamSQLTypeComboBox_SelectedValueChanged, which asks OnDataTypeChange subscribers for a type
 * object, stores the type, calls SetTheParamTypeAttrs to show only the fields that apply, and
 * raises OnSQLTypeChanged. Each attribute field's handler copies its value into m_currentType and
 * most raise OnDataTypeAttributesChanged. The OS390, OS390_V8 and AS400 flags choose
 * platform-specific fields and should be set before AdjustForOS390 and before a type is loaded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.db2vcmui.gui {
	public class IBMDB2DataTypeWidget : System.Windows.Forms.UserControl {

		/// <summary>
		/// Raised with the new upper-cased type name when the SQL type changes. A non-null return
		/// replaces the wrapped type object and makes SetTheParamTypeAttrs load the fields from
		/// that object. A null return keeps the typed name and loads the defaults.
		/// </summary>
		public delegate IBMDB2DataType NotifyOfDtypeChangedDelegate(object sender , string newDataType);
		public event NotifyOfDtypeChangedDelegate OnDataTypeChange;

		
		/// <summary>
		/// Raised after an attribute field writes into m_currentType, passing the wrapper's inner
		/// m_db2Type; every caller in this control ignores the returned value.
		/// </summary>
		public delegate IBMDB2DataType NotifyOfDtypeAttrChangedDelegate(object sender, IBMDB2DataType dtype);
		public event NotifyOfDtypeAttrChangedDelegate OnDataTypeAttributesChanged;
		
		
		/// <summary>
		/// Raised from validateThePrecisionValue with the precision after clamping, on a key or
		/// mouse release over the precision spinner.
		/// </summary>
		public delegate void OnPrecisionChangedDelegate(object sender,decimal precision);
		public event OnPrecisionChangedDelegate OnPrecisionChanged;
		
		
		/// <summary>
		/// Set by each key release in the type combo and cleared on Leave. While it is true,
		/// SetTheParamTypeAttrs does not add an unrecognised name to the combo items, so a
		/// half-typed name is not added on every keystroke.
		/// </summary>
		private bool m_focusNotLostYet=false;

		/// <summary>
		/// Pairs each length-limited type name with its message and title, joined by "$$". The pair
		/// is split at the first "$$", so neither localized string may itself contain that marker.
		/// The table is built once, when the class is first used.
		/// </summary>
		private static string[,] LENGTH_ERROR_MESSAGES={
			{IBMDB2DataType.SQL_TYPE_VARCHAR, CNLS.loadString("ERR_VARCHAR_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_VARCHAR_LENGTH_TITLE")},
			{IBMDB2DataType.SQL_TYPE_CHARACTER, CNLS.loadString("ERR_CHARACTER_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_CHARACTER_LENGTH_TITLE")},
			{IBMDB2DataType.SQL_TYPE_BLOB, CNLS.loadString("ERR_BLOB_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_BLOB_LENGTH_TITLE")},
			{IBMDB2DataType.SQL_TYPE_CLOB, CNLS.loadString("ERR_CLOB_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_CLOB_LENGTH_TITLE")},
			{IBMDB2DataType.SQL_TYPE_DBCLOB, CNLS.loadString("ERR_DBCLOB_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_DBCLOB_LENGTH_TITLE")},
			{IBMDB2DataType.SQL_TYPE_GRAPHIC, CNLS.loadString("ERR_GRAPHIC_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_GRAPHIC_LENGTH_TITLE")},
			{IBMDB2DataType.SQL_TYPE_VARGRAPHIC, CNLS.loadString("ERR_VARGRAPHIC_LENGTH_TOO_LONG") + "$$" + CNLS.loadString("ERR_VARGRAPHIC_LENGTH_TITLE")} };

		/// <summary>
		/// Plain flags with no side effects of their own. AdjustForOS390, SetTheParamTypeAttrs,
		/// makeSQLTypeWidgetsInvisible and the subtype handler read them, so a change shows only on
		/// the next call to one of those.
		/// </summary>
		private bool m_OS390=false;
		private bool m_OS390_V8=false;
		private bool m_AS400=false;
		/// <summary>
		/// The type being edited. The property setter swaps null for a fresh wrapper, yet the
		/// DBTypeObject getter and several handlers still check it for null.
		/// </summary>
		private IBMDB2TypeWrapper m_currentType;
		/// <summary>
		/// Designer positions of the encoding-scheme and subtype controls, captured in the
		/// constructor. On OS/390, GRAPHIC, VARGRAPHIC and DBCLOB move the encoding controls to the
		/// subtype position; CHARACTER, VARCHAR and CLOB move them back to their own.
		/// </summary>
		private Point m_pointSchemaLabel;
		private Point m_pointSchemaField;
		private Point m_pointSubTypeLabel;
		private Point m_pointSubTypeField;
		/// <summary>
		/// Maps a type name to its "$$"-joined message, filled from LENGTH_ERROR_MESSAGES in the
		/// constructor.
		/// </summary>
		private SortedList m_LengthErrorMessage;
		/// <summary>
		/// While true, ParamSQLTypeComboBox_SelectedValueChanged returns at once. The
		/// IBMDB2DataTypeDBTypeObject setter raises it around its own write to the combo text.
		/// </summary>
		private bool m_ignoreEvent=false;

		/// <summary>
		/// Raised after a type change has been applied, with IBMVSNetEventArgs carrying
		/// m_currentType. The sender passed on is the control that triggered the handler, not this
		/// widget.
		/// </summary>
		public event EventHandler OnSQLTypeChanged;

		private System.Windows.Forms.Label CCSIDLabel;
		private System.Windows.Forms.NumericUpDown CCSIDNumericUpDown;
		private System.Windows.Forms.ComboBox EncodingSchemaComboBox;
		private System.Windows.Forms.Label EncodingSchemaLabel;
		private System.Windows.Forms.ComboBox CharacterSubTypeComboBox;
		private System.Windows.Forms.Label CharacterSubTypeLabel;
		private System.Windows.Forms.CheckBox ForBitDataCheckBox;
		private System.Windows.Forms.NumericUpDown ParamScaleNumericUpDown;
		private System.Windows.Forms.Label ParamScaleLabel;
		private System.Windows.Forms.ComboBox ParamUnitComboBox;
		private System.Windows.Forms.Label ParamUnitLabel;
		private System.Windows.Forms.NumericUpDown ParamLengthNumericUpDown;
		private System.Windows.Forms.Label ParamLengthLabel;
		private System.Windows.Forms.NumericUpDown ParamPrecisionNumbericUpDown;
		private System.Windows.Forms.Label ParamPrecisionLabel;
		public System.Windows.Forms.ComboBox ParamSQLTypeComboBox;
		public System.Windows.Forms.Label ParamSQLTypeLabel;
		/// <summary>
		/// Optional precision cap for DECIMAL and FLOAT. The value -1, set in the constructor,
		/// means the IBMDB2DataType maxima are used instead.
		/// </summary>
		private decimal m_decimalMaxPrec;
		private System.ComponentModel.Container components = null;

		public IBMDB2DataTypeWidget() {

			// Must run first: the lines below read control locations and overwrite the texts the
			// designer code set.
			InitializeComponent();

			//defered the validation code for the SQLType field to handle the case when a UDT
			//is added to the list of SQL types supported in this widget using the Add() method
			//for the SQL types
			ParamSQLTypeComboBox.LostFocus += new System.EventHandler(this.ParamSQLTypeComboBox_LostFocus);

			//to prevent widget population error due to null-object references
			m_ignoreEvent=false;

			//prevent the execution of certain code section
			m_decimalMaxPrec=-1;

			//handle the case when the control is localized
			IBM.Data.Tools.db2vutlx._CNLS.SetControlsImeModeProperty(this);

			//initialise an object to store the type related attributes
			m_currentType  = new IBMDB2TypeWrapper();

			//initialise setting for label/control positioning as per platform
			m_pointSchemaLabel=new Point(EncodingSchemaLabel.Location.X,EncodingSchemaLabel.Location.Y);
			m_pointSchemaField=new Point(EncodingSchemaComboBox.Location.X,EncodingSchemaComboBox.Location.Y);
			m_pointSubTypeLabel=new Point(CharacterSubTypeLabel.Location.X,CharacterSubTypeLabel.Location.Y);
			m_pointSubTypeField=new Point(CharacterSubTypeComboBox.Location.X,CharacterSubTypeComboBox.Location.Y);

			//initialise the type selection related widgets with NLS strings
			ParamSQLTypeLabel.Text = CNLS.loadString("WIZ_PARAM_TYPE");
			// The accessible name and description reuse the label's CNLS key. The same pattern
			// follows for every field below, replacing the resource-file texts from
			// InitializeComponent.
			ParamSQLTypeComboBox.AccessibleName = CNLS.loadString("WIZ_PARAM_TYPE");
			ParamSQLTypeComboBox.AccessibleDescription = CNLS.loadString("WIZ_PARAM_TYPE");

			ParamLengthLabel.Text = CNLS.loadString("WIZ_LENGTH");
			ParamLengthNumericUpDown.AccessibleDescription = CNLS.loadString("WIZ_LENGTH");
			ParamLengthNumericUpDown.AccessibleName = CNLS.loadString("WIZ_LENGTH");

			ParamPrecisionLabel.Text = CNLS.loadString("WIZ_PRECISION");
			ParamPrecisionNumbericUpDown.AccessibleDescription = CNLS.loadString("WIZ_PRECISION");
			ParamPrecisionNumbericUpDown.AccessibleName = CNLS.loadString("WIZ_PRECISION");

			ParamUnitLabel.Text = CNLS.loadString("WIZ_UNIT");
			ParamUnitComboBox.AccessibleDescription = CNLS.loadString("WIZ_UNIT");
			ParamUnitComboBox.AccessibleName = CNLS.loadString("WIZ_UNIT");

			ParamScaleLabel.Text = CNLS.loadString("WIZ_SCALE");
			ParamScaleNumericUpDown.AccessibleDescription = CNLS.loadString("WIZ_SCALE");
			ParamScaleNumericUpDown.AccessibleName = CNLS.loadString("WIZ_SCALE");

			ForBitDataCheckBox.Text = CNLS.loadString("FOR_BITDATA_CHECK_LBL");
			ForBitDataCheckBox.AccessibleDescription = CNLS.loadString("FOR_BITDATA_CHECK_LBL");
			ForBitDataCheckBox.AccessibleName = CNLS.loadString("FOR_BITDATA_CHECK_LBL");

			CCSIDLabel.Text = CNLS.loadString("WIZ_CCSID_LBL");
			CCSIDNumericUpDown.AccessibleDescription = CNLS.loadString("WIZ_CCSID_LBL");
			CCSIDNumericUpDown.AccessibleName = CNLS.loadString("WIZ_CCSID_LBL");

			EncodingSchemaLabel.Text = CNLS.loadString("WIZ_ENCODING_LBL");
			EncodingSchemaComboBox.AccessibleDescription = CNLS.loadString("WIZ_ENCODING_LBL");
			EncodingSchemaComboBox.AccessibleName = CNLS.loadString("WIZ_ENCODING_LBL");

			CharacterSubTypeLabel.Text = CNLS.loadString("WIZ_CHARACTER_SUBTYPE_LBL");
			CharacterSubTypeComboBox.AccessibleDescription = CNLS.loadString("WIZ_CHARACTER_SUBTYPE_LBL");
			CharacterSubTypeComboBox.AccessibleName = CNLS.loadString("WIZ_CHARACTER_SUBTYPE_LBL");


			//initialise the combo for encoding schemas to avoid any further additions...
			EncodingSchemaComboBox.Items.Clear();
			// The platform-specific controls start empty and hidden. AdjustForOS390 fills their
			// lists and SetTheParamTypeAttrs decides, per type, which of them to show.
			CharacterSubTypeComboBox.Items.Clear();
			CharacterSubTypeLabel.Visible=false;
			CharacterSubTypeComboBox.Visible=false;
			EncodingSchemaLabel.Visible=false;
			EncodingSchemaComboBox.Visible=false;

			

			//initialise the table for the various error messages
			m_LengthErrorMessage=new SortedList();
			// LENGTH_ERROR_MESSAGES.Length counts every cell of the 2-D array: 7 rows of 2 columns
			// give 14. Stepping j by 2 therefore makes 7 passes, while r walks rows 0 to 6.
			// SortedList.Add throws if a type name appears twice.
			int r=0;
			for(int j=0;j<LENGTH_ERROR_MESSAGES.Length;j+=2)
			{
				string type=LENGTH_ERROR_MESSAGES[r,0];
				string error=LENGTH_ERROR_MESSAGES[r,1];
				m_LengthErrorMessage.Add(type,error);
				r++;

			}


		}

		
		/* ---------------------------------------------------------------
		 * initialisation methods
		 * ---------------------------------------------------------------
		 */
		public void PopulateWidgetWithAllDataTypes()
		{
			// Replaces the designer items with IBMDB2DataType.DBTYPE_LIST. The combo is Sorted, so
			// the items show alphabetically whatever the list order. Call this before
			// AdjustForOS390, because clearing afterwards would drop the ROWID item that method
			// adds.
			ParamSQLTypeComboBox.Items.Clear();

			String[] SQLTypeString=IBMDB2DataType.DBTYPE_LIST;

			for(int j=0;j<SQLTypeString.Length;j++)
			{
				ParamSQLTypeComboBox.Items.Add(SQLTypeString[j]);
			}

		}
		/// <summary>
		/// Appends the encoding and subtype choices unless AS400 is set. With OS390 it blanks both
		/// combos and adds ROWID, and with OS390_V8 it also removes BIGINT. It has no guard against
		/// repeats, so call it once, after the three platform flags are set.
		/// </summary>
		public void AdjustForOS390()
		{
			// AS/400 gets its subtype list rebuilt for each type in SetTheParamTypeAttrs instead.
			if(!this.AS400)
			{
				EncodingSchemaComboBox.Items.Add(IBMDB2DataType.ENCODING_DEFAULT);
				EncodingSchemaComboBox.Items.Add(IBMDB2DataType.ENCODING_ASCII);
				EncodingSchemaComboBox.Items.Add(IBMDB2DataType.ENCODING_EBCDIC);

				CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
				CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_MIXED_DATA);
				CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_SBCS_DATA);
				CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_BIT_DATA);
			}

			//if this is a OS/390 instance
			if(this.OS390)
			{
				//then remove the default selected field for the encoding fields
				//to accomodate the need for chosing from FOR BIT DATA, FOR SBCS DATA, FOR MIXED DATA
				EncodingSchemaComboBox.Text="";
				CharacterSubTypeComboBox.Text="";

				//and add the ROWID SQL Type to the ComboBox
				ParamSQLTypeComboBox.Items.Add(IBMDB2DataType.SQL_TYPE_ROWID);

				// ObjectCollection.Remove does nothing when BIGINT is not in the list.
				if(this.OS390_V8) {
					ParamSQLTypeComboBox.Items.Remove(IBMDB2DataType.SQL_TYPE_BIGINT);
				}
			}
		}
		

		/* ---------------------------------------------------------------
		 * public properties
		 * ---------------------------------------------------------------
		 */
		public IBMDB2TypeWrapper IBMDB2DataTypeObject
		{
			get
			{
				return m_currentType;
			}
			set
			{
				// Null becomes an empty wrapper so the handlers that dereference m_currentType
				// keep working. The setter does not refresh the fields;
				// SetTheParamTypeAttrs(false) shows the new values.
				if(value == null)
				{
					value = new IBMDB2TypeWrapper();
				}
				m_currentType = value;
				
			}
		}
		public bool OS390
		{
			get
			{
				return m_OS390;
			}
			set
			{
				m_OS390=value;
			}
		}
		
		public bool OS390_V8
		{
			get
			{
				return m_OS390_V8;
			}
			set
			{
				m_OS390_V8=value;
			}
		}
		
		public bool AS400
		{
			get
			{
				return m_AS400;
			}
			set
			{
				m_AS400=value;
			}
		}
		/// <summary>
		/// The getter reads the raw combo text. Setting null or whitespace clears the type, unit,
		/// scale and precision and hides the attribute fields. Any other value is trimmed and
		/// written to the combo, which can raise SelectedValueChanged and so run the full
		/// type-change path.
		/// </summary>
		public string Type
		{
			get
			{
				return ParamSQLTypeComboBox.Text;
			}
			set
			{
				if(value==null || value.Trim()=="")
				{
					ParamSQLTypeComboBox.Text=null;
					ParamUnitComboBox.Text=null;
					ParamScaleNumericUpDown.Value=0;
					ParamPrecisionNumbericUpDown.Value=0;
					makeSQLTypeWidgetsInvisible();
				}
				else
				{
					ParamSQLTypeComboBox.Text=value.Trim();
				}
					
			}
		}
		

		/* ---------------------------------------------------------------
		 * the widget related code
		 * ---------------------------------------------------------------
		 */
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
		/// Designer-style setup that reads nearly all layout and text from the resource file. It
		/// sets the spinner ranges: the length minimum of 1 is the bound SetTheParamTypeAttrs
		/// clamps to. The SQL type combo keeps the default editable style, so names outside the
		/// list can be typed, while the unit, encoding and subtype combos are DropDownList. Its
		/// resource items are replaced by PopulateWidgetWithAllDataTypes.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMDB2DataTypeWidget));
			this.CCSIDLabel = new System.Windows.Forms.Label();
			this.CCSIDNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.EncodingSchemaComboBox = new System.Windows.Forms.ComboBox();
			this.EncodingSchemaLabel = new System.Windows.Forms.Label();
			this.CharacterSubTypeComboBox = new System.Windows.Forms.ComboBox();
			this.CharacterSubTypeLabel = new System.Windows.Forms.Label();
			this.ForBitDataCheckBox = new System.Windows.Forms.CheckBox();
			this.ParamScaleNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ParamScaleLabel = new System.Windows.Forms.Label();
			this.ParamUnitComboBox = new System.Windows.Forms.ComboBox();
			this.ParamUnitLabel = new System.Windows.Forms.Label();
			this.ParamLengthNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ParamLengthLabel = new System.Windows.Forms.Label();
			this.ParamPrecisionNumbericUpDown = new System.Windows.Forms.NumericUpDown();
			this.ParamPrecisionLabel = new System.Windows.Forms.Label();
			this.ParamSQLTypeComboBox = new System.Windows.Forms.ComboBox();
			this.ParamSQLTypeLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.CCSIDNumericUpDown).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ParamScaleNumericUpDown).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ParamLengthNumericUpDown).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.ParamPrecisionNumbericUpDown).BeginInit();
			this.SuspendLayout();
			// 
			// CCSIDLabel
			// 
			this.CCSIDLabel.AccessibleDescription = resources.GetString("CCSIDLabel.AccessibleDescription");
			this.CCSIDLabel.AccessibleName = resources.GetString("CCSIDLabel.AccessibleName");
			this.CCSIDLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CCSIDLabel.Anchor")));
			this.CCSIDLabel.AutoSize = ((bool)(resources.GetObject("CCSIDLabel.AutoSize")));
			this.CCSIDLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CCSIDLabel.Dock")));
			this.CCSIDLabel.Enabled = ((bool)(resources.GetObject("CCSIDLabel.Enabled")));
			this.CCSIDLabel.Font = ((System.Drawing.Font)(resources.GetObject("CCSIDLabel.Font")));
			this.CCSIDLabel.Image = ((System.Drawing.Image)(resources.GetObject("CCSIDLabel.Image")));
			this.CCSIDLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CCSIDLabel.ImageAlign")));
			this.CCSIDLabel.ImageIndex = ((int)(resources.GetObject("CCSIDLabel.ImageIndex")));
			this.CCSIDLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CCSIDLabel.ImeMode")));
			this.CCSIDLabel.Location = ((System.Drawing.Point)(resources.GetObject("CCSIDLabel.Location")));
			this.CCSIDLabel.Name = "CCSIDLabel";
			this.CCSIDLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CCSIDLabel.RightToLeft")));
			this.CCSIDLabel.Size = ((System.Drawing.Size)(resources.GetObject("CCSIDLabel.Size")));
			this.CCSIDLabel.TabIndex = ((int)(resources.GetObject("CCSIDLabel.TabIndex")));
			this.CCSIDLabel.Text = resources.GetString("CCSIDLabel.Text");
			this.CCSIDLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CCSIDLabel.TextAlign")));
			this.CCSIDLabel.Visible = ((bool)(resources.GetObject("CCSIDLabel.Visible")));
			// 
			// CCSIDNumericUpDown
			// 
			this.CCSIDNumericUpDown.AccessibleDescription = resources.GetString("CCSIDNumericUpDown.AccessibleDescription");
			this.CCSIDNumericUpDown.AccessibleName = resources.GetString("CCSIDNumericUpDown.AccessibleName");
			this.CCSIDNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CCSIDNumericUpDown.Anchor")));
			this.CCSIDNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CCSIDNumericUpDown.Dock")));
			this.CCSIDNumericUpDown.Enabled = ((bool)(resources.GetObject("CCSIDNumericUpDown.Enabled")));
			this.CCSIDNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("CCSIDNumericUpDown.Font")));
			this.CCSIDNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CCSIDNumericUpDown.ImeMode")));
			this.CCSIDNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("CCSIDNumericUpDown.Location")));
			this.CCSIDNumericUpDown.Maximum = new System.Decimal(new int[] {
																			   62245,
																			   0,
																			   0,
																			   0});
			this.CCSIDNumericUpDown.Minimum = new System.Decimal(new int[] {
																			   36,
																			   0,
																			   0,
																			   0});
			this.CCSIDNumericUpDown.Name = "CCSIDNumericUpDown";
			this.CCSIDNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CCSIDNumericUpDown.RightToLeft")));
			this.CCSIDNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("CCSIDNumericUpDown.Size")));
			this.CCSIDNumericUpDown.TabIndex = ((int)(resources.GetObject("CCSIDNumericUpDown.TabIndex")));
			this.CCSIDNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("CCSIDNumericUpDown.TextAlign")));
			this.CCSIDNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("CCSIDNumericUpDown.ThousandsSeparator")));
			this.CCSIDNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("CCSIDNumericUpDown.UpDownAlign")));
			this.CCSIDNumericUpDown.Value = new System.Decimal(new int[] {
																			 37,
																			 0,
																			 0,
																			 0});
			this.CCSIDNumericUpDown.Visible = ((bool)(resources.GetObject("CCSIDNumericUpDown.Visible")));
			this.CCSIDNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CCSIDNumericUpDown_MouseUp);
			this.CCSIDNumericUpDown.Leave += new System.EventHandler(this.CCSIDNumericUpDown_Leave);
			// 
			// EncodingSchemaComboBox
			// 
			this.EncodingSchemaComboBox.AccessibleDescription = resources.GetString("EncodingSchemaComboBox.AccessibleDescription");
			this.EncodingSchemaComboBox.AccessibleName = resources.GetString("EncodingSchemaComboBox.AccessibleName");
			this.EncodingSchemaComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("EncodingSchemaComboBox.Anchor")));
			this.EncodingSchemaComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("EncodingSchemaComboBox.BackgroundImage")));
			this.EncodingSchemaComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("EncodingSchemaComboBox.Dock")));
			this.EncodingSchemaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.EncodingSchemaComboBox.Enabled = ((bool)(resources.GetObject("EncodingSchemaComboBox.Enabled")));
			this.EncodingSchemaComboBox.Font = ((System.Drawing.Font)(resources.GetObject("EncodingSchemaComboBox.Font")));
			this.EncodingSchemaComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("EncodingSchemaComboBox.ImeMode")));
			this.EncodingSchemaComboBox.IntegralHeight = ((bool)(resources.GetObject("EncodingSchemaComboBox.IntegralHeight")));
			this.EncodingSchemaComboBox.ItemHeight = ((int)(resources.GetObject("EncodingSchemaComboBox.ItemHeight")));
			this.EncodingSchemaComboBox.Location = ((System.Drawing.Point)(resources.GetObject("EncodingSchemaComboBox.Location")));
			this.EncodingSchemaComboBox.MaxDropDownItems = ((int)(resources.GetObject("EncodingSchemaComboBox.MaxDropDownItems")));
			this.EncodingSchemaComboBox.MaxLength = ((int)(resources.GetObject("EncodingSchemaComboBox.MaxLength")));
			this.EncodingSchemaComboBox.Name = "EncodingSchemaComboBox";
			this.EncodingSchemaComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("EncodingSchemaComboBox.RightToLeft")));
			this.EncodingSchemaComboBox.Size = ((System.Drawing.Size)(resources.GetObject("EncodingSchemaComboBox.Size")));
			this.EncodingSchemaComboBox.TabIndex = ((int)(resources.GetObject("EncodingSchemaComboBox.TabIndex")));
			this.EncodingSchemaComboBox.Text = resources.GetString("EncodingSchemaComboBox.Text");
			this.EncodingSchemaComboBox.Visible = ((bool)(resources.GetObject("EncodingSchemaComboBox.Visible")));
			this.EncodingSchemaComboBox.SelectedValueChanged += new System.EventHandler(this.EncodingSchemaComboBox_SelectedValueChanged);
			// 
			// EncodingSchemaLabel
			// 
			this.EncodingSchemaLabel.AccessibleDescription = resources.GetString("EncodingSchemaLabel.AccessibleDescription");
			this.EncodingSchemaLabel.AccessibleName = resources.GetString("EncodingSchemaLabel.AccessibleName");
			this.EncodingSchemaLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("EncodingSchemaLabel.Anchor")));
			this.EncodingSchemaLabel.AutoSize = ((bool)(resources.GetObject("EncodingSchemaLabel.AutoSize")));
			this.EncodingSchemaLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("EncodingSchemaLabel.Dock")));
			this.EncodingSchemaLabel.Enabled = ((bool)(resources.GetObject("EncodingSchemaLabel.Enabled")));
			this.EncodingSchemaLabel.Font = ((System.Drawing.Font)(resources.GetObject("EncodingSchemaLabel.Font")));
			this.EncodingSchemaLabel.Image = ((System.Drawing.Image)(resources.GetObject("EncodingSchemaLabel.Image")));
			this.EncodingSchemaLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("EncodingSchemaLabel.ImageAlign")));
			this.EncodingSchemaLabel.ImageIndex = ((int)(resources.GetObject("EncodingSchemaLabel.ImageIndex")));
			this.EncodingSchemaLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("EncodingSchemaLabel.ImeMode")));
			this.EncodingSchemaLabel.Location = ((System.Drawing.Point)(resources.GetObject("EncodingSchemaLabel.Location")));
			this.EncodingSchemaLabel.Name = "EncodingSchemaLabel";
			this.EncodingSchemaLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("EncodingSchemaLabel.RightToLeft")));
			this.EncodingSchemaLabel.Size = ((System.Drawing.Size)(resources.GetObject("EncodingSchemaLabel.Size")));
			this.EncodingSchemaLabel.TabIndex = ((int)(resources.GetObject("EncodingSchemaLabel.TabIndex")));
			this.EncodingSchemaLabel.Text = resources.GetString("EncodingSchemaLabel.Text");
			this.EncodingSchemaLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("EncodingSchemaLabel.TextAlign")));
			this.EncodingSchemaLabel.Visible = ((bool)(resources.GetObject("EncodingSchemaLabel.Visible")));
			// 
			// CharacterSubTypeComboBox
			// 
			this.CharacterSubTypeComboBox.AccessibleDescription = resources.GetString("CharacterSubTypeComboBox.AccessibleDescription");
			this.CharacterSubTypeComboBox.AccessibleName = resources.GetString("CharacterSubTypeComboBox.AccessibleName");
			this.CharacterSubTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CharacterSubTypeComboBox.Anchor")));
			this.CharacterSubTypeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CharacterSubTypeComboBox.BackgroundImage")));
			this.CharacterSubTypeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CharacterSubTypeComboBox.Dock")));
			this.CharacterSubTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CharacterSubTypeComboBox.Enabled = ((bool)(resources.GetObject("CharacterSubTypeComboBox.Enabled")));
			this.CharacterSubTypeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("CharacterSubTypeComboBox.Font")));
			this.CharacterSubTypeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CharacterSubTypeComboBox.ImeMode")));
			this.CharacterSubTypeComboBox.IntegralHeight = ((bool)(resources.GetObject("CharacterSubTypeComboBox.IntegralHeight")));
			this.CharacterSubTypeComboBox.ItemHeight = ((int)(resources.GetObject("CharacterSubTypeComboBox.ItemHeight")));
			this.CharacterSubTypeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("CharacterSubTypeComboBox.Location")));
			this.CharacterSubTypeComboBox.MaxDropDownItems = ((int)(resources.GetObject("CharacterSubTypeComboBox.MaxDropDownItems")));
			this.CharacterSubTypeComboBox.MaxLength = ((int)(resources.GetObject("CharacterSubTypeComboBox.MaxLength")));
			this.CharacterSubTypeComboBox.Name = "CharacterSubTypeComboBox";
			this.CharacterSubTypeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CharacterSubTypeComboBox.RightToLeft")));
			this.CharacterSubTypeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("CharacterSubTypeComboBox.Size")));
			this.CharacterSubTypeComboBox.TabIndex = ((int)(resources.GetObject("CharacterSubTypeComboBox.TabIndex")));
			this.CharacterSubTypeComboBox.Text = resources.GetString("CharacterSubTypeComboBox.Text");
			this.CharacterSubTypeComboBox.Visible = ((bool)(resources.GetObject("CharacterSubTypeComboBox.Visible")));
			this.CharacterSubTypeComboBox.SelectedValueChanged += new System.EventHandler(this.CharacterSubTypeComboBox_SelectedValueChanged);
			// 
			// CharacterSubTypeLabel
			// 
			this.CharacterSubTypeLabel.AccessibleDescription = resources.GetString("CharacterSubTypeLabel.AccessibleDescription");
			this.CharacterSubTypeLabel.AccessibleName = resources.GetString("CharacterSubTypeLabel.AccessibleName");
			this.CharacterSubTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("CharacterSubTypeLabel.Anchor")));
			this.CharacterSubTypeLabel.AutoSize = ((bool)(resources.GetObject("CharacterSubTypeLabel.AutoSize")));
			this.CharacterSubTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("CharacterSubTypeLabel.Dock")));
			this.CharacterSubTypeLabel.Enabled = ((bool)(resources.GetObject("CharacterSubTypeLabel.Enabled")));
			this.CharacterSubTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("CharacterSubTypeLabel.Font")));
			this.CharacterSubTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("CharacterSubTypeLabel.Image")));
			this.CharacterSubTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CharacterSubTypeLabel.ImageAlign")));
			this.CharacterSubTypeLabel.ImageIndex = ((int)(resources.GetObject("CharacterSubTypeLabel.ImageIndex")));
			this.CharacterSubTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("CharacterSubTypeLabel.ImeMode")));
			this.CharacterSubTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("CharacterSubTypeLabel.Location")));
			this.CharacterSubTypeLabel.Name = "CharacterSubTypeLabel";
			this.CharacterSubTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("CharacterSubTypeLabel.RightToLeft")));
			this.CharacterSubTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("CharacterSubTypeLabel.Size")));
			this.CharacterSubTypeLabel.TabIndex = ((int)(resources.GetObject("CharacterSubTypeLabel.TabIndex")));
			this.CharacterSubTypeLabel.Text = resources.GetString("CharacterSubTypeLabel.Text");
			this.CharacterSubTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("CharacterSubTypeLabel.TextAlign")));
			this.CharacterSubTypeLabel.Visible = ((bool)(resources.GetObject("CharacterSubTypeLabel.Visible")));
			// 
			// ForBitDataCheckBox
			// 
			this.ForBitDataCheckBox.AccessibleDescription = resources.GetString("ForBitDataCheckBox.AccessibleDescription");
			this.ForBitDataCheckBox.AccessibleName = resources.GetString("ForBitDataCheckBox.AccessibleName");
			this.ForBitDataCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ForBitDataCheckBox.Anchor")));
			this.ForBitDataCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("ForBitDataCheckBox.Appearance")));
			this.ForBitDataCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ForBitDataCheckBox.BackgroundImage")));
			this.ForBitDataCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ForBitDataCheckBox.CheckAlign")));
			this.ForBitDataCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ForBitDataCheckBox.Dock")));
			this.ForBitDataCheckBox.Enabled = ((bool)(resources.GetObject("ForBitDataCheckBox.Enabled")));
			this.ForBitDataCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ForBitDataCheckBox.FlatStyle")));
			this.ForBitDataCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("ForBitDataCheckBox.Font")));
			this.ForBitDataCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("ForBitDataCheckBox.Image")));
			this.ForBitDataCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ForBitDataCheckBox.ImageAlign")));
			this.ForBitDataCheckBox.ImageIndex = ((int)(resources.GetObject("ForBitDataCheckBox.ImageIndex")));
			this.ForBitDataCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ForBitDataCheckBox.ImeMode")));
			this.ForBitDataCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("ForBitDataCheckBox.Location")));
			this.ForBitDataCheckBox.Name = "ForBitDataCheckBox";
			this.ForBitDataCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ForBitDataCheckBox.RightToLeft")));
			this.ForBitDataCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("ForBitDataCheckBox.Size")));
			this.ForBitDataCheckBox.TabIndex = ((int)(resources.GetObject("ForBitDataCheckBox.TabIndex")));
			this.ForBitDataCheckBox.Text = resources.GetString("ForBitDataCheckBox.Text");
			this.ForBitDataCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ForBitDataCheckBox.TextAlign")));
			this.ForBitDataCheckBox.Visible = ((bool)(resources.GetObject("ForBitDataCheckBox.Visible")));
			this.ForBitDataCheckBox.CheckedChanged += new System.EventHandler(this.ForBitDataCheckBox_CheckedChanged);
			// 
			// ParamScaleNumericUpDown
			// 
			this.ParamScaleNumericUpDown.AccessibleDescription = resources.GetString("ParamScaleNumericUpDown.AccessibleDescription");
			this.ParamScaleNumericUpDown.AccessibleName = resources.GetString("ParamScaleNumericUpDown.AccessibleName");
			this.ParamScaleNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamScaleNumericUpDown.Anchor")));
			this.ParamScaleNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamScaleNumericUpDown.Dock")));
			this.ParamScaleNumericUpDown.Enabled = ((bool)(resources.GetObject("ParamScaleNumericUpDown.Enabled")));
			this.ParamScaleNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("ParamScaleNumericUpDown.Font")));
			this.ParamScaleNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamScaleNumericUpDown.ImeMode")));
			this.ParamScaleNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("ParamScaleNumericUpDown.Location")));
			this.ParamScaleNumericUpDown.Maximum = new System.Decimal(new int[] {
																					31,
																					0,
																					0,
																					0});
			this.ParamScaleNumericUpDown.Name = "ParamScaleNumericUpDown";
			this.ParamScaleNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamScaleNumericUpDown.RightToLeft")));
			this.ParamScaleNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("ParamScaleNumericUpDown.Size")));
			this.ParamScaleNumericUpDown.TabIndex = ((int)(resources.GetObject("ParamScaleNumericUpDown.TabIndex")));
			this.ParamScaleNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamScaleNumericUpDown.TextAlign")));
			this.ParamScaleNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("ParamScaleNumericUpDown.ThousandsSeparator")));
			this.ParamScaleNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("ParamScaleNumericUpDown.UpDownAlign")));
			this.ParamScaleNumericUpDown.Visible = ((bool)(resources.GetObject("ParamScaleNumericUpDown.Visible")));
			this.ParamScaleNumericUpDown.TextChanged += new System.EventHandler(this.ParamScaleNumericUpDown_TextChanged);
			this.ParamScaleNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParamScaleNumericUpDown_MouseUp);
			this.ParamScaleNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamScaleNumericUpDown_KeyUp);
			// 
			// ParamScaleLabel
			// 
			this.ParamScaleLabel.AccessibleDescription = resources.GetString("ParamScaleLabel.AccessibleDescription");
			this.ParamScaleLabel.AccessibleName = resources.GetString("ParamScaleLabel.AccessibleName");
			this.ParamScaleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamScaleLabel.Anchor")));
			this.ParamScaleLabel.AutoSize = ((bool)(resources.GetObject("ParamScaleLabel.AutoSize")));
			this.ParamScaleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamScaleLabel.Dock")));
			this.ParamScaleLabel.Enabled = ((bool)(resources.GetObject("ParamScaleLabel.Enabled")));
			this.ParamScaleLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamScaleLabel.Font")));
			this.ParamScaleLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamScaleLabel.Image")));
			this.ParamScaleLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamScaleLabel.ImageAlign")));
			this.ParamScaleLabel.ImageIndex = ((int)(resources.GetObject("ParamScaleLabel.ImageIndex")));
			this.ParamScaleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamScaleLabel.ImeMode")));
			this.ParamScaleLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamScaleLabel.Location")));
			this.ParamScaleLabel.Name = "ParamScaleLabel";
			this.ParamScaleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamScaleLabel.RightToLeft")));
			this.ParamScaleLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamScaleLabel.Size")));
			this.ParamScaleLabel.TabIndex = ((int)(resources.GetObject("ParamScaleLabel.TabIndex")));
			this.ParamScaleLabel.Text = resources.GetString("ParamScaleLabel.Text");
			this.ParamScaleLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamScaleLabel.TextAlign")));
			this.ParamScaleLabel.Visible = ((bool)(resources.GetObject("ParamScaleLabel.Visible")));
			// 
			// ParamUnitComboBox
			// 
			this.ParamUnitComboBox.AccessibleDescription = resources.GetString("ParamUnitComboBox.AccessibleDescription");
			this.ParamUnitComboBox.AccessibleName = resources.GetString("ParamUnitComboBox.AccessibleName");
			this.ParamUnitComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamUnitComboBox.Anchor")));
			this.ParamUnitComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamUnitComboBox.BackgroundImage")));
			this.ParamUnitComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamUnitComboBox.Dock")));
			this.ParamUnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ParamUnitComboBox.Enabled = ((bool)(resources.GetObject("ParamUnitComboBox.Enabled")));
			this.ParamUnitComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamUnitComboBox.Font")));
			this.ParamUnitComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamUnitComboBox.ImeMode")));
			this.ParamUnitComboBox.IntegralHeight = ((bool)(resources.GetObject("ParamUnitComboBox.IntegralHeight")));
			this.ParamUnitComboBox.ItemHeight = ((int)(resources.GetObject("ParamUnitComboBox.ItemHeight")));
			this.ParamUnitComboBox.Items.AddRange(new object[] {
																   resources.GetString("ParamUnitComboBox.Items"),
																   resources.GetString("ParamUnitComboBox.Items1"),
																   resources.GetString("ParamUnitComboBox.Items2"),
																   resources.GetString("ParamUnitComboBox.Items3")});
			this.ParamUnitComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamUnitComboBox.Location")));
			this.ParamUnitComboBox.MaxDropDownItems = ((int)(resources.GetObject("ParamUnitComboBox.MaxDropDownItems")));
			this.ParamUnitComboBox.MaxLength = ((int)(resources.GetObject("ParamUnitComboBox.MaxLength")));
			this.ParamUnitComboBox.Name = "ParamUnitComboBox";
			this.ParamUnitComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamUnitComboBox.RightToLeft")));
			this.ParamUnitComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamUnitComboBox.Size")));
			this.ParamUnitComboBox.Sorted = true;
			this.ParamUnitComboBox.TabIndex = ((int)(resources.GetObject("ParamUnitComboBox.TabIndex")));
			this.ParamUnitComboBox.Text = resources.GetString("ParamUnitComboBox.Text");
			this.ParamUnitComboBox.Visible = ((bool)(resources.GetObject("ParamUnitComboBox.Visible")));
			this.ParamUnitComboBox.SelectedValueChanged += new System.EventHandler(this.ParamUnitComboBox_SelectedValueChanged);
			// 
			// ParamUnitLabel
			// 
			this.ParamUnitLabel.AccessibleDescription = resources.GetString("ParamUnitLabel.AccessibleDescription");
			this.ParamUnitLabel.AccessibleName = resources.GetString("ParamUnitLabel.AccessibleName");
			this.ParamUnitLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamUnitLabel.Anchor")));
			this.ParamUnitLabel.AutoSize = ((bool)(resources.GetObject("ParamUnitLabel.AutoSize")));
			this.ParamUnitLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamUnitLabel.Dock")));
			this.ParamUnitLabel.Enabled = ((bool)(resources.GetObject("ParamUnitLabel.Enabled")));
			this.ParamUnitLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamUnitLabel.Font")));
			this.ParamUnitLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamUnitLabel.Image")));
			this.ParamUnitLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamUnitLabel.ImageAlign")));
			this.ParamUnitLabel.ImageIndex = ((int)(resources.GetObject("ParamUnitLabel.ImageIndex")));
			this.ParamUnitLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamUnitLabel.ImeMode")));
			this.ParamUnitLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamUnitLabel.Location")));
			this.ParamUnitLabel.Name = "ParamUnitLabel";
			this.ParamUnitLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamUnitLabel.RightToLeft")));
			this.ParamUnitLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamUnitLabel.Size")));
			this.ParamUnitLabel.TabIndex = ((int)(resources.GetObject("ParamUnitLabel.TabIndex")));
			this.ParamUnitLabel.Text = resources.GetString("ParamUnitLabel.Text");
			this.ParamUnitLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamUnitLabel.TextAlign")));
			this.ParamUnitLabel.Visible = ((bool)(resources.GetObject("ParamUnitLabel.Visible")));
			// 
			// ParamLengthNumericUpDown
			// 
			this.ParamLengthNumericUpDown.AccessibleDescription = resources.GetString("ParamLengthNumericUpDown.AccessibleDescription");
			this.ParamLengthNumericUpDown.AccessibleName = resources.GetString("ParamLengthNumericUpDown.AccessibleName");
			this.ParamLengthNumericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamLengthNumericUpDown.Anchor")));
			this.ParamLengthNumericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamLengthNumericUpDown.Dock")));
			this.ParamLengthNumericUpDown.Enabled = ((bool)(resources.GetObject("ParamLengthNumericUpDown.Enabled")));
			this.ParamLengthNumericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("ParamLengthNumericUpDown.Font")));
			this.ParamLengthNumericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamLengthNumericUpDown.ImeMode")));
			this.ParamLengthNumericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("ParamLengthNumericUpDown.Location")));
			this.ParamLengthNumericUpDown.Maximum = new System.Decimal(new int[] {
																					 2147483468,
																					 0,
																					 0,
																					 0});
			this.ParamLengthNumericUpDown.Minimum = new System.Decimal(new int[] {
																					 1,
																					 0,
																					 0,
																					 0});
			this.ParamLengthNumericUpDown.Name = "ParamLengthNumericUpDown";
			this.ParamLengthNumericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamLengthNumericUpDown.RightToLeft")));
			this.ParamLengthNumericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("ParamLengthNumericUpDown.Size")));
			this.ParamLengthNumericUpDown.TabIndex = ((int)(resources.GetObject("ParamLengthNumericUpDown.TabIndex")));
			this.ParamLengthNumericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamLengthNumericUpDown.TextAlign")));
			this.ParamLengthNumericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("ParamLengthNumericUpDown.ThousandsSeparator")));
			this.ParamLengthNumericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("ParamLengthNumericUpDown.UpDownAlign")));
			this.ParamLengthNumericUpDown.Value = new System.Decimal(new int[] {
																				   1,
																				   0,
																				   0,
																				   0});
			this.ParamLengthNumericUpDown.Visible = ((bool)(resources.GetObject("ParamLengthNumericUpDown.Visible")));
			this.ParamLengthNumericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParamLengthNumericUpDown_MouseUp);
			this.ParamLengthNumericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamLengthNumericUpDown_KeyUp);
			// 
			// ParamLengthLabel
			// 
			this.ParamLengthLabel.AccessibleDescription = resources.GetString("ParamLengthLabel.AccessibleDescription");
			this.ParamLengthLabel.AccessibleName = resources.GetString("ParamLengthLabel.AccessibleName");
			this.ParamLengthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamLengthLabel.Anchor")));
			this.ParamLengthLabel.AutoSize = ((bool)(resources.GetObject("ParamLengthLabel.AutoSize")));
			this.ParamLengthLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamLengthLabel.Dock")));
			this.ParamLengthLabel.Enabled = ((bool)(resources.GetObject("ParamLengthLabel.Enabled")));
			this.ParamLengthLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamLengthLabel.Font")));
			this.ParamLengthLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamLengthLabel.Image")));
			this.ParamLengthLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamLengthLabel.ImageAlign")));
			this.ParamLengthLabel.ImageIndex = ((int)(resources.GetObject("ParamLengthLabel.ImageIndex")));
			this.ParamLengthLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamLengthLabel.ImeMode")));
			this.ParamLengthLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamLengthLabel.Location")));
			this.ParamLengthLabel.Name = "ParamLengthLabel";
			this.ParamLengthLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamLengthLabel.RightToLeft")));
			this.ParamLengthLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamLengthLabel.Size")));
			this.ParamLengthLabel.TabIndex = ((int)(resources.GetObject("ParamLengthLabel.TabIndex")));
			this.ParamLengthLabel.Text = resources.GetString("ParamLengthLabel.Text");
			this.ParamLengthLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamLengthLabel.TextAlign")));
			this.ParamLengthLabel.Visible = ((bool)(resources.GetObject("ParamLengthLabel.Visible")));
			// 
			// ParamPrecisionNumbericUpDown
			// 
			this.ParamPrecisionNumbericUpDown.AccessibleDescription = resources.GetString("ParamPrecisionNumbericUpDown.AccessibleDescription");
			this.ParamPrecisionNumbericUpDown.AccessibleName = resources.GetString("ParamPrecisionNumbericUpDown.AccessibleName");
			this.ParamPrecisionNumbericUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamPrecisionNumbericUpDown.Anchor")));
			this.ParamPrecisionNumbericUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamPrecisionNumbericUpDown.Dock")));
			this.ParamPrecisionNumbericUpDown.Enabled = ((bool)(resources.GetObject("ParamPrecisionNumbericUpDown.Enabled")));
			this.ParamPrecisionNumbericUpDown.Font = ((System.Drawing.Font)(resources.GetObject("ParamPrecisionNumbericUpDown.Font")));
			this.ParamPrecisionNumbericUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamPrecisionNumbericUpDown.ImeMode")));
			this.ParamPrecisionNumbericUpDown.Location = ((System.Drawing.Point)(resources.GetObject("ParamPrecisionNumbericUpDown.Location")));
			this.ParamPrecisionNumbericUpDown.Maximum = new System.Decimal(new int[] {
																						 31,
																						 0,
																						 0,
																						 0});
			this.ParamPrecisionNumbericUpDown.Name = "ParamPrecisionNumbericUpDown";
			this.ParamPrecisionNumbericUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamPrecisionNumbericUpDown.RightToLeft")));
			this.ParamPrecisionNumbericUpDown.Size = ((System.Drawing.Size)(resources.GetObject("ParamPrecisionNumbericUpDown.Size")));
			this.ParamPrecisionNumbericUpDown.TabIndex = ((int)(resources.GetObject("ParamPrecisionNumbericUpDown.TabIndex")));
			this.ParamPrecisionNumbericUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamPrecisionNumbericUpDown.TextAlign")));
			this.ParamPrecisionNumbericUpDown.ThousandsSeparator = ((bool)(resources.GetObject("ParamPrecisionNumbericUpDown.ThousandsSeparator")));
			this.ParamPrecisionNumbericUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("ParamPrecisionNumbericUpDown.UpDownAlign")));
			this.ParamPrecisionNumbericUpDown.Visible = ((bool)(resources.GetObject("ParamPrecisionNumbericUpDown.Visible")));
			this.ParamPrecisionNumbericUpDown.TextChanged += new System.EventHandler(this.ParamPrecisionNumbericUpDown_TextChanged);
			this.ParamPrecisionNumbericUpDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ParamPrecisionNumbericUpDown_MouseUp);
			this.ParamPrecisionNumbericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamPrecisionNumbericUpDown_KeyUp);
			// 
			// ParamPrecisionLabel
			// 
			this.ParamPrecisionLabel.AccessibleDescription = resources.GetString("ParamPrecisionLabel.AccessibleDescription");
			this.ParamPrecisionLabel.AccessibleName = resources.GetString("ParamPrecisionLabel.AccessibleName");
			this.ParamPrecisionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamPrecisionLabel.Anchor")));
			this.ParamPrecisionLabel.AutoSize = ((bool)(resources.GetObject("ParamPrecisionLabel.AutoSize")));
			this.ParamPrecisionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamPrecisionLabel.Dock")));
			this.ParamPrecisionLabel.Enabled = ((bool)(resources.GetObject("ParamPrecisionLabel.Enabled")));
			this.ParamPrecisionLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamPrecisionLabel.Font")));
			this.ParamPrecisionLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamPrecisionLabel.Image")));
			this.ParamPrecisionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamPrecisionLabel.ImageAlign")));
			this.ParamPrecisionLabel.ImageIndex = ((int)(resources.GetObject("ParamPrecisionLabel.ImageIndex")));
			this.ParamPrecisionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamPrecisionLabel.ImeMode")));
			this.ParamPrecisionLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamPrecisionLabel.Location")));
			this.ParamPrecisionLabel.Name = "ParamPrecisionLabel";
			this.ParamPrecisionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamPrecisionLabel.RightToLeft")));
			this.ParamPrecisionLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamPrecisionLabel.Size")));
			this.ParamPrecisionLabel.TabIndex = ((int)(resources.GetObject("ParamPrecisionLabel.TabIndex")));
			this.ParamPrecisionLabel.Text = resources.GetString("ParamPrecisionLabel.Text");
			this.ParamPrecisionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamPrecisionLabel.TextAlign")));
			this.ParamPrecisionLabel.Visible = ((bool)(resources.GetObject("ParamPrecisionLabel.Visible")));
			// 
			// ParamSQLTypeComboBox
			// 
			this.ParamSQLTypeComboBox.AccessibleDescription = resources.GetString("ParamSQLTypeComboBox.AccessibleDescription");
			this.ParamSQLTypeComboBox.AccessibleName = resources.GetString("ParamSQLTypeComboBox.AccessibleName");
			this.ParamSQLTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamSQLTypeComboBox.Anchor")));
			this.ParamSQLTypeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamSQLTypeComboBox.BackgroundImage")));
			this.ParamSQLTypeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamSQLTypeComboBox.Dock")));
			this.ParamSQLTypeComboBox.Enabled = ((bool)(resources.GetObject("ParamSQLTypeComboBox.Enabled")));
			this.ParamSQLTypeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamSQLTypeComboBox.Font")));
			this.ParamSQLTypeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamSQLTypeComboBox.ImeMode")));
			this.ParamSQLTypeComboBox.IntegralHeight = ((bool)(resources.GetObject("ParamSQLTypeComboBox.IntegralHeight")));
			this.ParamSQLTypeComboBox.ItemHeight = ((int)(resources.GetObject("ParamSQLTypeComboBox.ItemHeight")));
			this.ParamSQLTypeComboBox.Items.AddRange(new object[] {
																	  resources.GetString("ParamSQLTypeComboBox.Items"),
																	  resources.GetString("ParamSQLTypeComboBox.Items1"),
																	  resources.GetString("ParamSQLTypeComboBox.Items2"),
																	  resources.GetString("ParamSQLTypeComboBox.Items3"),
																	  resources.GetString("ParamSQLTypeComboBox.Items4"),
																	  resources.GetString("ParamSQLTypeComboBox.Items5"),
																	  resources.GetString("ParamSQLTypeComboBox.Items6"),
																	  resources.GetString("ParamSQLTypeComboBox.Items7"),
																	  resources.GetString("ParamSQLTypeComboBox.Items8"),
																	  resources.GetString("ParamSQLTypeComboBox.Items9"),
																	  resources.GetString("ParamSQLTypeComboBox.Items10"),
																	  resources.GetString("ParamSQLTypeComboBox.Items11"),
																	  resources.GetString("ParamSQLTypeComboBox.Items12"),
																	  resources.GetString("ParamSQLTypeComboBox.Items13"),
																	  resources.GetString("ParamSQLTypeComboBox.Items14"),
																	  resources.GetString("ParamSQLTypeComboBox.Items15"),
																	  resources.GetString("ParamSQLTypeComboBox.Items16"),
																	  resources.GetString("ParamSQLTypeComboBox.Items17"),
																	  resources.GetString("ParamSQLTypeComboBox.Items18")});
			this.ParamSQLTypeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamSQLTypeComboBox.Location")));
			this.ParamSQLTypeComboBox.MaxDropDownItems = ((int)(resources.GetObject("ParamSQLTypeComboBox.MaxDropDownItems")));
			this.ParamSQLTypeComboBox.MaxLength = ((int)(resources.GetObject("ParamSQLTypeComboBox.MaxLength")));
			this.ParamSQLTypeComboBox.Name = "ParamSQLTypeComboBox";
			this.ParamSQLTypeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamSQLTypeComboBox.RightToLeft")));
			this.ParamSQLTypeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamSQLTypeComboBox.Size")));
			this.ParamSQLTypeComboBox.Sorted = true;
			this.ParamSQLTypeComboBox.TabIndex = ((int)(resources.GetObject("ParamSQLTypeComboBox.TabIndex")));
			this.ParamSQLTypeComboBox.Text = resources.GetString("ParamSQLTypeComboBox.Text");
			this.ParamSQLTypeComboBox.Visible = ((bool)(resources.GetObject("ParamSQLTypeComboBox.Visible")));
			this.ParamSQLTypeComboBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamSQLTypeComboBox_KeyUp);
			this.ParamSQLTypeComboBox.SelectedValueChanged += new System.EventHandler(this.ParamSQLTypeComboBox_SelectedValueChanged);
			this.ParamSQLTypeComboBox.Leave += new System.EventHandler(this.ParamSQLTypeComboBox_Leave);
			// 
			// ParamSQLTypeLabel
			// 
			this.ParamSQLTypeLabel.AccessibleDescription = resources.GetString("ParamSQLTypeLabel.AccessibleDescription");
			this.ParamSQLTypeLabel.AccessibleName = resources.GetString("ParamSQLTypeLabel.AccessibleName");
			this.ParamSQLTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamSQLTypeLabel.Anchor")));
			this.ParamSQLTypeLabel.AutoSize = ((bool)(resources.GetObject("ParamSQLTypeLabel.AutoSize")));
			this.ParamSQLTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamSQLTypeLabel.Dock")));
			this.ParamSQLTypeLabel.Enabled = ((bool)(resources.GetObject("ParamSQLTypeLabel.Enabled")));
			this.ParamSQLTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamSQLTypeLabel.Font")));
			this.ParamSQLTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamSQLTypeLabel.Image")));
			this.ParamSQLTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamSQLTypeLabel.ImageAlign")));
			this.ParamSQLTypeLabel.ImageIndex = ((int)(resources.GetObject("ParamSQLTypeLabel.ImageIndex")));
			this.ParamSQLTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamSQLTypeLabel.ImeMode")));
			this.ParamSQLTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamSQLTypeLabel.Location")));
			this.ParamSQLTypeLabel.Name = "ParamSQLTypeLabel";
			this.ParamSQLTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamSQLTypeLabel.RightToLeft")));
			this.ParamSQLTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamSQLTypeLabel.Size")));
			this.ParamSQLTypeLabel.TabIndex = ((int)(resources.GetObject("ParamSQLTypeLabel.TabIndex")));
			this.ParamSQLTypeLabel.Text = resources.GetString("ParamSQLTypeLabel.Text");
			this.ParamSQLTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamSQLTypeLabel.TextAlign")));
			this.ParamSQLTypeLabel.Visible = ((bool)(resources.GetObject("ParamSQLTypeLabel.Visible")));
			// 
			// $this
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.CCSIDLabel,
																		  this.CCSIDNumericUpDown,
																		  this.EncodingSchemaComboBox,
																		  this.EncodingSchemaLabel,
																		  this.CharacterSubTypeComboBox,
																		  this.CharacterSubTypeLabel,
																		  this.ForBitDataCheckBox,
																		  this.ParamScaleNumericUpDown,
																		  this.ParamScaleLabel,
																		  this.ParamUnitComboBox,
																		  this.ParamUnitLabel,
																		  this.ParamLengthNumericUpDown,
																		  this.ParamLengthLabel,
																		  this.ParamPrecisionNumbericUpDown,
																		  this.ParamPrecisionLabel,
																		  this.ParamSQLTypeComboBox,
																		  this.ParamSQLTypeLabel});
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IBMDB2DataTypeWidget";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			((System.ComponentModel.ISupportInitialize)(this.CCSIDNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamScaleNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamLengthNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ParamPrecisionNumbericUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		/* ---------------------------------------------------------------
		 * widget specific code for managing 
		 *  - state transitions 
		 *  - visibility/hiding of fields
		 *  - changes in values stored in m_currentType object
		 * ---------------------------------------------------------------
		 */

		public decimal DecimalPrecisionMaximumValue
		{
		  // Set this before a DECIMAL or FLOAT type is loaded, because SetTheParamTypeAttrs reads
		  // it only when it sets the precision spinner's Maximum.
		  get
		   {
		     return m_decimalMaxPrec;
		   }
		  set
		   {
		     m_decimalMaxPrec=value;
		   }
		}


		/// <summary>
		/// Hides every attribute field and label, plus the subtype and encoding controls on OS/390
		/// or AS/400. The CCSID controls are left as they are.
		/// </summary>
		private void makeSQLTypeWidgetsInvisible()
		{
			ParamLengthNumericUpDown.Visible=false;
			ParamUnitComboBox.Visible=false;
			ParamScaleNumericUpDown.Visible=false;
			ParamPrecisionNumbericUpDown.Visible=false;
			ForBitDataCheckBox.Visible=false;

			//set the visibility of the corresp. labels as well
			ParamPrecisionLabel.Visible=false;
			ParamScaleLabel.Visible=false;
			ParamUnitLabel.Visible=false;
			ParamLengthLabel.Visible=false;
			
			if(OS390 || AS400) {
				CharacterSubTypeLabel.Visible=false;
				CharacterSubTypeComboBox.Visible=false;
				EncodingSchemaLabel.Visible=false;
				EncodingSchemaComboBox.Visible=false;
			}
		}


		/// <summary>
		/// Lays out and fills the fields for the type in the combo. With defaultValue false, it
		/// first copies m_currentType.DisplayID into the combo and loads the stored attributes.
		/// With true, it loads the IBMDB2DataType defaults. The AS/400 and OS/390 blocks set up the
		/// subtype, CCSID and encoding controls. One shared chain then picks the length, unit,
		/// precision and scale fields by type, ending with a fallback for unknown names.
		/// </summary>
		public void SetTheParamTypeAttrs(bool defaultValue)
		{
			if(!defaultValue)
				ParamSQLTypeComboBox.Text=m_currentType.DisplayID;

			// Trimmed and upper-cased before every comparison below, so a typed "varchar " is
			// compared as "VARCHAR".
			String paramType= ParamSQLTypeComboBox.Text.Trim().ToUpperInvariant();

			//----------------------------
			//if this is AS400 instance...
			//----------------------------
			if(this.AS400)
			{
				if( paramType.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_CLOB) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR) ){

					// Rebuilt on each call on AS/400, so the choices match the current type.
					// GRAPHIC, VARGRAPHIC and DBCLOB get two items, CLOB four, and CHARACTER and
					// VARCHAR five, including FOR BIT DATA.
					CharacterSubTypeComboBox.Items.Clear();

					//the graphic, vargraphic and dbclob allow only no subtype or a ccsid definition
					if(paramType.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB) ||
						paramType.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) ||
						paramType.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC) ) {
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CCSID_CHAR_SUBTYPE);

					} 
					//the clob allows no FOR BIT DATA subtype
					else if(paramType.Equals(IBMDB2DataType.SQL_TYPE_CLOB)) {
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_MIXED_DATA);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_SBCS_DATA);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CCSID_CHAR_SUBTYPE);

					}
					//all other char types over here...
					else {
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_NO_SUBTYPE);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_MIXED_DATA);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_SBCS_DATA);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CCSID_CHAR_SUBTYPE);
						CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_BIT_DATA);
					}
					

					//set the values for this combo, enforced on this combobox...
					CharacterSubTypeComboBox.SelectedItem=m_currentType.CharSubType;
					
					//even if defaultvalue == true, chances are the above value=""
					//so in such cases, when CCSID is set, make the ccsid fields visible
					//ELSE they stay hidden...
					
					//make the widgets available for this CCSID param...
					CharacterSubTypeComboBox.Visible=true;
					CharacterSubTypeLabel.Visible=true;
					
					//make visible if the param selected for the phy db object editor is CCSID 
					//so in case when defaultValue==false the value of the param will be the 
					//one stored in the Datatype object stored by this widget...
					if(m_currentType.CharSubType.Equals(IBMDB2DataType.CCSID_CHAR_SUBTYPE)){
						// Setting NumericUpDown.Value throws ArgumentOutOfRangeException when the
						// stored CCSIDLength is outside the spinner's Minimum..Maximum range.
						CCSIDNumericUpDown.Visible=true;
						CCSIDLabel.Visible=true;
						CCSIDNumericUpDown.Value=m_currentType.CCSIDLength;
					}
						//otherwise, make it invisible...
					else {
						CCSIDNumericUpDown.Visible=false;
						CCSIDLabel.Visible=false;
					}
					
				} 
					//in case the SQLType param selected by the user is a non-char related type (not char/ vchar/ char subtype used only for CCSID related 
					//char types), make the related CCSID charsubtype widgets invisible...
				else {
					// Types that are not character types hide the subtype and CCSID controls on
					// AS/400.
					CharacterSubTypeComboBox.Visible=false;
					CharacterSubTypeLabel.Visible=false;
					CCSIDNumericUpDown.Visible=false;
					CCSIDLabel.Visible=false;
				}
					
			}	
			

			//-----------------------------------
			//else if this instance is OS/390
			//-----------------------------------
			if(this.OS390){
				//but yeah, we don't need this widget if this instance is OS/390...
				ForBitDataCheckBox.Visible=false;

				// On OS/390, FOR BIT DATA is chosen as a subtype item rather than with the hidden
				// checkbox. The item is removed from the list for CLOB and put back for every
				// other type.
				if(paramType.Equals(IBMDB2DataType.SQL_TYPE_CLOB))
				{
					if(CharacterSubTypeComboBox.Items.Contains(IBMDB2DataType.CHAR_FOR_BIT_DATA))
					{
						//doesn't work on clobs...
						CharacterSubTypeComboBox.Items.Remove(IBMDB2DataType.CHAR_FOR_BIT_DATA);
					}
				}
				else {
						if(!CharacterSubTypeComboBox.Items.Contains(IBMDB2DataType.CHAR_FOR_BIT_DATA))
						{
							//add CHAR FOR BIT DATA for all other param sql types
							//chars for example...
							CharacterSubTypeComboBox.Items.Add(IBMDB2DataType.CHAR_FOR_BIT_DATA);
						}
				}

				// When the stored items are in the lists, the SelectedValueChanged handlers fired
				// by these assignments see values equal to m_currentType and return without
				// notifying.
				EncodingSchemaComboBox.SelectedItem=m_currentType.EncodingSchema;
				CharacterSubTypeComboBox.SelectedItem=m_currentType.CharSubType;

				//for the following 3 instances load the specific 3 params for OS/390
				if(paramType.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_CLOB) ) {

					//relocate the encodingschema labels and fields as per the control
					EncodingSchemaLabel.Location=m_pointSchemaLabel;
					EncodingSchemaComboBox.Location=m_pointSchemaField;

					// The line after this dereferences CharacterSubTypeComboBox.SelectedItem, so a
					// subtype must be selected whenever CHARACTER, VARCHAR or CLOB is shown on
					// OS/390.
					CharacterSubTypeLabel.Visible=true;
					CharacterSubTypeComboBox.Visible=true;

					//if the sub type is a CHAR FOR BIT DATA, make the encoding scheme inaccessible...
					//since it doesn't make sense for them...
					if(CharacterSubTypeComboBox.SelectedItem.Equals(IBMDB2DataType.CHAR_FOR_BIT_DATA))
					{
						EncodingSchemaLabel.Visible=false;
						EncodingSchemaComboBox.Visible=false;
					}
					else {
						EncodingSchemaLabel.Visible=true;
						EncodingSchemaComboBox.Visible=true;
					}
				} 
				else if(paramType.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB) ) {

					//just use one set of controls...
					//otherwise it might look confusing...
					EncodingSchemaLabel.Location=m_pointSubTypeLabel;
					// GRAPHIC, VARGRAPHIC and DBCLOB show only the encoding controls, placed at
					// the subtype controls' position while those are hidden.
					EncodingSchemaComboBox.Location=m_pointSubTypeField;


					CharacterSubTypeLabel.Visible=false;
					CharacterSubTypeComboBox.Visible=false;
					EncodingSchemaLabel.Visible=true;
					EncodingSchemaComboBox.Visible=true;

					
				}
				//for all other param sql types, make the labels/controls invisible...
				else {
					CharacterSubTypeLabel.Visible=false;
					CharacterSubTypeComboBox.Visible=false;
					EncodingSchemaLabel.Visible=false;
					EncodingSchemaComboBox.Visible=false;
				}
				
			}	
			


			//-----------------------------------------------
			//now do common processing for all 3 param types
			//for both OS/390 and UDB
			//-----------------------------------------------
			if(paramType.Equals(IBMDB2DataType.SQL_TYPE_BLOB) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_CLOB) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB)) 
			{
				// BLOB, CLOB and DBCLOB show length and unit. The default length is
				// SQL_DEFAULT_DBCLOB_LENGTH for DBCLOB and SQL_DEFAULT_CLOB_LENGTH for BLOB and
				// CLOB, with SQL_DEFAULT_BLOB_UNIT as the unit.
				ParamLengthNumericUpDown.Visible=true;
				ParamUnitComboBox.Visible=true;
				ParamScaleNumericUpDown.Visible=false;
				ParamPrecisionNumbericUpDown.Visible=false;
				ForBitDataCheckBox.Visible=false;


				//set the visibility of the corresp. labels as well
				ParamPrecisionLabel.Visible=false;
				ParamScaleLabel.Visible=false;
				ParamUnitLabel.Visible=true;
				ParamLengthLabel.Visible=true;

				if(defaultValue==true)
				{
					if(paramType.Equals(IBMDB2DataType.SQL_TYPE_DBCLOB))
						ParamLengthNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_DBCLOB_LENGTH;
					else
						ParamLengthNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_CLOB_LENGTH;

					ParamUnitComboBox.Text=IBMDB2DataType.SQL_DEFAULT_BLOB_UNIT;
				}
				else
				{
					// The stored length must already lie within the spinner's range, or setting
					// Value throws. This branch assigns it without the clamping the character
					// branch applies.
					ParamLengthNumericUpDown.Value=m_currentType.paramLength;
					ParamUnitComboBox.Text=m_currentType.paramUnit;
				}

				//reset these 2 since they don't apply here
				ParamScaleNumericUpDown.Value=0;
				ParamPrecisionNumbericUpDown.Value=0;
			}
			
			else if(paramType.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_GRAPHIC) ||
					paramType.Equals(IBMDB2DataType.SQL_TYPE_VARGRAPHIC)) 
			{
				ParamLengthNumericUpDown.Visible=true;
				ParamUnitComboBox.Visible=false;
				ParamScaleNumericUpDown.Visible=false;
				ParamPrecisionNumbericUpDown.Visible=false;
				ParamPrecisionLabel.Visible=false;
				ParamScaleLabel.Visible=false;
				ParamUnitLabel.Visible=false;
				ParamLengthLabel.Visible=true;

				//clear the unit combo box - it applies only to CLOB/BLOB
				//and also the scale/precision while its at it
				ParamUnitComboBox.Text=null;
				ParamScaleNumericUpDown.Value=0;
				ParamPrecisionNumbericUpDown.Value=0;


				// The FOR BIT DATA checkbox appears only for CHARACTER and VARCHAR on platforms
				// other than OS/390 and AS/400, which use the subtype list instead.
				if(paramType.Equals(IBMDB2DataType.SQL_TYPE_CHARACTER) ||
						paramType.Equals(IBMDB2DataType.SQL_TYPE_VARCHAR))
				{
					//show this for CHAR and VARCHAR instances only
					if(!OS390 && !AS400)
					{
						ForBitDataCheckBox.Visible=true;
						ForBitDataCheckBox.Checked=m_currentType.ForBitData;	
					}
				}
				else 
				{
					ForBitDataCheckBox.Visible=false;
				}

				



				//set the default values and the param length min/max values next...
				if(defaultValue==true)
				{
					// The default path reselects the stored encoding and subtype, then takes the
					// length from the per-type default constant matched by the literal type name.
					EncodingSchemaComboBox.SelectedItem=m_currentType.EncodingSchema;
					CharacterSubTypeComboBox.SelectedItem=m_currentType.CharSubType;

					if(paramType.Equals("CHARACTER"))
					{
						ParamLengthNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_CHARACTER_LENGTH;
					}
					else if(paramType.Equals("VARCHAR"))
					{
						ParamLengthNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_VARCHAR_LENGTH;
					}
					else if(paramType.Equals("GRAPHIC"))
					{
						ParamLengthNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_GRAPHIC_LENGTH;

					}
					else if(paramType.Equals("VARGRAPHIC"))
					{
						ParamLengthNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_VARGRAPHIC_LENGTH;
					}
				}
				else 
				{
					// The stored length is clamped into the spinner range before it is assigned,
					// and the clamped value is written back to m_currentType. A stored 0 becomes
					// 1.
					if(m_currentType.paramLength<ParamLengthNumericUpDown.Minimum)
						m_currentType.paramLength=(int)ParamLengthNumericUpDown.Minimum;

					if(m_currentType.paramLength>ParamLengthNumericUpDown.Maximum)
						m_currentType.paramLength=(int)ParamLengthNumericUpDown.Maximum;


					ParamLengthNumericUpDown.Value=m_currentType.paramLength;
				}
				

			}
			else if(paramType.Equals(IBMDB2DataType.SQL_TYPE_DECIMAL))
			{
				ParamLengthNumericUpDown.Visible=false;
				ParamUnitComboBox.Visible=false;
				ParamScaleNumericUpDown.Visible=true;
				ParamPrecisionNumbericUpDown.Visible=true;
				ForBitDataCheckBox.Visible=false;

				//set the visibility of the corresp. labels as well
				ParamPrecisionLabel.Visible=true;
				ParamScaleLabel.Visible=true;
				ParamUnitLabel.Visible=false;
				ParamLengthLabel.Visible=false;


				// -1 means no override. The precision Maximum is set one above the cap: with an
				// override of 15, the spinner allows 16. validateThePrecisionValue then pulls a
				// value above MAX_DECIMAL_PRECISION back down on a key or mouse release.
				if(DecimalPrecisionMaximumValue==-1){
					ParamPrecisionNumbericUpDown.Maximum=IBMDB2DataType.MAX_DECIMAL_PRECISION+1;
				}
				else { 
					ParamPrecisionNumbericUpDown.Maximum=DecimalPrecisionMaximumValue+1;
				}

				ParamScaleNumericUpDown.Maximum=IBMDB2DataType.MAX_DECIMAL_SCALE;

				if(defaultValue==true)
				{
					ParamPrecisionNumbericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_DECIMAL_PRECISION;
					ParamScaleNumericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_DECIMAL_SCALE;


				}
				else
				{
					// The stored precision and scale must fit the spinner ranges set just above,
					// or the assignment throws.
					ParamPrecisionNumbericUpDown.Value=m_currentType.paramPrecision;
					ParamScaleNumericUpDown.Value=m_currentType.paramScale;

				}

				//RESET this to null since this is a precision sql type
				ParamUnitComboBox.Text=null;

			}
			else if( paramType.Equals(IBMDB2DataType.SQL_TYPE_INTEGER) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_BIGINT) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_SMALLINIT) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_REAL) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_DOUBLE) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_DATE) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_TIME) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_TIMESTAMP) ){

				//for all these sql types, don't use the above controls...
				ParamLengthNumericUpDown.Visible=false;
				// These types have no editable attributes, so every size field is hidden and the
				// unit, scale and precision are reset.
				ParamUnitComboBox.Visible=false;
				ParamScaleNumericUpDown.Visible=false;
				ParamPrecisionNumbericUpDown.Visible=false;
				ForBitDataCheckBox.Visible=false;

				//hide these too wherever applicable...
				if(OS390) {
					CharacterSubTypeLabel.Visible=false;
					CharacterSubTypeComboBox.Visible=false;
					EncodingSchemaLabel.Visible=false;
					EncodingSchemaComboBox.Visible=false;
				}

				//set the visibility of the corresp. labels as well
				ParamPrecisionLabel.Visible=false;
				ParamScaleLabel.Visible=false;
				ParamUnitLabel.Visible=false;
				ParamLengthLabel.Visible=false;

				//reset these too...since they apply only to specific param-sql types
				ParamUnitComboBox.Text=null;
				ParamScaleNumericUpDown.Value=0;
				ParamPrecisionNumbericUpDown.Value=0;

			}
			else if(paramType.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				ParamLengthNumericUpDown.Visible=false;
				ParamUnitComboBox.Visible=false;
				ParamScaleNumericUpDown.Visible=false;
				ParamPrecisionNumbericUpDown.Visible=true;
				
				
				//set the visibility of the corresp. labels as well
				ParamPrecisionLabel.Visible=true;
				ParamScaleLabel.Visible=false;
				ParamUnitLabel.Visible=false;
				ParamLengthLabel.Visible=false;
				
				ForBitDataCheckBox.Visible=false;

				ParamUnitComboBox.Text=null;
				ParamScaleNumericUpDown.Value=0;
				
				// Without an override, the Maximum is MAX_FLOAT_PRECISION itself. An override
				// still adds one, as in the DECIMAL branch.
				if(DecimalPrecisionMaximumValue==-1){
					ParamPrecisionNumbericUpDown.Maximum=IBMDB2DataType.MAX_FLOAT_PRECISION;
				}
				else { 
					ParamPrecisionNumbericUpDown.Maximum=DecimalPrecisionMaximumValue+1;
				}


				if(defaultValue==true)
				{
					ParamPrecisionNumbericUpDown.Value=IBMDB2DataType.SQL_DEFAULT_FLOAT_PRECISION;
				} 
				else 
				{
					ParamPrecisionNumbericUpDown.Value=m_currentType.paramPrecision;
				}
				

			}
			else if( paramType.Equals(IBMDB2DataType.SQL_TYPE_LONGVARCHAR) ||
				paramType.Equals(IBMDB2DataType.SQL_TYPE_LONGVARGRAPHIC) )
			{
				// LONG VARCHAR and LONG VARGRAPHIC have no size fields. Only LONG VARCHAR shows
				// FOR BIT DATA, and with defaultValue true the checkbox keeps its current state.
				makeSQLTypeWidgetsInvisible();
				if(paramType.Equals(IBMDB2DataType.SQL_TYPE_LONGVARCHAR))
				{
					ForBitDataCheckBox.Visible=true;
					if(defaultValue==false)
						ForBitDataCheckBox.Checked=m_currentType.ForBitData;
				}
			}
			else
			{
				// Any other name, such as a user-defined type, hides every field. A name not yet
				// in the list is added unless the user is still typing.
				makeSQLTypeWidgetsInvisible();
				if( paramType=="" || paramType==null) {
					return;
				}
				int index=ParamSQLTypeComboBox.FindStringExact(paramType.ToUpperInvariant());
				if(index==-1 && m_focusNotLostYet==false){
					//add the datatype to the combo...
					ParamSQLTypeComboBox.Items.Add(paramType.ToUpperInvariant());
				}
			}
		}


		/// <summary>
		/// On leaving the combo, the text is trimmed and upper-cased. An empty entry reloads the
		/// stored type through SetTheParamTypeAttrs(false), and any other text runs the change
		/// handler. A name still missing from the list is then added and the fields are hidden.
		/// </summary>
		private void ParamSQLTypeComboBox_Leave(object sender, System.EventArgs e)
		{
			// Cleared first so the SetTheParamTypeAttrs calls below are allowed to add an unknown
			// name to the list.
			m_focusNotLostYet=false;

			if(ParamSQLTypeComboBox.Text==null){
				SetTheParamTypeAttrs(false);
				return;
			}
			else {
				ParamSQLTypeComboBox.Text=ParamSQLTypeComboBox.Text.Trim().ToUpperInvariant();
				if(ParamSQLTypeComboBox.Text.Length==0) {
					SetTheParamTypeAttrs(false);
				}
				else {
					this.ParamSQLTypeComboBox_SelectedValueChanged(sender,e);
				}
			}

			

			// FindStringExact ignores case, so an existing item that differs only in case counts
			// as found.
			int index=ParamSQLTypeComboBox.FindStringExact(ParamSQLTypeComboBox.Text);

			if(index==-1){
					//add the datatype to the combo...
					ParamSQLTypeComboBox.Items.Add(ParamSQLTypeComboBox.Text);

					//we have encountered a new one...
					makeSQLTypeWidgetsInvisible();
			}
			
		}

		/// <summary>
		/// Every key release re-runs the change handler so the fields follow the typed text. The
		/// flag keeps partial names out of the list until focus leaves.
		/// </summary>
		private void ParamSQLTypeComboBox_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			m_focusNotLostYet=true;
			ParamSQLTypeComboBox_SelectedValueChanged(sender, e);

		}


		/// <summary>
		/// The getter returns null only when there is no wrapper. The setter stores the type
		/// object, writes its Type into the combo with the change handler muted, and lays out the
		/// fields from the stored values. value must not be null, since value.Type is read.
		/// </summary>
		public IBMDB2DataType IBMDB2DataTypeDBTypeObject
		{
			get 
			{
				if(m_currentType==null)
					return null;
				else 
					return m_currentType.m_db2Type;
			}
			set
			{
				m_currentType.m_db2Type=value;

				//making changes as per db object selection
				m_ignoreEvent=true;
				// m_ignoreEvent must be true before this write, which can raise
				// SelectedValueChanged. Otherwise the handler would raise OnDataTypeChange and
				// OnSQLTypeChanged for a type the caller loaded itself.
				ParamSQLTypeComboBox.Text=value.Type;
				SetTheParamTypeAttrs(false);
				m_ignoreEvent=false;
			}
		}


		private void ParamSQLTypeComboBox_LostFocus(object sender, System.EventArgs e)
		{
			ParamSQLTypeComboBox.Text=ParamSQLTypeComboBox.Text.ToUpperInvariant();
		}

		private void ParamSQLTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// Returns when muted, or when the trimmed, upper-cased text equals the stored type.
			// Repeated KeyUp calls on an unchanged name therefore do nothing: "varchar " matches a
			// stored "VARCHAR".
			if( m_ignoreEvent ||
				m_currentType.Type.Equals(ParamSQLTypeComboBox.Text.Trim().ToUpperInvariant()) )
			{
				return;
			}

			bool callSetupMethodsFlag=true;

			//notify the custom event handler of change in the sql type
			if(this.OnDataTypeChange!=null)
			{
				// Only the return value is used. With several subscribers, a multicast delegate
				// returns the value of the last one invoked.
				IBMDB2DataType receivedType=this.OnDataTypeChange(this, ParamSQLTypeComboBox.Text.ToUpperInvariant());

				if(receivedType==null) {
					//get the type and store it in the attributes
					m_currentType.Type=ParamSQLTypeComboBox.Text.ToUpperInvariant();
				}
				else {
					m_currentType.m_db2Type=receivedType;
					// A type object from the subscriber carries its own attributes, so the layout
					// call below loads those instead of the defaults.
					callSetupMethodsFlag=false;
				}

			} 
			else
			{
				//get the type and store it in the attributes
				m_currentType.Type=ParamSQLTypeComboBox.Text.ToUpperInvariant();
			}


			//and reconfigure the settings of the window...
			this.SetTheParamTypeAttrs(callSetupMethodsFlag);


			//to notify the main window of change of type...send the updated Datatype object...
			if(this.OnSQLTypeChanged!=null)
			{
				// Raised after the layout, so listeners see attributes already present in the
				// fields and in the wrapper.
				IBMVSNetEventArgs evArgs=new IBMVSNetEventArgs(m_currentType);
				this.OnSQLTypeChanged(sender,evArgs);
			}

		}


		private void ParamLengthNumericUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.validateLengthNumericUpDownControl();
		}

		private void ParamLengthNumericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.validateLengthNumericUpDownControl();
		}

		/// <summary>
		/// Copies the length spinner's value into m_currentType.paramLength and raises
		/// OnDataTypeAttributesChanged with the inner type object. It runs on key and mouse
		/// release, not on every text change.
		/// </summary>
		private void validateLengthNumericUpDownControl()
		{
			if(m_currentType==null)
				return;

			int value=decimal.ToInt32(ParamLengthNumericUpDown.Value);

			m_currentType.paramLength=value;
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}

			//if the value placed in m_currentType stays the same, no need to notify the user for errors...
			if(value==m_currentType.paramLength)
				return;

			//get the error message for the corresp. type
			String errorMessage=(String)m_LengthErrorMessage[m_currentType.Type];
			// The entry is the message and title joined by "$$". For "Too long$$Title", the marker
			// is at index 8, giving "Too long" and, from index 10 for 15-8-2=5 characters,
			// "Title".
			int index=errorMessage.IndexOf("$$"); 
			String errorMsg=errorMessage.Substring(0,index);
			String errorTitle=errorMessage.Substring(index+2, errorMessage.Length-index-2);

			MessageBox.Show(errorMsg,errorTitle);


			//reset the value...
			m_currentType.paramLength=value;
			ParamLengthNumericUpDown.Value=m_currentType.paramLength;


		}

		private void ParamPrecisionNumbericUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.validateThePrecisionValue();
		}

		private void ParamPrecisionNumbericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.validateThePrecisionValue();
		}

		/// <summary>
		/// Fires as the text changes, so the wrapper tracks every edit. The clamping in
		/// validateThePrecisionValue happens only on key or mouse release.
		/// </summary>
		private void ParamPrecisionNumbericUpDown_TextChanged(object sender, System.EventArgs e)
		{
			if(m_currentType==null)
				return;

			m_currentType.paramPrecision=decimal.ToInt32(ParamPrecisionNumbericUpDown.Value);
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}
		}

		/// <summary>
		/// Clamps precision to the IBMDB2DataType maximum, not to DecimalPrecisionMaximumValue. It
		/// then keeps scale no greater than precision, so precision 5 with scale 7 sets scale to 5.
		/// Last, it raises OnPrecisionChanged and OnDataTypeAttributesChanged.
		/// </summary>
		private void validateThePrecisionValue()
		{
			int maxPrecision = IBMDB2DataType.MAX_DECIMAL_PRECISION;
			
			// FLOAT uses its own, separate maximum; every other type, DECIMAL included, uses
			// MAX_DECIMAL_PRECISION.
			if( m_currentType.Type.Equals(IBMDB2DataType.SQL_TYPE_FLOAT))
			{
				maxPrecision = IBMDB2DataType.MAX_FLOAT_PRECISION;
			}
			
			if(ParamPrecisionNumbericUpDown.Value>(decimal)maxPrecision)
			{
				ParamPrecisionNumbericUpDown.Value=maxPrecision;
			}


			//reset the value to the max of the scale also...
			if(ParamScaleNumericUpDown.Value>ParamPrecisionNumbericUpDown.Value)
			{
				ParamScaleNumericUpDown.Value=ParamPrecisionNumbericUpDown.Value;
			}

			//notify the user control
			if(this.OnPrecisionChanged!=null)
			{
				this.OnPrecisionChanged(this, ParamPrecisionNumbericUpDown.Value);
			}
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}

		}
		/// <summary>
		/// Also fires when SetTheParamTypeAttrs changes Checked to the stored value, which re-sends
		/// that same value to listeners.
		/// </summary>
		private void ForBitDataCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			m_currentType.ForBitData=ForBitDataCheckBox.Checked;	
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}
		}

		private void ParamScaleNumericUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			this.validateTheScaleValue();
		}

		private void ParamScaleNumericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.validateTheScaleValue();
		}
		
		/// <summary>
		/// An oversized scale shows a message before it is set equal to precision, so scale 8 with
		/// precision 6 becomes 6. No attribute event is raised here; the scale TextChanged handler
		/// copies the value into the wrapper.
		/// </summary>
		private void validateTheScaleValue()
		{
			if(ParamScaleNumericUpDown.Value>ParamPrecisionNumbericUpDown.Value)
			{
				MessageBox.Show(CNLS.loadString("ERR_SCALE_TOO_LONG"),CNLS.loadString("ERR_SCALE_TITLE_LONG"));
				ParamScaleNumericUpDown.Value=ParamPrecisionNumbericUpDown.Value;
			}					
		}
		/// <summary>
		/// Updates the wrapper without raising OnDataTypeAttributesChanged.
		/// </summary>
		private void ParamScaleNumericUpDown_TextChanged(object sender, System.EventArgs e)
		{
			if(m_currentType==null)
				return;

			m_currentType.paramScale=decimal.ToInt32(ParamScaleNumericUpDown.Value);
		}

		private void CCSIDNumericUpDown_Leave(object sender, System.EventArgs e)
		{
			this.validateCCSIDLength();
		}

		private void CCSIDNumericUpDown_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.validateCCSIDLength();
		}

		/// <summary>
		/// Runs only while the subtype is the CCSID subtype, which requires a non-null CharSubType.
		/// An unchanged value returns early. Otherwise the value is stored, checked against
		/// MIN_CCSID_LENGTH and MAX_CCSID_LENGTH with a message when out of range, and announced.
		/// </summary>
		private void validateCCSIDLength()
		{
			//validate only for CCSID as per TL...
			if(m_currentType==null || !m_currentType.CharSubType.Equals(IBMDB2DataType.CCSID_CHAR_SUBTYPE) )
				return;

			//parse and validate the following strings...
			int value=decimal.ToInt32(CCSIDNumericUpDown.Value);
			if(m_currentType.CCSIDLength==value)
				//avoid further processing...
				return;

			//trivial case - store value for further processing...
			m_currentType.CCSIDLength=value;

			if(CCSIDNumericUpDown.Value<IBMDB2DataType.MIN_CCSID_LENGTH)
			{
				CCSIDNumericUpDown.Value=m_currentType.CCSIDLength;
				MessageBox.Show(CNLS.loadString("ERR_MIN_CCSID_LENGTH_REACHED"),CNLS.loadString("ERR_CCSID_INVALID_LENGTH"));
			}
			else if(CCSIDNumericUpDown.Value>IBMDB2DataType.MAX_CCSID_LENGTH)
			{
				CCSIDNumericUpDown.Value=m_currentType.CCSIDLength;
				MessageBox.Show(CNLS.loadString("ERR_MAX_CCSID_LENGTH_REACHED"),CNLS.loadString("ERR_CCSID_INVALID_LENGTH"));
			}

			//notify the parent window...
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}
		}

		/// <summary>
		/// Returns when the selection equals the stored schema, which is the case when
		/// SetTheParamTypeAttrs reselects it. Loading therefore raises no attribute event. A
		/// selection must exist, since SelectedItem is dereferenced.
		/// </summary>
		private void EncodingSchemaComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if(EncodingSchemaComboBox.SelectedItem.Equals(m_currentType.EncodingSchema))
				return;

			//not much validation here since this encompasses only strings...
			m_currentType.EncodingSchema=(String)EncodingSchemaComboBox.SelectedItem;

			//notify the parent window...
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}
		}

		/// <summary>
		/// Before storing the new subtype: on OS/390, FOR BIT DATA hides the encoding controls and
		/// any other subtype shows them. On AS/400, the CCSID subtype shows the CCSID spinner
		/// loaded from the stored CCSIDLength, and other subtypes hide it.
		/// </summary>
		private void CharacterSubTypeComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			//avoid processing if the same index has been reselected...
			if(CharacterSubTypeComboBox.SelectedItem.Equals(m_currentType.CharSubType)) {
				return;
			}

			//dependent on sel value of m_currentType.CharSubType, set the visibility of the encodingscheme controls...
			
			//for OS/390
			if(this.OS390)
			{
				//for OS/390
				if(CharacterSubTypeComboBox.SelectedItem.Equals(IBMDB2DataType.CHAR_FOR_BIT_DATA)){
					EncodingSchemaComboBox.Visible=false;
					EncodingSchemaLabel.Visible=false;
				}
				else {
					EncodingSchemaComboBox.Visible=true;
					EncodingSchemaLabel.Visible=true;
				}

			} 
				//for iSeries
			else if(this.AS400)
			{
				if(CharacterSubTypeComboBox.SelectedItem.Equals(IBMDB2DataType.CCSID_CHAR_SUBTYPE))
				{
					CCSIDNumericUpDown.Visible=true;
					CCSIDLabel.Visible=true;
					CCSIDNumericUpDown.Value=m_currentType.CCSIDLength;	
				}
				else {
					CCSIDNumericUpDown.Visible=false;
					CCSIDLabel.Visible=false;
				}
			}

			// Stored only after the early-return check, which compares the selection against the
			// previous m_currentType value.
			m_currentType.CharSubType=(String)CharacterSubTypeComboBox.SelectedItem;

			//notify the parent window...
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}
		}

		/// <summary>
		/// There is no equality guard. Any selection change is copied and announced, including
		/// changes SetTheParamTypeAttrs makes when it sets or clears the unit text.
		/// </summary>
		private void ParamUnitComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			m_currentType.paramUnit=ParamUnitComboBox.Text;
			if(this.OnDataTypeAttributesChanged!=null)
			{
				this.OnDataTypeAttributesChanged(this, m_currentType.m_db2Type);
			}
		}
		
	}
}
