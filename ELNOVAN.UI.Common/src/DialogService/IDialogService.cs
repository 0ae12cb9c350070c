/*
 * Contract through which view models show modal dialogs and file pickers and read back the user's
 * choice, so callers depend on this interface and not on concrete windows. Simple prompts return a
 * bool or a small result enum. Pickers return a path, a list of paths, a selected item or a
 * nullable number. The import, export and selection dialogs take or return dedicated view models
 * and result types.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.DialogService.ConfirmNewFinanceAccountDialog;
using ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog;
using ELNOVAN.UI.Common.DialogService.ConfirmOrDenyDialog;
using ELNOVAN.UI.Common.DialogService.CopyMandantDialog;
using ELNOVAN.UI.Common.DialogService.ExportSerieSelectDatesDialog;
using ELNOVAN.UI.Common.DialogService.ImportCashDialog;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
using ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog;
using ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog;
using ELNOVAN.UI.Common.DialogService.OneClickToDataPoolDialog;
using ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog;
using ELNOVAN.UI.Common.DialogService.SelectListItemDialog;
using ELNOVAN.UI.Common.DialogService.WinBizImportDialog;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService
{
    public interface IDialogService
    {
        /// <summary>
        /// Button captions are optional and default to null; isHtml flags the message as HTML.
        /// </summary>
        bool Confirm(string message, string title, string okButtonContent = null, string cancelButtonContent = null, bool isHtml = false);
        /// <summary>
        /// Three-way variant that adds a cancel choice; its parameter order differs from Confirm,
        /// with isHtml placed before the captions.
        /// </summary>
        ConfirmOrCancelDialogResult ConfirmOrCancel(string message, string titel, bool isHtml = false, string yesButtonString = null, string noButtonString = null, string cancelButtonString = null);
        ConfirmOrDenyDialogResult ConfirmOrDeny(string message, string titel, bool isHtml = false, string yesButtonString = null, string noButtonString = null);
        void Alert(string message, string titel, bool isHtml = false);
        ConfirmNewFinanceAccountDialogResult ConfirmNewFinanceAccount(string sachkontoNr, string sachkontoDescription);
        string SelectDirectory(string description, string selectedPath, bool showNewFolderButton);
        /// <summary>
        /// filterIndex defaults to 1 because file dialog filter indexes are one-based;
        /// OpenFilesDialog below has no such default and must be given one.
        /// </summary>
        string SaveFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1);
        string OpenFileDialog(string title, string fileName, string defaultExt, string filter, int filterIndex = 1);
        List<string> OpenFilesDialog(string title, string fileName, string defaultExt, string filter, int filterIndex);
        /// <summary>
        /// TItemType is limited to value types, so lists of enums or numbers fit, but lists of
        /// reference types do not compile.
        /// </summary>
        SelectListItemDialogResult<TItemType> SelectListItemDialog<TItemType>(List<TItemType> list, string title = null,
            string dataColumnHeader = null, string message = null, string itemFormatString = null) where TItemType : struct;
        /// <summary>
        /// Returns an entity of the same type the given view model is declared for.
        /// </summary>
        TBindableBase ShowSelectEntityDialog<TBindableBase>(IEditableEntityDialogViewModel<TBindableBase> viewModel)
            where TBindableBase : BindableBase;
        void SelectBookingTemplate(IAccountViewModelBase viewModel, string filter);
        /// <summary>
        /// Takes the filtered list to show and the complete list as separate arguments, plus an
        /// async callback that receives a template to edit; isRegexVisible defaults to false.
        /// </summary>
        BuchungVorlage SelectFilteredBookingTemplate(List<BuchungVorlage> filteredBuchungVorlageList, List<BuchungVorlage> completeBuchungVorlageList, Func<BuchungVorlage, System.Threading.Tasks.Task> asyncEditAction, bool isRegexVisible = false);
        /// <summary>
        /// Returns a nullable decimal; localCurrency is optional and defaults to null.
        /// </summary>
        decimal? ShowExchangeCurrencyDialog(decimal foreignCurrency, decimal? localCurrency = null);
        /// <summary>
        /// These four dialogs each take a prepared view model and report a bool result.
        /// </summary>
        bool ShowImportExportTaltanorSettingsDialog(ImportExportDialogViewModel viewModel);
        bool ShowCashImportDialog(ShowImportCashDialogViewModel viewModel);
        bool SelectImportYearDialog(SelectImportYearViewModel viewModel);
        bool ShowWinBizImportDialog(WinBizImportDialogViewModel viewModel);
        ExportSerieSelectDatesResult ShowExportSerieSelectDates();
        /// <summary>
        /// Both import dialogs are handed a list of MandantSetting entries.
        /// </summary>
        ImportFinalInventoryDialogResult ShowImportFromFinalInventoryDialog(List<ELNOVAN.Common.Management.MandantSetting> mandantSettings);
        ImportFromDaldaRiaDialogResult ShowImportFromDaldaRiaDialog(List<ELNOVAN.Common.Management.MandantSetting> mandantSettings);
        CopyMandantDialogResult ShowCopyMandantDialog();
        /// <summary>
        /// daldaRiaResultCode is an int rather than a bool, and -1 is its default value.
        /// </summary>
        void ShowExportToDataPoolResult(bool isCashTransmitted, ELNOVAN.Common.Betriebsdaten.DataPoolExportResult result, bool isInvetoriesWritten = false, ELNOVAN.Common.WinBiz.WriteInventoriesResult writeInventoriesResult = null, bool isWinBizTransmitted = false, ELNOVAN.Common.WinBiz.WinBizDataPoolResult winBizResult = null, bool isDaldaRiaTransmitted = false, int daldaRiaResultCode = -1);
        /// <summary>
        /// Every parameter has a default, so a bare call assumes both WinBiz and DaldaRia are
        /// present.
        /// </summary>
        OneClickToDataPoolResult ShowOneClickToDataPoolDialog(bool hasWinBiz = true, bool hasDaldaRia = true, string ateSharedPath = null);
    }
}
