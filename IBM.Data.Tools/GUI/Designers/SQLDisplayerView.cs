/*
 * Hosts a generated SQL script between two editable panes: a header above and a trailer below,
 * inside a designer view. The constructor builds the child controls, then InitializeTheChildren
 * connects them to the parent designer, shares the SQL analyzer with both editors and replaces the
 * script widget's first context-menu entry with an owner-drawn add-to-project item. Each header or
 * trailer edit is written back to a parent IBMVSScriptDesigner, and the whole script is
 * regenerated into the display widget. XML save and load are handed to the script widget only
 * while a master DOM exists.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Drawing;


using System.ComponentModel;

using System.Runtime.InteropServices;

using System.Windows.Forms;

using IBM.Data.DB2;
using IBM.Data.Tools.BravoZa;

using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.BravoZa;


using RegistryKey = Microsoft.Win32.RegistryKey;

namespace IBM.Data.Tools.GUI.Designers
{
  /// <summary>
  /// Displays the generated SQL script together with editable header and trailer code.
  /// Editing the header or trailer regenerates the displayed script.
  /// </summary>
  /// 
  [Guid("4E53C7C8-E4E1-42b2-BE61-5BBDE11DB916")]
  internal class SQLDisplayerView : IBMVSDesignerView
  {
    private System.Windows.Forms.MenuItem AddToProjectItem;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private SQLDisplayerWidget sqlDisplayerWidget1;
    private IBMIntellisenseEditor ScriptHeaderEditor;
    private IBMIntellisenseEditor ScriptTrailerEditor;
    private System.ComponentModel.IContainer components;
    internal LandaNexQLAnalyzer db2SQLParserAnalyzer;
    
    /// <summary>
    /// Constructs and initializes a DisplayerView. It sets the XML tag that will be used to group
    /// the view's settings within an XML document, initializes the components created by the
    /// Form Designer and builds the owner-drawn "add to project" menu item.
    /// </summary>
    ///
    internal SQLDisplayerView()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      XMLManagerRootTagName = "SQL_DISPLAYER_VIEW";
      InternalIBMView = true;
      
      // The item is owner-drawn, so its Text is not what appears on screen:
      // AddToProjectItem_DrawItem paints a localized caption and an icon, and
      // AddToProjectItem_MeasureItem fixes its size.
      AddToProjectItem = new System.Windows.Forms.MenuItem();
      AddToProjectItem.Index = 0;
      AddToProjectItem.OwnerDraw = true;
      AddToProjectItem.Shortcut = Shortcut.CtrlA;
      AddToProjectItem.Text = "addi to project"; 
      AddToProjectItem.DrawItem += new DrawItemEventHandler(AddToProjectItem_DrawItem);
      AddToProjectItem.MeasureItem += new MeasureItemEventHandler(AddToProjectItem_MeasureItem);
      
    }

    /// <summary>
    /// No Master DOM to be created in this widget or its child widgets
    /// </summary>
    /// <param name="xPath"/>
    protected override void InitializeTheMasterDomModel(string xPath)
    {

      
    }
    /// <summary>
    /// Sets the mode on the script widget first and then asks the widget to rebuild its mode
    /// drop-down.
    /// </summary>
    internal void populateMode(IBMVSCodeGenerator.CodeGeneratorMode mode)
    {
        this.sqlDisplayerWidget1.Mode = mode;
        this.sqlDisplayerWidget1.populateModeDropDown();
        
    }

    protected override void InitializeTheChildren(IBMVSWidgetManager manager, string xPath)
    {
        this.sqlDisplayerWidget1.Initialize(this, null);
        this.sqlDisplayerWidget1.Sectionlize = false;
        this.sqlDisplayerWidget1.ExpandInitially = false;
        // Assigning through the property also passes the designer's analyzer to the header and
        // trailer editors, which were initialized just before.
        SQLAnalyzer = this.ParentDesigner.SQLAnalyzer;
        ScriptHeaderEditor.Initialize(this, null);
        ScriptTrailerEditor.Initialize(this, null);

        // The widget's first context-menu entry, if there is one, is replaced by the
        // add-to-project item; the same menu object then also serves as this view's context menu.
        if (this.sqlDisplayerWidget1.ContextMenu.MenuItems.Count > 0)
        {
          this.sqlDisplayerWidget1.ContextMenu.MenuItems.RemoveAt(0);
        }
        this.sqlDisplayerWidget1.ContextMenu.MenuItems.Add(AddToProjectItem);
        this.AddToProjectItem.Click += new System.EventHandler(this.OnAddToProjectClick);
        this.ContextMenu = this.sqlDisplayerWidget1.ContextMenu;
        F1HelpKeyword = "vs.ibmdb.dsgnr.showscript";
    }

    /// <summary>
    /// Writes the mode name straight into the widget's mode combo box text.
    /// </summary>
    internal void SetGeneratedCodeMode(string mode)
    {
        this.sqlDisplayerWidget1.ModeComboBox.Text = mode;
    }

    public void OnAddToProjectClick(object sender, EventArgs e)
    {
        // Adding to the project needs a script designer; under any other parent designer the
        // command does nothing.
        IBMVSScriptDesigner designer = ParentDesigner as IBMVSScriptDesigner;
        if (designer == null)
            return;
        designer.AddToProjectScript();
        
    }
   
    public override void NLSize()
    {
        ScriptTrailerEditor.TitleCaption = CNLS.loadString("SQL_GEN_TRAILER_CODE");
        ScriptHeaderEditor.TitleCaption = CNLS.loadString("SQL_GEN_HEADER_CODE");

    }


    public override void Accesselize()
    {
    }
    public override LandaNexQLAnalyzer SQLAnalyzer
    {
        set
        {
            m_sqlAnalyzer = value;
            // Before the editors exist, only the field is stored; once they are created, both
            // editors receive the same analyzer.
            if (ScriptHeaderEditor == null) return;
            ScriptHeaderEditor.IBMSQLAnalyzer = value;
            ScriptTrailerEditor.IBMSQLAnalyzer = value;
        }
        get
        {
            return m_sqlAnalyzer;
        }
    }


    public override void ToXML()
    {
      // With no master DOM there is nothing to write into, so serialization is skipped; otherwise
      // the script widget writes its own state.
      if (this.MasterModelDOM == null)
        return;
 
      this.sqlDisplayerWidget1.ToXML();

    }

    public override void FromXML()
    {
      if (this.MasterModelDOM == null)
        return;
      
      this.sqlDisplayerWidget1.FromXML();
      
    }
    internal string GetSQLText()
    {
        return this.sqlDisplayerWidget1.SQLDisplayText;
    }

    internal void SetSQLText(string text)
    {
        this.sqlDisplayerWidget1.SQLDisplayText = text;
    }
    internal string GetStatusBarText()
    {//Added for passing the Status info while displaying the SQLs
     return this.sqlDisplayerWidget1.StatusBarLabel.Text;
    }

    internal void SetStatusBarText(string status)
    {//Added for passing the Status info while displaying the SQLs
        this.sqlDisplayerWidget1.StatusBarLabel.Text=status;
    }
    private void AddToProjectItem_DrawItem(Object sender, DrawItemEventArgs e)
    {
        // Ampersands are removed because the caption is drawn as plain text, where an access-key
        // marker would appear literally.
        string str = CNLS.loadString("TOOLBAR_ADD_TO_PROJECT_SCRIPT_CMD").Replace("&","");
        Image useImage  = IBMVSDesignerGraphics.GetAddToProjectImage();
        drawMenuItem(sender, e, str, useImage);
    }

    private void drawMenuItem(object sender, DrawItemEventArgs e,string s1,Image useImage)
    {

        Rectangle newRect = e.Bounds;
        Rectangle rect = new Rectangle(newRect.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
        e.Graphics.FillRectangle(Brushes.White, rect);
        MenuItem m = (MenuItem)sender;
        m.ShowShortcut = true;
        StringFormat sf = new StringFormat();
        // The caption is right-aligned and vertically centred, with 5 pixels left free at the
        // right edge; the icon is drawn at the left.
        sf.Alignment = StringAlignment.Far;
        sf.LineAlignment = StringAlignment.Center;
        Rectangle r = rect;
        r.Width -= 5;
        using (Font font = new Font("Microsoft Sans Serif", 8))
            e.Graphics.DrawString((s1), font, Brushes.Black, r, sf);

        e.Graphics.DrawRectangle(Pens.Black, rect);
        // The grey highlight is repainted only when the state is exactly Selected combined with
        // NoAccelerator.
        if (e.State == (DrawItemState.Selected | DrawItemState.NoAccelerator))
        {
            e.Graphics.FillRectangle(Brushes.LightGray, rect);
            using (Font selFont = new Font("Veranda", 8, FontStyle.Regular))
                e.Graphics.DrawString((s1), selFont, Brushes.Black, r, sf);
            e.Graphics.DrawRectangle(Pens.Black, rect);
            e.DrawFocusRectangle();
        }
        sf.Dispose();
        SizeF fSize = useImage.PhysicalDimension;
        // The icon sits 5 pixels from the left and is centred vertically. For bounds with Top 0
        // and Bottom 25 and an image 16 pixels high, the y position is 25 / 2 = 12 in integer
        // arithmetic, minus 8, which gives 4.
        e.Graphics.DrawImage(useImage, e.Bounds.X + 5, (e.Bounds.Bottom + e.Bounds.Top) / 2 - fSize.Height / 2);

    }
    /// <summary>
    /// The item is always measured at a fixed 100 by 25 pixels, whatever the caption length.
    /// </summary>
    private void AddToProjectItem_MeasureItem(System.Object sender, MeasureItemEventArgs e)
    {e.ItemWidth=100;
            e.ItemHeight=25;
    }
    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    ///     
    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if (components != null) 
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }
    
    private void InitializeComponent()
    {
        this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this.sqlDisplayerWidget1 = new IBM.Data.Tools.GUI.Designers.SQLDisplayerWidget();
        this.ScriptHeaderEditor = new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor();
        this.ScriptTrailerEditor = new IBM.Data.Tools.GUI.Designers.IBMIntellisenseEditor();
        this.SuspendLayout();
        // 
        // sqlDisplayerWidget1
        // 
        this.sqlDisplayerWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sqlDisplayerWidget1.CodeGenerator = null;
        this.sqlDisplayerWidget1.DataConnectionXML = null;
        this.sqlDisplayerWidget1.ExpandInitially = false;
        this.sqlDisplayerWidget1.IncludeConnectionXML = true;
        this.sqlDisplayerWidget1.Location = new System.Drawing.Point(0, 128);
        this.sqlDisplayerWidget1.MasterModelDOM = null;
        this.sqlDisplayerWidget1.ModelDOMXpath = null;
        this.sqlDisplayerWidget1.MsgTitle = "IBMVSWidgetManager";
        this.sqlDisplayerWidget1.Name = "sqlDisplayerWidget1";
        this.sqlDisplayerWidget1.OriginalMasterModelDOM = null;
        this.sqlDisplayerWidget1.Sectionlize = false;
        this.sqlDisplayerWidget1.Size = new System.Drawing.Size(647, 340);
        this.sqlDisplayerWidget1.SQLDisplayText = "";
        this.sqlDisplayerWidget1.TabIndex = 1;
        this.sqlDisplayerWidget1.UIManager = null;
        this.sqlDisplayerWidget1.Value = null;
        this.sqlDisplayerWidget1.XMLManagerRootTagName = "SQL_SHOW";
        // 
        // ScriptHeaderEditor
        // 
        this.ScriptHeaderEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
        this.ScriptHeaderEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.ScriptHeaderEditor.AutoScroll = true;
        this.ScriptHeaderEditor.CodeGenerator = null;
        this.ScriptHeaderEditor.DataConnectionXML = null;
        this.ScriptHeaderEditor.DontDisplaySQLError = false;
        this.ScriptHeaderEditor.ExpandInitially = false;
        this.ScriptHeaderEditor.Font = new System.Drawing.Font("Arial", 8.25F);
        this.ScriptHeaderEditor.IncludeConnectionXML = true;
        this.ScriptHeaderEditor.Location = new System.Drawing.Point(4, 4);
        this.ScriptHeaderEditor.MasterModelDOM = null;
        this.ScriptHeaderEditor.ModelDOMXpath = null;
        this.ScriptHeaderEditor.Name = "ScriptHeaderEditor";
        this.ScriptHeaderEditor.OriginalMasterModelDOM = null;
        this.ScriptHeaderEditor.ReadOnly = false;
        this.ScriptHeaderEditor.Sectionlize = true;
        this.ScriptHeaderEditor.Size = new System.Drawing.Size(643, 126);
        this.ScriptHeaderEditor.SQLValidateButton = null;
        this.ScriptHeaderEditor.TabIndex = 0;
        this.ScriptHeaderEditor.UIManager = null;
        this.ScriptHeaderEditor.Value = null;
        this.ScriptHeaderEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
        this.ScriptHeaderEditor.OnDB2EditorTextChanged += new IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(ScriptHeaderEditor_OnDB2EditorTextChanged);
        // 
        // ScriptTrailerEditor
        // 
        this.ScriptTrailerEditor.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
        this.ScriptTrailerEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.ScriptTrailerEditor.AutoScroll = true;
        this.ScriptTrailerEditor.CodeGenerator = null;
        this.ScriptTrailerEditor.DataConnectionXML = null;
        this.ScriptTrailerEditor.DontDisplaySQLError = false;
        this.ScriptTrailerEditor.ExpandInitially = false;
        this.ScriptTrailerEditor.Font = new System.Drawing.Font("Arial", 8.25F);
        this.ScriptTrailerEditor.IncludeConnectionXML = true;
        this.ScriptTrailerEditor.Location = new System.Drawing.Point(4, 467);
        this.ScriptTrailerEditor.MasterModelDOM = null;
        this.ScriptTrailerEditor.ModelDOMXpath = null;
        this.ScriptTrailerEditor.Name = "ScriptTrailerEditor";
        this.ScriptTrailerEditor.OriginalMasterModelDOM = null;
        this.ScriptTrailerEditor.ReadOnly = false;
        this.ScriptTrailerEditor.Sectionlize = true;
        this.ScriptTrailerEditor.Size = new System.Drawing.Size(643, 126);
        this.ScriptTrailerEditor.SQLValidateButton = null;
        this.ScriptTrailerEditor.TabIndex = 2;
        this.ScriptTrailerEditor.UIManager = null;
        this.ScriptTrailerEditor.Value = null;
        this.ScriptTrailerEditor.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
        this.ScriptTrailerEditor.OnDB2EditorTextChanged += new IBMIntellisenseEditor.IBMEditorTextChangedEventHandler(ScriptTrailerEditor_OnDB2EditorTextChanged);
        // 
        // SQLDisplayerView
        // 
        this.Controls.Add(this.ScriptTrailerEditor);
        this.Controls.Add(this.ScriptHeaderEditor);
        this.Controls.Add(this.sqlDisplayerWidget1);

        this.Name = "SQLDisplayerView";
        this.Size = new System.Drawing.Size(742, 609);

        ResumeLayout(false);
    }
    #endregion
    private void ScriptHeaderEditor_OnDB2EditorTextChanged(object sender, string text)
    {
        IBMVSScriptDesigner designer = ParentDesigner as IBMVSScriptDesigner;
        // The edited header text is stored before regeneration so that the new script includes it.
        // For any other parent designer the edit does nothing.
        if (designer == null)
            return;
        designer.ScriptHeaderText = text;
        string sqlText = "";
        // Regeneration falls back in steps. A VSCreateDDLException that carries DDL yields a
        // script built from that partial DDL. One without DDL leaves the text empty. Any other
        // exception yields the output of GenCodeWithnoCode.
        try
        {
            sqlText = designer.GenerateCode();
            
        }
        catch (Exception ex1)
        {
            VSCreateDDLException ex = ex1 as VSCreateDDLException;
            if (ex != null)
            {
                if (ex.DDL != null)
                    sqlText = designer.GenCodeWithPartialCode(ex.DDL);
            }
            else
                sqlText = designer.GenCodeWithnoCode();
                
        }
        finally
        {
            // This runs even if a fallback call throws, so the widget then shows whatever sqlText
            // held at that point, which may be the empty string.
            this.sqlDisplayerWidget1.SQLDisplayText = sqlText;
            
        }

    }

    /// <summary>
    /// Mirrors the header handler for the trailer pane: it stores the trailer text on the script
    /// designer, then regenerates the script with the same fallbacks.
    /// </summary>
    private void ScriptTrailerEditor_OnDB2EditorTextChanged(object sender, string text)
    {
        IBMVSScriptDesigner designer = ParentDesigner as IBMVSScriptDesigner;
        if (designer == null)
            return;
        designer.ScriptTrailerText = text;
        string sqlText = "";
        try
        {
            sqlText = designer.GenerateCode();
            
        }
        catch (Exception ex1)
        {
            VSCreateDDLException ex = ex1 as VSCreateDDLException;
            if (ex != null)
            {
                if (ex.DDL != null)
                    sqlText = designer.GenCodeWithPartialCode(ex.DDL);
            }
            else
                sqlText = designer.GenCodeWithnoCode();

        }
        finally
        {
            this.sqlDisplayerWidget1.SQLDisplayText = sqlText;

        }
    }

    
  }
}
