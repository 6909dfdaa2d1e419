/*
 * Stand-in for the vendor's OCAPI.dll: the simulated controllers (one per address), the links
 * that reach them, the kernel call dispatch (#91 KrnlAPI, #92 MultiTCPKrnlAPI), start-up and the
 * NcAdvise callback. Not the vendor's library: a plain simulation that lets the project run.
 */
#define _GNU_SOURCE
#include "ctrl.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef struct ext {
    struct ext *next;
    char key[32];
    void *state;
} ext_t;

struct ctrl {
    struct ctrl *next;
    char addr[128];
    char dir[640];
    ext_t *exts;
};

static pthread_mutex_t g_lock;
static ctrl_t *g_ctrls;
static ctrl_t *g_default;

__attribute__((constructor)) static void core_init(void)
{
    pthread_mutexattr_t a;
    pthread_mutexattr_init(&a);
    pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&g_lock, &a);
}

void ock_lock(void) { pthread_mutex_lock(&g_lock); }
void ock_unlock(void) { pthread_mutex_unlock(&g_lock); }

ctrl_t *ctrl_at(const char *addr)
{
    ctrl_t *c;
    ock_lock();
    for (c = g_ctrls; c; c = c->next)
        if (strcmp(c->addr, addr) == 0)
            break;
    if (!c) {
        c = calloc(1, sizeof *c);
        snprintf(c->addr, sizeof c->addr, "%s", addr);
        c->next = g_ctrls;
        g_ctrls = c;
    }
    ock_unlock();
    return c;
}

ctrl_t *ctrl_local(void) { return ctrl_at(""); }

ctrl_t *ctrl_default(void)
{
    if (!g_default)
        g_default = ctrl_local();
    return g_default;
}

void ctrl_set_default(ctrl_t *c) { g_default = c; }

const char *ctrl_addr(ctrl_t *c) { return c->addr; }

const char *ctrl_dir(ctrl_t *c)
{
    if (!c->dir[0]) {
        const char *root = getenv("OCAPI_CNC_DIR");
        char tmp[400];
        if (!root || !*root) {
            const char *t = getenv("TMPDIR");
            snprintf(tmp, sizeof tmp, "%s/ocapi-cnc", t && *t ? t : "/tmp");
            root = tmp;
        }
        mkdir(root, 0777);
        snprintf(c->dir, sizeof c->dir, "%s/%s", root, c->addr[0] ? c->addr : "local");
        mkdir(c->dir, 0777);
    }
    return c->dir;
}

void *ctrl_ext(ctrl_t *c, const char *key, size_t size, void (*init)(ctrl_t *c, void *state))
{
    ext_t *e;
    ock_lock();
    for (e = c->exts; e; e = e->next)
        if (strcmp(e->key, key) == 0)
            break;
    if (!e) {
        e = calloc(1, sizeof *e);
        snprintf(e->key, sizeof e->key, "%s", key);
        e->state = calloc(1, size);
        e->next = c->exts;
        c->exts = e;
        if (init)
            init(c, e->state);
    }
    ock_unlock();
    return e->state;
}

/* ---- links (MULTITCPAddLink hands these out; the network part is in tcp.c) ---- */

typedef struct link {
    uint32_t magic;
    int removed;
    ctrl_t *ctrl;
} link_t;
#define LINK_MAGIC 0x4b4e494c

ctrl_t *ctrl_for_link(void *h)
{
    link_t *l = h;
    if (!l)
        return ctrl_default();
    if (l->magic != LINK_MAGIC || l->removed)
        return NULL;
    return l->ctrl;
}

void *link_new(ctrl_t *c)
{
    link_t *l = calloc(1, sizeof *l);
    l->magic = LINK_MAGIC;
    l->ctrl = c;
    return l;
}

void link_set(void *h, ctrl_t *c)
{
    link_t *l = h;
    l->ctrl = c;
    l->removed = !c;
}

/* ---- kernel call dispatch ---- */

#define MAX_CODE 16384
static ock_handler g_handlers[MAX_CODE];

void ock_register(int code, ock_handler fn)
{
    if (code >= 0 && code < MAX_CODE)
        g_handlers[code] = fn;
}

static int dispatch(ctrl_t *c, int code, void *in, int sizeIn, void *out, int sizeOut)
{
    ock_handler fn = (code >= 0 && code < MAX_CODE) ? g_handlers[code] : NULL;
    int hr;
    if (!c)
        return OCK_E_FAIL;
    if (out && sizeOut >= 4)
        *(int32_t *)out = 0;
    if (!fn)
        return OCK_E_NOTIMPL;
    ock_lock();
    hr = fn(c, in, sizeIn, out, sizeOut);
    ock_unlock();
    if (hr && out && sizeOut >= 4)
        *(int32_t *)out = hr;
    return hr;
}

int ctrl_call(ctrl_t *c, int code, void *in, int sizeIn, void *out, int sizeOut)
{
    return dispatch(c, code, in, sizeIn, out, sizeOut);
}

int KrnlAPI_impl(int code, void *in, int sizeIn, void *out, int sizeOut)
{
    int hr = link_retry(NULL, (const uint16_t *)u"KrnlAPI");
    return hr ? hr : dispatch(ctrl_default(), code, in, sizeIn, out, sizeOut);
}
EXPORT_ORDINAL(91, KrnlAPI_impl)

int MultiTCPKrnlAPI_impl(void *link, int code, void *in, int sizeIn, void *out, int sizeOut)
{
    int hr = link_retry(link, (const uint16_t *)u"MultiTCPKrnlAPI");
    return hr ? hr : dispatch(ctrl_for_link(link), code, in, sizeIn, out, sizeOut);
}
EXPORT_ORDINAL(92, MultiTCPKrnlAPI_impl)

