using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Program settings. The window and admin-mode values are read at start (Program.Main), the
    /// per-user options by OdczytUser after login; all of them are kept through FunReg.
    /// </summary>
    public static class ParProg
    {
        // Set only by a licence the licence server confirmed (FunLic).
        public static string ProgramWersja = "";
        public static bool TrybAdmin = false;

        public static bool TreeMenuWyodrebnij = true;
        public static bool TreeMenuMojeOpcje = true;
        public static bool TreeMenuMojeLiczba = true;
        public static bool TreeMenuMojeStatusyLiczba = true;
        public static bool TreeMenuInniOpcje = true;
        public static bool TreeMenuInniLiczba = true;
        public static bool TreeMenuInniStatusyLiczba = true;
        public static bool TreeMenuGrupyOpcje = true;
        public static bool TreeMenuGrupyLiczba = true;
        public static bool TreeMenuDokPokaz = true;
        public static int TreeMenuSzerokosc = 190;

        public static int OknoStartSzer = 0;
        public static int OknoStartWys = 0;
        public static int OknoStartX = 0;
        public static int OknoStartY = 0;

        public static Font FontFrm;
        public static Font FontMnu;
        public static bool WidokLeweMenu = true;
        public static bool WidokLiniaStatusu = true;

        public static View DokListaWidok = View.Details;
        public static bool DokOknoUstaw = false;
        public static int DokOknoSzerokosc = 0;
        public static int DokOknoSzerKolPola = 0;
        public static bool DokOknoPanelSkanera = false;

        public static string FolderTemp = Path.Combine(Path.GetTempPath(), "DMSArchiw") + Path.DirectorySeparatorChar;
        // Structure scripts of the main and of a register's own database, beside the exe.
        public static string PlikBazy = "BazaGlowna.sql";
        public static string PlikRejestru = "BazaRejestru.sql";
        // Help files and manuals in the Pomoc folder beside the exe.
        public static string PlikHelp = "DMSArchiw.chm";
        public static string PlikHelpAdm = "DMSArchiwAdmin.chm";
        public static string PlikPodrecznik = "DMSArchiw.pdf";
        public static string PlikPodrecznikAdm = "DMSArchiwAdmin.pdf";
        // Address of the update server, from the program's configuration file.
        public static string SerwerAktualizacji = System.Configuration.ConfigurationManager.AppSettings["SerwerAktualizacji"] ?? "";
        public static bool Windows7 = Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);

        /// <summary>
        /// Subkey of the logged-in user's options.
        /// </summary>
        public static string UserKlucz
        {
            get { return @"Użytkownik\" + ParBaza.UserLogin; }
        }

        /// <summary>
        /// Reads what the main window needs before it exists: its size and position as it was
        /// closed, and the last admin mode.
        /// </summary>
        public static void OdczytStart()
        {
            OknoStartSzer = Convert.ToInt32(FunReg.ProgSubKeyRead("Okno", "Szerokość", "0"));
            OknoStartWys = Convert.ToInt32(FunReg.ProgSubKeyRead("Okno", "Wysokość", "0"));
            OknoStartX = Convert.ToInt32(FunReg.ProgSubKeyRead("Okno", "X", "0"));
            OknoStartY = Convert.ToInt32(FunReg.ProgSubKeyRead("Okno", "Y", "0"));
            TrybAdmin = FunReg.ProgKeyRead("Ostatni tryb admin", "0") == "1";
        }

        /// <summary>
        /// Reads the options kept for the logged-in user and the document window's look.
        /// </summary>
        public static void OdczytUser()
        {
            TreeMenuWyodrebnij = Opcja("TreeMenuWyodrebnij");
            TreeMenuMojeOpcje = Opcja("TreeMenuMojeOpcje");
            TreeMenuMojeLiczba = Opcja("TreeMenuMojeLiczba");
            TreeMenuMojeStatusyLiczba = Opcja("TreeMenuMojeStatusyLiczba");
            TreeMenuInniOpcje = Opcja("TreeMenuInniOpcje");
            TreeMenuInniLiczba = Opcja("TreeMenuInniLiczba");
            TreeMenuInniStatusyLiczba = Opcja("TreeMenuInniStatusyLiczba");
            TreeMenuGrupyOpcje = Opcja("TreeMenuGrupyOpcje");
            TreeMenuGrupyLiczba = Opcja("TreeMenuGrupyLiczba");
            TreeMenuDokPokaz = Opcja("TreeMenuDokPokaz");
            DokOknoUstaw = FunReg.ProgSubKeyRead("Dokument", "Ustaw", "0") == "1";
            if (DokOknoUstaw)
            {
                DokOknoSzerokosc = Convert.ToInt32(FunReg.ProgSubKeyRead("Dokument", "Szerokość okna", "0"));
                DokOknoSzerKolPola = Convert.ToInt32(FunReg.ProgSubKeyRead("Dokument", "Szerokość kolumny parametrów", "0"));
                DokOknoPanelSkanera = FunReg.ProgSubKeyRead("Dokument", "Panel skanera", "0") == "1";
                DokListaWidok = (View)Enum.Parse(typeof(View), FunReg.ProgSubKeyRead("Dokument", "Lista plików", View.Details.ToString()));
            }
        }

        private static bool Opcja(string nazwa)
        {
            return FunReg.ProgSubKeyRead(UserKlucz, nazwa, "1") == "1";
        }
    }
}
