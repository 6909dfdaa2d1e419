/*
 * Stand-in for OCAPI.dll's file calls over a TCP link (part of the OCAPI.dll stand-in, see
 * ctrl.h): file send and download between this machine's files and the controller's folder (a
 * thread copies; progress, wait, end, and the stopped callback with the result code), file and
 * folder queries, file delete, install of updated files and the list of the files it backed up.
 * The controller's file names are relative to its folder (ctrl_dir), '\' or '/' separated.
 */
#define _GNU_SOURCE
#include "ctrl.h"
#include "tcp.h"
#include <dirent.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

/* OcApiTCP.TModifyError */
#define MODIFY_SUCCESS 0
#define MODIFY_FAIL 1
#define MODIFY_NOT_SUPPORT 2

/* The file each modify method (OcApiTCP.TModifyMethods, bit n) installs from the controller's
 * "update" folder into its folder; the file it replaces goes to its "backup" folder. SOFTWARE,
 * the complete set, installs every file in "update". */
static const char *const g_methodFiles[] = {
    "plc", "parameter", "serialparameter", "macro", "registry", "ncname.nc", "res.dll",
    "plugin", "historyalarm.db", "oplog.db", "mhshp", NULL,
};
#define METHOD_COUNT 12

static void folders_init(ctrl_t *c, void *state)
{
    char p[1024];
    (void)state;
    snprintf(p, sizeof p, "%s/update", ctrl_dir(c));
    mkdir(p, 0777);
    snprintf(p, sizeof p, "%s/backup", ctrl_dir(c));
    mkdir(p, 0777);
}

/* The controller's folder, with its "update" and "backup" folders. */
static const char *cnc_dir(ctrl_t *c)
{
    ctrl_ext(c, "transfer", 1, folders_init);
    return ctrl_dir(c);
}

/* The controller's file for a name the caller gives; a drive or a leading separator names the
 * folder itself. Caller frees. */
static char *cnc_path(ctrl_t *c, const uint16_t *name)
{
    char *n = u16_to_utf8(name), *p = n, *r, *q;
    for (q = n; *q; q++)
        if (*q == '\\')
            *q = '/';
    if (p[0] && p[1] == ':')
        p += 2;
    while (*p == '/')
        p++;
    r = malloc(strlen(cnc_dir(c)) + strlen(p) + 2);
    sprintf(r, "%s/%s", cnc_dir(c), p);
    free(n);
    return r;
}

/* The controller a call on the link reaches, after retrying a link that is not connected. */
static ctrl_t *link_ctrl(void *link, const uint16_t *func)
{
    return link_retry(link, func) ? NULL : ctrl_for_link(link);
}

/* ---- send and download ---- */

typedef void (*stopped_fn)(void *fp, uint16_t err);

typedef struct xfer {
    struct xfer *next;
    char *src, *dst;
    char *mem; /* the source held in memory (the backup list), or NULL */
    size_t memLen;
    stopped_fn stopped;
    uint32_t cur, total;
    int ended, finished;
} xfer_t;

/* The transfers not yet freed; g_xferMu guards them and their fields, g_xferCv tells of a thread's
 * end. A call with a transfer no longer here fails, so a late call on an ended one is harmless. */
static xfer_t *g_xfers;
static pthread_mutex_t g_xferMu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t g_xferCv = PTHREAD_COND_INITIALIZER;

static int xfer_live(xfer_t *t)
{
    xfer_t *x = g_xfers;
    while (x && x != t)
        x = x->next;
    return t && x == t;
}

/* Frees the transfer once it is both ended and its thread finished; under g_xferMu. */
static void xfer_release(xfer_t *t)
{
    xfer_t **p = &g_xfers;
    if (!t->ended || !t->finished)
        return;
    while (*p != t)
        p = &(*p)->next;
    *p = t->next;
    free(t->src);
    free(t->dst);
    free(t->mem);
    free(t);
}

