/*
 * Maps a source XML schema onto database tables and emits the schema annotated with sql mapping
 * attributes. A source is added from a file or a repository fetch: createSource builds a tree view
 * hosted in a diagram node, OpenXSD reads the schema, and DecodeSchema fills the tree while
 * stamping ids on schema objects and restoring links the file already recorded. Target tables come
 * from createtable; createLink joins a tree node to a table row and tags the link with both ends
 * and a rowset name. GenerateCode turns those links into attributes on elements matched by id in
 * xdoc and saves the result.
 */
using System.Linq;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vdbg;
using IBM.Data.Tools.db2vstrt;
using IBM.Data.Tools.GUI.Designers.XMLSchema;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider.Package.Common;

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using XmlSchema = System.Xml.Schema.XmlSchema;
using XmlObjectUtil = IBM.Data.Tools.Utilities.Common.XmlObjectUtil;
using RootSelectionForm = RenbeVio.XML.RootSelectionForm;

using MindFusion.Diagramming;
using MindFusion.Diagramming.WinForms;

using EnvDTE;

namespace IBM.Data.Tools.GUI.Designers.AnnotatedXMLSchema
{

    /// <summary>
    /// The base class supplies DataConnectionXML, which is read when the source dialog opens; the
    /// rest of the designer's state lives in the fields here and at the end of the class.
    /// </summary>
    public class MappingXSD : IBMVSWidgetManager
    {
        /// <summary>
        /// Created on first use by showPreviewToolStripMenuItem_Click and kept, so later clicks
        /// show the same overview form again instead of building a new one.
        /// </summary>
        private OverviewForm _overview;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem addMapToolStripMenuItem;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// View that displays fc; the drag, drop and link-alignment code converts between screen,
        /// client and document coordinates through it.
        /// </summary>
        internal DiagramView fcView;
        /// <summary>
        /// Holds every diagram item: the source shape, the control node hosting tvw1, the target
        /// tables and the links. Menu and keyboard code read fc.ActiveItem and fc.Selection to
        /// decide what an action applies to.
        /// </summary>
        internal Diagram fc;
        /// <summary>
        /// Tree node remembered when a map starts, by F12 in ProcessCmdKey or by
        /// addMapToolStripMenuItem_Click; fc_TableClicked and ComboBox_KeyDown later pass it to
        /// createLink as the link's source end.
        /// </summary>
        private TreeNode node;
        /// <summary>
        /// Random number text regenerated by every GenerateCode call and used in the generated file
        /// name, so each generation writes a new file.
        /// </summary>
        public static string ids = "";
        /// <summary>
        /// Source schema tree, null until createSource runs. Its Tag is the ControlNode hosting it,
        /// which adjustArrows and tv_AfterExpand read back.
        /// </summary>
        public SearchableTreeView tvw1;
        /// <summary>
        /// Shape the tree's ControlNode is attached to; createLink reaches the tree through its
        /// SubordinateGroup, so this must be the shape returned by createTreeView.
        /// </summary>
        private ShapeNode sourceShape;
        private ListBox lbColumns;
        /// <summary>
        /// Counter behind the ids newTaggedNode stamps on schema objects. OpenXSD resets it to 0,
        /// so the first object decoded after each load gets id 1.
        /// </summary>
        private int tid = 0;
        /// <summary>
        /// Serialized text of the loaded schema, taken after decoding so it carries the stamped
        /// ids. generateAnnotation adds sql attributes to it, cleanup strips them again, and
        /// deleteTableFromList removes table entries from it; GenerateCode builds its output from a
        /// copy.
        /// </summary>
        private XmlDocument xdoc;

        /// <summary>
        /// Database connection for table metadata, repository queries and the dialogs this designer
        /// opens. getXSRDataTable and getDataConnXML test it for null first; createtable,
        /// addTableToolStripMenuItem_Click and the discovery and test forms use it as is.
        /// </summary>
        public VSConnection vsConn;
        public EnvDTE._DTE applicationObject;
        public Microsoft.VisualStudio.Data.DataViewHierarchyAccessor DataViewHierarchy;
        /// <summary>
        /// True while a map waits for its target: set together with node, cleared once
        /// fc_TableClicked or ComboBox_KeyDown has handled the next table click or column choice.
        /// </summary>
        private bool mapinprocess = false;
        /// <summary>
        /// Checked together with SavedXSRName when the context menu opens, for the Test item.
        /// </summary>
        public bool XSRSaved = false;
        /// <summary>
        /// Font built in the constructor from the user's saved font name and size; applied to the
        /// tree, to each table node and to the add-table dialog and its top-level controls.
        /// </summary>
        private Font userFont;
        /// <summary>
        /// The source file loaded as plain XML, kept apart from xdoc because it holds the
        /// sql:column annotations the file already had. buildLoadLinks reads it to recreate those
        /// links while the tree is built.
        /// </summary>
        private XmlDocument xdocLoadLinks;

        /// <summary>
        /// Returns the system temp path; getVisualizer normalises it with a trailing separator
        /// before combining, while getXSR appends a file name to it directly.
        /// </summary>
        private static String GetTempDir() { return Path.GetTempPath(); }

        public delegate void AfterNodeEventHandler(object sender, TreeViewEventArgs e);
        /// <summary>
        /// Backing delegate for AfterNodeSelect; tvw1_AfterSelect invokes it and returns early when
        /// it is null.
        /// </summary>
        private AfterNodeEventHandler afterNodeSelect;

        /// <summary>
        /// Handlers are added and removed without a lock. The combined delegate is published only
        /// if afterNodeSelect still holds the one it was built from; otherwise the loop retries with the current
        /// value, so concurrent subscribe and unsubscribe calls lose nothing.
        /// </summary>
        public event AfterNodeEventHandler AfterNodeSelect
        {
            add 
            {
                AfterNodeEventHandler dd = this.afterNodeSelect;
                AfterNodeEventHandler d;
                do
                {
                    d = dd;
                    // Combining with a null d yields value itself, so the first subscriber becomes
                    // the whole delegate.
                    AfterNodeEventHandler nd = (AfterNodeEventHandler)System.Delegate.Combine(d, value);
                    // CompareExchange returns the value afterNodeSelect had. A different value means another
                    // thread changed it in between.
                    dd = System.Threading.Interlocked.CompareExchange<AfterNodeEventHandler>(ref this.afterNodeSelect, nd, d);

                } while (dd != d);

            }
            remove 
            {
                AfterNodeEventHandler dd = this.afterNodeSelect;
                AfterNodeEventHandler d;
                do
                {
                    d = dd;
                    // Removing the last handler leaves null, after which tvw1_AfterSelect returns
                    // before it updates the Add Map item.
                    AfterNodeEventHandler nd = (AfterNodeEventHandler)System.Delegate.Remove(d, value);
                    dd = System.Threading.Interlocked.CompareExchange<AfterNodeEventHandler>(ref this.afterNodeSelect, nd, d);
                } while (dd != d);
            }
        }

        /// <summary>
        /// Wraps the table fragments in an annotation with an appinfo child, prefixed to match the
        /// schema text sx. Empty input returns an empty string, so GenerateCode then inserts
        /// nothing but a line break before the closing schema tag.
        /// </summary>
        private string generateAppInfoSecttion(string tabinfosection, String sx)
        {
            if (tabinfosection == null || tabinfosection.Length == 0)
            {
                return "";
            }
            string prefix = "";
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
            // getTargetNameSpacePrefix reads the prefix xdoc's root binds to the XML Schema
            // namespace; with none, xs is assumed. Example: prefix xsd becomes xsd:, and an empty
            // result becomes xs:.
            prefix=getTargetNameSpacePrefix();
            if (prefix == "")
            {
                prefix = "xs:";
            }
            else
            {
                prefix = prefix + ":";
            }
            // If sx has no closing tag with that prefix, the wrapper is written unprefixed: a
            // schema ending in </schema> gets <annotation><appinfo>...</appinfo></annotation>.
            // GenerateCode makes the same choice when it picks the closing tag to insert before.
            if (sx.IndexOf("</"+prefix+"schema>") < 0)
            {
                prefix = "";
            }  
            string at = "";
            string et = "";
            at = "<" + prefix + "annotation>";
            at = at + "<" + prefix + "appinfo>";
            at = at + tabinfosection;
            et = et + "</" + prefix + "appinfo>";
            et = et + "</" + prefix + "annotation>";
            return at+et;
        }
        /// <summary>
        /// F11 opens the mapping menu and F12 starts a map from the selected tree node, as Add Map
        /// does. The key is passed on to the base class afterwards in every case, so these
        /// shortcuts do not suppress normal key handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // WM_KEYDOWN and WM_SYSKEYDOWN
 
