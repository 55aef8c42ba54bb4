/* Stand-in for the camera maker's C API (the dcam_* functions of dcamapi.dll that
 * src/Form1.Dcam.cs declares), built as $(OUT)/dcamapi.dll. One simulated TDI line-scan camera:
 * W x H sensor with H TDI stages; grey, or colour with DCAMSTUB_COLOR=1 (three interleaved 16-bit
 * samples R,G,B); model string from DCAMSTUB_MODEL (default: one that Form1_Load knows).
 * It looks at a stained test slide that moves along the columns at SPEED sensor rows per second,
 * under a warm lamp with vignetting and column fixed patterns. Area frames show the slide moving,
 * streaked over the exposure. TDI lines follow it at the line rate; with the internal trigger a
 * rate away from SPEED / binning (or the wrong readout direction) smears each line over
 * stages x mismatch rows. An external trigger is paced by the controller's TDI line rate, which
 * devices.py leaves in the file TRIGGER of the working directory with the Y stage direction (a
 * forward run moves the slide the other way), and smears the same way;
 * without that file it counts as encoder-synchronous. Capture mode 2 (dark) sees no light,
 * capture mode 3 (shading) the lamp without the slide; stored in a memory slot, the column means of such a frame are subtracted from
 * (subtract on) or flat-field (shading correction on) later frames, each column being one pixel
 * of the line sensor. Binning averages. The ids are the DCAM_* values of src/Form1.Dcam.cs. */
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define W 4096         /* sensor columns */
#define H 128          /* sensor rows = TDI stages */
#define LY 1024        /* period of the slide along the scan, sensor rows */
#define SPEED 18000.0  /* slide speed, sensor rows per second: the matching line rate at binning 1 */
#define NSLOT 4        /* calibration memory slots, numbered from 1 */

enum { FEAT_EXPOSURETIME = 1, FEAT_GAIN = 2, FEAT_SENSITIVITY = 22 };
enum { PARAM_FEATURE = 1, PARAM_FEATURE_INQ = 2, PARAM_FRAME_READOUT_TIME_INQ = 3 };
enum { MSG_GETPARAM = 1, MSG_SETGETPARAM = 2, OPTION_NEXT = 1, IDSTR_MODEL = 1 };
enum { DT_UINT8 = 1, DT_UINT16 = 2, CAPS = 0x2 | 0x4 | 0x100 | 0x800 | 0x2000 | 0x4000 };
enum { EV_FRAME = 2, EV_CYCLE = 4, EV_STOPPED = 16, USABLE = 0x200 };
enum { P_SENSORMODE = 0x100, P_TRIGSOURCE, P_TRIGPOL, P_TRIGMODE, P_BITS, P_READSPEED, P_READDIR,
       P_CAPMODE, P_BUNDLE, P_LINERATE, P_FRAMEINT, P_SHADING, P_SHADMEM, P_SHADSTORE,
       P_SUBTRACT, P_SUBMEM, P_SUBSTORE, P_GAIN, P_GAINR, P_GAING, P_GAINB, P_COLORTYPE,
       P_WBMODE, P_WBUSER, P_END };
#define NP (P_END - P_SENSORMODE)

typedef struct { uint32_t cbSize, id, iFlag, oFlag; } Hdr;
typedef struct { Hdr hdr; uint32_t featureid, flags; float featurevalue; } Feature;
typedef struct { Hdr hdr; double framereadouttime; } ReadoutInq;
typedef struct { Hdr hdr; uint32_t featureid, capflags; float min, max, step, def; uint16_t units[16]; } FeatureInq;
typedef struct { int cbSize, iProp, option, iReserved1, attribute, iGroup, iUnit, attribute2;
                 double valuemin, valuemax, valuestep, valuedefault;
                 int nMaxChannel, iReserved3, nMaxView, nElements, arrayBase, stepElement; } PropAttr;
