using System.Windows.Forms.Design;

namespace IBM.Data.DB2.VSIP.Wizards
{
	/// <summary>
	/// The root designer the wizard hoster forms name in their DesignerAttribute: the forms'
	/// document designer, so that a wizard form opens in the forms designer with its UI manager
	/// widget on it.
	/// </summary>
	public class IBMVSWizardWidgetHosterFormDesigner : DocumentDesigner
	{
	}
}
