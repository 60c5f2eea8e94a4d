/*
 * Builds test rows and file-list items the way the program does. Rejestr and Uzytkownik insert
 * with an id from FunBaza.ExecuteInsertAutoId, Archiwum adds a document to a register, and Plik
 * fills a list made by ListaPlikow. Archiwum and Plik take the current user from ParBaza, so a
 * login such as BazaTestowa's comes first.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Rows made as the program makes them: a register, a user, an archive and its files.
    /// </summary>
    public static class Dane
    {
        public static int Rejestr(string nazwa, int grupa = 0)
        {
            int id = FunBaza.ExecuteInsertAutoId("INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, modyfikacja) VALUES (@nowe_id, '" + nazwa + "', " + grupa + ", 'MA')", "SELECT max(rej_id) FROM arc_rejestry");
            // The symbol is built from the new id, so id 5 gives symbol 'R5'.
            FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET symbol = 'R" + id + "', numer_szablon = 'Rejestr/Numer[4]/Rok[4]' WHERE rej_id = " + id);
            return id;
        }

        public static int Uzytkownik(string login)
        {
            return FunBaza.ExecuteInsertAutoId("INSERT INTO db_users (user_id, nazwa, login, grupa_id) VALUES (@nowe_id, 'Pracownik " + login + "', '" + login + "', 0)", "SELECT max(user_id) FROM db_users");
        }

        public static long Archiwum(int rej, DateTime data, string order)
        {
            // The next arc_id is one past the current maximum: a maximum of 7 gives 8, number 'N8'
            // and name 'Umowa 8'.
            long id = FunBaza.ExecuteSelectInt("SELECT max(arc_id) FROM arc_dokumenty", 0) + 1;
            FunBaza.ExecuteNonQuery("INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_numer, rej_data, dok_status, dok_data, dok_nazwa, user_id_wpr) VALUES ("
                + id + ", " + rej + ", 0, '" + order + "', 'N" + id + "', '" + data.ToString("yyyy-MM-ddTHH:mm:ss") + "', 'Otwarte', GETDATE(), 'Umowa " + id + "', " + ParBaza.UserID + ")");
            return id;
        }

        /// <summary>
        /// A list item laid out as karARDOK's file list holds it.
        /// </summary>
        public static ListViewItem Plik(ListView lista, string zmiana, string plik, long plikId, string grupa = "a")
        {
            // The Tag carries the change marker, and the sub-items follow the file list's column
            // order: user, size, date, file id, path.
            ListViewItem itm = new ListViewItem(Path.GetFileNameWithoutExtension(plik)) { Tag = zmiana };
            itm.SubItems.Add(ParBaza.UserSymbol).Tag = ParBaza.UserID;
            // Whole kilobytes by integer division, so 1500 bytes shows "1 kB"; a missing file
            // shows "0 kB".
            itm.SubItems.Add((File.Exists(plik) ? new FileInfo(plik).Length / 1024 : 0) + " kB");
            itm.SubItems.Add(DateTime.Now.ToShortDateString());
            itm.SubItems.Add(plikId.ToString());
            itm.SubItems.Add(plik);
            // The group key must be one that ListaPlikow adds, "a" or "n".
            itm.Group = lista.Groups[grupa];
            lista.Items.Add(itm);
            return itm;
        }

        public static ListView ListaPlikow()
        {
            ListView lista = new ListView();
            lista.Groups.Add("a", "Aktualne");
            lista.Groups.Add("n", "Nieaktualne");
            return lista;
        }

        public static string PlikTymczasowy(string nazwa, string tresc)
        {
            string plik = Path.Combine(BazaTestowa.Folder, nazwa);
            File.WriteAllText(plik, tresc);
            return plik;
        }
    }
}