/* ---- the machine's own actions, for tests ---- */

#define MAX_ACTIONS 64
static struct { const char *name; machine_fn fn; } g_actions[MAX_ACTIONS];

void machine_register(const char *name, machine_fn fn)
{
    int i;
    for (i = 0; i < MAX_ACTIONS; i++)
        if (!g_actions[i].name) {
            g_actions[i].name = name;
            g_actions[i].fn = fn;
            return;
        }
}

int StubMachine(void *link, const uint16_t *action, int a, int b, const uint16_t *text)
{
    char *name = u16_to_utf8(action);
    ctrl_t *c = ctrl_for_link(link);
    int i, r = OCK_E_NOTIMPL;
    for (i = 0; c && i < MAX_ACTIONS && g_actions[i].name; i++)
        if (strcmp(g_actions[i].name, name) == 0) {
            ock_lock();
            r = g_actions[i].fn(c, a, b, text);
            ock_unlock();
            break;
        }
    free(name);
    return r;
}

/* ---- start-up and the event callback ---- */

typedef void (*advise_fn)(void *objLink, int eventId, int param);
#define MAX_ADVISE 16
static struct { advise_fn fn; void *obj; int cookie; } g_advise[MAX_ADVISE];
static int g_nextCookie = 1;
static int g_started;

void ctrl_advise(ctrl_t *c, int event, int param)
{
    int i;
    if (c != ctrl_default())
        return;
    for (i = 0; i < MAX_ADVISE; i++)
        if (g_advise[i].fn)
            g_advise[i].fn(g_advise[i].obj, event, param);
}

int NcAdvise_impl(advise_fn fn, void *obj, int *cookie)
{
    int i;
    ock_lock();
    for (i = 0; i < MAX_ADVISE && g_advise[i].fn; i++)
        ;
    if (i == MAX_ADVISE || !fn) {
        ock_unlock();
        return OCK_E_FAIL;
    }
    g_advise[i].fn = fn;
    g_advise[i].obj = obj;
    g_advise[i].cookie = g_nextCookie++;
    *cookie = g_advise[i].cookie;
    ock_unlock();
    return OCK_OK;
}
EXPORT_ORDINAL(39, NcAdvise_impl)

int NcUnadvise_impl(int cookie)
{
    int i;
    ock_lock();
    for (i = 0; i < MAX_ADVISE; i++)
        if (g_advise[i].fn && g_advise[i].cookie == cookie) {
            g_advise[i].fn = NULL;
            ock_unlock();
            return OCK_OK;
        }
    ock_unlock();
    return OCK_E_FAIL;
}
EXPORT_ORDINAL(40, NcUnadvise_impl)

/* The controller's control system runs once started; a restart starts it anew. */
int NcStartControlSystem_impl(void)
{
    g_started = 1;
    return OCK_OK;
}
EXPORT_ORDINAL(355, NcStartControlSystem_impl)

/* The start sets up the controller the default link reaches; it fails when that controller's
 * folder cannot be made. */
int OCAPIInitEx_impl(uint32_t retriedTime, int bStartNc)
{
    struct stat st;
    (void)retriedTime;
    if (stat(ctrl_dir(ctrl_default()), &st) != 0 || !S_ISDIR(st.st_mode))
        return OCK_E_FAIL;
    if (bStartNc)
        NcStartControlSystem_impl();
    return OCK_OK;
}
EXPORT_ORDINAL(357, OCAPIInitEx_impl)

int OCAPIInit_impl(int bStartNc)
{
    return OCAPIInitEx_impl(0, bStartNc);
}
EXPORT_ORDINAL(217, OCAPIInit_impl)

void OCAPIUninit_impl(void)
{
    g_started = 0;
}
EXPORT_ORDINAL(218, OCAPIUninit_impl)

/* A restart of a control system that was never started fails; the client is not restarted. */
int NcRestartCNC_impl(int delayMs, int timeoutMs, int bForce, int bRestartClient)
{
    (void)timeoutMs; (void)bRestartClient;
    if (!g_started && !bForce)
        return -1;
    if (delayMs > 0)
        usleep((useconds_t)(delayMs > 100 ? 100 : delayMs) * 1000);
    g_started = 1;
    return OCK_OK;
}
EXPORT_ORDINAL(345, NcRestartCNC_impl)

int NcShutdown_impl(int ms)
{
    (void)ms;
    g_started = 0;
    ctrl_advise(ctrl_default(), NCEVENT_SHUTDOWN, 0);
    return OCK_OK;
}
EXPORT_ORDINAL(66, NcShutdown_impl)

/* ---- strings: the widget stand-in's (libWinApi.so) ---- */

size_t wstr_len(const uint16_t *s);
size_t wstr_copy(uint16_t *dst, const uint16_t *s, size_t cap);
uint16_t *wstr_from_utf8(const char *s, size_t len, size_t *n);
char *wstr_to_utf8(const uint16_t *s, size_t n);

size_t u16len(const uint16_t *s)
{
    return wstr_len(s);
}

void u16cpy(uint16_t *dst, const uint16_t *src, size_t cap)
{
    wstr_copy(dst, src, cap);
}

char *u16_to_utf8(const uint16_t *s)
{
    return wstr_to_utf8(s, wstr_len(s));
}

void utf8_to_u16(uint16_t *dst, const char *src, size_t cap)
{
    uint16_t *w = wstr_from_utf8(src ? src : "", src ? strlen(src) : 0, NULL);
    wstr_copy(dst, w, cap);
    free(w);
}
