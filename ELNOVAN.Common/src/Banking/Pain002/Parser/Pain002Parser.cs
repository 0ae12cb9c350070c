/*
 * Deserializes a pain.002 customer payment status report into the Document model and either
 * renders it as a two-column HTML table or reduces it to a TransferJournalLogViewType verdict.
 * Load catches every exception and returns null, so the same call serves as format detection for
 * Pain002Validator and as the failure signal here. ConvertToHtml walks the report top down: group
 * header, original group status with reasons, then each payment block and its transactions, with a
 * labelled divider row opening each section. Rows pass through LogGeneric, whose red highlighting
 * can set ShowErrorHint, and that flag is read only after the table is finished.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using DorsaTo.eBanking.DAL.ISO20022.Pain002;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Banking.Pain002.Parser
{
    internal class Pain002Parser : IResponseFormatParser
    {
        #region Properties
        /// <summary>
        /// Set by LogGeneric when a highlighted row asks for the hint; nothing in this class resets
        /// it, so one instance serves one conversion.
        /// </summary>
        public bool ShowErrorHint { get; private set; }
        /// <summary>
        /// Read by LogFehlermeldung, which turns a non-empty value into an extra table row.
        /// </summary>
        public string ErrorMessage { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Any deserialization error, such as malformed XML or an unexpected root element, is
        /// swallowed and reported as null; callers treat null as "not pain.002".
        /// </summary>
        public static Document Load(string content)
        {
            using (TextReader reader = new StringReader(content))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Document));
                    return serializer.Deserialize(reader) as Document;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public string ConvertToHtml(string content)
        {
            // Content that does not deserialize produces null rather than an empty table.
            var doc = Load(content);
            if (doc != null)
            {
                // The head template opens the paragraph and table and adds a spacer row; the
                // matching foot template is appended near the end, so every document yields
                // balanced markup.
                string html = m_TableHeadTemplate;


                // Divider rows are appended directly rather than through LogGeneric, so a section
                // label appears even when none of its value rows do; the label text is inserted
                // unencoded.
                html += "<tr><td colspan=\"2\"><div style=\"float: right\">" + BankingLocalization.ALevel + "</div><hr style=\"clear: none; position: relative; top: 0.5em;\"></td></tr>";
                // Initialisierung der GroupStatus
                html += LogGeneric(BankingLocalization.Meldungsreferenz, doc.CstmrPmtStsRpt.GrpHdr.MsgId, false);
                // Only the date part of CreDtTm is shown, formatted with the current culture's
                // long date pattern.
                html += LogGeneric(BankingLocalization.Erstellungsdatum, doc.CstmrPmtStsRpt.GrpHdr.CreDtTm.ToLongDateString(), false);
                // A missing initiating party gives a null value, which LogGeneric turns into no
                // row.
                html += LogGeneric(BankingLocalization.NameAbsender, doc.CstmrPmtStsRpt.GrpHdr.InitgPty?.Nm, false);

                // Id.Item holds one choice of identification; only an organisation identification
                // with a BIC or BEI yields a row, and any other kind is skipped.
                var id = doc.CstmrPmtStsRpt?.GrpHdr?.InitgPty?.Id?.Item as OrganisationIdentification4CH;
                if (id != null && id.BICOrBEI != null)
                {
                    html += LogGeneric(BankingLocalization.AbsenderIdentifikation, id.BICOrBEI, false);
                }

                html += "<tr><td colspan=\"2\"><div style=\"float: right\">" + BankingLocalization.BLevel + "</div><hr style=\"clear: none; position: relative; top: 0.5em;\"></td></tr>";
                html += LogGeneric(BankingLocalization.Meldungsidentifikation, doc.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgId, false);
                html += LogGeneric(BankingLocalization.NameMeldung, doc.CstmrPmtStsRpt.OrgnlGrpInfAndSts.OrgnlMsgNmId, false);
            
                // The group status and its reasons are emitted only when the optional status
                // element was present, as the serializer signals through GrpStsSpecified.
                if (doc.CstmrPmtStsRpt.OrgnlGrpInfAndSts.GrpStsSpecified)
                {
                    // Acceptance codes give plain rows. PART, PDNG and RCVD give red rows that
                    // also raise ShowErrorHint. RJCT is red but passes false, so it does not raise
                    // the hint. Codes outside these nine produce no status row.
                    switch (doc.CstmrPmtStsRpt.OrgnlGrpInfAndSts.GrpSts)
                    {
                        case TransactionGroupStatus3Code.ACCP:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "ACCP: " + BankingLocalization.ACCP, false);
                            break;
                        case TransactionGroupStatus3Code.ACSC:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "ACSC: " + BankingLocalization.ACSC, false);
                            break;
                        case TransactionGroupStatus3Code.ACSP:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "ACSP: " + BankingLocalization.ACSP, false);
                            break;
                        case TransactionGroupStatus3Code.ACTC:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "ACTC: " + BankingLocalization.ACTC, false);
                            break;
                        case TransactionGroupStatus3Code.ACWC:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "ACWC: " + BankingLocalization.ACWC, false);
                            break;
                        case TransactionGroupStatus3Code.PART:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "PART: " + BankingLocalization.PART, true);
                            break;
                        case TransactionGroupStatus3Code.PDNG:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "PDNG: " + BankingLocalization.PDGN, true);
                            break;
                        case TransactionGroupStatus3Code.RCVD:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "RCVD: " + BankingLocalization.RCVD, true);
                            break;
                        case TransactionGroupStatus3Code.RJCT:
                            html += LogGeneric(BankingLocalization.Gruppenstatus, "RJCT: " + BankingLocalization.RJCTgrp, true, false);
                            break;
                    }

                    // Initialisierung der GroupStatus/Reason
                    if (doc.CstmrPmtStsRpt.OrgnlGrpInfAndSts.StsRsnInf != null)
                    {
                        foreach (var sri in doc.CstmrPmtStsRpt.OrgnlGrpInfAndSts.StsRsnInf)
                        {
                            if (sri.Rsn != null)
                            {
                                // The reason code doubles as a resource key; an unknown code, say
                                // XYZ, is shown as "XYZ: " followed by the UnbekannterCode text
                                // and XYZ again.
                                var text = BankingLocalization.ResourceManager.GetString(sri.Rsn.Item) ?? BankingLocalization.UnbekannterCode + " " + sri.Rsn.Item;
                                html += LogGeneric(BankingLocalization.Fehler, sri.Rsn.Item + ": " + text, false);
                            }
                        }
                    }
                }

                // Initialisierung der Transaktionsstatus
                if (doc.CstmrPmtStsRpt.OrgnlPmtInfAndSts != null)
                {
                    foreach (var item in doc.CstmrPmtStsRpt.OrgnlPmtInfAndSts)
                    {
                        // A payment block without a status is skipped entirely, including its
                        // reasons and transactions.
                        if (item.PmtInfStsSpecified)
                        {
                            html += "<tr><td colspan=\"2\"><div style=\"float: right\">" + BankingLocalization.CLevel + "</div><hr style=\"clear: none; position: relative; top: 0.5em;\"></td></tr>";
                            html += LogGeneric(BankingLocalization.Zahlungsidentifikation, item.OrgnlPmtInfId, false);
                            // Same colouring rules as the group status, but a rejected block uses
                            // the RJCTpmt text instead of RJCTgrp.
                            switch (item.PmtInfSts)
                            {
                                case TransactionGroupStatus3Code.ACCP:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "ACCP: " + BankingLocalization.ACCP, false);
                                    break;
                                case TransactionGroupStatus3Code.ACSC:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "ACSC: " + BankingLocalization.ACSC, false);
                                    break;
                                case TransactionGroupStatus3Code.ACSP:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "ACSP: " + BankingLocalization.ACSP, false);
                                    break;
                                case TransactionGroupStatus3Code.ACTC:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "ACTC: " + BankingLocalization.ACTC, false);
                                    break;
                                case TransactionGroupStatus3Code.ACWC:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "ACWC: " + BankingLocalization.ACWC, false);
                                    break;
                                case TransactionGroupStatus3Code.PART:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "PART: " + BankingLocalization.PART, true);
                                    break;
                                case TransactionGroupStatus3Code.PDNG:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "PDNG: " + BankingLocalization.PDGN, true);
                                    break;
                                case TransactionGroupStatus3Code.RCVD:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "RCVD: " + BankingLocalization.RCVD, true);
                                    break;
                                case TransactionGroupStatus3Code.RJCT:
                                    html += LogGeneric(BankingLocalization.Statusmeldung, "RJCT: " + BankingLocalization.RJCTpmt, true, false);
                                    break;
                                default:
                                    break;
                            }

                            // Transaktionsstatus/Reason
                            if (item.StsRsnInf != null)
                            {
                                foreach (var sri in item.StsRsnInf)
                                {
                                    if (sri.Rsn != null)
                                    {
                                        var text = BankingLocalization.ResourceManager.GetString(sri.Rsn.Item) ?? BankingLocalization.UnbekannterCode + " " + sri.Rsn.Item;
                                        html += LogGeneric(BankingLocalization.Fehler, sri.Rsn.Item + ": " + text, false);
                                    }
                                }
                            }

                            // TransaktionsInformation
                            if (item.TxInfAndSts != null)
                            {
                                foreach (var txinf in item.TxInfAndSts)
                                {
                                    // Every transaction gets its own divider labelled with DLevel,
                                    // whether or not any of its rows follow.
                                    html += "<tr><td colspan=\"2\"><div style=\"float: right\">" + BankingLocalization.DLevel + "</div><hr style=\"clear: none; position: relative; top: 0.5em;\"></td></tr>";
                                    html += LogGeneric(BankingLocalization.Transaktionsidentifikation, txinf.OrgnlInstrId, false);
                                    html += LogGeneric(BankingLocalization.NameTransaktion, txinf.OrgnlEndToEndId, false);
                                    // A rejected transaction is red without raising the hint. Any
                                    // other status uses its enum name as a resource key; if no
                                    // resource exists, the value is still a non-empty "CODE: ", so
                                    // the row appears with no description.
                                    if (txinf.TxSts == TransactionIndividualStatus3CodeCH.RJCT)
                                    {
                                        html += LogGeneric(BankingLocalization.Transaktionsstatus, txinf.TxSts.ToString() + ": " + BankingLocalization.RJCTpmt, true, false);
                                    }
                                    else {
                                        html += LogGeneric(BankingLocalization.Transaktionsstatus, txinf.TxSts.ToString() + ": " + BankingLocalization.ResourceManager.GetString(txinf.TxSts.ToString()), false);
                                    }

                                    // Transaktions/Reason

                                    if (txinf.StsRsnInf != null)
                                    {
                                        foreach (var sri in txinf.StsRsnInf)
                                        {
                                            if (sri.Rsn != null)
                                            {
                                                var text = BankingLocalization.ResourceManager.GetString(sri.Rsn.Item) ?? BankingLocalization.UnbekannterCode + " " + sri.Rsn.Item;
                                                html += LogGeneric(BankingLocalization.Fehler, sri.Rsn.Item + ": " + text, false);
                                            }
                                        }
                                    }

                                    // Reference and account rows appear only when the transaction
                                    // carried an explicit status, whichever status it was.
                                    if (txinf.TxStsSpecified)
                                    {
                                        var txRef = txinf.OrgnlTxRef;
                                        if (txRef?.RmtInf?.Strd != null)
                                        {
                                            foreach (var structuredRemittance in txRef.RmtInf.Strd)
                                            {
                                                if (structuredRemittance.CdtrRefInf?.Ref != null)
                                                {
                                                    // Each structured remittance entry with a creditor
                                                    // reference adds its own row, so several references
                                                    // give several rows.
                                                    html += LogGeneric(BankingLocalization.UngueltigeReferenznummer, structuredRemittance.CdtrRefInf.Ref, false);
                                                }
                                            }
                                        }

                                        if (txRef?.CdtrAcct != null)
                                        {
                                            var acct = txRef.CdtrAcct;
                                            if (acct.Id != null)
                                            {
                                                // The account id is a choice element; whatever
                                                // object Item holds is shown through its ToString
                                                // result.
                                                html += LogGeneric(BankingLocalization.Kontonummer, acct.Id.Item.ToString(), false);
                                            }
                                        }


                                    }
                                }
                            }
                        }
                    }
                }

                // The error message row goes inside the table, before the foot closes it.
                html += LogFehlermeldung();

                html += m_TableFootTemplate;
                // The hint paragraph follows the closed table and must come last, because
                // ShowErrorHint is only final once every row has passed through LogGeneric.
                html += LogShowFehlerHinweis();  

                return html;
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string for a null or empty value, so optional fields need no checks by
        /// the caller. The label is inserted as given and only the value is HTML-encoded.
        /// showFehlerHinweis matters only for red rows, where true raises ShowErrorHint.
        /// </summary>
        private string LogGeneric(string bezeichnung, string wert, bool redBackColor, bool showFehlerHinweis = true)
        {
            if (!string.IsNullOrEmpty(wert))
            {
                var tpl = m_TableRowTemplate;
                if(redBackColor)
                {
                    if(showFehlerHinweis) { ShowErrorHint = true; }
                    // Relies on the row template containing the literal <tr> exactly once; if that
                    // tag changes in the template, no row is coloured.
                    tpl = tpl.Replace("<tr>", "<tr style=\"background-color: #FFB2B2;\">");
                }
                // Encoding the value keeps characters such as < and & in report data from being
                // read as markup.
                return string.Format(tpl, bezeichnung, WebUtility.HtmlEncode(wert));
                    
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the plain row template, so an error message never raises ShowErrorHint.
        /// </summary>
        private string LogFehlermeldung() {
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                return string.Format(m_TableRowTemplate, BankingLocalization.TransferRückmeldungBL17, WebUtility.HtmlEncode(ErrorMessage));
            }
            return string.Empty;

        }
        /// <summary>
        /// Emits one centred paragraph, in the same red as highlighted rows, when any row requested
        /// the hint, and nothing otherwise.
        /// </summary>
        private string LogShowFehlerHinweis()
        {
            if (ShowErrorHint)
            {
                return "<p style=\"text-align: center; background-color: #FFB2B2;\">"+ BankingLocalization.TransferRückmeldungBL18 + "</p>";
            }
            return string.Empty;

        }

        public async Task<string> ConvertToHtmlAsync(string fileContent)
        {
            // Runs the synchronous conversion on a thread-pool thread, so ShowErrorHint is written
            // from that thread.
            return await Task.Run(() => ConvertToHtml(fileContent));
        }

        public async Task<TransferJournalLogViewType> IsValidResponse(string fileContent)
        {
            // Deserialization also runs on the thread pool; a null document falls through to None.
            var doc = await Task.Run(() => Load(fileContent));
            if (doc != null)
            {
                // Only ACCP, ACSC, ACSP, ACTC and ACWC count as accepted, PART as partly and RJCT
                // as rejected. Without a group status the payment blocks decide: all rejected,
                // some rejected, or else the first block's status; without either the verdict is None.
                var group = doc.CstmrPmtStsRpt?.OrgnlGrpInfAndSts;
                // A nullable status keeps "no group status" distinct from every real code.
                var status = group?.GrpStsSpecified == true ? group.GrpSts : (TransactionGroupStatus3Code?)null;
                var blocks = doc.CstmrPmtStsRpt?.OrgnlPmtInfAndSts?.Where(p => p.PmtInfStsSpecified).Select(p => p.PmtInfSts).ToList();
                // A present group status wins over the blocks, so a group ACCP with a rejected
                // block still counts as valid. Blocks alone: [ACCP, RJCT] has a rejection but not
                // all, giving PART; [RJCT, RJCT] gives RJCT; [PDNG, ACCP] falls back to blocks[0],
                // PDNG.
                if (status == null && blocks?.Count > 0)
                {
                    status = blocks.All(b => b == TransactionGroupStatus3Code.RJCT) ? TransactionGroupStatus3Code.RJCT
                        : blocks.Any(b => b == TransactionGroupStatus3Code.RJCT || b == TransactionGroupStatus3Code.PART) ? TransactionGroupStatus3Code.PART : blocks[0];
                }

                // PDNG and RCVD match no case and end as None, although ConvertToHtml highlights
                // them.
                switch (status)
                {
                    case TransactionGroupStatus3Code.ACCP:
                    case TransactionGroupStatus3Code.ACSC:
                    case TransactionGroupStatus3Code.ACSP:
                    case TransactionGroupStatus3Code.ACTC:
                    case TransactionGroupStatus3Code.ACWC:
                        return TransferJournalLogViewType.ValidOrders;
                    case TransactionGroupStatus3Code.PART:
                        return TransferJournalLogViewType.PartiallyValidProcessingErrorsAndOrders;
                    case TransactionGroupStatus3Code.RJCT:
                        return TransferJournalLogViewType.NotValidProcessingErrorsAndOrders;
                }
            }

            return TransferJournalLogViewType.None;
        }

        #endregion

        #region Privat

        /// <summary>
        /// Opens a paragraph and a full-width table whose spacer row sets the column widths for the
        /// rows that follow.
        /// </summary>
        static string m_TableHeadTemplate = @"<p><table width=""100%"" border=""0"" cellpadding=""3"" cellspacing=""0"" valign=""top""><tr><td>&nbsp;</td><td width=""100%"">&nbsp;</td></tr>";
  /// <summary>
  /// {0} takes the unwrapped label and {1} the bold value; the literal &lt;tr&gt; here is the tag
  /// LogGeneric replaces to colour a row.
  /// </summary>
  static string m_TableRowTemplate = @"<tr><td style=""white-space: nowrap; vertical-align: top"">{0}</td><td style=""font-weight: bold"">{1}</td></tr>";
  /// <summary>
  /// Adds a closing spacer row, then closes the table and the paragraph opened by the head
  /// template.
  /// </summary>
  static string m_TableFootTemplate = @"<tr><td>&nbsp;</td><td>&nbsp;</td></tr></table></p>";
        #endregion
    }
}
