/*
 * Provides an empty virtual handler that subclasses override to receive model results.
 */
namespace IBM.Data.Tools.db2vmdlx
{
    public class ModelListenerBase
    {
        public virtual void ModelResultsAvailable(object sender, ModelResultEventArgs eventData) { }
    }
}
