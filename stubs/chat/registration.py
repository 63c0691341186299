#!/usr/bin/env python3
"""Stand-in for the chat server's user registration API (Openfire's REST users call), which cannot
be had here. It takes POST <user><username/><password/></user> and creates that user in the local
prosody; a user that exists already gets the error body holding UserAlreadyExistsException.

It answers over HTTPS with the chat server's certificate.

usage: registration.py PORT PROSODY_CONFIG DATA_PATH DOMAIN CERTIFICATE KEY
"""
import http.server
import os
import ssl
import subprocess
import sys
import xml.etree.ElementTree as ET

PORT, CONFIG, DATA, DOMAIN, CERTIFICATE, KEY = int(sys.argv[1]), *sys.argv[2:7]


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def answer(self, status, body=""):
        data = body.encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/xml")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if not self.headers.get("Authorization"):
            return self.answer(401, "<error><exception>UnauthorizedException</exception></error>")
        try:
            user = ET.fromstring(body)
            name, password = user.findtext("username"), user.findtext("password")
        except ET.ParseError:
            name = password = None
        if not name or not password:
            return self.answer(400, "<error><exception>IllegalArgumentException</exception></error>")
        account = os.path.join(DATA, DOMAIN.replace(".", "%2e"), "accounts", name.lower() + ".dat")
        if os.path.exists(account):
            return self.answer(409, "<error><exception>UserAlreadyExistsException</exception></error>")
        done = subprocess.run(["prosodyctl", "--config", CONFIG, "register", name, DOMAIN, password], capture_output=True, text=True, cwd=DATA)
        if done.returncode != 0:
            return self.answer(500, "<error><exception>%s</exception></error>" % (done.stderr or done.stdout).strip())
        self.answer(201)


server = http.server.ThreadingHTTPServer(("127.0.0.1", PORT), Handler)
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.load_cert_chain(CERTIFICATE, KEY)
server.socket = tls.wrap_socket(server.socket, server_side=True)
server.serve_forever()
