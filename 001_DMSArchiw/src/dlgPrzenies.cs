/*
 * Creates a separate database for one register and moves the stored file images of that register
 * into it. On load the dialog proposes a database name and unlocks the credential fields. The
 * button runs Generuj, which calls UtworzBaze to create the database and its structure. It then
 * calls PrzeniesDane to copy every image row of the register's files and, only after all copies
 * succeed, delete them from the main database. Last, it records the new database's name, login and
 * encoded password on the register row, and the dialog returns OK only when all steps succeed.
 */
#region

using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace DMSArchiw {
    public class dlgPrzenies : Form {
        private IContainer components;
        private Label labNazwa;
        private TextBox txtBazaNazwa;
        private ProgressBar prgBar;
        private Button butprzenies;
        private Label labopis;
        private Label labHaslo;
        private TextBox txtBazaHaslo;
        private TextBox txtBazaLogin;
        private Label labBazaLogin;
        /// <summary>
        /// Register id. It selects the files to move and the arc_rejestry row to update.
        /// </summary>
        private int akt_rejid;
        private string akt_rejnazwa = "";

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            labNazwa = new Label();
            txtBazaNazwa = new TextBox();
            prgBar = new ProgressBar();
            butprzenies = new Button();
            labopis = new Label();
            labHaslo = new Label();
            txtBazaHaslo = new TextBox();
            txtBazaLogin = new TextBox();
            labBazaLogin = new Label();
            SuspendLayout();
            // 
            // labNazwa
            // 
            labNazwa.AutoSize = true;
            labNazwa.Location = new Point(17, 15);
            labNazwa.Name = "labNazwa";
            labNazwa.Size = new Size(140, 13);
            labNazwa.TabIndex = 0;
            labNazwa.Text = "Nazwa bazy danych rejestru";
            // 
            // txtBazaNazwa
            // 
            txtBazaNazwa.Location = new Point(20, 31);
            txtBazaNazwa.Name = "txtBazaNazwa";
            txtBazaNazwa.Size = new Size(316, 20);
            txtBazaNazwa.TabIndex = 1;
            // 
            // prgBar
            // 
            prgBar.Location = new Point(20, 77);
            prgBar.Name = "prgBar";
            prgBar.Size = new Size(344, 20);
            prgBar.TabIndex = 2;
            // 
            // butprzenies
            // 
            butprzenies.Location = new Point(370, 75);
            butprzenies.Name = "butprzenies";
            butprzenies.Size = new Size(167, 23);
            butprzenies.TabIndex = 3;
            butprzenies.Text = "Utwórz bazę i przenieś dane";
            butprzenies.UseVisualStyleBackColor = true;
            butprzenies.Click += butprzenies_Click;
            // 
            // labopis
            // 
            labopis.AutoSize = true;
            labopis.Location = new Point(17, 59);
            labopis.Name = "labopis";
            labopis.Size = new Size(128, 13);
            labopis.TabIndex = 4;
            labopis.Text = "Tworzenie bazy danych...";
            // 
            // labHaslo
            // 
            labHaslo.AutoSize = true;
            labHaslo.Location = new Point(442, 17);
            labHaslo.Name = "labHaslo";
            labHaslo.Size = new Size(36, 13);
            labHaslo.TabIndex = 31;
            labHaslo.Text = "Hasło";
            // 
            // txtBazaHaslo
            // 
            txtBazaHaslo.Location = new Point(445, 31);
            txtBazaHaslo.Name = "txtBazaHaslo";
            txtBazaHaslo.PasswordChar = '*';
            txtBazaHaslo.ReadOnly = true;
            txtBazaHaslo.Size = new Size(92, 20);
            txtBazaHaslo.TabIndex = 32;
            // 
            // txtBazaLogin
            // 
            txtBazaLogin.Location = new Point(342, 31);
            txtBazaLogin.Name = "txtBazaLogin";
            txtBazaLogin.ReadOnly = true;
            txtBazaLogin.Size = new Size(97, 20);
            txtBazaLogin.TabIndex = 30;
            // 
            // labBazaLogin
            // 
            labBazaLogin.AutoSize = true;
            labBazaLogin.Location = new Point(339, 15);
            labBazaLogin.Name = "labBazaLogin";
            labBazaLogin.Size = new Size(33, 13);
            labBazaLogin.TabIndex = 29;
            labBazaLogin.Text = "Login";
            // 
            // dlgPrzenies
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(556, 115);
            Controls.Add(labHaslo);
            Controls.Add(txtBazaHaslo);
            Controls.Add(txtBazaLogin);
            Controls.Add(labBazaLogin);
            Controls.Add(labopis);
            Controls.Add(butprzenies);
            Controls.Add(prgBar);
            Controls.Add(txtBazaNazwa);
            Controls.Add(labNazwa);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dlgPrzenies";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Zewnętrzna baza rejestru";
            Load += dlgPrzenies_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        public dlgPrzenies(int par_rejid, string par_rejnazwa) {
            InitializeComponent();
            akt_rejid = par_rejid;
            akt_rejnazwa = par_rejnazwa;
        }

        private void dlgPrzenies_Load(object sender, EventArgs e) {
            // Example: main database "archiw.sdf" and register "Faktury 2" give "archiw_Faktury
            // 2", which the next line turns into "archiw_Faktury_2". Spaces in the main database
            // name are replaced as well.
            txtBazaNazwa.Text = ParBaza.BazaNazwa.Replace(".sdf", "") + "_" + akt_rejnazwa;
            txtBazaNazwa.Text = txtBazaNazwa.Text.Replace(" ", "_");

            //pozycja dialogu
            Top += 30;
            Left += 50;

            // An sdf database takes only a password, so the login field stays read-only. Other
            // kinds of database accept both a login and a password.
            if (ParBaza.BazaRodzaj == "sdf") {
                txtBazaHaslo.ReadOnly = false;
            } else {
                txtBazaLogin.ReadOnly = false;
                txtBazaHaslo.ReadOnly = false;
            }
        }

        private void butprzenies_Click(object sender, EventArgs e) {
            // The dialog result is set only on success. On failure the dialog stays open, so the
            // user can change the name or credentials and press the button again.
            if (Generuj()) {
                DialogResult = DialogResult.OK;
            }
        }

        private bool Generuj() {
            var refreshDane = UtworzBaze();
            if (refreshDane && PrzeniesDane()) {
                var baza_haslo_koduj = FunHas.HasloKoduj(txtBazaHaslo.Text, txtBazaLogin.Text);
                // refreshDane is true at this point, so baza_jest is written as 1. The password is
                // stored only in the form that FunHas.HasloKoduj returns, with the login given as
                // its second argument.
                var sql = "UPDATE arc_rejestry SET " + " baza_nazwa = '" + txtBazaNazwa.Text.Replace("'", "''") + "', " + " baza_login = '" + txtBazaLogin.Text.Replace("'", "''") + "', " + " baza_haslo = '" + baza_haslo_koduj.Replace("'", "''") + "', " + " baza_jest = " + Convert.ToInt32(refreshDane) + "  WHERE rej_id = " + akt_rejid;
                if (!FunBaza.ExecuteNonQuery(sql)) {
                    return false;
                }
                return true;
            }
            return false;
        }

        private bool UtworzBaze() {
            //rozszerzenie pliku sdf
            if (ParBaza.BazaRodzaj == "sdf") {
                // The check keeps a second attempt from appending another ".sdf".
                if (!txtBazaNazwa.Text.EndsWith(".sdf")) {
                    txtBazaNazwa.Text += ".sdf";
                }
            }
            //sforowanie bazy i przwnoszenie danych
            if (!FunBaza.BazaUtworz(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text)) {
                return false;
            }
            if (!FunBaza.BazaStruktura(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text, ParProg.PlikRejestru)) {
                return false;
            }

            //OK
            return true;
        }

        private bool PrzeniesDane() {
            Stream plik = null;
            OleDbDataReader rdr = null;
            var przenies = true;
            var errorOpis = "";

            //Parametry bazy wydzielonej
            var ParConStr = FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text);
            // These parameters are written into the new database through ParConStr. They record
            // when it was generated, by whom, and from which register and main database.
            FunBaza.ParametrZapiszEx("BazaGenData", DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString(), ParConStr);
            FunBaza.ParametrZapiszEx("BazaGenUserID", ParBaza.UserID.ToString(), ParConStr);
            FunBaza.ParametrZapiszEx("BazaGenUserNazwa", ParBaza.UserNazwa, ParConStr);
            FunBaza.ParametrZapiszEx("BazaRejestrID", akt_rejid.ToString(), ParConStr);
            FunBaza.ParametrZapiszEx("BazaRejestrNazwa", akt_rejnazwa, ParConStr);
            FunBaza.ParametrZapiszEx("BazaGlownaPolaczenie", ParBaza.BazaPolaczenie, ParConStr);
            FunBaza.ParametrZapiszEx("BazaGlownaNazwa", ParBaza.BazaNazwa, ParConStr);
            FunBaza.ParametrZapiszEx("BazaGlownaLokalizacja", ParBaza.BazaLokalizacja, ParConStr);

            //przeniesienie obrazow danych
            var sql = "SELECT count(*) FROM arc_dokumenty_pliki_img ";
            sql += "WHERE plik_id IN (SELECT plik_id FROM arc_dokumenty_pliki WHERE rej_id = " + akt_rejid + ") ";
            var sql_img = "SELECT plik_id, nazwa FROM arc_dokumenty_pliki_img ";
            sql_img += "WHERE plik_id IN (SELECT plik_id FROM arc_dokumenty_pliki WHERE rej_id = " + akt_rejid + ") ";
            var sql_img_new = "";
            try {
                // The rows are counted first so the progress bar can be sized. With no images
                // nothing is moved and the method returns true.
                var plikow = FunBaza.ExecuteSelectInt(sql, 0, 0);
                FunBaza.ParametrZapiszEx("BazaGenPlikow", plikow.ToString(), ParConStr);
                if (plikow > 0) {
                    labopis.Text = "Przenoszenie danych...";
                    // Invalidate and Update repaint the label at once, because the copy loop
                    // blocks the UI thread until it ends.
                    labopis.Invalidate();
                    labopis.Update();

                    // The bar gets one step per copied row and one per deleted row, starting at 1.
                    // For 3 images the maximum is 7; the bar reaches 4 after copying and 7 after
                    // deleting.
                    prgBar.Maximum = (2 * plikow) + 1;
                    prgBar.Value = 1;
                    rdr = FunBaza.ExecuteReader(sql_img);
                    // The loop stops after the first failed copy. errorOpis keeps the text of that
                    // failure for the message shown at the end.
                    while (rdr.Read() & przenies) {
                        var rec_plik_id = Convert.ToInt32(rdr["plik_id"]);
                        var rec_nazwa = rdr["nazwa"].ToString();

                        //odczyt obrazu i zapsinie do pliku tymczasowego na dysku
                        plik = null;
                        // Each image passes through a temporary file under ParProg.FolderTemp,
                        // named from the stored name as returned by
                        // SystemFunctions.PlikNazwaValid, because PlikToDatabaseEx is given a file
                        // path.
                        plik = FunBaza.ZalacznikFromDatabase(rec_plik_id, "", "", "");
                        var rec_plik_temp = SystemFunctions.PlikNazwaValid(rec_nazwa);
                        rec_plik_temp = ParProg.FolderTemp + rec_plik_temp;
                        FunBaza.StreamToFile(rec_plik_temp, plik);

                        //zapis pliku do bazy
                        sql_img_new = "INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (@plik_id, '@nazwa', @img)";
                        // '@nazwa' becomes the name with its quotes doubled. @img is left in the
                        // text for PlikToDatabaseEx, which targets the new database given by the
                        // name and credentials in the form.
                        sql_img_new = sql_img_new.Replace("@plik_id", rec_plik_id.ToString());
                        sql_img_new = sql_img_new.Replace("@nazwa", rec_nazwa.Replace("'", "''"));
                        przenies = FunBaza.PlikToDatabaseEx(sql_img_new, rec_plik_temp, ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text, out errorOpis);
                        prgBar.Value += 1;
                    }
                    rdr.Close();
                    rdr.Dispose();

                    //usuwanie danych z bazy podstawowej
                    if (przenies) {
                        // Rows are deleted from the main database only when every copy succeeded.
                        // A failed copy therefore leaves the main database's images untouched.
                        labopis.Text = "Usuwanie danych...";
                        labopis.Invalidate();
                        labopis.Update();

                        // The same query runs again and still returns every row, since nothing has
                        // been deleted yet.
                        var rdr_del = FunBaza.ExecuteReader(sql_img);
                        while (rdr_del.Read() & przenies) {
                            var rec_plik_id = Convert.ToInt32(rdr_del["plik_id"]);
                            sql_img_new = "DELETE FROM arc_dokumenty_pliki_img WHERE plik_id = " + rec_plik_id;
                            FunBaza.ExecuteNonQuery(sql_img_new);
                            prgBar.Value += 1;
                        }
                        rdr_del.Close();
                        rdr_del.Dispose();
                    }
                }
            } catch (Exception Ex) {
                // Any exception ends the move with false, so Generuj does not update the register
                // row. The last statement built is passed to the error report.
                SystemFunctions.ErrorHandler(Ex, "Błąd przenoszenia danych.", sql_img_new);
                if (plik != null && plik.Length > 0) {
                    plik.Close();
                }
                if (rdr != null) {
                    rdr.Close();
                }
                return false;
            }
            if (!przenies) {
                MessageBox.Show(this, "Błąd kopiowania pliku. " + errorOpis, "Błąd przenoszenia danych.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return przenies;
        }
    }
}
