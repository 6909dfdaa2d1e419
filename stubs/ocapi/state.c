/*
 * Stand-in for the controller's NC state (part of the OCAPI.dll stand-in, see ctrl.h): the state
 * table (capacity, get, dump; relative positions put by mask), the executing main program (set
 * at cycle start, program.c) and each coordinate's executing sub program. The machine calls a
 * sub program ("exe_sub") and moves on through its program ("exe_line").
 */
#include "ock_params.h"
#include "sim.h"
#include <string.h>

#define COORD_CAP 16 /* coordinates 1..16 */
#define NAME_LEN 257
#define RELPOS_CAP 16

typedef struct {
    uint16_t sub[COORD_CAP][NAME_LEN];
} exe_t;

static exe_t *exe(ctrl_t *c) { return ctrl_ext(c, "exe", sizeof(exe_t), NULL); }

/* A name buffer of nLength characters, as far as the 80 of the Out block. */
static size_t name_cap(int nLength) { return nLength < 0 ? 0 : nLength < 80 ? (size_t)nLength : 80; }

OCK_HANDLER(OCK_NcStateGetCapacity, state_capacity)
{
    ((Out_OCK_NcStateGetCapacityParams *)out)->nValue = STATE_CAP;
    return OCK_OK;
}

OCK_HANDLER(OCK_NcStateGetValue, state_get)
{
    In_OCK_NcStateGetValueParams *p = in;
    if (p->nNo < 0 || p->nNo >= STATE_CAP)
        return OCK_E_PARAM;
    ((Out_OCK_NcStateGetValueParams *)out)->nValue = sim(c)->state[p->nNo];
    return OCK_OK;
}

OCK_HANDLER(OCK_NcStateDump, state_dump)
{
    In_OCK_NcStateDumpParams *p = in;
    int n = sim_dump_count(p->nFirst, p->nLengthToRead, STATE_CAP, 4, out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, &sim(c)->state[p->nFirst], n * 4);
    return OCK_OK;
}

/* In: +0 int mask, +4 int nLength, +8 int value[16]: each entry whose bit is set is put. */
OCK_HANDLER(OCK_NcPutRelativePosition, state_put_relpos)
{
    int32_t *p = in;
    int i;
    if (p[1] < 0 || p[1] > RELPOS_CAP || sizeIn < 8 + 4 * p[1])
        return OCK_E_PARAM;
    for (i = 0; i < p[1]; i++)
        if (p[0] & (1 << i))
            sim(c)->state[STATE_RELPOS + i] = p[2 + i];
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetExeMainProgramName, state_exe_main)
{
    u16cpy(((Out_OCK_NcGetExeMainProgramNameParams *)out)->lpBuffer, sim(c)->exeProgram,
           name_cap(((In_OCK_NcGetExeMainProgramNameParams *)in)->nLength));
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetExeSubProgramName, state_exe_sub)
{
    u16cpy(((Out_OCK_NcGetExeSubProgramNameParams *)out)->lpBuffer, exe(c)->sub[0],
           name_cap(((In_OCK_NcGetExeSubProgramNameParams *)in)->nLength));
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetExeSubProgramNameEx, state_exe_sub_ex)
{
    In_OCK_NcGetExeSubProgramNameParamsEx *p = in;
    if (p->nCoordId < 1 || p->nCoordId > COORD_CAP)
        return OCK_E_PARAM;
    u16cpy(((Out_OCK_NcGetExeSubProgramNameParamsEx *)out)->lpBuffer, exe(c)->sub[p->nCoordId - 1],
           name_cap(p->nLength));
    return OCK_OK;
}

/* The machine calls sub program text in coordinate a (an empty text returns from it). */
MACHINE_ACTION(exe_sub)
{
    (void)b;
    if (a < 1 || a > COORD_CAP)
        return OCK_E_PARAM;
    u16cpy(exe(c)->sub[a - 1], text, NAME_LEN);
    return OCK_OK;
}

/* The machine runs line a, sequence number b of its program. */
MACHINE_ACTION(exe_line)
{
    (void)text;
    sim(c)->state[STATE_LINE] = a;
    sim(c)->state[STATE_SEQUENCE] = b;
    return OCK_OK;
}
