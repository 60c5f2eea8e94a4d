using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// A test database with two registers, two archival units and a second user, and the
    /// register form opened from the main window's tree as mdiMenu opens it.
    /// </summary>
    public class Kartoteka
    {
        public readonly BazaTestowa Baza = new BazaTestowa();
        public readonly mdiMenu Mdi;
        public karARDOK Kar;

        public Kartoteka()
        {
            // group 1 holds register 1 (RA, numbers "RA/001/2025", document number = register
            // number); register 2 (RB) stands alone with both units; unit 1 has one field of each type
            Sql("INSERT INTO db_users_grupy (grupa_id, nazwa, symbol) VALUES (1, 'Kancelaria', 'KAN')");
            Sql("INSERT INTO db_users (user_id, nazwa, login, symbol, grupa_id) VALUES (2, 'Jan Kowalski', 'jan', 'JK', 1)");
            Sql("INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (1, 'Akta')");
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, dokumenty, symbol, numer_szablon, numer_zerowanie, numer_auto) VALUES (1, 'Rejestr A', 1, '1', 'RA', 'Rejestr/Numer[3]/Rok[4]', 'R', 1)");
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, dokumenty, symbol, numer_szablon, numer_zerowanie) VALUES (2, 'Rejestr B', 0, '1,2', 'RB', 'Numer/Rok[2]', 'R')");
            Sql("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol) VALUES (1, 'Teczka', 'TE')");
            Sql("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol) VALUES (2, 'Album', 'AL')");
            string[][] pola = {
                new[] { "Opis", "Tekst[60]", "", "0" }, new[] { "Kwota", "Waluta", "", "0" }, new[] { "Ilość", "Liczba", "", "0" },
                new[] { "Data odbioru", "Data", "", "1" }, new[] { "Pilne", "Tak/Nie", "Tak", "0" }, new[] { "Rodzaj", "Lista", "A;B;C", "0" } };
            for (int i = 0; i < pola.Length; i++)
                Sql("INSERT INTO slo_dokumenty_pola (dok_id, lp, nazwa, typ, lista, wymagane) VALUES (1, ?, ?, ?, ?, ?)",
                    i + 1, pola[i][0], pola[i][1], pola[i][2], pola[i][3] == "1");
            // the main window empties and makes the temporary folder at start; the tree is the user's
            SystemFunctions.UsunPlikiTmp();
            ParProg.TrybAdmin = false;
            Mdi = OknoGlowne.Otworz(Baza);
        }

        public static void Sql(string sql, params object[] parametry)
        {
            Assert.True(FunBaza.ExecuteNonQuery(sql, parametry));
        }

        /// <summary>
        /// An archive as the program stores it, with its opening or sharing steps in the history.
        /// </summary>
        public static void Archiwum(long arc_id, int rej_id, int dok_id, string nazwa, int user_id)
        {
            Sql("INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_numer, rej_data, dok_status, dok_numer, dok_data, dok_nazwa, user_id_wpr) " +
                "VALUES (?, ?, ?, ?, ?, ?, 'Otwarte', ?, ?, ?, ?)", arc_id, rej_id, dok_id, DateTime.Today.ToString("yyyyMM") + arc_id.ToString("000000000") + rej_id.ToString("0000"),
                arc_id + "/" + DateTime.Today.Year, DateTime.Today, "N" + arc_id, DateTime.Today, nazwa, user_id);
        }

        public static void Udostepnij(long arc_id, int lp, int user_id, int user_id_do)
        {
            Sql("INSERT INTO arc_dokumenty_historia (arc_id, lp, data, status, user_id_do, data_od, data_do, pliki, user_id) VALUES (?, ?, ?, 'Udostępnione', ?, ?, ?, 0, ?)",
                arc_id, lp, DateTime.Now, user_id_do, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), user_id);
        }

        /// <summary>
        /// Chooses the tree node as the user does: mdiMenu creates the form or fills it again.
        /// </summary>
        public karARDOK Otworz(string tag)
        {
            TreeNode wezel = Wezly(Okna.Pole<TreeView>(Mdi, "treeMenu").Nodes).First(n => n.Tag.ToString() == tag);
            Okna.Wywolaj(Mdi, "TreeNodeRefresh", wezel);
            Kar = Okna.Pole<karARDOK>(Mdi, "form_dok");
            return Kar;
        }

        private static IEnumerable<TreeNode> Wezly(TreeNodeCollection wezly)
        {
            foreach (TreeNode n in wezly)
            {
                yield return n;
                foreach (TreeNode m in Wezly(n.Nodes)) yield return m;
            }
        }

        public T Pole<T>(string nazwa)
        {
            return Okna.Pole<T>(Kar, nazwa);
        }

        public DataGridView Lista
        {
            get { return Pole<DataGridView>("gridARDOK"); }
        }

        /// <summary>
        /// The titles of the listed archives, sorted.
        /// </summary>
        public List<string> Tytuly()
        {
            return Lista.Rows.Cast<DataGridViewRow>().Select(w => w.Cells["dok_nazwa"].Value.ToString()).OrderBy(t => t).ToList();
        }

        /// <summary>
        /// Clicks the row of the archive in the list.
        /// </summary>
        public void Wybierz(string tytul)
        {
            DataGridViewRow wiersz = Lista.Rows.Cast<DataGridViewRow>().First(w => w.Cells["dok_nazwa"].Value.ToString() == tytul);
            Lista.ClearSelection();
            Lista.CurrentCell = wiersz.Cells["dok_nazwa"];
            wiersz.Selected = true;
        }

        public string Wartosc(string sql, params object[] parametry)
        {
            return FunBaza.ExecuteSelectStr(sql, "", parametry);
        }

        /// <summary>
        /// The query's rows, their columns joined by spaces, the rows by commas.
        /// </summary>
        public string Wiersze(string sql)
        {
            List<string> wiersze = new List<string>();
            var dr = FunBaza.ExecuteReader(sql);
            while (dr.Read())
                wiersze.Add(string.Join(" ", Enumerable.Range(0, dr.FieldCount).Select(i => dr[i].ToString())));
            dr.Close();
            return string.Join(",", wiersze);
        }
    }
}
