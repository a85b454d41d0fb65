using System.Data.OleDb;
using System.Data.SqlTypes;

using Microsoft.VisualStudio.Data;
using Microsoft.VisualStudio.Data.AdoDotNet;

using IBM.Data.DB2;
using IBM.Data.Tools.Provider.Common;

namespace IBM.Data.Tools.Provider.Package.Common
{
	/// <summary>Encapsulates one parameter for a DB2 command.</summary>
	public sealed class DB2VSParameter : AdoDotNetParameter
	{
		/// <summary>Initializes a new instance of the <see cref="DB2VSParameter"/> class.</summary>
		public DB2VSParameter() : base("IBM.Data.DB2")
		{
		}
	}
}
