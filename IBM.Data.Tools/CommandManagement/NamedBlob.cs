/*
 * Pairs a publisher name with a byte array of authentication data, which Name and Data read and
 * write directly.
 */
namespace IBM.Data.Tools.CommandManagement
{
	using System.Runtime.InteropServices;

	[ComVisible(false)]
	public class NamedBlob
	{
		#region fields
			private byte[] AuthenticationToken;
			private string Publisher;
		#endregion

		#region methods
			public NamedBlob()
			{}

			/// <summary>
			/// The array reference is stored as given, so later changes to the caller's array show
			/// through Data.
			/// </summary>
			public NamedBlob(string publisher, byte[]
					auth)
			{
				AuthenticationToken = auth;
				Publisher = publisher;
			}
			#region accessors

			public string Name
			{
				get { return Publisher; }
				set { Publisher = value; }
			}

			public byte[] Data
			{
				get { return AuthenticationToken; }
				set { AuthenticationToken = value; }
			}
			#endregion
		#endregion
	}
}