typedef struct { int cbSize, iProp; double value; char *text; int textbytes; } PropText;
typedef struct { int cx, cy; } Size;

/* name, colour camera only, value list (n entries) or range min..max on a grid of step, default */
typedef struct { const char *name; int colour, n; double v[3]; const char *t[3]; double min, max, step, def; } Prop;
static Prop props[NP] = {
    { "SENSOR MODE", 0, 3, { 1, 4, 10 }, { "AREA", "TDI", "TDI LOWRATE" }, 0, 0, 0, 1 },
    { "TRIGGER SOURCE", 0, 2, { 1, 2 }, { "INTERNAL", "EXTERNAL" }, 0, 0, 0, 1 },
    { "TRIGGER POLARITY", 0, 2, { 0, 1 }, { "NEGATIVE", "POSITIVE" }, 0, 0, 0, 1 },
    { "TRIGGER MODE", 0, 2, { 1, 2 }, { "NORMAL", "START" }, 0, 0, 0, 1 },
    { "BITS PER CHANNEL", 0, 3, { 8, 12, 16 }, { "8 BIT", "12 BIT", "16 BIT" }, 0, 0, 0, 16 },
    { "READOUT SPEED", 0, 3, { 1, 2, 3 }, { "SLOW", "NORMAL", "FAST" }, 0, 0, 0, 3 },
    { "READOUT DIRECTION", 0, 2, { 1, 2 }, { "FORWARD", "BACKWARD" }, 0, 0, 0, 1 },
    { "CAPTURE MODE", 0, 3, { 1, 2, 3 }, { "NORMAL", "DARK CALIBRATION", "SHADING CALIBRATION" }, 0, 0, 0, 1 },
    { "LINE BUNDLE HEIGHT", 0, 0, { 0 }, { 0 }, 8, 1024, 8, 128 },
    { "INTERNAL LINE RATE", 0, 0, { 0 }, { 0 }, 0, 0, 1, 20000 },  /* range from mode and speed */
    { "INTERNAL FRAME INTERVAL", 0, 0, { 0 }, { 0 }, 0, 0, 0, 0 }, /* read-only */
    { "SHADING CORRECTION", 0, 2, { 1, 2 }, { "OFF", "ON" }, 0, 0, 0, 1 },
    { "SHADING CALIB DATA MEMORY", 0, 0, { 0 }, { 0 }, 1, NSLOT, 1, 1 },
    { "STORE SHADING CALIB DATA TO MEMORY", 0, 0, { 0 }, { 0 }, 1, NSLOT, 1, 1 },
    { "SUBTRACT", 0, 2, { 1, 2 }, { "OFF", "ON" }, 0, 0, 0, 1 },
    { "SUBTRACT IMAGE MEMORY", 0, 0, { 0 }, { 0 }, 1, NSLOT, 1, 1 },
    { "STORE SUBTRACT IMAGE TO MEMORY", 0, 0, { 0 }, { 0 }, 1, NSLOT, 1, 1 },
    { "CONTRAST GAIN", 0, 0, { 0 }, { 0 }, 0, 255, 1, 0 },
    { "CONTRAST GAIN R", 1, 0, { 0 }, { 0 }, 0, 255, 1, 0 },
    { "CONTRAST GAIN G", 1, 0, { 0 }, { 0 }, 0, 255, 1, 0 },
    { "CONTRAST GAIN B", 1, 0, { 0 }, { 0 }, 0, 255, 1, 0 },
    { "COLOR TYPE", 1, 2, { 2, 3 }, { "RGB", "BGR" }, 0, 0, 0, 2 },
    { "WHITE BALANCE MODE", 1, 3, { 1, 2, 4 }, { "OFF", "AUTO", "USER" }, 0, 0, 0, 1 },
    { "WHITE BALANCE USER PRESET", 1, 0, { 0 }, { 0 }, 1, 4, 1, 4 },
};

