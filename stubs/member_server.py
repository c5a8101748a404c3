# Stands in for the member cloud server (http://{MSW_IP}/Clients/...), which is not available here.
# Keeps the members by phone number with their points and balance in a JSON file and answers the
# three calls the program makes (GlovalFunction.AddServerConsum and MenberInfoS):
#   /Clients/GetUserInfo     hp=phone                                    -> "0" or "name|password|point|amount"
#   /Clients/UpdateUserInfo  data=name|phone|password|shopID|startPoints -> the member's server id (sid)
#   /Clients/AddConsum       data=shopID|phone|points|amount|newTotal|memo
#       -> "" when stored (newTotal becomes the points when points<>0, else the balance), else an error text
# Usage: python3 member_server.py [port (8090)] [data file (member_server.json next to this file)]
import json
import os
import sys
from decimal import Decimal, InvalidOperation
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8090
DATA = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), "member_server.json")


def load():
    if os.path.exists(DATA):
        with open(DATA, encoding="utf-8") as f:
            return json.load(f)
    return {"next_sid": 1, "members": {}, "consums": []}


def save(db):
    with open(DATA, "w", encoding="utf-8") as f:
        json.dump(db, f, ensure_ascii=False, indent=1)


def get_user_info(db, form):
    m = db["members"].get(form.get("hp", ""))
    if m is None:
        return "0"
    return "|".join([m["name"], m["password"], m["point"], m["amount"]])


def update_user_info(db, form):
    f = form.get("data", "").split("|")
    if len(f) != 5 or f[1].strip() == "":
        return "系统错误：会员资料不完整"
    name, phone, password, shop, point = f
    try:
        point = str(Decimal(point))
    except InvalidOperation:
        return "系统错误：初始积分不正确"
    m = db["members"].get(phone)
    if m is None:
        m = {"sid": str(db["next_sid"]), "point": point, "amount": "0"}
        db["next_sid"] += 1
        db["members"][phone] = m
    m.update(name=name, password=password, shop=shop)
    save(db)
    return m["sid"]


def add_consum(db, form):
    f = form.get("data", "").split("|")
    if len(f) != 6:
        return "系统错误：数据格式不正确"
    shop, phone, points, amount, total, memo = f
    m = db["members"].get(phone)
    if m is None:
        return "系统错误：服务器上没有此会员（" + phone + "）"
    try:
        points, amount, total = Decimal(points), Decimal(amount), Decimal(total)
    except InvalidOperation:
        return "系统错误：数据格式不正确"
    if total < 0:
        return "系统错误：会员余额不足"
    if points != 0:
        m["point"] = str(total)
    else:
        m["amount"] = str(total)
    db["consums"].append({"shop": shop, "phone": phone, "points": str(points), "amount": str(amount), "total": str(total), "memo": memo})
    save(db)
    return ""


CALLS = {"/Clients/GetUserInfo": get_user_info, "/Clients/UpdateUserInfo": update_user_info, "/Clients/AddConsum": add_consum}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        call = CALLS.get(self.path)
        if call is None:
            self.send_error(404)
            return
        body = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        form = {k: v[0] for k, v in parse_qs(body, keep_blank_values=True).items()}
        reply = call(load(), form).encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(reply)))
        self.end_headers()
        self.wfile.write(reply)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
