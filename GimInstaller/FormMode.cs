/*
 * Lets the user choose between standard mode and listener mode, and collects a local address and,
 * in standard mode, an appliance address. The radio buttons set setupType, and NextForm uses it to
 * pick the form the caller assigned through StandardForm or ListenerForm. Load fills the address
 * combo box from DNS. The combo box, text box and auto-assign check box keep localIp,
 * tapHostAddress and assignLocalIp in step with the controls. The Next click checks those strings
 * and uses DialogResult to decide whether the form may close.
 */
using System;
using System.Text;
using System.Net;
using System.Resources;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;

using IBM.Selnetec.Interop;
using IBM.Selnetec.Installer;
using IBM.Selnetec.BaseForms;
using System.Diagnostics;

namespace GimInstaller
{
    [DebuggerDisplay("FormMode")]
    public class FormMode : FormBase
    {
        private SetupType setupType ;
        private string tapHostAddress;
        private string localIp;
        private string localIpCopy;
        private ResourceManager rm;
        private FormRoot standardForm;
        private FormRoot listenerForm;
        private string assignLocalIp;
        private Label labelSetupType;
        private Label labelSetupExplanation;
        private Label labelSetupPrefer;
        private RadioButton radioButtonStandard;
        private RadioButton radioButtonListener;
        private Label label1;
        private Label label2;
        private ComboBox comboBoxHost;
        private Label label3;
        private TextBox textBoxHostIp;
        private Label SqlLabel;
        private ErrorProvider errorProvider1;
        private IContainer components;
        private System.Windows.Forms.CheckBox AutoAssignCheckBox;
        

        public FormMode()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AcceptButton = this.buttonNext;
            rm = new ResourceManager( "GimInstaller.Properties.Resources", Assembly.GetAssembly( typeof( FormMode )));
            // Matches radioButtonStandard, which the designer checks before its CheckedChanged
            // handler is attached, so that handler does not set this value.
            setupType = SetupType.RegisterWithHost;
        }

        public string TapHostAddress
        {
            get
            {
                return tapHostAddress;
            }
            set
            {
                tapHostAddress = value;
            }
        }

        public string LocalIp
        {
            get
            {
                return localIp;
            }
            set
            {
                
                localIp = value;

            }
        }
    

        /// <summary>
        /// Holds "1" after auto-assign is checked and "0" after it is unchecked; it is null until
        /// the check box is first toggled.
        /// </summary>
        public string AssignLocalIp
        {
            get
            {
                return assignLocalIp;
            }
            set
            {
                assignLocalIp = value;
            }
        }
   
        public SetupType SetupType
        {
            get
            {
                return setupType;
            }
        }
        public FormRoot ListenerForm
        {
            set
            {
                listenerForm = value;
            }
        }
        public FormRoot StandardForm
        {
            set
            {
                standardForm = value;
            }
        }
        /// <summary>
        /// Offline and RegisterWithHost lead to the standard form and Listener to the listener
        /// form; any other value gives null. A value assigned to this property goes to the base
        /// property, which this getter does not read.
        /// </summary>
        public override FormRoot NextForm 
        {
            get 
            {
                FormRoot nextForm = null;
                switch ( setupType)
                {
                    case SetupType.Offline:
                    case SetupType.RegisterWithHost:
                        nextForm = standardForm;
                        break;
                    case SetupType.Listener:
                        nextForm = listenerForm;
                        break;
                }
                return nextForm;
            }
            set 
            {
                base.NextForm = value;
            }
        }
    
        /// <summary>
        /// Switching radio buttons raises CheckedChanged on both, so the Checked test lets only the
        /// newly selected button act.
        /// </summary>
        private void radioButtonStandard_CheckedChanged(object sender, System.EventArgs e)
        {
            if( radioButtonStandard.Checked)
            {
                setupType = SetupType.RegisterWithHost;
                buttonNext.Text = "Install >";
                SqlLabel.Visible = true;
                textBoxHostIp.Visible = true;
            }
        }

