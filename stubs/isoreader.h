/* Shared part of the stand-ins for the HF/UHF reader module's native libraries (fecomce.c: serial port,
 * feiscce.c: reader protocol, feusbce.c: USB; the reader library's module and fetclce.c reach the
 * simulated reader through feiscce): the reader and transponder lines of the description file
 * named by RFID_STUBS, and the simulated reader doing the ISO commands on its transponders' memory
 * (whole protocol frames too: iso_frame, FEISC_SendTransparent; with read buffer, SAM and authentication).
 * Lines ('#' starts a comment, other leading words belong to the other stand-ins):
 *   iso-reader <hf|uhf> <type> <port>... [sw=<6 hex>] [hw=<2 hex>] [tr=<4 hex>]
 *       the reader module, reachable at the ports named (com1..com9, usb, tcp:<n>: over TCP at this
 *       machine's port n). type = the reader type number of its info answer (decimal: 31, an HF
 *       reader; 50, a UHF reader); sw, hw, tr =
 *       software revision, hardware type and transponder-type bits of the same answer (default 0);
 *       key0= to key3=<32 hex>: the reader's keys (ISO 14443 authentication by key index); auth=<32 or 64
 *       hex>: its key for the host's reader authentication (0xAE); sam=<slot>: a SAM in that slot (0xC0),
 *       a card answering READ BINARY and UPDATE BINARY on its 256 bytes; id=<8 hex>: its USB device ID
 *       (feusbce.c; default 00000001).
 *   iso-tag <iso15693|iso14443a|iso14443b|epc> <UID hex> <blocks>x<block size> [key=<12 hex>] [<data hex>]
 *       a transponder in the reader's field (an HF reader sees ISO 15693, ISO 14443-A (Mifare) and ISO 14443-B, a UHF
 *       reader EPC Class 1 Gen 2). Memory: blocks of block size bytes (EPC: the user bank in 2-byte words),
 *       filled from data (hex, may be split into several words), the rest 0. key = the Mifare key of every
 *       sector (sectors of 4 blocks); key=<32 hex>: the key of a MIFARE Ultralight C, or the AES key of
 *       every key block of a MIFARE Plus (an ISO 14443-4 one, with ats=).
 *       More words: ats=<hex> an ISO 14443-4 (T=CL) transponder with this ATS (TL first) that answers APDUs;
 *       tid=<hex> the TID bank (an ICODE SLI-S: its EPC), pwd=<16 hex> the reserved bank (kill and access password) of an EPC
 *       transponder, or a MAX66140's or MAX66040's secret; locked=<n>,... blocks locked from the start;
 *       desfire: a MIFARE DESFire (with ats=; its memory holds the files, its key= is the card's key and
 *       each new application's first keys);
 *       ant=<n>: the antenna that reads it (default 1).
 * The reader and the transponders are read when the reader's port is given (iso_open); whether the reader
 * is attached, and whether its line changed, at each command. The reader's configuration blocks and a
 * transponder's memory are kept for the rest of the run while the line describing them stays the same, so
 * writes stay. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/time.h>
#include <time.h>

#define ISO_FN static __attribute__((unused))
#define ISO_TAGS 16
#define ISO_MEM 2048
#define ISO_CFG 14

/* Port handles say which port they belong to: the low byte is the COM port number, ISO_USB for USB, or
 * ISO_TCP for TCP (the TCP port number above it). */
#define ISO_USB 0x80
#define ISO_TCP 0x81
#define ISO_PORT_NAME(h, buf) (((h) & 0xFF) == ISO_USB ? strcpy(buf, "usb") : ((h) & 0xFF) == ISO_TCP \
    ? (sprintf(buf, "tcp:%d", (h) >> 8), buf) : (sprintf(buf, "com%d", (h) & 0xFF), buf))

/* Reader status bytes, as the demo's GetErrorText names them. */
enum { ISO_OK = 0, ISO_NO_TAG = 1, ISO_CRC = 2 /* wrong Mifare key: no valid answer */, ISO_ADR = 4, ISO_TYPE = 5,
       ISO_COLLISION = 11, ISO_RANGE = 17, ISO_UNKNOWN_CMD = 0x80, ISO_LENGTH = 0x81 };

/* A DESFire file: type (its create command: 0xCD standard, 0xCB backup, 0xCC value, 0xC1 linear, 0xC0
 * cyclic record), its memory (size at off), record size and count, records written (total; ptotal in the
 * transaction), value limits, value (pval in the transaction), limited credit, settings (comm., access). */
struct iso_df_file { int used, size, off, type, rsize, max, total, ptotal, lc, lo, hi, val, pval; unsigned char set[3]; };

struct iso_tag {
    char line[1024];
    int type;                           /* 0x03 ISO 15693, 0x04 ISO 14443-A, 0x05 ISO 14443-B, 0x84 EPC Class 1 Gen 2 */
    unsigned char uid[12];
    int uidlen, blocks, bsize;
    unsigned char key[16];
    unsigned char mem[ISO_MEM];
    unsigned char lock[ISO_MEM], afi, dsfid, afilock, dsfidlock, quiet, ats[32], tid[32], res[8], banklock;
    unsigned char eas, easlock, easprot, pwd[17][6], kswlock, prot[64], aqm, mbuf[9], mbuf_ok, plus_auth, easid[2], protlock[64], ksw_log[10], ksw_passive;
    time_t ksw_start;
    unsigned int plus_tb;
    int desfire, df_sel, df_free, df_frame, df_conf;    /* DESFire: selected application, free memory, version frame, configuration */
    struct { unsigned int aid; int used; struct iso_df_file file[4]; unsigned char key[4][16], kver[4], kset, nkeys; } app[4];
    int atslen, tidlen, ant;
};

struct iso_reader {
    char line[1024];
    int uhf, rf, selected, auth_sector;  /* selected: index of the selected tag or -1 */
    unsigned char info[7];              /* software revision (3), hardware type, reader type, transponder types (2) */
    unsigned char cfg[256][ISO_CFG], keys[4][16], auth[32];
    int authlen, sam_slot;
    struct iso_tag sam;                 /* the SAM, when sam_slot > 0 */
};

__attribute__((unused)) static struct iso_reader iso_rdr;
__attribute__((unused)) static struct iso_tag iso_tags[ISO_TAGS];
__attribute__((unused)) static int iso_ntags;

/* Hex text to bytes; returns the byte count, or -1 when it is not hex or longer than max. */
ISO_FN int iso_hex(const char *s, unsigned char *out, int max)
{
    int n = 0;
    unsigned int b;
    if (strlen(s) % 2) return -1;
    for (; *s; s += 2) {
        if (n >= max || !isxdigit((unsigned char)s[0]) || !isxdigit((unsigned char)s[1]) || sscanf(s, "%2x", &b) != 1) return -1;
        out[n++] = (unsigned char)b;
    }
    return n;
}

/* Reads the description file. With port given, finds the first iso-reader line naming it (line copied to
 * rline; returns 1 when found). With tags given, also parses the iso-tag lines into them. */
ISO_FN int iso_scan(const char *port, char *rline, struct iso_tag *tags, int *ntags)
{
    const char *path = getenv("RFID_STUBS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[1024], copy[1024], *w, *save, *t;
    int found = 0, off = 0, k;
    if (ntags) *ntags = 0;
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        line[strcspn(line, "#\r\n")] = 0;
        strcpy(copy, line);
        if (!(w = strtok_r(copy, " \t", &save))) continue;
        if (!strcmp(w, "iso-reader") && !found) {
            while ((t = strtok_r(NULL, " \t", &save)))
                if (!strcasecmp(t, port)) found = 1;
            if (found) strcpy(rline, line);
        } else if (!strcmp(w, "iso-tag") && tags && *ntags < ISO_TAGS) {
            struct iso_tag *g = &tags[*ntags];
            char *kind = strtok_r(NULL, " \t", &save), *uid = strtok_r(NULL, " \t", &save);
            char *size = strtok_r(NULL, " \t", &save);
            memset(g, 0, sizeof *g);
            off = 0;
            strcpy(g->line, line);
            if (!kind || !uid || !size) continue;
            g->type = !strcmp(kind, "iso15693") ? 0x03 : !strcmp(kind, "iso14443a") ? 0x04 : !strcmp(kind, "iso14443b") ? 0x05
                    : !strcmp(kind, "epc") ? 0x84 : 0;
            g->uidlen = iso_hex(uid, g->uid, 12);
            if (!g->type || g->uidlen < 1 || (g->type == 0x03 && g->uidlen != 8)) continue;
            if (sscanf(size, "%dx%d", &g->blocks, &g->bsize) != 2 || g->blocks < 1 || g->bsize < 1
                || g->blocks * g->bsize > ISO_MEM) continue;
            while ((t = strtok_r(NULL, " \t", &save))) {
                if (!strncmp(t, "key=", 4)) iso_hex(t + 4, g->key, 16);
                else if (!strncmp(t, "ats=", 4)) g->atslen = iso_hex(t + 4, g->ats, 32);
                else if (!strncmp(t, "tid=", 4)) g->tidlen = iso_hex(t + 4, g->tid, 32);
                else if (!strncmp(t, "pwd=", 4)) iso_hex(t + 4, g->res, 8);
                else if (!strcmp(t, "desfire")) g->desfire = 1, g->df_sel = -1;
                else if (!strncmp(t, "ant=", 4)) g->ant = atoi(t + 4);
                else if (!strncmp(t, "locked=", 7))
                    for (t += 6; t && (k = atoi(t + 1)) >= 0 && k < ISO_MEM; t = strchr(t + 1, ',')) g->lock[k] = 1;
                else if ((k = iso_hex(t, g->mem + off, g->blocks * g->bsize - off)) > 0) off += k;
            }
            if (!g->ant) g->ant = 1;
            (*ntags)++;
        }
    }
    fclose(f);
    return found;
}

