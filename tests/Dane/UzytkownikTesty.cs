/*
 * Edits a user through the dlgWlasUser dialog and checks what a save writes to db_users and
 * db_users_dostep. The dialog's controls are set directly and its private handlers are called
 * through Okna, the way the controls would call them. The first test fills every field, gives
 * per-register view and entry rights, saves, and reopens the dialog to see the stored values come
 * back. The second test checks that a taken login, a taken symbol or two different passwords each
 * stop the save with one message.
 */
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// dlgWlasUser: a user's data, password and access lists.
    /// </summary>
    public class UzytkownikTesty
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so every test gets its own
        /// BazaTestowa.
        /// </summary>
        private readonly BazaTestowa baza = new BazaTestowa();

        [Fact]
        public void EdycjaHasloIDostepyZapisane()
        {
            // The id of the second register is not kept; the assertions below expect it to be rej
            // + 1.
            int rej = Dane.Rejestr("Umowy");
            Dane.Rejestr("Faktury");
            // The save below is expected to store grupa_id 1, and the reopened dialog is expected
            // to show this group's name, so index 1 of cmbkomorka must be this group.
            FunBaza.ExecuteInsertAutoId("INSERT INTO db_users_grupy (grupa_id, nazwa) VALUES (@nowe_id, 'Księgowość')", "SELECT max(grupa_id) FROM db_users_grupy");
            int user = Dane.Uzytkownik("uzytkownik1");
            dlgWlasUser dlg = new dlgWlasUser(user);
            // Show raises the form's Load event, so whatever the dialog fills there is in place
            // before the test sets the fields.
            dlg.Show();
            Okna.Pole<TextBox>(dlg, "txtnazwa").Text = "Anna Nowak";
            Okna.Pole<TextBox>(dlg, "txtlogin").Text = "anowak";
            Okna.Pole<TextBox>(dlg, "txtsymbol").Text = "AN";
            Okna.Pole<ComboBox>(dlg, "cmbkomorka").SelectedIndex = 1;
            Okna.Pole<CheckBox>(dlg, "cbblokada").Checked = true;
            Okna.Pole<TextBox>(dlg, "txthaslo").Text = "tajne";
            Okna.Pole<TextBox>(dlg, "txthaslo2").Text = "tajne";
            // Each item's Tag holds a register id, so only the register rej is given view access.
            foreach (ListViewItem itm in Okna.Pole<ListView>(dlg, "lstRejestry").Items) itm.Checked = itm.Tag.ToString() == rej.ToString();
            ListView wprowadzanie = Okna.Pole<ListView>(dlg, "lstWprowadzanie");
            foreach (ListViewItem itm in wprowadzanie.Items) itm.Checked = true;
            // foreign-only for all, then own-only for the first alone: each keeps its own right
            Okna.Pole<CheckBox>(dlg, "cbWprowObce").Checked = true;
            // Setting Checked does not raise MouseUp, so the handler is called with a left-click
            // argument to apply the box to the entry items.
            Okna.Wywolaj(dlg, "cbWprowObce_MouseUp", dlg, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            wprowadzanie.Items[0].Selected = true;
            Okna.Wywolaj(dlg, "menuWprowWlasne_Click");
            // Okna.Odpowiadaj collects the messages shown during the call; an empty list means the
            // save went through without any message.
            Assert.Empty(Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butZapisz_Click")));

            var rdr = FunBaza.ExecuteReader("SELECT login, symbol, haslo, grupa_id, blokada FROM db_users WHERE user_id = " + user);
            Assert.True(rdr.Read());
            // grupa_id 1 comes from the combo index chosen above, and blokada comes from the
            // ticked checkbox.
            Assert.Equal("anowak|AN|1|True", rdr["login"] + "|" + rdr["symbol"] + "|" + rdr["grupa_id"] + "|" + rdr["blokada"]);
            Assert.NotEqual("tajne", rdr["haslo"].ToString());
            // The stored password differs from the typed one, and decoding it with the new login
            // "anowak" gives the clear text back.
            Assert.Equal("tajne", FunHas.HasloDekoduj(rdr["haslo"].ToString(), "anowak"));
            rdr.Close();
            Assert.Equal(rej.ToString(), FunBaza.ExecuteSelectStr("SELECT dostep FROM db_users_dostep WHERE user_id = " + user + " AND tablica = 'arc_rejestry'", ""));
            // Both registers have entry access; rej + 1 is listed before rej, and the rights at
            // the next line follow the same order, with one suffix for each id.
            Assert.Equal((rej + 1) + "," + rej, FunBaza.ExecuteSelectStr("SELECT dostep FROM db_users_dostep WHERE user_id = " + user + " AND tablica = 'arc_rejestry_wpr'", ""));
            Assert.Equal((rej + 1) + "u," + rej + "o", FunBaza.ExecuteSelectStr("SELECT uprawnienia FROM db_users_dostep WHERE user_id = " + user + " AND tablica = 'arc_rejestry_wpr'", ""));

            // Reopened, the dialog shows the stored values and the password in clear.
            dlg = new dlgWlasUser(user);
            dlg.Show();
            Assert.Equal("tajne", Okna.Pole<TextBox>(dlg, "txthaslo").Text);
            Assert.Equal("Księgowość", Okna.Pole<ComboBox>(dlg, "cmbkomorka").Text);
            // Exactly one of the first two registers is ticked, whichever position rej takes in
            // the list.
            Assert.True(Okna.Pole<ListView>(dlg, "lstRejestry").Items[1].Checked ^ Okna.Pole<ListView>(dlg, "lstRejestry").Items[0].Checked);
        }

        [Fact]
        public void LoginLubSymbolInnegoUzytkownikaOdrzucone()
        {
            int user = Dane.Uzytkownik("uzytkownik2");
            dlgWlasUser dlg = new dlgWlasUser(user);
            dlg.Show();
            Okna.Pole<TextBox>(dlg, "txtsymbol").Text = "XY";
            Okna.Pole<TextBox>(dlg, "txtlogin").Text = "admin";
            // Each refused save returns a single message, so the first failed check ends the save.
            Assert.Equal(new[] { "Błąd danych użytkownika: Użytkownik o loginie: admin istnieje już w bazie danych. Zmień login i spróbuj ponownie." },
                Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butZapisz_Click")));
            Okna.Pole<TextBox>(dlg, "txtlogin").Text = "nowy";
            Okna.Pole<TextBox>(dlg, "txtsymbol").Text = "ADM";
            Assert.Equal(new[] { "Błąd danych użytkownika: Użytkownik o symbolu: ADM istnieje już w bazie danych. Zmień symbol i spróbuj ponownie." },
                Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butZapisz_Click")));
            // a new login with two different passwords: nothing is saved
            Okna.Pole<TextBox>(dlg, "txtsymbol").Text = "N2";
            Okna.Pole<TextBox>(dlg, "txthaslo").Text = "a";
            Okna.Pole<TextBox>(dlg, "txthaslo2").Text = "b";
            Assert.Equal(new[] { "Błąd wprowadzania hasła: Błędne hasło. Wprowadź dwukrotnie takie samo hasło." },
                Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butZapisz_Click")));
            // After three refused saves, including the last one with a free login, the stored
            // login is still the old one.
            Assert.Equal("uzytkownik2", FunBaza.ExecuteSelectStr("SELECT login FROM db_users WHERE user_id = " + user, ""));
        }
    }
}
