/*
 * Stand-in for the controller's files and named device values (part of the OCAPI.dll stand-in,
 * see ctrl.h): its directories (its folder, ctrl_dir, then the folders in it), the files in a
 * directory and their information (TMyFileInfo), the free space of its folder, and OCUser.dll's
 * NcGetDirs and CncDevice_GetString/PutString. A directory is a path on this machine; a relative
 * one is taken within the controller's folder.
 */
#define _GNU_SOURCE
#include "ock_params.h"
#include "sim.h"
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/statvfs.h>

#define FILEINFO_SIZE (20 + 260 * SYS_CHAR_SIZE)
#define DEVICE_CAP 64

static char *dir_path(ctrl_t *c, const uint16_t *dir)
{
    char *d = u16_to_utf8(dir), *p;
    if (d[0] == '/')
        return d;
    p = malloc(strlen(ctrl_dir(c)) + strlen(d) + 2);
    sprintf(p, d[0] ? "%s/%s" : "%s", ctrl_dir(c), d);
    free(d);
    return p;
}

/* The names of the folders (dirs 1) or files (dirs 0) in path, sorted; -1 if it is no folder. */
static int list_dir(const char *path, int dirs, struct dirent ***names)
{
    int n = scandir(path, names, NULL, alphasort), i, k = 0;
    for (i = 0; i < n; i++) {
        struct dirent *e = (*names)[i];
        char *p;
        struct stat st;
        int keep;
        if (asprintf(&p, "%s/%s", path, e->d_name) < 0)
            return -1;
        keep = e->d_name[0] != '.' && stat(p, &st) == 0 && (dirs ? S_ISDIR(st.st_mode) : S_ISREG(st.st_mode));
        free(p);
        if (keep)
            (*names)[k++] = e;
        else
            free(e);
    }
    return n < 0 ? -1 : k;
}

static void free_list(struct dirent **names, int n)
{
    while (n > 0)
        free(names[--n]);
    free(names);
}

/* Writes the list into dst (cap characters) joined by commas, full paths when under is given;
 * only the names that contain key when key is given. Fails when it does not fit. */
static int join(uint16_t *dst, size_t cap, const char *under, struct dirent **names, int n, const char *key)
{
    size_t len = 0;
    int i, fits;
    char *s = calloc(1, 1);
    for (i = 0; i < n; i++) {
        char *t;
        if (key && !strstr(names[i]->d_name, key))
            continue;
        if (asprintf(&t, "%s%s%s%s%s", s, len ? "," : "", under ? under : "", under ? "/" : "", names[i]->d_name) < 0)
            break;
        free(s);
        s = t;
        len = strlen(s);
    }
    fits = strlen(s) < cap;
    if (fits)
        utf8_to_u16(dst, s, cap);
    free(s);
    return fits ? OCK_OK : OCK_E_FAIL;
}

/* Key is the index of a directory: 0 is the controller's folder, then the folders in it. */
OCK_HANDLER(OCK_NcGetDirs, files_get_dirs)
{
    In_OCK_NcGetDirs *p = in;
    uint16_t *o = ((Out_OCK_NcGetDirs *)out)->lpBuffer;
    size_t cap = p->nLength < 256 ? (size_t)p->nLength : 256;
    char *key = u16_to_utf8(p->lpszName), *end, *d;
    long no = strtol(key, &end, 10);
    struct dirent **names;
    int n, hr = OCK_E_PARAM;
    if (!key[0] || *end || no < 0) {
        free(key);
        return OCK_E_PARAM;
    }
    free(key);
    if (no == 0) {
        if (strlen(ctrl_dir(c)) >= cap)
            return OCK_E_FAIL;
        utf8_to_u16(o, ctrl_dir(c), cap);
        return OCK_OK;
    }
    n = list_dir(ctrl_dir(c), 1, &names);
    if (no <= n && asprintf(&d, "%s/%s", ctrl_dir(c), names[no - 1]->d_name) >= 0) {
        hr = strlen(d) < cap ? OCK_OK : OCK_E_FAIL;
        if (hr == OCK_OK)
            utf8_to_u16(o, d, cap);
        free(d);
    }
    if (n >= 0)
        free_list(names, n);
    return hr;
}

/* Key is searched for in the names of the folders in the controller's folder: their full paths,
 * comma separated. */
int NcGetDirs(const uint16_t *key, uint16_t *buff, int nLength, int UIC)
{
    ctrl_t *c = ctrl_default();
    struct dirent **names;
    char *k = u16_to_utf8(key);
    int n, hr = OCK_E_FAIL;
    (void)UIC;
    ock_lock();
    n = list_dir(ctrl_dir(c), 1, &names);
    if (n >= 0) {
        hr = join(buff, nLength > 0 ? (size_t)nLength : 0, ctrl_dir(c), names, n, k);
        free_list(names, n);
    }
    ock_unlock();
    free(k);
    return hr;
}

