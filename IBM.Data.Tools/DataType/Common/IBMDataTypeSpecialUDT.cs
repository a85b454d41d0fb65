/*
 * Declares an empty, COM-hidden subclass of IBMDataTypeInteger; through that class every member
 * resolves to VSDataType's placeholder implementation.
 */
using System.Runtime.InteropServices;

using IBM.Data.Tools.Common;
using IBM.Data.Tools.Common.EventArgs;
using IBM.Data.Tools.Utilities.Common;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.DataType.Common
{
	[ClassInterface(ClassInterfaceType.None), ComVisible(false)]
	public class IBMDataTypeSpecialUDT: IBMDataTypeInteger
	{
		public IBMDataTypeSpecialUDT()
		{
		}
	}
}
