using System;
using System.Security.Cryptography;
using System.Text;

namespace ELNOVAN.UI.Shell
{
    /// <summary>
    /// Protects the remembered password in the user's settings: the text is encrypted for the
    /// current Windows user and stored as Base64.
    /// </summary>
    public static class CryptoHelper
    {
        public static string EncryptText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encrypted);
        }

        /// <summary>
        /// Gives an empty text for an empty value and for one that was not encrypted by this user.
        /// </summary>
        public static string DecryptText(string encryptedText)
        {
            if (string.IsNullOrEmpty(encryptedText))
            {
                return string.Empty;
            }

            try
            {
                byte[] decrypted = ProtectedData.Unprotect(Convert.FromBase64String(encryptedText), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(decrypted);
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                return string.Empty;
            }
        }
    }
}
