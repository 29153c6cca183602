#!/usr/bin/env python3
"""Stand-in for SQL Server, for this project's tests and example only: not the real server.

Listens on 127.0.0.1 and speaks just enough TDS 7.4 for System.Data.SqlClient under Mono
(PRELOGIN without TLS, LOGIN7, RPC calls of stored procedures). It runs the SQL files named
on its command line on SQLite: CREATE TABLE and INSERT batches as they are, CREATE SCHEMA
skipped, and each CREATE PROCEDURE kept under its name, its body run with the RPC's
parameters bound by name.

    python3 stubs/sqlserver.py [--port 14333] [--db FILE] sql/ade2100.sql stubs/seed.sql
"""
import argparse
import re
import socketserver
import sqlite3
import struct
import threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
PROCEDURE = re.compile(r"CREATE\s+PROC(?:EDURE)?\s+(\S+)(.*?)\bAS\b(.*)", re.S | re.I)
procedures = {}
lock = threading.Lock()


def load(db, path):
    with open(path, encoding="utf-8") as f:
        for batch in re.split(r"^\s*GO\s*$", f.read(), flags=re.M | re.I):
            if re.match(r"\s*CREATE\s+SCHEMA\b", batch, re.I):
                continue
            match = PROCEDURE.match(batch.strip())
            if match:
                procedures[match.group(1).lower()] = match.group(3).strip()
            elif batch.strip():
                db.executescript(batch)


def us_varchar(text):
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


def b_varchar(text):
    return bytes([len(text)]) + text.encode("utf-16-le")


def token(kind, body):
    return bytes([kind]) + struct.pack("<H", len(body)) + body


def done(kind, status, rows=0):
    return bytes([kind]) + struct.pack("<HHQ", status, 0, rows)


def error(message):
    body = struct.pack("<iBB", 50000, 1, 16) + us_varchar(message) + b_varchar("sqlserver.py") + b_varchar("") + struct.pack("<i", 1)
    return token(0xAA, body) + done(0xFE, 0x02)


def prelogin():
    # VERSION, ENCRYPTION = 2 (not supported), INSTOPT, THREADID, MARS: 5 options of 5 bytes and 0xFF.
    options, data = b"", b""
    for number, value in enumerate([bytes([15, 0, 0, 0, 0, 0]), b"\x02", b"\x00", bytes(4), b"\x00"]):
        options += struct.pack(">BHH", number, 26 + len(data), len(value))
        data += value
    return options + b"\xff" + data


def login():
    envchange = token(0xE3, bytes([7, len(COLLATION)]) + COLLATION + b"\x00")
    loginack = token(0xAD, b"\x01" + bytes([0x74, 0, 0, 4]) + b_varchar("sqlserver.py") + bytes([15, 0, 0, 0]))
    return envchange + loginack + done(0xFD, 0)


def rpc(db, message):
    pos = struct.unpack_from("<I", message)[0]
    size = struct.unpack_from("<H", message, pos)[0]
    name = message[pos + 2:pos + 2 + 2 * size].decode("utf-16-le")
    pos += 2 + 2 * size + 2
    params = {}
    while pos < len(message):
        size = message[pos]
        key = message[pos + 1:pos + 1 + 2 * size].decode("utf-16-le").lstrip("@")
        pos += 1 + 2 * size + 1
        kind = message[pos]
        if kind == 0x26:
            size = message[pos + 2]
            params[key] = int.from_bytes(message[pos + 3:pos + 3 + size], "little", signed=size > 1) if size else None
            pos += 3 + size
        elif kind == 0xE7:
            maximum = struct.unpack_from("<H", message, pos + 1)[0]
            pos += 8
            if maximum == 0xFFFF:
                total = struct.unpack_from("<Q", message, pos)[0]
                pos, value = pos + 8, b""
                while True:
                    size = struct.unpack_from("<I", message, pos)[0]
                    value += message[pos + 4:pos + 4 + size]
                    pos += 4 + size
                    if size == 0:
                        break
                params[key] = None if total == 0xFFFFFFFFFFFFFFFF else value.decode("utf-16-le")
            else:
                size = struct.unpack_from("<H", message, pos)[0]
                params[key] = None if size == 0xFFFF else message[pos + 2:pos + 2 + size].decode("utf-16-le")
                pos += 2 if size == 0xFFFF else 2 + size
        else:
            return error("sqlserver.py: parameter type 0x%02X is not supported" % kind)
    body = procedures.get(name.lower())
    if body is None:
        return error("Could not find stored procedure '%s'." % name)
    try:
        with lock:
            cursor = db.execute(body, params)
            rows = cursor.fetchall()
    except sqlite3.Error as ex:
        return error(str(ex))
    reply, count = b"", cursor.rowcount
    if cursor.description:
        reply += b"\x81" + struct.pack("<H", len(cursor.description))
        for column in cursor.description:
            reply += struct.pack("<IHBH", 0, 1, 0xE7, 8000) + COLLATION + b_varchar(column[0])
        for row in rows:
            reply += b"\xd1"
            for value in row:
                data = b"" if value is None else str(value).encode("utf-16-le")
                reply += b"\xff\xff" if value is None else struct.pack("<H", len(data)) + data
        count = len(rows)
    return reply + done(0xFF, 0x11, max(count, 0)) + b"\x79" + struct.pack("<i", 0) + done(0xFE, 0)


class Handler(socketserver.BaseRequestHandler):
    def read(self, size):
        data = b""
        while len(data) < size:
            part = self.request.recv(size - len(data))
            if not part:
                raise EOFError
            data += part
        return data

    def handle(self):
        try:
            while True:
                message, status = b"", 0
                while not status & 0x01:
                    kind, status, length = struct.unpack(">BBH", self.read(8)[:4])
                    message += self.read(length - 8)
                if kind == 0x12:
                    reply = prelogin()
                elif kind == 0x10:
                    reply = login()
                elif kind == 0x03:
                    reply = rpc(self.server.db, message)
                else:
                    reply = error("sqlserver.py: packet type 0x%02X is not supported" % kind)
                self.request.sendall(struct.pack(">BBHHBB", 4, 1, len(reply) + 8, 0, 1, 0) + reply)
        except (EOFError, ConnectionError):
            pass


def main():
    parser = argparse.ArgumentParser(description="SQL Server stand-in on SQLite")
    parser.add_argument("--port", type=int, default=14333)
    parser.add_argument("--db", default=":memory:")
    parser.add_argument("sql", nargs="*")
    args = parser.parse_args()
    db = sqlite3.connect(args.db, isolation_level=None, check_same_thread=False)
    for path in args.sql:
        load(db, path)
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    server = socketserver.ThreadingTCPServer(("127.0.0.1", args.port), Handler)
    server.daemon_threads = True
    server.db = db
    print("listening on 127.0.0.1:%d" % args.port, flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
