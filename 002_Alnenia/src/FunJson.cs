using System;
using System.Windows.Forms;

namespace Alnenia
{
    public class FunJson
    {
        public static string OdczytParametr(string par_nazwa, string par_json)
        {
            string wynik = "";

            par_nazwa = "\"" + par_nazwa + "\":";
            int pozycja = par_json.IndexOf(par_nazwa);
            if (pozycja > 0)
            {
                // A quoted value ends at the first quote-comma after the key, then at a
                // quote-brace, then at any brace. For {"id":"5","n":"A"} and "id" the text cut out
                // is "5 with its opening quote. An unquoted value (number, true, false, null) ends
                // at the first comma or brace.
                int pozycja_kon = par_json.Substring(pozycja + par_nazwa.Length).StartsWith("\"")
                    ? par_json.IndexOf("\",", pozycja + par_nazwa.Length)
                    : par_json.IndexOfAny(new char[] { ',', '}' }, pozycja + par_nazwa.Length);
                if (pozycja_kon < 0)
                    pozycja_kon = par_json.IndexOf("\"}", pozycja + par_nazwa.Length);
                if (pozycja_kon < 0)
                    pozycja_kon = par_json.IndexOf("}", pozycja + par_nazwa.Length);

                if (pozycja_kon > 0)
                    wynik = par_json.Substring(pozycja + par_nazwa.Length, pozycja_kon - pozycja - par_nazwa.Length);
            }
            // Every quote is removed, including any inside the value, and an unmatched key gives
            // "".
            wynik = wynik.Replace("\"", "");

            return wynik;
        }

        public static string OdczytParametry(string par_nazwa, string par_json)
        {
            string wynik = "";

            par_nazwa = "\"" + par_nazwa + "\":[";
            int pozycja = par_json.IndexOf(par_nazwa);
            if (pozycja > 0)
            {
                // szukam konca tablicy
                int pozycja_kon = par_json.IndexOf("\"]", pozycja + par_nazwa.Length);
                if (pozycja_kon > 0)
                    wynik = par_json.Substring(pozycja + par_nazwa.Length, pozycja_kon - pozycja - par_nazwa.Length + 1);
            }

            return wynik;
        }

    }
}
