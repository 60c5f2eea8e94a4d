/*
 * Saves the pending changes of a document's file list to the database on a BackgroundWorker while
 * a modal progress dialog is shown. ZapiszPliki copies the items that carry an action tag ("N",
 * "E" or "X"), starts the worker and blocks in ShowDialog. bw_DoWork hands each item to ZapiszPlik
 * and reports overall progress to prgBar1, stopping on cancel or on the first failure. A timer
 * animates prgBar2 from an estimated throughput. When the dialog closes, the document's files are
 * renumbered if any file was inserted or deleted.
 */
#region

using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace DMSArchiw {
    public class dlgZapiszPliki : Form {
        private IContainer components;
        private Button butPrzerwij;
        private ProgressBar prgBar2;
        private Label labTytul2;
        private ProgressBar prgBar1;
        private Label labTytul1;
        private Label labdziel;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Percent added to prgBar2 on each tick. ZapiszPlik sets it for each new file, and
        /// ProgressChanged sets it to 0 after an error, which freezes the bar.
        /// </summary>
        private float timer_skok = 10;
        /// <summary>
        /// Throughput estimate used to compute timer_skok. After a new file larger than 10000 is
        /// saved, it is replaced by a measured value.
        /// </summary>
        private int timer_bps = 600; //przepustowosc transmisji w B/s
        /// <summary>
        /// Selects the work bw_DoWork does. Only "pliki_do_bazy", which ZapiszPliki sets, saves
        /// anything.
        /// </summary>
        private string bw_opcja = "";
        private readonly BackgroundWorker bw = new BackgroundWorker(); //inicjalizacja wątku tła 
        /// <summary>
        /// Starts signalled. butPrzerwij_Click resets it, so the worker blocks before its next item
        /// while the cancel question is open.
        /// </summary>
        private readonly ManualResetEvent locker = new ManualResetEvent(true); //synchronizacja wątków
        /// <summary>
        /// opis_pbar1 and opis_pbar2 are set by ZapiszPlik on the worker thread and shown by
        /// ProgressChanged and the timer. opis_blad holds the text of the last failure for the
        /// error message.
        /// </summary>
        private string opis_pbar1 = "";
        private string opis_pbar2 = "";
        private string opis_znak = "";
        private string opis_blad = "";
        private Form akt_parent;
        /// <summary>
        /// Current prgBar2 position in percent. ProgressChanged resets it to 0 at each item.
        /// </summary>
        private float timer_pbar;
        private ListView lst;
        private long arcid;
        private int rejid;
        private string bazanazwa;
        private string bazalogin;
        private string bazahaslo;
        /// <summary>
        /// Set after a file is inserted or deleted. The closing handler then renumbers lp.
        /// </summary>
        private bool przenumeruj_lp;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            if (disposing) {
                // The timer is a field rather than part of components, so it is disposed here.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            butPrzerwij = new Button();
            prgBar2 = new ProgressBar();
            labTytul2 = new Label();
            prgBar1 = new ProgressBar();
            labTytul1 = new Label();
            labdziel = new Label();
            SuspendLayout();
            // 
            // butPrzerwij
            // 
            butPrzerwij.Location = new Point(382, 25);
            butPrzerwij.Name = "butPrzerwij";
            butPrzerwij.Size = new Size(75, 23);
            butPrzerwij.TabIndex = 9;
            butPrzerwij.Text = "Przerwij";
            butPrzerwij.UseVisualStyleBackColor = true;
            butPrzerwij.Click += butPrzerwij_Click;
            // 
            // prgBar2
            // 
            prgBar2.Location = new Point(15, 66);
            prgBar2.Name = "prgBar2";
            prgBar2.Size = new Size(353, 23);
            prgBar2.TabIndex = 8;
            // 
            // labTytul2
            // 
            labTytul2.Location = new Point(12, 51);
            labTytul2.Name = "labTytul2";
            labTytul2.Size = new Size(356, 13);
            labTytul2.TabIndex = 7;
            labTytul2.Text = "Zapis pliku...";
            // 
            // prgBar1
            // 
            prgBar1.Location = new Point(16, 25);
            prgBar1.Name = "prgBar1";
            prgBar1.Size = new Size(353, 23);
            prgBar1.TabIndex = 6;
            // 
            // labTytul1
            // 
            labTytul1.Location = new Point(13, 9);
            labTytul1.Name = "labTytul1";
            labTytul1.Size = new Size(356, 13);
            labTytul1.TabIndex = 5;
            labTytul1.Text = "Zapis plików do bazy...";
            // 
            // labdziel
            // 
            labdziel.AutoSize = true;
            labdziel.Location = new Point(379, 66);
            labdziel.Name = "labdziel";
            labdziel.Size = new Size(10, 13);
            labdziel.TabIndex = 11;
            labdziel.Text = ".";
            labdziel.Visible = false;
            // 
            // dlgZapiszPliki
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(472, 107);
            Controls.Add(labdziel);
            Controls.Add(butPrzerwij);
            Controls.Add(prgBar2);
            Controls.Add(labTytul2);
            Controls.Add(prgBar1);
            Controls.Add(labTytul1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "dlgZapiszPliki";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "dlgZapiszPliki";
            Load += dlgZapiszPliki_Load;
            FormClosing += dlgZapiszPliki_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        public dlgZapiszPliki() {
            InitializeComponent();

            //parametry startowe watku bw
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += bw_DoWork;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;

            //Timer
            timer.Tick += timer_Tick;
            // Ticks every 10 ms from construction until the dialog is disposed and drives only the
            // display.
            timer.Interval = 10;
            timer.Enabled = true;
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e) {
            //obsługa paskow progressu
            //progress 1 - jeżeli data zapisu i grupa nie jest edytowana
            labdziel.Text += ".";
            // labdziel is hidden and works as a tick counter. It is cleared once it holds 11 dots,
            // so opis_znak gains one dot about every 11 ticks and cycles from one to five dots.
            if (labdziel.Text.Length > 10) {
                labdziel.Text = "";
                opis_znak += ".";
                if (opis_znak.Length > 5) {
                    opis_znak = ".";
                }
            }
            // Example: a timer_skok of 1 moves the bar to 99 in 99 ticks. Once the next step would
            // reach 100, the bar stops and label 2 shows the file name with moving dots instead.
            if (timer_pbar + timer_skok < 100) {
                timer_pbar += timer_skok;
                prgBar2.Value = (int)timer_pbar;
            } else {
                labTytul2.Text = opis_pbar1 + opis_znak;
            }
        }

        private void dlgZapiszPliki_Load(object sender, EventArgs e) {
            // The designer gives the dialog a title and a fixed border; at load it is shown
            // without either.
            Text = string.Empty;
            FormBorderStyle = FormBorderStyle.None;
        }

        public bool ZapiszPliki(Form par_parent, ListView par_lst, long par_arcid, int par_rejid, int par_dokobieg, string baza_nazwa, string baza_login, string baza_haslo) {
            bw_opcja = "pliki_do_bazy";
            var bufresult = false;

            //przepisanie parametrów
            lst = new ListView();
            // The worker reads this private list instead of the caller's control.
            foreach (ListViewItem itm in par_lst.Items) {
                // Only items with a pending action are copied. Each copy keeps the item's 1-based
                // position in the caller's list as its Name, the line number it is saved with.
                if (itm.Tag.ToString() != "") {
                    var kopia = (ListViewItem)itm.Clone();
                    kopia.Name = (itm.Index + 1).ToString();
                    // Mono's Clone leaves out the group and the sub-items' tags that ZapiszPlik reads.
                    kopia.Group = itm.Group;
                    kopia.SubItems[1].Tag = itm.SubItems[1].Tag;
                    lst.Items.Add(kopia);
                }
            }
            arcid = par_arcid;
            rejid = par_rejid;
            akt_parent = par_parent; //zapamietanie formy do MessageBox

            bazanazwa = baza_nazwa;
            bazalogin = baza_login;
            bazahaslo = baza_haslo;
            // An empty database name means the main database's name, login and password are used
            // instead.
            if (bazanazwa.Length == 0) {
                bazanazwa = ParBaza.BazaNazwa;
                bazalogin = ParBaza.BazaLogin;
                bazahaslo = ParBaza.BazaHaslo;
            }

            //odpalenie watku
            if (!bw.IsBusy) {
                // The worker starts before ShowDialog. Its completion handler sets DialogResult,
                // which ends the modal loop and lets this method return. A call made while the
                // worker is still busy does not start it again.
                bw.RunWorkerAsync();
            }

            //wywołanie modalne okna i inicjalizacja właściwa
            bufresult = (ShowDialog(par_parent) == DialogResult.OK);

            return bufresult;
        }

        private bool ZapiszPlik(bool dalej, ListViewItem itm, long par_arcid, int par_rejid, string baza_nazwa, string baza_login, string baza_haslo) {
            // After a failure every later call returns false at once. bw_DoWork also stops on the
            // first false result.
            if (!dalej) {
                return dalej;
            }

            //inicjalizacja zmiennych
            var sql = "";
            // The position in the caller's list, unchanged files included.
            int rec_lp = Convert.ToInt32(itm.Name);
            var rec_nazwa = itm.Text;
            opis_pbar1 = "Plik: " + rec_nazwa;
            var rec_user_id = itm.SubItems[1].Tag.ToString();
            // The size is read from the displayed text: "1 234 kB" becomes 1234, and an empty cell
            // counts as 0.
            var rec_rozmiar = itm.SubItems[2].Text.Replace(" kB", "");
            rec_rozmiar = rec_rozmiar.Replace(" ", "");
            if (rec_rozmiar == "") {
                rec_rozmiar = "0";
            }
            var rec_rozmiar_i = Convert.ToInt64(rec_rozmiar);
            // For a new file this id is replaced by the id the insert returns.
            var rec_plik_id = Convert.ToInt64(itm.SubItems[4].Text);
            var rec_plik_src = itm.SubItems[5].Text;
            var rec_plik_rozsz = Path.GetExtension(rec_plik_src);
            var rec_grupa = itm.Group.Name;
            // Connection to the database given by name, which holds the image rows. File rows go
            // through ParBaza.BazaConStr or FunBaza's own calls.
            var ParConStr = FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, baza_nazwa, baza_login, baza_haslo);
            var czas1 = DateTime.Now.Ticks;

            try {
                //edycja danych w tabelach
                if (itm.Tag.ToString() == "N") {
                    //czas timera i progressa
                    var sekbit = (float)rec_rozmiar_i / timer_bps;
                    timer_skok = 10 / sekbit;

                    //Progress bar2
                    opis_pbar2 = "Zapis plików do bazy...";

                    //zapis danych do bazy
                    if (File.Exists(rec_plik_src)) {
                        //INSERT PLIKU
                        sql = "INSERT INTO arc_dokumenty_pliki (plik_id, arc_id, rej_id, lp, nazwa, user_id, rozmiar, grupa, data) ";
                        // @nowe_id stays in the text for ExecuteInsertAutoIdLongEx, which is also
                        // given the max(plik_id) query. Every other placeholder is replaced with
                        // its value, with quotes doubled in text values.
                        sql += " VALUES (@nowe_id, @arc_id, @rej_id, @lp, '@nazwa', @user_id, @rozmiar, '@grupa', GETDATE()) ";
                        sql = sql.Replace("@arc_id", par_arcid.ToString());
                        sql = sql.Replace("@rej_id", par_rejid.ToString());
                        sql = sql.Replace("@lp", rec_lp.ToString());
                        sql = sql.Replace("@nazwa", (rec_nazwa + rec_plik_rozsz).Replace("'", "''"));
                        sql = sql.Replace("@rozmiar", rec_rozmiar_i.ToString());
                        sql = sql.Replace("@grupa", rec_grupa.Replace("'", "''"));
                        sql = sql.Replace("@user_id", rec_user_id.ToString());

                        try {
                            rec_plik_id = 0;
                            rec_plik_id = FunBaza.ExecuteInsertAutoIdLongEx(sql, "SELECT max(plik_id) FROM arc_dokumenty_pliki ", ParBaza.BazaConStr);
                            // An id that is not positive ends the save with false.
                            if (rec_plik_id > 0) {
                                //INSERT OBRAZU PLIKU
                                var errorOpis = "";
                                sql = "INSERT INTO arc_dokumenty_pliki_img (plik_id, nazwa, obraz) VALUES (@plik_id, '@nazwa', @img)";
                                sql = sql.Replace("@plik_id", rec_plik_id.ToString());
                                sql = sql.Replace("@nazwa", (rec_nazwa + rec_plik_rozsz).Replace("'", "''"));
                                if (!FunBaza.PlikToDatabaseEx(sql, rec_plik_src, ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, baza_nazwa, baza_login, baza_haslo, out errorOpis)) {
                                    //usuwanie po niepowodzeniu
                                    opis_blad = "Błąd zapisu do bazy pliku: " + rec_plik_src + "\r\n" + errorOpis;
                                    // The file row is deleted again so it is not left without its
                                    // image. Errors from that delete are ignored.
                                    if (rec_plik_id > 0) {
                                        try {
                                            sql = "DELETE FROM arc_dokumenty_pliki WHERE plik_id = " + rec_plik_id;
                                            FunBaza.ExecuteNonQuery(sql);
                                        } catch {
                                        }
                                    }
                                    return false;
                                }

                                //synchronizacja timera
                                var czas2 = DateTime.Now.Ticks;
                                var tsCzas = new TimeSpan(czas2 - czas1);
                                // The measured rate replaces the estimate for later files: 20000
                                // saved in 4 seconds gives timer_bps 500. Files of 10000 or less
                                // are not measured.
                                if (tsCzas.TotalSeconds > 0 & rec_rozmiar_i > 10000) {
                                    timer_bps = (int)(rec_rozmiar_i / (float)tsCzas.TotalSeconds / 10);
                                }

                                //przelaczenie na Edycje pozycji
                                itm.Tag = "";
                                // The added row changes the document's file set, so lp is
                                // renumbered when the dialog closes.
                                przenumeruj_lp = true;
                            } else {
                                return false;
                            }
                        } catch (Exception ex) {
                            opis_blad = "Błąd zapisu do bazy pliku: " + rec_plik_src + "\r\n" + ex.Message;
                            if (rec_plik_id > 0) {
                                try {
                                    sql = "DELETE FROM arc_dokumenty_pliki WHERE plik_id = " + rec_plik_id;
                                    FunBaza.ExecuteNonQuery(sql);
                                } catch {
                                }
                            }
                            return false;
                        }
                    } else {
                        //pytanie o zapisanie bez załącznika
                        if (MessageBox.Show(null, @"Brak źródła załączonego pliku lub dostępu do pliku: " + rec_plik_src + ". Plik nie może zostać skopiowany i dołączony do dokumentu. Zapisać dokument bez załączonego pliku?", @"Błąd kopiowania pliku", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) {
                            return false;
                        }
                        itm.Tag = "";
                    }
                } else if (itm.Tag.ToString() == "E") {
                    //Progress bar2
                    opis_pbar2 = "Modyfikacja danych pliku...";

                    //UPDATE PLIKU
                    sql = "UPDATE arc_dokumenty_pliki SET lp = @lp, nazwa = '@nazwa', grupa = '@grupa' WHERE plik_id = ";
                    sql += rec_plik_id;
                    sql = sql.Replace("@lp", rec_lp.ToString());
                    sql = sql.Replace("@nazwa", (rec_nazwa + rec_plik_rozsz).Replace("'", "''"));
                    sql = sql.Replace("@grupa", rec_grupa.Replace("'", "''"));
                    FunBaza.ExecuteNonQuery(sql);

                    //przelaczenie na Edycje pozycji
                    itm.Tag = "";
                } else if (itm.Tag.ToString() == "X") {
                    //Progress bar2
                    opis_pbar2 = "Usuwanie pliku...";

                    sql = "DELETE from arc_dokumenty_pliki WHERE plik_id = " + rec_plik_id;
                    FunBaza.ExecuteNonQuery(sql);

                    // The image row is deleted through ParConStr, the database that holds the
                    // images.
                    sql = "DELETE from arc_dokumenty_pliki_img WHERE plik_id = " + rec_plik_id;
                    FunBaza.ExecuteNonQueryEx(sql, ParConStr);

                    przenumeruj_lp = true;
                }
            } catch (Exception ex) {
                // Any other exception also ends the save. bw_DoWork then reports -100, and
                // opis_blad is shown.
                opis_blad = "Błąd zapisu pliku: " + rec_plik_src + "\r\n" + ex.Message;
                return false;
            }

            return dalej;
        }

        private void butPrzerwij_Click(object sender, EventArgs e) {
            locker.Reset(); //wstrzymanie wątku do czasu potwierdzenia czy anulować
            // While the question is open, the worker waits at locker.WaitOne before its next item.
            // The item already in progress still finishes.
            if (MessageBox.Show(this, @"Przewać proces zapisu plików do bazy?", @"Zapis plików do bazy", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                locker.Set();
                // The worker sees the request only at the start of its next item. It then ends as
                // cancelled, and the dialog closes with Cancel.
                bw.CancelAsync();
                return;
            }
            // On No the worker carries on.
            locker.Set();
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e) {
            var worker = sender as BackgroundWorker;

            if (bw_opcja == "pliki_do_bazy") {
                var i = 1;
                var process = true;
                // An empty list ends at once, and the dialog closes with OK.
                foreach (ListViewItem itm in lst.Items) {
                    //Check if there is a request to pause the process
                    locker.WaitOne(); //wstrzymanie watku w zależności od zmiennej synchronizacyjnej

                    //Check if there is a request to cancel the process
                    if (worker.CancellationPending) {
                        e.Cancel = true;
                        break;
                    }

                    // Progress is reported before the item is saved: with 4 items the bar shows
                    // 25, 50, 75 and 100.
                    worker.ReportProgress((int)((float)i++ / lst.Items.Count * 100));
                    process = ZapiszPlik(process, itm, arcid, rejid, bazanazwa, bazalogin, bazahaslo);
                    Thread.Sleep(100);

                    if (!process) {
                        //blad zapisu mimo ze proces nie wstrzymany
                        worker.ReportProgress(-100);
                        // Ending as cancelled makes ZapiszPliki return false.
                        e.Cancel = true;
                        break;
                    }
                }
            } else {
                //Cancel operation. Ta linia nigdy nie działa (62)
                e.Cancel = true;
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            if (e.Cancelled) {
                // The constructor sets WorkerSupportsCancellation, so this branch always closes
                // with Cancel.
                if (bw.WorkerSupportsCancellation) {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            } else if (e.Error != null) {
                // Setting DialogResult on the modal dialog also ends ShowDialog, so ZapiszPliki
                // returns false.
                DialogResult = DialogResult.Abort;
            } else {
                DialogResult = DialogResult.OK;
                bw.Dispose();
                Close();
            }
        }

        private void bw_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // A value of zero or more starts a new item. Overall progress goes to prgBar1, the
            // current texts go to the labels, and prgBar2 starts again from 0.
            if (e.ProgressPercentage >= 0) {
                prgBar1.Value = e.ProgressPercentage;
                labTytul1.Text = opis_pbar2;
                labTytul2.Text = opis_pbar1;
                timer_pbar = 0;
                prgBar2.Value = 0;
            } else {
                //Zwolnic w tym miejscu proces w przypadku -100 (blad)
                timer_skok = 0;
                bw.CancelAsync();
                // The message is owned by the form that was passed to ZapiszPliki.
                MessageBox.Show(akt_parent, opis_blad, @"Błąd zapisu", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void dlgZapiszPliki_FormClosing(object sender, FormClosingEventArgs e) {
            //akualizacja pozycji pliku w tabeli
            if (przenumeruj_lp) {
                Cursor.Current = Cursors.WaitCursor;
                // lp is rewritten as 1, 2, 3… in plik_id order for all files of the document; ids
                // 7, 9 and 12 get lp 1, 2 and 3. This replaces the positions written by
                // ZapiszPlik.
                var sql = "SELECT plik_id FROM arc_dokumenty_pliki WHERE arc_id = " + arcid + " ORDER BY plik_id ";
                OleDbDataReader rdr = null;
                try {
                    rdr = FunBaza.ExecuteReader(sql);
                    if (rdr != null && rdr.HasRows) {
                        var lp = 1;
                        while (rdr.Read()) {
                            // The unboxing cast needs plik_id to be read as a 64-bit integer. Any
                            // other type throws, and the exception is reported by the handler
                            // below.
                            var tmpNo = (long)rdr["plik_id"];
                            sql = "UPDATE arc_dokumenty_pliki SET lp = " + lp + " WHERE plik_id = " + tmpNo;
                            FunBaza.ExecuteNonQuery(sql);
                            lp++;
                        }
                    }
                } catch (Exception ex) {
                    SystemFunctions.ErrorHandler(ex, "Błąd aktualizacji lp plików", sql);
                } finally {
                    if (rdr != null) rdr.Close();
                }
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
