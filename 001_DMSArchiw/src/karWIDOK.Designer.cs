namespace DMSArchiw
{
    partial class karWIDOK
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(karWIDOK));
            this.toolFiltr = new System.Windows.Forms.ToolStrip();
            this.labFiltr = new System.Windows.Forms.ToolStripLabel();
            this.cmbfiltr = new System.Windows.Forms.ToolStripComboBox();
            this.cmbznak = new System.Windows.Forms.ToolStripDropDownButton();
            this.zmbznakrowna = new System.Windows.Forms.ToolStripMenuItem();
            this.cmbznakpodobna = new System.Windows.Forms.ToolStripMenuItem();
            this.txtfiltr = new System.Windows.Forms.ToolStripTextBox();
            this.butzastosuj = new System.Windows.Forms.ToolStripButton();
            this.toolKartoteka = new System.Windows.Forms.ToolStrip();
            this.butDokZamknij = new System.Windows.Forms.ToolStripButton();
            this.butKarDrukuj = new System.Windows.Forms.ToolStripButton();
            this.gridWIDOK = new System.Windows.Forms.DataGridView();
            this.mnuWIDOK = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuWIDOKOtworz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKZapisz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKWyslij = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWIDOKPokazDok = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWIDOKWydrukKar = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWIDOKZnajdz = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWIDOKOdswiez = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWIDOKSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuWIDOKWyglad = new System.Windows.Forms.ToolStripMenuItem();
            this.toolFiltr.SuspendLayout();
            this.toolKartoteka.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWIDOK)).BeginInit();
            this.mnuWIDOK.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolFiltr
            // 
            this.toolFiltr.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolFiltr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labFiltr,
            this.cmbfiltr,
            this.cmbznak,
            this.txtfiltr,
            this.butzastosuj});
            this.toolFiltr.Location = new System.Drawing.Point(0, 0);
            this.toolFiltr.Name = "toolFiltr";
            this.toolFiltr.Padding = new System.Windows.Forms.Padding(0, 2, 1, 3);
            this.toolFiltr.ShowItemToolTips = false;
            this.toolFiltr.Size = new System.Drawing.Size(764, 29);
            this.toolFiltr.TabIndex = 3;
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
            this.cmbznak.Image = ((System.Drawing.Image)(resources.GetObject("cmbznak.Image")));
            this.cmbznak.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmbznak.Name = "cmbznak";
            this.cmbznak.ShowDropDownArrow = false;
            this.cmbznak.Size = new System.Drawing.Size(21, 21);
            this.cmbznak.Text = "~";
            this.cmbznak.ToolTipText = "Rodzaj porównania";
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
            this.txtfiltr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtfiltr_KeyDown);
            // 
            // butzastosuj
            // 
            this.butzastosuj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.butzastosuj.Image = ((System.Drawing.Image)(resources.GetObject("butzastosuj.Image")));
            this.butzastosuj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butzastosuj.Name = "butzastosuj";
            this.butzastosuj.Size = new System.Drawing.Size(60, 21);
            this.butzastosuj.Text = "Zastosuj";
            this.butzastosuj.Click += new System.EventHandler(this.butzastosuj_Click);
            // 
            // toolKartoteka
            // 
            this.toolKartoteka.AutoSize = false;
            this.toolKartoteka.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolKartoteka.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolKartoteka.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.butDokZamknij,
            this.butKarDrukuj});
            this.toolKartoteka.Location = new System.Drawing.Point(764, 0);
            this.toolKartoteka.Name = "toolKartoteka";
            this.toolKartoteka.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.toolKartoteka.ShowItemToolTips = false;
            this.toolKartoteka.Size = new System.Drawing.Size(28, 511);
            this.toolKartoteka.TabIndex = 4;
            this.toolKartoteka.Text = "toolPrzyciski";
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
            // butKarDrukuj
            // 
            this.butKarDrukuj.Image = global::DMSArchiw.Properties.Resources.raport;
            this.butKarDrukuj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.butKarDrukuj.Name = "butKarDrukuj";
            this.butKarDrukuj.Size = new System.Drawing.Size(24, 125);
            this.butKarDrukuj.Text = "Podgląd wydruku";
            this.butKarDrukuj.TextDirection = System.Windows.Forms.ToolStripTextDirection.Vertical90;
            this.butKarDrukuj.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.butKarDrukuj.ToolTipText = "Podgląd &wydruku dokumentu";
            this.butKarDrukuj.Click += new System.EventHandler(this.butKarDrukuj_Click);
            // 
            // gridWIDOK
            // 
            this.gridWIDOK.AllowUserToAddRows = false;
            this.gridWIDOK.AllowUserToDeleteRows = false;
            this.gridWIDOK.AllowUserToOrderColumns = true;
            this.gridWIDOK.BackgroundColor = System.Drawing.SystemColors.Window;
            this.gridWIDOK.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridWIDOK.ContextMenuStrip = this.mnuWIDOK;
            this.gridWIDOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridWIDOK.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.gridWIDOK.Location = new System.Drawing.Point(0, 29);
            this.gridWIDOK.Name = "gridWIDOK";
            this.gridWIDOK.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridWIDOK.Size = new System.Drawing.Size(764, 482);
            this.gridWIDOK.TabIndex = 5;
            this.gridWIDOK.VirtualMode = true;
            this.gridWIDOK.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridWIDOK_CellDoubleClick);
            this.gridWIDOK.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gridWIDOK_ColumnHeaderMouseClick);
            // 
            // mnuWIDOK
            // 
            this.mnuWIDOK.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWIDOKOtworz,
            this.mnuWIDOKZapisz,
            this.mnuWIDOKWyslij,
            this.mnuWIDOKSep1,
            this.mnuWIDOKPokazDok,
            this.mnuWIDOKSep2,
            this.mnuWIDOKWydrukKar,
            this.mnuWIDOKSep3,
            this.mnuWIDOKZnajdz,
            this.mnuWIDOKSep4,
            this.mnuWIDOKOdswiez,
            this.mnuWIDOKSep5,
            this.mnuWIDOKWyglad});
            this.mnuWIDOK.Name = "cMenuKADOK";
            this.mnuWIDOK.Size = new System.Drawing.Size(261, 210);
            this.mnuWIDOK.Opening += new System.ComponentModel.CancelEventHandler(this.mnuWIDOK_Opening);
            // 
            // mnuWIDOKOtworz
            // 
            this.mnuWIDOKOtworz.Image = global::DMSArchiw.Properties.Resources.otworz;
            this.mnuWIDOKOtworz.Name = "mnuWIDOKOtworz";
            this.mnuWIDOKOtworz.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKOtworz.Text = "Otwórz plik";
            this.mnuWIDOKOtworz.Click += new System.EventHandler(this.mnuWIDOKOtworz_Click);
            // 
            // mnuWIDOKZapisz
            // 
            this.mnuWIDOKZapisz.Image = global::DMSArchiw.Properties.Resources.zapisz;
            this.mnuWIDOKZapisz.Name = "mnuWIDOKZapisz";
            this.mnuWIDOKZapisz.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKZapisz.Text = "Zapisz plik jako...";
            this.mnuWIDOKZapisz.Click += new System.EventHandler(this.mnuWIDOKZapisz_Click);
            // 
            // mnuWIDOKWyslij
            // 
            this.mnuWIDOKWyslij.Image = global::DMSArchiw.Properties.Resources.wyslij;
            this.mnuWIDOKWyslij.Name = "mnuWIDOKWyslij";
            this.mnuWIDOKWyslij.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKWyslij.Text = "Wyślij pocztą jako załącznik...";
            this.mnuWIDOKWyslij.Click += new System.EventHandler(this.mnuWIDOKWyslij_Click);
            // 
            // mnuWIDOKSep1
            // 
            this.mnuWIDOKSep1.Name = "mnuWIDOKSep1";
            this.mnuWIDOKSep1.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuWIDOKPokazDok
            // 
            this.mnuWIDOKPokazDok.Image = global::DMSArchiw.Properties.Resources.dalej;
            this.mnuWIDOKPokazDok.Name = "mnuWIDOKPokazDok";
            this.mnuWIDOKPokazDok.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKPokazDok.Text = "Pokaż dokument";
            this.mnuWIDOKPokazDok.Click += new System.EventHandler(this.mnuWIDOKPokazDok_Click);
            // 
            // mnuWIDOKSep2
            // 
            this.mnuWIDOKSep2.Name = "mnuWIDOKSep2";
            this.mnuWIDOKSep2.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuWIDOKWydrukKar
            // 
            this.mnuWIDOKWydrukKar.Image = global::DMSArchiw.Properties.Resources.raport;
            this.mnuWIDOKWydrukKar.Name = "mnuWIDOKWydrukKar";
            this.mnuWIDOKWydrukKar.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKWydrukKar.Text = "Podgląd wydruku...";
            this.mnuWIDOKWydrukKar.Click += new System.EventHandler(this.mnuWIDOKWydrukKar_Click);
            // 
            // mnuWIDOKSep3
            // 
            this.mnuWIDOKSep3.Name = "mnuWIDOKSep3";
            this.mnuWIDOKSep3.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuWIDOKZnajdz
            // 
            this.mnuWIDOKZnajdz.Image = global::DMSArchiw.Properties.Resources.szukaj;
            this.mnuWIDOKZnajdz.Name = "mnuWIDOKZnajdz";
            this.mnuWIDOKZnajdz.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKZnajdz.Text = "Znajdź w tablicy...";
            this.mnuWIDOKZnajdz.Click += new System.EventHandler(this.mnuWIDOKZnajdz_Click);
            // 
            // mnuWIDOKSep4
            // 
            this.mnuWIDOKSep4.Name = "mnuWIDOKSep4";
            this.mnuWIDOKSep4.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuWIDOKOdswiez
            // 
            this.mnuWIDOKOdswiez.Image = global::DMSArchiw.Properties.Resources.odswiez;
            this.mnuWIDOKOdswiez.Name = "mnuWIDOKOdswiez";
            this.mnuWIDOKOdswiez.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.mnuWIDOKOdswiez.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKOdswiez.Text = "Odśwież";
            this.mnuWIDOKOdswiez.Click += new System.EventHandler(this.mnuWIDOKOdswiez_Click);
            // 
            // mnuWIDOKSep5
            // 
            this.mnuWIDOKSep5.Name = "mnuWIDOKSep5";
            this.mnuWIDOKSep5.Size = new System.Drawing.Size(257, 6);
            // 
            // mnuWIDOKWyglad
            // 
            this.mnuWIDOKWyglad.Image = global::DMSArchiw.Properties.Resources.zapisz_wyglad;
            this.mnuWIDOKWyglad.Name = "mnuWIDOKWyglad";
            this.mnuWIDOKWyglad.Size = new System.Drawing.Size(260, 22);
            this.mnuWIDOKWyglad.Text = "Zapamiętaj wygląd tabeli...";
            this.mnuWIDOKWyglad.Click += new System.EventHandler(this.mnuWIDOKWyglad_Click);
            // 
            // karWIDOK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 511);
            this.ControlBox = false;
            this.Controls.Add(this.gridWIDOK);
            this.Controls.Add(this.toolFiltr);
            this.Controls.Add(this.toolKartoteka);
            this.Name = "karWIDOK";
            this.ShowInTaskbar = false;
            this.Text = "Widok";
            this.Load += new System.EventHandler(this.karWIDOK_Load);
            this.Activated += new System.EventHandler(this.karWIDOK_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.karWIDOK_FormClosing);
            this.toolFiltr.ResumeLayout(false);
            this.toolFiltr.PerformLayout();
            this.toolKartoteka.ResumeLayout(false);
            this.toolKartoteka.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridWIDOK)).EndInit();
            this.mnuWIDOK.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
