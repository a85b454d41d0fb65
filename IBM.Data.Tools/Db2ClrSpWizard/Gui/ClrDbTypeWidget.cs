/*
 * Shows one .NET method parameter's read-only name, type and direction next to an editable
 * database parameter name and an SQL type picker, keeping them in step with a ClassInfo held in
 * Payload. LoadParameter fills the type list, then SetParameterName records the platform and fills
 * the text boxes. SetParameterName and every handler cast Payload, so Payload must be set before
 * either runs. User edits go from the name box or the type widget into the payload, pass through
 * the optional validator and type-selected listeners, and end in a validity notification. A shared
 * suppressEvents flag stops programmatic updates from re-entering these handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.GUI.Designers.SP;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Db2ClrSpWizard.Gui
{
	public class ClrDbTypeWidget : UserControl
	{
		public static int MaxParamNameLength = 28;

		private GroupBox db2ParamGroupBox;

		private Label clrModeLabel;

		private Label clrTypeLabel;

		private Label clrNameLabel;

		private Label db2ModeLabel;

		private Label db2NameLabel;

		private Label clrDetailDescLabel;

		private Label db2DetailDescLabel;

		public IBMDB2DataTypeWidget dataTypeWidget;

		private Container components;

		/// <summary>
		/// While true, the name-box and SQL-type handlers return at once, so text or list changes
		/// made by code are not written back to the payload or announced.
		/// </summary>
		private bool suppressEvents;

		private object payload;

		private ClrDbTypeWidget.NameValidatorHandler nameValidating;

		/// <summary>
		/// Saved by SetParameterName for later use when the name box loses focus. It is null until
		/// then, so focus loss before that call makes platform.Equals throw.
		/// </summary>
		private string platformName;

		private ClrDbTypeWidget.DataTypeSelectedHandler dataTypeSelected;

		private ClrDbTypeWidget.ValidityChangedHandler validityChanged;

		public TextBox clrNameBox;

		public TextBox clrModeBox;

		public TextBox clrTypeBox;

		public TextBox db2ModeBox;

		private GroupBox db2DetailGroupBox;

		public TextBox db2NameBox;

		/// <summary>
		/// Synchronized locks this instance, so concurrent subscribe and unsubscribe calls to any
		/// of these handler lists run one at a time.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddNameValidating(ClrDbTypeWidget.NameValidatorHandler handler)
		{
			this.nameValidating += handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveNameValidating(ClrDbTypeWidget.NameValidatorHandler handler)
		{
			this.nameValidating -= handler;
		}

		/// <summary>
		/// InitializeComponent has to run first because ApplyLocalizedText writes to the labels,
		/// boxes and type widget that it creates. The CNLS texts then replace the label texts
		/// loaded from resources.
		/// </summary>
		public ClrDbTypeWidget()
		{
			this.InitializeComponent();
			this.ApplyLocalizedText();
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddDataTypeSelected(ClrDbTypeWidget.DataTypeSelectedHandler handler)
		{
			this.dataTypeSelected += handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveDataTypeSelected(ClrDbTypeWidget.DataTypeSelectedHandler handler)
		{
			this.dataTypeSelected -= handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddValidityChanged(ClrDbTypeWidget.ValidityChangedHandler handler)
		{
			this.validityChanged += handler;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveValidityChanged(ClrDbTypeWidget.ValidityChangedHandler handler)
		{
			this.validityChanged -= handler;
		}

		/// <summary>
		/// The setter only stores the object and refreshes no control. After assigning a new
		/// payload, call SetParameterName so the boxes show its values.
		/// </summary>
		public object Payload
		{
			get
			{
				return this.payload;
			}
			set
			{
				this.payload = value;
			}
		}

		/// <summary>
		/// Switching the combo box to DropDownList limits the user to the listed SQL types. Each
		/// label's localized text also becomes the accessible name and description of the box next
		/// to it. It also sets suppressEvents back to false whatever its previous value was.
		/// </summary>
		public void ApplyLocalizedText()
		{
			this.suppressEvents = false;
			this.dataTypeWidget.ParamSQLTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.clrDetailDescLabel.Text = CNLS.loadString("CLR_PARAMETER_DETAIL_DESC");
			this.db2DetailDescLabel.Text = CNLS.loadString("DB2_PARAMETER_DETAIL_DESC");
			this.clrNameLabel.Text = CNLS.loadString("CLR_PARAMNAME");
			this.clrTypeLabel.Text = CNLS.loadString("CLR_PARAMTYPE");
			this.clrModeLabel.Text = CNLS.loadString("CLR_PARAMMODE");
			this.db2NameLabel.Text = CNLS.loadString("CLR_DB2_PARAMNAME");
			this.db2ModeLabel.Text = CNLS.loadString("CLR_DB2PARAM_MODE");
			this.clrNameBox.AccessibleDescription = this.clrNameLabel.Text;
			this.clrNameBox.AccessibleName = this.clrNameLabel.Text;
			this.clrTypeBox.AccessibleDescription = this.clrTypeLabel.Text;
			this.clrTypeBox.AccessibleName = this.clrTypeLabel.Text;
			this.clrModeBox.AccessibleDescription = this.clrModeLabel.Text;
			this.clrModeBox.AccessibleName = this.clrModeLabel.Text;
			this.db2NameBox.AccessibleDescription = this.db2NameLabel.Text;
			this.db2NameBox.AccessibleName = this.db2NameLabel.Text;
			this.db2ModeBox.AccessibleDescription = this.db2ModeLabel.Text;
			this.db2ModeBox.AccessibleName = this.db2ModeLabel.Text;
			this.db2DetailGroupBox.AccessibleName = this.db2DetailDescLabel.Text;
			this.db2DetailGroupBox.AccessibleDescription = this.db2DetailDescLabel.Text;
		}

		/// <summary>
		/// Releases the designer component container when it exists, then lets the base UserControl
		/// dispose its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Layout, text and visibility are read from resources keyed by each control's Name string,
		/// not by its field name, so db2DetailGroupBox reads the "groupBox1" keys. Renaming a Name
		/// changes which resource entries are found. This is also where db2NameBox's LostFocus and
		/// TextChanged events and the three dataTypeWidget events are connected to this class's
		/// handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(ClrDbTypeWidget));
			this.db2ParamGroupBox = new System.Windows.Forms.GroupBox();
			this.clrNameBox = new System.Windows.Forms.TextBox();
			this.clrModeBox = new System.Windows.Forms.TextBox();
			this.clrModeLabel = new System.Windows.Forms.Label();
			this.clrTypeBox = new System.Windows.Forms.TextBox();
			this.clrTypeLabel = new System.Windows.Forms.Label();
			this.clrNameLabel = new System.Windows.Forms.Label();
			this.db2ModeBox = new System.Windows.Forms.TextBox();
			this.db2DetailGroupBox = new System.Windows.Forms.GroupBox();
			this.db2ModeLabel = new System.Windows.Forms.Label();
			this.db2NameBox = new System.Windows.Forms.TextBox();
			this.db2NameLabel = new System.Windows.Forms.Label();
			this.dataTypeWidget = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
			this.clrDetailDescLabel = new System.Windows.Forms.Label();
			this.db2DetailDescLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.db2ParamGroupBox.AccessibleDescription = resourceManager.GetString("DB2ParamGroupBox.AccessibleDescription");
			this.db2ParamGroupBox.AccessibleName = resourceManager.GetString("DB2ParamGroupBox.AccessibleName");
			this.db2ParamGroupBox.Anchor = (AnchorStyles)resourceManager.GetObject("DB2ParamGroupBox.Anchor");
			this.db2ParamGroupBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("DB2ParamGroupBox.BackgroundImage");
			this.db2ParamGroupBox.Dock = (DockStyle)resourceManager.GetObject("DB2ParamGroupBox.Dock");
			this.db2ParamGroupBox.Enabled = (bool)resourceManager.GetObject("DB2ParamGroupBox.Enabled");
			this.db2ParamGroupBox.Font = (System.Drawing.Font)resourceManager.GetObject("DB2ParamGroupBox.Font");
			this.db2ParamGroupBox.ImeMode = (ImeMode)resourceManager.GetObject("DB2ParamGroupBox.ImeMode");
			this.db2ParamGroupBox.Location = (Point)resourceManager.GetObject("DB2ParamGroupBox.Location");
			this.db2ParamGroupBox.Name = "DB2ParamGroupBox";
			this.db2ParamGroupBox.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2ParamGroupBox.RightToLeft");
			this.db2ParamGroupBox.Size = (Size)resourceManager.GetObject("DB2ParamGroupBox.Size");
			this.db2ParamGroupBox.TabIndex = (int)resourceManager.GetObject("DB2ParamGroupBox.TabIndex");
			this.db2ParamGroupBox.TabStop = false;
			this.db2ParamGroupBox.Text = resourceManager.GetString("DB2ParamGroupBox.Text");
			this.db2ParamGroupBox.Visible = (bool)resourceManager.GetObject("DB2ParamGroupBox.Visible");
			this.clrNameBox.AccessibleDescription = resourceManager.GetString("CLRNameTextField.AccessibleDescription");
			this.clrNameBox.AccessibleName = resourceManager.GetString("CLRNameTextField.AccessibleName");
			this.clrNameBox.Anchor = (AnchorStyles)resourceManager.GetObject("CLRNameTextField.Anchor");
			this.clrNameBox.AutoSize = (bool)resourceManager.GetObject("CLRNameTextField.AutoSize");
			this.clrNameBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("CLRNameTextField.BackgroundImage");
			this.clrNameBox.Dock = (DockStyle)resourceManager.GetObject("CLRNameTextField.Dock");
			this.clrNameBox.Enabled = (bool)resourceManager.GetObject("CLRNameTextField.Enabled");
			this.clrNameBox.Font = (System.Drawing.Font)resourceManager.GetObject("CLRNameTextField.Font");
			this.clrNameBox.ImeMode = (ImeMode)resourceManager.GetObject("CLRNameTextField.ImeMode");
			this.clrNameBox.Location = (Point)resourceManager.GetObject("CLRNameTextField.Location");
			this.clrNameBox.MaxLength = (int)resourceManager.GetObject("CLRNameTextField.MaxLength");
			this.clrNameBox.Multiline = (bool)resourceManager.GetObject("CLRNameTextField.Multiline");
			this.clrNameBox.Name = "CLRNameTextField";
			this.clrNameBox.PasswordChar = (char)resourceManager.GetObject("CLRNameTextField.PasswordChar");
			this.clrNameBox.ReadOnly = true;
			this.clrNameBox.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRNameTextField.RightToLeft");
			this.clrNameBox.ScrollBars = (ScrollBars)resourceManager.GetObject("CLRNameTextField.ScrollBars");
			this.clrNameBox.Size = (Size)resourceManager.GetObject("CLRNameTextField.Size");
			this.clrNameBox.TabIndex = (int)resourceManager.GetObject("CLRNameTextField.TabIndex");
			this.clrNameBox.Text = resourceManager.GetString("CLRNameTextField.Text");
			this.clrNameBox.TextAlign = (HorizontalAlignment)resourceManager.GetObject("CLRNameTextField.TextAlign");
			this.clrNameBox.Visible = (bool)resourceManager.GetObject("CLRNameTextField.Visible");
			this.clrNameBox.WordWrap = (bool)resourceManager.GetObject("CLRNameTextField.WordWrap");
			this.clrModeBox.AccessibleDescription = resourceManager.GetString("CLRModeTextField.AccessibleDescription");
			this.clrModeBox.AccessibleName = resourceManager.GetString("CLRModeTextField.AccessibleName");
			this.clrModeBox.Anchor = (AnchorStyles)resourceManager.GetObject("CLRModeTextField.Anchor");
			this.clrModeBox.AutoSize = (bool)resourceManager.GetObject("CLRModeTextField.AutoSize");
			this.clrModeBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("CLRModeTextField.BackgroundImage");
			this.clrModeBox.Dock = (DockStyle)resourceManager.GetObject("CLRModeTextField.Dock");
			this.clrModeBox.Enabled = (bool)resourceManager.GetObject("CLRModeTextField.Enabled");
			this.clrModeBox.Font = (System.Drawing.Font)resourceManager.GetObject("CLRModeTextField.Font");
			this.clrModeBox.ImeMode = (ImeMode)resourceManager.GetObject("CLRModeTextField.ImeMode");
			this.clrModeBox.Location = (Point)resourceManager.GetObject("CLRModeTextField.Location");
			this.clrModeBox.MaxLength = (int)resourceManager.GetObject("CLRModeTextField.MaxLength");
			this.clrModeBox.Multiline = (bool)resourceManager.GetObject("CLRModeTextField.Multiline");
			this.clrModeBox.Name = "CLRModeTextField";
			this.clrModeBox.PasswordChar = (char)resourceManager.GetObject("CLRModeTextField.PasswordChar");
			this.clrModeBox.ReadOnly = true;
			this.clrModeBox.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRModeTextField.RightToLeft");
			this.clrModeBox.ScrollBars = (ScrollBars)resourceManager.GetObject("CLRModeTextField.ScrollBars");
			this.clrModeBox.Size = (Size)resourceManager.GetObject("CLRModeTextField.Size");
			this.clrModeBox.TabIndex = (int)resourceManager.GetObject("CLRModeTextField.TabIndex");
			this.clrModeBox.Text = resourceManager.GetString("CLRModeTextField.Text");
			this.clrModeBox.TextAlign = (HorizontalAlignment)resourceManager.GetObject("CLRModeTextField.TextAlign");
			this.clrModeBox.Visible = (bool)resourceManager.GetObject("CLRModeTextField.Visible");
			this.clrModeBox.WordWrap = (bool)resourceManager.GetObject("CLRModeTextField.WordWrap");
			this.clrModeLabel.AccessibleDescription = resourceManager.GetString("CLRParamMode.AccessibleDescription");
			this.clrModeLabel.AccessibleName = resourceManager.GetString("CLRParamMode.AccessibleName");
			this.clrModeLabel.Anchor = (AnchorStyles)resourceManager.GetObject("CLRParamMode.Anchor");
			this.clrModeLabel.AutoSize = (bool)resourceManager.GetObject("CLRParamMode.AutoSize");
			this.clrModeLabel.Dock = (DockStyle)resourceManager.GetObject("CLRParamMode.Dock");
			this.clrModeLabel.Enabled = (bool)resourceManager.GetObject("CLRParamMode.Enabled");
			this.clrModeLabel.Font = (System.Drawing.Font)resourceManager.GetObject("CLRParamMode.Font");
			this.clrModeLabel.Image = (System.Drawing.Image)resourceManager.GetObject("CLRParamMode.Image");
			this.clrModeLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("CLRParamMode.ImageAlign");
			this.clrModeLabel.ImageIndex = (int)resourceManager.GetObject("CLRParamMode.ImageIndex");
			this.clrModeLabel.ImeMode = (ImeMode)resourceManager.GetObject("CLRParamMode.ImeMode");
			this.clrModeLabel.Location = (Point)resourceManager.GetObject("CLRParamMode.Location");
			this.clrModeLabel.Name = "CLRParamMode";
			this.clrModeLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRParamMode.RightToLeft");
			this.clrModeLabel.Size = (Size)resourceManager.GetObject("CLRParamMode.Size");
			this.clrModeLabel.TabIndex = (int)resourceManager.GetObject("CLRParamMode.TabIndex");
			this.clrModeLabel.Text = resourceManager.GetString("CLRParamMode.Text");
			this.clrModeLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("CLRParamMode.TextAlign");
			this.clrModeLabel.Visible = (bool)resourceManager.GetObject("CLRParamMode.Visible");
			this.clrTypeBox.AccessibleDescription = resourceManager.GetString("CLRTypeTextField.AccessibleDescription");
			this.clrTypeBox.AccessibleName = resourceManager.GetString("CLRTypeTextField.AccessibleName");
			this.clrTypeBox.Anchor = (AnchorStyles)resourceManager.GetObject("CLRTypeTextField.Anchor");
			this.clrTypeBox.AutoSize = (bool)resourceManager.GetObject("CLRTypeTextField.AutoSize");
			this.clrTypeBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("CLRTypeTextField.BackgroundImage");
			this.clrTypeBox.Dock = (DockStyle)resourceManager.GetObject("CLRTypeTextField.Dock");
			this.clrTypeBox.Enabled = (bool)resourceManager.GetObject("CLRTypeTextField.Enabled");
			this.clrTypeBox.Font = (System.Drawing.Font)resourceManager.GetObject("CLRTypeTextField.Font");
			this.clrTypeBox.ImeMode = (ImeMode)resourceManager.GetObject("CLRTypeTextField.ImeMode");
			this.clrTypeBox.Location = (Point)resourceManager.GetObject("CLRTypeTextField.Location");
			this.clrTypeBox.MaxLength = (int)resourceManager.GetObject("CLRTypeTextField.MaxLength");
			this.clrTypeBox.Multiline = (bool)resourceManager.GetObject("CLRTypeTextField.Multiline");
			this.clrTypeBox.Name = "CLRTypeTextField";
			this.clrTypeBox.PasswordChar = (char)resourceManager.GetObject("CLRTypeTextField.PasswordChar");
			this.clrTypeBox.ReadOnly = true;
			this.clrTypeBox.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRTypeTextField.RightToLeft");
			this.clrTypeBox.ScrollBars = (ScrollBars)resourceManager.GetObject("CLRTypeTextField.ScrollBars");
			this.clrTypeBox.Size = (Size)resourceManager.GetObject("CLRTypeTextField.Size");
			this.clrTypeBox.TabIndex = (int)resourceManager.GetObject("CLRTypeTextField.TabIndex");
			this.clrTypeBox.Text = resourceManager.GetString("CLRTypeTextField.Text");
			this.clrTypeBox.TextAlign = (HorizontalAlignment)resourceManager.GetObject("CLRTypeTextField.TextAlign");
			this.clrTypeBox.Visible = (bool)resourceManager.GetObject("CLRTypeTextField.Visible");
			this.clrTypeBox.WordWrap = (bool)resourceManager.GetObject("CLRTypeTextField.WordWrap");
			this.clrTypeLabel.AccessibleDescription = resourceManager.GetString("CLRParamType.AccessibleDescription");
			this.clrTypeLabel.AccessibleName = resourceManager.GetString("CLRParamType.AccessibleName");
			this.clrTypeLabel.Anchor = (AnchorStyles)resourceManager.GetObject("CLRParamType.Anchor");
			this.clrTypeLabel.AutoSize = (bool)resourceManager.GetObject("CLRParamType.AutoSize");
			this.clrTypeLabel.Dock = (DockStyle)resourceManager.GetObject("CLRParamType.Dock");
			this.clrTypeLabel.Enabled = (bool)resourceManager.GetObject("CLRParamType.Enabled");
			this.clrTypeLabel.Font = (System.Drawing.Font)resourceManager.GetObject("CLRParamType.Font");
			this.clrTypeLabel.Image = (System.Drawing.Image)resourceManager.GetObject("CLRParamType.Image");
			this.clrTypeLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("CLRParamType.ImageAlign");
			this.clrTypeLabel.ImageIndex = (int)resourceManager.GetObject("CLRParamType.ImageIndex");
			this.clrTypeLabel.ImeMode = (ImeMode)resourceManager.GetObject("CLRParamType.ImeMode");
			this.clrTypeLabel.Location = (Point)resourceManager.GetObject("CLRParamType.Location");
			this.clrTypeLabel.Name = "CLRParamType";
			this.clrTypeLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRParamType.RightToLeft");
			this.clrTypeLabel.Size = (Size)resourceManager.GetObject("CLRParamType.Size");
			this.clrTypeLabel.TabIndex = (int)resourceManager.GetObject("CLRParamType.TabIndex");
			this.clrTypeLabel.Text = resourceManager.GetString("CLRParamType.Text");
			this.clrTypeLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("CLRParamType.TextAlign");
			this.clrTypeLabel.Visible = (bool)resourceManager.GetObject("CLRParamType.Visible");
			this.clrNameLabel.AccessibleDescription = resourceManager.GetString("CLRParamNameLabel.AccessibleDescription");
			this.clrNameLabel.AccessibleName = resourceManager.GetString("CLRParamNameLabel.AccessibleName");
			this.clrNameLabel.Anchor = (AnchorStyles)resourceManager.GetObject("CLRParamNameLabel.Anchor");
			this.clrNameLabel.AutoSize = (bool)resourceManager.GetObject("CLRParamNameLabel.AutoSize");
			this.clrNameLabel.Dock = (DockStyle)resourceManager.GetObject("CLRParamNameLabel.Dock");
			this.clrNameLabel.Enabled = (bool)resourceManager.GetObject("CLRParamNameLabel.Enabled");
			this.clrNameLabel.Font = (System.Drawing.Font)resourceManager.GetObject("CLRParamNameLabel.Font");
			this.clrNameLabel.Image = (System.Drawing.Image)resourceManager.GetObject("CLRParamNameLabel.Image");
			this.clrNameLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("CLRParamNameLabel.ImageAlign");
			this.clrNameLabel.ImageIndex = (int)resourceManager.GetObject("CLRParamNameLabel.ImageIndex");
			this.clrNameLabel.ImeMode = (ImeMode)resourceManager.GetObject("CLRParamNameLabel.ImeMode");
			this.clrNameLabel.Location = (Point)resourceManager.GetObject("CLRParamNameLabel.Location");
			this.clrNameLabel.Name = "CLRParamNameLabel";
			this.clrNameLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRParamNameLabel.RightToLeft");
			this.clrNameLabel.Size = (Size)resourceManager.GetObject("CLRParamNameLabel.Size");
			this.clrNameLabel.TabIndex = (int)resourceManager.GetObject("CLRParamNameLabel.TabIndex");
			this.clrNameLabel.Text = resourceManager.GetString("CLRParamNameLabel.Text");
			this.clrNameLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("CLRParamNameLabel.TextAlign");
			this.clrNameLabel.Visible = (bool)resourceManager.GetObject("CLRParamNameLabel.Visible");
			this.db2ModeBox.AccessibleDescription = resourceManager.GetString("DB2PModeTextField.AccessibleDescription");
			this.db2ModeBox.AccessibleName = resourceManager.GetString("DB2PModeTextField.AccessibleName");
			this.db2ModeBox.Anchor = (AnchorStyles)resourceManager.GetObject("DB2PModeTextField.Anchor");
			this.db2ModeBox.AutoSize = (bool)resourceManager.GetObject("DB2PModeTextField.AutoSize");
			this.db2ModeBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("DB2PModeTextField.BackgroundImage");
			this.db2ModeBox.Dock = (DockStyle)resourceManager.GetObject("DB2PModeTextField.Dock");
			this.db2ModeBox.Enabled = (bool)resourceManager.GetObject("DB2PModeTextField.Enabled");
			this.db2ModeBox.Font = (System.Drawing.Font)resourceManager.GetObject("DB2PModeTextField.Font");
			this.db2ModeBox.ImeMode = (ImeMode)resourceManager.GetObject("DB2PModeTextField.ImeMode");
			this.db2ModeBox.Location = (Point)resourceManager.GetObject("DB2PModeTextField.Location");
			this.db2ModeBox.MaxLength = (int)resourceManager.GetObject("DB2PModeTextField.MaxLength");
			this.db2ModeBox.Multiline = (bool)resourceManager.GetObject("DB2PModeTextField.Multiline");
			this.db2ModeBox.Name = "DB2PModeTextField";
			this.db2ModeBox.PasswordChar = (char)resourceManager.GetObject("DB2PModeTextField.PasswordChar");
			this.db2ModeBox.ReadOnly = true;
			this.db2ModeBox.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2PModeTextField.RightToLeft");
			this.db2ModeBox.ScrollBars = (ScrollBars)resourceManager.GetObject("DB2PModeTextField.ScrollBars");
			this.db2ModeBox.Size = (Size)resourceManager.GetObject("DB2PModeTextField.Size");
			this.db2ModeBox.TabIndex = (int)resourceManager.GetObject("DB2PModeTextField.TabIndex");
			this.db2ModeBox.Text = resourceManager.GetString("DB2PModeTextField.Text");
			this.db2ModeBox.TextAlign = (HorizontalAlignment)resourceManager.GetObject("DB2PModeTextField.TextAlign");
			this.db2ModeBox.Visible = (bool)resourceManager.GetObject("DB2PModeTextField.Visible");
			this.db2ModeBox.WordWrap = (bool)resourceManager.GetObject("DB2PModeTextField.WordWrap");
			this.db2DetailGroupBox.AccessibleDescription = resourceManager.GetString("groupBox1.AccessibleDescription");
			this.db2DetailGroupBox.AccessibleName = resourceManager.GetString("groupBox1.AccessibleName");
			this.db2DetailGroupBox.Anchor = (AnchorStyles)resourceManager.GetObject("groupBox1.Anchor");
			this.db2DetailGroupBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("groupBox1.BackgroundImage");
			this.db2DetailGroupBox.Dock = (DockStyle)resourceManager.GetObject("groupBox1.Dock");
			this.db2DetailGroupBox.Enabled = (bool)resourceManager.GetObject("groupBox1.Enabled");
			this.db2DetailGroupBox.Font = (System.Drawing.Font)resourceManager.GetObject("groupBox1.Font");
			this.db2DetailGroupBox.ImeMode = (ImeMode)resourceManager.GetObject("groupBox1.ImeMode");
			this.db2DetailGroupBox.Location = (Point)resourceManager.GetObject("groupBox1.Location");
			this.db2DetailGroupBox.Name = "groupBox1";
			this.db2DetailGroupBox.RightToLeft = (RightToLeft)resourceManager.GetObject("groupBox1.RightToLeft");
			this.db2DetailGroupBox.Size = (Size)resourceManager.GetObject("groupBox1.Size");
			this.db2DetailGroupBox.TabIndex = (int)resourceManager.GetObject("groupBox1.TabIndex");
			this.db2DetailGroupBox.TabStop = false;
			this.db2DetailGroupBox.Text = resourceManager.GetString("groupBox1.Text");
			this.db2DetailGroupBox.Visible = (bool)resourceManager.GetObject("groupBox1.Visible");
			this.db2ModeLabel.AccessibleDescription = resourceManager.GetString("DB2ParamModeLabel.AccessibleDescription");
			this.db2ModeLabel.AccessibleName = resourceManager.GetString("DB2ParamModeLabel.AccessibleName");
			this.db2ModeLabel.Anchor = (AnchorStyles)resourceManager.GetObject("DB2ParamModeLabel.Anchor");
			this.db2ModeLabel.AutoSize = (bool)resourceManager.GetObject("DB2ParamModeLabel.AutoSize");
			this.db2ModeLabel.Dock = (DockStyle)resourceManager.GetObject("DB2ParamModeLabel.Dock");
			this.db2ModeLabel.Enabled = (bool)resourceManager.GetObject("DB2ParamModeLabel.Enabled");
			this.db2ModeLabel.Font = (System.Drawing.Font)resourceManager.GetObject("DB2ParamModeLabel.Font");
			this.db2ModeLabel.Image = (System.Drawing.Image)resourceManager.GetObject("DB2ParamModeLabel.Image");
			this.db2ModeLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("DB2ParamModeLabel.ImageAlign");
			this.db2ModeLabel.ImageIndex = (int)resourceManager.GetObject("DB2ParamModeLabel.ImageIndex");
			this.db2ModeLabel.ImeMode = (ImeMode)resourceManager.GetObject("DB2ParamModeLabel.ImeMode");
			this.db2ModeLabel.Location = (Point)resourceManager.GetObject("DB2ParamModeLabel.Location");
			this.db2ModeLabel.Name = "DB2ParamModeLabel";
			this.db2ModeLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2ParamModeLabel.RightToLeft");
			this.db2ModeLabel.Size = (Size)resourceManager.GetObject("DB2ParamModeLabel.Size");
			this.db2ModeLabel.TabIndex = (int)resourceManager.GetObject("DB2ParamModeLabel.TabIndex");
			this.db2ModeLabel.Text = resourceManager.GetString("DB2ParamModeLabel.Text");
			this.db2ModeLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("DB2ParamModeLabel.TextAlign");
			this.db2ModeLabel.Visible = (bool)resourceManager.GetObject("DB2ParamModeLabel.Visible");
			this.db2NameBox.AccessibleDescription = resourceManager.GetString("DB2NameTextField.AccessibleDescription");
			this.db2NameBox.AccessibleName = resourceManager.GetString("DB2NameTextField.AccessibleName");
			this.db2NameBox.Anchor = (AnchorStyles)resourceManager.GetObject("DB2NameTextField.Anchor");
			this.db2NameBox.AutoSize = (bool)resourceManager.GetObject("DB2NameTextField.AutoSize");
			this.db2NameBox.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("DB2NameTextField.BackgroundImage");
			this.db2NameBox.Dock = (DockStyle)resourceManager.GetObject("DB2NameTextField.Dock");
			this.db2NameBox.Enabled = (bool)resourceManager.GetObject("DB2NameTextField.Enabled");
			this.db2NameBox.Font = (System.Drawing.Font)resourceManager.GetObject("DB2NameTextField.Font");
			this.db2NameBox.ImeMode = (ImeMode)resourceManager.GetObject("DB2NameTextField.ImeMode");
			this.db2NameBox.Location = (Point)resourceManager.GetObject("DB2NameTextField.Location");
			this.db2NameBox.MaxLength = (int)resourceManager.GetObject("DB2NameTextField.MaxLength");
			this.db2NameBox.Multiline = (bool)resourceManager.GetObject("DB2NameTextField.Multiline");
			this.db2NameBox.Name = "DB2NameTextField";
			this.db2NameBox.PasswordChar = (char)resourceManager.GetObject("DB2NameTextField.PasswordChar");
			this.db2NameBox.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2NameTextField.RightToLeft");
			this.db2NameBox.ScrollBars = (ScrollBars)resourceManager.GetObject("DB2NameTextField.ScrollBars");
			this.db2NameBox.Size = (Size)resourceManager.GetObject("DB2NameTextField.Size");
			this.db2NameBox.TabIndex = (int)resourceManager.GetObject("DB2NameTextField.TabIndex");
			this.db2NameBox.Text = resourceManager.GetString("DB2NameTextField.Text");
			this.db2NameBox.TextAlign = (HorizontalAlignment)resourceManager.GetObject("DB2NameTextField.TextAlign");
			this.db2NameBox.Visible = (bool)resourceManager.GetObject("DB2NameTextField.Visible");
			this.db2NameBox.WordWrap = (bool)resourceManager.GetObject("DB2NameTextField.WordWrap");
			this.db2NameBox.LostFocus += new System.EventHandler(this.OnDb2NameLostFocus);
			this.db2NameBox.TextChanged += new System.EventHandler(this.OnDb2NameTextChanged);
			this.db2NameLabel.AccessibleDescription = resourceManager.GetString("DB2NameLabel.AccessibleDescription");
			this.db2NameLabel.AccessibleName = resourceManager.GetString("DB2NameLabel.AccessibleName");
			this.db2NameLabel.Anchor = (AnchorStyles)resourceManager.GetObject("DB2NameLabel.Anchor");
			this.db2NameLabel.AutoSize = (bool)resourceManager.GetObject("DB2NameLabel.AutoSize");
			this.db2NameLabel.Dock = (DockStyle)resourceManager.GetObject("DB2NameLabel.Dock");
			this.db2NameLabel.Enabled = (bool)resourceManager.GetObject("DB2NameLabel.Enabled");
			this.db2NameLabel.Font = (System.Drawing.Font)resourceManager.GetObject("DB2NameLabel.Font");
			this.db2NameLabel.Image = (System.Drawing.Image)resourceManager.GetObject("DB2NameLabel.Image");
			this.db2NameLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("DB2NameLabel.ImageAlign");
			this.db2NameLabel.ImageIndex = (int)resourceManager.GetObject("DB2NameLabel.ImageIndex");
			this.db2NameLabel.ImeMode = (ImeMode)resourceManager.GetObject("DB2NameLabel.ImeMode");
			this.db2NameLabel.Location = (Point)resourceManager.GetObject("DB2NameLabel.Location");
			this.db2NameLabel.Name = "DB2NameLabel";
			this.db2NameLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2NameLabel.RightToLeft");
			this.db2NameLabel.Size = (Size)resourceManager.GetObject("DB2NameLabel.Size");
			this.db2NameLabel.TabIndex = (int)resourceManager.GetObject("DB2NameLabel.TabIndex");
			this.db2NameLabel.Text = resourceManager.GetString("DB2NameLabel.Text");
			this.db2NameLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("DB2NameLabel.TextAlign");
			this.db2NameLabel.Visible = (bool)resourceManager.GetObject("DB2NameLabel.Visible");
			this.dataTypeWidget.AccessibleDescription = resourceManager.GetString("DB2DataTypeWidget.AccessibleDescription");
			this.dataTypeWidget.AccessibleName = resourceManager.GetString("DB2DataTypeWidget.AccessibleName");
			this.dataTypeWidget.Anchor = (AnchorStyles)resourceManager.GetObject("DB2DataTypeWidget.Anchor");
			this.dataTypeWidget.AS400 = false;
			this.dataTypeWidget.AutoScroll = (bool)resourceManager.GetObject("DB2DataTypeWidget.AutoScroll");
			this.dataTypeWidget.AutoScrollMargin = (System.Drawing.Size)resourceManager.GetObject("DB2DataTypeWidget.AutoScrollMargin");
			this.dataTypeWidget.AutoScrollMinSize = (System.Drawing.Size)resourceManager.GetObject("DB2DataTypeWidget.AutoScrollMinSize");
			this.dataTypeWidget.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("DB2DataTypeWidget.BackgroundImage");
			this.dataTypeWidget.DecimalPrecisionMaximumValue = new decimal(new int[]
			{
				1,
				0,
				0,
				-2147483648
			});
			this.dataTypeWidget.Dock = (DockStyle)resourceManager.GetObject("DB2DataTypeWidget.Dock");
			this.dataTypeWidget.Enabled = (bool)resourceManager.GetObject("DB2DataTypeWidget.Enabled");
			this.dataTypeWidget.Font = (System.Drawing.Font)resourceManager.GetObject("DB2DataTypeWidget.Font");
			this.dataTypeWidget.ImeMode = (ImeMode)resourceManager.GetObject("DB2DataTypeWidget.ImeMode");
			this.dataTypeWidget.Location = (Point)resourceManager.GetObject("DB2DataTypeWidget.Location");
			this.dataTypeWidget.Name = "DB2DataTypeWidget";
			this.dataTypeWidget.OS390 = false;
			this.dataTypeWidget.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2DataTypeWidget.RightToLeft");
			this.dataTypeWidget.Size = (Size)resourceManager.GetObject("DB2DataTypeWidget.Size");
			this.dataTypeWidget.TabIndex = (int)resourceManager.GetObject("DB2DataTypeWidget.TabIndex");
			this.dataTypeWidget.Type = "";
			this.dataTypeWidget.Visible = (bool)resourceManager.GetObject("DB2DataTypeWidget.Visible");
			this.dataTypeWidget.OnSQLTypeChanged += new System.EventHandler(this.OnSqlTypeChanged);
			this.dataTypeWidget.OnDataTypeChange += new IBMDB2DataTypeWidget.NotifyOfDtypeChangedDelegate(this.ResolveDataType);
			this.dataTypeWidget.OnDataTypeAttributesChanged += new IBMDB2DataTypeWidget.NotifyOfDtypeAttrChangedDelegate(this.ResolveDataType);
			this.clrDetailDescLabel.AccessibleDescription = resourceManager.GetString("CLRParamDetailDescLbl.AccessibleDescription");
			this.clrDetailDescLabel.AccessibleName = resourceManager.GetString("CLRParamDetailDescLbl.AccessibleName");
			this.clrDetailDescLabel.Anchor = (AnchorStyles)resourceManager.GetObject("CLRParamDetailDescLbl.Anchor");
			this.clrDetailDescLabel.AutoSize = (bool)resourceManager.GetObject("CLRParamDetailDescLbl.AutoSize");
			this.clrDetailDescLabel.Dock = (DockStyle)resourceManager.GetObject("CLRParamDetailDescLbl.Dock");
			this.clrDetailDescLabel.Enabled = (bool)resourceManager.GetObject("CLRParamDetailDescLbl.Enabled");
			this.clrDetailDescLabel.Font = (System.Drawing.Font)resourceManager.GetObject("CLRParamDetailDescLbl.Font");
			this.clrDetailDescLabel.Image = (System.Drawing.Image)resourceManager.GetObject("CLRParamDetailDescLbl.Image");
			this.clrDetailDescLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("CLRParamDetailDescLbl.ImageAlign");
			this.clrDetailDescLabel.ImageIndex = (int)resourceManager.GetObject("CLRParamDetailDescLbl.ImageIndex");
			this.clrDetailDescLabel.ImeMode = (ImeMode)resourceManager.GetObject("CLRParamDetailDescLbl.ImeMode");
			this.clrDetailDescLabel.Location = (Point)resourceManager.GetObject("CLRParamDetailDescLbl.Location");
			this.clrDetailDescLabel.Name = "CLRParamDetailDescLbl";
			this.clrDetailDescLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("CLRParamDetailDescLbl.RightToLeft");
			this.clrDetailDescLabel.Size = (Size)resourceManager.GetObject("CLRParamDetailDescLbl.Size");
			this.clrDetailDescLabel.TabIndex = (int)resourceManager.GetObject("CLRParamDetailDescLbl.TabIndex");
			this.clrDetailDescLabel.Text = resourceManager.GetString("CLRParamDetailDescLbl.Text");
			this.clrDetailDescLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("CLRParamDetailDescLbl.TextAlign");
			this.clrDetailDescLabel.Visible = (bool)resourceManager.GetObject("CLRParamDetailDescLbl.Visible");
			this.db2DetailDescLabel.AccessibleDescription = resourceManager.GetString("DB2PDetailDescLBL.AccessibleDescription");
			this.db2DetailDescLabel.AccessibleName = resourceManager.GetString("DB2PDetailDescLBL.AccessibleName");
			this.db2DetailDescLabel.Anchor = (AnchorStyles)resourceManager.GetObject("DB2PDetailDescLBL.Anchor");
			this.db2DetailDescLabel.AutoSize = (bool)resourceManager.GetObject("DB2PDetailDescLBL.AutoSize");
			this.db2DetailDescLabel.Dock = (DockStyle)resourceManager.GetObject("DB2PDetailDescLBL.Dock");
			this.db2DetailDescLabel.Enabled = (bool)resourceManager.GetObject("DB2PDetailDescLBL.Enabled");
			this.db2DetailDescLabel.Font = (System.Drawing.Font)resourceManager.GetObject("DB2PDetailDescLBL.Font");
			this.db2DetailDescLabel.Image = (System.Drawing.Image)resourceManager.GetObject("DB2PDetailDescLBL.Image");
			this.db2DetailDescLabel.ImageAlign = (ContentAlignment)resourceManager.GetObject("DB2PDetailDescLBL.ImageAlign");
			this.db2DetailDescLabel.ImageIndex = (int)resourceManager.GetObject("DB2PDetailDescLBL.ImageIndex");
			this.db2DetailDescLabel.ImeMode = (ImeMode)resourceManager.GetObject("DB2PDetailDescLBL.ImeMode");
			this.db2DetailDescLabel.Location = (Point)resourceManager.GetObject("DB2PDetailDescLBL.Location");
			this.db2DetailDescLabel.Name = "DB2PDetailDescLBL";
			this.db2DetailDescLabel.RightToLeft = (RightToLeft)resourceManager.GetObject("DB2PDetailDescLBL.RightToLeft");
			this.db2DetailDescLabel.Size = (Size)resourceManager.GetObject("DB2PDetailDescLBL.Size");
			this.db2DetailDescLabel.TabIndex = (int)resourceManager.GetObject("DB2PDetailDescLBL.TabIndex");
			this.db2DetailDescLabel.Text = resourceManager.GetString("DB2PDetailDescLBL.Text");
			this.db2DetailDescLabel.TextAlign = (ContentAlignment)resourceManager.GetObject("DB2PDetailDescLBL.TextAlign");
			this.db2DetailDescLabel.Visible = (bool)resourceManager.GetObject("DB2PDetailDescLBL.Visible");
			this.AccessibleDescription = resourceManager.GetString("$this.AccessibleDescription");
			this.AccessibleName = resourceManager.GetString("$this.AccessibleName");
			this.AutoScroll = (bool)resourceManager.GetObject("$this.AutoScroll");
			this.AutoScrollMargin = (System.Drawing.Size)resourceManager.GetObject("$this.AutoScrollMargin");
			this.AutoScrollMinSize = (System.Drawing.Size)resourceManager.GetObject("$this.AutoScrollMinSize");
			this.BackgroundImage = (System.Drawing.Image)resourceManager.GetObject("$this.BackgroundImage");
			this.Controls.Add(this.db2DetailDescLabel);
			this.Controls.Add(this.clrDetailDescLabel);
			this.Controls.Add(this.clrNameBox);
			this.Controls.Add(this.clrModeBox);
			this.Controls.Add(this.clrModeLabel);
			this.Controls.Add(this.clrTypeBox);
			this.Controls.Add(this.clrTypeLabel);
			this.Controls.Add(this.clrNameLabel);
			this.Controls.Add(this.db2ModeBox);
			this.Controls.Add(this.db2DetailGroupBox);
			this.Controls.Add(this.db2ModeLabel);
			this.Controls.Add(this.db2NameBox);
			this.Controls.Add(this.db2NameLabel);
			this.Controls.Add(this.dataTypeWidget);
			this.Controls.Add(this.db2ParamGroupBox);
			this.Enabled = (bool)resourceManager.GetObject("$this.Enabled");
			this.Font = (System.Drawing.Font)resourceManager.GetObject("$this.Font");
			this.ImeMode = (ImeMode)resourceManager.GetObject("$this.ImeMode");
			this.Location = (Point)resourceManager.GetObject("$this.Location");
			this.Name = "CLRDBTypeWidget";
			this.RightToLeft = (RightToLeft)resourceManager.GetObject("$this.RightToLeft");
			this.Size = (Size)resourceManager.GetObject("$this.Size");
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The validity flag comes from the payload's own state rather than from the controls, so
		/// listeners get whatever the payload reports after the latest write.
		/// </summary>
		private void RaiseValidityChanged()
		{
			ClassInfo info = (ClassInfo)this.Payload;
			bool flag = info.a();
			// An empty delegate field is null, and invoking it would throw, so the null check is
			// needed. The payload is still queried when nobody is listening.
			if (this.validityChanged != null)
			{
				this.validityChanged(this, flag);
			}
		}

		/// <summary>
		/// TextChanged fires on every keystroke, so the validator and the validity notification run
		/// for each edit, not only when editing ends.
		/// </summary>
		private void OnDb2NameTextChanged(object sender, System.EventArgs e)
		{
			if (this.suppressEvents)
			{
				return;
			}
			// The typed text is stored before the validator runs and again after it, so the
			// payload holds the same text the box shows.
			ClassInfo info = (ClassInfo)this.Payload;
			info.a(this.db2NameBox.Text);
			if (this.nameValidating != null)
			{
				// The validator's return value becomes the box text. SetTextSilently keeps that
				// assignment from firing this handler again.
				string text = this.nameValidating(this, this.db2NameBox.Text);
				this.SetTextSilently(this.db2NameBox, text);
				info.a(this.db2NameBox.Text);
			}
			this.RaiseValidityChanged();
		}

		/// <summary>
		/// Example: if the box shows "EMP" and text is "EMP", nothing is assigned and no event
		/// fires. If text is "EMP1", it is assigned under suppression, so OnDb2NameTextChanged
		/// returns at once.
		/// </summary>
		private void SetTextSilently(System.Windows.Forms.Control control, string text)
		{
			// The null check must come first because text.Equals would throw on null. Skipping an
			// unchanged value means no TextChanged event fires for it.
			if (text == null || !text.Equals(control.Text))
			{
				this.suppressEvents = true;
				control.Text = text;
				// The flag is set to false, not restored to its earlier value. Suppression that a
				// caller turned on before this call therefore ends here.
				this.suppressEvents = false;
			}
		}

		/// <summary>
		/// The list is built from the parameter argument, not from Payload, so the caller must pass
		/// the same ClassInfo it stores in Payload to keep the list and the boxes in step. Reading
		/// the sorted list by index gives the entries in key order.
		/// </summary>
		public void LoadParameter(ClassInfo parameter)
		{
			// The combo box is refilled from scratch in the sorted list's key order. Suppression
			// is on so that neither the filling nor SetTheParamTypeAttrs is handled as a user
			// selection.
			this.dataTypeWidget.ParamSQLTypeComboBox.Items.Clear();
			System.Collections.SortedList sortedList = parameter.a();
			this.suppressEvents = true;
			int i = 0;
			while (true)
			{
				if (i >= sortedList.Count)
				{
					break;
				}
				DataTypeInfo typeInfo = (DataTypeInfo)sortedList.GetByIndex(i);
				this.dataTypeWidget.ParamSQLTypeComboBox.Items.Add(typeInfo.f());
				i++;
			}
			this.dataTypeWidget.IBMDB2DataTypeObject.a = parameter.b();
			this.dataTypeWidget.SetTheParamTypeAttrs(false);
			this.suppressEvents = false;
		}

		/// <summary>
		/// The payload is updated before dataTypeSelected listeners run, so a listener that reads
		/// the payload already sees the new type. The validity notification comes last.
		/// </summary>
		private void OnSqlTypeChanged(object sender, System.EventArgs e)
		{
			if (this.suppressEvents)
			{
				return;
			}
			// The event arguments must be a ColumnEventArgs, otherwise the cast throws.
			ColumnEventArgs columnEventArgs = (ColumnEventArgs)e;
			DataTypeObject dataTypeObject = (DataTypeObject)columnEventArgs.a();
			DataTypeInfo dataType = dataTypeObject.a;
			ClassInfo info = (ClassInfo)this.Payload;
			info.a(dataType);
			if (this.dataTypeSelected != null)
			{
				this.dataTypeSelected(this, dataType);
			}
			this.RaiseValidityChanged();
		}

		/// <summary>
		/// The text boxes are filled while suppressEvents is on. As a result the loaded database
		/// name is not passed through the name validator and no validity notification is raised for
		/// it.
		/// </summary>
		public void SetParameterName(string platform)
		{
			this.platformName = platform;
			ClassInfo info = (ClassInfo)this.Payload;
			this.suppressEvents = true;
			this.dataTypeWidget.IBMDB2DataTypeDBTypeObject = info.b();
			this.db2NameBox.Text = info.i();
			this.db2ModeBox.Text = info.j();
			this.clrNameBox.Text = info.a().Name;
			this.clrModeBox.Text = info.l();
			this.clrTypeBox.Text = info.h();
			this.suppressEvents = false;
			// This runs once the boxes are filled, so it sees this parameter's database name and
			// only supplies a default name when that name is blank.
			this.ApplyNameLength(platform, true);
		}

		/// <summary>
		/// Passes silent as false. When the user leaves the box blank, the default name goes
		/// through OnDb2NameTextChanged, so the validator runs and validity is raised.
		/// </summary>
		private void OnDb2NameLostFocus(object sender, System.EventArgs e)
		{
			this.ApplyNameLength(this.platformName, false);
		}

		/// <summary>
		/// platform must not be null, because Equals is called on it. string.Equals is ordinal and
		/// case-sensitive, so "as400" takes the non-AS400 branch.
		/// </summary>
		public void ApplyNameLength(string platform, bool silent)
		{
			// MaxLength only limits what the user types, not text assigned by code, so the default
			// name is truncated explicitly below.
			if (platform.Equals("AS400"))
			{
				this.db2NameBox.MaxLength = NameLengthLimits.b;
			}
			else
			{
				this.db2NameBox.MaxLength = NameLengthLimits.c;
			}
			ClassInfo info = (ClassInfo)this.Payload;
			// A non-blank name is kept as is. Only an empty or whitespace name is replaced by the
			// .NET parameter name.
			if (this.db2NameBox.Text != null && this.db2NameBox.Text.Trim().Length != 0)
			{
				return;
			}
			// The limit is chosen the same way as MaxLength above: the AS400 branch takes one
			// value and every other platform the other.
			int num = NameLengthLimits.c;
			if (platform.Equals("AS400"))
			{
				num = NameLengthLimits.b;
			}
			// The default is written to the payload and shortened there first. The box is then
			// filled from the payload, so both end up holding the same text.
			info.a(info.a().Name);
			// For example, with a limit of 10, an 18-character name keeps its first 10 characters.
			if (info.i().Length > num)
			{
				info.a(info.i().Substring(0, num));
			}
			// SetParameterName passes true, so loading a parameter's default name neither runs the
			// validator nor raises a validity notification.
			if (silent)
			{
				this.suppressEvents = true;
				this.db2NameBox.Text = info.i();
				this.suppressEvents = false;
				return;
			}
			// Setting the text without suppression lets OnDb2NameTextChanged store the name, run
			// the validator and raise validity.
			this.db2NameBox.Text = info.i();
		}

		/// <summary>
		/// This overload is bound, by delegate signature, to one of the two dataTypeWidget
		/// subscriptions in InitializeComponent. It does not check suppressEvents, so it also runs
		/// while LoadParameter is filling the list. Contains is called before the indexer, so a
		/// name that is not present never reaches the cast.
		/// </summary>
		private DataTypeInfo ResolveDataType(object sender, string typeName)
		{
			ClassInfo info = (ClassInfo)this.Payload;
			// An unknown type name yields null rather than an exception.
			if (info.a().Contains(typeName))
			{
				DataTypeInfo typeInfo = (DataTypeInfo)info.a()[typeName];
				return typeInfo.a();
			}
			return null;
		}

		/// <summary>
		/// Hands the data type back unchanged and only triggers a fresh validity notification.
		/// </summary>
		private DataTypeInfo ResolveDataType(object sender, DataTypeInfo dataType)
		{
			// Like the string overload, this one ignores suppressEvents and raises validity
			// whenever the widget calls it.
			this.RaiseValidityChanged();
			return dataType;
		}
		/// <summary>
		/// valid carries whatever the payload reports in RaiseValidityChanged at the moment of the
		/// call.
		/// </summary>
		public delegate void ValidityChangedHandler(object sender, bool valid);

		/// <summary>
		/// dataType is the same object that OnSqlTypeChanged has just stored in the payload.
		/// </summary>
		public delegate void DataTypeSelectedHandler(object sender, DataTypeInfo dataType);

		/// <summary>
		/// Receives the typed name and returns the text the name box should show instead.
		/// </summary>
		public delegate string NameValidatorHandler(object sender, string name);
	}
}
