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
