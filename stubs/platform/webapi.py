#!/usr/bin/env python3
"""Stand-in for the GALVENEX web API, which cannot be had here: the calls the station program makes
(sign-in, stations, printers, logout), under both URL forms it builds (/api/v1/... and the legacy
/api/...), answering in the shapes its callers parse. What it is sent is kept in memory: a station
saved or added through it is the one the next station look-up and sign-in return.

usage: webapi.py PORT [--user NAME:PASSWORD]... [--sso LOGIN:PASSWORD:NAME]...
"""
import argparse
import http.server
import json
import re
import threading
import uuid
from urllib.parse import parse_qs, unquote, urlparse

args = argparse.ArgumentParser()
args.add_argument("port", type=int)
args.add_argument("--user", action="append", default=[])
args.add_argument("--sso", action="append", default=[])
args = args.parse_args()

lock = threading.Lock()
users = {}      # name -> {"Password", "ClientId", "Id"}
for n, spec in enumerate(args.user, 1):
    name, password = spec.split(":", 1)
    users[name.lower()] = {"Name": name, "Password": password, "ClientId": str(uuid.uuid4()), "Id": n}
sso = {}        # directory login -> (password, platform user name)
for spec in args.sso:
    login, password, name = spec.rsplit(":", 2)
    sso[login.lower()] = (password, name)
stations = {}   # (client id, computer name) -> station
sessions = {}   # merchant id -> cookie
next_id = [1]


def results(*items, errors=None):
    errors = [{"SystemMessage": e, "UserMessage": e, "Origin": "Platform"} for e in (errors or [])]
    return {"IsSuccess": not errors, "Results": list(items), "Errors": errors, "Alerts": []}


def client_user(client_id):
    return next((u for u in users.values() if u["ClientId"] == client_id), None)


def save_station(vm, client_id=None):
    """Creates or updates the station of vm['Station'], keyed by the client and the computer."""
    client_id = client_id or vm.get("ClientId")
    if client_user(client_id) is None:
        return results(errors=["Unknown client"])
    sent = vm.get("Station") or {}
    key = (client_id, (sent.get("ComputerName") or "").upper())
    if not key[1]:
        return results(errors=["A station needs a computer name"])
    station = stations.get(key) or next((s for k, s in stations.items() if k[0] == client_id and s["Id"] == sent.get("Id")), None)
    if station is None:
        station = stations[key] = {"Id": next_id[0], "Printers": [], "Scale": None}
        next_id[0] += 1
    station.update(ComputerName=sent.get("ComputerName"), PlainText=sent.get("PlainText"))
    if not vm.get("UpdateStationOnly") and "Scale" in sent:
        station["Scale"] = sent["Scale"]
    return results(json.dumps(station))


def save_printer(vm):
    station = next((s for s in stations.values() if s["Id"] == vm.get("StationId")), None)
    printer = vm.get("Printer") or {}
    if station is None:
        return results(errors=["Unknown station"])
    others = [p for p in station["Printers"] if p["Id"] != printer.get("Id")]
    if printer.get("Service") not in (None, "*") and any(p.get("Service") == printer.get("Service") for p in others):
        return results(errors=["There is already a printer assigned to this carrier"])
    if not printer.get("Id"):
        printer["Id"] = next_id[0]
        next_id[0] += 1
    station["Printers"] = others + [printer]
    return results(json.dumps(printer))


def login_merchant(vm):
    user = users.get((vm.get("UserName") or "").lower())
    if user is None or (not vm.get("SSOAuthenticated") and user["Password"] != vm.get("Password")):
        return results(errors=["Invalid user name or password"])
    station = stations.get((user["ClientId"], (vm.get("StationName") or "").upper()))
    if station is None:
        return results(errors=["No station for " + str(vm.get("StationName"))])
    cookie = "GalveNexAuth=" + uuid.uuid4().hex
    sessions[user["Id"]] = cookie
    merchant = {"Id": user["Id"], "UserName": user["Name"], "StationName": station["PlainText"],
                "ChatUserName": ("%s_%s" % (user["Name"], station["ComputerName"])).lower(),
                "ChatPassword": user["ClientId"], "Station": station, "Station_Id": station["Id"],
                "ClientAPIKey": user["ClientId"]}
    return results(json.dumps(merchant), cookie)


def validate_user(name):
    user = users.get((name or "").lower())
    if user is None:
        return {"Errors": [{"SystemMessage": "Unknown user", "UserMessage": "Unknown user", "Origin": "Platform"}]}
    return {"Errors": [], "ClientId": user["ClientId"]}


def station_for(machine, client_id):
    if client_user(client_id) is None:
        return results(errors=["Unknown client"])
    station = stations.get((client_id, (machine or "").upper()))
    return results(json.dumps(station))


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def answer(self, status, body):
        data = (body if isinstance(body, str) else json.dumps(body)).encode()
        self.send_response(status)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def route(self, method):
        url = urlparse(self.path)
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode()
        match = re.match(r"^/api(?:/v1)?/(\w+)/(\w+)/?(.*)$", url.path)
        if not match:
            return self.answer(404, results(errors=["No such call " + url.path]))
        call = (method, match.group(1).lower(), match.group(2).lower())
        tail, query = match.group(3), {k: v[0] for k, v in parse_qs(url.query).items()}
        vm = json.loads(body) if body.strip() else {}
        with lock:
            if call == ("GET", "merchant", "validateuser"):
                return self.answer(200, validate_user(query.get("id") or unquote(tail)))
            if call == ("POST", "account", "merchantssologin"):
                password, name = sso.get((vm.get("UserName") or "").lower(), (None, None))
                if name is None or password != vm.get("Password"):
                    return self.answer(401, "The directory did not accept these credentials")
                return self.answer(200, name)
            if call == ("POST", "merchant", "loginmerchant"):
                return self.answer(200, login_merchant(vm))
            if call == ("GET", "station", "getstationnameformerchant"):
                return self.answer(200, station_for(query.get("id"), query.get("clientId")))
            if call == ("POST", "station", "getstationname"):
                return self.answer(200, station_for((vm.get("Station") or {}).get("ComputerName"), vm.get("ClientId")))
            if call == ("POST", "station", "addstationfrommerchant"):
                user = users.get(tail.lower())
                return self.answer(200, save_station(vm, user and user["ClientId"]) if user else results(errors=["Unknown user " + tail]))
            if call == ("POST", "station", "savestation"):
                return self.answer(200, save_station(vm))
            if call == ("POST", "station", "updatestationinfo"):
                return self.answer(200, save_station(dict(vm, UpdateStationOnly=True)))
            if call == ("POST", "printer", "saveprinter"):
                return self.answer(200, save_printer(vm))
            if call == ("DELETE", "merchant", "logoutmerchant"):
                merchant_id = int(query.get("id") or tail or 0)
                if sessions.pop(merchant_id, None) is None:
                    return self.answer(200, results(errors=["No session for merchant %d" % merchant_id]))
                return self.answer(200, results())
        self.answer(404, results(errors=["No such call %s %s" % (method, url.path)]))

    def do_GET(self):
        self.route("GET")

    def do_POST(self):
        self.route("POST")

    def do_DELETE(self):
        self.route("DELETE")


http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
