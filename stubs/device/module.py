#!/usr/bin/env python3
"""Stand-in for a power-line-carrier module on a serial line (376.2 CCO, 南网 CCO, STA tooling).

Opens a pty pair, links the slave to PORT, reads the frames the program sends, checks them,
prints them and answers from a reply table (re-read for every frame).
  python3 module.py [-p auto|3762|csg|tool] [-t replies.txt] PORT      (PORT e.g. /tmp/ttyMODULE)
Mono needs ptyshim.so (LD_PRELOAD) to open the pty; run.sh starts both.

Reply table, one entry a line, '#' starts a comment:
  KEY = [ANSWER:] HEX [; then KEY2 = HEX2 ; then ...]
KEY is the request: 376.2 "AFN03F1" (AFN hex, Fn decimal), 南网 DI "E8000303", tooling DI "04820000".
The answer is KEY (or ANSWER, e.g. "AFN00F1:" or "E8010001:") with the data unit HEX, bytes as on
the wire (tooling: before +0x33). Each "then" frame follows the answer, started by the module
(DIR up, PRM 1, its own sequence number, no address). A tooling write (C=14) whose DI is listed gets
a bare C|80 confirmation. Unlisted commands are denied: 376.2 AFN00F2, 南网 E8010002, tooling C|C0.
In HEX, "{645 V}" stands for a length byte and the meter's 645 reply, with value bytes V (as on the wire),
to the 645 read that the request carries (e.g. a 南网 E8020201 task: then E8050501 = 01 00 {645 67 45 23 01});
"{645/2 V}" the same with a 2-byte length (low byte first). "[I+N]" stands for N bytes of the request's data unit
from byte I (e.g. AFN15F1 = [5+4]: the segment number of a file segment).
"""
import argparse, atexit, os, re, select, signal, sys, time, tty

p = argparse.ArgumentParser()
p.add_argument('-p', '--proto', default='auto', choices=['auto', '3762', 'csg', 'tool'])
p.add_argument('-t', '--table', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'replies.txt'))
p.add_argument('port')
args = p.parse_args()
own_seq = 0


def hx(b): return ' '.join('%02X' % x for x in b)


def norm(key):
    m = re.fullmatch(r'AFN([0-9A-F]{1,2})F(\d+)', key.strip().upper())
    return 'AFN%02XF%d' % (int(m.group(1), 16), int(m.group(2))) if m else key.strip().upper()


def item(text):  # "KEY = [ANSWER:] HEX" -> (key, answer, data)
    k, eq, v = text.partition('=')
    if not eq:
        raise ValueError('no "="')
    a, _, d = v.rpartition(':')
    bytes.fromhex(re.sub(r'\[\d+\+\d+\]', '', re.sub(r'\{645(/2)?([^}]*)\}', lambda m: bytes.fromhex(m.group(2)).hex(), d)))  # check now
    return norm(k), norm(a) if a.strip() else norm(k), d


def fill(d, q):  # HEX of a table entry -> bytes, "{645 V}" from the 645 read carried in the request q
    def meter(m):
        r = q['data']
        i = next(i for i in range(len(r) - 11) if r[i] == 0x68 and r[i + 7] == 0x68)
        v, n = bytes.fromhex(m.group(2)), r[i + 9]
        f = r[i:i + 8] + bytes([r[i + 8] | 0x80, n + len(v)]) + r[i + 10:i + 10 + n] + bytes((x + 0x33) & 0xFF for x in v)
        f += bytes([sum(f) & 0xFF, 0x16])
        return (len(f).to_bytes(2 if m.group(1) else 1, 'little') + f).hex()
    d = re.sub(r'\[(\d+)\+(\d+)\]', lambda m: q['data'][int(m.group(1)):int(m.group(1)) + int(m.group(2))].hex(), d)
    return bytes.fromhex(re.sub(r'\{645(/2)?([^}]*)\}', meter, d))


def table():
    t = {}
    for n, line in enumerate(open(args.table, encoding='utf-8'), 1):
        line = line.split('#')[0].strip()
        if not line:
            continue
        try:
            parts = line.split(';')
            k, a, d = item(parts[0])
            t[k] = (a, d, [item(re.sub(r'^\s*then\s', '', x))[1:] for x in parts[1:]])
        except Exception as e:
            print('table line %d ignored: %s' % (n, e))
    return t


