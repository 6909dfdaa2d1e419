/*
 * Stand-in for OCAPI.dll's TCP link calls: the default link and the links MULTITCPAddLink hands
 * out reach the simulated controller of their address (see core.c); nothing goes over a network.
 * A call on a link that is not connected is retried through the retry callbacks first.
 */
#include "ock_params.h"
#include "ctrl.h"
#include "tcp.h"
#include <stdlib.h>
#include <string.h>

typedef void (*retrying_fn)(void *sender, uint16_t err, const uint16_t *func, int *cancel);
typedef void (*retried_fn)(void *sender, const uint16_t *func);
typedef void (*confirm_fn)(void *sender, int success);

static retried_fn g_retried;
static confirm_fn g_confirm;

/* A link's connection: h is core.c's handle, NULL for the default link. */
typedef struct tlink {
    struct tlink *next;
    void *h;
    int connected;
    retrying_fn retrying;
} tlink_t;

static tlink_t g_default;
static tlink_t *g_links;

/* The link's entry (the default link's for NULL), NULL for a handle never handed out or removed. */
static tlink_t *tlink_find(void *h)
{
    tlink_t *l;
    if (!h)
        return &g_default;
    for (l = g_links; l && l->h != h; l = l->next)
        ;
    return l;
}

static int tcp_mode(void)
{
    return ctrl_default() != ctrl_local();
}

static void tlink_connect(tlink_t *l, ctrl_t *c)
{
    if (l->h)
        link_set(l->h, c);
    else
        ctrl_set_default(c);
    l->connected = 1;
}

/* A call on a link that is not connected asks the link's retrying callback, which may cancel it;
 * otherwise the link connects again and the call goes on. */
int link_retry(void *h, const uint16_t *func)
{
    tlink_t *l;
    retrying_fn fn;
    int cancel = 0;
    ock_lock();
    l = tlink_find(h);
    if (!l || l->connected || (!h && !tcp_mode())) {
        ock_unlock();
        return 0;
    }
    fn = l->retrying;
    ock_unlock();
    if (fn)
        fn(h, TERR_NOT_CONNECTED, func, &cancel);
    if (g_confirm)
        g_confirm(h, !cancel);
    if (cancel)
        return TERR_USER_CANCEL;
    ock_lock();
    if ((l = tlink_find(h)))
        l->connected = 1;
    ock_unlock();
    if (g_retried)
        g_retried(h, func);
    return 0;
}

int MultiTCPSetRetryingCallback_impl(void *link, retrying_fn fn)
{
    tlink_t *l;
    ock_lock();
    if ((l = tlink_find(link)))
        l->retrying = fn;
    ock_unlock();
    return l ? OCK_OK : TERR_NOT_CONNECTED;
}
EXPORT_ORDINAL(1411, MultiTCPSetRetryingCallback_impl)

int SetTCPRetriedCallback_impl(retried_fn fn)
{
    g_retried = fn;
    return OCK_OK;
}
EXPORT_ORDINAL(412, SetTCPRetriedCallback_impl)

int SetTCPConfirmRetryCallback_impl(confirm_fn fn)
{
    g_confirm = fn;
    return OCK_OK;
}
EXPORT_ORDINAL(432, SetTCPConfirmRetryCallback_impl)

/* Flag 1 and the address while the default link reaches a controller at an address. */
int OCAPIIsTCPMode_impl(int *flag, uint16_t *addr, int len, int *lenRead)
{
    ctrl_t *c = ctrl_default();
    *flag = ctrl_addr(c)[0] ? 1 : 0;
    utf8_to_u16(addr, ctrl_addr(c), (size_t)len);
    *lenRead = (int)u16len(addr);
    return OCK_OK;
}
EXPORT_ORDINAL(403, OCAPIIsTCPMode_impl)

/* ---- the default link ---- */

/* Connects the default link to the controller at addr; every Cnc call then reaches it. */
int OCAPITCPInit_impl(const uint16_t *addr, int timeout)
{
    char *a;
    (void)timeout;
    if (!u16len(addr))
        return TERR_INVALID_ADDRESS;
    a = u16_to_utf8(addr);
    ock_lock();
    tlink_connect(&g_default, ctrl_at(a));
    ock_unlock();
    free(a);
    return OCK_OK;
}
EXPORT_ORDINAL(401, OCAPITCPInit_impl)

/* The default link goes back to the local controller. */
void OCAPITCPUnInit_impl(void)
{
    ock_lock();
    ctrl_set_default(ctrl_local());
    g_default.connected = 0;
    ock_unlock();
}
EXPORT_ORDINAL(404, OCAPITCPUnInit_impl)

int OCAPITCPIsConnect_impl(void)
{
    return tcp_mode() && g_default.connected;
}
EXPORT_ORDINAL(405, OCAPITCPIsConnect_impl)