ISO_FN int iso_open(const char *port);

/* Is a reader attached at the port ("com1", "usb")? A reader whose line changed, or came back, is
 * opened anew, so that its info follows the line. */
ISO_FN int iso_attached(const char *port)
{
    char line[1024];
    return iso_scan(port, line, NULL, NULL) && (!strcmp(line, iso_rdr.line) || iso_open(port));
}

/* Opens the reader at the port: reads the file anew, keeping the configuration and the transponders'
 * memory of lines that did not change. Returns 1 when a reader is attached there. */
ISO_FN int iso_open(const char *port)
{
    static struct iso_tag fresh[ISO_TAGS];
    char line[1024] = "", *save, *t;
    unsigned int v;
    int n, i, j, found = iso_scan(port, line, fresh, &n);
    for (i = 0; i < n; i++)
        for (j = 0; j < iso_ntags; j++)
            if (!strcmp(fresh[i].line, iso_tags[j].line)) { fresh[i] = iso_tags[j]; break; }
    memcpy(iso_tags, fresh, sizeof fresh);
    iso_ntags = n;
    if (strcmp(line, iso_rdr.line)) {
        memset(&iso_rdr.cfg, 0, sizeof iso_rdr.cfg);
        memset(iso_rdr.info, 0, sizeof iso_rdr.info);
        memset(&iso_rdr.sam, 0, sizeof iso_rdr.sam);
        iso_rdr.authlen = iso_rdr.sam_slot = 0;
        iso_rdr.sam.blocks = iso_rdr.sam.bsize = 16;
        strcpy(iso_rdr.line, line);
        strtok_r(line, " \t", &save);
        iso_rdr.uhf = (t = strtok_r(NULL, " \t", &save)) && !strcmp(t, "uhf");
        iso_rdr.info[4] = (t = strtok_r(NULL, " \t", &save)) ? atoi(t) : 0;
        while ((t = strtok_r(NULL, " \t", &save))) {
            if (!strncmp(t, "sw=", 3)) iso_hex(t + 3, iso_rdr.info, 3);
            if (!strncmp(t, "hw=", 3)) iso_hex(t + 3, iso_rdr.info + 3, 1);
            if (!strncmp(t, "key", 3) && t[3] >= '0' && t[3] <= '3' && t[4] == '=') iso_hex(t + 5, iso_rdr.keys[t[3] - '0'], 16);
            if (!strncmp(t, "tr=", 3) && sscanf(t + 3, "%4x", &v) == 1) { iso_rdr.info[5] = v >> 8; iso_rdr.info[6] = v; }
            if (!strncmp(t, "auth=", 5)) iso_rdr.authlen = iso_hex(t + 5, iso_rdr.auth, 32);
            if (!strncmp(t, "sam=", 4)) iso_rdr.sam_slot = atoi(t + 4);
        }
    }
    iso_rdr.rf = 1;
    iso_rdr.selected = iso_rdr.auth_sector = -1;
    return found;
}

/* The transponders the reader's field reaches: HF readers see the HF kinds, UHF readers EPC. */
ISO_FN int iso_in_field(int i)
{
    return iso_rdr.rf && (iso_tags[i].type == 0x84) == iso_rdr.uhf;
}

/* Finds the tag in the field with this UID; shorter UIDs compare left-padded with zeros. */
ISO_FN int iso_find(const unsigned char *uid, int len)
{
    int i, k;
    for (i = 0; i < iso_ntags; i++) {
        int d = len - iso_tags[i].uidlen;
        if (!iso_in_field(i) || d < 0) continue;
        for (k = 0; k < d && !uid[k]; k++) ;
        if (k == d && !memcmp(uid + d, iso_tags[i].uid, iso_tags[i].uidlen)) return i;
    }
    return -1;
}

/* Inventory (0x01): one record per tag in the field. ISO 15693: type, DSFID, UID (8). Others: type, 0,
 * UID length, PC (2; EPC: the EPC length in words in bits 15-11), UID. */
ISO_FN int iso_inventory(unsigned char *rsp, int *rsplen)
{
    int i, p = 1, pc;
    rsp[0] = 0;
    for (i = 0; i < iso_ntags; i++) {
        struct iso_tag *g = &iso_tags[i];
        if (!iso_in_field(i) || g->quiet) continue;
        rsp[p++] = g->type;
        if (g->type == 0x03) rsp[p++] = g->dsfid;
        else {
            pc = g->type == 0x84 ? (g->uidlen / 2) << 11 : 0;
            rsp[p++] = 0; rsp[p++] = g->uidlen; rsp[p++] = pc >> 8; rsp[p++] = pc;
        }
        memcpy(rsp + p, g->uid, g->uidlen);
        p += g->uidlen;
        rsp[0]++;
    }
    *rsplen = rsp[0] ? p : 0;
    return rsp[0] ? ISO_OK : ISO_NO_TAG;
}

/* A bank of an EPC transponder as 2-byte words (0 reserved, 1 EPC: CRC, PC, EPC; 2 TID; 3 user); bank 1
 * is built into buf. Returns the word count. */
ISO_FN int iso_bank(struct iso_tag *g, int bank, unsigned char *buf, unsigned char **words)
{
    int pc = (g->uidlen / 2) << 11;
    if (bank == 0) { *words = g->res; return 4; }
    if (bank == 2) { *words = g->tid; return g->tidlen / 2; }
    if (bank == 3) { *words = g->mem; return g->blocks * g->bsize / 2; }
    buf[0] = buf[1] = 0; buf[2] = pc >> 8; buf[3] = pc;
    memcpy(buf + 4, g->uid, g->uidlen);
    *words = buf;
    return 2 + g->uidlen / 2;
}

#define ISO_ERROR(code) (rsp[0] = (code), *rsplen = 1, 0x95)   /* the transponder's ISO error code */

/* ISO command (0xB0). req[0]: 0x01 inventory, 0x02 stay quiet, 0x22 lock / 0x23 read / 0x24 write multiple
 * blocks, 0x25 select, 0x26 reset to ready, 0x27/0x28 write/lock AFI, 0x29/0x2A write/lock DSFID, 0x2B system
 * information, 0x2C block security status, 0xC0 halt (ISO 14443). req[1] mode: bits 0-2 = 0 non-addressed
 * (the one tag in the field), 1 addressed (UID follows: 8 bytes, or a length byte first with bit 4), 2
 * selected; bit 5 = bank byte (EPC bank in bits 0-1) and 2-byte address (else 1-byte address). Then
 * address, block count (EPC: 0 = to the bank's end), and for writes the block size and the data; AFI and
 * DSFID writes: the value. Read answer: count, block size, then per block a security byte (1 = locked)
 * and the data. Select answers a 14443 tag's card information: format 1 (ATQA, SAK, ATS) for a T=CL tag,
 * else 3 (ATQA, SAK). System information: info flags, UID (8), DSFID, AFI, blocks - 1, block size - 1,
 * IC reference. A 15693 command to another kind gets ISO_TYPE; a write to a locked block or value the
 * ISO error 0x12, locking a locked one 0x11. */
