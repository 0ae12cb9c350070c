/*
 * Describes an EZAG payment file, shaped like the DTA file, except that Serialize also takes a
 * Hausbank.
 */
using System.Collections.Generic;
using System.IO;

namespace ELNOVAN.Common.Banking.EZAG
{
    public interface IEZAGFile
    {
        IList<IEZAGTransaction> Transactions { get; }

        string FileContent { get; }

        void Serialize(TextWriter writer, Hausbank hausbank);

        void AcceptEZAGValidator(IEZAGValidator ezagValidator);

        void AddTransaction(IEZAGTransaction transaction);
    }
}
