/*
 * Exercises the register form karARDOK on a fresh Kartoteka fixture for each test. Each test seeds
 * archives with Kartoteka.Archiwum and Kartoteka.Udostepnij, then opens the form from a tree node.
 * It calls the form's private handlers through Okna.Wywolaj, passing event arguments built as the
 * controls would send them. Messages are answered and collected with Okna.Odpowiadaj. Results are
 * checked both in the form's controls and in the tables the handlers write: arc_dokumenty and its
 * fields, files, images and history. The tests cover the tree-node lists, filtering and sorting,
 * numbering and fields of a new archive, editing, files, status and sharing, printing and
 * searching, window layout, and deletion.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The register form karARDOK, opened from the tree as mdiMenu opens it, with its handlers
    /// called as its controls call them.
    /// </summary>
    public class KartotekaArchiwowTesty : IDisposable
    {
        /// <summary>
        /// xUnit builds this class once per test and calls Dispose after it, so each test gets its
        /// own database and main window.
        /// </summary>
        readonly Kartoteka k = new Kartoteka();

        public void Dispose()
        {
            // the main window takes its child forms with it
            k.Mdi.Dispose();
        }

        [Fact]
        public void WezlyDrzewaPokazujaArchiwaSwojegoWarunku()
        {
            // Archives 1 and 3 were entered by user 1, the current user. Archive 4 was shared by
            // user 2 with user 1, and archive 1 by user 1 with user 2. So ruw1 lists A1,B3, rum1
            // lists B4 and rud1 lists A1. Register 2 splits by unit into B2 (unit 2) and B3,B4
            // (unit 1).
            Kartoteka.Archiwum(1, 1, 1, "A1", 1);
            Kartoteka.Archiwum(2, 2, 2, "B2", 2);
            Kartoteka.Archiwum(3, 2, 1, "B3", 1);
            Kartoteka.Archiwum(4, 2, 1, "B4", 2);
            Kartoteka.Udostepnij(1, 1, 1, 2);
            Kartoteka.Udostepnij(4, 1, 2, 1);

            // register, its unit, group, root, and the user's Wprowadzone / Mam dostęp / Udostępniam
            Dictionary<string, string> wezly = new Dictionary<string, string> {
                { "rdx2", "B2,B3,B4" }, { "rdx2_2", "B2" }, { "rdx2_1", "B3,B4" }, { "gdx1", "A1" }, { "pdx0", "A1,B2,B3,B4" },
                { "ruw1", "A1,B3" }, { "rum1", "B4" }, { "rud1", "A1" } };
            foreach (KeyValuePair<string, string> w in wezly)
            {
                k.Otworz(w.Key);
                // Tytuly sorts the titles, so the comparison does not depend on the grid's row
                // order.
                Assert.Equal(w.Value, string.Join(",", k.Tytuly()));
            }
            Assert.False(k.Lista.Columns["arc_id"].Visible);
            Assert.Equal("Lp. rejestru", k.Lista.Columns["rej_numer"].HeaderText);

            // a register form the user closed is opened anew by the next node
            k.Kar.Close();
            k.Otworz("rdx2");
            // Otworz reads form_dok from mdiMenu again, so this checks that the field now holds a
            // new form that is not disposed.
            Assert.False(k.Kar.IsDisposed);
            Assert.Equal("B2,B3,B4", string.Join(",", k.Tytuly()));
        }

        [Fact]
        public void FiltrujeISortujeListe()
        {
            Kartoteka.Archiwum(1, 2, 1, "Akt notarialny", 1);
            Kartoteka.Archiwum(2, 2, 1, "Umowa najmu", 1);
            Kartoteka.Archiwum(3, 2, 1, "Aneks do umowy", 1);
            // A field value on archive 2 alone, used by the Parametry filter further down.
            Kartoteka.Sql("INSERT INTO arc_dokumenty_pola (arc_id, lp, nazwa, typ, lista, wartosc) VALUES (2, 1, 'Opis', 'Tekst[60]', '', 'lokal przy Rynku')");
            karARDOK kar = k.Otworz("rdx2");
            ToolStripComboBox kolumna = k.Pole<ToolStripComboBox>("cmbfiltr");
            ToolStripTextBox wartosc = k.Pole<ToolStripTextBox>("txtfiltr");

            kolumna.SelectedItem = kolumna.Items.Cast<CmbItmStr>().First(i => i.Value == "dok_nazwa");
            Okna.Wywolaj(kar, "zmbznakrowna_Click");
            wartosc.Text = "a";
            Okna.Wywolaj(kar, "txtfiltr_KeyDown", wartosc, new KeyEventArgs(Keys.Enter));
            // With this operator the value "a" keeps the two titles beginning with "A" and leaves
            // out "Umowa najmu", which has "a" only inside the title. Case is ignored, and Enter
            // in the text box applies the filter as the button does.
            Assert.Equal("Akt notarialny,Aneks do umowy", string.Join(",", k.Tytuly()));

            Okna.Wywolaj(kar, "cmbznakpodobna_Click");
            wartosc.Text = "umow";
            Okna.Wywolaj(kar, "butfiltr_Click");
            // With the second operator "umow" matches anywhere in the title, whatever the case, so
            // "Aneks do umowy" and "Umowa najmu" remain.
            Assert.Equal("Aneks do umowy,Umowa najmu", string.Join(",", k.Tytuly()));

            kolumna.SelectedItem = kolumna.Items.Cast<CmbItmStr>().First(i => i.Value == "Parametry");
            wartosc.Text = "rynk";
            Okna.Wywolaj(kar, "txtfiltr_KeyDown", wartosc, new KeyEventArgs(Keys.Enter));
            // Parametry looks in the archive's field values: "rynk" matches "lokal przy Rynku",
            // which only archive 2 holds.
            Assert.Equal("Umowa najmu", string.Join(",", k.Tytuly()));

            kolumna.SelectedIndex = 0;
            // Index 0 clears the filter, and all three archives return.
            Assert.Equal(3, k.Lista.Rows.Count);

            // "(brak)" makes the button "Definiuj...": a condition from the filter dialog comes back to this form
            Okna.Wywolaj(kar, "butfiltr_Click");
            // Single also checks that the button opened exactly one filter dialog.
            dlgFiltr d = Application.OpenForms.OfType<dlgFiltr>().Single();
            ComboBox pole = Okna.Pole<ComboBox>(d, "cmbkolumna");
            pole.SelectedIndex = pole.FindStringExact(k.Lista.Columns["dok_nazwa"].HeaderText);
            Okna.Pole<TextBox>(d, "txtwartosc").Text = "umowa najmu";
            Okna.Wywolaj(d, "butDodaj_Click");
            Okna.Wywolaj(d, "butZastosuj_Click");
            // The condition applied from the dialog shows in the combo as "#tymczasowy", and the
            // list keeps only the title that matches "umowa najmu" regardless of case.
            Assert.Equal("#tymczasowy|Umowa najmu", kolumna.Text + "|" + string.Join(",", k.Tytuly()));
            d.Close();
            // The filter is cleared, so the sort below works on all three rows.
            kolumna.SelectedIndex = 0;

            // a header click sorts by its column, a second one the other way
            DataGridViewCellMouseEventArgs naglowek = new DataGridViewCellMouseEventArgs(k.Lista.Columns["dok_nazwa"].Index, -1, 0, 0,
                new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // A row index of -1 makes the argument a header click on the dok_nazwa column.
            Okna.Wywolaj(kar, "gridARDOK_ColumnHeaderMouseClick", k.Lista, naglowek);
            Assert.Equal("Akt notarialny,Aneks do umowy,Umowa najmu", Kolejnosc(k));
            Okna.Wywolaj(kar, "gridARDOK_ColumnHeaderMouseClick", k.Lista, naglowek);
            Assert.Equal("Umowa najmu,Aneks do umowy,Akt notarialny", Kolejnosc(k));
        }

        /// <summary>
        /// Unlike Tytuly, the titles are returned in grid order, so the sort direction can be seen.
        /// </summary>
        private static string Kolejnosc(Kartoteka k)
        {
            return string.Join(",", k.Lista.Rows.Cast<DataGridViewRow>().Select(w => w.Cells["dok_nazwa"].Value.ToString()));
        }

        [Fact]
        public void NoweArchiwumDostajeNumerZSzablonuIPola()
        {
            karARDOK kar = k.Otworz("rdx1");
            Okna.Wywolaj(kar, "butKarNowy_Click");
            Assert.Equal("Rejestr A", k.Pole<ComboBox>("cmbrejestr").Text);
            Assert.Equal("Teczka", k.Pole<ComboBox>("cmbdokument").Text);
            // Register 1 has no archive yet, so under its template the number 001 and the
            // four-digit current year follow the symbol RA.
            string numer = "RA/001/" + DateTime.Today.Year;
            Assert.Equal(numer, k.Pole<TextBox>("txtrej_numer").Text);

            DataGridView pola = k.Pole<DataGridView>("gridPola");
            // One row for each of the six fields defined for unit 1. The required "Data odbioru"
            // has an asterisk added to its name.
            Assert.Equal(6, pola.Rows.Count);
            Assert.Equal("Data odbioru*", pola.Rows[3].Cells[1].Value);
            pola.Rows[0].Cells[2].Value = "Akta osobowe";
            // The currency field takes a decimal value and the number field a float.
            pola.Rows[1].Cells[2].Value = 1234567.89m;
            pola.Rows[2].Cells[2].Value = 3f;
            // the template ticks Pilne; the user unticks it
            Assert.Equal(true, pola.Rows[4].Cells[2].Value);
            pola.Rows[4].Cells[2].Value = false;
            pola.Rows[5].Cells[2].Value = "B";
            k.Pole<TextBox>("txtdok_nazwa").Text = "Teczka Kowalskiego";

            // the required date is still empty
            List<string> teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butZapisz_Click"));
            // Exactly one message, naming the missing required field, and no archive row has been
            // written.
            Assert.Contains("Data odbioru", Assert.Single(teksty));
            Assert.Equal("0", k.Wartosc("SELECT COUNT(*) FROM arc_dokumenty"));

            DateTime odbior = new DateTime(2024, 5, 6);
            pola.Rows[3].Cells[2].Value = odbior;
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butZapisz_Click")));
            // A successful save collapses the edit panel.
            Assert.True(k.Pole<SplitContainer>("splitFORMS").Panel2Collapsed);
            Assert.Equal(numer, k.Wartosc("SELECT rej_numer FROM arc_dokumenty WHERE dok_nazwa = 'Teczka Kowalskiego'"));
            Assert.Equal(numer, k.Wartosc("SELECT dok_numer FROM arc_dokumenty WHERE dok_nazwa = 'Teczka Kowalskiego'"));
            // An unticked Tak/Nie field is stored as the text "Nie".
            Assert.Equal("Nie", k.Wartosc("SELECT wartosc FROM arc_dokumenty_pola WHERE lp = 5"));
            // The stored field name has no asterisk.
            Assert.Equal("Data odbioru", k.Wartosc("SELECT nazwa FROM arc_dokumenty_pola WHERE lp = 4"));

            // read back into the form
            k.Wybierz("Teczka Kowalskiego");
            Okna.Wywolaj(kar, "butKarEdycja_Click");
            Assert.Equal("Akta osobowe", pola.Rows[0].Cells[2].Value);
            Assert.Equal(1234567.89m, pola.Rows[1].Cells[2].Value);
            // The number is compared as a double to three places, so the check does not depend on
            // the numeric type read back.
            Assert.Equal(3.0, Convert.ToDouble(pola.Rows[2].Cells[2].Value), 3);
            Assert.Equal(odbior, pola.Rows[3].Cells[2].Value);
            Assert.Equal(false, pola.Rows[4].Cells[2].Value);
            Assert.Equal("B", pola.Rows[5].Cells[2].Value);
            Assert.Equal("Data odbioru*", pola.Rows[3].Cells[1].Value);
        }

        [Fact]
        public void DataPolaWybranaWKalendarzuZapisana()
        {
            karARDOK kar = k.Otworz("rdx1");
            // a window of the size the program starts with, so the field grid has room
            k.Mdi.Size = new System.Drawing.Size(1200, 950);
            kar.Size = new System.Drawing.Size(900, 700);
            Okna.Wywolaj(kar, "butKarNowy_Click");
            k.Pole<TextBox>("txtdok_nazwa").Text = "Teczka z datą";
            DataGridView pola = k.Pole<DataGridView>("gridPola");
            pola.CurrentCell = pola.Rows[3].Cells[2];
            Assert.True(pola.BeginEdit(true));
            // Editing a date cell uses a DateTimePicker, which starts at today's date while the
            // cell is empty.
            DateTimePicker kalendarz = Assert.IsAssignableFrom<DateTimePicker>(pola.EditingControl);
            Assert.Equal(DateTime.Today, kalendarz.Value.Date);
            DateTime odbior = new DateTime(2024, 5, 6);
            kalendarz.Value = odbior;
            // EndEdit writes the picker's value into the cell before the save.
            Assert.True(pola.EndEdit());
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butZapisz_Click")));
            // The stored text parses back to the date picked in the calendar.
            Assert.Equal(odbior, DateTime.Parse(k.Wartosc("SELECT wartosc FROM arc_dokumenty_pola WHERE lp = 4")));
        }

        [Fact]
        public void EdycjaZastosujIZamykanieZeZmianami()
        {
            Kartoteka.Archiwum(1, 2, 1, "Stary tytuł", 2);
            karARDOK kar = k.Otworz("rdx2");
            SplitContainer split = k.Pole<SplitContainer>("splitFORMS");
            // a double click on the header with no row selected opens nothing
            k.Lista.ClearSelection();
            // A row index of -1 is the header, so nothing is opened and the edit panel stays
            // collapsed.
            Okna.Wywolaj(kar, "gridFORMS_CellDoubleClick", k.Lista, new DataGridViewCellEventArgs(0, -1));
            Assert.True(split.Panel2Collapsed);
            k.Wybierz("Stary tytuł");
            Okna.Wywolaj(kar, "butKarEdycja_Click");
            TextBox nazwa = k.Pole<TextBox>("txtdok_nazwa");
            Button zastosuj = k.Pole<Button>("butZastosuj");
            // Zastosuj stays disabled until a field changes.
            Assert.False(zastosuj.Enabled);

            nazwa.Text = "Nowy tytuł";
            Assert.True(zastosuj.Enabled);
            Okna.Wywolaj(kar, "butZastosuj_Click");
            // Unlike Zapisz, Zastosuj saves and keeps the edit panel open, and it disables itself
            // again.
            Assert.False(split.Panel2Collapsed);
            Assert.False(zastosuj.Enabled);
            Assert.Equal("Nowy tytuł", k.Wartosc("SELECT dok_nazwa FROM arc_dokumenty WHERE arc_id = 1"));
            // The archive was entered by user 2, and the change is recorded under the current
            // user, 1.
            Assert.Equal("1", k.Wartosc("SELECT mod_user_id FROM arc_dokumenty WHERE arc_id = 1"));
            // The form shows the modifying user's symbol, ADM.
            Assert.Equal("ADM", k.Pole<TextBox>("txtmod_user").Text);

            nazwa.Text = "Inny tytuł";
            // With unsaved changes, closing asks first; Cancel keeps the panel open.
            List<string> teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butDokZamknij_Click"), DialogResult.Cancel);
            Assert.Contains("zostało zmienione", Assert.Single(teksty));
            Assert.False(split.Panel2Collapsed);
            // No closes the panel without saving, so the database keeps the title from the last
            // Zastosuj.
            Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butDokZamknij_Click"), DialogResult.No);
            Assert.True(split.Panel2Collapsed);
            Assert.Equal("Nowy tytuł", k.Wartosc("SELECT dok_nazwa FROM arc_dokumenty WHERE arc_id = 1"));
        }

        [Fact]
        public void PlikiArchiwumZapisaneOtwarteIUsuniete()
        {
            Kartoteka.Archiwum(1, 2, 1, "Z plikami", 1);
            string alfa = Path.Combine(BazaTestowa.Folder, "alfa.txt"), beta = Path.Combine(BazaTestowa.Folder, "beta.txt");
            File.WriteAllText(alfa, "alfa");
            File.WriteAllText(beta, "beta");
            karARDOK kar = k.Otworz("rdx2");
            k.Wybierz("Z plikami");
            Okna.Wywolaj(kar, "butKarEdycja_Click");
            k.Pole<TabControl>("tabFORMS").SelectedIndex = 1;
            ListView lista = k.Pole<ListView>("lstPliki");

            DataObject dane = new DataObject(DataFormats.FileDrop, new[] { alfa, beta });
            Okna.Wywolaj(kar, "lstPliki_DragDrop", lista, new DragEventArgs(dane, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            // Files that have only been dropped are tagged "N" until they are saved.
            Assert.Equal("N,N", string.Join(",", lista.Items.Cast<ListViewItem>().Select(i => i.Tag)));
            Zastosuj(kar);
            Assert.Equal("alfa.txt,beta.txt", k.Wiersze("SELECT nazwa FROM arc_dokumenty_pliki WHERE arc_id = 1 ORDER BY lp"));
            // Each saved file gets a name row with its extension and one image row.
            Assert.Equal("2", k.Wartosc("SELECT COUNT(*) FROM arc_dokumenty_pliki_img"));

            // rename the first (the list takes the new label after the handler), move the second to the outdated ones
            Zaznacz(lista, 0);
            Okna.Wywolaj(kar, "lstPliki_AfterLabelEdit", lista, new LabelEditEventArgs(0, "alfa2"));
            lista.Items[0].Text = "alfa2";
            Zaznacz(lista, 1);
            // The menu's Opening handler runs before the item's click, as it would when the menu
            // opens.
            Okna.Wywolaj(kar, "menuPliki_Opening", k.Pole<ContextMenuStrip>("menuPliki"), new CancelEventArgs());
            Okna.Wywolaj(kar, "menuPlikiGrupa_Click");
            Zastosuj(kar);
            // The label "alfa2" is stored with the original extension; the moved file is in group
            // n and the other is still in group a.
            Assert.Equal("alfa2.txt a,beta.txt n", k.Wiersze("SELECT nazwa, grupa FROM arc_dokumenty_pliki WHERE arc_id = 1 ORDER BY lp"));
            Assert.Equal("n", lista.Items.Cast<ListViewItem>().First(i => i.Text == "beta").Group.Name);

            // open one back from the database: it is written to the temporary folder for the viewer
            Zaznacz(lista, lista.Items.IndexOf(lista.Items.Cast<ListViewItem>().First(i => i.Text == "alfa2")));
            Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "menuPlikiOtworz_Click"));
            // The file's content is read from the database and written to the temporary folder
            // under its stored name.
            Assert.Equal("alfa", File.ReadAllText(ParProg.FolderTemp + "alfa2.txt"));

            Zaznacz(lista, lista.Items.IndexOf(lista.Items.Cast<ListViewItem>().First(i => i.Text == "beta")));
            Okna.Wywolaj(kar, "menuPlikiUsun_Click");
            Zastosuj(kar);
            Assert.Equal("alfa2.txt", k.Wiersze("SELECT nazwa FROM arc_dokumenty_pliki WHERE arc_id = 1"));
            // Deleting a file and applying the change removes both its name row and its image row.
            Assert.Equal("1", k.Wartosc("SELECT COUNT(*) FROM arc_dokumenty_pliki_img"));
            Assert.Single(lista.Items);
        }

        [Fact]
        public void NowyPlikPrzeniesionyDoNieaktualnychPrzedZapisemZapisany()
        {
            Kartoteka.Archiwum(1, 2, 1, "Z plikami", 1);
            string gamma = Path.Combine(BazaTestowa.Folder, "gamma.txt");
            File.WriteAllText(gamma, "gamma");
            karARDOK kar = k.Otworz("rdx2");
            k.Wybierz("Z plikami");
            Okna.Wywolaj(kar, "butKarEdycja_Click");
            k.Pole<TabControl>("tabFORMS").SelectedIndex = 1;
            ListView lista = k.Pole<ListView>("lstPliki");
            Okna.Wywolaj(kar, "lstPliki_DragDrop", lista, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { gamma }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            Zaznacz(lista, 0);
            Okna.Wywolaj(kar, "menuPliki_Opening", k.Pole<ContextMenuStrip>("menuPliki"), new CancelEventArgs());
            Okna.Wywolaj(kar, "menuPlikiGrupa_Click");
            Zastosuj(kar);
            // A new file moved to group n before its first save is stored in group n, with its
            // image.
            Assert.Equal("gamma.txt n", k.Wiersze("SELECT nazwa, grupa FROM arc_dokumenty_pliki WHERE arc_id = 1"));
            Assert.Equal("1", k.Wartosc("SELECT COUNT(*) FROM arc_dokumenty_pliki_img"));
        }

        private static void Zastosuj(karARDOK kar)
        {
            // dlgZapiszPliki closes itself when its files are written
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butZastosuj_Click"), f => { }));
        }

        private static void Zaznacz(ListView lista, int indeks)
        {
            // Selects only the given item and clears the selection on every other one.
            foreach (ListViewItem i in lista.Items) i.Selected = (i.Index == indeks);
        }

        [Fact]
        public void StatusIUdostepnienieWHistorii()
        {
            Kartoteka.Archiwum(1, 2, 1, "Do zamknięcia", 1);
            karARDOK kar = k.Otworz("rdx2");
            ToolStripMenuItem status = k.Pole<ToolStripMenuItem>("mnuFORMSStatus");
            DataGridView historia = k.Pole<DataGridView>("gridObieg");
            k.Wybierz("Do zamknięcia");
            // The status item's text follows the status of the selected archive.
            Assert.Equal("Zamknij archiwum", status.Text);

            Okna.Wywolaj(kar, "mnuFORMSStatus_Click");
            Assert.Equal("Zamknięte", k.Wartosc("SELECT dok_status FROM arc_dokumenty WHERE arc_id = 1"));
            // Closing the archive writes the status and adds a closing step to the history grid.
            Assert.Equal("Otwarte,Zamknięte", Kolumna(historia, 2));

            k.Wybierz("Do zamknięcia");
            // Running the Opening handler refreshes the item's text for the closed archive.
            Okna.Wywolaj(kar, "mnuFORMS_Opening", k.Pole<ContextMenuStrip>("mnuFORMS"), new CancelEventArgs());
            Assert.Equal("Otwórz archiwum", status.Text);
            Okna.Wywolaj(kar, "mnuFORMSStatus_Click");
            Assert.Equal("Otwarte", k.Wartosc("SELECT dok_status FROM arc_dokumenty WHERE arc_id = 1"));
            // After the archive is reopened, the history grid lists only the opening step again.
            Assert.Equal("Otwarte", Kolumna(historia, 2));

            // share with Jan for a week, then withdraw it
            k.Wybierz("Do zamknięcia");
            Okna.Wywolaj(kar, "butKarEdycja_Click");
            ComboBox uzytkownik = k.Pole<ComboBox>("cmbDostepUser");
            uzytkownik.SelectedIndex = uzytkownik.Items.Cast<CmbItmNumVal>().ToList().FindIndex(i => i.Value == 2);
            // The share button is enabled once a user is chosen.
            Assert.True(k.Pole<Button>("butDostep").Enabled);
            k.Pole<DateTimePicker>("datDostepDataOd").Value = DateTime.Today;
            k.Pole<DateTimePicker>("datDostepDataDo").Value = DateTime.Today.AddDays(7);
            Okna.Wywolaj(kar, "butDostep_Click");
            Assert.Equal("Otwarte,Udostępnione", Kolumna(historia, 2));
            // Column 5 shows the end date of the share as a short date.
            Assert.Equal(DateTime.Today.AddDays(7).ToShortDateString(), historia.Rows[1].Cells[5].Value);
            Assert.Equal("2", k.Wartosc("SELECT user_id_do FROM arc_dokumenty_historia WHERE arc_id = 1 AND lp = 2"));

            // a right click on the header selects nothing, one on the share row selects it and opens the menu
            Okna.Wywolaj(kar, "gridObieg_CellMouseDown", historia, new DataGridViewCellMouseEventArgs(1, -1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            // A row index of -1 is the header; row 1 is the share step added above.
            Okna.Wywolaj(kar, "gridObieg_CellMouseDown", historia, new DataGridViewCellMouseEventArgs(1, 1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Okna.Wywolaj(kar, "mnuDostep_Opening", k.Pole<ContextMenuStrip>("mnuDostep"), new CancelEventArgs());
            Assert.True(k.Pole<ToolStripMenuItem>("mnuDostepUsun").Enabled);
            // Yes confirms the withdrawal, and the share step leaves the history grid.
            Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "mnuDostepUsun_Click"), DialogResult.Yes);
            Assert.Equal("Otwarte", Kolumna(historia, 2));

            // with the database out of reach the share is refused with a message
            string polaczenie = ParBaza.BazaConStr;
            // The connection is pointed at a database file that does not exist in the test folder.
            ParBaza.BazaConStr = FunBaza.UtworzParConStr("sdf", BazaTestowa.Folder, "brak.sdf", "", "");
            try
            {
                // DokumentStatusZmien is called directly, with the archive id as a long and the
                // dates as text. It returns false and shows one message.
                Assert.Single(Okna.Odpowiadaj(() => Assert.False((bool)Okna.Wywolaj(kar, "DokumentStatusZmien", 1L, "Udostępnione", 2, "2025-01-01T00:00:00", "2025-01-02T00:00:00"))));
            }
            finally { ParBaza.BazaConStr = polaczenie; }
        }

        private static string Kolumna(DataGridView grid, int kolumna)
        {
            return string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(w => w.Cells[kolumna].Value));
        }

        [Fact]
        public void DrukujZnajdzZaznaczKopiujIWygladOkna()
        {
            Kartoteka.Archiwum(1, 2, 1, "Alfa", 1);
            Kartoteka.Archiwum(2, 2, 1, "Beta", 1);
            Kartoteka.Archiwum(3, 2, 1, "Gamma", 1);
            // A 40×30 PNG stored as the image of archive 1's file, so printing the image has
            // something to show.
            System.Drawing.Bitmap obraz = new System.Drawing.Bitmap(40, 30);
            MemoryStream png = new MemoryStream();
            obraz.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            Kartoteka.Sql("INSERT INTO arc_dokumenty_pliki (plik_id, arc_id, rej_id, lp, nazwa, user_id, rozmiar, grupa, data) VALUES (1, 1, 2, 1, 'skan.png', 1, 1, 'a', ?)", DateTime.Now);
            Kartoteka.Sql("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (1, 'skan.png', ?)", png.ToArray());
            karARDOK kar = k.Otworz("rdx2");
            Panel boczny = Okna.Pole<Panel>(k.Mdi, "panPanel");

            // the archive, the list and a file's image go to the print preview in the side panel
            k.Wybierz("Alfa");
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "mnuFORMSWydrukDok_Click")));
            // RapRodzaj names the kind of report the side panel is showing, and the PDF text
            // contains the archive's title.
            Assert.Equal("dokument", ((panWydruk)boczny.Controls["panWydruk"]).RapRodzaj);
            Assert.Contains("Alfa", RaportyTesty.Pdf((panWydruk)boczny.Controls["panWydruk"]));
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "mnuFORMSWydrukKar_Click")));
            Assert.Equal("kartoteka", ((panWydruk)boczny.Controls["panWydruk"]).RapRodzaj);
            // Kartoteka > Drukuj in the main window prints the active register form's list.
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(k.Mdi, "mnuKartotekaDrukuj_Click")));
            string lista = RaportyTesty.Pdf((panWydruk)boczny.Controls["panWydruk"]);
            // The list printed from the main window holds all three titles.
            Assert.True(lista.Contains("Alfa") && lista.Contains("Beta") && lista.Contains("Gamma"), lista);
            Okna.Wywolaj(kar, "butKarEdycja_Click");
            k.Pole<TabControl>("tabFORMS").SelectedIndex = 1;
            k.Pole<ListView>("lstPliki").Items[0].Selected = true;
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "menuObrazDrukuj_Click")));
            Assert.Equal("grafika", ((panWydruk)boczny.Controls["panWydruk"]).RapRodzaj);
            // The scan name's Tag holds the file name without its extension.
            Assert.Equal("skan", k.Pole<TextBox>("txtSkanNazwa").Tag);

            Okna.Wywolaj(kar, "mnuFORMSZnajdz_Click");
            Assert.Equal("znajdz", boczny.Tag);
            panZnajdz znajdz = (panZnajdz)boczny.Controls["panZnajdz"];
            Okna.Pole<TextBox>(znajdz, "txtSzukaj").Text = "gam";
            Okna.Wywolaj(znajdz, "butNastepny_Click");
            // Searching for "gam" moves the list's current row to "Gamma".
            Assert.Equal("Gamma", k.Lista.CurrentRow.Cells["dok_nazwa"].Value);
            Okna.Wywolaj(znajdz, "butZnajdzZamknij_Click");
            // Closing the search hides the side panel, empties it and shows the register toolbar
            // again.
            Assert.False(boczny.Visible);
            Assert.Empty(boczny.Controls);
            Assert.True(k.Pole<ToolStrip>("toolKartoteka").Visible);

            Okna.Wywolaj(kar, "mnuFORMSZaznacz_Click");
            // Select all selects all three rows, and copy puts their text on the clipboard.
            Assert.Equal(3, k.Lista.SelectedRows.Count);
            Okna.Wywolaj(kar, "mnuFORMSKopiuj_Click");
            string schowek = Clipboard.GetText();
            Assert.Contains("Alfa", schowek);
            Assert.Contains("Gamma", schowek);

            Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "mnuWygladZapisz_Click"), DialogResult.Yes);
            // Yes stores the layout in the registry: Ustaw becomes 1 and the file list view is
            // saved as Details.
            Assert.Equal("1", FunReg.ProgSubKeyRead("Dokument", "Ustaw", ""));
            Assert.Equal("Details", FunReg.ProgSubKeyRead("Dokument", "Lista plików", ""));
            ParProg.DokOknoSzerokosc = 300;
            Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "mnuWygladZapisz_Click"), DialogResult.No);
            Assert.Equal("0", FunReg.ProgSubKeyRead("Dokument", "Ustaw", ""));
            // No sets Ustaw to 0 and resets the stored width to 0.
            Assert.Equal(0, ParProg.DokOknoSzerokosc);
        }

        [Fact]
        public void UsuwaOtwarteArchiwumAZamknieteZostawia()
        {
            Kartoteka.Archiwum(1, 2, 1, "Otwarte", 1);
            Kartoteka.Archiwum(2, 2, 1, "Zamknięte", 1);
            Kartoteka.Sql("UPDATE arc_dokumenty SET dok_status = 'Zamknięte' WHERE arc_id = 2");
            Kartoteka.Sql("INSERT INTO arc_dokumenty_pola (arc_id, lp, nazwa, typ, lista, wartosc) VALUES (1, 1, 'Opis', 'Tekst[60]', '', 'x')");
            Kartoteka.Udostepnij(1, 1, 1, 2);
            karARDOK kar = k.Otworz("rdx2");

            k.Wybierz("Zamknięte");
            List<string> teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butKarUsun_Click"), DialogResult.Yes);
            // The first message is the delete confirmation; the second refuses a closed archive,
            // and both archives stay.
            Assert.Contains("zamknięte i nie może", teksty[1]);
            Assert.Equal("Otwarte,Zamknięte", string.Join(",", k.Tytuly()));

            k.Wybierz("Otwarte");
            Okna.Odpowiadaj(() => Okna.Wywolaj(kar, "butKarUsun_Click"), DialogResult.Yes);
            Assert.Equal("Zamknięte", string.Join(",", k.Tytuly()));
            // Deleting an open archive also removes its field rows and its history, including the
            // share step.
            Assert.Equal("0", k.Wartosc("SELECT COUNT(*) FROM arc_dokumenty_pola"));
            Assert.Equal("0", k.Wartosc("SELECT COUNT(*) FROM arc_dokumenty_historia"));
        }
    }
}
