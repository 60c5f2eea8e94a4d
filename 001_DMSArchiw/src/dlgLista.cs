/*
 * Dialog for managing saved database connection definitions, which are read from and written to
 * storage through FunReg and keyed by the text of each list item. On load it fills the
 * database-type combo and the connection list, then selects the starting connection or the first
 * one. Selecting an item reads its stored definition into the fields and locks the parts that
 * identify the database. Any edit enables Apply, and Apply or OK writes the fields back through
 * FunReg.BaseKeySaveLogin. The shared flag blok_odswiez makes the selection handler skip its
 * refresh while items are being loaded or added.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DMSArchiw
{
	public class dlgLista : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button butNowe;
		private System.Windows.Forms.Button butUsun;
		private System.Windows.Forms.Label labBazaLogin;
		private System.Windows.Forms.Button butPrzegladaj;
		private System.Windows.Forms.TextBox txtBazaLokalizacja;
		private System.Windows.Forms.Label labZrodlo;
		private System.Windows.Forms.ComboBox cmbRodzaj;
		private System.Windows.Forms.Label labRodzaj;
		private System.Windows.Forms.TextBox txtBazaHaslo;
		private System.Windows.Forms.Label labHaslo;
		private System.Windows.Forms.TextBox txtBazaLogin;
		private System.Windows.Forms.Button butBazaTest;
		private System.Windows.Forms.TextBox txtBazaNazwa;
		private System.Windows.Forms.Label labBazaNazwa;
		private System.Windows.Forms.Button butBazaUtworz;
		private System.Windows.Forms.ListView lstPolaczenia;
		private System.Windows.Forms.ContextMenuStrip contextMenuPolaczenia;
		private System.Windows.Forms.ToolStripMenuItem contextMenuPolaczeniaZmienNazwe;
		private System.Windows.Forms.CheckBox cbNowa;
		private System.Windows.Forms.Button butZastosuj;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Button butAnuluj;
		private System.Windows.Forms.GroupBox grpBaza;
		private System.Windows.Forms.Button butKompaktuj;
		private System.Windows.Forms.TextBox txtBazaRozmiar;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Name of the connection to preselect on load; it is compared with each enumerated key.
		/// </summary>
		private string start_baza;
		private int start_karta;
		/// <summary>
		/// When true, Load disables the list, New, Delete, Test and the password box, so only the
		/// already selected definition can be edited.
		/// </summary>
		private bool blok_inna = false;

		/// <summary>
		/// Disposes the designer container, which owns the context menu, before the base form
		/// cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires every event handler. MultiSelect is off, so SelectedItems[0]
		/// is always the single selection. LabelEdit is on so items can be renamed in place. Delete
		/// starts disabled until a selection exists.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.cbNowa = new System.Windows.Forms.CheckBox();
			this.butBazaUtworz = new System.Windows.Forms.Button();
			this.txtBazaNazwa = new System.Windows.Forms.TextBox();
			this.labBazaNazwa = new System.Windows.Forms.Label();
			this.butBazaTest = new System.Windows.Forms.Button();
			this.txtBazaHaslo = new System.Windows.Forms.TextBox();
			this.labHaslo = new System.Windows.Forms.Label();
			this.txtBazaLogin = new System.Windows.Forms.TextBox();
			this.labBazaLogin = new System.Windows.Forms.Label();
			this.butPrzegladaj = new System.Windows.Forms.Button();
			this.txtBazaLokalizacja = new System.Windows.Forms.TextBox();
			this.labZrodlo = new System.Windows.Forms.Label();
			this.cmbRodzaj = new System.Windows.Forms.ComboBox();
			this.labRodzaj = new System.Windows.Forms.Label();
			this.butNowe = new System.Windows.Forms.Button();
			this.butUsun = new System.Windows.Forms.Button();
			this.lstPolaczenia = new System.Windows.Forms.ListView();
			this.contextMenuPolaczenia = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.contextMenuPolaczeniaZmienNazwe = new System.Windows.Forms.ToolStripMenuItem();
			this.butZastosuj = new System.Windows.Forms.Button();
			this.butOK = new System.Windows.Forms.Button();
			this.butAnuluj = new System.Windows.Forms.Button();
			this.grpBaza = new System.Windows.Forms.GroupBox();
			this.butKompaktuj = new System.Windows.Forms.Button();
			this.txtBazaRozmiar = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.contextMenuPolaczenia.SuspendLayout();
			this.grpBaza.SuspendLayout();
			this.SuspendLayout();
			// label1
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(155, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Połaczenia z bazami i folderami";
			// cbNowa
			this.cbNowa.AutoSize = true;
			this.cbNowa.Location = new System.Drawing.Point(232, 37);
			this.cbNowa.Name = "cbNowa";
			this.cbNowa.Size = new System.Drawing.Size(80, 17);
			this.cbNowa.TabIndex = 16;
			this.cbNowa.Text = "Nowa baza";
			this.cbNowa.UseVisualStyleBackColor = true;
			this.cbNowa.CheckedChanged += new System.EventHandler(this.cbNowa_CheckedChanged);
			// butBazaUtworz
			this.butBazaUtworz.Location = new System.Drawing.Point(204, 122);
			this.butBazaUtworz.Name = "butBazaUtworz";
			this.butBazaUtworz.Size = new System.Drawing.Size(108, 23);
			this.butBazaUtworz.TabIndex = 14;
			this.butBazaUtworz.Text = "Utwórz nową bazę";
			this.butBazaUtworz.UseVisualStyleBackColor = true;
			this.butBazaUtworz.Click += new System.EventHandler(this.butBazaUtworz_Click);
			// txtBazaNazwa
			this.txtBazaNazwa.Location = new System.Drawing.Point(13, 124);
			this.txtBazaNazwa.MaxLength = 120;
			this.txtBazaNazwa.Name = "txtBazaNazwa";
			this.txtBazaNazwa.Size = new System.Drawing.Size(185, 20);
			this.txtBazaNazwa.TabIndex = 13;
			this.txtBazaNazwa.TextChanged += new System.EventHandler(this.txtBazaNazwa_TextChanged);
			// labBazaNazwa
			this.labBazaNazwa.AutoSize = true;
			this.labBazaNazwa.Location = new System.Drawing.Point(10, 108);
			this.labBazaNazwa.Name = "labBazaNazwa";
			this.labBazaNazwa.Size = new System.Drawing.Size(103, 13);
			this.labBazaNazwa.TabIndex = 12;
			this.labBazaNazwa.Text = "Nazwa bazy danych";
			// butBazaTest
			this.butBazaTest.Location = new System.Drawing.Point(190, 205);
			this.butBazaTest.Name = "butBazaTest";
			this.butBazaTest.Size = new System.Drawing.Size(105, 23);
			this.butBazaTest.TabIndex = 11;
			this.butBazaTest.Text = "Testuj połączenie";
			this.butBazaTest.UseVisualStyleBackColor = true;
			this.butBazaTest.Click += new System.EventHandler(this.butBazaTest_Click);
			// txtBazaHaslo
			this.txtBazaHaslo.Location = new System.Drawing.Point(13, 207);
			this.txtBazaHaslo.MaxLength = 30;
			this.txtBazaHaslo.Name = "txtBazaHaslo";
			this.txtBazaHaslo.PasswordChar = '*';
			this.txtBazaHaslo.Size = new System.Drawing.Size(168, 20);
			this.txtBazaHaslo.TabIndex = 10;
			this.txtBazaHaslo.TextChanged += new System.EventHandler(this.txtBazaHaslo_TextChanged);
			// labHaslo
			this.labHaslo.AutoSize = true;
			this.labHaslo.Location = new System.Drawing.Point(10, 193);
			this.labHaslo.Name = "labHaslo";
			this.labHaslo.Size = new System.Drawing.Size(36, 13);
			this.labHaslo.TabIndex = 9;
			this.labHaslo.Text = "Hasło";
			// txtBazaLogin
			this.txtBazaLogin.Location = new System.Drawing.Point(13, 168);
			this.txtBazaLogin.MaxLength = 30;
			this.txtBazaLogin.Name = "txtBazaLogin";
			this.txtBazaLogin.Size = new System.Drawing.Size(168, 20);
			this.txtBazaLogin.TabIndex = 8;
			this.txtBazaLogin.TextChanged += new System.EventHandler(this.txtBazaLogin_TextChanged);
			// labBazaLogin
			this.labBazaLogin.AutoSize = true;
			this.labBazaLogin.Location = new System.Drawing.Point(10, 152);
			this.labBazaLogin.Name = "labBazaLogin";
			this.labBazaLogin.Size = new System.Drawing.Size(33, 13);
			this.labBazaLogin.TabIndex = 7;
			this.labBazaLogin.Text = "Login";
			// butPrzegladaj
			this.butPrzegladaj.Location = new System.Drawing.Point(318, 78);
			this.butPrzegladaj.Name = "butPrzegladaj";
			this.butPrzegladaj.Size = new System.Drawing.Size(74, 23);
			this.butPrzegladaj.TabIndex = 6;
			this.butPrzegladaj.Text = "Przeglądaj...";
			this.butPrzegladaj.UseVisualStyleBackColor = true;
			this.butPrzegladaj.Click += new System.EventHandler(this.butPrzegladaj_Click);
			// txtBazaLokalizacja
			this.txtBazaLokalizacja.Location = new System.Drawing.Point(13, 80);
			this.txtBazaLokalizacja.Name = "txtBazaLokalizacja";
			this.txtBazaLokalizacja.Size = new System.Drawing.Size(299, 20);
			this.txtBazaLokalizacja.TabIndex = 5;
			this.txtBazaLokalizacja.TextChanged += new System.EventHandler(this.txtBazaLokalizacja_TextChanged);
			// labZrodlo
			this.labZrodlo.AutoSize = true;
			this.labZrodlo.Location = new System.Drawing.Point(10, 64);
			this.labZrodlo.Name = "labZrodlo";
			this.labZrodlo.Size = new System.Drawing.Size(60, 13);
			this.labZrodlo.TabIndex = 4;
			this.labZrodlo.Text = "Lokalizacja";
			// cmbRodzaj
			this.cmbRodzaj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbRodzaj.FormattingEnabled = true;
			this.cmbRodzaj.Location = new System.Drawing.Point(13, 35);
			this.cmbRodzaj.Name = "cmbRodzaj";
			this.cmbRodzaj.Size = new System.Drawing.Size(202, 21);
			this.cmbRodzaj.TabIndex = 3;
			this.cmbRodzaj.SelectedIndexChanged += new System.EventHandler(this.cmbRodzaj_SelectedIndexChanged);
			// labRodzaj
			this.labRodzaj.AutoSize = true;
			this.labRodzaj.Location = new System.Drawing.Point(10, 19);
			this.labRodzaj.Name = "labRodzaj";
			this.labRodzaj.Size = new System.Drawing.Size(65, 13);
			this.labRodzaj.TabIndex = 2;
			this.labRodzaj.Text = "Rodzaj bazy";
			// butNowe
			this.butNowe.Location = new System.Drawing.Point(12, 314);
			this.butNowe.Name = "butNowe";
			this.butNowe.Size = new System.Drawing.Size(115, 23);
			this.butNowe.TabIndex = 3;
			this.butNowe.Text = "Nowe połączenie";
			this.butNowe.UseVisualStyleBackColor = true;
			this.butNowe.Click += new System.EventHandler(this.butNowe_Click);
			// butUsun
			this.butUsun.Enabled = false;
			this.butUsun.Location = new System.Drawing.Point(133, 314);
			this.butUsun.Name = "butUsun";
			this.butUsun.Size = new System.Drawing.Size(57, 23);
			this.butUsun.TabIndex = 4;
			this.butUsun.Text = "Usuń";
			this.butUsun.UseVisualStyleBackColor = true;
			this.butUsun.Click += new System.EventHandler(this.butUsun_Click);
			// lstPolaczenia
			this.lstPolaczenia.HideSelection = false;
			this.lstPolaczenia.LabelEdit = true;
			this.lstPolaczenia.Location = new System.Drawing.Point(12, 26);
			this.lstPolaczenia.MultiSelect = false;
			this.lstPolaczenia.Name = "lstPolaczenia";
			this.lstPolaczenia.ShowItemToolTips = true;
			this.lstPolaczenia.Size = new System.Drawing.Size(192, 271);
			this.lstPolaczenia.TabIndex = 5;
			this.lstPolaczenia.UseCompatibleStateImageBehavior = false;
			this.lstPolaczenia.View = System.Windows.Forms.View.List;
			this.lstPolaczenia.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lstPolaczenia_MouseClick);
			this.lstPolaczenia.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lstPolaczenia_AfterLabelEdit);
			this.lstPolaczenia.SelectedIndexChanged += new System.EventHandler(this.lstPolaczenia_SelectedIndexChanged);
			// contextMenuPolaczenia
			this.contextMenuPolaczenia.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuPolaczeniaZmienNazwe});
			this.contextMenuPolaczenia.Name = "contextMenuStrip1";
			this.contextMenuPolaczenia.ShowImageMargin = false;
			this.contextMenuPolaczenia.Size = new System.Drawing.Size(141, 26);
			// contextMenuPolaczeniaZmienNazwe
			this.contextMenuPolaczeniaZmienNazwe.Name = "contextMenuPolaczeniaZmienNazwe";
			this.contextMenuPolaczeniaZmienNazwe.Size = new System.Drawing.Size(140, 22);
			this.contextMenuPolaczeniaZmienNazwe.Text = "Zmień nazwę";
			this.contextMenuPolaczeniaZmienNazwe.Click += new System.EventHandler(this.contextMenuPolaczeniaZmienNazwe_Click);
			// butZastosuj
			this.butZastosuj.Location = new System.Drawing.Point(376, 314);
			this.butZastosuj.Name = "butZastosuj";
			this.butZastosuj.Size = new System.Drawing.Size(75, 23);
			this.butZastosuj.TabIndex = 7;
			this.butZastosuj.Text = "Zastosuj";
			this.butZastosuj.UseVisualStyleBackColor = true;
			this.butZastosuj.Click += new System.EventHandler(this.butZastosuj_Click);
			// butOK
			this.butOK.Location = new System.Drawing.Point(457, 314);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(75, 23);
			this.butOK.TabIndex = 8;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// butAnuluj
			this.butAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.butAnuluj.Location = new System.Drawing.Point(541, 314);
			this.butAnuluj.Name = "butAnuluj";
			this.butAnuluj.Size = new System.Drawing.Size(75, 23);
			this.butAnuluj.TabIndex = 9;
			this.butAnuluj.Text = "Anuluj";
			this.butAnuluj.UseVisualStyleBackColor = true;
			this.butAnuluj.Click += new System.EventHandler(this.butAnuluj_Click);
			// grpBaza
			this.grpBaza.Controls.Add(this.butKompaktuj);
			this.grpBaza.Controls.Add(this.txtBazaRozmiar);
			this.grpBaza.Controls.Add(this.label2);
			this.grpBaza.Controls.Add(this.cmbRodzaj);
			this.grpBaza.Controls.Add(this.cbNowa);
			this.grpBaza.Controls.Add(this.labHaslo);
			this.grpBaza.Controls.Add(this.txtBazaLogin);
			this.grpBaza.Controls.Add(this.labRodzaj);
			this.grpBaza.Controls.Add(this.txtBazaHaslo);
			this.grpBaza.Controls.Add(this.labBazaLogin);
			this.grpBaza.Controls.Add(this.butBazaUtworz);
			this.grpBaza.Controls.Add(this.butBazaTest);
			this.grpBaza.Controls.Add(this.butPrzegladaj);
			this.grpBaza.Controls.Add(this.labBazaNazwa);
			this.grpBaza.Controls.Add(this.labZrodlo);
			this.grpBaza.Controls.Add(this.txtBazaLokalizacja);
			this.grpBaza.Controls.Add(this.txtBazaNazwa);
			this.grpBaza.Location = new System.Drawing.Point(210, 10);
			this.grpBaza.Name = "grpBaza";
			this.grpBaza.Size = new System.Drawing.Size(403, 287);
			this.grpBaza.TabIndex = 70;
			this.grpBaza.TabStop = false;
			this.grpBaza.Text = "Baza danych";
			// butKompaktuj
			this.butKompaktuj.Location = new System.Drawing.Point(107, 252);
			this.butKompaktuj.Name = "butKompaktuj";
			this.butKompaktuj.Size = new System.Drawing.Size(74, 23);
			this.butKompaktuj.TabIndex = 19;
			this.butKompaktuj.Text = "Kompaktuj...";
			this.butKompaktuj.UseVisualStyleBackColor = true;
			this.butKompaktuj.Click += new System.EventHandler(this.butKompaktuj_Click);
			// txtBazaRozmiar
			this.txtBazaRozmiar.Location = new System.Drawing.Point(13, 254);
			this.txtBazaRozmiar.Name = "txtBazaRozmiar";
			this.txtBazaRozmiar.ReadOnly = true;
			this.txtBazaRozmiar.Size = new System.Drawing.Size(88, 20);
			this.txtBazaRozmiar.TabIndex = 18;
			this.txtBazaRozmiar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// label2
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 238);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 13);
			this.label2.TabIndex = 17;
			this.label2.Text = "Rozmiar bazy";
			// dlgLista
			this.AcceptButton = this.butOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.butAnuluj;
			this.ClientSize = new System.Drawing.Size(628, 349);
			this.Controls.Add(this.grpBaza);
			this.Controls.Add(this.lstPolaczenia);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butNowe);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.butUsun);
			this.Controls.Add(this.butAnuluj);
			this.Controls.Add(this.butZastosuj);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(390, 100);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgLista";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Zarządzanie połączeniami";
			this.Load += new System.EventHandler(this.dlgBazaLista_Load);
			this.Shown += new System.EventHandler(this.dlgBazaLista_Shown);
			this.contextMenuPolaczenia.ResumeLayout(false);
			this.grpBaza.ResumeLayout(false);
			this.grpBaza.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// Starts true so the selection changes made while Load builds the list do not trigger a
		/// refresh before the list is complete.
		/// </summary>
		private bool blok_odswiez = true;

		public dlgLista(string par_baza, int par_karta, bool par_blok_inna)
		{
			this.start_baza = par_baza;
			this.start_karta = par_karta;
			this.blok_inna = par_blok_inna;
			InitializeComponent();
		}

		private void dlgBazaLista_Load(object sender, System.EventArgs e)
		{
			// Index 0 is always the "sdf" entry; the selection handler relies on this and uses
			// index 1 for any other stored type.
			cmbRodzaj.Items.Add(new CmbItmStr("sdf", "Microsoft SQL Server Compact 3.5"));
			if (ParProg.ProgramWersja != "Standard")
			{
				cmbRodzaj.Items.Add(new CmbItmStr("express2008", "Microsoft SQL Server"));
			}
			cmbRodzaj.SelectedIndex = 0;
			// Empty placeholder that BaseKeyEnum replaces through the ref parameter.
			string[] klucze = new string[]
			{ };
			if (FunReg.BaseKeyEnum(ref klucze))
			{
				foreach (string klucz in klucze)
				{
					ListViewItem item = new ListViewItem();
					item.Text = klucz;
					// Items added as selected raise no refresh, because blok_odswiez is still true
					// here.
					if (start_baza == klucz)
					{
						item.Selected = true;
					}
					lstPolaczenia.Items.Add(item);
				}
			}
			if (lstPolaczenia.Items.Count > 0)
			{
				// The match is deselected while still blocked, then reselected with the block
				// cleared, so the selection handler runs once and fills the fields.
				if (lstPolaczenia.SelectedItems.Count > 0)
				{
					ListViewItem lvi2 = lstPolaczenia.SelectedItems[0];
					lstPolaczenia.SelectedItems.Clear();
					blok_odswiez = false;
					lvi2.Selected = true;
				}
				// Falls back to the first item when no key equals start_baza.
				if (lstPolaczenia.SelectedItems.Count == 0)
				{
					blok_odswiez = false;
					lstPolaczenia.Items[0].Selected = true;
				}
			}
			else
			{
				// With no connections there is nothing to edit until New adds one and re-enables
				// the group.
				grpBaza.Enabled = false;
			}
			blok_odswiez = false;
			// Filling the fields raised TextChanged, which enabled Apply; it is reset so the
			// dialog opens with no unsaved edits.
			butZastosuj.Enabled = false;
			if (blok_inna == true)
			{
				lstPolaczenia.Enabled = false;
				butNowe.Enabled = false;
				butUsun.Enabled = false;
				butBazaTest.Enabled = false;
				txtBazaHaslo.Enabled = false;
			}
		}
		/// <summary>
		/// Loads the selected connection into the fields. Programmatic changes below fire the
		/// TextChanged handlers, which is why Apply is disabled again at the end.
		/// </summary>
		private void lstPolaczenia_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (blok_odswiez == true)
				return;
			if (lstPolaczenia.SelectedItems.Count > 0)
			{
				butUsun.Enabled = true;
				string baza_rodzaj = "";
				string baza_lokalizacja = "";
				string baza_nazwa = "";
				string baza_login = "";
				string baza_haslo = "";
				// True means a stored definition exists: the fields are filled and the type,
				// location and name are locked. False means a new, unsaved entry: the fields are
				// cleared and unlocked, and the New database box can be ticked.
				if (FunReg.BaseKeyReadLogin(lstPolaczenia.SelectedItems[0].Text, ref baza_rodzaj, ref baza_lokalizacja, ref baza_nazwa, ref baza_login, ref baza_haslo) == true)
				{
					if (baza_rodzaj == "sdf")
					{
						// Setting the combo index fires cmbRodzaj_SelectedIndexChanged, which
						// clears location and name, so those fields are assigned only after this
						// choice.
						cmbRodzaj.SelectedIndex = 0;
						if (baza_lokalizacja.Length > 0)
						{
							// The size is computed only for file-based databases that have a
							// location.
							txtBazaRozmiar.Text = FunBaza.BazaRozmiar(lstPolaczenia.SelectedItems[0].Text);
						}
					}
					else
					{
						cmbRodzaj.SelectedIndex = 1;
					}
					cbNowa.Checked = false;
					cbNowa.Enabled = false;
					txtBazaNazwa.Text = baza_nazwa;
					txtBazaLokalizacja.Text = baza_lokalizacja;
					txtBazaLogin.Text = baza_login;
					txtBazaHaslo.Text = baza_haslo;
					butBazaUtworz.Enabled = false;
					cmbRodzaj.Enabled = false;
					txtBazaLokalizacja.ReadOnly = true;
					txtBazaNazwa.ReadOnly = true;
					butPrzegladaj.Enabled = true;
					butBazaUtworz.Enabled = false;
					butPrzegladaj.Enabled = false;
					string sciezka_rodzaj = "";
					string sciezka_lokalizacja = "";
					FunReg.BaseKeyReadZrodlo(lstPolaczenia.SelectedItems[0].Text, ref sciezka_rodzaj, ref sciezka_lokalizacja, ref baza_login, ref baza_haslo);
				}
				else
				{
					cbNowa.Checked = false;
					cbNowa.Enabled = true;
					txtBazaNazwa.Text = "";
					txtBazaLokalizacja.Text = "";
					txtBazaLogin.Text = "";
					txtBazaHaslo.Text = "";
					butBazaUtworz.Enabled = true;
					cmbRodzaj.Enabled = true;
					cmbRodzaj.SelectedIndex = 0;
					txtBazaLokalizacja.ReadOnly = false;
					txtBazaNazwa.ReadOnly = false;
					butPrzegladaj.Enabled = true;
					butBazaUtworz.Enabled = false;
					txtBazaRozmiar.Text = "";
				}
			}
			else
			{
				butUsun.Enabled = false;
			}
			// Must come last, after every field assignment above has re-enabled Apply through its
			// TextChanged handler.
			butZastosuj.Enabled = false;
		}
		/// <summary>
		/// Adds an entry with a unique default name and opens it for renaming.
		/// </summary>
		private void butNowe_Click(object sender, System.EventArgs e)
		{
			blok_odswiez = true;
			grpBaza.Enabled = true;
			ListViewItem lvi = new ListViewItem();
			// Tries "Połączenie N" with N = count + 1, then count + 2, count + 3, and so on until
			// no item has that text. For example, with 3 items where one is already "Połączenie
			// 4", the first free name found is "Połączenie 5".
			lvi.Text = "Połączenie " + (lstPolaczenia.Items.Count + 1).ToString();
			ListViewItem lvitmp = null;
			if (lstPolaczenia.Items.Count > 0)
			{
				lvitmp = lstPolaczenia.FindItemWithText(lvi.Text, false, 0);
			}
			int jj = 1;
			while (lvitmp != null)
			{
				lvi.Text = "Połączenie " + (lstPolaczenia.Items.Count + 1 + jj++).ToString();
				lvitmp = lstPolaczenia.FindItemWithText(lvi.Text, false, 0);
			}
			;
			lstPolaczenia.Items.Add(lvi);
			blok_odswiez = false;
			// Selecting with the block cleared runs the refresh, which takes the unsaved-entry
			// branch because the new key has no stored definition.
			lstPolaczenia.Items[lstPolaczenia.Items.Count - 1].Selected = true;
			if (txtBazaLogin.ReadOnly == false && txtBazaLogin.Text == "")
			{
				txtBazaLogin.Text = "sa";
			}
			lstPolaczenia_SelectedIndexChanged(sender, e);
			// Opens in-place editing so the user names the entry; the new name is committed by
			// lstPolaczenia_AfterLabelEdit.
			lstPolaczenia.Items[lstPolaczenia.Items.Count - 1].BeginEdit();
		}
		private void butUsun_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation with No as the default button. The list item is removed only
			// if the stored key was deleted, so a failed delete leaves the list matching storage.
			if (lstPolaczenia.Items.Count > 0 && lstPolaczenia.SelectedItems.Count > 0 && MessageBox.Show(this, "Definicja połącznia z bazą danych " + txtBazaNazwa.Text + " zostanie usunięta. Usunąć definicję połączenia?", "Usuwanie połączenia z bazą danych", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				if (FunReg.BaseKeyDelete(lstPolaczenia.SelectedItems[0].Text))
				{
					lstPolaczenia.SelectedItems[0].Remove();
				}
			}
		}
		/// <summary>
		/// Adjusts the fields to the chosen type. "sdf" is a folder path, can be browsed, and has
		/// no login. "express2008" is server,port, with login defaulting to "sa". Both branches
		/// clear location and name, and any change counts as an unsaved edit.
		/// </summary>
		private void cmbRodzaj_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CmbItmStr cmbitm = (CmbItmStr)cmbRodzaj.SelectedItem;
			if (cmbitm.Value == "sdf")
			{
				labZrodlo.Text = "Lokalizacja (folder)";
				butPrzegladaj.Enabled = true;
				txtBazaLogin.Text = "";
				txtBazaLogin.ReadOnly = true;
			}
			else
			{
				if (cmbitm.Value == "express2008")
				{
					labZrodlo.Text = "Lokalizacja (nazwa lub ip serwera,port)";
					butPrzegladaj.Enabled = false;
					txtBazaLogin.ReadOnly = false;
					if (txtBazaLogin.Text == "")
					{
						txtBazaLogin.Text = "sa";
					}
				}
			}
			txtBazaLokalizacja.Text = "";
			txtBazaNazwa.Text = "";
			butZastosuj.Enabled = true;
		}
		/// <summary>
		/// With New database ticked, only a folder is chosen, starting in common application data.
		/// Otherwise an existing .sdf file is chosen and split into its folder (location) and file
		/// name (name).
		/// </summary>
		private void butPrzegladaj_Click(object sender, System.EventArgs e)
		{
			if (cbNowa.Checked == true)
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					txtBazaLokalizacja.Text = dlg.SelectedPath;
				}
				dlg.Dispose();
				dlg = null;
				return;
			}
			OpenFileDialog dlg2 = new OpenFileDialog();
			dlg2.Filter = "Bazy SQL Server CE (*.sdf)|*.sdf|Wszystkie pliki (*.*)|*.*";
			dlg2.Title = "Wskaż bazę danych";
			if (dlg2.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				string katalog = System.IO.Path.GetDirectoryName(dlg2.FileName);
				string plik = System.IO.Path.GetFileName(dlg2.FileName);
				txtBazaLokalizacja.Text = katalog;
				txtBazaNazwa.Text = plik;
				Cursor.Current = Cursors.Default;
			}
			dlg2.Dispose();
			dlg2 = null;
		}
		private void butBazaTest_Click(object sender, System.EventArgs e)
		{
			CmbItmStr cmbitm = (CmbItmStr)cmbRodzaj.SelectedItem;
			if (FunBaza.TestujPolaczenie(cmbitm.Value, txtBazaLokalizacja.Text, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text))
			{
				MessageBox.Show(this, "Połącznie z bazą danych: " + txtBazaNazwa.Text + " zostało poprawnie skonfigurowane.", "Połącznie z bazą", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				// A failed test unlocks the location and browsing so a stored definition can be
				// corrected.
				butPrzegladaj.Enabled = true;
				txtBazaLokalizacja.ReadOnly = false;
			}
		}
		private void lstPolaczenia_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// Label is null when the edit was cancelled or left unchanged, so there is nothing to
			// rename.
			if (e.Label == null)
			{
				return;
			}
			// SelectedItems[0].Text still holds the old name here. Cancelling the edit when the
			// stored rename fails restores the old text, keeping list and storage in step.
			if (!FunReg.BaseKeyRename(lstPolaczenia.SelectedItems[0].Text, e.Label))
			{
				e.CancelEdit = true;
			}
		}
		private void contextMenuPolaczeniaZmienNazwe_Click(object sender, System.EventArgs e)
		{
			// Requires a selected item; the menu is shown only on a right-click over the list.
			lstPolaczenia.SelectedItems[0].BeginEdit();
		}
		private void lstPolaczenia_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				contextMenuPolaczenia.Show(lstPolaczenia, e.Location);
			}
		}

		private void butBazaUtworz_Click(object sender, System.EventArgs e)
		{
			// Trimmed first so a name made only of spaces is rejected as empty.
			txtBazaNazwa.Text = txtBazaNazwa.Text.Trim();
			if (txtBazaNazwa.Text.Length == 0)
			{
				MessageBox.Show(this, "Wprowadź nazwę bazy danych i spróbuj ponownie.", "Nowa baza", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				txtBazaNazwa.Focus();
				return;
			}
			CmbItmStr cmbitm = (CmbItmStr)cmbRodzaj.SelectedItem;
			if (cmbitm.Value == "sdf")
			{
				// The case-insensitive check adds ".sdf" only when the name contains no ".SDF"
				// anywhere. For example, "dane" becomes "dane.sdf", while "Dane.SDF" is kept as
				// is.
				if (!(txtBazaNazwa.Text.ToUpper().IndexOf(".SDF") >= 0))
				{
					txtBazaNazwa.Text += ".sdf";
				}
				if (txtBazaLokalizacja.Text.Length == 0)
				{
					// The default folder is the program's product-name folder under common
					// application data. It is created on demand, and a failure stops creation
					// without changing the location field.
					string cd = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
					cd = cd + "\\" + Application.ProductName;
					DialogResult the_result = MessageBox.Show(this, "Nie podano folderu, w którym ma zostać utworzona baza danych. Zostanie zastosowany domyślny folder baz: " + cd + ". Zastosować domyślny folder baz?", "Nowa baza", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
					if (the_result == DialogResult.Yes)
					{
						if (!System.IO.Directory.Exists(cd))
						{
							try
							{
								System.IO.Directory.CreateDirectory(cd);
							}
							catch (Exception err)
							{
								SystemFunctions.ErrorHandler(err, "Błąd tworzenia folderu.", cd);
								return;
							}
						}
						txtBazaLokalizacja.Text = cd;
					}
					else
					{
						butPrzegladaj.Focus();
						return;
					}
				}
			}
			else
			{
				if (txtBazaLokalizacja.Text.Length == 0)
				{
					MessageBox.Show(this, "Nie podano nazwy serwera oraz portu przez który program będzie się łączył z bazą danych. Podaj nazwę serwera oraz port w postaci: nazwa_serwera, nr_portu, np.: server1,49172 lub 203.0.113.141,52800 i spróbuj ponownie?", "Nowa baza", MessageBoxButtons.OK, MessageBoxIcon.Error);
					txtBazaLokalizacja.Focus();
					return;
				}
			}
			// The structure is built only after the database was created, using the script named
			// by ParProg.PlikBazy. On success, the test handler runs to confirm that the new
			// database is reachable with these fields.
			if (FunBaza.BazaUtworz(cmbitm.Value, txtBazaLokalizacja.Text, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text) == true)
			{
				if (FunBaza.BazaStruktura(cmbitm.Value, txtBazaLokalizacja.Text, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text, ParProg.PlikBazy))
				{
					MessageBox.Show("Baza danych: " + txtBazaNazwa.Text + " została poprawnie utworzona.", "Baza została utworzona", MessageBoxButtons.OK, MessageBoxIcon.Information);
					this.butBazaTest_Click(sender, e);
				}
			}
		}
		private void dlgBazaLista_Shown(object sender, System.EventArgs e)
		{
			// Resets any wait cursor left over from before the dialog appeared.
			Cursor.Current = Cursors.Default;
		}
		private void cbNowa_CheckedChanged(object sender, System.EventArgs e)
		{
			// Create is available only while New database is ticked.
			butBazaUtworz.Enabled = cbNowa.Checked;
		}
		private void txtBazaLokalizacja_TextChanged(object sender, System.EventArgs e)
		{
			// Each edit handler marks the fields as unsaved by enabling Apply; butOK_Click uses
			// that state to decide whether to save before closing.
			butZastosuj.Enabled = true;
		}
		private void txtBazaNazwa_TextChanged(object sender, System.EventArgs e)
		{
			butZastosuj.Enabled = true;
		}
		private void txtBazaLogin_TextChanged(object sender, System.EventArgs e)
		{
			butZastosuj.Enabled = true;
		}
		private void txtBazaHaslo_TextChanged(object sender, System.EventArgs e)
		{
			butZastosuj.Enabled = true;
		}
		private void txtZrodlaFolder_TextChanged(object sender, System.EventArgs e)
		{
			butZastosuj.Enabled = true;
		}
		private void butZastosuj_Click(object sender, System.EventArgs e)
		{
			CmbItmStr cmbitm = (CmbItmStr)cmbRodzaj.SelectedItem;
			// With no connection selected (e.g. after deleting one) there is nothing to save to.
			if (lstPolaczenia.SelectedItems.Count > 0 && FunReg.BaseKeySaveLogin(lstPolaczenia.SelectedItems[0].Text, cmbitm.Value, txtBazaLokalizacja.Text, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text))
			{
				// After a successful save the fields are locked the same way as for a stored
				// definition loaded by the selection handler.
				butBazaUtworz.Enabled = false;
				cmbRodzaj.Enabled = false;
				txtBazaLokalizacja.ReadOnly = true;
				txtBazaNazwa.ReadOnly = true;
				butPrzegladaj.Enabled = false;
				butZastosuj.Enabled = false;
			}
		}
		private void butOK_Click(object sender, System.EventArgs e)
		{
			// Set first so a successful save or a plain close returns OK; it is reset to None only
			// when saving fails.
			DialogResult = DialogResult.OK;
			// An enabled Apply means unsaved edits, so they are saved before closing; a failed
			// save keeps the dialog open.
			if (butZastosuj.Enabled && lstPolaczenia.SelectedItems.Count > 0)
			{
				CmbItmStr cmbitm = (CmbItmStr)cmbRodzaj.SelectedItem;
				if (FunReg.BaseKeySaveLogin(lstPolaczenia.SelectedItems[0].Text, cmbitm.Value, txtBazaLokalizacja.Text, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text))
				{
					this.Close();
				}
				else DialogResult = DialogResult.None;
			}
			else
			{
				this.Close();
			}
		}
		private void butAnuluj_Click(object sender, System.EventArgs e)
		{
			// Returns Cancel without saving, even if Apply is enabled.
			DialogResult = DialogResult.Cancel;
			this.Close();
		}
		private void butKompaktuj_Click(object sender, System.EventArgs e)
		{
			CmbItmStr cmbitm = (CmbItmStr)cmbRodzaj.SelectedItem;
			// Compacts using the values currently in the fields, then re-reads the size by
			// connection name, which requires a selected item.
			FunBaza.BazaKompaktuj(cmbitm.Value, txtBazaLokalizacja.Text, txtBazaNazwa.Text, txtBazaLogin.Text, txtBazaHaslo.Text);
			txtBazaRozmiar.Text = FunBaza.BazaRozmiar(lstPolaczenia.SelectedItems[0].Text);
		}
	}
}
