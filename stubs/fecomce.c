/* Stand-in for fecomce.dll, the serial-port library of the handheld's HF/UHF reader module (used by the
 * demo's RFIDSelretec). Only the functions the code calls. The ports COM1..COM9 open (each open gives its
 * own handle); a reader is attached to a port while an iso-reader line of the description file names it
 * (see isoreader.h). The CTS, DSR and DCD lines are ON while a reader is attached, OFF otherwise; DTR and
 * RTS are what was set. */
#include "isoreader.h"

#define PORTS 16
static struct port { int hnd, dtr, rts; char para[4][16]; } ports[PORTS];
static int next_seq = 1;
static const char *paras[4] = { "Baud", "Frame", "Timeout", "CharTimeoutMpy" };

static struct port *find(int hnd)
{
    int i;
    for (i = 0; i < PORTS; i++) if (hnd > 0 && ports[i].hnd == hnd) return &ports[i];
    return NULL;
}

void FECOM_GetDLLVersion(char *version)
{
    strcpy(version, "01.00.00 fecomce stand-in");
}

int FECOM_OpenPort(const char *nr)
{
    int n = atoi(nr), i;
    if (n < 1 || n > 9) return -1053; /* port number out of range */
    for (i = 0; i < PORTS && ports[i].hnd; i++) ;
    if (i == PORTS) return -1003;     /* no memory */
    memset(&ports[i], 0, sizeof ports[i]);
    ports[i].hnd = next_seq++ << 8 | n;
    return ports[i].hnd;
}

int FECOM_ClosePort(int hnd)
{
    struct port *p = find(hnd);
    if (!p) return -1020;             /* unknown handle */
    p->hnd = 0;
    return 0;
}

/* Baud (300..115200), Frame (e.g. 8E1), Timeout (ms), CharTimeoutMpy. */
int FECOM_SetPortPara(int hnd, const char *para, const char *value)
{
    struct port *p = find(hnd);
    int i, v = atoi(value);
    if (!p) return -1020;
    for (i = 0; i < 4 && strcmp(para, paras[i]); i++) ;
    if (i == 4) return -1050;         /* unknown parameter */
    if ((i == 0 && (v < 300 || v > 115200)) || strlen(value) >= 16
        || (i == 1 && (strlen(value) != 3 || !strchr("5678", value[0]) || !strchr("NEOMS", value[1]) || !strchr("12", value[2])))
        || (i > 1 && (v < 0 || value[strspn(value, "0123456789")])))
        return -1051;                 /* parameter out of range */
    strcpy(p->para[i], value);
    return 0;
}

/* SetDTR/SetRTS with ON or OFF; GetCTS/GetDSR/GetDCD/GetDTR/GetRTS answer ON or OFF. */
int FECOM_DoPortCmd(int hnd, const char *cmd, char *value)
{
    struct port *p = find(hnd);
    int *line = NULL, state;
    char name[16];
    if (!p) return -1020;
    if (strlen(cmd) != 6) return -1050;
    if (!strcmp(cmd + 3, "DTR")) line = &p->dtr;
    else if (!strcmp(cmd + 3, "RTS")) line = &p->rts;
    if (!strncmp(cmd, "Set", 3) && line) {
        if (strcmp(value, "ON") && strcmp(value, "OFF")) return -1051;
        *line = !strcmp(value, "ON");
        return 0;
    }
    if (strncmp(cmd, "Get", 3)) return -1050;
    if (line) state = *line;
    else if (!strcmp(cmd + 3, "CTS") || !strcmp(cmd + 3, "DSR") || !strcmp(cmd + 3, "DCD"))
        state = iso_attached(ISO_PORT_NAME(p->hnd, name));
    else return -1050;
    strcpy(value, state ? "ON" : "OFF");
    return 0;
}
