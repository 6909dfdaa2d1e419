/*
 * Stand-in for the parts of Windows (kernel32, user32, gdi32, oleaut32, coredll) that the
 * library calls. Not Windows: a plain replacement that lets the project's code run on Linux.
 * The library was written for 32-bit Windows and does pointer arithmetic with
 * IntPtr.ToInt32(), so every block handed out here comes from an arena below 2 GB.
 */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <string.h>
#include <sys/mman.h>

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0x100000
#endif

/* ---- the low arena: power-of-two size classes, a free list a class ---- */

#define ARENA_SIZE ((size_t)512 << 20)
#define NCLASS 32

typedef struct blk {
    uint32_t cls;
    uint32_t size;
    struct blk *next;
    uint64_t pad;
} blk_t;

static pthread_mutex_t g_arenaLock = PTHREAD_MUTEX_INITIALIZER;
static char *g_base, *g_top, *g_end;
static blk_t *g_free[NCLASS];

static int arena_open(void)
{
    static const uintptr_t tries[] = { 0x20000000, 0x30000000, 0x48000000, 0x10000000 };
    size_t i;
    for (i = 0; i < sizeof tries / sizeof tries[0]; i++) {
        void *p = mmap((void *)tries[i], ARENA_SIZE, PROT_READ | PROT_WRITE,
                       MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (p == (void *)tries[i]) {
            g_base = g_top = p;
            g_end = g_base + ARENA_SIZE;
            return 1;
        }
        if (p != MAP_FAILED)
            munmap(p, ARENA_SIZE);
    }
    return 0;
}

void *low_alloc(size_t size)
{
    uint32_t cls = 4;
    blk_t *b;
    while (((size_t)1 << cls) < size + sizeof(blk_t))
        cls++;
    if (cls >= NCLASS)
        return NULL;
    pthread_mutex_lock(&g_arenaLock);
    if (!g_base && !arena_open()) {
        pthread_mutex_unlock(&g_arenaLock);
        return NULL;
    }
    b = g_free[cls];
    if (b)
        g_free[cls] = b->next;
    else if (g_top + ((size_t)1 << cls) <= g_end) {
        b = (blk_t *)g_top;
        g_top += (size_t)1 << cls;
    }
    pthread_mutex_unlock(&g_arenaLock);
    if (!b)
        return NULL;
    b->cls = cls;
    b->size = (uint32_t)size;
    memset(b + 1, 0, size);
    return b + 1;
}

void low_free(void *p)
{
    blk_t *b;
    if (!p)
        return;
    b = (blk_t *)p - 1;
    pthread_mutex_lock(&g_arenaLock);
    b->next = g_free[b->cls];
    g_free[b->cls] = b;
    pthread_mutex_unlock(&g_arenaLock);
}

/* ---- kernel32 ---- */

#define LMEM_ZEROINIT 0x40

void *LocalAlloc(int uFlags, int uBytes)
{
    (void)uFlags; /* low_alloc always zero-fills, which LMEM_ZEROINIT asks for */
    return low_alloc(uBytes > 0 ? (size_t)uBytes : 0);
}

void *LocalFree(void *h)
{
    low_free(h);
    return NULL;
}

void *LocalReAlloc(void *h, int uBytes, int fuFlags)
{
    blk_t *b;
    void *n;
    (void)fuFlags;
    if (!h)
        return LocalAlloc(LMEM_ZEROINIT, uBytes);
    b = (blk_t *)h - 1;
    n = low_alloc((size_t)uBytes);
    if (!n)
        return NULL;
    memcpy(n, h, b->size < (uint32_t)uBytes ? b->size : (size_t)uBytes);
    low_free(h);
    return n;
}

/* SYSTEMTIME (8 shorts) to FILETIME: 100-ns ticks since 1601-01-01. */
int SystemTimeToFileTime(const uint16_t *st, int64_t *ft)
{
    int64_t y = st[0], m = st[1], d = st[3], era, yoe, doy, doe, days;
    if (m < 1 || m > 12 || d < 1 || d > 31 || y < 1601)
        return 0;
    y -= m <= 2;
    era = y / 400;
    yoe = y - era * 400;
    doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    days = era * 146097 + doe - 584694; /* 719468 (civil day 0 to 1970) less 134774 (1601 to 1970) */
    *ft = ((((days * 24 + st[4]) * 60 + st[5]) * 60 + st[6]) * 1000 + st[7]) * 10000;
    return 1;
}

/* ---- user32 / gdi32: one screen of 96 dots per inch ---- */

void *GetDC(void *hWnd)
{
    (void)hWnd;
    return (void *)1;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    (void)hWnd; (void)hDC;
    return 1;
}

int GetDeviceCaps(void *hdc, int nIndex)
{
    (void)hdc;
    return (nIndex == 88 || nIndex == 90) ? 96 : 0; /* LOGPIXELSX, LOGPIXELSY */
}

/* ---- oleaut32: VARIANTs of 16 bytes, BSTRs with a byte-length prefix ---- */

#define VT_BSTR 8

uint16_t *SysAllocString(const uint16_t *s)
{
    size_t n = 0;
    uint32_t *p;
    while (s && s[n])
        n++;
    p = low_alloc(4 + (n + 1) * 2);
    if (!p)
        return NULL;
    p[0] = (uint32_t)(n * 2);
    if (n)
        memcpy(p + 1, s, n * 2);
    return (uint16_t *)(p + 1);
}

void SysFreeString(uint16_t *b)
{
    if (b)
        low_free((uint32_t *)b - 1);
}

void VariantInit(void *v)
{
    memset(v, 0, 16);
}

int VariantClear(void *v)
{
    if (*(uint16_t *)v == VT_BSTR)
        SysFreeString((uint16_t *)(uintptr_t)*(uint32_t *)((char *)v + 8));
    memset(v, 0, 16);
    return 0;
}
