/*
 * Builds a Telerik report from ReportManager.GetJournalData. It keeps rows whose booking month is
 * in monthParameter and whose Gegenkonto is set, is not a financial account and is in
 * accountParameter. Rows must also carry a Soll or Haben amount. Rows are grouped and sorted by
 * Gegenkonto, and within the report by booking date then ID. Each group header shows a title and a
 * table of that group's entries, and each footer shows totals and balance. Both parameters take
 * their choices from ReportManager and default to all values.
 */
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// Summary description for AccountsSummaryReportCosts.
    /// </summary>
    public class AccountsSummaryReportCosts : Telerik.Reporting.Report
    {
        private DetailSection detailSection1;
        private TextBox txtTitel;
        private PageHeaderSection pageHeaderSection1;
        private TextBox txtPageNumber;
        private PageFooterSection pageFooterSection1;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can reach this page-header
        /// box.
        /// </summary>
        internal TextBox txtMandantNr;
        private TextBox txtInfoFusszeile;
        private ObjectDataSource accountsDataSource;
        private GroupHeaderSection groupHeaderSection;
        private TextBox txtGruppentitel;
        private GroupFooterSection groupFooterSection;
        /// <summary>
        /// Bound to ReportItem.DataObject, so inside each group header it lists only that
        /// Gegenkonto's entries.
        /// </summary>
        private Table table1;
        private TextBox txtBelegdatum;
        private TextBox txtBelegnummer;
        private TextBox txtBuchungstext;
        private TextBox txtGegenkonto;
        private TextBox txtSoll;
        private TextBox txtHaben;
        private TextBox txtKostenkonto;
        private TextBox lblBelegdatum;
        private TextBox lblBelegnummer;
        private TextBox lblBelegdatumTitel;
        private TextBox lblBuchungstext2;
        private TextBox lblBuchungstext1;
        private TextBox lblGegenkonto2;
        private TextBox lblGegenkonto1;
        private TextBox lblSoll;
        private TextBox lblHaben;
        private TextBox lblBetrag;
        private TextBox lblKostenkonto2;
        private TextBox lblKostenkonto1;
        private TextBox txtSollTotal;
        private TextBox txtHabenTotal;
        private TextBox lblTotal;
        private TextBox lblSaldo;
        private TextBox txtHabenSaldo;
        private TextBox txtSollSaldo;
        private TextBox lblSpace1;
        private TextBox lblSpace2;
        private TextBox txtKontenkontoBezeichnung;
        private ObjectDataSource monthDataSource;
        private ObjectDataSource accountEntriesDataSource;

        public AccountsSummaryReportCosts()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountsSummaryReportCosts));
            TableGroup tableGroup1 = new TableGroup();
            TableGroup tableGroup2 = new TableGroup();
            TableGroup tableGroup3 = new TableGroup();
            TableGroup tableGroup4 = new TableGroup();
            TableGroup tableGroup5 = new TableGroup();
            TableGroup tableGroup6 = new TableGroup();
            TableGroup tableGroup7 = new TableGroup();
            TableGroup tableGroup8 = new TableGroup();
            TableGroup tableGroup9 = new TableGroup();
            TableGroup tableGroup10 = new TableGroup();
            TableGroup tableGroup11 = new TableGroup();
            TableGroup tableGroup12 = new TableGroup();
            TableGroup tableGroup13 = new TableGroup();
            TableGroup tableGroup14 = new TableGroup();
            TableGroup tableGroup15 = new TableGroup();
            Group group1 = new Group();
            ReportParameter reportParameter1 = new ReportParameter();
            ReportParameter reportParameter2 = new ReportParameter();
            ReportParameter reportParameter3 = new ReportParameter();
            ReportParameter reportParameter4 = new ReportParameter();
            StyleRule styleRule1 = new StyleRule();
            StyleRule styleRule2 = new StyleRule();
            StyleRule styleRule3 = new StyleRule();
            DescendantSelector descendantSelector1 = new DescendantSelector();
            StyleRule styleRule4 = new StyleRule();
            DescendantSelector descendantSelector2 = new DescendantSelector();
            StyleRule styleRule5 = new StyleRule();
            lblBelegdatum = new TextBox();
            lblBelegnummer = new TextBox();
            lblBelegdatumTitel = new TextBox();
            lblBuchungstext2 = new TextBox();
            lblBuchungstext1 = new TextBox();
            lblGegenkonto2 = new TextBox();
            lblGegenkonto1 = new TextBox();
            lblSoll = new TextBox();
            lblHaben = new TextBox();
            lblBetrag = new TextBox();
            lblKostenkonto2 = new TextBox();
            lblKostenkonto1 = new TextBox();
            groupFooterSection = new GroupFooterSection();
            txtSollTotal = new TextBox();
            txtHabenTotal = new TextBox();
            lblTotal = new TextBox();
            lblSaldo = new TextBox();
            txtHabenSaldo = new TextBox();
            txtSollSaldo = new TextBox();
            lblSpace1 = new TextBox();
            lblSpace2 = new TextBox();
            groupHeaderSection = new GroupHeaderSection();
            txtGruppentitel = new TextBox();
            table1 = new Table();
            txtBelegdatum = new TextBox();
            txtBelegnummer = new TextBox();
            txtBuchungstext = new TextBox();
            txtGegenkonto = new TextBox();
            txtSoll = new TextBox();
            txtHaben = new TextBox();
            txtKostenkonto = new TextBox();
            txtKontenkontoBezeichnung = new TextBox();
            accountsDataSource = new ObjectDataSource();
            monthDataSource = new ObjectDataSource();
            detailSection1 = new DetailSection();
            txtTitel = new TextBox();
            pageHeaderSection1 = new PageHeaderSection();
            txtMandantNr = new TextBox();
            txtPageNumber = new TextBox();
            pageFooterSection1 = new PageFooterSection();
            txtInfoFusszeile = new TextBox();
            accountEntriesDataSource = new ObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // lblBelegdatum
            // 
            lblBelegdatum.CanShrink = false;
            lblBelegdatum.Format = "";
            lblBelegdatum.Name = "lblBelegdatum";
            lblBelegdatum.Size = new SizeU(Unit.Cm(1.1999999284744263D), Unit.Mm(4.999999523162842D));
            lblBelegdatum.Style.BorderWidth.Default = Unit.Point(0D);
            lblBelegdatum.Style.LineWidth = Unit.Point(0D);
            lblBelegdatum.Style.Visible = true;
            lblBelegdatum.StyleName = "Corporate.TableHeader";
            lblBelegdatum.TextWrap = false;
            resources.ApplyResources(lblBelegdatum, "lblBelegdatum");
            // 
            // lblBelegnummer
            // 
            lblBelegnummer.CanShrink = false;
            lblBelegnummer.Name = "lblBelegnummer";
            lblBelegnummer.Size = new SizeU(Unit.Cm(1.5000001192092896D), Unit.Mm(4.999999523162842D));
            lblBelegnummer.Style.BorderWidth.Default = Unit.Point(0D);
            lblBelegnummer.Style.LineWidth = Unit.Point(0D);
            lblBelegnummer.Style.TextAlign = HorizontalAlign.Center;
            lblBelegnummer.Style.Visible = true;
            lblBelegnummer.StyleName = "Corporate.TableHeader";
            lblBelegnummer.TextWrap = false;
            resources.ApplyResources(lblBelegnummer, "lblBelegnummer");
            // 
            // lblBelegdatumTitel
            // 
            lblBelegdatumTitel.CanShrink = false;
            lblBelegdatumTitel.Format = "";
            lblBelegdatumTitel.Name = "lblBelegdatumTitel";
            lblBelegdatumTitel.Size = new SizeU(Unit.Cm(2.700000047683716D), Unit.Mm(4.999999523162842D));
            lblBelegdatumTitel.Style.BorderWidth.Default = Unit.Point(0D);
            lblBelegdatumTitel.Style.LineWidth = Unit.Point(0D);
            lblBelegdatumTitel.Style.TextAlign = HorizontalAlign.Center;
            lblBelegdatumTitel.Style.Visible = true;
            lblBelegdatumTitel.StyleName = "Corporate.TableHeader";
            lblBelegdatumTitel.TextWrap = false;
            resources.ApplyResources(lblBelegdatumTitel, "lblBelegdatumTitel");
            // 
            // lblBuchungstext2
            // 
            lblBuchungstext2.CanShrink = false;
            lblBuchungstext2.Name = "lblBuchungstext2";
            lblBuchungstext2.Size = new SizeU(Unit.Mm(54D), Unit.Mm(4.999999523162842D));
            lblBuchungstext2.Style.BorderWidth.Default = Unit.Point(0D);
            lblBuchungstext2.Style.LineWidth = Unit.Point(0D);
            lblBuchungstext2.Style.Visible = true;
            lblBuchungstext2.StyleName = "Corporate.TableHeader";
            lblBuchungstext2.TextWrap = false;
            resources.ApplyResources(lblBuchungstext2, "lblBuchungstext2");
            // 
            // lblBuchungstext1
            // 
            lblBuchungstext1.CanShrink = false;
            lblBuchungstext1.Name = "lblBuchungstext1";
            lblBuchungstext1.Size = new SizeU(Unit.Mm(54D), Unit.Mm(4.999999523162842D));
            lblBuchungstext1.Style.BorderWidth.Default = Unit.Point(0D);
            lblBuchungstext1.Style.LineWidth = Unit.Point(0D);
            lblBuchungstext1.Style.Visible = true;
            lblBuchungstext1.StyleName = "Corporate.TableHeader";
            lblBuchungstext1.TextWrap = false;
            // 
            // lblGegenkonto2
            // 
            lblGegenkonto2.CanShrink = false;
            lblGegenkonto2.Name = "lblGegenkonto2";
            lblGegenkonto2.Size = new SizeU(Unit.Cm(1.5D), Unit.Mm(5D));
            lblGegenkonto2.Style.BorderWidth.Default = Unit.Point(0D);
            lblGegenkonto2.Style.LineWidth = Unit.Point(0D);
            lblGegenkonto2.Style.TextAlign = HorizontalAlign.Left;
            lblGegenkonto2.Style.Visible = true;
            lblGegenkonto2.StyleName = "Corporate.TableHeader";
            lblGegenkonto2.TextWrap = false;
            resources.ApplyResources(lblGegenkonto2, "lblGegenkonto2");
            // 
            // lblGegenkonto1
            // 
            lblGegenkonto1.CanShrink = false;
            lblGegenkonto1.Name = "lblGegenkonto1";
            lblGegenkonto1.Size = new SizeU(Unit.Cm(1.5D), Unit.Mm(5D));
            lblGegenkonto1.Style.BorderWidth.Default = Unit.Point(0D);
            lblGegenkonto1.Style.LineWidth = Unit.Point(0D);
            lblGegenkonto1.Style.TextAlign = HorizontalAlign.Left;
            lblGegenkonto1.Style.Visible = true;
            lblGegenkonto1.StyleName = "Corporate.TableHeader";
            lblGegenkonto1.TextWrap = false;
            resources.ApplyResources(lblGegenkonto1, "lblGegenkonto1");
            // 
            // lblSoll
            // 
            lblSoll.CanShrink = false;
            lblSoll.Name = "lblSoll";
            lblSoll.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            lblSoll.Style.BorderWidth.Default = Unit.Point(0D);
            lblSoll.Style.LineWidth = Unit.Point(0D);
            lblSoll.Style.TextAlign = HorizontalAlign.Right;
            lblSoll.Style.Visible = true;
            lblSoll.StyleName = "Corporate.TableHeader";
            lblSoll.TextWrap = false;
            resources.ApplyResources(lblSoll, "lblSoll");
            // 
            // lblHaben
            // 
            lblHaben.CanShrink = false;
            lblHaben.Name = "lblHaben";
            lblHaben.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            lblHaben.Style.BorderWidth.Default = Unit.Point(0D);
            lblHaben.Style.LineWidth = Unit.Point(0D);
            lblHaben.Style.TextAlign = HorizontalAlign.Right;
            lblHaben.Style.Visible = true;
            lblHaben.StyleName = "Corporate.TableHeader";
            lblHaben.TextWrap = false;
            resources.ApplyResources(lblHaben, "lblHaben");
            // 
            // lblBetrag
            // 
            lblBetrag.CanShrink = false;
            lblBetrag.Name = "lblBetrag";
            lblBetrag.Size = new SizeU(Unit.Cm(3.999997854232788D), Unit.Mm(5D));
            lblBetrag.Style.BorderWidth.Default = Unit.Point(0D);
            lblBetrag.Style.LineWidth = Unit.Point(0D);
            lblBetrag.Style.TextAlign = HorizontalAlign.Center;
            lblBetrag.Style.Visible = true;
            lblBetrag.StyleName = "Corporate.TableHeader";
            lblBetrag.TextWrap = false;
            resources.ApplyResources(lblBetrag, "lblBetrag");
            // 
            // lblKostenkonto2
            // 
            lblKostenkonto2.CanShrink = false;
            lblKostenkonto2.Name = "lblKostenkonto2";
            lblKostenkonto2.Size = new SizeU(Unit.Mm(39D), Unit.Mm(4.999999523162842D));
            lblKostenkonto2.Style.BorderWidth.Default = Unit.Point(0D);
            lblKostenkonto2.Style.LineWidth = Unit.Point(0D);
            lblKostenkonto2.Style.TextAlign = HorizontalAlign.Center;
            lblKostenkonto2.Style.Visible = true;
            lblKostenkonto2.StyleName = "Corporate.TableHeader";
            lblKostenkonto2.TextWrap = false;
            resources.ApplyResources(lblKostenkonto2, "lblKostenkonto2");
            // 
            // lblKostenkonto1
            // 
            lblKostenkonto1.CanShrink = false;
            lblKostenkonto1.Name = "lblKostenkonto1";
            lblKostenkonto1.Size = new SizeU(Unit.Mm(39D), Unit.Mm(4.999999523162842D));
            lblKostenkonto1.Style.BorderWidth.Default = Unit.Point(0D);
            lblKostenkonto1.Style.LineWidth = Unit.Point(0D);
            lblKostenkonto1.Style.TextAlign = HorizontalAlign.Center;
            lblKostenkonto1.Style.Visible = true;
            lblKostenkonto1.StyleName = "Corporate.TableHeader";
            lblKostenkonto1.TextWrap = false;
            resources.ApplyResources(lblKostenkonto1, "lblKostenkonto1");
            // 
            // groupFooterSection
            // 
            groupFooterSection.Height = Unit.Cm(1.2000000476837158D);
            groupFooterSection.Items.AddRange(new ReportItemBase[] { txtSollTotal, txtHabenTotal, lblTotal, lblSaldo, txtHabenSaldo, txtSollSaldo, lblSpace1, lblSpace2 });
            groupFooterSection.Name = "groupFooterSection";
            groupFooterSection.Style.Visible = true;
            // 
            // txtSollTotal
            // 
            txtSollTotal.Format = "{0:N2}";
            txtSollTotal.Location = new PointU(Unit.Mm(95.99999237060547D), Unit.Cm(0.00010012108396040276D));
            txtSollTotal.Name = "txtSollTotal";
            txtSollTotal.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            txtSollTotal.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtSollTotal.Style.BorderStyle.Top = BorderType.Dashed;
            txtSollTotal.Style.TextAlign = HorizontalAlign.Right;
            txtSollTotal.StyleName = "Corporate.TableBody";
            txtSollTotal.TextWrap = false;
            resources.ApplyResources(txtSollTotal, "txtSollTotal");
            // 
            // txtHabenTotal
            // 
            txtHabenTotal.Format = "{0:N2}";
            txtHabenTotal.Location = new PointU(Unit.Mm(115.99999237060547D), Unit.Cm(0.00010012108396040276D));
            txtHabenTotal.Name = "txtHabenTotal";
            txtHabenTotal.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            txtHabenTotal.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtHabenTotal.Style.BorderStyle.Top = BorderType.Dashed;
            txtHabenTotal.Style.TextAlign = HorizontalAlign.Right;
            txtHabenTotal.StyleName = "Corporate.TableBody";
            txtHabenTotal.TextWrap = false;
            resources.ApplyResources(txtHabenTotal, "txtHabenTotal");
            // 
            // lblTotal
            // 
            lblTotal.Location = new PointU(Unit.Mm(27D), Unit.Mm(0D));
            lblTotal.Name = "lblTotal";
            lblTotal.Size = new SizeU(Unit.Mm(54D), Unit.Mm(5D));
            lblTotal.Style.BorderStyle.Bottom = BorderType.Dotted;
            lblTotal.Style.BorderStyle.Top = BorderType.Dashed;
            lblTotal.StyleName = "Corporate.TableBody";
            lblTotal.TextWrap = false;
            resources.ApplyResources(lblTotal, "lblTotal");
            // 
            // lblSaldo
            // 
            lblSaldo.Location = new PointU(Unit.Mm(27D), Unit.Mm(5D));
            lblSaldo.Name = "lblSaldo";
            lblSaldo.Size = new SizeU(Unit.Mm(54D), Unit.Mm(5D));
            lblSaldo.Style.BorderStyle.Bottom = BorderType.Groove;
            lblSaldo.Style.BorderWidth.Bottom = Unit.Point(1D);
            lblSaldo.StyleName = "Corporate.TableBody";
            lblSaldo.TextWrap = false;
            resources.ApplyResources(lblSaldo, "lblSaldo");
            // 
            // txtHabenSaldo
            // 
            txtHabenSaldo.Format = "{0:N2}";
            txtHabenSaldo.Location = new PointU(Unit.Mm(115.99999237060547D), Unit.Mm(5D));
            txtHabenSaldo.Name = "txtHabenSaldo";
            txtHabenSaldo.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            txtHabenSaldo.Style.BorderStyle.Bottom = BorderType.Groove;
            txtHabenSaldo.Style.BorderWidth.Bottom = Unit.Point(1D);
            txtHabenSaldo.Style.TextAlign = HorizontalAlign.Right;
            txtHabenSaldo.StyleName = "Corporate.TableBody";
            txtHabenSaldo.TextWrap = false;
            resources.ApplyResources(txtHabenSaldo, "txtHabenSaldo");
            // 
            // txtSollSaldo
            // 
            txtSollSaldo.Format = "{0:N2}";
            txtSollSaldo.Location = new PointU(Unit.Mm(95.99999237060547D), Unit.Mm(5D));
            txtSollSaldo.Name = "txtSollSaldo";
            txtSollSaldo.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            txtSollSaldo.Style.BorderStyle.Bottom = BorderType.Groove;
            txtSollSaldo.Style.BorderWidth.Bottom = Unit.Point(1D);
            txtSollSaldo.Style.TextAlign = HorizontalAlign.Right;
            txtSollSaldo.StyleName = "Corporate.TableBody";
            txtSollSaldo.TextWrap = false;
            resources.ApplyResources(txtSollSaldo, "txtSollSaldo");
            // 
            // lblSpace1
            // 
            lblSpace1.Format = "";
            lblSpace1.Location = new PointU(Unit.Mm(80.99999237060547D), Unit.Cm(0D));
            lblSpace1.Name = "lblSpace1";
            lblSpace1.Size = new SizeU(Unit.Cm(1.5D), Unit.Mm(5D));
            lblSpace1.Style.BorderStyle.Bottom = BorderType.Dotted;
            lblSpace1.Style.BorderStyle.Top = BorderType.Dashed;
            lblSpace1.Style.TextAlign = HorizontalAlign.Left;
            lblSpace1.StyleName = "Corporate.TableBody";
            lblSpace1.TextWrap = false;
            resources.ApplyResources(lblSpace1, "lblSpace1");
            // 
            // lblSpace2
            // 
            lblSpace2.Format = "";
            lblSpace2.Location = new PointU(Unit.Mm(80.99999237060547D), Unit.Mm(5D));
            lblSpace2.Name = "lblSpace2";
            lblSpace2.Size = new SizeU(Unit.Mm(15D), Unit.Mm(5D));
            lblSpace2.Style.BorderStyle.Bottom = BorderType.Groove;
            lblSpace2.Style.BorderWidth.Bottom = Unit.Point(1D);
            lblSpace2.Style.TextAlign = HorizontalAlign.Left;
            lblSpace2.StyleName = "Corporate.TableBody";
            lblSpace2.TextWrap = false;
            resources.ApplyResources(lblSpace2, "lblSpace2");
            // 
            // groupHeaderSection
            // 
            groupHeaderSection.Height = Unit.Cm(2.0002002716064453D);
            groupHeaderSection.Items.AddRange(new ReportItemBase[] { txtGruppentitel, table1 });
            groupHeaderSection.Name = "groupHeaderSection";
            groupHeaderSection.PageBreak = PageBreak.None;
            // 
            // txtGruppentitel
            // 
            txtGruppentitel.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            txtGruppentitel.Name = "txtGruppentitel";
            txtGruppentitel.Size = new SizeU(Unit.Mm(175D), Unit.Mm(5D));
            txtGruppentitel.Style.Font.Bold = true;
            txtGruppentitel.Style.Font.Size = Unit.Point(9D);
            resources.ApplyResources(txtGruppentitel, "txtGruppentitel");
            // 
            // table1
            // 
            table1.Bindings.Add(new Binding("DataSource", "=ReportItem.DataObject"));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Cm(1.1999995708465576D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Cm(1.499999761581421D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(53.99999237060547D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Cm(1.5000001192092896D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Cm(1.999998688697815D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Cm(1.999998688697815D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(15.000001907348633D)));
            table1.Body.Columns.Add(new TableBodyColumn(Unit.Mm(24.000001907348633D)));
            table1.Body.Rows.Add(new TableBodyRow(Unit.Mm(5.000000476837158D)));
            table1.Body.SetCellContent(0, 0, txtBelegdatum);
            table1.Body.SetCellContent(0, 1, txtBelegnummer);
            table1.Body.SetCellContent(0, 2, txtBuchungstext);
            table1.Body.SetCellContent(0, 3, txtGegenkonto);
            table1.Body.SetCellContent(0, 4, txtSoll);
            table1.Body.SetCellContent(0, 5, txtHaben);
            table1.Body.SetCellContent(0, 6, txtKostenkonto);
            table1.Body.SetCellContent(0, 7, txtKontenkontoBezeichnung);
            tableGroup2.Name = "group";
            tableGroup2.ReportItem = lblBelegdatum;
            tableGroup3.Name = "group1";
            tableGroup3.ReportItem = lblBelegnummer;
            tableGroup1.ChildGroups.Add(tableGroup2);
            tableGroup1.ChildGroups.Add(tableGroup3);
            tableGroup1.ReportItem = lblBelegdatumTitel;
            tableGroup5.Name = "group2";
            tableGroup5.ReportItem = lblBuchungstext2;
            tableGroup4.ChildGroups.Add(tableGroup5);
            tableGroup4.ReportItem = lblBuchungstext1;
            tableGroup7.Name = "group3";
            tableGroup7.ReportItem = lblGegenkonto2;
            tableGroup6.ChildGroups.Add(tableGroup7);
            tableGroup6.ReportItem = lblGegenkonto1;
            tableGroup9.Name = "group4";
            tableGroup9.ReportItem = lblSoll;
            tableGroup10.Name = "group5";
            tableGroup10.ReportItem = lblHaben;
            tableGroup8.ChildGroups.Add(tableGroup9);
            tableGroup8.ChildGroups.Add(tableGroup10);
            tableGroup8.ReportItem = lblBetrag;
            tableGroup13.Name = "group6";
            tableGroup14.Name = "group7";
            tableGroup12.ChildGroups.Add(tableGroup13);
            tableGroup12.ChildGroups.Add(tableGroup14);
            tableGroup12.Name = "group8";
            tableGroup12.ReportItem = lblKostenkonto2;
            tableGroup11.ChildGroups.Add(tableGroup12);
            tableGroup11.ReportItem = lblKostenkonto1;
            table1.ColumnGroups.Add(tableGroup1);
            table1.ColumnGroups.Add(tableGroup4);
            table1.ColumnGroups.Add(tableGroup6);
            table1.ColumnGroups.Add(tableGroup8);
            table1.ColumnGroups.Add(tableGroup11);
            table1.ColumnHeadersPrintOnEveryPage = true;
            table1.Items.AddRange(new ReportItemBase[] { txtBelegdatum, txtBelegnummer, txtBuchungstext, txtGegenkonto, txtSoll, txtHaben, txtKostenkonto, txtKontenkontoBezeichnung, lblBelegdatumTitel, lblBelegdatum, lblBelegnummer, lblBuchungstext1, lblBuchungstext2, lblGegenkonto1, lblGegenkonto2, lblBetrag, lblSoll, lblHaben, lblKostenkonto1, lblKostenkonto2 });
            table1.Location = new PointU(Unit.Cm(0D), Unit.Cm(0.5002001523971558D));
            table1.Name = "table1";
            tableGroup15.Groupings.Add(new Grouping(null));
            tableGroup15.Name = "Detail";
            table1.RowGroups.Add(tableGroup15);
            table1.Size = new SizeU(Unit.Cm(17.499996185302734D), Unit.Cm(1.4999998807907104D));
            table1.Style.BorderWidth.Default = Unit.Point(0D);
            table1.Style.Padding.Bottom = Unit.Point(0D);
            table1.Style.Padding.Left = Unit.Point(0D);
            table1.Style.Padding.Right = Unit.Point(0D);
            table1.Style.Padding.Top = Unit.Point(0D);
            table1.StyleName = "Corporate.TableNormal";
            // 
            // txtBelegdatum
            // 
            txtBelegdatum.Format = "{0:d}";
            txtBelegdatum.Name = "txtBelegdatum";
            txtBelegdatum.Size = new SizeU(Unit.Cm(1.1999999284744263D), Unit.Mm(5D));
            txtBelegdatum.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtBelegdatum.StyleName = "Corporate.TableBody";
            txtBelegdatum.TextWrap = false;
            resources.ApplyResources(txtBelegdatum, "txtBelegdatum");
            // 
            // txtBelegnummer
            // 
            txtBelegnummer.Name = "txtBelegnummer";
            txtBelegnummer.Size = new SizeU(Unit.Cm(1.5000001192092896D), Unit.Mm(5D));
            txtBelegnummer.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtBelegnummer.Style.TextAlign = HorizontalAlign.Center;
            txtBelegnummer.StyleName = "Corporate.TableBody";
            txtBelegnummer.TextWrap = false;
            resources.ApplyResources(txtBelegnummer, "txtBelegnummer");
            // 
            // txtBuchungstext
            // 
            txtBuchungstext.Name = "txtBuchungstext";
            txtBuchungstext.Size = new SizeU(Unit.Mm(54D), Unit.Mm(5D));
            txtBuchungstext.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtBuchungstext.StyleName = "Corporate.TableBody";
            txtBuchungstext.TextWrap = false;
            resources.ApplyResources(txtBuchungstext, "txtBuchungstext");
            // 
            // txtGegenkonto
            // 
            txtGegenkonto.Format = "";
            txtGegenkonto.Name = "txtGegenkonto";
            txtGegenkonto.Size = new SizeU(Unit.Cm(1.5D), Unit.Mm(5D));
            txtGegenkonto.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtGegenkonto.Style.TextAlign = HorizontalAlign.Left;
            txtGegenkonto.StyleName = "Corporate.TableBody";
            txtGegenkonto.TextWrap = false;
            resources.ApplyResources(txtGegenkonto, "txtGegenkonto");
            // 
            // txtSoll
            // 
            txtSoll.Format = "{0:N2}";
            txtSoll.Name = "txtSoll";
            txtSoll.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            txtSoll.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtSoll.Style.TextAlign = HorizontalAlign.Right;
            txtSoll.StyleName = "Corporate.TableBody";
            txtSoll.TextWrap = false;
            resources.ApplyResources(txtSoll, "txtSoll");
            // 
            // txtHaben
            // 
            txtHaben.Format = "{0:N2}";
            txtHaben.Name = "txtHaben";
            txtHaben.Size = new SizeU(Unit.Cm(1.999998927116394D), Unit.Mm(5D));
            txtHaben.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtHaben.Style.TextAlign = HorizontalAlign.Right;
            txtHaben.StyleName = "Corporate.TableBody";
            txtHaben.TextWrap = false;
            resources.ApplyResources(txtHaben, "txtHaben");
            // 
            // txtKostenkonto
            // 
            txtKostenkonto.Name = "txtKostenkonto";
            txtKostenkonto.Size = new SizeU(Unit.Mm(15D), Unit.Mm(5.000000476837158D));
            txtKostenkonto.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtKostenkonto.Style.TextAlign = HorizontalAlign.Right;
            txtKostenkonto.StyleName = "Corporate.TableBody";
            txtKostenkonto.TextWrap = false;
            resources.ApplyResources(txtKostenkonto, "txtKostenkonto");
            // 
            // txtKontenkontoBezeichnung
            // 
            txtKontenkontoBezeichnung.Name = "txtKontenkontoBezeichnung";
            txtKontenkontoBezeichnung.Size = new SizeU(Unit.Mm(24.000001907348633D), Unit.Mm(5.000000476837158D));
            txtKontenkontoBezeichnung.Style.BorderStyle.Bottom = BorderType.Dotted;
            txtKontenkontoBezeichnung.Style.TextAlign = HorizontalAlign.Left;
            txtKontenkontoBezeichnung.StyleName = "Corporate.TableBody";
            txtKontenkontoBezeichnung.TextWrap = false;
            resources.ApplyResources(txtKontenkontoBezeichnung, "txtKontenkontoBezeichnung");
            // 
            // accountsDataSource
            // 
            accountsDataSource.DataMember = "GetNonFinancialAccounts";
            accountsDataSource.DataSource = typeof(ReportManager);
            accountsDataSource.Name = "accountsDataSource";
            accountsDataSource.Parameters.AddRange(new ObjectDataSourceParameter[] { new ObjectDataSourceParameter("withUnknown", typeof(bool), "= True") });
            // 
            // monthDataSource
            // 
            monthDataSource.DataMember = "GetMonthData";
            monthDataSource.DataSource = typeof(ReportManager);
            monthDataSource.Name = "monthDataSource";
            // 
            // detailSection1
            // 
            detailSection1.Height = Unit.Cm(0.2997997999191284D);
            detailSection1.Name = "detailSection1";
            detailSection1.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            detailSection1.Style.BorderWidth.Default = Unit.Point(0D);
            detailSection1.Style.Font.Name = "Tahoma";
            detailSection1.Style.LineColor = System.Drawing.Color.LightGray;
            detailSection1.Style.LineWidth = Unit.Point(0D);
            detailSection1.Style.Padding.Bottom = Unit.Point(0D);
            detailSection1.Style.Padding.Left = Unit.Point(0D);
            detailSection1.Style.Padding.Right = Unit.Point(0D);
            detailSection1.Style.Padding.Top = Unit.Point(0D);
            detailSection1.Style.Visible = false;
            // 
            // txtTitel
            // 
            txtTitel.Location = new PointU(Unit.Cm(3D), Unit.Cm(0D));
            txtTitel.Name = "txtTitel";
            txtTitel.Size = new SizeU(Unit.Mm(145D), Unit.Mm(10D));
            txtTitel.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            txtTitel.Style.BorderWidth.Default = Unit.Point(0D);
            txtTitel.Style.Color = System.Drawing.Color.Black;
            txtTitel.Style.Font.Bold = true;
            txtTitel.Style.Font.Name = "Tahoma";
            txtTitel.Style.Font.Size = Unit.Point(9D);
            txtTitel.Style.LineColor = System.Drawing.Color.LightGray;
            txtTitel.Style.LineWidth = Unit.Point(0.5D);
            txtTitel.Style.TextAlign = HorizontalAlign.Right;
            txtTitel.Style.VerticalAlign = VerticalAlign.Bottom;
            txtTitel.TextWrap = false;
            resources.ApplyResources(txtTitel, "txtTitel");
            // 
            // pageHeaderSection1
            // 
            pageHeaderSection1.Height = Unit.Mm(12D);
            pageHeaderSection1.Items.AddRange(new ReportItemBase[] { txtTitel, txtMandantNr });
            pageHeaderSection1.Name = "pageHeaderSection1";
            pageHeaderSection1.Style.BorderColor.Default = System.Drawing.Color.Black;
            pageHeaderSection1.Style.BorderStyle.Bottom = BorderType.Dashed;
            pageHeaderSection1.Style.BorderWidth.Bottom = Unit.Point(0.5D);
            pageHeaderSection1.Style.BorderWidth.Default = Unit.Point(0D);
            pageHeaderSection1.Style.Font.Bold = true;
            pageHeaderSection1.Style.Font.Size = Unit.Point(9D);
            pageHeaderSection1.Style.LineWidth = Unit.Point(0D);
            pageHeaderSection1.Style.TextAlign = HorizontalAlign.Left;
            pageHeaderSection1.StyleName = "PageHeader";
            // 
            // txtMandantNr
            // 
            txtMandantNr.Format = "{0:N0}";
            txtMandantNr.Location = new PointU(Unit.Cm(0D), Unit.Cm(0D));
            txtMandantNr.Name = "txtMandantNr";
            txtMandantNr.Size = new SizeU(Unit.Cm(3D), Unit.Cm(1.0000001192092896D));
            txtMandantNr.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            txtMandantNr.Style.BorderWidth.Default = Unit.Point(0D);
            txtMandantNr.Style.Font.Bold = true;
            txtMandantNr.Style.Font.Size = Unit.Point(9D);
            txtMandantNr.Style.Padding.Bottom = Unit.Point(2D);
            txtMandantNr.Style.Padding.Top = Unit.Point(2D);
            txtMandantNr.Style.VerticalAlign = VerticalAlign.Bottom;
            txtMandantNr.TextWrap = false;
            resources.ApplyResources(txtMandantNr, "txtMandantNr");
            // 
            // txtPageNumber
            // 
            txtPageNumber.Location = new PointU(Unit.Cm(10D), Unit.Mm(2D));
            txtPageNumber.Name = "txtPageNumber";
            txtPageNumber.Size = new SizeU(Unit.Mm(75D), Unit.Mm(5D));
            txtPageNumber.Style.BorderWidth.Default = Unit.Point(0D);
            txtPageNumber.Style.Font.Name = "Tahoma";
            txtPageNumber.Style.LineWidth = Unit.Point(0.5D);
            txtPageNumber.Style.Padding.Left = Unit.Point(2D);
            txtPageNumber.Style.TextAlign = HorizontalAlign.Right;
            txtPageNumber.TextWrap = false;
            resources.ApplyResources(txtPageNumber, "txtPageNumber");
            // 
            // pageFooterSection1
            // 
            pageFooterSection1.Height = Unit.Cm(0.699999988079071D);
            pageFooterSection1.Items.AddRange(new ReportItemBase[] { txtPageNumber, txtInfoFusszeile });
            pageFooterSection1.Name = "pageFooterSection1";
            pageFooterSection1.Style.BorderColor.Default = System.Drawing.Color.Black;
            pageFooterSection1.Style.BorderStyle.Top = BorderType.Dashed;
            pageFooterSection1.Style.BorderWidth.Default = Unit.Point(0D);
            pageFooterSection1.Style.BorderWidth.Top = Unit.Point(0.5D);
            pageFooterSection1.Style.LineColor = System.Drawing.Color.LightGray;
            pageFooterSection1.Style.LineWidth = Unit.Point(0D);
            pageFooterSection1.Style.Padding.Bottom = Unit.Point(0D);
            pageFooterSection1.Style.Padding.Left = Unit.Point(0D);
            pageFooterSection1.Style.Padding.Right = Unit.Point(0D);
            pageFooterSection1.Style.Padding.Top = Unit.Point(0D);
            // 
            // txtInfoFusszeile
            // 
            txtInfoFusszeile.Location = new PointU(Unit.Cm(0D), Unit.Mm(2D));
            txtInfoFusszeile.Name = "txtInfoFusszeile";
            txtInfoFusszeile.Size = new SizeU(Unit.Cm(10D), Unit.Mm(5D));
            txtInfoFusszeile.Style.BorderWidth.Default = Unit.Point(0D);
            txtInfoFusszeile.Style.Font.Name = "Tahoma";
            txtInfoFusszeile.Style.Padding.Left = Unit.Point(2D);
            txtInfoFusszeile.TextWrap = false;
            resources.ApplyResources(txtInfoFusszeile, "txtInfoFusszeile");
            // 
            // accountEntriesDataSource
            // 
            accountEntriesDataSource.DataMember = "GetJournalData";
            accountEntriesDataSource.DataSource = typeof(ReportManager);
            accountEntriesDataSource.Name = "accountEntriesDataSource";
            // 
            // AccountsSummaryReportCosts
            // 
            Culture = new System.Globalization.CultureInfo("");
            DataSource = accountEntriesDataSource;
            Filters.Add(new Filter("= Fields.Buchung.Buchungsdatum.Month", FilterOperator.In, "= Parameters.monthParameter.Value"));
            Filters.Add(new Filter("= IIf((Fields.Buchung.Gegenkonto IS null), false, true)", FilterOperator.Equal, "= True"));
            Filters.Add(new Filter("= Fields.GegenkontoIsKontoFinanz", FilterOperator.Equal, "= False"));
            Filters.Add(new Filter("= IIf(Fields.GegenkontoDescription = \"???\", \"???\", Fields.Buchung.Gegenkonto)", FilterOperator.In, "= Parameters.accountParameter.Value"));
            Filters.Add(new Filter("= IIf((Fields.Buchung.Soll IS null AND Fields.Buchung.Haben IS null), false, true)", FilterOperator.Equal, "= True"));
            group1.GroupFooter = groupFooterSection;
            group1.GroupHeader = groupHeaderSection;
            group1.Groupings.Add(new Grouping("= Fields.Buchung.Gegenkonto"));
            group1.Name = "groupAccounts";
            group1.Sortings.Add(new Sorting("= Fields.Buchung.Gegenkonto", SortDirection.Asc));
            Groups.AddRange(new Group[] { group1 });
            Items.AddRange(new ReportItemBase[] { groupHeaderSection, groupFooterSection, detailSection1, pageHeaderSection1, pageFooterSection1 });
            Name = "AccountsSummaryReportCosts";
            PageSettings.BorderColor.Default = System.Drawing.Color.LightGray;
            PageSettings.BorderWidth.Default = Unit.Point(0D);
            PageSettings.Margins = new MarginsU(Unit.Mm(17D), Unit.Mm(17D), Unit.Mm(13D), Unit.Mm(14D));
            PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "mandantNumber";
            reportParameter2.AutoRefresh = true;
            reportParameter2.AvailableValues.DataSource = accountsDataSource;
            reportParameter2.AvailableValues.DisplayMember = "= Fields.AccountText";
            reportParameter2.AvailableValues.Sortings.Add(new Sorting("= Fields.SachkontoNr", SortDirection.Asc));
            reportParameter2.AvailableValues.ValueMember = "= Fields.SachkontoNr";
            reportParameter2.MultiValue = true;
            reportParameter2.Name = "accountParameter";
            resources.ApplyResources(reportParameter2, "reportParameter2");
            reportParameter2.Value = "= AllValues(Fields.SachkontoNr)";
            reportParameter2.Visible = true;
            reportParameter3.AutoRefresh = true;
            reportParameter3.AvailableValues.DataSource = monthDataSource;
            reportParameter3.AvailableValues.DisplayMember = "= Fields.Monatname";
            reportParameter3.AvailableValues.Sortings.Add(new Sorting("= Fields.Monat", SortDirection.Asc));
            reportParameter3.AvailableValues.ValueMember = "= Fields.Monat";
            reportParameter3.MultiValue = true;
            reportParameter3.Name = "monthParameter";
            resources.ApplyResources(reportParameter3, "reportParameter3");
            reportParameter3.Type = ReportParameterType.Integer;
            reportParameter3.Value = "= AllValues(Fields.Monat)";
            reportParameter3.Visible = true;
            reportParameter4.Name = "geschäftsjahr";
            ReportParameters.Add(reportParameter1);
            ReportParameters.Add(reportParameter2);
            ReportParameters.Add(reportParameter3);
            ReportParameters.Add(reportParameter4);
            Sortings.Add(new Sorting("= Fields.Buchung.Buchungsdatum.Date", SortDirection.Asc));
            Sortings.Add(new Sorting("= Fields.ID", SortDirection.Asc));
            Style.BorderColor.Default = System.Drawing.Color.LightGray;
            Style.BorderWidth.Default = Unit.Point(0.5D);
            Style.Font.Name = "Tahoma";
            Style.Font.Size = Unit.Point(8D);
            Style.LineColor = System.Drawing.Color.LightGray;
            Style.LineWidth = Unit.Point(0.5D);
            Style.Padding.Bottom = Unit.Point(2D);
            Style.Padding.Left = Unit.Point(2D);
            Style.Padding.Right = Unit.Point(2D);
            Style.Padding.Top = Unit.Point(2D);
            Style.VerticalAlign = VerticalAlign.Middle;
            styleRule1.Selectors.AddRange(new ISelector[] { new TypeSelector(typeof(TextItemBase)), new TypeSelector(typeof(HtmlTextBox)) });
            styleRule1.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule1.Style.BorderWidth.Default = Unit.Point(0.5D);
            styleRule1.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule1.Style.Padding.Bottom = Unit.Point(2D);
            styleRule1.Style.Padding.Left = Unit.Point(2D);
            styleRule1.Style.Padding.Right = Unit.Point(2D);
            styleRule1.Style.Padding.Top = Unit.Point(2D);
            styleRule1.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new ISelector[] { new StyleSelector(typeof(Table), "Corporate.TableNormal") });
            styleRule2.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule2.Style.BorderStyle.Default = BorderType.Solid;
            styleRule2.Style.BorderWidth.Default = Unit.Point(0.5D);
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Name = "Tahoma";
            styleRule2.Style.Font.Size = Unit.Point(8D);
            styleRule2.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule2.Style.LineWidth = Unit.Point(0.5D);
            styleRule2.Style.Padding.Bottom = Unit.Point(2D);
            styleRule2.Style.Padding.Left = Unit.Point(2D);
            styleRule2.Style.Padding.Right = Unit.Point(2D);
            styleRule2.Style.Padding.Top = Unit.Point(2D);
            styleRule2.Style.VerticalAlign = VerticalAlign.Middle;
            descendantSelector1.Selectors.AddRange(new ISelector[] { new TypeSelector(typeof(Table)), new StyleSelector(typeof(ReportItem), "Corporate.TableHeader") });
            styleRule3.Selectors.AddRange(new ISelector[] { descendantSelector1 });
            styleRule3.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            styleRule3.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule3.Style.BorderStyle.Default = BorderType.Solid;
            styleRule3.Style.BorderWidth.Default = Unit.Point(0D);
            styleRule3.Style.Color = System.Drawing.Color.Black;
            styleRule3.Style.Font.Name = "Tahoma";
            styleRule3.Style.Font.Size = Unit.Point(8D);
            styleRule3.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule3.Style.LineWidth = Unit.Point(0.5D);
            styleRule3.Style.Padding.Bottom = Unit.Point(2D);
            styleRule3.Style.Padding.Left = Unit.Point(2D);
            styleRule3.Style.Padding.Right = Unit.Point(2D);
            styleRule3.Style.Padding.Top = Unit.Point(2D);
            styleRule3.Style.VerticalAlign = VerticalAlign.Middle;
            descendantSelector2.Selectors.AddRange(new ISelector[] { new TypeSelector(typeof(Table)), new StyleSelector(typeof(ReportItem), "Corporate.TableBody") });
            styleRule4.Selectors.AddRange(new ISelector[] { descendantSelector2 });
            styleRule4.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule4.Style.BorderStyle.Default = BorderType.Solid;
            styleRule4.Style.BorderWidth.Default = Unit.Point(0.5D);
            styleRule4.Style.Font.Name = "Tahoma";
            styleRule4.Style.Font.Size = Unit.Point(8D);
            styleRule4.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule4.Style.LineWidth = Unit.Point(0.5D);
            styleRule4.Style.Padding.Bottom = Unit.Point(2D);
            styleRule4.Style.Padding.Left = Unit.Point(2D);
            styleRule4.Style.Padding.Right = Unit.Point(2D);
            styleRule4.Style.Padding.Top = Unit.Point(2D);
            styleRule4.Style.VerticalAlign = VerticalAlign.Middle;
            styleRule5.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule5.Style.BorderWidth.Default = Unit.Point(0.5D);
            styleRule5.Style.Font.Name = "Tahoma";
            styleRule5.Style.Font.Size = Unit.Point(8D);
            styleRule5.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule5.Style.LineWidth = Unit.Point(0.5D);
            styleRule5.Style.Padding.Bottom = Unit.Point(2D);
            styleRule5.Style.Padding.Left = Unit.Point(2D);
            styleRule5.Style.Padding.Right = Unit.Point(2D);
            styleRule5.Style.Padding.Top = Unit.Point(2D);
            styleRule5.Style.VerticalAlign = VerticalAlign.Middle;
            StyleSheet.AddRange(new StyleRule[] { styleRule1, styleRule2, styleRule3, styleRule4, styleRule5 });
            UnitOfMeasure = UnitType.Mm;
            Width = Unit.Mm(175D);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
