namespace ELNOVAN.UI.Common.Helper
{
    /// <summary>
    /// Serializer helper for objects of type T. The booking-template screen holds one; nothing calls
    /// a member of it.
    /// </summary>
    public class ObjectSerializerHelper<T>
    {
    }
}
