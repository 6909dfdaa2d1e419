/*
 * Stand-in for the vendor's function-key button bar, window class WC_OCFENU (OCFenuBar in
 * Forms/JaltaTix.Forms.cs), part of the widget stand-in (widgets.c). The bar's XML file is read in
 * its plainest form:
 *   <FenuBar><Fenu Name="Main" Title="Main menu">
 *     <Button Name="Edit" Caption="Edit" Action="OpenEditor" Link="EditMenu" UserLevel="1"/>
 *   </Fenu></FenuBar>
 * Button properties are kept by button name (a Button attribute is a put); a button is enabled and
 * visible at first. A button pressed (StubWidget "click", or its function key F1.. sent to the
 * bar) that is enabled, visible and within the bar's user level asks for the focus, raises
 * DoAction with its action and links to its menu.
 */
#include "widgets.h"
#include <stdlib.h>
#include <string.h>

#define OCFBM_PUTNUMOFBUTTON 1424
#define OCFBM_PUTFENUXML 1426
#define OCFBM_PUTGROUPNAME 1428
#define OCFBM_PUTROOTFENU 1430
#define OCFBM_PUTKEYPREVIEW 1432
#define OCFBM_LINKTO 1434
#define OCFBM_GETBUTTONSTATE 1436
#define OCFBM_PUTBUTTONSTATE 1437
#define OCFBM_GETBUTTONVISIBLE 1438
#define OCFBM_PUTBUTTONVISIBLE 1439
#define OCFBM_GETBUTTONTEXTOVERPIC 1440
#define OCFBM_PUTBUTTONTEXTOVERPIC 1441
#define OCFBM_GETBUTTONBACKCOLOR 1442
#define OCFBM_PUTBUTTONBACKCOLOR 1443
#define OCFBM_GETBUTTONHOLDDOWN 1444
#define OCFBM_PUTBUTTONHOLDDOWN 1445
#define OCFBM_GETBUTTONPICTURE 1446
#define OCFBM_PUTBUTTONPICTURE 1447
#define OCFBM_GETBUTTONLIGHTON 1448
#define OCFBM_PUTBUTTONLIGHTON 1449
#define OCFBM_GETACTIVEFENU 1450
#define OCFBM_GETBUTTONCAPTION 1451
#define OCFBM_PUTBUTTONCAPTION 1452
#define OCFBM_GETBUTTONFORECOLOR 1453
#define OCFBM_PUTBUTTONFORECOLOR 1454
#define OCFBM_PUTUSERLEVEL 1455
#define OCFBM_PUTBUTTONUSERLEVEL 1457
#define OCFBM_GETBUTTONUSERLEVEL 1458
#define OCFBM_GETTITLE 1461
#define OCFBM_ADDEXTENDXML 1462
#define OCFBM_PUTBUTTONACTIONS 1463
#define OCFBM_GETBUTTONACTIONS 1464
#define OCFBM_PUTBUTTONLINK 1465
#define OCFBM_GETBUTTONLINK 1466
#define OCFBM_PUTBUTTONACTION 1467
#define OCFBM_GETBUTTONACTION 1468
#define OCFBM_PUTALIGNMENT 1469
#define OCFBM_PUTBUTTON3D 1470
#define OCFBM_PUTLEVEL3D 1471
#define OCFBM_PUTNOFUNC 1472
#define OCFBM_PUTNOLR 1473
#define OCFBM_PUTBIGLR 1474
#define OCFBM_PUTTEXTOVERPIC 1475
#define OCFBNM_DOACTION 1
#define OCFBNM_KEYDOWN 2
#define OCFBNM_KEYUP 3
#define OCFBNM_SETFOCUS 5
#define FORMCLUBMSG_LOWKEYUP 3022
#define FORMCLUBMSG_LOWKEYDOWN 3023
#define KEY_F1 0x70

typedef struct {
    uint16_t *name, *title;
    uint16_t **btns;
    int nbtns;
} fenu_t;

typedef struct {
    fenu_t *fenus;
    int nfenus;
    int active; /* -1: none */
} fenubar_t;

