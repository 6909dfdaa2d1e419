/*
 * Stand-in for the controller's program run (part of the OCAPI.dll stand-in, see ctrl.h): the main
 * program (a file in the controller's folder), its start sequence and line numbers, cycle start,
 * feedhold and reset in the state table (Cnc.ECncStatus), the block at the current line
 * (OCUser.dll's MultiTCPGetCncCurBlock), MDI blocks, executed blocks (run as a program is, until a
 * reset), macro parsing and the DNC stream; the machine's mode switch and shutdown, and its mode
 * groups and their coordinates.
 */
#include "ock_params.h"
#include "sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define COORD_CAP 16
#define GROUP_CAP 4
#define DNC_BUF_CAP 16384
#define DNC_MAX_CMD 1024 /* the In block holds 1025 UTF-16 units with the NUL */

enum { NOT_READY = 0, M_READY = 1, C_START = 2, FEEDHOLD = 3, B_STOP = 4 };

typedef struct {
    int startSeq[COORD_CAP + 1], startLine[COORD_CAP + 1]; /* by coordinate, from 1 */
    uint16_t mdi[1025];
    uint16_t exec[257];
    int execRun; /* the executed blocks run in place of the main program */
    uint16_t dnc[DNC_BUF_CAP];
    int dncLen;
    int groupCoords[GROUP_CAP + 1]; /* coordinates in each mode group, from 1; 0: no such group */
} prog_t;

static void prog_init(ctrl_t *c, void *state)
{
    ((prog_t *)state)->groupCoords[1] = 1; /* mode group 1 with one coordinate at first */
}

static prog_t *prog(ctrl_t *c)
{
    return ctrl_ext(c, "program", sizeof(prog_t), prog_init);
}

/* A program name is a file in the controller's folder; a full path is taken as it is. */
static char *prog_path(ctrl_t *c, const uint16_t *name)
{
    char *n = u16_to_utf8(name), *p = malloc(strlen(ctrl_dir(c)) + strlen(n) + 2);
    if (n[0] == '/')
        strcpy(p, n);
    else
        sprintf(p, "%s/%s", ctrl_dir(c), n);
    free(n);
    return p;
}

/* The program must exist (CKrnlAPI.NcPutMainProgramName). */
static int select_program(ctrl_t *c, const uint16_t *name)
{
    char *p = prog_path(c, name);
    int ok = name[0] && access(p, R_OK) == 0;
    free(p);
    if (!ok)
        return OCK_E_FAIL;
    u16cpy(sim(c)->mainProgram, name, 257);
    return OCK_OK;
}

static void set_status(ctrl_t *c, int status)
{
    sim_t *s = sim(c);
    if (s->state[STATE_STATUS] == status)
        return;
    s->state[STATE_STATUS] = status;
    ctrl_advise(c, NCEVENT_STATUS, status);
}

OCK_HANDLER(OCK_NcPutMainProgramName, prog_put_main)
{
    return select_program(c, ((In_OCK_NcPutMainProgramNameParams *)in)->lpszFileName);
}

OCK_HANDLER(OCK_NcGetMainProgramName, prog_get_main)
{
    In_OCK_NcGetMainProgramNameParams *p = in;
    Out_OCK_NcGetMainProgramNameParams *o = out;
    u16cpy(o->lpBuffer, sim(c)->mainProgram, p->nLength < 80 ? (size_t)p->nLength : 80);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcAssignMainProgram, prog_assign_main)
{
    In_OCK_NcAssignMainProgramParams *p = in;
    int hr = select_program(c, p->lpszProgramName);
    if (hr == OCK_OK)
        prog(c)->startSeq[1] = p->nSequenceNumber, prog(c)->startLine[1] = p->nLineNumber;
    return hr;
}

OCK_HANDLER(OCK_NcPutStartSequenceNo, prog_put_start)
{
    In_OCK_NcPutStartSequenceNoParams *p = in;
    if (p->CoordID < 1 || p->CoordID > COORD_CAP)
        return OCK_E_PARAM;
    prog(c)->startSeq[p->CoordID] = p->nSequenceNumber;
    prog(c)->startLine[p->CoordID] = p->nLineNumber;
    return OCK_OK;
}

/* From ready the cycle starts the main program at the start numbers of coordinate 1 (the state
 * table's); from feedhold or block stop it resumes. A control system not ready refuses it. */
