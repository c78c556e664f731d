#!/usr/bin/env python3
"""Stand-in for the VPN service's HTTP API, for running and testing the client here.

Serves POST /api/auth/register, POST /api/auth/login and GET /api/nodes on 127.0.0.1 at the
port given as the first argument. Users and tokens are kept in memory; the nodes are read from
nodes.json beside this file. Every answer is the envelope {"code", "msg", "data"}, code 0 on
success.
"""
import json
import os
import secrets
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NODES_FILE = os.path.join(os.path.dirname(os.path.abspath(__file__)), "nodes.json")

users = {}   # username -> {"id", "username", "password", "referrer"}
tokens = {}  # token -> username
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, code, msg, data=None):
        body = json.dumps({"code": code, "msg": msg, "data": data}, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def signed_in(self, user):
        token = secrets.token_hex(16)
        tokens[token] = user["username"]
        return self.answer(200, 0, "ok", {"token": token, "user": {"id": user["id"], "username": user["username"]}})

    def do_POST(self):
        length = int(self.headers.get("Content-Length") or 0)
        try:
            body = json.loads(self.rfile.read(length) or b"{}")
        except ValueError:
            return self.answer(400, 400, "请求格式错误")
        username = str(body.get("username") or "")
        password = str(body.get("password") or "")
        with lock:
            if self.path == "/api/auth/register":
                if not username or not password:
                    return self.answer(400, 400, "用户名和密码不能为空")
                if username in users:
                    return self.answer(409, 409, "用户名已存在")
                users[username] = {"id": len(users) + 1, "username": username,
                                   "password": password, "referrer": body.get("referrer")}
                return self.signed_in(users[username])
            if self.path == "/api/auth/login":
                user = users.get(username)
                if user is None or user["password"] != password:
                    return self.answer(401, 401, "用户名或密码错误")
                return self.signed_in(user)
        self.answer(404, 404, "接口不存在")

    def do_GET(self):
        if self.path != "/api/nodes":
            return self.answer(404, 404, "接口不存在")
        auth = self.headers.get("Authorization") or ""
        with lock:
            known = auth.startswith("Bearer ") and auth[len("Bearer "):] in tokens
        if not known:
            return self.answer(401, 401, "请先登录")
        with open(NODES_FILE, encoding="utf-8") as f:
            nodes = json.load(f)
        self.answer(200, 0, "ok", {"nodes": nodes})


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
