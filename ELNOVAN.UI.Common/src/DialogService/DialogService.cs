/*
 * Holds a process-wide dialog service, WpfDialogService by default, which callers read and replace
 * through Current.
 */
namespace ELNOVAN.UI.Common.DialogService
{
    public static class DialogService
    {
        public static IDialogService Current
        {
            get { return _dialogService; }
            set
            {
                // Null is ignored, so Current never returns null.
                if (value != null)
                {
                    _dialogService = value;
                }
            }
        }
        private static IDialogService _dialogService = new WpfDialogService();
    }
}
