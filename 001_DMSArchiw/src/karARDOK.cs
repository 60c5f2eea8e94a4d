/*
 * Lists archive documents in a grid and edits one document at a time in a side panel of the same
 * window. The grid (gridARDOK, bound through bindFORMS to tablica) is filled by KartotekaOdswiez.
 * It builds its SQL from komSELECT, the scope JOIN and WHERE that KartotekaWarunek derives from
 * ParRej, an optional typed column filter, a saved filter and komORDER. A new entry runs
 * DokumentAllClear, RejestryPopulate, RejestrUstaw and UstawDokumenty, while an existing record
 * goes through DokumentAllWczytaj. The enabled state of butZastosuj acts as the pending-changes
 * flag, and DokumentMoznaZamknac checks it before a document is replaced or closed. The flags
 * blok_start and blok_rowenter are raised around programmatic refills, and blok_odswiez turns a
 * refresh into a no-op.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using WIA;
using PdfSharp.Pdf.IO;


/*****************************************************************************/
/**********       Funkcje dla: karARDOK
/*****************************************************************************/
namespace DMSArchiw
{
    public partial class karARDOK : Form
    {
        /// <summary>
        /// Reloads the list and then restores selection, scroll offset, button states and any open
        /// print panel. par_forid is the arc_id to reselect, and par_nowy forces that lookup after
        /// the reload. Returns false when refreshing is blocked, when filter text has no column
        /// chosen, or when the query throws; otherwise it returns true.
        /// </summary>
        private bool KartotekaOdswiez(long par_forid, bool par_nowy)
        {
            // This early return happens before the wait cursor is set, so nothing needs restoring.
            if (blok_odswiez)
            {
                return false;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Reloading the list must not change the pending-changes state of the open document,
            // so the flag is saved here and put back after a successful run.
            bool Blok = butZastosuj.Enabled;
            int Pozycja = 0;
            if (par_forid > 0)
            {
                // The old binding position is kept for the case where the grid was not scrolled
                // and the record is not looked up again by id.
                Pozycja = bindFORMS.Position;
                if (gridARDOK.CurrentRow != null)
                {
                    if (par_forid == 0 & gridARDOK.SelectedRows.Count > 0)
                    {
                        par_forid = (long)gridARDOK.SelectedRows[0].Cells["arc_id"].Value;
                    }
                }
            }
            // Row index at the top of the visible area. Only a value above 0, meaning the grid was
            // scrolled, triggers the lookup by id and the scroll restore further down.
            int gridtop = gridARDOK.FirstDisplayedScrollingRowIndex;
            // budowa filtru
            string war_join, war_where = KartotekaWarunek(out war_join);
            string war_filtr = "";
            // Filter text without a column is rejected before any SQL runs, and focus moves to the
            // column list.
            if (txtfiltr.Text != "" & cmbfiltr.SelectedItem == null)
            {
                MessageBox.Show(null, "Wybierz kolumnę, do której zastosowany zostanie filtr i spróbuj ponownie.", "Błąd filtrowania", MessageBoxButtons.OK, MessageBoxIcon.Error);
                cmbfiltr.Focus(); return false;
            }
            if (cmbfiltr.SelectedIndex >= 0)
            {
                // The entry "(brak)" means no saved filter. Entries starting with "#" are saved
                // filters whose SQL text is appended verbatim after the WHERE part.
                if (cmbfiltr.Text == "(brak)") war_filtr = "";
                else if (cmbfiltr.Text.Substring(0, 1) == "#")
                {
                    if (cmbfiltr.Text == "#tymczasowy")
                    {
                        // "#tymczasowy" takes its text from the current temporary filter held in
                        // akt_filtr.
                        war_filtr = akt_filtr.komenda;
                    }
                    else
                    {
                        CmbItmStr itm = (CmbItmStr)cmbfiltr.SelectedItem;
                        war_filtr = itm.Value.ToString();
                    }
                }
                else if (txtfiltr.Text.Length > 0 & cmbfiltr.SelectedItem != null)
                {
                    // Typing "(brak)" removes the "#tymczasowy" entry from the column list when it
                    // sits at index 1.
                    if (txtfiltr.Text == "(brak)")
                    {
                        war_filtr = "";
                        if (cmbfiltr.Items[1].ToString() == "#tymczasowy")
                            cmbfiltr.Items.Remove(new CmbItmStr("#tymczasowy", "#tymczasowy"));
                    }
                    CmbItmStr itm = (CmbItmStr)cmbfiltr.SelectedItem;
                    // Single quotes are doubled for the SQL literal and "*" becomes the SQL
                    // wildcard "%". For example, "ab*c" becomes "ab%c", and a "%" is always
                    // appended, so the match is by prefix.
                    string val = txtfiltr.Text.Replace("'", "''").Replace("*", "%");
                    // The "~" operator turns the prefix match into a contains match. For example,
                    // "ab" gives "LIKE '%ab%'" instead of "LIKE 'ab%'". val cannot be empty here
                    // because the text length was checked above.
                    if (cmbznak.Text == "~" & val.Substring(0, 1) != "%")
                        val = "%" + val;
                    // "Parametry" searches the values of the document's fields through a join to
                    // arc_dokumenty_pola. Other items hold a column name with "__" standing for
                    // the alias dot, so "d__dok_numer" becomes "d.dok_numer".
                    if (itm.Value == "Parametry")
                    {
                        war_join = war_join + "JOIN arc_dokumenty_pola as p ON p.arc_id = d.arc_id ";
                        war_where = war_where + " and p.wartosc LIKE '" + val + "%' ";
                    }
                    else
                        war_where = war_where + " and " + itm.Value.ToString().Replace("__", ".") + " LIKE '" + val + "%' ";
                }
            }
            tablica.Clear();
            // Order of the parts: select list, joins, WHERE with the appended LIKE conditions,
            // saved filter text, ORDER BY.
            string polkom = komSELECT + war_join + war_where + " " + war_filtr + komORDER;
            try
            {
                // The adapter is kept in a field because its command text is handed to the print
                // panel further down.
                adapter = new OleDbDataAdapter(polkom, ParBaza.BazaConStr);
                // The flag is up only while Fill repopulates the bound table. The catch block
                // clears it too, so an exception never leaves it set.
                blok_rowenter = true;
                adapter.Fill(tablica);
                blok_rowenter = false;
                // Locates the record by arc_id when the grid had been scrolled or a new record is
                // expected. Find returns -1 for an id absent from the new result, which falls back
                // to the first row. For example, par_forid 57 with gridtop 10 selects row 57's
                // position and scrolls back to row 10.
                if ((par_forid > 0 & gridtop > 0) || par_nowy)
                {
                    Pozycja = bindFORMS.Find("arc_id", par_forid); if (Pozycja < 0) Pozycja = 0;
                    if (gridtop > 0)
                    {
                        gridARDOK.ClearSelection();
                        bindFORMS.Position = Pozycja; gridARDOK.FirstDisplayedScrollingRowIndex = gridtop;
                    }
                }
                else if (par_forid > 0 & Pozycja > 0 & Pozycja < gridARDOK.Rows.Count)
                    bindFORMS.Position = Pozycja;
                // pozycja ramki i styl wierszy
                if (gridARDOK.SelectedRows.Count > 0)
                {
                    // Replaces the old selection frame with the row at the remembered position, if
                    // that position still exists.
                    gridARDOK.SelectedRows[0].Selected = false;
                    if (Pozycja >= 0 & Pozycja < gridARDOK.Rows.Count) gridARDOK.Rows[Pozycja].Selected = true;
                }
                if (gridARDOK.Rows.Count > 0)
                {
                    // Position 0 always selects the first row and applies row access rules for it,
                    // passing the number of selected rows.
                    if (Pozycja == 0)
                    {
                        gridARDOK.Rows[0].Selected = true;
                        RowUstawDostep(0, gridARDOK.SelectedRows.Count);
                    }
                    else if (gridARDOK.SelectedRows.Count > 0)
                    {
                        // When the selected row is not the requested record, the selection is
                        // cleared so no unrelated document looks chosen.
                        long fcolid = (long)gridARDOK.SelectedRows[0].Cells["arc_id"].Value;
                        if (fcolid != par_forid) gridARDOK.ClearSelection();
                    }
                    // Printing the list only needs rows, while edit, view and delete below need a
                    // selected row.
                    butKarDrukuj.Enabled = true;
                }
                else butKarDrukuj.Enabled = false;
                // przyciski
                if (gridARDOK.SelectedRows.Count > 0)
                {
                    butKarEdycja.Enabled = true;
                    butKarPodglad.Enabled = true;
                    butKarUsun.Enabled = true;
                }
                else
                {
                    butKarEdycja.Enabled = false;
                    butKarPodglad.Enabled = false;
                    butKarUsun.Enabled = false;
                }
                // aktualizacja panelu wydruku
                if (pan_panel.Visible && pan_panel.Tag.ToString() == "wydruk")
                {
                    // An open print panel is refreshed to match the new list. A document report
                    // gets parameters from the selection, and any other report kind reprints the
                    // list.
                    panWydruk pan_wydruk = (panWydruk)pan_panel.Controls["panWydruk"];
                    if (pan_wydruk.RapRodzaj == "dokument")
                    {
                        // Defaults give the report defined values when nothing is selected.
                        ParametryRaportu pardok = new ParametryRaportu();
                        pardok.dok_id = 0; pardok.raptytul = ""; 
                        pardok.rej_nrod = ""; pardok.rej_nrdo = ""; pardok.rej_docs = "";
                        if (gridARDOK.SelectedRows.Count > 0)
                        {
                            pardok.dok_id = (long)gridARDOK.SelectedRows[0].Cells["arc_id"].Value;
                            // The number range runs from the first to the last selected row.
                            // rej_docs carries the arc_id of every selected row, joined by
                            // KartotekaSelectedCells.
                            pardok.rej_nrod = gridARDOK.SelectedRows[0].Cells["dok_numer"].Value.ToString();
                            pardok.rej_nrdo = gridARDOK.SelectedRows[gridARDOK.SelectedRows.Count - 1].Cells["dok_numer"].Value.ToString();
                            pardok.rej_docs = KartotekaSelectedCells(gridARDOK, "arc_id");
                            pardok.raptytul = gridARDOK.SelectedRows[0].Cells["sd__nazwa"].Value.ToString() + " Nr " + gridARDOK.SelectedRows[0].Cells["dok_numer"].Value.ToString();
                        }
                        pardok.rej_id = ParRej.rej_id;
                        pardok.raprodzaj = "dokument";
                        pardok.rapnazwa = "Dokument";
                        pardok.rapfiltr = "";
                        pardok.rej_id = ParRej.rej_id;
                        pardok.karnazwa = this.Name;
                        // The report receives the exact SQL that filled the grid, so it prints the
                        // same records.
                        pardok.karkomenda = adapter.SelectCommand.CommandText;
                        // Assumes the tree menu has a selected node at this point.
                        pardok.kartreepath = akt_treemenu.SelectedNode.FullPath;
                        pardok.karokno = this;
                        pardok.baza_nazwa = ParRej.baza_nazwa;
                        pardok.baza_login = ParRej.baza_login;
                        pardok.baza_haslo = ParRej.baza_haslo;
                        pan_wydruk.RaportOdczyt(pardok, false);
                    }
                    else
                        WydrukKartoteka("kartoteka");
                }
            }
            catch (Exception e)
            {
                // On failure the error handler is shown the failing SQL. The cursor and the saved
                // pending-changes state are not restored on this path.
                blok_rowenter = false;
                SystemFunctions.ErrorHandler(e, "Błąd połączenia lub wykonania komendy SQL", polkom);
                return false;
            }
            butZastosuj.Enabled = Blok;
            Cursor.Current = Cursors.Default;
            return true;
        }


        /// <summary>
        /// Moves the grid to the record with the given arc_id within the rows already loaded, after
        /// clearing the current selection.
        /// </summary>
        public void KartotekaPokazDok(long par_arcid)
        {
            int Pozycja = bindFORMS.Find("arc_id", par_arcid);
            gridARDOK.ClearSelection();
            bindFORMS.Position = Pozycja; 
        }


        /// <summary>
        /// Turns the current scope in ParRej into SQL. rej_rodzaj takes p, g or r and grupa_rodzaj
        /// takes d or u. Every fragment starts with " And" so the final step can swap that for
        /// WHERE. war_join is set only for scopes that need the history table.
        /// </summary>
        private string KartotekaWarunek(out string war_join)
        {
            war_join = "";
            string war_where = "";
            if (ParRej.rej_rodzaj == "p" & ParRej.grupa_rodzaj == "d")
            {
                // An empty child list filters on id -1 rather than leaving the list unrestricted.
                // The value "wszystkie" adds no condition at all.
                if (ParRej.rej_children.Length == 0) 
                    war_where = " And d.rej_id = -1 ";
                else if (ParRej.rej_children.ToString() != "wszystkie")
                    war_where = " And d.rej_id in (" + ParRej.rej_children.ToString() + ")"; 
            }
            else if (ParRej.rej_rodzaj == "p" & ParRej.grupa_rodzaj == "u")
            {
                // In this scope the children are author user ids, but an empty list still filters
                // on register id -1.
                if (ParRej.rej_children.Length == 0)
                    war_where = " And d.rej_id = -1 ";
                else
                    war_where = " And d.user_id_wpr in (" + ParRej.rej_children.ToString() + ")"; 
            }
            else if (ParRej.grupa_rodzaj == "d" & ParRej.rej_rodzaj == "g")
            {
                // Filters by register group through alias r, which the select text in komSELECT
                // must provide.
                war_where = " And r.grupa_id = " + ParRej.grupa_id.ToString();
            }
            else if (ParRej.grupa_rodzaj == "d" & ParRej.rej_rodzaj == "r")
            {
                // A single register, narrowed to one document type when ParRej.dok_id is set.
                war_where = " And d.rej_id = " + ParRej.rej_id.ToString();
                if (ParRej.dok_id > 0)
                    war_where += " And d.dok_id = " + ParRej.dok_id.ToString();
            }
            else if (ParRej.grupa_rodzaj == "u" & ParRej.rej_rodzaj == "g")
            {
                // Authors come from the group's user list in rej_wargrup, and an empty list
                // filters on author -1.
                if (ParRej.rej_wargrup.Length == 0)
                    war_where = " And d.user_id_wpr = -1 "; 
                else if (ParRej.rej_obieg == "w")
                    war_where = " And d.user_id_wpr in (" + ParRej.rej_wargrup.ToString() + ")";
                else
                    war_where = " And d.user_id_wpr in (" + ParRej.rej_wargrup.ToString() + ")";
            }
            else if (ParRej.grupa_rodzaj == "u" & ParRej.rej_rodzaj == "r")
            {
                // The single-user scope depends on rej_obieg. "w" means documents the user
                // entered. "m" means history entries addressed to the user (user_id_do) that are
                // active today. "d" means active entries where h.user_id is the user. Any other
                // value means documents the user entered that also match one of those two. Active
                // means data_od <= today <= data_do by day, so an entry from yesterday to tomorrow
                // passes with 1 >= 0 and 1 >= 0.
                if (ParRej.rej_obieg == "w")
                    war_where = " And d.user_id_wpr = " + ParRej.user_id.ToString();
                else if (ParRej.rej_obieg == "m")
                {
                    war_join = "JOIN arc_dokumenty_historia as h ON h.arc_id = d.arc_id ";
                    war_where = " And DATEDIFF(day,h.data_od,GETDATE()) >=0 And DATEDIFF(day,GETDATE(),h.data_do) >= 0 And h.user_id_do = " + ParRej.user_id.ToString();
                }
                else if (ParRej.rej_obieg == "d")
                {
                    war_join = "JOIN arc_dokumenty_historia as h ON h.arc_id = d.arc_id ";
                    war_where = " And DATEDIFF(day,h.data_od,GETDATE()) >=0 And DATEDIFF(day,GETDATE(),h.data_do) >= 0 And h.user_id = " + ParRej.user_id.ToString();
                }
                else
                {
                    // The inner JOIN keeps only documents that have at least one history row.
                    war_join = "JOIN arc_dokumenty_historia as h ON h.arc_id = d.arc_id ";
                    war_where = " And d.user_id_wpr = " + ParRej.user_id.ToString();
                    war_where = war_where + " And (( DATEDIFF(day,h.data_od,GETDATE()) >=0 And DATEDIFF(day,GETDATE(),h.data_do) >= 0 " +
                        " And h.user_id_do = " + ParRej.user_id.ToString() + " ) ";
                    war_where = war_where + " Or ( DATEDIFF(day,h.data_od,GETDATE()) >=0 And DATEDIFF(day,GETDATE(),h.data_do) >= 0 " +
                        " And h.user_id = " + ParRej.user_id.ToString() + ")) ";
                }
            }
            // Substring(4) removes the leading " And". For example, " And d.rej_id = 5" becomes
            // "WHERE  d.rej_id = 5". An empty scope returns an empty string.
            if (war_where.Length > 0) war_where = "WHERE " + war_where.Substring(4);
            return war_where;
        }


        /// <summary>
        /// Fills the document-type list with the types allowed in the chosen register. The
        /// register's "dokumenty" column holds a comma-separated list of dok_id values, which is
        /// used in IN. When ParRej.dok_id is set, that single type replaces the list. With no
        /// register, no allowed types, or a SelectedValue whose text is "DMSArchiw.CmbItmNumVal",
        /// the list is emptied.
        /// </summary>
        private void UstawDokumenty()
        {
            if (cmbrejestr.SelectedValue != null)
            {
                if (cmbrejestr.SelectedValue.ToString() != "DMSArchiw.CmbItmNumVal")
                {
                    string polkom = "SELECT dokumenty FROM arc_rejestry WHERE rej_id = " + cmbrejestr.SelectedValue.ToString();
                    string dokumenty = FunBaza.ExecuteSelectStr(polkom, "");
                    if (ParRej.dok_id > 0)
                    {
                        dokumenty = ParRej.dok_id.ToString();
                    }
                    if (dokumenty.Length > 0)
                    {
                        polkom = "SELECT dok_id, nazwa, symbol FROM slo_dokumenty WHERE dok_id IN (" + dokumenty + ") ORDER BY nazwa";
                        // blok_start stays up only for the time the list is being refilled.
                        blok_start = true;
                        FunBaza.ComboBoxPopulate(cmbdokument, polkom, "", "-1");
                        blok_start = false;
                    }
                    else
                    {
                        // DataSource is detached first because WinForms throws when Items of a
                        // data-bound combo box are changed.
                        cmbdokument.DataSource = null;
                        cmbdokument.Items.Clear();
                    }
                }
                else
                {
                    cmbdokument.DataSource = null;
                    cmbdokument.Items.Clear();
                }
            }
            else
            {
                cmbdokument.DataSource = null;
                cmbdokument.Items.Clear();
            }
        }


        /// <summary>
        /// Fills the register list for a new document. Personal and user-group scopes use the
        /// user's register list from ParBaza.UserWproRejestry: "" filters on -1 and "wszystkie"
        /// means every register. A group scope lists the group's registers, further restricted only
        /// when that user list is a concrete list. Otherwise only the current register is listed
        /// and preselected.
        /// </summary>
        private void RejestryPopulate()
        {
            string polkom = "";
            string where = "";
            if (ParRej.rej_rodzaj == "p" || ParRej.grupa_rodzaj == "u")
            {
                if (ParBaza.UserWproRejestry == "") where = " WHERE rej_id = -1";
                else if (ParBaza.UserWproRejestry != "wszystkie") where = " WHERE rej_id IN (" + ParBaza.UserWproRejestry + ")";
                polkom = "SELECT rej_id, nazwa FROM arc_rejestry " + where + " ORDER BY nazwa";
                FunBaza.ComboBoxPopulate(cmbrejestr, polkom, "", "-1");
            }
            else if (ParRej.rej_rodzaj == "g")
            {
                if (!(ParBaza.UserWproRejestry == "" | ParBaza.UserWproRejestry == "wszystkie"))
                    where = " And rej_id IN (" + ParBaza.UserWproRejestry + ") ";
                polkom = "SELECT rej_id, nazwa FROM arc_rejestry WHERE grupa_id = " + ParRej.grupa_id.ToString() + where + "  ORDER BY nazwa";
                FunBaza.ComboBoxPopulate(cmbrejestr, polkom, "", "-1");
            }
            else
            {
                polkom = "SELECT rej_id, nazwa FROM arc_rejestry WHERE rej_id = " + ParRej.rej_id.ToString() + " ORDER BY nazwa";
                FunBaza.ComboBoxPopulate(cmbrejestr, polkom, "", "-1");
                FunBaza.ComboBoxSetValue(cmbrejestr, ParRej.rej_id.ToString());
            }
        }


        /**
        Ustala wartości wszystkich komponentów związanych z rejestrem na podstawie rejestru wybranego w cmbrejestr
        */
        private void RejestrUstaw()
        {
            // These placeholders remain when no register row is read, so a proposed number then
            // shows them.
            ParRej.rej_symbol = "?REJ";
            ParRej.dok_symbol = "?DOK";
            // No selection, or a SelectedValue whose text is the item type name, gives register id
            // 0.
            if (cmbrejestr.SelectedValue == null) ParDok.rej_id = 0;
            else if (cmbrejestr.SelectedValue.ToString() == "DMSArchiw.CmbItmNumVal") ParDok.rej_id = 0;
            else ParDok.rej_id = Convert.ToInt32(cmbrejestr.SelectedValue.ToString());
            string polkom = "SELECT * FROM arc_rejestry WHERE rej_id = " + ParDok.rej_id.ToString();
            OleDbDataReader Czyt = FunBaza.ExecuteReader(polkom);
            // When the reader is null or finds no row, the other ParRej numbering and database
            // fields keep the values of the previously set register.
            if (Czyt != null && Czyt.Read())
            {
                ParRej.rej_symbol = Czyt["symbol"].ToString();
                ParRej.num_szablon = Czyt["numer_szablon"].ToString();
                ParRej.num_zerowanie = Czyt["numer_zerowanie"].ToString();
                // NULL flags are read as false.
                ParRej.num_edycja = (Convert.IsDBNull(Czyt["numer_edycja"])) ? false : Convert.ToBoolean(Czyt["numer_edycja"]);
                ParRej.num_auto = (Convert.IsDBNull(Czyt["numer_auto"])) ? false : Convert.ToBoolean(Czyt["numer_auto"]);
                ParRej.baza_nazwa = Czyt["baza_nazwa"].ToString();
                ParRej.baza_login = Czyt["baza_login"].ToString();
                ParRej.baza_haslo = Czyt["baza_haslo"].ToString();
                // The stored password is passed with the login to FunHas.HasloDekoduj. The result
                // is what later goes to the print parameters.
                ParRej.baza_haslo = FunHas.HasloDekoduj(ParRej.baza_haslo, ParRej.baza_login);
            }
            // The reader is closed before FunProg.DokNumerRejNowy, which may query the database.
            if (Czyt != null) Czyt.Close();
            if (ParRej.num_edycja)
            {
                txtrej_numer.ReadOnly = false; txtrej_numer.TabStop = true;
            }
            else
            {
                txtrej_numer.ReadOnly = true; txtrej_numer.TabStop = false;
            }
            // Proposes the next register number from the register, date, symbols, template and
            // reset rule. ParDok.dok_order is passed by ref, so the ordering value can be updated
            // together with the number.
            txtrej_numer.Text = FunProg.DokNumerRejNowy(ParDok.rej_id, txtrej_data.Value,
                ParRej.rej_symbol, ParRej.dok_symbol, ParBaza.UserKomSymbol, ParBaza.UserSymbol,
                ParDok.dys_id, ParRej.num_szablon, ParRej.num_zerowanie, ref ParDok.dok_order);
            // With automatic numbering the document number copies the register number and is
            // locked. Otherwise it is typed by hand.
            if (ParRej.num_auto)
            {
                txtdok_numer.ReadOnly = true; txtdok_numer.TabStop = false;
                txtdok_numer.Text = txtrej_numer.Text;
            }
            else
            {
                txtdok_numer.ReadOnly = false; txtdok_numer.TabStop = true;
            }
        }


        /**
        Resetuje wszystkie parametry aktualnego dokumentu do warości początkowych
        */
        private bool DokumentAllClear()
        {
            // Resets the document state and its controls for a new entry. The Tag "nowy"
            // distinguishes it from "poprawa", which DokumentAllWczytaj sets for a loaded record.
            ParDok.arc_id = 0;
            ParDok.dok_obieg = 0;
            ParDok.dok_obieg_max = 0;
            ParDok.dok_order = "";
            ParDok.dok_status = "Otwarte";
            ParDok.mod_zrodla = false;
            // A new document belongs to the logged-in user.
            ParDok.user_id_wpr = ParBaza.UserID;
            this.Tag = "nowy";
            gridPola.Tag = "";
            akt_poprawa = false;
            txtrej_data.Value = DateTime.Today;
            txtdok_numer.Text = "";
            txtdok_status.Text = ParDok.dok_status;
            txtdok_data.Value = DateTime.Today;
            txtuser_wpr.Text = ParBaza.UserNazwaGrupa;
            cmbrejestr.Enabled = true;
            txtrej_data.Enabled = true;
            cmbdokument.Enabled = true;
            txtdok_data.Enabled = true;
            butZapisz.Enabled = true;
            txtSkanNazwa.Text = "";
            lstPliki.Items.Clear();
            tabDokument.Text = "Nowe archiwum";
            ParDok.dok_edycja = true;
            gridObieg.Rows.Clear();
            txtrej_numer.Text = "";
            txtdok_numer.Text = "";
            txtdok_nazwa.Text = "";
            txtdok_dotyczy.Text = "";
            txtdok_uwagi.Text = "";
            txtdok_akta.Text = "";
            txtmod_data.Text = "";
            txtmod_user.Text = "";
            // Clearing the flag means DokumentMoznaZamknac will not prompt about an empty form.
            // The method always returns true.
            butZastosuj.Enabled = false;
            butDostep.Enabled = false;
            butStatus.Enabled = false;
            mdi_parent.StatusText("");
            return true;
        }


        // ustawia okno w wymiarach dopasowanych dla panelu menu
        public void ZamknijDokument()
        {
            // Restores the document panel, leaving szer_dokument pixels to the right of the
            // splitter.
            splitFORMS.Enabled = true;
            toolDokument.Visible = true;
            splitFORMS.SplitterDistance = this.Width - szer_dokument;
            this.Update();
        }


        // ustawia okno w wymiarach dopasowanych maksymalnego wymiaru pola menu i przycisków 
        public void ZamknijPanel(string opcja, string zrodlo)
        {
            // "znajdz" hides the document panel and shows the list toolbar. "wydruk" from a
            // document brings the document panel back. "wydruk" from elsewhere only shows both
            // toolbars again.
            if (opcja == "znajdz")
            {
                splitFORMS.Panel2Collapsed = true; toolKartoteka.Visible = true;
            }
            if (opcja == "wydruk")
            {
                if (zrodlo == "dokument")
                {
                    toolKartoteka.Visible = false;
                    splitFORMS.Panel2Collapsed = false;
                    splitFORMS.SplitterDistance = this.Width - szer_dokument;
                    this.Update();
                }
                else
                {
                    toolDokument.Visible = true;
                    toolKartoteka.Visible = true;
                }
            }
            this.Update();
        }


        // blokuje lub odblokowuje panel dokumentu
        private void BlokujDokument(bool par_blok)
        {
            // Passing true disables the tree menu and collapses the list panel, so only the
            // document panel stays usable.
            akt_treemenu.Enabled = !par_blok;
            splitFORMS.Panel1.Enabled = !par_blok;
            splitFORMS.Panel1Collapsed = par_blok;
        }


        private void mnuFORMSNowy_Click(object sender, EventArgs e)
        {
            // The menu item shares the new-document logic with its toolbar button.
            butKarNowy_Click(sender, e);
        }

        private void butKarNowy_Click(object sender, EventArgs e)
        {
            // Stops when the user cancels the save prompt or the save fails.
            if (!DokumentMoznaZamknac()) return;
            Cursor.Current = Cursors.WaitCursor;
            PanelZamknij("wydruk");
            this.Update();
            tabFORMS.SelectedIndex = 0;
            DokumentAllClear();
            butDokWydruk.Enabled = false;
            // RejestryPopulate must fill cmbrejestr before RejestrUstaw and UstawDokumenty read
            // its SelectedValue. blok_start stays raised across all four setup calls.
            blok_start = true;
            RejestryPopulate();
            RejestrUstaw();
            UstawDokumenty();
            UstawDokument();
            blok_start = false;
            blok_podglad = false;
            UstawDokumentWidok();
            toolKartoteka.Visible = false;
            // The document panel gets about 520 px when the split is wider than 550 px. For
            // example, a width of 1000 puts the splitter at 480.
            if (splitFORMS.Width > 550) splitFORMS.SplitterDistance = splitFORMS.Width - 520;
            splitFORMS.Panel2Collapsed = false;
            tabDok.SelectedIndex = 0;
            splitFORMS.Update();
            this.Update();
            // Cleared again after setup so the freshly initialised form starts without pending
            // changes.
            butZastosuj.Enabled = false;
            cmbrejestr.Focus();
            Cursor.Current = Cursors.Default;
        }


        /// <summary>
        /// Closes and disposes the first hosted panel form whose Tag equals opcja, then stops
        /// searching. The host panel is hidden whether or not anything matched.
        /// </summary>
        private void PanelZamknij(string opcja)
        {
            if (pan_panel.Controls.Count > 0)
            {
                foreach (Control pan in pan_panel.Controls)
                {
                    if (pan.Tag != null && pan.Tag.ToString() == opcja)
                    {
                        Form fpan = (Form)pan; fpan.Close(); fpan.Dispose();
                        pan_panel.Tag = "";
                        break;
                    }
                }
            }
            pan_panel.Visible = false;
        }


        /**
        Ustala odległość okna formularza od krawędzi ekranu, dzięki czemu formularz jest dopasowany do zawartości.
        Ustala szerokość kolumny pól do standardu formularza i szerokość pola Nazwa pola.
        */
        private void UstawDokumentWidok()
        {
            // A saved splitter position from ParProg takes priority. Otherwise the document panel
            // gets szer_dokument pixels, if the window is wide enough.
            lstPliki.View = ParProg.DokListaWidok;
            if (ParProg.DokOknoSzerokosc > 0)
            {
                splitFORMS.SplitterDistance = ParProg.DokOknoSzerokosc;
            }
            else if (this.Width - szer_dokument > 0)
            {
                splitFORMS.SplitterDistance = this.Width - szer_dokument;
            }
            if (ParProg.DokOknoSzerKolPola > 0)
            {
                // The field-name column width is applied only when a preference is stored.
                gridPola.Columns["colParNazwa"].Width = ParProg.DokOknoSzerKolPola;
            }
            panSkaner.Visible = ParProg.DokOknoPanelSkanera;
            lstPliki.View = ParProg.DokListaWidok;
        }


        /// <summary>
        /// Double-click, view and edit all go through the same handler. The record's status then
        /// decides between editing and read-only viewing.
        /// </summary>
        private void gridFORMS_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            butKarEdycja_Click(sender, e);
        }


