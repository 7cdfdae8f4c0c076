/* Stand-in for the native reader module that LORNEBEX's FedmIscReaderModule_PInvoke imports (its DllImport
 * name is this file's name). Only the functions the library's jobs call. A module keeps the reader's data
 * (the request and response fields of the protocols, by data ID) and the ISO table (one row per transponder
 * of the last inventory), and talks to the reader through the feiscce stand-in (linked; the reader handle
 * is a feiscce reader object), whose simulated reader and transponders (isoreader.h) answer the commands.
 * Strings are UTF-16 (CharSet.Unicode).
 * Data IDs are texts "mem block-group block byte count bit bits" (decimal): the value sits in block
 * <block> at byte <byte>, <count> bytes, big-endian; with <bits> > 0 it is <bits> bits from bit <bit>
 * of that byte. The request fields SendProtocol reads (block 8: command, mode; 9: UID length, EPC bank,
 * address, count, block size; 110: UID) and the ones it writes (10: blocks in the answer, card information
 * format; 11 byte 25: ISO error) are the ones the tag handlers set and read.
 * The reader's configuration is kept by parameter name (the dotted paths of the library's ReaderConfig
 * constants), a copy for the running and one for the stored configuration; it travels to and from the
 * reader's configuration blocks (running: 0 up, stored: 0x80 up) and files as text lines "<0|1> name=hex".
 * Own error codes: -101 unknown module, -111 not connected, -118 unknown data ID or table, -107 no such
 * table row, -124 no room for the parameter, -125 unknown configuration parameter, -126 dependent library
 * incompatible, -127 the file does not open. Reader status bytes pass on as SendProtocol's result. */
#include <netdb.h>
#include <netinet/in.h>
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

typedef unsigned short wch;
#define MODS 32
#define ROWS 16

