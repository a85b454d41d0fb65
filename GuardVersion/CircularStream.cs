using System;
using System.IO;
using System.Text;
using System.Threading;

using GuardVersion;

namespace IBM.Selnetec.IO
{
    /// <summary>
    /// This class reads from and writes to a stream buffer
    /// that, once full, cycles back to the beginning and overwrites
    /// old data.  This cycle is persisted on a local file.
    /// </summary>
    public class CircularStream:FileStream
    {
        #region Constants

        /// <summary>
        /// This constant defines the circular file max size.
        /// It cannot be changed later.
        /// </summary>
        private const long MaxFileLength = 5*8L*1024*1024;

        /// <summary>
        /// This constants represent the header structure.  It contains
        /// information about the magic numbers, and stream positions.
        /// </summary>
        private const int HeaderSize         = 52;

        /// <summary>
        /// The header is ASCII text at fixed offsets; each offset is the previous offset plus its
        /// length, so moving one field shifts every later field.
        /// </summary>
        private const int Magic1Offset       = 0;
        private const int Magic1Length       = 4;

        private const int Magic2Offset       = 4;
        private const int Magic2Length       = 4;

        private const int VOffset            = 8;
        private const int VLength            = 1;

        private const int MajorOffset        = 9;
        private const int MajorLength        = 4;

        private const int DotOffset          = 13;
        private const int DotLength          = 1;

        private const int MinorOffset        = 14;
        private const int MinorLength        = 4;

        /// <summary>
        /// The next write position is stored as 16 uppercase hex digits, which covers the full
        /// range of a long.
        /// </summary>
        private const int FilePointerOffset  = 18;
        private const int FilePointerLength  = 16;

        /// <summary>
        /// The maximum file length is also stored as 16 hex digits; readers take their wrap point
        /// from this field, not from the constant.
        /// </summary>
        private const int FileLengthOffset   = 34;
        private const int FileLengthLength   = 16;

        /// <summary>
        /// Supported circular file format version.
        /// </summary>
        private const short MajorVersion     = 1;
        /// <summary>
        /// A file opens only when both its major and minor version equal these values exactly; any
        /// other pair raises an IOException.
        /// </summary>
        private const short MinorVersion     = 1;
        #endregion


        #region Public constants
        #endregion

        #region Private Attributes
        /// <summary>
        /// These are read back from the header in ValidateHeader and stay zero when the constructor
        /// wrote a fresh header instead.
        /// </summary>
        private short majorVersion;
        private short minorVersion;
        /// <summary>
        /// This starts as the MaxFileLength constant, on which Write wraps, and ValidateHeader
        /// replaces it with the length an existing file's header states.
        /// </summary>
        private long maxFileLength;
        /// <summary>
        /// The position of this instance's reader, as an absolute file offset that is never lower
        /// than HeaderSize once a header has been validated.
        /// </summary>
        private long readFilePointer;
        /// <summary>
        /// The absolute file offset where the next Write starts; after each write it is persisted
        /// in the header so that other handles can follow it.
        /// </summary>
        private long writeFilePointer;
        #endregion

        #region Public Attributes
        public override long Position
        {
            // Position maps onto Seek, so reading it returns the value that Seek computes for a
            // zero offset from Current, not a raw file offset.
            get { return Seek(0L, SeekOrigin.Current); }
            set { Seek(value, SeekOrigin.Begin); }
        }
        public override long Length
        {
            get
            {
                // Reading the header moves the underlying file position, so every call to this
                // getter also seeks the base stream to the end of the header.
                long headerFilePointer = GetHeaderFilePointer();
                // One byte is held back when the header pointer is inside the file, matching the
                // "+1" gap that Seek and ValidateHeader keep between writer and reader.
                return ((headerFilePointer < base.Length) ? base.Length - 1 : base.Length) - HeaderSize;
            }
        }

