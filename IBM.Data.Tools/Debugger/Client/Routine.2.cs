/*
 * Immutable value object implementing IRoutine. The constructor stores the routine's identifier,
 * names, schemas, type and version. Each property returns its stored value unchanged, with no
 * validation or defaults, so null passes straight through.
 */
namespace IBM.Data.Tools.Debugger.Client
{
    using System;

    [System.Runtime.InteropServices.ComVisible(false)]
    public class Routine : IBM.Data.Tools.db2vdbg.IRoutine
    {
        string m_RID;
        string m_Name;
        string m_Schema;
        string m_Specific;

        IBM.Data.Tools.CommandManagement.RoutineType m_RoutineType;
        string m_SpecificSchema;
        string m_Version;

        /// <summary>
        /// The argument order differs from the field order: the second argument is the specific
        /// name and the third is the routine name, so swapping them silently mixes up Name and
        /// Specific.
        /// </summary>
        public Routine(string rid, string specific, string name,
            string schema, IBM.Data.Tools.CommandManagement.RoutineType type,
            string specificSchema, string version)
        {
            m_RID = rid;
            m_Name = name;
            m_Specific = specific;
            m_Schema = schema;

            m_RoutineType = type;
            m_SpecificSchema = specificSchema;
            m_Version = version;
        }

        #region IBM.Data.Tools.db2vdbg.IRoutine members

        public string RID
        {
            get
            {
                return m_RID;
            }
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
        }

        public string Schema
        {
            get
            {
                return m_Schema;
            }
        }

        public string Specific
        {
            get
            {
                return m_Specific;
            }
        }

        public IBM.Data.Tools.CommandManagement.RoutineType RoutineType
        {
            get
            {
                return m_RoutineType;
            }
        }

        public string SpecificSchema
        {
            get
            {
                return m_SpecificSchema;
            }
        }

        public string Version
        {
            get
            {
                return m_Version;
            }
        }

        #endregion
    }
}
