/*
 * Shows a modal dialog that lists connection entries in a read-only list box and lets the user
 * pick one of two actions or close. The constructor builds the controls, loads their localized
 * text, applies theming and then fills the list from the caller's entries. Each button handler
 * records a UserChoice in the result field, sets DialogResult and closes the form, so the caller
 * reads result after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

using IBM.Data.Tools.db2vcmui.nongui.utilities;
using IBM.Data.Tools.db2vutlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Debugger.IDE
{
	internal class ObjectListForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// FirstChoice comes from the reset button, SecondChoice from the terminate button, and
        /// Cancelled from the close button or from closing the window any other way.
        /// </summary>
        internal enum UserChoice { FirstChoice, SecondChoice, Cancelled }
        internal UserChoice result;
        string helpMessage;

        #region Constructor
		internal ObjectListForm(List<StoredProcedure> names)
		{
            // Starts as Cancelled so that closing the window without pressing a button still
            // reports a cancel.
            result = UserChoice.Cancelled;
            helpMessage = Properties.Resources.IIH_DBConsoleDialog;

            // Must run before LoadStringValues and AddConnections, because both use controls that
            // are created here.
            InitializeComponent();
            LoadStringValues();

            ControlThemer.SetFont(this);

            // The help handler is attached only when a help topic exists, and OurHelpEventHandler
            // checks for null again.
            if (helpMessage != null)
                HelpRequested += new HelpEventHandler(OurHelpEventHandler);

            ControlInitializer.Initialize(this);

            AddConnections(names);
		}

        private void AddConnections(System.Collections.Generic.List<StoredProcedure> connections)
        {
            // Clear drops the sample entries that InitializeComponent puts in the list, so only
            // the caller's entries appear.
            m_connList.Items.Clear();
            // The StoredProcedure objects are added as they are, so the list box shows each
            // entry's ToString text.
            foreach (StoredProcedure conn in connections)
                m_connList.Items.Add(conn);
        }

        #endregion Constructor

        #region LoadStrings
        private void LoadStringValues() {
            CNLS.loadStringControlText("IDS_OBJLIST_EXPLANATION", m_labExplanation);
            CNLS.loadStringControlText("IDS_OBJLIST_APPLICATIONS", m_labApplications);
            CNLS.loadStringControlText("IDS_OBJLIST_RESET", m_butReset);
            CNLS.loadStringControlText("IDS_OBJLIST_TERMINATE", m_butTerminate);
            CNLS.loadStringControlText("IDS_OBJLIST_CLOSE", m_butClose);
            CNLS.loadStringControlText("IDS_OBJLIST_TITLE", this);
        }

        #endregion LoadStrings

        #region Private functions
        private void Reset_Clicked(object sender, EventArgs e) {
            this.result = UserChoice.FirstChoice;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Still reports DialogResult.OK, so the caller must read result to tell this choice from
        /// reset.
        /// </summary>
        private void Termin_Clicked(object sender, EventArgs e)
        {
            this.result = UserChoice.SecondChoice;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Despite its name, this is the close button's handler, and it reports Cancel.
        /// </summary>
        private void OK_Clicked(object sender, System.EventArgs e)
        {
            this.result = UserChoice.Cancelled;
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void OurHelpEventHandler(Object sender, HelpEventArgs e)
        {
            if (helpMessage != null)
                HtmlHelpLauncher.ShowHelp(helpMessage);
        }

        #endregion Private functions

        #region InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_labExplanation = new System.Windows.Forms.Label();
            this.m_connList = new System.Windows.Forms.ListBox();
            this.m_labApplications = new System.Windows.Forms.Label();
            this.m_butReset = new System.Windows.Forms.Button();
            this.m_butTerminate = new System.Windows.Forms.Button();
            this.m_butClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_labExplanation
            // 
            this.m_labExplanation.AutoSize = true;
            this.m_labExplanation.Location = new System.Drawing.Point(12, 12);
            this.m_labExplanation.Name = "m_labExplanation";
            this.m_labExplanation.Size = new System.Drawing.Size(408, 13);
            this.m_labExplanation.TabIndex = 0;
            this.m_labExplanation.Text = "This screen allows the debugger to reset all connections for debugging.";
            // 
            // m_connList
            // 
            this.m_connList.Enabled = false;
            this.m_connList.Items.AddRange(new object[] {
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.37770",
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.37999",
            "IBM.Data.OleDb.db2oledb.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.37999",
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.37999",
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.38602",
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.38699",
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.38754",
            "IBM.Data.DB2.1a1a1a1a-20cfa-42ab-bb8f-24d47f06d4f8.38800"}
            );
            this.m_connList.Location = new System.Drawing.Point(15, 30);
            this.m_connList.Name = "m_connList";
            this.m_connList.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.m_connList.Size = new System.Drawing.Size(282, 108);
            this.m_connList.TabIndex = 1;
            // 
            // m_labApplications
            // 
            this.m_labApplications.AutoSize = true;
            this.m_labApplications.Location = new System.Drawing.Point(12, 158);
            this.m_labApplications.Name = "m_labApplications";
            this.m_labApplications.Size = new System.Drawing.Size(136, 13);
            this.m_labApplications.TabIndex = 2;
            this.m_labApplications.Text = "The following applications cannot debug:";
            // 
            // m_butReset
            // 
            this.m_butReset.Location = new System.Drawing.Point(15, 178);
            this.m_butReset.Name = "m_butReset";
            this.m_butReset.Size = new System.Drawing.Size(282, 23);
            this.m_butReset.TabIndex = 3;
            this.m_butReset.Text = "Reset the debugger";
            this.m_butReset.UseVisualStyleBackColor = true;
            this.m_butReset.Click += new System.EventHandler(this.Reset_Clicked);
            // 
            // m_butTerminate
            // 
            this.m_butTerminate.Location = new System.Drawing.Point(15, 206);
            this.m_butTerminate.Name = "m_butTerminate";
            this.m_butTerminate.Size = new System.Drawing.Size(282, 23);
            this.m_butTerminate.TabIndex = 4;
            this.m_butTerminate.Text = "Terminate the selected debug sessions";
            this.m_butTerminate.UseVisualStyleBackColor = true;
            this.m_butTerminate.Click += new System.EventHandler(this.Termin_Clicked);
            // 
            // m_butClose
            // 
            this.m_butClose.Location = new System.Drawing.Point(15, 235);
            this.m_butClose.Name = "m_butClose";
            this.m_butClose.Size = new System.Drawing.Size(282, 23);
            this.m_butClose.TabIndex = 5;
            this.m_butClose.Text = "Close this window";
            this.m_butClose.UseVisualStyleBackColor = true;
            this.m_butClose.Click += new System.EventHandler(this.OK_Clicked);
            // 
            // ObjectListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 272);
            this.Controls.Add(this.m_butClose);
            this.Controls.Add(this.m_butTerminate);
            this.Controls.Add(this.m_butReset);
            this.Controls.Add(this.m_labApplications);
            this.Controls.Add(this.m_connList);
            this.Controls.Add(this.m_labExplanation);
            this.Name = Properties.Resources.XMLDISP_DB_Console_Name;
            this.Text = Properties.Resources.XMLDISP_DB_Interface_Title;
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion InitializeComponent

        private System.Windows.Forms.Label m_labExplanation;
        private System.Windows.Forms.ListBox m_connList;
        private System.Windows.Forms.Label m_labApplications;
        private System.Windows.Forms.Button m_butReset;
        private System.Windows.Forms.Button m_butTerminate;
        private System.Windows.Forms.Button m_butClose;

        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
	}
}
