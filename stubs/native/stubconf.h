/* Shared by the port-manager and printer stand-ins: reads the ports and printers of
   stubs/printers.conf (see that file), from $SLP_STUB_PRINTERS or else the printers.conf that lies
   beside the stand-in library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define STUB_MAX_PORTS 16

struct stub_port {
    unsigned status;
    char name[64];
    char model[64];
    char printer_id[16];
    char type_id[16];
    char firmware[16];
    char serial[32];
    char state[16];
    char factory[256];
};

static char *stub_trim(char *s)
{
    char *end;
    while (*s == ' ' || *s == '\t')
        s++;
    end = s + strlen(s);
    while (end > s && (end[-1] == ' ' || end[-1] == '\t' || end[-1] == '\n' || end[-1] == '\r'))
        *--end = 0;
    return s;
}

/* Fills ports from the settings file and returns how many it holds. */
static int stub_read_ports(struct stub_port *ports)
{
    char path[4096], line[512];
    const char *env = getenv("SLP_STUB_PRINTERS");
    Dl_info self;
    FILE *f;
    int count = 0;

    if (env && *env) {
        snprintf(path, sizeof path, "%s", env);
    } else if (dladdr((void *)stub_read_ports, &self) && self.dli_fname) {
        char *slash;
        snprintf(path, sizeof path, "%s", self.dli_fname);
        slash = strrchr(path, '/');
        snprintf(slash ? slash + 1 : path, sizeof path - (slash ? (size_t)(slash + 1 - path) : 0), "printers.conf");
    } else {
        return 0;
    }
    f = fopen(path, "r");
    if (f == NULL)
        return 0;
    while (count < STUB_MAX_PORTS && fgets(line, sizeof line, f)) {
        char *field[9];
        char *p = stub_trim(line);
        int n = 0;
        if (*p == '#' || *p == 0)
            continue;
        while (n < 9) {
            char *bar = strchr(p, '|');
            if (bar)
                *bar = 0;
            field[n++] = stub_trim(p);
            if (!bar)
                break;
            p = bar + 1;
        }
        if (n < 8)
            continue;
        memset(&ports[count], 0, sizeof ports[count]);
        ports[count].status = (unsigned)strtoul(field[0], NULL, 0);
        snprintf(ports[count].name, sizeof ports[count].name, "%s", field[1]);
        snprintf(ports[count].model, sizeof ports[count].model, "%s", field[2]);
        snprintf(ports[count].printer_id, sizeof ports[count].printer_id, "%s", field[3]);
        snprintf(ports[count].type_id, sizeof ports[count].type_id, "%s", field[4]);
        snprintf(ports[count].firmware, sizeof ports[count].firmware, "%s", field[5]);
        snprintf(ports[count].serial, sizeof ports[count].serial, "%s", field[6]);
        snprintf(ports[count].state, sizeof ports[count].state, "%s", field[7]);
        snprintf(ports[count].factory, sizeof ports[count].factory, "%s", n > 8 ? field[8] : "");
        count++;
    }
    fclose(f);
    return count;
}
