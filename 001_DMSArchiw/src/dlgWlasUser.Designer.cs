namespace DMSArchiw
{
    partial class dlgWlasUser
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labNrrej = new System.Windows.Forms.Label();
            this.labNazwa = new System.Windows.Forms.Label();
            this.txtnazwa = new System.Windows.Forms.TextBox();
            this.butZapisz = new System.Windows.Forms.Button();
            this.butAnuluj = new System.Windows.Forms.Button();
            this.cbadmin = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbblokada = new System.Windows.Forms.CheckBox();
            this.txthaslo2 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txthaslo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtlogin = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbwirtualny = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtidoso = new System.Windows.Forms.TextBox();
            this.tabDostep = new System.Windows.Forms.TabControl();
            this.tabPageWprowadzanie = new System.Windows.Forms.TabPage();
            this.cbWprowObce = new System.Windows.Forms.CheckBox();
            this.labWprowadzanie = new System.Windows.Forms.Label();
            this.lstWprowadzanie = new System.Windows.Forms.ListView();
            this.colnazwa = new System.Windows.Forms.ColumnHeader();
            this.coldostep = new System.Windows.Forms.ColumnHeader();
            this.menuPoziom = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuWprowWszystkie = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWprowWlasne = new System.Windows.Forms.ToolStripMenuItem();
            this.menuWprowObce = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBrak = new System.Windows.Forms.ToolStripMenuItem();
            this.cbWprowWlasne = new System.Windows.Forms.CheckBox();
            this.cbWprowWszystkie = new System.Windows.Forms.CheckBox();
            this.tabPageRejestry = new System.Windows.Forms.TabPage();
            this.lstRejestry = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.cbRejWszystkie = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tabPageDo = new System.Windows.Forms.TabPage();
            this.lstDo = new System.Windows.Forms.ListView();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.cbDoWszyscy = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageUzytkownicy = new System.Windows.Forms.TabPage();
            this.cbUzytNadrzedny = new System.Windows.Forms.CheckBox();
            this.lstUzytkownicy = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.menuUzyt = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.StripMenuItemRownoprawny = new System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuItemNadrzedny = new System.Windows.Forms.ToolStripMenuItem();
            this.StripMenuItemUzytBrak = new System.Windows.Forms.ToolStripMenuItem();
            this.cbUzytWszyscy = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabOgolne = new System.Windows.Forms.TabPage();
            this.txtuwagi = new System.Windows.Forms.TextBox();
            this.labUwagi = new System.Windows.Forms.Label();
            this.butemail = new System.Windows.Forms.Button();
            this.txtpokoj_nr = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txttelefon_kom = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txttelefon_wew = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtemail = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbbspu = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtstanowisko = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtsymbol = new System.Windows.Forms.TextBox();
            this.labSymbol = new System.Windows.Forms.Label();
            this.labKomorka = new System.Windows.Forms.Label();
            this.cmbkomorka = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.tabDostep.SuspendLayout();
            this.tabPageWprowadzanie.SuspendLayout();
            this.menuPoziom.SuspendLayout();
            this.tabPageRejestry.SuspendLayout();
            this.tabPageDo.SuspendLayout();
            this.tabPageUzytkownicy.SuspendLayout();
            this.menuUzyt.SuspendLayout();
            this.tabOgolne.SuspendLayout();
            this.SuspendLayout();
            // 
            // labNrrej
            // 
            this.labNrrej.AutoSize = true;
            this.labNrrej.Location = new System.Drawing.Point(109, 99);
            this.labNrrej.Name = "labNrrej";
            this.labNrrej.Size = new System.Drawing.Size(0, 13);
            this.labNrrej.TabIndex = 0;
            // 
            // labNazwa
            // 
            this.labNazwa.AutoSize = true;
            this.labNazwa.Location = new System.Drawing.Point(19, 13);
            this.labNazwa.Name = "labNazwa";
            this.labNazwa.Size = new System.Drawing.Size(119, 13);
            this.labNazwa.TabIndex = 2;
            this.labNazwa.Text = "Nazwa (nazwisko i imię)";
            // 
            // txtnazwa
            // 
            this.txtnazwa.Location = new System.Drawing.Point(22, 29);
            this.txtnazwa.MaxLength = 35;
            this.txtnazwa.Name = "txtnazwa";
            this.txtnazwa.Size = new System.Drawing.Size(152, 20);
            this.txtnazwa.TabIndex = 3;
            // 
            // butZapisz
            // 
            this.butZapisz.Location = new System.Drawing.Point(300, 495);
            this.butZapisz.Name = "butZapisz";
            this.butZapisz.Size = new System.Drawing.Size(75, 23);
            this.butZapisz.TabIndex = 15;
            this.butZapisz.Text = "OK";
            this.butZapisz.UseVisualStyleBackColor = true;
            this.butZapisz.Click += new System.EventHandler(this.butZapisz_Click);
            // 
            // butAnuluj
            // 
            this.butAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butAnuluj.Location = new System.Drawing.Point(381, 495);
            this.butAnuluj.Name = "butAnuluj";
            this.butAnuluj.Size = new System.Drawing.Size(75, 23);
            this.butAnuluj.TabIndex = 16;
            this.butAnuluj.Text = "Anuluj";
            this.butAnuluj.UseVisualStyleBackColor = true;
            this.butAnuluj.Click += new System.EventHandler(this.butAnuluj_Click);
            // 
            // cbadmin
            // 
            this.cbadmin.AutoSize = true;
            this.cbadmin.Location = new System.Drawing.Point(18, 58);
            this.cbadmin.Name = "cbadmin";
            this.cbadmin.Size = new System.Drawing.Size(86, 17);
            this.cbadmin.TabIndex = 6;
            this.cbadmin.Text = "Administrator";
            this.cbadmin.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbblokada);
            this.groupBox1.Controls.Add(this.txthaslo2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txthaslo);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtlogin);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cbadmin);
            this.groupBox1.Controls.Add(this.cbwirtualny);
            this.groupBox1.Location = new System.Drawing.Point(22, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(434, 83);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parametry logowania";
            // 
            // cbblokada
            // 
            this.cbblokada.AutoSize = true;
            this.cbblokada.Location = new System.Drawing.Point(298, 58);
            this.cbblokada.Name = "cbblokada";
            this.cbblokada.Size = new System.Drawing.Size(106, 17);
            this.cbblokada.TabIndex = 8;
            this.cbblokada.Text = "Blokuj logowanie";
            this.cbblokada.UseVisualStyleBackColor = true;
            this.cbblokada.CheckedChanged += new System.EventHandler(this.cbblokada_CheckedChanged);
            // 
            // txthaslo2
            // 
            this.txthaslo2.Location = new System.Drawing.Point(298, 32);
            this.txthaslo2.Name = "txthaslo2";
            this.txthaslo2.PasswordChar = '*';
            this.txthaslo2.Size = new System.Drawing.Size(117, 20);
            this.txthaslo2.TabIndex = 5;
            this.txthaslo2.TextChanged += new System.EventHandler(this.txthaslo2_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(295, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Powtórz hasło";
            // 
            // txthaslo
            // 
            this.txthaslo.Location = new System.Drawing.Point(158, 32);
            this.txthaslo.Name = "txthaslo";
            this.txthaslo.PasswordChar = '*';
            this.txthaslo.Size = new System.Drawing.Size(125, 20);
            this.txthaslo.TabIndex = 3;
            this.txthaslo.TextChanged += new System.EventHandler(this.txthaslo_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(155, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(36, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Hasło";
            // 
            // txtlogin
            // 
            this.txtlogin.Location = new System.Drawing.Point(18, 32);
            this.txtlogin.Name = "txtlogin";
            this.txtlogin.Size = new System.Drawing.Size(124, 20);
            this.txtlogin.TabIndex = 1;
            this.txtlogin.TextChanged += new System.EventHandler(this.txtlogin_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Login";
            // 
            // cbwirtualny
            // 
            this.cbwirtualny.AutoSize = true;
            this.cbwirtualny.Location = new System.Drawing.Point(158, 58);
            this.cbwirtualny.Name = "cbwirtualny";
            this.cbwirtualny.Size = new System.Drawing.Size(125, 17);
            this.cbwirtualny.TabIndex = 7;
            this.cbwirtualny.Text = "Użytkownik wirtulany";
            this.cbwirtualny.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(392, 13);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(18, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Nr";
            // 
            // txtidoso
            // 
            this.txtidoso.Enabled = false;
            this.txtidoso.Location = new System.Drawing.Point(395, 29);
            this.txtidoso.Name = "txtidoso";
            this.txtidoso.Size = new System.Drawing.Size(42, 20);
            this.txtidoso.TabIndex = 9;
            // 
            // tabDostep
            // 
            this.tabDostep.Controls.Add(this.tabPageWprowadzanie);
            this.tabDostep.Controls.Add(this.tabPageRejestry);
            this.tabDostep.Controls.Add(this.tabPageDo);
            this.tabDostep.Controls.Add(this.tabPageUzytkownicy);
            this.tabDostep.Controls.Add(this.tabOgolne);
            this.tabDostep.ItemSize = new System.Drawing.Size(83, 22);
            this.tabDostep.Location = new System.Drawing.Point(22, 197);
            this.tabDostep.Name = "tabDostep";
            this.tabDostep.SelectedIndex = 0;
            this.tabDostep.Size = new System.Drawing.Size(434, 287);
            this.tabDostep.TabIndex = 15;
            // 
            // tabPageWprowadzanie
            // 
            this.tabPageWprowadzanie.Controls.Add(this.cbWprowObce);
            this.tabPageWprowadzanie.Controls.Add(this.labWprowadzanie);
            this.tabPageWprowadzanie.Controls.Add(this.lstWprowadzanie);
            this.tabPageWprowadzanie.Controls.Add(this.cbWprowWlasne);
            this.tabPageWprowadzanie.Controls.Add(this.cbWprowWszystkie);
            this.tabPageWprowadzanie.Location = new System.Drawing.Point(4, 26);
            this.tabPageWprowadzanie.Name = "tabPageWprowadzanie";
            this.tabPageWprowadzanie.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWprowadzanie.Size = new System.Drawing.Size(426, 257);
            this.tabPageWprowadzanie.TabIndex = 0;
            this.tabPageWprowadzanie.Text = "Wprowadzanie";
            this.tabPageWprowadzanie.UseVisualStyleBackColor = true;
            // 
            // cbWprowObce
            // 
            this.cbWprowObce.AutoSize = true;
            this.cbWprowObce.Location = new System.Drawing.Point(315, 42);
            this.cbWprowObce.Name = "cbWprowObce";
            this.cbWprowObce.Size = new System.Drawing.Size(79, 17);
            this.cbWprowObce.TabIndex = 7;
            this.cbWprowObce.Text = "Tylko obce";
            this.cbWprowObce.UseVisualStyleBackColor = true;
            this.cbWprowObce.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbWprowObce_MouseUp);
            // 
            // labWprowadzanie
            // 
            this.labWprowadzanie.AutoSize = true;
            this.labWprowadzanie.Location = new System.Drawing.Point(11, 14);
            this.labWprowadzanie.Name = "labWprowadzanie";
            this.labWprowadzanie.Size = new System.Drawing.Size(240, 13);
            this.labWprowadzanie.TabIndex = 6;
            this.labWprowadzanie.Text = "Użytkownik może wprowadzać dane do rejestrów";
            // 
            // lstWprowadzanie
            // 
            this.lstWprowadzanie.CheckBoxes = true;
            this.lstWprowadzanie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colnazwa,
            this.coldostep});
            this.lstWprowadzanie.ContextMenuStrip = this.menuPoziom;
            this.lstWprowadzanie.FullRowSelect = true;
            this.lstWprowadzanie.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstWprowadzanie.Location = new System.Drawing.Point(14, 65);
            this.lstWprowadzanie.MultiSelect = false;
            this.lstWprowadzanie.Name = "lstWprowadzanie";
            this.lstWprowadzanie.Size = new System.Drawing.Size(397, 178);
            this.lstWprowadzanie.TabIndex = 5;
            this.lstWprowadzanie.UseCompatibleStateImageBehavior = false;
            this.lstWprowadzanie.View = System.Windows.Forms.View.Details;
            this.lstWprowadzanie.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstWprowadzanie_ItemChecked);
            // 
            // colnazwa
            // 
            this.colnazwa.Text = "Nazwa rejestru (grupa)";
            this.colnazwa.Width = 250;
            // 
            // coldostep
            // 
            this.coldostep.Text = "Dokumenty";
            this.coldostep.Width = 100;
            // 
            // menuPoziom
            // 
            this.menuPoziom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuWprowWszystkie,
            this.menuWprowWlasne,
            this.menuWprowObce,
            this.ToolStripMenuItemBrak});
            this.menuPoziom.Name = "contextMenuPoziom";
            this.menuPoziom.Size = new System.Drawing.Size(231, 92);
            // 
            // menuWprowWszystkie
            // 
            this.menuWprowWszystkie.Name = "menuWprowWszystkie";
            this.menuWprowWszystkie.Size = new System.Drawing.Size(230, 22);
            this.menuWprowWszystkie.Text = "Wszystkie dokumenty";
            this.menuWprowWszystkie.Click += new System.EventHandler(this.ToolStripMenuItemEdycja_Click);
            // 
            // menuWprowWlasne
            // 
            this.menuWprowWlasne.Name = "menuWprowWlasne";
            this.menuWprowWlasne.Size = new System.Drawing.Size(230, 22);
            this.menuWprowWlasne.Text = "Tylko własne dokumenty";
            this.menuWprowWlasne.Click += new System.EventHandler(this.menuWprowWlasne_Click);
            // 
            // menuWprowObce
            // 
            this.menuWprowObce.Name = "menuWprowObce";
            this.menuWprowObce.Size = new System.Drawing.Size(230, 22);
            this.menuWprowObce.Text = "Tylko obce dokumenty";
            this.menuWprowObce.Click += new System.EventHandler(this.menuWprowObce_Click);
            // 
            // ToolStripMenuItemBrak
            // 
            this.ToolStripMenuItemBrak.Name = "ToolStripMenuItemBrak";
            this.ToolStripMenuItemBrak.Size = new System.Drawing.Size(230, 22);
            this.ToolStripMenuItemBrak.Text = "(brak)";
            this.ToolStripMenuItemBrak.Click += new System.EventHandler(this.ToolStripMenuItemBrak_Click);
            // 
            // cbWprowWlasne
            // 
            this.cbWprowWlasne.AutoSize = true;
            this.cbWprowWlasne.Location = new System.Drawing.Point(159, 42);
            this.cbWprowWlasne.Name = "cbWprowWlasne";
            this.cbWprowWlasne.Size = new System.Drawing.Size(145, 17);
            this.cbWprowWlasne.TabIndex = 2;
            this.cbWprowWlasne.Text = "Tylko własne dokumenty";
            this.cbWprowWlasne.UseVisualStyleBackColor = true;
            this.cbWprowWlasne.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbWprowWlasne_MouseUp);
            // 
            // cbWprowWszystkie
            // 
            this.cbWprowWszystkie.AutoSize = true;
            this.cbWprowWszystkie.Location = new System.Drawing.Point(14, 42);
            this.cbWprowWszystkie.Name = "cbWprowWszystkie";
            this.cbWprowWszystkie.Size = new System.Drawing.Size(139, 17);
            this.cbWprowWszystkie.TabIndex = 1;
            this.cbWprowWszystkie.Text = "Do wszystkich rejestrów";
            this.cbWprowWszystkie.UseVisualStyleBackColor = true;
            this.cbWprowWszystkie.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbDosRejestry_MouseUp);
            // 
            // tabPageRejestry
            // 
            this.tabPageRejestry.Controls.Add(this.lstRejestry);
            this.tabPageRejestry.Controls.Add(this.cbRejWszystkie);
            this.tabPageRejestry.Controls.Add(this.label8);
            this.tabPageRejestry.Location = new System.Drawing.Point(4, 26);
            this.tabPageRejestry.Name = "tabPageRejestry";
            this.tabPageRejestry.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageRejestry.Size = new System.Drawing.Size(426, 257);
            this.tabPageRejestry.TabIndex = 3;
            this.tabPageRejestry.Text = "Rejestry";
            this.tabPageRejestry.UseVisualStyleBackColor = true;
            // 
            // lstRejestry
            // 
            this.lstRejestry.CheckBoxes = true;
            this.lstRejestry.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3});
            this.lstRejestry.FullRowSelect = true;
            this.lstRejestry.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lstRejestry.Location = new System.Drawing.Point(14, 65);
            this.lstRejestry.MultiSelect = false;
            this.lstRejestry.Name = "lstRejestry";
            this.lstRejestry.Size = new System.Drawing.Size(397, 178);
            this.lstRejestry.TabIndex = 12;
            this.lstRejestry.UseCompatibleStateImageBehavior = false;
            this.lstRejestry.View = System.Windows.Forms.View.Details;
            this.lstRejestry.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstRejestry_ItemChecked);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Nazwa rejestru (grupa)";
            this.columnHeader3.Width = 300;
            // 
            // cbRejWszystkie
            // 
            this.cbRejWszystkie.AutoSize = true;
            this.cbRejWszystkie.Location = new System.Drawing.Point(14, 42);
            this.cbRejWszystkie.Name = "cbRejWszystkie";
            this.cbRejWszystkie.Size = new System.Drawing.Size(139, 17);
            this.cbRejWszystkie.TabIndex = 11;
            this.cbRejWszystkie.Text = "Do wszystkich rejestrów";
            this.cbRejWszystkie.UseVisualStyleBackColor = true;
            this.cbRejWszystkie.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbRejWszystkie_MouseUp);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(11, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(254, 13);
            this.label8.TabIndex = 10;
            this.label8.Text = "Użytkownik ma dostęp do pełnych danych rejestrów";
            // 
            // tabPageDo
            // 
            this.tabPageDo.Controls.Add(this.lstDo);
            this.tabPageDo.Controls.Add(this.cbDoWszyscy);
            this.tabPageDo.Controls.Add(this.label7);
            this.tabPageDo.Location = new System.Drawing.Point(4, 26);
            this.tabPageDo.Name = "tabPageDo";
            this.tabPageDo.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDo.Size = new System.Drawing.Size(426, 257);
            this.tabPageDo.TabIndex = 2;
            this.tabPageDo.Text = "Udostępnianie";
            this.tabPageDo.UseVisualStyleBackColor = true;
            // 
            // lstDo
            // 
            this.lstDo.CheckBoxes = true;
            this.lstDo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader7});
            this.lstDo.FullRowSelect = true;
            this.lstDo.Location = new System.Drawing.Point(14, 65);
            this.lstDo.MultiSelect = false;
            this.lstDo.Name = "lstDo";
            this.lstDo.Size = new System.Drawing.Size(397, 178);
            this.lstDo.TabIndex = 11;
            this.lstDo.UseCompatibleStateImageBehavior = false;
            this.lstDo.View = System.Windows.Forms.View.Details;
            this.lstDo.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstDo_ItemChecked);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Nazwa użytkownika (komórka)";
            this.columnHeader7.Width = 300;
            // 
            // cbDoWszyscy
            // 
            this.cbDoWszyscy.AutoSize = true;
            this.cbDoWszyscy.Location = new System.Drawing.Point(14, 42);
            this.cbDoWszyscy.Name = "cbDoWszyscy";
            this.cbDoWszyscy.Size = new System.Drawing.Size(150, 17);
            this.cbDoWszyscy.TabIndex = 10;
            this.cbDoWszyscy.Text = "Wszystkich użytkownikom";
            this.cbDoWszyscy.UseVisualStyleBackColor = true;
            this.cbDoWszyscy.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbDoWszyscy_MouseUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(261, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Użytkownik może udostępniać archiwa użytkownikom";
            // 
            // tabPageUzytkownicy
            // 
            this.tabPageUzytkownicy.Controls.Add(this.cbUzytNadrzedny);
            this.tabPageUzytkownicy.Controls.Add(this.lstUzytkownicy);
            this.tabPageUzytkownicy.Controls.Add(this.cbUzytWszyscy);
            this.tabPageUzytkownicy.Controls.Add(this.label9);
            this.tabPageUzytkownicy.Location = new System.Drawing.Point(4, 26);
            this.tabPageUzytkownicy.Name = "tabPageUzytkownicy";
            this.tabPageUzytkownicy.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUzytkownicy.Size = new System.Drawing.Size(426, 257);
            this.tabPageUzytkownicy.TabIndex = 4;
            this.tabPageUzytkownicy.Text = "Użytkownicy";
            this.tabPageUzytkownicy.UseVisualStyleBackColor = true;
            // 
            // cbUzytNadrzedny
            // 
            this.cbUzytNadrzedny.AutoSize = true;
            this.cbUzytNadrzedny.Location = new System.Drawing.Point(277, 42);
            this.cbUzytNadrzedny.Name = "cbUzytNadrzedny";
            this.cbUzytNadrzedny.Size = new System.Drawing.Size(117, 17);
            this.cbUzytNadrzedny.TabIndex = 10;
            this.cbUzytNadrzedny.Text = "Nadrzędny (edycja)";
            this.cbUzytNadrzedny.UseVisualStyleBackColor = true;
            this.cbUzytNadrzedny.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbUzytNadrzedny_MouseUp);
            // 
            // lstUzytkownicy
            // 
            this.lstUzytkownicy.CheckBoxes = true;
            this.lstUzytkownicy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstUzytkownicy.ContextMenuStrip = this.menuUzyt;
            this.lstUzytkownicy.FullRowSelect = true;
            this.lstUzytkownicy.Location = new System.Drawing.Point(14, 65);
            this.lstUzytkownicy.MultiSelect = false;
            this.lstUzytkownicy.Name = "lstUzytkownicy";
            this.lstUzytkownicy.Size = new System.Drawing.Size(397, 178);
            this.lstUzytkownicy.TabIndex = 9;
            this.lstUzytkownicy.UseCompatibleStateImageBehavior = false;
            this.lstUzytkownicy.View = System.Windows.Forms.View.Details;
            this.lstUzytkownicy.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lstUzytkownicy_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Nazwa użytkownika (komórka)";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Poziom dostępu";
            this.columnHeader2.Width = 100;
            // 
            // menuUzyt
            // 
            this.menuUzyt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StripMenuItemRownoprawny,
            this.StripMenuItemNadrzedny,
            this.StripMenuItemUzytBrak});
            this.menuUzyt.Name = "contextMenuPoziom";
            this.menuUzyt.Size = new System.Drawing.Size(171, 70);
            // 
            // StripMenuItemRownoprawny
            // 
            this.StripMenuItemRownoprawny.Name = "StripMenuItemRownoprawny";
            this.StripMenuItemRownoprawny.Size = new System.Drawing.Size(170, 22);
            this.StripMenuItemRownoprawny.Text = "Równoprawny";
            this.StripMenuItemRownoprawny.Click += new System.EventHandler(this.StripMenuItemRownoprawny_Click);
            // 
            // StripMenuItemNadrzedny
            // 
            this.StripMenuItemNadrzedny.Name = "StripMenuItemNadrzedny";
            this.StripMenuItemNadrzedny.Size = new System.Drawing.Size(170, 22);
            this.StripMenuItemNadrzedny.Text = "Nadrzędny";
            this.StripMenuItemNadrzedny.Click += new System.EventHandler(this.StripMenuItemNadrzedny_Click);
            // 
            // StripMenuItemUzytBrak
            // 
            this.StripMenuItemUzytBrak.Name = "StripMenuItemUzytBrak";
            this.StripMenuItemUzytBrak.Size = new System.Drawing.Size(170, 22);
            this.StripMenuItemUzytBrak.Text = "(brak)";
            this.StripMenuItemUzytBrak.Click += new System.EventHandler(this.StripMenuItemUzytBrak_Click);
            // 
            // cbUzytWszyscy
            // 
            this.cbUzytWszyscy.AutoSize = true;
            this.cbUzytWszyscy.Location = new System.Drawing.Point(14, 42);
            this.cbUzytWszyscy.Name = "cbUzytWszyscy";
            this.cbUzytWszyscy.Size = new System.Drawing.Size(199, 17);
            this.cbUzytWszyscy.TabIndex = 8;
            this.cbUzytWszyscy.Text = "Dostęp do wszystkich użytkowników";
            this.cbUzytWszyscy.UseVisualStyleBackColor = true;
            this.cbUzytWszyscy.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cbUzytWszyscy_MouseUp);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(11, 7);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(281, 26);
            this.label9.TabIndex = 0;
            this.label9.Text = "Użytkownik ma dostęp do archiwów innych użytkowników\r\n(podgląd archiwów udostępni" +
                "onych innym użytkownikom)";
            // 
            // tabOgolne
            // 
            this.tabOgolne.Controls.Add(this.txtuwagi);
            this.tabOgolne.Controls.Add(this.labUwagi);
            this.tabOgolne.Controls.Add(this.butemail);
            this.tabOgolne.Controls.Add(this.txtpokoj_nr);
            this.tabOgolne.Controls.Add(this.label13);
            this.tabOgolne.Controls.Add(this.txttelefon_kom);
            this.tabOgolne.Controls.Add(this.label12);
            this.tabOgolne.Controls.Add(this.txttelefon_wew);
            this.tabOgolne.Controls.Add(this.label11);
            this.tabOgolne.Controls.Add(this.txtemail);
            this.tabOgolne.Controls.Add(this.label10);
            this.tabOgolne.Location = new System.Drawing.Point(4, 26);
            this.tabOgolne.Name = "tabOgolne";
            this.tabOgolne.Padding = new System.Windows.Forms.Padding(3);
            this.tabOgolne.Size = new System.Drawing.Size(426, 257);
            this.tabOgolne.TabIndex = 5;
            this.tabOgolne.Text = "Informacje";
            this.tabOgolne.UseVisualStyleBackColor = true;
            // 
            // txtuwagi
            // 
            this.txtuwagi.Location = new System.Drawing.Point(14, 172);
            this.txtuwagi.MaxLength = 500;
            this.txtuwagi.Multiline = true;
            this.txtuwagi.Name = "txtuwagi";
            this.txtuwagi.Size = new System.Drawing.Size(397, 71);
            this.txtuwagi.TabIndex = 35;
            // 
            // labUwagi
            // 
            this.labUwagi.AutoSize = true;
            this.labUwagi.Location = new System.Drawing.Point(11, 156);
            this.labUwagi.Name = "labUwagi";
            this.labUwagi.Size = new System.Drawing.Size(37, 13);
            this.labUwagi.TabIndex = 34;
            this.labUwagi.Text = "Uwagi";
            // 
            // butemail
            // 
            this.butemail.Location = new System.Drawing.Point(364, 62);
            this.butemail.Name = "butemail";
            this.butemail.Size = new System.Drawing.Size(33, 23);
            this.butemail.TabIndex = 29;
            this.butemail.Text = "... >";
            this.butemail.UseVisualStyleBackColor = true;
            // 
            // txtpokoj_nr
            // 
            this.txtpokoj_nr.Location = new System.Drawing.Point(195, 134);
            this.txtpokoj_nr.MaxLength = 10;
            this.txtpokoj_nr.Name = "txtpokoj_nr";
            this.txtpokoj_nr.Size = new System.Drawing.Size(58, 20);
            this.txtpokoj_nr.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(137, 137);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 13);
            this.label13.TabIndex = 32;
            this.label13.Text = "Nr pokoju";
            // 
            // txttelefon_kom
            // 
            this.txttelefon_kom.Location = new System.Drawing.Point(196, 29);
            this.txttelefon_kom.MaxLength = 100;
            this.txttelefon_kom.Name = "txttelefon_kom";
            this.txttelefon_kom.Size = new System.Drawing.Size(162, 20);
            this.txttelefon_kom.TabIndex = 26;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(90, 32);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "Telefon komórkowy";
            // 
            // txttelefon_wew
            // 
            this.txttelefon_wew.Location = new System.Drawing.Point(195, 99);
            this.txttelefon_wew.MaxLength = 20;
            this.txttelefon_wew.Name = "txttelefon_wew";
            this.txttelefon_wew.Size = new System.Drawing.Size(86, 20);
            this.txttelefon_wew.TabIndex = 31;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(88, 102);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(102, 13);
            this.label11.TabIndex = 30;
            this.label11.Text = "Telefon wewnętrzny";
            // 
            // txtemail
            // 
            this.txtemail.Location = new System.Drawing.Point(196, 64);
            this.txtemail.MaxLength = 30;
            this.txtemail.Name = "txtemail";
            this.txtemail.Size = new System.Drawing.Size(162, 20);
            this.txtemail.TabIndex = 28;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(54, 67);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(136, 13);
            this.label10.TabIndex = 27;
            this.label10.Text = "Adres elektroniczny - E-mail";
            // 
            // cmbbspu
            // 
            this.cmbbspu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbbspu.FormattingEnabled = true;
            this.cmbbspu.Location = new System.Drawing.Point(233, 69);
            this.cmbbspu.MaxDropDownItems = 12;
            this.cmbbspu.Name = "cmbbspu";
            this.cmbbspu.Size = new System.Drawing.Size(204, 21);
            this.cmbbspu.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(230, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 13);
            this.label5.TabIndex = 12;
            this.label5.Text = "Bezpośredni przełożony";
            // 
            // txtstanowisko
            // 
            this.txtstanowisko.Location = new System.Drawing.Point(22, 68);
            this.txtstanowisko.MaxLength = 30;
            this.txtstanowisko.Name = "txtstanowisko";
            this.txtstanowisko.Size = new System.Drawing.Size(201, 20);
            this.txtstanowisko.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(19, 52);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Stanowisko, funkcja";
            // 
            // txtsymbol
            // 
            this.txtsymbol.Location = new System.Drawing.Point(180, 29);
            this.txtsymbol.MaxLength = 3;
            this.txtsymbol.Name = "txtsymbol";
            this.txtsymbol.Size = new System.Drawing.Size(43, 20);
            this.txtsymbol.TabIndex = 5;
            // 
            // labSymbol
            // 
            this.labSymbol.AutoSize = true;
            this.labSymbol.Location = new System.Drawing.Point(177, 13);
            this.labSymbol.Name = "labSymbol";
            this.labSymbol.Size = new System.Drawing.Size(41, 13);
            this.labSymbol.TabIndex = 4;
            this.labSymbol.Text = "Symbol";
            // 
            // labKomorka
            // 
            this.labKomorka.AutoSize = true;
            this.labKomorka.Location = new System.Drawing.Point(230, 13);
            this.labKomorka.Name = "labKomorka";
            this.labKomorka.Size = new System.Drawing.Size(106, 13);
            this.labKomorka.TabIndex = 6;
            this.labKomorka.Text = "Grupa użytkowników";
            // 
            // cmbkomorka
            // 
            this.cmbkomorka.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbkomorka.FormattingEnabled = true;
            this.cmbkomorka.Location = new System.Drawing.Point(233, 29);
            this.cmbkomorka.MaxDropDownItems = 16;
            this.cmbkomorka.Name = "cmbkomorka";
            this.cmbkomorka.Size = new System.Drawing.Size(151, 21);
            this.cmbkomorka.TabIndex = 7;
            // 
            // dlgWlasUser
            // 
            this.AcceptButton = this.butZapisz;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butAnuluj;
            this.ClientSize = new System.Drawing.Size(477, 537);
            this.Controls.Add(this.txtsymbol);
            this.Controls.Add(this.cmbkomorka);
            this.Controls.Add(this.labSymbol);
            this.Controls.Add(this.labKomorka);
            this.Controls.Add(this.txtnazwa);
            this.Controls.Add(this.labNazwa);
            this.Controls.Add(this.labNrrej);
            this.Controls.Add(this.txtidoso);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbbspu);
            this.Controls.Add(this.txtstanowisko);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butAnuluj);
            this.Controls.Add(this.tabDostep);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.butZapisz);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(200, 80);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgWlasUser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Właściwości użytkownika";
            this.Load += new System.EventHandler(this.dlgUserWlas_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabDostep.ResumeLayout(false);
            this.tabPageWprowadzanie.ResumeLayout(false);
            this.tabPageWprowadzanie.PerformLayout();
            this.menuPoziom.ResumeLayout(false);
            this.tabPageRejestry.ResumeLayout(false);
            this.tabPageRejestry.PerformLayout();
            this.tabPageDo.ResumeLayout(false);
            this.tabPageDo.PerformLayout();
            this.tabPageUzytkownicy.ResumeLayout(false);
            this.tabPageUzytkownicy.PerformLayout();
            this.menuUzyt.ResumeLayout(false);
            this.tabOgolne.ResumeLayout(false);
            this.tabOgolne.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label labNrrej;
        private System.Windows.Forms.Label labNazwa;
        private System.Windows.Forms.TextBox txtnazwa;
        private System.Windows.Forms.Button butZapisz;
        private System.Windows.Forms.Button butAnuluj;
        private System.Windows.Forms.CheckBox cbadmin;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txthaslo2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txthaslo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtlogin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtidoso;
        private System.Windows.Forms.TabControl tabDostep;
        private System.Windows.Forms.TabPage tabPageWprowadzanie;
        private System.Windows.Forms.CheckBox cbWprowWlasne;
        private System.Windows.Forms.CheckBox cbWprowWszystkie;
        private System.Windows.Forms.ListView lstWprowadzanie;
        private System.Windows.Forms.ColumnHeader colnazwa;
        private System.Windows.Forms.ColumnHeader coldostep;
        private System.Windows.Forms.ContextMenuStrip menuPoziom;
        private System.Windows.Forms.ToolStripMenuItem menuWprowWszystkie;
        private System.Windows.Forms.ToolStripMenuItem menuWprowWlasne;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemBrak;
        private System.Windows.Forms.ContextMenuStrip menuUzyt;
        private System.Windows.Forms.ToolStripMenuItem StripMenuItemRownoprawny;
        private System.Windows.Forms.ToolStripMenuItem StripMenuItemNadrzedny;
        private System.Windows.Forms.ToolStripMenuItem StripMenuItemUzytBrak;
        private System.Windows.Forms.TextBox txtsymbol;
        private System.Windows.Forms.Label labSymbol;
        private System.Windows.Forms.Label labKomorka;
        private System.Windows.Forms.ComboBox cmbkomorka;
        private System.Windows.Forms.TabPage tabPageDo;
        private System.Windows.Forms.TabPage tabPageRejestry;
        private System.Windows.Forms.CheckBox cbwirtualny;
        private System.Windows.Forms.CheckBox cbblokada;
        private System.Windows.Forms.TabPage tabPageUzytkownicy;
        private System.Windows.Forms.Label labWprowadzanie;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox cbUzytNadrzedny;
        private System.Windows.Forms.ListView lstUzytkownicy;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox cbUzytWszyscy;
        private System.Windows.Forms.ListView lstRejestry;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.CheckBox cbRejWszystkie;
        private System.Windows.Forms.ListView lstDo;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.CheckBox cbDoWszyscy;
        private System.Windows.Forms.ToolStripMenuItem menuWprowObce;
        private System.Windows.Forms.CheckBox cbWprowObce;
        private System.Windows.Forms.ComboBox cmbbspu;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtstanowisko;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabOgolne;
        private System.Windows.Forms.TextBox txtpokoj_nr;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txttelefon_kom;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txttelefon_wew;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtemail;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Button butemail;
        private System.Windows.Forms.TextBox txtuwagi;
        private System.Windows.Forms.Label labUwagi;
    }
}
