using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Common.Base;
using System;
using System.Windows.Input;
using ELNOVAN.UI.Cashbook.Commands;
using ELNOVAN.UI.Cashbook.Localization;
using Microsoft.Practices.Unity;
using ELNOVAN.UI.Common.Interfaces;
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls;
using ELNOVAN.Common;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Cashbook.Model
{
    /// <summary>
    /// Model for side menu items
    /// </summary>
    public class CashbookSideMenuItem : SideMenuItemBase
    {
        #region Fields

        private CashbookViewType cashbookViewType;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CashbookSideMenuItem"/> class.
        /// </summary>
        /// <param name="cashbookViewModel">Reference to containing ViewModel</param>
        /// <param name="name">Menu item text</param>
        /// <param name="cashbookViewType">Type of the view to show.</param>
        /// <param name="additionalAction">Additional action which should be executed when side menu item is pressed</param>
        public CashbookSideMenuItem(CashbookViewModel cashbookViewModel, string name, CashbookViewType cashbookViewType, ICommand additionalAction = null)
        : base(name)
        {
            this.CashbookViewType = cashbookViewType;
            // The command carries the owning view model, this item, the view type and the optional
            // extra action, so activating the item opens the view and also runs the extra action
            // when one is given.
            this.Action = new OpenSideMenuCommand(cashbookViewModel, this, cashbookViewType, additionalAction);
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the type of the cashbook view to show.
        /// </summary>
        /// <value>
        /// The type of the cashbook view to show.
        /// </value>
        public CashbookViewType CashbookViewType
        {
            get { return this.cashbookViewType; }
            // Set raises the change notification, so bindings on the view type are refreshed.
            set { this.Set(() => this.CashbookViewType, ref this.cashbookViewType, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates the new side menu item "New Account".
        /// </summary>
        /// <param name="cashbookViewModel">The cashbook view model.</param>
        /// <returns>
        /// New Side Menu Item.
        /// </returns>
        public static CashbookSideMenuItem CreateNewFinanceAccountMenuItem(CashbookViewModel cashbookViewModel)
        {
            // Passes a CreateNewFinanceAccountCommand as the additional action, so that selecting
            // this item opens the view and also starts creating a new finance account.
            return new CashbookSideMenuItem(cashbookViewModel, CashbookLocalization.NewFinanceAccount, CashbookViewType.CreateNewFinanceAccount, new CreateNewFinanceAccountCommand(cashbookViewModel));
        }
        #endregion Methods
    }
}
