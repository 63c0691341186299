/*
 * Stand-in for the Windows spooler (winspool.drv), so that the station's raw print code runs on
 * this machine. A printer is installed when the folder /tmp/galvenex-spool/<printer name>
 * exists; each document sent to it is kept there as <n>.prn, byte for byte.
 * Build: gcc -shared -fPIC -o winspool.drv.so winspool.c
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define SPOOL "/tmp/galvenex-spool/"

typedef struct {
    char folder[1024];
    FILE *document;
} printer;

typedef struct {
    const uint16_t *docName;
    const uint16_t *outputFile;
    const uint16_t *dataType;
} docinfo;

/* UTF-16 as the runtime passes it, to UTF-8. */
static void utf8(const uint16_t *in, char *out, size_t size)
{
    size_t n = 0;
    for (; in && *in && n + 4 < size; in++) {
        uint32_t c = *in;
        if (c >= 0xD800 && c < 0xDC00 && in[1] >= 0xDC00 && in[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++in - 0xDC00);
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | c >> 6; out[n++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[n++] = 0xE0 | c >> 12; out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xF0 | c >> 18; out[n++] = 0x80 | (c >> 12 & 0x3F); out[n++] = 0x80 | (c >> 6 & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

int OpenPrinterW(const uint16_t *name, printer **handle, void *defaults)
{
    char utf[900];
    struct stat st;
    utf8(name, utf, sizeof utf);
    printer *p = calloc(1, sizeof *p);
    snprintf(p->folder, sizeof p->folder, SPOOL "%s", utf);
    if (!*utf || strchr(utf, '/') || stat(p->folder, &st) != 0 || !S_ISDIR(st.st_mode)) {
        free(p);
        *handle = NULL;
        errno = 1801; /* ERROR_INVALID_PRINTER_NAME */
        return 0;
    }
    *handle = p;
    return 1;
}

int StartDocPrinterW(printer *p, int level, const docinfo *info)
{
    char path[1100];
    for (int job = 1; job < 100000; job++) {
        snprintf(path, sizeof path, "%s/%d.prn", p->folder, job);
        struct stat st;
        if (stat(path, &st) != 0) {
            p->document = fopen(path, "wb");
            return p->document ? job : 0;
        }
    }
    return 0;
}

int StartPagePrinter(printer *p) { return p->document != NULL; }

int WritePrinter(printer *p, const void *bytes, int count, int *written)
{
    *written = p->document ? (int)fwrite(bytes, 1, count, p->document) : 0;
    return *written == count;
}

int EndPagePrinter(printer *p) { return p->document != NULL; }

int EndDocPrinter(printer *p)
{
    int ok = p->document && fclose(p->document) == 0;
    p->document = NULL;
    return ok;
}

int ClosePrinter(printer *p)
{
    free(p);
    return 1;
}
