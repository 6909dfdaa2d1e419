/*
 * Stand-in for the vendor's drawing canvas widget, window class WC_OCCANVAS (Forms/OCCanvas.cs),
 * part of the widget stand-in (widgets.c). What OCUser.dll's OCCanvas_* draw between BeginDraw and
 * EndDraw (filled circles, the grid, the frame) is recorded as the canvas's drawing; at EndDraw the
 * view's margin (ObjectMargin) fits the circles drawn. The view settings are kept as put. The zoom
 * frame (ToggleZoomFrame) covers the middle half of the view; the person's arrow keys move it by a
 * tenth, Enter accepts it as the new margin (OnZoomAccept), Escape hides it; ZoomBack goes back one
 * zoom, CancelZoom to the view before the first.
 */
#include "widgets.h"
#include <stdlib.h>
#include <string.h>

#define OCCVSM_GETVERTICALANGLE 1724
#define OCCVSM_PUTVERTICALANGLE 1725
#define OCCVSM_GETHORZONTALANGLE 1726
#define OCCVSM_PUTHORZONTALANGLE 1727
#define OCCVSM_GETQUADRANT 1728
#define OCCVSM_PUTQUADRANT 1729
#define OCCVSM_GETVIEWPOINTMODE 1730
#define OCCVSM_PUTVIEWPOINTMODE 1731
#define OCCVSM_GETLINESTYLE 1732
#define OCCVSM_PUTLINESTYLE 1733
#define OCCVSM_GETFRAMECOLOR 1734
#define OCCVSM_PUTFRAMECOLOR 1735
#define OCCVSM_GETGRIDCOLOR 1736
#define OCCVSM_PUTGRIDCOLOR 1737
#define OCCVSM_GETMARGIN 1738
#define OCCVSM_PUTMARGIN 1739
#define OCCVSM_CANCELZOOM 1740
#define OCCVSM_TOGGLEZOOMFRAME 1741
#define OCCVSM_GETCARETCOLOR 1745
#define OCCVSM_PUTCARETCOLOR 1746
#define OCCVSM_GETTEXTCOLOR 1747
#define OCCVSM_PUTTEXTCOLOR 1748
#define OCCVSM_GETFILLCOLOR 1749
#define OCCVSM_PUTFILLCOLOR 1750
#define OCCVSM_ZOOMBACK 1751
#define OCPSEV_ZOOMACCEPT 6
#define OCPSEV_MOUSEMOVE 7
#define VK_RETURN 0x0D
#define VK_ESCAPE 0x1B
#define VK_LEFT 0x25
#define VK_UP 0x26
#define VK_RIGHT 0x27
#define VK_DOWN 0x28
#define ZOOM_CAP 16

enum { SHAPE_CIRCLE, SHAPE_GRID, SHAPE_FRAME };

typedef struct {
    int shape;
    double cx, cy, cz, r;
} shape_t;

typedef struct {
    shape_t *drawing, *pending; /* the canvas's drawing, the one between BeginDraw and EndDraw */
    int ndrawing, npending, drawing_on;
    double margin[6]; /* Xmin, Xmax, Ymin, Ymax, Zmin, Zmax */
    double zooms[ZOOM_CAP][6];
    int nzooms, frameShown;
    double frame[4]; /* Xmin, Xmax, Ymin, Ymax */
} canvas_t;

