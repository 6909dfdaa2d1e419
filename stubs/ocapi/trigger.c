/*
 * Stand-in for the controller's event trigger (ETMgr_*; part of the OCAPI.dll stand-in, see
 * ctrl.h): logging devices 1..ET_DEV_CAP, each with a record buffer, and the events registered
 * to them. An event happens on a PLC bit edge (Tgr_I_Rise..Tgr_A_Fall, through sim.h's
 * sim_on_bit_changed) or every period (Tgr_1ms..Tgr_1000ms, Tgr_Polling1ms..Tgr_Polling1000ms, on
 * a thread that takes the stand-in's lock). When its rule holds it appends a record to its
 * device's buffer and calls NcAdvise with NCEVENT_TRIGGER and 1 << device id (a periodic round
 * advises once, with the bits of all its devices).
 *
 * Rules (ECatchRule): CR_NONE; CR_LINENO (the line number equals the rule's param); CR_I_ON..
 * CR_R_OFF (PLC bit or R register number param, on = nonzero): a polled event checks the edge
 * since its last poll, any other event the level. An event with start and end rules (the Ex
 * forms) records from the time its start rule holds until its end rule holds.
 * Catch table entries: the Ex forms' {data type, argument} pairs; the plain forms' entries hold
 * the data type in the high 16 bits and the argument in the low 16. Data types caught:
 * DT_SYSTIME, DT_GLOBALVAR, DT_DEBUGVAR, DT_LINENO, DT_SEQNO.
 * Record: int event handle, int n, n doubles (the caught values in table order). A dump returns
 * whole records and then 0 when the buffer is empty, else the handle of the next record
 * (DE_NOTEXIST for an unknown device).
 */
#define _GNU_SOURCE
#include "ock_params.h"
#include "sim.h"
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define ET_DEV_CAP 30
#define ET_EVENT_CAP 64
#define ET_CATCH_CAP 64
#define ET_BUF_DEFAULT 4096
#define ET_FIRST_HANDLE 0x100

enum { CR_NONE = 0, CR_LINENO = 5, CR_I_ON = 6, CR_R_ON = 16, CR_R_OFF = 17 };
enum { DT_SYSTIME = 6, DT_GLOBALVAR = 0x0E, DT_DEBUGVAR = 0x10, DT_LINENO = 0x13, DT_SEQNO = 0x14 };
enum { Tgr_I_Rise = 7, Tgr_A_Fall = 16, Tgr_Polling1ms = 0xBB8 };
enum { DE_NOTEXIST = 1 };

static const int g_periods[] = { 1, 2, 5, 10, 50, 100, 1000 };

typedef struct {
    uint32_t h; /* 0: free slot */
    int dev, polling, num, hits, armed;
    int edgeKind, edgeOn; /* a bit edge event: kind "IOCSA", 1 rising */
    int period;           /* a periodic event: ms */
    int64_t due;
    int rule[2][2]; /* start and end {value, param} */
    int last[2];    /* rule levels at the last poll */
    int nCatch;
    int catchType[ET_CATCH_CAP], catchArg[ET_CATCH_CAP];
} et_event_t;

typedef struct {
    int used, size, len;
    uint8_t *buf;
} et_dev_t;

typedef struct {
    ctrl_t *c;
    int thread, bits;
    uint32_t nextHandle;
    et_dev_t dev[ET_DEV_CAP + 1];
    et_event_t ev[ET_EVENT_CAP];
} et_t;

static void et_init(ctrl_t *c, void *state)
{
    ((et_t *)state)->c = c;
    ((et_t *)state)->nextHandle = ET_FIRST_HANDLE;
}

static et_t *et(ctrl_t *c) { return ctrl_ext(c, "trigger", sizeof(et_t), et_init); }

static int64_t now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

static et_dev_t *device(et_t *t, int id)
{
    return id >= 1 && id <= ET_DEV_CAP && t->dev[id].used ? &t->dev[id] : NULL;
}

