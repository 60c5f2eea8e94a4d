/*
 * Uslugi is a class fixture: one local HTTP server process serves the whole class, with the four
 * FunNIP address fields pointed at it, and is killed on Dispose. The tests call FunNIP lookups
 * against it and check the returned tag fragments, status codes, account lists and JSON slices.
 * Checksum, EU number format, IBAN and FunJson tests work without the server. The last test uses a
 * listener that never answers to check that WebClientWithTimeout gives up with a timeout.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Alnenia;
using Xunit;

namespace DMSArchiw.Tests.Alnenia
{
    /// <summary>
    /// Starts the services' stand-in (stubs/uslugi/serwer.py) on a free port and points FunNIP at it.
    /// </summary>
    public sealed class Uslugi : IDisposable
    {
        /// <summary>
        /// The server process, owned by the fixture until Dispose.
        /// </summary>
        readonly Process serwer;

        public Uslugi()
        {
            DirectoryInfo kat = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(kat.FullName, "stubs/uslugi/serwer.py"))) kat = kat.Parent;
            // Binding port 0 lets the system pick a free port, and stopping the listener frees
            // that port for the server to bind.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            serwer = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(kat.FullName, "stubs/uslugi/serwer.py") + "\" " + port) { UseShellExecute = false });
            // Polls every 100 ms until a connection succeeds; after more than 100 failures, about
            // ten seconds, or once the process has exited, the SocketException is rethrown.
            for (int i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) { if (i > 100 || serwer.HasExited) throw; System.Threading.Thread.Sleep(100); }
            }
            // All four services share this one base address.
            FunNIP.AdresGUS = FunNIP.AdresMF = FunNIP.AdresVIES = FunNIP.AdresWL = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            // Kill only applies while the process is running; Dispose releases the handle either
            // way.
            if (!serwer.HasExited) serwer.Kill();
            serwer.Dispose();
        }
    }

    public class AlneniaFunTesty : IClassFixture<Uslugi>
    {
        /// <summary>
        /// Nip is the number the server knows, Nieznany one it has no data for, and Rach an account
        /// tied to Nip.
        /// </summary>
        const string Nip = "1234563218", Nieznany = "1111111111", Rach = "61109010140000071219812874";
        /// <summary>
        /// Subject A has a nested representative object before its closing brace, and B is the last
        /// element, so slicing has to stop at each subject's own brace.
        /// </summary>
        const string Json = "{\"result\":{\"subjects\":[{\"name\":\"A\",\"nip\":\"5260250274\",\"representatives\":[{\"firstName\":\"JAN\"}],\"accountNumbers\":[]}," +
                            "{\"name\":\"B\",\"nip\":\"1234563218\",\"representatives\":[],\"accountNumbers\":[\"1\"]}],\"requestId\":\"r2\"}}";

        [Fact]
        public void NumerUE_FormatKraju()
        {
            // Codes: 1 is valid, 0 means the country format matches but the number fails, and -1
            // means the prefix belongs to another country; spaces, dashes and the PL prefix are
            // accepted.
            Assert.Equal(1, FunNIP.NIP_IsValid_NUMBER_UE("PL", "PL 123-456-32-18"));
            Assert.Equal(0, FunNIP.NIP_IsValid_NUMBER_UE("PL", "1234563219"));
            Assert.Equal(1, FunNIP.NIP_IsValid_NUMBER_UE("AT", "ATU12345678"));
            Assert.Equal(-1, FunNIP.NIP_IsValid_NUMBER_UE("AT", "DE123456789"));
        }

        [Fact]
        public void NumerUE_NiemieckiNieDluzszyNiz9Cyfr()
        {
            Assert.Equal(1, FunNIP.NIP_IsValid_NUMBER_UE("DE", "DE123456789"));
            // Thirteen digits after DE give 0 rather than 1.
            Assert.Equal(0, FunNIP.NIP_IsValid_NUMBER_UE("DE", "DE1234567890123"));
        }

        [Fact]
        public void NipPL_SumaKontrolna()
        {
            Assert.True(FunNIP.NIP_IsValid_PL(Nip));
            // One changed digit, or one missing digit, is enough to fail.
            Assert.False(FunNIP.NIP_IsValid_PL("1234563219"));
            Assert.False(FunNIP.NIP_IsValid_PL("123456321"));
        }

        [Fact]
        public void GUS_DanePodmiotu()
        {
            // The number may carry the PL prefix.
            Assert.True(FunNIP.NIP_IsValid_GUS("PL", "PL" + Nip, out string d));
            Assert.StartsWith("<Nazwa>PRZYKŁADOWA SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ</Nazwa><KodPocztowy>00-001</KodPocztowy><Miejscowosc>Warszawa</Miejscowosc><Ulica>ul. Polna</Ulica><Regon>01234567800000</Regon><NIP>1234563218</NIP>", d);
            Assert.Contains("<NrDomu>12</NrDomu><NrLokalu>3</NrLokalu>", d);
        }

        [Fact]
        public void GUS_ZnacznikiEmailZamknieteTakSamo()
        {
            Assert.True(FunNIP.NIP_IsValid_GUS("PL", "5260250274", out string d));
            Assert.Contains("<Email>sekretariat@nowak.pl</Email><Email2>faktury@nowak.pl</Email2>", d);
            // Missing Email2 still comes back as an empty, closed tag.
            Assert.True(FunNIP.NIP_IsValid_GUS("PL", "7680002466", out d));
            Assert.Contains("<Regon>590096454</Regon>", d);
            Assert.Contains("<Email>jan@kowalski-remonty.pl</Email><Email2></Email2>", d);
        }

        [Fact]
        public void MF_StatusVat()
        {
            Assert.Equal(1, FunNIP.NIP_IsValid_MF("123-456-32-18"));
            // The country-less overload accepts a dashed number; this one returns the status as
            // Kod and Opis tags.
            Assert.Equal(1, FunNIP.NIP_IsValid_MF("PL", "5260250274", out string d));
            Assert.Equal("<Kod>Z</Kod><Opis>Podmiot o podanym identyfikatorze podatkowym NIP jest zarejestrowany jako podatnik VAT zwolniony</Opis>", d);
        }

        [Fact]
        public void VIES_NazwaIAdres()
        {
            Assert.True(FunNIP.NIP_IsValid_VIES("PL", "PL5260250274", out string d));
            Assert.Equal("<Nazwa>HURTOWNIA NOWAK SPÓŁKA AKCYJNA</Nazwa><KodPocztowy>30-002</KodPocztowy><Miejscowosc>KRAKÓW</Miejscowosc><Adres>UL. DŁUGA 7</Adres><Ulica>UL. DŁUGA</Ulica><NrDomu>7</NrDomu>", d);
            // A number GUS knows can still give false here.
            Assert.False(FunNIP.NIP_IsValid_VIES("PL", "7680002466", out d));
        }

        [Fact]
        public void VIES_NrDomuPrzedUkosnikiemINazwaZagranicznego()
        {
            Assert.True(FunNIP.NIP_IsValid_VIES("PL", Nip, out string d));
            // The house number and the flat number come back as separate tags.
            Assert.EndsWith("<Ulica>UL. POLNA</Ulica><NrDomu>12</NrDomu><NrLokalu>3</NrLokalu>", d);
            Assert.True(FunNIP.NIP_IsValid_VIES("DE", "DE123456789", out d));
            // A foreign subject yields only Nazwa and Adres, with the newline inside the address
            // kept.
            Assert.Equal("<Nazwa>MUSTER HANDEL GMBH</Nazwa><Adres>HAUPTSTR. 1\n10115 BERLIN</Adres>", d);
        }

        [Fact]
        public void BL_NumeryRachunkow_ZBialejListy()
        {
            // A dashed NIP is accepted, and blad is empty on success.
            Assert.Equal(new[] { Rach, "27114020040000300201355387" }, FunNIP.BL_NumeryRachunkow("123-456-32-18", true, out string blad));
            Assert.Equal("", blad);
        }

        [Fact]
        public void BL_SprawdzRachunek_TakNie()
        {
            // Spaces in the account are ignored; the call returns true for both accounts, and the
            // answer itself is in d as TAK or NIE.
            Assert.True(FunNIP.BL_SprawdzRachunek(Nip, "61 1090 1014 0000 0712 1981 2874", out string d));
            Assert.Equal("TAK", d);
            Assert.True(FunNIP.BL_SprawdzRachunek(Nip, "10105000997603123456789123", out d));
            Assert.Equal("NIE", d);
        }

        [Fact]
        public void BL_WalidujKontrahentow_FragmentNaNip()
        {
            // Returns one JSON slice per NIP, in input order; klucz has five hex digits, a dash
            // and eight hex digits.
            Assert.True(FunNIP.BL_WalidujKontrahentow(new List<string> { Nip, "7680002466" }, out List<string> w, out string klucz));
            Assert.StartsWith("{\"name\":\"PRZYKŁADOWA", w[0]);
            Assert.EndsWith("\"hasVirtualAccounts\":false}", w[0]);
            Assert.StartsWith("{\"name\":\"JAN KOWALSKI USŁUGI REMONTOWE\",\"nip\":\"7680002466\"", w[1]);
            Assert.Matches("^[0-9a-f]{5}-[0-9a-f]{8}$", klucz);
        }

        [Fact]
        public void BL_WalidujRachunki_FragmentNaRachunek()
        {
            // Accounts and NIPs are paired by position, giving one slice per account.
            Assert.True(FunNIP.BL_WalidujRachunki(new List<string> { Rach, "10105000997603123456789123" }, new List<string> { Nip, "5260250274" }, out List<string> w, out string klucz));
            Assert.Equal(2, w.Count);
            Assert.Contains(Rach, w[0]);
            Assert.Contains("\"accountNumbers\":[\"10105000997603123456789123\"]", w[1]);
            Assert.NotEqual("", klucz);
        }

        [Fact]
        public void BL_Waliduj_NipZKreskamiIspacjami()
        {
            // Dashes and spaces are stripped from the NIP before the lookup, in both methods.
            Assert.True(FunNIP.BL_WalidujKontrahentow(new List<string> { "123-456-32-18" }, out List<string> w, out _));
            Assert.Contains("\"nip\":\"1234563218\"", w[0]);
            Assert.True(FunNIP.BL_WalidujRachunki(new List<string> { Rach }, new List<string> { "123 456 32 18" }, out w, out _));
            Assert.Contains("\"nip\":\"1234563218\"", w[0]);
        }

        [Fact]
        public void BL_JsonKontrahent_WycinaPodmiot()
        {
            // The nested representative object does not end A's slice early, and an unknown NIP
            // gives "".
            Assert.Equal("{\"name\":\"A\",\"nip\":\"5260250274\",\"representatives\":[{\"firstName\":\"JAN\"}],\"accountNumbers\":[]}", FunNIP.BL_JsonKontrahent("5260250274", Json));
            Assert.Equal("", FunNIP.BL_JsonKontrahent(Nieznany, Json));
        }

        [Fact]
        public void BL_JsonKontrahent_OstatniPoPodmiocieZReprezentantami()
        {
            // B's slice stops at its own brace, before the array's closing bracket.
            Assert.Equal("{\"name\":\"B\",\"nip\":\"1234563218\",\"representatives\":[],\"accountNumbers\":[\"1\"]}", FunNIP.BL_JsonKontrahent(Nip, Json));
        }

        [Fact]
        public void IBAN_Mod97IFormat()
        {
            string r = "PL61 1090-1014 0000 0712 1981 2874";
            // Trace: with formatting on, the valid PL number comes back in groups of four, with
            // the dash turned into a space. The prefix-less number, its last digit changed, fails
            // and comes back as bare digits. A lower-case prefix is accepted, and the HU number
            // passes through unchanged.
            Assert.True(FunNIP.IBAN_IsValid(ref r, true));
            Assert.Equal("PL61 1090 1014 0000 0712 1981 2874", r);
            r = "61 1090 1014 0000 0712 1981 2875";
            Assert.False(FunNIP.IBAN_IsValid(ref r, true));
            Assert.Equal("61109010140000071219812875", r);
            r = "pl61109010140000071219812874";
            Assert.True(FunNIP.IBAN_IsValid(ref r, false));
            r = "HU42 1177 3016 1111 1018 0000 0000";
            Assert.True(FunNIP.IBAN_IsValid(ref r, true));
            Assert.Equal("HU42 1177 3016 1111 1018 0000 0000", r);
        }

        [Fact]
        public void FunJson_OdczytParametrow()
        {
            // Strings come back unquoted and numbers as text, while OdczytParametry keeps the
            // quotes of array items.
            Assert.Equal("r2", FunJson.OdczytParametr("requestId", Json));
            Assert.Equal("5", FunJson.OdczytParametr("id", "{\"id\":5,\"b\":true,\"c\":\"x\"}"));
            Assert.Equal("\"1\"", FunJson.OdczytParametry("accountNumbers", Json.Substring(Json.IndexOf("\"name\":\"B\""))));
        }

        [Fact]
        public void NieznanyLubBlednyNip_OdpowiedzBraku()
        {
            Assert.False(FunNIP.NIP_IsValid_GUS("PL", Nieznany, out string d));
            Assert.Equal("", d);
            Assert.Equal(0, FunNIP.NIP_IsValid_MF("PL", Nieznany, out d));
            Assert.StartsWith("<Kod>N</Kod>", d);
            // A failing number gives 2, unlike the 0 for the unknown but well-formed number above.
            Assert.Equal(2, FunNIP.NIP_IsValid_MF("1234563219"));
            Assert.False(FunNIP.NIP_IsValid_VIES("PL", Nieznany, out d));
            Assert.Equal("", d);
            Assert.Empty(FunNIP.BL_NumeryRachunkow(Nieznany, true, out d));
            Assert.Equal("", d);
            Assert.False(FunNIP.BL_SprawdzRachunek("1234563219", Rach, out d));
            // For a number that fails the checksum, the error text carries the server's 400
            // status.
            Assert.Contains("400", d);
            Assert.True(FunNIP.BL_WalidujKontrahentow(new List<string> { Nieznany }, out List<string> w, out _));
            // An unknown NIP still returns true, with one empty slice.
            Assert.Equal(new[] { "" }, w);
        }

        [Fact]
        public void WebClientWithTimeout_PrzerywaPo5s()
        {
            // The listener accepts connections but never replies, so the request can only end by
            // timing out; 4 to 20 seconds leaves room around the five-second limit.
            TcpListener cisza = new TcpListener(IPAddress.Loopback, 0);
            cisza.Start();
            try
            {
                Stopwatch s = Stopwatch.StartNew();
                WebException ex = Assert.Throws<WebException>(() => new WebClientWithTimeout().DownloadString("http://127.0.0.1:" + ((IPEndPoint)cisza.LocalEndpoint).Port + "/"));
                Assert.Equal(WebExceptionStatus.Timeout, ex.Status);
                Assert.InRange(s.Elapsed.TotalSeconds, 4, 20);
            }
            finally { cisza.Stop(); }
        }
    }
}
