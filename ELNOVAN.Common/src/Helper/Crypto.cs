/*
 * Hashes a string by encoding it as UTF-8, taking its SHA-1 digest and returning the 20 digest
 * bytes as Base64 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ELNOVAN.Common.Helper
{
    public class Crypto
    {
        public static string ComputeHash(string password)
        {
            var sha = new SHA1CryptoServiceProvider();
            var hashBytes = Encoding.UTF8.GetBytes(password);
            var result = sha.ComputeHash(hashBytes);

            return Convert.ToBase64String(result);
        }
    }
}