/* Copies src (or mem) to dst; ends early once the transfer is ended. */
static uint16_t xfer_copy(xfer_t *t)
{
    FILE *in = NULL, *out;
    struct stat st;
    char buf[65536];
    size_t n, pos = 0;
    int ended = 0;
    uint16_t code = TERR_OK;
    if (!t->mem && (!(in = fopen(t->src, "rb")) || fstat(fileno(in), &st) != 0)) {
        if (in)
            fclose(in);
        return TERR_FILE_IO;
    }
    if (!(out = fopen(t->dst, "wb"))) {
        if (in)
            fclose(in);
        return TERR_FILE_IO;
    }
    pthread_mutex_lock(&g_xferMu);
    t->total = (uint32_t)(in ? (size_t)st.st_size : t->memLen);
    pthread_mutex_unlock(&g_xferMu);
    while (!ended) {
        if (in)
            n = fread(buf, 1, sizeof buf, in);
        else {
            n = t->memLen - pos < sizeof buf ? t->memLen - pos : sizeof buf;
            memcpy(buf, t->mem + pos, n);
            pos += n;
        }
        if (!n)
            break;
        if (fwrite(buf, 1, n, out) != n) {
            code = TERR_FILE_IO;
            break;
        }
        pthread_mutex_lock(&g_xferMu);
        t->cur += (uint32_t)n;
        ended = t->ended;
        pthread_mutex_unlock(&g_xferMu);
    }
    if (in && ferror(in))
        code = TERR_FILE_IO;
    if (ended)
        code = TERR_USER_CANCEL;
    if (in)
        fclose(in);
    if (fclose(out) != 0 && code == TERR_OK)
        code = TERR_FILE_IO;
    return code;
}

/* The stopped callback comes after the copy, unless the transfer was ended before; the thread
 * ends with it (so End may be called from the callback, and Wait waits for it). */
static void *xfer_run(void *arg)
{
    xfer_t *t = arg;
    uint16_t code = xfer_copy(t);
    int ended;
    pthread_mutex_lock(&g_xferMu);
    ended = t->ended;
    pthread_mutex_unlock(&g_xferMu);
    if (!ended && t->stopped)
        t->stopped(t, code);
    pthread_mutex_lock(&g_xferMu);
    t->finished = 1;
    pthread_cond_broadcast(&g_xferCv);
    xfer_release(t);
    pthread_mutex_unlock(&g_xferMu);
    return NULL;
}

/* src and dst are malloc'ed, mem too; the transfer owns them. */
static int xfer_start(void **fp, char *src, char *dst, char *mem, size_t memLen, stopped_fn fn)
{
    xfer_t *t = calloc(1, sizeof *t);
    pthread_t th;
    t->src = src;
    t->dst = dst;
    t->mem = mem;
    t->memLen = memLen;
    t->stopped = fn;
    pthread_mutex_lock(&g_xferMu);
    t->next = g_xfers;
    g_xfers = t;
    *fp = t;
    if (pthread_create(&th, NULL, xfer_run, t) != 0) {
        *fp = NULL;
        t->ended = t->finished = 1;
        xfer_release(t);
        pthread_mutex_unlock(&g_xferMu);
        return TERR_UNKNOWN;
    }
    pthread_mutex_unlock(&g_xferMu);
    pthread_detach(th);
    return OCK_OK;
}

static int xfer_end(xfer_t *t)
{
    int live;
    pthread_mutex_lock(&g_xferMu);
    if ((live = xfer_live(t))) {
        t->ended = 1;
        xfer_release(t);
    }
    pthread_mutex_unlock(&g_xferMu);
    return live ? OCK_OK : TERR_INVALID_PARAMETER;
}

/* Waits for the transfer's thread to end, its stopped callback included. */
static int xfer_wait(xfer_t *t)
{
    int live;
    pthread_mutex_lock(&g_xferMu);
    live = xfer_live(t);
    while (xfer_live(t) && !t->finished)
        pthread_cond_wait(&g_xferCv, &g_xferMu);
    pthread_mutex_unlock(&g_xferMu);
    return live ? OCK_OK : TERR_INVALID_PARAMETER;
}

static int xfer_progress(xfer_t *t, uint32_t *size, int total)
{
    int live;
    pthread_mutex_lock(&g_xferMu);
    if ((live = xfer_live(t)))
        *size = total ? t->total : t->cur;
    pthread_mutex_unlock(&g_xferMu);
    return live ? OCK_OK : TERR_INVALID_PARAMETER;
}

