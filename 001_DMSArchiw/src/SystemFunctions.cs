using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ionic.Zip;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DMSArchiw
{
    /// <summary>
    /// Helpers shared by the forms: messages, window and list look, temporary files, file
    /// icons and the desktop's viewer and mail client.
    /// </summary>
    public static class SystemFunctions
    {
        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool LockWindowUpdateWin(IntPtr hWnd);

        /// <summary>
        /// Shows the error with its details. It has no owner window, so worker threads may call it.
        /// </summary>
        public static void ErrorHandler(Exception ex, string tytul, string szczegoly)
        {
            string tekst = ex.Message;
            if (!string.IsNullOrEmpty(szczegoly)) tekst += "\n\n" + szczegoly;
            MessageBox.Show(tekst, tytul, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Stops redrawing the window until it is called with IntPtr.Zero. Where user32 is not
        /// there the window simply redraws as it goes.
        /// </summary>
        public static bool LockWindowUpdate(IntPtr hWnd)
        {
            try
            {
                return LockWindowUpdateWin(hWnd);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                return false;
            }
        }

        public static void ToolboxSetStyle(ToolStrip ts)
        {
            ts.Renderer = new ToolStripProfessionalRenderer() { RoundedEdges = false };
            if (ParProg.FontMnu != null) ts.Font = ParProg.FontMnu;
        }

        /// <summary>
        /// Lists every node in tree order as its FullPath followed by "1" when expanded and "0"
        /// when collapsed.
        /// </summary>
        public static void TreeViewToList(TreeView tv, ref List<string> lista)
        {
            TreeViewToList(tv.Nodes, lista);
        }

        private static void TreeViewToList(TreeNodeCollection wezly, List<string> lista)
        {
            foreach (TreeNode tn in wezly)
            {
                lista.Add(tn.FullPath + (tn.IsExpanded ? "1" : "0"));
                TreeViewToList(tn.Nodes, lista);
            }
        }

        /// <summary>
        /// Applies the saved look of the tree: width, expanded nodes and the start node.
        /// </summary>
        public static void WygladTreeMenuOdczyt(string nazwa, TreeView tv)
        {
            if (FunReg.ProgSubKeyRead(nazwa, "Ustaw", "0") != "1") return;
            int szerokosc = Convert.ToInt32(FunReg.ProgSubKeyRead(nazwa, "Szerokosc", "0"));
            // The tree fills its panel, so the width is the panel's.
            if (szerokosc > 0) tv.Parent.Width = szerokosc;
            List<string> lista = new List<string>(FunReg.ProgSubKeyRead(nazwa, "Wezly", "").Split('\n'));
            WygladWezlow(tv.Nodes, lista);
            string start = FunReg.ProgSubKeyRead(nazwa, "Start", "");
            if (start.Length > 0) FunProg.TreeMenuSelectNode(tv, start);
        }

        private static void WygladWezlow(TreeNodeCollection wezly, List<string> lista)
        {
            foreach (TreeNode tn in wezly)
            {
                if (lista.Contains(tn.FullPath + "1")) tn.Expand();
                else if (lista.Contains(tn.FullPath + "0")) tn.Collapse();
                WygladWezlow(tn.Nodes, lista);
            }
        }

        /// <summary>
        /// ustaw "1" keeps the tree's look, "0" goes back to the standard one.
        /// </summary>
        public static void WygladTreeMenuZapisz(string nazwa, TreeView tv, string ustaw, int szerokosc, string startTag)
        {
            List<string> lista = new List<string>();
            if (ustaw == "1") TreeViewToList(tv, ref lista);
            FunReg.ProgSubKeySave(nazwa, "Ustaw", ustaw);
            FunReg.ProgSubKeySave(nazwa, "Szerokosc", szerokosc.ToString());
            FunReg.ProgSubKeySave(nazwa, "Wezly", string.Join("\n", lista));
            FunReg.ProgSubKeySave(nazwa, "Start", startTag);
        }

        /// <summary>
        /// Applies the saved column order, widths and sort of the grid; false when none is kept.
        /// </summary>
        public static bool WygladGridOdczyt(string nazwa, DataGridView g)
        {
            string klucz = @"Wyglad\" + nazwa;
            if (FunReg.ProgSubKeyRead(klucz, "Ustaw", "0") != "1") return false;
            // Placed from the first position on, so each column lands where it was kept.
            SortedList<int, DataGridViewColumn> kolejnosc = new SortedList<int, DataGridViewColumn>();
            foreach (DataGridViewColumn kol in g.Columns)
            {
                string[] wartosc = FunReg.ProgSubKeyRead(klucz, kol.Name, "").Split(';');
                if (wartosc.Length != 2) continue;
                kolejnosc[Convert.ToInt32(wartosc[0])] = kol;
                kol.Width = Convert.ToInt32(wartosc[1]);
            }
            foreach (KeyValuePair<int, DataGridViewColumn> kol in kolejnosc)
                kol.Value.DisplayIndex = Math.Min(kol.Key, g.Columns.Count - 1);
            string sort = FunReg.ProgSubKeyRead(klucz, "Sortowanie", "");
            if (sort.Length > 1 && g.Columns.Contains(sort.Substring(1)))
                g.Sort(g.Columns[sort.Substring(1)], sort[0] == 'D' ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending);
            return true;
        }

        /// <summary>
        /// ustaw "1" keeps the grid's column order, widths and sort; "0" goes back to the standard look.
        /// </summary>
        public static void WygladGridZapisz(string nazwa, DataGridView g, string ustaw, string x)
        {
            string klucz = @"Wyglad\" + nazwa;
            FunReg.ProgSubKeySave(klucz, "Ustaw", ustaw);
            if (ustaw != "1") return;
            foreach (DataGridViewColumn kol in g.Columns)
                FunReg.ProgSubKeySave(klucz, kol.Name, kol.DisplayIndex + ";" + kol.Width);
            string sort = "";
            if (g.SortedColumn != null) sort = (g.SortOrder == SortOrder.Descending ? "D" : "A") + g.SortedColumn.Name;
            FunReg.ProgSubKeySave(klucz, "Sortowanie", sort);
        }

        /// <summary>
        /// "(brak)" first, then one item per visible column that is not in pominKolumny; its
        /// value is the column name.
        /// </summary>
        public static void ComboFiltrPopulate(ToolStripComboBox cmb, DataGridView g, string pominKolumny)
        {
            List<string> pomin = new List<string>(pominKolumny.Split(','));
            cmb.Items.Clear();
            cmb.Items.Add(new CmbItmStr("(brak)", "(brak)"));
            foreach (DataGridViewColumn kol in g.Columns)
            {
                if (kol.Visible && !pomin.Contains(kol.Name))
                    cmb.Items.Add(new CmbItmStr(kol.Name, kol.HeaderText));
            }
        }

        /// <summary>
        /// The filter as a report header prints it; "" when there is none.
        /// </summary>
        public static string ComboFiltrOpis(string kolumna, string znak, string wartosc)
        {
            if (kolumna.Length == 0 || kolumna == "(brak)") return "";
            if (kolumna.StartsWith("#")) return kolumna;
            if (wartosc.Length == 0) return "";
            return kolumna + (znak == "~" ? " zawiera " : " = ") + wartosc;
        }

        /// <summary>
        /// Puts the form into the side panel in place of what it held, and marks the panel and
        /// the form with the tag the panel's users look for.
        /// </summary>
        private static void ZasobnikWstaw(Panel zasobnik, Form frm, string tag)
        {
            foreach (Control ctr in new List<Control>(zasobnik.Controls.Cast<Control>()))
                if (ctr is Form) ctr.Dispose();
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Dock = DockStyle.Fill;
            frm.Tag = tag;
            zasobnik.Tag = tag;
            zasobnik.Controls.Add(frm);
            frm.Show();
        }

        /// <summary>
        /// Shows the print preview in the side panel; an open preview of the same origin takes
        /// the new parameters.
        /// </summary>
        public static void ZasobnikWydrukOtworz(Panel panPanel, Panel panWczytaj, Form parent, string opcjaFrom, ParametryRaportu par)
        {
            panWydruk pan = panPanel.Controls["panWydruk"] as panWydruk;
            if (pan != null && pan.RapRodzaj == opcjaFrom)
            {
                pan.RaportOdczyt(par, true);
                return;
            }
            panPanel.Width = 500;
            ZasobnikWstaw(panPanel, new panWydruk(panWczytaj, panPanel, opcjaFrom, parent, par), "wydruk");
        }

        /// <summary>
        /// Shows the search panel for the grid in the side panel.
        /// </summary>
        public static void ZasobnikZnajdzOtworz(Panel panPanel, Panel panWczytaj, Form parent, string opcjaFrom, DataGridView grid)
        {
            ZasobnikWstaw(panPanel, new panZnajdz(panPanel, parent, opcjaFrom, grid), "znajdz");
        }

        /// <summary>
        /// Shows the help panel in the tray; a tray that already holds it keeps it.
        /// </summary>
        public static void ZasobnikPomocOtworz(Panel zasobnik, Form parent)
        {
            if (zasobnik.Controls.OfType<panPomoc>().Any()) return;
            ZasobnikWstaw(zasobnik, new panPomoc(zasobnik, parent), "pomoc");
        }

        /// <summary>
        /// The name with every character a file name cannot hold replaced by "_".
        /// </summary>
        public static string PlikNazwaValid(string nazwa)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                nazwa = nazwa.Replace(c, '_');
            return nazwa.Replace('\\', '_').Replace('/', '_');
        }

        /// <summary>
        /// Opens the file in the program the desktop has for it.
        /// </summary>
        public static void PlikOtworz(string path)
        {
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                ErrorHandler(ex, "Błąd otwierania pliku", path);
            }
        }

        /// <summary>
        /// Writes the image as a PDF file, one page a frame (multi-page TIFF), each page the size of its frame.
        /// </summary>
        public static void PlikGrafToPdf(string src, string dstPdf)
        {
            using (Image obraz = Image.FromFile(src))
            using (PdfDocument pdf = new PdfDocument())
            {
                FrameDimension wymiar = new FrameDimension(obraz.FrameDimensionsList[0]);
                int strony = obraz.GetFrameCount(wymiar);
                for (int i = 0; i < strony; i++)
                {
                    obraz.SelectActiveFrame(wymiar, i);
                    MemoryStream ms = new MemoryStream();
                    obraz.Save(ms, ImageFormat.Png);
                    ms.Position = 0;
                    XImage ximg = XImage.FromStream(ms);
                    PdfPage strona = pdf.AddPage();
                    strona.Width = XUnit.FromPoint(ximg.PointWidth);
                    strona.Height = XUnit.FromPoint(ximg.PointHeight);
                    using (XGraphics gfx = XGraphics.FromPdfPage(strona))
                        gfx.DrawImage(ximg, 0, 0, ximg.PointWidth, ximg.PointHeight);
                }
                pdf.Save(dstPdf);
            }
        }

        /// <summary>
        /// Opens a new message in the desktop's mail client, with the files attached.
        /// </summary>
        public static void EMailOtworzNowy(string adres, string temat, string tresc, string[] zalaczniki)
        {
            string mailto = "mailto:" + adres + "?subject=" + Uri.EscapeDataString(temat) + "&body=" + Uri.EscapeDataString(tresc);
            foreach (string plik in zalaczniki)
                mailto += "&attachment=" + Uri.EscapeDataString(plik);
            PlikOtworz(mailto);
        }

        /// <summary>
        /// Empties the temporary folder and creates it when missing; files still open stay.
        /// </summary>
        public static void UsunPlikiTmp()
        {
            Directory.CreateDirectory(ParProg.FolderTemp);
            foreach (string plik in Directory.GetFiles(ParProg.FolderTemp))
            {
                try { File.Delete(plik); }
                catch (IOException) { }
                catch (UnauthorizedAccessException) { }
            }
        }

        public static string PodstawNullStr(object v, string zamiennik)
        {
            if (v == null || v == DBNull.Value) return zamiennik;
            return v.ToString();
        }

        /// <summary>
        /// Adds the icon of the file's type to both lists, keyed by its extension.
        /// </summary>
        public static void IkonyDodaj(string plik, ImageList l16, ImageList l32)
        {
            IkonyIndeks(l16, l32, Path.GetExtension(plik).ToLower());
        }

        /// <summary>
        /// Index of the extension's icon in the lists, added first when missing.
        /// </summary>
        public static int IkonyIndeks(ImageList l16, ImageList l32, string ext)
        {
            if (!l16.Images.ContainsKey(ext))
            {
                l16.Images.Add(ext, Ikona(ext, false));
                l32.Images.Add(ext, Ikona(ext, true));
            }
            return l16.Images.IndexOfKey(ext);
        }

        /// <summary>
        /// The shell's icon for the type; where the shell has none (no shell32) the standard one.
        /// </summary>
        private static Icon Ikona(string ext, bool duza)
        {
            try
            {
                Icon ikona = Alnenia.FileIconLoader.GetFileIcon("plik" + ext, duza);
                if (ikona != null) return ikona;
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
            return SystemIcons.WinLogo;
        }

        /// <summary>
        /// Asks the update server (ParProg.SerwerAktualizacji) for its package description:
        /// true, with the package's name and description, when it is newer than this program.
        /// </summary>
        public static bool AktualizacjaJest(bool pokazKomunikaty, out string pakiet, out string tresc)
        {
            pakiet = tresc = "";
            try
            {
                if (ParProg.SerwerAktualizacji.Length == 0) throw new InvalidOperationException("Nie ustawiono adresu serwera aktualizacji (SerwerAktualizacji w pliku konfiguracji programu).");
                string[] opis;
                using (WebClient klient = new Alnenia.WebClientWithTimeout() { Encoding = System.Text.Encoding.UTF8 })
                    opis = klient.DownloadString(ParProg.SerwerAktualizacji.TrimEnd('/') + "/aktualizacja.txt").Split(new[] { '\n' }, 3);
                Version wersja = new Version(opis[0].Split('=')[1].Trim());
                if (wersja <= Assembly.GetExecutingAssembly().GetName().Version)
                {
                    if (pokazKomunikaty) MessageBox.Show("Program jest aktualny.", "Aktualizacja programu", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                pakiet = opis[1].Split('=')[1].Trim();
                tresc = opis.Length > 2 ? opis[2].Trim() : "";
                return true;
            }
            catch (Exception ex)
            {
                if (pokazKomunikaty) ErrorHandler(ex, "Błąd sprawdzania aktualizacji", ParProg.SerwerAktualizacji);
                return false;
            }
        }

        /// <summary>
        /// After the user confirms, downloads the package, unpacks it into the temporary folder
        /// and starts its setup (or shows the folder when it has none).
        /// </summary>
        public static void AktualizacjaWykonaj(string pakiet, string tresc)
        {
            if (MessageBox.Show(tresc + "\n\nPobrać i zainstalować aktualizację " + pakiet + "?", "Aktualizacja programu", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
            try
            {
                string plik = ParProg.FolderTemp + pakiet;
                string folder = ParProg.FolderTemp + "Aktualizacja";
                using (WebClient klient = new Alnenia.WebClientWithTimeout())
                    klient.DownloadFile(ParProg.SerwerAktualizacji.TrimEnd('/') + "/" + pakiet, plik);
                using (ZipFile zip = ZipFile.Read(plik))
                    zip.ExtractAll(folder, ExtractExistingFileAction.OverwriteSilently);
                PlikOtworz(File.Exists(Path.Combine(folder, "setup.exe")) ? Path.Combine(folder, "setup.exe") : folder);
            }
            catch (Exception ex)
            {
                ErrorHandler(ex, "Błąd aktualizacji programu", pakiet);
            }
        }

        /// <summary>
        /// Turns the grid's protected double buffering on or off.
        /// </summary>
        public static void DoubleBuffered(this DataGridView g, bool on)
        {
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g, on, null);
        }
    }
}
