#!/usr/bin/env python3
"""Stand-in for the u-blox GNSS receiver (a NEO-6, an M8 or an M9) on a serial port.

It makes a pseudo-terminal pair in raw mode and links the slave at /dev/ttyUSB0 (or --link),
where NaviViewer opens it like the receiver's port. Once a second it sends an NMEA epoch built
from its own state, and it answers the UBX commands and $ text lines that NaviViewer sends.
The baud rate does not matter on a pty. It runs until SIGTERM/SIGINT and then removes the link.

    python3 stubs/gps_receiver.py [--model 6|8|9] [--link PATH] [--lat DEG] [--lon DEG]
                                  [--alt M] [--speed KMH] [--course DEG] [--agc 0..8191]
"""
import argparse, copy, errno, fcntl, math, os, select, signal, struct, sys, termios, time, tty

# gnssId: (GSV talker, GSA system id (None: not used in the solution), GSV signal id,
#          resTrkCh, maxTrkCh, satellites as (NMEA id, elevation, azimuth))
SYSTEMS = {
    0: ('GP', 1, 1, 8, 16, [(2, 65, 45), (5, 40, 110), (12, 25, 200), (15, 55, 290),
                            (24, 15, 330), (29, 33, 160)]),
    1: ('GP', None, 1, 1, 3, [(46, 30, 220)]),                   # SBAS PRN 133
    2: ('GA', 3, 7, 4, 8, [(3, 50, 300), (8, 35, 60), (13, 20, 190), (26, 70, 120)]),
    3: ('GB', 4, 1, 8, 16, [(7, 40, 230), (10, 55, 100), (21, 25, 20), (34, 15, 280)]),
    5: ('GP', None, 1, 0, 3, [(193, 50, 170)]),                  # QZSS
    6: ('GL', 2, 1, 8, 14, [(66, 45, 80), (67, 30, 20), (76, 60, 250), (82, 20, 140)]),
}
MAJOR = (0, 2, 3, 6)                       # GPS, Galileo, BeiDou, GLONASS
# Seconds after power-on or a restart until the 2D and the 3D fix.
STARTS = {'cold': (6, 8), 'warm': (3, 5), 'hot': (1, 2)}
# NMEA message ids of CFG-MSG (class F0) and whether they are on by default.
NMEA_IDS = {0x00: 'GGA', 0x01: 'GLL', 0x02: 'GSA', 0x03: 'GSV', 0x04: 'RMC', 0x05: 'VTG',
            0x06: 'GRS', 0x07: 'GST', 0x08: 'ZDA', 0x0D: 'GNS'}
NMEA_ON = ('GGA', 'GLL', 'GSA', 'GSV', 'RMC', 'VTG')
# CFG-SIGNAL keys of the M9 in key order: (key id, gnssId it enables or None, default value).
# With the 4-byte VALGET header, GPS_ENA .. GLO_ENA land at frame offsets 74, 79, .. 99.
SIGNAL_KEYS = [
    (0x10310001, None, 1),  # GPS_L1CA_ENA
    (0x10310003, None, 0),  # GPS_L2C_ENA (single-band receiver)
    (0x10310005, None, 1),  # SBAS_L1CA_ENA
    (0x10310007, None, 1),  # GAL_E1_ENA
    (0x1031000A, None, 0),  # GAL_E5B_ENA
    (0x1031000D, None, 1),  # BDS_B1_ENA
    (0x1031000E, None, 0),  # BDS_B2_ENA
    (0x10310012, None, 1),  # QZSS_L1CA_ENA
    (0x10310014, None, 1),  # QZSS_L1S_ENA
    (0x10310015, None, 0),  # QZSS_L2C_ENA
    (0x10310018, None, 1),  # GLO_L1_ENA
    (0x1031001A, None, 0),  # GLO_L2_ENA
    (0x1031001F, 0, None),  # GPS_ENA
    (0x10310020, 1, None),  # SBAS_ENA
    (0x10310021, 2, None),  # GAL_ENA
    (0x10310022, 3, None),  # BDS_ENA
    (0x10310024, 5, None),  # QZSS_ENA
    (0x10310025, 6, None),  # GLO_ENA
]
LOG_RATES = (4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600)


def ubx(cls, mid, payload=b''):
    body = bytes([cls, mid]) + struct.pack('<H', len(payload)) + payload
    a = b = 0
    for x in body:
        a = (a + x) & 0xFF
        b = (b + a) & 0xFF
    return b'\xb5\x62' + body + bytes([a, b])


