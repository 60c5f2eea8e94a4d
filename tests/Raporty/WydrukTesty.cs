using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The rules the reports rest on: the side panel and its templates, the filter the report
    /// parameters make, the page-resume protocol and the column layout of FunRapSys.
    /// </summary>
    public class WydrukTesty
    {
        static void Sql(string sql, params object[] parametry)
        {
            Assert.True(FunBaza.ExecuteNonQuery(sql, parametry));
        }

        static void Archiwa()
        {
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, symbol) VALUES (1, 'Rejestr umów', 'RU')");
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, symbol) VALUES (2, 'Rejestr faktur', 'RF')");
            Sql("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol) VALUES (1, 'Umowa najmu', 'UMN')");
            int[] rejestry = { 1, 1, 2 };
            for (int id = 1; id <= 3; id++)
            {
                Sql("INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_numer, rej_data, dok_numer, dok_data, dok_nazwa, user_id_wpr) VALUES (?, ?, 1, ?, ?, ?, ?, ?, ?, 1)",
                    id, rejestry[id - 1], "2025" + id.ToString("000"), id + "/2025", DateTime.Today, "UM/" + id, DateTime.Today.AddDays(id == 2 ? -1 : 0), "Umowa " + id);
                Sql("INSERT INTO arc_dokumenty_pola (arc_id, lp, nazwa, typ, wartosc) VALUES (?, 1, 'Najemca', 'Tekst', ?)", id, "O'Brien i wspólnicy sp. j.");
            }
        }

        /// <summary>
        /// An A4 page with 1 inch margins, drawn on a bitmap as the preview draws it.
        /// </summary>
        static PrintPageEventArgs Strona(Graphics g)
        {
            return new PrintPageEventArgs(g, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), null);
        }

        [Fact]
        public void PanelBocznyPrzelaczaSzablonyIPamietaWybrany()
        {
            new BazaTestowa();
            Archiwa();
            FunReg.ProgSubKeySave(@"Raport\Parametry archiwów", "Ustaw", "0");
            Form okno = new Form();
            Panel panel = new Panel(), wczytaj = new Panel();
            okno.Controls.Add(panel);
            okno.Show();

            // as karWIDOK.WydrukKartoteka fills it for its fields view
            ParametryRaportu par;
            par.raprodzaj = par.rapnazwa = par.raptytul = "Parametry archiwów";
            par.rej_id = 0; par.dok_id = 0;
            par.rej_nrod = par.rej_nrdo = par.rej_docs = "";
            par.karnazwa = "karWIDOK";
            par.kartreepath = @"Rejestry\Rejestr umów";
            par.karkomenda = "SELECT p.arc_id, d.rej_order As rej_order, r.symbol As r__symbol, d.rej_numer, d.rej_data, u0.symbol As u0__symbol, sd.symbol as sd__symbol, d.dok_numer, d.dok_data, p.nazwa as p__nazwa, p.wartosc"
                + " FROM arc_dokumenty As d JOIN arc_dokumenty_pola As p On d.arc_id = p.arc_id JOIN arc_rejestry As r ON d.rej_id = r.rej_id JOIN slo_dokumenty As sd ON d.dok_id = sd.dok_id"
                + " LEFT JOIN db_users As u0 ON d.user_id_wpr = u0.user_id WHERE d.rej_id in (1) ORDER BY rej_order ";
            par.karokno = okno;
            par.rapfiltr = "";
            par.baza_nazwa = par.baza_login = par.baza_haslo = "";

            SystemFunctions.ZasobnikWydrukOtworz(panel, wczytaj, okno, "kartoteka", par);
            panWydruk druk = (panWydruk)panel.Controls["panWydruk"];
            Assert.Equal("wydruk", panel.Tag);
            Assert.Equal("wydruk", druk.Tag);
            Assert.False(druk.TopLevel);
            ComboBox szablon = Okna.Pole<ComboBox>(druk, "cmbSzablon");
            Assert.Equal(new[] { "Pola1", "Pola2", "Pola3" }, szablon.Items.Cast<CmbItmStr>().Select(i => i.Value));
            string tekst = RaportyTesty.Pdf(druk);
            Assert.Matches(@"UMN\s+UM/1\s+\S+\s+Najemca\s+O'Brien i wspólnicy sp\. j\.\s+ADM", tekst);
            Assert.DoesNotContain("UM/3", tekst);

            szablon.SelectedIndex = 1;
            tekst = RaportyTesty.Pdf(druk);
            Assert.Matches(@"Rejestr\s+Lp\. rejestru", tekst);
            Assert.Matches(@"RU\s+1/2025\s+\S+\s+Najemca", tekst);
            Assert.DoesNotContain("Nr dokumentu", tekst);
            Okna.Odpowiadaj(() => Okna.Wywolaj(druk, "butZapamietaj_Click"), DialogResult.Yes);
            Assert.Equal("Pola2", FunReg.ProgSubKeyRead(@"Raport\Parametry archiwów", "Szablon", ""));

            // opened again, the preview starts with the remembered template
            SystemFunctions.ZasobnikWydrukOtworz(panel, wczytaj, okno, "kartoteka", par);
            panWydruk nowy = panel.Controls.OfType<panWydruk>().Single();
            Assert.NotSame(druk, nowy);
            Assert.Equal("Pola2", ((CmbItmStr)Okna.Pole<ComboBox>(nowy, "cmbSzablon").SelectedItem).Value);

            panel.Visible = true;
            Okna.Wywolaj(nowy, "butZamknij_Click");
            Assert.False(panel.Visible);
            Assert.Equal("", panel.Tag);
            Assert.Empty(panel.Controls.OfType<panWydruk>());
            FunReg.ProgSubKeySave(@"Raport\Parametry archiwów", "Ustaw", "0");
            okno.Dispose();
        }

        [Fact]
        public void ParametryKartotekiFiltrujaKomendeWartosciamiParametrow()
        {
            new BazaTestowa();
            Archiwa();
            DataGridView grid = new DataGridView() { AllowUserToAddRows = false };
            ParametryRaportu par = new ParametryRaportu();
            par.karnazwa = "karARDOK";
            par.raprodzaj = "kartoteka";
            par.rapnazwa = "Kartoteka";
            FunRapPrg.ParametryUstaw(par, grid);
            Dictionary<string, string> wartosci = new Dictionary<string, string> {
                { "#r__symbol", "RU" }, { "#dok_data", DateTime.Today.ToShortDateString() }, { "#par_dane", "O'Brien*sp" }, { "podpis", "Utworzył" } };
            foreach (DataGridViewRow wiersz in grid.Rows)
                if (wartosci.ContainsKey((string)wiersz.Cells["par_nazwa"].Value))
                    wiersz.Cells["par_wartosc"].Value = wartosci[(string)wiersz.Cells["par_nazwa"].Value];

            string opis;
            string komenda = FunRapPrg.KomendaWarunek(grid, "karARDOK", karARDOK.komSELECT + karARDOK.komWHERE + " ORDER BY d.rej_order", "", out opis);
            Assert.Equal("Symbol rejestru: RU, Data dokumentu: " + DateTime.Today.ToShortDateString() + ", Parametry: O'Brien*sp", opis);
            Assert.DoesNotContain("O'Brien", komenda);
            Assert.EndsWith(" ORDER BY d.rej_order", komenda);

            List<long> archiwa = new List<long>();
            OleDbDataReader rd = FunBaza.ExecuteReader(komenda, FunRapSys.WarunekParametry.ToArray());
            while (rd.Read())
                archiwa.Add(Convert.ToInt64(rd["arc_id"]));
            rd.Close();
            Assert.Equal(new long[] { 1 }, archiwa);
            Assert.Equal("", FunRapSys.ParametrOdczyt("pola", grid));
        }

        [Fact]
        public void ElementJestDrukowanyRazAZbytWysokiNieZatrzymujeRaportu()
        {
            string dlugi = string.Join(" ", Enumerable.Repeat("bardzo długi tekst", 3000));
            using (Bitmap bmp = new Bitmap(827, 1169))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                PrintPageEventArgs e = Strona(g);
                FunRapSys.RaportReset(null);

                // page 1: the text taller than a page is drawn on the empty page, then the page is full
                FunRapSys.RaportNaglowek("raport", 1, e, null);
                FunRapSys.RaportStopka("raport", 1, e, null);
                Assert.True(FunRapSys.DrukujText("Tytul0", 0, 100, 0, "Tytuł", e, null, true, 0));
                Assert.True(FunRapSys.DrukujText("Normal", 0, 100, 0, dlugi, e, null, true, 1));
                Assert.False(FunRapSys.DrukujText("Normal", 0, 100, 0, "następny", e, null, true, 2));
                Assert.False(FunRapSys.DrukujText("Normal", 0, 100, 0, "krótki", e, null, false, 3));

                // page 2: the title again, element 1 is not drawn again, so element 2 fits
                FunRapSys.RaportNaglowek("raport", 2, e, null);
                FunRapSys.RaportStopka("raport", 2, e, null);
                Assert.True(FunRapSys.DrukujText("Tytul0", 0, 100, 0, "Tytuł", e, null, true, 0));
                Assert.True(FunRapSys.DrukujText("Normal", 0, 100, 0, dlugi, e, null, true, 1));
                Assert.True(FunRapSys.DrukujText("Normal", 0, 100, 0, "następny", e, null, true, 2));
            }
        }

        [Fact]
        public void KolumnyProcentoweDzielaReszteIMieszczaWartosc()
        {
            using (Bitmap bmp = new Bitmap(827, 1169))
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font("Arial", 9))
            {
                PrintPageEventArgs e = Strona(g);
                FunRapSys.RaportReset(null);
                FunRapSys.RaportNaglowek("raport", 1, e, null);
                FunRapSys.RaportStopka("raport", 1, e, null);
                List<FunRapSys.Kolumna> k = new List<FunRapSys.Kolumna>();
                FunRapSys.TabKolAdd(k, "Nr", "30", "a", "liczba");
                FunRapSys.TabKolAdd(k, "Nazwa", "20%", "b", "text");
                FunRapSys.TabKolAdd(k, "Opis", "60%", "c", "text");
                FunRapSys.TabKolAdd(k, "Od", "5%", "d", "data");
                Assert.True(FunRapSys.TabNaglowek("", "Normal", 0, 100, 0, false, k, e, null, true, 1));

                // the percentages (85 in all) share what the fixed column leaves, in proportion,
                // except that the date column gets room for a date
                Assert.Equal(100f, k[0].X);
                Assert.Equal(30f, k[0].Szer);
                Assert.Equal(627f, k.Sum(c => c.Szer), 1);
                Assert.Equal(3.0, k[2].Szer / k[1].Szer, 2);
                Assert.Equal(k[2].X + k[2].Szer, k[3].X, 1);
                Assert.True(k[3].Szer > g.MeasureString(DateTime.Today.ToShortDateString(), font, PointF.Empty, StringFormat.GenericTypographic).Width);
                Assert.True(k[3].Szer > 597 * 5 / 85f + 10);
            }
        }
    }
}
