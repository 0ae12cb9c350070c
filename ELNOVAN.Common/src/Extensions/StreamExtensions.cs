using System.IO;
using System.Text;

namespace ELNOVAN.Common.Extensions
{
  public static class StreamExtensions
  {
    /// <summary>
    /// Converts stream content into a UTF8 encoded string.
    /// </summary>
    public static string StreamToString(this Stream stream)
    {
      // Reading starts from the beginning, so the stream must be seekable. Disposing the reader
      // also closes the stream.
      stream.Position = 0; // reset stream position
      using (var reader = new StreamReader(stream, Encoding.UTF8))
      {
        return reader.ReadToEnd();
      }
    }

    /// <summary>
    /// Save stream to file.
    /// </summary>
    public static void SaveToFile(this Stream stream, string filePath)
    {
      using (var file = File.Create(filePath))
      {
        // The stream is rewound before copying, so the full content is saved whatever the current
        // position is; an existing file is overwritten.
        stream.Seek(0, SeekOrigin.Begin);
        stream.CopyTo(file);
      }
    }
  }
}
