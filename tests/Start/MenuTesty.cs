using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The main window's Widok, Narzędzia and Pomoc menus, run from their handlers.
    /// </summary>
    public class MenuTesty
    {
        private readonly BazaTestowa baza = new BazaTestowa();

        [Fact]
        public void WidokMenuStatusIRozmiarOknaPrzyNastepnymStarcie()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            foreach (string[] widok in new[] { new[] { "mnuWidokMenu", "treeMenu" }, new[] { "mnuWidokStatus", "statusMenu" } })
            {
                Okna.Pole<ToolStripMenuItem>(okno, widok[0]).Checked = false;
                Okna.Wywolaj(okno, widok[0] + "_Click");
                Assert.False(Okna.Pole<Control>(okno, widok[1]).Visible);
                Okna.Pole<ToolStripMenuItem>(okno, widok[0]).Checked = true;
                Okna.Wywolaj(okno, widok[0] + "_Click");
                Assert.True(Okna.Pole<Control>(okno, widok[1]).Visible);
            }

            okno.WindowState = FormWindowState.Normal;
            okno.SetBounds(30, 40, 1100, 800);
            okno.Close();
            ParProg.OdczytStart();
            okno = new mdiMenu();
            Assert.Equal(new System.Drawing.Rectangle(30, 40, 1100, 800), okno.Bounds);
            Assert.True(ParProg.TrybAdmin);
        }

        [Fact]
        public void SzerokoscDrzewaWracaPoPrzebudowieIPrzyNastepnymStarcie()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            // the user widens the tree with the splitter beside its panel, then keeps its look
            Okna.Pole<Panel>(okno, "panTree").Width = 300;
            Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "menuTree2Szerokosc_Click"), DialogResult.Yes);
            Okna.Pole<Panel>(okno, "panTree").Width = 200;
            Okna.Wywolaj(okno, "toolTreeTryb_Click");
            Assert.Equal(300, Okna.Pole<TreeView>(okno, "treeMenu").Width);
            okno.Close();
            okno = OknoGlowne.Otworz(baza);
            Assert.Equal(300, Okna.Pole<TreeView>(okno, "treeMenu").Width);
            okno.Close();
        }

        [Fact]
        public void NarzedziaIPomocOtwierajaSwojeOkna()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            List<string> okna = new List<string>();
            foreach (string menu in new[] { "mnuNarzedziaParProg", "mnuNarzedziaParBazy", "mnuNarzedziaBazy", "mnuNarzedziaArchiwizator", "menuPomocProgram" })
                Okna.Odpowiadaj(() => Okna.Wywolaj(okno, menu + "_Click"), f => { okna.Add(f.Name); f.DialogResult = DialogResult.Cancel; });
            Assert.Equal(new[] { "dlgParProg", "dlgParBaza", "dlgLista", "dlgArchiw", "frmAbout" }, okna);

            // Admin mode opened the help panel in the tray at login (Pomoc > Spis treści does the same).
            Panel tacka = Okna.Pole<Panel>(okno, "panWczytaj");
            Assert.True(tacka.Visible);
            Assert.Equal("pomoc", tacka.Controls.Cast<Control>().Single().Tag);

            // Help index and manual are looked for in Pomoc beside the running exe (here the test
            // runner's, so the message names them), where the build puts them for DMSArchiw.exe;
            // the question goes to the desktop's mail client.
            foreach (string[] pomoc in new[] { new[] { "menuPomocIndeks", "DMSArchiwAdmin.chm" }, new[] { "menuPomocPodrecznik", "DMSArchiwAdmin.pdf" } })
            {
                Assert.Contains(pomoc[1], Okna.Odpowiadaj(() => Okna.Wywolaj(okno, pomoc[0] + "_Click")).Single());
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pomoc", pomoc[1])));
            }
            foreach (string t in Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "menuPomocPytanie_Click")))
                Assert.Contains("mailto:support@helpdesk.example?subject=Pytanie", t);
            okno.Close();
        }

        [Fact]
        public void MenuKartotekaIDrzewaDochodzaDoWyniku()
        {
            mdiMenu okno = OknoGlowne.Otworz(baza);
            TreeView drzewo = Okna.Pole<TreeView>(okno, "treeMenu");
            Dane.Rejestr("Umowy");
            Okna.Wywolaj(okno, "menuTree2Odswiez_Click");
            Assert.Equal("Umowy", drzewo.Nodes[0].Nodes[0].Text);

            // The tree's look kept with [Tak] comes back after the tree is built again.
            drzewo.Nodes[1].Collapse();
            Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "menuTree2Szerokosc_Click"), DialogResult.Yes);
            Okna.Wywolaj(okno, "toolTreeTryb_Click");
            Assert.Equal(2, drzewo.Nodes.Count);
            Assert.False(drzewo.Nodes[1].IsExpanded);
            Okna.Wywolaj(okno, "treeMenu_NodeMouseClick", okno, new TreeNodeMouseClickEventArgs(drzewo.Nodes[1], MouseButtons.Right, 1, 0, 0));
            Okna.Wywolaj(okno, "mnuTreeUserRozwin_Click");
            Assert.True(drzewo.Nodes[1].IsExpanded);

            ParProg.ProgramWersja = "Premium";
            Okna.Wywolaj(okno, "mnuTreeUserOdswiez_Click");
            foreach (string widok in new[] { "Pola", "Pliki", "Obieg" })
            {
                Okna.Wywolaj(okno, "mnuKartotekaWid" + widok + "_Click");
                Assert.Equal("karWIDOK", okno.ActiveMdiChild.Name);
            }
            ParProg.ProgramWersja = "";
            Okna.Wywolaj(okno, "mnuKartotekaZamknij_Click");
            Assert.True(okno.IsDisposed);
        }

        [Fact]
        public void AktualizacjaZSerweraPobranaIRozpakowana()
        {
            TcpListener wolny = new TcpListener(IPAddress.Loopback, 0);
            wolny.Start();
            int port = ((IPEndPoint)wolny.LocalEndpoint).Port;
            wolny.Stop();
            string stubs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs");
            Process serwer = Process.Start(new ProcessStartInfo("python3", Path.Combine(stubs, "aktualizacje", "serwer.py") + " " + port) { UseShellExecute = false });
            try
            {
                System.Threading.Thread.Sleep(1000);
                mdiMenu okno = OknoGlowne.Otworz(baza);
                string folder = ParProg.FolderTemp + "Aktualizacja";
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                ParProg.SerwerAktualizacji = "http://localhost:" + port;
                var teksty = Okna.Odpowiadaj(() => okno.Aktualizacja(), DialogResult.Yes, DialogResult.OK);
                Assert.StartsWith("Aktualizacja programu: DMSArchiw 1.0.1.0", teksty[0]);
                Assert.Contains("DMSArchiw 1.0.1.0", File.ReadAllText(Path.Combine(folder, "czytaj.txt")));
                okno.Close();
            }
            finally
            {
                serwer.Kill();
                ParProg.SerwerAktualizacji = "";
            }
        }
    }
}