        private void radioButtonListener_CheckedChanged(object sender, System.EventArgs e)
        {
            if( radioButtonListener.Checked)
            {
                setupType = SetupType.Listener;
                // Listener mode leads to a further form, so the button reads Next rather than
                // Install. The appliance address is hidden because it is not checked in this mode.
                buttonNext.Text = "Next >";
                SqlLabel.Visible = false;
                textBoxHostIp.Visible = false;
            }
        }
        private void textBoxHostIp_TextChanged(object sender, System.EventArgs e)
        {
            tapHostAddress = textBoxHostIp.Text;
           
        }

        private void buttonNext_Click(object sender, System.EventArgs e)
        {
            bool bError = false;
            
            if ((localIp == "" || localIp == null) )
            {
                errorProvider1.SetError(comboBoxHost, "Missing Local Ip Address");
                bError = true;
            }

            if (!radioButtonListener.Checked)
            {

                // Checked only outside listener mode; both errors can be shown at once.
                if (tapHostAddress == "0.0.0.0" || tapHostAddress == "")
                {
                    errorProvider1.SetError(textBoxHostIp, "Missing Applicance Address");
                    bError = true;
                }

            }
          

            // None keeps the modal form open so the user can correct the marked fields; Yes lets
            // it close.
            DialogResult = bError ? DialogResult.None : DialogResult.Yes;
        }

        private void buttonNext_Leave(object sender, System.EventArgs e)
        {
            errorProvider1.SetError(textBoxHostIp, "");
            errorProvider1.SetError(comboBoxHost, "");
        }

    

