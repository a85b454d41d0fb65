using System;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Microsoft.VisualStudio.Data;
using IBM.Data.Tools.Utilities;
using Microsoft.Xml.XMLGen;
using IBM.Data.Tools;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.DataType;
using IBM.Data.Tools.DataType.Common;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Utilities.Common;
using C1.Win.C1FlexGrid;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// OLEDBColumnGridWidget shows the column mappings of an OLE DB table function
	/// (name, OLE DB type, DB2 type and size) and keeps the grid in sync with the
	/// column properties section.
	/// </summary>
	public class OLEDBColumnGridWidget : ColumnsGridWidget
	{
		private System.ComponentModel.IContainer components;
		public int changedRowIndex = 0;
		public int changedRowLength = 0;
		public int changedRowPrec = 0;
		public int changedRowScale = 0;
		public string changedRowUnit = null;

        /// <summary>
        /// This is the grid column of the OLE DB type, matching the layout set in the constructor.
        /// </summary>
        public int OLE_DB_TYPE = 2;
		public event OLEDBColumnGridWidgetEventHandler ModifySignatureEvent=null;
		public delegate void OLEDBColumnGridWidgetEventHandler(object sender,System.EventArgs args);

		public OLEDBColumnGridWidget( ) : base( )
		{
			// These are 1-based grid columns; grid column 0 is the fixed column, so each maps to
			// DataTable column n - 1. Column 2 is the OLE DB type.
			DATATYPE_COLNUM = 3;
			NAME_COLNUM = 1;
			SIZE_COLNUM = 4;
			InitializeComponent();

			//Remove the import, Add and Remove buttons for OLE DB
			btnAdd.Visible = false;
			btnRemove.Visible = false;
			btnImport.Visible = false;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing; the base class then handles the
			// rest.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
			this.SuspendLayout();
			// 
			// OLEDBColumnGridWidget
			// 
			this.Name = "OLEDBColumnGridWidget";
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Used by UIManager to create the structure of the Data Grid Columns:
        /// name, OLE DB type, DB2 type and size.
        /// </summary>
        /// <returns>DataTable with DATA GRID's column layout</returns>
        public override DataTable DefineGridColumns()
        {
            string param_name = "";
            string type_name = "";
            string unqualified_type_name = "";
            string size = "";

            DataTable gridColTable = new DataTable();

            VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
            VsaiDB2Trace.FncEntry(313);

            try
            {
                param_name = CNLS.loadString("SPPARAM_WGT_COLUMN_NAME");
                type_name = CNLS.loadString("OLEDBCOLMAPPING_OLEDB_TYPE");
                unqualified_type_name = CNLS.loadString("OLEDBCOLMAPPING_DB2_TYPE");
                size = CNLS.loadString("SPPARAM_WGT_SIZE");

                this.SetTitleCaption(CNLS.loadString("OLEDBCOLMAPPING_WGT_SECTION_TITLE"));

                gridColTable.TableName = "TableColumns";

                gridColTable.Columns.Add(param_name, typeof(System.String));
                gridColTable.Columns.Add(type_name, typeof(System.String));
                gridColTable.Columns.Add(unqualified_type_name, typeof(System.String));
                // Size is typed Int32 because UpdatePropertyMethod casts this cell straight to
                // int.
                gridColTable.Columns.Add(size, typeof(System.Int32));
        

                // The database type column gets the type list as its combo editor, even though the
                // column is read-only.
                gridColTable.Columns[unqualified_type_name].ExtendedProperties.Add("ComboEdit", this.m_dataTypeList);

                gridColTable.Columns[param_name].ReadOnly = true;
                gridColTable.Columns[type_name].ReadOnly = true;
                gridColTable.Columns[unqualified_type_name].ReadOnly = true;
                gridColTable.Columns[size].ReadOnly = true;
    
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(313, 1, exc.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);

            return gridColTable;
        }
        public override void UpdateGridMethod(object sender, EventArgs e)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(312);

                ColumnPropertiesWidget widget = sender as ColumnPropertiesWidget;

                OLEDBTblFnColumnProperties colProperty = widget.ColumnProperty.PropertyClass as OLEDBTblFnColumnProperties;

                // This cast assumes the event comes from a property grid change. Any other
                // EventArgs throws here and is only traced by the catch below.
                string propertyLabel = ((PropertyValueChangedEventArgs)e).ChangedItem.Label;

                if (propertyLabel != null && propertyLabel.Length > 0)
                {
                    // For the numeric types, Length mirrors Precision, so a precision edit is
                    // copied into Length and the size column stays in step.
                    if (0 == String.Compare(propertyLabel, CNLS.loadString("SPPARAM_WGT_PRECISION"), true))
                    {
                        colProperty.Length = colProperty.Precision;
                    }
                    else if (0 == String.Compare(propertyLabel, CNLS.loadString("SPPARAM_WGT_LENGTH"), true))
                    {
                        // The reverse copy only happens for the four types whose size is their
                        // precision. For other types, Length is independent of Precision.
                        if ((String.Compare(colProperty.DataType, VSDataType.SQL_TYPE_DECIMAL, true) == 0) ||
                            (String.Compare(colProperty.DataType, VSDataType.SQL_TYPE_FLOAT, true) == 0) ||
                            (String.Compare(colProperty.DataType, VSDataType.SQL_TYPE_DECFLOAT, true) == 0) ||
                            (String.Compare(colProperty.DataType, VSDataType.SQL_TYPE_NUMERIC, true) == 0))
                        {
                            colProperty.Precision = colProperty.Length;
                        }
                    }
                    else if (0 == String.Compare(propertyLabel, CNLS.loadString("SPPARAM_WGT_DATA_TYPE"), true))
                    {
                        // ProperlySetDtypeAttributes works on these copies by ref, and the results
                        // are written back afterwards. Changing that write-back order would let
                        // one setter overwrite another value.
                        int scaleSave = colProperty.Scale;
                        int precSave = colProperty.Precision;
                        int lengthSave = colProperty.Length;
                        String unitsSave = colProperty.Units;
                        bool cancel = false; // true if should recompute.
                        String dtype = colProperty.DataType;
                        ProperlySetDtypeAttributes(colProperty, out cancel, dtype,
                                                   ref lengthSave, ref precSave,
                                                   ref scaleSave, ref unitsSave,
                                                   SIZE_COLNUM, colProperty.ContainedObject.ActionFlag);
                        colProperty.Scale = scaleSave;
                        colProperty.Length = lengthSave;
                        colProperty.Precision = precSave;
                        colProperty.Units = unitsSave;
                    }
                    
                }

                // Grid rows start at 1 because row 0 is the header, so the matching DataTable row
                // is currIndex - 1; for example, grid row 3 is DataSource row 2.
                int currIndex = this.gridCurIndex;

                ArrayList alNew = new ArrayList();

                // Grid column 1 holds the name and column 2 the OLE DB type. Both are copied back
                // unchanged, and only the database type and size are taken from the property
                // panel.
                alNew.Add(gridColumns.GetValue(1, currIndex));
                alNew.Add(gridColumns.GetValue(2, currIndex));
                alNew.Add(colProperty.DataType);
                alNew.Add(colProperty.Length);
               
                DataTable gTable = this.gridColumns.DataSource;

                // The DataTable row and the grid row are both written so the grid and its data
                // source show the same values. They take the same four-item layout built above.
                gTable.Rows[currIndex - 1].ItemArray = this.GetDataForGridRow(alNew);
                this.gridColumns.SetItemArray(currIndex - 1, this.GetDataForGridRow(alNew));

                this.EnableDisableFields(colProperty.DataType);

                // These fields record the last edited row for getDataForChangedRow. They must be
                // set after the type rules above have adjusted length, precision and scale.
                this.changedRowIndex = currIndex;
                this.changedRowLength = colProperty.Length;
                this.changedRowPrec = colProperty.Precision;
                this.changedRowScale = colProperty.Scale;
                this.changedRowUnit = colProperty.Units;
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(312, 1, exc.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
        }

		/// <summary>
		/// This method is called by ColumnProperties class's UpdateGridMethod event.
		/// The ColumnProperties provides enhanced editing of column properties. This
		/// method diverts the update to the proper Column's GridWidget object.
		/// </summary>
		/// <param name="sender">Object that invokes UpdateGridMethod,ie. ColumnProperties</param>
		/// <param name="e">Event Arguments</param>
		override public void UpdatePropertyMethod(object sender, System.EventArgs e)
		{
			try
			{
				VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
				VsaiDB2Trace.FncEntry(311);

				/*
				 * If there are less than or equal to DEFAULT_NUM_ROWS rows in the grid, no need to update anything as the 
				 * grid is disabled.
				 */
				if ((this.gridColumns.Rows <= DEFAULT_NUM_ROWS ) || this.skipUpdateProp == true)   
				{
					this.skipUpdateProp = false;
					return;
				}

				// While this flag is set, neither the previous row nor the property panel is
				// touched.
				if (this.skipEnterCell_And_AfterRowColChange == true)
					return;

				OLEDBTblFnColumnProperties colNew = (OLEDBTblFnColumnProperties)this.ColProperties.ColumnProperty.PropertyClass;

				Object[] colCurPrev = null;

				// gridPrevIndex is a 1-based grid row, so it is checked against the DataSource row
				// count after subtracting 1.
				if (this.gridPrevIndex - 1 < this.gridColumns.DataSource.Rows.Count && this.gridColumns.DataSource.Rows[this.gridPrevIndex - 1] != null)
					colCurPrev = this.gridColumns.DataSource.Rows[this.gridPrevIndex - 1].ItemArray;

				if (colNew != null && colCurPrev != null)
				{
					//sku005113211
					colCurPrev[0] = SQLIdentifierFormatter.FormatUserIdentifier(colCurPrev[0].ToString());
					colCurPrev[1] = SQLIdentifierFormatter.FormatUserIdentifier(colCurPrev[1].ToString());

			        // Column indices are also 1-based in the grid, so NAME_COLNUM 1 maps to
			        // DataTable column 0. With every column read-only in DefineGridColumns, these
			        // writes are skipped.
			        if (this.gridColumns.DataSource.Columns[this.NAME_COLNUM-1].ReadOnly == false)//sku011877005
						this.gridColumns.DataSource.Rows[this.gridPrevIndex - 1][this.NAME_COLNUM-1] = colCurPrev[this.NAME_COLNUM-1];
		
					if (this.gridColumns.DataSource.Columns[this.DATATYPE_COLNUM-1].ReadOnly == false)//sku011877005
						this.gridColumns.DataSource.Rows[this.gridPrevIndex - 1][this.DATATYPE_COLNUM-1] = colCurPrev[this.DATATYPE_COLNUM-1];
					// If the grid shows a different database type from the stored properties, the
					// grid value wins. Otherwise the grid's size is taken as Length, and for the
					// numeric types also as Precision.
					if (!this.AreDataTypesEqual(colNew.DataType, colCurPrev[this.DATATYPE_COLNUM-1].ToString()))
					{
						colNew.DataType = colCurPrev[this.DATATYPE_COLNUM-1].ToString();

						if (this.gridColumns.DataSource.Columns[this.SIZE_COLNUM-1].ReadOnly == false)//sku011877005
							this.gridColumns.DataSource.Rows[this.gridPrevIndex - 1][this.SIZE_COLNUM-1] = colNew.Length;        
					}
					else
				{
					colNew.Length = (int)colCurPrev[this.SIZE_COLNUM-1];
                   
                        if (colNew.DataType.Equals(VSDataType.SQL_TYPE_DECIMAL) ||
                           colNew.DataType.Equals(VSDataType.SQL_TYPE_FLOAT)   ||
                           colNew.DataType.Equals(VSDataType.SQL_TYPE_DECFLOAT) ||
                           colNew.DataType.Equals(VSDataType.SQL_TYPE_NUMERIC))
                        {
                            colNew.Precision = colNew.Length;
                        }
                    }

					// The edited properties are stored as the previous row's user data, so
					// selecting that row later reloads them.
					this.gridColumns.UserData(this.gridPrevIndex,colNew);
					this.changedRowIndex = this.gridPrevIndex;
				}

				/*
				 * This section is for handling the scenario that a new cell is clicked.
				 * The behavior is to read the data from the Grid's datasource and then refresh its contents into the properties view.
				 */

				if (this.gridColumns.UserData(this.gridCurIndex) != null)
				{					
					// When the newly selected row has stored properties, they become the panel's
					// contents, and field states are reapplied for that row's type.
					OLEDBTblFnColumnProperties colProp = (OLEDBTblFnColumnProperties)this.gridColumns.UserData(this.gridCurIndex);

					if (colProp != null)
					{
						
						this.ColProperties.ColumnProperty.PropertyClass = colProp;
						this.EnableDisableFields(colProp.DataType);
					}
				}
			}
			catch (Exception exc)
			{
				VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
				VsaiDB2Trace.FncData(311, 1, exc.StackTrace);
			}
		}
	

		/// <summary>
		/// Properly sets the property spec's attributes depending on data type.
		/// Colors/backcolors are set depending on Datatype, whether cell is readonly
		/// or editable, editable with user input and what not.
		/// </summary>
		/// <param name="dtype">String for Data Type</param>
		/// <param name="cancelEdit">true if editing should be canceled</param>
		/// <returns>true if the fields were updated, false otherwise</returns>
        public override bool EnableDisableFields(string dtype, out bool cancelEdit)
        {
            bool retVal = true;
            cancelEdit = false;

            try
            {
                OLEDBTblFnColumnProperties colProp = this.ColProperties.ColumnProperty.
                    PropertyClass as OLEDBTblFnColumnProperties;

                if (colProp == null)
                    return false;

                // Will hold the new values if user sets Data Type to something else
                int scale = colProp.Scale, prec = colProp.Precision, length = colProp.Length;
                string units = colProp.Units;

                // Do this only if
                // Data Type's being changed
                if (!this.AreDataTypesEqual(colProp.DataType, dtype))
                {
                    colProp.DataType = dtype;

                    ProperlySetDtypeAttributes(colProp, out cancelEdit, dtype,
                                               ref length, ref prec, ref scale, ref units,
                                               SIZE_COLNUM, colProp.ContainedObject.ActionFlag);

                    colProp.Scale = scale;
                    colProp.Length = length;
                    colProp.Precision = prec;
                    colProp.Units = units;
                }
                else
                {
                    // This will ensure that any sets of original values
                    // will work
                                       ProperlySetDtypeAttributes_DoNotSetDefaults(colProp,
                                                                  out cancelEdit, dtype, ref length,
                                                                  ref prec, ref scale, ref units,
                                                                  SIZE_COLNUM, colProp.ContainedObject.ActionFlag);
                   
                }

                //If user changes the Data Type to the below Data Types,we should set Precision to Length
                //as this value will be saved in DB and read back if the same cell is clicked again
                //sku006752795 : OLEDB property grid problem for decimal, float dtypes.

                if (dtype.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL) || dtype.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC))
                {
                    colProp.Precision = prec;
                    colProp.Length = colProp.Precision;
                }
                else if (dtype.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT) || dtype.Equals(IBM.Data.Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT))
                {
                    colProp.Precision = prec;
                    colProp.Length = colProp.Precision;
                }

                //sku006448599 start
                if (ModifySignatureEvent != null)
                    ModifySignatureEvent(colProp.ContainedObject, EventArgs.Empty);
                //sku006448599 end

                this.ColProperties.ColumnProperty.RefreshProperty();
            }
            catch (Exception exc)
            {
                // Any exception makes the method report false. OnGridBeforeEdit then does not
                // cancel the edit.
                retVal= false;
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(310, 1, exc.StackTrace);
            }
            
            return retVal;
        }

        /// <summary>
        /// This is the method to handle special case of cell editing that CAUSES a
        /// combo edit to popup.  If this scenario exists the appropriate UI_PropertySpec's
        /// state is changed before editing actually starts...to prevent loss of already
        /// applied changes from a new dropdown.
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">EventArgs</param>
        override public void OnGridBeforeEdit(Object sender, RowColEventArgs e)
        {
            // Check the Data Type value to see if we have to manipulate
            // the rest of the properties.
            if (e.Col == this.SIZE_COLNUM)
            {
                bool cancelEdit = false;
                bool res = this.EnableDisableFields(
                    (string)this.gridColumns.GetValue(this.DATATYPE_COLNUM, gridColumns.Row),
                    out cancelEdit);
                // Cancel is only honoured when the field update itself succeeded.
                if (res == true)
                {
                    if (cancelEdit == true)
                    {
                        e.Cancel = true;
                    }
                }

            }
        }

        /// <summary>
        /// Used to set the flag "skipUpdateProp".  This is to avoid a scenario where ComboEdit data changes 
        /// the current cell value and triggers the "UpdatePropertyMethod" associated with the column properties 
        /// tab from overwriting the data recently changed in the grid.
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">EventArgs</param>
        override public void OnGridComboClose(object sender, RowColEventArgs e)
        {
            //Datatype column has changed->signal for "UpdatePropertyMethod" to skip updating properties!
            skipUpdateProp = true;
        }

        /// <summary>
        /// Method called to Accesselize the UI elements of the object
        /// Note this method must be overridden to Accesselize any more elements 
        /// </summary>
        override public void Accesselize()
        {
            base.Accesselize();
        }

        /// <summary>
        /// Method called to resize elements based upon language sizing
        /// Note this method must be overridden to NLSize any more elements
        /// </summary>
        override public void NLSize()
        {
        }

        override protected void PostInitialize()
        {
            IBM.Data.Tools.GUI.Designers.IBMVSDesignerView designer = null;

            //Check if the base Designer has been setup.

            if (this.UIManager != null)
            {
                // The data type list needs the designer view. Without a UIManager, no type setup
                // happens.
                designer = this.UIManager.UIManager as IBM.Data.Tools.GUI.Designers.IBMVSDesignerView;
                this.SetUpForDtypes(designer);
            }

        }


        /// <summary>
        /// Adds a row to an empty data grid....This is called when PASTE SMART is used or
        /// INPUT/OUTPUT parameters are imported or added through the UIManger.
        /// </summary>
        /// <param name="colProps">OLE DB column properties contains the prcoonal and operational data
        /// for the specified column.</param>
        /// <param name="gridData">Data for the columns to be added to the grid</param>
        public void AddGridRow(UIPropertyClass propObject, ArrayList colProps, ArrayList gridData)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(309);

                IBMVSDesignerView designer = this.UIManager.UIManager as IBMVSDesignerView;
                OLEDBTblFnColumnProperties propColDataCore;
                // The function is needed only to create default column properties when the caller
                // passes none.
                OleDbFunction tableF = designer.ParentDesigner.InputObject as OleDbFunction;

                if (propObject == null)
                    propColDataCore = tableF.CreateUIColumnPropertyInst() as OLEDBTblFnColumnProperties;
                else
                    propColDataCore = propObject as OLEDBTblFnColumnProperties;

                // Need to update the attributes of column properties, depending on
                // whether we got the Scale, Precision, Length values or not.

                propColDataCore.DataType   = colProps[2].ToString();
                propColDataCore.Length     = System.Convert.ToInt32(colProps[3].ToString());
                propColDataCore.Precision  = System.Convert.ToInt32(colProps[4].ToString());
                propColDataCore.Scale      = System.Convert.ToInt32(colProps[5].ToString());
                propColDataCore.Units      = colProps[6].ToString();

                //We need to update the grid data that will be passed to the values
                this.gridColumns.AddRow(GetDataForGridRow(gridData));

                // The new row is the last grid row, and it is made current so the property panel
                // shows it.
                int cnt = this.gridColumns.Rows - 1;

                this.gridColumns.Row = this.gridColumns.Rows - 1;

                // Row user data owns the column properties, and the panel always reads them back
                // from the row.
                this.gridColumns.UserData(cnt, propColDataCore);

                this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(cnt);

                this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(cnt) as OLEDBTblFnColumnProperties;
                OLEDBTblFnColumnProperties colProperty = this.ColProperties.ColumnProperty.PropertyClass as OLEDBTblFnColumnProperties;

                // Property commands are added before the field states are applied for the row's
                // type.
                colProperty.AddPropertyCommands();
                this.EnableDisableFields(colProperty.DataType);

                //defect#179623
                PreserveActiveFlex();
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(309, 1, exc.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
        }

        /// <summary>
        /// This is called to remove a grid row. The result of this action
        /// updates the grid only.
        /// </summary>
        /// <param name="index">Indicates the row to delete</param>
        public void RemoveGridRow(int index)
        {
            try
            {
                VSTrace.EnterIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);
                VsaiDB2Trace.FncEntry(308);
                // Row 0 is the header and is never removed.
                if (index > 0)
                {


                    // check that the item to be removed is the same as the item the table's properties are pointing to.
                    OLEDBTblFnColumnProperties columnProp = (OLEDBTblFnColumnProperties)this.gridColumns.UserData(index);

                    // Rows with no stored properties are left untouched.
                    if (columnProp == null)
                        return;
                   
                    //Remove it from the grid 
                    this.gridColumns.RemoveRow(index);

                    // reselect 
                    if (this.gridColumns.Row > 0)
                    {
                        this.gridCurIndex = this.gridColumns.Row;
                        this.gridPrevIndex = this.gridCurIndex;
                    }
                    else
                    {
                        // With no current row left, selection falls back to the first data row.
                        this.gridCurIndex = 1;
                        this.gridPrevIndex = 1;
                    }

                    // At DEFAULT_NUM_ROWS or fewer rows there is no data row to show, so the panel
                    // is cleared.
                    if (this.gridColumns.Rows <= DEFAULT_NUM_ROWS)
                        this.ColProperties.ColumnProperty.PropertyClass = null;
                    else
                        this.ColProperties.ColumnProperty.PropertyClass = this.gridColumns.UserData(gridCurIndex);

                    this.ColProperties.ColumnProperty.RefreshProperty();
                }
            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(308, 1, exc.StackTrace);
            }

            VSTrace.ExitIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceInfo);

        }


        /// <summary>
        /// Takes the data from an ArrayList and assigns it into an object[0...n]
        /// This method is tied into the grid for consistent grid editing.
        /// </summary>
        /// <param name="gridData">ArrayList contains the data to be loaded into the grid</param>
        /// <returns></returns>
        public Object[] GetDataForGridRow(ArrayList gridData)
        {
            Object[] row = null;

            try
            {
                // The row array is sized to the DataTable, but only the first four entries are
                // filled. gridData needs at least four items, or null is returned.
                int columns = this.gridColumns.DataSource.Columns.Count;
                row = new Object[columns];

                row[0] = gridData[0];
                row[1] = gridData[1];
                row[2] = gridData[2];
                row[3] = gridData[3];

            }
            catch (Exception exc)
            {
                VSTrace.WriteLineIf(VSTrace.GetTraceSwitch(VSComponent.OLEDBTblFunctionDesigner).TraceError, exc.StackTrace);
                VsaiDB2Trace.FncData(307, 1, exc.StackTrace);
            }

            return row;
        }



        /// <summary>
        /// Used by the Details Property section of the GUI in the modify method
        /// to grab changed data from the grid.
        /// </summary>
        /// <returns>Array list, to be updated in the UI manager</returns>
        public ArrayList getDataForChangedRow()
        {
            ArrayList ary = new ArrayList();
            // This layout matches the colProps order used by AddGridRow after the index. For
            // example: 2, name, DECIMAL, "10", "10", "2", units. Column 3 is read because it is
            // the database type.
            ary.Add(this.changedRowIndex);
            ary.Add(gridColumns.GetValue(1, changedRowIndex));
            ary.Add(gridColumns.GetValue(3, changedRowIndex));
            ary.Add(changedRowLength.ToString());
            ary.Add(changedRowPrec.ToString());
            ary.Add(changedRowScale.ToString());
            ary.Add(changedRowUnit);
            return ary;
        }

	}

}
