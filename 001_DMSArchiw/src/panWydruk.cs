/*
 * Shows a report's print preview and sends it to a printer or to a PDF file, both drawn page by
 * page through RysujStrone. RaportOdczyt fills the template list and the parameter grid, and
 * Odswiez then turns the grid into a command with its values and redraws the preview. A change of
 * template or parameter value calls Odswiez again. Each page runs the command anew and hands its
 * reader to FunRapPrg.RaportDrukuj, which draws the page and says whether another follows. The
 * page count of the last print run, the preview's included, drives the page label and the
 * next-page button.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace DMSArchiw
{
    /// <summary>
    /// The print preview of a report: its templates and parameters, the pages, printing and
    /// the PDF. An MDI child for the Raporty menu; inside the side panel (TopLevel false, Tag
    /// "wydruk") for karARDOK and karWIDOK.
    /// </summary>
    public class panWydruk : Form
    {
        IContainer components;
        private Panel panSzablon;
        private Label lblSzablon;
        private ComboBox cmbSzablon;
        private DataGridView gridParametry;
        private ToolStrip toolWydruk;
        private ToolStripButton butZamknij;
        private ToolStripButton butDrukuj;
        private ToolStripButton butPdf;
        private ToolStripButton butZapamietaj;
        private ToolStripSeparator sepWydruk;
        private ToolStripButton butPoprzednia;
        private ToolStripLabel lblStrona;
        private ToolStripButton butNastepna;
        private PrintPreviewControl podglad;
        private Label lblPodglad;
        private PrintDocument dokument;

        /// <summary>
        /// The side panel the form may sit in; butZamknij_Click compares it with Parent to tell
        /// panel mode from MDI mode.
        /// </summary>
        private Panel akt_panel;
        /// <summary>
        /// Passed back unchanged to the parent's ZamknijPanel.
        /// </summary>
        private string akt_opcja;
        private Form akt_parent;
        private ParametryRaportu akt_par;
        /// <summary>
        /// Key built from karnazwa, raprodzaj and rapnazwa; RaportOdczyt compares it with the new
        /// report's key to decide whether the template list is filled again.
        /// </summary>
        private string akt_rodzaj = "";
        /// <summary>
        /// Command, description and values are set together by Odswiez and reused for every page
        /// until the next refresh.
        /// </summary>
        private string akt_komenda = "";
        private string akt_opis = "";
        private object[] akt_wartosci = new object[0];
        /// <summary>
        /// Number of the page being drawn in the current print run; BeginPrint sets it to 0.
        /// </summary>
        private int akt_strona;
        /// <summary>
        /// Page count of the last finished run; it stays 0 until a run ends, so the next-page
        /// button does nothing before that.
        /// </summary>
        private int strony;
        /// <summary>
        /// True while RaportOdczyt refills the grid, so that CellValueChanged does not redraw once
        /// per cell; one Odswiez follows at the end.
        /// </summary>
        private bool blok_odswiez;

        // A report that never ends (a page that takes nothing) stops here.
        private const int LimitStron = 500;

        /// <summary>
        /// par_opcja is where the preview was opened from: "raport", "kartoteka" or "dokument";
        /// the loading panel par_wczytaj is not needed here.
        /// </summary>
        public panWydruk(Panel par_wczytaj, Panel par_panel, string par_opcja, Form par_parent, ParametryRaportu par_rap)
        {
            akt_panel = par_panel;
            akt_opcja = par_opcja;
            akt_parent = par_parent;
            InitializeComponent();

            // Without a printer neither the preview nor printing can run (both need the
            // printer's page); the PDF can.
            if (dokument.PrinterSettings.IsValid)
                podglad.Document = dokument;
            else
            {
                podglad.Visible = false;
                lblPodglad.Visible = true;
                butDrukuj.Enabled = false;
            }
            // Passing true fills the template list for the first report.
            RaportOdczyt(par_rap, true);
        }

        protected override void Dispose(bool disposing)
        { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }


        private void InitializeComponent()
        {
            this.components = new Container();
            this.panSzablon = new Panel();
            this.lblSzablon = new Label();
            this.cmbSzablon = new ComboBox();
            this.gridParametry = new DataGridView();
            this.toolWydruk = new ToolStrip();
            this.butZamknij = new ToolStripButton();
            this.butDrukuj = new ToolStripButton();
            this.butPdf = new ToolStripButton();
            this.butZapamietaj = new ToolStripButton();
            this.sepWydruk = new ToolStripSeparator();
            this.butPoprzednia = new ToolStripButton();
            this.lblStrona = new ToolStripLabel();
            this.butNastepna = new ToolStripButton();
            this.podglad = new PrintPreviewControl();
            this.lblPodglad = new Label();
            this.dokument = new PrintDocument();

            ((ISupportInitialize)(this.gridParametry)).BeginInit();
            this.panSzablon.SuspendLayout();
            this.toolWydruk.SuspendLayout();
            this.SuspendLayout();

            this.lblSzablon.Dock = DockStyle.Left;
            this.lblSzablon.Name = "lblSzablon";
            this.lblSzablon.Size = new Size(56, 24);
            this.lblSzablon.Text = "Szablon:";
            this.lblSzablon.TextAlign = ContentAlignment.MiddleLeft;
            this.cmbSzablon.Dock = DockStyle.Fill;
            this.cmbSzablon.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSzablon.Name = "cmbSzablon";
            this.cmbSzablon.TabIndex = 1;
            this.cmbSzablon.SelectedIndexChanged += new EventHandler(this.cmbSzablon_SelectedIndexChanged);
            this.panSzablon.Controls.Add(this.cmbSzablon);
            this.panSzablon.Controls.Add(this.lblSzablon);
            this.panSzablon.Dock = DockStyle.Top;
            this.panSzablon.Name = "panSzablon";
            this.panSzablon.Padding = new Padding(3, 2, 3, 1);
            this.panSzablon.Size = new Size(474, 27);

            this.gridParametry.AllowUserToAddRows = false;
            this.gridParametry.AllowUserToDeleteRows = false;
            this.gridParametry.AllowUserToResizeRows = false;
            this.gridParametry.BackgroundColor = SystemColors.Window;
            this.gridParametry.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridParametry.Dock = DockStyle.Top;
            this.gridParametry.EditMode = DataGridViewEditMode.EditOnEnter;
            this.gridParametry.MultiSelect = false;
            this.gridParametry.Name = "gridParametry";
            this.gridParametry.RowHeadersVisible = false;
            this.gridParametry.Size = new Size(474, 80);
            this.gridParametry.TabIndex = 2;
            this.gridParametry.CurrentCellDirtyStateChanged += new EventHandler(this.gridParametry_CurrentCellDirtyStateChanged);
            this.gridParametry.CellValueChanged += new DataGridViewCellEventHandler(this.gridParametry_CellValueChanged);

            // One toolbar on top: Mono does not draw the vertical text of a side toolbar.
            this.toolWydruk.GripStyle = ToolStripGripStyle.Hidden;
            this.toolWydruk.Items.AddRange(new ToolStripItem[] { this.butZamknij, this.butDrukuj, this.butPdf, this.butZapamietaj, this.sepWydruk,
                this.butPoprzednia, this.lblStrona, this.butNastepna });
            this.toolWydruk.Name = "toolWydruk";
            this.toolWydruk.Padding = new Padding(2, 1, 1, 1);
            this.toolWydruk.TabIndex = 0;
            this.butZamknij.Image = DMSArchiw.Properties.Resources.zamknij;
            this.butZamknij.ImageTransparentColor = Color.Magenta;
            this.butZamknij.Name = "butZamknij";
            this.butZamknij.Text = "Zamknij";
            this.butZamknij.Click += new EventHandler(this.butZamknij_Click);
            this.butDrukuj.Image = DMSArchiw.Properties.Resources.drukuj;
            this.butDrukuj.ImageTransparentColor = Color.Magenta;
            this.butDrukuj.Name = "butDrukuj";
            this.butDrukuj.Text = "&Drukuj";
            this.butDrukuj.Click += new EventHandler(this.butDrukuj_Click);
            this.butPdf.Image = DMSArchiw.Properties.Resources.pdf;
            this.butPdf.ImageTransparentColor = Color.Magenta;
            this.butPdf.Name = "butPdf";
            this.butPdf.Text = "&PDF";
            this.butPdf.Click += new EventHandler(this.butPdf_Click);
            this.butZapamietaj.Image = DMSArchiw.Properties.Resources.zapisz_wyglad;
            this.butZapamietaj.ImageTransparentColor = Color.Magenta;
            this.butZapamietaj.Name = "butZapamietaj";
            this.butZapamietaj.Text = "Zapamiętaj";
            this.butZapamietaj.ToolTipText = "Zapamiętaj szablon raportu";
            this.butZapamietaj.Click += new EventHandler(this.butZapamietaj_Click);
            this.sepWydruk.Name = "sepWydruk";
            this.butPoprzednia.Image = DMSArchiw.Properties.Resources.wstecz;
            this.butPoprzednia.ImageTransparentColor = Color.Magenta;
            this.butPoprzednia.Name = "butPoprzednia";
            this.butPoprzednia.ToolTipText = "Poprzednia strona";
            this.butPoprzednia.Click += new EventHandler(this.butPoprzednia_Click);
            this.lblStrona.Name = "lblStrona";
            this.lblStrona.Text = "Strona";
            this.butNastepna.Image = DMSArchiw.Properties.Resources.dalej;
            this.butNastepna.ImageTransparentColor = Color.Magenta;
            this.butNastepna.Name = "butNastepna";
            this.butNastepna.ToolTipText = "Następna strona";
            this.butNastepna.Click += new EventHandler(this.butNastepna_Click);

            this.podglad.AutoZoom = true;
            this.podglad.Dock = DockStyle.Fill;
            this.podglad.Name = "podglad";
            this.podglad.TabIndex = 4;
            this.lblPodglad.Dock = DockStyle.Fill;
            this.lblPodglad.Name = "lblPodglad";
            this.lblPodglad.Padding = new Padding(10);
            this.lblPodglad.Text = "Brak drukarki w systemie: podgląd i wydruk są niedostępne. Raport można zapisać do pliku PDF.";
            this.lblPodglad.TextAlign = ContentAlignment.MiddleCenter;
            this.lblPodglad.Visible = false;

            this.dokument.BeginPrint += new PrintEventHandler(this.dokument_BeginPrint);
            this.dokument.PrintPage += new PrintPageEventHandler(this.dokument_PrintPage);
            this.dokument.EndPrint += new PrintEventHandler(this.dokument_EndPrint);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(500, 503);
            // The last control added is docked first.
            this.Controls.Add(this.podglad);
            this.Controls.Add(this.lblPodglad);
            this.Controls.Add(this.gridParametry);
            this.Controls.Add(this.panSzablon);
            this.Controls.Add(this.toolWydruk);
            this.Name = "panWydruk";
            this.Tag = "wydruk";
            this.Text = "Podgląd wydruku";
            this.Load += new EventHandler(this.panWydruk_Load);

            ((ISupportInitialize)(this.gridParametry)).EndInit();
            this.panSzablon.ResumeLayout(false);
            this.toolWydruk.ResumeLayout(false);
            this.toolWydruk.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        /// <summary>
        /// raprodzaj of the report shown.
        /// </summary>
        public string RapRodzaj
        {
            get { return akt_par.raprodzaj; }
        }

        /// <summary>
        /// Shows the report. par_b true (a report chosen anew) sets its templates again; false
        /// (the same report, new data) keeps the chosen template unless the report changed.
        /// Parameters the user set are kept while the report's kind stays the same.
        /// </summary>
        public void RaportOdczyt(ParametryRaportu par, bool par_b)
        {
            string rodzaj = par.karnazwa + par.raprodzaj + par.rapnazwa;
            akt_par = par;
            this.Text = "Podgląd wydruku - " + par.raptytul;

            blok_odswiez = true;
            // Example: the same report shown again with par_b false keeps the current selection; a
            // report with another karnazwa, raprodzaj or rapnazwa gets its templates set again.
            if (par_b || rodzaj != akt_rodzaj)
                FunRapPrg.SzablonyUstaw(cmbSzablon, par.karnazwa, par.rapnazwa, par.raprodzaj);
            akt_rodzaj = rodzaj;
            FunRapPrg.ParametryUstaw(par, gridParametry);
            // The grid shows at most 6 parameters at a time and none when there are none.
            gridParametry.Visible = gridParametry.Rows.Count > 0;
            if (gridParametry.Rows.Count > 0)
                gridParametry.Height = gridParametry.ColumnHeadersHeight + Math.Min(gridParametry.Rows.Count, 6) * gridParametry.RowTemplate.Height + 3;
            if (gridParametry.Columns["par_opis"] != null)
                gridParametry.Columns["par_opis"].Width = 180;
            blok_odswiez = false;

            Odswiez();
        }

        /// <summary>
        /// Builds the command from the parameters and draws the preview again from page 1.
        /// </summary>
        private void Odswiez()
        {
            // The description comes out through akt_opis and is printed with every page.
            akt_komenda = FunRapPrg.KomendaWarunek(gridParametry, akt_par.karnazwa, akt_par.karkomenda, akt_par.rej_docs, out akt_opis);
            // A snapshot as an array, so pages drawn later use the values of this refresh.
            akt_wartosci = FunRapSys.WarunekParametry.ToArray();
            // Goes back to page 1.
            podglad.StartPage = 0;
            // Without a printer the preview has no document, and nothing is redrawn; otherwise the
            // control renders all pages again, which raises BeginPrint, PrintPage and EndPrint.
            if (podglad.Document != null)
                podglad.InvalidatePreview();
        }

        /// <summary>
        /// Value of the selected template, or "" when nothing is selected.
        /// </summary>
        private string Szablon()
        {
            CmbItmStr itm = cmbSzablon.SelectedItem as CmbItmStr;
            return (itm != null ? itm.Value : "");
        }

        /// <summary>
        /// One page, from a reader of the report's command run for this page (the report reads
        /// its records again on every page). True when another page follows.
        /// </summary>
        private bool RysujStrone(PrintPageEventArgs e, XGraphics gfx, int par_strona)
        {
            OleDbDataReader rd = FunBaza.ExecuteReader(akt_komenda, akt_wartosci);
            // A failed query ends the report at this page.
            if (rd == null)
                return (false);
            try
            {
                return (FunRapPrg.RaportDrukuj(Szablon(), par_strona, gridParametry, e, gfx, akt_par, rd, akt_opis));
            }
            finally
            {
                // The reader is closed even when drawing throws.
                rd.Close();
            }
        }

        /// <summary>
        /// Writes the report as an A4 PDF with 1 inch margins.
        /// </summary>
        private void ZapiszPdf(string plik)
        {
            // Units are hundredths of an inch: 827 x 1169 is 8.27 x 11.69 inches (A4). The margins
            // start at 100 (1 inch), and 627 = 827 - 2 * 100.
            Rectangle strona = new Rectangle(0, 0, 827, 1169);
            Rectangle marginesy = new Rectangle(100, 100, 627, 969);
            PdfDocument pdf = new PdfDocument();
            pdf.Info.Title = akt_par.raptytul;

            // Resets the report state before page 1, as BeginPrint does for printing.
            FunRapPrg.RaportReset(null);
            bool dalej = true;
            // Each pass adds a page and then draws it, so the page that reports no successor is
            // still drawn. The loop ends there or after 500 pages.
            for (int nr = 1; dalej && nr <= LimitStron; nr++)
            {
                PdfPage pdfstrona = pdf.AddPage();
                pdfstrona.Width = XUnit.FromInch(strona.Width / 100.0);
                pdfstrona.Height = XUnit.FromInch(strona.Height / 100.0);
                using (XGraphics gfx = XGraphics.FromPdfPage(pdfstrona))
                    dalej = RysujStrone(new PrintPageEventArgs(null, marginesy, strona, null), gfx, nr);
            }
            pdf.Save(plik);
        }

        private void UstawStrone()
        {
            // For example "Strona 3 z 7".
            lblStrona.Text = "Strona " + (podglad.StartPage + 1).ToString() + " z " + strony.ToString();
        }


        private void panWydruk_Load(object sender, EventArgs e)
        {
            SystemFunctions.ToolboxSetStyle(toolWydruk);
            // As an MDI child it fills the main window, as karWIDOK does.
            if (this.MdiParent != null)
            {
                // For an MDI child, Parent is the MDI client area.
                this.Width = this.Parent.Width;
                this.Height = this.Parent.Height;
                this.WindowState = FormWindowState.Maximized;
            }
        }

        private void dokument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Runs before every run, whether preview or printer, so each one starts at page 1 with
            // fresh report state.
            FunRapPrg.RaportReset(null);
            akt_strona = 0;
        }

        private void dokument_PrintPage(object sender, PrintPageEventArgs e)
        {
            akt_strona++;
            // At page 500 the run ends even if the report has more.
            e.HasMorePages = RysujStrone(e, null, akt_strona) && akt_strona < LimitStron;
        }

        private void dokument_EndPrint(object sender, PrintEventArgs e)
        {
            // Also runs after the preview renders, so the label shows the page count of the
            // preview.
            strony = akt_strona;
            UstawStrone();
        }

        private void cmbSzablon_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SzablonyUstaw marks the list "ok" once it is filled.
            if (cmbSzablon.Tag != null && cmbSzablon.Tag.ToString() == "ok")
                Odswiez();
        }

        private void gridParametry_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A choice from a list counts at once, not when the cell is left.
            if (gridParametry.IsCurrentCellDirty && gridParametry.CurrentCell is DataGridViewComboBoxCell)
                gridParametry.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void gridParametry_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only value changes in data rows redraw. The header row has index -1, and the other
            // columns are ignored.
            if (!blok_odswiez && e.RowIndex >= 0 && gridParametry.Columns[e.ColumnIndex].Name == "par_wartosc")
                Odswiez();
        }

        private void butPoprzednia_Click(object sender, EventArgs e)
        {
            // Stays on page 1 at the start.
            if (podglad.StartPage > 0)
                podglad.StartPage = podglad.StartPage - 1;
            UstawStrone();
        }

        private void butNastepna_Click(object sender, EventArgs e)
        {
            // Stays on the last counted page; with strony 0 it does not move.
            if (podglad.StartPage < strony - 1)
                podglad.StartPage = podglad.StartPage + 1;
            UstawStrone();
        }

        private void butDrukuj_Click(object sender, EventArgs e)
        {
            try
            {
                using (PrintDialog dlg = new PrintDialog())
                {
                    dlg.Document = dokument;
                    dlg.UseEXDialog = true;
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        // The preview leaves its own controller on the document.
                        dokument.PrintController = new StandardPrintController();
                        dokument.Print();
                    }
                }
            }
            catch (Exception ex)
            {
                // A printing error is reported with the report's name instead of being thrown.
                SystemFunctions.ErrorHandler(ex, "Błąd wydruku raportu", akt_par.rapnazwa);
            }
        }

        /// <summary>
        /// Writes the PDF to the temporary folder and opens it in the desktop's viewer.
        /// </summary>
        private void butPdf_Click(object sender, EventArgs e)
        {
            // The title names the file, or rapnazwa when the title is empty. The timestamp gives
            // every click its own file.
            string nazwa = string.IsNullOrEmpty(akt_par.raptytul) ? akt_par.rapnazwa : akt_par.raptytul;
            string plik = ParProg.FolderTemp + SystemFunctions.PlikNazwaValid(nazwa) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".pdf";
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The folder is created if missing; an existing one is left as it is.
                Directory.CreateDirectory(ParProg.FolderTemp);
                ZapiszPdf(plik);
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu raportu do pliku PDF", plik);
                return;
            }
            // Reached only after a successful save, because the catch returns.
            SystemFunctions.PlikOtworz(plik);
        }

        /// <summary>
        /// Keeps the chosen template for the report (registry Raport\rapnazwa), which
        /// SzablonyUstaw then selects.
        /// </summary>
        private void butZapamietaj_Click(object sender, EventArgs e)
        {
            string klucz = @"Raport\" + akt_par.rapnazwa;
            DialogResult wybor = MessageBox.Show(this, "Zapamiętany zostanie wybrany szablon raportu." +
                "\n[Tak] - zapamiętać szablon" +
                "\n[Nie] - przywrócić szablon standardowy" +
                "\n[Anuluj] - rezygnacja z operacji", "Szablon raportu", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes stores the flag and the selected template. No clears the flag and leaves any
            // stored template name in place. Cancel writes nothing.
            if (wybor == DialogResult.Yes)
            {
                FunReg.ProgSubKeySave(klucz, "Ustaw", "1");
                FunReg.ProgSubKeySave(klucz, "Szablon", Szablon());
            }
            else if (wybor == DialogResult.No)
            {
                FunReg.ProgSubKeySave(klucz, "Ustaw", "0");
            }
        }

        /// <summary>
        /// In the side panel: hides the panel, closes and tells the register or view window,
        /// which puts back its toolbars or document. As an MDI child it just closes.
        /// </summary>
        private void butZamknij_Click(object sender, EventArgs e)
        {
            // Any parent other than the side panel means MDI mode.
            if (this.Parent != akt_panel)
            {
                this.Close();
                return;
            }
            // The panel is hidden and its Tag cleared before the parent is told, which then
            // restores its own toolbars or document.
            akt_panel.Visible = false;
            akt_panel.Tag = "";
            this.Close();
            this.Dispose();
            // The parent is either a karARDOK or a karWIDOK window, and only the matching cast
            // calls ZamknijPanel.
            karARDOK ardok = akt_parent as karARDOK;
            if (ardok != null)
                ardok.ZamknijPanel("wydruk", akt_opcja);
            karWIDOK widok = akt_parent as karWIDOK;
            if (widok != null)
                widok.ZamknijPanel("wydruk", akt_opcja);
        }
    }
}
