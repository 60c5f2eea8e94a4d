namespace DMSArchiw
{
    using System.Data.SqlServerCe;
    using System.Windows.Forms;

    /// <summary>
    /// Okno pozwala wyszukad dokument.
    /// </summary>
    public partial class karARDOK : Form
    {
        /// <summary>
        /// Komenda sql'owa z polami do wyswietlenia. 
        /// </summary>
        public static string komSELECT = "SELECT d.arc_id, d.rej_order As rej_order, d.rej_id, d.dok_id, r.symbol As r__symbol, d.rej_numer, d.rej_data, dok_status, sd.symbol as sd__symbol, sd.nazwa as sd__nazwa, d.dok_numer, d.dok_data, d.dok_nazwa, d.dok_dotyczy, d.dok_uwagi, u.symbol As u__symbol, d.user_id_wpr FROM arc_dokumenty As d JOIN arc_rejestry As r ON d.rej_id = r.rej_id JOIN slo_dokumenty As sd ON d.dok_id = sd.dok_id JOIN db_users As u ON d.user_id_wpr = u.user_id ";

        /// <summary>
        /// Operator WHERE w komdnenie sql'owej.
        /// </summary>
        public static string komWHERE = " WHERE 1 = 1 ";

        /// <summary>
        /// Sortowanie wyników sql'a. 
        /// </summary>
        private static string komORDER = " ORDER BY d.rej_data DESC, d.rej_order DESC";
    }
}
