/*
 * Builds a Telerik report over the journal entries returned by
 * ReportManager.GetJournalDataForVatReport. Report filters keep only entries that have a nonzero
 * tax code, a code and booking month among the chosen vatParameter and monthParameter values, and
 * a Soll or Haben amount. Both parameter lists are filled from ReportManager and select every
 * value by default. Entries are grouped and sorted by tax code, then sorted by booking date and
 * ID. Each group header holds a table of that group's rows, and its footer lays out total and
 * balance lines.
 */
namespace ELNOVAN.UI.Cashbook.Reports
{
    using System.Globalization;
    using SC = System.ComponentModel;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Only the constructor runs InitializeComponent, so items, filters, groups and parameters
    /// exist once an instance is built.
    /// </summary>
    public class VatJournalReportCosts : Telerik.Reporting.Report
    {
        /// <summary>
        /// Supplies monthParameter's choices through GetMonthData and gets no parameters here.
        /// </summary>
        public ObjectDataSource monthDataSource;
        /// <summary>
        /// Set as the report's own DataSource, so every filter and grouping runs over its rows.
        /// </summary>
        internal ObjectDataSource accountEntriesDataSource;

        public VatJournalReportCosts()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for telerik Reporting designer support -
        /// do not modify the following code.
        /// </summary>
        private void InitializeComponent()
        {
            SC.ComponentResourceManager resources = new SC.ComponentResourceManager(typeof(VatJournalReportCosts));
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup11 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup12 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup13 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup14 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup15 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup16 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup17 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup18 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup19 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup20 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup21 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Grouping grouping1 = new Telerik.Reporting.Grouping(null);
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter4 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector6 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector7 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule5 = new Telerik.Reporting.Drawing.StyleRule();
            this.lblBelegdatum = new Telerik.Reporting.TextBox();
            this.lblBelegnummer = new Telerik.Reporting.TextBox();
            this.lblBelegdatumTitel = new Telerik.Reporting.TextBox();
            this.lblBuchungstext2 = new Telerik.Reporting.TextBox();
            this.lblBuchungstext1 = new Telerik.Reporting.TextBox();
            this.lblGegenkonto2 = new Telerik.Reporting.TextBox();
            this.lblGegenkonto1 = new Telerik.Reporting.TextBox();
            this.lblSoll = new Telerik.Reporting.TextBox();
            this.lblHaben = new Telerik.Reporting.TextBox();
            this.lblBetrag = new Telerik.Reporting.TextBox();
            this.textBox2 = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.lblKostenkonto2 = new Telerik.Reporting.TextBox();
            this.lblKostenkonto1 = new Telerik.Reporting.TextBox();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.txtSollTotal = new Telerik.Reporting.TextBox();
            this.txtHabenTotal = new Telerik.Reporting.TextBox();
            this.lblTotal = new Telerik.Reporting.TextBox();
            this.lblSaldo = new Telerik.Reporting.TextBox();
            this.txtHabenSaldo = new Telerik.Reporting.TextBox();
            this.txtSollSaldo = new Telerik.Reporting.TextBox();
            this.lblSpace1 = new Telerik.Reporting.TextBox();
            this.lblSpace2 = new Telerik.Reporting.TextBox();
            this.textBox3 = new Telerik.Reporting.TextBox();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.txtGruppentitel = new Telerik.Reporting.TextBox();
            this.table1 = new Telerik.Reporting.Table();
            this.txtBelegdatum = new Telerik.Reporting.TextBox();
            this.txtBelegnummer = new Telerik.Reporting.TextBox();
            this.txtBuchungstext = new Telerik.Reporting.TextBox();
            this.txtGegenkonto = new Telerik.Reporting.TextBox();
            this.txtSoll = new Telerik.Reporting.TextBox();
            this.txtHaben = new Telerik.Reporting.TextBox();
            this.txtKostenkonto = new Telerik.Reporting.TextBox();
            this.txtSteuerBetrag = new Telerik.Reporting.TextBox();
            this.vatDataSource = new Telerik.Reporting.ObjectDataSource();
            this.monthDataSource = new Telerik.Reporting.ObjectDataSource();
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
            // lblBelegdatum
            // 
            this.lblBelegdatum.Format = "";
            this.lblBelegdatum.Name = "lblBelegdatum";
            this.lblBelegdatum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblBelegdatum.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBelegdatum.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBelegdatum.StyleName = "Corporate.TableHeader";
            this.lblBelegdatum.TextWrap = false;
            resources.ApplyResources(this.lblBelegdatum, "lblBelegdatum");
            // 
            // lblBelegnummer
            // 
            this.lblBelegnummer.Name = "lblBelegnummer";
            this.lblBelegnummer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblBelegnummer.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBelegnummer.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBelegnummer.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblBelegnummer.StyleName = "Corporate.TableHeader";
            this.lblBelegnummer.TextWrap = false;
            resources.ApplyResources(this.lblBelegnummer, "lblBelegnummer");
            // 
            // lblBelegdatumTitel
            // 
            this.lblBelegdatumTitel.Format = "";
            this.lblBelegdatumTitel.Name = "lblBelegdatumTitel";
            this.lblBelegdatumTitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.7), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblBelegdatumTitel.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBelegdatumTitel.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBelegdatumTitel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblBelegdatumTitel.StyleName = "Corporate.TableHeader";
            this.lblBelegdatumTitel.TextWrap = false;
            resources.ApplyResources(this.lblBelegdatumTitel, "lblBelegdatumTitel");
            // 
            // lblBuchungstext2
            // 
            this.lblBuchungstext2.Name = "lblBuchungstext2";
            this.lblBuchungstext2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(59), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblBuchungstext2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBuchungstext2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBuchungstext2.StyleName = "Corporate.TableHeader";
            this.lblBuchungstext2.TextWrap = false;
            resources.ApplyResources(this.lblBuchungstext2, "lblBuchungstext2");
            // 
            // lblBuchungstext1
            // 
            this.lblBuchungstext1.Name = "lblBuchungstext1";
            this.lblBuchungstext1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(59), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblBuchungstext1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBuchungstext1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBuchungstext1.StyleName = "Corporate.TableHeader";
            this.lblBuchungstext1.TextWrap = false;
            // 
            // lblGegenkonto2
            // 
            this.lblGegenkonto2.Name = "lblGegenkonto2";
            this.lblGegenkonto2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblGegenkonto2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblGegenkonto2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblGegenkonto2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblGegenkonto2.StyleName = "Corporate.TableHeader";
            this.lblGegenkonto2.TextWrap = false;
            resources.ApplyResources(this.lblGegenkonto2, "lblGegenkonto2");
            // 
            // lblGegenkonto1
            // 
            this.lblGegenkonto1.Name = "lblGegenkonto1";
            this.lblGegenkonto1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblGegenkonto1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblGegenkonto1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblGegenkonto1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblGegenkonto1.StyleName = "Corporate.TableHeader";
            this.lblGegenkonto1.TextWrap = false;
            resources.ApplyResources(this.lblGegenkonto1, "lblGegenkonto1");
            // 
            // lblSoll
            // 
            this.lblSoll.Name = "lblSoll";
            this.lblSoll.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblSoll.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblSoll.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblSoll.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblSoll.StyleName = "Corporate.TableHeader";
            this.lblSoll.TextWrap = false;
            resources.ApplyResources(this.lblSoll, "lblSoll");
            // 
            // lblHaben
            // 
            this.lblHaben.Name = "lblHaben";
            this.lblHaben.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblHaben.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblHaben.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblHaben.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblHaben.StyleName = "Corporate.TableHeader";
            this.lblHaben.TextWrap = false;
            resources.ApplyResources(this.lblHaben, "lblHaben");
            // 
            // lblBetrag
            // 
            this.lblBetrag.Name = "lblBetrag";
            this.lblBetrag.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblBetrag.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBetrag.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblBetrag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblBetrag.StyleName = "Corporate.TableHeader";
            this.lblBetrag.TextWrap = false;
            resources.ApplyResources(this.lblBetrag, "lblBetrag");
            // 
            // textBox2
            // 
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(19), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.textBox2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.textBox2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.textBox2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBox2.StyleName = "Corporate.TableHeader";
            resources.ApplyResources(this.textBox2, "textBox2");
            // 
            // textBox1
            // 
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(19), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.textBox1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.textBox1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.textBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBox1.StyleName = "Corporate.TableHeader";
            resources.ApplyResources(this.textBox1, "textBox1");
            // 
            // lblKostenkonto2
            // 
            this.lblKostenkonto2.Name = "lblKostenkonto2";
            this.lblKostenkonto2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblKostenkonto2.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblKostenkonto2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblKostenkonto2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblKostenkonto2.StyleName = "Corporate.TableHeader";
            this.lblKostenkonto2.TextWrap = false;
            resources.ApplyResources(this.lblKostenkonto2, "lblKostenkonto2");
            // 
            // lblKostenkonto1
            // 
            this.lblKostenkonto1.Name = "lblKostenkonto1";
            this.lblKostenkonto1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblKostenkonto1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblKostenkonto1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0);
            this.lblKostenkonto1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblKostenkonto1.StyleName = "Corporate.TableHeader";
            this.lblKostenkonto1.TextWrap = false;
            resources.ApplyResources(this.lblKostenkonto1, "lblKostenkonto1");
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Cm(1.2);
            this.groupFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtSollTotal,
            this.txtHabenTotal,
            this.lblTotal,
            this.lblSaldo,
            this.txtHabenSaldo,
            this.txtSollSaldo,
            this.lblSpace1,
            this.lblSpace2,
            this.textBox3});
            this.groupFooterSection.Name = "groupFooterSection";
            this.groupFooterSection.Style.Visible = true;
            // 
            // txtSollTotal
            // 
            this.txtSollTotal.Format = "{0:N2}";
            this.txtSollTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(101), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.txtSollTotal.Name = "txtSollTotal";
            this.txtSollTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtSollTotal.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtSollTotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.txtSollTotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtSollTotal.StyleName = "Corporate.TableBody";
            this.txtSollTotal.TextWrap = false;
            resources.ApplyResources(this.txtSollTotal, "txtSollTotal");
            // 
            // txtHabenTotal
            // 
            this.txtHabenTotal.Format = "{0:N2}";
            this.txtHabenTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(121), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.txtHabenTotal.Name = "txtHabenTotal";
            this.txtHabenTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtHabenTotal.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtHabenTotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.txtHabenTotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtHabenTotal.StyleName = "Corporate.TableBody";
            this.txtHabenTotal.TextWrap = false;
            resources.ApplyResources(this.txtHabenTotal, "txtHabenTotal");
            // 
            // lblTotal
            // 
            this.lblTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(27), Telerik.Reporting.Drawing.Unit.Mm(0));
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(59), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblTotal.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.lblTotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.lblTotal.StyleName = "Corporate.TableBody";
            this.lblTotal.TextWrap = false;
            resources.ApplyResources(this.lblTotal, "lblTotal");
            // 
            // lblSaldo
            // 
            this.lblSaldo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(27), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(59), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblSaldo.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.lblSaldo.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.lblSaldo.StyleName = "Corporate.TableBody";
            this.lblSaldo.TextWrap = false;
            resources.ApplyResources(this.lblSaldo, "lblSaldo");
            // 
            // txtHabenSaldo
            // 
            this.txtHabenSaldo.Format = "{0:N2}";
            this.txtHabenSaldo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(121), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtHabenSaldo.Name = "txtHabenSaldo";
            this.txtHabenSaldo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtHabenSaldo.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.txtHabenSaldo.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.txtHabenSaldo.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtHabenSaldo.StyleName = "Corporate.TableBody";
            this.txtHabenSaldo.TextWrap = false;
            resources.ApplyResources(this.txtHabenSaldo, "txtHabenSaldo");
            // 
            // txtSollSaldo
            // 
            this.txtSollSaldo.Format = "{0:N2}";
            this.txtSollSaldo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(101), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtSollSaldo.Name = "txtSollSaldo";
            this.txtSollSaldo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtSollSaldo.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.txtSollSaldo.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.txtSollSaldo.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtSollSaldo.StyleName = "Corporate.TableBody";
            this.txtSollSaldo.TextWrap = false;
            resources.ApplyResources(this.txtSollSaldo, "txtSollSaldo");
            // 
            // lblSpace1
            // 
            this.lblSpace1.Format = "";
            this.lblSpace1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(86), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.lblSpace1.Name = "lblSpace1";
            this.lblSpace1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblSpace1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.lblSpace1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.lblSpace1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblSpace1.StyleName = "Corporate.TableBody";
            this.lblSpace1.TextWrap = false;
            resources.ApplyResources(this.lblSpace1, "lblSpace1");
            // 
            // lblSpace2
            // 
            this.lblSpace2.Format = "";
            this.lblSpace2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(86), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblSpace2.Name = "lblSpace2";
            this.lblSpace2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.lblSpace2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.lblSpace2.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.lblSpace2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblSpace2.StyleName = "Corporate.TableBody";
            this.lblSpace2.TextWrap = false;
            resources.ApplyResources(this.lblSpace2, "lblSpace2");
            // 
            // textBox3
            // 
            this.textBox3.Format = "{0:N2}";
            this.textBox3.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(141), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(19), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.textBox3.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.textBox3.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox3.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBox3.StyleName = "Corporate.TableBody";
            this.textBox3.TextWrap = false;
            resources.ApplyResources(this.textBox3, "textBox3");
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Cm(2);
            this.groupHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtGruppentitel,
            this.table1});
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.PageBreak = Telerik.Reporting.PageBreak.None;
            // 
            // txtGruppentitel
            // 
            this.txtGruppentitel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.txtGruppentitel.Name = "txtGruppentitel";
            this.txtGruppentitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(175), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtGruppentitel.Style.Font.Bold = true;
            this.txtGruppentitel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            resources.ApplyResources(this.txtGruppentitel, "txtGruppentitel");
            // 
            // table1
            // 
            this.table1.Bindings.AddRange(new Telerik.Reporting.Binding[] {
            new Telerik.Reporting.Binding("DataSource", "=ReportItem.DataObject")});
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.2)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.5)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(59)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.5)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(2)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(19)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(15)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(5)));
            this.table1.Body.SetCellContent(0, 0, this.txtBelegdatum);
            this.table1.Body.SetCellContent(0, 1, this.txtBelegnummer);
            this.table1.Body.SetCellContent(0, 2, this.txtBuchungstext);
            this.table1.Body.SetCellContent(0, 3, this.txtGegenkonto);
            this.table1.Body.SetCellContent(0, 4, this.txtSoll);
            this.table1.Body.SetCellContent(0, 5, this.txtHaben);
            this.table1.Body.SetCellContent(0, 7, this.txtKostenkonto);
            this.table1.Body.SetCellContent(0, 6, this.txtSteuerBetrag);
            tableGroup5.Name = "group";
            tableGroup5.ReportItem = this.lblBelegdatum;
            tableGroup6.Name = "group1";
            tableGroup6.ReportItem = this.lblBelegnummer;
            tableGroup7.ChildGroups.Add(tableGroup5);
            tableGroup7.ChildGroups.Add(tableGroup6);
            tableGroup7.ReportItem = this.lblBelegdatumTitel;
            tableGroup8.Name = "group2";
            tableGroup8.ReportItem = this.lblBuchungstext2;
            tableGroup9.ChildGroups.Add(tableGroup8);
            tableGroup9.ReportItem = this.lblBuchungstext1;
            tableGroup11.Name = "group3";
            tableGroup11.ReportItem = this.lblGegenkonto2;
            tableGroup12.ChildGroups.Add(tableGroup11);
            tableGroup12.ReportItem = this.lblGegenkonto1;
            tableGroup13.Name = "group4";
            tableGroup13.ReportItem = this.lblSoll;
            tableGroup14.Name = "group5";
            tableGroup14.ReportItem = this.lblHaben;
            tableGroup10.ChildGroups.Add(tableGroup13);
            tableGroup10.ChildGroups.Add(tableGroup14);
            tableGroup10.ReportItem = this.lblBetrag;
            tableGroup16.Name = "group10";
            tableGroup17.ChildGroups.Add(tableGroup16);
            tableGroup17.Name = "group9";
            tableGroup17.ReportItem = this.textBox2;
            tableGroup15.ChildGroups.Add(tableGroup17);
            tableGroup15.Name = "group7";
            tableGroup15.ReportItem = this.textBox1;
            tableGroup19.Name = "group6";
            tableGroup20.ChildGroups.Add(tableGroup19);
            tableGroup20.Name = "group8";
            tableGroup20.ReportItem = this.lblKostenkonto2;
            tableGroup18.ChildGroups.Add(tableGroup20);
            tableGroup18.ReportItem = this.lblKostenkonto1;
            this.table1.ColumnGroups.Add(tableGroup7);
            this.table1.ColumnGroups.Add(tableGroup9);
            this.table1.ColumnGroups.Add(tableGroup12);
            this.table1.ColumnGroups.Add(tableGroup10);
            this.table1.ColumnGroups.Add(tableGroup15);
            this.table1.ColumnGroups.Add(tableGroup18);
            this.table1.ColumnHeadersPrintOnEveryPage = true;
            this.table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtBelegdatum,
            this.txtBelegnummer,
            this.txtBuchungstext,
            this.txtGegenkonto,
            this.txtSoll,
            this.txtHaben,
            this.txtSteuerBetrag,
            this.txtKostenkonto,
            this.lblBelegdatumTitel,
            this.lblBelegdatum,
            this.lblBelegnummer,
            this.lblBuchungstext1,
            this.lblBuchungstext2,
            this.lblGegenkonto1,
            this.lblGegenkonto2,
            this.lblBetrag,
            this.lblSoll,
            this.lblHaben,
            this.textBox1,
            this.textBox2,
            this.lblKostenkonto1,
            this.lblKostenkonto2});
            this.table1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0), Telerik.Reporting.Drawing.Unit.Cm(5E-01));
            this.table1.Name = "table1";
            tableGroup21.Groupings.Add(grouping1);
            tableGroup21.Name = "Detail";
            this.table1.RowGroups.Add(tableGroup21);
            this.table1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(17.5), Telerik.Reporting.Drawing.Unit.Cm(1.5));
            this.table1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.table1.StyleName = "Corporate.TableNormal";
            // 
            // txtBelegdatum
            // 
            this.txtBelegdatum.Format = "{0:d}";
            this.txtBelegdatum.Name = "txtBelegdatum";
            this.txtBelegdatum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtBelegdatum.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBelegdatum.StyleName = "Corporate.TableBody";
            this.txtBelegdatum.TextWrap = false;
            resources.ApplyResources(this.txtBelegdatum, "txtBelegdatum");
            // 
            // txtBelegnummer
            // 
            this.txtBelegnummer.Name = "txtBelegnummer";
            this.txtBelegnummer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtBelegnummer.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBelegnummer.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.txtBelegnummer.StyleName = "Corporate.TableBody";
            this.txtBelegnummer.TextWrap = false;
            resources.ApplyResources(this.txtBelegnummer, "txtBelegnummer");
            // 
            // txtBuchungstext
            // 
            this.txtBuchungstext.Name = "txtBuchungstext";
            this.txtBuchungstext.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(59), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtBuchungstext.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBuchungstext.StyleName = "Corporate.TableBody";
            this.txtBuchungstext.TextWrap = false;
            resources.ApplyResources(this.txtBuchungstext, "txtBuchungstext");
            // 
            // txtGegenkonto
            // 
            this.txtGegenkonto.Format = "";
            this.txtGegenkonto.Name = "txtGegenkonto";
            this.txtGegenkonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5), Telerik.Reporting.Drawing.Unit.Mm(5));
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
            this.txtSoll.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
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
            this.txtHaben.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtHaben.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtHaben.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtHaben.StyleName = "Corporate.TableBody";
            this.txtHaben.TextWrap = false;
            resources.ApplyResources(this.txtHaben, "txtHaben");
            // 
            // txtKostenkonto
            // 
            this.txtKostenkonto.Name = "txtKostenkonto";
            this.txtKostenkonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtKostenkonto.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtKostenkonto.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtKostenkonto.StyleName = "Corporate.TableBody";
            this.txtKostenkonto.TextWrap = false;
            resources.ApplyResources(this.txtKostenkonto, "txtKostenkonto");
            // 
            // txtSteuerBetrag
            // 
            this.txtSteuerBetrag.Format = "{0:N2}";
            this.txtSteuerBetrag.Name = "txtSteuerBetrag";
            this.txtSteuerBetrag.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(19), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtSteuerBetrag.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtSteuerBetrag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtSteuerBetrag.StyleName = "Corporate.TableBody";
            this.txtSteuerBetrag.TextWrap = false;
            resources.ApplyResources(this.txtSteuerBetrag, "txtSteuerBetrag");
            // 
            // vatDataSource
            // 
            this.vatDataSource.DataMember = "GetAllVatCodes";
            this.vatDataSource.DataSource = typeof(ELNOVAN.UI.Cashbook.Reports.ReportManager);
            this.vatDataSource.Name = "vatDataSource";
            this.vatDataSource.Parameters.AddRange(new Telerik.Reporting.ObjectDataSourceParameter[] {
            new Telerik.Reporting.ObjectDataSourceParameter("withUnknown", typeof(bool), "= True")});
            // 
            // monthDataSource
            // 
            this.monthDataSource.DataMember = "GetMonthData";
            this.monthDataSource.DataSource = typeof(ELNOVAN.UI.Cashbook.Reports.ReportManager);
            this.monthDataSource.Name = "monthDataSource";
            // 
            // detailSection1
            // 
            this.detailSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.3);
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
            this.txtTitel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.txtTitel.Name = "txtTitel";
            this.txtTitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(145), Telerik.Reporting.Drawing.Unit.Mm(10));
            this.txtTitel.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.txtTitel.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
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
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Mm(12);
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
            this.txtMandantNr.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0), Telerik.Reporting.Drawing.Unit.Cm(0));
            this.txtMandantNr.Name = "txtMandantNr";
            this.txtMandantNr.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3), Telerik.Reporting.Drawing.Unit.Cm(1));
            this.txtMandantNr.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.txtMandantNr.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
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
            this.txtPageNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(10), Telerik.Reporting.Drawing.Unit.Mm(2));
            this.txtPageNumber.Name = "txtPageNumber";
            this.txtPageNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(75), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtPageNumber.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.txtPageNumber.Style.Font.Name = "Tahoma";
            this.txtPageNumber.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.txtPageNumber.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtPageNumber.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtPageNumber.TextWrap = false;
            resources.ApplyResources(this.txtPageNumber, "txtPageNumber");
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.7);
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
            this.txtInfoFusszeile.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0), Telerik.Reporting.Drawing.Unit.Mm(2));
            this.txtInfoFusszeile.Name = "txtInfoFusszeile";
            this.txtInfoFusszeile.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10), Telerik.Reporting.Drawing.Unit.Mm(5));
            this.txtInfoFusszeile.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0);
            this.txtInfoFusszeile.Style.Font.Name = "Tahoma";
            this.txtInfoFusszeile.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtInfoFusszeile.TextWrap = false;
            resources.ApplyResources(this.txtInfoFusszeile, "txtInfoFusszeile");
            // 
            // accountEntriesDataSource
            // 
            this.accountEntriesDataSource.DataMember = "GetJournalDataForVatReport";
            this.accountEntriesDataSource.DataSource = typeof(ELNOVAN.UI.Cashbook.Reports.ReportManager);
            this.accountEntriesDataSource.Name = "accountEntriesDataSource";
            this.Culture = new System.Globalization.CultureInfo("de-CH");
            this.DataSource = this.accountEntriesDataSource;
            this.Filters.Add(new Telerik.Reporting.Filter("= IsNull(Fields.Buchung.SteuerCode, 0)", Telerik.Reporting.FilterOperator.NotEqual, "0"));
            this.Filters.Add(new Telerik.Reporting.Filter("= Fields.Buchung.SteuerCode", Telerik.Reporting.FilterOperator.In, "= Parameters.vatParameter.Value"));
            this.Filters.Add(new Telerik.Reporting.Filter("= Fields.Buchung.Buchungsdatum.Month", Telerik.Reporting.FilterOperator.In, "= Parameters.monthParameter.Value"));
            this.Filters.Add(new Telerik.Reporting.Filter("= IIf((Fields.Buchung.Soll IS null AND Fields.Buchung.Haben IS null), false, true)", Telerik.Reporting.FilterOperator.Equal, "= True"));
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Buchung.SteuerCode"));
            group1.Name = "groupVats";
            group1.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Buchung.SteuerCode", Telerik.Reporting.SortDirection.Asc));
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.detailSection1,
            this.pageHeaderSection1,
            this.pageFooterSection1});
            this.Name = "VatJournalReportCosts";
            this.PageSettings.BorderColor.Default = System.Drawing.Color.LightGray;
            this.PageSettings.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(17), Telerik.Reporting.Drawing.Unit.Mm(17), Telerik.Reporting.Drawing.Unit.Mm(13), Telerik.Reporting.Drawing.Unit.Mm(14));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "mandantNumber";
            reportParameter2.AutoRefresh = true;
            reportParameter2.AvailableValues.DataSource = this.vatDataSource;
            reportParameter2.AvailableValues.DisplayMember = "= Fields.Code + \" \" + Fields.Description";
            reportParameter2.AvailableValues.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Code", Telerik.Reporting.SortDirection.Asc));
            reportParameter2.AvailableValues.ValueMember = "= Fields.Code";
            reportParameter2.MultiValue = true;
            reportParameter2.Name = "vatParameter";
            resources.ApplyResources(reportParameter2, "reportParameter2");
            reportParameter2.Value = "= AllValues(Fields.Code)";
            reportParameter2.Visible = true;
            reportParameter3.AutoRefresh = true;
            reportParameter3.AvailableValues.DataSource = this.monthDataSource;
            reportParameter3.AvailableValues.DisplayMember = "= Fields.Monatname";
            reportParameter3.AvailableValues.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Monat", Telerik.Reporting.SortDirection.Asc));
            reportParameter3.AvailableValues.ValueMember = "= Fields.Monat";
            reportParameter3.MultiValue = true;
            reportParameter3.Name = "monthParameter";
            resources.ApplyResources(reportParameter3, "reportParameter3");
            reportParameter3.Type = Telerik.Reporting.ReportParameterType.Integer;
            reportParameter3.Value = "= AllValues(Fields.Monat)";
            reportParameter3.Visible = true;
            reportParameter4.Name = "geschäftsjahr";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            this.ReportParameters.Add(reportParameter3);
            this.ReportParameters.Add(reportParameter4);
            this.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Buchung.Buchungsdatum.Date", Telerik.Reporting.SortDirection.Asc));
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
            descendantSelector6.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.ReportItem), "Corporate.TableHeader")});
            styleRule3.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            descendantSelector6});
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
            descendantSelector7.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.Table)),
            new Telerik.Reporting.Drawing.StyleSelector(typeof(Telerik.Reporting.ReportItem), "Corporate.TableBody")});
            styleRule4.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            descendantSelector7});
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
            this.Width = Telerik.Reporting.Drawing.Unit.Mm(175);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

		#endregion
		/// <summary>
		/// Hidden, so rows render only through table1 in the group header.
		/// </summary>
		private Telerik.Reporting.DetailSection detailSection1;
        private Telerik.Reporting.TextBox txtTitel;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox txtPageNumber;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        internal Telerik.Reporting.TextBox txtMandantNr;
        private Telerik.Reporting.TextBox txtInfoFusszeile;
        /// <summary>
        /// Calls GetAllVatCodes with withUnknown set to true.
        /// </summary>
        private Telerik.Reporting.ObjectDataSource vatDataSource;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        private Telerik.Reporting.TextBox txtGruppentitel;
        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        /// <summary>
        /// Binds to ReportItem.DataObject, so it lists only the current tax-code group's entries.
        /// </summary>
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox txtBelegdatum;
        private Telerik.Reporting.TextBox txtBelegnummer;
        private Telerik.Reporting.TextBox txtBuchungstext;
        private Telerik.Reporting.TextBox txtGegenkonto;
        private Telerik.Reporting.TextBox txtSoll;
        private Telerik.Reporting.TextBox txtHaben;
        private Telerik.Reporting.TextBox txtKostenkonto;
        private Telerik.Reporting.TextBox lblBelegdatum;
        private Telerik.Reporting.TextBox lblBelegnummer;
        private Telerik.Reporting.TextBox lblBelegdatumTitel;
        private Telerik.Reporting.TextBox lblBuchungstext2;
        private Telerik.Reporting.TextBox lblBuchungstext1;
        private Telerik.Reporting.TextBox lblGegenkonto2;
        private Telerik.Reporting.TextBox lblGegenkonto1;
        private Telerik.Reporting.TextBox lblSoll;
        private Telerik.Reporting.TextBox lblHaben;
        private Telerik.Reporting.TextBox lblBetrag;
        private Telerik.Reporting.TextBox lblKostenkonto2;
        private Telerik.Reporting.TextBox lblKostenkonto1;
        private Telerik.Reporting.TextBox txtSollTotal;
        private Telerik.Reporting.TextBox txtHabenTotal;
        private Telerik.Reporting.TextBox lblTotal;
        private Telerik.Reporting.TextBox lblSaldo;
        private Telerik.Reporting.TextBox txtHabenSaldo;
        private Telerik.Reporting.TextBox txtSollSaldo;
        private Telerik.Reporting.TextBox lblSpace1;
        private Telerik.Reporting.TextBox lblSpace2;
        /// <summary>
        /// Sits in column 6 (19 mm); txtKostenkonto takes column 7 (15 mm).
        /// </summary>
        private Telerik.Reporting.TextBox txtSteuerBetrag;
        private Telerik.Reporting.TextBox textBox2;
        private Telerik.Reporting.TextBox textBox1;
        private Telerik.Reporting.TextBox textBox3;
    }
}
