/*
 * Drives dlgLista, the connection manager, through its private handlers as a user would. It adds a
 * connection, creates a new .sdf file or server database for it, stores it in the registry, then
 * reads, compacts, renames and deletes it. Otworz opens the dialog, and NowePolaczenie adds a
 * connection and names it by firing the label-edit handler. Each test checks the outcome in the
 * registry through FunReg and gives its connections a random suffix, so they do not clash with
 * connections already stored. The server test takes its host, login and password from PG
 * environment variables.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// dlgLista, the connection manager, run as the user runs it.
    /// </summary>
    public class PolaczeniaTesty
    {
        // Mono keeps registry key names in lower case, so the names are given that way.
        private static dlgLista Otworz()
        {
            dlgLista dlg = new dlgLista("", 0, false);
            dlg.Show();
            return dlg;
        }

        private static string NowePolaczenie(dlgLista dlg, string nazwa)
        {
            // New adds an item and selects it, so the first selected item is the new one.
            Okna.Wywolaj(dlg, "butNowe_Click");
            ListView lista = Okna.Pole<ListView>(dlg, "lstPolaczenia");
            ListViewItem itm = lista.SelectedItems[0];
            // The handler is called directly, so the item's text is set by hand, as a real label
            // edit would do after the event.
            Okna.Wywolaj(dlg, "lstPolaczenia_AfterLabelEdit", lista, new LabelEditEventArgs(itm.Index, nazwa));
            itm.Text = nazwa;
            return nazwa;
        }

        [Fact]
        public void NowaBazaSdfZapisanaSprawdzonaSkompaktowanaIUsunieta()
        {
            dlgLista dlg = Otworz();
            string nazwa = NowePolaczenie(dlg, "test " + Guid.NewGuid().ToString("N").Substring(0, 6));
            Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text = " ";
            // A blank database name is refused with a message.
            Assert.Contains("Nowa baza: Wprowadź nazwę bazy danych i spróbuj ponownie.", Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butBazaUtworz_Click")));

            string plik = "n" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // cbNowa asks for a new database to be created at the given location and under the
            // given name.
            Okna.Pole<CheckBox>(dlg, "cbNowa").Checked = true;
            Okna.Pole<TextBox>(dlg, "txtBazaLokalizacja").Text = BazaTestowa.Folder;
            Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text = plik;
            var teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butBazaUtworz_Click"));
            // Creating gives two messages, and .sdf is added to the name.
            Assert.Equal(new[] { "Baza została utworzona: Baza danych: " + plik + ".sdf została poprawnie utworzona.",
                "Połącznie z bazą: Połącznie z bazą danych: " + plik + ".sdf zostało poprawnie skonfigurowane." }, teksty);
            // Zastosuj stores the settings in the registry.
            Okna.Wywolaj(dlg, "butZastosuj_Click");

            string rodzaj = "", lok = "", baza = "", login = "", haslo = "";
            Assert.True(FunReg.BaseKeyReadLogin(nazwa, ref rodzaj, ref lok, ref baza, ref login, ref haslo));
            Assert.Equal(new[] { "sdf", plik + ".sdf" }, new[] { rodzaj, baza });
            // The new database has the structure with its administrator.
            ParBaza.BazaConStr = FunBaza.UtworzParConStr(rodzaj, lok, baza, login, haslo);
            Assert.Equal("admin", FunBaza.ExecuteSelectStr("SELECT login FROM db_users WHERE admin = 1", ""));

            dlg.Close();
            // Reopened with the connection's name, the dialog selects that connection, and the
            // handler is fired to fill the fields.
            dlg = new dlgLista(nazwa, 0, false);
            dlg.Show();
            Okna.Wywolaj(dlg, "lstPolaczenia_SelectedIndexChanged");
            Assert.Equal(plik + ".sdf", Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text);
            Assert.EndsWith("kB", Okna.Pole<TextBox>(dlg, "txtBazaRozmiar").Text);
            // Compaction is confirmed with Yes and then shows one message.
            Assert.Single(Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butKompaktuj_Click"), DialogResult.Yes));
            Assert.EndsWith("kB", Okna.Pole<TextBox>(dlg, "txtBazaRozmiar").Text);

            // The deletion, confirmed with Yes, removes both the registry entry and the list item.
            Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butUsun_Click"), DialogResult.Yes);
            Assert.False(FunReg.BaseKeyReadLogin(nazwa, ref rodzaj, ref lok, ref baza, ref login, ref haslo));
            Assert.Empty(Okna.Pole<ListView>(dlg, "lstPolaczenia").Items.Find(nazwa, false));
            dlg.Close();
        }

        [Fact]
        public void NowaBazaSerweraPoZmianieNazwyPolaczenia()
        {
            dlgLista dlg = Otworz();
            string nazwa = NowePolaczenie(dlg, "serwer " + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Index 1 is the server type, which is stored as express2008.
            Okna.Pole<ComboBox>(dlg, "cmbRodzaj").SelectedIndex = 1;
            Okna.Pole<CheckBox>(dlg, "cbNowa").Checked = true;
            string baza = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The server is given as host and port separated by a comma, with localhost when
            // PGHOST is unset.
            Okna.Pole<TextBox>(dlg, "txtBazaLokalizacja").Text = (Environment.GetEnvironmentVariable("PGHOST") ?? "localhost") + ",5432";
            Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text = baza;
            Okna.Pole<TextBox>(dlg, "txtBazaLogin").Text = Environment.GetEnvironmentVariable("PGUSER");
            Okna.Pole<TextBox>(dlg, "txtBazaHaslo").Text = Environment.GetEnvironmentVariable("PGPASSWORD");
            // Creating the server database gives the same two messages as creating a file.
            Assert.Equal(2, Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butBazaUtworz_Click")).Count);
            Okna.Wywolaj(dlg, "butZastosuj_Click");

            // Renaming a stored connection moves its settings to the new name.
            ListView lista = Okna.Pole<ListView>(dlg, "lstPolaczenia");
            // The rename goes through the same label-edit handler used for naming.
            Okna.Wywolaj(dlg, "lstPolaczenia_AfterLabelEdit", lista, new LabelEditEventArgs(lista.SelectedItems[0].Index, nazwa + " nowa"));
            string rodzaj = "", lok = "", b = "", login = "", haslo = "";
            Assert.False(FunReg.BaseKeyReadLogin(nazwa, ref rodzaj, ref lok, ref b, ref login, ref haslo));
            Assert.True(FunReg.BaseKeyReadLogin(nazwa + " nowa", ref rodzaj, ref lok, ref b, ref login, ref haslo));
            Assert.Equal(new[] { "express2008", baza, Environment.GetEnvironmentVariable("PGPASSWORD") }, new[] { rodzaj, b, haslo });
            // The size is read through the stored connection under its new name.
            Assert.EndsWith("kB", FunBaza.BazaRozmiar(nazwa + " nowa"));
            FunReg.BaseKeyDelete(nazwa + " nowa");
            dlg.Close();
        }

        [Fact]
        public void NieznanaNazwaUsunietePolaczenieINieudanyZapis()
        {
            dlgLista dlg = Otworz();
            string nazwa = NowePolaczenie(dlg, "lista " + Guid.NewGuid().ToString("N").Substring(0, 6));
            // Only a name is set here, and no database is created for this connection.
            Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text = "lista.sdf";
            Okna.Wywolaj(dlg, "butZastosuj_Click");
            dlg.Close();

            // A name that matches no stored connection: the first one is shown, and can be deleted.
            dlg = new dlgLista("brak", 0, false);
            dlg.Show();
            Assert.NotEqual("", Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text);
            Assert.True(Okna.Pole<Button>(dlg, "butUsun").Enabled);

            // After deleting the selected one, edits have no connection to go to.
            ListView lista = Okna.Pole<ListView>(dlg, "lstPolaczenia");
            // Only this test's connection is selected, so only it is deleted.
            foreach (ListViewItem itm in lista.Items) itm.Selected = itm.Text == nazwa;
            Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butUsun_Click"), DialogResult.Yes);
            Okna.Pole<TextBox>(dlg, "txtBazaLogin").Text = "inny";
            // With the selected connection gone, Zastosuj and OK must still finish without an
            // exception.
            Okna.Wywolaj(dlg, "butZastosuj_Click");
            Okna.Wywolaj(dlg, "butOK_Click");
            dlg.Close();

            // A save the registry refuses (a name over 255 characters) keeps the dialog open.
            dlg = Otworz();
            // A 300-character name passes naming but fails when OK stores it.
            NowePolaczenie(dlg, new string('x', 300));
            Okna.Pole<TextBox>(dlg, "txtBazaNazwa").Text = "lista.sdf";
            // The refused save shows one message.
            Assert.Single(Okna.Odpowiadaj(() => Okna.Wywolaj(dlg, "butOK_Click")));
            Assert.Equal(DialogResult.None, dlg.DialogResult);
            dlg.Close();
        }
    }
}
