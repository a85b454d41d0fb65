namespace IBM.Data.Tools.Extension.Common
{
    public partial class FeatureSupportBase
    {
        /// <summary>
        /// Fills the extension's lists of features; the providers, connections and model
        /// extensions each fill their own, and the base has none.
        /// </summary>
        protected virtual void InitializeFeatureList()
        {
        }
    }
}
