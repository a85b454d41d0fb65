/*
 * Holds the identity of one database routine as a read-only value behind IRoutine. The constructor
 * copies seven values into private fields, and each property returns one of them unchanged.
 * Nothing changes the fields after construction.
 */
namespace IBM.Data.Tools.Debugger.Client
{
    using IBM.Data.Tools.db2psmd;
    using IBM.Data.Tools.db2vdbg;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComVisible(false), Obfuscation(Exclude=true, ApplyToMembers=true, Feature="renaming")]
    public class Routine : IRoutine
    {
        /// <summary>
        /// Each of these fields is set only in the constructor, and no member of this class writes
        /// to it afterwards.
        /// </summary>
        private string m_Name;
        private string m_RID;
        private IBM.Data.Tools.db2psmd.RoutineType m_RoutineType;
        private string m_Schema;
        private string m_Specific;
        private string m_SpecificSchema;
        private string m_Version;

        /// <summary>
        /// The parameter order (rid, specific, name, schema, type, specificSchema, version) differs
        /// from the property order, and the first four are adjacent strings that are easy to swap,
        /// so callers must pass them in this order with care. No argument is checked, so null or
        /// empty values are stored and later returned as given.
        /// </summary>
        public Routine(string rid, string specific, string name, string schema, IBM.Data.Tools.db2psmd.RoutineType type, string specificSchema, string version)
        {
            this.m_RID = rid;
            this.m_Name = name;
            this.m_Specific = specific;
            this.m_Schema = schema;
            this.m_RoutineType = type;
            this.m_SpecificSchema = specificSchema;
            this.m_Version = version;
        }

        public string Name
        {
            get
            {
                return this.m_Name;
            }
        }

        public string RID
        {
            get
            {
                return this.m_RID;
            }
        }

        public IBM.Data.Tools.db2psmd.RoutineType RoutineType
        {
            get
            {
                return this.m_RoutineType;
            }
        }

        public string Schema
        {
            get
            {
                return this.m_Schema;
            }
        }

        public string Specific
        {
            get
            {
                return this.m_Specific;
            }
        }

        public string SpecificSchema
        {
            get
            {
                return this.m_SpecificSchema;
            }
        }

        public string Version
        {
            get
            {
                return this.m_Version;
            }
        }
    }
}
