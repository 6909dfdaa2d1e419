/*
 * Stand-in for the vendor's path simulation widget, window class WC_OCPATHSIMU (Forms/OCSimuView.cs),
 * part of the widget stand-in (widgets.c). It runs the blocks of the main program (a file in the
 * local controller's folder, $OCAPI_CNC_DIR/local, or a full path) or of the MDI blocks, whichever
 * was put last, over 16 simulated axes in the plainest form: a block of N, G00/G01 (modal), X/Y/Z
 * (axes 0 to 2, kept in thousandths of the program's unit), F, S, T and M words, or "#n=value"
 * (a simulated global variable); M02/M30 or the last line end the program. Play runs to the end,
 * Step one block, Abort stops, Replay starts again; a run starts with the axes at 0. OnComplete at
 * the end; a block it cannot run stops the run with an alarm (the alarm list) and OnAlarm. With auto
 * margin on, a run that ends fits the margin to the X, Y and Z its path spanned (from the start at 0)
 * and raises OnSelectAutoMargin before OnComplete, unless the play gave the margin itself.
 */
#include "widgets.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define OCPSM_GETVERTICALANGLE 0x0464
#define OCPSM_PUTVERTICALANGLE 0x0465
#define OCPSM_GETHORZONTALANGLE 0x0466
#define OCPSM_PUTHORZONTALANGLE 0x0467
#define OCPSM_GETCACHELEN 0x0468
#define OCPSM_PUTCACHELEN 0x0469
#define OCPSM_GETQUADRANT 0x046A
#define OCPSM_PUTQUADRANT 0x046B
#define OCPSM_GETOPMODE 0x046C
#define OCPSM_PUTOPMODE 0x046D
#define OCPSM_GETVIEWPOINTMODE 0x046E
#define OCPSM_PUTVIEWPOINTMODE 0x046F
#define OCPSM_GETRAPIDLINESTYLE 0x0470
#define OCPSM_PUTRAPIDLINESTYLE 0x0471
#define OCPSM_GETLINENO 0x0472
#define OCPSM_PUTLINENO 0x0473
#define OCPSM_GETFRAMECOLOR 0x0474
#define OCPSM_PUTFRAMECOLOR 0x0475
#define OCPSM_GETGRIDCOLOR 0x0476
#define OCPSM_PUTGRIDCOLOR 0x0477
#define OCPSM_GETGRIDVISIBLE 0x047E
#define OCPSM_PUTGRIDVISIBLE 0x047F
#define OCPSM_GETAUTOMARGIN 0x0480
#define OCPSM_PUTAUTOMARGIN 0x0481
#define OCPSM_GETMAINPROGRAM 0x0482
#define OCPSM_PUTMAINPROGRAM 0x0483
#define OCPSM_GETMARGIN 0x0484
#define OCPSM_PUTMARGIN 0x0485
#define OCPSM_GETALARMLIST 0x0486
#define OCPSM_GETGLOBALVAR 0x0487
#define OCPSM_PUTMDIBLOCKS 0x0488
#define OCPSM_GETSEQUENCENO 0x0489
#define OCPSM_GETPROGRAMNAME 0x048A
#define OCPSM_GETPOSITION 0x048B
#define OCPSM_ABORT 0x048E
#define OCPSM_STEP 0x048F
#define OCPSM_PLAY 0x0490
#define OCPSM_GETGRIDUNITMODE 0x0496
#define OCPSM_PUTGRIDUNITMODE 0x0497
#define OCPSM_GETCARETCOLOR 0x0498
#define OCPSM_PUTCARETCOLOR 0x0499
#define OCPSM_GETTEXTCOLOR 0x049A
#define OCPSM_PUTTEXTCOLOR 0x049B
#define OCPSM_REPLAY 0x049C
#define OCPSM_GETDRAWMODE 0x049E
#define OCPSM_PUTDRAWMODE 0x049F
#define OCPSM_PUTREFRESHENABLED 0x04A0
#define OCPSM_PLAYWITHMARGIN 0x04A1
#define OCPSEV_COMPLETE 1
#define OCPSEV_ALARM 2
#define OCPSEV_SELECTAUTOMARGIN 5
#define OCPSEV_MOUSEMOVE 7

