/* Stand-in for the modem lines of a serial cable, preloaded (LD_PRELOAD) into the program when
 * its serial ports are the pseudo-terminals of devices.py. Mono's SerialPort sets DTR/RTS and
 * reads the lines with ioctl(TIOCM*), which a pseudo-terminal refuses (ENOTTY); here those calls
 * succeed and keep the lines set per descriptor. Every other ioctl goes to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines[1024];

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == 0 || errno != ENOTTY || fd < 0 || fd >= 1024 || !isatty(fd))
        return r;
    int *v = arg;
    switch (req) {
    case TIOCMGET: *v = lines[fd] | TIOCM_CTS | TIOCM_DSR | TIOCM_CD; return 0;
    case TIOCMSET: lines[fd] = *v; return 0;
    case TIOCMBIS: lines[fd] |= *v; return 0;
    case TIOCMBIC: lines[fd] &= ~*v; return 0;
    case TIOCSBRK: case TIOCCBRK: return 0;
    }
    return r;
}