typedef struct { int ok, w; float v[3 * W], mean[3]; } Cal;   /* column means, fractions of full scale */

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
static int inited, opened, colour, nch, binning = 1, sens;
static double val[NP], expo = 0.004, tmean[3];
static const double tint[3] = { 1.0, 0.85, 0.6 };   /* lamp colour seen by R, G, B */
static char model[64];
static int32_t *cum;                  /* per channel (LY+1) x W running sums of the slide x 60000 */
static int cum_nch;                   /* the channels cum was built for */
static float ill[W], off[W];          /* lamp x vignetting x pixel gain, dark offset per column */
static Cal shade[NSLOT], dark[NSLOT], pshade, pdark;
/* capture: geometry latched at allocframe, frames in a ring of nframes */
static int snap, nframes, capturing, delivered, newest, fcx, fcy, fspp, fu8, fbits, ftdi;
static double tnext;
static unsigned char **frames;

#define V(p) val[(p) - P_SENSORMODE]
static double now(void) { struct timespec ts; clock_gettime(CLOCK_REALTIME, &ts); return ts.tv_sec + ts.tv_nsec * 1e-9; }
static double rnd(unsigned *s) { *s ^= *s << 13; *s ^= *s >> 17; *s ^= *s << 5; return *s / 4294967296.0; }
static int tdi(void) { return V(P_SENSORMODE) != 1; }
static double maxrate(void) { return V(P_SENSORMODE) == 10 ? 15400 : 50000 * V(P_READSPEED) / 3; }
static double minrate(void) { return V(P_SENSORMODE) == 10 ? 500 : 1000; }
static double readout(void) { return tdi() ? V(P_BUNDLE) / V(P_LINERATE) : H / binning / maxrate(); }
static double exposure(void) { return tdi() ? H / V(P_LINERATE) : expo; }
static double interval(void) { return tdi() ? readout() : fmax(expo, readout()); }
static void datasize(int *cx, int *cy) { *cx = W / binning; *cy = tdi() ? (int)V(P_BUNDLE) : H / binning; }

static void build_slide(void)   /* stained cells (darker nuclei) and ruled lines on grainy glass */
{
    float *t = malloc(sizeof(float) * 3 * LY * W);
    unsigned s = 2463534242u;
    int i, x, y, c, k;
    for (i = 0; i < LY * W; i++)   /* glass with a fine grain */
        t[i] = t[i + LY * W] = t[i + 2 * LY * W] = (float)(0.85 + 0.1 * rnd(&s));
    for (k = 0; k < 900; k++) {
        double cx = rnd(&s) * W, cy = rnd(&s) * LY, r = 4 + 34 * rnd(&s) * rnd(&s), hue = rnd(&s);
        double a[3] = { 0.1 * hue + 0.6 * (1 - hue), 0.6 * hue + 0.55 * (1 - hue), 0.3 * hue + 0.15 * (1 - hue) };
        for (y = (int)(cy - r); y <= cy + r; y++)
            for (x = (int)fmax(0, cx - r); x <= fmin(W - 1, cx + r); x++) {
                double d2 = (x - cx) * (x - cx) + (y - cy) * (y - cy), f = d2 < r * r / 4 ? 1 : 0.4;
                if (d2 < r * r)
                    for (c = 0; c < 3; c++) t[((size_t)c * LY + (y + LY) % LY) * W + x] *= 1 - f * a[c];
            }
    }
    for (y = 0; y < LY; y++)
        for (x = 0; x < W; x++)
            if (y % 256 < 2 || x % 512 < 2)
                for (c = 0; c < 3; c++) t[((size_t)c * LY + y) * W + x] *= 0.3f;
    free(cum);
    cum_nch = nch;
    cum = calloc((size_t)nch * (LY + 1) * W, sizeof *cum);
    for (c = 0; c < nch; c++) {
        int32_t *p = cum + (size_t)c * (LY + 1) * W;
        double sum = 0;
        for (y = 0; y < LY; y++)
            for (x = 0; x < W; x++) {
                float *q = t + (size_t)y * W + x, v = colour ? q[(size_t)c * LY * W]
                         : 0.3f * q[0] + 0.59f * q[(size_t)LY * W] + 0.11f * q[(size_t)2 * LY * W];
                p[(size_t)(y + 1) * W + x] = p[(size_t)y * W + x] + (int32_t)(v * 60000);
                sum += v;
            }
        tmean[c] = sum / ((double)LY * W);
    }
    free(t);
    for (x = 0; x < W; x++) {
        double u = (x - W / 2.0) / (W / 2.0);
        ill[x] = (float)((1 - 0.35 * u * u) * (1 + 0.05 * (rnd(&s) - 0.5)));
        off[x] = (float)(0.03 + 0.02 * rnd(&s));
    }
}

