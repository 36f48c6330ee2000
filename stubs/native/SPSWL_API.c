/* STAND-IN for SPSWL_API.dll, the printer driver's API, and for the printers behind it, which this
   machine lacks. Each port of stubs/printers.conf (see stubconf.h) has a printer that answers
   from its configuration (printer ID, type ID, firmware, serial number, factory settings) and
   from the settings it was last sent. Commands arrive through DirectIOEx; every read among them
   queues one reply frame (0x02, ASCII text, 0x00) that DirectInput hands out. Each call is
   recorded in SlpStubCalls.log (see stublog.h). */
#include "stubconf.h"
#include <stdint.h>
#include "stublog.h"

#define SESSIONS 8
#define SETTINGS 64

struct setting {
    char head[3];               /* "BT", "WL" or "SC" */
    int type;
    char value[64];
};

struct printer {
    struct stub_port port;
    struct setting settings[SETTINGS];
    int setting_count;
    struct setting factory[SETTINGS];
    int factory_count;
    char iserial[32];
};

static struct printer printers[STUB_MAX_PORTS];
static int printer_count = -1;
static char printers_from[4096];    /* the $SLP_STUB_PRINTERS the printers were read under */
static int session_printer[SESSIONS + 1];     /* 0: free, else printer index + 1 */
static unsigned char output[SESSIONS + 1][4096];
static unsigned output_length[SESSIONS + 1];

static struct printer *session(int id)
{
    if (id < 1 || id > SESSIONS || session_printer[id] == 0)
        return NULL;
    return &printers[session_printer[id] - 1];
}

static int is_silent(struct printer *p)
{
    return strcmp(p->port.state, "silent") == 0;
}

static void reply(int id, const char *text)
{
    size_t n = strlen(text);
    if (output_length[id] + n + 2 > sizeof output[id])
        return;
    output[id][output_length[id]++] = 0x02;
    memcpy(output[id] + output_length[id], text, n);
    output_length[id] += n;
    output[id][output_length[id]++] = 0x00;
}

/* Texts are kept as sent, other values (addresses too) as the decimal number of their
   little-endian bytes. */
static int is_text(const char *head, int type)
{
    if (strcmp(head, "BT") == 0)
        return type == 35 || type == 128;
    return strcmp(head, "WL") == 0 && (type == 35 || (type >= 128 && type <= 131));
}

static struct setting *find_in(struct setting *list, int count, const char *head, int type)
{
    int i;
    for (i = 0; i < count; i++)
        if (list[i].type == type && strcmp(list[i].head, head) == 0)
            return &list[i];
    return NULL;
}

static struct setting *find_setting(struct printer *p, const char *head, int type, int create)
{
    struct setting *s = find_in(p->settings, p->setting_count, head, type);
    if (s || !create || p->setting_count == SETTINGS)
        return s;
    snprintf(p->settings[p->setting_count].head, 3, "%s", head);
    p->settings[p->setting_count].type = type;
    strcpy(p->settings[p->setting_count].value, "0");
    return &p->settings[p->setting_count++];
}

/* Reads the factory settings of printers.conf, such as "WL68=30 BT128=0000", into both the
   printer's defaults and its current settings. */
static void load_factory(struct printer *p)
{
    char text[256], *item;
    snprintf(text, sizeof text, "%s", p->port.factory);
    for (item = strtok(text, " "); item && p->factory_count < SETTINGS; item = strtok(NULL, " ")) {
        struct setting *s = &p->factory[p->factory_count];
        char *equals = strchr(item, '=');
        if (strlen(item) < 4 || equals == NULL)
            continue;
        snprintf(s->head, 3, "%s", item);
        s->type = atoi(item + 2);
        snprintf(s->value, sizeof s->value, "%s", equals + 1);
        p->settings[p->factory_count++] = *s;
    }
    p->setting_count = p->factory_count;
}

