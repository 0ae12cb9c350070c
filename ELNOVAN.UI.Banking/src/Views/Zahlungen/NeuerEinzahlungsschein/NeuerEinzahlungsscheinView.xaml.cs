/*
 * Code-behind for a WPF view that keeps keyboard focus on the ZugunstenVonKonto field and
 * normalises the Referenznummer when that field loses focus. On load it subscribes to the
 * BankingViewModel's PropertyChanged and focuses the field, and on unload it unsubscribes. When
 * IsBusy turns false while IsEnteringAccount is true, it adds a one-shot IsEnabledChanged handler
 * that refocuses the field once it is enabled again. The Return key runs AccountNextCommand, and
 * Tab in the AusfuehrenAm field goes to AccountViewBase.EnumVisual.
 */
namespace ELNOVAN.UI.Banking.Views.Zahlungen.NeuerEinzahlungsschein
{
  using System.Windows;
  using System.Windows.Input;
  using System.Windows.Threading;

  using ELNOVAN.Common.BankingNotification;
  using ELNOVAN.Common.Extensions;
  using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
  using ELNOVAN.UI.Banking.ViewModels.Zahlungen.NeuerEinzahlungsschein;
  using ELNOVAN.UI.Common.Views;

  public partial class NeuerEinzahlungsscheinView
  {
    public NeuerEinzahlungsscheinView()
    {
      this.InitializeComponent();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
      var viewModel = this.DataContext as NeuerEinzahlungsscheinViewModel;
      if (viewModel != null)
      {
        // Removing before adding keeps a single subscription even if Loaded fires more than once,
        // for example when the view is shown again.
        viewModel.BankingViewModel.PropertyChanged -= this.ViewModelOnPropertyChanged;
        viewModel.BankingViewModel.PropertyChanged += this.ViewModelOnPropertyChanged;
      }

      Keyboard.Focus(this.ZugunstenVonKonto);
    }

    // Nach Abholen von der Hauptdatenbank soll der Focus gesetzt werden.
    private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
    {
      var viewModel = this.DataContext as NeuerEinzahlungsscheinViewModel;
      // Only IsBusy changing to false matters, and only while the account is being entered; every
      // other property change is ignored.
      if (propertyChangedEventArgs.PropertyName == "IsBusy" && viewModel != null && !viewModel.BankingViewModel.IsBusy && viewModel.IsEnteringAccount)
      {
        this.ZugunstenVonKonto.IsEnabledChanged += this.TeilnehmernummerOnIsEnabledChanged;
      }
    }

    private void TeilnehmernummerOnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
    {
      if ((bool)dependencyPropertyChangedEventArgs.NewValue)
      {
        // The focus call is queued at Input priority, so it runs after this IsEnabledChanged
        // notification has finished.
        this.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() =>
        {
          this.ZugunstenVonKonto.Focus();
          Keyboard.Focus(this.ZugunstenVonKonto);
        }));

        // Unsubscribing after the first enable makes the refocus happen once per completed busy
        // phase.
        this.ZugunstenVonKonto.IsEnabledChanged -= this.TeilnehmernummerOnIsEnabledChanged;
      }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
      var viewModel = this.DataContext as NeuerEinzahlungsscheinViewModel;
      if (viewModel != null)
      {
        // This removes the subscription made in OnLoaded, so the view model no longer calls into
        // an unloaded view.
        viewModel.BankingViewModel.PropertyChanged -= this.ViewModelOnPropertyChanged;
      }
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        var oViewModel = this.DataContext as NeuerEinzahlungsscheinViewModel;

        if (oViewModel != null)
        {
          // Return advances through AccountNextCommand, and the key event is not marked handled.
          oViewModel.AccountNextCommand.Execute(null);
        }
      }
    }

    private void OnReferenznummerLostFocus(object sender, RoutedEventArgs e)
    {
      var viewModel = this.DataContext as EinzahlungsscheinViewModelBase;
      if (viewModel != null)
      {
        // Any exception while reading or formatting is swallowed, and the text is then not
        // reformatted.
        try
        {
          string sReferenznummer = viewModel.Zahlung.Referenznummer;
          if (sReferenznummer.IsCreditorReference())
          {
            // Creditor references only lose their spaces and are upper-cased, so "rf18 539"
            // becomes "RF18539"; other references go through GetReferenznummerFormated.
            viewModel.Zahlung.Referenznummer = sReferenznummer.Replace(" ", string.Empty).ToUpper();
          }
          else
          {
            viewModel.Zahlung.Referenznummer = sReferenznummer.GetReferenznummerFormated();
          }
        }
        catch
        {
        }
      }
    }

    private void AusfuehrenAmOnKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Tab)
      {
        // Tab is marked handled here, so default focus navigation does not run; EnumVisual is
        // called on the main window with false instead.
        AccountViewBase.EnumVisual(Application.Current.MainWindow, false);
        e.Handled = true;
      }
    }
  }
}
