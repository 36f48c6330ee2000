/* STAND-IN for SPSWE_GUL.dll, the printer maker's port manager, which finds the printer ports of a
   Windows machine. This one reports the ports of stubs/printers.conf (see stubconf.h): after
   SetCallbackFoundAllDeviceList starts a search, a thread of its own calls the callback once per
   port with a NativePortInfo (the first after two seconds, as a search takes a while), until the
   search is stopped. Each call is recorded in
   SlpStubCalls.log (see stublog.h). */
#include "stubconf.h"
#include <pthread.h>
#include <stdint.h>
#include <unistd.h>
#include "stublog.h"

/* The port record as BelreNia's NativePortInfo reads it (828 bytes, UTF-16 strings). */
struct native_port_info {
    uint32_t size;
    uint32_t status;
    uint16_t location[260];
    uint16_t model[32];
    uint16_t device_id[64];
    uint16_t port_name[32];
    int32_t is_available;
    uint32_t flags;
    uint32_t error_code;
    uint32_t reserved[8];
};

typedef void (*found_port_callback)(struct native_port_info *info);

static pthread_mutex_t search_lock = PTHREAD_MUTEX_INITIALIZER;
static found_port_callback search_callback;
static unsigned search_generation;

static void to_utf16(uint16_t *out, size_t size, const char *text)
{
    size_t i;
    for (i = 0; i + 1 < size && text[i]; i++)
        out[i] = (unsigned char)text[i];
    out[i] = 0;
}

/* Reports each configured port, unless the search it belongs to has been stopped meanwhile. */
static void *search_ports(void *arg)
{
    unsigned generation = (unsigned)(uintptr_t)arg;
    struct stub_port ports[STUB_MAX_PORTS];
    int count = stub_read_ports(ports), i;

    for (i = 0; i < count; i++) {
        struct native_port_info info;
        found_port_callback callback;
        usleep(i == 0 ? 2000 * 1000 : 100 * 1000);
        memset(&info, 0, sizeof info);
        info.size = sizeof info;
        info.status = ports[i].status;
        info.is_available = 1;
        to_utf16(info.location, 260, ports[i].model);
        to_utf16(info.model, 32, ports[i].model);
        to_utf16(info.device_id, 64, ports[i].name);
        to_utf16(info.port_name, 32, ports[i].name);
        pthread_mutex_lock(&search_lock);
        callback = generation == search_generation ? search_callback : NULL;
        pthread_mutex_unlock(&search_lock);
        if (callback == NULL)
            break;
        stub_log("SPSWE_GUL found %s", ports[i].name);
        callback(&info);
    }
    return NULL;
}

int SetCallbackFoundAllDeviceList(unsigned controlCode, found_port_callback callback, unsigned param1, unsigned param2)
{
    pthread_t thread;
    unsigned generation;

    stub_log("SPSWE_GUL SetCallbackFoundAllDeviceList %u %s 0x%x %u", controlCode, callback ? "callback" : "NULL", param1, param2);
    pthread_mutex_lock(&search_lock);
    search_callback = callback;
    generation = ++search_generation;
    pthread_mutex_unlock(&search_lock);
    if (callback == NULL)
        return 0;
    if (pthread_create(&thread, NULL, search_ports, (void *)(uintptr_t)generation) != 0)
        return -1;
    pthread_detach(thread);
    return 0;
}

int CancelFoundDevice(void)
{
    stub_log("SPSWE_GUL CancelFoundDevice");
    pthread_mutex_lock(&search_lock);
    search_callback = NULL;
    search_generation++;
    pthread_mutex_unlock(&search_lock);
    return 0;
}

int PortManageClose(void)
{
    stub_log("SPSWE_GUL PortManageClose");
    return 0;
}
