/* Stand-in for feusbce.dll, the USB library of the handheld's HF/UHF reader module (used by the demo's
 * RFIDSelretec and by LORNEBEX's FeUsb). Only the functions the code calls. A scan finds the reader when an
 * iso-reader line of the description file names the port usb (see isoreader.h); the file is read at each
 * scan. The search options are not checked: any reader matches. Its device ID is the word id=<8 hex> of
 * that line (default 00000001). Opening and closing a device calls the connect and disconnect handlers
 * added. */
#include "isoreader.h"

#define DEVS 8
static struct { int hnd; long long id; } devs[DEVS];
static int next_seq = 1, scanned, last_error;
static long long scan_id;
static void (*handlers[3])(int hnd, long long id);

static int fail(int code)
{
    return last_error = code;
}

/* The device ID of the reader at usb, or -1 when none is attached. */
static long long device_id(void)
{
    char line[1024], *t;
    if (!iso_scan("usb", line, NULL, NULL)) return -1;
    return (t = strstr(line, " id=")) ? strtoll(t + 4, NULL, 16) : 1;
}

void FEUSB_GetDLLVersion(char *version)
{
    strcpy(version, "01.00.00 feusbce stand-in");
}

int FEUSB_GetLastError(int hnd, int *code, char *text)
{
    code[0] = last_error;
    sprintf(text, "%d", last_error);
    return 0;
}

/* The scan list holds the reader found (at most one). Returns its size. */
int FEUSB_Scan(int option, void *search)
{
    if (option != 1 && option != 2 && option != 3 && option != 0xF) return fail(-1154);
    if ((scan_id = device_id()) < 0) { scanned = 0; return fail(-1112); }
    scanned = 1;
    return 1;
}

int FEUSB_GetScanListSize(void)
{
    return scanned;
}

/* Parameter Device-ID: 8 hex digits. */
int FEUSB_GetScanListPara(int index, const char *para, char *value)
{
    if (index < 0 || index >= scanned) return fail(-1112);
    if (strcmp(para, "Device-ID")) return fail(-1151);
    sprintf(value, "%08llX", scan_id);
    return 0;
}

int FEUSB_AddEventHandler4DotNet(int hnd, void (*fn)(int, long long), int evt)
{
    if (evt < 1 || evt > 2) return fail(-1151);
    handlers[evt] = fn;
    return 0;
}

int FEUSB_DelEventHandler4DotNet(int hnd, void (*fn)(int, long long), int evt)
{
    if (evt < 1 || evt > 2 || handlers[evt] != fn) return fail(-1151);
    handlers[evt] = NULL;
    return 0;
}

static int open_device(long long id)
{
    int i;
    for (i = 0; i < DEVS && devs[i].hnd; i++) ;
    if (i == DEVS) return fail(-1103);
    devs[i].hnd = next_seq++ << 8 | ISO_USB;
    devs[i].id = id;
    if (handlers[1]) handlers[1](devs[i].hnd, id);
    return devs[i].hnd;
}

int FEUSB_OpenDevice(long long id)
{
    return device_id() != id ? fail(-1112) : open_device(id);
}

/* The open device after the handle next (0: the first); 0 when there is none. */
int FEUSB_GetDeviceList(int next)
{
    int i, seen = !next;
    for (i = 0; i < DEVS; i++) {
        if (devs[i].hnd && seen) return devs[i].hnd;
        if (devs[i].hnd == next) seen = 1;
    }
    return 0;
}

void FEUSB_ClearScanList(void)
{
    scanned = 0;
}

/* Options: 1 first, 2 next, 3 new, 0xF all (the one reader is the first and only device). */
int FEUSB_ScanAndOpen(int option, void *search)
{
    long long id = device_id();
    if (option != 1 && option != 2 && option != 3 && option != 0xF) return fail(-1154);  /* unknown scan option */
    if ((option == 2 && scanned) || id < 0) return fail(-1112);                        /* no device found */
    scanned = 1;
    scan_id = id;
    return open_device(id);
}

int FEUSB_CloseDevice(int hnd)
{
    int i;
    for (i = 0; i < DEVS; i++)
        if (hnd > 0 && devs[i].hnd == hnd) {
            devs[i].hnd = 0;
            if (handlers[2]) handlers[2](hnd, devs[i].id);
            return 0;
        }
    return fail(-1120);                                                             /* unknown handle */
}

/* 1 for an open device (its reader was found at the scan), 0 for a handle that is not open. */
int FEUSB_IsDevicePresent(int hnd)
{
    int i;
    for (i = 0; i < DEVS; i++) if (hnd > 0 && devs[i].hnd == hnd) return 1;
    return 0;
}

int FEUSB_GetErrorText(int code, char *text)
{
    static const struct { int code; const char *text; } texts[] = {
        { -1103, "no more memory" }, { -1112, "no device found" }, { -1120, "unknown handle" },
        { -1151, "unknown parameter" }, { -1154, "unknown scan option" } };
    unsigned int i;
    for (i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == code) { strcpy(text, texts[i].text); return 0; }
    strcpy(text, "unknown error code");
    return -1155;
}
