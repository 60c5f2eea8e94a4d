using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// The licence check at start: only a licence the licence server confirms lets the program
    /// run and sets its edition.
    /// </summary>
    public static class FunLic
    {
        /// <summary>
        /// Asks the licence server about the stored key. On refusal it shows the licence window
        /// and returns false, and the program closes.
        /// </summary>
        public static bool Sprawdz(Form owner)
        {
            string wersja, komunikat;
            if (SerwerLicencji.Potwierdz(FunReg.ProgKeyRead("Klucz licencji", ""), out wersja, out komunikat))
            {
                ParProg.ProgramWersja = wersja;
                return true;
            }
            using (dlgDemo dlg = new dlgDemo("demo"))
                dlg.ShowDialog(owner);
            return false;
        }

        /// <summary>
        /// Activates the key: it is kept only when the licence server confirms it.
        /// </summary>
        public static bool Aktywuj(string klucz, out string komunikat)
        {
            string wersja;
            if (!SerwerLicencji.Potwierdz(klucz, out wersja, out komunikat)) return false;
            FunReg.ProgKeySave("Klucz licencji", klucz);
            ParProg.ProgramWersja = wersja;
            return true;
        }
    }
}
