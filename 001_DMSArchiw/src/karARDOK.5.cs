using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DMSArchiw
{
    partial class karARDOK
    {
        private Panel pan_wczytaj;
        private Panel pan_panel;
        private mdiMenu mdi_parent;
        private TreeView akt_treemenu;
        private DataTable tablica;
        private OleDbDataAdapter adapter;
        private ParametryFiltra akt_filtr;
        // width of the document panel at the right of the list
        private int szer_dokument = 520;
        // true while an archive read from the database is open (false for a new one)
        private bool akt_poprawa = false;
        // stop the change handlers while the code fills the controls
        private bool blok_start = false;
        private bool blok_odswiez = true;
        private bool blok_rowenter = false;
        private bool blok_podglad = false;

        /// <summary>
        /// The tree node shown and the register of the open archive.
        /// </summary>
        public ParametryRejestru ParRej;

        /// <summary>
        /// The open archive.
        /// </summary>
        public ParametryDokumentu ParDok;

        /// <summary>
        /// The name the saved filters of this list are kept under (db_filtry.widok).
        /// </summary>
        private const string akt_widok = "Archiwa";

        /// <summary>
        /// Made by mdiMenu for the chosen tree node, which it passes again to UstawRejestr right
        /// after showing the form.
        /// </summary>
        public karARDOK(Panel par_wczytaj, mdiMenu par_mdi, Panel par_panel, TreeView par_treemenu, int par_id, string par_tag,
            string par_nazwa, string par_sciezka, string par_mode, int par_m2typ, string par_m2, string par_m4, int par_wynik,
            string par_wnazwa, string par_rejestry)
        {
            InitializeComponent();
            pan_wczytaj = par_wczytaj;
            mdi_parent = par_mdi;
            pan_panel = par_panel;
            akt_treemenu = par_treemenu;
            tablica = new DataTable();
            bindFORMS.DataSource = tablica;
            this.Tag = "";
            splitFORMS.Panel2Collapsed = true;
        }

        /// <summary>
        /// Shows the archives of a tree node: a register (or one of its document types), a
        /// register group, the root, or a user node (entered, shared with me, shared by me). An
        /// open archive is closed; the caller has asked about unsaved changes before.
        /// </summary>
        public void UstawRejestr(int par_id, string par_tag, string par_nazwa, string par_sciezka, string par_mode, int par_m2typ,
            string par_m2, string par_m4, int par_wynik, string par_wnazwa, string par_rejestry, bool par_ctrl)
        {
            blok_odswiez = true;
            if (!splitFORMS.Panel2Collapsed)
            {
                butZastosuj.Enabled = false;
                toolKartoteka.Visible = true;
                splitFORMS.Panel2Collapsed = true;
            }
            ParRej.rej_rodzaj = par_mode;
            ParRej.grupa_rodzaj = par_m2;
            ParRej.rej_obieg = par_m4;
            ParRej.grupa_id = par_m2typ;
            ParRej.dok_id = par_wynik;
            ParRej.rej_id = (par_m2 == "d") ? par_id : 0;
            ParRej.user_id = (par_m2 == "u") ? par_id : 0;
            ParRej.rej_wargrup = par_wnazwa;
            ParRej.rej_children = par_rejestry;
            // a register's own file database serves its list print; other nodes have none
            ParRej.baza_nazwa = "";
            ParRej.baza_login = "";
            ParRej.baza_haslo = "";
            if (ParRej.rej_id > 0)
                FunBaza.BazaPlikow(ParRej.rej_id, out ParRej.baza_nazwa, out ParRej.baza_login, out ParRej.baza_haslo);
            Text = par_nazwa;

            blok_odswiez = false;
            KartotekaOdswiez(0, false);
            if (gridARDOK.DataSource == null && tablica.Columns.Count > 0)
            {
                // The grid is bound once the first read has given the table its columns: a grid
                // bound to a table without columns does not add them later (Mono).
                blok_rowenter = true;
                gridARDOK.DataSource = bindFORMS;
                blok_rowenter = false;
                KartotekaKolumny();
                blok_odswiez = true;
                FiltrPopulate();
                cmbfiltr.SelectedIndex = 0;
                blok_odswiez = false;
                FunBaza.ComboBoxPopulate(cmbDostepUser, "SELECT user_id, nazwa FROM db_users ORDER BY nazwa", "(wybierz)", "0");
                KartotekaOdswiez(0, false);
            }
        }

        /// <summary>
        /// Headers of the list's columns; the ids are hidden and the headers sort through komORDER.
        /// </summary>
        private void KartotekaKolumny()
        {
            foreach (DataGridViewColumn kol in gridARDOK.Columns)
            {
                kol.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            gridARDOK.Columns["arc_id"].Visible = false;
            gridARDOK.Columns["rej_order"].Visible = false;
            gridARDOK.Columns["rej_id"].Visible = false;
            gridARDOK.Columns["dok_id"].Visible = false;
            gridARDOK.Columns["user_id_wpr"].Visible = false;
            gridARDOK.Columns["r__symbol"].HeaderText = "Rejestr";
            gridARDOK.Columns["rej_numer"].HeaderText = "Lp. rejestru";
            gridARDOK.Columns["rej_data"].HeaderText = "Data rejestracji";
            gridARDOK.Columns["dok_status"].HeaderText = "Status";
            gridARDOK.Columns["sd__symbol"].HeaderText = "Jednostka (symbol)";
            gridARDOK.Columns["sd__nazwa"].HeaderText = "Nazwa jednostki";
            gridARDOK.Columns["dok_numer"].HeaderText = "Nr, oznaczenie";
            gridARDOK.Columns["dok_data"].HeaderText = "Data utworzenia";
            gridARDOK.Columns["dok_nazwa"].HeaderText = "Tytuł, nazwa materiału";
            gridARDOK.Columns["dok_dotyczy"].HeaderText = "Zawartość";
            gridARDOK.Columns["dok_uwagi"].HeaderText = "Uwagi";
            gridARDOK.Columns["u__symbol"].HeaderText = "Wprowadził";
        }

        /// <summary>
        /// The filter list: "(brak)", the visible columns, "Parametry" (the values of the
        /// archive's fields) and the saved filters.
        /// </summary>
        private void FiltrPopulate()
        {
            SystemFunctions.ComboFiltrPopulate(cmbfiltr, gridARDOK, "arc_id");
            cmbfiltr.Items.Add(new CmbItmStr("Parametry", "Parametry"));
            FunBaza.ComboFiltrPopulate(cmbfiltr, akt_widok);
        }

        /// <summary>
        /// Takes the filter defined in dlgFiltr ("#tymczasowy" or a saved one) and reads the list again.
        /// </summary>
        public bool KartotekaOdswiezFiltr(ParametryFiltra par_filtr)
        {
            blok_odswiez = true;
            akt_filtr = par_filtr;
            if (akt_filtr.odswiez)
                FiltrPopulate();
            if (akt_filtr.nazwa == "#tymczasowy" && cmbfiltr.Items[1].ToString() != "#tymczasowy")
                cmbfiltr.Items.Insert(1, new CmbItmStr("#tymczasowy", "#tymczasowy"));
            int rekindex = cmbfiltr.FindStringExact(akt_filtr.nazwa);
            cmbfiltr.SelectedIndex = (rekindex < 0) ? 0 : rekindex;
            blok_odswiez = false;
            return KartotekaOdswiez(0, false);
        }

        /// <summary>
        /// "Definiuj..." opens the filter dialog, "Zastosuj" reads the list with the typed value.
        /// </summary>
        private void butfiltr_Click(object sender, EventArgs e)
        {
            if (butfiltr.Text == "Definiuj...")
            {
                akt_filtr.nazwa = cmbfiltr.Text;
                dlgFiltr okno = new dlgFiltr(this, akt_widok, gridARDOK.Columns, akt_filtr);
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
        /// The ids of the selected rows joined by commas when more than one row is selected, else "".
        /// </summary>
        private string KartotekaSelectedCells(DataGridView grid, string kol_nazwa)
        {
            string resultlist = "";
            if (grid.SelectedRows.Count > 1)
            {
                foreach (DataGridViewRow wiersz in grid.SelectedRows)
                {
                    resultlist += wiersz.Cells[kol_nazwa].Value.ToString() + ",";
                }
                if (resultlist.Length > 0)
                    resultlist = resultlist.Substring(0, resultlist.Length - 1);
            }
            return resultlist;
        }

        /// <summary>
        /// Sets the list's buttons for the selection and the status menu for the row. With no
        /// archive open, an open row is editable and a closed one only viewed.
        /// </summary>
        private void RowUstawDostep(int par_wiersz, int par_zaznaczone)
        {
            bool jest = (par_zaznaczone > 0 && par_wiersz >= 0 && par_wiersz < gridARDOK.Rows.Count);
            butKarEdycja.Enabled = jest;
            butKarPodglad.Enabled = jest;
            butKarUsun.Enabled = jest;
            if (!jest)
                return;
            DataGridViewRow wiersz = gridARDOK.Rows[par_wiersz];
            StatusMenuUstaw(wiersz);
            if (splitFORMS.Panel2Collapsed || (long)wiersz.Cells["arc_id"].Value == ParDok.arc_id)
                ParDok.dok_edycja = (wiersz.Cells["dok_status"].Value.ToString() != "Zamknięte");
        }

        private void StatusMenuUstaw(DataGridViewRow wiersz)
        {
            if (wiersz.Cells["dok_status"].Value.ToString() == "Otwarte")
                mnuFORMSStatus.Text = "Zamknij archiwum";
            else
                mnuFORMSStatus.Text = "Otwórz archiwum";
        }

        /// <summary>
        /// Entering a row sets its access; with an archive open the row's archive is opened in
        /// its place, once the open one may be closed.
        /// </summary>
        private void gridFORMS_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (blok_rowenter || blok_start || e.RowIndex < 0)
                return;
            if (splitFORMS.Panel2Collapsed)
            {
                RowUstawDostep(e.RowIndex, 1);
                return;
            }
            DataGridViewRow wiersz = gridARDOK.Rows[e.RowIndex];
            long arc_id = (long)wiersz.Cells["arc_id"].Value;
            if (arc_id == ParDok.arc_id || !DokumentMoznaZamknac())
                return;
            RowUstawDostep(e.RowIndex, 1);
            ParDok.dok_edycja = (wiersz.Cells["dok_status"].Value.ToString() != "Zamknięte");
            DokumentAllWczytaj(arc_id);
        }

        private void mnuFORMS_Opening(object sender, CancelEventArgs e)
        {
            bool jest = (gridARDOK.SelectedRows.Count > 0);
            mnuFORMSEdycja.Enabled = jest;
            mnuFORMSPodglad.Enabled = jest;
            mnuFORMSStatus.Enabled = jest;
            mnuFORMSWydrukDok.Enabled = jest;
            if (jest)
                StatusMenuUstaw(gridARDOK.SelectedRows[0]);
        }

        /// <summary>
        /// WierszPola puts a typed cell (list, date, yes/no) in place of a field row's value cell.
        /// Mono's grid inserts such a cell instead of replacing the old one, which would shift the
        /// row's hidden columns; the displaced cell is dropped here.
        /// </summary>
        private void gridPola_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                gridPola.Rows[i].Cells.CollectionChanged += PoleKomorkaWstawiona;
        }

        private void PoleKomorkaWstawiona(object sender, CollectionChangeEventArgs e)
        {
            DataGridViewCellCollection komorki = (DataGridViewCellCollection)sender;
            DataGridViewCell komorka = e.Element as DataGridViewCell;
            if (e.Action == CollectionChangeAction.Add && komorka != null && komorki.Count > gridPola.Columns.Count)
                komorki.RemoveAt(komorka.ColumnIndex + 1);
        }

        private void txtdok_akta_TextChanged(object sender, EventArgs e)
        {
            if (!blok_start && ParDok.dok_edycja)
                butZastosuj.Enabled = true;
        }

        private void txtdok_data_ValueChanged(object sender, EventArgs e)
        {
            if (!blok_start && ParDok.dok_edycja)
                butZastosuj.Enabled = true;
        }

        /// <summary>
        /// Saves the open archive. A new one gets its id and its register number (from the
        /// register's template) inside one transaction, together with its fields; then the
        /// changed files go through dlgZapiszPliki. par_zamknij: the caller closes the archive
        /// (or starts the next one) afterwards; the save is the same. False keeps it open.
        /// </summary>
        private bool DokumentAllZapisz(bool par_zamknij)
        {
            // an archive opened only for viewing is never written
            if (!ParDok.dok_edycja)
            {
                butZastosuj.Enabled = false;
                return true;
            }
            gridPola.EndEdit();
            if (!DokumentSprawdz())
                return false;

            long arc_id = ParDok.arc_id;
            string dok_order = ParDok.dok_order;
            string rej_numer = txtrej_numer.Text;
            string dok_numer = txtdok_numer.Text;
            string sql = "";
            OleDbConnection BazaZapis = null;
            OleDbTransaction transakcja = null;
            try
            {
                FunBaza.TransBegin(ref BazaZapis, ref transakcja);
                if (arc_id == 0)
                {
                    // the number is read again inside the transaction, so two users saving at
                    // once do not get the same one; a number typed where the register allows it stays
                    string numer = FunProg.DokNumerRejNowyInTrans(ParDok.rej_id, txtrej_data.Value, ParRej.rej_symbol, ParRej.dok_symbol,
                        ParBaza.UserKomSymbol, ParBaza.UserSymbol, ParDok.dys_id, ParRej.num_szablon, ParRej.num_zerowanie, ref dok_order,
                        BazaZapis, transakcja);
                    if (!ParRej.num_edycja)
                        rej_numer = numer;
                    if (ParRej.num_auto)
                        dok_numer = rej_numer;
                    sql = "SELECT max(arc_id) FROM arc_dokumenty";
                    arc_id = Convert.ToInt64(FunBaza.ExecuteSelectStrInTrans(sql, "0", BazaZapis, transakcja)) + 1;
                    sql = "INSERT INTO arc_dokumenty (arc_id, rej_id, dok_id, rej_order, rej_numer, rej_data, dok_status, dok_numer, dok_data, " +
                        "dok_nazwa, dok_dotyczy, dok_uwagi, dok_akta, user_id_wpr) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                    ZapiszInTrans(sql, BazaZapis, transakcja, arc_id, ParDok.rej_id, ParDok.dok_id, dok_order, rej_numer, txtrej_data.Value.Date,
                        ParDok.dok_status, dok_numer, txtdok_data.Value.Date, txtdok_nazwa.Text, txtdok_dotyczy.Text, txtdok_uwagi.Text,
                        txtdok_akta.Text, ParDok.user_id_wpr);
                }
                else
                {
                    sql = "UPDATE arc_dokumenty SET dok_id = ?, dok_numer = ?, dok_data = ?, dok_nazwa = ?, dok_dotyczy = ?, dok_uwagi = ?, " +
                        "dok_akta = ?, mod_data = GETDATE(), mod_user_id = ? WHERE arc_id = ?";
                    ZapiszInTrans(sql, BazaZapis, transakcja, ParDok.dok_id, dok_numer, txtdok_data.Value.Date, txtdok_nazwa.Text,
                        txtdok_dotyczy.Text, txtdok_uwagi.Text, txtdok_akta.Text, ParBaza.UserID, arc_id);
                    sql = "DELETE FROM arc_dokumenty_pola WHERE arc_id = ?";
                    ZapiszInTrans(sql, BazaZapis, transakcja, arc_id);
                }
                // fields are numbered 1..n, as the form reads them back by row
                sql = "INSERT INTO arc_dokumenty_pola (arc_id, lp, nazwa, typ, lista, wartosc, wymagane) VALUES (?, ?, ?, ?, ?, ?, ?)";
                int lp = 0;
                foreach (DataGridViewRow wiersz in gridPola.Rows)
                {
                    if (wiersz.Tag == null || wiersz.Tag.ToString() != "pole")
                        continue;
                    lp++;
                    bool wymagane = (Convert.ToString(wiersz.Cells[4].Value) == "True");
                    string nazwa = Convert.ToString(wiersz.Cells[1].Value);
                    // the "*" the form shows after a required field's name is not stored
                    if (wymagane && nazwa.EndsWith("*"))
                        nazwa = nazwa.Substring(0, nazwa.Length - 1);
                    string typ = Convert.ToString(wiersz.Cells[5].Value);
                    ZapiszInTrans(sql, BazaZapis, transakcja, arc_id, lp, nazwa, typ, Convert.ToString(wiersz.Cells[3].Value),
                        PoleWartosc(wiersz.Cells[2].Value, typ), wymagane);
                }
                transakcja.Commit();
            }
            catch (Exception exc)
            {
                if (transakcja != null)
                    transakcja.Rollback();
                if (BazaZapis != null)
                    BazaZapis.Close();
                SystemFunctions.ErrorHandler(exc, "Błąd zapisu archiwum.", sql);
                return false;
            }
            BazaZapis.Close();
            BazaZapis.Dispose();
            transakcja.Dispose();

            ParDok.arc_id = arc_id;
            ParDok.dok_order = dok_order;
            blok_start = true;
            txtrej_numer.Text = rej_numer;
            txtdok_numer.Text = dok_numer;
            blok_start = false;

            if (ParDok.mod_zrodla)
            {
                // the register's password is passed decoded, as RejestrUstaw and BazaPlikow give it
                dlgZapiszPliki dlg = new dlgZapiszPliki();
                bool pliki = dlg.ZapiszPliki(this, lstPliki, ParDok.arc_id, ParDok.rej_id, ParDok.dok_obieg,
                    ParRej.baza_nazwa, ParRej.baza_login, ParRej.baza_haslo);
                dlg.Dispose();
                if (!pliki)
                {
                    butZastosuj.Enabled = true;
                    return false;
                }
                ParDok.mod_zrodla = false;
            }
            butZastosuj.Enabled = false;
            return true;
        }

        /// <summary>
        /// A register and a unit must be chosen and every required field filled.
        /// </summary>
        private bool DokumentSprawdz()
        {
            if (ParDok.rej_id <= 0)
            {
                MessageBox.Show(this, "Wybierz rejestr archiwum.", "Zapis archiwum", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmbrejestr.Focus();
                return false;
            }
            if (!(cmbdokument.SelectedItem is CmbItmNumVal))
            {
                MessageBox.Show(this, "Wybierz jednostkę archiwalną.", "Zapis archiwum", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cmbdokument.Focus();
                return false;
            }
            foreach (DataGridViewRow wiersz in gridPola.Rows)
            {
                if (wiersz.Tag == null || wiersz.Tag.ToString() != "pole" || Convert.ToString(wiersz.Cells[4].Value) != "True")
                    continue;
                object wartosc = wiersz.Cells[2].Value;
                // a yes/no field always holds an answer
                if (!(wartosc is bool) && Convert.ToString(wartosc).Trim().Length == 0)
                {
                    string nazwa = Convert.ToString(wiersz.Cells[1].Value).TrimEnd('*');
                    MessageBox.Show(this, "Pole wymagane \"" + nazwa + "\" nie zostało wypełnione.", "Zapis archiwum",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    tabFORMS.SelectedIndex = 0;
                    tabDok.SelectedIndex = 0;
                    gridPola.ClearSelection();
                    wiersz.Cells[2].Selected = true;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A field's value as stored: "Tak"/"Nie", a short date, a number in the current culture
        /// or the text, as WierszPola reads them back.
        /// </summary>
        private static string PoleWartosc(object wartosc, string typ)
        {
            if (typ == "Tak/Nie")
                return (wartosc is bool && (bool)wartosc) ? "Tak" : "Nie";
            if (wartosc == null || wartosc == DBNull.Value)
                return "";
            if (wartosc is DateTime)
                return ((DateTime)wartosc).ToShortDateString();
            return wartosc.ToString();
        }

        /// <summary>
        /// Runs one statement inside the transaction, the values bound to its "?" markers in order.
        /// </summary>
        private static void ZapiszInTrans(string sql, OleDbConnection con, OleDbTransaction tran, params object[] parametry)
        {
            OleDbCommand cmd = new OleDbCommand(sql, con);
            cmd.Transaction = tran;
            foreach (object wartosc in parametry)
                cmd.Parameters.AddWithValue("?", wartosc ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Deletes the selected archives with their fields, history and files. A closed archive
        /// is kept, and files may be deleted only by an administrator.
        /// </summary>
        private void butKarUsun_Click(object sender, EventArgs e)
        {
            if (gridARDOK.SelectedRows.Count == 0)
                return;
            if (MessageBox.Show(this, "Usunięte zostaną zaznaczone archiwa (" + gridARDOK.SelectedRows.Count.ToString() +
                    ") wraz z parametrami, historią i plikami. Usunąć?", "Usuwanie archiwum",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;
            List<DataGridViewRow> wiersze = new List<DataGridViewRow>();
            foreach (DataGridViewRow wiersz in gridARDOK.SelectedRows)
                wiersze.Add(wiersz);
            foreach (DataGridViewRow wiersz in wiersze)
            {
                if (!DokumentUsun((long)wiersz.Cells["arc_id"].Value, (int)wiersz.Cells["rej_id"].Value,
                        wiersz.Cells["dok_numer"].Value.ToString(), wiersz.Cells["dok_status"].Value.ToString()))
                    break;
            }
            FunProg.TreeMenuLiczbaDokumentowOdswiez(akt_treemenu);
            KartotekaOdswiez(0, false);
        }

        private bool DokumentUsun(long par_arcid, int par_rejid, string par_numer, string par_status)
        {
            if (par_status == "Zamknięte")
            {
                MessageBox.Show(this, "Archiwum Nr " + par_numer + " jest zamknięte i nie może zostać usunięte.", "Usuwanie archiwum",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            List<long> pliki = new List<long>();
            OleDbDataReader dr = FunBaza.ExecuteReader("SELECT plik_id FROM arc_dokumenty_pliki WHERE arc_id = ?", par_arcid);
            if (dr == null)
                return false;
            while (dr.Read())
                pliki.Add(Convert.ToInt64(dr["plik_id"]));
            dr.Close();
            if (pliki.Count > 0 && !ParBaza.UserAdmin)
            {
                MessageBox.Show(this, "Archiwum Nr " + par_numer + " ma załączone pliki. Usunąć pliki z archiwum może tylko użytkownik z uprawnieniami administratora.",
                    "Usuwanie archiwum", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            string sql = "";
            OleDbConnection BazaZapis = null;
            OleDbTransaction transakcja = null;
            try
            {
                FunBaza.TransBegin(ref BazaZapis, ref transakcja);
                foreach (string tabela in new string[] { "arc_dokumenty_pola", "arc_dokumenty_historia", "arc_dokumenty_pliki", "arc_dokumenty" })
                {
                    sql = "DELETE FROM " + tabela + " WHERE arc_id = ?";
                    ZapiszInTrans(sql, BazaZapis, transakcja, par_arcid);
                }
                transakcja.Commit();
                BazaZapis.Close();
                // the files' contents are kept in the register's own database (or the main one)
                if (pliki.Count > 0)
                {
                    string baza_nazwa, baza_login, baza_haslo;
                    FunBaza.BazaPlikow(par_rejid, out baza_nazwa, out baza_login, out baza_haslo);
                    sql = "DELETE FROM arc_dokumenty_pliki_img WHERE plik_id = ?";
                    using (OleDbConnection con = new OleDbConnection(FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, baza_nazwa, baza_login, baza_haslo)))
                    {
                        con.Open();
                        foreach (long plik_id in pliki)
                            ZapiszInTrans(sql, con, null, plik_id);
                    }
                }
            }
            catch (Exception exc)
            {
                if (BazaZapis != null && BazaZapis.State == ConnectionState.Open)
                {
                    transakcja.Rollback();
                    BazaZapis.Close();
                }
                SystemFunctions.ErrorHandler(exc, "Błąd usuwania archiwum.", sql);
                return false;
            }
            if (par_arcid == ParDok.arc_id)
                DokumentZamknij();
            return true;
        }

        /// <summary>
        /// A file row of the list laid out as DokumentPlikiOdczyt lays it and dlgZapiszPliki reads
        /// it: name, author (user id in its Tag), size in kB, date, file id, file (the source path
        /// for a new one).
        /// </summary>
        private ListViewItem ListItemZrodla(long par_plikid, string par_tag, string par_grupa, string par_nazwa, int par_userid,
            string par_usersymbol, string par_plik, long par_rozmiar, DateTime par_data)
        {
            ListViewItem lvi = new ListViewItem();
            lvi.Text = par_nazwa;
            lvi.Tag = par_tag;
            lvi.Group = lstPliki.Groups[par_grupa];
            lvi.SubItems.Add(par_usersymbol);
            lvi.SubItems[1].Tag = par_userid;
            // whole kB, begun ones counted
            lvi.SubItems.Add(((par_rozmiar + 1023) / 1024).ToString() + " kB");
            lvi.SubItems.Add(par_data.ToShortDateString());
            lvi.SubItems.Add(par_plikid.ToString());
            lvi.SubItems.Add(par_plik);
            lvi.ImageIndex = SystemFunctions.IkonyIndeks(lista16, lista32, Path.GetExtension(par_plik).ToLower());
            return lvi;
        }

        /// <summary>
        /// Opens the selected files in the desktop's viewer, a stored one from a temporary copy.
        /// </summary>
        private void menuPlikiOtworz_Click(object sender, EventArgs e)
        {
            if (lstPliki.SelectedItems.Count == 0)
                return;
            foreach (string plik in PlikiTmpZalacznika())
            {
                if (File.Exists(plik))
                    SystemFunctions.PlikOtworz(plik);
            }
        }

        /// <summary>
        /// Removes the selected files: a new one leaves the list, a stored one is marked for
        /// deletion with the next save (administrators only).
        /// </summary>
        private void menuPlikiUsun_Click(object sender, EventArgs e)
        {
            List<ListViewItem> pliki = new List<ListViewItem>();
            foreach (ListViewItem itm in lstPliki.SelectedItems)
                pliki.Add(itm);
            foreach (ListViewItem itm in pliki)
            {
                if (itm.Tag.ToString() == "N")
                {
                    lstPliki.Items.Remove(itm);
                    continue;
                }
                if (!ParBaza.UserAdmin)
                {
                    MessageBox.Show(this, "Usunąć pliki z archiwum może tylko użytkownik z uprawnieniami administratora.", "Usuwanie pliku",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                itm.Tag = "X";
                itm.ForeColor = SystemColors.GrayText;
                itm.Font = new Font(lstPliki.Font, FontStyle.Strikeout);
                ParDok.mod_zrodla = true;
                butZastosuj.Enabled = true;
            }
        }

        /// <summary>
        /// The selected file's name is the title of its image print.
        /// </summary>
        private void lstPliki_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blok_podglad)
                return;
            if (lstPliki.SelectedItems.Count > 0)
                txtSkanNazwa.Tag = lstPliki.SelectedItems[0].Text;
        }

        /// <summary>
        /// The group item moves the selection to the other group; the scanner item shows or hides its panel.
        /// </summary>
        private void menuPliki_Opening(object sender, CancelEventArgs e)
        {
            bool zaznaczone = (lstPliki.SelectedItems.Count > 0);
            menuPlikiOtworz.Enabled = zaznaczone;
            menuPlikiDrukuj.Enabled = zaznaczone;
            menuPlikiUsun.Enabled = zaznaczone && ParDok.dok_edycja;
            menuPlikiGrupa.Enabled = zaznaczone && ParDok.dok_edycja;
            if (zaznaczone && lstPliki.SelectedItems[0].Group == lstPliki.Groups["a"])
            {
                menuPlikiGrupa.Tag = "aktualny";
                menuPlikiGrupa.Text = "Przenieś do nieaktualnych";
            }
            else
            {
                menuPlikiGrupa.Tag = "nieaktualny";
                menuPlikiGrupa.Text = "Przenieś do aktualnych";
            }
            if (panSkaner.Visible)
            {
                menuPlikiSkaner.Tag = "ukryj";
                menuPlikiSkaner.Text = "Ukryj panel skanera";
            }
            else
            {
                menuPlikiSkaner.Tag = "pokaz";
                menuPlikiSkaner.Text = "Pokaż panel skanera";
            }
        }
    }
}
