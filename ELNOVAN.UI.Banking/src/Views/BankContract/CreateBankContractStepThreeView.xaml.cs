/*
 * Loads the XAML markup of the third bank-contract creation step view.
 */
namespace ELNOVAN.UI.Banking.Views.BankContract
{
    using System.Windows.Controls;

    public partial class CreateBankContractStepThreeView
    {
        public CreateBankContractStepThreeView()
        {
            this.InitializeComponent();
        }
    }
}
