/*
 * Packages one database object's identifying values as event arguments, set once in the
 * constructor, so every handler receiving the same instance reads identical values.
 */
using System;

namespace IBM.Data.Tools.CacheExport
{
	/// <summary>
	///This class is used to carry an info, which is the 
	///SQLT object to a delegate invocation.
	/// </summary>
	public class DbObjectInfo : EventArgs
	{
        /// <summary>
        /// Stores each argument as given, without null or empty checks, so callers decide which
        /// values may be absent.
        /// </summary>
        public DbObjectInfo(string name, string schema, string path, IBM.Data.Tools.db2vcxml.ObjectType kind, string alias, IBM.Data.Tools.db2vcxml.DbPlatformName platform)
        {
            this.Name = name;
            this.Schema = schema;
            this.Path = path;
            this.Kind = kind;
            this.Alias = alias; 
            this.Platform = platform;
        }

        public readonly string Name;
        public readonly string Schema;
        public readonly string Path;
        public readonly IBM.Data.Tools.db2vcxml.DbPlatformName Platform;
        public readonly string Alias;
        public readonly IBM.Data.Tools.db2vcxml.ObjectType Kind;
	}
}