ISO_FN int iso_cmd(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    int p = 2, mode, len = 8, t = -1, i, adr, n, bank = 3, k = 0, words, c;
    unsigned char buf[64], *w;
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 2) return ISO_LENGTH;
    c = req[0];
    if (c == 0x01) return iso_inventory(rsp, rsplen);
    if (c != 0x02 && c != 0xC0 && (c < 0x22 || c > 0x2C)) return ISO_UNKNOWN_CMD;
    mode = req[1];
    if ((mode & 7) == 1) {
        if (mode & 0x10) len = req[p++];
        if (reqlen < p + len) return ISO_LENGTH;
        t = iso_find(req + p, len);
        p += len;
    } else if ((mode & 7) == 2) t = iso_rdr.selected;
    else for (i = 0, k = 0; i < iso_ntags; i++) if (iso_in_field(i) && !iso_tags[i].quiet && k++ == 0) t = i;
    if ((mode & 7) == 0 && k > 1) return ISO_COLLISION;
    if (t < 0) return ISO_NO_TAG;
    g = &iso_tags[t];
    if (c == 0x25) {
        iso_rdr.selected = t;
        iso_rdr.auth_sector = -1;
        if (g->type == 0x04) {
            rsp[0] = g->atslen ? 1 : 3; rsp[1] = 0; rsp[2] = 0x44; rsp[3] = g->atslen ? 0x20 : 0x08;
            memcpy(rsp + 4, g->ats, g->atslen);
            *rsplen = 4 + g->atslen;
        }
        return ISO_OK;
    }
    if (c == 0xC0) {
        if (g->type != 0x04) return ISO_TYPE;
        iso_rdr.selected = -1;
        return ISO_OK;
    }
    if (g->type != 0x03 && c != 0x23 && c != 0x24) return ISO_TYPE;
    switch (c) {
    case 0x02: g->quiet = 1; return ISO_OK;
    case 0x26: g->quiet = 0; return ISO_OK;
    case 0x27: if (g->afilock) return ISO_ERROR(0x12); if (g->easprot & 2 && !g->pwd[16][5]) return ISO_ERROR(0x0F); g->afi = req[p]; return ISO_OK;
    case 0x28: if (g->afilock) return ISO_ERROR(0x11); g->afilock = 1; return ISO_OK;
    case 0x29: if (g->dsfidlock) return ISO_ERROR(0x12); g->dsfid = req[p]; return ISO_OK;
    case 0x2A: if (g->dsfidlock) return ISO_ERROR(0x11); g->dsfidlock = 1; return ISO_OK;
    case 0x2B:
        rsp[0] = 0x0F; memcpy(rsp + 1, g->uid, 8); rsp[9] = g->dsfid; rsp[10] = g->afi;
        rsp[11] = g->blocks - 1; rsp[12] = g->bsize - 1; rsp[13] = 0;
        *rsplen = 14;
        return ISO_OK;
    }
    if (mode & 0x20) { bank = req[p] & 3; adr = req[p + 1] << 8 | req[p + 2]; p += 3; }
    else adr = req[p++];
    n = req[p++];
    if (reqlen < p) return ISO_LENGTH;
    if (g->type == 0x84) {
        words = iso_bank(g, bank, buf, &w);
        if (!n && adr < words) n = words - adr;
        if (n < 1 || adr + n > words) return ISO_ADR;
    } else if (bank != 3 || n < 1 || adr + n > g->blocks) return ISO_ADR;
    else w = g->mem;
    if (g->type == 0x04)
        for (i = adr; i < adr + n; i++) if (i / 4 != iso_rdr.auth_sector) return ISO_CRC;
    if (c == 0x2C) {
        memcpy(rsp, g->lock + adr, n);
        *rsplen = n;
        return ISO_OK;
    }
    if (c == 0x22) {
        for (i = adr; i < adr + n; i++) if (g->lock[i]) return ISO_ERROR(0x11);
        memset(g->lock + adr, 1, n);
        return ISO_OK;
    }
    if (c == 0x23) {
        if (2 + n * (1 + g->bsize) > 512) return ISO_RANGE;
        rsp[0] = n; rsp[1] = g->bsize;
        for (i = 0, p = 2; i < n; i++, p += 1 + g->bsize) {
            rsp[p] = g->type == 0x84 ? 0 : g->lock[adr + i];
            memcpy(rsp + p + 1, w + (adr + i) * g->bsize, g->bsize);
        }
        *rsplen = p;
        return ISO_OK;
    }
    if (reqlen < p + 1 + n * g->bsize || req[p] != g->bsize) return ISO_LENGTH;
    if (g->type == 0x84 && (g->banklock >> bank & 1 || (bank == 3 && memchr(g->lock + adr, 1, n))))
        return ISO_ERROR(0x04);                             /* EPC: memory locked */
    for (i = adr; i < adr + n && g->type != 0x84; i++) if (g->lock[i]) return ISO_ERROR(0x12);
    memcpy(w + adr * g->bsize, req + p + 1, n * g->bsize);
    if (w == buf) {                                         /* EPC bank: the PC gives the EPC's length */
        g->uidlen = (buf[2] >> 3) * 2 > 12 ? 12 : (buf[2] >> 3) * 2;
        memcpy(g->uid, buf + 4, g->uidlen);
    }
    return ISO_OK;
}

/* The CRC-16 of ISO 15693 (and 14443-B) over n bytes. */
ISO_FN int iso_crc(const unsigned char *d, int n)
{
    int crc = 0xFFFF, i;
    for (i = 0; i < n * 8; i++) crc = (crc ^ (d[i / 8] >> (i % 8))) & 1 ? (crc >> 1) ^ 0x8408 : crc >> 1;
    return ~crc & 0xFFFF;
}

/* The CRC of a protocol frame: ISO 15693's, not inverted (sent low byte first). */
ISO_FN int iso_prt_crc(const unsigned char *d, int n)
{
    return ~iso_crc(d, n) & 0xFFFF;
}

/* A protocol frame (the reader's and the host's): standard (length, bus address, command, data, CRC) or
 * advanced (0x02, length (2), then the same). Returns its length, or -4030 when the data do not fit a
 * standard frame. */
ISO_FN int iso_frame(int adv, int bus, int cmd, const unsigned char *d, int n, unsigned char *out)
{
    int p = 0, len = n + (adv ? 7 : 5), crc;
    if (!adv && len > 255) return -4030;
    if (adv) out[p++] = 0x02, out[p++] = len >> 8;
    out[p++] = len; out[p++] = bus; out[p++] = cmd;
    memmove(out + p, d, n);
    crc = iso_prt_crc(out, p += n);
    out[p++] = crc; out[p++] = crc >> 8;
    return p;
}

/* Where a frame's bus address sits (its command follows, then an answer's status). */
ISO_FN int iso_frame_bus(const unsigned char *f)
{
    return f[0] == 0x02 ? 3 : 1;
}

/* Buffered read mode: read buffer (0x22; req: data sets wanted (2)). The buffer holds a data set for each
 * transponder in the field, read now: type, UID length, UID, date (century, year, month, day), time (hour,
 * minute, milliseconds of the minute (2)), antenna. Answer: the fields of a data set (0x71: UID, antenna,
 * time, date), the count (2), the data sets; none in the field: 0x92 (no valid data). */
ISO_FN int iso_read_buffer(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    int sets = reqlen >= 2 ? req[0] << 8 | req[1] : 0, i, n = 0, p = 3, ms;
    struct timeval tv;
    struct tm tm;
    gettimeofday(&tv, NULL);
    localtime_r(&tv.tv_sec, &tm);
    ms = tm.tm_sec * 1000 + (int)(tv.tv_usec / 1000);
    for (i = 0; i < iso_ntags && n < sets && p + 24 < 600; i++) {
        struct iso_tag *g = &iso_tags[i];
        if (!iso_in_field(i) || g->quiet == 2) continue;
        rsp[p++] = g->type; rsp[p++] = g->uidlen;
        memcpy(rsp + p, g->uid, g->uidlen);
        p += g->uidlen;
        rsp[p++] = (tm.tm_year + 1900) / 100; rsp[p++] = tm.tm_year % 100; rsp[p++] = tm.tm_mon + 1; rsp[p++] = tm.tm_mday;
        rsp[p++] = tm.tm_hour; rsp[p++] = tm.tm_min; rsp[p++] = ms >> 8; rsp[p++] = ms;
        rsp[p++] = g->ant;
        n++;
    }
    rsp[0] = 0x71; rsp[1] = n >> 8; rsp[2] = n;
    *rsplen = p;
    return n ? ISO_OK : 0x92;
}

/* SAM command (0xC0; req: slot, then the APDU): the answer of the SAM in that slot; no SAM there: ISO_NO_TAG. */
ISO_FN int iso_apdu(struct iso_tag *g, const unsigned char *a, int len, unsigned char *rsp, int *rsplen);
ISO_FN int iso_sam(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    *rsplen = 0;
    if (reqlen < 1 || !iso_rdr.sam_slot || req[0] != iso_rdr.sam_slot) return ISO_NO_TAG;
    return iso_apdu(&iso_rdr.sam, req + 1, reqlen - 1, rsp, rsplen);
}

/* The MAX66140's MAC of a 64-byte message: the SHA-1 rounds over one block without the final addition,
 * the words e, d, c, b, a, each low byte first. */
ISO_FN void iso_sha1_mac(const unsigned char *m, unsigned char *mac)
{
    unsigned int w[80], a = 0x67452301, b = 0xEFCDAB89, c = 0x98BADCFE, d = 0x10325476, e = 0xC3D2E1F0, t, f, k, r[5];
    int i;
    for (i = 0; i < 16; i++) w[i] = (unsigned int)m[4 * i] << 24 | m[4 * i + 1] << 16 | m[4 * i + 2] << 8 | m[4 * i + 3];
    for (; i < 80; i++) t = w[i - 3] ^ w[i - 8] ^ w[i - 14] ^ w[i - 16], w[i] = t << 1 | t >> 31;
    for (i = 0; i < 80; i++) {
        if (i < 20) f = (b & c) | (~b & d), k = 0x5A827999;
        else if (i < 40) f = b ^ c ^ d, k = 0x6ED9EBA1;
        else if (i < 60) f = (b & c) | (b & d) | (c & d), k = 0x8F1BBCDC;
        else f = b ^ c ^ d, k = 0xCA62C1D6;
        t = (a << 5 | a >> 27) + f + e + k + w[i];
        e = d; d = c; c = b << 30 | b >> 2; b = a; a = t;
    }
    r[0] = e; r[1] = d; r[2] = c; r[3] = b; r[4] = a;
    for (i = 0; i < 20; i++) mac[i] = r[i / 4] >> (8 * (i % 4));
}

