/*
 * Code-behind that only loads the window's XAML and holds no logic of its own.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ShowExchangeCurrencyDialog
{
    public partial class ShowExchangeCurrencyDialog : RadWindow
    {
        public ShowExchangeCurrencyDialog()
        {
            this.InitializeComponent();
        }
    }
}
