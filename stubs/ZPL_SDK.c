/* Stand-in for the printer maker's native ZPL_SDK library: sends ZPL II commands over raw TCP to a printer. */
#define _GNU_SOURCE
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <arpa/inet.h>

enum { NO_HANDLE = -1, NOT_OPEN = -2, BAD_SETTING = -3, CONNECT_FAILED = -4, WRITE_FAILED = -5, READ_FAILED = -6, BAD_STATUS = -7 };
typedef const char *str;
/* Handles 1 to 16: in use, socket, caret, delimiter and tilde. */
static int used[17], fd[17];
static char chars[17][4];
static const char marks[] = "^,~";

static int state(int p) { return p < 1 || p > 16 || !used[p] ? NO_HANDLE : fd[p] < 0 ? NOT_OPEN : 0; }

int PrinterCreatorS(str model)
{
    for (int p = 1; p <= 16; p++)
        if (!used[p])
            return used[p] = 1, fd[p] = -1, strcpy(chars[p], marks), p;
    return NO_HANDLE;
}

int PrinterCreator(int *printer, str model) { return (*printer = PrinterCreatorS(model)) < 0 ? *printer : 0; }

int PortClose(int p) { return state(p) ?: (close(fd[p]), fd[p] = -1, 0); }

int PrinterDestroy(int p) { return state(p) == NO_HANDLE ? NO_HANDLE : (PortClose(p), used[p] = 0); }

int PortOpen(int p, str setting)
{
    char ip[16];
    unsigned port;
    struct sockaddr_in addr = { AF_INET };
    struct timeval timeout = { 5 };
    if (state(p) == NO_HANDLE) return NO_HANDLE;
    if (sscanf(setting, "%15[^:]:%u", ip, &port) != 2 || port > 65535 || !inet_pton(AF_INET, ip, &addr.sin_addr)) return BAD_SETTING;
    PortClose(p);
    addr.sin_port = htons(port);
    setsockopt(fd[p] = socket(AF_INET, SOCK_STREAM, 0), SOL_SOCKET, SO_RCVTIMEO, &timeout, sizeof timeout);
    return connect(fd[p], (struct sockaddr *)&addr, sizeof addr) ? PortClose(p), CONNECT_FAILED : 0;
}

int WriteData(int p, str data, int size) { return state(p) ?: send(fd[p], data, size, MSG_NOSIGNAL) != size ? WRITE_FAILED : 0; }

int ReadData(int p, char *data, int size, int *read) { return state(p) ?: (*read = recv(fd[p], data, size, 0)) < 0 ? READ_FAILED : 0; }

int DirectIO(int p, str data, int size, char *answer, int answerSize, int *read) { return WriteData(p, data, size) ?: ReadData(p, answer, answerSize, read); }

/* Sends a command, with ^ , ~ in format written as the handle's chars. */
static int zpl(int p, str format, ...)
{
    char translated[256], *to = translated, *command;
    va_list args;
    if (state(p) == NO_HANDLE) return NO_HANDLE;
    for (; *format; format++)
    {
        str mark = strchr(marks, *format);
        *to = mark ? chars[p][mark - marks] : *format;
        if (*to++ == '%' && mark) *to++ = '%';
    }
    *to = 0;
    va_start(args, format);
    int size = vasprintf(&command, translated, args), rc = WriteData(p, command, size);
    va_end(args);
    free(command);
    return rc;
}

#define CHANGE(name, i, command) int ZPL_SetChange##name(int p, char c) { return zpl(p, command "%c", c) ?: (chars[p][i] = c, 0); }
CHANGE(Caret, 0, "^CC")
CHANGE(Delimiter, 1, "^CD")
CHANGE(Tilde, 2, "^CT")

static char orient(int o) { return "NRIB"[o & 3]; }
static char font(int n) { return n < 10 ? '0' + n : 'A' + n - 10; }

