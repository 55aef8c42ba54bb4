/* Stand-in for TDIPERICON.DLL, the peripheral stage controller library. OpenDevice(n) opens the
 * controller's serial port COM(n+1) (a path relative to the working directory, served by
 * devices.py); every other call sends the controller one text line and returns the status
 * (0 = normal) and values of its reply. Only the functions the program calls are here. */
#include <fcntl.h>
#include <poll.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <termios.h>
#include <unistd.h>

#define STATUS_PORT 1   /* port not open or no reply */

static int fd = -1, com;
static double preset[5] = {-1, -1, -1, -1, -1};   /* volume, X acc/dec, Y acc/dec */
static const char *preset_cmd[5] = {"VOL", "XACC", "XDEC", "YACC", "YDEC"};

static int send_line(const char *text)
{
    char line[300];
    int n = snprintf(line, sizeof line, "%s\r", text);
    if (fd < 0)
        return STATUS_PORT;
    tcflush(fd, TCIFLUSH);
    return write(fd, line, n) == n ? 0 : STATUS_PORT;
}

/* Reads one reply line (without its CR) within 3 s. */
static int read_line(char *buf, int size)
{
    int n = 0;
    struct pollfd p = {fd, POLLIN, 0};
    if (fd < 0)
        return STATUS_PORT;
    while (n < size - 1 && poll(&p, 1, 3000) > 0) {
        char c;
        if (read(fd, &c, 1) != 1)
            break;
        if (c == '\r' || c == '\n') {
            if (n) {
                buf[n] = 0;
                return 0;
            }
            continue;
        }
        buf[n++] = c;
    }
    buf[n] = 0;
    return STATUS_PORT;
}

/* Sends a formatted command; returns the reply's status, its first value in *value. */
static int cmd(double *value, const char *fmt, ...)
{
    char line[300];
    va_list ap;
    va_start(ap, fmt);
    vsnprintf(line, sizeof line, fmt, ap);
    va_end(ap);
    if (send_line(line) || read_line(line, sizeof line))
        return STATUS_PORT;
    char *end, *p = line;
    int status = (int)strtol(p, &end, 10);
    if (end == p)
        return STATUS_PORT;
    if (value && !status)
        *value = strtod(end, &p);
    return status;
}

static int set_preset(int i, double v)
{
    preset[i] = v;
    return fd < 0 ? 0 : cmd(NULL, "%s %.6f", preset_cmd[i], v);
}

int SetUseStageVolume(double v) { return set_preset(0, v); }
int SetUseXmotorAcc(double v) { return set_preset(1, v); }
int SetUseXmotorDec(double v) { return set_preset(2, v); }
int SetUseYmotorAcc(double v) { return set_preset(3, v); }
int SetUseYmotorDec(double v) { return set_preset(4, v); }

int OpenDevice(int port0)
{
    char name[32];
    struct termios t;
    if (fd >= 0)
        close(fd);
    snprintf(name, sizeof name, "COM%d", port0 + 1);
    fd = open(name, O_RDWR | O_NOCTTY);
    if (fd < 0)
        return STATUS_PORT;
    if (tcgetattr(fd, &t) == 0) {
        cfmakeraw(&t);
        cfsetspeed(&t, B9600);
        tcsetattr(fd, TCSANOW, &t);
    }
    com = port0 + 1;
    for (int i = 0; i < 5; i++)
        if (preset[i] >= 0 && cmd(NULL, "%s %.6f", preset_cmd[i], preset[i]))
            return STATUS_PORT;
    return 0;
}

int CloseDevice(void)
{
    if (fd < 0)
        return STATUS_PORT;
    close(fd);
    fd = -1;
    return 0;
}

int RS232C_SendData(const char *text, short port)
{
    return port == com ? send_line(text) : STATUS_PORT;
}

int RS232C_GetData(char *buf, short port)
{
    buf[0] = 0;
    return port == com ? read_line(buf, 256) : STATUS_PORT;
}

int StageMagnetPosition(int axis, int mode) { return cmd(NULL, "MAGNET %d %d", axis, mode); }
int StageInit(int axis) { return cmd(NULL, "INIT %d", axis); }
int StagePosClear(void) { return cmd(NULL, "POSCLR"); }
int StageRun(int axis) { return cmd(NULL, "RUN %d", axis); }
int StageStop(int axis) { return cmd(NULL, "STOP %d", axis); }
int SetStageDirection(int axis, int dir) { return cmd(NULL, "SETDIR %d %d", axis, dir); }
int ClearStageFocusData(void) { return cmd(NULL, "FCLR"); }
int SetStageFocusDataY(int y) { return cmd(NULL, "FY %d", y); }
int SetStageFocusDataZ(double z) { return cmd(NULL, "FZ %.6f", z); }
int SetTDILineRate(int hz) { return cmd(NULL, "TDIRATE %d", hz); }
int SetTDILineNumber(int n) { return cmd(NULL, "TDILINES %d", n); }
int SetTDIStageStartPosition(int dir, int pos) { return cmd(NULL, "TDISTART %d %d", dir, pos); }

static int get_int(int *out, const char *fmt, int arg)
{
    double v = 0;
    int status = cmd(&v, fmt, arg);
    if (!status)
        *out = (int)v;
    return status;
}

int GetStageDirection(int axis, int *dir) { return get_int(dir, "?DIR %d", axis); }
int GetStageStatus(int axis, int *status) { return get_int(status, "?STS %d", axis); }
int GetStagePosition(int axis, int *pos) { return get_int(pos, "?POS %d", axis); }
int GetStageFocusData(int idx, double *z) { return cmd(z, "?F %d", idx); }
