/*
 * Tests FunBaza against a test database. Ordinary calls that fail show a message and return a
 * fixed value, while calls inside a transaction throw and leave the rollback to the caller. The
 * tests also check how ExecuteInsertAutoId fills in the new id, how a file is bound to its
 * parameter and read back, and how a combo box is filled with an empty item. A last test makes
 * sure the main database cannot be deleted as if it were a register's. xUnit builds a new class
 * instance for every test, so each test gets its own BazaTestowa.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The rules the forms rely on: how FunBaza reports errors, numbers new rows and binds files.
    /// </summary>
    public class FunBazaTesty
    {
        private readonly BazaTestowa baza = new BazaTestowa();

        [Fact]
        public void ZwykleFunkcjePokazujaBladIZwracajaWartoscUmowna()
        {
            bool wynik = true;
            string tekst = "";
            object czytnik = 1;
            int liczba = 0;
            // Each of the four failing calls raises one message, which Odpowiadaj collects; none
            // of them stops the test.
            var komunikaty = Okna.Odpowiadaj(() =>
            {
                wynik = FunBaza.ExecuteNonQuery("UPDATE brak_tabeli SET x = 1");
                tekst = FunBaza.ExecuteSelectStr("SELECT x FROM brak_tabeli", "0");
                czytnik = FunBaza.ExecuteReader("SELECT x FROM brak_tabeli");
                liczba = FunBaza.ExecuteSelectInt("SELECT count(*) FROM brak_tabeli", 0, -1);
            });
            Assert.Equal(4, komunikaty.Count);
            // On an error ExecuteSelectStr gives "blad" and not its default, ExecuteReader gives
            // null, and ExecuteSelectInt gives its last argument, -1.
            Assert.Equal(new object[] { false, "blad", null, -1 }, new object[] { wynik, tekst, czytnik, liczba });
            // A query that runs but finds no row is not an error: the default "0" comes back.
            Assert.Equal("0", FunBaza.ExecuteSelectStr("SELECT nazwa FROM arc_rejestry", "0"));
        }

        [Fact]
        public void BladWTransakcjiRzucaAWycofanieUsuwaWszystko()
        {
            System.Data.OleDb.OleDbConnection con = null;
            System.Data.OleDb.OleDbTransaction tran = null;
            FunBaza.TransBegin(ref con, ref tran);
            FunBaza.ExecuteNonQueryInTrans("INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (7, 'Kadry')", con, tran);
            // Inside a transaction a failing statement throws instead of showing a message.
            Assert.ThrowsAny<Exception>(() => FunBaza.ExecuteNonQueryInTrans("INSERT INTO brak_tabeli VALUES (1)", con, tran));
            // Rolling back also undoes the earlier insert that succeeded, so group 7 is gone.
            tran.Rollback();
            con.Close();
            Assert.False(FunBaza.Exists("SELECT * FROM arc_rejestry_grupy WHERE grupa_id = 7"));
        }

        [Fact]
        public void NowyIdToMaxPlusJedenTylkoWMiejscuPierwszegoZnacznika()
        {
            Dane.Rejestr("Pierwszy");
            // With one register, max(rej_id) is 1 and the new id is 2. Only the first @nowe_id is
            // replaced, so the one inside the quoted name stays as text.
            int id = FunBaza.ExecuteInsertAutoId("INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, modyfikacja) VALUES (@nowe_id, 'Rejestr @nowe_id', 0, 'MA')", "SELECT max(rej_id) FROM arc_rejestry");
            Assert.Equal(2, id);
            Assert.Equal("Rejestr @nowe_id", FunBaza.ExecuteSelectStr("SELECT nazwa FROM arc_rejestry WHERE rej_id = 2", ""));

            // The file is bound to the last @img, after a name that holds the text too.
            string plik = Dane.PlikTymczasowy("obraz.txt", "bajty");
            string blad;
            Assert.True(FunBaza.PlikToDatabaseEx("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (5, 'a@img.txt', @img)", plik, "sdf", BazaTestowa.Folder, baza.Nazwa, "", "", out blad));
            Assert.Equal("a@img.txt", FunBaza.ExecuteSelectStr("SELECT nazwa FROM arc_dokumenty_pliki_img WHERE plik_id = 5", ""));
            // The stored file is the five bytes of "bajty".
            Assert.Equal(5, FunBaza.ZalacznikFromDatabase(5, "", "", "").Length);
            // An id that has no file gives null.
            Assert.Null(FunBaza.ZalacznikFromDatabase(6, "", "", ""));
        }

        [Fact]
        public void ListaWyboruZPustaPozycjaISymbolem()
        {
            FunBaza.ExecuteNonQuery("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol, grupa_id) VALUES (3, 'Faktura', 'FV', 0)");
            ComboBox cmb = new ComboBox();
            // The form is shown so the combo box can bind its items.
            new Form { Controls = { cmb } }.Show();
            FunBaza.ComboBoxPopulate(cmb, "SELECT dok_id, nazwa, symbol FROM slo_dokumenty", "(brak)", "0");
            // Right after filling, the empty item "(brak)" with value 0 is selected.
            Assert.Equal(0, cmb.SelectedValue);
            FunBaza.ComboBoxSetValue(cmb, "3");
            // The third column, symbol, is kept as Value2 of the selected item.
            Assert.Equal("FV", ((CmbItmNumVal)cmb.SelectedItem).Value2);
            FunBaza.ComboBoxSetValue(cmb, "");
            Assert.Equal("(brak)", cmb.Text);
        }

        [Fact]
        public void BazaGlownaNieJestUsuwanaJakoBazaRejestru()
        {
            // Neither the main database's name nor an empty name is deleted, and an empty name is
            // not reported as an existing database.
            Assert.False(FunBaza.BazaUsun("sdf", BazaTestowa.Folder, baza.Nazwa, "", ""));
            Assert.False(FunBaza.BazaUsun("sdf", BazaTestowa.Folder, "", "", ""));
            Assert.Equal(0, FunBaza.BazaJest("sdf", BazaTestowa.Folder, "", "", ""));
            Assert.True(File.Exists(Path.Combine(BazaTestowa.Folder, baza.Nazwa)));
        }
    }
}