OCK_HANDLER(OCK_NcCycleStart, prog_cycle_start)
{
    sim_t *s = sim(c);
    switch (s->state[STATE_STATUS]) {
    case NOT_READY:
        return OCK_E_FAIL;
    case M_READY:
        prog(c)->execRun = 0;
        u16cpy(s->exeProgram, s->mainProgram, 257);
        s->state[STATE_SEQUENCE] = prog(c)->startSeq[1];
        s->state[STATE_LINE] = prog(c)->startLine[1];
        break;
    }
    set_status(c, C_START);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcFeedhold, prog_feedhold)
{
    if (sim(c)->state[STATE_STATUS] == C_START)
        set_status(c, FEEDHOLD);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcReset, prog_reset)
{
    if (sim(c)->state[STATE_STATUS] != NOT_READY)
        set_status(c, M_READY);
    prog(c)->execRun = 0;
    ctrl_advise(c, NCEVENT_RESET, 0);
    return OCK_OK;
}

/* The running program's name, the current line number and the block on that line (lines count
 * from 1); while executed blocks run, the line of those blocks and no program name. */
int MultiTCPGetCncCurBlock(void *link, uint16_t *procIP, int nProcIPLength, int *nLineNo,
                           uint16_t *block, int nBlockLength)
{
    ctrl_t *c = ctrl_for_link(link);
    char *path, *line = NULL, *text = NULL;
    size_t cap = 0;
    ssize_t n = -1;
    int i, no;
    FILE *f;
    if (!c)
        return OCK_E_FAIL;
    ock_lock();
    no = sim(c)->state[STATE_LINE];
    path = prog_path(c, sim(c)->exeProgram);
    if (prog(c)->execRun) {
        text = u16_to_utf8(prog(c)->exec);
        f = fmemopen(text, strlen(text), "r");
    } else
        f = sim(c)->exeProgram[0] ? fopen(path, "r") : NULL;
    for (i = 0; f && i < no && (n = getline(&line, &cap, f)) >= 0; i++)
        ;
    if (f)
        fclose(f);
    if (i == no && n >= 0) {
        while (n > 0 && (line[n - 1] == '\n' || line[n - 1] == '\r'))
            line[--n] = 0;
        u16cpy(procIP, sim(c)->exeProgram, (size_t)nProcIPLength);
        *nLineNo = no;
        utf8_to_u16(block, line, (size_t)nBlockLength);
    }
    ock_unlock();
    free(line);
    free(path);
    free(text);
    return i == no && n >= 0 ? OCK_OK : OCK_E_FAIL;
}

/* ---- MDI and executed blocks ---- */

OCK_HANDLER(OCK_NcDownloadMDIBlocks, prog_download_mdi)
{
    u16cpy(prog(c)->mdi, ((In_OCK_NcDownloadMDIBlocksParams *)in)->lpszBlocks, 1025);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetMDIBlocks, prog_get_mdi)
{
    In_OCK_NcGetMDIBlocksParams *p = in;
    u16cpy(((Out_OCK_NcGetMDIBlocksParams *)out)->lpBuffer, prog(c)->mdi,
           p->nLength < 1024 ? (size_t)p->nLength : 1024);
    return OCK_OK;
}

/* The blocks run from their first line as a program does after a cycle start. */
OCK_HANDLER(OCK_NcExecuteBlocks, prog_execute_blocks)
{
    sim_t *s = sim(c);
    if (s->state[STATE_STATUS] == NOT_READY)
        return OCK_E_FAIL;
    u16cpy(prog(c)->exec, ((In_OCK_NcExecuteBlocksParams *)in)->lpszBlocks, 257);
    prog(c)->execRun = 1;
    s->exeProgram[0] = 0;
    s->state[STATE_LINE] = 1;
    set_status(c, C_START);
    return OCK_OK;
}

/* Each #n in the text becomes the value of global variable n + NShift (a vacant one becomes
 * nothing); a number out of the table fails, and so does a result longer than nLength. */
