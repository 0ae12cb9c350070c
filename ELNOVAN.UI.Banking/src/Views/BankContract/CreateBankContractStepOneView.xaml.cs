/*
 * Loads the XAML markup of the first bank-contract creation step view.
 */
namespace ELNOVAN.UI.Banking.Views.BankContract
{
    using System.Windows.Controls;

    public partial class CreateBankContractStepOneView
    {
        public CreateBankContractStepOneView()
        {
            this.InitializeComponent();
        }
    }
}
