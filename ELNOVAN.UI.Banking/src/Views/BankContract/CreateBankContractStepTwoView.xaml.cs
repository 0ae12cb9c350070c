/*
 * Loads the XAML markup of the second bank-contract creation step view.
 */
namespace ELNOVAN.UI.Banking.Views.BankContract
{
    using System.Windows.Controls;

    public partial class CreateBankContractStepTwoView
    {
        public CreateBankContractStepTwoView()
        {
            this.InitializeComponent();
        }
    }
}
