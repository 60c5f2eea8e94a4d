/*
 * Seeds a group, a unit and three text fields A, B and C, then opens the unit's properties from
 * the admin tree node tagged "rsx" plus its id. In that dialog it renames the unit, sets its
 * symbol and group, and reworks the field grid before saving. After the dialog closes,
 * slo_dokumenty and slo_dokumenty_pola are read back to check the stored values and the final
 * field order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Archival unit properties (dlgWlasDok) opened from the admin tree.
    /// </summary>
    public class JednostkaTesty
    {
        [Fact]
        public void JednostkaISzablonPol()
        {
            BazaTestowa baza = new BazaTestowa();
            int grupa = FunBaza.ExecuteInsertAutoId("INSERT INTO slo_dokumenty_grupy (grupa_id, nazwa) VALUES (@nowe_id, 'Kadry')", "SELECT max(grupa_id) FROM slo_dokumenty_grupy");
            int dok = FunBaza.ExecuteInsertAutoId("INSERT INTO slo_dokumenty (dok_id, nazwa, grupa_id) VALUES (@nowe_id, 'Nowa jednostka',0)", "SELECT max(dok_id) FROM slo_dokumenty");
            // Each pair is the lp and the field name; none of the fields is required.
            foreach (string[] p in new[] { new[] { "1", "A" }, new[] { "2", "B" }, new[] { "3", "C" } })
                FunBaza.ExecuteNonQuery("INSERT INTO slo_dokumenty_pola (dok_id, lp, nazwa, typ, lista, wymagane) VALUES (?, ?, ?, 'Tekst[30]', '', ?)", dok, int.Parse(p[0]), p[1], false);

            mdiMenu menu = OknoGlowne.Otworz(baza);
            DialogResult wynik = DialogResult.None;
            MenuDrzewa.Wlasciwosci(menu, "rsx" + dok, f =>
            {
                Okna.Pole<TextBox>(f, "txtnazwa").Text = "Umowa o pracę";
                Okna.Pole<TextBox>(f, "txtsymbol").Text = "UP";
                FunBaza.ComboBoxSetValue(Okna.Pole<ComboBox>(f, "cmbgrupa"), grupa.ToString());
                DataGridView g = Okna.Pole<DataGridView>(f, "gridPola");
                // Trace: removing A leaves B, C; the added list field gives B, C, Stanowisko; the
                // current cell is put on C and butGora moves it above B, giving C, B, Stanowisko.
                g.Rows.RemoveAt(0);
                g.Rows.Add(null, "Stanowisko", "Lista", "Referent;Kierownik", true);
                g.CurrentCell = g.Rows[1].Cells["colNazwa"];
                Okna.Wywolaj(f, "butGora_Click");
                Okna.Wywolaj(f, "butZapisz_Click");
                // Read inside the callback, before Wlasciwosci disposes the dialog.
                wynik = f.DialogResult;
            });
            menu.Dispose();
            Assert.Equal(DialogResult.OK, wynik);

            var dr = FunBaza.ExecuteReader("SELECT nazwa, symbol, grupa_id FROM slo_dokumenty WHERE dok_id = ?", dok);
            Assert.True(dr.Read());
            Assert.Equal("Umowa o pracę|UP|" + grupa, dr["nazwa"] + "|" + dr["symbol"] + "|" + dr["grupa_id"]);
            dr.Close();
            // The rows karARDOK.DokumentPolaOdczytNowy reads for a new archive of the unit.
            List<string> pola = new List<string>();
            dr = FunBaza.ExecuteReader("SELECT lp, nazwa, typ, lista, wymagane FROM slo_dokumenty_pola WHERE dok_id = " + dok + " ORDER BY lp ");
            while (dr.Read()) pola.Add(dr["lp"] + "|" + dr["nazwa"] + "|" + dr["typ"] + "|" + dr["lista"] + "|" + dr["wymagane"]);
            dr.Close();
            // The lp values are renumbered 1 to 3 in grid order, and only the added field is
            // required, with its list kept as typed.
            Assert.Equal(new[] { "1|C|Tekst[30]||False", "2|B|Tekst[30]||False", "3|Stanowisko|Lista|Referent;Kierownik|True" }, pola);
        }
    }
}
