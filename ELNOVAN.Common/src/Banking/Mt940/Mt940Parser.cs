using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace ELNOVAN.Common.Banking.Mt940
{
    public static class Mt940Parser
    {
        #region Methods

        /// <summary>
        /// Splits the text into entries and each entry into statement stacks and transactions. An
        /// exception inside one entry skips only that entry.
        /// </summary>
        public static Mt940ParseResult Parse(string text)
        {
            // each entry starts with "{1" and ends with "-}"
            Regex transactionEntryIdentificationPattern = new Regex(@"{1[\s\S.]*?-}");
            // The lazy match ends each entry at the first "-}", so the entries never overlap.
            MatchCollection matches = transactionEntryIdentificationPattern.Matches(text);
            if (matches.Count == 0)
            {
                // Without any "{1...-}" envelope, the whole text becomes a single entry.
                Regex noTransactionEntryIdentificationPattern = new Regex(@"[\s\S.]+");
                matches = noTransactionEntryIdentificationPattern.Matches(text);
            }

            // each entry needs to start with ":xx:" where xx is a number between 01 and 90
            // after each :xx: there is a hard break
            Regex fieldPattern = new Regex(@"^:[0-9|NS]{2}.?:.*");
            // The first pattern requires the whole line to match; this one extracts only the key
            // part, e.g. ":60F:" -> "60F".
            Regex fieldNumberPattern = new Regex(@"^:[0-9|NS]{2}.?:");

            List<Mt940TransactionStack> transactions = new List<Mt940TransactionStack>();
            List<Mt940FailedEntry> failedEntries = new List<Mt940FailedEntry>();

            foreach (Match match in matches)
            {
                // parsing many entries "reuses" these
                string line = null;
                // Every stack made from this entry keeps the full entry text, not just its own
                // part.
                Mt940TransactionStack transactionStack = new Mt940TransactionStack(match.Value);
                using (StringReader stringReader = new StringReader(match.Value))
                {
                    // transaction needed for transaction references
                    Mt940Transaction transaction = new Mt940Transaction();
                    // A first transaction exists up front, so fields 61, 86 and NS always have a
                    // target.
                    transactionStack.Transactions.Add(transaction);
                    try
                    {
                        string trimmedKey = null;

                        while ((line = stringReader.ReadLine()) != null)
                        {
                            if (fieldPattern.IsMatch(line) && fieldNumberPattern.IsMatch(line))
                            {
                                trimmedKey = fieldNumberPattern.Match(line).Value.Trim(':').ToUpper();
                                // Skips the key and its two colons, e.g. ":61:2401..." gives
                                // "2401...".
                                string value = line.Substring(trimmedKey.Length + 2);

                                // entries 62 and 64 are not expected multiple times in a transactionStack and thus doesn't require a more
                                // complex parsing, entries 61 and 86 are expected multiple times per transactionStack and require to be
                                // added to the transactions list

                                if (trimmedKey == "61" || trimmedKey == "86" || trimmedKey == "NS")
                                {
                                    // entry 61 and 86 for the first transactionStack are parsed up here and will likely not have an associated entry for fieldTransactionReferenceNumber
                                    // every first entry of 61 and 86 belongs to an already existing, but this entry not yet added to transactionStack.Transactions, at this point
                                    if (transaction.Entries.ContainsKey(trimmedKey))
                                    {
                                        transaction = new Mt940Transaction();
                                        transactionStack.Transactions.Add(transaction);
                                    }

                                    transaction.Entries.Add(trimmedKey, value);
                                    continue;
                                }

                                // all other types are parsed normally
                                if ( transactionStack.Entries.ContainsKey(trimmedKey))
                                {
                                    // this is a new account statement
                                    if (transaction.Entries.Count == 0)
                                    {
                                        transactionStack.Transactions.Remove(transaction);
                                    }
                                    transactions.Add(transactionStack);
                                    transactionStack = new Mt940TransactionStack(match.Value);
                                    transaction = new Mt940Transaction();

                                    // creating the first transaction
                                    transactionStack.Transactions.Add(transaction);

                                    transactionStack.Entries.Add(trimmedKey, value);
                                }
                                else
                                {
                                    transactionStack.Entries.Add(trimmedKey, value);
                                }
                            }
                            else if (string.IsNullOrEmpty(trimmedKey) == false)
                            {
                                // some entries need to be appended if the statement contains hard breaks (field 86)
                                if (transaction.Entries.ContainsKey(trimmedKey) && !line.Contains("-}"))
                                {
                                    // continue the current entry
                                    transaction.Entries[trimmedKey] += "\n" + line;
                                }
                                else if (transactionStack.Entries.ContainsKey(trimmedKey) && !line.Contains("-}"))
                                {
                                    // continue the current entry
                                    transactionStack.Entries[trimmedKey] += "\n" + line;
                                }
                            }
                        }

                        if (transaction.Entries.Count == 0)
                        {
                            transactionStack.Transactions.Remove(transaction);
                        }
                    }
                    catch (Exception ex)
                    {
                        // the entry could not be parsed and is reported as failed
                        failedEntries.Add(new Mt940FailedEntry(match.Value, ex.Message, line));
                        // The stack that failed is not added. Stacks already closed earlier in
                        // this entry have been added and stay in the result.
                        continue;
                    }
                }

                // add all transactionStack in most cases
                transactions.Add(transactionStack);
            }

            return new Mt940ParseResult(transactions, failedEntries);
        }

        #endregion
    }
}
