/*
 * Validates a DTA file: begin and end calls receive the whole file, Validate takes one
 * transaction, and errors are collected in ValidationErrors.
 */
using System.Collections.Generic;

namespace ELNOVAN.Common.Banking.DTA
{
    public interface IDTAValidator
    {
        bool ValidationSuccessfull { get; }
        IList<IValidationError> ValidationErrors { get; }

        void BeginValidate(IDTAFile file);

        void Validate(IDTATransaction transaction);

        void EndValidate(IDTAFile file);
    }
}
