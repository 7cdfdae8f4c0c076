/* Stand-in for feusbce.dll, the USB library of the handheld's HF/UHF reader module (used by the demo's
 * RFIDSelretec). Only the functions the code calls. A scan finds the reader when an iso-reader line of the
 * description file names the port usb (see isoreader.h); the file is read at each scan. The search
 * options are not checked: any reader matches. */
#include "isoreader.h"

#define DEVS 8
static struct { int hnd; } devs[DEVS];
static int next_seq = 1, scanned;

void FEUSB_ClearScanList(void)
{
    scanned = 0;
}

/* Options: 1 first, 2 next, 3 new, 0xF all (the one reader is the first and only device). */
int FEUSB_ScanAndOpen(int option, void *search)
{
    int i;
    if (option != 1 && option != 2 && option != 3 && option != 0xF) return -1154;  /* unknown scan option */
    if ((option == 2 && scanned) || !iso_attached("usb")) return -1112;             /* no device found */
    for (i = 0; i < DEVS && devs[i].hnd; i++) ;
    if (i == DEVS) return -1103;                                                    /* no memory */
    scanned = 1;
    devs[i].hnd = next_seq++ << 8 | ISO_USB;
    return devs[i].hnd;
}

int FEUSB_CloseDevice(int hnd)
{
    int i;
    for (i = 0; i < DEVS; i++)
        if (hnd > 0 && devs[i].hnd == hnd) { devs[i].hnd = 0; return 0; }
    return -1120;                                                                   /* unknown handle */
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
        { -1154, "unknown scan option" } };
    unsigned int i;
    for (i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == code) { strcpy(text, texts[i].text); return 0; }
    strcpy(text, "unknown error code");
    return -1155;
}
