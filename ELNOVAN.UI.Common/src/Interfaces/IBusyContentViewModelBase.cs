namespace ELNOVAN.UI.Common.Interfaces
{
    /// <summary>
    /// A view model that shows a busy indicator while its work runs.
    /// </summary>
    public interface IBusyContentViewModelBase
    {
        bool IsBusy { get; set; }
        string BusyContentName { get; set; }
    }
}
