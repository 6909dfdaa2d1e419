/*
 * Stand-in for the controller's variables (part of the OCAPI.dll stand-in, see ctrl.h): the
 * global variables and each coordinate's system variables as the 16-byte variants JMarshal
 * writes (get, put, dump, capacity), and the debug table (capacity, dump), which only the
 * machine writes ("debug_value").
 */
#include "ock_params.h"
#include "sim.h"
#include <string.h>

#define COORD_CAP 16 /* coordinates 1..16 */
#define COORDVAR_CAP 1000

typedef struct {
    gvar_t var[COORD_CAP][COORDVAR_CAP];
} coordvar_t;

/* A coordinate's system variables, NULL for an unknown coordinate. */
static gvar_t *coord_vars(ctrl_t *c, int coord)
{
    if (coord < 1 || coord > COORD_CAP)
        return NULL;
    return ((coordvar_t *)ctrl_ext(c, "coordvar", sizeof(coordvar_t), NULL))->var[coord - 1];
}

/* Out: +0 hr, +4 the variant. */
static int var_get(gvar_t *table, int cap, int no, void *out, int sizeOut)
{
    if (!table || no < 0 || no >= cap || sizeOut < 4 + (int)sizeof(gvar_t))
        return OCK_E_PARAM;
    memcpy((char *)out + 4, &table[no], sizeof(gvar_t));
    return OCK_OK;
}

/* v: the variant the caller wrote (an empty one holds only its tag). */
static int var_put(gvar_t *table, int cap, int no, const void *v)
{
    if (!table || no < 0 || no >= cap)
        return OCK_E_PARAM;
    memcpy(&table[no], v, sizeof(gvar_t));
    return OCK_OK;
}

static int var_dump(gvar_t *table, int cap, int first, int len, void *out, int sizeOut)
{
    int n = table ? sim_dump_count(first, len, cap, sizeof(gvar_t), out, sizeOut) : 0;
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, &table[first], n * sizeof(gvar_t));
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGlobalGetCapacity, global_capacity)
{
    ((Out_OCK_NcGlobalGetCapacityParams *)out)->nValue = GVAR_CAP;
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGlobalGetValue, global_get)
{
    return var_get(sim(c)->gvar, GVAR_CAP, ((In_OCK_NcGlobalGetValueParams *)in)->nNo, out, sizeOut);
}

/* In: +0 nNo, +4 the variant. */
OCK_HANDLER(OCK_NcGlobalPutValue, global_put)
{
    if (sizeIn < 4 + (int)sizeof(gvar_t))
        return OCK_E_PARAM;
    return var_put(sim(c)->gvar, GVAR_CAP, *(int32_t *)in, (char *)in + 4);
}

OCK_HANDLER(OCK_NcGlobalDump, global_dump)
{
    In_OCK_NcGlobalDumpParams *p = in;
    return var_dump(sim(c)->gvar, GVAR_CAP, p->nFirst, p->nLengthToRead, out, sizeOut);
}

OCK_HANDLER(OCK_NcCoordVarGetValue, coordvar_get)
{
    In_OCK_NcCoordVarGetValueParams *p = in;
    return var_get(coord_vars(c, p->CoordID), COORDVAR_CAP, p->nNo, out, sizeOut);
}

/* In: +0 CoordID, +4 nNo, +8 the variant. */
OCK_HANDLER(OCK_NcCoordVarPutValue, coordvar_put)
{
    int32_t *p = in;
    if (sizeIn < 8 + (int)sizeof(gvar_t))
        return OCK_E_PARAM;
    return var_put(coord_vars(c, p[0]), COORDVAR_CAP, p[1], p + 2);
}

OCK_HANDLER(OCK_NcCoordVarDump, coordvar_dump)
{
    In_OCK_NcCoordVarDumpParams *p = in;
    return var_dump(coord_vars(c, p->CoordID), COORDVAR_CAP, p->nFirst, p->nLengthToRead, out, sizeOut);
}

OCK_HANDLER(OCK_NcDebugGetCapacity, debug_capacity)
{
    ((Out_OCK_NcDebugGetCapacityParams *)out)->nValue = DEBUG_CAP;
    return OCK_OK;
}

OCK_HANDLER(OCK_NcDebugDump, debug_dump)
{
    In_OCK_NcDebugDumpParams *p = in;
    int n = sim_dump_count(p->nFirst, p->nLengthToRead, DEBUG_CAP, 4, out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, &sim(c)->debug[p->nFirst], n * 4);
    return OCK_OK;
}

/* The machine writes debug entry a with value b. */
MACHINE_ACTION(debug_value)
{
    (void)text;
    if (a < 0 || a >= DEBUG_CAP)
        return OCK_E_PARAM;
    sim(c)->debug[a] = b;
    return OCK_OK;
}
