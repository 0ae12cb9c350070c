/*
 * Loads the XAML markup of the third bank-contract editing step view.
 */
namespace ELNOVAN.UI.Banking.Views.BankContract
{
    using System.Windows.Controls;

    public partial class EditBankContractStepThreeView
    {
        public EditBankContractStepThreeView()
        {
            this.InitializeComponent();
        }
    }
}
