/*
 * Seeds one archive row in the main database and one stored file in a register's own file
 * database. It then drives the Archiwizacja dialog to zip both, damages the data and restores it.
 * It restores a second time after the file database has been deleted. Stan turns the register
 * name, the archive date and the file bytes into one string, which is compared with oczekiwany
 * after each restore. The dialog's steps are queued with BeginInvoke so they run inside its own
 * message loop, and the message boxes they raise take the answers in the order given.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Narzędzia > Archiwizacja danych (dlgArchiw): the main database and a register's own file
    /// database go into a zip and come back.
    /// </summary>
    public class ArchiwTesty
    {
        [Fact]
        public void ArchiwizacjaIOdtworzenie()
        {
            BazaTestowa baza = new BazaTestowa();
            int rej = RejestrTesty.NowyRejestr("Faktury");
            DateTime data = new DateTime(2024, 3, 5, 14, 30, 0);
            // The fixed date comes back through Stan's "s" format as 2024-03-05T14:30:00 in the
            // expected string.
            FunBaza.ExecuteNonQuery("INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_data, dok_data, dok_nazwa, user_id_wpr) VALUES (1, ?, 1, '2024030000000010001', ?, ?, 'Faktura 1', 1)", rej, data, data);
            // The register's own file database, as dlgPrzenies leaves it.
            string rodzaj = ParBaza.BazaRodzaj, lokalizacja = ParBaza.BazaLokalizacja;
            // The name is the main database's file name without its extension plus "_Faktury.sdf",
            // the same pattern RejestrTesty checks after dlgPrzenies.
            string bazaRej = Path.GetFileNameWithoutExtension(ParBaza.BazaNazwa) + "_Faktury.sdf";
            Assert.True(FunBaza.BazaUtworz(rodzaj, lokalizacja, bazaRej, "", ""));
            Assert.True(FunBaza.BazaStruktura(rodzaj, lokalizacja, bazaRej, "", "", ParProg.PlikRejestru));
            // Setting baza_nazwa and baza_jest points the register at its own file database rather
            // than the main one.
            FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET baza_nazwa = ?, baza_jest = ? WHERE rej_id = ?", bazaRej, true, rej);
            // Including 0 and 255 covers both ends of the byte range, and BitConverter renders
            // these bytes as 07-00-FF-2A.
            byte[] zawartosc = { 7, 0, 255, 42 };
            string plik = Path.GetTempFileName();
            File.WriteAllBytes(plik, zawartosc);
            string blad;
            Assert.True(FunBaza.PlikToDatabaseEx("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (1, 'a.bin', @img)", plik, rodzaj, lokalizacja, bazaRej, "", "", out blad));

            string zip = Path.Combine(BazaTestowa.Folder, Guid.NewGuid().ToString("N") + ".zip");
            string conRej = FunBaza.UtworzParConStr(rodzaj, lokalizacja, bazaRej, "", "");
            // poOdtworzeniu stays null unless the first restore actually runs, so a dialog that
            // never opens fails the first Equal.
            string oczekiwany = "Faktury|2024-03-05T14:30:00|07-00-FF-2A", poOdtworzeniu = null;
            mdiMenu menu = OknoGlowne.Otworz(baza);
            // The five answers go, in order, to the message boxes raised by archiving and the two
            // restores.
            Okna.Odpowiadaj(() => Okna.Wywolaj(menu, "mnuNarzedziaArchiwizator_Click"), f =>
            {
                // Message boxes also pass through this callback; only dlgArchiw gets the script.
                if (!(f is dlgArchiw)) return;
                f.BeginInvoke((Action)(() =>
                {
                    Okna.Pole<TextBox>(f, "txtPlik").Text = zip;
                    Okna.Wywolaj(f, "butArchiwizuj_Click");
                    // What the restore must undo: a changed register, a lost archive, a lost file.
                    FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET nazwa = 'Zmieniony'");
                    // The main database loses its archive rows, and the next line empties the file
                    // table in the register's database through conRej.
                    FunBaza.ExecuteNonQuery("DELETE FROM arc_dokumenty");
                    FunBaza.ExecuteNonQueryEx("DELETE FROM arc_dokumenty_pliki_img", conRej);
                    Okna.Wywolaj(f, "butOdtworz_Click");
                    // Captured right after the first restore, before the file database is deleted.
                    poOdtworzeniu = Stan(rej, bazaRej);
                    // A file database the restoring machine lacks is created.
                    FunBaza.BazaUsun(rodzaj, lokalizacja, bazaRej, "", "");
                    Okna.Wywolaj(f, "butOdtworz_Click");
                    f.Close();
                }));
            }, DialogResult.OK, DialogResult.Yes, DialogResult.OK, DialogResult.Yes, DialogResult.OK);
            menu.Dispose();
            Assert.Equal(oczekiwany, poOdtworzeniu);
            string poDrugim = null;
            // Run under Odpowiadaj so any message box raised while opening the attachment is
            // answered instead of blocking the test.
            Okna.Odpowiadaj(() => poDrugim = Stan(rej, bazaRej));
            Assert.Equal(oczekiwany, poDrugim);
            FunBaza.BazaUsun(rodzaj, lokalizacja, bazaRej, "", "");
            File.Delete(zip);
        }

        /// <summary>
        /// Register name | archive date | stored file bytes.
        /// </summary>
        private static string Stan(int rej, string baza)
        {
            // A missing row falls back to "" or DateTime.MinValue, so lost data shows up as a
            // different string rather than as an exception.
            string stan = FunBaza.ExecuteSelectStr("SELECT nazwa FROM arc_rejestry WHERE rej_id = ?", "", rej)
                + "|" + FunBaza.ExecuteSelectDate("SELECT rej_data FROM arc_dokumenty WHERE arc_id = 1", DateTime.MinValue).ToString("s") + "|";
            using (Stream s = FunBaza.ZalacznikFromDatabase(1, baza, "", ""))
            using (MemoryStream ms = new MemoryStream())
            {
                // A null stream leaves the byte part empty, so a lost file makes the string end in
                // "|".
                if (s != null) s.CopyTo(ms);
                return stan + BitConverter.ToString(ms.ToArray());
            }
        }
    }
}
