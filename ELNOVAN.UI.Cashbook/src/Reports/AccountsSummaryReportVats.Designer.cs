namespace ELNOVAN.UI.Cashbook.Reports
{
    /// <summary>
    /// Summary description for AccountsSummaryReportVats.
    /// </summary>
    partial class AccountsSummaryReportVats
    {
        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountsSummaryReportVats));
            Telerik.Reporting.TableGroup group1 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group2 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group4 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup5 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group7 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup group6 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup3 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup9 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup8 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.TableGroup tableGroup10 = new Telerik.Reporting.TableGroup();
            Telerik.Reporting.Group group9 = new Telerik.Reporting.Group();
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter3 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter4 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule2 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.StyleRule styleRule3 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector1 = new Telerik.Reporting.Drawing.DescendantSelector();
            Telerik.Reporting.Drawing.StyleRule styleRule4 = new Telerik.Reporting.Drawing.StyleRule();
            Telerik.Reporting.Drawing.DescendantSelector descendantSelector2 = new Telerik.Reporting.Drawing.DescendantSelector();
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
            this.lblMWCode = new Telerik.Reporting.TextBox();
            this.lblMWBetrag = new Telerik.Reporting.TextBox();
            this.lblMWSteuer = new Telerik.Reporting.TextBox();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.txtSollTotal = new Telerik.Reporting.TextBox();
            this.txtHabenTotal = new Telerik.Reporting.TextBox();
            this.lblTotal = new Telerik.Reporting.TextBox();
            this.lblSaldo = new Telerik.Reporting.TextBox();
            this.txtHabenSaldo = new Telerik.Reporting.TextBox();
            this.txtSollSaldo = new Telerik.Reporting.TextBox();
            this.lblSpace1 = new Telerik.Reporting.TextBox();
            this.lblSpace2 = new Telerik.Reporting.TextBox();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.txtGruppentitel = new Telerik.Reporting.TextBox();
            this.table1 = new Telerik.Reporting.Table();
            this.txtBelegdatum = new Telerik.Reporting.TextBox();
            this.txtBelegnummer = new Telerik.Reporting.TextBox();
            this.txtBuchungstext = new Telerik.Reporting.TextBox();
            this.txtGegenkonto = new Telerik.Reporting.TextBox();
            this.txtSoll = new Telerik.Reporting.TextBox();
            this.txtHaben = new Telerik.Reporting.TextBox();
            this.txtMWCode = new Telerik.Reporting.TextBox();
            this.txtMWBetrag = new Telerik.Reporting.TextBox();
            this.accountsDataSource = new Telerik.Reporting.ObjectDataSource();
            this.monthDataSource = new Telerik.Reporting.ObjectDataSource();
            this.detailSection1 = new Telerik.Reporting.DetailSection();
            this.accountEntriesDataSource = new Telerik.Reporting.ObjectDataSource();
            this.txtTitel = new Telerik.Reporting.TextBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.txtMandantNr = new Telerik.Reporting.TextBox();
            this.txtPageNumber = new Telerik.Reporting.TextBox();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.txtInfoFusszeile = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // lblBelegdatum
            // 
            this.lblBelegdatum.CanShrink = false;
            this.lblBelegdatum.Format = "";
            this.lblBelegdatum.Name = "lblBelegdatum";
            this.lblBelegdatum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.1999999284744263D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
            this.lblBelegdatum.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBelegdatum.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBelegdatum.Style.Visible = true;
            this.lblBelegdatum.StyleName = "Corporate.TableHeader";
            this.lblBelegdatum.TextWrap = false;
            resources.ApplyResources(this.lblBelegdatum, "lblBelegdatum");
            // 
            // lblBelegnummer
            // 
            this.lblBelegnummer.CanShrink = false;
            this.lblBelegnummer.Name = "lblBelegnummer";
            this.lblBelegnummer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5000001192092896D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
            this.lblBelegnummer.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBelegnummer.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBelegnummer.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblBelegnummer.Style.Visible = true;
            this.lblBelegnummer.StyleName = "Corporate.TableHeader";
            this.lblBelegnummer.TextWrap = false;
            resources.ApplyResources(this.lblBelegnummer, "lblBelegnummer");
            // 
            // lblBelegdatumTitel
            // 
            this.lblBelegdatumTitel.CanShrink = false;
            this.lblBelegdatumTitel.Format = "";
            this.lblBelegdatumTitel.Name = "lblBelegdatumTitel";
            this.lblBelegdatumTitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(2.700000047683716D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
            this.lblBelegdatumTitel.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBelegdatumTitel.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblBelegdatumTitel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblBelegdatumTitel.Style.Visible = true;
            this.lblBelegdatumTitel.StyleName = "Corporate.TableHeader";
            this.lblBelegdatumTitel.TextWrap = false;
            resources.ApplyResources(this.lblBelegdatumTitel, "lblBelegdatumTitel");
            // 
            // lblBuchungstext2
            // 
            this.lblBuchungstext2.CanShrink = false;
            this.lblBuchungstext2.Name = "lblBuchungstext2";
            this.lblBuchungstext2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(67.999992370605469D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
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
            this.lblBuchungstext1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(67.999992370605469D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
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
            this.lblGegenkonto2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Mm(5D));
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
            this.lblGegenkonto1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblGegenkonto1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGegenkonto1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblGegenkonto1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblGegenkonto1.Style.Visible = true;
            this.lblGegenkonto1.StyleName = "Corporate.TableHeader";
            this.lblGegenkonto1.TextWrap = false;
            resources.ApplyResources(this.lblGegenkonto1, "lblGegenkonto1");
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
            // lblMWCode
            // 
            this.lblMWCode.Name = "lblMWCode";
            this.lblMWCode.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
            this.lblMWCode.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblMWCode.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblMWCode.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblMWCode.StyleName = "Corporate.TableHeader";
            this.lblMWCode.TextWrap = false;
            resources.ApplyResources(this.lblMWCode, "lblMWCode");
            // 
            // lblMWBetrag
            // 
            this.lblMWBetrag.Name = "lblMWBetrag";
            this.lblMWBetrag.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
            this.lblMWBetrag.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblMWBetrag.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblMWBetrag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.lblMWBetrag.StyleName = "Corporate.TableHeader";
            this.lblMWBetrag.TextWrap = false;
            resources.ApplyResources(this.lblMWBetrag, "lblMWBetrag");
            // 
            // lblMWSteuer
            // 
            this.lblMWSteuer.Name = "lblMWSteuer";
            this.lblMWSteuer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(24.999998092651367D), Telerik.Reporting.Drawing.Unit.Mm(4.9999995231628418D));
            this.lblMWSteuer.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblMWSteuer.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.lblMWSteuer.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.lblMWSteuer.StyleName = "Corporate.TableHeader";
            this.lblMWSteuer.TextWrap = false;
            resources.ApplyResources(this.lblMWSteuer, "lblMWSteuer");
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Cm(1.2000000476837158D);
            this.groupFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtSollTotal,
            this.txtHabenTotal,
            this.lblTotal,
            this.lblSaldo,
            this.txtHabenSaldo,
            this.txtSollSaldo,
            this.lblSpace1,
            this.lblSpace2});
            this.groupFooterSection.Name = "groupFooterSection";
            this.groupFooterSection.Style.Visible = true;
            // 
            // txtSollTotal
            // 
            this.txtSollTotal.Format = "{0:N2}";
            this.txtSollTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(109.99998474121094D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012108396040276D));
            this.txtSollTotal.Name = "txtSollTotal";
            this.txtSollTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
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
            this.txtHabenTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(129.99998474121094D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012108396040276D));
            this.txtHabenTotal.Name = "txtHabenTotal";
            this.txtHabenTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtHabenTotal.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtHabenTotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.txtHabenTotal.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtHabenTotal.StyleName = "Corporate.TableBody";
            this.txtHabenTotal.TextWrap = false;
            resources.ApplyResources(this.txtHabenTotal, "txtHabenTotal");
            // 
            // lblTotal
            // 
            this.lblTotal.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(27D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(68D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblTotal.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.lblTotal.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.lblTotal.StyleName = "Corporate.TableBody";
            this.lblTotal.TextWrap = false;
            resources.ApplyResources(this.lblTotal, "lblTotal");
            // 
            // lblSaldo
            // 
            this.lblSaldo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(27D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblSaldo.Name = "lblSaldo";
            this.lblSaldo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(68D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblSaldo.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.lblSaldo.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.lblSaldo.StyleName = "Corporate.TableBody";
            this.lblSaldo.TextWrap = false;
            resources.ApplyResources(this.lblSaldo, "lblSaldo");
            // 
            // txtHabenSaldo
            // 
            this.txtHabenSaldo.Format = "{0:N2}";
            this.txtHabenSaldo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(129.99998474121094D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtHabenSaldo.Name = "txtHabenSaldo";
            this.txtHabenSaldo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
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
            this.txtSollSaldo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(109.99998474121094D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtSollSaldo.Name = "txtSollSaldo";
            this.txtSollSaldo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.999998927116394D), Telerik.Reporting.Drawing.Unit.Mm(5D));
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
            this.lblSpace1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(94.99999237060547D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.lblSpace1.Name = "lblSpace1";
            this.lblSpace1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Mm(5D));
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
            this.lblSpace2.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Mm(94.99999237060547D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblSpace2.Name = "lblSpace2";
            this.lblSpace2.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.lblSpace2.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Groove;
            this.lblSpace2.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.lblSpace2.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.lblSpace2.StyleName = "Corporate.TableBody";
            this.lblSpace2.TextWrap = false;
            resources.ApplyResources(this.lblSpace2, "lblSpace2");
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
            this.txtGruppentitel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.txtGruppentitel.Name = "txtGruppentitel";
            this.txtGruppentitel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(175D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtGruppentitel.Style.Font.Bold = true;
            this.txtGruppentitel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            resources.ApplyResources(this.txtGruppentitel, "txtGruppentitel");
            // 
            // table1
            // 
            this.table1.Bindings.Add(new Telerik.Reporting.Binding("DataSource", "=ReportItem.DataObject"));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.1999992132186890D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.4999998807907104D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(67.999992370605469D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.5000003576278687D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.999997615814209D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(1.999997615814209D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(10.00001049041748D)));
            this.table1.Body.Columns.Add(new Telerik.Reporting.TableBodyColumn(Telerik.Reporting.Drawing.Unit.Mm(15.000019073486328D)));
            this.table1.Body.Rows.Add(new Telerik.Reporting.TableBodyRow(Telerik.Reporting.Drawing.Unit.Mm(5.0000004768371582D)));
            this.table1.Body.SetCellContent(0, 0, this.txtBelegdatum);
            this.table1.Body.SetCellContent(0, 1, this.txtBelegnummer);
            this.table1.Body.SetCellContent(0, 2, this.txtBuchungstext);
            this.table1.Body.SetCellContent(0, 3, this.txtGegenkonto);
            this.table1.Body.SetCellContent(0, 4, this.txtSoll);
            this.table1.Body.SetCellContent(0, 5, this.txtHaben);
            this.table1.Body.SetCellContent(0, 6, this.txtMWCode);
            this.table1.Body.SetCellContent(0, 7, this.txtMWBetrag);
            group.Name = "group";
            group.ReportItem = this.lblBelegdatum;
            group1.Name = "group1";
            group1.ReportItem = this.lblBelegnummer;
            tableGroup2.ChildGroups.Add(group);
            tableGroup2.ChildGroups.Add(group1);
            tableGroup2.ReportItem = this.lblBelegdatumTitel;
            group3.Name = "group2";
            group3.ReportItem = this.lblBuchungstext2;
            group2.ChildGroups.Add(group3);
            group2.ReportItem = this.lblBuchungstext1;
            group5.Name = "group3";
            group5.ReportItem = this.lblGegenkonto2;
            group4.ChildGroups.Add(group5);
            group4.ReportItem = this.lblGegenkonto1;
            group7.Name = "group4";
            group7.ReportItem = this.lblSoll;
            group6.Name = "group5";
            group6.ReportItem = this.lblHaben;
            tableGroup5.ChildGroups.Add(group7);
            tableGroup5.ChildGroups.Add(group6);
            tableGroup5.ReportItem = this.lblBetrag;
            tableGroup9.Name = "group9";
            tableGroup9.ReportItem = this.lblMWCode;
            tableGroup10.Name = "group7";
            tableGroup10.ReportItem = this.lblMWBetrag;
            tableGroup8.ChildGroups.Add(tableGroup9);
            tableGroup8.ChildGroups.Add(tableGroup10);
            tableGroup8.Name = "group8";
            tableGroup8.ReportItem = this.lblMWSteuer;
            this.table1.ColumnGroups.Add(tableGroup2);
            this.table1.ColumnGroups.Add(group2);
            this.table1.ColumnGroups.Add(group4);
            this.table1.ColumnGroups.Add(tableGroup5);
            this.table1.ColumnGroups.Add(tableGroup8);
            this.table1.ColumnHeadersPrintOnEveryPage = true;
            this.table1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtBelegdatum,
            this.txtBelegnummer,
            this.txtBuchungstext,
            this.txtGegenkonto,
            this.txtSoll,
            this.txtHaben,
            this.txtMWCode,
            this.txtMWBetrag,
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
            this.lblMWSteuer,
            this.lblMWCode,
            this.lblMWBetrag});
            this.table1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.50020015239715576D));
            this.table1.Name = "table1";
            tableGroup3.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup3.Name = "Detail";
            this.table1.RowGroups.Add(tableGroup3);
            this.table1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(17.499996185302734D), Telerik.Reporting.Drawing.Unit.Cm(1.4999998807907104D));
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
            this.txtBelegdatum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.1999999284744263D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtBelegdatum.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBelegdatum.StyleName = "Corporate.TableBody";
            this.txtBelegdatum.TextWrap = false;
            resources.ApplyResources(this.txtBelegdatum, "txtBelegdatum");
            // 
            // txtBelegnummer
            // 
            this.txtBelegnummer.Name = "txtBelegnummer";
            this.txtBelegnummer.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5000001192092896D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtBelegnummer.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBelegnummer.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.txtBelegnummer.StyleName = "Corporate.TableBody";
            this.txtBelegnummer.TextWrap = false;
            resources.ApplyResources(this.txtBelegnummer, "txtBelegnummer");
            // 
            // txtBuchungstext
            // 
            this.txtBuchungstext.Name = "txtBuchungstext";
            this.txtBuchungstext.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(67.999992370605469D), Telerik.Reporting.Drawing.Unit.Mm(5.0000004768371582D));
            this.txtBuchungstext.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtBuchungstext.StyleName = "Corporate.TableBody";
            this.txtBuchungstext.TextWrap = false;
            resources.ApplyResources(this.txtBuchungstext, "txtBuchungstext");
            // 
            // txtGegenkonto
            // 
            this.txtGegenkonto.Format = "";
            this.txtGegenkonto.Name = "txtGegenkonto";
            this.txtGegenkonto.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(1.5D), Telerik.Reporting.Drawing.Unit.Mm(5D));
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
            // txtMWCode
            // 
            this.txtMWCode.Name = "txtMWCode";
            this.txtMWCode.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(5.0000004768371582D));
            this.txtMWCode.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtMWCode.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtMWCode.StyleName = "Corporate.TableBody";
            this.txtMWCode.TextWrap = false;
            resources.ApplyResources(this.txtMWCode, "txtMWCode");
            // 
            // txtMWBetrag
            // 
            this.txtMWBetrag.Format = "{0:N2}";
            this.txtMWBetrag.Name = "txtMWBetrag";
            this.txtMWBetrag.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(15D), Telerik.Reporting.Drawing.Unit.Mm(5.0000004768371582D));
            this.txtMWBetrag.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Dotted;
            this.txtMWBetrag.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtMWBetrag.StyleName = "Corporate.TableBody";
            this.txtMWBetrag.TextWrap = false;
            resources.ApplyResources(this.txtMWBetrag, "txtMWBetrag");
            // 
            // accountsDataSource
            // 
            this.accountsDataSource.DataMember = "GetNonFinancialAccounts";
            this.accountsDataSource.DataSource = typeof(ReportManager);
            this.accountsDataSource.Name = "accountsDataSource";
            this.accountsDataSource.Parameters.AddRange(new Telerik.Reporting.ObjectDataSourceParameter[] {
            new Telerik.Reporting.ObjectDataSourceParameter("withUnknown", typeof(bool), "= True")});
            // 
            // monthDataSource
            // 
            this.monthDataSource.DataMember = "GetMonthData";
            this.monthDataSource.DataSource = typeof(ReportManager);
            this.monthDataSource.Name = "monthDataSource";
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
            // accountEntriesDataSource
            // 
            this.accountEntriesDataSource.DataMember = "GetJournalData";
            this.accountEntriesDataSource.DataSource = typeof(ReportManager);
            this.accountEntriesDataSource.Name = "accountEntriesDataSource";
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
            // AccountsSummaryReportVats
            // 
            this.Culture = new System.Globalization.CultureInfo("");
            this.DataSource = this.accountEntriesDataSource;
            this.Filters.Add(new Telerik.Reporting.Filter("= Fields.Buchung.Buchungsdatum.Month", Telerik.Reporting.FilterOperator.In, "= Parameters.monthParameter.Value"));
            this.Filters.Add(new Telerik.Reporting.Filter("= IIf((Fields.Buchung.Gegenkonto IS null), false, true)", Telerik.Reporting.FilterOperator.Equal, "= True"));
            this.Filters.Add(new Telerik.Reporting.Filter("= Fields.GegenkontoIsKontoFinanz", Telerik.Reporting.FilterOperator.Equal, "= False"));
            this.Filters.Add(new Telerik.Reporting.Filter("= IIf(Fields.GegenkontoDescription = \"???\", \"???\", Fields.Buchung.Gegenkonto)", Telerik.Reporting.FilterOperator.In, "= Parameters.accountParameter.Value"));
            this.Filters.Add(new Telerik.Reporting.Filter("= IIf((Fields.Buchung.Soll IS null AND Fields.Buchung.Haben IS null), false, true)", Telerik.Reporting.FilterOperator.Equal, "= True"));
            group9.GroupFooter = this.groupFooterSection;
            group9.GroupHeader = this.groupHeaderSection;
            group9.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.Buchung.Gegenkonto"));
            group9.Name = "groupAccounts";
            group9.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.Buchung.Gegenkonto", Telerik.Reporting.SortDirection.Asc));
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group9});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.detailSection1,
            this.pageHeaderSection1,
            this.pageFooterSection1});
            this.Name = "AccountsSummaryReportVats";
            this.PageSettings.BorderColor.Default = System.Drawing.Color.LightGray;
            this.PageSettings.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(13D), Telerik.Reporting.Drawing.Unit.Mm(14D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "mandantNumber";
            reportParameter2.AutoRefresh = true;
            reportParameter2.AvailableValues.DataSource = this.accountsDataSource;
            reportParameter2.AvailableValues.DisplayMember = "= Fields.AccountText";
            reportParameter2.AvailableValues.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.SachkontoNr", Telerik.Reporting.SortDirection.Asc));
            reportParameter2.AvailableValues.ValueMember = "= Fields.SachkontoNr";
            reportParameter2.MultiValue = true;
            reportParameter2.Name = "accountParameter";
            resources.ApplyResources(reportParameter2, "reportParameter2");
            reportParameter2.Value = "= AllValues(Fields.SachkontoNr)";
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

        #endregion

        private Telerik.Reporting.DetailSection detailSection1;
        private Telerik.Reporting.TextBox txtTitel;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox txtPageNumber;
        private Telerik.Reporting.PageFooterSection pageFooterSection1;
        internal Telerik.Reporting.TextBox txtMandantNr;
        private Telerik.Reporting.TextBox txtInfoFusszeile;
        private Telerik.Reporting.ObjectDataSource accountsDataSource;
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        private Telerik.Reporting.TextBox txtGruppentitel;
        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        private Telerik.Reporting.Table table1;
        private Telerik.Reporting.TextBox txtBelegdatum;
        private Telerik.Reporting.TextBox txtBelegnummer;
        private Telerik.Reporting.TextBox txtBuchungstext;
        private Telerik.Reporting.TextBox txtGegenkonto;
        private Telerik.Reporting.TextBox txtSoll;
        private Telerik.Reporting.TextBox txtHaben;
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
        private Telerik.Reporting.TextBox txtSollTotal;
        private Telerik.Reporting.TextBox txtHabenTotal;
        private Telerik.Reporting.TextBox lblTotal;
        private Telerik.Reporting.TextBox lblSaldo;
        private Telerik.Reporting.TextBox txtHabenSaldo;
        private Telerik.Reporting.TextBox txtSollSaldo;
        private Telerik.Reporting.TextBox lblSpace1;
        private Telerik.Reporting.TextBox lblSpace2;
        private Telerik.Reporting.ObjectDataSource monthDataSource;
        private Telerik.Reporting.ObjectDataSource accountEntriesDataSource;
        private Telerik.Reporting.TextBox lblMWCode;
        private Telerik.Reporting.TextBox txtMWCode;
        private Telerik.Reporting.TextBox txtMWBetrag;
        private Telerik.Reporting.TextBox lblMWSteuer;
        private Telerik.Reporting.TextBox lblMWBetrag;
    }
}
