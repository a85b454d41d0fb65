/*
 * Foreign key property set that differs from ForeignKeyPropertiesDB2 only in using the
 * short-version helper when it generates default names.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using IBM.Data.Tools.BravoZa;
using IBM.Data.Tools.Property;
using IBM.Data.Tools.Utilities.Common;

namespace IBM.Data.Tools.Provider.DB2.zSeries
{
	public class ForeignKeyPropertiesZ : ForeignKeyPropertiesDB2
	{
		public ForeignKeyPropertiesZ()
		{
		}

		public ForeignKeyPropertiesZ(q fk) : base(fk)
		{
		}

		public override string GetANewName()
		{
			return UIUtilities.GetANewName_ShortVersion(CNLS.loadString("DEFAULT_FKEY_NAME"));
		}
	}
}
