// Stand-in for the installer framework's page forms (IBM.Selnetec.BaseForms), which can't be had:
// the base forms GimInstaller's pages derive from, written from those pages.
using System.Windows.Forms;

namespace IBM.Selnetec.BaseForms
{
	/// <summary>
	/// A page of the installer's wizard. The installer shows a page, and when the page closes with
	/// DialogResult.Yes it goes on to NextForm; null ends the wizard.
	/// </summary>
	public class FormRoot : Form
	{
		private FormRoot nextForm;

		public virtual FormRoot NextForm
		{
			get
			{
				return nextForm;
			}
			set
			{
				nextForm = value;
			}
		}
	}	// End of Class "FormRoot"
}
