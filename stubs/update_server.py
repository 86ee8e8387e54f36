#!/usr/bin/env python3
"""Stand-in for the game's update and download server (not rebuilt here).

Serves one folder over HTTP on 127.0.0.1, whatever host the URL names: the launcher's requests
for update-server.example and downloads.example reach it through http_proxy, so the request line
holds the absolute URL. Answers GET and HEAD with Content-Length, and a Range request with 206.
An https request comes through https_proxy as CONNECT: the tunnel is answered with TLS under
update_server.pem (a self-signed certificate for those two hosts, which the client trusts through
SSL_CERT_FILE) and the requests inside it are served the same way.

    python3 stubs/update_server.py FOLDER [PORT]

PORT 0 or none takes a free port. The first line printed is the port.
"""
import os
import re
import ssl
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_CONNECT(self):
        self.send_response(200)
        self.end_headers()
        self.connection = self.server.tls.wrap_socket(self.connection, server_side=True)
        self.rfile = self.connection.makefile("rb")
        self.wfile = self.connection.makefile("wb")

    def do_HEAD(self):
        self.serve(False)

    def do_GET(self):
        self.serve(True)

    def serve(self, with_body):
        root = os.path.realpath(self.server.root)
        path = os.path.realpath(os.path.join(root, unquote(urlsplit(self.path).path).lstrip("/")))
        if not path.startswith(root + os.sep) or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        start, status = 0, 200
        m = re.match(r"bytes=(\d+)-", self.headers.get("Range", ""))
        if m:
            start = int(m.group(1))
            if start >= len(data):
                self.send_response(416)
                self.send_header("Content-Range", "bytes */%d" % len(data))
                self.send_header("Content-Length", "0")
                self.end_headers()
                return
            status = 206
        self.send_response(status)
        if status == 206:
            self.send_header("Content-Range", "bytes %d-%d/%d" % (start, len(data) - 1, len(data)))
        self.send_header("Accept-Ranges", "bytes")
        self.send_header("Content-Type", "application/octet-stream")
        self.send_header("Content-Length", str(len(data) - start))
        self.end_headers()
        if with_body:
            self.wfile.write(data[start:])

    def log_message(self, fmt, *args):
        sys.stderr.write("[update_server] %s %s\n" % (fmt % args, self.headers.get("Range", "")))


def main():
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 0), Handler)
    server.root = sys.argv[1]
    server.tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    server.tls.load_cert_chain(os.path.join(os.path.dirname(os.path.abspath(__file__)), "update_server.pem"))
    print(server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
