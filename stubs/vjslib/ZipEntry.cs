// Stand-in for Visual J#'s java.util.zip.ZipEntry (vjslib): one entry of a ZipFile, as handed to
// the add-in's FilterEntryMethod delegates. It wraps an entry of System.IO.Compression.
using System.IO.Compression;

namespace java.util.zip
{
    public class ZipEntry
    {
        private readonly ZipArchiveEntry m_Entry;

        internal ZipEntry(ZipArchiveEntry entry)
        {
            m_Entry = entry;
        }

        /// <summary>The entry's path inside the archive, with '/' between folders.</summary>
        public string getName()
        {
            return m_Entry.FullName;
        }

        public override string ToString()
        {
            return getName();
        }
    }
}
