/*
 * Describes a DTA payment file that holds transactions, writes itself as text and accepts a
 * validator.
 */
using System.Collections.Generic;
using System.IO;

namespace ELNOVAN.Common.Banking.DTA
{
    public interface IDTAFile
    {
        IList<IDTATransaction> Transactions { get; }
        string FileContent { get; }
        void Serialize(TextWriter writer);
        void AcceptDTAValidator(IDTAValidator dtaValidator);
        void AddTransaction(IDTATransaction transaction);
    }
}
