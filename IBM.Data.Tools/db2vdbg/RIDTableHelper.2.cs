/*
 * Exposes two COM-creatable factories that hand out debugger objects through their interfaces: one
 * builds a routine, the other builds a variable moniker. Each method forwards its arguments
 * straight to a constructor and returns the new object. No state is kept between calls, so callers
 * can use either factory in any order.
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
	/// IRoutineFactory COM provider for MDE.
	/// </summary>
	[ComVisible(true)]
	[Guid("fd5efdf0-fa60-472d-af8a-75cfc2f982c1")]
	[ProgId("IBM.db2vdbgc.RoutineFactory")]
	[ClassInterface(ClassInterfaceType.None)]
	[AutomationProxy(true)]
	public class RoutineFactory : IRoutineFactory
	{
		#region IRoutineFactory Members

		/// <summary>
		/// Arguments pass to the client Routine constructor in the same order they arrive, and its
		/// last two string parameters always receive empty strings.
		/// </summary>
		public IRoutine CreateRoutine(string name, string schemaName, string specificName, string connectionName, RoutineType type)
		{
			return new IBM.Data.Tools.Debugger.Client.Routine(name, schemaName, specificName, connectionName, type, "", "");
		}

		#endregion
	}


	/// <summary>
	/// IVariableMonikerFactory COM provider for MDE.
	/// </summary>
	[ComVisible(true)]
	[Guid("c05903be-e6b7-4661-a51f-8f010e9d10d0")]
	[ProgId("IBM.db2vdbgc.VariableMonikerFactory")]
	[ClassInterface(ClassInterfaceType.None)]
	[AutomationProxy(true)]

	public class VariableMonikerFactory : IVariableMonikerFactory
	{
		#region IVariableMonikerFactory Members
		/// <summary>
		/// All nine values go unchanged and in the same order to the VariableMoniker constructor;
		/// the debug connection and debug schema stay separate from the routine's own connection
		/// and schema.
		/// </summary>
		public IVariableMoniker2 CreateMoniker(RoutineType type, string connectionName, 
			string sourceName, string schemaName, string specificName, string debugConnectionName, 
			string debugSchemaName, string name, string varName)
		{
			return new VariableMoniker(type, connectionName, sourceName, schemaName, specificName, debugConnectionName, 
				debugSchemaName, name, varName);
		}

		/// <summary>
		/// Use this instead of CreateMoniker when the caller holds a moniker in its single-string
		/// form; turning that string into fields is left to the VariableMoniker constructor.
		/// </summary>
		public IVariableMoniker2 CreateMonikerFromString(string variableMonikerString)
		{
			return new VariableMoniker(variableMonikerString);
		}

		#endregion
	}
}
