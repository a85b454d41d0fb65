/*
 * A modal Windows Forms dialog that lets the user view and edit the elements of an array-typed
 * DB2Parameter as rows of a two-column grid (1-based index, value) and write them back into the
 * parameter. The constructor copies the parameter's current array into a DataTable bound to a
 * GridControlWidget, and each edit is re-checked against the parameter's DB2Type, with an "X"
 * marked on any row that does not parse and OK disabled until all rows do. Rows can be added up to
 * the parameter's ArrayLength, removed, reordered, or imported from and exported to XML, comma- or
 * pipe-delimited files. On OK the grid text is converted into a typed array that replaces
 * param.Value, and the caller reads the public btnOk_Click() or btnCancel_Click() flag afterwards.
 */
using System;
using System.ComponentModel;
using System.Collections ;
using System.Drawing ;
using System.Data ;
using System.Text ;
using System.Windows.Forms ;
using System.IO ;

using System.Xml;

using IBM.Data.Tools.Utilities;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using IBM.Data.Tools.Widgets;
using IBM.Data.Tools.db2vcmui.nongui.utilities;
using System.Reflection;

namespace IBM.Data.Tools.db2vcmui.gui.ArraySupport
{
	/// <summary>
	/// Dialog for specifying the values of an array type parameter.
	/// </summary>
	[Obfuscation( Feature="renaming", Exclude=true, ApplyToMembers=true )]
    public class ArrayValues : System.Windows.Forms.Form
	{
		/// <summary>
		/// Builds the dialog for one parameter; the parameter's Value is read here to fill the grid
		/// and is replaced only when the user clicks OK. Any exception during setup is swallowed,
		/// so a failure leaves a partly built form rather than throwing to the caller.
		/// </summary>
		public ArrayValues(DB2Parameter par )
		{
            try
            {
                // Must be stored before InitializeNLS, which reads the parameter's type and name
                // for the top label.
                param = par;                
                // Required for Windows Form Designer support
                InitializeComponent();
                // Must run before DefineGridColumnsForArrayTypes, because the localized strings
                // loaded into sIndex and sValue become the DataTable's column names; otherwise
                // both columns would be named from empty strings.
                InitializeNLS();

                // Creates dt with its columns, then InitializeArrayTable fills it; both must
                // complete before the table is bound as the grid's data source.
                DefineGridColumnsForArrayTypes();
                InitializeArrayTable();
                ((C1.Win.C1FlexGrid.C1FlexGridBase)this.inputValueGrid.Grid).SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;

                // From here the grid and dt share rows, so grid operations such as RemoveRow and
                // MoveRow act on the same data that initInputParamValues later reads back through
                // GetValue.
                inputValueGrid.DataSource = dt;

                #region Define attribut of GridControlWidget

                // The record-indicator column is grid column 0, which validateInputValues uses to
                // show an "X" on rows that fail to parse.
                inputValueGrid.RecordIndicator = true;
                // Sorting is turned off so grid row order stays equal to array order; resetIndexes
                // and the GetValue(2, i + 1) reads in validation and on OK depend on that position
                // mapping.
                inputValueGrid.AllowSorting = false;
                #endregion

                // The file dialogs are created once and reused, so ImportData and ExportData keep
                // the last chosen filter index and file name between clicks.
                openFileDialog1 = new OpenFileDialog();
                saveFileDialog1 = new SaveFileDialog();

                // Validation on column changes runs only while doValidation is true, and that flag
                // starts false, so rows loaded at construction are not checked until a later edit
                // or operation sets it.
                dt.ColumnChanged += new DataColumnChangeEventHandler(dt_ColumnChanged);

                // Pressing F1 opens the same help topic as the Help button.
                this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ArrayValues_HelpRequested);
            }
            catch
            {
            }
		}

