/*
 * WPF user control with no logic of its own; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Reporting
{
    /// <summary>
    /// Interaktionslogik für MandantsWithoutClientUserOverviewReportingView.xaml
    /// </summary>
    public partial class MandantsWithoutClientUserOverviewReportingView : UserControl
    {
        #region Constructor

        public MandantsWithoutClientUserOverviewReportingView()
        {
            // Creates the elements declared in the XAML before the control can be shown.
            this.InitializeComponent();
        }

        #endregion
    }
}
