// The circular log stream. A writer appends to a ring file and reads back what it wrote, and a reader opened on
// the same file follows it; the header rules a handle opens by; the reader's seeks; and the ring
// once the writer has gone round it, a write that reaches its end going on from its beginning.
using System;
using System.IO;
using System.Text;
using IBM.Selnetec.IO;
using Xunit;

namespace IBM.Data.Tools.Tests
{
	public class Part013Tests : IDisposable
	{
		// The ring's size and its header's, as the file's header states them.
		private const long RingEnd = 5 * 8L * 1024 * 1024;
		/// <summary>
		/// The data area is RingEnd minus these 52 header bytes, 41943040 - 52 = 41942988 bytes,
		/// and the ring test below fills one byte less than that.
		/// </summary>
		private const int Header = 52;

		/// <summary>
		/// xUnit makes a new instance for each test, so each test works on its own file, and
		/// Dispose deletes it afterwards.
		/// </summary>
		private readonly string path = Path.Combine(Path.GetTempPath(), "CircularStream_" + Guid.NewGuid().ToString("N") + ".log");

		public void Dispose()
		{
			File.Delete(path);
		}

		private CircularStream Open(FileMode mode, FileAccess access)
		{
			// FileShare.ReadWrite lets a writer and a reader hold the same file at once, which the
			// following tests rely on.
			return new CircularStream(path, mode, access, FileShare.ReadWrite, 1, FileOptions.None);
		}

		private static void Write(Stream s, string text)
		{
			// ASCII gives one byte per character, so the byte counts asserted below equal the
			// string lengths.
			byte[] b = Encoding.ASCII.GetBytes(text);
			s.Write(b, 0, b.Length);
		}

		private static string ReadAll(Stream s)
		{
			StringBuilder sb = new StringBuilder();
			byte[] buffer = new byte[1 << 16];
			int read;
			// The loop stops when Read returns 0, that is, when the stream has no unread data
			// left, not at a fixed file end.
			while ((read = s.Read(buffer, 0, buffer.Length)) > 0)
			{
				sb.Append(Encoding.ASCII.GetString(buffer, 0, read));
			}
			return sb.ToString();
		}

		[Fact]
		public void AReaderFollowsTheWriterOnTheSameFile()
		{
			using (CircularStream writer = Open(FileMode.Create, FileAccess.ReadWrite))
			using (CircularStream reader = Open(FileMode.Open, FileAccess.Read))
			{
				Write(writer, "first line\n");
				// The reader sees the writer's 11 bytes as soon as they are written, before any
				// read.
				Assert.Equal(11, reader.DataAvailable);
				Write(writer, "second line\n");

				// One read drains both writes, 11 + 12 = 23 bytes, which is also the writer's
				// Length, counted without the header.
				Assert.Equal("first line\nsecond line\n", ReadAll(reader));
				Assert.Equal(0, reader.DataAvailable);
				Assert.Equal(23, writer.Length);
			}
		}

		[Fact]
		public void AWriterThatMadeTheFileReadsBackWhatItWroteOnce()
		{
			using (CircularStream writer = Open(FileMode.Create, FileAccess.ReadWrite))
			{
				Write(writer, "first line\n");
				byte[] buffer = new byte[64];
				// The writer keeps its own read position, so the same bytes come back once and a
				// second Read returns 0.
				int read = writer.Read(buffer, 0, buffer.Length);

				Assert.Equal("first line\n", Encoding.ASCII.GetString(buffer, 0, read));
				Assert.Equal(0, writer.Read(buffer, 0, buffer.Length));
			}
		}

		[Fact]
		public void AReaderOpenedLaterReadsFromTheOldestDataAndAWriterReopenedAppends()
		{
			using (CircularStream writer = Open(FileMode.Create, FileAccess.ReadWrite))
			{
				Write(writer, "one ");
			}
			using (CircularStream writer = Open(FileMode.Open, FileAccess.ReadWrite))
			{
				Write(writer, "two");
			}
			using (CircularStream reader = Open(FileMode.Open, FileAccess.Read))
			{
				// The second writer opened with FileMode.Open appended after "one " instead of
				// overwriting it.
				Assert.Equal("one two", ReadAll(reader));
			}
		}

		[Fact]
		public void OnlyAFileWithTheRingsHeaderAndVersionOpensAndOpenOrCreateStartsAnyOtherAfresh()
		{
			// Five bytes are too short to hold a header, which gives an IOException.
			File.WriteAllText(path, "short");
			Assert.Throws<IOException>(() => Open(FileMode.Open, FileAccess.Read));

			// Sixty bytes are long enough, but they are not a ring header, so the result is a
			// FormatException instead.
			File.WriteAllText(path, new string('x', 60));
			Assert.Throws<FormatException>(() => Open(FileMode.Open, FileAccess.Read));

			using (CircularStream writer = Open(FileMode.Create, FileAccess.ReadWrite))
			{
				Write(writer, "old contents");
			}
			byte[] file = File.ReadAllBytes(path);
			// Four header bytes at offset 9 are overwritten with another version, on a file that
			// is otherwise valid.
			Encoding.ASCII.GetBytes("0002").CopyTo(file, 9);
			File.WriteAllBytes(path, file);
			IOException version = Assert.Throws<IOException>(() => Open(FileMode.Open, FileAccess.ReadWrite));
			// The version failure must be a plain IOException, so it cannot be mistaken for a
			// missing file.
			Assert.IsNotType<FileNotFoundException>(version);

			// A handle that failed to open leaves the file free for the next, which starts it afresh.
			using (CircularStream writer = Open(FileMode.OpenOrCreate, FileAccess.ReadWrite))
			{
				Write(writer, "new");
			}
			using (CircularStream reader = Open(FileMode.Open, FileAccess.Read))
			{
				Assert.Equal("new", ReadAll(reader));
			}
		}

