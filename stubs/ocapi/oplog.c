/*
 * Stand-in for the controller's operation log (OPLogPost, OPLogFlush, OPLogDump; part of the
 * OCAPI.dll stand-in, see ctrl.h): the (id << 16) | data records in the order posted, the last
 * OPLOG_CAP of them. A flush writes the log to "oplog.dat" in the controller's folder, which the
 * controller reads back when it starts. The dump handle is the number of the next record to read.
 */
#include "ock_params.h"
#include "sim.h"
#include <stdio.h>
#include <string.h>

#define OPLOG_CAP 10000

typedef struct {
    uint32_t log[OPLOG_CAP];
    uint32_t n;     /* records held */
    uint32_t first; /* number of log[0]; older records were dropped */
} oplog_t;

static void oplog_file(ctrl_t *c, char *path, size_t cap)
{
    snprintf(path, cap, "%s/oplog.dat", ctrl_dir(c));
}

static void oplog_init(ctrl_t *c, void *state)
{
    oplog_t *l = state;
    char path[700];
    FILE *f;
    oplog_file(c, path, sizeof path);
    if ((f = fopen(path, "rb"))) {
        l->n = (uint32_t)fread(l->log, 4, OPLOG_CAP, f);
        fclose(f);
    }
}

static oplog_t *oplog(ctrl_t *c) { return ctrl_ext(c, "oplog", sizeof(oplog_t), oplog_init); }

OCK_HANDLER(OCK_OPLogPost, oplog_post)
{
    oplog_t *l = oplog(c);
    if (l->n == OPLOG_CAP) {
        memmove(l->log, l->log + 1, (OPLOG_CAP - 1) * 4);
        l->n--;
        l->first++;
    }
    l->log[l->n++] = ((In_OCK_OPLogPostParams *)in)->nLogData;
    return OCK_OK;
}

OCK_HANDLER(OCK_OPLogFlush, oplog_flush)
{
    oplog_t *l = oplog(c);
    char path[700];
    FILE *f;
    oplog_file(c, path, sizeof path);
    if (!(f = fopen(path, "wb")))
        return OCK_E_FAIL;
    fwrite(l->log, 4, l->n, f);
    return fclose(f) == 0 ? OCK_OK : OCK_E_FAIL;
}

/* Reads on from the handle (from the oldest record when bStart is set): out +4 the next handle,
 * +8 the records written, +12 the records left after them (-1: none were left to read), +16 the
 * records. A caller may ask for 0 records to learn only how many are left. */
OCK_HANDLER(OCK_OPLogDump, oplog_dump)
{
    In_OCK_OPLogDump *p = in;
    oplog_t *l = oplog(c);
    uint32_t *o = out, pos = p->bStart || p->hDumpHandle < l->first ? l->first : p->hDumpHandle;
    uint32_t end = l->first + l->n, k = 0;
    if (sizeOut < 16)
        return OCK_E_PARAM;
    if (pos < end) {
        k = end - pos;
        if (k > p->nLogDataCount)
            k = p->nLogDataCount;
        if (k > (uint32_t)(sizeOut - 16) / 4)
            k = (uint32_t)(sizeOut - 16) / 4;
        memcpy(o + 4, l->log + (pos - l->first), k * 4);
        o[3] = end - pos - k;
    } else
        o[3] = (uint32_t)-1;
    o[1] = pos + k;
    o[2] = k;
    return OCK_OK;
}