/* One settings frame: head(6) LEN(4, little-endian) KIND TYPE DATA(LEN - 2). */
static void settings_frame(int id, struct printer *p, const unsigned char *frame)
{
    char head[3] = { (char)frame[4], (char)frame[5], 0 };
    unsigned length = frame[6] | frame[7] << 8 | frame[8] << 16 | (unsigned)frame[9] << 24;
    int kind = frame[10], type = frame[11];
    const unsigned char *data = frame + 12;
    unsigned n = length - 2;
    struct setting *s;

    if (kind == 1) {
        s = find_setting(p, head, type, 1);
        if (s == NULL)
            return;
        if (is_text(head, type)) {
            unsigned i;
            for (i = 0; i < n && i + 1 < sizeof s->value && data[i]; i++)
                s->value[i] = (char)data[i];
            s->value[i] = 0;
        } else {
            unsigned long number = 0;
            unsigned i;
            for (i = 0; i < n && i < 4; i++)
                number |= (unsigned long)data[i] << (8 * i);
            snprintf(s->value, sizeof s->value, "%lu", number);
        }
        stub_log("SPSWL_API set %s %d = %s", head, type, s->value);
    } else {
        s = kind == 0 ? find_setting(p, head, type, 0)
            : kind == 0xFF ? find_in(p->factory, p->factory_count, head, type) : NULL;
        reply(id, s ? s->value : is_text(head, type) ? "" : "0");
    }
}

static int starts(const unsigned char *cmd, unsigned left, const unsigned char *prefix, unsigned n)
{
    return left >= n && memcmp(cmd, prefix, n) == 0;
}

