/*
 * Stand-in for OCAPI.dll's TCP link calls: the default link and the links MULTITCPAddLink hands
 * out reach the simulated controller of their address (see core.c); nothing goes over a network.
 */
#include "ctrl.h"
#include <string.h>

typedef void (*retrying_fn)(void *sender, uint32_t err, const uint16_t *func, int *cancel);
typedef void (*retried_fn)(void *sender, const uint16_t *func);
typedef void (*confirm_fn)(void *sender, int success);

static retrying_fn g_retrying;
static retried_fn g_retried;
static confirm_fn g_confirm;

int MultiTCPSetRetryingCallback_impl(void *link, retrying_fn fn)
{
    (void)link;
    g_retrying = fn;
    return OCK_OK;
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
