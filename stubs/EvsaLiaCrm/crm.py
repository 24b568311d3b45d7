# Stands in for the car-service CRM that CarFix.EvsaLia exchanges receptions and invoices with
# (the real server can't be had): its FTP site, served by Debian's python3-pyftpdlib, and its web
# service. The FTP site keeps each uploaded file in the data folder (reception/reception-insert/,
# factor/factor-insert/ and factor/factor-update/, where the invoices files always stand, and
# factor/factor-delete/); the invoice form logs in with its own account. The receptions of each upload of
# reception-insert.txt are taken into cart_service.json, each under its id (a new one, the highest
# plus one, when it has none). The web service answers .../NAME_json.php with DATA/NAME.json.
# Run: /usr/bin/python3 crm.py DATA HTTP_PORT FTP_PORT  (settings evsaLiaServer and evsaLiaFtp)
import json
import os
import sys
import threading
from http.server import BaseHTTPRequestHandler, HTTPServer
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer

data = sys.argv[1]
lock = threading.Lock()
upload = os.path.join(data, "reception", "reception-insert", "reception-insert.txt")
for folder in ("reception/reception-insert", "factor/factor-insert", "factor/factor-update", "factor/factor-delete"):
    os.makedirs(os.path.join(data, folder), exist_ok=True)
for kind in ("insert", "update"):  # the invoices are appended to them
    open(os.path.join(data, "factor", "factor-" + kind, "factor-" + kind + ".txt"), "a").close()


def load(path):
    if not os.path.exists(path):
        return []
    with open(path, encoding="utf-8-sig") as f:
        return json.load(f)


def carts():
    """The receptions kept so far, with those of the last upload taken in (each id once)."""
    with lock:
        kept = load(os.path.join(data, "cart_service.json"))
        if os.path.exists(upload):
            for item in load(upload):
                id = str(item.get("id") or "")
                item["id"] = int(id) if id.isdigit() and int(id) > 0 else max([c["id"] for c in kept] + [0]) + 1
                kept = [c for c in kept if c["id"] != item["id"]] + [item]
            with open(os.path.join(data, "cart_service.json"), "w", encoding="utf-8") as f:
                json.dump(kept, f, ensure_ascii=False)
            os.remove(upload)
        return kept


class Crm(BaseHTTPRequestHandler):
    def do_GET(self):
        name = os.path.basename(self.path.split("?")[0])
        if not name.endswith("_json.php"):
            return self.send_error(404)
        self.rfile.read(int(self.headers.get("Content-Length") or 0))
        items = carts() if name == "cart_service_json.php" else load(os.path.join(data, name[:-9] + ".json"))
        body = json.dumps(items, ensure_ascii=False).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_POST = do_GET


class Ftp(FTPHandler):
    def on_file_received(self, file):
        if os.path.abspath(file) == os.path.abspath(upload):
            carts()


authorizer = DummyAuthorizer()
authorizer.add_user("CRM_USER", "CRM_PASSWORD", data, perm="elradfmw")
authorizer.add_user("FTP_USER", "FTP_PASSWORD", data, perm="elradfmw")
Ftp.authorizer = authorizer
ftp = FTPServer(("127.0.0.1", int(sys.argv[3])), Ftp)
threading.Thread(target=ftp.serve_forever, daemon=True).start()
HTTPServer(("127.0.0.1", int(sys.argv[2])), Crm).serve_forever()
