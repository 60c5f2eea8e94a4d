using System;
using Alnenia;

namespace AlneniaPrzyklad
{
    /// <summary>
    /// Checks a NIP offline, then asks the MF VAT status and GUS BIR services about it. The first
    /// argument is the services' base address (e.g. the stand-in at http://127.0.0.1:8765); without
    /// it the real services are asked. The second argument is the NIP (default 1234563218).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                string adres = args[0].TrimEnd('/');
                FunNIP.AdresGUS = adres;
                FunNIP.AdresMF = adres;
                FunNIP.AdresVIES = adres;
                FunNIP.AdresWL = adres;
            }
            string nip = args.Length > 1 ? args[1] : "1234563218";
            string dane;

            Console.WriteLine("NIP " + nip);
            Console.WriteLine("NIP_IsValid_PL: " + FunNIP.NIP_IsValid_PL(nip));
            Console.WriteLine("NIP_IsValid_NUMBER_UE(PL): " + FunNIP.NIP_IsValid_NUMBER_UE("PL", nip));
            Console.WriteLine("NIP_IsValid_MF: " + FunNIP.NIP_IsValid_MF("PL", nip, out dane) + " " + dane);
            Console.WriteLine("NIP_IsValid_GUS: " + FunNIP.NIP_IsValid_GUS("PL", nip, out dane));
            Console.WriteLine(dane);
        }
    }
}