#define AXIS_CAP 16
#define GVAR_CAP 5000 /* as the controller's global variables */
#define ALARM_CAP 10
#define ALARM_SIZE (22 + 80 * SYS_CHAR_SIZE)
#define ALARM_BLOCK 1 /* a block it cannot run */
#define ALARM_PROGRAM 2 /* a program it cannot read */

typedef struct {
    int16_t classId, objectId, alarmId;
    uint16_t time[8];
    uint16_t hint[80 * SYS_CHAR_SIZE / 2];
} simu_alarm_t;

typedef struct {
    uint16_t *mainProgram, *mdi, *progName;
    int useMdi;
    uint16_t **blocks;
    int nblocks, next, running;
    int line, seq, motion;
    int32_t pos[AXIS_CAP];
    struct { int16_t vt; double d; } gvar[GVAR_CAP];
    simu_alarm_t alarms[ALARM_CAP];
    int nalarms;
    double margin[6];
    double path[6]; /* the run's path so far: Xmin, Xmax, Ymin, Ymax, Zmin, Zmax */
    int marginGiven;
    int drawRange[4];
} simu_t;

static const widget_msg_t g_simuMsgs[] = {
    { OCPSM_PUTVERTICALANGLE, W_PUT_DBL, OCPSM_PUTVERTICALANGLE },
    { OCPSM_GETVERTICALANGLE, W_GET_DBL, OCPSM_PUTVERTICALANGLE },
    { OCPSM_PUTHORZONTALANGLE, W_PUT_DBL, OCPSM_PUTHORZONTALANGLE },
    { OCPSM_GETHORZONTALANGLE, W_GET_DBL, OCPSM_PUTHORZONTALANGLE },
    { OCPSM_PUTCACHELEN, W_PUT_INT, OCPSM_PUTCACHELEN },
    { OCPSM_GETCACHELEN, W_GET_INT, OCPSM_PUTCACHELEN },
    { OCPSM_PUTQUADRANT, W_PUT_INT, OCPSM_PUTQUADRANT },
    { OCPSM_GETQUADRANT, W_GET_INT, OCPSM_PUTQUADRANT },
    { OCPSM_PUTOPMODE, W_PUT_INT, OCPSM_PUTOPMODE },
    { OCPSM_GETOPMODE, W_GET_INT, OCPSM_PUTOPMODE },
    { OCPSM_PUTVIEWPOINTMODE, W_PUT_INT, OCPSM_PUTVIEWPOINTMODE },
    { OCPSM_GETVIEWPOINTMODE, W_GET_INT, OCPSM_PUTVIEWPOINTMODE },
    { OCPSM_PUTRAPIDLINESTYLE, W_PUT_INT, OCPSM_PUTRAPIDLINESTYLE },
    { OCPSM_GETRAPIDLINESTYLE, W_GET_INT, OCPSM_PUTRAPIDLINESTYLE },
    { OCPSM_PUTFRAMECOLOR, W_PUT_INT, OCPSM_PUTFRAMECOLOR },
    { OCPSM_GETFRAMECOLOR, W_GET_INT, OCPSM_PUTFRAMECOLOR },
    { OCPSM_PUTGRIDCOLOR, W_PUT_INT, OCPSM_PUTGRIDCOLOR },
    { OCPSM_GETGRIDCOLOR, W_GET_INT, OCPSM_PUTGRIDCOLOR },
    { OCPSM_PUTGRIDVISIBLE, W_PUT_INT, OCPSM_PUTGRIDVISIBLE },
    { OCPSM_GETGRIDVISIBLE, W_GET_INT, OCPSM_PUTGRIDVISIBLE },
    { OCPSM_PUTAUTOMARGIN, W_PUT_INT, OCPSM_PUTAUTOMARGIN },
    { OCPSM_GETAUTOMARGIN, W_GET_INT, OCPSM_PUTAUTOMARGIN },
    { OCPSM_PUTGRIDUNITMODE, W_PUT_INT, OCPSM_PUTGRIDUNITMODE },
    { OCPSM_GETGRIDUNITMODE, W_GET_INT, OCPSM_PUTGRIDUNITMODE },
    { OCPSM_PUTCARETCOLOR, W_PUT_INT, OCPSM_PUTCARETCOLOR },
    { OCPSM_GETCARETCOLOR, W_GET_INT, OCPSM_PUTCARETCOLOR },
    { OCPSM_PUTTEXTCOLOR, W_PUT_INT, OCPSM_PUTTEXTCOLOR },
    { OCPSM_GETTEXTCOLOR, W_GET_INT, OCPSM_PUTTEXTCOLOR },
    { OCPSM_PUTDRAWMODE, W_PUT_INT, OCPSM_PUTDRAWMODE },
    { OCPSM_GETDRAWMODE, W_GET_INT, OCPSM_PUTDRAWMODE },
    { OCPSM_PUTREFRESHENABLED, W_PUT_INT, OCPSM_PUTREFRESHENABLED },
    { 0 }
};