        private void mnuFORMSPodglad_Click(object sender, EventArgs e)
        {
            butKarPodglad_Click(sender, e);
        }


        private void butKarPodglad_Click(object sender, EventArgs e)
        {
            butKarEdycja_Click(sender, e);
        }


        private void mnuFORMSEdycja_Click(object sender, EventArgs e)
        {
            butKarEdycja_Click(sender, e);
        }


        private void butKarEdycja_Click(object sender, EventArgs e)
        {
            // Does nothing without a selected row. The pending-changes check runs before the
            // current document is replaced.
            if (gridARDOK.SelectedRows.Count == 0) return;
            if (!DokumentMoznaZamknac()) return; 
            PanelZamknij("wydruk");
            this.Update();
            long par_forid = (long)gridARDOK.SelectedRows[0].Cells["arc_id"].Value;
            DokumentAllWczytaj(par_forid);
            UstawDokumentWidok();
            toolKartoteka.Visible = false;
            if (splitFORMS.Width > 550) splitFORMS.SplitterDistance = splitFORMS.Width - 520;
            splitFORMS.Panel2Collapsed = false;
            tabDok.SelectedIndex = 0;
            splitFORMS.Update();
            this.Update();
        }


        /**
        Odczytuje dane dokumentu z tablicy arc_dokumenty
        @param par_forid - wskaźnik na rekord
        @return Jeżeli rekord nie został odczytany, to zwraca False.
        */
        private bool DokumentAllWczytaj(long par_forid)
        {
            // The register of an existing document is fixed, so the register controls are
            // disabled. The print button is enabled before the read is even known to succeed.
            Cursor.Current = Cursors.WaitCursor;
            cmbrejestr.Enabled = false;
            txtrej_numer.Enabled = false;
            txtrej_data.Enabled = false;
            butDokWydruk.Enabled = true;
            string polkom = "SELECT * FROM arc_dokumenty WHERE arc_id = " + par_forid.ToString();
            OleDbDataReader Czyt = FunBaza.ExecuteReader(polkom);
            // There are three outcomes. A row found loads the form and returns true. No row
            // returns false after only closing the reader. A null reader resets the form, warns
            // the user, refreshes the list and returns false.
            if (Czyt != null)
            {
                if (Czyt.Read())
                {
                    butZapisz.Text = "Zapisz";
                    this.Tag = "poprawa";
                    akt_poprawa = true;
                    ParDok.arc_id = par_forid;
                    ParDok.rej_id = (int)Czyt["rej_id"];
                    ParDok.dok_id = (int)Czyt["dok_id"];
                    ParDok.dok_status = Czyt["dok_status"].ToString();
                    ParDok.dok_order = Czyt["rej_order"].ToString();
                    ParDok.user_id_wpr = (int)Czyt["user_id_wpr"];
                    // blok_start stays raised while controls are filled from the record and is
                    // cleared near the end of the successful path.
                    blok_start = true;
                    txtrej_data.Value = (DateTime)Czyt["rej_data"];
                    txtrej_numer.Text = Czyt["rej_numer"].ToString();
                    txtdok_numer.Text = Czyt["dok_numer"].ToString();
                    txtdok_data.Value = (DateTime)Czyt["dok_data"];
                    txtdok_status.Text = Czyt["dok_status"].ToString();
                    // A closed document gets a grey file list. The status-button state set here is
                    // overwritten by the rule applied further down.
                    if (txtdok_status.Text == "Zamknięte")
                    {
                        lstPliki.BackColor = Color.WhiteSmoke;
                        if (!ParBaza.UserAdmin) butStatus.Enabled = false;
                    }
                    else
                    {
                        lstPliki.BackColor = SystemColors.Window;
                        butStatus.Enabled = true;
                    }
                    txtdok_nazwa.Text = Czyt["dok_nazwa"].ToString();
                    txtdok_dotyczy.Text = Czyt["dok_dotyczy"].ToString();
                    txtdok_uwagi.Text = Czyt["dok_uwagi"].ToString();
                    txtdok_akta.Text = Czyt["dok_akta"].ToString();
                    txtmod_data.Text = Czyt["mod_data"].ToString();
                    txtmod_user.Text = "";
                    int mod_user_id = 0;
                    // The modifying user is looked up only when a modification date is present.
                    if (txtmod_data.Text.Length > 0)
                    {
                        mod_user_id = Convert.ToInt32(Czyt["mod_user_id"]);
                        polkom = "SELECT symbol FROM db_users WHERE user_id = " + mod_user_id.ToString();
                        txtmod_user.Text = FunBaza.ExecuteSelectStr(polkom, "");
                    }
                    // The reader is closed before the next queries run on the database.
                    Czyt.Close();
                    polkom = "SELECT rej_id, nazwa FROM arc_rejestry WHERE rej_id = " + ParDok.rej_id.ToString();
                    FunBaza.ComboBoxPopulate(cmbrejestr, polkom, "", "-1");
                    FunBaza.ComboBoxSetValue(cmbrejestr, ParDok.rej_id.ToString());
                    // Fills the ParRej connection fields for this register's file database through
                    // out parameters. Those fields are used for the size query below and for
                    // printing.
                    FunBaza.BazaPlikow(ParDok.rej_id, out ParRej.baza_nazwa, out ParRej.baza_login, out ParRej.baza_haslo);
                    polkom = "SELECT dok_id, nazwa, symbol FROM slo_dokumenty WHERE dok_id = " + ParDok.dok_id.ToString();
                    FunBaza.ComboBoxPopulate(cmbdokument, polkom, "", "-1");
                    FunBaza.ComboBoxSetValue(cmbdokument, ParDok.dok_id.ToString());
                    UstawDokument();
                    // A closed document is forced read-only. Otherwise the current
                    // ParDok.dok_edycja value decides.
                    if (ParDok.dok_status == "Zamknięte") ParDok.dok_edycja = false;
                    if (ParDok.dok_edycja)
                    {
                        tabDokument.Text = "Edycja archiwum"; lstPliki.LabelEdit = true;
                        cmbdokument.Enabled = true;
                    }
                    else
                    {
                        tabDokument.Text = "Podgląd archiwum"; lstPliki.LabelEdit = false;
                        cmbdokument.Enabled = false;
                    }
                    txtdok_data.Enabled = ParDok.dok_edycja;
                    butZapisz.Enabled = ParDok.dok_edycja;
                    panSkaner.Enabled = ParDok.dok_edycja;
                    txtdok_numer.ReadOnly = !(ParDok.dok_edycja);
                    txtdok_akta.ReadOnly = !(ParDok.dok_edycja);
                    txtdok_dotyczy.ReadOnly = !(ParDok.dok_edycja);
                    txtdok_nazwa.ReadOnly = !(ParDok.dok_edycja);
                    txtdok_uwagi.ReadOnly = !(ParDok.dok_edycja);
                    DokumentPolaOdczyt(ParDok.arc_id, ParDok.dok_edycja);
                    DokumentPlikiOdczyt(ParDok.arc_id);
                    DokumentHistoriaOdczyt(ParDok.arc_id);
                    // The status change is allowed for editable documents, for users with access
                    // to all registers, or when the register id appears in the user's list.
                    // Wrapping the list in commas prevents partial matches: ",12,30," does not
                    // contain ",3,", so register 3 is not matched by 30.
                    butStatus.Enabled = (ParDok.dok_edycja | ParBaza.UserWproRejestry == "wszystkie" | ("," + ParBaza.UserWproRejestry + ",").Contains("," + ParDok.rej_id.ToString() + ","));
                    txtdok_data.Enabled = ParDok.dok_edycja;
                    cbNieZamykaj.Visible = ParDok.dok_edycja;
                    butZastosuj.Enabled = ParDok.dok_edycja;
                    lstPliki.Enabled = ParDok.dok_edycja;
                    polkom = "SELECT COALESCE(g.nazwa,'') + ' / ' +  u.nazwa FROM db_users AS u LEFT JOIN db_users_grupy AS g ON u.grupa_id = g.grupa_id WHERE u.user_id = " + ParDok.user_id_wpr.ToString();
                    txtuser_wpr.Text = FunBaza.ExecuteSelectStr(polkom, "");
                    string rozmiar = FunBaza.BazaRozmiar(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, ParRej.baza_nazwa, ParRej.baza_login, ParRej.baza_haslo);
                    mdi_parent.StatusText("Rozmiar bazy rejestru: " + rozmiar);
                    blok_start = false;
                    // Ends the load with no pending changes, even though the edit state enabled
                    // the button a few lines earlier.
                    butZastosuj.Enabled = false;
                    Cursor.Current = Cursors.Default;
                    return true;
                }
                else
                {
                    Czyt.Close();
                    Cursor.Current = Cursors.Default;
                    return false;
                }
            }
            else
            {
                Cursor.Current = Cursors.Default;
                // Releases any window-update lock before the message box is shown.
                SystemFunctions.LockWindowUpdate((IntPtr)0);
                DokumentAllClear();
                RejestryPopulate();
                MessageBox.Show((IWin32Window)this, "Brak aktualnego rekordu. Kartoteka zostanie automatycznie odświeżona.",
                    "Błąd wczytywania danych", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Reloads the list without any record to reselect.
                KartotekaOdswiez(0, false);
                this.Tag = "";
                return false;
            }
        }


        private void butDokZamknij_Click(object sender, EventArgs e)
        {
            // Moving focus to butAnuluj first lets the edited control's leave and validation
            // events fire before the unsaved-change check.
            butAnuluj.Focus();
            if (!DokumentMoznaZamknac()) return;
            butAnuluj_Click(sender, e);
        }


        private void butAnuluj_Click(object sender, EventArgs e)
        {
            // An open side panel is hidden and the list and document areas are unlocked again.
            if (pan_panel.Visible)
            {
                pan_panel.Visible = false;
                splitFORMS.Enabled = true;
                toolDokument.Visible = true;
                BlokujDokument(false);
            }
            toolKartoteka.Visible = true;
            // Collapsing Panel2 returns to the list. Clearing the flag drops pending changes
            // without saving, which is why callers run DokumentMoznaZamknac first.
            splitFORMS.Panel2Collapsed = true;
            butZastosuj.Enabled = false;
            this.Update();
        }


        // Czy dokument można zamknąć, tzn. czy został zmieniony bez zapisu
        public bool DokumentMoznaZamknac()
        {
            // An enabled butZastosuj means unsaved changes. Cancel restores the flag and returns
            // false. Yes saves and returns false if the save fails. No discards the changes and
            // returns true.
            if (butZastosuj.Enabled == true)
            {
                butZastosuj.Enabled = false;
                DialogResult result = MessageBox.Show(this, "Archiwum: " + ParRej.dok_symbol +
                    " Nr " + txtdok_numer.Text + " zostało zmienione. Zapisać zmiany?",
                    "Zapis archiwum", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Cancel)
                {
                    butZastosuj.Enabled = true;
                    return false;
                }
                else if (result == DialogResult.Yes)
                {
                    tabDokument.Refresh();
                    tabDokument.Update();
                    // zapisanie aktualnego dokumentu - musi zwrócić True 
                    if (!DokumentAllZapisz(false)) return false;
                }
                butZastosuj.Enabled = false;
                tabDokument.Refresh();
                tabDokument.Update();
                butZastosuj.Enabled = false;
            }
            return true;
        }

        
        /// <summary>
        /// Closes the document without prompting, because the pending-changes flag is cleared
        /// first.
        /// </summary>
        public void DokumentZamknij()
        {
            butZastosuj.Enabled = false;
            butAnuluj_Click(null, null);
        }


        /// <summary>
        /// Opens the pan_wczytaj panel 600 px wide, narrows the splitter to 20 % of the width and
        /// disables the split container. For example, a width of 1000 puts the splitter at 200.
        /// </summary>
        private void butDokKontrahent_Click(object sender, EventArgs e)
        {
            toolDokument.Visible = false;
            pan_wczytaj.Width = 600;
            pan_wczytaj.Visible = true;
            splitFORMS.SplitterDistance = (int)(0.2 * splitFORMS.Width);
            splitFORMS.Enabled = false;
            WczytajOtworz();
            this.Update();
        }


        private void mnuFORMSWydrukDok_Click(object sender, EventArgs e)
        {
            // From the menu, the document print needs a selected row. The toolbar button below
            // starts it without that check.
            if (gridARDOK.SelectedRows.Count > 0)
                WydrukDokument("kartoteka");
        }


        private void butKarDrukuj_Click(object sender, EventArgs e)
        {
            WydrukDokument("kartoteka");
        }


        private void butDokWydruk_Click(object sender, EventArgs e)
        {
            // Without a selected row, this button closes the document through the normal
            // unsaved-change check instead of printing.
            if (gridARDOK.SelectedRows.Count > 0)
                WydrukDokument("dokument");
            else butDokZamknij_Click(sender, e);
        }


    }
}
