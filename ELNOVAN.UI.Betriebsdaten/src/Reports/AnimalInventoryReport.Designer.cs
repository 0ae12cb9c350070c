namespace ELNOVAN.UI.Betriebsdaten.Reports
{
    partial class AnimalInventoryReport
    {
        #region Designer generated code

        /// <summary>
        /// Required method for telerik Reporting designer support - 
        /// do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.ReportParameter reportParameter1 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.ReportParameter reportParameter2 = new Telerik.Reporting.ReportParameter();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.txtMandantNr = new Telerik.Reporting.TextBox();
            this.txtTitel = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.txtPageNumber = new Telerik.Reporting.TextBox();
            this.txtInfoFusszeile = new Telerik.Reporting.TextBox();
            this.animalInventoryReportObjectSource = new Telerik.Reporting.ObjectDataSource();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Mm(12D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtMandantNr,
            this.txtTitel});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.pageHeaderSection1.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageHeaderSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            // 
            // txtMandantNr
            // 
            this.txtMandantNr.Format = "{0:N0}";
            this.txtMandantNr.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00010001297778217122D));
            this.txtMandantNr.Name = "txtMandantNr";
            this.txtMandantNr.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.txtMandantNr.Style.BorderColor.Default = System.Drawing.Color.LightGray;
            this.txtMandantNr.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtMandantNr.Style.Font.Bold = true;
            this.txtMandantNr.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(9D);
            this.txtMandantNr.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtMandantNr.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtMandantNr.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.txtMandantNr.TextWrap = false;
            this.txtMandantNr.Value = "= CInt(Parameters.mandantNumber.Value)";
            // 
            // txtTitel
            // 
            this.txtTitel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(2.9999003410339355D), Telerik.Reporting.Drawing.Unit.Cm(0.0014177298871800303D));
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
            this.txtTitel.Value = "= IIf(Parameters.sprache.Value = \"fr\", \"Titre\", \"Titel\")";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(1.4000002145767212D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox1});
            this.detail.Name = "detail";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.40000000596046448D), Telerik.Reporting.Drawing.Unit.Cm(0.4000002145767212D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(3D), Telerik.Reporting.Drawing.Unit.Cm(0.60000008344650269D));
            this.textBox1.Value = "= Fields.Buchungstext";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(0.6999997496604919D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.txtPageNumber,
            this.txtInfoFusszeile});
            this.pageFooterSection1.Name = "pageFooterSection1";
            this.pageFooterSection1.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.pageFooterSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            // 
            // txtPageNumber
            // 
            this.txtPageNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(9.999999046325684D), Telerik.Reporting.Drawing.Unit.Mm(1.9999966621398926D));
            this.txtPageNumber.Name = "txtPageNumber";
            this.txtPageNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Mm(75D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtPageNumber.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtPageNumber.Style.Font.Name = "Tahoma";
            this.txtPageNumber.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0.5D);
            this.txtPageNumber.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtPageNumber.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.txtPageNumber.TextWrap = false;
            this.txtPageNumber.Value = "= IIf(Parameters.sprache.Value = \"fr\", \"Page \", \"Seite \") + CStr(PageNumber)";
            // 
            // txtInfoFusszeile
            // 
            this.txtInfoFusszeile.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(3.7880557357539146E-08D), Telerik.Reporting.Drawing.Unit.Mm(1.9999966621398926D));
            this.txtInfoFusszeile.Name = "txtInfoFusszeile";
            this.txtInfoFusszeile.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(10D), Telerik.Reporting.Drawing.Unit.Mm(5D));
            this.txtInfoFusszeile.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.txtInfoFusszeile.Style.Font.Name = "Tahoma";
            this.txtInfoFusszeile.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.txtInfoFusszeile.TextWrap = false;
            this.txtInfoFusszeile.Value = "= Format(\"A-TWIN  {0:dd.MM.yyyy  HH:mm}\", Now())";
            // 
            // animalInventoryReportObjectSource
            // 
            this.animalInventoryReportObjectSource.DataMember = "GetAnimalInventoryReportData";
            this.animalInventoryReportObjectSource.DataSource = typeof(ELNOVAN.UI.Betriebsdaten.Reports.ReportManager);
            this.animalInventoryReportObjectSource.Name = "animalInventoryReportObjectSource";
            // 
            // AnimalInventoryReport
            // 
            this.DataSource = this.animalInventoryReportObjectSource;
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection1,
            this.detail,
            this.pageFooterSection1});
            this.Name = "AnimalInventoryReport";
            this.PageSettings.ContinuousPaper = false;
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(17D), Telerik.Reporting.Drawing.Unit.Mm(13D), Telerik.Reporting.Drawing.Unit.Mm(14D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            reportParameter1.Name = "sprache";
            reportParameter2.Name = "mandantNumber";
            this.ReportParameters.Add(reportParameter1);
            this.ReportParameters.Add(reportParameter2);
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.UnitOfMeasure = Telerik.Reporting.Drawing.UnitType.Mm;
            this.Width = Telerik.Reporting.Drawing.Unit.Mm(175D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private  Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private  Telerik.Reporting.DetailSection detail;
        private  Telerik.Reporting.PageFooterSection pageFooterSection1;
        private  Telerik.Reporting.ObjectDataSource animalInventoryReportObjectSource;
        private  Telerik.Reporting.TextBox textBox1;
        private  Telerik.Reporting.TextBox txtPageNumber;
        private  Telerik.Reporting.TextBox txtInfoFusszeile;
        internal Telerik.Reporting.TextBox txtMandantNr;
        private  Telerik.Reporting.TextBox txtTitel;
    }
}
