/*
 * Loads booking templates from an XML file of the layout ExportCommand writes, and either appends
 * them to the stored ones or replaces them. BeforeExecute asks for confirmation with a text that
 * depends on the replace flag; only when that is confirmed does it ask for the file and raise the
 * busy flag. ExecuteAsync parses all templates first, then deletes the existing ones in replace
 * mode, saves the new ones, reloads the full list and wraps it in an ImportCommandResult; any
 * exception becomes a failed result carrying its message. ExecuteAsyncCompleted rebuilds the view
 * model's list from that result and reports the outcome.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Telerik.Windows.Diagrams.Core;
using XmlDataDocument = System.Xml.XmlDocument;

namespace ELNOVAN.UI.Cashbook.Commands.BookingTemplates
{
  public class ImportCommand : BaseBackgroundWorkerCommand
  {
    #region Fields
    private readonly BookingTemplatesViewModel viewModel;
    /// <summary>
    /// Fixed per instance: true replaces the existing templates, false appends to them.
    /// </summary>
    private readonly bool deleteOtherBookingTemplates;
    /// <summary>
    /// Set on each run by the confirmation dialog; ExecuteAsync does nothing unless it is true.
    /// </summary>
    private bool isConfirmed;
    private string fileName;
    #endregion
    #region Constructor
    public ImportCommand(BookingTemplatesViewModel viewModel, bool deleteOtherBookingTemplates)
    {
      this.viewModel = viewModel;
      this.deleteOtherBookingTemplates = deleteOtherBookingTemplates;
    }
    #endregion
    #region Implementation of BaseBackgroundWorkerCommand

    /// <summary>
    /// Can This Command be execute ?
    /// </summary>
    /// <param name="parameter">Command Parameter</param>
    public override bool CanExecute(object parameter)
    {
      return viewModel != null;
    }

    public override void BeforeExecute(object parameter)
    {
      base.BeforeExecute(parameter);
      // Confirmation
      if (this.deleteOtherBookingTemplates)
      {
        this.isConfirmed = DialogService.Current.Confirm(CashbookLocalization.ImportAndDeleteCommandDescription,
          CashbookLocalization.ImportAndDeleteCommandTitle);
      }
      else
      {
        this.isConfirmed = DialogService.Current.Confirm(CashbookLocalization.ImportAndAppendCommandDescription,
          CashbookLocalization.ImportAndAppendCommandTitle);
      }
      if (this.isConfirmed)
      {
        this.fileName = DialogService.Current.OpenFileDialog(CashbookLocalization.ImportCommandFileDialogTitle,
          CashbookLocalization.ImportCommandFileName, CashbookLocalization.ImportCommandFileExtension, 
          CashbookLocalization.ImportCommandFileFilter);
        viewModel.CashbookViewModel.IsBusy = true;
      }
    }

    public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
    {
      // Without confirmation or a file name no Result is set, so ExecuteAsyncCompleted only clears
      // the busy flag and shows no message.
      if (CanExecute(parameter) && this.isConfirmed && !string.IsNullOrEmpty(this.fileName))
      {
        ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();

        try
        {
          var newBookingTemplates = new List<BuchungVorlage>();

          XmlDataDocument xmlDataDocument = new XmlDataDocument();
          // XmlDataDocument is an alias for System.Xml.XmlDocument here. With no resolver,
          // external resources that the file references, such as an external DTD, are not loaded.
          xmlDataDocument.XmlResolver = null;
          xmlDataDocument.LoadXml(File.ReadAllText(this.fileName));

          // Only Buchungsvorlage children of a Buchungsvorlagen root are read. A file with any
          // other root gives no nodes and an empty import, and in replace mode the existing
          // templates are still deleted.
          var nodes = xmlDataDocument.SelectNodes("/Buchungsvorlagen/Buchungsvorlage");
          foreach (XmlNode node in nodes)
          {
            // "Buchungsvorlage" Class
            newBookingTemplates.Add(new BuchungVorlage()
            {
              Buchungstext = GetString(node, "Buchungstext"),
              Konto = GetString(node, "Konto"),
              Gegenkonto = GetString(node, "Gegenkonto"),
              Soll = GetDecimal(node, "Soll"),
              Haben = GetDecimal(node, "Haben"),
              Journal = GetString(node, "Journal"),
              SteuerArt = GetInt(node, "SteuerArt"),
              SteuerCode = GetString(node, "SteuerCode"),
              SteuerSatz = GetDecimal(node, "SteuerSatz"),
              SteuerBetrag = GetDecimal(node, "SteuerBetrag"),
              Kostenträger = GetString(node, "Kostentraeger")
            });
          }

          // In replace mode the existing templates are deleted once the file has been read and
          // parsed, so a file that fails to load or parse leaves them in place.
          if (this.deleteOtherBookingTemplates)
          {
            viewModel.BookingTemplates.ForEach(b => cashbook.DeleteBookingTemplate(b, SecurityUserCache.Current));
          }

          newBookingTemplates.ForEach(b => cashbook.SaveBookingTemplate(b, SecurityUserCache.Current));

          //Get All BookingTemplate.
          var allBookTemplates = cashbook.GetBookingTemplates(SecurityUserCache.Current.CurrentMandantID);

          eventArgs.Result = new ImportCommandResult()
          {
            BookingTemplates = allBookTemplates,
            Success = true
          };
        }
        catch (Exception ex)
        {
          eventArgs.Result = new ImportCommandResult()
          {
            ErrorMessage = ex.Message,
            Success = false
          };
        }
      }
    }

    public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
    {
      // Cleared before the result check, so the flag also drops when ExecuteAsync set no result.
      viewModel.CashbookViewModel.IsBusy = false;

      var result = e.Result as ImportCommandResult;
      if (result != null)
      {
        if (result.Success)
        {
          viewModel.BookingTemplates.Clear();

          if (result.BookingTemplates.Count > 0)
          {
            result.BookingTemplates.ForEach(a => viewModel.BookingTemplates.Add(a));
          }

          viewModel.CurrentBookingTemplate = new BuchungVorlage();

          DialogService.Current.Alert(CashbookLocalization.ImportSuccessfulDescription,
            CashbookLocalization.ImportSuccessfulTitle);
        }
        else
        {
          DialogService.Current.Alert(string.Format(CashbookLocalization.ImportNotSuccessfulDescription, result.ErrorMessage),
            CashbookLocalization.ImportNotSuccessfulTitle);
        }
      }
    }
    #endregion
    #region Help Method

    /// <summary>
    /// Text that is empty or not a whole number yields null instead of failing the import; for
    /// example "7" gives 7, while "" and "7.5" give null.
    /// </summary>
    private static int? GetInt(XmlNode node, string elementName)
    {
      var value = GetString(node, elementName);

      try
      {
        return int.Parse(value);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Works like GetInt for decimals. decimal.Parse uses the current culture, so the decimal
    /// separator it expects depends on that culture, and text it cannot parse gives null.
    /// </summary>
    private static decimal? GetDecimal(XmlNode node, string elementName)
    {
      var value = GetString(node, elementName);

      try
      {
        return decimal.Parse(value);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// The element is looked up relative to the template node. If the element is absent,
    /// SelectSingleNode returns null and the InnerText access throws; ExecuteAsync turns that into
    /// a failed import of the whole file.
    /// </summary>
    private static string GetString(XmlNode node, string elementName)
    {
      return node.SelectSingleNode(elementName).InnerText;
    }
    #endregion
  }
}
