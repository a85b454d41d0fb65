/*
 * Provides the grid and property-sheet editor for the parameters of a stored procedure or a
 * function in a designer view. DefineGridColumns decides which of the two applies and stores it in
 * objType as "SP" or "FN". Each grid row carries one parameter property object as user data.
 * UpdatePropertyMethod copies edited cells from the row being left into that object and loads the
 * next row's object into the sheet, while UpdateGridMethod pushes sheet edits back into the
 * selected row. EnableDisableFields routes to a procedure or function variant that locks or
 * unlocks fields and cells by data type style and type and keeps length and precision consistent.
 * The data type combo list is filtered by server feature and version checks that may open the
 * connection, and ModifySignatureEvent fires when parameters are added, recomputed or imported.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using System.Collections.Generic;
using IBM.Data.Tools.db2vcmui.gui;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Widgets
{
    /// <summary>
    /// Grid columns are numbered from 1 in the *_COLNUM fields and grid rows from 1 in gridCurIndex
    /// and gridPrevIndex, so both are reduced by one to index the backing DataTable; grid row N
    /// holds DataTable row N - 1. DefineGridColumns must run before any member that reads objType,
    /// because those members call objType.Equals and throw while it is null.
    /// </summary>
    public class SPParamGridWidget : ColumnsGridWidget
    {
        #region Fields
        /// <summary>
        /// Holds "SP" or "FN" and is assigned only in DefineGridColumns; every procedure/function
        /// branch in this class tests it, and a value other than these two makes most methods do
        /// nothing.
        /// </summary>
        public string objType;
        #endregion

        #region Events
        /// <summary>
        /// Raised after a row is added, after field states are recomputed, and after an import. The
        /// sender is normally the parameter's ContainedObject, but the import method passes the
        /// last property object itself and ModifySignature can pass null, so handlers must accept
        /// all three.
        /// </summary>
        public event SPParamGridWidgetEventHandler ModifySignatureEvent;
        /// <summary>
        /// Has the same shape as EventHandler, and every raise in this class passes EventArgs.Empty
        /// as args.
        /// </summary>
        public delegate void SPParamGridWidgetEventHandler(object sender, EventArgs args);
        #endregion
        /// <summary>
        /// 1-based grid column of Mode, which exists only in the stored procedure layout;
        /// UpdatePropertyMethod reads it as array index MODE_COLNUM - 1 = 1, the slot
        /// GetDataForGridRow fills with spp.Mode.
        /// </summary>
        public int MODE_COLNUM = 2;
        #region Constructors
        public SPParamGridWidget()
        {
            // These defaults match the stored procedure layout Name, Mode, Data type, Size as
            // columns 1 to 4; DefineGridColumns shifts size and data type one column left for
            // functions, whose table has no Mode column.
            SIZE_COLNUM = 4;
            DATATYPE_COLNUM = 3;
            NAME_COLNUM = 1;
            InitializeComponent();
        }
        #endregion
        /// <summary>
        /// Trims or extends m_dataTypeList, the list DefineGridColumns attaches to the data type
        /// combo, so it fits what the connected server supports. Nothing happens when this.dc is
        /// null. For each long type only the first matching spelling is removed, so a list holding
        /// both "LONGVARCHAR" and "LONG VARCHAR" keeps the second one.
        /// </summary>
        public void updateListOfParameterDataTypes()
        {
            if (this.dc != null)
            {
                // A supported feature leaves the list as it is; this method never adds the four
                // long or special types back, so a later call on a more capable connection cannot
                // restore them.
                if ((!this.dc.VsConnInst.IsFeatureSupported(ProviderFeature.LONGVARCHAR_TYPE)))
                {
                    if (this.m_dataTypeList.Contains("LONGVARCHAR"))
                    {
                        m_dataTypeList.Remove("LONGVARCHAR");
                    } else if (this.m_dataTypeList.Contains("LONG VARCHAR")) {
                        m_dataTypeList.Remove("LONG VARCHAR");
                    } 
                }
                if ((!this.dc.VsConnInst.IsFeatureSupported(ProviderFeature.LONGVARGRAPHIC_TYPE)))
                {
                    if (this.m_dataTypeList.Contains("LONGVARGRAPHIC"))
                    {
                        m_dataTypeList.Remove("LONGVARGRAPHIC");
                    } else if (this.m_dataTypeList.Contains("LONG VARGRAPHIC")) {
                        m_dataTypeList.Remove("LONG VARGRAPHIC");
                    } 
                }
                if ((!this.dc.VsConnInst.IsFeatureSupported(ProviderFeature.DATALINK_TYPE)))
                {
                    if (this.m_dataTypeList.Contains("DATALINK"))
                    {
                        m_dataTypeList.Remove("DATALINK");
                    } 
                }
                if ((!this.dc.VsConnInst.IsFeatureSupported(ProviderFeature.ROWID_TYPE)))
                {
                    if (this.m_dataTypeList.Contains("ROWID"))
                    {
                        m_dataTypeList.Remove("ROWID");
                    } 
                }
                // CURSOR is offered only to stored procedures. objType is read here outside the
                // try block, so it must already be set. The Contains check keeps Add from
                // inserting a second entry with the same key on repeated calls.
                if (objType.Equals("SP") && enableCursor() && !(m_dataTypeList.Contains(VSDataType.SQL_TYPE_CURSOR)))
                {
                    m_dataTypeList.Add(VSDataType.SQL_TYPE_CURSOR, VSDataType.SQL_TYPE_CURSOR);
                }

                // The designer-specific adjustments are wrapped so that any exception, for
                // instance from a null ProcedureType, leaves the list as filtered so far and is
                // not reported anywhere.
                try
                {
                    // If UIManager.UIManager is not a designer view the cast yields null and all
                    // setup-object adjustments are skipped.
                    IBMVSDesignerView designerView = (this.UIManager.UIManager as IBMVSDesignerView);
                    if ((designerView != null) && objType.Equals("SP"))
                    {
                        // Only a StoredProcedure input with an OS390SetupObject has a
                        // ProcedureType to act on; any other input object skips these adjustments.
                        StoredProcedure sp = (designerView.ParentDesigner.InputObject as StoredProcedure);
                        if ((sp != null) && (sp.OS390SetupObject != null))
                        {
                            // EXTERNAL procedures lose both TIMESTAMP WITH TIMEZONE and BIGINT,
                            // while NATIVE ones get both back only when enabletimestamp_timezone
                            // approves, so the two types are always removed and added together.
                            if (sp.OS390SetupObject.ProcedureType.ToUpperInvariant() == ("EXTERNAL"))
                            {
                                if (m_dataTypeList.Contains(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                                {
                                    m_dataTypeList.Remove(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);
                                }
                                if (m_dataTypeList.Contains(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_BIGINT))
                                {
                                    m_dataTypeList.Remove(VSDataType.SQL_TYPE_BIGINT);
                                }
                            }
                            // The procedure type is compared after upper-casing, so "native" and
                            // "Native" take this branch as well.
                            if (sp.OS390SetupObject.ProcedureType.ToUpperInvariant() == ("NATIVE"))
                            {
                                if (enabletimestamp_timezone())
                                {
                                    if (!m_dataTypeList.Contains(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                                    {
                                        m_dataTypeList.Add(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE);
                                    }
                                    if (!m_dataTypeList.Contains(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_BIGINT))
                                    {
                                        m_dataTypeList.Add(VSDataType.SQL_TYPE_BIGINT, VSDataType.SQL_TYPE_BIGINT);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }
        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion Dispose
        #region Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SPParamGridWidget
            // 
            this.Name = "SPParamGridWidget";
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        #endregion
        #region Methods that can be overridden.

        /// <summary>
        /// Builds the empty DataTable that backs the grid and fixes objType for the rest of the
        /// widget's life. Column names are the localized captions, so the data type and mode
        /// columns are looked up by caption here and by index everywhere else. For a function,
        /// SIZE_COLNUM and DATATYPE_COLNUM drop to 3 and 2 to match the Name, Data type, Size order
        /// built below.
        /// </summary>
        public override System.Data.DataTable DefineGridColumns()
        {
            // designerView is used without a null check, so the widget must already be hosted in
            // an IBMVSDesignerView when the grid columns are defined.
            IBMVSDesignerView designerView = (this.UIManager.UIManager as IBMVSDesignerView);
            Function f = (designerView.ParentDesigner.InputObject as Function);
            if (f == null)
            {
                // Any input object that is not a Function, including a null InputObject, takes the
                // stored procedure layout.
                objType = "SP";
            }
            else
            {
                // Functions have no Mode column, so the size and data type columns move one place
                // left.
                objType = "FN";
                SIZE_COLNUM = 3;
                DATATYPE_COLNUM = 2;
            }
            string cname;
            string mode;
            string dtype;
            string size;
            DataTable dt = new DataTable();
            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
            VsaiDB2Trace.FncEntry(354);
            try
            {
                // Each caption is loaded through CNLS.loadString and then doubles as the DataTable
                // column name, so the captions must be distinct for Columns.Add to succeed.
                cname = CNLS.loadString("SPPARAM_WGT_COLUMN_NAME");
                mode = CNLS.loadString("SPPARAM_WGT_MODE");
                dtype = CNLS.loadString("TABCOLS_WGT_DATA_TYPE");
                size = CNLS.loadString("SPPARAM_WGT_SIZE");
                CNLS.loadString("SPPARAM_WGT_ALLOW_NULLS");
                CNLS.loadString("SPPARAM_WGT_COMMENT");
                SetTitleCaption(CNLS.loadString("SP_PARAM_PROPERTIES"));
                // define the table to be shown
                dt.TableName = "TableColumns";
                // This column order is what GetDataForGridRow and the *_COLNUM fields rely on:
                // index 0 is the name, then mode for procedures only, then data type, then the
                // int-typed size.
                dt.Columns.Add(cname, typeof(string));
                if (objType.Equals("SP"))
                {
                    dt.Columns.Add(mode, typeof(string));
                }
                dt.Columns.Add(dtype, typeof(string));
                // The size column is typed int, which is why UpdatePropertyMethod can unbox its
                // cells directly with (int).
                dt.Columns.Add(size, typeof(int));
                // show a combobox for the mode and data type columns.
                SortedList sl = new SortedList();
                // SortedList keeps keys in sorted order, so the mode combo offers IN, INOUT, OUT
                // in that order.
                sl.Add("IN", "IN");
                sl.Add("OUT", "OUT");
                sl.Add("INOUT", "INOUT");
                // The data type column stores m_dataTypeList itself under "ComboEdit", not a copy,
                // so later additions and removals made by updateListOfParameterDataTypes are seen
                // by whatever reads that entry.
                dt.Columns[dtype].ExtendedProperties.Add("ComboEdit", this.m_dataTypeList);
                dt.Columns[dtype].ReadOnly = false;
                if (objType.Equals("SP"))
                {
                    // Only the procedure table gets the mode combo, since the function table has
                    // no mode column to attach it to.
                    dt.Columns[mode].ExtendedProperties.Add("Combo", sl);
                }
            }
            catch (Exception e)
            {
                // On failure the table is still returned, holding whatever columns were added
                // before the exception.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(354, 1, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
            return dt;
        }


        /// <summary>
        /// Pushes an edit made in the property sheet back into the selected grid row after
        /// reconciling length, precision, scale and units for the edited property. The sender must
        /// be a ColumnPropertiesWidget; its property class is cast both ways and each branch uses
        /// only its own cast. Nothing is done while the grid holds no parameter rows.
        /// </summary>
        public override void UpdateGridMethod(object sender, EventArgs e)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(353);
                // At or below DEFAULT_NUM_ROWS the grid is treated as holding no parameter, so the
                // sender is not even inspected.
                if (this.gridColumns.Rows <= DEFAULT_NUM_ROWS)
                {
                    return;
                }
                ColumnPropertiesWidget cpw = sender as ColumnPropertiesWidget;
                SPParamProperties prop = cpw.ColumnProperty.PropertyClass as SPParamProperties;
                UDFParamProperties up = cpw.ColumnProperty.PropertyClass as UDFParamProperties;
                // Any non-null argument takes this path. Only a PropertyValueChangedEventArgs
                // supplies a real field label; other arguments fall back to "Name", and the label
                // checks below then decide what, if anything, is reconciled before the row is
                // refreshed.
                if ((e is System.Windows.Forms.PropertyValueChangedEventArgs) || (e != null))
                {
                    string propname = "Name";
                    if (e is System.Windows.Forms.PropertyValueChangedEventArgs)
                    {
                        // ChangedItem.Label is the displayed label of the edited field, which is
                        // why the checks below compare against localized captions rather than
                        // property names.
                        propname = (e as System.Windows.Forms.PropertyValueChangedEventArgs).ChangedItem.Label;
                    }
                    // *********************** S T O R E D   P R O C E D U R E ****************************************
                    if (objType.Equals("SP"))
                    {
                        if (propname != null && propname.Length != 0)
                        {
                            int scale;
                            int precision;
                            int len;
                            string units;
                            bool cancelEdit;
                            string datatype;
                            // Labels are compared case-insensitively with localized captions. A
                            // precision edit on a non-timestamp type is copied into Length, the
                            // value the size cell shows; e.g. a DECIMAL precision changed to 12
                            // gives Length 12 and a size cell of 12.
                            if (string.Compare(propname, CNLS.loadString("SPPARAM_WGT_PRECISION"), true) == 0)
                            {
                                if ((string.Compare(prop.DataType, VSDataType.SQL_TYPE_TIMESTAMP, true) == 0) || (string.Compare(prop.DataType, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, true) == 0))
                                {
                                    prop.Precision = prop.Precision;
                                }
                                else
                                {
                                    prop.Length = prop.Precision;
                                }
                            }
                            else if (string.Compare(propname, CNLS.loadString("SPPARAM_WGT_LENGTH"), true) == 0)
                            {
                                // A length edit on a decimal-like type is mirrored into Precision
                                // so the two stay equal; e.g. NUMERIC with length 8 ends with
                                // precision 8.
                                if ((string.Compare(prop.DataType, VSDataType.SQL_TYPE_DECIMAL, true) == 0) || (string.Compare(prop.DataType, VSDataType.SQL_TYPE_FLOAT, true) == 0) || (string.Compare(prop.DataType, VSDataType.SQL_TYPE_DECFLOAT, true) == 0) || (string.Compare(prop.DataType, VSDataType.SQL_TYPE_NUMERIC, true) == 0))
                                {
                                    prop.Precision = prop.Length;
                                }
                                else if ((string.Compare(prop.DataType, VSDataType.SQL_TYPE_TIMESTAMP, true) == 0) || (string.Compare(prop.DataType, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, true) == 0))
                                {
                                    prop.Length = prop.Length;
                                }
                            }
                            else if (string.Compare(propname, CNLS.loadString("SPPARAM_WGT_DATA_TYPE"), true) == 0)
                            {
                                // The current attributes are copied into locals because
                                // ProperlySetDtypeAttributes adjusts them by ref for the new type;
                                // the results are written back to prop right after the call.
                                scale = prop.Scale;
                                precision = prop.Precision;
                                len = prop.Length;
                                units = prop.Units;
                                cancelEdit = false;
                                datatype = prop.DataType;
                                ProperlySetDtypeAttributes(
                                    prop,
                                    out cancelEdit,
                                    datatype,
                                    ref len,
                                    ref precision,
                                    ref scale,
                                    ref units,
                                    SIZE_COLNUM,
                                    prop.ContainedObject.ActionFlag);
                                prop.Scale = scale;
                                prop.Length = len;
                                prop.Precision = precision;
                                prop.Units = units;
                            }
                            else if (string.Compare(propname, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE"), true) == 0)
                            {
                                // Choosing the SQL data type style resets the parameter's type to
                                // VARCHAR.
                                if (String.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_DTYPE_STYLE_SQL"), true) == 0)
                                {
                                    prop.DataType = VSDataType.SQL_TYPE_VARCHAR;
                                }
                            }
                        }
                        // gridCurIndex is a grid row number, so the DataTable row is one lower.
                        // The object is stored as user data before the cells are rebuilt, and
                        // GetDataForGridRow also normalizes its name.
                        int selectedRow = this.gridCurIndex;
                        this.gridColumns.UserData(selectedRow, prop);
                        this.gridColumns.SetItemArray(selectedRow - 1, this.GetDataForGridRow(prop));
                        // Field states are recomputed last so the locks reflect the type after any
                        // change made above.
                        EnableDisableFields(prop.DataType);
                    }
                    // *********************** F U N C T I O N ******************************************************
                    else if (objType.Equals("FN"))
                    {
                        // Same reconciliation as the procedure branch, applied to the function
                        // parameter held in up.
                        if (propname != null && propname.Length != 0)
                        {
                            int scale;
                            int precision;
                            int len;
                            string units;
                            bool cancelEdit;
                            string datatype;
                            if (string.Compare(propname, CNLS.loadString("SPPARAM_WGT_PRECISION"), true) == 0)
                            {
                                if ((string.Compare(up.DataType, VSDataType.SQL_TYPE_TIMESTAMP, true) == 0) || (string.Compare(up.DataType, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, true) == 0))
                                {
                                    up.Precision = up.Precision;
                                }
                                else
                                {
                                    up.Length = up.Precision;
                                }
                            }
                            else if (string.Compare(propname, CNLS.loadString("SPPARAM_WGT_LENGTH"), true) == 0)
                            {
                                if ((string.Compare(up.DataType, VSDataType.SQL_TYPE_DECIMAL, true) == 0) || (string.Compare(up.DataType, VSDataType.SQL_TYPE_FLOAT, true) == 0) || (string.Compare(up.DataType, VSDataType.SQL_TYPE_DECFLOAT, true) == 0) || (string.Compare(up.DataType, VSDataType.SQL_TYPE_NUMERIC, true) == 0))
                                {
                                    up.Precision = up.Length;
                                }
                                else if ((string.Compare(up.DataType, VSDataType.SQL_TYPE_TIMESTAMP, true) == 0) || (string.Compare(up.DataType, VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE, true) == 0))
                                {
                                    up.Length = up.Length;
                                }
                            }
                            else if (string.Compare(propname, CNLS.loadString("SPPARAM_WGT_DATA_TYPE"), true) == 0)
                            {
                                scale = up.Scale;
                                precision = up.Precision;
                                len = up.Length;
                                units = up.Units;
                                cancelEdit = false;
                                datatype = up.DataType;
                                // The function parameter goes through the same attribute helper,
                                // with the function layout's SIZE_COLNUM of 3.
                                ProperlySetDtypeAttributes(
                                    up,
                                    out cancelEdit,
                                    datatype,
                                    ref len,
                                    ref precision,
                                    ref scale,
                                    ref units,
                                    SIZE_COLNUM,
                                    up.ContainedObject.ActionFlag);
                                up.Scale = scale;
                                up.Length = len;
                                up.Precision = precision;
                                up.Units = units;
                            }
                            else if (string.Compare(propname, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE"), true) == 0)
                            {
                                if (String.Compare(up.DataTypeStyle, CNLS.loadString("IDS_PARAM_DTYPE_STYLE_SQL"), true) == 0)
                                {
                                    up.DataType = VSDataType.SQL_TYPE_VARCHAR;
                                }
                            }
                        }
                        // The row is rebuilt with the function overload of GetDataForGridRow,
                        // which fills the three-column layout.
                        int selectedRow = this.gridCurIndex;
                        this.gridColumns.UserData(selectedRow, up);
                        this.gridColumns.SetItemArray(selectedRow - 1, this.GetDataForGridRow(up));
                        EnableDisableFields(up.DataType);
                    }
                }
                else
                {
                    // Reached only when e is null: field states are recomputed without changing
                    // the row.
                    EnableDisableFields(prop.DataType);
                }
            }
            catch (Exception up)
            {
                // Any failure, including a sender that is not a ColumnPropertiesWidget, is traced,
                // and steps already done stay done.
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, up.StackTrace);
                VsaiDB2Trace.FncData(353, 1, up.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
        }

        /// <summary>
        /// Builds the cell values for one procedure row in the order DefineGridColumns creates:
        /// name, mode, data type, size. The array is sized by the grid's current column count. The
        /// name is normalized with FormatUserIdentifier and written back to spp, so calling this
        /// also changes the property object. On an exception the partly filled array is returned,
        /// or null if the allocation was not reached.
        /// </summary>
        public object[] GetDataForGridRow(SPParamProperties spp)
        {
            object[] row_items = null;
            try
            {
                int num_cols = this.gridColumns.DataSource.Columns.Count;
                row_items = new object[num_cols];
                spp.Name = SQLIdentifierFormatter.FormatUserIdentifier(spp.Name);
                row_items[0] = spp.Name;
                row_items[1] = spp.Mode;
                row_items[2] = spp.DataType;
                row_items[3] = spp.Length;
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(352, 1, ex.StackTrace);
            }
            return row_items;
        }


        /// <summary>
        /// Function counterpart that fills three cells, name, data type and size, matching the
        /// table built when objType is "FN"; it also rewrites udfp.Name with the formatted
        /// identifier.
        /// </summary>
        public object[] GetDataForGridRow(UDFParamProperties udfp)
        {
            object[] row_items = null;
            try
            {
                int num_cols = this.gridColumns.DataSource.Columns.Count;
                // Allocate the right number of items
                row_items = new object[num_cols];
                // the row number will be taken care of when the DB2Grid row is created
                udfp.Name = SQLIdentifierFormatter.FormatUserIdentifier(udfp.Name);
                row_items[0] = udfp.Name;
                row_items[1] = udfp.DataType;
                row_items[2] = udfp.Length;
            }
            catch (Exception ex)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, ex.StackTrace);
                VsaiDB2Trace.FncData(352, 2, ex.StackTrace);
            }
            return row_items;
        }

        /// <summary>
        /// Appends a parameter row and makes it current in both the grid and the property sheet. A
        /// null propObject means a new parameter: one is created from the designer's input object
        /// and given the default name made unique against names already in the grid. The row must
        /// exist and carry the object as user data before the sheet reads it back, and
        /// AddPropertyCommands runs before EnableDisableFields so the commands it sets ReadOnly on
        /// are present.
        /// </summary>
        public override void AddGridRow(UIPropertyClass propObject)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(351);
                IBMVSDesignerView designerView = (this.UIManager.UIManager as IBMVSDesignerView);
                if (objType.Equals("SP"))
                {
                    SPParamProperties prop;
                    StoredProcedure sp = (designerView.ParentDesigner.InputObject as StoredProcedure);
                    if (propObject == null)
                    {
                        // The new parameter comes from the input object's own factory, so its
                        // ContainedObject is the model parameter the signature event later
                        // reports.
                        prop = (sp.CreateUIParamPropertyInst() as SPParamProperties);
                        ArrayList list = this.getListOfColumnNamesFromTheGrid();
                        prop.Name = UIUtilities.GetNextNameForAlikeNames(list, CNLS.loadString("SP_DEFAULT_PARAM_NAME"));
                    }
                    else
                    {
                        prop = (propObject as SPParamProperties);
                    }
                    // Only the procedure path refreshes the data type list here, so cursor and
                    // timestamp entries reflect the current connection before the new row is
                    // shown.
                    this.updateListOfParameterDataTypes();
                    this.gridColumns.AddRow(this.GetDataForGridRow(prop));
                    // Rows - 1 is the last grid row, the one AddRow just appended; it becomes both
                    // the selected row and the row that receives the user data.
                    int selectedRow = this.gridColumns.Rows - 1;
                    this.gridColumns.Row = this.gridColumns.Rows - 1;
                    this.gridColumns.UserData(selectedRow, prop);
                    this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(selectedRow);
                    SPParamProperties cprop = this.ColProperties.ColumnProperty.PropertyClass as SPParamProperties;
                    cprop.AddPropertyCommands();
                    this.EnableDisableFields(cprop.DataType);
                    // Every added row raises the signature event with the model parameter as
                    // sender.
                    if (this.ModifySignatureEvent != null)
                    {
                        this.ModifySignatureEvent.Invoke(cprop.ContainedObject, EventArgs.Empty);
                    }
                }
                    // *********************** F U N C T I O N ******************************************************
                else if (objType.Equals("FN"))
                {
                    UDFParamProperties prop;
                    Function engFunc = (designerView.ParentDesigner.InputObject as Function);
                    if (propObject == null)
                    {
                        prop = (engFunc.CreateUIParamPropertyInst() as UDFParamProperties);
                        ArrayList list = this.getListOfColumnNamesFromTheGrid();
                        prop.Name = UIUtilities.GetNextNameForAlikeNames(list, CNLS.loadString("SP_DEFAULT_PARAM_NAME"));
                    }
                    else
                    {
                        prop = (propObject as UDFParamProperties);
                    }
                    
                    // Unlike the procedure path, the data type list is not refreshed before a
                    // function row is added.
                    this.gridColumns.AddRow(this.GetDataForGridRow(prop));
                    int selectedRow = this.gridColumns.Rows - 1;
                    this.gridColumns.Row = this.gridColumns.Rows - 1;
                    this.gridColumns.UserData(selectedRow, prop);
                    this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(selectedRow);
                    UDFParamProperties cprop = this.ColProperties.ColumnProperty.PropertyClass as UDFParamProperties;
                    cprop.AddPropertyCommands();
                    this.EnableDisableFields(cprop.DataType);
                    if (this.ModifySignatureEvent != null)
                    {
                        this.ModifySignatureEvent.Invoke(cprop.ContainedObject, EventArgs.Empty);
                    }
                }
            }
            catch (Exception e)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(351, 1, e.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
        }

        /// <summary>
        /// Runs when the selected row changes. It first commits the cells of the row being left
        /// (gridPrevIndex) into the property object still shown in the sheet, then shows the object
        /// of the newly current row (gridCurIndex). For array parameters with a declared size and
        /// type, a changed mode, type or size cell is reverted with a warning and the method stops
        /// before loading the new row. Cursor parameters found in IN or INOUT mode get their mode
        /// cell set to OUT with a warning.
        /// </summary>
        public override void UpdatePropertyMethod(object sender, System.EventArgs e)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(350);
                // While the inherited skip flag is set, nothing is committed and no row is loaded.
                if (skipEnterCell_And_AfterRowColChange)
                {
                    return;
                }
                if (objType.Equals("SP"))
                {
                    // At this point the sheet still holds the previous row's object, which is why
                    // its values are compared with the gridPrevIndex row.
                    SPParamProperties prop = (SPParamProperties)this.ColProperties.ColumnProperty.PropertyClass;
                    object[] dr_prev = null;
                    // DataRow.ItemArray returns a copy, so changes to dr_prev below reach the row
                    // only where they are also written through Rows[...][...]; gridPrevIndex is
                    // 1-based, hence the - 1.
                    if (gridPrevIndex - 1 < gridColumns.DataSource.Rows.Count && gridColumns.DataSource.Rows[gridPrevIndex - 1] != null)
                    {
                        dr_prev = gridColumns.DataSource.Rows[gridPrevIndex - 1].ItemArray;
                    }

                    if (prop != null && dr_prev != null)
                    {
                        Parameter parm = (Parameter)prop.ContainedObject;
                        // An array counts as declared once ArraySize is positive and ArrayType is
                        // non-empty; its mode (index 1), type (2) and size (3) cells are then
                        // fixed. Only the first differing cell is restored and reported, and the
                        // early return leaves the sheet on the previous object.
                        if (parm.isArraySupport && parm.ArraySize > 0 && parm.ArrayType.Length > 0)
                        {
                            if (!dr_prev[1].ToString().Equals(parm.Mode.ToString()))
                            {
                                gridColumns.DataSource.Rows[gridPrevIndex - 1][1] = parm.Mode.ToString();
                                MessageBox.Show(CNLS.loadString("ARRAYVAL_WARNING1", new string[] { CNLS.loadString("SPPARAM_WGT_MODE") }), CNLS.loadString("Warning"), MessageBoxButtons.OK);
                                return;
                            }
                            if (!dr_prev[2].ToString().Equals(parm.DataType))
                            {
                                gridColumns.DataSource.Rows[gridPrevIndex - 1][2] = parm.DataType;
                                MessageBox.Show(CNLS.loadString("ARRAYVAL_WARNING1", new string[] { CNLS.loadString("Type") }), CNLS.loadString("Warning"), MessageBoxButtons.OK);
                                return;
                            }
                            if ((int)dr_prev[3] != parm.Length)
                            {
                                gridColumns.DataSource.Rows[gridPrevIndex - 1][3] = parm.Length;
                                dr_prev[3] = parm.Length;
                                MessageBox.Show(CNLS.loadString("ARRAYVAL_WARNING1", new string[] { CNLS.loadString("SPPARAM_WGT_LENGTH") }), CNLS.loadString("Warning"), MessageBoxButtons.OK);
                                return;
                            }
                        }
                        // Both the name and the mode text are passed through FormatUserIdentifier
                        // before being stored.
                        dr_prev[0] = SQLIdentifierFormatter.FormatUserIdentifier(dr_prev[0].ToString());
                        dr_prev[1] = SQLIdentifierFormatter.FormatUserIdentifier(dr_prev[1].ToString());
                        // Formatted values are written back only into editable columns, so a
                        // read-only name cell keeps its text while prop.Name still receives the
                        // formatted value.
                        if (!gridColumns.DataSource.Columns[NAME_COLNUM - 1].ReadOnly)
                        {
                            this.gridColumns.DataSource.Rows[gridPrevIndex - 1][NAME_COLNUM - 1] = dr_prev[NAME_COLNUM - 1];
                        }
                        if (!gridColumns.DataSource.Columns[DATATYPE_COLNUM - 1].ReadOnly)
                        {
                            this.gridColumns.DataSource.Rows[gridPrevIndex - 1][DATATYPE_COLNUM - 1] = dr_prev[DATATYPE_COLNUM - 1];
                        }
                        prop.Name = dr_prev[NAME_COLNUM - 1].ToString();
                        // A type change writes prop.Length into the size cell after the new type
                        // is assigned, and timestamp types get precision 6 when the server checks
                        // allow it; e.g. choosing TIMESTAMP WITH TIMEZONE with
                        // enabletimestamp_timezone true gives precision 6 and
                        // SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH.
                        if (!AreDataTypesEqual(prop.DataType, dr_prev[DATATYPE_COLNUM - 1].ToString()))
                        {
                            prop.DataType = dr_prev[DATATYPE_COLNUM - 1].ToString();
                            if (!gridColumns.DataSource.Columns[SIZE_COLNUM - 1].ReadOnly)
                            {
                                this.gridColumns.DataSource.Rows[gridPrevIndex - 1][SIZE_COLNUM - 1] = prop.Length;
                            }
                            if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP) && enabletms())
                            {
                                prop.Precision = 6;
                            }
                            if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) && enabletimestamp_timezone())
                            {
                                prop.Precision = 6;
                                prop.Length = VSDataType.SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH;
                            }
                        }
                        else
                        {
                            // With the type unchanged, the size cell is taken as the user's length
                            // and decimal-like types mirror it into Precision; e.g. DECIMAL with
                            // size 9 ends with Length 9 and Precision 9. A zero length on
                            // TIMESTAMP WITH TIMEZONE is replaced by the default length.
                            prop.Length = (int)dr_prev[SIZE_COLNUM - 1];
                            if (prop.DataType.Equals(VSDataType.SQL_TYPE_DECIMAL) || prop.DataType.Equals(VSDataType.SQL_TYPE_FLOAT) || prop.DataType.Equals(VSDataType.SQL_TYPE_DECFLOAT) || prop.DataType.Equals(VSDataType.SQL_TYPE_NUMERIC))
                            {
                                prop.Precision = prop.Length;
                            }
                            else if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                            {
                                prop.Precision = prop.Precision;
                                if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) && prop.Length == 0)
                                {
                                    prop.Length = VSDataType.SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH;
                                }
                            }
                        }
                        // Mode is taken from the grid only in this branch, at index MODE_COLNUM -
                        // 1.
                        prop.Mode = dr_prev[MODE_COLNUM - 1].ToString();

                        // The updated object is stored back on the row it came from, so row and
                        // object stay paired.
                        this.gridColumns.UserData(this.gridPrevIndex, prop);
                    }
                    // The newly current row's object becomes the sheet's subject; rows added
                    // through AddGridRow always carry one.
                    if (this.gridColumns.UserData(this.gridCurIndex) != null)
                    {
                        SPParamProperties sp = (SPParamProperties)this.gridColumns.UserData(this.gridCurIndex);
                        if (sp != null)
                        {
                            this.ColProperties.ColumnProperty.PropertyClass = sp;
                            // A cursor type is recognized either as given or after
                            // getObjectNameWithoutQuotes strips its quoting.
                            if (sp.DataType.Equals(VSDataType.SQL_TYPE_CURSOR) || IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(sp.DataType).Equals(VSDataType.SQL_TYPE_CURSOR))
                            {
                                // The mode check runs on the first load, when there is no previous
                                // row, or when the committed row shows the same name and mode as
                                // this cursor parameter.
                                if (dr_prev == null || (dr_prev[0].Equals(sp.Name) && dr_prev[1].ToString().Equals(sp.Mode.ToString())))
                                {
                                    if ((sp.Mode == Parameter.ParamMode.IN.ToString()) || (sp.Mode == Parameter.ParamMode.INOUT.ToString()))
                                    {
                                        // ActionFlag "NONE" selects the mode-change message and
                                        // any other flag the plain not-supported message; both set
                                        // the mode cell to OUT, while sp.Mode itself is not
                                        // changed here.
                                        if (sp.ContainedObject.ActionFlag.Equals("NONE"))
                                        {
                                            MessageBox.Show(CNLS.loadString("LUWSP_CURPARAM_ININOUT_MODECHANGE_NOTSUPP", new string[] { CNLS.loadString("SPPARAM_WGT_MODE") }), CNLS.loadString("Warning"), MessageBoxButtons.OK);
                                            this.gridColumns.DataSource.Rows[this.gridCurIndex - 1][1] = Parameter.ParamMode.OUT;
                                        }
                                        else
                                        {
                                            MessageBox.Show(CNLS.loadString("LUWSP_CURPARAM_ININOUT_NOTSUPP", new string[] { CNLS.loadString("SPPARAM_WGT_MODE") }), CNLS.loadString("Warning"), MessageBoxButtons.OK);
                                            this.gridColumns.DataSource.Rows[this.gridCurIndex - 1][1] = Parameter.ParamMode.OUT;
                                        }
                                    }
                                }
                            }
                            // Field states are recomputed for the new row's type whether or not a
                            // cursor warning was shown.
                            this.EnableDisableFields(sp.DataType);
                        }
                    }
                }
                else if (objType.Equals("FN"))
                {
                    // Same commit-then-load sequence for functions, without array, mode or cursor
                    // handling.
                    UDFParamProperties prop = (UDFParamProperties)this.ColProperties.ColumnProperty.PropertyClass;
                    object[] dr_prev = null;
                    if (gridPrevIndex - 1 < gridColumns.DataSource.Rows.Count && gridColumns.DataSource.Rows[gridPrevIndex - 1] != null)
                    {
                        dr_prev = gridColumns.DataSource.Rows[gridPrevIndex - 1].ItemArray;
                    }

                    if (prop != null && dr_prev != null)
                    {
                        dr_prev[0] = SQLIdentifierFormatter.FormatUserIdentifier(dr_prev[0].ToString());
                        // In the function layout index 1 is the data type cell, so
                        // FormatUserIdentifier is applied to the type text here.
                        dr_prev[1] = SQLIdentifierFormatter.FormatUserIdentifier(dr_prev[1].ToString());
                        if (!gridColumns.DataSource.Columns[NAME_COLNUM - 1].ReadOnly)
                        {
                            this.gridColumns.DataSource.Rows[gridPrevIndex - 1][NAME_COLNUM - 1] = dr_prev[NAME_COLNUM - 1];
                        }
                        if (!gridColumns.DataSource.Columns[DATATYPE_COLNUM - 1].ReadOnly)
                        {
                            this.gridColumns.DataSource.Rows[gridPrevIndex - 1][DATATYPE_COLNUM - 1] = dr_prev[DATATYPE_COLNUM - 1];
                        }
                        prop.Name = dr_prev[NAME_COLNUM - 1].ToString();
                        if (!AreDataTypesEqual(prop.DataType, dr_prev[DATATYPE_COLNUM - 1].ToString()))
                        {
                            prop.DataType = dr_prev[DATATYPE_COLNUM - 1].ToString();
                            if (!gridColumns.DataSource.Columns[SIZE_COLNUM - 1].ReadOnly)
                            {
                                this.gridColumns.DataSource.Rows[gridPrevIndex - 1][SIZE_COLNUM - 1] = prop.Length;
                            }
                            if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP) && enabletms())
                            {
                                prop.Precision = 6;
                            }
                            if (prop.DataType.ToString().Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) && enabletimestamp_timezone())
                            {
                                prop.Precision = 6;
                                prop.Length = VSDataType.SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH;
                            }
                        }
                        else
                        {
                            // The same length and precision rules as in the procedure branch apply
                            // to function parameters.
                            prop.Length = (int)dr_prev[SIZE_COLNUM - 1];
                            if (prop.DataType.Equals(VSDataType.SQL_TYPE_DECIMAL) || prop.DataType.Equals(VSDataType.SQL_TYPE_FLOAT) || prop.DataType.Equals(VSDataType.SQL_TYPE_DECFLOAT) || prop.DataType.Equals(VSDataType.SQL_TYPE_NUMERIC))
                            {
                                prop.Precision = prop.Length;
                            }
                            else if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                            {
                                prop.Precision = prop.Precision;
                                if (prop.DataType.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE) && prop.Length == 0)
                                {
                                    prop.Length = VSDataType.SQL_DEFAULT_TIMESTAMP_WITH_TIMEZONE_LENGTH;
                                }
                            }
                        }
                        // The committed function parameter goes back onto the row it was read from
                        // before the current row's object is shown.
                        this.gridColumns.UserData(this.gridPrevIndex, prop);
                    }
                    if (this.gridColumns.UserData(this.gridCurIndex) != null)
                    {
                        UDFParamProperties sp = (UDFParamProperties)this.gridColumns.UserData(this.gridCurIndex);
                        if (sp != null)
                        {
                            this.ColProperties.ColumnProperty.PropertyClass = sp;
                            this.EnableDisableFields(sp.DataType);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, err.StackTrace);
                VsaiDB2Trace.FncData(350, 1, err.StackTrace);
            }
        }

        /// <summary>
        /// Routes to EnableDisableFields_Proc or EnableDisableFields_Func by objType. With any
        /// other objType it returns true and leaves cancelEdit false; false means an exception was
        /// traced, and OnGridBeforeEdit then ignores cancelEdit.
        /// </summary>
        public override bool EnableDisableFields(string dtype, out bool cancelEdit)
        {
            bool returnVal = true;
            cancelEdit = false;
            try
            {
                if (objType.Equals("SP"))
                {
                    return EnableDisableFields_Proc(dtype, out cancelEdit);
                }
                else if (objType.Equals("FN"))
                {
                    return EnableDisableFields_Func(dtype, out cancelEdit);
                }
            }
            catch (Exception e)
            {
                returnVal = false;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(349, 1, e.StackTrace);
            }
            return returnVal;
        }


        /// <summary>
        /// Sets which property sheet fields and grid cells are editable for a stored procedure
        /// parameter, and aligns size attributes with dtype. Each ...ReadOnly local is written to the
        /// field's ReadOnly flag, so true means locked. cancelEdit comes from the attribute routines, and
        /// OnGridBeforeEdit uses it to block editing the size cell.
        /// </summary>
        public bool EnableDisableFields_Proc(string dtype, out bool cancelEdit)
        {
            bool returnVal = true;
            cancelEdit = false;
            try
            {
                // Starting flags leave only DefaultValue editable; the style branches below
                // override them, with the fallback branch unlocking just type and length.
                bool defaultValueReadOnly = false;//defaultval
                bool reserveReadOnly = true;//reserved
                bool timeQualifierReadOnly = true;//timequalifier
                bool startIndexReadOnly = true;//startindex
                bool storageReadOnly = true;//storage
                bool dataTypeReadOnly = true;//datatype
                bool lengthReadOnly = true;//length
                bool likeOwnerNameReadOnly = true;//Like_OwnerName
                bool likeTableNameReadOnly = true;//Like_TableName
                bool likeColumnNameReadOnly = true;//Like_ColumnName
                bool referencesTypeReadOnly = true;//References_Type
                bool referencesDefaultNullReadOnly = true;//References_DefaultNull
                bool dataTypeSchemaReadOnly = true;//DataTypeSchema

                SPParamProperties prop = this.ColProperties.ColumnProperty.PropertyClass as SPParamProperties;
                if (prop == null)
                {
                    return false;
                }
                // Style strings are localized and compared case-insensitively. The SQL style
                // unlocks type, length, default value and schema and gives the type cell the
                // normal style.
                if (string.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true) == 0)
                {
                    dataTypeReadOnly = false;//datatype
                    lengthReadOnly = false;//length
                    defaultValueReadOnly = false;//defaultval
                    reserveReadOnly = true;//reserved
                    storageReadOnly = true;//storage
                    timeQualifierReadOnly = true;//timequalifier
                    startIndexReadOnly = true;//startindex
                    dataTypeSchemaReadOnly = false;
                    likeOwnerNameReadOnly = true;//Like_OwnerName
                    likeTableNameReadOnly = true;//Like_TableName
                    likeColumnNameReadOnly = true;//Like_ColumnName
                    referencesTypeReadOnly = true;//References_Type
                    referencesDefaultNullReadOnly = true;//References_DefaultNull
                    this.gridColumns.Grid.SetCellStyle(this.gridCurIndex, DATATYPE_COLNUM, m_StyleWhite);
                }
                else if (string.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), true) == 0)
                {
                    // For the LIKE style the localized LIKE label becomes the type in prop, in
                    // dtype and in the grid, the size cell is set to 0, and both cells are frozen;
                    // since prop and dtype then match, the type comparison below sees no change.
                    likeOwnerNameReadOnly = false;//Like_OwnerName
                    likeTableNameReadOnly = false;//Like_TableName
                    likeColumnNameReadOnly = false;//Like_ColumnName
                    referencesTypeReadOnly = true;//References_Type
                    referencesDefaultNullReadOnly = true;//References_DefaultNull
                    dataTypeReadOnly = true;//datatype
                    lengthReadOnly = true;//length
                    defaultValueReadOnly = true;//defaultval
                    reserveReadOnly = true;//reserved
                    storageReadOnly = true;//storage
                    timeQualifierReadOnly = true;//timequalifier
                    startIndexReadOnly = true;//startindex
                    dataTypeSchemaReadOnly = true;
                    prop.DataType = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                    dtype = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][DATATYPE_COLNUM - 1] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][SIZE_COLNUM - 1] = 0;
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, DATATYPE_COLNUM, m_StyleFrozen);
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, SIZE_COLNUM, m_StyleFrozen);
                }
                else if (string.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
                {
                    // The REF style takes its type from References_Type, unlocks Storage along
                    // with the reference fields, and freezes the type and size cells the same way.
                    referencesTypeReadOnly = false;//References_Type
                    referencesDefaultNullReadOnly = false;//References_DefaultNull
                    likeOwnerNameReadOnly = true;//Like_OwnerName
                    likeTableNameReadOnly = true;//Like_TableName
                    likeColumnNameReadOnly = true;//Like_ColumnName
                    dataTypeReadOnly = true;//datatype
                    lengthReadOnly = true;//length
                    defaultValueReadOnly = true;//defaultval
                    reserveReadOnly = true;//reserved
                    storageReadOnly = false;//storage
                    timeQualifierReadOnly = true;//timequalifier
                    dataTypeSchemaReadOnly = true;
                    startIndexReadOnly = true;//startindex
                    prop.DataType = prop.References_Type;
                    dtype = prop.References_Type;
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][DATATYPE_COLNUM - 1] = prop.References_Type;
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][SIZE_COLNUM - 1] = 0;
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, DATATYPE_COLNUM, m_StyleFrozen);
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, SIZE_COLNUM, m_StyleFrozen);
                }
                else
                {
                    // When no style matches, only type and length are unlocked on top of the
                    // starting flags.
                    dataTypeReadOnly = false;//datatype
                    lengthReadOnly = false;//length
                }
                // Locals start from prop's current values so the attribute helpers can adjust them
                // by ref.
                int scale = prop.Scale;
                int precision = prop.Precision;
                int len = prop.Length;
                string units = prop.Units;

                // A type different from prop's gets its default attributes, and all four adjusted
                // values are written back to prop.
                if (!AreDataTypesEqual(prop.DataType, dtype))
                {
                    prop.DataType = dtype;
                    ProperlySetDtypeAttributes(
                        prop,
                        out cancelEdit,
                        dtype,
                        ref len,
                        ref precision,
                        ref scale,
                        ref units,
                        SIZE_COLNUM,
                        prop.ContainedObject.ActionFlag);
                    prop.Scale = scale;
                    prop.Length = len;
                    prop.Precision = precision;
                    prop.Units = units;
                }
                else // Do not override the user defined size and attributes if the same datatype is set
                {
                    // Only precision from this call reaches prop, and only through the type checks
                    // that follow.
                    ProperlySetDtypeAttributes_DoNotSetDefaults(
                        prop,
                        out cancelEdit,
                        dtype,
                        ref len,
                        ref precision,
                        ref scale,
                        ref units,
                        SIZE_COLNUM,
                        prop.ContainedObject.ActionFlag);
                }

                // Decimal-like types keep Length equal to Precision, which is what the size cell
                // shows; e.g. DECIMAL with precision 15 gets Length 15.
                if (dtype.Equals(VSDataType.SQL_TYPE_DECIMAL) || (dtype.Equals(VSDataType.SQL_TYPE_NUMERIC)))
                {
                    prop.Precision = precision;
                    prop.Length = prop.Precision;
                }
                else if (dtype.Equals(VSDataType.SQL_TYPE_FLOAT) || dtype.Equals(VSDataType.SQL_TYPE_DECFLOAT))
                {
                    prop.Precision = precision;
                    prop.Length = prop.Precision;
                }
                else if (dtype.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || dtype.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                {
                    prop.Precision = precision;
                    prop.Length = prop.Length;
                }
                // Type-specific unlocks: Reserve for NVARCHAR, TimeQualifier for DATETIME and
                // INTERVAL, and StartIndex for the serial types, which also lock DefaultValue.
                if (string.Compare(dtype, VSDataType.SQL_TYPE_NVARCHAR, true) == 0)
                {
                    reserveReadOnly = false;
                }
                if (string.Compare(dtype, VSDataType.SQL_TYPE_DATETIME, true) == 0 || string.Compare(dtype, VSDataType.SQL_TYPE_INTERVAL, true) == 0)
                {
                    timeQualifierReadOnly = false;
                }
                if (string.Compare(dtype, VSDataType.SQL_TYPE_SERIAL, true) == 0 || string.Compare(dtype, VSDataType.SQL_TYPE_SERIAL8, true) == 0 || string.Compare(dtype, VSDataType.SQL_TYPE_BIGSERIAL, true) == 0)
                {
                    startIndexReadOnly = false;
                    defaultValueReadOnly = true;
                }
                // Each flag is applied only if PropertyCommands contains that field, so a
                // parameter without it is skipped without error.
                if (prop.PropertyCommands.Contains("StartIndex"))
                {
                    prop.PropertyCommands["StartIndex"].ReadOnly = startIndexReadOnly;
                }
                if (prop.PropertyCommands.Contains("TimeQualifier"))
                {
                    prop.PropertyCommands["TimeQualifier"].ReadOnly = timeQualifierReadOnly;
                }
                if (prop.PropertyCommands.Contains("Storage"))
                {
                    prop.PropertyCommands["Storage"].ReadOnly = storageReadOnly;
                }
                if (prop.PropertyCommands.Contains("Reserve"))
                {
                    prop.PropertyCommands["Reserve"].ReadOnly = reserveReadOnly;
                }
                if (prop.PropertyCommands.Contains("DataType"))
                {
                    prop.PropertyCommands["DataType"].ReadOnly = dataTypeReadOnly;
                }
                if (prop.PropertyCommands.Contains("Length"))
                {
                    prop.PropertyCommands["Length"].ReadOnly = lengthReadOnly;
                }
                if (prop.PropertyCommands.Contains("DefaultValue"))
                {
                    prop.PropertyCommands["DefaultValue"].ReadOnly = defaultValueReadOnly;
                }
                if (prop.PropertyCommands.Contains("Like_OwnerName"))
                {
                    prop.PropertyCommands["Like_OwnerName"].ReadOnly = likeOwnerNameReadOnly;
                }
                if (prop.PropertyCommands.Contains("Like_TableName"))
                {
                    prop.PropertyCommands["Like_TableName"].ReadOnly = likeTableNameReadOnly;
                }
                if (prop.PropertyCommands.Contains("Like_ColumnName"))
                {
                    prop.PropertyCommands["Like_ColumnName"].ReadOnly = likeColumnNameReadOnly;
                }
                if (prop.PropertyCommands.Contains("References_Type"))
                {
                    prop.PropertyCommands["References_Type"].ReadOnly = referencesTypeReadOnly;
                }
                if (prop.PropertyCommands.Contains("References_DefaultNull"))
                {
                    prop.PropertyCommands["References_DefaultNull"].ReadOnly = referencesDefaultNullReadOnly;
                }
                if (prop.PropertyCommands.Contains("DataTypeSchema"))
                {
                    prop.PropertyCommands["DataTypeSchema"].ReadOnly = dataTypeSchemaReadOnly;
                }
                // This block runs after the general flags and overrides Length for timestamps and
                // cursors; TIMESTAMP precision is editable only when enabletms approves.
                if (prop.PropertyCommands.Contains("Precision"))
                {
                    if (dtype.Equals("TIMESTAMP"))
                    {
                        prop.PropertyCommands["Length"].ReadOnly = true;
                        prop.PropertyCommands["Scale"].ReadOnly = true;
                        if (enabletms())
                        {
                            prop.PropertyCommands["Precision"].ReadOnly = false;
                        }
                        else
                        {
                            prop.PropertyCommands["Precision"].ReadOnly = true;
                        }
                    }
                    else if (dtype.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                    {
                        // TIMESTAMP WITH TIMEZONE precision is governed by
                        // enabletimestamp_timezone rather than enabletms.
                        prop.PropertyCommands["Length"].ReadOnly = true;
                        prop.PropertyCommands["Scale"].ReadOnly = true;
                        if (enabletimestamp_timezone())
                        {
                            prop.PropertyCommands["Precision"].ReadOnly = false;
                        }
                        else
                        {
                            prop.PropertyCommands["Precision"].ReadOnly = true;
                        }
                    }
                    else if (dtype.Equals(VSDataType.SQL_TYPE_CURSOR) || IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(dtype).Equals(VSDataType.SQL_TYPE_CURSOR))
                    {
                        // Cursor parameters have their mode, length and precision fixed.
                        if (prop.PropertyCommands.Contains("Mode"))
                        {
                            prop.PropertyCommands["Mode"].ReadOnly = true;
                        }
                        prop.PropertyCommands["Length"].ReadOnly = true;
                        prop.PropertyCommands["Precision"].ReadOnly = true;
                    }
                }
                // Array handling applies only when the contained object is a Parameter, and
                // ArrayElements is locked in every case.
                if (prop.ContainedObject is Parameter)
                {
                    if (prop.PropertyCommands.Contains("ArrayElements"))
                    {
                        prop.PropertyCommands["ArrayElements"].ReadOnly = true;
                    }
                    Parameter parm = (Parameter)prop.ContainedObject;
                    if (parm.isArraySupport)
                    {
                        // LOB types and OUT or INOUT parameters cannot set ArrayType.
                        if (parm.DataType.Equals("CLOB") || parm.DataType.Equals("BLOB") || parm.DataType.Equals("DBCLOB")
                            || (parm.Mode == Parameter.ParamMode.OUT) || (parm.Mode == Parameter.ParamMode.INOUT))
                        {
                            prop.PropertyCommands["ArrayType"].ReadOnly = true;
                        }
                        // Once an array is declared, every type-defining field and the size column
                        // are locked; index 3 of the table is the size column of the procedure
                        // layout, matching the cell reverts in UpdatePropertyMethod.
                        if (parm.ArraySize > 0 && parm.ArrayType.Length > 0)
                        {
                            if (prop.PropertyCommands.Contains("Length"))
                            {
                                prop.PropertyCommands["Length"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("Precision"))
                            {
                                prop.PropertyCommands["Precision"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("Scale"))
                            {
                                prop.PropertyCommands["Scale"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("DataType"))
                            {
                                prop.PropertyCommands["DataType"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("IsBinaryData"))
                            {
                                prop.PropertyCommands["IsBinaryData"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("Units"))
                            {
                                prop.PropertyCommands["Units"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("Mode"))
                            {
                                prop.PropertyCommands["Mode"].ReadOnly = true;
                            }
                            if (prop.PropertyCommands.Contains("DataTypeSchema"))
                            {
                                prop.PropertyCommands["DataTypeSchema"].ReadOnly = true;
                            }
                            this.gridColumns.DataSource.Columns[3].ReadOnly = true;
                        }
                        else
                        {
                            // Without a declared array, Mode is unlocked again unless the type is
                            // a cursor, and the size column becomes editable.
                            if (!dtype.Equals(VSDataType.SQL_TYPE_CURSOR) && !IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(dtype).Equals(VSDataType.SQL_TYPE_CURSOR))
                            {
                                prop.PropertyCommands["Mode"].ReadOnly = false;
                            }
                            this.gridColumns.DataSource.Columns[3].ReadOnly = false;
                        }
                    }
                }
                // The signature event is raised on every successful pass, since any style or type
                // change can alter the parameter.
                if (this.ModifySignatureEvent != null)
                {
                    this.ModifySignatureEvent.Invoke(prop.ContainedObject, EventArgs.Empty);
                }
                this.ColProperties.ColumnProperty.RefreshProperty();// updated to avoid Acc violation
            }
            catch (Exception e)
            {
                returnVal = false;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(348, 1, e.StackTrace);
            }
            return returnVal;
        }
        /// <summary>
        /// Decides whether CURSOR is offered as a parameter type. With a live connection the listed
        /// platform names and the listed provider assembly give false; otherwise the connection is
        /// opened if closed and left open, and its dot-split ServerVersion goes to isLUWV97OrAbove.
        /// Without this.dc, DBPLATFORMNAME and DBCONNNAME are read from DataConnectionXML instead.
        /// </summary>
        private bool enableCursor()
        {
            if (this.dc != null && this.dc.VsConnInst != null)
            {
                if (((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS/UNIX64", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "Informix", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.InvariantName, "IBM.Data.Informix", true) == 0) && this.dc.VsConnInst.VsProviderInst.AssemblyName.Trim().Equals("IfxCommonProvider")))
                {
                    return false;
                }

                // Opening the connection here is a side effect for every caller, including the
                // list refresh run from PostInitialize.
                System.Data.Common.DbConnection dbConn = this.dc.VsConnInst.DbConnectionInst;
                if (dbConn.State == ConnectionState.Closed)
                {
                    dbConn.Open();
                }

                // ServerVersion is split on dots only; e.g. "10.05.0007" becomes three parts, of
                // which the first two are used.
                string serverVersion = dbConn.ServerVersion;
                char[] delimiter = {
				'.'
			};
                string[] versionParts = serverVersion.Split(delimiter);

                return isLUWV97OrAbove(versionParts);
            }
            else
            {
                string dbPlatformName = XmlUtil.getXmlAttribute(base.DataConnectionXML, "DBPLATFORMNAME");
                if ((string.Compare(dbPlatformName, "IDS/UNIX64", true) == 0) || (string.Compare(dbPlatformName, "Informix", true) == 0) || (string.Compare(dbPlatformName, "IDS", true) == 0))
                {
                    return false;
                }

                // In this branch the DBCONNNAME attribute is parsed as the version string, and its
                // first two dot-separated parts decide the result.
                string serverVersion = XmlUtil.getXmlAttribute(base.DataConnectionXML, "DBCONNNAME");
                char[] delimiter = {
				'.'
			};
                string[] versionParts = serverVersion.Split(delimiter);

                return isLUWV97OrAbove(versionParts);
            }
        }

        /// <summary>
        /// Parses the first two version parts with TryParse, so a missing or non-numeric part
        /// counts as 0, and returns true only when the connection's DbPlatformName is "UW" and the
        /// version is at least 9.7. For example "09.07.0000" gives major 9, minor 7 and true,
        /// "10.01" is true, and "09.05" is false. The platform is read from this.dc, not from the
        /// caller's data.
        /// </summary>
        private bool isLUWV97OrAbove(string[] versionParts)
        {
            int minor = 0;
            int major = 0;

            if (versionParts.Length > 0)
            {
                Int32.TryParse(versionParts[0], out major);
            }
            if (versionParts.Length > 1)
            {
                Int32.TryParse(versionParts[1], out minor);
            }

            if ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "UW", true) == 0))
            {
                if ((major > 9) || ((major == 9) && (minor >= 7)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether TIMESTAMP precision may be edited and whether precision 6 is applied on
        /// a type change. With a live connection, excluded platforms give false, "OS390" asks
        /// isZOSFeatureSupported for the TMS feature, "UW" needs 9.7 or later and "AS400" needs 7.2
        /// or later; any other platform returns false. The connection is opened if closed.
        /// </summary>
        private bool enabletms()
        {
            if (this.dc != null && this.dc.VsConnInst != null)
            {
                if (((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS/UNIX64", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "Informix", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.InvariantName, "IBM.Data.Informix", true) == 0) && this.dc.VsConnInst.VsProviderInst.AssemblyName.Trim().Equals("IfxCommonProvider")))
                {
                    return false;
                }

                System.Data.Common.DbConnection dbConn = this.dc.VsConnInst.DbConnectionInst;
                if (dbConn.State == ConnectionState.Closed)
                {
                    dbConn.Open();
                }

                int minor = 0;
                int major = 0;
                string serverVersion = dbConn.ServerVersion;
                char[] delimiter = {
				'.'
			};
                string[] versionParts = serverVersion.Split(delimiter);

                if (versionParts.Length > 0)
                {
                    Int32.TryParse(versionParts[0], out major);
                }
                if (versionParts.Length > 1)
                {
                    Int32.TryParse(versionParts[1], out minor);
                }

                if ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "OS390", true) == 0))
                {
                    // The feature name passed is the upper-cased ProviderFeature.TMS name, and the
                    // connection is cast to DB2Connection for the query.
                    if (VSProviderFactory.isZOSFeatureSupported((DB2Connection)dbConn, ProviderFeature.TMS.ToString().ToUpperInvariant()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "UW", true) == 0))
                {
                    if ((major > 9) || ((major == 9) && (minor >= 7)))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "AS400", true) == 0))
                {
                    // For example 7.1 gives false, while 7.2 and 8.0 give true.
                    if ((major > 7) || ((major == 7) && (minor >= 2)))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Without this.dc the same rules are applied to DataConnectionXML, except that
                // "AS400" is not handled and falls through to false, and "OS390" still needs a
                // live this.dc to return true.
                string dbPlatformName = XmlUtil.getXmlAttribute(base.DataConnectionXML, "DBPLATFORMNAME");
                if ((string.Compare(dbPlatformName, "IDS/UNIX64", true) == 0) || (string.Compare(dbPlatformName, "Informix", true) == 0) || (string.Compare(dbPlatformName, "IDS", true) == 0))
                {
                    return false;
                }

                int minor = 0;
                int major = 0;
                string serverVersion = XmlUtil.getXmlAttribute(base.DataConnectionXML, "DBCONNNAME");
                char[] delimiter = {
				'.'
			};
                string[] versionParts = serverVersion.Split(delimiter);

                // Only the last two characters of the first part are parsed as the major version;
                // e.g. a first part ending in "10" yields major 10.
                versionParts[0] = versionParts[0].Substring(versionParts[0].Length - 2);//81 and 82

                if (versionParts.Length > 0)
                {
                    Int32.TryParse(versionParts[0], out major);
                }
                if (versionParts.Length > 1)
                {
                    Int32.TryParse(versionParts[1], out minor);
                }

                if ((string.Compare(dbPlatformName, "OS390", true) == 0))
                {
                    if (this.dc != null && this.dc.VsConnInst != null && VSProviderFactory.isZOSFeatureSupported((DB2Connection)dc.VsConnInst.DbConnectionInst, ProviderFeature.TMS.ToString().ToUpperInvariant()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if ((string.Compare(dbPlatformName, "UW", true) == 0))
                {
                    if ((major > 9) || ((major == 9) && (minor >= 7)))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether TIMESTAMP WITH TIMEZONE is offered and its precision editable. Unlike
        /// enabletms, "UW" is excluded as well, and the only path to true is an "OS390" platform
        /// for which isZOSFeatureSupported reports the TMS feature on the live connection, in both
        /// branches.
        /// </summary>
        private bool enabletimestamp_timezone()
        {
            if (this.dc != null && this.dc.VsConnInst != null)
            {
                // This exclusion list adds "UW" to the one in enabletms, so timezone timestamps
                // are never enabled on that platform.
                if (((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS/UNIX64", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "Informix", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "UW", true) == 0)) || ((string.Compare(this.dc.VsConnInst.DataConn.InvariantName, "IBM.Data.Informix", true) == 0) && this.dc.VsConnInst.VsProviderInst.AssemblyName.Trim().Equals("IfxCommonProvider")))
                {
                    return false;
                }

                System.Data.Common.DbConnection dbConn = this.dc.VsConnInst.DbConnectionInst;
                if (dbConn.State == ConnectionState.Closed)
                {
                    dbConn.Open();
                }

                int minor = 0;
                int major = 0;

                UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out major, out minor);

                if ((string.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "OS390", true) == 0))
                {
                    if (VSProviderFactory.isZOSFeatureSupported((DB2Connection)dbConn, ProviderFeature.TMS.ToString().ToUpperInvariant()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                string dbPlatformName = XmlUtil.getXmlAttribute(base.DataConnectionXML, "DBPLATFORMNAME");
                if ((string.Compare(dbPlatformName, "IDS/UNIX64", true) == 0) || (string.Compare(dbPlatformName, "Informix", true) == 0) || (string.Compare(dbPlatformName, "IDS", true) == 0))
                {
                    return false;
                }
                // The XML branch still needs this.dc to supply the connection being asked, so
                // without a connection object it returns false.
                if ((string.Compare(dbPlatformName, "OS390", true) == 0))
                {
                    if (this.dc != null && this.dc.VsConnInst != null && VSProviderFactory.isZOSFeatureSupported((DB2Connection)dc.VsConnInst.DbConnectionInst, ProviderFeature.TMS.ToString().ToUpperInvariant()))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Function counterpart of EnableDisableFields_Proc with the same style handling,
        /// type-default logic and field flags, working on the function layout's column numbers. It
        /// differs after the flags are applied: TIMESTAMP and TIMESTAMP WITH TIMEZONE share one
        /// precision rule gated by enabletms, and there is no cursor, mode or array handling.
        /// </summary>
        public bool EnableDisableFields_Func(string dtype, out bool cancelEdit)
        {
            bool returnVal = true;
            cancelEdit = false;
            try
            {
                bool defaultValueReadOnly = false;//defaultval
                bool reserveReadOnly = true;//reserved
                bool timeQualifierReadOnly = true;//timequalifier
                bool startIndexReadOnly = true;//startindex
                bool storageReadOnly = true;//storage
                bool dataTypeReadOnly = true;//datatype
                bool lengthReadOnly = true;//length
                bool likeOwnerNameReadOnly = true;//Like_OwnerName
                bool likeTableNameReadOnly = true;//Like_TableName
                bool likeColumnNameReadOnly = true;//Like_ColumnName
                bool referencesTypeReadOnly = true;//References_Type
                bool referencesDefaultNullReadOnly = true;//References_DefaultNull
                bool dataTypeSchemaReadOnly = true;//DataTypeSchema

                UDFParamProperties prop = this.ColProperties.ColumnProperty.PropertyClass as UDFParamProperties;
                if (prop == null)
                {
                    return false;
                }
                if (string.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true) == 0)
                {
                    dataTypeReadOnly = false;//datatype
                    lengthReadOnly = false;//length
                    defaultValueReadOnly = false;//defaultval
                    reserveReadOnly = true;//reserved
                    storageReadOnly = true;//storage
                    timeQualifierReadOnly = true;//timequalifier
                    startIndexReadOnly = true;//startindex
                    dataTypeSchemaReadOnly = false;
                    likeOwnerNameReadOnly = true;//Like_OwnerName
                    likeTableNameReadOnly = true;//Like_TableName
                    likeColumnNameReadOnly = true;//Like_ColumnName
                    referencesTypeReadOnly = true;//References_Type
                    referencesDefaultNullReadOnly = true;//References_DefaultNull
                    this.gridColumns.Grid.SetCellStyle(this.gridCurIndex, DATATYPE_COLNUM, m_StyleWhite);
                }
                else if (string.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE"), true) == 0)
                {
                    likeOwnerNameReadOnly = false;//Like_OwnerName
                    likeTableNameReadOnly = false;//Like_TableName
                    likeColumnNameReadOnly = false;//Like_ColumnName
                    referencesTypeReadOnly = true;//References_Type
                    referencesDefaultNullReadOnly = true;//References_DefaultNull
                    dataTypeReadOnly = true;//datatype
                    lengthReadOnly = true;//length
                    defaultValueReadOnly = true;//defaultval
                    reserveReadOnly = true;//reserved
                    storageReadOnly = true;//storage
                    timeQualifierReadOnly = true;//timequalifier
                    startIndexReadOnly = true;//startindex
                    dataTypeSchemaReadOnly = true;
                    // As in the procedure variant, giving the LIKE label to both prop and dtype
                    // makes the type comparison below see no change.
                    prop.DataType = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                    dtype = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][DATATYPE_COLNUM - 1] = CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_LIKE");
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][SIZE_COLNUM - 1] = 0;
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, DATATYPE_COLNUM, m_StyleFrozen);
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, SIZE_COLNUM, m_StyleFrozen);
                }
                else if (string.Compare(prop.DataTypeStyle, CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
                {
                    referencesTypeReadOnly = false;//References_Type
                    referencesDefaultNullReadOnly = false;//References_DefaultNull
                    likeOwnerNameReadOnly = true;//Like_OwnerName
                    likeTableNameReadOnly = true;//Like_TableName
                    likeColumnNameReadOnly = true;//Like_ColumnName
                    dataTypeReadOnly = true;//datatype
                    lengthReadOnly = true;//length
                    defaultValueReadOnly = true;//defaultval
                    reserveReadOnly = true;//reserved
                    storageReadOnly = false;//storage
                    timeQualifierReadOnly = true;//timequalifier
                    dataTypeSchemaReadOnly = true;
                    startIndexReadOnly = true;//startindex
                    prop.DataType = prop.References_Type;
                    dtype = prop.References_Type;
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][DATATYPE_COLNUM - 1] = prop.References_Type;
                    gridColumns.DataSource.Rows[this.gridCurIndex - 1][SIZE_COLNUM - 1] = 0;
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, DATATYPE_COLNUM, m_StyleFrozen);
                    gridColumns.Grid.SetCellStyle(this.gridCurIndex, SIZE_COLNUM, m_StyleFrozen);
                }
                else
                {
                    dataTypeReadOnly = false;//datatype
                    lengthReadOnly = false;//length
                }
                int scale = prop.Scale;
                int precision = prop.Precision;
                int len = prop.Length;
                string units = prop.Units;

                // A new type gets defaults written back to prop; the same type goes through the
                // no-defaults helper, and only precision then reaches prop for the types checked
                // next.
                if (!AreDataTypesEqual(prop.DataType, dtype))
                {
                    prop.DataType = dtype;
                    ProperlySetDtypeAttributes(
                        prop,
                        out cancelEdit,
                        dtype,
                        ref len,
                        ref precision,
                        ref scale,
                        ref units,
                        SIZE_COLNUM,
                        prop.ContainedObject.ActionFlag);
                    prop.Scale = scale;
                    prop.Length = len;
                    prop.Precision = precision;
                    prop.Units = units;
                }
                else
                {
                    ProperlySetDtypeAttributes_DoNotSetDefaults(
                        prop,
                        out cancelEdit,
                        dtype,
                        ref len,
                        ref precision,
                        ref scale,
                        ref units,
                        SIZE_COLNUM,
                        prop.ContainedObject.ActionFlag);
                }

                if (dtype.Equals(VSDataType.SQL_TYPE_DECIMAL) || (dtype.Equals(VSDataType.SQL_TYPE_NUMERIC)))
                {
                    prop.Precision = precision;
                    prop.Length = prop.Precision;
                }
                else if (dtype.Equals(VSDataType.SQL_TYPE_FLOAT) || dtype.Equals(VSDataType.SQL_TYPE_DECFLOAT))
                {
                    prop.Precision = precision;
                    prop.Length = prop.Precision;
                }
                else if (dtype.Equals(VSDataType.SQL_TYPE_TIMESTAMP) || dtype.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                {
                    prop.Precision = precision;
                    prop.Length = prop.Length;
                }
                if (string.Compare(dtype, VSDataType.SQL_TYPE_NVARCHAR, true) == 0)
                {
                    reserveReadOnly = false;
                }
                if (string.Compare(dtype, VSDataType.SQL_TYPE_DATETIME, true) == 0 || string.Compare(dtype, VSDataType.SQL_TYPE_INTERVAL, true) == 0)
                {
                    timeQualifierReadOnly = false;
                }
                if (string.Compare(dtype, VSDataType.SQL_TYPE_SERIAL, true) == 0 || string.Compare(dtype, VSDataType.SQL_TYPE_SERIAL8, true) == 0 || string.Compare(dtype, VSDataType.SQL_TYPE_BIGSERIAL, true) == 0)
                {
                    startIndexReadOnly = false;
                    defaultValueReadOnly = true;
                }
                if (prop.PropertyCommands.Contains("StartIndex"))
                {
                    prop.PropertyCommands["StartIndex"].ReadOnly = startIndexReadOnly;
                }
                if (prop.PropertyCommands.Contains("TimeQualifier"))
                {
                    prop.PropertyCommands["TimeQualifier"].ReadOnly = timeQualifierReadOnly;
                }
                if (prop.PropertyCommands.Contains("Storage"))
                {
                    prop.PropertyCommands["Storage"].ReadOnly = storageReadOnly;
                }
                if (prop.PropertyCommands.Contains("Reserve"))
                {
                    prop.PropertyCommands["Reserve"].ReadOnly = reserveReadOnly;
                }
                if (prop.PropertyCommands.Contains("DataType"))
                {
                    prop.PropertyCommands["DataType"].ReadOnly = dataTypeReadOnly;
                }
                if (prop.PropertyCommands.Contains("Length"))
                {
                    prop.PropertyCommands["Length"].ReadOnly = lengthReadOnly;
                }
                if (prop.PropertyCommands.Contains("DefaultValue"))
                {
                    prop.PropertyCommands["DefaultValue"].ReadOnly = defaultValueReadOnly;
                }
                if (prop.PropertyCommands.Contains("Like_OwnerName"))
                {
                    prop.PropertyCommands["Like_OwnerName"].ReadOnly = likeOwnerNameReadOnly;
                }
                if (prop.PropertyCommands.Contains("Like_TableName"))
                {
                    prop.PropertyCommands["Like_TableName"].ReadOnly = likeTableNameReadOnly;
                }
                if (prop.PropertyCommands.Contains("Like_ColumnName"))
                {
                    prop.PropertyCommands["Like_ColumnName"].ReadOnly = likeColumnNameReadOnly;
                }
                if (prop.PropertyCommands.Contains("References_Type"))
                {
                    prop.PropertyCommands["References_Type"].ReadOnly = referencesTypeReadOnly;
                }
                if (prop.PropertyCommands.Contains("References_DefaultNull"))
                {
                    prop.PropertyCommands["References_DefaultNull"].ReadOnly = referencesDefaultNullReadOnly;
                }
                if (prop.PropertyCommands.Contains("DataTypeSchema"))
                {
                    prop.PropertyCommands["DataTypeSchema"].ReadOnly = dataTypeSchemaReadOnly;
                }
                if (prop.PropertyCommands.Contains("Precision"))
                {
                    // Both timestamp types use enabletms here, so where enabletms and
                    // enabletimestamp_timezone disagree, function and procedure sheets treat
                    // TIMESTAMP WITH TIMEZONE precision differently.
                    if (dtype.Equals("TIMESTAMP") || dtype.Equals(VSDataType.SQL_TYPE_TIMESTAMP_WITH_TIMEZONE))
                    {
                        prop.PropertyCommands["Length"].ReadOnly = true;
                        prop.PropertyCommands["Scale"].ReadOnly = true;
                        if (enabletms())
                        {
                            prop.PropertyCommands["Precision"].ReadOnly = false;
                        }
                        else
                        {
                            prop.PropertyCommands["Precision"].ReadOnly = true;
                        }
                    }
                }
                if (this.ModifySignatureEvent != null)
                {
                    this.ModifySignatureEvent.Invoke(prop.ContainedObject, EventArgs.Empty);
                }
                this.ColProperties.ColumnProperty.RefreshProperty();// updated to avoid Acc violation

            }
            catch (Exception e)
            {
                returnVal = false;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, e.StackTrace);
                VsaiDB2Trace.FncData(347, 1, e.StackTrace);
            }
            return returnVal;
        }
        #endregion

        #region Methods to override parent.
        public override void OnGridBeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Only edits to the size cell are vetted, with SIZE_COLNUM following the current
            // layout (4 for procedures, 3 for functions).
            if (e.Col == SIZE_COLNUM)
            {
                bool cancelEdit;
                // The type is read from the grid's data type cell on the current row, so the check
                // uses what the grid shows even if prop has not been committed yet; the edit is
                // cancelled only when the recompute succeeded and reported cancelEdit.
                bool ret1 = this.EnableDisableFields(this.gridColumns.GetValue(DATATYPE_COLNUM, this.gridColumns.Row), out cancelEdit);
                if (ret1)
                {
                    if (cancelEdit)
                    {
                        e.Cancel = true;
                    }
                }
            }

        }

        public override void OnGridComboClose(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Closing a combo only sets the inherited skipUpdateProp flag; no property is updated
            // here.
            skipUpdateProp = true;

        }

        // ***************************************************************
        public void ModifySignature(object sender, EventArgs e)
        {
            // Re-raises ModifySignatureEvent for the parameter currently in the sheet, or with a
            // null sender when the sheet shows none, so it can serve as a handler for signature
            // changes made elsewhere. objType is read outside any try, so it must be set first.
            if (objType.Equals("SP"))
            {
                SPParamProperties prop = this.ColProperties.ColumnProperty.PropertyClass as SPParamProperties;
                if (prop != null && prop.ContainedObject != null)
                {
                    if (this.ModifySignatureEvent != null)
                    {
                        this.ModifySignatureEvent.Invoke(prop.ContainedObject, EventArgs.Empty);
                    }
                }
                else
                {
                    if (this.ModifySignatureEvent != null)
                    {
                        this.ModifySignatureEvent.Invoke(null, EventArgs.Empty);
                    }
                }
            }
            else if (objType.Equals("FN"))
            {
                UDFParamProperties prop = this.ColProperties.ColumnProperty.PropertyClass as UDFParamProperties;
                if (prop != null && prop.ContainedObject != null)
                {
                    if (this.ModifySignatureEvent != null)
                    {
                        this.ModifySignatureEvent.Invoke(prop.ContainedObject, EventArgs.Empty);
                    }
                }
                else
                {
                    if (this.ModifySignatureEvent != null)
                    {
                        this.ModifySignatureEvent.Invoke(null, EventArgs.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// Adds one parameter per imported DataMapColumnObject: each gets a new property object, a
        /// name made unique by checkForDuplicateAndGetColumnName, and the source column's data type
        /// attributes, then goes through AddGridRow, which raises ModifySignatureEvent per row. One
        /// more event follows with the last property object as sender; an empty list adds nothing
        /// and raises nothing.
        /// </summary>
        public void PopulateTheSPParamListWithImportedCols(ArrayList list)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(346);
                IBMVSDesignerView designerView = (this.UIManager.UIManager as IBMVSDesignerView);
                Function f = (designerView.ParentDesigner.InputObject as Function);
                if (objType.Equals("SP"))
                {
                    SPParamProperties prop = null;

                    foreach (DataMapColumnObject sroc in list)
                    {
                        designerView = (this.UIManager.UIManager as IBMVSDesignerView);
                        StoredProcedure sp = (designerView.ParentDesigner.InputObject as StoredProcedure);
                        prop = sp.CreateUIParamPropertyInst() as SPParamProperties;
                        // The attributes are copied from a clone of the source data type, so the
                        // import works on the clone rather than the source object.
                        prop.Name = this.checkForDuplicateAndGetColumnName(sroc.SourceName);
                        // TYPE
                        CopyOldDataTypeAttributesToVSDataType(sroc.DType.Clone(), ((Parameter)prop.ContainedObject).Dtype);
                        AddGridRow(prop);
                    }
                    if (prop != null)
                    {
                        if (this.ModifySignatureEvent != null)
                        {
                            this.ModifySignatureEvent.Invoke(prop, EventArgs.Empty);
                        }
                    }
                }
                    // *********************** F U N C T I O N ******************************************************
                else if (objType.Equals("FN"))
                {
                    UDFParamProperties prop = null;
                    foreach (DataMapColumnObject sroc in list)
                    {
                        // Function parameters come from the Function f resolved before the branch,
                        // which stays null in the procedure case.
                        prop = f.CreateUIParamPropertyInst() as UDFParamProperties;
                        prop.Name = this.checkForDuplicateAndGetColumnName(sroc.SourceName);
                        // TYPE
                        CopyOldDataTypeAttributesToVSDataType(sroc.DType.Clone(), ((Parameter)prop.ContainedObject).Dtype);
                        AddGridRow(prop);
                    }
                    if (prop != null)
                    {
                        if (this.ModifySignatureEvent != null)
                        {
                            this.ModifySignatureEvent.Invoke(prop, EventArgs.Empty);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, err.StackTrace);
                VsaiDB2Trace.FncData(346, 1, err.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
        }

        /// <summary>
        /// Removes the parameter at grid row index; row 0 and below are ignored. A row leaves the
        /// grid when its parameter's ActionFlag equals the name of ServerCore.ACTION_FLAG.NONE
        /// (case-sensitive) or, for procedures, when it is a cursor; other rows stay in the grid.
        /// After a removal the sheet shows the newly selected row's object, or nothing once no
        /// parameter rows remain.
        /// </summary>
        public override void RemoveGridRow(int index, object sender, EventArgs e)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(345);
                if (index > 0)
                {
                    if (objType.Equals("SP"))
                    {
                        // A row without user data is left alone.
                        SPParamProperties prop = (SPParamProperties)this.gridColumns.UserData(index);
                        if (prop == null)
                        {
                            return;
                        }
                        if (string.Compare(((Parameter)prop.ContainedObject).ActionFlag, ServerCore.ACTION_FLAG.NONE.ToString(), false) == 0 || prop.DataType.Equals(VSDataType.SQL_TYPE_CURSOR) || IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.getObjectNameWithoutQuotes(prop.DataType).Equals(VSDataType.SQL_TYPE_CURSOR))
                        {
                            this.gridColumns.RemoveRow(index);
                            if (this.gridColumns.Row > 0)
                            {
                                this.gridCurIndex = this.gridColumns.Row;
                                // Both indexes are made equal so the next UpdatePropertyMethod
                                // commits from the row now selected rather than from an index
                                // shifted by the removal; with no selection both fall back to 1.
                                this.gridPrevIndex = this.gridCurIndex;
                            }
                            else
                            {
                                this.gridCurIndex = 1;
                                this.gridPrevIndex = 1;
                            }
                            if (this.gridColumns.Rows <= DEFAULT_NUM_ROWS)
                            {
                                // When only the default rows remain the sheet is cleared, matching
                                // the early return in UpdateGridMethod.
                                this.ColProperties.ColumnProperty.PropertyClass = null;
                            }
                            else
                            {
                                this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(this.gridCurIndex);
                            }
                            this.ColProperties.ColumnProperty.RefreshProperty();
                        }
                        else if (((Parameter)prop.ContainedObject).ActionFlag == ServerCore.ACTION_FLAG.NONE.ToString())
                        {
                            ((Parameter)prop.ContainedObject).ActionFlag = ServerCore.ACTION_FLAG.DROP.ToString();
                        }
                    }
                    else if (objType.Equals("FN"))
                    {
                        UDFParamProperties prop = (UDFParamProperties)this.gridColumns.UserData(index);
                        if (prop == null)
                        {
                            return;
                        }
                        // Function rows have no cursor case, so only the "NONE" flag allows
                        // removal.
                        if (string.Compare(((Parameter)prop.ContainedObject).ActionFlag, ServerCore.ACTION_FLAG.NONE.ToString(), false) == 0)
                        {
                            this.gridColumns.RemoveRow(index);
                            if (this.gridColumns.Row > 0)
                            {
                                this.gridCurIndex = this.gridColumns.Row;
                                this.gridPrevIndex = this.gridCurIndex;
                            }
                            else
                            {
                                this.gridCurIndex = 1;
                                this.gridPrevIndex = 1;
                            }
                            if (this.gridColumns.Rows <= DEFAULT_NUM_ROWS)
                            {
                                this.ColProperties.ColumnProperty.PropertyClass = null;
                            }
                            else
                            {
                                this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(this.gridCurIndex);
                            }
                            this.ColProperties.ColumnProperty.RefreshProperty();
                        }
                        else if (((Parameter)prop.ContainedObject).ActionFlag == ServerCore.ACTION_FLAG.NONE.ToString())
                        {
                            ((Parameter)prop.ContainedObject).ActionFlag = ServerCore.ACTION_FLAG.DROP.ToString();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceError, err.StackTrace);
                VsaiDB2Trace.FncData(345, 1, err.StackTrace);
            }
            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.SPDesigner).TraceInfo);
        }

        public override void Accesselize()
        {
            base.Accesselize();
        }

        /// <summary>
        /// Gives the add, remove, move up, move down and import buttons localized accessible names,
        /// using the same text for name and description.
        /// </summary>
        public override void NLSize()
        {
            string code = "";


            code = CNLS.loadString("SPPARAM_ADD");
            this.btnAdd.AccessibleName = code;
            this.btnAdd.AccessibleDescription = code;

            code = "";
            code = CNLS.loadString("SPPARAM_DELETE");
            this.btnRemove.AccessibleName = code;
            this.btnRemove.AccessibleDescription = code;

            code = "";
            code = CNLS.loadString("SPPARAM_MOVE_UP");
            this.btnUp.AccessibleName = code;
            this.btnUp.AccessibleDescription = code;

            code = "";
            code = CNLS.loadString("SPPARAM_MOVE_DOWN");
            this.btnDown.AccessibleName = code;
            this.btnDown.AccessibleDescription = code;

            code = "";
            code = CNLS.loadString("SPPARAM_WGT_IMPORT");
            this.btnImport.AccessibleName = code;
            this.btnImport.AccessibleDescription = code;
        }
        #endregion Methods to override parent

        #region VS UI methods overridden
        protected override void PostInitialize()
        {
            IBMVSDesignerView view = null;
            // With a UIManager, the data type list is set up for the designer view and then
            // filtered for the connection; without one neither step runs. When this.dc is set the
            // filter reads objType, so objType must already be set by then.
            if (this.UIManager != null)
            {
                view = (this.UIManager.UIManager as IBMVSDesignerView);
                this.SetUpForDtypes(view);


                this.updateListOfParameterDataTypes();
            }
        }
        #endregion VS UI methods overridden

    }
}
