using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ionic.Zip;

namespace DMSArchiw
{
    /// <summary>
    /// Copies the connection's data into a zip file and back: every table of the main database
    /// (glowna/TABELA.xml) and of each register's own file database (rejestry/BAZA/TABELA.xml),
    /// read and written through OleDb, so both database kinds are served alike. The tables are
    /// those the structure scripts create.
    /// </summary>
    public class dlgArchiw : Form
    {
        private const string FolderGlowna = "glowna";
        private const string FolderRejestry = "rejestry";

        private Label labPlik;
        private TextBox txtPlik;
        private Button butPlik;
        private Button butArchiwizuj;
        private Button butOdtworz;
        private Label labOpis;
        private Button butZamknij;

        public dlgArchiw()
        {
            InitializeComponent();
            // Default: Documents\DMSArchiw_NAME_yyyyMMdd.zip, with NAME taken from the database
            // name without its extension.
            txtPlik.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                "DMSArchiw_" + Path.GetFileNameWithoutExtension(ParBaza.BazaNazwa) + "_" + DateTime.Today.ToString("yyyyMMdd") + ".zip");
        }

        private void InitializeComponent()
        {
            labPlik = new Label { Text = "Plik archiwum danych (zip)", Location = new Point(12, 12), AutoSize = true };
            txtPlik = new TextBox { Name = "txtPlik", Location = new Point(12, 28), Size = new Size(400, 20) };
            butPlik = new Button { Text = "…", Location = new Point(418, 27), Size = new Size(30, 22) };
            butPlik.Click += butPlik_Click;
            butArchiwizuj = new Button { Text = "Archiwizuj dane", Location = new Point(12, 60), Size = new Size(140, 23) };
            butArchiwizuj.Click += butArchiwizuj_Click;
            butOdtworz = new Button { Text = "Odtwórz dane z archiwum", Location = new Point(158, 60), Size = new Size(160, 23) };
            butOdtworz.Click += butOdtworz_Click;
            labOpis = new Label { Location = new Point(12, 94), Size = new Size(436, 32),
                Text = "Archiwum obejmuje bazę główną i bazy plików rejestrów. Odtworzenie zastępuje wszystkie bieżące dane." };
            butZamknij = new Button { Text = "Zamknij", Location = new Point(373, 132), Size = new Size(75, 23), DialogResult = DialogResult.Cancel };

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(460, 166);
            Controls.AddRange(new Control[] { labPlik, txtPlik, butPlik, butArchiwizuj, butOdtworz, labOpis, butZamknij });
            CancelButton = butZamknij;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Name = "dlgArchiw";
            Text = "Archiwizacja danych";
        }

        private void butPlik_Click(object sender, EventArgs e)
        {
            // No overwrite prompt here, since archiving asks itself and restoring needs an
            // existing file.
            using (SaveFileDialog dlg = new SaveFileDialog { Filter = "Archiwum danych (*.zip)|*.zip", OverwritePrompt = false, FileName = txtPlik.Text })
                if (dlg.ShowDialog(this) == DialogResult.OK) txtPlik.Text = dlg.FileName;
        }