def seq():
    global own_seq
    own_seq = (own_seq + 1) & 0xFF
    return own_seq


# ---- 376.2: 68 L(2, whole frame) C R(6) [A 12] AFN DT1 DT2 data CS 16; CS sums C..data; SEQ = R[5]
def gw_parse(f):
    c, r = f[3], f[4:10]
    i = 10 + ((12 + 6 * (r[0] >> 4 if not c & 0x80 else 0)) if r[0] & 0x04 else 0)
    afn, dt1, dt2 = f[i], f[i + 1], f[i + 2]
    fn = dt1.bit_length() + dt2 * 8 if dt1 else 0
    return dict(c=c, r=r, addr=f[10:i], key='AFN%02XF%d' % (afn, fn), seq=r[5], data=f[i + 3:-2],
                prm=c & 0x40, dir=c & 0x80)


def gw_frame(c, r, addr, key, data):
    afn, fn = int(key[3:5], 16), int(key[6:])
    body = bytes([c]) + bytes(r) + addr + bytes([afn, 1 << ((fn - 1) % 8), (fn - 1) // 8]) + data
    n = len(body) + 5
    return bytes([0x68, n & 0xFF, n >> 8]) + body + bytes([sum(body) & 0xFF, 0x16])


def gw_answer(q, key, data):
    addr = q['addr'][-6:] + q['addr'][:6] if q['addr'] else b''
    return gw_frame(0x80 | q['c'] & 0x3F, [q['r'][0] & 0x05, 0, 0, 0, 0, q['seq']], addr, key, data)


def gw_report(q, key, data): return gw_frame(0xC0 | q['c'] & 0x3F, [0, 0, 0, 0, 0, seq()], b'', key, data)


# ---- 南网: 68 L(2, whole frame) C [Adst Asrc] AFN SEQ DI(4, low first) content CS 16; CS sums C..content
def csg_parse(f):
    c = f[3]
    i = 16 if c & 0x20 else 4
    return dict(c=c, addr=f[4:i], seq=f[i + 1], key=f[i + 2:i + 6][::-1].hex().upper(), data=f[i + 6:-2],
                prm=c & 0x40, dir=c & 0x80)


def csg_frame(c, addr, sq, key, data):
    di = bytes.fromhex(key)
    body = bytes([c]) + addr + bytes([di[2], sq]) + di[::-1] + data
    n = len(body) + 5
    return bytes([0x68, n & 0xFF, n >> 8]) + body + bytes([sum(body) & 0xFF, 0x16])


def csg_answer(q, key, data): return csg_frame(0x80 | q['c'] & 0x20, q['addr'][6:] + q['addr'][:6], q['seq'], key, data)


def csg_report(q, key, data): return csg_frame(0xC0, b'', seq(), key, data)


# ---- tooling (645 style): FE.. 68 A(6) 68 C L data(+33) CS 16; CS sums 68..data; data = DI(low first) + item
def tool_parse(f):
    c, n = f[8], f[9]
    d = bytes((x - 0x33) & 0xFF for x in f[10:10 + n])
    k = 3 if c == 0 else 4
    key = d[:k][::-1].hex().upper() if len(d) >= k else 'C%02X' % c
    return dict(c=c, addr=f[1:7], key=key, data=d[k:], prm=not c & 0x80, dir=c & 0x80, seq=None)


def tool_frame(addr, c, data):
    body = bytes([0x68]) + addr + bytes([0x68, c, len(data)]) + bytes((x + 0x33) & 0xFF for x in data)
    return body + bytes([sum(body) & 0xFF, 0x16])


def tool_answer(q, key, data):
    if q['c'] == 0x14:
        return tool_frame(q['addr'], 0x94, b'')
    return tool_frame(q['addr'], q['c'] | 0x80, bytes.fromhex(key)[::-1] + data)


def tool_report(q, key, data): return tool_frame(q['addr'], q['c'] | 0x80, bytes.fromhex(key)[::-1] + data)


def deny(kind, q):
    if kind == '3762':
        return gw_answer(q, 'AFN00F2', b'\x04')  # 信息类不存在
    if kind == 'csg':
        return csg_answer(q, 'E8010002', b'\x04')  # 数据标识编码不存在
    return tool_frame(q['addr'], q['c'] | 0xC0, b'\x02')  # 无请求数据


PARSE = {'3762': gw_parse, 'csg': csg_parse, 'tool': tool_parse}
ANSWER = {'3762': gw_answer, 'csg': csg_answer, 'tool': tool_answer}
REPORT = {'3762': gw_report, 'csg': csg_report, 'tool': tool_report}


def cut(buf):
    """-> (kind, bytes, consumed); kind None: junk or bad frame; None: wait for more bytes."""
    i = buf.find(0x68) if 0x68 in buf else len(buf)
    if i != 0:
        return (None, buf[:i], i) if buf else None
    wait = False
    for kind in ('tool', 'gw'):
        if kind == 'tool' and args.proto not in ('auto', 'tool') or kind == 'gw' and args.proto == 'tool':
            continue
        if len(buf) < 10:
            wait = True
            continue
        if kind == 'tool':
            if buf[7] != 0x68:
                continue
            n, s = 12 + buf[9], 0
        else:
            n, s = buf[1] | buf[2] << 8, 3
            if not 12 <= n <= 2100:
                continue
        if n > len(buf):
            wait = True
            continue
        f = bytes(buf[:n])
        if f[-1] != 0x16:
            continue
        if sum(f[s:-2]) & 0xFF != f[-2]:
            return 'bad', f, n
        if kind == 'gw':
            kind = args.proto if args.proto != 'auto' else 'csg' if f[9 + (12 if f[3] & 0x20 else 0)] == 0xE8 and not f[3] & 0x1F else '3762'
        return kind, f, n
    return None if wait else (None, buf[:1], 1)


def handle(m, kind, f):
    q = PARSE[kind](f)
    print('<- %-4s %-9s %s%s\n   %s' % (kind, q['key'], 'seq=%d ' % q['seq'] if q['seq'] is not None else '',
                                       'data=' + hx(q['data']), hx(f)), flush=True)
    if not q['prm'] or q['dir']:
        print('   (answer or report from the program: not answered)', flush=True)
        return
    e = table().get(q['key'])
    out = [ANSWER[kind](q, e[0], fill(e[1], q))] + [REPORT[kind](q, k, fill(d, q)) for k, d in e[2]] if e else [deny(kind, q)]
    for n, x in enumerate(out):
        if n:
            time.sleep(0.2)
        os.write(m, x)
        print('-> %s %s\n   %s' % (kind, '(denied)' if not e else e[0] if n == 0 else e[2][n - 1][0], hx(x)), flush=True)


def main():
    m, s = os.openpty()
    tty.setraw(s)
    if os.path.islink(args.port):
        os.unlink(args.port)
    os.symlink(os.ttyname(s), args.port)
    atexit.register(lambda: os.path.islink(args.port) and os.unlink(args.port))
    signal.signal(signal.SIGTERM, lambda *a: sys.exit(0))
    print('module stand-in on %s -> %s, protocol %s, table %s' % (args.port, os.ttyname(s), args.proto, args.table), flush=True)
    buf = bytearray()
    parent = os.getppid()
    while os.getppid() == parent:  # ends when the process that started it (a test run, run.sh) is gone
        if select.select([m], [], [], 0.2)[0]:
            buf += os.read(m, 4096)
        elif buf:  # nothing more came: the head is junk
            print('<- junk %s' % hx(buf[:1]), flush=True)
            del buf[:1]
        while buf:
            r = cut(buf)
            if r is None:
                break
            kind, f, n = r
            del buf[:n]
            if kind == 'bad':
                print('<- checksum error %s' % hx(f), flush=True)
            elif kind is None:
                if f.strip(b'\xfe'):
                    print('<- junk %s' % hx(f), flush=True)
            else:
                try:
                    handle(m, kind, f)
                except Exception as e:
                    print('   error: %r' % e, flush=True)


if __name__ == '__main__':
    try:
        main()
    except KeyboardInterrupt:
        pass
