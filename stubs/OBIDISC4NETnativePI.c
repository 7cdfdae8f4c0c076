/* Stand-in for the native reader module that LORNEBEX's FedmIscReaderModule_PInvoke imports (its DllImport
 * name is this file's name). Only the functions the library's jobs call. A module keeps the reader's data
 * (the request and response fields of the protocols, by data ID), the ISO table (one row per transponder
 * of the last inventory) and the BRM table (one row per data set of the buffered read mode), and talks to
 * the reader through the feiscce stand-in (linked; the reader handle is a feiscce reader object), whose
 * simulated reader and transponders (isoreader.h) answer the commands. Commands without a feiscce function
 * of their own (read buffer, the caller's protocols and frames, reader authentication, SAM commands, command
 * queues) go as whole protocol frames (FEISC_SendTransparent); APDUs through the fetclce stand-in. The
 * asynchronous task runs on a thread of its own. Strings are UTF-16 (CharSet.Unicode).
 * Data IDs are texts "mem block-group block byte count bit bits" (decimal): the value sits in block
 * <block> at byte <byte>, <count> bytes, big-endian; with <bits> > 0 it is <bits> bits from bit <bit>
 * of that byte. The request fields SendProtocol reads (block 8: command, mode; 9: UID length, EPC bank,
 * address, count, block size; 110: UID) and the ones it writes (10: blocks in the answer, card information
 * format; 11 byte 25: ISO error) are the ones the tag handlers set and read.
 * The reader's configuration is kept by parameter name (the dotted paths of the library's ReaderConfig
 * constants), a copy for the running and one for the stored configuration; it travels to and from the
 * reader's configuration blocks (running: 0 up, stored: 0x80 up) and files as text lines "<0|1> name=hex".
 * Own error codes: -101 unknown module, -111 not connected, -118 unknown data ID or table, -107 no such
 * table row, -113 unknown container, -124 no room for it (a parameter, a table), -125 unknown configuration
 * parameter, -126 dependent library incompatible, -127 the file does not open, -128 the data read differ
 * from those written (VerifyTableData). Reader status bytes pass on as SendProtocol's result. */
#include <netdb.h>
#include <netinet/in.h>
#include <pthread.h>
#include <unistd.h>
#include "isoreader.h"

int FEISC_NewReader(int port);
int FEISC_DeleteReader(int hnd);
int FEISC_GetErrorText(int code, char *text);
void FEISC_GetDLLVersion(char *version);
int FEISC_0x63_CPUReset(int hnd, unsigned char bus);
int FEISC_0x80_ReadConfBlock(int hnd, unsigned char bus, unsigned char adr, unsigned char *block, int format);
int FEISC_0x81_WriteConfBlock(int hnd, unsigned char bus, unsigned char adr, const unsigned char *block, int format);
int FEISC_0x83_ResetConfBlock(int hnd, unsigned char bus, unsigned char adr);
int FEISC_0x66_ReaderInfo(int hnd, unsigned char bus, unsigned char mode, unsigned char *info, int format);
int FEISC_0xB0_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);
int FEISC_0xB1_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);
int FEISC_0xB2_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);
int FEISC_0xC2_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);
int FEISC_0xC1_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);
int FEISC_0xB3_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);
int FEISC_SendTransparent(int hnd, const unsigned char *snd, int len, unsigned char *rec, int max, int checksum, int format);
int FETCL_Apdu(int h, const unsigned char *apdu, int len, void *init);
int FETCL_GetResponseData(int h, unsigned char *buf, int len);

typedef unsigned short wch;
#define MODS 32
#define ROWS 16

struct row {
    unsigned char f[80][12], flen[80];   /* fields by data ID (slot); 30: block size, 31: selected */
    unsigned char blk[8][ISO_MEM];       /* RxDB, TxDB, then EPC/TID/reserved banks (receive, send) */
    unsigned char sec[ISO_MEM];
};
#define CONFS 32
#define PARAS 8
struct conf { char name[96]; unsigned char len, val[32]; };
static struct mod {
    int used, rdr, bus, err, status, tcp, frame, inforead;
    unsigned char info[7], db[128][128], cardinfo[64];
    char para[PARAS][2][64];
    int nrows, nbrm, size[2];            /* lengths of the ISO and BRM tables; sizes: BRM, ISO */
    struct row rows[ROWS], brm[ROWS];
    struct conf conf[2][CONFS];          /* the configuration: running, stored */
    unsigned char cont[2][1024];         /* byte containers 3 and 4 */
    unsigned char *built;                /* BuildProtocol: the frame goes here instead of to the reader */
    int nbuilt;
    pthread_t thread;                    /* the asynchronous task */
    volatile int task, task_id, task_rdr, trig, cancel;
    void (*task_cb)(int err, unsigned char cmd);
} mods[MODS];

static struct mod *mod(int h)
{
    return h >= 1 && h <= MODS && mods[h - 1].used ? &mods[h - 1] : NULL;
}

static char *narrow(const wch *w, char *out, int max)
{
    int i;
    for (i = 0; w && w[i] && i < max - 1; i++) out[i] = (char)w[i];
    out[i] = 0;
    return out;
}

static void widen(const char *s, wch *out)
{
    do *out++ = (unsigned char)*s; while (*s++);
}

/* The bytes as hex text, two characters a byte (no end). */
static void hexa(const unsigned char *b, int n, char *out)
{
    int i;
    for (i = 0; i < n; i++) out[2 * i] = "0123456789ABCDEF"[b[i] >> 4], out[2 * i + 1] = "0123456789ABCDEF"[b[i] & 15];
}

int FedmIscReader_Init(void)
{
    int i;
    for (i = 0; i < MODS && mods[i].used; i++) ;
    if (i == MODS) return 0;
    memset(&mods[i], 0, sizeof mods[i]);
    mods[i].used = 1;
    mods[i].bus = 255;
    mods[i].frame = 1;
    mods[i].size[1] = ROWS;
    return i + 1;
}

int FedmIscReaderModule_DisConnect(int h)
{
    struct mod *m = mod(h);
    if (!m) return -101;
    if (!m->rdr) return -111;
    FEISC_DeleteReader(m->rdr);
    m->rdr = 0;
    return 0;
}

int FedmIscReaderModule_CancelAsyncTask(int h);
void FedmIscReaderModule_Destroy(int h)
{
    if (mod(h)) {
        FedmIscReaderModule_CancelAsyncTask(h);
        FedmIscReaderModule_DisConnect(h);
        mods[h - 1].used = 0;
    }
}

const wch *FedmIscReaderModule_GetLibVersion(int h)
{
    static wch v[64];
    widen("01.00.00 reader module stand-in", v);
    return v;
}

/* The libraries the module uses (feiscce) and their versions. */
const wch *FedmIscReaderModule_GetDependentLibVersions(int h)
{
    static wch v[128];
    char text[128] = "feiscce ";
    FEISC_GetDLLVersion(text + 8);
    widen(text, v);
    return v;
}

/* Each library used must have the module's major version. */
int FedmIscReaderModule_EvalLibDependencies(int h, wch *out)
{
    char ver[64], text[160];
    int ok;
    FEISC_GetDLLVersion(ver);
    ok = !strncmp(ver, "01.", 3);
    sprintf(text, "feiscce %s: %s", ver, ok ? "OK" : "incompatible");
    widen(text, out);
    return ok ? 0 : -126;
}

void FedmIscReaderModule_SetLastError(int h, int err) { if (mod(h)) mod(h)->err = err; }

int FedmIscReaderModule_GetLastError(int h) { return mod(h) ? mod(h)->err : -101; }
int FedmIscReaderModule_GetLastStatus(int h) { return mod(h) ? mod(h)->status : -101; }

int FedmIscReaderModule_GetErrorText(int h, wch *out, int code)
{
    char text[256] = "unknown error code";
    if (code == 0) strcpy(text, "OK");
    else if (code == -101) strcpy(text, "unknown module");
    else if (code == -107) strcpy(text, "no such table row");
    else if (code == -111) strcpy(text, "not connected");
    else if (code == -118) strcpy(text, "unknown data ID or table");
    else if (code == -113) strcpy(text, "unknown container");
    else if (code == -124) strcpy(text, "no room for it");
    else if (code == -125) strcpy(text, "unknown configuration parameter");
    else if (code == -126) strcpy(text, "dependent library incompatible");
    else if (code == -127) strcpy(text, "the file does not open");
    else if (code == -128) strcpy(text, "the data read differ from the data written");
    else FEISC_GetErrorText(code, text);
    widen(text, out);
    return 0;
}

int FedmIscReaderModule_GetStatusText(int h, wch *out, unsigned char status)
{
    static const struct { int st; const char *text; } texts[] = {
        { ISO_OK, "OK" }, { ISO_NO_TAG, "no transponder" }, { ISO_CRC, "CRC error" }, { ISO_ADR, "address error" },
        { ISO_TYPE, "wrong transponder type" }, { ISO_COLLISION, "collision" }, { ISO_RANGE, "range error" },
        { ISO_UNKNOWN_CMD, "unknown command" }, { ISO_LENGTH, "length error" }, { 0x95, "ISO error" } };
    unsigned int i;
    for (i = 0; i < sizeof texts / sizeof texts[0]; i++)
        if (texts[i].st == status) { widen(texts[i].text, out); return 0; }
    widen("unknown status", out);
    return 0;
}

