/*
 * Holds the number and description entered for the client a copy creates. Both setters store
 * through BaseViewModel.Set, and the number stays zero until something sets it.
 */
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.CopyMandantDialog
{
    public class CopyMandantDialogViewModel : BaseViewModel
    {
        private int mandantNumber;
        private string mandantDescription;

        public int MandantNumber
        {
            get { return mandantNumber; }
            set { Set(() => MandantNumber, ref mandantNumber, value); }
        }

        public string MandantDescription
        {
            get { return mandantDescription; }
            set { Set(() => MandantDescription, ref mandantDescription, value); }
        }
    }
}
