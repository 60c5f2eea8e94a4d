// Stand-in for the outside licence server that confirms DMSArchiw licences and activation keys.
// It confirms nothing: every licence and every key is refused.
namespace DMSArchiw
{
    public static class SerwerLicencji
    {
        /// <summary>
        /// Asks the server to confirm the key; true and the licensed edition only for a
        /// confirmed licence. The stand-in always refuses.
        /// </summary>
        public static bool Potwierdz(string klucz, out string wersja, out string komunikat)
        {
            wersja = "";
            komunikat = "Serwer licencji nie potwierdził licencji.";
            return false;
        }
    }
}
