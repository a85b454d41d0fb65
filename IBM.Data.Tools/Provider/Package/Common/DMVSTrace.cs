using System.Diagnostics; // Trace, Debug

namespace IBM.Data.Tools.Provider.Package.Common
{
    /// <summary>
    /// Every method here has an empty body, so calls cost nothing and write no output.
    /// </summary>
    public sealed class DMVSTrace
    {
		private DMVSTrace()
		{
		}

        #region Public

		public static void Init()
		{
		} // Init

		public static void FncEntry( string fnc )
		{
		} // FncEntry

		public static void FncExit( string fnc )
		{
		} // FncExit

        public static void FncData1( object data )
        {
        } // FncData1

        #endregion
    } // class DMVSTrace
} // namespace IBM.Data.Tools.Provider.Package.Common