static const widget_msg_t g_fenuMsgs[] = {
    { OCFBM_PUTNUMOFBUTTON, W_PUT_INT, OCFBM_PUTNUMOFBUTTON },
    { OCFBM_PUTGROUPNAME, W_PUT_STR, OCFBM_PUTGROUPNAME },
    { OCFBM_PUTKEYPREVIEW, W_PUT_INT, OCFBM_PUTKEYPREVIEW },
    { OCFBM_PUTUSERLEVEL, W_PUT_INT, OCFBM_PUTUSERLEVEL },
    { OCFBM_PUTALIGNMENT, W_PUT_INT, OCFBM_PUTALIGNMENT },
    { OCFBM_PUTBUTTON3D, W_PUT_INT, OCFBM_PUTBUTTON3D },
    { OCFBM_PUTLEVEL3D, W_PUT_INT, OCFBM_PUTLEVEL3D },
    { OCFBM_PUTNOFUNC, W_PUT_INT, OCFBM_PUTNOFUNC },
    { OCFBM_PUTNOLR, W_PUT_INT, OCFBM_PUTNOLR },
    { OCFBM_PUTBIGLR, W_PUT_INT, OCFBM_PUTBIGLR },
    { OCFBM_PUTTEXTOVERPIC, W_PUT_INT, OCFBM_PUTTEXTOVERPIC },
    { OCFBM_PUTBUTTONSTATE, W_PUT_NINT, OCFBM_PUTBUTTONSTATE },
    { OCFBM_GETBUTTONSTATE, W_GET_NINT, OCFBM_PUTBUTTONSTATE },
    { OCFBM_PUTBUTTONVISIBLE, W_PUT_NINT, OCFBM_PUTBUTTONVISIBLE },
    { OCFBM_GETBUTTONVISIBLE, W_GET_NINT, OCFBM_PUTBUTTONVISIBLE },
    { OCFBM_PUTBUTTONTEXTOVERPIC, W_PUT_NINT, OCFBM_PUTBUTTONTEXTOVERPIC },
    { OCFBM_GETBUTTONTEXTOVERPIC, W_GET_NINT, OCFBM_PUTBUTTONTEXTOVERPIC },
    { OCFBM_PUTBUTTONBACKCOLOR, W_PUT_NINT, OCFBM_PUTBUTTONBACKCOLOR },
    { OCFBM_GETBUTTONBACKCOLOR, W_GET_NINT, OCFBM_PUTBUTTONBACKCOLOR },
    { OCFBM_PUTBUTTONFORECOLOR, W_PUT_NINT, OCFBM_PUTBUTTONFORECOLOR },
    { OCFBM_GETBUTTONFORECOLOR, W_GET_NINT, OCFBM_PUTBUTTONFORECOLOR },
    { OCFBM_PUTBUTTONHOLDDOWN, W_PUT_NINT, OCFBM_PUTBUTTONHOLDDOWN },
    { OCFBM_GETBUTTONHOLDDOWN, W_GET_NINT, OCFBM_PUTBUTTONHOLDDOWN },
    { OCFBM_PUTBUTTONLIGHTON, W_PUT_NINT, OCFBM_PUTBUTTONLIGHTON },
    { OCFBM_GETBUTTONLIGHTON, W_GET_NINT, OCFBM_PUTBUTTONLIGHTON },
    { OCFBM_PUTBUTTONUSERLEVEL, W_PUT_NINT, OCFBM_PUTBUTTONUSERLEVEL },
    { OCFBM_GETBUTTONUSERLEVEL, W_GET_NINT, OCFBM_PUTBUTTONUSERLEVEL },
    { OCFBM_PUTBUTTONPICTURE, W_PUT_NSTR, OCFBM_PUTBUTTONPICTURE },
    { OCFBM_GETBUTTONPICTURE, W_GET_NSTR, OCFBM_PUTBUTTONPICTURE },
    { OCFBM_PUTBUTTONCAPTION, W_PUT_NSTR, OCFBM_PUTBUTTONCAPTION },
    { OCFBM_GETBUTTONCAPTION, W_GET_NSTR, OCFBM_PUTBUTTONCAPTION },
    { OCFBM_PUTBUTTONACTIONS, W_PUT_NSTR, OCFBM_PUTBUTTONACTIONS },
    { OCFBM_GETBUTTONACTIONS, W_GET_NSTR, OCFBM_PUTBUTTONACTIONS },
    { OCFBM_PUTBUTTONACTION, W_PUT_NSTR, OCFBM_PUTBUTTONACTION },
    { OCFBM_GETBUTTONACTION, W_GET_NSTR, OCFBM_PUTBUTTONACTION },
    { OCFBM_PUTBUTTONLINK, W_PUT_NSTR, OCFBM_PUTBUTTONLINK },
    { OCFBM_GETBUTTONLINK, W_GET_NSTR, OCFBM_PUTBUTTONLINK },
    { 0 }
};