            if(msg.Msg == 0x0100 || msg.Msg == 0x0104)
            {
                switch(keyData)
                {
                    case Keys.F11:
                        contextMenuStrip1.Show();
                    break;
                    case Keys.F12:
                    {
                        try
                        {
                            // Before a source is added tvw1 is null; the exception here is
                            // swallowed and mapinprocess stays false, because it is assigned after
                            // the failing read.
                            node = tvw1.SelectedNode;
                            mapinprocess = true;
                        }
                        catch 
                        {
                        }
                    }
                        break;
  
                    default:
                    break;
                }
 
            }
            return base.ProcessCmdKey (ref msg, keyData);
        }
        /// <summary>
        /// Returns one sql:table fragment naming schema, table and rowset, or an empty string when
        /// xdoc already has a table entry with the same rowset, table name and schema. GenerateCode
        /// passes the copy that has had one appinfo annotation removed, so entries left in other
        /// annotations are not written twice.
        /// </summary>
        private string generateTableInfo(String schema, String table, String rowset, XmlDocument xdoc)
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
            nsmgr.AddNamespace("sql", "http://www.ibm.com/xmlns/prod/db2/xdb1");
            if (xdoc != null)
            {
                for (int i = 0; i < xdoc.SelectNodes("//sql:rowSet",nsmgr).Count; i++)
                {
                    // A matching rowset text alone is not enough: the sibling sql:name and
                    // sql:SQLSchema of that entry must match too, otherwise the scan continues.
                    if (xdoc.SelectNodes("//sql:rowSet", nsmgr)[i].InnerText == rowset)
                    {
                        string existing_table = xdoc.SelectNodes("//sql:rowSet",nsmgr)[i].ParentNode.SelectSingleNode("sql:name",nsmgr).InnerText;
                        string existing_schema = xdoc.SelectNodes("//sql:rowSet",nsmgr)[i].ParentNode.SelectSingleNode("sql:SQLSchema",nsmgr).InnerText;
                        if (table == existing_table && schema == existing_schema)
                        {
                            return "";
                        }
                    }
                }
            }
            string s = "";
            // For schema S, table T and rowset R the result is
            // <sql:table><sql:SQLSchema>S</sql:SQLSchema><sql:name>T</sql:name><sql:rowSet>R</sql:rowSet></sql:table>.
            // The prefix is bound by the enclosing schema, on which OpenXSD declares sql.
            s = s+("<sql:table>");
            s = s+("<sql:SQLSchema>" + schema + "</sql:SQLSchema>");
            s = s+("<sql:name>" + table + "</sql:name>");
            s = s+("<sql:rowSet>" + rowset + "</sql:rowSet>");
            s = s+("</sql:table>");
            return s;
        }
        /// <summary>
        /// Shows a Copy effect while a drag is over the tree; drops are acted on only over the
        /// diagram view, in fc_DragDrop.
        /// </summary>
        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                e.Effect = DragDropEffects.Copy;
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds the source side of the diagram and must run before OpenXSD, which decodes into
        /// tvw1.Nodes[0]. It creates the hosted tree, wires tree and diagram events, shares the
        /// icon list with the discovery form, resets the root node to the file name and starts an
        /// empty schema.
        /// </summary>
        private void createSource(String filename)
        {
            // Sizes 0, 0, 90, 100 give a shape 150 units high, since createTreeView adds 50, with
            // the tree itself at y 6 and 94 units tall.
            this.sourceShape = this.createTreeView(0, 0, 90, 100, out tvw1);
            // Moving or resizing a node shifts where the tree's rows appear, so adjustArrows
            // re-aligns each link's tree end afterwards; scrolling and expanding the tree trigger
            // the same realignment below.
            this.fc.NodeModified += new EventHandler<NodeEventArgs>(this.fc_BoxModified);
            this.tvw1.AfterSelect += new TreeViewEventHandler(this.tvw1_AfterSelect);
            this.tvw1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.tvw1.DragEnter += new DragEventHandler(this.treeView_DragEnter);
            this.fcView.AllowDrop = true;
            this.tvw1.AllowDrop = true;
            // Drops are handled on the view rather than on table nodes: fc_DragDrop finds the
            // table row under the pointer itself.
            this.fcView.DragDrop += new DragEventHandler(this.fc_DragDrop);
            this.fcView.DragOver += new DragEventHandler(this.fc_DragOver);
            sourceShape.HandlesStyle = HandlesStyle.DashFrame;
            sourceShape.Font = userFont;
            sourceShape.Text = "Source XML schema";
            sourceShape.ToolTip = CNLS.loadString("AXSM_LINK_SRC");
            sourceShape.TextBrush = new MindFusion.Drawing.SolidBrush(Color.Blue);
            sourceShape.ShadowOffsetX = 1;
            sourceShape.ShadowOffsetY = 2;
            sourceShape.Brush = new MindFusion.Drawing.SolidBrush(Color.Beige);
            tvw1.ShowLines = true;
            // OwnerDrawText routes text drawing through tvw1_DrawNode, which draws the selection
            // and a line from each linked node toward the diagram.
            tvw1.DrawMode = TreeViewDrawMode.OwnerDrawText;
            tvw1.DrawNode += new DrawTreeNodeEventHandler(this.tvw1_DrawNode);
            sourceShape.Pen = new MindFusion.Drawing.Pen (Color.White);
            sourceShape.Move(0, 0);

            // Applies the 75 zoom entry, with its check mark and a link realignment, as if the
            // user had chosen it.
            this.toolStripMenuItem3_Click(this , new EventArgs());
            tvw1.ShowLines = true;
            tvw1.HideSelection = false;

            frmGraphics img= new frmGraphics();

            if(img.Img != null && tvw1 != null) 
            { 
                // The same image list serves the discovery form's tree, so nodes cloned into it by
                // OpenXSD and findSameNameToolStripMenuItem_Click keep their icons.
                tvw1.ImageList  = img.Img;
                discoveryForm.treeView1.ImageList = img.Img;

            }
            // CreateRootNode clears the tree and the global type list, then adds the root with
            // image 0; DecodeSchema2 recognises the root by that image index.
            CreateRootNode(filename);
            tvw1.KeyUp += new KeyEventHandler(this.EventTreeViewKeyUp);
            tvw1.BeforeLabelEdit += new NodeLabelEditEventHandler(this.PreEventLabelChanged);
            tvw1.AfterLabelEdit += new NodeLabelEditEventHandler(this.EventLabelChanged);
            tvw1.MouseDown += new MouseEventHandler(this.EventMouseDown);
            tvw1.AfterExpand += new TreeViewEventHandler(tvw1_AfterExpand);
            tvw1.AfterCollapse += new TreeViewEventHandler(tvw1_AfterCollapse);
            tvw1.OnScroll += new SearchableTreeView.ScrollEventHandler(tvw1_OnScroll);
            edSchema = new TextBox();
            // When the schema text box loses focus its text is parsed again through
            // mnuCompile_Click.
            edSchema.LostFocus += new EventHandler(this.EventSchemaTextBoxLostFocus);
            // An empty schema is compiled here so later code finds a valid object; OpenXSD
            // replaces it with the file's schema.
            schema = new XmlSchema();
            this.CompileSchema();
        }
        /// <summary>
        /// Puts the tree end of each link on the vertical middle of its source tree node after
        /// anything that moves nodes on screen. It walks the links of the ControlNode kept in the
        /// tree's Tag; whether or not that fails, the view is refreshed between the
        /// ControlPaint(false) and ControlPaint(true) calls on the tree.
        /// </summary>
        public void adjustArrows()
        {
            try
            {

                TreeView tw = tvw1;
                if (tw == null)
                {
                    return;
                }
                if (tw.Tag == null)
                {
                    return;
                }
                ControlNode ch = tw.Tag as ControlNode;
                if (ch != null)
                {
                    foreach (DiagramLink link in ch.GetAllLinks())
                    {
                        // Links made by createLink carry an ArrayList Tag holding the source tree
                        // node first and the link's ArrowTag second.
                        ArrayList tg = ((link.Tag as ArrayList));
                        TreeNode nd = tg[0] as TreeNode;
                        // For those links the Tag is the list itself, so this cast gives null and
                        // the ArrowTag is taken from index 1 instead.
                        ArrowTag at = link.Tag as ArrowTag;
                        if (at == null && tg != null)
                        {
                            at = tg[1] as ArrowTag;
                        }
                        if (at != null)
                        {
                            // Control point 0 is the end at the tree, so only that end moves; the
                            // table end stays attached to its row.
                            adjustLinkPoint(link, 0, nd, ch);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                if (this.fc != null)
                {
                    if (this.tvw1!=null)
                    {
                        this.tvw1.ControlPaint(false);
                    }
                    this.fcView.Refresh();
                    if (this.tvw1 != null)
                    {
                        this.tvw1.ControlPaint(true);
                    }
                }
                VSTrace.WriteLine(ex.ToString());
            }

            if (this.fc != null)
            {
                if (this.tvw1 != null)
                {
                    this.tvw1.ControlPaint(false);
                }
                this.fcView.Refresh();
                this.fcView.ResumeLayout();
                if (this.tvw1 != null)
                {
                    this.tvw1.ControlPaint(true);
                }
            }
 
       }
        /// <summary>
        /// NodeModified handler added in createSource; any node change realigns the links.
        /// </summary>
        void fc_BoxModified(object sender, NodeEventArgs e)
        {
            adjustArrows();
        }
        /// <summary>
        /// Scrolling the tree changes where its nodes appear, so the links are realigned to the new
        /// positions.
        /// </summary>
        void tvw1_OnScroll(object sender, EventArgs e)
        {
            adjustArrows();
        }

        void tvw1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
        }
        /// <summary>
        /// Expanding shifts the nodes below the expanded one, so the links are realigned.
        /// </summary>
        void tvw1_AfterExpand(object sender, TreeViewEventArgs e)
        {
           adjustArrows();
        }


        private void render(TableNode t)
        {
            float r = fc.TableRowHeight;
            float h = fc.TableCaptionHeight;
            float l = h + fc.TableRowHeight * 4;
            MindFusion.Drawing.LinearGradientBrush b = new MindFusion.Drawing.LinearGradientBrush(
                Color.LightBlue, Color.LightBlue, 90);
            ColorBlend cb = new ColorBlend(4);
            cb.Colors[0] = Color.DarkBlue;
            cb.Colors[1] = Color.DarkBlue;
            cb.Colors[2] = Color.White;
            cb.Colors[3] = Color.White;
            cb.Positions[0] = 0f;
            cb.Positions[1] = h / l; cb.Positions[2] = h / l;
            cb.Positions[3] = 1;
            b.InterpolationColors = cb;
            t.Brush = b;
            t.CaptionBrush = new MindFusion.Drawing.SolidBrush(
                Color.White);
        }
        private void renderDisable(TableNode t)
        {
            float r = fc.TableRowHeight;
            float h = fc.TableCaptionHeight;
            float l = h + fc.TableRowHeight * 4;
            MindFusion.Drawing.LinearGradientBrush b = new MindFusion.Drawing.LinearGradientBrush(
                Color.DarkGray, Color.DarkGray, 90);
            ColorBlend cb = new ColorBlend(4);
            cb.Colors[0] = Color.DarkGray;
            cb.Colors[1] = Color.DarkGray;
            cb.Colors[2] = Color.White;
            cb.Colors[3] = Color.White;
            cb.Positions[0] = 0f;
            cb.Positions[1] = h / l; cb.Positions[2] = h / l;
            cb.Positions[3] = 1;
            b.InterpolationColors = cb;
            t.Brush = b;
            t.CaptionBrush = new MindFusion.Drawing.SolidBrush(
                Color.White);
            t.Brush = new MindFusion.Drawing.SolidBrush(SystemColors.Control);
        }
        
        /// <summary>
        /// Returns the table node for schemaName and tablename, creating it on first use. A node
        /// found by checkForTable is returned as is. A new node gets one row per column from the
        /// connection's metadata (COLNAME, TYPENAME), is stacked below the previous table, recorded
        /// in listOfAddTables and counted in tableCount. bHasCol reports false when the metadata
        /// has no rows.
        /// </summary>
        private TableNode createtable(String schemaName, String tablename, out bool bHasCol)
        {
            bHasCol = true;
            // The metadata is read first only to set bHasCol; a failed read is logged and leaves
            // it true. buildLoadLinks uses a false value to grey the table and add the annotated
            // column itself.
            try
            {
                DataTable dt_tableDetails = vsConn.TablesFolderProvider.GetDataTableDbObjectDetails(schemaName, tablename);
                if (dt_tableDetails.Rows.Count == 0)
                {
                    bHasCol = false;
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
            // Repeated requests return the node already on the diagram, so mapping several columns
            // of one table does not duplicate it.
            TableNode t = checkForTable(schemaName, tablename);
                if (t != null)
                {
                    return t;
                }

                // Vertical placement: the first table goes at 20 and each later one 35 lower,
                // giving 20, 55 and 90 for three tables. When tableCount is 0, for example after
                // every table was removed, placement starts at 20 again.
                if (lastheight == 0)
                {
                    lastheight = 20;
                }
                else
                {
                    lastheight = lastheight + 35;
                }
                if (tableCount == 0)
                {
                    lastheight = 20;
                }
                // x 120 places tables to the right of the 90-wide source tree; sizes are in the
                // millimetre unit set in the constructor, and the node is resized to fit its rows
                // further down.
                TableNode t1=fc.Factory.CreateTableNode(120,lastheight,65,35);
                t1.EnableStyledText = false;
                if (userFont != null)
                {
                    t1.Font = userFont;
                }
                t1.EnableStyledText = true;
                t1.ConnectionStyle = TableConnectionStyle.Rows;
                t1.Scrollable = true;
                t1.Brush = new MindFusion.Drawing.SolidBrush(Color.LightGray);
                t1.Shape = SimpleShape.Rectangle;
                t1.CellFrameStyle = CellFrameStyle.Simple;
                // Column 0 holds the column name and column 1 its type; createLink,
                // buildTablePath, buildLoadLinks and ShowTableColumnInList read the cells by these
                // indexes.
                t1.Columns[0].Width = 30;
                t1.Columns[1].Width = 25;
                t1.Columns[0].ColumnStyle = MindFusion.Diagramming.ColumnStyle.AutoWidth;
                t1.Columns[1].ColumnStyle = MindFusion.Diagramming.ColumnStyle.AutoWidth;
                t1.HandlesStyle = HandlesStyle.HatchHandles;
                t1.Caption = tablename;
                t1.Rows.Clear();
                // The ToolTip has the form TABLE (SCHEMA), e.g. ORDERS (SALES). createLink and
                // deleteTableFromList recover the schema by removing the caption with its opening
                // parenthesis and then the closing one, so the two must keep this format.
                t1.ToolTip = tablename + " (" + schemaName + ")";
                DataTable dt = vsConn.TablesFolderProvider.GetDataTableDbObjectDetails(schemaName, tablename);
                t1.Brush = new MindFusion.Drawing.SolidBrush(SystemColors.Window);
                t1.TextBrush = new MindFusion.Drawing.SolidBrush(SystemColors.WindowText);
                t1.CaptionBrush = new MindFusion.Drawing.SolidBrush(SystemColors.ActiveCaptionText);
                // Row i of the node matches row i of the metadata table, so the row numbers used
                // as link targets follow the metadata's column order.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string texttowrite = dt.Rows[i]["COLNAME"].ToString();
                    t1.AddRow();
                    t1[0, i].Text = texttowrite;
                    t1[1, i].Text = dt.Rows[i]["TYPENAME"].ToString();
                }
                t1.Columns[0].ColumnStyle = MindFusion.Diagramming.ColumnStyle.AutoWidth;
                t1.Columns[1].ColumnStyle = MindFusion.Diagramming.ColumnStyle.AutoWidth;
                float r = fc.TableRowHeight;
                float h = fc.TableCaptionHeight;
                MindFusion.Drawing.LinearGradientBrush bb = new MindFusion.Drawing.LinearGradientBrush(
                  Color.DarkBlue, Color.DarkBlue, 90);
                // Registering the table lets checkForTable find it again and lets
                // addTableToolStripMenuItem_Click skip tables already shown; deleteTableFromList
                // removes the entry.
                AddedTables addTable = new AddedTables();
                addTable.TableName = tablename;
                addTable.SchemaName = schemaName;
                addTable.TableObject = t1;
                listOfAddTables.Add(addTable);
                t1.CaptionBackBrush = bb;
                t1.CaptionBrush = new MindFusion.Drawing.SolidBrush(Color.White);
                tableCount = tableCount + 1;
                // Grows the diagram bounds if the new table lies outside them.
                fc.ResizeToFitItem(t1); 
            return t1;
        }
        /// <summary>
        /// Source of the numbers in GenerateCode's output file names.
        /// </summary>
        Random rd = new Random();
        /// <summary>
        /// Encoding declaration text as XmlSchema.Write emits it through a StringWriter, which
        /// reports UTF-16. CompileSchema, geteSchemaString and saveIncludes replace it with the
        /// sutf8 text, so saved documents and the generated schema declare UTF-8.
        /// </summary>
        string sutf16 = "encoding=" + Convert.ToChar(0x22) + "utf-16" + Convert.ToChar(0x22);
        string sutf8 = "encoding=" + Convert.ToChar(0x22) + "utf-8" + Convert.ToChar(0x22);
        /// <summary>
        /// AddedTables entries, one per table node on the diagram, matched by schema and table
        /// name.
        /// </summary>
        ArrayList listOfAddTables = new ArrayList();
        /// <summary>
        /// Suffix of the sql namespace used by handleIncludes, generateAnnotation and OpenXSD.
        /// cleanup, buildLoadLinks, generateTableInfo, deleteAppSection and deleteTableFromList
        /// spell out the full namespace with this same suffix, so their queries find these
        /// attributes only while the value stays as it is.
        /// </summary>
        string db = "xdb1";
        /// <summary>
        /// Sets up the diagram, the user font, the localized menu texts and the two type combo
        /// boxes. No source or table exists yet; createSource runs later from
        /// addSourceToolStripMenuItem_Click.
        /// </summary>
        public MappingXSD()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Replaces the DrawTables behavior assigned in InitializeComponent.
            fcView.Behavior = MindFusion.Diagramming.Behavior.Modify;
            // These combo boxes are not added to any control here; they serve as lists of global
            // and built-in type names for the schema-editing helpers.
            cbGlobalTypes = new System.Windows.Forms.ComboBox();
            cbSimpleTypes = new System.Windows.Forms.ComboBox();
            this.addSourceToolStripMenuItem.Enabled = true;
            NLSize();
            this.toolStripComboBox1.ComboBox.KeyDown += new KeyEventHandler(this.ComboBox_KeyDown);
            this.toolStripComboBox1.ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            string fontName = null;
            // Font name and size come from saved user settings and the style from the control's
            // own font. The diagram's default style receives the same values so new items match.
            UserSettingsUtil.getFontName(out fontName);
            float fontSize = 0;
            UserSettingsUtil.getFontSize(out fontSize);
            userFont = new Font(fontName, fontSize, this.Font.Style);
            fc.DiagramStyle.FontFamily = fontName;
            fc.DiagramStyle.FontSize = fontSize;
            fc.DiagramStyle.FontStyle = this.Font.Style;
            fc.EnableStyledText = false;
            findSameNameToolStripMenuItem.Text = CNLS.loadString("AXSD_DISCOVER_FIND");
            addMapToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK");
            addTableToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_TA");
            addSourceToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_SRCCAP");
            removeMapToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_DEL");
            toolStripMenuItem1.Text = CNLS.loadString("AXSM_LINK_TA_DEL");
            hideToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_HIDE");
            shoiwAllToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_SHOW");
            viewSourceToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_VIEW");
            usingTextEditorToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_TEXT");
            usingXMLDesignerToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_XML");
            zoomToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_Z");
            testToolStripMenuItem.Text = CNLS.loadString("AXSM_LINK_TEST");
            findToolStripMenuItem.Text = CNLS.loadString("EDIT_SEARCH");
            fc.ShapeCustomDraw = CustomDraw.None;
            fcView.ScrollTo(fc.Bounds.Left, fc.Bounds.Top);
            fc.MeasureUnit = MeasureUnit.Millimeter;
            fc.BackBrush = new MindFusion.Drawing.PathGradientBrush(Color.White, Color.White);

            fcView.ForeColor = Color.White;


            // The diagram extent is the primary screen size plus 10 and 60, in the millimetre unit
            // set above: a 1920 by 1080 screen gives 1930 by 1140.
            fc.Bounds = new RectangleF(0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width + 10, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height + 60);
            fcView.LostFocus += new System.EventHandler(this.fc_LostFocus);

        }

        /// <summary>
        /// Repository object name and schema of the source, set in addSourceToolStripMenuItem_Click
        /// when the source came from the repository; testToolStripMenuItem_Click hands both to the
        /// test form.
        /// </summary>
        public string SavedXSRName = "";
        public string CurentObjectID = "";
        public string CurrentXSRSchema = "";
        private void fc_LostFocus(object sender, System.EventArgs e)
        {
        }


        /// <summary>
        /// Owner-draws tree text. Selected nodes get white text on dark blue, others default
        /// drawing; nodes whose ArrowTag lists links also get a light blue line from the end of
        /// their text to the tree's right edge. Each paint also refreshes the Add Map item, and any
        /// exception falls back to default drawing.
        /// </summary>
        private void tvw1_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                try
                {
                    // Add Map is enabled only after a source was added, which disables the Add
                    // Source item, and while at least one table exists; tvw1_AfterSelect,
                    // fc_TableCreated and fc_TableDeleting apply the same rule.
                    if (this.addSourceToolStripMenuItem.Enabled == false && tableCount > 0)
                    {
                        addMapToolStripMenuItem.Enabled = true;
                    }
                    else
                    {
                        addMapToolStripMenuItem.Enabled = false;
                    }
                }
                catch
                {
                }
                if ((e.State & TreeNodeStates.Selected) != 0)
                {
                    e.Graphics.FillRectangle(Brushes.DarkBlue,
           this.NodeBounds(e.Node));
                    //select font for the node
                    Font nodeFont = e.Node.NodeFont;
                    if (nodeFont == null)
                        nodeFont = ((TreeView)sender).Font;
                    Rectangle bounds = e.Bounds;
                    e.Graphics.DrawString(e.Node.Text, nodeFont,
                        System.Drawing.Brushes.White, System.Drawing.Rectangle.Inflate(bounds, 2, 0));
                }
                else
                {
                    e.DrawDefault = true;
                }
                if (e.Node.Tag != null)
                {
                    ArrowTag at = (e.Node.Tag as ArrowTag);
                    if (at != null)
                    {
                        // at.links is filled by createLink, so only tree nodes that are the source
                        // of a link get the connecting line.
                        if (at.links.Count > 0)
                        {

                            using (Pen p = new Pen(Color.Black))
                            {
                                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                                p.Width = 1;
                                p.Color = Color.LightBlue;
                                Rectangle rc = this.NodeBounds(e.Node);
                                rc.Size = new System.Drawing.Size(rc.Width + 40, rc.Height - 2);
                                // The line runs 10 pixels below the node's top, from the end of
                                // its text to the tree's full width.
                                e.Graphics.DrawLine(p, e.Node.Bounds.X + e.Node.Bounds.Width, e.Node.Bounds.Y + 10,tvw1.Width, e.Node.Bounds.Y + 10);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                e.DrawDefault = true;
                VSTrace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Completes a pending map when a table is clicked. The clicked row is found by walking row
        /// heights down from the caption, starting at the first visible row; example: top 20,
        /// caption 5, rows 4 high, scroll row 0, a click at y 31 misses row 0 (25 to 29) and hits
        /// row 1 (29 to 33). A click outside every visible row cancels the map.
        /// </summary>
        private void fc_TableClicked(object sender, NodeEventArgs e)
        {
            try
            {
                // GetType equality means only plain TableNode objects complete a map, not other
                // nodes such as the source shape.
                if (mapinprocess == true && e.Node.GetType() == typeof(TableNode))
                {
                    TableNode t2 = e.Node as TableNode;
                    if (t2 != null)
                    {
                        int rows = t2.RowCount;

                        if (rows < 0)
                        {
                            return;
                        }
                        float yy = t2.Bounds.Top + t2.CaptionHeight;
                        {
                            if (t2 != null)
                            {
                                for (int i = t2.CurrentScrollRow; i < t2.RowCount; i++)
                                {
                                    if (e.MousePosition.Y >= yy)
                                    {
                                        if (e.MousePosition.Y < yy + t2.Rows[i].Height)
                                        {
                                            // node was captured when the map started; the row
                                            // index is both the table row and the point the link
                                            // connects to.
                                            createLink(sourceShape, node, t2, i);
                                            mapinprocess = false;
                                            return;
                                        }
                                    }
                                    yy = yy + t2.Rows[i].Height;
                                }
                            }
                        }
                        mapinprocess = false;
                    }
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }

        Rectangle NodeBounds(TreeNode node)
        {
            return node.Bounds;

        }

        private void myTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            try
            {
                if ((e.State & TreeNodeStates.Selected) != 0)
                {
                    Font nodeFont = e.Node.NodeFont;
                    if (nodeFont == null)
                        nodeFont = ((TreeView)sender).Font;

                }
                else
                {
                    e.DrawDefault = true;
                }
                if (e.Node.Tag != null)
                {
                    Pen p = new Pen(Color.Black);
                    p.Width = 1;

                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }

        }
        /// <summary>
        /// Double-clicking a table's caption toggles it between full height and caption height. The
        /// full height is kept as text in HyperLink: a height of 35 is stored as 35 while the table
        /// shrinks to caption height plus 2; the next double-click parses 35 back, restores it and
        /// clears HyperLink. A value that fails to parse restores height 0.
        /// </summary>
        private void OnTableDblClicked(object sender, NodeEventArgs e)
        {
            if (e.Node.GetType() == typeof(TableNode))
            {
                object o = e.Node.HyperLink;
                TableNode t = (TableNode)e.Node;
                RectangleF r = e.Node.Bounds;
                if (e.MousePosition.Y - r.Y < t.CaptionHeight)
                {
                    bool doit = false;
                    if (o == null || o.ToString().Trim().Length == 0)
                    {
                        doit = true;
                    }
                    else
                    {
                        doit = false;
                    }
                    if (doit == true)
                    {
                        t.HyperLink = t.Bounds.Height.ToString();
                        RectangleF r2 = t.Bounds;
                        r2.Height = t.CaptionHeight + 2;
                        t.Bounds = r2;
                    }
                    else
                    {
                        float f = 0;
                        try
                        {
                            f = float.Parse(o.ToString());
                        }
                        catch
                        {
                        }
                        RectangleF r2 = t.Bounds;
                        r2.Height = f;
                        t.Bounds = r2;
                        t.HyperLink = "";
                    }
                }
                else
                {
                    int start_row = t.CurrentScrollRow;
                    float row = (r.Y - t.CaptionHeight) / t.RowHeight;
                }
            }
        }

        /// <summary>
        /// Creates a shape node and a ControlNode hosting a SearchableTreeView, attaches the
        /// control to the shape so they move together, and returns the shape with the tree through
        /// tc. The tree's Tag points to its ControlNode for the realignment code.
        /// </summary>
        ShapeNode createTreeView(float l, float t, float w, float h, out SearchableTreeView tc)
        {
            // The shape is 50 units taller than requested, while the control sits 6 units lower
            // and is 6 shorter, so the shape frames it.
            ShapeNode sn = fc.Factory.CreateShapeNode(l, t, w, h + 50);
            sn.TextFormat.LineAlignment =
                StringAlignment.Near;
            sn.Pen = new MindFusion.Drawing.Pen(Color.LightGray);
            sn.ShadowBrush = new MindFusion.Drawing.SolidBrush(Color.LightGray);
            sn.Brush = new MindFusion.Drawing.SolidBrush(Color.White);
            // Must be set before the ControlNode is constructed, since the new node creates its
            // control from this type; the cast to SearchableTreeView below depends on it.
            this.fcView.DefaultControlType = typeof(SearchableTreeView);
            ControlNode cn = new ControlNode(this.fcView);
            if (cn != null)
            {
                cn.Bounds = new RectangleF(l, t+6, w, h-6);
                fc.Nodes.Add(cn);
            }
            SearchableTreeView t1 = cn.Control as SearchableTreeView;
            tc = t1;
            if (t1 != null)
            {
                if (userFont != null)
                {
                    t1.Font = userFont;
                }
                // adjustArrows and tv_AfterExpand go from the tree back to its diagram node
                // through this Tag.
                t1.Tag = cn;
                t1.AfterExpand += new TreeViewEventHandler(tv_AfterExpand);
                t1.AfterCollapse += new TreeViewEventHandler(tv_Collapse);
                t1.BorderStyle = BorderStyle.None;
            }
            cn.EnabledHandles = AdjustmentHandles.None;
            cn.HandlesStyle = HandlesStyle.SquareHandles;
            // createLink finds the ControlNode again as the first attached node of sn's
            // subordinate group, which this attachment creates.
            cn.AttachTo(sn, 0, 5, 99, 99);
            sn.Move(l, t);
            return sn;
        }

       #region CreateLink
        DiagramLink createLink(ShapeNode t1, int i1, ShapeNode t2, int i2, int par1, int par2)
        {
            ControlNode cn1 = t1.SubordinateGroup.AttachedNodes[0] as ControlNode;
            ControlNode cn2 = t2.SubordinateGroup.AttachedNodes[0] as ControlNode;
            TreeView tv1 = cn1.Control as TreeView;
            TreeView tv2 = cn2.Control as TreeView;
            DiagramNode box = fc.Selection.Nodes[0];
            ArrayList listSourceDest = new ArrayList();
            if (box.GetType() == typeof(TableNode))
            {
                TableNode t3 = (TableNode)box;
                if (tv1 != null && tv2 != null)
                {
                    DiagramLink l = fc.Factory.CreateDiagramLink(cn1, t3, 1);
                    if (l != null)
                    {
                        l.Brush = new MindFusion.Drawing.SolidBrush(Color.Blue);
                        l.SegmentCount = 3;
                        if (par1 != -1)
                        {
                            adjustLinkPoint(l, 0, tv1.Nodes[par1].Nodes[i1], cn1);
                            listSourceDest.Add(tv1.Nodes[par1].Nodes[i1]);
                            tv1.Nodes[par1].Nodes[i1].Tag = l;
                        }
                        else
                        {
                            adjustLinkPoint(l, 0, tv1.Nodes[i1], cn1);
                            listSourceDest.Add(tv1.Nodes[i1]);
                            tv1.Nodes[i1].Tag = l;
                        }

                        if (par2 != -1)
                        {
                            adjustLinkPoint(l, l.ControlPoints.Count - 1, tv2.Nodes[par2].Nodes[i2], cn2);
                            listSourceDest.Add(tv2.Nodes[par2].Nodes[i2]);
                        }
                        else
                        {
                            adjustLinkPoint(l, l.ControlPoints.Count - 1, tv2.Nodes[i2], cn2);
                            listSourceDest.Add(tv2.Nodes[i2]);
                        }
                        ArrowTag at = new ArrowTag();
                        l.Tag = listSourceDest;
                    }
                }
            }
            return null;
        }
 
        #endregion

        #region Generate DataTableInfo and Annotation

        /// <summary>
        /// Deselect all Node
        /// </summary>
        public void DeSelectAllTable()
        {
            for (int ii = 0; ii < tableCount; ii++)
            {
                fc.Nodes[ii].Selected = false;
            }
        }

        /// <summary>
        /// Find a table that was already added to the diagram
        /// </summary>
        TableNode checkForTable(string schemaName, string tableName)
        {
            TableNode exTable = null;
            for (int i = 0; i < listOfAddTables.Count; i++)
            {
                AddedTables at = listOfAddTables[i] as AddedTables;
                if (at.SchemaName == schemaName && at.TableName == tableName)
                {
                    exTable = at.TableObject;
                    break;
                }
            }
            return exTable;
        }




       #endregion

        #region GenrateCode

        /// <summary>
        /// Clean up the XSD before passing for generation
        /// </summary>
        /// <param name="xdoc"></param>
        private void cleanup(XmlDocument xdoc)
        {
            try
            {
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
                nsmgr.AddNamespace("sql", "http://www.ibm.com/xmlns/prod/db2/xdb1");

                int count = xdoc.SelectNodes("//*[@sql:column]", nsmgr).Count;
                for (int i = 0; i < count; i++)
                {
                    XmlAttributeCollection xc = xdoc.SelectNodes("//*[@sql:column]", nsmgr)[0].Attributes;
                    // Attributes are looked up by their literal name with the sql prefix, the form
                    // generateAnnotation writes. Each removal has its own handler, so one failure
                    // does not stop the rest.
                    try
                    {
                        xc.Remove(xc["sql:column"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:rowSet"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:locationPath"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:truncate"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:condition"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:expression"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:normalization"]);
                    }
                    catch
                    {
                    }
                    try
                    {
                        xc.Remove(xc["sql:contentHandling"]);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
       /// <summary>
       /// Recreates links for one tree node from annotations the source file already had. For each
       /// element with sql:column it resolves the sql:rowSet value to a table and schema through
       /// the sql:table entries; when the element's sql:locationPath equals buildTreePath for nd,
       /// it obtains the table from createtable and links nd to the row whose column name matches.
       /// DecodeSchema2 calls it for each tagged node it builds.
       /// </summary>
       private void buildLoadLinks(TreeNode nd)
        {
            try
            {
                
                XmlDocument xdoc2 = null;

                // Nothing to restore when no file was loaded or it was empty.
                if (xdocLoadLinks == null ||xdocLoadLinks.InnerXml.Length == 0)
                {
                    return;
                }
                xdoc2 = xdocLoadLinks;
                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc2.NameTable);
                nsmgr.AddNamespace("sql", "http://www.ibm.com/xmlns/prod/db2/xdb1");
                for (int i = 0; i < xdoc2.SelectNodes("//*[@sql:column]", nsmgr).Count; i++)
                {
                    string colname = xdoc2.SelectNodes("//*[@sql:column]", nsmgr)[i].SelectSingleNode("@sql:column", nsmgr).InnerText;
                    string rowset = xdoc2.SelectNodes("//*[@sql:column]", nsmgr)[i].SelectSingleNode("@sql:rowSet", nsmgr).InnerText;
                    string tableName = "";
                    string tableSchema = "";
                    // The first sql:rowSet entry with the same text decides the table; later
                    // entries with that text are ignored.
                    for (int j = 0; j < xdoc2.SelectNodes("//sql:rowSet", nsmgr).Count; j++)
                    {
                        if (xdoc2.SelectNodes("//sql:rowSet", nsmgr)[j].InnerText == rowset)
                        {
                            tableName = xdoc2.SelectNodes("//sql:rowSet", nsmgr)[j].ParentNode.SelectSingleNode("sql:name", nsmgr).InnerText;
                            tableSchema = xdoc2.SelectNodes("//sql:rowSet", nsmgr)[j].ParentNode.SelectSingleNode("sql:SQLSchema", nsmgr).InnerText;

                            break;
                        }
                    }
                    // A mapped element missing its type or locationPath attribute makes these
                    // reads throw, and the catch below ends the whole scan for this node.
                    string type = xdoc2.SelectNodes("//*[@sql:column]", nsmgr)[i].SelectSingleNode("@type").InnerText;
                    string colType = "";
                    string path1 = xdoc2.SelectNodes("//*[@sql:column]", nsmgr)[i].SelectSingleNode("@sql:locationPath", nsmgr).InnerText;
                    string path2 = buildTreePath(nd, out colType);
                    bool nulldef = true;

                    // Paths compare as plain strings: a location path /order/item matches a tree
                    // node whose buildTreePath result is /order/item.
                    if (path1 == path2)
                    {
                        TableNode t2 = null;  
                        t2 = createtable(tableSchema, tableName, out nulldef);
                        int row = -1;
                        if (t2 != null)
                        {
                            // Without metadata the table is greyed and the annotated column is
                            // added as a VARCHAR row unless a row with that name exists, so the
                            // link still has a target.
                            if (nulldef == false)
                            {
                                t2.Brush = new MindFusion.Drawing.SolidBrush(SystemColors.InactiveCaption);
                                t2.Pen = new MindFusion.Drawing.Pen(SystemColors.InactiveBorder);
                                t2.CaptionBrush = new MindFusion.Drawing.SolidBrush(SystemColors.GradientInactiveCaption); ;
                                if (t2.Rows.Count == 0)
                                {
                                    t2.AddRow();
                                    t2[0, 0].Text = colname;
                                    t2[1, 0].Text = "VARCHAR";
                                }
                                else
                                {
                                    // addrow is set when the column is already present; the row is
                                    // added only when it stays false.
                                    bool addrow = false;
                                    for (int ii = 0; ii < t2.Rows.Count; ii++)
                                    {
                                        if (t2[0, ii].Text == colname)
                                        {
                                            addrow = true;
                                            break;
                                        }
                                    }
                                    if (addrow == false)
                                    {
                                        int ttrow = t2.AddRow();
                                        t2[0, ttrow].Text = colname;
                                        t2[1, ttrow].Text = "VARCHAR";
                                    }
                                }
                            }
                            // The row is found by exact name, so a column spelled with other case
                            // in the annotation gets no link.
                            for (int ii = 0; ii < t2.Rows.Count; ii++)
                            {
                                if (t2[0, ii].Text == colname)
                                {
                                    row = ii;
                                    string p = t2[1, ii].Text;
                                    break;
                                }
                            }
                            if (row != -1)
                            {
                                createLink(sourceShape, nd, t2, row);
                            }     
                        }
                    }
                }



            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Handles an element defined in an included file. Such elements are absent from xdoc,
        /// which holds only the main schema, so the sql attributes go onto the schema object as
        /// UnhandledAttributes, and the include's file name and local path are recorded in
        /// sourceURIS for saveIncludes to write that schema back.
        /// </summary>
        private void handleIncludes(ArrowTag obj, XmlSchemaElement elem, String rowset)
        {
            ArrayList list = new ArrayList();
            XmlAttribute sqlcolumn_cond=null;
            XmlAttribute sqlcolumn_contenthandling=null;
            XmlAttribute sqlcolumn_ExpressionAttribute=null;
            XmlAttribute sqlcolumn_NormalizationAttribute=null;
            XmlAttribute sqlcolumn_TruncAttribute=null;
            XmlDocument columnDoc = new XmlDocument();
            XmlAttribute sqlcolumn_attrib = columnDoc.CreateAttribute("sql:column", "http://www.ibm.com/xmlns/prod/db2/" + db);
            sqlcolumn_attrib.Value = obj.colName;
            list.Add(sqlcolumn_attrib);
            XmlDocument locationPathDoc = new XmlDocument();
            XmlAttribute locationPathAttributeColumn = locationPathDoc.CreateAttribute("sql:locationPath", "http://www.ibm.com/xmlns/prod/db2/" + db);
            locationPathAttributeColumn.Value = obj.SourceLocation;
            list.Add(locationPathAttributeColumn);
            XmlDocument rowSetDoc = new XmlDocument();
            XmlAttribute rowSetAttribute = rowSetDoc.CreateAttribute("sql:rowSet", "http://www.ibm.com/xmlns/prod/db2/" + db);
            rowSetAttribute.Value = rowset;
            list.Add(rowSetAttribute);
            if (obj.Condition != null && obj.Condition.Trim().Length > 0)
            {
                XmlDocument conditionDoc = new XmlDocument();
                sqlcolumn_cond = conditionDoc.CreateAttribute("sql:condition", "http://www.ibm.com/xmlns/prod/db2/" + db);
                sqlcolumn_cond.Value = obj.Condition;
                list.Add(sqlcolumn_cond);
            }
            if (obj.ContentHandling != null && obj.ContentHandling.Length > 0)
            {
                XmlDocument contentHandlingDoc = new XmlDocument();
                sqlcolumn_contenthandling = contentHandlingDoc.CreateAttribute("sql:contentHandling", "http://www.ibm.com/xmlns/prod/db2/" + db);
                sqlcolumn_contenthandling.Value = obj.ContentHandling;
                list.Add(sqlcolumn_contenthandling);
            }
            if (obj.Expresssion != null && obj.Expresssion.Trim().Length > 0)
            {
                XmlDocument expressionDoc = new XmlDocument();
                sqlcolumn_ExpressionAttribute = expressionDoc.CreateAttribute("sql:expression", "http://www.ibm.com/xmlns/prod/db2/" + db);
                sqlcolumn_ExpressionAttribute.Value = obj.Expresssion;
                list.Add(sqlcolumn_ExpressionAttribute);
            }
            if (obj.Normalization != null && obj.Normalization.Length > 0)
            {
                XmlDocument normalizationDoc = new XmlDocument();
                sqlcolumn_NormalizationAttribute = normalizationDoc.CreateAttribute("sql:normalization", "http://www.ibm.com/xmlns/prod/db2/" + db);
                sqlcolumn_NormalizationAttribute.Value = obj.Normalization;
                list.Add(sqlcolumn_NormalizationAttribute);
            }
            if (obj.Truncate.ToString() != null)
            {
                XmlDocument truncateDoc = new XmlDocument();
                sqlcolumn_TruncAttribute = truncateDoc.CreateAttribute("sql:truncate", "http://www.ibm.com/xmlns/prod/db2/" + db);
                // bool.ToString gives True or False; lowering yields true or false, the XML Schema
                // boolean spelling.
                sqlcolumn_TruncAttribute.Value = obj.Truncate.ToString().ToLowerInvariant();
                list.Add(sqlcolumn_TruncAttribute);
            }
            XmlAttribute[] sqlAttributes = (XmlAttribute[])list.ToArray(typeof(XmlAttribute));
            // Assigning replaces any unhandled attributes the element already had, so a later
            // mapping of the same element overwrites the earlier one.
            elem.UnhandledAttributes = sqlAttributes;

            if (sourceURIS == null)
            {
                sourceURIS = new Hashtable();
            }
            string tempuri = "";
            string fname = "";
            tempuri = elem.SourceUri;
            tempuri = tempuri.Replace("file:///", "");
            tempuri = tempuri.Replace("file://", "");
            tempuri = tempuri.Replace("file:", "");
            tempuri = tempuri.Replace("/", "\\");
            // The key is the file name without path and extension plus .xsd, e.g. inc.xsd;
            // saveIncludes builds its keys from SchemaLocation the same way.
            fname = extractFilenameFromPath(tempuri);
            fname = fname + ".xsd";
            // The first path recorded for a name is kept; later elements of the same include add
            // nothing.
            if (!sourceURIS.Contains(fname))
            {
                sourceURIS.Add(fname, tempuri);
            }
        }
        /// <summary>
        /// Include file name to local path, built by handleIncludes and read by saveIncludes;
        /// GenerateCode sets a new table before each run.
        /// </summary>
        Hashtable sourceURIS=null;
        /// <summary>
        /// Returns the part before the last dot of the last path segment. Example: C:\a\inc.xsd
        /// gives inc, and b.c.xsd gives c because only the segment before the extension is kept. A
        /// name without a dot makes the index negative; the exception is caught and an empty string
        /// returned. Splitting uses the platform directory separator, and both callers turn slashes
        /// into backslashes first.
        /// </summary>
        private string extractFilenameFromPath(string filename)
        {
            char[] splitter;
            char[] splitter2;
            char[] splitter3 = { System.IO.Path.DirectorySeparatorChar };
            splitter = splitter3;
            char[] splitt2 = { '.' };
            splitter2 = splitt2;
            string[] parts = null;
            string[] filenameOnly = null;
            string newdir = "";
            string filenameWOext = "";
            try
            {
                parts = filename.Split(splitter);
                string filen = parts[parts.Length - 1];
                filenameOnly = filen.Split(splitter2);
                filenameWOext = filenameOnly[filenameOnly.Length - 2];
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    if (newdir.Length == 0)
                    {
                        newdir = parts[i];
                    }
                    else
                    {
                        newdir = newdir + "\\" + parts[i];
                    }
                }
                newdir = newdir + "\\";
            }
            catch (Exception ex)
            {
                return filenameWOext;
            }
            return filenameWOext;
        }
        /// <summary>
        /// Writes each included schema that received mappings back to its local file. An include is
        /// handled when its file-name key, built as in handleIncludes, is in sourceURIS: its Schema
        /// is serialized, the declaration switched to UTF-8, stamped ids removed, and the file
        /// overwritten. GenerateCode calls it after building the main output, with sourceURIS
        /// already set.
        /// </summary>
        private void saveIncludes()
        {
            for (int i = 0; i < schema.Includes.Count; i++)
            {
                XmlSchemaInclude xsdI = schema.Includes[i] as XmlSchemaInclude;
                string filename = "";
                filename = xsdI.SchemaLocation;
                filename = filename.Replace("/", "\\");
                filename = extractFilenameFromPath(filename);
                filename = filename + ".xsd";
                if (sourceURIS.Contains(filename))
                {
                    string loc = (string)sourceURIS[filename];
                    XmlSchema xs = null;
                    xs = xsdI.Schema;
                    if (xs!=null)
                    {
                        StringWriter sw = new StringWriter();
			            xs.Write(sw);
			            string edSchema = sw.ToString();
                        XmlDocument xdoc2 = new XmlDocument();
                        // XmlDocument.Save uses the encoding named in the declaration, so swapping
                        // the text makes the saved file UTF-8.
                        edSchema = edSchema.Replace(sutf16, sutf8);
				        xdoc2.LoadXml(edSchema);
                        tryremoveIDsFromGenCode(xdoc2);
                        
                        // generateDependentXsdFiles marked the fetched include read-only.
                        if (File.Exists(loc))
                        {
                            new FileInfo(loc).IsReadOnly = false;
                        }
                        xdoc2.Save(loc);
                    }
                }
            }
        }
        /// <summary>
        /// Adds the sql attributes for one link to the matching element in xdoc. Elements with a
        /// SourceUri go to handleIncludes instead. Other objects are matched by the id
        /// newTaggedNode stamped on them, and the first xdoc element whose id equals it receives
        /// the attributes. An empty rowset, a null object or an object without id adds nothing.
        /// </summary>
        private void generateAnnotation(ArrowTag obj, XmlSchemaObject sc, String rowset)
        {
            if (rowset == null || rowset.Length == 0)
            {
                return;
            }
            String id = "";
            if (sc != null)
            {

                XmlSchemaElement element = sc as XmlSchemaElement;
                // Elements with a non-blank SourceUri are treated as coming from an included file.
                if (element != null && element.SourceUri.Trim().Length > 0)
                {
                    handleIncludes(obj, element, rowset);
                    return;
                }
                else if (element == null)
                {
                    XmlSchemaSimpleType simpleElement = sc as XmlSchemaSimpleType;
                    if (simpleElement != null)
                    {
                        id = simpleElement.Id;
                    }
                    else
                    {
                        XmlSchemaComplexType complexElement = sc as XmlSchemaComplexType;
                        if (complexElement != null)
                        {
                            id = complexElement.Id;
                        }
                        else
                        {
                            XmlSchemaAttribute attributeElement = sc as XmlSchemaAttribute;
                            if (attributeElement != null)
                            {
                                id = attributeElement.Id;
                            }
                        }
                    }
                }
                else
                {
                    id = element.Id;
                }
                // Objects without a stamped id, such as ones added through the edit menus after
                // decoding, cannot be located in xdoc and are skipped.
                if (id.Trim().Length == 0)
                {
                    return;
                }
                for (int i = 0; i < xdoc.SelectNodes("//*[@id]").Count; i++)
                {
                    if (xdoc.SelectNodes("//*[@id]")[i].SelectSingleNode("@id") != null && xdoc.SelectNodes("//*[@id]")[i].SelectSingleNode("@id").InnerText == id)
                    {
                        XmlNode idNode = xdoc.SelectNodes("//*[@id]")[i];
                        XmlAttribute tableAttribute = xdoc.CreateAttribute("sql", "column", "http://www.ibm.com/xmlns/prod/db2/" + db);
                        tableAttribute.Value = obj.colName;
                        XmlAttribute locationPathAttributeColumn = xdoc.CreateAttribute("sql", "locationPath", "http://www.ibm.com/xmlns/prod/db2/" + db);
                        locationPathAttributeColumn.Value = obj.SourceLocation;
                        string xSD = xdoc.OuterXml;
                        // When xdoc binds q1 to the target namespace, as OpenXSD arranges for
                        // schemas that have one, the path's first step gets that prefix:
                        // /order/item becomes /q1:order/item. Substring drops the leading slash
                        // before the prefix is added.
                        if (xSD.IndexOf(" xmlns:q1=" + Convert.ToChar(0x22) + schema.TargetNamespace + Convert.ToChar(0x22)) >= 0)
                        {
                            locationPathAttributeColumn.Value = "/q1:" + locationPathAttributeColumn.Value.Substring(1, obj.SourceLocation.Length - 1);
                        }
                        XmlAttribute rowSetAttribute = xdoc.CreateAttribute("sql", "rowSet", "http://www.ibm.com/xmlns/prod/db2/" + db);
                        rowSetAttribute.Value = rowset;
                        XmlAttribute condAttribute = null;
                        if (obj.Condition != null && obj.Condition.Trim().Length > 0)
                        {
                            condAttribute = xdoc.CreateAttribute("sql", "condition", "http://www.ibm.com/xmlns/prod/db2/" + db);
                            condAttribute.Value = obj.Condition;
                        }
                        XmlAttribute contentAttribute = null;
                        if (obj.ContentHandling != null && obj.ContentHandling.Length > 0)
                        {
                            contentAttribute = xdoc.CreateAttribute("sql", "contentHandling", "http://www.ibm.com/xmlns/prod/db2/" + db);
                            contentAttribute.Value = obj.ContentHandling;
                        }
                        XmlAttribute ExpressionAttribute = null;
                        if (obj.Expresssion != null && obj.Expresssion.Trim().Length > 0)
                        {
                            ExpressionAttribute = xdoc.CreateAttribute("sql", "expression", "http://www.ibm.com/xmlns/prod/db2/" + db);
                            ExpressionAttribute.Value = obj.Expresssion;
                        }
                        XmlAttribute NormalizationAttribute = null;
                        if (obj.Normalization != null && obj.Normalization.Length > 0)
                        {
                            NormalizationAttribute = xdoc.CreateAttribute("sql", "normalization", "http://www.ibm.com/xmlns/prod/db2/" + db);
                            NormalizationAttribute.Value = obj.Normalization;
                        }
                        XmlAttribute TruncAttribute = null;
                        // Here sql:truncate is written only when Truncate is true, with the value
                        // true.
                        if (obj.Truncate == true)
                        {
                            TruncAttribute = xdoc.CreateAttribute("sql", "truncate", "http://www.ibm.com/xmlns/prod/db2/" + db);
                            TruncAttribute.Value = obj.Truncate.ToString().ToLowerInvariant();
                        }
                        XmlNode prevNamesAttribute = idNode.SelectSingleNode("@name");
                        XmlAttribute prevNamesAttributeX = prevNamesAttribute as XmlAttribute;
                        // Each InsertAfter puts its attribute directly after @name, pushing
                        // earlier inserts right, so the last inserted comes first. With everything
                        // present the order becomes name, column, expression, condition,
                        // locationPath, rowSet, normalization, contentHandling, truncate. Without
                        // @name the reference is null and each insert goes to the start of the
                        // list, giving the same relative order.
                        if (TruncAttribute != null)
                        {
                           idNode.Attributes.InsertAfter(TruncAttribute, prevNamesAttributeX);
                        }
                        if (contentAttribute != null)
                        {
                            idNode.Attributes.InsertAfter(contentAttribute, prevNamesAttributeX);
                        }
                        if (NormalizationAttribute != null)
                        {
                            idNode.Attributes.InsertAfter(NormalizationAttribute, prevNamesAttributeX);
                        }
                        idNode.Attributes.InsertAfter(rowSetAttribute, prevNamesAttributeX);
                        idNode.Attributes.InsertAfter(locationPathAttributeColumn, prevNamesAttributeX);
                        if (condAttribute != null)
                        {
                            idNode.Attributes.InsertAfter(condAttribute, prevNamesAttributeX);
                        }
                        if (ExpressionAttribute != null)
                        {
                            idNode.Attributes.InsertAfter(ExpressionAttribute, prevNamesAttributeX);
                        }

                        idNode.Attributes.InsertAfter(tableAttribute, prevNamesAttributeX);
                        break;
                        
                    }
                }

            }
        }
        /// <summary>
        /// Removes the id attribute from each element that has one, as stamped by newTaggedNode, so
        /// the ids stay out of the written output. After a pass it queries again and calls itself
        /// while any remain.
        /// </summary>
        private void tryremoveIDsFromGenCode(XmlDocument xdoc2)
        {
            for (int i = 0; i < xdoc2.SelectNodes("//*[@id]").Count; i++)
            {
                for (int j = 0; j < xdoc2.SelectNodes("//*[@id]")[i].Attributes.Count; j++)
                {
                    // The upper-cased comparison picks the attribute named id in any case; the
                    // first such attribute on each element is removed.
                    if (xdoc2.SelectNodes("//*[@id]")[i].Attributes[j].Name.ToUpperInvariant() == "ID")
                    {
                        xdoc2.SelectNodes("//*[@id]")[i].Attributes.Remove(xdoc2.SelectNodes("//*[@id]")[i].Attributes[j]);
                        break;
                    }
                }
            }
            if (xdoc2.SelectNodes("//*[@id]").Count > 0)
            {
                tryremoveIDsFromGenCode(xdoc2);
            }

        }
        /// <summary>
        /// Converts a tree node to the slash path used as sql:locationPath and returns its type
        /// text through dtype. Example: root inv.xsd, node inv.xsd/order/sequence/item : string.
        /// Removing the root text gives /order/sequence/item : string, dropping /sequence gives
        /// /order/item : string, and cutting each step one character before its colon leaves
        /// /order/item. dtype becomes the text from the colon on without it, here string with a
        /// leading space.
        /// </summary>
        private string buildTreePath(TreeNode nd, out string dtype)
        {
            string dType = nd.Text;
            if (dType.IndexOf(":") >= 0)
            {
                dType = dType.Substring(dType.IndexOf(":"), dType.Length - dType.IndexOf(":"));
            }
            else
            {
                dType = "";
            }
            dtype = dType.Replace(":", "");
            // Setting the separator here also fixes the FullPath format other code reads, such as
            // the path comparison in findSameNameToolStripMenuItem_Click.
            tvw1.PathSeparator = "/";
            string path1 = nd.FullPath;
             path1 = path1.Replace(tvw1.Nodes[0].Text, "");
            path1 = path1.Replace("/sequence", "");
            path1 = path1.Replace("/choice", "");
            string[] pparts = path1.Split('/');
            string fullPath1 = "/";
            // Image index 2 is what DecodeSchema2 gives attribute nodes, so the last step gets an
            // @, as in /order/@id.
            if (nd.ImageIndex == 2)
            {
                pparts[pparts.Length-1] = "@"+pparts[pparts.Length - 1];
            }
            for (int i = 0; i < pparts.Length; i++)
            {
                string p = pparts[i];
                if (p.IndexOf(":") >= 0)
                {
                    // Tree texts have the form name : type, so cutting one character before the
                    // colon also removes the space: item : string gives item.
                    p = p.Substring(0, p.IndexOf(":")-1);
                }
                fullPath1 = fullPath1 + "/" + p;
            }
            // The loop starts from / and adds / before every part, including the empty first one,
            // so the text begins ///; dropping two characters leaves a single leading slash.
            if (fullPath1.Length > 0 && fullPath1.IndexOf("/") >= 0)
            {
                fullPath1 = fullPath1.Substring(2, fullPath1.Length - 2);
            }
            return fullPath1;
        }
        /// <summary>
        /// Builds database/schema/table/column for a table row, e.g. SAMPLE/SALES/ORDERS/ID, and
        /// returns the type and column name cells through the out parameters. The database name
        /// comes from the open connection, with xdb1 as the default. On an exception the path built
        /// so far, possibly empty, is returned.
        /// </summary>
        private string buildTablePath(TableNode ts, int row, out string dtype, out string colName, String schemaname)
        {
            string path1 = "";
            dtype = "";
            colName = "";
            try
            {
                string dbName="xdb1";
                if (vsConn != null && vsConn.DbConnectionInst != null && vsConn.DbConnectionInst.Database != null)
                {
                    dbName = vsConn.DbConnectionInst.Database;
                }
                path1 = dbName + "/" + schemaname + "/" + ts.Caption + "/" + ts[0, row].Text;

                string dType = ts[1, row].Text;
                 dtype = dType;
                colName = ts[0, row].Text;
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
                return path1;
            }
            return path1;
        }
        /// <summary>
        /// createLink
        /// </summary>
        DiagramLink createLink(ShapeNode t1, TreeNode i1, TableNode ts2, int row)
        {

            string schema = "";
            schema = ts2.ToolTip;
            schema = schema.Replace(ts2.Caption + " (", "");
            schema = schema.Replace(")", "");

            ControlNode cn = t1.SubordinateGroup.AttachedNodes[0] as ControlNode;
            TreeView tv1 = cn.Control as TreeView;
            ArrayList listSourceDest = new ArrayList();
            t1.HandlesStyle = HandlesStyle.DashFrame;
            if (tv1 != null && ts2 != null)
            {
                // The third argument picks the row to connect to; createtable set ConnectionStyle
                // to Rows for this.
                DiagramLink l = fc.Factory.CreateDiagramLink(cn, ts2, row);
                l.Pen = new MindFusion.Drawing.Pen(Color.LightBlue);
                l.BaseShape = ArrowHeads.None;
                l.HeadShape = ArrowHeads.Circle;
                l.SegmentCount = 1;
                l.IntermediateShape = ArrowHeads.Circle;
                l.HandlesStyle = HandlesStyle.SquareHandles;
                l.Shape = LinkShape.Polyline;
                l.HeadShapeSize = 2;
                l.BaseShapeSize = 2;
                l.IntermediateShapeSize = 3;
                l.HeadPen = new MindFusion.Drawing.Pen(Color.LightBlue);
                // Moves the tree end onto the middle of i1's row in the tree; adjustLinkPoint also
                // replaces the circle head set above with an arrow.
                adjustLinkPoint(l, 0, i1, cn);
                listSourceDest.Add(i1);
                if (l != null)
                {
                    // Only tree nodes built by newTaggedNode carry an ArrowTag; the link joins its
                    // list, which tvw1_DrawNode uses for the connecting line and the removal code
                    // takes entries from.
                    ArrowTag at = i1.Tag as ArrowTag;
                    if (at != null)
                    {
                        at.links.Add(l);
                    }
                }
                ArrowTag source = new ArrowTag(); 
                string cp = "";
                string lp = buildTreePath(i1, out cp);
                string sr = "";
                string colName = "";
                string tp = buildTablePath(ts2, row, out sr, out colName, schema);
                source.SourceLocation = lp;
                source.SourceDataType = cp;
                source.TargetLocation = tp;
                source.tableName = ts2.Caption;
                source.schema = schema;
                source.colName = colName;
                source.TargetDataType = sr;

                // Order matters: index 0 is the tree node added above, index 1 this ArrowTag, then
                // the table, the row and the rowset at index 4, as GenerateCode reads them.
                listSourceDest.Add(source);
                listSourceDest.Add(ts2);
                listSourceDest.Add(row);
                // The table's Tag is a DataTable logging every mapping to it: tree path, table
                // path, row and rowset. The Rowset column's MAX property holds the highest suffix
                // issued. A first mapping to a row uses suffix 0; mapping again to a logged row
                // takes MAX plus 1. Example for ORDERS in SALES: row 2 gets SALES_AXSD_ORDERS0,
                // row 3 also gets suffix 0, a second mapping to row 2 gets 1 and a third gets 2.
                if (ts2.Tag == null)
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add("Linkpath");
                    dt.Columns.Add("ColumnPath");
                    dt.Columns.Add("Rowno");
                    dt.Columns.Add("Rowset");
                    dt.Columns["Rowset"].ExtendedProperties.Add("MAX", 0);
                    object[] row11 = new object[4];
                    row11[0] = lp;
                    row11[1] = tp;
                    row11[2] = row;
                    row11[3] = schema + "_AXSD_" + ts2.Caption + "0";
                    dt.Rows.Add(row11);
                    ts2.Tag = dt;
                    listSourceDest.Add(schema + "_AXSD_" + ts2.Caption + "0");
                }
                else
                {
                    DataTable dt11 = ts2.Tag as DataTable;
                    object[] tmprow = new object[4];
                    bool f = false;
                    for (int iii = 0; iii < dt11.Rows.Count; iii++)
                    {
                        if (dt11.Rows[iii]["Rowno"].ToString() == row.ToString())
                        {
                            {
                                object rowsetv = dt11.Columns["Rowset"].ExtendedProperties["MAX"];
                                int rMAX = int.Parse(rowsetv.ToString());
                                rMAX = rMAX + 1;
                                tmprow[3] = schema + "_AXSD_" + ts2.Caption + rMAX.ToString();
                                listSourceDest.Add(schema + "_AXSD_" + ts2.Caption + rMAX.ToString());
                                dt11.Columns["Rowset"].ExtendedProperties["MAX"] = rMAX;
                                f = true;
                            }
                            break;
                        }
                    }
                    // No earlier mapping to this row: suffix 0 is shared with other first mappings
                    // to the table, and MAX stays unchanged.
                    if (f == false)
                    {
                        object rowsetv = dt11.Columns["Rowset"].ExtendedProperties["MAX"];
                        int rMAX = int.Parse(rowsetv.ToString());
                        tmprow[3] = schema + "_AXSD_" + ts2.Caption + "0";
                        listSourceDest.Add(schema + "_AXSD_" + ts2.Caption + "0");
                    }
                    tmprow[0] = lp;
                    tmprow[1] = tp;
                    tmprow[2] = row;
                    dt11.Rows.Add(tmprow);

                    ts2.Tag = dt11;
                }
                ((DiagramItem)l).Tag = listSourceDest;
            }
            // Repainting the tree draws the connecting line for the node that just gained a link.
            tvw1.Refresh();
            return null;
        }

        #endregion


        #region Event Handlers



        /// <summary>
        /// Each facet item adds its facet kind with a starting value, here 1, to the selected
        /// simple type through AddFacet; the message appears when the selection is not a simple
        /// type with a restriction.
        /// </summary>
        private void mnuFacetEnumeration_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaEnumerationFacet(), "1", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetMaxExclusive_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaMaxExclusiveFacet(), "101", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetMaxInclusive_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaMaxInclusiveFacet(), "100", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetMinExclusive_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaMinExclusiveFacet(), "0", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetMinInclusive_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaMinInclusiveFacet(), "1", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetFractionDigits_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaFractionDigitsFacet(), "2", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetLength_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaLengthFacet(), "16", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetMaxLength_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaMaxLengthFacet(), "16", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetMinLength_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaMinLengthFacet(), "1", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetTotalDigits_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaTotalDigitsFacet(), "8", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetPattern_Click(object sender, System.EventArgs e)
        {
            // The starting pattern [0-9] matches a single digit.
            bool suceeded = AddFacet(new XmlSchemaPatternFacet(), "[0-9]", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }
        private void mnuFacetWhiteSpace_Click(object sender, System.EventArgs e)
        {
            bool suceeded = AddFacet(new XmlSchemaWhiteSpaceFacet(), "collapse", TreeViewImages.Facet);
            if (!suceeded) MessageBox.Show("Cannot add an element to this item.");
        }


        /// <summary>
        /// CreateNode first adds and selects a child under the current selection, so n.Parent is
        /// the item being annotated. Under the root the annotation becomes a schema item; otherwise
        /// it is assigned to the parent's tagged object when that is an annotatable schema object,
        /// and the new node is removed again when it is not.
        /// </summary>
        private void mnuAddAnnotation_Click(object sender, System.EventArgs e)
        {
            XmlSchemaAnnotation ann = new XmlSchemaAnnotation();
            TreeNode n = CreateNode("--annotation--");
            if (n.Parent == tvw1.Nodes[0])
            {
                AddToCollection(schema.Items, ann, n, TreeViewImages.Annotation);
            }
            else
            {
                XmlSchemaAnnotated annotatedParent = n.Parent.Tag as XmlSchemaAnnotated;
                if (annotatedParent != null)
                {
                    annotatedParent.Annotation = ann;
                    n.Tag = ann;
                    n.ImageIndex = (int)TreeViewImages.Annotation;
                    n.SelectedImageIndex = (int)TreeViewImages.Annotation;
                    this.CompileSchema();
                }
                else
                {
                    n.Parent.Nodes.Remove(n);
                    MessageBox.Show("Cannot create an annotation for this item.");
                }
            }
        }
        /// <summary>
        /// Adds documentation when the selection is an annotation. Otherwise an annotation is
        /// created first, which selects the new node, and the method runs once more only if that
        /// node really is an annotation, so the recursion stops after one level.
        /// </summary>
        private void mnuAddDocumentation_Click(object sender, System.EventArgs e)
        {
            bool done = false;
            XmlSchemaAnnotation ann = tvw1.SelectedNode.Tag as XmlSchemaAnnotation;
            if (ann != null)
            {
                TreeNode n = CreateNode("--documentation--");
                XmlSchemaDocumentation doc = new XmlSchemaDocumentation();
                doc.Markup = TextToNodeArray("Documentation");
                ann.Items.Add(doc);
                n.Tag = doc;
                n.ImageIndex = (int)TreeViewImages.Annotation;
                n.SelectedImageIndex = (int)TreeViewImages.Annotation;
                this.CompileSchema();
                done = true;
            }
            if (!done)
            {
                mnuAddAnnotation_Click(sender, e);
                ann = tvw1.SelectedNode.Tag as XmlSchemaAnnotation;
                if (ann != null)
                    mnuAddDocumentation_Click(sender, e);
            }
        }
        /// <summary>
        /// Same flow as mnuAddDocumentation_Click, adding an appinfo item with placeholder text.
        /// </summary>
        private void mnuAddAppInfo_Click(object sender, System.EventArgs e)
        {
            bool done = false;
            XmlSchemaAnnotation ann = tvw1.SelectedNode.Tag as XmlSchemaAnnotation;
            if (ann != null)
            {
                TreeNode n = CreateNode("--app info--");
                XmlSchemaAppInfo appInfo = new XmlSchemaAppInfo();
                appInfo.Markup = TextToNodeArray("Application Information");
                ann.Items.Add(appInfo);
                n.Tag = appInfo;
                n.ImageIndex = (int)TreeViewImages.Annotation;
                n.SelectedImageIndex = (int)TreeViewImages.Annotation;
                this.CompileSchema();
                done = true;
            }
            if (!done)
            {
                mnuAddAnnotation_Click(sender, e);
                ann = tvw1.SelectedNode.Tag as XmlSchemaAnnotation;
                if (ann != null)
                    mnuAddAppInfo_Click(sender, e);
            }
        }
        /// <summary>
        /// New attributes start with name Attribute and type string in the XML Schema namespace. At
        /// the root they become global and are listed in cbGlobalTypes; under a complex type they
        /// join its attributes; elsewhere the node is removed and a message shown.
        /// </summary>
        private void mnuAddAttribute_Click(object sender, System.EventArgs e)
        {
            TreeNode n = CreateNode("Attribute");
            XmlSchemaAttribute att = new XmlSchemaAttribute();
            att.Name = "Attribute";
            att.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
            if (n.Parent == tvw1.Nodes[0])
            {
                AddToCollection(schema.Items, att, n, TreeViewImages.Attribute);
                cbGlobalTypes.Items.Add(new GlobalElementType(att.Name, att));
                cbGlobalTypes.Enabled = false;
                cbSimpleTypes.SelectedItem = -1;
                cbSimpleTypes.Enabled = true;
                cbSimpleTypes.SelectedItem = "string";
            }
            else
            {
                XmlSchemaComplexType complexParent = n.Parent.Tag as XmlSchemaComplexType;
                if (complexParent != null)
                {
                    AddToCollection(complexParent.Attributes, att, n, TreeViewImages.Attribute);
                    cbGlobalTypes.SelectedItem = -1;
                    cbGlobalTypes.Enabled = true;
                    cbSimpleTypes.SelectedItem = "string";
                    cbSimpleTypes.Enabled = true;
                }
                else
                {
                    n.Parent.Nodes.Remove(n);
                    MessageBox.Show("Cannot create an attribute for this item.");
                }
            }
        }
        /// <summary>
        /// At the root the element becomes global and is listed in cbGlobalTypes, where
        /// UpdateTypeAndName can offer it as a reference. Below the root, AddToComplexType puts it
        /// into the parent's sequence, first giving a plain parent element a complex type.
        /// </summary>
        private void mnuAddElement_Click(object sender, System.EventArgs e)
        {
            TreeNode n = CreateNode("Element");
            XmlSchemaElement ele = new XmlSchemaElement();
            ele.Name = "Element";
            ele.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
            if (n.Parent == tvw1.Nodes[0])
            {
                AddToCollection(schema.Items, ele, n, TreeViewImages.Element);
                cbGlobalTypes.Items.Add(new GlobalElementType(ele.Name, ele));
                cbGlobalTypes.Enabled = true;
                cbSimpleTypes.SelectedItem = -1;
                cbSimpleTypes.Enabled = true;
                cbSimpleTypes.SelectedItem = "string";
            }
            else
            {
                bool suceeded = AddToComplexType(n.Parent.Tag, ele, n, TreeViewImages.Element);
                if (!suceeded)
                {
                    n.Parent.Nodes.Remove(n);
                    MessageBox.Show("Cannot add an element to this item.");
                }
                else
                {
                    cbGlobalTypes.SelectedItem = -1;
                    cbGlobalTypes.Enabled = true;
                    cbSimpleTypes.SelectedItem = "string";
                    cbSimpleTypes.Enabled = true;
                }
            }
        }
        /// <summary>
        /// A global simple type is added as is. Below the root it is wrapped in an element named
        /// SimpleType and its own name cleared, because a type declared inside an element must be
        /// anonymous in XML Schema.
        /// </summary>
        private void mnuAddSimpleType_Click(object sender, System.EventArgs e)
        {
            TreeNode n = CreateNode("SimpleType");
            XmlSchemaSimpleType st = new XmlSchemaSimpleType();
            st.Name = "SimpleType";
            XmlSchemaSimpleTypeRestriction str = new XmlSchemaSimpleTypeRestriction();
            str.BaseTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
            st.Content = str;
            if (n.Parent == tvw1.Nodes[0])
            {
                AddToCollection(schema.Items, st, n, TreeViewImages.SimpleType);
                cbGlobalTypes.Items.Add(new GlobalElementType(st.Name, st));
                cbGlobalTypes.Enabled = false;
                cbSimpleTypes.SelectedItem = -1;
                cbSimpleTypes.Enabled = true;
                cbSimpleTypes.SelectedItem = "string";
            }
            else
            {
                XmlSchemaElement se = new XmlSchemaElement();
                se.Name = "SimpleType";
                se.SchemaType = st;
                st.Name = null;

                bool suceeded = AddToComplexType(n.Parent.Tag, se, n, TreeViewImages.SimpleType);
                if (!suceeded)
                {
                    n.Parent.Nodes.Remove(n);
                    MessageBox.Show("Cannot add a simple type to this item.");
                }
                else
                {
                    cbGlobalTypes.SelectedItem = -1;
                    cbGlobalTypes.Enabled = true;
                    cbSimpleTypes.SelectedItem = "string";
                    cbSimpleTypes.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Starts with an empty sequence so AddToComplexType can add children later; nested ones
        /// are wrapped in an element and made anonymous as in mnuAddSimpleType_Click.
        /// </summary>
        private void mnuAddComplexType_Click(object sender, System.EventArgs e)
        {
            TreeNode n = CreateNode("ComplexType");
            XmlSchemaComplexType ct = new XmlSchemaComplexType();
            XmlSchemaSequence s = new XmlSchemaSequence();
            ct.Particle = s;
            ct.Name = "ComplexType";
            if (n.Parent == tvw1.Nodes[0])
            {
                AddToCollection(schema.Items, ct, n, TreeViewImages.ComplexType);
                cbGlobalTypes.Items.Add(new GlobalElementType(ct.Name, ct));
                cbSimpleTypes.SelectedItem = -1;
                cbGlobalTypes.SelectedItem = -1;
                cbSimpleTypes.Enabled = false;
                cbGlobalTypes.Enabled = false;
            }
            else
            {
                XmlSchemaElement ele = new XmlSchemaElement();
                ele.Name = "ComplexType";
                ele.SchemaType = ct;
                ct.Name = null;

                bool suceeded = AddToComplexType(n.Parent.Tag, ele, n, TreeViewImages.ComplexType);
                if (!suceeded)
                {
                    n.Parent.Nodes.Remove(n);
                    MessageBox.Show("Cannot add a complex type to this item.");
                }
                else
                {
                    cbSimpleTypes.SelectedItem = -1;
                    cbGlobalTypes.SelectedItem = -1;
                    cbSimpleTypes.Enabled = false;
                    cbGlobalTypes.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Starts an empty schema; clearing fileName makes the next save ask for a path.
        /// </summary>
        private void mnuNew_Click(object sender, System.EventArgs e)
        {
            schema = new XmlSchema();
            this.CompileSchema();
            fileName = null;
        }
        /// <summary>
        /// Loads fileName as the source schema; createSource must have built tvw1 first. The sql
        /// and q1 namespaces are declared on the schema, the raw file is loaded into xdocLoadLinks
        /// before decoding so buildLoadLinks can restore links, and DecodeSchema builds the tree.
        /// Only then is the schema serialized into xdoc, so xdoc carries the ids decoding stamped.
        /// Errors go to edSchemaErrors and the output window.
        /// </summary>
        private void OpenXSD(string fileName)
        {
            StreamReader sr = null;
            try
            {
            sr = new StreamReader(fileName);
				schema = XmlSchema.Read(sr, new ValidationEventHandler(this.SchemaValidationHandler));
                // Declaring sql on the schema makes every serialized copy, xdoc included, bind the
                // prefix generateAnnotation and generateTableInfo write.
                schema.Namespaces.Add("sql", "http://www.ibm.com/xmlns/prod/db2/"+db);
                if (schema.TargetNamespace != null)
                {
                    // q1 lets generateAnnotation qualify location paths; it looks for this
                    // declaration in the serialized text.
                    schema.Namespaces.Add("q1", schema.TargetNamespace);
                }
                schema.ElementFormDefault = XmlSchemaForm.Unqualified;
                schema.AttributeFormDefault = XmlSchemaForm.Unqualified;
                // Ids restart at 1 for each loaded file.
                tid = 0;
                xdoc = new XmlDocument();
                xdocLoadLinks = new XmlDocument();
                xdocLoadLinks.Load(fileName);
                sr.Close();
				this.CompileSchema();
                this.DecodeSchema(schema, tvw1.Nodes[0]);
                if (tvw1.Nodes.Count > 0)
                {
                    tvw1.Nodes[0].Expand();
                }
                // Serialized after DecodeSchema so every decoded object's id attribute is in the
                // text; generateAnnotation finds elements by these ids.
                string st = geteSchemaString();
                if (st.Length > 0)
                {
                    xdoc = new XmlDocument();
                    xdoc.LoadXml(st);
                }
                // The discovery form gets a clone of the finished tree for its matching.
                TreeNode nx = (TreeNode)tvw1.Nodes[0].Clone();
                discoveryForm.treeView1.Nodes.Insert(0,nx);
                discoveryForm.treeView1.CheckBoxes = true;
            }
            catch (Exception exc)
            {
                edSchemaErrors.Text = exc.ToString();
                IBMVSDesigner.WriteOutput(edSchemaErrors.Text);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }
        /// <summary>
        /// Writes edSchema's text to fileName as UTF-8, overwriting the file; with no file name yet
        /// it defers to Save As.
        /// </summary>
        private void mnuSave_Click(object sender, System.EventArgs e)
        {
            if (fileName == null) { mnuSaveAs_Click(sender, e); return; }
            CompileSchema();
            StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8);
            sw.Write(edSchema.Text);
            sw.Flush();
            sw.Close();
        }
        private void mnuSaveAs_Click(object sender, System.EventArgs e)
        {
            DialogResult res = saveAsSchemaDialog.ShowDialog();
            if (res == DialogResult.OK)
            {
                fileName = saveAsSchemaDialog.FileName;
                CompileSchema();
                StreamWriter sw = new StreamWriter(fileName, false, Encoding.UTF8);
                sw.Write(edSchema.Text);
                sw.Flush();
                sw.Close();
            }
        }
        /// <summary>
        /// Parses the text box content as the new schema, compiles it and decodes it into the tree;
        /// a parse or compile failure leaves its message in edSchemaErrors.
        /// </summary>
        private void mnuCompile_Click(object sender, System.EventArgs e)
        {
            try
            {
                StringReader sm = new StringReader(edSchema.Text);
				this.schema = XmlSchema.Read(sm, new ValidationEventHandler(this.SchemaValidationHandler));
				this.CompileSchema();
				this.DecodeSchema(this.schema, tvw1.Nodes[0]);


            }
            catch (Exception exc)
            {
                edSchemaErrors.Text = exc.ToString();
            }
        }
        /// <summary>
        /// Removes the selected schema item from the collection that owns it, chosen by the parent
        /// node's image index read as TreeViewImages. The tree node is removed and the schema
        /// recompiled only when a removal was made; otherwise a message is shown.
        /// </summary>
        private void mnuRemoveNode_Click(object sender, System.EventArgs e)
        {
            TreeNode parent = tvw1.SelectedNode.Parent;
            XmlSchemaObject obj = tvw1.SelectedNode.Tag as XmlSchemaObject;
            bool suceeded = false;

            if (parent != null && obj != null)
            {
                switch ((TreeViewImages)parent.ImageIndex)
                {
                    case TreeViewImages.Schema:
                        schema.Items.Remove(obj);
                        // Global items are also dropped from cbGlobalTypes so they can no longer
                        // be picked as references.
                        int foundIndex = cbGlobalTypes.FindStringExact(tvw1.SelectedNode.Text);
                        if (foundIndex != -1) cbGlobalTypes.Items.RemoveAt(foundIndex);
                        suceeded = true;
                        break;
                    case TreeViewImages.Annotation:
                        XmlSchemaAnnotation ann = parent.Tag as XmlSchemaAnnotation;
                        if (ann != null)
                        {
                            ann.Items.Remove(obj);
                            suceeded = true;
                        }
                        break;
                    case TreeViewImages.SimpleType:
                        XmlSchemaSimpleType simpleType = parent.Tag as XmlSchemaSimpleType;
                        if (obj is XmlSchemaAnnotation)
                        {
                            simpleType.Annotation.Items.Remove(obj);
                            suceeded = true;
                        }
                        else if (obj is XmlSchemaFacet)
                        {
                            XmlSchemaSimpleTypeRestriction restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                            if (restriction != null)
                            {
                                restriction.Facets.Remove(obj);
                                suceeded = true;
                            }
                        }
                        break;
                    case TreeViewImages.ComplexType:
                        XmlSchemaComplexType complexType = parent.Tag as XmlSchemaComplexType;
                        if (complexType != null)
                        {
                            if (obj is XmlSchemaAttribute)
                            {
                                complexType.Attributes.Remove(obj);
                                suceeded = true;
                            }
                            else if (obj is XmlSchemaAnnotation)
                            {
                                complexType.Annotation.Items.Remove(obj);
                                suceeded = true;
                            }
                            else
                            {
                                XmlSchemaSequence seq = complexType.Particle as XmlSchemaSequence;
                                if (seq != null)
                                {
                                    seq.Items.Remove(obj);
                                    suceeded = true;
                                }
                            }
                        }
                        break;
                }
            }
            if (suceeded)
            {
                parent.Nodes.Remove(tvw1.SelectedNode);
                CompileSchema();
            }
            else MessageBox.Show("Unable to remove this node");
        }

        /// <summary>
        /// Validation messages accumulate one per line in edSchemaErrors; each CompileSchema call
        /// starts a new, empty box.
        /// </summary>
        private void SchemaValidationHandler(object sender, ValidationEventArgs args)
        {
            Console.WriteLine(args.Message);
            edSchemaErrors.Text += args.Message + "\r\n";
        }

        /// <summary>
        /// Keeps the old label for EventLabelChanged's combo update. Facets, annotations,
        /// documentation and appinfo nodes keep fixed labels, so their edit is ended immediately.
        /// </summary>
        private void PreEventLabelChanged(object sender, NodeLabelEditEventArgs e)
        {
            prevLabel = tvw1.SelectedNode.Text;
            if (e.Node.Tag is XmlSchemaFacet || e.Node.Tag is XmlSchemaAnnotation || e.Node.Tag is XmlSchemaDocumentation || e.Node.Tag is XmlSchemaAppInfo)
            {
                e.Node.EndEdit(false);
            }
        }

        /// <summary>
        /// A null label means the edit was cancelled, and nothing changes. Otherwise the selected
        /// schema object is renamed through UpdateTypeAndName, and for top-level items the
        /// cbGlobalTypes entry found under the old label is replaced with one carrying the new name
        /// and the same schema object.
        /// </summary>
        private void EventLabelChanged(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node == null) return;
            if (e.Label == null) return;

            UpdateTypeAndName(null, e.Label, null);
            if (e.Node.Parent == tvw1.Nodes[0])
            {
                int foundIndex = cbGlobalTypes.FindStringExact(prevLabel);
                if (foundIndex != -1)
                    cbGlobalTypes.Items[foundIndex] = new GlobalElementType(e.Label, ((GlobalElementType)cbGlobalTypes.Items[foundIndex]).type);
                return;
            }
        }

        /// <summary>
        /// Tree shortcuts: F2 renames any node but the root, Ctrl+T jumps to the root and Ctrl+P to
        /// the selected node's parent.
        /// </summary>
        private void EventTreeViewKeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = false;

            if (e.KeyCode == Keys.F2)
            {
                if (tvw1.SelectedNode != tvw1.Nodes[0])
                {
                    tvw1.SelectedNode.BeginEdit();
                    e.Handled = true;
                }
            }
            else if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                tvcmSchema.Show(this, tvw1.Location + new Size(50, 50));
            }
            //Go to top
            else if (e.KeyCode == Keys.T && e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                tvw1.SelectedNode = tvw1.Nodes[0];
            }
            //Go up one level
            else if (e.KeyCode == Keys.P && e.Modifiers == Keys.Control)
            {
                e.Handled = true;
                TreeNode parent = tvw1.SelectedNode.Parent;
                if (parent != null) tvw1.SelectedNode = parent;
            }
        }
        private void EventSchemaTextBoxLostFocus(object sender, EventArgs e)
        {
            mnuCompile_Click(sender, e);
        }

        /// <summary>
        /// Any mouse button selects the node under the pointer, so menus and shortcuts that read
        /// SelectedNode act on the clicked node.
        /// </summary>
        private void EventMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode nodeOver = tvw1.GetNodeAt(e.X, e.Y);
            if (nodeOver != null) tvw1.SelectedNode = nodeOver;
        }
        /// <summary>
        /// Forwards the selection to AfterNodeSelect subscribers and then refreshes the Add Map
        /// item with the same rule as tvw1_DrawNode. Without subscribers it returns first, leaving
        /// the item's state to the other refresh points.
        /// </summary>
        private void tvw1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (afterNodeSelect == null)
            {
                return;
            }
            try
            {
                afterNodeSelect(sender, e);
                if (this.addSourceToolStripMenuItem.Enabled == false && tableCount > 0)
                {
                    addMapToolStripMenuItem.Enabled = true;
                }
                else
                {
                    addMapToolStripMenuItem.Enabled = false;
                }

            }
            catch(System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// Choosing a built-in type applies it in the XML Schema namespace and clears the global
        /// type choice; cbGlobalTypes_SelectedIndexChanged does the reverse with no namespace, so
        /// only one of the two stays selected.
        /// </summary>
        private void cbSimpleTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSimpleTypes.SelectedIndex != -1)
            {
                UpdateTypeAndName(cbSimpleTypes.SelectedItem.ToString(), null, "http://www.w3.org/2001/XMLSchema");
                cbGlobalTypes.SelectedIndex = -1;
            }
        }
        private void cbGlobalTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbGlobalTypes.SelectedIndex != -1)
            {
                UpdateTypeAndName(cbGlobalTypes.SelectedItem.ToString(), null, null);
                cbSimpleTypes.SelectedIndex = -1;
            }
        }
        #endregion

        #region Schema Tree

        /// <summary>
        /// Resets the tree to a single root named after the file, with image 0 that DecodeSchema2
        /// treats as the root, and empties the global type list.
        /// </summary>
        private void CreateRootNode(string filename)
        {
            tvw1.Nodes.Clear();
            TreeNode rootNode = new TreeNode(filename);
            tvw1.Nodes.Add(rootNode);
            rootNode.ImageIndex = 0;
            rootNode.SelectedImageIndex = 0;
            cbGlobalTypes.Items.Clear();
            try
            {
                fcView.ZoomFactor = float.Parse("90");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Compiles the current schema in a new XmlSchemaSet, which fills the compiled values
        /// DecodeSchema2 reads, such as QualifiedName and ElementSchemaType, and returns its text
        /// with the declaration switched to UTF-8. The set has no validation handler, so compile
        /// errors are thrown to the caller. edSchemaErrors is replaced by a new, empty text box on
        /// every call.
        /// </summary>
        private string CompileSchema()
        {
            edSchemaErrors = new TextBox();
            edSchemaErrors.Text = "";
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.Add(schema);
            schemaSet.Compile();
            StringWriter writer = new StringWriter();
            schema.Write(writer);
            string schemaText = writer.ToString();
            schemaText = schemaText.Replace(sutf16, sutf8);
            return schemaText;
        }

        /// <summary>
        /// Same serialization as CompileSchema, without the compile step.
        /// </summary>
        private string geteSchemaString()
        {
            StringWriter writer = new StringWriter();
            schema.Write(writer);
            string schemaText = writer.ToString();
            schemaText = schemaText.Replace(sutf16, sutf8);
            return schemaText;
        }

        /// <summary>
        /// Adds a child named name under the selected node, expands the parent and selects the
        /// child, so callers afterwards see the new node as SelectedNode and the old selection as
        /// its Parent. With nothing selected it throws.
        /// </summary>
        private TreeNode CreateNode(string name)
        {
            TreeNode parentNode = tvw1.SelectedNode;
            TreeNode newNode = new TreeNode(name);
            parentNode.Nodes.Add(newNode);
            parentNode.Expand();
            tvw1.SelectedNode = newNode;
            return newNode;
        }

        /// <summary>
        /// Adds obj to coll, tags node with it, sets both image indexes to imgIdx and recompiles so
        /// compiled values stay current.
        /// </summary>
        private void AddToCollection(XmlSchemaObjectCollection coll, XmlSchemaObject obj, TreeNode node, TreeViewImages imgIdx)
        {
            coll.Add(obj);
            node.Tag = obj;
            node.ImageIndex = (int)imgIdx;
            node.SelectedImageIndex = (int)imgIdx;
            CompileSchema();
        }

        /// <summary>
        /// Turns el into an element with an inline complex type holding an empty sequence so
        /// children can be added. A reference becomes a local declaration named after the
        /// referenced element. The type name is cleared because an element may not carry both a
        /// type name and an inline type. The tree node gets the element image 1.
        /// </summary>
        private XmlSchemaComplexType ChangeElementToComplexType(XmlSchemaElement el, TreeNode tn)
        {
            if (el.RefName != null && !el.RefName.IsEmpty)
            {
                el.Name = el.RefName.Name;
                el.RefName = null;
            }
            XmlSchemaComplexType complexType = new XmlSchemaComplexType();
            el.SchemaType = complexType;
            el.SchemaTypeName = null;
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            complexType.Particle = sequence;
            tn.ImageIndex = 1;
            tn.SelectedImageIndex = 1;
            return complexType;
        }

        /// <summary>
        /// Adds item to the sequence belonging to obj, the parent node's tagged object. An element
        /// with a complex type uses that type's sequence; an element without one is first converted
        /// by ChangeElementToComplexType; a complex type uses its own sequence. A complex type
        /// whose particle is not a sequence, or any other object, adds nothing and returns false.
        /// </summary>
        private bool AddToComplexType(object obj, XmlSchemaObject item, TreeNode newNode, TreeViewImages imgIdx)
        {
            bool added = true;
            XmlSchemaElement element = obj as XmlSchemaElement;
            XmlSchemaComplexType complexType = obj as XmlSchemaComplexType;
            if (element != null)
            {
                XmlSchemaComplexType elementType = element.SchemaType as XmlSchemaComplexType;
                if (elementType != null)
                {
                    XmlSchemaSequence sequence = elementType.Particle as XmlSchemaSequence;
                    if (sequence != null)
                    {
                        AddToCollection(sequence.Items, item, newNode, imgIdx);
                    }
                    else
                    {
                        MessageBox.Show("Complex type is missing sequence!");
                        added = false;
                    }
                }
                else
                {
                    elementType = ChangeElementToComplexType(element, newNode.Parent);
                    AddToCollection(((XmlSchemaSequence)elementType.Particle).Items, item, newNode, imgIdx);
                }
            }
            else if (complexType != null)
            {
                XmlSchemaSequence sequence = complexType.Particle as XmlSchemaSequence;
                if (sequence != null)
                {
                    AddToCollection(sequence.Items, item, newNode, imgIdx);
                }
                else
                {
                    MessageBox.Show("Complex type is missing sequence!");
                    added = false;
                }
            }
            else
            {
                added = false;
            }
            return added;
        }

        /// <summary>
        /// Applies a rename, a type change or both to the selected node's schema object; a null
        /// argument leaves that part alone. For attributes and elements, a typeName naming a global
        /// of the same kind in cbGlobalTypes turns the item into a reference: picking global
        /// element Address sets ref to Address and clears name and type. Any other typeName sets
        /// the type, restores the name from the node text if it was a reference, and the node then
        /// shows the compiled name.
        /// </summary>
        private void UpdateTypeAndName(string typeName, string name, string nameSpace)
        {
            XmlSchemaObject obj = tvw1.SelectedNode.Tag as XmlSchemaObject;
            if (obj == null)
            {
                return;
            }
            if (obj is XmlSchemaAttribute)
            {
                XmlSchemaAttribute attrib = obj as XmlSchemaAttribute;
                if (name != null)
                {
                    attrib.Name = name;
                    CompileSchema();
                }
                if (typeName != null)
                {
                    int index = cbGlobalTypes.FindStringExact(typeName);
                    GlobalElementType globalType = null;
                    if (index != -1)
                    {
                        globalType = cbGlobalTypes.Items[index] as GlobalElementType;
                    }
                    if (globalType != null && globalType.type is XmlSchemaAttribute)
                    {
                        attrib.SchemaTypeName = null;
                        attrib.RefName = new XmlQualifiedName(typeName, nameSpace);
                        attrib.Name = null;
                    }
                    else
                    {
                        attrib.SchemaTypeName = new XmlQualifiedName(typeName, nameSpace);
                        attrib.RefName = null;
                        if (attrib.Name == null)
                        {
                            attrib.Name = tvw1.SelectedNode.Text;
                        }
                    }
                    CompileSchema();
                    tvw1.SelectedNode.Text = attrib.QualifiedName.Name;
                }
            }
            else if (obj is XmlSchemaElement)
            {
                XmlSchemaElement element = obj as XmlSchemaElement;
                if (name != null)
                {
                    element.Name = name;
                    CompileSchema();
                }
                if (typeName != null)
                {
                    // An element with an inline simple type keeps that type and only changes its
                    // restriction's base type.
                    if (element.SchemaType is XmlSchemaSimpleType)
                    {
                        XmlSchemaSimpleType simpleType = element.SchemaType as XmlSchemaSimpleType;
                        XmlSchemaSimpleTypeRestriction restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                        if (restriction != null)
                        {
                            restriction.BaseTypeName = new XmlQualifiedName(typeName, nameSpace);
                            CompileSchema();
                        }
                    }
                    else
                    {
                        int index = cbGlobalTypes.FindStringExact(typeName);
                        GlobalElementType globalType = null;
                        if (index != -1)
                        {
                            globalType = cbGlobalTypes.Items[index] as GlobalElementType;
                        }
                        if (globalType != null && globalType.type is XmlSchemaElement)
                        {
                            element.SchemaTypeName = null;
                            element.RefName = new XmlQualifiedName(typeName, nameSpace);
                            element.Name = null;
                        }
                        else
                        {
                            element.SchemaTypeName = new XmlQualifiedName(typeName, nameSpace);
                            element.RefName = null;
                            if (element.Name == null)
                            {
                                element.Name = tvw1.SelectedNode.Text;
                            }
                        }
                        CompileSchema();
                        tvw1.SelectedNode.Text = element.QualifiedName.Name;
                    }
                }
            }
            else if (obj is XmlSchemaSimpleType)
            {
                XmlSchemaSimpleType simpleType = obj as XmlSchemaSimpleType;
                if (name != null)
                {
                    simpleType.Name = name;
                    CompileSchema();
                }
                if (typeName != null)
                {
                    XmlSchemaSimpleTypeRestriction restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                    if (restriction != null)
                    {
                        restriction.BaseTypeName = new XmlQualifiedName(typeName, nameSpace);
                        CompileSchema();
                        cbGlobalTypes.SelectedIndex = -1;
                    }
                }
            }
            else if (obj is XmlSchemaComplexType && name != null)
            {
                ((XmlSchemaComplexType)obj).Name = name;
                CompileSchema();
            }
        }

        /// <summary>
        /// Adds facet with its starting value to the restriction of the selected simple type and
        /// recompiles; the new tree node is named by facet.ToString(). Returns false, adding
        /// nothing, when the selection is not a simple type with a restriction.
        /// </summary>
        private bool AddFacet(XmlSchemaFacet facet, string val, TreeViewImages imgIdx)
        {
            XmlSchemaSimpleType simpleType = tvw1.SelectedNode.Tag as XmlSchemaSimpleType;
            XmlSchemaSimpleTypeRestriction restriction = null;
            bool added = false;
            if (simpleType != null)
            {
                restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
            }
            if (restriction != null)
            {
                CreateNode(facet.ToString());
                facet.Value = val;
                restriction.Facets.Add(facet);
                CompileSchema();
                added = true;
            }
            return added;
        }

        /// <summary>
        /// Wraps text in a single text node, the form XmlSchemaDocumentation and XmlSchemaAppInfo
        /// take as Markup.
        /// </summary>
        public static XmlNode[] TextToNodeArray(string text)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode[] nodes = new XmlNode[1];
            nodes[0] = doc.CreateTextNode(text);
            return nodes;
        }

        /// <summary>
        /// Picks the global element to decode from. Named top-level elements are collected in
        /// order; with exactly one it is returned with count 1, with none null and count 0. With
        /// several the user chooses in RootSelectionForm: the choice is returned with count set to
        /// the number of candidates, and a cancelled dialog gives null and 0. Failures are logged
        /// and give null and 0.
        /// </summary>
        private XmlSchemaObject findGlobals(XmlSchema xsd, out int count)
        {
            try
            {
                ArrayList globalObjects = new ArrayList();
                ArrayList globalNames = new ArrayList();
                XmlQualifiedName qualifiedName = null;
                XmlSchemas schemas = new XmlSchemas();
                schemas.Add(xsd);
                new XmlSchemaImporter(schemas);
                RootSelectionForm rootForm = new RootSelectionForm();
                foreach (XmlSchemaObject item in xsd.Items)
                {
                    if (item is XmlSchemaElement)
                    {
                        qualifiedName = new XmlQualifiedName(((XmlSchemaElement)item).Name, xsd.TargetNamespace);
                        if (qualifiedName.Name != null && qualifiedName.Name.Trim().Length > 0)
                        {
                            globalNames.Add(qualifiedName);
                            globalObjects.Add(item);
                            rootForm.PopulateRoots(qualifiedName.Name);
                        }
                    }
                }
                if (globalNames.Count == 1)
                {
                    count = 1;
                    return globalObjects[0] as XmlSchemaObject;
                }
                count = globalNames.Count;
                rootForm.StartPosition = FormStartPosition.CenterParent;
                if (count == 0)
                {
                    return null;
                }
                rootForm.ShowDialog();
                if (rootForm.SelectedRootIndex != -1)
                {
                    XmlSchemaObject selectedRoot = globalObjects[rootForm.SelectedRootIndex] as XmlSchemaObject;
                    rootForm.SelectedRootIndex = -1;
                    return selectedRoot;
                }
                count = 0;
                return null;
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
                count = 0;
                return null;
            }
        }

        /// <summary>
        /// Builds the tree under node from the root element findGlobals returns. A schema without
        /// named global elements adds nothing; otherwise the chosen or only root is handed to
        /// DecodeSchema2, which logs its own failures. Exceptions on the final step are shown in
        /// edSchemaErrors.
        /// </summary>
        private void DecodeSchema(XmlSchema schema, TreeNode node)
        {
            XmlSchemaObject rootObject = null;
            try
            {
                int count = 0;
                rootObject = findGlobals(schema, out count);
                if (rootObject == null && count == 0)
                {
                    return;
                }
                // With several candidates the chosen root is decoded here; a single candidate
                // falls through to the block below.
                if (rootObject != null && count > 1)
                {
                    DecodeSchema2(rootObject, node, null);
                    return;
                }
            }
            catch
            {
            }
            try
            {
                if (rootObject == null)
                {
                    DecodeSchema2(schema, node, null);
                }
                else
                {
                    DecodeSchema2(rootObject, node, null);
                }
            }
            catch (System.Exception ex)
            {
                edSchemaErrors.Text = ex.ToString();
            }
        }

        /// <summary>
        /// Links the dragged tree node to the table row under the drop point. The screen point is
        /// converted to client and then document coordinates, and the row is found by the same
        /// height walk as fc_TableClicked. A drop on anything but a table, or below its last row,
        /// does nothing; a drop on empty space throws and is only logged.
        /// </summary>
        private void fc_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                System.Drawing.Point clientPoint = fcView.PointToClient(new System.Drawing.Point(e.X, e.Y));
                System.Drawing.PointF docPoint = fcView.ClientToDoc(clientPoint);
                DiagramNode target = fc.GetNodeAt(docPoint);
                if (target.GetType() == typeof(TableNode))
                {
                    TableNode table = (TableNode)target;
                    float rowTop = table.Bounds.Top + table.CaptionHeight;
                    if (table != null)
                    {
                        for (int row = table.CurrentScrollRow; row < table.RowCount; row++)
                        {
                            if (docPoint.Y >= rowTop && docPoint.Y < rowTop + table.Rows[row].Height)
                            {
                                TreeNode dragged = (TreeNode)e.Data.GetData(typeof(TreeNode));
                                createLink(sourceShape, dragged, table, row);
                                return;
                            }
                            rowTop = rowTop + table.Rows[row].Height;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Shows Copy while over a table node; over other nodes or empty space the effect is left
        /// as it was, and on empty space the missing node throws and is logged.
        /// </summary>
        private void fc_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                System.Drawing.Point clientPoint = fcView.PointToClient(new System.Drawing.Point(e.X, e.Y));
                System.Drawing.PointF docPoint = fcView.ClientToDoc(clientPoint);
                DiagramNode target = fc.GetNodeAt(docPoint);
                if (target.GetType() == typeof(TableNode))
                {
                    TableNode table = (TableNode)target;
                    if (table != null)
                    {
                        e.Effect = DragDropEffects.Copy;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Starts a drag carrying the TreeNode itself, which fc_DragDrop reads back with
        /// GetData(typeof(TreeNode)).
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                this.DoDragDrop(e.Item, DragDropEffects.All);
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Creates a tree node for a schema object and links the two through a new ArrowTag. The
        /// next tid is stored in the tag and written to the object's Id, so serialization emits id
        /// attributes generateAnnotation can find; the third node decoded after a load gets id 3.
        /// Any Id the object already had is overwritten.
        /// </summary>
        private TreeNode newTaggedNode(string text, XmlSchemaAnnotated schemaObject)
        {
            ArrowTag tag = new ArrowTag();
            tid++;
            tag.tNodeId = tid;
            tag.currentXSRObject = schemaObject;
            schemaObject.Id = tid.ToString();
            TreeNode treeNode = new TreeNode(text);
            treeNode.Tag = tag;
            return treeNode;
        }

        /// <summary>
        /// Recursively adds tree nodes for obj under node and returns the newest node made at this
        /// level, or node when none was made. Top-level globals are listed in cbGlobalTypes.
        /// Attributes get image 2 and elements and types image 1, each through newTaggedNode and
        /// buildLoadLinks; sequence and choice get untagged nodes with images 3 and 4. A final
        /// reflection pass decodes every XmlSchemaObjectCollection property of obj. Exceptions are
        /// logged and give null.
        /// </summary>
        private TreeNode DecodeSchema2(XmlSchemaObject obj, TreeNode node, object complexname)
        {
            try
            {
                // When the root already holds exactly one child, decoding into it again is
                // refused, so a repeated decode does not duplicate the tree.
                if (node != null && node.ImageIndex == 0 && node.GetNodeCount(false) == 1)
                {
                    return null;
                }
                if (obj == null)
                {
                    return null;
                }
                TreeNode newNode = node;
                XmlSchemaAnnotation annotation = obj as XmlSchemaAnnotation;
                XmlSchemaAttribute attrib = obj as XmlSchemaAttribute;
                XmlSchemaFacet facet = obj as XmlSchemaFacet;
                XmlSchemaDocumentation documentation = obj as XmlSchemaDocumentation;
                XmlSchemaAppInfo appInfo = obj as XmlSchemaAppInfo;
                XmlSchemaElement element = obj as XmlSchemaElement;
                XmlSchemaSimpleType simpleType = obj as XmlSchemaSimpleType;
                XmlSchemaComplexType complexType = obj as XmlSchemaComplexType;

                if (node == tvw1.Nodes[0])
                {
                    if (attrib != null)
                    {
                        if (attrib.Name != null)
                        {
                            cbGlobalTypes.Items.Add(new GlobalElementType(attrib.Name, attrib));
                        }
                    }
                    else if (element != null)
                    {
                        if (element.Name != null)
                        {
                            cbGlobalTypes.Items.Add(new GlobalElementType(element.Name, element));
                        }
                    }
                    else if (simpleType != null)
                    {
                        if (simpleType.Name != null)
                        {
                            cbGlobalTypes.Items.Add(new GlobalElementType(simpleType.Name, simpleType));
                        }
                    }
                    else if (complexType != null && complexType.Name != null)
                    {
                        cbGlobalTypes.Items.Add(new GlobalElementType(complexType.Name, complexType));
                    }
                }

                if (annotation == null)
                {
                    if (attrib != null)
                    {
                        Trace.WriteLine("ATT1");
                        newNode = newTaggedNode(attrib.QualifiedName.Name, attrib);
                        newNode.ImageIndex = 2;
                        newNode.SelectedImageIndex = 2;
                        node.Nodes.Add(newNode);
                        buildLoadLinks(newNode);
                    }
                    else if (facet == null && documentation == null && appInfo == null)
                    {
                        if (element != null)
                        {
                            XmlSchemaSimpleType elementSimpleType = element.SchemaType as XmlSchemaSimpleType;
                            XmlSchemaComplexType elementComplexType = element.SchemaType as XmlSchemaComplexType;
                            if (elementSimpleType != null)
                            {
                                // The node made for an inline simple type stays tagged with that
                                // type, not with the element; only its text changes to the
                                // element's name.
                                TreeNode simpleNode = DecodeSchema2(elementSimpleType, newNode, null);
                                simpleNode.Text = element.Name;
                                buildLoadLinks(simpleNode);
                            }
                            else if (elementComplexType != null)
                            {
                                newNode = newTaggedNode(element.Name, element);
                                newNode.ImageIndex = 1;
                                newNode.SelectedImageIndex = 1;
                                node.Nodes.Add(newNode);
                                buildLoadLinks(newNode);
                                DecodeSchema2(elementComplexType, newNode, null);
                            }
                            else if (element != null && element.QualifiedName != null)
                            {
                                // An element typed by name shows as name : type, e.g. item :
                                // string; buildTreePath strips the type part again.
                                newNode = newTaggedNode(element.QualifiedName.Name, element);
                                if (element.SchemaTypeName.Name != null && element.SchemaTypeName.Name.Length > 0)
                                {
                                    newNode.Text = newNode.Text + " : " + element.SchemaTypeName.Name;
                                }
                                newNode.ImageIndex = 1;
                                newNode.SelectedImageIndex = 1;
                                node.Nodes.Add(newNode);
                                buildLoadLinks(newNode);
                                // When the named type is complex, its content is decoded under the
                                // element; passing the type name keeps a separate type node from
                                // being added.
                                if (element.ElementSchemaType.ToString() == "System.Xml.Schema.XmlSchemaComplexType")
                                {
                                    elementComplexType = element.ElementSchemaType as XmlSchemaComplexType;
                                    DecodeSchema2(elementComplexType, newNode, elementComplexType.Name);
                                }
                            }
                        }
                        else if (simpleType != null)
                        {
                            newNode = newTaggedNode(simpleType.QualifiedName.Name, simpleType);
                            newNode.ImageIndex = 1;
                            newNode.SelectedImageIndex = 1;
                            node.Nodes.Add(newNode);
                            buildLoadLinks(newNode);
                            XmlSchemaSimpleTypeRestriction restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                            if (restriction != null)
                            {
                                foreach (XmlSchemaObject facetObject in restriction.Facets)
                                {
                                    DecodeSchema2((XmlSchemaFacet)facetObject, newNode, null);
                                }
                            }
                        }
                        else if (complexType != null)
                        {
                            // Only a named complex type reached without complexname gets a node of
                            // its own; inline or already labeled types add their particle nodes
                            // without one.
                            if (complexType.Name != null && complexname == null)
                            {
                                newNode = newTaggedNode(complexType.Name, complexType);
                                newNode.ImageIndex = 1;
                                newNode.SelectedImageIndex = 1;
                                node.Nodes.Add(newNode);
                                buildLoadLinks(newNode);
                            }
                            // After this, newNode is the particle node when there is one, so the
                            // reflection pass below puts the type's attributes under sequence or
                            // choice; buildTreePath removes those steps, so attribute paths are
                            // unaffected.
                            XmlSchemaSequence sequence = complexType.Particle as XmlSchemaSequence;
                            if (sequence != null)
                            {
                                newNode = new TreeNode("sequence");
                                newNode.ImageIndex = 3;
                                newNode.SelectedImageIndex = 3;
                                node.Nodes.Add(newNode);
                                foreach (XmlSchemaObject item in sequence.Items)
                                {
                                    DecodeSchema2(item, newNode, null);
                                }
                            }
                            XmlSchemaChoice choice = complexType.Particle as XmlSchemaChoice;
                            if (choice != null)
                            {
                                newNode = new TreeNode("choice");
                                newNode.ImageIndex = 4;
                                newNode.SelectedImageIndex = 4;
                                node.Nodes.Add(newNode);
                                foreach (XmlSchemaObject item in choice.Items)
                                {
                                    DecodeSchema2(item, newNode, null);
                                }
                            }
                            // The compiled content particle covers types whose particle is not set
                            // directly; its items are added straight under node, without a
                            // sequence node.
                            XmlSchemaSequence contentSequence = complexType.ContentTypeParticle as XmlSchemaSequence;
                            if (contentSequence != null && choice == null && sequence == null)
                            {
                                foreach (XmlSchemaObject item in contentSequence.Items)
                                {
                                    DecodeSchema2(item, node, null);
                                }
                            }
                        }
                        else
                        {
                            XmlSchemaChoice choice = obj as XmlSchemaChoice;
                            if (choice != null)
                            {
                                newNode = new TreeNode("choice");
                                newNode.ImageIndex = 4;
                                newNode.SelectedImageIndex = 4;
                                node.Nodes.Add(newNode);
                            }
                        }
                    }
                }

                // Reflection reaches collections the branches above do not walk, such as a complex
                // type's attributes or a schema's items; every XmlSchemaObjectCollection property
                // is decoded under newNode.
                foreach (PropertyInfo property in obj.GetType().GetProperties())
                {
                    if (property.PropertyType.FullName == "System.Xml.Schema.XmlSchemaObjectCollection")
                    {
                        XmlSchemaObjectCollection children = (XmlSchemaObjectCollection)property.GetValue(obj, null);
                        foreach (XmlSchemaObject child in children)
                        {
                            DecodeSchema2(child, newNode, null);
                        }
                    }
                }
                return newNode;
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Moves control point ptidx of link to the vertical middle of tnode's row, keeping its x.
        /// The node's bounds are relative to the tree control, so the control's offset is added
        /// before converting to document units; a node at y 40, 16 high, in a control whose top is
        /// 100 spans client 140 to 156, which is converted and averaged. The head shape is reset to
        /// an arrow each time.
        /// </summary>
        private void adjustLinkPoint(DiagramLink link, int ptidx, TreeNode tnode, ControlNode ch)
        {
            try
            {
                if (tnode == null)
                {
                    return;
                }
                link.HeadShape = ArrowHeads.Arrow;
                Rectangle nodeRect = tnode.Bounds;
                nodeRect.X = nodeRect.X + ch.Control.Bounds.Left;
                nodeRect.Y = nodeRect.Y + ch.Control.Bounds.Top;
                RectangleF docRect = fcView.ClientToDoc(nodeRect);
                float middleY = (docRect.Top + docRect.Bottom) / 2;
                System.Drawing.PointF point = link.ControlPoints[ptidx];
                link.ControlPoints[ptidx] = new System.Drawing.PointF(point.X, middleY);
                link.UpdateFromPoints();
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Sets Visible on links stored directly in the Tag of each descendant of n, walking the
        /// whole subtree depth first.
        /// </summary>
        private void recurseNode(TreeNode n, bool bvis)
        {
            try
            {
                for (int i = 0; i < n.Nodes.Count; i++)
                {
                    DiagramLink link = n.Nodes[i].Tag as DiagramLink;
                    if (link != null)
                    {
                        link.Visible = bvis;
                    }
                    if (n.Nodes.Count > 0)
                    {
                        recurseNode(n.Nodes[i], bvis);
                    }
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
        }

        private void tv_Collapse(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// On expanding a node of a hosted tree, the links of its descendants are made visible
        /// again.
        /// </summary>
        private void tv_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeView tree = e.Node.TreeView;
                ControlNode host = tree.Tag as ControlNode;
                if (host != null)
                {
                    if (e.Node.Nodes.Count > 0)
                    {
                        recurseNode(e.Node, true);
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        #region AddSource
        /// <summary>
        /// Serializes the connection's DataConn object to XML text for the source dialog; returns
        /// an empty string with no connection or on failure.
        /// </summary>
        private string getDataConnXML()
        {
            if (vsConn == null)
            {
                return "";
            }
            string connXml = "";
            try
            {
                IBM.Data.Tools.BravoZa.DataConn dataConn = vsConn.DataConn;
                if (dataConn != null)
                {
                    XmlDocument connDoc = XmlObjectUtil.CreateXmlDocument(dataConn);
                    if (connDoc != null)
                    {
                        connXml = connDoc.InnerXml;
                    }
                }
            }
            catch (System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }
            return connXml;
        }
         /// <summary>
         /// Lets the user pick the source schema and loads it. A repository choice is fetched to a
         /// temp file by getXSR and its name and schema remembered for testing; a WSDL choice keeps
         /// its URL for the test form; otherwise the chosen file is used. Each path calls
         /// createSource with the file name, then OpenXSD, and disables Add Source, so the menu
         /// adds only one source.
         /// </summary>
         public void addSourceToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LandaNex.XML.AnnotatedXSD.OpenSourceForm af = new LandaNex.XML.AnnotatedXSD.OpenSourceForm();
            af.vsConn = vsConn;
            // The schema list is loaded from the base class's connection XML and then again from
            // getDataConnXML.
            af.LoadSchemaDropDown(base.DataConnectionXML);
            af.StartPosition = FormStartPosition.CenterParent;
            if (af == null)
            {
                return;
            }
            af.LoadSchemaDropDown(getDataConnXML());
            af.ShowDialog();
            LandaNex.XML.AnnotatedXSD.OpenSourceForm._userSelection selection = af.UserSelection;
            if (selection.isNoAction)
            {
                return;
            }
            if (selection.selectedFromXSR)
            {
                CurrentXSRSchema= selection.userXmlSchemaSchema;
                SavedXSRName = selection.userXmlSchemaName;
                string fileName = getXSR(selection.userXmlSchemaSchema, selection.userXmlSchemaName);
                // getXSR returns an empty string when the fetch fails, and then nothing is loaded.
                if (fileName.Trim().Length == 0)
                {
                    return;
                }
                FileInfo fi = new FileInfo(fileName);
                createSource(fi.Name);
                    OpenXSD(fileName);
                addSourceToolStripMenuItem.Enabled = false;
                return;
            }
            if (selection.isWSDL)
            {
                isFromWebService = true;
                wsdlURL = selection.wsdlURL;
                FileInfo fi = new FileInfo(selection.fileName.ToString());
                createSource(fi.Name);
                    OpenXSD(selection.fileName);
                addSourceToolStripMenuItem.Enabled = false;
                return;
            }
            if (selection.fileName == null || selection.fileName.Trim().Length == 0)
            {
                return;
            }
            FileInfo fi2 = new FileInfo(selection.fileName.ToString());
            createSource(fi2.Name);
                OpenXSD(selection.fileName);
            addSourceToolStripMenuItem.Enabled = false;
        }

      /// <summary>
      /// Doubles single quotes for use inside a quoted SQL literal, e.g. it's becomes it''s; null
      /// gives an empty string.
      /// </summary>
      private static string escapeSqlLiteral(string value)
      {
          return value == null ? "" : value.Replace("'", "''");
      }

      /// <summary>
      /// Reads the stored components for the named repository object; on a command failure the
      /// message is shown and null returned.
      /// </summary>
      private DataTable getXSRDataTable(string objectschema, string objectname)
      {
          DataTable dataTable = null;
          if (vsConn == null)
          {
              MessageBox.Show("Connection is null");
              return null;
          }
          // Both values pass through escapeSqlLiteral, so a quote inside a name stays part of the
          // literal.
          string selectQuery= "select component from syscat.xsrObjectcomponents where ObjectSchema='" + escapeSqlLiteral(objectschema) + "' and objectname='" + escapeSqlLiteral(objectname) + "'";
          try
              { 
               VSCommand sqlCmd = vsConn.CreateCommand(selectQuery, System.Data.CommandType.Text);
               dataTable = sqlCmd.GetDataTable(IBM.Data.Tools.Provider.Common.VSTransactionOption.Commit);
          }
             catch (VSCommandException cnox)
          {
              System.Windows.Forms.MessageBox.Show(cnox.Message, CNLS.loadString("DATA_VIEW_ERROR"));
              return null;
          }
              catch (System.Exception ex)
              {
                  System.Windows.Forms.MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
                  return null;
              }
              return dataTable;
      }

      /// <summary>
      /// Finds the repository object's id by name, using catalog tables chosen by the platform
      /// name, then reads its component rows with the hierarchy and status filters. The id is
      /// returned through id for generateDependentXsdFiles. A missing connection or any failure
      /// shows a message and returns null; with no matching object, reading the first row throws
      /// into that catch.
      /// </summary>
      private DataTable getXSRDataTable(string objectschema, string objectname, out string id)
      {
          DataTable dataTable = null;
          id = "";
          if (vsConn == null)
          {
              MessageBox.Show("Connection is null");
              return null;
          }
          string selectQuery = null;
          try
          {
          string dbtype = vsConn.DataConn.DbPlatformName;
          // Platform names are compared upper-cased, so their case in the connection data does not
          // matter.
          if (dbtype.ToUpperInvariant() == "OS390")
          {
              selectQuery = "select XSROBJECTID from sysibm.xsrobjects where XSROBJECTNAME='" + escapeSqlLiteral(objectname) + "'";
          }
          else if (dbtype.ToUpperInvariant() == "AS400")
          {
              selectQuery = "select XSROBJECTID from qsys2.xsrobjects where XSROBJECTNAME='" + escapeSqlLiteral(objectname) + "'";
          }
          else
          {
              selectQuery = "select XSROBJECTID from sysibm.sysxsrobjects where XSROBJECTNAME='" + escapeSqlLiteral(objectname) + "' and  XSROBJECTSCHEMA ='" + escapeSqlLiteral(objectschema) + "'";
          }

              VSCommand sqlCmd = vsConn.CreateCommand(selectQuery, System.Data.CommandType.Text);
              dataTable = sqlCmd.GetDataTable(IBM.Data.Tools.Provider.Common.VSTransactionOption.Commit);

              // Only the first matching object's id is used; the follow-up queries append it
              // unquoted, as a number.
              id = dataTable.Rows[0][0].ToString();
              if (dbtype.ToUpperInvariant() == "OS390")
              {
                  selectQuery = "SELECT SYSIBM.XSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.XSROBJECTCOMPONENTS, SYSIBM.XSROBJECTHIERARCHIES, SYSIBM.XSROBJECTS WHERE        SYSIBM.XSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.XSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.XSROBJECTS.XSROBJECTID AND                          (SYSIBM.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.XSROBJECTS.STATUS = 'C') and  SYSIBM.XSROBJECTS.XSROBJECTID =" + id;
              }
              else if (dbtype.ToUpperInvariant() == "AS400")
              {
                  selectQuery = "SELECT QSYS2.XSROBJECTCOMPONENTS.COMPONENT FROM  QSYS2.XSROBJECTCOMPONENTS, QSYS2.XSROBJECTHIERARCHIES, QSYS2.XSROBJECTS WHERE        QSYS2.XSROBJECTCOMPONENTS.XSRCOMPONENTID = QSYS2.XSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          QSYS2.XSROBJECTHIERARCHIES.XSROBJECTID = QSYS2.XSROBJECTS.XSROBJECTID AND                          (QSYS2.XSROBJECTHIERARCHIES.HTYPE = 'P') AND (QSYS2.XSROBJECTS.STATUS = 'C') and  QSYS2.XSROBJECTS.XSROBJECTID =" + id;
              }
              else
              {
                  selectQuery = "SELECT SYSIBM.SYSXSROBJECTCOMPONENTS.COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS, SYSIBM.SYSXSROBJECTHIERARCHIES, SYSIBM.SYSXSROBJECTS WHERE        SYSIBM.SYSXSROBJECTCOMPONENTS.XSRCOMPONENTID = SYSIBM.SYSXSROBJECTHIERARCHIES.XSRCOMPONENTID AND                          SYSIBM.SYSXSROBJECTHIERARCHIES.XSROBJECTID = SYSIBM.SYSXSROBJECTS.XSROBJECTID AND                          (SYSIBM.SYSXSROBJECTHIERARCHIES.HTYPE = 'P') AND (SYSIBM.SYSXSROBJECTS.STATUS = 'C') AND (SYSIBM.SYSXSROBJECTS.OBJECTTYPE = 'S') and  SYSIBM.SYSXSROBJECTS.XSROBJECTID =" + id;
              }

              sqlCmd = vsConn.CreateCommand(selectQuery, System.Data.CommandType.Text);
              dataTable = sqlCmd.GetDataTable(IBM.Data.Tools.Provider.Common.VSTransactionOption.Commit);

          }
          catch (VSCommandException cnox)
          {
              System.Windows.Forms.MessageBox.Show(cnox.Message, CNLS.loadString("DATA_VIEW_ERROR"));
              return null;
          }
          catch (System.Exception ex)
          {
              System.Windows.Forms.MessageBox.Show(ex.Message, CNLS.loadString("DATA_VIEW_ERROR"));
              return null;
          }
          return dataTable;
      }
      /// <summary>
      /// Decodes byteData as UTF-8, strips a leading byte order mark, adds an XML declaration when
      /// missing, and loads the text keeping whitespace. The document is saved under name in the
      /// temp folder only if the combined full path stays inside it; srcfilename then holds the
      /// path and otherwise stays empty. The document is returned in every case.
      /// </summary>
      private System.Xml.XmlDocument getVisualizer(out string srcfilename, byte[] byteData, string name)
      {
          System.Xml.XmlDocument xdoc = new System.Xml.XmlDocument();
          srcfilename = "";
          try
          {
              int rows = byteData.GetUpperBound(0);
              string chk = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";

              string xdata;
              UTF8Encoding ae = new UTF8Encoding();

              // Decoded as UTF-8, without a leading byte order mark.
              xdata = ae.GetString(byteData).TrimStart('\uFEFF');
              // A leading ??? is removed before the declaration check, so an added declaration
              // lands at the very start of the text.
              if (xdata.Substring(0, 3) == "???")
              {
                  xdata = xdata.Substring(3, xdata.Length - 3);
              }
              if (xdata.IndexOf("<?xml version=") < 0)
              {
                  xdata = chk + xdata;
              }

              xdoc.PreserveWhitespace = true;
              xdoc.LoadXml(xdata);

              string baseDir = Path.GetFullPath(GetTempDir());
              if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
              {
                  baseDir = baseDir + Path.DirectorySeparatorChar;
              }
              // Example with temp folder C:\T\: inc.xsd resolves to C:\T\inc.xsd and passes;
              // ..\x.xsd resolves to C:\x.xsd, and a rooted name to itself, so both fail the
              // prefix test and nothing is written.
              string srcfile = Path.GetFullPath(Path.Combine(baseDir, name));
              if (!srcfile.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
              {
                  return xdoc;
              }

              // A previous file of that name is made writable and deleted, since
              // generateDependentXsdFiles marks its files read-only; a missing file just lands in
              // the empty catch.
              try
              {
                  System.IO.FileInfo fi = new System.IO.FileInfo(srcfile);
                  fi.IsReadOnly = false;
                  System.IO.File.Delete(srcfile);
              }
              catch
              {
              }

              xdoc.Save(srcfile);
              srcfilename = srcfile;
          }
          catch
          {
              return xdoc;
          }
          return xdoc;
      }

      /// <summary>
      /// Writes the included documents of repository object objectId to the temp folder. The
      /// object's info XML lists schemaLocation entries; each whose parent has a docID attribute is
      /// fetched by that id and saved under the schemaLocation text through getVisualizer, then
      /// marked read-only. For the first platform name tested the method returns at once.
      /// </summary>
      private void generateDependentXsdFiles(string objectId, VSConnection vsConn)
      {
          string srcfilename = "";
          string dbtype = vsConn.DataConn.DbPlatformName;

          string selectQuery = "";
          if (dbtype.ToUpperInvariant() == "OS390")
          {
              return;
          }
          else if (dbtype.ToUpperInvariant() == "AS400")
          {
              selectQuery = "SELECT   XSROBJECTID, OBJECTINFO FROM QSYS2.SYSXSROBJECTS WHERE (XSROBJECTID =" + objectId + ")";
          }
          else
          {
              selectQuery = "SELECT   XSROBJECTID, OBJECTINFO FROM SYSIBM.SYSXSROBJECTS WHERE (XSROBJECTID =" + objectId + ")";
          }

          VSCommand sqlCmd = vsConn.CreateCommand(selectQuery);
          DataTable dataTable = sqlCmd.GetDataTable();
          // The second column of the first row holds the object's info XML; without it there is
          // nothing to write.
          string objectInfo = dataTable.Rows[0][1] as string;
          if (objectInfo == null || objectInfo.Length == 0)
          {
              return;
          }
          byte[] componentData = new byte[0];
          System.Xml.XmlDocument objectInfoDoc = new System.Xml.XmlDocument();
          objectInfoDoc.LoadXml(objectInfo);
          string documentid = "";
          for (int i = 0; i < objectInfoDoc.SelectNodes("//schemaLocation").Count; i++)
          {
              if (objectInfoDoc.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID") != null)
              {
                  documentid = objectInfoDoc.SelectNodes("//schemaLocation")[i].InnerText;
                  string componentID = objectInfoDoc.SelectNodes("//schemaLocation")[i].ParentNode.SelectSingleNode("@docID").InnerText;
                  if (documentid.Length > 0)
                  {
                      if (dbtype.ToUpperInvariant() == "AS400")
                      {
                          sqlCmd = vsConn.CreateCommand("SELECT  COMPONENT FROM  QSYS2.SYSXSROBJECTCOMPONENTS  WHERE  (XSRCOMPONENTID = " + componentID + ")");
                      }
                      else
                      {
                          sqlCmd = vsConn.CreateCommand("SELECT  COMPONENT FROM  SYSIBM.SYSXSROBJECTCOMPONENTS  WHERE  (XSRCOMPONENTID = " + componentID + ")");
                      }

                      DataTable componentTable = sqlCmd.GetDataTable();
                      componentData = new byte[0];
                      componentData = componentTable.Rows[0][0] as byte[];
                      getVisualizer(out srcfilename, componentData, documentid);
                      System.IO.FileInfo componentFile = new System.IO.FileInfo(srcfilename);
                      // getVisualizer and saveIncludes clear this read-only flag before they
                      // overwrite such a file.
                      componentFile.IsReadOnly = true;

                      documentid = "";
                      componentID = "";
                  }
              }
          }



      }
      /// <summary>
      /// Fetches the named repository schema, saves it as Sample.xsd in the temp folder and returns
      /// that path, or an empty string when the document is empty or anything fails. Every call
      /// overwrites the same file. If the saved schema has includes, generateDependentXsdFiles
      /// writes them into the same folder using the id from the lookup.
      /// </summary>
      private string getXSR(string objectschema, string objectname)
      {
          try
          {
              byte[] byteData = new byte[0];
              string sid = "";
              DataTable dt = getXSRDataTable(objectschema, objectname, out sid);
              // The first row's first column holds the document bytes.
              byteData = dt.Rows[0][0] as byte[];
              int rows = byteData.GetUpperBound(0);

              string srcfile = GetTempDir() + "Sample.xsd";
              string chk = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";


              string xdata;
              UTF8Encoding ae = new UTF8Encoding();

              xdata = ae.GetString(byteData).TrimStart('\uFEFF');
              if (xdata.Trim().Length == 0)
              {
                  return "";
              }
              if (xdata.IndexOf("<?xml version=") < 0)
              {
                  xdata = chk + xdata;
              }


              System.Xml.XmlDocument tempXDoc = new System.Xml.XmlDocument();
              if (xdata.IndexOf("???") == 0)
              {
                  xdata = xdata.Substring(3, xdata.Length - 3);
              }
              tempXDoc.LoadXml(xdata);
              // Saved to disk so XmlSchema.Read below, and OpenXSD later, can read the file by
              // path.
              tempXDoc.Save(srcfile);

              XmlSchema xsd;
              // The file is read only to count its includes; the schema object is not kept.
              using (System.Xml.XmlTextReader xr = new System.Xml.XmlTextReader(srcfile))
              {
                  xsd = XmlSchema.Read(xr, null);
              }
              if (xsd.Includes.Count > 0)
              {
                  generateDependentXsdFiles(sid, vsConn);
              }
              return srcfile;
          }
          catch (System.Exception ex)
          {
              VSTrace.WriteLine(ex.ToString());
              return "";
          }
      }

        #endregion

        #region Menu Events
      /// <summary>
      /// Shows the table picker with a Selected column defaulting to false, then creates a diagram
      /// table for each checked row not already present, comparing column 0 as schema and column 1
      /// as table name with listOfAddTables. Without SelectedTables nothing is added.
      /// </summary>
      private void addTableToolStripMenuItem_Click(object sender, EventArgs e)
      {
          frmAddTable ft = new frmAddTable();
          DataTable dt = vsConn.TablesFolderProvider.GetDataTableDbObject();
          DataColumn dc = new DataColumn("Selected", typeof(System.Boolean));
          dc.DefaultValue = false;
          TableNode tt = null;
          dt.Columns.Add(dc);
          ft.PopulateTablesAndSchemas(dt);
          ft.Font = userFont;
          // Only the form's direct child controls get the user font; nested controls keep theirs.
          for (int ik = 0; ik < ft.Controls.Count; ik++)
          {
              Control c = ft.Controls[ik];
              c.Font = userFont;
          }
          ft.ShowDialog();
          dt = ft.SelectedTables;
          if (dt != null)
          {
              for (int i = 0; i < dt.Rows.Count; i++)
              {
                  string sel = dt.Rows[i]["Selected"].ToString();
                  // The Selected cell reads True or False, which bool.Parse accepts.
                  bool t = bool.Parse(sel);
                  if (t == true)
                  {
                      bool add = true;
                      if (listOfAddTables != null && listOfAddTables.Count > 0)
                      {
                          for (int ii = 0; ii < listOfAddTables.Count; ii++)
                          {
                              AddedTables ta1 = listOfAddTables[ii] as AddedTables;
                              if (ta1.TableName == dt.Rows[i][1].ToString() && ta1.SchemaName == dt.Rows[i][0].ToString())
                              {
                                  add = false;
                                  break;
                              }
                          }
                      }
                      if (add)
                      {
                          bool bHasCols = true;
                          // createtable would return an existing node anyway; the check above also
                          // avoids its metadata reads for tables already shown.
                          tt =  createtable(dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), out bHasCols);
                          try
                          {
                              if (tt == null)
                              {
                                  break;
                              }
                          }
                          catch
                          {
                          }
                      }
                  }

              }
          }
      }
      #endregion

      #region Other Events
      /// <summary>
      /// fc_ScrollChanged
      /// </summary>
      private void fc_ScrollChanged(object sender, EventArgs e)
      {
          try
          {
              TreeView tw = tvw1;
              ControlNode ch = tw.Tag as ControlNode;
              if (ch != null)
              {
                  foreach (DiagramLink link in ch.IncomingLinks)
                  {
                      int r = (link.Tag as ArrowTag).dstIdx;
                      adjustLinkPoint(link, link.ControlPoints.Count - 1, tw.Nodes[r], ch);
                  }
              }
          }
          catch(System.Exception ex)
          {
              VSTrace.WriteLine(ex.ToString());
          }
      }
      private void fc_Resize(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Hides the first selected node when it is a table, along with its links, and enables Show
      /// All to bring it back.
      /// </summary>
      private void hideToolStripMenuItem_Click(object sender, EventArgs e)
      {
          DiagramNode db = fc.Selection.Nodes[0];
          if (db != null)
          { 
             if(db.GetType()==typeof(TableNode))   
             {
                 TableNode table = (TableNode)db;
                 foreach (DiagramLink l in table.GetAllLinks())
                 {
                     l.Visible = false;
                 }
                 table.Visible = false;
                shoiwAllToolStripMenuItem.Enabled = true;
             }

          }
      }

      /// <summary>
      /// Makes every hidden table and its links visible again and disables Show All.
      /// </summary>
      private void shoiwAllToolStripMenuItem_Click(object sender, EventArgs e)
      {
          foreach (DiagramNode dn in fc.Nodes) 
          {
              if (dn.GetType() == typeof(TableNode))   
                {
                    TableNode table = (TableNode)dn;
                    if (table.Visible == false)
                    {
                      table.Visible = true;
                      foreach (DiagramLink l in table.GetAllLinks())
                      {
                          l.Visible = true;
                      }
                    }
                }
                shoiwAllToolStripMenuItem.Enabled = false;
          }
      }
      private void fc_TableDeleted(object sender, NodeEventArgs e)
      {
          try
          {
              if (e.Node.GetType() == typeof(TableNode))
              {
                  TableNode t1 = (TableNode)e.Node;
                  t1.GetAllLinks().Clear();
              }
          }
          catch(System.Exception ex)
          {
              VSTrace.WriteLine(ex.ToString());
          }
          
      }

      /// <summary>
      /// Returns the prefix xdoc's root binds to the XML Schema namespace, compared
      /// case-insensitively, e.g. xs for xmlns:xs. A default namespace declaration, no such binding
      /// or an empty root gives an empty string, which callers turn into xs.
      /// </summary>
      private string getTargetNameSpacePrefix()
      {
          XmlNode root = xdoc.DocumentElement;
          if (root == null || root.InnerXml.Length == 0)
          {
              return "";
          }

          if (root.Attributes.Count > 0)
          {
              for (int i = 0; i < root.Attributes.Count; i++)
              {
                  if (root.Attributes[i].Name.StartsWith("xmlns"))
                  {
                      char[] spl = { '=' };
                      char[] spl2 = { ':' };
                      string[] parsedstring = root.Attributes[i].Name.Split(spl);
                      if (!parsedstring[0].Equals("xmlns"))
                      {
                          string[] prefx = parsedstring[0].Split(spl2);
                          if (root.Attributes[i].Value.ToString().ToUpperInvariant() == "http://www.w3.org/2001/XMLSchema".ToUpperInvariant())
                          {
                              return prefx[1];
                          }
                      }
                  }
              }
          }
          return "";

      }
      /// <summary>
      /// Removes the annotation holding the first sql:rowSet: the chain rowSet, sql:table, appinfo,
      /// annotation matches the layout generateAppInfoSecttion writes, and the annotation is
      /// detached from its parent. Only that one annotation goes; failures, such as a document with
      /// no rowSet, are logged.
      /// </summary>
      private void deleteAppSection(XmlDocument xdoc)
      {
          XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
          nsmgr.AddNamespace("sql", "http://www.ibm.com/xmlns/prod/db2/xdb1");
          try
          {
              xdoc.SelectNodes("//sql:rowSet", nsmgr)[0].ParentNode.ParentNode.ParentNode.ParentNode.RemoveChild(xdoc.SelectNodes("//sql:rowSet", nsmgr)[0].ParentNode.ParentNode.ParentNode);
          }
          catch(System.Exception ex)
          {
              VSTrace.WriteLine(ex.ToString());
          }

      }
      /// <summary>
      /// Produces the annotated schema and returns its path. cleanup strips earlier sql attributes
      /// from xdoc, then each link's Tag list gives the tree node, its ArrowTag and rowset;
      /// generateAnnotation writes the attributes into xdoc and each new rowset is recorded once
      /// with its table and schema. A copy of xdoc loses its old table annotation, gets a fresh
      /// appinfo section before the closing tag, loses the stamped ids and is saved after
      /// saveIncludes has written the included schemas.
      /// </summary>
      public string GenerateCode(string extension)
      {
          // These combo boxes serve only as ordered lists of distinct rowsets and the table name
          // and schema of each.
          ComboBox tcb = new ComboBox();
          ComboBox tname = new ComboBox();
          ComboBox tschema = new ComboBox();
          sourceURIS = new Hashtable();
          cleanup(xdoc);
          for (int i = 0; i < fc.Links.Count; i++)
          {
              if (fc.Links[i].Tag != null)
              {
                  // Links without the list Tag are passed over; a[0] is the tree node, a[1] the
                  // ArrowTag and a[4] the rowset, as createLink builds them.
                  ArrayList a= (fc.Links[i].Tag as ArrayList);
                  if (a != null)
                  {
                      TreeNode t = a[0] as TreeNode;
                      string rowset = a[4].ToString();
                      ArrowTag t1 = t.Tag as ArrowTag;
                      XmlSchemaObject ath = t1.currentXSRObject;
                      ArrowTag attd = a[1] as ArrowTag;
                          string s = "";
                          // tcb, tname and tschema are added to together, so index i in each
                          // describes the same rowset; later links sharing a rowset only add
                          // attributes.
                          if (tcb.Items.Contains(rowset) == false)
                          {
                              tcb.Items.Add(rowset);
                              tname.Items.Add(attd.tableName);
                              tschema.Items.Add(attd.schema);
                          }
                          generateAnnotation(attd, ath, rowset);
                  }
			    }
              }


          // The output is built on a copy, so removing the table annotation and the ids below
          // leaves xdoc unchanged.
          XmlDocument schemaCopy = new XmlDocument();
          schemaCopy.LoadXml(xdoc.InnerXml);
          deleteAppSection(schemaCopy);
          string schemaCopyText = null;
          if (schemaCopy != null)
          {
              schemaCopyText = schemaCopy.InnerXml;
          }
          else
          {
              schemaCopyText = geteSchemaString();
          }
          if (schemaCopyText.Length == 0)
          {
              return "";
          }
          string tabinfosection = "";
          for (int i = 0; i < tcb.Items.Count; i++)
          {
              try
              {
                  // One fragment per rowset, each after a line break; generateTableInfo returns
                  // empty text for entries the copy still holds.
                  tabinfosection = tabinfosection + "\r\n" + generateTableInfo(tschema.Items[i].ToString(),tname.Items[i].ToString(), tcb.Items[i].ToString(), schemaCopy);
              
              }
              catch(System.Exception ex)
              {
                  VSTrace.WriteLine(ex.ToString());
              }
          }
          string xsdData = "";
          ids = rd.Next().ToString();
          string curdir = System.IO.Directory.GetCurrentDirectory();
          // Example: current directory C:\w, number 12345 and extension .xsd give C:\w\t12345.xsd.
          string fileGen = curdir + "\\t" + ids.ToString() + extension;
          xsdData = generateAppInfoSecttion(tabinfosection, schemaCopyText);

          string prefix = "";
          
          prefix = getTargetNameSpacePrefix();
          if (prefix == "")
          {
              prefix = "xs:";
          }
          else
          {
              prefix = prefix + ":";
          }

          
          // The section goes directly before the closing schema tag with the prefix found above;
          // when that tag is absent the unprefixed </schema> is used, matching
          // generateAppInfoSecttion's choice of prefix.
          if (schemaCopyText.IndexOf("</"+prefix+"schema>") >= 0)
          {
              schemaCopyText = schemaCopyText.Replace("</" + prefix + "schema>", xsdData + "\r\n</" + prefix + "schema>");
          }
          else
          {
              schemaCopyText = schemaCopyText.Replace("</schema>", xsdData + "\r\n</schema>");
          }
          XmlDocument xdoc2 = new XmlDocument();
          xdoc2.LoadXml(schemaCopyText.ToString());
          // Ids serve only to locate elements, so they are removed from the output; xdoc keeps
          // them for the next run.
          tryremoveIDsFromGenCode(xdoc2);
          saveIncludes();
          xdoc2.Save(fileGen);
          return fileGen;
      }
      private void fc_ArrowActivated(object sender, LinkEventArgs e)
      {
      }

      private void fc_ArrowDeactivated(object sender, LinkEventArgs e)
      {
      }

        #endregion

        #region Menu Event handlers


        /// <summary>
        /// Generates the annotated schema with a .txt extension and opens it through the DTE
        /// ItemOperations object; the XML Designer entry below differs only in using .xsd. Failures
        /// are logged.
        /// </summary>
        private void usingTextEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {

                String fileGen = "";
                fileGen = GenerateCode(".txt");
                _DTE dte = IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst;
                dte.ItemOperations.OpenFile(fileGen, "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}");
            }
            catch( System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }


        }

        private void usingXMLDesignerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                String fileGen = "";
                fileGen = GenerateCode(".xsd");
                _DTE dte = IBM.Data.Tools.Provider.Package.Common.VSServiceProvider.DteInst;
                dte.ItemOperations.OpenFile(fileGen, "{7651A703-06E5-11D1-8EBD-00A0C90F26EA}");
            }
            catch(System.Exception ex)
            {
                VSTrace.WriteLine(ex.ToString());
            }

        }
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the overview form for the diagram view, reusing the instance created on first use.
        /// </summary>
        private void showPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(this._overview == null) {
                this._overview = new OverviewForm();
            }
            this._overview.Parent = this;

            this._overview.SetDocument(fcView);
            this._overview.Show();
        }

        /// <summary>
        /// Sets 100 percent zoom and moves the check mark to this entry. Zoom changes where tree
        /// rows sit in document units, so adjustArrows realigns the links; the 75, 55 and 33
        /// entries below do the same with their factors.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            fcView.ZoomFactor =float.Parse("100");
            toolStripMenuItem2.Checked = true;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;
            adjustArrows();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            fcView.ZoomFactor = float.Parse("75") ;
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = true;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = false;
            adjustArrows();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            fcView.ZoomFactor = float.Parse("55");
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = true;
            toolStripMenuItem5.Checked = false;
            adjustArrows();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            fcView.ZoomFactor = float.Parse("33");
            toolStripMenuItem2.Checked = false;
            toolStripMenuItem3.Checked = false;
            toolStripMenuItem4.Checked = false;
            toolStripMenuItem5.Checked = true;
            adjustArrows();
        }

        private void loadLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fc.LoadFromFile("C:\\layout1.axs");

        }
        /// <summary>
        /// Enables menu items to match the current state when the menu opens. With no tables the
        /// table, map and show items are disabled; with a table selected, hide and remove are
        /// enabled and the column combo is filled from that table through ShowTableColumnInList;
        /// Remove Map follows whether any link is selected.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (SavedXSRName.Trim().Length == 0)
            {
                testToolStripMenuItem.Enabled = true;
            }
            else
            {
                testToolStripMenuItem.Enabled = true;
            }
            try
            {
                // The column list is emptied on every opening and refilled only when a table is
                // selected.
                toolStripComboBox1.ComboBox.Items.Clear();
            }
            catch
            {
            }
                
            if(tableCount==0)
            {
                hideToolStripMenuItem.Enabled = false;
                toolStripMenuItem1.Enabled = false;
                toolStripComboBox1.Visible = false;
                addMapToolStripMenuItem.Enabled = false;
                shoiwAllToolStripMenuItem.Enabled = false;
            }
            else if (fc.Selection.Nodes.Count != 0 && fc.Selection.Nodes[0].GetType() == typeof(TableNode))
            {
                hideToolStripMenuItem.Enabled = true;
                toolStripMenuItem1.Enabled = true;
                toolStripComboBox1.Visible = true;
                ShowTableColumnInList();
            }
            else
            {
                toolStripMenuItem1.Enabled = false;
                hideToolStripMenuItem.Enabled = false;
                toolStripComboBox1.Visible = false;

            }

            if (fc.Selection.Links.Count == 0)
            {
                removeMapToolStripMenuItem.Enabled = false;
            }
            else
            {
                removeMapToolStripMenuItem.Enabled = true;
            }
            if (XSRSaved == true && SavedXSRName.Length > 0)
            {
                testToolStripMenuItem.Enabled = true;
            }
        }
        /// <summary>
        /// Removes the active table from the bookkeeping and from xdoc. The schema comes from the
        /// ToolTip as in createLink. Each linked source node drops one entry from its links list;
        /// the table leaves listOfAddTables and tableCount. In xdoc its sql:table entries go, and
        /// elements mapped to the rowset lose their column, locationPath and rowSet attributes.
        /// Failures are swallowed.
        /// </summary>
        private void deleteTableFromList()
        {
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xdoc.NameTable);
            nsmgr.AddNamespace("sql", "http://www.ibm.com/xmlns/prod/db2/xdb1");
            try
            {

                TableNode s = fc.ActiveItem as TableNode;
                if (s == null)
                { 
                    return; 
                }
                string schema = "";
                schema = s.ToolTip;
                schema = schema.Replace(s.Caption + " (", "");
                schema = schema.Replace(")", "");

                string tname = s.Caption;
                for (int i = 0; i < s.GetAllLinks().Count; i++)
                {
                    ArrayList sourceAndDest = null;
                    sourceAndDest = (((ArrayList)(s.GetAllLinks()[i]).Tag));
                    TreeNode tn = sourceAndDest[0] as TreeNode;
                    ArrowTag at = tn.Tag as ArrowTag;
                    if (at != null && at.links !=null && at.links.Count>0)
                    {
                        at.links.RemoveAt(0);
                    }
                }
                fcView.Refresh();
                for (int i = 0; i < listOfAddTables.Count; i++)
                {
                    AddedTables at = listOfAddTables[i] as AddedTables;
                    if (at.SchemaName == schema && at.TableName == tname)
                    {
                        listOfAddTables.RemoveAt(i);
                        tableCount = tableCount - 1;
                        for (int p = 0; p < xdoc.SelectNodes("//sql:rowSet", nsmgr).Count; p++)
                        {
                            string temptable = xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode.SelectSingleNode("sql:name", nsmgr).InnerText;
                            string tempschema = xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode.SelectSingleNode("sql:SQLSchema", nsmgr).InnerText;
                            string temprowset = xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode.SelectSingleNode("sql:rowSet", nsmgr).InnerText;
                            if (temptable == tname && schema == tempschema)
                            {
                                // With a single rowSet left the whole annotation is removed, as in
                                // deleteAppSection; otherwise only this sql:table entry.
                                if (xdoc.SelectNodes("//sql:rowSet", nsmgr).Count == 1)
                                {
                                    try
                                    {
                                        xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode.ParentNode.ParentNode.ParentNode.RemoveChild(xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode.ParentNode.ParentNode);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode.ParentNode.RemoveChild(xdoc.SelectNodes("//sql:rowSet", nsmgr)[p].ParentNode);
                                    }
                                    catch
                                    {
                                    }
                                }
                                for (int q = 0; q < xdoc.SelectNodes("//*[@sql:column]", nsmgr).Count; q++)
                                {
                                    string currrowset = xdoc.SelectNodes("//*[@sql:column]", nsmgr)[q].SelectSingleNode("@sql:rowSet", nsmgr).InnerText;
                                    if (currrowset == temprowset)
                                    {
                                        XmlAttribute n = xdoc.SelectNodes("//*[@sql:column]", nsmgr)[q].SelectSingleNode("@sql:column", nsmgr) as XmlAttribute;
                                        XmlAttribute n1 = xdoc.SelectNodes("//*[@sql:column]", nsmgr)[q].SelectSingleNode("@sql:locationPath", nsmgr) as XmlAttribute;
                                        XmlAttribute n2 = xdoc.SelectNodes("//*[@sql:column]", nsmgr)[q].SelectSingleNode("@sql:rowSet", nsmgr) as XmlAttribute;
                                        XmlNode node = xdoc.SelectNodes("//*[@sql:column]", nsmgr)[q];
                                        if (node != null)
                                        {
                                            node.Attributes.Remove(n2);
                                            node.Attributes.Remove(n1);
                                            node.Attributes.Remove(n);
                                            // Removing sql:column drops the element out of the
                                            // re-queried list, so the scan starts again at 0.
                                            q = -1;
                                        }
                                    }
                                }
                            }
                        }                        
                        break;
                    }
                }

            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Deletes the active link: one entry is dropped from its source node's links list, so the
        /// connecting line disappears once that list is empty, and the link is removed from the
        /// diagram. The view is refreshed whether or not this succeeds.
        /// </summary>
        private void removeMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (fc.ActiveItem == null)
                {
                    return;
                }
                if (fc.ActiveItem.GetType() == typeof(DiagramLink))
                {
                    
                    DiagramLink l = (DiagramLink)fc.ActiveItem;
                    ArrayList sourceAndDest = null ;
                    sourceAndDest= ((l.Tag as ArrayList));
                    if (sourceAndDest != null)
                    {
                        TreeNode sourceNode = sourceAndDest[0] as TreeNode;
                        if (sourceNode != null)
                        {
                            ArrowTag at = sourceNode.Tag as ArrowTag;
                            if (at != null && at.links.Count > 0)
                            {
                                at.links.RemoveAt(0);
                            }
                        }
                    }
                     
                    fc.Links.Remove((DiagramLink)fc.ActiveItem);
                }
                fcView.Refresh();
            }
            catch
            {
                fcView.Refresh();
            }
        }


        /// <summary>
        /// Removes the active table: its bookkeeping and xdoc entries first through
        /// deleteTableFromList, then the node itself.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                if (fc.ActiveItem == null)
                {
                    return;
                }
                if (fc.ActiveItem.GetType() == typeof(TableNode))
                {
                    deleteTableFromList();
                    fc.Nodes.Remove((TableNode)fc.ActiveItem);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the annotation test form with the repository name and schema, defaulting the
        /// schema to the connection's user id, and for a WSDL source its URL with the web service
        /// box checked.
        /// </summary>
        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            AnnotationTestForm annotationtest = new AnnotationTestForm();
            annotationtest.xsrname = SavedXSRName;
            annotationtest.xsrschema = CurrentXSRSchema;
            if (annotationtest.xsrschema == null || annotationtest.xsrschema.Length == 0)
            {
                annotationtest.xsrschema = vsConn.DefaultUserID;
            }
            annotationtest.vsConn = vsConn;
            if (isFromWebService)
            {
                annotationtest.wsdlURL  = wsdlURL;
                annotationtest.chkBoxWS.Checked = true;
            }
            annotationtest.ShowDialog();


        }

        /// <summary>
        /// Runs before fc_BoxDeleting, which is subscribed to the same event later and cancels the
        /// diagram's own deletion. The table is instead removed through toolStripMenuItem1_Click,
        /// and the Add Map item is refreshed with the usual rule.
        /// </summary>
        private void fc_TableDeleting(object sender, NodeValidationEventArgs e)
        {
            try
            {
                if (sourceShape != null)
                {
                    sourceShape.Selected = false;
                }
            }
            catch
            {
            }
            try
            {
                toolStripMenuItem1_Click(this, new System.EventArgs());
                if (this.addSourceToolStripMenuItem.Enabled == false && tableCount > 0)
                {
                    addMapToolStripMenuItem.Enabled = true;
                }
                else
                {
                    addMapToolStripMenuItem.Enabled = false;
                }

            }
            catch
            {
            }
        }
        /// <summary>
        /// Cancels every deletion the diagram starts itself; tables leave through fc.Nodes.Remove
        /// in toolStripMenuItem1_Click, and the source shape and tree host cannot be deleted this
        /// way.
        /// </summary>
        private void fc_BoxDeleting(object sender, NodeValidationEventArgs e)
        {
            e.Cancel = true;
        }

        private void fc_ArrowDeleted(object sender, LinkEventArgs e)
        {
        }

        /// <summary>
        /// A new node can be the first table, so the Add Map item is refreshed.
        /// </summary>
        private void fc_TableCreated(object sender, NodeEventArgs e)
        {
            try
            {
                if (this.addSourceToolStripMenuItem.Enabled == false && tableCount > 0)
                {
                    addMapToolStripMenuItem.Enabled = true;
                }
                else
                {
                    addMapToolStripMenuItem.Enabled = false;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Link deletion is routed through removeMapToolStripMenuItem_Click so the source node's
        /// links list is updated as well.
        /// </summary>
        private void fc_ArrowDeleting(object sender, LinkValidationEventArgs e)
        {
            try
            {
                if (sourceShape != null)
                {
                    sourceShape.Selected = false;
                }
            }
            catch
            {
            }
            try
            {
                removeMapToolStripMenuItem_Click(sender, e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Designer shortcuts: Ctrl+G moves node selection, Ctrl+M moves link selection on a table,
        /// Ctrl+T clears table selection and focuses the tree, Ctrl+K lists the active table's
        /// columns; Ctrl+L does nothing.
        /// </summary>
        private void MappingXSD_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case (Keys.Control | Keys.G):
                    this.SetObjectFocus();
                    break;
                case (Keys.Control | Keys.M):
                    this.SetArrowFocus();
                    break;
                case (Keys.Control | Keys.T):
                    this.DeSelectAllTable();
                    tvw1.Focus();
                    break;
                case (Keys.Control | Keys.K):
                    this.ShowTableColumnInList();
                    break;
                case (Keys.Control | Keys.L):
                    break;
            }
        }

        /// <summary>
        /// Fills the Add Map drop-down combo with the active table's columns as name (type), in row
        /// order, so a combo index equals a row index for ComboBox_KeyDown. Without an active table
        /// the combo is taken out of the drop-down.
        /// </summary>
        public void ShowTableColumnInList()
        {
            TableNode t = fc.ActiveItem as TableNode;
            if (t == null)
            {
                if (addMapToolStripMenuItem.DropDownItems.Count != 0)
                {
                    this.addMapToolStripMenuItem.DropDownItems.Remove(toolStripComboBox1);
                }
                return;
            }
            else
            {
                this.addMapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBox1});
                toolStripComboBox1.ComboBox.Text = "";
                this.toolStripComboBox1.Visible = true;
                for (int i = 0; i < t.Rows.Count; i++)
                {
                    toolStripComboBox1.ComboBox.Items.Add(t[0, i].Text + " (" + t[1, i].Text + ")");
                }
            }
        }
        /// <summary>
        /// Enter while a map is pending links the remembered tree node to the active table's row at
        /// the selected combo index, ends the map and closes the menu. Other keys, no selection or
        /// no active table leave the map pending.
        /// </summary>
        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData != Keys.Enter)
            {
                return;
            }
            try
            {
                if (mapinprocess == true)
                {
                    int s = -1;
                    s = toolStripComboBox1.ComboBox.SelectedIndex;
                    if (s < 0)
                    {
                        return;
                    }
                    TableNode t2 = fc.ActiveItem as TableNode;
                    if (t2 == null)
                    {
                        return;
                    }
                    createLink(sourceShape, node, t2, s);
                    mapinprocess = false;
                    contextMenuStrip1.Close();
                }
            }
            catch
            {
            }
        }
        private void lbColumns_KeyDown(object sender, KeyEventArgs e)
        {
            lbColumns.Visible = false;
            int s = -1;

            s = lbColumns.SelectedIndex;
            

        }

        private void lbColumns_Leave(object sender, EventArgs e)
        {
            lbColumns.Items.Clear();
            lbColumns.Visible = false;
        }
        /// <summary>
        /// Moves selection to the next link of the active table, or of the active link's
        /// destination table. With none selected the first is selected; when the last is selected,
        /// indexing past the end throws and the first is selected in the catch.
        /// </summary>
        public void SetArrowFocus()
        {
            TableNode t = fc.ActiveItem as TableNode;
            if (t == null)
            {
                DiagramLink a = fc.ActiveItem as DiagramLink;
                if (a == null)
                {
                    return;
                }
                DiagramNode db = a.Destination;
                t = db as TableNode;
            }
            try
            {

                for (int i = 0; i < t.GetAllLinks().Count; i++)
                {
                    if (t.GetAllLinks()[i].Selected == true)
                    {
                        t.GetAllLinks()[i + 1].Selected = true;
                        t.GetAllLinks()[i].Selected = false;
                       
                        return;
                    }
                }
            }
            catch
            {
                t.GetAllLinks()[0].Selected = true;
            }
            t.GetAllLinks()[0].Selected = true;
        }
        /// <summary>
        /// Moves selection across the first tableCount entries of fc.Nodes by position, in the same
        /// way as SetArrowFocus.
        /// </summary>
        public void SetObjectFocus()
        {

            try
            {
                for (int i = 0; i < tableCount; i++)
                {
                    if (fc.Nodes[i].Selected == true)
                    {
                        fc.Nodes[i + 1].Selected = true;
                        fc.Nodes[i].Selected = false;
                        return;
                    }
                }
            }
            catch
            {
                fc.Nodes[0].Selected = true;
            }
            fc.Nodes[0].Selected = true;
        }

        /// <summary>
        /// Starts a map from the selected tree node; the next table row click or combo choice
        /// completes it.
        /// </summary>
        private void addMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            node = tvw1.SelectedNode;
            mapinprocess = true;
        }
        #endregion

        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {

        }

        private void addMapToolStripMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Runs the discovery dialog and creates the links it proposes. Each checked node at the
        /// fourth tree level describes one match: its parent is the table, the grandparent the
        /// schema, its text COLUMN(type)&lt;--&gt;tree path and its Tag the name to search for. For
        /// table rows whose name equals the left part, the tree's find dialog, kept hidden,
        /// searches from the root until a node's FullPath equals the right part, and that node is
        /// linked to the row.
        /// </summary>
        private void findSameNameToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (discoveryForm == null)
            {

                discoveryForm = new frmDiscovery();
                TreeNode t = (TreeNode)tvw1.Nodes[0].Clone();
                discoveryForm.treeView1.Nodes.Insert(0, t);
            }

                discoveryForm.vsConn =vsConn;
                discoveryForm.PopulateTablesAndSchemas();
                discoveryForm.ShowDialog(this);

                SearchableTreeView tvD = discoveryForm.treeView3;
                if (tvD == null || tvD.Nodes == null || tvD.Nodes.Count<1)
                {
                    return;
                }
                for (int i = 0; i < tvD.Nodes[0].Nodes.Count; i++)
                {
                    for (int j = 0; j < tvD.Nodes[0].Nodes[i].Nodes.Count; j++)
                    {
                        for (int k = 0; k < tvD.Nodes[0].Nodes[i].Nodes[j].Nodes.Count; k++)
                        {
                            if (tvD.Nodes[0].Nodes[i].Nodes[j].Nodes[k].Checked)
                            {
                                string tableName = tvD.Nodes[0].Nodes[i].Nodes[j].Nodes[k].Parent.Text;
                                string schemaName = tvD.Nodes[0].Nodes[i].Nodes[j].Nodes[k].Parent.Parent.Text;
                                string leftRight = tvD.Nodes[0].Nodes[i].Nodes[j].Nodes[k].Text;
                                string columnName2 = tvD.Nodes[0].Nodes[i].Nodes[j].Nodes[k].Tag as string;
                                if (columnName2.IndexOf(":") > 0)
                                {
                                    columnName2=columnName2.Substring(0,columnName2.IndexOf(":"));
                                 }
                                // Example: CUSTID(INTEGER)<-->inv.xsd/order/custid gives left part
                                // CUSTID and right part inv.xsd/order/custid.
                                string leftpartColumnName = leftRight.Substring(0, leftRight.IndexOf("<-->"));
                                if (leftpartColumnName.IndexOf("(") > 0)
                                {
                                    leftpartColumnName = leftpartColumnName.Substring(0, leftpartColumnName.IndexOf("("));
                                }
                                string rightpartColumnName = leftRight.Substring(leftRight.IndexOf("<-->") + 4, leftRight.Length - leftRight.IndexOf("<-->") - 4);
                                bool bHasCols = false;
                              TableNode t2 =  createtable(schemaName, tableName, out bHasCols);
                              for (int tt = 0; tt < t2.Rows.Count; tt++)
                              {
                                  // Names compare upper-cased and trimmed, so case and surrounding
                                  // spaces in the proposal do not matter.
                                  if (t2[0, tt].Text.ToUpperInvariant().Trim() == leftpartColumnName.ToUpperInvariant().Trim())
                                  {
                                      try
                                      {
                                          tvw1.FindDialog.Show("", false, true);
                                          tvw1.FindDialog.findForm.Visible = false;

                                      }
                                      catch
                                      {
                                      }
                                      this.tvw1.SelectedNode = tvw1.Nodes[0];
                                      this.tvw1.FindDialog.findForm.searchHistoryComboBox.Text = columnName2;
                                      this.tvw1.FindDialog.findForm.searchButton_Click(this, new EventArgs());
                                      TreeNode nde = this.tvw1.SelectedNode;
                                      // FullPath uses tvw1's current separator, a slash once
                                      // buildTreePath has run, so a right part written with
                                      // backslashes is also tried with slashes.
                                      if (nde.FullPath == rightpartColumnName)
                                      {
                                          createLink(sourceShape, nde, t2, tt);
                                          break;
                                      }
                                      else if (rightpartColumnName.Replace("\\", "/") == nde.FullPath)
                                      {
                                          createLink(sourceShape, nde, t2, tt);
                                          break;
                                      }
                                      // Further searches continue until the find dialog reports
                                      // finished or failed, stopping at the first node whose path
                                      // matches.
                                      while (this.tvw1.FindDialog.SearchMode != FindDialog.SearchModes.SearchFinished && this.tvw1.FindDialog.SearchMode != FindDialog.SearchModes.SearchFailed)
                                      {
                                          this.tvw1.FindDialog.findForm.searchButton_Click(this, new EventArgs());
                                          nde = this.tvw1.SelectedNode;
                                          if (nde.FullPath == rightpartColumnName)
                                          {
                                              createLink(sourceShape, nde, t2, tt);
                                              break;
                                          }
                                      }
                                  }
                              }
                            }
                        }
                    }
                }
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tvw1.findToolStripMenuItem_Click(sender, e);

        }



        /// <summary>
        /// Disposes the designer-created components when called from Dispose, then the base
        /// control.
        /// </summary>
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

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MappingXSD));
            this.fcView = new MindFusion.Diagramming.WinForms.DiagramView();
            this.fc = new MindFusion.Diagramming.Diagram();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.addTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findSameNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.hideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.shoiwAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usingTextEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.usingXMLDesignerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fcView
            // 
            this.fcView.Diagram = this.fc;
            this.fcView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fcView.Location = new System.Drawing.Point(0, 0);
            this.fcView.Name = "fcView";
            this.fcView.Size = new System.Drawing.Size(750, 284);
            this.fcView.TabIndex = 1;
            this.fcView.Text = "fcView";
            this.fcView.Behavior = MindFusion.Diagramming.Behavior.DrawTables;
            this.fcView.ContextMenuStrip = this.contextMenuStrip1;
            this.fcView.DefaultControlType = typeof(System.Windows.Forms.Button);
            this.fcView.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fcView.Resize += new System.EventHandler(this.fc_Resize);
            // 
            // fc
            // 
            this.fc.LinkBaseShapeSize = 4F;
            this.fc.LinkHeadShape = MindFusion.Diagramming.Shape.FromId("Rhombus");
            this.fc.LinkHeadShapeSize = 2F;
            this.fc.AutoResize = MindFusion.Diagramming.AutoResize.RightAndDown;
            this.fc.BackBrush = new MindFusion.Drawing.SolidBrush("#FFE0E0E0");
            this.fc.DisabledHandlesStyle.DashPen = new MindFusion.Drawing.Pen(System.Drawing.Color.White);
            this.fc.DisabledHandlesStyle.HandlePen = new MindFusion.Drawing.Pen(System.Drawing.Color.White);
            this.fcView.InplaceEditFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fc.SelectAfterCreate = false;
            this.fc.ShadowsStyle = MindFusion.Diagramming.ShadowsStyle.OneLevel;
            this.fc.LinkDeleted += new System.EventHandler<MindFusion.Diagramming.LinkEventArgs>(this.fc_ArrowDeleted);
            this.fc.LinkActivated += new System.EventHandler<MindFusion.Diagramming.LinkEventArgs>(this.fc_ArrowActivated);
            this.fc.LinkDeactivated += new System.EventHandler<MindFusion.Diagramming.LinkEventArgs>(this.fc_ArrowDeactivated);
            this.fc.NodeDeleted += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.fc_TableDeleted);
            this.fc.NodeDeleting += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.fc_TableDeleting);
            this.fc.LinkDeleting += new System.EventHandler<MindFusion.Diagramming.LinkValidationEventArgs>(this.fc_ArrowDeleting);
            this.fc.NodeCreated += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.fc_TableCreated);
            this.fc.NodeDeleting += new System.EventHandler<MindFusion.Diagramming.NodeValidationEventArgs>(this.fc_BoxDeleting);
            this.fc.NodeDoubleClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.OnTableDblClicked);
            this.fc.NodeClicked += new System.EventHandler<MindFusion.Diagramming.NodeEventArgs>(this.fc_TableClicked);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addMapToolStripMenuItem,
            this.addTableToolStripMenuItem,
            this.addSourceToolStripMenuItem,
            this.findSameNameToolStripMenuItem,
            this.removeMapToolStripMenuItem,
            this.toolStripMenuItem1,
            this.hideToolStripMenuItem,
            this.shoiwAllToolStripMenuItem,
            this.viewSourceToolStripMenuItem,
            this.zoomToolStripMenuItem,
            this.testToolStripMenuItem,
            this.findToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(178, 290);
            this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // addMapToolStripMenuItem
            // 
            this.addMapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBox1});
            this.addMapToolStripMenuItem.Enabled = false;
            this.addMapToolStripMenuItem.Name = "addMapToolStripMenuItem";
            this.addMapToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.addMapToolStripMenuItem.Text = "Add Map Link";
            this.addMapToolStripMenuItem.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.addMapToolStripMenuItem_DropDownItemClicked);
            this.addMapToolStripMenuItem.Click += new System.EventHandler(this.addMapToolStripMenuItem_Click);
            // 
            // toolStripComboBox1
            // 
            this.toolStripComboBox1.Name = "toolStripComboBox1";
            this.toolStripComboBox1.Size = new System.Drawing.Size(121, 21);
            this.toolStripComboBox1.Click += new System.EventHandler(this.toolStripComboBox1_Click);
            // 
            // addTableToolStripMenuItem
            // 
            this.addTableToolStripMenuItem.Name = "addTableToolStripMenuItem";
            this.addTableToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.addTableToolStripMenuItem.Text = "Add Target Table";
            this.addTableToolStripMenuItem.Click += new System.EventHandler(this.addTableToolStripMenuItem_Click);
            // 
            // addSourceToolStripMenuItem
            // 
            this.addSourceToolStripMenuItem.Name = "addSourceToolStripMenuItem";
            this.addSourceToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.addSourceToolStripMenuItem.Text = "Add XSD Source";
            this.addSourceToolStripMenuItem.Click += new System.EventHandler(this.addSourceToolStripMenuItem_Click);
            // 
            // findSameNameToolStripMenuItem
            // 
            this.findSameNameToolStripMenuItem.Name = "findSameNameToolStripMenuItem";
            this.findSameNameToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.findSameNameToolStripMenuItem.Text = "Find Same Name";
            this.findSameNameToolStripMenuItem.Click += new System.EventHandler(this.findSameNameToolStripMenuItem_Click);
            // 
            // removeMapToolStripMenuItem
            // 
            this.removeMapToolStripMenuItem.Enabled = false;
            this.removeMapToolStripMenuItem.Name = "removeMapToolStripMenuItem";
            this.removeMapToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.removeMapToolStripMenuItem.Text = "Remove Map Link";
            this.removeMapToolStripMenuItem.Click += new System.EventHandler(this.removeMapToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 22);
            this.toolStripMenuItem1.Text = "Remove Target Table";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // hideToolStripMenuItem
            // 
            this.hideToolStripMenuItem.Name = "hideToolStripMenuItem";
            this.hideToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.hideToolStripMenuItem.Text = "Hide Selected";
            this.hideToolStripMenuItem.Click += new System.EventHandler(this.hideToolStripMenuItem_Click);
            // 
            // shoiwAllToolStripMenuItem
            // 
            this.shoiwAllToolStripMenuItem.Enabled = false;
            this.shoiwAllToolStripMenuItem.Name = "shoiwAllToolStripMenuItem";
            this.shoiwAllToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.shoiwAllToolStripMenuItem.Text = "Show All";
            this.shoiwAllToolStripMenuItem.Click += new System.EventHandler(this.shoiwAllToolStripMenuItem_Click);
            // 
            // viewSourceToolStripMenuItem
            // 
            this.viewSourceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.usingTextEditorToolStripMenuItem,
            this.usingXMLDesignerToolStripMenuItem});
            this.viewSourceToolStripMenuItem.Name = "viewSourceToolStripMenuItem";
            this.viewSourceToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.viewSourceToolStripMenuItem.Text = "View Source";
            // 
            // usingTextEditorToolStripMenuItem
            // 
            this.usingTextEditorToolStripMenuItem.Name = "usingTextEditorToolStripMenuItem";
            this.usingTextEditorToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.usingTextEditorToolStripMenuItem.Text = "Using Text Editor";
            this.usingTextEditorToolStripMenuItem.Click += new System.EventHandler(this.usingTextEditorToolStripMenuItem_Click);
            // 
            // usingXMLDesignerToolStripMenuItem
            // 
            this.usingXMLDesignerToolStripMenuItem.Name = "usingXMLDesignerToolStripMenuItem";
            this.usingXMLDesignerToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.usingXMLDesignerToolStripMenuItem.Text = "Using XML Designer";
            this.usingXMLDesignerToolStripMenuItem.Click += new System.EventHandler(this.usingXMLDesignerToolStripMenuItem_Click);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.zoomToolStripMenuItem.Text = "Zoom";
            this.zoomToolStripMenuItem.Visible = false;
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem2.Text = "100%";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem3.Text = "75%";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem4.Text = "55%";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(103, 22);
            this.toolStripMenuItem5.Text = "33%";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.testToolStripMenuItem.Text = "Test";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.findToolStripMenuItem.Text = "Find";
            this.findToolStripMenuItem.Click += new System.EventHandler(this.findToolStripMenuItem_Click);
            // 
            // MappingXSD
            // 
            this.Controls.Add(this.fcView);
            this.Name = "MappingXSD";
            this.Size = new System.Drawing.Size(720, 478);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MappingXSD_KeyDown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Values double as image indexes: Schema 0, Element 1, SimpleType 2, ComplexType 3,
        /// Annotation 4, Documentation 5, AppInfo 6, Attribute 7, Facet 8. mnuRemoveNode_Click
        /// reads a parent's image index as this type.
        /// </summary>
        private enum TreeViewImages
        {
            Schema,
            Element,
            SimpleType,
            ComplexType,
            Annotation,
            Documentation,
            AppInfo,
            Attribute,
            Facet
        }
        /// <summary>
        /// Item type of cbGlobalTypes: a global name paired with its schema object. ToString
        /// returns the name, so FindStringExact looks entries up by name and UpdateTypeAndName can
        /// check which kind of object a name refers to.
        /// </summary>
        public class GlobalElementType
        {
            public string name;
            public XmlSchemaObject type;
            public GlobalElementType(string name, XmlSchemaObject type)
            {
                this.name = name; this.type = type;
            }
            public override string ToString()
            {
                return name;
            }
            public string Get()
            {
                return name;
            }
            public void Set(string name)
            {
                this.name = name;
            }
        }

   #region Private Helpers
        /// <summary>
        /// Schema text box created in createSource; saving writes its text and losing focus
        /// reparses it.
        /// </summary>
        private TextBox edSchema;
        /// <summary>
        /// Collects error and validation text; CompileSchema replaces it with a new box on each
        /// call.
        /// </summary>
        private TextBox edSchemaErrors;
        /// <summary>
        /// Global names offered as references or type names; filled by DecodeSchema2 and the add
        /// handlers, cleared by CreateRootNode.
        /// </summary>
        private ComboBox cbGlobalTypes;
        private ComboBox cbSimpleTypes;

        /// <summary>
        /// Set when the source came from a WSDL choice; the test form is then given wsdlURL.
        /// </summary>
        public bool isFromWebService = false;
        public String wsdlURL = "";
        /// <summary>
        /// Created with the designer; OpenXSD inserts a clone of the source tree into it and
        /// findSameNameToolStripMenuItem_Click shows it.
        /// </summary>
        private frmDiscovery discoveryForm = new frmDiscovery();
        


        /// <summary>
        /// Object model of the source schema; OpenXSD, mnuNew_Click and mnuCompile_Click replace
        /// it, and the edit helpers change it in place.
        /// </summary>
        private XmlSchema schema;
        private string prevLabel;
        private System.Windows.Forms.SaveFileDialog saveAsSchemaDialog;
        /// <summary>
        /// Save target; null makes mnuSave_Click fall back to Save As.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Number of target tables on the diagram: createtable adds one per new node and
        /// deleteTableFromList subtracts one. Menu state checks it, and a value of 0 resets table
        /// placement.
        /// </summary>
        public int tableCount=0;
        Font tagFont = new Font("Helvetica", 8, System.Drawing.FontStyle.Bold);
        /// <summary>
        /// y position of the most recently placed table, in diagram units.
        /// </summary>
        private float lastheight;
        private System.Windows.Forms.ContextMenu tvcmSchema;
        private System.Windows.Forms.ToolStripMenuItem addTableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addSourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeMapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem shoiwAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewSourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usingTextEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem usingXMLDesignerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBox1;
        private System.Windows.Forms.ToolStripMenuItem findSameNameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem findToolStripMenuItem;

    #endregion

    }
}