/* o orientation, f font, m module width, l a d: line, line above, check digit, s field data. */
#define CALL(name, params, ...) int ZPL_##name params { return zpl(p, __VA_ARGS__); }
#define UNPACK(...) __VA_ARGS__
#define FIELD(name, params, format, ...) CALL(name, (int p, int x, int y, UNPACK params), "^FO%d,%d" format, x, y, __VA_ARGS__)
#define UPC(name, type) FIELD(name, (int o, int m, int h, char l, char a, str s), "^BY%d^B" type "%c,%d,%c,%c^FD%s^FS", m, orient(o), h, l, a, s)
CALL(StartFormat, (int p), "^XA")
CALL(EndFormat, (int p), "^XZ")
CALL(SetChangeFontEncoding, (int p, int e), "^CI%d", e)
FIELD(Text, (int f, int o, int w, int h, str s), "^A%c%c,%d,%d^FD%s^FS", font(f), orient(o), h, w, s)
FIELD(Text_Block, (int f, int o, int w, int h, int bw, int bh, str s), "^A%c%c,%d,%d^TB%c,%d,%d^FD%s^FS", font(f), orient(o), h, w, orient(o), bw, bh, s)
FIELD(BarCode39, (int o, int m, int h, char l, char a, char d, str s), "^BY%d^B3%c,%c,%d,%c,%c^FD%s^FS", m, orient(o), d, h, l, a, s)
FIELD(Pdf417, (int o, int m, int h, int level, int cols, int rows, char cut, str s), "^BY%d^B7%c,%d,%d,%d,%d,%c^FD%s^FS", m, orient(o), h, level, cols, rows, cut, s)
UPC(CodeEan8, "8")
UPC(UpceCode, "9")
UPC(UpcExtensions, "S")
FIELD(UpcaBarcode, (int o, int m, int h, char l, char a, char d, str s), "^BY%d^BU%c,%d,%c,%c,%c^FD%s^FS", m, orient(o), h, l, a, d, s)
FIELD(QRCode, (int o, int model, int dpi, char err, int mask, str s), "^BQ%c,%d,%d,%c,%d^FD%cA,%s^FS", orient(o), model, dpi / 100, err, mask, err, s)
FIELD(GraphicBox, (int w, int h, int t, int r), "^GB%d,%d,%d,B,%d^FS", w, h, t, r)
FIELD(GraphicCircle, (int d, int t), "^GC%d,%d,B^FS", d, t)
FIELD(GraphicDiagonalLine, (int o, int w, int h, int t), "^GD%d,%d,%d,B,%c^FS", w, h, t, o ? 'L' : 'R')
FIELD(GraphicEllipse, (int w, int h, int t), "^GE%d,%d,%d,B^FS", w, h, t)
FIELD(PrintImage, (str name), "^XG%s,1,1^FS", name)
FIELD(GraphicSymbol, (int o, int w, int h, str s), "^GS%c,%d,%d^FD%s^FS", orient(o), h, w, s)
CALL(SetDiagnosticsMode, (int p, int on), on ? "~JD" : "~JE")
CALL(SetPrintOrientation, (int p, int o), o ? "^POI" : "^PON")
CALL(SetPrintRate, (int p, int print, int slew, int back), "^PR%d,%d,%d", print, slew, back)
CALL(SetPrintDarkness, (int p, int d), "~SD%02d", d)
CALL(PrintConfigurationLabel, (int p), "~WC")
CALL(SetPrintMode, (int p, char mode, char peel), "^MM%c,%c", mode, peel)
CALL(SetPrintQuantity, (int p, int q, int pause, int copies, char override), "^PQ%d,%d,%d,%c", q, pause, copies, override)
CALL(RfidWrite, (int p, char f, int b, int n, int m, str s), "^RFW,%c,%d,%d,%d^FD%s^FS", f, b, n, m, s)
CALL(RfidRead, (int p, char f, int b, int n, int m, str head, str tail), "^RFR,%c,%d,%d,%d^FN1^FS^HV1,%d,%s,%s^FS", f, b, n, m, n, head, tail)
CALL(RfidCalibration, (int p), "^HR")

/* Sends ~HS and reads its three STX...ETX CR LF lines; status: 1 paper out, 2 paused, 4 head open, 8 ribbon out. */
int ZPL_GetPrinterStatus(int p, int *status)
{
    char answer[512];
    int rc = zpl(p, "~HS"), size = 0, read, lines = 0, f[4];
    while (!rc && lines < 3)
    {
        rc = ReadData(p, answer + size, sizeof answer - 1 - size, &read) ?: read ? 0 : BAD_STATUS;
        for (; !rc && read--; size++) lines += answer[size] == 3;
    }
    answer[size] = 0;
    if (!rc && sscanf(answer, "\2%*d,%d,%d,%*[^\3]\3\r\n\2%*d,%*d,%d,%d", f, f + 1, f + 2, f + 3) != 4) rc = BAD_STATUS;
    return rc ?: (*status = f[0] | f[1] << 1 | f[2] << 2 | f[3] << 3, 0);
}
