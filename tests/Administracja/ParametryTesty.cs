/*
 * Drives the program and database parameter dialogs from the main window. It then checks the
 * static ParProg and ParBaza values, and what rereading them from storage gives. The first test
 * changes the document list view and hides units under registers, checks that the tree follows,
 * and confirms OdczytUser returns the saved values. Its finally block writes the defaults back so
 * later tests start from them. The second test saves report header and footer text and reads them
 * back with OdczytRaport.
 */
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Program parameters (dlgParProg) and database parameters (dlgParBaza) from the main window.
    /// </summary>
    public class ParametryTesty
    {
        /// <summary>
        /// Counts the child nodes of the register node tagged "rdx" plus the id; if that node is
        /// absent, Wezel returns null and this throws.
        /// </summary>
        private static int JednostkiPodRejestrem(mdiMenu menu, int rej)
        {
            return MenuDrzewa.Wezel(Okna.Pole<TreeView>(menu, "treeMenu").Nodes, "rdx" + rej).Nodes.Count;
        }

        [Fact]
        public void ParametryProgramuIWygladMenu()
        {
            BazaTestowa baza = new BazaTestowa();
            int rej = RejestrTesty.NowyRejestr("Umowy");
            int dok = FunBaza.ExecuteInsertAutoId("INSERT INTO slo_dokumenty (dok_id, nazwa, grupa_id) VALUES (@nowe_id, 'Umowa',0)", "SELECT max(dok_id) FROM slo_dokumenty");
            // dokumenty holds the unit id as text, which gives the register one unit in the tree.
            FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET dokumenty = ? WHERE rej_id = ?", dok.ToString(), rej);
            mdiMenu menu = OknoGlowne.Otworz(baza);
            try
            {
                Okna.Wywolaj(menu, "mnuWidokTrybUser_Click");
                Assert.Equal(1, JednostkiPodRejestrem(menu, rej));
                // Narzędzia > Parametry programu: the document window.
                int karta = -1;
                Okna.Odpowiadaj(() => Okna.Wywolaj(menu, "mnuNarzedziaParProg_Click"), f =>
                {
                    karta = Okna.Pole<TabControl>(f, "tabParametry").SelectedIndex;
                    Okna.Pole<CheckBox>(f, "cbDokOknoUstaw").Checked = true;
                    ComboBox widok = Okna.Pole<ComboBox>(f, "cmbDokListaWidok");
                    widok.SelectedIndex = widok.FindStringExact("Lista");
                    Okna.Wywolaj(f, "butZapisz_Click");
                });
                // Parametry programu opens the dialog on tab 0, while the tree's Wygląd menu opens
                // the same dialog on tab 1.
                Assert.Equal(0, karta);
                Assert.Equal(View.List, ParProg.DokListaWidok);
                // Tree > Wygląd menu: no units under the registers.
                Okna.Odpowiadaj(() => Okna.Wywolaj(menu, "menuTree2Ustawienia_Click"), f =>
                {
                    karta = Okna.Pole<TabControl>(f, "tabParametry").SelectedIndex;
                    // cbMenu is an array of checkboxes, so the one needed is picked by its Name.
                    foreach (CheckBox cb in Okna.Pole<CheckBox[]>(f, "cbMenu"))
                        if (cb.Name == "cbTreeMenuDokPokaz") cb.Checked = false;
                    Okna.Wywolaj(f, "butZapisz_Click");
                });
                Assert.Equal(1, karta);
                Assert.False(ParProg.TreeMenuDokPokaz);
                // The tree is rebuilt after saving, so the register now has no unit nodes.
                Assert.Equal(0, JednostkiPodRejestrem(menu, rej));
                // What the next login reads back.
                ParProg.TreeMenuDokPokaz = true;
                ParProg.DokListaWidok = View.Details;
                ParProg.OdczytUser();
                Assert.False(ParProg.TreeMenuDokPokaz);
                Assert.Equal(View.List, ParProg.DokListaWidok);
            }
            finally
            {
                menu.Dispose();
                // Restores TreeMenuDokPokaz and Dokument Ustaw through FunReg, rereads them and
                // resets the view, even when an assert above has failed.
                FunReg.ProgSubKeySave(ParProg.UserKlucz, "TreeMenuDokPokaz", "1");
                FunReg.ProgSubKeySave("Dokument", "Ustaw", "0");
                ParProg.OdczytUser();
                ParProg.DokListaWidok = View.Details;
            }
        }

        [Fact]
        public void ParametryBazyWNaglowkuRaportu()
        {
            BazaTestowa baza = new BazaTestowa();
            mdiMenu menu = OknoGlowne.Otworz(baza);
            DialogResult wynik = DialogResult.None;
            Okna.Odpowiadaj(() => Okna.Wywolaj(menu, "mnuNarzedziaParBazy_Click"), f =>
            {
                // A CRLF and Polish letters check that multi-line, non-ASCII text survives saving.
                Okna.Pole<TextBox>(f, "txtRapNaglowek").Text = "Firma Sp. z o.o.\r\nul. Długa 1, Łódź";
                Okna.Pole<TextBox>(f, "txtRapStopka").Text = "Wydruk z archiwum";
                Okna.Wywolaj(f, "butZapisz_Click");
                wynik = f.DialogResult;
            });
            menu.Dispose();
            Assert.Equal(DialogResult.OK, wynik);
            // Clearing first makes sure the asserted values come from storage and not from the
            // dialog's save.
            ParBaza.RapNaglowek = ParBaza.RapStopka = "";
            ParBaza.OdczytRaport();
            Assert.Equal("Firma Sp. z o.o.\r\nul. Długa 1, Łódź", ParBaza.RapNaglowek);
            Assert.Equal("Wydruk z archiwum", ParBaza.RapStopka);
        }
    }
}