        /// <summary>
        /// Loads the window title, label, button captions, accessibility text and tooltips from the
        /// localized string resource. Errors are swallowed, so a missing resource leaves the
        /// designer's default text in place.
        /// </summary>
        private void InitializeNLS()
        {
            try
            {
                this.Text = CNLS.loadString( "SPPARAM_UDT_ARRAY_VALUES" );
                // The label embeds the parameter's DB2Type in upper case and its parameter name,
                // for example INTEGER and the name of the parameter being edited.
                lblTop.Text = CNLS.loadString("SPPARAM_UDT_ARRAY_ADDVALUE", new string[] { param.DB2Type.ToString().ToUpperInvariant(), param.ParameterName } );
                // These two strings are used both as column headers and as the DataTable column
                // names, so every later dr[sIndex] or dr[sValue] lookup depends on them.
                sIndex = CNLS.loadString("INDEX_LIST_INDEX");
                sValue = CNLS.loadString("INDX_WIZ_VALUE");
                btnOk.Text = CNLS.loadString("OK_BUTTON");
                btnCancel.Text = CNLS.loadString("CANCEL_BUTTON");
                btnRemoveAll.Text = CNLS.loadString("ARRAYVAL_REMOVE_ALL");
                btnHelp.Text = CNLS.loadString( "HELP_BUTTON" );

                // The image-only buttons have no visible caption, so their accessible name,
                // description and tooltip all carry the same localized action text.
                btnAddValue.AccessibleName = CNLS.loadString( "ARRAYVAL_ADD" );
                btnAddValue.AccessibleDescription = CNLS.loadString( "ARRAYVAL_ADD" );
                btnRemoveValue.AccessibleName = CNLS.loadString( "ARRAYVAL_REMOVE" );
                btnRemoveValue.AccessibleDescription = CNLS.loadString( "ARRAYVAL_REMOVE" );
                btnUpValue.AccessibleName = CNLS.loadString( "ARRAYVAL_MOVE_UP" );
                btnUpValue.AccessibleDescription = CNLS.loadString( "ARRAYVAL_MOVE_UP" );
                btnDownValue.AccessibleName = CNLS.loadString( "ARRAYVAL_MOVE_DOWN" );
                btnDownValue.AccessibleDescription = CNLS.loadString( "ARRAYVAL_MOVE_DOWN" );
                btnImportValue.AccessibleName = CNLS.loadString( "ARRAYVAL_IMPORT" );
                btnImportValue.AccessibleDescription = CNLS.loadString( "ARRAYVAL_IMPORT" );
                btnExportValue.AccessibleName = CNLS.loadString( "ARRAYVAL_EXPORT" );
                btnExportValue.AccessibleDescription = CNLS.loadString( "ARRAYVAL_EXPORT" );

                addValueTextTip.SetToolTip(btnAddValue, CNLS.loadString("ARRAYVAL_ADD"));
                removeValueTextTip.SetToolTip(btnRemoveValue, CNLS.loadString("ARRAYVAL_REMOVE"));
                removeAllValueTextTip.SetToolTip(btnRemoveAll, CNLS.loadString("ARRAYVAL_REMOVE_ALL"));
                upValueTextTip.SetToolTip(btnUpValue, CNLS.loadString("ARRAYVAL_MOVE_UP"));
                downValueTextTip.SetToolTip(btnDownValue, CNLS.loadString("ARRAYVAL_MOVE_DOWN"));
                importValueTextTip.SetToolTip(btnImportValue, CNLS.loadString("ARRAYVAL_IMPORT"));
                exportValueTextTip.SetToolTip(btnExportValue, CNLS.loadString("ARRAYVAL_EXPORT"));

                okValueTextTip.SetToolTip(btnOk, CNLS.loadString("OK_BUTTON"));
                cancelValueTextTip.SetToolTip(btnCancel, CNLS.loadString("CANCEL_BUTTON"));
                helpValueTextTip.SetToolTip(btnHelp, CNLS.loadString("HELP_BUTTON"));
            }
            catch
            {
            }
        }
		#region define the Grid for Array types
		/// <summary>
		/// Define columns for displaying array type values.
		/// </summary>
		private void DefineGridColumnsForArrayTypes()
		{
			// A new table is created on each call and replaces any earlier dt.
			dt = new DataTable();
            try
            {
                // The table name gives the data a fixed name when the grid saves it or reads it
                // back.
                dt.TableName = "ArrayValues";

                dt.Columns.Add(new DataColumn(sIndex));
                // The index column cannot be edited directly in the grid; it is renumbered by
                // resetIndexes after rows move or are removed.
                dt.Columns[sIndex].ReadOnly = true;

                dt.Columns.Add(new DataColumn(sValue));
                dt.Columns[sValue].ReadOnly = false;

                dt.ColumnChanged += new DataColumnChangeEventHandler(dt_ColumnChanged);
            }
            catch (Exception e)
            {
                VsaiDB2Trace.FncData( 0x166, 1, e.StackTrace );
            }
		}

		#endregion

