namespace DMSArchiw
{
    /// <summary>
    /// The archive open in the register form (karARDOK.ParDok); arc_id is 0 for a new one.
    /// Public fields, since the form passes them by ref.
    /// </summary>
    public struct ParametryDokumentu
    {
        public long arc_id;
        public int rej_id;
        public int dok_id;
        public int dys_id;
        public string dok_order;
        public string dok_status;
        public bool dok_edycja;
        public int dok_obieg;
        public int dok_obieg_max;
        // the file list changed and goes to the database with the next save
        public bool mod_zrodla;
        public int user_id_wpr;
    }
}
