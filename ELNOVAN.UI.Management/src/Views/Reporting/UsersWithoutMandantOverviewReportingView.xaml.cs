/*
 * WPF user control that holds no code beyond loading its XAML markup when constructed.
 */
using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Reporting
{
    /// <summary>
    /// Interaktionslogik für UsersWithoutMandantOverviewReportingView.xaml
    /// </summary>
    public partial class UsersWithoutMandantOverviewReportingView : UserControl
    {
        #region Constructor

        public UsersWithoutMandantOverviewReportingView()
        {
            // Loads the XAML markup and builds its elements; skipping it leaves an empty control.
            this.InitializeComponent();
        }

        #endregion
    }
}
