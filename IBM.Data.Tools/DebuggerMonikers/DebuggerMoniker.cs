/*
 * Provides a COM-creatable moniker that identifies a DB2 routine to debug (stored procedure,
 * user-defined function, statement or trigger) by schema, specific names, provider, connection
 * string and version. It wraps a db2vcxml Moniker and forwards every IMoniker2 property to it,
 * translating the routine type between the public RoutineType enum and the inner moniker's type
 * values. An instance is built either from its parts or from a moniker string handed to the inner
 * moniker, and ToString returns the inner moniker's string.
 */
using System;
using IBM.Data.Tools.db2psmd;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using IBM.Data.Tools.db2vcxml;

namespace IBM.Data.Tools.DebuggerMonikers
{
	/// <summary>
	/// Object available to users to build a routine moniker
	/// </summary>
	[
	ClassInterface(ClassInterfaceType.None),
	Guid("1c56cf2c-6b0f-44c5-a06a-42d202ac22e8"),
	ProgId("IBM.db2vdbgc.Moniker"),
	ComVisible(true), AutomationProxy(true)
	]
	public class DebuggerMoniker : IMoniker2
	{
		/// <summary>
		/// Holds all the state of this object; every property and ToString delegate to it.
		/// </summary>
		private IBM.Data.Tools.db2vcxml.Moniker innerMoniker;

		/// <summary>
		/// Every string argument must be non-null, and all are checked before the type is examined.
		/// A null schema, specific schema or specific name raises ArgumentNullException, and the
		/// other four raise ArgumentException. Empty strings are accepted.
		/// </summary>
		public DebuggerMoniker(RoutineType type, string schema, string specificSchema, string specificName, string name, string providerName, string connectionString, string versionName)
		{
			if (schema == null) 
			{
				throw new System.ArgumentNullException("");
			}
			if (specificSchema == null) 
			{
				throw new System.ArgumentNullException("");
			}
			if (specificName == null) 
			{
				throw new System.ArgumentNullException("");
			}
			if (name == null) 
			{
				throw new System.ArgumentException("");
			}
			if (providerName == null) 
			{
				throw new System.ArgumentException("");
			}
			if (connectionString == null) 
			{
				throw new System.ArgumentException("");
			}
			if (versionName == null) 
			{
				throw new System.ArgumentException("");
			}
			// Each of the four RoutineType values selects the matching inner type value. Any other
			// value, such as an out-of-range cast integer, throws ArgumentException carrying the
			// value's text.
			switch (type) 
			{
				case RoutineType.SP :
				{
					this.innerMoniker = new IBM.Data.Tools.db2vcxml.Moniker(
						IBM.Data.Tools.db2vcxml.Moniker.SPType,
						schema,
						specificSchema,
						specificName,
						name,
						providerName,
						connectionString,
						versionName
					);
					break;
				}
				case RoutineType.UDF :
				{
					this.innerMoniker = new IBM.Data.Tools.db2vcxml.Moniker(
						IBM.Data.Tools.db2vcxml.Moniker.UDFType,
						schema,
						specificSchema,
						specificName,
						name,
						providerName,
						connectionString,
						versionName
					);
					break;
				}
				case RoutineType.Statement :
				{
					this.innerMoniker = new IBM.Data.Tools.db2vcxml.Moniker(
						IBM.Data.Tools.db2vcxml.Moniker.StatementType,
						schema,
						specificSchema,
						specificName,
						name,
						providerName,
						connectionString,
						versionName
					);
					break;
				}
				case RoutineType.Trigger :
				{
					this.innerMoniker = new IBM.Data.Tools.db2vcxml.Moniker(
						IBM.Data.Tools.db2vcxml.Moniker.TriggerType,
						schema,
						specificSchema,
						specificName,
						name,
						providerName,
						connectionString,
						versionName
					);
					break;
				}
				default :
				{
					throw new System.ArgumentException("" + type.ToString());
				}
			}
		}

		/// <summary>
		/// Only null is rejected here; the string goes to the inner Moniker constructor as it is.
		/// </summary>
		public DebuggerMoniker(string moniker)
		{
			if (moniker == null) throw new System.ArgumentNullException("");
			this.innerMoniker = new IBM.Data.Tools.db2vcxml.Moniker(moniker);
		}
		
