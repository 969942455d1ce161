#!/usr/bin/env python3
"""Stand-in for the user-centre web server that PrinoVio.APISdk calls (the app setting
HostDomainUrl). The real server can't be had; this one answers every path the library calls,
computing each reply from the request and the few users, OEM keys and announcements held below,
with its state (who is logged in, registered devices) in memory. It never grants a paid licence:
ProUser is always "0".

Usage: python3 ucenter_server.py PORT    (listens on 127.0.0.1)
"""
import datetime
import json
import random
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

# Enum_ExcuteCode's numbers
SUCCESS = 1
PARAMS_ERROR = 1001
NOT_FOUND_THIS_DATA = 4001

# name -> password, agent id, WeChat status and verify code, software id -> (expiry, series)
USERS = {
    'alice': {'password': 'secret1', 'agentid': 7, 'subscribe': 1, 'verifycode': '482913',
              'soft': {'3': ('2027-06-30 23:59:59', 'S1'), '5': ('2026-01-31 23:59:59', 'S2')}},
    'bob&co': {'password': 'p@ss word', 'agentid': 12, 'subscribe': 0, 'verifycode': '115577',
               'soft': {'3': ('2027-01-01 00:00:00', 'S1')}},
}
OEM_KEYS = {'OLD-OEM-1': 'NEW-OEM-1', 'OLD&OEM=2': 'NEW-OEM-2'}
# agent id 0: shown to every agent of that software
ANNOUNCES = [
    {'softid': 3, 'agentid': 0, 'Title': '维护通知', 'Content': '周六 02:00-04:00 停机维护'},
    {'softid': 3, 'agentid': 7, 'Title': 'Agent 7 offer', 'Content': 'Renew before June.'},
    {'softid': 5, 'agentid': 0, 'Title': 'v5 released', 'Content': 'See the changelog.'},
]

logged_in = set()  # (user name, software id)
devices = {}       # device code -> verify code
lock = threading.Lock()


def now():
    return datetime.datetime.now().strftime('%Y-%m-%d %H:%M:%S')


def int_or(value, default):
    try:
        return int(value)
    except ValueError:
        return default


def announce(p, host):
    softid, agentid = int_or(p('softid'), -1), int_or(p('agentid'), -1)
    items = [{'Title': a['Title'], 'Content': a['Content']} for a in ANNOUNCES
             if a['softid'] == softid and a['agentid'] in (0, agentid)]
    return {'ExcuteCode': SUCCESS, 'SaveTime': datetime.datetime.now().isoformat(timespec='seconds'),
            'AnnounceList': items}


def agent_id(p, host):
    user = USERS.get(p('username'))
    if user is None:
        return {'ExcuteCode': NOT_FOUND_THIS_DATA}
    return {'ExcuteCode': SUCCESS, 'AgentId': user['agentid'],
            'RegLink': 'http://%s/Register.aspx?agentid=%d' % (host, user['agentid'])}


def login_reply(name, softid):
    user = USERS[name]
    perm = {}
    if softid in user['soft']:
        expiry, series = user['soft'][softid]
        perm[softid] = {'ExpiryTime': expiry, 'ProUser': '0', 'SeriesInnerID': series,
                        'WhetherLogin': '1' if (name, softid) in logged_in else '0'}
    return {'ExcuteCode': SUCCESS, 'ServerTime': now(), 'SoftPerm': perm}


def checked_user(p):
    user = USERS.get(p('username'))
    return user is not None and user['password'] == p('password')


def update(p, host):
    if not checked_user(p):
        return {'ExcuteCode': NOT_FOUND_THIS_DATA}
    with lock:
        logged_in.add((p('username'), p('softid')))
        return login_reply(p('username'), p('softid'))


def check_login(p, host):
    if not checked_user(p):
        return {'ExcuteCode': NOT_FOUND_THIS_DATA}
    with lock:
        if p('pattern') == '2':
            logged_in.discard((p('username'), p('softid')))
        elif p('pattern') != '1':
            return {'ExcuteCode': PARAMS_ERROR}
        return login_reply(p('username'), p('softid'))


def user_weixin(p, host):
    user = USERS.get(p('username'))
    if user is None:
        return {'ExcuteCode': NOT_FOUND_THIS_DATA}
    return {'ExcuteCode': SUCCESS, 'SubScribeStatus': user['subscribe'], 'VeryfyCode': user['verifycode']}


def device_weixin(p, host):
    with lock:
        code = devices.setdefault(p('devicecode'), '%06d' % random.randint(0, 999999))
    return {'ExcuteCode': SUCCESS, 'SubScribeStatus': 0, 'VeryfyCode': code}


def new_oem(p, host):
    return {'ExcuteCode': SUCCESS, 'NewOem': OEM_KEYS.get(p('oldkey'), '')}


ROUTES = {
    '/CommonAPI/Announce.ashx': announce,
    '/UpdateSystem/getagentid.ashx': agent_id,
    '/update.ashx': update,
    '/CheckLogin.ashx': check_login,
    '/extends/GetUserWeiXinSubscribeStatus.ashx': user_weixin,
    '/extends/GetDeviceWeiXinSubscribeStatus.ashx': device_weixin,
    '/UpdateSystem/GetNewOemKey.ashx': new_oem,
}


class Handler(BaseHTTPRequestHandler):
    def handle_request(self, body):
        url = urlsplit(self.path)
        params = parse_qs(url.query)
        params.update(parse_qs(body))
        p = lambda name: params.get(name, [''])[0]
        if url.path == '/CommonAPI/Time.ashx':
            self.reply(now(), 'text/plain')
        elif url.path in ROUTES:
            self.reply(json.dumps(ROUTES[url.path](p, self.headers.get('Host', '')), ensure_ascii=False),
                       'application/json')
        else:
            self.send_error(404)

    def reply(self, text, content_type):
        data = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', content_type + '; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.handle_request('')

    def do_POST(self):
        length = int(self.headers.get('Content-Length') or 0)
        self.handle_request(self.rfile.read(length).decode('utf-8'))

    def log_message(self, fmt, *args):
        sys.stderr.write('%s %s\n' % (now(), fmt % args))


if __name__ == '__main__':
    server = ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    print('listening on 127.0.0.1:%s' % sys.argv[1], flush=True)
    server.serve_forever()
