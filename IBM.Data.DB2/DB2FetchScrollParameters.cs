using System;
using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Field order and types set the memory layout the native client reads, so reordering or
    /// retyping a field changes what it sees.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal struct CLI_FetchInfo
    {
        internal IntPtr rgRowHandles;
        internal byte fIsScrollable;
        internal byte fLastCSMPositionRemembered;
        internal Int32 uiRowsFetched;
        internal Int32 bfFlags;
        internal Int64 iRowsLastRequested;

        internal Int32 eLastFetchedBy;
        internal Int32 uiRowsFetchByGetRowsAt;
        internal Int32 uiRowsObtained;
        internal Int32 bfRowStatus;
        
        internal void Initialize(bool scrollable)
        {
            rgRowHandles = IntPtr.Zero;
            fLastCSMPositionRemembered = 0;
            uiRowsFetched = 0;
            iRowsLastRequested = 0;
            eLastFetchedBy = 0;
            uiRowsFetchByGetRowsAt = 0;
            uiRowsObtained = 0;
            bfRowStatus = 0;
            // Stored as a byte flag, 1 for a scrollable cursor and 0 otherwise.
            fIsScrollable = (byte)(scrollable ? 1 : 0);
            // Unlike every other field, flags restart at 1 rather than 0.
            bfFlags = 1;
        }
    }

    [System.Security.SecuritySafeCritical]
    internal struct DB2FetchScrollParameters
    {
        internal Int32 iSize;
        internal byte bSkipDeleted;
        internal Int16 sFetchType;
        internal Int32 iRowsToFetch;
        internal UInt32 iDataBufferSize;
        internal IntPtr hStmt;
        internal unsafe byte* pDataBuffer;
        internal IntPtr hRow;
        internal Int64 lRowsOffset;
        internal CLI_FetchInfo fetchInfo;

        /// <summary>
        /// Returns SQL_TRUE or SQL_FALSE as an int, chosen only from sFetchType and, for Relative,
        /// the sign of lRowsOffset.
        /// </summary>
        internal int IsEOF
        {
            get
            {
                switch ((FetchType)sFetchType)
                {
                    case FetchType.First:
                    case FetchType.Last:
                        // it's not EOF yet as this is the first fetch for these scrolling modes
                        return DB2Constants.SQL_FALSE;

                    // Absolute always reports end of data on this call, whatever the target row;
                    // rows arrive on the caller's later fetches.
                    case FetchType.Absolute:

                        // in 8.1, we no longer divert it to DB2Fetch. We let the subsequent
                        // fetches handle moving the cursor to the special positions. The caller
                        // might get an EOF for this call, but for the subsquent calls, they
                        // will be able to retrieve the data.
                        return DB2Constants.SQL_TRUE;

                    case FetchType.Relative:
                        // Zero or forward offsets report end of data here, and later next or prior
                        // fetches bring the rows. Negative offsets fall through to not-EOF.
                        if (lRowsOffset >= 0)
                        {
                            // the first fetch is going forwards by the specified amount. In V8.1 we 
                            // no longer divert these calls to DB2Fetch anymore. Instead, we let the 
                            // caller's subsequent calls handle the fetching either through fetch next
                            // or fetch prior. So the caller might get an EOF for this call, but subsequent
                            // ones will have the actual data.

                            return DB2Constants.SQL_TRUE;
                        }
                        break;
                }
                // Every fetch type not listed above reports not-EOF.
                return DB2Constants.SQL_FALSE;

            }
        }

    }

}