/* running sum of channel row data at scene row y (any real y; the slide repeats every LY rows) */
typedef struct { double k, f; size_t y; } Pos;
static Pos pos(double y) { Pos p; double fl = floor(y); p.f = y - fl; p.k = floor(fl / LY); p.y = (size_t)(fl - p.k * LY); return p; }
static double csum(const int32_t *P, Pos p, int x)
{
    const int32_t *r = P + p.y * W + x;
    return p.k * P[(size_t)LY * W + x] + r[0] + p.f * (r[W] - r[0]);
}

static double trigger_rate(int *dir)   /* lines per second of the external trigger, 0 if none */
{
    double r = 0;
    FILE *f = fopen("TRIGGER", "r");
    if (f) { if (fscanf(f, "%lf %d", &r, dir) != 2) r = 0; fclose(f); }
    return r;
}

static void render(unsigned char *buf, double tf)   /* the frame completed at time tf */
{
    int cx = fcx, cy = fcy, b = W / fcx, x, c, i, mode = (int)V(P_CAPMODE), bgr = colour && V(P_COLORTYPE) == 3;
    int sdir = 1;   /* a forward stage run (0) moves the slide the other way: BACKWARD readout matches */
    double trig = ftdi && V(P_TRIGSOURCE) == 2 ? trigger_rate(&sdir) : 0;
    double fs = (1 << fbits) - 1, rate = trig > 0 ? trig : V(P_LINERATE), e = ftdi ? H / rate : expo, L, m[3], il[W], of[W];
    double light = mode == 2 ? 0 : 0.25 * e / 0.0064 * (1 + sens / 16.0) * (1 + V(P_GAIN) / 64);
    unsigned s = (unsigned)delivered * 2654435761u + 1;
    Cal *sub = V(P_SUBTRACT) == 2 && mode == 1 ? &dark[(int)V(P_SUBMEM) - 1] : NULL;
    Cal *sh = V(P_SHADING) == 2 && mode == 1 ? &shade[(int)V(P_SHADMEM) - 1] : NULL;
    Cal *cal = mode == 2 ? &pdark : mode == 3 ? &pshade : NULL;
    if (ftdi && (V(P_TRIGSOURCE) == 1 || trig > 0))   /* charge moves b rows per line, the slide SPEED / rate */
        L = b + (double)H / b * fabs(SPEED / rate - (V(P_READDIR) == (trig > 0 && sdir == 0 ? 2 : 1) ? b : -b));
    else
        L = ftdi ? b : b + SPEED * e;
    for (c = 0; c < nch; c++) {
        int wb = (int)V(P_WBMODE);
        double g = colour ? tint[c] * (1 + V(P_GAINR + c) / 64) : 1, r = tint[1] / tint[c];
        m[c] = g * (!colour || wb == 1 ? 1 : wb == 2 ? r * tmean[1] / tmean[c] : pow(r, V(P_WBUSER) / 4));
    }
    if (cal) { memset(cal, 0, sizeof *cal); cal->w = cx; }
    for (x = 0; x < cx; x++)
        for (il[x] = of[x] = 0, i = x * b; i < x * b + b; i++) il[x] += ill[i] / b, of[x] += off[i] / b;
    for (i = 0; i < cy; i++) {
        double a = ftdi ? SPEED * (tf - (cy - 1 - i) / rate) : i * b + SPEED * (tf - e);
        Pos pa = pos(a), pb = pos(a + L);
        for (x = 0; x < cx; x++) {
            int k;
            for (c = 0; c < nch; c++) {
                const int32_t *P = cum + (size_t)c * (LY + 1) * W;
                double tr = 0, v, n;
                if (mode == 3) tr = b;
                else for (k = x * b; k < x * b + b; k++) tr += (csum(P, pb, k) - csum(P, pa, k)) / (L * 60000);
                v = light * il[x] * m[c] * tr / b;
                n = (rnd(&s) + rnd(&s) - 1) * 2.45 * sqrt(v / 100000 + 1e-7);
                v = fmin(1, fmax(0, v + n + of[x]));
                if (cal) cal->v[c * W + x] += (float)(v / cy);
                if (sub && sub->ok) v = fmax(0, v - sub->v[c * W + x * sub->w / cx]);
                if (sh && sh->ok) v = fmin(1, v * sh->mean[c] / fmax(1e-6, sh->v[c * W + x * sh->w / cx]));
                k = (i * cx + x) * nch + (bgr ? 2 - c : c);
                if (fu8) buf[k] = (unsigned char)lround(v * fs);
                else ((uint16_t *)buf)[k] = (uint16_t)lround(v * fs);
            }
        }
    }
    if (cal) {
        for (c = 0; c < nch; c++)
            for (x = 0; x < cx; x++) cal->mean[c] += cal->v[c * W + x] / cx;
        cal->ok = 1;
    }
}

