/*
 * Loads the XAML markup of the second bank-contract editing step view.
 */
namespace ELNOVAN.UI.Banking.Views.BankContract
{
    using System.Windows.Controls;

    public partial class EditBankContractStepTwoView
    {
        public EditBankContractStepTwoView()
        {
            this.InitializeComponent();
        }
    }
}
