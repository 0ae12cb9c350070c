/*
 * Packs text or serialized lists into a Base64 string and unpacks them again. Each packed string
 * holds a 4-byte length of the uncompressed data, in BitConverter's byte order, followed by
 * Deflate output from the Telerik CompressedStream. Strings pass through ISO-8859-1, so characters
 * outside that set do not survive. Lists are serialized with DataContractSerializer before
 * compression. Data must be unpacked with the method that matches how it was packed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Telerik.Windows.Zip;

namespace ELNOVAN.Common.Helper
{
    public class Zip
    {
        /// <summary>
        /// Compresses the string.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string CompressString(string text)
        {
            var buffer = Encoding.GetEncoding("ISO-8859-1").GetBytes(text);

            return CompressStream(buffer);
        }

        /// <summary>
        /// Compresses into memory, then prepends the uncompressed length so that DecompressString
        /// can size its buffer.
        /// </summary>
        private static string CompressStream(byte[] buffer)
        {
            var memoryStream = new MemoryStream();
            // The compressed bytes are read only after this block ends, once disposing the stream
            // has written all of its output.
            using (CompressedStream compressedzipStream = new CompressedStream(memoryStream, Telerik.Windows.Zip.StreamOperationMode.Compress, new DeflateSettings()))
            {
                compressedzipStream.Write(buffer, 0, buffer.Length);
            }

            memoryStream.Position = 0;

            var compressedData = new Byte[memoryStream.Length];
            memoryStream.Read(compressedData, 0, compressedData.Length);

            // Example: 10 input bytes that compress to 8 give a 12-byte buffer, with the value 10
            // in bytes 0 to 3 and the compressed data from byte 4 on.
            var gzBuffer = new byte[compressedData.Length + 4];
            Buffer.BlockCopy(compressedData, 0, gzBuffer, 4, compressedData.Length);
            Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
            return Convert.ToBase64String(gzBuffer);
        }

        /// <summary>
        /// Compresses the list into a as string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string CompressList<T>(List<T> list)
        {
            using (var memoryStream = new MemoryStream())
            {
                // The list is first serialized to XML bytes, which are then compressed exactly
                // like a string's bytes.
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<T>));
                serializer.WriteObject(memoryStream, list);
                memoryStream.Position = 0;

                return CompressStream(memoryStream.ToArray());
            }
        }

        public static List<T> DecompressList<T>(string compressedText)
        {
            var gzBuffer = Convert.FromBase64String(compressedText);

            using (var memoryStream = new MemoryStream())
            {
                var msgLength = BitConverter.ToInt32(gzBuffer, 0);
                // Only the bytes after the 4-byte header are Deflate data, and the stream is
                // rewound before decompression reads it.
                memoryStream.Write(gzBuffer, 4, gzBuffer.Length - 4);
                memoryStream.Position = 0;

                using (CompressedStream compressedzipStream = new CompressedStream(memoryStream, Telerik.Windows.Zip.StreamOperationMode.Decompress, new DeflateSettings()))
                {
                    var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(List<T>));

                    return (List<T>)serializer.ReadObject(compressedzipStream);
                }
            }
        }

        public static string DecompressString(string compressedText)
        {
            var gzBuffer = Convert.FromBase64String(compressedText);
            using (var memoryStream = new MemoryStream())
            {
                var msgLength = BitConverter.ToInt32(gzBuffer, 0);
                memoryStream.Write(gzBuffer, 4, gzBuffer.Length - 4);

                // The header's length sizes the output buffer. The loop repeats because Read may
                // return fewer bytes than asked for, and it stops when the buffer is full or the
                // stream ends.
                var buffer = new byte[msgLength];
                memoryStream.Position = 0;

                using (CompressedStream compressedzipStream = new CompressedStream(memoryStream, Telerik.Windows.Zip.StreamOperationMode.Decompress, new DeflateSettings()))
                {
                    int offset = 0, read;
                    while (offset < buffer.Length && (read = compressedzipStream.Read(buffer, offset, buffer.Length - offset)) > 0)
                        offset += read;
                }

                return Encoding.GetEncoding("ISO-8859-1").GetString(buffer);
            }
        }
    }
}