static const Prop *prop(int id) { return id >= P_SENSORMODE && id < P_END && (!props[id - P_SENSORMODE].colour || colour) ? &props[id - P_SENSORMODE] : NULL; }
static void range(int id, const Prop *p, double *mn, double *mx)
{
    *mn = p->n ? p->v[0] : p->min;
    *mx = p->n ? p->v[p->n - 1] : p->max;
    if (id == P_LINERATE) { *mn = minrate(); *mx = maxrate(); }
}
static int setprop(int id, double v)
{
    const Prop *p = prop(id);
    double mn, mx;
    int i, ok = 0;
    if (!p || id == P_FRAMEINT) return 0;
    range(id, p, &mn, &mx);
    for (i = 0; i < p->n; i++) ok |= v == p->v[i];
    if (!p->n) ok = v >= mn && v <= mx && fabs(remainder(v - mn, p->step)) < 1e-9;
    if (!ok) return 0;
    if ((id == P_SHADING && v == 2 && !shade[(int)V(P_SHADMEM) - 1].ok) || (id == P_SUBTRACT && v == 2 && !dark[(int)V(P_SUBMEM) - 1].ok)
        || (id == P_SHADSTORE && !pshade.ok) || (id == P_SUBSTORE && !pdark.ok))
        return 0;   /* nothing to correct with / no calibration frame captured yet */
    if (id == P_SHADSTORE) shade[(int)v - 1] = pshade;
    if (id == P_SUBSTORE) dark[(int)v - 1] = pdark;
    V(id) = v;
    if (id == P_SENSORMODE || id == P_READSPEED) V(P_LINERATE) = fmin(maxrate(), fmax(minrate(), V(P_LINERATE)));
    return 1;
}

#define CAM(h) if (!opened || (h) != 1) return 0
#define LOCKED(expr) { int r_; pthread_mutex_lock(&mu); r_ = (expr); pthread_mutex_unlock(&mu); return r_; }