		[Fact]
		public void AReadOnlyHandleCannotMakeAFileAndReleasesIt()
		{
			// A read-only handle cannot create or reset a ring, so OpenOrCreate with
			// FileAccess.Read is refused.
			Assert.Throws<NotSupportedException>(() => Open(FileMode.OpenOrCreate, FileAccess.Read));
			// Opening with FileShare.None would fail if the refused handle still held the file.
			using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
			{
			}
		}

		[Fact]
		public void TheReaderSeeksWithinTheDataOnlyAndPositionsAreCountedFromTheFirstByte()
		{
			using (CircularStream writer = Open(FileMode.Create, FileAccess.ReadWrite))
			using (CircularStream reader = Open(FileMode.Open, FileAccess.Read))
			{
				Write(writer, "0123456789");

				// Begin counts from the first data byte, not from the file start, and Current then
				// adds 2 to reach 5.
				Assert.Equal(3, reader.Seek(3, SeekOrigin.Begin));
				Assert.Equal(5, reader.Seek(2, SeekOrigin.Current));
				Assert.Equal("56789", ReadAll(reader));
				Assert.Equal(10, reader.Position);

				// End - 4 of 10 data bytes is 6, which leaves 4 bytes available.
				Assert.Equal(6, reader.Seek(-4, SeekOrigin.End));
				Assert.Equal(4, reader.DataAvailable);
				// From 6, Current - 4 goes back to 2, so the next read returns "23456789".
				Assert.Equal(2, reader.Seek(-4, SeekOrigin.Current));
				Assert.Equal("23456789", ReadAll(reader));

				// Every target outside 0..10 is rejected: 11 and -1 from Begin, +1 and -11 from
				// End, and 0 + 11 from Current once Position is reset.
				Assert.Throws<ArgumentOutOfRangeException>(() => reader.Seek(11, SeekOrigin.Begin));
				Assert.Throws<ArgumentOutOfRangeException>(() => reader.Seek(-1, SeekOrigin.Begin));
				Assert.Throws<ArgumentOutOfRangeException>(() => reader.Seek(1, SeekOrigin.End));
				Assert.Throws<ArgumentOutOfRangeException>(() => reader.Seek(-11, SeekOrigin.End));
				reader.Position = 0;
				Assert.Throws<ArgumentOutOfRangeException>(() => reader.Seek(11, SeekOrigin.Current));
				Assert.Equal("0123456789", ReadAll(reader));
			}
		}

		[Fact]
		public void AWriteThatReachesTheRingsEndGoesOnFromItsBeginningAndANewReaderReadsTheOldDataThenTheNewest()
		{
			using (CircularStream writer = Open(FileMode.Create, FileAccess.ReadWrite))
			using (CircularStream follower = Open(FileMode.Open, FileAccess.Read))
			{
				// 41943040 - 52 - 1 = 41942987 bytes, the most the ring holds, so the "NEW"
				// written next must wrap to the data area's start.
				byte[] fill = new byte[RingEnd - Header - 1];
				for (int i = 0; i < fill.Length; i++)
				{
					fill[i] = (byte)('a' + i % 26);
				}
				writer.Write(fill, 0, fill.Length);
				Assert.Equal(fill.Length, ReadAll(follower).Length);
				Write(writer, "NEW");
				// The follower had read everything before, so it gets only the three new bytes.
				Assert.Equal("NEW", ReadAll(follower));

				// The ring keeps its size; the one byte past the writer is held back.
				Assert.Equal(RingEnd, new FileInfo(path).Length);
				// Length stays at capacity, because the three wrapped bytes displaced the three
				// oldest.
				Assert.Equal(RingEnd - Header - 1, writer.Length);
			}
			using (CircularStream reader = Open(FileMode.Open, FileAccess.Read))
			{
				Assert.Equal(RingEnd - Header - 1, reader.DataAvailable);
				string all = ReadAll(reader);

				Assert.Equal(RingEnd - Header - 1, all.Length);
				// "NEW" overwrote the fill's first bytes "abc", so the oldest surviving byte is
				// fill[3] = 'd' and the newest are "NEW".
				Assert.StartsWith("defghi", all);
				Assert.EndsWith("NEW", all);
			}
		}
	}
}
