/*
 * Stand-in for the controller's cycle data store (XMLDB_*; part of the OCAPI.dll stand-in, see
 * ctrl.h). Cycles are held in memory by name, a cycle's name being its XML's root element. A
 * table is a file in the database folder holding one cycle's XML; a new cycle starts from
 * "<name>.xml" in the schema folder, or as an empty <name/> without one. XLDevice values are
 * files "XLDevice/<number>" in the database folder. Both folders default to the controller's
 * folder's "XMLDB"; a table list names the files of a folder (relative to the database folder),
 * one a line.
 */
#define _GNU_SOURCE
#include "ock_params.h"
#include "sim.h"
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define XMLDB_CYCLE_CAP 64

typedef struct {
    char db[700], schema[700];
    struct { char *name, *xml; } cycle[XMLDB_CYCLE_CAP];
} xmldb_t;

static void xmldb_init(ctrl_t *c, void *state)
{
    xmldb_t *x = state;
    snprintf(x->db, sizeof x->db, "%s/XMLDB", ctrl_dir(c));
    mkdir(x->db, 0777);
    strcpy(x->schema, x->db);
}

static xmldb_t *xmldb(ctrl_t *c) { return ctrl_ext(c, "xmldb", sizeof(xmldb_t), xmldb_init); }

/* A file's text, NULL for a missing file or one that is not a plain file (a folder...). */
static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    struct stat st;
    char *s;
    long n;
    if (!f)
        return NULL;
    if (fstat(fileno(f), &st) != 0 || !S_ISREG(st.st_mode)) {
        fclose(f);
        return NULL;
    }
    n = (long)st.st_size;
    s = malloc((size_t)n + 1);
    s[fread(s, 1, (size_t)n, f)] = 0;
    fclose(f);
    return s;
}

/* The XML's root element name (malloc'ed), NULL without one. */
static char *root_name(const char *xml)
{
    const char *p = xml;
    size_t n;
    for (;;) {
        p += strspn(p, " \t\r\n");
        if (strncmp(p, "<?", 2) == 0 && (p = strstr(p, "?>")))
            p += 2;
        else if (strncmp(p, "<!--", 4) == 0 && (p = strstr(p, "-->")))
            p += 3;
        else
            break;
    }
    if (!p || *p != '<' || !(n = strcspn(p + 1, " \t\r\n/>")))
        return NULL;
    return strndup(p + 1, n);
}

/* Puts a cycle in memory, replacing one of the same name; takes xml (malloc'ed). */
static int put_cycle(xmldb_t *x, char *xml, char **nameOut)
{
    char *name = root_name(xml);
    int i, free_slot = -1;
    if (!name) {
        free(xml);
        return OCK_E_PARAM;
    }
    for (i = 0; i < XMLDB_CYCLE_CAP; i++) {
        if (x->cycle[i].name && strcmp(x->cycle[i].name, name) == 0)
            break;
        if (!x->cycle[i].name && free_slot < 0)
            free_slot = i;
    }
    if (i == XMLDB_CYCLE_CAP && (i = free_slot) < 0) {
        free(xml);
        free(name);
        return OCK_E_FAIL;
    }
    free(x->cycle[i].name);
    free(x->cycle[i].xml);
    x->cycle[i].name = name;
    x->cycle[i].xml = xml;
    if (nameOut)
        *nameOut = name;
    return OCK_OK;
}

static const char *find_cycle(xmldb_t *x, const uint16_t *name16)
{
    char *name = u16_to_utf8(name16);
    const char *xml = NULL;
    int i;
    for (i = 0; i < XMLDB_CYCLE_CAP && !xml; i++)
        if (x->cycle[i].name && strcmp(x->cycle[i].name, name) == 0)
            xml = x->cycle[i].xml;
    free(name);
    return xml;
}

