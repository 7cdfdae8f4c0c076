/* Stand-in for coredll.dll, the handheld's operating system library (Windows CE).
 * Only the functions the project calls. The registry is read from the description file
 * named by RFID_STUBS, one value a line:
 *     reg HKLM\<key path> <value name> sz <text>
 *     reg HKLM\<key path> <value name> dword <number>
 * (roots: HKCR, HKCU, HKLM, HKU). Other lines belong to the other stand-ins.
 * The sound and keyboard calls print what the handheld would do (the beep, the wave file played, each key
 * typed), so a run shows it. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

#define MAX_KEYS 64
static char open_keys[MAX_KEYS][256];

static const char *root_name(uint32_t root)
{
    switch (root) {
    case 0x80000000u: return "HKCR";
    case 0x80000001u: return "HKCU";
    case 0x80000002u: return "HKLM";
    case 0x80000003u: return "HKU";
    }
    return NULL;
}

/* Finds the line "reg <key> <name> <type> <value>"; name NULL matches any value of the key.
 * Fills type and value; returns 1 when found. */
static int find_value(const char *key, const char *name, char *type, char *value)
{
    const char *path = getenv("RFID_STUBS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[1024], k[256], n[128], t[16];
    int found = 0, pos;
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        if (sscanf(line, "reg %255s %127s %15s %n", k, n, t, &pos) < 3 || strcasecmp(k, key)) continue;
        if (name && strcasecmp(n, name)) continue;
        found = 1;
        strcpy(type, t);
        strcpy(value, line + pos);
        value[strcspn(value, "\r\n")] = 0;
    }
    fclose(f);
    return found;
}

int RegOpenKeyEx(uint32_t root, const char *subkey, uint32_t options, uint32_t sam, uint32_t *result)
{
    char key[256], type[16], value[1024];
    const char *r = root_name(root);
    int i;
    if (!r || !subkey) return 2;
    snprintf(key, sizeof key, "%s\\%s", r, subkey);
    if (!find_value(key, NULL, type, value)) return 2; /* ERROR_FILE_NOT_FOUND */
    for (i = 0; i < MAX_KEYS; i++)
        if (!open_keys[i][0]) {
            strcpy(open_keys[i], key);
            *result = i + 1;
            return 0;
        }
    return 14; /* ERROR_OUTOFMEMORY */
}

int RegCloseKey(uint32_t handle)
{
    if (handle < 1 || handle > MAX_KEYS || !open_keys[handle - 1][0]) return 6; /* ERROR_INVALID_HANDLE */
    open_keys[handle - 1][0] = 0;
    return 0;
}

/* Strings come back as UTF-16 with a trailing null, DWORDs as 4 bytes; with no buffer only the size is told. */
int RegQueryValueEx(uint32_t handle, const char *name, uint32_t reserved, uint32_t *type, uint8_t *data, uint32_t *size)
{
    char t[16], value[1024];
    uint8_t buf[2048];
    uint32_t n = 0, i;
    if (handle < 1 || handle > MAX_KEYS || !open_keys[handle - 1][0]) return 6;
    if (!find_value(open_keys[handle - 1], name ? name : "", t, value)) return 2;
    if (!strcasecmp(t, "dword")) {
        uint32_t v = (uint32_t)strtoul(value, NULL, 0);
        memcpy(buf, &v, 4);
        n = 4;
        *type = 4; /* REG_DWORD */
    } else {
        for (i = 0; i <= strlen(value); i++) { buf[n++] = (uint8_t)value[i]; buf[n++] = 0; }
        *type = 1; /* REG_SZ */
    }
    if (data) {
        if (*size < n) { *size = n; return 234; } /* ERROR_MORE_DATA */
        memcpy(data, buf, n);
    }
    *size = n;
    return 0;
}

int MessageBeep(int type)
{
    printf("coredll: MessageBeep 0x%X\n", type);
    fflush(stdout);
    return 1;
}

/* Plays the wave file (CE paths use backslashes); FALSE when it can't be opened. */
int PlaySound(const char *file, void *module, int flags)
{
    char path[1024];
    FILE *f;
    int i;
    snprintf(path, sizeof path, "%s", file ? file : "");
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
    f = fopen(path, "rb");
    printf("coredll: PlaySound %s%s\n", path, f ? "" : " (not found)");
    fflush(stdout);
    if (!f) return 0;
    fclose(f);
    return 1;
}

void keybd_event(uint8_t vk, uint8_t scan, int flags, int extra)
{
    if (flags & 2) return; /* KEYEVENTF_KEYUP */
    if (vk == 0x0D) printf("coredll: key Enter\n");
    else printf("coredll: key %c\n", vk);
    fflush(stdout);
}
