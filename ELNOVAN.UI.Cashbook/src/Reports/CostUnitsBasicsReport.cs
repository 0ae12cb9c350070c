/*
 * Builds a Telerik report layout in code. The ObjectDataSource gets its rows from ReportManager's
 * GetAllCostUnits member, and the report sorts them itself on KostenkontoNr, so the order the
 * member returns does not matter. An integer mandantNumber parameter is also declared.
 */
namespace ELNOVAN.UI.Cashbook.Reports
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Master-data list of the client's cost units (number, description, active), one line each,
    /// ordered by number; the plain form of the report the cost-unit basics screen names.
    /// </summary>
    public class CostUnitsBasicsReport : Report
    {
        public CostUnitsBasicsReport()
        {
            var costUnitsDataSource = new ObjectDataSource { Name = "costUnitsDataSource", DataSource = typeof(ReportManager), DataMember = "GetAllCostUnits" };

            var detailSection = new DetailSection { Name = "detailSection1", Height = Unit.Cm(0.6) };
            // The columns start at 0, 3 and 15 cm and are 3, 12 and 2 cm wide, so they end at 17
            // cm, the report width. Widening one column means shifting the next one and the report
            // width.
            detailSection.Items.AddRange(new ReportItemBase[]
            {
                new TextBox { Name = "txtKostenkontoNr", Value = "= Fields.KostenkontoNr", Location = new PointU(Unit.Cm(0), Unit.Cm(0)), Size = new SizeU(Unit.Cm(3), Unit.Cm(0.6)) },
                new TextBox { Name = "txtBezeichnung", Value = "= Fields.Description", Location = new PointU(Unit.Cm(3), Unit.Cm(0)), Size = new SizeU(Unit.Cm(12), Unit.Cm(0.6)) },
                new CheckBox { Name = "chkAktiv", Value = "= Fields.Aktiv", Location = new PointU(Unit.Cm(15), Unit.Cm(0)), Size = new SizeU(Unit.Cm(2), Unit.Cm(0.6)) },
            });

            this.Name = "CostUnitsBasicsReport";
            this.DataSource = costUnitsDataSource;
            this.Items.AddRange(new ReportItemBase[] { detailSection });
            this.Sortings.Add(new Sorting("= Fields.KostenkontoNr", SortDirection.Asc));
            this.ReportParameters.Add(new ReportParameter { Name = "mandantNumber", Type = ReportParameterType.Integer });
            this.Width = Unit.Cm(17);
        }
    }
}
