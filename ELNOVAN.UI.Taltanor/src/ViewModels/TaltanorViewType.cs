namespace ELNOVAN.UI.Taltanor.ViewModels
{
    /// <summary>
    /// Which Taltanor view is active; None means no view is selected.
    /// </summary>
    public enum TaltanorViewType
    {
        None,
        ImportTaltanorFile,
        Umkontierungsschema,
        Einstellungen
    }
}
