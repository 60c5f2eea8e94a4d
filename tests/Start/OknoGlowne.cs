using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The main window behind the licence check: created as Program.Main creates it, but without
    /// its Shown handler (the licence check, which the licence server's stand-in always refuses),
    /// then logged in through its own re-login path, statusUser_Click, which runs the rest of the start.
    /// </summary>
    public static class OknoGlowne
    {
        public static mdiMenu Otworz(BazaTestowa baza, string login = "admin", string haslo = "")
        {
            FunReg.BaseKeySaveLogin("testy", "sdf", BazaTestowa.Folder, baza.Nazwa, "", "");
            FunReg.ProgKeySave("Ostatnia baza", "testy");
            mdiMenu okno = new mdiMenu();
            object klucz = typeof(Form).GetField("ShownEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            EventHandlerList zdarzenia = (EventHandlerList)typeof(Component).GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(okno);
            zdarzenia.RemoveHandler(klucz, Delegate.CreateDelegate(typeof(EventHandler), okno, "mdiMenu_Shown"));
            okno.Show();
            Zaloguj(okno, login, haslo);
            return okno;
        }

        /// <summary>
        /// Logs in again from the status bar, typing the login and password into the login window.
        /// </summary>
        public static System.Collections.Generic.List<string> Zaloguj(mdiMenu okno, string login, params string[] hasla)
        {
            int proba = 0;
            return Okna.Odpowiadaj(() => Okna.Wywolaj(okno, "statusUser_Click"), f =>
            {
                if (!(f is dlgLogin) || proba == hasla.Length) { f.DialogResult = DialogResult.Cancel; return; }
                Okna.Pole<TextBox>(f, "txtLogin").Text = login;
                Okna.Pole<TextBox>(f, "txtHaslo").Text = hasla[proba++];
                f.DialogResult = DialogResult.OK;
            });
        }
    }
}