OCK_HANDLER(OCK_ParseMacro, prog_parse_macro)
{
    In_OCK_ParseMacroParams *p = in;
    uint16_t *o = ((Out_OCK_ParseMacroParams *)out)->lpBuffer;
    const uint16_t *t = p->lpszVal;
    size_t cap = p->nLength < 20480 ? (size_t)(p->nLength > 0 ? p->nLength : 0) : 20480, k = 0;
    char v[40];
    int i;
    while (*t) {
        if (t[0] == '#' && t[1] >= '0' && t[1] <= '9') {
            long no = 0;
            gvar_t *g;
            for (t++; *t >= '0' && *t <= '9'; t++)
                no = no < 100000000 ? no * 10 + (*t - '0') : no;
            no += p->NShift;
            if (no < 0 || no >= GVAR_CAP)
                return OCK_E_PARAM;
            g = &sim(c)->gvar[no];
            v[0] = 0;
            if (g->type == 1)
                snprintf(v, sizeof v, "%d", g->v.i);
            else if (g->type == 2) {
                snprintf(v, sizeof v, "%.15g", g->v.d);
                if (!strpbrk(v, ".en"))
                    strcat(v, ".");
            }
            for (i = 0; v[i] && k < cap; i++)
                o[k++] = (uint16_t)v[i];
            if (v[i])
                return OCK_E_FAIL;
        } else if (k < cap)
            o[k++] = *t++;
        else
            return OCK_E_FAIL;
    }
    if (k >= cap)
        return OCK_E_FAIL;
    o[k] = 0;
    return OCK_OK;
}

/* ---- DNC stream: blocks queue in a buffer of fixed size until a reset ---- */

OCK_HANDLER(OCK_DNC_GetBufferSize, dnc_get_buffer_size)
{
    ((Out_OCK_DNC_GetBufferSizeParams *)out)->nBufferSize = DNC_BUF_CAP;
    return OCK_OK;
}

OCK_HANDLER(OCK_DNC_MaxCmdSizeInChar, dnc_max_cmd_size)
{
    ((Out_OCK_DNC_MaxCmdSizeInCharParams *)out)->nSize = DNC_MAX_CMD;
    return OCK_OK;
}

OCK_HANDLER(OCK_DNC_PutBlocks, dnc_put_blocks)
{
    In_OCK_DNC_PutBlocksParams *p = in;
    prog_t *g = prog(c);
    size_t n = u16len(p->lpszBlocks);
    if (n > DNC_MAX_CMD || g->dncLen + n > DNC_BUF_CAP)
        return OCK_E_FAIL;
    memcpy(g->dnc + g->dncLen, p->lpszBlocks, n * 2);
    g->dncLen += (int)n;
    return OCK_OK;
}

/* The wrapper reads the answer from hr alone: 0 is empty. */
OCK_HANDLER(OCK_DNC_IsStreamEmpty, dnc_is_stream_empty)
{
    return prog(c)->dncLen == 0 ? OCK_OK : OCK_E_FAIL;
}

OCK_HANDLER(OCK_DNC_Reset, dnc_reset)
{
    prog(c)->dncLen = 0;
    return OCK_OK;
}

/* A mode group the controller does not have fails. */
OCK_HANDLER(OCK_NcGetModeGroupCoordNumber, prog_group_coords)
{
    int id = ((In_OCK_NcGetModeGroupCoordNum *)in)->nID;
    if (id < 1 || id > GROUP_CAP || !prog(c)->groupCoords[id])
        return OCK_E_PARAM;
    ((Out_OCK_NcGetModeGroupCoordNum *)out)->nNumber = prog(c)->groupCoords[id];
    return OCK_OK;
}

/* ---- the machine's mode switch (a = Cnc.ECncMode), shutdown and mode groups ---- */

MACHINE_ACTION(mode)
{
    sim_t *s = sim(c);
    if (s->state[STATE_MODE] != a) {
        s->state[STATE_MODE] = a;
        ctrl_advise(c, NCEVENT_MODE, a);
    }
    return OCK_OK;
}

MACHINE_ACTION(shutdown)
{
    ctrl_advise(c, NCEVENT_SHUTDOWN, 0);
    return OCK_OK;
}

/* Mode group a gets b coordinates (0: the group goes; group 1 keeps at least one). */
MACHINE_ACTION(modegroup)
{
    if (a < 1 || a > GROUP_CAP || b < (a == 1) || b > COORD_CAP)
        return OCK_E_PARAM;
    prog(c)->groupCoords[a] = b;
    return OCK_OK;
}
