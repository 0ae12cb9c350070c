namespace ELNOVAN.UI.Common.Interfaces
{
    /// <summary>
    /// The shared busy state of the main window, with the name and progress of the running work.
    /// </summary>
    public interface IBusyContentViewModel : IBusyContentViewModelBase
    {
        decimal? Progress { get; set; }
        bool IsIndeterminate { get; set; }
    }
}