/* Starts a copy between this machine's file and the controller's (send: to the controller). */
static int file_start(void *link, void **fp, const uint16_t *local, const uint16_t *cnc, stopped_fn fn,
                      int send, const uint16_t *func)
{
    ctrl_t *c = link_ctrl(link, func);
    char *cncFile;
    *fp = NULL;
    if (!c)
        return TERR_NOT_CONNECTED;
    ock_lock();
    cncFile = cnc_path(c, cnc);
    ock_unlock();
    return send ? xfer_start(fp, u16_to_utf8(local), cncFile, NULL, 0, fn)
                : xfer_start(fp, cncFile, u16_to_utf8(local), NULL, 0, fn);
}

int MultiTCPFileSendStart_impl(void *link, void **fp, const uint16_t *local, const uint16_t *cnc, stopped_fn fn)
{
    return file_start(link, fp, local, cnc, fn, 1, (const uint16_t *)u"MultiTCPFileSendStart");
}
EXPORT_ORDINAL(1421, MultiTCPFileSendStart_impl)

int MultiTCPFileDownloadStart_impl(void *link, void **fp, const uint16_t *local, const uint16_t *cnc, stopped_fn fn)
{
    return file_start(link, fp, local, cnc, fn, 0, (const uint16_t *)u"MultiTCPFileDownloadStart");
}
EXPORT_ORDINAL(1434, MultiTCPFileDownloadStart_impl)

int MultiTCPFileEnd_impl(void *link, void *fp)
{
    (void)link;
    return xfer_end(fp);
}
EXPORT_ORDINAL(1422, MultiTCPFileEnd_impl)
EXPORT_ORDINAL(1435, MultiTCPFileEnd_impl)

int MultiTCPFileCurrentProgress_impl(void *link, void *fp, uint32_t *size)
{
    (void)link;
    return xfer_progress(fp, size, 0);
}
EXPORT_ORDINAL(1423, MultiTCPFileCurrentProgress_impl)
EXPORT_ORDINAL(1436, MultiTCPFileCurrentProgress_impl)

int MultiTCPFileTotalProgress_impl(void *link, void *fp, uint32_t *size)
{
    (void)link;
    return xfer_progress(fp, size, 1);
}
EXPORT_ORDINAL(1424, MultiTCPFileTotalProgress_impl)
EXPORT_ORDINAL(1437, MultiTCPFileTotalProgress_impl)

int MultiTCPFileWait_impl(void *link, void *fp)
{
    (void)link;
    return xfer_wait(fp);
}
EXPORT_ORDINAL(1425, MultiTCPFileWait_impl)
EXPORT_ORDINAL(1438, MultiTCPFileWait_impl)

/* ---- files and folders ---- */

/* The path on this machine of a file of the controller the link reaches; NULL, with err set, for
 * a link that reaches none. */
static char *link_path(void *link, const uint16_t *name, uint16_t *err, const uint16_t *func)
{
    ctrl_t *c = link_ctrl(link, func);
    char *p;
    if (!c) {
        *err = TERR_NOT_CONNECTED;
        return NULL;
    }
    ock_lock();
    p = cnc_path(c, name);
    ock_unlock();
    *err = TERR_OK;
    return p;
}

static int cnc_exists(const uint16_t *name, int *exists, uint16_t *err, int dir, const uint16_t *func)
{
    char *p = link_path(NULL, name, err, func);
    struct stat st;
    *exists = 0;
    if (!p)
        return TERR_NOT_CONNECTED;
    *exists = stat(p, &st) == 0 && (dir ? S_ISDIR(st.st_mode) : S_ISREG(st.st_mode));
    free(p);
    return OCK_OK;
}

int OCAPIFileExists_impl(const uint16_t *name, int *exists, uint16_t *err)
{
    return cnc_exists(name, exists, err, 0, (const uint16_t *)u"OCAPIFileExists");
}
EXPORT_ORDINAL(440, OCAPIFileExists_impl)

int OCAPIDirExists_impl(const uint16_t *name, int *exists, uint16_t *err)
{
    return cnc_exists(name, exists, err, 1, (const uint16_t *)u"OCAPIDirExists");
}
EXPORT_ORDINAL(441, OCAPIDirExists_impl)

int MultiTCPFileDelete_impl(void *link, const uint16_t *name, int *success, uint16_t *err)
{
    char *p = link_path(link, name, err, (const uint16_t *)u"MultiTCPFileDelete");
    *success = 0;
    if (!p)
        return TERR_NOT_CONNECTED;
    *success = unlink(p) == 0;
    *err = *success ? TERR_OK : TERR_FILE_IO;
    free(p);
    return OCK_OK;
}
EXPORT_ORDINAL(1442, MultiTCPFileDelete_impl)