def nmea_cs(body):
    cs = 0
    for c in body.encode('latin-1'):
        cs ^= c
    return '%02X' % cs


def nmea(body):
    return ('$%s*%s\r\n' % (body, nmea_cs(body))).encode('latin-1')


def defaults(model):
    tp5 = struct.pack('<hhIIIIiI', 50, 0, 1000000, 1000000, 0, 100000, 0, 0x77)
    gnss = {0: 1, 1: 1, 2: int(model == 9), 3: 0, 5: 1, 6: 1}
    return {'lpMode': 0, 'tp5': [tp5, tp5], 'gnss': gnss,
            'msg': {i: int(n in NMEA_ON) for i, n in NMEA_IDS.items()},
            'sig': {k: v for k, g, v in SIGNAL_KEYS if g is None}}


class Receiver:
    def __init__(self, opt):
        self.opt, self.model = opt, opt.model
        self.cfg = defaults(self.model)
        self.saved = copy.deepcopy(self.cfg)
        self.rx = b''
        self.epoch_no = 0
        self.master, self.slave = os.openpty()
        tty.setraw(self.slave)          # kept open, so the master never sees a hangup
        fcntl.fcntl(self.master, fcntl.F_SETFL, fcntl.fcntl(self.master, fcntl.F_GETFL) | os.O_NONBLOCK)
        self.restart('cold', 'Starting')

    def log(self, msg):
        print('gps_receiver: ' + msg, file=sys.stderr, flush=True)

    def send(self, data):
        for _ in range(3):
            try:
                while data:
                    data = data[os.write(self.master, data):]
                return
            except BlockingIOError:     # nobody reads the port: drop what waits there
                termios.tcflush(self.slave, termios.TCIFLUSH)
            except OSError as e:
                if e.errno != errno.EIO:
                    raise
                return

    def restart(self, kind, word):
        self.kind, self.t0 = kind, time.time()
        self.send(nmea('GPTXT,01,01,02,%s (%s start)' % (word, kind)))

    # ---- input ---------------------------------------------------------------------------
    def feed(self, data):
        buf = self.rx + data
        while buf:
            if buf[0] == 0xB5:
                if len(buf) < 2 or (buf[1] == 0x62 and len(buf) < 6):
                    break
                if buf[1] != 0x62:
                    buf = buf[1:]
                    continue
                n = struct.unpack_from('<H', buf, 4)[0]
                if n > 1024:
                    buf = buf[1:]
                    continue
                if len(buf) < n + 8:
                    break
                frame, buf = buf[:n + 8], buf[n + 8:]
                if ubx(frame[2], frame[3], frame[6:-2]) == frame:
                    self.on_ubx(frame[2], frame[3], frame[6:-2])
                else:
                    self.log('UBX frame with a wrong checksum ignored')
            elif buf[0] == 0x24:        # '$'
                end, sync = buf.find(b'\n'), buf.find(b'\xb5\x62')
                if 0 < sync and (end < 0 or sync < end):
                    buf = buf[sync:]    # a broken line before a binary frame
                    continue
                if end < 0:
                    if len(buf) > 200:
                        buf = buf[1:]
                        continue
                    break
                line, buf = buf[:end].decode('latin-1').strip(), buf[end + 1:]
                self.on_line(line)
            else:
                buf = buf[1:]           # CR LF after frames, noise
        self.rx = buf

    def on_line(self, line):
        self.log('line %s' % line)
        body, star, cs = line.partition('*')
        fields = body[1:].split(',')
        cmd = fields[0]
        if star and cs.upper() != nmea_cs(body[1:]):
            reply = 'ERROR,%s,checksum' % cmd
        elif cmd == 'LOGPORT':
            ok = len(fields) == 2 and fields[1].isdigit() and int(fields[1]) in LOG_RATES
            reply = '%s,LOGPORT,%s' % ('OK' if ok else 'ERROR', ','.join(fields[1:]))
        elif cmd == 'DUMPLOG':
            reply = 'OK,DUMPLOG'
        elif star:
            reply = 'OK,%s' % cmd
        else:
            reply = 'ERROR,%s,no checksum' % cmd
        self.send(nmea(reply))

    def ack(self, cls, mid, ok=True):
        self.send(ubx(0x05, 0x01 if ok else 0x00, bytes([cls, mid])))

    def on_ubx(self, cls, mid, p):
        if (cls, mid) != (0x0A, 0x09):  # the program polls MON-HW every second
            self.log('UBX %02X %02X len %d' % (cls, mid, len(p)))
        cfg, n = self.cfg, len(p)
        if (cls, mid) == (0x0A, 0x09) and n == 0:                   # MON-HW poll
            self.send(ubx(0x0A, 0x09, self.mon_hw()))
        elif cls != 0x06:
            pass
        elif mid == 0x11 and n == 0:                                 # CFG-RXM poll
            self.send(ubx(0x06, 0x11, bytes([0x00 if self.model == 6 else 0x08, cfg['lpMode']])))
        elif mid == 0x11 and n == 2 and p[1] in (0, 1, 4):           # CFG-RXM set
            cfg['lpMode'] = p[1]
            self.ack(cls, mid)
        elif mid == 0x04 and n == 4:                                 # CFG-RST
            mask = struct.unpack_from('<H', p)[0]
            self.ack(cls, mid)
            self.restart('hot' if mask == 0 else 'cold' if mask & 0x0002 else 'warm', 'Resetting')
        elif mid == 0x31 and n <= 1 and (p[0] if p else 0) <= 1:     # CFG-TP5 poll
            i = p[0] if p else 0
            self.send(ubx(0x06, 0x31, bytes([i, 0 if self.model == 6 else 1, 0, 0]) + cfg['tp5'][i]))
        elif mid == 0x31 and n == 32 and p[0] <= 1:                  # CFG-TP5 set
            cfg['tp5'][p[0]] = bytes(p[4:])
            self.ack(cls, mid)
        elif mid == 0x3E and self.model != 6 and n == 0:             # CFG-GNSS poll
            blocks = b''.join(struct.pack('<BBBBI', g, s[3], s[4], 0, cfg['gnss'][g] | 0x010000)
                              for g, s in SYSTEMS.items())
            self.send(ubx(0x06, 0x3E, bytes([0, 32, 32, len(SYSTEMS)]) + blocks))
        elif mid == 0x3E and self.model != 6 and n >= 4 and p[0] == 0 and n == 4 + 8 * p[3]:
            gnss = dict(cfg['gnss'])                                 # CFG-GNSS set
            blocks = [struct.unpack_from('<BBBBI', p, 4 + 8 * i) for i in range(p[3])]
            ok = all(b[0] in SYSTEMS for b in blocks)
            for b in blocks:
                gnss[b[0]] = b[4] & 1
            ok = ok and any(gnss.values()) and sum(gnss[g] for g in MAJOR) <= 3
            if ok:
                cfg['gnss'] = gnss
            self.ack(cls, mid, ok)
        elif mid == 0x8B and self.model == 9 and n >= 8 and (n - 4) % 4 == 0 and p[0] == 0:
            self.valget(p)                                           # CFG-VALGET
        elif mid == 0x8A and self.model == 9 and n >= 4:             # CFG-VALSET
            self.ack(cls, mid, self.valset(p))
        elif mid == 0x09 and n in (12, 13):                          # CFG-CFG
            clear, save, load = struct.unpack_from('<III', p)
            if clear:
                self.saved = defaults(self.model)
            if save:
                self.saved = copy.deepcopy(self.cfg)
            if load:
                self.cfg = copy.deepcopy(self.saved)
            self.ack(cls, mid)
        elif mid == 0x01 and n in (3, 8) and p[0] == 0xF0 and p[1] in NMEA_IDS \
                and (self.model != 6 or p[1] != 0x0D):               # CFG-MSG
            cfg['msg'][p[1]] = p[2] if n == 3 else p[3]
            self.ack(cls, mid)
        else:
            self.ack(cls, mid, False)

    def mon_hw(self):
        vp = 25 if self.model == 6 else 17
        head = struct.pack('<IIIIHHBBBBI', 0, 0, 0, 0, 80, self.opt.agc, 2, 1, 0, 0, 0)
        return head + bytes(vp + 3) + bytes(12)     # VP, jamInd, reserved, pinIrq, pullH, pullL

    def signal_value(self, cfg, key):
        g = dict((k, g) for k, g, v in SIGNAL_KEYS)[key]
        return cfg['gnss'][g] if g is not None else cfg['sig'][key]

    def valget(self, p):
        version, layer, pos = struct.unpack_from('<BBH', p)
        keys = set()
        for (k,) in struct.iter_unpack('<I', p[4:]):
            for key, g, v in SIGNAL_KEYS:
                if k == key or (k & 0xFFFF == 0xFFFF and (k >> 16) & 0xFF == (key >> 16) & 0xFF) \
                        or k == 0x0FFFFFFF:
                    keys.add(key)
        items = sorted(keys)[pos:pos + 64]
        if not items:
            return self.ack(0x06, 0x8B, False)
        cfg = defaults(9) if layer == 7 else self.cfg
        data = b''.join(struct.pack('<IB', k, self.signal_value(cfg, k)) for k in items)
        self.send(ubx(0x06, 0x8B, struct.pack('<BBH', 1, layer, pos) + data))

    def valset(self, p):
        known = dict((k, g) for k, g, v in SIGNAL_KEYS)
        pairs = []
        for i in range(4, len(p) - 4, 5):
            key = struct.unpack_from('<I', p, i)[0]
            if key not in known:
                return False
            pairs.append((key, p[i + 4] & 1))
        if len(p) != 4 + 5 * len(pairs) or not pairs:
            return False
        for cfg, layer in ((self.cfg, 1), (self.saved, 6)):
            if p[1] & layer:
                for key, val in pairs:
                    if known[key] is None:
                        cfg['sig'][key] = val
                    else:
                        cfg['gnss'][known[key]] = val
        return True

    # ---- output: one NMEA epoch ----------------------------------------------------------
    def epoch(self):
        now = time.time()
        self.epoch_no += 1
        try:                            # nobody has read the last epochs: do not pile them up
            if struct.unpack('i', fcntl.ioctl(self.slave, termios.FIONREAD, b'\0' * 4))[0] >= 2048:
                termios.tcflush(self.slave, termios.TCIFLUSH)
        except OSError:
            pass
        o, cfg, m6 = self.opt, self.cfg, self.model == 6
        since = now - self.t0
        t2d, t3d = STARTS[self.kind]
        systems = [0, 1] if m6 else [g for g in SYSTEMS if cfg['gnss'][g]]
        view = {g: SYSTEMS[g][5] if since >= t2d / 2 else [] for g in systems}
        used = {g: [s[0] for s in view[g]] for g in (0, 6, 2, 3) if g in systems}
        nused = sum(len(u) for u in used.values())
        fix = 0 if since < t2d or nused < 4 else 2 if since < t3d else 3
        if not fix:
            used = {g: [] for g in used}
            nused = 0
        hdop = round(2.0 / math.sqrt(nused), 2) if fix else 99.99
        vdop = round(hdop * 1.5, 2) if fix else 99.99
        pdop = round(math.hypot(hdop, vdop), 2) if fix else 99.99
        g = time.gmtime(round(now))
        hms = time.strftime('%H%M%S', g) + '.00'
        T = 'GP' if m6 else 'GN'
        lat, lon = abs(o.lat), abs(o.lon)
        pos = '%02d%08.5f,%s,%03d%08.5f,%s' % (int(lat), (lat - int(lat)) * 60, 'NS'[o.lat < 0],
                                               int(lon), (lon - int(lon)) * 60, 'EW'[o.lon < 0])
        if not fix:
            pos = ',,,'
        alt = '%.1f' % o.alt if fix else ''
        knots = o.speed / 1.852
        on = lambda name: any(r and self.epoch_no % r == 0 for i, r in cfg['msg'].items()
                              if NMEA_IDS[i] == name)
        out = []
        if on('GGA'):
            out.append('%sGGA,%s,%s,%d,%02d,%.2f,%s,M,0.0,M,,' % (T, hms, pos, fix > 0, nused, hdop,
                                                                alt) if fix else
                       '%sGGA,%s,,,,,0,00,99.99,,,,,,' % (T, hms))
        if on('GNS') and not m6:
            modes = ''.join('A' if used.get(x) else 'N' for x in (0, 6, 2, 3))
            out.append('GNGNS,%s,%s,%s,%02d,%.2f,%s,0.0,,,V' % (hms, pos, modes, nused, hdop, alt))
        for x in used:
            ids = (['%02d' % s for s in used[x]] + [''] * 12)[:12]
            sysid = '' if m6 else ',%d' % SYSTEMS[x][1]
            if on('GSA'):
                out.append('%sGSA,A,%d,%s,%.2f,%.2f,%.2f%s' % (T, fix or 1, ','.join(ids), pdop,
                                                               hdop, vdop, sysid))
            if on('GRS') and fix:
                res = (['0.0'] * len(used[x]) + [''] * 12)[:12]
                out.append('%sGRS,%s,1,%s%s' % (T, hms, ','.join(res),
                                                 '' if m6 else sysid + ',%d' % SYSTEMS[x][2]))
        if on('GST'):
            e = '%.1f' % (hdop * 2) if fix else ''
            out.append('%sGST,%s,%s,%s,%s,0.0,%s,%s,%s' % (T, hms, e, e, e, e, e, e))
        if on('ZDA'):
            out.append('%sZDA,%s,%s,00,00' % (T, hms, time.strftime('%d,%m,%Y', g)))
        if on('GSV'):
            for talker in ('GP', 'GL', 'GA', 'GB'):
                gs = [x for x in systems if SYSTEMS[x][0] == talker]
                sats = [s for x in gs for s in view[x]]
                if not gs:
                    continue
                if not sats:
                    out.append('%sGSV,1,1,00' % talker)
                    continue
                total = (len(sats) + 3) // 4
                for k in range(total):
                    part = ['%02d,%02d,%03d,%02d' % (i, el, az, 25 + el * 25 // 90)
                            for i, el, az in sats[4 * k:4 * k + 4]]
                    if not m6:          # NMEA 4.10: pad to four, then the signal id
                        part = (part + [',,,'] * 4)[:4] + ['%d' % SYSTEMS[gs[0]][2]]
                    out.append('%sGSV,%d,%d,%02d,%s' % (talker, total, k + 1, len(sats), ','.join(part)))
        status, mode = ('A', 'A') if fix else ('V', 'N')
        if on('RMC'):
            sc = ',%.3f,%.2f' % (knots, o.course) if fix else ',,'
            out.append('%sRMC,%s,%s,%s%s,%s,,,%s%s' % (T, hms, status, pos, sc,
                                                       time.strftime('%d%m%y', g), mode,
                                                       '' if m6 else ',V'))
        if on('VTG'):
            out.append('%sVTG,%.2f,T,,M,%.3f,N,%.3f,K,A' % (T, o.course, knots, o.speed) if fix
                       else '%sVTG,,,,,,,,,N' % T)
        if on('GLL'):
            out.append('%sGLL,%s,%s,%s,%s' % (T, pos, hms, status, mode))
        self.send(b''.join(nmea(s) for s in out))


def main():
    ap = argparse.ArgumentParser(description='Stand-in for a u-blox GNSS receiver on a pty.')
    ap.add_argument('--model', type=int, choices=(6, 8, 9), default=8,
                    help='6: NEO-6 (GPS only), 8: M8, 9: M9 (default 8)')
    ap.add_argument('--link', default='/dev/ttyUSB0', help='path of the port link (default /dev/ttyUSB0)')
    ap.add_argument('--lat', type=float, default=25.03300, help='latitude, degrees, south negative')
    ap.add_argument('--lon', type=float, default=121.56540, help='longitude, degrees, west negative')
    ap.add_argument('--alt', type=float, default=10.0, help='altitude above sea level, m')
    ap.add_argument('--speed', type=float, default=0.0, help='speed over ground, km/h')
    ap.add_argument('--course', type=float, default=0.0, help='course over ground, degrees')
    ap.add_argument('--agc', type=int, default=4096, help='MON-HW agcCnt, 0..8191 (default 4096)')
    opt = ap.parse_args()
    if not 0 <= opt.agc <= 8191:
        ap.error('--agc must be 0..8191')

    rcv = Receiver(opt)
    if os.path.islink(opt.link):
        os.unlink(opt.link)
    os.symlink(os.ttyname(rcv.slave), opt.link)
    def stop(*_):
        for s in (signal.SIGTERM, signal.SIGHUP, signal.SIGINT):
            signal.signal(s, signal.SIG_IGN)
        sys.exit(0)
    for s in (signal.SIGTERM, signal.SIGHUP, signal.SIGINT):
        signal.signal(s, stop)
    rcv.log('model %d on %s -> %s' % (opt.model, opt.link, os.ttyname(rcv.slave)))
    try:
        nxt = math.floor(time.time()) + 1
        while True:
            r, _, _ = select.select([rcv.master], [], [], max(0.0, nxt - time.time()))
            if r:
                try:
                    rcv.feed(os.read(rcv.master, 4096))
                except BlockingIOError:
                    pass
                except OSError as e:    # EIO while nobody holds the port open
                    if e.errno != errno.EIO:
                        raise
                    time.sleep(0.05)
            if time.time() >= nxt:
                rcv.epoch()
                nxt = math.floor(time.time()) + 1
    finally:
        if os.path.islink(opt.link) and os.readlink(opt.link) == os.ttyname(rcv.slave):
            os.unlink(opt.link)


if __name__ == '__main__':
    main()
