/*
 * Stand-in for the vendor's page browser widget, window class WC_OCBROWSER (Forms/OCBrowser.cs and
 * Forms/OCCycleEdit.cs), part of the widget stand-in (widgets.c). A page is an XML file of named
 * components in its plainest form (sample.page.xml):
 *   <Page Name="Sample"><Component Name="Feed" Type="Edit" HintLine="..." Value="100" ValueType="I4"/></Page>
 * A Page attribute is a page property ("Name"), a Component attribute the property "Feed.HintLine";
 * Value (with ValueType I4, R8, else a string) is the component's value, the variant OCUser.dll's
 * OCBrowser_GetValue/PutValue hand over. Focus moves over the components in page order (OnFocusRecycle
 * when it wraps); an action naming a component presses it (DoAction with its Action), any other goes
 * out as OnExternalAction. The cycle editor's file is a list of lines, each the XML of one cycle named
 * by its root element, as the controller's cycle data store (XMLDB) names it
 * (<CycleFile><Drill/>...</CycleFile>), run by its ExecuteAction commands and read through the CE_
 * properties; a cycle is inserted at the line number given. With extended inputs on
 * (CE_ExtendInputs "1"), an accepted edit of a component sets the attribute of that name in the
 * current line's cycle in the store, from which OCCycleEdit reads the line back. A page shows
 * PAGE_LINES lines from the top line: the person's Page Down and Up keys move the current line and
 * the top line a page (OnPageChanged, 1 down and -1 up), the person's scrolling moves the top line,
 * and a top line that moves raises OnVScrollChanged with the new top line.
 */
#include "widgets.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define OCBRM_LOADPAGE 1324
#define OCBRM_GETOPMODE 1325
#define OCBRM_PUTOPMODE 1326
#define OCBRM_GETHINTTEXTBLOCK 1327
#define OCBRM_GETHINTPICTURE 1328
#define OCBRM_GETHINTLINE 1329
#define OCBRM_GETPAGEURL 1332
#define OCBRM_SETFOCUSTO 1333
#define OCBRM_SETFOCUSTOFIRST 1334
#define OCBRM_SETFOCUSTOLAST 1335
#define OCBRM_FORWARDFOCUS 1336
#define OCBRM_CLEARLOCAL 1337
#define OCBRM_GETPAGENAME 1338
#define OCBRM_PUTSELXML 1339
#define OCBRM_GETSELXML 1340
#define OCBRM_PUTNAMESPACE 1341
#define OCBRM_GETNAMESPACE 1342
#define OCBRM_EXECUTEACTION 1343
#define OCBRM_GETCARETCOLOR 1344
#define OCBRM_PUTCARETCOLOR 1345
#define OCBRM_DELETESELECTION 1347
#define OCBRM_SAVEPAGE 1348
#define OCBRM_GETREGISTERED 1349
#define OCBRM_LOADXML 1350
#define OCBRM_GETHSTRETCH 1351
#define OCBRM_PUTHSTRETCH 1352
#define OCBRM_GETVSTRETCH 1353
#define OCBRM_PUTVSTRETCH 1354
#define OCBRM_PUTREQUESTEDITMODE 1355
#define OCBRM_GETREQUESTEDITMODE 1356
#define OCBRM_LOADXMLPAGE 1357
#define OCBRM_PUTREFRESHENABLED 1358
#define OCBRM_PUTCOUNTREFRESH 1359
#define OCBRM_PUTCOUNTSTORAGE 1360
#define OCBRM_GETFOCUSNAME 1361
#define OCBRNM(n) ((uint32_t)-(n))
#define OCBRNM_REQUESTEDIT OCBRNM(2100)
#define OCBRNM_EDITORCLOSE OCBRNM(2101)
#define OCBRNM_EXTERNACTION OCBRNM(2102)
#define OCBRNM_PAGELOAD OCBRNM(2103)
#define OCBRNM_HINTCHANGED OCBRNM(2104)
#define OCBRNM_VALUECHANGED OCBRNM(2105)
#define OCBRNM_FOCUSCHANGED OCBRNM(2106)
#define OCBRNM_FOCUSRECYCLE OCBRNM(2107)
#define OCBRNM_PAGENOTFOUND OCBRNM(2108)
#define OCBRNM_ERRORMESSAGE OCBRNM(2109)
#define OCBRNM_DOACTION OCBRNM(2110)
#define OCBRNM_VSCROLLCHANGED OCBRNM(2111)
#define OCBRNM_PAGECHANGED OCBRNM(2113)
#define OCBRNM_BUTTONDOWN OCBRNM(2114)
#define OCBRNM_BUTTONUP OCBRNM(2115)
#define OCBRNM_MOUSEMOVE OCBRNM(2116)
#define VT_EMPTY 0
#define VT_I4 3
#define VT_R8 5
#define VT_BSTR 8
#define VK_TAB 0x09
#define VK_PRIOR 0x21
#define VK_NEXT 0x22
#define VK_UP 0x26
#define VK_DOWN 0x28
#define PAGE_LINES 10 /* cycle lines a page shows (CE_PageLineCount) */

uint16_t *SysAllocString(const uint16_t *s);

uint16_t *(*browser_cycle_get)(const uint16_t *name);
int (*browser_cycle_put)(const uint16_t *xml);

typedef struct {
    uint16_t *name, *val;
} nv_t;

typedef struct {
    uint16_t *name;
    int vt, sel;
    int32_t i;
    double d;
    uint16_t *s;
} comp_t;

typedef struct {
    nv_t *props; /* page properties and "Component.Attribute" */
    int nprops;
    comp_t *comps;
    int ncomps;
    int focus, editing; /* -1: none */
    uint16_t *url;
    uint16_t **seen; /* pages loaded before (ClearLocal forgets one) */
    int nseen;
    uint16_t **lines; /* the cycle file */
    int nlines, curLine, topLine, modified;
    int ready;
} browser_t;

