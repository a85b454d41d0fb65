using System;
using System.IO;
using System.Windows.Forms;
using GimInstaller.Properties;
using IBM.Selnetec.BaseForms;
using IBM.Selnetec.Installer;

namespace GimInstaller
{
	/// <summary>
	/// The installer's wizard: the setup-type page (FormMode) and, for a listener, the optional
	/// listener page (FormListenerOptional). When the last page closes with Yes, the choices are
	/// written to the client's INI file, "&lt;product&gt;.ini" beside the installer, in the group
	/// GIM; a page closed any other way ends the wizard and writes nothing.
	/// </summary>
	internal class GimInstaller : IDisposable
	{
		private const string IniGroup = "GIM";
		private string productName;
		private string companyName;
		private string version;
		private FormMode formMode;
		private FormListenerOptional formListener;

		internal GimInstaller(string productName, string companyName, string version)
		{
			this.productName = productName;
			this.companyName = companyName;
			this.version = version;
			formMode = new FormMode();
			formListener = new FormListenerOptional();
			// Register With Host finishes on the setup-type page (its button reads "Install >");
			// Listener goes on to the listener page.
			formMode.ListenerForm = formListener;
			formMode.Text = formListener.Text = companyName + " " + productName + " " + version + " Setup";
		}

		/// <summary>
		/// Shows the pages from firstForm on (null: the setup-type page) and saves the choices.
		/// </summary>
		internal void Run(FormRoot firstForm)
		{
			for (FormRoot form = firstForm ?? formMode; form != null; form = form.NextForm)
			{
				if (form.ShowDialog() != DialogResult.Yes)
					return;
			}

			string iniPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, productName + ".ini");
			try
			{
				IniFile ini = new IniFile();
				ini.ParserError += delegate(object sender, ParserEventArgs args)
				{
					MessageBox.Show(args.Message + " " + args.Line, productName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				};
				// Settings of an earlier install that this wizard does not ask for are kept.
				if (File.Exists(iniPath))
					ini.Load(iniPath);
				if (!ini.ContainsGroup(IniGroup))
					ini.AddGroup(IniGroup);
				ini.UpdateParameter(IniGroup, "SETUP_TYPE", formMode.SetupType.ToString());
				ini.UpdateParameter(IniGroup, "LOCAL_IP", formMode.LocalIp);
				ini.UpdateParameter(IniGroup, "AUTO_ASSIGN_LOCAL_IP", formMode.AssignLocalIp ?? "0");
				if (formMode.SetupType == SetupType.Listener)
				{
					ini.UpdateParameter(IniGroup, "KEY", formListener.Key);
					ini.UpdateParameter(IniGroup, "CERT", formListener.Cert);
					ini.UpdateParameter(IniGroup, "CA_FILE", formListener.CaFile);
					ini.UpdateParameter(IniGroup, "SHARED_SECRET", formListener.Shared);
					ini.UpdateParameter(IniGroup, "PORT", formListener.Port);
				}
				else
				{
					ini.UpdateParameter(IniGroup, "TAP_HOST", formMode.TapHostAddress);
				}
				ini.Save(iniPath);
				MessageBox.Show(String.Format(Resources.WizardSuccessProduct, productName, iniPath), productName);
			}
			catch (Exception ex)
			{
				MessageBox.Show(Resources.SaveIniFile + "\n\n" + ex.Message, productName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public void Dispose()
		{
			formListener.Dispose();
			formMode.Dispose();
		}
	}	// End of Class "GimInstaller"
}
