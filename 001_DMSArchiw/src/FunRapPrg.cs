/*
 * Prepares and prints the archive program's reports. It fills a template combo box and a parameter
 * grid for a chosen card index, and turns the grid's settings into SQL filter and ORDER BY text.
 * It then draws each printed page. RaportDrukuj is the per-page entry point: it draws the header
 * and footer through FunRapSys and picks a layout method by the report name in ParametryRaportu.
 * Each layout method defines its columns with FunRapSys.TabKolAdd and feeds reader rows to
 * FunRapSys printers, passing a continuation flag and a line counter through every call.
 * Calculated cells use the '#' keys of WyliczPole, and '@' id lists are turned into names by
 * RaportPole.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Printing;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Drawing.Layout;


namespace DMSArchiw
{
    /** Funkcje raportów programu  */
    public static class FunRapPrg
    {
        // *************************************************
        // **** Ustaw szablony raportów
        // *************************************************
        /**
         *Funkcja: SzablonyUstaw
         *Parametry: <kontrolka>   - ComboBox ze listą szablonów raportyw
         *           <kartoteka> - W nazwie karKARDOK, karWIDOK
         *           <raport>    - Nazwa raportu
         *           <rodzaj>    - Rodzaj raportu np. Parametry archiwum
         *Opis: Funkcja ustawia listę szabloiów raportów dla odpowiedniej kartoteki, zapisany wybor jest reetrany
         */
        public static void SzablonyUstaw(ComboBox cmb, string par_kartoteka, string par_rapnazwa, string par_rodzaj)
        {
            // The Tag stays empty while the items are rebuilt and is set to "ok" only at the very
            // end. Any code that checks it can therefore tell a finished list from one that is
            // still being refilled.
            cmb.Tag = "";
            cmb.Items.Clear();

            // The non-short-circuit | still acts as a plain OR on these string tests. The kar* and
            // rap* spellings of an index share the same templates. An index name that matches no
            // branch leaves the combo box empty, and no template is selected.
            if (par_kartoteka == "karARDOK" | par_kartoteka == "rapARDOK")
            {
                // Within the document index the kind picks the layout family: "dokument" prints
                // one record, "grafika" prints an image, and any other kind prints the list
                // layouts.
                if (par_rodzaj == "dokument")
                {
                    // Each item pairs a template key with the text shown to the user. The key is
                    // what the layout methods compare with par_szablon, and it is also the value
                    // matched against the saved registry choice below.
                    cmb.Items.Add(new CmbItmStr("Dokument1", "Dokument: Szablon ogólny"));
                }
                else if (par_rodzaj == "grafika")
                {
                    cmb.Items.Add(new CmbItmStr("Grafika1", "Grafika: Szablon ogólny"));
                }
                else
                {
                    // These five keys are the ones RaportKartoteka switches on. Labels that say "2
                    // linie" belong to layouts whose columns stack two fields using the '|'
                    // separator.
                    cmb.Items.Add(new CmbItmStr("Kartoteka1", "1. Lp. rejestru, Data rej, Jednostka, Nazwa, Nr oznaczenie, Zawartość - 1 linia"));
                    cmb.Items.Add(new CmbItmStr("Kartoteka2", "2. Lp. rejestru, Data rej, Jednostka, Nazwa, Nr oznaczenie, Zawartość - 2 linie"));
                    cmb.Items.Add(new CmbItmStr("Kartoteka3", "3. Nr rejestru/Data rej., Jednostka/Nazwa, Nr, oznaczenie/Data utw., Zawartość, Utworzył/Status - 2 linie"));
                    cmb.Items.Add(new CmbItmStr("Kartoteka4", "4. Nr rejestru/Data rej., Jednostka/Nazwa, Nr, oznaczenie/Data utw., Zawartość/Uwagi, Utworzył/Status - 2 linie"));
                    cmb.Items.Add(new CmbItmStr("Kartoteka5", "5. Rejestr/Archiwum, Lp. rejestru/Nr, oznaczenie, Data rej./Data utw., Jednostka/Nazwa, Zawartość - 2 linie"));
                }
            }
            else if (par_kartoteka == "karWIDOK" | par_kartoteka == "rapWIDOK")
            {
                // For the view index the kind is a report name. These are the same strings that
                // RaportDrukuj tests in parrap.rapnazwa to choose RaportPola, RaportPliki or
                // RaportObieg.
                if (par_rodzaj == "Parametry archiwów")
                {
                    // The keys Pola1 to Pola3 are the branches in RaportPola. They differ by
                    // showing document data, register data, or both stacked in pairs.
                    cmb.Items.Add(new CmbItmStr("Pola1", "1. Dane dokumentu, nazwa pola, wartość, wprowadził"));
                    cmb.Items.Add(new CmbItmStr("Pola2", "2. Dane rejestracji, nazwa pola, wartość, wprowadził"));
                    cmb.Items.Add(new CmbItmStr("Pola3", "3. Dane dokumentu, rejestracji, nazwa pola, wartość, wprowadził"));
                }
                else if (par_rodzaj == "Załączone pliki")
                {
                    // The keys Pliki1 to Pliki3 are the branches in RaportPliki. Pliki3 stacks
                    // register and document data in the same way as Pola3.
                    cmb.Items.Add(new CmbItmStr("Pliki1", "1. Dane dokumentu, nazwa pliku, typ, dodał, data"));
                    cmb.Items.Add(new CmbItmStr("Pliki2", "2. Dane rejestracji, nazwa pliku, typ, dodał, data"));
                    cmb.Items.Add(new CmbItmStr("Pliki3", "2. Dane dokumentu, rejestracji, nazwa pliku, typ, dodał, data"));
                }
                else if (par_rodzaj == "Historia, udostępnianie")
                {
                    // The keys Obieg1 to Obieg3 are the branches in RaportObieg. Obieg2 leads with
                    // the change date and its author rather than the document.
                    cmb.Items.Add(new CmbItmStr("Obieg1", "1. Widok: Dane dokumentu, przyjmujący, status, data od, data do"));
                    cmb.Items.Add(new CmbItmStr("Obieg2", "2. Widok: Data zmiany, dodał, dane dokumentu"));
                    cmb.Items.Add(new CmbItmStr("Obieg3", "3. Widok: Dane rejestracji, dane dokumentu, status, data od, data do"));
                }
            }
            else if (par_kartoteka == "rapGRUPA")
            {
                // Each single-template index gets one fixed item. The layout methods for groups,
                // registers, users, units and statistics never read par_szablon, so only the
                // presence of the item matters for them.
                cmb.Items.Add(new CmbItmStr("Grupy1", "Raport: Nr, Nazwa grupy"));
            }
            else if (par_kartoteka == "rapGRUUZYT")
            {
                cmb.Items.Add(new CmbItmStr("Grupy1", "Raport: Nr, Nazwa rodzaju"));
            }
            else if (par_kartoteka == "rapREJESTRY")
            {
                // The register report has one layout, RaportRejestry. Its "@dokumenty" column is
                // resolved through RaportPole.
                cmb.Items.Add(new CmbItmStr("Rejestry1", "Raport: Nr, Grupa, Symbol, Nazwa, Szablon numeru, Sposób modyfikacji"));
            }
            else if (par_kartoteka == "rapUSERS")
            {
                cmb.Items.Add(new CmbItmStr("Uzytkownicy1", "Raport: Nr, Grupa, Login, Admin, Pokój, Telefon"));
            }
            else if (par_kartoteka == "rapDOKUMENTY")
            {
                cmb.Items.Add(new CmbItmStr("Dokumenty1", "Raport: Nr, Grupa, Symbol, Nazwa"));
            }
            else if (par_kartoteka == "rapSTATDOKUM")
            {
                // Both statistics templates carry the same label text. They are told apart only by
                // their keys and by the index branch that added them.
                cmb.Items.Add(new CmbItmStr("StatystykaDokumentow1", "Raport: Nazwa dokumentu, liczba dokumentów"));
            }
            else if (par_kartoteka == "rapSTATUSERS")
            {
                cmb.Items.Add(new CmbItmStr("StatystykaUzytkownikow1", "Raport: Nazwa dokumentu, liczba dokumentów"));
            }
            
            // Items.Clear leaves SelectedIndex at -1, so whenever the list is not empty the first
            // template becomes the default. The registry lookup below may then override that
            // choice.
            if (cmb.Items.Count > 0)
            {
                if (cmb.SelectedIndex < 0)
                    cmb.SelectedIndex = 0;
                var cmbitem = (CmbItmStr)cmb.SelectedItem;
            }

            // A saved choice is stored under the subkey "Raport\<report name>". Only the value "1"
            // in "Ustaw" lets the stored "Szablon" key be applied. Each read passes its fallback
            // text ("0" here, "" below) as the third argument.
            string txtrap = FunReg.ProgSubKeyRead(@"Raport\" + par_rapnazwa, "Ustaw", "0");
            if (txtrap == "1")
            {
                txtrap = FunReg.ProgSubKeyRead(@"Raport\" + par_rapnazwa, "Szablon", "");
                // The stored key is compared with each item's Value. If nothing matches, the
                // default first item stays selected. The loop has no break, so the last matching
                // item would be the one selected.
                if (txtrap.Length > 0)
                {
                    foreach (CmbItmStr itm in cmb.Items)
                    {
                        if (itm.Value.ToString() == txtrap)
                            cmb.SelectedItem = itm;
                    }
                }
            }
            cmb.Tag = "ok";
        }



        // *************************************************
        // **** Drukuj raport / PRZYGOTUJ DANE PONIŻEJ
        // *************************************************
        /**
         *Funkcja: RaportDrukuj
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        public static bool RaportDrukuj(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader par_rd, string par_opisfiltr)
        {
            // Rysuj nagłówek strony
            FunRapSys.RaportNaglowek(parrap.raprodzaj, par_strona, e, gfx);
            // The header and footer are drawn for every page before any content, from the report
            // kind and the page number. The layout methods below therefore only draw the page
            // body.
            FunRapSys.RaportStopka(parrap.raprodzaj, par_strona, e, gfx);

            // Dispatch is by exact, case-sensitive report name, and the first match returns that
            // layout's result. The reader and the filter description are passed through unchanged.
            if (parrap.rapnazwa == "Dokument")
                return RaportDokument(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Grafika")
                return RaportGrafika(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Kartoteka")
                return RaportKartoteka(par_szablon, par_strona, grid, e, gfx, parrap, par_rd, par_opisfiltr);

            if (parrap.rapnazwa == "Parametry archiwów")
                return RaportPola(par_szablon, par_strona, grid, e, gfx, parrap, par_rd, par_opisfiltr);

            if (parrap.rapnazwa == "Historia, udostępnianie")
                return RaportObieg(par_szablon, par_strona, grid, e, gfx, parrap, par_rd, par_opisfiltr);

            if (parrap.rapnazwa == "Załączone pliki")
                return RaportPliki(par_szablon, par_strona, grid, e, gfx, parrap, par_rd, par_opisfiltr);

            // Register groups and archival-unit groups share RaportGrupy. The reader's contents
            // are the only difference between the two printouts.
            if (parrap.rapnazwa == "Grupy rejestrów")
                return RaportGrupy(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Grupy jednostek archiwalnych")
                return RaportGrupy(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Grupy użytkowników")
                return RaportGruUzyt(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Rejestry")
                return RaportRejestry(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Użytkownicy")
                return RaportUsers(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Dokumenty")
                return RaportDokumenty(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            // Both statistics layouts get their per-period counts from WyliczPole, one query per
            // cell, through the '#stdok' and '#stuser' field names.
            if (parrap.rapnazwa == "Statystyka wg jednostek archiwalnych")
                return RaportStatDokum(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            if (parrap.rapnazwa == "Statystyka wg użytkowników")
                return RaportStatUsers(par_szablon, par_strona, grid, e, gfx, parrap, par_rd);

            // An unrecognised report name returns false, and only the header and footer have been
            // drawn on the page.
            return (false);
        }



        /**
         *Funkcja: RaportDokument
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportDokument(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            // A running line counter is passed along through the print calls. Title lines pass 0
            // instead, while sub-tables and the signature receive it by reference so they can
            // advance it.
            int lp = 1;

            // *** SPRAWDZ CZY SĄ DANE
            if (rd.Read() == false)
            {
                // When the incoming reader has no rows, only a no-data line is printed and the
                // method returns false. Here the reader's first row serves only as this presence
                // check.
                dalej = FunRapSys.DrukujText("Text", 0, 100, 0, "Brak danych. Raport nie może zostać utworzony.", e, gfx, dalej, lp++);
                return (false);
            }


            // The printed values come from a fresh query for the single archive record
            // parrap.dok_id. It joins the record's register (name aliased rej_nazwa) and its
            // archival unit entry (name aliased dok_tytul). The local rd now refers to this new
            // reader.
            string txtsql = "SELECT r.nazwa As rej_nazwa, sd.nazwa As dok_tytul, d.* " +
                "FROM arc_dokumenty d, arc_rejestry r, slo_dokumenty sd " +
                "WHERE d.rej_id = r.rej_id And d.dok_id = sd.dok_id And d.arc_id = " + parrap.dok_id.ToString();
            rd = FunBaza.ExecuteReader(txtsql);
            // If the record is not found, nothing but the header and footer is drawn. In that case
            // dalej stays true and the method returns false.
            if (rd.Read())
            {
                if (FunRapSys.ParametrOdczyt("rejestr", grid) == "Tak")
                {
                    // This is a direct cast, so rej_data must hold a date. A DBNull value would
                    // throw InvalidCastException here, and the same applies to dok_data further
                    // down.
                    DateTime tmpdata = (DateTime)rd["rej_data"];
                    // Produces a line such as "Rejestr: <name>, Lp. rejestru: 12, Data
                    // rejestracji: <short date>". The date uses the current culture's short date
                    // pattern.
                    string tmptyt = "Rejestr: " + rd["rej_nazwa"].ToString() + ", Lp. rejestru: " + rd["rej_numer"].ToString() + ", Data rejestracji: " + tmpdata.ToShortDateString();
                    dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, tmptyt, e, gfx, dalej, lp++);
                }

                FunRapSys.DrukujOdstep("Tytul0", e, dalej, 0);
                // Each label/value pair becomes a one-row, two-column table header, with the label
                // at 30% and the value at 70%. The list is cleared after each pair so the next row
                // is built from scratch.
                List<FunRapSys.Kolumna> kolumny = new List<FunRapSys.Kolumna>();

                FunRapSys.TabKolAdd(kolumny, "Jednostka archiwalna:", "30%", "nazwa", "prawonormal");
                FunRapSys.TabKolAdd(kolumny, rd["dok_tytul"].ToString(), "70%", "wartosc", "text");
                // TabNaglowek gets an empty title and false for its boolean argument, the same
                // arguments used for the three following pairs.
                dalej = FunRapSys.TabNaglowek("", "Normal", 0, 100, 0, false, kolumny, e, gfx, dalej, lp++);
                kolumny.Clear();

                FunRapSys.TabKolAdd(kolumny, "Nazwa:", "30%", "nazwa", "prawonormal");
                FunRapSys.TabKolAdd(kolumny, rd["dok_nazwa"].ToString(), "70%", "wartosc", "text");
                dalej = FunRapSys.TabNaglowek("", "Normal", 0, 100, 0, false, kolumny, e, gfx, dalej, lp++);
                kolumny.Clear();

                FunRapSys.TabKolAdd(kolumny, "Nr, sygnatura, oznaczenie:", "30%", "nazwa", "prawonormal");
                FunRapSys.TabKolAdd(kolumny, rd["dok_numer"].ToString(), "70%", "wartosc", "text");
                dalej = FunRapSys.TabNaglowek("", "Normal", 0, 100, 0, false, kolumny, e, gfx, dalej, lp++);
                kolumny.Clear();

                FunRapSys.TabKolAdd(kolumny, "Data utworzenia:", "30%", "nazwa", "prawonormal");
                DateTime tmprejestracji = (DateTime)rd["dok_data"];
                FunRapSys.TabKolAdd(kolumny, tmprejestracji.ToShortDateString(), "70%", "wartosc", "data");
                dalej = FunRapSys.TabNaglowek("", "Normal", 0, 100, 0, false, kolumny, e, gfx, dalej, lp++);

                // The list is not cleared after the date row. Its two-column layout is reused:
                // TabKolWart overwrites entries 1 and 2 with the next label and value, and
                // TabWiersz prints them as ordinary rows.
                FunRapSys.TabKolWart(kolumny, 1, "Zawartość archiwum:");
                FunRapSys.TabKolWart(kolumny, 2, rd["dok_dotyczy"].ToString());
                dalej = FunRapSys.TabWiersz("", 0, 100, 0, false, kolumny, e, gfx, dalej, lp++);

                FunRapSys.TabKolWart(kolumny, 1, "Uwagi:");
                FunRapSys.TabKolWart(kolumny, 2, rd["dok_uwagi"].ToString());
                dalej = FunRapSys.TabWiersz("", 0, 100, 0, false, kolumny, e, gfx, dalej, lp++);

                // Each optional sub-table prints only when its grid switch reads exactly "Tak".
                // ParametryUstaw gives all four switches that default for the "dokument" kind.
                if (FunRapSys.ParametrOdczyt("pola", grid) == "Tak")
                {
                    // REPLACE strips every '*' from the stored field names before printing, so a
                    // name stored as "Kwota*" prints as "Kwota".
                    txtsql = "SELECT lp, REPLACE(nazwa,'*','') as nazwa, wartosc " +
                                    "FROM arc_dokumenty_pola " +
                                    "WHERE arc_id = " + parrap.dok_id.ToString() +
                                    " ORDER BY lp ";
                    // The sub-table runs on its own reader. The main reader rd stays open on the
                    // record row until the end of the method.
                    OleDbDataReader dolrd = FunBaza.ExecuteReader(txtsql);
                    if (dolrd != null)
                    {
                        if (dolrd.HasRows == true)
                        {
                            // The Lp column has width "0", and the two named columns split the
                            // rest 40% to 60%.
                            List<FunRapSys.Kolumna> dolcol = new List<FunRapSys.Kolumna>();
                            FunRapSys.TabKolAdd(dolcol, "Lp.", "0", "lp", "liczba");
                            FunRapSys.TabKolAdd(dolcol, "Nazwa pola", "40%", "nazwa", "text");
                            FunRapSys.TabKolAdd(dolcol, "Wartość", "60%", "wartosc", "text");
                            // Sub-tables receive lp by reference so that they can advance the
                            // shared counter.
                            dalej = FunRapSys.DrukujSubTabele("Parametry archiwum", 0, 100, 0, dolcol, e, gfx, dalej, dolrd, 0, ref lp);
                            dolrd.Close();
                            dolrd.Dispose();
                        }
                        dolrd.Close();
                        dolrd.Dispose();
                    }

                }


                if (FunRapSys.ParametrOdczyt("pliki", grid) == "Tak")
                {
                    // The CASE appends '*' to the names of files whose grupa is 'n'. The footnote
                    // printed after the table explains that marker as an outdated previous
                    // version.
                    txtsql = "SELECT lp, nazwa + CASE WHEN grupa = 'n' THEN '*' ELSE '' END as nazwa, data, user_id, rozmiar " +
                                    "FROM arc_dokumenty_pliki " +
                                    "WHERE arc_id = " + parrap.dok_id.ToString() +
                                    " ORDER BY lp ";
                    // Connection parameters are rebuilt from ParBaza's database kind and location
                    // together with parrap's database name, login and password. In this method
                    // that happens only before the files query.
                    FunBaza.UtworzParConStr(ParBaza.BazaRodzaj, ParBaza.BazaLokalizacja, parrap.baza_nazwa, parrap.baza_login, parrap.baza_haslo);
                    OleDbDataReader dolrd = FunBaza.ExecuteReader(txtsql);
                    if (dolrd != null)
                    {
                        if (dolrd.HasRows == true)
                        {
                            List<FunRapSys.Kolumna> dolcol = new List<FunRapSys.Kolumna>();
                            // "Rozmiar" and "Dodał" are calculated fields. '#rozmiar_pliku' and
                            // '#user_sym' are WyliczPole keys, and they read the rozmiar and
                            // user_id columns that this query selects.
                            FunRapSys.TabKolAdd(dolcol, "Lp.", "0", "lp", "prawo");
                            FunRapSys.TabKolAdd(dolcol, "Nazwa pliku", "100%", "nazwa", "text");
                            FunRapSys.TabKolAdd(dolcol, "Rozmiar", "75", "#rozmiar_pliku", "liczba");
                            FunRapSys.TabKolAdd(dolcol, "Dodał", "0", "#user_sym", "center");
                            FunRapSys.TabKolAdd(dolcol, "Data", "0", "data", "data");
                            dalej = FunRapSys.DrukujSubTabele("Załączone pliki", 0, 100, 0, dolcol, e, gfx, dalej, dolrd, 0, ref lp);
                            // The footnote is printed only when the file table had rows, and it
                            // advances lp like a normal text line.
                            dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, "* - plik nieaktualny, poprzednia wersja", e, gfx, dalej, lp++);
                        }
                        dolrd.Close();
                        dolrd.Dispose();
                    }

                }


                if (FunRapSys.ParametrOdczyt("historia", grid) == "Tak")
                {
                    // The recipient user and group are LEFT JOINs, so history rows stay even
                    // without a match there. u__nazwa is the group name (empty through COALESCE
                    // when there is none), then " / ", then the user name. The author join u0 is
                    // an inner join, so rows whose user_id has no db_users entry are left out.
                    txtsql = "SELECT h.lp, h.user_id as h__user_id, h.data, u.symbol as u__symbol, h.status, " +
                                    "COALESCE(g.nazwa,'') + ' / ' +  u.nazwa as u__nazwa, h.data_od, h.data_do, u0.symbol as u0__symbol " +
                                    "FROM arc_dokumenty_historia as h " +
                                    "LEFT JOIN db_users as u ON h.user_id_do = u.user_id " +
                                    "LEFT JOIN db_users_grupy AS g ON u.grupa_id = g.grupa_id " +
                                    " JOIN db_users AS u0 ON h.user_id = u0.user_id " +
                                    " WHERE h.arc_id = " + parrap.dok_id.ToString() +
                                    " ORDER BY h.lp";
                    OleDbDataReader dolrd = FunBaza.ExecuteReader(txtsql);
                    if (dolrd != null)
                    {
                        if (dolrd.HasRows == true)
                        {
                            List<FunRapSys.Kolumna> dolcol = new List<FunRapSys.Kolumna>();
                            FunRapSys.TabKolAdd(dolcol, "Lp.", "0", "lp", "liczba");
                            // Fixed widths of 80 or 100 sit beside one 100% column, which holds
                            // the user with group.
                            FunRapSys.TabKolAdd(dolcol, "Data", "80", "data", "data");
                            FunRapSys.TabKolAdd(dolcol, "Status", "100", "status", "text");
                            FunRapSys.TabKolAdd(dolcol, "Użytkownik", "100%", "u__nazwa", "text");
                            FunRapSys.TabKolAdd(dolcol, "Od dnia", "80", "data_od", "data");
                            FunRapSys.TabKolAdd(dolcol, "Do dnia", "80", "data_do", "data");
                            FunRapSys.TabKolAdd(dolcol, "Dodał", "80", "u0__symbol", "text");
                            dalej = FunRapSys.DrukujSubTabele("Historia, udostępnianie", 0, 100, 0, dolcol, e, gfx, dalej, dolrd, 0, ref lp);
                        }
                        dolrd.Close();
                        dolrd.Dispose();
                    }

                }

                // The signature line comes last. DrukujElement skips it when dalej is already
                // false.
                dalej = DrukujElement("podpis", grid, e, gfx, dalej, ref lp);
            }
            // Closing here releases the record reader. It happens whether or not a row was found.
            rd.Close();
            rd.Dispose();

            // The result is the inverse of the final dalej flag. Every layout method in this class
            // returns its result this way.
            return (!dalej); ;
        }

        /**
         *Funkcja: RaportGrafika
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *           <parrap> - Obiekt Parametry raportów
         *           <rd> - OleDbDataReader
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportGrafika(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            // *** SPRAWDZ CZY SĄ DANE
            if (rd.Read() == false)
            {
                // As in RaportDokument, an empty incoming reader gives only the no-data line and a
                // false result.
                dalej = FunRapSys.DrukujText("Text", 0, 100, 0, "Brak danych. Raport nie może zostać utworzony.", e, gfx, dalej, lp++);
                return (false);
            }

            // The join is the same as in RaportDokument, but the unit name is aliased dok_nazwa
            // here. It is used only in the caption.
            string txtsql = "SELECT r.nazwa As rej_nazwa, sd.nazwa As dok_nazwa, d.* " +
                "FROM arc_dokumenty d, arc_rejestry r, slo_dokumenty sd " +
                "WHERE d.rej_id = r.rej_id And d.dok_id = sd.dok_id And d.arc_id = " + parrap.dok_id.ToString();
            rd = FunBaza.ExecuteReader(txtsql);
            if (rd.Read())
            {
                if (FunRapSys.ParametrOdczyt("rejestr", grid) == "Tak")
                {
                    DateTime tmpdata = (DateTime)rd["rej_data"];
                    string tmptyt = "Rejestr: " + rd["rej_nazwa"].ToString() + ", Lp. rejestru: " + rd["rej_numer"].ToString() + ", Data rejestracji: " + tmpdata.ToShortDateString();
                    dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, tmptyt, e, gfx, dalej, lp++);
                }

                // Sygnatura
                string tmpopis = "";
                // With "nazwa" set to "Tak", the report title is printed and the caption
                // "Załącznik dokumentu: <unit name>   Nr <number>" is built. Otherwise the image
                // is drawn with an empty caption.
                if (FunRapSys.ParametrOdczyt("nazwa", grid) == "Tak")
                {
                    dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
                    tmpopis = "Załącznik dokumentu: " + rd["dok_nazwa"].ToString() + "   Nr " + rd["dok_numer"].ToString();
                }


                // Parametry: skala
                int partmp = 0;
                // This is the scale switch. -1 goes to DrukujGrafike when "skala" reads "Tak", and
                // 0 otherwise.
                if (FunRapSys.ParametrOdczyt("skala", grid) == "Tak")
                {
                    partmp = -1;
                }

                // Załącznik // casting, aby wymuscic /sprawdzic rodzaj zmiennej
                Int64 zal_identyfikator = Convert.ToInt64(parrap.rej_nrod);
                // A positive parrap.rej_nrod is taken as the id of an attachment stored in the
                // database. Zero or below switches to the file path in parrap.rej_nrdo.
                // Convert.ToInt64 throws FormatException if the value is text that is not a whole
                // number.
                if (zal_identyfikator > 0)     // Dokument z bazy danych
                {
                    // The attachment is fetched with the database name and credentials in parrap.
                    // A null stream draws no image and leaves dalej unchanged.
                    Stream zalstr = FunBaza.ZalacznikFromDatabase(zal_identyfikator, parrap.baza_nazwa, parrap.baza_login, parrap.baza_haslo);
                    if (zalstr != null)
                    {
                        // GDI+ needs the source stream to stay open for as long as an Image built
                        // from it exists. That is why the image is disposed before the stream is
                        // closed.
                        Image zalimg = Image.FromStream(zalstr);
                        dalej = FunRapSys.DrukujGrafike("Tytul1", tmpopis, 0, 100, partmp, zalimg, e, gfx, dalej, ref lp);
                        zalimg.Dispose();
                        zalstr.Close();
                        zalstr.Dispose();
                    }
                }
                else                            // Podgląd dokumenti z ościeżki
                {
                    // Image.FromFile keeps the file locked until the image is disposed, which
                    // happens right after drawing. A missing path throws FileNotFoundException,
                    // and a non-image file throws OutOfMemoryException.
                    Image zalimg = Image.FromFile(parrap.rej_nrdo);
                    dalej = FunRapSys.DrukujGrafike("Tytul1", tmpopis, 0, 100, partmp, zalimg, e, gfx, dalej, ref lp);
                    zalimg.Dispose();
                }
            }
            // Only the reader opened in this method is closed here.
            rd.Close();
            rd.Dispose();

            return (!dalej);
        }



        /**
         *Funkcja: RaportKartoteka
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *           <parrap> - Obiekt Parametry raportów
         *           <rd> - OleDbDataReader
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportKartoteka(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd, string paropisfiltr)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            // The page opens with the title, then the index's tree path, a spacer, and a filter
            // line. The filter line joins parrap.rapfiltr with the filter description passed in.
            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);

            // This writes back into parrap, so later pages see the already converted text and the
            // Replace finds nothing more to change. For example, "Archiwum\Rejestry" becomes
            // "Archiwum / Rejestry".
            parrap.kartreepath = parrap.kartreepath.Replace("\\", " / ");
            dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, parrap.kartreepath, e, gfx, dalej, 0);
            dalej = FunRapSys.DrukujOdstep("Odstep", e, dalej, 0);
            dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, "Filtr: " + parrap.rapfiltr + " " + paropisfiltr, e, gfx, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            // The template names come from SzablonyUstaw. A name that matches no branch leaves the
            // column list empty before the table is printed.
            if (par_szablon == "Kartoteka1")
            {
                // A single-line layout: six columns in reader order, with only the content column
                // taking the 100% share.
                FunRapSys.TabKolAdd(columns, "Lp. rejestru", "0", "rej_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data rej.", "0", "rej_data", "data");
                FunRapSys.TabKolAdd(columns, "Jednostka archiwalna", "0", "sd__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Nazwa archiwum", "120", "dok_nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Nr oznaczenie", "100", "dok_numer", "text");
                FunRapSys.TabKolAdd(columns, "Zawartość", "100%", "dok_dotyczy", "text");
            }
            else if (par_szablon == "Kartoteka2")
            {
                // In stacked layouts the header, field and format strings use '|' at the same
                // positions. Each header part is thereby paired with one field and one format, for
                // example rej_numer as text over rej_data as a date.
                FunRapSys.TabKolAdd(columns, "Nr rejestru|Data rej.", "0", "rej_numer|rej_data", "text|data");
                FunRapSys.TabKolAdd(columns, "Jednostka archiwalna|Nazwa archiwum", "150", "sd__nazwa|dok_nazwa", "text|text");
                FunRapSys.TabKolAdd(columns, "Nr, oznaczenie|Data utw.", "100", "dok_numer|dok_data", "text|data");
                FunRapSys.TabKolAdd(columns, "Zawartość", "100%", "dok_dotyczy", "text");
            }
            else if (par_szablon == "Kartoteka3")
            {
                FunRapSys.TabKolAdd(columns, "Nr rejestru|Data rej.", "0", "rej_numer|rej_data", "text|data");
                FunRapSys.TabKolAdd(columns, "Jednostka archiwalna|Nazwa archiwum", "150", "sd__nazwa|dok_nazwa", "text|text");
                FunRapSys.TabKolAdd(columns, "Nr, oznaczenie|Data utw.", "100", "dok_numer|dok_data", "text|data");
                FunRapSys.TabKolAdd(columns, "Zawartość", "100%", "dok_dotyczy", "text");
                FunRapSys.TabKolAdd(columns, "Utworzył|Status", "80", "u__symbol|dok_status", "text|text");
            }
            else if (par_szablon == "Kartoteka4")
            {
                FunRapSys.TabKolAdd(columns, "Nr rejestru|Data rej.", "0", "rej_numer|rej_data", "text|data");
                FunRapSys.TabKolAdd(columns, "Jednostka archiwalna|Nazwa archiwum", "150", "sd__nazwa|dok_nazwa", "text|text");
                FunRapSys.TabKolAdd(columns, "Nr oznaczenie|Data utw.", "100", "dok_numer|dok_data", "text|data");
                // Unlike the other stacked cells, this one gives "tekst" as the format of
                // dok_uwagi.
                FunRapSys.TabKolAdd(columns, "Zawartość|Uwagi", "100%", "dok_dotyczy|dok_uwagi", "text|tekst");
                FunRapSys.TabKolAdd(columns, "Utworzył|Status", "80", "u__symbol|dok_status", "text|text");
            }
            else if (par_szablon == "Kartoteka5")
            {
                // Kartoteka5 leads with the register and unit symbols, r__symbol and sd__symbol,
                // and puts the dates together in one stacked column.
                FunRapSys.TabKolAdd(columns, "Rejestr|Archiwum", "0", "r__symbol|sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Lp. rejestru|Nr archiwum", "120", "rej_numer|dok_numer", "text|text");
                FunRapSys.TabKolAdd(columns, "Data rej.|Data utw.", "0", "rej_data|dok_data", "data|data");
                FunRapSys.TabKolAdd(columns, "Jednostka archiwalna|Nazwa", "160", "sd__nazwa|dok_nazwa", "text|text");
                FunRapSys.TabKolAdd(columns, "Zawartość archiwum|Uwagi", "100%", "dok_dotyczy|dok_uwagi", "text|text");
            }

            // The passed reader is consumed here. The final numeric argument is 0 in every call
            // except in RaportStatDokum, which passes a total count.
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            dalej = DrukujElement("podpis", grid, e, gfx, dalej, ref lp);


            return (!dalej); ;
        }


        /**
         *Funkcja: RaportPola
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportPola(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd, string paropisfiltr)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            // The opening matches RaportKartoteka without the tree path line, although the path in
            // parrap is still converted.
            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);

            parrap.kartreepath = parrap.kartreepath.Replace("\\", " / ");
            dalej = FunRapSys.DrukujOdstep("Odstep", e, dalej, 0);
            dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, "Filtr: " + parrap.rapfiltr + " " + paropisfiltr, e, gfx, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            if (par_szablon == "Pola1")
            {
                FunRapSys.TabKolAdd(columns, "Dokum.", "0", "sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Nr dokumentu", "160", "dok_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data dok.", "0", "dok_data", "data");
                // p__nazwa and wartosc are the field's name and value. The narrow "Wpr." column
                // shows u0__symbol, the symbol of the user who entered the value.
                FunRapSys.TabKolAdd(columns, "Nazwa pola", "60%", "p__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Wartość pola", "40%", "wartosc", "text");
                FunRapSys.TabKolAdd(columns, "Wpr.", "0", "u0__symbol", "text");
            }
            if (par_szablon == "Pola2")
            {
                FunRapSys.TabKolAdd(columns, "Rejestr", "0", "r__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Lp. rejestru", "160", "rej_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data rej.", "0", "rej_data", "data");
                FunRapSys.TabKolAdd(columns, "Nazwa pola", "60%", "p__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Wartość pola", "40%", "wartosc", "text");
                FunRapSys.TabKolAdd(columns, "Wpr.", "0", "u0__symbol", "text");
            }
            else if (par_szablon == "Pola3")
            {
                // Pola3 stacks the register and document identity in each of the first three
                // columns. The field name and value share one stacked 100% column.
                FunRapSys.TabKolAdd(columns, "Rejestr|Dokum.", "0", "r__symbol|sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Lp. rejestru|Nr dokumentu", "160", "rej_numer|dok_numer", "text|text");
                FunRapSys.TabKolAdd(columns, "Data rej.|Data dok.", "0", "rej_data|dok_data", "data|data");
                FunRapSys.TabKolAdd(columns, "Nazwa pola|Wartość pola", "100%", "p__nazwa|wartosc", "text|text");
                FunRapSys.TabKolAdd(columns, "Wpr.", "0", "u0__symbol", "text");
            }

            // The column list handed over holds whatever the matching template branch built. The
            // reader must supply every field named in that list.
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            dalej = DrukujElement("podpis", grid, e, gfx, dalej, ref lp);


            return (!dalej); ;
        }


        /**
         *Funkcja: RaportObieg
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportObieg(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd, string paropisfiltr)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);

            parrap.kartreepath = parrap.kartreepath.Replace("\\", " / ");
            dalej = FunRapSys.DrukujOdstep("Odstep", e, dalej, 0);
            dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, "Filtr: " + parrap.rapfiltr + " " + paropisfiltr, e, gfx, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();

            if (par_szablon == "Obieg1")
            {
                FunRapSys.TabKolAdd(columns, "Dokum.", "0", "sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Nr dokumentu", "150", "dok_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data dok.", "0", "dok_data", "data");
                // Obieg1 shows the history row number from the lp column. The four right-hand
                // columns split the width 30/40/20/20 percent.
                FunRapSys.TabKolAdd(columns, "Lp.", "30", "lp", "prawo");
                FunRapSys.TabKolAdd(columns, "Status ", "30%", "status", "text");
                FunRapSys.TabKolAdd(columns, "Użytkownik", "40%", "u4__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Od dnia", "20%", "data_od", "dataczas");
                FunRapSys.TabKolAdd(columns, "Do dnia", "20%", "data_do", "dataczas");
            }
            if (par_szablon == "Obieg2")
            {
                // Obieg2 leads with the change date and its author (u3__symbol), then the document
                // identity and the recipient's period.
                FunRapSys.TabKolAdd(columns, "Data zmiany", "20%", "data", "dataczas");
                FunRapSys.TabKolAdd(columns, "Dodał", "0", "u3__symbol", "text");
                FunRapSys.TabKolAdd(columns, "Dokum.", "0", "sd__symbol", "text");
                FunRapSys.TabKolAdd(columns, "Nr dokumentu", "150", "dok_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data dok.", "0", "dok_data", "data");
                FunRapSys.TabKolAdd(columns, "Użytkownik", "40%", "u4__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Od dnia", "20%", "data_od", "dataczas");
                FunRapSys.TabKolAdd(columns, "Do dnia", "20%", "data_do", "dataczas");
            }
            else if (par_szablon == "Obieg3")
            {
                // Obieg3 stacks a pair in every column: register/document symbol,
                // register/document number, register/document date, change date/author,
                // recipient/status, and period start/end.
                FunRapSys.TabKolAdd(columns, "Rejestr|Dokum.", "0", "r__symbol|sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Lp. rejestru|Nr dokumentu", "150", "rej_numer|dok_numer", "text|text");
                FunRapSys.TabKolAdd(columns, "Data rej.|Data dok.", "0", "rej_data|dok_data", "data|data");
                FunRapSys.TabKolAdd(columns, "Data zamiany|Dodał", "35%", "data|u3__symbol", "dataczas|text");
                FunRapSys.TabKolAdd(columns, "Użytkownik|Status", "30%", "u4__nazwa|status", "text|text");
                FunRapSys.TabKolAdd(columns, "Od dnia|Do dnia", "35%", "data_od|data_do", "dataczas|dataczas");
            }

            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            dalej = DrukujElement("podpis", grid, e, gfx, dalej, ref lp);


            return (!dalej); ;
        }


        /**
         *Funkcja: RaportPliki
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportPliki(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd, string paropisfiltr)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);

            parrap.kartreepath = parrap.kartreepath.Replace("\\", " / ");
            dalej = FunRapSys.DrukujOdstep("Odstep", e, dalej, 0);
            dalej = FunRapSys.DrukujText("Normal", 0, 100, 0, "Filtr: " + parrap.rapfiltr + " " + paropisfiltr, e, gfx, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            if (par_szablon == "Pliki1")
            {
                // The files templates read p__nazwa for the file name, u3__symbol for who added
                // it, and data for when it was added.
                FunRapSys.TabKolAdd(columns, "Dokum.", "0", "sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Nr dokumentu", "160", "dok_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data dok.", "0", "dok_data", "data");
                FunRapSys.TabKolAdd(columns, "Nazwa pliku", "100%", "p__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Dodał", "0", "u3__symbol", "text");
                FunRapSys.TabKolAdd(columns, "Data dodania", "0", "data", "data");
            }
            if (par_szablon == "Pliki2")
            {
                FunRapSys.TabKolAdd(columns, "Rejestr", "0", "r__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Lp. rejestru", "160", "rej_numer", "text");
                FunRapSys.TabKolAdd(columns, "Data rej.", "0", "rej_data", "data");
                FunRapSys.TabKolAdd(columns, "Nazwa pliku", "100%", "p__nazwa", "text");
                FunRapSys.TabKolAdd(columns, "Dodał", "0", "u3__symbol", "text");
                FunRapSys.TabKolAdd(columns, "Data dodania", "0", "data", "data");
            }
            else if (par_szablon == "Pliki3")
            {
                FunRapSys.TabKolAdd(columns, "Rejestr|Dokum.", "0", "r__symbol|sd__symbol", "text|text");
                FunRapSys.TabKolAdd(columns, "Lp. rejestru|Nr dokumentu", "160", "rej_numer|dok_numer", "text|text");
                FunRapSys.TabKolAdd(columns, "Data rej.|Data dok.", "0", "rej_data|dok_data", "data|data");
                // Pliki3's last column also uses ';' inside its lower part. The header, field and
                // format strings keep ';' at matching places.
                FunRapSys.TabKolAdd(columns, "Nazwa pliku|Dodał;Data dodania", "100%", "p__nazwa|u3__symbol;data", "text|text;data");
            }

            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            dalej = DrukujElement("podpis", grid, e, gfx, dalej, ref lp);


            return (!dalej); ;
        }


        /**
         *Funkcja: RaportGrupy
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportGrupy(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            // The group report prints the title, a spacer that advances lp, and then one
            // two-column table taken straight from the passed reader.
            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            FunRapSys.TabKolAdd(columns, "Nr grupy", "0", "grupa_id", "liczba");
            FunRapSys.TabKolAdd(columns, "Nazwa grupy", "100%", "nazwa", "text");
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            return (!dalej); ;
        }


        /**
         *Funkcja: RaportGruUzyt
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportGruUzyt(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            // The user-group report adds a fixed subtitle under the title before the table.
            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "(komórki organizacyjne)", e, gfx, dalej, 0);
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            // This is the same layout as RaportGrupy plus a centred symbol column.
            FunRapSys.TabKolAdd(columns, "Nr grupy", "0", "grupa_id", "liczba");
            FunRapSys.TabKolAdd(columns, "Symbol", "0", "symbol", "center");
            FunRapSys.TabKolAdd(columns, "Nazwa grupy", "100%", "nazwa", "text");
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            return (!dalej); ;
        }


        /**
         *Funkcja: RaportRejestry
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportRejestry(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            // A command containing "WHERE" after its first character is treated as a restricted
            // view and gets the subtitle. The search is case-sensitive, so a lowercase "where"
            // does not trigger it.
            if (parrap.karkomenda.IndexOf("WHERE") > 0)
            {
                dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "(widok wg uprawnień)", e, gfx, dalej, 0);
            }
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            // A fixed 30-wide number column is followed by percentage columns that add up to 100%
            // (15, 20, 30 and 35).
            FunRapSys.TabKolAdd(columns, "Nr", "30", "rej_id", "liczba");
            FunRapSys.TabKolAdd(columns, "Grupa", "15%", "grupa_nazwa", "text");
            FunRapSys.TabKolAdd(columns, "Symb.", "0", "symbol", "center");
            FunRapSys.TabKolAdd(columns, "Nazwa rejestru", "20%", "nazwa", "text");
            // '@dokumenty' is the key that RaportPole turns from comma-separated unit ids into a
            // list of their symbols.
            FunRapSys.TabKolAdd(columns, "Dokumenty", "30%", "@dokumenty", "text");
            FunRapSys.TabKolAdd(columns, "Szablon numeru", "35%", "numer_szablon", "text");
            // "Zer*" and "Mod*" hold short codes. The two small-print lines after the table give
            // their legend.
            FunRapSys.TabKolAdd(columns, "Zer*", "0", "numer_zerowanie", "text");
            FunRapSys.TabKolAdd(columns, "Mod*", "0", "modyfikacja", "text");
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);
            // The legend follows the table in the "Maly" style, and each line advances lp.
            dalej = FunRapSys.DrukujOdstep("Maly", e, dalej, lp++);
            dalej = FunRapSys.DrukujText("Maly", 0, 100, 0, "* Zer - Zerowanie numeru: R - na początku roku, M - na początku miesiąca, N - nigdy", e, gfx, dalej, lp++);
            dalej = FunRapSys.DrukujText("Maly", 0, 100, 0, "* Mod - Sposób aktualizacji dokumentu, pierwsza liera: M - Modyfikacja danych, W - tworzenie wersji; druga litera: A - wyłącznie administatorzy, N - administratorzy i użytkownicy z uprawnieniami nadrzędnymi, W - wszyscy użytkownicy", e, gfx, dalej, lp++);

            return (!dalej); ;
        }


        /**
         *Funkcja: RaportUsers
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportUsers(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            // The restricted-view subtitle uses the same uppercase "WHERE" test on
            // parrap.karkomenda as the register report.
            if (parrap.karkomenda.IndexOf("WHERE") > 0)
            {
                dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "(widok wg uprawnień)", e, gfx, dalej, 0);
            }
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            // The percentage columns add up to 100 (20, 15, 22, 15 and 28), next to the fixed
            // number column and the zero-width Admin and symbol columns.
            FunRapSys.TabKolAdd(columns, "Nr", "30", "user_id", "liczba");
            FunRapSys.TabKolAdd(columns, "Admin", "0", "Admin", "takcenter");
            FunRapSys.TabKolAdd(columns, "Grupa", "20%", "grupa_nazwa", "text");
            FunRapSys.TabKolAdd(columns, "Symb.", "0", "symbol", "center");
            FunRapSys.TabKolAdd(columns, "Login", "15%", "login", "text");
            FunRapSys.TabKolAdd(columns, "Nazwa użytkownika", "22%", "nazwa", "text");
            FunRapSys.TabKolAdd(columns, "Pokój nr", "15%", "pokoj_nr", "text");
            FunRapSys.TabKolAdd(columns, "Telefon", "28%", "telefon_wew", "text");
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            return (!dalej); ;
        }



        /**
         *Funkcja: RaportDokumenty
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportDokumenty(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            // The unit dictionary report is a plain four-column table with no restricted-view
            // subtitle.
            FunRapSys.TabKolAdd(columns, "Nr", "30", "dok_id", "liczba");
            FunRapSys.TabKolAdd(columns, "Grupa", "30%", "grupa_nazwa", "text");
            FunRapSys.TabKolAdd(columns, "Symbol", "0", "symbol", "text");
            FunRapSys.TabKolAdd(columns, "Nazwa jednostki", "70%", "nazwa", "text");
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            return (!dalej); ;
        }



        /**
         *Funkcja: RaportStatDokum
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportStatDokum(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            // This is the total number of archival units in slo_dokumenty, with 0 passed as the
            // second argument. It goes to DrukujRapTabele as its last argument.
            int liczba_wszystkich = FunBaza.ExecuteSelectInt("SELECT count(*) FROM slo_dokumenty", 0);

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            // The subtitle says the counts are of entered archival units. The restricted-view note
            // follows when the command is filtered.
            dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "Liczba jednostek archiwalnych wprowadzonych", e, gfx, dalej, 0);
            if (parrap.karkomenda.IndexOf("WHERE") > 0)
            {
                dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "(widok wg uprawnień)", e, gfx, dalej, 0);
            }
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            FunRapSys.TabKolAdd(columns, "Symbol", "0", "symbol", "text");
            FunRapSys.TabKolAdd(columns, "Nazwa dokumentu", "25%", "nazwa", "text");
            // Each statistics column pairs a current period with the previous one, for example
            // today over yesterday. WyliczPole evaluates every '#stdok_*' key for each row.
            FunRapSys.TabKolAdd(columns, "Dzisiaj|Wczoraj", "14%", "#stdok_d|#stdok_d1", "center|center");
            FunRapSys.TabKolAdd(columns, "Obecny tydzień|Poprz. tydzień", "23%", "#stdok_t|#stdok_t1", "center|center");
            FunRapSys.TabKolAdd(columns, "Obecny miesiąc|Poprz. miesiąc", "23%", "#stdok_m|#stdok_m1", "center|center");
            FunRapSys.TabKolAdd(columns, "Obecny rok|Poprzedni rok", "20%", "#stdok_r|#stdok_r1", "center|center");
            // The count taken above is passed here, while every other table call in the class
            // passes 0 in this position.
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, liczba_wszystkich, ref lp);

            return (!dalej); ;
        }


        /**
         *Funkcja: RaportStatUsers
         *Parametry: <szablon> - Nazwa szablonu typu ciąg tekstowy
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja rozpoczyna drukowanie raportu wg szablonów
         */
        private static bool RaportStatUsers(string par_szablon, int par_strona, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, ParametryRaportu parrap, OleDbDataReader rd)
        {
            // Rysuj zawartość strony // dalej do następnej strony - lp 01
            bool dalej = true;
            int lp = 1;

            //liczba wszystkich użytkowników (tabela db_users)
            int liczba_wszystkich = FunBaza.ExecuteSelectInt("SELECT count(*) FROM db_users", 0);

            dalej = FunRapSys.DrukujText("Tytul0", 0, 100, 0, parrap.raptytul, e, gfx, dalej, 0);
            dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "Liczba dokumentów wprowadzonych", e, gfx, dalej, 0);
            if (parrap.karkomenda.IndexOf("WHERE") > 0)
            {
                dalej = FunRapSys.DrukujText("Tytul1", 0, 100, 0, "(widok wg uprawnień)", e, gfx, dalej, 0);
            }
            dalej = FunRapSys.DrukujOdstep("Tytul1", e, dalej, lp++);

            List<FunRapSys.Kolumna> columns = new List<FunRapSys.Kolumna>();
            FunRapSys.TabKolAdd(columns, "Symbol", "0", "symbol", "text");
            FunRapSys.TabKolAdd(columns, "Użytkownik", "25%", "nazwa", "text");
            // The period pairs are the same as in the unit statistics. The '#stuser_*' keys make
            // WyliczPole filter by user_id_wpr instead of dok_id.
            FunRapSys.TabKolAdd(columns, "Dzisiaj|Wczoraj", "14%", "#stuser_d|#stuser_d1", "center|center");
            FunRapSys.TabKolAdd(columns, "Obecny tydzień|Poprz. tydzień", "23%", "#stuser_t|#stuser_t1", "center|center");
            FunRapSys.TabKolAdd(columns, "Obecny miesiąc|Poprz. miesiąc", "23%", "#stuser_m|#stuser_m1", "center|center");
            FunRapSys.TabKolAdd(columns, "Obecny rok|Poprzedni rok", "20%", "#stuser_r|#stuser_r1", "center|center");
            dalej = FunRapSys.DrukujRapTabele(0, 100, 0, columns, e, gfx, dalej, rd, 0, ref lp);

            return (!dalej); ;
        }



        /**
         *Funkcja: DrukujElement
         *Parametry: <par_parametr> - nazwa parametru do nadruku
         *           <grid> - DataGriedView z odczytem wartości parametru
         *           <par_lp> - lp w technologii wydruków
         *           <e> - PrintPageEventArgs
         *           <gfx> - XGraphics
         *Opis: Funkcja drukuje element na podstawie wartości parametru
         */
        private static bool DrukujElement(string par_parametr, DataGridView grid, PrintPageEventArgs e, XGraphics gfx, bool par_dalej, ref int par_lp)
        {
            // A false flag skips the element and is returned unchanged.
            if (par_dalej == false)
                return (false);

            // For "podpis" the grid value is one of the list options from ParametryUstaw, such as
            // "Wystawił, Potwierdzam odbiór". "(brak)" or an empty value prints nothing.
            string partmp = FunRapSys.ParametrOdczyt(par_parametr, grid);

            // Drukowanie podpisu
            if (par_parametr == "podpis" && partmp.Length > 0 && partmp != "(brak)")
            {
                // The first signature name is always the logged-in user's name from
                // ParBaza.UserNazwa.
                var tmp_users = new List<string>();
                tmp_users.Add(ParBaza.UserNazwa);
                // Splitting on ',' keeps the leading space, so "Wystawił, Potwierdzam odbiór"
                // gives "Wystawił" and " Potwierdzam odbiór". A value with three or more parts
                // prints nothing.
                var type_list = new List<string>(partmp.Split(','));
                if (type_list.Count == 1)
                {
                    // A single part is printed with the arguments 0 and 30 and only the current
                    // user's name, and lp is not advanced.
                    par_dalej = FunRapSys.DrukujPodpis(0, 30, tmp_users, type_list, e, gfx, par_dalej, par_lp);
                }
                else if (type_list.Count == 2)
                {
                    tmp_users.Add("");
                    // With two parts an empty second name is added, 0 and 100 are passed, and lp
                    // is advanced after the call.
                    par_dalej = FunRapSys.DrukujPodpis(0, 100, tmp_users, type_list, e, gfx, par_dalej, par_lp++);
                }
            }


            return (par_dalej);
        }


        /**
         *Funkcja: RaportPole
         *Parametry: <par_pole> - nazwa pola raportu
         *           <par_wartosc> - lista identyfikatorów
         *Opis: Funkcja zamienia listę identyfikatorów na listę nazw lub symboli
         */
        public static string RaportPole(string par_pole, string par_wartosc)
        {
            // Empty input returns an empty string without running any query.
            if (par_wartosc.Length == 0)
                return ("");

            if (par_pole == "@users_ids")
            {
                // The ids are passed through TylkoLiczby before being put into the IN list. Each
                // matched user name is followed by CRLF, so "4,9" yields two names sorted by name,
                // one per line.
                string txtsql = "SELECT nazwa FROM db_users WHERE user_id in (" + TylkoLiczby(par_wartosc) + ") ORDER BY nazwa";
                OleDbDataReader rdtmp = FunBaza.ExecuteReader(txtsql);
                par_wartosc = "";
                while (rdtmp.Read())
                {
                    par_wartosc = par_wartosc + rdtmp[0].ToString() + "\r\n";
                }
                rdtmp.Close();
                rdtmp.Dispose();
            }
            else if (par_pole == "@dokumenty")
            {
                // Each symbol is followed by ", ", so "3,5" yields something like "A1, B2, " with
                // a trailing separator. Ids without a matching row add nothing.
                string txtsql = "SELECT symbol FROM slo_dokumenty WHERE dok_id in (" + TylkoLiczby(par_wartosc) + ") ORDER BY symbol";
                OleDbDataReader rdtmp = FunBaza.ExecuteReader(txtsql);
                par_wartosc = "";
                while (rdtmp.Read())
                {
                    par_wartosc = par_wartosc + rdtmp[0].ToString() + ", ";
                }
                rdtmp.Close();
                rdtmp.Dispose();
            }

            // Any other field name returns the input unchanged. For the two known keys, the joined
            // result replaces it.
            return (par_wartosc);
        }


        /**
         *Funkcja: TylkoLiczby
         *Parametry: <par_lista> - lista identyfikatorów rozdzielonych przecinkami
         *Opis: Funkcja pozostawia w liście wyłącznie cyfry, przecinki, spacje i minus
         */
        private static string TylkoLiczby(string par_lista)
        {
            // Only digits, commas, spaces and minus signs are kept. For example, "12, 5;x" becomes
            // "12, 5", and input with none of these characters returns an empty string.
            StringBuilder sb = new StringBuilder();
            foreach (char ch in par_lista)
            {
                if ((ch >= '0' && ch <= '9') || ch == ',' || ch == ' ' || ch == '-')
                    sb.Append(ch);
            }
            return (sb.ToString());
        }


        /**
         *Funkcja: WyliczPole
         *Parametry: <par_pole> - wyliczane parametrem
         *           <rdpar> - rekord zestawu danycj
         *Opis: Funkcja wylicza wartośc dla parametru obliczeniowego raportu
         */
        public static string WyliczPole(string par_pole, OleDbDataReader rdpar)
        {
            // retvar stays empty for any key that no branch recognises. wardok and wardata are
            // built up into the WHERE text of the statistics queries.
            string retvar = "";
            string txtsql = "";
            string wardok = "";
            string wardata = "";


            // Liczba porządkowa Lp
            if (par_pole == "#lp")
            {
                // "#lp" takes its number from FunRapSys.LiczLp. A result of 0 prints blank because
                // of the check at the end.
                retvar = FunRapSys.LiczLp().ToString();
            }

            // Użytkownik podgląd
            if (par_pole == "#user_sym")
            {
                // The row must have a user_id column. "?" is passed as the second argument of
                // ExecuteSelectStr.
                txtsql = "SELECT symbol FROM db_users WHERE user_id = " + rdpar["user_id"].ToString();
                retvar = FunBaza.ExecuteSelectStr(txtsql, "?");
            }

            // Załączony plik
            if (par_pole == "#rozmiar_pliku")
            {
                // rozmiar is multiplied by 1024, so the stored value is treated as kilobytes, and
                // the thresholds are strict. rozmiar 1 gives 1024, which is not above 1024, so it
                // prints "1024 B". rozmiar 1500 gives 1,536,000, which is above 1,048,576, so
                // 1,536,000 / 1,048,576 ≈ 1.4648 prints as "1.46 MB".
                Int64 i = Convert.ToInt64(rdpar["rozmiar"]);
                i = i * 1024;
                if (i > 1073741824)
                {
                    // The division is done in float and rounded to two places. The decimal
                    // separator in the text follows the current culture.
                    double d = Math.Round((double)(i / 1024f / 1024f / 1024f), 2);
                    retvar = d.ToString() + " GB";
                }
                else if (i > 1048576)
                {
                    double d = Math.Round((double)(i / 1024f / 1024f), 2);
                    retvar = d.ToString() + " MB";
                }
                else if (i > 1024)
                {
                    double d = Math.Round((double)(i / 1024f), 2);
                    retvar = d.ToString() + " kB";
                }
                else
                {
                    retvar = i.ToString() + " B";
                }
            }
            // Statypstyka dokumentów
            else if (par_pole.StartsWith("#stdok"))
            {
                wardok = " dok_id = " + rdpar["dok_id"].ToString() + " ";
            }
            else if (par_pole.StartsWith("#stuse"))
            {
                wardok = " user_id_wpr = " + rdpar["user_id"].ToString() + " ";
            }
            // okres dzisiaj
            if (par_pole == "#stdok_d" | par_pole == "#stuser_d")
            {
                // Convert.ToDateTime on a DateTime returns the same value. Only the "s" formatting
                // shapes the literal.
                wardata = " And rej_data = '" + Convert.ToDateTime(DateTime.Today).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // okres wczoraj
            else if (par_pole == "#stdok_d1" | par_pole == "#stuser_d1")
            {
                DateTime wczoraj = DateTime.Today;
                wczoraj = wczoraj.AddDays(-1);
                wardata = " And rej_data = '" + Convert.ToDateTime(wczoraj).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // Okres obecny tydzień
            else if (par_pole == "#stdok_t" | par_pole == "#stuser_t")
            {
                DateTime tmpdata = DateTime.Today;
                // The loop steps back one day at a time to Monday, at most six steps. On a Monday
                // it does not run, so the week starts today.
                while (tmpdata.DayOfWeek != DayOfWeek.Monday)
                {
                    tmpdata = tmpdata.AddDays(-1);
                }
                wardata = " And rej_data >= '" + Convert.ToDateTime(tmpdata).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // Okres poprzedni tydzień
            else if (par_pole == "#stdok_t1" | par_pole == "#stuser_t1")
            {
                DateTime data_z = DateTime.Today;
                while (data_z.DayOfWeek != DayOfWeek.Monday)
                {
                    data_z = data_z.AddDays(-1);
                }
                // The previous week runs from the Monday seven days before this week's Monday to
                // the Sunday just before it, both inclusive. On a Wednesday, for example, the
                // range starts nine days back and ends three days back.
                DateTime data_od = data_z.AddDays(-7);
                DateTime data_do = data_z.AddDays(-1);
                wardata = " And rej_data >= '" + Convert.ToDateTime(data_od).ToString("s") + "' And rej_data <= '" + Convert.ToDateTime(data_do).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // Okres obecny miesiąc
            else if (par_pole == "#stdok_m" | par_pole == "#stuser_m")
            {
                // The current month and current year each have only a lower bound, the 1st of the
                // month or 1 January.
                DateTime data_od = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                wardata = " And rej_data >= '" + Convert.ToDateTime(data_od).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // Okres poprzedni miesiąc
            else if (par_pole == "#stdok_m1" | par_pole == "#stuser_m1")
            {
                DateTime data_z = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // This is the first day of the previous month. AddMonths moves January back to
                // December of the prior year.
                DateTime data_od = data_z.AddMonths(-1);
                data_z = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // The day before the 1st of this month is the last day of the previous month,
                // whatever its length.
                DateTime data_do = data_z.AddDays(-1);
                wardata = " And rej_data >= '" + Convert.ToDateTime(data_od).ToString("s") + "' And rej_data <= '" + Convert.ToDateTime(data_do).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // Okres obecny rok
            else if (par_pole == "#stdok_r" | par_pole == "#stuser_r")
            {
                DateTime data_od = new DateTime(DateTime.Today.Year, 1, 1);
                wardata = " And rej_data >= '" + Convert.ToDateTime(data_od).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }
            // Okres poprzedni rok
            else if (par_pole == "#stdok_r1" | par_pole == "#stuser_r1")
            {
                DateTime data_z = new DateTime(DateTime.Today.Year, 1, 1);
                // The previous year runs from 1 January of last year to 31 December of last year,
                // the day before this year's 1 January.
                DateTime data_od = data_z.AddYears(-1);
                data_z = new DateTime(DateTime.Today.Year, 1, 1);
                DateTime data_do = data_z.AddDays(-1);
                wardata = " And rej_data >= '" + Convert.ToDateTime(data_od).ToString("s") + "' And rej_data <= '" + Convert.ToDateTime(data_do).ToString("s") + "'";
                txtsql = "SELECT count(*) FROM arc_dokumenty WHERE " + wardok + wardata;
                retvar = FunBaza.ExecuteSelectStr(txtsql, "");
            }


            // A result of "0" from any key becomes an empty string, so zero counts and zero line
            // numbers print as blank cells.
            if (retvar == "0")
                retvar = "";

            return (retvar);
        }


        // *************************************************
        // **** Ustaw parametry raportu
        // *************************************************
        /**
         *Funkcja: ParametryUstaw
         *Parametry: <parrap> - Obiekt ParametryRaportu
         *           <grid> - DataGridView na parametry
         *Opis: Funkcja ustawia parametry raportu
         */
        public static void ParametryUstaw(ParametryRaportu parrap, DataGridView grid)
        {
            // grid.Tag records which index and kind the rows were built for. A repeated call with
            // the same pair returns early and keeps any values the user has edited. The Tag is
            // written only at the end, after the rows exist.
            if (grid.Tag != null && grid.Tag.ToString() == (parrap.karnazwa + parrap.raprodzaj))
                return;

            // Wyczyść zawartość bieżącą
            grid.Rows.Clear();

            // Parametry dla kartotek głównych
            if (parrap.karnazwa == "karARDOK" | parrap.karnazwa == "rapARDOK")
            {
                // For the single-document kind the grid offers a register range, four section
                // switches and a signature choice. Other kinds of this index get filter fields
                // instead.
                if (parrap.raprodzaj == "dokument")
                {
                    // The range defaults come from parrap.rej_nrod and rej_nrdo. The names
                    // "rejestr", "pola", "pliki", "historia" and "podpis" are what RaportDokument
                    // and DrukujElement read back, and the switches default to "Tak".
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "dok_numerod", "Od lp rejestru", "Tekst[50]", "", parrap.rej_nrod, "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "dok_numerdo", "Do lp rejestru", "Tekst[50]", "", parrap.rej_nrdo, "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "rejestr", "Drukuj sygnaturę rejestru", "Tak/Nie", "", "Tak", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "pola", "Drukuj tabelę parametrów", "Tak/Nie", "", "Tak", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "pliki", "Drukuj tabelę plików", "Tak/Nie", "", "Tak", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "historia", "Drukuj tabelę udostępniania", "Tak/Nie", "", "Tak", "");
                    // The options are separated by ';'. A single option may contain ',', which
                    // DrukujElement uses to split it into separate signature fields.
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "podpis", "Linia podpisu", "Lista", "(brak);Wystawił;Wystawił, Potwierdzam odbiór;Wystawił, Potwierdzam przyjęcie", "", "");
                }
                else
                {
                    // These '#'-prefixed names hold filter values. Turning them into SQL is left
                    // to FunRapSys.ParametryWarunek, which KomendaWarunek calls.
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#r__symbol", "Symbol rejestru", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#rej_numer", "Lp. rejestru", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#rej_data", "Data rejestracji", "Text[10]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#sd__symbol", "Symbol dokumentu", "Tekst[10]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#dok_numer", "Numer dokumentu", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#dok_data", "Data dokumentu", "Data", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#dok_dotyczy", "Zawartość", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#dok_uwagi", "Uwagi", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#par_dane", "Parametry", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#dok_pliki", "Pliki", "Tekst[50]", "", "", "");
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "#u__symbol", "Wprowadził (symbol)", "Tekst[10]", "", "", "");
                    if (parrap.karnazwa == "rapFORMS")
                    {
                        FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Lp. rejestru;Data dokumentu;Data utworzenia;Wprowadził", "", "");
                        FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
                    }
                    FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "podpis", "Linia podpisu", "Lista", "(brak);Utworzył;Udostępnił, Potwierdzam otrzymanie", "", "");
                }
            }
            else if (parrap.karnazwa == "rapGRUPA")
            {
                // Each rap* list index gets the same "order" and "kierunek" pair. Its option texts
                // must contain the substrings that DekodWarOrder searches for.
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer grupy;Nazwa grupy", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapSTATUS")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer statusu;Nazwa statusu;Kolejność", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapGRUUZYT")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer grupy;Symbol grupy;Nazwa grupy", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapREJESTRY")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer;Symbol;Grupa;Nazwa", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapDOKUMENTY")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer;Symbol;Grupa;Nazwa", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapSTATDOKUM")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer;Symbol;Grupa;Nazwa", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapUSERS")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer;Symbol;Login;Grupa;Nazwa", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }
            else if (parrap.karnazwa == "rapSTATUSERS")
            {
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "order", "Sortuj wg", "Lista", "Numer;Symbol;Grupa;Nazwa", "", "");
                FunRapSys.ParamertDodaj(grid, parrap.rapnazwa, "kierunek", "Kierunek sortowania", "Lista", "rosnąco;malejąco", "", "");
            }

            // An unknown karnazwa still gets tagged. Its empty grid is then not rebuilt by later
            // calls with the same pair.
            grid.Tag = parrap.karnazwa + parrap.raprodzaj;
        }


        // *************************************************
        // **** Komenda warunek
        // *************************************************
        /**
         *Funkcja: KomendaWarunek
         *Parametry: <grid> - DataGridView z ustawieniami parametrów raportu
         *           <par_kartoteka> - nazwa kartoteki
         *           <par_komenda> - komenda SQL
         *           <par_docs> - lista zaznaczonych dokumentów
         *           <opis_warunek> - opis utworzonego warunku
         *Opis: Funkcja tworzy warunek wg ustawion w parametrach raportu
         */
        public static string KomendaWarunek(DataGridView grid, string par_kartoteka, string par_komenda, string par_docs, out string opis_warunek)
        {
            // retString collects the extra condition. The selected-rows part starts with " And ",
            // so it can follow an existing WHERE clause.
            var retString = "";
            opis_warunek = "";

            // Włączenie dokumentów z zaznaczonych wierszy
            if (par_docs.Length > 0)
            {
                // Selected rows are restricted by d.arc_id, so the command must alias the
                // documents table as d. par_docs "3,7" gives " And d.arc_id in (3,7) " and the
                // description "zaznaczone".
                retString = " And d.arc_id in (" + TylkoLiczby(par_docs) + ") ";
                opis_warunek = "zaznaczone";
            }

            // opis_warunek goes by reference, so FunRapSys can extend a description that has
            // already been set.
            retString = retString + FunRapSys.ParametryWarunek(grid, ref opis_warunek);


            if (retString.Length > 0)
            {
                // The condition goes in before every uppercase "ORDER", so "SELECT ... WHERE a=1
                // ORDER BY b" becomes "SELECT ... WHERE a=1  And d.arc_id in (3,7)  ORDER BY b".
                // Without ORDER but with WHERE it is appended at the end. With neither keyword
                // past the first character, the condition is not applied.
                if (par_komenda.IndexOf("ORDER") > 0)
                {
                    par_komenda = par_komenda.Replace("ORDER", retString + " ORDER");
                }
                else if (par_komenda.IndexOf("WHERE") > 0)
                {
                    par_komenda = par_komenda + " " + retString;
                }
            }

            // Only rap* indexes get a new sort order. par_kartoteka must be at least three
            // characters long, or Substring throws ArgumentOutOfRangeException.
            if (par_kartoteka.Substring(0, 3) == "rap")
            {
                string tmporder = DekodWarOrder(par_kartoteka, grid);
                if (tmporder.Length > 0)
                {
                    if (par_komenda.IndexOf("ORDER") > 0)
                    {
                        // Everything from the first "ORDER" on is cut off before the decoded order
                        // is appended. The condition inserted before it survives.
                        par_komenda = par_komenda.Substring(0, par_komenda.IndexOf("ORDER"));
                    }
                    par_komenda = par_komenda + " ORDER BY " + tmporder;
                }
            }
            return (par_komenda);
        }




        /**
         *Funkcja: DekodWarOrder
         *Parametry: <par_kartoteka> - nazwa karotteki
         *           <grid> - DataGridView z ustawieniami parametrów raportu
         *Opis: Funkcja ustawia order dla konkretnych raportów
         */
        private static string DekodWarOrder(string par_kartoteka, DataGridView grid)
        {
            // "order" and "kierunek" are the list values set up by ParametryUstaw. An index with
            // no branch below returns empty, and KomendaWarunek then keeps the command's own
            // order.
            string retString = "";
            string partmp = FunRapSys.ParametrOdczyt("order", grid);
            string partmp2 = FunRapSys.ParametrOdczyt("kierunek", grid);

            // Each branch starts from a fallback column and takes the first option whose text
            // contains a known substring, so the test order matters. For example, in rapREJESTRY
            // "Numer" is tested before "Nazwa".
            if (par_kartoteka == "rapKADOK")
            {
                retString = "rej_order";
                if (partmp.IndexOf("Lp. rejestru") >= 0)
                {
                    retString = "rej_order ASC";
                }
                else if (partmp.IndexOf("Data dokumentu") >= 0)
                {
                    retString = "dok_data ASC";
                }
                else if (partmp.IndexOf("Nazwa kontrahenta") >= 0)
                {
                    // Sorting by contractor name adds dok_data as a second key. The descending
                    // swap turns only the first key to DESC.
                    retString = "kon_nazwa ASC, dok_data";
                }
                else if (partmp.IndexOf("Wprowadził") >= 0)
                {
                    retString = "u0__symbol ASC, rej_data";
                }
                else if (partmp.IndexOf("Posiada") >= 0)
                {
                    retString = "u2__symbol ASC";
                }
            }
            else if (par_kartoteka == "rapGRUPA" | par_kartoteka == "rapROZKNT" | par_kartoteka == "rapGRUUZYT")
            {
                // Three group indexes share this branch, and each option text maps to one column
                // of the group tables.
                retString = "grupa_id";
                if (partmp.IndexOf("Numer grupy") >= 0)
                {
                    retString = "grupa_id ASC";
                }
                else if (partmp.IndexOf("Symbol grupy") >= 0)
                {
                    retString = "symbol ASC";
                }
                else if (partmp.IndexOf("Nazwa grupy") >= 0)
                {
                    retString = "nazwa ASC";
                }
            }
            else if (par_kartoteka == "rapREJESTRY")
            {
                retString = "rej_id";
                if (partmp.IndexOf("Numer") >= 0)
                {
                    retString = "rej_id ASC";
                }
                else if (partmp.IndexOf("Symbol") >= 0)
                {
                    retString = "symbol ASC";
                }
                else if (partmp.IndexOf("Grupa") >= 0)
                {
                    retString = "grupa_nazwa ASC";
                }
                else if (partmp.IndexOf("Nazwa") >= 0)
                {
                    retString = "nazwa ASC";
                }
            }
            else if (par_kartoteka == "rapSTATUS")
            {
                retString = "stat_id";
                if (partmp.IndexOf("Numer") >= 0)
                {
                    retString = "stat_id ASC";
                }
                else if (partmp.IndexOf("Nazwa") >= 0)
                {
                    retString = "nazwa ASC";
                }
                else if (partmp.IndexOf("Kolejność") >= 0)
                {
                    retString = "kolejnosc ASC";
                }
            }
            else if (par_kartoteka == "rapUSERS" | par_kartoteka == "rapSTATUSERS")
            {
                retString = "user_id";
                if (partmp.IndexOf("Numer") >= 0)
                {
                    retString = "user_id ASC";
                }
                else if (partmp.IndexOf("Symbol") >= 0)
                {
                    retString = "symbol ASC";
                }
                else if (partmp.IndexOf("Login") >= 0)
                {
                    retString = "login ASC";
                }
                else if (partmp.IndexOf("Grupa") >= 0)
                {
                    retString = "grupa_nazwa ASC";
                }
                else if (partmp.IndexOf("Nazwa") >= 0)
                {
                    retString = "nazwa ASC";
                }
            }
            else if (par_kartoteka == "rapDOKUMENTY" | par_kartoteka == "rapSTATDOKUM")
            {
                retString = "dok_id";
                if (partmp.IndexOf("Numer") >= 0)
                {
                    retString = "dok_id ASC";
                }
                else if (partmp.IndexOf("Symbol") >= 0)
                {
                    retString = "symbol ASC";
                }
                else if (partmp.IndexOf("Grupa") >= 0)
                {
                    retString = "grupa_nazwa ASC";
                }
                else if (partmp.IndexOf("Nazwa") >= 0)
                {
                    retString = "nazwa ASC";
                }
            }

            // The descending option swaps every "ASC" for "DESC", so rapUSERS with "Login" and
            // "malejąco" gives "login DESC". The fallback column has no "ASC" and keeps SQL's
            // default ascending order.
            if (partmp2 == "malejąco")
            {
                retString = retString.Replace("ASC", "DESC");
            }

            return (retString);
        }




        // *************************************************
        // **** Komenda RaportReset(Print page event args)
        // *************************************************
        /**
         *Funkcja: RaportReset
         *Parametry: <e> - PrintPageEventArgs
         *Opis: Funkcja resetuje strony raportu
         */
        public static void RaportReset(PrintPageEventArgs e)
        {
            // The page reset is forwarded to FunRapSys unchanged.
            FunRapSys.RaportReset(e);

            return;
        }



    }
}