static void blocks_clear(simu_t *s)
{
    while (s->nblocks)
        free(s->blocks[--s->nblocks]);
}

/* The text's lines as blocks ('\r' left out). */
static void blocks_set(simu_t *s, const uint16_t *text, size_t n)
{
    size_t i = 0, start;
    blocks_clear(s);
    while (text && i < n) {
        for (start = i; i < n && text[i] != '\n'; i++)
            ;
        s->blocks = realloc(s->blocks, (size_t)(s->nblocks + 1) * sizeof *s->blocks);
        s->blocks[s->nblocks++] = wstr_ndup(text + start, i - start - (i > start && text[i - 1] == '\r'));
        i++;
    }
}

/* A program name: a full path as it is, else a file in the local controller's folder. */
static uint16_t *program_load(const uint16_t *name, size_t *n)
{
    char *nm = wstr_to_utf8(name, wstr_len(name)), path[1024];
    const char *root = getenv("OCAPI_CNC_DIR"), *tmp = getenv("TMPDIR");
    uint16_t *p, *text;
    if (nm[0] == '/')
        snprintf(path, sizeof path, "%s", nm);
    else if (root && *root)
        snprintf(path, sizeof path, "%s/local/%s", root, nm);
    else
        snprintf(path, sizeof path, "%s/ocapi-cnc/local/%s", tmp && *tmp ? tmp : "/tmp", nm);
    p = wstr_from_utf8(path, strlen(path), NULL);
    text = *nm ? wstr_load(p, n) : NULL;
    free(p);
    free(nm);
    return text;
}

static void raise_alarm(widget_t *w, simu_t *s, int id, const uint16_t *hint)
{
    simu_alarm_t *a = s->alarms + (s->nalarms < ALARM_CAP ? s->nalarms++ : ALARM_CAP - 1);
    struct timespec ts;
    struct tm tm;
    memset(a, 0, sizeof *a);
    a->objectId = (int16_t)s->line;
    a->alarmId = (int16_t)id;
    clock_gettime(CLOCK_REALTIME, &ts);
    gmtime_r(&ts.tv_sec, &tm);
    a->time[0] = (uint16_t)(tm.tm_year + 1900), a->time[1] = (uint16_t)(tm.tm_mon + 1);
    a->time[2] = (uint16_t)tm.tm_wday, a->time[3] = (uint16_t)tm.tm_mday;
    a->time[4] = (uint16_t)tm.tm_hour, a->time[5] = (uint16_t)tm.tm_min;
    a->time[6] = (uint16_t)tm.tm_sec, a->time[7] = (uint16_t)(ts.tv_nsec / 1000000);
    wstr_copy(a->hint, hint, sizeof a->hint / 2);
    s->running = 0;
    widget_notify(w, OCPSEV_ALARM, 0);
}

/* A run from the first block, the axes at 0. */
static int run_start(widget_t *w, simu_t *s)
{
    size_t n = 0;
    uint16_t *text = s->useMdi ? wstr_dup(s->mdi) : program_load(s->mainProgram, &n);
    free(s->progName);
    s->progName = wstr_dup(s->useMdi ? NULL : s->mainProgram);
    s->next = s->line = s->seq = s->motion = s->nalarms = 0;
    memset(s->pos, 0, sizeof s->pos);
    memset(s->path, 0, sizeof s->path);
    if (!text) {
        blocks_clear(s);
        raise_alarm(w, s, ALARM_PROGRAM, s->progName);
        return 0;
    }
    blocks_set(s, text, s->useMdi ? wstr_len(text) : n);
    free(text);
    s->running = 1;
    return 1;
}