struct row {
    unsigned char f[32][12], flen[32];   /* 0x08000000 + i fields; 30: block size, 31: selected */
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
    int nrows;
    struct row rows[ROWS];
    struct conf conf[2][CONFS];          /* the configuration: running, stored */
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

int FedmIscReader_Init(void)
{
    int i;
    for (i = 0; i < MODS && mods[i].used; i++) ;
    if (i == MODS) return 0;
    memset(&mods[i], 0, sizeof mods[i]);
    mods[i].used = 1;
    mods[i].bus = 255;
    mods[i].frame = 1;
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

void FedmIscReaderModule_Destroy(int h)
{
    if (mod(h)) {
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
    else if (code == -124) strcpy(text, "no room for the parameter");
    else if (code == -125) strcpy(text, "unknown configuration parameter");
    else if (code == -126) strcpy(text, "dependent library incompatible");
    else if (code == -127) strcpy(text, "the file does not open");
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

/* A reader of this machine (the host names a loopback address) at a TCP port that its line names. */
int FedmIscReaderModule_ConnectTCP(int h, const wch *whost, int port)
{
    char host[256];
    struct addrinfo *ai, *a;
    int local = 0;
    if (!mod(h)) return -101;
    if (port < 1 || port > 65535) return -4004;
    if (!getaddrinfo(narrow(whost, host, sizeof host), NULL, NULL, &ai)) {
        for (a = ai; a; a = a->ai_next)
            local |= a->ai_family == AF_INET ? ntohl(((struct sockaddr_in *)a->ai_addr)->sin_addr.s_addr) >> 24 == 127
                : a->ai_family == AF_INET6 && IN6_IS_ADDR_LOOPBACK(&((struct sockaddr_in6 *)a->ai_addr)->sin6_addr);
        freeaddrinfo(ai);
    }
    return local ? attach(mod(h), port << 8 | ISO_TCP) : (mod(h)->err = -1030);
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
    char hex[3];
    int i, r = FedmIscReaderModule_GetUCharData(h, id, b, len / 2);
    for (i = 0; !r && i < len / 2; i++) { sprintf(hex, "%02X", b[i]); memcpy(out + 2 * i, hex, 2); }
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
    char hex[3];
    int i, r = FedmIscReaderModule_GetUCharArrayConfigPara(h, p, b, len / 2 < 32 ? len / 2 : 32, ee);
    for (i = 0; !r && i < len / 2 && i < 32; i++) { sprintf(hex, "%02X", b[i]); memcpy(out + 2 * i, hex, 2); }
    return r;
}

/* The module's copy (loc 0 running, 1 stored, -1 both) as text lines "<loc> name=hex"; its length, or -124
 * when longer than max. */
static int conf_text(struct mod *m, int loc, char *out, int max)
{
    int l, i, k, n = 0;
    out[0] = 0;
    for (l = 0; l < 2; l++)
        for (i = 0; (loc < 0 || loc == l) && i < CONFS; i++) {
            struct conf *c = &m->conf[l][i];
            if (!c->name[0]) continue;
            if (n + (int)strlen(c->name) + 2 * c->len + 5 >= max) return -124;
            n += sprintf(out + n, "%d %s=", l, c->name);
            for (k = 0; k < c->len; k++) n += sprintf(out + n, "%02X", c->val[k]);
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

/* ---- the ISO table (ID 2) ---- */

static struct row *row(int h, int idx, int tab)
{
    struct mod *m = mod(h);
    return m && tab == 2 && idx >= 0 && idx < m->nrows ? &m->rows[idx] : NULL;
}

/* The field slot of a table data ID, or -1. */
static int slot(unsigned int id)
{
    return (id & 0xFFFFFFE0) == 0x08000000 ? (int)(id & 0x1F) : id == 0x04000004 ? 30 : id == 0x80000002 ? 31 : -1;
}

/* The block area of a table data ID, or -1: RxDB, TxDB, EPC bank (receive, send), TID bank, reserved bank. */
static int area(unsigned int id)
{
    return id == 0x04000001 || id == 0x04000002 ? (int)(id - 0x04000001) : id >= 0x04001001 && id <= 0x04001006 ? (int)(id - 0x04001001 + 2) : -1;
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

int FedmIscReaderModule_GetTableSize(int h, int tab) { return !mod(h) ? -101 : tab == 2 ? ROWS : -118; }
int FedmIscReaderModule_GetTableLength(int h, int tab) { return !mod(h) ? -101 : tab == 2 ? mod(h)->nrows : -118; }

int FedmIscReaderModule_ResetTable(int h, int tab, unsigned int flags)
{
    if (!mod(h)) return -101;
    if (tab != 2) return -118;
    mod(h)->nrows = 0;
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
TABLE_SET(SetUCharTableData_I, unsigned char)
TABLE_SET(SetIntTableData, unsigned int)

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

int FedmIscReaderModule_GetStringTableData_I(int h, int idx, int tab, unsigned int id, wch *out, int len)
{
    struct row *r = row(h, idx, tab);
    int s = slot(id), i;
    char hex[32];
    if (!r) return -107;
    if (s < 0) return -118;
    for (i = 0; i < r->flen[s] && 2 * i + 2 < len; i++) sprintf(hex + 2 * i, "%02X", r->f[s][i]);
    hex[2 * i] = 0;
    widen(hex, out);
    return 0;
}

int FedmIscReaderModule_FindBoolTableIndex(int h, int start, int tab, unsigned int id, int v)
{
    int i, s = slot(id);
    if (!mod(h)) return -101;
    if (s < 0 || tab != 2) return -118;
    for (i = start < 0 ? 0 : start; i < mod(h)->nrows; i++)
        if ((getf(&mod(h)->rows[i], s) != 0) == (v != 0)) return i;
    return -107;
}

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

/* ---- protocols ---- */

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
    for (i = 0; i < rsp[0] && i < ROWS; i++) {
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
    st = FEISC_0xB0_ISOCmd(m->rdr, m->bus, req, n, rsp, &rl, 0);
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
    st = FEISC_0xB1_ISOCmd(m->rdr, m->bus, req, n, rsp, &rl, 0);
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
    int rl = 0, i, st = FEISC_0xB2_ISOCmd(m->rdr, m->bus, req, 3, rsp, &rl, 0), t = target(m, 2, 0);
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
    st = FEISC_0xB3_ISOCmd(m->rdr, m->bus, req, n, rsp, &rl, 0);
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
    st = FEISC_0xC2_ISOCmd(m->rdr, m->bus, req, n, rsp, &rl, 0);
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
    st = FEISC_0xC1_ISOCmd(m->rdr, m->bus, req, n, rsp, &rl, 0);
    if (st == 0x97) memcpy(m->db[44], rsp, 3);
    if (!st && rl && t >= 0) memcpy(m->rows[t].blk[0], rsp, rl);
    return st;
}

int FedmIscReaderModule_SendProtocol__IB(int h, unsigned char cmd)
{
    struct mod *m = mod(h);
    int st;
    if (!m) return -101;
    if (!m->rdr) return m->err = -111;
    st = cmd == 0xB0 ? cmd_b0(m) : cmd == 0xB1 ? cmd_b1(m) : cmd == 0xB2 ? cmd_b2(m) : cmd == 0xB3 ? cmd_b3(m) : cmd == 0xC1 ? cmd_c1(m) : cmd == 0xC2 ? cmd_c2(m) : ISO_UNKNOWN_CMD;
    if (st < 0) m->err = st;
    else m->err = 0, m->status = st;
    return st;
}
