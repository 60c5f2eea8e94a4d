# Stand-in for Alnenia's outside services: GUS BIR (REGON), MF VAT status (WeryfikacjaVAT), EU VIES, MF white list (WL API).
"""Answers the requests FunNIP sends (inventory/alnenia.md §3) from dane.json. WL errors keep the real
{"code","message"} shape; their codes are the stand-in's own.
Usage: python3 stubs/uslugi/serwer.py PORT   (listens on 127.0.0.1 only)"""
import json, os, re, sys, uuid, datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

FIRMY = json.load(open(os.path.join(os.path.dirname(os.path.abspath(__file__)), 'dane.json'), encoding='utf-8'))['firmy']
SESJE = set()
MF_KOMUNIKAT = {'C': 'Podmiot o podanym identyfikatorze podatkowym NIP jest zarejestrowany jako podatnik VAT czynny',
                'Z': 'Podmiot o podanym identyfikatorze podatkowym NIP jest zarejestrowany jako podatnik VAT zwolniony',
                'N': 'Podmiot o podanym identyfikatorze podatkowym NIP nie jest zarejestrowany jako podatnik VAT',
                'I': 'Błąd weryfikacji - nieprawidłowy identyfikator podatkowy NIP'}


def firma(pole, wartosc, kraj='PL'):
    return next((f for f in FIRMY if f.get('kraj') == kraj and f.get(pole) == wartosc), None)


def nip_poprawny(nip):
    if not re.fullmatch(r'\d{10}', nip):
        return False
    s = sum(w * int(c) for w, c in zip((6, 5, 7, 2, 3, 4, 5, 6, 7), nip)) % 11
    return s != 10 and s == int(nip[9])


def znacznik(tag, tresc):  # text of the first <tag> or <prefix:tag>, "" when absent
    m = re.search(r'<(?:\w+:)?%s>\s*([^<]*?)\s*</' % tag, tresc)
    return m.group(1) if m else ''


def xml(pola):  # empty values come self-closing, as BIR sends them
    return ''.join('<%s>%s</%s>' % (k, escape(v), k) if v else '<%s/>' % k for k, v in pola)


def gus(tresc, sid):
    akcja = znacznik('Action', tresc).rsplit('/', 1)[-1]
    if akcja == 'Zaloguj':
        sid = uuid.uuid4().hex[:20]
        SESJE.add(sid)
        return '<ZalogujResponse xmlns="http://CIS/BIR/PUBL/2014/07"><ZalogujResult>%s</ZalogujResult></ZalogujResponse>' % sid
    if akcja == 'Wyloguj':
        SESJE.discard(sid)
        return '<WylogujResponse xmlns="http://CIS/BIR/PUBL/2014/07"><WylogujResult>true</WylogujResult></WylogujResponse>'
    brak = '<root><dane><ErrorCode>4</ErrorCode><ErrorMessagePl>Nie znaleziono podmiotu dla podanych kryteriów wyszukiwania.</ErrorMessagePl></dane></root>'
    if akcja == 'DaneSzukaj':
        f = firma('nip', znacznik('Nip', tresc)) if sid in SESJE else None
        dane = brak if not f else '<root><dane>' + xml([
            ('Regon', f['regon']), ('Nip', f['nip']), ('Nazwa', f['nazwa']), ('Wojewodztwo', f['wojewodztwo']),
            ('Powiat', f['powiat']), ('Gmina', f['gmina']), ('Miejscowosc', f['miejscowosc']),
            ('KodPocztowy', f['kodPocztowy']), ('Ulica', f['ulica']), ('Typ', f['typ']),
            ('SilosID', '1' if f['typ'] == 'F' else '6')]) + '</dane></root>'
    elif akcja == 'DanePobierzPelnyRaport':
        f = firma('regon', znacznik('pRegon', tresc)) if sid in SESJE else None
        fiz = znacznik('pNazwaRaportu', tresc) == 'PublDaneRaportDzialalnoscFizycznejCeidg'
        if not f or fiz != (f['typ'] == 'F'):
            dane = brak
        else:
            p = 'fiz_' if fiz else 'praw_'
            dane = '<root><dane>' + xml([(p + k, v) for k, v in [
                ('regon9', f['regon']) if fiz else ('regon14', f['regon'] + '00000'), ('nip', f['nip']),
                ('nazwaSkrocona', f['nazwaSkrocona']), ('adSiedzNumerNieruchomosci', f['nrDomu']),
                ('adSiedzNumerLokalu', f['nrLokalu']), ('numerTelefonu', f['telefon']), ('numerFaksu', f['faks']),
                ('adresEmail', f['email']), ('adresEmail2', f['email2']), ('adresStronyinternetowej', f['www']),
                ('dataZaistnieniaZmiany', f['dataZmiany'])]]) + '</dane></root>'
    else:
        return None
    return '<%sResponse xmlns="http://CIS/BIR/PUBL/2014/07"><%sResult>%s</%sResult></%sResponse>' % (
        akcja, akcja, escape(dane), akcja, akcja)


def mf(tresc):
    nip = znacznik('NIP', tresc)
    kod = 'I' if not nip_poprawny(nip) else (firma('nip', nip) or {}).get('vat', 'N')
    return ('<soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body><WynikOperacji '
            'xmlns="http://www.mf.gov.pl/uslugiBiznesowe/uslugiDomenowe/AP/WeryfikacjaVAT/2018/03/01">'
            '<Kod>%s</Kod><Komunikat>%s</Komunikat></WynikOperacji></soap:Body></soap:Envelope>' % (kod, MF_KOMUNIKAT[kod]))


