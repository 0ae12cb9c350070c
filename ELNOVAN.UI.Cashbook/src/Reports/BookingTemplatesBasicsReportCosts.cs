/*
 * Lays out a Telerik A4 report of booking templates fetched through
 * ReportManager.GetBookingTemplates and grouped by Fields.Buchung.Konto. Each group header holds a
 * hidden title and a table with columns for booking text, contra account, debit and credit
 * amounts, and cost account. The page header shows the title and mandant number, and the footer
 * shows an info line and the page number. Label and cell texts come from resources.
 */
namespace ELNOVAN.UI.Cashbook.Reports
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Drawing.Printing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Reportklasse für Vorlagen-Stammdaten-Protokoll für Kostenvorlagen.
    /// </summary>
    public class BookingTemplatesBasicsReportCosts : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detailSection1;
        private Telerik.Reporting.TextBox txtTitel;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox txtPageNumber;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        /// <summary>
        /// Declared internal rather than private, so other code in the assembly can reach this
        /// header box.
        /// </summary>
        internal Telerik.Reporting.TextBox txtMandantNr;
        private Telerik.Reporting.TextBox txtInfoFusszeile;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        /// <summary>
        /// Binds to ReportItem.DataObject, so each table lists only the current group's rows. The
        /// detail section is hidden, so rows appear only here.
        /// </summary>
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox txtBuchungstext;
        private Telerik.Reporting.TextBox txtGegenkonto;
        private Telerik.Reporting.TextBox txtSoll;
        private Telerik.Reporting.TextBox txtHaben;
        private Telerik.Reporting.TextBox lblBuchungstext2;
        private Telerik.Reporting.TextBox lblBuchungstext1;
        private Telerik.Reporting.TextBox lblGegenkonto2;
        private Telerik.Reporting.TextBox lblGegenkonto1;
        private Telerik.Reporting.TextBox lblSoll;
        private Telerik.Reporting.TextBox lblHaben;
        private Telerik.Reporting.TextBox lblBetrag;
        /// <summary>
        /// The report sorts rows by Fields.ID. Within each group they are sorted by
        /// Fields.Buchung.Buchungstext.
        /// </summary>
        private Telerik.Reporting.ObjectDataSource accountEntriesDataSource;
        private Telerik.Reporting.TextBox lblKostenkonto1;
        private Telerik.Reporting.TextBox lblKostenkonto2;
        private Telerik.Reporting.TextBox txtKostenkonto;
        private Telerik.Reporting.TextBox txtGruppentitel;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public BookingTemplatesBasicsReportCosts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The report's invariant culture makes the N2 amount cells format 1234.5 as "1,234.50".
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookingTemplatesBasicsReportCosts));
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector1 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector2 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            this.lblBuchungstext2 = new Telerik.Reporting.TextBox();
            this.lblBuchungstext1 = new Telerik.Reporting.TextBox();
            this.lblGegenkonto2 = new Telerik.Reporting.TextBox();
            this.lblGegenkonto1 = new Telerik.Reporting.TextBox();
            this.lblSoll = new Telerik.Reporting.TextBox();
            this.lblHaben = new Telerik.Reporting.TextBox();
            this.lblBetrag = new Telerik.Reporting.TextBox();
            this.lblKostenkonto2 = new Telerik.Reporting.TextBox();
            this.lblKostenkonto1 = new Telerik.Reporting.TextBox();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.txtGruppentitel = new Telerik.Reporting.TextBox();
            this.table1 = new Telerik.Reporting.Table();
            this.txtBuchungstext = new Telerik.Reporting.TextBox();
            this.txtGegenkonto = new Telerik.Reporting.TextBox();
            this.txtSoll = new Telerik.Reporting.TextBox();
            this.txtHaben = new Telerik.Reporting.TextBox();
            this.txtKostenkonto = new Telerik.Reporting.TextBox();
            this.detailSection1 = new Telerik.Reporting.DetailSection();
            this.txtTitel = new Telerik.Reporting.TextBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.txtMandantNr = new Telerik.Reporting.TextBox();
            this.txtPageNumber = new Telerik.Reporting.TextBox();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.txtInfoFusszeile = new Telerik.Reporting.TextBox();
            this.accountEntriesDataSource = new Telerik.Reporting.ObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblBuchungstext2
            // 
            this.lblBuchungstext2.CanShrink = false;
            this.lblBuchungstext2.Name = "lblBuchungstext2";
            this.lblBuchungstext2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(78.99999237060547D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842D));
            this.lblBuchungstext2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBuchungstext2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBuchungstext2.Style.Visible = true;
            this.lblBuchungstext2.StyleName = "Corporate.TableHeader";
            this.lblBuchungstext2.TextWrap = false;
            resources.ApplyResources(this.lblBuchungstext2, "lblBuchungstext2");
            // 
            // lblBuchungstext1
            // 
            this.lblBuchungstext1.CanShrink = false;
            this.lblBuchungstext1.Name = "lblBuchungstext1";
            this.lblBuchungstext1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(78.99999237060547D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842D));
            this.lblBuchungstext1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBuchungstext1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBuchungstext1.Style.Visible = true;
            this.lblBuchungstext1.StyleName = "Corporate.TableHeader";
            this.lblBuchungstext1.TextWrap = false;
            // 
            // lblGegenkonto2
            // 
            this.lblGegenkonto2.CanShrink = false;
            this.lblGegenkonto2.Name = "lblGegenkonto2";
            this.lblGegenkonto2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.000000238418579D), Telerik.Reporting.Drawing.Unit.Mm(4.999999046325684D));
            this.lblGegenkonto2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGegenkonto2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGegenkonto2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblGegenkonto2.Style.Visible = true;
            this.lblGegenkonto2.StyleName = "Corporate.TableHeader";
            this.lblGegenkonto2.TextWrap = false;
            resources.ApplyResources(this.lblGegenkonto2, "lblGegenkonto2");
            // 
            // lblGegenkonto1
            // 
            this.lblGegenkonto1.CanShrink = false;
            this.lblGegenkonto1.Name = "lblGegenkonto1";
            this.lblGegenkonto1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.000000238418579D), Telerik.Reporting.Drawing.Unit.Mm(4.999999046325684D));
            this.lblGegenkonto1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGegenkonto1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGegenkonto1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblGegenkonto1.Style.Visible = true;
            this.lblGegenkonto1.StyleName = "Corporate.TableHeader";
            this.lblGegenkonto1.TextWrap = false;
            // 
            // lblSoll
            // 
            this.lblSoll.CanShrink = false;
            this.lblSoll.Name = "lblSoll";
            this.lblSoll.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblSoll.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblSoll.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblSoll.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblSoll.Style.Visible = true;
            this.lblSoll.StyleName = "Corporate.TableHeader";
            this.lblSoll.TextWrap = false;
            resources.ApplyResources(this.lblSoll, "lblSoll");
            // 
            // lblHaben
            // 
            this.lblHaben.CanShrink = false;
            this.lblHaben.Name = "lblHaben";
            this.lblHaben.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblHaben.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblHaben.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblHaben.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblHaben.Style.Visible = true;
            this.lblHaben.StyleName = "Corporate.TableHeader";
            this.lblHaben.TextWrap = false;
            resources.ApplyResources(this.lblHaben, "lblHaben");
            // 
            // lblBetrag
            // 
            this.lblBetrag.CanShrink = false;
            this.lblBetrag.Name = "lblBetrag";
            this.lblBetrag.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.999997854232788D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblBetrag.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBetrag.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBetrag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblBetrag.Style.Visible = true;
            this.lblBetrag.StyleName = "Corporate.TableHeader";
            this.lblBetrag.TextWrap = false;
            resources.ApplyResources(this.lblBetrag, "lblBetrag");
            // 
            // lblKostenkonto2
            // 
            this.lblKostenkonto2.KeepTogether = true;
            this.lblKostenkonto2.Name = "lblKostenkonto2";
            this.lblKostenkonto2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25.999998092651367D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842D));
            this.lblKostenkonto2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblKostenkonto2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblKostenkonto2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblKostenkonto2.StyleName = "Corporate.TableHeader";
            this.lblKostenkonto2.TextWrap = false;
            resources.ApplyResources(this.lblKostenkonto2, "lblKostenkonto2");
            // 
            // lblKostenkonto1
            // 
            this.lblKostenkonto1.Name = "lblKostenkonto1";
            this.lblKostenkonto1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25.999998092651367D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842D));
            this.lblKostenkonto1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblKostenkonto1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblKostenkonto1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblKostenkonto1.StyleName = "Corporate.TableHeader";
            this.lblKostenkonto1.TextWrap = false;
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Cm(0.29999980330467224D);
            this.groupFooterSection.Name = "groupFooterSection";
            this.groupFooterSection.Style.Visible = false;
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Cm(2.0002002716064453D);
            this.groupHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtGruppentitel,
            this.table1});
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.PageBreak = Telerik.Reporting.PageBreak.None;
            // 
            // txtGruppentitel
            // 
            this.txtGruppentitel.CanShrink = false;
            this.txtGruppentitel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.txtGruppentitel.Multiline = true;
            this.txtGruppentitel.Name = "txtGruppentitel";
            this.txtGruppentitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(175D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtGruppentitel.Style.Font.Bold = true;
            this.txtGruppentitel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtGruppentitel.Style.Visible = false;
            resources.ApplyResources(this.txtGruppentitel, "txtGruppentitel");
            // 
            // table1
            // 
            this.table1.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "=ReportItem.DataObject"));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(79D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(3.000000238418579D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.9999992847442627D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.9999992847442627D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(25.999998092651367D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(5D)));
            this.table1.Body.SetCellContent(0, 0, this.txtBuchungstext);
            this.table1.Body.SetCellContent(0, 1, this.txtGegenkonto);
            this.table1.Body.SetCellContent(0, 2, this.txtSoll);
            this.table1.Body.SetCellContent(0, 3, this.txtHaben);
            this.table1.Body.SetCellContent(0, 4, this.txtKostenkonto);
            tableGroup2.Name = "group2";
            tableGroup2.ReportItem = this.lblBuchungstext2;
            tableGroup1.ChildGroups.Add(tableGroup2);
            tableGroup1.ReportItem = this.lblBuchungstext1;
            tableGroup4.Name = "group3";
            tableGroup4.ReportItem = this.lblGegenkonto2;
            tableGroup3.ChildGroups.Add(tableGroup4);
            tableGroup3.ReportItem = this.lblGegenkonto1;
            tableGroup6.Name = "group4";
            tableGroup6.ReportItem = this.lblSoll;
            tableGroup7.Name = "group5";
            tableGroup7.ReportItem = this.lblHaben;
            tableGroup5.ChildGroups.Add(tableGroup6);
            tableGroup5.ChildGroups.Add(tableGroup7);
            tableGroup5.ReportItem = this.lblBetrag;
            tableGroup10.Name = "group12";
            tableGroup9.ChildGroups.Add(tableGroup10);
            tableGroup9.Name = "group11";
            tableGroup9.ReportItem = this.lblKostenkonto2;
            tableGroup8.ChildGroups.Add(tableGroup9);
            tableGroup8.Name = "group10";
            tableGroup8.ReportItem = this.lblKostenkonto1;
            this.table1.ColumnGroups.Add(tableGroup1);
            this.table1.ColumnGroups.Add(tableGroup3);
            this.table1.ColumnGroups.Add(tableGroup5);
            this.table1.ColumnGroups.Add(tableGroup8);
            this.table1.ColumnHeadersPrintOnEveryPage = true;
            this.table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtBuchungstext,
            this.txtGegenkonto,
            this.txtSoll,
            this.txtHaben,
            this.txtKostenkonto,
            this.lblBuchungstext1,
            this.lblBuchungstext2,
            this.lblGegenkonto1,
            this.lblGegenkonto2,
            this.lblBetrag,
            this.lblSoll,
            this.lblHaben,
            this.lblKostenkonto1,
            this.lblKostenkonto2});
            this.table1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.5002001523971558D));
            this.table1.Name = "table1";
            tableGroup11.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup11.Name = "Detail";
            this.table1.RowGroups.Add(tableGroup11);
            this.table1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(17.499998092651367D), Telerik.Reporting.Drawing.Unit.Cm(1.5D));
            this.table1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.StyleName = "Corporate.TableNormal";
            // 
            // txtBuchungstext
            // 
            this.txtBuchungstext.Name = "txtBuchungstext";
            this.txtBuchungstext.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(78.99999237060547D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.txtBuchungstext.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBuchungstext.StyleName = "Corporate.TableBody";
            this.txtBuchungstext.TextWrap = false;
            resources.ApplyResources(this.txtBuchungstext, "txtBuchungstext");
            // 
            // txtGegenkonto
            // 
            this.txtGegenkonto.Format = "";
            this.txtGegenkonto.Name = "txtGegenkonto";
            this.txtGegenkonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3.000000238418579D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtGegenkonto.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtGegenkonto.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.txtGegenkonto.StyleName = "Corporate.TableBody";
            this.txtGegenkonto.TextWrap = false;
            resources.ApplyResources(this.txtGegenkonto, "txtGegenkonto");
            // 
            // txtSoll
            // 
            this.txtSoll.Format = "{0:N2}";
            this.txtSoll.Name = "txtSoll";
            this.txtSoll.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtSoll.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtSoll.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtSoll.StyleName = "Corporate.TableBody";
            this.txtSoll.TextWrap = false;
            resources.ApplyResources(this.txtSoll, "txtSoll");
            // 
            // txtHaben
            // 
            this.txtHaben.Format = "{0:N2}";
            this.txtHaben.Name = "txtHaben";
            this.txtHaben.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtHaben.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtHaben.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtHaben.StyleName = "Corporate.TableBody";
            this.txtHaben.TextWrap = false;
            resources.ApplyResources(this.txtHaben, "txtHaben");
            // 
            // txtKostenkonto
            // 
            this.txtKostenkonto.Name = "txtKostenkonto";
            this.txtKostenkonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(25.999998092651367D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.txtKostenkonto.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtKostenkonto.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.txtKostenkonto.StyleName = "Corporate.TableBody";
            this.txtKostenkonto.TextWrap = false;
            resources.ApplyResources(this.txtKostenkonto, "txtKostenkonto");
            // 
            // detailSection1
            // 
            this.detailSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.2997997999191284D);
            this.detailSection1.Name = "detailSection1";
            this.detailSection1.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.detailSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.detailSection1.Style.Font.Name = "Tahoma";
            this.detailSection1.Style.LineColor = System.Drawing.Color.LightGray;
            this.detailSection1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.detailSection1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.detailSection1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.detailSection1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.detailSection1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.detailSection1.Style.Visible = false;
            // 
            // txtTitel
            // 
            this.txtTitel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.txtTitel.Name = "txtTitel";
            this.txtTitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(145D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.txtTitel.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.txtTitel.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtTitel.Style.Color = System.Drawing.Color.Black;
            this.txtTitel.Style.Font.Bold = true;
            this.txtTitel.Style.Font.Name = "Tahoma";
            this.txtTitel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtTitel.Style.LineColor = System.Drawing.Color.LightGray;
            this.txtTitel.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.txtTitel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtTitel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.txtTitel.TextWrap = false;
            resources.ApplyResources(this.txtTitel, "txtTitel");
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Mm(12D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtTitel,
            this.txtMandantNr});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.pageHeaderSection1.Style.BorderColor.Default = System.Drawing.Color.Black;
            this.pageHeaderSection1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.pageHeaderSection1.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.pageHeaderSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageHeaderSection1.Style.Font.Bold = true;
            this.pageHeaderSection1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.pageHeaderSection1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageHeaderSection1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.pageHeaderSection1.StyleName = "PageHeader";
            // 
            // txtMandantNr
            // 
            this.txtMandantNr.Format = "{0:N0}";
            this.txtMandantNr.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.txtMandantNr.Name = "txtMandantNr";
            this.txtMandantNr.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(1.0000001192092896D));
            this.txtMandantNr.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.txtMandantNr.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtMandantNr.Style.Font.Bold = true;
            this.txtMandantNr.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtMandantNr.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtMandantNr.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtMandantNr.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.txtMandantNr.TextWrap = false;
            resources.ApplyResources(this.txtMandantNr, "txtMandantNr");
            // 
            // txtPageNumber
            // 
            this.txtPageNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10D), Telerik.Reporting.Drawing.Unit.Mm(2D));
            this.txtPageNumber.Name = "txtPageNumber";
            this.txtPageNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(75D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtPageNumber.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtPageNumber.Style.Font.Name = "Tahoma";
            this.txtPageNumber.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.txtPageNumber.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtPageNumber.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtPageNumber.TextWrap = false;
            resources.ApplyResources(this.txtPageNumber, "txtPageNumber");
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.699999988079071D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtPageNumber,
            this.txtInfoFusszeile});
            this.pageFooterSection1.Name = "pageFooterSection1";
            this.pageFooterSection1.Style.BorderColor.Default = System.Drawing.Color.Black;
            this.pageFooterSection1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.pageFooterSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageFooterSection1.Style.BorderWidth.Top = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.pageFooterSection1.Style.LineColor = System.Drawing.Color.LightGray;
            this.pageFooterSection1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageFooterSection1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageFooterSection1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageFooterSection1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.pageFooterSection1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            // 
            // txtInfoFusszeile
            // 
            this.txtInfoFusszeile.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Mm(2D));
            this.txtInfoFusszeile.Name = "txtInfoFusszeile";
            this.txtInfoFusszeile.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtInfoFusszeile.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtInfoFusszeile.Style.Font.Name = "Tahoma";
            this.txtInfoFusszeile.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtInfoFusszeile.TextWrap = false;
            resources.ApplyResources(this.txtInfoFusszeile, "txtInfoFusszeile");
            // 
            // accountEntriesDataSource
            // 
            this.accountEntriesDataSource.DataMember = "GetBookingTemplates";
            this.accountEntriesDataSource.DataSource = typeof(ReportManager);
            this.accountEntriesDataSource.Name = "accountEntriesDataSource";
            // 
            // BookingTemplatesBasicsReportCosts
            // 
            this.Culture = new System.Globalization.CultureInfo("");
            this.DataSource = this.accountEntriesDataSource;
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Buchung.Konto"));
            group1.Name = "groupAccounts";
            group1.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Buchung.Buchungstext", Telerik.Reporting.SortDirection.Asc));
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.detailSection1,
            this.pageHeaderSection1,
            this.pageFooterSection1});
            this.Name = "BookingTemplatesBasicsReportCosts";
            this.PageSettings.BorderColor.Default = System.Drawing.Color.LightGray;
            this.PageSettings.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(13D), Telerik.Reporting.Drawing.Unit.Mm(14D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "mandantNumber";
            resources.ApplyResources(reportParameter1, "reportParameter1");
            this.ReportParameters.Add(reportParameter1);
            this.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.ID", Telerik.Reporting.SortDirection.Asc));
            this.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.Style.Font.Name = "Tahoma";
            this.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Style.LineColor = System.Drawing.Color.LightGray;
            this.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule1.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.Table), "Corporate.TableNormal")});
            styleRule2.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule2.Style.Color = System.Drawing.Color.Black;
            styleRule2.Style.Font.Name = "Tahoma";
            styleRule2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            styleRule2.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule2.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            descendantSelector1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.ReportItem), "Corporate.TableHeader")});
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            descendantSelector1});
            styleRule3.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            styleRule3.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule3.Style.Color = System.Drawing.Color.Black;
            styleRule3.Style.Font.Name = "Tahoma";
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            styleRule3.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule3.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule3.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            descendantSelector2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.ReportItem), "Corporate.TableBody")});
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            descendantSelector2});
            styleRule4.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule4.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule4.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule4.Style.Font.Name = "Tahoma";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            styleRule4.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule4.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule4.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            styleRule5.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule5.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule5.Style.Font.Name = "Tahoma";
            styleRule5.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            styleRule5.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule5.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule5.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule5.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule5.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule5.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1,
            styleRule2,
            styleRule3,
            styleRule4,
            styleRule5});
            this.UnitOfMeasure = Telerik.Reporting.Drawing.UnitType.Mm;
            this.Width = Telerik.Reporting.Drawing.Unit.Mm(175D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
