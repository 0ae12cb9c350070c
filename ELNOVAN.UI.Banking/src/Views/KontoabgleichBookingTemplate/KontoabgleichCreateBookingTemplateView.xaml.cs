namespace ELNOVAN.UI.Banking.Views.KontoabgleichBookingTemplate
{
    using System.Windows.Controls;
    using ELNOVAN.UI.Banking.ViewModels.KontoabgleichBookingTemplate;

    public partial class KontoabgleichCreateBookingTemplateView
    {
        public KontoabgleichCreateBookingTemplateView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The text selected in the matching criterion becomes the template's criterion on save.
        /// </summary>
        private void OnZuordnungskriteriumSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.DataContext is KontoabgleichCreateBookingTemplateViewModel viewModel)
            {
                viewModel.SelectedText = ((TextBox)sender).SelectedText;
            }
        }
    }
}
