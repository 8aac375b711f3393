#!/usr/bin/env python3
"""Stand-in for the cross-promo/config server (a game's server, not rebuilt).

Usage: promo_server.py PORT. Bound to 127.0.0.1; the game reaches it through a proxy setting,
so requests arrive with the full address. `..._call.php?game=N` answers the ###-separated line
kept for game N in promo_data.txt (field 0 is N); any other path serves the PNG of that name here.
"""
import http.server, os, sys, urllib.parse

HERE = os.path.dirname(os.path.abspath(__file__))


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        body = None
        if url.path.endswith('_call.php'):
            game = urllib.parse.parse_qs(url.query).get('game', [''])[0]
            with open(os.path.join(HERE, 'promo_data.txt')) as data:
                body = next((line.strip().encode() for line in data if line.split('###')[0] == game), None)
        else:
            picture = os.path.join(HERE, os.path.basename(url.path))
            if picture.endswith('.png') and os.path.isfile(picture):
                body = open(picture, 'rb').read()
        if body is None:
            self.send_error(404)
            return
        self.send_response(200)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


server = http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
print('promo server on port', server.server_address[1], flush=True)
server.serve_forever()
