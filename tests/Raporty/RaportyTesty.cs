using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The Raporty menu reports, started by mdiMenu's handlers on a test database: each reaches
    /// the preview (panWydruk draws its page) and a PDF whose text comes from the rows.
    /// </summary>
    public class RaportyTesty
    {
        readonly BazaTestowa Baza = new BazaTestowa();
        readonly mdiMenu Mdi = new mdiMenu();

        public RaportyTesty()
        {
            Sql("INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (1, 'Archiwum zakładowe')");
            Sql("INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (2, 'Zarząd')");
            Sql("INSERT INTO slo_dokumenty_grupy (grupa_id, nazwa) VALUES (1, 'Umowy i aneksy')");
            Sql("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol, grupa_id) VALUES (1, 'Umowa najmu', 'UMN', 1)");
            Sql("INSERT INTO slo_dokumenty (dok_id, nazwa, symbol, grupa_id) VALUES (2, 'Faktura zakupu', 'FZ', 0)");
            Sql("INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, dokumenty, symbol) VALUES (1, 'Rejestr umów', 1, '1', 'RU')");
            Sql("INSERT INTO db_users_grupy (grupa_id, nazwa, symbol) VALUES (1, 'Dział archiwum', 'DAR')");
            Sql("INSERT INTO db_users (user_id, nazwa, login, symbol, grupa_id, pokoj_nr, telefon_wew) VALUES (2, 'Jan Kowalski', 'jkowalski', 'JKO', 1, '12', '345')");
            for (int id = 1; id <= 3; id++)
                Sql("INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_numer, rej_data, dok_numer, dok_data, dok_nazwa, user_id_wpr) VALUES (?, 1, 1, ?, ?, ?, ?, ?, ?, 2)",
                    id, "2025" + id.ToString("000"), id + "/2025", DateTime.Today, "UM/" + id, DateTime.Today, "Umowa " + id);
        }

        static void Sql(string sql, params object[] parametry)
        {
            Assert.True(FunBaza.ExecuteNonQuery(sql, parametry));
        }

        /// <summary>
        /// The menu item's handler, then the preview window it opened.
        /// </summary>
        panWydruk Raport(string handler)
        {
            Okna.Wywolaj(Mdi, handler);
            return Mdi.MdiChildren.OfType<panWydruk>().Single();
        }

        /// <summary>
        /// The PDF button (its viewer is the desktop's; a missing one only shows an error),
        /// then the PDF's text.
        /// </summary>
        internal static string Pdf(panWydruk druk)
        {
            Okna.Odpowiadaj(() => Okna.Wywolaj(druk, "butPdf_Click"));
            string plik = new DirectoryInfo(ParProg.FolderTemp).GetFiles("*.pdf").OrderBy(f => f.LastWriteTimeUtc).Last().FullName;
            Assert.True(File.Exists(plik));
            Process p = Process.Start(new ProcessStartInfo("pdftotext", "-layout \"" + plik + "\" -") { RedirectStandardOutput = true, UseShellExecute = false });
            string tekst = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return tekst;
        }

        /// <summary>
        /// Page 1 as the preview and the printer get it: the document's handlers on an A4 page.
        /// </summary>
        internal static Bitmap Strona(panWydruk druk, out bool dalsze)
        {
            PrintDocument dok = Okna.Pole<PrintDocument>(druk, "dokument");
            Bitmap bmp = new Bitmap(827, 1169);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), null);
                Okna.Wywolaj(druk, "dokument_BeginPrint", dok, new PrintEventArgs());
                Okna.Wywolaj(druk, "dokument_PrintPage", dok, e);
                dalsze = e.HasMorePages;
            }
            return bmp;
        }

        [Theory]
        [InlineData("mnuRapGrupyRej_Click", "Grupy rejestrów", @"1 Archiwum zakładowe", @"2 Zarząd")]
        [InlineData("mnuRapGrupyUzyt_Click", "Grupy użytkowników", @"1\s+DAR\s+Dział archiwum")]
        [InlineData("mnuRapGrupyDok_Click", "Grupy jednostek archiwalnych", @"1 Umowy i aneksy")]
        [InlineData("mnuRapRejestry_Click", "Rejestry", @"1\s+Archiwum\s+RU\s+Rejestr umów\s+UMN, ", @"Numer/Rok\[4\]\s+R\s+MA")]
        [InlineData("mnuRapUzytkownicy_Click", "Użytkownicy", @"2\s+Dział archiwum\s+JKO\s+jkowalski\s+Jan Kowalski\s+12\s+345")]
        [InlineData("mnuRapDokumenty_Click", "Jednostki archiwalne", @"1 Umowy i aneksy\s+UMN\s+Umowa najmu", @"2\s+FZ\s+Faktura zakupu")]
        [InlineData("mnuRapStatDok_Click", "Statystyka wg jednostek archiwalnych", @"UMN\s+Umowa najmu\s+3\s+3\s+3\s+3", @"FZ\s+Faktura zakupu\s*\n")]
        [InlineData("mnuRapStatUzyt_Click", "Statystyka wg użytkowników", @"JKO\s+Jan Kowalski\s+3\s+3\s+3\s+3")]
        public void RaportMenuPodgladIPdfZWierszyBazy(string handler, string tytul, params string[] wiersze)
        {
            panWydruk druk = Raport(handler);

            Assert.Equal("raport", druk.RapRodzaj);
            Assert.Equal("Podgląd wydruku - " + tytul, druk.Text);
            bool dalsze;
            using (Bitmap strona = Strona(druk, out dalsze))
                Assert.Contains(Enumerable.Range(100, 627).SelectMany(x => Enumerable.Range(100, 100).Select(y => strona.GetPixel(x, y))), c => c.R < 128);
            Assert.False(dalsze);

            string tekst = Pdf(druk);
            Assert.Contains(tytul, tekst);
            foreach (string wiersz in wiersze)
                Assert.Matches(wiersz, tekst);
            Assert.Contains("Strona 1", tekst);
        }

        [Fact]
        public void SortowanieIKierunekZParametrowZmieniajaKolejnosc()
        {
            panWydruk druk = Raport("mnuRapGrupyRej_Click");
            DataGridView parametry = Okna.Pole<DataGridView>(druk, "gridParametry");
            string tekst = Pdf(druk);
            Assert.True(tekst.IndexOf("Archiwum zakładowe") < tekst.IndexOf("Zarząd"));

            // the grid's edits redraw the report at once
            DataGridViewRow order = parametry.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["par_nazwa"].Value == "order");
            DataGridViewRow kierunek = parametry.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["par_nazwa"].Value == "kierunek");
            order.Cells["par_wartosc"].Value = "Nazwa grupy";
            kierunek.Cells["par_wartosc"].Value = "malejąco";
            Assert.EndsWith("ORDER BY nazwa DESC", Okna.Pole<string>(druk, "akt_komenda"));
            tekst = Pdf(druk);
            Assert.True(tekst.IndexOf("Zarząd") < tekst.IndexOf("Archiwum zakładowe"));

            // the same menu item again reuses the window and keeps the user's parameters
            Okna.Wywolaj(Mdi, "mnuRapGrupyRej_Click");
            Assert.Same(druk, Mdi.MdiChildren.OfType<panWydruk>().Single());
            Assert.Equal("malejąco", kierunek.Cells["par_wartosc"].Value);
        }

        [Fact]
        public void DlugiRaportCiagnieSieNaStronyBezPowtorzenIPominiec()
        {
            for (int id = 3; id <= 150; id++)
                Sql("INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (?, ?)", id, "Grupa nr " + id);
            panWydruk druk = Raport("mnuRapGrupyRej_Click");
            bool dalsze;
            Strona(druk, out dalsze).Dispose();
            Assert.True(dalsze);

            string[] strony = Pdf(druk).Split('\f').Where(s => s.Trim().Length > 0).ToArray();
            Assert.True(strony.Length >= 3);
            for (int i = 0; i < strony.Length; i++)
            {
                // the title and the column headers run on every page
                Assert.Contains("Grupy rejestrów", strony[i]);
                Assert.Contains("Nr grupy", strony[i]);
                Assert.Contains("Strona " + (i + 1), strony[i]);
            }
            string tekst = string.Join("\n", strony);
            for (int id = 3; id <= 150; id++)
                Assert.Single(Regex.Matches(tekst, @"\bGrupa nr " + id + @"\b").Cast<Match>());
        }
    }
}
