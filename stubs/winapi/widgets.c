/*
 * Stand-in for the vendor's native widgets (the window classes the controls in src/Forms name)
 * and for the user32 window calls they make: SendMessage, GetWindowLong, SetWindowLong and
 * SetWindowPos. Not the vendor's widgets: Mono creates an ordinary window for each control, and
 * SendMessage hands each message to a plain stand-in widget kept per window handle. Its kind is
 * told by the first message in a kind's range (g_kinds); a put stores, a get returns what was
 * stored, and notifications go back as OCM_RAISEEVENT to the control's own WndProc through Mono
 * (System.Windows.Forms.XplatUI.SendMessage). StubWidget is the one extra call, for tests only:
 * it acts as the person at the widget (a click, a mouse move).
 */
#define _GNU_SOURCE
#include "widgets.h"
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define GWL_STYLE (-16)
#define GWL_EXSTYLE (-20)
#define OCM_PUTBACKCOLOR (WM_USER + 2)
#define OCM_PUTFORECOLOR (WM_USER + 3)
#define OCM_PUTFONT (WM_USER + 4)

struct wval {
    wval_t *next;
    int key;
    uint16_t *name;
    intptr_t i;
    double d;
    uint16_t *s;
};

/* The widget kinds (widgets.h), told apart by their message ranges; a new kind is listed here. */
static const widget_kind_t *const g_kinds[] = { &text_kind, &fenu_kind, &ladder_kind, &browser_kind, &simu_kind, &canvas_kind };

static pthread_mutex_t g_widgetLock = PTHREAD_MUTEX_INITIALIZER;
static widget_t *g_widgets;

widget_t *widget_of(void *hwnd, const widget_kind_t *kind)
{
    widget_t *w;
    pthread_mutex_lock(&g_widgetLock);
    for (w = g_widgets; w && w->hwnd != hwnd; w = w->next)
        ;
    if (!w) {
        w = calloc(1, sizeof *w);
        w->hwnd = hwnd;
        w->next = g_widgets;
        g_widgets = w;
    }
    pthread_mutex_unlock(&g_widgetLock);
    if (!w->kind && kind) {
        w->kind = kind;
        w->state = calloc(1, kind->size);
    }
    return w;
}

/* ---- notifications through Mono's message path ---- */

static struct {
    void *(*get_root_domain)(void);
    void *(*domain_get)(void);
    void *(*thread_attach)(void *domain);
    void *(*image_loaded)(const char *name);
    void *(*class_from_name)(void *image, const char *nameSpace, const char *name);
    void *(*class_get_method_from_name)(void *klass, const char *name, int paramCount);
    void *(*runtime_invoke)(void *method, void *obj, void **params, void **exc);
    void *(*object_unbox)(void *obj);
} g_mono;
static void *g_xplatSend;

#define MONO_FN(f) (*(void **)&g_mono.f = dlsym(RTLD_DEFAULT, "mono_" #f))

/* The calling thread stays in its own domain (tests may run in one of their own); a thread Mono
 * does not know yet is attached to the root domain. */
static void mono_attach(void)
{
    if (!g_mono.domain_get())
        g_mono.thread_attach(g_mono.get_root_domain());
}

/* System.Windows.Forms.XplatUI.SendMessage(IntPtr, Msg, IntPtr, IntPtr), looked up once. */
static void *xplat_send(void)
{
    void *image, *klass;
    if (g_xplatSend)
        return g_xplatSend;
    if (!(MONO_FN(get_root_domain) && MONO_FN(domain_get) && MONO_FN(thread_attach)
          && MONO_FN(image_loaded) && MONO_FN(class_from_name) && MONO_FN(class_get_method_from_name)
          && MONO_FN(runtime_invoke) && MONO_FN(object_unbox)))
        return NULL;
    mono_attach();
    image = g_mono.image_loaded("System.Windows.Forms");
    klass = image ? g_mono.class_from_name(image, "System.Windows.Forms", "XplatUI") : NULL;
    g_xplatSend = klass ? g_mono.class_get_method_from_name(klass, "SendMessage", 4) : NULL;
    return g_xplatSend;
}

intptr_t widget_notify(widget_t *w, uint32_t id, intptr_t param)
{
    void *send = xplat_send(), *exc = NULL, *ret;
    /* The id sign-extended, as WndProc reads WParam.ToInt32(); the enum Msg is an int. */
    intptr_t hwnd = (intptr_t)w->hwnd, wp = (int32_t)id;
    int32_t msg = OCM_RAISEEVENT;
    void *args[4] = { &hwnd, &msg, &wp, &param };
    if (!send)
        return 0;
    mono_attach();
    ret = g_mono.runtime_invoke(send, NULL, args, &exc);
    return ret && !exc ? *(intptr_t *)g_mono.object_unbox(ret) : 0;
}