/* The rule's level now, -1 for a rule the stand-in cannot check. */
static int rule_level(ctrl_t *c, const int *r)
{
    sim_t *s = sim(c);
    if (r[0] == CR_NONE)
        return 1;
    if (r[0] == CR_LINENO)
        return s->state[STATE_LINE] == r[1];
    if (r[0] >= CR_I_ON && r[0] < CR_R_ON)
        return r[1] >= 0 && r[1] < PLC_BITS_CAP ? sim_bits(c, "IOCSA"[(r[0] - CR_I_ON) / 2], NULL)[r[1]] != 0 : -1;
    if (r[0] == CR_R_ON || r[0] == CR_R_OFF)
        return r[1] >= 0 && r[1] < PLC_R_CAP ? s->rreg[r[1]] != 0 : -1;
    return -1;
}

/* Whether rule i of the event holds: the level, or for a polled event the edge since the last poll. */
static int rule_holds(ctrl_t *c, et_event_t *e, int i)
{
    int *r = e->rule[i], level = rule_level(c, r), on = r[0] < CR_I_ON || (r[0] - CR_I_ON) % 2 == 0;
    int was = e->last[i];
    e->last[i] = level;
    if (r[0] < CR_I_ON)
        return level;
    return level == on && (!e->polling || was != level);
}

static double catch_value(ctrl_t *c, int type, int arg)
{
    sim_t *s = sim(c);
    switch (type) {
    case DT_SYSTIME: return (double)now_ms();
    case DT_GLOBALVAR: return s->gvar[arg].type == 1 ? s->gvar[arg].v.i : s->gvar[arg].type == 2 ? s->gvar[arg].v.d : 0;
    case DT_DEBUGVAR: return s->debug[arg];
    case DT_LINENO: return s->state[STATE_LINE];
    case DT_SEQNO: return s->state[STATE_SEQUENCE];
    }
    return 0;
}

static int catch_ok(int type, int arg)
{
    switch (type) {
    case DT_SYSTIME: case DT_LINENO: case DT_SEQNO: return 1;
    case DT_GLOBALVAR: return arg >= 0 && arg < GVAR_CAP;
    case DT_DEBUGVAR: return arg >= 0 && arg < DEBUG_CAP;
    }
    return 0;
}

/* The trigger happened: check the rules and record what the event catches; returns the bit to
 * advise, or 0. */
static int happen(et_t *t, et_event_t *e)
{
    et_dev_t *d = device(t, e->dev);
    int start = rule_holds(t->c, e, 0), end = rule_holds(t->c, e, 1), size = 8 + 8 * e->nCatch, i;
    if (!e->armed && !start)
        return 0;
    e->armed = !end;
    if (++e->hits < e->num)
        return 0;
    e->hits = 0;
    if (d->len + size <= d->size) {
        uint8_t *p = d->buf + d->len;
        memcpy(p, &e->h, 4);
        memcpy(p + 4, &e->nCatch, 4);
        for (i = 0; i < e->nCatch; i++) {
            double v = catch_value(t->c, e->catchType[i], e->catchArg[i]);
            memcpy(p + 8 + 8 * i, &v, 8);
        }
        d->len += size;
    }
    return 1 << e->dev;
}

static void on_bit_changed(ctrl_t *c, char kind, int no, int value)
{
    et_t *t = et(c);
    int i, bit;
    (void)no;
    for (i = 0; i < ET_EVENT_CAP; i++)
        if (t->ev[i].h && t->ev[i].edgeKind == kind && t->ev[i].edgeOn == value &&
            (bit = happen(t, &t->ev[i])))
            ctrl_advise(c, NCEVENT_TRIGGER, bit);
}

__attribute__((constructor)) static void trigger_hook(void) { sim_on_bit_changed = on_bit_changed; }

static void *et_advise(void *arg)
{
    et_t *t = arg;
    ctrl_advise(t->c, NCEVENT_TRIGGER, t->bits);
    return NULL;
}

/* The periodic events of one controller, every millisecond, until none is left. A round advises
 * after the lock is let go, on a thread of its own that ends with the callback: a runtime that the
 * callback enters waits at its exit for every thread it has seen to end, and this one never would
 * while an event is left. */