/* The Maxim MAC (MAX66140, MAX66040) of secret (4), page (32; page 4: 16 and FF), then for 0xA5 page MAC
 * x[0-1], FF FF, 0x40 | page; for 0xA3 copy buffer the buffer (8, over the page's end), the page; for 0xA0
 * secret FF x4, the partial secret x (8, the first byte & 0x3F); then the UID (7, low byte first, without
 * the first), the secret's rest (4), then 0xA5: x[2-4], 0xA3: the block's CRC x (2) and FF, 0xA0: FF x3. */
ISO_FN void iso_maxim_mac(struct iso_tag *g, int c, int pg, const unsigned char *x, unsigned char *mac)
{
    unsigned char m[64] = { 0 };
    int i;
    memcpy(m, g->res, 4);
    memcpy(m + 4, g->mem + pg * 32, pg == 4 ? 16 : 32);
    if (pg == 4) memset(m + 20, 0xFF, 16);
    for (i = 0; i < 7; i++) m[41 + i] = g->uid[7 - i];
    memcpy(m + 48, g->res + 4, 4);
    m[55] = 0x80; m[62] = 0x01; m[63] = 0xB8;
    if (c == 0xA5) m[36] = x[0], m[37] = x[1], m[38] = m[39] = 0xFF, m[40] = 0x40 | pg, memcpy(m + 52, x + 2, 3);
    else if (c == 0xA3) memcpy(m + 32, g->mbuf, 8), m[40] = pg, m[52] = x[0], m[53] = x[1], m[54] = 0xFF;
    else memset(m + 36, 0xFF, 4), m[40] = x[0] & 0x3F, memcpy(m + 41, x + 1, 7), memset(m + 52, 0xFF, 3);
    iso_sha1_mac(m, mac);
}

/* The Maxim security commands (a: the parameters): 0xA5 compute page MAC (page, challenge (5): the MAC
 * into out + 1), 0xA3 copy buffer (block, MAC (20): the buffer goes to the block when the MAC over
 * secret, page, buffer and the block's CRC is right), 0xA0 generate secret (control byte, partial secret
 * (8; its first byte & 0x3F the page): the new secret is the first 8 bytes of that MAC). out[0] the page
 * CRC status (0). Returns the error code: 0xA2 page number, 0x10 block number, 0xA3 buffer not written,
 * 0xA4 written for another block, 0xA6 wrong MAC; 0 none. */
ISO_FN int iso_maxim_sec(struct iso_tag *g, int c, const unsigned char *a, int len, unsigned char *out, int *outlen)
{
    unsigned char mac[20], crc[2];
    int b, pg, i;
    if (len < (c == 0xA5 ? 6 : c == 0xA3 ? 21 : 9)) return c == 0xA5 ? 0xA2 : 0x10;
    b = a[0]; pg = c == 0xA0 ? a[1] & 0x3F : c == 0xA3 ? b / 4 : b;
    if (pg > 4 || g->bsize != 8 || (c == 0xA3 && b >= g->blocks)) return c == 0xA3 ? 0x10 : 0xA2;
    if (c == 0xA3) {
        if (!g->mbuf_ok) return 0xA3;
        if (g->mbuf[8] != b) return 0xA4;
        i = iso_crc(g->mem + b * 8, 8); crc[0] = i; crc[1] = i >> 8;
        iso_maxim_mac(g, c, pg, crc, mac);
        if (memcmp(mac, a + 1, 20)) return 0xA6;
        memcpy(g->mem + b * 8, g->mbuf, 8);
        g->mbuf_ok = 0;
    } else iso_maxim_mac(g, c, pg, a + 1, mac);
    if (c == 0xA0) memcpy(g->res, mac, 8);
    out[0] = 0;
    if (c == 0xA5) memcpy(out + 1, mac, 20);
    *outlen = c == 0xA5 ? 21 : 1;
    return 0;
}

/* APDU of an ISO 14443-B Maxim CryptoRF transponder (8-byte blocks): 0x2B system information (info flags,
 * UID, 0, AFI, blocks, block size, IC reference), 0x30 UID, 0x20 read block, 0xB0 with its security byte,
 * 0xA4 with its CRC (low byte first), 0xB4 with both, 0x27 write AFI, 0x28 lock AFI, 0xA1 write buffer
 * (block, 8 bytes), 0xA2 read buffer (block, data; error 0xA3 before a write), 0xA5, 0xA3, 0xA0 as
 * iso_maxim_sec. The answer starts with an indicator:
 * 0, or 1 and the error code (0x10 block number, 0x11 locked, 0x12 write locked, 0x01 not supported). */
ISO_FN int iso_apdu_maxim(struct iso_tag *g, const unsigned char *a, int len, unsigned char *rsp, int *rsplen)
{
    int b = len > 1 ? a[1] : -1, crc, err;
    rsp[0] = 0;
    *rsplen = 1;
    if (a[0] == 0x2B) {
        rsp[1] = 0x0F; memcpy(rsp + 2, g->uid, 8); rsp[10] = 0; rsp[11] = g->afi; rsp[12] = g->blocks; rsp[13] = 8; rsp[14] = 0;
        *rsplen = 15;
    } else if (a[0] == 0x30) {
        memcpy(rsp + 1, g->uid, 8);
        *rsplen = 9;
    } else if (a[0] && strchr("\x20\xB0\xA4\xB4\xA1", a[0]) && (b < 0 || b >= g->blocks || g->bsize != 8 || (a[0] == 0xA1 && len < 10))) {
        rsp[0] = 1; rsp[1] = 0x10; *rsplen = 2;
    } else if (a[0] == 0x20 || a[0] == 0xB0 || a[0] == 0xA4 || a[0] == 0xB4) {
        int sec = a[0] == 0xB0 || a[0] == 0xB4;
        rsp[1] = g->lock[b];
        memcpy(rsp + 1 + sec, g->mem + b * 8, 8);
        *rsplen = 9 + sec;
        crc = iso_crc(g->mem + b * 8, 8);
        if (a[0] == 0xA4 || a[0] == 0xB4) { rsp[9 + sec] = crc; rsp[10 + sec] = crc >> 8; *rsplen += 2; }
    } else if (a[0] == 0xA1) {
        memcpy(g->mbuf, a + 2, 8); g->mbuf[8] = b; g->mbuf_ok = 1;
    } else if (a[0] == 0xA2) {
        if (!g->mbuf_ok) { rsp[0] = 1; rsp[1] = 0xA3; *rsplen = 2; }
        else { rsp[1] = g->mbuf[8]; memcpy(rsp + 2, g->mbuf, 8); *rsplen = 10; }
    } else if (a[0] == 0xA0 || a[0] == 0xA3 || a[0] == 0xA5) {
        if ((err = iso_maxim_sec(g, a[0], a + 1, len - 1, rsp + 1, rsplen))) { rsp[0] = 1; rsp[1] = err; *rsplen = 2; }
        else (*rsplen)++;
    } else if (a[0] == 0x27 || a[0] == 0x28) {
        if (g->afilock) { rsp[0] = 1; rsp[1] = a[0] == 0x27 ? 0x12 : 0x11; *rsplen = 2; }
        else if (a[0] == 0x27) g->afi = b;
        else g->afilock = 1;
    } else {
        rsp[0] = 1; rsp[1] = 0x01; *rsplen = 2;
    }
    return ISO_OK;
}

/* 4 bytes, low byte first. */
ISO_FN unsigned int iso_value(const unsigned char *b)
{
    return b[0] | b[1] << 8 | b[2] << 16 | (unsigned int)b[3] << 24;
}

/* The application with this ID, or -1. */
ISO_FN int iso_df_app(struct iso_tag *g, unsigned int aid)
{
    int i;
    for (i = 0; i < 4; i++) if (g->app[i].used && g->app[i].aid == aid) return i;
    return -1;
}

/* Native MIFARE DESFire command (up to 4 applications of up to 4 files): 0x5A select application (ID low
 * byte first; 0 the card), 0xCA create application (at the card level), 0xDA delete it, 0x6A application
 * IDs, 0xFC format (at the card level: no applications), 0x5C set configuration (at the card level: option 0, then
 * the configuration byte, whose bit 0 disables format), 0x60 version (3 frames, the next ones on 0xAF:
 * hardware and software (vendor 4, type, subtype, version (2), storage size 2^(n/2), protocol), UID (7),
 * batch (5), week, year); in the selected application: file creation 0xCD standard, 0xCB backup (number,
 * [ISO ID,] communication, access (2), size (3)), 0xC1 linear, 0xC0 cyclic record (record size (3),
 * count (3)), 0xCC value file (number, communication, access (2), lower and upper limit, value (4 each),
 * limited credit), 0x6F file IDs, 0xF5 file settings (type 0-4 in that order, communication, access (2),
 * then size; limits, 0 (4), limited credit; record size, count, records), 0xDF delete file, 0xC7 commit
 * and 0xA7 abort the transaction (values and records), 0x45 key settings (settings, key count), 0x64 key
 * version (key number; 4 keys). At the card level these are 0x9D. The answer: status (0 OK, 0xAF more frames, 0xA0
 * no such application, 0xF0 no such file, 0xDE duplicate, 0x0E out of memory, 0x9D not permitted, 0x7E
 * length, 0x1C illegal command, 0x40 no such key, 0x9E parameter), then the data. */
