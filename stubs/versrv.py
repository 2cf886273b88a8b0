# Stand-in for the vendor's version server (validate.vendor.example), which can't be had here.
# python3 stubs/versrv.py PORT VERSION: on 127.0.0.1:PORT answers GET /ver.asp with VERSION
# as plain text, 404 otherwise. Reached as a proxy (http_proxy), so the path is a whole URL.
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlsplit


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if urlsplit(self.path).path != '/ver.asp':
            return self.send_error(404)
        body = sys.argv[2].encode()
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain')
        self.end_headers()
        self.wfile.write(body)


HTTPServer(('127.0.0.1', int(sys.argv[1])), Handler).serve_forever()
