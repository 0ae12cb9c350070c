/*
 * Hosts the controlling module: it owns a side menu, a collective corrections child and a booking
 * templates child, and mirrors its IsBusy flag into a shared busy view model resolved from the
 * Unity container. Activated subscribes the class to its own property events and fills the side
 * menu. Deactivated removes that subscription. While subscribed, each ViewType change deactivates
 * the child for the old value before the change and activates the child for the new value after
 * it. Without an Activated call, neither ViewType nor IsBusy changes reach the children or the
 * busy view model.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling.Model;
using ELNOVAN.UI.Controlling.ViewModels.BookingTemplates;
using ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections;
using ELNOVAN.UI.Controlling.ViewModels.Menu;
using log4net;
using Microsoft.Practices.Unity;
using ControllingLocalization = ELNOVAN.UI.Controlling.Localization.ControllingLocalization;

namespace ELNOVAN.UI.Controlling.ViewModels
{
  public class ControllingViewModel : BaseViewModel, IModuleViewModel
  {
    private ControllingViewType viewType;
    private IBusyContentViewModel busyContentViewModel;
    private ObservableCollection<MenuViewModel> menu = new ObservableCollection<MenuViewModel>();
    private bool isBusy;
    private SideMenuViewModel sideMenuViewModel;
    private CollectiveCorrectionsViewModel collectiveCorrectionsViewModel;
    private BookingTemplatesViewModel bookingTemplatesViewModel;
    private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    public ObservableCollection<MenuViewModel> Menu
    {
      get
      {
        return this.menu;
      }
    }

    /// <summary>
    /// The busy view model comes from the container, while the children are built here and given
    /// this instance so they can reach back to the module.
    /// </summary>
    public ControllingViewModel(UnityContainer container)
    {
      this.busyContentViewModel = container.Resolve<IBusyContentViewModel>();
      this.SideMenuViewModel = new SideMenuViewModel();
      this.CollectiveCorrectionsViewModel = new CollectiveCorrectionsViewModel(this);
      this.BookingTemplatesViewModel = new BookingTemplatesViewModel(this);
    }

    public ControllingViewType ViewType
    {
      get 
      {
        return this.viewType;
      }
      set 
      {
        base.Set<ControllingViewType>(ref viewType, value, false, "ViewType");
      }
    }

    public bool IsBusy
    {
      get
      {
        return this.isBusy;
      }
      set
      {
        // Forwarding to the busy view model happens in OnPropertyChanged, so it only takes effect
        // between Activated and Deactivated.
        this.Set(() => this.IsBusy, ref this.isBusy, value);
      }
    }

    public SideMenuViewModel SideMenuViewModel
    {
      get 
      { 
        return this.sideMenuViewModel; 
      }
      set
      {
        this.Set(() => this.SideMenuViewModel, ref this.sideMenuViewModel, value);
      }
    }

    public CollectiveCorrectionsViewModel CollectiveCorrectionsViewModel
    {
      get { return this.collectiveCorrectionsViewModel; }
      private set { base.Set(ref collectiveCorrectionsViewModel, value, false, "CollectiveCorrectionsViewModel"); }
    }

    public BookingTemplatesViewModel BookingTemplatesViewModel
    {
      get
      {
        return this.bookingTemplatesViewModel;
      }
      private set
      {
        base.Set(ref this.bookingTemplatesViewModel, value, false, "BookingTemplatesViewModel");
      }
    }

    /// <summary>
    /// Subscribes the change handlers that Deactivated removes and builds the side menu, whose
    /// preselected entry opens its view. Base activation is delayed by half a second; being async
    /// void, callers cannot await it and exceptions are not returned to them.
    /// </summary>
    public async override void Activated()
    {
      base.PropertyChanging += new PropertyChangingEventHandler(OnPropertyChanging);
      base.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);
      await this.InitMenuAsync();
      await Task.Delay(500);
      base.Activated();
    }

    /// <summary>
    /// Unsubscribes the change handlers so a deactivated module no longer activates or deactivates
    /// children on ViewType changes, and deactivates the open child.
    /// </summary>
    public override void Deactivated()
    {
      base.Deactivated();
      base.PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
      base.PropertyChanging -= new PropertyChangingEventHandler(OnPropertyChanging);
      // Runs after the handlers are removed, so it deactivates the child matching the current
      // ViewType directly; for a ViewType with no child, nothing is called.
      this.GetViewModel()?.Deactivated();
    }

    /// <summary>
    /// Clearing first keeps repeated activations from duplicating entries. The method contains no
    /// await, so it completes synchronously. Collective corrections is added first and is the only
    /// entry marked selected.
    /// </summary>
    internal async Task InitMenuAsync()
    {
      this.SideMenuViewModel.SideMenuItems.Clear();

      this.SideMenuViewModel.SideMenuItems.Add(new ControllingSideMenuItem(this, ControllingLocalization.CollectiveCorrections, ControllingViewType.CollectiveCorrections) { IsSelected = true });
      this.SideMenuViewModel.SideMenuItems.Add(new ControllingSideMenuItem(this, ControllingLocalization.BookingTemplates, ControllingViewType.BookingTemplates));
    }

    /// <summary>
    /// Raised before the value is stored, so GetViewModel still returns the child of the outgoing
    /// ViewType, which is the one to deactivate.
    /// </summary>
    void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
    {
      if (e.PropertyName == "ViewType")
      {
        var changedModel = this.GetViewModel();
        if (changedModel != null)
        {
          changedModel.Deactivated();
        }
      }
    }

    /// <summary>
    /// Raised after the value is stored, so for ViewType, GetViewModel now returns the incoming
    /// child. For example, switching from CollectiveCorrections to BookingTemplates deactivates the
    /// first child in OnPropertyChanging and activates the second here.
    /// </summary>
    void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "IsBusy")
      {
        if (this.busyContentViewModel != null)
          this.busyContentViewModel.IsBusy = this.IsBusy;
      }

      if (e.PropertyName == "ViewType")
      {
        var changedModel = this.GetViewModel();

        if (changedModel != null)
        {
          changedModel.Activated();
        }
      }
    }

    /// <summary>
    /// Any ViewType other than the two listed yields null, which makes the change handlers and
    /// Deactivated skip the child call.
    /// </summary>
    private BaseViewModel GetViewModel()
    {
      switch (this.ViewType)
      {
        case ControllingViewType.CollectiveCorrections:
          return this.CollectiveCorrectionsViewModel;
        case ControllingViewType.BookingTemplates:
          return this.BookingTemplatesViewModel;        
        default:
          return null;
      }
    }

  }
}
