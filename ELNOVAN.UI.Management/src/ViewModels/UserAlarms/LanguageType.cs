/*
 * Alarm language, German or French, with None as the zero default.
 */
namespace ELNOVAN.UI.Management.ViewModels.UserAlarms
{
    public enum LanguageType
    {
        None,
        German,
        French
    }
}