ISO_FN int iso_apdu_desfire(struct iso_tag *g, const unsigned char *a, int len, unsigned char *rsp, int *rsplen)
{
    unsigned int aid = len >= 4 ? a[1] | a[2] << 8 | a[3] << 16 : 0;
    int i, k, st = 0, n = g->blocks * g->bsize, frame = g->df_frame, need = a[0] == 0xCA ? 6 : a[0] == 0x5A || a[0] == 0xDA ? 4
        : a[0] == 0xCD || a[0] == 0xCB ? 8 : a[0] == 0xCC ? 18 : a[0] == 0xC1 || a[0] == 0xC0 ? 11 : a[0] == 0xDF || a[0] == 0xF5 || a[0] == 0x5C ? 2 : 1;
    struct iso_df_file *F = g->df_sel >= 0 && len > 1 && a[1] < 4 ? &g->app[g->df_sel].file[a[1]] : NULL, *G;
    *rsplen = 1;
    g->df_frame = 0;
    if (len < need) st = 0x7E;
    else if (a[0] == 0x5A) st = aid && (k = iso_df_app(g, aid)) < 0 ? 0xA0 : (g->df_sel = aid ? k : -1, 0);
    else if (a[0] == 0xCA || a[0] == 0xDA) {
        k = iso_df_app(g, aid);
        if (g->df_sel >= 0) st = 0x9D;
        else if (a[0] == 0xDA) st = k < 0 ? 0xA0 : (g->app[k].used = 0);
        else if (k >= 0) st = 0xDE;
        else {
            for (k = 0; k < 4 && g->app[k].used; k++) ;
            if (k == 4) st = 0x0E;
            else {
                memset(&g->app[k], 0, sizeof g->app[k]);
                g->app[k].used = 1; g->app[k].aid = aid; g->app[k].kset = a[4]; g->app[k].nkeys = a[5] & 0x0F;
                for (i = 0; i < 4; i++) memcpy(g->app[k].key[i], g->key, 16);
            }
        }
    } else if (a[0] == 0x6A)
        for (i = 0; i < 4; i++) {
            if (!g->app[i].used) continue;
            for (k = 0; k < 3; k++) rsp[(*rsplen)++] = g->app[i].aid >> (8 * k);
        }
    else if (a[0] == 0xFC) st = g->df_sel >= 0 || g->df_conf & 1 ? 0x9D : (memset(g->app, 0, sizeof g->app), g->df_free = 0);
    else if (a[0] == 0x5C) st = g->df_sel >= 0 ? 0x9D : a[1] ? 0x9E : len != 3 ? 0x7E : (g->df_conf = a[2], 0);
    else if (a[0] == 0x60 || (a[0] == 0xAF && frame)) {
        for (k = 0; (2 << k) <= n; k++) ;
        if (frame < 2) memcpy(rsp + 1, "\x04\x01\x01\x01\x00\x00\x05", 7), rsp[6] = 2 * k + (n != 1 << k), *rsplen = 8;
        else memset(rsp, 0, 15), memcpy(rsp + 1, g->uid + g->uidlen - 7, 7), *rsplen = 15;
        st = frame < 2 ? 0xAF : 0;
        g->df_frame = frame + 1;
    } else if (a[0] && strchr("\xCD\xCB\xCC\xC1\xC0", a[0])) {
        int rs = a[len - 6] | a[len - 5] << 8 | a[len - 4] << 16, mx = a[len - 3] | a[len - 2] << 8 | a[len - 1] << 16;
        int rec = a[0] == 0xC1 || a[0] == 0xC0;
        long long size = a[0] == 0xCC ? 0 : rec ? (long long)rs * mx : mx;
        if (g->df_sel < 0) st = 0x9D;
        else if (!F) st = 0x7E;
        else if (rec && (rs < 1 || mx < 1 + (a[0] == 0xC0))) st = 0x9E;
        else if (F->used) st = 0xDE;
        else if (g->df_free + size > n) st = 0x0E;
        else {
            memset(F, 0, sizeof *F);
            F->used = 1; F->type = a[0]; F->size = (int)size; F->off = g->df_free; F->rsize = rs; F->max = mx;
            memcpy(F->set, a + 2 + (a[0] != 0xCC && len > need ? 2 : 0), 3);
            if (a[0] == 0xCC) F->lo = iso_value(a + 5), F->hi = iso_value(a + 9), F->val = F->pval = iso_value(a + 13), F->lc = a[17];
            g->df_free += size;
        }
    } else if (g->df_sel < 0 && strchr("\x6F\xF5\xDF\xC7\xA7\x45\x64", a[0])) st = 0x9D;
    else if (a[0] == 0x45) rsp[1] = g->app[g->df_sel].kset, rsp[2] = g->app[g->df_sel].nkeys, *rsplen = 3;
    else if (a[0] == 0x64) st = len < 2 || a[1] > 3 ? 0x40 : (rsp[1] = g->app[g->df_sel].kver[a[1]], *rsplen = 2, 0);
    else if (a[0] == 0x6F)
        for (i = 0; i < 4; i++) { if (g->app[g->df_sel].file[i].used) rsp[(*rsplen)++] = i; }
    else if ((a[0] == 0xF5 || a[0] == 0xDF) && (!F || !F->used)) st = 0xF0;
    else if (a[0] == 0xDF) F->used = 0;
    else if (a[0] == 0xF5) {
        rsp[1] = strchr("\xCD\xCB\xCC\xC1\xC0", F->type) - "\xCD\xCB\xCC\xC1\xC0";
        memcpy(rsp + 2, F->set, 3);
        if (F->type == 0xCC) {
            for (i = 0; i < 4; i++) rsp[5 + i] = F->lo >> 8 * i, rsp[9 + i] = F->hi >> 8 * i, rsp[13 + i] = 0;
            rsp[17] = F->lc; *rsplen = 18;
        } else {
            int v[3] = { F->rsize ? F->rsize : F->size, F->max, F->total < F->max ? F->total : F->max };
            for (i = 0; i < 9; i++) rsp[5 + i] = v[i / 3] >> 8 * (i % 3);
            *rsplen = F->rsize ? 14 : 8;
        }
    } else if (a[0] == 0xC7 || a[0] == 0xA7)
        for (i = 0; i < 4; i++) {
            G = &g->app[g->df_sel].file[i];
            if (a[0] == 0xC7) G->val = G->pval, G->total = G->ptotal;
            else G->pval = G->val, G->ptotal = G->total;
        }
    else st = 0x1C;
    rsp[0] = st;
    if (st && st != 0xAF) *rsplen = 1;
    return ISO_OK;
}

/* APDU of an ISO 14443-4 transponder (ISO 7816-4 on its memory as one file): READ BINARY (0xB0: offset
 * P1 P2, Le) and UPDATE BINARY (0xD6: offset, Lc, data); other instructions 6D00, past the end 6B00. A
 * Maxim CryptoRF (ISO 14443-B) answers its own frames, a DESFire its native commands. */
ISO_FN int iso_apdu(struct iso_tag *g, const unsigned char *a, int len, unsigned char *rsp, int *rsplen)
{
    int off = len >= 4 ? a[2] << 8 | a[3] : 0, n = len == 5 ? (a[4] ? a[4] : 256) : len > 5 ? a[4] : 0, sw = 0x9000;
    *rsplen = 0;
    if (g->type == 0x05 && len > 0) return iso_apdu_maxim(g, a, len, rsp, rsplen);
    if (g->desfire && len > 0) return iso_apdu_desfire(g, a, len, rsp, rsplen);
    if (len < 4) sw = 0x6700;
    else if (a[1] != 0xB0 && a[1] != 0xD6) sw = 0x6D00;
    else if (off + n > g->blocks * g->bsize || (a[1] == 0xD6 && len < 5 + n)) sw = a[1] == 0xD6 && len < 5 + n ? 0x6700 : 0x6B00;
    else if (a[1] == 0xB0) memcpy(rsp, g->mem + off, *rsplen = n);
    else memcpy(g->mem + off, a + 5, n);
    rsp[(*rsplen)++] = sw >> 8;
    rsp[(*rsplen)++] = sw;
    return ISO_OK;
}

/* ISO 14443 command (0xB2). 0xB0 = authenticate the selected Mifare tag for the sector of a block:
 * req[2] block, req[3] key type (ignored: one key), req[4..9] key. 0xB2 = authenticate the selected
 * MIFARE Ultralight C with the reader's key of index req[2]. T=CL with the selected ISO 14443-4 tag (the
 * fetclce stand-in): 0x2B its parameters from the ATS (FSCI, FWI, DSI, DRI, NAD and CID support), 0xBE an
 * APDU (from req[1]), 0xBD ping, 0xBC deselect. */
