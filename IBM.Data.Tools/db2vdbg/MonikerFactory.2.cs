/*
 * Builds routine monikers for the debug engine over COM, either from separate routine fields or by
 * parsing a moniker string. Both paths hand the work to RoutineMoniker, and only the parsing path
 * adds COM error mapping.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using IBM.Data.Tools.Provider.Common;
using IBM.Data.Tools.CommandManagement;
using IBM.Data.Tools.db2vmdlx;
using IBM.Data.Tools.db2vcxml;
using IBM.Data.Tools.db2vpxml;
using IBM.Data.Tools.db2vpdll;
using IBM.Data.Tools.Debugger;
using IBM.Data.Tools.VSCache;
using IBM.Data.Tools.db2vutlx;

namespace IBM.Data.Tools.db2vdbg
{
	/// <summary>
	/// IMonikerFactory COM provider for MDE.
	/// </summary>
	[ComVisible(true)]
	[Guid("dfa1e15d-1a19-460a-a629-b6ab9bcef134")]
	[ProgId("IBM.db2vdbgc.MonikerFactory")]
	[ClassInterface(ClassInterfaceType.None)]
	[AutomationProxy(true)]

	public class MonikerFactory : IMonikerFactory 
	{
		#region IMonikerFactory Members

		public IMoniker2 CreateMoniker(RoutineType type, string connectionName, string sourceName, string schemaName, 
			string specificName, string debugConnectionName, string debugSchemaName, string name)
		{
			// Arguments pass by position, and the fifth to seventh reach the constructor as
			// debugSchemaName, debugConnectionName, specificName, so keep that order if either
			// signature changes.
			return new RoutineMoniker(type, connectionName, sourceName, schemaName, debugSchemaName, debugConnectionName, specificName, name);
		}

		public IMoniker2 CreateMonikerFromString(string monikerString)
		{
			// we need to wrap our exceptions into COM exceptions to transfer
			// our HR codes across the Debugger engines and DE.
			try
			{
				return new RoutineMoniker(monikerString);
			}
			catch(ConnectionXmlException die)
			{
				// Only a ConnectionXmlException becomes a COMException, keeping its message and
				// carrying E_INVALID_MONIKER_FORMAT as the HRESULT; any other exception passes
				// through unchanged.
				throw new System.Runtime.InteropServices.COMException(die.Message, (int)DebuggerDatabaseHRCodes.E_INVALID_MONIKER_FORMAT);
			}
		}

		#endregion
	}
}
