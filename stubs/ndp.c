/* Stand-in for the slide file libraries: built as NDPRead.DLL (reader) and, with -DNDP_WRITE,
 * as NDPWrite.DLL (writer), only with the calls the program makes. Its own plain file layout:
 * the magic "NDPSTUB1", the SLIDEINFOA the writer was given, the number of rows stored, then the
 * image rows top-down, packed, in the sample size of the pixel format.
 * Reader frame (physical units, nm): the slide's centre is (nPhysicalX, nPhysicalY), a row is
 * dPhysicalPixelHeight high (rounded to even); VMU slides keep 20 lead-in rows above the image. A
 * region is whole rows of the size given by SetCameraResolution, addressed by its centre, and is
 * returned bottom-up. Errors leave a text for GetLastErrorMessage(A). */
#include <errno.h>
#include <limits.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/types.h>

#define MAGIC "NDPSTUB1"
#define FMT_NDPI 17
#define FMT_VMU 33
#define VMU_LEADIN 20

typedef struct {            /* SLIDEINFOA as the program marshals it (576 bytes) */
    unsigned nSize;
    int nSlideFormat, nPixelFormat, nPixelWidth, nPixelHeight;
    float fSourceLens;
    double dPhysicalPixelWidth, dPhysicalPixelHeight;
    int nPhysicalX, nPhysicalY, nPhysicalZ;
    float fRotation;
    char strReference[500];
    int nPlanes, nPlaneStep, nPlaneOffset, nPyramidalRatio;
} SLIDEINFOA;

typedef struct { char magic[8]; SLIDEINFOA info; int nRows, reserved; } HEADER;

static char err[600];

static int fail(const char *fmt, ...)
{
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(err, sizeof err, fmt, ap);
    va_end(ap);
    return 0;
}

/* Channels and bytes per sample of a pixel format: 2 (NDPi) and 1 are 8-bit colour, 3 16-bit
 * colour, 17 8-bit grey, 18 16-bit grey. */
static int channels(int fmt) { return fmt == 1 || fmt == 2 || fmt == 3 ? 3 : fmt == 17 || fmt == 18 ? 1 : 0; }
static int sample_bytes(int fmt) { return fmt == 3 || fmt == 18 ? 2 : 1; }
static long row_bytes(const SLIDEINFOA *i) { return (long)i->nPixelWidth * channels(i->nPixelFormat) * sample_bytes(i->nPixelFormat); }

#ifdef NDP_WRITE

#define MAXSLIDES 16
static struct { FILE *f; HEADER h; int plane; } slides[MAXSLIDES];   /* plane: -1 none, 0 open, 1 closed */

int CreateSlideA(const char *path, const SLIDEINFOA *info)
{
    int n;
    FILE *f;
    for (n = 0; n < MAXSLIDES && slides[n].f; n++) ;
    if (!info)
        return fail("No slide information given.");
    if (info->nSlideFormat != FMT_NDPI && info->nSlideFormat != FMT_VMU)
        return fail("Unknown slide format %d.", info->nSlideFormat);
    if (!channels(info->nPixelFormat) || (info->nSlideFormat == FMT_NDPI && info->nPixelFormat != 2))
        return fail("Pixel format %d is not supported for slide format %d.", info->nPixelFormat, info->nSlideFormat);
    if (info->nPixelWidth <= 0 || info->nPixelHeight <= 0)
        return fail("Invalid image size %d x %d.", info->nPixelWidth, info->nPixelHeight);
    if (n == MAXSLIDES)
        return fail("Too many slides open.");
    if (!path || !(f = fopen(path, "wb")))
        return fail("Cannot create the slide file %s: %s", path ? path : "(null)", strerror(errno));
    memset(&slides[n].h, 0, sizeof slides[n].h);
    memcpy(slides[n].h.magic, MAGIC, 8);
    slides[n].h.info = *info;
    if (fwrite(&slides[n].h, sizeof slides[n].h, 1, f) != 1) {
        fclose(f);
        return fail("Cannot write the slide file %s: %s", path, strerror(errno));
    }
    slides[n].f = f;
    slides[n].plane = -1;
    return n + 1;
}

