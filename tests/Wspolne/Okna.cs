using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// Runs an action and answers the modal windows it opens, as a user would: message boxes
    /// get the next answer from the list (OK when it runs out) and their text is kept; any other
    /// modal form is handed to the given handler, or closed.
    /// </summary>
    public static class Okna
    {
        private static readonly HashSet<Form> Widziane = new HashSet<Form>();

        static Okna()
        {
            // Dialogs the program leaves undisposed with an owner crash Mono's finalizer when the
            // test domain unloads; they are kept from finalization instead.
            AppDomain.CurrentDomain.DomainUnload += (s, e) =>
            {
                foreach (Form f in Widziane.Concat(Application.OpenForms.Cast<Form>())) GC.SuppressFinalize(f);
            };
        }

        public static List<string> Odpowiadaj(Action akcja, params DialogResult[] odpowiedzi)
        {
            return Odpowiadaj(akcja, null, odpowiedzi);
        }

        public static List<string> Odpowiadaj(Action akcja, Action<Form> okno, params DialogResult[] odpowiedzi)
        {
            List<string> teksty = new List<string>();
            Queue<DialogResult> kolejka = new Queue<DialogResult>(odpowiedzi);
            HashSet<Form> obsluzone = new HashSet<Form>();
            Timer timer = new Timer() { Interval = 30 };
            timer.Tick += (s, e) =>
            {
                // A dialog shown again (e.g. a login asked once more) is answered again.
                obsluzone.RemoveWhere(f => !f.Visible);
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    Widziane.Add(f);
                    if (!f.Visible || !f.Modal || obsluzone.Contains(f)) continue;
                    obsluzone.Add(f);
                    FieldInfo pole = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (pole != null)
                    {
                        teksty.Add(f.Text + ": " + pole.GetValue(f));
                        f.DialogResult = kolejka.Count > 0 ? kolejka.Dequeue() : DialogResult.OK;
                    }
                    else if (okno != null) okno(f);
                    else f.Close();
                }
            };
            timer.Start();
            try { akcja(); }
            finally { timer.Dispose(); }
            return teksty;
        }

        /// <summary>
        /// Calls a private handler or method of a form, as the control wired to it would.
        /// </summary>
        public static object Wywolaj(object obiekt, string metoda, params object[] argumenty)
        {
            MethodInfo mi = obiekt.GetType().GetMethod(metoda, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (argumenty.Length == 0 && mi.GetParameters().Length == 2) argumenty = new object[] { obiekt, EventArgs.Empty };
            return mi.Invoke(obiekt, argumenty);
        }

        /// <summary>
        /// A private control or field of a form.
        /// </summary>
        public static T Pole<T>(object obiekt, string nazwa)
        {
            return (T)obiekt.GetType().GetField(nazwa, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obiekt);
        }
    }
}
