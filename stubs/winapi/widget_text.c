/*
 * Stand-in for the vendor's text widget, window class WC_OCHUGEEDIT (Forms/OCText.cs), part of
 * the widget stand-in (widgets.c): a UTF-16 text held in memory, loaded from and saved to a UTF-8
 * file, with its selection, modified flag and the edit messages OCText sends (EM_*). The current
 * line (OCTXM_PUTLINENO/GETLINENO) is the caret's line; OnSelChanged is raised when the selection
 * moves.
 */
#include "widgets.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define WM_SETTEXT 0x000C
#define EM_GETMODIFY 0x00B8
#define EM_SETMODIFY 0x00B9
#define EM_GETLINECOUNT 0x00BA
#define EM_REPLACESEL 0x00C2
#define EM_GETLINE 0x00C4
#define EM_EXGETSEL 0x0434
#define EM_EXLIMITTEXT 0x0435
#define EM_EXSETSEL 0x0437
#define EM_GETSELTEXT 0x043E
#define EM_FINDTEXTEXW 0x047C
#define OCTXM_FINDNCODE 0x047D
#define OCTXM_PUTBARCOLOR 1224
#define OCTXM_SAVEFILE 1225
#define OCTXM_LOADFILE 1226
#define OCTXM_PUTOPMODE 1227
#define OCTXM_PUTLINENO 1229
#define OCTXM_GETCOLUMN 1230
#define OCTXM_GETLINENO 1231
#define OCTXM_CLEAR 1232
#define OCTXNM_SELCHANGED 0xFFFFF704u
#define OCTXNM_MOUSEMOVE 0xFFFFF703u

typedef struct {
    uint16_t *text;
    size_t len;
    int selMin, selMax;
    int modified;
} text_t;

static const widget_msg_t g_textMsgs[] = {
    { OCTXM_PUTBARCOLOR, W_PUT_INT, OCTXM_PUTBARCOLOR },
    { OCTXM_PUTOPMODE, W_PUT_INT, OCTXM_PUTOPMODE },
    { EM_EXLIMITTEXT, W_PUT_INT, EM_EXLIMITTEXT },
    { 0 }
};

static void text_set(text_t *t, uint16_t *text, size_t len)
{
    free(t->text);
    t->text = text;
    t->len = len;
    t->selMin = t->selMax = 0;
    t->modified = 0;
}

/* Lines end with '\n'; a line's text leaves out the '\r' before it. */
static int line_of(text_t *t, int pos)
{
    int i, n = 0;
    for (i = 0; i < pos; i++)
        n += t->text[i] == '\n';
    return n;
}

static int line_start(text_t *t, int line)
{
    int i;
    for (i = 0; line > 0 && i < (int)t->len; i++)
        line -= t->text[i] == '\n';
    return line > 0 ? -1 : i;
}

static int line_end(text_t *t, int start)
{
    int i = start;
    while (i < (int)t->len && t->text[i] != '\n')
        i++;
    return i > start && t->text[i - 1] == '\r' ? i - 1 : i;
}

/* Moves the selection (clamped, ordered) and raises OnSelChanged if it moved. */
static void text_select(widget_t *w, text_t *t, int a, int b)
{
    if (b < 0 || b > (int)t->len)
        b = (int)t->len;
    if (a < 0)
        a = b = t->selMax;
    if (a > (int)t->len)
        a = (int)t->len;
    if (a > b) {
        int x = a;
        a = b;
        b = x;
    }
    if (a == t->selMin && b == t->selMax)
        return;
    t->selMin = a;
    t->selMax = b;
    widget_notify(w, OCTXNM_SELCHANGED, 0);
}

static int text_save(text_t *t, const uint16_t *path)
{
    char *name = wstr_to_utf8(path, wstr_len(path)), *s = wstr_to_utf8(t->text, t->len);
    FILE *f = *name ? fopen(name, "wb") : NULL;
    int ok = f && fwrite(s, 1, strlen(s), f) == strlen(s);
    if (f && fclose(f) != 0)
        ok = 0;
    free(name);
    free(s);
    if (ok)
        t->modified = 0;
    return ok;
}

static int match_at(text_t *t, int pos, const uint16_t *key, size_t n)
{
    size_t i;
    for (i = 0; i < n; i++) {
        uint16_t a = t->text[pos + i], b = key[i];
        if (a >= 'A' && a <= 'Z')
            a += 32;
        if (b >= 'A' && b <= 'Z')
            b += 32;
        if (a != b)
            return 0;
    }
    return 1;
}

/* EM_FINDTEXTEXW as OCText.Find lays it out: the range at 0, the text pointer's low 32 bits at 8,
 * the found range after the pointer; forward from cpMin to cpMax (-1: the end), else backward from
 * cpMin down to cpMax. No case match. */
