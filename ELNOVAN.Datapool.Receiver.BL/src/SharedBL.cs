/*
 * Reads one year's atwVergleichszahlen rows from an Access database through SharedDAL and returns
 * them as DataSet XML text.
 */
using System.Text;
using ELNOVAN.Datapool.Receiver.DAL;
using System.Data;
using System.IO;
using System.Xml.Serialization;

namespace ELNOVAN.Datapool.Receiver.BL
{
  public class SharedBL
  {
    private string m_ConnectionString = string.Empty;

    public SharedBL(string atSharedMdb)
    {
      m_ConnectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}", atSharedMdb);
    }

    public string SerializeAtShared(string jahr)
    {
      SharedDAL shared = new SharedDAL(m_ConnectionString);
      DataSet ds = new DataSet("ATShared");

      // Parsing to int first means only a number reaches the WHERE clause.
      int year = Common.Utils.GetInt32(jahr, 0);

      // Copy is required because a DataTable already owned by the DAL's DataSet cannot join a
      // second DataSet.
      ds.Tables.Add(shared.GetAtSharedTable("atwVergleichszahlen", string.Format("SELECT * FROM atwVergleichszahlen WHERE Jahr={0}", year.ToString())).Tables[0].Copy());

      using (var memoryStream = new MemoryStream())
      {
        using (TextWriter streamWriter = new StreamWriter(memoryStream))
        {
          XmlSerializer xmlSerializer = new XmlSerializer(typeof(DataSet));
          xmlSerializer.Serialize(streamWriter, ds);
          return System.Text.Encoding.UTF8.GetString(memoryStream.ToArray()); 
        }
      }
    }

  }
}
