/*
 * Checks tax and bank-account identifiers in two ways: offline, by testing VAT-number patterns,
 * the Polish NIP checksum and the IBAN mod-97 rule; and online, by asking the REGON search
 * service, the VAT status service, VIES and the white-list API. The online methods build SOAP
 * envelopes or query URLs by text replacement and send them with WebClient or HttpWebRequest. They
 * read the replies by plain string search or FunTes.XMLParametrOdczyt, not by a parser. Found data
 * is returned in out strings made of tag fragments such as <Nazwa>...</Nazwa>, with no root
 * element. Several methods set process-wide ServicePointManager options before calling out.
 * NIP_IsValid_GUS opens, uses and closes its session within one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.Media;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Threading;

namespace Alnenia
{
    /// <summary>
    /// Holds no state apart from the four static base addresses; every method is static and can be
    /// called in any order.
    /// </summary>
    public class FunNIP
    {
        // Base addresses of the outside services; point them at a stand-in to test without the real ones.
        public static string AdresGUS = "https://wyszukiwarkaregon.stat.gov.pl";
        public static string AdresMF = "https://sprawdz-status-vat.mf.gov.pl";
        public static string AdresVIES = "https://ec.europa.eu";
        public static string AdresWL = "https://wl-api.mf.gov.pl";

        /// <summary>
        /// Returns 1 when the cleaned number matches its country's pattern (and, for PL, the
        /// checksum) and 0 when it does not. Returns -1 when the number is too short, when its
        /// prefix differs from kraj, or when the country has no case below. kraj is compared with
        /// the upper-cased prefix, so it must be passed in upper case. For PL, the word "brak" in
        /// any case and with surrounding spaces counts as valid.
        /// </summary>
        public static int NIP_IsValid_NUMBER_UE(string kraj, string id)
        {
            if (kraj == "PL" & id.ToLower().Trim() == "brak") return 1;                     //Brak NIP (mogą to być np. podmioty usługowe z krajów unijnych)
            // The length test runs on the raw text, before the separators are removed.
            if (id.Length < 5) return -1;
            string skrajid = "";
            bool? validate = null;
            // Upper-casing first lets the prefix test and the patterns treat "de" and "DE" alike.
            // The replacements then drop the separators people type, so "de 123-456.789" becomes
            // "DE123456789".
            id = id.ToUpper();
            id = id.Replace(" ", "");
            id = id.Replace("]", "");
            id = id.Replace("[", "");
            id = id.Replace("-", "");
            id = id.Replace(".", "");
            id = id.Replace(",", "");
            id = id.Replace("'", "");
            id = id.Replace(";", "");
            id = id.Replace(":", "");

            // A purely numeric id has no prefix, so kraj is put in front: kraj "PL" with
            // "1234563218" gives "PL1234563218". Otherwise the first two characters are the prefix
            // and must equal kraj, so a "DE..." number passed with kraj "AT" returns -1 before any
            // pattern is tried.
            if (long.TryParse(id, out _))                                       //Bez kraju 
            {
                skrajid = kraj;
                id = kraj + id;
            }
            else
            {
                skrajid = id.Substring(0, 2);
                if (skrajid != kraj) return -1;
            }
            // This test runs after the prefix is added, so a bare number needs at least six
            // digits.
            if (id.Length < 8) return -1;

            // Each case sets validate from one pattern or, for countries with several layouts, ORs
            // the patterns with the non-short-circuit |, so every pattern runs. A prefix with no
            // case leaves validate null. Example: "DE123456789" matches ^(DE)([1-9]\d{8})$ and
            // gives 1, while "DE012345678" fails on the leading zero and gives 0.
            switch (skrajid)
            {
                case "AT": validate = Regex.IsMatch(id, @"^(AT)U(\d{8})$", RegexOptions.IgnoreCase); break;
                case "BE": validate = Regex.IsMatch(id, @"^(BE)(0?\d{9})$", RegexOptions.IgnoreCase); break;
                case "BG": validate = Regex.IsMatch(id, @"^(BG)(\d{9,10})$", RegexOptions.IgnoreCase); break;
                // The Swiss pattern needs the three letters CHE before the nine digits and allows
                // a trailing MWST.
                case "CH": validate = Regex.IsMatch(id, @"^(CHE)(\d{9})(MWST)?$", RegexOptions.IgnoreCase); break;
                case "CY": validate = Regex.IsMatch(id, @"^(CY)([0-5|9]\d{7}[A-Z])$", RegexOptions.IgnoreCase); break;
                case "CZ": validate = Regex.IsMatch(id, @"^(CZ)(\d{8,10})(\d{3})?$", RegexOptions.IgnoreCase); break;
                case "DE": validate = Regex.IsMatch(id, @"^(DE)([1-9]\d{8})$", RegexOptions.IgnoreCase); break;
                case "DK": validate = Regex.IsMatch(id, @"^(DK)(\d{8})$", RegexOptions.IgnoreCase); break;
                case "EE": validate = Regex.IsMatch(id, @"^(EE)(10\d{7})$", RegexOptions.IgnoreCase); break;
                case "EL": validate = Regex.IsMatch(id, @"^(EL)(\d{9})$", RegexOptions.IgnoreCase); break;
                case "ES": validate = Regex.IsMatch(id, @"^(ES)([A-Z]\d{8})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(ES)([A-H|N-S|W]\d{7}[A-J])$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(ES)([0-9|Y|Z]\d{7}[A-Z])$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(ES)([K|L|M|X]\d{7}[A-Z])$", RegexOptions.IgnoreCase); break;
                case "EU": validate = Regex.IsMatch(id, @"^(EU)(\d{9})$", RegexOptions.IgnoreCase); break;
                case "FI": validate = Regex.IsMatch(id, @"^(FI)(\d{8})$", RegexOptions.IgnoreCase); break;
                case "FR": validate = Regex.IsMatch(id, @"^(FR)(\d{11})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(FR)([(A-H)|(J-N)|(P-Z)]\d{10})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(FR)(\d[(A-H)|(J-N)|(P-Z)]\d{9})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(FR)([(A-H)|(J-N)|(P-Z)]{2}\d{9})$", RegexOptions.IgnoreCase); break;
                case "GB": validate = Regex.IsMatch(id, @"^(GB)?(\d{9})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(GB)?(\d{12})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(GB)?(GD\d{3})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(GB)?(HA\d{3})$", RegexOptions.IgnoreCase); break;
                case "GR": validate = Regex.IsMatch(id, @"^(GR)(\d{8,9})$", RegexOptions.IgnoreCase); break;
                case "HR": validate = Regex.IsMatch(id, @"^(HR)(\d{11})$", RegexOptions.IgnoreCase); break;
                case "HU": validate = Regex.IsMatch(id, @"^(HU)(\d{8})$", RegexOptions.IgnoreCase); break;
                case "IE": validate = Regex.IsMatch(id, @"^(IE)(\d{7}[A-W])$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(IE)([7-9][A-Z\*\+)]\d{5}[A-W])$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(IE)(\d{7}[A-W][AH])$", RegexOptions.IgnoreCase); break;
                case "IT": validate = Regex.IsMatch(id, @"^(IT)(\d{11})$", RegexOptions.IgnoreCase); break;
                case "LV": validate = Regex.IsMatch(id, @"^(LV)(\d{11})$", RegexOptions.IgnoreCase); break;
                case "LT": validate = Regex.IsMatch(id, @"^(LT)(\d{9}|\d{12})$", RegexOptions.IgnoreCase); break;
                case "LU": validate = Regex.IsMatch(id, @"^(LU)(\d{8})$", RegexOptions.IgnoreCase); break;
                case "MT": validate = Regex.IsMatch(id, @"^(MT)([1-9]\d{7})$", RegexOptions.IgnoreCase); break;
                case "NL": validate = Regex.IsMatch(id, @"^(NL)(\d{9})B\d{2}$", RegexOptions.IgnoreCase); break;
                case "NO": validate = Regex.IsMatch(id, @"^(NO)(\d{9})$", RegexOptions.IgnoreCase); break;
                // A Polish number must be PL plus ten digits before the checksum runs.
                // NIP_IsValid_PL strips the PL itself, because the string is longer than ten
                // characters.
                case "PL": validate = Regex.IsMatch(id, @"^(PL)(\d{10})$", RegexOptions.IgnoreCase);
                    if (validate.Value) validate = NIP_IsValid_PL(id); break;
                case "PT": validate = Regex.IsMatch(id, @"^(PT)(\d{9})$", RegexOptions.IgnoreCase); break;
                case "RO": validate = Regex.IsMatch(id, @"^(RO)([1-9]\d{1,9})$", RegexOptions.IgnoreCase); break;
                case "RS": validate = Regex.IsMatch(id, @"^(RS)(\d{9})$", RegexOptions.IgnoreCase); break;
                case "SI": validate = Regex.IsMatch(id, @"^(SI)([1-9]\d{7})$", RegexOptions.IgnoreCase); break;
                case "SK": validate = Regex.IsMatch(id, @"^(SK)([1-9]\d[(2-4)|(6-9)]\d{7})$", RegexOptions.IgnoreCase); break;
                case "SE": validate = Regex.IsMatch(id, @"^(SE)(\d{10}01)$", RegexOptions.IgnoreCase); break;
                case "TR": validate = Regex.IsMatch(id, @"^(TR)(\d{10})$", RegexOptions.IgnoreCase); break;
                case "UA": validate = Regex.IsMatch(id, @"^(UA)(\d{10})$", RegexOptions.IgnoreCase); break;
                case "CA": validate = Regex.IsMatch(id, @"^(CA)(\d{15})$", RegexOptions.IgnoreCase); break;
                case "RU": validate = Regex.IsMatch(id, @"^(RU)(\d{10})$", RegexOptions.IgnoreCase) |
                                      Regex.IsMatch(id, @"^(RU)(\d{12})$", RegexOptions.IgnoreCase); break;
            }
            // Convert.ToInt16 on the boxed bool gives 1 for true and 0 for false; a null validate
            // keeps -1.
            int wynik = -1;
            if (validate.HasValue) wynik = Convert.ToInt16(validate);
            return wynik;
        }

        /// <summary>
        /// The Polish NIP checksum: the first nine digits are weighted 6,5,7,2,3,4,5,6,7, and the
        /// sum mod 11 must equal the tenth digit. Example: 1234563218 gives sum 118, and 118 % 11 =
        /// 8, which equals the last digit, so it is valid.
        /// </summary>
        public static bool NIP_IsValid_PL(string nip)
        {
            // Nine weights, one for each of the nine leading digits; the tenth digit is the check
            // digit compared below.
            int[] weights = new int[] { 6, 5, 7, 2, 3, 4, 5, 6, 7 };
            bool valid = false;
            // Any input longer than ten characters loses its first two, so "PL1234563218" becomes
            // "1234563218". The next test then rejects anything that is not exactly ten
            // characters.
            if (nip.Length > 10) nip = nip.Substring(2);

            if (nip.Length != 10)
            {
                return valid;
            }

            // The digits must be plain 0-9, because int.Parse inside the sum throws on any other
            // character and nothing here catches it.
            int sum = CalculateControlSum(nip, weights);
            int controlSum = sum % 11;
            // A remainder of 10 cannot equal any single digit, so such numbers are invalid
            // outright.
            if (controlSum == 10)
            {
                return valid;
            }

            int controlNumber = int.Parse(nip.Substring(nip.Length - 1));
            valid = controlSum == controlNumber;
            return valid;
        }

        /// <summary>
        /// Adds weight[i + offset] times digit i for every character except the last, which is the
        /// check digit. With offset 0, the weights array needs at least input.Length - 1 entries,
        /// or the indexing throws.
        /// </summary>
        private static int CalculateControlSum(string input, int[] weights, int offset = 0)
        {
            int sum = 0;
            for (int i = 0; i < input.Length - 1; i++)
            {
                sum += weights[i + offset] * int.Parse(input[i].ToString());
            }

            return sum;
        }


        /// <summary>
        /// Looks a Polish NIP up in the REGON search service within one session: log in, search by
        /// NIP, fetch a full report by the REGON found, then log out. Returns true only when the
        /// search reply names a voivodeship, district and commune. wyj_dane then holds the name and
        /// address tags, followed by the report's tags. Any kraj other than PL returns false at
        /// once, without network use.
        /// </summary>
        public static bool NIP_IsValid_GUS(string kraj, string nip, out string wyj_dane)
        {
            bool validate = false;
            string regon = "";
            wyj_dane = "";
            if (kraj != "PL") return false;
            // A leading country code is cut off, then every non-digit is removed, so "PL
            // 123-456-32-18" becomes "1234563218".
            if (nip.IndexOf(kraj) == 0) nip = nip.Substring(2);
            nip = Regex.Replace(nip, "[^0-9]", "");
            // Each failed step adds a line here, numbered 0 for login through 4 for logout; the
            // text is only ever shown, never returned.
            string debugstr = "";

            // One client serves all four requests. Its headers are cleared and rebuilt before each
            // request, so every call after login carries the session id header.
            WebClient klient = new WebClient();
            klient.Headers.Add("Content-Type", "application/soap+xml; charset=utf-8");
            string paczka = string.Empty;
            // The WS-Addressing To header is also built from AdresGUS, so it always names the same
            // endpoint the request is posted to.
            paczka = paczka + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns=\"http://CIS/BIR/PUBL/2014/07\">" + Environment.NewLine;
            paczka = paczka + "<soap:Header xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">" + Environment.NewLine;
            paczka = paczka + "<wsa:To>" + AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc</wsa:To>" + Environment.NewLine;
            paczka = paczka + "<wsa:Action>http://CIS/BIR/PUBL/2014/07/IUslugaBIRzewnPubl/Zaloguj</wsa:Action></soap:Header>" + Environment.NewLine;
            paczka = paczka + "    <soap:Body>" + Environment.NewLine;
            paczka = paczka + "      <ns:Zaloguj>" + Environment.NewLine;
            paczka = paczka + "         <ns:pKluczUzytkownika>YOUR_BIR_API_KEY</ns:pKluczUzytkownika>" + Environment.NewLine;
            paczka = paczka + "      </ns:Zaloguj>" + Environment.NewLine;
            paczka = paczka + "    </soap:Body>" + Environment.NewLine;
            paczka = paczka + "</soap:Envelope>" + Environment.NewLine;
            int poczsid = 0;
            int konsid = 0;
            string zaw = "";
            try
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(paczka);
                // The login reply carries the session id between <ZalogujResult> tags. If the call
                // throws, both positions stay 0 and no session is formed.
                byte[] wynik = klient.UploadData(AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc", "POST", byteArray);
                zaw = Encoding.ASCII.GetString(wynik);
                poczsid = zaw.IndexOf("<ZalogujResult>");
                konsid = zaw.IndexOf("</ZalogujResult>");
            }
            catch (Exception ex)
            {
                debugstr = "0. " + ex.Source + " " + ex.Message + "\r\n";
                // A failed login only beeps, because the Ctrl message below sits inside the
                // session branch and is not reached.
                SystemSounds.Beep.Play();
            }
            string sesja = "";
            // 15 is the length of "<ZalogujResult>", so the substring starts right after the
            // opening tag and ends before the closing one. If both tags are absent, IndexOf gives
            // -1 for both, konsid is not greater, and sesja stays empty. That skips every later
            // request and the logout.
            if (konsid > poczsid) sesja = zaw.Substring(poczsid + 15, konsid - poczsid - 15);

            if (sesja.Length > 0)
            {
                klient.Headers.Clear();
                klient.Headers.Add("Content-Type", "application/soap+xml; charset=utf-8");
                klient.Headers.Add("sid", sesja);
                paczka = string.Empty;
                paczka = paczka + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns=\"http://CIS/BIR/PUBL/2014/07\" xmlns:dat=\"http://CIS/BIR/PUBL/2014/07/DataContract\">" + Environment.NewLine;
                paczka = paczka + "<soap:Header xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">" + Environment.NewLine;
                paczka = paczka + "<wsa:To>" + AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc</wsa:To>" + Environment.NewLine;
                paczka = paczka + "<wsa:Action>http://CIS/BIR/PUBL/2014/07/IUslugaBIRzewnPubl/DaneSzukaj</wsa:Action>" + Environment.NewLine; //Przy wyszukiwaniu po NIP w wyniku zwraca też REGON, kolejne operacje o cych parametry pobiera na podstawie REGON
                paczka = paczka + "</soap:Header>" + Environment.NewLine;
                paczka = paczka + "  <soap:Body>" + Environment.NewLine;
                paczka = paczka + "    <ns:DaneSzukaj>" + Environment.NewLine;
                paczka = paczka + "      <ns:pParametryWyszukiwania>" + Environment.NewLine;
                paczka = paczka + "        <dat:Nip>" + nip + "</dat:Nip>" + Environment.NewLine;
                paczka = paczka + "      </ns:pParametryWyszukiwania>" + Environment.NewLine;
                paczka = paczka + "    </ns:DaneSzukaj>" + Environment.NewLine;
                paczka = paczka + "  </soap:Body>" + Environment.NewLine;
                paczka = paczka + "</soap:Envelope>" + Environment.NewLine;
                try
                {
                    // From here on, request bodies are encoded as ASCII, so they must hold only
                    // ASCII text; the NIP is digits only at this point.
                    byte[] byteArray = Encoding.ASCII.GetBytes(paczka);
                    byte[] wynik = klient.UploadData(AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc", "POST", byteArray);
                    zaw = Encoding.UTF8.GetString(wynik);
                    // HtmlDecode turns entity-escaped markup in the reply back into tags, so the
                    // Contains checks and XMLParametrOdczyt see element names.
                    zaw = System.Web.HttpUtility.HtmlDecode(zaw);
                    // The & runs all three Contains calls. A reply without the region names, such
                    // as one for an unknown NIP, leaves validate false.
                    validate = zaw.Contains("Wojewodztwo") & zaw.Contains("Powiat") & zaw.Contains("Gmina");
                    if (validate)
                    {
                        // regon is set only here, so the report requests below get a REGON only
                        // when the search succeeded.
                        regon = FunTes.XMLParametrOdczyt("Regon", zaw);
                        wyj_dane = "<Nazwa>" + FunTes.XMLParametrOdczyt("Nazwa", zaw) + "</Nazwa>";
                        wyj_dane = wyj_dane + "<KodPocztowy>" + FunTes.XMLParametrOdczyt("KodPocztowy", zaw) + "</KodPocztowy>";
                        wyj_dane = wyj_dane + "<Miejscowosc>" + FunTes.XMLParametrOdczyt("Miejscowosc", zaw) + "</Miejscowosc>";
                        wyj_dane = wyj_dane + "<Ulica>" + FunTes.XMLParametrOdczyt("Ulica", zaw) + "</Ulica>";
                    }
                }
                catch (Exception ex)
                {
                    debugstr = debugstr + "1. " + ex.Source + " " + ex.Message + "\r\n";
                }

                // The type tag is tested on zaw, which here still holds the search reply, or the
                // login reply if the search threw. Type F gets the natural-person report. Any
                // other type with a known REGON gets the legal-entity report. Both append the same
                // tag names and differ only in the field prefix they read.
                if (zaw.IndexOf("<Typ>F</Typ>") > 0)          //Osoba fizyczna
                {
                    klient.Headers.Clear();
                    klient.Headers.Add("Content-Type", "application/soap+xml; charset=utf-8");
                    klient.Headers.Add("sid", sesja);
                    paczka = string.Empty;
                    paczka = paczka + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns=\"http://CIS/BIR/PUBL/2014/07\">" + Environment.NewLine;
                    paczka = paczka + "<soap:Header xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">" + Environment.NewLine;
                    paczka = paczka + "<wsa:To>" + AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc</wsa:To>" + Environment.NewLine;
                    paczka = paczka + "<wsa:Action>http://CIS/BIR/PUBL/2014/07/IUslugaBIRzewnPubl/DanePobierzPelnyRaport</wsa:Action>" + Environment.NewLine;
                    paczka = paczka + "</soap:Header>" + Environment.NewLine;
                    paczka = paczka + "  <soap:Body>" + Environment.NewLine;
                    paczka = paczka + "    <ns:DanePobierzPelnyRaport>" + Environment.NewLine;
                    paczka = paczka + "      <ns:pRegon>" + regon + "</ns:pRegon>" + Environment.NewLine;
                    paczka = paczka + "      <ns:pNazwaRaportu>PublDaneRaportDzialalnoscFizycznejCeidg</ns:pNazwaRaportu>" + Environment.NewLine;
                    paczka = paczka + "    </ns:DanePobierzPelnyRaport>" + Environment.NewLine;
                    paczka = paczka + "  </soap:Body>" + Environment.NewLine;
                    paczka = paczka + "</soap:Envelope>" + Environment.NewLine;
                    try
                    {
                        byte[] byteArray = Encoding.ASCII.GetBytes(paczka);
                        byte[] wynik = klient.UploadData(AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc", "POST", byteArray);
                        zaw = Encoding.UTF8.GetString(wynik);
                        zaw = System.Web.HttpUtility.HtmlDecode(zaw);
                        // These tags follow the search fields, so a found natural person yields
                        // Nazwa, KodPocztowy, Miejscowosc and Ulica, then Regon through
                        // DataZmiany.
                        wyj_dane = wyj_dane + "<Regon>" + FunTes.XMLParametrOdczyt("fiz_regon9", zaw) + "</Regon>" +
                                              "<NIP>" + FunTes.XMLParametrOdczyt("fiz_nip", zaw) + "</NIP>" +
                                              "<NazwaSkrocona>" + FunTes.XMLParametrOdczyt("fiz_nazwaSkrocona", zaw) + "</NazwaSkrocona>" +
                                              "<NrDomu>" + FunTes.XMLParametrOdczyt("fiz_adSiedzNumerNieruchomosci", zaw) + "</NrDomu>" +
                                              "<NrLokalu>" + FunTes.XMLParametrOdczyt("fiz_adSiedzNumerLokalu", zaw) + "</NrLokalu>" +
                                              "<Telefon>" + FunTes.XMLParametrOdczyt("fiz_numerTelefonu", zaw) + "</Telefon>" +
                                              "<Faks>" + FunTes.XMLParametrOdczyt("fiz_numerFaksu", zaw) + "</Faks>" +
                                              "<Email>" + FunTes.XMLParametrOdczyt("fiz_adresEmail", zaw) + "</Email>" +
                                              "<Email2>" + FunTes.XMLParametrOdczyt("fiz_adresEmail2", zaw) + "</Email2>" +
                                              "<Www>" + FunTes.XMLParametrOdczyt("fiz_adresStronyinternetowej", zaw) + "</Www>" +
                                              "<DataZmiany>" + FunTes.XMLParametrOdczyt("fiz_dataZaistnieniaZmiany", zaw) + "</DataZmiany>";

                    }
                    catch (Exception ex)
                    {
                        debugstr = debugstr + "2. " + ex.Source + " " + ex.Message + "\r\n";
                    }
                }
                else if (regon.Length > 0)
                {
                    // Reached only for types other than F when the search yielded a REGON; with an
                    // empty REGON no report is requested.
                    klient.Headers.Clear();
                    klient.Headers.Add("Content-Type", "application/soap+xml; charset=utf-8");
                    klient.Headers.Add("sid", sesja);
                    paczka = string.Empty;
                    paczka = paczka + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns=\"http://CIS/BIR/PUBL/2014/07\">" + Environment.NewLine;
                    paczka = paczka + "<soap:Header xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">" + Environment.NewLine;
                    paczka = paczka + "<wsa:To>" + AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc</wsa:To>" + Environment.NewLine;
                    paczka = paczka + "<wsa:Action>http://CIS/BIR/PUBL/2014/07/IUslugaBIRzewnPubl/DanePobierzPelnyRaport</wsa:Action>" + Environment.NewLine;
                    paczka = paczka + "</soap:Header>" + Environment.NewLine;
                    paczka = paczka + "  <soap:Body>" + Environment.NewLine;
                    paczka = paczka + "    <ns:DanePobierzPelnyRaport>" + Environment.NewLine;
                    paczka = paczka + "      <ns:pRegon>" + regon + "</ns:pRegon>" + Environment.NewLine;
                    paczka = paczka + "      <ns:pNazwaRaportu>PublDaneRaportPrawna</ns:pNazwaRaportu>" + Environment.NewLine;
                    paczka = paczka + "    </ns:DanePobierzPelnyRaport>" + Environment.NewLine;
                    paczka = paczka + "  </soap:Body>" + Environment.NewLine;
                    paczka = paczka + "</soap:Envelope>" + Environment.NewLine;
                    try
                    {
                        byte[] byteArray = Encoding.ASCII.GetBytes(paczka);
                        byte[] wynik = klient.UploadData(AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc", "POST", byteArray);
                        zaw = Encoding.UTF8.GetString(wynik);
                        zaw = System.Web.HttpUtility.HtmlDecode(zaw);
                        wyj_dane = wyj_dane  + "<Regon>" + FunTes.XMLParametrOdczyt("praw_regon14", zaw) + "</Regon>" +
                                              "<NIP>" + FunTes.XMLParametrOdczyt("praw_nip", zaw) + "</NIP>" +
                                              "<NazwaSkrocona>" + FunTes.XMLParametrOdczyt("praw_nazwaSkrocona", zaw) + "</NazwaSkrocona>" +
                                              "<NrDomu>" + FunTes.XMLParametrOdczyt("praw_adSiedzNumerNieruchomosci", zaw) + "</NrDomu>" +
                                              "<NrLokalu>" + FunTes.XMLParametrOdczyt("praw_adSiedzNumerLokalu", zaw) + "</NrLokalu>" +
                                              "<Telefon>" + FunTes.XMLParametrOdczyt("praw_numerTelefonu", zaw) + "</Telefon>" +
                                              "<Faks>" + FunTes.XMLParametrOdczyt("praw_numerFaksu", zaw) + "</Faks>" +
                                              "<Email>" + FunTes.XMLParametrOdczyt("praw_adresEmail", zaw) + "</Email>" +
                                              "<Email2>" + FunTes.XMLParametrOdczyt("praw_adresEmail2", zaw) + "</Email2>" +
                                              "<Www>" + FunTes.XMLParametrOdczyt("praw_adresStronyinternetowej", zaw) + "</Www>" +
                                              "<DataZmiany>" + FunTes.XMLParametrOdczyt("praw_dataZaistnieniaZmiany", zaw) + "</DataZmiany>";
                    }
                    catch (Exception ex)
                    {
                        debugstr = debugstr + "3. " + ex.Source + " " + ex.Message + "\r\n";
                    }
                }

                // Logout runs whenever a session was opened, even after failed search or report
                // calls, because each of those catches its own exception.
                klient.Headers.Clear();
                klient.Headers.Add("Content-Type", "application/soap+xml; charset=utf-8");
                klient.Headers.Add("sid", sesja);
                paczka = string.Empty;
                paczka = paczka + "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:ns=\"http://CIS/BIR/PUBL/2014/07\">" + Environment.NewLine;
                paczka = paczka + "<soap:Header xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">" + Environment.NewLine;
                paczka = paczka + "<wsa:To>" + AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc</wsa:To>" + Environment.NewLine;
                paczka = paczka + "<wsa:Action>http://CIS/BIR/PUBL/2014/07/IUslugaBIRzewnPubl/Wyloguj</wsa:Action></soap:Header>" + Environment.NewLine;
                paczka = paczka + "    <soap:Body>" + Environment.NewLine;
                paczka = paczka + "      <ns:Wyloguj>" + Environment.NewLine;
                paczka = paczka + "        <ns:pIdentyfikatorSesji>" + sesja + "</ns:pIdentyfikatorSesji>" + Environment.NewLine;
                paczka = paczka + "      </ns:Wyloguj>" + Environment.NewLine;
                paczka = paczka + "    </soap:Body>" + Environment.NewLine;
                paczka = paczka + "</soap:Envelope>" + Environment.NewLine;
                try
                {
                    byte[] byteArray = Encoding.ASCII.GetBytes(paczka);
                    byte[] wynik = klient.UploadData(AdresGUS + "/wsBIR/UslugaBIRzewnPubl.svc", "POST", byteArray);
                    zaw = Encoding.UTF8.GetString(wynik);
                }
                catch (Exception ex)
                {
                    debugstr = debugstr + "4. " + ex.Source + " " + ex.Message + "\r\n";
                }
                // Holding Ctrl when this point is reached shows the collected error lines;
                // otherwise the failures after login pass silently.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control) if (debugstr.Length > 0) MessageBox.Show(debugstr);
            }
            return validate;
        }

        /// <summary>
        /// Checks a Polish NIP and discards the reply details.
        /// </summary>
        public static int NIP_IsValid_MF(string nip)
        {
            string wyj_dane;
            return NIP_IsValid_MF("PL", nip, out wyj_dane);
        }

        /// <summary>
        /// Tries up to three times, with delays of 10, 50 and 100 ms, as long as the result is
        /// negative. Only -2 (no usable answer) is negative, so a local checksum failure (2) or any
        /// mapped code from the service stops after the first try.
        /// </summary>
        public static int NIP_IsValid_MF(string kraj, string nip, out string wyj_dane)
        {
            int wynik = NIP_IsValid_MF(kraj, nip, 10, out wyj_dane);
            if (wynik < 0)
            {
                wynik = NIP_IsValid_MF(kraj, nip, 50, out wyj_dane);
                if (wynik < 0) wynik = NIP_IsValid_MF(kraj, nip, 100, out wyj_dane);
            }
            return wynik;
        }
        /// <summary>
        /// Returns 2 for a NIP that fails the local checksum or for code I, 1 for codes C and Z, 0
        /// for N, and -2 when the request fails or times out, or when the reply has no recognisable
        /// answer. wyj_dane gets Kod and Opis tags from the reply, or Kod X with the exception
        /// message.
        /// </summary>
        private static int NIP_IsValid_MF(string kraj, string nip, int delay, out string wyj_dane)
        {
            int wynik = -2;             //Błąd połączenia
            wyj_dane = "";
            string serviceUrl = AdresMF;
            string action = "http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01/WeryfikacjaVAT/SprawdzNIP";

            // Only digits are kept, so a "PL" prefix and any separators are gone before the
            // checksum runs and before the number goes into the envelope.
            nip = Regex.Replace(nip, "[^0-9]", "");
            // Numbers that fail the checksum are answered locally, without a request.
            if (!NIP_IsValid_PL(nip))
            {
                wynik = 2;   //"Neip"
                return wynik;
            }
            XmlDocument soapEnvelopeXml = new XmlDocument();
            string envSOAP = @"<soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" 
            xmlns:ns=""http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01"">
    <soapenv:Header/>
     <soapenv:Body>
      <ns:NIP>VATNUMBER</ns:NIP>
        </soapenv:Body>
         </soapenv:Envelope>";

            // The number is placed by text replacement. Since only digits remain, the envelope
            // stays well-formed and LoadXml below accepts it.
            envSOAP = envSOAP.Replace("VATNUMBER", nip);
            try
            {
                soapEnvelopeXml.LoadXml(envSOAP);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(serviceUrl);
                req.Headers.Add("SOAPAction", action);
                req.ContentType = "text/xml;charset=\"utf-8\"";
                req.Accept = "text/xml";
                req.Method = "POST";
                // The 3 s timeout covers only synchronous calls. BeginGetResponse ignores it, so
                // WaitOne below waits at most as long and then aborts the request.
                req.Timeout = 3000;
                // delay is slept before the body is written and again before the reply is read, so
                // each retry in the caller waits longer: 10, then 50, then 100 ms per sleep.
                Thread.Sleep(delay);
                using (Stream stm = req.GetRequestStream()) //write down the request
                {
                    soapEnvelopeXml.Save(stm);
                }

                IAsyncResult asyncResult = req.BeginGetResponse(null, null);
                if (!asyncResult.AsyncWaitHandle.WaitOne(req.Timeout)) req.Abort();

                Thread.Sleep(delay);
                // After an abort, EndGetResponse throws. The catch below records the exception and
                // the result stays -2, which lets the caller retry.
                WebResponse rt = req.EndGetResponse(asyncResult);    //gets the response

                try
                {
                    string soapResult;
                    using (StreamReader rd = new StreamReader(rt.GetResponseStream()))
                    {
                        soapResult = rd.ReadToEnd();
                    }

                    // The service name must appear after the first character. A reply without it
                    // leaves wynik at -2 and wyj_dane empty.
                    if (soapResult.IndexOf("WeryfikacjaVAT") > 0)
                    {
                        string k = FunTes.XMLParametrOdczyt("Kod", soapResult);
                        wyj_dane = "<Kod>" + k + "</Kod>";
                        wyj_dane = wyj_dane + "<Opis>" + FunTes.XMLParametrOdczyt("Komunikat", soapResult) + "</Opis>";
                        // Kod values other than I, C, Z and N keep -2 but still leave their Kod
                        // and Opis in wyj_dane, so the caller retries.
                        if (k == "I") wynik = 2;  //"Neip";
                        if (k == "C") wynik = 1;  //"Tip";
                        if (k == "Z") wynik = 1;  //"Tip";
                        if (k == "N") wynik = 0;  //"Nip";
                    }
                }
                finally
                {
                    // Disposes the response even when reading it throws; the exception then
                    // reaches the outer catch.
                    rt?.Dispose();
                }
            }
            catch (Exception ex)
            {
                wyj_dane = "<Kod>X</Kod><Opis>" + ex.Message + "</Opis>";
            }
            return wynik;
        }
    

        /// <summary>
        /// Asks VIES whether kraj plus nip is an active VAT number and returns the &lt;valid&gt;
        /// flag. When the number is valid, wyj_dane gets Nazwa and address tags. Polish and Belgian
        /// addresses are split into postal code, town, street and numbers; others are passed as one
        /// Adres tag.
        /// </summary>
        public static bool NIP_IsValid_VIES(string kraj, string nip, out string wyj_dane)
        {
            bool validate = false;
            wyj_dane = "";
            // A prefix equal to kraj is cut off so the country is not sent twice. For example,
            // kraj "DE" with nip "DE123456789" sends countryCode DE and vatNumber 123456789.
            if (nip.IndexOf(kraj) == 0) nip = nip.Substring(2);
            string soap = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:urn=\"urn:ec.europa.eu:taxud:vies:services:checkVat:types\">\r\n" +
                          "    <soapenv:Header/>\r\n" +
                          "    <soapenv:Body>\r\n" +
                          "      <urn:checkVat>\r\n" +
                          "         <urn:countryCode>COUNTRY</urn:countryCode>\r\n" +
                          "         <urn:vatNumber>VATNUMBER</urn:vatNumber>\r\n" +
                          "      </urn:checkVat>\r\n" +
                          "    </soapenv:Body>\r\n" +
                          "    </soapenv:Envelope>";

            // This is plain text replacement with nothing escaped, so the values must not contain
            // XML markup characters.
            soap = soap.Replace("COUNTRY", kraj);
            soap = soap.Replace("VATNUMBER", nip);

            WebClient klient = new WebClientWithTimeout();
            klient.Encoding = Encoding.UTF8;
            string result = "";
            try
                {
                // These ServicePointManager settings are process-wide and stay in force for every
                // later request in the application.
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                result = klient.UploadString(AdresVIES + "/taxation_customs/vies/services/checkVatService", soap);
                validate = result.Contains("<valid>true</valid>");

                if (validate)
                {
                    result = System.Web.HttpUtility.HtmlDecode(result);
                    wyj_dane = "<Nazwa>" + FunTes.XMLParametrOdczyt("name", result) + "</Nazwa>";
                    string adres = FunTes.XMLParametrOdczyt("address", result);
                    if (kraj == "PL" | kraj == "BE")
                        {
                        // The first entry is treated as street and number, and the second as
                        // postal code and town.
                        string[] spl = adres.Split(new char[] { '\r', '\n' });

                        if (spl.Length > 1)
                        {
                            string kodmiast = spl[1];
                            // The postal code is the first six characters and the town is
                            // everything from the eighth, skipping the separator, so "00-950
                            // WARSZAWA" gives 00-950 and WARSZAWA. A second entry shorter than six
                            // characters makes Substring throw.
                            wyj_dane = wyj_dane + "<KodPocztowy>" + kodmiast.Substring(0,6)+ "</KodPocztowy>";
                            wyj_dane = wyj_dane + "<Miejscowosc>" + kodmiast.Substring(7) + "</Miejscowosc>";
                        }
                        string ulica = "", nrdomu = "";
                        if (spl.Length > 0)
                            {
                            string ad = spl[0];
                            wyj_dane = wyj_dane + "<Adres>" + ad + "</Adres>";
                            // The street ends one character before the first digit, which drops
                            // the space. In "UL. DLUGA 5/7" the first digit is at index 10, so
                            // Ulica is "UL. DLUGA". The tail "5/7" splits at the slash into NrDomu
                            // 5 and NrLokalu 7; without a slash the whole tail is NrDomu.
                            for (int i = 0; i < ad.Length; i++)
                                {
                                if (Char.IsDigit(ad,i))
                                    {
                                    ulica = ad.Substring(0,i-1);
                                    wyj_dane = wyj_dane + "<Ulica>" + ulica + "</Ulica>";
                                    nrdomu = ad.Substring(i);
                                    int j = nrdomu.IndexOf("/");
                                    if (j > 0)
                                        {
                                        wyj_dane = wyj_dane + "<NrDomu>" + nrdomu.Substring(0,j) + "</NrDomu>";
                                        wyj_dane = wyj_dane + "<NrLokalu>" + nrdomu.Substring(j+1) + "</NrLokalu>";
                                        }
                                    else
                                        {
                                        wyj_dane = wyj_dane + "<NrDomu>" + nrdomu + "</NrDomu>";
                                        }
                                    break;
                                }
                                }
                            // A street line with no digit leaves nrdomu empty, so the whole line
                            // is used as Ulica.
                            if (nrdomu == "") wyj_dane = wyj_dane + "<Ulica>" + ad + "</Ulica>";
                        }
                    }
                    else
                    {
                        wyj_dane += "<Adres>" + adres + "</Adres>";
                    }
                }
            }
            catch
            {
                // Any exception, in the call or in the address parsing, only beeps. validate keeps
                // the value it had, so a valid number with an unparsable address still returns
                // true with partial wyj_dane.
                SystemSounds.Beep.Play();
            }
            return validate;
        }

        /// <summary>
        /// Fetches the bank accounts the white list gives for a NIP on today's date and returns
        /// them as strings. On failure, or when no list is found, the array is empty. Messages go
        /// to opis_blad only when komunikaty is true.
        /// </summary>
        public static string[] BL_NumeryRachunkow(string par_nip, bool komunikaty, out string opis_blad)
        {
            opis_blad = "";
            string[] wynik = new string[0];
            string url = AdresWL + "/api/search/nip/@NIP?date=@DATA";
            par_nip = par_nip.Replace("-","");
            par_nip = par_nip.Replace(" ", "");
            url = url.Replace("@NIP", par_nip);
            // The query needs a date; today's local date is sent as yyyy-MM-dd.
            url = url.Replace("@DATA", DateTime.Now.Date.ToString("yyyy-MM-dd"));

            string czyt = "";
            using (WebClient klient = new WebClientWithTimeout())
            {
                try
                {
                    klient.Encoding = Encoding.UTF8;
                    // The JSON is not parsed. The code finds "accountNumbers", then the first "["
                    // after it and the first "]" after that, and splits the text between them on
                    // commas.
                    czyt = klient.DownloadString(url);             //Pobieranie danych z listy BL
                    if (czyt.Length > 0)
                    {
                        int i = czyt.IndexOf("accountNumbers");
                        if (i > 0)
                        {
                            czyt = czyt.Substring(i + 1);
                            i = czyt.IndexOf("[");
                            if (i > 0)
                            {
                                czyt = czyt.Substring(i + 1);
                                i = czyt.IndexOf("]");
                                if (i > 0)
                                {
                                    // Using i - 1 also drops the quote before "]". Example: after
                                    // "[" the text "111","222"] has "]" at index 11, so the first
                                    // 10 characters are kept; removing quotes and backslashes and
                                    // splitting gives 111 and 222. An empty array "[]" puts "]" at
                                    // index 0, which fails the test above and leaves the result
                                    // empty.
                                    czyt = czyt.Substring(0, i - 1);
                                    czyt = czyt.Replace("\"", "");
                                    czyt = czyt.Replace("\\", "");
                                    wynik = czyt.Split(new Char[] { ',' });
                                    if (komunikaty) if (wynik.Length == 0) opis_blad = "Brak rachunków na białej liście";
                                }
                            }
                        }
                    }
                }
                catch (Exception f)
                {
                    if (komunikaty)
                    {
                        // A message containing 429 after its first character is taken to mean the
                        // daily limit is used up. The NIP is then copied to the clipboard and the
                        // limit text returned. Clipboard.SetText needs an STA thread, so this path
                        // works only on a thread such as the UI thread.
                        if (f.Message.IndexOf("429") > 0)
                        {
                            opis_blad = "Wykorzystany został limit 10 zapytań dziennie o numery rachunków bankowych kontrahentów.";
                            Clipboard.SetText(par_nip);
                            return wynik;
                        }
                        opis_blad = f.Message;
                    }
                }
            }
            return wynik;
        }

        /// <summary>
        /// Asks the white list whether the account is assigned to the NIP on today's date. Returns
        /// true when the request succeeds, with dane set to TAK if the reply contains TAK after its
        /// first character and NIE otherwise. On failure it returns false with the exception
        /// message in dane.
        /// </summary>
        public static bool BL_SprawdzRachunek(string par_nip, string par_rachunek,out string dane)
        {
            dane = "";
            string zap = AdresWL + "/api/check/nip/@NIP/bank-account/@RACHUNEK?date=@DATA";
            par_nip = par_nip.Replace("-", "");
            par_nip = par_nip.Replace(" ", "");
            // Spaces, dashes, dots and slashes are stripped, so the account goes into the path as
            // bare digits.
            par_rachunek = par_rachunek.Replace(" ", "");
            par_rachunek = par_rachunek.Replace("-", "");
            par_rachunek = par_rachunek.Replace(".", "");
            par_rachunek = par_rachunek.Replace("/", "");
            zap = zap.Replace("@NIP", par_nip);
            zap = zap.Replace("@RACHUNEK", par_rachunek);
            zap = zap.Replace("@DATA", DateTime.Now.Date.ToString("yyyy-MM-dd"));
            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (WebClient klient = new WebClientWithTimeout())
                {
                    klient.Encoding = Encoding.UTF8;
                    dane = klient.DownloadString(zap);
                    if (dane.IndexOf("TAK") > 0) dane = "TAK"; else dane = "NIE";
                    return true;
                }
            }
            catch (Exception e)
            {
                dane =  e.Message;
            }
            return false;
          }

        /// <summary>
        /// Checks one or more NIPs in a single white-list search. For each input NIP, in the same
        /// order, it returns the JSON fragment for that subject, or an empty string if the subject
        /// is not in the reply. klucz gets the reply's requestId. On failure, lista_wynik holds the
        /// exception message and the URL, and the result is false.
        /// </summary>
        public static bool BL_WalidujKontrahentow(List<string> lista_nip, out List<string> lista_wynik, out string klucz)
        {
            bool wynik = true;
            klucz = "";
            lista_wynik = new List<string>();

            string par_nipy = "";

            for (int i=0; i < lista_nip.Count; i++)
            {
                string snip = lista_nip[i];
                // Commas are removed from each NIP as well, because the joined string is later
                // split on commas and each piece must line up with lista_nip by index.
                snip = snip.Replace(" ", "").Replace("-", "").Replace(",", "");
                par_nipy = par_nipy + snip + ",";
            }
            if (par_nipy.Length > 0) par_nipy = par_nipy.Substring(0, par_nipy.Length - 1);

            string zap = AdresWL + "/api/search/nip/@NIP?date=@DATA";
            // One NIP uses the singular search path and several use the plural one, so the NIPs
            // 111 and 222 go out as nips/111,222. An empty list puts an empty NIP into the
            // singular path.
            if (par_nipy.Contains(",") ) zap = AdresWL + "/api/search/nips/@NIP?date=@DATA";
            zap = zap.Replace("@NIP", par_nipy);
            zap = zap.Replace("@DATA", DateTime.Now.Date.ToString("yyyy-MM-dd"));

            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (WebClient klient = new WebClientWithTimeout())
                {
                    klient.Encoding = Encoding.UTF8;
                    string czyt = klient.DownloadString(zap);
                    // An empty reply still returns true, with lista_wynik empty rather than
                    // holding one entry per NIP.
                    if (czyt.Length > 0)
                    {
                        // The fragments are looked up with the cleaned NIPs, as sent in the URL.
                        for (int i=0; i < lista_nip.Count; i++) lista_wynik.Add(BL_JsonKontrahent(par_nipy.Split(',')[i],czyt));
                        klucz = FunJson.OdczytParametr("requestId", czyt);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                lista_wynik.Add(e.Message);
                lista_wynik.Add(zap+" ");
                wynik = false;
            }
            return wynik;
        }

        /// <summary>
        /// Follows the same flow as BL_WalidujKontrahentow but searches by account numbers. Each
        /// result is still looked up by NIP, so lista_nip[i] must be the NIP paired with
        /// lista_rachunki[i], and lista_nip must be at least as long. A shorter lista_nip throws
        /// inside the try, which returns false with the message.
        /// </summary>
        public static bool BL_WalidujRachunki(List<string> lista_rachunki,List<string> lista_nip, out List<string> lista_wynik, out string klucz)
        {
            bool wynik = true;
            klucz = "";
            lista_wynik = new List<string>();

            string par_rachunki = "";

            for (int i = 0; i < lista_rachunki.Count; i++)
            {
                string snip = lista_rachunki[i];
                snip = snip.Replace(" ", "").Replace("-", "").Replace(",", "");
                par_rachunki = par_rachunki + snip + ",";
            }
            if (par_rachunki.Length > 0) par_rachunki = par_rachunki.Substring(0, par_rachunki.Length - 1);

            string zap = AdresWL + "/api/search/bank-account/@RACHUNEK?date=@DATA";
            if (par_rachunki.Contains(",")) zap = AdresWL + "/api/search/bank-accounts/@RACHUNEK?date=@DATA";
            zap = zap.Replace("@RACHUNEK", par_rachunki);
            zap = zap.Replace("@DATA", DateTime.Now.Date.ToString("yyyy-MM-dd"));

            try
            {
                ServicePointManager.Expect100Continue = true;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (WebClient klient = new WebClientWithTimeout())
                {
                    klient.Encoding = Encoding.UTF8;
                    string czyt = klient.DownloadString(zap);
                    if (czyt.Length > 0)
                    {
                        // Each fragment is found by its paired NIP with spaces and dashes removed;
                        // the same NIP given twice yields the same fragment twice.
                        for (int i = 0; i < lista_rachunki.Count; i++) lista_wynik.Add(BL_JsonKontrahent(lista_nip[i].Replace(" ", "").Replace("-", ""), czyt));
                        klucz = FunJson.OdczytParametr("requestId", czyt);
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                lista_wynik.Add(e.Message);
                lista_wynik.Add(zap + " ");
                wynik = false;
            }
            return wynik;
        }

        /// <summary>
        /// Cuts one subject object out of the reply text. It finds "nip":"&lt;par_nip&gt;", walks
        /// back to the nearest {"name": before it, then forward to the start of the next subject.
        /// The +1 keeps the closing brace. Example: in [{"name":"A","nip":"111"},{"name":"B"... the
        /// NIP 111 yields {"name":"A","nip":"111"}. Returns an empty string when the NIP is absent
        /// or sits at position 0.
        /// </summary>
        public static string BL_JsonKontrahent(string par_nip, string par_json)
        {
            string wynik = "";

            int pocz = par_json.IndexOf("\"nip\":\"" + par_nip + "\"");
            if (pocz > 0)
            {
                int jsnpocz = par_json.LastIndexOf("{\"name\":", pocz);
                int jsnkon = par_json.IndexOf("},{\"name\":", jsnpocz);
                // The last subject has no following one, so the end of the array, or failing that
                // the end of the enclosing object, is used instead.
                if (jsnkon < 0) 
                {
                    jsnkon = par_json.IndexOf("}],", jsnpocz);
                    if (jsnkon < 0) jsnkon = par_json.IndexOf("}}", jsnpocz);
                }
                if (jsnpocz > 0 & jsnkon > 0 & jsnkon > jsnpocz) wynik = par_json.Substring(jsnpocz, jsnkon - jsnpocz + 1);
            }
            return wynik;
        }

        /// <summary>
        /// Checks an account number by the mod-97 rule and returns true when the remainder is 1.
        /// nr_rachunku is cleaned in place (trimmed, with spaces and dashes removed) whatever the
        /// outcome. Only 26 or 28 characters are accepted. When the number is valid and formatowac
        /// is set, it is regrouped with spaces.
        /// </summary>
        public static bool IBAN_IsValid(ref string nr_rachunku,bool formatowac)
        {
            bool wynik = false;

            nr_rachunku = nr_rachunku.Trim().Replace(" ", "").Replace("-", "");

            if (nr_rachunku.Length == 26 || nr_rachunku.Length == 28)
            {
                string ci = nr_rachunku;
                if (ci.Length == 26)
                {
                    // A 26-character number gets PL in front of its check digits, then the country
                    // and check digits move to the end: "12" plus 24 digits becomes the 24 digits
                    // plus "PL12". A 28-character IBAN moves its first four characters to the end
                    // in the same way.
                    ci = (ci + "PL" + ci.Substring(0, 2)).Remove(0, 2);
                }
                else
                {
                    ci = (ci + ci.Substring(0, 4)).Remove(0, 4);
                }
                // Every letter is turned into two digits (A=10 ... Z=35), upper or lower case, so
                // this test works for the IBANs of any country.
                ci = Regex.Replace(ci.ToUpperInvariant(), "[A-Z]", m => (m.Value[0] - 'A' + 10).ToString());
                // The numeric string is too long for any integer type, so the remainder is taken
                // piece by piece. Each six-digit chunk gets the previous remainder in front, which
                // keeps every value within Int32. Example: 123456 % 97 = 72, so the next chunk is
                // read as 72 followed by its six digits. A remainder of 0 is left out, since a
                // leading zero adds nothing.
                string c1 = ci.Substring(0, 6);
                string c2 = ci.Substring(6, 6);
                string c3 = ci.Substring(12, 6);
                string c4 = ci.Substring(18, 6);
                string c5 = ci.Substring(24);
                int modulo = Convert.ToInt32(c1) % 97;
                c2 = (modulo > 0 ? modulo.ToString() : "") + c2;
                modulo = Convert.ToInt32(c2) % 97;
                c3 = (modulo > 0 ? modulo.ToString() : "") + c3;
                modulo = Convert.ToInt32(c3) % 97;
                c4 = (modulo > 0 ? modulo.ToString() : "") + c4;
                modulo = Convert.ToInt32(c4) % 97;
                c5 = (modulo > 0 ? modulo.ToString() : "") + c5;
                // c5 holds what is left after 24 digits, plus the carried remainder, parsed as
                // Int64. A Polish number becomes 30 digits (PL turns into 2521), so c5 has six. A
                // result shorter than 24 digits, or one with characters other than letters and
                // digits, makes Substring or Convert throw, and the exception reaches the caller.
                wynik = (Convert.ToInt64(c5) % 97 == 1);
            }
            else return false;

            if (wynik & formatowac)
            {
                if (nr_rachunku.Length == 26)
                {
                    // Spaces are inserted from the highest index down, so each insert leaves the
                    // earlier positions unchanged. A 26-digit number becomes 2 digits followed by
                    // six groups of 4, and a 28-character IBAN becomes seven groups of 4.
                    nr_rachunku = nr_rachunku.Insert(22, " ").Insert(18, " ").Insert(14, " ").Insert(10, " ").Insert(6, " ").Insert(2, " ");
                }
                else
                {
                    nr_rachunku = nr_rachunku.Insert(24, " ").Insert(20, " ").Insert(16, " ").Insert(12, " ").Insert(8, " ").Insert(4, " ");
                }
            }

            return wynik;
        }
    }
}