intptr_t widget_notify_str(widget_t *w, uint32_t id, const uint16_t *s)
{
    size_t n = wstr_len(s);
    uint16_t *p = low_alloc((n + 1) * 2);
    intptr_t r;
    wstr_copy(p, s, n + 1);
    r = widget_notify(w, id, (intptr_t)p);
    low_free(p);
    return r;
}

/* ---- stored values ---- */

static wval_t *wval_at(widget_t *w, int key, const uint16_t *name, int create)
{
    wval_t *v;
    for (v = w->vals; v; v = v->next)
        if (v->key == key && (name ? v->name && wstr_cmp(v->name, name) == 0 : !v->name))
            return v;
    if (!create)
        return NULL;
    v = calloc(1, sizeof *v);
    v->key = key;
    v->name = name ? wstr_dup(name) : NULL;
    v->next = w->vals;
    w->vals = v;
    return v;
}

void widget_put_int(widget_t *w, int key, const uint16_t *name, intptr_t i)
{
    wval_at(w, key, name, 1)->i = i;
}

intptr_t widget_get_int(widget_t *w, int key, const uint16_t *name, intptr_t dflt)
{
    wval_t *v = wval_at(w, key, name, 0);
    return v ? v->i : dflt;
}

void widget_put_str(widget_t *w, int key, const uint16_t *name, const uint16_t *s)
{
    wval_t *v = wval_at(w, key, name, 1);
    free(v->s);
    v->s = wstr_dup(s);
}

const uint16_t *widget_get_str(widget_t *w, int key, const uint16_t *name)
{
    wval_t *v = wval_at(w, key, name, 0);
    return v ? v->s : NULL;
}

uint16_t *widget_ret_str(widget_t *w, const uint16_t *s, size_t max)
{
    size_t n = wstr_len(s);
    low_free(w->ret);
    w->ret = NULL;
    if (!s)
        return NULL;
    if (max && n > max)
        n = max;
    w->ret = low_alloc((n + 1) * 2);
    wstr_copy(w->ret, s, n + 1);
    return w->ret;
}

intptr_t widget_table(widget_t *w, const widget_msg_t *t, int msg, intptr_t wp, intptr_t lp)
{
    const uint16_t *name = (const uint16_t *)lp;
    while (t->msg && t->msg != msg)
        t++;
    switch (t->op) {
    case W_PUT_INT: widget_put_int(w, t->key, NULL, lp); return 1;
    case W_GET_INT: return widget_get_int(w, t->key, NULL, 0);
    case W_PUT_STR: widget_put_str(w, t->key, NULL, (const uint16_t *)lp); return 1;
    case W_GET_STR:
        if (!lp || wp <= 0)
            return 0;
        return (intptr_t)wstr_copy((uint16_t *)lp, widget_get_str(w, t->key, NULL), WCHARS(wp));
    case W_PUT_NINT: widget_put_int(w, t->key, name, wp); return 1;
    case W_GET_NINT: return widget_get_int(w, t->key, name, 0);
    case W_PUT_NSTR: widget_put_str(w, t->key, name, (const uint16_t *)wp); return 1;
    case W_GET_NSTR:
        return (intptr_t)widget_ret_str(w, widget_get_str(w, t->key, name), wp > 0 ? (size_t)wp : 0);
    case W_PUT_DBL: wval_at(w, t->key, NULL, 1)->d = *(const double *)lp; return 1;
    case W_GET_DBL: {
        wval_t *v = wval_at(w, t->key, NULL, 0);
        *(double *)lp = v ? v->d : 0;
        return 1;
    }
    }
    return 0;
}

/* ---- user32 ---- */

intptr_t SendMessage(void *hWnd, int msg, intptr_t wp, intptr_t lp)
{
    widget_t *w = widget_of(hWnd, NULL);
    size_t i;
    switch (msg) {
    case OCM_PUTBACKCOLOR:
    case OCM_PUTFORECOLOR:
        widget_put_int(w, msg, NULL, lp);
        return 1;
    case OCM_PUTFONT:
        memcpy(w->font, (const void *)lp, sizeof w->font);
        return 1;
    }
    for (i = 0; !w->kind && i < sizeof g_kinds / sizeof g_kinds[0]; i++)
        if (msg >= g_kinds[i]->first && msg <= g_kinds[i]->last)
            widget_of(hWnd, g_kinds[i]);
    return w->kind ? w->kind->message(w, msg, wp, lp) : 0;
}

int GetWindowLong(void *hWnd, int nIndex)
{
    widget_t *w = widget_of(hWnd, NULL);
    return nIndex == GWL_STYLE ? w->style : nIndex == GWL_EXSTYLE ? w->exStyle : 0;
}