ISO_FN int iso_cmd_14443(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 1 || !req[0] || !strchr("\xB0\xB2\x2B\xBE\xBD\xBC", req[0])) return ISO_UNKNOWN_CMD;
    if (reqlen < (req[0] == 0xB0 ? 10 : req[0] == 0xB2 ? 3 : 1)) return ISO_LENGTH;
    if (iso_rdr.selected < 0) return ISO_NO_TAG;
    g = &iso_tags[iso_rdr.selected];
    if ((g->type != 0x04 && g->type != 0x05) || (req[0] >= 0xBC && req[0] <= 0xBE && g->type == 0x04 && !g->atslen)) return ISO_TYPE;
    if (g->type == 0x05 && req[0] <= 0xB2) return ISO_TYPE;
    if (req[0] == 0xBE) return iso_apdu(g, req + 1, reqlen - 1, rsp, rsplen);
    if (req[0] == 0xBC) iso_rdr.selected = -1;
    if (req[0] == 0xBC || req[0] == 0xBD) return ISO_OK;
    if (req[0] == 0x2B) {
        if (g->atslen < 5) return ISO_TYPE;
        rsp[0] = g->ats[1] & 0x0F; rsp[1] = g->ats[3] >> 4; rsp[2] = g->ats[2] >> 4 & 7; rsp[3] = g->ats[2] & 7;
        rsp[4] = g->ats[4] & 1; rsp[5] = g->ats[4] >> 1 & 1;
        *rsplen = 6;
        return ISO_OK;
    }
    if (req[0] == 0xB2) return req[2] < 4 && !memcmp(iso_rdr.keys[req[2]], g->key, 16) ? ISO_OK : ISO_CRC;
    if (req[2] >= g->blocks) return ISO_ADR;
    iso_rdr.auth_sector = memcmp(req + 4, g->key, 6) ? -1 : req[2] / 4;
    return iso_rdr.auth_sector < 0 ? ISO_CRC : ISO_OK;
}

/* EPC Class 1 Gen 2 command (0xB3). req[0]: 0x18 kill, 0x22 lock, 0x25 block permalock, 0x26 read permalock
 * status; req[1] mode as for 0xB0 (0 or 1; UID length byte with bit 4). Then kill: password length and
 * kill password; lock: password length, access password, the 3 bytes of mask and action bits (a bank's
 * write lock: mask and action bit 1 of its pair); permalock: bank, block pointer (2), range, mask (2 a
 * range; block permalock), password length, password. The answer of read permalock status is the mask.
 * A password must match the reserved bank's (kill: a kill password that is not 0; lock and permalock: the
 * access password when it is not 0), else ISO error 0x0F; a killed tag no longer answers. Permalocked
 * blocks (2-byte words of the user bank) refuse writes (ISO error 0x04). */
ISO_FN int iso_cmd_epc(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    static const unsigned char zero[4];
    int p = 2, len = 8, t = -1, i, k = 0, bank = 3, ptr = 0, range = 0;
    const unsigned char *pwd, *mask = NULL;
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 3) return ISO_LENGTH;
    if ((req[1] & 7) == 1) {
        if (req[1] & 0x10) len = req[p++];
        t = iso_find(req + p, len);
        p += len;
    } else for (i = 0; i < iso_ntags; i++) if (iso_in_field(i) && !iso_tags[i].quiet && k++ == 0) t = i;
    if (k > 1) return ISO_COLLISION;
    if (t < 0 || iso_tags[t].quiet == 2) return ISO_NO_TAG;
    g = &iso_tags[t];
    if (g->type != 0x84) return ISO_TYPE;
    if (req[0] == 0x25 || req[0] == 0x26) {
        bank = req[p]; ptr = req[p + 1] << 8 | req[p + 2]; range = req[p + 3]; p += 4;
        if (req[0] == 0x25) { mask = req + p; p += 2 * range; }
    }
    if (reqlen < p + 1 + req[p] + (req[0] == 0x22 ? 3 : 0)) return ISO_LENGTH;
    pwd = req + p + 1;
    if (req[0] == 0x18) {
        if (req[p] != 4 || !memcmp(g->res, zero, 4) || memcmp(pwd, g->res, 4)) return ISO_ERROR(0x0F);
        g->quiet = 2;
        return ISO_OK;
    }
    if (memcmp(g->res + 4, zero, 4) && (req[p] != 4 || memcmp(pwd, g->res + 4, 4))) return ISO_ERROR(0x0F);
    if (req[0] == 0x22) {
        const unsigned char *m = pwd + req[p];
        unsigned int bits = m[0] << 16 | m[1] << 8 | m[2];
        for (i = 1; i < 4; i++)         /* EPC, TID, user: the 3rd to 5th pairs of the masks, then of the actions */
            if (bits >> (23 - 2 * (i + 1)) & 1)
                g->banklock = (g->banklock & ~(1 << i)) | ((bits >> (13 - 2 * (i + 1)) & 1) << i);
        return ISO_OK;
    }
    if (req[0] != 0x25 && req[0] != 0x26) return ISO_UNKNOWN_CMD;
    if (bank != 3 || range < 1 || (ptr + range) * 16 > ISO_MEM) return ISO_ADR;
    for (i = 0; i < range * 16; i++) {
        if (mask && mask[i / 8] >> (7 - i % 8) & 1) g->lock[ptr * 16 + i] = 1;
        if (i % 8 == 0) rsp[i / 8] = 0;
        rsp[i / 8] |= g->lock[ptr * 16 + i] << (7 - i % 8);
    }
    *rsplen = mask ? 0 : 2 * range;
    return ISO_OK;
}

/* ISO 15693 custom command (0xB1). req[0] manufacturer code (the tag's UID byte 1 must match, else
 * ISO_TYPE), req[1] command, req[2] mode (0xB0's, with an 8-byte UID), then the parameter blocks P and Q
 * (32 bytes each: the reader module's data blocks 12 and 13), then for a write the blocks. The answer: 32
 * bytes (the module's block 17), then for reads first block, count, block size and per block a security
 * byte and the data. Commands (P<n>/Q<n>: the byte at n):
 *   NXP (4): A2/A3 set/reset EAS, A4 lock EAS (then ISO error 0x12), A5 EAS alarm (no answer without EAS);
 *     B2 random number (answer 1-2); B3 set password P9 id, P10-13 (privacy: id 4 leaves it), B4 write
 *     password (after its set password), B5 lock it (then ISO error 0x12), A6 password-protect EAS (mode
 *     bit 4: AFI; needs the EAS/AFI password, id 0x10, given; then setting EAS or AFI needs it too), BA enable privacy (no inventory
 *     answer), B9 destroy (no answer any more); A7 write EAS ID P7-8; A8 read EPC (answer 3-14, the tid=
 *     bytes), B6 protect page P4 with P5, B7 lock its protection (then ISO error 0x12), B8 protection
 *     status of blocks P26, count P27.
 *   Infineon (5): 0x10 read blocks P28, count P29; 0x30 write them (block size Q0), 0x90 too (the tag's block size); AB quiet bit Q1.
 *   STM (2): B1 write password P14 number, P15-18 (a locked one: ISO error 0x12); B3 present password (a wrong one: ISO error 0x0F);
 *     A6 kill with password 0 (P15-18); B2 lock of a memory block (P19 0x01: block P20 write-locked when
 *     P21 is not 0; P19 0x81: password P20 (0 kill) write-locked by P21 bit 0; P19 0x02: the 32 blocks of
 *     sector P20 write-locked unless P21 is FF; the sector passwords that would open them are not simulated).
 *   KSW (0x17): A0 passive (the log stops), A1 set log (Q18 flags, Q19 pointer, Q20-21 and Q22-23 limits,
 *     Q24-25 period; ISO error 0x12 while locked), A2 log status (answer 18-27: those, then the timer ticks:
 *     seconds logged since), A3 self test, A4 lock with the password Q12-17, A5 unlock with it (a wrong
 *     one: ISO error 0x0F).
 * Other commands: ISO_UNKNOWN_CMD. */
