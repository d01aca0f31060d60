#!/usr/bin/env python3
# Part of the tunnel.dll stand-in: a peer of the lantavex service. Sends one message (its
# arguments: command, device config JSON, argument JSON) and prints the answer [code, result JSON].
#   python3 client.py [--port 15000] getTime '{"driver":"ZK2","ip":"127.0.0.1","porta":14370}'
import socket, struct, sys

args = sys.argv[1:]
port = 15000
if args[:1] == ["--port"]:
    port, args = int(args[1]), args[2:]
s = socket.create_connection(("127.0.0.1", port))
s.sendall(struct.pack("<I", len(args)) + b"".join(struct.pack("<I", len(a.encode())) + a.encode() for a in args))

def read(n):
    b = b""
    while len(b) < n:
        c = s.recv(n - len(b))
        if not c:
            sys.exit("conexao fechada")
        b += c
    return b

parts = [read(struct.unpack("<I", read(4))[0]).decode() for _ in range(struct.unpack("<I", read(4))[0])]
print("\n".join(parts))
