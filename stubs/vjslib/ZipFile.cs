// Stand-in for Visual J#'s java.util.zip.ZipFile (vjslib): an archive opened for reading from its
// path (ModelExtension's Table.cs, View.cs, XmlSchemas.cs), whose entries are enumerated as ZipEntry objects.
// It hands on to System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO.Compression;

namespace java.util.zip
{
    public class ZipFile
    {
        private readonly ZipArchive m_Archive;

        /// <summary>Opens the archive at the path; a missing or unreadable file throws here.</summary>
        public ZipFile(string name)
        {
            m_Archive = System.IO.Compression.ZipFile.OpenRead(name);
        }

        /// <summary>A new Enumeration over the archive's entries, in the archive's order.</summary>
        public Enumeration entries()
        {
            return new EntryEnumeration(m_Archive.Entries.GetEnumerator());
        }

        private class EntryEnumeration : Enumeration
        {
            private readonly IEnumerator<ZipArchiveEntry> m_Entries;
            private bool m_Ahead;
            private bool m_More;

            public EntryEnumeration(IEnumerator<ZipArchiveEntry> entries)
            {
                m_Entries = entries;
            }

            public bool hasMoreElements()
            {
                // Looks one entry ahead and keeps it until nextElement takes it.
                if (!m_Ahead)
                {
                    m_More = m_Entries.MoveNext();
                    m_Ahead = true;
                }
                return m_More;
            }

            public object nextElement()
            {
                if (!hasMoreElements())
                    throw new InvalidOperationException("No more entries in the archive.");
                m_Ahead = false;
                return new ZipEntry(m_Entries.Current);
            }
        }
    }
}
