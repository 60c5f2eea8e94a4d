/*
 * Shows archive data as a read-only grid filled by an OLE DB query, in one of three views:
 * document fields, attached files, or history and sharing. UstawWidok chooses the SELECT for the
 * view, builds the WHERE from a list of register ids, loads the table and sets up the columns and
 * the filter combo. After that, KartotekaOdswiez runs komSELECT + komWHERE + filter + komORDER
 * again whenever the filter, sort order or refresh command changes, so those three strings are the
 * shared state every refresh reads. The blok_odswiez flag keeps the combo's change events from
 * reloading while the form is being set up. Side panels for search and print preview belong to the
 * host and are passed in. In the file view, rows can be opened, saved or e-mailed after the
 * attachment is fetched from the register's own database into a temp folder.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Data.OleDb;

namespace DMSArchiw
{
    public partial class karWIDOK : System.Windows.Forms.Form
	{
        private ToolStrip toolFiltr;
        private ToolStripLabel labFiltr;
        /// <summary>
        /// The text of the selected item decides the filter mode in KartotekaOdswiez: "(brak)"
        /// means no filter, a leading "#" means a stored filter, and any other item is a column to
        /// match against txtfiltr.
        /// </summary>
        private ToolStripComboBox cmbfiltr;
        private ToolStripDropDownButton cmbznak;
        private ToolStripMenuItem zmbznakrowna;
        private ToolStripMenuItem cmbznakpodobna;
        private ToolStripTextBox txtfiltr;
        private ToolStripButton butzastosuj;
        private ToolStrip toolKartoteka;
        private ToolStripButton butKarDrukuj;
        private DataGridView gridWIDOK;
        private ToolStripButton butDokZamknij;
        private ContextMenuStrip mnuWIDOK;
        private ToolStripMenuItem mnuWIDOKWydrukKar;
        private ToolStripSeparator mnuWIDOKSep1;
        private ToolStripMenuItem mnuWIDOKZnajdz;
        private ToolStripSeparator mnuWIDOKSep2;
        private ToolStripMenuItem mnuWIDOKOdswiez;
        private ToolStripSeparator mnuWIDOKSep3;
        private ToolStripMenuItem mnuWIDOKWyglad;
        /// <summary>
        /// Replaced by a new adapter on every refresh, so its SelectCommand always holds the last
        /// SQL that ran, filter and order included; WydrukKartoteka reads it from here.
        /// </summary>
        private System.Data.OleDb.OleDbDataAdapter adapter;
        /// <summary>
        /// Sits between tablica and the grid; its Position and Find are used to reselect a row by
        /// arc_id after a reload.
        /// </summary>
        private BindingSource bindWIDOK;
        /// <summary>
        /// Created once per UstawWidok call, then cleared and refilled in place by each refresh, so
        /// the grid's columns survive a reload.
        /// </summary>
        private DataTable tablica;
        /// <summary>
        /// Host panels shared with the rest of the window; pan_panel hosts the search or print
        /// panel, and its Tag "wydruk" marks print mode.
        /// </summary>
        private Panel pan_wczytaj;
        private Panel pan_panel;
        private TreeView akt_treemenu;
        /// <summary>
        /// The last filter handed over through KartotekaOdswiezFiltr; its komenda is the SQL used
        /// when "#tymczasowy" is selected.
        /// </summary>
        private ParametryFiltra akt_filtr;
        /// <summary>
        /// One of the three view names compared in UstawWidok. It also prefixes the saved filter
        /// keys and names the saved grid layout.
        /// </summary>
        private String akt_rodzaj;
        private String akt_tablica;
        private ToolStripMenuItem mnuWIDOKPokazDok;
        private ToolStripMenuItem mnuWIDOKOtworz;
        private ToolStripMenuItem mnuWIDOKZapisz;
        private ToolStripMenuItem mnuWIDOKWyslij;
        private ToolStripSeparator mnuWIDOKSep4;
        private ToolStripSeparator mnuWIDOKSep5;
        /// <summary>
        /// The query is kept in three parts so that sorting replaces only komORDER and filtering
        /// adds text between komWHERE and komORDER.
        /// </summary>
        String komSELECT = "";
        String komWHERE = "";
        String komORDER = "";
        /// <summary>
        /// Starts as true, so no refresh can run while tablica and adapter are still null, before
        /// UstawWidok has built them.
        /// </summary>
        bool blok_odswiez = true;
		
		#region konstruktor i init

        /// <summary>
        /// Stores the host panels, the navigation tree and the view name. No data is loaded until
        /// UstawWidok is called.
        /// </summary>
        public karWIDOK(Panel par_wczytaj, Panel par_panel, TreeView par_treemenu, String par_rodzaj)
		{
			InitializeComponent();
            pan_wczytaj = par_wczytaj;
            pan_panel = par_panel;
            akt_treemenu = par_treemenu;
            akt_rodzaj = par_rodzaj;
		}
		
		#endregion
		
		#region metody
        private void karWIDOK_Load(object sender, EventArgs e)
        {
            // Turns on double buffering for the grid through the helper DoubleBuffered, which
            // takes true.
            this.gridWIDOK.DoubleBuffered(true);

            // The operator and text box stay hidden until a column filter is chosen;
            // cmbfiltr_SelectedIndexChanged shows them.
            txtfiltr.Visible = false;
            cmbznak.Visible = false;
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            WindowState = FormWindowState.Maximized;
            SystemFunctions.ToolboxSetStyle(toolFiltr);
            SystemFunctions.ToolboxSetStyle(toolKartoteka);

            // Reads this.Parent, so the form has to be placed inside a parent control before it
            // loads, or this line throws.
            this.Width = this.Parent.Width;
            this.Height = this.Parent.Height;
            this.WindowState = FormWindowState.Maximized;
            this.Update();

        }

        /// <summary>
        /// par_rejchild is put into the SQL as it is, so it must be a comma-separated list of
        /// register ids. For example, "12,15" gives " WHERE d.rej_id in (12,15) ".
        /// </summary>
        public void UstawWidok(String par_rodzaj, String par_rejchild)
        {
            akt_rodzaj = par_rodzaj;
            // Clears any filter left over from the previous view before the columns are built
            // again.
            akt_filtr.nazwa = "";
            akt_filtr.widok = akt_rodzaj;
            akt_filtr.komenda = "";
            akt_filtr.definicja = "";
            Text = "Widok - " + akt_rodzaj;

            komORDER = " ORDER BY rej_order ";

            // An empty list would give "in ()", which is not valid SQL, so the condition rej_id =
            // -1 is used in its place.
            if (par_rejchild.Length == 0)
                komWHERE = " WHERE d.rej_id = -1 ";
            else
                komWHERE = " WHERE d.rej_id in (" + par_rejchild + ") ";

            
            // Every branch aliases joined columns as table__column (r__symbol, sd__nazwa, and so
            // on). KartotekaOdswiez depends on this, because it turns "__" back into "." when it
            // builds a column filter.
            if (akt_rodzaj == "Parametry archiwów")
            {
                // selekcja parametrów
                akt_tablica = "arc_dokumenty_pola";
                komSELECT = "SELECT p.arc_id, d.rej_order As rej_order, d.rej_id, r.symbol As r__symbol, d.rej_numer," +
                            " d.rej_data, u0.symbol As u0__symbol, sd.symbol as sd__symbol, sd.nazwa as sd__nazwa," +
                            " d.dok_numer, d.dok_data, d.dok_nazwa, p.lp, p.nazwa as p__nazwa," +
                            " REPLACE(p.wartosc,NCHAR(13)+NCHAR(10),', ') AS wartosc, p.typ, p.lista" +
                            " FROM arc_dokumenty As d JOIN arc_dokumenty_pola As p On d.arc_id = p.arc_id" +
                            " JOIN arc_rejestry As r ON d.rej_id = r.rej_id" +
                            " JOIN slo_dokumenty As sd ON d.dok_id = sd.dok_id" +
                            " LEFT JOIN db_users As u0 ON d.user_id_wpr = u0.user_id ";

            }
            else if (akt_rodzaj == "Załączone pliki")
            {
                // selekcja plików
                akt_tablica = "arc_dokumenty_pliki";
                komSELECT = "SELECT plik_id, arc_id, lp, obieg_lp, user_id, nazwa, data " +
                            " FROM arc_dokumenty_pliki ";
                // Joins each attachment to its document, register, document type, the user who
                // entered the document (u0) and the user who added the file (u3). plik_id and
                // rej_id are what the file actions need.
                komSELECT = "SELECT p.arc_id, d.rej_order As rej_order, d.rej_id, r.symbol As r__symbol, d.rej_numer," +
                            " d.rej_data, u0.symbol As u0__symbol, sd.symbol as sd__symbol, sd.nazwa as sd__nazwa," +
                            " u3.symbol As u3__symbol, d.dok_numer, d.dok_data, d.dok_nazwa, p.lp, p.plik_id, p.nazwa as p__nazwa," +
                            " p.rozmiar, p.data" +
                            " FROM arc_dokumenty As d JOIN arc_dokumenty_pliki As p On d.arc_id = p.arc_id" +
                            " JOIN arc_rejestry As r ON d.rej_id = r.rej_id" +
                            " JOIN slo_dokumenty As sd ON d.dok_id = sd.dok_id" +
                            " JOIN db_users As u0 ON d.user_id_wpr = u0.user_id" +
                            " JOIN db_users As u3 ON p.user_id = u3.user_id ";

            }
            else if (akt_rodzaj == "Historia, udostępnianie")
            {
                // selekcja obiegu
                akt_tablica = "arc_dokumenty_obieg";
                komSELECT = "SELECT arc_id, lp, etap_lp, user_id, user_grupa_id, edycja, goto_lp, obieg_lp, przekazanie, user_id_ma, user_id_do, data_ma, data_do, uwagi_ma " +
                            " FROM arc_dokumenty_obieg ";
                // Unlike the other views, both user joins here are LEFT JOINs, so history rows
                // without a user still appear.
                komSELECT = "SELECT o.arc_id, d.rej_order As rej_order, d.rej_id, r.symbol As r__symbol, d.rej_numer," +
                            " d.rej_data, u0.symbol As u0__symbol, sd.symbol as sd__symbol, sd.nazwa as sd__nazwa," +
                            " d.dok_numer, d.dok_data, d.dok_nazwa, lp, o.status, o.data, u4.symbol As u4__symbol, u4.nazwa As u4__nazwa, o.data_od, o.data_do, o.pliki, u3.symbol As u3__symbol" +
                            " FROM arc_dokumenty As d JOIN arc_dokumenty_historia As o On d.arc_id = o.arc_id" +
                            " JOIN arc_rejestry As r ON d.rej_id = r.rej_id" +
                            " JOIN slo_dokumenty As sd ON d.dok_id = sd.dok_id" +
                            " JOIN db_users As u0 ON d.user_id_wpr = u0.user_id" +
                            " LEFT JOIN db_users As u3 ON o.user_id = u3.user_id" +
                            " LEFT JOIN db_users As u4 ON o.user_id_do = u4.user_id";
            }
            else
                return;

            // A view name that matches none of the three branches has already returned, so the
            // grid and the old data stay as they were.
            this.Tag = akt_tablica;
            OleDbConnection conBaza = null;
            try
            {
                // wstępne dane do kartoteki
                gridWIDOK.Columns.Clear();
                // UstawWidok can be called again for another view, so the previous table, adapter
                // and binding are disposed before new ones are made.
                if (tablica != null)
                    tablica.Dispose();
                if (adapter != null)
                    adapter.Dispose();
                if (bindWIDOK != null)
                    bindWIDOK.Dispose();

                tablica = new DataTable();
                tablica.TableName = akt_tablica;
                adapter = new OleDbDataAdapter();
                bindWIDOK = new BindingSource();
                conBaza = new OleDbConnection(ParBaza.BazaConStr);
                // The first load uses no column filter and the default ORDER BY rej_order.
                OleDbCommand kom = new OleDbCommand(komSELECT + komWHERE + komORDER, conBaza);
                conBaza.Open();
                adapter.SelectCommand = kom;
                adapter.Fill(tablica);
                bindWIDOK.DataSource = tablica;
                gridWIDOK.DataSource = bindWIDOK;
                conBaza.Close();

                // Programmatic sort mode stops the grid from sorting by itself. A header click
                // goes to gridWIDOK_ColumnHeaderMouseClick instead, which sorts on the server by
                // rebuilding komORDER.
                for (int i = 0; i < gridWIDOK.Columns.Count; i++)
                {
                    gridWIDOK.Columns[i].SortMode = DataGridViewColumnSortMode.Programmatic;
                }

                //---------------------------------------------------------------------
                // wspólne właściwości
                // .NET raises a width below MinimumWidth to it; Mono throws, so the two hidden columns get it directly
                gridWIDOK.Columns["arc_id"].HeaderCell.Value = "Rekord id";
                gridWIDOK.Columns["arc_id"].Width = gridWIDOK.Columns["arc_id"].MinimumWidth;
                gridWIDOK.Columns["arc_id"].Visible = false;
                // rej_order is the sort key behind the visible rej_numer; both stay in every query
                // for that reason.
                gridWIDOK.Columns["rej_order"].HeaderCell.Value = "Rejestr order";
                gridWIDOK.Columns["rej_order"].Width = gridWIDOK.Columns["rej_order"].MinimumWidth;
                gridWIDOK.Columns["rej_order"].Visible = false;
                gridWIDOK.Columns["rej_id"].HeaderCell.Value = "Rejestr id";
                gridWIDOK.Columns["rej_id"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                gridWIDOK.Columns["rej_id"].Visible = false;
                // The lines from here on index columns by name, so every SELECT above must return
                // these aliases or the catch block reports the failure.
                gridWIDOK.Columns["r__symbol"].HeaderCell.Value = "Rejestr";
                gridWIDOK.Columns["rej_data"].HeaderText = "Data rejestracji";
                gridWIDOK.Columns["rej_numer"].HeaderText = "Lp. rejestru";
                gridWIDOK.Columns["u0__symbol"].HeaderText = "Wprowadził";
                gridWIDOK.Columns["sd__symbol"].HeaderText = "Dokument (symbol)";
                gridWIDOK.Columns["sd__nazwa"].HeaderText = "Nazwa jednostki";
                gridWIDOK.Columns["dok_numer"].HeaderCell.Value = "Nr archiwum";
                gridWIDOK.Columns["dok_data"].HeaderCell.Value = "Data utworzenia";
                gridWIDOK.Columns["dok_nazwa"].HeaderCell.Value = "Tytuł, nazwa materiału";

                // właściwości Parametry archiwów
                if (akt_rodzaj == "Parametry archiwów")
                {
                    gridWIDOK.Columns["lp"].HeaderText = "Lp. pola";
                    gridWIDOK.Columns["p__nazwa"].HeaderText = "Nazwa pola";
                    gridWIDOK.Columns["wartosc"].HeaderText = "Wartość pola";
                    gridWIDOK.Columns["typ"].HeaderText = "Typ pola";
                    gridWIDOK.Columns["lista"].HeaderText = "Wartość początkowa, lista";
                }
                // właściwości Załączone pliki
                else if (akt_rodzaj == "Załączone pliki")
                {
                    gridWIDOK.Columns["lp"].HeaderText = "Lp.";
                    // plik_id is hidden but must stay in the query, because the open, save and
                    // send actions read it from the selected row.
                    gridWIDOK.Columns["plik_id"].Visible = false;
                    gridWIDOK.Columns["p__nazwa"].HeaderText = "Nazwa pliku";
                    gridWIDOK.Columns["u3__symbol"].HeaderText = "Dodał";
                    gridWIDOK.Columns["data"].HeaderText = "Data dodania";
                    gridWIDOK.Columns["rozmiar"].HeaderText = "Rozmiar [kB]";
                    gridWIDOK.Columns["rozmiar"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    // The format puts group separators in the size figure; for example, 1234567
                    // shows with separators as 1,234,567, according to the current culture.
                    gridWIDOK.Columns["rozmiar"].DefaultCellStyle.Format = "#,###,##0";
                }
                // właściwości Historia, udostępnianie
                else if (akt_rodzaj == "Historia, udostępnianie")
                {
                    gridWIDOK.Columns["status"].HeaderText = "Status";
                    gridWIDOK.Columns["lp"].HeaderText = "Lp.";
                    gridWIDOK.Columns["data"].HeaderText = "Data";
                    gridWIDOK.Columns["data_od"].HeaderText = "Od dnia";
                    gridWIDOK.Columns["data_do"].HeaderText = "Do dnia";
                    gridWIDOK.Columns["pliki"].HeaderText = "Liczba plików";
                    gridWIDOK.Columns["u3__symbol"].HeaderText = "Dodał";
                    gridWIDOK.Columns["u4__symbol"].HeaderText = "Użytkownik (symbol)";
                    gridWIDOK.Columns["u4__nazwa"].HeaderText = "Użytkownik";
                }

                gridWIDOK.ReadOnly = true;
                gridWIDOK.Columns[0].Width = 40;
                gridWIDOK.RowHeadersWidth = 25;
                // If a saved layout was applied, it is kept. Otherwise, columns are sized to the
                // visible cells, but only when there are rows to measure.
                if (!SystemFunctions.WygladGridOdczyt(akt_rodzaj, gridWIDOK) && gridWIDOK.RowCount > 0)
                { gridWIDOK.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCellsExceptHeader); }
                // Filling the combo and selecting the saved entry both fire
                // cmbfiltr_SelectedIndexChanged; with the flag set, those refreshes return at
                // once, and one refresh runs after the flag is cleared.
                blok_odswiez = true;
                SystemFunctions.ComboFiltrPopulate(cmbfiltr, gridWIDOK, "arc_id");
                FunBaza.ComboFiltrPopulate(cmbfiltr, akt_rodzaj);
                PoczatkoweOdczyt();
                // The Tag changes from the table name to "nowy" once loading has succeeded.
                this.Tag = "nowy";
                blok_odswiez = false;
                KartotekaOdswiez(0, false);
            }
            catch (Exception e)
            {
                if (conBaza != null) conBaza.Close();
                SystemFunctions.ErrorHandler(e, "Błąd dostępu do danych, widok: " + akt_rodzaj, komSELECT + komWHERE + komORDER);
            }
        }

        /// <summary>
        /// Restores the filter column and operator saved by PoczatkoweZapisz under keys built from
        /// the view name.
        /// </summary>
        private void PoczatkoweOdczyt()
        {
            // odczyt ostatnio użytego filtra
            String wartosc = FunReg.ProgKeyRead(akt_rodzaj + " filtr", "");
            // An exact match is required; if the saved name is no longer in the combo, index 0 is
            // used.
            int rekindex = cmbfiltr.FindStringExact(wartosc);
            if (rekindex < 0)
                rekindex = 0;
            cmbfiltr.SelectedIndex = rekindex;

            wartosc = FunReg.ProgKeyRead(akt_rodzaj + " operator filtr", "");
            // Only a one-character value, "=" or "~", is used as the operator; anything else
            // leaves the current operator.
            if (wartosc.Length == 1)
                cmbznak.Text = wartosc;
        }

        /// <summary>
        /// Called from FormClosing. Nothing is saved when no combo item is selected, so the
        /// previous setting stays.
        /// </summary>
        private void PoczatkoweZapisz()
        {
            // zapis ostatnio użytego filtra
            if (cmbfiltr.SelectedItem != null)
            {
                FunReg.ProgKeySave(akt_rodzaj + " filtr", cmbfiltr.Text);
                FunReg.ProgKeySave(akt_rodzaj + " operator filtr", cmbznak.Text);
            }
        }

        /// <summary>
        /// Takes a filter from outside the form, optionally refills the combo, selects the filter
        /// by name, then reloads. Returns false if the reload was blocked or failed.
        /// </summary>
        public Boolean KartotekaOdswiezFiltr(ParametryFiltra par_filtr)
        {
            blok_odswiez = true;
            akt_filtr = par_filtr;
            int rekindex;

            if (akt_filtr.odswiez)
            {
                SystemFunctions.ComboFiltrPopulate(cmbfiltr, gridWIDOK, "arc_id,rej_id,rej_order,dok_id");
                FunBaza.ComboFiltrPopulate(cmbfiltr, akt_rodzaj);
            }

            // A temporary filter has no saved entry, so a "#tymczasowy" item is put at position 1
            // once; the check reads Items[1], so the combo must already hold at least two items.
            if (akt_filtr.nazwa == "#tymczasowy" && cmbfiltr.Items[1].ToString() != "#tymczasowy")
                cmbfiltr.Items.Insert(1, new CmbItmStr("#tymczasowy", "#tymczasowy"));

            // FindString matches the start of an item's text, not the whole text, and the first
            // such item is selected.
            rekindex = cmbfiltr.FindString(akt_filtr.nazwa);
            if (rekindex < 0)
                cmbfiltr.SelectedIndex = 0;
            else
                cmbfiltr.SelectedIndex = rekindex;

            // The flag is cleared only after SelectedIndex is set, so selecting the item does not
            // trigger a reload of its own; the explicit call below does the single reload.
            blok_odswiez = false;
            return KartotekaOdswiez(0, false);
        }
	
        /// <summary>
        /// Rebuilds the SQL from the three stored parts plus the current filter, refills tablica,
        /// then restores a selection. Returns false when blocked, when a column is missing for the
        /// filter text, or when the query fails. Every call in this form passes (0, false), so the
        /// position branches below are skipped, recindex stays 0 and the first row ends up
        /// selected.
        /// </summary>
        private Boolean KartotekaOdswiez(long par_forid, Boolean par_nowy)
        {
            if (blok_odswiez)
                return false;

            Cursor.Current = Cursors.WaitCursor;
            int recindex = 0;

            if (par_forid > 0)
            {
                recindex = bindWIDOK.Position;
                if (gridWIDOK.CurrentRow != null && par_forid == 0 & gridWIDOK.SelectedRows.Count > 0)
                    par_forid = (long)gridWIDOK.SelectedRows[0].Cells["arc_id"].Value;
            }

            // -----------------------------------------------------------------------------
            // przygotowanie filtra
            int gridpos = gridWIDOK.FirstDisplayedScrollingRowIndex;
            String filtr = ""; // warunek z pola tekstowego
            String filtrdef = ""; // zdefiniowany filtr
            // Text without a chosen column cannot be turned into a condition, so the user is asked
            // to pick one and nothing is reloaded.
            if (txtfiltr.Text != "" && cmbfiltr.SelectedItem == null)
            {
                MessageBox.Show(null, "Wybierz kolumnę, do której zastosowany zostanie filtr i spróbuj ponownie.",
                            "Błąd filtrowania", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                cmbfiltr.Focus();
                return false;
            }
            else
            {
                if (cmbfiltr.SelectedIndex >= 0)
                {
                    if (cmbfiltr.Text == "(brak)")
                        filtrdef = "";
                    else if (cmbfiltr.Text.Substring(0,1) == "#")
                    {
                        // "#tymczasowy" takes its SQL from akt_filtr.komenda; any other "#" item
                        // carries its SQL in the item's Value.
                        if (cmbfiltr.Text == "#tymczasowy")
                            filtrdef = akt_filtr.komenda;
                        else
                        {
                            CmbItmStr selekt = (CmbItmStr)cmbfiltr.SelectedItem;
                            filtrdef = selekt.Value.ToString();
                        }
                    }
                    else if (txtfiltr.Text.Length > 0 & cmbfiltr.SelectedItem != null)
                    {
                        if (txtfiltr.Text == "(brak)" )
                        {
                            filtrdef = "";
                            if (cmbfiltr.Items[1].ToString() == "#tymczasowy")
                                cmbfiltr.Items.Remove(new CmbItmStr("#tymczasowy", "#tymczasowy"));
                        }
                        CmbItmStr selekt = (CmbItmStr)cmbfiltr.SelectedItem;
                        // "*" becomes the SQL wildcard "%" and quotes are doubled so the text
                        // stays inside the literal. With "~", a leading "%" is added unless one is
                        // already there, and a "%" is always added at the end. So "=" with Kow
                        // gives LIKE 'Kow%' and "~" gives LIKE '%Kow%'.
                        String szukaj = txtfiltr.Text.Replace("*", "%").Replace("'", "''");
                        if (cmbznak.Text == "~" && szukaj.Substring(0, 1) != "%")
                            szukaj = "%" + szukaj;
                        // The column comes from the item's Value with "__" changed to "."; for
                        // example, sd__nazwa becomes sd.nazwa. The condition starts with " and "
                        // so that it extends komWHERE.
                        filtr += " and " + selekt.Value.ToString().Replace("__", ".") + " LIKE '" + szukaj + "%' ";
                    }
                }
            }
            // -----------------------------------------------------------------------------

            // uruchomienie komendy SQL
            tablica.Clear();
            // filtrdef is added straight after the WHERE clause, so a stored filter's SQL must
            // itself continue that clause.
            String komenda = komSELECT + komWHERE + filtr + " " + filtrdef + komORDER;
            try
            {
                // A new adapter with only a connection string opens and closes its own connection
                // inside Fill.
                adapter = new OleDbDataAdapter(komenda, ParBaza.BazaConStr);
                adapter.Fill(tablica);
                
                // odczyt w grid lub pracuj na newrekord
                if (par_forid > 0 & gridpos > 0 | par_nowy)
                {
                    recindex = bindWIDOK.Find("arc_id", par_forid);
                    if (recindex < 0) recindex = 0;

                    if (gridpos > 0)
                    {
                        // lista
                        gridWIDOK.ClearSelection();
                        bindWIDOK.Position = recindex;
                        gridWIDOK.FirstDisplayedScrollingRowIndex = gridpos;
                    }
                }
                else if (par_forid > 0 & recindex > 0 & recindex < gridWIDOK.Rows.Count)
                {
                    // edytuj rekord
                    bindWIDOK.Position = recindex;
                }
                // odznaczenie poprzedniego
                if (gridWIDOK.SelectedRows.Count > 0)
                {
                    // The old selection is cleared before the row at recindex is marked, so
                    // exactly one row is selected after a reload.
                    gridWIDOK.SelectedRows[0].Selected = false;
                    if (recindex >= 0 & recindex < gridWIDOK.Rows.Count)
                    {
                        gridWIDOK.Rows[recindex].Selected = true;
                    }
                }

                if (gridWIDOK.Rows.Count > 0)
                {
                    if (recindex == 0)
                    {
                        gridWIDOK.Rows[0].Selected = true;
                    }
                    else
                    {
                        if (gridWIDOK.SelectedRows.Count > 0)
                        {
                            // When the selected row's arc_id differs from the one asked for, no
                            // selection is left rather than a wrong one.
                            long forid = (long)gridWIDOK.SelectedRows[0].Cells["arc_id"].Value;
                            if (forid != par_forid)
                            {
                                gridWIDOK.ClearSelection();
                            }
                        }
                    }

                    // Print preview is offered only when the result has rows.
                    butKarDrukuj.Enabled = true;
                }
                else
                {
                    butKarDrukuj.Enabled = false;
                }

                // wydruk tabeli
                if (pan_panel.Visible && pan_panel.Tag.ToString() == "wydruk")
                {
                    WydrukKartoteka("kartoteka");
                }
            }
            catch (Exception e)
            {
                SystemFunctions.ErrorHandler(e, "Błąd połączenia lub błędna komenda SQL", komenda);
                return false;
            }

            Cursor.Current = Cursors.Default;
            return true;
		}

        /// <summary>
        /// Closes the view, then moves the navigation tree to the node "wid0".
        /// </summary>
        private void butDokZamknij_Click(object sender, EventArgs e)
        {
            Close();
            FunProg.TreeMenuSelectNode(akt_treemenu, "wid0");
        }

        private void cmbfiltr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbfiltr.Text.Length > 0)
            {
                // Stored filters and "(brak)" need no typed value, so the text box is hidden. The
                // button's text changes to "Definiuj...", which butzastosuj_Click checks to decide
                // whether to open the filter dialog.
                if (cmbfiltr.Text.Substring(0, 1) == "#" || cmbfiltr.Text == "(brak)")
                {
                    cmbznak.Visible = false;
                    txtfiltr.Visible = false;
                    txtfiltr.Clear();
                    butzastosuj.Text = "Definiuj...";
                }
                else
                {
                    cmbznak.Visible = true;
                    txtfiltr.Visible = true;
                    butzastosuj.Visible = true;
                    butzastosuj.Text = "Zastosuj";
                }

                // This reload is skipped while blok_odswiez is set, as it is during UstawWidok and
                // KartotekaOdswiezFiltr.
                KartotekaOdswiez(0, false);
            }
        }
        
        private void zmbznakrowna_Click(object sender, EventArgs e)
        {
            cmbznak.Text = "=";
        }

        private void cmbznakpodobna_Click(object sender, EventArgs e)
        {
            cmbznak.Text = "~";
        }

        /// <summary>
        /// The button's text is what selects the action, so it must match the literal set in
        /// cmbfiltr_SelectedIndexChanged.
        /// </summary>
        private void butzastosuj_Click(object sender, EventArgs e)
        {
            if (butzastosuj.Text == "Definiuj...")
            {
                akt_filtr.nazwa = cmbfiltr.Text;
                // Gives the dialog this form, the grid's columns and the current filter, and shows
                // it without blocking.
                dlgFiltr okno = new dlgFiltr(this, this.akt_rodzaj, gridWIDOK.Columns, akt_filtr);
                okno.Show(this);
            }
            else
                KartotekaOdswiez(0, false);
        }

        private void txtfiltr_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                KartotekaOdswiez(0, false);
        }

        /// <summary>
        /// rej_numer is sorted by rej_order. The test sorts ascending when the current order is
        /// descending or names another column, and descending otherwise. Starting from " ORDER BY
        /// rej_order ", a click on rej_numer gives " ORDER BY rej_order DESC", and a second click
        /// gives ascending again.
        /// </summary>
        private void gridWIDOK_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            String kname = gridWIDOK.Columns[e.ColumnIndex].Name;
            if (kname == "rej_numer")
                kname = "rej_order";
            if (komORDER.IndexOf("DESC") > 0 | komORDER.IndexOf(kname) < 0)
            {
                komORDER = " ORDER BY " + kname;
            }
            else
            {
                komORDER = " ORDER BY " + kname + " DESC";
            }
            KartotekaOdswiez(0, false);
        }
        private void mnuWIDOKOdswiez_Click(object sender, EventArgs e)
        {
            KartotekaOdswiez(0, false);
        }
        /// <summary>
        /// Hides the right-hand toolbar and opens a 240-pixel search panel for this grid;
        /// ZamknijPanel shows the toolbar again.
        /// </summary>
        private void mnuWIDOKZnajdz_Click(object sender, EventArgs e)
        {
            toolKartoteka.Visible = false;
            pan_panel.Width = 240;
            pan_panel.Update();
            this.Parent.Update();
            SystemFunctions.ZasobnikZnajdzOtworz(pan_panel, pan_wczytaj, this, "kartoteka", gridWIDOK);

            pan_panel.Visible = true;
            pan_wczytaj.Parent.Update();
            this.Update();
        }

        /// <summary>
        /// Called with the panel type and its source. Closing search shows the toolbar again.
        /// Closing print keeps it hidden when the source was "dokument" and shows it otherwise.
        /// </summary>
        public void ZamknijPanel(String opcja, String zrodlo)
        {
            if (opcja == "znajdz")
                toolKartoteka.Visible = true;
            if (opcja == "wydruk")
            {
                if (zrodlo == "dokument")
                {
                    toolKartoteka.Visible = false;
                    this.Update();
                }
                else
                    toolKartoteka.Visible = true;
            }
            
            this.Update();
        }

        /// <summary>
        /// Hides the shared host panels so they do not stay open over other views, then saves the
        /// current filter choice.
        /// </summary>
        void karWIDOK_FormClosing(object sender, FormClosingEventArgs e)
        {
            pan_panel.Visible = false;
            pan_wczytaj.Visible = false;
            PoczatkoweZapisz();
        }

        private void mnuWIDOKWyglad_Click(object sender, EventArgs e)
        {
            // zapisz wygląd grid, szerokość, kolejność kolumn i sortowanie
            DialogResult dr = MessageBox.Show(this, "Zapamiętany zostanie wygląd tablicy. Zapisane zostaną " +
                    "ustawienia kolejności i szerokości kolumn oraz porządek sortowania" + "\n" +
                    "[Tak] - zapamiętać wygląd okna" + "\n" +
                    "[Nie] - przywrócić ustawienia standardowe" + "\n" +
                    "[Anuluj] - rezygnacja z operacji",
                "Wygląd okna", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes stores the current layout under the view name; No, as the prompt says, resets it
            // to the standard; Cancel does nothing.
            if (dr == DialogResult.Yes)
            { SystemFunctions.WygladGridZapisz(akt_rodzaj, gridWIDOK, "1", "0"); }
            else if (dr == DialogResult.No)
            { SystemFunctions.WygladGridZapisz(akt_rodzaj, gridWIDOK, "0", "0"); }
        }

        private void butKarDrukuj_Click(object sender, EventArgs e)
        {
            WydrukKartoteka("kartoteka");
        }
        private void mnuWIDOKWydrukKar_Click(object sender, EventArgs e)
        {
            WydrukKartoteka("kartoteka");
        }
        /// <summary>
        /// Fills a ParametryRaportu from the current view, selection, SQL and filter, and opens the
        /// print panel. akt_treemenu must have a selected node, and adapter must have run at least
        /// once.
        /// </summary>
        public void WydrukKartoteka(String opcja_from)
        {
            toolKartoteka.Visible = false;
            // pobranie danych kartoteki do listy kartoteka i dalej przekazanie parametrów raportu
            ParametryRaportu repar;
            repar.raprodzaj = akt_rodzaj;
            repar.rapnazwa = akt_rodzaj;
            repar.rej_id = 0;
            repar.dok_id = 0;
            repar.rej_nrod = "";
            repar.rej_nrdo = "";
            repar.rej_docs = "";
            // The numbers come from the first and last entries of SelectedRows. The arc_id list is
            // filled only when more than one row is selected, because KartotekaSelectedCells
            // returns "" for a single row.
            if (gridWIDOK.SelectedRows.Count > 0)
            {
                repar.rej_nrod = gridWIDOK.SelectedRows[0].Cells["rej_numer"].Value.ToString();
                repar.rej_nrdo = gridWIDOK.SelectedRows[gridWIDOK.SelectedRows.Count - 1].Cells["rej_numer"].Value.ToString();
                repar.rej_docs = KartotekaSelectedCells(gridWIDOK, "arc_id");
            }
            repar.raptytul = akt_rodzaj;

            repar.karnazwa = this.Name;
            repar.kartreepath = akt_treemenu.SelectedNode.FullPath;
            // This is the SQL of the last refresh, filter and order included, because
            // KartotekaOdswiez replaces the adapter each time.
            repar.karkomenda = adapter.SelectCommand.CommandText;
            repar.karokno = this;
            repar.rapfiltr = SystemFunctions.ComboFiltrOpis(cmbfiltr.Text, cmbznak.Text, txtfiltr.Text);

            // dane_raportu - dane z tabeli rapor do kontrolowania parametrów raportu
            repar.baza_nazwa = "";
            repar.baza_login = "";
            repar.baza_haslo = "";

            SystemFunctions.ZasobnikWydrukOtworz(pan_panel, pan_wczytaj, this, opcja_from, repar);
            pan_panel.Visible = true;
        }

        /// <summary>
        /// Joins the given column's values from the selected rows with commas, in SelectedRows
        /// order; for example, arc_ids 5 and 9 give "5,9". Returns "" when fewer than two rows are
        /// selected.
        /// </summary>
        private String KartotekaSelectedCells(DataGridView grid, String kol_nazwa)
        {
            String resultlist = "";

            if (grid.SelectedRows.Count > 1)
            {
                foreach (DataGridViewRow wiersz in grid.SelectedRows)
                {
                    resultlist += (String)wiersz.Cells[kol_nazwa].Value.ToString() + ",";
                }
                if (resultlist.Length > 0)
                    resultlist = resultlist.Substring(0, resultlist.Length - 1);
            }
            return resultlist;
        }
        /// <summary>
        /// The open, save and send items need plik_id, which only the attached-files query returns,
        /// so they and their separator show only in that view.
        /// </summary>
        private void mnuWIDOK_Opening(object sender, CancelEventArgs e)
        {
            mnuWIDOKOtworz.Visible = (akt_rodzaj == "Załączone pliki") ? true : false;
            mnuWIDOKZapisz.Visible = (akt_rodzaj == "Załączone pliki") ? true : false;
            mnuWIDOKWyslij.Visible = (akt_rodzaj == "Załączone pliki") ? true : false;
            mnuWIDOKSep1.Visible = (akt_rodzaj == "Załączone pliki") ? true : false;
       }
        /// <summary>
        /// Moves the tree to node "pdx0", then hands the arc_id to every open form named karARDOK.
        /// If there is none, nothing is shown.
        /// </summary>
        private void mnuWIDOKPokazDok_Click(object sender, EventArgs e)
        {
            if (gridWIDOK.SelectedRows.Count < 1) { return; }
            Int64 id_archiwum = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["arc_id"].Value);
            FunProg.TreeMenuSelectNode(akt_treemenu, "pdx0");
            this.Update();
            foreach (Form okno in Application.OpenForms)
            {
                if (okno.Name == "karARDOK")
                {
                    karARDOK frmArc = (karARDOK)okno;
                    frmArc.KartotekaPokazDok(id_archiwum);
                }
            }
        }
        private void gridWIDOK_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click opens the file only in the attached-files view. The handler is passed
            // null because it does not read its event arguments.
            if (akt_rodzaj == "Załączone pliki")
                mnuWIDOKOtworz_Click(sender, null);
        }
        private void mnuWIDOKOtworz_Click(object sender, EventArgs e) // otwórz plik w folderze tymczasowym
        {
            if (gridWIDOK.SelectedRows.Count < 1) { return; }
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The file lives in the register's own database, so its name, login and encoded
                // password are first read from arc_rejestry using the row's rej_id.
                Int64 id_rejestry = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["rej_id"].Value);
                Int64 id_plik = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["plik_id"].Value);
                String komenda = "SELECT baza_nazwa, baza_login, baza_haslo FROM arc_rejestry WHERE rej_id = " + id_rejestry.ToString();
                OleDbDataReader readrek = FunBaza.ExecuteReader(komenda);
                if (readrek != null)
                {
                    readrek.Read();
                    String bnazwa = readrek["baza_nazwa"].ToString();
                    String blogin = readrek["baza_login"].ToString();
                    // The stored password is decoded with the login as the second argument before
                    // it is used.
                    String bhaslo = FunHas.HasloDekoduj(readrek["baza_haslo"].ToString(), blogin);
                    // The reader is closed before the attachment is fetched, which opens its own
                    // connection with the register's credentials.
                    readrek.Close();
                    readrek.Dispose();

                    String fnazwa = gridWIDOK.SelectedRows[0].Cells["p__nazwa"].Value.ToString();
                    // The stored name is passed through PlikNazwaValid, then appended straight to
                    // FolderTemp, so FolderTemp must end with a directory separator.
                    fnazwa = SystemFunctions.PlikNazwaValid(fnazwa);
                    fnazwa = ParProg.FolderTemp + fnazwa;
                    System.IO.Stream fs = FunBaza.ZalacznikFromDatabase(id_plik, bnazwa, blogin, bhaslo);
                    FunBaza.StreamToFile(fnazwa, fs);
                    // The file is opened only if writing the stream produced a file on disk.
                    if (System.IO.File.Exists(fnazwa))
                    {
                        SystemFunctions.PlikOtworz(fnazwa);
                    }
                }

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu pliku.", "");
            }
        }
        /// <summary>
        /// Uses the same credential lookup and temp-folder copy as opening a file, then lets the
        /// user save a copy elsewhere. The temp file is not deleted here.
        /// </summary>
        private void mnuWIDOKZapisz_Click(object sender, EventArgs e)
        {
            if (gridWIDOK.SelectedRows.Count < 1) { return; }
            try
            {
                Int64 id_rejestry = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["rej_id"].Value);
                Int64 id_plik = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["plik_id"].Value);
                String komenda = "SELECT baza_nazwa, baza_login, baza_haslo FROM arc_rejestry WHERE rej_id = " + id_rejestry.ToString();
                OleDbDataReader readrek = FunBaza.ExecuteReader(komenda);
                if (readrek != null)
                {
                    readrek.Read();
                    String bnazwa = readrek["baza_nazwa"].ToString();
                    String blogin = readrek["baza_login"].ToString();
                    String bhaslo = FunHas.HasloDekoduj(readrek["baza_haslo"].ToString(), blogin);
                    readrek.Close();
                    readrek.Dispose();

                    String fnazwa = gridWIDOK.SelectedRows[0].Cells["p__nazwa"].Value.ToString();
                    fnazwa = SystemFunctions.PlikNazwaValid(fnazwa);
                    fnazwa = ParProg.FolderTemp + fnazwa;
                    System.IO.Stream fs = FunBaza.ZalacznikFromDatabase(id_plik, bnazwa, blogin, bhaslo);
                    FunBaza.StreamToFile(fnazwa, fs);
                    if (System.IO.File.Exists(fnazwa))
                    {
                        SaveFileDialog sf = new SaveFileDialog();
                        sf.Title = "Zapisz plik jako...";

                        String fname = System.IO.Path.GetFileName(fnazwa);
                        sf.FileName = System.IO.Path.GetFileNameWithoutExtension(fname);
                        String extenfp = System.IO.Path.GetExtension(fname).ToLower();
                        // Offers only the file's own extension. Image types add PDF as a second
                        // filter; for example, skan.TIF gives "Plik (*.tif)|*.tif|Plik
                        // (*.pdf)|*.pdf".
                        sf.Filter = "Plik (*" + extenfp + ")|*" + extenfp;
                        if (extenfp == ".jpg" | extenfp == ".jpeg" | extenfp == ".tif" | extenfp == ".tiff" |
                            extenfp == ".gif" | extenfp == ".bmp" | extenfp == ".png")
                        {
                            sf.Filter += "|Plik (*.pdf)|*.pdf";
                        }
                        if (sf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            this.Update();
                            // kopiuj na dysk
                            if (sf.FileName.Length > 0)
                            {
                                try
                                {
                                    Cursor.Current = Cursors.WaitCursor;
                                    fname = sf.FileName;
                                    // FilterIndex counts from 1, so 2 is the added PDF choice: the
                                    // image is converted and the extension changed. Otherwise the
                                    // temp copy is copied over any existing file.
                                    if (sf.FilterIndex == 2)
                                    {
                                        fname = System.IO.Path.ChangeExtension(fname, ".pdf");
                                        SystemFunctions.PlikGrafToPdf(fnazwa, fname);
                                    }
                                    else
                                    {
                                        System.IO.File.Copy(fnazwa, fname, true);
                                    }
                                    Cursor.Current = Cursors.Default;
                                }
                                catch (Exception exp)
                                {
                                    SystemFunctions.ErrorHandler(exp, "Błąd kopiowania pliku", "");
                                }
                            }
                        }
                        sf.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu pliku.", "");
            }
        }
        /// <summary>
        /// Fetches the attachment into the temp folder as the open action does, then starts a new
        /// e-mail with no recipient, the file name as subject and the file attached.
        /// </summary>
        private void mnuWIDOKWyslij_Click(object sender, EventArgs e)
        {
            if (gridWIDOK.SelectedRows.Count < 1) { return; }
            try
            {
                Int64 id_rejestry = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["rej_id"].Value);
                Int64 id_plik = Convert.ToInt64(gridWIDOK.SelectedRows[0].Cells["plik_id"].Value);
                String komenda = "SELECT baza_nazwa, baza_login, baza_haslo FROM arc_rejestry WHERE rej_id = " + id_rejestry.ToString();
                OleDbDataReader readrek = FunBaza.ExecuteReader(komenda);
                if (readrek != null)
                {
                    readrek.Read();
                    String bnazwa = readrek["baza_nazwa"].ToString();
                    String blogin = readrek["baza_login"].ToString();
                    String bhaslo = FunHas.HasloDekoduj(readrek["baza_haslo"].ToString(), blogin);
                    readrek.Close();
                    readrek.Dispose();

                    String fnazwa = gridWIDOK.SelectedRows[0].Cells["p__nazwa"].Value.ToString();
                    fnazwa = SystemFunctions.PlikNazwaValid(fnazwa);
                    fnazwa = ParProg.FolderTemp + fnazwa;
                    System.IO.Stream fs = FunBaza.ZalacznikFromDatabase(id_plik, bnazwa, blogin, bhaslo);
                    FunBaza.StreamToFile(fnazwa, fs);
                    if (System.IO.File.Exists(fnazwa))
                    {
                        String[] plik = new String[1] { fnazwa };
                        String nazwa = ""; String tresc = "";
                        nazwa = System.IO.Path.GetFileName(plik[0]);
                        tresc = "Wysyłam plik: " + nazwa;
                        SystemFunctions.EMailOtworzNowy("", nazwa, tresc, plik);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu pliku.", "");
            }
        }

        /// <summary>
        /// The form is put back to maximized every time it is activated, so it always fills its
        /// host.
        /// </summary>
        private void karWIDOK_Activated(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;
        }
        #endregion
    }
}