static int slide(int h)
{
    if (h < 1 || h > MAXSLIDES || !slides[h - 1].f)
        return fail("Invalid slide handle %d.", h), -1;
    return h - 1;
}

int CreatePlane(int h, int *plane)
{
    int n = slide(h);
    if (n < 0)
        return 0;
    if (slides[n].plane >= 0)
        return fail("The slide has its plane already (one plane per slide).");
    slides[n].plane = 0;
    if (plane)
        *plane = 0;
    return 1;
}

int AddStrip(int h, const void *data, int rows, int rowBytes)
{
    int n = slide(h);
    HEADER *hd;
    if (n < 0)
        return 0;
    hd = &slides[n].h;
    if (slides[n].plane != 0)
        return fail("No open plane to add a strip to.");
    if (rowBytes != row_bytes(&hd->info))
        return fail("A row of %d bytes was given; %d pixels of format %d take %ld.",
                    rowBytes, hd->info.nPixelWidth, hd->info.nPixelFormat, row_bytes(&hd->info));
    if (!data || rows <= 0 || rows > hd->info.nPixelHeight - hd->nRows)
        return fail("A strip of %d rows does not fit: %d of %d rows are written.", rows, hd->nRows, hd->info.nPixelHeight);
    if (fwrite(data, rowBytes, rows, slides[n].f) != (size_t)rows)
        return fail("Cannot write the strip: %s", strerror(errno));
    hd->nRows += rows;
    return 1;
}

int ClosePlane(int h)
{
    int n = slide(h);
    if (n < 0)
        return 0;
    if (slides[n].plane != 0)
        return fail("No open plane to close.");
    if (slides[n].h.nRows != slides[n].h.info.nPixelHeight)
        return fail("The plane holds %d of %d rows.", slides[n].h.nRows, slides[n].h.info.nPixelHeight);
    slides[n].plane = 1;
    return 1;
}

int CloseSlide(int h)
{
    int n = slide(h), ok;
    if (n < 0)
        return 0;
    ok = fseek(slides[n].f, 0, SEEK_SET) == 0 && fwrite(&slides[n].h, sizeof slides[n].h, 1, slides[n].f) == 1;
    ok = (fclose(slides[n].f) == 0) && ok;
    slides[n].f = NULL;
    return ok ? 1 : fail("Cannot finish the slide file: %s", strerror(errno));
}

const char *GetLastErrorMessageA(void) { return err; }

#else

static int camWidth, camHeight;

/* Reads and checks the header of a complete slide file; returns the open file or NULL. */
static FILE *open_slide(const char *path, HEADER *h)
{
    FILE *f = path ? fopen(path, "rb") : NULL;
    if (!f)
        return fail("Cannot open the slide file %s: %s", path ? path : "(null)", strerror(errno)), NULL;
    if (fread(h, sizeof *h, 1, f) != 1 || memcmp(h->magic, MAGIC, 8) || !channels(h->info.nPixelFormat)
        || h->info.nPixelWidth <= 0 || h->info.nPixelHeight <= 0) {
        fclose(f);
        return fail("%s is not a slide file of this format.", path), NULL;
    }
    if (h->nRows != h->info.nPixelHeight) {
        fclose(f);
        return fail("%s is incomplete: it holds %d of %d rows.", path, h->nRows, h->info.nPixelHeight), NULL;
    }
    return f;
}

static int done(FILE *f, int result)
{
    fclose(f);
    return result;
}

static int info(const char *path, HEADER *h)
{
    FILE *f = open_slide(path, h);
    return f ? done(f, 1) : 0;
}

/* Physical units per row: the row height rounded to an even number, so half a region is whole. */
static int ratio(const HEADER *h)
{
    double r = h->info.dPhysicalPixelHeight / 2 + 0.5;
    return r < 1 ? 2 : r > 1e6 ? 2000000 : 2 * (int)r;
}

