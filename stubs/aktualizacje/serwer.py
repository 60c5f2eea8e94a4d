# Stand-in for DMSArchiw's update server: serves the package description (aktualizacja.txt) and the package,
# a zip of the folder pakiet/ made when asked for. Usage: python3 stubs/aktualizacje/serwer.py PORT (127.0.0.1 only)
import http.server, io, os, sys, zipfile

TU = os.path.dirname(os.path.abspath(__file__))


class Obsluga(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        opis = open(os.path.join(TU, 'aktualizacja.txt'), 'rb').read()
        pakiet = opis.decode('utf-8').splitlines()[1].split('=', 1)[1]
        if self.path == '/aktualizacja.txt':
            tresc = opis
        elif self.path == '/' + pakiet:
            bufor = io.BytesIO()
            with zipfile.ZipFile(bufor, 'w') as zip:
                for nazwa in sorted(os.listdir(os.path.join(TU, 'pakiet'))):
                    zip.write(os.path.join(TU, 'pakiet', nazwa), nazwa)
            tresc = bufor.getvalue()
        else:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header('Content-Length', str(len(tresc)))
        self.end_headers()
        self.wfile.write(tresc)


http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Obsluga).serve_forever()
