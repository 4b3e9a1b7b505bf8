#!/usr/bin/env python3
"""STAND-IN for the paid SMS gateway, for local runs and tests only: it sends nothing.

It takes the form posts that UtilityLib.SMS.SMSSend makes (mobile, message, entityId,
templateId) on 127.0.0.1 and appends each one as a JSON line to the file given as the second
argument, where a person (or a test) can read which text went to which mobile number.
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode()
        fields = {k: v[0] for k, v in parse_qs(body).items()}
        if not fields.get("mobile") or not fields.get("message"):
            self.send_response(400)
            self.end_headers()
            return
        with open(sys.argv[2], "a") as log:
            log.write(json.dumps({"mobile": fields["mobile"], "message": fields["message"]}) + "\n")
        self.send_response(200)
        self.end_headers()
        self.wfile.write(b"sent")


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
