using System;
using System.Data.OleDb;

namespace DMSArchiw
{
    /// <summary>
    /// The chosen connection and the logged-in user. FunBaza.Login fills the connection and the
    /// user's id, login, name and admin flag; OdczytUser reads the rest of the user's data.
    /// </summary>
    public static class ParBaza
    {
        public static string BazaPolaczenie = "";
        public static string BazaRodzaj = "";
        public static string BazaLokalizacja = "";
        public static string BazaNazwa = "";
        public static string BazaLogin = "";
        public static string BazaHaslo = "";
        public static string BazaConStr = "";

        public static int UserID = 0;
        public static string UserLogin = "";
        public static string UserNazwa = "";
        public static string UserSymbol = "";
        public static string UserKomSymbol = "";
        public static string UserKomorka = "";
        public static string UserNazwaGrupa = "";
        public static string UserStanowisko = "";
        public static string UserEMail = "";
        public static string UserTelefon = "";
        public static string UserNrPokoju = "";
        public static bool UserAdmin = false;
        public static string UserDosRejestry = "";
        public static string UserWproRejestry = "";
        public static string UserDosUser = "";

        // Report header and footer lines, kept in db_parametry and edited in dlgParBaza.
        public static string RapNaglowek = "";
        public static string RapStopka = "";

        /// <summary>
        /// Reads the user's data and access lists. The user is found by id once logged in, so a
        /// login changed in dlgWlasUser still finds the record.
        /// </summary>
        public static void OdczytUser(string par_login)
        {
            string sql = "SELECT u.user_id, u.login, u.nazwa, u.symbol, u.admin, u.stanowisko, u.email, u.telefon_wew, u.pokoj_nr, "
                + "g.nazwa AS grupa_nazwa, g.symbol AS grupa_symbol FROM db_users u LEFT JOIN db_users_grupy g ON g.grupa_id = u.grupa_id WHERE "
                + (UserID > 0 ? "u.user_id = ?" : "u.login = ?");
            OleDbDataReader rdr = FunBaza.ExecuteReader(sql, UserID > 0 ? (object)UserID : par_login);
            if (rdr == null) return;
            if (rdr.Read())
            {
                UserID = (int)rdr["user_id"];
                UserLogin = rdr["login"].ToString();
                UserNazwa = rdr["nazwa"].ToString();
                UserSymbol = rdr["symbol"].ToString();
                UserAdmin = FunBaza.ToBoolean(rdr["admin"]);
                UserStanowisko = rdr["stanowisko"].ToString();
                UserEMail = rdr["email"].ToString();
                UserTelefon = rdr["telefon_wew"].ToString();
                UserNrPokoju = rdr["pokoj_nr"].ToString();
                UserKomorka = rdr["grupa_nazwa"].ToString();
                UserKomSymbol = rdr["grupa_symbol"].ToString();
                UserNazwaGrupa = UserKomorka + " / " + UserNazwa;
            }
            rdr.Close();
            UserDosRejestry = Dostep("arc_rejestry");
            UserWproRejestry = Dostep("arc_rejestry_wpr");
            UserDosUser = Dostep("db_users");
        }

        private static string Dostep(string tablica)
        {
            return FunBaza.ExecuteSelectStr("SELECT dostep FROM db_users_dostep WHERE user_id = ? AND tablica = ?", "", UserID, tablica);
        }

        /// <summary>
        /// Reads the database-wide report header and footer.
        /// </summary>
        public static void OdczytRaport()
        {
            RapNaglowek = FunBaza.ExecuteSelectStr("SELECT wartosc FROM db_parametry WHERE nazwa = 'RaportNaglowek'", "");
            RapStopka = FunBaza.ExecuteSelectStr("SELECT wartosc FROM db_parametry WHERE nazwa = 'RaportStopka'", "");
        }
    }
}
