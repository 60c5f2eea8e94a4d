namespace Alnenia
{
    class FunTes
    {
        /// <summary>
        /// Returns the text between the first exact &lt;tag&gt; and the &lt;/tag&gt; after it. The text
        /// need not be well-formed XML. An absent or self-closing tag gives "".
        /// </summary>
        public static string XMLParametrOdczyt(string tag, string text)
        {
            string wynik = "";
            int pocz = text.IndexOf("<" + tag + ">");
            if (pocz >= 0)
            {
                pocz = pocz + tag.Length + 2;
                int kon = text.IndexOf("</" + tag + ">", pocz);
                if (kon >= pocz) wynik = text.Substring(pocz, kon - pocz);
            }
            return wynik;
        }
    }
}
