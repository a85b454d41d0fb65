/*
 * Collects five optional text settings for listener mode: a key file, a certificate file, a CA
 * file, a shared value and a port. Each setting is shown in a text box prefilled with a default.
 * Each private string mirrors its text box, first when the form loads and then on every text
 * change, and the public properties read those strings. The Next button is labelled "Install >"
 * and returns DialogResult.Yes.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using IBM.Selnetec.Installer;
using IBM.Selnetec.Interop;
using IBM.Selnetec.BaseForms;
using System.Diagnostics;

namespace GimInstaller
{
	[DebuggerDisplay("FormHostIp")]
	public class FormListenerOptional : FormBase
	{
		/// <summary>
		/// Backing strings for the properties; they stay null until Load copies the text boxes into
		/// them.
		/// </summary>
		private string key;
		private string cert;
		private string caFile;
		private string port;
        private string shared;

		private Label labelSetupType;
		private Label labelSetupPrefer;
		private Label labelKey;
		private TextBox textBoxKey;
		private Label labelCertificate;
		private Label labelCaFile;
		private TextBox textBoxCertificate;
		private TextBox textBoxCAFile;
        private TextBox textBoxShared;
        private Label labelShared;
        private TextBox textBoxHostPort;
        private Label labelIpPort;
        private Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FormListenerOptional()
		{
			//
			// Required for windows form designer support
			//
			InitializeComponent();
			// Pressing Enter triggers the Next button, which InitializeComponent sets to return
			// DialogResult.Yes.
			AcceptButton = this.buttonNext;
            
            
		}

		/// <summary>
		/// These setters change only the backing fields and not the text boxes, so the shown text
		/// and the property can differ until the next text change.
		/// </summary>
		public string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}

		public string Cert
		{
			get
			{
				return this.cert;
			}
			set
			{
				this.cert = value;
			}
		}
		public string CaFile
		{
			get
			{
				return this.caFile;
			}
			set
			{
				this.caFile = value;
			}
		}
		public string Port
		{
			get
			{
				return this.port;
			}
			set
			{
				this.port = value;
			}
		}
        public string Shared
        {
            get
            {
                return this.shared;
            }
            set
            {
                this.shared = value;
            }
        }
		/// <summary>
		/// Copies the designer defaults because InitializeComponent sets each Text before attaching
		/// its TextChanged handler, so no handler fires for them. Any value set through a property
		/// before Load is replaced here.
		/// </summary>
		private void FormListenerOptional_Load(object sender, System.EventArgs e)
		{
			key = textBoxKey.Text;
			cert = textBoxCertificate.Text;
			caFile = textBoxCAFile.Text;
			port = textBoxHostPort.Text;
            shared = textBoxShared.Text;
			
		}

		private void textBoxKey_TextChanged(object sender, System.EventArgs e)
		{
			key = textBoxKey.Text;
		}

		private void textBoxCertificate_TextChanged(object sender, System.EventArgs e)
		{
			cert = textBoxCertificate.Text;
		}

		private void textBoxCAFile_TextChanged(object sender, System.EventArgs e)
		{
			caFile = textBoxCAFile.Text;
		}
        private void textBoxShared_TextChanged(object sender, System.EventArgs e)
        {
            shared = textBoxShared.Text;
        }
		private void textBoxHostPort_TextChanged(object sender, System.EventArgs e)
		{
			port = textBoxHostPort.Text;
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
            this.labelSetupType = new System.Windows.Forms.Label();
            this.labelSetupPrefer = new System.Windows.Forms.Label();
            this.labelKey = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.labelCertificate = new System.Windows.Forms.Label();
            this.labelCaFile = new System.Windows.Forms.Label();
            this.textBoxCertificate = new System.Windows.Forms.TextBox();
            this.textBoxCAFile = new System.Windows.Forms.TextBox();
            this.textBoxShared = new System.Windows.Forms.TextBox();
            this.labelShared = new System.Windows.Forms.Label();
            this.textBoxHostPort = new System.Windows.Forms.TextBox();
            this.labelIpPort = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.groupBoxBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelSetupType);
            this.panelTop.Controls.SetChildIndex(this.labelSetupType, 0);
            // 
            // buttonNext
            // 
            this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonNext.Text = "Install >";
            // 
            // labelSetupType
            // 
            this.labelSetupType.AutoSize = true;
            this.labelSetupType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSetupType.Location = new System.Drawing.Point(39, 9);
            this.labelSetupType.Name = "labelSetupType";
            this.labelSetupType.Size = new System.Drawing.Size(312, 17);
            this.labelSetupType.TabIndex = 3;
            this.labelSetupType.Text = "Optional GIM Listener Mode Configuration";
            // 
            // labelSetupPrefer
            // 
            this.labelSetupPrefer.AutoSize = true;
            this.labelSetupPrefer.Location = new System.Drawing.Point(121, 71);
            this.labelSetupPrefer.Name = "labelSetupPrefer";
            this.labelSetupPrefer.Size = new System.Drawing.Size(527, 17);
            this.labelSetupPrefer.TabIndex = 3;
            this.labelSetupPrefer.Text = "Enter a customer key, certificate, shared secret or listening port to be used by " +
    "GIM";
            // 
            // labelKey
            // 
            this.labelKey.AutoSize = true;
            this.labelKey.Location = new System.Drawing.Point(88, 115);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(32, 17);
            this.labelKey.TabIndex = 4;
            this.labelKey.Text = "Key";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(276, 115);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(285, 22);
            this.textBoxKey.TabIndex = 5;
            this.textBoxKey.Text = "gimListenerServer.key.pem";
            this.textBoxKey.TextChanged += new System.EventHandler(this.textBoxKey_TextChanged);
            // 
            // labelCertificate
            // 
            this.labelCertificate.AutoSize = true;
            this.labelCertificate.Location = new System.Drawing.Point(88, 155);
            this.labelCertificate.Name = "labelCertificate";
            this.labelCertificate.Size = new System.Drawing.Size(71, 17);
            this.labelCertificate.TabIndex = 6;
            this.labelCertificate.Text = "Certificate";
            // 
            // labelCaFile
            // 
            this.labelCaFile.AutoSize = true;
            this.labelCaFile.Location = new System.Drawing.Point(88, 195);
            this.labelCaFile.Name = "labelCaFile";
            this.labelCaFile.Size = new System.Drawing.Size(52, 17);
            this.labelCaFile.TabIndex = 7;
            this.labelCaFile.Text = "CA File";
            // 
            // textBoxCertificate
            // 
            this.textBoxCertificate.Location = new System.Drawing.Point(276, 155);
            this.textBoxCertificate.Name = "textBoxCertificate";
            this.textBoxCertificate.Size = new System.Drawing.Size(285, 22);
            this.textBoxCertificate.TabIndex = 8;
            this.textBoxCertificate.Text = "gimListenerServer.cert.pem";
            this.textBoxCertificate.TextChanged += new System.EventHandler(this.textBoxCertificate_TextChanged);
            // 
            // textBoxCAFile
            // 
            this.textBoxCAFile.Location = new System.Drawing.Point(276, 195);
            this.textBoxCAFile.Name = "textBoxCAFile";
            this.textBoxCAFile.Size = new System.Drawing.Size(285, 22);
            this.textBoxCAFile.TabIndex = 9;
            this.textBoxCAFile.Text = "gim_ca.pem";
            this.textBoxCAFile.TextChanged += new System.EventHandler(this.textBoxCAFile_TextChanged);
            // 
            // textBoxShared
            // 
            this.textBoxShared.Location = new System.Drawing.Point(276, 235);
            this.textBoxShared.Name = "textBoxShared";
            this.textBoxShared.Size = new System.Drawing.Size(285, 22);
            this.textBoxShared.TabIndex = 11;
            this.textBoxShared.Text = "XXgim_shared_secretXX";
            this.textBoxShared.TextChanged += new System.EventHandler(this.textBoxShared_TextChanged);
            // 
            // labelShared
            // 
            this.labelShared.AutoSize = true;
            this.labelShared.Location = new System.Drawing.Point(88, 235);
            this.labelShared.Name = "labelShared";
            this.labelShared.Size = new System.Drawing.Size(103, 17);
            this.labelShared.TabIndex = 10;
            this.labelShared.Text = "Shared_Secret";
            // 
            // textBoxHostPort
            // 
            this.textBoxHostPort.Location = new System.Drawing.Point(276, 275);
            this.textBoxHostPort.Name = "textBoxHostPort";
            this.textBoxHostPort.Size = new System.Drawing.Size(285, 22);
            this.textBoxHostPort.TabIndex = 13;
            this.textBoxHostPort.Text = "8445";
            this.textBoxHostPort.TextChanged += new System.EventHandler(this.textBoxHostPort_TextChanged);
            // 
            // labelIpPort
            // 
            this.labelIpPort.AutoSize = true;
            this.labelIpPort.Location = new System.Drawing.Point(88, 275);
            this.labelIpPort.Name = "labelIpPort";
            this.labelIpPort.Size = new System.Drawing.Size(33, 17);
            this.labelIpPort.TabIndex = 12;
            this.labelIpPort.Text = "port";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(34, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 17);
            this.label1.TabIndex = 14;
            this.label1.Text = "(Optional) ";
            // 
            // FormListenerOptional
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(674, 392);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxHostPort);
            this.Controls.Add(this.labelIpPort);
            this.Controls.Add(this.textBoxShared);
            this.Controls.Add(this.labelShared);
            this.Controls.Add(this.textBoxCAFile);
            this.Controls.Add(this.textBoxCertificate);
            this.Controls.Add(this.labelCaFile);
            this.Controls.Add(this.labelCertificate);
            this.Controls.Add(this.textBoxKey);
            this.Controls.Add(this.labelKey);
            this.Controls.Add(this.labelSetupPrefer);
            this.Name = "FormListenerOptional";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormListener";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormListenerOptional_Load);
            this.Controls.SetChildIndex(this.labelSetupPrefer, 0);
            this.Controls.SetChildIndex(this.labelKey, 0);
            this.Controls.SetChildIndex(this.textBoxKey, 0);
            this.Controls.SetChildIndex(this.labelCertificate, 0);
            this.Controls.SetChildIndex(this.labelCaFile, 0);
            this.Controls.SetChildIndex(this.textBoxCertificate, 0);
            this.Controls.SetChildIndex(this.textBoxCAFile, 0);
            this.Controls.SetChildIndex(this.labelShared, 0);
            this.Controls.SetChildIndex(this.textBoxShared, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.groupBoxBottom, 0);
            this.Controls.SetChildIndex(this.labelIpPort, 0);
            this.Controls.SetChildIndex(this.textBoxHostPort, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.groupBoxBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}


		#endregion
	}
}
