/*
 * Shows the program's product name and version, read from its assembly by reflection, and the
 * licensed edition from ParProg.ProgramWersja, in a fixed dialog whose OK button both accepts and
 * cancels.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// About box: product, version and the edition a confirmed licence gave (ParProg.ProgramWersja).
    /// </summary>
    public class frmAbout : Form
    {
        private Label labProdukt;
        private Label labWersja;
        private Label labEdycja;
        private Label labOpis;
        private Button butOK;

        public frmAbout()
        {
            InitializeComponent();
            // The program's own assembly, whichever program hosts it.
            Assembly program = typeof(frmAbout).Assembly;
            AssemblyProductAttribute produkt = (AssemblyProductAttribute)Attribute.GetCustomAttribute(program, typeof(AssemblyProductAttribute));
            // Without an AssemblyProduct attribute the assembly's simple name is shown instead.
            labProdukt.Text = produkt != null ? produkt.Product : program.GetName().Name;
            labWersja.Text = "Wersja " + program.GetName().Version;
            // An empty edition string is shown as no confirmed licence.
            labEdycja.Text = "Edycja: " + (ParProg.ProgramWersja.Length > 0 ? ParProg.ProgramWersja : "brak potwierdzonej licencji");
            Text = "O programie " + labProdukt.Text;
        }

        private void InitializeComponent()
        {
            labProdukt = new Label { Name = "labProdukt", Location = new Point(16, 16), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold) };
            labWersja = new Label { Name = "labWersja", Location = new Point(18, 50), AutoSize = true };
            labEdycja = new Label { Name = "labEdycja", Location = new Point(18, 70), AutoSize = true };
            labOpis = new Label { Location = new Point(18, 96), Size = new Size(300, 30), Text = "Archiwum dokumentów: rejestry, jednostki archiwalne, załączone pliki, udostępnianie i raporty." };
            butOK = new Button { Text = "OK", Location = new Point(243, 134), Size = new Size(75, 23), DialogResult = DialogResult.OK };

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(334, 170);
            Controls.AddRange(new Control[] { labProdukt, labWersja, labEdycja, labOpis, butOK });
            AcceptButton = butOK;
            CancelButton = butOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "frmAbout";
        }
    }
}
