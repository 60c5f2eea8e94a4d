/*
 * The dialog fills its pickers from the view's visible columns and fixed operator and connector
 * lists. It then loads the conditions of the filter it was given. Each list item holds its
 * definition line as Value and readable text for display. Komenda turns the list into an SQL
 * fragment and Definicja turns it into stored text. Zastosuj and Zapisz write both into the shared
 * ParametryFiltra object and call Przekaz, so the owner sees that same object changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Modeless dialog that builds a filter on a view's columns. It hands the filter back to the
    /// view through KartotekaOdswiezFiltr, as "#tymczasowy" or saved in db_filtry under a name.
    /// Its definition keeps one condition a line: connector, column name, operator and value,
    /// separated by tabs.
    /// </summary>
    public class dlgFiltr : Form
    {
        private Label labKolumna;
        private ComboBox cmbkolumna;
        private Label labZnak;
        private ComboBox cmbznak;
        private Label labWartosc;
        private TextBox txtwartosc;
        private ComboBox cmblacznik;
        private Button butDodaj;
        private ListBox lstwarunki;
        private Button butUsun;
        private Label labNazwa;
        private TextBox txtnazwa;
        private Button butZastosuj;
        private Button butZapisz;
        private Button butZamknij;
        /// <summary>
        /// Window that receives the filter in Przekaz. It must be a karARDOK or a karWIDOK.
        /// </summary>
        private Form akt_owner;
        /// <summary>
        /// The caller's filter object, changed in place rather than copied. Its widok is set in the
        /// constructor.
        /// </summary>
        private ParametryFiltra akt_filtr;
        /// <summary>
        /// The view's columns. WarunekDodaj uses them to turn a column name into its header text,
        /// and the constructor uses them to drop stored conditions whose column is gone.
        /// </summary>
        private DataGridViewColumnCollection akt_kolumny;

        /// <summary>
        /// The last two entries are words that Komenda turns into LIKE. All the others go into the
        /// SQL as written.
        /// </summary>
        private static readonly string[] Znaki = { "=", "<>", "<", ">", "<=", ">=", "zawiera", "zaczyna się od" };

        public dlgFiltr(Form owner, string widok, DataGridViewColumnCollection kolumny, ParametryFiltra filtr)
        {
            InitializeComponent();
            akt_owner = owner;
            akt_kolumny = kolumny;
            akt_filtr = filtr;
            // butZapisz keys db_filtry rows by this widok.
            akt_filtr.widok = widok;
            Text = "Definicja filtra - " + widok;

            foreach (DataGridViewColumn kol in kolumny)
            {
                // Hidden columns cannot be picked. A stored condition on a hidden column still
                // loads, because the check below tests the collection, not visibility.
                if (kol.Visible)
                    cmbkolumna.Items.Add(new CmbItmStr(kol.Name, kol.HeaderText));
            }
            // With no visible column nothing is selected, and butDodaj then does nothing.
            if (cmbkolumna.Items.Count > 0) cmbkolumna.SelectedIndex = 0;
            cmbznak.Items.AddRange(Znaki);
            cmbznak.SelectedIndex = 0;
            cmblacznik.Items.AddRange(new object[] { "i", "lub" });
            cmblacznik.SelectedIndex = 0;

            // a saved filter is read back from the table, the temporary one comes with the view
            string definicja = "";
            // "#tymczasowy" is the temporary filter and "#name" is a saved one. A name without "#"
            // loads no conditions.
            string nazwa = filtr.nazwa ?? "";
            if (nazwa == "#tymczasowy")
                definicja = filtr.definicja ?? "";
            else if (nazwa.StartsWith("#"))
            {
                txtnazwa.Text = nazwa.Substring(1);
                definicja = FunBaza.ExecuteSelectStr("SELECT definicja FROM db_filtry WHERE widok = ? AND nazwa = ?", "", widok, txtnazwa.Text);
            }
            // An empty definition splits into one empty line of one field, which the 4-field check
            // rejects.
            foreach (string linia in definicja.Split('\n'))
            {
                string[] pola = linia.Split('\t');
                // Lines without exactly 4 fields, or naming a column the view lacks, are skipped
                // without notice.
                if (pola.Length == 4 && kolumny.Contains(pola[1]))
                    WarunekDodaj(pola[0], pola[1], pola[2], pola[3]);
            }
        }

        private void InitializeComponent()
        {
            labKolumna = new Label();
            cmbkolumna = new ComboBox();
            labZnak = new Label();
            cmbznak = new ComboBox();
            labWartosc = new Label();
            txtwartosc = new TextBox();
            cmblacznik = new ComboBox();
            butDodaj = new Button();
            lstwarunki = new ListBox();
            butUsun = new Button();
            labNazwa = new Label();
            txtnazwa = new TextBox();
            butZastosuj = new Button();
            butZapisz = new Button();
            butZamknij = new Button();
            SuspendLayout();
            // 
            // labKolumna
            // 
            labKolumna.AutoSize = true;
            labKolumna.Location = new Point(12, 9);
            labKolumna.Name = "labKolumna";
            labKolumna.Text = "Kolumna";
            // 
            // cmbkolumna
            // 
            cmbkolumna.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbkolumna.Location = new Point(12, 25);
            cmbkolumna.Name = "cmbkolumna";
            cmbkolumna.Size = new Size(160, 21);
            cmbkolumna.TabIndex = 0;
            // 
            // labZnak
            // 
            labZnak.AutoSize = true;
            labZnak.Location = new Point(178, 9);
            labZnak.Name = "labZnak";
            labZnak.Text = "Warunek";
            // 
            // cmbznak
            // 
            cmbznak.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbznak.Location = new Point(178, 25);
            cmbznak.Name = "cmbznak";
            cmbznak.Size = new Size(100, 21);
            cmbznak.TabIndex = 1;
            // 
            // labWartosc
            // 
            labWartosc.AutoSize = true;
            labWartosc.Location = new Point(284, 9);
            labWartosc.Name = "labWartosc";
            labWartosc.Text = "Wartość";
            // 
            // txtwartosc
            // 
            txtwartosc.Location = new Point(284, 25);
            txtwartosc.Name = "txtwartosc";
            txtwartosc.Size = new Size(150, 20);
            txtwartosc.TabIndex = 2;
            // 
            // cmblacznik
            // 
            cmblacznik.DropDownStyle = ComboBoxStyle.DropDownList;
            cmblacznik.Location = new Point(440, 25);
            cmblacznik.Name = "cmblacznik";
            cmblacznik.Size = new Size(45, 21);
            cmblacznik.TabIndex = 3;
            // 
            // butDodaj
            // 
            butDodaj.Location = new Point(491, 24);
            butDodaj.Name = "butDodaj";
            butDodaj.Size = new Size(75, 23);
            butDodaj.TabIndex = 4;
            butDodaj.Text = "Dodaj";
            butDodaj.UseVisualStyleBackColor = true;
            butDodaj.Click += butDodaj_Click;
            // 
            // lstwarunki
            // 
            lstwarunki.Location = new Point(12, 56);
            lstwarunki.Name = "lstwarunki";
            lstwarunki.Size = new Size(473, 134);
            lstwarunki.TabIndex = 5;
            // 
            // butUsun
            // 
            butUsun.Location = new Point(491, 56);
            butUsun.Name = "butUsun";
            butUsun.Size = new Size(75, 23);
            butUsun.TabIndex = 6;
            butUsun.Text = "Usuń";
            butUsun.UseVisualStyleBackColor = true;
            butUsun.Click += butUsun_Click;
            // 
            // labNazwa
            // 
            labNazwa.AutoSize = true;
            labNazwa.Location = new Point(12, 205);
            labNazwa.Name = "labNazwa";
            labNazwa.Text = "Nazwa filtra";
            // 
            // txtnazwa
            // 
            txtnazwa.Location = new Point(90, 202);
            txtnazwa.MaxLength = 99;
            txtnazwa.Name = "txtnazwa";
            txtnazwa.Size = new Size(182, 20);
            txtnazwa.TabIndex = 7;
            // 
            // butZastosuj
            // 
            butZastosuj.Location = new Point(329, 200);
            butZastosuj.Name = "butZastosuj";
            butZastosuj.Size = new Size(75, 23);
            butZastosuj.TabIndex = 8;
            butZastosuj.Text = "Zastosuj";
            butZastosuj.UseVisualStyleBackColor = true;
            butZastosuj.Click += butZastosuj_Click;
            // 
            // butZapisz
            // 
            butZapisz.Location = new Point(410, 200);
            butZapisz.Name = "butZapisz";
            butZapisz.Size = new Size(75, 23);
            butZapisz.TabIndex = 9;
            butZapisz.Text = "Zapisz";
            butZapisz.UseVisualStyleBackColor = true;
            butZapisz.Click += butZapisz_Click;
            // 
            // butZamknij
            // 
            butZamknij.DialogResult = DialogResult.Cancel;
            butZamknij.Location = new Point(491, 200);
            butZamknij.Name = "butZamknij";
            butZamknij.Size = new Size(75, 23);
            butZamknij.TabIndex = 10;
            butZamknij.Text = "Zamknij";
            butZamknij.UseVisualStyleBackColor = true;
            butZamknij.Click += butZamknij_Click;
            // 
            // dlgFiltr
            // 
            AcceptButton = butDodaj;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = butZamknij;
            ClientSize = new Size(578, 235);
            Controls.Add(labKolumna);
            Controls.Add(cmbkolumna);
            Controls.Add(labZnak);
            Controls.Add(cmbznak);
            Controls.Add(labWartosc);
            Controls.Add(txtwartosc);
            Controls.Add(cmblacznik);
            Controls.Add(butDodaj);
            Controls.Add(lstwarunki);
            Controls.Add(butUsun);
            Controls.Add(labNazwa);
            Controls.Add(txtnazwa);
            Controls.Add(butZastosuj);
            Controls.Add(butZapisz);
            Controls.Add(butZamknij);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dlgFiltr";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Definicja filtra";
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Adds a condition to the list; the item's value is its line of the definition.
        /// </summary>
        private void WarunekDodaj(string lacznik, string kolumna, string znak, string wartosc)
        {
            // The first condition's connector is forced to "i". Komenda ignores the first
            // connector in any case.
            if (lstwarunki.Items.Count == 0) lacznik = "i";
            // Example: a second condition "lub", header "Nazwa", "=", "abc" gives "lub Nazwa =
            // 'abc'".
            string opis = (lstwarunki.Items.Count == 0 ? "" : lacznik + " ") + akt_kolumny[kolumna].HeaderText + " " + znak + " '" + wartosc + "'";
            lstwarunki.Items.Add(new CmbItmStr(lacznik + "\t" + kolumna + "\t" + znak + "\t" + wartosc, opis));
        }

        /// <summary>
        /// The conditions as SQL after WHERE: " and (...)", the values quoted; "" when there are none.
        /// </summary>
        private string Komenda()
        {
            string komenda = "";
            foreach (CmbItmStr itm in lstwarunki.Items)
            {
                string[] pola = itm.Value.Split('\t');
                // A column name "a__b" becomes "a.b" in the SQL.
                string kolumna = pola[1].Replace("__", ".");
                // Single quotes are doubled so the value stays one SQL string literal.
                string wartosc = pola[3].Replace("'", "''");
                // A connector is written only between conditions, so the first item's connector
                // never reaches the SQL.
                if (komenda.Length > 0)
                    komenda += pola[0] == "lub" ? " or " : " and ";
                // Example: "zawiera" with "ab*c" gives "kol LIKE '%ab%c%'"; "zaczyna się od" gives
                // "kol LIKE 'ab%c%'".
                if (pola[2] == "zawiera")
                    komenda += kolumna + " LIKE '%" + wartosc.Replace("*", "%") + "%'";
                else if (pola[2] == "zaczyna się od")
                    komenda += kolumna + " LIKE '" + wartosc.Replace("*", "%") + "%'";
                else
                    komenda += kolumna + " " + pola[2] + " '" + wartosc + "'";
            }
            // Example: two conditions give " and (a = '1' or b LIKE '%x%')". The parentheses keep
            // "or" inside the part appended after the caller's WHERE.
            return komenda.Length == 0 ? "" : " and (" + komenda + ")";
        }

        private string Definicja()
        {
            // Lines are joined with "\n" in list order, the same format the constructor parses
            // back.
            List<string> linie = new List<string>();
            foreach (CmbItmStr itm in lstwarunki.Items)
                linie.Add(itm.Value);
            return string.Join("\n", linie);
        }

        private void butDodaj_Click(object sender, EventArgs e)
        {
            if (cmbkolumna.SelectedItem == null) return;
            // The connector and operator are taken from the combo text. An empty value is allowed
            // and gives "= ''".
            WarunekDodaj(cmblacznik.Text, ((CmbItmStr)cmbkolumna.SelectedItem).Value, cmbznak.Text, txtwartosc.Text);
            // Only the value is cleared, so the next condition keeps the chosen column, operator
            // and connector.
            txtwartosc.Clear();
        }

        private void butUsun_Click(object sender, EventArgs e)
        {
            // When no item is selected this does nothing.
            if (lstwarunki.SelectedIndex >= 0)
                lstwarunki.Items.RemoveAt(lstwarunki.SelectedIndex);
        }

        /// <summary>
        /// Applies the conditions as "#tymczasowy"; the dialog stays open.
        /// </summary>
        private void butZastosuj_Click(object sender, EventArgs e)
        {
            if (lstwarunki.Items.Count == 0)
            {
                MessageBox.Show(this, "Dodaj co najmniej jeden warunek.", "Filtr", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            akt_filtr.nazwa = "#tymczasowy";
            akt_filtr.komenda = Komenda();
            akt_filtr.definicja = Definicja();
            // odswiez is false here and true after Zapisz.
            akt_filtr.odswiez = false;
            Przekaz();
        }

        /// <summary>
        /// Saves the conditions under the name (asking before it replaces one), applies them and closes.
        /// </summary>
        private void butZapisz_Click(object sender, EventArgs e)
        {
            // The leading "#" is stripped because the "#" prefix marks saved filters. A typed
            // "#tymczasowy" becomes "tymczasowy" and cannot clash with the temporary marker.
            string nazwa = txtnazwa.Text.Trim().TrimStart('#');
            if (nazwa.Length == 0 || lstwarunki.Items.Count == 0)
            {
                MessageBox.Show(this, "Podaj nazwę filtra i dodaj co najmniej jeden warunek.", "Filtr", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string komenda = Komenda();
            string definicja = Definicja();
            bool zapisany;
            // The lookup is by view and name, so the same name may exist in other views.
            if (FunBaza.Exists("SELECT nazwa FROM db_filtry WHERE widok = ? AND nazwa = ?", akt_filtr.widok, nazwa))
            {
                // Answering No leaves the dialog open with nothing saved.
                if (MessageBox.Show(this, "Filtr o nazwie \"" + nazwa + "\" już istnieje. Zastąpić go?", "Filtr",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // The UPDATE also sets user_id to the current user.
                zapisany = FunBaza.ExecuteNonQuery("UPDATE db_filtry SET komenda = ?, definicja = ?, user_id = ? WHERE widok = ? AND nazwa = ?",
                    komenda, definicja, ParBaza.UserID, akt_filtr.widok, nazwa);
            }
            else
                zapisany = FunBaza.ExecuteNonQuery("INSERT INTO db_filtry (widok, nazwa, komenda, definicja, user_id) VALUES (?, ?, ?, ?, ?)",
                    akt_filtr.widok, nazwa, komenda, definicja, ParBaza.UserID);
            // On a failed write the dialog stays open and the view's filter is unchanged.
            if (!zapisany) return;

            // The "#" form is what the constructor reads back from db_filtry next time.
            akt_filtr.nazwa = "#" + nazwa;
            akt_filtr.komenda = komenda;
            akt_filtr.definicja = definicja;
            akt_filtr.odswiez = true;
            Przekaz();
            Close();
        }

        /// <summary>
        /// Hands the filter to the window that opened the dialog.
        /// </summary>
        private void Przekaz()
        {
            // Any owner that is not a karARDOK is cast to karWIDOK. Any other type throws
            // InvalidCastException.
            if (akt_owner is karARDOK) ((karARDOK)akt_owner).KartotekaOdswiezFiltr(akt_filtr);
            else ((karWIDOK)akt_owner).KartotekaOdswiezFiltr(akt_filtr);
        }

        private void butZamknij_Click(object sender, EventArgs e)
        {
            // Closing leaves the filter unchanged, but anything already applied with Zastosuj
            // stays applied.
            Close();
        }
    }
}
