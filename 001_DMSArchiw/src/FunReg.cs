/*
 * Keeps the program's settings and stored connections under the current Windows user's registry
 * hive. Reads open keys read-only and fall back to the caller's default, or false, when a key is
 * missing. Saves create the key path as needed; on an exception they report through
 * SystemFunctions.ErrorHandler and return false. Passwords are stored through FunHas, encoded with
 * the connection's login, so the login is read before the password. Sciezka builds every key path
 * from a base key and an optional subkey.
 */
using System;
using Microsoft.Win32;

namespace DMSArchiw
{
    /// <summary>
    /// Settings in the registry of the current Windows user: HKCU\Software\DMSArchiw holds the
    /// program's values and subkeys, its Bazy subkey one subkey per stored connection.
    /// </summary>
    public static class FunReg
    {
        private const string ProgKey = @"Software\DMSArchiw";
        private const string BaseKey = ProgKey + @"\Bazy";

        public static string ProgKeyRead(string nazwa, string def)
        {
            // An empty subkey makes Sciezka return ProgKey itself, so the value sits directly in
            // the program's key.
            return ProgSubKeyRead("", nazwa, def);
        }

        public static bool ProgKeySave(string nazwa, string wartosc)
        {
            return ProgSubKeySave("", nazwa, wartosc);
        }

        /// <summary>
        /// podklucz may be a path such as Raport\Kartoteka; "" reads the program's own key.
        /// </summary>
        public static string ProgSubKeyRead(string podklucz, string nazwa, string def)
        {
            // OpenSubKey returns null for a missing key, and GetValue returns def for a missing
            // value, so both cases give def. Convert.ToString also turns a non-string value, such
            // as a DWORD, into text.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Sciezka(ProgKey, podklucz)))
            {
                if (key == null) return def;
                return Convert.ToString(key.GetValue(nazwa, def));
            }
        }

        public static bool ProgSubKeySave(string podklucz, string nazwa, string wartosc)
        {
            try
            {
                // CreateSubKey opens the key writable, creating any missing part of the path.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Sciezka(ProgKey, podklucz)))
                    key.SetValue(nazwa, wartosc);
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu ustawień programu", podklucz + " " + nazwa);
                return false;
            }
        }

        /// <summary>
        /// When Bazy does not exist, klucze keeps whatever array the caller passed in.
        /// </summary>
        public static bool BaseKeyEnum(ref string[] klucze)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(BaseKey))
            {
                if (key == null) return false;
                klucze = key.GetSubKeyNames();
                return true;
            }
        }

        /// <summary>
        /// False when the connection is not stored. The password comes back in plain text.
        /// </summary>
        public static bool BaseKeyReadLogin(string klucz, ref string rodzaj, ref string lokalizacja, ref string nazwa, ref string login, ref string haslo)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Sciezka(BaseKey, klucz)))
            {
                if (key == null) return false;
                rodzaj = Convert.ToString(key.GetValue("Rodzaj", ""));
                lokalizacja = Convert.ToString(key.GetValue("Lokalizacja", ""));
                nazwa = Convert.ToString(key.GetValue("Nazwa", ""));
                login = Convert.ToString(key.GetValue("Login", ""));
                // Decoding takes the login just read, the same value BaseKeySaveLogin stored
                // beside the password and encoded it with.
                haslo = FunHas.HasloDekoduj(Convert.ToString(key.GetValue("Haslo", "")), login);
                return true;
            }
        }

        /// <summary>
        /// The source (folder) part of a stored connection.
        /// </summary>
        public static bool BaseKeyReadZrodlo(string klucz, ref string rodzaj, ref string lokalizacja, ref string login, ref string haslo)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Sciezka(BaseKey, klucz)))
            {
                if (key == null) return false;
                rodzaj = Convert.ToString(key.GetValue("ZrodloRodzaj", ""));
                lokalizacja = Convert.ToString(key.GetValue("ZrodloLokalizacja", ""));
                login = Convert.ToString(key.GetValue("ZrodloLogin", ""));
                // BaseKeySaveLogin writes none of the Zrodlo values, so after it alone these come
                // back as empty strings.
                haslo = FunHas.HasloDekoduj(Convert.ToString(key.GetValue("ZrodloHaslo", "")), login);
                return true;
            }
        }

        public static bool BaseKeySaveLogin(string klucz, string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Sciezka(BaseKey, klucz)))
                {
                    key.SetValue("Rodzaj", rodzaj);
                    key.SetValue("Lokalizacja", lokalizacja);
                    key.SetValue("Nazwa", nazwa);
                    key.SetValue("Login", login);
                    key.SetValue("Haslo", FunHas.HasloKoduj(haslo, login));
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu połączenia z bazą danych", klucz);
                return false;
            }
        }

        /// <summary>
        /// A connection not stored yet has nothing to rename; a name already in use is refused.
        /// </summary>
        public static bool BaseKeyRename(string stary, string nowy)
        {
            // CreateSubKey makes sure Bazy exists, so GetSubKeyNames works even before any
            // connection is stored.
            using (RegistryKey bazy = Registry.CurrentUser.CreateSubKey(BaseKey))
            {
                // When the new name is already a subkey, nothing is changed and the method returns
                // false. This includes renaming a stored connection to its own name.
                if (Array.IndexOf(bazy.GetSubKeyNames(), nowy) >= 0) return false;
                using (RegistryKey key = bazy.OpenSubKey(stary))
                {
                    // A missing old key counts as success, and no new key is created.
                    if (key == null) return true;
                    // Only the values of the old key itself are copied. Any subkeys it has are
                    // removed with it at the delete below.
                    using (RegistryKey nowyKey = bazy.CreateSubKey(nowy))
                        foreach (string wartosc in key.GetValueNames())
                            nowyKey.SetValue(wartosc, key.GetValue(wartosc));
                }
                // The delete runs after the copy is written and closed, so the old key goes away
                // only once the new one holds its values.
                bazy.DeleteSubKeyTree(stary);
                return true;
            }
        }

        public static bool BaseKeyDelete(string klucz)
        {
            using (RegistryKey bazy = Registry.CurrentUser.CreateSubKey(BaseKey))
                bazy.DeleteSubKeyTree(klucz, false);
            return true;
        }

        private static string Sciezka(string klucz, string podklucz)
        {
            // For example, Sciezka(BaseKey, "Serwer") gives Software\DMSArchiw\Bazy\Serwer, while
            // an empty subkey returns klucz unchanged.
            return podklucz.Length == 0 ? klucz : klucz + @"\" + podklucz;
        }
    }
}
