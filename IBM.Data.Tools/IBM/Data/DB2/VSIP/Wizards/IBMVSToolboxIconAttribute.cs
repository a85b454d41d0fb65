using System;

namespace IBM.Data.DB2.VSIP.Wizards
{
	/// <summary>
	/// Names the icon file that stands for a wizard form in the toolbox, e.g.
	/// [IBMVSToolboxIconAttribute("WIZARD_VIEW_NEW.ico")] on the view wizard.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class IBMVSToolboxIconAttribute : Attribute
	{
		private string m_iconFileName;

		public IBMVSToolboxIconAttribute(string iconFileName)
		{
			m_iconFileName = iconFileName;
		}

		public string IconFileName
		{
			get { return m_iconFileName; }
		}
	}
}