int GetMap(const char *path, int *x, int *y, int *lens, int *res, void *buf, int *size, int *w, int *h)
{
    HEADER hd;
    if (!info(path, &hd))
        return 0;
    *x = hd.info.nPhysicalX;
    *y = hd.info.nPhysicalY;
    *lens = (int)hd.info.fSourceLens;
    *res = ratio(&hd);
    *size = 0;                  /* this layout keeps no map image */
    *w = hd.info.nPixelWidth;
    *h = hd.info.nPixelHeight;
    return 1;
}

int GetSourcePixelSize(const char *path, int *w, int *h)
{
    HEADER hd;
    if (!info(path, &hd))
        return 0;
    *w = hd.info.nPixelWidth;
    *h = hd.info.nPixelHeight;
    return 1;
}

/* Bits per pixel: 16-bit samples carry 12 significant bits (36 colour, 12 grey). */
int GetImageBitDepth(const char *path)
{
    HEADER hd;
    if (!info(path, &hd))
        return 0;
    return channels(hd.info.nPixelFormat) * (sample_bytes(hd.info.nPixelFormat) == 2 ? 12 : 8);
}

int GetNoChannels(const char *path)
{
    HEADER hd;
    return info(path, &hd) ? channels(hd.info.nPixelFormat) : 0;
}

int GetImageHeight(const char *path)
{
    HEADER hd;
    long long m;
    if (!info(path, &hd))
        return 0;
    m = (long long)hd.info.nPixelHeight * ratio(&hd);
    return m > INT_MAX ? fail("The physical height of %s exceeds the int range.", path) : (int)m;
}

float GetSourceLens(const char *path)
{
    HEADER hd;
    return info(path, &hd) ? hd.info.fSourceLens : 0;
}

int SetCameraResolution(int w, int h)
{
    if (w <= 0 || h <= 0)
        return fail("Invalid camera resolution %d x %d.", w, h);
    camWidth = w;
    camHeight = h;
    return 1;
}

int GetImageDataInSourceBitDepth(const char *path, int x, int y, int z, float lens, int *lensNo, int *res,
                                 void *buf, int *size)
{
    HEADER hd;
    FILE *f = open_slide(path, &hd);
    long long rb, need, r, top, d, row0;
    int j;
    if (!f)
        return 0;
    rb = row_bytes(&hd.info);
    need = rb * camHeight;
    r = ratio(&hd);
    top = hd.info.nPhysicalY - (long long)hd.info.nPixelHeight * r / 2 + (hd.info.nSlideFormat == FMT_VMU ? VMU_LEADIN * r : 0);
    d = y - top - camHeight * r / 2 + r / 2;                   /* first row, rounded */
    row0 = d >= 0 ? d / r : -((r - 1 - d) / r);
    if (camWidth != hd.info.nPixelWidth || need > INT_MAX)
        return done(f, fail("A region of %d x %d pixels does not fit the slide width %d.", camWidth, camHeight, hd.info.nPixelWidth));
    if (row0 < 0 || row0 + camHeight > hd.info.nPixelHeight)
        return done(f, fail("The region of rows %lld to %lld lies outside the slide's %d rows.", row0, row0 + camHeight - 1, hd.info.nPixelHeight));
    if (buf && *size < need)
        return done(f, fail("A buffer of %d bytes was given; the region takes %lld.", *size, need));
    for (j = 0; buf && j < camHeight; j++)                     /* bottom-up: last region row first */
        if (fseeko(f, (off_t)(sizeof hd + (row0 + camHeight - 1 - j) * rb), SEEK_SET)
            || fread((char *)buf + j * rb, rb, 1, f) != 1)
            return done(f, fail("Cannot read %s: %s", path, ferror(f) ? strerror(errno) : "the file is too short"));
    *lensNo = (int)hd.info.fSourceLens;
    *res = (int)r;
    *size = (int)need;
    return done(f, 1);
}

const char *GetLastErrorMessage(void) { return err; }

#endif