        private void butArchiwizuj_Click(object sender, EventArgs e)
        {
            // Defaults to No, so Enter keeps the existing file.
            if (File.Exists(txtPlik.Text) && MessageBox.Show(this, "Plik " + txtPlik.Text + " istnieje. Zastąpić go?", "Archiwizacja danych",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            if (Archiwizuj(txtPlik.Text))
                MessageBox.Show(this, "Dane zostały zapisane w pliku " + txtPlik.Text + ".", "Archiwizacja danych", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void butOdtworz_Click(object sender, EventArgs e)
        {
            if (!File.Exists(txtPlik.Text))
            {
                MessageBox.Show(this, "Brak pliku " + txtPlik.Text + ".", "Odtwarzanie danych", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (MessageBox.Show(this, "Wszystkie dane bazy " + ParBaza.BazaNazwa + " i baz plików rejestrów zostaną zastąpione danymi z archiwum. Kontynuować?",
                "Odtwarzanie danych", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;
            if (Odtworz(txtPlik.Text))
                MessageBox.Show(this, "Dane zostały odtworzone z pliku " + txtPlik.Text + ".", "Odtwarzanie danych", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The tables the structure script beside the program creates.
        /// </summary>
        private static List<string> Tabele(string plikStruktury)
        {
            List<string> tabele = new List<string>();
            string skrypt = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plikStruktury));
            // Tables are taken in script order, and each name must be a plain word of letters,
            // digits and underscores.
            foreach (Match m in Regex.Matches(skrypt, @"^\s*CREATE TABLE (\w+)", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                tabele.Add(m.Groups[1].Value);
            return tabele;
        }

        private void Opis(string tekst)
        {
            labOpis.Text = tekst;
            // Update repaints at once, because the work runs on the UI thread and pumps no
            // messages meanwhile.
            labOpis.Update();
        }

        private bool Archiwizuj(string plik)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (ZipFile zip = new ZipFile(Encoding.UTF8))
                {
                    ArchiwizujBaze(zip, FolderGlowna, ParBaza.BazaConStr, ParProg.PlikBazy);
                    List<string> bazy = new List<string>();
                    List<int> rejestry = new List<int>();
                    // A null reader ends with false. The using disposes the zip unsaved, and
                    // finally restores the cursor.
                    OleDbDataReader rdr = FunBaza.ExecuteReader("SELECT rej_id FROM arc_rejestry WHERE baza_nazwa <> ''");
                    if (rdr == null) return false;
                    while (rdr.Read()) rejestry.Add(Convert.ToInt32(rdr["rej_id"]));
                    rdr.Close();
                    foreach (int rejId in rejestry)
                    {
                        string nazwa, login, haslo;
                        FunBaza.BazaPlikow(rejId, out nazwa, out login, out haslo);
                        // Registers sharing one file database are archived once.
                        if (bazy.Contains(nazwa)) continue;
                        bazy.Add(nazwa);
                        ArchiwizujBaze(zip, FolderRejestry + "/" + nazwa, FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo), ParProg.PlikRejestru);
                    }
                    Opis("Zapisywanie pliku " + plik + "...");
                    // Nothing is written until every table has been read, so a failure leaves an
                    // existing file as it was.
                    zip.Save(plik);
                }
                Opis("Archiwizacja zakończona.");
                return true;
            }
            catch (Exception ex)
            {
                Opis("Archiwizacja przerwana.");
                SystemFunctions.ErrorHandler(ex, "Błąd archiwizacji danych", plik);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void ArchiwizujBaze(ZipFile zip, string folder, string conStr, string plikStruktury)
        {
            foreach (string tabela in Tabele(plikStruktury))
            {
                Opis("Archiwizacja: " + folder + " / " + tabela);
                DataTable dane = new DataTable(tabela);
                using (OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM " + tabela, conStr))
                    adapter.Fill(dane);
                // Dates go out as they are stored, without the machine's time zone.
                foreach (DataColumn kolumna in dane.Columns)
                    if (kolumna.DataType == typeof(DateTime)) kolumna.DateTimeMode = DataSetDateTime.Unspecified;
                // The schema is written with the rows, so the restore gets the table name and
                // column types back without the structure script.
                MemoryStream ms = new MemoryStream();
                dane.WriteXml(ms, XmlWriteMode.WriteSchema);
                zip.AddEntry(folder + "/" + tabela + ".xml", ms.ToArray());
            }
        }

        private bool Odtworz(string plik)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                using (ZipFile zip = ZipFile.Read(plik))
                {
                    // An archive without glowna/db_parametry.xml is refused before anything is
                    // changed.
                    if (zip[FolderGlowna + "/db_parametry.xml"] == null)
                    {
                        MessageBox.Show(this, "Plik " + plik + " nie jest archiwum danych programu.", "Odtwarzanie danych", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    // The main database goes first, because the file databases' login and password
                    // are read from its restored arc_rejestry.
                    OdtworzBaze(zip, FolderGlowna, ParBaza.BazaConStr);
                    List<string> bazy = new List<string>();
                    foreach (ZipEntry wpis in zip)
                    {
                        string[] czesci = wpis.FileName.Split('/');
                        // Only entries of the form rejestry/BAZA/TABELA.xml name a database, and
                        // each name is taken once.
                        if (czesci.Length == 3 && czesci[0] == FolderRejestry && !bazy.Contains(czesci[1])) bazy.Add(czesci[1]);
                    }
                    foreach (string nazwa in bazy)
                    {
                        // Login and password as the restored registers keep them; a database that is
                        // not there (another machine or server) is created first.
                        string login = FunBaza.ExecuteSelectStr("SELECT baza_login FROM arc_rejestry WHERE baza_nazwa = ?", "", nazwa);
                        // The password is kept coded and is decoded with the login.
                        string haslo = FunHas.HasloDekoduj(FunBaza.ExecuteSelectStr("SELECT baza_haslo FROM arc_rejestry WHERE baza_nazwa = ?", "", nazwa), login);
                        // A failed create or structure step ends with false. The main database is
                        // already restored by then and stays so.
                        if (FunBaza.BazaJest(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo) == 0
                            && !(FunBaza.BazaUtworz(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo)
                                && FunBaza.BazaStruktura(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo, ParProg.PlikRejestru))) return false;
                        OdtworzBaze(zip, FolderRejestry + "/" + nazwa, FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, nazwa, login, haslo));
                    }
                }
                Opis("Odtwarzanie zakończone.");
                return true;
            }
            catch (Exception ex)
            {
                Opis("Odtwarzanie przerwane.");
                SystemFunctions.ErrorHandler(ex, "Błąd odtwarzania danych", plik);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Replaces the rows of every table the folder holds, all in one transaction.
        /// </summary>
        private void OdtworzBaze(ZipFile zip, string folder, string conStr)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                OleDbTransaction tran = con.BeginTransaction();
                try
                {
                    foreach (ZipEntry wpis in zip)
                    {
                        // Only entries directly in this folder count. GetDirectoryName returns
                        // backslashes on Windows, hence the Replace, so "glowna" never takes
                        // rejestry/... entries.
                        if (Path.GetDirectoryName(wpis.FileName).Replace('\\', '/') != folder) continue;
                        DataTable dane = new DataTable();
                        MemoryStream ms = new MemoryStream();
                        wpis.Extract(ms);
                        ms.Position = 0;
                        dane.ReadXml(ms);
                        Opis("Odtwarzanie: " + folder + " / " + dane.TableName);
                        // All rows go before the insert. A table missing from the zip keeps its
                        // rows.
                        Wykonaj(con, tran, "DELETE FROM " + dane.TableName);
                        List<string> kolumny = new List<string>();
                        foreach (DataColumn kolumna in dane.Columns) kolumny.Add(kolumna.ColumnName);
                        // Example: columns a and b give "INSERT INTO t (a, b) VALUES (?, ?)".
                        string sql = "INSERT INTO " + dane.TableName + " (" + string.Join(", ", kolumny) + ") VALUES ("
                            + string.Join(", ", kolumny.ConvertAll(k => "?")) + ")";
                        // OleDb binds "?" parameters by position, so ItemArray must follow the
                        // column order of the INSERT.
                        foreach (DataRow wiersz in dane.Rows)
                            Wykonaj(con, tran, sql, wiersz.ItemArray);
                    }
                    tran.Commit();
                }
                catch
                {
                    // This undoes every table of this one database. Databases restored before it
                    // stay committed.
                    tran.Rollback();
                    throw;
                }
            }
        }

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
