/*
 * View model for a screen where the user picks a finance account (Sachkonto) from a list and then
 * submits it through the cashbook view model's shared menu. The constructor builds the submit
 * command against the same cashbook view model and subscribes to this object's own PropertyChanged
 * event. When a change to SelectedFinanceAccount is reported, the handler rebuilds the shared
 * menu. A submit entry is offered only while an account is selected. Activating the screen clears
 * the menu, so no entry shows until a choice is made.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.ViewModels;
using log4net;

namespace ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook
{
    public class CreateNewFinanceAccountViewModel : BaseViewModel
    {
        #region Constructors & Destructors

        public CreateNewFinanceAccountViewModel(CashbookViewModel cashbookViewModel) : base()
        {
            this.cashbookViewModel = cashbookViewModel;
            SelectNewFinanceAccountCommand = new SelectNewFinanceAccountCommand(cashbookViewModel);
            // Listening to its own event keeps the menu in step with the selection, whether the
            // view binding or code sets the property.
            PropertyChanged += OnPropertyChanged;
        }

        #endregion

        #region Lokal Fields

        /// <summary>
        /// AllFinanceAccounts hands out this one readonly instance, so callers fill or empty it in
        /// place and bound views see those changes.
        /// </summary>
        private readonly ObservableCollection<Sachkonto> allFinanceAccounts = new ObservableCollection<Sachkonto>();
        private readonly CashbookViewModel cashbookViewModel;

        private Sachkonto selectedFinanceAccount;

        private ICommand selectNewFinanceAccountCommand;

        #endregion

        #region Implementation of INPCBase

        public ObservableCollection<Sachkonto> AllFinanceAccounts
        {
            get
            {
                return allFinanceAccounts;
            }
        }

        public Sachkonto SelectedFinanceAccount
        {
            get
            {
                return selectedFinanceAccount;
            }
            set
            {
                Set(() => SelectedFinanceAccount, ref selectedFinanceAccount, value);
            }
        }

        public ICommand SelectNewFinanceAccountCommand
        {
            get
            {
                return selectNewFinanceAccountCommand;
            }
            set
            {
                Set(() => SelectNewFinanceAccountCommand, ref selectNewFinanceAccountCommand, value);
            }
        }

        #endregion

        #region Implementation of ISupportCustomMenu

        public override void Activated()
        {
            base.Activated();
            // Removes entries left by the previously active view; OnPropertyChanged adds the
            // submit entry back once an account is selected.
            cashbookViewModel.Menu.Clear();
        }

        #endregion

        #region Implementation

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedFinanceAccount))
            {
                // Clearing before adding stops repeated selections from stacking submit entries,
                // and a null selection leaves the menu empty.
                cashbookViewModel.Menu.Clear();

                if (SelectedFinanceAccount != null)
                {
                    cashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.Submit,
                        SelectNewFinanceAccountCommand));
                }
            }
        }

        #endregion
    }
}
