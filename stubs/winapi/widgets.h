/*
 * Stand-in for the vendor's native widgets (window classes WC_OCHUGEEDIT, WC_OCLADDER, WC_OCFENU...;
 * see widgets.c): this header is shared by the widget stand-in's files. Each widget kind keeps its
 * own state behind widget_t.state and is listed in widgets.c's g_kinds.
 */
#ifndef WINAPI_WIDGETS_H
#define WINAPI_WIDGETS_H

#include <stddef.h>
#include <stdint.h>

#define WM_USER 0x400
#define OCM_RAISEEVENT (WM_USER + 0)

typedef struct widget widget_t;
typedef struct wval wval_t;

/* One kind of widget: its message range (Control.cs OC*M_FIRST, 100 a range), its mouse-move
 * notification, the size of its state, its message handler and its person actions (StubWidget). */
typedef struct widget_kind {
    int first, last;
    uint32_t nmMouseMove;
    size_t size;
    intptr_t (*message)(widget_t *w, int msg, intptr_t wp, intptr_t lp);
    int (*person)(widget_t *w, const char *action, int a, int b, const uint16_t *text);
} widget_kind_t;

extern const widget_kind_t text_kind, ladder_kind, fenu_kind, browser_kind, simu_kind, canvas_kind;

/* The stand-in widget of one window handle. */
struct widget {
    widget_t *next;
    void *hwnd;
    const widget_kind_t *kind;
    void *state;
    int32_t style, exStyle;
    unsigned char font[92]; /* the LOGFONT of OCM_PUTFONT */
    wval_t *vals;
    uint16_t *ret;
};

/* The widget of a window, created on first use; a kind not known yet is set from kind. */
widget_t *widget_of(void *hwnd, const widget_kind_t *kind);

/* Sends OCM_RAISEEVENT (id in WParam, param in LParam) to the control's WndProc through Mono. */
intptr_t widget_notify(widget_t *w, uint32_t id, intptr_t param);
/* The same with a copy of s in low memory as the param, freed after the call. */
intptr_t widget_notify_str(widget_t *w, uint32_t id, const uint16_t *s);

/* Stored values by key (the put message) and name (NULL: none); gets give 0 or NULL at first. */
void widget_put_int(widget_t *w, int key, const uint16_t *name, intptr_t v);
intptr_t widget_get_int(widget_t *w, int key, const uint16_t *name, intptr_t dflt);
void widget_put_str(widget_t *w, int key, const uint16_t *name, const uint16_t *s);
const uint16_t *widget_get_str(widget_t *w, int key, const uint16_t *name);
/* A string handed back to the caller: a low-memory copy of at most max characters (0: all) kept
 * until the widget's next one; NULL for NULL. */
uint16_t *widget_ret_str(widget_t *w, const uint16_t *s, size_t max);

/* Messages that only store or read back a value: { msg, op, key }; key is the put message. */
enum { W_PUT_INT = 1, W_GET_INT, W_PUT_STR, W_GET_STR, W_PUT_NINT, W_GET_NINT, W_PUT_NSTR, W_GET_NSTR,
       W_PUT_DBL, W_GET_DBL };
typedef struct { int msg, op, key; } widget_msg_t;
/* Marshal.SystemDefaultCharSize on this host (Mono): a buffer a control sizes as n characters with
 * it holds n * SYS_CHAR_SIZE bytes, WCHARS(n) UTF-16 characters with the terminator. */
#define SYS_CHAR_SIZE 1
#define WCHARS(n) ((size_t)(n) * SYS_CHAR_SIZE / 2)

/* Runs msg from a table ending with { 0 }; returns 0 for a message not in it. */
intptr_t widget_table(widget_t *w, const widget_msg_t *t, int msg, intptr_t wp, intptr_t lp);

/* Copies src's button into the fenu at pos (OCUser.dll's OCFenubar_CopyBtn, see widget_fenu.c). */
int fenu_copy_btn(void *hwnd, const uint16_t *src, const uint16_t *fenu, int pos);

/* The controller's cycle data store (XMLDB) as the cycle editor reaches it, set by libOCAPI.so
 * (stubs/ocapi/widgets_user.c) when it loads: get gives a cycle's XML by its name (malloc'ed, NULL
 * for none), put stores a cycle's XML under the name its root element gives (0: refused). */
extern uint16_t *(*browser_cycle_get)(const uint16_t *name);
extern int (*browser_cycle_put)(const uint16_t *xml);

/* Memory below 2 GB (winapi.c): every buffer handed back to the caller comes from it. */
void *low_alloc(size_t size);
void low_free(void *p);

/* UTF-16 strings (CharSet.Unicode). */
size_t wstr_len(const uint16_t *s);
int wstr_cmp(const uint16_t *a, const uint16_t *b);
uint16_t *wstr_dup(const uint16_t *s);
uint16_t *wstr_ndup(const uint16_t *s, size_t n);
/* Copies s into dst of cap characters, always terminated; returns the characters copied. */
size_t wstr_copy(uint16_t *dst, const uint16_t *s, size_t cap);
/* UTF-8 to a malloc'ed UTF-16 string of *n characters, and back (a malloc'ed UTF-8 string). */
uint16_t *wstr_from_utf8(const char *s, size_t len, size_t *n);
char *wstr_to_utf8(const uint16_t *s, size_t n);
/* A whole file as malloc'ed UTF-16 (a UTF-8 byte order mark skipped); NULL if it cannot be read. */
uint16_t *wstr_load(const uint16_t *path, size_t *n);

#endif
