// Stand-in for Telerik.Windows.Zip (Telerik UI for WPF, not served by any registry).
// Only the members the code calls; the work is handed on to System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Compression = System.IO.Compression;

namespace Telerik.Windows.Zip
{
    public enum StreamOperationMode
    {
        Read,
        Write,
        Compress = Write,
        Decompress = Read
    }

    public enum ZipArchiveMode
    {
        Read = Compression.ZipArchiveMode.Read,
        Create = Compression.ZipArchiveMode.Create,
        Update = Compression.ZipArchiveMode.Update
    }

    public class CompressionSettings
    {
    }

    public class DeflateSettings : CompressionSettings
    {
    }

    /// <summary>A deflate stream over another stream; the other stream stays open when this one is disposed.</summary>
    public class CompressedStream : Stream
    {
        private readonly Compression.DeflateStream inner;

        public CompressedStream(Stream baseStream, StreamOperationMode mode, CompressionSettings settings)
        {
            inner = new Compression.DeflateStream(baseStream,
                mode == StreamOperationMode.Write ? Compression.CompressionMode.Compress : Compression.CompressionMode.Decompress,
                true);
        }

        public override bool CanRead => inner.CanRead;
        public override bool CanSeek => false;
        public override bool CanWrite => inner.CanWrite;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() => inner.Flush();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => inner.Write(buffer, offset, count);

        /// <summary>Reads until count bytes are read or the data ends.</summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            var total = 0;
            int read;
            while (total < count && (read = inner.Read(buffer, offset + total, count - total)) > 0)
            {
                total += read;
            }
            return total;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class ZipArchive : IDisposable
    {
        private readonly Compression.ZipArchive inner;

        public ZipArchive(Stream stream) : this(stream, ZipArchiveMode.Read)
        {
        }

        public ZipArchive(Stream stream, ZipArchiveMode mode)
        {
            inner = new Compression.ZipArchive(stream, (Compression.ZipArchiveMode)mode);
        }

        public IEnumerable<ZipArchiveEntry> Entries => inner.Entries.Select(e => new ZipArchiveEntry(e)).ToList();

        public ZipArchiveEntry GetEntry(string entryName)
        {
            var entry = inner.GetEntry(entryName);
            return entry == null ? null : new ZipArchiveEntry(entry);
        }


        public void Dispose() => inner.Dispose();
    }

    public class ZipArchiveEntry
    {
        private readonly Compression.ZipArchiveEntry inner;

        internal ZipArchiveEntry(Compression.ZipArchiveEntry inner)
        {
            this.inner = inner;
        }

        public string FullName => inner.FullName;
        public long Length => inner.Length;
        public Stream Open() => inner.Open();
        public void Delete() => inner.Delete();
    }
}
