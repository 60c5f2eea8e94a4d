/*
 * Loads the report header and footer through ParBaza.OdczytRaport into two text boxes, and writes
 * each back with FunBaza.ParametrZapiszEx on Zapisz. It then reloads them, so ParBaza holds what
 * the database stores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Database parameters shared by every user of the database: the report header and footer
    /// (db_parametry rows RaportNaglowek and RaportStopka, read by ParBaza.OdczytRaport).
    /// </summary>
    public class dlgParBaza : Form
    {
        private Label labNaglowek;
        private TextBox txtRapNaglowek;
        private Label labStopka;
        private TextBox txtRapStopka;
        private Button butZapisz;
        private Button butAnuluj;

        /// <summary>
        /// par_tryb "parametry" is the only mode mdiMenu opens; the side panel is not used here.
        /// </summary>
        public dlgParBaza(string par_tryb, Panel par_panel)
        {
            InitializeComponent();
            ParBaza.OdczytRaport();
            txtRapNaglowek.Text = ParBaza.RapNaglowek;
            txtRapStopka.Text = ParBaza.RapStopka;
        }

        private void InitializeComponent()
        {
            labNaglowek = new Label { Text = "Nagłówek raportów (np. nazwa i adres firmy)", Location = new Point(12, 12), AutoSize = true };
            txtRapNaglowek = new TextBox { Location = new Point(12, 28), Size = new Size(420, 72), Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, MaxLength = 4000 };
            labStopka = new Label { Text = "Stopka raportów", Location = new Point(12, 110), AutoSize = true };
            txtRapStopka = new TextBox { Location = new Point(12, 126), Size = new Size(420, 72), Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, MaxLength = 4000 };
            butZapisz = new Button { Text = "Zapisz", Location = new Point(276, 210), Size = new Size(75, 23) };
            butZapisz.Click += butZapisz_Click;
            butAnuluj = new Button { Text = "Anuluj", Location = new Point(357, 210), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(444, 244);
            Controls.AddRange(new Control[] { labNaglowek, txtRapNaglowek, labStopka, txtRapStopka, butZapisz, butAnuluj });
            CancelButton = butAnuluj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "dlgParBaza";
            Text = "Parametry bazy danych";
        }

        private void butZapisz_Click(object sender, EventArgs e)
        {
            // The header is written first, so if the footer write fails the header stays saved and
            // the dialog stays open.
            if (!FunBaza.ParametrZapiszEx("RaportNaglowek", txtRapNaglowek.Text, ParBaza.BazaConStr)) return;
            if (!FunBaza.ParametrZapiszEx("RaportStopka", txtRapStopka.Text, ParBaza.BazaConStr)) return;
            // Re-reading makes ParBaza match the database, not just the text boxes.
            ParBaza.OdczytRaport();
            // OK is set only after both writes succeed.
            DialogResult = DialogResult.OK;
        }
    }
}