int SetWindowLong(void *hWnd, int nIndex, int dwNewLong)
{
    widget_t *w = widget_of(hWnd, NULL);
    int32_t *p = nIndex == GWL_STYLE ? &w->style : nIndex == GWL_EXSTYLE ? &w->exStyle : NULL, old;
    if (!p)
        return 0;
    old = *p;
    *p = dwNewLong;
    return old;
}

int SetWindowPos(void *hWnd, void *hWndInsertAfter, int x, int y, int cx, int cy, unsigned int uFlags)
{
    (void)hWnd; (void)hWndInsertAfter; (void)x; (void)y; (void)cx; (void)cy; (void)uFlags;
    return 1;
}

/* ---- the test call: the person at the widget ---- */

int StubWidget(void *hwnd, const uint16_t *action, int a, int b, const uint16_t *text)
{
    widget_t *w = widget_of(hwnd, NULL);
    char *act = wstr_to_utf8(action, wstr_len(action));
    int r = 0;
    if (strcmp(act, "mousemove") == 0) {
        /* Controls unpack X = Param / 10000 and Y = (Param % 10000) / 10. */
        if (w->kind && w->kind->nmMouseMove) {
            widget_notify(w, w->kind->nmMouseMove, (intptr_t)a * 10000 + (intptr_t)b * 10);
            r = 1;
        }
    } else if (strcmp(act, "backcolor") == 0 || strcmp(act, "forecolor") == 0)
        r = (int)widget_get_int(w, act[0] == 'b' ? OCM_PUTBACKCOLOR : OCM_PUTFORECOLOR, NULL, -1);
    else if (w->kind && w->kind->person)
        r = w->kind->person(w, act, a, b, text);
    free(act);
    return r;
}

/* ---- UTF-16 strings ---- */

size_t wstr_len(const uint16_t *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    return n;
}

int wstr_cmp(const uint16_t *a, const uint16_t *b)
{
    static const uint16_t empty[1];
    a = a ? a : empty;
    b = b ? b : empty;
    while (*a && *a == *b)
        a++, b++;
    return (int)*a - (int)*b;
}

uint16_t *wstr_ndup(const uint16_t *s, size_t n)
{
    uint16_t *d = malloc((n + 1) * 2);
    if (n)
        memcpy(d, s, n * 2);
    d[n] = 0;
    return d;
}

uint16_t *wstr_dup(const uint16_t *s)
{
    return wstr_ndup(s, wstr_len(s));
}

size_t wstr_copy(uint16_t *dst, const uint16_t *s, size_t cap)
{
    size_t n = wstr_len(s);
    if (!cap)
        return 0;
    if (n > cap - 1)
        n = cap - 1;
    if (n)
        memcpy(dst, s, n * 2);
    dst[n] = 0;
    return n;
}

uint16_t *wstr_from_utf8(const char *s, size_t len, size_t *n)
{
    const unsigned char *p = (const unsigned char *)s, *e = p + len;
    uint16_t *d = malloc((len + 1) * 2);
    size_t o = 0;
    while (p < e) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- && p < e)
            c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            d[o++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            c = 0xDC00 + (c & 0x3FF);
        }
        d[o++] = (uint16_t)c;
    }
    d[o] = 0;
    if (n)
        *n = o;
    return d;
}

char *wstr_to_utf8(const uint16_t *s, size_t n)
{
    char *d = malloc(n * 3 + 1);
    size_t i, o = 0;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            d[o++] = (char)c;
        else if (c < 0x800) {
            d[o++] = (char)(0xC0 | c >> 6);
            d[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            d[o++] = (char)(0xE0 | c >> 12);
            d[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            d[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            d[o++] = (char)(0xF0 | c >> 18);
            d[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            d[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            d[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    d[o] = 0;
    return d;
}

uint16_t *wstr_load(const uint16_t *path, size_t *n)
{
    char *name = wstr_to_utf8(path, wstr_len(path)), *buf = NULL;
    FILE *f = *name ? fopen(name, "rb") : NULL;
    long len;
    uint16_t *s = NULL;
    free(name);
    if (!f)
        return NULL;
    if (fseek(f, 0, SEEK_END) == 0 && (len = ftell(f)) >= 0 && fseek(f, 0, SEEK_SET) == 0
        && (buf = malloc((size_t)len + 1)) && fread(buf, 1, (size_t)len, f) == (size_t)len) {
        size_t skip = len >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0 ? 3 : 0;
        s = wstr_from_utf8(buf + skip, (size_t)len - skip, n);
    }
    free(buf);
    fclose(f);
    return s;
}