ISO_FN int iso_cmd_custom(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    int mode, t = -1, i, k = 0, p = 3, first, n, bs;
    const unsigned char *P, *Q;
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 3) return ISO_LENGTH;
    mode = req[2];
    if ((mode & 7) == 1) { t = iso_find(req + 3, 8); p += 8; }
    else if ((mode & 7) == 2) t = iso_rdr.selected;
    else for (i = 0; i < iso_ntags; i++) if (iso_in_field(i) && !iso_tags[i].quiet && k++ == 0) t = i;
    if (k > 1) return ISO_COLLISION;
    if (reqlen < p + 64) return ISO_LENGTH;
    if (t < 0 || iso_tags[t].quiet == 2) return ISO_NO_TAG;
    g = &iso_tags[t];
    if (g->type != 0x03 || g->uid[1] != req[0]) return ISO_TYPE;
    P = req + p; Q = P + 32;
    memset(rsp, 0, 32);
    *rsplen = 32;
    switch (req[0] << 8 | req[1]) {
    case 0x04A2: case 0x04A3:
        if (g->easlock) return ISO_ERROR(0x12);
        if (g->easprot & 1 && !g->pwd[16][5]) return ISO_ERROR(0x0F);
        g->eas = req[1] == 0xA2;
        return ISO_OK;
    case 0x04A4: g->easlock = 1; return ISO_OK;
    case 0x04A6:
        if (!g->pwd[16][5]) return ISO_ERROR(0x0F);
        g->easprot |= req[2] & 0x10 ? 2 : 1;
        return ISO_OK;
    case 0x04A5: return g->eas ? ISO_OK : ISO_NO_TAG;
    case 0x04B2: rsp[1] = rand(); rsp[2] = rand(); return ISO_OK;
    case 0x04B3:
        if (P[9] > 16 || memcmp(P + 10, g->pwd[P[9]], 4)) return ISO_ERROR(0x0F);
        if (P[9] == 4 && g->quiet == 3) g->quiet = 0;
        g->pwd[P[9]][5] = 1;                                /* this password was given */
        return ISO_OK;
    case 0x04B4:
        if (P[9] > 16 || !g->pwd[P[9]][5]) return ISO_ERROR(0x0F);
        if (g->pwd[P[9]][4]) return ISO_ERROR(0x12);
        memcpy(g->pwd[P[9]], P + 10, 4);
        return ISO_OK;
    case 0x04BA: g->quiet = 3; return ISO_OK;
    case 0x04B5: if (P[9] > 16) return ISO_ERROR(0x0F); g->pwd[P[9]][4] = 1; return ISO_OK;
    case 0x04B9: g->quiet = 2; return ISO_OK;
    case 0x04A7: memcpy(g->easid, P + 7, 2); return ISO_OK;
    case 0x04B7: if (P[4] < 64) g->protlock[P[4]] = 1; return ISO_OK;
    case 0x04A8: memcpy(rsp + 3, g->tid, 12); return ISO_OK;
    case 0x04B6:
        if (P[4] < 64 && g->protlock[P[4]]) return ISO_ERROR(0x12);
        if (P[4] < 64) g->prot[P[4]] = P[5];
        return ISO_OK;
    case 0x04B8: case 0x0510:
        first = req[1] == 0xB8 ? P[26] : P[28]; n = req[1] == 0xB8 ? P[27] : P[29]; bs = g->bsize;
        if (n < 1 || first + n > g->blocks || 35 + n * (bs + 1) > 512) return ISO_ADR;
        rsp[32] = first; rsp[33] = n; rsp[34] = bs; rsp[28] = n; rsp[29] = bs;
        for (i = 0; i < n; i++) {
            rsp[35 + i * (bs + 1)] = req[1] == 0xB8 ? g->prot[(first + i) / 4 & 63] : g->lock[first + i];
            memcpy(rsp + 36 + i * (bs + 1), g->mem + (first + i) * bs, bs);
        }
        *rsplen = 35 + n * (bs + 1);
        return ISO_OK;
    case 0x0530: case 0x0590:
        first = P[28]; n = P[29];
        if ((req[1] == 0x30 && Q[0] != g->bsize) || reqlen < p + 64 + n * Q[0]) return ISO_LENGTH;
        if (n < 1 || first + n > g->blocks) return ISO_ADR;
        for (i = first; i < first + n; i++)
            if (g->lock[i]) { rsp[0] = 0x12; rsp[27] = i; return 0x95; }    /* ISO error; the block at 27 */
        memcpy(g->mem + first * g->bsize, Q + 32, n * g->bsize);
        return ISO_OK;
    case 0x05AB: g->aqm = Q[1]; return ISO_OK;
    case 0x02B1:
        if (P[14] < 8 && g->pwd[P[14]][4]) return ISO_ERROR(0x12);
        if (P[14] < 8) memcpy(g->pwd[P[14]], P + 15, 4);
        return ISO_OK;
    case 0x02B3: return P[14] < 8 && !memcmp(g->pwd[P[14]], P + 15, 4) ? ISO_OK : ISO_ERROR(0x0F);
    case 0x02A6:
        if (memcmp(g->pwd[0], P + 15, 4)) return ISO_ERROR(0x0F);
        g->quiet = 2;
        return ISO_OK;
    case 0x02B2:
        if (P[19] == 0x81 && P[20] < 8) g->pwd[P[20]][4] = P[21] & 1;
        else if (P[19] == 0x02)
            for (i = P[20] * 32; i < P[20] * 32 + 32 && i < g->blocks; i++) g->lock[i] = P[21] != 0xFF;
        else if (P[19] != 0x01) break;
        else if (P[20] < g->blocks) g->lock[P[20]] = P[21] != 0;
        return ISO_OK;
    case 0x17A0: g->ksw_passive = 1; return ISO_OK;
    case 0x17A1:
        if (g->kswlock) return ISO_ERROR(0x12);
        memcpy(g->ksw_log, Q + 18, 8);
        g->ksw_passive = 0;
        g->ksw_start = time(NULL);
        return ISO_OK;
    case 0x17A2:
        i = g->ksw_start && !g->ksw_passive ? (int)(time(NULL) - g->ksw_start) : 0;
        memcpy(rsp + 18, g->ksw_log, 8);
        rsp[26] = i >> 8; rsp[27] = i;
        return ISO_OK;
    case 0x17A3: return ISO_OK;
    case 0x17A4: memcpy(g->pwd[0], Q + 12, 6); g->kswlock = 1; return ISO_OK;
    case 0x17A5:
        if (memcmp(g->pwd[0], Q + 12, 6)) return ISO_ERROR(0x0F);
        g->kswlock = 0;
        return ISO_OK;
    }
    *rsplen = 0;
    return ISO_UNKNOWN_CMD;
}

/* ISO 15693 transparent frame (0xBF): 0x02, 0x1F, request flags (0x20 addressed: the UID follows, low byte
 * first; 0x10 selected; 0x40 option: the security byte in the answer), command, for custom commands
 * (0xA0 up) the manufacturer code, then the parameters. Answers: the response flags (0), then the data.
 * 0x20 read single block (8-byte blocks); Maxim (0x2B): 0xA1 write buffer (block, 8 bytes), 0xA2 read
 * buffer (block, data; ISO error 0xA3 before a write), 0xA4 custom read block (data and its CRC, low
 * byte first), 0xA5, 0xA3, 0xA0 as iso_maxim_sec (its error code the ISO error).
 * Other commands: ISO error 0x01 (not supported); custom ones of another maker: no answer. */
ISO_FN int iso_transp(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    int fl, c, p = 4, t = -1, i, k = 0, b, crc, sec;
    unsigned char uid[8];
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 4) return ISO_LENGTH;
    fl = req[2]; c = req[3];
    if (c >= 0xA0) p++;
    if (fl & 0x20) {
        if (reqlen < p + 8) return ISO_LENGTH;
        for (i = 0; i < 8; i++) uid[i] = req[p + 7 - i];
        t = iso_find(uid, 8);
        p += 8;
    } else if (fl & 0x10) t = iso_rdr.selected;
    else for (i = 0; i < iso_ntags; i++) if (iso_in_field(i) && !iso_tags[i].quiet && k++ == 0) t = i;
    if (k > 1) return ISO_COLLISION;
    if (t < 0 || iso_tags[t].type != 0x03 || (c >= 0xA0 && iso_tags[t].uid[1] != req[4])) return ISO_NO_TAG;
    g = &iso_tags[t];
    b = p < reqlen ? req[p] : -1;
    sec = fl & 0x40 ? 1 : 0;
    rsp[0] = 0;
    if ((c == 0x20 || c == 0xA1 || c == 0xA4) && (b < 0 || b >= g->blocks || g->bsize != 8)) return ISO_ERROR(0x10);
    if (c == 0x20 || (c == 0xA4 && g->uid[1] == 0x2B)) {
        rsp[1] = g->lock[b];
        memcpy(rsp + 1 + sec, g->mem + b * 8, 8);
        *rsplen = 9 + sec;
        if (c == 0xA4) {
            crc = iso_crc(g->mem + b * 8, 8);
            rsp[(*rsplen)++] = crc;
            rsp[(*rsplen)++] = crc >> 8;
        }
        return ISO_OK;
    }
    if (c == 0xA1 && g->uid[1] == 0x2B) {
        if (reqlen < p + 9) return ISO_LENGTH;
        memcpy(g->mbuf, req + p + 1, 8);
        g->mbuf[8] = b;
        g->mbuf_ok = 1;
        *rsplen = 1;
        return ISO_OK;
    }
    if ((c == 0xA0 || c == 0xA3 || c == 0xA5) && g->uid[1] == 0x2B) {
        if ((k = iso_maxim_sec(g, c, req + p, reqlen - p, rsp + 1, rsplen))) return ISO_ERROR(k);
        (*rsplen)++;
        return ISO_OK;
    }
    if (c == 0xA2 && g->uid[1] == 0x2B) {
        if (!g->mbuf_ok) return ISO_ERROR(0xA3);
        rsp[1] = g->mbuf[8];
        memcpy(rsp + 2, g->mbuf, 8);
        *rsplen = 10;
        return ISO_OK;
    }
    return ISO_ERROR(0x01);
}

/* A MIFARE Plus value block: value (4, low byte first), its complement, the value again, then the
 * address four times (complemented every other time). */
ISO_FN void iso_set_value(unsigned char *b, unsigned int v, int adr)
{
    int i;
    for (i = 0; i < 4; i++) b[i] = b[8 + i] = v >> (8 * i), b[4 + i] = ~b[i];
    b[12] = b[14] = adr; b[13] = b[15] = ~adr;
}

#define ISO_PLUS_ERROR(code) (rsp[0] = 1, rsp[1] = 0, rsp[2] = (code), *rsplen = 3, 0x97)