		/// <summary>
		/// The IMoniker2 members are implemented explicitly, so they can be reached only through
		/// the interface or COM, not through a DebuggerMoniker reference.
		/// </summary>
		string IMoniker2.ConnectionString
		{
			get 
			{
				return this.innerMoniker.ConnectionString;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerMoniker.ConnectionString = value;
			}
		}
		string IMoniker2.Name
		{
			get 
			{
				return this.innerMoniker.Name;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerMoniker.Name = value;
			}
		}
		string IMoniker2.ProviderName
		{
			get 
			{
				return this.innerMoniker.ProviderName;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerMoniker.ProviderName = value;
			}
		}
		/// <summary>
		/// Reading converts with Convert and writing with ToMonikerRoutineType. Either one throws
		/// ArgumentException for a type outside the four known ones.
		/// </summary>
		RoutineType IMoniker2.RoutineType
		{
			get 
			{
				return Convert(this.innerMoniker.Type);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerMoniker.Type = ToMonikerRoutineType(value);
			}
		}

		string IMoniker2.Schema
		{
			get 
			{
				return this.innerMoniker.Schema;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerMoniker.Schema = value;
			}
		}
		string IMoniker2.SpecificName
		{
			get 
			{
				return this.innerMoniker.SpecificName;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			set 
			{
				this.innerMoniker.SpecificName = value;
			}
		}

        public override string ToString()
        {
            return this.innerMoniker.ToString();
        }

		string IMoniker2.SpecificSchema 
		{
			get 
			{
				return this.innerMoniker.SpecificSchema;
			}
			set 
			{
				this.innerMoniker.SpecificSchema = value;
			}
		}
	
		string IMoniker2.Version 
		{
			get 
			{
				return this.innerMoniker.Version;
			}
			set 
			{
				this.innerMoniker.Version = value;
			}
		}
		
		/// <summary>
		/// Maps the inner moniker's type back to RoutineType by testing it against the four static
		/// type values in turn; anything else throws ArgumentException. DebuggerVariableMoniker
		/// uses it too.
		/// </summary>
		internal static RoutineType Convert(IBM.Data.Tools.db2vcxml.Moniker.RoutineType o) 
		{
			RoutineType routineType;
			if (o == IBM.Data.Tools.db2vcxml.Moniker.SPType) 
			{
				routineType = RoutineType.SP;	
			}
			else if (o == IBM.Data.Tools.db2vcxml.Moniker.UDFType) 
			{
				routineType = RoutineType.UDF;
			}
			else if (o == IBM.Data.Tools.db2vcxml.Moniker.StatementType) 
			{
				routineType = RoutineType.Statement;
			}
			else if (o == IBM.Data.Tools.db2vcxml.Moniker.TriggerType) 
			{
				routineType = RoutineType.Trigger;
			}
			else 
			{
				throw new System.ArgumentException("" + o.ToString());
			}
			return routineType;
		}

		/// <summary>
		/// Does the reverse of Convert: SP, UDF, Statement and Trigger map to SPType, UDFType,
		/// StatementType and TriggerType, so a round trip returns the starting value.
		/// DebuggerVariableMoniker uses it too.
		/// </summary>
		internal static IBM.Data.Tools.db2vcxml.Moniker.RoutineType ToMonikerRoutineType(RoutineType o) 
		{
			IBM.Data.Tools.db2vcxml.Moniker.RoutineType routineType;
			switch (o) 
			{
				case RoutineType.SP :
				{
					routineType = IBM.Data.Tools.db2vcxml.Moniker.SPType;
					break;
				}
				case RoutineType.UDF :
				{
					routineType = IBM.Data.Tools.db2vcxml.Moniker.UDFType;
					break;
				}
				case RoutineType.Statement :
				{
					routineType = IBM.Data.Tools.db2vcxml.Moniker.StatementType;
					break;
				}
				case RoutineType.Trigger :
				{
					routineType = IBM.Data.Tools.db2vcxml.Moniker.TriggerType;
					break;
				}

				default :
				{
					throw new System.ArgumentException("" + o.ToString());
				}
			}
			return routineType;
		}
	}
}