def vies(tresc):
    kraj, nr = znacznik('countryCode', tresc), re.sub(r'[^0-9A-Za-z]', '', znacznik('vatNumber', tresc))
    f = firma('nip', nr, kraj)
    if f and f['vies']:
        adres = f.get('adresVies') or '%s %s%s\n%s %s' % (f['ulica'], f['nrDomu'], '/' + f['nrLokalu'] if f['nrLokalu'] else '',
                                                          f['kodPocztowy'], f['miejscowosc'])
        wynik = '<valid>true</valid><name>%s</name><address>%s</address>' % (escape(f['nazwa']), escape(adres.upper()))
    else:
        wynik = '<valid>false</valid><name>---</name><address>---</address>'
    return ('<env:Envelope xmlns:env="http://schemas.xmlsoap.org/soap/envelope/"><env:Body><checkVatResponse '
            'xmlns="urn:ec.europa.eu:taxud:vies:services:checkVat:types"><countryCode>%s</countryCode><vatNumber>%s</vatNumber>'
            '<requestDate>%s+01:00</requestDate>%s</checkVatResponse></env:Body></env:Envelope>'
            % (escape(kraj), escape(nr), datetime.date.today().isoformat(), wynik))


def podmiot(f):
    return {'name': f['nazwa'], 'nip': f['nip'], 'statusVat': 'Zwolniony' if f['vat'] == 'Z' else 'Czynny',
            'regon': f['regon'], 'workingAddress': '%s %s, %s %s' % (f['ulica'].upper(), f['nrDomu'], f['kodPocztowy'], f['miejscowosc'].upper()),
            'representatives': [], 'authorizedClerks': [], 'partners': [],
            'accountNumbers': f['rachunki'], 'hasVirtualAccounts': False}


def wl(sciezka):
    cz = sciezka.split('?')[0].strip('/').split('/')
    nipy = cz[3].split(',') if len(cz) > 3 and cz[2] in ('nip', 'nips') else []
    if any(not nip_poprawny(n) for n in nipy) or (len(cz) == 6 and not nip_poprawny(cz[3])):
        return 400, {'code': 'WL-113', 'message': 'Nieprawidłowy NIP.'}
    wynik = {}
    if cz[:2] == ['api', 'check'] and len(cz) == 6 and cz[2] == 'nip' and cz[4] == 'bank-account':
        f = firma('nip', cz[3])
        wynik['accountAssigned'] = 'TAK' if f and cz[5] in f['rachunki'] else 'NIE'
    elif cz[:2] == ['api', 'search'] and len(cz) == 4 and cz[2] == 'nip':
        f = firma('nip', cz[3])
        wynik['subject'] = podmiot(f) if f else None
    elif cz[:2] == ['api', 'search'] and len(cz) == 4 and cz[2] in ('nips', 'bank-account', 'bank-accounts'):
        klucze = cz[3].split(',')
        pole = (lambda f: [f['nip']]) if cz[2] == 'nips' else (lambda f: f.get('rachunki', []))
        wynik['subjects'] = [podmiot(f) for k in klucze for f in FIRMY if f['kraj'] == 'PL' and k in pole(f)]
    else:
        return 404, {'code': 'WL-404', 'message': 'Nie znaleziono zasobu.'}
    wynik['requestDateTime'] = datetime.datetime.now().strftime('%d-%m-%Y %H:%M:%S')
    wynik['requestId'] = uuid.uuid4().hex[:5] + '-' + uuid.uuid4().hex[:8]
    return 200, {'result': wynik}


class Obsluga(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def odpowiedz(self, kod, tresc, typ):
        b = tresc.encode('utf-8')
        self.send_response(kod)
        self.send_header('Content-Type', typ)
        self.send_header('Content-Length', str(len(b)))
        self.end_headers()
        self.wfile.write(b)

    def do_POST(self):
        tresc = self.rfile.read(int(self.headers.get('Content-Length', 0))).decode('utf-8', 'replace')
        if self.path == '/wsBIR/UslugaBIRzewnPubl.svc':
            wynik = gus(tresc, self.headers.get('sid', ''))
            if wynik is not None:
                return self.odpowiedz(200, '<s:Envelope xmlns:s="http://www.w3.org/2003/05/soap-envelope"><s:Body>'
                                      + wynik + '</s:Body></s:Envelope>', 'application/soap+xml; charset=utf-8')
        elif self.path == '/' and 'WeryfikacjaVAT' in self.headers.get('SOAPAction', ''):
            return self.odpowiedz(200, mf(tresc), 'text/xml; charset=utf-8')
        elif self.path == '/taxation_customs/vies/services/checkVatService':
            return self.odpowiedz(200, vies(tresc), 'text/xml; charset=utf-8')
        self.odpowiedz(404, 'Nie ma takiej usługi', 'text/plain; charset=utf-8')

    def do_GET(self):
        kod, wynik = wl(self.path)
        self.odpowiedz(kod, json.dumps(wynik, ensure_ascii=False, separators=(',', ':')), 'application/json; charset=utf-8')

    def log_message(self, *a):
        pass


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Obsluga).serve_forever()
