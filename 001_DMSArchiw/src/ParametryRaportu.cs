using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// What a report is printed from. A struct of plain fields: the callers declare it without
    /// new and assign every field, and pass some of them as out arguments.
    /// </summary>
    public struct ParametryRaportu
    {
        /// <summary>"raport", "kartoteka", "dokument", "grafika" or the view's kind.</summary>
        public string raprodzaj;
        /// <summary>The report's name: picks the routine and the registry key Raport\rapnazwa.</summary>
        public string rapnazwa;
        public string raptytul;
        public int rej_id;
        /// <summary>The archive record (arc_id).</summary>
        public long dok_id;
        /// <summary>First selected number; the image print passes the file id in it.</summary>
        public string rej_nrod;
        /// <summary>Last selected number; the image print passes the temporary file in it.</summary>
        public string rej_nrdo;
        /// <summary>arc_id list of the selected rows, "" for one or none.</summary>
        public string rej_docs;
        public string karnazwa;
        public string karkomenda;
        public string kartreepath;
        public Form karokno;
        public string rapfiltr;
        public string baza_nazwa;
        public string baza_login;
        public string baza_haslo;
    }
}
