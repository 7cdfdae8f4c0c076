/* Stand-in for fetclce.dll, the ISO 14443-4 (T=CL) library of the handheld's HF reader module (used by the
 * reader library's FedmIscTagHandler_ISO14443_4 and FedmIscReaderModule_PInvoke). Only the functions the
 * code calls. A transponder object belongs to a reader object of the feiscce stand-in (linked); its
 * APDUs, ping and deselect go to the transponder the reader has selected (isoreader.h: iso_cmd_14443).
 * CID and NAD are kept but not checked. Own error codes: -4200 no new object, -4220 unknown handle. */
#include <string.h>

int FEISC_0xB2_ISOCmd(int hnd, unsigned char bus, const unsigned char *req, int reqlen, unsigned char *rsp, int *rsplen, int format);

#define OBJS 8
static struct { int rdr, rl; unsigned char bus, cid, nad, rsp[2048]; } objs[OBJS];

int FETCL_NewTransponder(int rdr, unsigned char bus, unsigned char cid, unsigned char nad, int usecid, int usenad)
{
    int i;
    for (i = 0; i < OBJS && objs[i].rdr; i++) ;
    if (i == OBJS) return -4200;
    if (rdr <= 0) return -4020;                                 /* unknown reader handle */
    objs[i].rdr = rdr; objs[i].bus = bus; objs[i].cid = cid; objs[i].nad = nad; objs[i].rl = 0;
    return i + 1;
}

static int find(int h)
{
    return h >= 1 && h <= OBJS && objs[h - 1].rdr ? h - 1 : -1;
}

int FETCL_DeleteTransponder(int h)
{
    if (find(h) < 0) return -4220;
    objs[h - 1].rdr = 0;
    return 0;
}

static int send(int h, unsigned char op, const unsigned char *data, int len)
{
    unsigned char req[2049];
    int i = find(h);
    if (i < 0) return -4220;
    if (len > 2048) len = 2048;
    req[0] = op;
    memcpy(req + 1, data, len);
    objs[i].rl = 0;
    return FEISC_0xB2_ISOCmd(objs[i].rdr, objs[i].bus, req, len + 1, objs[i].rsp, &objs[i].rl, 0);
}

int FETCL_Apdu(int h, const unsigned char *apdu, int len, void *init) { return send(h, 0xBE, apdu, len); }
int FETCL_Ping(int h) { return send(h, 0xBD, NULL, 0); }
int FETCL_Deselect(int h) { return send(h, 0xBC, NULL, 0); }

/* The last answer (as much as fits); returns its length. */
int FETCL_GetResponseData(int h, unsigned char *buf, int len)
{
    int i = find(h);
    if (i < 0) return -4220;
    if (len > objs[i].rl) len = objs[i].rl;
    memcpy(buf, objs[i].rsp, len);
    return len;
}
