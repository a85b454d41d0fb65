using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Microsoft.Win32;
using C1.Win.C1FlexGrid;
using IBM.Data.Tools.GUI.Designers;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// Grid widget for editing the return type of a stored procedure or function.
	/// </summary>
	public class ReturnTypeGridWidget : ColumnsGridWidget
	{
		/// <summary>
		/// Holds the designer's own components; it is disposed with the widget and stays null
		/// unless the designer adds some.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// "SP" or "FN", set in DefineGridColumns; every handler below branches on it, so a handler
		/// called before DefineGridColumns will fail on the null.
		/// </summary>
		public string objType = null;

		/// <summary>
		/// "Table", "Scalar" or "NA"; this decides whether the grid has a name column and whether
		/// only a single row is allowed.
		/// </summary>
		public string outputType = null;

		/// <summary>
		/// The grid's data source. setOutputType rebuilds its columns in place, so it has to stay
		/// the same instance that the grid is bound to.
		/// </summary>
		System.Data.DataTable dt;
		/// <summary>
		/// Raised whenever a return-type row is added or changed, so listeners can rebuild the
		/// routine signature.
		/// </summary>
		public event ReturnTypeGridWidgetEventHandler ModifySignatureEvent;

		/// <summary>
		/// The localized header texts also serve as the DataTable column names, so the name lookups
		/// in hideNameCol and showNameCol rely on them.
		/// </summary>
		private string colNameStr;
		private string dataTypeStr;
		private string sizeStr;

		public ReturnTypeGridWidget() : base()
		{
			// The column numbers are 1-based grid columns, and the matching DataTable index is
			// COLNUM-1. The starting values fit the scalar layout, which has no name column: data
			// type is column 1 and size is column 2.
			SIZE_COLNUM = 2;
			DATATYPE_COLNUM = 1;

			// These are loaded once, so the headers keep the language in effect when the widget
			// was created.
			colNameStr = Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_COLUMN_NAME");
			dataTypeStr = Tools.Utilities.Common.CNLS.loadString("TABCOLS_WGT_DATA_TYPE");
			sizeStr = Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_SIZE");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Removes the long-string, DATALINK and ROWID types from the data type drop-down when the
		/// connected server does not support them as return types. Without a connection the list is
		/// left unchanged.
		/// </summary>
		private void updateListOfParameterDataTypes()
		{
			if (dc != null)
			{
				if (!dc.VsConnInst.IsFeatureSupported(Tools.Provider.Common.ProviderFeature.SRF_PARAM_LONGVARCHAR_OK))
				{
					// The list may hold either spelling, with or without the space. Only the first
					// one found is removed.
					if (m_dataTypeList.Contains("LONGVARCHAR"))
						m_dataTypeList.Remove("LONGVARCHAR");
					else if (m_dataTypeList.Contains("LONG VARCHAR"))
						m_dataTypeList.Remove("LONG VARCHAR");
				}
				if (!dc.VsConnInst.IsFeatureSupported(Tools.Provider.Common.ProviderFeature.SRF_PARAM_LONGVARGRAPHIC_OK))
				{
					if (m_dataTypeList.Contains("LONGVARGRAPHIC"))
						m_dataTypeList.Remove("LONGVARGRAPHIC");
					else if (m_dataTypeList.Contains("LONG VARGRAPHIC"))
						m_dataTypeList.Remove("LONG VARGRAPHIC");
				}
				if (!dc.VsConnInst.IsFeatureSupported(Tools.Provider.Common.ProviderFeature.SRF_PARAM_DATALINK_OK))
				{
					if (m_dataTypeList.Contains("DATALINK"))
						m_dataTypeList.Remove("DATALINK");
				}
				if (!dc.VsConnInst.IsFeatureSupported(Tools.Provider.Common.ProviderFeature.SRF_PARAM_ROWID_OK))
				{
					if (m_dataTypeList.Contains("ROWID"))
						m_dataTypeList.Remove("ROWID");
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released here, and only on an explicit Dispose; the base
			// class releases the grid and buttons.
			if( disposing )
			{
				if(components != null)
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
			// ReturnTypeGridWidget
			// 
			this.Name = "ReturnTypeGridWidget";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Decides the object kind from the designer's input object and builds the column layout
		/// for the grid. Anything that is not a Function is treated as a stored procedure.
		/// </summary>
		public override DataTable DefineGridColumns()
		{
			
			IBMVSDesignerView       view=UIManager.UIManager as IBMVSDesignerView;
			IBM.Data.Tools.BravoZa.Function func=view.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
			// Stored procedures always return a table here, and functions start out scalar. When
			// this runs dt is still null, so setOutputType only records the type and rebuilds
			// nothing.
			if (func == null)
			{
				objType = "SP";
				setOutputType("Table");
			}
			else
			{
				objType = "FN";
				setOutputType("Scalar");
			}


	
			// A new table is created on every call, so rows already bound to an earlier table are
			// not carried over.
			dt = new DataTable();
			Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
			try
			{			
				// Define Columns for DataGrid
				dt.TableName = "TableColumns";
				// Only the table layout has a name column. The order name, data type, size has to
				// match NAME_COLNUM, DATATYPE_COLNUM and SIZE_COLNUM.
				if (outputType.Equals("Table"))
				{
					SIZE_COLNUM = 3;
					DATATYPE_COLNUM = 2;
					NAME_COLNUM = 1;
					dt.Columns.Add(colNameStr, typeof(string));
				}
				dt.Columns.Add(dataTypeStr, typeof(string));
				dt.Columns.Add(sizeStr, typeof(int));
					
				// The values currently being displayed are drop down choices
				dt.Columns[dataTypeStr].ExtendedProperties.Add("ComboEdit", m_dataTypeList);
				dt.Columns[dataTypeStr].ReadOnly = false;
			}
			catch (Exception ex)
			{
				// Errors are traced and swallowed, so a partly built table can still be returned.
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(342, 1, ex.StackTrace);
			}
			Tools.Utilities.Common.VSTrace.ExitIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
			return dt;
		}

		/// <summary>
		/// This method will be invoked whenever a property of the
		/// current row's property object has been changed, so that the
		/// grid row can be updated accordingly.
		/// </summary>
		/// <param name="sender">The source of the event (typically ColumnPropertiesWidget object)</param>
		/// <param name="e">The event args with the information about the property that
		/// has been changed.</param>
		public override void UpdateGridMethod(object sender, EventArgs e)
		{
			// Runs after a property changes in the property widget. It keeps the related length,
			// precision and scale values consistent, writes the row back to the grid and updates
			// which fields can be edited.
			try
			{
				Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
				Tools.Utilities.Common.VsaiDB2Trace.FncEntry(341);

				// If there are no columns in the grid, return.
				if (gridColumns.Rows <= DEFAULT_NUM_ROWS)
					return;

				ColumnPropertiesWidget cpw = sender as ColumnPropertiesWidget;
				IBM.Data.Tools.Property.SPParamProperties spRtnType = cpw.ColumnProperty.PropertyClass as IBM.Data.Tools.Property.SPParamProperties;
				IBM.Data.Tools.Property.UDFReturnTypeProperties udfRtnType = cpw.ColumnProperty.PropertyClass as IBM.Data.Tools.Property.UDFReturnTypeProperties;

				string propChanged = null;
				PropertyValueChangedEventArgs propValueChangedArgs = e as PropertyValueChangedEventArgs;
				// The changed property is matched by its localized label, not its code name, so
				// these comparisons depend on the same resource strings as the property grid.
				propChanged = propValueChangedArgs.ChangedItem.Label;
					
				if (objType.Equals("SP"))
				{
					if (propChanged != null && propChanged.Length != 0)
					{
						// For a precision edit, Length mirrors Precision, because the grid's Size
						// column displays Length.
						if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_PRECISION"), true) == 0)
						{
							spRtnType.Length = spRtnType.Precision;
						}
						else if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_LENGTH"), true) == 0)
						{
							// For a length edit, precision is copied back only for the types that
							// carry a precision, so that both stay equal. For example, a length of
							// 10 on DECIMAL also sets the precision to 10.
							if (string.Compare(spRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL, true) == 0 ||
								string.Compare(spRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT, true) == 0 ||
								string.Compare(spRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT, true) == 0 ||
								string.Compare(spRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC, true) == 0)
							{
								spRtnType.Precision = spRtnType.Length;
							}
						}
						else if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_DATA_TYPE"), true) == 0)
						{
							// Data Type modification
							// Need to set the values for Precision, Scale and Units accordingly.
							int	   scale = spRtnType.Scale;
							int    prec = spRtnType.Precision;
							int    len = spRtnType.Length;
							string	units = spRtnType.Units;
							bool cancelLenEdit = false;
							string dataType = spRtnType.DataType;
							// A new data type needs default length, precision, scale and units.
							// The locals carry the current values in, and
							// ProperlySetDtypeAttributes returns adjusted values that are then
							// written back.
							ProperlySetDtypeAttributes(spRtnType, out cancelLenEdit, dataType, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, spRtnType.ContainedObject.ActionFlag);

							spRtnType.Scale = scale;
							spRtnType.Length = len;
							spRtnType.Precision = prec;
							spRtnType.Units = units;
						}
					}

					// Update the cell userdata.
					int		   yCoord = gridCurIndex;
					// gridCurIndex is a grid row number, and the DataTable row is one lower
					// because of the header row. This is why yCoord - 1 is used below.
					gridColumns.UserData(yCoord, spRtnType);

					// Now set the grid item
					gridColumns.SetItemArray(yCoord - 1, GetDataForGridRow(spRtnType));

					// Enable/Disable the individual properties
					EnableDisableFields(spRtnType.DataType);
				}
				else if (objType.Equals("FN"))
				{
					if (propChanged != null && propChanged.Length != 0)
					{
						if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_PRECISION"), true) == 0)
						{
							udfRtnType.Length = udfRtnType.Precision;
						}
						else if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_LENGTH"), true) == 0)
						{
							if (string.Compare(udfRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL, true) == 0 ||
								string.Compare(udfRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT, true) == 0 ||
								string.Compare(udfRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT, true) == 0 ||
								string.Compare(udfRtnType.DataType, Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC, true) == 0)
							{
								udfRtnType.Precision = udfRtnType.Length;
							}
						}
						else if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_DATA_TYPE"), true) == 0)
						{
							// Data Type modification
							// Need to set the values for Precision, Scale and Units accordingly.
							int	   scale = udfRtnType.Scale;
							int    prec = udfRtnType.Precision;
							int    len = udfRtnType.Length;
							string	units = udfRtnType.Units;
							bool cancelLenEdit = false;
							string dataType = udfRtnType.DataType;
							ProperlySetDtypeAttributes(udfRtnType, out cancelLenEdit, dataType, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, udfRtnType.ContainedObject.ActionFlag);

							udfRtnType.Scale = scale;
							udfRtnType.Length = len;
							udfRtnType.Precision = prec;
							udfRtnType.Units = units;
						}
						else if (string.Compare(propChanged, Tools.Utilities.Common.CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE"), true) == 0)
						{						
							if (string.Compare(udfRtnType.DataTypeStyle, Tools.Utilities.Common.CNLS.loadString("IDS_PARAM_DTYPE_STYLE_SQL"),true) == 0) 
							{
								udfRtnType.DataType = Tools.DataType.Common.VSDataType.SQL_TYPE_VARCHAR;
							}
						}
					}

					// Update the cell userdata.
					int		   yCoord = gridCurIndex;
					gridColumns.UserData(yCoord, udfRtnType);

					// Now set the grid item
					gridColumns.SetItemArray(yCoord - 1, GetDataForGridRow(udfRtnType));

					// Enable/Disable the individual properties
					EnableDisableFields(udfRtnType.DataType);
				}
			}
			catch (Exception ex) 
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(341, 1, ex.StackTrace);
			}
			Tools.Utilities.Common.VSTrace.ExitIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
		}

		/// <summary>
		/// Returns the data in an array that can be used to set on to a DataGrid row.
		/// </summary>
		/// <param name="spRtnType">The return type property instance.</param>
		/// <returns>Array containing the data in the return type properties instance.</returns>
		public object[] GetDataForGridRow(IBM.Data.Tools.Property.SPParamProperties spRtnType)
		{
			object[] data = null;

			try
			{
				// Get the number of columns that need to be supplied.
				int numCols = gridColumns.DataSource.Columns.Count;

				data = new object[numCols];
				// The name is normalized to identifier form before display, so the grid and the
				// property object keep the same text.
				spRtnType.Name = Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(spRtnType.Name); // original name has double quotes if have spaces
				data[0] = spRtnType.Name;
				data[1] = spRtnType.DataType;
				data[2] = spRtnType.Length; ;
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(340, 1, ex.StackTrace);
			}

			return data;
		}

		/// <summary>
		/// Returns the data in an array that can be used to set on to a DataGrid row.
		/// </summary>
		/// <param name="udfRtnType">The return type property instance.</param>
		/// <returns>Array containing the data in the return type properties instance.</returns>
		public object[] GetDataForGridRow(IBM.Data.Tools.Property.UDFReturnTypeProperties udfRtnType)
		{
			object[] data = null;

			try
			{
				// Get the number of columns that need to be supplied.
				int numCols = gridColumns.DataSource.Columns.Count;

				data = new object[numCols];

				// The formatted name is written back even for scalar returns, where it is never
				// displayed.
				udfRtnType.Name = Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(udfRtnType.Name); // original name may not have double quotes if have spaces

				if (outputType.Equals("Scalar"))
				{
					data[0] = udfRtnType.DataType;
					data[1] = udfRtnType.Length; ;
				}
				else
				{
					data[0] = udfRtnType.Name;
					data[1] = udfRtnType.DataType;
					data[2] = udfRtnType.Length;
				}
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(340, 2, ex.StackTrace);
			}

			return data;
		}

		/// <summary>
		/// This method will take care of adding a row to the data grid
		/// and perform any initializations that need to be done.
		/// </summary>
		/// <param name="propObject">The column property object that will be added as a row to
		/// the grid.</param>
		public override void AddGridRow(IBM.Data.Tools.Property.UIPropertyClass propObject)
		{
			try
			{
				Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
				Tools.Utilities.Common.VsaiDB2Trace.FncEntry(339);


				IBMVSDesignerView       view=UIManager.UIManager as IBMVSDesignerView;
				IBM.Data.Tools.BravoZa.Function func=view.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;

				if (objType.Equals("SP"))
				{
					IBM.Data.Tools.Property.SPParamProperties spRtnType;
					

					IBM.Data.Tools.BravoZa.StoredProcedure sp=view.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.StoredProcedure;
					
					// Get parameter objects
					if (propObject == null)
					{
						spRtnType = sp.CreateUIRtnTypePropertyInst() as IBM.Data.Tools.Property.SPParamProperties;

						// Get a list of all the column names from the grid
						ArrayList list = getListOfColumnNamesFromTheGrid();
						// Uses the default name and makes it unique against the names already in
						// the grid.
						spRtnType.Name = Tools.Utilities.Common.UIUtilities.GetNextNameForAlikeNames(list, Tools.Utilities.Common.CNLS.loadString("UDF_DEFAULT_RTNTYPE_NAME"));
					}
					else
						spRtnType = propObject as IBM.Data.Tools.Property.SPParamProperties;
					
					// Add row to data grid
					gridColumns.AddRow(GetDataForGridRow(spRtnType));
					
					// The new row is the last grid row, so it becomes the current row and the one
					// bound to the property widget.
					int newCurIndex = gridColumns.Rows - 1;
					gridColumns.Row = gridColumns.Rows - 1;
					
					// Set the user data for the appropriate grid row cell
					gridColumns.UserData(newCurIndex, spRtnType);
					
					// The property widget is given the object read back from the row's user data,
					// so both refer to the same instance.
					ColProperties.ColumnProperty.PropertyClass = gridColumns.UserData(newCurIndex);
					IBM.Data.Tools.Property.SPParamProperties rtntype = ColProperties.ColumnProperty.PropertyClass as IBM.Data.Tools.Property.SPParamProperties;
					
					// Property commands must exist before EnableDisableFields can set their
					// ReadOnly flags.
					rtntype.AddPropertyCommands();
					
					EnableDisableFields(rtntype.DataType);
					
					// Execute any of the delegates
					if (ModifySignatureEvent != null)
						ModifySignatureEvent(rtntype.ContainedObject, EventArgs.Empty);
				}
				else if (objType.Equals("FN"))
				{
					IBM.Data.Tools.Property.UDFReturnTypeProperties udfRtnType;

					// Get parameter objects
					if (propObject == null)
					{
						if (outputType.Equals("Scalar"))
						{
							udfRtnType = func.CreateUIScalarRtnTypePropertyInst() as IBM.Data.Tools.Property.UDFReturnTypeProperties;
							
						}
						else
						{
							udfRtnType = func.CreateUITableRtnTypePropertyInst() as IBM.Data.Tools.Property.UDFReturnTypeProperties;
						}

						// Get a list of all the column names from the grid
						ArrayList list = getListOfColumnNamesFromTheGrid();
						udfRtnType.Name = Tools.Utilities.Common.UIUtilities.GetNextNameForAlikeNames(list, Tools.Utilities.Common.CNLS.loadString("UDF_DEFAULT_RTNTYPE_NAME"));
					}
					else
						udfRtnType = propObject as IBM.Data.Tools.Property.UDFReturnTypeProperties;

					// Add row to data grid
					if (outputType.Equals("Scalar") == true && gridColumns.Rows > 1)
					{
						return;
					}
					gridColumns.AddRow(GetDataForGridRow(udfRtnType));
					
					int newCurIndex = gridColumns.Rows - 1;
					gridColumns.Row = gridColumns.Rows - 1;
					
					// Set the user data for the appropriate grid row cell
					gridColumns.UserData(newCurIndex, udfRtnType);
					
					ColProperties.ColumnProperty.PropertyClass = gridColumns.UserData(newCurIndex);
					IBM.Data.Tools.Property.UDFReturnTypeProperties rtntype = ColProperties.ColumnProperty.PropertyClass as IBM.Data.Tools.Property.UDFReturnTypeProperties;
					
					rtntype.AddPropertyCommands();
					
					EnableDisableFields(rtntype.DataType);
					
					// Execute any of the delegates
					if (ModifySignatureEvent != null)
						ModifySignatureEvent(rtntype.ContainedObject, EventArgs.Empty);

					// Once the single scalar row exists, Add and Import are disabled.
					// RemoveGridRow and setOutputType turn them back on.
					if (outputType.Equals("Scalar"))
					{
						disableBtns();
					}
				}
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(339, 1, ex.StackTrace);
			}

			Tools.Utilities.Common.VSTrace.ExitIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
		}

		/// <summary>
		/// This method will be invoked by the grid whenever it detects a
		/// click on a cell. The new cell index is also passed by the
		/// grid to this method which can then be used to get a hold of
		/// the property object that represents the row.
		/// </summary>
		/// <param name="sender">The source of the event (typically ColumnPropertiesWidget object)</param>
		/// <param name="e">The event args with the information about the cell that
		/// has been clicked inside the grid.</param>
		public override void UpdatePropertyMethod(object sender, EventArgs e) 
		{
			try
			{
				Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
				Tools.Utilities.Common.VsaiDB2Trace.FncEntry(338);

				// If there are no parameters, return.
				if (gridColumns.Rows <= DEFAULT_NUM_ROWS || skipUpdateProp)
				{
					skipUpdateProp = false;
					return;
				}


				// Skips the sync while another handler is moving the selection itself.
				if (skipEnterCell_And_AfterRowColChange)
				{
					return;
				}
				if (objType.Equals("SP"))
				{
					IBM.Data.Tools.Property.SPParamProperties spRtnType = (IBM.Data.Tools.Property.SPParamProperties)ColProperties.ColumnProperty.PropertyClass;
					// The prev row passed the Validate, so we can now update the prev row item array
					// from the prev row spParameter property class object.
					object[] oldArrayItem = null;
					// gridPrevIndex is a grid row, so its DataTable row is gridPrevIndex-1. The
					// bounds check covers a previous row that was removed in the meantime.
					if (gridPrevIndex - 1 < gridColumns.DataSource.Rows.Count
						&& gridColumns.DataSource.Rows[gridPrevIndex-1] != null)
					{
						oldArrayItem = gridColumns.DataSource.Rows[gridPrevIndex-1].ItemArray;
					}

					if (spRtnType != null && oldArrayItem != null)
					{
						// Set the Column user data with the row item array
						oldArrayItem[0] = Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(oldArrayItem[0].ToString());
						oldArrayItem[1] = Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(oldArrayItem[1].ToString());
						// Read-only columns are never written, because writing to a read-only
						// DataColumn throws.
						if (!gridColumns.DataSource.Columns[NAME_COLNUM-1].ReadOnly)
						{
							gridColumns.DataSource.Rows[gridPrevIndex-1][NAME_COLNUM-1] = oldArrayItem[NAME_COLNUM-1];
						}
						if (!gridColumns.DataSource.Columns[DATATYPE_COLNUM-1].ReadOnly)
						{
							gridColumns.DataSource.Rows[gridPrevIndex-1][DATATYPE_COLNUM-1] = oldArrayItem[DATATYPE_COLNUM-1];
						}
						

						// Set the individual properties also so that the grid cell editors
						// will stay synchronized with the central property class.
						spRtnType.Name = oldArrayItem[NAME_COLNUM-1].ToString();

						// If the datatype has changed, set it and show the
						// resulting length in the grid.
						if (!AreDataTypesEqual(spRtnType.DataType, oldArrayItem[DATATYPE_COLNUM-1].ToString()))
						{
							spRtnType.DataType = oldArrayItem[DATATYPE_COLNUM-1].ToString();

							if (!gridColumns.DataSource.Columns[SIZE_COLNUM-1].ReadOnly)
							{
								gridColumns.DataSource.Rows[gridPrevIndex-1][SIZE_COLNUM-1] = spRtnType.Length;
							}
						}
						else
						{
							// The Size column is typed int, so this cast holds unless the cell
							// holds DBNull.
							spRtnType.Length = (int)oldArrayItem[SIZE_COLNUM-1];
							// Need to set the precision to the length value for datatypes that needed precision set
							if (spRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL) || 
								spRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT) || 
								spRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT) || 
								spRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC))
							{
								spRtnType.Precision = spRtnType.Length;
							}
						}

						// Store the Column object as the user data in that particular
						// column row.
						gridColumns.UserData(gridPrevIndex, spRtnType);
					}

					// The row index to the column user data i.e. the
					// spParameter property class object should be set to the property
					// widget.
					if (gridColumns.UserData(gridCurIndex) != null)
					{
						IBM.Data.Tools.Property.SPParamProperties updatedSpRtnType = (IBM.Data.Tools.Property.SPParamProperties)gridColumns.UserData(gridCurIndex);
						if (updatedSpRtnType != null)
						{
							ColProperties.ColumnProperty.PropertyClass = updatedSpRtnType;
							EnableDisableFields(updatedSpRtnType.DataType);
						}
					}
				}
				else if (objType.Equals("FN"))
				{
					IBM.Data.Tools.Property.UDFReturnTypeProperties udfRtnType = (IBM.Data.Tools.Property.UDFReturnTypeProperties)ColProperties.ColumnProperty.PropertyClass;

					// The prev row passed the Validate, so we can now update the prev row item array
					// from the prev row udfParameter property class object.
					object[] oldArrayItem = null;
					if (gridPrevIndex - 1 < gridColumns.DataSource.Rows.Count
						&& gridColumns.DataSource.Rows[gridPrevIndex-1] != null)
					{
						oldArrayItem = gridColumns.DataSource.Rows[gridPrevIndex-1].ItemArray;
					}

					if (udfRtnType != null && oldArrayItem != null)
					{
						// Set the Column user data with the row item array
						oldArrayItem[0] = Tools.Utilities.Common.SQLIdentifierFormatter.FormatUserIdentifier(oldArrayItem[0].ToString());
						if (!gridColumns.DataSource.Columns[NAME_COLNUM-1].ReadOnly)
						{
							gridColumns.DataSource.Rows[gridPrevIndex-1][NAME_COLNUM-1] = oldArrayItem[NAME_COLNUM-1];
						}
						if (!gridColumns.DataSource.Columns[DATATYPE_COLNUM-1].ReadOnly)
						{
							gridColumns.DataSource.Rows[gridPrevIndex-1][DATATYPE_COLNUM-1] = oldArrayItem[DATATYPE_COLNUM-1];
						}
						

						// Set the individual properties also so that the grid cell editors
						// will stay synchronized with the central property class.
						if (!outputType.Equals("Scalar"))
						{
							udfRtnType.Name = oldArrayItem[NAME_COLNUM-1].ToString();
						}

						// If the datatype has changed, set it and show the
						// resulting length in the grid.
						if (!AreDataTypesEqual(udfRtnType.DataType, oldArrayItem[DATATYPE_COLNUM-1].ToString()))
						{
							udfRtnType.DataType = oldArrayItem[DATATYPE_COLNUM-1].ToString();

							if (!gridColumns.DataSource.Columns[SIZE_COLNUM-1].ReadOnly)
							{
								gridColumns.DataSource.Rows[gridPrevIndex-1][SIZE_COLNUM-1] = udfRtnType.Length;
							}

							// A TIMESTAMP return type gets a precision of 6 only when the server
							// supports timestamp precision.
							if (udfRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_TIMESTAMP) && enabletms())
							{
								udfRtnType.Precision = 6;
							}
						}
						else
						{
							udfRtnType.Length = (int)oldArrayItem[SIZE_COLNUM-1];
							// Need to set the precision to the length value for datatypes that needed precision set
							if (udfRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL) || 
								udfRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT) || 
								udfRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT) || 
								udfRtnType.DataType.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC))
							{
								udfRtnType.Precision = udfRtnType.Length;
							}
						}

						// Store the Column object as the user data in that particular
						// column row.
						gridColumns.UserData(gridPrevIndex, udfRtnType);
					}

					// The row index to the column user data i.e. the
					// udfParameter property class object should be set to the property
					// widget.
					if (gridColumns.UserData(gridCurIndex) != null)
					{
						IBM.Data.Tools.Property.UDFReturnTypeProperties updatedUdfRtnType = (IBM.Data.Tools.Property.UDFReturnTypeProperties)gridColumns.UserData(gridCurIndex);
						if (updatedUdfRtnType != null)
						{
							ColProperties.ColumnProperty.PropertyClass = updatedUdfRtnType;
							EnableDisableFields(updatedUdfRtnType.DataType);
						}
					}

				}
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(338, 1, ex.StackTrace); 
			}
		}
		
		/// <summary>
		/// Reports whether the server accepts a precision on TIMESTAMP. Informix and IDS always
		/// return false, OS390 asks the provider feature check, UW needs version 9.7 or later,
		/// AS400 needs major &gt;= 7 and minor &gt;= 2, and any other platform returns false.
		/// </summary>
		private bool enabletms() // if product is ids and tms is not enabled , this will return a false otherwise true
        {			
			if(dc != null && dc.VsConnInst != null)
			{
				if (String.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS/UNIX64",true) == 0 ||
					String.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "Informix",true) == 0 ||
					String.Compare(this.dc.VsConnInst.DataConn.DbPlatformName, "IDS",true) == 0 ||
					(String.Compare(this.dc.VsConnInst.DataConn.InvariantName, "IBM.Data.Informix", true) == 0 && ((IBM.Data.Tools.Extension.Common.ExtensionBase)dc.VsConnInst.VsProviderInst).AssemblyName.Trim().Equals("IfxCommonProvider")))
				{
					return false;
				}
				else
				{
					// Opens the connection when it is closed, because the version check needs a
					// live ServerVersion. The connection is then left open.
					System.Data.Common.DbConnection dbConn = dc.VsConnInst.DbConnectionInst;
					if (dbConn.State == System.Data.ConnectionState.Closed)
						dbConn.Open();
					int major = 0, minor = 0;
					IBM.Data.Tools.Utilities.Common.UIUtilities.getDBMajorMinorVersion(dbConn.ServerVersion, out major, out minor);

					if (String.Compare(dc.VsConnInst.DataConn.DbPlatformName, "OS390", true) == 0)
					{
						if(!Tools.Provider.Common.VSProviderFactory.isZOSFeatureSupported((IBM.Data.DB2.DB2Connection)dbConn, Tools.Provider.Common.ProviderFeature.SPPARAM_TIMESTAMPPRECISION.ToString().ToUpperInvariant()))
						{
							return false;
						}
						else
						{
							return true;
						}
					}
					else if (String.Compare(dc.VsConnInst.DataConn.DbPlatformName, "UW", true) == 0)
					{
						// Example: 9.7 or 10.1 returns true, and 9.5 returns false.
						if (major > 9 || (major == 9 && minor >= 7))
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					else if (String.Compare(dc.VsConnInst.DataConn.DbPlatformName, "AS400", true) == 0)
					{
						if (major >= 7 && minor >= 2)
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					else
					{					
						return false;
					}
				}
			}
			else
			{
				// With no live connection, the platform and version are read from the saved
				// connection XML.
				String conn_platform = XmlUtil.getXmlAttribute(this.DataConnectionXML, "DBPLATFORMNAME");

				if (String.Compare(conn_platform, "IDS/UNIX64",true) == 0 ||
					String.Compare(conn_platform, "Informix",true) == 0 ||
					String.Compare(conn_platform, "IDS",true) == 0)
				{
					return false;
				}
				else
				{
					int major = 0, minor = 0;
					String conn_version = XmlUtil.getXmlAttribute(this.DataConnectionXML, "DBCONNNAME");
					String[] version_bits = conn_version.Split('.');
					// Only the last two characters of the first dot-separated part are used as the
					// major version. For example, a first part ending in "10" gives a major
					// version of 10. A first part shorter than two characters throws here.
					version_bits[0] = version_bits[0].Substring(version_bits[0].Length -2);
					if (version_bits.Length > 0)
						Int32.TryParse(version_bits[0], out major);
					if (version_bits.Length > 1)
						Int32.TryParse(version_bits[1], out minor);

					if (String.Compare(conn_platform, "OS390", true) == 0)
					{
						// Even without a live connection, the OS390 check still goes through dc,
						// so it needs dc to be set.
						if(!Tools.Provider.Common.VSProviderFactory.isZOSFeatureSupported(this.dc.VsConnInst.DbConnectionInst as IBM.Data.DB2.DB2Connection, Tools.Provider.Common.ProviderFeature.SPPARAM_TIMESTAMPPRECISION.ToString().ToUpperInvariant()))
						{
							return false;
						}
						else
						{
							return true;
						}
					}
					else if (String.Compare(conn_platform, "UW", true) == 0)
					{
						if (major > 9 || (major == 9 && minor >= 7))
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
        }

		/// <summary>
		/// Sends the data type rules to the procedure or the function variant. An unknown objType
		/// returns true and changes nothing.
		/// </summary>
		public override bool EnableDisableFields(string dtype, out bool cancelEdit)
		{
			bool     success = true;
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
			catch (Exception ex)
			{
				success = false;
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(337, 1, ex.StackTrace); 
			}

			return success;
		}

		/// <summary>
		/// Sets which return-type properties are read-only for the given data type and data type
		/// style, after adjusting length, precision and scale for that type. Each flag here is the
		/// value assigned to ReadOnly, so true means locked.
		/// </summary>
		public bool EnableDisableFields_Proc(string dtype, out bool cancelEdit)
		{
			bool     success = true;
			cancelEdit = false;
			try
			{
				// Based on the datatype, what fields need to be enabled & disabled
				// Set the default values
				bool startIndChg = true;    // Start index
				bool timeQueChg = true;		// Time Qualifier
				bool storChg = true;		// Storage
				bool resChg = true;			// Reserve

				// Getting refs enabled on output parameters
				bool lenChg = true;			// enable length to modify for SQL and Reference DT style
				bool precChg = true;		// enable precision to modify for SQL and Reference DT style
				bool scalChg = true;		// enable scale to modify for SQL and Reference DT style
				bool defValChange = false;   // Default Value
				bool refsTypeChg = true;     // Refs Type
				bool refsDftNullChg = true;  // Refs Default Nullable

				// The property object is read as a UDF return type. When the current object is not
				// one, the method returns false before changing anything.
				IBM.Data.Tools.Property.UDFReturnTypeProperties rtnType = ColProperties.ColumnProperty.PropertyClass as IBM.Data.Tools.Property.UDFReturnTypeProperties;
				if (rtnType == null)
				{
					return false;
				}
				IBM.Data.Tools.Property.UIPropertyClass rtnProps = rtnType;

				// Getting refs enabled on output parameters
				if (String.Compare(rtnType.DataTypeStyle, Tools.Utilities.Common.CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"),true) == 0) 
				{
					lenChg = false;
					precChg = false;
					scalChg = false;

					startIndChg = false;
					timeQueChg = false;
					storChg = false;
					resChg = false;
					defValChange = false;
					refsTypeChg = true; // should stay disabled
					refsDftNullChg = true;

				}
				else if (String.Compare(rtnType.DataTypeStyle, Tools.Utilities.Common.CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
				{
					refsTypeChg = false;
					refsDftNullChg = false;

					lenChg = true;
					precChg = true;
					scalChg = true;

					startIndChg = true;
					timeQueChg = true;
					storChg = true;
					resChg = true;
					defValChange = true;
				}

				// Now disable the grid cells for the input parameter
				int       scale = rtnType.Scale;
				int       prec = rtnType.Precision;
				int       len = rtnType.Length; 
				string	  units = rtnType.Units;
				// Set the Scale value accordingly if datatype need it
				if (!AreDataTypesEqual(rtnType.DataType, dtype))
				{
					rtnType.DataType = dtype;
					ProperlySetDtypeAttributes(rtnType, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, rtnType.ContainedObject.ActionFlag);

					rtnType.Scale = scale;
					rtnType.Length = len;
					rtnType.Precision = prec;
					rtnType.Units = units;
				}
				else
				{
					// keep the existing attributes when the datatype is unchanged
					ProperlySetDtypeAttributes_DoNotSetDefaults(rtnType, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, rtnType.ContainedObject.ActionFlag);
				}

				// For precision-based types, Length is kept equal to Precision because the grid's
				// Size column shows Length.
				if (dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL) || 
					dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC))
				{
					// Need to set the precision to the length value for datatypes that needed precision set
					rtnType.Precision = prec;
					rtnType.Length = rtnType.Precision;
				}
				else if (dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT) ||
					dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT))
				{
					// Need to set the precision to the length value for datatypes that needed precision set
					rtnType.Precision = prec;
					rtnType.Length = rtnType.Precision;
				}

				// The type-specific rules below come after the style rules and can only unlock
				// fields, which they do by setting false.
				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_NVARCHAR, true) == 0)
				{
					resChg = false;
				}

				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_DATETIME, true) == 0 ||
					String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_INTERVAL, true) == 0)
				{
					timeQueChg = false;
				}

				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_SERIAL, true) == 0 ||
					String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_SERIAL8, true) == 0)
				{
					startIndChg = false;
					defValChange = true;
				}

				//* Informix Related TEXT/BYTE Datatypes */
				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_TEXT, true) == 0 ||
					String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_BYTE, true) == 0)
				{
					storChg = false;
				}


				// This is the right place where we enable or disable properties, because we have modified the property values, and we have finished enabling
				// more properties value modifications of Precision/Length/Scale based on ActionFlag
				if (rtnProps.PropertyCommands.Contains("StartIndex"))
					rtnProps.PropertyCommands["StartIndex"].ReadOnly = startIndChg;

				if (rtnProps.PropertyCommands.Contains("TimeQualifier"))
					rtnProps.PropertyCommands["TimeQualifier"].ReadOnly = timeQueChg;

				if (rtnProps.PropertyCommands.Contains("Storage"))
					rtnProps.PropertyCommands["Storage"].ReadOnly = storChg;

				if (rtnProps.PropertyCommands.Contains("Reserve"))
					rtnProps.PropertyCommands["Reserve"].ReadOnly = resChg;

				// Getting refs enabled on output parameters
				if (rtnProps.PropertyCommands.Contains("Length"))
					rtnProps.PropertyCommands["Length"].ReadOnly = lenChg;
				if (rtnProps.PropertyCommands.Contains("Precision"))
					rtnProps.PropertyCommands["Precision"].ReadOnly = precChg;
				if (rtnProps.PropertyCommands.Contains("Scale"))
					rtnProps.PropertyCommands["Scale"].ReadOnly = scalChg;
				if (rtnProps.PropertyCommands.Contains("DefaultValue"))
					rtnProps.PropertyCommands["DefaultValue"].ReadOnly = defValChange;

				if (rtnProps.PropertyCommands.Contains("References_Type"))
					rtnProps.PropertyCommands["References_Type"].ReadOnly = refsTypeChg;
				if (rtnProps.PropertyCommands.Contains("References_DefaultNull"))
					rtnProps.PropertyCommands["References_DefaultNull"].ReadOnly = refsDftNullChg;

				// Execute any of the delegates because modifications were done to various properties
				if (ModifySignatureEvent != null)
					ModifySignatureEvent(rtnType.ContainedObject, EventArgs.Empty);

				// Refreshes the property widget so the new values and ReadOnly states show.
				ColProperties.ColumnProperty.RefreshProperty();
			}
			catch (Exception ex)
			{
				success = false;
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(336, 1, ex.StackTrace);
			}
			return success;
		}

		/// <summary>
		/// Function variant of the field rules. Here the data type itself can be locked, and the
		/// reference style takes its data type from References_Type.
		/// </summary>
		public bool EnableDisableFields_Func(string dtype, out bool cancelEdit)
		{
			bool     success = true;
			cancelEdit = false;
			try
			{
				// Based on the datatype, what fields need to be enabled & disabled
				// Set the default values
				bool startIndChg = true;    // Start index
				bool timeQueChg = true;		// Time Qualifier
				bool storChg = true;		// Storage
				bool resChg = true;			// Reserve

				// Getting refs enabled on output parameters
				bool dtypeChg = true;		// datatype
				bool lenChg = true;			// enable length to modify for SQL and Reference DT style
				bool refsTypeChg = true;     // Refs Type
				bool refsDftNullChg = true;  // Refs Default Nullable

				IBM.Data.Tools.Property.UDFReturnTypeProperties rtnType = ColProperties.ColumnProperty.PropertyClass as IBM.Data.Tools.Property.UDFReturnTypeProperties;
				if (rtnType == null)
				{
					return false;
				}
				IBM.Data.Tools.Property.UIPropertyClass rtnProps = rtnType;

				// Getting refs enabled on output parameters
				if (String.Compare(rtnType.DataTypeStyle, Tools.Utilities.Common.CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_SQL"), true) == 0) 
				{
					dtypeChg = false;
					lenChg = false;

					resChg = true;
					startIndChg = true;
					timeQueChg = true;
					storChg = true;
					refsTypeChg = true; // should stay disabled
					refsDftNullChg = true;
				
					// if grid-cell style were remembered in the formatted area
					((C1FlexGridBase)gridColumns.Grid).SetCellStyle(gridCurIndex, DATATYPE_COLNUM, m_StyleWhite);
				}
				else if (String.Compare(rtnType.DataTypeStyle, Tools.Utilities.Common.CNLS.loadString("IDS_PARAM_SPECIFY_DTYPE_REF"), true) == 0)
				{
					refsTypeChg = false;
					refsDftNullChg = false;

					lenChg = true;

					startIndChg = true;
					timeQueChg = true;
					storChg = false;
					resChg = true;

					// The reference style replaces the data type with References_Type in the
					// object, the local dtype and the grid cell. Size is cleared to 0, and both
					// cells are frozen because they cannot be edited in this style.
					dtype = rtnType.DataType = rtnType.References_Type;
					gridColumns.DataSource.Rows[gridCurIndex-1][DATATYPE_COLNUM-1] = rtnType.References_Type;
					gridColumns.DataSource.Rows[gridCurIndex-1][SIZE_COLNUM-1] = 0;

					// remember the grid-cell style in this function's formatted area
					((C1FlexGridBase)gridColumns.Grid).SetCellStyle(gridCurIndex, DATATYPE_COLNUM, m_StyleFrozen);
					((C1FlexGridBase)gridColumns.Grid).SetCellStyle(gridCurIndex, SIZE_COLNUM, m_StyleFrozen);
				}
				else 
				{
					// Neither SQL nor reference style: the data type and length stay editable.
					dtypeChg = false;
					lenChg = false;
				}

				// Now disable the grid cells for the input parameter
				int       scale = rtnType.Scale;
				int       prec = rtnType.Precision;
				int       len = rtnType.Length; 
				string	  units = rtnType.Units;
				// Set the Scale value accordingly if datatype need it
				if (!AreDataTypesEqual(rtnType.DataType, dtype))
				{
					rtnType.DataType = dtype;
					ProperlySetDtypeAttributes(rtnType, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, rtnType.ContainedObject.ActionFlag);

					rtnType.Scale = scale;
					rtnType.Length = len;
					rtnType.Precision = prec;
					rtnType.Units = units;
				}
				// preserve the reference datatype
				ProperlySetDtypeAttributes_DoNotSetDefaults(rtnType, out cancelEdit, dtype, ref len, ref prec, ref scale, ref units, SIZE_COLNUM, rtnType.ContainedObject.ActionFlag);

				if (dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECIMAL) || 
					dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_NUMERIC))
				{
					// Need to set the precision to the length value for datatypes that needed precision set
					rtnType.Precision = prec;
					rtnType.Length = rtnType.Precision;
				}
				else if (dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_FLOAT) ||
					dtype.Equals(Tools.DataType.Common.VSDataType.SQL_TYPE_DECFLOAT))
				{
					// Need to set the precision to the length value for datatypes that needed precision set
					rtnType.Precision = prec;
					rtnType.Length = rtnType.Precision;
				}

				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_NVARCHAR, true) == 0)
				{
					resChg = false;
				}

				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_DATETIME, true) == 0 ||
					String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_INTERVAL, true) == 0)
				{
					timeQueChg = false;
				}

				if (String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_SERIAL, true) == 0 ||
					String.Compare(dtype, Tools.DataType.Common.VSDataType.SQL_TYPE_SERIAL8, true) == 0)
				{
					startIndChg = false;
				}


				// This is the right place where we enable or disable properties, because we have modified the property values, and we have finished enabling
				// more properties value modifications of Precision/Length/Scale based on ActionFlag
				if (rtnProps.PropertyCommands.Contains("StartIndex"))
					rtnProps.PropertyCommands["StartIndex"].ReadOnly = startIndChg;

				if (rtnProps.PropertyCommands.Contains("TimeQualifier"))
					rtnProps.PropertyCommands["TimeQualifier"].ReadOnly = timeQueChg;

				if (rtnProps.PropertyCommands.Contains("Storage"))
					rtnProps.PropertyCommands["Storage"].ReadOnly = storChg;

				if (rtnProps.PropertyCommands.Contains("Reserve"))
					rtnProps.PropertyCommands["Reserve"].ReadOnly = resChg;

				// Getting refs enabled on output parameters
				if (rtnProps.PropertyCommands.Contains("DataType"))
					rtnProps.PropertyCommands["DataType"].ReadOnly = dtypeChg;
				if (rtnProps.PropertyCommands.Contains("Length"))
					rtnProps.PropertyCommands["Length"].ReadOnly = lenChg;

				if (rtnProps.PropertyCommands.Contains("References_Type"))
					rtnProps.PropertyCommands["References_Type"].ReadOnly = refsTypeChg;
				if (rtnProps.PropertyCommands.Contains("References_DefaultNull"))
					rtnProps.PropertyCommands["References_DefaultNull"].ReadOnly = refsDftNullChg;

				// Execute any of the delegates because modifications were done to various properties
				if (ModifySignatureEvent != null)
					ModifySignatureEvent(rtnType.ContainedObject, EventArgs.Empty);

				ColProperties.ColumnProperty.RefreshProperty();
			}
			catch (Exception ex)
			{
				success = false;
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(335, 1, ex.StackTrace);
			}
			return success;
		}

		/// <summary>
		/// Adds one return-type row for each imported column. Names are made unique against the
		/// grid, and each data type is copied from a clone, so the imported column is not changed.
		/// Listeners are notified once after the loop, using the last row added.
		/// </summary>
		public void PopulateTheSPParamListWithImportedCols(ArrayList list)
		{
			try
			{
				Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
				Tools.Utilities.Common.VsaiDB2Trace.FncEntry(334);

				IBMVSDesignerView designerView = UIManager.UIManager as IBMVSDesignerView;
				IBM.Data.Tools.BravoZa.Function func = designerView.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.Function;
				
				IBM.Data.Tools.Property.UDFReturnTypeProperties objSpRtnType;
				IBMVSDesignerView view;
				IBM.Data.Tools.BravoZa.StoredProcedure sp;

				if (objType.Equals("SP"))
				{
					objSpRtnType = null;
					
					foreach (IBM.Data.Tools.db2vcmui.gui.DataMapColumnObject dmco in list)
					{
						view=UIManager.UIManager as IBMVSDesignerView;
						sp=view.ParentDesigner.InputObject as IBM.Data.Tools.BravoZa.StoredProcedure;
						objSpRtnType = sp.CreateUIRtnTypePropertyInst() as IBM.Data.Tools.Property.UDFReturnTypeProperties;

						// Set the user data in the parameter with the rtn type object.
						//Populate this Column with the values...
						objSpRtnType.Name = checkForDuplicateAndGetColumnName(dmco.SourceName);
						CopyOldDataTypeAttributesToVSDataType(dmco.DType.Clone(), ((IBM.Data.Tools.BravoZa.Parameter)objSpRtnType.ContainedObject).Dtype);

						// AddGridRow applies the scalar single-row limit, so in scalar mode only
						// the first imported column is kept when the grid is empty.
						AddGridRow(objSpRtnType);
					}

					// An empty list creates nothing, so no event is raised.
					if (objSpRtnType != null && ModifySignatureEvent != null)
						ModifySignatureEvent(objSpRtnType, EventArgs.Empty);
				}
				else if (objType.Equals("FN"))
				{
					objSpRtnType = null;
					
					foreach (IBM.Data.Tools.db2vcmui.gui.DataMapColumnObject dmco in list)
					{
						if (outputType.Equals("Scalar"))
						{
							objSpRtnType = func.CreateUIScalarRtnTypePropertyInst() as IBM.Data.Tools.Property.UDFReturnTypeProperties;
						}
						else
						{
							objSpRtnType = func.CreateUITableRtnTypePropertyInst() as IBM.Data.Tools.Property.UDFReturnTypeProperties;
						}
						// Set the user data in the parameter with the rtn type object.
						//Populate this Column with the values...
						objSpRtnType.Name = checkForDuplicateAndGetColumnName(dmco.SourceName);
						CopyOldDataTypeAttributesToVSDataType(dmco.DType.Clone(), ((IBM.Data.Tools.BravoZa.Parameter)objSpRtnType.ContainedObject).Dtype);

						AddGridRow(objSpRtnType);
					}

					if (objSpRtnType != null && ModifySignatureEvent != null)
						ModifySignatureEvent(objSpRtnType, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(334, 1, ex.StackTrace); 
			}

			Tools.Utilities.Common.VSTrace.ExitIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);

		}

		/// <summary>
		/// Removes the grid row at index without checking its action flag, then selects a
		/// neighbouring row. Index 0 is the header row and is ignored.
		/// </summary>
		public void RemoveGridRow(int index)
		{
			try
			{
				Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
				Tools.Utilities.Common.VsaiDB2Trace.FncEntry(333);
				
				if (index > 0)
				{
					// Rows without a return-type object are left in place.
					IBM.Data.Tools.Property.UDFReturnTypeProperties udfRtnType = (IBM.Data.Tools.Property.UDFReturnTypeProperties)gridColumns.UserData(index);
					if (udfRtnType == null)
						return;

					// Remove the row from the grid.
					gridColumns.RemoveRow(index);


					// After the removal the grid's own selection is used. When it falls back to
					// the header, both indexes point at row 1 so that later lookups stay in range.
					if (gridColumns.Row > 0)
					{
						this.gridCurIndex = gridColumns.Row;
						this.gridPrevIndex = this.gridCurIndex;
					}
					else
					{
						this.gridCurIndex = 1;
						this.gridPrevIndex = 1;
					}

					// With no data rows left, the property widget is unbound so it does not go on
					// showing the removed object.
					if (gridColumns.Rows <= DEFAULT_NUM_ROWS)
					{
						ColProperties.ColumnProperty.PropertyClass = null;
					}
					else
					{
						ColProperties.ColumnProperty.PropertyClass = gridColumns.UserData(this.gridCurIndex);
					}
                  
					ColProperties.ColumnProperty.RefreshProperty();
				}
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(333, 1, ex.StackTrace);
			}

			Tools.Utilities.Common.VSTrace.ExitIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);

		}

		/// <summary>
		/// This method will take care of removing a row from the date
		/// grid based on the event passed and also clearing and refreshing
		/// the user data the widget is holding for property controls.
		/// </summary>
		/// <param name="index">The index of the user data to be deleted.</param>
		/// <param name="e">The EvenArgs event that we are receiving.</param>
		public override void RemoveGridRow(int index, object sender, EventArgs e)
		{
			try
			{
				Tools.Utilities.Common.VSTrace.EnterIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);
				Tools.Utilities.Common.VsaiDB2Trace.FncEntry(333); 
				
				if (index > 0)
				{
							if (objType.Equals("SP"))
							{
								Tools.Property.SPParamProperties spRtnType = (Tools.Property.SPParamProperties)gridColumns.UserData(index);
								
								if (spRtnType == null)
									return;
								
								// Action flags are stored as the enum's integer value in string
								// form, so comparisons go through the int value converted to a
								// string.
								if (String.Compare(((Tools.BravoZa.Parameter)spRtnType.ContainedObject).ActionFlag, Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
								{
									gridColumns.RemoveRow(index);
									
									if (gridColumns.Row > 0)
									{
										this.gridCurIndex = gridColumns.Row;
										this.gridPrevIndex = this.gridCurIndex;
									}
									else
									{
										this.gridCurIndex = 1;
										this.gridPrevIndex = 1;
									}
									
									if (gridColumns.Rows <= DEFAULT_NUM_ROWS)
									{
										ColProperties.ColumnProperty.PropertyClass = null;
									}
									else
									{
										ColProperties.ColumnProperty.PropertyClass = gridColumns.UserData(this.gridCurIndex);
									}
									
									ColProperties.ColumnProperty.RefreshProperty();
								}
								else if (((Tools.BravoZa.Parameter)spRtnType.ContainedObject).ActionFlag == Tools.BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString())
								{
									((Tools.BravoZa.Parameter)spRtnType.ContainedObject).ActionFlag = Tools.BravoZa.ServerCore.ACTION_FLAG.DROP.ToString();
								}				
								
							}
							else if (objType.Equals("FN"))
							{
								Tools.Property.UDFReturnTypeProperties udfRtnType = (Tools.Property.UDFReturnTypeProperties)gridColumns.UserData(index);

								if (udfRtnType == null)
									return;

								if (String.Compare(((Tools.BravoZa.Parameter)udfRtnType.ContainedObject).ActionFlag, Tools.BravoZa.ServerCore.ACTION_FLAG.CREATE.ToString(), false) == 0)
								{
									gridColumns.RemoveRow(index);
									
									if (gridColumns.Row > 0)
									{
										this.gridCurIndex = gridColumns.Row;
										this.gridPrevIndex = this.gridCurIndex;
									}
									else
									{
										this.gridCurIndex = 1;
										this.gridPrevIndex = 1;
									}
									
									if (gridColumns.Rows <= DEFAULT_NUM_ROWS)
									{
										ColProperties.ColumnProperty.PropertyClass = null;
									}
									else
									{
										ColProperties.ColumnProperty.PropertyClass = gridColumns.UserData(this.gridCurIndex);
									}
									
									ColProperties.ColumnProperty.RefreshProperty();
								}
								else if (((Tools.BravoZa.Parameter)udfRtnType.ContainedObject).ActionFlag == Tools.BravoZa.ServerCore.ACTION_FLAG.ALTER.ToString())
								{
									((Tools.BravoZa.Parameter)udfRtnType.ContainedObject).ActionFlag = Tools.BravoZa.ServerCore.ACTION_FLAG.DROP.ToString();
								}
							}

				// After a removal in scalar mode, Add and Import are turned back on, even when the
				// row was kept and only marked DEL.
				if (outputType.Equals("Scalar"))
				{
					enableBtns();
				}

				}
			}
			catch (Exception ex)
			{
				Tools.Utilities.Common.VSTrace.WriteLineIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceError, ex.StackTrace);
				Tools.Utilities.Common.VsaiDB2Trace.FncData(333, 2, ex.StackTrace);
			}

			Tools.Utilities.Common.VSTrace.ExitIf(Tools.Utilities.Common.VSTrace.GetTraceSwitch(Tools.Utilities.Common.VSComponent.FunctionDesigner).TraceInfo);

		}

		/// <summary>
		/// This method sets up all controls in the widget
		/// for use by the screen reader. 
		/// </summary>
		public override void Accesselize()
		{
			base.Accesselize();
		}
		/// <summary>
		/// This method sets the localized accessible names and
		/// descriptions of the buttons in the widget.
		/// </summary>
		public override void NLSize()
		{
			// Each button gets a localized screen-reader name and description.
			String label = "";

			label = Tools.Utilities.Common.CNLS.loadString("SPPARAM_ADD");
			btnAdd.AccessibleName = label;
			btnAdd.AccessibleDescription = label;

			label = "";
			label = Tools.Utilities.Common.CNLS.loadString("SPPARAM_DELETE");
			btnRemove.AccessibleName = label;
			btnRemove.AccessibleDescription = label;

			label = "";
			label = Tools.Utilities.Common.CNLS.loadString("SPPARAM_MOVE_UP");
			btnUp.AccessibleName = label;
			btnUp.AccessibleDescription = label;

			label = "";
			label = Tools.Utilities.Common.CNLS.loadString("SPPARAM_MOVE_DOWN");
			btnDown.AccessibleName = label;
			btnDown.AccessibleDescription = label;

			label = "";
			label = Tools.Utilities.Common.CNLS.loadString("SPPARAM_WGT_IMPORT");
			btnImport.AccessibleName = label;
			btnImport.AccessibleDescription = label;

			label = "";
			label = Tools.Utilities.Common.CNLS.loadString("UDFRTNTYPE_DISC");
			btnDiscoverReturnedTypes.AccessibleName = label;
			btnDiscoverReturnedTypes.AccessibleDescription = label;

		}
		/// <summary>
		/// This method sets up the data types for the designer view and
		/// updates the list of data types for the connected platform.
		/// </summary>
		protected override void PostInitialize()
		{
			// The data type list is set up for the designer view first and only then trimmed for
			// the server, because updateListOfParameterDataTypes needs the list to be filled.
			if (UIManager != null)
			{
				IBMVSDesignerView       view=UIManager.UIManager as IBMVSDesignerView;
				SetUpForDtypes(view);
				// Get the list of Data Types and set them up
				// as needed for the specific DB2 platform.
				updateListOfParameterDataTypes();
			}
		}

		/// <summary>
		/// Records the output type and, once the table exists, clears every row and rebuilds the
		/// columns for that type. "NA" only records the value.
		/// </summary>
		public void setOutputType(String type)
		{
			outputType=type;

			if (outputType.Equals("NA"))
			{
				return;
			}

			if (dt != null)
			{
			  int noOfRows = dt.Rows.Count;
			  // Index 1 is always removed because each removal moves the following rows up. Rows
			  // marked DEL are not taken out of the grid and remain, even after the columns are
			  // cleared.
			  for (int i = 1; i <= noOfRows; i++) 
			  {
                        RemoveGridRow(1, null, new EventArgs());
			  }
			  
			  // Columns are cleared before the layout is rebuilt, because hideNameCol and
			  // showNameCol add columns without checking for existing ones.
			  dt.Columns.Clear();
			  //Make the Add and import possible
				    enableBtns();

				if (outputType.Equals("Scalar"))
				{
				    hideNameCol();
				}
				else
				{
				    showNameCol();
				}
			}
		}

		/// <summary>
		/// Scalar layout: data type in column 1 and size in column 2. NAME_COLNUM keeps its old
		/// value, so code that uses it on this layout points at the data type column.
		/// </summary>
		public void hideNameCol()
		{
			SIZE_COLNUM = 2;
			DATATYPE_COLNUM = 1;
			dt.Columns.Add(dataTypeStr, typeof(string));
			dt.Columns.Add(sizeStr, typeof(int));
			dt.Columns[dataTypeStr].ExtendedProperties.Add("ComboEdit", m_dataTypeList);
			dt.Columns[dataTypeStr].ReadOnly = false;
		}

		/// <summary>
		/// Table layout: name in column 1, data type in column 2 and size in column 3, matching the
		/// order the columns are added.
		/// </summary>
		public void showNameCol()
		{
			SIZE_COLNUM = 3;
			DATATYPE_COLNUM = 2;
			NAME_COLNUM = 1;
			dt.Columns.Add(colNameStr);
			dt.Columns.Add(dataTypeStr, typeof(string));
			dt.Columns.Add(sizeStr, typeof(int));
			dt.Columns[dataTypeStr].ExtendedProperties.Add("ComboEdit", m_dataTypeList);
			dt.Columns[dataTypeStr].ReadOnly = false;
		}

		/// <summary>
		/// Used while a scalar return value already has its single row.
		/// </summary>
		public void disableBtns()
		{
			btnAdd.Enabled = false;
			btnImport.Enabled = false;
		}

		public void enableBtns()
		{
			btnAdd.Enabled = true;
			btnImport.Enabled = true;
		}

		/// <summary>
		/// Shows or hides the button that discovers the returned columns from the function body.
		/// </summary>
		public void ShowDiscoverReturnedTypes(bool val)
		{
			btnDiscoverReturnedTypes.Visible = val;
		}

		/// <summary>
		/// Define the event delegate that will be used to signal
		/// changes that have been made to the parameters.
		/// </summary>
		public delegate void ReturnTypeGridWidgetEventHandler(object sender, EventArgs args);
	}
}
