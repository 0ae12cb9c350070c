/*
 * Defines an A4 Telerik report that lists VAT codes loaded through ReportManager.GetAllVatCodes.
 * It keeps only rows whose Aktiv value is among the selected trueFalseParameter values. That
 * parameter's choices come from ReportManager.GetTrueFalseData and default to all of them. The
 * rows appear in one table inside the group header, while the detail section is hidden.
 */
namespace ELNOVAN.UI.Cashbook.Reports
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    public class VatCodesBasicsReport : Telerik.Reporting.Report
    {
        private DetailSection detailSection1;
        private TextBox txtTitel;
        private PageHeaderSection pageHeaderSection1;
        private TextBox txtPageNumber;
        private PageFooterSection pageFooterSection1;
        internal TextBox txtMandantNr;
        private TextBox txtInfoFusszeile;
        private GroupHeaderSection groupHeaderSection;
        private GroupFooterSection groupFooterSection;
        /// <summary>
        /// Bound to ReportItem.DataObject, so it lists the rows of its enclosing group rather than
        /// querying again.
        /// </summary>
        private Telerik.Reporting.Table table1;
        private TextBox txtCode;
        private TextBox txtBezeichnung;
        private TextBox txtArt;
        private TextBox txtGültigAb;
        private TextBox txtGültigBis;
        private TextBox lblCode;
        private TextBox lblBezeichnung;
        private TextBox lblArt;
        private TextBox lblGültigAb;
        private TextBox lblGültigBis;
        private Telerik.Reporting.ObjectDataSource vatCodesDataSource;
        private TextBox txtGruppentitel;
        private TextBox lblAktiv;
        private TextBox txtSatz;
        private TextBox lblSatz;
        private CheckBox chkAktiv;
        public ObjectDataSource trueFalseDataSource;

        public VatCodesBasicsReport()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VatCodesBasicsReport));
            Telerik.Reporting.TableGroup tableGroup1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector1 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector2 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            this.lblCode = new Telerik.Reporting.TextBox();
            this.lblAktiv = new Telerik.Reporting.TextBox();
            this.lblBezeichnung = new Telerik.Reporting.TextBox();
            this.lblSatz = new Telerik.Reporting.TextBox();
            this.lblArt = new Telerik.Reporting.TextBox();
            this.lblGültigAb = new Telerik.Reporting.TextBox();
            this.lblGültigBis = new Telerik.Reporting.TextBox();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.txtGruppentitel = new Telerik.Reporting.TextBox();
            this.table1 = new Telerik.Reporting.Table();
            this.txtCode = new Telerik.Reporting.TextBox();
            this.txtBezeichnung = new Telerik.Reporting.TextBox();
            this.txtArt = new Telerik.Reporting.TextBox();
            this.txtGültigAb = new Telerik.Reporting.TextBox();
            this.txtGültigBis = new Telerik.Reporting.TextBox();
            this.chkAktiv = new Telerik.Reporting.CheckBox();
            this.txtSatz = new Telerik.Reporting.TextBox();
            this.trueFalseDataSource = new Telerik.Reporting.ObjectDataSource();
            this.detailSection1 = new Telerik.Reporting.DetailSection();
            this.vatCodesDataSource = new Telerik.Reporting.ObjectDataSource();
            this.txtTitel = new Telerik.Reporting.TextBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.txtMandantNr = new Telerik.Reporting.TextBox();
            this.txtPageNumber = new Telerik.Reporting.TextBox();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.txtInfoFusszeile = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblCode
            // 
            this.lblCode.CanShrink = false;
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5000001192092896), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842));
            this.lblCode.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblCode.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblCode.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblCode.Style.Visible = true;
            this.lblCode.StyleName = "Corporate.TableHeader";
            this.lblCode.TextWrap = false;
            resources.ApplyResources(this.lblCode, "lblCode");
            // 
            // lblAktiv
            // 
            this.lblAktiv.Name = "lblAktiv";
            this.lblAktiv.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842));
            this.lblAktiv.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblAktiv.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblAktiv.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblAktiv.StyleName = "Corporate.TableHeader";
            this.lblAktiv.TextWrap = false;
            resources.ApplyResources(this.lblAktiv, "lblAktiv");
            // 
            // lblBezeichnung
            // 
            this.lblBezeichnung.CanShrink = false;
            this.lblBezeichnung.Name = "lblBezeichnung";
            this.lblBezeichnung.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(74.00000762939453D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842));
            this.lblBezeichnung.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBezeichnung.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBezeichnung.Style.Visible = true;
            this.lblBezeichnung.StyleName = "Corporate.TableHeader";
            this.lblBezeichnung.TextWrap = false;
            resources.ApplyResources(this.lblBezeichnung, "lblBezeichnung");
            // 
            // lblSatz
            // 
            this.lblSatz.Name = "lblSatz";
            this.lblSatz.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15.000000953674316D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842));
            this.lblSatz.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblSatz.Style.BorderWidth.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblSatz.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblSatz.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.lblSatz.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblSatz.StyleName = "Corporate.TableHeader";
            resources.ApplyResources(this.lblSatz, "lblSatz");
            // 
            // lblArt
            // 
            this.lblArt.CanShrink = false;
            this.lblArt.Name = "lblArt";
            this.lblArt.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblArt.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblArt.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblArt.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblArt.Style.Visible = true;
            this.lblArt.StyleName = "Corporate.TableHeader";
            this.lblArt.TextWrap = false;
            resources.ApplyResources(this.lblArt, "lblArt");
            // 
            // lblGültigAb
            // 
            this.lblGültigAb.CanShrink = false;
            this.lblGültigAb.Name = "lblGültigAb";
            this.lblGültigAb.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(23D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842));
            this.lblGültigAb.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGültigAb.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGültigAb.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblGültigAb.Style.Visible = true;
            this.lblGültigAb.StyleName = "Corporate.TableHeader";
            this.lblGültigAb.TextWrap = false;
            resources.ApplyResources(this.lblGültigAb, "lblGültigAb");
            // 
            // lblGültigBis
            // 
            this.lblGültigBis.CanShrink = false;
            this.lblGültigBis.Name = "lblGültigBis";
            this.lblGültigBis.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(23.000001907348633D), Telerik.Reporting.Drawing.Unit.Mm(4.999999523162842));
            this.lblGültigBis.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGültigBis.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGültigBis.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblGültigBis.Style.Visible = true;
            this.lblGültigBis.StyleName = "Corporate.TableHeader";
            this.lblGültigBis.TextWrap = false;
            resources.ApplyResources(this.lblGültigBis, "lblGültigBis");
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
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.5000005960464478D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(10.000003814697266D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(74D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(15.000004768371582D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.5000005960464478D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(23D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(23D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D)));
            this.table1.Body.SetCellContent(0, 0, this.txtCode);
            this.table1.Body.SetCellContent(0, 2, this.txtBezeichnung);
            this.table1.Body.SetCellContent(0, 4, this.txtArt);
            this.table1.Body.SetCellContent(0, 5, this.txtGültigAb);
            this.table1.Body.SetCellContent(0, 6, this.txtGültigBis);
            this.table1.Body.SetCellContent(0, 1, this.chkAktiv);
            this.table1.Body.SetCellContent(0, 3, this.txtSatz);
            tableGroup1.Name = "group1";
            tableGroup1.ReportItem = this.lblCode;
            tableGroup2.Name = "group6";
            tableGroup2.ReportItem = this.lblAktiv;
            tableGroup3.Name = "group2";
            tableGroup3.ReportItem = this.lblBezeichnung;
            tableGroup4.Name = "group9";
            tableGroup4.ReportItem = this.lblSatz;
            tableGroup5.Name = "group3";
            tableGroup5.ReportItem = this.lblArt;
            tableGroup6.Name = "group4";
            tableGroup6.ReportItem = this.lblGültigAb;
            tableGroup7.Name = "group5";
            tableGroup7.ReportItem = this.lblGültigBis;
            this.table1.ColumnGroups.Add(tableGroup1);
            this.table1.ColumnGroups.Add(tableGroup2);
            this.table1.ColumnGroups.Add(tableGroup3);
            this.table1.ColumnGroups.Add(tableGroup4);
            this.table1.ColumnGroups.Add(tableGroup5);
            this.table1.ColumnGroups.Add(tableGroup6);
            this.table1.ColumnGroups.Add(tableGroup7);
            this.table1.ColumnHeadersPrintOnEveryPage = true;
            this.table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtCode,
            this.chkAktiv,
            this.txtBezeichnung,
            this.txtSatz,
            this.txtArt,
            this.txtGültigAb,
            this.txtGültigBis,
            this.lblCode,
            this.lblAktiv,
            this.lblBezeichnung,
            this.lblSatz,
            this.lblArt,
            this.lblGültigAb,
            this.lblGültigBis});
            this.table1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.5002001523971558D));
            this.table1.Name = "table1";
            tableGroup8.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup8.Name = "Detail";
            this.table1.RowGroups.Add(tableGroup8);
            this.table1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(17.500001907348633D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.table1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.StyleName = "Corporate.TableNormal";
            // 
            // txtCode
            // 
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5000001192092896D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtCode.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtCode.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.txtCode.StyleName = "Corporate.TableBody";
            this.txtCode.TextWrap = false;
            resources.ApplyResources(this.txtCode, "txtCode");
            // 
            // txtBezeichnung
            // 
            this.txtBezeichnung.Name = "txtBezeichnung";
            this.txtBezeichnung.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(74.00000762939453D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.txtBezeichnung.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBezeichnung.StyleName = "Corporate.TableBody";
            this.txtBezeichnung.TextWrap = false;
            resources.ApplyResources(this.txtBezeichnung, "txtBezeichnung");
            // 
            // txtArt
            // 
            this.txtArt.Format = "";
            this.txtArt.Name = "txtArt";
            this.txtArt.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtArt.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtArt.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.txtArt.StyleName = "Corporate.TableBody";
            this.txtArt.TextWrap = false;
            resources.ApplyResources(this.txtArt, "txtArt");
            // 
            // txtGültigAb
            // 
            this.txtGültigAb.Format = "{0:d}";
            this.txtGültigAb.Name = "txtGültigAb";
            this.txtGültigAb.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(23D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.txtGültigAb.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtGültigAb.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.txtGültigAb.StyleName = "Corporate.TableBody";
            this.txtGültigAb.TextWrap = false;
            resources.ApplyResources(this.txtGültigAb, "txtGültigAb");
            // 
            // txtGültigBis
            // 
            this.txtGültigBis.Format = "{0:d}";
            this.txtGültigBis.Name = "txtGültigBis";
            this.txtGültigBis.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(23.000001907348633D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.txtGültigBis.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtGültigBis.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.txtGültigBis.StyleName = "Corporate.TableBody";
            this.txtGültigBis.TextWrap = false;
            resources.ApplyResources(this.txtGültigBis, "txtGültigBis");
            // 
            // chkAktiv
            // 
            this.chkAktiv.Name = "chkAktiv";
            this.chkAktiv.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.chkAktiv.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.chkAktiv.Style.Font.Name = "Tahoma";
            this.chkAktiv.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.chkAktiv.StyleName = "Corporate.TableBody";
            this.chkAktiv.TextWrap = false;
            this.chkAktiv.Value = "= Fields.Aktiv";
            // 
            // txtSatz
            // 
            this.txtSatz.Name = "txtSatz";
            this.txtSatz.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15.000000953674316D), Telerik.Reporting.Drawing.Unit.Mm(5.000000476837158D));
            this.txtSatz.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtSatz.Style.BorderWidth.Right = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.txtSatz.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.txtSatz.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtSatz.StyleName = "Corporate.TableBody";
            resources.ApplyResources(this.txtSatz, "txtSatz");
            // 
            // trueFalseDataSource
            // 
            this.trueFalseDataSource.DataMember = "GetTrueFalseData";
            this.trueFalseDataSource.DataSource = typeof(ReportManager);
            this.trueFalseDataSource.Name = "trueFalseDataSource";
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
            // vatCodesDataSource
            // 
            this.vatCodesDataSource.DataMember = "GetAllVatCodes";
            this.vatCodesDataSource.DataSource = typeof(ReportManager);
            this.vatCodesDataSource.Name = "vatCodesDataSource";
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
            this.txtTitel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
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
            this.txtMandantNr.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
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
            // VatCodesBasicsReport
            // 
            this.Culture = new CultureInfo("");
            this.DataSource = this.vatCodesDataSource;
            this.Filters.Add(new Telerik.Reporting.Filter("= Fields.Aktiv", Telerik.Reporting.FilterOperator.In, "= Parameters.trueFalseParameter.Value"));
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Name = "groupVatCodes";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.detailSection1,
            this.pageHeaderSection1,
            this.pageFooterSection1});
            this.Name = "VatCodesBasicsReport";
            this.PageSettings.BorderColor.Default = System.Drawing.Color.LightGray;
            this.PageSettings.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(13D), Telerik.Reporting.Drawing.Unit.Mm(14D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.AvailableValues.DisplayMember = "= Parameters.mandantNumber.Value";
            reportParameter1.Name = "mandantNumber";
            reportParameter2.AutoRefresh = true;
            reportParameter2.AvailableValues.DataSource = this.trueFalseDataSource;
            reportParameter2.AvailableValues.DisplayMember = "= Fields.TrueFalse";
            reportParameter2.AvailableValues.ValueMember = "= Fields.Aktiv";
            reportParameter2.MultiValue = true;
            reportParameter2.Name = "trueFalseParameter";
            resources.ApplyResources(reportParameter2, "reportParameter2");
            reportParameter2.Value = "= AllValues(Fields.Aktiv)";
            reportParameter2.Visible = true;
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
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
            this.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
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
            styleRule1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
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
            styleRule2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            descendantSelector1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.ReportItem), "Corporate.TableHeader")});
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            descendantSelector1});
            styleRule4.Style.BackgroundColor = System.Drawing.Color.Gainsboro;
            styleRule4.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule4.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule4.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            styleRule4.Style.Color = System.Drawing.Color.Black;
            styleRule4.Style.Font.Name = "Tahoma";
            styleRule4.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            styleRule4.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule4.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule4.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            descendantSelector2.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.ReportItem), "Corporate.TableBody")});
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            descendantSelector2});
            styleRule3.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            styleRule3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            styleRule3.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule3.Style.Font.Name = "Tahoma";
            styleRule3.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            styleRule3.Style.LineColor = System.Drawing.Color.LightGray;
            styleRule3.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            styleRule3.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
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
            styleRule5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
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
