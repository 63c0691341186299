#!/usr/bin/env python3
"""Stand-in scale. It answers the configured weigh command with a reading of the weight written in
WEIGHT_FILE (0 while there is none): a status character '0', the weight in 8 characters with two
decimals, then the end character.
  serial DEVICE: reads and writes DEVICE, one end of a socat pseudo-terminal pair; the reply ends
                 in the ETX given.
  tcp PORT:      listens on 127.0.0.1:PORT; a request and its reply end in 0x03.

usage: scale.py serial DEVICE|tcp PORT --command HEX --etx HEX --weight-file WEIGHT_FILE
"""
import argparse
import os
import socket
import threading

args = argparse.ArgumentParser()
args.add_argument("mode", choices=["serial", "tcp"])
args.add_argument("where")
args.add_argument("--command", required=True)
args.add_argument("--etx", default="0D")
args.add_argument("--weight-file", required=True)
args = args.parse_args()
command = bytes.fromhex(args.command)


def reading(end):
    try:
        weight = float(open(args.weight_file).read())
    except (OSError, ValueError):
        weight = 0.0
    return ("0%8.2f" % weight).encode() + end


def serial():
    device = os.open(args.where, os.O_RDWR | os.O_NOCTTY)
    received = b""
    while True:
        received += os.read(device, 64)
        if received.endswith(command):
            os.write(device, reading(bytes.fromhex(args.etx)))
            received = b""


def answer(connection):
    with connection:
        received = b""
        while True:
            data = connection.recv(64)
            if not data:
                return
            received += data
            while b"\x03" in received:
                request, received = received.split(b"\x03", 1)
                if request == command:
                    connection.sendall(reading(b"\x03"))


def tcp():
    server = socket.create_server(("127.0.0.1", int(args.where)))
    while True:
        connection, _ = server.accept()
        threading.Thread(target=answer, args=(connection,), daemon=True).start()


serial() if args.mode == "serial" else tcp()
