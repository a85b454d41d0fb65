namespace IBM.Data.Tools.Utilities
{
	/// <summary>
	/// The wizard accept-button choices the data adapter wizard casts to the wizard control's
	/// ActiproSoftware.Wizard.WizardAcceptButtonDefault; each value equals the member of the same
	/// name there.
	/// </summary>
	public enum WizardAcceptButtonDefault
	{
		No = (int)ActiproSoftware.Wizard.WizardAcceptButtonDefault.No,
		Finish = (int)ActiproSoftware.Wizard.WizardAcceptButtonDefault.Finish
	}
}
