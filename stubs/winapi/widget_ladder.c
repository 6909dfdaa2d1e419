/*
 * Stand-in for the vendor's ladder widget, window class WC_OCLADDER (Forms/OCLadder.cs), part of
 * the widget stand-in (widgets.c). It reloads a ladder file in the plainest text form (sample.lad):
 * each line a row of cells separated by blanks ("-" a cell with nothing in it), a line
 * "NAME = text" the long comment of the cells named NAME, a line starting with ';' a remark. It
 * keeps the current cell, finds cells by name (no case match) forward and backward, and raises
 * OnFocusChanged with the cell's name when the current cell moves.
 */
#include "widgets.h"
#include <stdlib.h>
#include <string.h>

#define OCLDM_GETCURROW 1625
#define OCLDM_GETCURCOL 1626
#define OCLDM_SCROLLTO 1627
#define OCLDM_FIND 1628
#define OCLDM_FINDNEXT 1629
#define OCLDM_FINDPREV 1630
#define OCLDM_GETTOTALROWS 1631
#define OCLDM_PUTREFRESHENABLED 1632
#define OCLDM_RELOADLADDERFILE 1633
#define OCLDM_GETCELLLONGCOMMENT 1634
#define OCLDNM_ONFOCUSCHANGED 0xFFFFF63Cu
#define OCLDNM_MOUSEMOVE 0xFFFFF63Bu

typedef struct {
    int row, col;
    uint16_t *name;
} cell_t;

typedef struct {
    uint16_t *name, *text;
} note_t;

typedef struct {
    cell_t *cells; /* row by row, as in the file */
    int ncells, rows;
    note_t *notes;
    int nnotes;
    int cur;       /* the current cell's index */
    int scrollX, scrollY;
    uint16_t *key;
} ladder_t;

static const widget_msg_t g_ladderMsgs[] = {
    { OCLDM_PUTREFRESHENABLED, W_PUT_INT, OCLDM_PUTREFRESHENABLED },
    { 0 }
};

static int is_blank(uint16_t c)
{
    return c == ' ' || c == '\t' || c == '\r';
}

static uint16_t *trimmed(const uint16_t *a, const uint16_t *b)
{
    while (a < b && is_blank(*a))
        a++;
    while (b > a && is_blank(b[-1]))
        b--;
    return wstr_ndup(a, (size_t)(b - a));
}

static void ladder_clear(ladder_t *l)
{
    int i;
    for (i = 0; i < l->ncells; i++)
        free(l->cells[i].name);
    for (i = 0; i < l->nnotes; i++) {
        free(l->notes[i].name);
        free(l->notes[i].text);
    }
    free(l->cells);
    free(l->notes);
    l->cells = NULL;
    l->notes = NULL;
    l->ncells = l->rows = l->nnotes = l->cur = 0;
}

static int ladder_load(ladder_t *l, const uint16_t *path)
{
    size_t n;
    uint16_t *s = wstr_load(path, &n), *p, *e, *q;
    cell_t *cell;
    if (!s)
        return 0;
    ladder_clear(l);
    for (p = s; p < s + n; p = e + 1) {
        for (e = p; e < s + n && *e != '\n'; e++)
            ;
        for (q = p; q < e && *q != '='; q++)
            ;
        while (p < e && is_blank(*p))
            p++;
        if (p == e || *p == ';')
            continue;
        if (q < e) {
            l->notes = realloc(l->notes, (size_t)(l->nnotes + 1) * sizeof *l->notes);
            l->notes[l->nnotes].name = trimmed(p, q);
            l->notes[l->nnotes++].text = trimmed(q + 1, e);
            continue;
        }
        for (q = p; p < e; p = q) {
            for (q = p; q < e && !is_blank(*q); q++)
                ;
            l->cells = realloc(l->cells, (size_t)(l->ncells + 1) * sizeof *l->cells);
            cell = l->cells + l->ncells++;
            cell->row = l->rows;
            cell->col = l->ncells > 1 && cell[-1].row == l->rows ? cell[-1].col + 1 : 0;
            cell->name = wstr_ndup(p, (size_t)(q - p));
            while (q < e && is_blank(*q))
                q++;
        }
        l->rows++;
    }
    free(s);
    return 1;
}

static int same_name(const uint16_t *a, const uint16_t *b)
{
    for (; *a && *b; a++, b++)
        if ((*a >= 'a' && *a <= 'z' ? *a - 32 : *a) != (*b >= 'a' && *b <= 'z' ? *b - 32 : *b))
            return 0;
    return *a == *b;
}

static void ladder_move(widget_t *w, ladder_t *l, int cur)
{
    if (cur == l->cur)
        return;
    l->cur = cur;
    widget_notify_str(w, OCLDNM_ONFOCUSCHANGED, l->cells[cur].name);
}

/* The next cell from the current one in step (+1, -1; 0 from the first) named the key. */
static intptr_t ladder_find(widget_t *w, ladder_t *l, int step)
{
    int i;
    if (!l->key || !l->ncells)
        return 0;
    for (i = step ? l->cur + step : 0; i >= 0 && i < l->ncells; i += step ? step : 1)
        if (same_name(l->cells[i].name, l->key)) {
            ladder_move(w, l, i);
            return 1;
        }
    return 0;
}

static const uint16_t *ladder_note(ladder_t *l, const uint16_t *name)
{
    int i;
    for (i = 0; i < l->nnotes; i++)
        if (same_name(l->notes[i].name, name))
            return l->notes[i].text;
    return NULL;
}

static intptr_t ladder_message(widget_t *w, int msg, intptr_t wp, intptr_t lp)
{
    ladder_t *l = w->state;
    const uint16_t *name = (const uint16_t *)lp;
    switch (msg) {
    case OCLDM_RELOADLADDERFILE:
        return ladder_load(l, name);
    case OCLDM_GETTOTALROWS:
        return l->rows;
    case OCLDM_GETCURROW:
        return l->ncells ? l->cells[l->cur].row : 0;
    case OCLDM_GETCURCOL:
        return l->ncells ? l->cells[l->cur].col : 0;
    case OCLDM_SCROLLTO:
        l->scrollX = (int)(lp & 0xFFFF);
        l->scrollY = (int)(lp >> 16);
        return 1;
    case OCLDM_FIND:
        free(l->key);
        l->key = wstr_dup(name);
        return ladder_find(w, l, 0);
    case OCLDM_FINDNEXT:
        return ladder_find(w, l, 1);
    case OCLDM_FINDPREV:
        return ladder_find(w, l, -1);
    case OCLDM_GETCELLLONGCOMMENT:
        if ((!name || !*name) && l->ncells)
            name = l->cells[l->cur].name;
        return (intptr_t)widget_ret_str(w, name ? ladder_note(l, name) : NULL, (size_t)wp);
    }
    return widget_table(w, g_ladderMsgs, msg, wp, lp);
}

/* "click" at row a, column b: that cell becomes the current one. */
static int ladder_person(widget_t *w, const char *action, int a, int b, const uint16_t *text)
{
    ladder_t *l = w->state;
    int i;
    (void)text;
    if (strcmp(action, "click") != 0)
        return 0;
    for (i = 0; i < l->ncells; i++)
        if (l->cells[i].row == a && l->cells[i].col == b) {
            ladder_move(w, l, i);
            return 1;
        }
    return 0;
}

const widget_kind_t ladder_kind = { 1624, 1723, OCLDNM_MOUSEMOVE, sizeof(ladder_t), ladder_message,
                                    ladder_person };
