/*
 * Stand-in for the controller's PLC (part of the OCAPI.dll stand-in, see ctrl.h): the I/O/C/S/A
 * bit tables, R registers, timers and counters (get, put where the API has one, dump, capacity),
 * and the register watch: a change of a watched R register calls NcAdvise with NCEVENT_REGISTER
 * and its number. O and A bits, timers and counters are set by the machine's own PLC
 * ("plc_bit", "plc_timer", "plc_counter").
 */
#include "ock_params.h"
#include "sim.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define CHECK_REG_CAP 32

typedef struct {
    int n;
    int32_t no[CHECK_REG_CAP];
} watch_t;

static watch_t *watch(ctrl_t *c) { return ctrl_ext(c, "regwatch", sizeof(watch_t), NULL); }

/* ---- bits ---- */

static int bit_get(ctrl_t *c, char kind, void *in, void *out)
{
    int cap, no = *(int32_t *)in;
    uint8_t *b = sim_bits(c, kind, &cap);
    if (no < 0 || no >= cap)
        return OCK_E_PARAM;
    ((Out_OCK_LgcGetIBitParams *)out)->Value = b[no];
    return OCK_OK;
}

static int bit_put(ctrl_t *c, char kind, void *in)
{
    In_OCK_LgcPutIBitParams *p = in;
    if (p->nNo < 0 || p->nNo >= PLC_BITS_CAP)
        return OCK_E_PARAM;
    sim_set_bit(c, kind, p->nNo, p->newVal);
    return OCK_OK;
}

static int bit_dump(ctrl_t *c, char kind, void *in, void *out, int sizeOut)
{
    In_OCK_LgcDumpBitsParams *p = in;
    int cap, n;
    uint8_t *b = sim_bits(c, kind, &cap);
    n = sim_dump_count(p->nFirst, p->nLengthToRead, cap, 1, out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, b + p->nFirst, n);
    return OCK_OK;
}

OCK_HANDLER(OCK_PlcGetIBit, plc_get_ibit) { return bit_get(c, 'I', in, out); }
OCK_HANDLER(OCK_PlcGetOBit, plc_get_obit) { return bit_get(c, 'O', in, out); }
OCK_HANDLER(OCK_PlcGetCBit, plc_get_cbit) { return bit_get(c, 'C', in, out); }
OCK_HANDLER(OCK_PlcGetSBit, plc_get_sbit) { return bit_get(c, 'S', in, out); }
OCK_HANDLER(OCK_PlcGetABit, plc_get_abit) { return bit_get(c, 'A', in, out); }
OCK_HANDLER(OCK_PlcPutIBit, plc_put_ibit) { return bit_put(c, 'I', in); }
OCK_HANDLER(OCK_PlcPutCBit, plc_put_cbit) { return bit_put(c, 'C', in); }
OCK_HANDLER(OCK_PlcPutSBit, plc_put_sbit) { return bit_put(c, 'S', in); }
OCK_HANDLER(OCK_PlcDumpIBits, plc_dump_ibits) { return bit_dump(c, 'I', in, out, sizeOut); }
OCK_HANDLER(OCK_PlcDumpOBits, plc_dump_obits) { return bit_dump(c, 'O', in, out, sizeOut); }
OCK_HANDLER(OCK_PlcDumpCBits, plc_dump_cbits) { return bit_dump(c, 'C', in, out, sizeOut); }
OCK_HANDLER(OCK_PlcDumpSBits, plc_dump_sbits) { return bit_dump(c, 'S', in, out, sizeOut); }
OCK_HANDLER(OCK_PlcDumpABits, plc_dump_abits) { return bit_dump(c, 'A', in, out, sizeOut); }

/* ---- R registers, timers, counters, capacity ---- */

OCK_HANDLER(OCK_PlcGetRRegister, plc_get_rreg)
{
    In_OCK_LgcGetRRegisterParams *p = in;
    if (p->nNo < 0 || p->nNo >= PLC_R_CAP)
        return OCK_E_PARAM;
    ((Out_OCK_LgcGetRRegisterParams *)out)->nValue = sim(c)->rreg[p->nNo];
    return OCK_OK;
}

OCK_HANDLER(OCK_PlcPutRRegister, plc_put_rreg)
{
    In_OCK_LgcPutRRegisterParams *p = in;
    if (p->nNo < 0 || p->nNo >= PLC_R_CAP)
        return OCK_E_PARAM;
    sim_set_rreg(c, p->nNo, p->newVal);
    return OCK_OK;
}

OCK_HANDLER(OCK_PlcDumpRRegister, plc_dump_rreg)
{
    In_OCK_LgcDumpRRegisterParams *p = in;
    int n = sim_dump_count(p->nFirst, p->nLengthToRead, PLC_R_CAP, 4, out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, &sim(c)->rreg[p->nFirst], n * 4);
    return OCK_OK;
}

