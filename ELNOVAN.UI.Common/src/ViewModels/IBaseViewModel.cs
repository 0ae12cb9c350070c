namespace ELNOVAN.UI.Common.ViewModels
{
    /// <summary>
    /// The activation hooks of BaseViewModel.
    /// </summary>
    public interface IBaseViewModel
    {
        void Activated();
        void Deactivated();
    }
}
