/*
 * Declares a single read-only message describing one validation error.
 */
namespace ELNOVAN.Common.Banking
{
    public interface IValidationError
    {
        string ErrorMessage { get; }
    }
}
