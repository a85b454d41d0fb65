/*
 * Provides a designer page for editing database object privileges: one grid lists users or groups
 * (shown as roles under Informix), and a second grid shows, for the selected identifier row, each
 * privilege name with a combo of its allowed values. FromObject, which the activate handler calls
 * on first activation, loads the candidate users, groups and privileges, builds a template
 * privileges table, and adds one identifier row per existing privilege. Each row keeps its own
 * copy of the privileges table as grid user data. Button and grid events edit those per-row tables
 * and switch the combo lists. ToObject writes every row back to the object as Privilege entries,
 * together with removed ones and, under Informix, the role names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Provider;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.GUI.Designers
{
    [System.Reflection.Obfuscation(Feature="renaming",Exclude=true,ApplyToMembers=false)]
    public class AuthorizationView : IBMVSDesignerView
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts the identifier grid (type, identifier and a hidden editable column) and the
        /// privileges grid for the selected identifier row.
        /// </summary>
        private IBM.Data.Tools.Widgets.PrivilegesWidget pvw;
        DataTable IdentifierDT;
        /// <summary>
        /// Template privileges table with one row per entry in privileges, each at its default
        /// value. Every new identifier row gets a DataTable copy of it, so edits in one row never
        /// reach the template.
        /// </summary>
        DataTable PrivilegesDT;
        /// <summary>
        /// Helper Privilege that FromObject uses only to query users, groups and group support for
        /// the object's parent.
        /// </summary>
        Privilege priv;
        /// <summary>
        /// Names offered by the identifier column's editable combo. FromObject appends the
        /// localized public entry to each list when it is absent.
        /// </summary>
        ArrayList users;
        ArrayList groups;
        /// <summary>
        /// VSDBPrivilege entries that have at least one allowed value, in the same order as the
        /// rows of every privileges table, so index i addresses both privileges[i] and table row i.
        /// </summary>
        ArrayList privileges;
        /// <summary>
        /// Clones of the object's privileges taken at load. Removing a grid row flags the matching
        /// clone IsDeleted, and setObjectPrivileges reuses matching clones for rows that are kept.
        /// </summary>
        List<IPrivilege> listOfExistingPrivileges;
        /// <summary>
        /// Grid column indexes of the identifier and type columns. FromObject sets them once the
        /// columns exist; until then both are 0.
        /// </summary>
        private int identifierColIndex=0;
        private int typeColIndex=0;
        
        /// <summary>
        /// Localized strings loaded by NLSize. The same strings serve as column names, combo
        /// entries and comparison values, so they must be loaded before the grids are defined.
        /// </summary>
        private string user;
        private string group;
        private string privilege;
        private string value;
        private string identifier;
        private string type;
        private string no;
        private string yes;
        private string grant;
        private string userPublic;

        /// <summary>
        /// True until FromObject finds existing privileges. While it is false, setObjectPrivileges
        /// and row removal match grid rows against listOfExistingPrivileges.
        /// </summary>
        public bool m_actionflag_create=true;
        /// <summary>
        /// Type cell value captured when a type combo opens; GridComboClose compares against it to
        /// decide whether the identifier must be cleared.
        /// </summary>
        private string previousType ="";
        /// <summary>
        /// Set by FromObject from the helper. When false, only the user type is offered and the
        /// combo handlers do nothing.
        /// </summary>
        private bool groupSupported;
        
        private IBM.Data.Tools.Widgets.PrivilegesRolesWidget privilegesRolesWidget1;
        /// <summary>
        /// Set in InitializeTheChildren from the connection's feature list. When true, group holds
        /// the role caption and the roles section is kept.
        /// </summary>
        public bool informixSupported = false;
        protected IBM.Data.Tools.BravoZa.DataConn dc = null;
        /// <summary>
        /// Column name of the hidden per-row flag that GridBeforeEdit reads to block edits.
        /// </summary>
        private string editable;

        /// <summary>
        /// Hooks activation so the page loads its data the first time it is shown rather than at
        /// construction.
        /// </summary>
        public AuthorizationView()
        {
            InitializeComponent();
            this.OnActivateHandler += new ActivateDesignerEventHandler(AuthorizationView_OnActivateHandler);
        }

        /// <summary>
        /// Wires the widget events to this view's handlers, makes the roles grid editable, and
        /// records whether the connection (the input object's parent, when it is a DataConn)
        /// supports Informix. privileges starts as an empty list so the button handlers have a list
        /// before FromObject replaces it.
        /// </summary>
        protected override void InitializeTheChildren(IBM.Data.Tools.GUI.Designers.IBMVSWidgetManager manager, string xPath)
        {
          
            privileges = new ArrayList();
            
            // Each Focus call is made only when the control reports CanFocus.
            if (pvw.IdentifierGrid.CanFocus)
                pvw.IdentifierGrid.Focus();
            if (pvw.PrivilegesGrid.CanFocus)
                pvw.PrivilegesGrid.Focus();
            if (pvw.btnAdd.CanFocus)
                pvw.btnAdd.Focus();
            
            pvw.OnAddGridRowHandler += new IBM.Data.Tools.Widgets.PrivilegesWidget.AddGridRowEventHandler(addGridRow);
            pvw.OnRemoveGridRowHandler += new PrivilegesWidget.RemoveGridRowEventHandler(IdentifierGrid_removeGridRow);
            pvw.OnGrantAllBtnClickHandler += new PrivilegesWidget.GrantAllButtonClickEventHandler(grantAllbtn_click);
            pvw.OnRevokeAllBtnClickHandler += new PrivilegesWidget.RevokeAllButtonClickEventHandler(revokeAllbtn_click);
            pvw.OnAllowAllBtnClickHandler += new PrivilegesWidget.AllowAllButtonClickEventHandler(allowAllbtn_click);
            pvw.PrivilegesGrid.GridEnterCell += new IBM.Data.Tools.Widgets.GridControlWidget.EnterEventHandler(PrivilegesGrid_GridEnterCell);
            pvw.IdentifierGrid.GridEnterCell += new IBM.Data.Tools.Widgets.GridControlWidget.EnterEventHandler(IdentifierGrid_GridEnterCell);
            pvw.IdentifierGrid.GridComboClose += new IBM.Data.Tools.Widgets.GridControlWidget.ComboCloseEventHandler(IdentifierGrid_GridComboClose);
            pvw.IdentifierGrid.GridComboDropDown += new GridControlWidget.ComboDropDownEventHandler(IdentifierGrid_GridComboDropDown);
            pvw.IdentifierGrid.GridBeforeEdit += new GridControlWidget.BeforeEditEventHandler(IdentifierGrid_GridBeforeEdit);
       
            this.ToolbarActivateImage = DB2DesignerGraphics.GetAuthorizationViewImage();

            // Roles widget grid was readonly , made it editable
            privilegesRolesWidget1.RolesGrid.ReadOnly = false;

            // dc stays null when there is no parent designer, input object or parent, or when the
            // parent is not a DataConn. The feature checks here and in PostInitialize then keep
            // their defaults.
            if (ParentDesigner != null && ParentDesigner.InputObject != null && ParentDesigner.InputObject.Parent != null)
                dc = ParentDesigner.InputObject.Parent as IBM.Data.Tools.BravoZa.DataConn;
            if (dc != null && dc.VsConnInst != null)
            {
                informixSupported = dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.INFORMIX_SUPPORTED);
            }
                
        }

        /// <summary>
        /// Drops the roles section outside Informix. When the connection supports routine module
        /// names, disables the privileges widget for a stored procedure or function whose
        /// ModuleName is non-blank, so privileges of module routines cannot be edited on this page.
        /// </summary>
        protected override void PostInitialize()
        {
            this.F1HelpKeyword = "vs.ibmdb.dsgnr.privileges";

            if (informixSupported == false)
            {
                this.RemoveSection(privilegesRolesWidget1);
            }
            if (dc != null && dc.VsConnInst != null && dc.VsConnInst.ListOfFeatures.IsFeatureSupported(ProviderFeature.X_ROUTINE_MODULE_NAME))
            {
                StoredProcedure sp = ParentDesigner.InputObject as StoredProcedure;
                if (sp != null && sp.ModuleName != null && sp.ModuleName.Trim().Length > 0)
                {
                    this.pvw.Enabled = false;
                }
                IBM.Data.Tools.BravoZa.Function f = ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
                if (f != null && f.ModuleName != null && f.ModuleName.Trim().Length > 0)
                {
                    this.pvw.Enabled = false;                    
                }
            }
        }

        /// <summary>
        /// Loads the localized strings used as grid captions and values. type gets a trailing tab,
        /// and every comparison against the type header, such as in IdentifierGrid_GridEnterCell,
        /// uses the same tabbed string.
        /// </summary>
        public override void NLSize()
        {
            user = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_USER");
            // Under Informix the second identifier type is captioned as a role, and group then
            // holds that caption everywhere in this class.
            if(informixSupported == false)
                group = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GROUP");
            else
            {
                group = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_ROLE");

            }
            privilege = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_PRIVILEGE");
            value = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_VALUE");
            identifier = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_IDENTIFIER");
            type = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_TYPE")+ "\t";
            no = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_NO");
            yes = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_YES");
            grant = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_GRANT");
            userPublic = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGE_PUBLIC");
            
            this.privilegesRolesWidget1.TitleCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGESVIEW_ROLES_SECTION");
            this.privilegesRolesWidget1.RolesGridTitle = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGESVIEW_ROLES_GRID_TITLE");
            this.pvw.TitleCaption = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGESVIEW_PRIVILEGES_SECTION");
        }
    
        /// <summary>
        /// Sets the grid titles and the designer title from localized strings, then lets the widget
        /// apply its own.
        /// </summary>
        public override void Accesselize()
        {
            pvw.IdentifierGridTitle = IBM.Data.Tools.Utilities.Common.CNLS.loadString("IDENTIFIERGRID_TITLE");
            pvw.PrivilegesGridTitle = IBM.Data.Tools.Utilities.Common.CNLS.loadString("PRIVILEGESGRID_TITLE");
            this.DesignerTitle = IBM.Data.Tools.Utilities.Common.CNLS.loadString("AUTHORIZATIONVIEW_TITLE");
            pvw.Accesselize();
        }

        /// <summary>
        /// Builds the identifier table. The type column's combo offers user, plus group only when
        /// groupSupported; the identifier column's editable combo starts with users; the editable
        /// column is hidden. groupSupported and users must be set first, as FromObject does. On
        /// failure the error is traced and the partly built table is still returned.
        /// </summary>
        public DataTable DefineIdentifierGridcolumns()
        {

            editable = "editable";
            DataTable dt = new DataTable();
            try
            {
                ArrayList userAndGroup = new ArrayList();
                userAndGroup.Add(user);
                if (groupSupported)
                    userAndGroup.Add(group);
                dt.TableName = "IdentifierTable";
                dt.Columns.Add(type, typeof(System.String));
                dt.Columns.Add(identifier, typeof(System.String));
                dt.Columns.Add(editable, typeof(System.String));
                dt.Columns[type].ExtendedProperties.Add("Combo", userAndGroup);
                
                dt.Columns[identifier].ExtendedProperties.Add("ComboEdit", users);
                pvw.SetIdentifierGridColumnsDefinition(dt);
                
                ((RowCol)pvw.IdentifierGrid.Grid.Cols[editable]).Visible = false;
                
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(85, 1, exc.StackTrace);
            }      
            
            return dt;
      
        }

        /// <summary>
        /// Builds the empty privileges table with a privilege column and a value column whose combo
        /// list starts empty. PrivilegesGrid_GridEnterCell later swaps in the allowed values for
        /// the entered row. Returns null if any step throws.
        /// </summary>
        public DataTable DefinePrivilegesGridColumns()
        {
            try
            {
                DataTable dt = new DataTable();
                ArrayList privilegeValues = new ArrayList();
                dt.TableName = "PrivilegesTable";
                dt.Columns.Add(privilege, typeof(System.String));
                dt.Columns.Add(value, typeof(System.String));
                dt.Columns[value].ExtendedProperties.Add("Combo", privilegeValues);
                pvw.PrivilegesGrid.Col = 1;
                pvw.SetPrivilegesGridColumnsDefinition(dt);
                return dt;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(86, 1, exc.StackTrace);
                return null;
            }      
            
            
        }

        
        /// <summary>
        /// Fills dt with one row per privilege that has allowed values. A row uses DefaultValue
        /// when it is among those values, otherwise the first allowed value. Example: with allowed
        /// values {"A","B"}, a default of "B" gives "B" and a default of "C" gives "A".
        /// </summary>
        private void definePrivilegesGridRows(DataTable dt)
        {
            try
            {
                if (privileges != null && privileges.Count != 0)
                {
                   
                    for (int i = 0; i < privileges.Count; i++)
                    {
                        // Privileges are skipped on the same test FromObject uses to filter
                        // privileges, which keeps table row i paired with privileges[i].
                        if ((privileges[i] as VSDBPrivilege).PrivilegeValues != null
                               && (privileges[i] as VSDBPrivilege).PrivilegeValues.Count != 0)
                        {
                            DataRow dr = dt.NewRow();
                            dr[privilege] = (privileges[i] as VSDBPrivilege).PrivilegeName.ToString();
                            if ((privileges[i] as VSDBPrivilege).PrivilegeValues.Contains((privileges[i] as VSDBPrivilege).DefaultValue))
                                dr[value] = (privileges[i] as VSDBPrivilege).DefaultValue.ToString();
                            else
                                dr[value] = (privileges[i] as VSDBPrivilege).PrivilegeValues[0];
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in defining Privilege Grid Rows");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(87, 1, exc.StackTrace);
            }
        }

       
        /// <summary>
        /// Releases the designer components when disposing, then defers to the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Places the roles widget at the top and the privileges widget below it. The captions set
        /// here are replaced by NLSize and Accesselize.
        /// </summary>
        private void InitializeComponent()
        {
            this.pvw = new IBM.Data.Tools.Widgets.PrivilegesWidget();
            this.privilegesRolesWidget1 = new IBM.Data.Tools.Widgets.PrivilegesRolesWidget();
            this.SuspendLayout();
            this.pvw.AutoSize = true;
            this.pvw.CodeGenerator = null;
            this.pvw.CollapseExpandButton = null;
            this.pvw.DataConnectionXML = null;
            this.pvw.ExpandInitially = true;
            this.pvw.IdentifierGridTitle = "label1";
            this.pvw.IncludeConnectionXML = true;
            this.pvw.Location = new System.Drawing.Point(3, 132);
            this.pvw.MasterModelDOM = null;
            this.pvw.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.pvw.ModelDOMXpath = null;
            this.pvw.Name = "pvw";
            this.pvw.OriginalMasterModelDOM = null;
            this.pvw.PrivilegesGridTitle = "label2";
            this.pvw.Sectionlize = true;
            this.pvw.Size = new System.Drawing.Size(448, 400);
            this.pvw.TabIndex = 1;
            this.pvw.UIManager = null;
            this.pvw.Value = null;
            this.pvw.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // privilegesRolesWidget1
            // 
            this.privilegesRolesWidget1.CodeGenerator = null;
            this.privilegesRolesWidget1.CollapseExpandButton = null;
            this.privilegesRolesWidget1.DataConnectionXML = null;
            this.privilegesRolesWidget1.ExpandInitially = false;
            this.privilegesRolesWidget1.IncludeConnectionXML = true;
            this.privilegesRolesWidget1.Location = new System.Drawing.Point(3, 3);
            this.privilegesRolesWidget1.MasterModelDOM = null;
            this.privilegesRolesWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.CREATE;
            this.privilegesRolesWidget1.ModelDOMXpath = null;
            this.privilegesRolesWidget1.Name = "privilegesRolesWidget1";
            this.privilegesRolesWidget1.OriginalMasterModelDOM = null;
            this.privilegesRolesWidget1.RolesGridTitle = "label1";
            this.privilegesRolesWidget1.Sectionlize = true;
            this.privilegesRolesWidget1.Size = new System.Drawing.Size(150, 114);
            this.privilegesRolesWidget1.TabIndex = 0;
            this.privilegesRolesWidget1.UIManager = null;
            this.privilegesRolesWidget1.Value = null;
            this.privilegesRolesWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // AuthorizationView
            // 
            this.AutoSize = true;
            this.Controls.Add(this.privilegesRolesWidget1);
            this.Controls.Add(this.pvw);
            this.ExpandInitially = true;
            this.Name = "AuthorizationView";
            this.Size = new System.Drawing.Size(462, 554);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        /// <summary>
        /// Calls "AddGridRowMethod" method when add button is clicked
        /// </summary>
        private void addGridRow()
        {
            // Nothing happens before FromObject has built the template. Each new row gets its own
            // copy of the template, typed as user, editable, and with a blank identifier.
            if (PrivilegesDT != null)
                AddGridRowMethod(PrivilegesDT.Copy() ,null,true,true);   
            
        }
      
        /// <summary>
        /// Adds a row to identifier and privileges Grid.
        /// </summary>
        /// <param name="PrivilegesDataTable">PrivilegesDataTable that contain Privileges of the row working on</param>
        /// <param name="m_identifier">Identifier name(AuthName/User or group name)</param>
        /// <param name="m_isUser">bool value(user or group)</param>
        /// <param name="roweditable">whether the row can be edited</param>
        private void AddGridRowMethod(DataTable PrivilegesDataTable ,string m_identifier, bool m_isUser,bool roweditable)
        {
            try
            {              
                DataTable dt = PrivilegesDataTable;
                int column = pvw.IdentifierGrid.DataSource.Columns.Count;
                object[] cellValues = new object[column];
                // cellValues follows the identifier table's column order: type, identifier,
                // editable flag. A group type is written only when groups are supported; otherwise
                // every row is a user row regardless of m_isUser.
                if (groupSupported)
                {
                    if (m_isUser == false)
                        cellValues[0] = group;
                    else
                        cellValues[0] = user;
                }
                else
                    cellValues[0] = user;

                // A null or blank identifier leaves the cell empty for the user to fill in.
                if (m_identifier != null && m_identifier.Trim().Length !=0)
                {
                    cellValues[1] = m_identifier;
                }
                if(roweditable)
                    cellValues[2] = true;
                else
                    cellValues[2] = false;
                
                // The row's table is stored as user data under the index the new row will take.
                // With only the header row, Rows is 1, nRows is 0 and the table goes to row 1. The
                // clamp keeps the index at 1 even when the grid has no rows at all.
                int nRows = pvw.IdentifierGrid.Rows - 1;
                if (nRows < 0)
                    nRows = 0;
                pvw.IdentifierGrid.UserData(nRows + 1, dt);
                // Showing the new row's table in the privileges grid and then selecting the new
                // row keeps the two grids in step.
                pvw.PrivilegesGrid.DataSource = dt;
                pvw.IdentifierGrid.AddRow(cellValues);
                pvw.IdentifierGrid.Row = pvw.IdentifierGrid.Grid.Rows.Count - 1;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in AddGridRowMethod in Authorization View");
                VsaiDB2Trace.FncData(88, 1, exc.StackTrace);
            }
        }
        
        /// <summary>
        /// For each row of the shown table, sets the grant value when the privilege allows it,
        /// otherwise yes when allowed, and leaves the row unchanged if neither is allowed. Rows
        /// minus one skips the header row, table row newRow pairs with privileges[newRow], and
        /// valueColIndex - 1 turns the grid column index into the table column index.
        /// </summary>
        private void grantAllbtn_click(object sender, EventArgs e)
        {
            try
            {
                DataTable privilegesDT = pvw.PrivilegesGrid.DataSource;
                int valueColIndex = pvw.PrivilegesGrid.Grid.Cols[value].Index;
                for (int row = pvw.PrivilegesGrid.Rows, newRow = 0; newRow < row-1; newRow++)
                {
                    if ((privileges[newRow] as VSDBPrivilege).PrivilegeValues.Contains(grant))
                        privilegesDT.Rows[newRow][valueColIndex - 1] = grant;
                    else if ((privileges[newRow] as VSDBPrivilege).PrivilegeValues.Contains(yes))
                        privilegesDT.Rows[newRow][valueColIndex - 1] = yes;
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the grantall btn click method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(89, 1, exc.Message);
            }
       }

        /// <summary>
        /// Works like grantAllbtn_click but sets only yes, and only on rows whose privilege allows
        /// it.
        /// </summary>
        private void allowAllbtn_click(object sender, EventArgs e)
        {
            try
            {
                DataTable privilegesDT = pvw.PrivilegesGrid.DataSource;
                int valueColIndex = pvw.PrivilegesGrid.Grid.Cols[value].Index;
                for (int row = pvw.PrivilegesGrid.Rows, newRow = 0; newRow < row - 1; newRow++)
                {
                   if((privileges[newRow] as VSDBPrivilege).PrivilegeValues.Contains(yes))
                        privilegesDT.Rows[newRow][valueColIndex - 1] = yes;
                }                                   
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the allowall btn click method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(90, 1, exc.Message);
            }
        }

        /// <summary>
        /// Sets each row whose privilege allows the no value to no; other rows are left as they
        /// are.
        /// </summary>
        private void revokeAllbtn_click(object sender, EventArgs e)
        {
            try
            {
                DataTable privilegesDT = pvw.PrivilegesGrid.DataSource;
                int valueColIndex = pvw.PrivilegesGrid.Grid.Cols[value].Index;
                for (int row = pvw.PrivilegesGrid.Rows, newRow = 0; newRow < row - 1; newRow++)
                {
                    if ((privileges[newRow] as VSDBPrivilege).PrivilegeValues.Contains(no))
                        privilegesDT.Rows[newRow][valueColIndex - 1] = no;
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the grantall btn click method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(91, 1, exc.Message);
            }
        }
        
        /// <summary>
        /// On entering a cell, reads the cell one column to the left, which for the value column is
        /// the privilege name. It then points the value column's combo at that privilege's allowed
        /// values, so the drop-down lists what the current privilege accepts. Nothing changes on
        /// the header row, on column 0, or when no privilege has that name.
        /// </summary>
        public void PrivilegesGrid_GridEnterCell(object sender, EventArgs e)
        {
            try
            {
                string readRowValue = null;
                DataTable privilegesDT = pvw.PrivilegesGrid.DataSource;
                if (pvw.PrivilegesGrid.Col > 0 && pvw.PrivilegesGrid.Row > 0)
                {
                    readRowValue = pvw.PrivilegesGrid.GetValue(pvw.PrivilegesGrid.Col - 1, pvw.PrivilegesGrid.Row);
                }
                if (readRowValue != null && privileges != null && privileges.Count != 0)
                {

                    for (int i = 0; i < privileges.Count; i++)
                    {
                        if ((privileges[i] as VSDBPrivilege).PrivilegeName.Equals(readRowValue))
                        {
                            privilegesDT.Columns[value].ExtendedProperties["Combo"] = (privileges[i] as VSDBPrivilege).PrivilegeValues; 
                            break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the privilegesgrid_entercell method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(92, 1, exc.Message);
            }
        }


        /// <summary>
        /// Blocks editing on rows whose hidden editable cell, grid column 3, reads false in any
        /// letter case. Rows added with roweditable false and rows locked after a save are held
        /// this way.
        /// </summary>
        private void IdentifierGrid_GridBeforeEdit(object sender, RowColEventArgs e)
        {
            int row = pvw.IdentifierGrid.Row;
            if (pvw.IdentifierGrid.GetValue(3, row).ToUpperInvariant().Equals("FALSE"))
            {
                e.Cancel = true;
            }
            else
                e.Cancel = false;
        }

        /// <summary>
        /// With groups supported, entering any data cell outside the type column reads the cell to
        /// its left as the row's type. It then swaps the identifier column's editable combo between
        /// groups and users. The type check compares the header caption in row 0.
        /// </summary>
        public void IdentifierGrid_GridEnterCell(object sender, EventArgs e)
        {
            try
            {
                if (groupSupported)
                {
                    string readCellValue = null;
                    string readRowValue = null;
                    if (pvw.IdentifierGrid.Col > 0 && pvw.IdentifierGrid.Row > 0)
                    {
                        readCellValue = pvw.IdentifierGrid.GetValue(pvw.IdentifierGrid.Col, 0);
                        if (!readCellValue.Equals(type))
                        {
                            DataTable identifierDT = pvw.IdentifierGrid.DataSource;
                            readRowValue = pvw.IdentifierGrid.GetValue(pvw.IdentifierGrid.Col - 1, pvw.IdentifierGrid.Row);
                            if (readRowValue != null)
                            {
                                if (readRowValue.Equals(group))
                                {
                                    identifierDT.Columns[identifier].ExtendedProperties["ComboEdit"] = groups;
                                }
                                else
                                {
                                    identifierDT.Columns[identifier].ExtendedProperties["ComboEdit"] = users;
                                }

                            }
                        }            
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the identifiergrid_entercell method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(93, 1, exc.Message);
            }
        }

        /// <summary>
        /// After a combo closes outside the identifier column, clears the row's identifier when the
        /// chosen type differs from previousType, so a user name is not left under a group or the
        /// reverse. Example: previousType holds the user caption and group is picked, so the
        /// identifier cell is set to an empty string.
        /// </summary>
        private void IdentifierGrid_GridComboClose(object sender, EventArgs e)
        {
            try
            {
                if (groupSupported)
                {
                    string readCellValue = null;
                    string readRowValue = null;
                    readCellValue = pvw.IdentifierGrid.GetValue(pvw.IdentifierGrid.Col, 0);
                    if (!readCellValue.Equals(identifier))
                    {
                            readRowValue = pvw.IdentifierGrid.GetValue(pvw.IdentifierGrid.Col, pvw.IdentifierGrid.Row);

                            if (readRowValue.Equals(group))
                            {
                                if (!previousType.Equals(group))
                                {
                                
                                    pvw.IdentifierGrid.Grid[pvw.IdentifierGrid.Row,pvw.IdentifierGrid.Grid.Cols[identifier].Index]="";                                                                       

                                }
                            }
                            else
                                if (!previousType.Equals(user))
                                {
                                    
                                    pvw.IdentifierGrid.Grid[pvw.IdentifierGrid.Row, pvw.IdentifierGrid.Grid.Cols[identifier].Index] = ""; 
                                    
                                }
                    }
                }

            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the identifiergrid_comboclose method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(94, 1, exc.Message);
            }
        }

        /// <summary>
        /// Runs before a combo opens. Outside the identifier column it records the type cell, the
        /// column just left of identifier, as previousType for GridComboClose.
        /// </summary>
        private void IdentifierGrid_GridComboDropDown(object sender, EventArgs e)
        {
            try
            {
                if (groupSupported)
                {
                    string readCellValue = null;
                    readCellValue = pvw.IdentifierGrid.GetValue(pvw.IdentifierGrid.Col, 0);
                    if (!readCellValue.Equals(identifier))
                        previousType = pvw.IdentifierGrid.Grid[pvw.IdentifierGrid.Row,pvw.IdentifierGrid.Grid.Cols[identifier].Index-1].ToString();
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the IdentifierGrid_GridComboDropDown");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(95, 1, exc.Message);
            }
        }

        /// <summary>
        /// Writes the grids back into obj through setObjectPrivileges.
        /// </summary>
        public override void ToObject(Core obj)
        {
               setObjectPrivileges(obj);
        }

        /// <summary>
        /// Sets the Privilges in the object.
        /// </summary>
        /// <param name="obj">Core Type of object.</param>
        public void setObjectPrivileges(Core obj)
        {
            try
            {
                // obj must be a ServerCore. Both of its lists are cleared in place and rebuilt
                // from the grids, so whatever they held before is replaced.
                ServerCore sobj = obj as ServerCore;
                List<IPrivilege> tmpPrivilegesList = sobj.ListOfPrivileges;
                ArrayList tmpOfRolesList = sobj.ListOfRoles;
                tmpPrivilegesList.Clear();
                tmpOfRolesList.Clear();
                // rows includes the header row, so the data rows are 1 to rows - 1.
                int rows = pvw.IdentifierGrid.Rows;
                if (pvw.PrivilegesGrid != null && pvw.PrivilegesGrid.Grid != null && pvw.PrivilegesGrid.Grid.Cols != null
                                         && pvw.PrivilegesGrid.Grid.Cols[privilege] != null)
                {

                    
                    int columnIndexOfPrivilege = pvw.PrivilegesGrid.Grid.Cols[privilege].Index;
                    int columnIndexOfValue = pvw.PrivilegesGrid.Grid.Cols[value].Index;

                    // Existing privileges whose rows were removed are kept, flagged IsDeleted and
                    // given the object's current name and schema, so the object still carries them
                    // after the rebuild.
                    for (int i = 0; this.listOfExistingPrivileges != null && i < this.listOfExistingPrivileges.Count; i++)
                    {
                        Privilege either = (Privilege)this.listOfExistingPrivileges[i];
                        if (either.IsDeleted)
                        {
                            either.Name = sobj.Name;
                            either.SchemaName = sobj.SchemaName;
                            tmpPrivilegesList.Add(either);
                        }
                    }

                    for (int row = 1; row < rows; row++)
                    {
                        Privilege priv = null;

                        bool foundInExistingList = false;

                        // In edit mode a row reuses the existing privilege with the same type and
                        // an identifier equal after trimming and ignoring case. For example, a
                        // user row with identifier " abc " matches a user privilege whose AuthName
                        // is "ABC".
                        if (m_actionflag_create == false)
                        {
                            for (int j = 0; this.listOfExistingPrivileges != null && j < this.listOfExistingPrivileges.Count; j++)
                            {
                                priv = (Privilege)this.listOfExistingPrivileges[j];
                                string cmpUserOrGroup;
                                if (priv.IsUser == true)
                                    cmpUserOrGroup = user;
                                else
                                    cmpUserOrGroup = group;
                                String gridUserOrGroup = pvw.IdentifierGrid.GetValue(typeColIndex, row);
                                String gridIdentifier = pvw.IdentifierGrid.GetValue(identifierColIndex, row);
                                if (gridUserOrGroup != null && gridIdentifier != null && gridUserOrGroup.Equals(cmpUserOrGroup) && gridIdentifier.Trim().ToUpperInvariant().Equals(priv.AuthName.Trim().ToUpperInvariant()))
                                {
                                    foundInExistingList = true;
                                    break;
                                }
                            }
                        }

                        // Without a match, priv is replaced by a fresh Privilege, even in edit
                        // mode where it still held the last entry inspected.
                        if (!foundInExistingList)
                            priv = new Privilege();

                        priv.SchemaName = sobj.SchemaName;
                        priv.Name = sobj.Name;

                        DataTable privilegesDT = pvw.IdentifierGrid.DataSource;

                        if (pvw.IdentifierGrid.GetValue(identifierColIndex, row) != null)
                            priv.AuthName = pvw.IdentifierGrid.GetValue(identifierColIndex, row).ToString();
                        else
                            priv.AuthName = "";

                        if (pvw.IdentifierGrid.GetValue(typeColIndex, row).Equals(user))
                            priv.IsUser = true;
                        else
                            priv.IsUser = false;

                        // The row's own privileges table, stored by AddGridRowMethod, supplies the
                        // name-to-value pairs. SortedList.Add throws on a repeated name, which
                        // ends the rebuild in the catch below.
                        DataTable msDT = (DataTable)pvw.IdentifierGrid.UserData(row);

                        SortedList sl = new SortedList();
                        for (int i = 0; i < msDT.Rows.Count; i++)
                        {
                            String privilege = msDT.Rows[i][columnIndexOfPrivilege - 1].ToString();
                            String gridValue = msDT.Rows[i][columnIndexOfValue - 1].ToString();
                            sl.Add(privilege, gridValue);
                        }
                        priv.Privileges = sl;
                        // Rows that are still on the grid are always written with IsDeleted false.
                        priv.IsDeleted = false;
                        tmpPrivilegesList.Add(priv);
                    }
                }
                sobj.ListOfPrivileges = tmpPrivilegesList;

                // Under Informix, the role names from the roles grid's Name column, rows 1 onward,
                // replace the object's role list.
                if (informixSupported == true)
                {
                    int rollistrows = privilegesRolesWidget1.RolesGrid.Rows;
                    for (int i = 1; i < rollistrows; i++)
                    {
                        int columnIndexOfName = privilegesRolesWidget1.RolesGrid.Grid.Cols["Name"].Index;
                        tmpOfRolesList.Add(privilegesRolesWidget1.RolesGrid.GetValue(columnIndexOfName,i));
                    }
                    sobj.ListOfRoles = tmpOfRolesList;
                }
                
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the ToObject method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
            }

        }

        /// <summary>
        /// For each of the four known parent designers, returns early unless that designer's
        /// activation flag for this view is set or its script has run, so loading waits for the
        /// first activation.
        /// </summary>
        public override void FromObject(Core obj)
        {
            if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.table.tabledesigner"))
            {
                if (!((Table.TableDesigner)ParentDesigner).viewActivated[6]
                      && ((Table.TableDesigner)ParentDesigner).scriptExecuted == false)
                    return;
            }
            else if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.sqlview.sqlviewdesigner"))
            {
                if (!((SQLView.SQLViewDesigner)ParentDesigner).viewActivated[1]
                      && ((SQLView.SQLViewDesigner)ParentDesigner).scriptExecuted == false)
                    return;
            }
            else if(ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.sp.spdesigner"))
            {
                if (!((SP.SPDesigner)ParentDesigner).viewActivated[1]
                      && ((SP.SPDesigner)ParentDesigner).scriptExecuted == false)
                    return;
            }
            else if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.function.functiondesigner"))
            {
                if (!((Function.FunctionDesigner)ParentDesigner).viewActivated[1]
                      && ((Function.FunctionDesigner)ParentDesigner).scriptExecuted == false)
                    return;
            }            
            try
            {

                // obj must be a ServerCore. The helper Privilege takes its parent so it can list
                // users and groups, and the localized public entry is added to each list when
                // absent.
                ServerCore sobj = obj as ServerCore;
                priv = new Privilege();
                priv.Parent = sobj.Parent;
                users = priv.GetListOfusers();
                if (!users.Contains(userPublic))
                {
                    users.Add(userPublic);
                }
                groupSupported = priv.IsGroupSupported();
                if (groupSupported)
                {
                    groups = priv.GetListofGroups();
                    if (!groups.Contains(userPublic))
                    {
                        groups.Add(userPublic);
                    }

                }
                // Only privileges with allowed values get a grid row, so only those are kept,
                // keeping table row i in step with privileges[i].
                ArrayList allPrivileges = sobj.GetPrivileges();
                privileges = allPrivileges == null ? null : new ArrayList();
                for (int i = 0; allPrivileges != null && i < allPrivileges.Count; i++)
                    if ((allPrivileges[i] as VSDBPrivilege).PrivilegeValues != null && (allPrivileges[i] as VSDBPrivilege).PrivilegeValues.Count != 0)
                        privileges.Add(allPrivileges[i]);
                // Columns are defined only after users, groups and groupSupported are set, because
                // DefineIdentifierGridcolumns reads them. PrivilegesDT is a copy of the
                // definition, filled with default rows to serve as the template.
                IdentifierDT = DefineIdentifierGridcolumns();
                PrivilegesDT = DefinePrivilegesGridColumns().Copy();
                definePrivilegesGridRows(PrivilegesDT);
                
                // The grid column indexes are read after the columns exist; setObjectPrivileges
                // and row removal depend on them.
                identifierColIndex = pvw.IdentifierGrid.Grid.Cols[identifier].Index;
                typeColIndex = pvw.IdentifierGrid.Grid.Cols[type].Index;
                // Existing privileges switch the view to edit mode, and each one with a non-empty
                // privilege list gets its own identifier row.
                if (sobj.ListOfPrivileges != null && sobj.ListOfPrivileges.Count != 0)
                {
                    
                    pvw.SetPrivilegesGridColumnsDefinition(PrivilegesDT);
                    m_actionflag_create = false;
                    foreach (Privilege privile in sobj.ListOfPrivileges)
                    {
                        SortedList privilSLT = privile.Privileges;
                        int columnIndexOfPrivilege = pvw.PrivilegesGrid.Grid.Cols[privilege].Index;
                        int columnIndexOfValue = pvw.PrivilegesGrid.Grid.Cols[value].Index;
                        if (privilSLT != null && privilSLT.Count != 0)
                        {
                            // Each existing privilege starts from a copy of the template. A stored
                            // value is written only when its name matches a row, ignoring case,
                            // and privileges[row] allows that value. Example: key "select" matches
                            // row 2 named "SELECT", and its value is kept only if privileges[2]
                            // lists it.
                            DataTable tempPrivilegesDT = PrivilegesDT.Copy();
                            for (int privilegesSLT = 0; privilegesSLT < privilSLT.Count; privilegesSLT++)
                            {
                                String tmpPrivilegeName = privilSLT.GetKey(privilegesSLT).ToString().ToUpperInvariant();
                                String tmpPrivilegeValue = privilSLT.GetByIndex(privilegesSLT).ToString();
                                int rowIndexInDT = getRowIndexInDtForaValue(tempPrivilegesDT, tmpPrivilegeName, columnIndexOfPrivilege - 1);
                                if (rowIndexInDT >= 0)
                                {                                    
                                    if (this.privileges != null && (this.privileges[rowIndexInDT] as VSDBPrivilege).PrivilegeValues.Contains(tmpPrivilegeValue))
                                        tempPrivilegesDT.Rows[rowIndexInDT][columnIndexOfValue - 1] = tmpPrivilegeValue;
                                }
                            }
                            // Privileges whose action flag is DROP get a locked row, which
                            // GridBeforeEdit keeps from being edited.
                            if (privile.ActionFlag.Equals(Privilege.ACTION_FLAG.DROP.ToString()) )
                                AddGridRowMethod(tempPrivilegesDT, privile.AuthName, privile.IsUser, false);
                            else
                                AddGridRowMethod(tempPrivilegesDT ,privile.AuthName,privile.IsUser,true);
                        }
                    }
                }
                // Results of Privilege.Clone are kept as the baseline that row removal flags and
                // setObjectPrivileges reuses.
                this.listOfExistingPrivileges = clonePrivilegesList(sobj.ListOfPrivileges);                                               
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the FromObject method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
            }
        }

        /// <summary>
        /// Returns a list holding the Clone result of each entry, or an empty list for null input.
        /// If a clone fails, the error is traced and the entries cloned so far are returned.
        /// </summary>
        private List<IPrivilege> clonePrivilegesList(List<IPrivilege> m_privilegeList)
        {
            List<IPrivilege> tmpList = new List<IPrivilege>();

            try
            {
                if (m_privilegeList != null)
                {
                    for (int i = 0; i < m_privilegeList.Count; i++)
                    {
                        Privilege ptmp = m_privilegeList[i] as Privilege;
                        Privilege cptmp = (Privilege)ptmp.Clone();
                        tmpList.Add(cptmp);
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in cloning the privileges list in the authorization view");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(97, 1, "Error in cloning the privileges list in the authorization view" + exc.Message);
            }

            return tmpList;
      
        }




        
        /// <summary>
        /// Returns the index of the first row whose cell in columnIndex equals Name after trimming
        /// and ignoring case. It returns -1 when dt is null, no row matches, or a lookup throws.
        /// Example: rows "INSERT" and "SELECT" with Name " select" give 1.
        /// </summary>
        private int getRowIndexInDtForaValue(DataTable dt,string Name,int columnIndex)
        {
            string tmpName = "";
            int rowIndex = -1;
            try
            {
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                         tmpName = dt.Rows[i][columnIndex].ToString() ;
                        if (tmpName.Trim().ToUpperInvariant().Equals(Name.Trim().ToUpperInvariant()))
                            return i;

                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the getRowIndexInDtForaValue method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.Message);
                VsaiDB2Trace.FncData(98, 1, exc.Message);
            }
            
            return rowIndex;
        }
        
     
        /// <summary>
        /// Runs for the remove button on the selected identifier row. Removing row 1 detaches the
        /// privileges grid's table. In edit mode, the existing privilege with the same AuthName
        /// (compared exactly) and the same user or group type is flagged IsDeleted, so
        /// setObjectPrivileges keeps it as a deleted entry.
        /// </summary>
        private void IdentifierGrid_removeGridRow()
        {
            bool isUser = false;
            try
            {
                int row = pvw.IdentifierGrid.Row;
                if (row == 1)
                {
                    
                    pvw.PrivilegesGrid.DataSource = null;
                }
                if (!m_actionflag_create)
                {
                    string identifierName = pvw.IdentifierGrid.GetValue(identifierColIndex, row);
                    if (pvw.IdentifierGrid.GetValue(typeColIndex, row).Equals(user))
                        isUser = true;
                    if (this.listOfExistingPrivileges != null && this.listOfExistingPrivileges.Count != 0)
                    {
                        for (int i = 0; i < this.listOfExistingPrivileges.Count; i++)
                        {
                            if (((Privilege)listOfExistingPrivileges[i]).AuthName.Equals(identifierName) && ((Privilege)listOfExistingPrivileges[i]).IsUser == isUser)
                            {
                                ((Privilege)listOfExistingPrivileges[i]).IsDeleted = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, "Error in the IdentifierGrid_RemoveGridRow method");
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.DESIGN_AUTHORIZATION_VIEW).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(99, 1, exc.StackTrace);
            }
           
     
        }

        /// <summary>
        /// After a save, writes false to the hidden editable cell of every data row, so
        /// GridBeforeEdit locks all rows now on the grid.
        /// </summary>
        public void ChangeEnabledValuesAfterSuccessfulSave()
        {
            for (int row = pvw.IdentifierGrid.Rows, updateRow = 1; updateRow < row; updateRow++)
                pvw.IdentifierGrid.Grid[updateRow, 3] = "false";
        }

        /// <summary>
        /// On the first activation under one of the four known parent designers, sets that
        /// designer's flag for this view and loads from the original input object. Later
        /// activations and other parents change nothing. It always returns true.
        /// </summary>
        private bool AuthorizationView_OnActivateHandler(object sender, IBMVSDesignerActivateEventArgs args)
        {

            if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.table.tabledesigner"))
            {
                if (!((IBM.Data.Tools.GUI.Designers.Table.TableDesigner)ParentDesigner).viewActivated[6])
                {
                    ((IBM.Data.Tools.GUI.Designers.Table.TableDesigner)ParentDesigner).viewActivated[6] = true;
                    this.FromObject(this.ParentDesigner.OriginalInputObject);
                }
            }
            else if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.sqlview.sqlviewdesigner"))
            {
                if (!((IBM.Data.Tools.GUI.Designers.SQLView.SQLViewDesigner)ParentDesigner).viewActivated[1])
                {
                    ((IBM.Data.Tools.GUI.Designers.SQLView.SQLViewDesigner)ParentDesigner).viewActivated[1] = true;
                    this.FromObject(this.ParentDesigner.OriginalInputObject);
                }
            }
            else if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.sp.spdesigner"))
            {
                if (!((IBM.Data.Tools.GUI.Designers.SP.SPDesigner)ParentDesigner).viewActivated[1])
                {
                    ((IBM.Data.Tools.GUI.Designers.SP.SPDesigner)ParentDesigner).viewActivated[1] = true;
                    this.FromObject(this.ParentDesigner.OriginalInputObject);
                }
            }
            else if (ParentDesigner.GetType().ToString().ToLowerInvariant().Equals("ibm.data.tools.gui.designers.function.functiondesigner"))
            {
                if (!((IBM.Data.Tools.GUI.Designers.Function.FunctionDesigner)ParentDesigner).viewActivated[1])
                {
                    ((IBM.Data.Tools.GUI.Designers.Function.FunctionDesigner)ParentDesigner).viewActivated[1] = true;
                    this.FromObject(this.ParentDesigner.OriginalInputObject);
                }
            }            
            return true;
        }

     
	}
}
