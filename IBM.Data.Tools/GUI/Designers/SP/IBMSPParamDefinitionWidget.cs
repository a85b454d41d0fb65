/*
 * Provides the parameter page of the stored procedure designer: a list box with one entry per
 * parameter, and a group box that edits whichever parameter is selected. InitializeTheChildren
 * takes the VSSPManager from UserData, and PostInitialize hands its ParametersList to the list
 * box, so the two must run in that order. Selecting an entry goes through CurrentParam, which
 * shares the parameter object with the data type widget, and then fills the fields. Field handlers
 * write edits straight back into that object. ToXML writes every parameter under a COLUMNS node,
 * while FromXML and FromObject rebuild the list and restore the previous selection.
 */
using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using System.Collections;

using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcmui.eventargs;
using IBM.Data.Tools.db2vcnui;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers.SP
{
	/// <summary>
	/// Summary description for IBMSPParamDefinitionWidget.
	/// </summary>
	[Guid("96E9BE4F-5BDF-4949-85B2-ACB00161994D")]
	public class IBMSPParamDefinitionWidget : IBMVSWidgetManager
    {
        #region Widgets

		private Button ImportButton;
		private GroupBox ParamParameterGroupBox;
		private Label ParamCommentLabel;
		private TextBox ParamCommentField;
		private IBMDB2DataTypeWidget ParameterType;
		private Label ParamModeLabel;
		protected ComboBox ParamModeComboBox;
		private Label ParamOrderLabel;
		private NumericUpDown ParamPositionField;
		protected TextBox ParamNameField;
		private Label ParamNameLabel;
		/// <summary>
		/// Holds the parameters keyed by name. InitializeComponent sets DuplicateNotAllowed, so a
		/// clashing name is routed to ParamListBox_OnDuplcateItemEncountered.
		/// </summary>
		private IBMVSListBoxSmallButtons ParamListBox;

        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Assigned in InitializeTheChildren by an as-cast of UserData[0], so it is null when that
        /// entry is not a VSSPManager. Nearly every handler dereferences it without a check; only
        /// HandleDeductedParameters tests it.
        /// </summary>
        private VSSPManager m_spManager;

        /// <summary>
        /// The parameter shown in the detail fields. Assign it through CurrentParam so the data
        /// type widget edits the same object.
        /// </summary>
        private IBMSPParamObject m_currentParam;

        /// <summary>
        /// True only while imported columns are being added, so that name clashes during an import
        /// produce no message box.
        /// </summary>
        private bool m_ignoreDuplicateListBoxEntry;

        /// <summary>
        /// Re-entrancy guard for fillInTheParamRelatedGUIControls. A nested call made while the
        /// fields are being set returns at once instead of refilling them.
        /// </summary>
        private bool m_alreadyInProcessOfExecuting;

		public IBMSPParamDefinitionWidget()
		{
			InitializeComponent();
            // Must match the element that ToXML writes as the root of the parameter list.
            XMLManagerRootTagName = "COLUMNS";
		}

        /// <summary>
        /// Left empty: this widget builds no master DOM of its own and only reads and writes its
        /// node in the existing one.
        /// </summary>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
        }

        /// <summary>
        /// Initialize the children on this widget.
        /// </summary>
        /// <param name="xPath">Where in the Dom tree is this manager located.</param>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            // Later members use m_spManager without null checks, so UserData[0] must hold the
            // manager before this widget is used.
            m_spManager = UserData[0] as VSSPManager;

            HelpHelper.RegisterDynamicHelp(this, "vs.ibmdb.spcreate");

            // Hooked here rather than in InitializeComponent; renaming is committed only when the
            // name field loses focus.
            this.ParamNameField.LostFocus += new EventHandler(ParamNameField_LostFocus);
            this.ParamListBox.RegisterNumericUpDownControl(this.ParamPositionField);
        }

        protected override void PostInitialize()
        {
            // Needs m_spManager, so it works only after InitializeTheChildren has run.
            this.ParamListBox.ListBoxItemObjectCollection = m_spManager.ParametersList;
            this.ParameterType.OS390 = m_spManager.OS390;
            this.ParameterType.AS400 = m_spManager.AS400;
            // Called after both platform flags are copied, so the adjustment sees the final
            // values.
            this.ParameterType.AdjustForOS390();
        }

        #region INLSize Members

		public override void NLSize()
		{
            this.TitleCaption = CNLS.loadString("SP_PARAMETERS_SECTION_TITLE");
            this.ParamListBox.ListBoxLabel = CNLS.loadString("WIZ_PARAMETERS_LABEL");
            this.ParamParameterGroupBox.Text = CNLS.loadString("WIZ_PARAMETER_DETAILS");
            this.ParamListBox.AddButtonText = CNLS.loadString("WIZ_ADD_PRM_BUTTON_T");
            this.ParamListBox.RemoveButtonText = CNLS.loadString("WIZ_REMOVE_PRM_BUTTON_T");

            this.ParamNameLabel.Text = CNLS.loadString("WIZ_PARAM_NAME");
            this.ImportButton.Text = CNLS.loadString("TABLE_IMPORTING");
            this.ParamModeLabel.Text = CNLS.loadString("WIZ_PARAM_MODE");
            this.ParamOrderLabel.Text = CNLS.loadString("WIZ_PARAM_ORDER");
            this.ParamCommentLabel.Text = CNLS.loadString("WIZ_PARAM_COMMENT");

            // The mode is stored as the localized display string (see
            // ParamModeComboBox_SelectedIndexChanged). Each call to NLSize appends these three
            // items again.
            this.ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN"));
            this.ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_OUT"));
            this.ParamModeComboBox.Items.Add(CNLS.loadString("PARAM_TYPE_IN_OUT"));
		}

		#endregion

		public override void Accesselize()
		{
			// Uses the label and texts set by NLSize, so accessible names are localized only when
			// NLSize runs first.
			this.ParamListBox.AccessibleDescription =
				this.ParamListBox.ListBoxLabel;
			this.ParamListBox.AccessibleName =
				this.ParamListBox.ListBoxLabel;
			// Reads the outer control's AccessibleName assigned just above, so these assignments
			// must stay after it.
			this.ParamListBox.m_IBMVSListBox.AccessibleDescription
				= this.ParamListBox.AccessibleName;
			this.ParamListBox.m_IBMVSListBox.AccessibleName
				= this.ParamListBox.AccessibleName;
			this.ParamNameField.AccessibleDescription =
				this.ParamNameLabel.Text;
			this.ParamNameField.AccessibleName =
				this.ParamNameLabel.Text;
			this.ParamPositionField.AccessibleDescription =
				this.ParamOrderLabel.Text;
			this.ParamPositionField.AccessibleName =
				this.ParamOrderLabel.Text;
			this.ParamModeComboBox.AccessibleDescription =
				this.ParamModeLabel.Text;
			this.ParamModeComboBox.AccessibleName =
				this.ParamModeLabel.Text;
			this.ParamCommentField.AccessibleDescription =
				this.ParamCommentLabel.Text;
			this.ParamCommentField.AccessibleName =
				this.ParamCommentLabel.Text;
			this.ImportButton.AccessibleDescription =
				this.ImportButton.Text;
			this.ImportButton.AccessibleName =
				this.ImportButton.Text;
		}

        #region Xml Sync

	    public override void ToXML()
	    {
            // dont do anything if you dont have the master dom
            if (this.MasterModelDOM == null)
            {
                // Without a master DOM there is no node to replace, so nothing is written.
                return;
            }
	        // get the column owner
            // clean out all the subnodes i have
            XmlNode tblOwner = GetXMLNodeAbsolute();
            // RemoveAll drops both the children and the attributes of the current parameter node.
            tblOwner.RemoveAll();

            StringBuilder builder = new StringBuilder();
            StringWriter stringWriter = new StringWriter(builder);
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

            XmlNode exCloudCont = tblOwner.ParentNode;
            // Detaches the emptied node while keeping its parent in exCloudCont, so the rebuilt
            // COLUMNS fragment is imported under that same parent.
            tblOwner = exCloudCont.RemoveChild(tblOwner);

            xmlWriter.WriteStartElement("COLUMNS"); 

            // Iterates in the key order of ParametersList; each value is cast with as, so a
            // non-parameter entry would be null and fail on ToXML.
            IEnumerator parameters = m_spManager.ParametersList.Keys.GetEnumerator();
            while (parameters.MoveNext())
            {
                IBMSPParamObject theParam = m_spManager.ParametersList[parameters.Current] as IBMSPParamObject;
                theParam.ToXML(xmlWriter);
            }

            xmlWriter.WriteEndElement();
            // For two parameters the string is a COLUMNS element enclosing whatever each
            // parameter's ToXML wrote, first key first.
            String newroot = builder.ToString();
            ImportIntoTheXMLModel(newroot, exCloudCont);
        }

        /// <summary>
        /// this methodis called by the manager when a new package is loaded, or the
        /// underling dom object has changed.   This routine will make the users environment
        /// match the content in the dom model.
        /// </summary>
        public override void FromXML()
        {
            // In case the list box is not empty, take note of the selected item.
            object selectedItem = ParamListBox.m_IBMVSListBox.SelectedItem;
            // to optimize the runtime you dont want to continually update the list
            // box as you add/remove items.   Here you can tell the list wrapper class
            // To ignore the update to the list box, wait till you are done with your
            // add then call the refresh routine.   Then hit it only once.
            ParamListBox.IgnoreSelectedIndexChanged = true;
            // clear the list box itself
            ParamListBox.Clear();

            // get a list of all the columns in the right hand list box
            XmlNode columns = this.GetXMLNodeAbsolute();
            // FromXML rebuilds the list from the DOM with selection events suppressed. Each COLUMN
            // child becomes a parameter through the manager and passes through CurrentParam, so
            // after the loop the last parameter read is current.
            XmlNodeList paramList = columns.SelectNodes("COLUMN");
            foreach (XmlNode param in paramList)
            {
                CurrentParam = m_spManager.CreateAParameter(param);
                ParamListBox.AddToTheListBox(m_currentParam,
                    m_currentParam.paramName);
            }
            // Events are re-enabled before the selection below, so selecting raises
            // OnSelectedItemChanged and fills the fields.
            ParamListBox.IgnoreSelectedIndexChanged = false;
            if (ParamListBox.NumberOfItemsInTheListBox > 0)
            {
                // Select previously selected item in the list box, if any.
                // This is the scenario involuving the second time changes are applied on a tab in Routine editor.
                if (null != selectedItem)
                {
                    // Restores the earlier selection; the return skips the default of selecting
                    // the first item.
                    ParamListBox.m_IBMVSListBox.SelectedItem = selectedItem;
                    return;
                }

                // There is not previously selected item, select the 1st item in the list box.
                ParamListBox.SelectedListBoxItemIndex = 0;
            }
        }

	    #endregion

        protected IBMSPParamObject CurrentParam
        {
            get
            {
                return m_currentParam;
            }
            set
            {
                // The type widget receives the object before the field is updated, so both always
                // refer to the same parameter.
                ParameterType.IBMDB2DataTypeObject = value;
                m_currentParam = value;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Standard pattern: owned components are released only on an explicit Dispose, never
            // from a finalizer pass.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMSPParamDefinitionWidget));
            this.ImportButton = new System.Windows.Forms.Button();
            this.ParamParameterGroupBox = new System.Windows.Forms.GroupBox();
            this.ParamCommentLabel = new System.Windows.Forms.Label();
            this.ParamCommentField = new System.Windows.Forms.TextBox();
            this.ParameterType = new IBM.Data.Tools.db2vcmui.gui.IBMDB2DataTypeWidget();
            this.ParamModeLabel = new System.Windows.Forms.Label();
            this.ParamModeComboBox = new System.Windows.Forms.ComboBox();
            this.ParamOrderLabel = new System.Windows.Forms.Label();
            this.ParamPositionField = new System.Windows.Forms.NumericUpDown();
            this.ParamNameField = new System.Windows.Forms.TextBox();
            this.ParamNameLabel = new System.Windows.Forms.Label();
            this.ParamListBox = new IBM.Data.Tools.db2vcmui.gui.IBMVSListBoxSmallButtons();
            this.ParamParameterGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).BeginInit();
            this.SuspendLayout();
            // 
            // ImportButton
            // 
            this.ImportButton.AccessibleDescription = resources.GetString("ImportButton.AccessibleDescription");
            this.ImportButton.AccessibleName = resources.GetString("ImportButton.AccessibleName");
            this.ImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ImportButton.Anchor")));
            this.ImportButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ImportButton.BackgroundImage")));
            this.ImportButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ImportButton.Dock")));
            this.ImportButton.Enabled = ((bool)(resources.GetObject("ImportButton.Enabled")));
            this.ImportButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("ImportButton.FlatStyle")));
            this.ImportButton.Font = ((System.Drawing.Font)(resources.GetObject("ImportButton.Font")));
            this.ImportButton.Image = ((System.Drawing.Image)(resources.GetObject("ImportButton.Image")));
            this.ImportButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportButton.ImageAlign")));
            this.ImportButton.ImageIndex = ((int)(resources.GetObject("ImportButton.ImageIndex")));
            this.ImportButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ImportButton.ImeMode")));
            this.ImportButton.Location = ((System.Drawing.Point)(resources.GetObject("ImportButton.Location")));
            this.ImportButton.Name = "ImportButton";
            this.ImportButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ImportButton.RightToLeft")));
            this.ImportButton.Size = ((System.Drawing.Size)(resources.GetObject("ImportButton.Size")));
            this.ImportButton.TabIndex = ((int)(resources.GetObject("ImportButton.TabIndex")));
            this.ImportButton.Text = resources.GetString("ImportButton.Text");
            this.ImportButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ImportButton.TextAlign")));
            this.ImportButton.Visible = ((bool)(resources.GetObject("ImportButton.Visible")));
            this.ImportButton.Click += new System.EventHandler(this.ImportButton_Click);
            // 
            // ParamParameterGroupBox
            // 
            this.ParamParameterGroupBox.AccessibleDescription = resources.GetString("ParamParameterGroupBox.AccessibleDescription");
            this.ParamParameterGroupBox.AccessibleName = resources.GetString("ParamParameterGroupBox.AccessibleName");
            this.ParamParameterGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamParameterGroupBox.Anchor")));
            this.ParamParameterGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamParameterGroupBox.BackgroundImage")));
            this.ParamParameterGroupBox.Controls.Add(this.ParamCommentLabel);
            this.ParamParameterGroupBox.Controls.Add(this.ParamCommentField);
            this.ParamParameterGroupBox.Controls.Add(this.ParameterType);
            this.ParamParameterGroupBox.Controls.Add(this.ParamModeLabel);
            this.ParamParameterGroupBox.Controls.Add(this.ParamModeComboBox);
            this.ParamParameterGroupBox.Controls.Add(this.ParamOrderLabel);
            this.ParamParameterGroupBox.Controls.Add(this.ParamPositionField);
            this.ParamParameterGroupBox.Controls.Add(this.ParamNameField);
            this.ParamParameterGroupBox.Controls.Add(this.ParamNameLabel);
            this.ParamParameterGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamParameterGroupBox.Dock")));
            this.ParamParameterGroupBox.Enabled = ((bool)(resources.GetObject("ParamParameterGroupBox.Enabled")));
            this.ParamParameterGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamParameterGroupBox.Font")));
            this.ParamParameterGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamParameterGroupBox.ImeMode")));
            this.ParamParameterGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamParameterGroupBox.Location")));
            this.ParamParameterGroupBox.Name = "ParamParameterGroupBox";
            this.ParamParameterGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamParameterGroupBox.RightToLeft")));
            this.ParamParameterGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamParameterGroupBox.Size")));
            this.ParamParameterGroupBox.TabIndex = ((int)(resources.GetObject("ParamParameterGroupBox.TabIndex")));
            this.ParamParameterGroupBox.TabStop = false;
            this.ParamParameterGroupBox.Text = resources.GetString("ParamParameterGroupBox.Text");
            this.ParamParameterGroupBox.Visible = ((bool)(resources.GetObject("ParamParameterGroupBox.Visible")));
            // 
            // ParamCommentLabel
            // 
            this.ParamCommentLabel.AccessibleDescription = resources.GetString("ParamCommentLabel.AccessibleDescription");
            this.ParamCommentLabel.AccessibleName = resources.GetString("ParamCommentLabel.AccessibleName");
            this.ParamCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamCommentLabel.Anchor")));
            this.ParamCommentLabel.AutoSize = ((bool)(resources.GetObject("ParamCommentLabel.AutoSize")));
            this.ParamCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamCommentLabel.Dock")));
            this.ParamCommentLabel.Enabled = ((bool)(resources.GetObject("ParamCommentLabel.Enabled")));
            this.ParamCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamCommentLabel.Font")));
            this.ParamCommentLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamCommentLabel.Image")));
            this.ParamCommentLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamCommentLabel.ImageAlign")));
            this.ParamCommentLabel.ImageIndex = ((int)(resources.GetObject("ParamCommentLabel.ImageIndex")));
            this.ParamCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamCommentLabel.ImeMode")));
            this.ParamCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamCommentLabel.Location")));
            this.ParamCommentLabel.Name = "ParamCommentLabel";
            this.ParamCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamCommentLabel.RightToLeft")));
            this.ParamCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamCommentLabel.Size")));
            this.ParamCommentLabel.TabIndex = ((int)(resources.GetObject("ParamCommentLabel.TabIndex")));
            this.ParamCommentLabel.Text = resources.GetString("ParamCommentLabel.Text");
            this.ParamCommentLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamCommentLabel.TextAlign")));
            this.ParamCommentLabel.Visible = ((bool)(resources.GetObject("ParamCommentLabel.Visible")));
            // 
            // ParamCommentField
            // 
            this.ParamCommentField.AccessibleDescription = resources.GetString("ParamCommentField.AccessibleDescription");
            this.ParamCommentField.AccessibleName = resources.GetString("ParamCommentField.AccessibleName");
            this.ParamCommentField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamCommentField.Anchor")));
            this.ParamCommentField.AutoSize = ((bool)(resources.GetObject("ParamCommentField.AutoSize")));
            this.ParamCommentField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamCommentField.BackgroundImage")));
            this.ParamCommentField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamCommentField.Dock")));
            this.ParamCommentField.Enabled = ((bool)(resources.GetObject("ParamCommentField.Enabled")));
            this.ParamCommentField.Font = ((System.Drawing.Font)(resources.GetObject("ParamCommentField.Font")));
            this.ParamCommentField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamCommentField.ImeMode")));
            this.ParamCommentField.Location = ((System.Drawing.Point)(resources.GetObject("ParamCommentField.Location")));
            this.ParamCommentField.MaxLength = ((int)(resources.GetObject("ParamCommentField.MaxLength")));
            this.ParamCommentField.Multiline = ((bool)(resources.GetObject("ParamCommentField.Multiline")));
            this.ParamCommentField.Name = "ParamCommentField";
            this.ParamCommentField.PasswordChar = ((char)(resources.GetObject("ParamCommentField.PasswordChar")));
            this.ParamCommentField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamCommentField.RightToLeft")));
            this.ParamCommentField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ParamCommentField.ScrollBars")));
            this.ParamCommentField.Size = ((System.Drawing.Size)(resources.GetObject("ParamCommentField.Size")));
            this.ParamCommentField.TabIndex = ((int)(resources.GetObject("ParamCommentField.TabIndex")));
            this.ParamCommentField.Text = resources.GetString("ParamCommentField.Text");
            this.ParamCommentField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamCommentField.TextAlign")));
            this.ParamCommentField.Visible = ((bool)(resources.GetObject("ParamCommentField.Visible")));
            this.ParamCommentField.WordWrap = ((bool)(resources.GetObject("ParamCommentField.WordWrap")));
            this.ParamCommentField.TextChanged += new System.EventHandler(this.ParamCommentField_TextChanged);
            // 
            // ParameterType
            // 
            this.ParameterType.AccessibleDescription = resources.GetString("ParameterType.AccessibleDescription");
            this.ParameterType.AccessibleName = resources.GetString("ParameterType.AccessibleName");
            this.ParameterType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParameterType.Anchor")));
            this.ParameterType.AS400 = false;
            this.ParameterType.AutoScroll = ((bool)(resources.GetObject("ParameterType.AutoScroll")));
            this.ParameterType.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ParameterType.AutoScrollMargin")));
            this.ParameterType.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ParameterType.AutoScrollMinSize")));
            this.ParameterType.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParameterType.BackgroundImage")));
            this.ParameterType.DecimalPrecisionMaximumValue = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.ParameterType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParameterType.Dock")));
            this.ParameterType.Enabled = ((bool)(resources.GetObject("ParameterType.Enabled")));
            this.ParameterType.Font = ((System.Drawing.Font)(resources.GetObject("ParameterType.Font")));
            this.ParameterType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParameterType.ImeMode")));
            this.ParameterType.Location = ((System.Drawing.Point)(resources.GetObject("ParameterType.Location")));
            this.ParameterType.Name = "ParameterType";
            this.ParameterType.OS390 = false;
            this.ParameterType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParameterType.RightToLeft")));
            this.ParameterType.Size = ((System.Drawing.Size)(resources.GetObject("ParameterType.Size")));
            this.ParameterType.TabIndex = ((int)(resources.GetObject("ParameterType.TabIndex")));
            this.ParameterType.Type = "";
            this.ParameterType.Visible = ((bool)(resources.GetObject("ParameterType.Visible")));
            // 
            // ParamModeLabel
            // 
            this.ParamModeLabel.AccessibleDescription = resources.GetString("ParamModeLabel.AccessibleDescription");
            this.ParamModeLabel.AccessibleName = resources.GetString("ParamModeLabel.AccessibleName");
            this.ParamModeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamModeLabel.Anchor")));
            this.ParamModeLabel.AutoSize = ((bool)(resources.GetObject("ParamModeLabel.AutoSize")));
            this.ParamModeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamModeLabel.Dock")));
            this.ParamModeLabel.Enabled = ((bool)(resources.GetObject("ParamModeLabel.Enabled")));
            this.ParamModeLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamModeLabel.Font")));
            this.ParamModeLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamModeLabel.Image")));
            this.ParamModeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamModeLabel.ImageAlign")));
            this.ParamModeLabel.ImageIndex = ((int)(resources.GetObject("ParamModeLabel.ImageIndex")));
            this.ParamModeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamModeLabel.ImeMode")));
            this.ParamModeLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamModeLabel.Location")));
            this.ParamModeLabel.Name = "ParamModeLabel";
            this.ParamModeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamModeLabel.RightToLeft")));
            this.ParamModeLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamModeLabel.Size")));
            this.ParamModeLabel.TabIndex = ((int)(resources.GetObject("ParamModeLabel.TabIndex")));
            this.ParamModeLabel.Text = resources.GetString("ParamModeLabel.Text");
            this.ParamModeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamModeLabel.TextAlign")));
            this.ParamModeLabel.Visible = ((bool)(resources.GetObject("ParamModeLabel.Visible")));
            // 
            // ParamModeComboBox
            // 
            this.ParamModeComboBox.AccessibleDescription = resources.GetString("ParamModeComboBox.AccessibleDescription");
            this.ParamModeComboBox.AccessibleName = resources.GetString("ParamModeComboBox.AccessibleName");
            this.ParamModeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamModeComboBox.Anchor")));
            this.ParamModeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamModeComboBox.BackgroundImage")));
            this.ParamModeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamModeComboBox.Dock")));
            this.ParamModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ParamModeComboBox.Enabled = ((bool)(resources.GetObject("ParamModeComboBox.Enabled")));
            this.ParamModeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamModeComboBox.Font")));
            this.ParamModeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamModeComboBox.ImeMode")));
            this.ParamModeComboBox.IntegralHeight = ((bool)(resources.GetObject("ParamModeComboBox.IntegralHeight")));
            this.ParamModeComboBox.ItemHeight = ((int)(resources.GetObject("ParamModeComboBox.ItemHeight")));
            this.ParamModeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamModeComboBox.Location")));
            this.ParamModeComboBox.MaxDropDownItems = ((int)(resources.GetObject("ParamModeComboBox.MaxDropDownItems")));
            this.ParamModeComboBox.MaxLength = ((int)(resources.GetObject("ParamModeComboBox.MaxLength")));
            this.ParamModeComboBox.Name = "ParamModeComboBox";
            this.ParamModeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamModeComboBox.RightToLeft")));
            this.ParamModeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamModeComboBox.Size")));
            this.ParamModeComboBox.TabIndex = ((int)(resources.GetObject("ParamModeComboBox.TabIndex")));
            this.ParamModeComboBox.Text = resources.GetString("ParamModeComboBox.Text");
            this.ParamModeComboBox.Visible = ((bool)(resources.GetObject("ParamModeComboBox.Visible")));
            this.ParamModeComboBox.TextChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
            this.ParamModeComboBox.SelectedIndexChanged += new System.EventHandler(this.ParamModeComboBox_SelectedIndexChanged);
            // 
            // ParamOrderLabel
            // 
            this.ParamOrderLabel.AccessibleDescription = resources.GetString("ParamOrderLabel.AccessibleDescription");
            this.ParamOrderLabel.AccessibleName = resources.GetString("ParamOrderLabel.AccessibleName");
            this.ParamOrderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamOrderLabel.Anchor")));
            this.ParamOrderLabel.AutoSize = ((bool)(resources.GetObject("ParamOrderLabel.AutoSize")));
            this.ParamOrderLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamOrderLabel.Dock")));
            this.ParamOrderLabel.Enabled = ((bool)(resources.GetObject("ParamOrderLabel.Enabled")));
            this.ParamOrderLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamOrderLabel.Font")));
            this.ParamOrderLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamOrderLabel.Image")));
            this.ParamOrderLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamOrderLabel.ImageAlign")));
            this.ParamOrderLabel.ImageIndex = ((int)(resources.GetObject("ParamOrderLabel.ImageIndex")));
            this.ParamOrderLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamOrderLabel.ImeMode")));
            this.ParamOrderLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamOrderLabel.Location")));
            this.ParamOrderLabel.Name = "ParamOrderLabel";
            this.ParamOrderLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamOrderLabel.RightToLeft")));
            this.ParamOrderLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamOrderLabel.Size")));
            this.ParamOrderLabel.TabIndex = ((int)(resources.GetObject("ParamOrderLabel.TabIndex")));
            this.ParamOrderLabel.Text = resources.GetString("ParamOrderLabel.Text");
            this.ParamOrderLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamOrderLabel.TextAlign")));
            this.ParamOrderLabel.Visible = ((bool)(resources.GetObject("ParamOrderLabel.Visible")));
            // 
            // ParamPositionField
            // 
            this.ParamPositionField.AccessibleDescription = resources.GetString("ParamPositionField.AccessibleDescription");
            this.ParamPositionField.AccessibleName = resources.GetString("ParamPositionField.AccessibleName");
            this.ParamPositionField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamPositionField.Anchor")));
            this.ParamPositionField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamPositionField.Dock")));
            this.ParamPositionField.Enabled = ((bool)(resources.GetObject("ParamPositionField.Enabled")));
            this.ParamPositionField.Font = ((System.Drawing.Font)(resources.GetObject("ParamPositionField.Font")));
            this.ParamPositionField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamPositionField.ImeMode")));
            this.ParamPositionField.Location = ((System.Drawing.Point)(resources.GetObject("ParamPositionField.Location")));
            this.ParamPositionField.Name = "ParamPositionField";
            this.ParamPositionField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamPositionField.RightToLeft")));
            this.ParamPositionField.Size = ((System.Drawing.Size)(resources.GetObject("ParamPositionField.Size")));
            this.ParamPositionField.TabIndex = ((int)(resources.GetObject("ParamPositionField.TabIndex")));
            this.ParamPositionField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamPositionField.TextAlign")));
            this.ParamPositionField.ThousandsSeparator = ((bool)(resources.GetObject("ParamPositionField.ThousandsSeparator")));
            this.ParamPositionField.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("ParamPositionField.UpDownAlign")));
            this.ParamPositionField.Visible = ((bool)(resources.GetObject("ParamPositionField.Visible")));
            // 
            // ParamNameField
            // 
            this.ParamNameField.AccessibleDescription = resources.GetString("ParamNameField.AccessibleDescription");
            this.ParamNameField.AccessibleName = resources.GetString("ParamNameField.AccessibleName");
            this.ParamNameField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamNameField.Anchor")));
            this.ParamNameField.AutoSize = ((bool)(resources.GetObject("ParamNameField.AutoSize")));
            this.ParamNameField.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamNameField.BackgroundImage")));
            this.ParamNameField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamNameField.Dock")));
            this.ParamNameField.Enabled = ((bool)(resources.GetObject("ParamNameField.Enabled")));
            this.ParamNameField.Font = ((System.Drawing.Font)(resources.GetObject("ParamNameField.Font")));
            this.ParamNameField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamNameField.ImeMode")));
            this.ParamNameField.Location = ((System.Drawing.Point)(resources.GetObject("ParamNameField.Location")));
            this.ParamNameField.MaxLength = ((int)(resources.GetObject("ParamNameField.MaxLength")));
            this.ParamNameField.Multiline = ((bool)(resources.GetObject("ParamNameField.Multiline")));
            this.ParamNameField.Name = "ParamNameField";
            this.ParamNameField.PasswordChar = ((char)(resources.GetObject("ParamNameField.PasswordChar")));
            this.ParamNameField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamNameField.RightToLeft")));
            this.ParamNameField.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ParamNameField.ScrollBars")));
            this.ParamNameField.Size = ((System.Drawing.Size)(resources.GetObject("ParamNameField.Size")));
            this.ParamNameField.TabIndex = ((int)(resources.GetObject("ParamNameField.TabIndex")));
            this.ParamNameField.Text = resources.GetString("ParamNameField.Text");
            this.ParamNameField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ParamNameField.TextAlign")));
            this.ParamNameField.Visible = ((bool)(resources.GetObject("ParamNameField.Visible")));
            this.ParamNameField.WordWrap = ((bool)(resources.GetObject("ParamNameField.WordWrap")));
            this.ParamNameField.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ParamNameField_KeyUp);
            // 
            // ParamNameLabel
            // 
            this.ParamNameLabel.AccessibleDescription = resources.GetString("ParamNameLabel.AccessibleDescription");
            this.ParamNameLabel.AccessibleName = resources.GetString("ParamNameLabel.AccessibleName");
            this.ParamNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamNameLabel.Anchor")));
            this.ParamNameLabel.AutoSize = ((bool)(resources.GetObject("ParamNameLabel.AutoSize")));
            this.ParamNameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamNameLabel.Dock")));
            this.ParamNameLabel.Enabled = ((bool)(resources.GetObject("ParamNameLabel.Enabled")));
            this.ParamNameLabel.Font = ((System.Drawing.Font)(resources.GetObject("ParamNameLabel.Font")));
            this.ParamNameLabel.Image = ((System.Drawing.Image)(resources.GetObject("ParamNameLabel.Image")));
            this.ParamNameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamNameLabel.ImageAlign")));
            this.ParamNameLabel.ImageIndex = ((int)(resources.GetObject("ParamNameLabel.ImageIndex")));
            this.ParamNameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamNameLabel.ImeMode")));
            this.ParamNameLabel.Location = ((System.Drawing.Point)(resources.GetObject("ParamNameLabel.Location")));
            this.ParamNameLabel.Name = "ParamNameLabel";
            this.ParamNameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamNameLabel.RightToLeft")));
            this.ParamNameLabel.Size = ((System.Drawing.Size)(resources.GetObject("ParamNameLabel.Size")));
            this.ParamNameLabel.TabIndex = ((int)(resources.GetObject("ParamNameLabel.TabIndex")));
            this.ParamNameLabel.Text = resources.GetString("ParamNameLabel.Text");
            this.ParamNameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("ParamNameLabel.TextAlign")));
            this.ParamNameLabel.Visible = ((bool)(resources.GetObject("ParamNameLabel.Visible")));
            // 
            // ParamListBox
            // 
            this.ParamListBox.AccessibleDescription = resources.GetString("ParamListBox.AccessibleDescription");
            this.ParamListBox.AccessibleName = resources.GetString("ParamListBox.AccessibleName");
            this.ParamListBox.AddButtonText = "";
            this.ParamListBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ParamListBox.Anchor")));
            this.ParamListBox.AutoScroll = ((bool)(resources.GetObject("ParamListBox.AutoScroll")));
            this.ParamListBox.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("ParamListBox.AutoScrollMargin")));
            this.ParamListBox.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("ParamListBox.AutoScrollMinSize")));
            this.ParamListBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ParamListBox.BackgroundImage")));
            this.ParamListBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ParamListBox.Dock")));
            this.ParamListBox.DontTouchTheEnability = false;
            this.ParamListBox.DuplicateNotAllowed = true;
            this.ParamListBox.Enabled = ((bool)(resources.GetObject("ParamListBox.Enabled")));
            this.ParamListBox.Font = ((System.Drawing.Font)(resources.GetObject("ParamListBox.Font")));
            this.ParamListBox.IgnoreSelectedIndexChanged = false;
            this.ParamListBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ParamListBox.ImeMode")));
            this.ParamListBox.ListBoxLabel = "Add Your Label text Here";
            this.ParamListBox.Location = ((System.Drawing.Point)(resources.GetObject("ParamListBox.Location")));
            this.ParamListBox.Name = "ParamListBox";
            this.ParamListBox.RemoveButtonText = "&Remove";
            this.ParamListBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ParamListBox.RightToLeft")));
            this.ParamListBox.SelectedListBoxItemIndex = -1;
            this.ParamListBox.Size = ((System.Drawing.Size)(resources.GetObject("ParamListBox.Size")));
            this.ParamListBox.TabIndex = ((int)(resources.GetObject("ParamListBox.TabIndex")));
            this.ParamListBox.Visible = ((bool)(resources.GetObject("ParamListBox.Visible")));
            this.ParamListBox.OnSelectedItemChanged += new System.EventHandler(this.ParamListBox_OnSelectedItemChanged);
            this.ParamListBox.OnMoveUpListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
            this.ParamListBox.OnAddClickButton += new System.EventHandler(this.ParamListBox_OnAddClickButton);
            this.ParamListBox.OnRemoveShuffleUp += new System.EventHandler(this.ParamListBox_OnRemoveShuffleUp);
            this.ParamListBox.OnAddListItem += new System.EventHandler(this.ParamListBox_OnAddListItem);
            this.ParamListBox.OnRemoveListItemAfter += new System.EventHandler(this.ParamListBox_OnRemoveListItemAfter);
            this.ParamListBox.OnDuplcateItemEncountered += new IBM.Data.Tools.db2vcmui.gui.IBMVSNetListBox.DuplcateItemEncountered(this.ParamListBox_OnDuplcateItemEncountered);
            this.ParamListBox.OnMoveDownListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
            this.ParamListBox.OnMoveUpListItemAfter += new System.EventHandler(this.ParamListBox_OnMoveUpListItemAfter);
            this.ParamListBox.OnReplaceItemAfter += new System.EventHandler(this.ParamListBox_OnReplaceItemAfter);
            this.ParamListBox.OnMoveDownListItemBefore += new System.EventHandler(this.ParamListBox_OnMoveUpListItemBefore);
            // 
            // IBMSPParamDefinitionWidget
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ImportButton);
            this.Controls.Add(this.ParamParameterGroupBox);
            this.Controls.Add(this.ParamListBox);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "IBMSPParamDefinitionWidget";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ParamParameterGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ParamPositionField)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        private void ParamNameField_LostFocus(object sender, EventArgs e)
        {
            // Normalizes the typed name with FormatUserIdentifier before any checks.
            ParamNameField.Text = IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.FormatUserIdentifier(ParamNameField.Text);
            if (ParamNameField.Text == null || ParamNameField.Text.Trim().Equals(""))
            {
                // A blank name is not allowed. For example, if the stored name is P1 and the field
                // is cleared, the field returns to P1 and the list entry is refreshed with it.
                ParamNameField.Text = m_currentParam.paramName;
                ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, null, true);
            }
            else
            {
                string oldName = m_currentParam.paramName;
                // Renames the list entry from the stored name. The parameter object takes the new
                // name only when the list box accepts the rename; otherwise the field reverts.
                if (ParamListBox.ReplaceTheListBoxEntry(ParamNameField.Text, oldName, false))
                {
                    m_currentParam.paramName = ParamNameField.Text;
                }
                else
                {
                    ParamNameField.Text = m_currentParam.paramName;
                }
            }
        }

        private void ParamListBox_OnAddClickButton(object sender,
            System.EventArgs e)
        {
            // A new parameter with no source node; it becomes current before being added, so
            // add-time handlers act on it.
            CurrentParam = m_spManager.CreateAParameter(null, null);
            ParamListBox.AddToTheListBox(m_currentParam,
                m_currentParam.paramName);
        }

        private void ParamListBox_OnAddListItem(object sender,
            System.EventArgs e)
        {
            // Writes to m_currentParam, which every add path sets to the new parameter just before
            // AddToTheListBox. With the count read as 3, the parameter's position is 3, the same
            // one-based scheme as Index + 1 in the move and remove handlers.
            m_currentParam.paramOrderPosition = ParamListBox.NumberOfItemsInTheListBox;
        }

        private bool ParamListBox_OnDuplcateItemEncountered(object sender, String key)
        {
            // Both branches return true; the flag only decides whether the user sees a message.
            if (m_ignoreDuplicateListBoxEntry)
            {
                return true;
            }

            // The clashing key is inserted into the localized duplicate message.
            string[] param = {key};
            MessageBox.Show(CNLS.loadString("WIZ_DUPLICATE_PARAM", param),
                CNLS.loadString("WIZ_DUP_MSG_TITLE"));
            return true;
        }

        /// <summary>
        /// Called after you move a list item up.   The selected item has already been set                
        /// within the list.   Just adjust the selected index.
        /// </summary>
        private void ParamListBox_OnMoveUpListItemAfter(object sender, System.EventArgs ee)
        {
            // Also wired to OnMoveDownListItemAfter. The moved parameter becomes current and gets
            // a one-based position: Index 0 stores 1.
            IBMVSNetEventArgs ne = (IBMVSNetEventArgs)ee;
            IBMSPParamObject column = CurrentParam = (IBMSPParamObject)ne.EventDataObject;
            column.paramOrderPosition = ne.Index + 1;
        }

        private void ImportButton_Click(object sender, EventArgs e)
        {
            // load the author version of the importing dialog
            IBMVSTblMappingImport importer = new IBMVSTblMappingImport();
            try
            {
                // The analyzer and schema come from the manager, so the dialog offers tables for
                // the same connection and schema.
                importer.SetSQLAnalyzer(m_spManager.SQLParserAnalyzer);
                importer.Init(DataConnectionXML, CNLS.loadString("IMPORT"),
                    m_spManager.SchemaName);
                importer.ShowDialog();
                // Cancel leaves the list untouched; the finally block still disposes the dialog.
                if (importer.DialogResult == DialogResult.Cancel)
                {
                    return;
                }
                // get the selected tables and pass them to a worker routine
                ArrayList importList = importer.ListOfImportedTables;

                PopulateTheParamListWithImportedCols(importList);
            }
            finally
            {
                // Runs on cancel, on success and on an exception, so the dialog is always
                // released.
                importer.Dispose();
            }
        }

        // After allowing the user to import the columns and tables, this is called.
        private void PopulateTheParamListWithImportedCols(ArrayList list)
        {
            // PopulateTheParamListWithImportedCols adds one parameter per imported column. The
            // duplicate message is suppressed during the loop, and a selection is restored
            // afterwards.
            ParamListBox.IgnoreSelectedIndexChanged = false;

            m_ignoreDuplicateListBoxEntry = true;
            // Saved as a string before the adds so it can be reselected afterwards.
            string oldselection = (string) ParamListBox.m_IBMVSListBox.SelectedItem;
            foreach (DataMapColumnObject colMapObject in list)
            {
                DataMapTableObject tblMapObject = colMapObject.ParentTable;
                CurrentParam = new IBMSPParamObject();
                // Fills the new object in place; IBMSPParamObject is passed where a DB2Param is
                // expected, so the converter's fields apply to it.
                ConvertDataTblColMappingToDB2Param(colMapObject, m_currentParam);
                ParamListBox.AddToTheListBox(m_currentParam,
                    m_currentParam.paramName);
            }

            m_ignoreDuplicateListBoxEntry = false;
            ParamListBox.IgnoreSelectedIndexChanged = false;

            // With no earlier selection, the first entry is selected when the list is not empty;
            // otherwise the saved item is reselected.
            if (oldselection == null)
            {
                if (ParamListBox.NumberOfItemsInTheListBox > 0)
                {
                    ParamListBox.m_IBMVSListBox.SelectedIndex = 0;
                }
            }
            else
            {
                ParamListBox.m_IBMVSListBox.SelectedItem = oldselection;
            }

        }
        private void ParamModeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Wired to both TextChanged and SelectedIndexChanged; it stores the localized item
            // text, or null when nothing is selected.
            m_currentParam.paramMode = (string)ParamModeComboBox.SelectedItem;
        }

        private void ParamCommentField_TextChanged(object sender, System.EventArgs e)
        {
            // Comments are limited to 255 characters. Pasting 300 characters shows the error and
            // restores the stored comment, which stays unchanged.
            if (ParamCommentField.Text.Length > 255)
            {
                MessageBox.Show(CNLS.loadString("ERR_PARAM_COMMENT_TOO_LONG"), CNLS.loadString("ERR_PARAM_COMM_TITLE"));
                ParamCommentField.Text = m_currentParam.paramComment;
            }
            else
            {
                m_currentParam.paramComment = ParamCommentField.Text;
            }
        }

        protected virtual void ParamNameField_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Tab only moves focus, so it does not trigger validation.
            if (e.KeyCode.Equals(System.Windows.Forms.Keys.Tab))
            {
                return;
            }
            nameValidator(ParamNameField, ParamListBox, CNLS.loadString("ERR_PARAM_NAME_TOO_LONG"), CNLS.loadString("ERR_TITLE_PARAM_NAME_LONG"));
        }

        protected void nameValidator(TextBox field, IBMVSNetListBox listBox, string err, string title)
        {
            // nameValidator does nothing while the list is empty, because there is no entry to
            // rename. Otherwise it trims the name to the length limit and refreshes the selected
            // entry's text.
            if (listBox.NumberOfItemsInTheListBox == 0)
            {
                return;
            }
            ValidateTheNameField(field, err, title);
            listBox.ReplaceTheListBoxEntry(field.Text, null, true);
        }

        protected virtual void ValidateTheNameField(TextBox field, String err, String title)
        {
            // max length check
            string fieldtext = field.Text;
            // ValidateTheNameField ignores null and blank input. Trimming here affects only the
            // length test unless truncation happens.
            if (fieldtext == null)
            {
                return;
            }
            fieldtext = fieldtext.Trim();
            if (fieldtext == "")
            {
                return;
            }
            int max = m_spManager.MaxGeneralNameLength;
            if (fieldtext.Length > max)
            {
                // With a limit of 128 and a 130-character trimmed name, the field keeps its first
                // 128 characters and an error is shown.
                field.Text = fieldtext.Substring(0, max);
                MessageBox.Show(err, title);
            }
        }

        private void ParamListBox_OnSelectedItemChanged(object sender,
            System.EventArgs ee)
        {
            // An index of -1 means nothing is selected, so the current parameter is left as it is.
            if (ParamListBox.SelectedListBoxItemIndex == -1)
            {
                return;
            }
            IBMVSNetEventArgs ne = (IBMVSNetEventArgs)ee;
            // Sanity check.
            // It seems that this element is supposed to be not null.
            if (ne.EventDataObject == null)
            {
                return;
            }

            // Must be set before filling, because fillInTheParamRelatedGUIControls reads
            // m_currentParam.
            CurrentParam = (IBMSPParamObject)ne.EventDataObject;
            fillInTheParamRelatedGUIControls();
        }

        private void clearAllParamWidgets()
        {
            // Null clears each control; used when the list has become empty.
            ParameterType.Type = null;
            ParamNameField.Text = null;
            ParamCommentField.Text = null;
            ParamModeComboBox.Text = null;
        }

        private void fillInTheParamRelatedGUIControls()
        {
            if (this.m_alreadyInProcessOfExecuting)
            {
                return;
            }
            this.m_alreadyInProcessOfExecuting = true;

            // fillInTheParamRelatedGUIControls disables the group box when the list is empty, so
            // no field edit can reach a parameter.
            if (ParamListBox.NumberOfItemsInTheListBox == 0)
            {
                clearAllParamWidgets();
                ParamParameterGroupBox.Enabled = false;
            }
            else
            {
                ParamParameterGroupBox.Enabled = true;
                // Matches by item equality, so paramMode must equal one of the localized strings
                // added in NLSize to show a selection.
                ParamModeComboBox.SelectedItem = m_currentParam.paramMode;
                ParameterType.SetTheParamTypeAttrs(false);
                ParamNameField.Text = m_currentParam.paramName;
                // Setting the comment raises ParamCommentField_TextChanged, which writes the same
                // value back to the parameter.
                ParamCommentField.Text = m_currentParam.paramComment;
            }
            this.m_alreadyInProcessOfExecuting = false;
        }

        private void ParamListBox_OnReplaceItemAfter(object sender, System.EventArgs ee)
        {
            IBMVSNetEventArgs ne = (IBMVSNetEventArgs)ee;
            if (ne.EventDataObject == null)
            {
                return;
            }

            IBMSPParamObject param = (IBMSPParamObject)ne.EventDataObject;
            string oldname = ne.StringData;
            // After a rename, the manager receives the parameter and its previous name from
            // StringData so it can update SQL that referred to the old name.
            m_spManager.UpdateSQLReferencedParamName(param, oldname);
        }
        private void ParamListBox_OnRemoveShuffleUp(object sender,
            System.EventArgs ee)
        {
            IBMVSNetEventArgs ne = (IBMVSNetEventArgs)ee;
            if (ne.EventDataObject == null)
            {
                return;
            }

            IBMSPParamObject column = (IBMSPParamObject)ne.EventDataObject;
            // Each parameter shifted by a removal gets its new one-based position from Index.
            column.paramOrderPosition = ne.Index + 1;
        }

        private void ParamListBox_OnRemoveListItemAfter(object sender,
            System.EventArgs e)
        {
            // After a removal, the current parameter takes the selected index plus one; with
            // nothing selected, -1 gives 0. The fields are then refilled, or cleared and disabled
            // when the list is empty.
            m_currentParam.paramOrderPosition =
                ParamListBox.SelectedListBoxItemIndex + 1;
            fillInTheParamRelatedGUIControls();
        }

        private void ParamListBox_OnMoveUpListItemBefore(object sender,
            System.EventArgs ee)
        {
            IBMVSNetEventArgs ne = (IBMVSNetEventArgs)ee;
            IBMSPParamObject theParam = (IBMSPParamObject)ne.EventDataObject;
            // Wired to both move-up and move-down before events; records the moving parameter's
            // one-based position before the move.
            theParam.paramOrderPosition = ne.Index + 1;
        }

        internal void HandleDeductedParameters(SortedList paramList)
        {
            // HandleDeductedParameters adds only names not already in the list box, so existing
            // parameters keep their edits. A missing manager or an empty list changes nothing.
            if (m_spManager == null || paramList == null || paramList.Count == 0)
            {
                return;
            }
            IEnumerator paramEnum = paramList.Keys.GetEnumerator();
            while (paramEnum.MoveNext())
            {
                string paramName = (string)paramEnum.Current;
                if (!ParamListBox.CheckForDuplicate(paramName))
                {
                    // The last parameter added becomes current.
                    CurrentParam = (IBMSPParamObject)paramList[paramName];
                    ParamListBox.AddToTheListBox(m_currentParam,
                        m_currentParam.paramName);
                }
            }
        }

        public void FromObject(Object obj)
        {
            // FromObject mirrors FromXML but reads a StoredProcedure's ParamList; any other object
            // leaves the list untouched.
            StoredProcedure sp = obj as StoredProcedure;
            if (sp == null)
            {
                return;
            }
            //Save the current selected item.
            object selectedItem = ParamListBox.m_IBMVSListBox.SelectedItem;

            ParamListBox.IgnoreSelectedIndexChanged = true;

            ParamListBox.Clear();

            // get a list of all the columns in the right hand list box
            IEnumerator paramList = sp.ParamList.Keys.GetEnumerator();
            while (paramList.MoveNext())
            {
                // An entry that is not an IBMSPParamObject casts to null and fails on paramName.
                CurrentParam = sp.ParamList[paramList.Current] as IBMSPParamObject;
                ParamListBox.AddToTheListBox(CurrentParam, CurrentParam.paramName);
            }
            ParamListBox.IgnoreSelectedIndexChanged = false;
            if (ParamListBox.NumberOfItemsInTheListBox > 0)
            {
                //This is the scanario involuving the second time changes are applied on a tab in Routine editor.
                if (null != selectedItem)
                {
                    // Reselects the saved item when there was one; otherwise the first entry is
                    // selected.
                    ParamListBox.m_IBMVSListBox.SelectedItem = selectedItem;
                }
                else
                {
                    ParamListBox.SelectedListBoxItemIndex = 0;
                }
            }
        }

        /// <summary>
        /// Converts data tables column object to IBMDB2Param object.
        /// </summary>
        public static DB2Param ConvertDataTblColMappingToDB2Param(DataMapColumnObject colMapObject, DB2Param param)
        {
            // ConvertDataTblColMappingToDB2Param creates a DB2Param when none is supplied and
            // returns the filled object in either case.
            if (param == null)
            {
                param = new DB2Param();
            }
            // The column's source name serves as both the parameter name and its source column.
            param.paramName = colMapObject.SourceName;
            // Uses a clone of the column's type, not the column's own type object, so editing the
            // parameter's type does not alter the mapping.
            param.m_db2Type = colMapObject.DType.Clone();
            param.IsNullable = colMapObject.Nullable;
            param.m_sourceColumn = colMapObject.SourceName;

            param.IsReadOnly = colMapObject.IsReadOnly;
            param.IsAutoIncrement = colMapObject.IsAutoIncrement;
            param.MaxLength = colMapObject.MaxLength;
            param.IsPrimaryKey = colMapObject.IsPrimaryKey;
            param.IsUniqueKey = colMapObject.IsUniqueKey;
            param.AutoIncrementSeed = colMapObject.AutoIncrementSeed;
            param.AutoIncrementStep = colMapObject.AutoIncrementStep;

            return param;
        }
	}
}
