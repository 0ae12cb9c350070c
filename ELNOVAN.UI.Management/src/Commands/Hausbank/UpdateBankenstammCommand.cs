using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using log4net;

namespace ELNOVAN.UI.Banking.Commands.Hausbank
{
    /// <summary>
    /// Master-data import of the bank master (Bankenstamm): reads the bank master file the user
    /// picks and replaces the server's bank master with it. The file is tab-separated text, one
    /// bank per line, its columns in the order of the Bankenstamm fields (group, clearing number,
    /// branch, new clearing number, SIC number, head office, BC type, valid from, SIC, euroSIC,
    /// language, short name, institute, domicile, address, postcode, place, phone, fax, area code,
    /// country code, postal account, SWIFT). Lines that are no bank (a header) are skipped.
    /// </summary>
    public class UpdateBankenstammCommand : BaseAsyncCommand
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(UpdateBankenstammCommand));

        private readonly ManagementViewModel managementViewModel;

        public UpdateBankenstammCommand(ManagementViewModel managementViewModel)
        {
            this.managementViewModel = managementViewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return managementViewModel != null && SecurityUserCache.Current != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            string fileName = DialogService.Current.OpenFileDialog(ManagementLocalization.MenuImportBankenstamm, string.Empty,
                ManagementLocalization.ImportBankenstammDefaultExt, ManagementLocalization.ImportBankenstammPathFilter, 1);
            if (string.IsNullOrEmpty(fileName) || !CanExecute(parameter))
            {
                return;
            }

            managementViewModel.IsBusy = true;
            bool successful;
            try
            {
                List<Bankenstamm> bankenstammList;
                using (var reader = new StreamReader(fileName, Encoding.Default, true))
                {
                    bankenstammList = ReadBankenstamm(reader);
                }

                successful = bankenstammList.Count > 0
                    && await Task.Run(() => new ELNOVAN.CP.Banking.Banking().UpdateBankenstamm(SecurityUserCache.Current, bankenstammList));
            }
            catch (Exception ex)
            {
                Log.Warn($"UpdateBankenstammCommand => Import of {fileName} failed. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                successful = false;
            }
            finally
            {
                managementViewModel.IsBusy = false;
            }

            if (successful)
            {
                DialogService.Current.Alert(ManagementLocalization.ImportBankenstammSuccessful, ManagementLocalization.ImportBankenstammSuccessfulTitle);
            }
            else
            {
                DialogService.Current.Alert(ManagementLocalization.ImportBankenstammFailed, ManagementLocalization.ImportBankenstammFailedTitle);
            }
        }

        /// <summary>
        /// One Bankenstamm per line whose group and clearing number are numbers; other lines are
        /// skipped. Empty numeric fields read as 0, the valid-from date as yyyyMMdd or dd.MM.yyyy.
        /// </summary>
        public static List<Bankenstamm> ReadBankenstamm(TextReader reader)
        {
            var result = new List<Bankenstamm>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] f = line.Split('\t');
                if (f.Length < 23 || !int.TryParse(f[0].Trim(), out int gruppe) || !int.TryParse(f[1].Trim(), out int clearingNummer))
                {
                    continue;
                }

                result.Add(new Bankenstamm
                {
                    Gruppe = gruppe,
                    ClearingNummer = clearingNummer,
                    FilialeID = Number(f[2]),
                    ClearingNummerNeu = Number(f[3]),
                    SicNr = Number(f[4]),
                    Hauptsitz = Number(f[5]),
                    BcArt = Number(f[6]),
                    GueltigAb = DateTime.TryParseExact(f[7].Trim(), new[] { "yyyyMMdd", "dd.MM.yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime gueltigAb) ? gueltigAb : DateTime.MinValue,
                    Sic = Number(f[8]),
                    EuroSic = Number(f[9]),
                    Sprache = Number(f[10]),
                    KurzBezeichnung = f[11].Trim(),
                    Institut = f[12].Trim(),
                    Domizil = f[13].Trim(),
                    Adresse = f[14].Trim(),
                    PLZ = f[15].Trim(),
                    Ort = f[16].Trim(),
                    Telefon = f[17].Trim(),
                    Fax = f[18].Trim(),
                    Vorwahl = f[19].Trim(),
                    LandCode = f[20].Trim(),
                    PostKonto = f[21].Trim(),
                    Swift = f[22].Trim()
                });
            }

            return result;
        }

        private static int Number(string field)
        {
            int.TryParse(field.Trim(), out int value);
            return value;
        }
    }
}
