// Stand-in for Visual Studio's DDEX connection dialog interfaces (Microsoft.Data.ConnectionUI:
// IDataConnectionProperties, IDataConnectionUIControl), written from the add-in's uses.
namespace Microsoft.Data.ConnectionUI
{
	/// <summary>The properties of a connection as the connection dialog edits them.</summary>
	public interface IDataConnectionProperties
	{
	}

	/// <summary>The provider's control in the connection dialog, editing connection properties.</summary>
	public interface IDataConnectionUIControl
	{
		/// <summary>Gives the control the properties it edits.</summary>
		void Initialize(IDataConnectionProperties connectionProperties);
	}
}
