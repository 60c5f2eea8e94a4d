/*
 * Wraps OleDb access to the main database and to the registers' own databases, plus their creation
 * and upkeep. Commands are built by Polecenie with positional parameters, and Skalar and Wykonaj
 * open and close one connection for each call, so no connection is shared between calls. The
 * static ParBaza settings are the shared state: Login fills them only after a successful sign-in,
 * and every helper that uses ParBaza.BazaConStr depends on that having happened first. The
 * administration methods create, measure, compact, test and delete databases of kind "sdf" or a
 * server catalog. AktualizacjaStruktury adds the tables and columns of the structure script that
 * the database lacks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlServerCe;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Database access. Every call opens its own connection (the forms call it from worker
    /// threads too). The plain helpers show the error and return false, null or the default;
    /// the InTrans ones throw so the caller's rollback runs; the Ex ones may throw.
    /// </summary>
    public static class FunBaza
    {
        #region Queries

        /// <summary>
        /// OleDb binds parameters by position and ignores their names, so every one is added as "?"
        /// and the order of parametry must match the order of the ? marks in sql. A null argument
        /// is sent as DBNull.Value so that it reaches the database as SQL NULL.
        /// </summary>
        private static OleDbCommand Polecenie(string sql, OleDbConnection con, OleDbTransaction tran, object[] parametry)
        {
            OleDbCommand cmd = new OleDbCommand(sql, con);
            cmd.Transaction = tran;
            foreach (object wartosc in parametry)
                cmd.Parameters.AddWithValue("?", wartosc ?? DBNull.Value);
            return cmd;
        }

        /// <summary>
        /// First column of the first row, null when there is no row.
        /// </summary>
        private static object Skalar(string sql, string conStr, object[] parametry)
        {
            // The using block disposes the connection even when the command throws. The scalar is
            // read before the connection closes, so the returned object no longer depends on it.
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                return Polecenie(sql, con, null, parametry).ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the affected row count; ParametrZapiszEx treats 0 as "no such row yet".
        /// </summary>
        private static int Wykonaj(string sql, string conStr, object[] parametry)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                return Polecenie(sql, con, null, parametry).ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Errors are shown through SystemFunctions.ErrorHandler with the SQL as detail and then
        /// swallowed, so the caller only sees false.
        /// </summary>
        public static bool ExecuteNonQuery(string sql, params object[] parametry)
        {
            try
            {
                Wykonaj(sql, ParBaza.BazaConStr, parametry);
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu do bazy danych", sql);
                return false;
            }
        }

        /// <summary>
        /// This variant has no catch and uses the connection string it is given. The administration
        /// methods rely on that to aim it at master or at a register's database, and they let their
        /// own catch report the error. It returns true whenever it returns at all.
        /// </summary>
        public static bool ExecuteNonQueryEx(string sql, string conStr)
        {
            Wykonaj(sql, conStr, new object[0]);
            return true;
        }

        /// <summary>
        /// The command runs on the caller's connection and transaction with no parameters. Any
        /// exception propagates to the caller, so its rollback can run.
        /// </summary>
        public static void ExecuteNonQueryInTrans(string sql, OleDbConnection con, OleDbTransaction tran)
        {
            Polecenie(sql, con, tran, new object[0]).ExecuteNonQuery();
        }

        /// <summary>
        /// An open reader; closing it closes its connection. null after an error.
        /// </summary>
        public static OleDbDataReader ExecuteReader(string sql, params object[] parametry)
        {
            // The connection is not in a using block because the returned reader still needs it.
            // CommandBehavior.CloseConnection makes closing the reader close the connection, so
            // every caller must Close the reader, as ComboBoxPopulate and BazaPlikow do. When Open
            // or ExecuteReader fails, the connection is closed here instead.
            OleDbConnection con = new OleDbConnection(ParBaza.BazaConStr);
            try
            {
                con.Open();
                return Polecenie(sql, con, null, parametry).ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                con.Close();
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu z bazy danych", sql);
                return null;
            }
        }

        /// <summary>
        /// The first column of the first row as text, def for no row or NULL, "blad" after an
        /// error (the numbering tests for it).
        /// </summary>
        public static string ExecuteSelectStr(string sql, string def, params object[] parametry)
        {
            try
            {
                // Skalar gives null when there is no row and DBNull for a NULL column; Tekst maps
                // both of these to def.
                return Tekst(Skalar(sql, ParBaza.BazaConStr, parametry), def);
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu z bazy danych", sql);
                return "blad";
            }
        }

        public static string ExecuteSelectStrInTrans(string sql, string def, OleDbConnection con, OleDbTransaction tran)
        {
            return Tekst(Polecenie(sql, con, tran, new object[0]).ExecuteScalar(), def);
        }

        /// <summary>
        /// For example, a scalar of 5 becomes "5", while null or DBNull becomes def.
        /// </summary>
        private static string Tekst(object wartosc, string def)
        {
            return wartosc == null || wartosc == DBNull.Value ? def : wartosc.ToString();
        }

        private static int Liczba(object wartosc, int def)
        {
            // Convert.ToInt32 accepts any numeric type, but it throws OverflowException for a
            // value outside the int range. ExecuteSelectInt catches that and returns errValue; the
            // InTrans variant lets it propagate.
            return wartosc == null || wartosc == DBNull.Value ? def : Convert.ToInt32(wartosc);
        }

        /// <summary>
        /// Here errValue equals def, so a failed query cannot be told apart from an empty result.
        /// </summary>
        public static int ExecuteSelectInt(string sql, int def)
        {
            return ExecuteSelectInt(sql, def, def);
        }

        /// <summary>
        /// def for no row or NULL, errValue after an error.
        /// </summary>
        public static int ExecuteSelectInt(string sql, int def, int errValue)
        {
            try
            {
                return Liczba(Skalar(sql, ParBaza.BazaConStr, new object[0]), def);
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu z bazy danych", sql);
                return errValue;
            }
        }

        public static int ExecuteSelectIntInTrans(string sql, int def, OleDbConnection con, OleDbTransaction tran)
        {
            return Liczba(Polecenie(sql, con, tran, new object[0]).ExecuteScalar(), def);
        }

        public static DateTime ExecuteSelectDate(string sql, DateTime def)
        {
            try
            {
                object wartosc = Skalar(sql, ParBaza.BazaConStr, new object[0]);
                // Convert.ToDateTime throws for a non-date value; the catch below turns that into
                // def.
                return wartosc == null || wartosc == DBNull.Value ? def : Convert.ToDateTime(wartosc);
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu z bazy danych", sql);
                return def;
            }
        }

        /// <summary>
        /// Errors are reported and then yield false, so a failed query looks the same as one that
        /// found no row.
        /// </summary>
        public static bool Exists(string sql, params object[] parametry)
        {
            try
            {
                return ExistsEX(sql, ParBaza.BazaConStr, parametry);
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu z bazy danych", sql);
                return false;
            }
        }

        /// <summary>
        /// Reads just the first row, so the result is true as soon as the query returns at least
        /// one row.
        /// </summary>
        public static bool ExistsEX(string sql, string conStr, params object[] parametry)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                using (OleDbDataReader rdr = Polecenie(sql, con, null, parametry).ExecuteReader())
                    return rdr.Read();
            }
        }

        /// <summary>
        /// Opens a connection with a transaction on the main database; the caller commits or
        /// rolls back and closes both.
        /// </summary>
        public static void TransBegin(ref OleDbConnection con, ref OleDbTransaction tran)
        {
            // The ref variables are assigned only after Open and BeginTransaction have both
            // succeeded, so the caller's variables are left as they were when either of them
            // throws.
            OleDbConnection nowa = new OleDbConnection(ParBaza.BazaConStr);
            nowa.Open();
            tran = nowa.BeginTransaction();
            con = nowa;
        }

        /// <summary>
        /// Turns a flag column into a bool. null and DBNull give false. A string is true only for
        /// "1", "True" or "Tak", with case ignored, so "0" or any other text gives false. Other
        /// values go through Convert.ToDecimal, where any non-zero number such as 2 gives true; a
        /// type with no numeric conversion throws.
        /// </summary>
        public static bool ToBoolean(object v)
        {
            if (v == null || v == DBNull.Value) return false;
            if (v is bool) return (bool)v;
            if (v is string)
            {
                string s = ((string)v).Trim();
                return s == "1" || s.Equals("True", StringComparison.OrdinalIgnoreCase) || s.Equals("Tak", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ToDecimal(v) != 0;
        }

        #endregion

        #region Inserts with a new id

        /// <summary>
        /// Runs the insert with @nowe_id replaced by max + 1 of sqlMax, both in one transaction;
        /// returns the new id, 0 after an error.
        /// </summary>
        public static int ExecuteInsertAutoId(string sqlInsert, string sqlMax)
        {
            try
            {
                // Any exception from the Ex variant, including the rollback case, is shown here
                // and turned into 0.
                return (int)ExecuteInsertAutoIdLongEx(sqlInsert, sqlMax, ParBaza.BazaConStr);
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu do bazy danych", sqlInsert);
                return 0;
            }
        }

        public static long ExecuteInsertAutoIdLongEx(string sqlInsert, string sqlMax, string conStr)
        {
            // The max query and the insert share one transaction, so the max is read inside the
            // same transaction that inserts the new row.
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                // If anything throws before Commit, disposing the uncommitted transaction rolls it
                // back, so no partial insert is left behind.
                using (OleDbTransaction tran = con.BeginTransaction())
                {
                    object max = Polecenie(sqlMax, con, tran, new object[0]).ExecuteScalar();
                    // Example: sqlMax returns 41, so the id is 42. An empty table gives NULL,
                    // which is counted as 0, so the first id is 1.
                    long id = (max == null || max == DBNull.Value ? 0 : Convert.ToInt64(max)) + 1;
                    // Only the first token is the id: the values pasted in after it may hold the text too.
                    int poz = sqlInsert.IndexOf("@nowe_id");
                    // sqlInsert must contain "@nowe_id"; otherwise IndexOf returns -1 and
                    // Substring throws. Example: "VALUES (@nowe_id, 'a')" with id 42 becomes
                    // "VALUES (42, 'a')".
                    string sql = sqlInsert.Substring(0, poz) + id + sqlInsert.Substring(poz + "@nowe_id".Length);
                    Polecenie(sql, con, tran, new object[0]).ExecuteNonQuery();
                    tran.Commit();
                    return id;
                }
            }
        }

        #endregion

        #region Combo boxes

        /// <summary>
        /// Fills the combo with CmbItmNumVal items from the query's columns: value, text and an
        /// optional third column (Value2). A non-empty emptyText adds a first item with emptyValue.
        /// </summary>
        public static void ComboBoxPopulate(ComboBox cmb, string sql, string emptyText, string emptyValue)
        {
            // emptyValue must parse as an int, or int.Parse throws here, outside any catch.
            List<CmbItmNumVal> lista = new List<CmbItmNumVal>();
            if (emptyText.Length > 0) lista.Add(new CmbItmNumVal(int.Parse(emptyValue), emptyText, ""));
            // After a read error ExecuteReader returns null, and the combo then gets only the
            // optional empty item.
            OleDbDataReader rdr = ExecuteReader(sql);
            if (rdr != null)
            {
                while (rdr.Read())
                    lista.Add(new CmbItmNumVal(Convert.ToInt32(rdr[0]), rdr[1].ToString(), rdr.FieldCount > 2 ? rdr[2].ToString() : ""));
                rdr.Close();
            }
            // DataSource is cleared first and the members are set before the new list is assigned,
            // so the list is bound with Text as the shown field and Value as SelectedValue.
            cmb.DataSource = null;
            cmb.DisplayMember = "Text";
            cmb.ValueMember = "Value";
            cmb.DataSource = lista;
        }

        /// <summary>
        /// Selects the item of that value, the first item when none has it.
        /// </summary>
        public static void ComboBoxSetValue(ComboBox cmb, string value)
        {
            // Items are compared as strings, so the value "07" does not match an item with Value
            // 7. Every item must be a CmbItmNumVal, as ComboBoxPopulate makes them, or the cast
            // throws.
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                if (((CmbItmNumVal)cmb.Items[i]).Value.ToString() == value)
                {
                    cmb.SelectedIndex = i;
                    return;
                }
            }
            // An empty combo is left with no selection.
            if (cmb.Items.Count > 0) cmb.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds the view's saved filters (db_filtry) as "#name" items whose value is the SQL
        /// fragment added after WHERE.
        /// </summary>
        public static void ComboFiltrPopulate(ToolStripComboBox cmb, string widok)
        {
            // Items are appended to whatever the combo already holds; nothing is cleared here.
            OleDbDataReader rdr = ExecuteReader("SELECT nazwa, komenda FROM db_filtry WHERE widok = ? ORDER BY nazwa", widok);
            if (rdr == null) return;
            while (rdr.Read())
                cmb.Items.Add(new CmbItmStr(rdr["komenda"].ToString(), "#" + rdr["nazwa"].ToString()));
            rdr.Close();
        }

        #endregion

        #region Files and register databases

        /// <summary>
        /// The OleDb connection string of a database of the kind: sdf (folder and file) or
        /// express2008 (server,port and catalog). An empty name is the main database.
        /// </summary>
        public static string UtworzParConStr(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            // An empty name returns the main database's string for any kind, so a register without
            // its own database reads and writes in the main one.
            if (nazwa.Length == 0) return ParBaza.BazaConStr;
            if (rodzaj == "sdf")
                return "Provider=Microsoft.SQLSERVER.CE.OLEDB.3.5;Data Source=" + lokalizacja + "\\" + nazwa + ";SSCE:Database Password=" + haslo + ";";
            // Any kind other than "sdf" is treated as a server catalog reached through SQLOLEDB
            // with a SQL login.
            return "Provider=SQLOLEDB;Data Source=" + lokalizacja + ";Initial Catalog=" + nazwa + ";User ID=" + login + ";Password=" + haslo + ";";
        }

        /// <summary>
        /// The stored file, from the main database or the register's own one; null when it is not there.
        /// </summary>
        public static Stream ZalacznikFromDatabase(long plikId, string bazaNazwa, string bazaLogin, string bazaHaslo)
        {
            string sql = "SELECT obraz FROM arc_dokumenty_pliki_img WHERE plik_id = ?";
            try
            {
                // The main database's kind and location are combined with the register's name and
                // credentials, so a register's own database sits beside the main one. An empty
                // bazaNazwa means the main database itself.
                object obraz = Skalar(sql, UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, bazaNazwa, bazaLogin, bazaHaslo), new object[] { plikId });
                if (obraz == null || obraz == DBNull.Value) return null;
                // The stream wraps the stored bytes. The caller owns it and must dispose it, which
                // StreamToFile does.
                return new MemoryStream((byte[])obraz);
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu pliku z bazy danych", sql);
                return null;
            }
        }

        /// <summary>
        /// Writes the stream to the file and disposes it; a null stream writes nothing.
        /// </summary>
        public static void StreamToFile(string path, Stream s)
        {
            if (s == null) return;
            // The caller's stream is disposed even when the copy fails, and FileMode.Create
            // overwrites an existing file.
            using (s)
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                s.CopyTo(fs);
        }

        /// <summary>
        /// Runs the insert with the file's bytes bound to its last @img.
        /// </summary>
        public static bool PlikToDatabaseEx(string sql, string plik, string rodzaj, string lokalizacja, string nazwa, string login, string haslo, out string errorOpis)
        {
            errorOpis = "";
            try
            {
                // Only the last "@img" is replaced, with a positional "?", so an earlier "@img" in
                // the text stays as it is. The single parameter added below means sql must hold no
                // other ? marks. Failures come back through errorOpis instead of a dialog.
                int poz = sql.LastIndexOf("@img");
                sql = sql.Substring(0, poz) + "?" + sql.Substring(poz + "@img".Length);
                using (OleDbConnection con = new OleDbConnection(UtworzParConStr(rodzaj, lokalizacja, nazwa, login, haslo)))
                {
                    con.Open();
                    OleDbCommand cmd = new OleDbCommand(sql, con);
                    // The whole file is read into memory and sent as one long binary value.
                    cmd.Parameters.Add(new OleDbParameter("@img", OleDbType.LongVarBinary)).Value = File.ReadAllBytes(plik);
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                errorOpis = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The register's own database: name, login and the decoded password; "" when it has none.
        /// </summary>
        public static void BazaPlikow(int rejId, out string nazwa, out string login, out string haslo)
        {
            // The outs are set first, so they stay "" after a read error or when the register is
            // not found.
            nazwa = login = haslo = "";
            OleDbDataReader rdr = ExecuteReader("SELECT baza_nazwa, baza_login, baza_haslo FROM arc_rejestry WHERE rej_id = ?", rejId);
            if (rdr == null) return;
            if (rdr.Read())
            {
                nazwa = rdr["baza_nazwa"].ToString();
                login = rdr["baza_login"].ToString();
                // The stored password is passed to FunHas.HasloDekoduj together with the login.
                haslo = FunHas.HasloDekoduj(rdr["baza_haslo"].ToString(), login);
            }
            rdr.Close();
        }

        /// <summary>
        /// Keeps a name and value in db_parametry of the given database. It does not throw.
        /// </summary>
        public static bool ParametrZapiszEx(string nazwa, string wartosc, string conStr)
        {
            try
            {
                // This is an update-or-insert: the UPDATE runs first, and when it changes 0 rows
                // the pair is inserted. Parameter order follows the ? order: value first, then
                // name.
                if (Wykonaj("UPDATE db_parametry SET wartosc = ? WHERE nazwa = ?", conStr, new object[] { wartosc, nazwa }) == 0)
                    Wykonaj("INSERT INTO db_parametry (nazwa, wartosc) VALUES (?, ?)", conStr, new object[] { nazwa, wartosc });
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd zapisu parametru bazy danych", nazwa);
                return false;
            }
        }

        #endregion

        #region Database administration

        private static string SciezkaSdf(string lokalizacja, string nazwa)
        {
            return lokalizacja + "\\" + nazwa;
        }

        private static string ConStrSdf(string lokalizacja, string nazwa, string haslo)
        {
            // SqlCeEngine takes the native SQL CE connection string rather than the OleDb one,
            // which is why this form differs from UtworzParConStr's sdf form.
            return "Data Source=" + SciezkaSdf(lokalizacja, nazwa) + ";Password=" + haslo + ";Locale Identifier=1045";
        }

        private static string ConStrMaster(string lokalizacja, string login, string haslo)
        {
            // CREATE DATABASE, DROP DATABASE and the lookup in sys.databases run against master,
            // not against the catalog they act on.
            return UtworzParConStr("express2008", lokalizacja, "master", login, haslo);
        }

        /// <summary>
        /// Opens and closes the connection; a failure is shown here.
        /// </summary>
        public static bool TestujPolaczenie(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            try
            {
                // The using block only opens and disposes the connection; no query is run, so
                // success means only that the connection opens.
                using (OleDbConnection con = new OleDbConnection(UtworzParConStr(rodzaj, lokalizacja, nazwa, login, haslo)))
                    con.Open();
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd połączenia z bazą danych", nazwa);
                return false;
            }
        }

        /// <summary>
        /// Creates an empty database: an .sdf file in the folder, or a catalog on the server.
        /// </summary>
        public static bool BazaUtworz(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            try
            {
                // An existing sdf file is refused with a warning rather than overwritten.
                // CreateDirectory makes the folder and does nothing when it already exists.
                if (rodzaj == "sdf")
                {
                    if (File.Exists(SciezkaSdf(lokalizacja, nazwa)))
                    {
                        MessageBox.Show("Baza danych " + SciezkaSdf(lokalizacja, nazwa) + " już istnieje.", "Nowa baza", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    Directory.CreateDirectory(lokalizacja);
                    using (SqlCeEngine engine = new SqlCeEngine(ConStrSdf(lokalizacja, nazwa, haslo)))
                        engine.CreateDatabase();
                }
                else
                    ExecuteNonQueryEx("CREATE DATABASE [" + nazwa + "]", ConStrMaster(lokalizacja, login, haslo));
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd tworzenia bazy danych", nazwa);
                return false;
            }
        }

        /// <summary>
        /// Runs the structure script beside the program on the database, one statement at a time.
        /// </summary>
        public static bool BazaStruktura(string rodzaj, string lokalizacja, string nazwa, string login, string haslo, string plikStruktury)
        {
            string sql = "";
            try
            {
                // With Multiline, ^ and $ match at each line, so only lines that start with "--"
                // are blanked. A comment that follows code on the same line is kept.
                string skrypt = Regex.Replace(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plikStruktury)), @"^--.*$", "", RegexOptions.Multiline);
                using (OleDbConnection con = new OleDbConnection(UtworzParConStr(rodzaj, lokalizacja, nazwa, login, haslo)))
                {
                    con.Open();
                    // The script is split at a ";" that ends a line or the text, and at a line
                    // that holds only GO. Example: "CREATE TABLE a (x int);\r\nCREATE TABLE b (y
                    // int);" gives two statements and an empty last piece, which the length check
                    // skips. No transaction is used, so statements run before a failure stay
                    // applied.
                    foreach (string polecenie in Regex.Split(skrypt, @";\s*(?:\r?\n|$)|^\s*GO\s*$", RegexOptions.Multiline))
                    {
                        // sql holds the current statement, so the error report names the statement
                        // that failed.
                        sql = polecenie.Trim();
                        if (sql.Length > 0) new OleDbCommand(sql, con).ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd tworzenia struktury bazy danych", sql);
                return false;
            }
        }

        /// <summary>
        /// The size of the stored connection's database.
        /// </summary>
        public static string BazaRozmiar(string nazwaPolaczenia)
        {
            string rodzaj = "", lokalizacja = "", nazwa = "", login = "", haslo = "";
            // An unknown or unreadable stored connection gives an empty size string.
            if (!FunReg.BaseKeyReadLogin(nazwaPolaczenia, ref rodzaj, ref lokalizacja, ref nazwa, ref login, ref haslo)) return "";
            return BazaRozmiar(rodzaj, lokalizacja, nazwa, login, haslo);
        }

        /// <summary>
        /// The database's size as "1 234 kB" or "12,3 MB"; an empty name is the main database.
        /// </summary>
        public static string BazaRozmiar(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            // Only the name and credentials come from the main database; rodzaj and lokalizacja
            // are still the arguments.
            if (nazwa.Length == 0)
            {
                nazwa = ParBaza.BazaNazwa;
                login = ParBaza.BazaLogin;
                haslo = ParBaza.BazaHaslo;
            }
            try
            {
                long kb;
                if (rodzaj == "sdf")
                    kb = new FileInfo(SciezkaSdf(lokalizacja, nazwa)).Length / 1024;
                else
                    kb = Convert.ToInt64(Skalar("SELECT SUM(size) * 8 FROM sys.database_files", UtworzParConStr(rodzaj, lokalizacja, nazwa, login, haslo), new object[0]));
                CultureInfo pl = CultureInfo.GetCultureInfo("pl-PL");
                // Below 10240 kB (10 MB) the result is whole kB with Polish grouping, for example
                // 5000 gives "5 000 kB". From there on it is MB with one decimal place and a
                // Polish comma, for example 20480 gives "20,0 MB".
                return kb < 10240 ? kb.ToString("N0", pl) + " kB" : (kb / 1024.0).ToString("N1", pl) + " MB";
            }
            catch (Exception ex)
            {
                // The error message is returned in place of the size and is not shown in a dialog.
                return ex.Message;
            }
        }

        /// <summary>
        /// Compacts the database after the user confirms; no connection may stay open.
        /// </summary>
        public static bool BazaKompaktuj(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            if (MessageBox.Show("Baza danych " + nazwa + " zostanie skompaktowana. Nikt nie może w tym czasie pracować z bazą. Kontynuować?", "Kompaktowanie bazy danych", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Releasing the OleDb pool and finalising dropped objects frees pooled connections
                // that would otherwise keep the database in use during compaction.
                OleDbConnection.ReleaseObjectPool();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (rodzaj == "sdf")
                {
                    using (SqlCeEngine engine = new SqlCeEngine(ConStrSdf(lokalizacja, nazwa, haslo)))
                        engine.Compact(null);
                }
                else
                    ExecuteNonQueryEx("DBCC SHRINKDATABASE (0)", UtworzParConStr(rodzaj, lokalizacja, nazwa, login, haslo));
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd kompaktowania bazy danych", nazwa);
                return false;
            }
            finally
            {
                // The cursor is reset in finally, so it comes back after an error too.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// 1 when the register's database exists, 0 when it does not or has no name, -1 after an error.
        /// </summary>
        public static int BazaJest(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            if (nazwa.Length == 0) return 0;
            try
            {
                if (rodzaj == "sdf") return File.Exists(SciezkaSdf(lokalizacja, nazwa)) ? 1 : 0;
                // The count runs on master with the name as a parameter; any count above 0 means
                // the database exists.
                return Convert.ToInt32(Skalar("SELECT count(*) FROM sys.databases WHERE name = ?", ConStrMaster(lokalizacja, login, haslo), new object[] { nazwa })) > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu bazy danych", nazwa);
                return -1;
            }
        }

        /// <summary>
        /// Deletes a register's database; the main database and a nameless one are refused.
        /// </summary>
        public static bool BazaUsun(string rodzaj, string lokalizacja, string nazwa, string login, string haslo)
        {
            // The main database is recognised by name only, compared with ParBaza.BazaNazwa.
            if (nazwa.Length == 0 || nazwa == ParBaza.BazaNazwa) return false;
            try
            {
                // The pool is released and finalisers run so that no pooled connection keeps the
                // file or catalog in use while it is deleted.
                OleDbConnection.ReleaseObjectPool();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                if (rodzaj == "sdf") File.Delete(SciezkaSdf(lokalizacja, nazwa));
                else ExecuteNonQueryEx("DROP DATABASE [" + nazwa + "]", ConStrMaster(lokalizacja, login, haslo));
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd usuwania bazy danych", nazwa);
                return false;
            }
        }

        #endregion

        #region Login and structure

        /// <summary>
        /// Asks for the connection, login and password until they are right or the user cancels.
        /// With no stored connection the connection list comes first. Only a successful login
        /// changes ParBaza, so a cancelled re-login keeps the current session.
        /// </summary>
        public static bool Login()
        {
            string[] klucze = new string[0];
            // With no stored connection, the dlgLista dialog is shown and the keys are read again.
            // If there is still none, the login fails.
            if (!FunReg.BaseKeyEnum(ref klucze) || klucze.Length == 0)
            {
                using (dlgLista dlg = new dlgLista("", 0, false))
                    dlg.ShowDialog();
                if (!FunReg.BaseKeyEnum(ref klucze) || klucze.Length == 0) return false;
            }
            // The dialog preselects the connection stored as "Ostatnia baza", falling back to the
            // current one.
            using (dlgLogin dlg = new dlgLogin(klucze, FunReg.ProgKeyRead("Ostatnia baza", ParBaza.BazaPolaczenie)))
            {
                // Each failed check uses continue to show the dialog again; only a cancelled
                // dialog leaves the loop, returning false.
                while (dlg.ShowDialog() == DialogResult.OK)
                {
                    string rodzaj = "", lokalizacja = "", nazwa = "", login = "", haslo = "";
                    // A failing connection test has already shown its error, so the user simply
                    // gets the dialog back.
                    if (!FunReg.BaseKeyReadLogin(dlg.Polaczenie, ref rodzaj, ref lokalizacja, ref nazwa, ref login, ref haslo)
                        || !TestujPolaczenie(rodzaj, lokalizacja, nazwa, login, haslo)) continue;
                    string conStr = UtworzParConStr(rodzaj, lokalizacja, nazwa, login, haslo);
                    using (OleDbConnection con = new OleDbConnection(conStr))
                    {
                        con.Open();
                        // The user is looked up on the chosen database through its own connection
                        // string, because ParBaza still describes the previous session.
                        using (OleDbDataReader rdr = Polecenie("SELECT user_id, nazwa, haslo, admin, blokada FROM db_users WHERE login = ?", con, null, new object[] { dlg.Login }).ExecuteReader())
                        {
                            // The typed password is encoded with the login and compared with the
                            // stored value. An unknown login and a wrong password get the same
                            // message.
                            if (!rdr.Read() || FunHas.HasloKoduj(dlg.Haslo, dlg.Login) != rdr["haslo"].ToString())
                            {
                                MessageBox.Show(dlg, "Błędny login lub hasło.", "Logowanie", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                continue;
                            }
                            if (ToBoolean(rdr["blokada"]))
                            {
                                MessageBox.Show(dlg, "Konto użytkownika jest zablokowane.", "Logowanie", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                continue;
                            }
                            // user_id must be an int column for this cast to work.
                            ParBaza.UserID = (int)rdr["user_id"];
                            ParBaza.UserNazwa = rdr["nazwa"].ToString();
                            ParBaza.UserAdmin = ToBoolean(rdr["admin"]);
                        }
                    }
                    // The database settings are written together, after every check has passed.
                    ParBaza.UserLogin = dlg.Login;
                    ParBaza.BazaPolaczenie = dlg.Polaczenie;
                    ParBaza.BazaRodzaj = rodzaj;
                    ParBaza.BazaLokalizacja = lokalizacja;
                    ParBaza.BazaNazwa = nazwa;
                    ParBaza.BazaLogin = login;
                    ParBaza.BazaHaslo = haslo;
                    ParBaza.BazaConStr = conStr;
                    // The chosen connection is saved, so the next login preselects it.
                    FunReg.ProgKeySave("Ostatnia baza", dlg.Polaczenie);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A login no user has yet, for a user added in the tree.
        /// </summary>
        public static string LoginNowyUtworz()
        {
            // Example: with uzytkownik1 and uzytkownik2 taken, the loop returns uzytkownik3.
            // Because Exists gives false after an error, a failing query ends the loop at once.
            int n = 1;
            while (Exists("SELECT user_id FROM db_users WHERE login = ?", "uzytkownik" + n)) n++;
            return "uzytkownik" + n;
        }

        /// <summary>
        /// Brings the database to the structure of the main script: the tables and columns it
        /// lacks are added.
        /// </summary>
        public static bool AktualizacjaStruktury(Form owner)
        {
            string sql = "";
            try
            {
                owner.Cursor = Cursors.WaitCursor;
                string skrypt = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ParProg.PlikBazy));
                using (OleDbConnection con = new OleDbConnection(ParBaza.BazaConStr))
                {
                    con.Open();
                    // Only a CREATE TABLE written on a single line and ending in ");" is matched.
                    // Group 1 is the table name and group 2 the column list.
                    foreach (Match tabela in Regex.Matches(skrypt, @"^CREATE TABLE (\w+) \((.*)\);\s*$", RegexOptions.Multiline))
                    {
                        List<string> kolumny = new List<string>();
                        try
                        {
                            // WHERE 1 = 0 returns no rows but still exposes the columns. Any
                            // exception here is taken to mean the table is missing, and the whole
                            // CREATE TABLE statement is run instead.
                            using (OleDbDataReader rdr = new OleDbCommand("SELECT * FROM " + tabela.Groups[1].Value + " WHERE 1 = 0", con).ExecuteReader())
                                for (int i = 0; i < rdr.FieldCount; i++) kolumny.Add(rdr.GetName(i).ToLower());
                        }
                        catch (Exception)
                        {
                            sql = tabela.Value.Trim().TrimEnd(';');
                            new OleDbCommand(sql, con).ExecuteNonQuery();
                            continue;
                        }
                        // The lookahead skips a comma that is followed by ")" before any "(", so a
                        // type such as DECIMAL(10,2) stays in one piece.
                        foreach (string kolumna in Regex.Split(tabela.Groups[2].Value, @",\s*(?![^(]*\))"))
                        {
                            // The first word of each entry is the column name, and it is compared
                            // without regard to case. A "PRIMARY KEY (...)" entry is skipped.
                            string nazwa = kolumna.Trim().Split(' ')[0];
                            if (nazwa == "PRIMARY" || kolumny.Contains(nazwa.ToLower())) continue;
                            // A missing column is added with its full definition from the script.
                            // Existing columns are never changed or dropped.
                            sql = "ALTER TABLE " + tabela.Groups[1].Value + " ADD " + kolumna.Trim();
                            new OleDbCommand(sql, con).ExecuteNonQuery();
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemFunctions.ErrorHandler(ex, "Błąd aktualizacji struktury bazy danych", sql);
                return false;
            }
            finally
            {
                owner.Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
