using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Interfaces;

namespace ELNOVAN.UI.Taltanor.Tests
{
    // The host side of the tests: App.config maps ITaltanor and IAccounting to these fakes, and the tests set DialogService.Current
    // to FakeDialogService. Each re-implements its interface over the real class and answers only what the tests call.

    public class FakeTaltanor : CP.Taltanor.Taltanor, ITaltanor
    {
        public static List<UmkontierungsschemaEntry> Entries = new List<UmkontierungsschemaEntry>();
        public static List<string> Imported;
        public static TaltanorImportGlobalResult ImportResult;
        public static List<ELNOVAN.Common.Management.MandantSetting> Settings;

        /// <summary>
        /// Without entries the server call fails.
        /// </summary>
        public new string GetUmkontierungsschemaEntries(SecurityUser securityUser, bool restoreDefaults = false)
        {
            if (Entries == null)
            {
                throw new System.TimeoutException();
            }

            return Zip.CompressList(Entries);
        }

        public new List<MwstCodeZuordnung> GetMwstCodeZuordnungList(SecurityUser securityUser, bool restoreDefaults) => new List<MwstCodeZuordnung>();

        public new Task<List<ELNOVAN.Common.Management.MandantSetting>> GetAllEinstellungenAsync(SecurityUser securityUser) => Task.FromResult(Settings);

        public new Task<TaltanorImportGlobalResult> ImportTaltanorFilesAsync(SecurityUser securityUser, List<string> files, bool showCostUnit, VatMethod vatMethod)
        {
            Imported = files;
            return Task.FromResult(ImportResult);
        }
    }

    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        public new List<Mehrwertsteuer> GetVatCodes(System.Guid mandantID, bool loadOnlyActiveVatCodes = true) => new List<Mehrwertsteuer>();
    }

    public class FakeDialogService : WpfDialogService, IDialogService
    {
        public List<string> FilesToOpen;
        public readonly List<string> AlertTitles = new List<string>();

        public new List<string> OpenFilesDialog(string title, string fileName, string defaultExt, string filter, int filterIndex)
        {
            return FilesToOpen;
        }

        public new void Alert(string message, string titel, bool isHtml = false)
        {
            AlertTitles.Add(titel);
        }
    }

    public class FakeBusyContent : IBusyContentViewModel
    {
        public bool IsBusy { get; set; }
        public string BusyContentName { get; set; }
        public decimal? Progress { get; set; }
        public bool IsIndeterminate { get; set; }
    }
}
