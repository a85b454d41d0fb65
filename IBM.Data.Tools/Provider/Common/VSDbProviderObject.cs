namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Class VSDbProviderObject
    /// </summary>
    public class VSDbProviderObject : VSDbProviderObjectBase
    {
        /// <summary>
        /// Constructor VSDbProviderObject
        /// </summary>
        /// <param name="vsConnection"></param>
        public VSDbProviderObject(VSConnection vsConnection)
            : base(vsConnection)
        {
        }
    }
}
