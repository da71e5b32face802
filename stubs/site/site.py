#!/usr/bin/env python3
"""
Stand-in site: ONE local server standing in for every host the AliFaFa programs name -- the
marketplace (its sign-in, shop lists, back office, repost pages, search, product detail and image
hosts, domestic and international) and the maker's own hosts (plans, update package, notices and
the licence SOAP service) -- plus an SNTP answer on UDP.  The programs reach it through the
standard proxy setting, http_proxy=http://127.0.0.1:<port>: a proxied client sends
"GET http://host/path HTTP/1.1", so the host is taken from the request line (or the Host header)
and no host name in the programs changes.  Python 3 standard library only.

Start:  python3 stubs/site/site.py --port 8900 --data stubs/site/site.json [--package-dir install]
        [--package-version 9.9.9.9] [--sntp-port 8123]
State:  sellers, their products, notices and the package memo come from the data file (site.json);
        sessions, sign-in failures, reposts (with their time) and uploaded plans live while it runs.
        Every page is computed from that state.  Text is UTF-8 (what Encoding.GetEncoding(0) is
        under Mono) and every text answer says charset=utf-8.

Page formats (the marketplace's real markup is not known here; these are the plainest forms, and
where a first-commit parser exists the markup is the one it reads):
  sign-in   login.china.alibaba.com/member/signin.htm?loginId=NAME  GET: the form
              <form id="signin" method="post" action=...> inputs loginId, password (id and name alike),
              submit button id signinBtn
              [+ <img id="checkCodeImg" src=".../member/checkcode.gif?loginId=NAME"> and checkCode,
               asked after 3 failed sign-ins of that account]
            POST loginId, password[, checkCode] -> <div class="signin-result success">登录成功</div>
              and Set-Cookie: ali_session=TOKEN; Domain=.alibaba.com; Path=/
              or <div class="signin-result error">MESSAGE</div>
            /member/checkcode.gif?loginId=NAME: a GIF of a new 4-digit code for that account
  shop list NAME.cn.alibaba.com/offerlist-PAGE.html (ProductGetterLite)
              <div class="pager">共<em class="pages">P</em>页 <em class="total">N</em>件</div>
              <ul id="offer-list"><li class="offer"><a href="URL">TITLE</a><img src="IMG">
              <span class="price">PRICE</span><span class="alipay">Y|N</span></li>...</ul>
  back office china.alibaba.com/offer/manage.htm?beginPage=P&pageSize=S (ProductsManagerLite)
              <span class="page-count">共<em>P</em>页</span> <table id="offer-list">
              <tr class="offer"><td class="id">ID</td><td class="title">..</td><td class="price">..</td>
              <td class="class">..</td><td class="star">N</td><td class="expire">yyyy-MM-dd</td>
              <td class="reposted">last repost time or empty</td></tr>...</table>
              <div class="repost-count">今日已重发N条，每日上限C条</div>
            china.alibaba.com/offer/recommend_offers.htm (RecommendManagerLite)
              <ul id="recommend-list"><li data-id="ID">TITLE</li>...</ul>
  repost    china.alibaba.com/offer/manage.htm?...dealType=repost&singleOperOfferId=ID and
            china.alibaba.com/offer/deal_my_offer.htm?offerId=ID&type=repost... (RepostProcess.cs)
              <div class="wns_list_tab_note">MESSAGE</div>: 您选择的信息重发成功！ | 您今天累计已重发N条信息，
              已达到每日重发上限C条… | 该信息不存在或不是您发布的信息 | 您还没有登录…
  not signed in on the back office: the same note, 您还没有登录….
  detail    detail.china.alibaba.com/buyer/offerdetail/ID.html: ... 查看供应信息CLASS<a ...>订阅</a>
  search    search.china.alibaba.com/search/offer_search.htm?keywords=K[&beginPage=n]: products of
            all sellers whose title holds every word of K, the latest reposted first, then in data
            order; <div class="info"><a href="URL">TITLE</a> 发布者:<a href="http://NAME.cn.alibaba.com/">
            COMPANY</a></div>, pages linked as <a href="...">[n]</a> (RankingSearcher.cs)
  images    img.china.alibaba.com/img/ID.gif: a blank 50x50 GIF
  intl list NAME.en.alibaba.com/productlist-PAGE.html and sellofferlist-PAGE.html?perPageItem=N:
            "Page p of m" and <form name="form" method="post"> with per item
            <input type="checkbox" name="chkProductIds|chkSellOfferIds" value="ID"><a href="LINK">
            <img src="IMG" alt="TITLE"></a> (AliProductEnWebRequest.cs, AliProductEnSellingWebRequest.cs)
  intl back office sh.vip.alibaba.com (signed-in session, same cookie):
            /product/scrm_manage_products_approved.htm (page=P): <div id="productsList"> 审核已通过 (N),
              rows <tr><td><input type="checkbox" ..></td><td><a href=".../product/product_detail.htm?id=ID">
              <img src="IMG"></a></td><td><a ...>TITLE</a></td></tr>, next page as gotoPage(P+1)
            /product/selloffer/scrm/view_offer_list.htm (page=P): the same in <div id="offerList">,
              rows end with <a href="javascript:repostOffer(ID)">; a POST with event_submit_do_repost
              and id=ID reposts first and puts <div class="board successB|errora">MESSAGE</div> on top
            /product/edit_product.htm?id=ID: <form> with <input id="productId" value="ID"> and
              <a id="submitFormBtnA">; its POST (productId) resubmits the product:
              <div class="board successA|errora">MESSAGE</div>
  A repost (domestic offer, international product or selling offer) by a signed-in seller of its own
  item is recorded with its time; the seller's reposts of the day are capped by its "repostCap".
Maker's hosts:
  www.plans-host.example/AliFaFa/UserPlans/NAME.rar  GET: the last upload for NAME, else a zip
            holding Plan.tpn built from the seller's "plans" in the data file, else 404.
            PUT or POST (raw body or multipart/form-data) stores an upload: a zip holding Plan.tpn.
  updates.example/AliFaFa/Package/AliFaFaVerInfo.xml
            <AliFaFaInfo><Version>V</Version><Memo>..</Memo><FileName>AliFaFa_V.zip</FileName></AliFaFaInfo>
            and /AliFaFa/Package/AliFaFa_V.zip: the --package-dir folder zipped under an AliFaFa/ root;
            V is --package-version or the ProductVersion of AliFaFa.exe in that folder.
  updates.example/AliFaFa/Notice/Notices.xml  the notice list:
            <Notices><Notice><Title>..</Title><DateTime>yyyy-MM-dd HH:mm</DateTime><Color>Red</Color>
            <Top>true|false</Top><FileID>ID.rtf</FileID></Notice>...</Notices>
            and /AliFaFa/Notice/ID.rtf: the notice's body as RTF.
  ws.productdeploy.example/mytProductDeploy.asmx  SOAP 1.1, namespace http://service.example/:
            Login always answers an empty LoginResult (the licence is always refused); other
            methods get a SOAP fault.
  SNTP on UDP 127.0.0.1:--sntp-port: a server answer (mode 4, stratum 2) with the local clock.
"""
import argparse
import email
import email.policy
import html
import io
import json
import os
import random
import re
import secrets
import socket
import struct
import sys
import threading
import time
import zipfile
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlsplit

