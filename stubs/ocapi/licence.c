/*
 * Stand-in for the controller's licence, trial and option checks (UT_* and SWOP_*; part of the
 * OCAPI.dll stand-in, see ctrl.h). The checks stay in force: no pass key, inner key or factory id
 * is ever accepted, every option and function reads disabled and no time remains. The seeds,
 * model, machine, serial number and factory id are computed from the controller's address.
 */
#include "ock_params.h"
#include "sim.h"
#include <stdio.h>
#include <stdlib.h>

typedef struct {
    uint16_t userId[257];
} licence_t;

static licence_t *licence(ctrl_t *c) { return ctrl_ext(c, "licence", sizeof(licence_t), NULL); }

static const char *name_of(ctrl_t *c) { return ctrl_addr(c)[0] ? ctrl_addr(c) : "local"; }

/* FNV-1a over a salt and the controller's address. */
static uint32_t ident(ctrl_t *c, const char *salt)
{
    const char *s[2] = { salt, name_of(c) };
    uint32_t h = 2166136261u;
    int i;
    for (i = 0; i < 2; i++)
        for (; *s[i]; s[i]++)
            h = (h ^ (uint8_t)*s[i]) * 16777619u;
    return h;
}

/* Writes text into a 20-character field, cut to the nLength the caller asked for. */
static void put_text(uint16_t *dst, int nLength, const char *text)
{
    utf8_to_u16(dst, text, (size_t)(nLength < 0 ? 0 : nLength > 20 ? 20 : nLength));
}

/* Every status, time, flag and the enabled axes read 0: nothing is activated. */
static int read_zero(ctrl_t *c, void *in, int sizeIn, void *out, int sizeOut)
{
    ((int32_t *)out)[1] = 0;
    return OCK_OK;
}

static int refuse(ctrl_t *c, void *in, int sizeIn, void *out, int sizeOut)
{
    return OCK_E_FAIL;
}

__attribute__((constructor)) static void licence_reg(void)
{
    static const int zeros[] = { OCK_UT_getStatus, OCK_UT_getTimeStart, OCK_UT_getTimeSet,
        OCK_UT_getTimeRemain, OCK_SWOP_getStatus, OCK_SWOP_getTimeRemain, OCK_SWOP_isOptionEnabled,
        OCK_SWOP_isFunctionEnabled, OCK_SWOP_getEnabledAxes };
    static const int refused[] = { OCK_UT_putPassKey, OCK_UT_putInnerKey, OCK_UT_putFactoryID,
        OCK_SWOP_putPassKey };
    size_t i;
    for (i = 0; i < sizeof zeros / sizeof *zeros; i++)
        ock_register(zeros[i], read_zero);
    for (i = 0; i < sizeof refused / sizeof *refused; i++)
        ock_register(refused[i], refuse);
}

OCK_HANDLER(OCK_UT_putUserID, ut_put_user_id)
{
    u16cpy(licence(c)->userId, ((In_OCK_UT_putUserIDParams *)in)->lpUserID, 257);
    return OCK_OK;
}

/* The trial seed changes with the user id put last. */
OCK_HANDLER(OCK_UT_getPassSeed, ut_get_pass_seed)
{
    char *user = u16_to_utf8(licence(c)->userId), t[24];
    snprintf(t, sizeof t, "%08X%08X", ident(c, "UT"), ident(c, user));
    free(user);
    put_text(((Out_OCK_UT_getPassSeedParams *)out)->lpPassSeed, ((In_OCK_UT_getPassSeedParams *)in)->nLength, t);
    return OCK_OK;
}

OCK_HANDLER(OCK_UT_getFactoryID, ut_get_factory_id)
{
    char t[24];
    snprintf(t, sizeof t, "F%08X", ident(c, "factory"));
    put_text(((Out_OCK_UT_getFactoryIDParams *)out)->lpFactoryID, ((In_OCK_UT_getFactoryIDParams *)in)->nLength, t);
    return OCK_OK;
}

OCK_HANDLER(OCK_SWOP_getPassSeed, swop_get_pass_seed)
{
    char t[24];
    snprintf(t, sizeof t, "%08X%08X", ident(c, "SWOP"), ident(c, "seed"));
    put_text(((Out_OCK_SWOP_getPassSeedParams *)out)->lpPassSeed, ((In_OCK_SWOP_getPassSeedParams *)in)->nLength, t);
    return OCK_OK;
}

OCK_HANDLER(OCK_SWOP_getModel, swop_get_model)
{
    char t[24];
    snprintf(t, sizeof t, "SIM-%04u", ident(c, "model") % 10000);
    put_text(((Out_OCK_SWOP_getModelParams *)out)->lpModel, ((In_OCK_SWOP_getModelParams *)in)->nLength, t);
    return OCK_OK;
}

OCK_HANDLER(OCK_SWOP_getSerialNo, swop_get_serial_no)
{
    char t[24];
    snprintf(t, sizeof t, "%010u", ident(c, "serial"));
    put_text(((Out_OCK_SWOP_getSerialNoParams *)out)->lpSerialNo, ((In_OCK_SWOP_getSerialNoParams *)in)->nLength, t);
    return OCK_OK;
}

/* The machine is named by its address. */
OCK_HANDLER(OCK_SWOP_getMachine, swop_get_machine)
{
    put_text(((Out_OCK_SWOP_getMachineParams *)out)->lpMachine, ((In_OCK_SWOP_getMachineParams *)in)->nLength, name_of(c));
    return OCK_OK;
}