/* The version (major << 16 | minor) of the first module the controller at addr reports. */
int GetRemoteKernelServerVersion_impl(const uint16_t *addr, uint32_t timeout, uint32_t *version, uint16_t *err)
{
    In_OCK_NcGetVersionInfo in = { 1 };
    int32_t out[(8 + 72) / 4] = { 0 }; /* hr, count, one record: name[32], major, minor... */
    uint16_t *part = (uint16_t *)&out[2] + 32;
    char *a;
    int hr;
    (void)timeout;
    *err = TERR_INVALID_ADDRESS;
    if (!u16len(addr))
        return TERR_INVALID_ADDRESS;
    a = u16_to_utf8(addr);
    hr = ctrl_call(ctrl_at(a), OCK_NcGetVersionInfo, &in, sizeof in, out, sizeof out);
    free(a);
    *err = hr || !out[1] ? TERR_UNKNOWN : TERR_OK;
    if (*err)
        return *err;
    *version = (uint32_t)part[0] << 16 | part[1];
    return OCK_OK;
}
EXPORT_ORDINAL(406, GetRemoteKernelServerVersion_impl)

/* The serial number of the controller the default link reaches, as its option data gives it. */
int OCAPIQueryCNCatLan_impl(uint16_t *buf, int len)
{
    In_OCK_SWOP_getSerialNoParams in = { 20 };
    Out_OCK_SWOP_getSerialNoParams out = { 0 };
    int hr = ctrl_call(ctrl_default(), OCK_SWOP_getSerialNo, &in, sizeof in, &out, sizeof out);
    if (hr)
        return hr;
    u16cpy(buf, out.lpSerialNo, (size_t)(len < 0 ? 0 : len));
    return OCK_OK;
}
EXPORT_ORDINAL(356, OCAPIQueryCNCatLan_impl)

/* ---- further links ---- */

int MULTITCPAddLink_impl(const uint16_t *addr, void **link, uint32_t timeout)
{
    tlink_t *l;
    char *a;
    (void)timeout;
    *link = NULL;
    if (!u16len(addr))
        return TERR_INVALID_ADDRESS;
    a = u16_to_utf8(addr);
    l = calloc(1, sizeof *l);
    ock_lock();
    l->h = link_new(ctrl_at(a));
    l->connected = 1;
    l->next = g_links;
    g_links = l;
    *link = l->h;
    ock_unlock();
    free(a);
    return OCK_OK;
}
EXPORT_ORDINAL(1901, MULTITCPAddLink_impl)

/* The handle stays invalid: every later call on it answers with TERR_NOT_CONNECTED. */
int MULTITCPRemoveLink_impl(void *link)
{
    tlink_t **p;
    ock_lock();
    for (p = &g_links; link && *p && (*p)->h != link; p = &(*p)->next)
        ;
    if (!link || !*p) {
        ock_unlock();
        return TERR_NOT_CONNECTED;
    }
    link_set(link, NULL);
    {
        tlink_t *l = *p;
        *p = l->next;
        free(l);
    }
    ock_unlock();
    return OCK_OK;
}
EXPORT_ORDINAL(1902, MULTITCPRemoveLink_impl)

int MULTITCPisHandleExit_impl(void *link)
{
    int r;
    ock_lock();
    r = link && tlink_find(link);
    ock_unlock();
    return r;
}
EXPORT_ORDINAL(1903, MULTITCPisHandleExit_impl)

/* Connects the link (NULL: the default link) to the controller at addr. */
int MultiTCPConnect_impl(void *link, const uint16_t *addr)
{
    tlink_t *l;
    char *a;
    if (!u16len(addr))
        return TERR_INVALID_ADDRESS;
    a = u16_to_utf8(addr);
    ock_lock();
    if ((l = tlink_find(link)))
        tlink_connect(l, ctrl_at(a));
    ock_unlock();
    free(a);
    return l ? OCK_OK : TERR_NOT_CONNECTED;
}
EXPORT_ORDINAL(1904, MultiTCPConnect_impl)

int MultiTCPDisconnect_impl(void *link)
{
    tlink_t *l;
    ock_lock();
    if ((l = tlink_find(link)))
        l->connected = 0;
    ock_unlock();
    return l ? OCK_OK : TERR_NOT_CONNECTED;
}
EXPORT_ORDINAL(1905, MultiTCPDisconnect_impl)

int MultiTCPIsConnected_impl(void *link, int32_t *connected)
{
    tlink_t *l;
    ock_lock();
    l = tlink_find(link);
    *connected = l && l->connected && (link || tcp_mode());
    ock_unlock();
    return l ? OCK_OK : TERR_NOT_CONNECTED;
}
EXPORT_ORDINAL(1906, MultiTCPIsConnected_impl)

int ResMgr_RemoteLookup_impl(const uint16_t *key, uint16_t *buffer, int nLength);

/* Every controller shares the resource strings (resmgr.c). */
int MultiTCPResMgr_RemoteLookup_impl(void *link, const uint16_t *key, uint16_t *buffer, int nLength)
{
    int hr = link_retry(link, (const uint16_t *)u"MultiTCPResMgr_RemoteLookup");
    if (hr)
        return hr;
    return ctrl_for_link(link) ? ResMgr_RemoteLookup_impl(key, buffer, nLength) : TERR_NOT_CONNECTED;
}
EXPORT_ORDINAL(1228, MultiTCPResMgr_RemoteLookup_impl)
