using System;

namespace IBM.Data.Tools.Designer.Common
{
    /// <summary>
    /// A wrapper around exceptions that occur when a designer manager is registered
    /// with <see cref="DesignerManagerLoader"/>.
    /// </summary>
    public class DesignerManagerLoaderException:Exception
    {
        /// <summary>
        /// Keeps the original failure as InnerException so the root cause survives wrapping.
        /// </summary>
        public DesignerManagerLoaderException(string message, Exception innerException)
            :base(message, innerException)
        {
        }

        public DesignerManagerLoaderException(string message)
            : base(message)
        {
        }
    }
}
