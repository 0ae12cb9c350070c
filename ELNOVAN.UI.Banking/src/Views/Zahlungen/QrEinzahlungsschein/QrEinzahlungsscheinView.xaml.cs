/*
 * Gives the FirstSelectedField control focus when the view is loaded.
 */
using System.Windows;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.QrEinzahlungsschein
{
    public partial class QrEinzahlungsscheinView
    {
        public QrEinzahlungsscheinView()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            FirstSelectedField.Focus();
        }
    }
}
