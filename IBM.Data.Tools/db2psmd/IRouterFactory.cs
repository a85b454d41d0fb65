using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2psmd
{
	/// <summary>
	/// The COM entry point the PSMD debug engine creates (RouterFactory) to get a router for a
	/// session: the settings XML, the engine's callback and a start delay.
	/// </summary>
	[ComVisible(true)]
	public interface IRouterFactory
	{
		IRouter CreateRouter(string DebuggingSettings, IController processor, int unused);
	}
}