int dcam_init(void *inst, int64_t *count, void *reserved)
{
    const char *m = getenv("DCAMSTUB_MODEL"), *c = getenv("DCAMSTUB_COLOR");
    snprintf(model, sizeof model, "%s", m && *m ? m : "C10000-401");
    colour = c && atoi(c) == 1;
    nch = colour ? 3 : 1;
    props[P_BITS - P_SENSORMODE].n = colour ? 2 : 3;     /* the colour camera has 8 or 12 bits */
    props[P_BITS - P_SENSORMODE].def = colour ? 12 : 16;
    inited = 1;
    if (count) *count = 1;
    return 1;
}
int dcam_uninit(void *inst, void *reserved) { if (opened) return 0; inited = 0; return 1; }
int dcam_open(int *h, int index, void *reserved)
{
    int i;
    if (!inited || opened || index != 0 || !h) return 0;
    if (!cum || cum_nch != nch) build_slide();
    for (i = 0; i < NP; i++) val[i] = props[i].def;
    binning = 1, sens = 0, expo = 0.004;
    memset(shade, 0, sizeof shade), memset(dark, 0, sizeof dark), pshade.ok = pdark.ok = 0;
    opened = 1;
    *h = 1;
    return 1;
}
int dcam_close(int h) { CAM(h); if (frames) return 0; opened = 0; return 1; }
int dcam_getmodelinfo(int index, int id, char *buf, int bytes)
{
    if (!inited || index != 0 || id != IDSTR_MODEL || !buf || bytes <= 0) return 0;
    snprintf(buf, bytes, "%s", model);
    return 1;
}
int dcam_getcapability(int h, int *cap, int kind) { CAM(h); if (kind != 0) return 0; *cap = CAPS; return 1; }
int dcam_getdatasize(int h, Size *s) { CAM(h); pthread_mutex_lock(&mu); datasize(&s->cx, &s->cy); pthread_mutex_unlock(&mu); return 1; }
/* samples are as wide as the deepest bit setting needs; fewer bits narrow the range only */
static int wide(void) { const Prop *p = &props[P_BITS - P_SENSORMODE]; return p->v[p->n - 1] > 8; }
int dcam_getdatatype(int h, int *t) { CAM(h); *t = wide() ? DT_UINT16 : DT_UINT8; return 1; }
int dcam_getbitstype(int h, int *t) { CAM(h); *t = colour ? 2 : 1; return 1; }
int dcam_getdatarange(int h, int *max, int *min) { CAM(h); *max = (1 << (int)V(P_BITS)) - 1; if (min) *min = 0; return 1; }
int dcam_getbinning(int h, int *f) { CAM(h); *f = binning; return 1; }
int dcam_setbinning(int h, int f) { CAM(h); if (f != 1 && f != 2 && f != 4) return 0; LOCKED((binning = f) > 0) }
int dcam_getexposuretime(int h, double *s) { CAM(h); pthread_mutex_lock(&mu); *s = exposure(); pthread_mutex_unlock(&mu); return 1; }
/* in TDI the exposure is stages / line rate; a set exposure is the area-mode one */
int dcam_setexposuretime(int h, double s) { CAM(h); if (!(s >= 1e-5 && s <= 10)) return 0; LOCKED((expo = s) > 0) }
int dcam_gettriggerpolarity(int h, int *p) { CAM(h); *p = (int)V(P_TRIGPOL); return 1; }
int dcam_settriggerpolarity(int h, int p) { CAM(h); LOCKED(setprop(P_TRIGPOL, p)) }

