using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ELNOVAN.UI.Banking.Reports
{
    /// <summary>
    /// The payments report (payment order) opened by type name from the payments-report screens:
    /// a header from the parameters, one line per payment from ReportManager.GetPaymets (valuta,
    /// payee, account info, amount, currency) and a total per currency from GetPaymetsGroups.
    /// </summary>
    public class PaymentsReport : Report
    {
        private static readonly string[] ParameterNames =
        {
            "titel", "auftraggeberBank", "auftraggeberAdresse", "auftraggeberKonto", "auftraggeberNr",
            "auftraggeberBankAdresse", "übermittlungsdatum", "hasChangedExecutionDate"
        };

        public PaymentsReport()
        {
            Name = "PaymentsReport";
            Width = Unit.Mm(175D);

            var header = new PageHeaderSection { Name = "pageHeaderSection" };
            header.Items.AddRange(new ReportItemBase[]
            {
                Text("txtTitel", "= Parameters.titel.Value", 0, 0, 175),
                Text("txtAuftraggeber", "= Parameters.auftraggeberBank.Value + \" \" + Parameters.auftraggeberKonto.Value", 0, 6, 175),
                Text("txtDatum", "= Parameters.übermittlungsdatum.Value", 0, 12, 175)
            });

            var payments = new ObjectDataSource { Name = "paymentsDataSource", DataSource = typeof(ReportManager), DataMember = "GetPaymets" };
            var table = new Table { Name = "paymentsTable", DataSource = payments };
            table.Items.AddRange(new ReportItemBase[]
            {
                Text("txtValuta", "= Fields.Valuta", 0, 0, 20),
                Text("txtBeguenstigter", "= Fields.Begünstigter", 20, 0, 70),
                Text("txtKontoInfo", "= Fields.KontoInfo", 90, 0, 45),
                Text("txtBetrag", "= Fields.Betrag", 135, 0, 25),
                Text("txtWaehrung", "= Fields.Währungscode", 160, 0, 15)
            });

            var groups = new ObjectDataSource { Name = "groupsDataSource", DataSource = typeof(ReportManager), DataMember = "GetPaymetsGroups" };
            var totals = new Table { Name = "totalsTable", DataSource = groups };
            totals.Items.AddRange(new ReportItemBase[]
            {
                Text("txtAnzahl", "= Fields.KontoInfo", 90, 0, 45),
                Text("txtTotal", "= Fields.Betrag", 135, 0, 25),
                Text("txtTotalWaehrung", "= Fields.Währungscode", 160, 0, 15)
            });

            var detail = new DetailSection { Name = "detail" };
            detail.Items.AddRange(new ReportItemBase[] { table, totals });

            Items.AddRange(new ReportItemBase[] { header, detail });
            foreach (var name in ParameterNames)
            {
                ReportParameters.Add(new ReportParameter { Name = name, Value = "" });
            }
        }

        private static TextBox Text(string name, string value, double left, double top, double width)
        {
            return new TextBox
            {
                Name = name,
                Value = value,
                Location = new PointU(Unit.Mm(left), Unit.Mm(top)),
                Size = new SizeU(Unit.Mm(width), Unit.Mm(6D))
            };
        }
    }
}
