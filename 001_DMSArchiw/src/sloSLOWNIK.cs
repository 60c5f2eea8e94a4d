/*
 * Shows all rows of the table named in the constructor and writes each edited cell straight back
 * to it. Odczyt rebuilds the columns from the reader's field names and treats the first one as a
 * read-only key. The blok flag mutes CellValueChanged while the grid is filled or the id is set in
 * code, so only user edits reach the database. A row without an id gets one from
 * FunBaza.ExecuteInsertAutoId before its value is updated.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// A dictionary window over one table whose first column is its id: every other column is
    /// edited in the grid and saved as soon as a cell changes; a row typed in the last line is
    /// added with the next id (max + 1).
    /// </summary>
    public class sloSLOWNIK : Form
    {
        private DataGridView gridSlownik;
        private Label labOpis;

        private string akt_slownik;
        private string akt_klucz = "";
        private bool blok = false;

        public sloSLOWNIK(string par_slownik)
        {
            akt_slownik = par_slownik;
            InitializeComponent();
            if (par_slownik == "arc_rejestry_grupy") Text = "Słownik grup rejestrów";
            else if (par_slownik == "db_users_grupy") Text = "Słownik grup użytkowników (komórek)";
            else if (par_slownik == "slo_dokumenty_grupy") Text = "Słownik grup jednostek archiwalnych";
            else Text = "Słownik: " + par_slownik;
            Odczyt();
        }

        private void InitializeComponent()
        {
            gridSlownik = new DataGridView { Name = "gridSlownik", Dock = DockStyle.Fill, AllowUserToDeleteRows = false, AllowUserToResizeRows = false,
                RowHeadersWidth = 24, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            gridSlownik.CellValueChanged += gridSlownik_CellValueChanged;
            labOpis = new Label { Dock = DockStyle.Bottom, Height = 20, Text = "Zmiany są zapisywane od razu. Nową pozycję wpisz w ostatnim wierszu." };

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 360);
            Controls.Add(gridSlownik);
            Controls.Add(labOpis);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "sloSLOWNIK";
        }

        private void Odczyt()
        {
            blok = true;
            gridSlownik.Rows.Clear();
            gridSlownik.Columns.Clear();
            // ORDER BY 1 sorts by the first column, the key.
            OleDbDataReader rdr = FunBaza.ExecuteReader("SELECT * FROM " + akt_slownik + " ORDER BY 1");
            if (rdr != null)
            {
                // The key's name is taken from the first field, so the table's id must come first.
                akt_klucz = rdr.GetName(0);
                for (int i = 0; i < rdr.FieldCount; i++)
                {
                    string kolumna = rdr.GetName(i);
                    DataGridViewTextBoxColumn kol = new DataGridViewTextBoxColumn { Name = kolumna, HeaderText = Naglowek(kolumna) };
                    // Names as long as the tree lets them be, symbols as the column holds them.
                    kol.MaxInputLength = kolumna == "symbol" ? 20 : 35;
                    if (i == 0)
                    {
                        kol.ReadOnly = true;
                        // The key column gets a FillWeight of 20, narrow beside the other columns'
                        // default of 100.
                        kol.FillWeight = 20;
                    }
                    gridSlownik.Columns.Add(kol);
                }
                while (rdr.Read())
                {
                    // Copies the values in field order, matching the order the columns were added.
                    object[] wiersz = new object[rdr.FieldCount];
                    for (int i = 0; i < wiersz.Length; i++) wiersz[i] = rdr[i];
                    gridSlownik.Rows.Add(wiersz);
                }
                rdr.Close();
            }
            blok = false;
        }

        private static string Naglowek(string kolumna)
        {
            if (kolumna == "nazwa") return "Nazwa";
            if (kolumna == "symbol") return "Symbol";
            // Any key-like name ends in "Id", for example "grupa_id" gives "Id"; other names stay
            // as they are.
            if (kolumna.EndsWith("_id")) return "Id";
            return kolumna;
        }

        /// <summary>
        /// Saves the changed cell; a row without an id is inserted first.
        /// </summary>
        private void gridSlownik_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips the header row (-1) and the key column (0), so only edits of data columns are
            // saved.
            if (blok || e.RowIndex < 0 || e.ColumnIndex <= 0) return;
            DataGridViewRow wiersz = gridSlownik.Rows[e.RowIndex];
            // An emptied cell gives "", which is written as an empty string.
            string wartosc = Convert.ToString(wiersz.Cells[e.ColumnIndex].Value).Trim();
            if (wiersz.Cells[0].Value == null || wiersz.Cells[0].Value == DBNull.Value)
            {
                int id = FunBaza.ExecuteInsertAutoId("INSERT INTO " + akt_slownik + " (" + akt_klucz + ") VALUES (@nowe_id)", "SELECT max(" + akt_klucz + ") FROM " + akt_slownik);
                // A zero id counts as a failed insert: nothing is saved and the row stays without
                // an id, so its next edit tries again.
                if (id == 0) return;
                // Keeps CellValueChanged from reacting while the id is written into the row.
                blok = true;
                wiersz.Cells[0].Value = id;
                blok = false;
            }
            // Updates only the changed column, by its name, using the row's id; for example, a new
            // row given id 7 and named "Akta" gets SET nazwa = 'Akta' WHERE key = 7.
            FunBaza.ExecuteNonQuery("UPDATE " + akt_slownik + " SET " + gridSlownik.Columns[e.ColumnIndex].Name + " = ? WHERE " + akt_klucz + " = ?",
                wartosc, Convert.ToInt32(wiersz.Cells[0].Value));
        }
    }
}
