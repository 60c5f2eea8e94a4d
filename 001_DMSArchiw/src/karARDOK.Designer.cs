namespace DMSArchiw
{
    partial class karARDOK
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewGroup listViewGroup1 = new System.Windows.Forms.ListViewGroup("Aktualne", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup2 = new System.Windows.Forms.ListViewGroup("Nieaktualne, poprzednie wersje", System.Windows.Forms.HorizontalAlignment.Left);
            this.splitFORMS = new System.Windows.Forms.SplitContainer();
            this.gridARDOK = new System.Windows.Forms.DataGridView();
            this.mnuFORMS = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFORMSNowy = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSEdycja = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSPodglad = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFORMSStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFORMSWydrukDok = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSWydrukKar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFORMSZnajdz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSZaznacz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFORMSKopiuj = new System.Windows.Forms.ToolStripMenuItem();
            this.toolFiltr = new System.Windows.Forms.ToolStrip();
            this.labFiltr = new System.Windows.Forms.ToolStripLabel();
            this.cmbfiltr = new System.Windows.Forms.ToolStripComboBox();
            this.cmbznak = new System.Windows.Forms.ToolStripDropDownButton();
            this.zmbznakrowna = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbznakpodobna = new System.Windows.Forms.ToolStripMenuItem();
            this.txtfiltr = new System.Windows.Forms.ToolStripTextBox();
            this.butfiltr = new System.Windows.Forms.ToolStripButton();
            this.toolKartoteka = new System.Windows.Forms.ToolStrip();
            this.butKarNowy = new System.Windows.Forms.ToolStripButton();
            this.butKarEdycja = new System.Windows.Forms.ToolStripButton();
            this.butKarPodglad = new System.Windows.Forms.ToolStripButton();
            this.butKarUsun = new System.Windows.Forms.ToolStripButton();
            this.butKarDrukuj = new System.Windows.Forms.ToolStripButton();
            this.butKarZnajdz = new System.Windows.Forms.ToolStripButton();
            this.tabFORMS = new System.Windows.Forms.TabControl();
            this.tabDokument = new System.Windows.Forms.TabPage();
            this.tabDok = new System.Windows.Forms.TabControl();
            this.tabDokPola = new System.Windows.Forms.TabPage();
            this.gridPola = new System.Windows.Forms.DataGridView();
            this.colParLp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParNazwa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParWartosc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParLista = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParWymagane = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParTyp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mnuWyglad = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuWygladOdswiez = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWygladSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWygladZapisz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWygladSkaner = new System.Windows.Forms.ToolStripMenuItem();
            this.tabDokObieg = new System.Windows.Forms.TabPage();
            this.gridObieg = new System.Windows.Forms.DataGridView();
            this.colObiLp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObiData = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObiStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObiUzytkownik = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObiOd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObiDo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colObiDodal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mnuDostep = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDostepUsun = new System.Windows.Forms.ToolStripMenuItem();
            this.panDostep = new System.Windows.Forms.Panel();
            this.labDostepUser = new System.Windows.Forms.Label();
            this.cmbDostepUser = new System.Windows.Forms.ComboBox();
            this.labDostepOd = new System.Windows.Forms.Label();
            this.datDostepDataOd = new System.Windows.Forms.DateTimePicker();
            this.labDostepDo = new System.Windows.Forms.Label();
            this.datDostepDataDo = new System.Windows.Forms.DateTimePicker();
            this.butDostep = new System.Windows.Forms.Button();
            this.panDokument = new System.Windows.Forms.Panel();
            this.labRejestr = new System.Windows.Forms.Label();
            this.cmbrejestr = new System.Windows.Forms.ComboBox();
            this.labRejNumer = new System.Windows.Forms.Label();
            this.txtrej_numer = new System.Windows.Forms.TextBox();
            this.labRejData = new System.Windows.Forms.Label();
            this.txtrej_data = new System.Windows.Forms.DateTimePicker();
            this.labDokument = new System.Windows.Forms.Label();
            this.cmbdokument = new System.Windows.Forms.ComboBox();
            this.labDokNumer = new System.Windows.Forms.Label();
            this.txtdok_numer = new System.Windows.Forms.TextBox();
            this.labDokData = new System.Windows.Forms.Label();
            this.txtdok_data = new System.Windows.Forms.DateTimePicker();
            this.labDokStatus = new System.Windows.Forms.Label();
            this.txtdok_status = new System.Windows.Forms.TextBox();
            this.butStatus = new System.Windows.Forms.Button();
            this.labDokAkta = new System.Windows.Forms.Label();
            this.txtdok_akta = new System.Windows.Forms.TextBox();
            this.labDokNazwa = new System.Windows.Forms.Label();
            this.txtdok_nazwa = new System.Windows.Forms.TextBox();
            this.labDokDotyczy = new System.Windows.Forms.Label();
            this.txtdok_dotyczy = new System.Windows.Forms.TextBox();
            this.labDokUwagi = new System.Windows.Forms.Label();
            this.txtdok_uwagi = new System.Windows.Forms.TextBox();
            this.labUserWpr = new System.Windows.Forms.Label();
            this.txtuser_wpr = new System.Windows.Forms.TextBox();
            this.labModData = new System.Windows.Forms.Label();
            this.txtmod_data = new System.Windows.Forms.TextBox();
            this.txtmod_user = new System.Windows.Forms.TextBox();
            this.tabPliki = new System.Windows.Forms.TabPage();
            this.lstPliki = new System.Windows.Forms.ListView();
            this.colPlikNazwa = new System.Windows.Forms.ColumnHeader();
            this.colPlikAutor = new System.Windows.Forms.ColumnHeader();
            this.colPlikRozmiar = new System.Windows.Forms.ColumnHeader();
            this.colPlikData = new System.Windows.Forms.ColumnHeader();
            this.colPlikId = new System.Windows.Forms.ColumnHeader();
            this.colPlikPlik = new System.Windows.Forms.ColumnHeader();
            this.menuPliki = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuPlikiOtworz = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlikiUsun = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlikiSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPlikiGrupa = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlikiDrukuj = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlikiSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuPlikiOdswiez = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlikiSkaner = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPlikiZapamietaj = new System.Windows.Forms.ToolStripMenuItem();
            this.lista32 = new System.Windows.Forms.ImageList(this.components);
            this.lista16 = new System.Windows.Forms.ImageList(this.components);
            this.panSkaner = new System.Windows.Forms.Panel();
            this.labSkanNazwa = new System.Windows.Forms.Label();
            this.txtSkanNazwa = new System.Windows.Forms.TextBox();
            this.menuObraz = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuObrazDrukuj = new System.Windows.Forms.ToolStripMenuItem();
            this.menuObrazZapamietaj = new System.Windows.Forms.ToolStripMenuItem();
            this.panPrzyciski = new System.Windows.Forms.Panel();
            this.cbNieZamykaj = new System.Windows.Forms.CheckBox();
            this.butZapisz = new System.Windows.Forms.Button();
            this.butZastosuj = new System.Windows.Forms.Button();
            this.butAnuluj = new System.Windows.Forms.Button();
            this.toolDokument = new System.Windows.Forms.ToolStrip();
            this.butDokZamknij = new System.Windows.Forms.ToolStripButton();
            this.butDokWydruk = new System.Windows.Forms.ToolStripButton();
            this.butDokKontrahent = new System.Windows.Forms.ToolStripButton();
            this.bindFORMS = new System.Windows.Forms.BindingSource(this.components);
            this.splitFORMS.Panel1.SuspendLayout();
            this.splitFORMS.Panel2.SuspendLayout();
            this.splitFORMS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridARDOK)).BeginInit();
            this.mnuFORMS.SuspendLayout();
            this.toolFiltr.SuspendLayout();
            this.toolKartoteka.SuspendLayout();
            this.tabFORMS.SuspendLayout();
            this.tabDokument.SuspendLayout();
            this.tabDok.SuspendLayout();
            this.tabDokPola.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPola)).BeginInit();
            this.mnuWyglad.SuspendLayout();
            this.tabDokObieg.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridObieg)).BeginInit();
            this.mnuDostep.SuspendLayout();
            this.panDostep.SuspendLayout();
            this.panDokument.SuspendLayout();
            this.tabPliki.SuspendLayout();
            this.menuPliki.SuspendLayout();
            this.panSkaner.SuspendLayout();
            this.menuObraz.SuspendLayout();
            this.panPrzyciski.SuspendLayout();
            this.toolDokument.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindFORMS)).BeginInit();
            this.SuspendLayout();
            // 
            // splitFORMS
            // 
            this.splitFORMS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitFORMS.Location = new System.Drawing.Point(0, 0);
            this.splitFORMS.Name = "splitFORMS";
            // 
            // splitFORMS.Panel1
            // 
            this.splitFORMS.Panel1.Controls.Add(this.gridARDOK);
            this.splitFORMS.Panel1.Controls.Add(this.toolFiltr);
            this.splitFORMS.Panel1.Controls.Add(this.toolKartoteka);
            // 
            // splitFORMS.Panel2
            // 
            this.splitFORMS.Panel2.Controls.Add(this.tabFORMS);
            this.splitFORMS.Panel2.Controls.Add(this.panPrzyciski);
            this.splitFORMS.Panel2.Controls.Add(this.toolDokument);
            this.splitFORMS.Panel2Collapsed = true;
            this.splitFORMS.Size = new System.Drawing.Size(1000, 640);
            this.splitFORMS.SplitterDistance = 480;
            this.splitFORMS.TabIndex = 0;
            // 
            // gridARDOK
            // 
            this.gridARDOK.AllowUserToAddRows = false;
            this.gridARDOK.AllowUserToDeleteRows = false;
            this.gridARDOK.AllowUserToResizeRows = false;
            this.gridARDOK.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridARDOK.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridARDOK.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridARDOK.ContextMenuStrip = this.mnuFORMS;
            this.gridARDOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridARDOK.Location = new System.Drawing.Point(0, 29);
            this.gridARDOK.Name = "gridARDOK";
            this.gridARDOK.ReadOnly = true;
            this.gridARDOK.RowHeadersWidth = 25;
            this.gridARDOK.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridARDOK.Size = new System.Drawing.Size(972, 611);
            this.gridARDOK.TabIndex = 1;
            this.gridARDOK.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFORMS_CellDoubleClick);
            this.gridARDOK.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridFORMS_CellMouseUp);
            this.gridARDOK.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridARDOK_ColumnHeaderMouseClick);
            this.gridARDOK.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridFORMS_RowEnter);
            // 
            // mnuFORMS
            // 
            this.mnuFORMS.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFORMSNowy,
            this.mnuFORMSEdycja,
            this.mnuFORMSPodglad,
            this.mnuFORMSSep1,
            this.mnuFORMSStatus,
            this.mnuFORMSSep2,
            this.mnuFORMSWydrukDok,
            this.mnuFORMSWydrukKar,
            this.mnuFORMSSep3,
            this.mnuFORMSZnajdz,
            this.mnuFORMSZaznacz,
            this.mnuFORMSKopiuj});
            this.mnuFORMS.Name = "mnuFORMS";
            this.mnuFORMS.Size = new System.Drawing.Size(261, 220);
            this.mnuFORMS.Opening += new System.ComponentModel.CancelEventHandler(this.mnuFORMS_Opening);
            // 
            // mnuFORMSNowy
            // 
            this.mnuFORMSNowy.Image = global::DMSArchiw.Properties.Resources.dodaj;
            this.mnuFORMSNowy.Name = "mnuFORMSNowy";
            this.mnuFORMSNowy.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSNowy.Text = "Nowe archiwum";
            this.mnuFORMSNowy.Click += new System.EventHandler(this.mnuFORMSNowy_Click);
            // 
            // mnuFORMSEdycja
            // 
            this.mnuFORMSEdycja.Image = global::DMSArchiw.Properties.Resources.edycja;
            this.mnuFORMSEdycja.Name = "mnuFORMSEdycja";
            this.mnuFORMSEdycja.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSEdycja.Text = "Edycja archiwum";
            this.mnuFORMSEdycja.Click += new System.EventHandler(this.mnuFORMSEdycja_Click);
            // 
            // mnuFORMSPodglad
            // 
            this.mnuFORMSPodglad.Image = global::DMSArchiw.Properties.Resources.otworz;
            this.mnuFORMSPodglad.Name = "mnuFORMSPodglad";
            this.mnuFORMSPodglad.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSPodglad.Text = "Podgląd archiwum";
            this.mnuFORMSPodglad.Click += new System.EventHandler(this.mnuFORMSPodglad_Click);
            // 
            // mnuFORMSSep1
            // 
            this.mnuFORMSSep1.Name = "mnuFORMSSep1";
            this.mnuFORMSSep1.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuFORMSStatus
            // 
            this.mnuFORMSStatus.Image = global::DMSArchiw.Properties.Resources.zamknij_klodka;
            this.mnuFORMSStatus.Name = "mnuFORMSStatus";
            this.mnuFORMSStatus.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSStatus.Text = "Zamknij archiwum";
            this.mnuFORMSStatus.Click += new System.EventHandler(this.mnuFORMSStatus_Click);
            // 
            // mnuFORMSSep2
            // 
            this.mnuFORMSSep2.Name = "mnuFORMSSep2";
            this.mnuFORMSSep2.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuFORMSWydrukDok
            // 
            this.mnuFORMSWydrukDok.Image = global::DMSArchiw.Properties.Resources.drukuj;
            this.mnuFORMSWydrukDok.Name = "mnuFORMSWydrukDok";
            this.mnuFORMSWydrukDok.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSWydrukDok.Text = "Podgląd wydruku archiwum...";
            this.mnuFORMSWydrukDok.Click += new System.EventHandler(this.mnuFORMSWydrukDok_Click);
            // 
            // mnuFORMSWydrukKar
            // 
            this.mnuFORMSWydrukKar.Image = global::DMSArchiw.Properties.Resources.raport;
            this.mnuFORMSWydrukKar.Name = "mnuFORMSWydrukKar";
            this.mnuFORMSWydrukKar.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSWydrukKar.Text = "Podgląd wydruku kartoteki...";
            this.mnuFORMSWydrukKar.Click += new System.EventHandler(this.mnuFORMSWydrukKar_Click);
            // 
            // mnuFORMSSep3
            // 
            this.mnuFORMSSep3.Name = "mnuFORMSSep3";
            this.mnuFORMSSep3.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuFORMSZnajdz
            // 
            this.mnuFORMSZnajdz.Image = global::DMSArchiw.Properties.Resources.szukaj;
            this.mnuFORMSZnajdz.Name = "mnuFORMSZnajdz";
            this.mnuFORMSZnajdz.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSZnajdz.Text = "Znajdź w tablicy...";
            this.mnuFORMSZnajdz.Click += new System.EventHandler(this.mnuFORMSZnajdz_Click);
            // 
            // mnuFORMSZaznacz
            // 
            this.mnuFORMSZaznacz.Name = "mnuFORMSZaznacz";
            this.mnuFORMSZaznacz.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSZaznacz.Text = "Zaznacz wszystko";
            this.mnuFORMSZaznacz.Click += new System.EventHandler(this.mnuFORMSZaznacz_Click);
            // 
            // mnuFORMSKopiuj
            // 
            this.mnuFORMSKopiuj.Name = "mnuFORMSKopiuj";
            this.mnuFORMSKopiuj.Size = new System.Drawing.Size(260, 22);
            this.mnuFORMSKopiuj.Text = "Kopiuj";
            this.mnuFORMSKopiuj.Click += new System.EventHandler(this.mnuFORMSKopiuj_Click);
            // 
            // toolFiltr
            // 
            this.toolFiltr.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolFiltr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labFiltr,
            this.cmbfiltr,
            this.cmbznak,
            this.txtfiltr,
            this.butfiltr});
            this.toolFiltr.Location = new System.Drawing.Point(0, 0);
            this.toolFiltr.Name = "toolFiltr";
            this.toolFiltr.Padding = new System.Windows.Forms.Padding(0, 2, 1, 3);
            this.toolFiltr.ShowItemToolTips = false;
            this.toolFiltr.Size = new System.Drawing.Size(972, 29);
            this.toolFiltr.TabIndex = 0;
            this.toolFiltr.Text = "toolFiltr";
            // 
            // labFiltr
            // 
            this.labFiltr.Name = "labFiltr";
            this.labFiltr.Size = new System.Drawing.Size(35, 21);
            this.labFiltr.Text = "Filtr:";
            // 
            // cmbfiltr
            // 
            this.cmbfiltr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbfiltr.MaxDropDownItems = 24;
            this.cmbfiltr.Name = "cmbfiltr";
            this.cmbfiltr.Size = new System.Drawing.Size(150, 24);
            this.cmbfiltr.SelectedIndexChanged += new System.EventHandler(this.cmbfiltr_SelectedIndexChanged);
            // 
            // cmbznak
            // 
            this.cmbznak.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmbznak.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zmbznakrowna,
            this.cmbznakpodobna});
            this.cmbznak.Name = "cmbznak";
            this.cmbznak.ShowDropDownArrow = false;
            this.cmbznak.Size = new System.Drawing.Size(21, 21);
            this.cmbznak.Text = "~";
            this.cmbznak.ToolTipText = "Rodzaj porównania";
            this.cmbznak.Visible = false;
            // 
            // zmbznakrowna
            // 
            this.zmbznakrowna.Name = "zmbznakrowna";
            this.zmbznakrowna.Size = new System.Drawing.Size(205, 22);
            this.zmbznakrowna.Text = "=  - równa od lewej";
            this.zmbznakrowna.Click += new System.EventHandler(this.zmbznakrowna_Click);
            // 
            // cmbznakpodobna
            // 
            this.cmbznakpodobna.Name = "cmbznakpodobna";
            this.cmbznakpodobna.Size = new System.Drawing.Size(205, 22);
            this.cmbznakpodobna.Text = "~ - zawiera wyraz";
            this.cmbznakpodobna.Click += new System.EventHandler(this.cmbznakpodobna_Click);
            // 
            // txtfiltr
            // 
            this.txtfiltr.Name = "txtfiltr";
            this.txtfiltr.Size = new System.Drawing.Size(120, 24);
            this.txtfiltr.Visible = false;
            this.txtfiltr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtfiltr_KeyDown);
            // 
            // butfiltr
            // 
            this.butfiltr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butfiltr.Name = "butfiltr";
            this.butfiltr.Size = new System.Drawing.Size(70, 21);
            this.butfiltr.Text = "Definiuj...";
            this.butfiltr.Click += new System.EventHandler(this.butfiltr_Click);
            // 
            // toolKartoteka
            // 
            this.toolKartoteka.AutoSize = false;
            this.toolKartoteka.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolKartoteka.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolKartoteka.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butKarNowy,
            this.butKarEdycja,
            this.butKarPodglad,
            this.butKarUsun,
            this.butKarDrukuj,
            this.butKarZnajdz});
            this.toolKartoteka.Location = new System.Drawing.Point(972, 0);
            this.toolKartoteka.Name = "toolKartoteka";
            this.toolKartoteka.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolKartoteka.ShowItemToolTips = false;
            this.toolKartoteka.Size = new System.Drawing.Size(28, 640);
            this.toolKartoteka.TabIndex = 2;
            this.toolKartoteka.Text = "toolKartoteka";
            // 
            // butKarNowy
            // 
            this.butKarNowy.Image = global::DMSArchiw.Properties.Resources.dodaj;
            this.butKarNowy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarNowy.Name = "butKarNowy";
            this.butKarNowy.Size = new System.Drawing.Size(24, 53);
            this.butKarNowy.Text = "Nowe";
            this.butKarNowy.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarNowy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarNowy.Click += new System.EventHandler(this.butKarNowy_Click);
            // 
            // butKarEdycja
            // 
            this.butKarEdycja.Enabled = false;
            this.butKarEdycja.Image = global::DMSArchiw.Properties.Resources.edycja;
            this.butKarEdycja.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarEdycja.Name = "butKarEdycja";
            this.butKarEdycja.Size = new System.Drawing.Size(24, 60);
            this.butKarEdycja.Text = "Edycja";
            this.butKarEdycja.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarEdycja.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarEdycja.Click += new System.EventHandler(this.butKarEdycja_Click);
            // 
            // butKarPodglad
            // 
            this.butKarPodglad.Enabled = false;
            this.butKarPodglad.Image = global::DMSArchiw.Properties.Resources.otworz;
            this.butKarPodglad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarPodglad.Name = "butKarPodglad";
            this.butKarPodglad.Size = new System.Drawing.Size(24, 68);
            this.butKarPodglad.Text = "Podgląd";
            this.butKarPodglad.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarPodglad.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarPodglad.Click += new System.EventHandler(this.butKarPodglad_Click);
            // 
            // butKarUsun
            // 
            this.butKarUsun.Enabled = false;
            this.butKarUsun.Image = global::DMSArchiw.Properties.Resources.usun;
            this.butKarUsun.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarUsun.Name = "butKarUsun";
            this.butKarUsun.Size = new System.Drawing.Size(24, 48);
            this.butKarUsun.Text = "Usuń";
            this.butKarUsun.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarUsun.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarUsun.Click += new System.EventHandler(this.butKarUsun_Click);
            // 
            // butKarDrukuj
            // 
            this.butKarDrukuj.Enabled = false;
            this.butKarDrukuj.Image = global::DMSArchiw.Properties.Resources.raport;
            this.butKarDrukuj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarDrukuj.Name = "butKarDrukuj";
            this.butKarDrukuj.Size = new System.Drawing.Size(24, 125);
            this.butKarDrukuj.Text = "Podgląd wydruku";
            this.butKarDrukuj.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarDrukuj.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarDrukuj.Click += new System.EventHandler(this.butKarDrukuj_Click);
            // 
            // butKarZnajdz
            // 
            this.butKarZnajdz.Image = global::DMSArchiw.Properties.Resources.szukaj;
            this.butKarZnajdz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarZnajdz.Name = "butKarZnajdz";
            this.butKarZnajdz.Size = new System.Drawing.Size(24, 59);
            this.butKarZnajdz.Text = "Znajdź";
            this.butKarZnajdz.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarZnajdz.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarZnajdz.Click += new System.EventHandler(this.butKarZnajdz_Click);
            // 
            // tabFORMS
            // 
            this.tabFORMS.Controls.Add(this.tabDokument);
            this.tabFORMS.Controls.Add(this.tabPliki);
            this.tabFORMS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabFORMS.Location = new System.Drawing.Point(0, 0);
            this.tabFORMS.Name = "tabFORMS";
            this.tabFORMS.SelectedIndex = 0;
            this.tabFORMS.Size = new System.Drawing.Size(488, 604);
            this.tabFORMS.TabIndex = 0;
            // 
            // tabDokument
            // 
            this.tabDokument.ContextMenuStrip = this.mnuWyglad;
            this.tabDokument.Controls.Add(this.tabDok);
            this.tabDokument.Controls.Add(this.panDokument);
            this.tabDokument.Location = new System.Drawing.Point(4, 22);
            this.tabDokument.Name = "tabDokument";
            this.tabDokument.Padding = new System.Windows.Forms.Padding(3);
            this.tabDokument.Size = new System.Drawing.Size(480, 578);
            this.tabDokument.TabIndex = 0;
            this.tabDokument.Text = "Nowe archiwum";
            this.tabDokument.UseVisualStyleBackColor = true;
            // 
            // tabDok
            // 
            this.tabDok.Controls.Add(this.tabDokPola);
            this.tabDok.Controls.Add(this.tabDokObieg);
            this.tabDok.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDok.Location = new System.Drawing.Point(3, 325);
            this.tabDok.Name = "tabDok";
            this.tabDok.SelectedIndex = 0;
            this.tabDok.Size = new System.Drawing.Size(474, 250);
            this.tabDok.TabIndex = 1;
            // 
            // tabDokPola
            // 
            this.tabDokPola.Controls.Add(this.gridPola);
            this.tabDokPola.Location = new System.Drawing.Point(4, 22);
            this.tabDokPola.Name = "tabDokPola";
            this.tabDokPola.Size = new System.Drawing.Size(466, 224);
            this.tabDokPola.TabIndex = 0;
            this.tabDokPola.Text = "Parametry";
            this.tabDokPola.UseVisualStyleBackColor = true;
            // 
            // gridPola
            // 
            this.gridPola.AllowUserToAddRows = false;
            this.gridPola.AllowUserToDeleteRows = false;
            this.gridPola.AllowUserToResizeRows = false;
            this.gridPola.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridPola.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridPola.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPola.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colParLp,
            this.colParNazwa,
            this.colParWartosc,
            this.colParLista,
            this.colParWymagane,
            this.colParTyp});
            this.gridPola.ContextMenuStrip = this.mnuWyglad;
            this.gridPola.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridPola.Location = new System.Drawing.Point(0, 0);
            this.gridPola.Name = "gridPola";
            this.gridPola.RowHeadersVisible = false;
            this.gridPola.Size = new System.Drawing.Size(466, 224);
            this.gridPola.TabIndex = 0;
            this.gridPola.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridPola_CellValueChanged);
            this.gridPola.CurrentCellDirtyStateChanged += new System.EventHandler(this.gridPola_CurrentCellDirtyStateChanged);
            this.gridPola.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gridPola_EditingControlShowing);
            this.gridPola.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.gridPola_RowsAdded);
            // 
            // colParLp
            // 
            this.colParLp.HeaderText = "Lp.";
            this.colParLp.Name = "colParLp";
            this.colParLp.ReadOnly = true;
            this.colParLp.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParLp.Width = 30;
            // 
            // colParNazwa
            // 
            this.colParNazwa.HeaderText = "Nazwa pola";
            this.colParNazwa.Name = "colParNazwa";
            this.colParNazwa.ReadOnly = true;
            this.colParNazwa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colParNazwa.Width = 150;
            // 
            // colParWartosc
            // 
            this.colParWartosc.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colParWartosc.HeaderText = "Wartość";
            this.colParWartosc.Name = "colParWartosc";
            this.colParWartosc.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colParLista
            // 
            this.colParLista.HeaderText = "Lista";
            this.colParLista.Name = "colParLista";
            this.colParLista.Visible = false;
            // 
            // colParWymagane
            // 
            this.colParWymagane.HeaderText = "Wymagane";
            this.colParWymagane.Name = "colParWymagane";
            this.colParWymagane.Visible = false;
            // 
            // colParTyp
            // 
            this.colParTyp.HeaderText = "Typ";
            this.colParTyp.Name = "colParTyp";
            this.colParTyp.Visible = false;
            // 
            // mnuWyglad
            // 
            this.mnuWyglad.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWygladOdswiez,
            this.mnuWygladSep1,
            this.mnuWygladZapisz,
            this.mnuWygladSkaner});
            this.mnuWyglad.Name = "mnuWyglad";
            this.mnuWyglad.Size = new System.Drawing.Size(231, 76);
            this.mnuWyglad.Opening += new System.ComponentModel.CancelEventHandler(this.mnuWyglad_Opening);
            // 
            // mnuWygladOdswiez
            // 
            this.mnuWygladOdswiez.Image = global::DMSArchiw.Properties.Resources.odswiez;
            this.mnuWygladOdswiez.Name = "mnuWygladOdswiez";
            this.mnuWygladOdswiez.Size = new System.Drawing.Size(230, 22);
            this.mnuWygladOdswiez.Text = "Odśwież";
            this.mnuWygladOdswiez.Click += new System.EventHandler(this.mnuWygladOdswiez_Click);
            // 
            // mnuWygladSep1
            // 
            this.mnuWygladSep1.Name = "mnuWygladSep1";
            this.mnuWygladSep1.Size = new System.Drawing.Size(227, 6);
            // 
            // mnuWygladZapisz
            // 
            this.mnuWygladZapisz.Image = global::DMSArchiw.Properties.Resources.zapisz_wyglad;
            this.mnuWygladZapisz.Name = "mnuWygladZapisz";
            this.mnuWygladZapisz.Size = new System.Drawing.Size(230, 22);
            this.mnuWygladZapisz.Text = "Zapamiętaj wygląd okna...";
            this.mnuWygladZapisz.Click += new System.EventHandler(this.mnuWygladZapisz_Click);
            // 
            // mnuWygladSkaner
            // 
            this.mnuWygladSkaner.Image = global::DMSArchiw.Properties.Resources.parskan;
            this.mnuWygladSkaner.Name = "mnuWygladSkaner";
            this.mnuWygladSkaner.Size = new System.Drawing.Size(230, 22);
            this.mnuWygladSkaner.Text = "Ukryj panel skanera";
            this.mnuWygladSkaner.Click += new System.EventHandler(this.mnuWygladSkaner_Click);
            // 
            // tabDokObieg
            // 
            this.tabDokObieg.Controls.Add(this.gridObieg);
            this.tabDokObieg.Controls.Add(this.panDostep);
            this.tabDokObieg.Location = new System.Drawing.Point(4, 22);
            this.tabDokObieg.Name = "tabDokObieg";
            this.tabDokObieg.Size = new System.Drawing.Size(466, 224);
            this.tabDokObieg.TabIndex = 1;
            this.tabDokObieg.Text = "Historia, udostępnianie";
            this.tabDokObieg.UseVisualStyleBackColor = true;
            // 
            // gridObieg
            // 
            this.gridObieg.AllowUserToAddRows = false;
            this.gridObieg.AllowUserToDeleteRows = false;
            this.gridObieg.AllowUserToResizeRows = false;
            this.gridObieg.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridObieg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridObieg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridObieg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colObiLp,
            this.colObiData,
            this.colObiStatus,
            this.colObiUzytkownik,
            this.colObiOd,
            this.colObiDo,
            this.colObiDodal});
            this.gridObieg.ContextMenuStrip = this.mnuDostep;
            this.gridObieg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridObieg.Location = new System.Drawing.Point(0, 0);
            this.gridObieg.MultiSelect = false;
            this.gridObieg.Name = "gridObieg";
            this.gridObieg.ReadOnly = true;
            this.gridObieg.RowHeadersVisible = false;
            this.gridObieg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridObieg.Size = new System.Drawing.Size(466, 166);
            this.gridObieg.TabIndex = 0;
            this.gridObieg.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridObieg_CellMouseDown);
            // 
            // colObiLp
            // 
            this.colObiLp.HeaderText = "Lp.";
            this.colObiLp.Name = "colObiLp";
            this.colObiLp.ReadOnly = true;
            this.colObiLp.Width = 30;
            // 
            // colObiData
            // 
            this.colObiData.HeaderText = "Data";
            this.colObiData.Name = "colObiData";
            this.colObiData.ReadOnly = true;
            this.colObiData.Width = 70;
            // 
            // colObiStatus
            // 
            this.colObiStatus.HeaderText = "Status";
            this.colObiStatus.Name = "colObiStatus";
            this.colObiStatus.ReadOnly = true;
            this.colObiStatus.Width = 85;
            // 
            // colObiUzytkownik
            // 
            this.colObiUzytkownik.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colObiUzytkownik.HeaderText = "Użytkownik";
            this.colObiUzytkownik.Name = "colObiUzytkownik";
            this.colObiUzytkownik.ReadOnly = true;
            // 
            // colObiOd
            // 
            this.colObiOd.HeaderText = "Od dnia";
            this.colObiOd.Name = "colObiOd";
            this.colObiOd.ReadOnly = true;
            this.colObiOd.Width = 70;
            // 
            // colObiDo
            // 
            this.colObiDo.HeaderText = "Do dnia";
            this.colObiDo.Name = "colObiDo";
            this.colObiDo.ReadOnly = true;
            this.colObiDo.Width = 70;
            // 
            // colObiDodal
            // 
            this.colObiDodal.HeaderText = "Dodał";
            this.colObiDodal.Name = "colObiDodal";
            this.colObiDodal.ReadOnly = true;
            this.colObiDodal.Width = 50;
            // 
            // mnuDostep
            // 
            this.mnuDostep.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDostepUsun});
            this.mnuDostep.Name = "mnuDostep";
            this.mnuDostep.Size = new System.Drawing.Size(131, 26);
            this.mnuDostep.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDostep_Opening);
            // 
            // mnuDostepUsun
            // 
            this.mnuDostepUsun.Image = global::DMSArchiw.Properties.Resources.usun;
            this.mnuDostepUsun.Name = "mnuDostepUsun";
            this.mnuDostepUsun.Size = new System.Drawing.Size(130, 22);
            this.mnuDostepUsun.Text = "Usuń wpis";
            this.mnuDostepUsun.Click += new System.EventHandler(this.mnuDostepUsun_Click);
            // 
            // panDostep
            // 
            this.panDostep.Controls.Add(this.labDostepUser);
            this.panDostep.Controls.Add(this.cmbDostepUser);
            this.panDostep.Controls.Add(this.labDostepOd);
            this.panDostep.Controls.Add(this.datDostepDataOd);
            this.panDostep.Controls.Add(this.labDostepDo);
            this.panDostep.Controls.Add(this.datDostepDataDo);
            this.panDostep.Controls.Add(this.butDostep);
            this.panDostep.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panDostep.Location = new System.Drawing.Point(0, 166);
            this.panDostep.Name = "panDostep";
            this.panDostep.Size = new System.Drawing.Size(466, 58);
            this.panDostep.TabIndex = 1;
            // 
            // labDostepUser
            // 
            this.labDostepUser.AutoSize = true;
            this.labDostepUser.Location = new System.Drawing.Point(4, 8);
            this.labDostepUser.Name = "labDostepUser";
            this.labDostepUser.Size = new System.Drawing.Size(72, 13);
            this.labDostepUser.TabIndex = 0;
            this.labDostepUser.Text = "Udostępnij dla:";
            // 
            // cmbDostepUser
            // 
            this.cmbDostepUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbDostepUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDostepUser.FormattingEnabled = true;
            this.cmbDostepUser.Location = new System.Drawing.Point(96, 5);
            this.cmbDostepUser.Name = "cmbDostepUser";
            this.cmbDostepUser.Size = new System.Drawing.Size(364, 21);
            this.cmbDostepUser.TabIndex = 1;
            this.cmbDostepUser.SelectedIndexChanged += new System.EventHandler(this.cmbDostepUser_SelectedIndexChanged);
            // 
            // labDostepOd
            // 
            this.labDostepOd.AutoSize = true;
            this.labDostepOd.Location = new System.Drawing.Point(4, 35);
            this.labDostepOd.Name = "labDostepOd";
            this.labDostepOd.Size = new System.Drawing.Size(46, 13);
            this.labDostepOd.TabIndex = 2;
            this.labDostepOd.Text = "Od dnia:";
            // 
            // datDostepDataOd
            // 
            this.datDostepDataOd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datDostepDataOd.Location = new System.Drawing.Point(96, 31);
            this.datDostepDataOd.Name = "datDostepDataOd";
            this.datDostepDataOd.Size = new System.Drawing.Size(95, 20);
            this.datDostepDataOd.TabIndex = 3;
            // 
            // labDostepDo
            // 
            this.labDostepDo.AutoSize = true;
            this.labDostepDo.Location = new System.Drawing.Point(200, 35);
            this.labDostepDo.Name = "labDostepDo";
            this.labDostepDo.Size = new System.Drawing.Size(46, 13);
            this.labDostepDo.TabIndex = 4;
            this.labDostepDo.Text = "Do dnia:";
            // 
            // datDostepDataDo
            // 
            this.datDostepDataDo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.datDostepDataDo.Location = new System.Drawing.Point(250, 31);
            this.datDostepDataDo.Name = "datDostepDataDo";
            this.datDostepDataDo.Size = new System.Drawing.Size(95, 20);
            this.datDostepDataDo.TabIndex = 5;
            // 
            // butDostep
            // 
            this.butDostep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butDostep.Enabled = false;
            this.butDostep.Image = global::DMSArchiw.Properties.Resources.obieg;
            this.butDostep.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butDostep.Location = new System.Drawing.Point(360, 29);
            this.butDostep.Name = "butDostep";
            this.butDostep.Size = new System.Drawing.Size(100, 24);
            this.butDostep.TabIndex = 6;
            this.butDostep.Text = "Udostępnij";
            this.butDostep.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.butDostep.UseVisualStyleBackColor = true;
            this.butDostep.Click += new System.EventHandler(this.butDostep_Click);
            // 
            // panDokument
            // 
            this.panDokument.ContextMenuStrip = this.mnuWyglad;
            this.panDokument.Controls.Add(this.labRejestr);
            this.panDokument.Controls.Add(this.cmbrejestr);
            this.panDokument.Controls.Add(this.labRejNumer);
            this.panDokument.Controls.Add(this.txtrej_numer);
            this.panDokument.Controls.Add(this.labRejData);
            this.panDokument.Controls.Add(this.txtrej_data);
            this.panDokument.Controls.Add(this.labDokument);
            this.panDokument.Controls.Add(this.cmbdokument);
            this.panDokument.Controls.Add(this.labDokNumer);
            this.panDokument.Controls.Add(this.txtdok_numer);
            this.panDokument.Controls.Add(this.labDokData);
            this.panDokument.Controls.Add(this.txtdok_data);
            this.panDokument.Controls.Add(this.labDokStatus);
            this.panDokument.Controls.Add(this.txtdok_status);
            this.panDokument.Controls.Add(this.butStatus);
            this.panDokument.Controls.Add(this.labDokAkta);
            this.panDokument.Controls.Add(this.txtdok_akta);
            this.panDokument.Controls.Add(this.labDokNazwa);
            this.panDokument.Controls.Add(this.txtdok_nazwa);
            this.panDokument.Controls.Add(this.labDokDotyczy);
            this.panDokument.Controls.Add(this.txtdok_dotyczy);
            this.panDokument.Controls.Add(this.labDokUwagi);
            this.panDokument.Controls.Add(this.txtdok_uwagi);
            this.panDokument.Controls.Add(this.labUserWpr);
            this.panDokument.Controls.Add(this.txtuser_wpr);
            this.panDokument.Controls.Add(this.labModData);
            this.panDokument.Controls.Add(this.txtmod_data);
            this.panDokument.Controls.Add(this.txtmod_user);
            this.panDokument.Dock = System.Windows.Forms.DockStyle.Top;
            this.panDokument.Location = new System.Drawing.Point(3, 3);
            this.panDokument.Name = "panDokument";
            this.panDokument.Size = new System.Drawing.Size(474, 322);
            this.panDokument.TabIndex = 0;
            // 
            // labRejestr
            // 
            this.labRejestr.AutoSize = true;
            this.labRejestr.Location = new System.Drawing.Point(4, 9);
            this.labRejestr.Name = "labRejestr";
            this.labRejestr.Size = new System.Drawing.Size(45, 13);
            this.labRejestr.TabIndex = 0;
            this.labRejestr.Text = "Rejestr:";
            // 
            // cmbrejestr
            // 
            this.cmbrejestr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbrejestr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbrejestr.FormattingEnabled = true;
            this.cmbrejestr.Location = new System.Drawing.Point(118, 5);
            this.cmbrejestr.Name = "cmbrejestr";
            this.cmbrejestr.Size = new System.Drawing.Size(350, 21);
            this.cmbrejestr.TabIndex = 1;
            this.cmbrejestr.SelectedIndexChanged += new System.EventHandler(this.cmbrejestr_SelectedIndexChanged);
            // 
            // labRejNumer
            // 
            this.labRejNumer.AutoSize = true;
            this.labRejNumer.Location = new System.Drawing.Point(4, 36);
            this.labRejNumer.Name = "labRejNumer";
            this.labRejNumer.Size = new System.Drawing.Size(71, 13);
            this.labRejNumer.TabIndex = 2;
            this.labRejNumer.Text = "Lp. rejestru:";
            // 
            // txtrej_numer
            // 
            this.txtrej_numer.Location = new System.Drawing.Point(118, 32);
            this.txtrej_numer.Name = "txtrej_numer";
            this.txtrej_numer.ReadOnly = true;
            this.txtrej_numer.Size = new System.Drawing.Size(150, 20);
            this.txtrej_numer.TabIndex = 3;
            this.txtrej_numer.TabStop = false;
            // 
            // labRejData
            // 
            this.labRejData.AutoSize = true;
            this.labRejData.Location = new System.Drawing.Point(280, 36);
            this.labRejData.Name = "labRejData";
            this.labRejData.Size = new System.Drawing.Size(56, 13);
            this.labRejData.TabIndex = 4;
            this.labRejData.Text = "Data rej.:";
            // 
            // txtrej_data
            // 
            this.txtrej_data.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.txtrej_data.Location = new System.Drawing.Point(363, 32);
            this.txtrej_data.Name = "txtrej_data";
            this.txtrej_data.Size = new System.Drawing.Size(105, 20);
            this.txtrej_data.TabIndex = 5;
            // 
            // labDokument
            // 
            this.labDokument.AutoSize = true;
            this.labDokument.Location = new System.Drawing.Point(4, 63);
            this.labDokument.Name = "labDokument";
            this.labDokument.Size = new System.Drawing.Size(107, 13);
            this.labDokument.TabIndex = 6;
            this.labDokument.Text = "Jednostka archiwalna:";
            // 
            // cmbdokument
            // 
            this.cmbdokument.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbdokument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbdokument.FormattingEnabled = true;
            this.cmbdokument.Location = new System.Drawing.Point(118, 59);
            this.cmbdokument.Name = "cmbdokument";
            this.cmbdokument.Size = new System.Drawing.Size(350, 21);
            this.cmbdokument.TabIndex = 7;
            this.cmbdokument.SelectedIndexChanged += new System.EventHandler(this.cmbdokument_SelectedIndexChanged);
            // 
            // labDokNumer
            // 
            this.labDokNumer.AutoSize = true;
            this.labDokNumer.Location = new System.Drawing.Point(4, 90);
            this.labDokNumer.Name = "labDokNumer";
            this.labDokNumer.Size = new System.Drawing.Size(86, 13);
            this.labDokNumer.TabIndex = 8;
            this.labDokNumer.Text = "Nr, oznaczenie:";
            // 
            // txtdok_numer
            // 
            this.txtdok_numer.Location = new System.Drawing.Point(118, 86);
            this.txtdok_numer.Name = "txtdok_numer";
            this.txtdok_numer.Size = new System.Drawing.Size(150, 20);
            this.txtdok_numer.TabIndex = 9;
            // 
            // labDokData
            // 
            this.labDokData.AutoSize = true;
            this.labDokData.Location = new System.Drawing.Point(280, 90);
            this.labDokData.Name = "labDokData";
            this.labDokData.Size = new System.Drawing.Size(57, 13);
            this.labDokData.TabIndex = 10;
            this.labDokData.Text = "Data utw.:";
            // 
            // txtdok_data
            // 
            this.txtdok_data.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.txtdok_data.Location = new System.Drawing.Point(363, 86);
            this.txtdok_data.Name = "txtdok_data";
            this.txtdok_data.Size = new System.Drawing.Size(105, 20);
            this.txtdok_data.TabIndex = 11;
            this.txtdok_data.ValueChanged += new System.EventHandler(this.txtdok_data_ValueChanged);
            // 
            // labDokStatus
            // 
            this.labDokStatus.AutoSize = true;
            this.labDokStatus.Location = new System.Drawing.Point(4, 117);
            this.labDokStatus.Name = "labDokStatus";
            this.labDokStatus.Size = new System.Drawing.Size(40, 13);
            this.labDokStatus.TabIndex = 12;
            this.labDokStatus.Text = "Status:";
            // 
            // txtdok_status
            // 
            this.txtdok_status.Location = new System.Drawing.Point(118, 113);
            this.txtdok_status.Name = "txtdok_status";
            this.txtdok_status.ReadOnly = true;
            this.txtdok_status.Size = new System.Drawing.Size(120, 20);
            this.txtdok_status.TabIndex = 13;
            this.txtdok_status.TabStop = false;
            this.txtdok_status.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtdok_status.TextChanged += new System.EventHandler(this.txtdok_status_TextChanged);
            // 
            // butStatus
            // 
            this.butStatus.Enabled = false;
            this.butStatus.Image = global::DMSArchiw.Properties.Resources.zamknij_klodka;
            this.butStatus.Location = new System.Drawing.Point(242, 111);
            this.butStatus.Name = "butStatus";
            this.butStatus.Size = new System.Drawing.Size(26, 24);
            this.butStatus.TabIndex = 14;
            this.butStatus.UseVisualStyleBackColor = true;
            this.butStatus.Click += new System.EventHandler(this.butStatus_Click);
            // 
            // labDokAkta
            // 
            this.labDokAkta.AutoSize = true;
            this.labDokAkta.Location = new System.Drawing.Point(280, 117);
            this.labDokAkta.Name = "labDokAkta";
            this.labDokAkta.Size = new System.Drawing.Size(33, 13);
            this.labDokAkta.TabIndex = 15;
            this.labDokAkta.Text = "Akta:";
            // 
            // txtdok_akta
            // 
            this.txtdok_akta.Location = new System.Drawing.Point(363, 113);
            this.txtdok_akta.Name = "txtdok_akta";
            this.txtdok_akta.Size = new System.Drawing.Size(105, 20);
            this.txtdok_akta.TabIndex = 16;
            this.txtdok_akta.TextChanged += new System.EventHandler(this.txtdok_akta_TextChanged);
            // 
            // labDokNazwa
            // 
            this.labDokNazwa.AutoSize = true;
            this.labDokNazwa.Location = new System.Drawing.Point(4, 144);
            this.labDokNazwa.Name = "labDokNazwa";
            this.labDokNazwa.Size = new System.Drawing.Size(43, 13);
            this.labDokNazwa.TabIndex = 17;
            this.labDokNazwa.Text = "Nazwa:";
            // 
            // txtdok_nazwa
            // 
            this.txtdok_nazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtdok_nazwa.Location = new System.Drawing.Point(118, 140);
            this.txtdok_nazwa.MaxLength = 250;
            this.txtdok_nazwa.Name = "txtdok_nazwa";
            this.txtdok_nazwa.Size = new System.Drawing.Size(350, 20);
            this.txtdok_nazwa.TabIndex = 18;
            this.txtdok_nazwa.TextChanged += new System.EventHandler(this.txtdok_nazwa_TextChanged);
            // 
            // labDokDotyczy
            // 
            this.labDokDotyczy.AutoSize = true;
            this.labDokDotyczy.Location = new System.Drawing.Point(4, 171);
            this.labDokDotyczy.Name = "labDokDotyczy";
            this.labDokDotyczy.Size = new System.Drawing.Size(59, 13);
            this.labDokDotyczy.TabIndex = 19;
            this.labDokDotyczy.Text = "Zawartość:";
            // 
            // txtdok_dotyczy
            // 
            this.txtdok_dotyczy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtdok_dotyczy.Location = new System.Drawing.Point(118, 167);
            this.txtdok_dotyczy.MaxLength = 250;
            this.txtdok_dotyczy.Multiline = true;
            this.txtdok_dotyczy.Name = "txtdok_dotyczy";
            this.txtdok_dotyczy.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtdok_dotyczy.Size = new System.Drawing.Size(350, 44);
            this.txtdok_dotyczy.TabIndex = 20;
            this.txtdok_dotyczy.TextChanged += new System.EventHandler(this.txtdok_dotyczy_TextChanged);
            // 
            // labDokUwagi
            // 
            this.labDokUwagi.AutoSize = true;
            this.labDokUwagi.Location = new System.Drawing.Point(4, 221);
            this.labDokUwagi.Name = "labDokUwagi";
            this.labDokUwagi.Size = new System.Drawing.Size(40, 13);
            this.labDokUwagi.TabIndex = 21;
            this.labDokUwagi.Text = "Uwagi:";
            // 
            // txtdok_uwagi
            // 
            this.txtdok_uwagi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtdok_uwagi.Location = new System.Drawing.Point(118, 217);
            this.txtdok_uwagi.Multiline = true;
            this.txtdok_uwagi.Name = "txtdok_uwagi";
            this.txtdok_uwagi.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtdok_uwagi.Size = new System.Drawing.Size(350, 44);
            this.txtdok_uwagi.TabIndex = 22;
            this.txtdok_uwagi.TextChanged += new System.EventHandler(this.txtdok_uwagi_TextChanged);
            // 
            // labUserWpr
            // 
            this.labUserWpr.AutoSize = true;
            this.labUserWpr.Location = new System.Drawing.Point(4, 271);
            this.labUserWpr.Name = "labUserWpr";
            this.labUserWpr.Size = new System.Drawing.Size(65, 13);
            this.labUserWpr.TabIndex = 23;
            this.labUserWpr.Text = "Wprowadził:";
            // 
            // txtuser_wpr
            // 
            this.txtuser_wpr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtuser_wpr.Location = new System.Drawing.Point(118, 267);
            this.txtuser_wpr.Name = "txtuser_wpr";
            this.txtuser_wpr.ReadOnly = true;
            this.txtuser_wpr.Size = new System.Drawing.Size(350, 20);
            this.txtuser_wpr.TabIndex = 24;
            this.txtuser_wpr.TabStop = false;
            // 
            // labModData
            // 
            this.labModData.AutoSize = true;
            this.labModData.Location = new System.Drawing.Point(4, 298);
            this.labModData.Name = "labModData";
            this.labModData.Size = new System.Drawing.Size(82, 13);
            this.labModData.TabIndex = 25;
            this.labModData.Text = "Zmodyfikowano:";
            // 
            // txtmod_data
            // 
            this.txtmod_data.Location = new System.Drawing.Point(118, 294);
            this.txtmod_data.Name = "txtmod_data";
            this.txtmod_data.ReadOnly = true;
            this.txtmod_data.Size = new System.Drawing.Size(150, 20);
            this.txtmod_data.TabIndex = 26;
            this.txtmod_data.TabStop = false;
            // 
            // txtmod_user
            // 
            this.txtmod_user.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtmod_user.Location = new System.Drawing.Point(280, 294);
            this.txtmod_user.Name = "txtmod_user";
            this.txtmod_user.ReadOnly = true;
            this.txtmod_user.Size = new System.Drawing.Size(188, 20);
            this.txtmod_user.TabIndex = 27;
            this.txtmod_user.TabStop = false;
            // 
            // tabPliki
            // 
            this.tabPliki.Controls.Add(this.lstPliki);
            this.tabPliki.Controls.Add(this.panSkaner);
            this.tabPliki.Location = new System.Drawing.Point(4, 22);
            this.tabPliki.Name = "tabPliki";
            this.tabPliki.Padding = new System.Windows.Forms.Padding(3);
            this.tabPliki.Size = new System.Drawing.Size(480, 578);
            this.tabPliki.TabIndex = 1;
            this.tabPliki.Text = "Pliki";
            this.tabPliki.UseVisualStyleBackColor = true;
            // 
            // lstPliki
            // 
            this.lstPliki.AllowDrop = true;
            this.lstPliki.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPlikNazwa,
            this.colPlikAutor,
            this.colPlikRozmiar,
            this.colPlikData,
            this.colPlikId,
            this.colPlikPlik});
            this.lstPliki.ContextMenuStrip = this.menuPliki;
            this.lstPliki.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstPliki.FullRowSelect = true;
            listViewGroup1.Header = "Aktualne";
            listViewGroup1.Name = "a";
            listViewGroup2.Header = "Nieaktualne, poprzednie wersje";
            listViewGroup2.Name = "n";
            this.lstPliki.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup1,
            listViewGroup2});
            this.lstPliki.HideSelection = false;
            this.lstPliki.LabelEdit = true;
            this.lstPliki.LargeImageList = this.lista32;
            this.lstPliki.Location = new System.Drawing.Point(3, 3);
            this.lstPliki.Name = "lstPliki";
            this.lstPliki.Size = new System.Drawing.Size(474, 542);
            this.lstPliki.SmallImageList = this.lista16;
            this.lstPliki.TabIndex = 0;
            this.lstPliki.UseCompatibleStateImageBehavior = false;
            this.lstPliki.View = System.Windows.Forms.View.Details;
            this.lstPliki.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lstPliki_AfterLabelEdit);
            this.lstPliki.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstPliki_ItemDrag);
            this.lstPliki.SelectedIndexChanged += new System.EventHandler(this.lstPliki_SelectedIndexChanged);
            this.lstPliki.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstPliki_DragDrop);
            this.lstPliki.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstPliki_DragEnter);
            this.lstPliki.DragOver += new System.Windows.Forms.DragEventHandler(this.lstPliki_DragOver);
            this.lstPliki.DoubleClick += new System.EventHandler(this.menuPlikiOtworz_Click);
            // 
            // colPlikNazwa
            // 
            this.colPlikNazwa.Text = "Nazwa pliku";
            this.colPlikNazwa.Width = 210;
            // 
            // colPlikAutor
            // 
            this.colPlikAutor.Text = "Dodał";
            this.colPlikAutor.Width = 55;
            // 
            // colPlikRozmiar
            // 
            this.colPlikRozmiar.Text = "Rozmiar";
            this.colPlikRozmiar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colPlikRozmiar.Width = 75;
            // 
            // colPlikData
            // 
            this.colPlikData.Text = "Data";
            this.colPlikData.Width = 75;
            // 
            // colPlikId
            // 
            this.colPlikId.Text = "Id";
            this.colPlikId.Width = 0;
            // 
            // colPlikPlik
            // 
            this.colPlikPlik.Text = "Plik";
            this.colPlikPlik.Width = 0;
            // 
            // menuPliki
            // 
            this.menuPliki.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPlikiOtworz,
            this.menuPlikiUsun,
            this.menuPlikiSep1,
            this.menuPlikiGrupa,
            this.menuPlikiDrukuj,
            this.menuPlikiSep2,
            this.menuPlikiOdswiez,
            this.menuPlikiSkaner,
            this.menuPlikiZapamietaj});
            this.menuPliki.Name = "menuPliki";
            this.menuPliki.Size = new System.Drawing.Size(241, 170);
            this.menuPliki.Opening += new System.ComponentModel.CancelEventHandler(this.menuPliki_Opening);
            // 
            // menuPlikiOtworz
            // 
            this.menuPlikiOtworz.Image = global::DMSArchiw.Properties.Resources.otworz;
            this.menuPlikiOtworz.Name = "menuPlikiOtworz";
            this.menuPlikiOtworz.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiOtworz.Text = "Otwórz plik";
            this.menuPlikiOtworz.Click += new System.EventHandler(this.menuPlikiOtworz_Click);
            // 
            // menuPlikiUsun
            // 
            this.menuPlikiUsun.Image = global::DMSArchiw.Properties.Resources.usun;
            this.menuPlikiUsun.Name = "menuPlikiUsun";
            this.menuPlikiUsun.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiUsun.Text = "Usuń plik";
            this.menuPlikiUsun.Click += new System.EventHandler(this.menuPlikiUsun_Click);
            // 
            // menuPlikiSep1
            // 
            this.menuPlikiSep1.Name = "menuPlikiSep1";
            this.menuPlikiSep1.Size = new System.Drawing.Size(237, 6);
            // 
            // menuPlikiGrupa
            // 
            this.menuPlikiGrupa.Name = "menuPlikiGrupa";
            this.menuPlikiGrupa.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiGrupa.Tag = "aktualny";
            this.menuPlikiGrupa.Text = "Przenieś do nieaktualnych";
            this.menuPlikiGrupa.Click += new System.EventHandler(this.menuPlikiGrupa_Click);
            // 
            // menuPlikiDrukuj
            // 
            this.menuPlikiDrukuj.Image = global::DMSArchiw.Properties.Resources.drukuj;
            this.menuPlikiDrukuj.Name = "menuPlikiDrukuj";
            this.menuPlikiDrukuj.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiDrukuj.Text = "Podgląd wydruku obrazu...";
            this.menuPlikiDrukuj.Click += new System.EventHandler(this.menuObrazDrukuj_Click);
            // 
            // menuPlikiSep2
            // 
            this.menuPlikiSep2.Name = "menuPlikiSep2";
            this.menuPlikiSep2.Size = new System.Drawing.Size(237, 6);
            // 
            // menuPlikiOdswiez
            // 
            this.menuPlikiOdswiez.Image = global::DMSArchiw.Properties.Resources.odswiez;
            this.menuPlikiOdswiez.Name = "menuPlikiOdswiez";
            this.menuPlikiOdswiez.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiOdswiez.Text = "Odśwież";
            this.menuPlikiOdswiez.Click += new System.EventHandler(this.menuPlikiOdswiez_Click);
            // 
            // menuPlikiSkaner
            // 
            this.menuPlikiSkaner.Image = global::DMSArchiw.Properties.Resources.parskan;
            this.menuPlikiSkaner.Name = "menuPlikiSkaner";
            this.menuPlikiSkaner.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiSkaner.Tag = "pokaz";
            this.menuPlikiSkaner.Text = "Pokaż panel skanera";
            this.menuPlikiSkaner.Click += new System.EventHandler(this.menuPlikiSkaner_Click);
            // 
            // menuPlikiZapamietaj
            // 
            this.menuPlikiZapamietaj.Image = global::DMSArchiw.Properties.Resources.zapisz_wyglad;
            this.menuPlikiZapamietaj.Name = "menuPlikiZapamietaj";
            this.menuPlikiZapamietaj.Size = new System.Drawing.Size(240, 22);
            this.menuPlikiZapamietaj.Text = "Zapamiętaj wygląd okna...";
            this.menuPlikiZapamietaj.Click += new System.EventHandler(this.menuPlikiZapamietaj_Click);
            // 
            // lista32
            // 
            this.lista32.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.lista32.ImageSize = new System.Drawing.Size(32, 32);
            this.lista32.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lista16
            // 
            this.lista16.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.lista16.ImageSize = new System.Drawing.Size(16, 16);
            this.lista16.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panSkaner
            // 
            this.panSkaner.ContextMenuStrip = this.menuObraz;
            this.panSkaner.Controls.Add(this.labSkanNazwa);
            this.panSkaner.Controls.Add(this.txtSkanNazwa);
            this.panSkaner.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panSkaner.Location = new System.Drawing.Point(3, 545);
            this.panSkaner.Name = "panSkaner";
            this.panSkaner.Size = new System.Drawing.Size(474, 30);
            this.panSkaner.TabIndex = 1;
            this.panSkaner.Visible = false;
            // 
            // labSkanNazwa
            // 
            this.labSkanNazwa.AutoSize = true;
            this.labSkanNazwa.Location = new System.Drawing.Point(4, 8);
            this.labSkanNazwa.Name = "labSkanNazwa";
            this.labSkanNazwa.Size = new System.Drawing.Size(71, 13);
            this.labSkanNazwa.TabIndex = 0;
            this.labSkanNazwa.Text = "Nazwa skanu:";
            // 
            // txtSkanNazwa
            // 
            this.txtSkanNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSkanNazwa.Location = new System.Drawing.Point(96, 5);
            this.txtSkanNazwa.Name = "txtSkanNazwa";
            this.txtSkanNazwa.Size = new System.Drawing.Size(372, 20);
            this.txtSkanNazwa.TabIndex = 1;
            this.txtSkanNazwa.Tag = "";
            // 
            // menuObraz
            // 
            this.menuObraz.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuObrazDrukuj,
            this.menuObrazZapamietaj});
            this.menuObraz.Name = "menuObraz";
            this.menuObraz.Size = new System.Drawing.Size(241, 48);
            // 
            // menuObrazDrukuj
            // 
            this.menuObrazDrukuj.Image = global::DMSArchiw.Properties.Resources.drukuj;
            this.menuObrazDrukuj.Name = "menuObrazDrukuj";
            this.menuObrazDrukuj.Size = new System.Drawing.Size(240, 22);
            this.menuObrazDrukuj.Text = "Podgląd wydruku obrazu...";
            this.menuObrazDrukuj.Click += new System.EventHandler(this.menuObrazDrukuj_Click);
            // 
            // menuObrazZapamietaj
            // 
            this.menuObrazZapamietaj.Image = global::DMSArchiw.Properties.Resources.zapisz_wyglad;
            this.menuObrazZapamietaj.Name = "menuObrazZapamietaj";
            this.menuObrazZapamietaj.Size = new System.Drawing.Size(240, 22);
            this.menuObrazZapamietaj.Text = "Zapamiętaj wygląd okna...";
            this.menuObrazZapamietaj.Click += new System.EventHandler(this.menuObrazZapamietaj_Click);
            // 
            // panPrzyciski
            // 
            this.panPrzyciski.Controls.Add(this.cbNieZamykaj);
            this.panPrzyciski.Controls.Add(this.butZapisz);
            this.panPrzyciski.Controls.Add(this.butZastosuj);
            this.panPrzyciski.Controls.Add(this.butAnuluj);
            this.panPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panPrzyciski.Location = new System.Drawing.Point(0, 604);
            this.panPrzyciski.Name = "panPrzyciski";
            this.panPrzyciski.Size = new System.Drawing.Size(488, 36);
            this.panPrzyciski.TabIndex = 1;
            // 
            // cbNieZamykaj
            // 
            this.cbNieZamykaj.AutoSize = true;
            this.cbNieZamykaj.Location = new System.Drawing.Point(6, 10);
            this.cbNieZamykaj.Name = "cbNieZamykaj";
            this.cbNieZamykaj.Size = new System.Drawing.Size(150, 17);
            this.cbNieZamykaj.TabIndex = 0;
            this.cbNieZamykaj.Text = "Nie zamykaj (następne)";
            this.cbNieZamykaj.UseVisualStyleBackColor = true;
            // 
            // butZapisz
            // 
            this.butZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butZapisz.Image = global::DMSArchiw.Properties.Resources.zapisz;
            this.butZapisz.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.butZapisz.Location = new System.Drawing.Point(212, 6);
            this.butZapisz.Name = "butZapisz";
            this.butZapisz.Size = new System.Drawing.Size(88, 25);
            this.butZapisz.TabIndex = 1;
            this.butZapisz.Text = "Zapisz";
            this.butZapisz.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.butZapisz.UseVisualStyleBackColor = true;
            this.butZapisz.Click += new System.EventHandler(this.butZapisz_Click);
            // 
            // butZastosuj
            // 
            this.butZastosuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butZastosuj.Enabled = false;
            this.butZastosuj.Location = new System.Drawing.Point(304, 6);
            this.butZastosuj.Name = "butZastosuj";
            this.butZastosuj.Size = new System.Drawing.Size(88, 25);
            this.butZastosuj.TabIndex = 2;
            this.butZastosuj.Text = "Zastosuj";
            this.butZastosuj.UseVisualStyleBackColor = true;
            this.butZastosuj.Click += new System.EventHandler(this.butZastosuj_Click);
            // 
            // butAnuluj
            // 
            this.butAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butAnuluj.Location = new System.Drawing.Point(396, 6);
            this.butAnuluj.Name = "butAnuluj";
            this.butAnuluj.Size = new System.Drawing.Size(88, 25);
            this.butAnuluj.TabIndex = 3;
            this.butAnuluj.Text = "Anuluj";
            this.butAnuluj.UseVisualStyleBackColor = true;
            this.butAnuluj.Click += new System.EventHandler(this.butAnuluj_Click);
            // 
            // toolDokument
            // 
            this.toolDokument.AutoSize = false;
            this.toolDokument.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolDokument.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolDokument.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butDokZamknij,
            this.butDokWydruk,
            this.butDokKontrahent});
            this.toolDokument.Location = new System.Drawing.Point(488, 0);
            this.toolDokument.Name = "toolDokument";
            this.toolDokument.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolDokument.ShowItemToolTips = false;
            this.toolDokument.Size = new System.Drawing.Size(28, 640);
            this.toolDokument.TabIndex = 2;
            this.toolDokument.Text = "toolDokument";
            // 
            // butDokZamknij
            // 
            this.butDokZamknij.Image = global::DMSArchiw.Properties.Resources.zamknij;
            this.butDokZamknij.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butDokZamknij.Name = "butDokZamknij";
            this.butDokZamknij.Size = new System.Drawing.Size(24, 73);
            this.butDokZamknij.Text = "Zamknij";
            this.butDokZamknij.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butDokZamknij.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butDokZamknij.Click += new System.EventHandler(this.butDokZamknij_Click);
            // 
            // butDokWydruk
            // 
            this.butDokWydruk.Image = global::DMSArchiw.Properties.Resources.raport;
            this.butDokWydruk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butDokWydruk.Name = "butDokWydruk";
            this.butDokWydruk.Size = new System.Drawing.Size(24, 125);
            this.butDokWydruk.Text = "Podgląd wydruku";
            this.butDokWydruk.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butDokWydruk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butDokWydruk.Click += new System.EventHandler(this.butDokWydruk_Click);
            // 
            // butDokKontrahent
            // 
            this.butDokKontrahent.Image = global::DMSArchiw.Properties.Resources.uzytkownik;
            this.butDokKontrahent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butDokKontrahent.Name = "butDokKontrahent";
            this.butDokKontrahent.Size = new System.Drawing.Size(24, 80);
            this.butDokKontrahent.Text = "Kontrahent";
            this.butDokKontrahent.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butDokKontrahent.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butDokKontrahent.Visible = false;
            this.butDokKontrahent.Click += new System.EventHandler(this.butDokKontrahent_Click);
            // 
            // karARDOK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.ControlBox = false;
            this.Controls.Add(this.splitFORMS);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "karARDOK";
            this.ShowInTaskbar = false;
            this.Text = "Kartoteka archiwów";
            this.Activated += new System.EventHandler(this.karFORMS_Activated);
            this.splitFORMS.Panel1.ResumeLayout(false);
            this.splitFORMS.Panel1.PerformLayout();
            this.splitFORMS.Panel2.ResumeLayout(false);
            this.splitFORMS.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridARDOK)).EndInit();
            this.mnuFORMS.ResumeLayout(false);
            this.toolFiltr.ResumeLayout(false);
            this.toolFiltr.PerformLayout();
            this.toolKartoteka.ResumeLayout(false);
            this.toolKartoteka.PerformLayout();
            this.tabFORMS.ResumeLayout(false);
            this.tabDokument.ResumeLayout(false);
            this.tabDok.ResumeLayout(false);
            this.tabDokPola.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridPola)).EndInit();
            this.mnuWyglad.ResumeLayout(false);
            this.tabDokObieg.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridObieg)).EndInit();
            this.mnuDostep.ResumeLayout(false);
            this.panDostep.ResumeLayout(false);
            this.panDostep.PerformLayout();
            this.panDokument.ResumeLayout(false);
            this.panDokument.PerformLayout();
            this.tabPliki.ResumeLayout(false);
            this.menuPliki.ResumeLayout(false);
            this.panSkaner.ResumeLayout(false);
            this.panSkaner.PerformLayout();
            this.menuObraz.ResumeLayout(false);
            this.panPrzyciski.ResumeLayout(false);
            this.panPrzyciski.PerformLayout();
            this.toolDokument.ResumeLayout(false);
            this.toolDokument.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindFORMS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitFORMS;
        private System.Windows.Forms.DataGridView gridARDOK;
        private System.Windows.Forms.BindingSource bindFORMS;
        private System.Windows.Forms.ContextMenuStrip mnuFORMS;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSNowy;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSEdycja;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSPodglad;
        private System.Windows.Forms.ToolStripSeparator mnuFORMSSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSStatus;
        private System.Windows.Forms.ToolStripSeparator mnuFORMSSep2;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSWydrukDok;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSWydrukKar;
        private System.Windows.Forms.ToolStripSeparator mnuFORMSSep3;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSZnajdz;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSZaznacz;
        private System.Windows.Forms.ToolStripMenuItem mnuFORMSKopiuj;
        private System.Windows.Forms.ToolStrip toolFiltr;
        private System.Windows.Forms.ToolStripLabel labFiltr;
        private System.Windows.Forms.ToolStripComboBox cmbfiltr;
        private System.Windows.Forms.ToolStripDropDownButton cmbznak;
        private System.Windows.Forms.ToolStripMenuItem zmbznakrowna;
        private System.Windows.Forms.ToolStripMenuItem cmbznakpodobna;
        private System.Windows.Forms.ToolStripTextBox txtfiltr;
        private System.Windows.Forms.ToolStripButton butfiltr;
        private System.Windows.Forms.ToolStrip toolKartoteka;
        private System.Windows.Forms.ToolStripButton butKarNowy;
        private System.Windows.Forms.ToolStripButton butKarEdycja;
        private System.Windows.Forms.ToolStripButton butKarPodglad;
        private System.Windows.Forms.ToolStripButton butKarUsun;
        private System.Windows.Forms.ToolStripButton butKarDrukuj;
        private System.Windows.Forms.ToolStripButton butKarZnajdz;
        private System.Windows.Forms.TabControl tabFORMS;
        private System.Windows.Forms.TabPage tabDokument;
        private System.Windows.Forms.TabControl tabDok;
        private System.Windows.Forms.TabPage tabDokPola;
        private System.Windows.Forms.DataGridView gridPola;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParLp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParNazwa;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParWartosc;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParLista;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParWymagane;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParTyp;
        private System.Windows.Forms.ContextMenuStrip mnuWyglad;
        private System.Windows.Forms.ToolStripMenuItem mnuWygladOdswiez;
        private System.Windows.Forms.ToolStripSeparator mnuWygladSep1;
        private System.Windows.Forms.ToolStripMenuItem mnuWygladZapisz;
        private System.Windows.Forms.ToolStripMenuItem mnuWygladSkaner;
        private System.Windows.Forms.TabPage tabDokObieg;
        private System.Windows.Forms.DataGridView gridObieg;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiLp;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiData;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiUzytkownik;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiOd;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiDo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colObiDodal;
        private System.Windows.Forms.ContextMenuStrip mnuDostep;
        private System.Windows.Forms.ToolStripMenuItem mnuDostepUsun;
        private System.Windows.Forms.Panel panDostep;
        private System.Windows.Forms.Label labDostepUser;
        private System.Windows.Forms.ComboBox cmbDostepUser;
        private System.Windows.Forms.Label labDostepOd;
        private System.Windows.Forms.DateTimePicker datDostepDataOd;
        private System.Windows.Forms.Label labDostepDo;
        private System.Windows.Forms.DateTimePicker datDostepDataDo;
        private System.Windows.Forms.Button butDostep;
        private System.Windows.Forms.Panel panDokument;
        private System.Windows.Forms.Label labRejestr;
        private System.Windows.Forms.ComboBox cmbrejestr;
        private System.Windows.Forms.Label labRejNumer;
        private System.Windows.Forms.TextBox txtrej_numer;
        private System.Windows.Forms.Label labRejData;
        private System.Windows.Forms.DateTimePicker txtrej_data;
        private System.Windows.Forms.Label labDokument;
        private System.Windows.Forms.ComboBox cmbdokument;
        private System.Windows.Forms.Label labDokNumer;
        private System.Windows.Forms.TextBox txtdok_numer;
        private System.Windows.Forms.Label labDokData;
        private System.Windows.Forms.DateTimePicker txtdok_data;
        private System.Windows.Forms.Label labDokStatus;
        private System.Windows.Forms.TextBox txtdok_status;
        private System.Windows.Forms.Button butStatus;
        private System.Windows.Forms.Label labDokAkta;
        private System.Windows.Forms.TextBox txtdok_akta;
        private System.Windows.Forms.Label labDokNazwa;
        private System.Windows.Forms.TextBox txtdok_nazwa;
        private System.Windows.Forms.Label labDokDotyczy;
        private System.Windows.Forms.TextBox txtdok_dotyczy;
        private System.Windows.Forms.Label labDokUwagi;
        private System.Windows.Forms.TextBox txtdok_uwagi;
        private System.Windows.Forms.Label labUserWpr;
        private System.Windows.Forms.TextBox txtuser_wpr;
        private System.Windows.Forms.Label labModData;
        private System.Windows.Forms.TextBox txtmod_data;
        private System.Windows.Forms.TextBox txtmod_user;
        private System.Windows.Forms.TabPage tabPliki;
        private System.Windows.Forms.ListView lstPliki;
        private System.Windows.Forms.ColumnHeader colPlikNazwa;
        private System.Windows.Forms.ColumnHeader colPlikAutor;
        private System.Windows.Forms.ColumnHeader colPlikRozmiar;
        private System.Windows.Forms.ColumnHeader colPlikData;
        private System.Windows.Forms.ColumnHeader colPlikId;
        private System.Windows.Forms.ColumnHeader colPlikPlik;
        private System.Windows.Forms.ContextMenuStrip menuPliki;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiOtworz;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiUsun;
        private System.Windows.Forms.ToolStripSeparator menuPlikiSep1;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiGrupa;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiDrukuj;
        private System.Windows.Forms.ToolStripSeparator menuPlikiSep2;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiOdswiez;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiSkaner;
        private System.Windows.Forms.ToolStripMenuItem menuPlikiZapamietaj;
        private System.Windows.Forms.ImageList lista16;
        private System.Windows.Forms.ImageList lista32;
        private System.Windows.Forms.Panel panSkaner;
        private System.Windows.Forms.Label labSkanNazwa;
        private System.Windows.Forms.TextBox txtSkanNazwa;
        private System.Windows.Forms.ContextMenuStrip menuObraz;
        private System.Windows.Forms.ToolStripMenuItem menuObrazDrukuj;
        private System.Windows.Forms.ToolStripMenuItem menuObrazZapamietaj;
        private System.Windows.Forms.Panel panPrzyciski;
        private System.Windows.Forms.CheckBox cbNieZamykaj;
        private System.Windows.Forms.Button butZapisz;
        private System.Windows.Forms.Button butZastosuj;
        private System.Windows.Forms.Button butAnuluj;
        private System.Windows.Forms.ToolStrip toolDokument;
        private System.Windows.Forms.ToolStripButton butDokZamknij;
        private System.Windows.Forms.ToolStripButton butDokWydruk;
        private System.Windows.Forms.ToolStripButton butDokKontrahent;
    }
}
