/*
 * Exposes one read-only flag reporting whether the object has errors.
 */
namespace ELNOVAN.Common.Interfaces
{
    public interface IBindableBase
    {
        bool HasErrors { get; }
    }
}
