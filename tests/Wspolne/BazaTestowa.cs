using System;
using System.IO;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// A new main database made by the program's own calls (as dlgLista makes one) on the
    /// PostgreSQL stand-in, with the seeded administrator logged in.
    /// </summary>
    public class BazaTestowa
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "dmsarchiw-testy");
        public readonly string Nazwa = "t" + Guid.NewGuid().ToString("N").Substring(0, 10) + ".sdf";

        public BazaTestowa()
        {
            // Windows a previous test left open are closed first.
            foreach (System.Windows.Forms.Form f in new System.Collections.Generic.List<System.Windows.Forms.Form>(System.Linq.Enumerable.Cast<System.Windows.Forms.Form>(System.Windows.Forms.Application.OpenForms)))
                f.Dispose();
            // The program's start (mdiMenu_Shown) makes the temporary folder; so do the tests.
            SystemFunctions.UsunPlikiTmp();
            Assert.True(FunBaza.BazaUtworz("sdf", Folder, Nazwa, "", ""));
            Assert.True(FunBaza.BazaStruktura("sdf", Folder, Nazwa, "", "", ParProg.PlikBazy));
            Zaloguj();
        }

        /// <summary>
        /// Points the program at this database as the administrator, as FunBaza.Login does.
        /// </summary>
        public void Zaloguj()
        {
            ParBaza.BazaPolaczenie = "Testy";
            ParBaza.BazaRodzaj = "sdf";
            ParBaza.BazaLokalizacja = Folder;
            ParBaza.BazaNazwa = Nazwa;
            ParBaza.BazaLogin = ParBaza.BazaHaslo = "";
            ParBaza.BazaConStr = FunBaza.UtworzParConStr("sdf", Folder, Nazwa, "", "");
            ParBaza.UserID = 0;
            ParBaza.OdczytUser("admin");
            ParProg.TrybAdmin = true;
        }
    }
}