LOCK = threading.Lock()
DATA = {}
ARGS = None
SESSIONS = {}      # token -> seller name
FAILURES = {}      # account -> failed sign-ins in a row
CODES = {}         # account -> check code last shown
REPOSTS = []       # (seller, kind, id, datetime)
LAST_REPOST = {}   # (kind, id) -> datetime
PLANS = {}         # name -> uploaded zip bytes
PACKAGE = {}       # cached version / file name / zip bytes

# ---------------------------------------------------------------- data helpers


def sellers():
    return DATA['sellers']


def seller(name):
    for s in sellers():
        if s['name'].lower() == (name or '').lower():
            return s
    return None


def page_size(q, key='pageSize'):
    try:
        return max(1, int(q.get(key) or DATA['pageSize']))
    except ValueError:
        return DATA['pageSize']


def paged(items, page, size):
    pages = max(1, (len(items) + size - 1) // size)
    return items[(page - 1) * size: page * size], pages


def detail_url(pid):
    return 'http://detail.china.alibaba.com/buyer/offerdetail/%s.html' % pid


def img_url(pid):
    return 'http://img.china.alibaba.com/img/%s.gif' % pid


def slug(title):
    return re.sub(r'[^A-Za-z0-9]+', '_', title).strip('_')


def esc(s):
    return html.escape(str(s), quote=True)


def page(title, body):
    return ('<html><head><meta http-equiv="Content-Type" content="text/html; charset=utf-8">'
            '<title>%s</title></head><body>\n%s\n</body></html>' % (esc(title), body))

# ---------------------------------------------------------------- reposts


def repost(name, kind, pid):
    """Records a repost of the seller's own item; returns (ok, message) in the domestic wording."""
    s = seller(name)
    items = {'cn': 'products', 'en': 'enProducts', 'selling': 'sellOffers'}[kind]
    if s is None or not any(str(p['id']) == str(pid) for p in s.get(items, [])):
        return False, '该信息不存在或不是您发布的信息'
    now = datetime.now()
    with LOCK:
        done = sum(1 for r in REPOSTS if r[0] == s['name'] and r[3].date() == now.date())
        cap = s.get('repostCap', DATA.get('repostCap', 50))
        if done >= cap:
            return False, '您今天累计已重发%d条信息，已达到每日重发上限%d条，请明天再重发' % (done, cap)
        REPOSTS.append((s['name'], kind, str(pid), now))
        LAST_REPOST[(kind, str(pid))] = now
    return True, '您选择的信息重发成功！'


def today_count(name):
    with LOCK:
        return sum(1 for r in REPOSTS if r[0] == name and r[3].date() == datetime.now().date())

# ---------------------------------------------------------------- images

DIGITS = ['111101101101111', '010110010010111', '111001111100111', '111001111001111',
          '101101111001001', '111100111001111', '111100111101111', '111001001001001',
          '111101111101111', '111101111001111']


def gif(w, h, px=None):
    """A GIF with a black/white palette; LZW kept at 8-bit codes by a clear code every 100 pixels."""
    px = px or bytes(w * h)
    data = bytearray()
    for i in range(0, len(px), 100):
        data.append(128)
        data += px[i:i + 100]
    data.append(129)
    blocks = b''.join(bytes([len(data[i:i + 255])]) + bytes(data[i:i + 255]) for i in range(0, len(data), 255))
    palette = b'\xff\xff\xff\x00\x00\x00' + bytes(3 * 126)
    return (b'GIF89a' + struct.pack('<HHBBB', w, h, 0xF6, 0, 0) + palette + b',' +
            struct.pack('<HHHHB', 0, 0, w, h, 0) + b'\x07' + blocks + b'\x00;')


def code_gif(code, scale=4):
    w, h = (len(code) * 4 + 1) * scale, 7 * scale
    px = bytearray(w * h)
    for k, ch in enumerate(code):
        for i, bit in enumerate(DIGITS[int(ch)]):
            if bit == '1':
                for y in range((1 + i // 3) * scale, (2 + i // 3) * scale):
                    x0 = (1 + k * 4 + i % 3) * scale
                    px[y * w + x0: y * w + x0 + scale] = b'\x01' * scale
    return gif(w, h, bytes(px))

# ---------------------------------------------------------------- marketplace pages


def signin_form(name, note=''):
    code = ''
    if FAILURES.get(name.lower(), 0) >= 3:
        code = ('<img id="checkCodeImg" src="http://login.china.alibaba.com/member/checkcode.gif?loginId=%s">'
                '<input type="text" name="checkCode" value="">\n' % quote(name))
    return page('登录', '%s<form id="signin" method="post" action="http://login.china.alibaba.com/member/signin.htm">\n'
                '<input type="text" id="loginId" name="loginId" value="%s">\n'
                '<input type="password" id="password" name="password" value="">\n'
                '%s<input type="submit" id="signinBtn" value="登录">\n</form>' % (note, esc(name), code))


def signin(h, q):
    name = q.get('loginId', '')
    if h.command != 'POST':
        return h.send_html(signin_form(name))
    s, key = seller(name), name.lower()
    with LOCK:
        if FAILURES.get(key, 0) >= 3 and (not CODES.get(key) or q.get('checkCode') != CODES.get(key)):
            CODES.pop(key, None)
            return h.send_html(signin_form(name, '<div class="signin-result error">验证码错误</div>\n'))
        CODES.pop(key, None)
        if s is None or s.get('password') != q.get('password'):
            FAILURES[key] = FAILURES.get(key, 0) + 1
            return h.send_html(signin_form(name, '<div class="signin-result error">账号或密码错误</div>\n'))
        FAILURES.pop(key, None)
        token = secrets.token_hex(16)
        SESSIONS[token] = s['name']
    h.send_html(page('登录成功', '<div class="signin-result success">登录成功</div>'),
                [('Set-Cookie', 'ali_session=%s; Domain=.alibaba.com; Path=/' % token)])


def checkcode(h, q):
    code = '%04d' % random.randrange(10000)
    with LOCK:
        CODES[q.get('loginId', '').lower()] = code
    h.send(200, code_gif(code), 'image/gif')


def shop_list(h, name, pg):
    s = seller(name)
    if s is None:
        return h.send_html(page('404', '店铺不存在'), status=404)
    items, pages = paged(s.get('products', []), pg, DATA['pageSize'])
    rows = ''.join('<li class="offer"><a href="%s">%s</a><img src="%s"><span class="price">%s</span>'
                   '<span class="alipay">%s</span></li>\n' % (detail_url(p['id']), esc(p['title']), img_url(p['id']),
                                                            esc(p['price']), 'Y' if p.get('alipay') else 'N')
                   for p in items)
    h.send_html(page(s['company'], '<div class="pager">共<em class="pages">%d</em>页 <em class="total">%d</em>件</div>\n'
                     '<ul id="offer-list">\n%s</ul>' % (pages, len(s.get('products', [])), rows)))


def note(msg):
    return page('供应信息管理', '<div class="wns_list_tab_note">%s</div>' % esc(msg))


def manage(h, q, name):
    if name is None:
        return h.send_html(note('您还没有登录或登录已过期，请重新登录'))
    pid = q.get('singleOperOfferId') or q.get('offerId')
    if pid and (q.get('dealType') == 'repost' or q.get('type') == 'repost'):
        return h.send_html(note(repost(name, 'cn', pid)[1]))
    if h.route == '/offer/deal_my_offer.htm':
        return h.send_html(note('该信息不存在或不是您发布的信息'))
    s = seller(name)
    items, pages = paged(s.get('products', []), int(q.get('beginPage') or 1), page_size(q))
    rows = ''
    for p in items:
        last = LAST_REPOST.get(('cn', str(p['id'])))
        rows += ('<tr class="offer"><td class="id">%s</td><td class="title">%s</td><td class="price">%s</td>'
                 '<td class="class">%s</td><td class="star">%s</td><td class="expire">%s</td><td class="reposted">%s</td></tr>\n'
                 % (p['id'], esc(p['title']), esc(p['price']), esc(p['class']), p.get('star', 0), p['expire'],
                    last.strftime('%Y-%m-%d %H:%M:%S') if last else ''))
    h.send_html(page('供应信息管理', '<span class="page-count">共<em>%d</em>页</span>\n<table id="offer-list">\n%s</table>\n'
                     '<div class="repost-count">今日已重发%d条，每日上限%d条</div>'
                     % (pages, rows, today_count(name), s.get('repostCap', DATA.get('repostCap', 50)))))


def recommend(h, name):
    if name is None:
        return h.send_html(note('您还没有登录或登录已过期，请重新登录'))
    rows = ''.join('<li data-id="%s">%s</li>\n' % (p['id'], esc(p['title']))
                   for p in seller(name).get('products', []) if p.get('recommend'))
    h.send_html(page('推荐产品', '<ul id="recommend-list">\n%s</ul>' % rows))


def find_product(pid):
    for s in sellers():
        for p in s.get('products', []):
            if str(p['id']) == str(pid):
                return s, p
    return None, None


def detail(h, pid):
    s, p = find_product(pid)
    if p is None:
        return h.send_html(page('404', '该信息不存在'), status=404)
    h.send_html(page(p['title'], '<h1>%s</h1><div class="price">%s</div>\n'
                     '<div class="crumb">查看供应信息%s<a href="http://china.alibaba.com/subscribe.htm?offerId=%s">订阅</a></div>\n'
                     '<div class="seller">发布者:<a href="http://%s.cn.alibaba.com/">%s</a></div>'
                     % (esc(p['title']), esc(p['price']), esc(p['class']), p['id'], s['name'], esc(s['company']))))


def search(h, q):
    words = (q.get('keywords') or '').lower().split()
    found = [(s, p) for s in sellers() for p in s.get('products', [])
             if words and all(w in p['title'].lower() for w in words)]
    found.sort(key=lambda sp: LAST_REPOST.get(('cn', str(sp[1]['id'])), datetime.min), reverse=True)
    pg = int(q.get('beginPage') or 1)
    items, pages = paged(found, pg, DATA['pageSize'])
    rows = ''.join('<div class="info"><a href="%s" target="_blank">%s</a> <span class="price">%s</span> '
                   '发布者:<a href="http://%s.cn.alibaba.com/">%s</a></div>\n'
                   % (detail_url(p['id']), esc(p['title']), esc(p['price']), s['name'], esc(s['company'])) for s, p in items)
    base = 'http://search.china.alibaba.com/search/offer_search.htm?keywords=%s&beginPage=' % quote(q.get('keywords', ''))
    links = ' '.join('<span>[%d]</span>' % k if k == pg else '<a href="%s%d">[%d]</a>' % (base, k, k)
                     for k in range(1, pages + 1)) if found else ''
    h.send_html(page('%s - 搜索' % q.get('keywords', ''), '<form name="batchForm">\n%s</form>\n<div class="pages">%s</div>'
                     % (rows, links)))


def en_list(h, name, kind, pg, q):
    s = seller(name)
    if s is None:
        return h.send_html(page('404', 'No such supplier'), status=404)
    key, box, link = {'product': ('enProducts', 'chkProductIds', '/product/%s/%s.html'),
                      'selling': ('sellOffers', 'chkSellOfferIds', '/selloffer/%s/%s.html')}[kind]
    size = page_size(q, 'perPageItem') if kind == 'selling' else DATA['pageSize']
    items, pages = paged(s.get(key, []), pg, size)
    rows = ''.join('<tr><td><input type="checkbox" name="%s" value="%s"></td><td><a href="%s">'
                   '<img src="%s" alt="%s"></a></td></tr>\n'
                   % (box, p['id'], link % (p['id'], slug(p['title'])), img_url(p['id']), esc(p['title'])) for p in items)
    h.send_html(page(s['company'], '<form name="form" method="post" action="">\n<table>\n%s</table>\n</form>\n'
                     '<div class="pager">Page %d of %d , %d Total</div>' % (rows, pg, pages, len(s.get(key, [])))))


def board(kind, msg):
    return '<div class="board %s">%s</div>\n' % (kind, esc(msg))


def vip_list(h, q, name, kind, top=''):
    s = seller(name)
    key, div = {'product': ('enProducts', 'productsList'), 'selling': ('sellOffers', 'offerList')}[kind]
    pg = int(q.get('page') or 1)
    items, pages = paged(s.get(key, []), pg, DATA['pageSize'])
    rows = ''
    for p in items:
        if kind == 'product':
            url = 'http://sh.vip.alibaba.com/product/product_detail.htm?id=%s' % p['id']
            rows += ('<tr><td><input type="checkbox" name="productIds" value="%s"></td><td><a href="%s"><img src="%s"></a></td>'
                     '<td><a href="%s">%s</a></td></tr>\n' % (p['id'], url, img_url(p['id']), url, esc(p['title'])))
        else:
            url = 'http://sh.vip.alibaba.com/product/selloffer/scrm/view_sell_offer_detail.htm?sellOfferId=%s' % p['id']
            rows += ('<tr><td><input type="checkbox" name="ids" value="%s"></td><td><img src="%s"></td><td><a href="%s">%s</a></td>'
                     '<td><a href="javascript:repostOffer(%s)">重发</a></td></tr>\n' % (p['id'], img_url(p['id']), url, esc(p['title']), p['id']))
    nxt = '<a href="javascript:gotoPage(%d)">下一页</a>' % (pg + 1) if pg < pages else ''
    h.send_html(page('My Alibaba', '%s<div id="%s"><p>审核已通过 (%d)</p>\n<table>\n%s</table>\n%s</div>'
                     % (top, div, len(s.get(key, [])), rows, nxt)))


def vip(h, q, name):
    r = h.route
    if name is None:
        return h.send_html(page('My Alibaba', board('errora', '请先登录')))
    if r == '/product/scrm_manage_products_approved.htm':
        return vip_list(h, q, name, 'product')
    if r == '/product/selloffer/scrm/view_offer_list.htm':
        top = ''
        if 'event_submit_do_repost' in q:
            ok, msg = repost(name, 'selling', q.get('id'))
            top = board('successB', '操作成功!') if ok else board('errora', msg)
        return vip_list(h, q, name, 'selling', top)
    if r == '/product/edit_product.htm':
        pid = q.get('productId') if h.command == 'POST' else q.get('id')
        p = next((p for p in seller(name).get('enProducts', []) if str(p['id']) == str(pid)), None)
        if p is None:
            return h.send_html(page('Edit Product', board('errora', '产品不存在或不是您的产品')))
        if h.command == 'POST':
            ok, msg = repost(name, 'en', pid)
            return h.send_html(page('Edit Product', board('successA', '产品信息编辑成功！') if ok else board('errora', msg)))
        return h.send_html(page('Edit Product', '<form id="editForm" method="post" action="/product/edit_product.htm">\n'
                                '<input type="hidden" id="productId" name="productId" value="%s">\n'
                                '<input type="text" name="subject" value="%s">\n<a id="submitFormBtnA" href="javascript:void(0)">提交</a>\n'
                                '</form>\n<script type="text/javascript">var picUploader = {};</script>' % (p['id'], esc(p['title']))))
    h.send_html(page('404', board('errora', '页面不存在')), status=404)

# ---------------------------------------------------------------- maker's hosts


def ticks(dt):
    d = dt - datetime(1, 1, 1)
    return d.days * 864000000000 + d.seconds * 10000000 + d.microseconds * 10


def plan_zip(s):
    plans = s['plans']
    rows = ''
    for p in s.get('products', []):
        rows += ('<Product><ID>%s</ID><Title>%s</Title><Url>%s</Url><AliPay>%s</AliPay><Price>%s</Price><ExtPrice></ExtPrice>'
                 '<ThumbnailUrl>%s</ThumbnailUrl><UpdateTime>%s</UpdateTime><TimePoint>%s</TimePoint><StartDate></StartDate>'
                 '<SpanDays></SpanDays></Product>\n'
                 % (p['id'], esc(p['title']), detail_url(p['id']), p.get('alipay', False), esc(p['price']), img_url(p['id']),
                    datetime.strptime(plans['createTime'], '%Y-%m-%d %H:%M:%S').strftime('%Y%m%d%H%M%S.000'),
                    plans['points'].get(str(p['id']), '')))
    xml = ('<?xml version="1.0" encoding="utf-8"?>\n<Information><Type>Plan</Type><AliName>%s</AliName><Version>1</Version>'
           '<CreateTime>%d</CreateTime>\n<Products>\n%s</Products></Information>\n'
           % (s['name'], ticks(datetime.strptime(plans['createTime'], '%Y-%m-%d %H:%M:%S')), rows))
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, 'w', zipfile.ZIP_DEFLATED) as z:
        z.writestr('Plan.tpn', xml)
    return buf.getvalue()


def user_plans(h, name):
    if h.command in ('PUT', 'POST'):
        body = h.body
        ctype = h.headers.get('Content-Type', '')
        if ctype.startswith('multipart/form-data'):
            msg = email.message_from_bytes(b'Content-Type: ' + ctype.encode() + b'\r\n\r\n' + body, policy=email.policy.HTTP)
            body = next((part.get_payload(decode=True) for part in msg.iter_parts()), b'')
        try:
            zipfile.ZipFile(io.BytesIO(body)).getinfo('Plan.tpn')
        except (zipfile.BadZipFile, KeyError):
            return h.send(400, b'not a plan file: a zip holding Plan.tpn is expected', 'text/plain; charset=utf-8')
        with LOCK:
            PLANS[name.lower()] = body
        return h.send(200, b'OK', 'text/plain; charset=utf-8')
    data = PLANS.get(name.lower())
    s = seller(name)
    if data is None and s is not None and s.get('plans'):
        data = plan_zip(s)
    if data is None:
        return h.send(404, b'no plan file', 'text/plain; charset=utf-8')
    h.send(200, data, 'application/octet-stream')


def exe_version(path):
    """ProductVersion from the version resource of a .NET program (the string after its key)."""
    try:
        b = open(path, 'rb').read()
    except OSError:
        return None
    i = b.find('ProductVersion'.encode('utf-16-le') + b'\0\0')
    if i < 0:
        return None
    i += 30
    while b[i:i + 2] == b'\0\0':
        i += 2
    j = i
    while b[j:j + 2] != b'\0\0':
        j += 2
    return b[i:j].decode('utf-16-le').split('+')[0]


def package():
    with LOCK:
        if not PACKAGE and ARGS.package_dir:
            ver = ARGS.package_version or exe_version(os.path.join(ARGS.package_dir, 'AliFaFa.exe')) or '0.0.0.0'
            buf = io.BytesIO()
            with zipfile.ZipFile(buf, 'w', zipfile.ZIP_DEFLATED) as z:
                for root, _, files in os.walk(ARGS.package_dir):
                    for f in files:
                        full = os.path.join(root, f)
                        z.write(full, 'AliFaFa/' + os.path.relpath(full, ARGS.package_dir).replace(os.sep, '/'))
            PACKAGE.update(ver=ver, name='AliFaFa_%s.zip' % ver, data=buf.getvalue())
        return PACKAGE


def updates(h, r):
    if r.startswith('/AliFaFa/Package/'):
        pk = package()
        if not pk:
            return h.send(404, b'no package', 'text/plain; charset=utf-8')
        if r == '/AliFaFa/Package/AliFaFaVerInfo.xml':
            xml = ('<?xml version="1.0" encoding="utf-8"?>\n<AliFaFaInfo><Version>%s</Version><Memo>%s</Memo>'
                   '<FileName>%s</FileName></AliFaFaInfo>\n' % (pk['ver'], esc(DATA['package']['memo']), pk['name']))
            return h.send(200, xml.encode('utf-8'), 'text/xml; charset=utf-8')
        if r == '/AliFaFa/Package/' + pk['name']:
            return h.send(200, pk['data'], 'application/zip')
    notices = DATA.get('notices', [])
    if r == '/AliFaFa/Notice/Notices.xml':
        rows = ''.join('<Notice><Title>%s</Title><DateTime>%s</DateTime><Color>%s</Color><Top>%s</Top><FileID>%s.rtf</FileID></Notice>\n'
                       % (esc(n['title']), n['dateTime'], n['color'], str(n.get('top', False)).lower(), n['id']) for n in notices)
        return h.send(200, ('<?xml version="1.0" encoding="utf-8"?>\n<Notices>\n%s</Notices>\n' % rows).encode('utf-8'),
                      'text/xml; charset=utf-8')
    for n in notices:
        if r == '/AliFaFa/Notice/%s.rtf' % n['id']:
            text = ''.join(c if ord(c) < 128 and c not in '\\{}' else '\\%s' % c if c in '\\{}'
                           else '\\u%d?' % (ord(c) if ord(c) < 32768 else ord(c) - 65536) for c in n['text'])
            rtf = '{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 SimSun;}}\\f0\\fs20 %s\\par}' % text.replace('\n', '\\par ')
            return h.send(200, rtf.encode('ascii'), 'application/rtf')
    h.send(404, b'not found', 'text/plain; charset=utf-8')


def soap(h):
    body = h.body.decode('utf-8', 'replace')
    m = re.search(r'<(?:\w+:)?Body[^>]*>\s*<(?:\w+:)?(\w+)', body)
    method = m.group(1) if m else ''
    env = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/" '
           'xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"><soap:Body>%s'
           '</soap:Body></soap:Envelope>')
    if method == 'Login':
        out = env % '<LoginResponse xmlns="http://service.example/"><LoginResult /></LoginResponse>'
        return h.send(200, out.encode('utf-8'), 'text/xml; charset=utf-8')
    out = env % ('<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s refused</faultstring></soap:Fault>' % esc(method))
    h.send(500, out.encode('utf-8'), 'text/xml; charset=utf-8')

# ---------------------------------------------------------------- dispatch


class Handler(BaseHTTPRequestHandler):
    server_version = 'StandInSite/1.0'

    def send(self, status, body, ctype, headers=()):
        self.send_response(status)
        self.send_header('Content-Type', ctype)
        self.send_header('Content-Length', str(len(body)))
        for k, v in headers:
            self.send_header(k, v)
        self.end_headers()
        if self.command != 'HEAD':
            self.wfile.write(body)

    def send_html(self, text, headers=(), status=200):
        self.send(status, text.encode('utf-8'), 'text/html; charset=utf-8', headers)

    def session(self):
        for part in self.headers.get('Cookie', '').split(';'):
            k, _, v = part.strip().partition('=')
            if k == 'ali_session' and v in SESSIONS:
                return SESSIONS[v]
        return None

    def handle_any(self):
        u = urlsplit(self.path if '://' in self.path else 'http://%s%s' % (self.headers.get('Host', ''), self.path))
        host, r = (u.hostname or '').lower(), u.path
        self.route = r
        n = int(self.headers.get('Content-Length') or 0)
        self.body = self.rfile.read(n) if n else b''
        q = {k: v[-1] for k, v in parse_qs(u.query, keep_blank_values=True).items()}
        if 'x-www-form-urlencoded' in self.headers.get('Content-Type', ''):
            q.update({k: v[-1] for k, v in parse_qs(self.body.decode('utf-8', 'replace'), keep_blank_values=True).items()})
        m = re.match(r'/(offerlist|productlist|sellofferlist)-(\d+)\.html$', r)
        if host == 'login.china.alibaba.com' and r == '/member/signin.htm':
            return signin(self, q)
        if host == 'login.china.alibaba.com' and r == '/member/checkcode.gif':
            return checkcode(self, q)
        if host.endswith('.cn.alibaba.com') and m and m.group(1) == 'offerlist':
            return shop_list(self, host[:-len('.cn.alibaba.com')], int(m.group(2)))
        if host.endswith('.en.alibaba.com') and m and m.group(1) != 'offerlist':
            kind = 'product' if m.group(1) == 'productlist' else 'selling'
            return en_list(self, host[:-len('.en.alibaba.com')], kind, int(m.group(2)), q)
        if host == 'china.alibaba.com' and r in ('/offer/manage.htm', '/offer/deal_my_offer.htm'):
            return manage(self, q, self.session())
        if host == 'china.alibaba.com' and r == '/offer/recommend_offers.htm':
            return recommend(self, self.session())
        m = re.match(r'/buyer/offerdetail/(\d+)\.html$', r)
        if host == 'detail.china.alibaba.com' and m:
            return detail(self, m.group(1))
        if host == 'search.china.alibaba.com' and r == '/search/offer_search.htm':
            return search(self, q)
        if host == 'img.china.alibaba.com' and re.match(r'/img/\w+\.(gif|jpg)$', r):
            return self.send(200, gif(50, 50), 'image/gif')
        if host == 'sh.vip.alibaba.com':
            return vip(self, q, self.session())
        m = re.match(r'/AliFaFa/UserPlans/([^/]+)\.rar$', r)
        if host == 'www.plans-host.example' and m:
            return user_plans(self, m.group(1))
        if host == 'updates.example':
            return updates(self, r)
        if host == 'ws.productdeploy.example' and r.lower() == '/mytproductdeploy.asmx' and self.command == 'POST':
            return soap(self)
        self.send_html(page('404', 'Not found: %s' % esc(self.path)), status=404)

    do_GET = do_POST = do_PUT = do_HEAD = handle_any

    def log_message(self, fmt, *args):
        if not ARGS.quiet:
            sys.stderr.write('%s %s\n' % (self.log_date_time_string(), fmt % args))


def sntp(port):
    s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    s.bind(('127.0.0.1', port))

    def stamp():
        t = time.time() + 2208988800
        return struct.pack('>II', int(t), int((t % 1) * 4294967296))
    while True:
        req, addr = s.recvfrom(512)
        if len(req) < 48:
            continue
        received = stamp()
        vn = (req[0] >> 3) & 7 or 3
        head = struct.pack('>BBbbII', vn << 3 | 4, 2, req[2], -20, 0, 0) + b'LOCL'
        s.sendto(head + received + req[40:48] + received + stamp(), addr)


def main():
    global ARGS, DATA
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description='stand-in site for every host the AliFaFa programs name')
    ap.add_argument('--port', type=int, default=8900)
    ap.add_argument('--data', default=os.path.join(here, 'site.json'))
    ap.add_argument('--package-dir', help='folder served zipped under an AliFaFa/ root as the update package')
    ap.add_argument('--package-version', help='version offered (default: ProductVersion of AliFaFa.exe in --package-dir)')
    ap.add_argument('--sntp-port', type=int, default=8123)
    ap.add_argument('--quiet', action='store_true')
    ARGS = ap.parse_args()
    with open(ARGS.data, encoding='utf-8') as f:
        DATA = json.load(f)
    srv = ThreadingHTTPServer(('127.0.0.1', ARGS.port), Handler)
    threading.Thread(target=sntp, args=(ARGS.sntp_port,), daemon=True).start()
    print('stand-in site ready: http://127.0.0.1:%d (use http_proxy=http://127.0.0.1:%d), SNTP udp 127.0.0.1:%d'
          % (ARGS.port, ARGS.port, ARGS.sntp_port), flush=True)
    srv.serve_forever()


if __name__ == '__main__':
    main()
