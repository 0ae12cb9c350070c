namespace ELNOVAN.UI.Management.Model
{
    /// <summary>
    /// A language the user can work in: the shown name and the culture code stored in the
    /// user's Language setting.
    /// </summary>
    public class LanguageModel
    {
        public LanguageModel(string name, string languageCode)
        {
            Name = name;
            LanguageCode = languageCode;
        }

        public string Name { get; }

        public string LanguageCode { get; }
    }
}
