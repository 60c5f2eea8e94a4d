/*
 * Shows the licence dialog with a prompt chosen by mode, passes the trimmed key to FunLic.Aktywuj
 * and reports the outcome. On success the dialog ends with DialogResult.OK. On failure it shows
 * the message FunLic returned and stays open, so the key can be typed again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// The licence window: "demo" at start when no licence is confirmed, "aktywacja" from
    /// Pomoc > Aktywacja licencji. It takes an activation key and has the licence server check it.
    /// </summary>
    public class dlgDemo : Form
    {
        private Label labStan;
        private Label labKlucz;
        private TextBox txtKlucz;
        private Button butAktywuj;
        private Button butZamknij;

        public dlgDemo(string tryb)
        {
            InitializeComponent();
            // Any mode other than "aktywacja", including null, gets the text saying the program
            // will close.
            labStan.Text = tryb == "aktywacja"
                ? "Wprowadź klucz licencji otrzymany od dostawcy programu i wybierz [Aktywuj]."
                : "Licencja programu nie została potwierdzona. Program zostanie zamknięty. Wprowadź klucz licencji i wybierz [Aktywuj], a następnie uruchom program ponownie.";
        }

        private void InitializeComponent()
        {
            this.labStan = new Label();
            this.labKlucz = new Label();
            this.txtKlucz = new TextBox();
            this.butAktywuj = new Button();
            this.butZamknij = new Button();
            this.SuspendLayout();
            this.labStan.Location = new Point(12, 12);
            this.labStan.Size = new Size(400, 48);
            this.labKlucz.Location = new Point(12, 70);
            this.labKlucz.Size = new Size(100, 20);
            this.labKlucz.Text = "Klucz licencji:";
            this.txtKlucz.Location = new Point(112, 67);
            this.txtKlucz.Size = new Size(300, 20);
            this.butAktywuj.Location = new Point(256, 100);
            this.butAktywuj.Size = new Size(75, 23);
            this.butAktywuj.Text = "Aktywuj";
            this.butAktywuj.Click += new EventHandler(this.butAktywuj_Click);
            this.butZamknij.DialogResult = DialogResult.Cancel;
            this.butZamknij.Location = new Point(337, 100);
            this.butZamknij.Size = new Size(75, 23);
            this.butZamknij.Text = "Zamknij";
            this.AcceptButton = this.butAktywuj;
            this.CancelButton = this.butZamknij;
            this.ClientSize = new Size(424, 135);
            this.Controls.AddRange(new Control[] { this.labStan, this.labKlucz, this.txtKlucz, this.butAktywuj, this.butZamknij });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgDemo";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Licencja programu";
            this.ResumeLayout(false);
        }

        private void butAktywuj_Click(object sender, EventArgs e)
        {
            string komunikat;
            // The key is trimmed, so spaces copied along with it do not reach the check.
            if (FunLic.Aktywuj(txtKlucz.Text.Trim(), out komunikat))
            {
                MessageBox.Show(this, "Licencja została aktywowana: " + ParProg.ProgramWersja + ".", "Aktywacja licencji", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // When the dialog is shown with ShowDialog, setting DialogResult closes it, and
                // the caller gets OK.
                DialogResult = DialogResult.OK;
            }
            else
                MessageBox.Show(this, komunikat, "Aktywacja licencji", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
