/*
 * Imports bank statement files that the user picks into Banking for an
 * IImportBankTransactionsViewModel, then reruns the view model's filter. MT940 files are checked
 * against the selected account number, and camt.053 files against all house banks. Both flows set
 * BankingViewModel.IsBusy while working and clear it before each alert. ReadTextAsync decodes each
 * file using the encoding that TextFileEncodingDetector reports, so both parsers receive text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using ELNOVAN.CP.Banking;
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.Camt053;
using ELNOVAN.Common.Banking.Mt940;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using System.IO;

namespace ELNOVAN.UI.Banking.Extensions
{
  using Banking = ELNOVAN.CP.Banking.Banking;
  using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;

  public static class ImportBankStatementsExtensions
  {
    /// <summary>
    /// Import an mt940 file.
    /// </summary>
    public static async Task ImportMt940Async(this IImportBankTransactionsViewModel viewModel, string selectedKontoNr)
    {
      // The file dialog starts in the user's Downloads folder; the localized default file name is
      // appended to this path.
      string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads\\");

      // Init banking
      Banking banking = new Banking();

      // Select file
      List<string> res = DialogService.Current.OpenFilesDialog(BankingLocalization.Mt940DateiAuswählenTitel, path + BankingLocalization.Mt940DateiAuswählenFileName, BankingLocalization.Mt940DateiAuswählenFileExtension, BankingLocalization.Mt940DateiAuswählenFilter, int.Parse(BankingLocalization.Mt940DateiAuswählenFilterIndex));
      // A null list means the dialog was cancelled, and nothing happens.
      if (res != null)
      {
        // Set busy
        viewModel.BankingViewModel.IsBusy = true;

        try
        {
        // Files are processed in order. Any failed check returns at once, so files already
        // imported stay imported and later ones are skipped.
        foreach (string fileName in res)
        {
          // File Stream --> Text
          string fileData = await ReadTextAsync(fileName);
          string text = fileData;

          // Parse the file
          Mt940ParseResult parseResult = await Task.Run(() =>
          {
            return Mt940Parser.Parse(text);
          });
          // A file without transaction stacks ends the whole import with a message.
          if (parseResult.TransactionStacks.Count == 0)
          {
            // Set idle
            viewModel.BankingViewModel.IsBusy = false;

            // Inform the user
            DialogService.Current.Alert(BankingLocalization.NoEntriesToImport, BankingLocalization.NoEntriesToImportTitle, false);
            return;
          }

          // Check whether the file really fits to selected bank
          List<string> conflictingConvertedAccounts = new List<string>();
          // found turns true at the first statement account that matches the selected account;
          // until then, the non-matching accounts are collected for the message.
          bool found = false;
          foreach (var mt940TransactionStack in parseResult.TransactionStacks)
          {
            string convertedAccountDescription;
            // Account given as "bank code/account number": the part before the slash is parsed as
            // an int and used to build the IBAN, so a non-numeric code throws FormatException,
            // which the catch below reports.
            if (mt940TransactionStack.AccountDescription.Contains("/"))
            {
              string[] parts = mt940TransactionStack.AccountDescription.Split('/');
              int blz = int.Parse(parts[0]);
              convertedAccountDescription = ELNOVAN.Common.Extensions.BankingExtensions.ConvertToIban(parts[1], blz);
            }
            else if (!mt940TransactionStack.AccountDescription.Contains("CH"))
            {
              // Without a slash and without "CH", the description is treated as an account number
              // and converted with bank code 769.
              convertedAccountDescription = ELNOVAN.Common.Extensions.BankingExtensions.ConvertToIban(mt940TransactionStack.AccountDescription, 769); // need some default
            }
            else
            {
              // A description containing "CH" is compared as it is.
              convertedAccountDescription = mt940TransactionStack.AccountDescription;
            }

            if (selectedKontoNr.GetIBANunformatiert() == convertedAccountDescription.GetIBANunformatiert())
            {
              found = true;
              break;
            }

            // Remember conflicting converted account
            if (!conflictingConvertedAccounts.Contains(convertedAccountDescription))
            {
              conflictingConvertedAccounts.Add(convertedAccountDescription);
            }
          }
          if (!found)
          {
            string conflictingAccounts = string.Empty;
            foreach (string conflictingConvertedAccount in conflictingConvertedAccounts)
            {
              // Joins the accounts with ", ", so accounts A and B give the text "A, B".
              conflictingAccounts = string.IsNullOrEmpty(conflictingAccounts) ? conflictingConvertedAccount : conflictingAccounts + ", " + conflictingConvertedAccount;
            }

            // Set idle
            viewModel.BankingViewModel.IsBusy = false;

            // Inform the user
            DialogService.Current.Alert(string.Format(BankingLocalization.WrongHausbankToImport, selectedKontoNr.GetIBANformatiert(), conflictingAccounts), BankingLocalization.NoEntriesToImportTitle, false);
            return;
          }

          // Only a file that passed the account check is imported, with its raw text and file
          // name.
          await banking.ImportMt940Async(SecurityUserCache.Current, fileData, fileName);
        }
        }
        catch (Exception ex)
        {
          // Set idle
          viewModel.BankingViewModel.IsBusy = false;

          // Inform the user
          DialogService.Current.Alert(ex.Message, BankingLocalization.NoEntriesToImportTitle, false);
          // Parse, conversion and import errors end the import with the exception message, and the
          // filter is not rerun.
          return;
        }

        try
        {
        // The filter is rerun once after all files, and the finally clears the busy flag even if
        // it throws.
        await viewModel.ExecuteFilter();
        }
        finally
        {
          // Set idle
          viewModel.BankingViewModel.IsBusy = false;
        }
      }
    }

    /// <summary>
    /// Import a camt.053 file
    /// </summary>
    public static async Task ImportCamt053Async(this IImportBankTransactionsViewModel viewModel, string selectedKontoNr)
    {
      string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads\\");

      // Init banking 
      Banking banking = new Banking();

      // Select file
      List<string> res = DialogService.Current.OpenFilesDialog(BankingLocalization.Camt053DateiAuswählenTitel, path + BankingLocalization.Camt053DateiAuswählenFileName, BankingLocalization.Camt053DateiAuswählenFileExtension, BankingLocalization.Camt053DateiAuswählenFilter, int.Parse(BankingLocalization.Camt053DateiAuswählenFilterIndex));
      if (res != null)
      {
        // Set busy
        viewModel.BankingViewModel.IsBusy = true;

        foreach (string fileName in res)
        {
          // Empty entries in the selection are skipped.
          if (string.IsNullOrEmpty(fileName))
          {
            continue;
          }

          // Each file has its own try. A failure shows the invalid-file message and moves on to
          // the next file, while the finally clears IsBusy after every file, so later files run
          // with the flag off.
          try
          {
            // File Stream --> Text
            string fileData = await ReadTextAsync(fileName);
            string text = fileData;

            // CheckParseAsync screens out files that are not camt.053 or have no entries before
            // the full parse runs.
            var parseResult = await Camt053Parser.CheckParseAsync(text);
            if (parseResult == Camt053ParseResult.NotCamt053)
            {
              // Set idle
              viewModel.BankingViewModel.IsBusy = false;

              // Inform the user
              DialogService.Current.Alert(BankingLocalization.InvalidCamt053File, BankingLocalization.InvalidCamt053FileTitle, false);
              // A return inside the try still runs the finally, and it ends the whole import,
              // including ExecuteFilter.
              return;
            }
            else if (parseResult == Camt053ParseResult.NoEntries)
            {
              // Set idle
              viewModel.BankingViewModel.IsBusy = false;

              // Inform the user
              DialogService.Current.Alert(BankingLocalization.NoEntriesToImport, BankingLocalization.NoEntriesToImportTitle, false);
              return;
            }

            // Parse the file
            List<Camt053Statement> camt053 = await Task.Run(() => Camt053Parser.Parse(text));
            // A file is accepted if any statement IBAN matches any house bank account, not only
            // the selected one; selectedKontoNr is used only in the message.
            var hausbanks = await Task.Run(() => banking.GetAllHausbank(SecurityUserCache.Current));

            bool found = false;
            foreach (var camt in camt053)
            {
              if (hausbanks.Any(h => h.BankKonto.GetIBANunformatiert() == camt.IbanAccountOwner.GetIBANunformatiert()))
              {
                found = true;
                break;
              }
            }
            // With no match, the message names the selected account and the first statement's
            // IBAN.
            if (!found)
            {
              // Set idle
              viewModel.BankingViewModel.IsBusy = false;

              // Inform the user
              DialogService.Current.Alert(string.Format(BankingLocalization.WrongHausbankToImport, selectedKontoNr.GetIBANformatiert(), camt053[0].IbanAccountOwner.GetIBANformatiert()), BankingLocalization.NoEntriesToImportTitle, false);
              return;
            }

            await banking.ImportCamt053Async(SecurityUserCache.Current, fileData, fileName);
          }
          catch (Exception)
          {
            // Set idle
            viewModel.BankingViewModel.IsBusy = false;

            // Inform the user
            DialogService.Current.Alert(BankingLocalization.InvalidCamt053File, BankingLocalization.InvalidCamt053FileTitle, false);
          }
          finally
          {
            // Set idle
            viewModel.BankingViewModel.IsBusy = false;
          }
        }

        // Runs after the loop, also when files failed in the catch, but not after an early return.
        await viewModel.ExecuteFilter();
      }
    }

    /// <summary>
    /// Reads the file asynchronously in 4096-byte blocks and decodes them with a single Decoder.
    /// The Decoder keeps state between blocks, so a multi-byte character split across a block
    /// boundary is still decoded correctly.
    /// </summary>
    private static async Task<string> ReadTextAsync(string filePath)
    {
      Encoding encoding = TextFileEncodingDetector.DetectTextFileEncoding(filePath);

      using (FileStream sourceStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true))
      {
        StringBuilder sb = new StringBuilder();

        Decoder decoder = encoding.GetDecoder();
        Byte[] buffer = new Byte[4096];
        // The char buffer is sized with GetMaxCharCount for a full block, so each GetChars call
        // fits into it.
        char[] chars = new char[encoding.GetMaxCharCount(buffer.Length)];
        int numRead;
        while ((numRead = await sourceStream.ReadAsync(buffer, 0, buffer.Length)) != 0)
        {
          int numChars = decoder.GetChars(buffer, 0, numRead, chars, 0);
          sb.Append(chars, 0, numChars);
        }

        return sb.ToString();
      }
    }
  }
}
