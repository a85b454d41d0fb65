/*
 * COM-visible accessor whose only job is to hand out the process-wide ServerCatalogHelper instance
 * as an ICatalog.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace IBM.Data.Tools.db2vc2cs
{
    [Obfuscation(Exclude = true, ApplyToMembers = false, Feature = "renaming")]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("38e5e0a3-80bf-4523-b5aa-14a26e045aa1")]
	public class ServerCatalogAccessor : IServerCatalogAccessor
	{
        public ServerCatalogAccessor()
        {
        }

        #region IServerCatalogAccessor Members

        /// <summary>
        /// Marshals the returned catalog to COM callers as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        public ICatalog getCatalogInstance()
        {
            return ServerCatalogHelper.getInstance();
        }
        #endregion
    }
}
