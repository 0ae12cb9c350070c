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

    /// <summary>The wrapping of a deflate stream: none, or the ZLIB format of RFC 1950.</summary>
    public enum CompressedStreamHeader
    {
        None,
        ZLib
    }

    public class DeflateSettings : CompressionSettings
    {
        /// <summary>
        /// Telerik's DeflateSettings also has a CompressionLevel. This stub has only HeaderType, so
        /// the DeflateStream below always compresses at its default level.
        /// </summary>
        public CompressedStreamHeader HeaderType { get; set; } = CompressedStreamHeader.ZLib;
    }

    /// <summary>
    /// A deflate stream over another stream; the other stream stays open when this one is disposed. With the ZLib header
    /// (the default of DeflateSettings) writing adds the two header bytes before and the Adler-32 of the data after the
    /// deflate data, and reading checks and skips the header.
    /// </summary>
    public class CompressedStream : Stream
    {
        private readonly Stream baseStream;
        private readonly Compression.DeflateStream inner;
        private readonly bool zlib;
        private uint adlerA = 1, adlerB;

        public CompressedStream(Stream baseStream, StreamOperationMode mode, CompressionSettings settings)
        {
            this.baseStream = baseStream;
            // Only DeflateSettings are read here. Any other settings, null included, give raw
            // deflate with no header, while Telerik's CompressedStream picks the algorithm from
            // the settings type, such as LZMA for LzmaSettings.
            zlib = (settings as DeflateSettings)?.HeaderType == CompressedStreamHeader.ZLib;
            if (zlib && mode == StreamOperationMode.Write)
            {
                baseStream.Write(new byte[] { 0x78, 0x9C }, 0, 2);
            }
            else if (zlib)
            {
                int cmf = baseStream.ReadByte(), flg = baseStream.ReadByte();
                if (flg < 0 || (cmf & 0x0F) != 8 || (cmf * 256 + flg) % 31 != 0)
                {
                    throw new InvalidDataException("The data has no ZLIB header.");
                }
            }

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

        public override void Write(byte[] buffer, int offset, int count)
        {
            for (var i = offset; i < offset + count; i++)
            {
                adlerA = (adlerA + buffer[i]) % 65521;
                adlerB = (adlerB + adlerA) % 65521;
            }
            inner.Write(buffer, offset, count);
        }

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
                var writing = inner.CanWrite;
                inner.Dispose();
                if (zlib && writing)
                {
                    var adler = (adlerB << 16) | adlerA;
                    baseStream.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
                }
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
