/*
 * Edits one register's settings in arc_rejestry and shows where its files are kept. On load the
 * group combo is filled, then Odczyt reads the register row into the controls, checks the units
 * whose ids are in the register's comma list and calls OdczytBaza for the file database. The
 * Znaczniki menu inserts tokens into the number template at the caret, and the move button opens
 * dlgPrzenies and refreshes the database view when it returns OK. Saving checks the name and that
 * no other register has the symbol, then writes every setting in one UPDATE.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Register properties: name, symbol, group, allowed units, the number template and its
    /// reset, the update mode, and the register's own file database (moved there by dlgPrzenies).
    /// </summary>
    public class dlgWlasRejestr : Form
    {
        // Tokens FunProg.DokNumerRejNowy replaces in the template.
        private static readonly string[] Znaczniki = { "Numer", "Numer[3]", "Numer[4]", "Numer[5]", "Numer[6]", "Numer[7]", "Numer[8]", "Numer[9]",
            "Dzień[2]", "Miesiąc[2]", "Rok[4]", "Rok[2]", "Komórka", "Pracownik", "Rejestr", "Dokument" };

        private Label labNazwa;
        private TextBox txtnazwa;
        private Label labSymbol;
        private TextBox txtsymbol;
        private Label labGrupa;
        private ComboBox cmbgrupa;
        private GroupBox grpNumer;
        private Label labSzablon;
        private TextBox txtszablon;
        private Button butZnacznik;
        private ContextMenuStrip mnuZnaczniki;
        private Label labZerowanie;
        private ComboBox cmbzerowanie;
        private CheckBox cbnumer_edycja;
        private CheckBox cbnumer_auto;
        private GroupBox grpModyfikacja;
        private ComboBox cmbmodyfikacja1;
        private ComboBox cmbmodyfikacja2;
        private Label labDokumenty;
        private ListView lstDokumenty;
        private GroupBox grpBaza;
        private Label labBazaNazwa;
        private TextBox txtbaza_nazwa;
        private Label labBazaLogin;
        private TextBox txtbaza_login;
        private Label labBazaRozmiar;
        private TextBox txtbaza_rozmiar;
        private Button butPrzenies;
        private Button butZapisz;
        private Button butAnuluj;

        private int akt_rejid;
        /// <summary>
        /// Name given by the caller; shown in the title and passed on to dlgPrzenies.
        /// </summary>
        private string akt_nazwa;

        public dlgWlasRejestr(int par_rejid, string par_nazwa)
        {
            InitializeComponent();
            akt_rejid = par_rejid;
            akt_nazwa = par_nazwa;
            Text = "Właściwości rejestru: " + par_nazwa;
        }

        private void InitializeComponent()
        {
            labNazwa = new Label { Text = "Nazwa rejestru", Location = new Point(12, 12), AutoSize = true };
            txtnazwa = new TextBox { Name = "txtnazwa", Location = new Point(12, 28), Size = new Size(330, 20), MaxLength = 35 };
            labSymbol = new Label { Text = "Symbol", Location = new Point(354, 12), AutoSize = true };
            txtsymbol = new TextBox { Name = "txtsymbol", Location = new Point(354, 28), Size = new Size(90, 20), MaxLength = 20 };
            labGrupa = new Label { Text = "Grupa rejestrów", Location = new Point(12, 56), AutoSize = true };
            cmbgrupa = new ComboBox { Name = "cmbgrupa", Location = new Point(12, 72), Size = new Size(432, 21), DropDownStyle = ComboBoxStyle.DropDownList };

            labSzablon = new Label { Text = "Szablon numeru", Location = new Point(10, 20), AutoSize = true };
            txtszablon = new TextBox { Name = "txtszablon", Location = new Point(10, 36), Size = new Size(320, 20), MaxLength = 100 };
            mnuZnaczniki = new ContextMenuStrip();
            foreach (string znacznik in Znaczniki)
                mnuZnaczniki.Items.Add(znacznik, null, mnuZnacznik_Click);
            butZnacznik = new Button { Text = "Znaczniki", Location = new Point(336, 34), Size = new Size(86, 23) };
            butZnacznik.Click += butZnacznik_Click;
            labZerowanie = new Label { Text = "Zerowanie numeru", Location = new Point(10, 64), AutoSize = true };
            cmbzerowanie = new ComboBox { Name = "cmbzerowanie", Location = new Point(10, 80), Size = new Size(150, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cmbzerowanie.Items.AddRange(new object[] { new CmbItmStr("R", "Na początku roku"), new CmbItmStr("M", "Na początku miesiąca"),
                new CmbItmStr("D", "Na początku dnia"), new CmbItmStr("-", "Nigdy") });
            cbnumer_edycja = new CheckBox { Text = "Numer rejestru można poprawić", Location = new Point(175, 68), AutoSize = true };
            cbnumer_auto = new CheckBox { Text = "Numer dokumentu = numer rejestru", Location = new Point(175, 92), AutoSize = true };
            grpNumer = new GroupBox { Text = "Numeracja", Location = new Point(12, 102), Size = new Size(432, 120) };
            grpNumer.Controls.AddRange(new Control[] { labSzablon, txtszablon, butZnacznik, labZerowanie, cmbzerowanie, cbnumer_edycja, cbnumer_auto });

            // modyfikacja: 1st letter M = modify the data, W = create versions; 2nd letter who may.
            cmbmodyfikacja1 = new ComboBox { Location = new Point(10, 22), Size = new Size(160, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cmbmodyfikacja1.Items.AddRange(new object[] { new CmbItmStr("M", "Modyfikacja danych"), new CmbItmStr("W", "Tworzenie wersji") });
            cmbmodyfikacja2 = new ComboBox { Location = new Point(180, 22), Size = new Size(242, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            cmbmodyfikacja2.Items.AddRange(new object[] { new CmbItmStr("A", "Wyłącznie administratorzy"),
                new CmbItmStr("N", "Administratorzy i użytkownicy nadrzędni"), new CmbItmStr("W", "Wszyscy użytkownicy") });
            grpModyfikacja = new GroupBox { Text = "Aktualizacja dokumentu", Location = new Point(12, 228), Size = new Size(432, 56) };
            grpModyfikacja.Controls.AddRange(new Control[] { cmbmodyfikacja1, cmbmodyfikacja2 });

            labDokumenty = new Label { Text = "Jednostki archiwalne w rejestrze", Location = new Point(456, 12), AutoSize = true };
            lstDokumenty = new ListView { Name = "lstDokumenty", Location = new Point(456, 28), Size = new Size(260, 256), CheckBoxes = true,
                View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            lstDokumenty.Columns.Add("Nazwa", 170);
            lstDokumenty.Columns.Add("Symbol", 64);

            labBazaNazwa = new Label { Text = "Nazwa", Location = new Point(10, 20), AutoSize = true };
            txtbaza_nazwa = new TextBox { Location = new Point(10, 36), Size = new Size(230, 20), ReadOnly = true };
            labBazaLogin = new Label { Text = "Login", Location = new Point(248, 20), AutoSize = true };
            txtbaza_login = new TextBox { Location = new Point(248, 36), Size = new Size(110, 20), ReadOnly = true };
            labBazaRozmiar = new Label { Text = "Rozmiar", Location = new Point(366, 20), AutoSize = true };
            txtbaza_rozmiar = new TextBox { Location = new Point(366, 36), Size = new Size(120, 20), ReadOnly = true };
            butPrzenies = new Button { Text = "Zewnętrzna baza rejestru…", Location = new Point(514, 34), Size = new Size(176, 23) };
            butPrzenies.Click += butPrzenies_Click;
            grpBaza = new GroupBox { Text = "Baza plików rejestru", Location = new Point(12, 292), Size = new Size(704, 68) };
            grpBaza.Controls.AddRange(new Control[] { labBazaNazwa, txtbaza_nazwa, labBazaLogin, txtbaza_login, labBazaRozmiar, txtbaza_rozmiar, butPrzenies });

            butZapisz = new Button { Text = "Zapisz", Location = new Point(560, 372), Size = new Size(75, 23) };
            butZapisz.Click += butZapisz_Click;
            butAnuluj = new Button { Text = "Anuluj", Location = new Point(641, 372), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            cmbzerowanie.SelectedIndex = 0;
            cmbmodyfikacja1.SelectedIndex = 0;
            cmbmodyfikacja2.SelectedIndex = 0;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(728, 406);
            Controls.AddRange(new Control[] { labNazwa, txtnazwa, labSymbol, txtsymbol, labGrupa, cmbgrupa, grpNumer, grpModyfikacja,
                labDokumenty, lstDokumenty, grpBaza, butZapisz, butAnuluj });
            AcceptButton = butZapisz;
            CancelButton = butAnuluj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "dlgWlasRejestr";
            Load += dlgWlasRejestr_Load;
        }

        private void dlgWlasRejestr_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The "(brak)" entry with value "0" stands for no group; it is filled before Odczyt so
            // the stored group can be selected.
            FunBaza.ComboBoxPopulate(cmbgrupa, "SELECT grupa_id, nazwa FROM arc_rejestry_grupy ORDER BY nazwa", "(brak)", "0");
            Odczyt();
            Cursor.Current = Cursors.Default;
        }

        private void Odczyt()
        {
            string dokumenty = "";
            OleDbDataReader rdr = FunBaza.ExecuteReader("SELECT * FROM arc_rejestry WHERE rej_id = ?", akt_rejid);
            // A null reader returns at once, skipping the unit list and the database view as well.
            if (rdr == null) return;
            if (rdr.Read())
            {
                txtnazwa.Text = rdr["nazwa"].ToString();
                txtsymbol.Text = rdr["symbol"].ToString();
                FunBaza.ComboBoxSetValue(cmbgrupa, rdr["grupa_id"].ToString());
                dokumenty = rdr["dokumenty"].ToString();
                txtszablon.Text = rdr["numer_szablon"].ToString();
                // Every value but R, M and D numbers on without reset (FunProg.DokNumerRejOstatni).
                UstawWartosc(cmbzerowanie, rdr["numer_zerowanie"].ToString().Trim(), "-");
                cbnumer_edycja.Checked = FunBaza.ToBoolean(rdr["numer_edycja"]);
                cbnumer_auto.Checked = FunBaza.ToBoolean(rdr["numer_auto"]);
                // Appending "MA" makes the code at least two letters, so both Substring calls work
                // on empty or short values: "" gives M and A, "WN" gives W and N, and "W" becomes
                // "WMA" whose second letter M is not an item, so cmbmodyfikacja2 falls back to A.
                string modyfikacja = rdr["modyfikacja"].ToString().Trim() + "MA";
                UstawWartosc(cmbmodyfikacja1, modyfikacja.Substring(0, 1), "M");
                UstawWartosc(cmbmodyfikacja2, modyfikacja.Substring(1, 1), "A");
            }
            rdr.Close();

            // Spaces are removed and the list is wrapped in commas so each id matches whole: in
            // ",3,12," the search for ",1," finds nothing, while searching for "1" alone would hit
            // 12.
            string lista = "," + dokumenty.Replace(" ", "") + ",";
            lstDokumenty.Items.Clear();
            rdr = FunBaza.ExecuteReader("SELECT dok_id, nazwa, symbol FROM slo_dokumenty ORDER BY nazwa");
            if (rdr != null)
            {
                while (rdr.Read())
                {
                    ListViewItem elem = new ListViewItem(rdr["nazwa"].ToString());
                    elem.SubItems.Add(rdr["symbol"].ToString());
                    // The dok_id is kept as text in Tag; Zapisz joins the checked tags back into
                    // the comma list.
                    elem.Tag = rdr["dok_id"].ToString();
                    elem.Checked = lista.IndexOf("," + elem.Tag + ",") >= 0;
                    lstDokumenty.Items.Add(elem);
                }
                rdr.Close();
            }
            OdczytBaza();
        }

        /// <summary>
        /// Shows the register's own file database; moving the files is offered only while it has
        /// none, since a second move would find no files and replace the link to the first.
        /// </summary>
        private void OdczytBaza()
        {
            string nazwa, login, haslo;
            FunBaza.BazaPlikow(akt_rejid, out nazwa, out login, out haslo);
            // An empty name means the register's files stay in the main database.
            txtbaza_nazwa.Text = nazwa.Length > 0 ? nazwa : "(baza główna)";
            txtbaza_login.Text = login;
            txtbaza_rozmiar.Text = FunBaza.BazaRozmiar(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo);
            butPrzenies.Enabled = nazwa.Length == 0;
        }

        /// <summary>
        /// Selects the item whose CmbItmStr value equals wartosc, else the one equal to def, else
        /// leaves no selection at -1; every item is cast to CmbItmStr, so the combo must hold only
        /// those.
        /// </summary>
        private static void UstawWartosc(ComboBox cmb, string wartosc, string def)
        {
            cmb.SelectedIndex = -1;
            foreach (string w in new[] { wartosc, def })
            {
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    if (((CmbItmStr)cmb.Items[i]).Value == w)
                    {
                        cmb.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        private void butZnacznik_Click(object sender, EventArgs e)
        {
            // Drops the menu down from the button's lower left corner.
            mnuZnaczniki.Show(butZnacznik, new Point(0, butZnacznik.Height));
        }

        private void mnuZnacznik_Click(object sender, EventArgs e)
        {
            // Setting SelectedText replaces any selected part of the template, or inserts at the
            // caret when nothing is selected.
            txtszablon.SelectedText = ((ToolStripItem)sender).Text;
            txtszablon.Focus();
        }

        private void butPrzenies_Click(object sender, EventArgs e)
        {
            Form dlgX = new dlgPrzenies(akt_rejid, akt_nazwa);
            // Only an OK result reloads the view, which also disables the button once the register
            // has its own database.
            if (dlgX.ShowDialog(this) == DialogResult.OK) OdczytBaza();
            dlgX.Dispose();
        }

        private void butZapisz_Click(object sender, EventArgs e)
        {
            // A failed check or a failed update keeps the dialog open.
            if (Zapisz()) DialogResult = DialogResult.OK;
        }

        private bool Zapisz()
        {
            if (txtnazwa.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Rejestr musi posiadać nazwę.", "Błąd danych rejestru", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtnazwa.Focus();
                return false;
            }
            // The symbol is the Rejestr token of the numbers, so two registers may not share it.
            if (txtsymbol.Text.Length > 0 && FunBaza.Exists("SELECT rej_id FROM arc_rejestry WHERE symbol = ? AND rej_id <> ?", txtsymbol.Text, akt_rejid))
            {
                MessageBox.Show(this, "Rejestr o symbolu: " + txtsymbol.Text + " istnieje już w bazie danych. Zmień symbol i spróbuj ponownie.", "Błąd danych rejestru", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtsymbol.Focus();
                return false;
            }
            // Checked units are joined without spaces, e.g. "3,7,12"; with none checked an empty
            // string is stored.
            string dokumenty = "";
            foreach (ListViewItem elem in lstDokumenty.Items)
                if (elem.Checked) dokumenty += (dokumenty.Length > 0 ? "," : "") + elem.Tag;
            int grupa = cmbgrupa.SelectedItem == null ? 0 : ((CmbItmNumVal)cmbgrupa.SelectedItem).Value;
            // The two letters form the stored code, e.g. W and N give "WN", which Odczyt splits
            // back letter by letter.
            string modyfikacja = ((CmbItmStr)cmbmodyfikacja1.SelectedItem).Value + ((CmbItmStr)cmbmodyfikacja2.SelectedItem).Value;
            return FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET nazwa = ?, symbol = ?, grupa_id = ?, dokumenty = ?, numer_szablon = ?, "
                + "numer_zerowanie = ?, numer_edycja = ?, numer_auto = ?, modyfikacja = ? WHERE rej_id = ?",
                txtnazwa.Text.Trim(), txtsymbol.Text, grupa, dokumenty, txtszablon.Text, ((CmbItmStr)cmbzerowanie.SelectedItem).Value,
                cbnumer_edycja.Checked, cbnumer_auto.Checked, modyfikacja, akt_rejid);
        }
    }
}
