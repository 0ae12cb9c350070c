using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.ViewModels;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Common
{
    /// <summary>
    /// Base class for ViewModels for the Betriebsdaten module.
    /// </summary>
    public class BetriebsdatenViewModelBase : BaseViewModel
    {
        private BetriebsdatenViewModel betriebsdatenViewModel;

        /// <summary>
        /// Initialises a new instance of class <see cref="BetriebsdatenViewModelBase"/>.
        /// </summary>
        /// <param name="betriebsdatenViewModel"></param>
        public BetriebsdatenViewModelBase(BetriebsdatenViewModel betriebsdatenViewModel)
        {
            this.BetriebsdatenViewModel = betriebsdatenViewModel;
        }

        /// <summary>
        /// Gets or sets the <see cref="BetriebsdatenViewModel"/>.
        /// </summary>
        public BetriebsdatenViewModel BetriebsdatenViewModel
        {
            get { return this.betriebsdatenViewModel; }
            set { this.Set(() => this.BetriebsdatenViewModel, ref this.betriebsdatenViewModel, value); }
        }

        /// <summary>
        /// Gets whether or not monetary costs are to be displayed.
        /// </summary>
        public bool ShowCostUnit
        {
            get { return UI.Common.Cache.SecurityUserCache.Current.CurrentMandant.ShowCostUnit; }
        }

        /// <summary>
        /// Gets whether or not the farm data is locked for the current user.
        /// </summary>
        public virtual bool FarmdataLocked
        {
            get { return UI.Common.Cache.SecurityUserCache.Current.FarmdataLocked; }
        }
        public override void Activated()
        {
            base.Activated();
            // The lock may have changed while this view model was inactive, so bindings are told
            // to re-read FarmdataLocked from the cache.
            this.OnPropertyChanged(nameof(this.FarmdataLocked));
        }

        /// <summary>
        /// Perform tasks to activate the ViewModel asynchronously. Used for database access as reaction on e.g. selected object.
        /// Has to be called manually if needed.
        /// </summary>
        /// <returns></returns>
        protected virtual async Task ActivateAsync()
        {
            // This subscription is made only here, and ActivateAsync runs only when a derived
            // class calls it. Deactivated always unsubscribes, and removing a handler that was
            // never added does nothing.
            UI.Common.Cache.SecurityUserCache.Current.PropertyChanged += this.SecurityUserOnPropertyChanged;
        }

        /// <summary>
        /// Perform tasks after the user has moved away from the window/ViewModel.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            UI.Common.Cache.SecurityUserCache.Current.PropertyChanged -= this.SecurityUserOnPropertyChanged;
        }

        /// <summary>
        /// Adds the <code>MenuViewModel</code> to the menu. Checks the user rights etc.
        /// </summary>
        /// <param name="menuItem"></param>
        /// <param name="showInAnyCase"></param>
        protected virtual void AddMenuEntry(MenuViewModel menuItem, bool showInAnyCase = false)
        {
            if (this.CanAddMenuItem(showInAnyCase))
            {
                this.BetriebsdatenViewModel.Menu.Add(menuItem);
            }
        }

        protected virtual bool CanAddMenuItem(bool showInAnyCase)
        {
            // The showInAnyCase flag lets an entry through even when farm data is locked. With the
            // data unlocked, every entry is added.
            return !this.FarmdataLocked || showInAnyCase;
        }

        private void SecurityUserOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the lock flag is forwarded. Other cache changes, such as the Mandant's
            // ShowCostUnit, raise nothing here.
            if (e.PropertyName == nameof(this.FarmdataLocked))
            {
                this.OnPropertyChanged(nameof(this.FarmdataLocked));
            }
        }
    }
}
