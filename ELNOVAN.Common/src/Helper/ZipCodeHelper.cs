/*
 * Reads the embedded PLZ resource text as CSV and turns the valid rows into ZipCodeCity items,
 * keeping the number in the first column as the code and the second column as the city.
 */
using ELNOVAN.Common.Resources;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ELNOVAN.Common.Helper
{
    public  static class ZipCodeHelper
    {
        public static List<ZipCodeCity> GetZipCodeCities()
        {
            var zipCodeCities = new List<ZipCodeCity>();
            var zipCodeCitiesFile = CommonResources.PLZ;
            var csvFileReader = new CsvFileReader(new MemoryStream(Encoding.UTF8.GetBytes(zipCodeCitiesFile)), EmptyLineBehavior.NoColumns);

            var columns = new List<string>();
            // The same list is passed to every ReadRow call, and the loop ends when ReadRow
            // returns false.
            while (csvFileReader.ReadRow(columns))
            {
                // A row counts only if it has exactly six columns, a first column that parses as
                // an integer, and no blank column after it. Any other row, such as one whose first
                // column is not a number, is skipped without error.
                if (columns.Count == 6 &&
                     int.TryParse(columns[0], out var zipCode) &&
                     !string.IsNullOrWhiteSpace(columns[1]) &&
                     !string.IsNullOrWhiteSpace(columns[2]) &&
                     !string.IsNullOrWhiteSpace(columns[3]) &&
                     !string.IsNullOrWhiteSpace(columns[4]) &&
                     !string.IsNullOrWhiteSpace(columns[5]))
                {
                    zipCodeCities.Add(new ZipCodeCity()
                    {
                        ZipCode = zipCode,
                        City = columns[1]
                    });
                }
            }

            return zipCodeCities;
        }
    }
}
