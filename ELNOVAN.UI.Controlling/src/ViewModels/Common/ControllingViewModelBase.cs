using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Controlling.ViewModels.Common
{
  /// <summary>
  /// Contains a reference to the main viewmodel.
  /// This may be useful if this view must cooprate with the main viewmodel.
  /// </summary>
  public abstract class ControllingViewModelBase : BaseViewModel
  {
    #region Fields

    private ControllingViewModel controllingViewModel;

    #endregion

    #region Ctor

    /// <summary>
    /// The reference is set once here; the setter is private, so it cannot be replaced later.
    /// </summary>
    public ControllingViewModelBase(ControllingViewModel controllingViewModel)
    {
      this.ControllingViewModel = controllingViewModel;
    }
    #endregion

    #region Properties

    public ControllingViewModel ControllingViewModel
    {
      get
      {
        return this.controllingViewModel;
      }
      private set
      {
        base.Set(ref controllingViewModel, value, false, "ControllingViewModel");
      }
    }

    #endregion
  }
}
