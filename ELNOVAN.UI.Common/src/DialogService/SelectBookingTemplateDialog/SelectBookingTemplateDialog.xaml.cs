using System;
using System.Windows.Controls;
using System.Windows.Data;
using ELNOVAN.Common;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.SelectBookingTemplateDialog
{
    /// <summary>
    /// Lists the booking templates to pick one. The filter text shows only the templates whose text
    /// contains it, ignoring case.
    /// </summary>
    public partial class SelectBookingTemplateDialog : RadWindow
    {
        public SelectBookingTemplateDialog()
        {
            InitializeComponent();
            Loaded += (s, e) => ApplyFilter();
        }

        private void OnFilterTextChanged(object sender, TextChangedEventArgs e)
        {
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            if (templateList?.ItemsSource == null)
            {
                return;
            }

            string filter = filterText.Text;
            CollectionViewSource.GetDefaultView(templateList.ItemsSource).Filter = string.IsNullOrEmpty(filter)
                ? (Predicate<object>)null
                : item => (item as BuchungVorlage)?.Buchungstext?.IndexOf(filter, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
