using System;
using System.IO;

namespace IBM.Data.Tools.Utilities.Common
{
	/// <summary>
	/// The stream the VS trace writes to: a file opened with the given mode that holds at most
	/// capacity bytes. With splitFiles the trace goes on in a new file (path.1, path.2, ...) when
	/// one is full, up to maxFiles files; what comes after the last full file is dropped.
	/// </summary>
	class FileStreamTrace : Stream
	{
		private readonly string path;
		private readonly long capacity;
		private readonly int maxFiles;
		private readonly bool splitFiles;
		private FileStream file;
		private int fileNumber;

		public FileStreamTrace(string path, long capacity, int maxFiles, FileMode mode, bool splitFiles)
		{
			this.path = path;
			this.capacity = capacity;
			this.maxFiles = maxFiles;
			this.splitFiles = splitFiles;
			this.file = new FileStream(path, mode, FileAccess.Write, FileShare.ReadWrite);
		}

		public override bool CanRead
		{
			get { return false; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override bool CanWrite
		{
			get { return true; }
		}

		public override long Length
		{
			get { return file.Length; }
		}

		public override long Position
		{
			get { return file.Position; }
			set { throw new NotSupportedException(); }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			while (count > 0 && file != null)
			{
				long room = capacity - file.Length;
				if (room <= 0)
				{
					NextFile();
					continue;
				}
				int part = (int)Math.Min(room, count);
				file.Write(buffer, offset, part);
				offset += part;
				count -= part;
			}
		}

		/// <summary>
		/// Goes on in the next file, or stops writing when the files may not be split or the last
		/// one is full.
		/// </summary>
		private void NextFile()
		{
			file.Close();
			file = null;
			if (splitFiles && fileNumber + 1 < maxFiles)
			{
				fileNumber++;
				file = new FileStream(path + "." + fileNumber, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
			}
		}

		public override void Flush()
		{
			if (file != null)
			{
				file.Flush();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && file != null)
			{
				file.Close();
				file = null;
			}
			base.Dispose(disposing);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new NotSupportedException();
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}
	}
}
