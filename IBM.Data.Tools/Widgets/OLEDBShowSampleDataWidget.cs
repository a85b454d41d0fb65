/*
 * Shows sample rows from an external source by creating a temporary LANGUAGE OLEDB table function
 * on the connection held in vsConn and then selecting from it. GetSampleData builds and runs the
 * CREATE FUNCTION statement, stores the function and table names in fnName and tblName, and
 * fetches the first 100 rows. constructSampleDataQuery reads those fields and the isDTS flag, so
 * GetSampleData must succeed before Refresh can query. executeSampleDataQuery sends results to the
 * grid through populateSampleDataQueryResults, or writes the failure to the output and resets the
 * widget through clearTheWidget. dropTempFunction removes the function by name afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using IBM.Data.Tools.GUI.Designers;

using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Widgets
{
	/// <summary>
	/// Summary description for ShowSampleDataWidget.
	/// </summary>
	public class OLEDBShowSampleDataWidget : IBMVSWidgetManager
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Read-only grid that receives the array of DataSets built in
		/// populateSampleDataQueryResults.
		/// </summary>
		public GridControlWidget gridControlWidget1;

		private bool isDTS = false; //this flag is used to indicate if we are being used by DTS. If DTS is true we are passing a parameter to the function. This use is a temporary solution.

		/// <summary>
		/// Set by GetSampleData and read by constructSampleDataQuery; clearTheWidget empties
		/// tblName but keeps fnName, so the function can still be dropped after a failure.
		/// </summary>
		public string tblName;
		public string fnName;

		private System.Windows.Forms.TextBox textMaxRows;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Label lblMaxRows;
		public VSConnection vsConn;
		public delegate void ButtonClickedEventHandler(object sender, System.EventArgs e);
		public delegate void RefreshButtonClickedEventHandler(object sender, string SQL);
		
		public OLEDBShowSampleDataWidget()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Must be set before GetSampleData, which shows a message and returns false when it is
		/// null.
		/// </summary>
		public VSConnection Connection
		{
			set{vsConn = value;}
			get{return this.vsConn;}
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
		
		private System.Data.DataTable m_Table;
		public DataTable Table
		{			
			get
			{
				return m_Table;
			}
			set
			{
				m_Table = value;
			}
		}




		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			 System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OLEDBShowSampleDataWidget)); 
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.lblMaxRows = new System.Windows.Forms.Label();
            this.textMaxRows = new System.Windows.Forms.TextBox();
            this.gridControlWidget1 = new IBM.Data.Tools.Widgets.GridControlWidget();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.lblMaxRows, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.textMaxRows, 0, 4);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(354, 3);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 5;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(63, 44);
            this.tableLayoutPanel4.TabIndex = 87;
            // 
            // lblMaxRows
            // 
            this.lblMaxRows.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMaxRows.Location = new System.Drawing.Point(0, 3);
            this.lblMaxRows.Margin = new System.Windows.Forms.Padding(0, 3, 3, 2);
            this.lblMaxRows.Name = "lblMaxRows";
            this.lblMaxRows.Size = new System.Drawing.Size(60, 13);
            this.lblMaxRows.TabIndex = 84;
            this.lblMaxRows.Text = "Max Rows:";
            this.lblMaxRows.Click += new System.EventHandler(this.lblMaxRows_Click);
            // 
            // textMaxRows
            // 
            this.textMaxRows.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.textMaxRows.Location = new System.Drawing.Point(0, 19);
            this.textMaxRows.Margin = new System.Windows.Forms.Padding(0, 1, 3, 2);
            this.textMaxRows.Multiline = true;
            this.textMaxRows.Name = "textMaxRows";
            this.textMaxRows.Size = new System.Drawing.Size(60, 23);
            this.textMaxRows.TabIndex = 2;
            this.textMaxRows.Text = "100";
              this.textMaxRows.Enabled = false;
            // 
            // gridControlWidget1
            // 
            this.gridControlWidget1.AllowAddNew = false;
            this.gridControlWidget1.AllowSorting = true;
            this.gridControlWidget1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
            this.gridControlWidget1.AutoSize = true;
            this.gridControlWidget1.CodeGenerator = null;
            this.gridControlWidget1.Col = -1;
            this.gridControlWidget1.CollapseExpandButton = null;
            this.gridControlWidget1.ColumnHeader = true;
            this.gridControlWidget1.CurrentValue = "";
            this.gridControlWidget1.DataConnectionXML = null;
            this.gridControlWidget1.ExpandInitially = false;
            this.gridControlWidget1.GridCaption = null;
            this.gridControlWidget1.GridContextMenu = null;
            this.gridControlWidget1.GridLine = true;
            this.gridControlWidget1.IncludeConnectionXML = true;
            this.gridControlWidget1.Location = new System.Drawing.Point(3, 3);
            this.gridControlWidget1.MasterModelDOM = null;
            this.gridControlWidget1.Mode = IBM.Data.Tools.GUI.Designers.IBMVSCodeGenerator.CodeGeneratorMode.AUTOMATIC;
            this.gridControlWidget1.ModelDOMXpath = null;
            this.gridControlWidget1.Name = "gridControlWidget1";
            this.gridControlWidget1.OriginalMasterModelDOM = null;
            this.gridControlWidget1.ReadOnly = true;
            this.gridControlWidget1.RecordIndicator = true;
            this.gridControlWidget1.Row = -1;
            this.gridControlWidget1.Rows = 1;
            this.gridControlWidget1.Sectionlize = true;
            this.gridControlWidget1.Size = new System.Drawing.Size(341, 230);
            this.gridControlWidget1.TabIndex = 19;
            this.gridControlWidget1.UIManager = null;
            this.gridControlWidget1.Value = null;
            this.gridControlWidget1.XMLManagerRootTagName = "IBM_VS_WIDGET_MANAGER";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.AutoSize = true;
            this.btnRefresh.Enabled = false;
            this.btnRefresh.Location = new System.Drawing.Point(354, 60);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(62, 23);
            this.btnRefresh.TabIndex = 88;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // OLEDBShowSampleDataWidget
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.tableLayoutPanel4);
            this.Controls.Add(this.gridControlWidget1);
            this.Name = "OLEDBShowSampleDataWidget";
            this.Size = new System.Drawing.Size(435, 236);
        
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		#endregion

		public override void NLSize() 
		{
			this.lblMaxRows.Text  = CNLS.loadString("DATA_FILTER_MAX_ROWS");
			this.btnRefresh.Text = CNLS.loadString("RefreshButtonAddConn");

            this.TitleCaption = CNLS.loadString("OLEDBSPLDATA_WGT_SECTION_TITLE");
            
		}

		public override void Accesselize() 
		{
				
			// Strips the ampersand mnemonic markers so screen readers get plain text, while
			// AssignTheHotKey still receives the raw text that contains them.
			string sAccessName = this.btnRefresh.Text.Replace("&",""); 	
			this.btnRefresh.AccessibleName = sAccessName;
			this.btnRefresh.AccessibleDescription = sAccessName;
			this.AssignTheHotKey(this.btnRefresh.Text, this.btnRefresh);


			// The label's hot key and accessible name are attached to the text box, so the
			// mnemonic moves focus to the input.
			sAccessName = this.lblMaxRows.Text.Replace("&","");
			this.textMaxRows.AccessibleName = sAccessName;
			this.textMaxRows.AccessibleDescription = sAccessName;
			this.AssignTheHotKey(this.lblMaxRows.Text, this.textMaxRows);	           
		}

		/// <summary>
		/// This method drops all the temparary functions created by us. This should be called when the DB/2 OLEDB Sample Data Widget is closed.
		/// </summary>
		public void dropTempFunction(String funcName)
		{
			// A null or empty name does nothing, so slots already cleared by the array overload
			// are skipped.
			if(funcName == null || funcName.Length == 0 )
				return;
			try
			{
				String dropQueryStr = "DROP FUNCTION " + funcName;
				VSCommand vsCmd = vsConn.CreateCommand(dropQueryStr.ToString(), CommandType.Text);
				vsCmd.ExecuteCommand();
			}
			catch(VSCommandException)
			{
				//If we catch exception do nothing. This is probably because the function has already been dropped. We can ignore this exception.
			}
		}

		/// <summary>
		/// Drops the first ct names in order and nulls each slot, so a second call with the same
		/// array issues no DROP statements.
		/// </summary>
		public void dropTempFunction(String[] funcName, int ct)
		{
			if(funcName == null || funcName.Length == 0 || ct == 0)
				return;
			for(int i = 0; i < ct; i++)
			{
				try
				{
					dropTempFunction(funcName[i]);
					funcName[i] = null;
				}
				catch(VSCommandException)
				{
					//If we catch exception do nothing. This is probably because the function has already been dropped.We can ignore this exception.
				} 
			}
		}


		/// <summary>
		/// This function creates the OLEDB function using the information supplied by VS.
		/// </summary>
		/// <param name="returnColumns"></param>
		/// <param name="returnTypes"></param>
		/// <param name="isDTS"> Valid values are TRUE or FALSE</param>
		/// <param name="connString"></param>
		/// <param name="table"></param>
		/// <returns></returns>
		public bool GetSampleData(ArrayList returnColumns, ArrayList returnTypes, bool isDTS, String connString, String table)
		{
			this.isDTS = isDTS; //set if this widget is being used by DTS.
			// Millisecond is only 0 to 999, so the name is "temp" plus that value, for example
			// "temp427".
			long currentTime = System.DateTime.Now.Millisecond;
			String fn = "temp" + currentTime.ToString();
			// fnName is stored before the CREATE runs, so a caller can still attempt a drop if a
			// later step fails.
			fnName = fn;
			tblName = table;
			StringBuilder createFunc = new StringBuilder(200);

			StringBuilder selectQuery = new StringBuilder(200);

			// returnColumns and returnTypes are parallel lists; the code expects at least one
			// column and at least as many types as columns.
			int count = returnColumns.Count;

			if(isDTS)
			{
                createFunc.Append("CREATE FUNCTION " + fn + " (cmd VARCHAR(255)) ");
			}
			else    //if the OLDEBDB Connection Manager in Integration Services is being used
			{
				createFunc.Append("CREATE FUNCTION " + fn + " () ");
			}
			createFunc.Append("RETURNS TABLE (");

			// Every column but the last ends with ", " and the last closes the list; ID INTEGER
			// and NAME VARCHAR(20) yield RETURNS TABLE ("ID" INTEGER, "NAME" VARCHAR(20)).
			for(int index=0 ; index < count-1 ; index++)
			{
                // Wrapping names in double quotes makes them delimited identifiers, so case and
                // spaces are kept.
                StringBuilder sb = new StringBuilder(returnColumns[index].ToString());
                sb.Insert(0, '"');
                sb.Insert(sb.Length, '"');
                createFunc.Append(sb.ToString()).Append(" ");
				createFunc.Append((string) returnTypes[index]).Append(", ");				
			}
            StringBuilder sb1 = new StringBuilder(returnColumns[count - 1].ToString());
            sb1.Insert(0, '"');
            sb1.Insert(sb1.Length, '"');
            createFunc.Append(sb1.ToString()).Append(" ");
            createFunc.Append(returnTypes[count-1].ToString()).Append(") ");

            createFunc.Append("LANGUAGE OLEDB ");
			// With isDTS the external name starts with '!!' and the table comes later as the cmd
			// argument; otherwise the table is placed in the name as '!table!'.
			if(isDTS)
			{	
				createFunc.Append("EXTERNAL NAME ").Append("'!!");
			}
			else
			{
				createFunc.Append("EXTERNAL NAME ").Append("'!").Append(table ).Append("!");
			}
			
			// The first character of connString is dropped and the rest is appended unchanged; no
			// closing quote is added here.
			String connStr2 = connString.Substring(1, connString.Length-1);
			createFunc.Append(connStr2);

			if(vsConn == null)
			{
				MessageBox.Show("Connection is null");
				return false;
			}
			try
			{
				VSCommand vsCmd = vsConn.CreateCommand(createFunc.ToString(), CommandType.Text);
				vsCmd.ExecuteCommand();

				// The first fetch is fixed at 100 rows, which matches the default in the Max Rows
				// box.
				selectQuery = constructSampleDataQuery(100);
				executeSampleDataQuery(selectQuery);

			}
			catch(VSCommandException ex1)
			{
				// Both handlers report the message and return false, even when the function was
				// already created before the query failed.
				IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex1.Message);
				return false;
			}
			catch(Exception ex2)
			{
				IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex2.Message);
				return false;
			}
			return true;
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Zero or a negative number is rejected with a message. Text that is not a number
				// throws and lands in the catch below, which shows the same message.
				int maxRowsInt = Convert.ToInt32(this.textMaxRows.Text.Trim());   
				if(maxRowsInt <= 0)
				{
					MessageBox.Show(this, CNLS.loadString("OLEDB_FN_INVALID_MAX_ROWS"),CNLS.loadString("DB2_GENERAL_ERROR"));
					return;
				}
					 
				StringBuilder selectQuery = new StringBuilder(200);
				// The row count is parsed a second time here; the check above has already rejected
				// zero and negative values.
				selectQuery =  constructSampleDataQuery(Convert.ToInt32(textMaxRows.Text));

                executeSampleDataQuery(selectQuery);
			}
			catch
			{
				// Invalid number
				MessageBox.Show(this, CNLS.loadString("OLEDB_FN_INVALID_MAX_ROWS"), CNLS.loadString("DB2_GENERAL_ERROR"));
			}
		}

		/// <summary>
		/// Parses the text only to validate it, then queries with the new count; a parse failure
		/// shows an English message that is not loaded through CNLS.
		/// </summary>
		private void textMaxRows_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				Convert.ToInt32(textMaxRows.Text.Trim());
				StringBuilder selectQuery = new StringBuilder(200);
				selectQuery =  constructSampleDataQuery(Convert.ToInt32(textMaxRows.Text));

                executeSampleDataQuery(selectQuery);
			}
			catch
			{
				// Invalid number
				MessageBox.Show(this,"Enter a valid number for maximum rows to retrieve","Error");
			}
		}

		/// <summary>
		/// With fnName "temp427", tblName "ORDERS", isDTS set and 50 rows the result is SELECT *
		/// FROM TABLE(temp427('SELECT * FROM ORDERS')) AS T FETCH FIRST 50 ROWS ONLY; without isDTS
		/// the call is temp427().
		/// </summary>
		public StringBuilder constructSampleDataQuery(int maxNumRows)
		{
			StringBuilder selectQuery = new StringBuilder(200);
			
			if(isDTS)
			{
				selectQuery.Append("SELECT * FROM TABLE(").Append(fnName).Append("('SELECT * FROM ").Append(tblName).Append("')) AS T ").Append("FETCH FIRST " + maxNumRows + " ROWS ONLY");
			}
			else
			{
				selectQuery.Append("SELECT * FROM TABLE(").Append(fnName).Append("()" ).Append(") AS T ").Append("FETCH FIRST " + maxNumRows + " ROWS ONLY");
			}
			return selectQuery;
		}

		public void executeSampleDataQuery(StringBuilder selectQuery)
		{
			try
			{						
					 String script;
					ArrayList exts = vsConn.ExecuteScript(selectQuery.ToString(), VSTransactionOption.None, out script);

					// Any non-empty script returned through the out parameter counts as a failure,
					// so the grid is cleared instead of filled.
					if(script != null && script.Length > 0)
					{
						IBMVSDesigner.WriteOutput(CNLS.loadString("EDITGRID_FAILED") + "\r\n");
						clearTheWidget();
					}
					else
					{
						 populateSampleDataQueryResults(exts);
					}					
			}
			catch(Exception ex)
			{
				// As for a script error, the failure is reported and the stale rows are cleared.
				IBMVSDesigner.WriteOutput(CNLS.loadString("MSG_PASS_SYNTAX2") + "\r\n" + ex.Message);
				clearTheWidget();
			}
		}

		public void populateSampleDataQueryResults(ArrayList list)
		{
			// An empty result list leaves the grid and controls as they were.
			if(list.Count > 0)
			{
				DataSet[] ds = new DataSet[list.Count];
				for (int i = 0; i < list.Count; i++)
				{
					// Entries that are not DataSets leave their slot null in the array passed to
					// the grid.
					DataSet table = list[i] as DataSet;

					if(table != null)
					{
						ds[i] = table;
					}

					if (ds == null)
						throw new ArgumentException("DisplayDataSet");
	
					//If the select query has succeeded enable the button and max rows text box.
					if(ds[0].Tables.Count == 0)
					{
						this.btnRefresh.Enabled = false;
						this.textMaxRows.Text = "100";
						this.textMaxRows.Enabled = false;
					}
					else
					{
						this.btnRefresh.Enabled = true;
						this.textMaxRows.Enabled = true;
					}
					gridControlWidget1.SetDataBinding(ds);			
					// Selects the first cell; exceptions are ignored, for example when the grid
					// holds no rows.
					try
					{
						if (ds != null)
							gridControlWidget1.Grid.Col = 1;
						gridControlWidget1.Grid.Row = 1;
					}
					catch(Exception)
					{
						// ignore                 

					}
				}						
			}
			return;	
		}

		/// <summary>
		/// Restores the state set by InitializeComponent: an empty grid, Refresh disabled, and the
		/// Max Rows box reset to a disabled 100.
		/// </summary>
		public void clearTheWidget()
		{
			gridControlWidget1.ClearAll();
			gridControlWidget1.RemoveRow(1);
			this.btnRefresh.Enabled = false;
				this.textMaxRows.Text = "100";
				this.textMaxRows.Enabled = false;
			tblName = "";
			return;
		}

		private void lblMaxRows_Click(object sender, EventArgs e)
		{

		}
	}
}
