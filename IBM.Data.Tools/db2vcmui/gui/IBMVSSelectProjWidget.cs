/*
 * A user control with a label and a drop-down list of open projects of one kind, CLR or web
 * service, chosen by projType. The list is rebuilt from Utilities when the type is set through
 * ProjectType, when the widget framework initialises the children, and each time the drop-down
 * opens. The chosen name is the combo box Text. It is written to and read back from a
 * USERSELECTION_FILE element, shown on the summary page, and checked as non-blank by Validation.
 * Index changes are forwarded to OnDB2ProjectSelectionChanged subscribers.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using System.Xml;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcmui.nongui;
using IBM.Data.Tools.GUI.Designers;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Data;
using System.ComponentModel;


namespace IBM.Data.Tools.db2vcmui.gui
{
	using IBM.Data.Tools.db2vcmui.nongui.utilities;
	public class IBMVSSelectProjWidget : IBMVSBaseUIWidget
	{
		private System.Windows.Forms.Label projSelection;
		/// <summary>
		/// Public, so other widgets can read or drive the combo box directly.
		/// </summary>
		public System.Windows.Forms.ComboBox existingProjSelection;
		
		private const string projectExtension = "db2p";				
		private System.ComponentModel.Container components = null;		
		/// <summary>
		/// Holds the EnvDTE.Project objects from the last refill; getSelectedProjectInfo searches
		/// it by name, and a null CLR lookup leaves it null.
		/// </summary>
		private	ArrayList                      projs;

		
		public	enum TypeOfProject
		{
			CLRProject = 0,
			WSProject = 1
		}

		public delegate void DB2ProjectSelectionChangedDelegate (Object sender,string projectName);
		public event DB2ProjectSelectionChangedDelegate OnDB2ProjectSelectionChanged;

		/// <summary>
		/// Public field. Assigning it directly, or through SetTheProjectType, does not rebuild the
		/// list or relabel, unlike the ProjectType setter.
		/// </summary>
		public TypeOfProject projType; // CLR or WS Project

		public TypeOfProject ProjectType
		{
			get { return this.projType; }
			set 
			{
				this.projType = value;
				// After the type changes, the list is cleared and refilled, its first entry is
				// selected and the label text is reloaded for the new type.
				this.InitializeTheChildren();
			}
		} 

		public IBMVSSelectProjWidget() 
		{			
			InitializeComponent();		
		}
		public IBMVSSelectProjWidget(TypeOfProject ProjType) 
		{			
			InitializeComponent();		
			// The list stays empty until one of the initializers runs.
			this.projType = ProjType; 
		}
		
		#region General and Misc functions follow...

		/// <summary>
		/// Call this function when you do not have a backing Widget as parent
		/// for this widget.
		/// </summary>
		/// <param name="parent"></param>
		public void NonWidgetCallerInitializer(System.Windows.Forms.Control parent)
		{
			// Fills the list and selects the first entry, but does not call NLSize, so the label
			// keeps its resource text.
			this._childInitializer();
		}

		protected override void InitializeTheChildren(IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager manager, string rootXML) 
		{
			this.existingProjSelection.Items.Clear();
			this._childInitializer();
			this.NLSize();
		}
		private void InitializeTheChildren()
		{
			this.existingProjSelection.Items.Clear();
			this._childInitializer();
			this.NLSize();
		}

		private void _childInitializer()
		{
			populateTheProjectComboBox();
			// The guard is needed because setting SelectedIndex to 0 on an empty ComboBox throws
			// ArgumentOutOfRangeException.
			if (this.existingProjSelection.Items.Count != 0)
				this.existingProjSelection.SelectedIndex = 0;
		}

		public void SetTheProjectType(IBMVSSelectProjWidget.TypeOfProject ProjType)
		{
			// Only stores the type; call ProjectType instead when the list and label should
			// follow.
			this.projType = ProjType;
		}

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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IBMVSSelectProjWidget));
            this.existingProjSelection = new System.Windows.Forms.ComboBox();
            this.projSelection = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // existingProjSelection
            // 
            this.existingProjSelection.AccessibleDescription = resources.GetString("existingProjSelection.AccessibleDescription");
            this.existingProjSelection.AccessibleName = resources.GetString("existingProjSelection.AccessibleName");
            this.existingProjSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("existingProjSelection.Anchor")));
            this.existingProjSelection.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("existingProjSelection.BackgroundImage")));
            this.existingProjSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("existingProjSelection.Dock")));
            this.existingProjSelection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.existingProjSelection.Enabled = ((bool)(resources.GetObject("existingProjSelection.Enabled")));
            this.existingProjSelection.Font = ((System.Drawing.Font)(resources.GetObject("existingProjSelection.Font")));
            this.existingProjSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("existingProjSelection.ImeMode")));
            this.existingProjSelection.IntegralHeight = ((bool)(resources.GetObject("existingProjSelection.IntegralHeight")));
            this.existingProjSelection.ItemHeight = ((int)(resources.GetObject("existingProjSelection.ItemHeight")));
            this.existingProjSelection.Location = ((System.Drawing.Point)(resources.GetObject("existingProjSelection.Location")));
            this.existingProjSelection.MaxDropDownItems = ((int)(resources.GetObject("existingProjSelection.MaxDropDownItems")));
            this.existingProjSelection.MaxLength = ((int)(resources.GetObject("existingProjSelection.MaxLength")));
            this.existingProjSelection.Name = "existingProjSelection";
            this.existingProjSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("existingProjSelection.RightToLeft")));
            this.existingProjSelection.Size = ((System.Drawing.Size)(resources.GetObject("existingProjSelection.Size")));
            this.existingProjSelection.TabIndex = ((int)(resources.GetObject("existingProjSelection.TabIndex")));
            this.existingProjSelection.Text = resources.GetString("existingProjSelection.Text");
            this.existingProjSelection.Visible = ((bool)(resources.GetObject("existingProjSelection.Visible")));
            this.existingProjSelection.DropDown += new System.EventHandler(this.projectSelection_dropdown);
            this.existingProjSelection.SelectedIndexChanged += new System.EventHandler(this.existingProjSelection_SelectedIndexChanged);
            // 
            // projSelection
            // 
            this.projSelection.AccessibleDescription = resources.GetString("projSelection.AccessibleDescription");
            this.projSelection.AccessibleName = resources.GetString("projSelection.AccessibleName");
            this.projSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("projSelection.Anchor")));
            this.projSelection.AutoSize = ((bool)(resources.GetObject("projSelection.AutoSize")));
            this.projSelection.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("projSelection.Dock")));
            this.projSelection.Enabled = ((bool)(resources.GetObject("projSelection.Enabled")));
            this.projSelection.Font = ((System.Drawing.Font)(resources.GetObject("projSelection.Font")));
            this.projSelection.Image = ((System.Drawing.Image)(resources.GetObject("projSelection.Image")));
            this.projSelection.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("projSelection.ImageAlign")));
            this.projSelection.ImageIndex = ((int)(resources.GetObject("projSelection.ImageIndex")));
            this.projSelection.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("projSelection.ImeMode")));
            this.projSelection.Location = ((System.Drawing.Point)(resources.GetObject("projSelection.Location")));
            this.projSelection.Name = "projSelection";
            this.projSelection.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("projSelection.RightToLeft")));
            this.projSelection.Size = ((System.Drawing.Size)(resources.GetObject("projSelection.Size")));
            this.projSelection.TabIndex = ((int)(resources.GetObject("projSelection.TabIndex")));
            this.projSelection.Text = resources.GetString("projSelection.Text");
            this.projSelection.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("projSelection.TextAlign")));
            this.projSelection.Visible = ((bool)(resources.GetObject("projSelection.Visible")));
            // 
            // IBMVSSelectProjWidget
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.projSelection);
            this.Controls.Add(this.existingProjSelection);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "IBMVSSelectProjWidget";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.ResumeLayout(false);

		}
		#endregion
		
		public string GetDB2ProjectName()
		{
			// Returns the combo text, which is empty when nothing is selected.
			return this.existingProjSelection.Text;
		}
		public void SetDB2ProjectName(string projName)
		{
			// Blank names are ignored, and so are names not in the list, because a DropDownList
			// combo only shows listed items. For example, "Proj2" against items {"Proj1"} leaves
			// the selection unchanged.
			if ((projName == null) || (projName.Trim().Length == 0)) return;
			if (this.existingProjSelection.Items.Contains(projName))
				this.existingProjSelection.Text = projName;
		}
		private void populateTheProjectComboBox()
		{
			// We populate the "project list combo box", that
			// lists in the open projects, only when it is 
			// either of the given projects (CLR or Web services).
			string errorMsg = null;			
			// The current text is saved before the list is cleared, so it can be reselected after
			// the refill.
			string XMLNamesOfReferenceAssemblies = this.existingProjSelection.Text;
			if (projType.Equals(TypeOfProject.CLRProject))
			{
				// We need the list of CLR projects
				this.projs = Utilities.GetTheListOfCLRProjects(out errorMsg);
            }
			else
			{
				// We need the list of WebService projects
				if (Utilities.GetTheListOfWebServiceProjects(out this.projs,out errorMsg) == false)
					return;
			}
			// With no list, the existing combo items stay as they were.
			if (this.projs == null) return;		

			this.existingProjSelection.Items.Clear();
			System.Collections.IEnumerator myEnumerator = this.projs.GetEnumerator();		

			string sPrjPath;
			string sPrjName;
			// Only project names are listed, so two projects with the same name show twice and
			// name lookups match the first one.
			foreach(EnvDTE.Project prj in this.projs)
			{
				sPrjPath = prj.FullName;
				sPrjName = prj.Name;
				existingProjSelection.Items.Add(sPrjName);
			}			
			this.SetDB2ProjectName(XMLNamesOfReferenceAssemblies);
		}
		/// <summary>
		/// Walks projs and compares each Name with the combo text. On a match it returns true with
		/// all three outs set. With no match, the name and full name hold the last project visited
		/// and selectedProject stays null. Any exception is swallowed and false is returned.
		/// </summary>
		public bool getSelectedProjectInfo(out string selectedProjectName,
			out string selectedProjectFullName, out EnvDTE.Project selectedProject)
		{		
			selectedProjectName = null;
			selectedProjectFullName = null;
			selectedProject = null;
			try
			{
				if ((this.projs != null) && (this.projs.Count > 0))
				{
					System.Collections.IEnumerator iter = this.projs.GetEnumerator();
					EnvDTE.Project proj=null;
					while(iter.MoveNext())
					{
						proj = (EnvDTE.Project)iter.Current;
						selectedProjectFullName = proj.FullName;
						selectedProjectName = proj.Name;
						// The two-argument string.Compare is culture-sensitive and case-sensitive.
						if (string.Compare(proj.Name, this.existingProjSelection.Text) == 0)
						{
							selectedProject = proj;
							return true;
						}
					}
					
				}
			}
			catch
			{
			}			
			return false;
		}
	
		private void setExistingProjSelectionTextBox(string existingProjectFileName)
		{
			// A name not yet listed is added before Text is set, since a DropDownList combo can
			// only show listed items.
			if (this.existingProjSelection.Items.Contains(existingProjectFileName))
			{
				this.existingProjSelection.Text = existingProjectFileName;
			}
			else
			{
				this.existingProjSelection.Items.Add (existingProjectFileName);
				this.existingProjSelection.Text = existingProjectFileName;
				
			}
		}
		#endregion General and Misc functions follow...

		#region Involving the GUI

		protected override void InitializeTheMasterDomModel(string widgetsXMLPath)
		{
			XmlNode pNode = GetXMLNodeAbsolute();
			// Nothing is added when the widget's own node is absent from the master DOM.
			if (pNode == null) return;

			// create and append a node
			this.CreateAndAppendNode("USERSELECTION_FILE", null);
		}
		/// <summary>
		/// The label depends on projType, which is why both InitializeTheChildren paths call this
		/// after refilling.
		/// </summary>
		public override void NLSize()
		{
			// if this is for CLR Project selection, then go with GENERATE_DATASET_SELECTPROJ_CLR
			// else go with GENERATE_DATASET_SELECTPROJ_WEBSERVICES
			if (projType.Equals(TypeOfProject.CLRProject) == true)
			{
				// CLR Proj Selection
				this.projSelection.Text = CNLS.loadString("GENERATE_DATASET_SELECTPROJ_CLR");
			}
			else
			{
				// WebServices Proj Selection
				this.projSelection.Text = CNLS.loadString("GENERATE_DATASET_SELECTPROJ_WEBSERVICES");
			}	
			this.existingProjSelection.AccessibleRole = AccessibleRole.ComboBox;
		}
		
		/// <summary>
		/// Writes the selected project name into the given XmlTextWriter
		/// </summary>
		/// <param name="writer"></param>
		public override void WriteXML(XmlTextWriter writer)
		{
			writer.WriteElementString("USERSELECTION_FILE", GetDB2ProjectName());
		}

		public override void ReadXML(XmlNode root)
		{
			if (root == null) return;
			// Goes through SetDB2ProjectName, so the stored name is only reselected if the list
			// already contains it; populate the list first.
			this.SetDB2ProjectName(Utilities.GetChildNodeToString(root, "USERSELECTION_FILE"));
		}
		#region Involving the Widget Core Model

		public override void ToXML()
		{
			if (this.UIManager == null) return;
			XmlDocument masterDOM = this.UIManager.MasterModelDOM;
			if (masterDOM == null) return;

			// Skipped when there is no UI manager or master DOM, so the value is not saved then.
			SetXmlNodeValueRelative("USERSELECTION_FILE", GetDB2ProjectName());
		}

		public override void FromXML()
		{
			XmlNode widgetNode = GetXMLNodeAbsolute();
			if (this.UIManager == null) return;
			if (widgetNode == null) return;			
			
			// Like ReadXML, this only reselects the name if it is already listed.
			this.SetDB2ProjectName(Utilities.GetChildNodeToString(widgetNode, "USERSELECTION_FILE"));
		}
		#endregion Involving the Widget Core Model
		#region Involving the Summary Page
		public override void UpdateSummary(IBMVSWidgetCore summaryWidget)
		{
			IBMVSSummaryPageWidget mySummaryWidget = summaryWidget as IBMVSSummaryPageWidget;
			if (mySummaryWidget == null) return;

			mySummaryWidget.PopulateTheListView(CNLS.loadString("USER_SELECTED_FILE"), this.GetDB2ProjectName());
		}
		#endregion Involving the Summary Page

		#region Involving the Validation Stuff
		public override bool Validation()
		{
			// Only checks that the name is not blank. On failure it shows a message box as well as
			// returning false.
			return validateTheProjectName(this.existingProjSelection.Text);
		}
		private bool validateTheProjectName(string text)
		{
			if ((text == null) || (text.Trim().Length == 0))
			{
				MessageBox.Show(CNLS.loadString("DB2PROJ_FILENAME_NOTENTERED"),
					CNLS.loadString("DB2PROJ_FILENAME_NOTENTERED_CAPTION"));
				return false;
			}
			return true;
		}
		#endregion Involving the Validation Stuff		
		#endregion Involving the GUI
		#region Event Handlers

		private void projectSelection_dropdown(object sender, EventArgs e)
		{
			// Refilling on every open lets projects opened after construction appear, while
			// keeping the current name if it is still listed.
			this.populateTheProjectComboBox();
		}

		private void existingProjSelection_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fires on every index change, including the SelectedIndex = 0 set during
			// initialisation.
			if (this.OnDB2ProjectSelectionChanged != null) 
				this.OnDB2ProjectSelectionChanged(this,this.existingProjSelection.Text);					
		}
		#endregion Event Handlers
	}
}
