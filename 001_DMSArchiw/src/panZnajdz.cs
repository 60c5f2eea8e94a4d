/*
 * Searches a DataGridView handed in by the calling form for the next or previous row whose visible
 * cell text contains the typed text, and shows the row number or a not-found message. The
 * constructor stores the side panel, parent form, option and grid, then fills the column list from
 * the grid's visible columns. Enter and the two buttons all call Szukaj, which reads the text and
 * chosen column at call time. Closing hides the panel and hands back to the parent's ZamknijPanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// The search panel of the side panel (SystemFunctions.ZasobnikZnajdzOtworz): finds the next
    /// or previous row of a list whose text holds the searched text, in one column or in all
    /// visible ones. Closing it hands the side panel back to the list's form (ZamknijPanel).
    /// </summary>
    public class panZnajdz : Form
    {
        IContainer components = null;
        private ToolStrip toolZnajdz2;
        private ToolStripButton butZnajdzZamknij;
        private Label labSzukaj;
        private TextBox txtSzukaj;
        private Label labKolumna;
        private ComboBox cmbKolumna;
        private Button butNastepny;
        private Button butPoprzedni;
        private Label labWynik;
        private Panel akt_zasobnik;
        private Form akt_parent;
        private string akt_opcja;
        private DataGridView akt_grid;

        public panZnajdz(Panel par_zasobnik, Form par_parent, string par_opcja, DataGridView par_grid)
        {
            akt_zasobnik = par_zasobnik;
            akt_parent = par_parent;
            akt_opcja = par_opcja;
            akt_grid = par_grid;
            InitializeComponent();
            // The empty Value is the "all columns" entry, which Szukaj recognises by its zero
            // length.
            cmbKolumna.Items.Add(new CmbItmStr("", "(wszystkie kolumny)"));
            foreach (DataGridViewColumn kol in akt_grid.Columns)
            {
                if (kol.Visible)
                    cmbKolumna.Items.Add(new CmbItmStr(kol.Name, kol.HeaderText));
            }
            cmbKolumna.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }

        private void InitializeComponent()
        {
            this.toolZnajdz2 = new ToolStrip();
            this.butZnajdzZamknij = new ToolStripButton();
            this.labSzukaj = new Label();
            this.txtSzukaj = new TextBox();
            this.labKolumna = new Label();
            this.cmbKolumna = new ComboBox();
            this.butNastepny = new Button();
            this.butPoprzedni = new Button();
            this.labWynik = new Label();
            this.toolZnajdz2.SuspendLayout();
            this.SuspendLayout();

            this.toolZnajdz2.AutoSize = false;
            this.toolZnajdz2.Dock = DockStyle.Right;
            this.toolZnajdz2.GripStyle = ToolStripGripStyle.Hidden;
            this.toolZnajdz2.Items.AddRange(new ToolStripItem[] { this.butZnajdzZamknij });
            this.toolZnajdz2.Location = new Point(214, 0);
            this.toolZnajdz2.Name = "toolZnajdz2";
            this.toolZnajdz2.Padding = new Padding(1, 0, 0, 0);
            this.toolZnajdz2.ShowItemToolTips = false;
            this.toolZnajdz2.Size = new Size(26, 400);
            this.toolZnajdz2.TabIndex = 7;
            this.toolZnajdz2.Text = "toolZnajdz";

            this.butZnajdzZamknij.Image = DMSArchiw.Properties.Resources.zamknij;
            this.butZnajdzZamknij.ImageTransparentColor = Color.Magenta;
            this.butZnajdzZamknij.Name = "butZnajdzZamknij";
            this.butZnajdzZamknij.Size = new Size(24, 63);
            this.butZnajdzZamknij.Text = "Zamknij";
            this.butZnajdzZamknij.TextDirection = ToolStripTextDirection.Vertical90;
            this.butZnajdzZamknij.TextImageRelation = TextImageRelation.ImageAboveText;
            this.butZnajdzZamknij.Click += new EventHandler(this.butZnajdzZamknij_Click);

            this.labSzukaj.AutoSize = true;
            this.labSzukaj.Location = new Point(6, 10);
            this.labSzukaj.Name = "labSzukaj";
            this.labSzukaj.Text = "Szukaj:";

            this.txtSzukaj.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtSzukaj.Location = new Point(6, 28);
            this.txtSzukaj.Name = "txtSzukaj";
            this.txtSzukaj.Size = new Size(200, 20);
            this.txtSzukaj.TabIndex = 0;
            this.txtSzukaj.KeyDown += new KeyEventHandler(this.txtSzukaj_KeyDown);

            this.labKolumna.AutoSize = true;
            this.labKolumna.Location = new Point(6, 56);
            this.labKolumna.Name = "labKolumna";
            this.labKolumna.Text = "W kolumnie:";

            this.cmbKolumna.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbKolumna.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKolumna.Location = new Point(6, 74);
            this.cmbKolumna.Name = "cmbKolumna";
            this.cmbKolumna.Size = new Size(200, 21);
            this.cmbKolumna.TabIndex = 1;

            this.butNastepny.Location = new Point(6, 104);
            this.butNastepny.Name = "butNastepny";
            this.butNastepny.Size = new Size(98, 25);
            this.butNastepny.TabIndex = 2;
            this.butNastepny.Text = "Następny";
            this.butNastepny.Click += new EventHandler(this.butNastepny_Click);

            this.butPoprzedni.Location = new Point(108, 104);
            this.butPoprzedni.Name = "butPoprzedni";
            this.butPoprzedni.Size = new Size(98, 25);
            this.butPoprzedni.TabIndex = 3;
            this.butPoprzedni.Text = "Poprzedni";
            this.butPoprzedni.Click += new EventHandler(this.butPoprzedni_Click);

            this.labWynik.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labWynik.Location = new Point(6, 136);
            this.labWynik.Name = "labWynik";
            this.labWynik.Size = new Size(200, 40);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(240, 400);
            this.Controls.Add(this.labSzukaj);
            this.Controls.Add(this.txtSzukaj);
            this.Controls.Add(this.labKolumna);
            this.Controls.Add(this.cmbKolumna);
            this.Controls.Add(this.butNastepny);
            this.Controls.Add(this.butPoprzedni);
            this.Controls.Add(this.labWynik);
            this.Controls.Add(this.toolZnajdz2);
            this.Name = "panZnajdz";
            this.Tag = "znajdz";
            this.Text = "Znajdź";
            this.Load += new EventHandler(this.panZnajdz_Load);
            this.toolZnajdz2.ResumeLayout(false);
            this.toolZnajdz2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void panZnajdz_Load(object sender, EventArgs e)
        {
            // Styles the close toolbar once the form exists, and puts the cursor in the search
            // box.
            SystemFunctions.ToolboxSetStyle(toolZnajdz2);
            txtSzukaj.Focus();
        }

        private void txtSzukaj_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Szukaj(1);
                // Keeps the Enter keystroke from reaching the TextBox after the search has run.
                e.SuppressKeyPress = true;
            }
        }

        private void butNastepny_Click(object sender, EventArgs e)
        {
            Szukaj(1);
        }

        private void butPoprzedni_Click(object sender, EventArgs e)
        {
            Szukaj(-1);
        }

        /// <summary>
        /// Goes from the current row in the direction given (1 down, -1 up), round the end of the
        /// list, to the first row holding the text (case is ignored) and makes it the current one.
        /// </summary>
        private void Szukaj(int kierunek)
        {
            string tekst = txtSzukaj.Text.Trim();
            if (tekst.Length == 0)
                return;
            string kolumna = ((CmbItmStr)cmbKolumna.SelectedItem).Value;
            int ile = akt_grid.Rows.Count;
            // With no current row, start is -1, so a forward search begins at row 0.
            int start = (akt_grid.CurrentRow != null) ? akt_grid.CurrentRow.Index : -1;
            // Runs k up to ile, so in the usual case every row is visited once and the current row
            // comes last; an empty grid skips the loop and reports not found.
            for (int k = 1; k <= ile; k++)
            {
                // Wraps both ways; with 5 rows, start 0 and direction -1, k=1 gives ((-1 % 5) + 5)
                // % 5 = 4, the last row.
                int i = ((start + kierunek * k) % ile + ile) % ile;
                foreach (DataGridViewCell kom in akt_grid.Rows[i].Cells)
                {
                    if (!kom.OwningColumn.Visible || (kolumna.Length > 0 && kom.OwningColumn.Name != kolumna))
                        continue;
                    // Compares the displayed text rather than the stored value; a null
                    // FormattedValue becomes "" and never matches.
                    if (Convert.ToString(kom.FormattedValue).IndexOf(tekst, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    {
                        akt_grid.ClearSelection();
                        // Moving CurrentCell also moves CurrentRow, so the next search continues
                        // from this hit.
                        akt_grid.CurrentCell = kom;
                        akt_grid.Rows[i].Selected = true;
                        labWynik.Text = "Wiersz " + (i + 1).ToString() + " z " + ile.ToString();
                        return;
                    }
                }
            }
            labWynik.Text = "Nie znaleziono: " + tekst;
        }

        private void butZnajdzZamknij_Click(object sender, EventArgs e)
        {
            // Hides the shared panel and empties its Tag before closing; a parent whose Name is
            // neither form gets no ZamknijPanel call.
            akt_zasobnik.Visible = false;
            akt_zasobnik.Tag = "";
            Close();
            if (akt_parent.Name == "karARDOK")
                ((karARDOK)akt_parent).ZamknijPanel("znajdz", akt_opcja);
            else if (akt_parent.Name == "karWIDOK")
                ((karWIDOK)akt_parent).ZamknijPanel("znajdz", akt_opcja);
        }
    }
}
