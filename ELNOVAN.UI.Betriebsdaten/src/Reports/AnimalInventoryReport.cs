/*
 * Telerik report whose layout, parameters and data source are all built by InitializeComponent.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ELNOVAN.UI.Betriebsdaten.Reports
{
    public partial class AnimalInventoryReport : Telerik.Reporting.Report
    {
        public AnimalInventoryReport()
        {
            InitializeComponent();
        }
    }
} 