/* ---- install and backups ---- */

static int install_file(const char *dir, const char *name)
{
    char src[1024], dst[1024], bak[1024];
    snprintf(src, sizeof src, "%s/update/%s", dir, name);
    snprintf(dst, sizeof dst, "%s/%s", dir, name);
    snprintf(bak, sizeof bak, "%s/backup/%s", dir, name);
    if (access(src, F_OK) != 0)
        return MODIFY_FAIL;
    if (access(dst, F_OK) == 0 && rename(dst, bak) != 0)
        return MODIFY_FAIL;
    return rename(src, dst) == 0 ? MODIFY_SUCCESS : MODIFY_FAIL;
}

/* Calls fn for every file in the controller's folder sub; the number of files. */
static int each_file(const char *dir, const char *sub, void (*fn)(const char *dir, const char *name, void *arg), void *arg)
{
    char p[1024];
    struct dirent *e;
    struct stat st;
    DIR *d;
    int n = 0;
    snprintf(p, sizeof p, "%s/%s", dir, sub);
    if (!(d = opendir(p)))
        return 0;
    while ((e = readdir(d))) {
        snprintf(p, sizeof p, "%s/%s/%s", dir, sub, e->d_name);
        if (stat(p, &st) == 0 && S_ISREG(st.st_mode)) {
            fn(dir, e->d_name, arg);
            n++;
        }
    }
    closedir(d);
    return n;
}

static void install_each(const char *dir, const char *name, void *arg)
{
    int *hr = arg;
    if (install_file(dir, name) != MODIFY_SUCCESS)
        *hr = MODIFY_FAIL;
}

/* Installs the updated files of the named methods; the first that fails ends the install. */
int MultiTCPInstall_impl(void *link, uint32_t method)
{
    ctrl_t *c = link_ctrl(link, (const uint16_t *)u"_MultiTCPInstall");
    const char *dir;
    int i, hr = MODIFY_SUCCESS;
    if (!c)
        return MODIFY_FAIL;
    if (!method || method >> METHOD_COUNT)
        return MODIFY_NOT_SUPPORT;
    ock_lock();
    dir = cnc_dir(c);
    for (i = 0; i < METHOD_COUNT && hr == MODIFY_SUCCESS; i++)
        if (method & 1u << i) {
            if (g_methodFiles[i])
                hr = install_file(dir, g_methodFiles[i]);
            else if (!each_file(dir, "update", install_each, &hr))
                hr = MODIFY_FAIL;
        }
    ock_unlock();
    return hr;
}
EXPORT_ORDINAL(1430, MultiTCPInstall_impl)

static void list_each(const char *dir, const char *name, void *arg)
{
    (void)dir;
    fprintf(arg, "%s\n", name);
}

/* Downloads to listPath the list of the backed up files of the named methods, one a line. */
int GetBackupList_impl(void **fp, uint32_t method, const uint16_t *listPath, stopped_fn fn)
{
    ctrl_t *c = link_ctrl(NULL, (const uint16_t *)u"_GetBackupList");
    char p[1024], *mem = NULL;
    size_t len = 0;
    const char *dir;
    FILE *f;
    int i;
    *fp = NULL;
    if (!c)
        return MODIFY_FAIL;
    if (!method || method >> METHOD_COUNT)
        return MODIFY_NOT_SUPPORT;
    f = open_memstream(&mem, &len);
    ock_lock();
    dir = cnc_dir(c);
    for (i = 0; i < METHOD_COUNT; i++)
        if (method & 1u << i && !g_methodFiles[i])
            each_file(dir, "backup", list_each, f);
        else if (method & 1u << i) {
            snprintf(p, sizeof p, "%s/backup/%s", dir, g_methodFiles[i]);
            if (access(p, F_OK) == 0)
                fprintf(f, "%s\n", g_methodFiles[i]);
        }
    ock_unlock();
    fclose(f);
    return xfer_start(fp, NULL, u16_to_utf8(listPath), mem, len, fn) == OCK_OK ? MODIFY_SUCCESS : MODIFY_FAIL;
}
EXPORT_ORDINAL(433, GetBackupList_impl)
