/*
 * Wraps an ADO.NET DbParameter and keeps nullability, precision and scale beside it in fields of
 * its own. Callers either pass in an existing parameter, or let the full constructor build a
 * DB2Parameter and set its name, type, size, direction, source column, source version and value.
 */
using System;
using System.Data.Common;

namespace IBM.Data.Tools.Provider.Common
{
    public class VSParameter
    {
        /// <summary>
        /// Stays null when the protected parameterless constructor is used, unless a derived class
        /// assigns it.
        /// </summary>
        protected DbParameter dbParameter;

        /// <summary>
        /// Returns the held reference, so changes made through it affect the same parameter object
        /// this wrapper uses.
        /// </summary>
        public DbParameter DbParameterInst
        {
            get { return this.dbParameter; }
        }

        public VSParameter(DbParameter dbParameter)
        {
            this.dbParameter = dbParameter;
        }

        /// <summary>
        /// A DB2 parameter described in full; nullability, precision and scale are kept here.
        /// </summary>
        public VSParameter(string name, System.Data.DbType dbType, int size, System.Data.ParameterDirection direction,
            bool isNullable, byte precision, byte scale, string sourceColumn, System.Data.DataRowVersion sourceVersion, object value)
            : this(new IBM.Data.DB2.DB2Parameter())
        {
            dbParameter.ParameterName = name;
            dbParameter.DbType = dbType;
            dbParameter.Size = size;
            dbParameter.Direction = direction;
            dbParameter.SourceColumn = sourceColumn;
            dbParameter.SourceVersion = sourceVersion;
            dbParameter.Value = value;
            // These three values are stored only in this wrapper's fields; the constructor does
            // not set them on the DB2Parameter.
            this.isNullable = isNullable;
            this.precision = precision;
            this.scale = scale;
        }

        /// <summary>
        /// Leaves dbParameter null and can only be called by derived classes.
        /// </summary>
        protected VSParameter()
        {

        }

        private Boolean isNullable = false;
        public Boolean IsNullable
        {
            get { return this.isNullable; }
            set { this.isNullable = value; }
        }
        private Byte precision = 0;
        public Byte Precision
        {
            get { return this.precision; }
            set { this.precision = value; }
        }
        private Byte scale = 0;
        public Byte Scale
        {
            get { return this.scale; }
            set { this.scale = value; }
        }
    }
}
