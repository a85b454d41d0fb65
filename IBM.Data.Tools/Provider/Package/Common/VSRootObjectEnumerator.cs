/*
 * Sealed subclass of AdoDotNetObjectEnumerator with only an empty constructor, so all enumeration
 * behavior is inherited.
 */
using Microsoft.VisualStudio.Data.AdoDotNet;
using Microsoft.VisualStudio.Data;

namespace IBM.Data.Tools.Provider.Package.Common
{
    public sealed class VSRootObjectEnumerator : AdoDotNetObjectEnumerator
    {
        /// <summary>
        /// Initialize the instance of VSRootObjectEnumerator.
        /// </summary>
        public VSRootObjectEnumerator()
        {
        }
    }
}