static intptr_t text_find(text_t *t, int down, char *ft)
{
    int32_t *chrg = (int32_t *)ft, *found = (int32_t *)(ft + 8 + sizeof(void *));
    const uint16_t *key = (const uint16_t *)(uintptr_t)*(uint32_t *)(ft + 8);
    int n = (int)wstr_len(key), lo = chrg[0], hi = chrg[1], pos;
    if (down) {
        if (hi < 0 || hi > (int)t->len)
            hi = (int)t->len;
        for (pos = lo < 0 ? 0 : lo; n && pos + n <= hi; pos++)
            if (match_at(t, pos, key, n))
                break;
        if (!n || pos + n > hi)
            return -1;
    } else {
        if (lo < 0 || lo > (int)t->len)
            lo = (int)t->len;
        for (pos = lo - n; n && pos >= (hi < 0 ? 0 : hi); pos--)
            if (match_at(t, pos, key, n))
                break;
        if (!n || pos < (hi < 0 ? 0 : hi))
            return -1;
    }
    found[0] = pos;
    found[1] = pos + n;
    return pos;
}

/* The line whose block starts with the sequence number N<no>, or -1. */
static intptr_t text_find_ncode(text_t *t, int no)
{
    int line, start;
    for (line = 0; (start = line_start(t, line)) >= 0; line++) {
        int i = start, v = 0, digits = 0;
        while (i < (int)t->len && (t->text[i] == ' ' || t->text[i] == '\t'))
            i++;
        if (i >= (int)t->len || (t->text[i] != 'N' && t->text[i] != 'n'))
            continue;
        for (i++; i < (int)t->len && t->text[i] >= '0' && t->text[i] <= '9'; i++, digits++)
            v = v * 10 + (t->text[i] - '0');
        if (digits && v == no)
            return line;
    }
    return -1;
}

static intptr_t text_message(widget_t *w, int msg, intptr_t wp, intptr_t lp)
{
    text_t *t = w->state;
    int32_t *chrg = (int32_t *)lp;
    size_t n, cap;
    uint16_t *s;
    int start, end;
    switch (msg) {
    case WM_SETTEXT:
        text_set(t, wstr_dup((const uint16_t *)lp), wstr_len((const uint16_t *)lp));
        return 1;
    case OCTXM_CLEAR:
        text_set(t, NULL, 0);
        return 1;
    case OCTXM_LOADFILE:
        if (!(s = wstr_load((const uint16_t *)lp, &n)))
            return 0;
        text_set(t, s, n);
        return 1;
    case OCTXM_SAVEFILE:
        return text_save(t, (const uint16_t *)lp);
    case EM_GETMODIFY:
        return t->modified;
    case EM_SETMODIFY:
        t->modified = wp != 0;
        return 0;
    case EM_GETLINECOUNT:
        return line_of(t, (int)t->len) + 1;
    case EM_GETLINE:
        /* The first word gives the room in characters; as in an edit control, the line is copied
         * with no terminating NUL and the count copied is returned. */
        cap = *(uint16_t *)lp;
        if ((start = line_start(t, (int)wp)) < 0)
            return 0;
        end = line_end(t, start);
        n = (size_t)(end - start) < cap ? (size_t)(end - start) : cap;
        memcpy((uint16_t *)lp, t->text + start, n * 2);
        return (intptr_t)n;
    case OCTXM_PUTLINENO:
        if ((start = line_start(t, (int)lp)) >= 0)
            text_select(w, t, start, start);
        return 1;
    case OCTXM_GETLINENO:
        return line_of(t, t->selMax);
    case OCTXM_GETCOLUMN:
        return t->selMax - line_start(t, line_of(t, t->selMax));
    case EM_EXGETSEL:
        chrg[0] = t->selMin;
        chrg[1] = t->selMax;
        return 0;
    case EM_EXSETSEL:
        text_select(w, t, chrg[0], chrg[1]);
        return t->selMax;
    case EM_GETSELTEXT:
        n = (size_t)(t->selMax - t->selMin);
        memcpy((uint16_t *)lp, t->text + t->selMin, n * 2);
        ((uint16_t *)lp)[n] = 0;
        return (intptr_t)n;
    case EM_REPLACESEL:
        n = wstr_len((const uint16_t *)lp);
        s = malloc((t->len - (size_t)(t->selMax - t->selMin) + n + 1) * 2);
        memcpy(s, t->text, (size_t)t->selMin * 2);
        memcpy(s + t->selMin, (const uint16_t *)lp, n * 2);
        memcpy(s + t->selMin + n, t->text + t->selMax, (t->len - (size_t)t->selMax) * 2);
        start = t->selMin + (int)n;
        t->len = t->len - (size_t)(t->selMax - t->selMin) + n;
        free(t->text);
        t->text = s;
        t->modified = 1;
        text_select(w, t, start, start);
        return 0;
    case EM_FINDTEXTEXW:
        return text_find(t, (int)(wp & 1), (char *)lp);
    case OCTXM_FINDNCODE:
        return text_find_ncode(t, (int)lp);
    }
    return widget_table(w, g_textMsgs, msg, wp, lp);
}

const widget_kind_t text_kind = { 1224, 1323, OCTXNM_MOUSEMOVE, sizeof(text_t), text_message, NULL };
