/* Stand-in for feiscce.dll, the protocol library of the handheld's HF/UHF reader module (used by the demo's
 * RFIDSelretec, by the reader library's MAX66140 handler for the transparent command 0xBF, and by the
 * reader module and T=CL stand-ins, linked, for the ISO commands and whole protocol frames). Only the
 * functions the code calls. A reader object talks to the reader attached at its port (the "PortHnd"
 * parameter: a handle of the fecomce or feusbce stand-in, or the module's TCP one); the reader itself, its
 * configuration blocks and the transponders in its field are simulated in isoreader.h from the description
 * file, read when the port is given. Each command first looks in the file whether a reader is still attached
 * at the port (so a reader can be pulled and put back): if not, it times out (-1030 on COM, -1130 on USB).
 * Data are binary (data format 0); the bus address is not checked. */
#include "isoreader.h"

#define READERS 8
static struct { int hnd, port; } rdrs[READERS];
static int next_hnd = 1;

static int find(int hnd)
{
    int i;
    for (i = 0; i < READERS; i++) if (hnd > 0 && rdrs[i].hnd == hnd) return i;
    return -1;
}

/* 0 when the reader answers, else the error code. */
static int check(int hnd)
{
    int i = find(hnd);
    char name[16];
    if (i < 0) return -4020;                                    /* unknown reader handle */
    if (!rdrs[i].port) return -4004;                            /* no port */
    if (!iso_attached(ISO_PORT_NAME(rdrs[i].port, name)))
        return (rdrs[i].port & 0xFF) == ISO_USB ? -1130 : -1030;  /* timeout */
    return 0;
}

static int set_port(int i, int port)
{
    char name[16];
    if (port <= 0 || ((port & 0xFF) != ISO_USB && (port & 0xFF) != ISO_TCP && ((port & 0xFF) < 1 || (port & 0xFF) > 9))) return -4004;
    rdrs[i].port = port;
    iso_open(ISO_PORT_NAME(port, name));
    return 0;
}

int FEISC_NewReader(int port)
{
    int i;
    for (i = 0; i < READERS && rdrs[i].hnd; i++) ;
    if (i == READERS) return -4000;                             /* no new reader object */
    rdrs[i].hnd = next_hnd++;
    rdrs[i].port = 0;
    if (port) set_port(i, port);
    return rdrs[i].hnd;
}

int FEISC_DeleteReader(int hnd)
{
    int i = find(hnd);
    if (i < 0) return -4020;
    rdrs[i].hnd = 0;
    return 0;
}

/* PortHnd (a port handle), PowerOnTime and WaitAfterPowerOn (ms). */
int FEISC_SetReaderPara(int hnd, const char *para, const char *value)
{
    int i = find(hnd);
    if (i < 0) return -4020;
    if (!strcmp(para, "PortHnd")) return set_port(i, atoi(value));
    if (strcmp(para, "PowerOnTime") && strcmp(para, "WaitAfterPowerOn")) return -4050;   /* unknown parameter */
    return atoi(value) < 0 ? -4051 : 0;
}

void FEISC_GetDLLVersion(char *version)
{
    strcpy(version, "01.00.00 feiscce stand-in");
}

int FEISC_GetErrorText(int code, char *text)
{
    static const struct { int code; const char *text; } texts[] = {
        { -1030, "timeout: the reader does not answer" }, { -1130, "timeout: the reader does not answer" },
        { -4000, "no new reader object" }, { -4004, "unknown port" }, { -4020, "unknown reader handle" },
        { -4030, "protocol length error" }, { -4031, "protocol checksum error" }, { -4050, "unknown parameter" },
        { -4051, "parameter out of range" }, { -4052, "odd parameter string" }, { -4070, "buffer overflow" }, { -4092, "authentication failed" } };
    unsigned int i;
    for (i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].code == code) { strcpy(text, texts[i].text); return 0; }
    strcpy(text, "unknown error code");
    return -4051;
}

/* The stored configuration (blocks 0x80 up) becomes the running one (blocks 0 up). */
int FEISC_0x63_CPUReset(int hnd, unsigned char bus)
{
    int r = check(hnd);
    if (r) return r;
    memcpy(iso_rdr.cfg, iso_rdr.cfg[0x80], 0x80 * ISO_CFG);
    iso_rdr.rf = 1;
    iso_rdr.selected = iso_rdr.auth_sector = -1;
    return 0;
}

int FEISC_0x65_SoftVersion(int hnd, unsigned char bus, unsigned char *version, int format)
{
    int r = check(hnd);
    if (!r) memcpy(version, iso_rdr.info, sizeof iso_rdr.info);
    return r;
}

int FEISC_0x66_ReaderInfo(int hnd, unsigned char bus, unsigned char mode, unsigned char *info, int format)
{
    int r = check(hnd);
    if (r) return r;
    if (mode) return ISO_RANGE;
    memcpy(info, iso_rdr.info, sizeof iso_rdr.info);
    return 0;
}

int FEISC_0x69_RFReset(int hnd, unsigned char bus)
{
    int r = check(hnd);
    if (!r) {
        iso_rdr.rf = 1;
        iso_rdr.selected = iso_rdr.auth_sector = -1;
    }
    return r;
}

int FEISC_0x6A_RFOnOff(int hnd, unsigned char bus, unsigned char rf)
{
    int r = check(hnd);
    if (!r) iso_rdr.rf = rf & 1;
    return r;
}

