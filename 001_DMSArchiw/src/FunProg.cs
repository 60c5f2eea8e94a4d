/*
 * Builds the archive's navigation trees of registers, users and document types from OleDb queries,
 * and computes the next document number of a register from a text template. Each public tree
 * builder opens a connection, clears the parent node and adds groups and ungrouped items from one
 * UNION query. A private Sub method then fills each group on that same connection and reports any
 * node matching the wanted tag through a ref parameter. Node tags such as "rdx5" or "guw3" encode
 * kind, option and id, and the tag, status and count helpers decode them later. Numbering reads
 * the register's highest stored order key, adds one and fills the template.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace DMSArchiw
{
    /// <summary>
    /// Has no fields. Settings come from the static ParBaza and ParProg, and tree state comes from
    /// the TreeView and nodes passed in.
    /// </summary>
    class FunProg
    {
        //metody generyczne
        #region Generic methods

        public static void TreeMenuRejestry(TreeView view, TreeNode par_node, string par_selected, List<string> lista)
        {
            // Fills par_node with the register groups and ungrouped registers the user may see,
            // optionally with their document types. It selects the node whose tag equals
            // par_selected and restores expand state from lista. sql is declared before the try so
            // the error handler can report the statement that was running.
            string sql = "";
            OleDbConnection con = new OleDbConnection(ParBaza.BazaConStr);
            con.Open();

            try
            {
                TreeNode node_selected = null;
                // Clearing first lets the method be called again to rebuild the branch without
                // duplicating nodes.
                par_node.Nodes.Clear();
                string dostep = "";
                // dostep is appended to both halves of the UNION. "wszystkie" or admin mode gives
                // no filter, and an empty access list gives rej_id = -1. Otherwise the stored
                // comma list, e.g. "3,5", becomes rej_id in (3,5).
                if (ParBaza.UserDosRejestry == "wszystkie" | ParProg.TrybAdmin) { dostep = ""; }
                else if (ParBaza.UserDosRejestry.Length == 0) { dostep = "And arc_rejestry.rej_id = -1 "; }
                else dostep = "And arc_rejestry.rej_id in (" + ParBaza.UserDosRejestry + ")";
                // The first half returns ungrouped registers (grupa_id = 0) as kind 'rd'. The
                // second returns each group with at least one register passing the same filter, as
                // kind 'gd' with an empty document list. Sorting by rodzaj puts the 'gd' rows
                // before the 'rd' rows, each sorted by name.
                sql = "SELECT 'rd' AS rodzaj, rej_id, nazwa, dokumenty FROM arc_rejestry WHERE grupa_id = 0 " + dostep + " UNION "
                    + "SELECT DISTINCT 'gd', arc_rejestry_grupy.grupa_id, arc_rejestry_grupy.nazwa,'' FROM arc_rejestry_grupy, arc_rejestry "
                    + "WHERE arc_rejestry_grupy.grupa_id = arc_rejestry.grupa_id " + dostep + " ORDER BY rodzaj, nazwa";
                if (ParProg.TrybAdmin)
                {
                    // Admin mode uses a query without the access filter, and its LEFT JOIN also
                    // lists groups that have no registers.
                    sql = "SELECT 'rd' AS rodzaj, rej_id, nazwa, dokumenty FROM arc_rejestry WHERE grupa_id = 0 UNION "
                        + "SELECT DISTINCT 'gd', arc_rejestry_grupy.grupa_id, arc_rejestry_grupy.nazwa,'' FROM arc_rejestry_grupy "
                        + "LEFT JOIN arc_rejestry ON arc_rejestry_grupy.grupa_id = arc_rejestry.grupa_id ORDER BY rodzaj, nazwa";
                }
                OleDbCommand cmd = new OleDbCommand(sql, con);
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    TreeNode tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                    // Column 0 is the rodzaj literal from the query, so the tag is kind plus "x"
                    // plus id, e.g. "gdx3" for group 3 or "rdx12" for register 12.
                    tn.Tag = reader[0].ToString() + "x" + reader["rej_id"].ToString();
                    if (reader[0].ToString() == "gd")
                    {
                        tn.ForeColor = Color.Gray;
                        Font nf = new Font(view.Font, FontStyle.Bold);
                        tn.NodeFont = nf;
                    }

                    // node_selected keeps the last match found. The sub-builders can overwrite it
                    // through their ref parameter, so a later match at any depth replaces an
                    // earlier one.
                    if (tn.Tag.ToString() == par_selected) node_selected = tn;
                    // Groups get their registers as children. An ungrouped register gets its
                    // document types only when TreeMenuDokPokaz is on outside admin mode. The same
                    // dostep clause is handed down to the group query.
                    if (reader[0].ToString() == "gd") TreeMenuRejestrySub(tn, reader["rej_id"].ToString(), con, par_selected, ref node_selected, dostep, lista);
                    else if (ParProg.TreeMenuDokPokaz & !ParProg.TrybAdmin) TreeMenuRejestryDok(tn, reader["dokumenty"].ToString(), con, par_selected, ref node_selected, dostep, lista);
                    // lista holds remembered expand states. When lista.IndexOf finds this node's
                    // FullPath followed by "0" at an index above 0, the node is collapsed.
                    // Otherwise any non-empty lista expands it, and an empty lista leaves it as
                    // created.
                    if (lista.IndexOf(tn.FullPath + "0") > 0) tn.Collapse();
                    else if (lista.Count > 0) tn.Expand();
                }
                // Selection is applied only after every row is added, so it can point at a node
                // found at any depth.
                if (node_selected != null) view.SelectedNode = node_selected;
                reader.Close();
                con.Close();
            }
            catch (Exception ex)
            {
                // Closes the connection before reporting the error together with the SQL text that
                // was being run.
                con.Close();
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu menu Rejestry", sql);
            }
        }

        /// <summary>
        /// Adds the registers of group par_id below the group node, using the caller's open
        /// connection and the same access clause as the top level.
        /// </summary>
        static void TreeMenuRejestrySub(TreeNode par_node, string par_id, OleDbConnection par_con, string par_idselected, ref TreeNode node_selected, string par_dostep, List<string> lista)
        {

            string sql = "SELECT * FROM arc_rejestry WHERE grupa_id = " + par_id + par_dostep + " ORDER BY nazwa";
            OleDbCommand cmd = new OleDbCommand(sql, par_con);
            OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                TreeNode tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                // Grouped registers get the same "rdx" prefix as ungrouped ones, so a selection
                // tag for a register matches wherever the register sits.
                tn.Tag = "rdx" + reader["rej_id"].ToString();
                if (tn.Tag.ToString() == par_idselected) node_selected = tn;
                // Document types are added under each register only under the same
                // TreeMenuDokPokaz and non-admin rule as at the top level.
                if (ParProg.TreeMenuDokPokaz & !ParProg.TrybAdmin) TreeMenuRejestryDok(tn, reader["dokumenty"].ToString(), par_con, par_idselected, ref node_selected, par_dostep, lista);
            }
            // The lista rule from the top level is applied to the group node once its children are
            // in place.
            if (lista.IndexOf(par_node.FullPath + "0") > 0) par_node.Collapse();
            else if (lista.Count > 0) par_node.Expand();
            reader.Close();
        }

        static void TreeMenuRejestryDok(TreeNode par_node, string par_docs, OleDbConnection par_con, string par_idselected, ref TreeNode node_selected, string par_dostep, List<string> lista)
        {

            // par_docs is the register's dokumenty column, a comma-separated list of dok_id
            // values. An empty list adds no children and skips the query.
            if (par_docs.Length == 0) return;
            string sql = "SELECT * FROM slo_dokumenty WHERE dok_id in (" + par_docs + ") ORDER BY nazwa";
            OleDbCommand cmd = new OleDbCommand(sql, par_con);
            OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                TreeNode tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                // The child tag extends the register tag: register tag "rdx12" with document 4
                // gives "rdx12_4". TreeMenuNodeTag cuts this at the "_" and returns "rdx12", while
                // TreeMenuNodeStatus reads the 4 after it.
                tn.Tag = par_node.Tag + "_" + reader["dok_id"].ToString();//{glowny}rd{rejestr: dok}_{dokument: dok}
                if (tn.Tag.ToString() == par_idselected) node_selected = tn;
            }
            if (lista.IndexOf(par_node.FullPath + "0") > 0) par_node.Collapse();
            else if (lista.Count > 0) par_node.Expand();
            reader.Close();
        }

        /// <summary>
        /// Fills par_node with the users and user groups visible to the current user. With
        /// TreeMenuWyodrebnij on, the current user is shown first as a separate node and is left
        /// out of the main list. Users can carry three child entries (entered, has access, shares),
        /// and groups get the same three plus their members.
        /// </summary>
        public static void TreeMenuUzytkownicy(TreeView view, TreeNode par_node, string par_selected, List<string> lista)
        {
            string sql = "";
            OleDbConnection con = new OleDbConnection(ParBaza.BazaConStr);
            con.Open();
            try
            {
                TreeNode node_selected = null;
                par_node.Nodes.Clear();
                if (ParProg.TreeMenuWyodrebnij)
                {
                    // The user's own row is fetched with a bound parameter. OleDb uses positional
                    // "?" markers, so the name "@login" only labels the value.
                    sql = "SELECT * FROM db_users WHERE login = ?";
                    OleDbCommand cmd1 = new OleDbCommand(sql, con);
                    cmd1.Parameters.AddWithValue("@login", ParBaza.UserLogin);
                    OleDbDataReader reader1 = cmd1.ExecuteReader();
                    if (reader1.Read())
                    {
                        TreeNode tnja = par_node.Nodes.Add(reader1["Nazwa"].ToString() + " (ja)");
                        // The own node uses the same "rux" plus id tag as user rows in the list,
                        // so a stored selection matches either form.
                        tnja.Tag = "rux" + reader1["user_id"].ToString();
                        tnja.ForeColor = Color.DarkCyan;
                        Font nf = new Font(view.Font, FontStyle.Bold);
                        tnja.NodeFont = nf;
                        if (tnja.Tag.ToString() == par_selected) node_selected = tnja;
                        // The three entries appear only with TreeMenuMojeOpcje outside admin mode.
                        // They are tagged "ruw", "rum" and "rud" plus the id, and their labels
                        // carry a count suffix from RejestrLiczbaDok.
                        if (ParProg.TreeMenuMojeOpcje & !ParProg.TrybAdmin)
                        {
                            TreeNode tn = tnja.Nodes.Add("Wprowadzone" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "w", ""));
                            tn.Tag = "ruw" + reader1["user_id"].ToString();
                            if (tn.Tag.ToString() == par_selected) node_selected = tn;
                            TreeNode tn1 = tnja.Nodes.Add("Mam dostęp" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "m", ""));
                            tn1.Tag = "rum" + reader1["user_id"].ToString();
                            if (tn1.Tag.ToString() == par_selected) node_selected = tn1;
                            TreeNode tn2 = tnja.Nodes.Add("Udostępniam" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "d", ""));
                            tn2.Tag = "rud" + reader1["user_id"].ToString();
                            if (tn2.Tag.ToString() == par_selected) node_selected = tn2;
                            // Unlike most nodes, the own node is expanded even when lista is
                            // empty, unless it is remembered as collapsed.
                            if (lista.IndexOf(tnja.FullPath + "0") > 0) tnja.Collapse();
                            else tnja.Expand();
                        }
                    }
                    reader1.Close();
                }

                string dostep = "";
                string wyodrebnij = "";
                // "wszystkie" or admin mode gives no filter. An empty list gives user_id = -1, or
                // only the user's own id when the own node is not shown separately. A list such as
                // "4,9" gives in (4,9), with the own id appended in that same case so the user
                // still appears in the list.
                if (ParBaza.UserDosUser == "wszystkie" | ParProg.TrybAdmin) { dostep = ""; }
                else if (ParBaza.UserDosUser.Length == 0) { dostep = "And db_users.user_id = -1"; if (!ParProg.TreeMenuWyodrebnij) dostep = "And db_users.user_id = " + ParBaza.UserID; }
                else { dostep = "And db_users.user_id in (" + ParBaza.UserDosUser + ")"; if (!ParProg.TreeMenuWyodrebnij) dostep = "And db_users.user_id in (" + ParBaza.UserDosUser + "," + ParBaza.UserID + ")"; }
                // The @userlogin marker is replaced further down, after the admin query is chosen.
                // The same clause also goes to the group sub-query, which does its own
                // replacement.
                if (ParProg.TreeMenuWyodrebnij) wyodrebnij = " and login != '@userlogin' ";
                // Ungrouped users with bezmenu = 0 come back as kind 'ru'. Groups with at least
                // one user passing the access filter come back as 'gu', with a constant 1 in the
                // fourth column. 'gu' sorts before 'ru', so groups are listed first.
                sql = "SELECT 'ru' AS rodzaj, user_id, nazwa, bezmenu FROM db_users WHERE grupa_id = 0 " + wyodrebnij + dostep + " and bezmenu = 0 UNION "
                    + "SELECT DISTINCT 'gu', db_users_grupy.grupa_id, db_users_grupy.nazwa, 1 FROM db_users_grupy, db_users "
                    + "WHERE db_users_grupy.grupa_id = db_users.grupa_id " + dostep + " ORDER BY rodzaj, nazwa";
                if (ParProg.TrybAdmin)
                {
                    string setwbio = "";
                    // With the own node shown separately, the admin group query drops the joined
                    // rows of the current user. The IS null test keeps empty groups, whose LEFT
                    // JOIN row has no user.
                    if (ParProg.TreeMenuWyodrebnij) setwbio = " WHERE ( db_users.user_id != " + ParBaza.UserID + " or db_users.user_id IS null ) ";
                    sql = "SELECT 'ru' AS rodzaj, user_id, nazwa FROM db_users WHERE grupa_id = 0 " + wyodrebnij + " and bezmenu = 0 UNION "
                        + "SELECT DISTINCT 'gu', db_users_grupy.grupa_id, db_users_grupy.nazwa FROM db_users_grupy "
                        + "LEFT JOIN db_users ON db_users_grupy.grupa_id = db_users.grupa_id " + setwbio + " ORDER BY rodzaj, nazwa";
                }
                // Quotes in the login are doubled before it goes inside the quoted literal, so a
                // login ab'c becomes ab''c.
                if (sql.Contains("@userlogin"))
                {
                    sql = sql.Replace("@userlogin", ParBaza.UserLogin.Replace("'", "''"));
                }
                OleDbCommand cmd = new OleDbCommand(sql, con);
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    TreeNode tn;
                    if (reader[0].ToString() == "gu")
                    {
                        tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                        tn.ForeColor = Color.Gray;
                        Font nf = new Font(view.Font, FontStyle.Bold);
                        tn.NodeFont = nf;
                    }
                    else if ((int)reader["user_id"] == ParBaza.UserID)
                    {
                        tn = par_node.Nodes.Add(reader["Nazwa"].ToString() + " (ja)");
                        Font nf = new Font(view.Font, FontStyle.Bold);
                        tn.NodeFont = nf;
                    }
                    else tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                    // For 'gu' rows the user_id column holds the group id, so the tag is "gux"
                    // plus the group id. User rows get "rux" plus the user id.
                    tn.Tag = reader[0].ToString() + "x" + reader["user_id"].ToString();
                    if (tn.Tag.ToString() == par_selected) node_selected = tn;
                    // The own user, when listed here because it is not shown separately, gets the
                    // same three entries as the separate own node and is counted under
                    // TreeMenuMojeLiczba. Other users get the entries under TreeMenuInniOpcje and
                    // are counted under TreeMenuInniLiczba.
                    if (reader[0].ToString() == "ru" & (int)reader["user_id"] == ParBaza.UserID & ParProg.TreeMenuMojeOpcje & !ParProg.TrybAdmin)
                    {
                        TreeNode tn1 = tn.Nodes.Add("Wprowadzone" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "w", ""));
                        tn1.Tag = "ruw" + reader["user_id"].ToString();
                        if (tn1.Tag.ToString() == par_selected) node_selected = tn1;
                        TreeNode tn2 = tn.Nodes.Add("Ma dostęp" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "m", ""));
                        tn2.Tag = "rum" + reader["user_id"].ToString();
                        if (tn2.Tag.ToString() == par_selected) node_selected = tn2;
                        TreeNode tn3 = tn.Nodes.Add("Udostępnia" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "d", ""));
                        tn3.Tag = "rud" + reader["user_id"].ToString();
                        if (tn3.Tag.ToString() == par_selected) node_selected = tn3;
                    }
                    else if (reader[0].ToString() == "ru" & (int)reader["user_id"] != ParBaza.UserID & ParProg.TreeMenuInniOpcje & !ParProg.TrybAdmin)
                    {
                        TreeNode tn1 = tn.Nodes.Add("Wprowadzone" + RejestrLiczbaDok(ParProg.TreeMenuInniLiczba, (int)reader["user_id"], "w", ""));
                        tn1.Tag = "ruw" + reader["user_id"].ToString();
                        if (tn1.Tag.ToString() == par_selected) node_selected = tn1;
                        TreeNode tn2 = tn.Nodes.Add("Ma dostęp" + RejestrLiczbaDok(ParProg.TreeMenuInniLiczba, (int)reader["user_id"], "m", ""));
                        tn2.Tag = "rum" + reader["user_id"].ToString();
                        if (tn2.Tag.ToString() == par_selected) node_selected = tn2;
                        TreeNode tn3 = tn.Nodes.Add("Udostępnia" + RejestrLiczbaDok(ParProg.TreeMenuInniLiczba, (int)reader["user_id"], "d", ""));
                        tn3.Tag = "rud" + reader["user_id"].ToString();
                        if (tn3.Tag.ToString() == par_selected) node_selected = tn3;
                    }
                    else if (reader[0].ToString() == "gu")
                    {
                        string tooltip = "";
                        // The sub call fills the group with its members and returns their ids as a
                        // comma list in tooltip, e.g. "4,9,15". That list becomes the group's
                        // tooltip and the condition for the group counts.
                        TreeMenuUzytkownicySub(view, tn, reader["user_id"].ToString(), con, par_selected, ref node_selected, wyodrebnij, dostep, ref tooltip, lista);
                        tn.ToolTipText = tooltip;
                        if (ParProg.TreeMenuGrupyOpcje & !ParProg.TrybAdmin)
                        {
                            // These entries are inserted after the member nodes have been added,
                            // at positions 0, 1 and 2, ahead of the members.
                            TreeNode tn1 = tn.Nodes.Insert(0, "Wprowadzone" + RejestrLiczbaDok(ParProg.TreeMenuGrupyLiczba, (int)reader["user_id"], "gw", tooltip));
                            // Group entries are tagged "guw", "gum" and "gud" plus the group id.
                            // Each also gets the member list as its tooltip, which
                            // TreeMenuLiczbaDokumentowSub reuses as the condition when it
                            // recounts.
                            tn1.Tag = "guw" + reader["user_id"].ToString();
                            if (tn1.Tag.ToString() == par_selected) node_selected = tn1;
                            tn1.ToolTipText = tooltip;
                            TreeNode tn2 = tn.Nodes.Insert(1, "Ma dostęp" + RejestrLiczbaDok(ParProg.TreeMenuGrupyLiczba, (int)reader["user_id"], "gm", tooltip));
                            tn2.Tag = "gum" + reader["user_id"].ToString();
                            if (tn2.Tag.ToString() == par_selected) node_selected = tn2;
                            tn2.ToolTipText = tooltip;
                            TreeNode tn3 = tn.Nodes.Insert(2, "Udostępnia" + RejestrLiczbaDok(ParProg.TreeMenuGrupyLiczba, (int)reader["user_id"], "gd", tooltip));
                            tn3.Tag = "gud" + reader["user_id"].ToString();
                            if (tn3.Tag.ToString() == par_selected) node_selected = tn3;
                            tn3.ToolTipText = tooltip;
                        }
                    }
                    if (lista.IndexOf(tn.FullPath + "0") > 0) tn.Collapse();
                    else if (lista.Count > 0) tn.Expand();
                }
                reader.Close();
                con.Close();
                if (node_selected != null) view.SelectedNode = node_selected;
            }
            catch (Exception ex)
            {
                con.Close();
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu menu Użytkownicy", sql);
            }
        }

        /// <summary>
        /// Adds the members of user group par_id below par_node and returns through par_warin the
        /// comma-separated ids of the members added, in name order. par_warin is reset first, so
        /// any value the caller passed in is dropped.
        /// </summary>
        static void TreeMenuUzytkownicySub(TreeView view, TreeNode par_node, string par_id, OleDbConnection par_con, string par_idselected, ref TreeNode node_selected, string par_wyodrebnij, string par_dostep, ref string par_warin, List<string> lista)
        {
            par_warin = "";
            // WHERE 1 = 1 lets par_wyodrebnij, which starts with " and", follow directly. That
            // clause still holds the @userlogin marker, which is replaced below with the escaped
            // login.
            string sql = "SELECT * FROM db_users WHERE 1 = 1 " + par_wyodrebnij + " And grupa_id = " + par_id + par_dostep + " ORDER BY nazwa";
            if (sql.Contains("@userlogin"))
            {
                sql = sql.Replace("@userlogin", ParBaza.UserLogin.Replace("'", "''"));
            }
            OleDbCommand cmd = new OleDbCommand(sql, par_con);
            OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                TreeNode tn;
                if ((int)reader["user_id"] == ParBaza.UserID)
                {
                    tn = par_node.Nodes.Add(reader["Nazwa"].ToString() + " (ja)");
                    Font nf = new Font(view.Font, FontStyle.Bold);
                    tn.NodeFont = nf;
                }
                else tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                tn.Tag = "rux" + reader["user_id"].ToString();
                // The comma goes in only before the second and later ids, so members 4 and then 9
                // give "4,9".
                if (par_warin.Length > 0) par_warin += ",";
                par_warin += reader["user_id"].ToString();
                if (tn.Tag.ToString() == par_idselected) node_selected = tn;
                // Members get the three child entries under the same own/other rules and settings
                // as the top-level user rows.
                if ((int)reader["user_id"] == ParBaza.UserID & ParProg.TreeMenuMojeOpcje & !ParProg.TrybAdmin)
                {
                    TreeNode tn1 = tn.Nodes.Add("Wprowadzone" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "w", ""));
                    tn1.Tag = "ruw" + reader["user_id"].ToString();
                    if (tn1.Tag.ToString() == par_idselected) node_selected = tn1;
                    TreeNode tn2 = tn.Nodes.Add("Ma dostęp" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "m", ""));
                    tn2.Tag = "rum" + reader["user_id"].ToString();
                    if (tn2.Tag.ToString() == par_idselected) node_selected = tn2;
                    TreeNode tn3 = tn.Nodes.Add("Udostępnia" + RejestrLiczbaDok(ParProg.TreeMenuMojeLiczba, ParBaza.UserID, "d", ""));
                    tn3.Tag = "rud" + reader["user_id"].ToString();
                    if (tn3.Tag.ToString() == par_idselected) node_selected = tn3;
                }
                else if ((int)reader["user_id"] != ParBaza.UserID & ParProg.TreeMenuInniOpcje & !ParProg.TrybAdmin)
                {
                    TreeNode tn1 = tn.Nodes.Add("Wprowadzone" + RejestrLiczbaDok(ParProg.TreeMenuInniLiczba, (int)reader["user_id"], "w", ""));
                    tn1.Tag = "ruw" + reader["user_id"].ToString();
                    if (tn1.Tag.ToString() == par_idselected) node_selected = tn1;
                    TreeNode tn2 = tn.Nodes.Add("Ma dostęp" + RejestrLiczbaDok(ParProg.TreeMenuInniLiczba, (int)reader["user_id"], "m", ""));
                    tn2.Tag = "rum" + reader["user_id"].ToString();
                    if (tn2.Tag.ToString() == par_idselected) node_selected = tn2;
                    TreeNode tn3 = tn.Nodes.Add("Udostępnia" + RejestrLiczbaDok(ParProg.TreeMenuInniLiczba, (int)reader["user_id"], "d", ""));
                    tn3.Tag = "rud" + reader["user_id"].ToString();
                    if (tn3.Tag.ToString() == par_idselected) node_selected = tn3;
                }
                // Member nodes are expanded unless remembered as collapsed, even when lista is
                // empty. The group node below keeps the usual lista.Count check.
                if (lista.IndexOf(tn.FullPath + "0") > 0) tn.Collapse();
                else tn.Expand();
            }
            if (lista.IndexOf(par_node.FullPath + "0") > 0) par_node.Collapse();
            else if (lista.Count > 0) par_node.Expand();
            reader.Close();
        }

        /// <summary>
        /// Refreshes the count suffix on every node below each root node whose tag starts with
        /// "pu", showing the wait cursor meanwhile. The root nodes themselves are not relabelled.
        /// Each root tag must be at least two characters long for Substring(0, 2).
        /// </summary>
        public static void TreeMenuLiczbaDokumentowOdswiez(TreeView par_tree)
        {
            Cursor.Current = Cursors.WaitCursor; //kursor oczekiwania
            string wybor = "";
            foreach (TreeNode tn in par_tree.Nodes)
            {
                wybor = tn.Tag.ToString();
                if (wybor.Substring(0, 2) == "pu") TreeMenuLiczbaDokumentowSub(tn);
            }
            Cursor.Current = Cursors.Default;//kursor domyślny
        }

        /// <summary>
        /// Walks all descendants of par_node depth first and rebuilds each node's text as its bare
        /// label plus a fresh count from RejestrLiczbaDok. Every child tag, up to any "_", must
        /// hold a number from its fourth character on, such as "ruw12" or "guw3", because
        /// Convert.ToInt32 throws otherwise.
        /// </summary>
        static void TreeMenuLiczbaDokumentowSub(TreeNode par_node)
        {
            string txt = "";
            string dok = "";
            string gdzie = "";
            string opcja = "";
            bool pokaz = false;
            int userid = 0;
            txt = par_node.Text;
            foreach (TreeNode tn in par_node.Nodes)
            {
                txt = tn.Text;
                // The old count " (n)" is cut off at the last "(" before the new one is added, so a
                // name such as "Kowalski (ja)" keeps its own brackets. A "(" at position 0 is not
                // treated as a count.
                int p = txt.LastIndexOf("(");
                // For example, "Wprowadzone (3)" becomes "Wprowadzone" because "3" parses as a
                // number, while "Kowalski (ja)" is kept whole because "ja" does not.
                if (p > 0 && int.TryParse(txt.Substring(p + 1).TrimEnd(')'), out _)) txt = txt.Substring(0, p).Trim();
                opcja = FunProg.TreeMenuNodeTag(tn);
                // The option is built from the first and third tag characters with "r" removed.
                // "ruw12" gives user 12 and "w", "gum3" gives id 3 and "gm", and "rux12" gives
                // "x", for which no count is produced.
                userid = Convert.ToInt32(opcja.Substring(3));
                opcja = opcja.Substring(0, 1) + opcja.Substring(2, 1);
                opcja = opcja.Replace("r", "");
                // For group entries, the tooltip holds the member id list from
                // TreeMenuUzytkownicySub, and it is passed on as the condition.
                gdzie = tn.ToolTipText;
                pokaz = false;
                // The own id is counted under TreeMenuMojeLiczba, a group option under
                // TreeMenuGrupyLiczba, and anything else under TreeMenuInniLiczba.
                if (userid == ParBaza.UserID) pokaz = ParProg.TreeMenuMojeLiczba;
                else if (opcja.Substring(0, 1) == "g") pokaz = ParProg.TreeMenuGrupyLiczba;
                else if (userid != ParBaza.UserID) pokaz = ParProg.TreeMenuInniLiczba;
                // A status id after "_" overrides the option. The count switches to mode "s" with
                // the condition stat_id = s, e.g. "ruw12_3" gives " And stat_id = 3", and the
                // status settings decide whether the count is shown.
                int s = FunProg.TreeMenuNodeStatus(tn);
                if (s > 0)
                {
                    opcja = "s";
                    gdzie = " And stat_id = " + s;
                    if (userid == ParBaza.UserID) pokaz = ParProg.TreeMenuMojeStatusyLiczba;
                    else pokaz = ParProg.TreeMenuInniStatusyLiczba;
                }
                dok = RejestrLiczbaDok(pokaz, userid, opcja, gdzie);
                tn.Text = txt + dok;
                // The recursion runs after this node is relabelled, so nested entries are
                // refreshed too.
                TreeMenuLiczbaDokumentowSub(tn);
            }
        }

        /// <summary>
        /// Returns a suffix such as " (5)" for a tree label. It returns an empty string when
        /// par_oblicz is off, in admin mode, for any option other than "w", or when the count is
        /// not above zero. For "w" it counts the documents entered by par_userid whose rej_data
        /// falls on the current day, using SQL Server DateDiff and Getdate.
        /// </summary>
        static string RejestrLiczbaDok(bool par_oblicz, int par_userid, string par_opcja, string par_warunek)
        {
            string ret = "";
            if (par_oblicz & !ParProg.TrybAdmin)
            {
                string sql = "";
                if (par_opcja == "w")//wprowadzone
                {
                    sql = "SELECT count(*) FROM arc_dokumenty WHERE user_id_wpr = " + par_userid + " And DateDiff(day,rej_data,Getdate()) = 0 ";
                }
                else return "";
                int lic = FunBaza.ExecuteSelectInt(sql, 0, -1);
                // A count of 0 or less leaves ret empty, so the label shows no brackets.
                if (lic > 0) ret = " (" + lic + ")";
            }
            return ret;
        }

        // widok dokumentu ------------------------------------------------------------------
        public static void TreeMenuDokumenty(TreeView view, TreeNode par_node, string par_selected, List<string> lista)
        {
            // Fills par_node with document type groups ('gs') and ungrouped document types ('rs')
            // from slo_dokumenty, with no access filter. The LEFT JOIN also lists empty groups,
            // and tags follow the kind plus "x" plus id form, e.g. "rsx4".
            string sql = "";
            OleDbConnection con = new OleDbConnection(ParBaza.BazaConStr);
            con.Open();
            try
            {
                TreeNode node_selected = null;
                par_node.Nodes.Clear();
                // dostep stays empty here, so the group query below adds no filter.
                string dostep = "";
                sql = "SELECT 'rs' AS rodzaj, dok_id, nazwa FROM slo_dokumenty WHERE grupa_id = 0 UNION "
                    + "SELECT DISTINCT 'gs', slo_dokumenty_grupy.grupa_id, slo_dokumenty_grupy.nazwa FROM slo_dokumenty_grupy "
                    + "LEFT JOIN slo_dokumenty ON slo_dokumenty_grupy.grupa_id = slo_dokumenty.grupa_id ORDER BY rodzaj, nazwa";
                OleDbCommand cmd = new OleDbCommand(sql, con);
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    TreeNode tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                    tn.Tag = reader[0].ToString() + "x" + reader["dok_id"].ToString();
                    if (reader[0].ToString() == "gs")
                    {
                        tn.ForeColor = Color.Gray;
                        Font nf = new Font(view.Font, FontStyle.Bold);
                        tn.NodeFont = nf;
                    }

                    if (tn.Tag.ToString() == par_selected) node_selected = tn;
                    // Only group nodes are filled with children; ungrouped document types stay as
                    // leaves.
                    if (reader[0].ToString() == "gs") TreeMenuDokumentySub(tn, reader["dok_id"].ToString(), con, par_selected, ref node_selected, dostep, lista);
                    if (lista.IndexOf(tn.FullPath + "0") > 0) tn.Collapse();
                    else if (lista.Count > 0) tn.Expand();
                }
                if (node_selected != null) view.SelectedNode = node_selected;
                reader.Close();
                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();
                SystemFunctions.ErrorHandler(ex, "Błąd odczytu menu Dokumenty", sql);
            }
        }

        /// <summary>
        /// Lists the document types of group par_id, each tagged "rsx" plus dok_id in the same form
        /// as top-level types.
        /// </summary>
        static void TreeMenuDokumentySub(TreeNode par_node, string par_id, OleDbConnection par_con, string par_idselected, ref TreeNode node_selected, string par_dostep, List<string> lista)
        {
            string sql = "SELECT * FROM slo_dokumenty WHERE grupa_id = " + par_id + par_dostep + " ORDER BY nazwa";
            OleDbCommand cmd = new OleDbCommand(sql, par_con);
            OleDbDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                TreeNode tn = par_node.Nodes.Add(reader["Nazwa"].ToString());
                tn.Tag = "rsx" + reader["dok_id"].ToString();
                if (tn.Tag.ToString() == par_idselected) node_selected = tn;
            }
            if (lista.IndexOf(par_node.FullPath + "0") > 0) par_node.Collapse();
            else if (lista.Count > 0) par_node.Expand();
            reader.Close();
        }

        public static string TreeMenuNodeTag(TreeNode node)
        {
            //tag = {czy pul lub gru, zawsze jest}{rs_-dok lub rd_-rej}{x-dok lub _-rej lub w-wszystkie}{id}_{id statusu dokumentu}
            string tag = "";
            // Returns the tag up to, but not including, the first "_", or the whole tag when there
            // is none, and "" for a null tag. Because of the poz > 0 test, a "_" at position 0
            // does not cut. For example, "rdx12_4" gives "rdx12".
            if (node.Tag != null)
            {
                tag = node.Tag.ToString();
                int poz = tag.IndexOf("_");
                if (poz > 0) tag = tag.Substring(0, poz);
            }
            return tag;
        }

        //wylicza id statusu
        public static int TreeMenuNodeStatus(TreeNode node)
        {
            //tag = {czy pul lub gru, zawsze jest}{rs_-dok lub rd_-rej}{x-dok lub _-rej lub w-wszystkie}{id}_{id statusu dokumentu}
            int status = 0;
            // Returns the number after the first "_" of the tag, e.g. "rdx12_4" gives 4. It
            // returns 0 when the tag is null or has no "_" past position 0. The text after the "_"
            // must be a whole number, since Convert.ToInt32 throws on anything else.
            if (node.Tag != null)
            {
                string tag = node.Tag.ToString();
                int poz = tag.IndexOf("_");
                if (poz > 0)
                {
                    tag = tag.Substring(poz + 1);
                    status = Convert.ToInt32(tag);
                }
            }
            return status; //0-brak statusu, >0-id_statusu
        }

        /// <summary>
        /// Searches the tree depth first in display order for a node whose tag equals par_tag,
        /// selects it and returns true, or returns false when nothing matches. Every visited node
        /// must have a non-null Tag, because ToString is called on it.
        /// </summary>
        public static bool TreeMenuSelectNode(TreeView par_tree, string par_tag)
        {
            bool ret = false;
            foreach (TreeNode tn in par_tree.Nodes)
            {
                if (tn.Tag.ToString() == par_tag)
                {
                    par_tree.SelectedNode = tn;
                    ret = true;
                    break;
                }
                // Each root's subtree is searched through the recursive helper, which sets ret
                // through its ref argument when it finds a match.
                TreeMenuSelectNodeSub(par_tree, tn, par_tag, ref ret);
            }
            return ret;
        }

        /// <summary>
        /// Checks each child of par_node and then that child's descendants, selecting a match and
        /// setting par_ustawiony. The flag is only ever set to true here, never reset.
        /// </summary>
        public static void TreeMenuSelectNodeSub(TreeView par_tree, TreeNode par_node, string par_tag, ref bool par_ustawiony)
        {
            foreach (TreeNode tn in par_node.Nodes)
            {
                if (tn.Tag.ToString() == par_tag)
                {
                    par_tree.SelectedNode = tn;
                    par_ustawiony = true;
                    break;
                }
                TreeMenuSelectNodeSub(par_tree, tn, par_tag, ref par_ustawiony);
            }
        }

        //zwraca nowy numer wg podanego szablonu
        public static string DokNumerRejNowy(int par_idrej, DateTime par_data, string par_symrej, string par_symdok, string par_symkom, string par_symoso, int par_dysid, string par_szablon, string par_zerowanie, ref string out_order)
        {
            // Builds the next document number of register par_idrej from the template par_szablon
            // and sets out_order to the key that DokNumerRejOstatni reads back next time. A
            // missing register id or reset mode returns "?REJ", and a missing document symbol
            // returns "?DOK", both leaving out_order untouched.
            if (par_idrej == 0 | par_zerowanie == null) return "?REJ";
            if (par_symdok == null) return "?DOK";
            // num is the highest stored rej_order of the register within the period chosen by
            // par_zerowanie. The code treats "0" as no earlier document, and "blad" turns the
            // whole result into "???".
            string num = DokNumerRejOstatni(par_idrej, par_data, par_zerowanie);
            if (num != "blad")
            {
                int num2 = 0;
                // rej_order is laid out as year (4), month (2), sequence (9) and register id (4),
                // so Substring(6, 9) is the sequence. If characters 7 to 15 are "000000041", the
                // sequence is 41 and num2 becomes 42.
                if (num != "0") { num = num.Substring(6, 9); num2 = Convert.ToInt32(num); }
                num2 += 1;
                // Prefixing nine zeros and taking the right-hand part pads the sequence: for 42,
                // Numer[3] gives "042", Numer[5] "00042" and Numer[9] "000000042". A sequence
                // longer than the width keeps only its last digits, so 1234 under Numer[3] becomes
                // "234".
                string par_warsik = "000000000" + num2;
                string par_wardok = "0000" + par_idrej;
                par_szablon = par_szablon.Replace("Numer[3]", par_warsik.Substring(par_warsik.Length - 3, 3));
                par_szablon = par_szablon.Replace("Numer[4]", par_warsik.Substring(par_warsik.Length - 4, 4));
                par_szablon = par_szablon.Replace("Numer[5]", par_warsik.Substring(par_warsik.Length - 5, 5));
                par_szablon = par_szablon.Replace("Numer[6]", par_warsik.Substring(par_warsik.Length - 6, 6));
                par_szablon = par_szablon.Replace("Numer[7]", par_warsik.Substring(par_warsik.Length - 7, 7));
                par_szablon = par_szablon.Replace("Numer[8]", par_warsik.Substring(par_warsik.Length - 8, 8));
                par_szablon = par_szablon.Replace("Numer[9]", par_warsik.Substring(par_warsik.Length - 9, 9));
                // Plain "Numer" is replaced after all the width forms, because replacing it first
                // would turn "Numer[3]" into "42[3]". It inserts the unpadded value, e.g. 42.
                par_szablon = par_szablon.Replace("Numer", num2.ToString());
                // Dzień[2] and Miesiąc[2] are the two-digit day and month. Rok[2] is the
                // four-digit year with its first two digits dropped.
                par_szablon = par_szablon.Replace("Dzień[2]", par_data.ToString("dd"));
                par_szablon = par_szablon.Replace("Miesiąc[2]", par_data.ToString("MM"));
                par_szablon = par_szablon.Replace("Rok[4]", par_data.Year.ToString());
                par_szablon = par_szablon.Replace("Rok[2]", par_data.Year.ToString().Substring(2));
                // The employee's symbol, their group and the group's symbol are looked up from
                // par_dysid, so the par_symoso and par_symkom values passed in are replaced.
                par_symoso = FunBaza.ExecuteSelectStr("SELECT symbol FROM db_users WHERE user_id = " + par_dysid, "?DYS");
                int komid = FunBaza.ExecuteSelectInt("SELECT grupa_id FROM db_users WHERE user_id = " + par_dysid, 0, -1);
                par_symkom = FunBaza.ExecuteSelectStr("SELECT symbol FROM db_users_grupy WHERE grupa_id = " + komid, "?KOMDYS");
                // Empty symbols become the markers "?KOM", "?UŻY", "?REJ" or "?DOK" in the number.
                par_szablon = par_szablon.Replace("Komórka", (par_symkom.Length == 0 ? "?KOM" : par_symkom));
                par_szablon = par_szablon.Replace("Pracownik", (par_symoso.Length == 0 ? "?UŻY" : par_symoso));
                par_szablon = par_szablon.Replace("Rejestr", (par_symrej.Length == 0 ? "?REJ" : par_symrej));
                par_szablon = par_szablon.Replace("Dokument", (par_symdok.Length == 0 ? "?DOK" : par_symdok));
                // out_order joins the year, the two-digit month, the nine-digit sequence and the
                // register id padded to four digits. Register 7 with sequence 42 gives year +
                // month + "000000042" + "0007", which is 19 characters and the layout read back at
                // Substring(6, 9).
                out_order = par_data.Year + par_data.ToString("MM") + par_warsik.Substring(par_warsik.Length - 9, 9) + par_wardok.Substring(par_wardok.Length - 4, 4);
            }
            else par_szablon = "???";
            return par_szablon;
        }
        //zwraca ostatni numer dokumentu
        public static string DokNumerRejOstatni(int par_idrej, DateTime par_data, string par_zerowanie)
        {
            // Returns the highest rej_order of register par_idrej, limited to the year, month or
            // day of par_data for reset modes "R", "M" and "D", and unlimited for any other value.
            // Sorting descending puts the highest key in the first row, and "0" is passed as the
            // fallback value.
            string sql = "";
            string num = "";
            if (par_zerowanie == "R")        //rej_zerowanie numeratora - Rok
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " And DATEPART(year, rej_data) = " + par_data.Year + " ORDER BY rej_order DESC";
            else if (par_zerowanie == "M")   //rej_zerowanie numeratora - Miesiąc
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " And DATEPART(year, rej_data) = " + par_data.Year + " And DATEPART(month, rej_data) = " + par_data.Month + " ORDER BY rej_order DESC";
            else if (par_zerowanie == "D")    //rej_zerowanie numeratora - Dzień
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " And DATEPART(year, rej_data) = " + par_data.Year + " And DATEPART(month, rej_data) = " + par_data.Month + " And DATEPART(day, rej_data) = " + par_data.Day + " ORDER BY rej_order DESC";
            else                             //rej_zerowanie numeratora - Brak (wartosc -)
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " ORDER BY rej_order DESC";
            // Because the period filter uses rej_data, a new year, month or day with no documents
            // yet makes DokNumerRejNowy start the sequence again at 1.
            num = FunBaza.ExecuteSelectStr(sql, "0");
            return num;
        }

        //zwraca nowy numer wg podanego szablonu - w transakcji
        public static string DokNumerRejNowyInTrans(int par_idrej, DateTime par_data, string par_symrej, string par_symdok, string par_symkom, string par_symoso, int par_dysid, string par_szablon,
            string par_zerowanie, ref string out_order, OleDbConnection con, OleDbTransaction tran)
        {
            // Same numbering as DokNumerRejNowy, but the last-number and symbol lookups run on the
            // caller's connection and transaction, so they see rows that transaction has already
            // written.
            if (par_idrej == 0 | par_zerowanie == null) return "?REJ";
            if (par_symdok == null) return "?DOK";
            string num = DokNumerRejOstatniInTrans(par_idrej, par_data, par_zerowanie, con, tran);
            if (num != "blad")
            {
                int num2 = 0;
                if (num != "0") { num = num.Substring(6, 9); num2 = Convert.ToInt32(num); }
                num2 += 1;
                string par_warsik = "000000000" + num2;
                string par_wardok = "0000" + par_idrej;
                par_szablon = par_szablon.Replace("Numer[3]", par_warsik.Substring(par_warsik.Length - 3, 3));
                par_szablon = par_szablon.Replace("Numer[4]", par_warsik.Substring(par_warsik.Length - 4, 4));
                par_szablon = par_szablon.Replace("Numer[5]", par_warsik.Substring(par_warsik.Length - 5, 5));
                par_szablon = par_szablon.Replace("Numer[6]", par_warsik.Substring(par_warsik.Length - 6, 6));
                par_szablon = par_szablon.Replace("Numer[7]", par_warsik.Substring(par_warsik.Length - 7, 7));
                par_szablon = par_szablon.Replace("Numer[8]", par_warsik.Substring(par_warsik.Length - 8, 8));
                par_szablon = par_szablon.Replace("Numer[9]", par_warsik.Substring(par_warsik.Length - 9, 9));
                par_szablon = par_szablon.Replace("Numer", num2.ToString());
                par_szablon = par_szablon.Replace("Dzień[2]", par_data.ToString("dd"));
                par_szablon = par_szablon.Replace("Miesiąc[2]", par_data.ToString("MM"));
                par_szablon = par_szablon.Replace("Rok[4]", par_data.Year.ToString());
                par_szablon = par_szablon.Replace("Rok[2]", par_data.Year.ToString().Substring(2));
                par_symoso = FunBaza.ExecuteSelectStrInTrans("SELECT symbol FROM db_users WHERE user_id = " + par_dysid, "?DYS", con, tran);
                int komid = FunBaza.ExecuteSelectIntInTrans("SELECT grupa_id FROM db_users WHERE user_id = " + par_dysid, 0, con, tran);
                par_symkom = FunBaza.ExecuteSelectStrInTrans("SELECT symbol FROM db_users_grupy WHERE grupa_id = " + komid, "?KOMDYS", con, tran);
                par_szablon = par_szablon.Replace("Komórka", (par_symkom.Length == 0 ? "?KOM" : par_symkom));
                par_szablon = par_szablon.Replace("Pracownik", (par_symoso.Length == 0 ? "?UŻY" : par_symoso));
                par_szablon = par_szablon.Replace("Rejestr", (par_symrej.Length == 0 ? "?REJ" : par_symrej));
                par_szablon = par_szablon.Replace("Dokument", (par_symdok.Length == 0 ? "?DOK" : par_symdok));
                out_order = par_data.Year + par_data.ToString("MM") + par_warsik.Substring(par_warsik.Length - 9, 9) + par_wardok.Substring(par_wardok.Length - 4, 4);
            }
            else par_szablon = "???";
            return par_szablon;
        }
        //zwraca ostatni numer dokumentu - w transakcji
        public static string DokNumerRejOstatniInTrans(int par_idrej, DateTime par_data, string par_zerowanie, OleDbConnection con, OleDbTransaction tran)
        {
            string sql = "";
            string num;
            if (par_zerowanie == "R")        //rej_zerowanie numeratora - Rok
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " And DATEPART(year, rej_data) = " + par_data.Year + " ORDER BY rej_order DESC";
            else if (par_zerowanie == "M")   //rej_zerowanie numeratora - Miesiąc
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " And DATEPART(year, rej_data) = " + par_data.Year + " And DATEPART(month, rej_data) = " + par_data.Month + " ORDER BY rej_order DESC";
            else if (par_zerowanie == "D")    //rej_zerowanie numeratora - Dzień
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " And DATEPART(year, rej_data) = " + par_data.Year + " And DATEPART(month, rej_data) = " + par_data.Month + " And DATEPART(day, rej_data) = " + par_data.Day + " ORDER BY rej_order DESC";
            else                             //rej_zerowanie numeratora - Brak
                sql = "SELECT rej_order FROM arc_dokumenty WHERE rej_id = " + par_idrej + " ORDER BY rej_order DESC";
            num = FunBaza.ExecuteSelectStrInTrans(sql, "0", con, tran);
            return num;
        }
        #endregion

    }
}
