/* Shared by the native stand-ins in this folder: each call they take is appended as one line to
   SlpStubCalls.log in the temp folder ($TMPDIR, else /tmp), where examples and tests read it. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

/* A UTF-16 string from .NET's LPWStr marshalling, as UTF-8. */
__attribute__((unused)) static const char *stub_utf8(const uint16_t *s, char *out, size_t size)
{
    size_t n = 0;
    if (s == NULL)
        return "(null)";
    for (; *s && n + 4 < size; s++) {
        unsigned c = *s;
        if (c < 0x80) {
            out[n++] = (char)c;
        } else if (c < 0x800) {
            out[n++] = (char)(0xC0 | (c >> 6));
            out[n++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[n++] = (char)(0xE0 | (c >> 12));
            out[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[n] = 0;
    return out;
}

static void stub_log(const char *format, ...)
{
    char path[4096];
    const char *dir = getenv("TMPDIR");
    FILE *f;
    va_list args;
    snprintf(path, sizeof path, "%s/SlpStubCalls.log", dir && *dir ? dir : "/tmp");
    f = fopen(path, "a");
    if (f == NULL)
        return;
    va_start(args, format);
    vfprintf(f, format, args);
    va_end(args);
    fputc('\n', f);
    fclose(f);
}
