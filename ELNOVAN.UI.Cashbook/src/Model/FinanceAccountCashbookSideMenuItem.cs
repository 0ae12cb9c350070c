/*
 * Side menu entry that adds one Sachkonto and the owning cashbook view model to the base menu
 * item. Both extra values are set only in the constructor and are read-only from outside.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.ViewModels;
using System.Windows.Input;

namespace ELNOVAN.UI.Cashbook.Model
{
    public class FinanceAccountCashbookSideMenuItem : CashbookSideMenuItem
    {
        private Sachkonto sachkonto;

        public FinanceAccountCashbookSideMenuItem(CashbookViewModel cashbookViewModel, string name,
            CashbookViewType cashbookViewType, Sachkonto sachkonto, ICommand additionalAction = null)
            : base(cashbookViewModel, name, cashbookViewType, additionalAction)
        {
            Sachkonto = sachkonto;
            CashbookViewModel = cashbookViewModel;
        }

        public Sachkonto Sachkonto
        {
            get
            {
                return sachkonto;
            }
            private set
            {
                // The value is stored through the base Set helper, which is given the property
                // expression, instead of being written to the field directly.
                Set(() => Sachkonto, ref sachkonto, value);
            }
        }

        public CashbookViewModel CashbookViewModel { get; private set; }
    }
}
