/*
 * Loads the XAML markup of the first bank-contract editing step view.
 */
namespace ELNOVAN.UI.Banking.Views.BankContract
{
    using System.Windows.Controls;

    public partial class EditBankContractStepOneView
    {
        public EditBankContractStepOneView()
        {
            this.InitializeComponent();
        }
    }
}