static int read_number(const uint16_t **p, double *v)
{
    char num[40];
    size_t n = 0;
    const uint16_t *q = *p;
    while (n < sizeof num - 1 && ((*q >= '0' && *q <= '9') || *q == '.' || ((*q == '-' || *q == '+') && n == 0)))
        num[n++] = (char)*q++;
    num[n] = 0;
    if (!n || (n == 1 && (num[0] == '-' || num[0] == '+' || num[0] == '.')))
        return 0;
    *v = strtod(num, NULL);
    *p = q;
    return 1;
}

/* Runs one block: 0 done, 1 the program's end, -1 it cannot be run. */
static int run_block(simu_t *s, const uint16_t *b)
{
    int moved = 0, i, end = 0;
    double v, to[3];
    for (i = 0; i < 3; i++)
        to[i] = s->pos[i] / 1000.0;
    while (*b) {
        uint16_t c = *b++;
        if (c == ' ' || c == '\t' || c == '%')
            continue;
        if (c == '(') {
            while (*b && *b++ != ')')
                ;
            continue;
        }
        if (c == ';')
            break;
        if (c >= 'a' && c <= 'z')
            c -= 32;
        if (c == '#') {
            double no;
            if (!read_number(&b, &no) || *b++ != '=' || !read_number(&b, &v) || no < 0 || no >= GVAR_CAP)
                return -1;
            s->gvar[(int)no].vt = 2;
            s->gvar[(int)no].d = v;
            continue;
        }
        if (!read_number(&b, &v))
            return -1;
        switch (c) {
        case 'N': s->seq = (int)v; break;
        case 'O': case 'F': case 'S': case 'T': break;
        case 'G':
            if (v != 0 && v != 1)
                return -1;
            s->motion = (int)v;
            break;
        case 'M': end |= v == 2 || v == 30; break;
        case 'X': case 'Y': case 'Z': to[c == 'X' ? 0 : c == 'Y' ? 1 : 2] = v; moved = 1; break;
        default: return -1;
        }
    }
    for (i = 0; moved && i < 3; i++)
        s->pos[i] = (int32_t)(to[i] * 1000.0 + (to[i] < 0 ? -0.5 : 0.5));
    return end;
}

/* Runs the next block (all of them with all): OnComplete at the end, OnAlarm for a block it
 * cannot run. */
static int run(widget_t *w, simu_t *s, int all)
{
    if (!s->running && !run_start(w, s))
        return 0;
    while (s->running && s->next < s->nblocks) {
        const uint16_t *b = s->blocks[s->next];
        int r, i;
        s->line = ++s->next;
        if ((r = run_block(s, b)) < 0) {
            raise_alarm(w, s, ALARM_BLOCK, b);
            return 0;
        }
        if (r > 0)
            s->next = s->nblocks;
        for (i = 0; i < 3; i++) {
            if (s->pos[i] / 1000.0 < s->path[2 * i])
                s->path[2 * i] = s->pos[i] / 1000.0;
            if (s->pos[i] / 1000.0 > s->path[2 * i + 1])
                s->path[2 * i + 1] = s->pos[i] / 1000.0;
        }
        while (*b == ' ' || *b == '\t' || *b == '%')
            b++;
        if (!all && *b && s->next < s->nblocks)
            return 1;
    }
    if (s->running) {
        s->running = 0;
        if (widget_get_int(w, OCPSM_PUTAUTOMARGIN, NULL, 0) && !s->marginGiven) {
            memcpy(s->margin, s->path, sizeof s->margin);
            widget_notify(w, OCPSEV_SELECTAUTOMARGIN, 0);
        }
        widget_notify(w, OCPSEV_COMPLETE, 0);
    }
    return 1;
}

/* ---- OCUser.dll's OCPathSimu_* (stubs/ocapi) ---- */

static simu_t *simu_of(void *hwnd)
{
    widget_t *w = widget_of(hwnd, &simu_kind);
    return w->kind == &simu_kind ? w->state : NULL;
}

int simu_line_no(void *hwnd)
{
    simu_t *s = simu_of(hwnd);
    return s ? s->line : 0;
}

int simu_sequence_no(void *hwnd)
{
    simu_t *s = simu_of(hwnd);
    return s ? s->seq : 0;
}

