// Stand-in for the string extensions of the helper library the dialog was written against (not served here).
// EncryptRSA/DecryptRSA do real RSA with the key kept in the key container that `key` names.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Sunny.UI
{
    public static class Extensions
    {
        public static string Left(this string s, int length) => s.Substring(0, Math.Min(length, s.Length));

        public static string Right(this string s, int length) => s.Substring(s.Length - Math.Min(length, s.Length));

        public static string GetBetween(this string s, string start, string end)
        {
            int from = s.IndexOf(start);
            if (from < 0) return "";
            from += start.Length;
            int to = s.IndexOf(end, from);
            return to < 0 ? "" : s.Substring(from, to - from);
        }

        // An empty key uses one fixed container: on Mono an empty container name gives a new random key each time.
        private static RSACryptoServiceProvider Rsa(string key) =>
            new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key == "" ? "Extensions.RSA" : key });

        public static string EncryptRSA(this string s, string key)
        {
            using (var rsa = Rsa(key)) return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(s), false));
        }

        public static string DecryptRSA(this string s, string key)
        {
            using (var rsa = Rsa(key)) return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(s), false));
        }
    }
}
