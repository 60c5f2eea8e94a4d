using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The views (karWIDOK) on a test database with two registers: RA holds archives 1 and 2,
    /// RB archive 3. Each archive has a field; archives 1 and 3 have a file and a history step;
    /// the file of archive 1 is kept in the main database.
    /// The view is opened from the main window's tree (Premium edition) as the user opens it.
    /// </summary>
    public class WidokiTesty : IDisposable
    {
        const string Pola = "Parametry archiwów", Pliki = "Załączone pliki", Historia = "Historia, udostępnianie";
        readonly BazaTestowa Baza = new BazaTestowa();
        readonly mdiMenu Mdi;
        readonly byte[] Obraz;

        public WidokiTesty()
        {
            foreach (string widok in new[] { Pola, Pliki, Historia })
            {
                FunReg.ProgKeySave(widok + " filtr", "");
                FunReg.ProgSubKeySave(@"Wyglad\" + widok, "Ustaw", "0");
            }
            using (Bitmap bmp = new Bitmap(8, 8))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                Obraz = ms.ToArray();
            }
            Sql("INSERT INTO db_users (user_id, nazwa, login, symbol) VALUES (2, 'Jan Kowalski', 'jan', 'JK')");
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, symbol) VALUES (1, 'Rejestr A', 'RA')");
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, symbol) VALUES (2, 'Rejestr B', 'RB')");
            Sql("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol) VALUES (1, 'Teczka', 'TE')");
            string[] tytuly = { "Umowa najmu", "Faktura O'Brien", "Protokół O'Brien" };
            for (int id = 1; id <= 3; id++)
            {
                int rej = id < 3 ? 1 : 2;
                Sql("INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_numer, rej_data, dok_numer, dok_data, dok_nazwa, user_id_wpr) VALUES (?, ?, 1, ?, ?, ?, ?, ?, ?, 1)",
                    id, rej, "2025" + id.ToString("000"), id + "/2025", DateTime.Today, "N" + id, DateTime.Today, tytuly[id - 1]);
                Sql("INSERT INTO arc_dokumenty_pola (arc_id, lp, nazwa, typ, wartosc) VALUES (?, 1, 'Opis', 'Tekst', ?)", id, "opis " + id);
                if (id == 2) continue;
                Sql("INSERT INTO arc_dokumenty_pliki (plik_id, arc_id, rej_id, lp, nazwa, user_id, rozmiar, data) VALUES (?, ?, ?, 1, ?, 2, 1, ?)",
                    id, id, rej, id == 1 ? "skan.png" : "notatka.txt", DateTime.Now);
                if (id == 1)
                    Sql("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (1, 'skan.png', ?)", Obraz);
                Sql("INSERT INTO arc_dokumenty_historia (arc_id, lp, data, status, user_id_do, pliki, user_id) VALUES (?, 1, ?, 'Udostępnione', 2, 0, 1)", id, DateTime.Now);
            }
            // the main window empties the temporary folder at start
            SystemFunctions.UsunPlikiTmp();
            // the views are the Premium edition's (which only a confirmed licence gives), in user mode
            ParProg.ProgramWersja = "Premium";
            Mdi = OknoGlowne.Otworz(Baza);
            Okna.Wywolaj(Mdi, "mnuWidokTrybUser_Click");
        }

        public void Dispose()
        {
            ParProg.ProgramWersja = "";
            Okna.Odpowiadaj(() => Mdi.Close());
        }

        static void Sql(string sql, params object[] parametry)
        {
            Assert.True(FunBaza.ExecuteNonQuery(sql, parametry));
        }

        /// <summary>
        /// Chooses the view's node in the tree; mdiMenu creates the view or fills the open one again.
        /// </summary>
        karWIDOK Otworz(string widok)
        {
            TreeView tree = Okna.Pole<TreeView>(Mdi, "treeMenu");
            if (tree.SelectedNode != null && tree.SelectedNode.Text == widok)
                FunProg.TreeMenuSelectNode(tree, "pdx0");
            tree.SelectedNode = Wezly(tree.Nodes).First(n => n.Text == widok);
            return Okna.Pole<karWIDOK>(Mdi, "form_wid");
        }

        static IEnumerable<TreeNode> Wezly(TreeNodeCollection wezly)
        {
            foreach (TreeNode n in wezly)
            {
                yield return n;
                foreach (TreeNode m in Wezly(n.Nodes)) yield return m;
            }
        }

        static DataGridView Grid(karWIDOK w) { return Okna.Pole<DataGridView>(w, "gridWIDOK"); }

        static ToolStripComboBox Combo(karWIDOK w) { return Okna.Pole<ToolStripComboBox>(w, "cmbfiltr"); }

        /// <summary>
        /// The arc_id of each listed row, in the list's order.
        /// </summary>
        static List<long> Archiwa(karWIDOK w)
        {
            return Grid(w).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToInt64(r.Cells["arc_id"].Value)).ToList();
        }

        static void Wybierz(ToolStripComboBox cmb, string tekst)
        {
            int i = cmb.FindStringExact(tekst);
            Assert.True(i >= 0, tekst);
            cmb.SelectedIndex = i;
        }

        static void Wybierz(ComboBox cmb, string tekst)
        {
            int i = cmb.FindStringExact(tekst);
            Assert.True(i >= 0, tekst);
            cmb.SelectedIndex = i;
        }

        /// <summary>
        /// The quick filter: column from the list, "=" or "~" from its menu, text, Apply.
        /// </summary>
        static void FiltrSzybki(karWIDOK w, string kolumna, string znak, string tekst)
        {
            Wybierz(Combo(w), kolumna);
            Okna.Wywolaj(w, znak == "=" ? "zmbznakrowna_Click" : "cmbznakpodobna_Click");
            Okna.Pole<ToolStripTextBox>(w, "txtfiltr").Text = tekst;
            Okna.Wywolaj(w, "butzastosuj_Click");
        }

        static void WybierzWiersz(DataGridView g, long arc_id)
        {
            DataGridViewRow wiersz = g.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt64(r.Cells["arc_id"].Value) == arc_id);
            g.ClearSelection();
            g.CurrentCell = wiersz.Cells["r__symbol"];
            wiersz.Selected = true;
        }

        [Fact]
        public void TrzyWidokiPokazujaWierszeWybranychRejestrow()
        {
            karWIDOK w = Otworz(Pola);
            Assert.Equal(new long[] { 1, 2, 3 }, Archiwa(w));
            // mdiMenu passes the registers of the tree; the view lists theirs only
            w.UstawWidok(Pola, "1");
            Assert.Equal(new long[] { 1, 2 }, Archiwa(w));
            Assert.Equal("opis 1", Grid(w).Rows[0].Cells["wartosc"].Value);
            Assert.Same(w, Otworz(Pliki));
            Assert.Equal(new long[] { 1, 3 }, Archiwa(w));
            Assert.Equal("Widok - " + Pliki, w.Text);
            Assert.Equal("skan.png", Grid(w).Rows[0].Cells["p__nazwa"].Value);
            w.UstawWidok(Historia, "2");
            Assert.Equal(new long[] { 3 }, Archiwa(w));
            Assert.Equal("JK", Grid(w).Rows[0].Cells["u4__symbol"].Value);
        }

        [Fact]
        public void FiltrSzybkiZdefiniowanyZapisanyIBrak()
        {
            karWIDOK w = Otworz(Pola);
            w.UstawWidok(Pola, "1");
            FiltrSzybki(w, "Tytuł, nazwa materiału", "=", "umowa");
            Assert.Equal(new long[] { 1 }, Archiwa(w));
            FiltrSzybki(w, "Tytuł, nazwa materiału", "~", "o'brien");
            Assert.Equal(new long[] { 2 }, Archiwa(w));

            // "(brak)" turns Apply into "Definiuj..." which opens the filter dialog beside the view
            Wybierz(Combo(w), "(brak)");
            Assert.Equal(new long[] { 1, 2 }, Archiwa(w));
            Assert.Equal("Definiuj...", Okna.Pole<ToolStripButton>(w, "butzastosuj").Text);
            Okna.Wywolaj(w, "butzastosuj_Click");
            dlgFiltr d = Application.OpenForms.OfType<dlgFiltr>().Single();
            Wybierz(Okna.Pole<ComboBox>(d, "cmbkolumna"), "Rejestr");
            Okna.Pole<TextBox>(d, "txtwartosc").Text = "RB";
            Okna.Wywolaj(d, "butDodaj_Click");
            Wybierz(Okna.Pole<ComboBox>(d, "cmblacznik"), "lub");
            Wybierz(Okna.Pole<ComboBox>(d, "cmbkolumna"), "Tytuł, nazwa materiału");
            Wybierz(Okna.Pole<ComboBox>(d, "cmbznak"), "zawiera");
            Okna.Pole<TextBox>(d, "txtwartosc").Text = "O'Brien";
            Okna.Wywolaj(d, "butDodaj_Click");
            Okna.Wywolaj(d, "butZastosuj_Click");
            // "or" stays inside the view's register condition: archive 3 (RB) is not in register 1's view
            Assert.Equal("#tymczasowy", Combo(w).Text);
            Assert.Equal(new long[] { 2 }, Archiwa(w));

            Okna.Pole<TextBox>(d, "txtnazwa").Text = "Brien";
            Okna.Wywolaj(d, "butZapisz_Click");
            Assert.True(d.IsDisposed);
            Assert.Equal("#Brien", Combo(w).Text);
            Assert.Equal(new long[] { 2 }, Archiwa(w));
            Wybierz(Combo(w), "(brak)");
            Assert.Equal(new long[] { 1, 2 }, Archiwa(w));
            Wybierz(Combo(w), "#Brien");
            Assert.Equal(new long[] { 2 }, Archiwa(w));

            // opened again on the saved filter it reads its conditions back; saving over the name asks first
            Okna.Wywolaj(w, "butzastosuj_Click");
            d = Application.OpenForms.OfType<dlgFiltr>().Single();
            ListBox warunki = Okna.Pole<ListBox>(d, "lstwarunki");
            Assert.Equal(new[] { "Rejestr = 'RB'", "lub Tytuł, nazwa materiału zawiera 'O'Brien'" }, warunki.Items.Cast<object>().Select(o => o.ToString()));
            Assert.Equal("Brien", Okna.Pole<TextBox>(d, "txtnazwa").Text);
            warunki.SelectedIndex = 1;
            Okna.Wywolaj(d, "butUsun_Click");
            Assert.Single(Okna.Odpowiadaj(() => Okna.Wywolaj(d, "butZapisz_Click"), DialogResult.No));
            Assert.Equal(new long[] { 2 }, Archiwa(w));
            Okna.Odpowiadaj(() => Okna.Wywolaj(d, "butZapisz_Click"), DialogResult.Yes);
            Assert.Equal(" and (r.symbol = 'RB')", FunBaza.ExecuteSelectStr("SELECT komenda FROM db_filtry WHERE widok = ? AND nazwa = 'Brien'", "", Pola));
            Assert.Empty(Archiwa(w));
        }

        [Fact]
        public void SortowanieWygladIOstatniFiltrWidoku()
        {
            Sql("INSERT INTO db_filtry (widok, nazwa, komenda, definicja, user_id) VALUES (?, 'Rejestr B', ' and (r.symbol = ''RB'')', '', 1)", Pola);
            karWIDOK w = Otworz(Pola);
            DataGridView g = Grid(w);
            MouseEventArgs klik = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            Okna.Wywolaj(w, "gridWIDOK_ColumnHeaderMouseClick", g, new DataGridViewCellMouseEventArgs(g.Columns["dok_nazwa"].Index, -1, 0, 0, klik));
            Assert.Equal(new long[] { 2, 3, 1 }, Archiwa(w));
            Okna.Wywolaj(w, "gridWIDOK_ColumnHeaderMouseClick", g, new DataGridViewCellMouseEventArgs(g.Columns["dok_nazwa"].Index, -1, 0, 0, klik));
            Assert.Equal(new long[] { 1, 3, 2 }, Archiwa(w));

            // the look kept ([Tak]) comes back in a new window; the saved filter chosen last too, in its view only
            g.Columns["dok_nazwa"].Width = 333;
            Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKWyglad_Click"), DialogResult.Yes);
            Wybierz(Combo(w), "#Rejestr B");
            Assert.Equal(new long[] { 3 }, Archiwa(w));
            w.Close();
            w = Otworz(Pola);
            g = Grid(w);
            Assert.Equal(333, g.Columns["dok_nazwa"].Width);
            Assert.Equal("#Rejestr B", Combo(w).Text);
            Assert.Equal(new long[] { 3 }, Archiwa(w));
            Assert.Equal("(brak)", Combo(Otworz(Historia)).Text);
            w = Otworz(Pola);

            // [Nie] goes back to the standard look
            Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKWyglad_Click"), DialogResult.No);
            w.Close();
            g = Grid(Otworz(Pola));
            Assert.NotEqual(333, g.Columns["dok_nazwa"].Width);
        }

        [Fact]
        public void PlikOtworzZapiszWyslijIPokazArchiwum()
        {
            karWIDOK w = Otworz(Pliki);
            DataGridView g = Grid(w);
            WybierzWiersz(g, 1);
            string tymczasowy = ParProg.FolderTemp + "skan.png";

            // open: the file goes to the temporary folder and on to the desktop's viewer (none here: its error names the file)
            List<string> teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKOtworz_Click"));
            Assert.Equal(Obraz, File.ReadAllBytes(tymczasowy));
            Assert.Contains(tymczasowy, string.Join("\n", teksty));

            // save: as it is, or an image as PDF (the second file type)
            string folder = Path.Combine(BazaTestowa.Folder, Baza.Nazwa + "-pliki");
            Directory.CreateDirectory(folder);
            Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKZapisz_Click"), f => Zapisz(f, Path.Combine(folder, "kopia.png"), 1));
            Assert.Equal(Obraz, File.ReadAllBytes(Path.Combine(folder, "kopia.png")));
            Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKZapisz_Click"), f => Zapisz(f, Path.Combine(folder, "kopia"), 2));
            Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(folder, "kopia.pdf")));

            // send: a new message with the temporary file attached goes to the desktop's mail client
            File.Delete(tymczasowy);
            teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKWyslij_Click"));
            Assert.True(File.Exists(tymczasowy));
            Assert.Contains("subject=skan.png", string.Join("\n", teksty));
            Assert.Contains("attachment=" + Uri.EscapeDataString(tymczasowy), string.Join("\n", teksty));

            // show the archive in its register: the register list opens with its row chosen
            WybierzWiersz(g, 3);
            Okna.Wywolaj(w, "mnuWIDOKPokazDok_Click");
            karARDOK kar = Okna.Pole<karARDOK>(Mdi, "form_dok");
            DataGridView lista = Okna.Pole<DataGridView>(kar, "gridARDOK");
            Assert.Equal(3L, Convert.ToInt64(lista.CurrentRow.Cells["arc_id"].Value));
        }

        [Fact]
        public void PlikRejestruZWlasnejBazyZHaslem()
        {
            // the main database reached as SQL Server (the same database on the server); RB keeps
            // its files in its own database, its password stored coded as the register form keeps it
            string lok = "127.0.0.1,5432", nazwa = Path.GetFileNameWithoutExtension(Baza.Nazwa), pliki = nazwa + "r";
            ParBaza.BazaRodzaj = "express2008";
            ParBaza.BazaLokalizacja = lok;
            ParBaza.BazaNazwa = nazwa;
            ParBaza.BazaConStr = FunBaza.UtworzParConStr("express2008", lok, nazwa, "postgres", "dmsarchiw");
            Assert.True(FunBaza.BazaUtworz("express2008", lok, pliki, "postgres", "dmsarchiw"));
            Assert.True(FunBaza.BazaStruktura("express2008", lok, pliki, "postgres", "dmsarchiw", ParProg.PlikRejestru));
            string plik = Path.Combine(BazaTestowa.Folder, pliki + ".txt");
            File.WriteAllText(plik, "notatka z bazy rejestru");
            string blad;
            Assert.True(FunBaza.PlikToDatabaseEx("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (3, 'notatka.txt', @img)",
                plik, "express2008", lok, pliki, "postgres", "dmsarchiw", out blad), blad);
            Sql("UPDATE arc_rejestry SET baza_nazwa = ?, baza_login = 'postgres', baza_haslo = ? WHERE rej_id = 2", pliki, FunHas.HasloKoduj("dmsarchiw", "postgres"));

            karWIDOK w = Otworz(Pliki);
            WybierzWiersz(Grid(w), 3);
            List<string> teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(w, "mnuWIDOKOtworz_Click"));
            Assert.True(File.Exists(ParProg.FolderTemp + "notatka.txt"), string.Join("\n", teksty));
            Assert.Equal("notatka z bazy rejestru", File.ReadAllText(ParProg.FolderTemp + "notatka.txt"));
        }

        [Fact]
        public void ZnajdzWWidokuIDrukujWidok()
        {
            karWIDOK w = Otworz(Pola);
            DataGridView g = Grid(w);
            Panel panel = Okna.Pole<Panel>(Mdi, "panPanel");
            Okna.Wywolaj(w, "mnuWIDOKZnajdz_Click");
            panZnajdz znajdz = panel.Controls.OfType<panZnajdz>().Single();
            Assert.True(panel.Visible);
            Okna.Pole<TextBox>(znajdz, "txtSzukaj").Text = "o'brien";
            Okna.Wywolaj(znajdz, "butNastepny_Click");
            Assert.Equal(2L, Convert.ToInt64(g.CurrentRow.Cells["arc_id"].Value));
            Okna.Wywolaj(znajdz, "butNastepny_Click");
            Assert.Equal(3L, Convert.ToInt64(g.CurrentRow.Cells["arc_id"].Value));
            Okna.Wywolaj(znajdz, "butZnajdzZamknij_Click");
            Assert.False(panel.Visible);
            Assert.True(Okna.Pole<ToolStrip>(w, "toolKartoteka").Visible);

            // the print takes the view's rows as filtered, and names the filter
            FiltrSzybki(w, "Rejestr", "=", "RB");
            Okna.Wywolaj(w, "butKarDrukuj_Click");
            panWydruk druk = panel.Controls.OfType<panWydruk>().Single();
            Assert.Equal(Pola, druk.RapRodzaj);
            string tekst = RaportyTesty.Pdf(druk);
            Assert.Contains("Rejestr = RB", tekst);
            Assert.Matches(@"TE\s+N3\s+.*Opis\s+opis 3", tekst);
            Assert.DoesNotContain("opis 1", tekst);
        }

        /// <summary>
        /// The save dialog as the user fills it: the name typed, the file type chosen, Save.
        /// </summary>
        static void Zapisz(Form f, string plik, int typ)
        {
            BindingFlags prywatne = BindingFlags.Instance | BindingFlags.NonPublic;
            FileDialog dlg = (FileDialog)f.GetType().GetField("owner", prywatne).GetValue(f);
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", prywatne).GetValue(dlg)).Text = plik;
            ((ComboBox)typeof(FileDialog).GetField("fileTypeComboBox", prywatne).GetValue(dlg)).SelectedIndex = typ - 1;
            ((Button)typeof(FileDialog).GetField("openSaveButton", prywatne).GetValue(dlg)).PerformClick();
        }
    }
}