static const widget_msg_t g_browserMsgs[] = {
    { OCBRM_PUTOPMODE, W_PUT_INT, OCBRM_PUTOPMODE },
    { OCBRM_GETOPMODE, W_GET_INT, OCBRM_PUTOPMODE },
    { OCBRM_PUTCARETCOLOR, W_PUT_INT, OCBRM_PUTCARETCOLOR },
    { OCBRM_GETCARETCOLOR, W_GET_INT, OCBRM_PUTCARETCOLOR },
    { OCBRM_PUTHSTRETCH, W_PUT_INT, OCBRM_PUTHSTRETCH },
    { OCBRM_GETHSTRETCH, W_GET_INT, OCBRM_PUTHSTRETCH },
    { OCBRM_PUTVSTRETCH, W_PUT_INT, OCBRM_PUTVSTRETCH },
    { OCBRM_GETVSTRETCH, W_GET_INT, OCBRM_PUTVSTRETCH },
    { OCBRM_PUTREQUESTEDITMODE, W_PUT_INT, OCBRM_PUTREQUESTEDITMODE },
    { OCBRM_GETREQUESTEDITMODE, W_GET_INT, OCBRM_PUTREQUESTEDITMODE },
    { OCBRM_PUTNAMESPACE, W_PUT_STR, OCBRM_PUTNAMESPACE },
    { OCBRM_GETNAMESPACE, W_GET_STR, OCBRM_PUTNAMESPACE },
    { OCBRM_GETREGISTERED, W_GET_STR, OCBRM_GETREGISTERED },
    { OCBRM_PUTREFRESHENABLED, W_PUT_INT, OCBRM_PUTREFRESHENABLED },
    { OCBRM_PUTCOUNTREFRESH, W_PUT_INT, OCBRM_PUTCOUNTREFRESH },
    { OCBRM_PUTCOUNTSTORAGE, W_PUT_INT, OCBRM_PUTCOUNTSTORAGE },
    { 0 }
};

/* The widget's state, set up on first use. */
static browser_t *state(widget_t *w)
{
    browser_t *b = w->state;
    if (!b->ready) {
        b->focus = b->editing = -1;
        b->ready = 1;
    }
    return b;
}

/* ---- UTF-16 helpers ---- */

static uint16_t *wa(const char *a)
{
    return wstr_from_utf8(a, strlen(a), NULL);
}

static int wstarts(const uint16_t *s, const char *a)
{
    while (*a && s && *s == (unsigned char)*a)
        s++, a++;
    return !*a;
}

static int weq(const uint16_t *s, size_t n, const char *a)
{
    return strlen(a) == n && wstarts(s, a);
}

/* "a.b" */
static uint16_t *wdot(const uint16_t *a, const uint16_t *b)
{
    size_t na = wstr_len(a), nb = wstr_len(b);
    uint16_t *d = malloc((na + nb + 2) * 2);
    memcpy(d, a, na * 2);
    d[na] = '.';
    memcpy(d + na + 1, b, nb * 2);
    d[na + nb + 1] = 0;
    return d;
}

static char *wutf8(const uint16_t *s)
{
    return wstr_to_utf8(s, wstr_len(s));
}

typedef struct {
    uint16_t *p;
    size_t n, cap;
} wbuf_t;

static void wb_n(wbuf_t *b, const uint16_t *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        b->cap = (b->n + n + 1) * 2;
        b->p = realloc(b->p, b->cap * 2);
    }
    if (n)
        memcpy(b->p + b->n, s, n * 2);
    b->n += n;
    b->p[b->n] = 0;
}

static void wb_a(wbuf_t *b, const char *a)
{
    uint16_t *w = wa(a);
    wb_n(b, w, wstr_len(w));
    free(w);
}

/* s as an attribute value: & < > " escaped. */
static void wb_esc(wbuf_t *b, const uint16_t *s)
{
    for (; s && *s; s++)
        if (*s == '&' || *s == '<' || *s == '>' || *s == '"')
            wb_a(b, *s == '&' ? "&amp;" : *s == '<' ? "&lt;" : *s == '>' ? "&gt;" : "&quot;");
        else
            wb_n(b, s, 1);
}

static void wb_attr(wbuf_t *b, const uint16_t *name, const uint16_t *val)
{
    wb_a(b, " ");
    wb_n(b, name, wstr_len(name));
    wb_a(b, "=\"");
    wb_esc(b, val);
    wb_a(b, "\"");
}

static int write_file(const uint16_t *path, const uint16_t *text)
{
    char *name = wutf8(path), *s = wutf8(text);
    FILE *f = *name ? fopen(name, "wb") : NULL;
    int ok = f && fwrite(s, 1, strlen(s), f) == strlen(s);
    if (f && fclose(f) != 0)
        ok = 0;
    free(name);
    free(s);
    return ok;
}

/* ---- XML: tags and attributes ---- */

enum { XT_OTHER, XT_OPEN, XT_CLOSE, XT_EMPTY };

typedef struct {
    int kind;
    const uint16_t *start, *end; /* '<' and past '>' */
    const uint16_t *name, *attrs, *attrsEnd;
    size_t nameLen;
} xtok_t;

static int is_space(uint16_t c)
{
    return c == ' ' || c == '\t' || c == '\r' || c == '\n';
}

