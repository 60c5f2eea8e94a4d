namespace DMSArchiw
{
    /// <summary>
    /// The register form's context (karARDOK.ParRej): the tree node it shows and the numbering
    /// and file database of the register chosen in the document. Public fields, since the form
    /// passes them by ref and out.
    /// </summary>
    public struct ParametryRejestru
    {
        // the tree node: rej_rodzaj "p" root, "g" group, "r" register or user; grupa_rodzaj "d"
        // registers, "u" users; rej_obieg "w" entered, "m" shared with me, "d" shared by me
        public string rej_rodzaj;
        public string grupa_rodzaj;
        public string rej_obieg;
        public int rej_id;
        public int user_id;
        public int grupa_id;
        public int dok_id;
        public string rej_wargrup;
        public string rej_children;

        // the register of the open document (arc_rejestry)
        public string rej_symbol;
        public string dok_symbol;
        public string num_szablon;
        public string num_zerowanie;
        public bool num_edycja;
        public bool num_auto;
        public string baza_nazwa;
        public string baza_login;
        public string baza_haslo;
    }
}
