/*
 * Provides a COM-creatable moniker that names one variable inside a DB2 routine. It wraps a
 * db2vcxml VariableMoniker. VariableName is kept on that wrapper, while every routine property is
 * read and written on the routine moniker it carries, reusing DebuggerMoniker's routine type
 * conversions. The Moniker property returns that routine moniker's string, and ToString returns
 * the string of the whole variable moniker.
 */
using System;
using IBM.Data.Tools.db2psmd;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace IBM.Data.Tools.DebuggerMonikers
{
	/// <summary>
	/// Object available to users to build a routine variable moniker
	/// </summary>
	[
	ClassInterface(ClassInterfaceType.None),
	Guid("d284241c-ab37-42e5-bd32-5766ad67a383"),
	ProgId("IBM.db2vdbgc.VariableMoniker"),
	ComVisible(true), AutomationProxy(true)
	]
	public class DebuggerVariableMoniker : IVariableMoniker2
	{
		private IBM.Data.Tools.db2vcxml.VariableMoniker innerVariableMoniker;

		/// <summary>
		/// Unlike DebuggerMoniker, this constructor does no null checks of its own. An unknown
		/// RoutineType throws from ToMonikerRoutineType before the inner moniker is built.
		/// </summary>
		public DebuggerVariableMoniker(
			RoutineType type, 
			string schema, 
			string specificSchema, 
			string specificName, 
			string name, 
			string providerName, 
			string connectionString, 
			string variableName, 
			string versionName
			)
		{
			// Arguments go to the inner constructor in an order that differs from this
			// constructor's parameters: connection string, variable name and version come before
			// name and provider. Keep this order matched to that constructor when editing.
			this.innerVariableMoniker = new IBM.Data.Tools.db2vcxml.VariableMoniker(
				IBM.Data.Tools.DebuggerMonikers.DebuggerMoniker.ToMonikerRoutineType(type),
				schema,
				specificSchema,
				specificName,
				connectionString,
				variableName,
				versionName,
				name,
				providerName
			);
		}

		/// <summary>
		/// The string is passed to the inner VariableMoniker without any checks.
		/// </summary>
		public DebuggerVariableMoniker(string moniker)
		{
			this.innerVariableMoniker = new IBM.Data.Tools.db2vcxml.VariableMoniker(moniker);
		}

		string IVariableMoniker2.ConnectionString
		{
			get 
			{
				// Routine properties live on the inner routine moniker, so changing them here also
				// changes what the Moniker property returns.
				return this.innerVariableMoniker.Moniker.ConnectionString;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerVariableMoniker.Moniker.ConnectionString = value;
			}
		}

		string IVariableMoniker2.Name
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.Name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerVariableMoniker.Moniker.Name = value;
			}
		}
		
		string IVariableMoniker2.ProviderName
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.ProviderName;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerVariableMoniker.Moniker.ProviderName = value;
			}
		}
		
		RoutineType IVariableMoniker2.RoutineType
		{
			get 
			{
				return DebuggerMoniker.Convert(this.innerVariableMoniker.Moniker.Type);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerVariableMoniker.Moniker.Type = DebuggerMoniker.ToMonikerRoutineType(value);
			}
		}

		string IVariableMoniker2.Schema
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.Schema;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerVariableMoniker.Moniker.Schema = value;
			}
		}
		
		string IVariableMoniker2.SpecificName
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.SpecificName;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerVariableMoniker.Moniker.SpecificName = value;
			}
		}

        public override string ToString()
        {
            return this.innerVariableMoniker.ToString();
        }

		string IVariableMoniker2.VariableName 
		{
			get 
			{
				return this.innerVariableMoniker.VariableName;
			}
			set 
			{
				this.innerVariableMoniker.VariableName = value;
			}
		}

		/// <summary>
		/// Read-only; it returns the routine moniker's own ToString result, not the full variable
		/// moniker string that ToString gives.
		/// </summary>
		string IVariableMoniker2.Moniker
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.ToString();
			}
		}

		string IVariableMoniker2.SpecificSchema 
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.SpecificSchema;
			}
			set 
			{
				this.innerVariableMoniker.Moniker.SpecificSchema = value;
			}
		}
			
		string IVariableMoniker2.Version 
		{
			get 
			{
				return this.innerVariableMoniker.Moniker.Version;
			}
			set 
			{
				this.innerVariableMoniker.Moniker.Version = value;
			}
		}
	}
}
