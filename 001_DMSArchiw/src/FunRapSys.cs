using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using PdfSharp.Drawing;
using PdfSharp.Fonts;


namespace DMSArchiw
{
    /// <summary>
    /// Draws what FunRapPrg lays out: on the printer or preview page through e.Graphics when gfx
    /// is null, on a PDF page through gfx otherwise. Positions are in 1/100 inch, the unit of
    /// PrintPageEventArgs (a PDF page is drawn at 0.72 pt a unit).
    /// The report routine runs from the top on every page. dalej tells whether the page still has
    /// room: once a call returns false every later call on the page draws nothing and returns
    /// false. lp numbers the elements: an element with 0 &lt; lp &lt;= the highest lp drawn so far
    /// was printed on an earlier page and is skipped; lp 0 (titles) is drawn on every page.
    /// par_wys (always 0), par_b (always false), par_liczba and the report kind given to the
    /// header and footer change nothing in the drawing.
    /// </summary>
    public static class FunRapSys
    {
        /// <summary>
        /// A table column. Width: "0" fitted to the header, "n" fixed, "n%" a share of the rest.
        /// Field: a reader column, "#x" from FunRapPrg.WyliczPole, "@x" from FunRapPrg.RaportPole;
        /// "a|b" puts b on a second line of the cell, "a|b;c" puts b and c side by side there.
        /// </summary>
        public class Kolumna
        {
            internal string Naglowek;
            internal string Szerokosc;
            internal string Pole;
            internal string Format;
            internal string Wartosc;
            internal float Procent;
            internal float X;
            internal float Szer;
        }

        /// <summary>
        /// A text style: its font in both drawings, regular and bold.
        /// </summary>
        private class Styl
        {
            internal Font Gdi;
            internal Font GdiB;
            internal XFont Pdf;
            internal XFont PdfB;
            internal bool Gruby;
            internal bool Srodek;

            internal Styl(float rozmiar, bool gruby, bool srodek)
            {
                Gdi = new Font("Arial", rozmiar, FontStyle.Regular, GraphicsUnit.Point);
                GdiB = new Font("Arial", rozmiar, FontStyle.Bold, GraphicsUnit.Point);
                Pdf = new XFont("Arial", rozmiar, XFontStyleEx.Regular);
                PdfB = new XFont("Arial", rozmiar, XFontStyleEx.Bold);
                Gruby = gruby;
                Srodek = srodek;
            }
        }

        // cell padding (1/100 inch) and points in a unit
        private const float PadX = 4f;
        private const float PadY = 2f;
        private const float Pt = 0.72f;

        private static readonly Dictionary<string, Styl> style;
        private static readonly StringFormat format_gdi;

        // state of the rendering run and of the page being drawn
        private static int lp_wydrukowane;
        private static int lp_wiersz;
        private static float pozY, gora, dol, lewa, szerokosc;
        private static bool strona_pusta;
        private static Graphics akt_g;
        private static XGraphics akt_gfx;

        /// <summary>
        /// The values of the ? placeholders of the last ParametryWarunek, in order.
        /// </summary>
        internal static readonly List<object> WarunekParametry = new List<object>();

        static FunRapSys()
        {
            // PDFsharp's core build finds no fonts by itself; the resolver is set once.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();

            style = new Dictionary<string, Styl>();
            style["Tytul0"] = new Styl(14, true, true);
            style["Tytul1"] = new Styl(11, true, true);
            style["Normal"] = new Styl(9, false, false);
            style["Text"] = new Styl(10, false, false);
            style["Maly"] = new Styl(7, false, false);
            style["Odstep"] = new Styl(6, false, false);
            style["Tabela"] = new Styl(8, false, false);
            style["Strona"] = new Styl(7, false, false);

            format_gdi = (StringFormat)StringFormat.GenericTypographic.Clone();
            format_gdi.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }


        // *************************************************
        // **** Parametry raportu
        // *************************************************

