/*
 * Shows a help pane: a form hosting a WebBrowser that displays topics from a compiled HTML help
 * file, using the admin file when ParProg.TrybAdmin is set and the user file otherwise. It is
 * built with a container panel and an owner form. When shown, it opens the start topic. The
 * toolbar buttons move back and forward, open the start topic or the table of contents, and print.
 * The close button removes the pane from the container and tells the owner form to close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DMSArchiw
{
    public class panPomoc : Form
    {
        IContainer components;
        private ToolStrip toolPomoc;
        private ToolStripButton butSpistresci;
        private WebBrowser wbHelp;
        private ToolStripButton butWstecz;
        private ToolStripButton butDalej;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton butStart;
        private ToolStrip toolPomoc2;
        private ToolStripButton butPomocZamknij;
        private ToolStripButton butPomocWydruk;
        private Panel akt_zasobnik;
        private Form akt_parent;

        /// <summary>
        /// Both paths are built once per instance, before the constructor body runs, from the
        /// executable's folder plus a Pomoc subfolder and the file names held in ParProg.
        /// </summary>
        string plik_help = System.IO.Path.GetDirectoryName(Application.ExecutablePath)+
            @"\Pomoc\" + ParProg.PlikHelp;
        string plik_admhelp = System.IO.Path.GetDirectoryName(Application.ExecutablePath)+
            @"\Pomoc\" + ParProg.PlikHelpAdm;
        

        /// <summary>
        /// The container panel and owner form are kept for ZasobnikUsun, which reads both without
        /// null checks.
        /// </summary>
        public panPomoc(Panel par_zasobnik, Form par_parent)
        {
            akt_zasobnik = par_zasobnik;
            akt_parent = par_parent;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        { if (disposing && (components != null)) { components.Dispose(); } base.Dispose(disposing); }


        private void InitializeComponent()
        {
            this.toolPomoc = new ToolStrip();
            this.butWstecz = new ToolStripButton();
            this.butDalej = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.butStart = new ToolStripButton();
            this.butSpistresci = new ToolStripButton();
            this.wbHelp = new WebBrowser();
            this.toolPomoc2 = new ToolStrip();
            this.butPomocZamknij = new ToolStripButton();
            this.butPomocWydruk = new ToolStripButton();

            this.toolPomoc.SuspendLayout();
            this.toolPomoc2.SuspendLayout();
            this.SuspendLayout();
            this.toolPomoc.GripStyle = ToolStripGripStyle.Hidden;
            this.toolPomoc.Items.AddRange(new ToolStripItem[] { this.butWstecz, this.butDalej, this.toolStripSeparator1, this.butStart, this.butSpistresci });
            this.toolPomoc.Location = new Point(0, 0);
            this.toolPomoc.Name = "toolPomoc";
            this.toolPomoc.Padding = new Padding(2, 3, 1, 3);
            this.toolPomoc.Size = new Size(337, 29);
            this.toolPomoc.TabIndex = 1;
            this.toolPomoc.Text = "toolPomoc";
            this.butWstecz.Image = DMSArchiw.Properties.Resources.wstecz;
            this.butWstecz.ImageTransparentColor = Color.Magenta;
            this.butWstecz.Name = "butWstecz";
            this.butWstecz.Size = new Size(62, 20);
            this.butWstecz.Text = "Wstecz";
            this.butWstecz.Click += new EventHandler(this.butWstecz_Click);
            this.butDalej.Image = DMSArchiw.Properties.Resources.dalej;
            this.butDalej.ImageTransparentColor = Color.Magenta;
            this.butDalej.Name = "butDalej";
            this.butDalej.RightToLeft = RightToLeft.Yes;
            this.butDalej.Size = new Size(51, 20);
            this.butDalej.Text = "Dalej";
            this.butDalej.Click += new EventHandler(this.butDalej_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 23);
            this.butStart.Image = DMSArchiw.Properties.Resources.parprog;
            this.butStart.ImageTransparentColor = Color.Magenta;
            this.butStart.Name = "butStart";
            this.butStart.Size = new Size(51, 20);
            this.butStart.Text = "Start";
            this.butStart.Click += new EventHandler(this.butStart_Click);
            this.butSpistresci.Image = DMSArchiw.Properties.Resources.wlasciwosci;
            this.butSpistresci.ImageTransparentColor = Color.Magenta;
            this.butSpistresci.Name = "butSpistresci";
            this.butSpistresci.Size = new Size(75, 20);
            this.butSpistresci.Text = "Spis treści";
            this.butSpistresci.Click += new EventHandler(this.butSpistresci_Click);
            this.wbHelp.Dock = DockStyle.Fill;
            this.wbHelp.Location = new Point(0, 29);
            this.wbHelp.MinimumSize = new Size(20, 20);
            this.wbHelp.Name = "wbHelp";
            this.wbHelp.Size = new Size(337, 474);
            this.wbHelp.TabIndex = 2;

            toolPomoc2.AutoSize = false;
            toolPomoc2.Dock = System.Windows.Forms.DockStyle.Right;
            toolPomoc2.GripStyle = ToolStripGripStyle.Hidden;
            toolPomoc2.Items.AddRange(new ToolStripItem[] { this.butPomocZamknij, this.butPomocWydruk });
            toolPomoc2.Location = new Point(337, 0);
            toolPomoc2.Name = "toolPomoc2";
            toolPomoc2.Padding = new Padding(1, 0, 0, 0);
            toolPomoc2.ShowItemToolTips = false;
            toolPomoc2.Size = new Size(26, 503);
            toolPomoc2.TabIndex = 8;
            toolPomoc2.Text = "toolZnajdz";

            butPomocZamknij.Image = DMSArchiw.Properties.Resources.zamknij;
            butPomocZamknij.ImageTransparentColor = System.Drawing.Color.Magenta;
            butPomocZamknij.Name = "butPomocZamknij";
            butPomocZamknij.Size = new System.Drawing.Size(24, 63);
            butPomocZamknij.Text = "Zamknij";
            butPomocZamknij.TextDirection = ToolStripTextDirection.Vertical90;
            butPomocZamknij.TextImageRelation = TextImageRelation.ImageAboveText;
            butPomocZamknij.Click += new EventHandler(butPomocZamknij_Click);

            butPomocWydruk.Image = DMSArchiw.Properties.Resources.drukuj;
            butPomocWydruk.ImageTransparentColor = System.Drawing.Color.Magenta;
            butPomocWydruk.Name = "butPomocWydruk";
            butPomocWydruk.Size = new System.Drawing.Size(24, 64);
            butPomocWydruk.Text = "&Wydruk";
            butPomocWydruk.TextDirection = ToolStripTextDirection.Vertical90;
            butPomocWydruk.TextImageRelation = TextImageRelation.ImageAboveText;
            butPomocWydruk.Click += new EventHandler(butPomocWydruk_Click);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(363, 503);
            this.Controls.Add(this.wbHelp);
            this.Controls.Add(this.toolPomoc);
            this.Controls.Add(toolPomoc2);
            this.Name = "panPomoc";

            this.Tag = "pan_help";
            this.Text = "Pomoc";
            this.Load += new EventHandler(this.frmHelp_Load);
            this.Shown += new EventHandler(this.frmHelp_Shown);
            this.DragEnter += new DragEventHandler(this.panPomoc_DragEnter);
            this.toolPomoc.ResumeLayout(false);
            this.toolPomoc.PerformLayout();
            this.toolPomoc2.ResumeLayout(false);
            this.toolPomoc2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void frmHelp_Load(object sender, EventArgs e)
        {
            // Gives both toolbars the program's shared toolbar style before the form is first
            // displayed.
            SystemFunctions.ToolboxSetStyle(toolPomoc);
            SystemFunctions.ToolboxSetStyle(toolPomoc2);
            this.Update();
        }

        private void butStart_Click(object sender, EventArgs e)
        {
            if (ParProg.TrybAdmin)
            {
                // The mk:@MSITStore: prefix opens a page inside a compiled help archive; the part
                // after :: is the topic's path within that archive.
                this.wbHelp.Navigate("mk:@MSITStore:" + plik_admhelp + "::/admarchiwum.htm");
            }
            else
            {
                this.wbHelp.Navigate("mk:@MSITStore:" + plik_help + "::/archiwum.htm");
            }
        }

        private void butSpistresci_Click(object sender, EventArgs e)
        {
            if (ParProg.TrybAdmin)
            {
                this.wbHelp.Navigate("mk:@MSITStore:" + plik_admhelp + "::/adminspis.htm");
            }
            else
            {
                this.wbHelp.Navigate("mk:@MSITStore:" + plik_help + "::/spis_tresci.htm");
            }
        }

        private void butWstecz_Click(object sender, EventArgs e)
        { this.wbHelp.GoBack(); }

        private void butDalej_Click(object sender, EventArgs e)
        { this.wbHelp.GoForward(); }

        private void toolScanerZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Always returns the fixed width 500 and ignores par_gdywidoczny; the only side effect is
        /// an optional focus on the browser.
        /// </summary>
        public int GetSzerokoscDokumentu(bool par_gdywidoczny, bool par_withfocus)
        {
            if (par_withfocus)
            {
                wbHelp.Focus();
            }

            int szer_prawa = 500;

            return szer_prawa;
        }

        /// <summary>
        /// Runs the same navigation as the Start button, so the pane opens on the start topic each
        /// time it is shown.
        /// </summary>
        private void frmHelp_Shown(object sender, EventArgs e)
        {
            if (ParProg.TrybAdmin)
            {
                this.wbHelp.Navigate("mk:@MSITStore:" + plik_admhelp + "::/admarchiwum.htm");
            }
            else
            {
                this.wbHelp.Navigate("mk:@MSITStore:" + plik_help + "::/archiwum.htm");
            }
            this.Update();
        }


        private void panPomoc_DragEnter(object sender, DragEventArgs e)
        {
            toolPomoc.Focus();
        }

        private void butPomocZamknij_Click(object sender, EventArgs e)
        {
            ZasobnikUsun("pomoc");
        }

        private void ZasobnikUsun(string opcja)
        {
            // With an empty container nothing happens, and the owner form is not notified.
            if (akt_zasobnik.Controls.Count > 0)
            {
                foreach (Control ctr in akt_zasobnik.Controls)
                {
                    // Only the first control whose Tag text equals opcja is handled; it is cast to
                    // Form, so a matching control that is not a form throws.
                    if (ctr.Tag != null && ctr.Tag.ToString() == opcja)
                    {
                        akt_zasobnik.Visible = false;
                        this.Parent.Update();
                        Form frm_prog = (Form)ctr;
                        frm_prog.Close();
                        // Leaves the loop right after the close, so enumeration does not continue
                        // over a Controls collection the close may change.
                        break;
                    }
                }
                // The owner's type is chosen by its Name string; an owner with any other name is
                // not told to close its panel.
                if (akt_parent.Name == "karARDOK")
                {
                    karARDOK kar_widok = (karARDOK)akt_parent;
                    kar_widok.ZamknijPanel(opcja, "kartoteka");
                }
                else if (akt_parent.Name == "karWIDOK")
                {
                    karWIDOK kar_widok = (karWIDOK)akt_parent;
                    kar_widok.ZamknijPanel(opcja, "kartoteka");
                }
            }
        }

        private void butPomocWydruk_Click(object sender, EventArgs e)
        {
            wbHelp.ShowPrintDialog();
        }
    }
}
