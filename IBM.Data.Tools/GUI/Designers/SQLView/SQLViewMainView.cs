/*
 * Hosts the designer page for a database view. It holds four sections: a header for name, schema
 * and comment, a check-option selector, a SQL editor and a result grid. FromObject copies a View
 * object into these widgets and picks a default query by platform when the view has no SQL;
 * ToObject writes the widget values back onto a View. InitializeTheChildren sets up the widgets,
 * takes the connection from UserData[1] and registers the activate and deactivate handlers.
 * PostInitialize fills the schema list and assigns section hot keys. Grid columns typed as XML get
 * a cell button that shows the cell's XML in a WebForm placed under the cell. The editor's query
 * builder button opens a Query Designer document and copies its text back into the editor when
 * that document closes.
 */
namespace IBM.Data.Tools.GUI.Designers.SQLView
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Collections;

	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection ;

	using IBM.Data.Tools.Provider.Common ;

	using IBM.Data.Tools;
	using IBM.Data.Tools.Common;
	using IBM.Data.Tools.Widgets;
	using IBM.Data.Tools.Utilities;
	using IBM.Data.Tools.BravoZa;
	using IBM.Data.Tools.Utilities.Common;
	using IBM.Data.Tools.GUI.Designers.DataView;
	using C1.Win.C1FlexGrid;
	using System.Data.SqlClient;
	using System.IO;
	using EnvDTE;
	using IBM.Data.Tools.GUI.Designers.QBuilderHandle;
	using System.Text.RegularExpressions;
	using System.Xml;
	/// <summary>
	/// Summary description for SQLViewMainView.
	/// </summary>
	[System.Reflection.ObfuscationAttribute(Feature = "renaming", Exclude = true, ApplyToMembers = false)]
	public partial class SQLViewMainView: IBMVSDesignerView
	{
		/// <summary>
		/// Set only by FromObject from the connection's feature list. When true, PostInitialize
		/// removes the check-option section and FromObject disables it along with the comment
		/// field. It stays false until FromObject runs.
		/// </summary>
		private bool informixSupported = false  ;
		private ObjectNameWidget viewObjectHeaderName1;

		public delegate void ButtonClickedEventHandler(object sender, EventArgs e);

		private DB2ViewCheckOptions dB2ViewCheckOptions1;
		public VSSQLEditor ibmvssqlEditor1;

		/// <summary>
		/// Filled by Win32Window.HwndGet when the query builder opens, read by
		/// DocumentEvents_DocumentClosing, then reset to zero.
		/// </summary>
		public int validHandle = 0;

		IBM.Data.Tools.BravoZa.View oldView = null;

		private IBM.Data.Tools.Widgets.GridControlWidget gridControlWidget1;
		private EnvDTE.Document xd;
		/// <summary>
		/// Held in a field because EnvDTE event objects can stop raising events once their last
		/// reference is dropped.
		/// </summary>
		private EnvDTE.DocumentEvents _documentEvents;
		/// <summary>
		/// The visualizer window currently shown. cellButtonClick closes it before opening another,
		/// so this field tracks at most one.
		/// </summary>
		private WebForm fweb;

        /// <summary>
        /// Path.GetTempPath ends with a directory separator, so callers append a file name
        /// directly.
        /// </summary>
        public static string GetTempDir()
        {
            return Path.GetTempPath();
        }

		/// <summary>
		/// Set to ALTER at the end of FromObject's try block. It remains CREATE only if loading
		/// throws before that point.
		/// </summary>
		public IBMVSCodeGenerator.CodeGeneratorMode originalMode=IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
		/// <summary>
		/// Cached in PostInitialize from the parent connection; empty until then.
		/// </summary>
		private string connXML = "";

		public SQLViewMainView()
		{// This call is required by the Windows.Forms Designer.

			// Startup

			InitializeComponent();


			// InitializeTheChildren calls Init again with the same property once the designer has
			// supplied its connection data.
			this.ibmvssqlEditor1.Init(DataConnectionXML) ;

			ibmvssqlEditor1.ExpandInitially = true ;
			gridControlWidget1.ExpandInitially = false;


			// The grid starts read-only; OnGridEnterCell later makes it editable so the XML
			// column's cell button can be clicked.
			this.gridControlWidget1.ReadOnly = true ;
			this.gridControlWidget1.RecordIndicator = true;
			this.gridControlWidget1.Grid.ShowCursor = true;
			this.gridControlWidget1.Grid.ExtendLastCol =false;
			this.gridControlWidget1.AllowColAutoSize = false;

			// Together these two handlers make up the XML visualizer. EnterCell adds the button to
			// XML-typed columns, and CellButtonClick opens the viewer.
			this.gridControlWidget1.Grid.EnterCell +=new EventHandler( OnGridEnterCell );
			this.gridControlWidget1.Grid.CellButtonClick +=new RowColEventHandler(cellButtonClick);
		}


		/// <summary>
		/// Places a WebForm so its right edge lines up with the current cell's right edge and its
		/// top with the cell's bottom. For example, a cell whose screen rectangle has Right 500 and
		/// Bottom 300 and a form 400 wide gives Location (100, 300). Forms of any other type are
		/// ignored, and errors are reported in a message box.
		/// </summary>
		public void LaunchVisualizer(Form frm)
		{
			try
			{
				System.Drawing.Rectangle cellRect;
				cellRect = this.gridControlWidget1.Grid.GetCellRect( this.gridControlWidget1.Grid.Row, this.gridControlWidget1.Grid.Col, true );
				// GetCellRect returns client coordinates, but a manually positioned top-level form
				// needs screen coordinates.
				cellRect = this.gridControlWidget1.Grid.RectangleToScreen(cellRect);

				fweb = frm as WebForm;
				if(fweb!=null)
				{
					fweb.StartPosition = FormStartPosition.Manual;
					fweb.Location = new System.Drawing.Point(cellRect.Right-fweb.Width, cellRect.Bottom);
					fweb.Show(this);
					// This clears only the local parameter; the form stays reachable through fweb.
					frm = null;
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message, "Script View");
			}

		}

		/// <summary>
		/// Builds an XML document from the current grid cell. On any failure it returns an empty
		/// document rather than null.
		/// </summary>
		private System.Xml.XmlDocument getVisualizer()
		{
			System.Xml.XmlDocument sourceDoc;

			sourceDoc = new System.Xml.XmlDocument();
			try
			{
				DataTable dt;
				string xmlString;
				string defaultXMLData;

				dt = this.gridControlWidget1.Grid.DataSource as DataTable;
				// Grid.Row and Grid.Col count the fixed header row and the record indicator
				// column, hence the -1 when indexing the DataTable. A non-string cell gives null
				// here.
				xmlString = dt.Rows[this.gridControlWidget1.Grid.Row-1][this.gridControlWidget1.Grid.Col-1] as string;

				defaultXMLData = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";

				// Drops the tested three-character prefix when present. A null value or one
				// shorter than three characters throws, and the catch turns that into an empty
				// document.
				if(xmlString.Substring(0,3)=="\x3F\x3F\x3F")
				{
					xmlString = xmlString.Substring(3, (xmlString.Length - 3));
				}

				// Adds the UTF-8 declaration only when no declaration appears anywhere in the
				// text.
				if(xmlString.IndexOf("<?xml version=")<0)
				{
					xmlString = (defaultXMLData + xmlString);
				}

				sourceDoc.PreserveWhitespace = true;
				// With no resolver, LoadXml fetches no external DTDs or entities.
				sourceDoc.XmlResolver = null;
				sourceDoc.LoadXml(xmlString);
			}
			catch
			{
				// The empty document returned here has empty InnerXml, which cellButtonClick
				// treats as nothing to show.
				return sourceDoc;
			}

			return sourceDoc;
		}

		/// <summary>
		/// Closes any open visualizer, then loads the current cell's XML. It writes the document to
		/// a fixed file name in the temp folder, overwriting the previous one on each click. The
		/// WebForm navigates to that file and is positioned under the cell.
		/// </summary>
		private void cellButtonClick(object sender, RowColEventArgs e)
		{
			if (fweb != null)
			{
				fweb.Close();
			}
			fweb=null;
			System.Xml.XmlDocument sourceDoc = getVisualizer();
			if ((sourceDoc == null) || (sourceDoc.InnerXml.Length == 0))
			{
				return;
			}
			fweb = new WebForm();
			fweb.SourceDocument = sourceDoc;
			sourceDoc.Save(GetTempDir() + "vsnetout.xml");
			fweb.NavigateTo(GetTempDir() + "vsnetout.xml");
			this.LaunchVisualizer(fweb);

		}

		/// <summary>
		/// On every cell entry the widget becomes editable. A column gets the "..." combo list only
		/// when its DataColumn carries an "xmldatatype" extended property, and in C1FlexGrid that
		/// list shows an ellipsis button which raises CellButtonClick. Exceptions are ignored so
		/// cell navigation never fails.
		/// </summary>
		public virtual void OnGridEnterCell(object sender, EventArgs e)
		{
			try
			{
				this.gridControlWidget1.ReadOnly = false;
				this.gridControlWidget1.Grid.AllowEditing=true;
				if(this.gridControlWidget1.DataSource==null) return;
				if(this.gridControlWidget1.Grid.DataSource == null) return;//For schema tree browsing
				// Col-1 maps the grid column, which counts the indicator column, onto the
				// DataTable column.
				if(this.gridControlWidget1.DataSource.Columns[this.gridControlWidget1.Col-1].ExtendedProperties["xmldatatype"] != null)
				{
					this.gridControlWidget1.Grid.Cols[this.gridControlWidget1.Col].AllowEditing =true;
					this.gridControlWidget1.Grid.Cols[this.gridControlWidget1.Col].ComboList ="...";
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// This method is called by the SECTION_add_widget.sh script, during the distinct
		/// creation of customized design-time UI.
		/// Do not remove or change the following token keys during maintenance:
		///     ###IBM_VS_WIDGET_DEFINITIONS_FOLLOW###, ###IBM_VS_WIDGET_DEFINITIONS_END###
		/// </summary>
		///
		/// This function should contain the designer UI code which is generated by the beautification script
		///

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SQLViewMainView));
			this.viewObjectHeaderName1 = new ObjectNameWidget();
			this.dB2ViewCheckOptions1 = new DB2ViewCheckOptions();
			this.ibmvssqlEditor1 = new VSSQLEditor();
			this.gridControlWidget1 = new IBM.Data.Tools.Widgets.GridControlWidget();

			this.SuspendLayout();
			this.viewObjectHeaderName1.AutoScroll = true;
			this.viewObjectHeaderName1.AutoSize = true;
			this.viewObjectHeaderName1.CodeGenerator = null;
			this.viewObjectHeaderName1.CollapseExpandButton = null;
			this.viewObjectHeaderName1.DataConnectionXML = null;
			this.viewObjectHeaderName1.ExpandInitially = true;
			this.viewObjectHeaderName1.IncludeConnectionXML = true;
			this.viewObjectHeaderName1.Location = new System.Drawing.Point(15, 4);
			this.viewObjectHeaderName1.MasterModelDOM = null;
			this.viewObjectHeaderName1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.viewObjectHeaderName1.ModelDOMXpath = null;
			this.viewObjectHeaderName1.Name = "viewObjectHeaderName1";
			this.viewObjectHeaderName1.ObjectComment = "";
			this.viewObjectHeaderName1.ObjectComment_Label = "";
			this.viewObjectHeaderName1.ObjectName = "";
			this.viewObjectHeaderName1.ObjectName_Label = "";
			this.viewObjectHeaderName1.ObjectSchema = "";
			this.viewObjectHeaderName1.ObjectSchema_Label = "";
			this.viewObjectHeaderName1.ObjectTableSpace = "";
			this.viewObjectHeaderName1.ObjectTableSpace_Label = "";
			this.viewObjectHeaderName1.OriginalMasterModelDOM = null;
			this.viewObjectHeaderName1.Sectionlize = true;
			this.viewObjectHeaderName1.Size = new System.Drawing.Size(538, 117);
			this.viewObjectHeaderName1.TabIndex = 1;
			this.viewObjectHeaderName1.UIManager = null;
			this.viewObjectHeaderName1.Value = null;
			this.viewObjectHeaderName1.XMLManagerRootTagName = "OBJECT_NAME_WIDGET";
			this.dB2ViewCheckOptions1.CodeGenerator = null;
			this.dB2ViewCheckOptions1.CollapseExpandButton = null;
			this.dB2ViewCheckOptions1.ComboIndex = 0;
			this.dB2ViewCheckOptions1.ComboText = "None";
			this.dB2ViewCheckOptions1.DataConnectionXML = null;
			this.dB2ViewCheckOptions1.ExpandInitially = true;
			this.dB2ViewCheckOptions1.IncludeConnectionXML = true;
			this.dB2ViewCheckOptions1.Location = new System.Drawing.Point(133, 44);
			this.dB2ViewCheckOptions1.MasterModelDOM = null;
			this.dB2ViewCheckOptions1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.dB2ViewCheckOptions1.ModelDOMXpath = null;
			this.dB2ViewCheckOptions1.Name = "dB2ViewCheckOptions1";
			this.dB2ViewCheckOptions1.OriginalMasterModelDOM = null;
			this.dB2ViewCheckOptions1.Sectionlize = true;
			this.dB2ViewCheckOptions1.Size = new System.Drawing.Size(518, 30);
			this.dB2ViewCheckOptions1.TabIndex = 1;
			this.dB2ViewCheckOptions1.UIManager = null;
			this.dB2ViewCheckOptions1.Value = null;
			this.dB2ViewCheckOptions1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			this.ibmvssqlEditor1.CodeGenerator = null;
			this.ibmvssqlEditor1.CollapseExpandButton = null;
			this.ibmvssqlEditor1.Connection = null;
			this.ibmvssqlEditor1.DataConnectionXML = null;
			this.ibmvssqlEditor1.DesignerTitle = "";
			this.ibmvssqlEditor1.ExpandInitially = false;
			this.ibmvssqlEditor1.F1HelpKeyword = "";
			this.ibmvssqlEditor1.Hidden = false;
			this.ibmvssqlEditor1.IncludeConnectionXML = true;
			this.ibmvssqlEditor1.Location = new System.Drawing.Point(85, 118);
			this.ibmvssqlEditor1.MasterModelDOM = null;
			this.ibmvssqlEditor1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.ibmvssqlEditor1.ModelDOMXpath = null;
			this.ibmvssqlEditor1.Name = "ibmvssqlEditor1";
			this.ibmvssqlEditor1.OriginalMasterModelDOM = null;
			this.ibmvssqlEditor1.Sectionlize = true;
			this.ibmvssqlEditor1.Size = new System.Drawing.Size(516, 195);
			this.ibmvssqlEditor1.SQLAnalyzer = null;
			this.ibmvssqlEditor1.TabIndex = 2;
			this.ibmvssqlEditor1.Table = null;
			this.ibmvssqlEditor1.ToolbarActivateImage = null;
			this.ibmvssqlEditor1.UIManager = null;
			this.ibmvssqlEditor1.UseSections = true;
			this.ibmvssqlEditor1.Value = null;
			this.ibmvssqlEditor1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			this.ibmvssqlEditor1.ButtonClicked +=new VSSQLEditor.ButtonClickedEventHandler(this.ibmvssqlEditor1_ButtonClicked);
			this.gridControlWidget1.AccessibleDescription = "Data Grid";
			this.gridControlWidget1.AccessibleName = "Data Grid";
			this.gridControlWidget1.AllowAddNew = false;
			this.gridControlWidget1.AllowSorting = true;
			this.gridControlWidget1.CodeGenerator = null;
			this.gridControlWidget1.Col = -1;
			this.gridControlWidget1.CollapseExpandButton = null;
			this.gridControlWidget1.ColumnHeader = true;
			this.gridControlWidget1.CurrentValue = "";
			this.gridControlWidget1.DataConnectionXML = null;
			this.gridControlWidget1.ExpandInitially = true;
			this.gridControlWidget1.GridCaption = null;
			this.gridControlWidget1.GridContextMenu = null;
			this.gridControlWidget1.GridLine = true;
			this.gridControlWidget1.IncludeConnectionXML = true;
			this.gridControlWidget1.Location = new System.Drawing.Point(6, 151);
			this.gridControlWidget1.MasterModelDOM = null;
			this.gridControlWidget1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
			this.gridControlWidget1.ModelDOMXpath = null;
			this.gridControlWidget1.Name = "gridControlWidget1";
			this.gridControlWidget1.OriginalMasterModelDOM = null;
			this.gridControlWidget1.ReadOnly = true;
			this.gridControlWidget1.RecordIndicator = true;
			this.gridControlWidget1.Row = -1;
			this.gridControlWidget1.Rows = 1;
			this.gridControlWidget1.Sectionlize = true;
			this.gridControlWidget1.Size = new System.Drawing.Size(514, 189);
			this.gridControlWidget1.TabIndex = 3;
			this.gridControlWidget1.UIManager = null;
			this.gridControlWidget1.Value = null;
			this.gridControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
			this.Controls.Add(this.dB2ViewCheckOptions1);
			this.Controls.Add(this.viewObjectHeaderName1);
			this.Controls.Add(this.ibmvssqlEditor1);
			this.Controls.Add(this.gridControlWidget1);
			this.Name = "SQLViewMainView";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Override the protected method and set the accessible name and descriptions
		/// for the widgets present in the main design-time UI.
		/// </summary>

		public override void Accesselize()
		{
			// Restores tab order 0 to 3 in section order, since InitializeComponent gives both the
			// header and the check options TabIndex 1.
			this.gridControlWidget1.Accesselize();
			this.gridControlWidget1.Grid.AccessibleName = CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA");
			this.gridControlWidget1.Grid.AccessibleDescription = CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA");
			this.viewObjectHeaderName1.TabIndex =0;			
			this.dB2ViewCheckOptions1.TabIndex = 1;
			this.ibmvssqlEditor1.TabIndex = 2;
			this.gridControlWidget1.TabIndex = 3;
		}



		/// <summary>
		/// This method is invoked from the Initialize() method of the IBMVSDesignerView.cs class.
		/// Local Initialization only. No cross-dependency of other widgets.
		/// </summary>
		/// <param name="xPath">XPath of the master input XML supplied via the UserData member of IBMVSDesigner</param>
		///
		protected override void InitializeTheMasterDomModel (String xPath)
		{
			IBMVSDesigner designer = this.ParentDesigner;
		}


		/// <summary>
		/// This method is invoked from the Initialize() method of the IBMVSDesignerView.cs class.
		/// Success of this method's invocation will ensure a successful Data-Binding to all the child widgets and then Design-Time UI.
		/// The individual children should be assigned substantial XML tree based on the master xml document, populated from 
		/// the input user object and fed to the respective manager Initialize() methods.
		/// </summary>
		/// <param name="manager">Current widget (control which is derived from IBMVSWidgetCore)</param>
		/// <param name="xPath">Current XPath of this manager - always the master input xml XPath supplied via the UserData member of IBMVSDesigner</param>
		///
		protected override void InitializeTheChildren (IBMVSWidgetManager manager, String xPath)
		{
			IBMVSDesigner designer = this.ParentDesigner;
			// UserData is read as at least two entries: index 0 is the default view name used by
			// FromObject, and index 1 is the connection. A shorter array throws at the index 1
			// access below.
			object[] userData=designer.UserData;

			// Each widget is initialized with a null XPath before it receives connection XML.
			this.viewObjectHeaderName1.Initialize(this, null);
			this.ibmvssqlEditor1.Initialize(this, null);
			this.gridControlWidget1.Initialize(this, null);

			this.ibmvssqlEditor1.Init( this.DataConnectionXML );
			this.viewObjectHeaderName1.DataConnectionXML = DataConnectionXML;
			this.viewObjectHeaderName1.InitConnectionXml(DataConnectionXML);
			

			this.ibmvssqlEditor1.TitleCaption = CNLS.loadString( "COMMAND_SQL_CAPTION" );
			this.gridControlWidget1.TitleCaption = CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA");
			this.dB2ViewCheckOptions1.TitleCaption = CNLS.loadString("OBJNAME_WGT_VIEW_CHECKOPTION") ;

			// A value that is not a VSConnection becomes null here, leaving the editor without a
			// connection.
			VSConnection conn = userData[1] as VSConnection;
 
			this.ibmvssqlEditor1.Connection = conn;

			this.gridControlWidget1.Grid.ShowCursor = true;
			//      register event handlers
			this.OnActivateHandler += new IBM.Data.Tools.GUI.Designers.IBMVSDesignerCore.ActivateDesignerEventHandler ( this.SQLView_OnActivateHandler );
            this.OnDeActivateHandler += new IBM.Data.Tools.GUI.Designers.IBMVSDesignerCore.ActivateDesignerEventHandler(this.SQLView_OnDeActivateHandler);
			this.OnCloseHandler += new IBM.Data.Tools.GUI.Designers.IBMVSDesignerCore.CloseDesignerEventHandler(this.SQLView_OnCloseHandler);
            this.ToolbarActivateImage=DB2DesignerGraphics.GetSQLViewImage();
		}


		/// <summary>
		/// If there is any extra operation to be performed after the initialization, call it from this method.
		/// 
		/// Before code generation starts, this is the only method executed.
		/// Use it for doing any final initialization checks, or switching on appropriate generation mode
		/// which could override the mode set in Initialize().
		/// 
		/// </summary>
		///
	
		protected override void PostInitialize()
		{
			DataConn dataconn=null;
			// Fills the schema list from the input view's parent connection and caches that
			// connection's XML in connXML. Hot keys reuse the same NLS caption keys as the section
			// titles, so each key matches its section.
			SQLViewDesigner sqlview= this.ParentDesigner as SQLViewDesigner;
			if(sqlview!=null)
			{
				dataconn = (IBM.Data.Tools.BravoZa.DataConn)sqlview.InputObject.Parent;
				if(dataconn!=null)
				{
					this.ObjectHeader.txtObjectSchema.PopulateTheSchemaComboBox(dataconn.VsConnInst);
					if(dataconn.VsConnInst!=null)
					{
						this.connXML = dataconn.VsConnInst.GetXml();
					}
				}
				
			}
			this.AssignTheSectionHotKey(CNLS.loadString("OBJNAME_WGT_VIEW_CHECKOPTION"), this.dB2ViewCheckOptions1.CollapseExpandButton);
			this.AssignTheSectionHotKey(CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_RESULTDATA"), this.gridControlWidget1.CollapseExpandButton);
			this.AssignTheSectionHotKey(CNLS.loadString( "COMMAND_SQL_CAPTION" ), this.ibmvssqlEditor1.CollapseExpandButton);
			this.AssignTheSectionHotKey(CNLS.loadString("OBJNAME_WGT_VIEW_SECTION_TITLE"), this.viewObjectHeaderName1.CollapseExpandButton);
			this.F1HelpKeyword = "vs.ibmdb.dsgnr.view";
			// Uses the value FromObject left; it is still false if FromObject has not run.
			if(informixSupported) 
			{
				this.RemoveSection (this.dB2ViewCheckOptions1);
			}

		}




		/// <summary>
		/// NLSize() is used for nationalized strings. It will be called at startup or if the locale changes.
		/// </summary>
		///

		public override void NLSize()
		{
			IBMVSDesigner designer = this.ParentDesigner;
			// Title of the form.
			this.DesignerTitle = CNLS.loadString("SQLVIEW_VIEW_TITLE"); 
		}


		/// <summary>
		/// The editor text; the query builder button hands this text to the Query Designer.
		/// </summary>
		public string SQL
		{
			get
			{
				return this.ibmvssqlEditor1.Text;
			}
			set
			{
				this.ibmvssqlEditor1.Text = value;
			}
		}

		public ObjectNameWidget ObjectHeader
		{
			get
			{
				return this.viewObjectHeaderName1;
			}
		}

		private void ibmvssqlEditor1_Load(object sender, System.EventArgs e)
		{
		}

		public IBM.Data.Tools.BravoZa.View OldView
		{
			get
			{
				return oldView;
			}
			set
			{
				oldView = value;
			}
		}
		/// <summary>
		/// A blank view name falls back to UserData[0]. The query shown is the view's own SQL when
		/// it is non-blank. Otherwise the choice runs Informix first, then platform "OS390", then
		/// "AS400", then the default routine catalogue. For example, a view with empty SQL on an
		/// "AS400" connection without the Informix feature gets the QSYS2.SYSTABLES query. Any
		/// exception skips the rest of the try block silently.
		/// </summary>
		public override void FromObject (BravoZa.Core obj)
		{
			try
			{
				IBM.Data.Tools.BravoZa.View inputView = obj as IBM.Data.Tools.BravoZa.View;
				object[] userData = this.ParentDesigner.UserData;
				if(userData!=null)
				{
					if(inputView.Name==null || inputView.Name.Trim().Length==0)
					{
						inputView.Name = (string)userData[0];
					}
				}
				this.ObjectHeader.ObjectName = inputView.Name;
				this.ObjectHeader.ObjectComment = inputView.Comment;
				this.ObjectHeader.ObjectSchema = inputView.SchemaName;

				string sql ="" ;
				DataConn pDataConn = inputView.Parent as IBM.Data.Tools.BravoZa.DataConn;
				// When the parent or its connection is null the flag is left false and the default
				// query below does not depend on the platform.
				informixSupported = pDataConn != null && pDataConn.VsConnInst != null && pDataConn.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.INFORMIX_FUNCTIONS);
				if(inputView.SQL !=null && inputView.SQL.Trim().Length>0)
				{
					sql = inputView.SQL;
				}
				else if(informixSupported)
				{
					sql ="Select * From SYSTABLES";
				}
				else if(pDataConn != null && isDbPlatformZ(pDataConn))
				{
					sql ="Select NAME, SCHEMA, SPECIFICNAME from SYSIBM.SYSROUTINES";
				}
				else if(pDataConn != null && isDbPlatformAS(pDataConn))
				{
					sql ="Select * from QSYS2.SYSTABLES";
				}
				else
				{
					sql ="Select ROUTINENAME, ROUTINESCHEMA, LANGUAGE from SYSIBM.SYSROUTINES";
				}
				this.ibmvssqlEditor1.Text = sql;
				
				// The comparison ignores case, so "cascaded" maps to 1 and "LOCAL" to 2. Any other
				// value, including null, maps to 0. ToObject reverses this mapping.
				if(inputView.Checkoption != null && inputView.Checkoption.ToUpperInvariant().Equals( "CASCADED" ))
				{
					this.dB2ViewCheckOptions1.ComboIndex = 1;
				}
				else if(inputView.Checkoption != null && inputView.Checkoption.ToUpperInvariant().Equals( "LOCAL" ))
				{
					this.dB2ViewCheckOptions1.ComboIndex = 2;
				}
				else
				{
					this.dB2ViewCheckOptions1.ComboIndex = 0;				
				}
               
				this.ObjectHeader.ObjectSchema = inputView.SchemaName;

				// In ALTER mode both branches disable the schema field, the check options, the
				// editor and the toolbar. The name field stays editable only when the provider
				// supports VIEW_OPERATIONS.
				if(this.ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
				{
					if(!this.isControlsAndToolbarEnable())
					{
						this.viewObjectHeaderName1.ObjectNameControl.Enabled = false;
						this.viewObjectHeaderName1.ObjectSchemaControl.Enabled= false;
						this.dB2ViewCheckOptions1.Enabled = false;
						this.ibmvssqlEditor1.DisbaleControls();
						this.EnableToolbars(false);
					}
					else
					{
						this.viewObjectHeaderName1.ObjectSchemaControl.Enabled = false;
						this.dB2ViewCheckOptions1.Enabled = false;
						this.ibmvssqlEditor1.DisbaleControls();
						this.EnableToolbars(false);
					}			
				}
				this.originalMode =IBMVSCodeGenerator.CodeGeneratorMode.ALTER;
			}
			catch(System.Exception)
			{
			}
			// This runs even when the try block threw, using whatever value informixSupported had
			// reached.
			if(informixSupported) 
			{
				this.dB2ViewCheckOptions1.Enabled = false;
				this.ObjectHeader.txtObjectComment.Enabled = false;
			}
		}

		/// <summary>
		/// Uses an exact, case-sensitive comparison; a null DbPlatformName throws.
		/// </summary>
		private bool isDbPlatformAS(DataConn dc)
		{
			string dbPlatform = dc.DbPlatformName;
			if(dbPlatform.Equals("AS400"))
			{
				return true;
			} 
			return false;
		}

		private bool isDbPlatformZ(DataConn dc)
		{
			string dbPlatform = dc.DbPlatformName;
			if(dbPlatform.Equals("OS390"))
			{
				return true;
			} 
			return false;
		}
	

		/// <summary>
		/// Parses the server version into major and minor numbers with UIUtilities. Returns true
		/// only for platform "OS390" with major version 8.
		/// </summary>
		private bool isDbPlatformZ8(DataConn dc)
		{
			string svrVersion = dc.ServerVersion;
			int majorVersion=0;
			int minorVersion=0;
			UIUtilities.getDBMajorMinorVersion(svrVersion, out majorVersion, out minorVersion);
			if(isDbPlatformZ(dc) && majorVersion==8)
			{
				return true;
			} 
			return false;
		}
		
		
		/// <summary>
		/// Applies the same field disabling as FromObject's ALTER branch, without touching the
		/// toolbar.
		/// </summary>
		public void EnableFields()
		{
			if(!this.isControlsAndToolbarEnable())
			{
				this.viewObjectHeaderName1.ObjectNameControl.Enabled = false;
				this.viewObjectHeaderName1.ObjectSchemaControl.Enabled= false;
				this.dB2ViewCheckOptions1.Enabled = false;
				this.ibmvssqlEditor1.DisbaleControls();
			}
			else
			{
				this.viewObjectHeaderName1.ObjectSchemaControl.Enabled = false;
				this.dB2ViewCheckOptions1.Enabled = false;
				this.ibmvssqlEditor1.DisbaleControls();
			}	
		}

		//This method is used to overcome the following situation
		//DB2 LUW cann't add , modify , drop and disable Check Option
		//DB2 ZOS cann't add , modify , drop Check Option
		//DB2 AS400 cann't add , modify , drop Check Option
		
		private bool isControlsAndToolbarEnable()
		{
			// Outside ALTER mode this is always true. In ALTER mode it is false when the view's
			// parent is not a DataConn, and otherwise follows the VIEW_OPERATIONS feature.
			IBM.Data.Tools.BravoZa.View view = this.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.View;
			bool result=true;
			if(this.ParentDesigner.Mode == IBMVSCodeGenerator.CodeGeneratorMode.ALTER)
			{
				DataConn dc = view.Parent as IBM.Data.Tools.BravoZa.DataConn;
				if(dc==null)
				{
					return false;
				}
				VSView viewsFolder = dc.VsConnInst.ViewsFolderProvider;
				result = dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.VIEW_OPERATIONS);
				
			}
			
			return result;
		}
		
		/// <summary>
		/// Toolbar items are matched by their localized labels, so only Execute and Check Syntax
		/// are toggled.
		/// </summary>
		public void EnableToolbars(bool b) 
		{
			SQLViewDesigner sqlViewDesigner = this.ParentDesigner as SQLViewDesigner;
			ArrayList toolbarItemsList = sqlViewDesigner.ListOfToolBarItems;
			foreach(IBMVSDesignerToolBarItem item in toolbarItemsList)
			{
				if (item.ToolBarItemLabel.Equals(CNLS.loadString("BUTTON_EXECUTE"))) 
				{
					item.Enabled = b;
				}
				if (item.ToolBarItemLabel.Equals(CNLS.loadString("BUTTON_CHECK_SYNTAX"))) 
				{
					item.Enabled = b;
				}
			}
		}
		private RegexOptions getRegexOptions()
		{
			RegexOptions options = RegexOptions.None;

			//MULTILINE <-- we don't want to match substring
			options |= RegexOptions.IgnoreCase;
            return options;
		}

			
		/// <summary>
		/// Maps combo index 1, 2 and 0 to "Cascaded", "Local" and "None". Any other index leaves
		/// Checkoption unchanged. Exceptions are swallowed, so a non-View argument leaves the
		/// object untouched.
		/// </summary>
		public override void ToObject(IBM.Data.Tools.BravoZa.Core obj)
		{
			try
			{
				IBM.Data.Tools.BravoZa.View view = obj as IBM.Data.Tools.BravoZa.View;
				view.Name = this.ObjectHeader.ObjectName;
				view.SchemaName = this.ObjectHeader.ObjectSchema;
				view.Comment = this.ObjectHeader.ObjectComment;
				if(this.dB2ViewCheckOptions1.ComboIndex ==1)
				{
					view.Checkoption="Cascaded";
				}
				if(this.dB2ViewCheckOptions1.ComboIndex ==2)
				{
					view.Checkoption="Local";
				}
				if(this.dB2ViewCheckOptions1.ComboIndex ==0)
				{
					view.Checkoption = "None";
				}
                view.SQL = this.ibmvssqlEditor1.Text;
			}
			catch(System.Exception)
			{
			}
		}
		public void ExecuteSQL()
		{
			this.ibmvssqlEditor1.Execute();
			//Enable the Close Result button
			EventArgs e = new EventArgs();
			ibmvssqlEditor1_ButtonClicked(this,e);
			
		}
		public void CheckSyntax()
		{
			this.ibmvssqlEditor1.CheckSyntax();
		}
		
		/// <summary>
		/// The editor's query builder button: opens the Query Designer on the editor's SQL; when
		/// its document closes, DocumentEvents_DocumentClosing brings the SQL back.
		/// </summary>
		private void ibmvssqlEditor1_ButtonClicked(object sender, EventArgs e)
		{
			// Returns silently when there is no parent designer or DTE object.
			EnvDTE._DTE dte = this.ParentDesigner == null ? null : this.ParentDesigner.GetTheDTEObject();
			if (dte == null)
				return;
			// The new query document becomes the active document, which is captured next and
			// watched for closing.
			dte.ExecuteCommand("Data.NewQuery", "");
			this.xd = dte.ActiveDocument;
			if (this.xd == null)
				return;
			this._documentEvents = dte.Events.get_DocumentEvents(this.xd);
			this._documentEvents.DocumentClosing += new _dispDocumentEvents_DocumentClosingEventHandler(this.DocumentEvents_DocumentClosing);
			int mainWindow = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle.ToInt32();
			// Passes the document window caption, the IDE main window handle and the current SQL
			// to HwndGet. The handle it stores in validHandle is read when the document closes.
			Win32Window.HwndGet(this.xd.ActiveWindow.Caption, mainWindow, out this.validHandle, this.SQL);
		}

		private void DocumentEvents_DocumentClosing (Document Document)
		{
			string str=null;
			// Reads the query text back through the stored handle. Null or blank text leaves the
			// editor unchanged.
			str =Win32Window.GetWindowsText(this.validHandle);

			if (str != null && str.Trim().Length > 0)
			{
				this.ibmvssqlEditor1.Text = str;
			}
			// Reset so a later close cannot read through a stale handle.
			this.validHandle=0;
		}
		/// Fill grid with the data returned from SQL
		public void LoadData(System.Data.DataTable ds)
		{
			try
			{
				// Expands the result section first. Null input clears the grid; otherwise the grid
				// is bound and the cursor moves to cell (1, 1), the first data cell after the
				// header row and indicator column.
				base.Collapse(this.gridControlWidget1, false);
				if (ds == null) 
				{
					this.gridControlWidget1.DataSource=null;
					this.gridControlWidget1.ClearAll();
				}
				if (ds != null)
				{
					this.gridControlWidget1.DataSource=ds;
					this.gridControlWidget1.Grid.Col=1;
					this.gridControlWidget1.Grid.Row=1;
				}
			}
			catch(Exception)
			{
			}
		}

		private void SQLView_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
		{

		}

		/// <summary>
		/// Always disables Execute and Check Syntax and returns true.
		/// </summary>
		private bool SQLView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{

			SQLViewDesigner sqlViewDesigner = this.ParentDesigner as SQLViewDesigner;
			ArrayList toolbarItemsList = sqlViewDesigner.ListOfToolBarItems;
			foreach(IBMVSDesignerToolBarItem item in toolbarItemsList)
			{
				if (item.ToolBarItemLabel.Equals(CNLS.loadString("BUTTON_EXECUTE"))) 
				{
					item.Enabled = false;
				}
				if (item.ToolBarItemLabel.Equals(CNLS.loadString("BUTTON_CHECK_SYNTAX"))) 
				{
					item.Enabled = false;
				}
			}
			return true;
		}

		/// <summary>
		/// Re-enables Execute and Check Syntax only when isControlsAndToolbarEnable allows it.
		/// </summary>
		private bool SQLView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
		{
			if(!this.isControlsAndToolbarEnable())
			{
				this.EnableToolbars(false);
			}
			else
			{
				this.EnableToolbars(true);
			}
			return true;
		}

	}
}
