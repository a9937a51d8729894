#!/usr/bin/env python3
"""Stand-in for the program's update server, which can't be had here.

Serves version.ini and DREVO.exe from the folder given on the command line, on 127.0.0.1 only
(port 8080, or the second argument). The program keeps its own update address and reaches this
server through the http_proxy environment variable, so a request is answered by the file name
at the end of its path, whatever the host.

    python3 stubs/UpdateServer/update_server.py FOLDER [PORT]
"""
import http.server
import os
import sys

FILES = ("version.ini", "DREVO.exe")
folder = sys.argv[1]
port = int(sys.argv[2]) if len(sys.argv) > 2 else 8080


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        name = self.path.rstrip("/").rsplit("/", 1)[-1]
        path = os.path.join(folder, name)
        if name not in FILES or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