/* The port handle of feiscce: the COM port number, ISO_USB or ISO_TCP. The reader must answer its info. */
static int attach(struct mod *m, int port)
{
    int r;
    if (m->rdr) FEISC_DeleteReader(m->rdr);
    m->tcp = (port & 0xFF) == ISO_TCP;
    m->rdr = FEISC_NewReader(port);
    if (m->rdr < 0) return m->err = m->rdr, m->rdr = 0, m->err;
    if ((r = FEISC_0x66_ReaderInfo(m->rdr, m->bus, 0, m->info, 0))) {
        FEISC_DeleteReader(m->rdr);
        m->rdr = 0;
    }
    m->inforead = !r;
    return m->err = r;
}

int FedmIscReaderModule_ConnectCOMM(int h, int port)
{
    return !mod(h) ? -101 : port < 1 || port > 9 ? -4004 : attach(mod(h), port);
}

/* Any device ID the USB scan gave: the reader at the port usb. */
int FedmIscReaderModule_ConnectUSB(int h, long long id)
{
    return mod(h) ? attach(mod(h), ISO_USB) : -101;
}

/* Does the host name this machine (a loopback address)? */
static int local(const wch *whost)
{
    char host[256];
    struct addrinfo *ai, *a;
    int yes = 0;
    if (!getaddrinfo(narrow(whost, host, sizeof host), NULL, NULL, &ai)) {
        for (a = ai; a; a = a->ai_next)
            yes |= a->ai_family == AF_INET ? ntohl(((struct sockaddr_in *)a->ai_addr)->sin_addr.s_addr) >> 24 == 127
                : a->ai_family == AF_INET6 && IN6_IS_ADDR_LOOPBACK(&((struct sockaddr_in6 *)a->ai_addr)->sin6_addr);
        freeaddrinfo(ai);
    }
    return yes;
}

/* A reader of this machine at a TCP port that its line names. */
int FedmIscReaderModule_ConnectTCP(int h, const wch *whost, int port)
{
    if (!mod(h)) return -101;
    if (port < 1 || port > 65535) return -4004;
    return local(whost) ? attach(mod(h), port << 8 | ISO_TCP) : (mod(h)->err = -1030);
}

int FedmIscReaderModule_IsConnected(int h) { return mod(h) && mod(h)->rdr; }

/* 1 while connected over TCP to a reader that answers, else 0. */
int FedmIscReaderModule_GetTcpConnectionState(int h)
{
    unsigned char info[7];
    return mod(h) && mod(h)->rdr && mod(h)->tcp && !FEISC_0x66_ReaderInfo(mod(h)->rdr, mod(h)->bus, 0, info, 0);
}

/* The reader answers at the connected port. */
int FedmIscReaderModule_FindBaudRate(int h)
{
    unsigned char info[7];
    return !mod(h) ? -101 : !mod(h)->rdr ? -111 : FEISC_0x66_ReaderInfo(mod(h)->rdr, mod(h)->bus, 0, info, 0);
}

/* Port, reader and log parameters: kept by name (8 in all) and given back. */
static int para(int h, int kind, const wch *wname, const wch *wval, wch *out)
{
    struct mod *m = mod(h);
    char name[64], val[64];
    int i;
    if (!m) return -101;
    narrow(wname, name, 64);
    for (i = 0; i < PARAS && m->para[i][0][0] && strcmp(m->para[i][0] + 1, name); i++) ;
    if (out) {
        if (i == PARAS || !m->para[i][0][0] || m->para[i][0][0] != kind) return -118;
        widen(m->para[i][1], out);
        return 0;
    }
    if (i == PARAS) return -118;
    m->para[i][0][0] = kind;
    strcpy(m->para[i][0] + 1, name);
    strcpy(m->para[i][1], narrow(wval, val, 64));
    return 0;
}

int FedmIscReaderModule_SetPortPara(int h, const wch *p, const wch *v) { return para(h, 'P', p, v, NULL); }
int FedmIscReaderModule_GetPortPara(int h, const wch *p, wch *out) { return para(h, 'P', p, NULL, out); }
int FedmIscReaderModule_SetReaderPara(int h, const wch *p, const wch *v) { return para(h, 'R', p, v, NULL); }
int FedmIscReaderModule_GetReaderPara(int h, const wch *p, wch *out) { return para(h, 'R', p, NULL, out); }
int FedmIscReaderModule_SetLogPara(int h, const wch *p, const wch *v) { return para(h, 'L', p, v, NULL); }

void FedmIscReaderModule_SetBusAddress(int h, unsigned char bus) { if (mod(h)) mod(h)->bus = bus; }
unsigned char FedmIscReaderModule_GetBusAddress(int h) { return mod(h) ? mod(h)->bus : 0; }
unsigned char FedmIscReaderModule_GetReaderType(int h) { return mod(h) ? mod(h)->info[4] : 0; }
int FedmIscReaderModule_GetReaderHnd(int h) { return mod(h) ? mod(h)->rdr : -101; }

int FedmIscReaderModule_GetReaderName(int h, wch *out)
{
    char name[32];
    if (!mod(h)) return -101;
    sprintf(name, "reader type %d", mod(h)->info[4]);
    widen(mod(h)->rdr ? name : "", out);
    return 0;
}

int FedmIscReaderModule_GetTagName(int h, unsigned char type, wch *out)
{
    widen(type == 0x03 ? "ISO 15693" : type == 0x04 ? "ISO 14443-A" : type == 0x84 ? "EPC Class 1 Gen 2" : "unknown", out);
    return 0;
}

/* ---- reader info (the reader's answer to its info command, mode 0: software revision (3), hardware
 * type, reader type, transponder types (2); read at connect and by ReadReaderInfo) ---- */

int FedmIscReaderModule_SetReaderType(int h, unsigned char type)
{
    if (!mod(h)) return -101;
    mod(h)->info[4] = type;
    return 0;
}

/* The family of the reader type: CPR (80-89, 110), MAX (100-103), else ISC; empty without a reader. */
const wch *FedmIscReaderModule_GetFamilyCode(int h, wch *out)
{
    int t = mod(h) ? mod(h)->info[4] : 0;
    widen(!t ? "" : (t >= 80 && t <= 89) || t == 110 ? "CPR" : t >= 100 && t <= 103 ? "MAX" : "ISC", out);
    return out;
}

/* 1 standard frame (one length byte), 2 advanced frame (two). */
int FedmIscReaderModule_SetProtocolFrameSupport(int h, unsigned int type)
{
    if (!mod(h)) return -101;
    if (type != 1 && type != 2) return -118;
    mod(h)->frame = type;
    return 0;
}

int FedmIscReaderModule_GetProtocolFrameSupport(int h) { return mod(h) ? mod(h)->frame : -101; }

int FedmIscReaderModule_ReadReaderInfo(int h, wch *out)
{
    struct mod *m = mod(h);
    char text[256] = "";
    unsigned char *i;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    if ((m->err = FEISC_0x66_ReaderInfo(m->rdr, m->bus, 0, m->info, 0))) return m->err;
    m->inforead = 1;
    i = m->info;
    sprintf(text, "Software revision: %02X%02X%02X\nHardware type: %02X\nReader type: %d\nTransponder types: %02X%02X\n",
            i[0], i[1], i[2], i[3], i[4], i[5], i[6]);
    widen(text, out);
    return 0;
}

/* Whether the info of the mode was read. */
int FedmIscReaderModule_GetReaderBoolInfo(int h, unsigned char mode, int *v)
{
    if (!mod(h)) return -101;
    *v = mode == 0 && mod(h)->inforead;
    return 0;
}

/* The byte at index idx of the mode's info. */
int FedmIscReaderModule_GetReaderByteInfo(int h, unsigned char mode, int idx, unsigned char *v)
{
    if (!mod(h)) return -101;
    if (mode || !mod(h)->inforead || idx < 0 || idx >= 7) return -118;
    *v = mod(h)->info[idx];
    return 0;
}

/* The mode's info from index idx on; returns its length. */
int FedmIscReaderModule_GetReaderByteArrayInfo(int h, unsigned char mode, int idx, unsigned char *buf)
{
    if (!mod(h)) return -101;
    if (mode || !mod(h)->inforead || idx < 0 || idx >= 7) return -118;
    memcpy(buf, mod(h)->info + idx, 7 - idx);
    return 7 - idx;
}

/* ---- data by ID ---- */

/* The bytes an ID names; count, bit and bits of the ID. NULL for a malformed ID. */
static unsigned char *field(struct mod *m, const wch *wid, int *cnt, int *bit, int *bits)
{
    char id[64];
    int f[7];
    if (!m || sscanf(narrow(wid, id, 64), "%d %d %d %d %d %d %d", f, f + 1, f + 2, f + 3, f + 4, f + 5, f + 6) != 7
        || f[2] < 0 || f[2] > 127 || f[3] < 0 || f[4] < 1 || f[3] + f[4] > 128 || f[5] > 7 || f[5] + f[6] > 8) return NULL;
    *cnt = f[4]; *bit = f[5]; *bits = f[6];
    return m->db[f[2]] + f[3];
}

