/*
 * The simulated controller's shared tables (part of the OCAPI.dll stand-in, see sim.h).
 */
#include "sim.h"
#include <stdio.h>
#include <stdlib.h>

void (*sim_on_rreg_changed)(ctrl_t *c, int no);
void (*sim_on_bit_changed)(ctrl_t *c, char kind, int no, int value);

/* The controller starts ready, in auto mode, with every parameter bounded -99999999..99999999. */
static void sim_init(ctrl_t *c, void *state)
{
    sim_t *s = state;
    int i;
    (void)c;
    for (i = 0; i < PARAM_CAP; i++)
        s->paramLBound[i] = -99999999, s->paramUBound[i] = 99999999;
    s->state[STATE_STATUS] = 1; /* CNCSTATUS_M_READY */
    s->state[STATE_MODE] = 2;   /* CNCMODE_AUTO */
}

sim_t *sim(ctrl_t *c)
{
    return ctrl_ext(c, "sim", sizeof(sim_t), sim_init);
}

void sim_param_title(int no, uint16_t *dst, size_t cap)
{
    char t[32];
    snprintf(t, sizeof t, "Pr%d", no);
    utf8_to_u16(dst, t, cap);
}

uint8_t *sim_bits(ctrl_t *c, char kind, int *cap)
{
    sim_t *s = sim(c);
    if (cap)
        *cap = PLC_BITS_CAP;
    switch (kind) {
    case 'I': return s->ibit;
    case 'O': return s->obit;
    case 'C': return s->cbit;
    case 'S': return s->sbit;
    case 'A': return s->abit;
    }
    return NULL;
}

void sim_set_bit(ctrl_t *c, char kind, int no, int value)
{
    uint8_t *b = sim_bits(c, kind, NULL);
    int old;
    if (!b || no < 0 || no >= PLC_BITS_CAP)
        return;
    old = b[no];
    b[no] = value ? 1 : 0;
    if (old != b[no] && sim_on_bit_changed)
        sim_on_bit_changed(c, kind, no, b[no]);
}

void sim_set_rreg(ctrl_t *c, int no, int32_t value)
{
    sim_t *s = sim(c);
    int32_t old;
    if (no < 0 || no >= PLC_R_CAP)
        return;
    old = s->rreg[no];
    s->rreg[no] = value;
    if (old != value && sim_on_rreg_changed)
        sim_on_rreg_changed(c, no);
}

int sim_dump_count(int first, int len, int cap, int size, void *out, int sizeOut)
{
    int n = len < cap - first ? len : cap - first;
    if (first < 0 || first >= cap || len <= 0 || sizeOut < 8 + n * size)
        return 0;
    ((int32_t *)out)[1] = n;
    return n;
}

int sim_table_export(const uint16_t *file, const int32_t *table, int cap)
{
    char *name = u16_to_utf8(file);
    FILE *f = fopen(name, "w");
    int i;
    free(name);
    if (!f)
        return OCK_E_FAIL;
    for (i = 0; i < cap; i++)
        fprintf(f, "%d=%d\n", i, table[i]);
    return fclose(f) == 0 ? OCK_OK : OCK_E_FAIL;
}

int sim_table_import(ctrl_t *c, const uint16_t *file, int (*put)(ctrl_t *c, int no, int value))
{
    char *name = u16_to_utf8(file);
    FILE *f = fopen(name, "r");
    int no, value, hr = OCK_OK;
    free(name);
    if (!f)
        return OCK_E_FAIL;
    while (fscanf(f, "%d=%d\n", &no, &value) == 2)
        if (put(c, no, value) != OCK_OK)
            hr = OCK_E_PARAM;
    fclose(f);
    return hr;
}
