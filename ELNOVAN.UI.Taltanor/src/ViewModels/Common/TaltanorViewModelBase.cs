using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Taltanor.ViewModels;
using ELNOVAN.UI.Taltanor.ViewModels.Common;

namespace ELNOVAN.UI.Taltanor.ViewModels.Common
{
    /// <summary>
    /// Base for child view models that share one TaltanorViewModel instance, which is passed in at
    /// construction.
    /// </summary>
    public class TaltanorViewModelBase : BaseViewModel
    {
        private TaltanorViewModel taltanorViewModel;

        public TaltanorViewModelBase(TaltanorViewModel taltanorViewModel)
        {
            TaltanorViewModel = taltanorViewModel;
        }
        public TaltanorViewModel TaltanorViewModel
        {
            get { return taltanorViewModel; }
            set { Set(() => TaltanorViewModel, ref taltanorViewModel, value); }
        }
    }
}
