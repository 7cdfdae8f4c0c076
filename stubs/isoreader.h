/* Shared part of the stand-ins for the HF/UHF reader module's native libraries (fecomce.c: serial port,
 * feiscce.c: reader protocol, feusbce.c: USB): the reader and transponder lines of the description file
 * named by RFID_STUBS, and the simulated reader doing the ISO commands on its transponders' memory.
 * Lines ('#' starts a comment, other leading words belong to the other stand-ins):
 *   iso-reader <hf|uhf> <type> <port>... [sw=<6 hex>] [hw=<2 hex>] [tr=<4 hex>]
 *       the reader module, reachable at the ports named (com1..com9, usb). type = the reader type number of
 *       its info answer (decimal: 31 = ID ISC.M02, an HF reader; 50 = ID ISC.MU02, a UHF reader); sw, hw, tr =
 *       software revision, hardware type and transponder-type bits of the same answer (default 0).
 *   iso-tag <iso15693|iso14443a|epc> <UID hex> <blocks>x<block size> [key=<12 hex>] [<data hex>]
 *       a transponder in the reader's field (an HF reader sees ISO 15693 and ISO 14443-A (Mifare), a UHF
 *       reader EPC Class 1 Gen 2). Memory: blocks of block size bytes (EPC: the user bank in 2-byte words),
 *       filled from data (hex, may be split into several words), the rest 0. key = the Mifare key of every
 *       sector (sectors of 4 blocks).
 * The reader and the transponders are read when the reader's port is given (iso_open); whether the reader
 * is attached, at each command. The reader's configuration blocks and a transponder's memory are kept for
 * the rest of the run while the line describing them stays the same, so writes stay. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ISO_FN static __attribute__((unused))
#define ISO_TAGS 16
#define ISO_MEM 2048
#define ISO_CFG 14

/* Port handles say which port they belong to: the low byte is the COM port number, or ISO_USB for USB. */
#define ISO_USB 0x80
#define ISO_PORT_NAME(h, buf) (((h) & 0xFF) == ISO_USB ? strcpy(buf, "usb") : (sprintf(buf, "com%d", (h) & 0xFF), buf))

/* Reader status bytes, as the demo's GetErrorText names them. */
enum { ISO_OK = 0, ISO_NO_TAG = 1, ISO_CRC = 2 /* wrong Mifare key: no valid answer */, ISO_ADR = 4, ISO_TYPE = 5,
       ISO_COLLISION = 11, ISO_RANGE = 17, ISO_UNKNOWN_CMD = 0x80, ISO_LENGTH = 0x81 };

struct iso_tag {
    char line[1024];
    int type;                           /* 0x03 ISO 15693, 0x04 ISO 14443-A, 0x84 EPC Class 1 Gen 2 */
    unsigned char uid[12];
    int uidlen, blocks, bsize;
    unsigned char key[6];
    unsigned char mem[ISO_MEM];
};

struct iso_reader {
    char line[1024];
    int uhf, rf, selected, auth_sector;  /* selected: index of the selected tag or -1 */
    unsigned char info[7];              /* software revision (3), hardware type, reader type, transponder types (2) */
    unsigned char cfg[256][ISO_CFG];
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
            g->type = !strcmp(kind, "iso15693") ? 0x03 : !strcmp(kind, "iso14443a") ? 0x04 : !strcmp(kind, "epc") ? 0x84 : 0;
            g->uidlen = iso_hex(uid, g->uid, 12);
            if (!g->type || g->uidlen < 1 || (g->type == 0x03 && g->uidlen != 8)) continue;
            if (sscanf(size, "%dx%d", &g->blocks, &g->bsize) != 2 || g->blocks < 1 || g->bsize < 1
                || g->blocks * g->bsize > ISO_MEM) continue;
            while ((t = strtok_r(NULL, " \t", &save))) {
                if (!strncmp(t, "key=", 4)) iso_hex(t + 4, g->key, 6);
                else if ((k = iso_hex(t, g->mem + off, g->blocks * g->bsize - off)) > 0) off += k;
            }
            (*ntags)++;
        }
    }
    fclose(f);
    return found;
}