/* A timer or counter record is 12 bytes, as TPlcTimer and TPlcCounter lay them out. */
static int tc_get(plc_tc_t *table, int cap, int no, void *out)
{
    if (no < 0 || no >= cap)
        return OCK_E_PARAM;
    memcpy((char *)out + 4, &table[no], sizeof(plc_tc_t));
    return OCK_OK;
}

static int tc_dump(plc_tc_t *table, int cap, void *in, void *out, int sizeOut)
{
    In_OCK_LgcDumpTimerParams *p = in;
    int n = sim_dump_count(p->nFirst, p->nLengthToRead, cap, sizeof(plc_tc_t), out, sizeOut);
    if (!n)
        return OCK_E_PARAM;
    memcpy((char *)out + 8, &table[p->nFirst], n * sizeof(plc_tc_t));
    return OCK_OK;
}

OCK_HANDLER(OCK_PlcGetTimer, plc_get_timer)
{
    return tc_get(sim(c)->timer, PLC_TIMER_CAP, ((In_OCK_LgcGetTimerParams *)in)->nNo, out);
}

OCK_HANDLER(OCK_PlcGetCounter, plc_get_counter)
{
    return tc_get(sim(c)->counter, PLC_COUNTER_CAP, ((In_OCK_LgcGetCounterParams *)in)->nNo, out);
}

OCK_HANDLER(OCK_PlcDumpTimer, plc_dump_timer)
{
    return tc_dump(sim(c)->timer, PLC_TIMER_CAP, in, out, sizeOut);
}

OCK_HANDLER(OCK_PlcDumpCounter, plc_dump_counter)
{
    return tc_dump(sim(c)->counter, PLC_COUNTER_CAP, in, out, sizeOut);
}

OCK_HANDLER(OCK_PlcGetCapacity, plc_capacity)
{
    TPlcCapacity *cap = &((Out_OCK_LgcGetCapacityParams *)out)->Value;
    cap->IBits = cap->OBits = cap->CBits = cap->SBits = cap->ABits = PLC_BITS_CAP;
    cap->RRegister = PLC_R_CAP;
    cap->Timer = PLC_TIMER_CAP;
    cap->Counter = PLC_COUNTER_CAP;
    return OCK_OK;
}

/* ---- register watch ---- */

/* In: +0 int n, +4 n register numbers (they replace the watched ones). */
OCK_HANDLER(OCK_NcSetCheckRegister, plc_set_check_register)
{
    int32_t *p = in;
    watch_t *w = watch(c);
    if (p[0] < 0 || p[0] > CHECK_REG_CAP || sizeIn < 4 * (p[0] + 1))
        return OCK_E_PARAM;
    w->n = p[0];
    memcpy(w->no, p + 1, 4 * w->n);
    return OCK_OK;
}

OCK_HANDLER(OCK_NcCheckRegisterMaxCount, plc_check_register_max)
{
    ((Out_OCK_NcCheckRegisterMaxCount *)out)->nMaxCount = CHECK_REG_CAP;
    return OCK_OK;
}

static void watch_rreg_changed(ctrl_t *c, int no)
{
    watch_t *w = watch(c);
    int i;
    for (i = 0; i < w->n; i++)
        if (w->no[i] == no) {
            ctrl_advise(c, NCEVENT_REGISTER, no);
            return;
        }
}

__attribute__((constructor)) static void watch_hook(void) { sim_on_rreg_changed = watch_rreg_changed; }

/* ---- the machine's PLC ---- */

/* Bit a of the table text names ("I", "O", "C", "S" or "A") becomes b. */
MACHINE_ACTION(plc_bit)
{
    if (!text || !sim_bits(c, (char)text[0], NULL) || a < 0 || a >= PLC_BITS_CAP)
        return OCK_E_PARAM;
    sim_set_bit(c, (char)text[0], a, b);
    return OCK_OK;
}

/* Record a of table becomes text's "State Type Setting Value". */
static int tc_set(plc_tc_t *table, int cap, int a, const uint16_t *text)
{
    char *s = u16_to_utf8(text);
    plc_tc_t r;
    int ok = sscanf(s, "%hd %hd %d %d", &r.state, &r.type, &r.setting, &r.value) == 4;
    free(s);
    if (!ok || a < 0 || a >= cap)
        return OCK_E_PARAM;
    table[a] = r;
    return OCK_OK;
}

MACHINE_ACTION(plc_timer)
{
    (void)b;
    return tc_set(sim(c)->timer, PLC_TIMER_CAP, a, text);
}

MACHINE_ACTION(plc_counter)
{
    (void)b;
    return tc_set(sim(c)->counter, PLC_COUNTER_CAP, a, text);
}