/* The Button attributes the XML may give, as the puts they stand for. */
static const struct { const char *attr; int key, isInt; } g_btnAttrs[] = {
    { "Caption", OCFBM_PUTBUTTONCAPTION, 0 }, { "Action", OCFBM_PUTBUTTONACTION, 0 },
    { "Actions", OCFBM_PUTBUTTONACTIONS, 0 }, { "Link", OCFBM_PUTBUTTONLINK, 0 },
    { "Picture", OCFBM_PUTBUTTONPICTURE, 0 }, { "UserLevel", OCFBM_PUTBUTTONUSERLEVEL, 1 },
};

static int fenu_index(fenubar_t *f, const uint16_t *name)
{
    int i;
    for (i = 0; name && i < f->nfenus; i++)
        if (wstr_cmp(f->fenus[i].name, name) == 0)
            return i;
    return -1;
}

static void fenu_clear(fenubar_t *f)
{
    int i, j;
    for (i = 0; i < f->nfenus; i++) {
        for (j = 0; j < f->fenus[i].nbtns; j++)
            free(f->fenus[i].btns[j]);
        free(f->fenus[i].btns);
        free(f->fenus[i].name);
        free(f->fenus[i].title);
    }
    free(f->fenus);
    f->fenus = NULL;
    f->nfenus = 0;
    f->active = -1;
}

/* Puts the button name into the fenu at pos (past the end: appended). */
static void fenu_insert(fenu_t *m, int pos, const uint16_t *btn)
{
    if (pos < 0 || pos > m->nbtns)
        pos = m->nbtns;
    m->btns = realloc(m->btns, (size_t)(m->nbtns + 1) * sizeof *m->btns);
    memmove(m->btns + pos + 1, m->btns + pos, (size_t)(m->nbtns - pos) * sizeof *m->btns);
    m->btns[pos] = wstr_dup(btn);
    m->nbtns++;
}

/* ---- the XML: tags and their attributes, entities decoded ---- */

#define MAX_ATTRS 16

typedef struct {
    const uint16_t *tag;
    size_t tagLen;
    int n;
    const uint16_t *name[MAX_ATTRS], *val[MAX_ATTRS];
    size_t nameLen[MAX_ATTRS], valLen[MAX_ATTRS];
} xtag_t;

static int is_space(uint16_t c)
{
    return c == ' ' || c == '\t' || c == '\r' || c == '\n';
}

static int eq_ascii(const uint16_t *s, size_t n, const char *a)
{
    size_t i;
    for (i = 0; i < n; i++)
        if (s[i] != (unsigned char)a[i])
            return 0;
    return a[n] == 0;
}

/* The next element tag from *p (skipping end tags, declarations and comments); 0 at the end. */
static int xml_next(const uint16_t **p, const uint16_t *e, xtag_t *t)
{
    const uint16_t *s = *p;
    for (;;) {
        while (s < e && *s != '<')
            s++;
        if (s + 1 >= e)
            return 0;
        s++;
        if (*s != '/' && *s != '?' && *s != '!')
            break;
        while (s < e && *s != '>')
            s++;
    }
    t->tag = s;
    while (s < e && !is_space(*s) && *s != '>' && *s != '/')
        s++;
    t->tagLen = (size_t)(s - t->tag);
    for (t->n = 0; s < e && *s != '>';) {
        const uint16_t *nm;
        uint16_t q;
        while (s < e && is_space(*s))
            s++;
        if (s >= e || *s == '>' || *s == '/') {
            s += s < e && *s == '/';
            continue;
        }
        for (nm = s; s < e && *s != '=' && !is_space(*s) && *s != '>'; s++)
            ;
        while (s < e && (is_space(*s) || *s == '='))
            s++;
        if (s >= e || (*s != '"' && *s != '\''))
            continue;
        q = *s++;
        if (t->n < MAX_ATTRS) {
            t->name[t->n] = nm;
            t->nameLen[t->n] = 0;
            while (!is_space(nm[t->nameLen[t->n]]) && nm[t->nameLen[t->n]] != '=')
                t->nameLen[t->n]++;
            t->val[t->n] = s;
        }
        while (s < e && *s != q)
            s++;
        if (t->n < MAX_ATTRS) {
            t->valLen[t->n] = (size_t)(s - t->val[t->n]);
            t->n++;
        }
        s++;
    }
    *p = s;
    return 1;
}