int FEISC_0x80_ReadConfBlock(int hnd, unsigned char bus, unsigned char adr, unsigned char *block, int format)
{
    int r = check(hnd);
    if (!r) memcpy(block, iso_rdr.cfg[adr], ISO_CFG);
    return r;
}

int FEISC_0x81_WriteConfBlock(int hnd, unsigned char bus, unsigned char adr, const unsigned char *block, int format)
{
    int r = check(hnd);
    if (!r) memcpy(iso_rdr.cfg[adr], block, ISO_CFG);
    return r;
}

int FEISC_0x83_ResetConfBlock(int hnd, unsigned char bus, unsigned char adr)
{
    int r = check(hnd);
    if (!r) memset(iso_rdr.cfg[adr], 0, ISO_CFG);
    return r;
}

/* The ISO commands (0xB0 to 0xB3, 0xC1, 0xC2) to the simulated reader. */
#define ISO_COMMAND(cmd, fn) \
int FEISC_0x##cmd##_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format) \
{ \
    int r = check(hnd); \
    return r ? r : fn(req, reqlen, rsp, rsplen); \
}
ISO_COMMAND(B0, iso_cmd)
ISO_COMMAND(B1, iso_cmd_custom)
ISO_COMMAND(B2, iso_cmd_14443)
ISO_COMMAND(B3, iso_cmd_epc)
ISO_COMMAND(C1, iso_cmd_desfire)
ISO_COMMAND(C2, iso_cmd_plus)

/* The mode and the expected answer length are not needed: the answer says its length. */
int FEISC_0xBF_ISOTranspCmd(int hnd, unsigned char bus, int mode, int rsplength, const unsigned char *req, int reqlen,
                            unsigned char *rsp, int *rsplen, int format)
{
    int r = check(hnd);
    return r ? r : iso_transp(req, reqlen, rsp, rsplen);
}

/* A command of a protocol frame to the reader: the answer's data into a (with its length), the status
 * returned. 0xAE reader authentication (req: key type (0: 16 bytes, 1: 32), the key): a key that is not
 * the reader's is refused (-4092). */
static int command(int hnd, int bus, int cmd, const unsigned char *d, int n, unsigned char *a, int *an)
{
    int r = ISO_LENGTH;
    *an = 0;
    switch (cmd) {
    case 0x22: return iso_read_buffer(d, n, a, an);
    case 0x63: return FEISC_0x63_CPUReset(hnd, bus);
    case 0x66: if (n >= 1 && !(r = FEISC_0x66_ReaderInfo(hnd, bus, d[0], a, 0))) *an = sizeof iso_rdr.info; return r;
    case 0x69: return FEISC_0x69_RFReset(hnd, bus);
    case 0x6A: return n >= 1 ? FEISC_0x6A_RFOnOff(hnd, bus, d[0]) : r;
    case 0x80: if (n >= 1 && !(r = FEISC_0x80_ReadConfBlock(hnd, bus, d[0], a, 0))) *an = ISO_CFG; return r;
    case 0x81: return n >= 1 + ISO_CFG ? FEISC_0x81_WriteConfBlock(hnd, bus, d[0], d + 1, 0) : r;
    case 0x83: return n >= 1 ? FEISC_0x83_ResetConfBlock(hnd, bus, d[0]) : r;
    case 0xAE: return n == 1 + (d[0] ? 32 : 16) && n - 1 == iso_rdr.authlen && !memcmp(d + 1, iso_rdr.auth, n - 1) ? 0 : -4092;
    case 0xB0: return iso_cmd(d, n, a, an);
    case 0xB1: return iso_cmd_custom(d, n, a, an);
    case 0xB2: return iso_cmd_14443(d, n, a, an);
    case 0xB3: return iso_cmd_epc(d, n, a, an);
    case 0xC0: return iso_sam(d, n, a, an);
    case 0xC1: return iso_cmd_desfire(d, n, a, an);
    case 0xC2: return iso_cmd_plus(d, n, a, an);
    }
    return ISO_UNKNOWN_CMD;
}

/* A whole protocol frame (iso_frame; with checksum set, its CRC is added first) to the reader; its answer
 * frame, of the same kind (status, then data), into rec. Returns the answer's length. */
int FEISC_SendTransparent(int hnd, const unsigned char *snd, int len, unsigned char *rec, int max, int checksum, int format)
{
    unsigned char req[ISO_MEM + 80], d[ISO_MEM + 80];
    int adv, p, crc, n, st, r = check(hnd);
    if (r) return r;
    if (len < 5 || len + 2 > (int)sizeof req) return -4030;
    memcpy(req, snd, len);
    if (checksum) { crc = iso_prt_crc(req, len); req[len++] = crc; req[len++] = crc >> 8; }
    adv = req[0] == 0x02;
    p = iso_frame_bus(req);
    if (len < p + 4 || (adv ? req[1] << 8 | req[2] : req[0]) != len) return -4030;
    if (iso_prt_crc(req, len - 2) != (req[len - 2] | req[len - 1] << 8)) return -4031;
    if ((st = command(hnd, req[p], req[p + 1], req + p + 2, len - p - 4, d + 1, &n)) < 0) return st;
    d[0] = st;
    if (n + (adv ? 8 : 6) > max) return -4070;
    return iso_frame(adv || n + 6 > 255, req[p], req[p + 1], d, n + 1, rec);
}