/* MIFARE Plus SL3 command (0xC2) to the selected ISO 14443-4 tag. req: the parameter block (32 bytes,
 * the reader module's data block 45: 0 command, 2 reader key index, 3-4 AES key block, 12-13 block,
 * 14 block count, 15-16 source block, 17-18 destination block, 22-25 value), then for writes the blocks
 * (16 bytes each). The tag's AES key (key=) must equal the reader's key of that index. 0x70 first
 * authentication, 0x76 following one (after a first), 0x78 reset; reads (0x30-0x37) answer the blocks,
 * writes 0xA0-0xA3, value blocks: 0xB0/B1 increment, B2/B3 decrement (into the transfer buffer), B4/B5
 * transfer, B6-B9 both, C2/C3 restore. Secure messaging is not simulated: the variants act alike.
 * Errors: status 0x97 with error source 1 (the transponder) and the code: 0x06 authentication,
 * 0x09 block number. */
ISO_FN int iso_cmd_plus(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    const unsigned char *P = req;
    int c = P[0], blk = P[12] << 8 | P[13], n = P[14], src = P[15] << 8 | P[16], dst = P[17] << 8 | P[18];
    unsigned int v = (unsigned int)P[22] << 24 | P[23] << 16 | P[24] << 8 | P[25];
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 32) return ISO_LENGTH;
    if (iso_rdr.selected < 0) return ISO_NO_TAG;
    g = &iso_tags[iso_rdr.selected];
    if (g->type != 0x04 || !g->atslen) return ISO_TYPE;
    if (c == 0x70 || c == 0x76) {
        if ((c == 0x76 && !g->plus_auth) || P[2] > 3 || memcmp(iso_rdr.keys[P[2]], g->key, 16))
            return g->plus_auth = 0, ISO_PLUS_ERROR(0x06);
        g->plus_auth = 1;
        return ISO_OK;
    }
    if (c == 0x78) { g->plus_auth = 0; return ISO_OK; }
    if (!g->plus_auth) return ISO_PLUS_ERROR(0x06);
    if (g->bsize != 16) return ISO_TYPE;
    if (c >= 0x30 && c <= 0x37) {
        if (n < 1 || blk + n > g->blocks || n * 16 > 512) return ISO_PLUS_ERROR(0x09);
        memcpy(rsp, g->mem + blk * 16, *rsplen = n * 16);
        return ISO_OK;
    }
    if (c >= 0xA0 && c <= 0xA3) {
        if (n < 1 || blk + n > g->blocks) return ISO_PLUS_ERROR(0x09);
        if (reqlen < 32 + n * 16) return ISO_LENGTH;
        memcpy(g->mem + blk * 16, req + 32, n * 16);
        return ISO_OK;
    }
    if ((c >= 0xB0 && c <= 0xB3) || (c >= 0xB6 && c <= 0xB9) || c == 0xC2 || c == 0xC3) {
        if (src >= g->blocks) return ISO_PLUS_ERROR(0x09);
        g->plus_tb = iso_value(g->mem + src * 16) + (c >= 0xC2 ? 0 : c == 0xB2 || c == 0xB3 || c >= 0xB8 ? -v : v);
    } else if (c != 0xB4 && c != 0xB5) return ISO_UNKNOWN_CMD;
    if (c >= 0xB4 && c <= 0xB9) {
        if (dst >= g->blocks) return ISO_PLUS_ERROR(0x09);
        iso_set_value(g->mem + dst * 16, g->plus_tb, dst);
    }
    return ISO_OK;
}

/* A DESFire command through the reader on a file (see iso_cmd_desfire). Returns the DESFire status, or -1
 * when the data is missing. */
ISO_FN int iso_df_file(struct iso_df_file *F, unsigned char *mem, const unsigned char *P, int reqlen, unsigned char *rsp, int *rsplen)
{
    int c = P[0], off = P[9] << 16 | P[10] << 8 | P[11], n = P[12] << 16 | P[13] << 8 | P[14], i, have;
    int ro = P[15] << 16 | P[16] << 8 | P[17], rn = P[18] << 16 | P[19] << 8 | P[20], rec = F->type == 0xC1 || F->type == 0xC0;
    long long v = (long long)(unsigned int)(P[24] << 24 | P[25] << 16 | P[26] << 8 | P[27]);
    if ((c & 0x0F) != (rec ? 0x0B : F->type == 0xCC ? 0x0C : 0x0D)) return 0x9E;      /* another kind of file */
    if (c == 0x3D || c == 0x3B) {
        if (off + n > (rec ? F->rsize : F->size) || (c == 0x3B && F->type == 0xC1 && F->total >= F->max)) return 0xBE;
        if (reqlen < 96 + n) return -1;
        if (c == 0x3B && F->ptotal == F->total)                 /* a new record in this transaction */
            memset(mem + F->total % F->max * F->rsize, 0, F->rsize), F->ptotal = F->total + 1;
        memcpy(mem + (rec ? F->total % F->max * F->rsize : 0) + off, P + 96, n);
        return 0;
    }
    if (c == 0xBD) {
        if (off + n > F->size || n > 512) return 0xBE;
        memcpy(rsp, mem + off, *rsplen = n);
        return 0;
    }
    if (c == 0x6C) {
        for (i = 0; i < 4; i++) rsp[i] = F->val >> 8 * i;
        *rsplen = 4;
        return 0;
    }
    if (c == 0x1C && !F->lc) return 0x9D;
    if (c == 0x0C || c == 0xDC || c == 0x1C) {
        v = F->pval + (c == 0xDC ? -v : v);
        if (v < F->lo || v > F->hi) return 0xBE;
        F->pval = (int)v;
        return 0;
    }
    if (c == 0xEB) { F->ptotal = 0; return 0; }
    have = F->total < F->max - (F->type == 0xC0) ? F->total : F->max - (F->type == 0xC0);    /* 0xBB */
    if (!rn) rn = have - ro;
    if (rn < 1 || ro + rn > have || rn * F->rsize > 512) return 0xBE;
    for (i = 0; i < rn; i++) memcpy(rsp + i * F->rsize, mem + (F->total - ro - rn + i) % F->max * F->rsize, F->rsize);
    *rsplen = rn * F->rsize;
    return 0;
}

/* MIFARE DESFire command through the reader (0xC1), to the selected DESFire: the parameter blocks P, Q, R
 * (32 bytes each, the reader module's data blocks 41-43; P: 0 command, 2-4 application ID (low byte
 * first), 5 the reader's key index, 6 the application's key number, 7 file, 9-11 offset, 12-14 length,
 * 15-17 record offset (0 the newest), 18-20 record count (0 all), 24-27 value; Q: 2 key settings, 3 key
 * number to change, 4 its version, 5 key length, 6-29 old key; R: 0-23 new key), then for a write the
 * data. The reader's key must equal the tag's (key=: the card's and each new application's 4 keys).
 * 0xFA authenticate (and select the application), 0xBD read / 0x3D write standard data (the answer: the
 * data); value files: 0x6C value (4, low byte first), 0x0C credit, 0xDC debit, 0x1C limited credit (when
 * enabled); record files: 0x3B write a record (a new one per transaction), 0xBB read records (oldest
 * first), 0xEB clear. Values and records change at commit (0xC7). 0x54 change key settings, 0xC4 change
 * key (the old one must be right). Errors: status 0x97 with error source 1 and the DESFire status (0xAE
 * authentication, 0xA0 no such application, 0xF0 no such file, 0xBE boundary or limit, 0x9E another kind
 * of file, 0x9D not permitted). */
ISO_FN int iso_cmd_desfire(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    const unsigned char *P = req;
    unsigned int aid = P[2] | P[3] << 8 | P[4] << 16;
    const unsigned char *Q = req + 32, *key;
    int k, st = 0;
    struct iso_tag *g;
    struct iso_df_file *F;
    *rsplen = 0;
    if (reqlen < 96) return ISO_LENGTH;
    if (iso_rdr.selected < 0) return ISO_NO_TAG;
    g = &iso_tags[iso_rdr.selected];
    if (!g->desfire) return ISO_TYPE;
    if (!P[0] || !strchr("\xFA\xBD\x3D\x6C\x0C\xDC\x1C\x3B\xBB\xEB\x54\xC4", P[0])) return ISO_UNKNOWN_CMD;
    k = aid ? iso_df_app(g, aid) : -1;
    key = k < 0 ? g->key : g->app[k].key[P[6] & 3];
    if (aid && k < 0) st = 0xA0;
    else if (P[5] > 3 || P[6] > 3 || memcmp(iso_rdr.keys[P[5]], key, 16)) st = 0xAE;
    else if (k >= 0 && P[0] == 0x54) g->app[k].kset = Q[2];
    else if (k >= 0 && P[0] == 0xC4 && Q[3] < 4 && Q[5] <= 16 && !memcmp(g->app[k].key[Q[3]], Q + 6, Q[5])) {
        memset(g->app[k].key[Q[3]], 0, 16);
        memcpy(g->app[k].key[Q[3]], Q + 32, Q[5]);
        g->app[k].kver[Q[3]] = Q[4];
    } else if (P[0] == 0x54 || P[0] == 0xC4) st = k < 0 ? 0x9D : 0xAE;
    else if (P[0] == 0xFA) g->df_sel = k;
    else if (k < 0 || P[7] > 3 || !(F = &g->app[k].file[P[7]])->used) st = 0xF0;
    else if ((st = iso_df_file(F, g->mem + F->off, req, reqlen, rsp, rsplen)) < 0) return ISO_LENGTH;
    if (!st) return ISO_OK;
    rsp[0] = 1; rsp[1] = 0; rsp[2] = st; *rsplen = 3;
    return 0x97;
}
