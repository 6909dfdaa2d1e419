/*
 * Stand-in for the resource manager (OCAPI.dll's ResMgr_Lookup #216, ResMgr_RemoteLookup #228,
 * ResMgr_PutLocaleID #212, ResMgr_GetLocaleID #213 and OCUser.dll's ResMgr_*; part of the
 * OCAPI.dll stand-in, see ctrl.h). Resource strings are "key=value" lines of the files matching
 * the filename filter (default "*.txt") in the locale directory, <common directory>/<locale id>,
 * then in the directories ResMgr_AddRes added; a later file's key wins. The common directory is
 * $OCAPI_RES_DIR, by default "res" beside libOCAPI.so (the build copies the sample, stubs/ocapi/res,
 * there). The locale starts at 1033. The controller the default link reaches shares these files,
 * so a remote lookup finds what a lookup finds.
 */
#define _GNU_SOURCE
#include "ctrl.h"
#include <dirent.h>
#include <dlfcn.h>
#include <fnmatch.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define RES_ADDED_CAP 16

void low_free(void *p);

static struct { char *key, *value; } *g_res;
static int g_n, g_cap, g_loaded, g_locale = 1033, g_nAdded;
static char g_filter[256] = "*.txt", *g_added[RES_ADDED_CAP];
static uint16_t *g_lookup; /* the string ResMgr_Lookup returned last */

static const char *common_dir(void)
{
    static char dir[1024];
    const char *env = getenv("OCAPI_RES_DIR");
    Dl_info info;
    if (env && *env)
        snprintf(dir, sizeof dir, "%s", env);
    else if (!dir[0] && dladdr((void *)common_dir, &info) && info.dli_fname) {
        char *so = strdup(info.dli_fname);
        snprintf(dir, sizeof dir, "%s/res", dirname(so));
        free(so);
    }
    return dir;
}

static void locale_dir(char *dir, size_t cap)
{
    snprintf(dir, cap, "%s/%d", common_dir(), g_locale);
}

static void load_dir(const char *dir)
{
    struct dirent **files;
    char path[2048], line[4096], *eq;
    int n = scandir(dir, &files, NULL, alphasort), i;
    for (i = 0; i < n; i++) {
        FILE *f;
        snprintf(path, sizeof path, "%s/%s", dir, files[i]->d_name);
        if (fnmatch(g_filter, files[i]->d_name, 0) == 0 && (f = fopen(path, "r"))) {
            while (fgets(line, sizeof line, f)) {
                line[strcspn(line, "\r\n")] = 0;
                if (!(eq = strchr(line, '=')))
                    continue;
                *eq = 0;
                if (g_n == g_cap)
                    g_res = realloc(g_res, sizeof *g_res * (size_t)(g_cap = g_cap ? 2 * g_cap : 256));
                g_res[g_n].key = strdup(line);
                g_res[g_n++].value = strdup(eq + 1);
            }
            fclose(f);
        }
        free(files[i]);
    }
    if (n >= 0)
        free(files);
}

static void clear_table(void)
{
    while (g_n > 0) {
        g_n--;
        free(g_res[g_n].key);
        free(g_res[g_n].value);
    }
}

static void reload(void)
{
    char dir[1100];
    int i;
    clear_table();
    locale_dir(dir, sizeof dir);
    load_dir(dir);
    for (i = 0; i < g_nAdded; i++)
        load_dir(g_added[i]);
    g_loaded = 1;
}

static const char *lookup(const uint16_t *key16)
{
    char *key = u16_to_utf8(key16);
    const char *v = NULL;
    int i;
    if (!g_loaded)
        reload();
    for (i = g_n - 1; i >= 0 && !v; i--)
        if (strcmp(g_res[i].key, key) == 0)
            v = g_res[i].value;
    free(key);
    return v;
}

/* Valid until the next lookup; NULL for a key without an entry. */
uint16_t *ResMgr_Lookup_impl(const uint16_t *key)
{
    const char *v;
    ock_lock();
    low_free(g_lookup);
    g_lookup = NULL;
    if ((v = lookup(key))) {
        size_t cap = strlen(v) + 1;
        g_lookup = low_alloc(cap * 2);
        utf8_to_u16(g_lookup, v, cap);
    }
    ock_unlock();
    return g_lookup;
}
EXPORT_ORDINAL(216, ResMgr_Lookup_impl)

/* 0 and the string in buffer, or 1 when the key has no entry or the string does not fit. */
int ResMgr_RemoteLookup_impl(const uint16_t *key, uint16_t *buffer, int nLength)
{
    const char *v;
    int r = 1;
    ock_lock();
    if ((v = lookup(key))) {
        size_t cap = strlen(v) + 1;
        uint16_t *t = malloc(cap * 2);
        utf8_to_u16(t, v, cap);
        if (u16len(t) < (size_t)(nLength > 0 ? nLength : 0)) {
            u16cpy(buffer, t, (size_t)nLength);
            r = 0;
        }
        free(t);
    }
    ock_unlock();
    return r;
}
EXPORT_ORDINAL(228, ResMgr_RemoteLookup_impl)

void ResMgr_PutLocaleID_impl(int id)
{
    ock_lock();
    g_locale = id;
    g_loaded = 0;
    ock_unlock();
}
EXPORT_ORDINAL(212, ResMgr_PutLocaleID_impl)

int ResMgr_GetLocaleID_impl(void)
{
    return g_locale;
}
EXPORT_ORDINAL(213, ResMgr_GetLocaleID_impl)

int ResMgr_GetFilenameFilter(uint16_t *buffer, int nLength)
{
    ock_lock();
    utf8_to_u16(buffer, g_filter, nLength > 0 ? (size_t)nLength : 0);
    ock_unlock();
    return OCK_OK;
}

int ResMgr_PutFilenameFilter(const uint16_t *filter)
{
    char *f = u16_to_utf8(filter);
    ock_lock();
    snprintf(g_filter, sizeof g_filter, "%s", f);
    g_loaded = 0;
    ock_unlock();
    free(f);
    return OCK_OK;
}

int ResMgr_GetCommonDirectory(uint16_t *buffer, int nLength)
{
    ock_lock();
    utf8_to_u16(buffer, common_dir(), nLength > 0 ? (size_t)nLength : 0);
    ock_unlock();
    return OCK_OK;
}

int ResMgr_GetLocaleDirectory(uint16_t *buffer, int nLength)
{
    char dir[1100];
    ock_lock();
    locale_dir(dir, sizeof dir);
    utf8_to_u16(buffer, dir, nLength > 0 ? (size_t)nLength : 0);
    ock_unlock();
    return OCK_OK;
}

int ResMgr_Reload(void)
{
    ock_lock();
    reload();
    ock_unlock();
    return OCK_OK;
}

int ResMgr_AddRes(const uint16_t *directory)
{
    int hr = OCK_E_FAIL;
    ock_lock();
    if (g_nAdded < RES_ADDED_CAP) {
        g_added[g_nAdded] = u16_to_utf8(directory);
        if (g_loaded)
            load_dir(g_added[g_nAdded]);
        g_nAdded++;
        hr = OCK_OK;
    }
    ock_unlock();
    return hr;
}

/* Drops every string and added directory; lookups find nothing until a reload. */
int ResMgr_ClearRes(void)
{
    ock_lock();
    clear_table();
    while (g_nAdded > 0)
        free(g_added[--g_nAdded]);
    g_loaded = 1;
    ock_unlock();
    return OCK_OK;
}
