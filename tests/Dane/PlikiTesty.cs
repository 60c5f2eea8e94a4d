/*
 * Saves a document's files through dlgZapiszPliki and reads them back, covering new, unchanged,
 * edited, renamed and removed entries and a save that fails. A second test uses dlgPrzenies to
 * move a register's files into a database of its own, then saves new files straight into that
 * database. Dane builds the register, the archived document and the ListView of files, with each
 * row marked by a state such as N, E, X or none. Zapisz runs the save and checks the number of
 * messages and the timer. Odczyt reads a stored file back as text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// A document's files saved by dlgZapiszPliki, and moved by dlgPrzenies into the register's own database.
    /// </summary>
    public class PlikiTesty
    {
        private readonly BazaTestowa baza = new BazaTestowa();

        private static string Odczyt(long plikId, string bazaNazwa, string haslo)
        {
            // The stream from ZalacznikFromDatabase is read whole as text, and disposing the
            // reader also closes the stream.
            using (StreamReader sr = new StreamReader(FunBaza.ZalacznikFromDatabase(plikId, bazaNazwa, "", haslo)))
                return sr.ReadToEnd();
        }

        private static bool Zapisz(ListView lista, long arc, int rej, string bazaNazwa, string haslo, int bledy = 0)
        {
            bool wynik = false;
            Form okno = new Form();
            dlgZapiszPliki dlg = new dlgZapiszPliki();
            // The progress window closes itself when the worker is done; a failed file is reported.
            Assert.Equal(bledy, Okna.Odpowiadaj(() => wynik = dlg.ZapiszPliki(okno, lista, arc, rej, 0, bazaNazwa, "", haslo), f => { }).Count);
            // Disposed, as karARDOK disposes it, the dialog stops its timer.
            dlg.Dispose();
            Assert.False(Okna.Pole<Timer>(dlg, "timer").Enabled);
            return wynik;
        }

        [Fact]
        public void NoweZmienioneIUsunietePlikiWBazieGlownej()
        {
            int rej = Dane.Rejestr("Umowy");
            long arc = Dane.Archiwum(rej, DateTime.Today, "");
            ListView lista = Dane.ListaPlikow();
            // New files carry negative ids until they are saved; the second one goes to group n.
            Dane.Plik(lista, "N", Dane.PlikTymczasowy("umowa.txt", "treść umowy"), -1);
            Dane.Plik(lista, "N", Dane.PlikTymczasowy("aneks.txt", "treść aneksu"), -2, "n");
            Assert.True(Zapisz(lista, arc, rej, "", ""));
            // The saved ids are looked up by file name, and the second one also by its group.
            long umowa = FunBaza.ExecuteSelectInt("SELECT plik_id FROM arc_dokumenty_pliki WHERE nazwa = 'umowa.txt' AND arc_id = " + arc, 0);
            long aneks = FunBaza.ExecuteSelectInt("SELECT plik_id FROM arc_dokumenty_pliki WHERE nazwa = 'aneks.txt' AND grupa = 'n'", 0);
            Assert.Equal("treść umowy", Odczyt(umowa, "", ""));

            // A file edited while the one before it stays keeps its place in the list.
            lista = Dane.ListaPlikow();
            // An unmarked entry is kept as it is, while E marks aneks as edited.
            Dane.Plik(lista, "", "umowa.txt", umowa);
            Dane.Plik(lista, "E", "aneks.txt", aneks, "n");
            Assert.True(Zapisz(lista, arc, rej, "", ""));
            // The edited file keeps its place as the second entry, lp 2.
            Assert.Equal(2, FunBaza.ExecuteSelectInt("SELECT lp FROM arc_dokumenty_pliki WHERE plik_id = " + aneks, 0));

            // A file whose image cannot be written (its database is missing) fails the save.
            lista = Dane.ListaPlikow();
            Dane.Plik(lista, "N", Dane.PlikTymczasowy("brak.txt", "brak"), -1);
            // The last argument expects exactly one error message, and the whole save returns
            // false.
            Assert.False(Zapisz(lista, arc, rej, "brak.sdf", "", 1));

            // A renamed file and a removed one, as karARDOK's list marks them.
            lista = Dane.ListaPlikow();
            // The new item text becomes the file name, and the stored name keeps the .txt
            // extension.
            Dane.Plik(lista, "E", "umowa.txt", umowa).Text = "umowa podpisana";
            Dane.Plik(lista, "X", "aneks.txt", aneks);
            Assert.True(Zapisz(lista, arc, rej, "", ""));
            Assert.Equal("umowa podpisana.txt", FunBaza.ExecuteSelectStr("SELECT nazwa FROM arc_dokumenty_pliki WHERE plik_id = " + umowa, ""));
            // An entry marked X loses both its image and its row.
            Assert.False(FunBaza.Exists("SELECT * FROM arc_dokumenty_pliki_img WHERE plik_id = " + aneks));
            Assert.False(FunBaza.Exists("SELECT * FROM arc_dokumenty_pliki WHERE plik_id = " + aneks));
        }

        [Fact]
        public void PrzeniesieniePlikowDoBazyRejestruIZapisWNiej()
        {
            int rej = Dane.Rejestr("Umowy 2");
            long arc = Dane.Archiwum(rej, DateTime.Today, "");
            ListView lista = Dane.ListaPlikow();
            Dane.Plik(lista, "N", Dane.PlikTymczasowy("skan.txt", "skan"), -1);
            Assert.True(Zapisz(lista, arc, rej, "", ""));
            // The highest plik_id is taken as the id of the file just saved.
            long skan = FunBaza.ExecuteSelectInt("SELECT max(plik_id) FROM arc_dokumenty_pliki", 0);

            dlgPrzenies dlg = new dlgPrzenies(rej, "Umowy 2");
            dlg.Show();
            Okna.Pole<TextBox>(dlg, "txtBazaHaslo").Text = "h1";
            // The move shows no message and closes the dialog with OK.
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butprzenies_Click")));
            Assert.Equal(DialogResult.OK, dlg.DialogResult);

            string nazwa = "", login = "", haslo = "";
            FunBaza.BazaPlikow(rej, out nazwa, out login, out haslo);
            // The register's database is named after the main one without .sdf, then an underscore
            // and the register name with its space turned into an underscore, and it keeps the
            // password h1.
            Assert.Equal(baza.Nazwa.Replace(".sdf", "") + "_Umowy_2.sdf|h1", nazwa + "|" + haslo);
            Assert.False(FunBaza.Exists("SELECT * FROM arc_dokumenty_pliki_img WHERE plik_id = " + skan));
            // The file is now read from the register's database, using its password.
            Assert.Equal("skan", Odczyt(skan, nazwa, haslo));

            // New files of the register go to its own database.
            lista = Dane.ListaPlikow();
            Dane.Plik(lista, "N", Dane.PlikTymczasowy("nowy.txt", "nowy"), -1);
            Assert.True(Zapisz(lista, arc, rej, nazwa, haslo));
            long nowy = FunBaza.ExecuteSelectInt("SELECT max(plik_id) FROM arc_dokumenty_pliki", 0);
            // Saving with the register's database name and password keeps the image out of the
            // main database.
            Assert.False(FunBaza.Exists("SELECT * FROM arc_dokumenty_pliki_img WHERE plik_id = " + nowy));
            Assert.Equal("nowy", Odczyt(nowy, nazwa, haslo));
        }
    }
}