		#region Build Datatable
		/// <summary>
		/// Copies the parameter's current array into dt, one row per element with index i + 1 and
		/// the element as the value. Only string, short, int, long, decimal, char, double, DateTime
		/// and DB2TimeStamp arrays are recognized; a null Value or any other type leaves the table
		/// empty. For example, an int[] of {7, 9} produces rows (1, 7) and (2, 9).
		/// </summary>
		private void InitializeArrayTable()
		{
			DataRow dr = null;
			// Exceptions are swallowed, so a failure part way through keeps the rows already
			// added.
			try
			{
				//Initialize the first column
				if( param.Value is string[] )
				{
					string[] arrayValues = (string[])param.Value;
					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							// Indexes are 1-based to match the numbering resetIndexes and
							// btnAddValue_Click produce.
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is short[] )
				{
					short[] arrayValues = (short[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is int[] )
				{
					int[] arrayValues = (int[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is long[] )
				{
					long[] arrayValues = (long[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is decimal[] )
				{
					decimal[] arrayValues = (decimal[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is char[] )
				{
					char[] arrayValues = (char[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is double[] )
				{
					double[] arrayValues = (double[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is DateTime[] )
				{
					DateTime[] arrayValues = (DateTime[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
				else if( param.Value is DB2TimeStamp[] )
				{
					DB2TimeStamp[] arrayValues = (DB2TimeStamp[])param.Value;

					if( arrayValues.Length > 0 )
					{
						for( int i = 0; i < arrayValues.Length; i++ )
						{
							dr = dt.NewRow();
							dr[sIndex] = Convert.ToInt32( i + 1 );
							dr[sValue] = arrayValues[i];
							dt.Rows.Add( dr );
						}
					}
				}
			}
			catch
			{
			}
		}
		#endregion
		#region When "Ok" button is clicked.
		/// <summary>
		/// Sets the OK flag before converting, then closes and disposes the form; the caller can
		/// still read bOk through the public overload because the field stays on the object after
		/// disposal.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			bOk = true;
			// Reaching this point normally means every row passed validateInputValues, since the
			// OK button is disabled otherwise.
			initInputParamValues();
			this.Close();
		    this.Dispose();
		}

	    /// <summary>
	    /// Lets the caller check, after the dialog has closed, whether the user accepted the
	    /// values.
	    /// </summary>
	    public bool btnOk_Click()
	    {
		    return bOk ;
	    }

		/// <summary>
        /// The final action of clicking <<Ok>> button: Set Array Type Value.
        /// </summary>
		private void initInputParamValues()
		{
            if (dt.Rows.Count > 0)
            {
                // All candidate arrays share one length so that element i always corresponds to
                // grid row i + 1.
                short[] hv1 = new short[dt.Rows.Count];
                int[] hv2 = new int[dt.Rows.Count];
                long[] hv3 = new long[dt.Rows.Count];
                decimal[] hv4 = new decimal[dt.Rows.Count];
                string[] hvString = new string[dt.Rows.Count];
                DateTime[] hvDate = new DateTime[dt.Rows.Count];
                double[] hvReal = new double[dt.Rows.Count];
                string targetvalue = null;

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Column 2 is the value column (column 0 is the record indicator and column 1
                    // the index), and grid row i + 1 holds table row i.
                    targetvalue = inputValueGrid.GetValue(2, i + 1);

                    if (targetvalue.Length > 0)
                    {
                        if (param.DB2Type == DB2Type.Integer)
                            hv2[i] = Convert.ToInt32(targetvalue);
                        else if (param.DB2Type == DB2Type.BigInt)
                            hv3[i] = Convert.ToInt64(targetvalue);
                        else if (param.DB2Type == DB2Type.SmallInt)
                            hv1[i] = Convert.ToInt16(targetvalue);
                        else if (param.DB2Type == DB2Type.Decimal)
                            hv4[i] = Convert.ToDecimal(targetvalue);
                        else if (param.DB2Type == DB2Type.Char)
                            hvString[i] = targetvalue;
                        else if (param.DB2Type == DB2Type.VarChar)
                            hvString[i] = targetvalue;
                        else if (param.DB2Type == DB2Type.Date)
                            hvDate[i] = Convert.ToDateTime(targetvalue);
                        else if (param.DB2Type == DB2Type.DecimalFloat)
                            hvReal[i] = Convert.ToDouble(targetvalue);
                        else if (param.DB2Type == DB2Type.Double)
                            hvReal[i] = Convert.ToDouble(targetvalue);
                        else if (param.DB2Type == DB2Type.Float)
                            hvReal[i] = Convert.ToDouble(targetvalue);
                        else if (param.DB2Type == DB2Type.Numeric)
                            hv4[i] = Convert.ToDecimal(targetvalue);
                        else if (param.DB2Type == DB2Type.Real)
                            hvReal[i] = Convert.ToDouble(targetvalue);
                        else if (param.DB2Type == DB2Type.Time)
                            hvDate[i] = Convert.ToDateTime(targetvalue);
                        else if (param.DB2Type == DB2Type.Timestamp)
                            hvDate[i] = Convert.ToDateTime(targetvalue);
                        else if (param.DB2Type == DB2Type.VarGraphic)
                            hvString[i] = targetvalue;
                        else if (param.DB2Type == DB2Type.Graphic)
                            hvString[i] = targetvalue;
                    }
                }
                // The same type-to-array mapping as the loop above: Integer to int[], BigInt to
                // long[], SmallInt to short[], Decimal and Numeric to decimal[], the floating
                // types to double[], Date, Time and Timestamp to DateTime[], and the character and
                // graphic types to string[].
                if (param.DB2Type == DB2Type.Integer)
                    param.Value = hv2;
                else if (param.DB2Type == DB2Type.Decimal)
                    param.Value = hv4;
                else if (param.DB2Type == DB2Type.VarChar)
                    param.Value = hvString;
                else if (param.DB2Type == DB2Type.BigInt)
                    param.Value = hv3;
                else if (param.DB2Type == DB2Type.SmallInt)
                    param.Value = hv1;
                else if (param.DB2Type == DB2Type.Char)
                    param.Value = hvString;
                else if (param.DB2Type == DB2Type.Date)
                    param.Value = hvDate;
                else if (param.DB2Type == DB2Type.DecimalFloat)
                    param.Value = hvReal;
                else if (param.DB2Type == DB2Type.Double)
                    param.Value = hvReal;
                else if (param.DB2Type == DB2Type.Float)
                    param.Value = hvReal;
                else if (param.DB2Type == DB2Type.Numeric)
                    param.Value = hv4;
                else if (param.DB2Type == DB2Type.Real)
                    param.Value = hvReal;
                else if (param.DB2Type == DB2Type.Time)
                    param.Value = hvDate;
                else if (param.DB2Type == DB2Type.Timestamp)
                    param.Value = hvDate;
                else if (param.DB2Type == DB2Type.VarGraphic)
                    param.Value = hvString;
                else if (param.DB2Type == DB2Type.Graphic)
                    param.Value = hvString;
            }
		}
		#endregion

		#region When "Cancel" button is clicked.
		/// <summary>
		/// Sets the cancel flag and closes without touching param.Value; unlike OK, the form is not
		/// disposed here.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			bCanceled = true;
			this.Close();
		}

	    /// <summary>
	    /// Lets the caller check after closing whether the dialog was cancelled.
	    /// </summary>
	    public bool btnCancel_Click()
	    {
		    return bCanceled ;
	    }

		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the query value
		/// </summary>
		public string QueryValue 
		{
			get { return m_QueryValue; }
			set { m_QueryValue = value; }
		}
		#endregion

		#region Array Type operations
		/// <summary>
		/// Add a new value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAddValue_Click(object sender, System.EventArgs e)
		{
			if( param.ArrayLength > dt.Rows.Count )
			{
				// insert value into bound table
				this.doValidation = false;
				DataRow dr = null;
				dr = dt.NewRow();
				dr[sIndex] = Convert.ToInt32( dt.Rows.Count + 1 );

				dr[sValue] = "";
				dt.Rows.Add(dr);
				this.doValidation = true;
			}
			else
			{
                MessageBox.Show(  CNLS.loadString( "ARRAYVAL_LENGTH_WARNING", new string[] { param.ParameterName, Convert.ToString( param.ArrayLength ) } ),
																				CNLS.loadString( "Warning" ),
                                                                                MessageBoxButtons.OK );
			}
		}
		/// <summary>
		/// Remove a value
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemoveValue_Click(object sender, System.EventArgs e)
		{
			if( inputValueGrid.Row > -1 )
			{
				this.doValidation = false;
				this.inputValueGrid.RemoveRow( this.inputValueGrid.Row );
				this.inputValueGrid.Grid.Refresh();
				// resetIndexes writes new index values, so validation stays off until it finishes.
				this.resetIndexes();
				this.doValidation = true;
			}
		}
		/// <summary>
		/// Move current row up
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUpValue_Click(object sender, System.EventArgs e)
		{
			this.doValidation = false;
			this.inputValueGrid.MoveRow( GridControlWidget.MOVE_DIRECTION.Up );
			this.resetIndexes();
			this.doValidation = true;

		}
		/// <summary>
		/// Move current row down
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDownValue_Click(object sender, System.EventArgs e)
		{
			this.doValidation = false;
			this.inputValueGrid.MoveRow( GridControlWidget.MOVE_DIRECTION.Down );
			this.resetIndexes();
			this.doValidation = true;

		}
		/// <summary>
		/// Import data
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnImportValue_Click(object sender, System.EventArgs e)
		{
			ImportData();
		}
		/// <summary>
		/// Export Data
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExportValue_Click(object sender, System.EventArgs e)
		{
			ExportData();
		}
		/// <summary>
		/// Remove all data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRemoveAll_Click(object sender, System.EventArgs e)
		{
			if( dt.Rows.Count > 0 )
			{
				this.doValidation = false;
				int rowCount = dt.Rows.Count;
				for( int i=0; i < rowCount ; i++) 
				{
					this.inputValueGrid.RemoveRow( 1 );
				}

				this.doValidation = true;
			}
		}
		/// <summary>
		/// Validate the current input values after a key is up.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void inputValueGrid_KeyUp(object sender, KeyEventArgs e)
		{
			this.validateInputValues();
		}
		/// <summary>
		/// Validate the input values after a column has be changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dt_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if( this.doValidation )
			{
				this.validateInputValues();
			}
		}
		/// <summary>
		/// Validate the input value: Find out invalid inputs and add "X" as a indicator.
		/// 
		/// </summary>
		private void validateInputValues()
		{
			bool valid = true;
			if( dt.Rows.Count > 0 )
			{
				string targetvalue = null;
				for( int i = 0; i < dt.Rows.Count; i++ )
				{
					targetvalue = inputValueGrid.GetValue(2, i + 1 );
					
					try
					{
						if( targetvalue.Length > 0 )
						{
							if( param.DB2Type == DB2Type.SmallInt )
							{
								Convert.ToInt16( targetvalue );
							}	
							else if( param.DB2Type == DB2Type.Integer )
							{
								Convert.ToInt32( targetvalue );
							}
							else if( param.DB2Type == DB2Type.BigInt )
							{
								Convert.ToInt64( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Decimal )
							{
								Convert.ToDecimal( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Numeric )
							{
								Convert.ToDecimal( targetvalue );
							}
							else if( param.DB2Type == DB2Type.DecimalFloat )
							{
								Convert.ToDouble( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Double )
							{
								Convert.ToDouble( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Float )
							{
								Convert.ToDouble( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Real )
							{
								Convert.ToDouble( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Date )
							{
								Convert.ToDateTime( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Time )
							{
								DateTime.Parse( targetvalue );
							}
							else if( param.DB2Type == DB2Type.Timestamp )
							{
								DateTime.Parse( targetvalue );
							}
						}
						inputValueGrid.SetValue(0, i + 1, "");
					}
					catch
					{
						inputValueGrid.SetValue(0, i + 1, "X");
						valid = false;
					}
				}
			}
			// With no rows, valid stays true and OK is enabled, in which case initInputParamValues
			// leaves the parameter unchanged.
			this.btnOk.Enabled = valid;
		}
		/// <summary>
		/// Reset the indexes of all data.
		/// </summary>
		private void resetIndexes()
		{
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    inputValueGrid.SetValue(1, i + 1, Convert.ToString(i + 1));
                }
                this.inputValueGrid.Grid.Refresh();
            }
		}
		#endregion
		#region Import Data
		/// <summary>
		/// Select a data file to import.
		/// </summary>
		public bool ImportData()
		{
			bool success = true;
			string strOut = string.Empty;
			try 
			{
				openFileDialog1.Filter = CNLS.loadString( "DATA_FILTER_STRING" );

				DialogResult dRes = openFileDialog1.ShowDialog();

				// If they left the dialog box, just exit
				if(dRes.Equals( DialogResult.Cancel ) ) 
				{
					success = false;
					strOut = CNLS.loadString( "MSG_IMPORT_CANCELED" );
					IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput(strOut) ;
					// Cancelling writes a message to the output window and returns before any grid
					// change.
					return ( success );
				}
				if( openFileDialog1.FileName.Trim().Length > 0 )
				{
					//CSV
					if( openFileDialog1.FilterIndex == 2 )
					{
                        char[] delimiter = { ',' };

                        // The delimited path fills the grid's own data table in place; dt is
                        // reassigned from the grid after all branches below.
                        this.populateDelimtedFile(openFileDialog1.FileName.Trim(), delimiter, inputValueGrid.DataSource );

						success = true;
					}
					//ASC
					if( openFileDialog1.FilterIndex == 3)
					{
                        char[] delimiter = { '|' };

                        this.populateDelimtedFile(openFileDialog1.FileName.Trim(), delimiter, inputValueGrid.DataSource);

						success = true;
					}
					//XML
					if( openFileDialog1.FilterIndex == 1 ) 
					{
						try
						{
							XmlDocument tempXml = new XmlDocument();
							// Clearing the resolver stops the loader from fetching external DTDs
							// or entities referenced by the file.
							tempXml.XmlResolver = null;
							tempXml.Load( openFileDialog1.FileName.Trim() );
							if( tempXml.InnerXml.Length == 0 )
							{
								IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput( CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) + "\n\r");
								System.Windows.Forms.MessageBox.Show( CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) + "\n\r", 
																	CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) );
								success = false;
								return ( false );
							}
							// Only after the document has been checked to load and be non-empty
							// does the grid read the file itself.
							inputValueGrid.LoadFromFile( openFileDialog1.FileName.Trim(), GridControlWidget.FILE_FORMAT.XML );
						}
						catch( Exception ex )
						{
							IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput( CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) + "\n\r" + ex.Message );
							System.Windows.Forms.MessageBox.Show( CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) + "\n\r" + ex.Message, 
																	CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) );
							success = false;
						}
					}

					this.inputValueGrid.Refresh();
					this.inputValueGrid.Grid.Refresh();
					// The grid's data table may be a new object after loading, so dt is taken from
					// it again and the change handler is attached to that table so later edits are
					// still validated.
					dt = inputValueGrid.DataSource;
					dt.ColumnChanged += new DataColumnChangeEventHandler(dt_ColumnChanged);
					// Imported values are checked at once, so bad rows show "X" and OK is disabled
					// before the user edits anything.
					this.validateInputValues();
					this.doValidation = true;
				}
			}
			catch( Exception ex ) 
			{
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput( CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) + "\n\r" + ex.Message );
				System.Windows.Forms.MessageBox.Show( CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) + "\n\r" + ex.Message, 
															CNLS.loadString( "DATA_VIEW_ERROR_IMPORT_CAPTION" ) );
				success = false;
			}

			return ( success );
		}
		/// <summary>
		/// Fill the table with the values of a delimited file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="delimitetr"></param>
		/// <param name="dt"></param>
		private void populateDelimtedFile(string fileName, char[] delimitetr, DataTable dt)
		{
			try 
			{
				dt.Rows.Clear();
			}
			catch ( Exception ) 
			{
			}

			// The file is read without a header line, so every line, including the first, becomes
			// a data row.
			ArrayToDataTable(dt, this.FileToArray( fileName ), delimitetr, false );
		}
		/// <summary>
		/// Convert Array to DataTable.
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="arr"></param>
		/// <param name="delimiter"></param>
		/// <param name="headers"></param>
		/// <returns></returns>
		public DataTable ArrayToDataTable( DataTable dt, string[] arr, char[] delimiter, bool headers)
		{
			if (dt == null)
				dt = new DataTable();

			string[] headArray = arr[0].Split( delimiter );
     		int intStart = 0;
			if (headers) 
			{
				intStart = 1;
			}
			else 
			{
				intStart = 0;
			}
			for (int ctr = intStart ; ctr < arr.Length; ctr++)
			{
				if (!(headers== true && ctr ==0))
				{
					string[] dataArray = (arr[ctr]).Split( delimiter); 
					DataRow dr = dt.NewRow();
					for (int j= 0; j < dataArray.Length; j++)
					{
						// Blank or whitespace-only fields become DBNull rather than empty strings.
						if (dataArray[j].Trim() == "")
						{
							dr[j] = System.DBNull.Value;
						}
						else if ( (dataArray[j].IndexOf("<XDS") > 0 ))
						{
							try
							{
								XmlDocument docs = new XmlDocument();
								docs.XmlResolver = null;
								string xmlstring = dataArray[j];
								xmlstring = xmlstring.Replace("\"","");

								docs.LoadXml(xmlstring);
								if ( docs.InnerXml.Length > 0 )
								{
									xmlstring = docs.SelectSingleNode("XDS/@FIL").InnerText;
									FileInfo docfile = new FileInfo(openFileDialog1.FileName);
								    
									string fpath = docfile.DirectoryName;
								    
									xmlstring = fpath + @"\" + xmlstring ;
									docs.Load(xmlstring);
									dr[j] = docs.InnerXml;
									xmlstring = "";
									fpath = "";
									docs = null;
								}
								else
								{
									dr[j] = dataArray[j];
								}
							}
							catch
							{
								dr[j] = dataArray[j];
							}
						}
						else
						{
							dr[j] = dataArray[j];
						}
					}
					dt.Rows.Add(dr);
				}
			}
			return dt;
		}
		/// <summary>
		/// Convert the values of a file to a array.
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		public string[] FileToArray(String filename) 
		{ 
			StreamReader sr = null;
			ArrayList oFile=new ArrayList();
			String[] sOut=null;

			// open the file
			try
			{
				sr=File.OpenText(filename);

				string sLine=sr.ReadLine();  // get the first line

				while(sLine!=null)
				{
					oFile.Add(sLine);
					sLine=sr.ReadLine();
				}
			}
			finally
			{
				if( sr != null )
				{
					sr.Close();
				}
			}

			if(oFile!=null)
			{
				sOut=new string[oFile.Count];
				oFile.CopyTo(sOut);
			}
			return sOut;
		}
		#endregion
		#region Export Data
		/// <summary>
		/// Export Data to a file.
		/// </summary>
		/// <returns></returns>
		public bool ExportData()
		{
			bool success = true;
			bool pathFound = false;
			string strOut = "";
			try 
			{
				saveFileDialog1.Filter = CNLS.loadString( "DATA_FILTER_STRING" );
				saveFileDialog1.AddExtension = true;

				DialogResult dRes = saveFileDialog1.ShowDialog();

				// If they left the dialog box, just exit
				if(dRes.Equals( DialogResult.Cancel ) ) 
				{
					strOut = CNLS.loadString( "MSG_EXPORT_CANCELED" );
					IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput(strOut) ;
					success = false;
					return ( success );
				}
				// CheckPathExists is a setting of the dialog; when it is false the file name is
				// cleared, the path error is reported, and nothing is written.
				pathFound = saveFileDialog1.CheckPathExists;
				if (!pathFound)
				{
					success = false;
					saveFileDialog1.FileName = "";
					IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput( CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_CAPTION" ) + ":" + CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_PATH" ) );
					System.Windows.Forms.MessageBox.Show( CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_PATH" ), 
																CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_CAPTION" ) );
					return ( success );
				}
				if( saveFileDialog1.FileName.Trim().Length > 0 )
				{
					//CSV
					if( saveFileDialog1.FilterIndex == 2 )
					{
						DataTable2CSV(inputValueGrid.DataSource, saveFileDialog1.FileName.Trim(), "," );
						return true;
					}
					//ASC
					if( saveFileDialog1.FilterIndex == 3)
					{
						DataTable2CSV(inputValueGrid.DataSource, saveFileDialog1.FileName.Trim(), "|" );
						return true;
					}
					//XML
					inputValueGrid.SaveToFile( saveFileDialog1.FileName.Trim(), GridControlWidget.FILE_FORMAT.XML );
				}
			}
			catch( Exception ex ) 
			{
				IBM.Data.Tools.GUI.Designers.IBMVSDesigner.WriteOutput( CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_CAPTION" ) + "\n\r" + ex.Message );
				System.Windows.Forms.MessageBox.Show( CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_CAPTION" ) + "\n\r" + ex.Message, 
																CNLS.loadString( "DATA_VIEW_ERROR_EXPORT_CAPTION" ) );
				success = false;
			}
			return ( success );
		}
		/// <summary>
		/// Save the data to a file.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="filename"></param>
		/// <param name="sepChar"></param>
		private void DataTable2CSV(DataTable table, string filename, string sepChar)
		{
			StreamWriter writer = null;
			
			try 
			{
				writer = new StreamWriter(filename);

				string sep = "";
				StringBuilder builder = new StringBuilder();
				int rowCounter = 0;
				foreach (DataRow row in table.Rows) 
				{
					sep = "";
					
					builder = new StringBuilder();
					rowCounter = rowCounter + 1;

					// write all the rows
					foreach (DataColumn col in table.Columns) 
                    {
                        // Only columns tagged with the "xmldatatype" extended property get the XML
                        // handling; other columns are written directly.
                        if (col.ExtendedProperties["xmldatatype"] != null)
                        {
                            try
                            {
                                if (row[col.ColumnName].ToString().Length > 0)
                                {
                                    XmlDocument docs = new XmlDocument();
                                    docs.XmlResolver = null;
                                    docs.LoadXml(row[col.ColumnName].ToString());
                                    if (docs.InnerXml.Length > 0)
                                    {
                                        // Non-empty XML content is moved to a side file named
                                        // after the target file and the 1-based row number, and
                                        // the field holds a quoted reference to it. For example,
                                        // exporting to out.csv with XML in row 2 writes
                                        // out.csv.2.xml beside it and the field "<XDS
                                        // FIL='out.csv.2.xml'/>" in quotes, which ArrayToDataTable
                                        // resolves back on import.
                                        string attrib = "<XDS FIL='";
                                        FileInfo doc2file = new FileInfo(filename);
                                        attrib = attrib + doc2file.Name +
                                                          "." +
                                                          rowCounter.ToString() +
                                                          ".xml'/>";

                                        builder.Append(sep).Append("\"").Append(attrib).Append("\"");

                                        docs.Save(doc2file.FullName +
                                                  "." +
                                                  rowCounter +
                                                  ".xml");
                                    }
                                    else
                                    {
                                        builder.Append(sep).Append(row[col.ColumnName]);
                                    }
                                }
                                else
                                {
                                    builder.Append(sep).Append(row[col.ColumnName]);
                                }
                            }
                            catch
                            {
                                // If the value is not well-formed XML, the raw text is written
                                // instead.
                                builder.Append(sep).Append(row[col.ColumnName]);
                            }
                        }
                        else
                        {
                            builder.Append(sep).Append(row[col.ColumnName]);
                        }
                        // The separator is set only after the first column, so each line starts
                        // directly with its first value.
                        sep = sepChar;
                    }
					
					writer.WriteLine(builder.ToString());
				}
			}
			finally
			{
				if( writer != null )
				{
					writer.Close();
				}
			}
		}
		#endregion
        /// <summary>
        /// Opens the help topic for this dialog by its keyword; the F1 handler below uses the same
        /// keyword.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.specifyarrayvalues");
        }

        private void ArrayValues_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            IBM.Data.Tools.db2vcmui.nongui.utilities.Utilities.HelpDisplayHelpFromKeyword("vs.ibmdb.specifyarrayvalues");
        }

		/// <summary>
		/// Clean up any resources being used.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            try
            {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArrayValues));
                this.pnlMainPanel = new System.Windows.Forms.Panel();
                this.panel1 = new System.Windows.Forms.Panel();
                this.btnExportValue = new System.Windows.Forms.Button();
                this.btnImportValue = new System.Windows.Forms.Button();
                this.btnDownValue = new System.Windows.Forms.Button();
                this.btnUpValue = new System.Windows.Forms.Button();
                this.btnRemoveValue = new System.Windows.Forms.Button();
                this.btnAddValue = new System.Windows.Forms.Button();
                this.pnlButton = new System.Windows.Forms.Panel();
                this.btnHelp = new System.Windows.Forms.Button();
                this.btnCancel = new System.Windows.Forms.Button();
                this.btnRemoveAll = new System.Windows.Forms.Button();
                this.btnOk = new System.Windows.Forms.Button();
                this.pnlGridControlPanel = new System.Windows.Forms.Panel();
                this.inputValueGrid = new IBM.Data.Tools.Widgets.GridControlWidget();
                this.pnlTop = new System.Windows.Forms.Panel();
                this.lblTop = new System.Windows.Forms.Label();
                this.dataTable1 = new System.Data.DataTable();
                this.pnlMainPanel.SuspendLayout();
                this.panel1.SuspendLayout();
                this.pnlButton.SuspendLayout();
                this.pnlGridControlPanel.SuspendLayout();
                this.pnlTop.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
                this.SuspendLayout();
                // 
                // pnlMainPanel
                // 
                this.pnlMainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.pnlMainPanel.Controls.Add(this.panel1);
                this.pnlMainPanel.Controls.Add(this.pnlButton);
                this.pnlMainPanel.Controls.Add(this.pnlGridControlPanel);
                this.pnlMainPanel.Controls.Add(this.pnlTop);
                this.pnlMainPanel.Location = new System.Drawing.Point(2, 2);
                this.pnlMainPanel.Name = "pnlMainPanel";
                this.pnlMainPanel.Size = new System.Drawing.Size(737, 405);
                this.pnlMainPanel.TabIndex = 0;
                // 
                // panel1
                // 
                this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.panel1.Controls.Add(this.btnExportValue);
                this.panel1.Controls.Add(this.btnImportValue);
                this.panel1.Controls.Add(this.btnDownValue);
                this.panel1.Controls.Add(this.btnUpValue);
                this.panel1.Controls.Add(this.btnRemoveValue);
                this.panel1.Controls.Add(this.btnAddValue);
                this.panel1.Location = new System.Drawing.Point(689, 46);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(45, 302);
                this.panel1.TabIndex = 3;
                // 
                // btnExportValue
                // 
                this.btnExportValue.Image = OLEDBColumnMappingWidget.ExportData;
                this.btnExportValue.Location = new System.Drawing.Point(10, 163);
                this.btnExportValue.Name = "btnExportValue";
                this.btnExportValue.Size = new System.Drawing.Size(28, 28);
                this.btnExportValue.TabIndex = 5;
                this.btnExportValue.Text = "button6";
                this.btnExportValue.UseVisualStyleBackColor = true;
                this.btnExportValue.Click += new System.EventHandler(this.btnExportValue_Click);
                // 
                // btnImportValue
                // 
                this.btnImportValue.Image = OLEDBColumnMappingWidget.ImportData;
                this.btnImportValue.Location = new System.Drawing.Point(10, 131);
                this.btnImportValue.Name = "btnImportValue";
                this.btnImportValue.Size = new System.Drawing.Size(28, 28);
                this.btnImportValue.TabIndex = 4;
                this.btnImportValue.UseVisualStyleBackColor = true;
                this.btnImportValue.Click += new System.EventHandler(this.btnImportValue_Click);
                // 
                // btnDownValue
                // 
                this.btnDownValue.Image = OLEDBColumnMappingWidget.DownArrow;
                this.btnDownValue.Location = new System.Drawing.Point(10, 99);
                this.btnDownValue.Name = "btnDownValue";
                this.btnDownValue.Size = new System.Drawing.Size(28, 28);
                this.btnDownValue.TabIndex = 3;
                this.btnDownValue.UseVisualStyleBackColor = true;
                this.btnDownValue.Click += new System.EventHandler(this.btnDownValue_Click);
                // 
                // btnUpValue
                // 
                this.btnUpValue.Image = OLEDBColumnMappingWidget.UpArrow;
                this.btnUpValue.Location = new System.Drawing.Point(10, 67);
                this.btnUpValue.Name = "btnUpValue";
                this.btnUpValue.Size = new System.Drawing.Size(28, 28);
                this.btnUpValue.TabIndex = 2;
                this.btnUpValue.UseVisualStyleBackColor = true;
                this.btnUpValue.Click += new System.EventHandler(this.btnUpValue_Click);
                // 
                // btnRemoveValue
                // 
                this.btnRemoveValue.Image = OLEDBColumnMappingWidget.Minus;
                this.btnRemoveValue.Location = new System.Drawing.Point(10, 35);
                this.btnRemoveValue.Name = "btnRemoveValue";
                this.btnRemoveValue.Size = new System.Drawing.Size(28, 28);
                this.btnRemoveValue.TabIndex = 1;
                this.btnRemoveValue.UseVisualStyleBackColor = true;
                this.btnRemoveValue.Click += new System.EventHandler(this.btnRemoveValue_Click);
                // 
                // btnAddValue
                // 
                this.btnAddValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.btnAddValue.Image = OLEDBColumnMappingWidget.Plus;
                this.btnAddValue.Location = new System.Drawing.Point(10, 3);
                this.btnAddValue.Name = "btnAddValue";
                this.btnAddValue.Size = new System.Drawing.Size(28, 28);
                this.btnAddValue.TabIndex = 0;
                this.btnAddValue.UseVisualStyleBackColor = true;
                this.btnAddValue.Click += new System.EventHandler(this.btnAddValue_Click);
                // 
                // pnlButton
                // 
                this.pnlButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.pnlButton.Controls.Add(this.btnHelp);
                this.pnlButton.Controls.Add(this.btnCancel);
                this.pnlButton.Controls.Add(this.btnRemoveAll);
                this.pnlButton.Controls.Add(this.btnOk);
                this.pnlButton.Location = new System.Drawing.Point(3, 354);
                this.pnlButton.Name = "pnlButton";
                this.pnlButton.Size = new System.Drawing.Size(731, 48);
                this.pnlButton.TabIndex = 2;
                // 
                // btnHelp
                // 
                this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.btnHelp.Location = new System.Drawing.Point(615, 10);
                this.btnHelp.Name = "btnHelp";
                this.btnHelp.Size = new System.Drawing.Size(110, 30);
                this.btnHelp.TabIndex = 9;
                this.btnHelp.Text = "Help";
                this.btnHelp.UseVisualStyleBackColor = true;
                this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
                // 
                // btnCancel
                // 
                this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.btnCancel.Location = new System.Drawing.Point(499, 10);
                this.btnCancel.Name = "btnCancel";
                this.btnCancel.Size = new System.Drawing.Size(110, 30);
                this.btnCancel.TabIndex = 8;
                this.btnCancel.Text = "Cancel";
                this.btnCancel.UseVisualStyleBackColor = true;
                this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
                // 
                // btnRemoveAll
                // 
                this.btnRemoveAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)));
                this.btnRemoveAll.Location = new System.Drawing.Point(11, 10);
                this.btnRemoveAll.Name = "btnRemoveAll";
                this.btnRemoveAll.Size = new System.Drawing.Size(110, 30);
                this.btnRemoveAll.TabIndex = 6;
                this.btnRemoveAll.Text = "Remove All";
                this.btnRemoveAll.UseVisualStyleBackColor = true;
                this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
                // 
                // btnOk
                // 
                this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.btnOk.Location = new System.Drawing.Point(383, 10);
                this.btnOk.Name = "btnOk";
                this.btnOk.Size = new System.Drawing.Size(110, 30);
                this.btnOk.TabIndex = 7;
                this.btnOk.Text = "OK";
                this.btnOk.UseVisualStyleBackColor = true;
                this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
                // 
                // pnlGridControlPanel
                // 
                this.pnlGridControlPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.pnlGridControlPanel.Controls.Add(this.inputValueGrid);
                this.pnlGridControlPanel.Location = new System.Drawing.Point(3, 46);
                this.pnlGridControlPanel.Name = "pnlGridControlPanel";
                this.pnlGridControlPanel.Size = new System.Drawing.Size(680, 302);
                this.pnlGridControlPanel.TabIndex = 1;
                // 
                // inputValueGrid
                // 
                this.inputValueGrid.AllowAddNew = false;
                this.inputValueGrid.AllowSorting = true;
                this.inputValueGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.inputValueGrid.CodeGenerator = null;
                this.inputValueGrid.Col = -1;
                this.inputValueGrid.CollapseExpandButton = null;
                this.inputValueGrid.ColumnHeader = true;
                this.inputValueGrid.CurrentValue = "";
                this.inputValueGrid.DataConnectionXML = null;
                this.inputValueGrid.ExpandInitially = false;
                this.inputValueGrid.GridCaption = null;
                this.inputValueGrid.GridContextMenu = null;
                this.inputValueGrid.GridLine = true;
                this.inputValueGrid.IncludeConnectionXML = true;
                this.inputValueGrid.Location = new System.Drawing.Point(3, 3);
                this.inputValueGrid.MasterModelDOM = null;
                this.inputValueGrid.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
                this.inputValueGrid.ModelDOMXpath = null;
                this.inputValueGrid.Name = "inputValueGrid";
                this.inputValueGrid.OriginalMasterModelDOM = null;
                this.inputValueGrid.ReadOnly = false;
                this.inputValueGrid.RecordIndicator = true;
                this.inputValueGrid.Row = -1;
                this.inputValueGrid.Rows = 1;
                this.inputValueGrid.Sectionlize = true;
                this.inputValueGrid.Size = new System.Drawing.Size(674, 296);
                this.inputValueGrid.TabIndex = 10;
                this.inputValueGrid.UIManager = null;
                this.inputValueGrid.Value = null;
                this.inputValueGrid.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
                this.inputValueGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.inputValueGrid_KeyUp);
                // 
                // pnlTop
                // 
                this.pnlTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right)));
                this.pnlTop.Controls.Add(this.lblTop);
                this.pnlTop.Location = new System.Drawing.Point(3, 3);
                this.pnlTop.Name = "pnlTop";
                this.pnlTop.Size = new System.Drawing.Size(731, 37);
                this.pnlTop.TabIndex = 0;
                // 
                // lblTop
                // 
                this.lblTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)));
                this.lblTop.AutoSize = true;
                this.lblTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.lblTop.Location = new System.Drawing.Point(7, 4);
                this.lblTop.Name = "lblTop";
                this.lblTop.Size = new System.Drawing.Size(390, 20);
                this.lblTop.TabIndex = 0;
                this.lblTop.Text = "Add, modify, or remove INTEGER type array values";
                // 
                // dataTable1
                // 
                this.dataTable1.Namespace = "";
                this.dataTable1.TableName = "TABLE1";
                // 
                // ArrayValues
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(742, 410);
                this.Controls.Add(this.pnlMainPanel);
                this.Name = "ArrayValues";
                this.Text = "Specify Array Values ";
                this.pnlMainPanel.ResumeLayout(false);
                this.panel1.ResumeLayout(false);
                this.pnlButton.ResumeLayout(false);
                this.pnlGridControlPanel.ResumeLayout(false);
                this.pnlTop.ResumeLayout(false);
                this.pnlTop.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
                this.ResumeLayout(false);

            }
            catch
            {
            }
		}
		#endregion
		#region Private members
		#region Handling Array type input values
		/// <summary>
		/// Cancel flag
		/// </summary>
        bool bCanceled = false;

		/// <summary>
		/// Ok flag
		/// </summary>
		bool bOk = false;

		/// <summary>
		/// Validation flag
		/// </summary>
		private bool doValidation;

		/// <summary>
		/// query string
		/// </summary>
		private string m_QueryValue = "";
		/// <summary>
		/// Open file dialog 
		/// </summary>
		private OpenFileDialog openFileDialog1;
		/// <summary>
		/// Save file dialog
		/// </summary>
		private SaveFileDialog saveFileDialog1;
		/// <summary>
		/// DataTable used in the controller
		/// </summary>
		private DataTable dt;
		/// <summary>
		/// The parameter being edited: its type and name drive the label, validation and
		/// conversion, its ArrayLength caps the row count, and its Value is read at construction
		/// and replaced on OK.
		/// </summary>
		private DB2Parameter param;

		#endregion
		#region Difines of column
		/// <summary>
		/// Two columns
		/// </summary>
		private string sIndex = "";
		/// <summary>
		/// Both column names stay empty until InitializeNLS assigns localized text, so nothing that
		/// indexes dt by these names may run before it.
		/// </summary>
		private string sValue = "";
		#endregion
		#region Tool tips
		/// <summary>
		/// Tooltips are created with the form's fields, so they exist before InitializeNLS assigns
		/// their text; each serves one button.
		/// </summary>
		private ToolTip addValueTextTip = new ToolTip();
		private ToolTip removeValueTextTip = new ToolTip();
		private ToolTip upValueTextTip = new ToolTip();
		private ToolTip downValueTextTip = new ToolTip();
		private ToolTip importValueTextTip = new ToolTip();
		private ToolTip exportValueTextTip = new ToolTip();
		private ToolTip removeAllValueTextTip = new ToolTip();
		private ToolTip okValueTextTip = new ToolTip();
		private ToolTip cancelValueTextTip = new ToolTip();
		private ToolTip helpValueTextTip = new ToolTip();
		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlMainPanel;
		private System.Windows.Forms.Panel pnlButton;
		private System.Windows.Forms.Panel pnlGridControlPanel;
		private System.Windows.Forms.Panel pnlTop;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnRemoveAll;
		private System.Windows.Forms.Button btnOk;
		/// <summary>
		/// The grid bound to dt; its column 0 holds the validity mark, column 1 the index and
		/// column 2 the value, with row i + 1 showing table row i.
		/// </summary>
		private IBM.Data.Tools.Widgets.GridControlWidget inputValueGrid;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnAddValue;
		private System.Data.DataTable dataTable1;
		private System.Windows.Forms.Button btnExportValue;
		private System.Windows.Forms.Button btnImportValue;
		private System.Windows.Forms.Button btnDownValue;
		private System.Windows.Forms.Button btnUpValue;
		private System.Windows.Forms.Button btnRemoveValue;
		private System.Windows.Forms.Button btnHelp;
		#endregion
	}
}
