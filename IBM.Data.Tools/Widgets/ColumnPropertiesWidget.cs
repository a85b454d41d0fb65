/*
 * Hosts one PropertyControlWidget that fills a single-cell table layout, and turns value edits
 * made in it into a refresh event for listeners outside this control. InitializeComponent builds
 * the layout and wires ColumnProperty's events to local handlers, most of which are empty. When a
 * selected item's value changes, the handler calls OnRefreshGrid, which raises
 * OnRefreshGridHandler. Accesselize copies the base TitleCaption onto the property control's
 * accessibility text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using IBM.Data.Tools.GUI.Designers;
namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    ///  This class provides main user interface for the Column Properties Widget
    /// </summary>
    public class ColumnPropertiesWidget : IBMVSWidgetManager
    {
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public PropertyControlWidget ColumnProperty;
        private System.ComponentModel.IContainer components;

        public delegate void RefreshGridEventHandler(object sender, EventArgs e);

        /// <summary>
        /// Raised only through OnRefreshGrid; subscribers always receive this widget as sender, not
        /// the object that started the change.
        /// </summary>
        public event RefreshGridEventHandler OnRefreshGridHandler;

        /// <summary>
        /// The constructor of ColumnPropertiesWidget
        /// </summary>
        public ColumnPropertiesWidget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructs the children of this UI manager
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="xPath"></param>
        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
        }

        /// <summary>
        /// Constructs the Master DOM model for this UI manager
        /// </summary>
        /// <param name="xPath"></param>
        protected override void InitializeTheMasterDomModel(string xPath)
        {
        }


        /// <summary>
        /// Handle the proper disposition of this window
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not on the finalizer
            // path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ColumnProperty = new IBM.Data.Tools.Widgets.PropertyControlWidget();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
            this.tableLayoutPanel1.Controls.Add(this.ColumnProperty, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(334, 290);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ColumnProperty
            // 
            this.ColumnProperty.CodeGenerator = null;
            this.ColumnProperty.DataConnectionXML = null;
            this.ColumnProperty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ColumnProperty.ExpandInitially = false;
            this.ColumnProperty.IncludeConnectionXML = true;
            this.ColumnProperty.Location = new System.Drawing.Point(3, 3);
            this.ColumnProperty.MasterModelDOM = null;
            this.ColumnProperty.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.ColumnProperty.ModelDOMXpath = null;
            this.ColumnProperty.Name = "ColumnProperty";
            this.ColumnProperty.OriginalMasterModelDOM = null;
            this.ColumnProperty.PropertyClass = null;
            this.ColumnProperty.Sectionlize = true;
            this.ColumnProperty.Size = new System.Drawing.Size(328, 284);
            this.ColumnProperty.TabIndex = 1;
            this.ColumnProperty.UIManager = null;
            this.ColumnProperty.Value = null;
            this.ColumnProperty.XMLManagerRootTagName = "PROPERTIES";
            this.ColumnProperty.SelectedObjectChanged += new IBM.Data.Tools.Widgets.PropertyControlWidget.SelectObjectEventHandler(this.ColumnProperty_SelectedObjectChanged);
            this.ColumnProperty.SelectedItemChanged += new IBM.Data.Tools.Widgets.PropertyControlWidget.SelectIemEventHandler(this.ColumnProperty_SelectedItemChanged);
            this.ColumnProperty.Click += new System.EventHandler(this.ColumnProperty_Click);
            this.ColumnProperty.Load += new System.EventHandler(this.columnProperty_Load);
            this.ColumnProperty.Leave += new System.EventHandler(this.ColumnProperty_Leave);
            this.ColumnProperty.SelectedItemValueChanged += new IBM.Data.Tools.Widgets.PropertyControlWidget.SelectValueEventHandler(this.ColumnProperty_SelectedItemValueChanged);
            // 
            // ColumnPropertiesWidget
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ColumnPropertiesWidget";
            this.Size = new System.Drawing.Size(334, 290);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void columnProperty_Load(object sender, EventArgs e)
        {
        }

        private void ColumnProperty_Click(object sender, EventArgs e)
        {
        }

        public void OnRefreshGrid(object sender, System.EventArgs e)
        {
            // With no subscriber the call does nothing, which avoids a NullReferenceException from
            // invoking a null delegate.
            if (OnRefreshGridHandler != null)
                OnRefreshGridHandler(this, e);
        }

        private void ColumnProperty_SelectedItemChanged(object sender, EventArgs e)
        {
        }

        private void ColumnProperty_SelectedItemValueChanged(object sender, EventArgs e)
        {
            // The only ColumnProperty event whose handler has a body, so only value edits trigger
            // a refresh.
            OnRefreshGrid(this, e);
        }


        private void ColumnProperty_SelectedObjectChanged(object sender, EventArgs e)
        {
        }

        public override void ToXML()
        {
            XmlDocument model = this.MasterModelDOM;
        }

        public override void FromXML()
        {
        }

        private void ColumnProperty_Leave(object sender, System.EventArgs e)
        {
        }


        public override void Accesselize()
        {
            // The same TitleCaption serves as both name and description.
            this.ColumnProperty.AccessibleName = TitleCaption;
            this.ColumnProperty.AccessibleDescription = TitleCaption;
        }


    }
}
