/*
 * Stand-in for the controller's axes, servo data, workpiece frames and tool compensation (part of
 * the OCAPI.dll stand-in, see ctrl.h): machine positions, axis loads (the machine's own), servo
 * values by node, index and sub-index, the workpiece frame table and the external frame, and the
 * tool offset table, in the raw blocks JMarshal reads and writes (ock_params.h).
 */
#include "ock_params.h"
#include "sim.h"
#include <string.h>

#define SERVO_CAP 256
#define FRAME_CAP 100
#define FRAME_SIZE 328
#define TOOL_CAP 801 /* numbers 0..800: the mill table's 800 tools from 1 */
#define TOOL_SIZE 48

typedef struct {
    int64_t machinePos[AXIS_CAP];
    int32_t load[AXIS_CAP];
    struct { int32_t node, index, sub, value; } servo[SERVO_CAP];
    int servoCount;
    uint8_t frame[FRAME_CAP][FRAME_SIZE];
    uint8_t externFrame[FRAME_SIZE];
    uint8_t tool[TOOL_CAP][TOOL_SIZE];
} axes_t;

static axes_t *axes(ctrl_t *c)
{
    return ctrl_ext(c, "axes", sizeof(axes_t), NULL);
}

OCK_HANDLER(OCK_NcSetMachinePosition, axes_set_machine_position)
{
    In_OCK_NcSetMachinePositionParams *p = in;
    if (p->nAxisID < 0 || p->nAxisID >= AXIS_CAP)
        return OCK_E_PARAM;
    axes(c)->machinePos[p->nAxisID] = p->nPosition;
    return OCK_OK;
}

int64_t axes_machine_position(ctrl_t *c, int axis)
{
    return axis >= 0 && axis < AXIS_CAP ? axes(c)->machinePos[axis] : 0;
}

OCK_HANDLER(OCK_NcGetAxisLoad, axes_get_load)
{
    In_OCK_NcGetAxisLoad *p = in;
    if (p->nAxisID < 0 || p->nAxisID >= AXIS_CAP)
        return OCK_E_PARAM;
    ((Out_OCK_NcGetAxisLoad *)out)->nValue = axes(c)->load[p->nAxisID];
    return OCK_OK;
}

/* The machine's axis a carries load b. */
MACHINE_ACTION(axis_load)
{
    if (a < 0 || a >= AXIS_CAP)
        return OCK_E_PARAM;
    axes(c)->load[a] = b;
    return OCK_OK;
}

/* ---- servo data: status 0 is a done access; a value never written reads 0 ---- */

static int servo_find(axes_t *x, int node, int index, int sub)
{
    int i;
    for (i = 0; i < x->servoCount; i++)
        if (x->servo[i].node == node && x->servo[i].index == index && x->servo[i].sub == sub)
            return i;
    return -1;
}

OCK_HANDLER(OCK_ServoReadData, servo_read)
{
    In_OCK_ServoReadDataParams *p = in;
    axes_t *x = axes(c);
    int i = servo_find(x, p->nAxisId, p->nIndex, p->nSubIndex);
    ((Out_OCK_ServoReadDataParams *)out)->nValue = i < 0 ? 0 : x->servo[i].value;
    return OCK_OK;
}

OCK_HANDLER(OCK_ServoWriteData, servo_write)
{
    In_OCK_ServoWriteDataParams *p = in;
    axes_t *x = axes(c);
    int i = servo_find(x, p->nAxisId, p->nIndex, p->nSubIndex);
    if (i < 0) {
        if (x->servoCount == SERVO_CAP)
            return OCK_E_FAIL;
        i = x->servoCount++;
        x->servo[i].node = p->nAxisId, x->servo[i].index = p->nIndex, x->servo[i].sub = p->nSubIndex;
    }
    x->servo[i].value = p->nValue;
    return OCK_OK;
}

/* ---- workpiece frames (328-byte blocks) ---- */

OCK_HANDLER(OCK_NcPutWorkpieceZero, frame_put)
{
    int32_t no;
    memcpy(&no, in, 4);
    if (sizeIn < 4 + FRAME_SIZE || no < 0 || no >= FRAME_CAP)
        return OCK_E_PARAM;
    memcpy(axes(c)->frame[no], (char *)in + 4, FRAME_SIZE);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetWorkpieceZero, frame_get)
{
    In_OCK_NcGetWorkpieceZeroParams *p = in;
    int n = sim_dump_count(p->nFirst, p->nLengthToRead, FRAME_CAP, FRAME_SIZE, out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, axes(c)->frame[p->nFirst], (size_t)n * FRAME_SIZE);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcPutExternWorkpieceZero, frame_put_extern)
{
    if (sizeIn < FRAME_SIZE)
        return OCK_E_PARAM;
    memcpy(axes(c)->externFrame, in, FRAME_SIZE);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetExternWorkpieceZero, frame_get_extern)
{
    if (sizeOut < 4 + FRAME_SIZE)
        return OCK_E_PARAM;
    memcpy((char *)out + 4, axes(c)->externFrame, FRAME_SIZE);
    return OCK_OK;
}

/* ---- tool offsets (48-byte blocks) ---- */

OCK_HANDLER(OCK_NcPutToolCompensation, tool_put)
{
    int32_t no, n;
    memcpy(&no, in, 4);
    memcpy(&n, (char *)in + 4, 4);
    if (no < 0 || n < 1 || no + n > TOOL_CAP || sizeIn < 8 + n * TOOL_SIZE)
        return OCK_E_PARAM;
    memcpy(axes(c)->tool[no], (char *)in + 8, (size_t)n * TOOL_SIZE);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcGetToolCompensation, tool_get)
{
    In_OCK_NcGetToolCompensationParams *p = in;
    int n = sim_dump_count(p->nFirst, p->nLengthToRead, TOOL_CAP, TOOL_SIZE, out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, axes(c)->tool[p->nFirst], (size_t)n * TOOL_SIZE);
    return OCK_OK;
}
