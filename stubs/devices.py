#!/usr/bin/env python3
# Stand-in for the devices on the program's serial ports: the peripheral stage controller
# (behind TDIPERICON.DLL, see peri.c), the X and Y motor drivers (16-byte frames,
# Form1.StageDriver.cs), the Z focus drive (MOVREL, Form1.OneWayScan.cs) and the shutter ('@' / 'A').
# Each is served on a pseudo-terminal linked as COMn in the given directory (the program's
# working directory; Mono opens a serial port by its name as a path). One stage model lies
# behind the controller and the drivers: positions move over time at the set speed; the drivers
# report them as they are, the controller counts them from its last position clear.
#   devices.py [DIR] [--controller N] [--z N] [--shutter N] [--y N] [--x N]   (COM numbers)
import os, select, signal, sys, time, tty

STX, CR = 0x02, 0x0D
UNIT = 10000  # position units (0.1 um) per mm


def two(i):  # an axis (0 = X, 1 = Y) or a direction (0 = forward, 1 = back)
    if i not in (0, 1):
        raise IndexError(i)
    return i


def log(*a):
    print(*a, file=sys.stderr, flush=True)


class Axis:
    def __init__(self, name, speed):
        self.name, self.speed = name, speed  # mm/s for moves by the driver
        self.p0 = self.target = 0
        self.t0, self.v = time.time(), speed
        self.direction = self.magnet = 0
        self.zero = 0  # the controller counts positions from here (StagePosClear)
        self.sfreq, self.pfreq, self.weight = 100, 100, 10

    def pos(self):
        if self.v <= 0:
            return self.target
        d = self.target - self.p0
        run = self.v * UNIT * (time.time() - self.t0)
        return self.target if run >= abs(d) else self.p0 + int(run if d > 0 else -run)

    def moving(self):
        return self.pos() != self.target

    def move(self, target, speed):
        self.p0, self.t0, self.target, self.v = self.pos(), time.time(), target, speed
        log("%s: %d -> %d at %d mm/s" % (self.name, self.p0, target, speed))

    def stop(self):
        self.move(self.pos(), 0)


class Stage:
    def __init__(self):
        self.x, self.y = Axis("X", 10), Axis("Y", 10)
        self.x_home, self.x_lane = 100000, 20000
        self.scan_speed = [10, 10]       # Y forward / back, mm/s
        self.scan_range = [250000, 0]    # Y end of the forward / back run
        self.focus_y, self.focus_z = [], []
        self.tdi = {"rate": 0, "lines": 0, "start": [0, 0]}
        self.presets = {}
        self.z, self.shutter = 0, "closed"

    def axis(self, a):
        return [self.x, self.y][two(a)]

    def run(self, a):
        ax = self.axis(a)
        d = ax.direction
        ax.move(self.scan_range[d], self.scan_speed[d])


def trigger(st):
    # the trigger line to the camera stand-in (camera.c): TDI line rate and Y scan direction
    if st.tdi["rate"] > 0:
        with open(TRIGGER, "w") as f:
            f.write("%d %d\n" % (st.tdi["rate"], st.y.direction))


# ---- controller: one text command per line, answered "<status> [values]" ----
def controller(st, line):
    w = line.split()
    if not w:
        return None
    c = w[0].upper()
    ia = lambda: int(n[0])
    try:
        n = [float(v) for v in w[1:]]
        if c == "?SSTS":
            return "X %d Y %d" % (st.x.moving(), st.y.moving())
        if c in ("VOL", "XACC", "XDEC", "YACC", "YDEC"):
            st.presets[c] = n[0]
        elif c == "MAGNET":
            st.axis(ia()).magnet = int(n[1])
        elif c == "INIT":
            ax = st.axis(ia())
            if not ax.magnet:
                return "2"
            ax.move(0, ax.speed)
        elif c == "POSCLR":
            st.x.zero, st.y.zero = st.x.pos(), st.y.pos()
        elif c == "RUN":
            st.run(ia())
        elif c == "STOP":
            st.axis(ia()).stop()
        elif c == "SETDIR":
            if int(n[1]) not in (0, 1):
                return "1"
            st.axis(ia()).direction = int(n[1])
            trigger(st)
        elif c == "?DIR":
            return "0 %d" % st.axis(ia()).direction
        elif c == "?STS":
            return "0 %d" % st.axis(ia()).moving()
        elif c == "?POS":
            return "0 %d" % (st.axis(ia()).pos() - st.axis(ia()).zero)
        elif c == "FCLR":
            st.focus_y, st.focus_z = [], []
        elif c == "FY":
            st.focus_y.append(int(n[0]))
        elif c == "FZ":
            st.focus_z.append(n[0])
        elif c == "?F":
            return "0 %r" % st.focus_z[ia()] if 0 <= ia() < len(st.focus_z) else "1"
        elif c == "TDIRATE":
            st.tdi["rate"] = ia()
            trigger(st)
        elif c == "TDILINES":
            st.tdi["lines"] = ia()
        elif c == "TDISTART":
            st.tdi["start"][two(ia())] = int(n[1])
        else:
            return "1"
    except (IndexError, ValueError):
        return "1"
    return "0"


# ---- X and Y motor drivers: 16-byte frames ----
def frame(kind, value):
    b = bytearray(b"\x02019") + kind + (b"%08X" % (value & 0xFFFFFFFF))
    bcc = 0
    for c in b[1:13]:
        bcc ^= c
    return bytes(b + b"%02X" % bcc + b"\r")


