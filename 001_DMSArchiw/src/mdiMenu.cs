/*
 * Main MDI window of the archive program. On Shown it checks the licence, logs in, updates the
 * database structure and applies the user's rights. It then fills treeMenu from the database and
 * copies the register and user nodes into the Kartoteka menu. Each tree node's Tag encodes its
 * kind: the first character is p for a root, r for an item or g for a group; the second picks the
 * area (d, u or s); the characters from index 3 hold the database id, as in "rdx12". In admin mode
 * the context menus, label edits and drag and drop write to the database and then rebuild the
 * affected subtree. In user mode, selecting a node opens or refills the cached child forms
 * form_dok and form_wid, while blok_after keeps right-clicks and drags from opening forms.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Threading;

namespace DMSArchiw
{
    /// <summary>
    /// panTree holds treeMenu and toolTree on the left. panPanel and panWczytaj dock on the right,
    /// each with its own splitter, and are handed to the child forms and dialogs created here.
    /// </summary>
    public class mdiMenu : Form
	{
		private System.ComponentModel.IContainer components;
		private MenuStrip mnuForms;
		private ToolStripMenuItem mnuKartoteka;
		private ToolStripMenuItem mnuKartotekaRejestry;
		private ToolStripMenuItem mnuKartotekaUzytkownicy;
		private ToolStripMenuItem mnuKartotekaZamknij;
		private ToolStripMenuItem mnuNarzedzia;
		private StatusStrip statusMenu;
		/// <summary>
		/// Left navigation tree whose node Tags drive almost every handler in this form. AllowDrop
		/// is on for regrouping, and HideSelection is off so the current node stays marked while a
		/// child form has focus.
		/// </summary>
		private TreeView treeMenu;
		private Splitter splitTree;
		/// <summary>
		/// Right-docked panel passed to every child form and to dlgParBaza; panPanel_VisibleChanged
		/// makes splitPanel follow its visibility.
		/// </summary>
		private Panel panPanel;
		private Splitter splitPanel;
		/// <summary>
		/// Right-docked panel that menuPomocSpis_Click widens to 450 and fills with the help
		/// container; it is also passed to child forms, and splitWczytaj follows its visibility.
		/// </summary>
		private Panel panWczytaj;
		private Splitter splitWczytaj;
		private ToolStripSeparator mnuKartotekaSep1;
		private ToolStripMenuItem mnuNarzedziaParProg;
		private ToolStripMenuItem mnuNarzedziaParBazy;
		private ToolStripSeparator mnuNarzedziaSep1;
		private ToolStripMenuItem mnuNarzedziaAktualizacje;
		private ToolStripMenuItem mnuWidok;
		private ToolStripMenuItem mnuWidokMenu;
		private ToolStripMenuItem mnuWidokStatus;
		private ToolStripSeparator mnuWidokSep1;
		private ToolStripMenuItem mnuWidokTrybAdmin;
		private ToolStripMenuItem mnuWidokTrybUser;
		/// <summary>
		/// Admin-mode context menu for tree nodes; treeMenu_NodeMouseClick rewrites its item texts
		/// and visibility for each node before showing it, and the click handlers branch on those
		/// texts.
		/// </summary>
		private ContextMenuStrip menuTree;
		private ToolStripMenuItem MenuTreeItemRozwin;
		private ToolStripSeparator MenuTreeItemSep1;
		private ToolStripMenuItem MenuTreeItemNowy;
		private ToolStripMenuItem MenuTreeItemNowaGrupa;
		private ToolStripMenuItem MenuTreeItemUsun;
		private ToolStripMenuItem MenuTreeItemNazwa;
		private ToolStripSeparator MenuTreeItemSep2;
		private ToolStripMenuItem MenuTreeItemWlas;
		/// <summary>
		/// Context menu shown by treeMenu_MouseDown when the right button is pressed over empty
		/// tree space.
		/// </summary>
		private ContextMenuStrip mnuTree2;
		private ToolStripMenuItem menuTree2Ustawienia;
		private ToolStripMenuItem menuTree2Szerokosc;
		private ToolStripSeparator mnuTree2Sep1;
		private ToolStripMenuItem menuTree2Odswiez;
		private ToolStripMenuItem menuEdycja;
		private ToolStripMenuItem undoToolStripMenuItem;
		private ToolStripMenuItem redoToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator6;
		private ToolStripMenuItem cutToolStripMenuItem;
		private ToolStripMenuItem copyToolStripMenuItem;
		private ToolStripMenuItem pasteToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem selectAllToolStripMenuItem;
		private ToolStripSeparator mnuTree2Sep3;
		private ToolStripMenuItem mnuRaporty;
		private ToolStripSeparator mnuRapSep1;
		private ToolStripMenuItem mnuRapGrupyRej;
		private ToolStripMenuItem mnuRapGrupyUzyt;
		private ToolStripMenuItem mnuRapGrupyDok;
		private ToolStripSeparator mnuRapSep2;
		private ToolStripMenuItem mnuRapRejestry;
		private ToolStripMenuItem mnuRapUzytkownicy;
		private ToolStripMenuItem mnuRapDokumenty;
		private ToolStripMenuItem mnuRapStatDok;
		private ToolStripMenuItem mnuRapStatUzyt;
		private ToolStripMenuItem menuPomoc;
		private ToolStripMenuItem menuPomocSpis;
		private ToolStripMenuItem menuPomocIndeks;
		private ToolStripSeparator menuPomocSep1;
		private ToolStripMenuItem menuPomocPytanie;
		private ToolStripSeparator menuPomocSep2;
		private ToolStripMenuItem menuPomocAktywacja;
		private ToolStripSeparator menuPomocSep3;
		private ToolStripMenuItem menuPomocProgram;
		/// <summary>
		/// Context menu shown in user mode after a right-click has selected the node.
		/// </summary>
		private ContextMenuStrip mnuTreeUser;
		private ToolStripSeparator mnuTreeUserSep1;
		private ToolStripMenuItem mnuTreeUserOdswiez;
		private ToolStripMenuItem mnuTreeUserRozwin;
		private ToolStripMenuItem mnuNarzedziaArchiwizator;
		private ToolStripMenuItem mnuNarzedziaBazy;
		private ToolStripSeparator mnuNarzedziaSep2;
		private ToolStripSeparator mnuNarzedziaSep3;
		/// <summary>
		/// Shows "connection / user name" after login; clicking it runs statusUser_Click, which
		/// logs in again and rebuilds the tree.
		/// </summary>
		private ToolStripDropDownButton statusUser;
		private ToolStripMenuItem mnuKartotekaDrukuj;
		private ToolStripSeparator mnuKartotekaSep2;
		private ToolStripMenuItem menuPomocPodrecznik;
		private ToolStripSeparator menuPomocSep4;
		private Panel panTree;
        private ToolStrip toolTree;
        /// <summary>
        /// Mode toggle button on toolTree; toolTree is shown only to administrators, so only they
        /// can switch modes here.
        /// </summary>
        private ToolStripButton toolTreeTryb;
		private ToolStripStatusLabel statusEmpty;

		#region definicje formularzy MDI

		/// <summary>
		/// Node that the context menu items act on, set by a right-click in NodeMouseClick or by a
		/// double-click. Its handlers read it without checking it, so it must be set before a
		/// menuTree item can run.
		/// </summary>
		private TreeNode right_aktnode = null;
		/// <summary>
		/// Cached register form. TreeNodeRefresh drops it once disposed, and ZamknijOknaMDI closes
		/// it and sets it to null so the next open builds a fresh one.
		/// </summary>
		private karARDOK form_dok = null;
		/// <summary>
		/// Cached view form for the three "Widoki" nodes, handled like form_dok.
		/// </summary>
		private karWIDOK form_wid = null;
		/// <summary>
		/// Report preview child. Each report handler clears it and finds it again among MdiChildren
		/// by the name "panWydruk", so an open preview is reused.
		/// </summary>
		private panWydruk form_druk = null;
		/// <summary>
		/// Right-hand status text, written by child forms through StatusText.
		/// </summary>
		private ToolStripStatusLabel statusRight;
		private ToolStripMenuItem mnuKartotekaWidoki;
		private ToolStripMenuItem mnuKartotekaWidPola;
		private ToolStripMenuItem mnuKartotekaWidPliki;
		private ToolStripMenuItem mnuKartotekaWidObieg;

		#endregion

		#region Dispose i InitializeComponent

		/// <summary>
		/// Disposing the components container also releases the three context menus, which were
		/// created with it as their container.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout and event wiring: every handler below is attached here. Controls.Add
		/// order sets the dock order, so statusMenu and mnuForms, added last, take the edges first,
		/// then panTree and splitTree on the left and the right-docked panels with their splitters.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mdiMenu));
			this.mnuForms = new System.Windows.Forms.MenuStrip();
			this.mnuKartoteka = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaRejestry = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaUzytkownicy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaWidoki = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaWidPola = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaWidPliki = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaWidObieg = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuKartotekaDrukuj = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuKartotekaSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuKartotekaZamknij = new System.Windows.Forms.ToolStripMenuItem();
			this.menuEdycja = new System.Windows.Forms.ToolStripMenuItem();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWidok = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWidokMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWidokStatus = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWidokSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuWidokTrybAdmin = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuWidokTrybUser = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNarzedzia = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNarzedziaParProg = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNarzedziaSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuNarzedziaParBazy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNarzedziaBazy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNarzedziaSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuNarzedziaArchiwizator = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuNarzedziaSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuNarzedziaAktualizacje = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRaporty = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapGrupyRej = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapGrupyUzyt = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapGrupyDok = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRapRejestry = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapUzytkownicy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapDokumenty = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuRapStatDok = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRapStatUzyt = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomoc = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomocSpis = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomocIndeks = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomocSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPomocPodrecznik = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomocSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPomocPytanie = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomocSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPomocAktywacja = new System.Windows.Forms.ToolStripMenuItem();
			this.menuPomocSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPomocProgram = new System.Windows.Forms.ToolStripMenuItem();
			this.statusMenu = new System.Windows.Forms.StatusStrip();
			this.statusUser = new System.Windows.Forms.ToolStripDropDownButton();
			this.statusEmpty = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusRight = new System.Windows.Forms.ToolStripStatusLabel();
			this.treeMenu = new System.Windows.Forms.TreeView();
			this.splitTree = new System.Windows.Forms.Splitter();
			this.panPanel = new System.Windows.Forms.Panel();
			this.splitPanel = new System.Windows.Forms.Splitter();
			this.panWczytaj = new System.Windows.Forms.Panel();
			this.splitWczytaj = new System.Windows.Forms.Splitter();
			this.menuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.MenuTreeItemRozwin = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTreeItemSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuTreeItemNowy = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTreeItemNowaGrupa = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTreeItemUsun = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTreeItemNazwa = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTreeItemSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.MenuTreeItemWlas = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTree2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuTree2Odswiez = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTree2Sep1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuTree2Ustawienia = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTree2Sep3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuTree2Szerokosc = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTreeUser = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuTreeUserRozwin = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTreeUserSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTreeUserOdswiez = new System.Windows.Forms.ToolStripMenuItem();
			this.panTree = new System.Windows.Forms.Panel();
			this.toolTree = new System.Windows.Forms.ToolStrip();
            this.toolTreeTryb = new System.Windows.Forms.ToolStripButton();
			this.mnuForms.SuspendLayout();
			this.statusMenu.SuspendLayout();
			this.menuTree.SuspendLayout();
			this.mnuTree2.SuspendLayout();
			this.mnuTreeUser.SuspendLayout();
			this.panTree.SuspendLayout();
			this.toolTree.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuForms
			// 
			this.mnuForms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuKartoteka,
            this.menuEdycja,
            this.mnuWidok,
            this.mnuNarzedzia,
            this.mnuRaporty,
            this.menuPomoc});
			this.mnuForms.Location = new System.Drawing.Point(0, 0);
			this.mnuForms.Name = "mnuForms";
			this.mnuForms.Size = new System.Drawing.Size(790, 24);
			this.mnuForms.TabIndex = 0;
			this.mnuForms.Text = "mdiMenu";
			// 
			// mnuKartoteka
			// 
			this.mnuKartoteka.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuKartotekaRejestry,
            this.mnuKartotekaUzytkownicy,
            this.mnuKartotekaWidoki,
            this.mnuKartotekaSep1,
            this.mnuKartotekaDrukuj,
            this.mnuKartotekaSep2,
            this.mnuKartotekaZamknij});
			this.mnuKartoteka.Name = "mnuKartoteka";
			this.mnuKartoteka.Size = new System.Drawing.Size(74, 20);
			this.mnuKartoteka.Text = "&Kartoteka";
			this.mnuKartoteka.DropDownOpening += new System.EventHandler(this.mnuKartoteka_DropDownOpening);
			// 
			// mnuKartotekaRejestry
			// 
			this.mnuKartotekaRejestry.Image = global::DMSArchiw.Properties.Resources.kartoteka;
			this.mnuKartotekaRejestry.Name = "mnuKartotekaRejestry";
			this.mnuKartotekaRejestry.Size = new System.Drawing.Size(169, 22);
			this.mnuKartotekaRejestry.Text = "Rejestry";
			this.mnuKartotekaRejestry.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuKartotekaRejestry_DropDownItemClicked);
			// 
			// mnuKartotekaUzytkownicy
			// 
			this.mnuKartotekaUzytkownicy.Image = global::DMSArchiw.Properties.Resources.uzytkownik;
			this.mnuKartotekaUzytkownicy.Name = "mnuKartotekaUzytkownicy";
			this.mnuKartotekaUzytkownicy.Size = new System.Drawing.Size(169, 22);
			this.mnuKartotekaUzytkownicy.Text = "Użytkownicy";
			this.mnuKartotekaUzytkownicy.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuKartotekaUzytkownicy_DropDownItemClicked);
			// 
			// mnuKartotekaWidoki
			// 
			this.mnuKartotekaWidoki.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuKartotekaWidPola,
            this.mnuKartotekaWidPliki,
            this.mnuKartotekaWidObieg});
			this.mnuKartotekaWidoki.Image = global::DMSArchiw.Properties.Resources.parprog;
			this.mnuKartotekaWidoki.Name = "mnuKartotekaWidoki";
			this.mnuKartotekaWidoki.Size = new System.Drawing.Size(169, 22);
			this.mnuKartotekaWidoki.Text = "Widoki";
			// 
			// mnuKartotekaWidPola
			// 
			this.mnuKartotekaWidPola.Image = global::DMSArchiw.Properties.Resources.pola;
			this.mnuKartotekaWidPola.Name = "mnuKartotekaWidPola";
			this.mnuKartotekaWidPola.Size = new System.Drawing.Size(219, 22);
			this.mnuKartotekaWidPola.Text = "Parametry archiwów";
			this.mnuKartotekaWidPola.Click += new System.EventHandler(this.mnuKartotekaWidPola_Click);
			// 
			// mnuKartotekaWidPliki
			// 
			this.mnuKartotekaWidPliki.Image = global::DMSArchiw.Properties.Resources.zalacz;
			this.mnuKartotekaWidPliki.Name = "mnuKartotekaWidPliki";
			this.mnuKartotekaWidPliki.Size = new System.Drawing.Size(219, 22);
			this.mnuKartotekaWidPliki.Text = "Załączone pliki";
			this.mnuKartotekaWidPliki.Click += new System.EventHandler(this.mnuKartotekaWidPliki_Click);
			// 
			// mnuKartotekaWidObieg
			// 
			this.mnuKartotekaWidObieg.Image = global::DMSArchiw.Properties.Resources.obieg;
			this.mnuKartotekaWidObieg.Name = "mnuKartotekaWidObieg";
			this.mnuKartotekaWidObieg.Size = new System.Drawing.Size(219, 22);
			this.mnuKartotekaWidObieg.Text = "Historia, udostępnianie";
			this.mnuKartotekaWidObieg.Click += new System.EventHandler(this.mnuKartotekaWidObieg_Click);
			// 
			// mnuKartotekaSep1
			// 
			this.mnuKartotekaSep1.Name = "mnuKartotekaSep1";
			this.mnuKartotekaSep1.Size = new System.Drawing.Size(166, 6);
			// 
			// mnuKartotekaDrukuj
			// 
			this.mnuKartotekaDrukuj.Image = global::DMSArchiw.Properties.Resources.drukuj;
			this.mnuKartotekaDrukuj.Name = "mnuKartotekaDrukuj";
			this.mnuKartotekaDrukuj.ShortcutKeyDisplayString = "Ctrl+P";
			this.mnuKartotekaDrukuj.Size = new System.Drawing.Size(169, 22);
			this.mnuKartotekaDrukuj.Text = "Drukuj";
			this.mnuKartotekaDrukuj.Click += new System.EventHandler(this.mnuKartotekaDrukuj_Click);
			// 
			// mnuKartotekaSep2
			// 
			this.mnuKartotekaSep2.Name = "mnuKartotekaSep2";
			this.mnuKartotekaSep2.Size = new System.Drawing.Size(166, 6);
			// 
			// mnuKartotekaZamknij
			// 
			this.mnuKartotekaZamknij.Image = global::DMSArchiw.Properties.Resources.zamknij;
			this.mnuKartotekaZamknij.Name = "mnuKartotekaZamknij";
			this.mnuKartotekaZamknij.Size = new System.Drawing.Size(169, 22);
			this.mnuKartotekaZamknij.Text = "Zamknij";
			this.mnuKartotekaZamknij.Click += new System.EventHandler(this.mnuKartotekaZamknij_Click);
			// 
			// menuEdycja
			// 
			this.menuEdycja.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripSeparator6,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator7,
            this.selectAllToolStripMenuItem});
			this.menuEdycja.Name = "menuEdycja";
			this.menuEdycja.Size = new System.Drawing.Size(57, 20);
			this.menuEdycja.Text = "&Edycja";
			// 
			// undoToolStripMenuItem
			// 
			this.undoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("undoToolStripMenuItem.Image")));
			this.undoToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
			this.undoToolStripMenuItem.Text = "&Cofnij";
			// 
			// redoToolStripMenuItem
			// 
			this.redoToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("redoToolStripMenuItem.Image")));
			this.redoToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
			this.redoToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
			this.redoToolStripMenuItem.Text = "&Przywróć";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(187, 6);
			// 
			// cutToolStripMenuItem
			// 
			this.cutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cutToolStripMenuItem.Image")));
			this.cutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
			this.cutToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
			this.cutToolStripMenuItem.Text = "Wytnij";
			// 
			// copyToolStripMenuItem
			// 
			this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
			this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
			this.copyToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
			this.copyToolStripMenuItem.Text = "&Kopiuj";
			// 
			// pasteToolStripMenuItem
			// 
			this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
			this.pasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Black;
			this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
			this.pasteToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
			this.pasteToolStripMenuItem.Text = "&Wklej";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(187, 6);
			// 
			// selectAllToolStripMenuItem
			// 
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
			this.selectAllToolStripMenuItem.Text = "Zaznacz wszystko";
			// 
			// mnuWidok
			// 
			this.mnuWidok.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuWidokMenu,
            this.mnuWidokStatus,
            this.mnuWidokSep1,
            this.mnuWidokTrybAdmin,
            this.mnuWidokTrybUser});
			this.mnuWidok.Name = "mnuWidok";
			this.mnuWidok.Size = new System.Drawing.Size(55, 20);
			this.mnuWidok.Text = "&Widok";
			// 
			// mnuWidokMenu
			// 
			this.mnuWidokMenu.Checked = true;
			this.mnuWidokMenu.CheckOnClick = true;
			this.mnuWidokMenu.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuWidokMenu.Name = "mnuWidokMenu";
			this.mnuWidokMenu.Size = new System.Drawing.Size(202, 22);
			this.mnuWidokMenu.Text = "Menu użytkownika";
			this.mnuWidokMenu.Click += new System.EventHandler(this.mnuWidokMenu_Click);
			// 
			// mnuWidokStatus
			// 
			this.mnuWidokStatus.Checked = true;
			this.mnuWidokStatus.CheckOnClick = true;
			this.mnuWidokStatus.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuWidokStatus.Name = "mnuWidokStatus";
			this.mnuWidokStatus.Size = new System.Drawing.Size(202, 22);
			this.mnuWidokStatus.Text = "Linia statusu";
			this.mnuWidokStatus.Click += new System.EventHandler(this.mnuWidokStatus_Click);
			// 
			// mnuWidokSep1
			// 
			this.mnuWidokSep1.Name = "mnuWidokSep1";
			this.mnuWidokSep1.Size = new System.Drawing.Size(199, 6);
			// 
			// mnuWidokTrybAdmin
			// 
			this.mnuWidokTrybAdmin.Image = global::DMSArchiw.Properties.Resources.zmientryb;
			this.mnuWidokTrybAdmin.Name = "mnuWidokTrybAdmin";
			this.mnuWidokTrybAdmin.Size = new System.Drawing.Size(202, 22);
			this.mnuWidokTrybAdmin.Text = "Tryb administratora";
			this.mnuWidokTrybAdmin.Click += new System.EventHandler(this.mnuWidokTrybAdmin_Click);
			// 
			// mnuWidokTrybUser
			// 
			this.mnuWidokTrybUser.Image = global::DMSArchiw.Properties.Resources.zmientryb;
			this.mnuWidokTrybUser.Name = "mnuWidokTrybUser";
			this.mnuWidokTrybUser.Size = new System.Drawing.Size(202, 22);
			this.mnuWidokTrybUser.Text = "Tryb użytkownika";
			this.mnuWidokTrybUser.Click += new System.EventHandler(this.mnuWidokTrybUser_Click);
			// 
			// mnuNarzedzia
			// 
			this.mnuNarzedzia.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNarzedziaParProg,
            this.mnuNarzedziaSep1,
            this.mnuNarzedziaParBazy,
            this.mnuNarzedziaBazy,
            this.mnuNarzedziaSep2,
            this.mnuNarzedziaArchiwizator,
            this.mnuNarzedziaSep3,
            this.mnuNarzedziaAktualizacje});
			this.mnuNarzedzia.Name = "mnuNarzedzia";
			this.mnuNarzedzia.Size = new System.Drawing.Size(76, 20);
			this.mnuNarzedzia.Text = "&Narzędzia";
			// 
			// mnuNarzedziaParProg
			// 
			this.mnuNarzedziaParProg.Image = global::DMSArchiw.Properties.Resources.parskan;
			this.mnuNarzedziaParProg.Name = "mnuNarzedziaParProg";
			this.mnuNarzedziaParProg.Size = new System.Drawing.Size(220, 22);
			this.mnuNarzedziaParProg.Text = "Parametry programu...";
			this.mnuNarzedziaParProg.Click += new System.EventHandler(this.mnuNarzedziaParProg_Click);
			// 
			// mnuNarzedziaSep1
			// 
			this.mnuNarzedziaSep1.Name = "mnuNarzedziaSep1";
			this.mnuNarzedziaSep1.Size = new System.Drawing.Size(217, 6);
			// 
			// mnuNarzedziaParBazy
			// 
			this.mnuNarzedziaParBazy.Image = global::DMSArchiw.Properties.Resources.parbazy;
			this.mnuNarzedziaParBazy.Name = "mnuNarzedziaParBazy";
			this.mnuNarzedziaParBazy.Size = new System.Drawing.Size(220, 22);
			this.mnuNarzedziaParBazy.Text = "Parametry bazy...";
			this.mnuNarzedziaParBazy.Click += new System.EventHandler(this.mnuNarzedziaParBazy_Click);
			// 
			// mnuNarzedziaBazy
			// 
			this.mnuNarzedziaBazy.Image = global::DMSArchiw.Properties.Resources.bazalink;
			this.mnuNarzedziaBazy.Name = "mnuNarzedziaBazy";
			this.mnuNarzedziaBazy.Size = new System.Drawing.Size(220, 22);
			this.mnuNarzedziaBazy.Text = "Łącza do baz danych...";
			this.mnuNarzedziaBazy.Click += new System.EventHandler(this.mnuNarzedziaBazy_Click);
			// 
			// mnuNarzedziaSep2
			// 
			this.mnuNarzedziaSep2.Name = "mnuNarzedziaSep2";
			this.mnuNarzedziaSep2.Size = new System.Drawing.Size(217, 6);
			// 
			// mnuNarzedziaArchiwizator
			// 
			this.mnuNarzedziaArchiwizator.Image = global::DMSArchiw.Properties.Resources.bazarch;
			this.mnuNarzedziaArchiwizator.Name = "mnuNarzedziaArchiwizator";
			this.mnuNarzedziaArchiwizator.Size = new System.Drawing.Size(220, 22);
			this.mnuNarzedziaArchiwizator.Text = "Archiwizacja danych...";
			this.mnuNarzedziaArchiwizator.Click += new System.EventHandler(this.mnuNarzedziaArchiwizator_Click);
			// 
			// mnuNarzedziaSep3
			// 
			this.mnuNarzedziaSep3.Name = "mnuNarzedziaSep3";
			this.mnuNarzedziaSep3.Size = new System.Drawing.Size(217, 6);
			// 
			// mnuNarzedziaAktualizacje
			// 
			this.mnuNarzedziaAktualizacje.Image = global::DMSArchiw.Properties.Resources.aktualizuj;
			this.mnuNarzedziaAktualizacje.Name = "mnuNarzedziaAktualizacje";
			this.mnuNarzedziaAktualizacje.Size = new System.Drawing.Size(220, 22);
			this.mnuNarzedziaAktualizacje.Text = "Aktualizuj program...";
			this.mnuNarzedziaAktualizacje.Click += new System.EventHandler(this.mnuNarzedziaAktualizacje_Click);
			// 
			// mnuRaporty
			// 
			this.mnuRaporty.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuRapGrupyRej,
            this.mnuRapGrupyUzyt,
            this.mnuRapGrupyDok,
            this.mnuRapSep1,
            this.mnuRapRejestry,
            this.mnuRapUzytkownicy,
            this.mnuRapDokumenty,
            this.mnuRapSep2,
            this.mnuRapStatDok,
            this.mnuRapStatUzyt});
			this.mnuRaporty.Name = "mnuRaporty";
			this.mnuRaporty.Size = new System.Drawing.Size(64, 20);
			this.mnuRaporty.Text = "&Raporty";
			// 
			// mnuRapGrupyRej
			// 
			this.mnuRapGrupyRej.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapGrupyRej.Name = "mnuRapGrupyRej";
			this.mnuRapGrupyRej.Size = new System.Drawing.Size(259, 22);
			this.mnuRapGrupyRej.Text = "Grupy rejestrów";
			this.mnuRapGrupyRej.Click += new System.EventHandler(this.mnuRapGrupyRej_Click);
			// 
			// mnuRapGrupyUzyt
			// 
			this.mnuRapGrupyUzyt.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapGrupyUzyt.Name = "mnuRapGrupyUzyt";
			this.mnuRapGrupyUzyt.Size = new System.Drawing.Size(259, 22);
			this.mnuRapGrupyUzyt.Text = "Grupy użytkowników";
			this.mnuRapGrupyUzyt.Click += new System.EventHandler(this.mnuRapGrupyUzyt_Click);
			// 
			// mnuRapGrupyDok
			// 
			this.mnuRapGrupyDok.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapGrupyDok.Name = "mnuRapGrupyDok";
			this.mnuRapGrupyDok.Size = new System.Drawing.Size(259, 22);
			this.mnuRapGrupyDok.Text = "Grupy jednostek archiwalnych";
			this.mnuRapGrupyDok.Click += new System.EventHandler(this.mnuRapGrupyDok_Click);
			// 
			// mnuRapSep1
			// 
			this.mnuRapSep1.Name = "mnuRapSep1";
			this.mnuRapSep1.Size = new System.Drawing.Size(256, 6);
			// 
			// mnuRapRejestry
			// 
			this.mnuRapRejestry.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapRejestry.Name = "mnuRapRejestry";
			this.mnuRapRejestry.Size = new System.Drawing.Size(259, 22);
			this.mnuRapRejestry.Text = "Rejestry";
			this.mnuRapRejestry.Click += new System.EventHandler(this.mnuRapRejestry_Click);
			// 
			// mnuRapUzytkownicy
			// 
			this.mnuRapUzytkownicy.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapUzytkownicy.Name = "mnuRapUzytkownicy";
			this.mnuRapUzytkownicy.Size = new System.Drawing.Size(259, 22);
			this.mnuRapUzytkownicy.Text = "Użytkownicy";
			this.mnuRapUzytkownicy.Click += new System.EventHandler(this.mnuRapUzytkownicy_Click);
			// 
			// mnuRapDokumenty
			// 
			this.mnuRapDokumenty.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapDokumenty.Name = "mnuRapDokumenty";
			this.mnuRapDokumenty.Size = new System.Drawing.Size(259, 22);
			this.mnuRapDokumenty.Text = "Jednostki archiwalne";
			this.mnuRapDokumenty.Click += new System.EventHandler(this.mnuRapDokumenty_Click);
			// 
			// mnuRapSep2
			// 
			this.mnuRapSep2.Name = "mnuRapSep2";
			this.mnuRapSep2.Size = new System.Drawing.Size(256, 6);
			// 
			// mnuRapStatDok
			// 
			this.mnuRapStatDok.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapStatDok.Name = "mnuRapStatDok";
			this.mnuRapStatDok.Size = new System.Drawing.Size(259, 22);
			this.mnuRapStatDok.Text = "Statystyka wg jednostek";
			this.mnuRapStatDok.Click += new System.EventHandler(this.mnuRapStatDok_Click);
			// 
			// mnuRapStatUzyt
			// 
			this.mnuRapStatUzyt.Image = global::DMSArchiw.Properties.Resources.raport;
			this.mnuRapStatUzyt.Name = "mnuRapStatUzyt";
			this.mnuRapStatUzyt.Size = new System.Drawing.Size(259, 22);
			this.mnuRapStatUzyt.Text = "Statystyka wg użytkowników";
			this.mnuRapStatUzyt.Click += new System.EventHandler(this.mnuRapStatUzyt_Click);
			// 
			// menuPomoc
			// 
			this.menuPomoc.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPomocSpis,
            this.menuPomocIndeks,
            this.menuPomocSep1,
            this.menuPomocPodrecznik,
            this.menuPomocSep2,
            this.menuPomocPytanie,
            this.menuPomocSep3,
            this.menuPomocAktywacja,
            this.menuPomocSep4,
            this.menuPomocProgram});
			this.menuPomoc.Name = "menuPomoc";
			this.menuPomoc.Size = new System.Drawing.Size(58, 20);
			this.menuPomoc.Text = "&Pomoc";
			// 
			// menuPomocSpis
			// 
			this.menuPomocSpis.Image = global::DMSArchiw.Properties.Resources.pomoc;
			this.menuPomocSpis.Name = "menuPomocSpis";
			this.menuPomocSpis.Size = new System.Drawing.Size(267, 22);
			this.menuPomocSpis.Text = "&Spis treści - zasobnik";
			this.menuPomocSpis.Click += new System.EventHandler(this.menuPomocSpis_Click);
			// 
			// menuPomocIndeks
			// 
			this.menuPomocIndeks.Image = ((System.Drawing.Image)(resources.GetObject("menuPomocIndeks.Image")));
			this.menuPomocIndeks.ImageTransparentColor = System.Drawing.Color.Black;
			this.menuPomocIndeks.Name = "menuPomocIndeks";
			this.menuPomocIndeks.Size = new System.Drawing.Size(267, 22);
			this.menuPomocIndeks.Text = "&Indeks, szukaj - okno";
			this.menuPomocIndeks.Click += new System.EventHandler(this.menuPomocIndeks_Click);
			// 
			// menuPomocSep1
			// 
			this.menuPomocSep1.Name = "menuPomocSep1";
			this.menuPomocSep1.Size = new System.Drawing.Size(264, 6);
			// 
			// menuPomocPodrecznik
			// 
			this.menuPomocPodrecznik.Image = global::DMSArchiw.Properties.Resources.pdf;
			this.menuPomocPodrecznik.Name = "menuPomocPodrecznik";
			this.menuPomocPodrecznik.Size = new System.Drawing.Size(267, 22);
			this.menuPomocPodrecznik.Text = "Podręcznik użytkownika (pdf)";
			this.menuPomocPodrecznik.Click += new System.EventHandler(this.menuPomocPodrecznik_Click);
			// 
			// menuPomocSep2
			// 
			this.menuPomocSep2.Name = "menuPomocSep2";
			this.menuPomocSep2.Size = new System.Drawing.Size(264, 6);
			// 
			// menuPomocPytanie
			// 
			this.menuPomocPytanie.Image = global::DMSArchiw.Properties.Resources.pytanie;
			this.menuPomocPytanie.Name = "menuPomocPytanie";
			this.menuPomocPytanie.Size = new System.Drawing.Size(267, 22);
			this.menuPomocPytanie.Text = "Mam pytanie, problem (E-mail)";
			this.menuPomocPytanie.Click += new System.EventHandler(this.menuPomocPytanie_Click);
			// 
			// menuPomocSep3
			// 
			this.menuPomocSep3.Name = "menuPomocSep3";
			this.menuPomocSep3.Size = new System.Drawing.Size(264, 6);
			// 
			// menuPomocAktywacja
			// 
			this.menuPomocAktywacja.Image = global::DMSArchiw.Properties.Resources.aktywacja;
			this.menuPomocAktywacja.Name = "menuPomocAktywacja";
			this.menuPomocAktywacja.Size = new System.Drawing.Size(267, 22);
			this.menuPomocAktywacja.Text = "Aktywacja licencji";
			this.menuPomocAktywacja.Click += new System.EventHandler(this.menuPomocAktywacja_Click);
			// 
			// menuPomocSep4
			// 
			this.menuPomocSep4.Name = "menuPomocSep4";
			this.menuPomocSep4.Size = new System.Drawing.Size(264, 6);
			// 
			// menuPomocProgram
			// 
			this.menuPomocProgram.Name = "menuPomocProgram";
			this.menuPomocProgram.Size = new System.Drawing.Size(267, 22);
			this.menuPomocProgram.Text = "&O programie...";
			this.menuPomocProgram.Click += new System.EventHandler(this.menuPomocProgram_Click);
			// 
			// statusMenu
			// 
			this.statusMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusUser,
            this.statusEmpty,
            this.statusRight});
			this.statusMenu.Location = new System.Drawing.Point(0, 440);
			this.statusMenu.Name = "statusMenu";
			this.statusMenu.Size = new System.Drawing.Size(790, 22);
			this.statusMenu.TabIndex = 8;
			this.statusMenu.Text = "mdiStatus";
			// 
			// statusUser
			// 
			this.statusUser.Image = global::DMSArchiw.Properties.Resources.uzytkownik;
			this.statusUser.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.statusUser.Name = "statusUser";
			this.statusUser.Size = new System.Drawing.Size(139, 20);
			this.statusUser.Text = "baza / użytkownik";
			this.statusUser.Click += new System.EventHandler(this.statusUser_Click);
			// 
			// statusEmpty
			// 
			this.statusEmpty.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.statusEmpty.Name = "statusEmpty";
			this.statusEmpty.Size = new System.Drawing.Size(636, 17);
			this.statusEmpty.Spring = true;
			// 
			// statusRight
			// 
			this.statusRight.Name = "statusRight";
			this.statusRight.Size = new System.Drawing.Size(0, 17);
			// 
			// treeMenu
			// 
			this.treeMenu.AllowDrop = true;
			this.treeMenu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeMenu.HideSelection = false;
			this.treeMenu.Location = new System.Drawing.Point(0, 32);
			this.treeMenu.Name = "treeMenu";
			this.treeMenu.Size = new System.Drawing.Size(196, 384);
			this.treeMenu.TabIndex = 9;
			this.treeMenu.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeMenu_NodeMouseDoubleClick);
			this.treeMenu.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeMenu_AfterLabelEdit);
			this.treeMenu.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeMenu_MouseUp);
			this.treeMenu.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeMenu_DragDrop);
			this.treeMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeMenu_AfterSelect);
			this.treeMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeMenu_MouseDown);
			this.treeMenu.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeMenu_DragEnter);
			this.treeMenu.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeMenu_NodeMouseClick);
			this.treeMenu.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeMenu_BeforeLabelEdit);
			this.treeMenu.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeMenu_BeforeSelect);
			this.treeMenu.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeMenu_KeyDown);
			this.treeMenu.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeMenu_ItemDrag);
			this.treeMenu.DragOver += new System.Windows.Forms.DragEventHandler(this.treeMenu_DragOver);
			// 
			// splitTree
			// 
			this.splitTree.Location = new System.Drawing.Point(196, 24);
			this.splitTree.MinExtra = 0;
			this.splitTree.MinSize = 0;
			this.splitTree.Name = "splitTree";
			this.splitTree.Size = new System.Drawing.Size(2, 416);
			this.splitTree.TabIndex = 10;
			this.splitTree.TabStop = false;
			// 
			// panPanel
			// 
			this.panPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.panPanel.Location = new System.Drawing.Point(785, 24);
			this.panPanel.Name = "panPanel";
			this.panPanel.Size = new System.Drawing.Size(5, 416);
			this.panPanel.TabIndex = 11;
			this.panPanel.VisibleChanged += new System.EventHandler(this.panPanel_VisibleChanged);
			// 
			// splitPanel
			// 
			this.splitPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitPanel.Location = new System.Drawing.Point(782, 24);
			this.splitPanel.Name = "splitPanel";
			this.splitPanel.Size = new System.Drawing.Size(3, 416);
			this.splitPanel.TabIndex = 12;
			this.splitPanel.TabStop = false;
			// 
			// panWczytaj
			// 
			this.panWczytaj.Dock = System.Windows.Forms.DockStyle.Right;
			this.panWczytaj.Location = new System.Drawing.Point(777, 24);
			this.panWczytaj.Name = "panWczytaj";
			this.panWczytaj.Size = new System.Drawing.Size(5, 416);
			this.panWczytaj.TabIndex = 13;
			this.panWczytaj.VisibleChanged += new System.EventHandler(this.panWczytaj_VisibleChanged);
			// 
			// splitWczytaj
			// 
			this.splitWczytaj.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitWczytaj.Location = new System.Drawing.Point(774, 24);
			this.splitWczytaj.Name = "splitWczytaj";
			this.splitWczytaj.Size = new System.Drawing.Size(3, 416);
			this.splitWczytaj.TabIndex = 14;
			this.splitWczytaj.TabStop = false;
			// 
			// menuTree
			// 
			this.menuTree.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.menuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuTreeItemRozwin,
            this.MenuTreeItemSep1,
            this.MenuTreeItemNowy,
            this.MenuTreeItemNowaGrupa,
            this.MenuTreeItemUsun,
            this.MenuTreeItemNazwa,
            this.MenuTreeItemSep2,
            this.MenuTreeItemWlas});
			this.menuTree.Name = "ContextMenuTree";
			this.menuTree.Size = new System.Drawing.Size(166, 148);
			// 
			// MenuTreeItemRozwin
			// 
			this.MenuTreeItemRozwin.Image = global::DMSArchiw.Properties.Resources.rozwin;
			this.MenuTreeItemRozwin.Name = "MenuTreeItemRozwin";
			this.MenuTreeItemRozwin.Size = new System.Drawing.Size(165, 22);
			this.MenuTreeItemRozwin.Text = "Rozwiń";
			this.MenuTreeItemRozwin.Click += new System.EventHandler(this.MenuTreeItemRozwin_Click);
			// 
			// MenuTreeItemSep1
			// 
			this.MenuTreeItemSep1.Name = "MenuTreeItemSep1";
			this.MenuTreeItemSep1.Size = new System.Drawing.Size(162, 6);
			// 
			// MenuTreeItemNowy
			// 
			this.MenuTreeItemNowy.Image = global::DMSArchiw.Properties.Resources.dodaj;
			this.MenuTreeItemNowy.Name = "MenuTreeItemNowy";
			this.MenuTreeItemNowy.Size = new System.Drawing.Size(165, 22);
			this.MenuTreeItemNowy.Text = "Nowy";
			this.MenuTreeItemNowy.Click += new System.EventHandler(this.MenuTreeItemNowy_Click);
			// 
			// MenuTreeItemNowaGrupa
			// 
			this.MenuTreeItemNowaGrupa.Name = "MenuTreeItemNowaGrupa";
			this.MenuTreeItemNowaGrupa.Size = new System.Drawing.Size(165, 22);
			this.MenuTreeItemNowaGrupa.Text = "Nowa grupa";
			this.MenuTreeItemNowaGrupa.Click += new System.EventHandler(this.MenuTreeItemNowaGrupa_Click);
			// 
			// MenuTreeItemUsun
			// 
			this.MenuTreeItemUsun.Image = global::DMSArchiw.Properties.Resources.usun;
			this.MenuTreeItemUsun.Name = "MenuTreeItemUsun";
			this.MenuTreeItemUsun.Size = new System.Drawing.Size(165, 22);
			this.MenuTreeItemUsun.Text = "Usuń";
			this.MenuTreeItemUsun.Click += new System.EventHandler(this.MenuTreeItemUsun_Click);
			// 
			// MenuTreeItemNazwa
			// 
			this.MenuTreeItemNazwa.Image = global::DMSArchiw.Properties.Resources.edycja;
			this.MenuTreeItemNazwa.Name = "MenuTreeItemNazwa";
			this.MenuTreeItemNazwa.Size = new System.Drawing.Size(165, 22);
			this.MenuTreeItemNazwa.Text = "Zmień nazwę";
			this.MenuTreeItemNazwa.Click += new System.EventHandler(this.MenuTreeItemNazwa_Click);
			// 
			// MenuTreeItemSep2
			// 
			this.MenuTreeItemSep2.Name = "MenuTreeItemSep2";
			this.MenuTreeItemSep2.Size = new System.Drawing.Size(162, 6);
			// 
			// MenuTreeItemWlas
			// 
			this.MenuTreeItemWlas.Image = global::DMSArchiw.Properties.Resources.wlasciwosci;
			this.MenuTreeItemWlas.Name = "MenuTreeItemWlas";
			this.MenuTreeItemWlas.Size = new System.Drawing.Size(165, 22);
			this.MenuTreeItemWlas.Text = "Właściwości";
			this.MenuTreeItemWlas.Click += new System.EventHandler(this.MenuTreeItemWlas_Click);
			// 
			// mnuTree2
			// 
			this.mnuTree2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuTree2Odswiez,
            this.mnuTree2Sep1,
            this.menuTree2Ustawienia,
            this.mnuTree2Sep3,
            this.menuTree2Szerokosc});
			this.mnuTree2.Name = "cMenuStripTree2";
			this.mnuTree2.Size = new System.Drawing.Size(246, 82);
			// 
			// menuTree2Odswiez
			// 
			this.menuTree2Odswiez.Image = global::DMSArchiw.Properties.Resources.odswiez;
			this.menuTree2Odswiez.Name = "menuTree2Odswiez";
			this.menuTree2Odswiez.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.menuTree2Odswiez.Size = new System.Drawing.Size(245, 22);
			this.menuTree2Odswiez.Text = "Odśwież";
			this.menuTree2Odswiez.Click += new System.EventHandler(this.menuTree2Odswiez_Click);
			// 
			// mnuTree2Sep1
			// 
			this.mnuTree2Sep1.Name = "mnuTree2Sep1";
			this.mnuTree2Sep1.Size = new System.Drawing.Size(242, 6);
			// 
			// menuTree2Ustawienia
			// 
			this.menuTree2Ustawienia.Name = "menuTree2Ustawienia";
			this.menuTree2Ustawienia.Size = new System.Drawing.Size(245, 22);
			this.menuTree2Ustawienia.Text = "Wygląd menu...";
			this.menuTree2Ustawienia.Click += new System.EventHandler(this.menuTree2Ustawienia_Click);
			// 
			// mnuTree2Sep3
			// 
			this.mnuTree2Sep3.Name = "mnuTree2Sep3";
			this.mnuTree2Sep3.Size = new System.Drawing.Size(242, 6);
			// 
			// menuTree2Szerokosc
			// 
			this.menuTree2Szerokosc.Image = global::DMSArchiw.Properties.Resources.zapisz_wyglad;
			this.menuTree2Szerokosc.Name = "menuTree2Szerokosc";
			this.menuTree2Szerokosc.Size = new System.Drawing.Size(245, 22);
			this.menuTree2Szerokosc.Text = "Zapamiętaj wygląd menu...";
			this.menuTree2Szerokosc.Click += new System.EventHandler(this.menuTree2Szerokosc_Click);
			// 
			// mnuTreeUser
			// 
			this.mnuTreeUser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuTreeUserRozwin,
            this.mnuTreeUserSep1,
            this.mnuTreeUserOdswiez});
			this.mnuTreeUser.Name = "mnuTreeUser";
			this.mnuTreeUser.Size = new System.Drawing.Size(138, 54);
			// 
			// mnuTreeUserRozwin
			// 
			this.mnuTreeUserRozwin.Image = global::DMSArchiw.Properties.Resources.rozwin;
			this.mnuTreeUserRozwin.Name = "mnuTreeUserRozwin";
			this.mnuTreeUserRozwin.Size = new System.Drawing.Size(137, 22);
			this.mnuTreeUserRozwin.Text = "Rozwiń";
			this.mnuTreeUserRozwin.Click += new System.EventHandler(this.mnuTreeUserRozwin_Click);
			// 
			// mnuTreeUserSep1
			// 
			this.mnuTreeUserSep1.Name = "mnuTreeUserSep1";
			this.mnuTreeUserSep1.Size = new System.Drawing.Size(134, 6);
			// 
			// mnuTreeUserOdswiez
			// 
			this.mnuTreeUserOdswiez.Image = global::DMSArchiw.Properties.Resources.odswiez;
			this.mnuTreeUserOdswiez.Name = "mnuTreeUserOdswiez";
			this.mnuTreeUserOdswiez.Size = new System.Drawing.Size(137, 22);
			this.mnuTreeUserOdswiez.Text = "Odśwież";
			this.mnuTreeUserOdswiez.Click += new System.EventHandler(this.mnuTreeUserOdswiez_Click);
			// 
			// panTree
			// 
			this.panTree.Controls.Add(this.treeMenu);
			this.panTree.Controls.Add(this.toolTree);
			this.panTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.panTree.Location = new System.Drawing.Point(0, 24);
			this.panTree.Name = "panTree";
			this.panTree.Size = new System.Drawing.Size(196, 416);
			this.panTree.TabIndex = 16;
			// 
			// toolTree
			// 
            this.toolTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolTreeTryb});
			this.toolTree.Location = new System.Drawing.Point(0, 0);
			this.toolTree.Name = "toolTree";
            this.toolTree.Padding = new System.Windows.Forms.Padding(0, 2, 1, 2);
			this.toolTree.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolTree.Size = new System.Drawing.Size(196, 32);
			this.toolTree.TabIndex = 10;
			this.toolTree.Text = "toolTree";
			// 
            // toolTreeTryb
            // 
            this.toolTreeTryb.Image = global::DMSArchiw.Properties.Resources.zmientryb;
            this.toolTreeTryb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolTreeTryb.Name = "toolTreeTryb";
            this.toolTreeTryb.Padding = new System.Windows.Forms.Padding(5, 3, 0, 2);
            this.toolTreeTryb.Size = new System.Drawing.Size(132, 25);
            this.toolTreeTryb.Text = "Tryb użytkownika";
            this.toolTreeTryb.ToolTipText = "Zmiana trybu pracy programu";
            this.toolTreeTryb.Click += new System.EventHandler(this.toolTreeTryb_Click);
            // 
			// mdiMenu
			// 
			this.AccessibleDescription = "mkn";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(790, 462);
			this.Controls.Add(this.splitWczytaj);
			this.Controls.Add(this.panWczytaj);
			this.Controls.Add(this.splitPanel);
			this.Controls.Add(this.panPanel);
			this.Controls.Add(this.splitTree);
			this.Controls.Add(this.panTree);
			this.Controls.Add(this.mnuForms);
			this.Controls.Add(this.statusMenu);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "mdiMenu";
			this.Text = "DMS Archiwum";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.mdiMenu_Load);
			this.Shown += new System.EventHandler(this.mdiMenu_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mdiMenu_FormClosing);
			this.mnuForms.ResumeLayout(false);
			this.mnuForms.PerformLayout();
			this.statusMenu.ResumeLayout(false);
			this.statusMenu.PerformLayout();
			this.menuTree.ResumeLayout(false);
			this.mnuTree2.ResumeLayout(false);
			this.mnuTreeUser.ResumeLayout(false);
			this.panTree.ResumeLayout(false);
			this.panTree.PerformLayout();
			this.toolTree.ResumeLayout(false);
			this.toolTree.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// While true, treeMenu_AfterSelect returns at once, so selection changes open no form. It
		/// starts true, so the first fill opens nothing. Right-click, DragEnter and NodeMouseClick
		/// set it; TreeMenuPopulate, MouseUp and DragDrop clear it.
		/// </summary>
		bool blok_after = true;
		/// <summary>
		/// Tag of the node being dragged. DragOver compares its second character with the target,
		/// and DragDrop picks the table from it and parses the row id from index 3.
		/// </summary>
		string treeMenu_DragSourceTag = "";
		/// <summary>
		/// Tag of the node whose register was last loaded into form_dok, passed to karARDOK on
		/// every open or refill.
		/// </summary>
		string akt_treemenu_tag = "";
		/// <summary>
		/// Suffix appended back to the selected node's text when a user-mode label edit is dropped
		/// or fails.
		/// </summary>
		string akt_node_liczdok = "";

		// *** START ***

		public mdiMenu()
		{
			// Sizing runs after InitializeComponent because the designer sets WindowState to
			// Maximized, and UstawRozmiarOkna may override that from the stored start size.
			InitializeComponent();
			UstawRozmiarOkna();
		}

		/// <summary>
		/// Sizes the window again, stores fonts, restores the stored tree width and hides the
		/// optional panels before Shown performs login.
		/// </summary>
		private void mdiMenu_Load(object sender, EventArgs e)
		{
			UstawRozmiarOkna();

			// Regular-style copies of the form and menu fonts are stored in ParProg.
			ParProg.FontFrm = new Font(this.Font, FontStyle.Regular);
			ParProg.FontMnu = new Font(mnuForms.Font, FontStyle.Regular);

			// szerokość menu użytkownika
			string odczyt = FunReg.ProgSubKeyRead("Menu użytkownika", "Szerokosc", "190");
			// The registry value defaults to "190". Convert.ToInt32 throws if the stored text is
			// not a number. Only a positive width is applied, so 0 leaves the designer width of
			// 196.
			ParProg.TreeMenuSzerokosc = Convert.ToInt32(odczyt);
			if (ParProg.TreeMenuSzerokosc > 0) panTree.Width = ParProg.TreeMenuSzerokosc;

			// panele edycji
			panPanel.Visible = false;
			// Hiding the panels also hides their splitters through the VisibleChanged handlers.
			panWczytaj.Visible = false;

			// *** tree view ***
			toolTree.Visible = false;

			// *** status bar ***
			statusEmpty.Text = string.Empty;
			// With Spring on and AutoSize off, statusEmpty takes all free width, which pushes
			// statusRight to the right end of the status bar.
			statusEmpty.Spring = true;
			statusEmpty.AutoSize = false;
		}

		/// <summary>
		/// Chooses between maximized and a stored normal size. The two conditions are exact
		/// complements, so exactly one branch runs.
		/// </summary>
		private void UstawRozmiarOkna()
		{
			// Either dimension below 1024x768 maximizes the window: 1280x700 gives Maximized, and
			// so does 800x900.
			if (ParProg.OknoStartSzer < 1024 | ParProg.OknoStartWys < 768)
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else if (ParProg.OknoStartSzer >= 1024 & ParProg.OknoStartWys >= 768)
			{
				// Example: 1280x1024 gives a Normal window of that size. The location is kept from
				// the designer unless X or Y is positive.
				this.WindowState = FormWindowState.Normal;
				this.Size = new System.Drawing.Size(ParProg.OknoStartSzer, ParProg.OknoStartWys);
				// A stored position of (0,0) is treated as "no position", so the window is placed
				// by the system instead.
				if (ParProg.OknoStartX > 0 | ParProg.OknoStartY > 0)
					this.Location = new Point(ParProg.OknoStartX, ParProg.OknoStartY);
			}
		}

		/// <summary>
		/// The order matters: licence, temporary file cleanup, login, structure update, user data,
		/// then the tree. A failed licence or login closes the form; a failed structure update
		/// leaves the window open but empty.
		/// </summary>
		private void mdiMenu_Shown(object sender, EventArgs e)
		{
			// *** LICENCJA i AKTYWACJA ***
			if (!FunLic.Sprawdz(this)) { this.Close(); return; }
			// *** USUWANIE PLIKÓW tymczasowych ORAZ logowanie ***
			SystemFunctions.UsunPlikiTmp();
			// FunBaza.Login is the same call statusUser_Click uses for switching users.
			if (FunBaza.Login())
			{
				// Repaints the form before the structure update, which may take a while or show
				// its own dialogs.
				this.Update();
				// *** AKTUALIZACJA DANYCH BAZOWYCH ***
				if (FunBaza.AktualizacjaStruktury(this))
				{
					// Wait cursor for reading the user and building the tree; reset at the end of
					// this block.
					Cursor.Current = Cursors.WaitCursor;
					this.Update();

					// The Widoki submenu is offered only for the "Premium" program version;
					// TreeMenuPopulate applies the same check to its tree nodes.
					if (ParProg.ProgramWersja != "Premium") mnuKartotekaWidoki.Visible = false;

					// parametry aktualnego zalogowania
					statusMenu.Items[("statusUser")].Text = ParBaza.BazaPolaczenie + " / " + ParBaza.UserNazwa;
					// The user record and report settings are read after the status text is set,
					// using the login from the successful Login.
					ParBaza.OdczytUser(ParBaza.UserLogin);
					ParBaza.OdczytRaport();

					// jeśli użytkownik jest administratorem
					if (ParBaza.UserAdmin)
					{
						// *** TREE VIEW ***
						toolTree.Visible = true;
					}
					else
					{
						// A non-admin is forced out of admin mode before UstawAdminTryb, so the
						// admin-only menu items end up hidden even if admin mode was last used.
						toolTree.Visible = false;
						ParProg.TrybAdmin = false;
					}
					// Must run after TrybAdmin is settled, because it sets menu visibility from
					// TrybAdmin and UserAdmin.
					UstawAdminTryb();

					// odczyt parametrów programu przypisanych do użytkownika
					ParProg.OdczytUser();

					// tree menu
					List<string> tree_rozwiniete = new List<string>();
					// An empty list means no node is recorded as collapsed, so every root expands
					// before the stored look is applied.
					TreeMenuPopulate(tree_rozwiniete);
					// The stored look from "Menu użytkownika" is applied over the freshly built
					// tree.
					SystemFunctions.WygladTreeMenuOdczyt("Menu użytkownika", treeMenu);
					// The top menu is rebuilt from the tree, so it must follow TreeMenuPopulate.
					TreeMenuToTopMenu(treeMenu, mnuKartotekaRejestry, mnuKartotekaUzytkownicy);

					Cursor.Current = Cursors.Default;
				}
			}
			else { Close(); }
		}

		#region TreeView Menu i Procedury 

		#region wypełnianie TreeView

		//*** wypełnienie tree menu ***
		private void TreeMenuPopulate(List<string> lista)
		{
			// aktualny w tree menu element
			string aktnodetag = "";
			// The selected tag is remembered so the FunProg builders and the Widoki nodes below
			// can reselect the same element after the rebuild.
			if (treeMenu.SelectedNode != null && treeMenu.SelectedNode.Tag != null)
				aktnodetag = treeMenu.SelectedNode.Tag.ToString();

			// wypełnienie
			treeMenu.Nodes.Clear();
			// Nodes are cleared before BeginUpdate, and drawing resumes at EndUpdate at the end of
			// the fill.
			treeMenu.BeginUpdate();

			// One bold font object is shared by all root nodes.
			Font nodeFontBold = new Font(treeMenu.Font, FontStyle.Bold);

			//*** archiwum ***
			TreeNode node_rejestry = new TreeNode();
			node_rejestry.Name = "Rejestry";
			node_rejestry.Text = "Rejestry";
			// "pdx0" is the register root's tag. TreeNodeRefresh and MenuTreeItemWlas look for it,
			// and the "p" prefix sends it to the register form in user mode.
			node_rejestry.Tag = "pdx0";
			node_rejestry.NodeFont = nodeFontBold;
			treeMenu.Nodes.Add(node_rejestry);
			// wygląd tree menu
			FunProg.TreeMenuRejestry(treeMenu, node_rejestry, aktnodetag, lista);
			// lista holds full paths with a flag character appended; an entry ending in "0" marks
			// a collapsed node. Example: "Rejestry0" in the list collapses this root, while its
			// absence expands it.
			if (lista.IndexOf(node_rejestry.FullPath + "0") >= 0) node_rejestry.Collapse();
			else node_rejestry.Expand();

			//*** użytkownicy ***
			TreeNode node_users = new TreeNode();
			node_users.Name = "Użytkownicy";
			node_users.Text = "Użytkownicy";
			node_users.Tag = "pux0";
			node_users.NodeFont = nodeFontBold;
			treeMenu.Nodes.Add(node_users);
			// wygląd tree menu
			FunProg.TreeMenuUzytkownicy(treeMenu, node_users, aktnodetag, lista);
			// Same collapse rule for the users root, for example "Użytkownicy0".
			if (lista.IndexOf(node_users.FullPath + "0") >= 0) node_users.Collapse();
			else node_users.Expand();

			// The archival units root is built only in admin mode; in user mode Premium users get
			// the Widoki folder instead.
			if (ParProg.TrybAdmin)
			{
				//*** jednostki ***
				TreeNode node_dokumenty = new TreeNode();
				node_dokumenty.Name = "Dokumenty";
				node_dokumenty.Text = "Jednostki archiwalne";
				node_dokumenty.Tag = "psx0";
				node_dokumenty.NodeFont = nodeFontBold;
				treeMenu.Nodes.Add(node_dokumenty);
				// wygląd tree menu
				FunProg.TreeMenuDokumenty(treeMenu, node_dokumenty, aktnodetag, lista);
				if (lista.IndexOf(node_dokumenty.FullPath + "0") >= 0) node_dokumenty.Collapse();
				else node_dokumenty.Expand();
			}
			else
			{
				// dodać Widoki pracy
				if (ParProg.ProgramWersja == "Premium")
				{
					// podfolder Widoków wykorzystania aplikacji
					TreeNode node_widoki = new TreeNode();
					node_widoki.Name = "Widoki";
					node_widoki.Text = "Widoki";
					node_widoki.Tag = "wid0";
					treeMenu.Nodes.Add(node_widoki);
					// The Widoki nodes are not built by FunProg, so their selection is restored
					// here by comparing tags.
					if (aktnodetag == node_widoki.Tag.ToString()) treeMenu.SelectedNode = node_widoki;

					// widoki parametrów archiwów
					TreeNode node_wpole = new TreeNode();
					node_wpole.Name = "Parametry archiwów";
					node_wpole.Text = "Parametry archiwów";
					node_wpole.Tag = "wpo0";
					node_widoki.Nodes.Add(node_wpole);
					if (aktnodetag == node_wpole.Tag.ToString()) treeMenu.SelectedNode = node_wpole;

					// widoki załączonych plików
					TreeNode node_wpliki = new TreeNode();
					node_wpliki.Name = "Załączone pliki";
					node_wpliki.Text = "Załączone pliki";
					node_wpliki.Tag = "wpl0";
					node_widoki.Nodes.Add(node_wpliki);
					if (aktnodetag == node_wpliki.Tag.ToString()) treeMenu.SelectedNode = node_wpliki;

					// widoki obiegowe dokumentów
					TreeNode node_wobieg = new TreeNode();
					node_wobieg.Name = "Historia, udostępnianie";
					node_wobieg.Text = "Historia, udostępnianie";
					node_wobieg.Tag = "wob0";
					node_widoki.Nodes.Add(node_wobieg);
					if (aktnodetag == node_wobieg.Tag.ToString()) treeMenu.SelectedNode = node_wobieg;
				}
			}

			// koniec wypełniania tree
			treeMenu.EndUpdate();
			// From here on, selections open forms. On the first fill the flag is still true during
			// the fill, so restoring a selection there opens nothing.
			blok_after = false;
		}

		//*** odświeżenie tree menu ***
		public void OdswiezTree()
		{
			// nazwane jako aktualne
			List<string> lista = new List<string>();
			// Records expansion state as FullPath plus a flag, in the format TreeMenuPopulate
			// reads, so a refresh keeps collapsed branches collapsed.
			SystemFunctions.TreeViewToList(treeMenu, ref lista);
			// perform the updates
			SystemFunctions.LockWindowUpdate(treeMenu.Handle);
			// zapełnienie tree menu
			TreeMenuPopulate(lista);
			// Forces the repaint before LockWindowUpdate(IntPtr.Zero) releases the lock on
			// drawing.
			treeMenu.Update();
			// wyłączenie blokady
			SystemFunctions.LockWindowUpdate(IntPtr.Zero);
		}

		//*** wyświetlenie menu tree-view ***
		private void menuTree2Odswiez_Click(object sender, System.EventArgs e)
		{
			// Rebuilds the tree and keeps its expansion state; F5 and the user-mode Odśwież item
			// do the same.
			OdswiezTree();
		}

		#endregion

		#region mouseCLICK, dwoubleCLICK, keyDOWN 

		//*** zmiana formularza ***
		private void treeMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Right-click: sets blok_after so the selection change that follows opens no form. In
			// admin mode menuTree is shaped for the node; in user mode the node is selected and
			// mnuTreeUser is shown.
			if (e.Button == MouseButtons.Right)
			{
				blok_after = true;
				if (e.Node != null)
				{
					// Stored for the click handlers, which run after this method has returned.
					right_aktnode = e.Node;
	
					if (ParProg.TrybAdmin)
					{
						#region TRYB ADMINISTRATORA

						// --- tryb ADMINISTRATORA ---
						MenuTreeItemRozwin.Text = "Rozwiń";
						// "Rozwiń" is enabled only for nodes with children and reads "Zwiń" when
						// the node is already expanded.
						if (e.Node.Nodes.Count > 0)
						{
							MenuTreeItemRozwin.Enabled = true;
							if (e.Node.IsExpanded) MenuTreeItemRozwin.Text = "Zwiń";
						}
						else MenuTreeItemRozwin.Enabled = false;
						// Every optional item is hidden first, and each branch below shows only
						// its own subset, so no item keeps state from the previous right-click.
						MenuTreeItemNowy.Visible = false;
						MenuTreeItemNowaGrupa.Visible = false;
						MenuTreeItemUsun.Visible = false;
						MenuTreeItemNazwa.Visible = false;
						MenuTreeItemSep2.Visible = false;
						MenuTreeItemWlas.Visible = false;

						// rodzaj mode: sub-nazwa nadrzędna
						string nazwa = e.Node.Name;
						// uwaga, tu dodano if bo wystapił wyjątek
						string mode = "";
						// mode is the first two tag characters: "rd12" gives "rd" (register) and
						// "gd3" gives "gd" (register group). A node with no tag gets "" and is
						// handled by the name checks.
						if (e.Node.Tag != null) mode = e.Node.Tag.ToString().Substring(0, 2);

						// szukanie węzła rodzica
						TreeNode nodeParent = e.Node;
						while (nodeParent.Parent != null) nodeParent = nodeParent.Parent;
						// The root's Name decides which area a group or other inner node belongs
						// to.
						string nodeParentNazwa = nodeParent.Name;

						// Check order matters: item kinds rd, ru and rs come first, then the roots
						// by Name, then anything else under a root. So a "gd3" node under Rejestry
						// reaches the third branch.
						if (mode == "rd")
						{
							//*** REJESTRY - właściwości
							MenuTreeItemNowy.Visible = false;
							MenuTreeItemNowaGrupa.Visible = false;
							MenuTreeItemUsun.Visible = true;
							MenuTreeItemNazwa.Visible = true;
							MenuTreeItemSep2.Visible = true;
							MenuTreeItemWlas.Visible = true;

							MenuTreeItemWlas.Text = "Właściwości";
							MenuTreeItemNazwa.Text = "Zmień nazwę rejestru";
							MenuTreeItemUsun.Text = "Usuń rejestr";

							// The menu appears at the click point in treeMenu coordinates.
							menuTree.Show(treeMenu, e.Location);
						}
						else if (nazwa == "Rejestry")
						{
							MenuTreeItemNowy.Text = "Nowy rejestr";
							MenuTreeItemNowaGrupa.Text = "Nowa grupa rejestrów";
							MenuTreeItemUsun.Text = "Usuń grupę rejestrów";

							MenuTreeItemNowy.Visible = true;
							MenuTreeItemNowaGrupa.Visible = true;
							MenuTreeItemWlas.Visible = true;

							MenuTreeItemSep2.Visible = true;
							MenuTreeItemWlas.Text = "Słownik rejestrów";

							menuTree.Show(treeMenu, e.Location);
						}
						else if (nodeParentNazwa == "Rejestry")
						{
							MenuTreeItemNowy.Text = "Nowy rejestr";
							MenuTreeItemUsun.Text = "Usuń grupę rejestrów";
							MenuTreeItemNazwa.Text = "Zmień nazwę grupy rejestrów";

							// A register group can take a new register. Other non-item nodes under
							// the root get Właściwości, which falls through to DialogWlasciwosci.
							if (mode == "gd") MenuTreeItemNowy.Visible = true;
							else { MenuTreeItemSep2.Visible = true; MenuTreeItemWlas.Text = "Właściwości"; MenuTreeItemWlas.Visible = true; }
							MenuTreeItemUsun.Visible = true;
							MenuTreeItemNazwa.Visible = true;

							menuTree.Show(treeMenu, e.Location);
						}
						else if (mode == "ru")
						{
							//*** UŻYTKOWNICY - właściwości
							MenuTreeItemNowy.Visible = false;
							MenuTreeItemNowaGrupa.Visible = false;
							MenuTreeItemUsun.Visible = true;
							MenuTreeItemNazwa.Visible = true;
							MenuTreeItemSep2.Visible = true;
							MenuTreeItemWlas.Visible = true;

							MenuTreeItemWlas.Text = "Właściwości";
							MenuTreeItemNazwa.Text = "Zmień nazwę użytkownika";
							MenuTreeItemUsun.Text = "Usuń użytkownika";

							menuTree.Show(treeMenu, e.Location);
						}
						else if (nazwa == "Użytkownicy")
						{
							MenuTreeItemNowy.Text = "Nowy użytkownik";
							MenuTreeItemNowaGrupa.Text = "Nowa grupa użytkowników";
							MenuTreeItemUsun.Text = "Usuń grupę użytkowników";

							MenuTreeItemNowy.Visible = true;
							MenuTreeItemNowaGrupa.Visible = true;
							MenuTreeItemWlas.Visible = true;

							MenuTreeItemSep2.Visible = true;
							MenuTreeItemWlas.Text = "Słownik użytkowników";

							menuTree.Show(treeMenu, e.Location);
						}
						else if (nodeParentNazwa == "Użytkownicy")
						{
							MenuTreeItemNowy.Text = "Nowy użytkownik";
							MenuTreeItemUsun.Text = "Usuń grupę użytkowników";
							MenuTreeItemNazwa.Text = "Zmień nazwę grupy użytkowników";

							// Same pattern for users: a "gu" group can take a new user, other
							// nodes get Właściwości.
							if (mode == "gu") MenuTreeItemNowy.Visible = true;
							else { MenuTreeItemSep2.Visible = true; MenuTreeItemWlas.Visible = true; MenuTreeItemWlas.Text = "Właściwości"; }
							MenuTreeItemUsun.Visible = true;
							MenuTreeItemNazwa.Visible = true;

							menuTree.Show(treeMenu, e.Location);
						}
						else if (mode == "rs")
						{
							//*** JEDNOSTKI - właściwości
							MenuTreeItemNowy.Visible = false;
							MenuTreeItemNowaGrupa.Visible = false;
							MenuTreeItemUsun.Visible = true;
							MenuTreeItemNazwa.Visible = true;
							MenuTreeItemSep2.Visible = true;
							MenuTreeItemWlas.Visible = true;

							MenuTreeItemWlas.Text = "Właściwości";
							MenuTreeItemNazwa.Text = "Zmień nazwę jednostki";
							MenuTreeItemUsun.Text = "Usuń jednostkę";

							menuTree.Show(treeMenu, e.Location);
						}
						else if (nazwa == "Dokumenty")
						{
							MenuTreeItemNowy.Text = "Nowa jednostka archiwalna";
							MenuTreeItemNowaGrupa.Text = "Nowa grupa jednostek";
							MenuTreeItemUsun.Text = "Usuń grupę jednostek";

							MenuTreeItemNowy.Visible = true;
							MenuTreeItemNowaGrupa.Visible = true;
							MenuTreeItemWlas.Visible = true;

							MenuTreeItemSep2.Visible = true;
							MenuTreeItemWlas.Text = "Słownik jednostek";

							menuTree.Show(treeMenu, e.Location);
						}
						else if (nodeParentNazwa == "Dokumenty")
						{
							MenuTreeItemNowy.Text = "Nowa jednostka archiwalna";
							MenuTreeItemNazwa.Text = "Zmień nazwę grupy jednostek";
							MenuTreeItemUsun.Text = "Usuń grupę dokumentacji";

							// Same pattern for archival units with the "gs" group prefix.
							// Dokumenty is matched by Name because the root's Text is "Jednostki
							// archiwalne".
							if (mode == "gs") MenuTreeItemNowy.Visible = true;
							else { MenuTreeItemSep2.Visible = true; MenuTreeItemWlas.Text = "Właściwości"; MenuTreeItemWlas.Visible = true; }
							MenuTreeItemUsun.Visible = true;
							MenuTreeItemNazwa.Visible = true;

							menuTree.Show(treeMenu, e.Location);
						}
						#endregion
					}
					else
					{
						#region TRYB UŻYTKOWNIKA

						// The block is cleared before selecting, so this assignment fires
						// AfterSelect, and TreeNodeRefresh opens the node's register form.
						blok_after = false;
						treeMenu.SelectedNode = e.Node;

						// If BeforeSelect cancelled the change because the open document may not
						// be closed, the selection stays elsewhere and no menu is shown.
						if (e.Node == treeMenu.SelectedNode)
						{
							// --- tryb UŻYTKOWNIKA ---

							mnuTreeUserRozwin.Text = "Rozwiń";
							if (e.Node.Nodes.Count > 0)
							{
								mnuTreeUserRozwin.Enabled = true;
								if (e.Node.IsExpanded) mnuTreeUserRozwin.Text = "Zwiń";
							}
							else mnuTreeUserRozwin.Enabled = false;

							mnuTreeUser.Show(treeMenu, e.Location);
						}
						#endregion
					}
				}
				// Cleared whatever branch ran, so the next left-click selects normally.
				blok_after = false;
			}
		}

		//*** wyświetlenie właściwości ***
		private void treeMenu_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			// Properties dialogs are available only in admin mode.
			if (!ParProg.TrybAdmin) return;

			if (treeMenu.SelectedNode != null)
			{
				// The double-clicked node is already selected, so it becomes the context node for
				// DialogWlasciwosci.
				right_aktnode = treeMenu.SelectedNode;
				DialogWlasciwosci();
			}
		}

		/// <summary>
		/// Opens the modal properties dialog that matches the node's tag prefix (rd, ru or rs);
		/// other tags do nothing. The node is highlighted while the dialog is open, and OK rebuilds
		/// the tree.
		/// </summary>
		private void DialogWlasciwosci()
		{
			if (right_aktnode.Tag.ToString().Substring(0, 2) == "rd")
			{
				//*** właściwości rejestru ***
				right_aktnode.BackColor = SystemColors.MenuHighlight;
				right_aktnode.ForeColor = SystemColors.HighlightText;
				// The id follows the three-character prefix: "rdx15" gives 15.
				int rej = Convert.ToInt32(right_aktnode.Tag.ToString().Substring(3));
				Form dlgX = new dlgWlasRejestr(rej, right_aktnode.Text);
				// The dialog opens to the right of the tree, 20 px past its width; the user and
				// unit dialogs use slightly different offsets.
				dlgX.Left = this.Left + treeMenu.Width + 20;
				dlgX.Top = this.Top + 70;
				dlgX.ShowDialog(this);
				if (dlgX.DialogResult == DialogResult.OK)
				{
					OdswiezTree();
				}
				right_aktnode.ForeColor = SystemColors.WindowText;
				right_aktnode.BackColor = SystemColors.Window;
			}
			else if (right_aktnode.Tag.ToString().Substring(0, 2) == "ru")
			{
				//*** właściwości użytkownika ***
				right_aktnode.BackColor = SystemColors.MenuHighlight;
				right_aktnode.ForeColor = SystemColors.HighlightText;
				int user = Convert.ToInt32(right_aktnode.Tag.ToString().Substring(3));
				Form dlgX = new dlgWlasUser(user);
				dlgX.Left = this.Left + treeMenu.Width + 20;
				dlgX.Top = this.Top + 80;
				dlgX.ShowDialog(this);
				if (dlgX.DialogResult == DialogResult.OK)
				{
					OdswiezTree();
				}
				right_aktnode.ForeColor = SystemColors.WindowText;
				right_aktnode.BackColor = SystemColors.Window;
			}
			else if (right_aktnode.Tag.ToString().Substring(0, 2) == "rs")
			{
				//*** właściwości Jednostki ***
				right_aktnode.BackColor = SystemColors.MenuHighlight;
				right_aktnode.ForeColor = SystemColors.HighlightText;
				int dok = Convert.ToInt32(right_aktnode.Tag.ToString().Substring(3));
				Form dlgX = new dlgWlasDok(dok, right_aktnode.Text);
				dlgX.Left = this.Left + treeMenu.Width + 30;
				dlgX.Top = this.Top + 100;
				dlgX.ShowDialog(this);
				if (dlgX.DialogResult == DialogResult.OK)
				{
					OdswiezTree();
				}
				right_aktnode.ForeColor = SystemColors.WindowText;
				right_aktnode.BackColor = SystemColors.Window;
			}
		}

		#endregion

		#region wywołanie form_MDI

		//*** po wybraniu z tree-view formularza ***
		private void TreeNodeRefresh(TreeNode node)
		{
			// Opens or refills the child form for a node. In user mode, nodes whose tag starts
			// with p, r or g load the register form; otherwise only the three view nodes, matched
			// by text, open karWIDOK.
			if (node != null)
			{
				// bieżący node ...
				treeMenu.SelectedNode = node;
				// mode, id=0, nazwa formularza, wszystkie nazwy
				string mode = node.Tag.ToString().Substring(0, 1);
				// id is set for p and r nodes and m2_typ for g nodes, both parsed from index 3 of
				// mt; the other one stays 0. mt and wynik come from FunProg helpers for this node.
				int id = 0;
				int m2_typ = 0;
				string mt = FunProg.TreeMenuNodeTag(node);
				int wynik = FunProg.TreeMenuNodeStatus(node);

				// rejestrowe archiwa użytkownika
				if (!ParProg.TrybAdmin & (mode == "p" | mode == "r" | mode == "g"))
				{
					// id rejestru lub użytkownika
					if (mode == "g") m2_typ = Convert.ToInt32(mt.Substring(3));
					else id = Convert.ToInt32(mt.Substring(3));

					// typ rejestru to d=dzienne, u=lub użytkowników
					string m2 = mt.Substring(1, 1);
					// rodzaj rejestru to x/s/r
					string m4 = mt.Substring(2, 1);
					// info z tooltiptext w tree menu
					string wnazwa = node.ToolTipText;
					// ustalenie rejestrów użytkowników do operacji masowych
					if (m2 == "d" | m2 == "u")
					{
						// ustalanie wszystkich rejestrów użytkowników w grupie
						string info_rejestry = "";
						// Collects the distinct register ids of r-tagged children and
						// grandchildren; grandchild tags are cut at the first "_". Example:
						// children "rdx3" and "rdx5" with grandchild "rdx3_2" give "3,5".
						foreach (TreeNode xnode in node.Nodes)
						{
							if (xnode.Tag.ToString().Substring(0, 1) == "r")
							{
								// Wrapping both sides in commas makes the match exact: ",3,5,"
								// contains ",3," but ",13," does not.
								if (("," + info_rejestry + ",").IndexOf("," + xnode.Tag.ToString().Substring(3) + ",") == -1)
									info_rejestry += xnode.Tag.ToString().Substring(3) + ",";
							}
							foreach (TreeNode xnodexx in xnode.Nodes)
							{
								if (xnodexx.Tag.ToString().Substring(0, 1) == "r")
								{
									string tag = xnodexx.Tag.ToString();
									// A grandchild tag such as "rdx3_2" becomes "rdx3" before its
									// id is taken.
									if (tag.IndexOf("_") > 0) tag = tag.Substring(0, tag.IndexOf("_"));
									if (("," + info_rejestry + ",").IndexOf("," + tag.Substring(3) + ",") == -1)
										info_rejestry += tag.Substring(3) + ",";
								}
							}
						}
						// Drops the trailing comma; an empty list stays "".
						if (info_rejestry.Length > 0) info_rejestry = info_rejestry.Substring(0, info_rejestry.Length - 1);

						//*** wywołanie formularza danych rejestru ***
						bool ctrlDown = (ModifierKeys == Keys.Control);

						// Kept in a field so later code can tell which node the register form
						// shows.
						akt_treemenu_tag = node.Tag.ToString();
						// A register form the user closed is disposed but still referenced, as
						// the view form below may be; it is built anew.
						if (form_dok != null && form_dok.IsDisposed) form_dok = null;
						// An open register form is only refilled through UstawRejestr; a new one
						// is built only when none exists.
						if (form_dok == null)
						{
							// Painting is locked while the maximized child is created and filled,
							// and released at the end of this block.
							SystemFunctions.LockWindowUpdate(this.Handle);
							// "karARDOK" keeps a child of that name open. DokumentyMoznaZamknac
							// and the print handler cast the child named "karARDOK" to karARDOK,
							// so that name must belong only to karARDOK.
							ZamknijOknaMDI("karARDOK");
							// nowy mdi
							form_dok = new karARDOK(panWczytaj, this, panPanel, treeMenu, id, akt_treemenu_tag, node.Text, node.FullPath, mode, m2_typ, m2, m4, wynik, wnazwa, info_rejestry);
							// ustaw parent MDI
							form_dok.MdiParent = this;
							// rozmiary okna
							form_dok.Width = this.Width;
							// Sized to the parent before maximizing, so the first layout already
							// has the full area.
							form_dok.Height = this.Height;
							form_dok.WindowState = FormWindowState.Maximized;
							form_dok.Show();
							// wypełnienie formularza karARDOK
							form_dok.UstawRejestr(id, akt_treemenu_tag, node.Text, node.FullPath, mode, m2_typ, m2, m4, wynik, wnazwa, info_rejestry, ctrlDown);
							// UstawRejestr runs after Show, with the Ctrl state from the moment of
							// selection.
							form_dok.Update();
							this.Update();
							SystemFunctions.LockWindowUpdate(IntPtr.Zero);
						}
						else
						{
							// wypełnienie formularza karARDOK
							form_dok.UstawRejestr(id, akt_treemenu_tag, node.Text, node.FullPath, mode, m2_typ, m2, m4, wynik, wnazwa, info_rejestry, ctrlDown);
							// Refilled with the same arguments as a new form, so both paths show
							// the same data.
							form_dok.Show();
						}
					}
				}
				else
				{
					// The view nodes are matched by display text; SelectedNode was set to node at
					// the top of this method.
					if (treeMenu.SelectedNode.Text == "Parametry archiwów" |
						treeMenu.SelectedNode.Text == "Załączone pliki" |
						treeMenu.SelectedNode.Text == "Historia, udostępnianie")
					{
						// A view form closed by the user is disposed but still referenced, so it
						// is dropped and rebuilt below.
						if (form_wid != null && form_wid.IsDisposed) form_wid = null;

						// --- uruchomienie widoku ---				

						// wszystkie rejestry
						string info_rejestry = "";
						// A view gets every register under the "pdx0" root, collected with the
						// same de-duplication as for groups.
						TreeNode nodeRejestry = null;
						foreach (TreeNode xnode in treeMenu.Nodes)
						{
							if (xnode.Tag.ToString() == "pdx0") { nodeRejestry = xnode; break; };
						}
						if (nodeRejestry != null)
						{
							foreach (TreeNode xnode in nodeRejestry.Nodes)
							{
								if (xnode.Tag.ToString().Substring(0, 1) == "r")
								{
									if (("," + info_rejestry + ",").IndexOf("," + xnode.Tag.ToString().Substring(3) + ",") == -1)
										info_rejestry += xnode.Tag.ToString().Substring(3) + ",";
								}
								foreach (TreeNode xnode_rt in xnode.Nodes)
								{
									if (xnode_rt.Tag.ToString().Substring(0, 1) == "r")
									{
										string tag = xnode_rt.Tag.ToString();
										// Suffixes after "_" are cut, as in the register branch.
										if (tag.IndexOf("_") > 0) tag = tag.Substring(0, tag.IndexOf("_"));
										if (("," + info_rejestry + ",").IndexOf("," + tag.Substring(3) + ",") == -1)
											info_rejestry += tag.Substring(3) + ",";
									}
								}
							}
						}
						// Trailing comma removed; no registers gives "".
						if (info_rejestry.Length > 0) info_rejestry = info_rejestry.Substring(0, info_rejestry.Length - 1);

						// wywołanie formularza
						if (form_wid == null)
						{
							SystemFunctions.LockWindowUpdate(this.Handle);
							// An empty name matches no cached form, so all three children are
							// closed before the view is built.
							ZamknijOknaMDI("");
							// nowy mdi
							form_wid = new karWIDOK(panWczytaj, panPanel, treeMenu, treeMenu.SelectedNode.Text);
							// ustaw parent MDI
							form_wid.MdiParent = this;
							// rozmiary okna
							form_wid.Width = this.Width;
							form_wid.Height = this.Height;
							form_wid.WindowState = FormWindowState.Maximized;
							form_wid.Show();
							// zbudowanie formularza
							form_wid.UstawWidok(treeMenu.SelectedNode.Text, info_rejestry);
							// Repaint before the lock on drawing is released.
							this.Update();
							SystemFunctions.LockWindowUpdate(IntPtr.Zero);
						}
						else
						{
							// The existing view is rebuilt for the chosen node and brought in
							// front of other children.
							form_wid.UstawWidok(treeMenu.SelectedNode.Text, info_rejestry);
							form_wid.Show();
							form_wid.BringToFront();
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the Kartoteka submenus from the tree. Each item keeps its node's Tag so the
		/// click handlers can select that node again; the submenus are cleared first so repeated
		/// calls do not duplicate items.
		/// </summary>
		private void TreeMenuToTopMenu(TreeView tree, ToolStripMenuItem mnuKar, ToolStripMenuItem mnuUzyt)
		{
			mnuKar.DropDownItems.Clear();
			mnuUzyt.DropDownItems.Clear();
			foreach (TreeNode node in tree.Nodes)
			{
				// Rejestry
				if (node.Text == "Rejestry")
				{
					// The root tag is kept on the menu item itself.
					mnuKar.Tag = node.Tag;
					foreach (TreeNode xnode in node.Nodes)
					{
						if (xnode.Tag.ToString().Substring(0, 1) == "r")
						{
							// The prefix is empty, so nested registers appear flush with the
							// top-level ones.
							string ident = "";
							mnuKar.DropDownItems.Add(ident + xnode.Text);
							mnuKar.DropDownItems[mnuKar.DropDownItems.Count - 1].Image = global::DMSArchiw.Properties.Resources.kartoteka;
							mnuKar.DropDownItems[mnuKar.DropDownItems.Count - 1].Tag = xnode.Tag;
						}
						foreach (TreeNode xnodem in xnode.Nodes)
						{
							if (xnodem.Tag.ToString().Substring(0, 1) == "r")
							{
								string ident = "";
								// Registers inside groups are listed too, one level deep, with the
								// same icon.
								mnuKar.DropDownItems.Add(ident + xnodem.Text);
								mnuKar.DropDownItems[mnuKar.DropDownItems.Count - 1].Image = global::DMSArchiw.Properties.Resources.kartoteka;
								mnuKar.DropDownItems[mnuKar.DropDownItems.Count - 1].Tag = xnodem.Tag;
							}
						}
					}
				}
				// Użytkownicy
				if (node.Text == "Użytkownicy")
				{
					// Users are handled like registers, except for the extra check on
					// grandchildren below.
					mnuUzyt.Tag = node.Tag;
					foreach (TreeNode xnode in node.Nodes)
					{
						if (xnode.Tag.ToString().Substring(0, 1) == "r")
						{
							mnuUzyt.DropDownItems.Add(xnode.Text);
							mnuUzyt.DropDownItems[mnuUzyt.DropDownItems.Count - 1].Image = global::DMSArchiw.Properties.Resources.uzytkownik;
							mnuUzyt.DropDownItems[mnuUzyt.DropDownItems.Count - 1].Tag = xnode.Tag;
						}
						foreach (TreeNode xnodem in xnode.Nodes)
						{
							// A grandchild user is listed only when its third tag character is
							// "x"; other variants of a user node are skipped.
							if (xnodem.Tag.ToString().Substring(0, 1) == "r" & xnodem.Tag.ToString().Substring(2, 1) == "x")
							{
								mnuUzyt.DropDownItems.Add(xnodem.Text);
								mnuUzyt.DropDownItems[mnuUzyt.DropDownItems.Count - 1].Image = global::DMSArchiw.Properties.Resources.uzytkownik;
								mnuUzyt.DropDownItems[mnuUzyt.DropDownItems.Count - 1].Tag = xnodem.Tag;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// The splitter follows its panel, so a hidden panel leaves no stray splitter.
		/// </summary>
		private void panPanel_VisibleChanged(object sender, EventArgs e)
		{
			splitPanel.Visible = panPanel.Visible;
		}

		/// <summary>
		/// Same pairing for the help panel and its splitter.
		/// </summary>
		private void panWczytaj_VisibleChanged(object sender, EventArgs e)
		{
			splitWczytaj.Visible = panWczytaj.Visible;
		}

		/// <summary>
		/// Switches to admin mode. It closes every child form and hides both panels, then rebuilds
		/// the tree from an empty list, so every root starts expanded before the stored look is
		/// applied.
		/// </summary>
		private void mnuWidokTrybAdmin_Click(object sender, System.EventArgs e)
		{
			ZamknijOknaMDI("");
			panPanel.Visible = false; // wyłącz panel z PDF-em i warstami pomocy
			panWczytaj.Visible = false; // wyłącz panel cmpWczytaj
			// Set before TreeMenuPopulate so the units root is built and the Widoki folder is not.
			ParProg.TrybAdmin = true;
			treeMenu.Update(); // czyszczenie tree-view: by nie bylo "sladow"
			// powtórne wypełnienie tree-view
			List<string> tree_rozwiniete = new List<string>();
			TreeMenuPopulate(tree_rozwiniete);
			// specjalny wygłąd dla tego drzewa
			SystemFunctions.WygladTreeMenuOdczyt("Menu użytkownika", treeMenu);
			// zamknięcie form-dokumentów
			if (form_dok != null) form_dok.Close();
			this.Update();
			// ustawienie trybu administratora
			UstawAdminTryb();
		}

		/// <summary>
		/// Tools and report items follow TrybAdmin, while the mode-switch items follow UserAdmin,
		/// so an admin in user mode can still switch back.
		/// </summary>
		private void UstawAdminTryb()
		{
			mnuNarzedziaBazy.Visible = ParProg.TrybAdmin;
			mnuNarzedziaParBazy.Visible = ParProg.TrybAdmin;
			mnuNarzedziaSep2.Visible = ParProg.TrybAdmin;
			mnuNarzedziaArchiwizator.Visible = ParProg.TrybAdmin;
			mnuNarzedziaSep3.Visible = ParProg.TrybAdmin;

			mnuWidokSep1.Visible = ParBaza.UserAdmin;
			mnuWidokTrybAdmin.Visible = ParBaza.UserAdmin;
			mnuWidokTrybUser.Visible = ParBaza.UserAdmin;

			mnuRapRejestry.Visible = ParProg.TrybAdmin;
			mnuRapDokumenty.Visible = ParProg.TrybAdmin;
			mnuRapUzytkownicy.Visible = ParProg.TrybAdmin;
			mnuRapSep2.Visible = ParProg.TrybAdmin;

			if (ParProg.TrybAdmin)
			{
				toolTreeTryb.Text = "Tryb administratora";
				// Entering admin mode also opens the help panel by calling the help handler
				// directly.
				this.menuPomocSpis_Click(null, EventArgs.Empty);
			}
			else
			{
				toolTreeTryb.Text = "Tryb użytkownika";
				// User mode hides the help panel opened for admin mode.
				panWczytaj.Visible = false;
			}
		}

		/// <summary>
		/// Switches to user mode. Unlike the admin switch it keeps the expansion state through
		/// OdswiezTree and leaves child forms open.
		/// </summary>
		private void mnuWidokTrybUser_Click(object sender, System.EventArgs e)
		{
			// Cleared before the refresh so the rebuilt tree drops the units root and gains the
			// Widoki folder.
			ParProg.TrybAdmin = false;
			treeMenu.Update(); // czyszczenie tree-view: by nie bylo "sladow"
			// powtórne wypełnienie tree-view
			this.OdswiezTree();
			SystemFunctions.WygladTreeMenuOdczyt("Menu użytkownika", treeMenu);
			UstawAdminTryb();
		}

		// rozpoczęcie operacji przerzucania użytkowników do grup
		private void treeMenu_ItemDrag(object sender, ItemDragEventArgs e)
		{
			// Only admins can drag, and only nodes whose tag starts with "r", meaning items, not
			// groups or roots.
			if (!ParProg.TrybAdmin) return;

			TreeNode node = (TreeNode)e.Item;
			treeMenu.SelectedNode = node;
			if (node != null && node.Tag != null && node.Tag.ToString().Substring(0, 1) == "r")
			{
				treeMenu_DragSourceTag = node.Tag.ToString();
				// DoDragDrop returns only after the drop ends or is cancelled.
				treeMenu.DoDragDrop(e.Item, DragDropEffects.Move);
			}
		}

		private void treeMenu_DragEnter(object sender, DragEventArgs e)
		{
			// Blocks AfterSelect, because DragOver moves the selection onto each candidate target.
			e.Effect = DragDropEffects.Move;
			blok_after = true;
		}

		/// <summary>
		/// A target is accepted only when it is not an item, its area letter equals the source's
		/// and its third tag character is "x". The target is selected so DragDrop can find it.
		/// </summary>
		private void treeMenu_DragOver(object sender, DragEventArgs e)
		{
			// domyślnie nie
			e.Effect = DragDropEffects.None;

			// jeśli przerzucany jest węzeł tree-menu
			if ((e.Data.GetData(typeof(System.Windows.Forms.TreeNode)) != null))
			{
				// punkt na form
				Point formPoint = new Point(e.X, e.Y);
				// punkt na obszar tree-menu
				Point controlPoint = treeMenu.PointToClient(formPoint);

				// tree-node nad którym jest mouse-up
				TreeNode dropCelNode = treeMenu.GetNodeAt(controlPoint);
				// Example with source "rdx12": group "gdx3" or root "pdx0" is accepted, item
				// "rdx5" is refused because of its "r", and "gux2" is refused because "u" differs
				// from "d".
				if (dropCelNode != null)
				{
					// jeśli rodzic folder to nie może zostać przerzucony a rodzic plik może...?
					if (dropCelNode.Tag.ToString().Substring(0, 1) != "r" & dropCelNode.Tag.ToString().Substring(1, 1) == treeMenu_DragSourceTag.Substring(1, 1) & dropCelNode.Tag.ToString().Substring(2, 1) == "x")
					{
						// górne form-menu
						e.Effect = DragDropEffects.Move;
						// aktualny dla mouse-up tree-menu
						treeMenu.SelectedNode = dropCelNode;
					}
					else e.Effect = DragDropEffects.None;
				}
			}
		}

		// zakończenie operacji przerzucania użytkowników do grup
		private void treeMenu_DragDrop(object sender, DragEventArgs e)
		{
			// Cleared first, so selection works again whether or not the move completes.
			blok_after = false;
			if (e.Effect == DragDropEffects.Move)
			{
				// punkt na form
				Point formPoint = new Point(e.X, e.Y);
				// punkt na obszar tree-menu
				Point controlPoint = treeMenu.PointToClient(formPoint);

				// tree-node nad którym jest mouse-up
				TreeNode dropCelNode = treeMenu.GetNodeAt(controlPoint);

				// informacja nagłówkowa
				TreeNode dropFromNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

				// dźwięk
				if (dropFromNode.Tag.ToString() != treeMenu_DragSourceTag) System.Media.SystemSounds.Beep.Play();

				// użytkownik.id
				int id_userrej = Convert.ToInt32(treeMenu_DragSourceTag.Substring(3));
				// A source id of 0, such as an unsaved new node, is not moved.
				if (id_userrej > 0)
				{
					// operacja zapisu następuje po prawej w panelu
					treeMenu.BeginUpdate();

					// rodzic folder nowej grupy
					TreeNode dropNode = null;
					// dropNode is the root whose subtree is rebuilt: the target itself at level 0,
					// otherwise the topmost ancestor of the selected target.
					if (dropCelNode.Level == 0) dropNode = dropCelNode;
					else
					{
						dropNode = treeMenu.SelectedNode.Parent;
						while (dropNode.Parent != null) dropNode = dropNode.Parent;
					}

					// id_grupy
					int id_grupa = Convert.ToInt32(dropCelNode.Tag.ToString().Substring(3));

					// sprawdzenie czy istnieje taka grupa
					if (treeMenu_DragSourceTag.Substring(1, 1) == "d")
					{
						// Group 0 stands for the root itself and needs no lookup. Example:
						// dropping "rdx12" on "pdx0" writes grupa_id 0 for register 12, while
						// dropping on "gdx3" first checks that group 3 exists.
						string skom = "SELECT * FROM arc_rejestry_grupy WHERE grupa_id = " + id_grupa.ToString();
						if (id_grupa == 0 | FunBaza.Exists(skom))
						{
							skom = "UPDATE arc_rejestry SET grupa_id = " + id_grupa.ToString() + " WHERE rej_id = " + id_userrej.ToString();
							if (FunBaza.ExecuteNonQuery(skom))
							{
								// rozwinięcie folderu docelowego
								dropCelNode.Expand();
								// wskazanie aktualnej pozycji
								List<string> lista = new List<string>();
								// Expansion state is captured after the target is expanded, and
								// the target's tag is passed so the rebuild reselects it.
								SystemFunctions.TreeViewToList(treeMenu, ref lista);
								// aktualizacja tree-menu
								FunProg.TreeMenuRejestry(treeMenu, dropNode, dropCelNode.Tag.ToString(), lista);
							}
						}
					}
					else if (treeMenu_DragSourceTag.Substring(1, 1) == "u")
					{
						// User branch: the same check and update against the user and user-group
						// tables, with the users root rebuilt.
						string skom = "SELECT * FROM db_users_grupy WHERE grupa_id = " + id_grupa.ToString();
						if (id_grupa == 0 | FunBaza.Exists(skom))
						{
							skom = "UPDATE db_users SET grupa_id = " + id_grupa.ToString() + " WHERE user_id = " + id_userrej.ToString();
							if (FunBaza.ExecuteNonQuery(skom))
							{
								// rozwinięcie folderu docelowego
								dropCelNode.Expand();
								// wskazanie aktualnej pozycji
								List<string> lista = new List<string>();
								SystemFunctions.TreeViewToList(treeMenu, ref lista);
								// aktualizacja tree-menu
								FunProg.TreeMenuUzytkownicy(treeMenu, dropNode, dropCelNode.Tag.ToString(), lista);
							}
						}
					}
					else if (treeMenu_DragSourceTag.Substring(1, 1) == "s")
					{
						// Unit branch: the same steps against the unit and unit-group tables.
						string skom = "SELECT * FROM slo_dokumenty_grupy WHERE grupa_id = " + id_grupa.ToString();
						if (id_grupa == 0 | FunBaza.Exists(skom))
						{
							skom = "UPDATE slo_dokumenty SET grupa_id = " + id_grupa.ToString() + " WHERE dok_id = " + id_userrej.ToString();
							if (FunBaza.ExecuteNonQuery(skom))
							{
								// rozwinięcie folderu docelowego
								dropCelNode.Expand();
								// wskazanie aktualnej pozycji
								List<string> lista = new List<string>();
								SystemFunctions.TreeViewToList(treeMenu, ref lista);
								// aktualizacja tree-menu
								FunProg.TreeMenuDokumenty(treeMenu, dropNode, dropCelNode.Tag.ToString(), lista);
							}
						}
					}
					// koniec aktualizacji
					treeMenu.EndUpdate();
				}
			}
		}

		#endregion

		#region zmiana nazwy

		//*** zmiana obiektu - tree menu ***
		private void treeMenu_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// można zmieniać tytuły obiektów i usunąć nowy nie zmieniony ...
			if (e.Label == null & e.Node.Text.Length == 0)
			{
				// An unchanged edit (Label null) on a node with empty text removes that node.
				e.CancelEdit = true;
				treeMenu.LabelEdit = false;
				e.Node.Remove();
				// In user mode the selected node gets its suffix text back.
				if (!ParProg.TrybAdmin) treeMenu.SelectedNode.Text = treeMenu.SelectedNode.Text + akt_node_liczdok;
				return;
			}
			else if (e.Label != null | e.Node.Text.Length > 0)
			{
				// skrócenie nazwy
				string etext = "";
				// An unchanged edit still saves the current text. Confirming a new node with no
				// typing stores its placeholder, for example "(nazwa rejestru)".
				if (e.Label == null) etext = e.Node.Text;
				else etext = e.Label;

				// szukanie węzła rodzica
				TreeNode nodeParent = e.Node.Parent;
				while (nodeParent.Parent != null) nodeParent = nodeParent.Parent;

				// *** zmiany nazw folderów/plików pracy archiwalnej ***
				if (ParProg.TrybAdmin)
				{
					// Admin names are cut to 35 characters, and single quotes are doubled for the
					// SQL literal: "Rok '24" becomes "Rok ''24".
					if (etext.Length > 35) etext = etext.Substring(0, 35);
					etext = etext.Replace("'", "''");

					string smode = "";

					// id
					int id = 0;
					string skom = "";

					if (nodeParent.Text == "Rejestry")
					{
						// For an existing node the id comes from its tag. A new "rdx0" node takes
						// its parent's id as the group instead: under "gdx4" the row is inserted
						// with grupa_id 4.
						id = Convert.ToInt32(e.Node.Tag.ToString().Substring(3));
						if (e.Node.Tag.ToString() == "rdx0")
						{
							id = 0;
							if (e.Node.Parent.Tag != null)
							{
								id = Convert.ToInt32(e.Node.Parent.Tag.ToString().Substring(3));
							}
							// The statement carries an @nowe_id placeholder. ExecuteInsertAutoId
							// also gets the max(rej_id) query, and the number it returns becomes
							// the tag suffix, so 17 gives "rdx17".
							skom = "INSERT INTO arc_rejestry (rej_id, nazwa, grupa_id, modyfikacja) VALUES (@nowe_id, '" + etext + "'," + id.ToString() + ",'MA')";
							smode = "rdx" + FunBaza.ExecuteInsertAutoId(skom, "SELECT max(rej_id) FROM arc_rejestry").ToString();
						}
						else if (e.Node.Tag.ToString().Substring(0, 2) == "rd")
						{
							skom = "UPDATE arc_rejestry SET nazwa = '" + etext + "' WHERE rej_id = " + id.ToString();
							// A rename keeps the node's tag; smode stays empty if the update
							// fails.
							if (FunBaza.ExecuteNonQuery(skom)) smode = e.Node.Tag.ToString();
						}

						// folder rejestrów
						if (e.Node.Tag.ToString() == "gdx0")
						{
							// A new register group is inserted with only a name; its tag is built
							// the same way, as in "gdx5".
							skom = "INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (@nowe_id, '" + etext + "')";
							smode = "gdx" + FunBaza.ExecuteInsertAutoId(skom, "SELECT max(grupa_id) FROM arc_rejestry_grupy").ToString();
						}
						else if (e.Node.Tag.ToString().Substring(0, 2) == "gd")
						{
							skom = "UPDATE arc_rejestry_grupy SET nazwa = '" + etext + "' WHERE grupa_id = " + id.ToString();
							if (FunBaza.ExecuteNonQuery(skom)) smode = e.Node.Tag.ToString();
						}

						// A non-empty smode means the write succeeded. The label change itself is
						// cancelled because the subtree is rebuilt from the database and
						// reselected by smode; on failure the old text comes back.
						if (smode.Length > 0)
						{
							e.Node.Tag = smode;
							e.CancelEdit = true;
							e.Node.EndEdit(false);
							treeMenu.LabelEdit = false;
							// uaktualnianie
							List<string> lista = new List<string>();
							SystemFunctions.TreeViewToList(treeMenu, ref lista);
							FunProg.TreeMenuRejestry(treeMenu, nodeParent, smode, lista);
						}
						else e.CancelEdit = true;
					}
					else if (nodeParent.Text == "Użytkownicy")
					{
						id = Convert.ToInt32(e.Node.Tag.ToString().Substring(3));
						if (e.Node.Tag.ToString() == "rux0")
						{
							id = 0;
							if (e.Node.Parent.Tag != null)
							{
								id = Convert.ToInt32(e.Node.Parent.Tag.ToString().Substring(3));
							}
							// A new user gets a login generated by FunBaza before the insert.
							string login = FunBaza.LoginNowyUtworz();
							skom = "INSERT INTO db_users (user_id, nazwa, login, grupa_id) VALUES (@nowe_id, '" + etext + "','" + login + "'," + id.ToString() + ")";
							// The returned id gives tags such as "rux9".
							smode = "rux" + FunBaza.ExecuteInsertAutoId(skom, "SELECT max(user_id) FROM db_users").ToString();
						}
						else if (e.Node.Tag.ToString().Substring(0, 2) == "ru")
						{
							skom = "UPDATE db_users SET nazwa = '" + etext + "' WHERE user_id = " + id.ToString();
							if (FunBaza.ExecuteNonQuery(skom)) smode = e.Node.Tag.ToString();
						}

						// folder użytkowników
						if (e.Node.Tag.ToString() == "gux0")
						{
							skom = "INSERT INTO db_users_grupy (grupa_id, nazwa) VALUES (@nowe_id, '" + etext + "')";
							smode = "gux" + FunBaza.ExecuteInsertAutoId(skom, "SELECT max(grupa_id) FROM db_users_grupy").ToString();
						}
						else if (e.Node.Tag.ToString().Substring(0, 2) == "gu")
						{
							skom = "UPDATE db_users_grupy SET nazwa = '" + etext + "' WHERE grupa_id = " + id.ToString();
							if (FunBaza.ExecuteNonQuery(skom)) smode = e.Node.Tag.ToString();
						}

						if (smode.Length > 0)
						{
							e.Node.Tag = smode;
							e.CancelEdit = true;
							e.Node.EndEdit(false);
							treeMenu.LabelEdit = false;
							// uaktualnianie
							List<string> lista = new List<string>();
							SystemFunctions.TreeViewToList(treeMenu, ref lista);
							FunProg.TreeMenuUzytkownicy(treeMenu, nodeParent, smode, lista);
						}
						else e.CancelEdit = true;
					}
					else if (nodeParent.Name == "Dokumenty")
					{
						// The units branch is reached by matching the root's Name, since its Text
						// is "Jednostki archiwalne".
						id = Convert.ToInt32(e.Node.Tag.ToString().Substring(3));
						if (e.Node.Tag.ToString() == "rsx0")
						{
							id = 0;
							if (e.Node.Parent.Tag != null)
							{
								id = Convert.ToInt32(e.Node.Parent.Tag.ToString().Substring(3));
							}
							skom = "INSERT INTO slo_dokumenty (dok_id, nazwa, grupa_id) VALUES (@nowe_id, '" + etext + "'," + id.ToString() + ")";
							smode = "rsx" + FunBaza.ExecuteInsertAutoId(skom, "SELECT max(dok_id) FROM slo_dokumenty").ToString();
						}
						else if (e.Node.Tag.ToString().Substring(0, 2) == "rs")
						{
							skom = "UPDATE slo_dokumenty SET nazwa = '" + etext + "' WHERE dok_id = " + id.ToString();
							if (FunBaza.ExecuteNonQuery(skom)) smode = e.Node.Tag.ToString();
						}

						// folder jednostek
						if (e.Node.Tag.ToString() == "gsx0")
						{
							skom = "INSERT INTO slo_dokumenty_grupy (grupa_id, nazwa) VALUES (@nowe_id, '" + etext + "')";
							smode = "gsx" + FunBaza.ExecuteInsertAutoId(skom, "SELECT max(grupa_id) FROM slo_dokumenty_grupy").ToString();
						}
						else if (e.Node.Tag.ToString().Substring(0, 2) == "gs")
						{
							skom = "UPDATE slo_dokumenty_grupy SET nazwa = '" + etext + "' WHERE grupa_id = " + id.ToString();
							if (FunBaza.ExecuteNonQuery(skom)) smode = e.Node.Tag.ToString();
						}

						if (smode.Length > 0)
						{
							e.Node.Tag = smode;
							e.CancelEdit = true;
							e.Node.EndEdit(false);
							treeMenu.LabelEdit = false;
							// uaktualnianie
							List<string> lista = new List<string>();
							SystemFunctions.TreeViewToList(treeMenu, ref lista);
							FunProg.TreeMenuDokumenty(treeMenu, nodeParent, smode, lista);
						}
						else e.CancelEdit = true;
					}
				}
				else
				{
					// In user mode only an actual text change is saved, cut to 20 characters with
					// doubled quotes, and only for tags that contain "_".
					if (e.Label != null)
					{
						if (e.Label.Length > 20) etext = e.Label.Substring(0, 20);
						etext = etext.Replace("'", "''");

						// karkotekaId
						int karkotekaId = e.Node.Tag.ToString().IndexOf("_");
						// The part after "_" decides the action: "rdm_0" inserts a new status
						// entry and "rdm_8" renames entry 8 for the current user.
						if (karkotekaId > 0)
						{
							string smode = e.Node.Tag.ToString().Substring(karkotekaId + 1);
							string skom = "";
							// zmiana nazwy
							if (smode == "0")
							{
								// A new entry is placed one past the user's current highest order:
								// 4 becomes 5.
								int kolejnosc = FunBaza.ExecuteSelectInt("SELECT max(kolejnosc) FROM slo_dokumenty_statusy WHERE user_id = " + ParBaza.UserID, 0, 0);
								kolejnosc++;
								skom = "INSERT INTO slo_dokumenty_statusy (stat_id, nazwa, kolejnosc, user_id) VALUES (@nowe_id, '" + etext + "', " + kolejnosc.ToString() + ", " + ParBaza.UserID + ")";
								smode = FunBaza.ExecuteInsertAutoId(skom, "SELECT max(stat_id) FROM slo_dokumenty_statusy ").ToString();
								if (smode.Length > 0)
								{
									// The node gets the new id, for example "rdm_12", before the
									// tree is refreshed.
									e.Node.Tag = "rdm_" + smode;
									e.CancelEdit = true;
									e.Node.EndEdit(false);
									treeMenu.LabelEdit = false;
									OdswiezTree();
								}
								else
								{
									e.CancelEdit = true;
								}
							}
							else
							{
								// The rename is limited to the current user's own entry.
								skom = "UPDATE slo_dokumenty_statusy SET nazwa = '" + etext + "' WHERE stat_id = " + smode + " And user_id = " + ParBaza.UserID.ToString();
								if (FunBaza.ExecuteNonQuery(skom))
								{
									e.CancelEdit = true;
									e.Node.EndEdit(false);
									treeMenu.LabelEdit = false;
									OdswiezTree();
								}
								else
								{
									e.CancelEdit = true;
									treeMenu.SelectedNode.Text = treeMenu.SelectedNode.Text + akt_node_liczdok;
								}
							}
						}
						else e.CancelEdit = true;
					}
					else
					{
						// An unchanged user-mode edit is simply closed.
						e.CancelEdit = true;
						e.Node.EndEdit(false);
					}
				}
			}
			else e.CancelEdit = true;

			// *** koniec procedury nazywania ***
			treeMenu.LabelEdit = false;
			// The handler leaves label editing off; the actions that start an edit turn it on
			// again first.
			treeMenu.LabelEdit = true;
			treeMenu.LabelEdit = false;
		}

		#endregion

		private void treeMenu_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Blocked during right-clicks, drags and the first fill, so only real selections open
			// forms.
			if (blok_after) return;

			Cursor.Current = Cursors.WaitCursor;
			int panlen = this.MdiChildren.Length;
			// Painting is locked only while no child form exists, to hide the creation of the
			// first one; the lock is released after TreeNodeRefresh.
			if (panlen == 0) SystemFunctions.LockWindowUpdate(this.Handle);
			// wywołanie formularza dla wybranego elementu menu tree
			TreeNodeRefresh(e.Node);
			treeMenu.Update();
			if (panlen == 0) SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			Cursor.Current = Cursors.Default;
		}

		private void treeMenu_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// A rename is refused while the open register form reports that its document cannot be
			// closed.
			if (!DokumentyMoznaZamknac())
			{
				treeMenu.LabelEdit = false;
				e.Node.EndEdit(true);
				e.CancelEdit = true;
			}
		}

		private void treeMenu_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// Blocks moving to another node for the same reason, so switching nodes never drops an
			// open document without its consent.
			if (!DokumentyMoznaZamknac())
			{
				e.Cancel = true;
			}
		}

		#region metody kobinujące

		/// <summary>
		/// Closes, disposes and forgets each cached child whose Name differs from the argument; ""
		/// closes all three. The field is set to null, so the next open builds a new form.
		/// </summary>
		private void ZamknijOknaMDI(string zostaw_otwarte)
		{
			if (form_dok != null && form_dok.Name != zostaw_otwarte)
			{
				form_dok.Close();
				form_dok.Dispose();
				form_dok = null;
			}
			if (form_wid != null && form_wid.Name != zostaw_otwarte)
			{
				form_wid.Close();
				form_wid.Dispose();
				form_wid = null;
			}
			if (form_druk != null && form_druk.Name != zostaw_otwarte)
			{
				form_druk.Close();
				form_druk.Dispose();
				form_druk = null;
			}
		}

		/// <summary>
		/// Hides, without closing, every child whose Name differs from the given one.
		/// </summary>
		public static void OknaMDIUkryjInne(Form mdi_parent, string child_nazwa)
		{
			foreach (Form child in mdi_parent.MdiChildren)
			{
				if (child.Name != child_nazwa) child.Hide();
			}
		}

		#endregion

		#region zamknięcie formularza, moIsZmiana ...

		//*** powtórzenie w treeMenu_BeforeLabelEdit i treeMenu_AfterSelect ***
		private bool DokumentyMoznaZamknac()
		{
			// Only the child named "karARDOK" is asked. With no such child the answer is true.
			bool rezultat = true;
			karARDOK dok_form = null;
			// The first child named "karARDOK" decides the answer.
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "karARDOK")
				{
					dok_form = (karARDOK)child;
					break;
				}
			}
			if (dok_form != null) { rezultat = dok_form.DokumentMoznaZamknac(); }

			return rezultat;
		}

		//*** powtórzenie w many-button ***
		private void DokumentyZamknij()
		{
			// Closes only the document in the "karARDOK" child, and the child itself stays open.
			karARDOK dok_form = null;
			// Only the first child with that name is asked to close its document.
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "karARDOK")
				{
					dok_form = (karARDOK)child;
					dok_form.DokumentZamknij();
					break;
				}
			}
		}

		#endregion

		#region menu key/mouse i delete

		//*** odświeżenie menu klawiszem F5 ***
		private void treeMenu_KeyDown(object sender, KeyEventArgs e)
		{
			// F5 on the tree refreshes it, like the Odśwież menu items.
			if (e.KeyCode == Keys.F5)
			{
				OdswiezTree();
			}
		}

		/// <summary>
		/// Runs before NodeMouseClick, so the block is already set when a right-click changes the
		/// selection.
		/// </summary>
		private void treeMenu_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				blok_after = true;
				TreeViewHitTestInfo sender_link_node = treeMenu.HitTest(e.Location);
				if (sender_link_node.Node == null)
				{
					// Right-clicking empty space shows the tree's own menu.
					mnuTree2.Show(treeMenu, e.Location);
				}
				else
				{
					// In admin mode the node is selected at once; in user mode NodeMouseClick
					// selects it after clearing the block.
					if (ParProg.TrybAdmin) treeMenu.SelectedNode = sender_link_node.Node;
				}
			}
		}

		private void treeMenu_MouseUp(object sender, MouseEventArgs e)
		{
			// Any button release lifts the block.
			blok_after = false;
		}

		#endregion

		#endregion

		#region Svent standard

		private void mnuKartotekaZamknij_Click(object sender, EventArgs e)
		{
			// The form closes only if the open register document can be closed; closing also runs
			// mdiMenu_FormClosing.
			if (DokumentyMoznaZamknac()) this.Close();
		}

		#region menu kontekstowe

		private void MenuTreeItemRozwin_Click(object sender, EventArgs e)
		{
			// Toggles the node whose menu was opened, matching the "Rozwiń"/"Zwiń" text set before
			// showing it.
			if (right_aktnode.IsExpanded) right_aktnode.Collapse();
			else right_aktnode.Expand();
		}


		//*** nowe rejestry, użytkownicy, jednostki ***
		private void MenuTreeItemNowy_Click(object sender, EventArgs e)
		{
			// The branch is chosen by the text NodeMouseClick gave this item, so those strings
			// must match exactly. A placeholder child with an id of 0 is added and put into edit
			// mode, and AfterLabelEdit inserts the row when editing ends.
			if (MenuTreeItemNowy.Text == "Nowy rejestr")
			{
				treeMenu.SelectedNode = right_aktnode;
				TreeNode newNode = treeMenu.SelectedNode.Nodes.Add("(nazwa rejestru)");
				treeMenu.SelectedNode.Expand();
				// The tag "rdx0" is what AfterLabelEdit recognises as a new register.
				newNode.Tag = "rdx0";
				// LabelEdit must be on before BeginEdit, or no edit box appears.
				treeMenu.LabelEdit = true;
				newNode.BeginEdit();
				treeMenu.SelectedNode = newNode;
			}
			else if (MenuTreeItemNowy.Text == "Nowy użytkownik")
			{
				treeMenu.SelectedNode = right_aktnode;
				TreeNode newNode = treeMenu.SelectedNode.Nodes.Add("(nazwa)");
				treeMenu.SelectedNode.Expand();
				newNode.Tag = "rux0";
				treeMenu.LabelEdit = true;
				newNode.BeginEdit();
				treeMenu.SelectedNode = newNode;
			}
			else if (MenuTreeItemNowy.Text == "Nowa jednostka archiwalna")
			{
				treeMenu.SelectedNode = right_aktnode;
				TreeNode newNode = treeMenu.SelectedNode.Nodes.Add("(nazwa jednostki)");
				treeMenu.SelectedNode.Expand();
				newNode.Tag = "rsx0";
				treeMenu.LabelEdit = true;
				newNode.BeginEdit();
				treeMenu.SelectedNode = newNode;
			}
		}

		//*** nowe grupy rejestrów, użytkowników, jednostek ***
		private void MenuTreeItemNowaGrupa_Click(object sender, EventArgs e)
		{
			// New groups work the same way with the tags "gdx0", "gux0" and "gsx0" that
			// AfterLabelEdit inserts as groups.
			if (MenuTreeItemNowaGrupa.Text == "Nowa grupa rejestrów")
			{
				treeMenu.SelectedNode = right_aktnode;
				TreeNode newNode = treeMenu.SelectedNode.Nodes.Add("(nazwa grupy rejestrów)");
				treeMenu.SelectedNode.Expand();
				newNode.Tag = "gdx0";
				treeMenu.LabelEdit = true;
				newNode.BeginEdit();
				treeMenu.SelectedNode = newNode;
			}
			else if (MenuTreeItemNowaGrupa.Text == "Nowa grupa użytkowników")
			{
				treeMenu.SelectedNode = right_aktnode;
				TreeNode newNode = treeMenu.SelectedNode.Nodes.Add("(nazwa grupy użytkowników)");
				treeMenu.SelectedNode.Expand();
				newNode.Tag = "gux0";
				treeMenu.LabelEdit = true;
				newNode.BeginEdit();
				treeMenu.SelectedNode = newNode;
			}
			else if (MenuTreeItemNowaGrupa.Text == "Nowa grupa jednostek")
			{
				treeMenu.SelectedNode = right_aktnode;
				TreeNode newNode = treeMenu.SelectedNode.Nodes.Add("(nazwa grupy jednostek)");
				treeMenu.SelectedNode.Expand();
				newNode.Tag = "gsx0";
				treeMenu.LabelEdit = true;
				newNode.BeginEdit();
				treeMenu.SelectedNode = newNode;
			}
		}

		private void MenuTreeItemUsun_Click(object sender, EventArgs e)
		{
			// A node tagged "0" is only removed from the tree; every other node is checked and
			// deleted in the database before it is removed.
			if (right_aktnode.Tag.ToString() == "0") right_aktnode.Remove();
			else
			{
				right_aktnode.BackColor = SystemColors.MenuHighlight;
				right_aktnode.ForeColor = SystemColors.HighlightText;

				// The two-character prefix picks the check: groups must have no child nodes, while
				// items must not appear in the archive documents table.
				string mode = right_aktnode.Tag.ToString().Substring(0, 2);

				// A register group is deleted only when it has no child nodes in the tree.
				if (mode == "gd")
				{
					//*** GRUPY rejestrów ***
					if (right_aktnode.Nodes.Count > 0)
					{
						MessageBox.Show(this, "W grupie rejestrów: " + right_aktnode.Text + " istnieją zdefiniowane rejestry. Przesuń rejestry do innych grup lub usuń je i spróbuj ponownie.", "Błąd usuwania grupy rejestrów", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						DialogResult d_result = MessageBox.Show(this, "Grupa rejestrów: " + right_aktnode.Text + " zostanie usunięta z bazy danych. Usunąć grupę rejestrów?", "Grupa rejestrów", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (d_result == DialogResult.Yes)
						{
							if (FunBaza.ExecuteNonQuery("DELETE FROM arc_rejestry_grupy WHERE grupa_id = " + right_aktnode.Tag.ToString().Substring(3)))
							{
								Cursor.Current = Cursors.WaitCursor;
								right_aktnode.Remove();
								Cursor.Current = Cursors.Default;
							}
						}
					}
				}
				else if (mode == "rd")
				{
					//*** REJESTRY archiwalne ***
					Cursor.Current = Cursors.WaitCursor;
					// A register that still has documents in the main database cannot be removed.
					if (FunBaza.Exists("SELECT * FROM arc_dokumenty WHERE rej_id = " + right_aktnode.Tag.ToString().Substring(3)))
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(this, "W rejestrze: " + right_aktnode.Text + " istnieją dokumenty. Usuń dokumenty i spróbuj ponownie.", "Błąd usuwania rejestrów", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						DialogResult d_result = MessageBox.Show(this, "Rejestr: >" + right_aktnode.Text + "< zostanie usunięty z bazy danych. Usunąć rejestr?", "Rejestr", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (d_result == DialogResult.Yes)
						{
							// Reads the register's own database credentials; the stored password
							// is decoded with the login before use.
							string skom = "SELECT baza_nazwa, baza_login, baza_haslo FROM arc_rejestry WHERE rej_id = " + right_aktnode.Tag.ToString().Substring(3);
							OleDbDataReader row = FunBaza.ExecuteReader(skom);
							if (row != null)
							{
								row.Read();
								string baza_nazwa = row["baza_nazwa"].ToString();
								string baza_login = row["baza_login"].ToString();
								string baza_haslo = FunHas.HasloDekoduj(row["baza_haslo"].ToString(), baza_login);
								row.Close();
								row.Dispose();
								// If the register's database exists, the program checks whether
								// its file table holds rows and asks only then. odp starts as No,
								// so when the database is missing only the register row is
								// deleted.
								int barr = FunBaza.BazaJest(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, baza_nazwa, baza_login, baza_haslo);
								DialogResult odp = DialogResult.No;
								if (barr > 0)
								{
									try
									{
										odp = DialogResult.Yes;
										string lanPlik = FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, baza_nazwa, baza_login, baza_haslo);
										bool lanbool = FunBaza.ExistsEX("SELECT * FROM arc_dokumenty_pliki_img", lanPlik);
										// An existing but empty file database is answered Yes
										// without asking, so it is deleted with the register.
										odp = DialogResult.Yes;
										if (lanbool)
										{
											odp = MessageBox.Show(this, "Rejestr posiada bazę plików, która zawiera dane. Usunąć bazę plików?\r\n[Tak] - usunięty zostanie rejestr wraz z bazą plików\r\n[Nie] - usunięty zostanie rejestr, baza plików pozostanie\r\n[Anuluj] - rezygnacja z operacji usuwania rejestru", "Usuwanie rejestru", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
										}
									}
									catch (Exception ex)
									{
										SystemFunctions.ErrorHandler(ex, "Błąd bazy: " + baza_nazwa, "Lokalizacja bazy: " + ParBaza.BazaLokalizacja);
										// A failure while checking keeps the database, so only the
										// register row can go.
										odp = DialogResult.No;
									}
								}

								bool usunljasno = true;
								if (odp == DialogResult.Yes) usunljasno = FunBaza.BazaUsun(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, baza_nazwa, baza_login, baza_haslo);

								// Cancel stops everything. A failed database removal also stops
								// the row deletion, so the register never loses its database while
								// still listed.
								if ((odp == DialogResult.Yes | odp == DialogResult.No) & usunljasno)
								{
									if (FunBaza.ExecuteNonQuery("DELETE FROM arc_rejestry WHERE rej_id = " + right_aktnode.Tag.ToString().Substring(3)))
									{
										Cursor.Current = Cursors.Default;
										right_aktnode.Remove();
										Cursor.Current = Cursors.Default;
									}
								}
							}
						}
					}
					Cursor.Current = Cursors.Default;
				}
				else if (mode == "gu")
				{
					//*** GRUPY użytkowników ***
					if (right_aktnode.Nodes.Count > 0)
					{
						MessageBox.Show(this, "W grupie użytkowników: " + right_aktnode.Text + " istnieją użytkownicy. Przesuń użytkowników do innych grup lub usuń ich i spróbuj ponownie.", "Błąd usuwania grupy użytkowników", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						DialogResult d_result = MessageBox.Show(this, "Grupa użytkowników (komórka organizacyjna): " + right_aktnode.Text + " zostanie usunięta z bazy danych. Usunąć grupę użytkowników?", "Grupy użytkowników (komórki organizacyjne)", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (d_result == DialogResult.Yes)
						{
							if (FunBaza.ExecuteNonQuery("DELETE FROM db_users_grupy WHERE grupa_id = " + right_aktnode.Tag.ToString().Substring(3)))
							{
								Cursor.Current = Cursors.WaitCursor;
								right_aktnode.Remove();
								Cursor.Current = Cursors.Default;
							}
						}
					}
				}
				else if (mode == "ru")
				{
					//*** UŻYTKOWNICY ***
					Cursor.Current = Cursors.WaitCursor;
					// A user referenced as the entering user of any document cannot be deleted.
					if (FunBaza.Exists("SELECT * FROM arc_dokumenty WHERE user_id_wpr = " + right_aktnode.Tag.ToString().Substring(3)))
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(this, "Użytkownik: " + right_aktnode.Text + " występuje w dokumentach. Dane użytkownika nie moga zostać usunięte z bazy. ", "Błąd usuwania użytkownika", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						DialogResult d_result = MessageBox.Show(this, "Użytkownik: " + right_aktnode.Text + " zostanie usunięty z bazy danych. Usunąć użytkownika?", "Użytkownik", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (d_result == DialogResult.Yes)
						{
							if (FunBaza.ExecuteNonQuery("DELETE FROM db_users WHERE user_id = " + right_aktnode.Tag.ToString().Substring(3)))
							{
								Cursor.Current = Cursors.WaitCursor;
								right_aktnode.Remove();
								Cursor.Current = Cursors.Default;
							}
						}
					}
					Cursor.Current = Cursors.Default;
				}
				else if (mode == "gs")
				{
					//*** GRUPY jednostek archiwalnych ***
					if (right_aktnode.Nodes.Count > 0)
					{
						MessageBox.Show(this, "W grupie jednostek: " + right_aktnode.Text + " istnieją zdefiniowane jednostki archiwalne. Przesuń jednostki do innych grup lub usuń je i spróbuj ponownie.", "Błąd usuwania grupy jednostek", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						DialogResult d_result = MessageBox.Show(this, "Grupa jednostek: " + right_aktnode.Text + " zostanie usunięta z bazy danych. Usunąć grupę jednostek?", "Grupa jednostek", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (d_result == DialogResult.Yes)
						{
							if (FunBaza.ExecuteNonQuery("DELETE FROM slo_dokumenty_grupy WHERE grupa_id = " + right_aktnode.Tag.ToString().Substring(3)))
							{
								Cursor.Current = Cursors.WaitCursor;
								right_aktnode.Remove();
								Cursor.Current = Cursors.Default;
							}
						}
					}
				}
				else if (mode == "rs")
				{
					//*** JEDNOSTKI archiwalne ***
					Cursor.Current = Cursors.WaitCursor;
					// A unit used by any document cannot be deleted.
					if (FunBaza.Exists("SELECT * FROM arc_dokumenty WHERE dok_id = " + right_aktnode.Tag.ToString().Substring(3)))
					{
						Cursor.Current = Cursors.Default;
						MessageBox.Show(this, "Jednostka archiwalna: " + right_aktnode.Text + " istnieje w rejestrach. Usuń jednostki z rejestrów i spróbuj ponownie.", "Błąd usuwania jednostek archiwalnych", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						DialogResult d_result = MessageBox.Show(this, "Jednostka archiwalna: >" + right_aktnode.Text + "< zostanie usunięta z bazy danych. Usunąć definicję jednostki archiwalnej?", "Jednostki archiwalne", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
						if (d_result == DialogResult.Yes)
						{
							if (FunBaza.ExecuteNonQuery("DELETE FROM slo_dokumenty WHERE dok_id = " + right_aktnode.Tag.ToString().Substring(3)))
							{
								Cursor.Current = Cursors.WaitCursor;
								right_aktnode.Remove();
								Cursor.Current = Cursors.Default;
							}
						}
					}
					Cursor.Current = Cursors.Default;
				}

				// The highlight is reset on every path, including refusals and cancels.
				right_aktnode.ForeColor = SystemColors.WindowText;
				right_aktnode.BackColor = SystemColors.Window;
			}
		}

		//*** zmiana nazwy rejestru, grupy, użytkownika i jednostki ***
		private void MenuTreeItemNazwa_Click(object sender, EventArgs e)
		{
			// Starts an in-place rename; AfterLabelEdit writes the new name when editing ends.
			TreeNode node = right_aktnode;
			treeMenu.LabelEdit = true;
			node.BeginEdit();
		}

		private void MenuTreeItemWlas_Click(object sender, EventArgs e)
		{
			if (right_aktnode == null) right_aktnode.Tag = "0";

			// Root nodes open their group dictionary; every other node goes to the properties
			// dialog chosen by its tag prefix.
			if (right_aktnode.Tag.ToString() == "pdx0")
			{
				mnuSlownikiRejestry_Click(sender, e);
			}
			else if (right_aktnode.Tag.ToString() == "pux0")
			{
				mnuSlownikiUzytkownicy_Click(sender, e);
			}
			else if (right_aktnode.Tag.ToString() == "psx0")
			{
				mnuSlownikiDokumenty_Click(sender, e);
			}
			else
			{
				this.DialogWlasciwosci();
			}
		}

		// menu: Słowniki - rejestry
		private void mnuSlownikiRejestry_Click(object sender, System.EventArgs e)
		{
			// The dictionary window is non-modal and owned by this form, so it stays above it.
			sloSLOWNIK slo = new sloSLOWNIK("arc_rejestry_grupy");
			slo.Owner = this;
			slo.Show();
		}

		// menu: Słowniki - użytkownicy
		private void mnuSlownikiUzytkownicy_Click(object sender, System.EventArgs e)
		{
			sloSLOWNIK slo = new sloSLOWNIK("db_users_grupy");
			slo.Owner = this;
			slo.Show();
		}

		// menu: Słowniki - dokumenty
		private void mnuSlownikiDokumenty_Click(object sender, System.EventArgs e)
		{
			sloSLOWNIK slo = new sloSLOWNIK("slo_dokumenty_grupy");
			slo.Owner = this;
			slo.Show();
		}

		#endregion

		#region książki, menu: Rejestry, Dokumenty

		/// <summary>
		/// Admin mode is stored only for administrators. Window size and position are saved only
		/// from the Normal state, so closing while maximized keeps the previous values.
		/// </summary>
		private void mdiMenu_FormClosing(object sender, FormClosingEventArgs e)
		{
			// zapis ostatniego użycia trybu administratora
			if (ParBaza.UserAdmin) FunReg.ProgKeySave("Ostatni tryb admin", Convert.ToInt16(ParProg.TrybAdmin).ToString());
			// rozmiar i położenie okna na następne uruchomienie
			if (this.WindowState == FormWindowState.Normal)
			{
				// The four values are written to the "Okno" subkey.
				FunReg.ProgSubKeySave("Okno", "Szerokość", this.Width.ToString());
				FunReg.ProgSubKeySave("Okno", "Wysokość", this.Height.ToString());
				FunReg.ProgSubKeySave("Okno", "X", this.Left.ToString());
				FunReg.ProgSubKeySave("Okno", "Y", this.Top.ToString());
			}
		}

		private void menuTree2Szerokosc_Click(object sender, EventArgs e)
		{
			// Yes stores the look, No resets it with flag "0" and width 0, and Cancel does
			// nothing.
			DialogResult wybor = MessageBox.Show(this, "Zapamiętany zostanie wygląd menu użytkownika. Zapisana zostanie szerokość menu, atrybuty rozwinięcia/zwinięcia elementów oraz element startowy.\n[Tak] - zapamiętać wygląd menu\n[Nie] - przywrócić ustawienia standardowe\n[Anuluj] - rezygnacja z operacji", "Wygląd menu użytkownika", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

			if (wybor == DialogResult.Yes)
			{
				string startnode = "";
				// The selected node's tag is saved as the start element; with no selection it is
				// "".
				if (treeMenu.SelectedNode != null) startnode = treeMenu.SelectedNode.Tag.ToString();
				SystemFunctions.WygladTreeMenuZapisz("Menu użytkownika", treeMenu, "1", treeMenu.Width, startnode);
			}
			else if (wybor == DialogResult.No)
			{
				SystemFunctions.WygladTreeMenuZapisz("Menu użytkownika", treeMenu, "0", 0, "");
			}
		}

		/// <summary>
		/// Opens the program settings dialog at the page index 1. On OK the tree is refreshed so
		/// any changed look takes effect.
		/// </summary>
		private void menuTree2Ustawienia_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			Form dlgProgram = new dlgParProg(1);
			dlgProgram.ShowDialog(this);
			if (dlgProgram.DialogResult == DialogResult.OK)
			{
				this.Update();
				// odświeżenie tree
				this.OdswiezTree();
			}
			dlgProgram.Dispose();
			Cursor.Current = Cursors.Default;
		}

		// parametry programu, menu: Narzędzia
		private void mnuNarzedziaParProg_Click(object sender, System.EventArgs e)
		{
			// The same settings dialog opens at index 0, offset 100 px from the form's corner, and
			// is disposed after closing.
			Cursor.Current = Cursors.WaitCursor;
			this.Update();
			dlgParProg dlgProgram = new dlgParProg(0);
			dlgProgram.Left = this.Left + 100;
			dlgProgram.Top = this.Top + 100;
			dlgProgram.ShowDialog(this);
			dlgProgram.Dispose();
			Cursor.Current = Cursors.Default;
		}

		// parametry bazy, menu: Narzędzia
		private void mnuNarzedziaParBazy_Click(object sender, System.EventArgs e)
		{
			// Database settings dialog, which also receives panPanel.
			Cursor.Current = Cursors.WaitCursor;
			this.Update();
			dlgParBaza dlgProgram = new dlgParBaza("parametry", panPanel);
			dlgProgram.Left = this.Left + 100;
			dlgProgram.Top = this.Top + 100;
			dlgProgram.ShowDialog(this);
			dlgProgram.Dispose();
			Cursor.Current = Cursors.Default;
		}

		// grupy rejestrów, menu: Raporty
		private void mnuRapGrupyRej_Click(object sender, System.EventArgs e)
		{
			// Closes the open register document first, then fills the report parameters. Because
			// pap is declared without new, every field must be assigned before it is passed on, so
			// a new field added to ParametryRaportu has to be assigned here too.
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap;
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Grupy rejestrów";
			pap.raptytul = "Grupy rejestrów";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapGRUPA";
			pap.karkomenda = @"SELECT * FROM arc_rejestry_grupy";
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			// Report connection fields are left empty for all these reports.
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				// An open preview is found by its Name, even if form_druk had been set elsewhere.
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				// A new preview receives the parameters through its constructor; an existing one
				// reloads them with RaportOdczyt.
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				// Painting is locked while the new child is attached and shown.
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				// An existing preview is brought forward and reloads the new report.
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// grupy użytkowników, menu: Raporty
		private void mnuRapGrupyUzyt_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap;
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Grupy użytkowników";
			pap.raptytul = "Grupy użytkowników";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapGRUUZYT";
			// Same flow as the register-group report, reading the user-group table.
			pap.karkomenda = @"SELECT * FROM db_users_grupy";
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// grupy jednostek archiwalnych, menu: Raporty
		private void mnuRapGrupyDok_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap;
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Grupy jednostek archiwalnych";
			pap.raptytul = "Grupy jednostek archiwalnych";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapGRUPA";
			// Same flow for unit groups, with the same karnazwa as the register-group report.
			pap.karkomenda = @"SELECT * FROM slo_dokumenty_grupy";
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// rejestry, menu: Raporty
		private void mnuRapRejestry_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap = new ParametryRaportu();
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Rejestry";
			pap.raptytul = "Rejestry";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapREJESTRY";
			pap.karkomenda = @"SELECT g.nazwa as grupa_nazwa, r.* FROM arc_rejestry r JOIN arc_rejestry_grupy g ON r.grupa_id = g.grupa_id ";
			// Outside admin mode the list is limited to the ids stored in the user's access list
			// for "arc_rejestry". An empty list or "wszystkie" leaves it unrestricted, and
			// ListaIdentyfikatorow keeps only the numeric entries.
			if (!ParProg.TrybAdmin)
			{
				// rejestry dostępnych wydruków
				string rdostep = FunBaza.ExecuteSelectStr("SELECT dostep FROM db_users_dostep WHERE tablica = 'arc_rejestry' AND user_id = " + ParBaza.UserID.ToString(), "");
				// ma przypisane jakieś rejesty
				if (rdostep.Trim().Length > 0 & rdostep.Trim() != "wszystkie") pap.karkomenda += " WHERE r.rej_id in (" + ListaIdentyfikatorow(rdostep) + ")";
			}
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// użytkownicy, menu: Raporty
		private void mnuRapUzytkownicy_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap = new ParametryRaportu();
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Użytkownicy";
			pap.raptytul = "Użytkownicy";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapUSERS";
			// Same restriction for users, read from the entry for "db_users".
			pap.karkomenda = @"SELECT g.nazwa as grupa_nazwa, u.* FROM db_users u JOIN db_users_grupy g ON u.grupa_id = g.grupa_id ";
			if (!ParProg.TrybAdmin)
			{
				// rejestry dostępnych wydruków
				string rdostep = FunBaza.ExecuteSelectStr("SELECT dostep FROM db_users_dostep WHERE tablica = 'db_users' AND user_id = " + ParBaza.UserID.ToString(), "");
				// ma przypisane jakieś rejesty
				if (rdostep.Trim().Length > 0 & rdostep.Trim() != "wszystkie") pap.karkomenda += " WHERE u.user_id in (" + ListaIdentyfikatorow(rdostep) + ")";
			}
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// dokukenty, menu: Raporty
		private void mnuRapDokumenty_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap;
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Dokumenty";
			pap.raptytul = "Jednostki archiwalne";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapDOKUMENTY";
			// A LEFT JOIN keeps units without a group, whereas the register and user reports use
			// inner joins.
			pap.karkomenda = @"SELECT g.nazwa as grupa_nazwa, d.* FROM slo_dokumenty d LEFT JOIN slo_dokumenty_grupy g ON d.grupa_id = g.grupa_id ";
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// statystyka wg dokument, menu: Raporty
		private void mnuRapStatDok_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap;
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Statystyka wg jednostek archiwalnych";
			pap.raptytul = "Statystyka wg jednostek archiwalnych";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapSTATDOKUM";
			// The unit statistics use the same query as the unit list and differ only in karnazwa.
			pap.karkomenda = @"SELECT g.nazwa as grupa_nazwa, d.* FROM slo_dokumenty d LEFT JOIN slo_dokumenty_grupy g ON d.grupa_id = g.grupa_id ";
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		// statystyka wg użytkownika, menu: Raporty
		private void mnuRapStatUzyt_Click(object sender, System.EventArgs e)
		{
			DokumentyZamknij();
			this.Update();

			// parametry raportu
			ParametryRaportu pap = new ParametryRaportu();
			pap.raprodzaj = "raport";
			pap.rapnazwa = "Statystyka wg użytkowników";
			pap.raptytul = "Statystyka wg użytkowników";
			pap.rej_id = 0;
			pap.dok_id = 0;
			pap.rej_nrod = "";
			pap.rej_nrdo = "";
			pap.rej_docs = "";

			// użytkownik.id
			pap.karnazwa = "rapSTATUSERS";
			pap.karkomenda = @"SELECT g.nazwa as grupa_nazwa, u.* FROM db_users u JOIN db_users_grupy g ON u.grupa_id = g.grupa_id ";
			if (!ParProg.TrybAdmin)
			{
				// rejestry dostępnych wydruków
				string rdostep = FunBaza.ExecuteSelectStr("SELECT dostep FROM db_users_dostep WHERE tablica = 'db_users' AND user_id = " + ParBaza.UserID.ToString(), "");
				// ma przypisane jakieś rejesty
				if (rdostep.Trim() != "wszystkie")
				{
					// The user's own id is always added: access "4,9" for user 2 gives "4,9,2". An
					// empty access list gives only the user's own row.
					if (rdostep.Trim().Length > 0) pap.karkomenda += " WHERE u.user_id in (" + ListaIdentyfikatorow(rdostep + "," + ParBaza.UserID.ToString()) + ")";
					else pap.karkomenda += " WHERE u.user_id = " + ParBaza.UserID.ToString();
				}
			}
			pap.kartreepath = "";
			pap.karokno = this;
			pap.rapfiltr = "";

			// okno podglądu wydruków
			form_druk = null;
			pap.baza_nazwa = "";
			pap.baza_login = "";
			pap.baza_haslo = "";

			// szukanie otwartego okna
			foreach (Form child in this.MdiChildren)
			{
				if (child.Name == "panWydruk")
				{
					form_druk = (panWydruk)child;
					break;
				}
			}
			this.Update();

			// jeśli nie otwarty panel kartoteki
			if (form_druk == null)
			{
				form_druk = new panWydruk(panWczytaj, panPanel, "raport", this, pap);
				this.Update();
				SystemFunctions.LockWindowUpdate(this.Handle);
				// nowy mdi
				form_druk.MdiParent = this;
				form_druk.Show();
				SystemFunctions.LockWindowUpdate(IntPtr.Zero);
			}
			else
			{
				form_druk.BringToFront();
				form_druk.RaportOdczyt(pap, true);
			}
		}

		#endregion

		#region menu: Widok, Pomoc

		//*** Widok ***
		private void mnuWidokMenu_Click(object sender, EventArgs e)
		{
			// Only treeMenu is hidden, not panTree. The choice is stored as "1" or "0", and a
			// visible tree with zero width is reset to 190.
			treeMenu.Visible = mnuWidokMenu.Checked;
			ParProg.WidokLeweMenu = mnuWidokMenu.Checked;
			FunReg.ProgSubKeySave("Widok", "Menu użytkownika", Convert.ToString(Convert.ToInt16(mnuWidokMenu.Checked)));
			if (treeMenu.Visible & treeMenu.Width == 0) treeMenu.Width = 190;
		}

		/// <summary>
		/// The status bar shows or hides, and the choice is saved the same way.
		/// </summary>
		private void mnuWidokStatus_Click(object sender, EventArgs e)
		{
			statusMenu.Visible = mnuWidokStatus.Checked;
			ParProg.WidokLiniaStatusu = mnuWidokStatus.Checked;
			FunReg.ProgSubKeySave("Widok", "Linia statusu", Convert.ToString(Convert.ToInt16(mnuWidokStatus.Checked)));
		}

		/// <summary>
		/// User-mode toggle for the right-clicked node.
		/// </summary>
		private void mnuTreeUserRozwin_Click(object sender, System.EventArgs e)
		{
			if (right_aktnode.IsExpanded) right_aktnode.Collapse();
			else right_aktnode.Expand();
		}

		/// <summary>
		/// Rebuilds the tree and keeps its expansion state.
		/// </summary>
		private void mnuTreeUserOdswiez_Click(object sender, System.EventArgs e)
		{
			OdswiezTree();
		}

		/// <summary>
		/// Selects the tree node whose tag the clicked item carries; that selection opens the form
		/// through AfterSelect.
		/// </summary>
		private void mnuKartotekaRejestry_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			FunProg.TreeMenuSelectNode(treeMenu, e.ClickedItem.Tag.ToString());
		}

		private void mnuKartotekaUzytkownicy_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The tag is tried first with every "x" turned into "m", so "rux4" becomes "rum4"; if
			// no node has that tag, the original tag is used.
			string stag = e.ClickedItem.Tag.ToString();
			stag = stag.Replace("x", "m");
			if (!FunProg.TreeMenuSelectNode(treeMenu, stag))
			{
				stag = e.ClickedItem.Tag.ToString();
				FunProg.TreeMenuSelectNode(treeMenu, stag);
			}
		}

		//*** manual ***
		private void menuPomocSpis_Click(object sender, System.EventArgs e)
		{
			// The width is set before the help container is loaded, so it lays out at 450 px.
			panWczytaj.Width = 450;
			panWczytaj.Update();
			this.Update();
			SystemFunctions.ZasobnikPomocOtworz(panWczytaj, this);
			panWczytaj.Visible = true;
			panWczytaj.Update();
			this.Update();
		}

		private void menuPomocIndeks_Click(object sender, System.EventArgs e)
		{
			// The help file sits in the "Pomoc" folder next to the executable; administrators get
			// the admin file.
			string ph = Path.GetDirectoryName(Application.ExecutablePath) + "\\Pomoc\\" + ParProg.PlikHelp;
			if (ParBaza.UserAdmin) ph = Path.GetDirectoryName(Application.ExecutablePath) + "\\Pomoc\\" + ParProg.PlikHelpAdm;
			if (File.Exists(ph))
			{
				System.Windows.Forms.Help.ShowHelp(this, ph);
			}
			else
			{
				MessageBox.Show(this, "Brak pliku lub dostępu do pliku pomocy: " + ph + ". Sprawdź czy ten plik istnieje i czy masz wymagane prawa dostępu do pliku.", "Błąd dostępu do pliku pomocy", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void menuPomocPodrecznik_Click(object sender, EventArgs e)
		{
			// The manual is chosen the same way and opened with the system's default handler.
			string ph = Path.GetDirectoryName(Application.ExecutablePath) + "\\Pomoc\\" + ParProg.PlikPodrecznik;
			if (ParBaza.UserAdmin) ph = Path.GetDirectoryName(Application.ExecutablePath) + "\\Pomoc\\" + ParProg.PlikPodrecznikAdm;
			if (File.Exists(ph))
			{
				SystemFunctions.PlikOtworz(ph);
			}
			else
			{
				MessageBox.Show(this, "Brak pliku lub dostępu do pliku podręcznika: " + ph + ". Sprawdź czy ten plik istnieje i czy masz wymagane prawa dostępu do pliku.", "Błąd dostępu do pliku podręcznika", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void menuPomocPytanie_Click(object sender, System.EventArgs e)
		{
			this.Update();
			// The message subject is built from the product name and version.
			string zlec = System.Windows.Forms.Application.ProductName + " " + System.Windows.Forms.Application.ProductVersion;
			SystemFunctions.EMailOtworzNowy("support@helpdesk.example", "Pytanie, problem " + zlec, "", new string[0]);
		}

		private void menuPomocAktywacja_Click(object sender, System.EventArgs e)
		{
			// Licence activation dialog, shown modally.
			Form dlgLicencja = new dlgDemo("aktywacja");
			dlgLicencja.ShowDialog(this);
		}

		private void menuPomocProgram_Click(object sender, System.EventArgs e)
		{
			frmAbout frm = new frmAbout();
			frm.ShowDialog(this);
		}

		// archiwizator, menu: Narzędzia
		private void mnuNarzedziaArchiwizator_Click(object sender, System.EventArgs e)
		{
			// After the archiving dialog closes, the selected node's form is reloaded so it shows
			// the changed data.
			Cursor.Current = Cursors.WaitCursor;
			Form dlgArchiwizator = new dlgArchiw();
			dlgArchiwizator.Left = this.Left + 100;
			dlgArchiwizator.Top = this.Top + 100;
			dlgArchiwizator.ShowDialog(this);
			dlgArchiwizator.Dispose();
			Cursor.Current = Cursors.Default;
			if (treeMenu.SelectedNode != null) TreeNodeRefresh(treeMenu.SelectedNode);
		}

		// bazy, menu: Narzędzia
		private void mnuNarzedziaBazy_Click(object sender, System.EventArgs e)
		{
			// Database links dialog for the current connection, shown modally and disposed after.
			Cursor.Current = Cursors.WaitCursor;
			Form dlgBaza = new dlgLista(ParBaza.BazaPolaczenie, 0, false);
			dlgBaza.Left = this.Left + 100;
			dlgBaza.Top = this.Top + 100;
			dlgBaza.ShowDialog(this);
			dlgBaza.Dispose();
			Cursor.Current = Cursors.Default;
		}

		// aktualizacje, menu: Narzędzia
		public void Aktualizacja()
		{
			// Public entry point that runs the update check from outside this form.
			this.mnuNarzedziaAktualizacje_Click(null, EventArgs.Empty);
		}
		private void mnuNarzedziaAktualizacje_Click(object sender, System.EventArgs e)
		{
			this.Update();

			string pakiet;
			string tresc;
			// The update runs only when a package is available, using the package and description
			// that the check returns.
			if (SystemFunctions.AktualizacjaJest(true, out pakiet, out tresc))
				SystemFunctions.AktualizacjaWykonaj(pakiet, tresc);
		} 

		#endregion

		#region StatusStrip

		//*** login, logout i naprawa bazy ***
		private void statusUser_Click(object sender, System.EventArgs e)
		{
			// Logs in again. All child forms are closed, then the same steps as in Shown rebuild
			// the status text, rights, menus and tree for the new user; the licence and structure
			// checks are not repeated.
			if (FunBaza.Login())
			{
				ZamknijOknaMDI("");
				this.Update();

				// parametry aktualnego zalogowania
				statusMenu.Items[("statusUser")].Text = ParBaza.BazaPolaczenie + " / " + ParBaza.UserNazwa;
				ParBaza.OdczytUser(ParBaza.UserLogin);
				ParBaza.OdczytRaport();

				// jeśli użytkownik jest administratorem
				if (ParBaza.UserAdmin)
				{
					// *** TREE VIEW ***
					toolTree.Visible = true;
				}
				else
				{
					toolTree.Visible = false;
					// A non-admin loses admin mode here, as in Shown.
					ParProg.TrybAdmin = false;
				}
				UstawAdminTryb();

				// odczyt parametrów programu przypisanych do użytkownika
				ParProg.OdczytUser();

				// tree menu
				List<string> tree_rozwiniete = new List<string>();
				// The tree is rebuilt from an empty list, so every root starts expanded.
				TreeMenuPopulate(tree_rozwiniete);
				SystemFunctions.WygladTreeMenuOdczyt("Menu użytkownika", treeMenu);
				TreeMenuToTopMenu(treeMenu, mnuKartotekaRejestry, mnuKartotekaUzytkownicy);
			}
		} 

		#endregion
		#endregion

		#region Svent indywidualne

		private void mnuKartotekaDrukuj_Click(object sender, EventArgs e)
		{
			// dokumentCH
			if (this.ActiveMdiChild != null && this.ActiveMdiChild.Name == "karARDOK")
			{
				// Printing is done only when the active child is the register form; the cast
				// relies on that Name belonging only to karARDOK.
				karARDOK frmKA = (karARDOK)this.ActiveMdiChild;
				frmKA.WydrukKartoteka("kartoteka");
			}
		}

		private void mnuKartoteka_DropDownOpening(object sender, EventArgs e)
		{
			// The print item is enabled whenever any child is open, even though it acts only on
			// the register form.
			if (this.MdiChildren.Length > 0)
			{
				mnuKartotekaDrukuj.Enabled = true;
			}
			else
			{
				mnuKartotekaDrukuj.Enabled = false;
			}
		}

		private void mnuSloStatusy_Click(object sender, EventArgs e)
		{
			sloSLOWNIK slo = new sloSLOWNIK("slo_statusy");
			slo.Owner = this;
			slo.Show();
		}

		private void toolTreeTryb_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			Thread.Sleep(200);
			// Calls the menu handler for the other mode, so both routes behave the same.
			if (ParProg.TrybAdmin) this.mnuWidokTrybUser_Click(sender, e);
			else this.mnuWidokTrybAdmin_Click(sender, e);
			Cursor.Current = Cursors.Default;
		}

		public void StatusText(string tekst)
		{
			// Public so child forms can write messages to the right side of the status bar.
			statusRight.Text = tekst;
		}

		// lista identyfikatorów liczbowych rozdzielonych przecinkami
		private static string ListaIdentyfikatorow(string lista)
		{
			// Keeps only the comma-separated parts that parse as long integers. " 12, abc ,007"
			// gives "12,7", and an input with no numbers gives "".
			List<string> idy = new List<string>();
			foreach (string czesc in lista.Split(','))
			{
				long id;
				if (long.TryParse(czesc.Trim(), out id)) idy.Add(id.ToString());
			}
			return string.Join(",", idy);
		}

		private void mnuKartotekaWidPola_Click(object sender, EventArgs e)
		{
			// Selects the view node by its fixed tag; these nodes exist only in Premium user mode.
			FunProg.TreeMenuSelectNode(treeMenu, "wpo0");
		}

		private void mnuKartotekaWidPliki_Click(object sender, EventArgs e)
		{
			FunProg.TreeMenuSelectNode(treeMenu, "wpl0");
		}

		private void mnuKartotekaWidObieg_Click(object sender, EventArgs e)
		{
			FunProg.TreeMenuSelectNode(treeMenu, "wob0");
		}

		#endregion
	}
}