static int feature(int id, FeatureInq *q, float *value)   /* range into q, or current value */
{
    double mn = 1e-5, mx = 10, step = 1e-6, def = 0.004, cur = expo;
    if (id == FEAT_EXPOSURETIME && tdi()) mn = H / maxrate(), mx = H / minrate(), step = 0, def = H / 20000.0, cur = exposure();
    else if (id == FEAT_GAIN) mn = 0, mx = 255, step = 1, def = 0, cur = V(P_GAIN);
    else if (id == FEAT_SENSITIVITY) mn = 0, mx = 255, step = 1, def = 0, cur = sens;
    else if (id != FEAT_EXPOSURETIME) return 0;
    if (q) q->min = (float)mn, q->max = (float)mx, q->step = (float)step, q->def = (float)def, q->capflags = 1;
    if (value) *value = (float)cur;
    return 1;
}
static int extended(int cmd, Hdr *hd, unsigned size)
{
    Feature *f = (Feature *)hd;
    if (size < sizeof *hd || hd->cbSize > size) return 0;
    hd->oFlag = 0;
    switch (hd->id) {
    case PARAM_FRAME_READOUT_TIME_INQ:
        if (size < sizeof(ReadoutInq)) return 0;
        ((ReadoutInq *)hd)->framereadouttime = readout();
        return 1;
    case PARAM_FEATURE_INQ:
        return size >= sizeof(FeatureInq) && feature(((FeatureInq *)hd)->featureid, (FeatureInq *)hd, NULL);
    case PARAM_FEATURE:
        if (size < sizeof(Feature)) return 0;
        if (cmd == MSG_SETGETPARAM) {
            double v = f->featurevalue;
            if (f->featureid == FEAT_EXPOSURETIME && v >= 1e-5 && v <= 10) expo = v;
            else if (f->featureid == FEAT_GAIN && !setprop(P_GAIN, v)) return 0;
            else if (f->featureid == FEAT_SENSITIVITY && v >= 0 && v <= 255 && v == floor(v)) sens = (int)v;
            else if (f->featureid != FEAT_GAIN) return 0;
        } else if (cmd != MSG_GETPARAM) return 0;
        return feature(f->featureid, NULL, &f->featurevalue);
    }
    return 0;
}
int dcam_extended(int h, int cmd, void *param, unsigned size) { CAM(h); if (!param) return 0; LOCKED(extended(cmd, param, size)) }

int dcam_getpropertyattr(int h, PropAttr *a)
{
    const Prop *p;
    CAM(h);
    if (!a || !(p = prop(a->iProp))) return 0;
    pthread_mutex_lock(&mu);
    a->attribute = a->iProp == P_FRAMEINT ? 0 : USABLE;
    range(a->iProp, p, &a->valuemin, &a->valuemax);
    a->valuestep = p->n ? 1 : p->step;
    a->valuedefault = p->def;
    a->nMaxChannel = a->nMaxView = 1;
    pthread_mutex_unlock(&mu);
    return 1;
}
int dcam_getpropertyvalue(int h, int id, double *v)
{
    CAM(h);
    if (!prop(id) || !v) return 0;
    pthread_mutex_lock(&mu);
    *v = id == P_FRAMEINT ? interval() : V(id);
    pthread_mutex_unlock(&mu);
    return 1;
}
int dcam_setpropertyvalue(int h, int id, double v) { CAM(h); LOCKED(setprop(id, v)) }
int dcam_querypropertyvalue(int h, int id, double *v, int option)
{
    const Prop *p = prop(id);
    double mn, mx, n;
    int i;
    CAM(h);
    if (!p || !v || option != OPTION_NEXT || id == P_FRAMEINT) return 0;
    for (i = 0; i < p->n; i++)
        if (p->v[i] > *v) { *v = p->v[i]; return 1; }
    if (p->n) return 0;
    range(id, p, &mn, &mx);
    n = mn + (floor((*v - mn) / p->step + 1e-9) + 1) * p->step;
    if (n > mx + 1e-9) return 0;
    *v = fmax(n, mn);
    return 1;
}
int dcam_getpropertyvaluetext(int h, PropText *t)
{
    const Prop *p;
    int i;
    CAM(h);
    if (!t || !t->text || t->textbytes <= 0 || !(p = prop(t->iProp))) return 0;
    for (i = 0; i < p->n; i++)
        if (p->v[i] == t->value) { snprintf(t->text, t->textbytes, "%s", p->t[i]); return 1; }
    if (p->n) return 0;
    snprintf(t->text, t->textbytes, "%g", t->value);
    return 1;
}
int dcam_getpropertyname(int h, int id, char *buf, int bytes)
{
    CAM(h);
    if (!prop(id) || !buf || bytes <= 0) return 0;
    snprintf(buf, bytes, "%s", prop(id)->name);
    return 1;
}

