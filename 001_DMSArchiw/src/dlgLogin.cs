/*
 * Collects a connection, a login and a password. The caller reads them through the three
 * properties after the dialog closes, and it does the check itself. Neither button validates
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// The login window: the stored connection, the user's login and password. FunBaza.Login
    /// checks them.
    /// </summary>
    public class dlgLogin : Form
    {
        private Label labPolaczenie;
        private ComboBox cmbPolaczenie;
        private Label labLogin;
        private TextBox txtLogin;
        private Label labHaslo;
        private TextBox txtHaslo;
        private Button butOK;
        private Button butAnuluj;

        public dlgLogin(string[] polaczenia, string polaczenie)
        {
            InitializeComponent();
            cmbPolaczenie.Items.AddRange(polaczenia);
            // IndexOf gives -1 for an unknown connection, which Max turns into the first entry.
            // The polaczenia array must not be empty.
            cmbPolaczenie.SelectedIndex = Math.Max(0, Array.IndexOf(polaczenia, polaczenie));
            txtLogin.Text = ParBaza.UserLogin;
        }

        public string Polaczenie { get { return cmbPolaczenie.Text; } }
        public string Login { get { return txtLogin.Text.Trim(); } }
        /// <summary>
        /// The password is returned as typed, spaces included, while the login is trimmed.
        /// </summary>
        public string Haslo { get { return txtHaslo.Text; } }

        private void InitializeComponent()
        {
            this.labPolaczenie = new Label();
            this.cmbPolaczenie = new ComboBox();
            this.labLogin = new Label();
            this.txtLogin = new TextBox();
            this.labHaslo = new Label();
            this.txtHaslo = new TextBox();
            this.butOK = new Button();
            this.butAnuluj = new Button();
            this.SuspendLayout();
            this.labPolaczenie.Location = new Point(12, 15);
            this.labPolaczenie.Size = new Size(90, 20);
            this.labPolaczenie.Text = "Baza danych:";
            this.cmbPolaczenie.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPolaczenie.Location = new Point(102, 12);
            this.cmbPolaczenie.Size = new Size(200, 21);
            this.labLogin.Location = new Point(12, 45);
            this.labLogin.Size = new Size(90, 20);
            this.labLogin.Text = "Login:";
            this.txtLogin.Location = new Point(102, 42);
            this.txtLogin.Size = new Size(200, 20);
            this.labHaslo.Location = new Point(12, 75);
            this.labHaslo.Size = new Size(90, 20);
            this.labHaslo.Text = "Hasło:";
            this.txtHaslo.Location = new Point(102, 72);
            this.txtHaslo.Size = new Size(200, 20);
            this.txtHaslo.UseSystemPasswordChar = true;
            this.butOK.DialogResult = DialogResult.OK;
            this.butOK.Location = new Point(146, 105);
            this.butOK.Size = new Size(75, 23);
            this.butOK.Text = "Zaloguj";
            this.butAnuluj.DialogResult = DialogResult.Cancel;
            this.butAnuluj.Location = new Point(227, 105);
            this.butAnuluj.Size = new Size(75, 23);
            this.butAnuluj.Text = "Anuluj";
            this.AcceptButton = this.butOK;
            this.CancelButton = this.butAnuluj;
            this.ClientSize = new Size(314, 140);
            this.Controls.AddRange(new Control[] { this.labPolaczenie, this.cmbPolaczenie, this.labLogin, this.txtLogin, this.labHaslo, this.txtHaslo, this.butOK, this.butAnuluj });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgLogin";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Logowanie";
            this.ResumeLayout(false);
        }
    }
}
