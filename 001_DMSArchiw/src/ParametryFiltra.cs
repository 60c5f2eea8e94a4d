namespace DMSArchiw
{
    /// <summary>
    /// A view's filter as dlgFiltr hands it to karWIDOK: komenda is the SQL fragment (" and ...")
    /// added after WHERE, definicja what the dialog needs to open it again, odswiez asks the
    /// view to refill its filter list (after a save).
    /// </summary>
    public struct ParametryFiltra
    {
        public string nazwa;
        public string widok;
        public string komenda;
        public string definicja;
        public bool odswiez;
    }
}
