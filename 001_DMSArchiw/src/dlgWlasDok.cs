/*
 * Edits one archival unit's name, symbol and group and the ordered template of its fields. On load
 * the group combo is filled from slo_dokumenty_grupy with a "(brak)" entry, then the unit row and
 * its field rows (by lp) are read into the text boxes and the grid. Rows can be added, deleted and
 * moved up or down, and Numeruj renumbers the read-only Lp column after each change. Saving checks
 * the name and each field's name and type, then in one transaction updates the unit and replaces
 * all its field rows, numbered 1..n in grid order.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Archival unit properties: name, symbol, group and the template of the fields a new archive
    /// of the unit gets (slo_dokumenty_pola, read by karARDOK).
    /// </summary>
    public class dlgWlasDok : Form
    {
        // The field types karARDOK.WierszPola understands.
        private static readonly string[] Typy = { "Tekst[10]", "Tekst[30]", "Tekst[60]", "Tekst[150]", "Tekst[250]",
            "Liczba", "Waluta", "Data", "Tak/Nie", "Lista" };

        private Label labNazwa;
        private TextBox txtnazwa;
        private Label labSymbol;
        private TextBox txtsymbol;
        private Label labGrupa;
        private ComboBox cmbgrupa;
        private Label labPola;
        private DataGridView gridPola;
        private Button butGora;
        private Button butDol;
        private Label labOpis;
        private Button butZapisz;
        private Button butAnuluj;

        /// <summary>
        /// Id of the slo_dokumenty row being edited; set in the constructor and used as the key of
        /// every read and write.
        /// </summary>
        private int akt_dokid;

        public dlgWlasDok(int par_dokid, string par_nazwa)
        {
            InitializeComponent();
            akt_dokid = par_dokid;
            Text = "Właściwości jednostki archiwalnej: " + par_nazwa;
        }

        private void InitializeComponent()
        {
            labNazwa = new Label { Text = "Nazwa jednostki", Location = new Point(12, 12), AutoSize = true };
            txtnazwa = new TextBox { Name = "txtnazwa", Location = new Point(12, 28), Size = new Size(300, 20), MaxLength = 35 };
            labSymbol = new Label { Text = "Symbol", Location = new Point(320, 12), AutoSize = true };
            txtsymbol = new TextBox { Name = "txtsymbol", Location = new Point(320, 28), Size = new Size(90, 20), MaxLength = 20 };
            labGrupa = new Label { Text = "Grupa jednostek", Location = new Point(418, 12), AutoSize = true };
            cmbgrupa = new ComboBox { Name = "cmbgrupa", Location = new Point(418, 28), Size = new Size(250, 21), DropDownStyle = ComboBoxStyle.DropDownList };

            labPola = new Label { Text = "Pola dokumentu", Location = new Point(12, 58), AutoSize = true };
            gridPola = new DataGridView { Name = "gridPola", Location = new Point(12, 74), Size = new Size(620, 260), AllowUserToResizeRows = false,
                RowHeadersWidth = 24, SelectionMode = DataGridViewSelectionMode.CellSelect, MultiSelect = false };
            gridPola.Columns.Add(new DataGridViewTextBoxColumn { Name = "colLp", HeaderText = "Lp", Width = 36, ReadOnly = true, SortMode = DataGridViewColumnSortMode.NotSortable });
            gridPola.Columns.Add(new DataGridViewTextBoxColumn { Name = "colNazwa", HeaderText = "Nazwa pola", Width = 160, MaxInputLength = 100, SortMode = DataGridViewColumnSortMode.NotSortable });
            DataGridViewComboBoxColumn colTyp = new DataGridViewComboBoxColumn { Name = "colTyp", HeaderText = "Typ", Width = 90 };
            colTyp.Items.AddRange(Typy);
            gridPola.Columns.Add(colTyp);
            gridPola.Columns.Add(new DataGridViewTextBoxColumn { Name = "colLista", HeaderText = "Lista (a;b;c) lub wartość domyślna", Width = 234, MaxInputLength = 4000, SortMode = DataGridViewColumnSortMode.NotSortable });
            gridPola.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colWymagane", HeaderText = "Wymagane", Width = 70 });
            gridPola.DefaultValuesNeeded += gridPola_DefaultValuesNeeded;
            gridPola.UserAddedRow += (s, e) => Numeruj();
            gridPola.RowsRemoved += (s, e) => Numeruj();

            butGora = new Button { Text = "W górę", Location = new Point(640, 74), Size = new Size(75, 23) };
            butGora.Click += butGora_Click;
            butDol = new Button { Text = "W dół", Location = new Point(640, 103), Size = new Size(75, 23) };
            butDol.Click += butDol_Click;
            labOpis = new Label { Location = new Point(12, 340), Size = new Size(703, 28),
                Text = "Wartość domyślna może zawierać: @UżytkownikNazwa, @UżytkownikStanowisko, @UżytkownikKomórka, @UżytkownikEMail, @UżytkownikTelefon, @UżytkownikNrPokoju. Liczby z kropką dziesiętną, \"Tak\" zaznacza pole Tak/Nie." };

            butZapisz = new Button { Text = "Zapisz", Location = new Point(559, 374), Size = new Size(75, 23) };
            butZapisz.Click += butZapisz_Click;
            butAnuluj = new Button { Text = "Anuluj", Location = new Point(640, 374), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(727, 408);
            Controls.AddRange(new Control[] { labNazwa, txtnazwa, labSymbol, txtsymbol, labGrupa, cmbgrupa, labPola, gridPola, butGora, butDol, labOpis, butZapisz, butAnuluj });
            CancelButton = butAnuluj;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "dlgWlasDok";
            Load += dlgWlasDok_Load;
        }

        private void dlgWlasDok_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The "(brak)" entry carries value "0" and stands for no group; the combo is filled
            // before the unit row is read so ComboBoxSetValue below has items to pick from.
            FunBaza.ComboBoxPopulate(cmbgrupa, "SELECT grupa_id, nazwa FROM slo_dokumenty_grupy ORDER BY nazwa", "(brak)", "0");
            OleDbDataReader rdr = FunBaza.ExecuteReader("SELECT nazwa, symbol, grupa_id FROM slo_dokumenty WHERE dok_id = ?", akt_dokid);
            // With a null reader the text boxes and the combo are left as they are.
            if (rdr != null)
            {
                if (rdr.Read())
                {
                    txtnazwa.Text = rdr["nazwa"].ToString();
                    txtsymbol.Text = rdr["symbol"].ToString();
                    FunBaza.ComboBoxSetValue(cmbgrupa, rdr["grupa_id"].ToString());
                }
                rdr.Close();
            }
            // Ordered by lp so the grid rows come in the saved field order; the Lp cell is left
            // null here and Numeruj fills it at the end.
            rdr = FunBaza.ExecuteReader("SELECT nazwa, typ, lista, wymagane FROM slo_dokumenty_pola WHERE dok_id = ? ORDER BY lp", akt_dokid);
            if (rdr != null)
            {
                while (rdr.Read())
                    gridPola.Rows.Add(null, rdr["nazwa"].ToString(), rdr["typ"].ToString(), rdr["lista"].ToString(), FunBaza.ToBoolean(rdr["wymagane"]));
                rdr.Close();
            }
            Numeruj();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Fills the row the user starts typing in: type Tekst[60], not required.
        /// </summary>
        private void gridPola_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells["colTyp"].Value = "Tekst[60]";
            e.Row.Cells["colWymagane"].Value = false;
        }

        /// <summary>
        /// Numbers the fields 1, 2, 3… in grid order: karARDOK finds a field's row by lp - 1.
        /// </summary>
        private void Numeruj()
        {
            // The trailing new row gets no number, so the numbers run 1..n over the real rows
            // only; three fields show 1, 2, 3 and the new row an empty Lp.
            foreach (DataGridViewRow wiersz in gridPola.Rows)
                if (!wiersz.IsNewRow) wiersz.Cells["colLp"].Value = wiersz.Index + 1;
        }

        /// <summary>
        /// Moves the current row by o places (-1 up, +1 down) and keeps the same column current.
        /// Nothing happens with no current row, on the new row, or when the target is outside the
        /// grid or is the new row, so the last real row cannot go below the new row.
        /// </summary>
        private void Przesun(int o)
        {
            DataGridViewRow wiersz = gridPola.CurrentRow;
            if (wiersz == null || wiersz.IsNewRow) return;
            int cel = wiersz.Index + o;
            if (cel < 0 || cel >= gridPola.Rows.Count || gridPola.Rows[cel].IsNewRow) return;
            int kolumna = gridPola.CurrentCell.ColumnIndex;
            // After the remove, the rows below shift up by one, so inserting at cel swaps the row
            // with its neighbour: row 2 moved down is removed, row 3 becomes 2, and the row is
            // inserted at 3.
            gridPola.Rows.Remove(wiersz);
            gridPola.Rows.Insert(cel, wiersz);
            gridPola.CurrentCell = gridPola.Rows[cel].Cells[kolumna];
            Numeruj();
        }

        private void butGora_Click(object sender, EventArgs e)
        {
            Przesun(-1);
        }

        private void butDol_Click(object sender, EventArgs e)
        {
            Przesun(1);
        }

        private void butZapisz_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited so its value is in the grid before Zapisz reads
            // it.
            gridPola.EndEdit();
            if (Zapisz()) DialogResult = DialogResult.OK;
        }

        private bool Zapisz()
        {
            if (txtnazwa.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Jednostka archiwalna musi posiadać nazwę.", "Błąd danych jednostki", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtnazwa.Focus();
                return false;
            }
            foreach (DataGridViewRow wiersz in gridPola.Rows)
            {
                if (wiersz.IsNewRow) continue;
                // A name that is blank after trimming, or an empty type, stops the save and moves
                // the current cell to that row's name.
                if (Convert.ToString(wiersz.Cells["colNazwa"].Value).Trim().Length == 0 || Convert.ToString(wiersz.Cells["colTyp"].Value).Length == 0)
                {
                    MessageBox.Show(this, "Pole nr " + (wiersz.Index + 1) + " musi posiadać nazwę i typ.", "Błąd danych jednostki", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    gridPola.CurrentCell = wiersz.Cells["colNazwa"];
                    return false;
                }
            }

            OleDbConnection con = null;
            OleDbTransaction tran = null;
            try
            {
                FunBaza.TransBegin(ref con, ref tran);
                // No selected item gives group 0, the same value as the "(brak)" entry.
                int grupa = cmbgrupa.SelectedItem == null ? 0 : ((CmbItmNumVal)cmbgrupa.SelectedItem).Value;
                Wykonaj(con, tran, "UPDATE slo_dokumenty SET nazwa = ?, symbol = ?, grupa_id = ? WHERE dok_id = ?", txtnazwa.Text.Trim(), txtsymbol.Text, grupa, akt_dokid);
                // The old field rows are deleted and every grid row is written again, so the
                // stored lp follows the grid order from 1 without gaps after moves or deletes.
                Wykonaj(con, tran, "DELETE FROM slo_dokumenty_pola WHERE dok_id = ?", akt_dokid);
                int lp = 0;
                foreach (DataGridViewRow wiersz in gridPola.Rows)
                {
                    if (wiersz.IsNewRow) continue;
                    Wykonaj(con, tran, "INSERT INTO slo_dokumenty_pola (dok_id, lp, nazwa, typ, lista, wymagane) VALUES (?, ?, ?, ?, ?, ?)",
                        akt_dokid, ++lp, Convert.ToString(wiersz.Cells["colNazwa"].Value).Trim(), Convert.ToString(wiersz.Cells["colTyp"].Value),
                        Convert.ToString(wiersz.Cells["colLista"].Value), FunBaza.ToBoolean(wiersz.Cells["colWymagane"].Value));
                }
                tran.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // A failure rolls back the unit update and the field delete together, so the unit
                // keeps its old fields; returning false keeps the dialog open.
                if (tran != null) tran.Rollback();
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu do bazy danych", "slo_dokumenty_pola");
                return false;
            }
            finally
            {
                // The connection is closed after a commit and after a failure alike.
                if (con != null) con.Close();
            }
        }

        /// <summary>
        /// Runs one statement inside the transaction; OleDb binds the "?" markers by position, so
        /// parametry must follow the order of the markers.
        /// </summary>
        private static void Wykonaj(OleDbConnection con, OleDbTransaction tran, string sql, params object[] parametry)
        {
            OleDbCommand cmd = new OleDbCommand(sql, con);
            cmd.Transaction = tran;
            foreach (object wartosc in parametry)
                cmd.Parameters.AddWithValue("?", wartosc);
            cmd.ExecuteNonQuery();
        }
    }
}
