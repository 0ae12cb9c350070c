namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    /// <summary>
    /// What the import/export dialog is opened for; it sets the dialog's texts.
    /// </summary>
    public enum ImportExportDialogPurpose
    {
        Import,
        Export,
        RestoreDefaults,
        WinBizImport,
    }
}