static void *et_thread(void *arg)
{
    et_t *t = arg;
    int i, any = 1;
    pthread_t th;
    while (any) {
        usleep(1000);
        ock_lock();
        for (i = 0, any = 0, t->bits = 0; i < ET_EVENT_CAP; i++) {
            et_event_t *e = &t->ev[i];
            int64_t now = now_ms();
            if (e->h && e->period) {
                any = 1;
                if (now >= e->due) {
                    e->due = e->due + e->period > now ? e->due + e->period : now + e->period;
                    t->bits |= happen(t, e);
                }
            }
        }
        if (!any)
            t->thread = 0;
        ock_unlock();
        if (t->bits && pthread_create(&th, NULL, et_advise, t) == 0)
            pthread_join(th, NULL);
    }
    return NULL;
}

/* rules: start {value, param}, end {value, param}; cat: n {type, argument} pairs. */
static int et_register(ctrl_t *c, void *out, int sizeOut, int dev, int type, int num, int polling,
                       const int32_t *rules, int n, const int32_t *cat, int packed)
{
    et_t *t = et(c);
    et_event_t *e = NULL;
    int i;
    if (!device(t, dev) || n < 0 || n > ET_CATCH_CAP || sizeOut < 8)
        return OCK_E_PARAM;
    for (i = 0; i < ET_EVENT_CAP && !e; i++)
        if (!t->ev[i].h)
            e = &t->ev[i];
    if (!e)
        return OCK_E_FAIL;
    memset(e, 0, sizeof *e);
    if (type >= Tgr_I_Rise && type <= Tgr_A_Fall && !polling) {
        e->edgeKind = "IOCSA"[(type - Tgr_I_Rise) / 2];
        e->edgeOn = (type - Tgr_I_Rise) % 2 == 0;
    } else if (type >= 0 && type < 7)
        e->period = g_periods[type];
    else if (type >= Tgr_Polling1ms && type < Tgr_Polling1ms + 7)
        e->period = g_periods[type - Tgr_Polling1ms];
    else
        return OCK_E_NOTIMPL;
    for (i = 0; i < 2; i++) {
        e->rule[i][0] = rules[2 * i];
        e->rule[i][1] = rules[2 * i + 1];
        if ((e->last[i] = rule_level(c, e->rule[i])) < 0)
            return OCK_E_NOTIMPL;
    }
    for (i = 0; i < n; i++) {
        e->catchType[i] = packed ? (int)((uint32_t)cat[i] >> 16) : cat[2 * i];
        e->catchArg[i] = packed ? cat[i] & 0xFFFF : cat[2 * i + 1];
        if (!catch_ok(e->catchType[i], e->catchArg[i]))
            return OCK_E_NOTIMPL;
    }
    e->dev = dev;
    e->polling = polling;
    e->num = num > 1 ? num : 1;
    e->nCatch = n;
    e->due = now_ms() + e->period;
    e->h = t->nextHandle++;
    ((uint32_t *)out)[1] = e->h;
    if (e->period && !t->thread) {
        pthread_t th;
        if (pthread_create(&th, NULL, et_thread, t) == 0) {
            pthread_detach(th);
            t->thread = 1;
        }
    }
    return OCK_OK;
}

static int et_create(ctrl_t *c, void *out, int size)
{
    et_t *t = et(c);
    int id;
    if (size < 8)
        return OCK_E_PARAM;
    for (id = 1; id <= ET_DEV_CAP; id++)
        if (!t->dev[id].used) {
            t->dev[id].used = 1;
            t->dev[id].size = size;
            t->dev[id].len = 0;
            t->dev[id].buf = malloc((size_t)size);
            ((int32_t *)out)[1] = id;
            return OCK_OK;
        }
    return OCK_E_FAIL;
}

OCK_HANDLER(OCK_ETMgr_CreateDevice, et_create_device)
{
    return et_create(c, out, ET_BUF_DEFAULT);
}

OCK_HANDLER(OCK_ETMgr_CreateDeviceEx, et_create_device_ex)
{
    return et_create(c, out, ((In_OCK_ETMgr_CreateDeviceExParams *)in)->nBufferSize);
}

OCK_HANDLER(OCK_ETMgr_FreeDevice, et_free_device)
{
    et_t *t = et(c);
    int id = ((In_OCK_ETMgr_FreeDeviceParams *)in)->nLogDeviceId, i;
    et_dev_t *d = device(t, id);
    if (!d)
        return OCK_E_PARAM;
    for (i = 0; i < ET_EVENT_CAP; i++)
        if (t->ev[i].h && t->ev[i].dev == id)
            t->ev[i].h = 0;
    free(d->buf);
    memset(d, 0, sizeof *d);
    ((Out_OCK_ETMgr_FreeDeviceParams *)out)->isSuccess = 1;
    return OCK_OK;
}

