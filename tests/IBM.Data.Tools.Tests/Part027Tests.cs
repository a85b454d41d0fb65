// The GIM installer's setup-type page, shown modal as the installer shows it: Install with
// an empty field keeps the page open (its check marks the field), and with both addresses it closes
// the page to go on. The settings an earlier install saved, read again by the next.
using System.Windows.Forms;
using GimInstaller;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part027Tests
	{
		[Fact]
		public void InstallWithAnEmptyFieldKeepsTheSetupTypePageOpenAndWithBothAddressesGoesOn()
		{
			FormMode page = new FormMode();
			int closings = 0, closingsWhenEmpty = -1;
			page.FormClosing += delegate { closings++; };
			page.Shown += delegate
			{
				page.AcceptButton.PerformClick();
				closingsWhenEmpty = closings;
				page.LocalIp = "10.1.2.3";
				page.TapHostAddress = "10.9.9.9";
				page.AcceptButton.PerformClick();
			};

			Assert.Equal(DialogResult.Yes, page.ShowDialog());
			Assert.Equal(0, closingsWhenEmpty);
		}

		// The settings an earlier install saved, read again by the next: a value with an equals sign
		// (a base64 shared secret) is kept whole.
		[Fact]
		public void AnEarlierInstallsSettingWithAnEqualsSignIsReadWhole()
		{
			string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Installer.ini");
			System.IO.File.WriteAllText(path, "[GIM]\nSHARED_SECRET=c2VjcmV0=\n");
			System.Type iniFile = typeof(FormMode).Assembly.GetType("GimInstaller.IniFile");
			object ini = System.Activator.CreateInstance(iniFile, true);
			System.Reflection.BindingFlags internals = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

			iniFile.GetMethod("Load", internals).Invoke(ini, new object[] { path });

			Assert.Equal("c2VjcmV0=", iniFile.GetMethod("GetParameter", internals).Invoke(ini, new object[] { "GIM", "SHARED_SECRET" }));
		}
	}
}
