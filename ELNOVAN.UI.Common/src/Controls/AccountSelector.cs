using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.Controls
{
    /// <summary>
    /// Picks an account (IAccount: nominal account or cost unit) from its ItemsSource; the list shows
    /// each account's number and description and lets the user type to find one. The booking views
    /// tell the selector apart by its Tag.
    /// </summary>
    public class AccountSelector : RadComboBox
    {
        public AccountSelector()
        {
            IsEditable = true;
            IsTextSearchEnabled = true;
            DisplayMemberPath = nameof(ELNOVAN.Common.IAccount.AccountText);
        }
    }
}
