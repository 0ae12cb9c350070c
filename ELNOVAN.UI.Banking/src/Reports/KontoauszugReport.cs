/*
 * Builds an A4 Telerik report in code: a header with the `mandantNumber` and `titel` parameters, a
 * detail table bound to an `ObjectDataSource`, and a footer with print time and page number.
 * Header cells textBox1–textBox13 and body cells textBox2–textBox12 form seven matching columns.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ELNOVAN.UI.Banking.Reports
{
    public class KontoauszugReport : Telerik.Reporting.Report
    {
        private PageHeaderSection pageHeaderSection1;
        private DetailSection detail;
        private PageFooterSection pageFooterSection1;
        private TextBox txtTitel;
        /// <summary>
        /// Internal, unlike the other items, so code elsewhere in the assembly can reach it; it
        /// shows `mandantNumber` through `CInt` with `{0:N0}` grouping.
        /// </summary>
        internal TextBox txtMandantNr;
        private TextBox txtPageNumber;
        private TextBox txtInfoFusszeile;
        /// <summary>
        /// Rows come from calling `GetKontoauszugs` on `ReportManager` when the report renders.
        /// </summary>
        private ObjectDataSource kontoauszugReportDataSource;
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox7;
        private Telerik.Reporting.TextBox textBox4;
        private Telerik.Reporting.TextBox textBox9;
        private Telerik.Reporting.TextBox textBox15;
        private Telerik.Reporting.TextBox textBox10;
        private Telerik.Reporting.TextBox textBox12;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox3;
        private Telerik.Reporting.TextBox textBox5;
        private Telerik.Reporting.TextBox textBox6;
        private Telerik.Reporting.TextBox textBox8;
        private Telerik.Reporting.TextBox textBox11;
        private Telerik.Reporting.TextBox textBox13;

        public KontoauszugReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Properties are set between `BeginInit` and `EndInit`. All three parameters default to an
        /// empty string, so the page label reads "Seite " unless `sprache` is "fr".
        /// </summary>
        private void InitializeComponent()
        {
            TableGroup tableGroup1 = new TableGroup();
            TableGroup tableGroup2 = new TableGroup();
            TableGroup tableGroup3 = new TableGroup();
            TableGroup tableGroup4 = new TableGroup();
            TableGroup tableGroup5 = new TableGroup();
            TableGroup tableGroup6 = new TableGroup();
            TableGroup tableGroup7 = new TableGroup();
            TableGroup tableGroup8 = new TableGroup();
            ReportParameter reportParameter1 = new ReportParameter();
            ReportParameter reportParameter2 = new ReportParameter();
            ReportParameter reportParameter3 = new ReportParameter();
            StyleRule styleRule1 = new StyleRule();
            this.textBox1 = new TextBox();
            this.textBox3 = new TextBox();
            this.textBox5 = new TextBox();
            this.textBox6 = new TextBox();
            this.textBox8 = new TextBox();
            this.textBox11 = new TextBox();
            this.textBox13 = new TextBox();
            this.pageHeaderSection1 = new PageHeaderSection();
            this.txtTitel = new TextBox();
            this.txtMandantNr = new TextBox();
            this.detail = new DetailSection();
            this.table1 = new Table();
            this.textBox2 = new TextBox();
            this.textBox7 = new TextBox();
            this.textBox4 = new TextBox();
            this.textBox9 = new TextBox();
            this.textBox15 = new TextBox();
            this.textBox10 = new TextBox();
            this.textBox12 = new TextBox();
            this.pageFooterSection1 = new PageFooterSection();
            this.txtPageNumber = new TextBox();
            this.txtInfoFusszeile = new TextBox();
            this.kontoauszugReportDataSource = new ObjectDataSource();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // textBox1
            // 
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new SizeU(Unit.Mm(18.53541374206543D), Unit.Mm(6.085416316986084D));
            this.textBox1.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox1.Value = "Valuta";
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new SizeU(Unit.Mm(18.270803451538086D), Unit.Mm(6.085416316986084D));
            this.textBox3.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox3.Value = "Gebucht";
            // 
            // textBox5
            // 
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new SizeU(Unit.Mm(47.63957977294922D), Unit.Mm(6.085416316986084D));
            this.textBox5.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox5.Value = "Bank Buchungstext";
            // 
            // textBox6
            // 
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new SizeU(Unit.Mm(41.80103302001953D), Unit.Mm(6.085416316986084D));
            this.textBox6.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox6.StyleName = "";
            this.textBox6.Value = "Zusatztext";
            // 
            // textBox8
            // 
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new SizeU(Unit.Mm(16.26875114440918D), Unit.Mm(6.085416316986084D));
            this.textBox8.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox8.StyleName = "";
            this.textBox8.Value = "Belastung";
            // 
            // textBox11
            // 
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new SizeU(Unit.Mm(15.474998474121094D), Unit.Mm(6.085416316986084D));
            this.textBox11.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox11.StyleName = "";
            this.textBox11.Value = "Gutschrift";
            // 
            // textBox13
            // 
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new SizeU(Unit.Mm(16.930208206176758D), Unit.Mm(6.085416316986084D));
            this.textBox13.Style.BackgroundColor = Color.FromArgb(224, 224, 224);
            this.textBox13.StyleName = "";
            this.textBox13.Value = "Saldo";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Unit.Mm(12D);
            this.pageHeaderSection1.Items.AddRange(new ReportItemBase[] {
                this.txtTitel,
                this.txtMandantNr});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.pageHeaderSection1.Style.BorderStyle.Bottom = BorderType.Solid;
            this.pageHeaderSection1.Style.BorderWidth.Bottom = Unit.Point(0.5D);
            this.pageHeaderSection1.Style.BorderWidth.Default = Unit.Point(0D);
            this.pageHeaderSection1.Style.Font.Bold = true;
            this.pageHeaderSection1.Style.Font.Size = Unit.Point(9D);
            // 
            // txtTitel
            // 
            this.txtTitel.Location = new PointU(Unit.Cm(3D), Unit.Mm(0D));
            this.txtTitel.Name = "txtTitel";
            this.txtTitel.Size = new SizeU(Unit.Mm(145D), Unit.Mm(10D));
            this.txtTitel.Style.BorderColor.Default = Color.LightGray;
            this.txtTitel.Style.BorderWidth.Default = Unit.Point(0D);
            this.txtTitel.Style.Color = Color.Black;
            this.txtTitel.Style.Font.Bold = true;
            this.txtTitel.Style.Font.Name = "Tahoma";
            this.txtTitel.Style.Font.Size = Unit.Point(9D);
            this.txtTitel.Style.LineColor = Color.LightGray;
            this.txtTitel.Style.LineWidth = Unit.Point(0.5D);
            this.txtTitel.Style.TextAlign = HorizontalAlign.Center;
            this.txtTitel.Style.VerticalAlign = VerticalAlign.Middle;
            this.txtTitel.TextWrap = false;
            this.txtTitel.Value = "= Parameters.titel.Value";
            // 
            // txtMandantNr
            // 
            this.txtMandantNr.Format = "{0:N0}";
            this.txtMandantNr.Location = new PointU(Unit.Mm(0D), Unit.Mm(0D));
            this.txtMandantNr.Name = "txtMandantNr";
            this.txtMandantNr.Size = new SizeU(Unit.Cm(3D), Unit.Mm(10D));
            this.txtMandantNr.Style.BorderColor.Default = Color.LightGray;
            this.txtMandantNr.Style.BorderWidth.Default = Unit.Point(0D);
            this.txtMandantNr.Style.Font.Bold = true;
            this.txtMandantNr.Style.Font.Size = Unit.Point(9D);
            this.txtMandantNr.Style.Padding.Bottom = Unit.Point(2D);
            this.txtMandantNr.Style.Padding.Top = Unit.Point(2D);
            this.txtMandantNr.Style.VerticalAlign = VerticalAlign.Middle;
            this.txtMandantNr.TextWrap = false;
            this.txtMandantNr.Value = "= CInt(Parameters.mandantNumber.Value)";
            // 
            // detail
            // 
            this.detail.Height = Unit.Cm(1.4999998807907104D);
            this.detail.Items.AddRange(new ReportItemBase[] {
                this.table1});
            this.detail.Name = "detail";
            this.detail.Style.BorderWidth.Bottom = Unit.Point(0D);
            this.detail.Style.BorderWidth.Default = Unit.Point(0D);
            // 
            // table1
            // 
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(18.53541374206543D)));
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(18.270803451538086D)));
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(47.639564514160156D)));
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(41.801029205322266D)));
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(16.26875114440918D)));
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(15.47501277923584D)));
            this.table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(16.93019676208496D)));
            this.table1.Body.Rows.Add(new TableBodyRow(Unit.Mm(6.085416316986084D)));
            this.table1.Body.SetCellContent(0, 0, this.textBox2);
            this.table1.Body.SetCellContent(0, 1, this.textBox7);
            this.table1.Body.SetCellContent(0, 2, this.textBox4);
            this.table1.Body.SetCellContent(0, 3, this.textBox9);
            this.table1.Body.SetCellContent(0, 4, this.textBox15);
            this.table1.Body.SetCellContent(0, 5, this.textBox10);
            this.table1.Body.SetCellContent(0, 6, this.textBox12);
            tableGroup1.Name = "tableGroup";
            tableGroup1.ReportItem = this.textBox1;
            tableGroup2.Name = "tableGroup1";
            tableGroup2.ReportItem = this.textBox3;
            tableGroup3.Name = "tableGroup2";
            tableGroup3.ReportItem = this.textBox5;
            tableGroup4.Name = "group";
            tableGroup4.ReportItem = this.textBox6;
            tableGroup5.Name = "group1";
            tableGroup5.ReportItem = this.textBox8;
            tableGroup6.Name = "group2";
            tableGroup6.ReportItem = this.textBox11;
            tableGroup7.Name = "group3";
            tableGroup7.ReportItem = this.textBox13;
            this.table1.ColumnGroups.Add(tableGroup1);
            this.table1.ColumnGroups.Add(tableGroup2);
            this.table1.ColumnGroups.Add(tableGroup3);
            this.table1.ColumnGroups.Add(tableGroup4);
            this.table1.ColumnGroups.Add(tableGroup5);
            this.table1.ColumnGroups.Add(tableGroup6);
            this.table1.ColumnGroups.Add(tableGroup7);
            this.table1.DataSource = this.kontoauszugReportDataSource;
            this.table1.Items.AddRange(new ReportItemBase[] {
                this.textBox2,
                this.textBox7,
                this.textBox4,
                this.textBox9,
                this.textBox15,
                this.textBox10,
                this.textBox12,
                this.textBox1,
                this.textBox3,
                this.textBox5,
                this.textBox6,
                this.textBox8,
                this.textBox11,
                this.textBox13});
            this.table1.Location = new PointU(Unit.Mm(0.001000221585854888D), Unit.Mm(0.9999995231628418D));
            this.table1.Name = "table1";
            tableGroup8.Groupings.Add(new Grouping(null));
            tableGroup8.Name = "detailTableGroup";
            this.table1.RowGroups.Add(tableGroup8);
            this.table1.Size = new SizeU(Unit.Mm(174.9207763671875D), Unit.Mm(12.170832633972168D));
            // 
            // textBox2
            // 
            this.textBox2.Format = "{0:d}";
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new SizeU(Unit.Mm(18.53541374206543D), Unit.Mm(6.085416316986084D));
            this.textBox2.Value = "= Fields.ValutaDate.Date";
            // 
            // textBox7
            // 
            this.textBox7.Format = "{0:d}";
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new SizeU(Unit.Mm(18.270803451538086D), Unit.Mm(6.085416316986084D));
            this.textBox7.StyleName = "";
            this.textBox7.Value = "= Fields.TransactionDate";
            // 
            // textBox4
            // 
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new SizeU(Unit.Mm(47.63957977294922D), Unit.Mm(6.085416316986084D));
            this.textBox4.StyleName = "";
            this.textBox4.Value = "= Fields.Buchungstext";
            // 
            // textBox9
            // 
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new SizeU(Unit.Mm(41.80103302001953D), Unit.Mm(6.085416316986084D));
            this.textBox9.StyleName = "";
            this.textBox9.Value = "= Fields.Zusatztext";
            // 
            // textBox15
            // 
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new SizeU(Unit.Mm(16.268753051757812D), Unit.Mm(6.085416316986084D));
            this.textBox15.StyleName = "";
            this.textBox15.Value = "= Fields.Belastung";
            // 
            // textBox10
            // 
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new SizeU(Unit.Mm(15.475006103515625D), Unit.Mm(6.085416316986084D));
            this.textBox10.StyleName = "";
            this.textBox10.Value = "= Fields.Gutschrift";
            // 
            // textBox12
            // 
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new SizeU(Unit.Mm(16.93020248413086D), Unit.Mm(6.085416316986084D));
            this.textBox12.StyleName = "";
            this.textBox12.Value = "= Fields.Saldo";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Unit.Cm(0.699999988079071D);
            this.pageFooterSection1.Items.AddRange(new ReportItemBase[] {
                this.txtPageNumber,
                this.txtInfoFusszeile});
            this.pageFooterSection1.Name = "pageFooterSection1";
            this.pageFooterSection1.Style.BorderStyle.Top = BorderType.Solid;
            this.pageFooterSection1.Style.BorderWidth.Bottom = Unit.Point(0D);
            this.pageFooterSection1.Style.BorderWidth.Default = Unit.Point(0D);
            this.pageFooterSection1.Style.BorderWidth.Top = Unit.Point(0.5D);
            // 
            // txtPageNumber
            // 
            this.txtPageNumber.Location = new PointU(Unit.Cm(10D), Unit.Mm(2D));
            this.txtPageNumber.Name = "txtPageNumber";
            this.txtPageNumber.Size = new SizeU(Unit.Mm(75D), Unit.Mm(5D));
            this.txtPageNumber.Style.BorderWidth.Default = Unit.Point(0D);
            this.txtPageNumber.Style.Font.Name = "Tahoma";
            this.txtPageNumber.Style.LineWidth = Unit.Point(0.5D);
            this.txtPageNumber.Style.Padding.Left = Unit.Point(2D);
            this.txtPageNumber.Style.TextAlign = HorizontalAlign.Center;
            this.txtPageNumber.TextWrap = false;
            this.txtPageNumber.Value = "= IIf(Parameters.sprache.Value = \"fr\", \"Page \", \"Seite \") + CStr(PageNumber)";
            // 
            // txtInfoFusszeile
            // 
            this.txtInfoFusszeile.Location = new PointU(Unit.Cm(0D), Unit.Mm(2D));
            this.txtInfoFusszeile.Name = "txtInfoFusszeile";
            this.txtInfoFusszeile.Size = new SizeU(Unit.Cm(10D), Unit.Mm(5D));
            this.txtInfoFusszeile.Style.BorderWidth.Default = Unit.Point(0D);
            this.txtInfoFusszeile.Style.Font.Name = "Tahoma";
            this.txtInfoFusszeile.Style.Padding.Left = Unit.Point(2D);
            this.txtInfoFusszeile.TextWrap = false;
            this.txtInfoFusszeile.Value = "= Format(\"A-TWIN  {0:dd.MM.yyyy  HH:mm}\", Now())";
            // 
            // kontoauszugReportDataSource
            // 
            this.kontoauszugReportDataSource.DataMember = "GetKontoauszugs";
            this.kontoauszugReportDataSource.DataSource = typeof(ReportManager);
            this.kontoauszugReportDataSource.Name = "kontoauszugReportDataSource";
            // 
            // KontoauszugReport
            // 
            this.Items.AddRange(new ReportItemBase[] {
                this.pageHeaderSection1,
                this.detail,
                this.pageFooterSection1});
            this.Name = "KontoauszugReport";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(17D), Unit.Mm(17D), Unit.Mm(13D), Unit.Mm(14D));
            this.PageSettings.PaperKind = PaperKind.A4;
            reportParameter1.Name = "sprache";
            reportParameter1.Value = "";
            reportParameter2.Name = "mandantNumber";
            reportParameter2.Value = "";
            reportParameter3.Name = "titel";
            reportParameter3.Value = "";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.Style.BorderColor.Default = Color.LightGray;
            this.Style.BorderStyle.Top = BorderType.Solid;
            this.Style.Font.Name = "Tahoma";
            this.Style.Font.Size = Unit.Point(8D);
            this.Style.LineColor = Color.LightGray;
            this.Style.LineWidth = Unit.Point(0.5D);
            this.Style.Padding.Bottom = Unit.Point(2D);
            this.Style.Padding.Left = Unit.Point(2D);
            this.Style.Padding.Right = Unit.Point(2D);
            this.Style.Padding.Top = Unit.Point(2D);
            this.Style.VerticalAlign = VerticalAlign.Top;
            styleRule1.Selectors.AddRange(new ISelector[] {
                new TypeSelector(typeof(TextItemBase)),
                new TypeSelector(typeof(HtmlTextBox))});
            styleRule1.Style.Padding.Left = Unit.Point(2D);
            styleRule1.Style.Padding.Right = Unit.Point(2D);
            this.StyleSheet.AddRange(new StyleRule[] {
                styleRule1});
            this.UnitOfMeasure = UnitType.Mm;
            this.Width = Unit.Mm(175D);
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
