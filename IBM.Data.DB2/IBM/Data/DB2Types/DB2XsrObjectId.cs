using System;
using System.Data.SqlTypes;
using IBM.Data.DB2Types;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
    /// <summary>
    /// Structure defining an XSR object ID value
    /// </summary>
    public struct DB2XsrObjectId: INullable
    {

        #region fields
        /// <summary>
        /// Using m_notNull lets default(DB2XsrObjectId) start out as null, because the bool
        /// defaults to false.
        /// </summary>
        private long m_value;
        private bool m_notNull;

        #endregion fields
        #region internaldevonly
        /// <summary>
        /// Constructor for a DB2XsrObjectId type
        /// </summary>
        /// <param name="value">XSR object ID value, represented as a 64-bit signed integer</param> 
        internal DB2XsrObjectId(long value)
        {
            // Every value built by this constructor is non-null, including 0.
            m_notNull = true;
            m_value = value;
        }
        #endregion internaldevonly
        #region properties
        /// <summary>
        /// Gets the long value
        /// </summary>
        public long Value
        {
            get
            {
                bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong dotnetTraceLevel = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891742u);        //probe
                }
                // Reading Value on a null id throws instead of returning 0.
                if (!m_notNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }
                if (bTrace)
                {
                    DB2Trace.PDExit(446891742u, 0, dotnetTraceLevel);
                }
                return (m_value);
            } //value
        }//Value

        // IsNull
        //		Gets a bool indicating whether the value is null.
        public bool IsNull
        {
            get
            { 
                bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong dotnetTraceLevel = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891743u);        //probe
                }
                if (bTrace)
                {
                    DB2Trace.PDExit1(446891743u, 0, dotnetTraceLevel, 34u, 0, !m_notNull);
                }
                return((!m_notNull));
            }
        }//IsNull

        #endregion properties

        // ToString
        //		Converts the instance of DB2XsrObjectId to its equivalent string representation.
        //		Overrides Value.ToString().
        //		Returns the object ID as a string,
        //		returns "Null" if IsNull.
        //
        public override String ToString()
        {
            // A null id prints as "Null" and does not throw, unlike Value.
            if (m_notNull)
            {
                return m_value.ToString();
            }
            else
            {
                return "Null";
            }
        }//ToString
    }
}