static int put(int h, const wch *id, unsigned long long v)
{
    int cnt, bit, bits, i;
    unsigned char *p = field(mod(h), id, &cnt, &bit, &bits);
    if (!p) return -118;
    if (bits) p[0] = (p[0] & ~(((1 << bits) - 1) << bit)) | ((v & ((1 << bits) - 1)) << bit);
    else for (i = cnt - 1; i >= 0; i--, v >>= 8) p[i] = v;
    return 0;
}

static int get(int h, const wch *id, unsigned long long *v)
{
    int cnt, bit, bits, i;
    unsigned char *p = field(mod(h), id, &cnt, &bit, &bits);
    if (!p) return -118;
    if (bits) *v = (p[0] >> bit) & ((1 << bits) - 1);
    else for (*v = 0, i = 0; i < cnt && i < 8; i++) *v = *v << 8 | p[i];
    return 0;
}

int FedmIscReaderModule_SetBoolData(int h, const wch *id, int v) { return put(h, id, v != 0); }
int FedmIscReaderModule_SetUCharData(int h, const wch *id, unsigned char v) { return put(h, id, v); }
int FedmIscReaderModule_SetIntData(int h, const wch *id, unsigned int v) { return put(h, id, v); }
int FedmIscReaderModule_SetLongData(int h, const wch *id, long long v) { return put(h, id, v); }

int FedmIscReaderModule_GetBoolData(int h, const wch *id, int *v)
{
    unsigned long long x = 0;
    int r = get(h, id, &x);
    *v = x != 0;
    return r;
}

int FedmIscReaderModule_GetIntData(int h, const wch *id, unsigned int *v)
{
    unsigned long long x = 0;
    int r = get(h, id, &x);
    *v = x;
    return r;
}

int FedmIscReaderModule_GetLongData(int h, const wch *id, long long *v)
{
    unsigned long long x = 0;
    int r = get(h, id, &x);
    *v = x;
    return r;
}

int FedmIscReaderModule_SetUCharArrayData(int h, const wch *id, const unsigned char *buf, int len)
{
    int cnt, bit, bits;
    unsigned char *p = field(mod(h), id, &cnt, &bit, &bits);
    if (!p) return -118;
    memcpy(p, buf, len < cnt ? len : cnt);
    return 0;
}

int FedmIscReaderModule_GetUCharData(int h, const wch *id, unsigned char *buf, int len)
{
    int cnt, bit, bits;
    unsigned long long v;
    unsigned char *p = field(mod(h), id, &cnt, &bit, &bits);
    if (!p) return -118;
    if (bits) return get(h, id, &v), buf[0] = v, 0;
    memcpy(buf, p, len < cnt ? len : cnt);
    return 0;
}

/* Hex text (two characters a byte). */
int FedmIscReaderModule_SetStringData(int h, const wch *id, const wch *text)
{
    char hex[300];
    unsigned char b[128];
    int n = iso_hex(narrow(text, hex, sizeof hex), b, sizeof b);
    return n < 0 ? -118 : FedmIscReaderModule_SetUCharArrayData(h, id, b, n);
}

int FedmIscReaderModule_GetStringData(int h, const wch *id, unsigned char *out, int len)
{
    unsigned char b[128];
    int r = FedmIscReaderModule_GetUCharData(h, id, b, len / 2);
    if (!r) hexa(b, len / 2, (char *)out);
    return r;
}

/* Reader memory 0x0A: the card information of the last selected ISO 14443 transponder at 0x0800. */
int FedmIscReaderModule_GetUCharArrayData(int h, int adr, unsigned char *buf, int len, int mem)
{
    struct mod *m = mod(h);
    if (!m) return -101;
    if (mem != 0x0A || adr < 0x0800 || adr - 0x0800 + len > 64) return -118;
    memcpy(buf, m->cardinfo + adr - 0x0800, len);
    return 0;
}

/* ---- the reader's configuration by parameter name ---- */

