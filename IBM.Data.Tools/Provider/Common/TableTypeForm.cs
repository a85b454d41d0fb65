/*
 * Dialog for choosing table type filters for three server groups labelled LUW, iSeries and zOS,
 * each a row of letter check boxes. setFilter parses a filter string into box states. After OK,
 * the caller reads getFilterString, which rebuilds the string as comma-separated letters with each
 * group followed by its tag, e.g. "T,H(LUW),T(iSeries),T,G(zOS)". A group with no box checked
 * falls back to T.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using IBM.Data.Tools.Provider.Package.Common;

namespace IBM.Data.Tools.Provider.Common
{
	/// <summary>
	/// Form used to specify table type filters
	/// </summary>
	public partial class TableTypeForm : Form
    {
        #region Internal Constants
        private const string filterStringLUW = "(LUW)";
        private const string filterStringiSeries = "(iSeries)";
        private const string filterStringzOS = "(zOS)";
        /// <summary>
        /// Used by setFilter for an empty string; it checks every LUW and zOS box but only T in the
        /// iSeries row.
        /// </summary>
        private const string defaultFilter = "T,H,S,U,N(LUW),T(iSeries),T,G,X,N(zOS)";
        #endregion

        #region Public Methods
        /// <summary>
        /// <para>
        /// Constructor 
        /// </para>
        /// </summary>
        public TableTypeForm()
        {
            InitializeComponent();
            // Column 0, fixed at 60 pixels by the designer, becomes AutoSize so the label column
            // widens to fit localized text; rows 0 to 3 are set to AutoSize as well.
            this.tableLayoutPanel1.ColumnStyles[0].SizeType = SizeType.AutoSize;
            this.tableLayoutPanel1.RowStyles[0].SizeType = SizeType.AutoSize;
            this.tableLayoutPanel1.RowStyles[1].SizeType = SizeType.AutoSize;
            this.tableLayoutPanel1.RowStyles[2].SizeType = SizeType.AutoSize;
            this.tableLayoutPanel1.RowStyles[3].SizeType = SizeType.AutoSize;
            // Must follow InitializeComponent, since it writes into controls created there.
            NLSize();
        }

        /// <summary>
        /// Set NLS
        /// </summary>
        public void NLSize()
        {
            // Labels, buttons and title take their text from the localized string table by key,
            // replacing the designer's literal text.
            this.lblLUWTblTypes.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("LUW_TBL_TYPE_FLTR");
            this.lbliSeriesTblTypes.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("iSeries_TBL_TYPE_FLTR");
            this.lblzOSTblTypes.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("ZOS_TBL_TYPE_FLTR");
            this.lblSelect.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("TBL_TYPE_FLTR_LBL");
            this.btnCancel.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2CMD_DLG_CNCL_BTN_LABEL");
            this.btnHelp.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2CMD_DLG_HELP_BTN_LABEL");
            this.btnOk.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("DB2CMD_DLG_OK_BTN_LABEL");
            this.Text = IBM.Data.Tools.Utilities.Common.CNLS.loadString("TBL_TYPE_FLTR_FORM_TITLE");
        }
        /// <summary>
        /// Returns the selected filters as a string for DB2 processing
        /// </summary>
        /// <returns>The table type filter string based on the selected options</returns>
        public string getFilterString()
        {
            string filter = "";

            // Only T is added without a leading comma, so any other first letter leaves a comma
            // that the check below strips. For example, H and U checked gives ",H,U", then
            // "H,U(LUW)"; nothing checked gives "T(LUW)".
            if (chbxLUWTblTypeT.Checked) filter = filter + 'T';
            if (chbxLUWTblTypeH.Checked) filter = filter + ",H";
            if (chbxLUWTblTypeS.Checked) filter = filter + ",S";
            if (chbxLUWTblTypeU.Checked) filter = filter + ",U";
            if (chbxLUWTblTypeN.Checked) filter = filter + ",N";
            if (filter.Length > 0)
            {
                if (filter[0].Equals(',')) filter = filter.Remove(0, 1);
                filter = filter + filterStringLUW;
            }
            else filter = filter + 'T' + filterStringLUW;

            // The LUW block always leaves text, so a separator is always added; with iSeries T
            // unchecked but L checked this yields ",,", which the final loop collapses.
            if (filter.Length > 0) filter = filter + ",";
            if (chbxiSeriesTblTypeT.Checked) filter = filter + 'T';
            if (chbxiSeriesTblTypeL.Checked) filter = filter + ",L";
            if (chbxiSeriesTblTypeP.Checked) filter = filter + ",P";
            if (filter.Length > 0)
            {
                if (filter[0].Equals(',')) filter = filter.Remove(0, 1);
                // With no iSeries box checked the group becomes T(iSeries), so every group names
                // at least one type.
                if (chbxiSeriesTblTypeT.Checked || chbxiSeriesTblTypeL.Checked || chbxiSeriesTblTypeP.Checked)
                    filter = filter + filterStringiSeries;
                else filter = filter + 'T' + filterStringiSeries;
            }

            if (filter.Length > 0) filter = filter + ",";
            if (chbxzOSTblTypeT.Checked) filter = filter + 'T';
            if (chbxzOSTblTypeG.Checked) filter = filter + ",G";
            if (chbxzOSTblTypeX.Checked) filter = filter + ",X";
            if (chbxzOSTblTypeN.Checked) filter = filter + ",N";
            if (filter.Length > 0)
            {
                if(filter[0].Equals(',')) filter = filter.Remove(0, 1);
                if (chbxzOSTblTypeT.Checked || chbxzOSTblTypeG.Checked || chbxzOSTblTypeX.Checked || chbxzOSTblTypeN.Checked)
                     filter = filter + filterStringzOS;
                else filter = filter + 'T' + filterStringzOS;
            }
            // Collapses each doubled comma left when a group's T is unchecked, keeping one as the
            // separator. For example, "T(LUW),,L(iSeries),,G,X(zOS)" becomes
            // "T(LUW),L(iSeries),G,X(zOS)".
            int index = 0;
            index = filter.IndexOf(",,", index);
            while (index > -1)
            {
                filter = filter.Remove(index, 1);
                index = index + 1;
                index = filter.IndexOf(",,", index);
            }
            return filter;
        }

        /// <summary>
        /// Sets the table type check boxes from a table type filter string
        /// </summary>
        /// <param name="filter">Set the table type filter string based on the filter string passed in</param>
        public void setFilter(string filter)
        {
            // An empty string loads the default; a null filter throws here.
            if (filter.Length == 0)
            {
                filter = defaultFilter;
            }
            string szLUW = "";
            string szISeries = "";
            string szzOS = "";

            // Each group's letters run from the end of the previous tag to just before the "(" of
            // its own. On the default, "LUW" is at 10, so szLUW is "T,H,S,U,N" and the start moves
            // to 15, past "LUW),"; "iSeries" at 17 gives "T" and next start 26; "zOS" at 34 gives
            // "T,G,X,N".
            int iEndPos = filter.IndexOf("LUW");
            if (iEndPos > -1)
            {                
                szLUW = filter.Substring(0, iEndPos-1);
                iEndPos = iEndPos + 5;
            }
            else
            {
                iEndPos = 0;
            }//if

            int iSSeries = filter.IndexOf("iSeries");
            if (iSSeries > -1)
            {                
                szISeries = filter.Substring(iEndPos, iSSeries - iEndPos - 1);
                iSSeries = iSSeries + 9;
            }
            else
            {
                // A missing tag makes the next group start where the previous part ended, or at
                // the front if LUW is missing too.
                iSSeries = iEndPos;
            }//if

            int izOS = filter.IndexOf("zOS");
            if (izOS > -1)
            {                
                szzOS = filter.Substring(iSSeries, izOS - iSSeries - 1);
            }//if
            
            // LUW types
            if (szLUW.Contains("T"))
                chbxLUWTblTypeT.Checked = true;

            // Boxes are only ever checked here, never cleared, so a box already checked before the
            // call stays checked. A letter matches anywhere in the group's text.
            if (szLUW.Contains("H"))
                chbxLUWTblTypeH.Checked = true;

            if (szLUW.Contains("S"))
                chbxLUWTblTypeS.Checked = true;

            if (szLUW.Contains("U"))
                chbxLUWTblTypeU.Checked = true;

            if (szLUW.Contains("N"))
                chbxLUWTblTypeN.Checked = true;

            // ISeries types
            if (szISeries.Contains("T"))
                chbxiSeriesTblTypeT.Checked = true;

            if (szISeries.Contains("L"))
                chbxiSeriesTblTypeL.Checked = true;

            if (szISeries.Contains("P"))
                chbxiSeriesTblTypeP.Checked = true;

            // zOS types
            if (szzOS.Contains("T"))
                chbxzOSTblTypeT.Checked = true;

            if (szzOS.Contains("G"))
                chbxzOSTblTypeG.Checked = true;

            if (szzOS.Contains("X"))
                chbxzOSTblTypeX.Checked = true;

            if (szzOS.Contains("N"))
                chbxzOSTblTypeN.Checked = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// <para>
        /// Cancels and closses the table type filter dialog
        /// </para>
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Leaves DialogResult unset, so a caller testing for OK treats this as a cancel.
			this.Close();
		}

		/// <summary>
		/// <para>
		/// Ok and close the table type filter dialog
		/// </para>
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
            // Set before Close so the caller sees OK when the dialog returns.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// <para>
		/// Bring up the help for the dialog
		/// </para>
		/// </summary>
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			#region Windows Help

			// Same help keyword as the F1 handler, so both open one topic.
			VSServiceProvider.HelpDisplayHelpFromKeyword("vs.ibmdb.selecttbltypfilter");

			#endregion
		}
        #endregion

        /// <summary>
        /// Raised when the user presses F1 in the dialog.
        /// </summary>
        private void TblTypeForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            VSServiceProvider.HelpDisplayHelpFromKeyword("vs.ibmdb.selecttbltypfilter");
        }
    }
}
