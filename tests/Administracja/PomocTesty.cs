using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Pomoc > O programie and the help panel in the main window's side tray. The panel's browser
    /// has no engine under Mono, so the panel is opened only where the tray is hidden, as at the
    /// start in admin mode (navigating a shown panel cannot run here).
    /// </summary>
    public class PomocTesty
    {
        [Fact]
        public void OProgramieIPanelPomocy()
        {
            BazaTestowa baza = new BazaTestowa();
            mdiMenu menu = OknoGlowne.Otworz(baza);
            try
            {
                Form oProgramie = null;
                string produkt = null, edycja = null;
                Okna.Odpowiadaj(() => Okna.Wywolaj(menu, "menuPomocProgram_Click"), f =>
                {
                    oProgramie = f;
                    produkt = Okna.Pole<Label>(f, "labProdukt").Text;
                    edycja = Okna.Pole<Label>(f, "labEdycja").Text;
                    f.Close();
                });
                oProgramie.Dispose();
                Assert.Equal("DMSArchiw", produkt);
                Assert.Equal("Edycja: brak potwierdzonej licencji", edycja);

                // Entering admin mode at the start opened the help; Zamknij closes it, Pomoc >
                // Spis treści opens it again.
                Panel zasobnik = Okna.Pole<Panel>(menu, "panWczytaj");
                for (int i = 0; i < 2; i++)
                {
                    panPomoc pomoc = zasobnik.Controls.OfType<panPomoc>().Single();
                    Assert.Equal("pomoc", pomoc.Tag);
                    Assert.True(zasobnik.Visible);
                    Okna.Wywolaj(pomoc, "butPomocZamknij_Click");
                    Assert.Empty(zasobnik.Controls.OfType<panPomoc>());
                    Assert.False(zasobnik.Visible);
                    if (i == 0) Okna.Wywolaj(menu, "menuPomocSpis_Click");
                }
            }
            finally
            {
                menu.Dispose();
            }
            // The help files Pomoc opens, beside the program.
            foreach (string plik in new[] { ParProg.PlikHelp, ParProg.PlikHelpAdm, ParProg.PlikPodrecznik, ParProg.PlikPodrecznikAdm })
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Pomoc", plik)), plik);
        }

        [Fact]
        public void PonownyTrybAdministratoraNieBlokujeOkna()
        {
            BazaTestowa baza = new BazaTestowa();
            int rej = RejestrTesty.NowyRejestr("Umowy");
            mdiMenu menu = OknoGlowne.Otworz(baza);
            try
            {
                // Each entry into admin mode opens the help tray again.
                for (int i = 0; i < 2; i++)
                {
                    Okna.Wywolaj(menu, "mnuWidokTrybUser_Click");
                    Okna.Wywolaj(menu, "mnuWidokTrybAdmin_Click");
                }
                Assert.Single(Okna.Pole<Panel>(menu, "panWczytaj").Controls.OfType<panPomoc>());
                Form dialog = null;
                MenuDrzewa.Wlasciwosci(menu, "rdx" + rej, f => { dialog = f; f.Close(); });
                Assert.IsType<dlgWlasRejestr>(dialog);
                Assert.True(menu.Enabled);
            }
            finally
            {
                menu.Dispose();
            }
        }
    }
}
