/*
 * For each of the three root tags, opens the dictionary from the tree, adds a grid row and renames
 * it. It then checks the id the grid assigned and the row stored in the table. The dictionary
 * window is modeless, so no callback receives it; null is passed and the window is found among the
 * main window's owned forms.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The three dictionaries the admin tree's root entries open (sloSLOWNIK, modeless).
    /// </summary>
    public class SlownikTesty
    {
        [Fact]
        public void SlownikiDodanieIZmianaNazwy()
        {
            BazaTestowa baza = new BazaTestowa();
            FunBaza.ExecuteInsertAutoId("INSERT INTO db_users_grupy (grupa_id, nazwa) VALUES (@nowe_id, 'Kadry')", "SELECT max(grupa_id) FROM db_users_grupy");
            mdiMenu menu = OknoGlowne.Otworz(baza);
            foreach (string[] slownik in new[] { new[] { "pdx0", "arc_rejestry_grupy" }, new[] { "pux0", "db_users_grupy" }, new[] { "psx0", "slo_dokumenty_grupy" } })
            {
                MenuDrzewa.Wlasciwosci(menu, slownik[0], null);
                sloSLOWNIK slo = menu.OwnedForms.OfType<sloSLOWNIK>().Single();
                DataGridView g = Okna.Pole<DataGridView>(slo, "gridSlownik");
                int n = g.Rows.Add();
                g.Rows[n].Cells["nazwa"].Value = "Nowa";
                g.Rows[n].Cells["nazwa"].Value = "Po zmianie";
                // Column 0 holds the id given to the new row once its name was entered.
                object nowyId = g.Rows[n].Cells[0].Value;
                slo.Close();
                string tabela = slownik[1];
                // db_users_grupy already has Kadry from the insert above, so its new row gets id 2
                // and the count is 2; the other two tables start empty, giving 1.
                int id = tabela == "db_users_grupy" ? 2 : 1;
                Assert.Equal(id, nowyId);
                Assert.Equal(id, FunBaza.ExecuteSelectInt("SELECT count(*) FROM " + tabela, 0));
                Assert.Equal("Po zmianie", FunBaza.ExecuteSelectStr("SELECT nazwa FROM " + tabela + " WHERE grupa_id = " + id, ""));
            }
            menu.Dispose();
        }
    }
}
