/*
 * Turns a string into a rewound in-memory stream written by StreamWriter's default UTF-8 encoding,
 * and parses a string into an int or null.
 */
using System.IO;

namespace ELNOVAN.Common.Extensions
{
  public static class StringExtensions
  {
    public static Stream GenerateStream(this string s)
    {
      MemoryStream stream = new MemoryStream();
      StreamWriter writer = new StreamWriter(stream);
      writer.Write(s);
      writer.Flush();
      stream.Position = 0;
      return stream;
    }

    public static int? AsNullableInt(this string s)
    {
      if (int.TryParse(s, out var result)) return result;

      return null;
    }
  }
}