/* Runs each command of the buffer; bytes of no known command are skipped one at a time. */
static void run_commands(int id, struct printer *p, const unsigned char *cmd, unsigned n)
{
    static const unsigned char id_query[] = { 0x1D, 'I' };
    static const unsigned char settings_head[] = { 0x16, 0x1B, 'I', 'F' };
    static const unsigned char serial_number[] = { 0x11, '@', 0xAA, 0x55, 0x00, 0xFF, 0xAA, 0x55, 0x00, 0xFF,
                                                   0xAA, 0x55, 0x00, 0xFF, 0xAA, 0x55, 0x00, 0xFF, 'P', 0x00, 0x01 };
    static const unsigned char iserial[] = { 0x12, 'u' };
    static const unsigned char dip_defaults[] = { 0x12, 'l', 0xFE, 'S', 'W', 'D', 'I', 'P', 'R', 'E', 'S', 'E', 'T' };
    static const unsigned char reset[] = { 0x12, '@' };
    unsigned i = 0;

    while (i < n) {
        const unsigned char *c = cmd + i;
        unsigned left = n - i;
        if (starts(c, left, id_query, 2) && left >= 3) {
            stub_log("SPSWL_API id query %u", c[2]);
            reply(id, c[2] == 2 ? p->port.type_id : c[2] == 65 ? p->port.firmware : c[2] == 1 ? p->port.printer_id : "0");
            i += 3;
        } else if (starts(c, left, settings_head, 4) && left >= 12 && (c[6] | c[7] << 8) >= 2 && left >= 10u + (c[6] | c[7] << 8)) {
            settings_frame(id, p, c);
            i += 10 + (c[6] | c[7] << 8);
        } else if (starts(c, left, serial_number, sizeof serial_number)) {
            reply(id, p->port.serial);
            i += sizeof serial_number;
        } else if (starts(c, left, iserial, 2) && left >= 3) {
            i += 3;
            if (c[2] == 2) {
                reply(id, p->iserial);
            } else if (c[2] == 4) {
                reply(id, "");
            } else if (c[2] == 0) {
                strcpy(p->iserial, p->port.serial);
            } else if (c[2] == 1) {
                unsigned k = 0;
                while (i < n && cmd[i] >= 0x20 && cmd[i] < 0x7F && k + 1 < sizeof p->iserial)
                    p->iserial[k++] = (char)cmd[i++];
                p->iserial[k] = 0;
            }
        } else if (starts(c, left, dip_defaults, sizeof dip_defaults)) {
            /* 84 bytes of switch flags, all off */
            reply(id, "000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
            i += sizeof dip_defaults;
        } else if (starts(c, left, reset, 2)) {
            stub_log("SPSWL_API reset command");
            output_length[id] = 0;
            i += 2;
        } else {
            i++;
        }
    }
}

int OpenMonPrinterW(int type, const uint16_t *name)
{
    char text[256];
    int i, slot;

    const char *from = getenv("SLP_STUB_PRINTERS") ? getenv("SLP_STUB_PRINTERS") : "";

    stub_utf8(name, text, sizeof text);
    if (printer_count < 0 || strcmp(from, printers_from) != 0) {
        struct stub_port ports[STUB_MAX_PORTS];
        memset(printers, 0, sizeof printers);
        printer_count = stub_read_ports(ports);
        for (i = 0; i < printer_count; i++) {
            printers[i].port = ports[i];
            load_factory(&printers[i]);
        }
        snprintf(printers_from, sizeof printers_from, "%s", from);
    }
    for (i = 0; i < printer_count && strcmp(printers[i].port.name, text) != 0; i++)
        ;
    if (i == printer_count) {
        stub_log("SPSWL_API OpenMonPrinterW %d %s -> -1070", type, text);
        return -1070;
    }
    if (printers[i].port.state[0] == '-') {
        stub_log("SPSWL_API OpenMonPrinterW %d %s -> %s", type, text, printers[i].port.state);
        return atoi(printers[i].port.state);
    }
    for (slot = 1; slot <= SESSIONS && session_printer[slot] != 0; slot++)
        ;
    if (slot > SESSIONS)
        return -20;
    session_printer[slot] = i + 1;
    output_length[slot] = 0;
    stub_log("SPSWL_API OpenMonPrinterW %d %s -> %d", type, text, slot);
    return slot;
}

int CloseMonPrinter(int id)
{
    stub_log("SPSWL_API CloseMonPrinter %d", id);
    if (session(id) == NULL)
        return -60;
    session_printer[id] = 0;
    return 0;
}

int DirectIOEx(int id, unsigned cbCmd, const unsigned char *pCmd, unsigned *cbData, void *pData,
               unsigned timeout, int readFlag, unsigned char incASB)
{
    struct printer *p = session(id);
    (void)pData; (void)timeout; (void)readFlag; (void)incASB;
    if (p == NULL)
        return -60;
    stub_log("SPSWL_API DirectIOEx %d %u bytes", id, cbCmd);
    if (!is_silent(p))
        run_commands(id, p, pCmd, cbCmd);
    if (cbData)
        *cbData = 0;
    return 0;
}

/* Imported by BelreNia as ordinal #31. */
int DirectInput(int id, unsigned *readLength, unsigned char *buffer, unsigned char filter)
{
    unsigned n;
    (void)filter;
    if (session(id) == NULL)
        return -60;
    n = output_length[id] < *readLength ? output_length[id] : *readLength;
    memcpy(buffer, output[id], n);
    memmove(output[id], output[id] + n, output_length[id] - n);
    output_length[id] -= n;
    *readLength = n;
    return 0;
}

int GetStatus(int id, unsigned *status)
{
    struct printer *p = session(id);
    if (p == NULL)
        return -60;
    *status = is_silent(p) ? 0x80000000u : 0x10u;
    return 0;
}

int ControlFeature(int id, int feature, int arg1, int arg2)
{
    stub_log("SPSWL_API ControlFeature %d %d %d %d", id, feature, arg1, arg2);
    return session(id) ? 0 : -60;
}

int Reset(int id)
{
    struct printer *p = session(id);
    stub_log("SPSWL_API Reset %d", id);
    if (p == NULL)
        return -60;
    output_length[id] = 0;
    return is_silent(p) ? -110 : 0;
}

/* Imported as ordinals #50 and #51; BelreNia never calls them. */
void *GetPortNameListEx(void)
{
    return NULL;
}

void *FreeArray(void *array)
{
    (void)array;
    return NULL;
}