OCK_HANDLER(OCK_ETMgr_RegisterPollingEvent, et_register_polling)
{
    int32_t *p = in, rules[4] = { 0, 0, CR_NONE, 0 };
    if (sizeIn < 24 || sizeIn < 4 * (6 + p[3]))
        return OCK_E_PARAM;
    rules[0] = p[4], rules[1] = p[5];
    return et_register(c, out, sizeOut, p[0], p[1], p[2], 1, rules, p[3], p + 6, 1);
}

OCK_HANDLER(OCK_ETMgr_RegisterEvent, et_register_event)
{
    int32_t *p = in, rules[4] = { 0, 0, CR_NONE, 0 };
    if (sizeIn < 20 || sizeIn < 4 * (5 + p[2]))
        return OCK_E_PARAM;
    rules[0] = p[3], rules[1] = p[4];
    return et_register(c, out, sizeOut, p[0], p[1], 0, 0, rules, p[2], p + 5, 1);
}

OCK_HANDLER(OCK_ETMgr_RegisterPollingEventEx, et_register_polling_ex)
{
    int32_t *p = in;
    if (sizeIn < 32 || sizeIn < 4 * (8 + 2 * p[3]))
        return OCK_E_PARAM;
    return et_register(c, out, sizeOut, p[0], p[1], p[2], 1, p + 4, p[3], p + 8, 0);
}

OCK_HANDLER(OCK_ETMgr_RegisterEventEx, et_register_event_ex)
{
    int32_t *p = in;
    if (sizeIn < 28 || sizeIn < 4 * (7 + 2 * p[2]))
        return OCK_E_PARAM;
    return et_register(c, out, sizeOut, p[0], p[1], 0, 0, p + 3, p[2], p + 7, 0);
}

static int et_unregister(ctrl_t *c, int dev, uint32_t h, void *out)
{
    et_t *t = et(c);
    int i;
    for (i = 0; i < ET_EVENT_CAP; i++)
        if (h && t->ev[i].h == h && t->ev[i].dev == dev) {
            t->ev[i].h = 0;
            ((int32_t *)out)[1] = 1;
            return OCK_OK;
        }
    return OCK_E_PARAM;
}

OCK_HANDLER(OCK_ETMgr_UnregisterPollingEvent, et_unregister_polling)
{
    In_OCK_ETMgr_UnregisterPollingEventParams *p = in;
    return et_unregister(c, p->nLogDeviceId, p->hEvent, out);
}

OCK_HANDLER(OCK_ETMgr_UnregisterEvent, et_unregister_event)
{
    In_OCK_ETMgr_UnregisterEventParams *p = in;
    return et_unregister(c, p->nLogDeviceId, p->hEvent, out);
}

/* out: +4 bytes written, +8 0 / the next record's handle / DE_NOTEXIST, +12 the records. */
OCK_HANDLER(OCK_ETMgr_DumpRecords, et_dump_records)
{
    In_OCK_ETMgr_DumpRecordsParams *p = in;
    et_dev_t *d = device(et(c), p->nLogDeviceId);
    int32_t *o = out, n = 0, rec;
    if (sizeOut < 12)
        return OCK_E_PARAM;
    if (!d) {
        o[1] = 0;
        o[2] = DE_NOTEXIST;
        return OCK_OK;
    }
    while (n < d->len && (rec = 8 + 8 * *(int32_t *)(d->buf + n + 4), n + rec <= p->nBufferSize && 12 + n + rec <= sizeOut))
        n += rec;
    memcpy((uint8_t *)out + 12, d->buf, (size_t)n);
    memmove(d->buf, d->buf + n, (size_t)(d->len - n));
    d->len -= n;
    o[1] = n;
    o[2] = d->len ? *(int32_t *)d->buf : 0;
    return OCK_OK;
}

OCK_HANDLER(OCK_ETMgr_isAlive, et_is_alive)
{
    return device(et(c), ((In_OCK_ETMgr_isAliveParams *)in)->nLogDeviceId) ? OCK_OK : OCK_E_FAIL;
}
