// Stand-in for the installer framework's setup types (IBM.Selnetec.Installer), which can't be had,
// written from GimInstaller's FormMode.
namespace IBM.Selnetec.Installer
{
	/// <summary>
	/// How the installed client starts: registered with an appliance, remotely activated as a
	/// listener, or offline.
	/// </summary>
	public enum SetupType
	{
		RegisterWithHost,
		Listener,
		Offline
	}
}