int simu_program_name(void *hwnd, uint16_t *buf, int len)
{
    simu_t *s = simu_of(hwnd);
    return s && buf && len > 0 ? (int)wstr_copy(buf, s->progName, (size_t)len) : 0;
}

int simu_position(void *hwnd, int index)
{
    simu_t *s = simu_of(hwnd);
    return s && index >= 0 && index < AXIS_CAP ? s->pos[index] : 0;
}

/* The TOcVariant: the type at +0 (2: a double, 0: empty), the value at +8. */
int simu_global_var(void *hwnd, int index, void *var)
{
    simu_t *s = simu_of(hwnd);
    if (!var)
        return 0;
    memset(var, 0, 16);
    if (!s || index < 0 || index >= GVAR_CAP)
        return 0;
    *(int16_t *)var = s->gvar[index].vt;
    memcpy((char *)var + 8, &s->gvar[index].d, 8);
    return 1;
}

int simu_set_draw_range(void *hwnd, int startN, int endN, int startL, int endL)
{
    simu_t *s = simu_of(hwnd);
    if (!s)
        return 0;
    s->drawRange[0] = startN, s->drawRange[1] = endN, s->drawRange[2] = startL, s->drawRange[3] = endL;
    return 1;
}

static intptr_t simu_message(widget_t *w, int msg, intptr_t wp, intptr_t lp)
{
    simu_t *s = w->state;
    int i;
    switch (msg) {
    case OCPSM_PUTMAINPROGRAM:
    case OCPSM_PUTMDIBLOCKS:
        free(msg == OCPSM_PUTMDIBLOCKS ? s->mdi : s->mainProgram);
        *(msg == OCPSM_PUTMDIBLOCKS ? &s->mdi : &s->mainProgram) = wstr_dup((const uint16_t *)lp);
        s->useMdi = msg == OCPSM_PUTMDIBLOCKS;
        s->running = 0;
        return 1;
    case OCPSM_GETMAINPROGRAM:
        return lp && wp > 0 ? (intptr_t)wstr_copy((uint16_t *)lp, s->mainProgram, WCHARS(wp)) : 0;
    case OCPSM_GETPROGRAMNAME:
        return lp && wp > 0 ? (intptr_t)wstr_copy((uint16_t *)lp, s->progName, WCHARS(wp)) : 0;
    case OCPSM_PUTLINENO:
        s->line = (int)lp;
        return 1;
    case OCPSM_GETLINENO:
        return simu_line_no(w->hwnd);
    case OCPSM_GETSEQUENCENO:
        return simu_sequence_no(w->hwnd);
    case OCPSM_GETPOSITION:
        return simu_position(w->hwnd, (int)wp);
    case OCPSM_GETGLOBALVAR:
        return simu_global_var(w->hwnd, (int)wp, (void *)lp);
    case OCPSM_GETALARMLIST:
        for (i = 0; i < s->nalarms && i < wp; i++) {
            simu_alarm_t *a = s->alarms + i;
            char *rec = (char *)lp + i * ALARM_SIZE;
            memcpy(rec, &a->classId, 2);
            memcpy(rec + 2, &a->objectId, 2);
            memcpy(rec + 4, &a->alarmId, 2);
            memcpy(rec + 6, a->time, 16);
            memcpy(rec + 22, a->hint, sizeof a->hint);
        }
        return i;
    case OCPSM_PUTMARGIN:
        memcpy(s->margin, (const void *)lp, sizeof s->margin);
        return 1;
    case OCPSM_GETMARGIN:
        memcpy((void *)lp, s->margin, sizeof s->margin);
        return 1;
    case OCPSM_PLAYWITHMARGIN:
        memcpy(s->margin, (const void *)lp, sizeof s->margin);
        s->marginGiven = 1;
        i = run(w, s, 1);
        s->marginGiven = 0;
        return i;
    case OCPSM_PLAY:
        return run(w, s, 1);
    case OCPSM_STEP:
        return run(w, s, 0);
    case OCPSM_REPLAY:
        s->running = 0;
        return run(w, s, 1);
    case OCPSM_ABORT:
        s->running = 0;
        return 1;
    }
    return widget_table(w, g_simuMsgs, msg, wp, lp);
}

const widget_kind_t simu_kind = { 1124, 1223, OCPSEV_MOUSEMOVE, sizeof(simu_t), simu_message, NULL };