/* The length of e if s (n characters) starts with it, else 0. */
static size_t starts_with(const uint16_t *s, size_t n, const char *e)
{
    size_t m;
    for (m = 0; e[m] && m < n && s[m] == (unsigned char)e[m]; m++)
        ;
    return e[m] ? 0 : m;
}

/* The attribute's value, entities decoded, malloc'ed; NULL if the tag has none. */
static uint16_t *xml_attr(const xtag_t *t, const char *name)
{
    static const char *const ents[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
    static const char chars[] = "&<>\"'";
    int i;
    for (i = 0; i < t->n; i++)
        if (eq_ascii(t->name[i], t->nameLen[i], name)) {
            const uint16_t *v = t->val[i];
            size_t n = t->valLen[i], k, o = 0, j, m;
            uint16_t *d = malloc((n + 1) * 2);
            for (k = 0; k < n; k++) {
                d[o] = v[k];
                for (j = 0; d[o] == '&' && j < 5; j++)
                    if ((m = starts_with(v + k, n - k, ents[j]))) {
                        d[o] = (uint16_t)chars[j];
                        k += m - 1;
                        break;
                    }
                o++;
            }
            d[o] = 0;
            return d;
        }
    return NULL;
}

/* Reads the bar's XML into f; a fenu already there gets the file's buttons first (first) or last. */
static int fenu_load(widget_t *w, fenubar_t *f, const uint16_t *path, int first)
{
    size_t n, a;
    uint16_t *s = wstr_load(path, &n), *v;
    const uint16_t *p = s;
    xtag_t t;
    fenu_t *m = NULL;
    int ins = 0;
    if (!s)
        return 0;
    while (xml_next(&p, s + n, &t)) {
        if (eq_ascii(t.tag, t.tagLen, "Fenu") && (v = xml_attr(&t, "Name"))) {
            int i = fenu_index(f, v);
            if (i < 0) {
                f->fenus = realloc(f->fenus, (size_t)(f->nfenus + 1) * sizeof *f->fenus);
                memset(f->fenus + f->nfenus, 0, sizeof *f->fenus);
                f->fenus[i = f->nfenus++].name = v;
            } else
                free(v);
            m = f->fenus + i;
            if ((v = xml_attr(&t, "Title"))) {
                free(m->title);
                m->title = v;
            }
            ins = first ? 0 : m->nbtns;
        } else if (eq_ascii(t.tag, t.tagLen, "Button") && m && (v = xml_attr(&t, "Name"))) {
            fenu_insert(m, ins++, v);
            widget_put_int(w, OCFBM_PUTBUTTONSTATE, v, 1);
            widget_put_int(w, OCFBM_PUTBUTTONVISIBLE, v, 1);
            for (a = 0; a < sizeof g_btnAttrs / sizeof g_btnAttrs[0]; a++) {
                uint16_t *x = xml_attr(&t, g_btnAttrs[a].attr);
                if (x && g_btnAttrs[a].isInt) {
                    char *c = wstr_to_utf8(x, wstr_len(x));
                    widget_put_int(w, g_btnAttrs[a].key, v, atoi(c));
                    free(c);
                } else if (x)
                    widget_put_str(w, g_btnAttrs[a].key, v, x);
                free(x);
            }
            free(v);
        }
    }
    free(s);
    return 1;
}

static fenu_t *fenu_active(fenubar_t *f)
{
    return f->active >= 0 && f->active < f->nfenus ? f->fenus + f->active : NULL;
}

static int fenu_link(fenubar_t *f, const uint16_t *name)
{
    int i = fenu_index(f, name);
    if (i >= 0)
        f->active = i;
    return i >= 0;
}

static int fenu_press(widget_t *w, fenubar_t *f, const uint16_t *btn)
{
    fenu_t *m = fenu_active(f);
    uint16_t *action, *link;
    int i;
    if (!m)
        return 0;
    for (i = 0; i < m->nbtns && wstr_cmp(m->btns[i], btn) != 0; i++)
        ;
    if (i == m->nbtns || !widget_get_int(w, OCFBM_PUTBUTTONSTATE, btn, 0)
        || !widget_get_int(w, OCFBM_PUTBUTTONVISIBLE, btn, 0)
        || widget_get_int(w, OCFBM_PUTBUTTONUSERLEVEL, btn, 0)
               > widget_get_int(w, OCFBM_PUTUSERLEVEL, NULL, 0))
        return 0;
    action = wstr_dup(widget_get_str(w, OCFBM_PUTBUTTONACTION, btn));
    link = wstr_dup(widget_get_str(w, OCFBM_PUTBUTTONLINK, btn));
    widget_notify(w, OCFBNM_SETFOCUS, 0);
    if (*action)
        widget_notify_str(w, OCFBNM_DOACTION, action);
    if (*link)
        fenu_link(f, link);
    free(action);
    free(link);
    return 1;
}

static intptr_t fenu_message(widget_t *w, int msg, intptr_t wp, intptr_t lp)
{
    fenubar_t *f = w->state;
    fenu_t *m = fenu_active(f);
    const uint16_t *name = (const uint16_t *)lp;
    int ok, i;
    switch (msg) {
    case OCFBM_PUTFENUXML:
        fenu_clear(f);
        ok = fenu_load(w, f, name, 0);
        if (!fenu_link(f, widget_get_str(w, OCFBM_PUTROOTFENU, NULL)) && f->nfenus)
            f->active = 0;
        return ok;
    case OCFBM_ADDEXTENDXML:
        return fenu_load(w, f, name, wp != 0);
    case OCFBM_PUTROOTFENU:
        widget_put_str(w, OCFBM_PUTROOTFENU, NULL, name);
        fenu_link(f, name);
        return 1;
    case OCFBM_LINKTO:
        return fenu_link(f, name);
    case OCFBM_GETACTIVEFENU:
        return lp && wp > 0 ? (intptr_t)wstr_copy((uint16_t *)lp, m ? m->name : NULL, WCHARS(wp)) : 0;
    case OCFBM_GETTITLE:
        i = fenu_index(f, name);
        return (intptr_t)widget_ret_str(w, i < 0 ? NULL : f->fenus[i].title, (size_t)wp);
    case FORMCLUBMSG_LOWKEYDOWN:
        widget_notify(w, OCFBNM_KEYDOWN, wp);
        m = fenu_active(f);
        i = (int)wp - KEY_F1;
        if (m && i >= 0 && i < m->nbtns && i < widget_get_int(w, OCFBM_PUTNUMOFBUTTON, NULL, 0))
            fenu_press(w, f, m->btns[i]);
        return 0;
    case FORMCLUBMSG_LOWKEYUP:
        widget_notify(w, OCFBNM_KEYUP, wp);
        return 0;
    }
    return widget_table(w, g_fenuMsgs, msg, wp, lp);
}

/* "click" on the button named text. */
static int fenu_person(widget_t *w, const char *action, int a, int b, const uint16_t *text)
{
    (void)a; (void)b;
    return strcmp(action, "click") == 0 ? fenu_press(w, w->state, text) : 0;
}

int fenu_copy_btn(void *hwnd, const uint16_t *src, const uint16_t *fenu, int pos)
{
    widget_t *w = widget_of(hwnd, &fenu_kind);
    fenubar_t *f = w->state;
    int i = w->kind == &fenu_kind ? fenu_index(f, fenu) : -1;
    if (i < 0 || !src || !*src)
        return 0;
    fenu_insert(f->fenus + i, pos, src);
    return 1;
}

const widget_kind_t fenu_kind = { 1424, 1523, 0, sizeof(fenubar_t), fenu_message, fenu_person };
