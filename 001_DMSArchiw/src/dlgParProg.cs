/*
 * Odczyt copies the current ParProg values into the controls. butZapisz writes them back to
 * ParProg and to the registry through FunReg.ProgSubKeySave, storing flags as "1" or "0". The tree
 * options are bound by reflection, so each OpcjeMenu name must be a public static bool field of
 * ParProg. If it is not, GetField returns null and both methods throw. Anuluj closes with Cancel
 * and changes nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Program parameters: the document window (tab 0) and the look of the menu tree (tab 1).
    /// Kept in the registry where ParProg.OdczytUser reads them, and applied to ParProg at once.
    /// </summary>
    public class dlgParProg : Form
    {
        // The tree options: ParProg field, registry value (both the same name) and the text shown.
        private static readonly string[,] OpcjeMenu = {
            { "TreeMenuWyodrebnij", "Pokazuj mnie (ja) osobno na początku listy użytkowników" },
            { "TreeMenuMojeOpcje", "Pokazuj moje archiwa: wprowadzone, mam dostęp, udostępniam" },
            { "TreeMenuMojeLiczba", "Pokazuj liczbę moich archiwów" },
            { "TreeMenuMojeStatusyLiczba", "Pokazuj liczbę archiwów w moich statusach" },
            { "TreeMenuInniOpcje", "Pokazuj archiwa innych użytkowników" },
            { "TreeMenuInniLiczba", "Pokazuj liczbę archiwów innych użytkowników" },
            { "TreeMenuInniStatusyLiczba", "Pokazuj liczbę archiwów w statusach innych użytkowników" },
            { "TreeMenuGrupyOpcje", "Pokazuj archiwa grup użytkowników" },
            { "TreeMenuGrupyLiczba", "Pokazuj liczbę archiwów grup użytkowników" },
            { "TreeMenuDokPokaz", "Pokazuj jednostki archiwalne w rejestrach" } };

        private TabControl tabParametry;
        private TabPage tabProgram;
        private TabPage tabMenu;
        private CheckBox cbDokOknoUstaw;
        private Label labDokListaWidok;
        private ComboBox cmbDokListaWidok;
        private CheckBox cbDokOknoPanelSkanera;
        /// <summary>
        /// One checkbox per OpcjeMenu row, at the same index.
        /// </summary>
        private CheckBox[] cbMenu;
        private Button butZapisz;
        private Button butAnuluj;

        public dlgParProg(int par_karta)
        {
            InitializeComponent();
            Odczyt();
            tabParametry.SelectedIndex = par_karta;
        }

        private void InitializeComponent()
        {
            cbDokOknoUstaw = new CheckBox { Text = "Stosuj zapamiętany wygląd okna dokumentu", Location = new Point(12, 16), AutoSize = true };
            cbDokOknoUstaw.CheckedChanged += cbDokOknoUstaw_CheckedChanged;
            labDokListaWidok = new Label { Text = "Widok listy plików", Location = new Point(30, 44), AutoSize = true };
            cmbDokListaWidok = new ComboBox { Location = new Point(30, 60), Size = new Size(180, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cmbDokListaWidok.Items.AddRange(new object[] { new CmbItmStr(View.Details.ToString(), "Szczegóły"), new CmbItmStr(View.List.ToString(), "Lista"),
                new CmbItmStr(View.SmallIcon.ToString(), "Małe ikony"), new CmbItmStr(View.LargeIcon.ToString(), "Duże ikony"), new CmbItmStr(View.Tile.ToString(), "Kafelki") });
            cbDokOknoPanelSkanera = new CheckBox { Text = "Pokazuj panel skanera", Location = new Point(30, 92), AutoSize = true };
            tabProgram = new TabPage { Text = "Okno dokumentu", Padding = new Padding(3) };
            tabProgram.Controls.AddRange(new Control[] { cbDokOknoUstaw, labDokListaWidok, cmbDokListaWidok, cbDokOknoPanelSkanera });

            tabMenu = new TabPage { Text = "Wygląd menu", Padding = new Padding(3) };
            cbMenu = new CheckBox[OpcjeMenu.GetLength(0)];
            for (int i = 0; i < cbMenu.Length; i++)
            {
                cbMenu[i] = new CheckBox { Name = "cb" + OpcjeMenu[i, 0], Text = OpcjeMenu[i, 1], Location = new Point(12, 12 + 24 * i), AutoSize = true };
                tabMenu.Controls.Add(cbMenu[i]);
            }

            tabParametry = new TabControl { Location = new Point(12, 12), Size = new Size(420, 290) };
            tabParametry.TabPages.AddRange(new[] { tabProgram, tabMenu });

            butZapisz = new Button { Text = "Zapisz", Location = new Point(276, 310), Size = new Size(75, 23) };
            butZapisz.Click += butZapisz_Click;
            butAnuluj = new Button { Text = "Anuluj", Location = new Point(357, 310), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(444, 344);
            Controls.AddRange(new Control[] { tabParametry, butZapisz, butAnuluj });
            AcceptButton = butZapisz;
            CancelButton = butAnuluj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "dlgParProg";
            Text = "Parametry programu";
        }

        private void Odczyt()
        {
            cbDokOknoUstaw.Checked = ParProg.DokOknoUstaw;
            // Index 0 (Details) remains selected when the stored view matches no entry.
            cmbDokListaWidok.SelectedIndex = 0;
            for (int i = 0; i < cmbDokListaWidok.Items.Count; i++)
                if (((CmbItmStr)cmbDokListaWidok.Items[i]).Value == ParProg.DokListaWidok.ToString()) cmbDokListaWidok.SelectedIndex = i;
            cbDokOknoPanelSkanera.Checked = ParProg.DokOknoPanelSkanera;
            // Setting Checked raises CheckedChanged only when the value changes, so a false value
            // would leave the controls as they are without this direct call.
            cbDokOknoUstaw_CheckedChanged(cbDokOknoUstaw, EventArgs.Empty);
            for (int i = 0; i < cbMenu.Length; i++)
                cbMenu[i].Checked = (bool)typeof(ParProg).GetField(OpcjeMenu[i, 0]).GetValue(null);
        }

        /// <summary>
        /// The list view and scanner panel are read at start only while the window look is kept.
        /// </summary>
        private void cbDokOknoUstaw_CheckedChanged(object sender, EventArgs e)
        {
            cmbDokListaWidok.Enabled = cbDokOknoUstaw.Checked;
            cbDokOknoPanelSkanera.Enabled = cbDokOknoUstaw.Checked;
        }

        private void butZapisz_Click(object sender, EventArgs e)
        {
            // Document window: the Dokument subkey karARDOK keeps its own look in; "not kept" also
            // drops the kept widths, as karARDOK does.
            ParProg.DokOknoUstaw = cbDokOknoUstaw.Checked;
            // The "Ustaw" flag is always saved.
            FunReg.ProgSubKeySave("Dokument", "Ustaw", ParProg.DokOknoUstaw ? "1" : "0");
            if (ParProg.DokOknoUstaw)
            {
                // The stored enum name is parsed back to a View.
                ParProg.DokListaWidok = (View)Enum.Parse(typeof(View), ((CmbItmStr)cmbDokListaWidok.SelectedItem).Value);
                ParProg.DokOknoPanelSkanera = cbDokOknoPanelSkanera.Checked;
                FunReg.ProgSubKeySave("Dokument", "Lista plików", ParProg.DokListaWidok.ToString());
                FunReg.ProgSubKeySave("Dokument", "Panel skanera", ParProg.DokOknoPanelSkanera ? "1" : "0");
            }
            else
            {
                // When the look is not kept, "Lista plików" and "Panel skanera" are not written,
                // so the registry keeps their earlier values.
                ParProg.DokOknoSzerokosc = 0;
                ParProg.DokOknoSzerKolPola = 0;
            }

            // Tree: per user, under ParProg.UserKlucz.
            for (int i = 0; i < cbMenu.Length; i++)
            {
                // The field is static, so SetValue gets a null target.
                typeof(ParProg).GetField(OpcjeMenu[i, 0]).SetValue(null, cbMenu[i].Checked);
                FunReg.ProgSubKeySave(ParProg.UserKlucz, OpcjeMenu[i, 0], cbMenu[i].Checked ? "1" : "0");
            }
            // This runs after every option is written to both ParProg and the registry.
            DialogResult = DialogResult.OK;
        }
    }
}
