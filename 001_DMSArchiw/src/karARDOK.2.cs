/*
 * Builds report parameters for printing one document or the whole list, and loads the document
 * editor's field, file and history views from database queries. Choosing a register or document
 * type in the combo boxes resets the document symbol, loads the template fields for a new entry
 * and generates a new register number. The field grid is filled row by row through WierszPola,
 * which swaps the value cell for a combo, calendar or checkbox cell depending on the field type.
 * The apply and save buttons write through DokumentAllZapisz and then refresh the tree counts and
 * the list. The shared flag blok_start is raised around code-driven updates so that the change
 * handlers ignore them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DMSArchiw
{
    partial class karARDOK
    {
        /// <summary>
        /// Prints the selected document. It needs at least one selected row in gridARDOK, because
        /// SelectedRows[0] is read with no check; rej_nrod and rej_nrdo come from the first and
        /// last entries of SelectedRows.
        /// </summary>
        private void WydrukDokument(string opcja_from)
        {
            // The wait cursor is set here and is not reset in this method.
            Cursor.Current = Cursors.WaitCursor;
            butAnuluj.Focus();
            // Hides the list toolbar and collapses the right panel so that the print panel opened
            // below takes over the view.
            toolKartoteka.Visible = false;
            splitFORMS.Panel2Collapsed = true;

            ParametryRaportu rap = new ParametryRaportu();
            rap.raprodzaj = "dokument";
            rap.rapnazwa = "Dokument";
            // These are unboxing casts, so the cells must hold exactly an int and a long, or an
            // InvalidCastException is thrown.
            rap.rej_id = (int)gridARDOK.SelectedRows[0].Cells["rej_id"].Value;
            rap.dok_id = (long)gridARDOK.SelectedRows[0].Cells["arc_id"].Value;
            rap.rej_nrod = gridARDOK.SelectedRows[0].Cells["rej_numer"].Value.ToString();
            rap.rej_nrdo = gridARDOK.SelectedRows[gridARDOK.SelectedRows.Count - 1].Cells["rej_numer"].Value.ToString();
            rap.rej_docs = KartotekaSelectedCells(gridARDOK, "arc_id");
            // The title joins the type name and the document number; for example "Pismo" and "15"
            // give "Pismo Nr 15".
            rap.raptytul = gridARDOK.SelectedRows[0].Cells["sd__nazwa"].Value.ToString() + " Nr " + gridARDOK.SelectedRows[0].Cells["dok_numer"].Value.ToString();
            rap.karnazwa = this.Name;
            // When no tree node is selected, the path falls back to the literal "Rejestr".
            if (akt_treemenu.SelectedNode != null)
            {
                rap.kartreepath = akt_treemenu.SelectedNode.FullPath;
            }
            else
            {
                rap.kartreepath = "Rejestr";
            }
            // Passes the list's current SELECT text so the report can run the same query as the
            // grid.
            rap.karkomenda = adapter.SelectCommand.CommandText;
            rap.karokno = this;
            // A single-document print carries no filter description, unlike WydrukKartoteka.
            rap.rapfiltr = "";

            // The database name, login and password are looked up by the register id of the
            // selected row, written straight into the struct fields through out parameters.
            FunBaza.BazaPlikow(rap.rej_id, out rap.baza_nazwa, out rap.baza_login, out rap.baza_haslo);

            // Opens the print panel with the origin tag and the parameters, then repaints at once
            // so the panel shows before any further work.
            SystemFunctions.ZasobnikWydrukOtworz(pan_panel, pan_wczytaj, this, opcja_from, rap);
            pan_panel.Visible = true;
            pan_wczytaj.Parent.Update();
            this.Update();
        }

        /// <summary>
        /// Menu handler; the origin passed on is "kartoteka".
        /// </summary>
        private void mnuFORMSWydrukKar_Click(object sender, EventArgs e)
        {
            WydrukKartoteka("kartoteka");
        }
        /// <summary>
        /// Prints the whole list. Unlike WydrukDokument, it also works with no selected row: the
        /// number range and document list then stay empty strings.
        /// </summary>
        public void WydrukKartoteka(string opcja_from)
        {
            butAnuluj.Focus();
            toolKartoteka.Visible = false;
            splitFORMS.Panel2Collapsed = true;

            // Declared without new, which compiles only because ParametryRaportu is a struct and
            // every field is assigned before it is passed at the end. A new field added to the
            // struct must also be assigned here.
            ParametryRaportu par;
            par.raprodzaj = "kartoteka";
            par.rapnazwa = "Kartoteka";
            par.rej_id = this.ParRej.rej_id;
            // dok_id 0 means the report is not bound to one document.
            par.dok_id = 0;
            par.rej_nrod = "";
            par.rej_nrdo = "";
            par.rej_docs = "";
            if (gridARDOK.SelectedRows.Count > 0)
            {
                par.rej_nrod = gridARDOK.SelectedRows[0].Cells["rej_numer"].Value.ToString();
                par.rej_nrdo = gridARDOK.SelectedRows[gridARDOK.SelectedRows.Count - 1].Cells["rej_numer"].Value.ToString();
                par.rej_docs = KartotekaSelectedCells(gridARDOK, "arc_id");
            }
            par.raptytul = "Kartoteka";
            par.karnazwa = this.Name;
            if (akt_treemenu.SelectedNode != null)
            {
                par.kartreepath = akt_treemenu.SelectedNode.FullPath;
            }
            else
            {
                par.kartreepath = "Rejestr";
            }
            par.karkomenda = adapter.SelectCommand.CommandText;
            par.karokno = this;
            // The filter description is built from the field, operator and value typed in the
            // filter controls.
            par.rapfiltr = SystemFunctions.ComboFiltrOpis(cmbfiltr.Text, cmbznak.Text, txtfiltr.Text);
            // Database credentials come from the current register's parameters rather than from a
            // lookup.
            par.baza_nazwa = ParRej.baza_nazwa;
            par.baza_login = ParRej.baza_login;
            par.baza_haslo = ParRej.baza_haslo;

            SystemFunctions.ZasobnikWydrukOtworz(pan_panel, pan_wczytaj, this, opcja_from, par);
            pan_panel.Visible = true;
        }

        private void WczytajOtworz()
        {

        }

        /// <summary>
        /// Ignored while blok_start is raised. UstawDokument runs last so that it reads cmbdokument
        /// after the register and document lists have been reset.
        /// </summary>
        private void cmbrejestr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!blok_start)
            {
                RejestrUstaw();
                UstawDokumenty();
                UstawDokument();
            }
        }
        /// <summary>
        /// Ignored while blok_start is raised.
        /// </summary>
        private void cmbdokument_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!blok_start)
            {
                UstawDokument();
            }
        }

        /// <summary>
        /// Applies the chosen document type. It sets the document symbol and type id, loads the
        /// template fields for a new entry, and generates a new register number unless an existing
        /// entry is being corrected.
        /// </summary>
        private void UstawDokument()
        {
            // With no selection, the symbol falls back to "?DOK" and the type id to 0.
            if (cmbdokument.SelectedValue == null)
            {
                ParRej.dok_symbol = "?DOK";
                ParDok.dys_id = 0;
            }
            else if (cmbdokument.SelectedValue.ToString() == "DMSArchiw.CmbItmNumVal")
            {
                ParRej.dok_symbol = "?DOK";
                ParDok.dys_id = 0;
            }
            else
            {
                // Value holds the type id and Value2 the document symbol; dys_id mirrors dok_id.
                CmbItmNumVal itm = (CmbItmNumVal)cmbdokument.SelectedItem;
                ParDok.dok_id = Convert.ToInt32(itm.Value);
                ParDok.dys_id = ParDok.dok_id;
                ParRej.dok_symbol = itm.Value2;
                // Raised so that filling gridPola does not enable the apply button through
                // gridPola_CellValueChanged.
                blok_start = true;
                // Template fields are loaded only for an entry not yet saved (arc_id 0); a stored
                // entry keeps the fields it was saved with.
                if (ParDok.arc_id == 0)
                {
                    // This cast unboxes, so Value must hold an int here, unlike the
                    // Convert.ToInt32 above.
                    DokumentPolaOdczytNowy((int)itm.Value);
                }
                blok_start = false;
                this.Update();
            }
            // dok_order is passed by ref, so the number generator can update the document order
            // along with the returned number.
            if (akt_poprawa == false)
            {
                txtrej_numer.Text = FunProg.DokNumerRejNowy(ParDok.rej_id, txtrej_data.Value, ParRej.rej_symbol, ParRej.dok_symbol, ParBaza.UserKomSymbol, ParBaza.UserSymbol, ParDok.dys_id, ParRej.num_szablon, ParRej.num_zerowanie, ref ParDok.dok_order);
                // With automatic numbering, the document number is a copy of the register number.
                if (ParRej.num_auto)
                {
                    txtdok_numer.Text = txtrej_numer.Text;
                }
                this.Update();
            }

        }
        /// <summary>
        /// Fills gridPola with the field definitions of document type par_dokid for a new entry.
        /// Each row goes to WierszPola with owner id 0 and editing on, so the field's list text
        /// serves as its default.
        /// </summary>
        private void DokumentPolaOdczytNowy(int par_dokid)
        {
            string sql;

            gridPola.Tag = "odczyt";
            // The counter, not the stored lp, becomes the row number. Because the grid is cleared
            // first, row i-1 is always the row WierszPola has just added.
            int i = 0;

            sql = "SELECT lp, nazwa, typ, lista, wymagane FROM slo_dokumenty_pola WHERE dok_id = " + par_dokid.ToString() + " ORDER BY lp ";
            gridPola.Rows.Clear();
            System.Data.OleDb.OleDbDataReader dr = FunBaza.ExecuteReader(sql);
            if (dr != null)
            {
                while (dr.Read())
                {
                    //Lp
                    i = i + 1;
                    //Nazwa
                    string dp_nazwa = dr["nazwa"].ToString();

                    //
                    //Odczyt->Dodanie pola na DataGridView->Edycja
                    //
                    //Typ pola
                    string dp_typ = dr["typ"].ToString();
                    string dp_wartosc = "";
                    string dp_lista = dr["lista"].ToString();
                    //lista wyboru
                    dp_wartosc = dp_lista;

                    dp_wartosc = dp_wartosc.Replace("@UżytkownikNazwa", ParBaza.UserNazwa);
                    dp_wartosc = dp_wartosc.Replace("@UżytkownikStanowisko", ParBaza.UserStanowisko);
                    dp_wartosc = dp_wartosc.Replace("@UżytkownikKomórka", ParBaza.UserKomorka);
                    dp_wartosc = dp_wartosc.Replace("@UżytkownikEMail", ParBaza.UserEMail);
                    dp_wartosc = dp_wartosc.Replace("@UżytkownikTelefon", ParBaza.UserTelefon);
                    dp_wartosc = dp_wartosc.Replace("@UżytkownikNrPokoju", ParBaza.UserNrPokoju);

                    //Pole wymagane
                    string ditem_wymagane = dr["wymagane"].ToString();

                    WierszPola(gridPola, 0, (int)i, dp_nazwa, dp_typ, dp_lista, dp_wartosc, ditem_wymagane, true);
                }
                // The reader is closed and disposed only after every row has been read.
                dr.Close();
                dr.Dispose();
            }
        }
        /// <summary>
        /// Fills gridPola with the fields stored for archive entry par_arcid, with editing as
        /// requested. The stored lp is used as the row number, so lp values must run 1, 2, 3 and so
        /// on in order for row lp-1 to be the row just added.
        /// </summary>
        private void DokumentPolaOdczyt(long par_arcid, bool par_edycja)
        {
            gridPola.Tag = "odczyt";
            gridPola.Rows.Clear();
            string sql = "SELECT * FROM arc_dokumenty_pola WHERE arc_id = " + par_arcid.ToString() + " ORDER BY lp";
            System.Data.OleDb.OleDbDataReader reader = FunBaza.ExecuteReader(sql);
            if (reader != null)
            {
                while (reader.Read())
                {
                    //Lp
                    int lp = (int)reader["lp"];
                    //Nazwa
                    string dp_nazwa = reader["nazwa"].ToString();
                    //
                    //Odczyt->Dodanie pola na DataGridView->Edycja
                    //
                    //Typ pola
                    string dp_typ = reader["typ"].ToString();
                    // The stored value is used as it is; only the choice list gets the current
                    // user's placeholders replaced below.
                    string dp_wartosc = reader["wartosc"].ToString();
                    string dp_lista = reader["lista"].ToString();
                    dp_lista = dp_lista.Replace("@UżytkownikNazwa", ParBaza.UserNazwa);
                    dp_lista = dp_lista.Replace("@UżytkownikStanowisko", ParBaza.UserStanowisko);
                    dp_lista = dp_lista.Replace("@UżytkownikKomórka", ParBaza.UserKomorka);
                    dp_lista = dp_lista.Replace("@UżytkownikEMail", ParBaza.UserEMail);
                    dp_lista = dp_lista.Replace("@UżytkownikTelefon", ParBaza.UserTelefon);
                    dp_lista = dp_lista.Replace("@UżytkownikNrPokoju", ParBaza.UserNrPokoju);
                    //Pole wymagane
                    string ditem_wymagane = (string)reader["wymagane"].ToString();
                    //Dodaj wiersz
                    WierszPola(gridPola, par_arcid, lp, dp_nazwa, dp_typ, dp_lista, dp_wartosc, ditem_wymagane, par_edycja);
                }
                reader.Close();
                reader.Dispose();
            }
        }
        /// <summary>
        /// Adds one field row with the columns number, name (with "*" if required), value, list,
        /// required flag and type. The value cell (index 2) is then replaced or formatted by type.
        /// Row par_lp-1 is assumed to be the row just added, so the grid must start empty and
        /// par_lp must count up from 1. When par_forid is above 0 the stored value is shown; at 0 a
        /// default is taken from the list text.
        /// </summary>
        private void WierszPola(DataGridView grid, long par_forid, int par_lp, string par_nazwa, string par_typ, string par_lista, string par_wartosc, string par_wymagane, bool par_edycja)
        {
            string wymagane = "";
            // Only the exact text "True" marks a field as required.
            if (par_wymagane == "True") { wymagane = "*"; }
            string[] wiersz = new string[] { par_lp.ToString(), par_nazwa + wymagane, par_wartosc, par_lista, par_wymagane, par_typ };
            grid.Rows.Add(wiersz);
            grid.Rows[par_lp - 1].Tag = "pole";
            grid.Rows[par_lp - 1].Cells[0].Style.Alignment = DataGridViewContentAlignment.TopRight;
            grid.Rows[par_lp - 1].Cells[0].Style.BackColor = Color.WhiteSmoke;
            grid.Rows[par_lp - 1].Cells[1].Style.Alignment = DataGridViewContentAlignment.TopRight;
            grid.Rows[par_lp - 1].Cells[1].Style.BackColor = Color.WhiteSmoke;
            // In read-only mode the value cell is greyed and locked; type-specific cells below may
            // still replace it.
            if (par_edycja == false)
            {
                grid.Rows[par_lp - 1].Cells[2].Style.BackColor = Color.WhiteSmoke;
                grid.Rows[par_lp - 1].Cells[2].ReadOnly = true;
            }
            // The row is auto-sized and then kept at least as tall as the row template.
            grid.AutoResizeRow(par_lp - 1, DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
            if (grid.Rows[par_lp - 1].Height < (grid.RowTemplate.Height)) { grid.Rows[par_lp - 1].Height = grid.RowTemplate.Height; }

            float lf = -1F;
            if (par_typ == "Lista")
            {
                // The list text is split on ';', so "A;B;C" gives three choices and a new entry
                // defaults to "A". Split always returns at least one element, so an empty list
                // text gives a single empty choice.
                string[] lista = par_lista.Split(';');
                // A combo cell is used only when editing; read-only rows keep a text cell showing
                // the value.
                if (par_edycja)
                {
                    DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
                    if (ParProg.Windows7) { cell.FlatStyle = FlatStyle.Flat; }
                    cell.Items.AddRange(lista);
                    grid.Rows[par_lp - 1].Cells[2] = cell;
                }
                if (par_forid > 0)
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_wartosc;
                }
                else
                {
                    if (lista.Length > 0)
                    {
                        grid.Rows[par_lp - 1].Cells[2].Value = lista[0];
                    }
                }
            }
            else if (par_typ == "Data")
            {
                if (par_edycja)
                {
                    CalendarCell ce = new CalendarCell();
                    grid.Rows[par_lp - 1].Cells[2] = ce;
                    grid.AutoResizeRow(par_lp - 1, DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
                    if (grid.Rows[par_lp - 1].Height < 25) { grid.Rows[par_lp - 1].Height = 21; }
                }
                DateTime ld;
                // Only a stored entry gets a date; a new entry leaves the cell empty. A value that
                // does not parse in the current culture also leaves it empty.
                if (par_forid > 0)
                {
                    if (DateTime.TryParse(par_wartosc, out ld))
                    {
                        grid.Rows[par_lp - 1].Cells[2].Value = ld;
                    }
                }
            }
            else if (par_typ == "Tak/Nie")
            {
                DataGridViewCheckBoxCell cell = new DataGridViewCheckBoxCell();
                grid.Rows[par_lp - 1].Cells[2] = cell;
                // Starts unchecked, so any value other than "Tak" shows as unchecked.
                grid.Rows[par_lp - 1].Cells[2].Value = false;
                // A checkbox is used even in read-only mode. It is ticked when the value is exactly
                // "Tak": the stored one, or for a new archive the template text.
                if (par_wartosc == "Tak")
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = true;
                }
            }
            else if (par_typ == "Liczba")
            {
                // Displayed with up to three decimals and group separators; for example 1234567.5
                // shows as 1,234,567.5 under an English culture.
                grid.Rows[par_lp - 1].Cells[2].ValueType = typeof(float);
                grid.Rows[par_lp - 1].Cells[2].Style.Format = "###,###,##0.###";
                if (par_forid > 0)
                {
                    if (float.TryParse(par_wartosc, out lf))
                    {
                        grid.Rows[par_lp - 1].Cells[2].Value = lf;
                    }
                }
                else
                {
                    if (par_lista.Length > 0)
                    {
                        // The template default is written with '.', which is swapped for the
                        // current culture's decimal separator before parsing, so "12.5" becomes
                        // "12,5" under a Polish culture. A default that does not parse leaves the
                        // cell empty.
                        par_lista = par_lista.Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
                        lf = -1F;
                        if (float.TryParse(par_lista, out lf))
                        {
                            grid.Rows[par_lp - 1].Cells[2].Value = lf;
                        }
                    }
                }
            }
            else if (par_typ == "Waluta")
            {
                // Amounts are parsed as decimal, so cents of large amounts are kept.
                grid.Rows[par_lp - 1].Cells[2].ValueType = typeof(decimal);
                // Always shown with two decimals, so 1500 shows as 1,500.00 under an English
                // culture.
                grid.Rows[par_lp - 1].Cells[2].Style.Format = "###,###,##0.00";
                decimal lw;
                if (par_forid > 0)
                {
                    if (decimal.TryParse(par_wartosc, out lw))
                    {
                        grid.Rows[par_lp - 1].Cells[2].Value = lw;
                    }
                }
                else
                {
                    if (par_lista.Length > 0)
                    {
                        // As for Liczba, the '.' in the template default is swapped for the
                        // culture's separator before parsing.
                        par_lista = par_lista.Replace(".", NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
                        if (decimal.TryParse(par_lista, out lw))
                        {
                            grid.Rows[par_lp - 1].Cells[2].Value = lw;
                        }
                    }
                }
            }
            else if (par_typ == "Tekst[10]")
            {
                // The value cell must still be a text box cell here, or the cast throws. The
                // template default is cut to the 10-character input limit; a stored value is shown
                // in full.
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)grid.Rows[par_lp - 1].Cells[2];
                cell.MaxInputLength = 10;
                if (par_lista.Length > 10)
                {
                    par_lista = par_lista.Substring(0, 10);
                }
                if (par_forid > 0)
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_wartosc;
                }
                else
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_lista;
                }
            }
            else if (par_typ == "Tekst[30]")
            {
                // Same as Tekst[10] with a 30-character limit.
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)grid.Rows[par_lp - 1].Cells[2];
                cell.MaxInputLength = 30;
                if (par_lista.Length > 30)
                {
                    par_lista = par_lista.Substring(0, 30);
                }
                if (par_forid > 0)
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_wartosc;
                }
                else
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_lista;
                }
            }
            else if (par_typ == "Tekst[60]")
            {
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)grid.Rows[par_lp - 1].Cells[2];
                cell.MaxInputLength = 60;
                cell.Style.WrapMode = DataGridViewTriState.True;
                // Wrapped text gets a row one and a half times as tall; for example 22 pixels
                // become 33.
                grid.Rows[par_lp - 1].Height = (int)((grid.Rows[par_lp - 1].Height) * 1.5);
                if (par_lista.Length > 60)
                {
                    par_lista = par_lista.Substring(0, 60);
                }
                if (par_forid > 0)
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_wartosc;
                }
                else
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_lista;
                }
            }
            else if (par_typ == "Tekst[150]")
            {
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)grid.Rows[par_lp - 1].Cells[2];
                cell.MaxInputLength = 150;
                cell.Style.WrapMode = DataGridViewTriState.True;
                // Rows for 150 characters are made twice as tall, with wrapping and the default
                // cut to 150 characters.
                grid.Rows[par_lp - 1].Height = 2 * (grid.Rows[par_lp - 1].Height);
                if (par_lista.Length > 150)
                {
                    par_lista = par_lista.Substring(0, 150);
                }
                if (par_forid > 0)
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_wartosc;
                }
                else
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_lista;
                }
            }
            else if (par_typ == "Tekst[250]")
            {
                // Rows for 250 characters are made three times as tall, top-aligned and wrapped,
                // with the default cut to 250 characters.
                grid.Rows[par_lp - 1].Height = 3 * (grid.Rows[par_lp - 1].Height);
                DataGridViewTextBoxCell cell = (DataGridViewTextBoxCell)grid.Rows[par_lp - 1].Cells[2];
                cell.MaxInputLength = 250;
                cell.Style.WrapMode = DataGridViewTriState.True;
                cell.Style.Alignment = DataGridViewContentAlignment.TopLeft;
                if (par_lista.Length > 250)
                {
                    par_lista = par_lista.Substring(0, 250);
                }
                if (par_forid > 0)
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_wartosc;
                }
                else
                {
                    grid.Rows[par_lp - 1].Cells[2].Value = par_lista;
                }
            }
        }

        /// <summary>
        /// Lists the files attached to archive entry par_forid in lstPliki, grouped by their stored
        /// group name, with author, size, date, file id and full name as subitems.
        /// </summary>
        private void DokumentPlikiOdczyt(long par_forid)
        {
            // Raised for the whole fill and cleared before the first item is selected at the end.
            blok_podglad = true;
            txtSkanNazwa.Text = "";

            int i = 0;

            string sql = "SELECT plik_id, arc_id, lp, grupa, nazwa, rozmiar, data, user_id FROM arc_dokumenty_pliki WHERE arc_id = " + par_forid.ToString() + " ORDER BY lp";
            lstPliki.Items.Clear();
            try
            {
                System.Data.OleDb.OleDbDataReader dr = FunBaza.ExecuteReader(sql);
                if (dr != null)
                {
                    while (dr.Read())
                    {
                        //Lp
                        i = i + 1;
                        //Plik ID
                        long plik_id = (long)dr["plik_id"];
                        //user
                        int plik_user_id = (int)dr["user_id"];

                        // One extra query per file fetches the author's symbol, with "??" passed
                        // as the second argument.
                        string plik_user = FunBaza.ExecuteSelectStr("SELECT symbol FROM db_users WHERE user_id = " + plik_user_id.ToString(), "??");
                        //Nazwa
                        string plik_nazwa = dr["nazwa"].ToString();
                        // The name is split for display, so "skan.PDF" shows as "skan", keeps
                        // "skan.PDF" as the last subitem, and looks up its icon with ".pdf".
                        string plik_ext = Path.GetExtension(plik_nazwa);
                        plik_nazwa = Path.GetFileNameWithoutExtension(plik_nazwa);

                        //Rozmiar
                        string plik_rozm = dr["rozmiar"].ToString() + " kB";
                        //Grupa/Rodzaj
                        string plik_rodzaj = dr["grupa"].ToString();
                        //Data
                        DateTime plik_data = (DateTime)dr["data"];

                        //
                        //Odczyt->Dodanie pola na DataGridView->Edycja
                        //

                        ListViewItem lvi = new ListViewItem();

                        lvi.Text = plik_nazwa;
                        lvi.Tag = "";

                        //Ustaw grupę
                        ListViewGroup lvg = lstPliki.Groups[plik_rodzaj];
                        lvi.Group = lvg;

                        //Dodaj autora
                        lvi.SubItems.Add(plik_user);
                        // The author's id is kept in the tag of subitem 1, next to the symbol
                        // shown there.
                        lvi.SubItems[1].Tag = plik_user_id;
                        //Dodaj rozmiar
                        lvi.SubItems.Add(plik_rozm.ToString());
                        //Dodaj datę
                        lvi.SubItems.Add(plik_data.ToShortDateString());
                        //Dodaj plik_id
                        lvi.SubItems.Add(plik_id.ToString());

                        //Dodaj pełną nazwę pliku do ListView.SubItems
                        lvi.SubItems.Add(plik_nazwa + plik_ext);

                        plik_ext = plik_ext.ToLower();

                        //Dodaj obraz ikony
                        int imgidx = SystemFunctions.IkonyIndeks(lista16, lista32, plik_ext);
                        lvi.ImageIndex = imgidx;

                        //Dodaj wiersz
                        lstPliki.Items.Add(lvi);
                    }
                    dr.Close();
                    dr.Dispose();
                }
            }
            catch (Exception e)
            {
                // Any exception while reading is reported with the database name and the SQL text,
                // and the method goes on to clear the flag.
                SystemFunctions.ErrorHandler(e, "Błąd odczytu danych z bazy: " + ParRej.baza_nazwa, sql);
            }

            blok_podglad = false;

            // The first file is selected only when the second tab (index 1) is showing and at
            // least one file was listed.
            if (tabFORMS.SelectedIndex == 1 && lstPliki.Items.Count > 0)
            {
                lstPliki.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Fills gridObieg with the history entries of archive entry par_arcid, in lp order.
        /// </summary>
        private void DokumentHistoriaOdczyt(long par_arcid)
        {
            int i = 0;
            string sql = "";

            // The name column joins the target user's group name and user name with " / ";
            // COALESCE makes a missing group an empty string, giving " / name".
            sql = "SELECT h.lp, h.user_id, h.data, u0.symbol, h.status, COALESCE(g.nazwa,'') "
                + "+ ' / ' + "
                + " u.nazwa as nazwa, h.data_od, h.data_do "
                + " FROM arc_dokumenty_historia as h "
                + " LEFT JOIN db_users as u ON h.user_id_do = u.user_id "
                + " LEFT JOIN db_users_grupy AS g ON u.grupa_id = g.grupa_id "
                + " JOIN db_users AS u0 ON h.user_id = u0.user_id "
                + " WHERE h.arc_id = " + par_arcid.ToString() + " ORDER BY h.lp";
            gridObieg.Rows.Clear();

            System.Data.OleDb.OleDbDataReader dr = FunBaza.ExecuteReader(sql);
            if (dr != null)
            {
                while (dr.Read())
                {
                    i = i + 1;

                    //Lp
                    string lp = i.ToString();
                    // The stored lp replaces the counter value as the row number shown.
                    lp = dr["lp"].ToString();
                    //Data
                    DateTime dat = Convert.ToDateTime(dr["data"]);
                    string lpdat = dat.ToShortDateString();
                    //User ID
                    int op_id = (int)dr["user_id"];
                    //Nazwa
                    string op_nazwa = (string)dr["nazwa"].ToString();
                    //Czynność
                    string op_czn = (string)dr["status"].ToString();
                    string op_symbol = (string)dr["symbol"].ToString();
                    //Udostępnienie
                    string op_data_od = "";
                    string op_data_do = "";
                    // Share dates are shown only for the status "Udostępnione"; a NULL date stays
                    // an empty string.
                    if (op_czn == "Udostępnione")
                    {
                        if (!dr.IsDBNull(dr.GetOrdinal("data_od")))
                        {
                            DateTime dat_od = dr.GetDateTime(dr.GetOrdinal("data_od"));
                            op_data_od = dat_od.ToShortDateString();
                        }
                        if (!dr.IsDBNull(dr.GetOrdinal("data_do")))
                        {
                            DateTime dat_do = dr.GetDateTime(dr.GetOrdinal("data_do"));
                            op_data_do = dat_do.ToShortDateString();
                        }
                    }
                    //
                    //Odczyt->Dodanie pola na DataGridView->Edycja
                    string[] wiersz = new string[] { lp, lpdat, op_czn, op_nazwa, op_data_od, op_data_do, op_symbol };
                    gridObieg.Rows.Add(wiersz);
                    gridObieg.AutoResizeRow(gridObieg.Rows.Count - 1, DataGridViewAutoSizeRowMode.AllCellsExceptHeader);
                }
                // When there is at least one entry, the last row's date cell is selected, so the
                // newest entry is highlighted.
                if (i > 0)
                {
                    gridObieg.ClearSelection();
                    gridObieg.Rows[gridObieg.Rows.Count - 1].Cells[1].Selected = true;
                }
                dr.Close();
                dr.Dispose();
            }

        }
        /// <summary>
        /// The apply button is enabled only by user edits: not while blok_start is raised and only
        /// when the document is editable.
        /// </summary>
        private void gridAkcept_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!blok_start && ParDok.dok_edycja == true)
            {
                butZastosuj.Enabled = true;
            }
        }
        private void gridPola_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!blok_start && ParDok.dok_edycja == true)
            {
                butZastosuj.Enabled = true;
            }
        }

        //
        //Zastosuj zmiany w dokumencie
        //
        private void butZastosuj_Click(object sender, EventArgs e)
        {
            // Saves without closing, reloads the document, refreshes the tree counts, then
            // refreshes the list with blok_start raised so that the selection changes do not
            // trigger handlers. The form tag "nowy" is passed on to the list refresh.
            if (DokumentAllZapisz(false) == true)
            {
                DokumentAllWczytaj(ParDok.arc_id);
                FunProg.TreeMenuLiczbaDokumentowOdswiez(akt_treemenu);
                blok_start = true;
                KartotekaOdswiez(ParDok.arc_id, (this.Tag.ToString() == "nowy"));
                blok_start = false;
            }
        }
        //
        //Zapisz zmiany w dokumencie i zamknij / nowy
        //
        private void butZapisz_Click(object sender, EventArgs e)
        {
            // Saves and then either clears the form for another entry, when the keep-open box is
            // ticked, or closes the document view. Both paths then refresh the tree counts and the
            // list.
            if (DokumentAllZapisz(true) == true)
            {
                if (cbNieZamykaj.Checked == true)
                {
                    //Wyczyść dokument -> Wstaw nowy
                    DokumentAllClear();
                    // A fresh register number is made for the cleared form before UstawDokument
                    // reapplies the selected document type.
                    txtrej_numer.Text = FunProg.DokNumerRejNowy(ParDok.rej_id, txtrej_data.Value, ParRej.rej_symbol, ParRej.dok_symbol, ParBaza.UserKomSymbol, ParBaza.UserSymbol, ParDok.dys_id, ParRej.num_szablon, ParRej.num_zerowanie, ref ParDok.dok_order);
                    UstawDokument();
                    tabFORMS.SelectedIndex = 0;
                }
                else //zamknij dokument
                {
                    //Schowaj wydruk, pokaż kartotekę
                    if (pan_panel.Visible == true)
                    {
                        // If the print panel is open, it is hidden and the document view is
                        // enabled and unlocked again before the list toolbar returns.
                        pan_panel.Visible = false;
                        splitFORMS.Enabled = true;
                        toolDokument.Visible = true;
                        BlokujDokument(false);
                    }
                    toolKartoteka.Visible = true;
                    //Schowaj prawy panel
                    splitFORMS.Panel2Collapsed = true;
                    butZastosuj.Enabled = false;
                }
                this.Update();
                FunProg.TreeMenuLiczbaDokumentowOdswiez(akt_treemenu);
                blok_start = true;
                KartotekaOdswiez(ParDok.arc_id, (this.Tag.ToString() == "nowy"));
                blok_start = false;
            }

        }
    }
}