static const widget_msg_t g_canvasMsgs[] = {
    { OCCVSM_PUTVERTICALANGLE, W_PUT_DBL, OCCVSM_PUTVERTICALANGLE },
    { OCCVSM_GETVERTICALANGLE, W_GET_DBL, OCCVSM_PUTVERTICALANGLE },
    { OCCVSM_PUTHORZONTALANGLE, W_PUT_DBL, OCCVSM_PUTHORZONTALANGLE },
    { OCCVSM_GETHORZONTALANGLE, W_GET_DBL, OCCVSM_PUTHORZONTALANGLE },
    { OCCVSM_PUTQUADRANT, W_PUT_INT, OCCVSM_PUTQUADRANT },
    { OCCVSM_GETQUADRANT, W_GET_INT, OCCVSM_PUTQUADRANT },
    { OCCVSM_PUTVIEWPOINTMODE, W_PUT_INT, OCCVSM_PUTVIEWPOINTMODE },
    { OCCVSM_GETVIEWPOINTMODE, W_GET_INT, OCCVSM_PUTVIEWPOINTMODE },
    { OCCVSM_PUTLINESTYLE, W_PUT_INT, OCCVSM_PUTLINESTYLE },
    { OCCVSM_GETLINESTYLE, W_GET_INT, OCCVSM_PUTLINESTYLE },
    { OCCVSM_PUTFRAMECOLOR, W_PUT_INT, OCCVSM_PUTFRAMECOLOR },
    { OCCVSM_GETFRAMECOLOR, W_GET_INT, OCCVSM_PUTFRAMECOLOR },
    { OCCVSM_PUTGRIDCOLOR, W_PUT_INT, OCCVSM_PUTGRIDCOLOR },
    { OCCVSM_GETGRIDCOLOR, W_GET_INT, OCCVSM_PUTGRIDCOLOR },
    { OCCVSM_PUTCARETCOLOR, W_PUT_INT, OCCVSM_PUTCARETCOLOR },
    { OCCVSM_GETCARETCOLOR, W_GET_INT, OCCVSM_PUTCARETCOLOR },
    { OCCVSM_PUTTEXTCOLOR, W_PUT_INT, OCCVSM_PUTTEXTCOLOR },
    { OCCVSM_GETTEXTCOLOR, W_GET_INT, OCCVSM_PUTTEXTCOLOR },
    { OCCVSM_PUTFILLCOLOR, W_PUT_INT, OCCVSM_PUTFILLCOLOR },
    { OCCVSM_GETFILLCOLOR, W_GET_INT, OCCVSM_PUTFILLCOLOR },
    { 0 }
};

static intptr_t canvas_message(widget_t *w, int msg, intptr_t wp, intptr_t lp)
{
    canvas_t *c = w->state;
    double *m = c->margin;
    switch (msg) {
    case OCCVSM_PUTMARGIN:
        memcpy(m, (const void *)lp, sizeof c->margin);
        return 1;
    case OCCVSM_GETMARGIN:
        memcpy((void *)lp, m, sizeof c->margin);
        return 1;
    case OCCVSM_TOGGLEZOOMFRAME:
        c->frameShown = !c->frameShown;
        c->frame[0] = m[0] + (m[1] - m[0]) / 4, c->frame[1] = m[1] - (m[1] - m[0]) / 4;
        c->frame[2] = m[2] + (m[3] - m[2]) / 4, c->frame[3] = m[3] - (m[3] - m[2]) / 4;
        return 1;
    case OCCVSM_ZOOMBACK:
    case OCCVSM_CANCELZOOM:
        c->frameShown = 0;
        if (!c->nzooms)
            return 0;
        c->nzooms = msg == OCCVSM_ZOOMBACK ? c->nzooms - 1 : 0;
        memcpy(m, c->zooms[c->nzooms], sizeof c->margin);
        return 1;
    }
    return widget_table(w, g_canvasMsgs, msg, wp, lp);
}