/* The next tag from *pp; 0 at the end. */
static int xml_tok(const uint16_t **pp, const uint16_t *e, xtok_t *t)
{
    const uint16_t *p = *pp;
    uint16_t q = 0;
    while (p < e && *p != '<')
        p++;
    if (p >= e)
        return 0;
    t->start = p++;
    t->kind = *p == '/' ? XT_CLOSE : *p == '?' || *p == '!' ? XT_OTHER : XT_OPEN;
    if (t->kind == XT_OTHER && e - p >= 3 && p[1] == '-' && p[2] == '-') {
        for (p += 3; p + 2 < e && !(p[0] == '-' && p[1] == '-' && p[2] == '>'); p++)
            ;
        p = p + 2 < e ? p + 2 : e;
    }
    p += t->kind == XT_CLOSE;
    for (t->name = p; p < e && !is_space(*p) && *p != '>' && *p != '/'; p++)
        ;
    t->nameLen = (size_t)(p - t->name);
    for (t->attrs = p; p < e && (q || *p != '>'); p++)
        if (q ? *p == q : *p == '"' || *p == '\'')
            q = q ? 0 : *p;
    t->attrsEnd = p;
    if (t->kind == XT_OPEN && p > t->attrs && p[-1] == '/') {
        t->kind = XT_EMPTY;
        t->attrsEnd--;
    }
    *pp = t->end = p < e ? p + 1 : e;
    return 1;
}