/* capture */
int dcam_precapture(int h, int mode) { CAM(h); if (capturing || (mode != 0 && mode != 1)) return 0; snap = mode == 0; return 1; }
int dcam_allocframe(int h, int n)
{
    int i;
    CAM(h);
    if (frames || n < 1) return 0;
    pthread_mutex_lock(&mu);
    datasize(&fcx, &fcy);
    fspp = nch, fbits = (int)V(P_BITS), fu8 = !wide(), ftdi = tdi();
    frames = calloc(n, sizeof *frames);
    for (i = 0; i < n; i++) frames[i] = malloc((size_t)fcx * fcy * fspp * 2);   /* room for 16 bits */
    nframes = n, delivered = 0, newest = -1;
    pthread_mutex_unlock(&mu);
    return 1;
}
int dcam_freeframe(int h)
{
    int i;
    CAM(h);
    if (capturing || !frames) return 0;
    for (i = 0; i < nframes; i++) free(frames[i]);
    free(frames);
    frames = NULL, nframes = 0, newest = -1;
    return 1;
}
int dcam_capture(int h)
{
    CAM(h);
    if (!frames || capturing) return 0;
    pthread_mutex_lock(&mu);
    capturing = 1, delivered = 0, newest = -1;
    tnext = now() + interval();
    pthread_mutex_unlock(&mu);
    return 1;
}
int dcam_idle(int h)
{
    CAM(h);
    pthread_mutex_lock(&mu);
    capturing = 0;
    pthread_cond_broadcast(&cv);
    pthread_mutex_unlock(&mu);
    return 1;
}
/* the next frame is made once it is due; a late caller gets it at once, so TDI frames join up */
int dcam_wait(int h, int *ev, int timeout, void *reserved)
{
    double deadline = now() + timeout / 1000.0, t;
    struct timespec ts;
    int mask = *ev, r = 0;
    CAM(h);
    pthread_mutex_lock(&mu);
    for (;;) {
        if (capturing && snap && delivered >= nframes) capturing = 0;   /* a snap ends by itself */
        if (!capturing && (mask & EV_STOPPED)) { *ev = EV_STOPPED; r = 1; break; }
        t = now();
        if (capturing && (mask & (EV_FRAME | EV_CYCLE)) && t >= tnext) {
            newest = delivered % nframes;
            render(frames[newest], tnext);
            delivered++;
            tnext += interval();
            *ev = (mask & EV_FRAME) ? EV_FRAME : EV_CYCLE;
            r = 1;
            break;
        }
        if (t >= deadline) break;
        t = capturing && (mask & (EV_FRAME | EV_CYCLE)) ? fmin(deadline, tnext) : deadline;
        ts.tv_sec = (time_t)t, ts.tv_nsec = (long)((t - floor(t)) * 1e9);
        pthread_cond_timedwait(&cv, &mu, &ts);
    }
    pthread_mutex_unlock(&mu);
    return r;
}
int dcam_lockdata(int h, void **top, int *rowbytes, int frame)
{
    CAM(h);
    if (!frames || !top || newest < 0 || frame < -1 || frame >= nframes || (frame >= 0 && frame >= delivered)) return 0;
    *top = frames[frame < 0 ? newest : frame];
    if (rowbytes) *rowbytes = fcx * fspp * (fu8 ? 1 : 2);
    return 1;
}
int dcam_unlockdata(int h) { CAM(h); return frames != NULL; }
int dcam_gettransferinfo(int h, int *newestframe, int *count) { CAM(h); *newestframe = newest; *count = delivered; return 1; }
