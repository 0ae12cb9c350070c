/*
 * Validates an EZAG file the way the DTA validator does: begin and end on the file, one Validate
 * call per transaction, and collected errors.
 */
using System.Collections.Generic;

namespace ELNOVAN.Common.Banking.EZAG
{
    public interface IEZAGValidator
    {
        bool ValidationSuccessfull { get; }
        IList<IValidationError> ValidationErrors { get; }

        void BeginValidate(IEZAGFile file);

        void Validate(IEZAGTransaction transaction);

        void EndValidate(IEZAGFile file);
    }
}
