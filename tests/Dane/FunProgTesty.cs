/*
 * Builds the register, user and document menu trees of FunProg on a test database, first in admin
 * mode and then as a user limited by an access list. It also checks new document numbers made from
 * templates with their reset periods, both outside and inside a transaction. Drzewo runs a tree
 * builder on a fresh TreeView that has one root node and returns the paths of all its nodes. The
 * trees are read from the tables filled just before, and each number depends on the documents
 * already archived in the register.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DMSArchiw.Tests
{
    /// <summary>
    /// The menu trees and the register numbering of FunProg on a real database.
    /// </summary>
    public class FunProgTesty
    {
        private readonly BazaTestowa baza = new BazaTestowa();

        private static List<string> Drzewo(Action<TreeView, TreeNode, string, List<string>> buduj)
        {
            TreeView tv = new TreeView();
            TreeNode korzen = tv.Nodes.Add("korzen");
            buduj(tv, korzen, "", new List<string>());
            List<string> wezly = new List<string>();
            SystemFunctions.TreeViewToList(tv, ref wezly);
            // Each path from TreeViewToList loses its last character, so the expected paths end
            // with the node's own text.
            return wezly.Select(w => w.Substring(0, w.Length - 1)).ToList();
        }

        [Fact]
        public void DrzewaWgTrybuIDostepu()
        {
            // The new group's id is given to Faktury, while Umowy gets no group and shows at the
            // top level.
            int grupa = FunBaza.ExecuteInsertAutoId("INSERT INTO arc_rejestry_grupy (grupa_id, nazwa) VALUES (@nowe_id, 'Finanse')", "SELECT max(grupa_id) FROM arc_rejestry_grupy");
            int faktury = Dane.Rejestr("Faktury", grupa);
            int umowy = Dane.Rejestr("Umowy");
            FunBaza.ExecuteInsertAutoId("INSERT INTO slo_dokumenty (dok_id, nazwa, grupa_id) VALUES (@nowe_id, 'Aneks', 0)", "SELECT max(dok_id) FROM slo_dokumenty");
            FunBaza.ExecuteNonQuery("UPDATE arc_rejestry SET dokumenty = '1' WHERE rej_id = " + umowy);
            Dane.Uzytkownik("kowalski");

            // In admin mode registers sit under their group, and ungrouped ones follow at the
            // root.
            Assert.Equal(new[] { "korzen", "korzen\\Finanse", "korzen\\Finanse\\Faktury", "korzen\\Umowy" }, Drzewo(FunProg.TreeMenuRejestry));
            Assert.Equal(new[] { "korzen", "korzen\\Administrator (ja)", "korzen\\Pracownik kowalski" }, Drzewo(FunProg.TreeMenuUzytkownicy));
            Assert.Equal(new[] { "korzen", "korzen\\Aneks" }, Drzewo(FunProg.TreeMenuDokumenty));

            // A user sees the registers of the access list, with their units, and his own document nodes.
            ParProg.TrybAdmin = false;
            // Only Umowy is on the access list, so the Finanse group and Faktury drop out of the
            // tree.
            ParBaza.UserDosRejestry = umowy.ToString();
            ParBaza.UserDosUser = "";
            Assert.Equal(new[] { "korzen", "korzen\\Umowy", "korzen\\Umowy\\Aneks" }, Drzewo(FunProg.TreeMenuRejestry));
            // A count in brackets at the end of a node text is cut off, so the paths do not depend
            // on how many documents there are.
            Assert.Equal(new[] { "korzen", "korzen\\Administrator (ja)", "korzen\\Administrator (ja)\\Wprowadzone", "korzen\\Administrator (ja)\\Mam dostęp", "korzen\\Administrator (ja)\\Udostępniam" },
                Drzewo(FunProg.TreeMenuUzytkownicy).Select(w => System.Text.RegularExpressions.Regex.Replace(w, @" \(\d+\)$", "")));
        }

        [Fact]
        public void NumerWgSzablonuZZerowaniem()
        {
            int rej = Dane.Rejestr("Umowy");
            string order = "";
            DateTime dzien = new DateTime(2026, 3, 14);
            // On 14.03.2026 with symbol UM, the number 1 is padded to four digits and the day and
            // month to two each: UM/0001/2026/14.03.
            Assert.Equal("UM/0001/2026/14.03", FunProg.DokNumerRejNowy(rej, dzien, "UM", "D", "", "", 1, "Rejestr/Numer[4]/Rok[4]/Dzień[2].Miesiąc[2]", "R", ref order));
            // The order key is the year, the two-digit month, the number in nine digits and the
            // register id in four digits.
            Assert.Equal("2026" + "03" + "000000001" + rej.ToString("0000"), order);
            // Archiving one document with that key makes the next number 2.
            Dane.Archiwum(rej, dzien, order);
            // A month later under a yearly reset the count goes on to 2, and Pracownik gives ADM
            // for the current user here.
            Assert.Equal("2-ADM-UM", FunProg.DokNumerRejNowy(rej, dzien.AddMonths(1), "UM", "D", "", "", 1, "Numer-Pracownik-Rejestr", "R", ref order));
            // Month reset starts again in a new month; year reset in a new year.
            Assert.Equal("1", FunProg.DokNumerRejNowy(rej, dzien.AddMonths(1), "UM", "D", "", "", 1, "Numer", "M", ref order));
            Assert.Equal("1", FunProg.DokNumerRejNowy(rej, dzien.AddYears(1), "UM", "D", "", "", 1, "Numer", "R", ref order));
            // With reset "-" nothing restarts, so the earlier document still counts and the number
            // is 2.
            Assert.Equal("2", FunProg.DokNumerRejNowy(rej, dzien.AddYears(1), "UM", "D", "", "", 1, "Numer", "-", ref order));

            // The same inside the saving transaction.
            System.Data.OleDb.OleDbConnection con = null;
            System.Data.OleDb.OleDbTransaction tran = null;
            FunBaza.TransBegin(ref con, ref tran);
            // With a daily reset, on the archived document's own day the number is 2, padded to
            // three digits.
            Assert.Equal("002", FunProg.DokNumerRejNowyInTrans(rej, dzien, "UM", "D", "", "", 1, "Numer[3]", "D", ref order, con, tran));
            tran.Commit();
            con.Close();
        }
    }
}
