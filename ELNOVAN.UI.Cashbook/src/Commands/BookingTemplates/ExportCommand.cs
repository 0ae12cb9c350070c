/*
 * Writes every booking template shown in the view model to an XML file the user chooses.
 * BeforeExecute asks for the target path with a save-file dialog and stores it in fileName.
 * ExecuteAsync builds the XML in memory and writes it, and ExecuteAsyncCompleted reports success
 * or the error. Each phase re-checks CanExecute and a non-blank fileName, so when no path comes
 * back the busy flag is never raised and no work or message follows. A failure reaches completion
 * as an Exception stored in the event args' Result, not as a thrown error.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  public class ExportCommand : BaseBackgroundWorkerCommand
  {
    #region Fields
    private readonly BookingTemplatesViewModel viewModel;
    /// <summary>
    /// Shared by the three phases and set only in BeforeExecute.
    /// </summary>
    private string fileName;
    #endregion
    #region Constructor
    public ExportCommand(BookingTemplatesViewModel viewModel)
    {
      this.viewModel = viewModel;
    }
    #endregion
    #region Implementation of BaseBackgroundWorkerCommand

    public override bool CanExecute(object parameter)
    {
      return viewModel != null && viewModel.BookingTemplates.Any();
    }

    public override void BeforeExecute(object parameter)
    {
      base.BeforeExecute(parameter);
      this.fileName = DialogService.Current.SaveFileDialog(CashbookLocalization.ExportCommandFileDialogTitle,
        CashbookLocalization.ExportCommandFileName, CashbookLocalization.ImportCommandFileExtension,
        CashbookLocalization.ImportCommandFileFilter);
      if (CanExecute(parameter) && !string.IsNullOrWhiteSpace(this.fileName))
      {
        viewModel.CashbookViewModel.IsBusy = true;
      }
    }

    public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
    {
      if (CanExecute(parameter) && !string.IsNullOrWhiteSpace(this.fileName))
      {
        try
        {
          StringBuilder sb = new StringBuilder();
          using (XmlWriter writer = XmlWriter.Create(sb))
          {
            writer.WriteStartDocument();

            // These element names must match the XPath and element names that ImportCommand reads
            // back.
            writer.WriteStartElement("Buchungsvorlagen");

            foreach (BuchungVorlage bookingTemplate in viewModel.BookingTemplates)
            {
              writer.WriteStartElement("Buchungsvorlage");

              writer.WriteElementString("Buchungstext", bookingTemplate.Buchungstext);
              writer.WriteElementString("Konto", bookingTemplate.Konto);
              writer.WriteElementString("Gegenkonto", bookingTemplate.Gegenkonto);
              // Soll, Haben, SteuerArt, SteuerSatz and SteuerBetrag are nullable, since
              // ImportCommand assigns nullable values to them. ToString on a null one gives an
              // empty string, which ImportCommand reads back as null. Numbers use the current
              // culture, so 12.5 is written as "12,5" under a comma-decimal culture and reads back
              // only where Parse expects the same separator.
              writer.WriteElementString("Soll", bookingTemplate.Soll.ToString());
              writer.WriteElementString("Haben", bookingTemplate.Haben.ToString());
              writer.WriteElementString("Journal", bookingTemplate.Journal);
              writer.WriteElementString("SteuerArt", bookingTemplate.SteuerArt.ToString());
              writer.WriteElementString("SteuerCode", bookingTemplate.SteuerCode);
              writer.WriteElementString("SteuerSatz", bookingTemplate.SteuerSatz.ToString());
              writer.WriteElementString("SteuerBetrag", bookingTemplate.SteuerBetrag.ToString());
              writer.WriteElementString("Kostentraeger", bookingTemplate.Kostenträger);

              writer.WriteEndElement();
            }

            writer.WriteEndElement();

            writer.WriteEndDocument();
          }

          File.WriteAllText(this.fileName, sb.ToString());
        }
        catch (Exception ex)
        {
          eventArgs.Result = ex;
        }
      }
    }

    public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
    {
      if (CanExecute(parameter) && !string.IsNullOrWhiteSpace(this.fileName))
      {
        viewModel.CashbookViewModel.IsBusy = false;

        Exception ex = e.Result as Exception;
        if (ex != null)
        {
          DialogService.Current.Alert(string.Format(CashbookLocalization.ExportEndedWithErrors, this.fileName, ex.Message),
            CashbookLocalization.ExportEndedWithErrorsTitle);
        }
        else
        {
          DialogService.Current.Alert(string.Format(CashbookLocalization.ExportSuccessfullyFinished, this.fileName),
            CashbookLocalization.ExportSuccessfullyFinishedTitle);
        }
      }
    }
    #endregion
  }
}
