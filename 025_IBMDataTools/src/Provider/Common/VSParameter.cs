using System;
using System.Data.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// Wraps a provider DbParameter and keeps nullability, precision and scale alongside it rather
    /// than on the wrapped parameter.
    /// </summary>
    public class VSParameter
    {
        protected DbParameter dbParameter;

        public DbParameter DbParameterInst
        {
            get { return this.dbParameter; }
        }

        public VSParameter(DbParameter dbParameter)
        {
            this.dbParameter = dbParameter;
        }

        /// <summary>
        /// Leaves dbParameter null, so DbParameterInst returns null until a derived class assigns
        /// it.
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
        /// <summary>
        /// Zero until set; Byte limits precision and scale to 0-255.
        /// </summary>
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
