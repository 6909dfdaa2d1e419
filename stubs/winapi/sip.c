/*
 * Stand-in for coredll.dll's soft input panel (SipShowIM, SipSetCurrentIM, SipGetInfo,
 * SipSetInfo): one panel, its SIPINFO (zero at first) and the input method selected last.
 * SipShowIM sets or clears SIPF_ON in the info's flags; SipSetInfo stores the info it is given.
 */
#include <stdint.h>
#include <string.h>

#define SIPF_ON 0x1

typedef struct {
    int32_t cbSize, fdwFlags;
    int32_t rcVisibleDesktop[4], rcSipRect[4];
    int32_t dwImDataSize, pvImData;
} sipinfo_t;

static sipinfo_t g_sip;
static uint8_t g_im[16];

int SipShowIM(int status)
{
    g_sip.fdwFlags = status & SIPF_ON ? g_sip.fdwFlags | SIPF_ON : g_sip.fdwFlags & ~SIPF_ON;
    return 1;
}

int SipSetCurrentIM(const uint8_t *clsid)
{
    memcpy(g_im, clsid, sizeof g_im);
    return 1;
}

int SipGetInfo(sipinfo_t *info)
{
    int32_t cb = info->cbSize;
    *info = g_sip;
    info->cbSize = cb;
    return 1;
}

int SipSetInfo(const sipinfo_t *info)
{
    g_sip = *info;
    return 1;
}