        /// <summary>
        /// Adds a parameter row to the grid (its columns are made on first use). Tak/Nie and
        /// Lista get a combo of their choices, Tekst[n] a text cell of at most n characters.
        /// par_x is kept in a hidden column; the report's name is not needed here.
        /// </summary>
        public static void ParamertDodaj(DataGridView grid, string par_rapnazwa, string par_nazwa, string par_opis, string par_typ, string par_lista, string par_wartosc, string par_x)
        {
            if (grid.Columns["par_nazwa"] == null)
            {
                grid.Columns.Add("par_nazwa", "Nazwa");
                grid.Columns.Add("par_opis", "Parametr");
                grid.Columns.Add("par_wartosc", "Wartość");
                grid.Columns.Add("par_typ", "Typ");
                grid.Columns.Add("par_lista", "Lista");
                grid.Columns.Add("par_x", "X");
                grid.Columns["par_nazwa"].Visible = false;
                grid.Columns["par_typ"].Visible = false;
                grid.Columns["par_lista"].Visible = false;
                grid.Columns["par_x"].Visible = false;
                grid.Columns["par_opis"].ReadOnly = true;
                grid.Columns["par_wartosc"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }

            DataGridViewCell wartosc;
            if (par_typ == "Tak/Nie" || par_typ == "Lista")
            {
                string[] wybor = par_typ == "Tak/Nie" ? new string[] { "Tak", "Nie" } : par_lista.Split(';');
                DataGridViewComboBoxCell combo = new DataGridViewComboBoxCell();
                combo.Items.AddRange(wybor);
                combo.FlatStyle = FlatStyle.Flat;
                // A default that is not a choice shows the first one.
                combo.Value = Array.IndexOf(wybor, par_wartosc) >= 0 ? par_wartosc : wybor[0];
                wartosc = combo;
            }
            else
            {
                DataGridViewTextBoxCell tekst = new DataGridViewTextBoxCell();
                int od = par_typ.IndexOf('['), @do = par_typ.IndexOf(']');
                int dlugosc;
                if (od >= 0 && @do > od && int.TryParse(par_typ.Substring(od + 1, @do - od - 1), out dlugosc))
                    tekst.MaxInputLength = dlugosc;
                else if (par_typ == "Data")
                    tekst.MaxInputLength = 10;
                tekst.Value = par_wartosc;
                wartosc = tekst;
            }

            // The row is built cell by cell: Mono inserts, not replaces, a cell set by index.
            DataGridViewRow wiersz = new DataGridViewRow();
            foreach (DataGridViewColumn kol in grid.Columns)
            {
                DataGridViewCell komorka = kol.Name == "par_wartosc" ? wartosc : new DataGridViewTextBoxCell();
                if (kol.Name == "par_nazwa") komorka.Value = par_nazwa;
                else if (kol.Name == "par_opis") komorka.Value = par_opis;
                else if (kol.Name == "par_typ") komorka.Value = par_typ;
                else if (kol.Name == "par_lista") komorka.Value = par_lista;
                else if (kol.Name == "par_x") komorka.Value = par_x;
                wiersz.Cells.Add(komorka);
            }
            grid.Rows.Add(wiersz);
        }

        /// <summary>
        /// The value of the parameter, "" when the grid has no such parameter.
        /// </summary>
        public static string ParametrOdczyt(string par_nazwa, DataGridView grid)
        {
            if (grid.Columns["par_nazwa"] == null)
                return ("");
            foreach (DataGridViewRow wiersz in grid.Rows)
            {
                if (Convert.ToString(wiersz.Cells["par_nazwa"].Value) == par_nazwa)
                    return (Convert.ToString(wiersz.Cells["par_wartosc"].Value));
            }
            return ("");
        }

        /// <summary>
        /// The SQL condition of the filled "#" parameters, each " And ..." with ? placeholders
        /// (their values in WarunekParametry), and their description added to opis_warunek.
        /// "#a__b" is column a.b; text matches from its start (* is any text), dates match the day.
        /// </summary>
        public static string ParametryWarunek(DataGridView grid, ref string opis_warunek)
        {
            string warunek = "";
            WarunekParametry.Clear();
            if (grid.Columns["par_nazwa"] == null)
                return ("");

            foreach (DataGridViewRow wiersz in grid.Rows)
            {
                string nazwa = Convert.ToString(wiersz.Cells["par_nazwa"].Value);
                string wartosc = Convert.ToString(wiersz.Cells["par_wartosc"].Value).Trim();
                if (!nazwa.StartsWith("#") || wartosc.Length == 0)
                    continue;

                string pole = nazwa.Substring(1).Replace("__", ".");
                string typ = Convert.ToString(wiersz.Cells["par_typ"].Value);
                if (typ == "Data" || typ == "Text[10]")
                {
                    DateTime dzien;
                    if (!DateTime.TryParse(wartosc, out dzien))
                        continue;
                    warunek += " And " + pole + " >= ? And " + pole + " < ?";
                    WarunekParametry.Add(dzien.Date);
                    WarunekParametry.Add(dzien.Date.AddDays(1));
                }
                else
                {
                    if (nazwa == "#par_dane")
                        warunek += " And d.arc_id IN (SELECT arc_id FROM arc_dokumenty_pola WHERE wartosc LIKE ?)";
                    else if (nazwa == "#dok_pliki")
                        warunek += " And d.arc_id IN (SELECT arc_id FROM arc_dokumenty_pliki WHERE nazwa LIKE ?)";
                    else
                        warunek += " And " + pole + " LIKE ?";
                    WarunekParametry.Add(wartosc.Replace("*", "%") + "%");
                }
                opis_warunek += (opis_warunek.Length > 0 ? ", " : "") + Convert.ToString(wiersz.Cells["par_opis"].Value) + ": " + wartosc;
            }
            return (warunek);
        }


        // *************************************************
        // **** Strona raportu
        // *************************************************

        /// <summary>
        /// Starts a rendering run: nothing is printed yet.
        /// </summary>
        public static void RaportReset(PrintPageEventArgs e)
        {
            lp_wydrukowane = 0;
            lp_wiersz = 0;
            pozY = 0;
            strona_pusta = true;
            akt_gfx = null;
            akt_g = e != null ? e.Graphics : null;
        }

        /// <summary>
        /// Starts the page: the body is the margin bounds; the header (the database's report
        /// header and the date) goes in the top margin, or above the body when there is no room.
        /// </summary>
        public static void RaportNaglowek(string par_raprodzaj, int par_strona, PrintPageEventArgs e, XGraphics gfx)
        {
            Plotno(e, gfx);
            Rectangle marg = e.MarginBounds;
            lewa = marg.Left;
            szerokosc = marg.Width;
            gora = marg.Top;
            dol = marg.Bottom;
            strona_pusta = true;

            Styl st = style["Strona"];
            string data = "Data wydruku: " + DateTime.Now.ToShortDateString();
            List<string> linie = Zawin(ParBaza.RapNaglowek, st, false, szerokosc - Szer(data, st, false) - 20);
            float h = Math.Max(1, linie.Count) * Wys(st, false);
            float y = marg.Top - h - 8;
            if (y < e.PageBounds.Top)
            {
                y = marg.Top;
                gora = marg.Top + h + 8;
            }
            RysujLinie(linie, st, false, lewa, y, szerokosc, "text");
            Rysuj(data, st, false, lewa + szerokosc - Szer(data, st, false), y);
            Linia(lewa, y + h + 3, lewa + szerokosc, y + h + 3, false);
            pozY = gora;
        }

        /// <summary>
        /// Draws the footer (the database's report footer and the page number) in the bottom
        /// margin, or above it with the body ending higher when there is no room.
        /// </summary>
        public static void RaportStopka(string par_raprodzaj, int par_strona, PrintPageEventArgs e, XGraphics gfx)
        {
            Plotno(e, gfx);
            Rectangle marg = e.MarginBounds;

            Styl st = style["Strona"];
            string strona = "Strona " + par_strona.ToString();
            List<string> linie = Zawin(ParBaza.RapStopka, st, false, szerokosc - Szer(strona, st, false) - 20);
            float h = Math.Max(1, linie.Count) * Wys(st, false);
            float y = marg.Bottom + 8;
            if (y + h > e.PageBounds.Bottom)
            {
                y = marg.Bottom - h;
                dol = y - 8;
            }
            Linia(lewa, y - 3, lewa + szerokosc, y - 3, false);
            RysujLinie(linie, st, false, lewa, y, szerokosc, "text");
            Rysuj(strona, st, false, lewa + szerokosc - Szer(strona, st, false), y);
        }

        /// <summary>
        /// The ordinal of the table row being printed, counted over all pages.
        /// </summary>
        public static int LiczLp()
        {
            return (lp_wiersz);
        }


        // *************************************************
        // **** Tekst i odstęp
        // *************************************************

        /// <summary>
        /// A wrapped text block; x and width in percent of the body width. Titles are centred.
        /// </summary>
        public static bool DrukujText(string par_styl, int par_x, int par_szer, int par_wys, string par_tekst, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, int par_lp)
        {
            if (!par_dalej)
                return (false);
            if (Wydrukowany(par_lp))
                return (true);
            Plotno(e, gfx);

            Styl st = StylDla(par_styl);
            float x = lewa + szerokosc * par_x / 100f, w = szerokosc * par_szer / 100f;
            List<string> linie = Zawin(par_tekst, st, st.Gruby, w);
            float h = linie.Count * Wys(st, st.Gruby);
            if (!Miesci(h))
                return (false);

            RysujLinie(linie, st, st.Gruby, x, pozY, w, st.Srodek ? "center" : "text");
            pozY += h;
            Oznacz(par_lp);
            return (true);
        }

        /// <summary>
        /// A gap of one line of the style. A gap that does not fit ends the page's body.
        /// </summary>
        public static bool DrukujOdstep(string par_styl, PrintPageEventArgs e, bool par_dalej, int par_lp)
        {
            if (!par_dalej)
                return (false);
            if (Wydrukowany(par_lp))
                return (true);
            Plotno(e, null);

            pozY = Math.Min(pozY + Wys(StylDla(par_styl), false), dol);
            if (par_lp > lp_wydrukowane)
                lp_wydrukowane = par_lp;
            return (true);
        }


        // *************************************************
        // **** Tabele
        // *************************************************

        public static void TabKolAdd(List<Kolumna> kolumny, string par_naglowek, string par_szerokosc, string par_pole, string par_format)
        {
            Kolumna kol = new Kolumna();
            kol.Naglowek = par_naglowek;
            kol.Szerokosc = par_szerokosc;
            kol.Pole = par_pole;
            kol.Format = par_format;
            kol.Wartosc = "";
            kolumny.Add(kol);
        }

        /// <summary>
        /// Sets the value TabWiersz prints in column par_nr (counted from 1).
        /// </summary>
        public static void TabKolWart(List<Kolumna> kolumny, int par_nr, string par_wartosc)
        {
            kolumny[par_nr - 1].Wartosc = par_wartosc;
        }

        /// <summary>
        /// One row of the column headers, bold except a "prawonormal" column (a label).
        /// </summary>
        public static bool TabNaglowek(string par_tytul, string par_styl, int par_x, int par_szer, int par_wys, bool par_b, List<Kolumna> kolumny, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, int par_lp)
        {
            if (!par_dalej)
                return (false);
            if (Wydrukowany(par_lp))
                return (true);
            Plotno(e, gfx);

            Styl st = StylDla(par_styl);
            Rozmiesc(kolumny, lewa + szerokosc * par_x / 100f, szerokosc * par_szer / 100f, st);
            List<string[][]> teksty = new List<string[][]>();
            foreach (Kolumna kol in kolumny)
                teksty.Add(Czesci(kol.Naglowek));
            return (WierszProsty(par_tytul, st, kolumny, teksty, true, par_lp));
        }

        /// <summary>
        /// One row of the values set by TabKolWart, in the columns' formats.
        /// </summary>
        public static bool TabWiersz(string par_tytul, int par_x, int par_szer, int par_wys, bool par_b, List<Kolumna> kolumny, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, int par_lp)
        {
            if (!par_dalej)
                return (false);
            if (Wydrukowany(par_lp))
                return (true);
            Plotno(e, gfx);

            Styl st = style["Normal"];
            Rozmiesc(kolumny, lewa + szerokosc * par_x / 100f, szerokosc * par_szer / 100f, st);
            List<string[][]> teksty = new List<string[][]>();
            foreach (Kolumna kol in kolumny)
                teksty.Add(new string[][] { new string[] { kol.Wartosc ?? "" } });
            return (WierszProsty(par_tytul, st, kolumny, teksty, false, par_lp));
        }

        /// <summary>
        /// The report's table: the header on every page it runs on, then a row for each record;
        /// a row and the table itself take an lp each.
        /// </summary>
        public static bool DrukujRapTabele(int par_x, int par_szer, int par_wys, List<Kolumna> kolumny, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, OleDbDataReader rd, int par_liczba, ref int par_lp)
        {
            if (!par_dalej)
                return (false);
            Plotno(e, gfx);
            return (DrukujTabele("", par_x, par_szer, kolumny, rd, ref par_lp));
        }

        /// <summary>
        /// A table under its caption; the caption is printed where the table starts.
        /// </summary>
        public static bool DrukujSubTabele(string par_tytul, int par_x, int par_szer, int par_wys, List<Kolumna> kolumny, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, OleDbDataReader rd, int par_liczba, ref int par_lp)
        {
            if (!par_dalej)
                return (false);
            Plotno(e, gfx);
            return (DrukujTabele(par_tytul, par_x, par_szer, kolumny, rd, ref par_lp));
        }


        // *************************************************
        // **** Podpis i grafika
        // *************************************************

        /// <summary>
        /// Signature blocks side by side, one for each caption: the caption, room to sign, a
        /// dotted line and the person's name under it.
        /// </summary>
        public static bool DrukujPodpis(int par_x, int par_szer, List<string> par_osoby, List<string> par_podpisy, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, int par_lp)
        {
            if (!par_dalej)
                return (false);
            if (Wydrukowany(par_lp))
                return (true);
            Plotno(e, gfx);

            Styl st = style["Normal"], stm = style["Maly"];
            float hn = Wys(st, false), hm = Wys(stm, false);
            float h = 30 + hn + 45 + hm + 4;
            if (!Miesci(h))
                return (false);

            float blok = szerokosc * par_szer / 100f / par_podpisy.Count;
            float x = lewa + szerokosc * par_x / 100f;
            for (int i = 0; i < par_podpisy.Count; i++)
            {
                float xb = x + i * blok;
                string opis = par_podpisy[i].Trim();
                string osoba = i < par_osoby.Count ? par_osoby[i] : "";
                Rysuj(opis, st, false, xb + (blok - Szer(opis, st, false)) / 2, pozY + 30);
                string kropki = ".";
                while (Szer(kropki + ".", stm, false) < blok * 0.8f)
                    kropki += ".";
                float yl = pozY + 30 + hn + 45;
                Rysuj(kropki, stm, false, xb + (blok - Szer(kropki, stm, false)) / 2, yl - hm);
                Rysuj(osoba, stm, false, xb + (blok - Szer(osoba, stm, false)) / 2, yl + 2);
            }
            pozY += h;
            Oznacz(par_lp);
            return (true);
        }

        /// <summary>
        /// The caption and the image under it. Scale -1 fits the image to the room left on the
        /// page; 0 keeps its size, made smaller when it does not fit. An image that would get
        /// less than a quarter of the body goes to the next page.
        /// </summary>
        public static bool DrukujGrafike(string par_styl, string par_opis, int par_x, int par_szer, int par_skala, Image obraz, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, ref int par_lp)
        {
            int lp_obraz = par_lp++;
            if (!par_dalej)
                return (false);
            if (Wydrukowany(lp_obraz))
                return (true);
            Plotno(e, gfx);

            Styl st = StylDla(par_styl);
            float x = lewa + szerokosc * par_x / 100f, w = szerokosc * par_szer / 100f;
            List<string> linie = par_opis.Length > 0 ? Zawin(par_opis, st, st.Gruby, w) : new List<string>();
            float ho = linie.Count * Wys(st, st.Gruby);
            float wolne = dol - pozY - ho;
            if (wolne < (dol - gora) / 4 && !strona_pusta)
                return (false);

            float wi = obraz.Width * 100f / (obraz.HorizontalResolution > 0 ? obraz.HorizontalResolution : 96);
            float hi = obraz.Height * 100f / (obraz.VerticalResolution > 0 ? obraz.VerticalResolution : 96);
            float skala = Math.Min(w / wi, Math.Max(wolne, 1) / hi);
            if (par_skala != -1)
                skala = Math.Min(1, skala);
            wi *= skala;
            hi *= skala;

            RysujLinie(linie, st, st.Gruby, x, pozY, w, st.Srodek ? "center" : "text");
            pozY += ho;
            if (akt_gfx != null)
            {
                // The core build takes no GDI+ image: it goes over as PNG.
                MemoryStream ms = new MemoryStream();
                obraz.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                XImage ximg = XImage.FromStream(ms);
                akt_gfx.DrawImage(ximg, (x + (w - wi) / 2) * Pt, pozY * Pt, wi * Pt, hi * Pt);
            }
            else
                akt_g.DrawImage(obraz, x + (w - wi) / 2, pozY, wi, hi);
            pozY += hi;
            Oznacz(lp_obraz);
            return (true);
        }


        // *************************************************
        // **** Pomocnicze
        // *************************************************

        private static bool DrukujTabele(string par_tytul, int par_x, int par_szer, List<Kolumna> kolumny, OleDbDataReader rd, ref int par_lp)
        {
            int lp_tabela = par_lp++;
            bool poczatek = lp_tabela > lp_wydrukowane;
            Styl st = style["Tabela"], stt = style["Normal"];
            Rozmiesc(kolumny, lewa + szerokosc * par_x / 100f, szerokosc * par_szer / 100f, st);

            List<string[][]> naglowek = new List<string[][]>();
            foreach (Kolumna kol in kolumny)
                naglowek.Add(Czesci(kol.Naglowek));
            float ht = par_tytul.Length > 0 ? Wys(stt, true) + 4 : 0;
            float hn = Wiersz(kolumny, naglowek, true, st, -1);
            bool naglowek_jest = false;

            int nr = 0;
            while (rd.Read())
            {
                nr++;
                int lp = par_lp++;
                if (lp <= lp_wydrukowane)
                    continue;

                lp_wiersz = nr;
                List<string[][]> teksty = new List<string[][]>();
                foreach (Kolumna kol in kolumny)
                    teksty.Add(Wartosci(kol, rd));
                float h = Wiersz(kolumny, teksty, false, st, -1);
                float przed = naglowek_jest ? 0 : hn + (poczatek ? ht : 0);
                if (!Miesci(przed + h))
                    return (false);

                if (!naglowek_jest)
                {
                    TabelaNaglowek(par_tytul, poczatek, stt, ht, kolumny, naglowek, st, hn);
                    naglowek_jest = true;
                }
                Wiersz(kolumny, teksty, false, st, pozY);
                pozY += h;
                Oznacz(lp);
            }

            // An empty table still shows its header.
            if (poczatek && !naglowek_jest)
            {
                if (!Miesci(ht + hn))
                    return (false);
                TabelaNaglowek(par_tytul, true, stt, ht, kolumny, naglowek, st, hn);
                Oznacz(lp_tabela);
            }
            return (true);
        }

        private static void TabelaNaglowek(string par_tytul, bool poczatek, Styl stt, float ht, List<Kolumna> kolumny, List<string[][]> naglowek, Styl st, float hn)
        {
            if (poczatek && ht > 0)
            {
                Rysuj(par_tytul, stt, true, kolumny[0].X, pozY);
                pozY += ht;
            }
            Kolumna ost = kolumny[kolumny.Count - 1];
            Prostokat(kolumny[0].X, pozY, ost.X + ost.Szer - kolumny[0].X, hn);
            Linia(kolumny[0].X, pozY, ost.X + ost.Szer, pozY, false);
            Wiersz(kolumny, naglowek, true, st, pozY);
            pozY += hn;
            Linia(kolumny[0].X, pozY, ost.X + ost.Szer, pozY, false);
        }

        /// <summary>
        /// A row without table lines (label and value rows), under its caption if any.
        /// </summary>
        private static bool WierszProsty(string par_tytul, Styl st, List<Kolumna> kolumny, List<string[][]> teksty, bool naglowek, int par_lp)
        {
            float ht = par_tytul.Length > 0 ? Wys(st, true) : 0;
            float h = Wiersz(kolumny, teksty, naglowek, st, -1, false);
            if (!Miesci(ht + h))
                return (false);
            if (ht > 0)
            {
                Rysuj(par_tytul, st, true, kolumny[0].X, pozY);
                pozY += ht;
            }
            Wiersz(kolumny, teksty, naglowek, st, pozY, false);
            pozY += h;
            Oznacz(par_lp);
            return (true);
        }

        /// <summary>
        /// Height of the row; drawn at y unless y is negative. Header cells are bold except a
        /// "prawonormal" one. Table rows get a light line under them.
        /// </summary>
        private static float Wiersz(List<Kolumna> kolumny, List<string[][]> teksty, bool naglowek, Styl st, float y, bool linie = true)
        {
            float h = 0;
            for (int k = 0; k < kolumny.Count; k++)
                h = Math.Max(h, Komorka(kolumny[k], teksty[k], naglowek, st, y));
            h += 2 * PadY;
            if (y >= 0 && linie && !naglowek)
            {
                Kolumna ost = kolumny[kolumny.Count - 1];
                Linia(kolumny[0].X, y + h, ost.X + ost.Szer, y + h, true);
            }
            return (h);
        }

        private static float Komorka(Kolumna kol, string[][] teksty, bool naglowek, Styl st, float y)
        {
            string[][] formaty = Czesci(kol.Format);
            float w = kol.Szer - 2 * PadX;
            float h = 0;
            for (int l = 0; l < teksty.Length; l++)
            {
                float hl = 0;
                float ws = w / teksty[l].Length;
                for (int s = 0; s < teksty[l].Length; s++)
                {
                    string format = Czesc(formaty, l, s);
                    bool gruby = naglowek && format != "prawonormal";
                    List<string> linie = Zawin(teksty[l][s], st, gruby, ws);
                    if (y >= 0)
                        RysujLinie(linie, st, gruby, kol.X + PadX + s * ws, y + PadY + h, ws, format);
                    hl = Math.Max(hl, linie.Count * Wys(st, gruby));
                }
                h += hl;
            }
            return (h);
        }

        /// <summary>
        /// The cell's texts from the current record, by the column's fields and formats.
        /// </summary>
        private static string[][] Wartosci(Kolumna kol, OleDbDataReader rd)
        {
            string[][] pola = Czesci(kol.Pole), formaty = Czesci(kol.Format);
            string[][] teksty = new string[pola.Length][];
            for (int l = 0; l < pola.Length; l++)
            {
                teksty[l] = new string[pola[l].Length];
                for (int s = 0; s < pola[l].Length; s++)
                    teksty[l][s] = Formatuj(Pole(pola[l][s], rd), Czesc(formaty, l, s));
            }
            return (teksty);
        }

        private static object Pole(string pole, OleDbDataReader rd)
        {
            if (pole.Length == 0)
                return ("");
            if (pole.StartsWith("#"))
                return (FunRapPrg.WyliczPole(pole, rd));
            if (pole.StartsWith("@"))
                return (FunRapPrg.RaportPole(pole, rd[pole.Substring(1)].ToString()));
            return (rd[pole]);
        }

        private static string Formatuj(object wartosc, string format)
        {
            if (wartosc == null || wartosc == DBNull.Value)
                return ("");
            if (format == "takcenter")
                return (FunBaza.ToBoolean(wartosc) ? "Tak" : "");
            if (wartosc is DateTime)
            {
                DateTime data = (DateTime)wartosc;
                if (format == "data")
                    return (data.ToShortDateString());
                if (format == "dataczas")
                    return (data.ToShortDateString() + " " + data.ToShortTimeString());
            }
            return (wartosc.ToString());
        }

        /// <summary>
        /// "a|b;c" as lines of side-by-side parts: [[a], [b, c]].
        /// </summary>
        private static string[][] Czesci(string spec)
        {
            string[] linie = (spec ?? "").Split('|');
            string[][] wynik = new string[linie.Length][];
            for (int l = 0; l < linie.Length; l++)
                wynik[l] = linie[l].Split(';');
            return (wynik);
        }

        private static string Czesc(string[][] czesci, int l, int s)
        {
            if (l < czesci.Length && s < czesci[l].Length)
                return (czesci[l][s]);
            return ("text");
        }

        /// <summary>
        /// Column positions: fixed and fitted columns first, the percentages share the rest in
        /// proportion (a share too narrow for the widest word of the column's header or of a
        /// typical value keeps that width, the others share what is left); a table wider than
        /// szer is narrowed as a whole.
        /// </summary>
        private static void Rozmiesc(List<Kolumna> kolumny, float x0, float szer, Styl st)
        {
            float reszta = szer;
            List<Kolumna> pula = new List<Kolumna>();
            foreach (Kolumna kol in kolumny)
            {
                string spec = kol.Szerokosc.Trim();
                kol.Procent = 0;
                if (spec.EndsWith("%"))
                {
                    kol.Procent = float.Parse(spec.TrimEnd('%'), CultureInfo.InvariantCulture);
                    pula.Add(kol);
                    continue;
                }
                kol.Szer = float.Parse(spec, CultureInfo.InvariantCulture);
                if (kol.Szer <= 0)
                    kol.Szer = Dopasuj(kol, st, false);
                reszta -= kol.Szer;
            }

            bool zmiana = true;
            while (zmiana && pula.Count > 0)
            {
                zmiana = false;
                float procenty = 0;
                foreach (Kolumna kol in pula)
                    procenty += kol.Procent;
                foreach (Kolumna kol in pula)
                {
                    kol.Szer = Math.Max(0, reszta) * kol.Procent / procenty;
                    float min = Dopasuj(kol, st, true);
                    if (kol.Szer < min)
                    {
                        kol.Szer = min;
                        reszta -= min;
                        pula.Remove(kol);
                        zmiana = true;
                        break;
                    }
                }
            }

            float suma = 0;
            foreach (Kolumna kol in kolumny)
                suma += kol.Szer;
            float zwez = suma > szer ? szer / suma : 1;
            float x = x0;
            foreach (Kolumna kol in kolumny)
            {
                kol.Szer *= zwez;
                kol.X = x;
                x += kol.Szer;
            }
        }

        /// <summary>
        /// The fitted width of a column: its bold header, or a typical value of its format if
        /// wider. slowa: only the widest word of each, the least a wrapping column needs.
        /// </summary>
        private static float Dopasuj(Kolumna kol, Styl st, bool slowa)
        {
            string[][] naglowek = Czesci(kol.Naglowek), formaty = Czesci(kol.Format);
            float szer = 0;
            foreach (string[] linia in naglowek)
            {
                float sl = 0;
                foreach (string czesc in linia)
                    sl = Math.Max(sl, Najszerszy(czesc, st, true, slowa));
                szer = Math.Max(szer, sl * linia.Length + PadX * (linia.Length - 1));
            }
            DateTime wzor = new DateTime(2000, 12, 28, 23, 59, 0);
            foreach (string[] linia in formaty)
            {
                foreach (string format in linia)
                {
                    if (format == "data")
                        szer = Math.Max(szer, Najszerszy(wzor.ToShortDateString(), st, false, slowa));
                    else if (format == "dataczas")
                        szer = Math.Max(szer, Najszerszy(wzor.ToShortDateString() + " " + wzor.ToShortTimeString(), st, false, slowa));
                    else if (format == "liczba" || format == "prawo")
                        szer = Math.Max(szer, Szer("0000", st, false));
                }
            }
            return (szer + 2 * PadX);
        }

        private static float Najszerszy(string tekst, Styl st, bool gruby, bool slowa)
        {
            if (!slowa)
                return (Szer(tekst, st, gruby));
            float szer = 0;
            foreach (string slowo in tekst.Split(' ', '\n'))
                szer = Math.Max(szer, Szer(slowo, st, gruby));
            return (szer);
        }

        private static Styl StylDla(string par_styl)
        {
            Styl st;
            if (par_styl != null && style.TryGetValue(par_styl, out st))
                return (st);
            return (style["Normal"]);
        }

        private static bool Wydrukowany(int par_lp)
        {
            return (par_lp > 0 && par_lp <= lp_wydrukowane);
        }

        private static void Oznacz(int par_lp)
        {
            if (par_lp <= 0)
                return;
            strona_pusta = false;
            if (par_lp > lp_wydrukowane)
                lp_wydrukowane = par_lp;
        }

        /// <summary>
        /// Whether h fits below the current position. What does not fit on a page with no body
        /// element yet is drawn anyway (past the bottom), or the report would never end.
        /// </summary>
        private static bool Miesci(float h)
        {
            return (pozY + h <= dol || strona_pusta);
        }

        private static void Plotno(PrintPageEventArgs e, XGraphics gfx)
        {
            if (gfx != null)
            {
                akt_gfx = gfx;
                akt_g = null;
            }
            else if (e != null && e.Graphics != null)
            {
                akt_g = e.Graphics;
                akt_gfx = null;
            }
        }

        /// <summary>
        /// The text in lines no wider than szer: at spaces, inside a word only when it is too
        /// long alone; line breaks in the text are kept.
        /// </summary>
        private static List<string> Zawin(string tekst, Styl st, bool gruby, float szer)
        {
            List<string> linie = new List<string>();
            tekst = (tekst ?? "").Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n');
            foreach (string akapit in tekst.Split('\n'))
            {
                string linia = "";
                foreach (string slowo in akapit.Split(' '))
                {
                    string proba = linia.Length == 0 ? slowo : linia + " " + slowo;
                    if (linia.Length > 0 && Szer(proba, st, gruby) > szer)
                    {
                        linie.Add(linia);
                        proba = slowo;
                    }
                    while (proba.Length > 1 && Szer(proba, st, gruby) > szer)
                    {
                        int n = proba.Length - 1;
                        while (n > 1 && Szer(proba.Substring(0, n), st, gruby) > szer)
                            n--;
                        linie.Add(proba.Substring(0, n));
                        proba = proba.Substring(n);
                    }
                    linia = proba;
                }
                linie.Add(linia);
            }
            return (linie);
        }

        private static void RysujLinie(List<string> linie, Styl st, bool gruby, float x, float y, float szer, string format)
        {
            float h = Wys(st, gruby);
            foreach (string linia in linie)
            {
                float xl = x;
                if (format == "liczba" || format == "prawo" || format == "prawonormal")
                    xl = x + szer - Szer(linia, st, gruby);
                else if (format == "center" || format == "takcenter")
                    xl = x + (szer - Szer(linia, st, gruby)) / 2;
                Rysuj(linia, st, gruby, xl, y);
                y += h;
            }
        }

        private static float Szer(string tekst, Styl st, bool gruby)
        {
            if (tekst.Length == 0)
                return (0);
            if (akt_gfx != null)
                return ((float)akt_gfx.MeasureString(tekst, gruby ? st.PdfB : st.Pdf).Width / Pt);
            return (akt_g.MeasureString(tekst, gruby ? st.GdiB : st.Gdi, PointF.Empty, format_gdi).Width);
        }

        private static float Wys(Styl st, bool gruby)
        {
            if (akt_gfx != null)
                return ((float)(gruby ? st.PdfB : st.Pdf).GetHeight() / Pt);
            return ((gruby ? st.GdiB : st.Gdi).GetHeight(akt_g));
        }

        private static void Rysuj(string tekst, Styl st, bool gruby, float x, float y)
        {
            if (tekst.Length == 0)
                return;
            if (akt_gfx != null)
                akt_gfx.DrawString(tekst, gruby ? st.PdfB : st.Pdf, XBrushes.Black, new XPoint(x * Pt, y * Pt), XStringFormats.TopLeft);
            else
                akt_g.DrawString(tekst, gruby ? st.GdiB : st.Gdi, Brushes.Black, x, y, format_gdi);
        }

        private static void Linia(float x1, float y1, float x2, float y2, bool jasna)
        {
            if (akt_gfx != null)
                akt_gfx.DrawLine(new XPen(jasna ? XColors.LightGray : XColors.Black, 0.5), x1 * Pt, y1 * Pt, x2 * Pt, y2 * Pt);
            else
                using (Pen pioro = new Pen(jasna ? Color.LightGray : Color.Black, 0.7f))
                    akt_g.DrawLine(pioro, x1, y1, x2, y2);
        }

        private static void Prostokat(float x, float y, float w, float h)
        {
            if (akt_gfx != null)
                akt_gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(235, 235, 235)), x * Pt, y * Pt, w * Pt, h * Pt);
            else
                using (SolidBrush pedzel = new SolidBrush(Color.FromArgb(235, 235, 235)))
                    akt_g.FillRectangle(pedzel, x, y, w, h);
        }
    }
}