/* The names of the files in the directory, comma separated. */
OCK_HANDLER(OCK_NcGetDirFiles, files_get_dir_files)
{
    In_OCK_NcGetDirFiles *p = in;
    char *d = dir_path(c, p->lpDir);
    struct dirent **names;
    int n = list_dir(d, 0, &names), hr = OCK_E_FAIL;
    if (n >= 0) {
        hr = join(((Out_OCK_NcGetDirFiles *)out)->lpBuffer, p->nLength < 256 ? (size_t)p->nLength : 256,
                  NULL, names, n, NULL);
        free_list(names, n);
    }
    free(d);
    return hr;
}

/* The files in the directory (as many as fit): attributes, last write time (FILETIME, low word
 * first), size and name. */
OCK_HANDLER(OCK_NcGetDirFilesInfo, files_get_dir_files_info)
{
    In_OCK_NcGetDirFilesInfo *p = in;
    char *d = dir_path(c, p->lpDir), *rec = (char *)out + 8, *f;
    struct dirent **names;
    struct stat st;
    int n = list_dir(d, 0, &names), k = 0, i;
    if (n < 0) {
        free(d);
        return OCK_E_FAIL;
    }
    for (i = 0; i < n && k < p->nLength && 8 + (k + 1) * FILEINFO_SIZE <= sizeOut; i++) {
        uint64_t ft;
        uint32_t attr, w;
        if (asprintf(&f, "%s/%s", d, names[i]->d_name) < 0)
            break;
        if (stat(f, &st) == 0) {
            attr = (st.st_mode & S_IWUSR) ? 0x80 : 0x01; /* NORMAL or READONLY */
            ft = ((uint64_t)st.st_mtim.tv_sec + 11644473600ULL) * 10000000ULL + (uint64_t)st.st_mtim.tv_nsec / 100;
            memcpy(rec, &attr, 4);
            w = (uint32_t)ft, memcpy(rec + 4, &w, 4);
            w = (uint32_t)(ft >> 32), memcpy(rec + 8, &w, 4);
            w = (uint32_t)((uint64_t)st.st_size >> 32), memcpy(rec + 12, &w, 4);
            w = (uint32_t)st.st_size, memcpy(rec + 16, &w, 4);
            utf8_to_u16((uint16_t *)(rec + 20), names[i]->d_name, 260 * SYS_CHAR_SIZE / 2);
            rec += FILEINFO_SIZE;
            k++;
        }
        free(f);
    }
    ((int32_t *)out)[1] = k;
    free_list(names, n);
    free(d);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetFreeSpace, files_get_free_space)
{
    struct statvfs v;
    if (statvfs(ctrl_dir(c), &v) != 0)
        return OCK_E_FAIL;
    ((Out_OCK_NcGetFreeSpace *)out)->FreeBytesAvailable = (int64_t)v.f_bavail * (int64_t)v.f_frsize;
    return OCK_OK;
}

/* ---- named device values (the format tells how the caller lays out the values in the text;
 * the text is kept as it is given) ---- */

typedef struct {
    struct { uint16_t name[64], value[1024]; } device[DEVICE_CAP];
    int count;
} devices_t;

static int device_find(devices_t *s, const uint16_t *name, int add)
{
    uint16_t key[64] = {0};
    int i;
    u16cpy(key, name, 64);
    for (i = 0; i < s->count && memcmp(s->device[i].name, key, sizeof key); i++)
        ;
    if (i == s->count && (!add || i == DEVICE_CAP))
        return -1;
    if (i == s->count)
        memcpy(s->device[s->count++].name, key, sizeof key);
    return i;
}

int CncDevice_GetString(const uint16_t *szDeviceName, const uint16_t *szFormat, uint16_t *szValues, int nLength)
{
    devices_t *s;
    int i;
    (void)szFormat;
    if (nLength < 1)
        return OCK_E_PARAM;
    ock_lock();
    s = ctrl_ext(ctrl_default(), "devices", sizeof(devices_t), NULL);
    i = device_find(s, szDeviceName, 0);
    u16cpy(szValues, i < 0 ? NULL : s->device[i].value, (size_t)nLength);
    ock_unlock();
    return OCK_OK;
}

int CncDevice_PutString(const uint16_t *szDeviceName, const uint16_t *szFormat, const uint16_t *szNewValue)
{
    devices_t *s;
    int i;
    (void)szFormat;
    ock_lock();
    s = ctrl_ext(ctrl_default(), "devices", sizeof(devices_t), NULL);
    i = device_find(s, szDeviceName, 1);
    if (i >= 0)
        u16cpy(s->device[i].value, szNewValue, 1024);
    ock_unlock();
    return i < 0 ? OCK_E_FAIL : OCK_OK;
}
