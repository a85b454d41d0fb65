using System;
using System.Data;
using System.Text;
using System.Data.SqlTypes;
using IBM.Data.DB2Types;
using System.Xml;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{
    /// <summary>
    /// Class defining an XML column value
    /// </summary>
    public class DB2Xml : INullable
    {
        /// <summary>
        /// Shared null instance; every accessor on it throws DB2NullValueException.
        /// </summary>
        public static readonly DB2Xml Null = new DB2Xml((byte[])null);

        private byte[] m_value = null;
        /// <summary>
        /// Index of the last byte handed out by a streaming read; -1 means nothing has been read
        /// yet. Later reads must start after it.
        /// </summary>
        private int m_iLastPos = -1;
        private string m_stringValue = null;
        private bool m_isNull = false;
        private DB2BinaryStream m_stream = null;
        private bool m_cacheData = false;
        /// <summary>
        /// When the value is not cached, this records the first kind of access. Any other kind of
        /// access after that throws NoMoreData.
        /// </summary>
        private GetFunctions m_getFunctionUsed = GetFunctions.None;
        /// <summary>
        /// Once the cursor leaves the row, only cached data can still be read.
        /// </summary>
        private bool m_bIsOutOfScope = false;
        internal short m_testFlag = 0;
        #region internaldevonly
        /// <summary>
        /// Constructor for a DB2Xml type with input as an array of bytes.
        /// </summary>
        /// <param name="inputValue">Array of bytes that represent the underlying XML type</param> 
        internal DB2Xml(byte[] inputValue)
        {
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446825529u);        //probe
            }
            // A null array marks the value as database NULL rather than empty; an empty array is a
            // valid non-null value.
            if (inputValue != null)
            {
                if (bTrace)
	            {
		            dotnetTraceLevel |= 0x1;
		        }
                this.m_value = inputValue;
            }
            else
            {
                if (bTrace)
	            {
		            dotnetTraceLevel |= 0x2;
		        }
                this.m_isNull = true;
            }
            if (bTrace)
            {
                DB2Trace.PDExit(446825529u, 0, dotnetTraceLevel);
            }
        }

        /// <summary>
        /// Constructor for a DB2Xml type with input as an array of bytes.
        /// </summary>
        /// <param name="inputValue">Array of bytes that represent the underlying XML type</param> 
        internal DB2Xml(byte[] inputValue, bool cacheData)
        {
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446825710u);        //probe
            }
            if (inputValue != null)
            {
            	if (bTrace)
                {
                    dotnetTraceLevel |= 0x1;
                }
                this.m_value = inputValue;
                
            }
            else
            {
            	if (bTrace)
                {
                    dotnetTraceLevel |= 0x2;
                }
                this.m_isNull = true;
            }
            m_cacheData = cacheData;
            
            if (bTrace)
            {
                DB2Trace.PDExit(446825710u, 0, dotnetTraceLevel);
            }
        }

        /// <summary>
        /// Constructor for a DB2Xml to be populated by a byte array/Stream
        /// </summary>
        /// <param name="dataStream">DB2BinaryStream from which data can be read </param> 
        internal DB2Xml(DB2BinaryStream dataStream, bool cacheData)
        {
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446825711u);        //probe
            }
            
            m_cacheData = cacheData;
            // An uncached value keeps the live stream and reads it lazily within the current row.
            // A cached value reads everything now and closes the stream.
            if (!cacheData)
            {
                if (bTrace)
	            {
		            dotnetTraceLevel |= 0x1;
		        }
                m_stream = dataStream;
            }
            else
            {
                if (bTrace)
	            {
		            dotnetTraceLevel |= 0x2;
		        }
                m_value = dataStream.GetBytes();
                dataStream.Close();
                m_stream = null;
            }

            if (bTrace)
            {
                DB2Trace.PDExit(446825711u, 0, dotnetTraceLevel);
            }
        }

        /// <summary>
        /// Attaches an array of bytes as the underlying XML value.
        /// </summary>
        /// <param name="inputValue">Array of bytes that represent the underlying XML type</param> 
        internal void Attach(byte[] inputValue, bool cacheData)
        {
            // This does not reset the stream, the last read position or the access mode, so it is
            // only meant for a fresh instance.
            this.m_value = inputValue;
            m_cacheData = cacheData;
            if (inputValue != null)
            {
                this.m_isNull = false;
            }
            else
            {
                this.m_isNull = true;
            }
        }
        #endregion internaldevonly

        /// <summary>
        /// Denotes a null value 
        /// </summary> 
        public bool IsNull
        {
            get
            {
                bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong dotnetTraceLevel = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry1(446891066u, 34u, 0, m_isNull);        //probe
                }
                if (bTrace)
                {
                    DB2Trace.PDExit(446891066u, 0, dotnetTraceLevel);
                }
                return m_isNull;
            }
        }
        #region internaldevonly
        /// <summary>
        /// Gets the byte array that represents the underlying XML type
        /// </summary>
        internal byte[] InternalBytes
        {
            get
            {
                // Only a trace record is written here. The stream is not drained, so the value may
                // still be null while data waits in the stream.
                if (m_stream != null)
                {
                    ADP.TraceException(new System.Exception("m_stream != null"));
                }
                return this.m_value;
            }
        }
        #endregion internaldevonly
        /// <summary>
        /// Reads a stream of bytes from the specified DB2Xml instance, starting at the specified data offset, 
        /// into a buffer, starting at the specified buffer offset. 
        /// </summary>
        /// <param name="dataIndex">The index within the xml data from which to begin the read operation.</param>
        /// <param name="buffer">The buffer into which to copy the data.</param>
        /// <param name="bufferIndex">The index with the buffer to which the data will be copied.</param>
        /// <param name="length">The maximum number of bytes to read.</param>
        /// <returns>Returns the number of bytes read.</returns>
        internal long GetBytes(long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry5(446825715u, 34u, 0, m_bIsOutOfScope, 6u, 0, dataIndex.ToString(), 1u, 0, buffer, 13u, 0, bufferIndex, 13u, 0, length);        //probe
            }
            if (bTrace)
            {
                DB2Trace.PDData3(446825715u, 10u, 34u, 0, m_cacheData, 13u, 0, m_iLastPos, 1u, 0, m_value);        //probe
            }

            long bytesWritten = 0;
            try
            {
                // check if this is a NULL value
                if (this.m_isNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }

                // The value must fit in an int before the cast below; negative values are caught
                // later on the memory paths.
                if (dataIndex > Int32.MaxValue)
                {
                    throw ADP.InvalidSourceBufferIndex(0, dataIndex);
                }
                else if (bufferIndex < 0)
                {
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                }
                else if (length < 0)
                {
                    throw ADP.ArgumentOutOfRange("length");
                }


                // help with a simple pre-sizing operation
                if (null == buffer)
                {
                    // A null buffer only asks for the size: it returns Length, which is -1 when no
                    // data is held.
                    return this.Length;
                }
                else if (0 == length)
                {
                    return 0;
                }
                else if (bufferIndex >= buffer.Length)
                {
                    throw ADP.ArgumentOutOfRange("bufferIndex");
                }

                int dataIndexInt32 = (int)dataIndex;//The larger call ranges have already been checked at this point.
                // read into the buffer
                if (m_cacheData)
                {
                	if (bTrace)
                	{
	                	dotnetTraceLevel |= 0x1;
	                }
                    // read from memory
                    if (null != m_value)
                    {
                        // Reading at exactly the end is allowed and returns 0 bytes.
                        if ((dataIndexInt32 < 0) || (dataIndexInt32 > m_value.Length))
                        {
                            throw ADP.ArgumentOutOfRange("dataIndex");
                        }
                        // The copy is capped by both the remaining data and length. For example,
                        // 100 bytes at index 90 with length 50 copies 10.
                        bytesWritten = Math.Min(m_value.Length - dataIndexInt32, length);
                        if (bTrace)
                        {
                            DB2Trace.PDData1(446825715u, 50u, 13u, 0, bytesWritten);        //probe
                        }
                        Array.Copy(m_value, dataIndexInt32, buffer, bufferIndex, (int)bytesWritten);
                    }
                    else
                    {
                        throw ADP.TraceException(new DB2NullValueException());
                    }
                }
                else
                {
                    if (!m_bIsOutOfScope)
                    {
                        // read from the stream
                        if ((m_getFunctionUsed == GetFunctions.None) || (m_getFunctionUsed == GetFunctions.Streaming))
                        {
                            // Repeated streaming GetBytes calls are allowed, but mixing them with
                            // GetString, GetXmlReader or the whole-array GetBytes is not.
                            m_getFunctionUsed = GetFunctions.Streaming;
                            if (null != m_stream)
                            {
                                if (bTrace)
                                {
                                    dotnetTraceLevel |= 0x2;
                                }
                                // read from the DB2 client
                                bytesWritten = m_stream.ReadBytes(dataIndexInt32, buffer, bufferIndex, length);
                            }
                            else
                            {
                                // read from memory
                                if (bTrace)
                                {
                                    dotnetTraceLevel |= 0x4;
                                }
                                if (null != m_value)
                                {
                                    // NOTE: Don't allow random access so that we don't have to store
                                    //          the entire thing in memory (when not cached).
                                    if (dataIndexInt32 > m_iLastPos)
                                    {
                                        bytesWritten = Math.Min(m_value.Length - dataIndexInt32, length);
                                        if (bTrace)
                                        {
                                            DB2Trace.PDData1(446825715u, 60u, 13u, 0, bytesWritten);        //probe
                                        }
                                        Array.Copy(m_value, dataIndexInt32, buffer, bufferIndex, (int)bytesWritten);
                                        // With 0 bytes copied at index 10, the last position
                                        // becomes 9, so index 10 can be read again.
                                        m_iLastPos = dataIndexInt32 + (int)bytesWritten - 1;
                                    }
                                    else
                                    {
                                        throw ADP.NonSeqByteAccess(dataIndexInt32, m_iLastPos, "GetBytes");
                                    }
                                }
                                else
                                {
                                    throw ADP.TraceException(new DB2NullValueException());
                                }
                            }
                        }
                        else
                        {
                            throw ADP.DB2_NoMoreData();
                        }
                    }
                    else
                    {
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }
            }
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit1(446825715u, 0, dotnetTraceLevel, 13u, 0, bytesWritten);
                }
            }//finally
            return bytesWritten;
        }

        /// <summary>
        /// Gets the byte array that represents the underlying XML tyoe
        /// </summary>
        /// <returns>Array of bytes of underlying Xml data</returns> 
        public byte[] GetBytes()
        {
            // Returns a copy, so callers cannot change the cached bytes.
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446891067u);        //probe
            }
            if (bTrace)
            {
                DB2Trace.PDData2(446891067u, 10u, 34u, 0, m_bIsOutOfScope, 34u, 0, m_cacheData);        //probe
            }          
            try
            {
                if (this.m_isNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }

                if (m_bIsOutOfScope)
                {
                    if (m_cacheData)
                    {
                        if (bTrace)
	                    {
		                    dotnetTraceLevel |= 0x8;
		                }
                        //Use the cached data.
                    }
                    else
                    {
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }
                else if (this.m_cacheData == true)
                {
                    if (bTrace)
                	{
                    	dotnetTraceLevel |= 0x1;
                    }
                    // we have the data cached, then just return the values
                }
                else
                {
                    // An uncached value can be fetched whole only once and only as the first
                    // access.
                    if (m_getFunctionUsed == GetFunctions.None)
                    {
                        m_getFunctionUsed = GetFunctions.GetBytes;

                        // Check if we have a stream we can use
                        if (this.m_stream != null)
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x2;
                            }
                            //read the raw bytes in from the stream
                            m_value = m_stream.GetBytes();
                            m_stream = null;
                        }
                    }
                    else
                    {
                        throw ADP.DB2_NoMoreData();
                    }
                }

                byte[] copyOfValue = null;
                if (this.m_value != null)
                {
                    copyOfValue = new byte[this.m_value.Length];
                    Array.Copy(m_value, copyOfValue, this.m_value.Length);
                    // Uncached bytes are dropped after copying, so the memory is held only as long
                    // as the caller keeps its copy.
                    if (!m_cacheData)
                    {
                        m_value = null;
                    }
                }
                return (copyOfValue);
            }//try
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit(446891067u, 0, dotnetTraceLevel);
                }
            }//finally
        }

        /// <summary>
        /// Method to get the string value of the type
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446891068u);        //probe
            }
            if (bTrace)
            {
                DB2Trace.PDData2(446891068u, 10u, 34u, 0, m_bIsOutOfScope, 34u, 0, m_cacheData);        //probe
            }          
            try
            {
                if (this.m_isNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }

                byte[] resultBytes = null;
                if (m_bIsOutOfScope)
                {
                    // Cached values decode the bytes once and keep the string, so later calls
                    // return the same instance.
                    if (this.m_cacheData == true)
                    {
                        if (this.m_stringValue != null)
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x20;
                            }
                            return (this.m_stringValue);
                        }
                        else
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x40;
                            }
                            // convert into a string
                            resultBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, this.m_value, 0, this.m_value.Length);
                            this.m_stringValue = System.Text.Encoding.Unicode.GetString(resultBytes);
                            return (this.m_stringValue);
                        }
                    }
                    throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                }
                else
                {
                    if (this.m_cacheData == true)
                    {
                        if (this.m_stringValue != null)
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x1;
                            }
                            return (this.m_stringValue);
                        }
                        else
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x2;
                            }
                            // convert into a string
                            resultBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, this.m_value, 0, this.m_value.Length);
                            this.m_stringValue = System.Text.Encoding.Unicode.GetString(resultBytes);
                            return (this.m_stringValue);
                        }
                    }
                    else
                    {
                        if (m_getFunctionUsed == GetFunctions.None)
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x8;
                            }
                            if (this.m_stream != null)
                            {
                                this.m_value = this.m_stream.GetBytes();
                                this.m_stream = null;
                            }

                            // convert into a string
                            resultBytes = System.Text.Encoding.Convert(System.Text.Encoding.UTF8, System.Text.Encoding.Unicode, this.m_value, 0, this.m_value.Length);
                        	string stringToReturn = System.Text.Encoding.Unicode.GetString(resultBytes);
                            // The access mode is set only after decoding has succeeded, so if
                            // decoding fails, nothing has been marked as used.
                            m_getFunctionUsed = GetFunctions.GetString;
                            m_value = null; //Release pointer to where data is in memory.
                            return stringToReturn;
                        }
                        else
                        {
                            throw ADP.DB2_NoMoreData();
                        }
                    }

                }
            }
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit(446891068u, 0, dotnetTraceLevel);
                }
            }//finally
        }

        /// <summary>
        /// Method to get an XmlReader over the value of the type
        /// </summary>
        /// <returns></returns>
        public XmlReader GetXmlReader()
        {
            bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
            ulong dotnetTraceLevel = 0;
            if (bTrace)
            {
                DB2Trace.PDEntry(446891069u);        //probe
            }
            if (bTrace)
            {
                DB2Trace.PDData2(446891069u, 10u, 34u, 0, m_bIsOutOfScope, 34u, 0, m_cacheData);        //probe
            }          
            try
            {
                if (this.m_isNull)
                {
                    throw ADP.TraceException(new DB2NullValueException());
                }

                if (m_bIsOutOfScope)
                {
                    if (m_cacheData == true)
                    {
                        if (bTrace)
                        {
                            dotnetTraceLevel |= 0x8;
                        }
                        //use the byte array value to generate the DB2XmlTextReader
                    }
                    else
                    {
                        throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
                    }
                }
                else
                {
                    if (this.m_cacheData == true)
                    {
                        if (bTrace)
                    	{
	                        dotnetTraceLevel |= 0x1;
                        }
                        //use the byte array value to generate the DB2XmlTextReader
                    }
                    else
                    {
                        //cacheData is false
                        if (m_getFunctionUsed == GetFunctions.None)
                        {
                            if (bTrace)
                            {
                                dotnetTraceLevel |= 0x2;
                            }
                            if (this.m_stream != null)
                            {
                                this.m_value = this.m_stream.GetBytes();
                                this.m_stream = null;
                            }
                            // Unlike GetString, this marks the access before the reader is built.
                            m_getFunctionUsed = GetFunctions.GetXmlReader;
                        }
                        else
                        {
                            throw ADP.DB2_NoMoreData();
                        }
                    }
                }

                DB2Stream stream = new DB2Stream(this.m_value);
                XmlReader textReader = new DB2XmlTextReader(stream);
                // The reader keeps the byte array, so clearing the field here does not affect it.
                if (!m_cacheData)
                {
                    m_value = null;
                }
                return textReader;
            }
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit(446891069u, 0, dotnetTraceLevel);
                }
            }//finally
        }

        #region internaldevonly
        /// <summary>
        /// Requests that we cache data if we haven't done anything yet with this instance.
        /// </summary>
        internal void RequestCacheData()
        {
            // Switching to cached mode is possible only before any read, since a partly consumed
            // stream cannot be cached.
            if (!m_cacheData)
            {
                if (m_getFunctionUsed == GetFunctions.None)
                {
                    m_cacheData = true;
                    if (m_stream != null)
                    {
                        m_value = m_stream.GetBytes();
                        m_stream = null;
                    }
                }
            }
        }
        #endregion internaldevonly

        /// <summary>
        /// Returns true if the DB2Xml object is caching the underlying raw data.
        /// </summary>
        public bool CacheData
        {
            get
            {
                bool bTrace = !Environment.HasShutdownStarted && DB2Trace.IsTraceOn();
                ulong dotnetTraceLevel = 0;
                if (bTrace)
                {
                    DB2Trace.PDEntry(446891741u);        //probe
                }
                if (bTrace)
                {
                    DB2Trace.PDExit1(446891741u, 0, dotnetTraceLevel, 34u, 0, m_cacheData);
                }
                return m_cacheData;
            }
        }
        #region internaldevonly
        /// <summary>
        /// Set to true when the cursor has moved from it's current row.
        /// </summary>
        internal bool OutOfScope
        {
            get
            {
                return m_bIsOutOfScope;
            }
            set
            {
                this.m_bIsOutOfScope = value;
                // Uncached data tied to the old row is released. Later reads then throw
                // ObjectNotAccessibleFromCurrentRow rather than touch stale resources.
                if (m_bIsOutOfScope && (!m_cacheData))
                {
                    // We can no longer access the stream since we are out of scope of the
                    // current row. therefore to prevent any errors due to access of stale resources
                    // we set them to be null. 
                    m_stream = null;
                    m_value = null;
                }
            }
        }
        #endregion internaldevonly
        #region internaldevonly
        /// <summary>
        /// Gets Length of the xml data represented by this DB2Xml object.
        /// </summary>
        internal int Length
        {
            get
            {
                // The stream's length takes precedence over held bytes; -1 means no data, as for a
                // NULL or consumed value.
                if (null != m_stream)
                {
                    return m_stream.Length; //Length is the length of the data.
                }
                else if (null != m_value)
                {
                    return m_value.Length;
                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion internaldevonly

        public short InternalOperation1()
        {
            return m_testFlag;
        }
    }
}