        private void FormMode_Load(object sender, System.EventArgs e)
        {
            // Starts tapHostAddress from the box text, which is empty unless changed, so the
            // empty-string test in the Next click catches an untouched box instead of seeing null.
            tapHostAddress = textBoxHostIp.Text;

            // Get the available local IPV4 addresses for the machine.

            comboBoxHost.Items.Clear();
            try
            {
                IPHostEntry ipe;

                // The fully qualified name goes in first, then each IPv4 address that DNS returns
                // for it. If the lookup throws, the list keeps only the name and the catch shows a
                // warning.
                string fqdn = EnvironmentEx.FullDnsName;
                comboBoxHost.Items.Add( fqdn);
                ipe = Dns.GetHostEntry( fqdn);
                foreach ( IPAddress ip in ipe.AddressList)
                {
                    if ( ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                    {
                        comboBoxHost.Items.Add( ip.ToString());
                    }
                }
                
               
                // A localIp set before Load is compared with each list entry and shown in the
                // combo box; a null one leaves nothing selected.
                if (localIp != null)
                {
                    int i;
                    for (i = 0; i < comboBoxHost.Items.Count; i++)
                        if (localIp == comboBoxHost.Items[i].ToString())
                            comboBoxHost.SelectedIndex = i;

                    if (i >= comboBoxHost.Items.Count)
                        comboBoxHost.Text = localIp;
                }
                else
                    comboBoxHost.SelectedIndex = -1;
            }
            catch ( Exception ex)
            {
                // Warns with the resource text followed by the exception message; the form stays
                // usable and an address can still be typed.
                string msg = rm.GetString( "QueryAddresses") + "\n\n" + ex.Message;
                MessageBox.Show( msg, rm.GetString( "QueryAddressesCaption"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          

        }

     
        private void comboBoxHost_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedItem is null when the index drops to -1, and localIp is then left unchanged.
            if (comboBoxHost.SelectedItem != null)
                localIp = comboBoxHost.SelectedItem.ToString();
        }

        private void comboBoxHost_TextUpdate(object sender, System.EventArgs e)
        {
            // Wired to TextChanged, so both typed text and text set in code, including by the
            // auto-assign check box, update localIp.
            localIp = comboBoxHost.Text;
        }

        private void AutoAssignCheckBox_CheckedChanged(object sender, EventArgs e)
        {

            if (AutoAssignCheckBox.Checked)
            {
                localIpCopy = localIp;
                localIp = "0.0.0.0";
                comboBoxHost.Text = "0.0.0.0";
                comboBoxHost.Enabled = false;
                assignLocalIp = "1";
               
            }

            else
            {
                localIp = localIpCopy;
                comboBoxHost.Text = localIpCopy;
                comboBoxHost.Enabled = true;
                assignLocalIp = "0";
      
            }
        }
    
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelSetupType = new System.Windows.Forms.Label();
            this.labelSetupExplanation = new System.Windows.Forms.Label();
            this.labelSetupPrefer = new System.Windows.Forms.Label();
            this.radioButtonStandard = new System.Windows.Forms.RadioButton();
            this.radioButtonListener = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxHost = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxHostIp = new System.Windows.Forms.TextBox();
            this.SqlLabel = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.AutoAssignCheckBox = new System.Windows.Forms.CheckBox();
            this.panelTop.SuspendLayout();
            this.groupBoxBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelSetupExplanation);
            this.panelTop.Controls.Add(this.labelSetupType);
            this.panelTop.Controls.SetChildIndex(this.labelSetupType, 0);
            this.panelTop.Controls.SetChildIndex(this.labelSetupExplanation, 0);
            // 
            // buttonNext
            // 
            this.buttonNext.Text = "Install >";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            this.buttonNext.Leave += new System.EventHandler(this.buttonNext_Leave);
            // 
            // labelSetupType
            // 
            this.labelSetupType.AutoSize = true;
            this.labelSetupType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSetupType.Location = new System.Drawing.Point(39, 9);
            this.labelSetupType.Name = "labelSetupType";
            this.labelSetupType.Size = new System.Drawing.Size(91, 17);
            this.labelSetupType.TabIndex = 2;
            this.labelSetupType.Text = "Setup Type";
            // 
            // labelSetupExplanation
            // 
            this.labelSetupExplanation.AutoSize = true;
            this.labelSetupExplanation.Location = new System.Drawing.Point(60, 26);
            this.labelSetupExplanation.Name = "labelSetupExplanation";
            this.labelSetupExplanation.Size = new System.Drawing.Size(312, 17);
            this.labelSetupExplanation.TabIndex = 3;
            this.labelSetupExplanation.Text = "Select the setup type that best suits your needs.";
            // 
            // labelSetupPrefer
            // 
            this.labelSetupPrefer.AutoSize = true;
            this.labelSetupPrefer.Location = new System.Drawing.Point(39, 77);
            this.labelSetupPrefer.Name = "labelSetupPrefer";
            this.labelSetupPrefer.Size = new System.Drawing.Size(251, 17);
            this.labelSetupPrefer.TabIndex = 2;
            this.labelSetupPrefer.Text = "Select mode GIM Client should start in:";
            // 
            // radioButtonStandard
            // 
            this.radioButtonStandard.AutoSize = true;
            this.radioButtonStandard.Checked = true;
            this.radioButtonStandard.Location = new System.Drawing.Point(60, 111);
            this.radioButtonStandard.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonStandard.Name = "radioButtonStandard";
            this.radioButtonStandard.Size = new System.Drawing.Size(126, 21);
            this.radioButtonStandard.TabIndex = 3;
            this.radioButtonStandard.TabStop = true;
            this.radioButtonStandard.Text = "Standard Mode";
            this.radioButtonStandard.UseVisualStyleBackColor = true;
            this.radioButtonStandard.CheckedChanged += new System.EventHandler(this.radioButtonStandard_CheckedChanged);
            // 
            // radioButtonListener
            // 
            this.radioButtonListener.AutoSize = true;
            this.radioButtonListener.Location = new System.Drawing.Point(60, 195);
            this.radioButtonListener.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.radioButtonListener.Name = "radioButtonListener";
            this.radioButtonListener.Size = new System.Drawing.Size(119, 21);
            this.radioButtonListener.TabIndex = 5;
            this.radioButtonListener.Text = "Listener Mode";
            this.radioButtonListener.UseVisualStyleBackColor = true;
            this.radioButtonListener.CheckedChanged += new System.EventHandler(this.radioButtonListener_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(60, 143);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(247, 37);
            this.label1.TabIndex = 6;
            this.label1.Text = "GIM is connected to specified Appliance Address";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(60, 229);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(262, 41);
            this.label2.TabIndex = 7;
            this.label2.Text = "GIM is remotely activated from an appliance to create connection";
            // 
            // comboBoxHost
            // 
            this.comboBoxHost.FormattingEnabled = true;
            this.comboBoxHost.Location = new System.Drawing.Point(388, 140);
            this.comboBoxHost.Name = "comboBoxHost";
            this.comboBoxHost.Size = new System.Drawing.Size(236, 24);
            this.comboBoxHost.TabIndex = 13;
            this.comboBoxHost.SelectedIndexChanged += new System.EventHandler(this.comboBoxHost_SelectedIndexChanged);
            this.comboBoxHost.TextChanged += new System.EventHandler(this.comboBoxHost_TextUpdate);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(388, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(222, 17);
            this.label3.TabIndex = 12;
            this.label3.Text = "Enter the Local IP address to use:";
            this.label3.UseWaitCursor = true;
            // 
            // textBoxHostIp
            // 
            this.textBoxHostIp.Location = new System.Drawing.Point(388, 205);
            this.textBoxHostIp.Name = "textBoxHostIp";
            this.textBoxHostIp.Size = new System.Drawing.Size(236, 22);
            this.textBoxHostIp.TabIndex = 11;
            this.textBoxHostIp.TextChanged += new System.EventHandler(this.textBoxHostIp_TextChanged);
            // 
            // SqlLabel
            // 
            this.SqlLabel.AutoSize = true;
            this.SqlLabel.Location = new System.Drawing.Point(388, 180);
            this.SqlLabel.Name = "SqlLabel";
            this.SqlLabel.Size = new System.Drawing.Size(126, 17);
            this.SqlLabel.TabIndex = 10;
            this.SqlLabel.Text = "Appliance Address";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // AutoAssignCheckBox
            // 
            this.AutoAssignCheckBox.AutoSize = true;
            this.AutoAssignCheckBox.Location = new System.Drawing.Point(388, 249);
            this.AutoAssignCheckBox.Name = "AutoAssignCheckBox";
            this.AutoAssignCheckBox.Size = new System.Drawing.Size(159, 21);
            this.AutoAssignCheckBox.TabIndex = 15;
            this.AutoAssignCheckBox.Text = "Auto Assign Local IP";
            this.AutoAssignCheckBox.UseVisualStyleBackColor = true;
            this.AutoAssignCheckBox.CheckedChanged += new System.EventHandler(this.AutoAssignCheckBox_CheckedChanged);
            // 
            // FormMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 392);
            this.Controls.Add(this.AutoAssignCheckBox);
            this.Controls.Add(this.comboBoxHost);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxHostIp);
            this.Controls.Add(this.SqlLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.radioButtonListener);
            this.Controls.Add(this.radioButtonStandard);
            this.Controls.Add(this.labelSetupPrefer);
            this.Name = "FormMode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormMode";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormMode_Load);
            this.Controls.SetChildIndex(this.labelSetupPrefer, 0);
            this.Controls.SetChildIndex(this.radioButtonStandard, 0);
            this.Controls.SetChildIndex(this.radioButtonListener, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.groupBoxBottom, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.SqlLabel, 0);
            this.Controls.SetChildIndex(this.textBoxHostIp, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.comboBoxHost, 0);
            this.Controls.SetChildIndex(this.AutoAssignCheckBox, 0);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.groupBoxBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion
    }
}