/* dir/name16[suffix] into path. */
static void path_in(char *path, size_t cap, const char *dir, const uint16_t *name16, const char *suffix)
{
    char *name = u16_to_utf8(name16);
    snprintf(path, cap, "%s/%s%s", dir, name, suffix);
    free(name);
}

static size_t cap_of(int nLength, size_t field)
{
    return nLength <= 0 ? 0 : (size_t)nLength < field ? (size_t)nLength : field;
}

OCK_HANDLER(OCK_XMLDB_SetDatabaseLocation, xmldb_set_db)
{
    char *s = u16_to_utf8(((In_OCK_XMLDB_SetDatabaseLocationParams *)in)->lpszLocation);
    snprintf(xmldb(c)->db, sizeof xmldb(c)->db, "%s", s);
    free(s);
    return OCK_OK;
}

OCK_HANDLER(OCK_XMLDB_SetSchemaLocation, xmldb_set_schema)
{
    char *s = u16_to_utf8(((In_OCK_XMLDB_SetSchemaLocationParams *)in)->lpszLocation);
    snprintf(xmldb(c)->schema, sizeof xmldb(c)->schema, "%s", s);
    free(s);
    return OCK_OK;
}

OCK_HANDLER(OCK_XMLDB_PutCycleData, xmldb_put_cycle)
{
    In_OCK_XMLDB_PutCycleDataParams *p = in;
    char *name;
    int hr = put_cycle(xmldb(c), u16_to_utf8(p->lpszCycleXml), &name);
    if (hr == OCK_OK)
        utf8_to_u16(((Out_OCK_XMLDB_PutCycleDataParams *)out)->lpBuffer, name, cap_of(p->nLength, 128));
    return hr;
}

OCK_HANDLER(OCK_XMLDB_GetCycleData, xmldb_get_cycle)
{
    In_OCK_XMLDB_GetCycleDataParams *p = in;
    const char *xml = find_cycle(xmldb(c), p->lpszCycleName);
    if (!xml)
        return OCK_E_FAIL;
    utf8_to_u16(((Out_OCK_XMLDB_GetCycleDataParams *)out)->lpBuffer, xml, cap_of(p->nLength, 8192));
    return OCK_OK;
}

OCK_HANDLER(OCK_XMLDB_NewCycleData, xmldb_new_cycle)
{
    xmldb_t *x = xmldb(c);
    const uint16_t *name16 = ((In_OCK_XMLDB_NewCycleDataParams *)in)->lpszCycleName;
    char path[1024], *xml = NULL, *name;
    path_in(path, sizeof path, x->schema, name16, ".xml");
    if (!(xml = read_file(path))) {
        name = u16_to_utf8(name16);
        if (asprintf(&xml, "<%s/>", name) < 0)
            xml = NULL;
        free(name);
    }
    return xml ? put_cycle(x, xml, NULL) : OCK_E_FAIL;
}

OCK_HANDLER(OCK_XMLDB_SaveCycleData, xmldb_save_cycle)
{
    In_OCK_XMLDB_SaveCycleDataParams *p = in;
    xmldb_t *x = xmldb(c);
    const char *xml = find_cycle(x, p->lpszCycleName);
    char path[1024];
    FILE *f;
    path_in(path, sizeof path, x->db, p->lpszTableName, "");
    if (!xml || !(f = fopen(path, "wb")))
        return OCK_E_FAIL;
    fputs(xml, f);
    return fclose(f) == 0 ? OCK_OK : OCK_E_FAIL;
}

/* Loads the table's cycle into memory and gives its name. */
OCK_HANDLER(OCK_XMLDB_LoadCycleData, xmldb_load_cycle)
{
    In_OCK_XMLDB_LoadCycleDataParams *p = in;
    xmldb_t *x = xmldb(c);
    char path[1024], *xml, *name;
    int hr;
    path_in(path, sizeof path, x->db, p->lpszTableName, "");
    if (!(xml = read_file(path)))
        return OCK_E_FAIL;
    if ((hr = put_cycle(x, xml, &name)) == OCK_OK)
        utf8_to_u16(((Out_OCK_XMLDB_LoadCycleDataParams *)out)->lpBuffer, name, cap_of(p->nLength, 128));
    return hr;
}

