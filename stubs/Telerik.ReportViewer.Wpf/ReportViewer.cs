// Stand-in for the WPF report viewer of Telerik Reporting (Telerik.ReportViewer.Wpf, not served by any registry): it
// holds the report source it is to show; the stand-in has no report engine and renders nothing.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.ReportViewer.Wpf")]

namespace Telerik.ReportViewer.Wpf
{
    public class ReportViewer : Control
    {
        public static readonly DependencyProperty ReportSourceProperty = DependencyProperty.Register(
            nameof(ReportSource), typeof(Telerik.Reporting.ReportSource), typeof(ReportViewer));

        public Telerik.Reporting.ReportSource ReportSource
        {
            get => (Telerik.Reporting.ReportSource)GetValue(ReportSourceProperty);
            set => SetValue(ReportSourceProperty, value);
        }

        /// <summary>
        /// Shows the report source anew.
        /// </summary>
        public void RefreshReport()
        {
            InvalidateVisual();
        }
    }
}