/* "key" a: the zoom frame's keys (arrows, Enter, Escape). */
static int canvas_person(widget_t *w, const char *action, int a, int b, const uint16_t *text)
{
    canvas_t *c = w->state;
    double dx = (c->frame[1] - c->frame[0]) / 10, dy = (c->frame[3] - c->frame[2]) / 10;
    (void)b; (void)text;
    if (strcmp(action, "key") != 0 || !c->frameShown)
        return 0;
    if (a == VK_LEFT || a == VK_RIGHT) {
        c->frame[0] += a == VK_LEFT ? -dx : dx;
        c->frame[1] += a == VK_LEFT ? -dx : dx;
    } else if (a == VK_UP || a == VK_DOWN) {
        c->frame[2] += a == VK_DOWN ? -dy : dy;
        c->frame[3] += a == VK_DOWN ? -dy : dy;
    } else if (a == VK_ESCAPE)
        c->frameShown = 0;
    else if (a == VK_RETURN) {
        if (c->nzooms == ZOOM_CAP) {
            memmove(c->zooms, c->zooms + 1, sizeof c->zooms - sizeof c->zooms[0]);
            c->nzooms--;
        }
        memcpy(c->zooms[c->nzooms++], c->margin, sizeof c->margin);
        memcpy(c->margin, c->frame, sizeof c->frame);
        c->frameShown = 0;
        widget_notify(w, OCPSEV_ZOOMACCEPT, 0);
    } else
        return 0;
    return 1;
}

const widget_kind_t canvas_kind = { 1724, 1823, OCPSEV_MOUSEMOVE, sizeof(canvas_t), canvas_message, canvas_person };

/* ---- OCUser.dll's OCCanvas_* (stubs/ocapi) ---- */

static canvas_t *canvas_of(void *hwnd)
{
    widget_t *w = widget_of(hwnd, &canvas_kind);
    return w->kind == &canvas_kind ? w->state : NULL;
}

int canvas_begin_draw(void *hwnd)
{
    canvas_t *c = canvas_of(hwnd);
    if (!c)
        return 0;
    c->npending = 0;
    c->drawing_on = 1;
    return 1;
}

/* Records a shape of the drawing begun; 0 outside BeginDraw and EndDraw. */
static int canvas_draw(void *hwnd, int shape, double cx, double cy, double cz, double r)
{
    canvas_t *c = canvas_of(hwnd);
    shape_t *s;
    if (!c || !c->drawing_on)
        return 0;
    c->pending = realloc(c->pending, (size_t)(c->npending + 1) * sizeof *c->pending);
    s = c->pending + c->npending++;
    s->shape = shape, s->cx = cx, s->cy = cy, s->cz = cz, s->r = r;
    return 1;
}

int canvas_end_draw(void *hwnd)
{
    canvas_t *c = canvas_of(hwnd);
    shape_t *t;
    int i, n = 0;
    double *m;
    if (!c || !c->drawing_on)
        return 0;
    t = c->drawing, c->drawing = c->pending, c->pending = t;
    c->ndrawing = c->npending;
    c->npending = c->drawing_on = 0;
    m = c->margin;
    for (i = 0; i < c->ndrawing; i++) {
        shape_t *s = c->drawing + i;
        if (s->shape != SHAPE_CIRCLE)
            continue;
        if (!n++ || s->cx - s->r < m[0]) m[0] = s->cx - s->r;
        if (n == 1 || s->cx + s->r > m[1]) m[1] = s->cx + s->r;
        if (n == 1 || s->cy - s->r < m[2]) m[2] = s->cy - s->r;
        if (n == 1 || s->cy + s->r > m[3]) m[3] = s->cy + s->r;
        if (n == 1 || s->cz < m[4]) m[4] = s->cz;
        if (n == 1 || s->cz > m[5]) m[5] = s->cz;
    }
    if (n)
        c->nzooms = c->frameShown = 0;
    return 1;
}

int canvas_fill_circle(void *hwnd, double cx, double cy, double cz, double r)
{
    return canvas_draw(hwnd, SHAPE_CIRCLE, cx, cy, cz, r);
}

int canvas_draw_grid(void *hwnd)
{
    return canvas_draw(hwnd, SHAPE_GRID, 0, 0, 0, 0);
}

int canvas_draw_frame(void *hwnd)
{
    return canvas_draw(hwnd, SHAPE_FRAME, 0, 0, 0, 0);
}