OCK_HANDLER(OCK_XMLDB_DeleteTable, xmldb_delete_table)
{
    char path[1024];
    path_in(path, sizeof path, xmldb(c)->db, ((In_OCK_XMLDB_DeleteTableParams *)in)->lpszTableName, "");
    return remove(path) == 0 ? OCK_OK : OCK_E_FAIL;
}

static int by_name(const void *a, const void *b) { return strcmp(*(char *const *)a, *(char *const *)b); }

/* out: array out of UTF-16 units (ock_params.h), the file names sorted, "\r\n" between them. */
OCK_HANDLER(OCK_XMLDB_GetTableList, xmldb_get_table_list)
{
    In_OCK_XMLDB_GetTableListParams *p = in;
    char *sub = u16_to_utf8(p->lpszTableDir), dir[1024], path[2048], *names[4096], *list;
    size_t cap = 1, n = 0, i;
    int units = (sizeOut - 8) / 2;
    DIR *d;
    struct dirent *e;
    struct stat st;
    if (sub[0] == '/')
        snprintf(dir, sizeof dir, "%s", sub);
    else
        snprintf(dir, sizeof dir, "%s/%s", xmldb(c)->db, sub);
    free(sub);
    if (!(d = opendir(dir)))
        return OCK_E_FAIL;
    while ((e = readdir(d)) && n < 4096) {
        snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
        if (stat(path, &st) == 0 && S_ISREG(st.st_mode)) {
            names[n++] = strdup(e->d_name);
            cap += strlen(e->d_name) + 2;
        }
    }
    closedir(d);
    qsort(names, n, sizeof *names, by_name);
    list = calloc(cap, 1);
    for (i = 0; i < n; i++) {
        if (i)
            strcat(list, "\r\n");
        strcat(list, names[i]);
        free(names[i]);
    }
    if (units > p->nLength)
        units = p->nLength;
    utf8_to_u16((uint16_t *)((char *)out + 8), list, units > 0 ? (size_t)units : 0);
    ((int32_t *)out)[1] = units > 0 ? (int32_t)u16len((uint16_t *)((char *)out + 8)) : 0;
    free(list);
    return OCK_OK;
}

static int xl_path(ctrl_t *c, int no, char *path, size_t cap)
{
    if (no < 0)
        return OCK_E_PARAM;
    snprintf(path, cap, "%s/XLDevice", xmldb(c)->db);
    mkdir(path, 0777);
    snprintf(path + strlen(path), cap - strlen(path), "/%d", no);
    return OCK_OK;
}

OCK_HANDLER(OCK_XMLDB_GetXLDevice, xmldb_get_xl_device)
{
    In_OCK_XMLDB_GetXLDeviceParams *p = in;
    char path[1024], *s;
    if (xl_path(c, p->nNo, path, sizeof path) != OCK_OK)
        return OCK_E_PARAM;
    s = read_file(path);
    utf8_to_u16(((Out_OCK_XMLDB_GetXLDeviceParams *)out)->lpBuffer, s ? s : "", cap_of(p->nLength, 16384));
    free(s);
    return OCK_OK;
}

OCK_HANDLER(OCK_XMLDB_PutXLDevice, xmldb_put_xl_device)
{
    In_OCK_XMLDB_PutXLDeviceParams *p = in;
    char path[1024], *s;
    FILE *f;
    if (xl_path(c, p->nNo, path, sizeof path) != OCK_OK)
        return OCK_E_PARAM;
    if (!(f = fopen(path, "wb")))
        return OCK_E_FAIL;
    s = u16_to_utf8(p->lpszNewValue);
    fputs(s, f);
    free(s);
    return fclose(f) == 0 ? OCK_OK : OCK_E_FAIL;
}
