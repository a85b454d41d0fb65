/*
 * Shows a mapping editor (mappingXSD1) above a property panel (linkprop), and keeps the panel in
 * step with what is picked in the editor. Activating a link puts its ArrowTag in the panel.
 * Selecting a tree node whose tag is an ArrowTag puts that tag's schema object in the panel,
 * wrapped as read-only. Deleting a link or a node clears the panel. PostInitialize reads the
 * parent designer's UserData (slot 1 a VSConnection, slot 3 the connection XML string), hands both
 * to the editor and then runs its add-source handler. RegisterAnnotatedXSD writes an .xsd from the
 * editor, runs a modal registration dialog on it, and copies the chosen names back to the editor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using IBM.Data.Tools.Extension.Common;
using IBM.Data.Tools.GUI.Designers.XMLSchema;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Widgets;
using EnvDTE;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{
    [Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=false)]
    public class AnnotatedXSRMainView : IBMVSDesignerView
    {
        
        /// <summary>
        /// Property panel under the editor; its PropertyClass holds an ArrowTag, an ObjectLocked
        /// wrapper or null, depending on the last editor event handled.
        /// </summary>
        private PropertyControlWidget linkprop;
        private _DTE applicationObject = null;
        /// <summary>
        /// Schema document window made by viewObjectHeaderName1_XSDDocumentSelected; the close
        /// handler closes it with a save prompt.
        /// </summary>
        private Window xsrwindow = null;
        internal MappingXSD mappingXSD1;
        /// <summary>
        /// While false, closing this view also closes xsrwindow; nothing shown here sets it to
        /// true.
        /// </summary>
        private bool bopenFromOutside = false;
        /// <summary>
        /// Used to make the new schema document window a child of this view; the window handle
        /// comes from EnvDTE as an IntPtr.
        /// </summary>
        [DllImport("user32")]
        public static extern int SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        public IBMVSCodeGenerator.CodeGeneratorMode originalMode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
	    public string Comment = "";
        /// <summary>
        /// Connection XML built in PostInitialize from the input object's parent connection; stays
        /// empty when the designer is not an XSRDesigner or no document is produced.
        /// </summary>
        private string connXML = "";
        public AnnotatedXSRMainView()
        {
            // Must run first: it creates mappingXSD1 and linkprop, which every following line
            // dereferences.
            InitializeComponent();
            mappingXSD1.TitleCaption = CNLS.loadString("AXSM_LINK_EDITOR");
            linkprop.TitleCaption = CNLS.loadString("AXSM_LINK_PROPS");
            mappingXSD1.ExpandInitially = true;
            linkprop.ExpandInitially = true;
            // Link and node events of mappingXSD1.fc drive what linkprop shows; deletions clear it
            // so the panel never keeps a removed item.
            mappingXSD1.fc.LinkClicked += new EventHandler<MindFusion.Diagramming.LinkEventArgs>(fc_ArrowClicked);
            mappingXSD1.fc.LinkActivated += new EventHandler<MindFusion.Diagramming.LinkEventArgs>(fc_ArrowActivated);
            mappingXSD1.AfterNodeSelect += new MappingXSD.AfterNodeEventHandler(mappingXSD1_AfterNodeSelect);
            // Scrolling moves the editor's contents, so the arrows are recomputed to stay on their
            // endpoints.
            this.Scroll += new ScrollEventHandler(AnnotatedXSRMainView_Scroll);
            mappingXSD1.fc.LinkDeleted += new EventHandler<MindFusion.Diagramming.LinkEventArgs>(fc_ArrowDeleted);
            mappingXSD1.fc.NodeDeleted += new EventHandler<MindFusion.Diagramming.NodeEventArgs>(fc_TableDeleted);
        
        }

        private void fc_TableDeleted(object sender, MindFusion.Diagramming.NodeEventArgs e)
        {
            try
            {
                // Any exception from clearing the panel is swallowed so the delete in the diagram
                // still completes.
                linkprop.PropertyClass = null;
            }
            catch (Exception)
            {

            }
        }

        private void fc_ArrowDeleted(object sender, MindFusion.Diagramming.LinkEventArgs e)
        {
            try 
            {
                linkprop.PropertyClass = null;
            }catch (Exception){
          
            }
        }

        private void fc_ArrowActivated(object sender, MindFusion.Diagramming.LinkEventArgs e)
        {
            try
            {
                // A link's Tag is expected to be an ArrayList holding a TreeNode at index 0 and an
                // ArrowTag at index 1; other tags are ignored.
                ArrayList links = e.Link.Tag as ArrayList;
                if (links != null)
                {
                    TreeNode tNode = links[0] as TreeNode;
                    if (tNode != null)
                    {
                        // Selecting the node also raises the tree's select event, so the tree and
                        // the diagram show the same item.
                        mappingXSD1.tvw1.SelectedNode = tNode;
                    }
                    // If element 1 is not an ArrowTag the panel is set to null; a list with one
                    // element throws here, and the catch leaves the panel unchanged after the node
                    // was selected.
                    ArrowTag arrow = links[1] as ArrowTag;
                    linkprop.PropertyClass = arrow;
                }
            }
            catch (Exception) { }
            
        }
     
        private void AnnotatedXSRMainView_Scroll(object sender, ScrollEventArgs e)
        {
            mappingXSD1.adjustArrows();
        }

        private void  mappingXSD1_AfterNodeSelect(object sender, TreeViewEventArgs e)
        {
            // Only nodes tagged with an ArrowTag change the panel; other selections leave it as it
            // was.
            ArrowTag tag = e.Node.Tag as ArrowTag;
            if (tag != null)
            {              
                XmlSchemaObject xsdObject = tag.currentXSRObject;
                // The schema object is wrapped so the grid shows it read-only under a fixed label
                // instead of letting its members be edited.
                ObjectLocked xsdpo = new ObjectLocked(xsdObject);
                linkprop.PropertyClass = xsdpo;
                linkprop.PropertyGrid.SelectedGridItem.Expanded = true;
            }
        }

        private string getKey(Keys keyData)
        {
            // Keys.ToString lists a combination as key then modifiers, e.g. Ctrl+G gives "G,
            // Control", uppercased to "G, CONTROL" and cut at the comma to "G"; a key with no
            // modifier has no comma and yields null.
            string retval = keyData.ToString().Trim().ToUpperInvariant();
            int index = retval.IndexOf(",");
            if (index == -1)
            {
                return null;
            }
            retval = retval.Substring(0, index);
            return retval;
        }

        /// <summary>
        /// Builds the two child controls: the editor at (3,3), 434x357, and the panel beneath it at
        /// y=366, 368x89.
        /// </summary>
        private void InitializeComponent()
        {
            this.linkprop = new IBM.Data.Tools.Widgets.PropertyControlWidget();
            this.mappingXSD1 = new MappingXSD();
            this.SuspendLayout();
            // 
            // linkprop
            // 
            this.linkprop.CodeGenerator = null;
            this.linkprop.CollapseExpandButton = null;
            this.linkprop.DataConnectionXML = null;
            this.linkprop.ExpandInitially = false;
            this.linkprop.IncludeConnectionXML = true;
            this.linkprop.Location = new System.Drawing.Point(0, 366);
            this.linkprop.MasterModelDOM = null;
            this.linkprop.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.linkprop.ModelDOMXpath = null;
            this.linkprop.Name = "linkprop";
            this.linkprop.OriginalMasterModelDOM = null;
            this.linkprop.PropertyClass = null;
            this.linkprop.Sectionlize = true;
            this.linkprop.Size = new System.Drawing.Size(368, 89);
            this.linkprop.TabIndex = 1;
            this.linkprop.UIManager = null;
            this.linkprop.Value = null;
            this.linkprop.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // mappingXSD1
            // 
            this.mappingXSD1.CodeGenerator = null;
            this.mappingXSD1.CollapseExpandButton = null;
            this.mappingXSD1.DataConnectionXML = null;
            this.mappingXSD1.ExpandInitially = false;
            this.mappingXSD1.IncludeConnectionXML = true;
            this.mappingXSD1.Location = new System.Drawing.Point(3, 3);
            this.mappingXSD1.MasterModelDOM = null;
            this.mappingXSD1.Mode = IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.mappingXSD1.ModelDOMXpath = null;
            this.mappingXSD1.Name = "mappingXSD1";
            this.mappingXSD1.OriginalMasterModelDOM = null;
            this.mappingXSD1.Sectionlize = true;
            this.mappingXSD1.Size = new System.Drawing.Size(434, 357);
            this.mappingXSD1.TabIndex = 0;
            this.mappingXSD1.UIManager = null;
            this.mappingXSD1.Value = null;
            this.mappingXSD1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // AnnotatedXSRMainView
            // 
            this.Controls.Add(this.mappingXSD1);
            this.Controls.Add(this.linkprop);
            this.Name = "AnnotatedXSRMainView";
            this.Size = new System.Drawing.Size(440, 458);
            this.ResumeLayout(false);

        }

        public override void Accesselize()
        {
        }

        #region internal functions to register annoatedxsd
        public void RegisterAnnotatedXSD()
        {
            // Reads UserData slot 1 as the connection and slot 3 as the connection XML; the
            // as-casts give null for a wrong type.
            object[] data = ParentDesigner.UserData;
            VSConnection vsConn = data[1] as VSConnection;
            // The schema file is generated before the dialog opens, so the dialog registers what
            // the editor holds at this moment.
            string filename = mappingXSD1.GenerateCode(".xsd");
            frmRegisterAnnotated frmRA = new frmRegisterAnnotated();
            string connectionxml = data[3] as string;
            frmRA.FileName = filename;
            frmRA.DataConXML = connectionxml;
           
            if (ParentDesigner.GetTheDTEObject() != null)
            {
                frmRA.applicationObject = ParentDesigner.GetTheDTEObject();   
            }
            if (ParentDesigner.DataViewHierarchy != null)
            {
                frmRA.DataViewHierarchy = ParentDesigner.DataViewHierarchy;
            }
            frmRA.VsConnection = vsConn;
            // ShowDialog blocks until the user closes the form; the names are read from it before
            // Dispose.
            frmRA.ShowDialog();
            mappingXSD1.SavedXSRName = frmRA.XSRName;
            mappingXSD1.CurrentXSRSchema = frmRA.XSRSchemaName;
            frmRA.Dispose();
            // Marked as saved once the dialog closes, without checking the dialog's result.
            mappingXSD1.XSRSaved = true;
            if (ParentDesigner.GetTheDTEObject() != null)
            {
                mappingXSD1.applicationObject = ParentDesigner.GetTheDTEObject();
            }
            if (ParentDesigner.DataViewHierarchy != null)
            {
                mappingXSD1.DataViewHierarchy = ParentDesigner.DataViewHierarchy;
            }
        }
        #endregion

        void fc_ArrowClicked(object sender, MindFusion.Diagramming.LinkEventArgs e)
        {
               
        }

        #region Create the designer tree.
        protected override void InitializeTheMasterDomModel(string xPath)
        {
            // Only reads ParentDesigner; no model is built here.
            IBMVSDesigner designer = ParentDesigner;
        }

        protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
        {
            IBMVSDesigner designer = ParentDesigner;
            object[] data = designer.UserData;
            // Sets the toolbar image for this view.
            this.ToolbarActivateImage = DB2DesignerGraphics.GetXSRImage();
        }
        #endregion
        public int AddNodeToTree()
        {
            // Without a DataViewHierarchy nothing happens; every path returns 0.
            if (ParentDesigner.DataViewHierarchy != null)
            {
                ParentDesigner.DataViewHierarchy.CreateObjectNode();
                try
                {
                    try
                    {
                        _DTE dte = ParentDesigner.GetTheDTEObject();
                        // Shows Server Explorer and refreshes the connection so the new object
                        // node appears; failures of these commands are swallowed.
                        dte.ExecuteCommand("View.ServerExplorer", "");
                        dte.ExecuteCommand("OtherContextMenus.DatabaseConnection.Refresh", "");
                    }
                    catch
                    { }

                }
                catch (Exception)
                {
                    return 0;
                }
            }
            return 0;
        }

       byte[] getByeArrayFromFile( string FileName )
       {
          byte[] buffer = null;
          // Sizes the buffer from the stream length and fills it with one Read call.
          FileStream stream = new FileStream( FileName, FileMode.Open, FileAccess.Read );
          buffer = new byte[stream.Length];
          stream.Read(buffer, 0, buffer.Length);
          stream.Close();
          return buffer;	
       }
       protected override void PostInitialize()
        {
            // Sets the F1 help keyword, then gives the two sections hotkeys; a failure there is
            // swallowed so initialization goes on.
            F1HelpKeyword = "vs.ibmdb.dsgnr.annotatedxmlschema";
            try
            {
                AssignTheSectionHotKey(CNLS.loadString("AXSM_LINK_EDITOR"), mappingXSD1.CollapseExpandButton);
                AssignTheSectionHotKey(CNLS.loadString("AXSM_LINK_PROPS"), linkprop.CollapseExpandButton);
            }
            catch (Exception) { }

            XSRDesigner designer = ParentDesigner as XSRDesigner;
            if (designer != null)
            {
                // A direct cast: a parent of another type throws here, while a null parent just
                // skips building connXML.
                DataConn dataconn = (DataConn)designer.InputObject.Parent;
                if (dataconn != null)
                {
                    XmlDocument xmlDoc = XmlObjectUtil.CreateXmlDocument(dataconn);
                    if (xmlDoc != null)
                    {
                        connXML = xmlDoc.InnerXml;
                    }
                }

            }
            object[] data = ParentDesigner.UserData;
            VSConnection vsConn = data[1] as VSConnection;
            ArrayList schemalist = new ArrayList();
            IBM.Data.Tools.BravoZa.DataConn dataConn = vsConn.DataConn;
            if (dataConn != null && dataConn.VsConnInst != null)
            {
                // The schema list is fetched only when the connection has a live instance.
                UIUtilities.GetListOfSchemas(dataConn, out schemalist);
            }
            string connectionxml = data[3] as string;
            // The connection XML and connection are given to the editor before its add-source
            // handler runs, so the handler runs with them in place.
            mappingXSD1.DataConnectionXML = connectionxml;
            mappingXSD1.vsConn = vsConn;
            mappingXSD1.addSourceToolStripMenuItem_Click(this, new System.EventArgs());
        }

        #region NLSizing
        /// <summary>
        /// NLSize the control.
        /// </summary>
        public override void NLSize()
        {
            // Sets a fixed, non-localized title.
            this.DesignerTitle = "Annotated XML Schema";
            
        }

        #endregion

        #region Event Handlers

        private void ibmvssqlEditor1_Load(object sender, EventArgs e)
        {

        }
        #endregion

        #region reading data from file
        public override void FromObject(Core obj)
        {
            // Returns at once when the designer has no UserData; nothing else is read from obj.
            object[] data = ParentDesigner.UserData;
            if (data == null)
            {
                return;
            }
        }

        public void EnableFields()
        {
          
        }
        #endregion

        #region writing data to files
        public override void ToObject(Core obj)
        {
            
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
               
                case (Keys.G | Keys.Control):
                       mappingXSD1.SetObjectFocus();
                       break;
                case (Keys.J | Keys.Control):
                       mappingXSD1.SetArrowFocus();
                        break;
                case (Keys.T | Keys.Control):
                        mappingXSD1.DeSelectAllTable();
                        mappingXSD1.tvw1.Focus();
                        break;
                case (Keys.K | Keys.Control):
                         mappingXSD1.ShowTableColumnInList();
                        break;
                case (Keys.H | Keys.Control):
                        break;
                case (Keys.I | Keys.Control):
                        break;
                default:
                       
                        break;
            }
    

            // The base handler runs after every key, so an action here does not stop further
            // processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
     
        #region Event Handlers for various interactions 
        private void SQLView_OnCloseHandler(object sender, IBMVSDesignerCloseEventArgs args)
        {
            // Closes the schema window, prompting to save, only if it was created and
            // bopenFromOutside is false.
            if (xsrwindow != null && bopenFromOutside == false)
            {
                xsrwindow.Close(EnvDTE.vsSaveChanges.vsSaveChangesPrompt);
            }
        }
        private bool SQLView_OnDeActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {
            // Deactivation is always allowed.
            return true;
        }
        #endregion

        private void viewObjectHeaderName1_XSDDocumentSelected(object sender, EventArgs e)
        {
            object[] data = ParentDesigner.UserData;
            if (data != null)
            {
                // UserData slot 2 is the automation object used to create the new file.
                this.applicationObject = data[2] as _DTE;
                this.xsrwindow = applicationObject.ItemOperations.NewFile("General\\XML Schema", "", "");
                xsrwindow.Document.Saved = false;
                // Reparents the new document window to this control using its native handle.
                SetParent(xsrwindow.HWnd, this.Handle);

            }
        
        }
    }

    //class to lock XmlSchemaObject in property grid
    [Obfuscation(Feature="renaming", Exclude=true, ApplyToMembers=true),
        ReadOnly(true)]
    public class ObjectLocked
    {
        /// <summary>
        /// The wrapped object; it can be read but not replaced, since the property has only a
        /// getter and the class is marked read-only.
        /// </summary>
        private readonly object _Reference;

        public ObjectLocked(object o)
        {
            _Reference = o;
        }

        [TypeConverter(typeof(LockedObjectConverter))]
        public object XMLSchemaObject
        {
            get { return _Reference; }
        }
    }

    class LockedObjectConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // Returns the same label for every value and target type; the expandable base still
            // lets the grid open the object's members.
            return "XML Schema Object";
        }
    }

}
