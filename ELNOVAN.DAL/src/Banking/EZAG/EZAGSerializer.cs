/*
 * Sends an IEZAGFile to a text writer: one overload collects the output into a string through an
 * EZAGTextWriter wrapped around a StringWriter, and the other passes the caller's writer straight
 * to the file's Serialize.
 */
using System.IO;
using System.Text;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.EZAG;

namespace ELNOVAN.DAL.Banking.EZAG
{
  public class EZAGSerializer
  {
    private IEZAGFile m_EZAGFile;

    #region Constructors

    public EZAGSerializer(IEZAGFile ezagFile)
    {
      // Null is rejected here so that the write methods can use the field without a check.
      if (ezagFile == null)
	    {
        throw new System.ArgumentNullException("ezagFile");
	    }

      m_EZAGFile = ezagFile;
    }

    #endregion
    
    #region Methods

    public string WriteEZAGFile(Hausbank hausbank)
    {
      StringBuilder sb = new StringBuilder();
      using (StringWriter textWriter = new StringWriter(sb))
      {
        WriteEZAGFile(new EZAGTextWriter(textWriter), hausbank);
        return sb.ToString();
      }
    }

    public void WriteEZAGFile(TextWriter textWriter, Hausbank hausbank)
    {
      m_EZAGFile.Serialize(textWriter, hausbank);
    }
    #endregion
  }
}