X_SET = {4: "home", 5: "lane", 6: "move", 7: "speed", 11: "sfreq", 13: "pfreq", 15: "weight"}
X_GET = {3: "pos", 8: "home", 9: "lane", 10: "speed", 12: "sfreq", 14: "pfreq", 16: "weight"}
Y_SET = {1: "sspeed0", 2: "sspeed1", 3: "range0", 4: "range1", 10: "move", 11: "sfreq",
         13: "pfreq", 15: "weight", 17: "speed"}
Y_GET = {5: "sspeed0", 6: "sspeed1", 7: "range0", 8: "range1", 9: "pos", 12: "sfreq",
         14: "pfreq", 16: "weight", 18: "speed"}


def driver_get(st, a, what):
    ax = st.axis(a)
    if what == "pos":
        return ax.pos()
    if what == "home":
        return st.x_home
    if what == "lane":
        return st.x_lane
    if what[:-1] == "sspeed":
        return st.scan_speed[int(what[-1])]
    if what[:-1] == "range":
        return st.scan_range[int(what[-1])]
    return getattr(ax, what)


def driver_set(st, a, what, v):
    ax = st.axis(a)
    log("%s driver: %s = %d" % (ax.name, what, v))
    if what == "move":
        ax.move(v, ax.speed)
    elif what == "home":
        st.x_home = v
    elif what == "lane":
        st.x_lane = v
    elif what[:-1] == "sspeed":
        st.scan_speed[int(what[-1])] = v
    elif what[:-1] == "range":
        st.scan_range[int(what[-1])] = v
    else:
        setattr(ax, what, v)


def driver(st, a, dev, f):
    if len(f) != 16 or f[1:4] != b"019" or f[15] != CR:
        return None
    bcc = 0
    for c in f[1:13]:
        bcc ^= c
    try:
        v = int(f[5:13], 16)
        ok = int(f[13:15], 16) == bcc
    except ValueError:
        ok = False
    if not ok:
        log("%s driver: bad frame %r" % ("XY"[a], f))
        return None
    v = v - (1 << 32) if v & 0x80000000 else v
    sets, gets = (X_SET, X_GET) if a == 0 else (Y_SET, Y_GET)
    if f[4:5] == b"1":                           # parameter frame of a set
        if dev["pending"] is not None:
            driver_set(st, a, sets[dev["pending"]], v)
        dev["pending"] = None
        return None
    dev["pending"] = None
    if v in gets:
        return frame(b"1", driver_get(st, a, gets[v]))
    if v in sets:
        dev["pending"] = v
    elif a == 0 and v == 1:                      # home
        st.x.move(st.x_home, st.x.speed)
    elif a == 0 and v == 2:                      # next lane
        st.x.move(st.x.target + st.x_lane, st.x.speed)
    else:
        log("X driver: unknown command %d" % v if a == 0 else "Y driver: unknown command %d" % v)
    return None


def serve(st, dev, data):
    dev["buf"] += data
    out, kind = b"", dev["kind"]
    if kind in ("X", "Y"):
        buf = dev["buf"]
        while True:
            i = buf.find(STX)
            if i < 0:
                buf = b""
                break
            if len(buf) - i < 16:
                buf = buf[i:]
                break
            out += driver(st, "XY".index(kind), dev, buf[i:i + 16]) or b""
            buf = buf[i + 16:]
        dev["buf"] = buf
    elif kind == "shutter":
        for c in dev["buf"].decode("latin-1"):
            if c in "@A":
                st.shutter = "open" if c == "@" else "closed"
                log("shutter: " + st.shutter)
        dev["buf"] = b""
    else:
        *lines, dev["buf"] = dev["buf"].replace(b"\n", b"\r").split(b"\r")
        for line in lines:
            line = line.decode("latin-1").strip()
            if not line:
                continue
            if kind == "Z":
                w = line.split("B=")
                if line.upper().startswith("MOVREL") and len(w) == 2 and w[1].lstrip("-").isdigit():
                    st.z += int(w[1])
                    log("Z: MOVREL %s -> %d" % (w[1], st.z))
                    out += b":"
                else:
                    log("Z: unknown %r" % line)
            else:
                r = controller(st, line)
                if line.upper() not in ("?SSTS", "?STS 0", "?STS 1", "?POS 0", "?POS 1"):
                    log("controller: %s -> %s" % (line, r))
                if r is not None:
                    out += r.encode() + b"\r"
    return out


def main():
    args, ports = sys.argv[1:], {"controller": 1, "z": 2, "shutter": 3, "y": 4, "x": 5}
    folder = "."
    while args:
        a = args.pop(0)
        if a.startswith("--") and a[2:] in ports and args:
            ports[a[2:]] = int(args.pop(0))
        else:
            folder = a
    kinds = {"controller": "controller", "z": "Z", "shutter": "shutter", "y": "Y", "x": "X"}
    if len(set(ports.values())) != len(ports):
        sys.exit("devices.py: two devices on one COM port")
    global TRIGGER
    TRIGGER = os.path.join(folder, "TRIGGER")
    st, devs, links = Stage(), {}, []
    for name, n in ports.items():
        m, s = os.openpty()
        tty.setraw(s)
        link = os.path.join(folder, "COM%d" % n)
        if os.path.islink(link):
            os.unlink(link)
        os.symlink(os.ttyname(s), link)
        links.append(link)
        devs[m] = {"kind": kinds[name], "buf": b"", "pending": None, "slave": s}
        log("%s on %s -> %s" % (name, link, os.ttyname(s)))

    def stop(*_):
        for link in links + [TRIGGER]:
            if os.path.lexists(link):
                os.unlink(link)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    while True:
        for m in select.select(list(devs), [], [])[0]:
            out = serve(st, devs[m], os.read(m, 4096))
            if out:
                os.write(m, out)


if __name__ == "__main__":
    main()