/* Is a reader attached at the port ("com1", "usb")? */
ISO_FN int iso_attached(const char *port)
{
    char line[1024];
    return iso_scan(port, line, NULL, NULL);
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
        strcpy(iso_rdr.line, line);
        strtok_r(line, " \t", &save);
        iso_rdr.uhf = (t = strtok_r(NULL, " \t", &save)) && !strcmp(t, "uhf");
        iso_rdr.info[4] = (t = strtok_r(NULL, " \t", &save)) ? atoi(t) : 0;
        while ((t = strtok_r(NULL, " \t", &save))) {
            if (!strncmp(t, "sw=", 3)) iso_hex(t + 3, iso_rdr.info, 3);
            if (!strncmp(t, "hw=", 3)) iso_hex(t + 3, iso_rdr.info + 3, 1);
            if (!strncmp(t, "tr=", 3) && sscanf(t + 3, "%4x", &v) == 1) { iso_rdr.info[5] = v >> 8; iso_rdr.info[6] = v; }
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
        if (!iso_in_field(i)) continue;
        rsp[p++] = g->type;
        if (g->type == 0x03) rsp[p++] = 0;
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

/* ISO command (0xB0). req[0]: 0x01 inventory, 0x23 read / 0x24 write multiple blocks, 0x25 select.
 * req[1] mode: bits 0-2 = 0 non-addressed (the one tag in the field), 1 addressed (UID follows: 8 bytes, or
 * a length byte first with bit 4), 2 selected; bit 5 = bank byte and 2-byte address (else 1-byte address).
 * Then address, block count, and for writes the block size and the data. Read answer: count, block size,
 * then per block a security byte (0) and the data. */
ISO_FN int iso_cmd(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    int p = 2, mode, len = 8, t = -1, i, adr, n, bank = 3, k = 0;
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 2) return ISO_LENGTH;
    if (req[0] == 0x01) return iso_inventory(rsp, rsplen);
    if (req[0] < 0x23 || req[0] > 0x25) return ISO_UNKNOWN_CMD;
    mode = req[1];
    if ((mode & 7) == 1) {
        if (mode & 0x10) len = req[p++];
        if (reqlen < p + len) return ISO_LENGTH;
        t = iso_find(req + p, len);
        p += len;
    } else if ((mode & 7) == 2) t = iso_rdr.selected;
    else for (i = 0, k = 0; i < iso_ntags; i++) if (iso_in_field(i) && k++ == 0) t = i;
    if ((mode & 7) == 0 && k > 1) return ISO_COLLISION;
    if (t < 0) return ISO_NO_TAG;
    if (req[0] == 0x25) {
        iso_rdr.selected = t;
        iso_rdr.auth_sector = -1;
        return ISO_OK;
    }
    g = &iso_tags[t];
    if (mode & 0x20) { bank = req[p]; adr = req[p + 1] << 8 | req[p + 2]; p += 3; }
    else adr = req[p++];
    n = req[p++];
    if (reqlen < p) return ISO_LENGTH;
    if (bank != 3 || n < 1 || adr + n > g->blocks) return ISO_ADR;
    if (g->type == 0x04)
        for (i = adr; i < adr + n; i++) if (i / 4 != iso_rdr.auth_sector) return ISO_CRC;
    if (req[0] == 0x23) {
        if (2 + n * (1 + g->bsize) > 512) return ISO_RANGE;
        rsp[0] = n; rsp[1] = g->bsize;
        for (i = 0, p = 2; i < n; i++, p += 1 + g->bsize) {
            rsp[p] = 0;
            memcpy(rsp + p + 1, g->mem + (adr + i) * g->bsize, g->bsize);
        }
        *rsplen = p;
        return ISO_OK;
    }
    if (reqlen < p + 1 + n * g->bsize || req[p] != g->bsize) return ISO_LENGTH;
    memcpy(g->mem + adr * g->bsize, req + p + 1, n * g->bsize);
    return ISO_OK;
}

/* ISO 14443 command (0xB2). 0xB0 = authenticate the selected Mifare tag for the sector of a block:
 * req[2] block, req[3] key type (ignored: one key), req[4..9] key. */
ISO_FN int iso_cmd_14443(const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen)
{
    struct iso_tag *g;
    *rsplen = 0;
    if (reqlen < 1 || req[0] != 0xB0) return ISO_UNKNOWN_CMD;
    if (reqlen < 10) return ISO_LENGTH;
    if (iso_rdr.selected < 0) return ISO_NO_TAG;
    g = &iso_tags[iso_rdr.selected];
    if (g->type != 0x04) return ISO_TYPE;
    if (req[2] >= g->blocks) return ISO_ADR;
    iso_rdr.auth_sector = memcmp(req + 4, g->key, 6) ? -1 : req[2] / 4;
    return iso_rdr.auth_sector < 0 ? ISO_CRC : ISO_OK;
}