/* The next attribute of a tag: its name and value (entities decoded, malloc'ed); 0 at the end. */
static int xml_attr(const uint16_t **pp, const uint16_t *e, uint16_t **name, uint16_t **val)
{
    static const char *const ents[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
    const uint16_t *p = *pp, *n, *v;
    uint16_t q;
    size_t o = 0, j;
    while (p < e && (is_space(*p) || *p == '/'))
        p++;
    for (n = p; p < e && *p != '=' && !is_space(*p); p++)
        ;
    *name = wstr_ndup(n, (size_t)(p - n));
    while (p < e && (is_space(*p) || *p == '='))
        p++;
    if (p >= e || (*p != '"' && *p != '\'')) {
        free(*name);
        return 0;
    }
    q = *p++;
    for (v = p; p < e && *p != q; p++)
        ;
    *val = malloc((size_t)(p - v + 1) * 2);
    while (v < p) {
        for (j = 0; *v == '&' && j < 5; j++)
            if ((size_t)(p - v) >= strlen(ents[j]) && wstarts(v, ents[j]))
                break;
        (*val)[o++] = *v == '&' && j < 5 ? (uint16_t)"&<>\"'"[j] : *v;
        v += *v == '&' && j < 5 ? strlen(ents[j]) : 1;
    }
    (*val)[o] = 0;
    *pp = p < e ? p + 1 : e;
    return 1;
}

/* ---- properties and components ---- */

static nv_t *prop_at(browser_t *b, const uint16_t *name)
{
    int i;
    for (i = 0; i < b->nprops; i++)
        if (wstr_cmp(b->props[i].name, name) == 0)
            return b->props + i;
    return NULL;
}

static void prop_put(browser_t *b, const uint16_t *name, const uint16_t *val)
{
    nv_t *v = prop_at(b, name);
    if (!v) {
        b->props = realloc(b->props, (size_t)(b->nprops + 1) * sizeof *b->props);
        v = b->props + b->nprops++;
        v->name = wstr_dup(name);
        v->val = NULL;
    }
    free(v->val);
    v->val = wstr_dup(val);
}

static const uint16_t *comp_prop(browser_t *b, int c, const char *attr)
{
    uint16_t *a = wa(attr), *key = wdot(b->comps[c].name, a);
    nv_t *v = prop_at(b, key);
    free(a);
    free(key);
    return v ? v->val : NULL;
}

static int comp_index(browser_t *b, const uint16_t *name, size_t n)
{
    int i;
    for (i = 0; name && i < b->ncomps; i++)
        if (wstr_len(b->comps[i].name) == n && memcmp(b->comps[i].name, name, n * 2) == 0)
            return i;
    return -1;
}

/* The component a property name "Component.Attribute" names, or -1. */
static int prop_comp(browser_t *b, const uint16_t *name)
{
    const uint16_t *dot = name;
    while (dot && *dot && *dot != '.')
        dot++;
    return dot && *dot ? comp_index(b, name, (size_t)(dot - name)) : -1;
}

static void comp_remove(browser_t *b, int c)
{
    size_t n = wstr_len(b->comps[c].name);
    int i, o = 0;
    for (i = 0; i < b->nprops; i++)
        if (wstr_len(b->props[i].name) > n && b->props[i].name[n] == '.'
            && memcmp(b->props[i].name, b->comps[c].name, n * 2) == 0) {
            free(b->props[i].name);
            free(b->props[i].val);
        } else
            b->props[o++] = b->props[i];
    b->nprops = o;
    free(b->comps[c].name);
    free(b->comps[c].s);
    memmove(b->comps + c, b->comps + c + 1, (size_t)(b->ncomps - c - 1) * sizeof *b->comps);
    b->ncomps--;
    if (b->focus == c)
        b->focus = -1;
    else if (b->focus > c)
        b->focus--;
    b->editing = -1;
}

static int comp_add(browser_t *b, const uint16_t *name)
{
    int c = comp_index(b, name, wstr_len(name));
    if (c >= 0)
        comp_remove(b, c);
    b->comps = realloc(b->comps, (size_t)(b->ncomps + 1) * sizeof *b->comps);
    memset(b->comps + b->ncomps, 0, sizeof *b->comps);
    b->comps[b->ncomps].name = wstr_dup(name);
    return b->ncomps++;
}

static void page_clear(browser_t *b)
{
    while (b->ncomps)
        comp_remove(b, b->ncomps - 1);
    while (b->nprops) {
        free(b->props[--b->nprops].name);
        free(b->props[b->nprops].val);
    }
    free(b->url);
    b->url = NULL;
    b->focus = b->editing = -1;
}

/* The Component tags in s..e onto the page (a component already there is replaced); with sel
 * they are the selection. */
static void comps_parse(browser_t *b, const uint16_t *s, const uint16_t *e, int sel)
{
    xtok_t t;
    uint16_t *name, *val;
    int i;
    if (sel)
        for (i = 0; i < b->ncomps; i++)
            b->comps[i].sel = 0;
    while (xml_tok(&s, e, &t)) {
        const uint16_t *a = t.attrs;
        int c = -1;
        char *vt = NULL;
        uint16_t *value = NULL;
        if ((t.kind != XT_OPEN && t.kind != XT_EMPTY) || !weq(t.name, t.nameLen, "Component"))
            continue;
        for (; c < 0 && xml_attr(&a, t.attrsEnd, &name, &val); free(name), free(val))
            if (weq(name, wstr_len(name), "Name")) {
                c = comp_add(b, val);
                b->comps[c].sel = sel;
            }
        for (a = t.attrs; c >= 0 && xml_attr(&a, t.attrsEnd, &name, &val);) {
            if (weq(name, wstr_len(name), "Value")) {
                free(value);
                value = wstr_dup(val);
            } else if (weq(name, wstr_len(name), "ValueType")) {
                free(vt);
                vt = wutf8(val);
            } else if (!weq(name, wstr_len(name), "Name")) {
                uint16_t *key = wdot(b->comps[c].name, name);
                prop_put(b, key, val);
                free(key);
            }
            free(name);
            free(val);
        }
        if (c >= 0 && value) {
            char *v = wutf8(value);
            comp_t *m = b->comps + c;
            m->vt = vt && strcmp(vt, "I4") == 0 ? VT_I4 : vt && strcmp(vt, "R8") == 0 ? VT_R8 : VT_BSTR;
            m->i = (int32_t)strtol(v, NULL, 10);
            m->d = strtod(v, NULL);
            m->s = m->vt == VT_BSTR ? wstr_dup(value) : NULL;
            free(v);
        }
        free(value);
        free(vt);
    }
}

/* The first element's tag of the text from *pp to e in t, *pp moved past it; 0 without one. */
static int root_tag(const uint16_t **pp, const uint16_t *e, xtok_t *t)
{
    int found;
    while ((found = xml_tok(pp, e, t)) && t->kind == XT_OTHER)
        ;
    return found && (t->kind == XT_OPEN || t->kind == XT_EMPTY);
}

/* The page from XML text: the first element must be Page, whose attributes are the page's. */
static int page_parse(browser_t *b, const uint16_t *s, size_t n)
{
    const uint16_t *p = s, *a;
    xtok_t t;
    uint16_t *name, *val;
    if (!root_tag(&p, s + n, &t) || !weq(t.name, t.nameLen, "Page"))
        return 0;
    page_clear(b);
    for (a = t.attrs; xml_attr(&a, t.attrsEnd, &name, &val); free(name), free(val))
        prop_put(b, name, val);
    comps_parse(b, p, s + n, 0);
    return 1;
}

static void comp_xml(browser_t *b, wbuf_t *x, int c)
{
    comp_t *m = b->comps + c;
    size_t n = wstr_len(m->name);
    int i;
    wb_a(x, "<Component");
    wb_attr(x, (const uint16_t *)u"Name", m->name);
    for (i = 0; i < b->nprops; i++)
        if (wstr_len(b->props[i].name) > n && b->props[i].name[n] == '.'
            && memcmp(b->props[i].name, m->name, n * 2) == 0)
            wb_attr(x, b->props[i].name + n + 1, b->props[i].val);
    if (m->vt == VT_I4 || m->vt == VT_R8) {
        char num[40];
        uint16_t *w;
        if (m->vt == VT_I4)
            snprintf(num, sizeof num, "%d", (int)m->i);
        else
            snprintf(num, sizeof num, "%.17g", m->d);
        w = wa(num);
        wb_attr(x, (const uint16_t *)u"Value", w);
        wb_attr(x, (const uint16_t *)u"ValueType", (const uint16_t *)(m->vt == VT_I4 ? u"I4" : u"R8"));
        free(w);
    } else if (m->vt == VT_BSTR)
        wb_attr(x, (const uint16_t *)u"Value", m->s);
    wb_a(x, "/>");
}

static uint16_t *page_xml(browser_t *b)
{
    wbuf_t x = { 0 };
    int i;
    wb_a(&x, "<Page");
    for (i = 0; i < b->nprops; i++)
        if (prop_comp(b, b->props[i].name) < 0)
            wb_attr(&x, b->props[i].name, b->props[i].val);
    wb_a(&x, ">\n");
    for (i = 0; i < b->ncomps; i++) {
        wb_a(&x, " ");
        comp_xml(b, &x, i);
        wb_a(&x, "\n");
    }
    wb_a(&x, "</Page>\n");
    return x.p;
}

/* ---- notifications ---- */

static void notify_name(widget_t *w, uint32_t id, const uint16_t *name)
{
    uint16_t *copy = wstr_dup(name);
    widget_notify_str(w, id, copy);
    free(copy);
}

/* Loads a page from a file (path, xml NULL) or from XML text (url may be NULL). */
static int page_load(widget_t *w, browser_t *b, const uint16_t *path, const uint16_t *xml, const uint16_t *url)
{
    size_t n = 0;
    uint16_t *s = xml ? wstr_dup(xml) : wstr_load(path, &n);
    const uint16_t *pageName, *idText = xml ? (const uint16_t *)u"XML" : path;
    int ok, first = 1, i;
    if (!s) {
        notify_name(w, OCBRNM_PAGENOTFOUND, path);
        return 0;
    }
    ok = page_parse(b, s, xml ? wstr_len(s) : n);
    free(s);
    if (!ok) {
        /* The error block: the message id's pointer and the handled flag, 32 bits each. */
        uint16_t *id = low_alloc((wstr_len(idText) + 1) * 2);
        uint32_t *blk = low_alloc(8);
        wstr_copy(id, idText, wstr_len(idText) + 1);
        blk[0] = (uint32_t)(uintptr_t)id;
        widget_notify(w, OCBRNM_ERRORMESSAGE, (intptr_t)blk);
        low_free(blk);
        low_free(id);
        return 0;
    }
    b->url = wstr_dup(xml ? url : path);
    pageName = prop_at(b, (const uint16_t *)u"Name") ? prop_at(b, (const uint16_t *)u"Name")->val : b->url;
    for (i = 0; i < b->nseen; i++)
        if (wstr_cmp(b->seen[i], pageName) == 0)
            first = 0;
    if (first) {
        b->seen = realloc(b->seen, (size_t)(b->nseen + 1) * sizeof *b->seen);
        b->seen[b->nseen++] = wstr_dup(pageName);
    }
    widget_notify(w, OCBRNM_PAGELOAD, first);
    return 1;
}

/* Moves the focus to component c (-1: none): OnFocusChanged, and OnHintChanged for each hint that
 * changed with it; the focused component alone is selected. */
static void set_focus(widget_t *w, browser_t *b, int c)
{
    static const char *const hints[] = { "HintLine", "HintPicture", "HintTextBlock" };
    uint16_t *old[3];
    int h, i;
    if (c == b->focus)
        return;
    for (h = 0; h < 3; h++)
        old[h] = wstr_dup(b->focus >= 0 ? comp_prop(b, b->focus, hints[h]) : NULL);
    b->focus = c;
    for (i = 0; i < b->ncomps; i++)
        b->comps[i].sel = i == c;
    notify_name(w, OCBRNM_FOCUSCHANGED, c >= 0 ? b->comps[c].name : NULL);
    for (h = 0; h < 3; h++) {
        if (wstr_cmp(old[h], b->focus >= 0 ? comp_prop(b, b->focus, hints[h]) : NULL) != 0)
            widget_notify(w, OCBRNM_HINTCHANGED, h);
        free(old[h]);
    }
}

/* Focus one component on (dir 1) or back (dir -1); past an end it recycles to the other end. */
static int move_focus(widget_t *w, browser_t *b, int dir)
{
    int c = b->focus + dir;
    if (!b->ncomps)
        return 0;
    if (b->focus < 0)
        c = dir > 0 ? 0 : b->ncomps - 1;
    else if (c < 0 || c >= b->ncomps) {
        widget_notify(w, OCBRNM_FOCUSRECYCLE, dir > 0 ? 0 : 1);
        c = dir > 0 ? 0 : b->ncomps - 1;
    }
    set_focus(w, b, c);
    return 1;
}

/* A press on component c: it takes the focus and raises DoAction with its Action. */
static int press(widget_t *w, browser_t *b, int c)
{
    uint16_t *action;
    set_focus(w, b, c);
    if (c < 0 || c >= b->ncomps)
        return 0;
    action = wstr_dup(comp_prop(b, c, "Action"));
    if (*action)
        widget_notify_str(w, OCBRNM_DOACTION, action);
    free(action);
    return 1;
}

/* ---- the cycle editor's file ---- */

static void lines_clear(browser_t *b)
{
    while (b->nlines)
        free(b->lines[--b->nlines]);
    b->curLine = b->topLine = b->modified = 0;
}

static void line_insert(browser_t *b, int at, uint16_t *xml)
{
    b->lines = realloc(b->lines, (size_t)(b->nlines + 1) * sizeof *b->lines);
    memmove(b->lines + at + 1, b->lines + at, (size_t)(b->nlines - at) * sizeof *b->lines);
    b->lines[at] = xml;
    b->nlines++;
}

/* Each element inside the file's root element is one line. */
static int cycle_load(browser_t *b, const uint16_t *path)
{
    size_t n;
    uint16_t *s = wstr_load(path, &n);
    const uint16_t *p = s, *start = NULL;
    xtok_t t;
    int depth = 0;
    if (!s)
        return 0;
    lines_clear(b);
    while (xml_tok(&p, s + n, &t)) {
        if (t.kind == XT_OPEN || t.kind == XT_EMPTY) {
            if (depth == 1)
                start = t.start;
            if (t.kind == XT_OPEN)
                depth++;
        } else if (t.kind == XT_CLOSE)
            depth--;
        if (depth == 1 && start && t.kind != XT_OTHER) {
            line_insert(b, b->nlines, wstr_ndup(start, (size_t)(t.end - start)));
            start = NULL;
        }
    }
    free(s);
    return 1;
}

static int cycle_save(browser_t *b, const uint16_t *path)
{
    wbuf_t x = { 0 };
    int i, ok;
    wb_a(&x, "<CycleFile>\n");
    for (i = 0; i < b->nlines; i++) {
        wb_n(&x, b->lines[i], wstr_len(b->lines[i]));
        wb_a(&x, "\n");
    }
    wb_a(&x, "</CycleFile>\n");
    ok = write_file(path, x.p);
    free(x.p);
    if (ok)
        b->modified = 0;
    return ok;
}

/* Moves the top line to top, kept within the lines (OnVScrollChanged); 0 if it did not move. */
static int cycle_scroll(widget_t *w, browser_t *b, int top)
{
    int last = b->nlines > PAGE_LINES ? b->nlines - PAGE_LINES : 0;
    top = top < 0 ? 0 : top > last ? last : top;
    if (top == b->topLine)
        return 0;
    b->topLine = top;
    widget_notify(w, OCBRNM_VSCROLLCHANGED, top);
    return 1;
}

/* Page Down (dir 1) or Up (-1): the current line and the top line move a page (OnPageChanged). */
static int cycle_page(widget_t *w, browser_t *b, int dir)
{
    int cur = b->curLine + dir * PAGE_LINES, moved;
    cur = cur >= b->nlines ? b->nlines - 1 : cur < 0 ? 0 : cur;
    if (!b->nlines)
        return 0;
    moved = cur != b->curLine;
    b->curLine = cur;
    moved |= cycle_scroll(w, b, b->topLine + dir * PAGE_LINES);
    if (moved)
        widget_notify(w, OCBRNM_PAGECHANGED, dir);
    return moved;
}

/* The cycle editor's commands ("InsertCycle 2,Drill" puts a Drill cycle after line 2); -1 for an
 * action that is none of them. */
static int cycle_command(browser_t *b, const uint16_t *action)
{
    const uint16_t *arg = action;
    char *a;
    int no, ok = 1;
    while (*arg && *arg != ' ')
        arg++;
    arg += *arg == ' ';
    a = wutf8(arg);
    no = atoi(a);
    free(a);
    if (wstarts(action, "NewCycleFile "))
        lines_clear(b);
    else if (wstarts(action, "LoadCycleFile "))
        ok = cycle_load(b, arg);
    else if (wstarts(action, "SaveCycleFile "))
        ok = cycle_save(b, arg);
    else if (wstarts(action, "InsertCycle ")) {
        wbuf_t x = { 0 };
        while (*arg && *arg != ',')
            arg++;
        wb_a(&x, "<");
        wb_n(&x, *arg ? arg + 1 : arg, wstr_len(*arg ? arg + 1 : arg));
        wb_a(&x, "/>");
        no = no < 0 ? 0 : no >= b->nlines ? b->nlines : no + 1;
        line_insert(b, no, x.p);
        b->curLine = no;
        b->modified = 1;
    } else if (wstarts(action, "DeleteCycle ")) {
        if ((ok = no >= 0 && no < b->nlines)) {
            free(b->lines[no]);
            memmove(b->lines + no, b->lines + no + 1, (size_t)(b->nlines - no - 1) * sizeof *b->lines);
            b->nlines--;
            if (b->curLine >= b->nlines && b->curLine > 0)
                b->curLine--;
            b->modified = 1;
        }
    } else
        return -1;
    return ok;
}

/* With extended inputs on, the accepted value of component attr goes into the current line's cycle
 * in the store (its data there, or the line's XML if the store has none) as the attribute attr. */
static void cycle_edit(browser_t *b, const uint16_t *attr, const uint16_t *val)
{
    nv_t *ext = prop_at(b, (const uint16_t *)u"CE_ExtendInputs");
    uint16_t *name, *xml, *n, *v;
    const uint16_t *a, *p;
    wbuf_t x = { 0 };
    xtok_t t;
    int found = 0;
    if (!ext || wstr_cmp(ext->val, (const uint16_t *)u"1") != 0 || b->curLine >= b->nlines
        || !browser_cycle_get)
        return;
    p = b->lines[b->curLine];
    if (!root_tag(&p, p + wstr_len(p), &t))
        return;
    name = wstr_ndup(t.name, t.nameLen);
    if (!(xml = browser_cycle_get(name)))
        xml = wstr_dup(b->lines[b->curLine]);
    p = xml;
    if (root_tag(&p, xml + wstr_len(xml), &t)) {
        wb_n(&x, xml, (size_t)(t.name - xml));
        wb_n(&x, t.name, t.nameLen);
        for (a = t.attrs; xml_attr(&a, t.attrsEnd, &n, &v); free(n), free(v)) {
            found |= wstr_cmp(n, attr) == 0;
            wb_attr(&x, n, wstr_cmp(n, attr) == 0 ? val : v);
        }
        if (!found)
            wb_attr(&x, attr, val);
        wb_a(&x, t.kind == XT_EMPTY ? "/>" : ">");
        wb_n(&x, t.end, wstr_len(t.end));
        browser_cycle_put(x.p);
    }
    free(x.p);
    free(xml);
    free(name);
}

/* CE_ properties the cycle file answers; NULL for another name. */
static uint16_t *cycle_prop(browser_t *b, const uint16_t *name)
{
    char num[24], *rest;
    int v = -1, no;
    if (wstarts(name, "CE_LineXml")) {
        rest = wutf8(name + 10);
        no = *rest ? atoi(rest) : -1;
        free(rest);
        return wstr_dup(no >= 0 && no < b->nlines ? b->lines[no] : NULL);
    }
    if (wstr_cmp(name, (const uint16_t *)u"CE_Length") == 0)
        v = b->nlines;
    else if (wstr_cmp(name, (const uint16_t *)u"CE_LineNo") == 0)
        v = b->curLine;
    else if (wstr_cmp(name, (const uint16_t *)u"CE_TopLine") == 0)
        v = b->topLine;
    else if (wstr_cmp(name, (const uint16_t *)u"CE_Modify") == 0)
        v = b->modified;
    else if (wstr_cmp(name, (const uint16_t *)u"CE_PageLineCount") == 0)
        v = PAGE_LINES;
    else
        return NULL;
    snprintf(num, sizeof num, "%d", v);
    return wa(num);
}

static int cycle_put(browser_t *b, const uint16_t *name, const uint16_t *val)
{
    char *s = wutf8(name + (wstarts(name, "CE_LineXml") ? 10 : 0)), *v = wutf8(val);
    int no = atoi(s), x = atoi(v), r = -1;
    if (wstarts(name, "CE_LineXml")) {
        if ((r = *s && no >= 0 && no < b->nlines)) {
            free(b->lines[no]);
            b->lines[no] = wstr_dup(val);
            b->modified = 1;
        }
    } else if (wstr_cmp(name, (const uint16_t *)u"CE_LineNo") == 0) {
        if ((r = x >= 0 && x < b->nlines))
            b->curLine = x;
    } else if (wstr_cmp(name, (const uint16_t *)u"CE_TopLine") == 0) {
        if ((r = x >= 0))
            b->topLine = x;
    }
    free(s);
    free(v);
    return r;
}

/* ---- messages ---- */

static intptr_t browser_message(widget_t *w, int msg, intptr_t wp, intptr_t lp)
{
    browser_t *b = state(w);
    const uint16_t *s = (const uint16_t *)lp;
    static const char *const hints[] = { "HintTextBlock", "HintPicture", "HintLine" };
    const uint16_t *r = NULL;
    uint16_t *x;
    wbuf_t sel = { 0 };
    int i;
    switch (msg) {
    case OCBRM_LOADPAGE:
        return page_load(w, b, s, NULL, NULL);
    case OCBRM_LOADXML:
        return page_load(w, b, NULL, s ? s : (const uint16_t *)u"", NULL);
    case OCBRM_LOADXMLPAGE:
        return page_load(w, b, NULL, s ? s : (const uint16_t *)u"", (const uint16_t *)wp);
    case OCBRM_GETHINTTEXTBLOCK:
    case OCBRM_GETHINTPICTURE:
    case OCBRM_GETHINTLINE:
        r = b->focus >= 0 ? comp_prop(b, b->focus, hints[msg - OCBRM_GETHINTTEXTBLOCK]) : NULL;
        break;
    case OCBRM_GETPAGEURL:
        r = b->url;
        break;
    case OCBRM_GETPAGENAME:
        r = prop_at(b, (const uint16_t *)u"Name") ? prop_at(b, (const uint16_t *)u"Name")->val : NULL;
        break;
    case OCBRM_GETFOCUSNAME:
        r = b->focus >= 0 ? b->comps[b->focus].name : NULL;
        break;
    case OCBRM_SETFOCUSTO:
        if ((i = comp_index(b, s, wstr_len(s))) < 0)
            return 0;
        set_focus(w, b, i);
        return 1;
    case OCBRM_SETFOCUSTOFIRST:
    case OCBRM_SETFOCUSTOLAST:
        if (b->ncomps)
            set_focus(w, b, msg == OCBRM_SETFOCUSTOFIRST ? 0 : b->ncomps - 1);
        return b->ncomps > 0;
    case OCBRM_FORWARDFOCUS:
        return move_focus(w, b, 1);
    case OCBRM_CLEARLOCAL:
        for (i = 0; i < b->nseen; i++)
            if (wstr_cmp(b->seen[i], s) == 0) {
                free(b->seen[i]);
                b->seen[i--] = b->seen[--b->nseen];
            }
        return 1;
    case OCBRM_GETSELXML:
        for (i = 0; i < b->ncomps; i++)
            if (b->comps[i].sel)
                comp_xml(b, &sel, i);
        i = lp && wp > 0 ? (int)wstr_copy((uint16_t *)lp, sel.p, WCHARS(wp)) : 0;
        free(sel.p);
        return i;
    case OCBRM_PUTSELXML:
        comps_parse(b, s, s + wstr_len(s), 1);
        return 1;
    case OCBRM_DELETESELECTION:
        for (i = b->ncomps - 1; i >= 0; i--)
            if (b->comps[i].sel)
                comp_remove(b, i);
        return 1;
    case OCBRM_SAVEPAGE:
        x = page_xml(b);
        i = write_file(s, x);
        free(x);
        return i;
    case OCBRM_EXECUTEACTION:
        if ((i = cycle_command(b, s ? s : (const uint16_t *)u"")) >= 0)
            return i;
        if ((i = comp_index(b, s, wstr_len(s))) >= 0)
            return press(w, b, i);
        widget_notify_str(w, OCBRNM_EXTERNACTION, s);
        return 1;
    default:
        return widget_table(w, g_browserMsgs, msg, wp, lp);
    }
    return lp && wp > 0 ? (intptr_t)wstr_copy((uint16_t *)lp, r, WCHARS(wp)) : 0;
}

/* The edit request block: the name's and type's pointers and the handled flag, 32 bits each. */
static int request_edit(widget_t *w, browser_t *b, int c)
{
    const uint16_t *type = comp_prop(b, c, "Type");
    uint16_t *name = low_alloc((wstr_len(b->comps[c].name) + 1) * 2), *t = low_alloc((wstr_len(type) + 1) * 2);
    uint32_t *blk = low_alloc(12);
    int handled;
    wstr_copy(name, b->comps[c].name, wstr_len(b->comps[c].name) + 1);
    wstr_copy(t, type, wstr_len(type) + 1);
    blk[0] = (uint32_t)(uintptr_t)name;
    blk[1] = (uint32_t)(uintptr_t)t;
    widget_notify(w, OCBRNM_REQUESTEDIT, (intptr_t)blk);
    handled = blk[2] != 0;
    low_free(blk);
    low_free(t);
    low_free(name);
    b->editing = handled ? -1 : c;
    return 1;
}

/* "click" at a, b (on the component named text, if any); "key" a (Tab or Down: focus on, Up: back,
 * Page Down/Up: the cycle lines a page on/back); "scroll" the cycle lines a lines on (back if negative);
 * "edit" the component named text (its edit request, then the widget's own editor unless handled);
 * "close" the editor, accepting (a nonzero) text as the component's new value. */
static int browser_person(widget_t *w, const char *action, int a, int bb, const uint16_t *text)
{
    browser_t *b = state(w);
    int c = comp_index(b, text, wstr_len(text)), accept;
    if (strcmp(action, "click") == 0) {
        widget_notify(w, OCBRNM_BUTTONDOWN, (intptr_t)a * 10000 + (intptr_t)bb * 10 + 1);
        widget_notify(w, OCBRNM_BUTTONUP, (intptr_t)a * 10000 + (intptr_t)bb * 10 + 1);
        return c >= 0 ? press(w, b, c) : 1;
    }
    if (strcmp(action, "key") == 0 && (a == VK_NEXT || a == VK_PRIOR))
        return cycle_page(w, b, a == VK_NEXT ? 1 : -1);
    if (strcmp(action, "scroll") == 0)
        return cycle_scroll(w, b, b->topLine + a);
    if (strcmp(action, "key") == 0)
        return a == VK_TAB || a == VK_DOWN ? move_focus(w, b, 1) : a == VK_UP ? move_focus(w, b, -1) : 0;
    if (strcmp(action, "edit") == 0)
        return c >= 0 ? request_edit(w, b, c) : 0;
    if (strcmp(action, "close") == 0 && (c = b->editing) >= 0) {
        comp_t *m = b->comps + c;
        uint16_t *name = wstr_dup(m->name);
        accept = a != 0;
        b->editing = -1;
        if (accept) {
            char *v = wutf8(text);
            if (m->vt != VT_I4 && m->vt != VT_R8) {
                free(m->s);
                m->s = wstr_dup(text);
                m->vt = VT_BSTR;
            }
            m->i = (int32_t)strtol(v, NULL, 10);
            m->d = strtod(v, NULL);
            free(v);
            cycle_edit(b, name, text);
            widget_notify_str(w, OCBRNM_VALUECHANGED, name);
        }
        widget_notify(w, OCBRNM_EDITORCLOSE, accept);
        free(name);
        return 1;
    }
    return 0;
}

const widget_kind_t browser_kind = { 1324, 1423, OCBRNM_MOUSEMOVE, sizeof(browser_t), browser_message, browser_person };

/* ---- OCUser.dll's OCBrowser_* (stubs/ocapi) ---- */

static browser_t *browser_of(void *hwnd)
{
    widget_t *w = widget_of(hwnd, &browser_kind);
    return w->kind == &browser_kind ? state(w) : NULL;
}

int browser_put_property(void *hwnd, const uint16_t *name, const uint16_t *value)
{
    browser_t *b = browser_of(hwnd);
    const uint16_t *d;
    int r;
    if (!b || !name || !*name)
        return 0;
    if ((r = cycle_put(b, name, value)) >= 0)
        return r;
    for (d = name; *d && *d != '.'; d++)
        ;
    if (*d && prop_comp(b, name) < 0)
        return 0; /* no such component */
    prop_put(b, name, value);
    return 1;
}

int browser_get_property(void *hwnd, const uint16_t *name, uint16_t *buf, int len)
{
    browser_t *b = browser_of(hwnd);
    uint16_t *ce = b && name ? cycle_prop(b, name) : NULL;
    nv_t *v = b && name && !ce ? prop_at(b, name) : NULL;
    int ok = ce || v;
    if (buf && len > 0)
        wstr_copy(buf, ce ? ce : v ? v->val : NULL, (size_t)len);
    free(ce);
    return ok;
}

/* The value as the 16-byte variant: the type at +0, the value at +8 (a BSTR as a 32-bit pointer). */
int browser_put_value(void *hwnd, const uint16_t *name, const void *var)
{
    browser_t *b = browser_of(hwnd);
    int c = b ? comp_index(b, name, wstr_len(name)) : -1;
    const char *v = var;
    comp_t *m;
    if (c < 0 || !v)
        return 0;
    m = b->comps + c;
    free(m->s);
    m->s = NULL;
    m->vt = *(const uint16_t *)v;
    if (m->vt == VT_I4)
        memcpy(&m->i, v + 8, 4);
    else if (m->vt == VT_R8)
        memcpy(&m->d, v + 8, 8);
    else if (m->vt == VT_BSTR)
        m->s = wstr_dup((const uint16_t *)(uintptr_t)*(const uint32_t *)(v + 8));
    else
        m->vt = VT_EMPTY;
    return 1;
}

int browser_get_value(void *hwnd, const uint16_t *name, void *var)
{
    browser_t *b = browser_of(hwnd);
    int c = b ? comp_index(b, name, wstr_len(name)) : -1;
    char *v = var;
    uint32_t bstr;
    if (!v)
        return 0;
    memset(v, 0, 16);
    if (c < 0)
        return 0;
    *(uint16_t *)v = (uint16_t)b->comps[c].vt;
    if (b->comps[c].vt == VT_I4)
        memcpy(v + 8, &b->comps[c].i, 4);
    else if (b->comps[c].vt == VT_R8)
        memcpy(v + 8, &b->comps[c].d, 8);
    else if (b->comps[c].vt == VT_BSTR) {
        bstr = (uint32_t)(uintptr_t)SysAllocString(b->comps[c].s ? b->comps[c].s : (const uint16_t *)u"");
        memcpy(v + 8, &bstr, 4);
    }
    return 1;
}

int browser_new_page(void *hwnd, const uint16_t *pageName, const uint16_t *pageType)
{
    browser_t *b = browser_of(hwnd);
    if (!b)
        return 0;
    page_clear(b);
    prop_put(b, (const uint16_t *)u"Name", pageName);
    prop_put(b, (const uint16_t *)u"Type", pageType);
    return 1;
}

int browser_new_component(void *hwnd, const uint16_t *name, const uint16_t *type)
{
    browser_t *b = browser_of(hwnd);
    uint16_t *key;
    int c;
    if (!b || !name || !*name || comp_index(b, name, wstr_len(name)) >= 0)
        return 0;
    c = comp_add(b, name);
    key = wdot(b->comps[c].name, (const uint16_t *)u"Type");
    prop_put(b, key, type);
    free(key);
    return 1;
}
