/*
 * Drives the main MDI window (mdiMenu) through its private fields and event handlers, using the
 * Okna helpers: Pole reads a named private field, Wywolaj calls a handler, and Odpowiadaj runs an
 * action while answering the forms and message boxes it opens, returning what they showed. Each
 * test opens the window on its own BazaTestowa, acts on the tree or menus as a user would, then
 * checks the database, the registry or static ParBaza/ParProg state. Tests that change static
 * settings such as ParProg.ProgramWersja set them back before closing the window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The start and the main window: the licence refusal, then, behind it, login, the tree and its editing.
    /// </summary>
    public class StartTesty
    {
        /// <summary>
        /// xUnit creates a new instance of the class for every test, so each test gets its own
        /// BazaTestowa.
        /// </summary>
        private readonly BazaTestowa baza = new BazaTestowa();

        /// <summary>
        /// Only the top-level nodes are read, in tree order, so nested registers or users never
        /// appear in the comparison.
        /// </summary>
        private static string[] Korzenie(mdiMenu okno)
        {
            return Okna.Pole<TreeView>(okno, "treeMenu").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        /// <summary>
        /// After opening the window this reads "testy / Administrator"; after logging in as anowak
        /// it reads "testy / Pracownik anowak".
        /// </summary>
        private static string Status(mdiMenu okno)
        {
            return Okna.Pole<StatusStrip>(okno, "statusMenu").Items["statusUser"].Text;
        }

        /// <summary>
        /// Flattens the whole tree depth-first, each parent before its children, and returns the
        /// first exact text match. First throws when nothing matches, which fails the test. The
        /// lambda is declared null first so that its body can call itself.
        /// </summary>
        private static TreeNode Wezel(mdiMenu okno, string tekst)
        {
            List<TreeNode> wezly = new List<TreeNode>();
            Action<TreeNodeCollection> zbierz = null;
            zbierz = k => { foreach (TreeNode n in k) { wezly.Add(n); zbierz(n.Nodes); } };
            zbierz(Okna.Pole<TreeView>(okno, "treeMenu").Nodes);
            return wezly.First(n => n.Text == tekst);
        }

        private static void PrawyKlik(mdiMenu okno, TreeNode wezel)
        {
            // Raises the click handler directly with the right button at (0,0). The tests call it
            // before every MenuTreeItem handler, in place of the right-click a user makes before
            // choosing that menu item.
            Okna.Wywolaj(okno, "treeMenu_NodeMouseClick", okno, new TreeNodeMouseClickEventArgs(wezel, MouseButtons.Right, 1, 0, 0));
        }

        private static void Etykieta(mdiMenu okno, TreeNode wezel, string tekst)
        {
            // Passes the new label as if the user had just finished editing it; the tests then
            // check that the rename reached the database.
            Okna.Wywolaj(okno, "treeMenu_AfterLabelEdit", okno, new NodeLabelEditEventArgs(wezel, tekst));
        }

        [Fact]
        public void StartBezLicencjiPokazujeOknoLicencjiIZamykaProgram()
        {
            mdiMenu okno = new mdiMenu();
            List<string> okna = new List<string>();
            // The window is pumped for at most 100 × 20 ms, about two seconds, until it disposes
            // itself; the callback sees each form that opens.
            Okna.Odpowiadaj(() =>
            {
                okno.Show();
                for (int i = 0; i < 100 && !okno.IsDisposed; i++) { Application.DoEvents(); Thread.Sleep(20); }
            }, f => { okna.Add(f.Name); f.DialogResult = DialogResult.Cancel; });
            // Only the licence dialog appeared: after Cancel, no login dialog follows and the
            // window closes.
            Assert.Equal(new[] { "dlgDemo" }, okna);
            Assert.True(okno.IsDisposed);
            Assert.Equal("", ParProg.ProgramWersja);
        }

        [Fact]
        public void AktualizacjaStrukturyDodajeBrakujaceTabeleIKolumny()
        {
            // The table and the column are removed first so that the structure update has both
            // kinds of gap to fill.
            FunBaza.ExecuteNonQuery("DROP TABLE db_filtry");
            FunBaza.ExecuteNonQuery("ALTER TABLE db_users DROP COLUMN pokoj_nr");
            Assert.True(FunBaza.AktualizacjaStruktury(new Form()));
            Assert.True(FunBaza.ExecuteNonQuery("INSERT INTO db_filtry (widok, nazwa, komenda) VALUES ('Załączone pliki', 'x', '')"));
            // The select on the re-added column must return "" and not the passed "?".
            Assert.Equal("", FunBaza.ExecuteSelectStr("SELECT pokoj_nr FROM db_users WHERE user_id = 1", "?"));
        }

        [Fact]
        public void KluczAktywacjiOdrzucony()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            var teksty = Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "menuPomocAktywacja_Click"), f =>
            {
                Okna.Pole<TextBox>(f, "txtKlucz").Text = "ABCD-1234-EFGH";
                // BeginInvoke delays the click until the dialog is running its own message loop;
                // Cancel then closes it after the refusal.
                f.BeginInvoke(new Action(() => { Okna.Wywolaj(f, "butAktywuj_Click"); f.DialogResult = DialogResult.Cancel; }));
            });
            Assert.Equal(new[] { "Aktywacja licencji: Serwer licencji nie potwierdził licencji." }, teksty);
            // A refused key leaves no licence key in the registry.
            Assert.Equal("", FunReg.ProgKeyRead("Klucz licencji", ""));
            okno.Close();
        }

        [Fact]
        public void LogowanieHasloBlokadaIPonownieJakoInny()
        {
            int user = Dane.Uzytkownik("anowak");
            // The password is stored coded together with the login, as FunHas.HasloKoduj produces
            // it.
            FunBaza.ExecuteNonQuery("UPDATE db_users SET haslo = ? WHERE user_id = ?", FunHas.HasloKoduj("dobre", "anowak"), user);
            mdiMenu okno = OknoGlowne.Otworz(baza);
            Assert.Equal("testy / Administrator", Status(okno));

            // The first attempt, "zle", is refused with one message; the second, "dobre", logs in,
            // so only one text comes back.
            Assert.Equal(new[] { "Logowanie: Błędny login lub hasło." }, OknoGlowne.Zaloguj(okno, "anowak", "zle", "dobre"));
            Assert.Equal("testy / Pracownik anowak", Status(okno));
            Assert.False(ParBaza.UserAdmin || ParProg.TrybAdmin);

            // A blocked account is refused and a cancelled login keeps the session.
            FunBaza.ExecuteNonQuery("UPDATE db_users SET blokada = 1 WHERE user_id = " + user);
            Assert.Equal(new[] { "Logowanie: Konto użytkownika jest zablokowane." }, OknoGlowne.Zaloguj(okno, "anowak", "dobre"));
            // The refused login leaves anowak's session in place.
            Assert.Equal(user, ParBaza.UserID);
            okno.Close();
        }

        [Fact]
        public void DrzewoWgTrybuMenuKartotekaIOtwarcieFormularzy()
        {
            Dane.Rejestr("Umowy");
            mdiMenu okno = OknoGlowne.Otworz(baza);
            Assert.Equal(new[] { "Rejestry", "Użytkownicy", "Jednostki archiwalne" }, Korzenie(okno));

            // User mode drops "Jednostki archiwalne" from the three administrator roots.
            Okna.Wywolaj(okno, "mnuWidokTrybUser_Click");
            Assert.Equal(new[] { "Rejestry", "Użytkownicy" }, Korzenie(okno));
            Assert.Equal("Tryb użytkownika", Okna.Pole<ToolStripItem>(okno, "toolTreeTryb").Text);
            // A saved archive refreshes the counts (karARDOK calls the same): the own node keeps its "(ja)".
            Dane.Archiwum(1, DateTime.Now, "");
            FunProg.TreeMenuLiczbaDokumentowOdswiez(Okna.Pole<TreeView>(okno, "treeMenu"));
            // After the refresh, the first child of the own node shows the count 1, and the node
            // keeps its "(ja)" suffix.
            Assert.Equal("Wprowadzone (1)", Wezel(okno, "Administrator (ja)").Nodes[0].Text);

            // Copies the tree into the two top menus, so that "Umowy" becomes an item under
            // mnuKartotekaRejestry.
            Okna.Wywolaj(okno, "TreeMenuToTopMenu", Okna.Pole<TreeView>(okno, "treeMenu"), Okna.Pole<ToolStripMenuItem>(okno, "mnuKartotekaRejestry"), Okna.Pole<ToolStripMenuItem>(okno, "mnuKartotekaUzytkownicy"));
            ToolStripMenuItem menu = Okna.Pole<ToolStripMenuItem>(okno, "mnuKartotekaRejestry");
            Assert.Contains("Umowy", menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Okna.Wywolaj(okno, "mnuKartotekaRejestry_DropDownItemClicked", menu, new ToolStripItemClickedEventArgs(menu.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Umowy")));
            Assert.Equal("karARDOK", okno.ActiveMdiChild.Name);

            // The views are the Premium edition's, which only a confirmed licence gives.
            ParProg.ProgramWersja = "Premium";
            okno.OdswiezTree();
            Okna.Pole<TreeView>(okno, "treeMenu").SelectedNode = Wezel(okno, "Załączone pliki");
            Assert.Equal("karWIDOK", okno.ActiveMdiChild.Name);
            // ParProg is static and shared between tests, so the edition is reset before the
            // window closes.
            ParProg.ProgramWersja = "";
            okno.Close();
        }

        [Fact]
        public void NowyStatusUzytkownikaPrzezZmianeNazwy()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            Okna.Wywolaj(okno, "mnuWidokTrybUser_Click");
            // A placeholder child tagged "rdm_0" stands in for the status node a user would
            // rename.
            TreeNode status = Wezel(okno, "Administrator (ja)").Nodes.Add("(status)");
            status.Tag = "rdm_0";
            // LabelEdit must be on before BeginEdit can start editing the node.
            Okna.Pole<TreeView>(okno, "treeMenu").LabelEdit = true;
            status.BeginEdit();
            Etykieta(okno, status, "Do podpisu");
            // The renamed status is saved for user 1 with order 1.
            Assert.Equal("1", FunBaza.ExecuteSelectStr("SELECT kolejnosc FROM slo_dokumenty_statusy WHERE nazwa = 'Do podpisu' AND user_id = 1", ""));
            okno.Close();
        }

        [Fact]
        public void BazaPlikowRejestruUsuwanaTylkoNaZyczenie()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            // No keeps the register's file database and Yes deletes it; the last assertion checks
            // both cases.
            foreach (DialogResult odpowiedz in new[] { DialogResult.No, DialogResult.Yes })
            {
                int rej = Dane.Rejestr("Rejestr " + odpowiedz);
                // A random eight-character name keeps the two passes, and repeated runs, from
                // sharing one file.
                string plikow = "p" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".sdf";
                Assert.True(FunBaza.BazaUtworz("sdf", BazaTestowa.Folder, plikow, "", "h"));
                Assert.True(FunBaza.BazaStruktura("sdf", BazaTestowa.Folder, plikow, "", "h", ParProg.PlikRejestru));
                FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET baza_nazwa = ?, baza_login = '', baza_haslo = ? WHERE rej_id = ?", plikow, FunHas.HasloKoduj("h", ""), rej);
                // A file row makes the register's database non-empty, so deleting the register
                // asks a second question.
                FunBaza.ExecuteNonQueryEx("INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa) VALUES (1, 'skan.pdf')", FunBaza.UtworzParConStr("sdf", BazaTestowa.Folder, plikow, "", "h"));
                okno.OdswiezTree();
                PrawyKlik(okno, Wezel(okno, "Rejestr " + odpowiedz));
                // Yes confirms the deletion and odpowiedz answers the file-database question,
                // which is pytania[1].
                var pytania = Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "MenuTreeItemUsun_Click"), DialogResult.Yes, odpowiedz);
                Assert.StartsWith("Usuwanie rejestru: Rejestr posiada bazę plików", pytania[1]);
                Assert.False(FunBaza.Exists("SELECT * FROM arc_rejestry WHERE rej_id = " + rej));
                Assert.Equal(odpowiedz == DialogResult.No ? 1 : 0, FunBaza.BazaJest("sdf", BazaTestowa.Folder, plikow, "", "h"));
            }
            okno.Close();
        }

        [Fact]
        public void EdycjaDrzewaAdministratora()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            PrawyKlik(okno, Wezel(okno, "Rejestry"));
            Okna.Wywolaj(okno, "MenuTreeItemNowy_Click");
            Etykieta(okno, Okna.Pole<TreeView>(okno, "treeMenu").SelectedNode, "Faktury");
            // A register node's tag is "rdx" followed by its rej_id, here 1.
            Assert.Equal("rdx1", Wezel(okno, "Faktury").Tag);
            PrawyKlik(okno, Wezel(okno, "Rejestry"));
            Okna.Wywolaj(okno, "MenuTreeItemNowaGrupa_Click");
            Etykieta(okno, Okna.Pole<TreeView>(okno, "treeMenu").SelectedNode, "Finanse");
            PrawyKlik(okno, Wezel(okno, "Faktury"));
            Etykieta(okno, Wezel(okno, "Faktury"), "Faktury zakupu");
            Assert.Equal("Faktury zakupu", FunBaza.ExecuteSelectStr("SELECT nazwa FROM arc_rejestry WHERE rej_id = 1", ""));

            // New user and unit entries the same way; a user gets a free login.
            PrawyKlik(okno, Wezel(okno, "Użytkownicy"));
            Okna.Wywolaj(okno, "MenuTreeItemNowy_Click");
            Etykieta(okno, Okna.Pole<TreeView>(okno, "treeMenu").SelectedNode, "Ewa Lis");
            // A user created from the tree gets a generated free login, here "uzytkownik1".
            Assert.Equal("uzytkownik1", FunBaza.ExecuteSelectStr("SELECT login FROM db_users WHERE nazwa = 'Ewa Lis'", ""));
            PrawyKlik(okno, Wezel(okno, "Jednostki archiwalne"));
            Okna.Wywolaj(okno, "MenuTreeItemNowy_Click");
            Etykieta(okno, Okna.Pole<TreeView>(okno, "treeMenu").SelectedNode, "Teczka");
            Assert.True(FunBaza.Exists("SELECT * FROM slo_dokumenty WHERE nazwa = 'Teczka'"));

            // Dragging the register onto the group moves it there.
            TreeView tree = Okna.Pole<TreeView>(okno, "treeMenu");
            TreeNode grupa = Wezel(okno, "Finanse");
            Okna.Pole<string>(okno, "treeMenu_DragSourceTag");
            // The drag start is not simulated, so the source tag the drop handler reads is set
            // directly.
            typeof(mdiMenu).GetField("treeMenu_DragSourceTag", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(okno, "rdx1");
            // DragEventArgs takes screen coordinates, so a point just inside the group node's
            // bounds is converted to screen coordinates.
            Point p = tree.PointToScreen(new Point(grupa.Bounds.X + 2, grupa.Bounds.Y + 2));
            tree.SelectedNode = grupa;
            Okna.Wywolaj(okno, "treeMenu_DragDrop", tree, new DragEventArgs(new DataObject(Wezel(okno, "Faktury zakupu")), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
            // Dropping the first three characters of the tag leaves the id; for example, "rdx1"
            // would give "1".
            Assert.Equal(grupa.Tag.ToString().Substring(3), FunBaza.ExecuteSelectStr("SELECT grupa_id FROM arc_rejestry WHERE rej_id = 1", ""));

            // A register with archives is kept; an empty one goes after the question.
            long arc = Dane.Archiwum(1, DateTime.Now, "");
            PrawyKlik(okno, Wezel(okno, "Faktury zakupu"));
            Assert.StartsWith("Błąd usuwania rejestrów", Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "MenuTreeItemUsun_Click")).Single());
            FunBaza.ExecuteNonQuery("DELETE FROM arc_dokumenty WHERE arc_id = " + arc);
            PrawyKlik(okno, Wezel(okno, "Faktury zakupu"));
            // Once the archive is deleted, the register goes after Yes to the confirmation.
            Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "MenuTreeItemUsun_Click"), DialogResult.Yes);
            Assert.False(FunBaza.Exists("SELECT * FROM arc_rejestry WHERE rej_id = 1"));
            okno.Close();
        }
    }
}
