using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.Utilities.Common;
using System.Resources;

namespace IBM.Data.Tools.db2vwiz.cutomdialogues
{
	/// <summary>
	/// Modal dialog that hosts the stored procedure build options widget, with OK, Reset and Cancel
	/// buttons.
	/// </summary>
	public class BldStoredProcOptionsDlgInput : System.Windows.Forms.Form
	{
		public BldStoredProcOptionsWidget SPBldOptionsWidget;
		private System.Windows.Forms.Button CancelButtonn;
		private System.Windows.Forms.Button OKButton;
        private Button ResetBtn;
        
		private System.ComponentModel.Container components = null;

		public BldStoredProcOptionsDlgInput()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			internalInitialization(null, null);
		}


		public BldStoredProcOptionsDlgInput(string connXML)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			internalInitialization(connXML, null);

		}


		public BldStoredProcOptionsDlgInput(ModelConn conn)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			internalInitialization(null, conn);

		}


		/// <summary>
		/// A ModelConn takes precedence. Without one, ConnectionXML is assigned even when it is
		/// null.
		/// </summary>
		private void internalInitialization(string connXML, ModelConn conn)
		
		{	
			// The dialog font is set before the labels are loaded. This method runs after
			// InitializeComponent, because the buttons do not exist before it.
			UserSettingsUtil.setFontForDialog(this);
			putUpAllTheLabels();

			/*
			 * We need to set either a simple string or an object, which has the connection string and other details.
			 * The latter is an approach that is more formal, and removes the need for manually type casting
			 * 
			 * However to preserve existing contract w/ all existing users, we still retain a constructor that uses
			 * the simple string. For purpose of explicit type casting,
			 * 
			 * This way, objects retain the option of constructing this window, by calling/constructing with whatever they have.
			 * 
			 * Ultimate goal, to allow only this class to type cast the raw string into a connection object, 
			 * even if developers think the string is a connection object itself. this should be transparent to all objects.
			 * 
			 */

			if(conn!=null)
			{
				SPBldOptionsWidget.ModelConnObject = conn;
			}
			else
				SPBldOptionsWidget.ConnectionXML = connXML;

			// The widget's refresh control is hidden in this dialog.
			SPBldOptionsWidget.ShowRefresh = false;
			ShowInTaskbar = false;
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
			
		}// internalInitialization()



		private void putUpAllTheLabels()
		{
			CancelButtonn.Text = Utilities.Common.CNLS.loadString("BTN_CANCEL_TEXT");
			OKButton.Text = Utilities.Common.CNLS.loadString("BTN_OK_TEXT");
			this.Text = Utilities.Common.CNLS.loadString("BLD_SP_OPTION_TITLE");
            this.ResetBtn.Text = Utilities.Common.CNLS.loadString("Reset");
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BldStoredProcOptionsDlgInput));
            this.CancelButtonn = new System.Windows.Forms.Button();
            this.OKButton = new System.Windows.Forms.Button();
            this.ResetBtn = new System.Windows.Forms.Button();
            this.SPBldOptionsWidget = new IBM.Data.Tools.db2vwiz.cutomdialogues.BldStoredProcOptionsWidget();
            this.SuspendLayout();
            // 
            // CancelButtonn
            // 
            this.CancelButtonn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButtonn.Location = new System.Drawing.Point(552, 232);
            this.CancelButtonn.Name = "CancelButtonn";
            this.CancelButtonn.Size = new System.Drawing.Size(96, 24);
            this.CancelButtonn.TabIndex = 1;
            this.CancelButtonn.Click += new System.EventHandler(this.CancelButtonn_Click);
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(344, 232);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(96, 24);
            this.OKButton.TabIndex = 2;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // ResetBtn
            // 
            this.ResetBtn.Location = new System.Drawing.Point(448, 232);
            this.ResetBtn.Name = "ResetBtn";
            this.ResetBtn.Size = new System.Drawing.Size(96, 24);
            this.ResetBtn.TabIndex = 3;
            this.ResetBtn.Click += new System.EventHandler(this.ResetBtn_Click);
            // 
            // SPBldOptionsWidget
            // 
            this.SPBldOptionsWidget.CompileEnvirnoment = null;
            this.SPBldOptionsWidget.CompileOptions = null;
            this.SPBldOptionsWidget.ConnectionXML = null;
            this.SPBldOptionsWidget.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SPBldOptionsWidget.KeepFilesOnServer = false;
            this.SPBldOptionsWidget.Location = new System.Drawing.Point(8, 0);
            this.SPBldOptionsWidget.ModelConnObject = null;
            this.SPBldOptionsWidget.Name = "SPBldOptionsWidget";
            this.SPBldOptionsWidget.PreCompileOptions = null;
            this.SPBldOptionsWidget.Size = new System.Drawing.Size(640, 216);
            this.SPBldOptionsWidget.TabIndex = 4;
            // 
            // BldStoredProcOptionsDlgInput
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.CancelButtonn;
            this.ClientSize = new System.Drawing.Size(658, 266);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.SPBldOptionsWidget,
            this.ResetBtn,
            this.OKButton,
            this.CancelButtonn});
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BldStoredProcOptionsDlgInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.BldStoredProcOptionsDlgInput_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void CancelButtonn_Click(object sender, System.EventArgs e)
		{
			this.Close() ;
		}

		/// <summary>
		/// Only OK stores the widget values. Cancel closes without storing them.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			SPBldOptionsWidget.StoreTheWidgetValues() ;
			this.Close() ;
		}

        /// <summary>
        /// Restores the values saved when the dialog loaded. The button has no DialogResult, so the
        /// dialog stays open.
        /// </summary>
        private void ResetBtn_Click(object sender, System.EventArgs e)
        {
        
            SPBldOptionsWidget.ResetTheValues();
            
        }

		/// <summary>
		/// The values must be saved before the user can edit them, because Reset depends on this
		/// snapshot.
		/// </summary>
		private void BldStoredProcOptionsDlgInput_Load(object sender, System.EventArgs e)
		{
			// On load call saves values to be used later if the user asks
			// to set the values back to what they were.
			SPBldOptionsWidget.SaveForLaterResetting();
		}

    }// class


}// namespace
