using System;
using System.Security.Cryptography;
using System.Text;

namespace DMSArchiw
{
    /// <summary>
    /// Reversible password coding for the values kept in the database and the registry. The
    /// key is the login the password belongs to; "" stays "".
    /// </summary>
    public static class FunHas
    {
        private static readonly byte[] Sol = Encoding.ASCII.GetBytes("DMSArchiw.Haslo");

        public static string HasloKoduj(string haslo, string klucz)
        {
            if (string.IsNullOrEmpty(haslo)) return "";
            using (Aes aes = Szyfr(klucz))
            using (ICryptoTransform t = aes.CreateEncryptor())
            {
                byte[] dane = Encoding.UTF8.GetBytes(haslo);
                return Convert.ToBase64String(t.TransformFinalBlock(dane, 0, dane.Length));
            }
        }

        public static string HasloDekoduj(string zakodowane, string klucz)
        {
            if (string.IsNullOrEmpty(zakodowane)) return "";
            try
            {
                using (Aes aes = Szyfr(klucz))
                using (ICryptoTransform t = aes.CreateDecryptor())
                {
                    byte[] dane = Convert.FromBase64String(zakodowane);
                    return Encoding.UTF8.GetString(t.TransformFinalBlock(dane, 0, dane.Length));
                }
            }
            catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
            {
                // Coded under another key (the login changed since): it reads as no password.
                return "";
            }
        }

        private static Aes Szyfr(string klucz)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes("DMSArchiw" + klucz, Sol, 1000))
            {
                aes.Key = kdf.GetBytes(32);
                aes.IV = kdf.GetBytes(16);
            }
            return aes;
        }
    }
}