/* A parameter's name: a dotted path below one of the configuration's roots. */
static int conf_name(const wch *wname, char *name)
{
    static const char *roots[] = { "AccessProtection", "AirInterface", "Clock", "DigitalIO", "HostInterface",
                                   "OperatingMode", "PeripheralDevice", "PowerManagement", "SystemTools", "Transponder" };
    unsigned int i, n;
    narrow(wname, name, 96);
    if (strspn(name, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789_.") != strlen(name)
        || !name[0] || strstr(name, "..") || name[strlen(name) - 1] == '.') return 0;
    for (i = 0; i < sizeof roots / sizeof roots[0]; i++)
        if (!strncmp(name, roots[i], n = strlen(roots[i])) && name[n] == '.' && name[n + 1]) return 1;
    return 0;
}

/* The parameter's entry in the module's copy (ee: the stored configuration), made when make is set. NULL
 * when it was never set (it reads as 0); err: the error when the name is no parameter's, or no room. */
static struct conf *conf(int h, const wch *wname, int ee, int make, int *err)
{
    char name[96];
    struct conf *c;
    int i, free = -1;
    *err = !mod(h) ? -101 : !conf_name(wname, name) ? -125 : 0;
    if (*err) return NULL;
    c = mod(h)->conf[ee != 0];
    for (i = 0; i < CONFS; i++) {
        if (!strcmp(c[i].name, name)) return &c[i];
        if (!c[i].name[0] && free < 0) free = i;
    }
    if (!make) return NULL;
    if (free < 0) return *err = -124, NULL;
    strcpy(c[free].name, name);
    return &c[free];
}

static int conf_set(int h, const wch *name, int ee, const unsigned char *v, int n)
{
    int err;
    struct conf *c = conf(h, name, ee, 1, &err);
    if (!c) return err;
    if (n < 0 || n > 32) return -124;
    memcpy(c->val, v, c->len = n);
    return 0;
}

static int conf_setnum(int h, const wch *name, int ee, unsigned long long v, int n)
{
    unsigned char b[8];
    int i;
    for (i = n - 1; i >= 0; i--, v >>= 8) b[i] = v;
    return conf_set(h, name, ee, b, n);
}

static int conf_num(int h, const wch *name, int ee, unsigned long long *v)
{
    int err, i;
    struct conf *c = conf(h, name, ee, 0, &err);
    for (*v = 0, i = 0; c && i < c->len; i++) *v = *v << 8 | c->val[i];
    return err;
}

int FedmIscReaderModule_TestConfigPara(int h, const wch *name)
{
    char n[96];
    return !mod(h) ? -101 : conf_name(name, n) ? 0 : -125;
}

int FedmIscReaderModule_SetBoolConfigPara(int h, const wch *p, int v, int ee) { return conf_setnum(h, p, ee, v != 0, 1); }
int FedmIscReaderModule_SetUCharConfigPara(int h, const wch *p, unsigned char v, int ee) { return conf_setnum(h, p, ee, v, 1); }
int FedmIscReaderModule_SetUIntConfigPara(int h, const wch *p, unsigned int v, int ee) { return conf_setnum(h, p, ee, v, 4); }
int FedmIscReaderModule_SetLongConfigPara(int h, const wch *p, long long v, int ee) { return conf_setnum(h, p, ee, v, 8); }

int FedmIscReaderModule_SetUCharArrayConfigPara(int h, const wch *p, const unsigned char *buf, int ee, int len)
{
    return conf_set(h, p, ee, buf, len);
}

/* Hex text, as SetStringData. */
int FedmIscReaderModule_SetStringConfigPara(int h, const wch *p, const wch *text, int ee)
{
    char hex[80];
    unsigned char b[32];
    int n = iso_hex(narrow(text, hex, sizeof hex), b, sizeof b);
    return n < 0 ? -124 : conf_set(h, p, ee, b, n);
}

#define CONF_GET(name, type) \
int FedmIscReaderModule_##name(int h, const wch *p, type *v, int ee) \
{ \
    unsigned long long x; \
    int r = conf_num(h, p, ee, &x); \
    *v = x; \
    return r; \
}
CONF_GET(GetBoolConfigPara, int)
CONF_GET(GetUCharConfigPara, unsigned char)
CONF_GET(GetUIntConfigPara, unsigned int)
CONF_GET(GetLongConfigPara, long long)

/* The parameter's ID: its byte count in the fifth field (1 for one never set). */
int FedmIscReaderModule_GetAccessID(int h, const wch *p, wch *out, int ee)
{
    char id[64];
    int err;
    struct conf *c = conf(h, p, ee, 0, &err);
    sprintf(id, "%02d 00 00 00 %02d 00 00", ee ? 1 : 0, c && c->len ? c->len : 1);
    widen(id, out);
    return err;
}

int FedmIscReaderModule_GetUCharArrayConfigPara(int h, const wch *p, unsigned char *buf, int len, int ee)
{
    int err;
    struct conf *c = conf(h, p, ee, 0, &err);
    memset(buf, 0, len);
    if (c) memcpy(buf, c->val, len < c->len ? len : c->len);
    return err;
}

int FedmIscReaderModule_GetStringConfigPara(int h, const wch *p, unsigned char *out, int len, int ee)
{
    unsigned char b[32];
    int r = FedmIscReaderModule_GetUCharArrayConfigPara(h, p, b, len / 2 < 32 ? len / 2 : 32, ee);
    if (!r) hexa(b, len / 2 < 32 ? len / 2 : 32, (char *)out);
    return r;
}

/* The module's copy (loc 0 running, 1 stored, -1 both) as text lines "<loc> name=hex"; its length, or -124
 * when longer than max. */
static int conf_text(struct mod *m, int loc, char *out, int max)
{
    int l, i, n = 0;
    out[0] = 0;
    for (l = 0; l < 2; l++)
        for (i = 0; (loc < 0 || loc == l) && i < CONFS; i++) {
            struct conf *c = &m->conf[l][i];
            if (!c->name[0]) continue;
            if (n + (int)strlen(c->name) + 2 * c->len + 5 >= max) return -124;
            n += sprintf(out + n, "%d %s=", l, c->name);
            hexa(c->val, c->len, out + n);
            n += 2 * c->len;
            n += sprintf(out + n, "\n");
        }
    return n;
}

/* Takes such lines into the module's copy: all into location loc, or (-1) each into its own; the
 * locations taken are emptied first. */
static int conf_take(int h, int loc, char *text)
{
    char *line, *save, *eq;
    wch wname[96];
    unsigned char b[32];
    int l, n;
    for (l = 0; l < 2; l++) if (loc < 0 || loc == l) memset(mod(h)->conf[l], 0, sizeof mod(h)->conf[l]);
    for (line = strtok_r(text, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
        if ((line[0] != '0' && line[0] != '1') || line[1] != ' ' || !(eq = strchr(line, '='))) continue;
        l = loc >= 0 ? loc : line[0] - '0';
        *eq = 0;
        if (strlen(line + 2) >= 96 || (n = iso_hex(eq + 1, b, 32)) < 0) continue;
        widen(line + 2, wname);
        conf_set(h, wname, l, b, n);
    }
    return 0;
}

/* The reader's configuration blocks of a location hold its text, up to a 0. */
int FedmIscReaderModule_WriteCompleteConfiguration(int h, int ee)
{
    struct mod *m = mod(h);
    unsigned char text[0x80 * ISO_CFG] = { 0 };
    int n, p, r = 0;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    if ((n = conf_text(m, ee != 0, (char *)text, sizeof text)) < 0) return n;
    for (p = 0; !r && p * ISO_CFG <= n; p++) r = FEISC_0x81_WriteConfBlock(m->rdr, m->bus, (ee ? 0x80 : 0) + p, text + p * ISO_CFG, 0);
    return m->err = r;
}

int FedmIscReaderModule_ReadCompleteConfiguration(int h, int ee)
{
    struct mod *m = mod(h);
    unsigned char text[0x80 * ISO_CFG + 1] = { 0 };
    int p, r = 0;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    for (p = 0; p < 0x80 && (!p || !memchr(text + (p - 1) * ISO_CFG, 0, ISO_CFG)); p++)
        if ((r = FEISC_0x80_ReadConfBlock(m->rdr, m->bus, (ee ? 0x80 : 0) + p, text + p * ISO_CFG, 0))) return m->err = r;
    return conf_take(h, ee != 0, (char *)text);
}

/* The reader's defaults (nothing set) in its blocks of the location, then in the module's copy. */
int FedmIscReaderModule_ResetCompleteConfiguration(int h, int ee)
{
    struct mod *m = mod(h);
    int p, r = 0;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    for (p = 0; !r && p < 0x80; p++) r = FEISC_0x83_ResetConfBlock(m->rdr, m->bus, (ee ? 0x80 : 0) + p);
    return r ? (m->err = r) : FedmIscReaderModule_ReadCompleteConfiguration(h, ee);
}

/* The reader's CPU reset: its stored configuration becomes the running one. */
int FedmIscReaderModule_ApplyConfiguration(int h, int ee)
{
    struct mod *m = mod(h);
    if (!m) return -101;
    return m->err = m->rdr ? FEISC_0x63_CPUReset(m->rdr, m->bus) : -111;
}

/* The module's copy (both locations) saved to (read: loaded from) a file. */
int FedmIscReaderModule_Serialize(int h, int read, const wch *wfile)
{
    char file[512], text[2 * CONFS * 170 + 1];
    FILE *f;
    int n;
    if (!mod(h)) return -101;
    if (!(f = fopen(narrow(wfile, file, sizeof file), read ? "r" : "w"))) return -127;
    if (read) {
        text[n = fread(text, 1, sizeof text - 1, f)] = 0;
        fclose(f);
        return conf_take(h, -1, text);
    }
    n = conf_text(mod(h), -1, text, sizeof text);
    fwrite(text, 1, n, f);
    fclose(f);
    return 0;
}

int FedmIscReaderModule_TransferXmlFileToReaderCfg(int h, const wch *file) { return FedmIscReaderModule_Serialize(h, 1, file); }
int FedmIscReaderModule_TransferReaderCfgToXmlFile(int h, const wch *file) { return FedmIscReaderModule_Serialize(h, 0, file); }

/* ---- the tables: BRM (ID 1, filled by the buffered read mode), ISO (ID 2, by the inventory) ---- */

/* The rows of a table and their count; NULL for another table. */
static struct row *table(struct mod *m, int tab, int **n)
{
    if (!m || (tab != 1 && tab != 2)) return NULL;
    *n = tab == 2 ? &m->nrows : &m->nbrm;
    return tab == 2 ? m->rows : m->brm;
}

static struct row *row(int h, int idx, int tab)
{
    int *n;
    struct row *r = table(mod(h), tab, &n);
    return r && idx >= 0 && idx < *n ? &r[idx] : NULL;
}

/* The field slot of a table data ID, or -1: 0x080000xx, 0x010000xx and 0x800000xx (the flags; 0x80000002
 * selected: 31) fields, 0x04000004 block size (30). */
static int slot(unsigned int id)
{
    return (id & 0xFFFFFFE0) == 0x08000000 ? (int)(id & 0x1F) : id == 0x04000004 ? 30 : id == 0x80000002 ? 31
        : (id & 0xFFFFFFF0) == 0x01000000 ? 32 + (int)(id & 0xF) : (id & 0xFFFFFFE0) == 0x80000000 ? 48 + (int)(id & 0x1F) : -1;
}

/* The block area of a table data ID, or -1: RxDB, TxDB, EPC bank (receive, send), TID bank, reserved bank. */
static int area(unsigned int id)
{
    return id == 0x04000001 || id == 0x04000002 ? (int)(id - 0x04000001) : id >= 0x04001001 && id <= 0x04001006 ? (int)(id - 0x04001001 + 2) : -1;
}

/* A data ID by its constant's name (FedmIscReaderConst.DATA_...), or 0. */
static unsigned int data_id(const wch *wname)
{
    static const char *fields[] = { "", "TRTYPE", "SNR", "SNR_LEN", "EPC", "EPC_HEADER", "EPC_DOMAIN", "EPC_OBJECT",
        "EPC_SNR", "", "EPC_TYPE", "AFI", "DSFID", "MEM_SIZE", "IC_REF", "TRINFO", "OPTINFO", "FSCI", "FWI", "DSI", "DRI",
        "NAD", "CID", "PROTOINFO", "EPC_CL1_GEN2_PC", "MEM_SIZE_LEN" };
    static const char *brm[] = { "", "TIMER", "DB_ADR", "DBN", "ANT_NR", "DATE", "INPUT", "STATE", "MAC_ADR" };
    static const char *flags[] = { "", "BLOCK_SIZE_SET", "SELECTED", "SNR", "EPC", "AFI", "DSFID", "TRINFO", "SYSINFO",
        "DB", "TIMER", "ANT_NR", "DATE", "ISO14443_4_INFO", "INPUT", "RSSI", "MAC_ADR" };
    char name[40];
    unsigned int i;
    narrow(wname, name, sizeof name);
    if (strncmp(name, "DATA_", 5)) return 0;
    if (!strcmp(name + 5, "BLOCK_SIZE")) return 0x04000004;
    for (i = 1; i < sizeof fields / sizeof fields[0]; i++) if (!strcmp(name + 5, fields[i])) return 0x08000000 + i;
    for (i = 1; i < sizeof brm / sizeof brm[0]; i++) if (!strcmp(name + 5, brm[i])) return 0x01000000 + i;
    for (i = 1; i < sizeof flags / sizeof flags[0]; i++) if (!strncmp(name + 5, "IS_", 3) && !strcmp(name + 8, flags[i])) return 0x80000000 + i;
    return 0;
}

/* The bytes as hex text (UTF-16). */
static void hexw(const unsigned char *b, int n, wch *out)
{
    char text[2 * ISO_MEM + 200];
    hexa(b, n, text);
    text[2 * n] = 0;
    widen(text, out);
}

static int same(const wch *a, const wch *b)
{
    while (*a && *a == *b) a++, b++;
    return *a == *b;
}

static void setf(struct row *r, int s, const unsigned char *b, int len)
{
    memcpy(r->f[s], b, len);
    r->flen[s] = len;
}

static unsigned long long getf(struct row *r, int s)
{
    unsigned long long v = 0;
    int i;
    for (i = 0; i < r->flen[s]; i++) v = v << 8 | r->f[s][i];
    return v;
}

static void setv(struct row *r, int s, unsigned long long v)
{
    int i, n = r->flen[s] ? r->flen[s] : 1;
    for (i = n - 1; i >= 0; i--, v >>= 8) r->f[s][i] = v;
    r->flen[s] = n;
}

int FedmIscReaderModule_GetTableSize(int h, int tab) { return !mod(h) ? -101 : tab == 1 || tab == 2 ? mod(h)->size[tab - 1] : -118; }

int FedmIscReaderModule_GetTableLength(int h, int tab)
{
    int *n;
    return !mod(h) ? -101 : table(mod(h), tab, &n) ? *n : -118;
}

/* A table of up to ROWS rows (emptied); the data blocks of a row must fit its memory. */
int FedmIscReaderModule_SetTableSize_II(int h, int tab, int size, int rxcnt, int rxsize, int txcnt, int txsize)
{
    int *n;
    if (!mod(h)) return -101;
    if (!table(mod(h), tab, &n)) return -118;
    if (size < 0 || size > ROWS || rxcnt < 0 || rxsize < 0 || txcnt < 0 || txsize < 0
        || (long long)rxcnt * rxsize > ISO_MEM || (long long)txcnt * txsize > ISO_MEM) return -124;
    mod(h)->size[tab - 1] = size;
    *n = 0;
    return 0;
}

int FedmIscReaderModule_SetTableSize_I(int h, int tab, int size) { return FedmIscReaderModule_SetTableSize_II(h, tab, size, 0, 0, 0, 0); }

int FedmIscReaderModule_SetTableLength(int h, int tab, int len)
{
    int *n;
    if (!mod(h)) return -101;
    if (!table(mod(h), tab, &n)) return -118;
    if (len < 0 || len > mod(h)->size[tab - 1]) return -107;
    *n = len;
    return 0;
}

int FedmIscReaderModule_ResetTable(int h, int tab, unsigned int flags)
{
    int *n;
    if (!mod(h)) return -101;
    if (!table(mod(h), tab, &n)) return -118;
    *n = 0;
    return 0;
}

#define TABLE_GET(name, type) \
int FedmIscReaderModule_##name(int h, int idx, int tab, unsigned int id, type *v) \
{ \
    struct row *r = row(h, idx, tab); \
    int s = slot(id); \
    if (!r) return -107; \
    if (s < 0) return -118; \
    *v = getf(r, s); \
    return 0; \
}
TABLE_GET(GetBoolTableData, int)
TABLE_GET(GetUCharTableData_I, unsigned char)
TABLE_GET(GetIntTableData_I, unsigned int)
TABLE_GET(GetLongTableData, long long)

int FedmIscReaderModule_GetBoolTableData_I(int h, int idx, int tab, const wch *name, int *v)
{
    return FedmIscReaderModule_GetBoolTableData(h, idx, tab, data_id(name), v);
}

int FedmIscReaderModule_GetUCharTableData_IV(int h, int idx, int tab, const wch *name, unsigned char *v)
{
    return FedmIscReaderModule_GetUCharTableData_I(h, idx, tab, data_id(name), v);
}

#define TABLE_SET(name, type) \
int FedmIscReaderModule_##name(int h, int idx, int tab, unsigned int id, type v) \
{ \
    struct row *r = row(h, idx, tab); \
    int s = slot(id); \
    if (!r) return -107; \
    if (s < 0) return -118; \
    setv(r, s, v); \
    return 0; \
}
TABLE_SET(SetBoolTableData, int)
TABLE_SET(SetUCharTableData_I, unsigned char)
TABLE_SET(SetIntTableData, unsigned int)
TABLE_SET(SetLongTableData, long long)

/* The field's bytes (the serial number, the PC). */
int FedmIscReaderModule_GetUCharTableData_III(int h, int idx, int tab, unsigned int id, unsigned char *buf, int len)
{
    struct row *r = row(h, idx, tab);
    int s = slot(id);
    if (!r) return -107;
    if (s < 0 || len > 12) return -118;
    memcpy(buf, r->f[s], len);
    return 0;
}

int FedmIscReaderModule_GetUCharTableData_V(int h, int idx, int tab, const wch *name, unsigned char *buf, int len)
{
    return FedmIscReaderModule_GetUCharTableData_III(h, idx, tab, data_id(name), buf, len);
}

int FedmIscReaderModule_SetUCharTableData_III(int h, int idx, int tab, unsigned int id, const unsigned char *buf, int len)
{
    struct row *r = row(h, idx, tab);
    int s = slot(id);
    if (!r) return -107;
    if (s < 0 || len < 0 || len > 12) return -118;
    setf(r, s, buf, len);
    return 0;
}

int FedmIscReaderModule_GetStringTableData_I(int h, int idx, int tab, unsigned int id, wch *out, int len)
{
    struct row *r = row(h, idx, tab);
    int s = slot(id);
    if (!r) return -107;
    if (s < 0) return -118;
    hexw(r->f[s], r->flen[s] < (len - 1) / 2 ? r->flen[s] : (len - 1) / 2, out);
    return 0;
}

/* Hex text. */
int FedmIscReaderModule_SetStringTableData_I(int h, int idx, int tab, unsigned int id, const wch *text)
{
    char hex[30];
    unsigned char b[12];
    int n = iso_hex(narrow(text, hex, sizeof hex), b, sizeof b);
    return n < 0 ? -118 : FedmIscReaderModule_SetUCharTableData_III(h, idx, tab, id, b, n);
}

/* The first row from start on whose field is v (text: its hex, when given). */
static int find(int h, int start, int tab, unsigned int id, unsigned long long v, const wch *text)
{
    int i, *n, s = slot(id);
    struct row *r = table(mod(h), tab, &n);
    wch hex[32];
    if (!mod(h)) return -101;
    if (s < 0 || !r) return -118;
    for (i = start < 0 ? 0 : start; i < *n; i++) {
        hexw(r[i].f[s], r[i].flen[s], hex);
        if (text ? same(hex, text) : getf(&r[i], s) == v) return i;
    }
    return -107;
}

int FedmIscReaderModule_FindBoolTableIndex(int h, int start, int tab, unsigned int id, int v) { return find(h, start, tab, id, v != 0, NULL); }
int FedmIscReaderModule_FindUCharTableIndex(int h, int start, int tab, unsigned int id, unsigned char v) { return find(h, start, tab, id, v, NULL); }
int FedmIscReaderModule_FindIntTableIndex(int h, int start, int tab, unsigned int id, int v) { return find(h, start, tab, id, (unsigned int)v, NULL); }
int FedmIscReaderModule_FindLongTableIndex(int h, int start, int tab, unsigned int id, long long v) { return find(h, start, tab, id, v, NULL); }
int FedmIscReaderModule_FindStringTableIndex(int h, int start, int tab, unsigned int id, const wch *v) { return find(h, start, tab, id, 0, v); }

/* Blocks of the row's block size (the security status: one byte a block); addressed: bytes. */
static unsigned char *blocks(int h, int idx, int tab, unsigned int id, int first, int len, int bytes)
{
    struct row *r = row(h, idx, tab);
    int a = area(id), off;
    if (!r || first < 0 || (a < 0 && id != 0x04000003)) return NULL;
    off = bytes ? first : first * (int)getf(r, 30);
    if (id == 0x04000003) return first + len <= ISO_MEM ? r->sec + first : NULL;
    return off + len <= ISO_MEM ? r->blk[a] + off : NULL;
}

int FedmIscReaderModule_GetUCharTableData_II(int h, int idx, int tab, unsigned int id, int nr, unsigned char *buf, int len)
{
    unsigned char *p = blocks(h, idx, tab, id, nr, len, 0);
    if (!p) return row(h, idx, tab) ? -118 : -107;
    memcpy(buf, p, len);
    return 0;
}

int FedmIscReaderModule_SetUCharTableData_II(int h, int idx, int tab, int id, int nr, const unsigned char *buf, int len)
{
    unsigned char *p = blocks(h, idx, tab, id, nr, len, 0);
    if (!p) return row(h, idx, tab) ? -118 : -107;
    memcpy(p, buf, len);
    return 0;
}

int FedmIscReaderModule_GetUCharTableDataAddressed(int h, int idx, int tab, int id, int start, int n, unsigned char *buf, int len)
{
    unsigned char *p = blocks(h, idx, tab, id, start, n, 1);
    if (!p) return row(h, idx, tab) ? -118 : -107;
    memcpy(buf, p, n < len ? n : len);
    return 0;
}

int FedmIscReaderModule_SetUCharTableDataAddressed(int h, int idx, int tab, int id, int start, int n, const unsigned char *buf)
{
    unsigned char *p = blocks(h, idx, tab, id, start, n, 1);
    if (!p) return row(h, idx, tab) ? -118 : -107;
    memcpy(p, buf, n);
    return 0;
}

/* A block as hex text (the security status: its byte). */
int FedmIscReaderModule_GetStringTableData_II(int h, int idx, int tab, unsigned int id, wch *out, int len, int nr)
{
    int n = id == 0x04000003 ? 1 : row(h, idx, tab) ? (int)getf(row(h, idx, tab), 30) : 0;
    unsigned char *p = blocks(h, idx, tab, id, nr, n, 0);
    if (!p) return row(h, idx, tab) ? -118 : -107;
    hexw(p, n < (len - 1) / 2 ? n : (len - 1) / 2, out);
    return 0;
}

int FedmIscReaderModule_SetStringTableData_II(int h, int idx, int tab, unsigned int id, int nr, const wch *text)
{
    char hex[2 * ISO_MEM + 2];
    unsigned char b[ISO_MEM];
    int n = iso_hex(narrow(text, hex, sizeof hex), b, sizeof b);
    return n < 0 ? -118 : FedmIscReaderModule_SetUCharTableData_II(h, idx, tab, id, nr, b, n);
}

/* The blocks read (RxDB) are those written (TxDB). */
int FedmIscReaderModule_VerifyTableData(int h, int idx, int tab, int nr, int cnt)
{
    unsigned char *rx, *tx;
    int n = row(h, idx, tab) ? cnt * (int)getf(row(h, idx, tab), 30) : 0;
    if (!(rx = blocks(h, idx, tab, 0x04000001, nr, n, 0)) || !(tx = blocks(h, idx, tab, 0x04000002, nr, n, 0)))
        return row(h, idx, tab) ? -118 : -107;
    return memcmp(rx, tx, n) ? -128 : 0;
}

/* ---- byte containers 3 and 4 (1024 bytes each) ---- */

int FedmIscReaderModule_GetUCharArrayContainer(int h, int id, unsigned char *buf)
{
    if (!mod(h)) return -101;
    if (id != 3 && id != 4) return -113;
    memcpy(buf, mod(h)->cont[id - 3], 1024);
    return 0;
}

int FedmIscReaderModule_SetUCharArrayContainer(int h, int id, const unsigned char *buf)
{
    if (!mod(h)) return -101;
    if (id != 3 && id != 4) return -113;
    memcpy(mod(h)->cont[id - 3], buf, 1024);
    return 0;
}

/* ---- protocols ---- */

/* A command to the reader as a protocol frame (adv: an advanced one; FEISC_SendTransparent): the status
 * returned, the answer's data into rsp. */
static int transfer(int rdr, int adv, int bus, int cmd, const unsigned char *req, int n, unsigned char *rsp, int *rl)
{
    unsigned char f[ISO_MEM + 80], a[ISO_MEM + 80];
    int len = iso_frame(adv, bus, cmd, req, n, f), p;
    if (len < 0 || (len = FEISC_SendTransparent(rdr, f, len, a, sizeof a, 0, 0)) < 0) return len;
    p = iso_frame_bus(a) + 2;
    memcpy(rsp, a + p + 1, *rl = len - p - 3);
    return a[p];
}

/* A command the module built: to the reader, or with BuildProtocol, its frame kept instead. */
static int xmit(struct mod *m, int cmd, const unsigned char *req, int n, unsigned char *rsp, int *rl)
{
    int (*f)(int, unsigned char, const unsigned char *, int, unsigned char *, int *, int) = cmd == 0xB0 ? FEISC_0xB0_ISOCmd
        : cmd == 0xB1 ? FEISC_0xB1_ISOCmd : cmd == 0xB2 ? FEISC_0xB2_ISOCmd : cmd == 0xB3 ? FEISC_0xB3_ISOCmd
        : cmd == 0xC1 ? FEISC_0xC1_ISOCmd : cmd == 0xC2 ? FEISC_0xC2_ISOCmd : NULL;
    if (m->built) return m->nbuilt = iso_frame(m->frame == 2, m->bus, cmd, req, n, m->built), -1;
    return f ? f(m->rdr, m->bus, req, n, rsp, rl, 0) : transfer(m->rdr, 1, m->bus, cmd, req, n, rsp, rl);
}

/* The row of the transponder a request addresses: by UID, the selected one, or the first. */
static int target_uid(struct mod *m, int mode, const unsigned char *uid, int uidlen)
{
    int i;
    for (i = 0; i < m->nrows; i++) {
        struct row *r = &m->rows[i];
        if ((mode & 7) == 1 ? r->flen[2] == uidlen && !memcmp(r->f[2], uid, uidlen)
            : (mode & 7) == 2 ? r->f[31][0] : 1) return i;
    }
    return -1;
}

#define target(m, mode, uidlen) target_uid(m, mode, (m)->db[110], uidlen)

/* Inventory answer into the table: type, then DSFID (15693) or 0, UID length, PC; then the UID. */
static void inventory(struct mod *m, const unsigned char *rsp)
{
    int i, p = 1;
    unsigned char len, type;
    memset(m->rows, 0, sizeof m->rows);
    for (i = 0; i < rsp[0] && i < m->size[1]; i++) {
        struct row *r = &m->rows[i];
        setf(r, 1, rsp + p, 1);
        if ((type = rsp[p++]) == 0x03) { setf(r, 12, rsp + p++, 1); len = 8; }
        else { len = rsp[p + 1]; setf(r, 0x18, rsp + p + 2, 2); p += 4; }
        setf(r, 2, rsp + p, len);
        r->f[16][0] = type == 0x04 ? (len > 4) + (len > 8) : 0;     /* optInfo: ISO 14443-A UID size */
        r->flen[16] = 1;
        setf(r, 3, &len, 1);
        r->f[30][0] = type == 0x84 ? 2 : type == 0x04 ? 16 : 4;
        r->flen[30] = 1;
        r->flen[31] = 1;
        p += len;
    }
    m->nrows = i;
}

/* The table keeps the EPC bank's words low byte first. */
static void swap_words(unsigned char *p, int n, int a)
{
    unsigned char b;
    for (; a == 2 && n > 1; n -= 2, p += 2) b = p[0], p[0] = p[1], p[1] = b;
}

static int cmd_b0(struct mod *m)
{
    unsigned char req[ISO_MEM + 64], rsp[ISO_MEM + 64], *d9 = m->db[9];
    int n = 2, rl = 0, st, c = m->db[8][0], mode = m->db[8][1], len = mode & 0x10 ? d9[0] : 8, t, i, bs, cnt, a = 0;
    struct row *r;
    req[0] = c; req[1] = mode;
    if ((mode & 7) == 1) {
        if (mode & 0x10) req[n++] = len;
        memcpy(req + n, m->db[110], len);
        n += len;
    }
    t = target(m, mode, len);
    r = t < 0 ? NULL : &m->rows[t];
    if (mode & 0x20) {                       /* EPC bank: RxDB for the user bank, else the bank's area */
        a = (d9[1] & 3) == 3 ? 0 : (d9[1] & 3) == 1 ? 2 : (d9[1] & 3) == 2 ? 4 : 6;
        req[n++] = d9[1]; req[n++] = d9[2]; req[n++] = d9[3];
    } else if (c == 0x22 || c == 0x23 || c == 0x24 || c == 0x2C) req[n++] = d9[3];
    if (c == 0x22 || c == 0x23 || c == 0x24 || c == 0x2C) req[n++] = d9[4];
    if (c == 0x27 || c == 0x29) req[n++] = r ? r->f[c == 0x27 ? 11 : 12][0] : 0;
    if (c == 0x24) {
        req[n++] = bs = d9[5];
        cnt = d9[4] * bs;
        if (!r || ((mode & 0x20 ? d9[2] << 8 | d9[3] : d9[3]) * bs + cnt > ISO_MEM)) return ISO_LENGTH;
        memcpy(req + n, r->blk[a + 1] + (mode & 0x20 ? d9[2] << 8 | d9[3] : d9[3]) * bs, cnt);
        swap_words(req + n, cnt, a);
        n += cnt;
    }
    st = xmit(m, 0xB0, req, n, rsp, &rl);
    if (st == 0x95) m->db[11][25] = rsp[0];
    if (st || (!r && c != 1)) return st;
    switch (c) {
    case 0x01: inventory(m, rsp); break;
    case 0x23:
        i = mode & 0x20 ? d9[2] << 8 | d9[3] : d9[3];
        r->f[30][0] = bs = rsp[1];
        m->db[10][2] = rsp[0];
        for (cnt = 0; cnt < rsp[0] && (i + cnt + 1) * bs <= ISO_MEM; cnt++) {
            r->sec[i + cnt] = rsp[2 + cnt * (bs + 1)];
            memcpy(r->blk[a] + (i + cnt) * bs, rsp + 3 + cnt * (bs + 1), bs);
            swap_words(r->blk[a] + (i + cnt) * bs, bs, a);
        }
        break;
    case 0x25:
        for (i = 0; i < m->nrows; i++) m->rows[i].f[31][0] = i == t;
        m->db[10][6] = rl ? rsp[0] : 0;
        if (rl > 1) memcpy(m->cardinfo, rsp + 1, rl - 1 > 64 ? 64 : rl - 1);
        break;
    case 0xC0: r->f[31][0] = 0; break;
    case 0x2B:
        setf(r, 2, rsp + 1, 8); setf(r, 12, rsp + 9, 1); setf(r, 11, rsp + 10, 1); setf(r, 14, rsp + 13, 1);
        setf(r, 13, rsp + 11, 2); r->f[13][0] = rsp[12]; r->f[13][1] = rsp[11];
        break;
    case 0x2C: if (d9[3] + rl <= ISO_MEM) memcpy(r->sec + d9[3], rsp, rl); break;
    }
    return st;
}

/* ISO 15693 custom commands (block 11: command, mode, manufacturer code at 2, UID at 6; parameters in
 * blocks 12 and 13, the answer into block 17; the blocks read into the row's RxDB and security status,
 * Infineon writes (0x30, 0x90) sent from its TxDB). */
static int cmd_b1(struct mod *m)
{
    unsigned char req[ISO_MEM + 128], rsp[600], *d = m->db[11];
    int n = 3, rl = 0, st, i, bs, t = target_uid(m, d[1], d + 6, 8);
    req[0] = d[2]; req[1] = d[0]; req[2] = d[1];
    if ((d[1] & 7) == 1) { memcpy(req + n, d + 6, 8); n += 8; }
    memcpy(req + n, m->db[12], 32); memcpy(req + n + 32, m->db[13], 32);
    n += 64;
    if (d[2] == 5 && (d[0] == 0x30 || d[0] == 0x90) && t >= 0) {
        bs = d[0] == 0x30 ? m->db[13][0] : m->rows[t].f[30][0];
        if ((m->db[12][28] + m->db[12][29]) * bs > ISO_MEM) return ISO_LENGTH;
        memcpy(req + n, m->rows[t].blk[1] + m->db[12][28] * bs, m->db[12][29] * bs);
        n += m->db[12][29] * bs;
    }
    st = xmit(m, 0xB1, req, n, rsp, &rl);
    if (st == 0x95) d[25] = rsp[0];
    if (st == 0x95 && rl >= 28) m->db[17][27] = rsp[27];
    if (st) return st;
    memcpy(m->db[17], rsp, rl < 32 ? rl : 32);
    if (d[2] == 0x17 && d[0] == 0xA2) memcpy(m->db[13] + 18, rsp + 18, 10);   /* KSW log status */
    for (i = 0, bs = rsp[34]; rl > 35 && t >= 0 && i < rsp[33] && (rsp[32] + i + 1) * bs <= ISO_MEM; i++) {
        m->rows[t].sec[rsp[32] + i] = rsp[35 + i * (bs + 1)];
        memcpy(m->rows[t].blk[0] + (rsp[32] + i) * bs, rsp + 36 + i * (bs + 1), bs);
        m->rows[t].f[30][0] = bs;
    }
    return st;
}

/* ISO 14443 (block 14: command, mode; block 15 byte 19: key index). The T=CL parameters (0x2B) go to the
 * selected row. */
static int cmd_b2(struct mod *m)
{
    unsigned char req[3] = { m->db[14][0], m->db[14][1], m->db[15][19] }, rsp[64];
    int rl = 0, i, st = xmit(m, 0xB2, req, 3, rsp, &rl), t = target(m, 2, 0);
    for (i = 0; !st && req[0] == 0x2B && t >= 0 && i < 6; i++) setf(&m->rows[t], 0x11 + i, rsp + i, 1);
    return st;
}

/* EPC Class 1 Gen 2 (block 27: command, mode; 28: UID length, bank, block pointer, range, mask, answered
 * mask at 18; 30: kill password, 31: lock bits, 32: access password, each after its length; 113: UID). */
static int cmd_b3(struct mod *m)
{
    unsigned char req[128], rsp[64], *d = m->db[28], *pw = m->db[m->db[27][0] == 0x18 ? 30 : 32];
    int n = 2, rl = 0, st, c = m->db[27][0], mode = m->db[27][1], len = mode & 0x10 ? d[0] : 8;
    req[0] = c; req[1] = mode;
    if ((mode & 7) == 1) {
        if (mode & 0x10) req[n++] = len;
        memcpy(req + n, m->db[113], len);
        n += len;
    }
    if (c == 0x25 || c == 0x26) {
        req[n++] = d[1] & 3; req[n++] = d[7]; req[n++] = d[8]; req[n++] = d[9];
        if (c == 0x25) { memcpy(req + n, d + 10, 2 * d[9]); n += 2 * d[9]; }
    }
    if (pw[0] > 31) return ISO_LENGTH;
    req[n++] = pw[0];
    memcpy(req + n, pw + 1, pw[0]);
    n += pw[0];
    if (c == 0x22) { memcpy(req + n, m->db[31] + 1, 3); n += 3; }
    st = xmit(m, 0xB3, req, n, rsp, &rl);
    if (st == 0x95) m->db[11][28] = rsp[0];
    if (!st && c == 0x26) memcpy(d + 18, rsp, rl > 8 ? 8 : rl);
    return st;
}

/* MIFARE Plus (block 45: the parameters, sent as they are, with the blocks written from the selected row's
 * TxDB; the blocks read go to its RxDB, 16 bytes each, at the low byte of the block number; block 47: error
 * source and code on status 0x97). */
static int cmd_c2(struct mod *m)
{
    unsigned char req[32 + ISO_MEM], rsp[600], *d = m->db[45];
    int n = 32, rl = 0, st, t = target(m, 2, 0), adr = d[13] * 16;
    memcpy(req, d, 32);
    if (d[0] >= 0xA0 && d[0] <= 0xA3 && t >= 0 && adr + d[14] * 16 <= ISO_MEM) {
        memcpy(req + n, m->rows[t].blk[1] + adr, d[14] * 16);
        n += d[14] * 16;
    }
    st = xmit(m, 0xC2, req, n, rsp, &rl);
    if (st == 0x97) memcpy(m->db[47], rsp, 3);
    if (!st && rl && t >= 0 && adr + rl <= ISO_MEM) {
        memcpy(m->rows[t].blk[0] + adr, rsp, rl);
        m->rows[t].f[30][0] = 16;
    }
    return st;
}

/* MIFARE DESFire (blocks 41-43: the parameters, sent as they are, with the data written from the selected
 * row's TxDB (0x3D, 0x3B), the data read into its RxDB, both from address 0; block 44: error source and code). */
static int cmd_c1(struct mod *m)
{
    unsigned char req[32 + ISO_MEM], rsp[600], *d = m->db[41];
    int n = 96, rl = 0, st, t = target(m, 2, 0), len = d[12] << 16 | d[13] << 8 | d[14];
    memcpy(req, d, 32); memcpy(req + 32, m->db[42], 32); memcpy(req + 64, m->db[43], 32);
    if ((d[0] == 0x3D || d[0] == 0x3B) && t >= 0 && len <= ISO_MEM) {
        memcpy(req + n, m->rows[t].blk[1], len);
        n += len;
    }
    st = xmit(m, 0xC1, req, n, rsp, &rl);
    if (st == 0x97) memcpy(m->db[44], rsp, 3);
    if (!st && rl && t >= 0) memcpy(m->rows[t].blk[0], rsp, rl);
    return st;
}

/* Data sets of the buffered read mode into the BRM table: per set, as the fields (tr) say, type, UID length
 * and UID (0x01), date (0x40), time (0x20), antenna (0x10); see iso_read_buffer. */
static void brm(struct mod *m, const unsigned char *rsp, int rl)
{
    static const unsigned char one = 1;
    int i, k, p = 3, tr = rsp[0], n = rsp[1] << 8 | rsp[2];
    for (i = 0; i < n && i < m->size[0]; i++) {
        struct row *r = &m->brm[i];
        memset(r->f, 0, sizeof r->f);
        memset(r->flen, 0, sizeof r->flen);
        if (tr & 0x01) {
            if (p + 2 + rsp[p + 1] > rl) break;
            setf(r, 1, rsp + p, 1); setf(r, 3, rsp + p + 1, 1); setf(r, 2, rsp + p + 2, rsp[p + 1]); setf(r, 48 + 3, &one, 1);
            p += 2 + rsp[p + 1];
        }
        for (k = 0; k < 3; k++)                     /* date, time, antenna: 0x01000005, 1, 4 and their flags */
            if (tr & (0x40 >> k)) {
                if (p + (k < 2 ? 4 : 1) > rl) break;
                setf(r, 32 + "\5\1\4"[k], rsp + p, k < 2 ? 4 : 1); setf(r, 48 + "\14\12\13"[k], &one, 1);
                p += k < 2 ? 4 : 1;
            }
        if (k < 3) break;
    }
    m->nbrm = i;
}

/* Read buffer (0x22): as many data sets as the BRM table holds. */
static int cmd_brm(struct mod *m)
{
    unsigned char req[2] = { m->size[0] >> 8, m->size[0] }, rsp[ISO_MEM + 80];
    int rl = 0, st = xmit(m, 0x22, req, 2, rsp, &rl);
    if (!st || st == 0x92) brm(m, rsp, rl);
    return st;
}

static int protocol(struct mod *m, int cmd)
{
    return cmd == 0xB0 ? cmd_b0(m) : cmd == 0xB1 ? cmd_b1(m) : cmd == 0xB2 ? cmd_b2(m) : cmd == 0xB3 ? cmd_b3(m)
        : cmd == 0xC1 ? cmd_c1(m) : cmd == 0xC2 ? cmd_c2(m) : cmd == 0x22 ? cmd_brm(m) : ISO_UNKNOWN_CMD;
}

/* The result of a command: its status, or its error. */
static int result(struct mod *m, int st)
{
    if (st < 0) return m->err = st;
    m->err = 0;
    return m->status = st;
}

int FedmIscReaderModule_SendProtocol__IB(int h, unsigned char cmd)
{
    struct mod *m = mod(h);
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    return result(m, protocol(m, cmd));
}

/* The frame SendProtocol(cmd) would send, into buf (1024 bytes); its length, 0 for a command the module
 * does not build. */
int FedmIscReaderModule_BuildProtocol(int h, unsigned char cmd, unsigned char *buf)
{
    struct mod *m = mod(h);
    unsigned char f[ISO_MEM + 200];
    if (!m) return 0;
    m->built = f;
    m->nbuilt = 0;
    protocol(m, cmd);
    m->built = NULL;
    if (m->nbuilt < 0 || m->nbuilt > 1024) return 0;
    memcpy(buf, f, m->nbuilt);
    return m->nbuilt;
}

/* The request's data as hex text; the answer's data the same way. */
int FedmIscReaderModule_SendStringProtocol(int h, unsigned char cmd, const wch *wreq, wch *out)
{
    struct mod *m = mod(h);
    char hex[2 * ISO_MEM + 2];
    unsigned char req[ISO_MEM], rsp[ISO_MEM + 80];
    int n, rl = 0, st;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    if ((n = iso_hex(narrow(wreq, hex, sizeof hex), req, sizeof req)) < 0) return m->err = -4052;
    if ((st = transfer(m->rdr, m->frame == 2, m->bus, cmd, req, n, rsp, &rl)) >= 0) hexw(rsp, rl, out);
    return result(m, st);
}

/* A whole frame as hex text (checksum set: the CRC added); the answer frame the same way. */
int FedmIscReaderModule_SendTransparent(int h, const wch *wsnd, int checksum, wch *out)
{
    struct mod *m = mod(h);
    char hex[2 * ISO_MEM + 162];
    unsigned char f[ISO_MEM + 80], a[ISO_MEM + 80];
    int n;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    if ((n = iso_hex(narrow(wsnd, hex, sizeof hex), f, sizeof f - 2)) < 0) return m->err = -4052;
    if ((n = FEISC_SendTransparent(m->rdr, f, n, a, sizeof a, checksum, 0)) < 0) return m->err = n;
    hexw(a, n, out);
    return result(m, a[iso_frame_bus(a) + 2]);
}

/* The reader's authentication command (0xAE) with the key (hex text) of the type (0: 16 bytes, 1: 32). */
int FedmIscReaderModule_ReaderAuthentication(int h, unsigned char type, const wch *wkey)
{
    struct mod *m = mod(h);
    char hex[80];
    unsigned char req[33], rsp[ISO_MEM + 80];
    int n, rl;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    if ((n = iso_hex(narrow(wkey, hex, sizeof hex), req + 1, 32)) < 0) return m->err = -4052;
    req[0] = type;
    return result(m, transfer(m->rdr, m->frame == 2, m->bus, 0xAE, req, n + 1, rsp, &rl));
}

/* The answers of the SAM and queue commands go to the library's response delegate, with the task (4 SAM,
 * 5 queue), the status (or error), the command and the answer. */
typedef void (*response)(int task, int err, unsigned char cmd, const unsigned char *rsp, int len);

/* A request (an APDU) to the SAM in the slot (0xC0, to all bus addresses): the SAM's answer (or its status). */
int FedmIscReaderModule_SendSAMCommand(response cb, unsigned int flag, unsigned int timeout, int rdr, int slot,
                                       const unsigned char *req, int len)
{
    unsigned char d[ISO_MEM + 1], rsp[ISO_MEM + 80];
    int rl = 0, st;
    if (len < 0 || len > ISO_MEM) return -4030;
    d[0] = slot;
    memcpy(d + 1, req, len);
    if ((st = transfer(rdr, len + 8 > 255, 255, 0xC0, d, len + 1, rsp, &rl)) < 0) return st;
    cb(4, st, 0xC0, rsp, rl);
    return 0;
}

/* A queue of count protocol frames, sent in order: each answer frame (the frames hold the bus addresses;
 * the mode, flag and timeout are not needed). */
int FedmIscReaderModule_SendQueueCommand(response cb, int flag, unsigned int timeout, unsigned char bus, int rdr, int mode,
                                         int count, const unsigned char *q, int len)
{
    unsigned char a[ISO_MEM + 80];
    int i, p, n, r;
    for (i = p = 0; i < count; i++, p += n) {
        n = p < len && q[p] == 0x02 ? (p + 3 <= len ? q[p + 1] << 8 | q[p + 2] : 0) : p < len ? q[p] : 0;
        if (n < 5 || p + n > len) return -4030;
        r = FEISC_SendTransparent(rdr, q + p, n, a, sizeof a, 0, 0);
        cb(5, r < 0 ? r : a[iso_frame_bus(a) + 2], q[p + iso_frame_bus(q + p) + 1], a, r < 0 ? 0 : r);
    }
    return 0;
}

/* An APDU to the T=CL transponder object (fetclce): its result and answer length to the callback. */
int FedmIscReaderModule_SendTclApduCommand(void (*cb)(int apdu, int err, int len), unsigned int flag, int apdu,
                                           const unsigned char *data, int len)
{
    unsigned char rsp[2048];
    int r = FETCL_Apdu(apdu, data, len, NULL);
    cb(apdu, r, r ? 0 : FETCL_GetResponseData(apdu, rsp, sizeof rsp));
    return 0;
}

/* ---- the asynchronous task ---- */

/* Its thread: new tag (task 1, first; 2, every): an inventory at each trigger, the delegate called with its
 * status and 0xB0 (task 1 ends after the first that finds a transponder); notification (3): every 100 ms
 * the buffer of the reader at the task's TCP port read into the BRM table, the delegate called with 0 and
 * 0x22 when it held data sets. Until cancelled. */
static void *task(void *arg)
{
    struct mod *m = arg;
    unsigned char req[2], rsp[ISO_MEM + 80];
    int k, st, rl;
    for (k = 0; !m->cancel; k++, usleep(10000)) {
        if (m->task_id != 3 && m->trig) {
            m->trig = 0;
            m->db[8][0] = 1; m->db[8][1] = 0;
            st = FedmIscReaderModule_SendProtocol__IB(m - mods + 1, 0xB0);
            m->task_cb(st, 0xB0);
            if (m->task_id == 1 && !st) break;
        }
        if (m->task_id == 3 && k % 10 == 0) {
            req[0] = m->size[0] >> 8; req[1] = m->size[0];
            if (!(st = transfer(m->task_rdr, 1, 255, 0x22, req, 2, rsp, &rl))) {
                brm(m, rsp, rl);
                m->task_cb(0, 0x22);
            }
        }
    }
    return NULL;
}

/* Tasks 1 and 2 on the connected reader; task 3 with the reader whose line names the TCP port (the host
 * given with connect-by-host must be this machine, as for ConnectTCP). */
int FedmIscReaderModule_StartAsyncTask(int h, int id, int byhost, const wch *whost, int port, int ack, int timeout, int crypto,
                                       const wch *key, int keepalive, int idle, int interval, void (*cb)(int, unsigned char))
{
    struct mod *m = mod(h);
    if (!m) return -101;
    if (m->task) return -4080;
    if (id < 1 || id > 3) return -4050;
    if (id < 3 && !m->rdr) return m->err = -111;
    if (id == 3 && (port < 1 || port > 65535)) return -4051;
    if (id == 3 && byhost && !local(whost)) return -1030;
    m->task_rdr = id == 3 ? FEISC_NewReader(port << 8 | ISO_TCP) : 0;
    if (m->task_rdr < 0) return m->task_rdr;
    m->task_id = id; m->task_cb = cb; m->trig = m->cancel = 0;
    if (pthread_create(&m->thread, NULL, task, m)) return -4081;
    m->task = 1;
    return 0;
}

int FedmIscReaderModule_TriggerAsyncTask(int h)
{
    if (!mod(h)) return -101;
    if (!mod(h)->task) return -4081;
    mod(h)->trig = 1;
    return 0;
}

int FedmIscReaderModule_CancelAsyncTask(int h)
{
    struct mod *m = mod(h);
    if (!m) return -101;
    if (!m->task) return -4081;
    m->cancel = 1;
    pthread_join(m->thread, NULL);
    if (m->task_rdr > 0) FEISC_DeleteReader(m->task_rdr);
    m->task = 0;
    return 0;
}