        public long DataAvailable
        {
            get
            {
                // Unread bytes are counted from the writer pointer on disk, not from this
                // instance's writeFilePointer, so a reader sees another process's writes.
                long headerFilePointer = GetHeaderFilePointer();
                // When the reader is behind the writer, the count is their difference; otherwise
                // it is the data from the header to the writer plus the data from the reader to
                // maxFileLength.
                return (headerFilePointer >= readFilePointer)
                    ? headerFilePointer - readFilePointer
                    : headerFilePointer - HeaderSize + (maxFileLength - HeaderSize - (readFilePointer - HeaderSize));
            }
        }

        public override bool CanWrite
        {
            get { return true;}
        }

        public override bool CanRead
        {
            get { return true;}
        }

        public override bool CanSeek
        {
            get { return true;}
        }

        public override bool CanTimeout
        {
            get { return false; }
        }
        #endregion

        #region Constructors
        public CircularStream(string _path,
                              FileMode _mode,
                              FileAccess _access,
                              FileShare _share,
                              int _bufferSize,
                              FileOptions _options)
            : base(_path, _mode, _access, _share, _bufferSize, _options)
        {
            // Initialize the write and read file pointers to the beginning of the file, and the
            // wrap point to the length a fresh header states; ValidateHeader replaces them for an
            // existing file.
            writeFilePointer = HeaderSize;
            readFilePointer = HeaderSize;
            maxFileLength = MaxFileLength;

            // Any failure during validation or header setup closes the handle before rethrowing,
            // so a half-opened file is not left locked by the share mode.
            try
            {
                // Validate file mode and access.
                switch (_access)
                {
                    // Reading only.
                    case FileAccess.Read:
                        // Make sure the file mode makes sense.
                        switch (_mode)
                        {
                            // A read-only handle can only attach to an existing file with a valid
                            // header, because it cannot write a header of its own.
                            case FileMode.Open:
                                // Validate the file's header.
                                ValidateHeader();
                                break;

                            default:
                                throw new System.NotSupportedException("File mode/access combination is not supported");
                        }
                        break;

                    // Writing or reading by the writer.
                    case FileAccess.Write:
                    case FileAccess.ReadWrite:
                        // Process each mode separately.
                        switch (_mode)
                        {
                            case FileMode.Open:
                                // Validate the file's header.
                                ValidateHeader();
                                break;

                            case FileMode.CreateNew:
                            case FileMode.Create:
                                // Get a fresh header.
                                WriteHeader(writeFilePointer);
                                break;

                            // An existing file that is too short, mis-tagged or of another version
                            // is overwritten with a fresh header, which discards its old contents.
                            case FileMode.OpenOrCreate:
                                // Try to validate the header.
                                // If it fails.
                                // Get a fresh header.
                                try
                                {
                                    ValidateHeader();
                                }
                                catch(FormatException)
                                {
                                    WriteHeader(writeFilePointer);
                                }
                                catch(IOException)
                                {
                                    WriteHeader(writeFilePointer);
                                }
                                break;

                            default:
                                throw new System.NotSupportedException("File mode/access combination is not supported");
                        }
                        break;

                    // Force an exception.
                    default:
                        throw new System.NotSupportedException("File access mode is not supported");
                }
            }
            catch(Exception)
            {
                // This releases the operating-system handle that the FileStream base constructor
                // already opened.
                Close();
                throw;
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Close
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>	
        /// Locks the file.
        /// </summary>
        public void Lock()
        {
            // Keep waiting until we can lock the entire file.
            var locked = false;
            // This spins until no other process holds any part of the file locked, retrying every
            // 100 ms and never timing out.
            while(!locked)
            {
                try
                {
                    // Locking the whole range from zero to long.MaxValue covers every region,
                    // including the header and bytes past the current end.
                    base.Lock(0L, long.MaxValue);
                    locked = true;
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>	
        /// Locks a portion of the file.  This method is not supported.
        /// </summary>
        /// <param name="offset">Empty in order to comply with the FileStream interface.</param>
        /// <param name="length">Empty in order to comply with the FileStream interface.</param>
        /// <exception cref="System.NotSupportedException">Always thrown since it is not supported.</exception>
        public override void Lock(long offset, long length)
        {
            // Only the whole-file Lock() overload is allowed, so readers and writers always
            // contend for the same region.
            throw new System.NotSupportedException("Locking a portion of a circular stream is not supported");
        }

        /// <summary>	
        /// Unlocks the file.
        /// </summary>
        public void Unlock()
        {
            // This must match the range used by Lock exactly, because the operating system
            // releases only an identical region.
            base.Unlock(0L, long.MaxValue);
        }

        /// <summary>	
        /// Unlocks  portion of the file.  This method is not supported.
        /// </summary>
        /// <param name="offset">Empty in order to comply with the FileStream interface.</param>
        /// <param name="length">Empty in order to comply with the FileStream interface.</param>
        /// <exception cref="System.NotSupportedException">Always thrown since it is not supported.</exception>
        public override void Unlock(long offset, long length)
        {
            throw new System.NotSupportedException("Unlocking a portion of a circular stream is not supported");
        }

        /// <summary>	
        /// Write the bytes specified in the buffer into the
        /// circular file at the current stream position.
        /// </summary>
        /// <param name="buffer">Bytes to write to the current stream position.</param>
        /// <param name="offset">The zero based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The maximum number of bytes to write.</param>
        public override void Write(byte[] buffer, int offset, int count)
        {
            // The data goes up to the maximum file length at most, and what is left of it
            // from the beginning, so the file keeps its size and readers find it in order.
            while (count > 0)
            {
                int part = (int) Math.Min(count, MaxFileLength - writeFilePointer);

                // Position the writer at the end of the file.
                base.Seek(writeFilePointer, SeekOrigin.Begin);

                // Write the data.
                base.Write(buffer, offset, part);

                // Force the file system to write the data to disk.
                base.Flush(true);

                // Update the end of the file pointer incrementing it by the part written.
                writeFilePointer += part;
                offset += part;
                count -= part;

                // Set the file length to the new write file pointer while the ring is not yet full
                // (once it is, the old data past the writer stays to be overwritten).
                if (base.Length < MaxFileLength)
                    base.SetLength(writeFilePointer);

                // Check whether we have reached the maximum file length and, if true,
                // write the file at its next position, which is the beginning.
                if (writeFilePointer >= MaxFileLength)
                    writeFilePointer = HeaderSize;
            }

            // Write the new write file pointer.
            WriteHeader(writeFilePointer);
        }

        /// <summary>	
        /// Read the bytes specified in the buffer into the
        /// circular file at the current stream position.
        /// </summary>
        /// <param name="buffer">Buffer to store the read bytes.</param>
        /// <param name="offset">The byte offset in buffer at which to begin writing bytes from the current stream.</param>
        /// <param name="count">The maximum number of bytes to read.</param>
        /// <returns>The totat number of read bytes.</returns>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // Stores the number of read bytes.
            int read;

            // Determines the next position to read at.
            int next;

            // Get the current write file pointer.
            long headerFilePointer = GetHeaderFilePointer();

            // Check whether there is nothing to read, i.e., readFilePointer is
            // equal to headerFilePointer, in which case return 0.
            if (headerFilePointer != readFilePointer)
            {
                // Position the reader at the end of the file.
                base.Seek(readFilePointer, SeekOrigin.Begin);

                // Check if the writer has wrapped around the end of the file, i.e.
                // in the case readFilePointer is greater than headerFilePointer.
                if (readFilePointer > headerFilePointer)
                {
                    // Compute the number of bytes available from the last read to
                    // the end of the file.
                    long availability = maxFileLength - readFilePointer;

                    // Check the number of bytes availble is greater than or equal 
                    // to the number requested.
                    if (availability >= count)
                    {
                        // Set the amount of bytes to read to the length of its
                        // buffer if the number of bytes requested is greater than it.
                        count = Math.Min(buffer.Length - offset, count);

                        // There is enough bytes available to immediately read
                        // all the requested number of bytes.
                        read = base.Read(buffer, offset, count);

                        // Move the read file pointer by the number of requested bytes.
                        readFilePointer += read;

                        // Check if it has reached above the end of the file.
                        if (readFilePointer > maxFileLength)
                            // If readFilePointer has gone beyond the end of the
                            // file, reset it to the beginning.
                            readFilePointer = HeaderSize;
                    }
                    // The number of bytes needed to reach the end of the file
                    // is lesser than the number of bytes requested.
                    else
                    {
                        // Determine the amount of bytes that can be read in
                        // one lump, i.e., from readFilePointer to the end of the file.
                        next = (int) availability;

                        // Set the amount of bytes to read to the availale space
                        // in the buffer if the number of requested bytes is greater than it.
                        next = Math.Min(buffer.Length - offset, next);

                        // Read as many bytes as the next variable specifies.
                        read = base.Read(buffer, offset, next);

                        // Reset the read file pointer to the beginning.
                        readFilePointer = HeaderSize;

                        // Position the file at the beginning to read the remaining bytes.
                        base.Seek(readFilePointer, SeekOrigin.Begin);

                        // Compute the makes sure there are some bytes available to be read.
                        availability = headerFilePointer - readFilePointer;
                        if (availability > 0)
                        {
                            // Determine the exact amount of bytes to read either up to
                            // the last write position, or the bytes availble to be read.
                            if (availability >= (count - read))
                                next = count - read;
                            else
                                next = (int) availability;

                            // Set the amount of bytes to read to the remaining available space
                            // in the buffer if the number of requested bytes is greater than it.
                            next = Math.Min(buffer.Length - (offset + read), next);

                            // Read the incremental number of bytes.
                            read += base.Read(buffer, offset + read, next);

                            // Move the read file pointer by the incremental number of bytes.
                            readFilePointer += next;

                            // Check if it has reached above the end of the file.
                            if (readFilePointer > maxFileLength)
                                // If readFilePointer has gone beyond the end of the
                                // file, reset it to the beginning.
                                readFilePointer = HeaderSize;
                        }
                    }
                }
                // The write file pointer has not wrapped around the end of the file, i.e.
                // readFilePointer is lesser than headerFilePointer.
                else
                {
                    // Determine the number of bytes available for reading up to the last
                    // write position.
                    long availability = headerFilePointer - readFilePointer;

                    // Determine the number to read between the bytes availables and bytes
                    // requested.
                    if (availability < count)
                        next = (int) availability;
                    else
                        next = count;

                    // Set the amount of bytes to read to the availale space
                    // in the buffer if the number of requested bytes is greater than it.
                    next = Math.Min(buffer.Length - offset, next);

                    // Read as many bytes as is requested.
                    read = base.Read(buffer, offset, next);

                    // Move the read file pointer by the number read.
                    readFilePointer += read;

                    // Check if we have reached above the end of the file.
                    if (readFilePointer > maxFileLength)
                        // Reset the file pointer to the beginning if we have reached above
                        // the end of the file.
                        readFilePointer = HeaderSize;
                }
            }
            else
                read = 0;

            // Return the bytes read.
            return read;
        }

        /// <summary>	
        /// Flush the bytes specified in the buffer into the
        /// circular file at the current stream position.
        /// This method is not supported and throws and exception
        /// for us to know exactly what is being attempted.
        /// </summary>
        /// <exception cref="System.NotSupportedException">Always throws this exception when trying to flush a circular file.</exception>
        public override void Flush()
        {
            // Write already flushes to disk itself, so a public Flush is refused.
            throw new System.NotSupportedException("Writing to a circular stream is not supported");
        }

        /// <summary>	
        /// Sets the length of the circular file.  This method
        /// is not supported and throws and exception for us to know,
        /// exactly what is being attempted.
        /// </summary>
        /// <param name="value">Empty in order to comply with the FileStream interface.</param>
        /// <exception cref="System.NotSupportedException">Always throws this exception when trying to set the length of a circular file.</exception>
        public override void SetLength(long value)
        {
            // The length is managed internally by Write through base.SetLength, so callers may not
            // change it.
            throw new System.NotSupportedException("Writing to a circular stream is not supported");
        }

        /// <summary>	
        /// Seeks the circular file for reading only.
        /// </summary>
        /// <param name="offset">Empty in order to comply with the FileStream interface.</param>
        /// <param name="origin">Empty in order to comply with the FileStream interface.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">If the offset is out of range.</exception>
        /// <exception cref="System.IO.IOException">When a Win32 I/O error occurs.</exception>
        /// <exception cref="System.NotSupportedException">When trying to write to this stream because it was opened in read mode.</exception>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Store the available bytes.
            long availability;

            // Get the current write file pointer.
            long headerFilePointer = GetHeaderFilePointer();

            // The return value is a logical offset within the ring, not an absolute file position;
            // readFilePointer keeps the absolute one.
            switch (origin)
            {
                // Beginning of the stream shifted by offset.
                case SeekOrigin.Begin:
                    // Before the first wrap, logical offset 0 is the first byte after the header;
                    // after the wrap it is the byte just after the writer pointer, which is the
                    // oldest data.
                    if (offset >= 0)
                    {
                        // Find the availability depending on whether the file has 
                        // wrapped around the end or not.
                        availability = base.Length < maxFileLength
                                           ? base.Length - HeaderSize
                                           : base.Length - HeaderSize - 1;

                        // Check the stream has enough data to be read.
                        if (offset <= availability)
                        {
                            // Check whether the file has wrapped around.
                            readFilePointer = base.Length < maxFileLength
                                                  ? HeaderSize + offset
                                                  : (headerFilePointer - HeaderSize + offset + 1)%
                                                    (maxFileLength - HeaderSize) + HeaderSize;
                        }
                        else
                            throw new ArgumentOutOfRangeException("offset");
                    }
                    else
                        throw new ArgumentOutOfRangeException("offset");
                    break;

                // A positive offset moves the reader forward toward the writer, and a negative
                // offset moves it back toward the oldest data; both are bounded by the data
                // present.
                case SeekOrigin.Current:

                    if (offset >= 0)
                    {
                        // The current position can be seen as the beginning of the file.

                        // Find the availability depending on whether the file has 
                        // wrapped around the end or not.
                        if (base.Length < maxFileLength)
                            availability = base.Length - readFilePointer;
                        else if (headerFilePointer >= readFilePointer)
                            availability = headerFilePointer - readFilePointer;
                        else
                            availability = (base.Length - readFilePointer) + (headerFilePointer - HeaderSize);

                        // Check the stream has enough data to be read.
                        if (offset <= availability)
                        {
                            // Check whether the file has wrapped around.
                            if (headerFilePointer >= readFilePointer)
                                readFilePointer += offset;
                            else
                                readFilePointer = (readFilePointer - HeaderSize + offset)%
                                                  (maxFileLength - HeaderSize) + HeaderSize;
                        }
                        else
                            throw new ArgumentOutOfRangeException("offset");
                    
                        // Compute the remaining number of bytes available to be accessed.
                        if (base.Length < maxFileLength)
                            offset = readFilePointer - HeaderSize;
                        else if (readFilePointer > headerFilePointer)
                            offset = readFilePointer - headerFilePointer - 1;
                        else
                            offset = (readFilePointer - HeaderSize) + maxFileLength - headerFilePointer - 1;
                    }
                    else
                    {
                        // Find the availability depending on whether the file has 
                        // wrapped around the end or not.
                        if (base.Length < maxFileLength)
                            availability = HeaderSize - readFilePointer;
                        else if (readFilePointer > headerFilePointer)
                            availability = headerFilePointer - readFilePointer + 1;
                        else
                            availability = (HeaderSize - readFilePointer) + headerFilePointer - maxFileLength + 1;

                        // Check the stream has enough data to be read.
                        if (offset >= availability)
                        {
                            // Check whether the file has wrapped around.
                            if (readFilePointer > headerFilePointer)
                                readFilePointer += offset;
                            else
                                readFilePointer = (readFilePointer - HeaderSize + offset + maxFileLength - HeaderSize)%
                                                  (maxFileLength - HeaderSize) + HeaderSize;

                            // Compute the remaining number of bytes available to be accessed.
                            if (base.Length < maxFileLength)
                                offset = readFilePointer - HeaderSize;
                            else if (readFilePointer > headerFilePointer)
                                offset = readFilePointer - headerFilePointer - 1;
                            else
                                offset = (readFilePointer - HeaderSize) + maxFileLength - headerFilePointer - 1;
                        }
                        else
                            throw new ArgumentOutOfRangeException("offset");
                    }
                    break;

                // Only zero or negative offsets are valid here; an offset of 0 places the reader
                // where the writer is, leaving nothing to read.
                case SeekOrigin.End:

                    if (offset <= 0)
                    {
                        // Find the availability depending on whether the file has 
                        // wrapped around the end or not.
                        availability = base.Length < maxFileLength
                                           ? -(base.Length - HeaderSize)
                                           : -(base.Length - HeaderSize - 1);

                        // Check the stream has enough data to be read.
                        if (offset >= availability)
                        {
                            // Check whether the file has wrapped around.
                            readFilePointer = base.Length < maxFileLength
                                                  ? base.Length + offset
                                                  : (headerFilePointer - HeaderSize + offset + maxFileLength - HeaderSize)
                                                    %(maxFileLength - HeaderSize) + HeaderSize;

                            // Compute the remaining number of bytes available to be accessed.
                            offset = (base.Length - HeaderSize) + offset;
                        }
                        else
                            throw new ArgumentOutOfRangeException("offset");
                    }
                    else
                        throw new ArgumentOutOfRangeException("offset");
                    break;

                // Force an exception.
                default:
                    // Any value outside the three defined SeekOrigin members is rejected.
                    throw new ArgumentOutOfRangeException("origin");
            }

            // Return the bytes available in the file.
            return offset;
        }
        #endregion

        #region Protected methods
        #endregion

        #region Private methods
        /// <summary>	
        /// Writes the file header for a circular file before it is open
        /// for writing, i.e., the circular file "producer".
        /// </summary>
        private void WriteHeader(long filePointer)
        {
            // Get a byte array with enough space to hold the file header.
            byte[] header = new byte[HeaderSize];

            // Store the magic numbers.
            Encoding.UTF8.GetBytes("KScdL@2$V0001.0001", 0, FilePointerOffset, header, 0);

            // Store the file pointer to the next available write position.
            Encoding.UTF8.GetBytes(filePointer.ToString("X16"), 0, FilePointerLength, header, FilePointerOffset);

            // Store the maximum file length.
            Encoding.UTF8.GetBytes(MaxFileLength.ToString("X16"), 0, FileLengthLength, header, FileLengthOffset);
            
            // Stamp EOL as last file header character.
            header[HeaderSize - 2] = (byte)DotOffset;
            // The header ends in a newline, so the text header reads as a single line.
            header[HeaderSize - 1] = 0x0A;

            // Position the file at the beginning to write the header.
            base.Seek(0L, SeekOrigin.Begin);

            // Write the the header to the file.
            base.Write(header, 0, header.Length);

            // Force the file system to store the header's data to disk.
            base.Flush(true);
        }

        /// <summary>	
        /// Reads the file header to check whether the file has the correct header.
        /// </summary>
        /// <exception cref="System.FormatException">When the file does not seem to be a valid circular file.</exception>
        /// <exception cref="System.IOException">When the file major and minor do not match or the file cannot be read.</exception>
        private void ValidateHeader()
        {
            // Get a byte array with enough space to hold the file header.
            byte[] header = new byte[HeaderSize];

            // Check the file's size is greater than the header size.
            if (base.Length >= HeaderSize)
            {
                // Position the file at the beginning to read the header.
                base.Seek(0L, SeekOrigin.Begin);

                // Read the header from opened file.
                int read = base.Read(header, 0, HeaderSize);

                // Check the correct amount of bytes were read.
                if (read == HeaderSize)
                {
                    // Get the magic number for the circular file.
                    string magic1 = Encoding.UTF8.GetString(header, Magic1Offset, Magic1Length);

                    // Get the second part of the magic number that identifies the file as a circular file.
                    string magic2 = Encoding.UTF8.GetString(header, Magic2Offset, Magic2Length);

                    // Get the magic number for the version.
                    string versionMarker = Encoding.UTF8.GetString(header, VOffset, VLength);

                    // Get the circular file major version number.
                    string major = Encoding.UTF8.GetString(header, MajorOffset, MajorLength);

                    // Get the dot character between the major and minor numbers.
                    string dot = Encoding.UTF8.GetString(header, DotOffset, DotLength);

                    // Get the circular file minor version number.
                    string minor = Encoding.UTF8.GetString(header, MinorOffset, MinorLength);

                    // Get the last completed file pointer.
                    string filePointer = Encoding.UTF8.GetString(header, FilePointerOffset, FilePointerLength);

                    // Get the file size.
                    string fileLength = Encoding.UTF8.GetString(header, FileLengthOffset, FileLengthLength);

                    // Check whether the file contains the magic numbers.
                    if ((magic1 != "KScd") || (magic2 != "L@2$") || (versionMarker != "V") || (dot != "."))
                        throw new FormatException("The file is not a valid circular stream file");

                    // Store the major version number.
                    majorVersion = Convert.ToInt16(major, 16);

                    // Store the minor version number.
                    minorVersion = Convert.ToInt16(minor, 16);

                    // Store the last write file pointer.
                    long writeFilePointer = Convert.ToInt64(filePointer, 16);

                    // Store the maximum file length.
                    maxFileLength = Convert.ToInt64(fileLength, 16);
                    
                    // Check the version numbers.
                    if ((majorVersion != MajorVersion) || (minorVersion != MinorVersion))
                        throw new System.IO.IOException("This circular stream file format is not supported");

                    // Update the read file pointer to the next position after the last write.
                    readFilePointer = writeFilePointer+1;
                    
                    // Check we are not trying to read from past the file's length.
                    if (readFilePointer > base.Length)
                        readFilePointer = HeaderSize;

                    // Update the write file pointer to the last write position.
                    this.writeFilePointer = writeFilePointer;

                    // Check we are not trying to write past the file's length.
                    if (this.writeFilePointer >= MaxFileLength)
                        this.writeFilePointer = HeaderSize;
                }
                else
                    throw new IOException("Unable to read the circular file's header");
            }
            else
                throw new IOException("The file is not a valid circular stream file");
        }

        /// <summary>	
        /// Gets the current header file pointer where writers update the next
        /// available write position for readers.
        /// </summary>
        private long GetHeaderFilePointer(){
            // Get a byte array with enough space to hold the file header.
            byte[] header = new byte[HeaderSize];

            // Position the file at the beginning to read the header.
            base.Seek(0L, SeekOrigin.Begin);

            // Read the header from opened file.
            int read = base.Read(header, 0, HeaderSize);

            // Check the correct amount of bytes were read.
            if (read == HeaderSize)
            {
                // Get the last completed file pointer.
                string filePointer = Encoding.UTF8.GetString(header, FilePointerOffset, FilePointerLength);

                // Store the last write file pointer.
                return Convert.ToInt64(filePointer, 16);
            }

            // A header shorter than HeaderSize means the file was truncated or is not a ring file;
            // callers of Length, Read and Seek get this exception instead.
            throw new IOException("Unable to read the circular file's header");
        }
        #endregion
    }
}
