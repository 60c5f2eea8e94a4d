/*
 * Tests register properties opened from the admin tree. NowyRejestr inserts a bare register row
 * and is also used by other test classes. The first test saves a number template through the
 * dialog and builds a number from the stored columns. The second moves a register's stored file
 * into a new file database of its own and reads it back from there. The third checks that two
 * refused saves, one for a register and one for a unit, leave their tables unchanged and raise the
 * expected message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Register properties (dlgWlasRejestr) opened from the admin tree: number template, own file
    /// database through dlgPrzenies, and the checks its save rests on.
    /// </summary>
    public class RejestrTesty
    {
        /// <summary>
        /// A register as the tree adds it (mdiMenu.treeMenu_AfterLabelEdit).
        /// </summary>
        internal static int NowyRejestr(string nazwa)
        {
            // Returns the id the new row got; the max(rej_id) query is passed along with the
            // insert for that.
            return FunBaza.ExecuteInsertAutoId("INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, modyfikacja) VALUES (@nowe_id, '" + nazwa + "',0,'MA')",
                "SELECT max(rej_id) FROM arc_rejestry");
        }

        [Fact]
        public void SzablonNumeruZWlasciwosciRejestru()
        {
            BazaTestowa baza = new BazaTestowa();
            int rej = NowyRejestr("Umowy");
            // With only this unit in the dictionary, it is item 0 of lstDokumenty, which is
            // checked below.
            int dok = FunBaza.ExecuteInsertAutoId("INSERT INTO slo_dokumenty (dok_id, nazwa, grupa_id) VALUES (@nowe_id, 'Umowa',0)", "SELECT max(dok_id) FROM slo_dokumenty");

            mdiMenu menu = OknoGlowne.Otworz(baza);
            DialogResult wynik = DialogResult.None;
            MenuDrzewa.Wlasciwosci(menu, "rdx" + rej, f =>
            {
                Okna.Pole<TextBox>(f, "txtsymbol").Text = "UMW";
                TextBox szablon = Okna.Pole<TextBox>(f, "txtszablon");
                szablon.Text = "Rejestr/Dokument/";
                // The caret goes to the end so the Numer[4] token from the menu item lands after
                // the last slash, and "/Rok[2]" is then appended after it.
                szablon.SelectionStart = szablon.Text.Length;
                Okna.Wywolaj(f, "mnuZnacznik_Click", new ToolStripMenuItem("Numer[4]"), EventArgs.Empty);
                szablon.AppendText("/Rok[2]");
                Okna.Pole<ListView>(f, "lstDokumenty").Items[0].Checked = true;
                ComboBox zerowanie = Okna.Pole<ComboBox>(f, "cmbzerowanie");
                // This choice is stored as "M", as asserted below.
                zerowanie.SelectedIndex = zerowanie.FindStringExact("Na początku miesiąca");
                Okna.Pole<CheckBox>(f, "cbnumer_auto").Checked = true;
                Okna.Wywolaj(f, "butZapisz_Click");
                wynik = f.DialogResult;
            });
            menu.Dispose();
            Assert.Equal(DialogResult.OK, wynik);

            // Read as karARDOK.RejestrUstaw and UstawDokumenty read the register.
            var rdr = FunBaza.ExecuteReader("SELECT * FROM arc_rejestry WHERE rej_id = " + rej);
            Assert.True(rdr.Read());
            string symbol = rdr["symbol"].ToString(), szablonRej = rdr["numer_szablon"].ToString(), zerowanieRej = rdr["numer_zerowanie"].ToString();
            // numer_edycja is never set in the dialog, so it stays false.
            bool auto = Convert.ToBoolean(rdr["numer_auto"]), edycja = Convert.ToBoolean(rdr["numer_edycja"]);
            string dokumenty = rdr["dokumenty"].ToString();
            rdr.Close();
            Assert.Equal(dok.ToString(), dokumenty);
            Assert.Equal("M", zerowanieRej);
            Assert.True(auto);
            Assert.False(edycja);
            string order = "";
            // Trace: the Rejestr token becomes the saved symbol UMW, Dokument becomes the passed
            // "UM", Numer[4] becomes the first number padded to 0001, and Rok[2] turns 2024 into
            // 24. order is filled through ref.
            string numer = FunProg.DokNumerRejNowy(rej, new DateTime(2024, 3, 5), symbol, "UM", ParBaza.UserKomSymbol, ParBaza.UserSymbol,
                ParBaza.UserID, szablonRej, zerowanieRej, ref order);
            Assert.Equal("UMW/UM/0001/24", numer);
        }

        [Fact]
        public void PlikiRejestruPrzeniesioneDoWlasnejBazy()
        {
            BazaTestowa baza = new BazaTestowa();
            int rej = NowyRejestr("Faktury");
            // One file stored as dlgZapiszPliki stores it, in the main database.
            byte[] zawartosc = { 1, 2, 3, 250 };
            string plik = Path.GetTempFileName();
            File.WriteAllBytes(plik, zawartosc);
            // plik_id 1 ties this row to the image row inserted next.
            FunBaza.ExecuteNonQuery("INSERT INTO arc_dokumenty_pliki (plik_id, arc_id, rej_id, lp, nazwa, user_id, rozmiar, grupa, data) VALUES (1, 1, ?, 1, 'a.bin', 1, 1, 'a', GETDATE())", rej);
            string blad;
            // Empty name, login and password are passed with the main database's kind and
            // location.
            Assert.True(FunBaza.PlikToDatabaseEx("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (1, 'a.bin', @img)", plik,
                ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, "", "", "", out blad));

            mdiMenu menu = OknoGlowne.Otworz(baza);
            bool przedPrzeniesieniem = false, poPrzeniesieniu = true;
            MenuDrzewa.Wlasciwosci(menu, "rdx" + rej, f =>
            {
                // The callback sees both dialogs: dlgPrzenies, which butPrzenies_Click opens,
                // performs the move at once, and the properties dialog is handled below.
                if (f is dlgPrzenies)
                {
                    Okna.Wywolaj(f, "butprzenies_Click");
                    return;
                }
                przedPrzeniesieniem = Okna.Pole<Button>(f, "butPrzenies").Enabled;
                // Later, from the dialog's own message loop, as the button's click would run.
                f.BeginInvoke((Action)(() =>
                {
                    Okna.Wywolaj(f, "butPrzenies_Click");
                    // The button is read again after the move, when it is expected to be disabled.
                    poPrzeniesieniu = Okna.Pole<Button>(f, "butPrzenies").Enabled;
                    f.Close();
                }));
            });
            menu.Dispose();
            Assert.True(przedPrzeniesieniem);
            Assert.False(poPrzeniesieniu);

            string nazwa, login, haslo;
            // BazaPlikow returns the file database name the register now stores, along with its
            // login and password.
            FunBaza.BazaPlikow(rej, out nazwa, out login, out haslo);
            Assert.Equal(Path.GetFileNameWithoutExtension(ParBaza.BazaNazwa) + "_Faktury.sdf", nazwa);
            // The main image table is empty, so the file was moved and not copied.
            Assert.Equal(0, FunBaza.ExecuteSelectInt("SELECT count(*) FROM arc_dokumenty_pliki_img", -1));
            // Opened as karARDOK opens a file of the register (errors answered, not left waiting).
            Stream s = null;
            Okna.Odpowiadaj(() => s = FunBaza.ZalacznikFromDatabase(1, nazwa, login, haslo));
            Assert.NotNull(s);
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                Assert.Equal(zawartosc, ms.ToArray());
            }
            // Deletes the file database the move created.
            FunBaza.BazaUsun(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo);
        }

        /// <summary>
        /// Refused saves change nothing: a register symbol another register has (it is the
        /// Rejestr token of numbers), and a unit field with no name.
        /// </summary>
        [Fact]
        public void ZapisOdmowionyNicNieZmienia()
        {
            // Only the construction matters here; it sets up the test database.
            new BazaTestowa();
            int rej1 = NowyRejestr("Umowy");
            int rej2 = NowyRejestr("Aneksy");
            FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET symbol = 'UMW' WHERE rej_id = ?", rej1);
            Form dlg = new dlgWlasRejestr(rej2, "Aneksy");
            DialogResult wynik = DialogResult.None;
            List<string> komunikaty = Okna.Odpowiadaj(() => wynik = dlg.ShowDialog(), f =>
            {
                if (f is dlgWlasRejestr)
                {
                    // The lower-case "umw" against the existing "UMW" shows the duplicate check
                    // ignores letter case, since the "istnieje już" message must appear.
                    Okna.Pole<TextBox>(f, "txtsymbol").Text = "umw";
                    f.BeginInvoke((Action)(() =>
                    {
                        Okna.Wywolaj(f, "butZapisz_Click");
                        // Closes the dialog only when the save was refused, so ShowDialog returns.
                        if (f.DialogResult != DialogResult.OK) f.Close();
                    }));
                }
            });
            dlg.Dispose();
            Assert.NotEqual(DialogResult.OK, wynik);
            Assert.Contains(komunikaty, k => k.Contains("istnieje już"));
            // The "?" default tells a missing row apart from an empty symbol; rej2 must still have
            // "".
            Assert.Equal("", FunBaza.ExecuteSelectStr("SELECT symbol FROM arc_rejestry WHERE rej_id = ?", "?", rej2));

            int dok = FunBaza.ExecuteInsertAutoId("INSERT INTO slo_dokumenty (dok_id, nazwa, grupa_id) VALUES (@nowe_id, 'Umowa',0)", "SELECT max(dok_id) FROM slo_dokumenty");
            FunBaza.ExecuteNonQuery("INSERT INTO slo_dokumenty_pola (dok_id, lp, nazwa, typ, lista, wymagane) VALUES (?, 1, 'Kwota', 'Liczba', '', ?)", dok, false);
            dlg = new dlgWlasDok(dok, "Umowa");
            komunikaty = Okna.Odpowiadaj(() => wynik = dlg.ShowDialog(), f =>
            {
                if (f is dlgWlasDok)
                {
                    // The added row is field number 2 and has an empty name, which is what the
                    // "Pole nr 2" message refers to.
                    Okna.Pole<DataGridView>(f, "gridPola").Rows.Add(null, "", "Data", "", false);
                    f.BeginInvoke((Action)(() =>
                    {
                        Okna.Wywolaj(f, "butZapisz_Click");
                        if (f.DialogResult != DialogResult.OK) f.Close();
                    }));
                }
            });
            dlg.Dispose();
            Assert.NotEqual(DialogResult.OK, wynik);
            Assert.Contains(komunikaty, k => k.Contains("Pole nr 2"));
            // Still only the original Kwota field.
            Assert.Equal(1, FunBaza.ExecuteSelectInt("SELECT count(*) FROM slo_dokumenty_pola WHERE dok_id = " + dok, -1));
        }
    }
}
